/*
 * Builds and drives the settings form: the constructor fills the combo boxes and lists, reads
 * keyboard layouts, help folders and the output volume, wires event handlers and, off Windows CE,
 * builds a touch and pen status panel. After construction a 500 ms base timer calls
 * StyleForm_TimerTick, which refreshes only the tab that is selected: IP status through GetIPinfo,
 * memory, date and time, or volume. Colour changes from the style controls go through
 * styleSimpleFlat_EventChangeColor and EventChangeColorFire to subscribers of EventChangeColor.
 * bGetIPinfoRun, bActIp and bSettrack are flags shared between the timer, the handlers and the
 * constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using TelmeDor;

namespace CalraDor
{
	public partial class StyleForm : TouchForm
	{
		/// <summary>
		/// Subscribers are kept in the _Color delegate, and EventChangeColorFire invokes it.
		/// </summary>
		public event EventChangeColorDelegate EventChangeColor
		{
			add
			{
				_Color += value;
			}
			remove
			{
				_Color -= value;
			}
		}

		/// <summary>
		/// Created with useUserOverride false, so the number format stays fixed whatever the user's
		/// regional settings are.
		/// </summary>
		private NumberFormatInfo nfiEn = new CultureInfo("en-US", false).NumberFormat;

		public string TextDateChange = "";

		private string strLastName = "";
		private bool bSettrack = true;
		/// <summary>
		/// Starts above the refresh threshold of 4, so the first timer tick on the network tab
		/// calls GetIPinfo at once.
		/// </summary>
		private int refreshLoop = 10;
		private int initSelIndex = -1;
		
		private string pathBackup = "";
		/// <summary>
		/// Wraps an int whose value starts at 0.
		/// </summary>
		private TelmeDor.CMath.IntBits bitsAutoSend = new TelmeDor.CMath.IntBits(0);

		private bool goodIP = true;
		private bool goodMail = true;
		private bool[] goodIPArray = new bool[7];
		private bool bEnableErrorSound = true;
		private bool[] bEnableMOP = new bool[4];
		private int fSelectedStyle = 9999;
		private bool bMemRep = true;

		private string ConnectionReturnString = "";

		private string languageHelp = TelmeDor.Config.LanguageHelp;
		private string languageKb = TelmeDor.Config.LanguageKb;
		/// <summary>
		/// Kept together with selEncoding, and both start from the configured default encoding.
		/// </summary>
		private int selEncodingCode = TelmeDor.Config.EncodingDefault.CodePage;
		private Encoding selEncoding = TelmeDor.Config.EncodingDefault;

		private List<int> listCodepage = new List<int>();

		private string errorHelpText = "unknown";

		private eSecurCmd Security_Cmd = eSecurCmd.NONE;
		/// <summary>
		/// Built from a raw tick count and marked as local time.
		/// </summary>
		private DateTime Security_PayDate = new DateTime(504911304000000000L, DateTimeKind.Local);
		private string Security_DistN = "";
		private AlnoTo.SSelect SecurityBits = new AlnoTo.SSelect();

		private string info = "";

		private CultureInfo numberInfo = TelmeDor.Language.Culture;

		/// <summary>
		/// Acts only when the control becomes enabled, resetting its background to the window
		/// colour; disabling leaves the colour as it is.
		/// </summary>
		private void ComboCodepage_EnabledChanged(object sender, EventArgs e)
		{
			if (((Control)sender).Enabled)
			{
				((Control)sender).BackColor = SystemColors.Window;
			}
		}

		public StyleForm() : base()
		{
			ChannelIndex = -1;

			// Controls exist only after InitializeComponent, so every line below depends on it.
			// SuspendLayout here is paired with ResumeLayout(false) at the end of the constructor.
			this.InitializeComponent();
			
			this.SuspendLayout();

			captionBar.MoveBtnVisible = true; 

			SetMultiChannel = false;
			base.MultiChannel = false;
			this.AutoDrawCaption = false;

			this.FormClass = FormClassEnum.FSettigs;
			comboCodepage.EnabledChanged += new EventHandler(ComboCodepage_EnabledChanged);

			if (!TelmeDor.Config.GetPlatformCE)
			{
				// Off CE the calibration list is replaced with two desktop entries, and index 0 is
				// selected further down in either case.
				comboCalib.Items.Clear();
				comboCalib.Items.Add((object)"Type1 (HIDeGalaxTouch.exe)");
				comboCalib.Items.Add((object)"Type2 (DMT-DD.exe)");
			}
			comboLang.DropDownStyle = ComboBoxStyle.DropDownList;
			comboHelp.DropDownStyle = ComboBoxStyle.DropDownList;
			comboCalib.DropDownStyle = ComboBoxStyle.DropDownList;
			comboAdapter.DropDownStyle = ComboBoxStyle.DropDownList;
			comboCodepage.DropDownStyle = ComboBoxStyle.DropDownList;
			comboKbLang.DropDownStyle = ComboBoxStyle.DropDownList;

			comboCalib.SelectedIndex = 0;
			labelMailTUserName.Height = textBoxMailUserName.Height;
			labelMailTPassword.Height = labelMailTUserName.Height;
			labelMailTSendTo.Height = labelMailTUserName.Height;

			checkBoxEditor.Enabled = !TelmeDor.Config.HMIClientMode;
			
			if (!TelmeDor.Config.GetPlatformCE)
			{
				labelMACvalue.Font = new Font(labelMACvalue.Font.Name,9,labelMACvalue.Font.Style);
			}

			imageNetStatus.GlyphImage = (Image)TelmeDor.CommonImage.NCReady;
			
			comboSysLang.Items.Clear();
			string s = "";
			// Each name gets the matching entry of LanguageStrings when one exists. For example,
			// with strings "X" and a name "N" the item reads X   "N"; if LanguageStrings is
			// shorter, the item reads   "N" with the prefix left out.
			for (int iii = 0; iii < TelmeDor.Config.LanguageStringsName.Length;iii++)
			{
				if (TelmeDor.Config.LanguageStrings.Length > iii)
				{
					s = TelmeDor.Config.LanguageStrings[iii] + "   \"";
				}
				else
				{
					s = "   \"";
				}
				s += TelmeDor.Config.LanguageStringsName[iii] + "\"";
				
				comboSysLang.Items.Add((object)s);
			}

			listCodepage.Clear();
			// The list holds 0, 1 and 2 first, then the Windows codepage numbers.
			listCodepage.Add(0);
			listCodepage.Add(1);
			listCodepage.Add(2);
			listCodepage.Add(1250);// Eastern Europe
			listCodepage.Add(1251);
			listCodepage.Add(1252);
			listCodepage.Add(1253);
			listCodepage.Add(1254);
			listCodepage.Add(1255);
			listCodepage.Add(1256);
			listCodepage.Add(1257);
			listCodepage.Add(1258);
			listCodepage.Add(936);
			listCodepage.Add(950);
			listCodepage.Add(932);
			listCodepage.Add(949);
			listCodepage.Add(874);
			listCodepage.Add(437);
			listCodepage.Add(850);
			listCodepage.Add(852);
			listCodepage.Add(866);
			listCodepage.Add(20866);

			this.HelpId = "1200";
			this.ServiceWindow = true;
			checkBoxLogs.Checked = true;
			checkBoxSystemReport.Checked = true;
			btnMail.Enabled = !TelmeDor.Config.GetPlatformCE;
			// A masking character is set only when none was assigned, so a character already set
			// in the designer is kept.
			if (textBoxMailPassword.PasswordChar == '\0')
			{
				textBoxMailPassword.PasswordChar = '*';
			}

			// On CE without NewEcatNVRAM the Security tab is removed. The timer only runs security
			// updates for tab index 8 when NewEcatNVRAM is true.
			if (!TelmeDor.Config.NewEcatNVRAM
				&& TelmeDor.Config.GetPlatformCE
				&& SettingsTab.Controls.Contains(SecurityPage))
			{
				SettingsTab.Controls.Remove(SecurityPage);
			}
			
			numericYear.Minimum = monthCalendar.MinDate.Year;

			uint numRet = 0;
			IntPtr[] arrKeybs = null;

			// The first call passes a null buffer to get the number of layouts, then the array is
			// allocated and filled by the second call.
			numRet = TelmeDor.WinCEAPI.GetKeyboardLayoutList(0, arrKeybs);

			arrKeybs = new IntPtr[numRet];
			TelmeDor.WinCEAPI.GetKeyboardLayoutList(arrKeybs.Length,arrKeybs);

			cInfoList = new CultureInfo[numRet];
			int nLocale = 0;
			for (int ii = 0; ii < numRet;ii++)
			{
				try
				{
					if (TelmeDor.Config.EnabledDebugger)
					{
						// Debug output only; writes the handle in several integer forms.
						TelmeDor.Config.Debug.Write("kb" + ii + " " + arrKeybs[ii].ToInt32() + " " + arrKeybs[ii].ToInt64() + " " + arrKeybs[ii].ToString() + " " + (arrKeybs[ii].ToInt32() & 32767) + " " + (uint)((arrKeybs[ii].ToInt64()) & -1) + " " + ((arrKeybs[ii].ToInt64() >> 16) & 65535));
					}
					if (TelmeDor.Config.GetPlatformCE)
					{
						nLocale = arrKeybs[ii].ToInt32();
					}
					else
					{
						// Off CE the locale is taken from bits 16 to 31 of the handle. For
						// example, 0x12345678 gives 0x1234.
						nLocale = (int)((arrKeybs[ii].ToInt64() >> 16) & 65535);
						if (nLocale == 61441)
						{
							nLocale = 1033;
						}
						// On OS versions below 6.2, or for a negative value, the low 32 bits of
						// the whole handle are used instead.
						if (nLocale < 0 || Environment.OSVersion.Version < new Version(6, 2))
						{
							nLocale = arrKeybs[ii].ToInt32();
						}
						
					}
					// Bit 15 is masked off before the culture is built. If construction throws,
					// the entry stays null, so code that reads cInfoList must expect null slots.
					cInfoList[ii] = new CultureInfo(nLocale & 32767);
				}
				catch
				{
					cInfoList[ii] = null;
				}
			}			
			// Tries the named culture for number display and falls back to the language culture if
			// it cannot be created.
			try
			{
				numberInfo = new CultureInfo("hu-HU");
			}
			catch
			{
				numberInfo = TelmeDor.Language.Culture;
			}

			btnCancel.Text = ResourceMain.miCancel;
			btnCancel1.Text = ResourceMain.miCancel;
			btnCancel2.Text = ResourceMain.miCancel;
			btnCancel3.Text = ResourceMain.miCancel;
			btnCancel4.Text = ResourceMain.miCancel;
           

			btnLang.Text = ResourceMain.miOK;
			btnApply.Text = ResourceMain.miOK;
			btnDispl.Text = ResourceMain.miOK;
            btnDate.Text = ResourceMain.miOK;
			btnIP.Text = ResourceMain.miOK;

			velretorOpenFileDialog.SetParentForm(this);
			velretorSaveFileDialog.SetParentForm(this);
			
			comboHelp.Items.Clear();
			try
			{
				// Each subdirectory of the help path adds one item. If its name is a valid
				// culture, the item is the name plus the native name in quotes; otherwise it is
				// the errorHelpText placeholder, so the item count still matches the folder count.
				// A missing folder or any I/O error leaves the list empty.
				DirectoryInfo HelpHTMInfo = new DirectoryInfo(TelmeDor.Config.PathHelpHTM);
				if (HelpHTMInfo != null && HelpHTMInfo.Exists)
				{
					DirectoryInfo[] dirs = HelpHTMInfo.GetDirectories();
					if (dirs != null)
					{
						foreach (DirectoryInfo dir in dirs)
						{
							try
							{
								CultureInfo cInfo = new CultureInfo(dir.Name);
								comboHelp.Items.Add(dir.Name + " \"" + cInfo.NativeName + " \"");
							}
							catch (Exception exc)
							{
								string str = exc.Message;
								comboHelp.Items.Add(errorHelpText);
								
							}
							
						}
					}
				}
			}
			catch
			{
			}
		   
			try
			{
				trackErrorSound.Maximum = 65535;//ushort
				// Five large steps cover the whole range: 13107 × 5 = 65535.
				trackErrorSound.LargeChange = 13107;//0x3333
				trackErrorSound.TickFrequency = 1000;
				trackErrorSound.TickStyle = TickStyle.Both;

                uint val = 0;
				// The volume word holds the left channel in the low 16 bits and the right in the
				// high 16, and the louder one is shown. For example, 0x80004000 gives left 16384
				// and right 32768, so the slider shows 32768.
				TelmeDor.WinCEAPI.APIwaveOutGetVolume(IntPtr.Zero, out val);
				ushort left = (ushort)(val & 0x0FFFF);
				ushort right = (ushort)(val >> 16);
				if (right > left)
				{
					left = right;
				}

				// bSettrack is cleared while the slider value is set from code and set again right
				// after.
				bSettrack = false;
				trackErrorSound.Value = left;
                bSettrack = true;

          	}
			catch
			{
			}
			
			// Fills the Security tab combo and texts, which the later code and the timer rely on.
			this.SecurityTab_Init();
			
			webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);

			// Starts the 0.5 s tick that drives StyleForm_TimerTick. Any exception in that handler
			// turns the timer off.
			base.TimerInterval = 500;
			base.TimerTick += new TelmeDor.VELRETORFormPanel.TimerEvent(StyleForm_TimerTick);
			base.TimerEnabled = true;

			this.ProcExited = new ProcExitedDelegate(this.PerformProcExited);
			

			// All five style controls share one handler, so a colour change from any of them goes
			// through the same forwarding check.
			styleBlue.EventChangeColor += new Style.EventChangeColorDelegate(styleSimpleFlat_EventChangeColor);
			styleBrown.EventChangeColor += new Style.EventChangeColorDelegate(styleSimpleFlat_EventChangeColor);
			styleGray.EventChangeColor += new Style.EventChangeColorDelegate(styleSimpleFlat_EventChangeColor);
			styleSimpleFlat.EventChangeColor += new Style.EventChangeColorDelegate(styleSimpleFlat_EventChangeColor);
			styleSimpleWhite.EventChangeColor += new Style.EventChangeColorDelegate(styleSimpleFlat_EventChangeColor);

			TelmeDor.VELRETOREventClass.EventSidebarStateModified += new EventHandler(VELRETOREventClass_EventSidebarStateModified);

			((Control)textPermissions).Size = new System.Drawing.Size(209, 226);
			((Control)SecurityBits).Size = new System.Drawing.Size(280, 226);
			((Control)SecurityBits).Location = new System.Drawing.Point(219, 7);
			((Control)panelSecurity).Controls.Add((Control)SecurityBits);

			if (AlnoTo.Direct.Config.HMIClientMode)
			{
				labelTime.Text = "Current NC time:";
			}

			if (!TelmeDor.Config.GetPlatformCE)
			{
				panelCal.Controls.Add(labelRes);
				// Sizes are divided by ScaleDPI and rounded. For example, at 1.25 the panel
				// becomes 131 and the row height 14, and at 1.0 they stay 164 and 18.
				panelCal.Height = Convert.ToInt32((float)(164.0 / TelmeDor.Config.ScaleDPI));
				int ihigh = Convert.ToInt32((float)(18.0 / TelmeDor.Config.ScaleDPI));
				labelRes.Bounds = new Rectangle(1, panelCal.Height - 2 - labelRes.Height, panelCal.Width - 2, labelRes.Height);

				TelmeDor.VELRETORPanel panelIntegrat = new TelmeDor.VELRETORPanel();
				panelIntegrat.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FlatBorder;
				// Integrated and External panels each take half the width of labelRes. The
				// External panel copies these bounds and is then moved to the right half.
				panelIntegrat.Bounds = new Rectangle(5,Convert.ToInt32(50.0 /TelmeDor.Config.ScaleDPI),labelRes.Width / 2 - 10,Convert.ToInt32(40.0/TelmeDor.Config.ScaleDPI));

				TelmeDor.VELRETORLabel labelIntegrat = new TelmeDor.VELRETORLabel();
                labelIntegrat.Font = labelIcons.Font;
				labelIntegrat.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveFormBorder);
				labelIntegrat.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
				labelIntegrat.Text = "Integrated";

				labelIntegrat.Bounds = new Rectangle(1, 1, panelIntegrat.Width - 2, ihigh + 2);
				panelIntegrat.Controls.Add(labelIntegrat);

				CheckBox checkBoxIntegratTouch = new CheckBox();
				checkBoxIntegratTouch.Font = checkBoxFreezeAll.Font;
				checkBoxIntegratTouch.Bounds = new Rectangle(10, ihigh + 2, panelIntegrat.Width / 2 - 5, ihigh);
				checkBoxIntegratTouch.Text = "Touch";
				// These check boxes only display status and are disabled for input.
				checkBoxIntegratTouch.Enabled = false;
				panelIntegrat.Controls.Add(checkBoxIntegratTouch);

				CheckBox checkBoxIntegratPen = new CheckBox();
				checkBoxIntegratPen.Font = checkBoxFreezeAll.Font;
				checkBoxIntegratPen.Bounds = new Rectangle((panelIntegrat.Width / 2) + 5, ihigh + 2, panelIntegrat.Width / 2 - 10, ihigh);
				checkBoxIntegratPen.Text = "Pen";
				checkBoxIntegratPen.Enabled = false;
				panelIntegrat.Controls.Add(checkBoxIntegratPen);

				panelCal.Controls.Add(panelIntegrat);

				TelmeDor.VELRETORPanel panelExternal = new TelmeDor.VELRETORPanel();
				panelExternal.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FlatBorder;
				panelExternal.Bounds = panelIntegrat.Bounds;
				panelExternal.Left = (labelRes.Width /2 ) + 5; 

				TelmeDor.VELRETORLabel labelExternal = new TelmeDor.VELRETORLabel();
                labelExternal.Font = labelIcons.Font;
				labelExternal.SetColors(this.BackColor, this.ForeColor, Display.ColorActiveFormBorder);
				labelExternal.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
				labelExternal.Text = "External";

				labelExternal.Bounds = new Rectangle(1, 1, panelExternal.Width - 2, ihigh + 2);
				panelExternal.Controls.Add(labelExternal);

				CheckBox checkBoxExternalTouch = new CheckBox();
				checkBoxExternalTouch.Font = checkBoxFreezeAll.Font;
				checkBoxExternalTouch.Bounds = new Rectangle(10, ihigh + 2, panelExternal.Width / 2 - 5, ihigh);
				checkBoxExternalTouch.Text = "Touch";
				checkBoxExternalTouch.Enabled = false;
				panelExternal.Controls.Add(checkBoxExternalTouch);

				CheckBox checkBoxExternalPen = new CheckBox();
				checkBoxExternalPen.Font = checkBoxFreezeAll.Font;
				checkBoxExternalPen.Bounds = new Rectangle((panelExternal.Width / 2) + 5, ihigh + 2, panelExternal.Width / 2 - 10, ihigh);
				checkBoxExternalPen.Text = "Pen";
				checkBoxExternalPen.Enabled = false;
				panelExternal.Controls.Add(checkBoxExternalPen);

				panelCal.Controls.Add(panelExternal);

				CheckBox checkBoxStackReady = new CheckBox();
				checkBoxStackReady.Font = checkBoxFreezeAll.Font;
				checkBoxStackReady.Bounds = new Rectangle(80 , panelExternal.Top + panelExternal.Height + 5, panelExternal.Width / 2 + 5, ihigh + 2);
				checkBoxStackReady.Text = "StackReady";
				checkBoxStackReady.Enabled = false;
				panelCal.Controls.Add(checkBoxStackReady);

				Label labelDeviceID = new Label();
				labelDeviceID.Font = checkBoxFreezeAll.Font;
				labelDeviceID.Bounds = new Rectangle(panelExternal.Width + 20, checkBoxStackReady.Top ,panelExternal.Width / 2 + 5, ihigh + 2);
				labelDeviceID.Text ="MultiInput:-";
				panelCal.Controls.Add(labelDeviceID);

				// bInitAll is true only while the stored configuration values are copied into
				// these check boxes.
				this.bInitAll = true;
				// The box shows the inverse of EnabledTouchEvent: checked means touch events are
				// off.
				checkBoxDisTouch.Checked = !TelmeDor.Config.EnabledTouchEvent;
				this.bInitAll = false;
				checkBoxDisTouch.Bounds = new Rectangle(checkBoxStackReady.Left, checkBoxStackReady.Top + ihigh+10, panelExternal.Width, ihigh+2);
				panelCal.Controls.Add(checkBoxDisTouch);

				this.bInitAll = true;
				checkBaseGesture.Checked = TelmeDor.Config.BaseTouchGestureEnabled;
                checkBoxVisDrives.Checked = TelmeDor.Config.ShowActSysDrive;
				this.bInitAll = false;
				checkBaseGesture.Bounds = new Rectangle(checkBoxStackReady.Left + checkBoxDisTouch.Width, checkBoxStackReady.Top + ihigh + 10, 140, ihigh + 2);
				panelCal.Controls.Add(checkBaseGesture);

				try
				{
					// The capability value is cast to a byte and then read as status flags, one
					// flag per check box. If either call throws, the boxes stay unchecked and the
					// label keeps "MultiInput:-".
					TelmeDor.WinCEAPI.DigitizerStatus digitizerCapabilities = (TelmeDor.WinCEAPI.DigitizerStatus)(byte)TelmeDor.WinCEAPI.GetDigitizerCapabilities(TelmeDor.WinCEAPI.DigitizerIndex.ExternalDigitizer);
					int deviceId = (int)TelmeDor.WinCEAPI.GetDigitizerCapabilities(TelmeDor.WinCEAPI.DigitizerIndex.DeviceID);

					checkBoxIntegratTouch.Checked = ((digitizerCapabilities & TelmeDor.WinCEAPI.DigitizerStatus.TOUCH) != 0);
					checkBoxExternalTouch.Checked = ((digitizerCapabilities & TelmeDor.WinCEAPI.DigitizerStatus.EXTERN_TOUCH) != 0);

					checkBoxIntegratPen.Checked = ((digitizerCapabilities & TelmeDor.WinCEAPI.DigitizerStatus.PEN) != 0);
					checkBoxExternalPen.Checked = ((digitizerCapabilities & TelmeDor.WinCEAPI.DigitizerStatus.EXTERN_PEN) != 0);

					checkBoxStackReady.Checked = ((digitizerCapabilities & TelmeDor.WinCEAPI.DigitizerStatus.STACK_READY) != 0);
					labelDeviceID.Text = "MultiInput:" + deviceId;

				}
				catch
				{
				}
			}
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Invokes the subscribers only when there is at least one; with none the call does
		/// nothing.
		/// </summary>
		private void EventChangeColorFire(int style, int selIndex)
		{
			if (_Color != null)
			{
				_Color(style, selIndex);
			}
		}

		/// <summary>
		/// Forwards every index below the last colour slot. For example, with GetColorsLength 8,
		/// indices 0 to 6 are forwarded and 7 is not.
		/// </summary>
		private void styleSimpleFlat_EventChangeColor(int selIndex)
		{
			if (selIndex < Display.CurrentStyle.GetColorsLength - 1)
			{
				EventChangeColorFire(SelectedStyle, selIndex);
			}
		}

		private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
		   
		}

		private void buttonGC_Click(object sender, EventArgs e)
		{
			try
			{
				// Asks for a one-time compaction of the large object heap during the next full
				// collection.
				System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
				// Collecting twice, with a wait for finalizers in between, lets objects released
				// by finalizers be reclaimed in the second pass. All exceptions are ignored.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch
			{
			}
		}

		/// <summary>
		/// 0.5-s timer
		/// </summary>
		private void StyleForm_TimerTick(object sender, EventArgs e)
		{
			try
			{
				// Apply buttons are turned back on once the matching change flags are set.
				if (!btnDispl.Enabled && bChangeDispl)
				{
					btnDispl.Enabled = true;
				}

				if (!btnDate.Enabled)
				{
					if (bChangeDate || bChangeTime)
					{
						btnDate.Enabled = true;
					}
				}

				((Control)btnCPanel).Enabled = TelmeDor.Config.SecurityLevel < 1;

				// Only the selected tab is refreshed on each tick. If tab 8 is selected without
				// NewEcatNVRAM, no branch runs.
				if (SettingsTab.SelectedIndex == 8 && TelmeDor.Config.NewEcatNVRAM)
				{
					SecurityTab_TimerMethod();
				}
				else if (SettingsTab.SelectedIndex == 6)
				{
					// refreshLoop counts 0 to 5, so after the first call GetIPinfo runs on every
					// sixth tick, about every 3 s.
					if (refreshLoop > 4)
					{
						refreshLoop = 0;
						GetIPinfo();
					}
					else
					{
						refreshLoop++;
					}
				}
				else if (SettingsTab.SelectedIndex == 5)
				{
					GetMemInfo();
				}
				else if (SettingsTab.SelectedIndex == 4)
				{
					// While the user has no pending time change, the picker follows the clock,
					// taken from the NC in HMI client mode and from the local clock otherwise. A
					// pending change instead marks the form Modified.
					if (!bChangeTime)
					{
						if (AlnoTo.Direct.Config.HMIClientMode)
						{
							AlnoTo.Direct.Common.State.sDateTime psDateTime = new AlnoTo.Direct.Common.State.sDateTime();
							ulong ret = ulong.MaxValue;
							// The picker and calendar are updated only when the NC time read
							// returns 1.
							if (AlnoTo.Direct.Common.State.GetSTime(ref ret, ref psDateTime, true) == 1)
							{
								DateTime dt = new DateTime(psDateTime.wYear, psDateTime.wMonth, psDateTime.wDay, psDateTime.wHour, psDateTime.wMinute, psDateTime.wSecond, psDateTime.wMilliseconds);
								dateTimePicker.Value = dt;
								// The calendar is touched only when the day changes. The selection
								// also moves only while Modified is false, so a date the user
								// picked is not overwritten.
								if (monthCalendar.TodayDate.Day != dt.Day)
								{
									monthCalendar.TodayDate = dt;
									if (!Modified)
									{
										monthCalendar.SelectionStart = dt;
									}
								}

							}
						}
						else
						{
							dateTimePicker.Value = DateTime.Now;
							if (monthCalendar.TodayDate.Day != DateTime.Now.Day)
							{
								monthCalendar.TodayDate = DateTime.Now;
								if (!Modified)
								{
									monthCalendar.SelectionStart = DateTime.Now;
								}
							}
						}
						bChangeTime = false;
					}
					else
					{
						Modified = true;
					}

					// Shown as yyyy.MM.dd, a week number in which week 1 is the first Monday-based
					// week with at least four days in the new year, and the day of the year.
					labelNowInfo.Text = monthCalendar.SelectionStart.ToString("yyyy.MM.dd") + " week:" + CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(monthCalendar.SelectionStart, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday) + " day:" + monthCalendar.SelectionStart.DayOfYear;
					
					if (Environment.Is64BitOperatingSystem)
					{
						lOpTime = (long)TelmeDor.WinCEAPI.GetTickCount64();
					}
					else
					{
						lOpTime = (System.Environment.TickCount & Int32.MaxValue);
					}
					// Both sources are masked to 31 bits, so the value is never negative; a result
					// of 0 shows "---".
					lOpTime &= Int32.MaxValue;

					if (lOpTime > 0)
					{
						// Milliseconds times 10000 gives 100 ns ticks. For example, 90061001 ms
						// shows as 1day(s) 01:01:01:001.
						tsOpTime = new TimeSpan(lOpTime * 10000);
						labelOpTime.Text = "Op.Sys. Running Time: \r\n" + (int)tsOpTime.TotalDays + "day(s) " + tsOpTime.Hours.ToString("D2") + ":" + tsOpTime.Minutes.ToString("D2") + ":" + tsOpTime.Seconds.ToString("D2") + ":" + tsOpTime.Milliseconds.ToString("D3");
					}
					else
					{
						labelOpTime.Text = "Op.Sys. Running Time: \r\n" + "---";
					}
				}
				else if (SettingsTab.SelectedIndex == 1)
				{
					// Same volume read as in the constructor: the louder channel wins and
					// bSettrack is cleared while the value is set.
					uint val = 0;
					TelmeDor.WinCEAPI.APIwaveOutGetVolume(IntPtr.Zero, out val);
					ushort left = (ushort)(val & 0x0FFFF);
					ushort right = (ushort)(val >> 16);
					if (right > left)
					{
						left = right;
					}
					bSettrack = false;
					trackErrorSound.Value = left;
					bSettrack = true;
				}
			}
			catch (Exception exc)
			{
				// After an error the timer stops, so refreshing ends until it is enabled again.
				// The error text with its stack trace is sent as a message event and then shown in
				// a message box.
				this.TimerEnabled = false;
				string s = TelmeDor.Config.GetMemoryException(exc);
				s += " - " + exc.StackTrace;
				TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(9, 9, 902, s);
				try
				{
					TelmeDor.VELRETORMessageBox.Show(this, s);
				}
				catch
				{
				}
			}
		}

		private void GetIPinfo()
		{
			try
			{
				// A re-entry guard: a call made while one is still running returns at once. Both
				// exits of the outer try clear the flag again.
				if (bGetIPinfoRun)
				{
					return;
				}
				bGetIPinfoRun = true;
				bool hasIp = false;
				try
				{
					IPHostEntry localhost = Dns.GetHostEntry(Dns.GetHostName());

					string myip = "0.0.0.0";
					if (localhost.AddressList.Length != 0)
					{
						myip = localhost.AddressList[0].ToString();
					}
					
					hasIp = myip != (IPAddress.Parse("127.0.0.1").ToString());

					if (bActIp)
					{
						imageNetStatus.Text = myip;
					}
					// With more than one adapter entry and a gateway set, the connection state is
					// decided by a TCP connect to the gateway on port 80. A refused connect throws
					// and ends in the Error branch with hasIp false.
					if (comboAdapter.Items.Count > 1)
					{
                        if (TelmeDor.WinCEAPI.IPGateway.Length > 0) 
						{
							IPEndPoint myipep = new IPEndPoint(IPAddress.Parse(TelmeDor.WinCEAPI.IPGateway), 80);

							Socket mysock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
							mysock.Connect(myipep);
							hasIp = mysock.Connected;
							mysock.Close();
							
							if (hasIp)
							{
								ConnectionReturnString = "Connected";
							}
							else
							{
								ConnectionReturnString = "No Connected";
							}
							if (bActIp)
							{
								// While the icon is held down, every further host address is
								// appended after the first one.
								for (int iii = 1; iii < localhost.AddressList.Length; iii++)
								{
									imageNetStatus.Text += " " + localhost.AddressList[iii];
								}
							}
						}
						else
						{
							ConnectionReturnString = "No Connected";
							if (bActIp)
							{
								imageNetStatus.Text = "";
							}
							hasIp = false;
						}
					}
				}
				catch (Exception e)
				{
					ConnectionReturnString = "Error:" + e.Message;
					hasIp = false;
				}
                labelMACvalue.Text = TelmeDor.WinCEAPI.IPMACAdrress;
				// The image shows its first part when there is no IP, and the second part
				// otherwise.
				imageNetStatus.ImageFirstPart = !hasIp;

				// While not pressed, the icon shows the connection status text instead of the
				// address.
				if (!bActIp)
				{
					imageNetStatus.Text = ConnectionReturnString;
				}

				// A background colour is set only when no glyph image exists. The constructor
				// assigns one, so this runs only if it is cleared later.
				if (imageNetStatus.GlyphImage == null)
				{
					if (hasIp)
					{
						imageNetStatus.BackColor = Display.ColorStart;
					}
					else
					{
						imageNetStatus.BackColor = Display.ColorStop;
					}
				}

				bGetIPinfoRun = false;
			}
			catch
			{
				// On any outer error the icon shows "error" on the form's background and the guard
				// is released.
				imageNetStatus.ImageFirstPart = true;
				imageNetStatus.BackColor = this.BackColor;
				imageNetStatus.Text = "error";
				bGetIPinfoRun = false;
			}
		}

		private void imageNetStatus_MouseDown(object sender, MouseEventArgs e)
		{
			// bActIp is true only while the pointer is held down on the icon, switching GetIPinfo
			// to showing addresses.
			bActIp = true;
		}

		private void imageNetStatus_MouseUp(object sender, MouseEventArgs e)
		{
			bActIp = false;
		}
		
		/// <summary>
		/// Adds the three permission types in a fixed order and selects the first, then sets the
		/// button and label texts from resources. The constructor calls it once.
		/// </summary>
		private void SecurityTab_Init()
		{
			((ComboBox)comboPermType).Items.Add(ResourceMain.Security_cOpt);
			((ComboBox)comboPermType).Items.Add(ResourceMain.Security_cPay);
			((ComboBox)comboPermType).Items.Add(ResourceMain.Security_cDist);
			((ListControl)comboPermType).SelectedIndex = 0;

			((Control)buttonGenerate).Text = ResourceMain.Security_bGenerate;
			((Control)buttonOpen).Text = ResourceMain.Security_bOpen;
			((Control)buttonDelay).Text = ResourceMain.Security_bSet;
			((Control)label_AddTime).Text = ResourceMain.Security_lAddTime;
			((Control)labelOptMod).Text = ResourceMain.Security_lFileOpr + ":";
			((Control)labelProgress).Text = "";
		}
	}
}
