namespace ScrollableControl
{
    using System.Windows.Forms;

    /// <summary>
    /// Scrollable control whose client area is a BubbleClientArea, which shows the bubble it holds.
    /// </summary>
    public class BubbleControl : MyScrollableControl
    {
        private Bubble fBubble;
        private BubbleClientArea fBubbleClientArea;

        public BubbleControl()
        {
            // Made once and returned by ClientArea each time, so the client area keeps its bubble
            // state.
            this.fBubbleClientArea = new BubbleClientArea();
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
