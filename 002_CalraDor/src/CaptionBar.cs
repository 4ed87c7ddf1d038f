/*
 * Implements a caption bar control that paints a title, an optional background image and up to
 * three buttons (close, menu, move), then turns mouse and touch input into button events. OnResize
 * sets the button sizes and positions, and OnPaint uses them to work out the text area. The Active
 * and Enabled states pick which colors and which half of the background image are drawn, and which
 * buttons are enabled. Each button's Down flag is set in OnMouseDown, read by OnClick, and cleared
 * in OnMouseUp, so the three handlers depend on that order. WndProc records whether a mouse
 * message came from touch and decodes WM_TOUCH into the OnTouch* handlers.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;

namespace CalraDor
{
    /// <summary>
    /// A custom-drawn caption control. The buttons are not child controls: each is a BtnEnDisDrw
    /// that this class positions, hit-tests with Contains and draws itself in OnPaint.
    /// </summary>
    public class CaptionBar : System.Windows.Forms.Control
    {

		/// <summary>
		/// Raised with null event args on a mouse down or touch down while the bar is not Active,
		/// so the owner can make this panel active.
		/// </summary>
		public event System.EventHandler EventSetActivPanel;
		/// <summary>
		/// Raised from OnResize when the parent's client width, less twice the frame allowance,
		/// differs from this bar's width.
		/// </summary>
		public event System.EventHandler EventSizeDifference;


		/// <summary>
		/// Snapshot of bMouseFromTouch, taken on each single-click mouse down (Clicks &lt; 2), so a
		/// double click keeps the source of its first press.
		/// </summary>
		private bool bLastMouseFromTouch;
		/// <summary>
		/// Set again by WndProc for every mouse move and left or right button message: true when
		/// the message's extra info carries the from-touch flag.
		/// </summary>
		private bool bMouseFromTouch;

		/// <summary>
		/// Captured from the first paint of any instance and shared by all instances, because
		/// WndProc passes them to DecodeMessage for touch coordinates; both stay 0 until some
		/// caption bar has painted.
		/// </summary>
		private static float dpiX;
		private static float dpiY;
        /// <summary>
        /// When true, Cuttext shortens backslash-separated captions that are wider than the text
        /// area; when false, the caption is drawn as it is.
        /// </summary>
        public bool EnableCaptionTextCutoff;
        /// <summary>
        /// When true, Active changes and resizes also call Refresh for a synchronous repaint, as
        /// well as the usual Invalidate.
        /// </summary>
        public bool CallRefreshInvalidate;

        #region Public Events

        /// <summary>
        /// Each button has MouseDown, MouseUp and Click events (the move button also has
        /// DoubleClick), each raised by a protected virtual On* method that subclasses can
        /// override.
        /// </summary>
        public event System.Windows.Forms.MouseEventHandler CloseBtnMouseDown;

        protected virtual void OnCloseBtnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if ((CloseBtnMouseDown != null))
            {
                CloseBtnMouseDown(this, e);
            }
        }

        public event System.Windows.Forms.MouseEventHandler CloseBtnMouseUp;

        protected virtual void OnCloseBtnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if ((CloseBtnMouseUp != null))
            {
                CloseBtnMouseUp(this, e);
            }
        }

        public event System.EventHandler CloseBtnClick;

        protected virtual void OnCloseBtnClick(EventArgs e)
        {
            if ((CloseBtnClick != null))
            {
                CloseBtnClick(this, e);
            }
        }

        public event System.Windows.Forms.MouseEventHandler MenuBtnMouseDown;

        protected virtual void OnMenuBtnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if ((MenuBtnMouseDown != null))
            {
                MenuBtnMouseDown(this, e);
            }
        }

        public event System.Windows.Forms.MouseEventHandler MenuBtnMouseUp;

        protected virtual void OnMenuBtnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if ((MenuBtnMouseUp != null))
            {
                MenuBtnMouseUp(this, e);
            }
        }

        public event System.EventHandler MenuBtnClick;

        protected virtual void OnMenuBtnClick(EventArgs e)
        {
            if ((MenuBtnClick != null))
            {
                MenuBtnClick(this, e);
            }
        }

		public event System.Windows.Forms.MouseEventHandler MoveBtnMouseDown;

		protected virtual void OnMoveBtnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if ((MoveBtnMouseDown != null))
			{
				MoveBtnMouseDown(this, e);
			}
		}

		public event System.Windows.Forms.MouseEventHandler MoveBtnMouseUp;

		protected virtual void OnMoveBtnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if ((MoveBtnMouseUp != null))
			{
				MoveBtnMouseUp(this, e);
			}
		}

		public event System.EventHandler MoveBtnClick;

		protected virtual void OnMoveBtnClick(EventArgs e)
		{
			if ((MoveBtnClick != null))
			{
				MoveBtnClick(this, e);
			}
		}

        public event System.EventHandler MoveBtnDoubleClick;

        protected virtual void OnMoveBtnDoubleClick(EventArgs e)
        {
            if ((MoveBtnDoubleClick != null))
            {
                MoveBtnDoubleClick(this, e);
            }
        }



#endregion

#region Class Members

        // Colors
        private System.Drawing.SolidBrush fClearBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control);
        /// <summary>
        /// Shared by DrawFrame, which changes its Color before each pair of lines, so its color is
        /// only valid during a single frame draw.
        /// </summary>
        protected System.Drawing.Pen fBorderPen = new System.Drawing.Pen(Color.Gray);
        /// <summary>
        /// Its Color is set on every paint to the active or inactive foreground color before the
        /// caption text is drawn; Cuttext also draws with it.
        /// </summary>
        protected System.Drawing.SolidBrush fTextBrush = new System.Drawing.SolidBrush(Color.White);
        // Brushes
        protected System.Drawing.StringFormat TextAlignment = new System.Drawing.StringFormat();

        // Buttons
        protected BtnEnDisDrw menuBtn;
        /// <summary>
        /// The move button sits at the right edge, and the close button moves to its left while it
        /// is shown (see OnPaint).
        /// </summary>
        protected BtnEnDisDrw moveBtn;
        protected BtnEnDisDrw closeBtn;

        // Fields
        protected bool fMenuBtnVisible;
		/// <summary>
		/// The move button is also hidden and ignored for input when
		/// Config.EnabledFreezingAllWindows is set, whatever this flag says.
		/// </summary>
		protected bool fMoveBtnVisible;

		/// <summary>
		/// Split down the middle: the left half is drawn while active and the right half while
		/// inactive or disabled.
		/// </summary>
		protected System.Drawing.Image fBackgroundImage;

        // external color
        protected System.Drawing.Color fBorderColor = System.Drawing.SystemColors.ControlLight;

        /// <summary>
        /// The three inactive colors are used when the control is disabled or not Active.
        /// </summary>
        protected System.Drawing.Color fInactiveForeColor = System.Drawing.SystemColors.GrayText;
        protected System.Drawing.Color fInactiveBackColor = System.Drawing.SystemColors.ControlLight;
        protected System.Drawing.Color fInactiveBorderColor = System.Drawing.SystemColors.ControlLight;

        /// <summary>
        /// Drives the paint colors, which buttons are enabled, and whether a press raises
        /// EventSetActivPanel.
        /// </summary>
        protected bool fActive;
        /// <summary>
        /// When set together with Config.EnabledFreezingSaveWindows, the close and move buttons are
        /// painted disabled even while the bar is active.
        /// </summary>
        private bool fSavedWindows;

        // Paint areas
        private Rectangle textRect;
        /// <summary>
        /// Recomputed on every paint; textRect bounds the caption text and imageRect is where the
        /// background image is stretched.
        /// </summary>
        private Rectangle imageRect;

        #endregion

        #region Class Events

        /// <summary>
        /// The parameterless constructor is the only one that registers the window for touch input;
        /// the two-argument constructor does not.
        /// </summary>
        public CaptionBar()
        {
            Init(false, false); // Default no buttons
#pragma warning disable CS0618 // Type or member is obsolete
            try
            {
                // Reading Handle forces the window handle to be created here. Any exception from
                // the registration calls SetCallErrorRTW, which is meant to turn NoCallErrorRTW
                // off so later instances can skip the attempt.
                if (WinCEAPI.NoCallErrorRTW)
                {
                    if (!WinCEAPI.RegisterTouchWindow(Handle, 0))
                    {
                        Config.Debug.Write("RegisterTouchWindow error: CaptionBar");
                    }
                }
            }
            catch
            {
                WinCEAPI.SetCallErrorRTW();
            }
#pragma warning restore CS0618 // Type or member is obsolete

        }

        public CaptionBar(bool MenuButton, bool MoveButton)
        {
            Init(MenuButton, MoveButton); // Default no buttons
        }

        /// <summary>
        /// Creates all three button objects whatever the flags say, because layout, hit testing and
        /// painting reach closeBtn, menuBtn and moveBtn without null checks; the flags only control
        /// visibility.
        /// </summary>
        private void Init(bool MenuButton, bool MoveButton)
        {
            InitializeComponent();

            TextAlignment.Alignment = StringAlignment.Near;
            TextAlignment.LineAlignment = StringAlignment.Center;

            // Goes through the Font override below, so a configured size above 12 points is still
            // capped.
            Font = new System.Drawing.Font(Config.FontNameForm, 12, System.Drawing.FontStyle.Regular);

            closeBtn = new BtnEnDisDrw();
            menuBtn = new BtnEnDisDrw();
            moveBtn = new BtnEnDisDrw();
            closeBtn.CenterFit = true;
            moveBtn.CenterFit = true;


            fMenuBtnVisible = MenuButton;
            fMoveBtnVisible = MoveButton;
            {
                fBorderPen.Width = 1;
                fBorderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            }

        }

        /// <summary>
        /// When the handle is only being recreated, the control lives on, so brushes, pens and
        /// buttons must survive. Otherwise they are disposed and nulled here rather than in
        /// Dispose.
        /// </summary>
        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            fBackgroundImage = null;

            if (fBorderPen != null) fBorderPen.Dispose();
            fBorderPen = null;
            if (fTextBrush != null) fTextBrush.Dispose();
            fTextBrush = null;
            if (fClearBrush != null) fClearBrush.Dispose();
            fClearBrush = null;
            if (TextAlignment != null) TextAlignment.Dispose();
            TextAlignment = null;
            if (menuBtn != null) menuBtn.DisposeContols();
            if (closeBtn != null) closeBtn.DisposeContols();
            if (moveBtn != null) moveBtn.DisposeContols();


            base.OnHandleDestroyed(e);
        }

#endregion

#region Properties

        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set
            {
                // Skips the assignment when name, size and style all match, which avoids a font
                // change and repaint for an equal font.
                if ((base.Font.Name == value.Name) && (base.Font.Size == value.Size) && (base.Font.Style == value.Style)) return;
                // Set maximum size of font
                if (value.Size > 12f) value = new Font(value.Name, 12f, FontStyle.Regular);
                base.Font = value;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                if ((base.Text != value))
                {
                    base.Text = value;
                    Invalidate();
                }
            }
        }

        public string MenuBtnText
        {
            get { return menuBtn.Text; }
            set
            {
                if (menuBtn.Text != value)
                {
                    menuBtn.Text = value;
                    Invalidate();
                }
            }
        }

        public bool MenuBtnVisible
        {
            get { return fMenuBtnVisible; }
            set
            {
                if ((fMenuBtnVisible != value))
                {
                    fMenuBtnVisible = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Write-only: setting true releases a pressed menu button and repaints, and setting false
        /// does nothing.
        /// </summary>
        public bool MenuBtnClose
        {
            set
            {
                // Close Menu
                if (value && menuBtn.Down)
                {
                    menuBtn.Down = false;
                    Invalidate();
                }
            }
        }

		public bool MoveBtnVisible
		{
			get { return fMoveBtnVisible; }
			set
			{
				if ((fMoveBtnVisible != value))
				{
					fMoveBtnVisible = value;
					Invalidate();
				}
			}
		}

        public bool Active
        {
            get { return fActive; }
            // Only a real change does anything. Deactivating clears every button's Down flag, so a
            // press begun while active cannot complete later as a click or mouse up.
            set
            {
                if ((fActive != value))
                {
                    fActive = value;
                    if (!value)
                    {
                        closeBtn.Down = false;
                        menuBtn.Down = false;
                        moveBtn.Down = false;
                    }
                    
                    if (CallRefreshInvalidate)
                        Refresh();

                    Invalidate();
                }
            }
        }

        public bool SavedWindows
        {
            get { return fSavedWindows; }
            set
            {
                if ((fSavedWindows != value))
                {
                    fSavedWindows = value;
                    Invalidate();
                }
            }
        }

        public Image CloseBtnImage
        {
            get { return closeBtn.ButtonImage; }
            set
            {
                if ((closeBtn.ButtonImage != value))
                {
                    closeBtn.ButtonImage = value;
                    Invalidate();
                }
            }
        }

        public Image MenuBtnImage
        {
            get { return menuBtn.ButtonImage; }
            set
            {
                if ((menuBtn.ButtonImage != value))
                {
                    menuBtn.ButtonImage = value;
                    Invalidate();
                }
            }
        }

        public Image MoveBtnImage
        {
            get { return moveBtn.ButtonImage; }
            set
            {
                if ((moveBtn.ButtonImage != value))
                {
                    moveBtn.ButtonImage = value;
                    Invalidate();
                }
            }
        }

        public Image BackgroundImage
        {
            get { return fBackgroundImage; }
            set
            {
                if ((fBackgroundImage != value))
                {
                    fBackgroundImage = value;
                    Invalidate();
                }
            }
        }

#endregion

#region Colors

        /// <summary>
        /// Sets the active and inactive colors for the bar and hands the same set to all three
        /// buttons. Fore and Back are passed twice to each button's SetColors.
        /// </summary>
        public void SetColors(Color Fore, Color Back, Color Border, Color InactiveText, Color InactiveBack, Color InactiveBorder)
        {
            base.ForeColor = Fore; base.BackColor = Back; fBorderColor = Border;
            fInactiveForeColor = InactiveText; fInactiveBackColor = InactiveBack; fInactiveBorderColor = InactiveBorder;
            closeBtn.SetColors(Fore, Back, Fore, Back, Border, InactiveText, InactiveBack, InactiveBorder);
            menuBtn.SetColors(Fore, Back, Fore, Back, Border, InactiveText, InactiveBack, InactiveBorder);
			moveBtn.SetColors(Fore, Back, Fore, Back, Border, InactiveText, InactiveBack, InactiveBorder);
			Invalidate();
        }

        /// <summary>
        /// Passes straight through to the base property; unlike the other color setters it does not
        /// invalidate here.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        public Color BorderColor
        {
            get { return fBorderColor; }
            set
            {
                if ((fBorderColor != value))
                {
                    fBorderColor = value;
                    Invalidate();
                }
            }
        }

        public Color InactiveForeColor
        {
            get { return fInactiveForeColor; }
            set
            {
                if ((fInactiveForeColor != value))
                {
                    fInactiveForeColor = value;
                    Invalidate();
                }
            }
        }

        public Color InactiveBackColor
        {
            get { return fInactiveBackColor; }
            set
            {
                if ((fInactiveBackColor != value))
                {
                    fInactiveBackColor = value;
                    Invalidate();
                }
            }
        }

        public Color InactiveBorderColor
        {
            get { return fInactiveBorderColor; }
            set
            {
                if ((fInactiveBorderColor != value))
                {
                    fInactiveBorderColor = value;
                    Invalidate();
                }

            }
        }

        #endregion

        // ******************** Events ********************

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Repaints so that OnPaint switches to or from the inactive colors and button states,
            // since painting checks Enabled.
            Invalidate();
        }
        
        /// <summary>
        /// Lays out the buttons from the current height. Flat style removes the 2-pixel inset. For
        /// example, Height 30 non-flat gives close 26x52 at top 2, move at x = Width-54, and menu
        /// 104 wide at x = 2; flat gives close 30x60 at top 0. closeBtn.Left is set later in
        /// OnPaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            
            int TopDown = 2;

            if (Display.CurrentStyle.StyleFlat > 0)
            {
                TopDown = 0;
            }

            int addX = 2;
            if (Display.CurrentStyle.StyleFlat > 0)
            {
                addX = 1;
            }

            closeBtn.Height = Height - (2 * TopDown);
            closeBtn.Width = closeBtn.Height * 2;
            closeBtn.Top = TopDown;

            moveBtn.Bounds = new Rectangle(Width - closeBtn.Width - TopDown, TopDown, closeBtn.Width, closeBtn.Height);
            // The menu button is twice as wide as the close button.
            menuBtn.Bounds = new Rectangle(TopDown, TopDown, closeBtn.Width + closeBtn.Width, closeBtn.Height);

            base.OnResize(e);
            if (CallRefreshInvalidate)
                Refresh();

            Invalidate();

            // The expected width is the parent's client width minus the frame allowance on both
            // sides: with a parent 304 wide and non-flat style (addX 2), any width other than 300
            // raises EventSizeDifference.
            if (Parent != null)
            {
                if (Parent.ClientSize.Width - (2 * addX) != Width)
                {
                    if (EventSizeDifference != null)
                    {
                        EventSizeDifference(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Left empty because OnPaint clears the whole surface itself with Graphics.Clear; skipping
        /// the default erase avoids a second fill before each paint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        

        protected override void OnPaint(PaintEventArgs e)
        {
            // A static value of 0 means no instance has painted yet, so only the first paint
            // anywhere records the DPI.
            if (dpiX == 0)
            {
                dpiX = e.Graphics.DpiX;
                dpiY = e.Graphics.DpiY;
            }

            if (Display.CurrentStyle.StyleFlat > 0)
            {
                // Trace for flat style, Width 300, Height 30, with menu and move visible: textRect
                // starts at (5,1,293,28). The menu shifts it to x 125, width 173, the close width
                // cuts it to 113 and the move width to 53. Close is placed at x = 300-60-2-60 =
                // 178.
                textRect = new Rectangle(5, 1, Width - 5 - 2, Height - 2);
                imageRect = new Rectangle(0, 0, Width, Height);
            }
            else
            {
                textRect = new Rectangle(6, 2, Width - 10, Height - 4);
                imageRect = new Rectangle(2, 2, Width - 4, Height - 4);
            }
            if (fMenuBtnVisible)
            {
                textRect.X += menuBtn.Width;
                imageRect.X += menuBtn.Width;
                textRect.Width -= menuBtn.Width;
            }
            textRect.Width -= closeBtn.Width;
            if (fMoveBtnVisible && !Config.EnabledFreezingAllWindows)
            {
                textRect.Width -= moveBtn.Width;
                imageRect.Width -= moveBtn.Width;
                // The close button goes just left of the move button with a 2-pixel gap; otherwise
                // it is flush with the right edge.
                closeBtn.Left = Width - closeBtn.Width - 2 - moveBtn.Width;
            }
            else
            {
                closeBtn.Left = this.Width - closeBtn.Width;
            }
            
            


            // select color and brush
            Color outline;
            // The active look needs both Enabled and fActive; otherwise the inactive colors and
            // the right half of the background image are used and all buttons are disabled.
            if (Enabled && fActive)
            {
                e.Graphics.Clear(this.BackColor);
                if (fBackgroundImage != null)
                    e.Graphics.DrawImage(fBackgroundImage, imageRect, new Rectangle(0, 0, fBackgroundImage.Width / 2, fBackgroundImage.Height), GraphicsUnit.Pixel);

                if (this.fSavedWindows && Config.EnabledFreezingSaveWindows)
                    closeBtn.Enabled = false;
                else
                    closeBtn.Enabled = true;

                menuBtn.Enabled = true;

                if (this.fSavedWindows && Config.EnabledFreezingSaveWindows)
                    moveBtn.Enabled = false;
                else
                    moveBtn.Enabled = true;

                outline = BorderColor;
                fTextBrush.Color = ForeColor;
            }
            else
            {
                e.Graphics.Clear(this.InactiveBackColor);
                if (fBackgroundImage != null)
                    e.Graphics.DrawImage(fBackgroundImage, imageRect, new Rectangle(fBackgroundImage.Width / 2, 0, fBackgroundImage.Width / 2, fBackgroundImage.Height), GraphicsUnit.Pixel);

                closeBtn.Enabled = false;
                menuBtn.Enabled = false;
                moveBtn.Enabled = false;
                outline = InactiveBorderColor;
                fTextBrush.Color = InactiveForeColor;
            }

            // draw central text
            if ((Text != null) && (Text != string.Empty) && (textRect.Width > 0))
            {
                e.Graphics.DrawString(Cuttext(e.Graphics, Text, textRect), this.Font, this.fTextBrush, textRect, TextAlignment);
            }
            
            // draw buttons
            closeBtn.Draw(e.Graphics);
            if (fMenuBtnVisible) menuBtn.Draw(e.Graphics);
            if (fMoveBtnVisible && !Config.EnabledFreezingAllWindows) moveBtn.Draw(e.Graphics);

            // Draw frame
            DrawFrame(e.Graphics, 0, 0, Width, Height, Color.FromArgb(outline.R * 7 / 8, outline.G * 7 / 8, outline.B * 7 / 8),
                Color.FromArgb(outline.R * 5 / 8, outline.G * 5 / 8, outline.B * 5 / 8),
                Color.FromArgb(outline.R * 7 / 8, outline.G * 7 / 8, outline.B * 7 / 8), outline);
            base.OnPaint(e);

        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x200:     // for WM_MOUSEMOVE
                case 0x201:     // for WM_LBUTTONDOWN
                case 0x202:     // for WM_LBUTTONUP
                case 0x204:     // for WM_RBUTTONDOWN
                case 0x205:     // for WM_RBUTTONUP
                    bMouseFromTouch = false;
                    // The extra-info value is pointer-sized, so 64-bit processes mask it as Int64
                    // and 32-bit processes as Int32 before testing the from-touch bit.
                    if (IntPtr.Size == 8)
                    {
                        if ((WinCEAPI.GetMessageExtraInfo().ToInt64() & WinCEAPI.MOUSEEVENTF_FROMTOUCH) == WinCEAPI.MOUSEEVENTF_FROMTOUCH)
                        {
                            bMouseFromTouch = true;
                        }
                    }
                    else
                    {
                        if ((WinCEAPI.GetMessageExtraInfo().ToInt32() &  WinCEAPI.MOUSEEVENTF_FROMTOUCH) == WinCEAPI.MOUSEEVENTF_FROMTOUCH)
                        {
                            bMouseFromTouch = true;
                        }
                    }
                    break;
                default:
				    // WM_TOUCH has no fixed case label because its value comes from WinCEAPI. Each
				    // decoded contact can fire any of down, move and up, checked in that order.
				    if ((m.Msg == WinCEAPI.WM_TOUCH))
				    {
					    // Decode the touch input
					    foreach (TouchEventArgs iTouch in DecodeMessage(m.HWnd, m.Msg, m.WParam, m.LParam, CaptionBar.dpiX, CaptionBar.dpiY))
					    {
						    if (iTouch.IsTouchDown)
						    {
							    this.OnTouchDown(iTouch);
						    }
						    if (iTouch.IsTouchMove)
						    {
							    this.OnTouchMove(iTouch);
						    }
						    if (iTouch.IsTouchUp)
						    {
							    this.OnTouchUp(iTouch);
						    }
					    }
					    // Mark message as handled and call default window proc
					    m.Result = new IntPtr(1);
				    }
                    break;
            }
            // right button messages, client and non-client area
            if (((m.Msg == 0xA4) || (m.Msg == 0xA5) || (m.Msg == 0x204) || (m.Msg == 0x205) ||
				(m.Msg == 0x206) || (m.Msg == 0xA6)))
            {
                // The result is set to 1 before base.WndProc, and right-button messages are not
                // dropped here, so the base handler still sees them.
                m.Result = new IntPtr(1);
            }
            base.WndProc(ref m);
        }

// ReSharper disable once InconsistentNaming
	    private IEnumerable<TouchEventArgs> DecodeMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
		{

			// Under the WM_TOUCH convention, the low word of wParam is the number of contacts and
			// lParam is the touch input handle.
			uint numInputs = (uint)WinCEAPI.LOWORD(wParam);
			WinCEAPI.TOUCHINPUT[] inputs = new WinCEAPI.TOUCHINPUT[numInputs];
			// DecodeMessage is an iterator, so none of this runs until the foreach in WndProc
			// starts, and the finally block closes the handle once the foreach ends or is
			// disposed. It also closes the handle when there are zero inputs or when
			// GetTouchInputInfo fails; the exception then leaves WndProc.
			try
			{
				if (!WinCEAPI.GetTouchInputInfo(lParam, numInputs, ref inputs))
					throw new Exception("Error calling GetTouchInputInfo API");
				// Decode each input
				Control target = this;
				for (int i = 0; i < numInputs; ++i)
				{
					yield return new TouchEventArgs(target, dpiX, dpiY, ref inputs[i]);
				}
				target = null;
			}
			finally
			{
				// Close the touch input handle
				WinCEAPI.CloseTouchInputHandle(lParam);
			}

		}

        /// <summary>
        /// Applies only with EnableCaptionTextCutoff, a caption wider than textrect and at least
        /// one backslash. It draws the full caption right-aligned at the right edge without
        /// clipping, then paints over everything from x 0 up to the prefix's width so that only the
        /// tail stays visible. The returned prefix plus "..." is then drawn over the covered area
        /// by OnPaint. If the prefix alone does not fit, it is returned without drawing the tail.
        /// </summary>
        private String Cuttext(Graphics graphicsBuffer, String sttext, Rectangle textrect)
        {
            String retStr = sttext;

            if (this.EnableCaptionTextCutoff)
            {
                float textLength = 0f;

                if (sttext.Length > 0)
                {
                    textLength = graphicsBuffer.MeasureString(sttext, Font).Width;
                }
                if (textLength > textrect.Width)
                {
                    
                    String[] names = sttext.Split('\\');
                    if (names.Length > 1)
                    {
                        if (!Config.GetPlatformCE)
                        {
                            // For a drive-style first part on non-CE platforms, the drive letter
                            // and colon move into the second part. "AB C:" becomes "AB " and the
                            // second part gains " C:\" at its front, giving the prefix "AB ...".
                            if ((names[0].Length > 0) && (names[0][names[0].Length - 1] == ':'))
                            {// if DOS format disk:\
                                String disk = names[0].Substring(Math.Max(0, names[0].Length - 3));
                                names[0] = names[0].Remove(names[0].Length - 2, 2);
                                names[1] = disk + "\\" + names[1];
                            }
                        }
                        retStr = names[0] + "...";
                        textLength = graphicsBuffer.MeasureString(retStr, Font).Width;
                        if (textLength < textrect.Width)
                        {
                            StringFormat formatTxt = new StringFormat();
                            formatTxt.Alignment = StringAlignment.Far;
                            formatTxt.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                            formatTxt.LineAlignment = TextAlignment.LineAlignment;

                            graphicsBuffer.DrawString(sttext, Font, this.fTextBrush, textrect.X + textrect.Width, textrect.Y + (textrect.Height / 2), formatTxt);
                            // textrect is a struct copy, so changing it here does not affect the
                            // textRect field. The covered area runs from x 0 to the original left
                            // plus the prefix width.
                            textrect.Width = (int)textLength + textrect.Left;
                            textrect.Location = new Point(0, textrect.Top);
                            if (Enabled && fActive)
                            {
                                if (fBackgroundImage != null)
                                    graphicsBuffer.DrawImage(fBackgroundImage, textrect, new Rectangle(0, 0, fBackgroundImage.Width / 2 - 2, fBackgroundImage.Height), GraphicsUnit.Pixel);
                                else
                                {
                                    this.fClearBrush.Color = this.BackColor;
                                    graphicsBuffer.FillRectangle(fClearBrush, textrect);
                                }
                            }
                            else
                            {
                                if (fBackgroundImage != null)
                                    graphicsBuffer.DrawImage(fBackgroundImage, textrect, new Rectangle(fBackgroundImage.Width / 2, 0, fBackgroundImage.Width / 2 - 2, fBackgroundImage.Height), GraphicsUnit.Pixel);
                                else
                                {
                                    this.fClearBrush.Color = this.InactiveBackColor;
                                    graphicsBuffer.FillRectangle(fClearBrush, textrect);
                                }
                            }
                        }
                    }
                }
            }
            return retStr;
        }

        /// <summary>
        /// Draws a two-pixel bevel only in non-flat style: c1 for the outer top and left, c2 for
        /// the inner top and left, c4 for the outer bottom and right, and c3 for the inner bottom
        /// and right. In flat style nothing is drawn.
        /// </summary>
        protected virtual void DrawFrame(Graphics graphicsBuffer, int X1, int Y1, int X2, int Y2, Color c1, Color c2, Color c3, Color c4)
        {
            if (Display.CurrentStyle.StyleFlat == 0)
            {
                //	1
                //	2	4
                //	3
                fBorderPen.Color = c1;
                graphicsBuffer.DrawLine(fBorderPen, X1, Y1, X2 - 1, Y1);
                graphicsBuffer.DrawLine(fBorderPen, X1, Y1, X1, Y2 - 1);

                fBorderPen.Color = c4;
                graphicsBuffer.DrawLine(fBorderPen, X1 + 1, Y2 - 1, X2 - 1, Y2 - 1);
                graphicsBuffer.DrawLine(fBorderPen, X2 - 1, Y2 - 1, X2 - 1, Y1 + 1);

                fBorderPen.Color = c2;
                graphicsBuffer.DrawLine(fBorderPen, X1 + 1, Y1 + 1, X2 - 2, Y1 + 1);
                graphicsBuffer.DrawLine(fBorderPen, X1 + 1, Y1 + 1, X1 + 1, Y2 - 2);

                fBorderPen.Color = c3;
                graphicsBuffer.DrawLine(fBorderPen, X1 + 2, Y2 - 2, X2 - 2, Y2 - 2);
                graphicsBuffer.DrawLine(fBorderPen, X2 - 2, Y2 - 2, X2 - 2,Y1 + 2);

            }
        }

        /// <summary>
        /// Hit-tests the current cursor position. A button's click fires only if it is enabled and
        /// still Down from the press. WinForms raises Click before MouseUp, which is what clears
        /// Down. A click on a button that fails this test is swallowed rather than passed to
        /// base.OnClick.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            Point point = PointToClient(MousePosition);
            if (closeBtn.Contains(point.X, point.Y))
            {
                if (closeBtn.Enabled && closeBtn.Down)
                {
                    OnCloseBtnClick(e);
                    return;
                }
            }
            else if (fMoveBtnVisible && moveBtn.Contains(point.X, point.Y))
            {
                if (moveBtn.Enabled && moveBtn.Down)
                {
                    OnMoveBtnClick(e);
                    return;
                }
            }
            else if (fMenuBtnVisible && menuBtn.Contains(point.X, point.Y))
            {
                if (menuBtn.Enabled && menuBtn.Down)
                {
                    OnMenuBtnClick(e);
                    return;
                }
            }
            else
                base.OnClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (e.Clicks < 2)
                {
                    // Only single-click presses update the touch snapshot, so the second press of
                    // a double click keeps the first press's source.
                    bLastMouseFromTouch = bMouseFromTouch;
                }

                // move button still down without mouse up
                if (moveBtn != null)
                {
                    // A move button still Down means its earlier press never got a mouse up. It is
                    // released and a log message naming this control and its parent is sent; any
                    // exception here is swallowed so the press still goes ahead.
                    if (moveBtn.Down)
                    {
                        moveBtn.Down = false;
                        string meg = this.Name;
                        if (this.Parent != null)
                        {
                            meg = meg + " " + this.Parent.Name;
                        }
                        TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, TMsgAddrType.mack, TmsgAckType.ack_closeproquestion, "FormCaption Down without Up:" + meg); // nc log
                    }
                }
            }
            catch
            {
            }

            if (!Active)
            {
                if (this.EventSetActivPanel != null)
                {
                    this.EventSetActivPanel(this, null);
                }
            }

            // Buttons are tested in a fixed order (close, then move, then menu), and the first hit
            // handles the press and returns without calling base.OnMouseDown.
            if (closeBtn.Contains(e.X, e.Y))
            {
                closeBtn.Down = true;
                Invalidate();
                OnCloseBtnMouseDown(e);
                return;
            }
            if (fMoveBtnVisible && !Config.EnabledFreezingAllWindows && moveBtn.Contains(e.X, e.Y))
            {
                moveBtn.Down = true;
                Invalidate();
                OnMoveBtnMouseDown(e);
                return;
            }
            if (fMenuBtnVisible && menuBtn.Contains(e.X, e.Y))
            {
                // The menu button toggles: a first press sets it Down and raises MenuBtnMouseDown,
                // and a second press releases it and passes the press to base instead.
                if (!menuBtn.Down)
                {
                    menuBtn.Down = true;
                    Invalidate();
                    OnMenuBtnMouseDown(e);
                    return;
                }
                else
                {
                    menuBtn.Down = false;
                    Invalidate();
                    base.OnMouseDown(e);
                    return;
                }
                
            }

            // only one is active
            if (!menuBtn.Down && !moveBtn.Down && !closeBtn.Down)
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // When no button is Down, the release belongs to the bar itself. Otherwise each Down
            // button raises its MouseUp event before its flag is cleared, so handlers can still
            // see it pressed.
            if (!(closeBtn.Down || moveBtn.Down || menuBtn.Down))
            {
                base.OnMouseUp(e);
                return;
            }
            if (closeBtn.Down)
            {
                OnCloseBtnMouseUp(e);
                closeBtn.Down = false;
                Invalidate();
            }
            if (moveBtn.Down)
            {
                OnMoveBtnMouseUp(e);
                moveBtn.Down = false;
                Invalidate();
            }
            if (menuBtn.Down)
            {
                OnMenuBtnMouseUp(e);
                menuBtn.Down = false;
                Invalidate();
            }
        }

		protected virtual void OnTouchUp(TouchEventArgs e)
		{
		}

		/// <summary>
		/// Only touch down does anything: like a mouse press, it asks the owner to activate an
		/// inactive bar. Touch move and touch up are empty hooks for subclasses.
		/// </summary>
		protected virtual void OnTouchDown(TouchEventArgs e)
		{
			if (!Active)
			{
				if (this.EventSetActivPanel != null)
				{
					this.EventSetActivPanel(this, null);
				}
			}
		}

		protected virtual void OnTouchMove(TouchEventArgs e)
		{
		}

        /// <summary>
        /// A double click on the visible move button raises MoveBtnDoubleClick. Double clicks on
        /// the menu or close button are swallowed, and anywhere else goes to base.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            Point point = PointToClient(MousePosition);
            if (fMoveBtnVisible && !Config.EnabledFreezingAllWindows && moveBtn.Contains(point.X, point.Y))
            {
                OnMoveBtnDoubleClick(e);
                return;
            }
            if (fMenuBtnVisible && menuBtn.Contains(point.X, point.Y)) return;
            if (closeBtn.Contains(point.X, point.Y)) return;
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Only the designer container is disposed here; brushes, pens and buttons are released in
        /// OnHandleDestroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code 
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

		
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
