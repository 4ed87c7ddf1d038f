/*
 * Base for one grid cell. It stores its column and row in myIndex, turns them into pixel positions
 * in the client area, and invalidates its own rectangle. Its empty virtual mouse hooks are what
 * ScrClientArea calls. Setting myIndex lets the parent extend its vertical scroll range.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ScrollableControl
{
    public class ScrElement : ScrElementBase
    {
        private MyScrollableControl msc;
        private Point fmyIndex = new Point(0, 0);
        protected int NumberOfPins = 1;
        public int realSize = 1;
        public ScrElement(MyScrollableControl par)
            : base(par)
        {
            msc = par;
        }
        public Point myIndex
        {
            get { return fmyIndex; }
            set 
            {
                fmyIndex = value;
                // Goes through SetScroll, which grows the range only outside
                // BeginUpdate/EndUpdate.
                ParentDiagram.SetScroll(value.Y);
            }
        }
        
        public virtual void OnMouseRightDown() { }
        public virtual void OnMouseDown() { }
        public virtual void OnClick() { }
        public virtual void OnClickTop() { }
        public virtual void OnClickBottom() { }
        public virtual void OnDoubleClick() { }
        public virtual void OnMouseUp() { }
        public virtual void OnMouseMove() { }
        public Point DispPaintLocation
        {
            get { return PaintLocation(new Point(-1,0)); }
        }
        /// <summary>
        /// A negative current.X means the parent's scroll position is used; otherwise current is
        /// the origin. Example: myIndex (5, 7), origin (3, 4) and bmpSize 75 give (150, 225).
        /// </summary>
        public Point PaintLocation(Point current)
        {
            //Scroll的时候就滚动完了导致起始的空白没有
            if (current.X < 0)
                return new Point((myIndex.X - ParentDiagram.AutoScrollPosition.X) * msc.bmpSize, (myIndex.Y - ParentDiagram.AutoScrollPosition.Y) * msc.bmpSize);
            //回溯的时候滚动这里就可以看到
            else
                return new Point((myIndex.X - current.X) * msc.bmpSize, (myIndex.Y - current.Y) * msc.bmpSize);
        }
        protected Rectangle InvalidateRectangle
        {
            get
            {
                // realSize cells wide and NumberOfPins cells tall, at the current scroll position.
                return new Rectangle(DispPaintLocation.X, DispPaintLocation.Y, msc.bmpSize * realSize, msc.bmpSize * NumberOfPins);
            }
        }
        protected bool IsInsideClientArea
        {
            get
            {
                // True when the top-right or bottom-left corner lies strictly inside the client
                // area.
                Rectangle r = InvalidateRectangle;
                return (0 < r.Top && r.Top < ParentDiagram.ClientArea.Height && 0 < r.Right && r.Right < ParentDiagram.ClientArea.Width) ||
                      (0 < r.Bottom && r.Bottom < ParentDiagram.ClientArea.Height && 0 < r.Left && r.Left < ParentDiagram.ClientArea.Width);
            }
        }
        public bool Invalidate()
        {
            ParentDiagram.ClientArea.Invalidate(InvalidateRectangle);
            return true;
        }
        public void Update()
        {
            if (ParentDiagram == null)
                return;
            Invalidate();
            // Makes the area just invalidated paint now, not at the next idle paint.
            ParentDiagram.ClientArea.Update();
        }
        
        public int GetNumberOfPins()
        {
            return NumberOfPins;
        }
    }
}
