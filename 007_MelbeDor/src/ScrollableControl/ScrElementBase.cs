/*
 * Holds the owning MyScrollableControl and the empty Paint and PaintBubble hooks that
 * ScrClientArea calls for each visible cell.
 */
using System.Drawing;

namespace ScrollableControl
{
    public class ScrElementBase
    {
        MyScrollableControl fParentDiagram;
        protected MyScrollableControl ParentDiagram { get { return fParentDiagram; } set { fParentDiagram = value; } }
        public ScrElementBase(MyScrollableControl par)
        {
            ParentDiagram = par;
        }
        public virtual void Paint(Graphics g, Point current){}
        public virtual void PaintBubble(Graphics g, Point current) {}
    }
}
