/*
 * A Windows Forms label control that paints its own text, an optional row of icons, an inline
 * image and one of several border styles. When DoubleBuffered is on, it paints straight onto the
 * paint surface; otherwise it paints into an off-screen bitmap that OnPaint copies. Most
 * appearance setters call InvalidateAll, which redraws in a fixed order (DrawIcons, DrawText, then
 * a frame method) and then requests a repaint. Text wider than the control can scroll: DrawText
 * computes shiftMax on the first paint after a change, a 20 ms timer steps shiftx from 0 down to
 * -shiftMax with pauses at both ends, and mouse drags or MultiTouchMove calls move shiftx directly
 * and report through EventMoveGesture. Drawing resources are built in the constructor,
 * OnHandleCreated and OnResize, and released in OnHandleDestroyed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.ComponentModel;

namespace TelmeDor
{
    /// <summary>
    /// Control subclass with no child controls except an optional vertical scroll bar; every
    /// visible pixel comes from DrawIcons, DrawText and the frame methods below.
    /// </summary>
    public class VELRETORLabel : Control
    {
        /// <summary>
        /// Static, so it applies to every instance at once; when false, DrawIcons draws no bitmaps
        /// and instead replaces the Text with the texts of the visible icons.
        /// </summary>
        public static bool ShowIcon = true;



        /// <summary>
        /// In single-line mode each carriage return and line feed is replaced by this character, so
        /// a line break shows as a visible glyph on the one drawn line.
        /// </summary>
        private const char charZnaks = '□';
        /// <summary>
        /// Set whenever the text or marquee mode changes; DrawText clears it while handling the
        /// first line of its next pass and uses that pass to recompute shiftMax and start the
        /// timer.
        /// </summary>
        private bool bTextFirstPainting = true;
        /// <summary>
        /// Pixels kept free at the right edge when computing shiftMax; with Width 100, border
        /// offset 2 and this set to 10, a 150-pixel line gives shiftMax 150 - (100 - 2 - 10) = 62.
        /// </summary>
        public int MarqueeRightOffset = 0;
        /// <summary>
        /// bspeed is set by a type 2 gesture step and cleared by type 0; bTextMarqueeStop makes
        /// timer ticks do nothing while a press or gesture is in progress.
        /// </summary>
        private bool bspeed = false, bTextMarquee = false, bTextMarqueeStop = false;
        private Timer timMarquee = null;
        /// <summary>
        /// Position where the mouse press started; drag offsets are measured from it.
        /// </summary>
        private Point pointClick = new Point(0, 0);
        /// <summary>
        /// Last mouse position seen during a drag, used to tell the direction of each move.
        /// </summary>
        private Point pointAct = new Point(0, 0);
        /// <summary>
        /// True from a marquee press until release, so OnMouseMove and OnMouseUp only act on drags
        /// that began on this control.
        /// </summary>
        private bool clickLeft = false;
        /// <summary>
        /// Starts true at each press and turns false for good once any move goes left or does not
        /// move right.
        /// </summary>
        private bool bmouseoneway = false;
        /// <summary>
        /// DateTime ticks at the moment of the press.
        /// </summary>
        private long clicktime = 0;
        /// <summary>
        /// shiftx is the horizontal text offset, kept between -shiftMax and 0 by the timer and
        /// release code; shiftMax is how many pixels the text overflows; shiftDelay counts ticks
        /// spent paused at either end.
        /// </summary>
        private int shiftx = 0, shiftMax = 0, shiftDelay = 0;
        /// <summary>
        /// Movement summed over one MultiTouchMove gesture, reset by a type 0 call and reported on
        /// type 255.
        /// </summary>
        private int allx = 0, ally = 0;
        /// <summary>
        /// Cached length of the current text; drags and gestures do not move the text when it is 0.
        /// </summary>
        private int lengthText = 0;
        /// <summary>
        /// Source size taken from the first icon bitmap once; every icon is read using this size.
        /// </summary>
        private Size sizeIcons = new Size(0, 0);
        /// <summary>
        /// Target rectangle rebuilt for each icon drawn.
        /// </summary>
        private Rectangle destRect = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Turning this on creates the timer but does not start it; DrawText enables it once it
        /// finds the text overflowing. Turning it off stops and disposes the timer.
        /// </summary>
        public bool TextMarquee
        {
            get { return bTextMarquee; }
            set
            {
                if (bTextMarquee != value)
                {
                    bTextMarquee = value;
                    if (value)
                    {
                        timMarquee = new System.Windows.Forms.Timer();
                        timMarquee.Interval = 20;
                        timMarquee.Tick += new EventHandler(TimMarquee_Tick);
                        // Forces DrawText to recompute shiftMax, since it only does so for text
                        // marquee mode on the first painting.
                        bTextFirstPainting = true;
                        InvalidateAll();
                    }
                    else
                    {
                        if (timMarquee != null)
                        {
                            timMarquee.Enabled = false;
                            // Removing a newly created delegate works because delegate equality
                            // compares target and method.
                            timMarquee.Tick -= new System.EventHandler(TimMarquee_Tick);
                            timMarquee.Dispose();
                            timMarquee = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Visibility bits for the icons: when bit x is set, TextIconList[x] is drawn or its text
        /// used.
        /// </summary>
        private CMath.IntBits drawBits;
        /// <summary>
        /// Filled by the caller; cleared and set to null when the handle is destroyed, so it must
        /// be assigned again after handle recreation.
        /// </summary>
        public List<TextIconStruct> TextIconList = null;
        /// <summary>
        /// Colour key for icon bitmaps, taken from the first icon's top-left pixel.
        /// </summary>
        private ImageAttributes imageAttr = new ImageAttributes();
        /// <summary>
        /// Colour key for TextImage, created lazily by its setter.
        /// </summary>
        private ImageAttributes imageAttr2;
        /// <summary>
        /// Number of icon slots across the control's width; the centring loop only looks at this
        /// many entries.
        /// </summary>
        private byte IconsProRow = 4;
        /// <summary>
        /// Horizontal correction for non-CE platforms: font size 12 gives Convert.ToInt32(-3.0) =
        /// -3 and size 9 gives -2.25 rounded to -2; left-aligned text moves left by it and
        /// right-aligned text moves right by it.
        /// </summary>
        private int offsCorr = 0;
        /// <summary>
        /// True while the control has a window handle.
        /// </summary>
        private bool bCreate = false;
        private bool bScrollEnable = false;
        private VScrollBar vscrollBar = null;
        /// <summary>
        /// Width of the vertical scroll bar placed at the right edge.
        /// </summary>
        private readonly int scrollsize = Config.SizeScroll;
        /// <summary>
        /// Height of the measured "..." string, used as the fixed row height when scrolling is on.
        /// </summary>
        private int lineHeight = 0;
        /// <summary>
        /// Off-screen surface; in double-buffered mode it is only 1x1 and serves MeasureString, in
        /// the other mode it matches the control size and holds the finished image.
        /// </summary>
        private Bitmap bitmapBuffer = null;
        private Graphics graphicsBuffer = null;
        private bool multiLine = false;
        /// <summary>
        /// Last size handled by OnResize, so resize events without a real size change do not
        /// rebuild the buffer.
        /// </summary>
        private int oldWidth = 0, oldHeight = 0;

        public VELRETORLabel()
            : base()
        {

            // Must be set before the buffer is created, because the buffer's size depends on the
            // mode.
            DoubleBuffered = Config.DoubleBuffered;
            if (this.Height < 6) this.Height = 6;
            if (this.Width < 6) this.Width = 6;
            // A 1x1 bitmap is enough for measuring; the 10x10 one is a placeholder that OnResize
            // replaces with a full-size bitmap when the size changes.
            if (this.DoubleBuffered)
                bitmapBuffer = new Bitmap(1, 1);
            else
                bitmapBuffer = new Bitmap(10, 10);

            graphicsBuffer = Graphics.FromImage(bitmapBuffer);

            InitializeComponent();

            // On CE no correction is applied; elsewhere it is a quarter of the font size, negated
            // and rounded.
            if (Config.GetPlatformCE)
                offsCorr = 0;
            else
                offsCorr = Convert.ToInt32(-0.25f * base.Font.Size);
            // The width of "..." is reserved whenever DrawText trims a line, and its height serves
            // as the scroll row height.
            SizeF sizef = graphicsBuffer.MeasureString("...", this.Font);
            trimWidthPoint = (Int32)sizef.Width;
            lineHeight = (int)sizef.Height;
            this.BorderColor = System.Drawing.SystemColors.ControlDarkDark;

        }

        /// <summary>
        /// Each tick advances the marquee by one pixel. With a 20 ms interval, 1000 / 20 = 50, so
        /// it waits 51 ticks (about one second) at 0, moves one pixel left per tick until
        /// -shiftMax, waits 51 ticks there, and jumps back to 0.
        /// </summary>
        private void TimMarquee_Tick(object sender, EventArgs e)
        {
            // Paused while the user presses or drags, so the timer does not fight the pointer.
            if (bTextMarqueeStop)
                return;
            int oldxShift = shiftx;
            // A drag to the right can leave shiftx positive; the marquee always restarts from 0.
            if (shiftx > 0)
                shiftx = 0;
            // Text that fits stops the timer, though this tick still runs to the end.
            if (shiftMax < 1)
                timMarquee.Enabled = false;
            if (shiftx == -shiftMax)
            {
                shiftDelay++;
                // Pause at the far end is over, so the text snaps back to its start.
                if (shiftDelay > 1000 / timMarquee.Interval)
                {
                    shiftx = 0;
                    shiftDelay = 0;
                }
            }
            else if (shiftx == 0)
            {
                shiftDelay++;
                // Pause at the start is over; leaving 0 sends later ticks into the else branch,
                // which resets shiftDelay.
                if (shiftDelay > 1000 / timMarquee.Interval)
                    shiftx--;
            }
            else
            {
                shiftx--;
                shiftDelay = 0;
            }
            // Keeps an overshoot from a drag within the scroll range.
            if (Math.Abs(shiftx) > shiftMax)
                shiftx = -shiftMax;
            // Repaints only when the offset moved, so pause ticks cause no drawing.
            if (oldxShift != shiftx)
                InvalidateAll();
        }

        /// <summary>
        /// Replaces the visibility bits and redraws only when their integer value differs.
        /// </summary>
        public void VisibleIcons(CMath.IntBits visibleBits)
        {
            if (visibleBits.IntNumber != drawBits.IntNumber)
            {
                drawBits = visibleBits;
                InvalidateAll();
            }
        }


        public CMath.IntBits GetVisibleIcons
        {
            get { return drawBits; }
        }



        private bool visibleAllText = true;

        /// <summary>
        /// Follows AutoEllipsis: true only when it is None, in which case lines are never trimmed
        /// and marquee and inline image are possible.
        /// </summary>
        public bool VisibleAllText
        {
            get { return visibleAllText; }
            set { return; }
        }

        /// <summary>
        /// When on and the lines need more height than the client area, DrawText adds a scroll bar
        /// and stacks lines at fixed lineHeight spacing from the top.
        /// </summary>
        public bool ScrollEnable
        {
            get { return bScrollEnable; }
            set
            {
                if (bScrollEnable != value)
                {
                    bScrollEnable = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// When on, Text is split into lines at each line feed; when off, line breaks are drawn as
        /// charZnaks on one line.
        /// </summary>
        public bool MultiLine
        {
            get { return multiLine; }
            set
            {
                if (multiLine != value)
                {
                    multiLine = value;
                    InvalidateAll();
                }
            }
        }


        /// <summary>
        /// Assigning null or a different string resets the marquee: offset and overflow go to 0,
        /// the timer stops, and the next DrawText recomputes everything.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {

                if ((value == null || Text.Length != value.Length) || Text != value)
                {
                    base.Text = value;
                    shiftMax = 0;
                    if (value != null)
                        lengthText = value.Length; else lengthText = 0;
                    bTextFirstPainting = true;
                    if (timMarquee != null) timMarquee.Enabled = false;
                    shiftx = 0;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Gesture input: type 0 starts a gesture (pausing the marquee when text overflows,
        /// clearing sums, no move); type 2 marks a fast gesture; type 255 ends it, returning text
        /// to the start and raising EventMoveGesture. Other types only add movement. For example,
        /// shiftx -10 with movex -5 becomes -15.
        /// </summary>
        public void MultiTouchMove(Control control, byte type, Int32 movex, Int32 movey)
        {
            shiftDelay = 0;
            if (shiftMax > 0 && type == 0)
            {
                bTextMarqueeStop = true;
                clickLeft = true;
            }
            // A byte below 1 is only 0, the gesture start.
            if (
            type < 1)
            {
                allx = 0;
                ally = 0;
                bspeed = false;
                return;
            }
            if (type == 2)
            {
                bspeed = true;
            }
            allx += movex;
            ally += movey;
            if (bTextMarquee && lengthText > 0)
            {
                int oldShiftx = shiftx;
                // The offset is not clamped here; it can leave the range until the timer or a
                // release clamps it.
                shiftx += movex;
                if (type == 255)
                {
                    shiftx = 0;
                    bTextMarqueeStop = false;
                    clickLeft = false;
                }
                if (oldShiftx != shiftx)
                    InvalidateAll();
            }

            // Reports the fast flag and the movement summed since the last type 0 call.
            if (bTextMarquee && type == 255)
                if (this._r != null)
                    _r(this, bspeed, allx, ally);
        }

        /// <summary>
        /// Redraw needed because DrawText paints disabled text in GrayText.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            InvalidateAll();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Rebuilds the pen, brush, buffer and timer that OnHandleDestroyed released, so a
        /// recreated handle paints as before.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate = true;
            if (fBorderPen == null)
                fBorderPen = new Pen(fBorderColor);
            if (fTextBrush == null)
                fTextBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.GrayText);
            if (bitmapBuffer == null)
            {
                // Non-double-buffered mode needs a bitmap as large as the control, since that
                // bitmap is what OnPaint copies.
                bitmapBuffer = DoubleBuffered ? new Bitmap(1, 1) : new Bitmap(Width, Height);
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            }
            if (bTextMarquee && timMarquee == null)
            {
                timMarquee = new System.Windows.Forms.Timer();
                timMarquee.Interval = 20;
                timMarquee.Tick += new EventHandler(TimMarquee_Tick);
                // The recreated timer starts disabled; forcing first painting lets DrawText decide
                // whether to enable it.
                bTextFirstPainting = true;
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Drawing resources are released together with the handle and are created again in
        /// OnHandleCreated.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (bCreate)
                bCreate = false;
            if (bitmapBuffer != null) { bitmapBuffer.Dispose(); bitmapBuffer = null; }
            if (graphicsBuffer != null) { graphicsBuffer.Dispose(); graphicsBuffer = null; }
            if (this.fBorderPen != null)
                fBorderPen.Dispose();
            fBorderPen = null;
            if (this.vscrollBar != null)
                vscrollBar.Dispose();
            vscrollBar = null;
            if (this.fTextBrush != null)
                fTextBrush.Dispose();
            fTextBrush = null;
            // The icon list and inline image are dropped, not kept for the next handle.
            if (TextIconList != null)
                TextIconList.Clear();
            TextIconList = null;
            imText = null;
            if (timMarquee != null)
            {
                timMarquee.Enabled = false;
                timMarquee.Tick -= new System.EventHandler(TimMarquee_Tick);
                timMarquee.Dispose();
                timMarquee = null;
            }
            base.OnHandleDestroyed(e);
        }


        /// <summary>
        /// In buffered-bitmap mode the copied bitmap, already cleared to BackColor in
        /// InvalidateAll, covers the control, so the background pass is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (DoubleBuffered)
                base.OnPaintBackground(e);
        }


        /// <summary>
        /// Double-buffered mode draws everything here in the same order as InvalidateAll; the other
        /// mode only copies the bitmap InvalidateAll already painted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (DoubleBuffered)
            {
                DrawIcons(e.Graphics);
                DrawText(e.Graphics);
                switch (fBorderStyle)
                {
                    case tBorderStyle.None:
                        break;
                    case tBorderStyle.Single:
                        DrawSFrame(e.Graphics);
                        break;
                    case tBorderStyle.LoweredSingle:
                        // Border shades scale each channel with integer division: a red channel of
                        // 160 gives 120 at 6/8 and 140 at 7/8.
                        Draw2Frame(e.Graphics, Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8), Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), fBorderColor);
                        break;
                    case tBorderStyle.RaisedSingle:
                        Draw2Frame(e.Graphics, fBorderColor, Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8));
                        break;
                    case tBorderStyle.Lowered:
                        DrawFrame(e.Graphics, Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8), Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8), Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), fBorderColor);
                        break;
                    case tBorderStyle.Raised:
                        DrawFrame(e.Graphics, fBorderColor, Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8), Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8));
                        break;
                }
            }
            else
            {
                if (bitmapBuffer != null)
                    e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }
            // The debug outline is drawn last so it lies on top of the frame.
            if (Config.EnabledDebugger)
                e.Graphics.DrawRectangle(Config.PenRed, 0, 0, this.Width - 1, this.Height - 1);
            base.OnPaint(e);
        }

        /// <summary>
        /// Records press time and starts one-way tracking; in marquee mode with text, it pauses the
        /// timer and begins a drag from this point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            shiftDelay = 0;
            this.bmouseoneway = true;
            this.clicktime = DateTime.Now.Ticks;
            if (bTextMarquee && lengthText > 0)
            {
                bTextMarqueeStop = true;
                clickLeft = true;
                this.pointClick = e.Location;
                this.pointAct = this.pointClick;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Release always resumes the timer. A marquee drag sets the final offset to the drag
        /// distance clamped to -shiftMax..0: pressing at 80 and releasing at 30 gives -50, which
        /// becomes -40 when shiftMax is 40.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bTextMarqueeStop = false;
            if (bTextMarquee && clickLeft)
            {
                int tmpshift = shiftx;
                shiftx = e.X - pointClick.X;
                int newx = this.shiftx;
                bool beasy = (DateTime.Now.Ticks - this.clicktime) < 10000000;
                // The flag passed to the event is true only when every move went right and the
                // drag distance is at least the control width.
                beasy = this.bmouseoneway && !((newx < this.Width));
                clickLeft = false;
                if (shiftx > 0)
                    shiftx = 0;

                if (shiftx < -shiftMax)
                    shiftx = -shiftMax;
                if (tmpshift != shiftx)
                    InvalidateAll();

                // The event receives the unclamped drag distance, not the stored offset.
                if (_r != null)
                    _r(this, beasy, newx, 0);
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// During a marquee drag the text follows the pointer relative to the press point, without
        /// clamping until release.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (clickLeft && bTextMarquee)
            {
                if (e.X != pointAct.X)
                {
                    shiftx = e.X - pointClick.X;
                    if (this.bmouseoneway)
                        bmouseoneway = e.X > this.pointAct.X;
                    InvalidateAll();
                }
                pointAct = e.Location;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Signature of EventMoveGesture: a fast-or-simple flag plus horizontal and vertical
        /// movement.
        /// </summary>
        public delegate void EventMoveGestureDelegate(object sender, bool bSpeed, Int32 movex, Int32 movey);

        /// <summary>
        /// Backing delegate for EventMoveGesture, raised from MultiTouchMove and OnMouseUp only
        /// when handlers are attached.
        /// </summary>
        private EventMoveGestureDelegate _r;
        public event EventMoveGestureDelegate EventMoveGesture
        {
            add { _r += value; }
            remove { _r -= value; }
        }

        /// <summary>
        /// Central redraw. In buffered-bitmap mode it repaints the whole bitmap now, then
        /// Invalidate makes OnPaint copy it; in double-buffered mode Invalidate alone leads OnPaint
        /// to draw.
        /// </summary>
        private void InvalidateAll()
        {
            if (!DoubleBuffered)
            {
                // The buffer graphics is null from handle destruction until OnHandleCreated or
                // OnResize builds it again; drawing is skipped then.
                if (graphicsBuffer != null)
                {
                    graphicsBuffer.Clear(base.BackColor);
                    DrawIcons(graphicsBuffer);
                    DrawText(graphicsBuffer);
                    switch (fBorderStyle)
                    {
                        case tBorderStyle.None:
                            break;
                        case tBorderStyle.Single:
                            DrawSFrame(graphicsBuffer);
                            break;
                        case tBorderStyle.LoweredSingle:
                            Draw2Frame(graphicsBuffer, Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8), Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), fBorderColor);
                            break;
                        case tBorderStyle.RaisedSingle:
                            Draw2Frame(graphicsBuffer, fBorderColor, Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8));
                            break;
                        case tBorderStyle.Lowered:
                            DrawFrame(graphicsBuffer, Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8), Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8), Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), fBorderColor);
                            break;
                        case tBorderStyle.Raised:
                            DrawFrame(graphicsBuffer, fBorderColor, Color.FromArgb(fBorderColor.R * 7 / 8, fBorderColor.G * 7 / 8, fBorderColor.B * 7 / 8), Color.FromArgb(fBorderColor.R * 6 / 8, fBorderColor.G * 6 / 8, fBorderColor.B * 6 / 8), Color.FromArgb(fBorderColor.R * 5 / 8, fBorderColor.G * 5 / 8, fBorderColor.B * 5 / 8));
                            break;
                    }
                }
            }

            Invalidate();
        }

        /// <summary>
        /// Runs only on a real size change; the old bitmap is disposed before a new one of the
        /// current size is made, and the content is redrawn at once.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != Width || oldHeight != Height)
            {
                oldWidth = Width;
                oldHeight = Height;
                if (!DoubleBuffered)
                {
                    if (bitmapBuffer != null)
                    {
                        bitmapBuffer.Dispose();
                        bitmapBuffer = null;
                    }
                    if (graphicsBuffer != null)
                    {
                        graphicsBuffer.Dispose();
                        graphicsBuffer = null;
                    }
                }
                // Sizes below 6 pixels are raised to 6, matching the constructor's minimum.
                if (this.Width < 6) this.Width = 6;
                if (this.Height < 6) this.Height = 6;
                if (!DoubleBuffered)
                {
                    bitmapBuffer = new Bitmap(Width, Height);
                    graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                }
                base.OnResize(e);
                InvalidateAll();
            }
        }



        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Only the designer container is released here; drawing resources are released in
        /// OnHandleDestroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(10, 10);
        }
        #endregion

        /// <summary>
        /// Marked as flags, but DrawText only checks for None, Start and Middle; every other value,
        /// combinations included, trims at the end.
        /// </summary>
        [FlagsAttribute]
        public enum EllipsisFormat : int
        {
            None = 0,
            End = 1,
            Start = 2,
            Middle = 3,
            Path = 4,
            Word = 8
        }

        /// <summary>
        /// Default None; the style also sets how far icons and text are inset: 0, 1 or 2 pixels for
        /// icons and 2, 3 or 4 for text.
        /// </summary>
        public enum tBorderStyle : int
        {
            None = 0,
            Single = 1,
            Raised = 2,
            Lowered = 3,
            RaisedSingle = 4,
            LoweredSingle = 5,
            // Names other forms give the same styles.
            _2D = Single,
            Raised3D = Raised
        }

        /// <summary>
        /// The left, middle and bottom rows decide vertical placement; only the three left
        /// alignments apply the marquee offset.
        /// </summary>
        public enum tTextAlign : int
        {
            TopLeft = 0,
            TopCenter = 1,
            TopRight = 2,
            MiddleLeft = 3,
            MiddleCenter = 4,
            MiddleRight = 5,
            BottomLeft = 6,
            BottomCenter = 7,
            BottomRight = 8,
            // Names other forms give the same alignments.
            Left = MiddleLeft,
            Right = MiddleRight,
            Center = MiddleCenter,
            middle = MiddleCenter,
            VCenter = MiddleCenter,
            MiddleCentre = MiddleCenter
        }

        private tTextAlign fTextAlign = tTextAlign.MiddleCenter;

        public tTextAlign TextAlign
        {
            get { return fTextAlign; }
            set
            {
                if (this.fTextAlign != value)
                {
                    this.fTextAlign = value;
                    InvalidateAll();
                }
            }
        }
        private EllipsisFormat fEllipsisFormat;

        /// <summary>
        /// Does not redraw; the new trimming takes effect at the next redraw. None keeps full text
        /// and enables marquee and inline image.
        /// </summary>
        public EllipsisFormat AutoEllipsis
        {
            get { return fEllipsisFormat; }
            set
            {
                fEllipsisFormat = value;
                visibleAllText = (fEllipsisFormat == EllipsisFormat.None);
            }
        }
        private tBorderStyle fBorderStyle;

        public tBorderStyle BorderStyle
        {
            get { return fBorderStyle; }
            set
            {
                if (this.fBorderStyle != value)
                {
                    this.fBorderStyle = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Shared by all frame methods, which recolour it before each group of lines.
        /// </summary>
        private Pen fBorderPen = new Pen(System.Drawing.SystemColors.GrayText);
        private Color fBorderColor = System.Drawing.SystemColors.GrayText;

        public Color BorderColor
        {
            get { return fBorderColor; }
            set
            {
                if (this.fBorderColor != value)
                {
                    fBorderColor = value;
                    InvalidateAll();
                }
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                if (base.ForeColor != value)
                {
                    base.ForeColor = value;
                    InvalidateAll();
                }
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }

            set
            {
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Sets all three colours but redraws only once, and only if any of them differed; the base
        /// setters are used so the overrides do not each call InvalidateAll.
        /// </summary>
        public void SetColors(Color back, Color fore, Color border)
        {
            bool bnew = !(fBorderColor.Equals(border));
            if (!bnew)
                bnew = !base.BackColor.Equals(back);
            if (!bnew)
                bnew = !base.ForeColor.Equals(fore);
            fBorderColor = border;
            base.BackColor = back;
            base.ForeColor = fore;
            if (bnew)
                InvalidateAll();
        }

        /// <summary>
        /// On CE the font is only reapplied when name, size or style differ; elsewhere every
        /// assignment is applied. Each change re-measures "..." and recomputes offsCorr.
        /// </summary>
        public override Font Font
        {
            get
            { return base.Font; }
            set
            {
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;
                    SizeF sizef = graphicsBuffer.MeasureString("...", this.Font);
                    trimWidthPoint = (Int32)sizef.Width;
                    lineHeight = (int)sizef.Height;
                    if (Config.GetPlatformCE)
                        offsCorr = 0;
                    else
                        offsCorr = Convert.ToInt32(-0.25f * base.Font.Size);
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Colour set at the start of each DrawText from ForeColor or GrayText.
        /// </summary>
        private SolidBrush fTextBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.GrayText);

        /// <summary>
        /// One-pixel outline on the outermost row and column of the control.
        /// </summary>
        protected virtual void DrawSFrame(Graphics gr)
        {

            if (gr == null)
                return;
            fBorderPen.Color = fBorderColor;
            fBorderPen.Width = 1;
            gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
            gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
            gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1);
            gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
        }

        /// <summary>
        /// Three nested rings: the outer one uses c3 top-left and c4 bottom-right, the middle one
        /// c2 and c3, the inner one c1 and c2. For Raised, the outer top-left is 6/8 and
        /// bottom-right 5/8 of the border colour; Lowered swaps the shades.
        /// </summary>
        protected virtual void DrawFrame(Graphics gr, Color c1, Color c2, Color c3, Color c4)
        {
            if (gr == null)
                return;
            fBorderPen.Color = c3;
            gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
            gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
            fBorderPen.Color = c4;
            gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1);
            gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
            fBorderPen.Color = c2;
            gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
            gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
            fBorderPen.Color = c3;
            gr.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2);
            gr.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
            fBorderPen.Color = c1;
            gr.DrawLine(fBorderPen, 2, 2, Width - 2, 2);
            gr.DrawLine(fBorderPen, 2, 2, 2, Height - 2);
            fBorderPen.Color = c2;
            gr.DrawLine(fBorderPen, Width - 3, 2, Width - 3, Height - 3);
            gr.DrawLine(fBorderPen, 3, Height - 3, Width - 3, Height - 3);
        }

        /// <summary>
        /// Two nested rings: c2 and c3 outside, c1 and c2 inside.
        /// </summary>
        protected virtual void Draw2Frame(Graphics gr, Color c1, Color c2, Color c3)
        {
            if (gr == null)
                return;
            fBorderPen.Color = c2;
            gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
            gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
            fBorderPen.Color = c3;
            gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1);
            gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
            fBorderPen.Color = c1;
            gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
            gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);
            fBorderPen.Color = c2;
            gr.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2);
            gr.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
        }

        /// <summary>
        /// Icons share one square slot size: the inner width divided by IconsProRow, capped by the
        /// inner height. The row starts centred for four slots and moves right half a slot for each
        /// hidden icon among the first four, so visible icons stay centred. With Width 120, Height
        /// 40 and no border, slots are 30 wide at y 5; one hidden icon starts the row at 15.
        /// </summary>
        protected virtual void DrawIcons(Graphics gr)
        {
            if (TextIconList != null && TextIconList.Count > 0)
            {
                if (ShowIcon)
                {
                    // The first icon fixes the source size and colour key once; a fully
                    // transparent top-left pixel means no colour key is needed.
                    if (sizeIcons.Width == 0 && TextIconList[0].BitmapIcon != null)
                    {
                        sizeIcons = TextIconList[0].BitmapIcon.Size;
                        Color tmppixel = TextIconList[0].BitmapIcon.GetPixel(0, 0);
                        if (tmppixel.A == 0) imageAttr.ClearColorKey();
                        else imageAttr.SetColorKey(tmppixel, tmppixel);
                    }


                    int x;
                    Int32 offsetBorder = 2, xoffsetIcon, yoffsetIcon;
                    int widthIcon = 28;

                    switch (fBorderStyle)
                    {
                        case tBorderStyle.None:
                            offsetBorder = 0;
                            break;
                        case tBorderStyle.Single:
                            offsetBorder = 1;
                            break;
                        default:
                            offsetBorder = 2;
                            break;
                    }

                    xoffsetIcon = offsetBorder;
                    yoffsetIcon = offsetBorder;
                    widthIcon = (Width - offsetBorder * 2) / IconsProRow;
                    if (widthIcon > Height - offsetBorder * 2)
                        widthIcon = Height - offsetBorder * 2;
                    xoffsetIcon = (Width - 4 * widthIcon) / 2;
                    for (x = 0; x < TextIconList.Count; x++)
                    {
                        if (x >= IconsProRow)
                            break;
                        if (!drawBits[x])
                            xoffsetIcon += widthIcon / 2;
                    }
                    yoffsetIcon = (Height - widthIcon) / 2;
                    // Hidden icons take no space; each visible one goes into the next slot.
                    for (x = 0; x < TextIconList.Count; x++)
                    {
                        if (drawBits[x])
                        {
                            destRect = new Rectangle(xoffsetIcon, yoffsetIcon, widthIcon, widthIcon);
                            if (TextIconList[x].BitmapIcon != null)
                                gr.DrawImage(TextIconList[x].BitmapIcon, destRect, 0, 0, sizeIcons.Width, sizeIcons.Height, GraphicsUnit.Pixel, imageAttr);
                            xoffsetIcon += widthIcon;
                        }

                    }
                }
                else
                {
                    // Without icons shown, the visible icons' texts are joined into base.Text,
                    // which bypasses the Text override, so the marquee state is not reset.
                    string outText = "";
                    for (int i = 0; i < TextIconList.Count; i++)
                    {
                        if (drawBits[i])
                            outText += TextIconList[i].Text;
                    }
                    base.Text = outText;
                }
            }
        }

        /// <summary>
        /// Pixel width of "...", subtracted from the available width when trimming.
        /// </summary>
        private Int32 trimWidthPoint;
        /// <summary>
        /// -1 turns off the inline image; 0 draws the image before the text; n draws the first n
        /// characters, then the image, then the rest.
        /// </summary>
        public int TextCharNrBeforeImage = -1;
        /// <summary>
        /// Inline image drawn inside single-line text; set through TextImage.
        /// </summary>
        private Image imText = null;

        /// <summary>
        /// Draws each line in turn: splits the text, manages the scroll bar, trims overflowing
        /// lines, computes marquee range on the first pass, positions by alignment, and draws the
        /// optional inline image.
        /// </summary>
        protected virtual void DrawText(Graphics gr)
        {
            if (Text != null && Text.Length > 0)
            {
                if (gr.TextRenderingHint !=
                    System.Drawing.Text.TextRenderingHint.AntiAlias)
                    gr.TextRenderingHint =
                    System.Drawing.Text.TextRenderingHint.AntiAlias;
                if (Enabled)
                    fTextBrush.Color = ForeColor;
                else
                    fTextBrush.Color = System.Drawing.SystemColors.GrayText;
                String[] text;
                if (multiLine)
                    text = Text.ToString().Split("\n".ToCharArray());
                else
                {
                    text = new String[1];
                    text[0] = Text;
                    text[0] = text[0].Replace('\r', charZnaks);
                    text[0] = text[0].Replace('\n', charZnaks);
                }
                // Index of the middle line: 1 for three lines, 0.5 for two; veroffset uses it to
                // centre the block around the middle.
                float fi = text.Length - 1; fi /= 2;
                SizeF sizef;
                int left, top, borderOffset, veroffset;
                int j = 0;
                int verShift = 0;
                // The scroll bar exists only while the lines overflow; it sits at the right edge,
                // inset one pixel top and bottom.
                if (bScrollEnable && lineHeight * text.Length > this.ClientSize.Height)
                {
                    if (vscrollBar == null)
                    {
                        vscrollBar = new VScrollBar();
                        vscrollBar.Bounds = new Rectangle(this.ClientSize.Width - scrollsize, 1, scrollsize - 1, this.ClientSize.Height - 2);
                        vscrollBar.ValueChanged += new EventHandler(vscrollBar_ValueChanged);
                        this.Controls.Add(vscrollBar);
                    }
                    vscrollBar.Bounds = new Rectangle(this.ClientSize.Width - scrollsize, 1, scrollsize - 1, this.ClientSize.Height - 2);
                    vscrollBar.Maximum = text.Length - ClientSize.Height / lineHeight + 9;
                }
                else
                {
                    if (this.Controls.Contains(vscrollBar))
                        this.Controls.Remove(vscrollBar);
                    if (vscrollBar != null)
                    {
                        vscrollBar.Dispose(); vscrollBar = null;
                    }
                }
                // With a scroll bar, drawing starts at its value, and centred and right-aligned
                // text is moved 17 pixels further left.
                if (vscrollBar != null)
                {
                    j = vscrollBar.Value;
                    verShift = 17;
                }
                if (j > text.Length)
                    j = 0;

                Rectangle destRect2 = new Rectangle(0, 0, 0, 0);
                // The inline image is only drawn for single-line text whose full text is visible,
                // with an image set and a non-negative character position.
                bool bdrawImage = (text.Length == 1 && imText != null && visibleAllText);
                if (bdrawImage)
                    bdrawImage = (TextCharNrBeforeImage > -1);
                if (bdrawImage)
                {
                    // The image is drawn as a square of its height, centred vertically; if it is
                    // taller than the control it shrinks to a Height square at the top. With
                    // Height 30, a 20-pixel image sits at y 5, and a 40-pixel one becomes 30x30 at
                    // y 0.
                    int sizeImageTmp = imText.Height;
                    int imageTop = (Height - sizeImageTmp) / 2;
                    destRect2 = new Rectangle(0, imageTop, sizeImageTmp, sizeImageTmp);
                    if (imageTop < 0)
                        destRect2 = new Rectangle(0, 0, Height, Height);

                }
                for (int i = j; i < text.Length; i++)//перебираем параграфы
                {
                    sizef = gr.MeasureString(text[i], this.Font);
                    if (visibleAllText == false)
                    {
                        // Trimming estimates an average character width: client width 102, 50
                        // characters measuring 200 and "..." at 12 give (100 - 12) / 4 = 22
                        // characters kept. Start keeps the last 22, Middle keeps 11 at each end,
                        // and any other format keeps the first 22. If nothing fits, the line stays
                        // untrimmed.
                        if (sizef.Width > this.ClientSize.Width - 2)
                        {
                            int lng = text[i].Length;
                            float div = sizef.Width / lng;
                            int charar = (int)((this.ClientSize.Width - 2 - trimWidthPoint) / div);

                            if (charar > 0)
                            {
                                if (fEllipsisFormat == EllipsisFormat.Start)
                                    text[i] = "..." + text[i].Substring(lng - charar, charar);
                                else
                                    if (fEllipsisFormat == EllipsisFormat.Middle)
                                {
                                    if (charar > 1)
                                        charar /= 2;
                                    text[i] = text[i].Substring(0, charar) + "..." + text[i].Substring(lng - charar, charar);
                                }
                                else
                                    text[i] = text[i].Substring(0, charar) + "...";
                            }
                            sizef = gr.MeasureString(text[i], this.Font);
                        }
                    }
                    // left holds the line width plus the image width until the alignment switch
                    // turns it into an x position.
                    left = (int)sizef.Width + destRect2.Width; top = (int)sizef.Height;
                    switch (fBorderStyle)
                    {
                        case tBorderStyle.None:
                            borderOffset = 2;
                            break;
                        case tBorderStyle.Single:
                            borderOffset = 3;
                            break;
                        default:
                            borderOffset = 4;
                            break;
                    }
                    // Only the first line drawn after a text change sets shiftMax, and only when
                    // the full text is visible.
                    if (bTextFirstPainting)
                    {
                        bTextFirstPainting = false;
                        if (bTextMarquee && visibleAllText)
                        {
                            shiftMax = left - (this.Width - borderOffset - MarqueeRightOffset);
                            shiftx = 0;
                            if (shiftMax < 0)
                                shiftMax = 0;
                            if (shiftMax > 0)
                                timMarquee.Enabled = true;
                        }
                    }
                    veroffset = (int)(sizef.Height * (fi - i));

                    // Only the left alignments add shiftx, so only left-aligned text moves with
                    // the marquee.
                    switch (fTextAlign)
                    {
                        case tTextAlign.TopLeft:
                            left = borderOffset + offsCorr; top = borderOffset + top * i;
                            if (visibleAllText)
                                left += shiftx;
                            break;
                        case tTextAlign.TopCenter:
                            left = (ClientRectangle.Width - left - verShift) / 2; top = borderOffset + top * i;
                            break;
                        case tTextAlign.TopRight:
                            left = ClientRectangle.Width - left - borderOffset - verShift - offsCorr - offsCorr / 4; top = borderOffset + top * i;
                            break;
                        case tTextAlign.MiddleLeft:
                            left = borderOffset + offsCorr; top = (ClientRectangle.Height - top) / 2 - veroffset;
                            if (visibleAllText)
                                left += shiftx;
                            break;
                        case tTextAlign.MiddleCenter:
                            left = (ClientRectangle.Width - left - verShift) / 2; top = (ClientRectangle.Height - top) / 2 - veroffset;
                            break;
                        case tTextAlign.MiddleRight:
                            left = ClientRectangle.Width - left - borderOffset - verShift - offsCorr - offsCorr / 4; top = (ClientRectangle.Height - top) / 2 - veroffset;
                            break;
                        case tTextAlign.BottomLeft:
                            left = borderOffset + offsCorr; top = ClientRectangle.Height - top - borderOffset - top * (text.Length - i - 1);
                            if (visibleAllText)
                                left += shiftx;
                            break;
                        case tTextAlign.BottomCenter:
                            left = (ClientRectangle.Width - left - verShift) / 2; top = ClientRectangle.Height - top - borderOffset - top * (text.Length - i - 1);
                            break;
                        case tTextAlign.BottomRight:
                            left = ClientRectangle.Width - left - borderOffset - verShift - offsCorr - offsCorr / 4; top = ClientRectangle.Height - top - borderOffset - top * (text.Length - i - 1);
                            break;
                    }
                    // Scrolling overrides the vertical alignment: line j goes at the top and the
                    // following lines every lineHeight below it.
                    if (bScrollEnable)
                    {
                        top = borderOffset + lineHeight * (i - j);
                    }
                    // Splits the first line at TextCharNrBeforeImage; with "Temp 20" and 5, "Temp
                    // " is drawn, then the image, then "20". A position at or past the end puts
                    // the whole line before the image.
                    if (bdrawImage)
                    {
                        String charsBefor = "";
                        if (TextCharNrBeforeImage > 0)
                            if (TextCharNrBeforeImage < text[0].Length)
                            {
                                charsBefor = text[0].Substring(0, TextCharNrBeforeImage);
                                text[0] = text[0].Remove(0, TextCharNrBeforeImage);
                            }
                            else
                            {
                                charsBefor = text[0];
                                text[0] = "";
                            }
                        destRect2.X = left;
                        if (charsBefor.Length > 0)
                        {
                            sizef = gr.MeasureString(charsBefor, this.Font);
                            gr.DrawString(charsBefor, Font, fTextBrush, left, top);
                            destRect2.X += (int)sizef.Width;
                        }
                        left = destRect2.X + destRect2.Width;

                        // Drawn with imageAttr2 so the colour key from TextImage applies.
                        gr.DrawImage(imText, destRect2,
                                0, 0, imText.Width, imText.Height, GraphicsUnit.Pixel, imageAttr2);
                        if (text[i].Length > 0)
                            gr.DrawString(text[i], Font, fTextBrush, left, top);
                    }
                    else
                    {
                        gr.DrawString(text[i], Font, fTextBrush, left, top);
                    }
                }
            }
        }

        /// <summary>
        /// A new scroll position changes the first drawn line, so everything is redrawn.
        /// </summary>
        private void vscrollBar_ValueChanged(object sender, EventArgs e)
        {
            InvalidateAll();
        }

        /// <summary>
        /// Setting an image builds a colour key from its top-left pixel unless that pixel is fully
        /// transparent, casting the image to Bitmap; setting null clears the key. The setter does
        /// not redraw.
        /// </summary>
        public Image TextImage
        {
            get { return imText; }
            set
            {

                if ((imText == null && value != null) || (imText != null && !imText.Equals(value)))
                {
                    imText = value;
                    if (imageAttr2 == null)
                        imageAttr2 = new ImageAttributes();
                    if (value == null)
                    {
                        imageAttr2.ClearColorKey();
                        return;
                    }
                    Color tmppixel = ((Bitmap)this.imText).GetPixel(0, 0);
                    if (tmppixel.A == 0) imageAttr2.ClearColorKey();
                    else imageAttr2.SetColorKey(tmppixel, tmppixel);
                }
            }
        }
    }
}
