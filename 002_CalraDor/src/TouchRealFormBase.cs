/*
 * Draws a themed border around the form's client area and scales its direct child controls when
 * the form is resized. The border colors are copied from Display and copied again whenever Display
 * raises StyleChanged. On load, each child's bounds and font size are recorded together with the
 * form's client size. Each later resize multiplies those recorded values by the ratio of new to
 * old client size. The frame is redrawn on paint, on activation and on deactivation, using the
 * active or inactive color according to Activ. The StyleChanged handler is removed in OnClosed, or
 * in DisposeAll if OnClosed never ran.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;


namespace CalraDor
{
	/// <summary>
	/// Base class for touch forms with a themed frame and resizable controls.
	/// </summary>
	public class TouchRealFormBase : VELRETORForm
	{
		/// <summary>
		/// Set once OnClosed has removed the StyleChanged handler, so DisposeAll does not remove it
		/// a second time.
		/// </summary>
		private bool bWasCallRemove = false;
		protected int oldLeft;
		protected int oldTop;
		/// <summary>
		/// oldWidth and oldHeight are client size, not form size, and are the divisors of every
		/// ratio in DoResizeControls. Until StoreOriginalSizes runs they are 0, so the float ratios
		/// become infinite, but ControlOriginals is then empty and no integer division runs.
		/// </summary>
		protected int oldWidth;
		protected int oldHeight;
		/// <summary>
		/// One boxed tControlOriginals per direct child, in Controls order; StoreOriginalSizes
		/// clears and rebuilds it.
		/// </summary>
		protected ArrayList ControlOriginals = new ArrayList();
		/// <summary>
		/// When false, OnLoad records nothing and OnResize does no scaling.
		/// </summary>
		protected bool ResizeControls = true;

		/// <summary>
		/// Current theme colors. SetMyFormStyle fills them from Display; SetColors or the color
		/// properties overwrite them.
		/// </summary>
		protected Color	fActiveBorderColor;
		protected Color	fInactiveBorderColor;
		protected Color	fActiveCaptionColor;
		protected Color	fInactiveCaptionColor;
		protected Color	fActiveCaptionTextColor;
		protected Color	fInactiveCaptionTextColor;
		/// <summary>
		/// One pen is reused for every frame line; DrawFrame sets its width and color before each
		/// line it draws.
		/// </summary>
		protected Pen borderPen = new Pen(Color.Silver);
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Snapshot of one child taken at load. A Fontsize of 0 means DoResizeControls leaves that
		/// child's font alone.
		/// </summary>
		public struct tControlOriginals 
		{
			public Control ControlReference;
			public int Left;
			public int Top;
			public int Width;
			public int Height;
			public float Fontsize;
		}

		public TouchRealFormBase() 
		{
			isTouchForm=true;

			InitializeComponent();

			borderPen.Width = 1.0f;
			
			// SetMyFormStyle below assigns the same four menu colors again.
			skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
			skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
			skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
			skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;
			

			SetMyFormStyle();
			// The handler is removed in OnClosed, or in DisposeAll if OnClosed never ran.
			Display.StyleChanged+=new EventHandler(this.Display_StyleChanged);
		}
        public void Display_StyleChanged(object sender, EventArgs e)
        {
            SetFormStyle();
        }

		/// <summary>
		/// Runs on every StyleChanged. It reloads all colors from Display and then requests a
		/// repaint.
		/// </summary>
		public virtual void SetFormStyle()
		{
			SetMyFormStyle();
			this.Invalidate();
		}
        /// <summary>
        /// Takes colors from the arguments instead of Display. Unless SetFormStyle is overridden,
        /// the next StyleChanged replaces them with Display's values.
        /// </summary>
        public virtual void SetColors(Color CaptionText,Color CaptionBack,Color Border,
									   Color InactiveCaptionText,Color InactiveCaptionBack,Color InactiveBorder,
									   Color Text,Color Back) 
		{
			SuspendLayout();
			
			fActiveBorderColor = Border;
			fInactiveBorderColor	= InactiveBorder;
			fActiveCaptionColor = CaptionBack;
			fInactiveCaptionColor = InactiveCaptionBack;
			fActiveCaptionTextColor = CaptionText;
			fInactiveCaptionTextColor = InactiveCaptionText;
			this.BackColor = Back;
			this.ForeColor = Text;
			ApplyFormColors(); 

			ResumeLayout();
		}
		/// <summary>
		/// This property and the five below repaint through ApplyFormColors only when the value
		/// actually changes.
		/// </summary>
		public virtual Color ActiveBorderColor 
		{
			get { return fActiveBorderColor; }
			set {
				if (fActiveBorderColor != value) {
					fActiveBorderColor = value;
					ApplyFormColors();
				}
			}
		}
		public virtual Color InactiveBorderColor 
		{
			get { return fInactiveBorderColor; }
			set {
				if (fInactiveBorderColor != value) {
					fInactiveBorderColor = value;
					ApplyFormColors();
				}
			}
		}
		public virtual Color ActiveCaptionColor 
		{
			get { return fActiveCaptionColor; }
			set {
				if (fActiveCaptionColor != value) {
					fActiveCaptionColor = value;
					ApplyFormColors();
				}
			}
		}
		public virtual Color InactiveCaptionColor 
		{
			get { return fInactiveCaptionColor; }
			set {
				if (fInactiveCaptionColor != value) {
					fInactiveCaptionColor = value;
					ApplyFormColors();
				}
			}
		}
		public virtual Color ActiveCaptionTextColor 
		{
			get { return fActiveCaptionTextColor; }
			set {
				if (fActiveCaptionTextColor != value) {
					fActiveCaptionTextColor = value;
					ApplyFormColors();
				}
			}
		}
		public virtual Color InactiveCaptionTextColor 
		{
			get { return fInactiveCaptionTextColor; }
			set {
				if (fInactiveCaptionTextColor != value) {
					fInactiveCaptionTextColor = value;
					ApplyFormColors();
				}
			}
		}
		
		/// <summary>
		/// close the form
		/// </summary>
		public void CloseItReally()
		{
			// CloseReally is set before Close, so the inherited close handling already sees it
			// set.
			CloseReally=true;
			this.Close();
		}
        /// <summary>
        /// Show a form
        /// </summary>
		public override void ShowWindow()
		{
			// The location is stored in pLocation before showing. Activation is skipped when
			// EnableNoActiv is set.
			pLocation = this.Location;
			base.Show();
			if (!EnableNoActiv) this.Activate();
			LocationCheck();
		}
        /// <summary>
        /// Show a form above the owner 
        /// </summary>
        /// <param name="owner"></param>
		public void ShowWindow(IWin32Window owner)
		{
			pLocation = this.Location;
			base.Show(owner);
			if (!EnableNoActiv) this.Activate();
			LocationCheck();
		}
		/// <summary>
		/// the virtual method for check the location of the form
		/// </summary>
        public virtual void LocationCheck()
		{}
		//==========================================================================
		#region privat methods	
		
		private void SetMyFormStyle()
		{
			// Does not invalidate the form itself; SetFormStyle adds the repaint.
			SuspendLayout();
	
			fActiveBorderColor = Display.ColorActiveFormBorder;
			fInactiveBorderColor = Display.ColorInactiveBorder;
			fActiveCaptionColor = Display.ColorActiveCaption;
			fInactiveCaptionColor = Display.ColorInactiveCaption;
			fActiveCaptionTextColor = Display.ColorActiveCaptionText;
			fInactiveCaptionTextColor = Display.ColorInactiveCaptionText;

			this.BackColor = Display.ColorActiveForm;
			this.ForeColor=Display.ColorActiveText;

			skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
			skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
			skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
			skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;


			ResumeLayout();
		}
		
		protected virtual void ApplyFormColors()
		{
			// Only requests a repaint; the new colors appear when OnPaint calls DrawFrame.
			this.Invalidate();
		}
		protected virtual void DrawFrame(Graphics graphicsBuffer)
		//--------------------
		{
			// With a null graphicsBuffer, DrawFrame creates and later disposes its own Graphics,
			// as in OnActivated and OnDeactivate. In the non-flat style, a border of (160,160,160)
			// gives dark and lightdark (140,140,140) and light (100,100,100).
			if (DisposedForm) return;

			bool bWasNull=(graphicsBuffer==null);
			if (graphicsBuffer==null) graphicsBuffer = CreateGraphics();
			Color dark,darklight,lightdark,light;
			Color currentborder;
			if (Activ) currentborder=fActiveBorderColor;
			else currentborder=fInactiveBorderColor;

			// Integer channel math: 7/8 of each channel for the shaded edges and 5/8 for light.
			if (Display.CurrentStyle.StyleFlat==0)
			{
				// Get the colors.
				dark = Color.FromArgb(currentborder.R*7/8,currentborder.G*7/8,currentborder.B*7/8);
				darklight = currentborder;
				lightdark = Color.FromArgb(currentborder.R*7/8,currentborder.G*7/8,currentborder.B*7/8);
				light = Color.FromArgb(currentborder.R*5/8,currentborder.G*5/8,currentborder.B*5/8);
			}
			else
			{
				dark=currentborder;
				darklight=currentborder; 
				lightdark=currentborder; 
				light=currentborder;		
			}


			// Draw some lines.
			borderPen.Width = 1.0f;
			// Outer ring: top and left edges in dark, bottom and right edges in light.
			borderPen.Color = dark;
			graphicsBuffer.DrawLine(borderPen, 0, 0, ClientSize.Width - 1, 0);
			graphicsBuffer.DrawLine(borderPen, 0, 0, 0, ClientSize.Height - 1);
			borderPen.Color = light;
			graphicsBuffer.DrawLine(borderPen, 1, ClientSize.Height - 1, ClientSize.Width - 1, ClientSize.Height - 1);
			graphicsBuffer.DrawLine(borderPen, ClientSize.Width - 1, ClientSize.Height - 1, ClientSize.Width - 1, 1);

			// Only the non-flat style adds a second ring inset by one pixel.
			if (Display.CurrentStyle.StyleFlat==0)
			{
				borderPen.Color = darklight;
				graphicsBuffer.DrawLine(borderPen, 1, 1, ClientSize.Width - 2, 1);
				graphicsBuffer.DrawLine(borderPen, 1, 1, 1, ClientSize.Height - 2);
				borderPen.Color = lightdark;
				graphicsBuffer.DrawLine(borderPen, 2, ClientSize.Height - 2, ClientSize.Width - 2, ClientSize.Height - 2);
				graphicsBuffer.DrawLine(borderPen, ClientSize.Width - 2, ClientSize.Height - 2, ClientSize.Width - 2, 2);
			}

			// Disposes only a Graphics created here, never the one passed in from PaintEventArgs.
			if (bWasNull) graphicsBuffer.Dispose();
		}
		#endregion
		//===========================================================================
		#region public methods
		public virtual void StoreOriginalSizes()
		//-------------------------
		{
			// Records only direct children of this.Controls; nested controls keep their own
			// layout.
			oldTop = this.Top;
			oldLeft = this.Left;
			oldHeight=this.ClientSize.Height;
			oldWidth=this.ClientSize.Width;
			if (ControlOriginals.Count>0) ControlOriginals.Clear();
			bool newfont;
			foreach (Control one in this.Controls)
			{
				tControlOriginals newOriginal;
				newOriginal = new tControlOriginals();
				newOriginal.ControlReference = one;
				newOriginal.Left = one.Left;
				newOriginal.Top = one.Top;
				newOriginal.Width = one.Width;
				newOriginal.Height = one.Height;

				if (Config.GetPlatformCE) 
				{
					// On CE, exact instances of these types get Fontsize 0 and so are never
					// re-fonted. Because the test uses exact type equality, subclasses of these
					// types still get font scaling.
					if (one.GetType() == typeof(VELRETORPanel) ||
						one.GetType() == typeof(System.Windows.Forms.Panel) ||
						one.GetType() == typeof(VScrollBar) ||
						one.GetType() == typeof(HScrollBar) ||
						one.GetType() == typeof(Splitter) ||
						one.GetType() == typeof(WebBrowser))
					{
						newfont = false;
					}
					else 
					{
						newfont = true;
					}
				}
				else 
				{
					newfont = true;
				}
				
				// Any exception while reading the font records 0, which turns off font scaling for
				// that child.
				try
				{
					if (newfont) newOriginal.Fontsize = one.Font.Size; 
					else newOriginal.Fontsize = 0.0f;
				}
				catch
				{
					newOriginal.Fontsize = 0.0f;
				}

				ControlOriginals.Add(newOriginal);
			}

		} 
		public virtual void DoResizeControls()
		//------------------------------
		{
			float ratiox = 0;
			float ratioy = 0;
			float ratioall = 0;

			// Example: client size goes from 400x300 to 800x450, so ratiox is 2 and ratioy is 1.5.
			// A child at (10,20,100,30) becomes (20,30,200,45), and a 10pt font becomes 15pt.
			ratiox = (float)this.ClientSize.Width / (float)oldWidth;
			ratioy = (float)this.ClientSize.Height / (float)oldHeight;


			// Fonts use the smaller of the two ratios so that text fits in both directions.
			if (ratiox > ratioy) ratioall = ratioy;
			else ratioall = ratiox;


			this.SuspendLayout();
			foreach (tControlOriginals actControl in ControlOriginals)
			{
				actControl.ControlReference.SuspendLayout();
				// Integer math multiplies before dividing, so each result is truncated only once.
				actControl.ControlReference.Bounds = new Rectangle(actControl.Left * this.ClientSize.Width / oldWidth, actControl.Top * this.ClientSize.Height / oldHeight, actControl.Width * this.ClientSize.Width / oldWidth, actControl.Height * this.ClientSize.Height / oldHeight);
				if (actControl.Fontsize > 0f)
				{
					try 
					{
						// Font sizes are floored at 1pt. A failure to create the font is ignored
						// and leaves the current font in place.
						if ((actControl.Fontsize * ratioall) > 1f) 
							actControl.ControlReference.Font = new Font (actControl.ControlReference.Font.Name, actControl.Fontsize * ratioall, actControl.ControlReference.Font.Style);
						else
							actControl.ControlReference.Font = new Font (actControl.ControlReference.Font.Name, 1f, actControl.ControlReference.Font.Style);
					}
					catch
					{}
				}
				// Children resume without layout; the form's own ResumeLayout at the end does the
				// layout pass.
				actControl.ControlReference.ResumeLayout(false);
			}
			this.Invalidate();
			this.ResumeLayout();
		} 
		/// <summary>
		/// MaximumFormSize and OriginalFormSize are left empty, so the base's maximize and restore
		/// sizing does nothing here.
		/// </summary>
		protected override void MaximumFormSize()
		{}

		protected override void OriginalFormSize()
		{}

		#endregion

		#region wrap for virtuals
		//==============================================================================
		public override void CheckLocation()
		{
			// Both location hooks run LocationCheck only when XPLocationExamine is set.
			if (XPLocationExamine) LocationCheck();
		}
		public override void LocationExamine()
		{
			if (XPLocationExamine) LocationCheck();
		}
        #endregion
		protected override void DisposeAll()
		{
			// Setting ControlOriginals to null is what OnDeactivate checks to skip drawing after
			// teardown. The pen is disposed and nulled here.
			if (ControlOriginals!=null) ControlOriginals.Clear();
			ControlOriginals=null;
			if (!bWasCallRemove)
			{
				Display.StyleChanged-=new EventHandler(this.Display_StyleChanged);
			}

			if (borderPen != null)
				borderPen.Dispose();
			borderPen = null;
            
			base.DisposeAll();
		}
        #region Overrides
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
		}
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
		}
		protected override void OnActivated(EventArgs e)
		//----------------------------------
		{
			// While GetInitializeRunning is set, activation is ignored entirely, including
			// base.OnActivated.
			if (GetInitializeRunning) return;
			base.OnActivated (e);

			SuspendLayout ();
			// Draws with its own Graphics right away, so the border switches to the active color
			// without waiting for a paint.
			DrawFrame(null);
			ResumeLayout ();
		}
		protected override void OnDeactivate(EventArgs e)
		{  
			if (GetInitializeRunning) return;
			// After disposal or DisposeAll, only the base handler runs, so DrawFrame, which uses
			// borderPen, is not reached.
			if (DisposedForm) 
			{
				base.OnDeactivate (e);
				return;
			}
			if (ControlOriginals==null)
			{
				base.OnDeactivate (e);
				return;
			}
			base.OnDeactivate (e);

			SuspendLayout ();
			DrawFrame(null);
			ResumeLayout ();
		}

		protected override void OnClosed(EventArgs e)
		//----------------------------
		{
            // The flag is set first so that DisposeAll skips its own removal.
            bWasCallRemove = true;
            Display.StyleChanged -= new EventHandler(this.Display_StyleChanged);
			base.OnClosed (e);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		//------------------------
		{
			base.OnPaint (e);
			// The frame is drawn after the base paint, so it sits on top.
			DrawFrame(e.Graphics); 
		}



		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Sizes are captured after base.OnLoad, so they reflect the layout at load time.
			if (ResizeControls) StoreOriginalSizes();
		}

		protected override void OnResize(EventArgs e)
		{
			// Children are scaled before base.OnResize raises Resize, so handlers already see the
			// new bounds.
			if (ResizeControls) DoResizeControls();
			base.OnResize (e);
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SuspendLayout();
			// 
			// TouchFormBaseP
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "TouchFormBaseP";
			this.Text = "TouchFormBaseP";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
