/*
 * Draws a hand wheel control: a frame image, plus a smaller wheel image painted on a circle of
 * radius r around the frame's centre at angle alfa. Mouse drags, and touch input that
 * MultiTouchMove turns into mouse calls, rotate alfa. Each move raises EventWheelValueChange with
 * the step in hundredths of a turn, and releasing sends 0. ClickStartReise, then TickReise called
 * repeatedly, then ClickStop, give accelerating stepping driven from outside. With DoubleBuffered,
 * OnPaint draws everything; otherwise InvalidateAll caches the frame in bitmapBuffer and OnPaint
 * copies it and draws the wheel on top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Resources;

namespace TelmeDor
{
    /// <summary>
    /// a mozgatható kézi kerék
    /// </summary>

    public class HandWheel : TouchEventControl
    {
        /// <summary>
        /// The int argument is the reported step: hundredths of a turn while dragging, 0 on
        /// release, or the raise passed to SetIncrease.
        /// </summary>
        public delegate void EventWheelValueChangeDelegate(object sender, int neuvalue);
        private bool bCaptureFocus = true;
        /// <summary>
        /// Current step size of the repeated stepping; TickReise grows its magnitude and
        /// ClickStartReise resets it to 0.
        /// </summary>
        private int incr; // keresztkáros folyamatos tekergetéskor ennyit forog
        private bool bDownPoz; // igaz, ha a jobb alsó sarkát nyomjuk
        private bool bDownNeg; // igaz, ha a bal alsó sarkát nyomjuk
        private bool bDown; // igaz, ha kézikerékként megfogtuk
        /// <summary>
        /// Cap on the magnitude of incr in TickReise; it is checked before adding, so the last step
        /// can go past it.
        /// </summary>
        private short limitVal = 120; //(60000 /8/4)/5 az irányjel ok miatt el lehet térni
        /// <summary>
        /// Arguments of the last mouse down, kept so OnDoubleClick can tell which half of the
        /// control was clicked.
        /// </summary>
        private System.Windows.Forms.MouseEventArgs esave;
        /// <summary>
        /// Ticks TickReise lets pass before it starts stepping; ClickStartReise sets it to 10.
        /// </summary>
        private int incrwait = 5;
        private System.Drawing.Image imagefull; // keret és külső fogantyú
        private System.Drawing.Image imagewheel; // kézi kerék
        private int x; // (saját koordináta) a kézikerék bal felső sarkának x koordinátája
        private int y; // (saját koordináta) a kézikerék bal felső sarkának y koordinátája
        private int xw; // (wheel koordináta) a kézikerék bal felső sarkának x koordinátája
        private int yw; // (wheel koordináta) a kézikerék bal felső sarkának y koordinátája
        /// <summary>
        /// Scale from image pixels to control pixels, taken from the smaller side of the control.
        /// </summary>
        private float ratio; // a képernyő méreléhez viszonyitva
        /// <summary>
        /// Size used for the last scale calculation; OnResize rescales ratio by new size over old
        /// size.
        /// </summary>
        private int oldwith = 1; // eredeti szélesség
        private int oldheigt = 1; // eredeti magasság
        /// <summary>
        /// Radius of the circle the wheel image's top-left corner moves on: a quarter of the scaled
        /// frame height.
        /// </summary>
        private float r;
        /// <summary>
        /// Displayed wheel angle in radians; it keeps accumulating and is never wrapped.
        /// </summary>
        private double alfa; //Pí szöget forgatta el a kézikeréhez képest
        /// <summary>
        /// Value of alfa when the current drag started; a drag moves alfa relative to it.
        /// </summary>
        private double beta; //Pí szöget forgatta el a kézikeréhez képest
        /// <summary>
        /// Relative drag angle last reported; OnMouseUp resets it to 0.
        /// </summary>
        private double angle; //Pí szöget forgatta el a kézikereket
        /// <summary>
        /// Pointer angle at mouse down, in the range [0, 2π).
        /// </summary>
        private double startangle;
        /// <summary>
        /// alfa at the previous mouse move, used to spot a jump of more than π.
        /// </summary>
        private double lastalfa;
        /// <summary>
        /// Off-screen copy of the frame, used only when DoubleBuffered is false.
        /// </summary>
        private System.Drawing.Bitmap bitmapBuffer;
        private System.Drawing.Graphics graphicsBuffer;
        private System.Drawing.StringFormat sf = new StringFormat();
        /// <summary>
        /// When true, clicks toggle bInactiv instead of grabbing the wheel, and an inactive control
        /// is drawn as a red cross.
        /// </summary>
        private bool bInactivVis = false; // a control tudja, hogy inaktiv
        private bool bInactiv = false; // ha igaz, akkor a controlt nem lehet használni
        private System.ComponentModel.IContainer components;
        public HandWheel()
        {
            // When double-buffered, only a 1×1 placeholder buffer is made, because OnPaint draws
            // straight to the screen.
            this.DoubleBuffered = Config.DoubleBuffered;
            if (bitmapBuffer != null)
                bitmapBuffer.Dispose();
            if (graphicsBuffer != null)
                graphicsBuffer.Dispose();
            if (this.DoubleBuffered)
                bitmapBuffer = new Bitmap(1, 1);
            else
                bitmapBuffer = new Bitmap(this.Width, this.Height);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            InitializeComponent();
            if (VELRETORColors.bStyleFlat)
            {
                imagefull = ResourceBitmap.wheel_white;
                imagewheel = ResourceBitmap.wheel_led;
                // The top-left pixel of each image is its transparent color key; the frame is
                // keyed only when that pixel is fully opaque, while the wheel image is always
                // keyed.
                imageAttr.ClearColorKey();
                Color transparent = ResourceBitmap.wheel_white.GetPixel(0, 0);
                if (transparent.A == 255)
                {
                    imageAttr.SetColorKey(transparent, transparent);
                 }
                transparent = ResourceBitmap.wheel_led.GetPixel(0, 0);
                imageAttr2.SetColorKey(transparent, transparent);
            }
            else
            {
                imagefull = ResourceBitmap.wheel;
                imagewheel = ResourceBitmap.wheelarm;
                imageAttr.ClearColorKey();
                Color transparent = ResourceBitmap.wheel.GetPixel(0, 0);
                if (transparent.A == 255)
                {
                    imageAttr.SetColorKey(transparent, transparent);
                }
                transparent = ResourceBitmap.wheelarm.GetPixel(0, 0);
                imageAttr2.SetColorKey(transparent, transparent);
            }

            // Both branches divide by the frame image width; e.g. control 200×100 with a
            // 400-pixel-wide image gives ratio 100/400 = 0.25.
            if (this.Width < this.Height)
                ratio = (float)this.Width / (float)imagefull.Width;
            else
                ratio = (float)this.Height / (float)imagefull.Width;
            oldwith = this.Width;
            oldheigt = this.Height;
            this.sf.Alignment = System.Drawing.StringAlignment.Center;
            this.sf.LineAlignment = System.Drawing.StringAlignment.Center;
            // Offset, in image pixels, that centres the wheel image inside the frame image; it is
            // multiplied by ratio when painting.
            xw = imagefull.Width / 2 - imagewheel.Width / 2;
            yw = imagefull.Height / 2 - imagewheel.Height / 2;
            // Centres the scaled frame; e.g. width 200 with a scaled frame 400×0.25 = 100 wide
            // gives x = (200−100)/2 = 50.
            x = Convert.ToInt32((this.Width - imagefull.Width * ratio) / 2);
            y = Convert.ToInt32((this.Height - imagefull.Height * ratio) / 2);
            r = imagefull.Height * ratio / 4;
        }
		/// <summary>
		/// imageAttr carries the frame's color key and imageAttr2 the wheel's.
		/// </summary>
		private ImageAttributes imageAttr = new ImageAttributes();
	    private ImageAttributes imageAttr2 = new ImageAttributes();
        public bool CaptureFocus
        {
            get { return this.bCaptureFocus; }
            set { this.bCaptureFocus = value; }
        }
        /// <summary>
        /// Rebuilds the images and buffer that OnHandleDestroyed released, so a control whose
        /// handle is recreated can paint again.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            if (imagefull == null)
            {
                imagefull = VELRETORColors.bStyleFlat ? ResourceBitmap.wheel_white : ResourceBitmap.wheel;
                imagewheel = VELRETORColors.bStyleFlat ? ResourceBitmap.wheel_led : ResourceBitmap.wheelarm;
            }
            if (graphicsBuffer == null)
            {
                bitmapBuffer = this.DoubleBuffered ? new Bitmap(1, 1) : new Bitmap(this.Width, this.Height);
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                InvalidateAll();
            }
            base.OnHandleCreated(e);
        }
        /// <summary>
        /// Drops the buffers, the images and the saved mouse event; OnHandleCreated restores the
        /// images and buffer.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (graphicsBuffer != null)
                graphicsBuffer.Dispose();
            graphicsBuffer = null;
            if (bitmapBuffer != null)
                bitmapBuffer.Dispose();
            bitmapBuffer = null;
            imagefull = null;
            imagewheel = null;
            esave = null;
            if (sf != null) sf.Dispose();
            sf.Dispose();
            base.OnHandleDestroyed(e);
        }
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The frame is drawn over the background, so the cached buffer has to be redrawn.
                base.BackColor = value;
                InvalidateAll();
            }
        }
        /// <summary>
        /// Reloads the image set for the current VELRETORColors style and recomputes scale and
        /// offsets; only back and fore are used from the arguments.
        /// </summary>
        public void SetColors(Color back, Color fore, Color border, Color buttback)
        {
            base.BackColor = back;
            this.ForeColor = fore;
            try
            {
            
            if (VELRETORColors.bStyleFlat)
            {
                imagefull = ResourceBitmap.wheel_white;
                imagewheel = ResourceBitmap.wheel_led;
                imageAttr.ClearColorKey();
                Color transparent = ResourceBitmap.wheel_white.GetPixel(0, 0);
                if (transparent.A == 255)
                {
                    imageAttr.SetColorKey(transparent, transparent);
                }
                transparent = ResourceBitmap.wheel_led.GetPixel(0, 0);
                imageAttr2.SetColorKey(transparent, transparent);
            }
            else
            {
                imagefull = ResourceBitmap.wheel;
                imagewheel = ResourceBitmap.wheelarm;
                imageAttr.ClearColorKey();
                Color transparent = ResourceBitmap.wheel.GetPixel(0, 0);
                if (transparent.A == 255)
                {
                    imageAttr.SetColorKey(transparent, transparent);
                }
                transparent = ResourceBitmap.wheelarm.GetPixel(0, 0);
                imageAttr2.SetColorKey(transparent, transparent);
            }
            // Here ratio is calculated from scratch, not scaled from the old size as OnResize
            // does.
            if (this.Width < this.Height)
                ratio = (float)this.Width / (float)imagefull.Width;
            else
                ratio = (float)this.Height / (float)imagefull.Width;
            xw = imagefull.Width / 2 - imagewheel.Width / 2;
            yw = imagefull.Height / 2 - imagewheel.Height / 2;
            x = Convert.ToInt32((this.Width - imagefull.Width * ratio) / 2);
            y = Convert.ToInt32((this.Height - imagefull.Height * ratio) / 2);
            r = imagefull.Height * ratio / 4;
            }
            catch (Exception e)
            {
                // Errors are reported through VELRETOREventClass rather than thrown, and the
                // repaint below still runs.
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "HandWheel error: " + e.Message);
            }
            
            InvalidateAll();
        }
        /// <summary>
        /// a buffert frissiti és annak rajzolását írja elő
        /// </summary>
        private void InvalidateAll()
        {
            // A null buffer means the handle was destroyed, so there is nothing to draw into.
            if (graphicsBuffer == null) return;
            if (this.DoubleBuffered)
            {
                Invalidate();
                return;
            }
            // The inactive look is a white area with a red cross from corner to corner.
            if (bInactivVis && bInactiv)
            {
                graphicsBuffer.Clear(Color.White);
                graphicsBuffer.DrawLine(Config.PenRed, 0, 0, this.Width, this.Height);
                graphicsBuffer.DrawLine(Config.PenRed, 0, this.Height, this.Width, 0);
            }
            else
            {
                // Only the frame is cached; the wheel is drawn on every paint because alfa changes
                // on each move.
                graphicsBuffer.Clear(this.BackColor);
                graphicsBuffer.DrawImage(imagefull, 
                    new Rectangle(x, y, Convert.ToInt32(imagefull.Width * ratio), Convert.ToInt32(imagefull.Height * ratio)), 0, 0, imagefull.Width, imagefull.Height,
                    GraphicsUnit.Pixel, imageAttr);
            }
            this.Invalidate();
        }
        protected override void OnResize(EventArgs e)
        {
            // ratio is still 0 until the constructor has calculated it, so resizes before that are
            // skipped.
            if (ratio != 0)
            {
                if (!DoubleBuffered)
                {
                    if (bitmapBuffer != null) bitmapBuffer.Dispose();
                    if (graphicsBuffer != null) graphicsBuffer.Dispose();

                    bitmapBuffer = new Bitmap(this.Width, this.Height);
                    graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                }
                // Scales proportionally; e.g. 100×200 resized to 150×200 with ratio 0.25 gives
                // 150/100×0.25 = 0.375.
                if (this.Width < this.Height)
                    ratio = (float)this.Width / (float)oldwith * ratio;
                else
                    ratio = (float)this.Height / (float)oldheigt * ratio;
                oldwith = this.Width;
                oldheigt = this.Height;
                x = Convert.ToInt32((this.Width - imagefull.Width * ratio) / 2);
                y = Convert.ToInt32((this.Height - imagefull.Height * ratio) / 2);
                r = imagefull.Height * ratio / 4;
                InvalidateAll();
            }
            base.OnResize(e);
        }
        private double ddif;
        /// <summary>
        /// The wheel's top-left corner is the frame origin plus the scaled centring offset plus
        /// (r·cos alfa, r·sin alfa); since screen y points down, a growing alfa moves the wheel
        /// clockwise.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (DoubleBuffered)
            {
                if (bInactivVis && bInactiv)
                {
                    e.Graphics.Clear(Color.White);
                    e.Graphics.DrawLine(Config.PenRed, 0, 0, this.Width, this.Height);
                    e.Graphics.DrawLine(Config.PenRed, 0, this.Height, this.Width, 0);
                }
                else
                {
                    e.Graphics.DrawImage(imagefull,
                    new Rectangle(x, y, Convert.ToInt32(imagefull.Width * ratio), Convert.ToInt32(imagefull.Height * ratio)),
                    0, 0, imagefull.Width, imagefull.Height,
                    GraphicsUnit.Pixel, imageAttr);
                    e.Graphics.DrawImage(imagewheel,
                    new Rectangle(Convert.ToInt32(x + xw * ratio + r * Math.Cos(alfa)), Convert.ToInt32(y +yw * ratio + r * Math.Sin(alfa)), Convert.ToInt32(imagewheel.Width * ratio), Convert.ToInt32(imagewheel.Height * ratio)),
                    0, 0, imagewheel.Width, imagewheel.Height,
                    GraphicsUnit.Pixel, imageAttr2);
                }
            }
            else
            {
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
                // The wheel is left out while the inactive cross is shown.
                if (!bInactivVis || !bInactiv)
                {
                    e.Graphics.DrawImage(imagewheel,
                    new Rectangle(Convert.ToInt32(x + xw * ratio + r * Math.Cos(alfa)), Convert.ToInt32(y + yw * ratio + r * Math.Sin(alfa)), Convert.ToInt32(imagewheel.Width * ratio), Convert.ToInt32(imagewheel.Height * ratio)),
                    0, 0, imagewheel.Width, imagewheel.Height,
                    GraphicsUnit.Pixel, imageAttr2);
                }
            }

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Without double buffering the copied buffer covers the whole control, so no
            // background is painted.
            if (this.DoubleBuffered)
                base.OnPaintBackground(e);
        }
        protected override void OnGotFocus(EventArgs e)
        {
            // Focus handling reaches the base class only when CaptureFocus is set.
            if (bCaptureFocus) 
                base.OnGotFocus(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // In inactive-visible mode every click toggles the inactive state and nothing is
            // dragged.
            if (bInactivVis)
            {
                bInactiv = !bInactiv;
                InvalidateAll();
            }
            else
            {
                esave = e;
                // Squared distance from the control's centre; the wheel is grabbed only within a
                // third of the width from the centre.
                double lo = ((e.X - this.Width / 2) * (e.X - this.Width / 2) + (e.Y - this.Height / 2) * (e.Y - this.Height / 2));
                if (lo > 0) lo = Math.Sqrt(lo);
                if (lo < this.Width / 3)
                {
                    bDown = true;
                    // This local variable hides the field angle, so the field keeps the 0 set by
                    // OnMouseUp.
                    double angle = Math.PI / 2;
                    if (e.X - this.Width / 2 != 0)
                    {
                        // Atan plus quadrant corrections give the pointer angle in [0, 2π):
                        // straight right 0, below π/2, left π, above 3π/2.
                        angle = Math.Atan((double)(e.Y - this.Height / 2) / (double)(e.X - this.Width / 2));
                    }
                    if (e.X - this.Width / 2 < 0)
                    {
                        angle += Math.PI;
                    }
                    if (e.X - this.Width / 2 == 0 && e.Y - this.Height / 2 < 0)
                    {
                        angle += Math.PI;
                    }
                    if (angle < 0) angle = angle + 2 * Math.PI;
                    startangle = angle;
                    // Saving alfa makes the drag relative: the wheel turns by how far the pointer
                    // turns, without jumping to it.
                    beta = alfa;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (bDown)
            {
                double angle2 = Math.PI / 2;
                if (e.X - this.Width / 2 != 0)
                {
                    angle2 = Math.Atan((double)(e.Y - this.Height / 2) / (double)(e.X - this.Width / 2));
                }
                if (e.X - this.Width / 2 < 0)
                {
                    angle2 += Math.PI;
                }
                if (e.X - this.Width / 2 == 0 && e.Y - this.Height / 2 < 0)
                {
                    angle2 += Math.PI;
                }
                if (angle2 < 0) angle2 = angle2 + 2 * Math.PI;
                // Turns the pointer angle into rotation since mouse down, using the same quadrant
                // rules as OnMouseDown.
                angle2 -= startangle;
                if (alfa - beta != angle2)
                {
                    alfa = angle2 + beta;
                    angle2 = alfa - beta;
                    // If alfa jumped by more than π since the last move, π is added to the
                    // reported relative angle.
                    if (Math.Abs(alfa - lastalfa) > Math.PI) angle2 = angle2 + Math.PI;
                    lastalfa = alfa;

                    // Change since the last report in hundredths of a turn; e.g. 0.1 rad gives
                    // 100×0.1/2π ≈ 1.59, sent as 2. Changes of 3 or more are not sent, but angle
                    // is still updated.
                    ddif = 100.0 * (angle2 - angle) / (2 * Math.PI);
                    if (ddif < 3 && ddif > -3 && _wv != null)
                        _wv(this, Convert.ToInt32(100.0 * (angle2 - angle) / (2 * Math.PI)));
                    angle = angle2;
                    this.Invalidate();
                }
            }
            base.OnMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Sends 0 to mark the end of the drag; alfa stays, so the wheel stays where it was let
            // go.
            if (bDown)
            {
                bDown = false;
                if (_wv != null)
                    _wv(this, 0);
                angle = 0;
                this.Invalidate();
            }
            base.OnMouseUp(e);
        }
        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
        }
        protected override void OnTouchMove(TouchEventArgs e)
        {
            base.OnTouchMove(e);
        }

        int touchsaveX;
        int touchsaveY;
        /// <summary>
        /// Turns touch input into mouse calls: type 0 starts, 255 ends, any other value moves.
        /// </summary>
        public override void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
            {
                if (type == 0)
                {
                    // Adds up Left/Top of this control and of each parent and subtracts them from
                    // the start point to get control-local coordinates.
                    Control cur = this;
                    int left = 0, top = 0;
                    while (cur != null)
                    {
                        left += cur.Left;
                        top += cur.Top;
                        cur = cur.Parent;
                    }
                    touchsaveX = movex - left;
                    touchsaveY = movey - top;
                    this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1,touchsaveX,touchsaveY,0));
                }
                else if (type == 255)
                {
                    // For end and move, movex/movey are added onto the saved point as offsets.
                    touchsaveX += movex;
                    touchsaveY += movey;
                    this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, touchsaveX, touchsaveY, 0));
                }
                else
                {
                    touchsaveX += movex;
                    touchsaveY += movey;
                    this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1,touchsaveX,touchsaveY,0));
                }
            }
            base.MultiTouchMove( control,  type,  movex,  movey);
        }

        //---------------------------------------------------------------
        protected override void OnDoubleClick(EventArgs e)
        {
            if (esave != null)
            {
                int ii = 1;
                if (esave.X < this.Width / 2)
                {
                    ii = -1;
                }
                alfa += ii * Math.PI / 180 * 3.6;
                if (this._wv != null)
                    _wv(this, ii);
                this.Invalidate();
            }
            base.OnDoubleClick(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            InvalidateAll();
            this.Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// az egyszeri előre vagy hátra kattintást kezeli
        /// </summary>
        /// <param name="wayNeg">true ha hátraballt kattintottak</param>
        public void ClickStartReise(bool wayNeg)
        {
            incrwait = 10;
            bDownNeg = false;
            bDownPoz = false;
            if (wayNeg)
            {
                incr = -1;
                bDownNeg = true;
            }
            else
            {
                incr = 1;
                bDownPoz = true;
            }
            SetIncrease(incr, true);
            incr = 0;
        }
        /// <summary>
        /// a kattintás leoldódásával austal hívandó
        /// </summary>
        public void ClickStop()
        {
            if (bDownPoz || bDownNeg)
            {
                bDownPoz = false;
                bDownNeg = false;
                this.Invalidate();
            }
        }
        /// <summary>
        /// gyorsíja az előre hátra mozgatást
        /// </summary>
        public void TickReise()
        {
            if (bDownNeg || bDownPoz)
            {
                if (this.incrwait > 0) { this.incrwait--; }
                else
                {
                    if (bDownNeg && this.incr > -limitVal)
                    {
                        if(this.incr > -10)
                            this.incr=this.incr-1;
                        else
                            this.incr=this.incr-4;
                    }
                    if (bDownPoz && this.incr < limitVal)
                    {
                        if(this.incr < 10)
                            this.incr++;
                        else
                            this.incr=this.incr+4;
                    }
                    SetIncrease(this.incr, true);
                }
            }
        }
        /// <summary>
        /// a megadott  increment léptetést hajt végre.minden esetben küld event-et (a jelenlegi eljárás alapján a megadott és a jelenlegi különbségével megegyező event-et küld)
        /// </summary>
        /// <param name="raise">a léptetés mérete</param>
        /// <param name="send">ha igaz küld event-et</param>
        public void SetIncrease(int raise, bool send)
        {
            if (raise != 0)
            {
                int ii = 1;
                if (raise < 0)
                {
                    ii = -1;
                }
                double d= Math.Abs(raise);
                if(d > 20)
                    d=20;
                alfa += ii * Math.PI / 180 * 3.6 * d;
                if (send && _wv != null)
                    _wv(this, raise);
                this.Invalidate();
            }
        }
        /// <summary>
        /// az esemény, ami lefut, ha a kézikerék értéke megváltozott
        /// </summary>
        private EventWheelValueChangeDelegate _wv;
        ///<summary>a fokozat halasztott megváltozásának eseménye</summary>
        public event EventWheelValueChangeDelegate EventWheelValueChange
        {
            add { this._wv += value; }
            remove { this._wv -= value; }
        }
        ///<summary>
        /// meg mutassa-e magát inaktivként
        ///</summary>
        public bool InactivVisible
        {
            get
            {
                return bInactivVis;
            }
            set
            {
                 if (bInactivVis != value)
                {
                    bInactivVis = value;
                    if (!value)
                        this.Enabled = !bInactiv;
                    else
                        this.Enabled = true;
                    InvalidateAll();
                }
            }
        }
        ///<summary>
        /// inaktiv állapot
        ///</summary>
        public bool Inactiv
        {
            get
            {
                return bInactiv;
            }
            set
            {
                 // The look changes only in inactive-visible mode, so only then is a repaint
                 // needed.
                 if (bInactiv != value)
                {
                    bInactiv = value;
                    if (bInactivVis)
                        InvalidateAll();
                }
            }
        }
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The designer container is set up and scaling is set to follow DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion
    }
}
