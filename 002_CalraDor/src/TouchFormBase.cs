/*
 * Gives touch-screen forms a shared look and proportional scaling. Frame and caption colors come
 * from the global Display style, and the form reloads them whenever Display.StyleChanged fires,
 * until it unsubscribes in OnClosed or DisposeAll. DrawFrame paints a one- or two-pixel border in
 * the active or inactive color on every paint and after each activation change. When
 * ResizeControls is set, OnLoad records each direct child's bounds and font size, and every later
 * OnResize rescales the children from that baseline. So StoreOriginalSizes must run before
 * DoResizeControls can give meaningful results.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor {
  public class TouchFormBase : VELRETORFormPanel {
    #region Fields

    /// <summary>
    /// Set by OnClosed once it has detached the StyleChanged handler, so DisposeAll does not detach
    /// it a second time.
    /// </summary>
    private bool bWasCallRemove = false;

    /// <summary>
    /// Boxed tControlOriginals entries, one per direct child, filled by StoreOriginalSizes and read
    /// by DoResizeControls; DisposeAll clears it and sets it to null.
    /// </summary>
    protected ArrayList ControlOriginals = new ArrayList();

    /// <summary>
    /// Baseline snapshot of one child; a Fontsize of 0 tells DoResizeControls to leave that child's
    /// font alone.
    /// </summary>
    public struct tControlOriginals {
      public System.Windows.Forms.Control ControlReference;
      public int Left;
      public int Top;
      public int Width;
      public int Height;
      public float Fontsize;
    };

    /// <summary>
    /// Form position and client size at the moment StoreOriginalSizes ran; the width and height are
    /// the denominators of every scale factor.
    /// </summary>
    protected int oldLeft;
    protected int oldTop;
    protected int oldWidth;
    protected int oldHeight;
    /// <summary>
    /// DrawFrame reads the two border colors; the caption colors are only stored and exposed
    /// through the properties below.
    /// </summary>
    protected System.Drawing.Color fActiveBorderColor;
    protected System.Drawing.Color fInactiveBorderColor;
    protected System.Drawing.Color fActiveCaptionColor;
    protected System.Drawing.Color fInactiveCaptionColor;
    protected System.Drawing.Color fActiveCaptionTextColor;
    protected System.Drawing.Color fInactiveCaptionTextColor;

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Do Resize controls
    /// </summary>
    protected bool ResizeControls = true;
    /// <summary>
    /// One pen reused by every DrawFrame call, which resets its width and color each time; it is
    /// disposed in DisposeAll.
    /// </summary>
    protected System.Drawing.Pen borderPen = new Pen( System.Drawing.Color.Silver );

    #endregion



    #region cTor
    /// <summary>
    /// isTouchForm is set before InitializeComponent runs. The handler subscribed at the end keeps
    /// this form attached to Display until OnClosed or DisposeAll removes it.
    /// </summary>
    public TouchFormBase() {
      isTouchForm = true;
      InitializeComponent();
      borderPen.Width = 1;

      this.skeyAllMenu.ButtonBackColor    = Display.ColorMenuBack;
      this.skeyAllMenu.ButtonBorderColor  = Display.ColorMenuBorder;
      this.skeyAllMenu.ButtonForeColor    = Display.ColorMenuFore;
      this.skeyAllMenu.ButtonSelectedColor= Display.ColorMenuSelect;

      this.SetMyFormStyle();
      Display.StyleChanged += new EventHandler(Display_StyleChanged);
    }

    #endregion



    #region Mein Methoden
    /// <summary>
    /// Runs on every Display style change and discards any colors set through SetColors or the
    /// properties.
    /// </summary>
    public void Display_StyleChanged(object sender, System.EventArgs e) {
      this.SetFormStyle();
    }//Display_StyleChanged

    public virtual void SetFormStyle() {
      this.SetMyFormStyle();
      this.Invalidate();
    }//SetFormStyle

    /// <summary>
    /// Layout is suspended so the back and fore colors change together. The values hold only until
    /// the next Display.StyleChanged calls SetMyFormStyle again.
    /// </summary>
    public virtual void SetColors( System.Drawing.Color CaptionText, System.Drawing.Color CaptionBack, System.Drawing.Color Border, 
                                   System.Drawing.Color InactiveCaptionText, System.Drawing.Color InactiveCaptionBack, System.Drawing.Color InactiveBorder,
                                   System.Drawing.Color Text, System.Drawing.Color Back ) {
      this.SuspendLayout();

      this.fActiveBorderColor       = Border;
      this.fInactiveBorderColor     = InactiveBorder;
      this.fActiveCaptionColor      = CaptionBack;
      this.fInactiveCaptionColor    = InactiveCaptionBack;
      this.fActiveCaptionTextColor  = CaptionText;
      this.fInactiveCaptionTextColor= InactiveCaptionText;

      this.BackColor  = Back;
      this.ForeColor  = Text;
      this.ApplyFormColors();

      this.ResumeLayout();
    }//SetColors

    /// <summary>
    /// Each color setter repaints through ApplyFormColors only when the value actually changes, so
    /// assigning the same color costs nothing.
    /// </summary>
    public virtual System.Drawing.Color ActiveBorderColor {
      get { return fActiveBorderColor; }
      set { if (fActiveBorderColor != value) { fActiveBorderColor = value; ApplyFormColors(); } }
    }//ActiveBorderColor

    public virtual System.Drawing.Color InactiveBorderColor {
      get { return fInactiveBorderColor; }
      set { if (fInactiveBorderColor != value) { fInactiveBorderColor = value; ApplyFormColors(); } }
    }//InactiveBorderColor

    public virtual System.Drawing.Color ActiveCaptionColor {
      get { return fActiveCaptionColor; }
      set { if (fActiveCaptionColor != value) { fActiveCaptionColor = value; ApplyFormColors(); } }
    }//ActiveCaptionColor

    public virtual System.Drawing.Color InactiveCaptionColor {
      get { return fInactiveCaptionColor; }
      set { if (fInactiveCaptionColor != value) { fInactiveCaptionColor = value; ApplyFormColors(); } }
    }//InactiveCaptionColor

    public virtual System.Drawing.Color ActiveCaptionTextColor {
      get { return fActiveCaptionTextColor; }
      set { if (fActiveCaptionTextColor != value) { fActiveCaptionTextColor = value; ApplyFormColors(); } }
    }//ActiveCaptionTextColor

    public virtual System.Drawing.Color InactiveCaptionTextColor {
      get { return fInactiveCaptionTextColor; }
      set { if (fInactiveCaptionTextColor != value) { fInactiveCaptionTextColor = value; ApplyFormColors(); } }
    }//InactiveCaptionTextColor


    /// <summary>
    /// Close dieses Formular nun echt.
    /// </summary>
    public void CloseItReally() {
      // The flag is set before Close so it is already in place while the close runs.
      this.CloseReally = true;
      this.Close();
    }//CloseItReally

    public override void ShowWindow() {
      // The position is recorded before the base shows the window. The form is then activated, and
      // the LocationCheck hook runs last so overrides see the shown, active form.
      this.pLocation = this.Location;
      base.ShowWindow();

      this.Activate();

      this.LocationCheck();
    }//ShowWindow

    /// <summary>
    /// Empty hook for derived forms; ShowWindow always calls it, and CheckLocation and
    /// LocationExamine call it when XPLocationExamine is true.
    /// </summary>
    public virtual void LocationCheck() {}

    /// <summary>
    /// Aus den Display Farben die entscheidenden Farben für das Formular übernehmen.
    /// </summary>
    private void SetMyFormStyle() {
      // Copies the Display palette into the fields and the menu button colors; unlike SetFormStyle
      // it does not invalidate.
      this.SuspendLayout();

      this.fActiveBorderColor     = Display.ColorActiveFormBorder;
      this.fInactiveBorderColor   = Display.ColorInactiveBorder;
      this.fActiveCaptionColor    = Display.ColorActiveCaption;
      this.fInactiveCaptionColor  = Display.ColorInactiveCaption;
      this.fActiveCaptionTextColor= Display.ColorActiveCaptionText;
      this.fInactiveCaptionTextColor= Display.ColorInactiveCaptionText;

      this.BackColor  = Display.ColorActiveForm;
      this.ForeColor  = Display.ColorActiveText;

      this.skeyAllMenu.ButtonBackColor    = Display.ColorMenuBack;
      this.skeyAllMenu.ButtonBorderColor  = Display.ColorMenuBorder;
      this.skeyAllMenu.ButtonForeColor    = Display.ColorMenuFore;
      this.skeyAllMenu.ButtonSelectedColor= Display.ColorMenuSelect;

      this.ResumeLayout();
    }//SetMyFormStyle

    /// <summary>
    /// Formular nach Farbänderung neu zeichnen.
    /// </summary>
    protected virtual void ApplyFormColors() {
      // Only requests a repaint; the frame picks up the new colors in the next OnPaint.
      this.Invalidate();
    }//ApplyFormColors

    /// <summary>
    /// 3-dimensionalen Rahmen zeichnen.
    /// </summary>
    protected virtual void DrawFrame( Graphics graphicsBuffer ) {
      // With a null argument the method creates its own Graphics and disposes it at the end; a
      // buffer passed in, such as the one from OnPaint, is left to its owner.
      if ( this.DisposedForm )
        return;

      bool GraphicsCreated = (graphicsBuffer == null);
      if ( graphicsBuffer == null )
        graphicsBuffer = this.CreateGraphics();

      System.Drawing.Color FstShadowColor;
      System.Drawing.Color SndShadowColor;
      System.Drawing.Color TrdShadowColor;
      System.Drawing.Color HighlightColor;

      System.Drawing.Color Color;
      if (this.Activ)
        Color = this.fActiveBorderColor;
      else
        Color = this.fInactiveBorderColor;

      // In non-flat style the shades derive from the base color by integer math: for (200,160,80),
      // 7/8 gives (175,140,70) for both shadows and 5/8 gives (125,100,50) for the highlight. In
      // flat style all four equal the base color.
      if (Display.CurrentStyle.StyleFlat == 0) {
        FstShadowColor  = System.Drawing.Color.FromArgb(Color.R * 7 / 8, Color.G * 7 / 8, Color.B * 7 / 8);
        SndShadowColor  = Color;
        TrdShadowColor  = System.Drawing.Color.FromArgb(Color.R * 7 / 8, Color.G * 7 / 8, Color.B * 7 / 8);
        HighlightColor  = System.Drawing.Color.FromArgb(Color.R * 5 / 8, Color.G * 5 / 8, Color.B * 5 / 8);
      }//if
      else {
        FstShadowColor  = Color;
        SndShadowColor  = Color;
        TrdShadowColor  = Color;
        HighlightColor  = Color;
      }//else

      borderPen.Width = 1;

      // The outer ring puts the shadow on the top and left edges and the highlight on the bottom
      // and right; the -1 keeps the lines inside the client area.
      borderPen.Color = FstShadowColor;
      graphicsBuffer.DrawLine( borderPen,
                               0,
                               0,
                               this.ClientSize.Width - 1,
                               0 );
      graphicsBuffer.DrawLine( borderPen,
                               0,
                               0,
                               0,
                               this.ClientSize.Height - 1 );

      borderPen.Color = HighlightColor;
      graphicsBuffer.DrawLine( borderPen,
                               1,
                               this.ClientSize.Height - 1,
                               this.ClientSize.Width - 1,
                               this.ClientSize.Height - 1 );
      graphicsBuffer.DrawLine( borderPen,
                               this.ClientSize.Width - 1,
                               this.ClientSize.Height - 1,
                               this.ClientSize.Width - 1,
                               1 );

      // The inner ring is one pixel further in and drawn only in non-flat style, so a flat frame
      // is one pixel wide.
      if (Display.CurrentStyle.StyleFlat == 0) {
        borderPen.Color = SndShadowColor;
        graphicsBuffer.DrawLine( borderPen,
                                 1,
                                 1,
                                 this.ClientSize.Width - 2,
                                 1 );
        graphicsBuffer.DrawLine( borderPen,
                                 1,
                                 1,
                                 1,
                                 this.ClientSize.Height - 2 );

        borderPen.Color = TrdShadowColor;
        graphicsBuffer.DrawLine( borderPen,
                                 2,
                                 this.ClientSize.Height - 2,
                                 this.ClientSize.Width - 2,
                                 this.ClientSize.Height - 2 );
        graphicsBuffer.DrawLine( borderPen,
                                 this.ClientSize.Width - 2,
                                 this.ClientSize.Height - 2,
                                 this.ClientSize.Width - 2,
                                 2 );
      }//if

      if ( GraphicsCreated )
        graphicsBuffer.Dispose();
    }//DrawFrame

    /// <summary>
    /// Alle Controls mit Ihren akt. Werten speichern.
    /// </summary>
    public virtual void StoreOriginalSizes() {
      // Only ClientSize is used as the scaling reference; Top and Left are recorded but
      // DoResizeControls does not read them.
      this.oldTop = this.Top;
      this.oldLeft = this.Left;
      this.oldHeight = this.ClientSize.Height;
      this.oldWidth = this.ClientSize.Width;

      // The list is rebuilt on each call, so calling it again makes the current layout the new 1:1
      // reference.
      if ( ControlOriginals.Count > 0)
        ControlOriginals.Clear();

      bool getSize = true;

      tControlOriginals Controls;
      // Only direct children are recorded. Nested controls move with their parent but are not
      // scaled themselves.
      foreach(System.Windows.Forms.Control childControl in this.Controls) {
        Controls = new tControlOriginals();
        Controls.ControlReference = childControl;

        Controls.Left   = childControl.Left;
        Controls.Top    = childControl.Top;
        Controls.Width  = childControl.Width;
        Controls.Height = childControl.Height;

        // When Config.GetPlatformCE is true, controls of exactly these types get no font scaling.
        // The comparison is by exact type, so subclasses of Panel and the others still have their
        // font read.
        if (Config.GetPlatformCE) {
          if ( (childControl.GetType() == typeof(TelmeDor.VELRETORPanel)) ||
               (childControl.GetType() == typeof(System.Windows.Forms.Panel)) ||
               (childControl.GetType() == typeof(System.Windows.Forms.VScrollBar)) ||
               (childControl.GetType() == typeof(System.Windows.Forms.HScrollBar)) ||
               (childControl.GetType() == typeof(System.Windows.Forms.Splitter)) ||
               (childControl.GetType() == typeof(System.Windows.Forms.WebBrowser)) )
            getSize = false;
          else
            getSize = true;
        }//if
        else {
          getSize = true;
        }//else

        // If reading the font throws, the child is stored with Fontsize 0 and so keeps its font
        // during resizing.
        try {
          if (getSize) {
            Controls.Fontsize = childControl.Font.Size;
          }//if
          else
            Controls.Fontsize = 0;
        }//try
        catch {
          Controls.Fontsize = 0;
        }//catch

        ControlOriginals.Add(Controls);
      }//foreach
    }//StoreOriginalSizes

    /// <summary>
    /// Alle Controls neu in der Größe berechnen.
    /// </summary>
    public virtual void DoResizeControls() {
      if (Config.EnabledDebugger) Config.Debug.Write("DoResizeControls: "+this.ToString());

      float d1 = 0;
      float d2 = 0;
      float d3 = 0;
      // The font factor is the smaller of the two axis ratios, so text fits both ways. For a
      // baseline of 638x455 resized to 319x455: d1 = 0.5 and d2 = 1, so d3 = 0.5.
      d1 = (float)this.ClientSize.Width / (float)this.oldWidth;
      d2 = (float)this.ClientSize.Height / (float)this.oldHeight;
      if (d1 > d2)
        d3 = d2;
      else
        d3 = d1;

      this.SuspendLayout();

      foreach (tControlOriginals Control in this.ControlOriginals) {
        Control.ControlReference.SuspendLayout();
        // Each edge scales on its own axis in integer arithmetic, multiplying before dividing.
        // Going from width 638 to 1276, Left 100 becomes 100*1276/638 = 200 and Width 200 becomes
        // 400, while a height at 455 stays unchanged.
        Control.ControlReference.Bounds = new Rectangle( Control.Left   * this.ClientSize.Width / this.oldWidth,
                                                         Control.Top    * this.ClientSize.Height / this.oldHeight,
                                                         Control.Width  * this.ClientSize.Width / this.oldWidth,
                                                         Control.Height * this.ClientSize.Height / this.oldHeight);

        // Font size is the stored size times d3 with a floor of 1. For example 10 * 0.5 = 5, but
        // 1.5 * 0.5 = 0.75 becomes 1. Any failure creating the font leaves the old font in place.
        if (Control.Fontsize > 0) {
          try {
            if ((Control.Fontsize * d3) > 1)
              Control.ControlReference.Font = new System.Drawing.Font(Control.ControlReference.Font.Name, Control.Fontsize * d3, Control.ControlReference.Font.Style);
            else
              Control.ControlReference.Font = new System.Drawing.Font(Control.ControlReference.Font.Name, 1, Control.ControlReference.Font.Style);
          }//try
          catch {}
        }//if
        // ResumeLayout(false) skips a layout pass per child; the form's own ResumeLayout
        // afterwards does a single pass.
        Control.ControlReference.ResumeLayout(false);
      }//foreach

      this.Invalidate();
      this.ResumeLayout();
    }//DoResizeControls
    #endregion



    #region Überschriebene Methoden
    /// <summary>
    /// Overridden with an empty body, so the base behavior does not run for touch forms; the same
    /// applies to OriginalFormSize below.
    /// </summary>
    protected override void MaximumFormSize() {
    }//MaximumFormSize

    protected override void OriginalFormSize() {
    }//OriginalFormSize

    /// <summary>
    /// This and LocationExamine both forward to the LocationCheck hook, but only while
    /// XPLocationExamine is true.
    /// </summary>
    public override void CheckLocation() {
      if (this.XPLocationExamine) {
        this.LocationCheck();
      }//if
    }//CheckLocation

    public override void LocationExamine() {
      if (this.XPLocationExamine) {
        this.LocationCheck();
      }//if
    }//LocationExamine

    protected override void DisposeAll() {
      if (Config.EnabledDebugger) Config.Debug.Write("DisposeAll: "+this.ToString());

      if (ControlOriginals != null)
        ControlOriginals.Clear();
      ControlOriginals = null;

      // Detaches from Display only if OnClosed has not already done it, so a form disposed without
      // being closed is also released.
      if (!bWasCallRemove)
        Display.StyleChanged -= new EventHandler(Display_StyleChanged);

      if (borderPen != null)
        borderPen.Dispose();
      borderPen = null;

      base.DisposeAll();
    }//DisposeAll

    protected override void OnGotFocus(EventArgs e) {
      base.OnGotFocus(e);
    }//OnGotFocus

    protected override void OnLostFocus(EventArgs e) {
      base.OnLostFocus(e);
    }//OnLostFocus

    /// <summary>
    /// Changes are ignored while GetInitializeRunning is true. Otherwise the frame is redrawn at
    /// once with its own Graphics, so the active border color shows without waiting for a paint.
    /// Errors are reported through EventSetMsgFromCSharpFire with an "OnActive: " prefix instead of
    /// being thrown.
    /// </summary>
    protected override void OnActivated(EventArgs e) {
      try {
        if (this.GetInitializeRunning)
          return;
        this.SuspendLayout();
        base.OnActivated(e);
        this.DrawFrame(null);
        this.ResumeLayout();
      }//try
      catch (Exception ex) {
        string ErrEx = TelmeDor.Config.GetMemoryException(ex);
        TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(13, 
                                                       9,
                                                       902,
                                                       "OnActive: "+ErrEx);
      }//catch
    }//OnActivated

    protected override void OnDeactivate(EventArgs e) {
      try {
        if (this.GetInitializeRunning)
          return;

        // A disposed form still gets the base deactivation but is not drawn on.
        if (DisposedForm) {
          base.OnDeactivate(e);
          return;
        }//if

        this.SuspendLayout();
        base.OnDeactivate(e);
        this.DrawFrame(null);
        this.ResumeLayout();

      }//try
      catch (Exception ex) {
        string ErrEx = TelmeDor.Config.GetMemoryException(ex);
        TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(13, 
                                                       9,
                                                       902,
                                                       "OnDeactive: "+ErrEx);
      }//catch
    }//OnDeactivate

    protected override void OnClosed(EventArgs e) {
      // The flag is set before unsubscribing so a later DisposeAll skips the removal.
      this.bWasCallRemove = true;
      Display.StyleChanged -= new EventHandler(Display_StyleChanged);
      base.OnClosed(e);
    }//OnClosed

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);

      // The frame is drawn after the base paint so it lies over the background.
      this.DrawFrame(e.Graphics);
    }//OnPaint

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);

      // The baseline is captured after the base load, so the layout the form has at load time
      // becomes the 1:1 reference.
      if (this.ResizeControls) {
        this.StoreOriginalSizes();
      }//if
    }//OnLoad

    protected override void OnResize(EventArgs e) {
      // Children are rescaled before base.OnResize raises the Resize event, so subscribers see the
      // new layout.
      if (this.ResizeControls) {
        this.DoResizeControls();
      }//if
      base.OnResize(e);
    }//OnResize

    protected override void Dispose(bool disposing) {
      // Releases designer components, then lets the base class dispose the rest.
      if (disposing && (components != null)) {
        components.Dispose();
      }//if
      base.Dispose(disposing);
    }//Dispose
    #endregion



    #region Vom Designer generierter Code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.SuspendLayout();

      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size( 638, 455 );
      this.ControlBox = false;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TouchFormBase";
      this.Text = "TouchFormBase";

      this.ResumeLayout(false);
    }//InitializeComponent
    #endregion
  }
}
