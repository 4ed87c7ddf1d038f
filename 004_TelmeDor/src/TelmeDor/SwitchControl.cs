/*
 * A two-state switch control draws its face into an off-screen bitmap and copies it to the screen.
 * InvalidateAll renders the face for the current state: a state-colored background, a thumb block
 * at one end with grip lines, and either a text value or a two-line mark. OnPaint copies the
 * bitmap and, while a press is active, outlines the thumb at rectnew. CheckSize rebuilds the
 * bitmap whenever the size changes. Mouse, touch and MultiTouchMove input share bDown, startX,
 * bWasClickMove and rectnew: a tap toggles the state, and a drag toggles it only when the thumb is
 * released on the opposite half.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TelmeDor
{
    public class SwitchControl : TouchEventControl
    {
        /// <summary>
        /// Off-screen image and the Graphics drawing into it; CheckSize recreates both together,
        /// and OnHandleDestroyed disposes them and sets them to null.
        /// </summary>
        private Bitmap bitmapBuffer;
        private Graphics graphicsBuffer;
        private Color colorOn = Color.Green;
        private Color colorOff = Color.Red;
        private StringFormat sf = new StringFormat();
        private SolidBrush fBrushControl = new SolidBrush(SystemColors.Control);
        private SolidBrush fBrushText = new SolidBrush(SystemColors.Control);
        private Pen fpenDraw = new Pen(Color.White);
        private Pen fpenContr = new Pen(SystemColors.Control);
        private bool bChecked;
        /// <summary>
        /// Set to true just before each input-driven toggle and cleared by reading CheckedByUsers,
        /// so programmatic changes through Checked or Text leave it false.
        /// </summary>
        private bool bCheckUser;
        private bool bDown = false;
        /// <summary>
        /// When true, the face shows "I" or "0" as text; when false, it shows the drawn line marks.
        /// </summary>
        private bool bVisValue = false;
        /// <summary>
        /// These start at 0, so the first CheckSize on any non-empty size counts as a change and
        /// builds the buffer.
        /// </summary>
        private int oldwidth = 0;
        private int oldheight = 0;
        /// <summary>
        /// drawHeight is half the height; drawOffs is half the width in excess of the height,
        /// clamped at 0; both place the marks.
        /// </summary>
        private int drawHeight;
        private int drawOffs;
        /// <summary>
        /// Until the first OnPaint, InvalidateAll only schedules a repaint and does not render into
        /// the buffer.
        /// </summary>
        private bool bPaintFirst = true;
        /// <summary>
        /// startX and startY hold the client point of the current press and are set to -1 after
        /// release.
        /// </summary>
        private int mouseX, mouseY, startX, startY;
        /// <summary>
        /// Running totals of the relative moves passed to MultiTouchMove since its down event.
        /// </summary>
        private int sumX, sumY;
        /// <summary>
        /// Outline of the dragged thumb; its Left stays between 2 and Width - Width/3 - 2.
        /// </summary>
        private Rectangle rectnew;
        public int IndexItemNr = -1;
        private CancelEventHandler _check;
        /// <summary>
        /// Becomes true once a press moves past the drag threshold; release then judges by thumb
        /// position instead of simply toggling.
        /// </summary>
        bool bWasClickMove = false;

        IContainer components;

        public SwitchControl()
        {
            this.DoubleBuffered = Config.DoubleBuffered;

            InitializeComponent();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // Setting Size in InitializeComponent may already have built the buffer through
            // OnResize, in which case this call finds no change and returns false.
            CheckSize();
        }

        public event CancelEventHandler CheckStateChanged
        {
            add { _check += value; }
            remove { _check -= value; }
        }

        public bool Checked
        {
            get { return bChecked; }
            set
            {
                // Assigning the current value raises no event and causes no redraw.
                if (bChecked != value)
                {
                    // The new value is stored before the event, so handlers read it. Setting
                    // Cancel flips it back without raising a second event.
                    bChecked = value;
                    CancelEventArgs ce = new CancelEventArgs();
                    if (_check != null)
                    {
                        _check(this, ce);
                    }
                    if (ce.Cancel)
                        bChecked = !bChecked;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Returns the flag and clears it, so only the first read after a user toggle returns true.
        /// A toggle that a handler cancels still leaves the flag set.
        /// </summary>
        public bool CheckedByUsers
        {
            get
            {
                bool b = bCheckUser;
                bCheckUser = false;
                return b;
            }
        }

        public bool VisibleValue
        {
            get
            {
                return bVisValue;
            }
            set
            {
                if (bVisValue != value)
                {
                    bVisValue = value;
                    InvalidateAll();
                }
            }
        }

        /// <summary>
        /// Text "1" checks the switch and "0" unchecks it. This bypasses Checked, so
        /// CheckStateChanged is not raised. Any other string leaves the state unchanged.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
                if (value == "1" && bChecked == false)
                {
                    bChecked = true;
                    InvalidateAll();
                }
                if (value == "0" && bChecked == true)
                {
                    bChecked = false;
                    InvalidateAll();
                }
            }
        }
        /// <summary>
        /// Repaints the whole buffer for the current state. Example at 161x29 while on: the thumb
        /// sits at x = 161-53-2 = 106 with size 53x25, and w2 = 53. Grip lines fall at
        /// Convert.ToInt32 of 132.5, 119.25 and 145.75, which is 132, 119 and 146 (the .5 rounds to
        /// even). When w2 is 10 or less, only the middle line is drawn.
        /// </summary>
        private void InvalidateAll()
        {
            if (!bPaintFirst)
            {
                // Width / 3 is integer division, so w2 is always a whole number before the cast.
                double w2 = ((double)(this.Width / 3));
                int parts = 0;
                if (bChecked == true)
                {
                    fpenContr.Color = colorOn;
                    graphicsBuffer.Clear(colorOn);
                    graphicsBuffer.FillRectangle(fBrushControl, (this.Width - this.Width / 3) - 2, 2, this.Width / 3, this.Height - 4);
                    // These four calls recolor the thumb's corner pixels to the background color.
                    bitmapBuffer.SetPixel((this.Width - (this.Width / 3)) - 2, 2, colorOn);
                    bitmapBuffer.SetPixel((this.Width - 2) - 1, 2, colorOn);
                    bitmapBuffer.SetPixel((this.Width - 2) - 1, (this.Height - 2) - 1, colorOn);
                    bitmapBuffer.SetPixel((this.Width - (this.Width / 3)) - 2, (this.Height - 2) - 1, colorOn);

                    parts = Convert.ToInt32((this.Width - (this.Width / 3) - 2) + (w2 / 2));
                    if (w2 > 10)
                    {
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                        parts = Convert.ToInt32((this.Width - (this.Width / 3) - 2) + (w2 / 4));
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                        parts = Convert.ToInt32((this.Width - (this.Width / 3) - 2) + ((w2 * 3) / 4));
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                    }
                    else
                    {
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                    }
                    if (bVisValue)
                    {
                        // The text goes in the left third, which the thumb leaves uncovered when
                        // on.
                        graphicsBuffer.DrawString("I", this.Font, fBrushText, new RectangleF(1, 1, this.Width / 3, this.Height - 2), sf);
                    }
                    else
                    {
                        // Two strokes joined at a vertex on the left; at 161x29 (drawHeight 14,
                        // drawOffs 66) they run (33,14) to (40,22) to (54,7).
                        graphicsBuffer.DrawLine(fpenDraw, drawOffs / 2, drawHeight, drawOffs / 2 + drawHeight / 2, this.Height - drawHeight / 2);
                        graphicsBuffer.DrawLine(fpenDraw, drawOffs / 2 + drawHeight / 2, this.Height - drawHeight / 2, drawOffs / 2 + drawHeight + drawHeight / 2, drawHeight / 2);
                    }
                }
                else
                {
                    fpenContr.Color = colorOff;
                    graphicsBuffer.Clear(colorOff);
                    // When off, the thumb rests at the left end, x = 2.
                    graphicsBuffer.FillRectangle(fBrushControl, 2, 2, this.Width / 3, this.Height - 4);
                    bitmapBuffer.SetPixel(2, 2, colorOff);
                    bitmapBuffer.SetPixel(2 + this.Width / 3 - 1, 2, colorOff);
                    bitmapBuffer.SetPixel(2 + this.Width / 3 - 1, (this.Height - 2) - 1, colorOff);
                    bitmapBuffer.SetPixel(2, (this.Height - 2) - 1, colorOff);

                    parts = Convert.ToInt32(2 + (w2 / 2));
                    if (w2 > 10)
                    {
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                        parts = Convert.ToInt32(2 + (w2 / 4));
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                        parts = Convert.ToInt32(2 + ((w2 * 3) / 4));
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                    }
                    else
                    {
                        graphicsBuffer.DrawLine(fpenContr, parts, 5, parts, this.Height - 5 - 1);
                    }
                    if (bVisValue)
                    {
                        // The text goes in the right third, which the thumb leaves uncovered when
                        // off.
                        graphicsBuffer.DrawString("0", this.Font, fBrushText, new RectangleF(this.Width - this.Width / 3, 1, this.Width / 3, this.Height - 2), sf);

                    }
                    else
                    {
                        // Two crossing strokes on the right; at 161x29 they span x 114 to 128 and
                        // y 7 to 22.
                        graphicsBuffer.DrawLine(fpenDraw, (this.Width - drawHeight) - drawOffs / 2, drawHeight / 2, (this.Width - drawOffs / 2), this.Height - drawHeight / 2);
                        graphicsBuffer.DrawLine(fpenDraw, (this.Width - drawHeight) - drawOffs / 2, this.Height - drawHeight / 2, (this.Width - drawOffs / 2), drawHeight / 2);
                    }
                }
                this.Invalidate();
            }
            else
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// A handle recreation keeps all drawing resources, because the control keeps painting.
        /// Only a final destroy disposes the buffer, brushes, pens and string format and sets them
        /// to null.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (RecreatingHandle)
            {
                base.OnHandleDestroyed(e);
                return;
            }
            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            bitmapBuffer = null;
            if (graphicsBuffer != null) graphicsBuffer.Dispose();
            graphicsBuffer = null;

            if (fBrushControl != null) fBrushControl.Dispose();
            fBrushControl = null;
            if (fBrushText != null) fBrushText.Dispose();
            fBrushText = null;
            if (fpenDraw != null) fpenDraw.Dispose();
            fpenDraw = null;
            if (fpenContr != null) fpenContr.Dispose();
            fpenContr = null;
            if (sf != null) sf.Dispose();
            sf = null;
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // On the first paint, InvalidateAll renders the buffer; it also calls Invalidate,
            // which queues one more paint.
            if (bPaintFirst)
            {
                bPaintFirst = false;
                InvalidateAll();
            }
            e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            // During a press, the thumb outline is drawn over the static image with the 3-pixel
            // pen.
            if (bDown)
            {
                e.Graphics.DrawRectangle(fpenDraw, rectnew);
            }
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // The buffer is resized before base.OnResize runs, and a repaint happens only when the
            // size really changed.
            bool invalidate = this.CheckSize();
            base.OnResize(e);
            if (invalidate)
            {
                InvalidateAll();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Skipped when both IsTouchEvent and MouseEventFromTouch are true, leaving that press
            // to the touch overrides.
            if (!IsTouchEvent || !MouseEventFromTouch)
            {
                bDown = true;
                bWasClickMove = false;
                startX = e.X;
                startY = e.Y;

                if (Enabled && !Focused)
                {
                    Focus();
                }
            }
            
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {

            if (!IsTouchEvent || !MouseEventFromTouch)
            {
                bDown = false;

                if (bWasClickMove)
                {
                    // A drag toggles exactly when the thumb's left edge lies past the midpoint XOR
                    // the switch is on. Example at width 161: while off, a release with Left 90
                    // gives 90 > 80, so the switch toggles on. Otherwise Invalidate redraws
                    // without the outline, since bDown is now false.
                    if (((rectnew.Left > (this.Width / 2)) ^ bChecked))
                    {
                        bCheckUser = true;
                        Checked = !Checked;
                    }
                    else
                    {
                        this.Invalidate();
                    }
                }
                else
                {
                    // A press without drag movement toggles whatever the pointer position.
                    bCheckUser = true;
                    Checked = !Checked;
                }

                startX = -1;
                startY = -1;

            }
            
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsTouchEvent && MouseEventFromTouch) return;

            mouseX = e.X;
            mouseY = e.Y;

            if (bDown)
            {
                if (!bWasClickMove)
                {
                    // Moving more than 2 pixels horizontally, or more than the control height
                    // vertically, turns the press into a drag.
                    if ((Math.Abs(mouseX - startX) > 2) || (Math.Abs(mouseY - startY) > this.Height)) bWasClickMove = true;
                }
                // The thumb starts from its resting x for the current state and shifts by the
                // horizontal offset from the press. Example: off, press at 10, pointer at 60 gives
                // loc = 2+50 = 52, inside the clamp range 2 to 106 at width 161.
                int loc = 2;
                if (bChecked)
                    loc = (this.Width - (this.Width / 3)) - 2;
                loc = loc + (mouseX - startX);
                if (loc > ((this.Width - (this.Width / 3)) - 2)) loc = (this.Width - (this.Width / 3)) - 2;
                if (loc < 2) loc = 2;
                // A repaint is requested only when the outline actually moves.
                if (rectnew.Left != loc)
                {
                    rectnew.Location = new Point(loc, 2);
                    this.Invalidate();
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            if (e.IsPrimaryContact)
            {
                bDown = true;
                bWasClickMove = false;
                
                // The touch location is converted with PointToClient, so it is handled as a screen
                // point. Only the primary contact is tracked.
                Point p1 = this.PointToClient(e.Location);
                startX = p1.X;
                startY = p1.Y;

                if (Enabled && !Focused)
                {
                    Focus();
                }
            }
            base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            if (e.IsPrimaryContact)
            {
                Point p1 = this.PointToClient(e.Location);

                bDown = false;

                // The release rule is the same as in OnMouseUp.
                if (bWasClickMove)
                {
                    if (((rectnew.Left > (this.Width / 2)) ^ bChecked))
                    {
                        bCheckUser = true;
                        Checked = !Checked;
                    }
                    else
                    {
                        this.Invalidate();
                    }
                }
                else
                {
                    bCheckUser = true;
                    Checked = !Checked;
                }

                startX = -1;
                startY = -1;
            }
            base.OnTouchUp(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            // This mirrors OnMouseMove, using client coordinates converted from the touch point.
            if (e.IsPrimaryContact)
            {
                Point p1 = this.PointToClient(e.Location);
                mouseX = p1.X;
                mouseY = p1.Y;

                if (bDown)
                {
                    if (!bWasClickMove)
                    {
                        if ((Math.Abs(mouseX - startX) > 2) || (Math.Abs(mouseY - startY) > this.Height)) bWasClickMove = true;
                    }
                    int loc = 2;
                    if (bChecked)
                        loc = (this.Width - (this.Width / 3)) - 2;
                    loc = loc + (mouseX - startX);
                    if (loc > ((this.Width - (this.Width / 3)) - 2)) loc = (this.Width - (this.Width / 3)) - 2;
                    if (loc < 2) loc = 2;
                    if (rectnew.Left != loc)
                    {
                        rectnew.Location = new Point(loc, 2);
                        this.Invalidate();
                    }
                }
            }
            base.OnTouchMove(e);
        }

        /// <summary>
        /// Type 0 passes a screen point for the press. Any other type passes relative moves that
        /// add up in sumX and sumY, with byte.MaxValue marking the release.
        /// </summary>
        public override void MultiTouchMove(System.Windows.Forms.Control control, byte type, int movex, int movey)
        {
            if (type == 0) // Down
            {
                // bWasClickMove is not reset here; the release below uses sumX instead.
                bDown = true;
                sumX = 0;
                sumY = 0;

                Point p1 = this.PointToClient(new Point(movex, movey));

                startX = p1.X;
                startY = p1.Y;

                if (Enabled && !Focused)
                {
                    Focus();
                }
            }
            if (type > 0)
            {
                if (bDown)
                {
                    sumX = sumX + movex;
                    sumY = sumY + movey;

                    if (type != byte.MaxValue)
                    {
                        int loc = 2;
                        if (bChecked)
                            loc = (this.Width - (this.Width / 3)) - 2;
                        // The thumb position comes from the accumulated horizontal movement rather
                        // than from an absolute pointer position.
                        loc = loc + sumX;
                        if (loc > ((this.Width - (this.Width / 3)) - 2)) loc = (this.Width - (this.Width / 3)) - 2;
                        if (loc < 2) loc = 2;
                        if (rectnew.Left != loc)
                        {
                            rectnew.Location = new Point(loc, 2);
                            this.Invalidate();
                        }
                    }
                    else // Up
                    {
                        bDown = false;

                        // This test reduces to sumX being nonzero, so a release with no net
                        // horizontal movement does not toggle.
                        if (startX != (startX + sumX))
                        {
                            if (((rectnew.Left > (this.Width / 2)) ^ bChecked))
                            {
                                bCheckUser = true;
                                Checked = !Checked;
                            }
                            else
                            {
                                this.Invalidate();
                            }
                        }
                        startX = -1;
                        startY = -1;
                    }
                }
            }
            base.MultiTouchMove(control, type, movex, movey);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// Returns true only when width or height differs from the last recorded size. It then
        /// recomputes the mark sizes, rebuilds the buffer at the new size, and resets rectnew to
        /// the left resting position whatever the state. Example: at 20x29, drawOffs would be -4
        /// and is clamped to 0.
        /// </summary>
        private bool CheckSize()
        {
            bool realchanged = false;
            if (this.Width != oldwidth || this.Height != oldheight)
            {
                realchanged = true;
                oldwidth = this.Width;
                oldheight = this.Height;

                fpenDraw.Width = 3f;

                drawHeight = this.Height / 2;
                drawOffs = (this.Width - this.Height) / 2;
                if (drawOffs < 0) drawOffs = 0;

                if (bitmapBuffer != null) bitmapBuffer.Dispose();
                bitmapBuffer = null;
                if (graphicsBuffer != null) graphicsBuffer.Dispose();
                graphicsBuffer = null;

                bitmapBuffer = new Bitmap(this.Width, this.Height);
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);
                // The outline is 4 pixels shorter than the control, leaving a 2-pixel margin at
                // top and bottom, matching the filled thumb.
                rectnew = new Rectangle(2, 2, this.Width / 3, this.Height - 4);
            }
            return realchanged;
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing is true, the components container is disposed first if it exists,
            // then base cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This sets DPI-based scaling and the default 161x29 size. The size change triggers
        /// OnResize, which builds the first buffer during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Name = "SwitchControl";
            this.Size = new System.Drawing.Size(161, 29);
            this.ResumeLayout(false);
        }
    }
}
