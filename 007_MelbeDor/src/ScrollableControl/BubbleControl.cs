namespace ScrollableControl
{
    using System.Windows.Forms;

    /// <summary>
    /// Scrollable control whose client area is a BubbleClientArea, which shows the bubble it holds.
    /// </summary>
    public class BubbleControl : MyScrollableControl
    {
        private Bubble fBubble;
        // Made once and returned by ClientArea each time, so the client area keeps its bubble
        // state. Made before the base constructor, which already adds ClientArea to Controls.
        private BubbleClientArea fBubbleClientArea = new BubbleClientArea();

        public BubbleControl()
        {
        }

        public override ScrClientArea ClientArea
        {
            get
            {
                return this.fBubbleClientArea;
            }
        }

        public Bubble Bubble
        {
            get
            {
                return this.fBubble;
            }
            set
            {
                this.fBubble = value;
            }
        }
    }
}
