/*
 * Draws a custom border frame for a touch form and rescales its direct child controls when the
 * form is resized. Colors are loaded from Display into six fields and reloaded on every
 * Display.StyleChanged. They can also be set through SetColors or the individual properties, and
 * each of these ends in a repaint. OnPaint, OnActivated and OnDeactivate all route to DrawFrame,
 * which picks the active or inactive border color by Activ. OnLoad snapshots child bounds and font
 * sizes against the current client size, and each OnResize then scales those snapshots by the
 * ratio of new to stored client size.
 */
namespace CalraDor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using AlnoTo;
    using TelmeDor;

    /// <summary>
    /// Zusammfassung für TouchFormPanelBase.
    /// </summary>
    public class TouchFormPanelBase : VELRETORFormPanel
    {
        /// <summary>
        /// stores all controls that are on the form
        /// </summary>
        protected System.Collections.ArrayList ControlOriginals = new System.Collections.ArrayList();

        /// <summary>
        /// if true, enable control resizing after form was resized
        /// </summary>
        protected bool ResizeControls = true;

        /// <summary>
        /// boolean indicating if the old call was remove is already
        /// executed
        /// </summary>
        private bool bWasCallRemove;

        /// <summary>
        /// Position and client size captured by StoreOriginalSizes. oldWidth and oldHeight are
        /// integer divisors in DoResizeControls, so they must be nonzero before a resize runs with
        /// ResizeControls true.
        /// </summary>
        protected int oldLeft;
        protected int oldTop;
        protected int oldWidth;
        protected int oldHeight;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// DrawFrame reads only the two border colors, choosing between them by Activ. The four
        /// caption colors are stored and exposed through the properties.
        /// </summary>
        protected Color fActiveBorderColor;
        protected Color fInactiveBorderColor;
        protected Color fActiveCaptionColor;
        protected Color fInactiveCaptionColor;
        protected Color fActiveCaptionTextColor;
        protected Color fInactiveCaptionTextColor;

        /// <summary>
        /// inizializes the form
        /// </summary>
        public TouchFormPanelBase()
        {
            isTouchForm = true;

            // Required for Windows Form Designer support
            InitializeComponent();

            // borderPen comes from a field initializer, which C# runs before this constructor
            // body, so it already exists here.
            borderPen.Width = 1;

            skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
            skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
            skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
            skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;
            // Loads the Display colors into the fields before the first paint. It then subscribes
            // to StyleChanged, which OnClosed or DisposeAll must remove again.
            this.SetMyFormStyle();

            // get update when the stuyle is changed.
            Display.StyleChanged += new EventHandler(Display_StyleChanged);
        }

        /// <summary>
        /// One pen is shared by every line of the frame, and its Color is reassigned before each
        /// group of lines. DisposeAll disposes it and sets it to null.
        /// </summary>
        protected Pen borderPen = new Pen(Color.Silver);

        /// <summary>
        /// Update styles of panel/form
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">options</param>
        public void Display_StyleChanged(object sender, EventArgs e)
        {
            // Runs on every Display.StyleChanged and reloads all colors from Display. Any values
            // set earlier through SetColors or the properties are overwritten.
            this.SetFormStyle();
        }

        /// <summary>
        /// Derived forms override this to apply their own styling before calling base. The
        /// Invalidate makes OnPaint redraw the frame with the new colors.
        /// </summary>
        public virtual void SetFormStyle()
        {
            this.SetMyFormStyle();
            this.Invalidate();
        }

        /// <summary>
        /// Sets all six frame colors plus BackColor and ForeColor in one step with a single
        /// ApplyFormColors. The individual properties each trigger their own.
        /// </summary>
        public virtual void SetColors(Color CaptionText, Color CaptionBack, Color Border, Color InactiveCaptionText, Color InactiveCaptionBack, Color InactiveBorder, Color Text, Color Back)
        {
            this.SuspendLayout();
            fActiveBorderColor = Border;
            fInactiveBorderColor = InactiveBorder;
            fActiveCaptionColor = CaptionBack;
            fInactiveCaptionColor = InactiveCaptionBack;
            fActiveCaptionTextColor = CaptionText;
            fInactiveCaptionTextColor = InactiveCaptionText;
            this.BackColor = Back;
            this.ForeColor = Text;
            this.ApplyFormColors();
            this.ResumeLayout();
        }

        /// <summary>
        /// Like the five properties after it, the setter calls ApplyFormColors only when the value
        /// really changes, so assigning the same color causes no repaint.
        /// </summary>
        public virtual Color ActiveBorderColor
        {
            get
            {
                return fActiveBorderColor;
            }
            set
            {
                if (fActiveBorderColor != value)
                {
                    fActiveBorderColor = value;
                    this.ApplyFormColors();
                }
            }
        }

        public virtual Color InactiveBorderColor
        {
            get
            {
                return fInactiveBorderColor;
            }
            set
            {
                if (fInactiveBorderColor != value)
                {
                    fInactiveBorderColor = value;
                    this.ApplyFormColors();
                }
            }
        }

        public virtual Color ActiveCaptionColor
        {
            get
            {
                return fActiveCaptionColor;
            }
            set
            {
                if (fActiveCaptionColor != value)
                {
                    fActiveCaptionColor = value;
                    this.ApplyFormColors();
                }
            }
        }

        public virtual Color InactiveCaptionColor
        {
            get
            {
                return fInactiveCaptionColor;
            }
            set
            {
                if (fInactiveCaptionColor != value)
                {
                    fInactiveCaptionColor = value;
                    this.ApplyFormColors();
                }
            }
        }

        public virtual Color ActiveCaptionTextColor
        {
            get
            {
                return fActiveCaptionTextColor;
            }
            set
            {
                if (fActiveCaptionTextColor != value)
                {
                    fActiveCaptionTextColor = value;
                    this.ApplyFormColors();
                }
            }
        }

        public virtual Color InactiveCaptionTextColor
        {
            get
            {
                return fInactiveCaptionTextColor;
            }
            set
            {
                if (fInactiveCaptionTextColor != value)
                {
                    fInactiveCaptionTextColor = value;
                    this.ApplyFormColors();
                }
            }
        }

        /// <summary>
        /// CloseReally is set before Close, so the flag is already true during the whole close
        /// sequence.
        /// </summary>
        public void CloseItReally()
        {
            this.CloseReally = true;
            this.Close();
        }

        public override void ShowWindow()
        {
            // Records the location before the base shows the window. LocationCheck runs last,
            // after activation.
            pLocation = this.Location;
            base.ShowWindow();
            base.Activate();
            LocationCheck();
        }

        /// <summary>
        /// Empty hook. It is called after ShowWindow, and from CheckLocation and LocationExamine
        /// when XPLocationExamine is true.
        /// </summary>
        public virtual void LocationCheck()
        {
        }

        /// <summary>
        /// Because this method is private, the constructor's call does not dispatch to derived
        /// overrides. Unlike SetFormStyle, it does not invalidate.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            fActiveBorderColor = Display.ColorActiveFormBorder;
            fInactiveBorderColor = Display.ColorInactiveBorder;
            fActiveCaptionColor = Display.ColorActiveCaption;
            fInactiveCaptionColor = Display.ColorInactiveCaption;
            fActiveCaptionTextColor = Display.ColorActiveCaptionText;
            fInactiveCaptionTextColor = Display.ColorInactiveCaptionText;
            this.BackColor = Display.ColorActiveForm;
            this.ForeColor = Display.ColorActiveText;
            skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
            skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
            skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
            skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;
            this.ResumeLayout();
        }


        /// <summary>
        /// Aplies active color to borders
        /// </summary>
        protected virtual void ApplyFormColors()
        {
            // The base version only invalidates, and the next OnPaint redraws the frame through
            // DrawFrame with the current fields.
            this.Invalidate();
        }

        /// <summary>
        /// Draws on the frame. Graphics objekt can be >>null!<<
        /// </summary>
        protected virtual void DrawFrame(Graphics graphicsBuffer)
        {
          // Stops before CreateGraphics or any drawing once the form is disposed.
          if (DisposedForm) return;

          // Records whether the Graphics is created here, so that only such a Graphics is disposed
          // at the end. One passed in from PaintEventArgs stays owned by the caller.
          bool bCrGfx = graphicsBuffer == null;
          if (graphicsBuffer == null) graphicsBuffer = this.CreateGraphics();

            // header
            Color darkBrush;
            Color mediumBrush;
            Color lightBrush;
            Color shadowBrush;
            Color ActiveBorder;

            if (this.Activ) ActiveBorder = this.fActiveBorderColor;
            else ActiveBorder = this.fInactiveBorderColor;

            // In 3D style (StyleFlat == 0) the channels are scaled with integer math. For example,
            // border (200,160,80) gives dark and light (175,140,70) and shadow (125,100,50).
            // Color.FromArgb with three values yields full alpha.
            if (Display.CurrentStyle.StyleFlat == 0)
            {
                darkBrush = Color.FromArgb(ActiveBorder.R * 7 / 8, ActiveBorder.G * 7 / 8, ActiveBorder.B * 7 / 8);
                mediumBrush = ActiveBorder;
                lightBrush = Color.FromArgb(ActiveBorder.R * 7 / 8, ActiveBorder.G * 7 / 8, ActiveBorder.B * 7 / 8);
                shadowBrush = Color.FromArgb(ActiveBorder.R * 5 / 8, ActiveBorder.G * 5 / 8, ActiveBorder.B * 5 / 8);
            }
            else
            {
                // Flat style uses one color for all four edges, so the frame is uniform.
                darkBrush = ActiveBorder;
                mediumBrush = ActiveBorder;
                lightBrush = ActiveBorder;
                shadowBrush = ActiveBorder;
            }
            // dark
            borderPen.Width = 1.0F;
            borderPen.Color = darkBrush;
            // Outer ring: top and left edges in dark, bottom and right in shadow. ClientSize minus
            // 1 is the last pixel inside the client area.
            graphicsBuffer.DrawLine(borderPen, 0, 0, this.ClientSize.Width - 1, 0);
            graphicsBuffer.DrawLine(borderPen, 0, 0, 0, this.ClientSize.Height - 1);
            borderPen.Color = shadowBrush;
            graphicsBuffer.DrawLine(borderPen, 1, this.ClientSize.Height - 1, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            graphicsBuffer.DrawLine(borderPen, this.ClientSize.Width - 1, this.ClientSize.Height - 1, this.ClientSize.Width - 1, 1);

            //bright
            if (Display.CurrentStyle.StyleFlat == 0)
            {
                // The inner ring sits one pixel inside and is drawn only in 3D style. A 3D frame
                // is therefore two pixels thick and a flat frame one.
                borderPen.Color = mediumBrush;
                graphicsBuffer.DrawLine(borderPen, 1, 1, this.ClientSize.Width - 2, 1);
                graphicsBuffer.DrawLine(borderPen, 1, 1, 1, this.ClientSize.Height - 2);

                borderPen.Color = lightBrush;
                graphicsBuffer.DrawLine(borderPen, 2, this.ClientSize.Height - 2, this.ClientSize.Width - 2, this.ClientSize.Height - 2);
                graphicsBuffer.DrawLine(borderPen, this.ClientSize.Width - 2, this.ClientSize.Height - 2, this.ClientSize.Width - 2, 2);
            }

          if (bCrGfx) graphicsBuffer.Dispose();
        }

        /// <summary>
        /// Store original sizes
        /// </summary>
        public virtual void StoreOriginalSizes()
        {
            // Each call replaces the previous baseline with the current layout. Later resizes are
            // then scaled from this layout.
            this.oldTop = this.Top;
            this.oldLeft = this.Left;
            this.oldHeight = this.ClientSize.Height;
            this.oldWidth = this.ClientSize.Width;

            // Clearing first keeps repeated calls from adding duplicate entries.
            if (this.ControlOriginals.Count > 0) this.ControlOriginals.Clear();

            bool bFont;

            // Only direct children are recorded. Nested controls move only through their parent's
            // new bounds, and their fonts are not rescaled.
            foreach (Control oControl in this.Controls)
            {
                tControlOriginals rOriginal;

                rOriginal = new tControlOriginals();

                rOriginal.ControlReference = oControl;
                rOriginal.Left = oControl.Left;
                rOriginal.Top = oControl.Top;
                rOriginal.Width = oControl.Width;
                rOriginal.Height = oControl.Height;

                // On CE, the listed types record Fontsize 0, so their font is never rescaled. The
                // test is an exact type match, so subclasses of these types still get font
                // scaling.
                if (Config.GetPlatformCE)
                {
                    if ((oControl.GetType() == typeof(VELRETORPanel)) || (oControl.GetType() == typeof(Panel)) ||
                      (oControl.GetType() == typeof(VScrollBar)) || (oControl.GetType() == typeof(HScrollBar)) ||
                      (oControl.GetType() == typeof(Splitter)) || (oControl.GetType() == typeof(WebBrowser))) bFont = false;
                    else bFont = true;
                }
                else bFont = true;

                // If reading Font throws, Fontsize 0 is recorded, which DoResizeControls treats as
                // "leave the font alone".
                try
                {
                    if (bFont) rOriginal.Fontsize = oControl.Font.Size;
                    else rOriginal.Fontsize = 0f;
                }
                catch
                {
                    rOriginal.Fontsize = 0;
                }
                // tControlOriginals is a struct, so the ArrayList holds boxed copies of it.
                this.ControlOriginals.Add(rOriginal);
            }
        }

        /// <summary>
        /// Resize controls
        /// </summary>
        public virtual void DoResizeControls()
        {
            float dFactX;
            float dFactY;
            float dFactMin;

            // Fonts scale by the smaller axis ratio. For example, a client size going from 200x100
            // to 300x120 gives X 1.5 and Y 1.2, so dFactMin is 1.2 and a 10pt font becomes 12pt.
            dFactX = (float)ClientSize.Width / (float)oldWidth;
            dFactY = (float)ClientSize.Height / (float)oldHeight;
            if (dFactX > dFactY) dFactMin = dFactY;
            else dFactMin = dFactX;

            this.SuspendLayout();

            foreach (tControlOriginals rOriginal in this.ControlOriginals)
            {
                rOriginal.ControlReference.SuspendLayout();
                // Bounds are always computed from the stored originals, not the current bounds, so
                // repeated resizes do not accumulate rounding. The math multiplies before dividing
                // and truncates: Left 50 with oldWidth 200 at a new width of 300 gives 50*300/200
                // = 75.
                rOriginal.ControlReference.Bounds = new Rectangle(
                  rOriginal.Left * this.ClientSize.Width / oldWidth, rOriginal.Top * this.ClientSize.Height / oldHeight,
                  rOriginal.Width * this.ClientSize.Width / oldWidth,
                  rOriginal.Height * this.ClientSize.Height / oldHeight);

                // Entries recorded with Fontsize 0 (excluded CE types, or a failed read) keep
                // their current font.
                if (rOriginal.Fontsize > 0f)
                {
                    try
                    {
                        // A new Font is built from the original size on each resize. If creation
                        // fails, the exception is swallowed and the previous font stays.
                        rOriginal.ControlReference.Font = new
                          Font(rOriginal.ControlReference.Font.Name,
                            rOriginal.Fontsize * dFactMin, rOriginal.ControlReference.Font.Style);
                    }
                    catch { }
                }
                // Each child resumes without forcing layout. The form's own ResumeLayout at the
                // end performs the layout once.
                rOriginal.ControlReference.ResumeLayout(false);
            }

            this.Invalidate();
            this.ResumeLayout();
        }

        /// <summary>
        /// Empty overrides: the base implementations of this method and OriginalFormSize are not
        /// called.
        /// </summary>
        protected override void MaximumFormSize()
        {
        }

        protected override void OriginalFormSize()
        {
        }

        /// <summary>
        /// CheckLocation and LocationExamine act the same way. Both run LocationCheck only when
        /// XPLocationExamine is true.
        /// </summary>
        public override void CheckLocation()
        {
            if (this.XPLocationExamine)
            {
                this.LocationCheck();
            }
        }

        public override void LocationExamine()
        {
            if (this.XPLocationExamine)
            {
                this.LocationCheck();
            }
        }

        protected override void DisposeAll()
        {
            // ControlOriginals is cleared and then set to null.
            if (this.ControlOriginals != null) this.ControlOriginals.Clear();
            this.ControlOriginals = null;

            // Unsubscribes only if OnClosed has not already done so.
            if (bWasCallRemove == false) Display.StyleChanged -= new EventHandler(Display_StyleChanged);

            if (borderPen != null) borderPen.Dispose();
            borderPen = null;

            // Local resources are released before the base cleanup runs.
            base.DisposeAll();
        }

        /// <summary>
		/// OnGotFocus formular
		/// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// OnLostFocus formular
        /// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// OnActivated formular
        /// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnActivated(EventArgs e)
        {
          // While the base is still initializing, both the base activation handling and the frame
          // redraw are skipped.
          if (base.GetInitializeRunning) return;

            this.SuspendLayout();
            base.OnActivated(e);

            // Redraws the frame at once with a freshly created Graphics, so the active border
            // color shows without waiting for a paint.
            this.DrawFrame(null);
            this.ResumeLayout();
        }

        /// <summary>
        /// OnDeactivate formular
        /// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnDeactivate(EventArgs e)
        {
          if (base.GetInitializeRunning) return;

          // A disposed form still passes deactivation to the base but draws nothing.
          if (DisposedForm) 
          {
            base.OnDeactivate(e);
            return;
          }

          this.SuspendLayout();
            base.OnDeactivate(e);

            this.DrawFrame(null);
            this.ResumeLayout();
        }

        /// <summary>
        /// OnClosed formular
        /// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnClosed(EventArgs e)
        {
            // Setting the flag first stops DisposeAll from removing the handler a second time.
            bWasCallRemove = true;
            Display.StyleChanged -= new EventHandler(Display_StyleChanged);

            base.OnClosed(e);
        }

        /// <summary>
        /// OnPaint formular
        /// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            // The frame is drawn after the base paint, so it lies on top of it.
            this.DrawFrame(e.Graphics);
        }

        /// <summary>
        /// OnLoad formular
        /// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The snapshot is taken in OnLoad, after the designer layout. A resize before this
            // point uses whatever old values are set.
            if (ResizeControls == true)
            {
                StoreOriginalSizes();
            }
        }

        /// <summary>
        /// OnResize formular
        /// </summary>
		/// <param name="e">Eventargs</param>
		protected override void OnResize(EventArgs e)
        {
            // Controls are rescaled before base.OnResize runs.
            if (ResizeControls == true)
            {
                DoResizeControls();
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Strukture for original sizes and controls
        /// </summary>
        public struct tControlOriginals
        {
            /// <summary>
            /// The control this entry describes, with its original bounds and font size. A Fontsize
            /// of 0 means its font is not rescaled.
            /// </summary>
            public Control ControlReference;
            public int Left;
            public int Top;
            public int Width;
            public int Height;
            public float Fontsize;
        }
        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Disponiert alle verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on explicit disposal, not when called
            // from the finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

        }
        #endregion
        #endregion
    }
}
