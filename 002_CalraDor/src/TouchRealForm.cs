/*
 * Runs a borderless touch-screen form that draws its own caption bar and client panel in place of
 * the system frame. Touching the caption bar starts a move and pressing its move button starts a
 * resize. In both cases a WinForms timer samples the cursor on each tick, passes the delta and the
 * elapsed milliseconds to Display.TouchMoved, and clamps the result to the user screen, optionally
 * snapping to Config.WinDockRect. The form keeps shared state in two fields: savedBounds holds the
 * last bounds the user chose, and winBounds holds the bounds to restore after full screen or full
 * height. Display.UserScreenChanged re-runs a check that shifts and re-clamps the form when the
 * side bar changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// Zobrazení nových oken v implementaci dotykového ovládání.
    /// </summary>
    public class TouchRealForm : TouchRealFormBase
    {
        /// <summary>
        /// Offset in pixels that pushes the caption bar and client panel down. SetPanelSize sets it
        /// to SystemInformation.MenuHeight only when MenuVisible is true on the CE platform, and to
        /// 0 otherwise.
        /// </summary>
        private int menuoffset;                     // upravená poloha klientské oblasti vzhledem k menu
        /// <summary>
        /// Created on first use by a long press in CalcMouseResize, reused while it is not
        /// disposed, and disposed in DisposeAll.
        /// </summary>
        private SetSizeForm setsizeForm = null;     // okno pro nastavení polohy a velikosti okna
        /// <summary>
        /// Read only by SetPanelSize, and there only together with the CE platform check.
        /// </summary>
        protected bool MenuVisible = false;         // nastavení a zrušení horního MenuStrip
        /// <summary>
        /// Border width on every side of the client area: 1 for flat styles and 2 otherwise,
        /// recomputed in SetPanelSize. ClientSizeMain adds it twice per dimension because it
        /// applies on both sides.
        /// </summary>
        int shiftoffset = 2;                        // posunutí klientské oblasti formuláře pro 3D efekt
        /// <summary>
        /// Compared against WindowState in OnClientSizeChanged, because WinForms raises no
        /// dedicated event when the window state changes.
        /// </summary>
        System.Windows.Forms.FormWindowState mLastState; // Tracks the last state seen by the OnClientSizeChanged so we can detect Maximize/Restore events


        // Mouse move
        protected bool mouseMoveing = false;            // zapnutí pohybu voliteldným tlačítkem
        /// <summary>
        /// Environment.TickCount at the press or at the previous sample. The difference to the
        /// current tick is the elapsed time that Display.TouchMoved receives.
        /// </summary>
        protected int mouseTick;                        // reakce na pohyb touch tlačítka
        protected int oldMouseX;                        // vzdálenost posunutí tlačítka
        protected int oldMouseY;
        /// <summary>
        /// Screen cursor position at the previous sample, which is the base for the next delta.
        /// Snapping shifts it by the snap distance so that the finger's travel is not lost.
        /// </summary>
        protected Point oldMousePos;
        /// <summary>
        /// Its Interval comes from DisplayConfig.Touch_time_threshold in the constructor. It runs
        /// only while a move or resize is in progress and turns itself off in the tick handler once
        /// neither is active.
        /// </summary>
        System.Windows.Forms.Timer mouseTimer = new System.Windows.Forms.Timer();  // časovač pro mouse move implementace

        // Mouse resize
        protected bool mouseSizeing = false;          // zapnutí změny velikosti okna
        protected int oldMouseWidth;
        protected int oldMouseHeight;
        /// <summary>
        /// Tick count when a resize press began, used to detect a long press. It is set back to -1
        /// as soon as Display.TouchMoved accepts a movement, which cancels the long-press dialog.
        /// </summary>
        int stM = -1;

        /// <summary>
        /// Nastavení a zrušení možnosti oříznutí titulku aktivního okna při šířce okna je menší , než text titulku.
        /// </summary>
        protected bool EnableCaptionTextCutoff
        {
            get
            {
                return this.captionBar.EnableCaptionTextCutoff;
            }
            set
            {
                this.captionBar.EnableCaptionTextCutoff = value;
            }
        }

        /// <summary>
        /// Forwards to the caption bar. Because DisposeAll sets captionBar to null, the getter
        /// returns false and the setter does nothing after disposal.
        /// </summary>
        protected bool CallRefreshInvalidate
        {
            get
            {
                if (this.captionBar != null)
                    return this.captionBar.CallRefreshInvalidate;

                return false;
            }
            set
            {
                if (this.captionBar != null)
                    this.captionBar.CallRefreshInvalidate = value;
            }
        }

        /// <summary>
        /// Konstruktor dotykového okna
        /// </summary>
        public TouchRealForm()
        {
            // Must run first, because every following step uses captionBar and ClientPanel.
            InitializeComponent();
            // The caption bar's menu button shows this menu below the bar.
            this.ContextTopMenu = this.mainMenuVELRETOR;

            // Layout is suspended so that the images, colours and panel bounds are applied in a
            // single layout pass.
            this.SuspendLayout();
            SetMyFormStyle();
            this.captionBar.Text = this.Text;
            SetPanelSize();
            this.ResumeLayout();

            // This static event is unsubscribed again in OnClosed, so Display does not keep
            // calling a closed form.
            Display.UserScreenChanged += new EventHandler(Display_UserScreenChanged);
            // Gives both rectangles a defined value before load. OnLoad resets them to the bounds
            // the form actually has when it loads.
            savedBounds = this.Bounds;
            winBounds = this.Bounds;

            mouseTimer.Enabled = false;
            // The sampling period for touch move and resize, which is also the period passed to
            // Display.TouchMoved as elapsed time.
            mouseTimer.Interval = DisplayConfig.Touch_time_threshold;
            mouseTimer.Tick += new EventHandler(mouseTimer_Tick);

            // Recording the starting state means the first real change is detected instead of a
            // spurious one.
            this.mLastState = this.WindowState; // Update at ctor time so later changes can be detected
        }

        /// <summary>
        /// Nastavení a dotaz na uzamčení polohy a velikosti okna
        /// </summary>
        public override bool SavedWindows
        {
            // When this flag and Config.EnabledFreezingSaveWindows are both true, touch move and
            // resize are blocked in the MouseDown handlers.
            get
            {
                return base.SavedWindows;
            }
            set
            {
                base.SavedWindows = value;
                // Keeps the caption bar's copy of the flag in step with the form.
                this.captionBar.SavedWindows = value;
            }
        }

        /// <summary>
        /// Nastavení stylu formuláře
        /// </summary>
        public override void SetFormStyle()
        {
            // Base styling runs first; then the touch images and colours are applied on top of it.
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Úprava velikosti a pozice okna podle velikosti dotykové obrazovky The size of the window is modified 
        /// according to the resolution of touch panel
        /// </summary>
        public override void LocationCheck()
        {
            // LocationCheck first shrinks the size to the user screen, then pushes the position
            // inside the screen offset by FullScreenDifXwithLeft and FullScreenDifYwithTop.
            // Example with UserScreen X=0, Width=800 and DifX=0: a form at X=700 with Width=300
            // keeps its width and ends at X=500.
            if (!this.XPLocationExamine)
                return;

            Rectangle r = this.Bounds;
            if (r.Width > Display.UserScreen.Width)
                r.Width = Display.UserScreen.Width;

            if (r.Height > Display.UserScreen.Height)
                r.Height = Display.UserScreen.Height;

            if (r.X < Display.UserScreen.X + Display.FullScreenDifXwithLeft)
                r.X = Display.UserScreen.X + Display.FullScreenDifXwithLeft;

            if (r.Y < Display.UserScreen.Y + Display.FullScreenDifYwithTop)
                r.Y = Display.UserScreen.Y + Display.FullScreenDifYwithTop;

            if (r.X > Display.UserScreen.X + Display.FullScreenDifXwithLeft + Display.UserScreen.Width - r.Width)
                r.X = Display.UserScreen.X + Display.FullScreenDifXwithLeft + Display.UserScreen.Width - r.Width;

            if (r.Y > Display.UserScreen.Y + Display.FullScreenDifYwithTop + Display.UserScreen.Height - r.Height)
                r.Y = Display.UserScreen.Y + Display.FullScreenDifYwithTop + Display.UserScreen.Height - r.Height;

            // Bounds is assigned only when it changed. Setting it raises OnResize, which calls
            // LocationCheck again; that second pass then finds nothing to change.
            if (this.Bounds.X != r.X || this.Bounds.Y != r.Y || this.Bounds.Width != r.Width || this.Bounds.Height != r.Height)
                this.Bounds = r;

            // Automatical form size
            if (savedBounds.Width > Display.UserScreenClosedSideForm.Width)
                savedBounds.Width = Display.UserScreenClosedSideForm.Width;

            if (savedBounds.Height > Display.UserScreenClosedSideForm.Height)
                savedBounds.Height = Display.UserScreenClosedSideForm.Height;

            if (savedBounds.X < Display.UserScreenClosedSideForm.X)
                savedBounds.X = Display.UserScreenClosedSideForm.X;

            if (savedBounds.Y < Display.UserScreenClosedSideForm.Y)
                savedBounds.Y = Display.UserScreenClosedSideForm.Y;

            if (savedBounds.X > Display.UserScreenClosedSideForm.X + Display.UserScreenClosedSideForm.Width - savedBounds.Width)
                savedBounds.X = Display.UserScreenClosedSideForm.X + Display.UserScreenClosedSideForm.Width - savedBounds.Width;

            if (savedBounds.Y > Display.UserScreenClosedSideForm.Y + Display.UserScreenClosedSideForm.Height - savedBounds.Height)
                savedBounds.Y = Display.UserScreenClosedSideForm.Y + Display.UserScreenClosedSideForm.Height - savedBounds.Height;
        }

        /// <summary>
        /// Set by MaximumFormSize and by a caption double-click, and cleared by OriginalFormSize
        /// and by a touch resize. UserScreenCheck reads it to decide which rectangle to keep.
        /// </summary>
        protected bool isFullScreen = false;
        /// <summary>
        /// Display.OpenedSideFormActWidth as of load or the last UserScreenCheck. Zero selects
        /// capturing the current bounds; any other value selects restoring savedBounds.
        /// </summary>
        protected int sideFormWidth = 0;
        protected Rectangle savedBounds;
        /// <summary>
        /// Bounds before going full screen or full height, restored when the user toggles back.
        /// </summary>
        protected Rectangle winBounds;
        /// <summary>
        /// Last seen Display.Lefthand. UserScreenCheck compares it with the current value to detect
        /// a side swap.
        /// </summary>
        protected bool sideLefthand = Display.Lefthand;

        /// <summary>
        /// Zvětšení okna na velikost celé obrazovky Maximizing the form's size for the whole screen
        /// </summary>
        protected override void MaximumFormSize()
        {
            // The current bounds are stored before they are overwritten, so OriginalFormSize can
            // return to them.
            winBounds = this.Bounds;
            // With XPLocationExamine the full size is the offset user screen; otherwise it is the
            // working area of the monitor that holds the form's left edge.
            if (this.XPLocationExamine)
                this.Bounds = new Rectangle(Display.UserScreen.X + Display.FullScreenDifXwithLeft, Display.UserScreen.Y + Display.FullScreenDifYwithTop, Display.UserScreen.Width, Display.UserScreen.Height);
            else
                this.Bounds = GetActiveDisplayFullSize();

            isFullScreen = true;
        }

        /// <summary>
        /// Zmenšení šířky okna na původní šířku. Reducing the screen's size to an original size
        /// </summary>
        protected override void OriginalFormSize()
        {
            // If the form was never maximized, winBounds still holds the bounds from the
            // constructor or OnLoad.
            this.Bounds = winBounds;
            isFullScreen = false;
        }

        /// <summary>
        /// Nastavení vnitřní velikosti formuláře Setting the inner size of the form
        /// </summary>
        public Size ClientSizeMain
        {
            set
            {
                // Example: with shiftoffset 2 and MenuBarHeight 33, setting 600x400 gives
                // ClientSize 604x437. menuoffset is not included in either direction.
                this.ClientSize = new Size(value.Width + shiftoffset * 2, value.Height + shiftoffset * 2 + Display.MenuBarHeight);
            }
            get
            {
                // This is the inverse of the setter, so reading back a value just set returns the
                // same size while shiftoffset and MenuBarHeight are unchanged.
                return new Size(this.ClientSize.Width - shiftoffset * 2, this.ClientSize.Height - shiftoffset * 2 - Display.MenuBarHeight);
            }
        }

        /// <summary>
        /// Nastavení a uložení velikosti a polohy okna pro formuláře, které se otevírají na panelu Sideform
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override Rectangle SavedBounds
        {
            get
            {
                return savedBounds;
            }
            set
            {
                savedBounds = value;
                // Unlike a plain read, setting this property also moves and resizes the form
                // immediately.
                this.Bounds = value;
            }
        }

        /// <summary>
        /// Nastavení uzamčení polohy okna
        /// </summary>
        public override Point SetLocation
        {
            set
            {
                // savedBounds follows the location only after load. Before load, OnLoad overwrites
                // savedBounds from Bounds anyway.
                if (this.GetAfterLoad())
                    savedBounds.Location = value;
                base.SetLocation = value;
            }
        }

        /// <summary>
        /// Nastavení uzamčení velikosti okna
        /// </summary>
        public override Size SetSize
        {
            set
            {
                // Only an actual size change is applied, and it updates savedBounds so that the
                // side-form logic restores the new size.
                if (this.Width != value.Width || this.Height != value.Height)
                {
                    savedBounds.Size = value;
                    this.Size = value;
                }
            }
        }

        /// <summary>
        /// Posun okna podle směrových šipek
        /// </summary>
        /// <param name="movex">posun v X</param>
        /// <param name="movey">posun v Y</param>
        public override void LocationMove(int movex, int movey)
        {
            // Zero movement returns early, so no refresh happens. The clamp here uses UserScreen
            // without the FullScreenDif offsets, unlike LocationCheck. Example: X=10, movex=-20
            // and UserScreen.X=0 gives X=0.
            if (movex == 0 && movey == 0)
                return;

            Point p = this.Location;
            p.X += movex;
            p.Y += movey;

            if (this.XPLocationExamine)
            {
                if (p.X < Display.UserScreen.X)
                    p.X = Display.UserScreen.X;

                if (p.Y < Display.UserScreen.Y)
                    p.Y = Display.UserScreen.Y;

                if (p.X > Display.UserScreen.X + Display.UserScreen.Width - this.Width)
                    p.X = Display.UserScreen.X + Display.UserScreen.Width - this.Width;

                if (p.Y > Display.UserScreen.Y + Display.UserScreen.Height - this.Height)
                    p.Y = Display.UserScreen.Y + Display.UserScreen.Height - this.Height;
            }

            if (!this.Location.Equals(p))
            {
                // The location goes through SetLocation so that savedBounds follows it after load,
                // and Refresh repaints at once.
                this.SetLocation = p;
                this.Refresh();
            }
        }

        /// <summary>
        /// Kontrola jestli okno není zpracováváno v HMI (NCUI.exe)
        /// </summary>
        protected virtual void UserScreenCheck()
        {
            // UserScreenCheck only runs with XPLocationExamine, on a live form and on a wide
            // display. It shifts the form when the side bar swaps hand, keeps or restores
            // savedBounds depending on whether a side form was open at the previous check, then
            // records the new width and re-clamps.
            if (!this.XPLocationExamine)
                return;

            if (this.DisposedForm)
                return;

            try
            {
                if (DisplayConfig.DisplayWide == false)
                    return;

                // Example: with SideBarFixWidth 100, a switch to left-hand mode moves Left and
                // savedBounds.X right by 100; a switch back moves both left by 100.
                int x = Display.SideBarFixWidth;

                if (sideLefthand == false && Display.Lefthand)
                {
                    savedBounds.X += x;
                    this.Left += x;
                }

                if (sideLefthand && Display.Lefthand == false)
                {
                    savedBounds.X -= x;
                    this.Left -= x;
                }

                // Stored right after use, so a repeated event without a real swap does not shift
                // the form twice.
                sideLefthand = Display.Lefthand;

                // No side form was open at the last check, so the current bounds are captured.
                // When the form is full screen, winBounds is captured instead, because it holds
                // the normal-size bounds.
                if (sideFormWidth == 0)
                {
                    if (isFullScreen)
                        savedBounds = winBounds;
                    else
                        savedBounds = this.Bounds;
                }
                else
                {
                    if (isFullScreen)
                    {
                        // The form is re-maximized to the new user screen, and winBounds takes the
                        // saved normal bounds so that a later restore returns to them.
                        this.Bounds = new Rectangle(Display.UserScreen.X + Display.FullScreenDifXwithLeft, Display.UserScreen.Y + Display.FullScreenDifYwithTop, Display.UserScreen.Width, Display.UserScreen.Height);
                        winBounds = savedBounds;
                    }
                    else
                        this.Bounds = savedBounds;
                }

                // Must be updated before LocationCheck so that the next screen change compares
                // against this state.
                sideFormWidth = Display.OpenedSideFormActWidth;
                LocationCheck();
            }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Nastavení hlavních barev formuláře podle stylu
        /// </summary>
        protected override void ApplyFormColors()
        {
            // The caption bar takes both active and inactive colour sets; it chooses between them
            // from its Active flag set in DrawFrame.
            this.captionBar.SetColors(this.fActiveCaptionTextColor, this.fActiveCaptionColor, this.fActiveBorderColor,
                                      this.fInactiveCaptionTextColor, this.fInactiveCaptionColor, this.fInactiveBorderColor);

            this.ClientPanel.BackColor = this.BackColor;
            this.ClientPanel.ForeColor = this.ForeColor;

            // The client panel copies the form's colours before base.ApplyFormColors runs.
            base.ApplyFormColors();
        }

        /// <summary>
        /// Nastavení stylu kreslení dotykového okna
        /// </summary>
        private void SetMyFormStyle()
        {
            // Caption images come from Display; the colours follow through ApplyFormColors.
            this.SuspendLayout();
            this.captionBar.CloseBtnImage = Display.ButtonCloseBmp;
            this.captionBar.MenuBtnImage = Display.ButtonEnDisBmp;
            this.captionBar.MoveBtnImage = Display.ButtonSizeBmp;
            this.captionBar.BackgroundImage = Display.CaptionBmp;
            ApplyFormColors();
            this.ResumeLayout();
        }

        /// <summary>
        /// Nastavení připravenosti ke kreslení a vykreslení titulku okna s nástroji
        /// </summary>
        /// <param name="g"></param>
        protected override void DrawFrame(Graphics g)
        {
            // The caption bar's active state is synced before the base draws the frame, so the
            // caption colours match the form's focus.
            if (this.captionBar != null)
                this.captionBar.Active = this.Activ;

            base.DrawFrame(g);
        }

        /// <summary>
        /// Uložení originálních rozměrů okna Storing the sizes of the form
        /// </summary>
        public override void StoreOriginalSizes()
        {
            // StoreOriginalSizes records the baseline that DoResizeControls scales from: the panel
            // rectangle and, for each direct child of ClientPanel, its bounds and font size. A
            // Fontsize of 0 marks a control whose font is left unscaled.
            if (this.ClientPanel != null)
            {
                this.oldTop = this.ClientPanel.Top;
                this.oldLeft = this.ClientPanel.Left;
                this.oldHeight = this.ClientPanel.Height;
                this.oldWidth = this.ClientPanel.Width;
                // Clearing first prevents repeated calls from adding the same control twice.
                if (this.ControlOriginals.Count > 0)
                    this.ControlOriginals.Clear();

                bool canfont = true;
                foreach (Control c in this.ClientPanel.Controls)
                {
                    tControlOriginals sc = default(tControlOriginals);
                    sc.ControlReference = c;
                    sc.Left = c.Left;
                    sc.Top = c.Top;
                    sc.Width = c.Width;
                    sc.Height = c.Height;

                    if (Config.GetPlatformCE)
                    {
                        // On the CE platform, these exact types (not subclasses, since GetType is
                        // compared) get Fontsize 0, so their fonts are never rescaled.
                        if (c.GetType() == typeof(VELRETORPanel) || c.GetType() == typeof(Panel) ||
                            c.GetType() == typeof(VScrollBar) || c.GetType() == typeof(HScrollBar) ||
                            c.GetType() == typeof(ProgressBar) || c.GetType() == typeof(Splitter) ||
                            c.GetType() == typeof(WebBrowser))
                            canfont = false;
                        else
                            canfont = true;
                    }
                    else
                        canfont = true;

                    try
                    {
                        if (canfont)
                            sc.Fontsize = c.Font.Size;
                        else
                            sc.Fontsize = 0f;
                    }
                    catch
                    {
                        // If reading the font throws, Fontsize is recorded as 0 and that control's
                        // font is not scaled.
                        sc.Fontsize = 0f;
                    }

                    this.ControlOriginals.Add(sc);
                }
            }
        }

        /// <summary>
        /// Změna velikosti podle poměru pro otevření (Real)Form na dotykovém panelu s originální velikostí pro HD panel
        /// </summary>
        public override void DoResizeControls()
        {
            // DoResizeControls scales each stored control by the ratio of the current panel size
            // to the stored one. Integer math multiplies before it divides. Example: a panel grown
            // from 632x410 to 948x410 gives x=1.5 and y=1.0, so Left 100 and Width 200 become 150
            // and 300.
            float x = 0f;
            float y = 0f;
            float minfont = 0f;

            if (this.ClientPanel != null)
            {
                x = (float)this.ClientPanel.Width / (float)this.oldWidth;
                y = (float)this.ClientPanel.Height / (float)this.oldHeight;

                // Fonts use the smaller ratio so text grows no more than the tighter dimension
                // allows; in the example above, minfont is 1.0 and fonts keep their size.
                if (x > y)
                    minfont = y;
                else
                    minfont = x;

                this.SuspendLayout();
                foreach (tControlOriginals sc in this.ControlOriginals)
                {
                    sc.ControlReference.SuspendLayout();
                    sc.ControlReference.Bounds = new Rectangle(sc.Left * this.ClientPanel.Width / oldWidth,
                                                               sc.Top * this.ClientPanel.Height / oldHeight,
                                                               sc.Width * this.ClientPanel.Width / oldWidth,
                                                               sc.Height * this.ClientPanel.Height / oldHeight);
                    // Only controls with a stored size are rescaled. Any failure while creating
                    // the font is ignored, and the control keeps its current font.
                    if (sc.Fontsize > 0f)
                    {
                        try
                        {
                            sc.ControlReference.Font = new System.Drawing.Font(sc.ControlReference.Font.Name, sc.Fontsize * minfont,
                                                                               sc.ControlReference.Font.Style);
                        }
                        catch { }
                    }
                    // ResumeLayout(false) defers layout per control; the form's ResumeLayout
                    // afterwards performs a single layout.
                    sc.ControlReference.ResumeLayout(false);
                }
                this.Invalidate();
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Reakce na událost změny displeje dotykového panelu
        /// </summary>
        private void Display_UserScreenChanged(object sender, EventArgs e)
        {
            // Raised by Display when the user screen changes.
            UserScreenCheck();
        }

        /// <summary>
        /// Nastavení velikosti panelu pro zobrazení Titulku okna, nástrojového panelu a klientského panelu,
        /// kde je možnost nastavit standard menu a MenuStrip. Toto zobrazení!! je jen pro ploché dotykové displeje.
        /// </summary>
        private void SetPanelSize()
        {
            // SetPanelSize places the caption bar inside the border and below menuoffset,
            // MenuBarHeight tall, and gives the client panel the rest unless it is docked Fill.
            // Example: ClientSize 638x455, shiftoffset 2, MenuBarHeight 33, menuoffset 0 gives a
            // caption at (2,2,634,33) and a panel at (2,35,634,418).
            menuoffset = 0;
            if (MenuVisible && Config.GetPlatformCE)
            {
                menuoffset = SystemInformation.MenuHeight;
            }

            // Flat styles use a 1-pixel border; other styles use 2 pixels for the 3D edge.
            if (Display.CurrentStyle.StyleFlat > 0)
                shiftoffset = 1;
            else
                shiftoffset = 2;

            if (this.captionBar != null)
                this.captionBar.Bounds = new Rectangle(shiftoffset, shiftoffset + menuoffset, this.ClientSize.Width - shiftoffset * 2, Display.MenuBarHeight);

            if (this.ClientPanel != null && this.ClientPanel.Dock != DockStyle.Fill)
                this.ClientPanel.Bounds = new Rectangle(shiftoffset, shiftoffset + Display.MenuBarHeight + menuoffset,
                                                        this.ClientSize.Width - shiftoffset * 2, this.ClientSize.Height - shiftoffset * 2 - Display.MenuBarHeight - menuoffset);
        }

        /// <summary>
        /// Uvolnění zdrojů okna
        /// </summary>
        protected override void DisposeAll()
        {
            // Teardown order: dialog, client panel, caption-bar handlers, caption bar, then base.
            // Because the fields are set to null, the null checks in CallRefreshInvalidate,
            // DrawFrame, OnTextChanged and OnActivated keep later calls harmless.
            if (setsizeForm != null) setsizeForm.Dispose();
            setsizeForm = null;

            if (this.ClientPanel != null)
                this.ClientPanel.Dispose();

            this.ClientPanel = null;

            if (this.captionBar != null)
            {
                // A new delegate with the same target and method compares equal, so each
                // subscription made in InitializeComponent is removed.
                this.captionBar.MoveBtnMouseDown -= new MouseEventHandler(captionBar_MoveBtnMouseDown);
                this.captionBar.MouseUp -= new MouseEventHandler(captionBar_MouseUp);
                this.captionBar.DoubleClick -= new EventHandler(captionBar_DoubleClick);
                this.captionBar.MoveBtnMouseUp -= new MouseEventHandler(captionBar_MoveBtnMouseUp);
                this.captionBar.MouseDown -= new MouseEventHandler(captionBar_MouseDown);
                this.captionBar.CloseBtnClick -= new EventHandler(captionBar_CloseBtnClick);
                captionBar.EventSizeDifference -= new EventHandler(captionBar_EventSizeDifference);
                captionBar.EventSetActivPanel -= new EventHandler(captionBar_EventSetActivPanel);
                captionBar.MenuBtnMouseDown -= new MouseEventHandler(captionBar_MenuBtnMouseDown);
                captionBar.MoveBtnDoubleClick -= new EventHandler(captionBar_MoveBtnDoubleClick);

                this.captionBar.Dispose();
            }
            this.captionBar = null;

            base.DisposeAll();
        }

        /// <summary>
        /// Override funkce OnActivated
        /// </summary>
        /// <param name="e"></param>
        protected override void OnActivated(EventArgs e)
        {
            // Activation is ignored while initialization runs or after DisposeAll has removed the
            // client panel.
            if (this.GetInitializeRunning || this.ClientPanel == null)
                return;

            base.OnActivated(e);
        }

        /// <summary>
        /// Override funkce kód při ztrátě focusu
        /// </summary>
        protected override void OnDeactivate(EventArgs e)
        {
            // The flag is captured before clearing so that FormResizingStartStop(false) fires only
            // if a resize was active. Losing focus ends any move or resize, because the matching
            // MouseUp may never arrive.
            bool f = this.mouseSizeing;
            mouseTimer.Enabled = false;
            mouseMoveing = false;
            mouseSizeing = false;
            base.OnDeactivate(e);
            if (f)
                this.FormResizingStartStop(false);
        }

        /// <summary>
        /// Override funkce Close
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // Display.UserScreenChanged is unsubscribed so the static event no longer reaches this
            // form after it closes.
            Display.UserScreenChanged -= new EventHandler(Display_UserScreenChanged);
            mouseTimer.Tick -= new EventHandler(mouseTimer_Tick);
            base.OnClosed(e);
        }

        /// <summary>
        /// Override funkce call Handle
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Override funkce DestroyHandle
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Override funkce OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Resets the geometry state from the bounds the form loads with, before base raises
            // Load.
            savedBounds = this.Bounds;
            winBounds = this.Bounds;
            sideFormWidth = Display.OpenedSideFormActWidth;
            sideLefthand = Display.Lefthand;
            isFullScreen = false;
            base.OnLoad(e);
        }

        protected void OnWindowStateChanged(EventArgs e)
        {

        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            // A change in WindowState is detected here and passed to the OnWindowStateChanged
            // hook; mLastState is updated first so the hook runs once per change.
            if (this.WindowState != mLastState)
            {
                mLastState = this.WindowState;
                this.OnWindowStateChanged(e);
            }

            base.OnClientSizeChanged(e);
        }

        /// <summary>
        /// Override funkce OnResize
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // While the form is minimized, clamping and panel layout are skipped, so the minimized
            // bounds are neither clamped nor used to size the panels.
            if (this.WindowState != FormWindowState.Minimized)
            {
                this.SuspendLayout();
                LocationCheck();
                SetPanelSize();
                this.ResumeLayout();
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Override funkce OnTextChanged
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Keeps the caption bar's title text equal to the form text.
            if (this.captionBar != null)
                this.captionBar.Text = this.Text;

            base.OnTextChanged(e);
        }

        /// <summary>
        /// Při dotyku na titulek lze přesouvat formuláře. Still the MouseDown operation on the head of TForm, the TForm can be moved
        /// by the way of touching.
        /// </summary>
        private void captionBar_MouseDown(object sender, MouseEventArgs e)
        {
            // A move starts only when not all windows are frozen, and either this window is not
            // saved or saved windows are not frozen. The timer then drives CalcMouseMove.
            if (Config.EnabledFreezingAllWindows == false)
                if (this.SavedWindows == false || Config.EnabledFreezingSaveWindows == false)
                {
                    this.mouseMoveing = true;
                    this.mouseTick = Environment.TickCount;
                    this.oldMousePos = Control.MousePosition;
                    this.mouseTimer.Enabled = true;
                }
        }

        /// <summary>
        /// Při posouvání nového formuláře se provádí výpočty. Calculating the mouse moving has been completed when the cycle process of touching
        /// is moving the TForm.
        /// </summary>
        private void CalcMouseMove()
        {
            // CalcMouseMove runs on each tick and once on release. It takes the delta from the
            // last sample, and oldMousePos always advances, so a delta that Display.TouchMoved
            // rejects is dropped rather than carried over to the next tick.
            int actT = Environment.TickCount;
            int difT = actT - this.mouseTick;
            this.mouseTick = actT;

            Point p = Control.MousePosition;
            int dx = p.X - this.oldMousePos.X;
            int dy = p.Y - this.oldMousePos.Y;
            this.oldMousePos = p;

            if (Display.TouchMoved(dx, dy, difT))
            {
                p = this.Location;
                p.X += dx;
                p.Y += dy;

                // Uses the same limits as LocationCheck, offset by FullScreenDif, so the whole
                // form stays on the user screen.
                if (this.XPLocationExamine)
                {
                    if (p.X < Display.UserScreen.X + Display.FullScreenDifXwithLeft)
                        p.X = Display.UserScreen.X + Display.FullScreenDifXwithLeft;

                    if (p.Y < Display.UserScreen.Y + Display.FullScreenDifYwithTop)
                        p.Y = Display.UserScreen.Y + Display.FullScreenDifYwithTop;

                    if (p.X > Display.UserScreen.X + Display.FullScreenDifXwithLeft + Display.UserScreen.Width - this.Width)
                        p.X = Display.UserScreen.X + Display.FullScreenDifXwithLeft + Display.UserScreen.Width - this.Width;

                    if (p.Y > Display.UserScreen.Y + Display.FullScreenDifYwithTop + Display.UserScreen.Height - this.Height)
                        p.Y = Display.UserScreen.Y + Display.FullScreenDifYwithTop + Display.UserScreen.Height - this.Height;
                }

                // moving on Work area
                if (Config.EnabledWinDock)
                {
                    // Snapping: when the form's left or top edge comes within d pixels of a dock
                    // edge, it is placed on that edge. oldMousePos shifts by the snap distance, so
                    // the next delta includes it. Example: dock left at 0 and p.X=7 gives p.X=0
                    // and oldMousePos.X lowered by 7; the form stays snapped until the finger
                    // leaves the 10-pixel band.
                    int d = 10; // rozsah přichycení
                    int yd = 0;

                    // left
                    if (p.X >= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft - d && p.X <= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + d)
                    {
                        yd = p.X - (Config.WinDockRect.Left + Display.FullScreenDifXwithLeft);
                        if (yd != 0)
                        {
                            this.oldMousePos.X -= yd;
                            p.X = Config.WinDockRect.Left + Display.FullScreenDifXwithLeft;
                        }
                    }

                    // right
                    if (p.X >= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width - d && p.X <= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width + d)
                    {
                        yd = p.X - (Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width);
                        if (yd != 0)
                        {
                            this.oldMousePos.X -= yd;
                            p.X = Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width;
                        }
                    }

                    // left
                    if (p.X + this.Width >= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft - d && p.X + this.Width <= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + d)
                    {
                        // This test uses the form's right edge against the dock's left edge, so a
                        // form beside the dock lines up just outside it.
                        yd = p.X + this.Width - (Config.WinDockRect.Left + Display.FullScreenDifXwithLeft);
                        if (yd != 0)
                        {
                            this.oldMousePos.X -= yd;
                            p.X = Config.WinDockRect.Left + Display.FullScreenDifXwithLeft - this.Width;
                        }
                    }

                    // right
                    if (p.X + this.Width >= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width - d && p.X + this.Width <= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width + d)
                    {
                        // Snaps the form's right edge onto the dock's right edge, so the form sits
                        // flush inside it.
                        yd = p.X + this.Width - (Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width);
                        if (yd != 0)
                        {
                            this.oldMousePos.X -= yd;
                            p.X = Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width - this.Width;
                        }
                    }

                    // Top
                    if (p.Y >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop - d && p.Y <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + d)
                    {
                        yd = p.Y - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop);
                        if (yd != 0)
                        {
                            this.oldMousePos.Y -= yd;
                            p.Y = Config.WinDockRect.Top + Display.FullScreenDifYwithTop;
                        }
                    }

                    // Bottom
                    if (p.Y >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height - d && p.Y <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height + d)
                    {
                        yd = p.Y - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height);
                        if (yd != 0)
                        {
                            this.oldMousePos.Y -= yd;
                            p.Y = Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height;
                        }
                    }

                    // Top
                    if (p.Y + this.Height >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop - d && p.Y + this.Height <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + d)
                    {
                        // Snaps the form's bottom edge to the dock's top edge, placing the form
                        // just above the dock.
                        yd = p.Y + this.Height - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop);
                        if (yd != 0)
                        {
                            this.oldMousePos.Y -= yd;
                            p.Y = Config.WinDockRect.Top + Display.FullScreenDifYwithTop - this.Height;
                        }
                    }

                    // Bottom
                    if (p.Y + this.Height >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height - d && p.Y + this.Height <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height + d)
                    {
                        // Snaps the form's bottom edge onto the dock's bottom edge, so the form
                        // sits flush inside it.
                        yd = p.Y + this.Height - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height);
                        if (yd != 0)
                        {
                            this.oldMousePos.Y -= yd;
                            p.Y = Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height - this.Height;
                        }
                    }
                }

                // The location goes through SetLocation; savedBounds is then read from Bounds so
                // that it holds what was actually applied.
                this.SetLocation = p;
                savedBounds = this.Bounds;
            }
        }

        /// <summary>
        /// Časovač pro posouvání formuláře voliteným tlačítkem nebo změnu velikosti formuláře. Timer for asynchronous moving 
        /// the TForm by the way of Move button or resizing the TForm.
        /// </summary>
        private void mouseTimer_Tick(object sender, EventArgs e)
        {
            // Moving takes precedence over resizing. When neither is active, the timer turns
            // itself off.
            if (this.mouseMoveing)
            {
                CalcMouseMove();
                return;
            }

            if (this.mouseSizeing)
            {
                CalcMouseResize();
                return;
            }

            this.mouseTimer.Enabled = false;
        }

        /// <summary>
        /// Při zvednutí prstu z obrazovky se posouvání zastaví. Stop moving the TForm when the finger finishig the moving.
        /// </summary>
        private void captionBar_MouseUp(object sender, MouseEventArgs e)
        {
            // One last sample on release keeps the movement since the final tick.
            if (this.mouseMoveing)
            {
                CalcMouseMove();
                this.mouseTimer.Enabled = false;
                this.mouseMoveing = false;
            }
        }

        /// <summary>
        /// Zavření okna dotykem na titulek. Pokud by mělo jít o finální zavření celé aplikace, je nutno to 
        /// ošetřit interně pro jednotlivé formuláře. Close the TForm by the way of touching.
        /// </summary>
        private void captionBar_CloseBtnClick(object sender, EventArgs e)
        {
            // Closes only this form, through the normal WinForms close sequence.
            this.Close();
        }

        /// <summary>
        /// Otevření standardního menu.
        /// </summary>
        private void captionBar_MenuBtnMouseDown(object sender, MouseEventArgs e)
        {
            // The menu opens just below the caption bar. If showing it throws, the menu button
            // text is set to "err".
            try
            {
                if (this.ContextTopMenu != null)
                    this.ContextTopMenu.Show(this.captionBar, new Point(this.captionBar.Left, this.captionBar.Top + this.captionBar.Height));
            }
            catch
            {
                if (this.captionBar != null)
                    this.captionBar.MenuBtnText = "err";
            }
        }

        /// <summary>
        /// Uchopení a přesouvání okna měnič velikostí.
        /// </summary>
        private void captionBar_MoveBtnMouseDown(object sender, MouseEventArgs e)
        {
            // Uses the same freeze rules as a move. stM starts the long-press clock, and
            // FormResizingStartStop(true) tells subclasses that a resize has begun.
            if (Config.EnabledFreezingAllWindows == false)
                if (this.SavedWindows == false || Config.EnabledFreezingSaveWindows == false)
                {
                    this.mouseSizeing = true;
                    this.mouseTick = Environment.TickCount;
                    this.oldMousePos = Control.MousePosition;
                    this.mouseTimer.Enabled = true;
                    this.stM = Environment.TickCount;
                    this.FormResizingStartStop(true);
                }
        }

        /// <summary>
        /// Ukončení změny velikosti okna po uvolnění tlačítka měniče velikosti
        /// </summary>
        private void captionBar_MoveBtnMouseUp(object sender, MouseEventArgs e)
        {
            // Takes a final sample, then stops the timer and signals the end of the resize.
            if (this.mouseSizeing)
            {
                CalcMouseResize();
                this.mouseTimer.Enabled = false;
                this.mouseSizeing = false;
                this.FormResizingStartStop(false);
            }
        }

        /// <summary>
        /// Událost pro API RealFormX
        /// </summary>
        protected virtual void FormResizingStartStop(bool start)
        {
        }

        /// <summary>
        /// Výpočet uchopení a změny velikosti okna
        /// </summary>
        private void CalcMouseResize()
        {
            // The grip acts as a top-right corner: dx changes the width and dy moves the top while
            // the bottom stays fixed. Example: Bounds (100,100,400,300) with dx=20 and dy=-10
            // becomes (100,90,420,310).
            int actT = Environment.TickCount;
            int difT = actT - this.mouseTick;
            this.mouseTick = actT;

            // If no movement has been accepted 2000 ms after the press, the resize stops and a
            // modal SetSizeForm opens with savedBounds. OK applies the returned bounds unless this
            // form was disposed while the dialog was open.
            if (stM != -1 && actT - stM > 2000)
            {
                bool s = this.mouseSizeing;
                mouseTimer.Enabled = false;
                this.mouseSizeing = false;

                if (s)
                    this.FormResizingStartStop(false);

                if (setsizeForm == null || setsizeForm.DisposedForm)
                    setsizeForm = new SetSizeForm();

                setsizeForm.SetFormBounds(savedBounds);

                if (setsizeForm.ShowDialog() == DialogResult.OK && !this.DisposedForm)
                {
                    savedBounds = setsizeForm.GetFormBounds();
                    this.Bounds = setsizeForm.GetFormBounds();
                }
            }
            else
            {
                // Calculating mouse moving
                Point p = Control.MousePosition;
                int dx = p.X - this.oldMousePos.X;
                int dy = p.Y - this.oldMousePos.Y;
                this.oldMousePos = p;

                if (Display.TouchMoved(dx, dy, difT))
                {
                    // The first accepted movement cancels the long press.
                    stM = -1;

                    // Form X and Y limits
                    if (this.XPLocationExamine)
                    {
                        // Four limits apply. The right edge may not pass the screen, the width
                        // stays at least 4 MenuBarHeights, the top may not go above the screen,
                        // and the height stays at least 3 MenuBarHeights. Example: MenuBarHeight
                        // 33, Width 200 and dx=-100 gives dx=-68 and a width of 132.
                        int my = Display.UserScreen.Right - (this.Right - Display.FullScreenDifXwithLeft);
                        if (dx > my)
                            dx = my;

                        my = Display.MenuBarHeight * 4 - this.Width;
                        if (dx < my)
                            dx = my;

                        my = Display.UserScreen.Y - (this.Top - Display.FullScreenDifYwithTop);
                        if (dy < my)
                            dy = my;

                        my = this.Height - Display.MenuBarHeight * 3;
                        if (dy > my)
                            dy = my;
                    }

                    // Move Form Y, and size Form X Y "new MousePosition moving"
                    Rectangle nr = new Rectangle(this.Bounds.X, this.Bounds.Y + dy, this.Bounds.Width + dx, this.Bounds.Height - dy);

                    // Snapping for a resize: the right edge snaps to either vertical dock edge,
                    // and the top or bottom edge snaps to either horizontal dock edge. oldMousePos
                    // shifts as in CalcMouseMove. When the top snaps, Height changes by the same
                    // amount, so the bottom stays in place.
                    if (Config.EnabledWinDock)
                    {
                        int d = 10; // rozsah přichycení
                        int yd = 0;

                        // Left
                        if (nr.Left + nr.Width >= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft - d && nr.Left + nr.Width <= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + d)
                        {
                            yd = nr.Left + nr.Width - (Config.WinDockRect.Left + Display.FullScreenDifXwithLeft);
                            if (yd != 0)
                            {
                                this.oldMousePos.X -= yd;
                                nr.Width = Config.WinDockRect.Left + Display.FullScreenDifXwithLeft - nr.Left;
                            }
                        }

                        // Right
                        if (nr.Left + nr.Width >= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width - d && nr.Left + nr.Width <= Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width + d)
                        {
                            yd = nr.Left + nr.Width - (Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width);
                            if (yd != 0)
                            {
                                this.oldMousePos.X -= yd;
                                nr.Width = Config.WinDockRect.Left + Display.FullScreenDifXwithLeft + Config.WinDockRect.Width - nr.Left;
                            }
                        }

                        // Top
                        if (nr.Top >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop - d && nr.Top <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + d)
                        {
                            yd = nr.Top - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop);
                            if (yd != 0)
                            {
                                this.oldMousePos.Y -= yd;
                                nr.Height += yd;
                                nr.Location = new Point(nr.Left, Config.WinDockRect.Top + Display.FullScreenDifYwithTop);
                            }
                        }

                        // Bootm
                        if (nr.Top >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height - d && nr.Top <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height + d)
                        {
                            yd = nr.Top - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height);
                            if (yd != 0)
                            {
                                this.oldMousePos.Y -= yd;
                                nr.Height += yd;
                                nr.Location = new Point(nr.Left, Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height);
                            }
                        }

                        // Top
                        if (nr.Top + nr.Height >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop - d && nr.Top + nr.Height <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + d)
                        {
                            yd = nr.Top + nr.Height - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop);
                            if (yd != 0)
                            {
                                this.oldMousePos.Y -= yd;
                                nr.Height -= yd;
                                nr.Location = new Point(nr.Left, Config.WinDockRect.Top + Display.FullScreenDifYwithTop - nr.Height);
                            }
                        }

                        // Bottom
                        if (nr.Top + nr.Height >= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height - d && nr.Top + nr.Height <= Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height + d)
                        {
                            yd = nr.Top + nr.Height - (Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height);
                            if (yd != 0)
                            {
                                this.oldMousePos.Y -= yd;
                                nr.Height -= yd;
                                nr.Location = new Point(nr.Left, Config.WinDockRect.Top + Display.FullScreenDifYwithTop + Config.WinDockRect.Height - nr.Height);
                            }
                        }
                    }

                    // savedBounds is read back from Bounds because setting Bounds runs OnResize,
                    // whose LocationCheck may clamp the rectangle further. A resized form is no
                    // longer treated as full screen.
                    savedBounds = nr;
                    this.Bounds = nr;
                    savedBounds = this.Bounds;
                    isFullScreen = false;
                }
            }
        }

        /// <summary>
        /// Dvojklik na Titulku přepíná okno mezi celou obrazovkou a původní velikostí, pokud je viditelné pojezdové tlačítko.
        /// Double-clicking on the Title toggles the form between full screen and its original size.
        /// </summary>
        private void captionBar_DoubleClick(object sender, EventArgs e)
        {
            // Double-click toggles full screen only when the move button is visible, and winBounds
            // keeps the normal bounds for the way back.
            if (this.captionBar.MoveBtnVisible)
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

                    if (this.XPLocationExamine)
                        this.Bounds = new Rectangle(Display.UserScreen.X + Display.FullScreenDifXwithLeft, Display.UserScreen.Y + Display.FullScreenDifYwithTop, Display.UserScreen.Width, Display.UserScreen.Height);
                    else
                        this.Bounds = GetActiveDisplayFullSize();

                    isFullScreen = true;
                }
            }
        }

        /// <summary>
        /// Nalezení displeje na kterém je aktivní okno. Find the rectangle parameters of form on active screen
        /// </summary>
        private Rectangle GetActiveDisplayFullSize()
        {
            // Returns the working area of the first screen whose horizontal span contains the
            // form's left edge, and the primary working area if none does. Example: two 1920-wide
            // screens side by side and Left=2000 selects the second screen.
            Rectangle ret = Screen.PrimaryScreen.WorkingArea;
            if (Screen.AllScreens.Length > 1)
            {
                for (int i = 0; i < Screen.AllScreens.Length; i++)
                {
                    if (Screen.AllScreens[i].Bounds.Left <= this.Left)
                    {
                        if (Screen.AllScreens[i].Bounds.Left + Screen.AllScreens[i].Bounds.Width > this.Left)
                        {
                            ret = Screen.AllScreens[i].WorkingArea;
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        private void captionBar_MoveBtnDoubleClick(object sender, EventArgs e)
        {
            // A move-button double-click toggles full height when enabled. With docking on, the
            // height is set to the dock height without moving the form or storing winBounds.
            // Otherwise the form stretches over the target height, keeping X and width, and a
            // second double-click restores winBounds.
            if (Config.EnabledFullHeightByDClick == false)
                return;

            if (Config.EnabledWinDock)
            {
                this.Height = Config.WinDockRect.Height;
                return;
            }
            Rectangle t;
            if (this.XPLocationExamine)
                t = Display.UserScreen;
            else
                t = GetActiveDisplayFullSize();

            if (this.Height != t.Height)
            {
                winBounds = this.Bounds;
                this.Bounds = new Rectangle(this.Left, t.Top, this.Width, t.Height);
            }
            else
            {
                this.Bounds = winBounds;
            }
        }

        /// <summary>
        /// Událost při změně velikosti zobrazení titulku a nástrojového panelu. Event changing the size of Titlebar and 
        /// toolbar.
        /// </summary>
        private void captionBar_EventSizeDifference(object sender, EventArgs e)
        {
            // A zero width means there is nothing to lay out, so SetPanelSize is skipped.
            if (this.ClientSize.Width != 0)
                SetPanelSize();
        }

        private void captionBar_EventSetActivPanel(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container before the base form, following the standard
            // WinForms pattern.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            // TouchRealForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Controls.Add(this.ClientPanel);
            this.Controls.Add(this.captionBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TouchFormP";
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set to null by DisposeAll, which is why other members check it before use.
        /// </summary>
        protected CaptionBar captionBar;
        /// <summary>
        /// Sized by SetPanelSize unless it is docked Fill, and it is the panel whose children
        /// StoreOriginalSizes and DoResizeControls scale.
        /// </summary>
        protected TouchPanel ClientPanel;
        /// <summary>
        /// Assigned in the constructor and shown by the caption bar's menu button.
        /// </summary>
        private System.Windows.Forms.ContextMenu ContextTopMenu;
    }
}
