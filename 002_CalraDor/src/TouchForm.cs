/*
 * Implements a borderless, touch-oriented window with its own caption bar and client panel, where
 * mouse events from the caption bar drive dragging, corner resizing, full-screen toggling and a
 * context menu. A single timer polls the cursor while a drag or resize runs: each tick measures
 * the movement since the previous tick, asks Display.TouchMoved whether it counts, clamps to the
 * user screen when XPLocationExamine is set, and snaps edges to Config.WinDockRect. Two rectangles
 * are shared by most paths: savedBounds, the position to restore, and winBounds, the bounds before
 * full screen or full height. A change of the display's user screen runs UserScreenCheck, which
 * moves the form across a side bar change, and DoResizeControls rescales the panel's children from
 * sizes StoreOriginalSizes captured.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;

namespace CalraDor
{
	public class TouchForm : TouchFormBase
	{
		/// <summary>
		/// Cleared on the first menu-button press, once Mi_Click has been attached to every menu
		/// item, so later presses don't attach the handler again.
		/// </summary>
		private bool bFirstMenuShow = true;
		/// <summary>
		/// Extra vertical offset for the caption bar and panel, set by SetPanelSize:
		/// SystemInformation.MenuHeight when MenuVisible is set on the CE platform, otherwise 0.
		/// </summary>
		private int	menuoffset = 0;
		private SetSizeForm	setsizeForm;
		protected bool	MenuVisible = false;

		/// <summary>
		/// Border inset in pixels on each side of the client area: 1 for a flat style and 2
		/// otherwise, chosen by SetPanelSize and also used by ClientSizeMain.
		/// </summary>
		private int shiftoffset = 2;

		/// <summary>
		/// Target location for touch moving: LocationMove adds offsets to it and each timer tick
		/// applies it through SetLocation.
		/// </summary>
		private Point saveMoveLoc;
		private bool touchMoving;
		protected bool mouseMoveing;
		/// <summary>
		/// Environment.TickCount of the previous cursor sample; the difference to the next sample
		/// is the elapsed time handed to Display.TouchMoved.
		/// </summary>
		protected int mouseTick;
		protected int oldMouseX;
		protected int oldMouseY;
		/// <summary>
		/// Cursor position of the previous sample; edge snapping shifts it so that the next delta
		/// is measured from the snapped position.
		/// </summary>
		protected Point oldMousePos;
		protected bool mouseSizeing;
		protected int oldMouseWidth;
		protected int oldMouseHeight;

		/// <summary>
		/// True while the form covers Display.UserScreen after MaximumFormSize or a caption
		/// double-click; winBounds then holds the bounds to return to.
		/// </summary>
		protected bool isFullScreen = false;
		/// <summary>
		/// Display.OpenedSideFormActWidth as recorded at load or at the last UserScreenCheck; zero
		/// means no side form was open at that point.
		/// </summary>
		protected int sideFormWidth = 0;
		/// <summary>
		/// Display.Lefthand as last seen, compared in UserScreenCheck to find out whether the side
		/// bar switched sides.
		/// </summary>
		protected bool sideLefthand = Display.Lefthand;
		protected Rectangle savedBounds;
		protected Rectangle winBounds;

		/// <summary>
		/// Drives dragging and resizing: enabled only while a move or size is active, ticking at
		/// DisplayConfig.Touch_time_threshold, and mouseTimer_Tick turns it off when no mode is
		/// active.
		/// </summary>
		Timer mouseTimer = new Timer();

		protected bool EnableCaptionTextCutoff
		{
			get { return captionBar.EnableCaptionTextCutoff; }
			set { captionBar.EnableCaptionTextCutoff = value; }
		}
		private System.ComponentModel.IContainer components = null;
		protected CaptionBar captionBar;
		protected TouchPanel ClientPanel;
		private ContextMenu ContextTopMenu;

		/// <summary>
		/// InitializeComponent must run first because it creates captionBar and ClientPanel, which
		/// SetMyFormStyle and SetPanelSize use. The UserScreenChanged subscription made here is
		/// removed again in OnClosed.
		/// </summary>
		public TouchForm()
		{
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// This menu is shown below the caption bar when its menu button is pressed.
			ContextTopMenu = this.mainMenuVELRETOR;

			this.SuspendLayout();
			SetMyFormStyle();

			captionBar.Text = this.Text;
			SetPanelSize();

			this.ResumeLayout();

			Display.UserScreenChanged += new EventHandler(Display_UserScreenChanged);

			// Both start at the constructed bounds; OnLoad sets them again from the bounds at load
			// time.
			savedBounds = this.Bounds;
			winBounds = this.Bounds;

			mouseTimer.Enabled = false;
			mouseTimer.Interval = DisplayConfig.Touch_time_threshold;
			mouseTimer.Tick += new EventHandler(this.mouseTimer_Tick);
		}

		/// <summary>
		/// Mirrors the flag to the caption bar; the mouse-down handlers also read it to block
		/// moving and sizing when saved windows are frozen.
		/// </summary>
		public override bool SavedWindows
		{
			get => base.SavedWindows;
			set
			{
				base.SavedWindows = value;
				captionBar.SavedWindows = value;
			}
		}

		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
		}

		/// <summary>
		/// Clamps the form into Display.UserScreen: first shrinks it to fit, then pushes it inside.
		/// Example: screen X 0, width 800, form X 700, width 200; the width fits, but X exceeds 0 +
		/// 800 - 200 = 600, so X becomes 600.
		/// </summary>
		public override void LocationCheck()
		{
			Rectangle newbounds = this.Bounds;
			if (newbounds.Width > Display.UserScreen.Width)
			{
				newbounds.Width = Display.UserScreen.Width;
			}
			if (newbounds.Height > Display.UserScreen.Height)
			{
				newbounds.Height = Display.UserScreen.Height;
			}
			if (newbounds.X < Display.UserScreen.X)
			{
				newbounds.X = Display.UserScreen.X;
			}
			if (newbounds.Y < Display.UserScreen.Y)
			{
				newbounds.Y = Display.UserScreen.Y;
			}
			if (newbounds.X > Display.UserScreen.X + Display.UserScreen.Width - newbounds.Width)
			{
				newbounds.X = Display.UserScreen.X + Display.UserScreen.Width - newbounds.Width;
			}
			if (newbounds.Y > Display.UserScreen.Y +	Display.UserScreen.Height - newbounds.Height)
			{
				newbounds.Y = Display.UserScreen.Y + Display.UserScreen.Height - newbounds.Height;
			}
			// Bounds is assigned only when something changed. OnResize calls this method, so a
			// resize caused here leads to one more pass that finds nothing left to change.
			if (this.Bounds.X != newbounds.X ||
				this.Bounds.Y != newbounds.Y ||
				this.Bounds.Width != newbounds.Width ||
				this.Bounds.Height != newbounds.Height)
			{
				this.Bounds = newbounds;
			}

			// savedBounds is clamped against the area available with the side form closed, not
			// against the current user screen, so the restore rectangle fits that layout.
			if (savedBounds.Width > Display.UserScreenClosedSideForm.Width)
			{
				savedBounds.Width = Display.UserScreenClosedSideForm.Width;
			}
			if (savedBounds.Height > Display.UserScreenClosedSideForm.Height)
			{
				savedBounds.Height = Display.UserScreenClosedSideForm.Height;
			}
			if (savedBounds.X < Display.UserScreenClosedSideForm.X)
			{
				savedBounds.X = Display.UserScreenClosedSideForm.X;
			}
			if (savedBounds.Y < Display.UserScreenClosedSideForm.Y)
			{
				savedBounds.Y = Display.UserScreenClosedSideForm.Y;
			}
			if (savedBounds.X > Display.UserScreenClosedSideForm.X + Display.UserScreenClosedSideForm.Width - savedBounds.Width)
			{
				savedBounds.X = Display.UserScreenClosedSideForm.X + Display.UserScreenClosedSideForm.Width - savedBounds.Width;
			}
			if (savedBounds.Y > Display.UserScreenClosedSideForm.Y + Display.UserScreenClosedSideForm.Height - savedBounds.Height)
			{
				savedBounds.Y = Display.UserScreenClosedSideForm.Y + Display.UserScreenClosedSideForm.Height - savedBounds.Height;
			}
		}

		/// <summary>
		/// winBounds must be recorded before Bounds is replaced, since OriginalFormSize restores
		/// from it.
		/// </summary>
		protected override void MaximumFormSize()
		{
			winBounds = this.Bounds;
			this.Bounds = new Rectangle(Display.UserScreen.X, Display.UserScreen.Y, Display.UserScreen.Width, Display.UserScreen.Height);
			isFullScreen = true;
		}

		protected override void OriginalFormSize()
		{
			this.Bounds = winBounds;
			isFullScreen = false;
		}

		/// <summary>
		/// Size available for content: the client size minus the border on both sides and the
		/// caption bar height. Example: ClientSize 638x455, shiftoffset 2, MenuBarHeight 30 gives
		/// 634x421; the setter applies the reverse.
		/// </summary>
		public Size ClientSizeMain
		{
			get { return new Size(this.ClientSize.Width- 2 * this.shiftoffset, this.ClientSize.Height - 2 * this.shiftoffset - Display.MenuBarHeight); }
			set
			{
				this.ClientSize = new Size(value.Width + 2 * this.shiftoffset, value.Height + 2 * this.shiftoffset + Display.MenuBarHeight);
			}
		}

		#region override DataBase

		/// <summary>
		/// Hidden from the designer and property grid; the setter also moves the form, so
		/// savedBounds and Bounds agree.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Rectangle SavedBounds
		{
			get { return savedBounds; }
			set
			{
				savedBounds = value;
				this.Bounds = value;
			}
		}

		/// <summary>
		/// savedBounds follows the location only once GetAfterLoad is true; before that only the
		/// base setter runs.
		/// </summary>
		public override Point SetLocation
		{
			set
			{
				if (GetAfterLoad())
				{
					savedBounds.Location = value;
				}
				base.SetLocation = value;
			}
		}

		#endregion

		/// <summary>
		/// On a switch to true the current location is snapshot into saveMoveLoc as the base for
		/// later LocationMove offsets; the timer follows the flag. The base call runs even when the
		/// state did not change.
		/// </summary>
		public override void TouchMovingEnabled(bool enabled)
		{
			if (touchMoving != enabled)
			{
				touchMoving = enabled;
				if (touchMoving)
				{
					saveMoveLoc = this.Location;
				}
				mouseTimer.Enabled = enabled;
			}
			base.TouchMovingEnabled(enabled);
		}

		/// <summary>
		/// Offsets are added to saveMoveLoc, not to the location at the start, so each call is
		/// incremental: from (100,50), two calls with (5,0) give (110,50). The form itself moves on
		/// the next timer tick. The first call to TouchMovingEnabled(true) takes the snapshot.
		/// </summary>
		public override void LocationMove(int movex, int movey)
		{
			TouchMovingEnabled(true);
			if (movex != 0 || movey != 0)
			{
				Point savemove = saveMoveLoc;
				savemove.X += movex;
				savemove.Y += movey;
				if (XPLocationExamine)
				{
					if (savemove.X < Display.UserScreen.X)
					{
						savemove.X = Display.UserScreen.X;
					}
					if (savemove.Y < Display.UserScreen.Y)
					{
						savemove.Y = Display.UserScreen.Y;
					}
					if (savemove.X > Display.UserScreen.X + Display.UserScreen.Width - this.Width)
					{
						savemove.X = Display.UserScreen.X + Display.UserScreen.Width - this.Width;
					}
					if (savemove.Y > Display.UserScreen.Y + Display.UserScreen.Height - this.Height)
					{
						savemove.Y = Display.UserScreen.Y + Display.UserScreen.Height - this.Height;
					}
				}
				saveMoveLoc = savemove;
			}
		}

		/// <summary>
		/// Stops every move and resize mode when focus leaves. mouseSizeing is saved before it is
		/// cleared, so FormResizingStartStop(false) is raised only if a resize was actually
		/// running.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			bool mouseszsaveing = mouseSizeing;
			touchMoving = false;
			mouseTimer.Enabled = false;
			mouseMoveing = false;
			mouseSizeing = false;
			base.OnDeactivate(e);
			if (mouseszsaveing)
			{
				FormResizingStartStop(false);
			}
		}

		public override Size SetSize
		{
			set
			{
				// Setting an unchanged size does nothing; otherwise savedBounds gets the same size
				// so a later restore keeps it.
				if (this.Width != value.Width || this.Height != value.Height)
				{
					savedBounds.Size = value;
					this.Size = value;
				}
			}
		}

		#region virtual aufrufert Methoden
		/// <summary>
		/// Runs only for wide displays. If the handedness changed, the form and savedBounds move by
		/// the side bar width, to the right when it becomes lefthand. If no side form was open
		/// before, the current bounds (or winBounds when full screen) are recorded into
		/// savedBounds; otherwise savedBounds is restored, or full screen is reapplied with
		/// savedBounds as the return rectangle. The new side width is then stored and LocationCheck
		/// clamps the result.
		/// </summary>
		protected virtual void UserScreenCheck()
		{
			if (DisposedForm)
			{
				return;
			}
			try
			{
				if (!DisplayConfig.DisplayWide)
				{
					return;
				}

				int sideBarWidth = Display.SideBarFixWidth;
				if (!sideLefthand && Display.Lefthand)
				{
					savedBounds.X += sideBarWidth;
					this.Left = this.Left + sideBarWidth;
				}
				if (sideLefthand && !Display.Lefthand)
				{
					savedBounds.X -= sideBarWidth;
					this.Left = this.Left - sideBarWidth;
				}
				sideLefthand = Display.Lefthand;
				if (sideFormWidth == 0)
				{
					// keine SeitenLeiste
					if (isFullScreen)
					{
						savedBounds = winBounds;
					}
					else
					{
						savedBounds = this.Bounds;
					}
				}
				else
				{
					// SeitenLeiste (vorher)
					if (isFullScreen)
					{
						this.Bounds = new Rectangle(Display.UserScreen.X, Display.UserScreen.Y, Display.UserScreen.Width, Display.UserScreen.Height);
						winBounds = savedBounds;
					}
					else
					{
						this.Bounds = savedBounds;
					}
				}
				sideFormWidth = Display.OpenedSideFormActWidth;
				LocationCheck();
			}
			catch (ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Active and inactive caption colours go to the caption bar, and the form's back and fore
		/// colours go to the client panel, before the base applies its own.
		/// </summary>
		protected override void ApplyFormColors()
		{
			captionBar.SetColors(
				fActiveCaptionTextColor, fActiveCaptionColor, fActiveBorderColor,
				fInactiveCaptionTextColor, fInactiveCaptionColor, fInactiveBorderColor);
			ClientPanel.BackColor = this.BackColor;
			ClientPanel.ForeColor = this.ForeColor;
			base.ApplyFormColors();
		}

		#endregion

		#region Form Style

		/// <summary>
		/// Takes the caption images from Display and then applies colours; both the constructor and
		/// SetFormStyle run it.
		/// </summary>
		void	SetMyFormStyle()
		{
			this.SuspendLayout();

			captionBar.CloseBtnImage = Display.ButtonCloseBmp;
			captionBar.MenuBtnImage  = Display.ButtonEnDisBmp;
			captionBar.MoveBtnImage  = Display.ButtonSizeBmp;

			captionBar.BackgroundImage = Display.CaptionBmp;

			ApplyFormColors();

			this.ResumeLayout();
		}

		/// <summary>
		/// The caption bar's active state is synchronised before each frame draw; the null check
		/// covers the time after DisposeAll.
		/// </summary>
		protected override void DrawFrame(Graphics g)
		{
			if (captionBar != null)
			{
				captionBar.Active = Activ;
			}
			base.DrawFrame(g);
		}
		#endregion

		#region Forms intern
		/// <summary>
		/// Records the client panel's bounds as the reference size, plus bounds and font size of
		/// each direct child. On CE the listed panel, scroll bar, progress, splitter and browser
		/// types get font size 0, as does any control whose font cannot be read, so
		/// DoResizeControls leaves their fonts alone. The list is cleared first so repeated calls
		/// don't pile up entries.
		/// </summary>
		public override void StoreOriginalSizes()
		{
			if (ClientPanel != null)
			{
				oldTop = ClientPanel.Top;
				oldLeft = ClientPanel.Left;
				oldHeight = ClientPanel.Height;
				oldWidth = ClientPanel.Width;


				if (ControlOriginals.Count > 0)
				{
					ControlOriginals.Clear();
				}
				bool savefontsize = true;
				foreach (Control ct in ClientPanel.Controls)
				{
					TouchFormBase.tControlOriginals coreg = new tControlOriginals();
					coreg.ControlReference = ct;
					coreg.Left = ct.Left;
					coreg.Top = ct.Top;
					coreg.Width = ct.Width;
					coreg.Height = ct.Height;

					if (TelmeDor.Config.GetPlatformCE)
					{
						if (ct.GetType() == typeof(TelmeDor.VELRETORPanel) ||
							ct.GetType() == typeof(System.Windows.Forms.Panel) ||
							ct.GetType() == typeof(System.Windows.Forms.VScrollBar) ||
							ct.GetType() == typeof(System.Windows.Forms.HScrollBar) ||
							ct.GetType() == typeof(System.Windows.Forms.ProgressBar) ||
							ct.GetType() == typeof(System.Windows.Forms.Splitter) ||
							ct.GetType() == typeof(System.Windows.Forms.WebBrowser))
						{
							savefontsize = false;
						}
						else
						{
							savefontsize = true;
						}
					}
					else
					{
						savefontsize = true;
					}
					try
					{
						if (savefontsize)
						{
							coreg.Fontsize = ct.Font.Size;
						}
						else
						{
							coreg.Fontsize = 0;
						}
					}
					catch
					{
						coreg.Fontsize = 0;
					}

					ControlOriginals.Add(coreg);
				}
			}
		}

		/// <summary>
		/// Scales each recorded child by the panel's new size over the reference size, multiplying
		/// before the integer division. Fonts use the smaller ratio so text fits in both
		/// directions. Example: reference 600x400, now 900x500: rX 1.5, rY 1.25, fonts x1.25, and a
		/// child at Left 100, Width 200 becomes Left 150, Width 300.
		/// </summary>
		public override void DoResizeControls()
		{
			float rX = 0;
			float rY = 0;
			float rFont = 0;

			if (ClientPanel != null)
			{
				rX = (float)ClientPanel.Width / (float)oldWidth;
				rY = (float)ClientPanel.Height / (float)oldHeight;
				if (rX > rY)
				{
					rFont = rY;
				}
				else
				{
					rFont = rX;
				}
				this.SuspendLayout();
				foreach (tControlOriginals ctrlControl in ControlOriginals)
				{
					// Each child's layout is suspended while its bounds change;
					// ResumeLayout(false) avoids an immediate layout pass, and the form-level
					// ResumeLayout follows after the loop.
					ctrlControl.ControlReference.SuspendLayout();
					ctrlControl.ControlReference.Bounds = new Rectangle(
						ctrlControl.Left * ClientPanel.Width / oldWidth,
						ctrlControl.Top * ClientPanel.Height / oldHeight,
						ctrlControl.Width * ClientPanel.Width / oldWidth,
						ctrlControl.Height * ClientPanel.Height / oldHeight);
					// A font that cannot be created is skipped, leaving the control's current
					// font.
					if (ctrlControl.Fontsize > 0)
					{
						try
						{
							ctrlControl.ControlReference.Font = new Font(ctrlControl.ControlReference.Font.Name, ctrlControl.Fontsize * rFont, ctrlControl.ControlReference.Font.Style);
						}
						catch
						{

						}
					}
					ctrlControl.ControlReference.ResumeLayout(false);
				}
				this.Invalidate();
				this.ResumeLayout();
			}
		}
		#endregion

		#region public Events

		private void Display_UserScreenChanged(object sender, EventArgs e)
		{
			UserScreenCheck();
		}

		#endregion

		#region protected Events

		/// <summary>
		/// Stacks the caption bar at the top, inset by shiftoffset and pushed down by menuoffset,
		/// and the panel below it, filling the rest. Example: ClientSize 638x455, shiftoffset 2,
		/// MenuBarHeight 33, menuoffset 0 gives caption (2,2,634,33) and panel (2,37,634,414). A
		/// panel docked Fill is left to the docking layout.
		/// </summary>
		protected void SetPanelSize()
		{
			if (MenuVisible && TelmeDor.Config.GetPlatformCE)
			{
				menuoffset = SystemInformation.MenuHeight;
			}
			else
			{
				menuoffset = 0;
			}

			if (Display.CurrentStyle.StyleFlat > 0)
			{
				shiftoffset = 1;
			}
			else
			{
				shiftoffset = 2;
			}

			if (captionBar != null)
			{
				captionBar.Bounds = new Rectangle(
					this.shiftoffset,
					this.shiftoffset + menuoffset,
					this.ClientSize.Width - 2 * this.shiftoffset,
					Display.MenuBarHeight);
			}

			if (ClientPanel != null && ClientPanel.Dock != DockStyle.Fill)
			{
				ClientPanel.Bounds = new Rectangle(
					this.shiftoffset,
					this.shiftoffset + Display.MenuBarHeight + menuoffset,
					this.ClientSize.Width - 2 * this.shiftoffset,
					this.ClientSize.Height - 2 * this.shiftoffset - Display.MenuBarHeight - menuoffset);
			}
		}

		/// <summary>
		/// Disposes the owned size dialog, panel and caption bar and detaches every caption handler
		/// attached in InitializeComponent. The fields are set to null, which the null checks in
		/// other methods rely on.
		/// </summary>
		protected override void DisposeAll()
		{
			if (this.setsizeForm != null)
			{
				setsizeForm.Dispose();
			}
			setsizeForm = null;
			if (this.ClientPanel != null)
			{
				this.ClientPanel.Dispose();
			}
			this.ClientPanel = null;
			if (captionBar != null)
			{
				captionBar.MoveBtnMouseDown -= captionBar_MoveBtnMouseDown;
				captionBar.MouseUp -= captionBar_MouseUp;
				captionBar.DoubleClick -= captionBar_DoubleClick;
				captionBar.MoveBtnMouseUp -= captionBar_MoveBtnMouseUp;
				captionBar.MouseDown -= captionBar_MouseDown;
				captionBar.CloseBtnClick -= captionBar_CloseBtnClick;
				captionBar.EventSizeDifference -= captionBar_EventSizeDifference;
				captionBar.EventSetActivPanel -= captionBar_EventSetActivPanel;
				captionBar.MenuBtnMouseDown -= captionBar_MenuBtnMouseDown;
				captionBar.MoveBtnDoubleClick -= new System.EventHandler(this.captionBar_MoveBtnDoubleClick);

				captionBar.Dispose();
			}
			captionBar = null;

			base.DisposeAll();
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Activation is not passed on while initialization runs or after the panel has been
		/// disposed.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			if (GetInitializeRunning || ClientPanel == null)
			{
				return;
			}

			base.OnActivated(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Removing with a new delegate works because delegates with the same target and method
			// compare equal.
			Display.UserScreenChanged -= new EventHandler(Display_UserScreenChanged);
			mouseTimer.Tick -= new EventHandler(this.mouseTimer_Tick);
			base.OnClosed (e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed (e);
		}

		/// <summary>
		/// Resets the tracking state to the bounds and display side info at load time, so the first
		/// UserScreenCheck compares against them.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			savedBounds = this.Bounds;
			winBounds = this.Bounds;
			sideFormWidth = Display.OpenedSideFormActWidth;
			sideLefthand = Display.Lefthand;
			isFullScreen = false;
			base.OnLoad(e);
		}

		/// <summary>
		/// Clamping comes before layout so SetPanelSize works with the final client size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			this.SuspendLayout();

			LocationCheck();
			SetPanelSize();

			base.OnResize(e);
			this.Invalidate();
			this.ResumeLayout();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (captionBar != null)
			{
				captionBar.Text = this.Text;
			}
			base.OnTextChanged(e);
		}

		#endregion

		#region captionBar Click
		/// <summary>
		/// Frozen windows, either all of them or only saved ones, cannot be dragged. Move mode
		/// starts for any button, so MouseUp still applies a final sample, but only the left button
		/// starts the polling timer.
		/// </summary>
		private void captionBar_MouseDown(object sender, MouseEventArgs e)
		{
			if (Config.EnabledFreezingAllWindows)
			{
				return;
			}
			if (SavedWindows && Config.EnabledFreezingSaveWindows)
			{
				return;
			}

			mouseMoveing = true;
			mouseTick = Environment.TickCount;
			oldMousePos = Cursor.Position;

			if (e.Button == MouseButtons.Left)
			{
				mouseTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Measures the cursor delta and elapsed ticks since the last sample. oldMousePos is
		/// updated even when Display.TouchMoved rejects the movement, so rejected motion is dropped
		/// rather than accumulated. An accepted delta moves the form, which is then clamped and
		/// snapped.
		/// </summary>
		private void CalcMouseMove()
		{
			int Tick = Environment.TickCount;
			int delta = Tick - mouseTick;
			mouseTick = Tick;

			Point MyPos = Cursor.Position;
			int relx = MyPos.X - oldMousePos.X;
			int rely = MyPos.Y - oldMousePos.Y;

			oldMousePos = MyPos;
			if (Display.TouchMoved(relx, rely, delta))
			{
				Point newloc = this.Location;
				newloc.X += relx;
				newloc.Y += rely;
				if (XPLocationExamine)
				{
					if (newloc.X < Display.UserScreen.X)
					{
						newloc.X = Display.UserScreen.X;
					}
					if (newloc.Y < Display.UserScreen.Y)
					{
						newloc.Y = Display.UserScreen.Y;
					}
					if (newloc.X > Display.UserScreen.X + Display.UserScreen.Width - this.Width)
					{
						newloc.X = Display.UserScreen.X + Display.UserScreen.Width - this.Width;
					}
					if (newloc.Y > Display.UserScreen.Y + Display.UserScreen.Height - this.Height)
					{
						newloc.Y = Display.UserScreen.Y + Display.UserScreen.Height - this.Height;
					}
				}
				//set snap dock
				if (TelmeDor.Config.EnabledWinDock)
				{
					int dock_range = 10;
					int overvalue = 0;
					if ((newloc.X >= TelmeDor.Config.WinDockRect.Left - dock_range) &&
						(newloc.X <= TelmeDor.Config.WinDockRect.Left + dock_range)) // left <-> left
					{
						overvalue = newloc.X - TelmeDor.Config.WinDockRect.Left;
						if (overvalue != 0)
						{
							oldMousePos.X -= overvalue;
							newloc.X = TelmeDor.Config.WinDockRect.Left;
						}
					}
					if ((newloc.X >= TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width - dock_range) &&
						(newloc.X <= TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width + dock_range)) // left <-> right
					{
						overvalue = newloc.X - (TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width);
						if (overvalue != 0)
						{
							oldMousePos.X -= overvalue;
							newloc.X = TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width;
						}
					}
					if (((newloc.X) + this.Width >= TelmeDor.Config.WinDockRect.Left - dock_range) &&
						((newloc.X) + this.Width <= TelmeDor.Config.WinDockRect.Left + dock_range)) // right <-> left
					{
						overvalue = (newloc.X) + this.Width - TelmeDor.Config.WinDockRect.Left;
						if (overvalue != 0)
						{
							oldMousePos.X -= overvalue;
							newloc.X = TelmeDor.Config.WinDockRect.Left - this.Width;
						}
					}
					if (((newloc.X) + this.Width >= TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width - dock_range) &&
						((newloc.X) + this.Width <= TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width + dock_range)) // right <-> right
					{
						overvalue = (newloc.X) + this.Width - (TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width);
						if (overvalue != 0)
						{
							oldMousePos.X -= overvalue;
							newloc.X = TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width - this.Width;
						}
					}

					if ((newloc.Y >= TelmeDor.Config.WinDockRect.Top - dock_range) &&
						(newloc.Y <= TelmeDor.Config.WinDockRect.Top + dock_range)) // top <-> top
					{
						overvalue = newloc.Y - TelmeDor.Config.WinDockRect.Top;
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							newloc.Y = TelmeDor.Config.WinDockRect.Top;
						}
					}
					if ((newloc.Y >= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height - dock_range) &&
						(newloc.Y <= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height + dock_range)) // top <-> bottom
					{
						overvalue = newloc.Y - (TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height);
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							newloc.Y = TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height;
						}
					}
					if (((newloc.Y) + this.Height >= TelmeDor.Config.WinDockRect.Top - dock_range) &&
						((newloc.Y) + this.Height <= TelmeDor.Config.WinDockRect.Top + dock_range)) // bottom <-> top
					{
						overvalue = (newloc.Y) + this.Height - TelmeDor.Config.WinDockRect.Top;
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							newloc.Y = TelmeDor.Config.WinDockRect.Top - this.Height;
						}
					}
					if (((newloc.Y) + this.Height >= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height - dock_range) &&
						((newloc.Y) + this.Height <= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height + dock_range)) // buttom <-> bottom
					{
						overvalue = (newloc.Y) + this.Height - (TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height);
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							newloc.Y = TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height - this.Height;
						}
					}
				}

				// SetLocation already updates savedBounds.Location after load; the whole bounds
				// are then copied so the size matches too.
				SetLocation = newloc;
				savedBounds = this.Bounds;
			}
		}

		/// <summary>
		/// Only one mode runs per tick, in priority order touch move, mouse move, resize; with none
		/// active the timer turns itself off.
		/// </summary>
		private void mouseTimer_Tick(object sender, EventArgs e)
		{
			if (touchMoving)
			{
				SetLocation = saveMoveLoc;
				return;
			}

			if (mouseMoveing)
			{
				CalcMouseMove();
				return;
			}

			if (mouseSizeing)
			{
				// sizing
				CalcMouseResize();
				return;
			}
			mouseTimer.Enabled = false;
		}

		private void captionBar_MouseUp(object sender, MouseEventArgs e)
		{
			if (mouseMoveing)
			{
				CalcMouseMove();
				mouseTimer.Enabled = false;
				mouseMoveing = false;
			}
		}

		private void captionBar_CloseBtnClick(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The first press attaches Mi_Click to every item at any depth, so choosing any item sets
		/// MenuBtnClose. Any exception while building or showing the menu puts "err" on the menu
		/// button.
		/// </summary>
		private void captionBar_MenuBtnMouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				if (ContextTopMenu != null)
				{
					if (bFirstMenuShow)
					{
						bFirstMenuShow = false;
						foreach (MenuItem mi in ContextTopMenu.MenuItems)
						{
							mi.Click += new System.EventHandler(Mi_Click);
							RecursiveClick(mi);
						}
					}
					ContextTopMenu.Show(captionBar, new Point(captionBar.Left, captionBar.Top + captionBar.Height));
				}
			}
			catch
			{
				if (captionBar != null)
				{
					captionBar.MenuBtnText = "err";
				}
			}
		}

		/// <summary>
		/// Depth-first walk over the submenus below one item.
		/// </summary>
		private void RecursiveClick(MenuItem miArr)
		{
			foreach (MenuItem mi in miArr.MenuItems)
			{
				mi.Click += new EventHandler(Mi_Click);
				RecursiveClick(mi);
			}
		}

		private void Mi_Click(object sender, EventArgs e)
		{
			if (captionBar != null)
			{
				captionBar.MenuBtnClose = true;
			}
		}

		/// <summary>
		/// Starts resize mode unless frozen. A left press enables the timer and starts the
		/// long-press clock in stM; any other button clears stM. FormResizingStartStop(true) is
		/// raised for either button.
		/// </summary>
		private void captionBar_MoveBtnMouseDown(object sender, MouseEventArgs e)
		{
			if (Config.EnabledFreezingAllWindows)
			{
				return;
			}
			if (SavedWindows && Config.EnabledFreezingSaveWindows)
			{
				return;
			}

			mouseSizeing = true;
			mouseTick = Environment.TickCount;
			oldMousePos = Cursor.Position;


			if (e.Button == MouseButtons.Left)
			{
				mouseTimer.Enabled = true;
				stM = Environment.TickCount;
			}
			else
			{
				stM = -1;
			}
			FormResizingStartStop(true);
		}

		/// <summary>
		/// Applies a final sample and leaves resize mode; a right-button release also opens the
		/// size dialog.
		/// </summary>
		private void captionBar_MoveBtnMouseUp(object sender, MouseEventArgs e)
		{
			if (mouseSizeing)
			{
				CalcMouseResize();
				mouseTimer.Enabled = false;
				mouseSizeing = false;
				if (e.Button == MouseButtons.Right)
				{
					CallSizeForm();
				}
				FormResizingStartStop(false);
			}
		}

		/// <summary>
		/// Inherited classes can handle the event
		/// </summary>
		protected virtual void FormResizingStartStop(bool start)
		{

		}

		/// <summary>
		/// TickCount at the start of a left-button resize press, or -1 when no long press is
		/// pending. CalcMouseResize opens the size dialog if more than 2000 ms pass before an
		/// accepted movement resets it to -1.
		/// </summary>
		private int stM = -1;
		/// <summary>
		/// Ends resize mode first, raising FormResizingStartStop(false) only if one was running.
		/// The dialog is reused unless disposed and starts from savedBounds when
		/// DisplayConfig.SidebarVertical is set, otherwise from the current bounds. The modal
		/// result is applied only on OK and only if the form still exists.
		/// </summary>
		private void CallSizeForm()
		{
			bool mouseszsaveing = mouseSizeing;

			mouseTimer.Enabled = false;
			mouseSizeing = false;
			if (mouseszsaveing)
			{
				FormResizingStartStop(false);
			}

			if (setsizeForm == null || setsizeForm.DisposedForm)
			{
				setsizeForm = new SetSizeForm();
			}
			if (DisplayConfig.SidebarVertical)
			{
				// alternative SabedBounds
				setsizeForm.SetFormBounds(savedBounds);
			}
			else
			{
				// alternative aktuell Bounds
				setsizeForm.SetFormBounds(this.Bounds);
			}
			if (setsizeForm.ShowDialog() == DialogResult.OK)
			{
				if (!DisposedForm)
				{
					// save actual position
					savedBounds = setsizeForm.GetFormBounds();
					this.Bounds = setsizeForm.GetFormBounds();
				}
			}
		}

		/// <summary>
		/// Resizes by the top-right corner: X and the bottom edge stay, the top follows rely and
		/// the width grows by relx. The unchecked subtraction keeps the long-press test valid when
		/// TickCount wraps past int.MaxValue.
		/// </summary>
		private void CalcMouseResize()
		{
			int Tick = Environment.TickCount;
			int delta = Tick - mouseTick;
			mouseTick = Tick;
			if (stM != -1 && unchecked(Tick - stM) > 2000)
			{
				CallSizeForm();
				return;
			}

			Point MyPos = Cursor.Position;
			int relx = MyPos.X - oldMousePos.X;
			int rely = MyPos.Y - oldMousePos.Y;

			oldMousePos = MyPos;
			if (Display.TouchMoved(relx, rely, delta))
			{
				stM = -1;
				// Keeps the right edge on screen, the width at least 4 caption heights, the top on
				// screen and the height at least 3 caption heights. Example: MenuBarHeight 30,
				// width 200: relx >= 120 - 200 = -80, so the width stays >= 120.
				if (XPLocationExamine)
				{
					int limit = Display.UserScreen.Right - this.Right;
					if (relx > limit)
					{
						relx = limit; // Max Screen mm
					}
					limit = (Display.MenuBarHeight * 4) - this.Width;
					if (relx < limit)
					{
						relx = limit;
					}

					limit = Display.UserScreen.Y - this.Top;
					if (rely < limit)
					{
						rely = limit;
					}
					limit = this.Height - (Display.MenuBarHeight * 3);
					if (rely > limit)
					{
						rely = limit; // y Buttom zu nahe am Boden
					}
				}
				Rectangle NewBounds = new Rectangle(
					this.Bounds.X,
					this.Bounds.Y + rely,
					this.Bounds.Width + relx,
					this.Bounds.Height - rely);

				//set snap dock
				if (TelmeDor.Config.EnabledWinDock)
				{
					int dock_range = 10;
					int overvalue = 0;
					if ((NewBounds.Left + NewBounds.Width >= TelmeDor.Config.WinDockRect.Left - dock_range) &&
						(NewBounds.Left + NewBounds.Width<= TelmeDor.Config.WinDockRect.Left + dock_range)) // left <-> left
					{
						overvalue = NewBounds.Left + NewBounds.Width - TelmeDor.Config.WinDockRect.Left;
						if (overvalue != 0)
						{
							oldMousePos.X -= overvalue;
							NewBounds.Width = TelmeDor.Config.WinDockRect.Left-NewBounds.Left;
						}
					}
					if ((NewBounds.Left + NewBounds.Width >= TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width - dock_range) &&
						(NewBounds.Left + NewBounds.Width <= TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width + dock_range)) // left <-> right
					{
						overvalue = NewBounds.Left + NewBounds.Width - (TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width);
						if (overvalue != 0)
						{
							oldMousePos.X -= overvalue;
							NewBounds.Width = TelmeDor.Config.WinDockRect.Left + TelmeDor.Config.WinDockRect.Width - NewBounds.Left;
						}
					}

					if ((NewBounds.Top >= TelmeDor.Config.WinDockRect.Top - dock_range) &&
						(NewBounds.Top <= TelmeDor.Config.WinDockRect.Top + dock_range)) // top <-> top
					{
						overvalue = NewBounds.Top - TelmeDor.Config.WinDockRect.Top;
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							NewBounds.Height += overvalue;
							NewBounds.Location = (new Point(NewBounds.Left, TelmeDor.Config.WinDockRect.Top));
						}
					}
					if ((NewBounds.Top >= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height - dock_range) &&
						(NewBounds.Top <= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height + dock_range)) // top <-> bottom
					{
						overvalue = NewBounds.Top - (TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height);
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							NewBounds.Height += overvalue;
							NewBounds.Location = (new Point(NewBounds.Left, TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height));
						}
					}
					if ((NewBounds.Top + NewBounds.Height >= TelmeDor.Config.WinDockRect.Top - dock_range) &&
						(NewBounds.Top + NewBounds.Height <= TelmeDor.Config.WinDockRect.Top + dock_range)) // bottom <-> top
					{
						overvalue = NewBounds.Top + NewBounds.Height - TelmeDor.Config.WinDockRect.Top;
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							NewBounds.Height -= overvalue;
							NewBounds.Location = (new Point(NewBounds.Left, TelmeDor.Config.WinDockRect.Top - NewBounds.Height));
						}
					}
					if ((NewBounds.Top + NewBounds.Height >= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height - dock_range) &&
						(NewBounds.Top + NewBounds.Height <= TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height + dock_range)) // buttom <-> bottom
					{
						overvalue = NewBounds.Top + NewBounds.Height - (TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height);
						if (overvalue != 0)
						{
							oldMousePos.Y -= overvalue;
							NewBounds.Height -= overvalue;
							NewBounds.Location = (new Point(NewBounds.Left, TelmeDor.Config.WinDockRect.Top + TelmeDor.Config.WinDockRect.Height - NewBounds.Height));
						}
					}
				}

				// savedBounds is copied again after Bounds is set, because the resulting resize
				// runs LocationCheck, which may clamp the bounds.
				savedBounds = NewBounds;
				this.Bounds = NewBounds;
				savedBounds = this.Bounds;
				isFullScreen = false;
			}
		}

		/// <summary>
		/// Toggles full screen only while the move button is visible, recording or restoring
		/// winBounds.
		/// </summary>
		private void captionBar_DoubleClick(object sender, EventArgs e)
		{
			if (!captionBar.MoveBtnVisible)
			{
				return;
			}

			if (isFullScreen)
			{
				isFullScreen = false;
				this.Bounds = winBounds;
				isFullScreen = false;
			}
			else
			{
				isFullScreen = true;
				winBounds = this.Bounds;
				this.Bounds = new Rectangle(Display.UserScreen.X, Display.UserScreen.Y, Display.UserScreen.Width, Display.UserScreen.Height);
				isFullScreen = true;
			}
		}

		/// <summary>
		/// When enabled, either gives the form the dock rectangle's height in place, or toggles
		/// between full screen height (same X and width) and winBounds. winBounds is shared with
		/// the full-screen toggle.
		/// </summary>
		private void captionBar_MoveBtnDoubleClick(object sender, System.EventArgs e)
		{
			if (!TelmeDor.Config.EnabledFullHeightByDClick) return;
			if (TelmeDor.Config.EnabledWinDock)
			{
				this.Height = TelmeDor.Config.WinDockRect.Height;
				return;
			}

			if (this.Height != Display.UserScreen.Height)
			{
				winBounds = this.Bounds;
				this.Bounds = new Rectangle(this.Left, Display.UserScreen.Y, this.Width, Display.UserScreen.Height);
			}
			else
			{
				this.Bounds = winBounds;
			}
		}

		private void captionBar_EventSizeDifference(object sender, System.EventArgs e)
		{
			SetPanelSize();
		}

		/// <summary>
		/// The caption bar asks for this form to be brought forward and shown.
		/// </summary>
		private void captionBar_EventSetActivPanel(object sender, System.EventArgs e)
		{
			Activate();
			ShowWindow();
		}

		#endregion

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Disposes the designer's component container before the base disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.captionBar = new CalraDor.CaptionBar();
			this.ClientPanel = new CalraDor.TouchPanel();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Active = false;
			this.captionBar.BackgroundImage = null;
			this.captionBar.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.captionBar.CloseBtnImage = null;
			this.captionBar.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.captionBar.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.captionBar.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.captionBar.Location = new System.Drawing.Point(3, 3);
			this.captionBar.MenuBtnImage = null;
			this.captionBar.MenuBtnText = "Menu";
			this.captionBar.MenuBtnVisible = false;
			this.captionBar.MoveBtnImage = null;
			this.captionBar.MoveBtnVisible = false;
			this.captionBar.Name = "captionBar";
			this.captionBar.Size = new System.Drawing.Size(632, 33);
			this.captionBar.TabIndex = 0;
			this.captionBar.Text = "captionBar";
			this.captionBar.MoveBtnMouseDown += new System.Windows.Forms.MouseEventHandler(this.captionBar_MoveBtnMouseDown);
			this.captionBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.captionBar_MouseUp);
			this.captionBar.DoubleClick += new System.EventHandler(this.captionBar_DoubleClick);
			this.captionBar.MoveBtnMouseUp += new System.Windows.Forms.MouseEventHandler(this.captionBar_MoveBtnMouseUp);
			this.captionBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.captionBar_MouseDown);
			this.captionBar.CloseBtnClick += new System.EventHandler(this.captionBar_CloseBtnClick);
			this.captionBar.EventSizeDifference += new System.EventHandler(this.captionBar_EventSizeDifference);
			this.captionBar.EventSetActivPanel += new System.EventHandler(this.captionBar_EventSetActivPanel);
			this.captionBar.MenuBtnMouseDown += new System.Windows.Forms.MouseEventHandler(this.captionBar_MenuBtnMouseDown);
			this.captionBar.MoveBtnDoubleClick += new System.EventHandler(this.captionBar_MoveBtnDoubleClick);
			// 
			// ClientPanel
			// 
			this.ClientPanel.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientPanel.Location = new System.Drawing.Point(3, 42);
			this.ClientPanel.Name = "ClientPanel";
			this.ClientPanel.Size = new System.Drawing.Size(632, 410);
			// 
			// TouchForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Controls.Add(this.ClientPanel);
			this.Controls.Add(this.captionBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TouchForm";
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
