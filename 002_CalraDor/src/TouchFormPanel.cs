/*
 * Runs a borderless touch window that draws its own caption bar above a client panel and moves or
 * resizes itself by polling the pointer on a timer. A press on the caption starts a move, and a
 * press on its move button starts a resize. Either press sets a flag, records the pointer and
 * enables mouseTimer, whose ticks call CalcMouseMove or CalcMouseResize until the matching
 * mouse-up runs one last step and stops the timer. Each step clamps to Display.UserScreen when
 * XPLocationExamine is set and, with docking enabled, snaps edges to Config.WinDockRect within 10
 * pixels. savedBounds and winBounds are shared by moving, resizing, full-screen toggling and the
 * screen-change handler, while StoreOriginalSizes records child geometry that DoResizeControls
 * later scales.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
	#region main CalraDor.TouchFormPanel class
	public class TouchFormPanel : TouchFormPanelBase
	{
        /// <summary>
        /// Vertical space above the caption bar. SetPanelSize sets it to the system menu height
        /// only when MenuVisible and the CE platform are both true, and to 0 otherwise.
        /// </summary>
        private int menuoffset;
        /// <summary>
        /// Border inset on every side. SetPanelSize sets it to 1 for flat styles and 2 otherwise,
        /// and ClientSizeMain subtracts it twice per axis.
        /// </summary>
        private int shiftoffset = 2;
        /// <summary>
        /// Tick count when a resize press began, or -1 once any pointer motion has counted as a
        /// touch move. CalcMouseResize opens the size dialog while it is set and more than 10000 ms
        /// old.
        /// </summary>
        private int stM = -1; // start sizing time
		// displaying form members
        private SetSizeForm setsizeForm;
 
        protected bool MenuVisible;
        /// <summary>
        /// True from a caption MouseDown until its MouseUp; mouseTimer ticks call CalcMouseMove
        /// while it is set.
        /// </summary>
        protected bool mouseMoveing; 
        /// <summary>
        /// Tick count of the last move or resize step, used to give Display.TouchMoved the time
        /// elapsed since then.
        /// </summary>
        protected int mouseTick; 
        protected int oldMouseX;
        protected int oldMouseY;
		/// <summary>
		/// Screen pointer position at the last step. Dock snapping shifts it by the snap distance,
		/// so the pointer keeps its original grip on the window once it leaves the snap zone.
		/// </summary>
		protected Point oldMousePos;

        /// <summary>
        /// True from a move-button press until its release or the long-press dialog; mouseTimer
        /// ticks call CalcMouseResize while it is set.
        /// </summary>
        protected bool mouseSizeing;
        protected int oldMouseWidth;
        protected int oldMouseHeight;

        /// <summary>
        /// Polling timer. Its interval comes from DisplayConfig.Touch_time_threshold, and it turns
        /// itself off on a tick when neither move nor resize is active.
        /// </summary>
        private Timer mouseTimer = new Timer(); 

        /// <summary>
        /// True while the window covers Display.UserScreen; winBounds then holds the bounds to
        /// return to.
        /// </summary>
        protected bool isFullScreen = false;  

        /// <summary>
        /// Display.Lefthand as seen at the last check. UserScreenCheck compares it with the current
        /// value to detect that the side bar changed sides.
        /// </summary>
        protected bool sideLefthand = Display.Lefthand;
        /// <summary>
        /// Display.OpenedSideFormActWidth as seen at the last check. Zero means the side form was
        /// closed at that time.
        /// </summary>
        protected int sideFormWidth = 0;

        /// <summary>
        /// Bounds the window should come back to. LocationCheck keeps it inside
        /// Display.UserScreenClosedSideForm, and moves and resizes update it.
        /// </summary>
        protected Rectangle savedBounds;
        /// <summary>
        /// Bounds taken just before going full screen or full height, restored when toggling back.
        /// </summary>
        protected Rectangle winBounds;

		// displaying form child controls
        protected CaptionBar captionBar;
		protected TouchPanel ClientPanel;

        private ContextMenu ContextTopMenu;

        /// <summary>
        /// Passes straight through to captionBar, so it may only be used while captionBar is set;
        /// DisposeAll clears it.
        /// </summary>
        protected bool EnableCaptionTextCutoff
        {
            set { captionBar.EnableCaptionTextCutoff = value; }
            get { return captionBar.EnableCaptionTextCutoff; }
        }

		#region standard part form constructor

		/// <summary>
		/// InitializeComponent must run first, because SetMyFormStyle and SetPanelSize both use
		/// captionBar and ClientPanel, which it creates. The static Display.UserScreenChanged
		/// subscription made here is removed in OnClosed.
		/// </summary>
		public TouchFormPanel()
		{
              InitializeComponent();
            // captionBar_MenuBtnMouseDown shows this menu under the caption bar.
            ContextTopMenu  = mainMenuVELRETOR;

            this.SuspendLayout();
            SetMyFormStyle();

            captionBar.Text = this.Text;
            SetPanelSize();

            this.ResumeLayout();

            Display.UserScreenChanged += new EventHandler(Display_UserScreenChanged);
         
            // Both remembered bounds start at the current bounds; OnLoad sets them again once the
            // form loads.
            this.savedBounds = this.Bounds;
            this.winBounds = this.Bounds;

            // The timer stays off until a caption or move-button press starts a move or resize.
            mouseTimer.Enabled = false;
            mouseTimer.Interval= DisplayConfig.Touch_time_threshold;
            mouseTimer.Tick += mouseTimer_Tick;

         
		}

		#endregion

        /// <summary>
        /// Keeps the caption bar's copy in step with the base value. The mouse-down handlers read
        /// this value to decide whether freezing blocks moving and sizing.
        /// </summary>
        public override bool SavedWindows
        {
            set
            {
                base.SavedWindows = value;
                this.captionBar.SavedWindows = value;
            }
            get
            {
                return base.SavedWindows;
            }
        }


		/// <summary>
		/// Applies the base style first, then this form's caption images and colours on top of it.
		/// </summary>
		public override void SetFormStyle()
		{
            base.SetFormStyle();
            SetMyFormStyle();
		}


		/// <summary>
		/// Clamps size before position, so the position limits use the clamped width and height.
		/// For example, with a screen at X 0 and width 800, bounds at X 700 and width 300 keep
		/// width 300 and move to X 500. Bounds are assigned only when something changed; OnResize
		/// itself calls this method.
		/// </summary>
		public override void LocationCheck()
		{
			Rectangle r = this.Bounds;
 
            if (r.Width  > Display.UserScreen.Width) { r.Width = Display.UserScreen.Width; }
            if (r.Height > Display.UserScreen.Height) { r.Height = Display.UserScreen.Height; }
            if (r.X < Display.UserScreen.X) { r.X = Display.UserScreen.X; }
            if (r.Y < Display.UserScreen.Y) { r.Y = Display.UserScreen.Y; }
            if (r.X > (Display.UserScreen.X + Display.UserScreen.Width - r.Width)) { r.X = Display.UserScreen.X + Display.UserScreen.Width - r.Width; }
            if (r.Y > (Display.UserScreen.Y + Display.UserScreen.Height - r.Height)) { r.Y = Display.UserScreen.Y + Display.UserScreen.Height - r.Height; }

 
            if (this.Bounds.X != r.X || this.Bounds.Y != r.Y || this.Bounds.Width != r.Width || this.Bounds.Height != r.Height)
            {
                this.Bounds = r;
            }

            // savedBounds is checked against the screen area with the side form closed, not
            // UserScreen. Only the field changes; the window does not move.
            if (savedBounds.Width > Display.UserScreenClosedSideForm.Width) { savedBounds.Width = Display.UserScreenClosedSideForm.Width; }
            if (savedBounds.Height > Display.UserScreenClosedSideForm.Height) { savedBounds.Height = Display.UserScreenClosedSideForm.Height; }
            if (savedBounds.X < Display.UserScreenClosedSideForm.X) { savedBounds.X = Display.UserScreenClosedSideForm.X; }
            if (savedBounds.Y < Display.UserScreenClosedSideForm.Y) { savedBounds.Y = Display.UserScreenClosedSideForm.Y; }
            if (savedBounds.X > (Display.UserScreenClosedSideForm.X + Display.UserScreenClosedSideForm.Width - savedBounds.Width))
            {
                savedBounds.X = Display.UserScreenClosedSideForm.X + Display.UserScreenClosedSideForm.Width - savedBounds.Width;
            }
            if (savedBounds.Y > (Display.UserScreenClosedSideForm.Y + Display.UserScreenClosedSideForm.Height - savedBounds.Height))
            {
                savedBounds.Y = Display.UserScreenClosedSideForm.Y + Display.UserScreenClosedSideForm.Height - savedBounds.Height;
            }
		}



        /// <summary>
        /// Remembers the current bounds in winBounds before covering the whole user screen, so
        /// OriginalFormSize can restore them.
        /// </summary>
        protected override void MaximumFormSize()
        {
            winBounds = this.Bounds;
            this.Bounds = new Rectangle(Display.UserScreen.X, Display.UserScreen.Y,
                Display.UserScreen.Width, Display.UserScreen.Height);
            isFullScreen = true;
       }
        /// <summary>
        /// Restores whatever MaximumFormSize or a full-screen toggle last stored in winBounds.
        /// </summary>
        protected override void OriginalFormSize()
        {
            this.Bounds = winBounds;
            isFullScreen = false;
        }

        /// <summary>
        /// Size of the area below the caption bar and inside the border. For example, ClientSize
        /// 638x455 with shiftoffset 2 and MenuBarHeight 33 gives 634x418. menuoffset is not
        /// subtracted. The setter is the exact inverse.
        /// </summary>
        public Size ClientSizeMain
        {
            get {
                return new Size(ClientSize.Width - 2 * shiftoffset, 
                    ClientSize.Height - 2 * shiftoffset - Display.MenuBarHeight);
            }

            set
            {
                ClientSize = new Size(value.Width + 2 * shiftoffset,
                    value.Height + 2 * shiftoffset + Display.MenuBarHeight);
            }
        }

        /// <summary>
        /// Setting this also moves the window, unlike the field writes elsewhere in the class.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Rectangle SavedBounds
		{
			get { return this.savedBounds; }
		    set 
            { 
                this.savedBounds = value;
                this.Bounds = value; 
            }
		}

		/// <summary>
		/// Reacts to a change of the user screen, and only on wide displays. It shifts the window
		/// when the side bar changes sides, then restores or records savedBounds depending on
		/// whether the side form was open at the previous check. It finishes with LocationCheck. If
		/// the form is disposed during this work, the method ends without an error.
		/// </summary>
		protected virtual void UserScreenCheck()
		{
            if (base.DisposedForm) return;
			try
			{
                if (!DisplayConfig.DisplayWide) return;
                
                int sideFormFixWidth = Display.SideBarFixWidth;
                // The side bar moved to the left, so the window and savedBounds shift right by its
                // fixed width. For example, with a width of 100, Left 50 becomes 150. The next
                // block does the reverse.
                if (!sideLefthand && Display.Lefthand) 
                { 
                    savedBounds.X += sideFormFixWidth;
                    this.Left += sideFormFixWidth;
                }
                if (sideLefthand && !Display.Lefthand) { 
                    savedBounds.X -= sideFormFixWidth;
                    this.Left -= sideFormFixWidth;
                }
                sideLefthand = Display.Lefthand;

                // If the side form was closed at the previous check, the current bounds (or the
                // pre-full-screen bounds) are recorded as the place to return to. Otherwise the
                // window goes back to savedBounds, or covers the new UserScreen again if it is
                // full screen.
                if (sideFormWidth == 0)
                {
                    if (isFullScreen) savedBounds = winBounds;
                    else savedBounds = this.Bounds;
                }
                else
                {
                    if (isFullScreen)
                    {
                        this.Bounds = new Rectangle(Display.UserScreen.X, Display.UserScreen.Y,
                         Display.UserScreen.Width, Display.UserScreen.Height);
                        winBounds = savedBounds;
                    }
                    else
                    {
                        this.Bounds = savedBounds;
                    }
                }

                // Remembered for the next call, so that call can tell whether the side form was
                // open.
                sideFormWidth = Display.OpenedSideFormActWidth;
 
                LocationCheck();
			}
			catch (ObjectDisposedException) {}
		}



        /// <summary>
        /// Pushes the caption colours to captionBar and the form's back and fore colours to
        /// ClientPanel before the base applies its own colours.
        /// </summary>
        protected override void ApplyFormColors()
		{
			captionBar.SetColors(fActiveCaptionTextColor, fActiveCaptionColor, fActiveBorderColor,
                fInactiveCaptionTextColor, fInactiveCaptionColor, fInactiveBorderColor); 
             
             ClientPanel.BackColor = this.BackColor;
             ClientPanel.ForeColor = this.ForeColor;

            base.ApplyFormColors();
		}
        /// <summary>
        /// Loads the caption button and background images from Display, then reapplies colours,
        /// inside one layout suspension.
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();
            captionBar.CloseBtnImage = Display.ButtonCloseBmp;
            captionBar.MenuBtnImage = Display.ButtonEnDisBmp;
            captionBar.MoveBtnImage = Display.ButtonSizeBmp ;
            captionBar.BackgroundImage = Display.CaptionBmp;
            ApplyFormColors();
            ResumeLayout();
        }
 
		#region paint handler

		/// <summary>
		/// Keeps the caption bar's active look in step with Activ before the base draws the frame.
		/// </summary>
		protected override void DrawFrame(Graphics g)
		{
            if (captionBar != null) captionBar.Active = Activ;

			base.DrawFrame(g);
		}

        #endregion


        #region form resizing, docking handlers

        /// <summary>
        /// Takes a snapshot of ClientPanel's geometry into the base fields, plus one entry per
        /// direct child of ClientPanel with its bounds and font size. Nested controls are not
        /// recorded. A Fontsize of 0 marks a control whose font DoResizeControls leaves alone.
        /// </summary>
        public override void StoreOriginalSizes()
        {
            if (ClientPanel != null)
            {
                oldTop = ClientPanel.Top;
                oldLeft = ClientPanel.Left;
                oldHeight = ClientPanel.Height;
                oldWidth = ClientPanel.Width;

                // Cleared so a repeated call replaces the snapshot instead of adding duplicate
                // entries.
                if (ControlOriginals.Count > 0)
                {
                    ControlOriginals.Clear();
                }

                bool enableFont = true;

                foreach (Control c in ClientPanel.Controls)
                {
                    tControlOriginals c_original = new tControlOriginals();

                    c_original.ControlReference = c;
                    c_original.Left = c.Left;
                    c_original.Top = c.Top;
                    c_original.Width = c.Width;
                    c_original.Height = c.Height;

                    // On CE, the listed container, scrollbar, progress, splitter and browser types
                    // get no font scaling; all other types, and all types on other platforms, do.
                    if (TelmeDor.Config.GetPlatformCE)
                    {
                        if (c.GetType() == typeof(VELRETORPanel) || c.GetType() == typeof(Panel) ||
                            c.GetType() == typeof(VScrollBar) || c.GetType() == typeof(HScrollBar) ||
                            c.GetType() == typeof(ProgressBar) || c.GetType() == typeof(Splitter) ||
                            c.GetType() == typeof(WebBrowser))
                        {
                            enableFont = false;
                        }
                        else
                        {
                            enableFont = true;
                        }
                    }
                    else
                    {
                        enableFont = true;
                    }

                    // If reading the font throws, the control is treated as unscaled (0).
                    try
                    {
                        if (enableFont)
                        {
                            c_original.Fontsize = c.Font.Size;
                        }
                        else
                        {
                            c_original.Fontsize = 0F;
                        }
                    }
                    catch
                    {
                        c_original.Fontsize = 0F;
                    }

                    ControlOriginals.Add(c_original);
                }
            }
        }

        /// <summary>
        /// Scales every stored child from the snapshot to ClientPanel's current size. Positions use
        /// separate x and y factors, and fonts use the smaller factor so text fits both ways. For
        /// example, 600x400 growing to 900x500 gives factors 1.5 and 1.25, so a child at Left 100
        /// with width 200 becomes Left 150 with width 300, and a 10 pt font becomes 12.5 pt.
        /// StoreOriginalSizes must have recorded a non-zero old width and height first.
        /// </summary>
        public override void DoResizeControls()
        {
            float xratio = 0F, yratio = 0F, ratio = 0F;

            if (ClientPanel != null)
            {
                xratio = (float)ClientPanel.Width / (float)oldWidth;
                yratio = (float)ClientPanel.Height / (float)oldHeight;
                if (xratio > yratio)
                {
                    ratio = yratio;
                }
                else
                {
                    ratio = xratio;
                }

                this.SuspendLayout();

                foreach (tControlOriginals c_original in ControlOriginals)
                {
                    c_original.ControlReference.SuspendLayout();

                    // Integer arithmetic multiplies before dividing, so the scaled values are
                    // truncated only once.
                    c_original.ControlReference.Bounds = new Rectangle(
                        c_original.Left * ClientPanel.Width / oldWidth,
                        c_original.Top * ClientPanel.Height / oldHeight,
                        c_original.Width * ClientPanel.Width / oldWidth,
                        c_original.Height * ClientPanel.Height / oldHeight
                        );

                    // A failure to build the new font is ignored, and the control keeps its
                    // current font.
                    if (c_original.Fontsize > 0F)
                    {
                        try
                        {
                            c_original.ControlReference.Font = new Font(
                                c_original.ControlReference.Font.Name,
                                c_original.Fontsize * ratio,
                                c_original.ControlReference.Font.Style
                                );
                        }
                        catch
                        {
                        }
                    }
                    // Each child resumes without a layout pass; the form's ResumeLayout below
                    // performs the single pass.
                    c_original.ControlReference.ResumeLayout(false);
                }

                this.Invalidate();
                this.ResumeLayout();
            }
        }
        #endregion

		#region event handlers


        void Display_UserScreenChanged(object sender, EventArgs e)
        {
            UserScreenCheck();
        }

        /// <summary>
        /// Places the caption bar at the top inside the border, below menuoffset, with height
        /// MenuBarHeight. The client panel fills the rest unless it is docked Fill. For example,
        /// ClientSize 638x455 with shiftoffset 2, menuoffset 0 and MenuBarHeight 33 gives the
        /// caption (2,2,634,33) and the panel (2,35,634,418).
        /// </summary>
        private void SetPanelSize()
        {
            if (MenuVisible && Config.GetPlatformCE) 
                menuoffset = SystemInformation.MenuHeight;
            else
                menuoffset = 0;
            if (Display.CurrentStyle.StyleFlat > 0)
                shiftoffset = 1;
            else
                shiftoffset = 2;

            if (captionBar != null)
            {
               captionBar.Bounds = new Rectangle(shiftoffset, 
                   shiftoffset + menuoffset,
                   ClientSize.Width - 2 * shiftoffset, Display.MenuBarHeight);
            }
            if (ClientPanel != null && (ClientPanel.Dock != DockStyle.Fill))
            {
                ClientPanel.Bounds = new Rectangle(shiftoffset, 
                    shiftoffset + Display.MenuBarHeight + menuoffset,
                    ClientSize.Width - 2 * shiftoffset,
                    ClientSize.Height - 2 * shiftoffset - Display.MenuBarHeight - menuoffset);
            }
        }

		/// <summary>
		/// Unhooks each caption handler that InitializeComponent attached before disposing the
		/// caption bar. It then clears the fields, which the null checks in other methods rely on.
		/// </summary>
		protected override void DisposeAll()
		{
            if (setsizeForm != null) setsizeForm.Dispose();
            setsizeForm = null;

            if (ClientPanel != null) ClientPanel.Dispose();
            ClientPanel = null;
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
                captionBar.MoveBtnDoubleClick -= captionBar_MoveBtnDoubleClick;
                 captionBar.Dispose();
            }
            captionBar = null;
			base.DisposeAll();
		}

		/// <summary>
		/// Activation is ignored while base initialization is running or after ClientPanel is gone.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			if (GetInitializeRunning) return;
            if (ClientPanel == null) return;
			base.OnActivated(e);
		}

		/// <summary>
		/// Removing the static subscription stops Display from calling into a closed form; the
		/// timer's tick handler is unhooked as well.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			Display.UserScreenChanged -= Display_UserScreenChanged;

            mouseTimer.Tick -= mouseTimer_Tick; 
			base.OnClosed(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Resets all tracking state to the real bounds and side-bar state at load time, so the
		/// first UserScreenCheck compares against current values.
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
		/// Clamps to the screen first, then lays out the children for the new client size, then
		/// lets the base react and repaints.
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

		/// <summary>
		/// Mirrors the form title into the caption bar.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
            if (captionBar != null) captionBar.Text = this.Text;
			base.OnTextChanged(e);
		}


		#region caption mouse event handlers

        /// <summary>
        /// Starts a move unless all windows are frozen, or this window is a saved one and saved
        /// windows are frozen.
        /// </summary>
        private void captionBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (!TelmeDor.Config.EnabledFreezingAllWindows)
            {
                if (!SavedWindows || !TelmeDor.Config.EnabledFreezingSaveWindows)
                {
                    mouseMoveing = true;
                    mouseTick = Environment.TickCount;
                    oldMousePos = Control.MousePosition;
                    mouseTimer.Enabled = true;
                }
            }
        }
		/// <summary>
		/// Applies the pointer movement since the last step to the window's location, but only when
		/// Display.TouchMoved accepts the movement for the elapsed time. oldMousePos is updated
		/// either way, so movement that is rejected is dropped, not accumulated.
		/// </summary>
		private void CalcMouseMove()
		{
			    int tickc = Environment.TickCount;
				int tick = tickc - mouseTick;
				mouseTick = tickc;

				Point newMousePos = Control.MousePosition;
				int dx = newMousePos.X - oldMousePos.X;
				int dy = newMousePos.Y - oldMousePos.Y;
				oldMousePos = newMousePos; 

				if (Display.TouchMoved(dx, dy, tick))
				{
					Point rr = this.Location;
				    rr.X += dx;	    rr.Y += dy;
                    // Keeps the whole window on the user screen.
                    if (XPLocationExamine)
                    {
                        if (rr.X < Display.UserScreen.X) rr.X = Display.UserScreen.X;
                        if (rr.Y < Display.UserScreen.Y) rr.Y = Display.UserScreen.Y;
                        if (rr.X > (Display.UserScreen.X + Display.UserScreen.Width - this.Width))
                            rr.X = Display.UserScreen.X + Display.UserScreen.Width - this.Width;
                        if (rr.Y > (Display.UserScreen.Y + Display.UserScreen.Height - this.Height)) rr.Y = Display.UserScreen.Y + Display.UserScreen.Height - this.Height;
                    }

					// Each of the next eight checks snaps one window edge to one dock-rectangle
					// edge when they are within D pixels. Later checks work on the already snapped
					// value. For example, with the dock's Left at 200 and rr.X at 206, dd is 6,
					// rr.X becomes 200 and oldMousePos.X drops by 6.
					if (Config.EnabledWinDock)
					{
						int D = 10;
                        int dd = 0;
						if (rr.X >= Config.WinDockRect.Left - D && rr.X <= Config.WinDockRect.Left + D)
						{
                            dd = rr.X - Config.WinDockRect.Left;
                            if (dd != 0)
                            {
                                oldMousePos.X -= dd;
                                rr.X = Config.WinDockRect.Left;
                            }
						}
						// Window left edge against the dock's right edge.
						if (rr.X >= Config.WinDockRect.Left + Config.WinDockRect.Width - D && rr.X <= Config.WinDockRect.Left + Config.WinDockRect.Width + D)
						{
                            dd = rr.X - (Config.WinDockRect.Left + Config.WinDockRect.Width);
                            if (dd != 0)
                            {
                                oldMousePos.X -= dd;
                                rr.X = Config.WinDockRect.Left + Config.WinDockRect.Width;
                                
                            }
						}

						// Window right edge against the dock's left edge, placing the window just
						// outside the dock.
						if (rr.X + this.Width >= Config.WinDockRect.Left - D 
							&& rr.X + this.Width <= Config.WinDockRect.Left + D)
						{
                            dd = rr.X + this.Width - Config.WinDockRect.Left;
                            if (dd != 0)
                            {
                                oldMousePos.X -= dd;
                                rr.X = Config.WinDockRect.Left - this.Width;
                            }
						}
						// Window right edge against the dock's right edge.
						if (rr.X + this.Width >= Config.WinDockRect.Left + Config.WinDockRect.Width - D 
							&& rr.X + this.Width <= Config.WinDockRect.Left + Config.WinDockRect.Width + D)
						{
                            dd = rr.X + this.Width - (Config.WinDockRect.Left + Config.WinDockRect.Width);
                            if (dd != 0)
                            {
                                oldMousePos.X -= dd;
                                rr.X = Config.WinDockRect.Left + Config.WinDockRect.Width - this.Width;
                            }
						}

						// The same four checks for the vertical direction, starting with the
						// window top against the dock top.
						if (rr.Y >= Config.WinDockRect.Top - D && rr.Y <= Config.WinDockRect.Top + D)
						{
                            dd = rr.Y - Config.WinDockRect.Top;
                            if (dd != 0)
                            {
                                oldMousePos.Y -= dd;
                                rr.Y = Config.WinDockRect.Top;
                            }
						}
						if (rr.Y >= Config.WinDockRect.Top + Config.WinDockRect.Height - D && rr.Y <= Config.WinDockRect.Top + Config.WinDockRect.Height + D)
						{
                           dd = rr.Y - (Config.WinDockRect.Top + Config.WinDockRect.Height);
                            if (dd != 0)
                            {
                                oldMousePos.Y -= dd;
                                rr.Y = Config.WinDockRect.Top + Config.WinDockRect.Height;
                            }
						}

						// Window bottom edge against the dock top, placing the window just above
						// the dock.
						if (rr.Y + this.Height >= Config.WinDockRect.Top - D && rr.Y + this.Height <= Config.WinDockRect.Top + D)
						{
                            dd = rr.Y + this.Height - Config.WinDockRect.Top;
                            if (dd != 0)
                            {
                                oldMousePos.Y -= dd;
                                rr.Y = Config.WinDockRect.Top - this.Height;
                            }
						}
						if (rr.Y + this.Height >= Config.WinDockRect.Top + Config.WinDockRect.Height - D 
							&& rr.Y + this.Height <= Config.WinDockRect.Top + Config.WinDockRect.Height + D)
						{
                             dd = rr.Y + this.Height - (Config.WinDockRect.Top + Config.WinDockRect.Height);
                            if (dd != 0)
                            {
                                oldMousePos.Y -= dd;
                                 rr.Y = Config.WinDockRect.Top + Config.WinDockRect.Height - this.Height;
                            }
						}
					}

                    // savedBounds follows every accepted move, so a later screen change restores
                    // the moved position.
                    this.SetLocation = rr;
                    savedBounds = this.Bounds;
				}
			 
		} 
		/// <summary>
		/// One polling step; moving takes priority over sizing, and the timer stops itself when
		/// neither is active.
		/// </summary>
		private void mouseTimer_Tick(object sender, System.EventArgs e)
		{

			if (mouseMoveing) { CalcMouseMove(); }
            else if (mouseSizeing) { CalcMouseResize(); } 
			else mouseTimer.Enabled = false;
		}
        /// <summary>
        /// Applies the final pointer position before stopping, so the last bit of movement is not
        /// lost.
        /// </summary>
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
        /// Opens the menu just below the caption bar. If showing it fails, the button text becomes
        /// "err" instead.
        /// </summary>
        private void captionBar_MenuBtnMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (ContextTopMenu != null)
                    ContextTopMenu.Show(captionBar, new Point(captionBar.Left, captionBar.Top + captionBar.Height));
            }
            catch
            {
                if (captionBar != null) captionBar.MenuBtnText = "err";
            }
        }

        /// <summary>
        /// Same freezing rules as a caption press. stM starts the long-press countdown that
        /// CalcMouseResize checks.
        /// </summary>
        private void captionBar_MoveBtnMouseDown(object sender, MouseEventArgs e)
        {
            if (!TelmeDor.Config.EnabledFreezingAllWindows)
            {
                if (!SavedWindows || !TelmeDor.Config.EnabledFreezingSaveWindows)
                {

                    mouseSizeing = true;
                    mouseTick = Environment.TickCount;
                    oldMousePos = Control.MousePosition;
                    mouseTimer.Enabled = true;
                    stM = Environment.TickCount;
                    FormResizingStartStop(true);
                }
            }
        }
        /// <summary>
        /// Only acts if sizing is still running, so it does nothing after the long-press dialog has
        /// already ended the resize.
        /// </summary>
        private void captionBar_MoveBtnMouseUp(object sender, MouseEventArgs e)
        {
            if (mouseSizeing)
            {
                CalcMouseResize();
                mouseTimer.Enabled = false;
                mouseSizeing = false;
                FormResizingStartStop(false);
            }
        }

        /// <summary>
        /// Hook with an empty body here. It is called with true when a resize starts and with false
        /// when it ends normally or through the long-press dialog.
        /// </summary>
        protected virtual void FormResizingStartStop(bool start)
        {
        }



        /// <summary>
        /// Resizes while keeping the bottom-left corner fixed: dx changes the width, and dy moves
        /// the top edge and changes the height by the opposite amount. For example, bounds
        /// (100,100,400,300) with dx 20 and dy -10 become (100,90,420,310).
        /// </summary>
        private void CalcMouseResize()
        {
            int tickc = Environment.TickCount;
            int tick = tickc - mouseTick;
            mouseTick = tickc;

            // A press held for more than 10 s with no accepted movement ends the resize and opens
            // the modal size dialog, starting from savedBounds. The bounds it returns are applied
            // only on OK and only if this form still exists.
            if (stM != -1 && tickc - stM > 10000) // 10 sec stop
            {
                mouseTimer.Enabled = false;
                mouseSizeing = false;
                FormResizingStartStop(false);
                  if ((setsizeForm == null) || setsizeForm.DisposedForm)
                      setsizeForm = new SetSizeForm();
                  setsizeForm.SetFormBounds(savedBounds);

                  if (setsizeForm.ShowDialog() == DialogResult.OK)
                  {
                      if (!DisposedForm)
                      {
                          savedBounds = setsizeForm.GetFormBounds();
                          this.Bounds = setsizeForm.GetFormBounds();
                      }
                  }
                return;
            }

            Point newMousePos = Control.MousePosition;
            int dx = newMousePos.X - oldMousePos.X;
            int dy = newMousePos.Y - oldMousePos.Y;
            oldMousePos = newMousePos;

            if (Display.TouchMoved(dx, dy, tick))
            {
                // Any accepted movement cancels the long-press dialog for this press.
                stM = -1;

                Rectangle rr;

                if (XPLocationExamine)
                {  // we need limit

                    // Limits: the right edge stays on screen, the width stays at least 4 caption
                    // heights, the top stays on screen, and the height stays at least 3 caption
                    // heights. For example, with MenuBarHeight 33 and width 200, dx cannot go
                    // below -68, so the width stays at least 132.
                    int ddx = Display.UserScreen.Right - this.Right;
                    if (dx > ddx)
                    {
                        dx = ddx;
                    }
                    ddx = Display.MenuBarHeight * 4 - this.Width;
                    if (dx < ddx)
                    {
                        dx = ddx;
                    }

                    int ddy = Display.UserScreen.Y - this.Top;
                    if (dy < ddy)
                    {
                        dy = ddy;
                    }
                    ddy = this.Height - Display.MenuBarHeight * 3;
                    if (dy > ddy)
                    {
                        dy = ddy;
                    }
                }

                rr = new Rectangle(this.Bounds.X, this.Bounds.Y + dy, this.Bounds.Width + dx, this.Bounds.Height - dy);

                // Snaps the right edge by changing the width. Top-edge snaps move the top and
                // change the height so the bottom stays put. Bottom-edge snaps change the height
                // so the bottom lands on the dock line while the top stays put. oldMousePos is
                // shifted as in moving.
                if (Config.EnabledWinDock)
                {
                    int D = 10;
                    int dd = 0;
                    if (rr.Left + rr.Width >= Config.WinDockRect.Left - D && rr.Left + rr.Width <= Config.WinDockRect.Left + D)
                    {
                        dd = rr.Left + rr.Width - Config.WinDockRect.Left;
                        if (dd != 0)
                        {
                            oldMousePos.X -= dd;
                            rr.Width = Config.WinDockRect.Left - rr.Left;
                        }
                    }
                    if (rr.Left + rr.Width >= Config.WinDockRect.Left + Config.WinDockRect.Width - D && rr.Left + rr.Width <= Config.WinDockRect.Left + Config.WinDockRect.Width + D)
                    {
                        dd = rr.Left + rr.Width - (Config.WinDockRect.Left + Config.WinDockRect.Width);
                        if (dd != 0)
                        {
                            oldMousePos.X -= dd;
                            rr.Width = Config.WinDockRect.Left + Config.WinDockRect.Width - rr.Left;
                        }
                    }
                    if (rr.Top >= Config.WinDockRect.Top - D && rr.Top <= Config.WinDockRect.Top + D)
                    {
                        dd = rr.Top - Config.WinDockRect.Top;
                        if (dd != 0)
                        {
                            oldMousePos.Y -= dd;
                            rr.Height += dd;
                            rr.Location = new Point(rr.Left, Config.WinDockRect.Top);
                        }
                    }
                    if (rr.Top >= Config.WinDockRect.Top + Config.WinDockRect.Height - D && rr.Top <= Config.WinDockRect.Top + Config.WinDockRect.Height + D)
                    {
                        dd = rr.Top - (Config.WinDockRect.Top + Config.WinDockRect.Height);
                        if (dd != 0)
                        {
                            oldMousePos.Y -= dd;
                            rr.Height += dd;
                            rr.Location = new Point(rr.Left, Config.WinDockRect.Top + Config.WinDockRect.Height);
                        }
                    }

                    if (rr.Top + rr.Height >= Config.WinDockRect.Top - D && rr.Top + rr.Height <= Config.WinDockRect.Top + D)
                    {
                        dd = rr.Top + rr.Height - Config.WinDockRect.Top;
                        if (dd != 0)
                        {
                            oldMousePos.Y -= dd;
                            rr.Height -= dd;
                            rr.Location = new Point(rr.Left, Config.WinDockRect.Top - rr.Height);
                        }
                    }
                    if (rr.Top + rr.Height >= Config.WinDockRect.Top + Config.WinDockRect.Height - D && rr.Top + rr.Height <= Config.WinDockRect.Top + Config.WinDockRect.Height + D)
                    {
                        dd = rr.Top + rr.Height - (Config.WinDockRect.Top + Config.WinDockRect.Height);
                        if (dd != 0)
                        {
                            oldMousePos.Y -= dd;
                            rr.Height -= dd;
                            rr.Location = new Point(rr.Left, Config.WinDockRect.Top + Config.WinDockRect.Height - rr.Height);
                        }
                    }
                }

                // savedBounds is written before Bounds, because setting Bounds runs OnResize and
                // LocationCheck. It is then re-read so it holds the bounds that actually resulted.
                // A resized window no longer counts as full screen.
                savedBounds = rr;
                this.Bounds = rr;
                savedBounds = this.Bounds;
                isFullScreen = false;
            }
    
        }

		/// <summary>
		/// Toggles full screen only when the caption's move button is visible. winBounds holds the
		/// bounds to return to.
		/// </summary>
		private void captionBar_DoubleClick(object sender, EventArgs e)
		{
            if (captionBar.MoveBtnVisible)
            {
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
                    this.Bounds = new Rectangle(Display.UserScreen.X, Display.UserScreen.Y,
                     Display.UserScreen.Width, Display.UserScreen.Height);
                    isFullScreen = true;

                }
            }
		}

        /// <summary>
        /// Only acts when full height on double-click is enabled. With docking on, the height is
        /// set to the dock rectangle's height and winBounds is left unchanged. Otherwise the window
        /// toggles between full screen height (same Left and Width) and winBounds.
        /// </summary>
        private void captionBar_MoveBtnDoubleClick(object sender, EventArgs e)
        {
            if (!Config.EnabledFullHeightByDClick) return;
            if (Config.EnabledWinDock)
            {
                this.Height = Config.WinDockRect.Height;
            }
            else
            {
                if (this.Height != Display.UserScreen.Height)
                {
                    winBounds = this.Bounds;
                    this.Bounds = new Rectangle(this.Left, Display.UserScreen.Y,
                            this.Width, Display.UserScreen.Height);
                }
                else
                {
                    this.Bounds = winBounds;
                }
            }
           
        }



        /// <summary>
        /// The caption bar reports a size change, so the caption and panel are laid out again.
        /// </summary>
        private void captionBar_EventSizeDifference(object sender, EventArgs e)
        {
            SetPanelSize();
        }

        /// <summary>
        /// Brings this window forward when the caption asks for its panel to become active.
        /// </summary>
        private void captionBar_EventSetActivPanel(object sender, EventArgs e)
        {
            this.Activate();
            this.ShowWindow();
        }
		#endregion // caption mouse event handlers

        #endregion event handlers
		

		#region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the caption bar and client panel, attaches the ten caption event handlers that
        /// DisposeAll removes, and adds both controls. The sizes set here are replaced by
        /// SetPanelSize in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.captionBar = new CaptionBar();
            this.ClientPanel = new TouchPanel();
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
            // TouchFormPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.ClientPanel);
            this.Controls.Add(this.captionBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TouchFormPanel";
            this.ResumeLayout(false);
  
        }

        #endregion
	}
	#endregion main class
}
