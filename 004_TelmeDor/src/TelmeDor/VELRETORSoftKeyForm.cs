/*
 * Hosts a full-screen main window with a soft-key panel along the bottom and turns raw window
 * messages into application behaviour. WndProc decodes touch input, pan, zoom and rotate gestures,
 * device arrival and removal, system commands, window-position changes and inter-process strings.
 * Gesture results go to the targeted control through the MultiTouch helpers. Device changes are
 * handed to a low-priority background thread, which marshals folder-refresh events back onto the
 * UI thread with Invoke, and inter-process strings are parsed on a separate thread. Sizing logic
 * keeps the form matching the display and recomputes the panel height, and closing asks for
 * confirmation unless bClose was set beforehand.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using AlnoTo;
using AlnoTo.Direct;
using System.Threading;
using System.Runtime.InteropServices;

namespace TelmeDor
{
	public class VELRETORSoftKeyForm : VELRETORFormBase
	{
		
		/// <summary>
		/// Kept as a static so ArgToRadians and the degree conversions in the MultiTouch helpers
		/// share it.
		/// </summary>
		private static double piVal = System.Math.PI;
		/// <summary>
		/// Static and filled by the first instance's GetDpi; 0 means not yet measured. Passed to
		/// every TouchEventArgs built in WndProc.
		/// </summary>
		private static float dpiX = 0;
		private static float dpiY = 0;
		/// <summary>
		/// Captured once when the type is first initialised, so it marks the program start rather
		/// than this form's creation.
		/// </summary>
		public static readonly DateTime StartRunningTime = DateTime.Now;
		private bool bsetWinQueryEnd = false;
		/// <summary>
		/// While true, a running pan gesture blocks window moves in the WINDOWPOSCHANGING branch of
		/// WndProc.
		/// </summary>
		protected bool DisabledWindowFlip = true;
		/// <summary>
		/// Returns the last non-minimised position recorded by OnLocationChanged, starting at
		/// (0,0).
		/// </summary>
		public System.Drawing.Point GetLastLocation
		{
			get
			{
				return locationSave;
			}
		}
		/// <summary>
		/// Tick timestamp of the previous message handled in WndProc; compared with lEventTimeAct
		/// to report a gap before a time change.
		/// </summary>
		long lEventTimeLast = DateTime.Now.Ticks;
		long lEventTimeAct;
		/// <summary>
		/// Gesture ID of the previous WM_GESTURE; the GID_END branch uses it to tell whether a pan
		/// just finished.
		/// </summary>
		WinCEAPI.eGestureID lastgesture = WinCEAPI.eGestureID.GID_BEGIN;
		/// <summary>
		/// Focus target added in the constructor; its key events go through the public OnKeyDown
		/// and OnKeyUp, so key handling works while it has focus.
		/// </summary>
		public TextBox textboxNeedFocus = new TextBox();
		public SoftKey softkey
		{
			get
			{
				if (sofkeyPanel != null)
					return sofkeyPanel.softkey;
				return null;
			}
		}
		/// <summary>
		/// Reads and writes the panel's value when the panel exists, otherwise the base form's, so
		/// both accessors always use the same storage.
		/// </summary>
		public bool MultiChannel
		{
			get
			{
				if (sofkeyPanel != null)
					return sofkeyPanel.MultiChannel;
				return base.MultiChannel;
			}
			set
			{
				if (sofkeyPanel != null)
					sofkeyPanel.MultiChannel = value;
				else
					base.MultiChannel = value;
			}
		}
		public VELRETORSoftKeyPanel SofkeyPanel
		{
			get
			{
				return sofkeyPanel;
			}
		}
		public VELRETORSoftKeyPanel GetThis
		{
			get
			{
				return sofkeyPanel;
			}
		}
		private bool penStarted;
		/// <summary>
		/// Returns false when the panel or its soft key is missing instead of throwing.
		/// </summary>
		public bool GetFirstMenuItem(VelretorMenuItem miitem)
		{
			bool result = false;
			if (sofkeyPanel != null && sofkeyPanel.softkey != null)
			{
				result = sofkeyPanel.softkey.GetFirstMenuItem(miitem);
			}
			return result;
		}
		/// <summary>
		/// Shifts Location by the window frame and the display's client rectangle. With Width 808,
		/// ClientSize.Width 800, Height 630, ClientSize.Height 600 and a client rectangle at (0,0),
		/// iBorder is 4 and the point moves by (4, 34). A hidden form returns Location unchanged.
		/// </summary>
		public System.Drawing.Point GetLocationWithSideForm
		{
			get
			{
				System.Drawing.Point point = Location;
				if (this.Visible)
				{
					int iBorder = (this.Width - this.ClientSize.Width) / 2;
					point.X = point.X + (iBorder + DisplayScreen.ClientRectangle.Left);
					point.Y = point.Y +
						(this.Height - ClientSize.Height
						+ iBorder + DisplayScreen.ClientRectangle.Top);
				}
				return point;
			}
		}
		/// <summary>
		/// Default hooks for subclasses: this class finds nothing, sets nothing and returns false,
		/// empty strings or null.
		/// </summary>
		public virtual bool GetSearchWindow(FormClassEnum iFormClass, string iComment, int iChannelIndex,
			int viewIndex, int jumpIndex, ref Control foundControl)
		{
			return false;
		}
		/// <summary>
		/// Last monitor power value taken from WndProc: 2 off, 1 standby, -1 on, 0 before any
		/// notice.
		/// </summary>
		private int MonitorStatus = 0;
		public int GetMonitorStateStatus()
		{
			return MonitorStatus;
		}
		/// <summary>
		/// Acts only while MonitorStatus is 2, sending the same system command that WndProc
		/// recognises, with value 2 or -1. It returns whether SendMessage gave a non-zero result;
		/// any other status returns false without sending.
		/// </summary>
		public virtual bool SetMonitorStateStatus(bool off)
		{
			if (MonitorStatus == 2)
			{
				int off_on;
				if (off) off_on = 2; else off_on = -1;
				return (WinCEAPI.SendMessage(new IntPtr(-1), 0x0112, 0xF130, off_on) != 0);
			}
			return false;
		}
		public virtual void BackupLoad(int type)
		{
		}
		public virtual void BackupSave(int type)
		{
		}
		public virtual void CreatePosLog()
		{
		}
		public virtual bool SetMopButton(int buttonNr, bool down)
		{
			return false;
		}
		public virtual bool SetActiveWindows(FormClassEnum actClass, int formindex, string comm)
		{
			return false;
		}
		public virtual void SetControlType(int type, ref Control control)
		{
		}
		public virtual void SetControlProperty(Control control, int propType)
		{
		}
		public virtual bool SendMailAuto(int chInd, int type)
		{
			return false;
		}
		public virtual string GetGCodeText(int ch, string gcode, string fullSentence, ref string[] infoArr)
		{
			return "";
		}
		public virtual string GetToffsetComment(string value)
		{
			return "";
		}
		public virtual bool GetMacroVariableValue(int ch, int varname, ref string val)
		{
			return false;
		}
		public virtual IEnumerable<string> GetRecycleBinFilenames()
		{
			return null;
		}

		public virtual void AddVelretorForm(VELRETORForm NewVelretorForm)
		{
		}
		public virtual void AddVelretorForm(VELRETORFormPortable NewVelretorForm)
		{
		}
		public virtual void AddVelretorForm(VELRETORFormPanel NewVelretorFormPanel)
		{
		}
		/// <summary>
		/// Setting the height re-lays out the form and the bottom panel at once through FormResize.
		/// </summary>
		public int FormHeight
		{
			get
			{
				return formHeight;
			}
			set
			{
				formHeight = value;
				FormResize();
			}
		}
		/// <summary>
		/// Setting bClose first lets OnClosing skip the confirmation box. If the handle doesn't
		/// exist yet, nothing closes now, but OnLoad later sees bClose and closes the form.
		/// </summary>
		public void CloseReally()
		{
			bClose = true;
			if (bCreate) Close();
		}
		/// <summary>
		/// On the CE platform the font is reassigned only when name, size or style differ;
		/// elsewhere every assignment goes through. Each accepted font is also pushed to the soft
		/// key.
		/// </summary>
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
				{
					base.Font = value;
					softkey.Font = value;
				}
			}
		}
		/// <summary>
		/// Hands the shared menu to the panel and its soft key before the base class builds the
		/// menu. If the form isn't active and loading has finished, it is then shown.
		/// </summary>
		public override void SetMenu()
		{
			if (SofkeyPanel != null)
			{
				SofkeyPanel.skeyAllMenu = skeyAllMenu;
			}
			softkey.Menu = skeyAllMenu;

			base.SetMenu();
			if (!Activ && GetAfterLoad())
				ShowWindow();
		}
		public override void ShowWindow()
		{
			if (SofkeyPanel != null)
			{
				SofkeyPanel.ShowWindow();
			}
			base.ShowWindow();
		}
		/// <summary>
		/// GetDpi runs first so the static DPI values exist before any touch message arrives.
		/// bafterInit is set right after InitializeComponent, so SetLocationSize includes the frame
		/// width only from then on.
		/// </summary>
		public VELRETORSoftKeyForm()
		{
			GetDpi();
			this.FormBorderStyle = FormBorderStyle.None;
			MaximizeBox = false;
			AutoDrawCaption = false;
			InitializeComponent();
			bafterInit = true;
			GetRegistryTime();
			FormBorderStyle = FormBorderStyle.None;
			FormResize();
			skeyAllMenu.CloseLetItBe = false;
			textboxNeedFocus.Name = "textboxNeedFocus";
			// Zero width keeps the focus box out of sight.
			textboxNeedFocus.Bounds = new Rectangle(10, 10, 0, 10);
			textboxNeedFocus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxNeedFocus_KeyDown);
			textboxNeedFocus.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textboxNeedFocus_KeyUp);
			this.Controls.Add(textboxNeedFocus);
			CallRefreshFolderFile = new CallRefreshFolderFileDelegate(this.PerformCallRefreshFolderFile);
			Config.MainForm = this;
			// If RegisterTouchWindow throws, SetCallErrorRTW is called so later register and
			// unregister calls are skipped through NoCallErrorRTW. A false return only writes a
			// debug line.
			try
			{
				if (WinCEAPI.NoCallErrorRTW && !WinCEAPI.RegisterTouchWindow(Handle, 0))
				{
					Config.Debug.Write("RegisterTouchWindow error: MainSoftkeyForm");
				}
			}
			catch
			{
				WinCEAPI.SetCallErrorRTW();
			}
		}

		/// <summary>
		/// Measures DPI through a temporary Graphics once per process; later instances find dpiX
		/// non-zero and skip it. The Graphics is disposed even if reading fails.
		/// </summary>
		private void GetDpi()
		{
			if (dpiX == 0)
			{
				Graphics g = CreateGraphics();
				try
				{
					dpiX = g.DpiX;
					dpiY = g.DpiY;
				}
				finally
				{
					g.Dispose();
				}
			}
		}
		/// <summary>
		/// With bstop true, asks for zoom, rotate and pan explicitly; with bstop false, sends one
		/// entry with ID 0 instead. Returns the result of SetGestureConfig, sized by the marshalled
		/// size of one GESTURECONFIG.
		/// </summary>
		public bool EnableGestureConfigSet(bool bstop)
		{
			WinCEAPI.GESTUREINFO gi = new WinCEAPI.GESTUREINFO();
			WinCEAPI.GetGestureInfo(this.Handle, ref gi);

			WinCEAPI.GESTURECONFIG[] gc;
			if (bstop)
			{
				gc = new WinCEAPI.GESTURECONFIG[3] {
                new WinCEAPI.GESTURECONFIG { dwID = (int)WinCEAPI.eGestureID.GID_ZOOM,
                    dwWant = 1, dwBlock = 0 },
                new WinCEAPI.GESTURECONFIG { dwID = (int)WinCEAPI.eGestureID.GID_ROTATE,
                    dwWant = 1, dwBlock = 0 },
                new WinCEAPI.GESTURECONFIG { dwID = (int)WinCEAPI.eGestureID.GID_PAN,
                    dwWant = 1, dwBlock = 0 }
            };
			}
			else
			{
				gc = new WinCEAPI.GESTURECONFIG[1] {
                new WinCEAPI.GESTURECONFIG { dwID = 0, dwWant = 1, dwBlock = 0 } };
			}

			return WinCEAPI.SetGestureConfig(this.Handle, 0, (uint)gc.Length, gc, (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(WinCEAPI.GESTURECONFIG)));
		}

		const int DBT_DEVICEARRIVAL = 0x8000; // system detected a new device        
		const int DBT_DEVICEREMOVEPENDING = 0x8003; // about to remove, still available
		const int DBT_DEVICEREMOVECOMPLETE = 0x8004; // device is gone 
		/// <summary>
		/// Header of the last WM_COPYDATA, kept as a field between receiving the message and
		/// reading its text.
		/// </summary>
		private WinCEAPI.COPYDATASTRUCT copyDataStruct;
		/// <summary>
		/// isUsbChange asks the worker to refresh and isUsbAdd tells arrival from removal.
		/// isUsbChangeRun is true while a refresh runs, and isUsbChangeNext records that a new
		/// device event came during one.
		/// </summary>
		private bool isUsbChange = false;
		private bool isUsbAdd = false;
		private bool isUsbChangeRun = false;
		private bool isUsbChangeNext = false;

		private delegate void CallRefreshFolderFileDelegate(string name, bool bFolder, bool bExist);
		private CallRefreshFolderFileDelegate CallRefreshFolderFile;

		/// <summary>
		/// Counts repeated refreshes after an overlapping device event; reset to 0 by each new
		/// event.
		/// </summary>
		private byte repeatCall = 0;
		private bool bRotStop = false;
		private Thread thRotating;
		/// <summary>
		/// Starts the polling worker only if none exists; failures are swallowed. Called from
		/// OnHandleCreated.
		/// </summary>
		private void CreateThread()
		{
			try
			{
				if (thRotating == null)
				{
					bRotStop = false;
					thRotating = new System.Threading.Thread(new ThreadStart(this.thRotatingStart));
					thRotating.Name = "thRotating";
					thRotating.Priority = ThreadPriority.Lowest;
					thRotating.Start();
				}
			}
			catch { };
		}
		/// <summary>
		/// Sets the stop flag, waits 20 ms for the loop to notice, then aborts the thread if its
		/// field is still set. Exceptions are swallowed, and the field is cleared either way.
		/// </summary>
		private void CloseThread()
		{
			try
			{
				if (thRotating != null)
				{
					bRotStop = true;
					Thread.Sleep(20);
					if (thRotating != null)
					{
						thRotating.Abort();
					}
				}
				thRotating = null;
			}
			catch { };
		}
		/// <summary>
		/// Delays in milliseconds before refreshing on CE: 2500 after arrival, 5000 after removal.
		/// </summary>
		const int waitVal1 = 2500;
		const int waitVal2 = 5000;
		/// <summary>
		/// Polls every 10 ms until bRotStop is set. Each pending device change triggers a folder
		/// refresh marshalled to the UI thread with Invoke, passing a null name and bExist false
		/// for arrival or true for removal. If the event overlapped a running refresh, the refresh
		/// repeats: repeatCall goes 1, 2, 3, and the third pass clears isUsbChange. Three refreshes
		/// therefore run unless a new event resets the counter. The thread clears thRotating as it
		/// exits.
		/// </summary>
		private void thRotatingStart()
		{
			while (!bRotStop)
			{
				if (isUsbChange)
				{
					isUsbChangeRun = true;
					if (isUsbAdd)
					{
						if (Config.GetPlatformCE)
						{
							System.Threading.Thread.Sleep(waitVal1);
						}
						this.Invoke(CallRefreshFolderFile, new object[] { null, true, false });
						if (!isUsbChangeNext)
						{
							isUsbChange = false;
						}
						else
						{
							repeatCall++;
							if (repeatCall > 2)
								isUsbChange = false;
						}
					}
					else
					{
						if (Config.GetPlatformCE)
						{
							System.Threading.Thread.Sleep(waitVal2);
							Application.DoEvents();
						}
						this.Invoke(CallRefreshFolderFile, new object[] { null, true, true });
						if (!isUsbChangeNext)
						{
							isUsbChange = false;
						}
						else
						{
							repeatCall++;
							if (repeatCall > 2)
								isUsbChange = false;
						}
					}
					isUsbChangeRun = false;
				}
				System.Threading.Thread.Sleep(10);
			}
			thRotating = null;
		}
		/// <summary>
		/// Target of CallRefreshFolderFile; bFolder chooses between the folder and file modified
		/// events, and name and bExist are passed on unchanged.
		/// </summary>
		private void PerformCallRefreshFolderFile(string name, bool bFolder, bool bExist)
		{
			if (bFolder)
			{
				VELRETOREventClass.EventFolderModifiedFire(name, bExist);
			}
			else
			{
				VELRETOREventClass.EventFileModifiedFire(name, bExist);
			}
		}

		/// <summary>
		/// Moves the last-event timestamp forward only, so an earlier clock reading never replaces
		/// a later one.
		/// </summary>
		protected void RefreshActTimeValue()
		{
			long l = DateTime.Now.Ticks;
			if (l > lEventTimeLast)
				lEventTimeLast = l;
		}

		/// <summary>
		/// When false, WndProc skips its own switch and only passes messages on.
		/// </summary>
		private bool bProcEn = true;

		private IntPtr wParamAct = IntPtr.Zero;
		private IntPtr lParamAct = IntPtr.Zero;
		private string strCopyData = "";
		/// <summary>
		/// Every message is timestamped, decoded in the switch and then possibly passed to the
		/// base. bGesture starts from the DebugTest flag. omittedMsg stays true unless a gesture
		/// branch reports the gesture as handled, in which case the base never sees the message.
		/// Exceptions from the switch are reported with code 902, and processing continues.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			lEventTimeAct = DateTime.Now.Ticks;
			bool bGesture = Config.Debug.DebugTest;
			bool omittedMsg = true;
			bool bResetMonitor = false;
			try
			{
				if (bProcEn && !DisposedForm)
					switch (m.Msg)
					{
						// Marks the form for closing without confirmation and flags OnClosing to
						// log the logoff, shutdown or reboot notice.
						case 17:
							bClose = true;
							bsetWinQueryEnd = true;
							break;
						case 30:
							// 10,000,000 ticks is one second, so the previous event time is logged
							// only when more than a second passed before the time change.
							if (lEventTimeAct - lEventTimeLast > 10000000L)
								Config.Debug.Write("Last eventtime before WM_TIMECHANGE: " + new DateTime(lEventTimeLast).ToString());
							Config.Debug.Write("System WM_TIMECHANGE: " + DateTime.Now.ToString() + " " + m.WParam.ToString() + "/" + m.LParam.ToString() + " " + m.HWnd.ToString() + " " + m.Result.ToString());
							break;
						case 70:   // WM_WINDOWPOSCHANGING
							WinCEAPI.WINDOWPOS wp0 = (WinCEAPI.WINDOWPOS)Marshal.PtrToStructure(m.LParam, typeof(WinCEAPI.WINDOWPOS));
							// While a pan runs and flipping is disabled, SWP_NOMOVE is added and
							// the structure written back into lParam, so dragging a finger cannot
							// move the window.
							if (penStarted && DisabledWindowFlip)
							{
								m.Result = new IntPtr(1);
								wp0.flags |= WinCEAPI.SWP.SWP_NOMOVE;
								Marshal.StructureToPtr(wp0, m.LParam, true);
							}
							break;
						case 3:
							break;
						case (int)WinCEAPI.WM.WM_TOUCH:
							if (Config.Debug.DebugTouch)
								Config.Debug.Write("SoftkeyWndPoc WM_TOUCH " + m.Result.ToString() + " " + DateTime.Now.ToString("ss.ffff"));
							try
							{
								// wParam carries the number of touch points; that many TOUCHINPUT
								// entries are read through the handle in lParam.
								uint touchInputsCount = (uint)(int)m.WParam;
								WinCEAPI.TOUCHINPUT[] _touchInputs = new WinCEAPI.TOUCHINPUT[touchInputsCount];
								int structSize = Marshal.SizeOf(typeof(WinCEAPI.TOUCHINPUT));
								if (_touchInputs != null)
								{
									if (WinCEAPI.GetTouchInputInfo(m.LParam, touchInputsCount, ref _touchInputs))
									{
										for (int i = 0; i < _touchInputs.Length; ++i)
										{
											if (Config.Debug.DebugTouch)
												Config.Debug.Write("WM_TOUCH info:" + _touchInputs[i].dwFlags + " " + _touchInputs[i].x + "x" + _touchInputs[i].y + " " + Control.FromHandle(m.HWnd));
											// Each point is built with the cached DPI, then sent
											// to every hook whose flag matches; one point can
											// reach more than one hook.
											TouchEventArgs touchEventArg = new TouchEventArgs(Control.FromHandle(m.HWnd),dpiX,dpiY, ref _touchInputs[i]);
											if (Config.Debug.DebugTouch)
												Config.Debug.Write("WM_TOUCH info:" + touchEventArg.Id + touchEventArg.IsPrimaryContact + " " + touchEventArg.IsTouchDown + "/" + touchEventArg.IsTouchMove + "/" + touchEventArg.IsTouchMove + " " + touchEventArg.Location);
											if (touchEventArg.IsTouchDown)
												OnTouchDown(touchEventArg);
											if (touchEventArg.IsTouchMove)
												OnTouchMove(touchEventArg);
											if (touchEventArg.IsTouchUp)
												OnTouchUp(touchEventArg);
										}
									}
								}
							}
							finally
							{
								// The touch input handle is closed in finally, so it is released
								// even if decoding or a hook throws.
								WinCEAPI.CloseTouchInputHandle(m.LParam);
							}
							break;
						case (int)WinCEAPI.WM.WM_GESTURE:
							if (Config.Debug.DebugTouch)
								Config.Debug.Write("SoftkeyWndPoc WM_GESTURE " + m.Result.ToString() + " " + DateTime.Now.ToString("ss.ffff"));
							WinCEAPI.GESTUREINFO gi = new WinCEAPI.GESTUREINFO();
							// cbSize is set before GetGestureInfo so the native call knows the
							// structure size.
							gi.cbSize = (uint)Marshal.SizeOf<WinCEAPI.GESTUREINFO>(gi);
							if (WinCEAPI.GetGestureInfo(m.LParam, ref gi))
							{
								WinCEAPI.eGestureID id = gi.dwID;
								switch (id)
								{
									case WinCEAPI.eGestureID.GID_BEGIN:
										if (Config.Debug.DebugTouch)
											Config.Debug.Write("WM_GESTURE GID_BEGIN " + Control.FromHandle(gi.hwndTarget));
										break;
									case WinCEAPI.eGestureID.GID_END:
										if (Config.Debug.DebugTouch)
											Config.Debug.Write("WM_GESTURE GID_END " + Control.FromHandle(gi.hwndTarget) + " " + gi.ptsLocation.x + "x" + gi.ptsLocation.y);
										// GID_END reports the final location. Only if the previous
										// gesture was a pan does it end the pan and send the delta
										// from the last pan point with type 0xff.
										_ptSecond.X = (int)gi.ptsLocation.x;
										_ptSecond.Y = (int)gi.ptsLocation.y;
										_ptSecond = PointToClient(_ptSecond);
										if (lastgesture == WinCEAPI.eGestureID.GID_PAN)
										{
											penStarted = false;
											bGesture = MultiTouchMove(Control.FromHandle(gi.hwndTarget), _ptSecond.X - _ptFirst.X, _ptSecond.Y - _ptFirst.Y, 0xff);
										}
										
										omittedMsg = !bGesture;
										_ptFirst = _ptSecond;
										break;
									case WinCEAPI.eGestureID.GID_ZOOM:
										if (Config.Debug.DebugTouch)
										{
											Config.Debug.Write("WM_GESTURE GID_ZOOM");
										}
										// Zoom counts as handled only when touch events are
										// enabled and MultiTouchZoom accepts it.
										bGesture = Config.EnabledTouchEvent;
										switch(gi.dwFlags)
										{
											case (int)WinCEAPI.GESTUREFLAG.GF_BEGIN:
												if (Config.Debug.DebugTouch)
												{
													Config.Debug.Write("Multitouch zoom first:" + gi.ullArguments + "\r\nCent:" + gi.ptsLocation.x + "," + gi.ptsLocation.y);
												}
												
												// The low 32 bits of the argument hold the finger
												// distance at the start; it becomes the reference
												// for the first zoom step.
												_iArguments = (int)(gi.ullArguments & 0xFFFFFFFF);
												_ptFirst.X = (int)gi.ptsLocation.x;
												_ptFirst.Y = (int)gi.ptsLocation.y;
												_ptFirst = PointToClient(_ptFirst);
												break;
											default:
												bool blast = gi.dwFlags == (int)WinCEAPI.GESTUREFLAG.GF_END;
												_ptSecond.X = (int)gi.ptsLocation.x;
												_ptSecond.Y = (int)gi.ptsLocation.y;
												_ptSecond = PointToClient(_ptSecond);
												// Center is the midpoint between the previous and
												// the current gesture location, in client
												// coordinates.
												Point center = new Point((_ptFirst.X + _ptSecond.X) / 2, (_ptFirst.Y + _ptSecond.Y) / 2);
												int dist = (int)((gi.ullArguments & 0xFFFFFFFF));
												// Ratio to the previous step, not to the start.
												// Distances 200 then 250 give 1.25; the reference
												// then becomes 250, so a next step at 300 gives 1.2.
												double zoompersent = ((double)dist) / ((double)_iArguments);
												if (Config.Debug.DebugTouch)
												{
													Config.Debug.Write("Multitouch zoom: Dist:" + gi.ullArguments + " Cent:" + gi.ptsLocation.x + "," + gi.ptsLocation.y);
												}
												bGesture = MultiTouchZoom(Control.FromHandle(gi.hwndTarget), zoompersent, center.X, center.Y, blast);
												omittedMsg = !bGesture;
												_ptFirst = _ptSecond;
												_iArguments = (int)(gi.ullArguments & 0xFFFFFFFF);
												break;
										}
										break;
									case WinCEAPI.eGestureID.GID_PAN:
										if (Config.Debug.DebugTouch)
										{
											Config.Debug.Write("WM_GESTURE GID_PAN " + Convert.ToString(gi.ptsLocation.x) + "." + Convert.ToString(gi.ptsLocation.y));
										}
										bGesture = Config.EnabledTouchEvent;
										// penStarted makes the WINDOWPOSCHANGING branch block
										// window moves until the pan ends.
										penStarted = true;
										switch(gi.dwFlags)
										{
											case (int)WinCEAPI.GESTUREFLAG.GF_BEGIN:
												_ptFirst.X = (int)gi.ptsLocation.x;
												_ptFirst.Y = (int)gi.ptsLocation.y;
												_ptFirst = PointToClient(_ptFirst);
												// The first pan event passes the raw gesture
												// location with type 0, not a delta.
												bGesture = MultiTouchMove(Control.FromHandle(gi.hwndTarget), gi.ptsLocation.x, gi.ptsLocation.y, 0);
												break;
											default:
												_ptSecond.X = (int)gi.ptsLocation.x;
												_ptSecond.Y = (int)gi.ptsLocation.y;
												_ptSecond = PointToClient(_ptSecond);
												// Later pan events send the delta from the last
												// point with type 1 for a move, 2 for inertia, 3 for
												// the end and 4 for an end with inertia. Types 3 and
												// 4 also clear penStarted.
												byte type = 1;
												if (gi.dwFlags == (int)WinCEAPI.GESTUREFLAG.GF_INERTIA)
												{
													type = 2;
												}
												if (gi.dwFlags == (int)WinCEAPI.GESTUREFLAG.GF_END)
												{
													type = 3;
													penStarted = false;
												}
												if (gi.dwFlags == ((int)WinCEAPI.GESTUREFLAG.GF_END + 
													(int)WinCEAPI.GESTUREFLAG.GF_INERTIA))
												{
													type = 4;
													penStarted = false;
												}
												bGesture = MultiTouchMove(Control.FromHandle(gi.hwndTarget), _ptSecond.X - _ptFirst.X, _ptSecond.Y - _ptFirst.Y, type);
												_ptFirst = _ptSecond;
												break;
										}
										omittedMsg = !bGesture;
										break;
									case WinCEAPI.eGestureID.GID_ROTATE:
										if (Config.Debug.DebugTouch)
										{
											Config.Debug.Write("WM_GESTURE GID_ROTATE");
										}
										// Rotation takes its starting handled value from the
										// DebugTest flag, not from EnabledTouchEvent.
										bGesture = Config.Debug.DebugTest;
										_ptFirst.X = (int)gi.ptsLocation.x;
										_ptFirst.Y = (int)gi.ptsLocation.y;
										_ptFirst = PointToClient(_ptFirst);
										// fr is the absolute angle of the current argument in
										// radians.
										double fr = ArgToRadians(((long)gi.ullArguments & 0xFFFFFFFF));
										// dr stays NaN for the GF_BEGIN event, telling the
										// receiver that no difference exists yet.
										double dr = System.Double.NaN;
										switch(gi.dwFlags)
										{
											case (int)WinCEAPI.GESTUREFLAG.GF_BEGIN:
												bstartAngle = true;
												_iArguments = (int)(gi.ullArguments & 0xFFFFFFFF);
												break;
											default:
												// dr is the change since the previous event; on the
												// first event after GF_BEGIN it is the whole angle
												// fr instead.
												dr = fr - ArgToRadians(_iArguments);
												if(bstartAngle)
												{
													bstartAngle = false;
													dr = fr;
												}
												_iArguments = (int)(gi.ullArguments & 0xFFFFFFFF);
												break;
										}
										bGesture = MultiTouchRotate(Control.FromHandle(gi.hwndTarget), fr, dr, _ptFirst.X, _ptFirst.Y);
										omittedMsg = !bGesture;
										break;
									case WinCEAPI.eGestureID.GID_TWOFINGERTAP:
										if (Config.Debug.DebugTouch)
										{
											Config.Debug.Write("WM_GESTURE GID_TWOFINGERTAP");
										}
										bGesture = Config.EnabledTouchEvent;
										break;
									case WinCEAPI.eGestureID.GID_PRESSANDTAP:
										if (Config.Debug.DebugTouch)
										{
											Config.Debug.Write("WM_GESTURE GID_PRESSANDTAP");
										}
										bGesture = Config.EnabledTouchEvent;
										break;
									default:
										if (Config.Debug.DebugTouch)
										{
											Config.Debug.Write("Gesture ID unknown (default)ID:" + Convert.ToString(gi.dwID));
										}
										break;
								}
								// Stored for every decoded gesture, unknown IDs included, so
								// GID_END can check the gesture before it.
								lastgesture = gi.dwID;
								if (Config.Debug.DebugTouch)
									Config.Debug.Write("WM_GESTURE info:" + gi.hwndTarget.ToString() + " " + gi.ptsLocation.x + "x" + gi.ptsLocation.y + " " + bGesture.ToString());
							}
							else
							{
								if (Config.Debug.DebugTouch)
									Config.Debug.Write("GetGestureInfo error");
							}
							break;
						case (int)WinCEAPI.WM.WM_TABLET_QUERYSYSTEMGESTURESTATUS:
							if (Config.Debug.DebugTouch)
								Config.Debug.Write("SoftkeyWndPoc WM_TABLET_QUERYSYSTEMGESTURESTATUS " + m.Result.ToString() + " " + DateTime.Now.ToString("ss.ffff"));
							break;
						case (int)WinCEAPI.WM.WM_TABLET_FLICK:
							if (Config.Debug.DebugTouch)
								Config.Debug.Write("SoftkeyWndPoc WM_TABLET_FLICK " + m.Result.ToString() + " " + DateTime.Now.ToString("ss.ffff"));
							break;

						// Only arrival and removal-complete are handled, and they only set flags;
						// the refresh itself runs on the worker thread. isUsbChangeNext copies
						// isUsbChangeRun, so an event landing during a refresh makes the worker
						// repeat it.
						case 0x0219: //WM_DEVICECHANGE
							int wParam = m.WParam.ToInt32();
							switch (wParam)
							{
								case DBT_DEVICEARRIVAL:
									repeatCall = 0;
									isUsbAdd = true;
									isUsbChangeNext = isUsbChangeRun;
									isUsbChange = true;
									break;
								case DBT_DEVICEREMOVECOMPLETE:
									repeatCall = 0;
									isUsbAdd = false;
									isUsbChange = true;
									isUsbChangeNext = isUsbChangeRun;
									break;
							}
							break;
						// WM_COPYDATA
						case 74:
							wParamAct = m.WParam;
							lParamAct = m.LParam;
							// The text is read as UTF-16 from lpData only when cbData is positive;
							// otherwise an empty string is kept.
							copyDataStruct = (WinCEAPI.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(WinCEAPI.COPYDATASTRUCT));
							if (copyDataStruct.cbData > 0)
								strCopyData = Marshal.PtrToStringUni(copyDataStruct.lpData);
							else
								strCopyData = "";
							// Parsing runs on a new thread that reads wParamAct, lParamAct and
							// strCopyData, so the message returns without waiting for it.
							Thread thmess = new System.Threading.Thread(new ThreadStart(this.GetMessageFromProcessStart));
							thmess.Name = "threadMess";
							thmess.Start();
							break;
						case 0x0112:
							{
								// The low four bits of wParam are masked off before the command is
								// compared.
								int comand = (m.WParam.ToInt32() & 0xFFF0);
								if (Config.Debug.DebugTouch)
								{
									Config.Debug.Write("SoftkeyWndPoc WM_SYSCOMMAND: " + comand + " " + m.WParam.ToInt64() + " " + m.LParam.ToInt64() + " " + DateTime.Now.ToString("mm:ss.ffff"));
								}
								// For this command, lParam is stored as MonitorStatus and reported
								// with code 203 as off, standby, on or the raw number.
								if (comand == 0xF130)
								{
									bResetMonitor = true;
									MonitorStatus = m.LParam.ToInt32();
									if (MonitorStatus == 2)
									{
										VELRETOREventClass.EventSetMsgFromCSharpFire(23, 9, 203, "Monitor OFF");
									}
									else if (MonitorStatus == 1)
									{
										VELRETOREventClass.EventSetMsgFromCSharpFire(23, 9, 203, "Monitor STANDBY");
									}
									else if (MonitorStatus == -1)
									{
										VELRETOREventClass.EventSetMsgFromCSharpFire(23, 9, 203, "Monitor ON");
									}
									else
									{
										VELRETOREventClass.EventSetMsgFromCSharpFire(23, 9, 203, "Monitor status:" + MonitorStatus);
									}
								}
							}
							break;
					}
			}
			catch (Exception ex)
			{
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, ex.Message);
			}
			// Runs after the catch, so the result is set to 1 whenever bGesture ended true, even
			// if the switch threw.
			if (bGesture)
			{
				m.Result = new IntPtr(1);
			}
			lEventTimeLast = lEventTimeAct;
			if (omittedMsg)
			{
				base.WndProc(ref m);
			}
			// While MonitorStatus is 2, message 0x21 sets it back to -1 and reports the monitor as
			// on.
			if (MonitorStatus == 2 && !bResetMonitor && m.Msg == 0x21)
			{
				MonitorStatus = -1;
				VELRETOREventClass.EventSetMsgFromCSharpFire(23, 9, 203, "Monitor ON");
			}
		}
		/// <summary>
		/// Only adds debug output for touch and gesture messages that reach default processing; the
		/// message always continues to the base.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			try
			{
				switch (m.Msg)
				{
					case (int)WinCEAPI.WM.WM_TOUCH:
						if (Config.Debug.DebugTouch)
							Config.Debug.Write("SoftkeyDefWndPoc WM_TOUCH " + m.Result.ToString() + " " + DateTime.Now.ToString("ss.ffff"));
						break;
					case (int)WinCEAPI.WM.WM_GESTURE:
						if (Config.Debug.DebugTouch)
							Config.Debug.Write("SoftkeyDefWndPoc WM_GESTURE " + m.Result.ToString() + " " + DateTime.Now.ToString("ss.ffff"));
						break;
				}
			}
			catch (Exception ex)
			{
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, ex.Message);
			}
			base.DefWndProc(ref m);
		}
		/// <summary>
		/// Returns true only for a TouchEventControl while the static GetTouchEventHandled is
		/// false. Radians become degrees, so π/2 is passed as 90, and a NaN difference is forwarded
		/// as NaN.
		/// </summary>
		private bool MultiTouchRotate(Control control, double drot, double drotdif,
			int centerX, int centerY)
		{
			bool result = false;
			if (Config.Debug.DebugTouch)
				Config.Debug.Write("MultiTouchRotate: " + control + " " + drot + " " + (drot * 180 / piVal) + "° " + centerX + " " + centerY);
			if ((control is TouchEventControl) && !TouchEventControl.GetTouchEventHandled)
			{
				result = true;
				if (drotdif.Equals(Double.NaN))
				{
					((TouchEventControl)control).MultiTouchRotate(control, drot * 180 / piVal, Double.NaN,
						centerX, centerY);
				}
				else
				{
					((TouchEventControl)control).MultiTouchRotate(control, drot * 180 / piVal, drotdif * 180 / piVal,
						centerX, centerY);
				}
			}
			return result;
		}

		/// <summary>
		/// Hands the movement to the first matching control type. TouchEventControl, TouchSplitter
		/// and VELRETORLabel report it as handled; NumericTextBox receives it but returns false, so
		/// WndProc still passes the message to the base. Other controls get nothing.
		/// </summary>
		private bool MultiTouchMove(Control control, int movex, int movey, byte type)
		{
			bool result = false;
			if (Config.Debug.DebugTouch)
				Config.Debug.Write("MultiTouchMove: " + control + " " + movex + " " + movey + " " + type);
			if ((control is TouchEventControl) && !TouchEventControl.GetTouchEventHandled)
			{
				result = true;
				((TouchEventControl)control).MultiTouchMove(control, type, movex, movey);
			}
			else if (control is NumericTextBox)
			{
				result = false; // goes to the VELRETOR control
				((NumericTextBox)control).MultiTouchMove(control, type, movex, movey);
			}
			else if (control is TouchSplitter)
			{
				result = true;
				((TouchSplitter)control).MultiTouchMove(control, type, movex, movey);
			}
			else if (control is VELRETORLabel)
			{
				result = true;
				((VELRETORLabel)control).MultiTouchMove(control, type, movex, movey);
			}
			return result;
		}

		/// <summary>
		/// Handled only for a TouchEventControl while the static flag is false, as in
		/// MultiTouchRotate. blast marks the final zoom step.
		/// </summary>
		protected virtual bool MultiTouchZoom(Control control, double zoom,
			int centerX, int centerY, bool blast)
		{
			bool result = false;
			if (Config.Debug.DebugTouch)
				Config.Debug.Write("MultiTouchZoom:" + control + " " + zoom + " Cent:" + centerX + " " + centerY
					+ " " + blast.ToString());
			if ((control is TouchEventControl) && !TouchEventControl.GetTouchEventHandled)
			{
				result = true;
				((TouchEventControl)control).MultiTouchZoom(control, zoom, centerX, centerY, blast);
			}
			return result;
		}
		/// <summary>
		/// Previous and current gesture points in client coordinates; after each step the current
		/// point becomes the previous one.
		/// </summary>
		private Point _ptFirst;
		private Point _ptSecond;
		/// <summary>
		/// Raw low 32 bits of the previous gesture argument, shared by zoom (a distance) and rotate
		/// (an angle).
		/// </summary>
		private int _iArguments;
		/// <summary>
		/// True between a rotate GF_BEGIN and the next rotate event.
		/// </summary>
		private bool bstartAngle;
		/// <summary>
		/// Maps 0..65535 linearly onto −2π..2π: 0 gives −2π, 49151 gives about π and 65535 gives
		/// 2π.
		/// </summary>
		protected static double ArgToRadians(long arg)
		{
			return arg / 65535.0 * 4 * piVal - 2 * piVal;
		}
		protected Control ActiveControlForm = null;
		/// <summary>
		/// Returns true only when ActiveControlForm is one of the two form types and Close was
		/// called on it. Null or any other control gives false.
		/// </summary>
		public bool CloseActiveForm()
		{
			if (ActiveControlForm == null) return false;
			if (ActiveControlForm is VELRETORFormBase)
			{
				((VELRETORFormBase)ActiveControlForm).Close();
			}
			else if (ActiveControlForm is VELRETORFormPanelBase)
			{
				((VELRETORFormPanelBase)ActiveControlForm).Close();
			}
			else return false;
			return true;
		}
		private void GetMessageFromProcessStart()
		{
			GetMessageFromProcess(wParamAct, lParamAct, strCopyData);
		}

		/// <summary>
		/// Runs on its own thread. wParam 101 or 102 refreshes the file named by the text through
		/// Invoke, with bExist true only for 102. wParam 301 to 310 with a '#' in the text is
		/// parsed word by word and passed to RewriteValueWP_fromProcess. Any parse error is
		/// reported with code 902 and shown in a message box.
		/// </summary>
		private void GetMessageFromProcess(IntPtr wParam, IntPtr lParam, string copyData)
		{
			try
			{
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 203, "/w:" + wParam.ToInt32() +
					"/ \"" + copyData + "\"");

				if (wParam.ToInt32() > 100 && wParam.ToInt32() < 103)
				{
					this.Invoke(CallRefreshFolderFile, new object[] { copyData, false, (wParam.ToInt32() == 102) });
				}
				else if (wParam.ToInt32() > 300 && wParam.ToInt32() < 311 && copyData.IndexOf("#") != -1)
				{
					// Defaults used when the text lacks a part: no channel (-1), no variable (-2),
					// no offset (-1), value 0, absolute, metric.
					int newch = -1;
					int localindex = -2;
					int offsetindex = -1;
					double dValue = 0;
					bool bIncr = false;
					bool bMetr = true;

					// Words are split on single spaces, and a later assignment overwrites an
					// earlier one. For example "CH2 G21 #_WZP3[2]=I1.5" gives newch 1, bMetr true,
					// localindex 8, offsetindex 1, bIncr true and dValue 1.5.
					string[] words = copyData.Split(' ');
					for (int i = 0; i < words.Length; i++)
					{
						int n = words[i].IndexOf("=");
						if (n > -1)
						{
							string left = words[i].Substring(0, n);
							string right = words[i].Substring(n + 1);
							// A leading 'I' in the value marks an incremental change and is
							// stripped.
							if (right.Length > 0 && right[0] == 'I')
							{
								bIncr = true;
								right = right.Substring(1);
							}
							n = left.IndexOf("[");
							if (n > -1)
							{
								string substr = left.Substring(n + 1).Replace("]", "");
								left = left.Substring(0, n);
								// The bracket number is 1-based in the text and stored 0-based.
								offsetindex = Convert.ToInt32(substr) - 1;
							}
							if (left == "#_WZCMN")
							{
								localindex = -1;
							}
							else if (left.Length > 5 && left.Substring(0, 5) == "#_WZG")
							{
								//#_WZGlobalxx
								int actind = Convert.ToInt32(left.Substring(5));
								// Only numbers 54 to 59 are accepted, mapping to 0 to 5; others
								// leave localindex unchanged.
								if (actind > 53 && actind < 60)
								{
									localindex = actind - 54;
								}
							}
							else if (left.Length > 5 && left.Substring(0, 5) == "#_WZP")
							{
								int actind = Convert.ToInt32(left.Substring(5));
								if (actind > 0 && actind < 100)
								{
									// Numbers 1 to 99 map to 6 to 104, above the range used by the
									// other group.
									localindex = actind + 5;
								}
							}

							if (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != ',')
							{
								right = right.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
							}
							if (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0] != '.')
							{
								right = right.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
							}
							dValue = Convert.ToDouble(right);
						}
						else
						{
							n = words[i].ToUpper().IndexOf("CH");
							if (n > -1)
							{
								// Takes at most two characters after "CH": "CH3" gives 3 and
								// "CH12x" gives 12, then stored 0-based.
								if (words[i].Length - n - 2 < 2)
								{
									newch = Convert.ToInt32(words[i].Substring(n + 2, words[i].Length - n - 2));
								}
								else
								{
									newch = Convert.ToInt32(words[i].Substring(n + 2, 2));
								}
								newch--;
							}
							else if (words[i].Length == 3 && words[i].Substring(0, 2).ToUpper() == "G2")
							{
								if (words[i][2] == '0')
									bMetr = false;
								else
									bMetr = true;
							}
						}
					}
					RewriteValueWP_fromProcess(newch, localindex, offsetindex, dValue, bIncr, bMetr);
				}
			}
			catch (Exception e)
			{
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "FromProcess: " + e.Message);
				VELRETORMessageBox.Show(this, e.Message);
			}
		}
		protected virtual void RewriteValueWP_fromProcess(int newch, int localindex, int offsetindex, double dValue, bool bIncr, bool bMetr)
		{ }
		public virtual bool GetPermissionsForForm(Control parentform, int NeedLevel)
		{
			return false;
		}
		/// <summary>
		/// Split a packed value into halves: 0x00030004 gives 3 and 4. The IntPtr versions return
		/// signed shorts, so halves from 0x8000 up come out negative; the UInt32 version stays
		/// unsigned.
		/// </summary>
		internal static short HIWORD(IntPtr dwValue)
		{
			return (short)((((long)dwValue) >> 16) & 0xffff);
		}
		internal static short LOWORD(IntPtr dwValue)
		{
			return (short)(((long)dwValue) & 0xffff);
		}
		internal static ushort HIWORD(UInt32 dwValue)
		{
			return (ushort)(dwValue >> 16);
		}
		public virtual bool SetParamsValue(uint num, int idx, string value)
		{
			return false;
		}
		public virtual bool ShowEditorNewWindow(string filename, int index, int type, Control parent)
		{
			return false;
		}
		public virtual bool ShowKeyboard(Control formshow)
		{
			return false;
		}
		public virtual bool ShowMachineKeyboard()
		{
			return false;
		}
		public virtual void GetTextProcessInfo()
		{ }
		public virtual void ClearBoundsService()
		{ }
		protected virtual void SetFullScreenCorrected()
		{ }
		private void GetRegistryTime()
		{ }
		private void SetRegistryTime()
		{ }
		/// <summary>
		/// Sets the form to the real screen size and places the panel as a full-width strip of
		/// formHeight at the bottom. With the default formHeight for a 600-pixel screen, 600 / 15 =
		/// 40, the panel starts at y 560.
		/// </summary>
		private void FormResize()
		{
			Bounds = DisplayScreen.ScreenSizeReal;
			if (sofkeyPanel != null)
			{
				sofkeyPanel.Bounds =
					new Rectangle(0, DisplayScreen.ScreenSize.Height - formHeight,
					DisplayScreen.ScreenSize.Width, formHeight);
			}
		}
		public virtual bool SendKeyboardChar(string sendchar)
		{
			try
			{
				SendKeys.Send(sendchar);
			}
			catch
			{
				return false;
			}
			return true;
		}
		protected virtual void CheckLocationSize()
		{ }
		private int displayHeight = DisplayScreen.ScreenSize.Height;
		private int displayWidth = DisplayScreen.ScreenSize.Width;
		public static int DivideProHeight = 15;
		/// <summary>
		/// Starting panel height, a fifteenth of the screen height, until SetLocationSize
		/// recomputes it.
		/// </summary>
		private int formHeight = DisplayScreen.ScreenSize.Height / DivideProHeight;
		/// <summary>
		/// Called on every resize. The panel height becomes the screen height minus the client
		/// area's height and top, for example 768 − 700 − 20 = 48. The branches below choose the
		/// form's bounds, and the panel is placed at the bottom at the end.
		/// </summary>
		public void SetLocationSize()
		{
			formHeight = DisplayScreen.ScreenSize.Height - DisplayScreen.ClientRectangle.Height
				- DisplayScreen.ClientRectangle.Top;
			// Stores the new screen size when it changed; the height uses the same formula.
			if (displayHeight != DisplayScreen.ScreenSize.Height ||
				displayWidth != DisplayScreen.ScreenSize.Width)
			{
				displayHeight = DisplayScreen.ScreenSize.Height;
				displayWidth = DisplayScreen.ScreenSize.Width;
				formHeight = DisplayScreen.ScreenSize.Height - DisplayScreen.ClientRectangle.Height
					- DisplayScreen.ClientRectangle.Top;
			}

			// A screen smaller than the monitor in both directions gives a borderless form a
			// dialog border, returning before the panel is placed. A borderless form otherwise
			// takes the real screen size in portrait orientation and the ScreenSize rectangle in
			// landscape.
			if (DisplayScreen.ScreenSize.Width < Config.ActFullScreenMonitor.Width &&
				DisplayScreen.ScreenSize.Height < Config.ActFullScreenMonitor.Height
				&& FormBorderStyle == FormBorderStyle.None)
			{
				FormBorderStyle = FormBorderStyle.FixedDialog;
				return;
			}
			else if(FormBorderStyle != FormBorderStyle.None)
			{
				// A bordered form is resized only when its client area is non-empty.
				if (this.ClientSize.Width > 0)
				{
					if (this.ClientSize.Height > 0)
					{
						int iBorder = 0;
						// Frame width is added only after construction.
						if(bafterInit)
							iBorder = (this.Width - this.ClientSize.Width);
						int iHeaderBorder = this.Height - this.ClientSize.Height;
						// Grows the window by its frame so the client area matches the screen,
						// clamped to the monitor. For a 1024×768 screen with frames of 16 and 39,
						// the window becomes 1040×807 unless the monitor is smaller.
						int iWidth = DisplayScreen.ScreenSize.Width + iBorder;
						int iHeight = DisplayScreen.ScreenSize.Height + iHeaderBorder;
						if (iWidth > Config.ActFullScreenMonitor.Width)
							iWidth = Config.ActFullScreenMonitor.Width;
						if (iHeight > Config.ActFullScreenMonitor.Height)
							iHeight = Config.ActFullScreenMonitor.Height;
						this.Bounds =
							new Rectangle(DisplayScreen.ScreenSize.Left, DisplayScreen.ScreenSize.Top,
							iWidth, iHeight);
						if (bafterInit)
						{
							if (DisplayScreen.ScreenSize.Width != this.ClientSize.Width ||
								DisplayScreen.ScreenSize.Height != this.ClientSize.Height)
							{
								// Subclasses get a chance to correct the size when the client area
								// still differs from the screen.
								SetFullScreenCorrected();
							}
						}
					}
				}
			}
			else if (DisplayScreen.ScreenSizeReal.Width < DisplayScreen.ScreenSizeReal.Height)
				Bounds = DisplayScreen.ScreenSizeReal;
			else
				this.Bounds =
					new Rectangle(DisplayScreen.ScreenSize.Left, DisplayScreen.ScreenSize.Top,
					DisplayScreen.ScreenSize.Width, DisplayScreen.ScreenSize.Height);
			
			if (sofkeyPanel != null)
			{
				sofkeyPanel.Bounds =
					new Rectangle(0, DisplayScreen.ScreenSize.Height - formHeight,
					DisplayScreen.ScreenSize.Width, formHeight);
			}
		}
		
		/// <summary>
		/// Empty hooks called from the WM_TOUCH branch for each decoded point.
		/// </summary>
		protected virtual void OnTouchDown(TouchEventArgs e)
		{
		}

		protected virtual void OnTouchUp(TouchEventArgs e)
		{
		}

		protected virtual void OnTouchMove(TouchEventArgs e)
		{
		}
		
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			VELRETOREventClass.EventMouseWheelFire(e, e.Clicks, e.Delta);
			base.OnMouseWheel (e);
		}
		bool bCreate = false;
		/// <summary>
		/// From here CloseReally can close at once, and the device worker starts once a handle
		/// exists.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			bCreate = true;
			base.OnHandleCreated(e);
			CreateThread();
		}
		/// <summary>
		/// Stops the worker, unregisters touch only if registration never failed, closes Interface
		/// in HMI client mode, then calls the base.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			SetRegistryTime();
			CloseThread();
			try
			{
				if (WinCEAPI.NoCallErrorRTW)
					WinCEAPI.UnregisterTouchWindow(Handle);
			}
			catch { };
			if (AlnoTo.Direct.Config.HMIClientMode)
			{
				Interface.Close();
			}
			base.OnHandleDestroyed(e);
		}
		protected override void OnLoad(EventArgs e)
		{
			// Completes a CloseReally made before the handle existed.
			if (bClose)
				Close();
			base.OnLoad(e);
		}
		protected override void OnResize(EventArgs e)
		{
			SetLocationSize();
			base.OnResize(e);
		}
		protected override void OnActivated(EventArgs e)
		{
		}
		System.Drawing.Point locationSave = new System.Drawing.Point(0, 0);
		/// <summary>
		/// Minimised positions are ignored, so GetLastLocation keeps the last real one.
		/// </summary>
		protected override void OnLocationChanged(EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
				locationSave = Location;
			base.OnLocationChanged(e);
		}
		/// <summary>
		/// On a Windows shutdown the close is forced: bClose is set, cancellation cleared, the
		/// event reported and the worker stopped, so no confirmation box blocks the shutdown.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.WindowsShutDown && !bClose)
			{
				bClose = true;
				e.Cancel = false;
				VELRETOREventClass.EventSetMsgFromCSharpFire(20, 9, 203, "Windows will shut down");
				CloseThread();
			}
			base.OnFormClosing(e);
		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Logs the notice once per message 17 and clears the flag.
			if(bsetWinQueryEnd)
			{
				bsetWinQueryEnd = false;
				VELRETOREventClass.EventSetMsgFromCSharpFire(20, 9, 203, 
					"this is a logoff, shutdown, or reboot of Windows");
			}
			// Without bClose, the close is cancelled unless the user confirms; on No the method
			// returns early and the base handler never runs. With bClose it proceeds without
			// asking. Both accepted paths stop the worker thread.
			if (!bClose)
			{
				e.Cancel = true;
				if (VELRETORMessageBox.Show(this, ResourceDirectory.CloseReally,
					"NCTHMI " + ResourceDirectory.miClose + "?", VELRETORMessageBoxButtons.YesNo) == VELRETORDialogResult.Yes)
				{
					e.Cancel = false;
					CloseThread();
				}
				else
					return;
			}
			else
			{
				e.Cancel = false;
				CloseThread();
			}
			base.OnClosing(e);
		}
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
		}
		/// <summary>
		/// Any key while the monitor is off marks it as on again. The panel is told only when
		/// sender is not null, and it receives null as sender; the form's own key handling runs
		/// afterwards.
		/// </summary>
		public void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (MonitorStatus == 2)
			{
				MonitorStatus = -1;
				VELRETOREventClass.EventSetMsgFromCSharpFire(23, 9, 203, "Monitor ON");
			}
			if (Config.EnabledDebugger)
				Config.Debug.Write("OnKeyDownForm " + this + " " + e + " sender:" + sender);
			if (sofkeyPanel != null && sender != null)
				sofkeyPanel.OnKeyDown(null, e);
			this.OnKeyDown(e);
		}
		public void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (Config.EnabledDebugger)
				Config.Debug.Write("OnKeyUpForm " + this + " " + e + " sender:" + sender);
			if (sofkeyPanel != null && sender != null)
				sofkeyPanel.OnKeyUp(null, e);
			this.OnKeyUp(e);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (Config.EnabledDebugger)
				Config.Debug.Write("OnKeyDownFormOne bezáráshoz " + this + " " + e + " " + e.KeyData);
			// Alt+F4 sets bClose, so the form closes without the confirmation box, and the key
			// isn't passed to the base.
			if (e.Alt && e.KeyCode == Keys.F4)
			{
				bClose = true;
				this.Close();
				return;
			}
			base.OnKeyDown(e);
		}
		private void textboxNeedFocus_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(sender, e);
		}

		private void textboxNeedFocus_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(sender, e);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		// Required by Windows Form Designer

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.sofkeyPanel = new TelmeDor.VELRETORSoftKeyPanel();
			this.SuspendLayout();
			// 
			// sofkeyPanel
			// 
			this.sofkeyPanel.Location = new System.Drawing.Point(0, 405);
			this.sofkeyPanel.Name = "sofkeyPanel";
			this.sofkeyPanel.Size = new System.Drawing.Size(638, 50);
			this.sofkeyPanel.TabIndex = 0;
			// 
			// VELRETORSoftKeyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.sofkeyPanel);
			this.Name = "VELRETORSoftKeyForm";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Set once InitializeComponent has run; SetLocationSize uses it to include the frame
		/// width.
		/// </summary>
		private bool bafterInit;
		/// <summary>
		/// When true, OnClosing closes without asking, and OnLoad closes the form at once.
		/// </summary>
		private bool bClose;
		private System.ComponentModel.IContainer components;
		private VELRETORSoftKeyPanel sofkeyPanel;
		public delegate void SetExitMessageDelegate(int indexProc, string mess); 
		public SetExitMessageDelegate SetExitMessage;
		public string PathBackupSecond = "";
		public string TextProcessInfo = "";
		public bool RunningOwnRemote = false;
	}
}
