/*
 * Draws a boolean sample sequence as a square-wave trace, using an offscreen bitmap that is copied
 * to the screen on paint. DrawSignal rotates the input so the trigger sample moves to the middle
 * index. OnPaint then turns each visible sample into a cell shape (flat low, rising, flat high or
 * falling) chosen from the previous cell, and marks the trigger and red-cursor samples. StartPos
 * scrolls in pixels, the digit sizes set the cell dimensions, and New blanks the trace until the
 * next DrawSignal. BitLabel is a lightweight label that is not a control: a LineCtrl owner paints
 * it and invalidates its rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;

namespace ServiceApps
{
    /// <summary>
    /// The owner must call Paint from its own paint handler and set Parent; without a Parent,
    /// Invalidate and Refresh do nothing.
    /// </summary>
    internal class BitLabel
    {
        public LineCtrl Parent;
        public int Index;
        public Font Font = new Font("Courier New", 12, FontStyle.Bold);
        private Color fBackColor = CalraDor.Display.ColorActiveBack;
        public string Text = "";
        public Color ForeColor = SystemColors.WindowText;
        public Point Location = new Point(0, 0);
        public Size Size = new Size(0, 0);

        /// <summary>
        /// The brushes are static and shared by every BitLabel. Paint uses them for the common
        /// colours and creates a temporary brush only for any other back colour.
        /// </summary>
        private static Brush WhiteBrush = new SolidBrush(Color.White);
        private static Brush YellowBrush = new SolidBrush(Color.Yellow);
        private static Brush BlueBrush = new SolidBrush(Color.Blue);
        private static Brush RedBrush = new SolidBrush(CalraDor.Display.ColorError);
        private static Brush BlackBrush = new SolidBrush(Color.Black);

        public void Dispose()
        {
            Font.Dispose();

        }

        public Color BackColor
        {
            get { return fBackColor; }
            set 
            { 
                fBackColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Text is drawn yellow when ForeColor is yellow, otherwise white on a black back,
        /// otherwise black. Other ForeColor values do not change the text colour.
        /// </summary>
        public void Paint(PaintEventArgs e)
        {
            if (this.BackColor == Color.Blue) e.Graphics.FillRectangle(BlueBrush, Location.X, Location.Y, Size.Width, Size.Height);
            else if (this.BackColor == CalraDor.Display.ColorError) e.Graphics.FillRectangle(RedBrush, Location.X, Location.Y, Size.Width, Size.Height);
            else if (this.BackColor == Color.Black) e.Graphics.FillRectangle(BlackBrush, Location.X, Location.Y, Size.Width, Size.Height);
            else
            {
                Brush NewBrush = new SolidBrush(this.BackColor);
                e.Graphics.FillRectangle(NewBrush, Location.X, Location.Y, Size.Width, Size.Height);
                NewBrush.Dispose();
            }
            if(this.ForeColor == Color.Yellow)e.Graphics.DrawString(Text, Font, YellowBrush, Location.X, Location.Y);
            else if(this.BackColor == Color.Black)e.Graphics.DrawString(Text, Font, WhiteBrush, Location.X, Location.Y);
            else e.Graphics.DrawString(Text, Font, BlackBrush, Location.X, Location.Y);
        }
        public void Invalidate()
        {
            if (Parent != null)
            {

                // Only this label's rectangle is invalidated, so the parent repaints just that
                // area.
                Parent.Invalidate(new Rectangle(Location.X, Location.Y, Size.Width, Size.Height));
            }
        }
        public void Refresh()
        {
            if (Parent != null)
            {
                Invalidate();
                // Update forces the pending invalidated area to paint at once instead of on a
                // later message.
                Parent.Update();
            }
        }
    }
    public class DigitalSignalCtrl : UserControl
    {
        /// <summary>
        /// Zero and One are flat low and flat high cells. Up and Down are cells whose edge falls at
        /// the cell's horizontal middle.
        /// </summary>
        private enum DigitSignEnum { Zero, Up, One, Down };

        private int fxSizeOfOneDigit = 7;
        private int fySizeOfOneDigit = 7;
        Pen scopePen = new Pen(Color.White);
        Pen truePen = new Pen(Color.Yellow);
        Pen redPen = new Pen(CalraDor.Display.ColorError);
        Pen trigPen = new Pen(Color.Yellow);
        /// <summary>
        /// Values holds the rotated samples. After DrawSignal, TriggerPosition is the index of the
        /// trigger sample inside Values.
        /// </summary>
        bool[] Values;
        int TriggerPosition;
        Bitmap bitmapBuffer;
        Graphics graphicsBuffer;
        /// <summary>
        /// fRedLine is the sample index of the red cursor. fStartPos is the horizontal scroll
        /// offset in pixels, not in samples.
        /// </summary>
        private int fRedLine;
        private int fStartPos;
        private bool bNew = false;

        public event DisplayRedDigitDelegate DisplayRedDigit;

        public int RedLine
        {
            get
            {
                return fRedLine;
            }
            set
            {
                fRedLine = value;
                Refresh();
                // Values[fRedLine] is read directly, so once a signal is loaded RedLine must be a
                // valid index into Values.
                if (DisplayRedDigit != null && Values!=null) DisplayRedDigit(Values[fRedLine]);
            }
        }
        public int StartPos
        {
            get
            {
                return fStartPos;
            }
            // Converted to a sample index in OnPaint: StartPos 50 with 7-pixel cells makes sample
            // 7 the first one drawn.
            set
            {
                fStartPos = value;
                Refresh();
            }
        }
        public int xSizeOfOneDigit
        {
            get
            {
                return fxSizeOfOneDigit;
            }
            set
            {
                fxSizeOfOneDigit = value;
                Refresh();
            }
        }

        public int ySizeOfOneDigit
        {
            get
            {
                return fySizeOfOneDigit;
            }
            set
            {
                fySizeOfOneDigit = value;
                Refresh();
            }
        }
        public Color ScopeColor
        {
            get
            {
                return scopePen.Color;
            }
            set
            {
                // A new pen is made for each change, and OnPaint picks it up through DrawDigit.
                scopePen = new Pen(value);
                Refresh();
            }
        }
        public Color TrigColor
        {
            get
            {
                return trigPen.Color;
            }
            set
            {
                trigPen = new Pen(value);
                Refresh();
            }
        }
        public DigitalSignalCtrl()
        {
            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            bitmapBuffer = new Bitmap(Bounds.Width, Bounds.Height);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
        }
        protected override void OnResize(EventArgs e)
        {
            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            if (bitmapBuffer != null) bitmapBuffer.Dispose();
            // The bitmap and its Graphics are rebuilt at the new size, so the offscreen buffer
            // always matches the control's bounds.
            bitmapBuffer = new Bitmap(Bounds.Width, Bounds.Height);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            base.OnResize(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (bitmapBuffer != null) bitmapBuffer.Dispose();
                if (bitmapBuffer != null) bitmapBuffer.Dispose();
                if (scopePen != null) scopePen.Dispose(); 
                if (truePen != null) truePen.Dispose();
                if (redPen != null) redPen.Dispose();
                if (trigPen != null) trigPen.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// With the default 7-pixel cell this is 3, the x offset where edges, the trigger marker
        /// and the red cursor are drawn.
        /// </summary>
        private int xMiddle { get { return fxSizeOfOneDigit / 2; } }
        /// <summary>
        /// Sets bNew so OnPaint clears the buffer and returns without drawing. The next DrawSignal
        /// clears the flag.
        /// </summary>
        public void New()
        {
            bNew = true;
            Refresh();
        }

        public delegate void delTriggerValueChanged(int val);
        public event delTriggerValueChanged TriggerValueChanged;

        /// <summary>
        /// iTriggerPosition must lie in 0..Length-1. Example with 8 samples and trigger 5:
        /// Values[4]=iValues[5], Values[5]=iValues[6], Values[6]=iValues[7], Values[7]=iValues[0],
        /// and so on until Values[3]=iValues[4]. The trigger sample therefore always lands at
        /// Length/2.
        /// </summary>
        public void DrawSignal(bool[] iValues, int iTriggerPosition)
        {
            Values = new bool[iValues.Length];

            int z = iValues.Length / 2;
            int t = iTriggerPosition;
            for (int i = 0; i < iValues.Length; i++)
            {
                Values[z] = iValues[t];
                z++; if (z == iValues.Length) z = 0;
                t++; if (t == iValues.Length) t = 0;
            }

            int iOldTriggerPos = TriggerPosition;
            TriggerPosition = iValues.Length / 2;
            // Because the trigger always sits at Length/2, this event fires only when the sample
            // count changes the middle index, including the first call after the initial 0.
            if (TriggerValueChanged != null && iOldTriggerPos != TriggerPosition) TriggerValueChanged(TriggerPosition);

            bNew = false;
            Refresh();
        }
        /// <summary>
        /// Each cell gets a 2-pixel tick at its top-left with truePen, an optional full-height
        /// trigger line at the middle, the shape itself and, drawn last and on top, the red cursor
        /// line. loc.Y is the high level and loc.Y+ySizeOfOneDigit-1 is the low level.
        /// </summary>
        private void DrawDigit(DigitSignEnum d, bool IsTrig, Point loc, bool bRedLine)
        {
            graphicsBuffer.DrawLine(truePen, loc.X, loc.Y, loc.X + 1, loc.Y);
            if (IsTrig) graphicsBuffer.DrawLine(trigPen, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1, loc.X + xMiddle, loc.Y);

            switch (d)
            {
                case DigitSignEnum.Up:
                    // Rising cell: low from the left edge to the middle, a vertical edge, then
                    // high to the right edge.
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y + fySizeOfOneDigit - 1, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1, loc.X + xMiddle, loc.Y);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y, loc.X + fxSizeOfOneDigit - 1, loc.Y);
                    break;

                case DigitSignEnum.Down:
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y, loc.X + xMiddle, loc.Y);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1, loc.X + fxSizeOfOneDigit - 1, loc.Y + fySizeOfOneDigit - 1);
                    break;

                case DigitSignEnum.One:
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y, loc.X + fxSizeOfOneDigit - 1, loc.Y);
                    break;

                case DigitSignEnum.Zero:
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y + fySizeOfOneDigit - 1, loc.X + fxSizeOfOneDigit - 1, loc.Y + fySizeOfOneDigit - 1);
                    break;
            }

            if (bRedLine) graphicsBuffer.DrawLine(redPen, loc.X + xMiddle, loc.Y, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer is cleared on every paint. The early return for bNew skips both the copy
            // to the screen and base.OnPaint.
            graphicsBuffer.Clear(this.BackColor);

            if (bNew) return;

            if (Values != null)
            {
                DigitSignEnum prevDigit = DigitSignEnum.Zero;
                Point currentLoc = new Point(0, 0);

                int first = fStartPos / xSizeOfOneDigit;
                // The number of drawn cells is Width / xSizeOfOneDigit: a 300-pixel-wide control
                // with 7-pixel cells shows 42 samples, stopping earlier at the end of Values.
                for (int i = first; i < first + this.Size.Width / xSizeOfOneDigit; i++)
                {
                    if (i > Values.Length - 1) break;
                    DigitSignEnum nextDigit = DigitSignEnum.Zero;
                    // The first visible cell has no predecessor on screen, so it is drawn flat at
                    // its own level and never as an edge.
                    if (i == first)
                    {
                        if (Values[i]) nextDigit = DigitSignEnum.One;
                        else nextDigit = DigitSignEnum.Zero;
                    }
                    else switch (prevDigit)
                    {
                        case DigitSignEnum.Zero:
                        case DigitSignEnum.Down:
                            if (Values[i]) nextDigit = DigitSignEnum.Up;
                            else nextDigit = DigitSignEnum.Zero;
                            break;

                        case DigitSignEnum.One:
                        case DigitSignEnum.Up:
                            if (Values[i]) nextDigit = DigitSignEnum.One;
                            else nextDigit = DigitSignEnum.Down;
                            break;
                    }
                    // The trigger and cursor are compared by absolute sample index, so they scroll
                    // with the data and appear only when their sample is visible.
                    DrawDigit(nextDigit, i == TriggerPosition, currentLoc, i == fRedLine);
                    currentLoc.X += fxSizeOfOneDigit;
                    prevDigit = nextDigit;
                }
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Receives the boolean value of the sample under the red cursor each time RedLine is set
        /// while a signal is loaded.
        /// </summary>
        public delegate void DisplayRedDigitDelegate(bool value);
    }
}
