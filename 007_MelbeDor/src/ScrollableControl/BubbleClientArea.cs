/*
 * Shows a hint bubble after the mouse rests on a BubbleElement. Each mouse move clears the bubble
 * state of the previous element and arms the 500 ms timer for the element under the cursor.
 * BubbleTimer_Tick, when called, marks the area and the element as bubbling and repaints. Painting
 * then draws the parent BubbleControl's Bubble over the elements.
 */
namespace ScrollableControl
{
    using System.Drawing;
    using System.Windows.Forms;

    public class BubbleClientArea : ScrClientArea
    {
        public bool IsBubble;
        public BubbleElement BubbleElem;
        public Timer BubbleTimer;

        public BubbleClientArea()
        {
            this.BubbleTimer = new Timer();
        }

        /// <summary>
        /// Elements are painted first so the bubble lands on top; Parent must be a BubbleControl or
        /// the cast throws.
        /// </summary>
        protected override void PaintAllElementOnScreen(Graphics g, ref Point LeftUpIndex, ref Point RightDownIndex)
        {
            base.PaintAllElementOnScreen(g, ref LeftUpIndex, ref RightDownIndex);
            BubbleControl BubbleCon = ((BubbleControl) Parent);
            if (this.IsBubble && (BubbleCon.Bubble != null))
            {
                BubbleCon.Bubble.Paint(g, MousePosition);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.BubbleTimer != null))
            {
                this.BubbleTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Disables the timer, so the bubble appears once per rest of the mouse.
        /// </summary>
        public void BubbleTimer_Tick()
        {
            if (this.BubbleElem != null)
            {
                this.IsBubble = true;
                this.BubbleElem.IsBubble = true;
                this.Invalidate();
            }
            this.BubbleTimer.Enabled = false;
        }

        /// <summary>
        /// Any move hides the current bubble; the area is repainted only if a bubble was actually
        /// shown.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.BubbleElem != null)
            {
                this.BubbleElem.IsBubble = false;
                this.BubbleElem.OnBubbleDown();
                this.BubbleTimer.Interval = 500;
                this.BubbleTimer.Enabled = false;
                if (this.IsBubble)
                {
                    this.IsBubble = false;
                    this.Invalidate();
                }
                this.BubbleElem = null;
            }
            // GetItem must return a BubbleElement or null here, or the cast throws.
            BubbleElement elm = (BubbleElement)GetItem(e);
            if (elm != null)
            {
                this.BubbleElem = elm;
                this.BubbleElem.CurrentMousePosition = new Point(e.X, e.Y);
                this.BubbleTimer.Interval = 500;
                this.BubbleTimer.Enabled = true;
                elm.OnBubbleUp();
            }
            base.OnMouseMove(e);
        }
    }
}
