/*
 * Paints the parent MyScrollableControl's visible cells and routes input on them; Parent must be a
 * MyScrollableControl, since most members cast it. Painting goes into an offscreen bitmap and then
 * to the screen. After ScrollUp, ScrollDown, ScrollLeft or ScrollRight, the previous frame is
 * shifted by one cell into a second bitmap, only the uncovered band is repainted, and the two
 * bitmaps swap roles. Cell ranges come from the clip rectangle and the parent's
 * AutoScrollPosition, and cells are drawn in three passes: blank, body, bubble. Mouse and click
 * events go to the element under the pointer, or back to the parent through its Fire methods when
 * there is none.
 */
using MelbeDor.Elements;
using System.Drawing;
using System.Windows.Forms;

namespace ScrollableControl
{
    public class ScrClientArea : Control
    {
        public static SolidBrush whiteBrush = new SolidBrush(Color.White);

        Bitmap m_bmpOffscreen = null;
        Bitmap m_scrollOffScreen = null;
        /// <summary>
        /// Backs a one-shot mode flag: the Scroll methods set it, and OnPaint resets it after a
        /// single paint.
        /// </summary>
        enum eScrollEvent
        {
            None,
            Up,
            Down,
            Left,
            Right
        }
        /// <summary>
        /// Arguments of the latest mouse-down, kept because OnClick and OnDoubleClick carry no
        /// position. The cell is looked up again from these coordinates.
        /// </summary>
        MouseEventArgs fMouseDownArg = null;

        /// <summary>
        /// 标识当前的滚动方向
        /// </summary>
        eScrollEvent ScrollEvent = eScrollEvent.None;
        /// <summary>
        /// Left empty so the control is not erased before OnPaint, which draws a full offscreen
        /// bitmap over it.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// Number of cells spanned by pixel, rounded up, plus RailWidth. Example with bmpSize 75
        /// and RailWidth 45: 150 gives 2 + 45 = 47, and 151 gives 3 + 45 = 48.
        /// </summary>
        private int ConvertToIndexRoundUp(int pixel)
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            if (pixel % msc.bmpSize == 0) return (pixel / msc.bmpSize + msc.RailWidth); else return (pixel / msc.bmpSize + 1+msc.RailWidth);
        }
        private int Min(int a, int b, int c)
        {
            return System.Math.Min(a, System.Math.Min(b, c));
        }

        /// <summary>
        /// Afterwards the shared brush is null, so StaticInit must run before any instance paints
        /// again. StaticInit leaves an existing brush alone.
        /// </summary>
        public static void StaticDispose()
        {
             whiteBrush.Dispose();
             whiteBrush = null;
        }

        public static void StaticInit()
        {
            if (whiteBrush == null) whiteBrush = new SolidBrush(Color.White);
        }
        private void PaintWithoutDoubleBuffering(Graphics g, Rectangle clipRect)
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            if (msc.Elements == null) return; // Mono paints the child before the grid is set
            // Turns the clip rectangle into a half-open range of cell indices: LeftUpIndex
            // inclusive, RightDownIndex exclusive.
            Point LeftUpIndex = GetLeftUpIndex(ref clipRect);
            Point mSize = ArraySize;
            Point RightDownIndex = GetRightDownIndex(ref clipRect, ref LeftUpIndex, mSize);                        
            //填充右边
            int widthBound = (mSize.X - msc.AutoScrollPosition.X) * msc.bmpSize;
            if (widthBound < this.Size.Width)            
                g.FillRectangle(whiteBrush, new Rectangle(widthBound, 0, this.Size.Width - widthBound, this.Size.Height));          

            //填充下面
            int heightBound = (mSize.Y - msc.AutoScrollPosition.Y) * msc.bmpSize;
            if (heightBound < this.Size.Height)
                g.FillRectangle(whiteBrush, new Rectangle(0, heightBound, Size.Width, Size.Height - heightBound));
            //填充本体
            PaintAllElementOnScreen(g, ref LeftUpIndex, ref RightDownIndex);       
        }

        /// <summary>
        /// Column and row counts of Elements, as a Point.
        /// </summary>
        private Point ArraySize
        {
            get
            {
                MyScrollableControl msc = (MyScrollableControl)Parent;                              
                return new Point(msc.Elements.GetUpperBound(0) + 1, msc.Elements.GetUpperBound(1) + 1);
            }
        }

        /// <summary>
        /// Exclusive end index: the least of the clip's cell span plus one, the grid size, and a
        /// bound from ConvertToIndexRoundUp. It is then raised to LeftUpIndex so the loops run zero
        /// times instead of backwards. Example: clip width 335, bmpSize 75 and LeftUpIndex.X 1 give
        /// 335/75 + 1 + 1 = 6, against 100 and 4 + 1 + 45 + 1 = 51, so 6.
        /// </summary>
        private Point GetRightDownIndex(ref Rectangle clipRect, ref Point LeftUpIndex, Point mSize)
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            Point RightDownIndex = new Point(Min(clipRect.Width / msc.bmpSize + 1 + LeftUpIndex.X, mSize.X, ConvertToIndexRoundUp(clipRect.Right) + LeftUpIndex.X),
                                             Min(clipRect.Height / msc.bmpSize + 1 + LeftUpIndex.Y, mSize.Y, ConvertToIndexRoundUp(clipRect.Bottom) + LeftUpIndex.Y));
            if (RightDownIndex.Y < LeftUpIndex.Y) RightDownIndex.Y = LeftUpIndex.Y;
            if (RightDownIndex.X < LeftUpIndex.X) RightDownIndex.X = LeftUpIndex.X;

            return RightDownIndex;
        }

        /// <summary>
        /// Scroll origin plus the clip's top-left corner in whole cells. Example:
        /// AutoScrollPosition (1, 4), clip at (150, 75) and bmpSize 75 give (3, 5).
        /// </summary>
        private Point GetLeftUpIndex(ref Rectangle clipRect)
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            return new Point(msc.AutoScrollPosition.X + clipRect.X / msc.bmpSize, msc.AutoScrollPosition.Y + clipRect.Y / msc.bmpSize);
        }

        /// <summary>
        /// Cells are visited from the highest index down, so lower-indexed cells are drawn last and
        /// lie on top where drawings overlap. Bubbles get their own pass after every body, so no
        /// neighbouring body covers them. The point (-1, 0) tells an element to place itself by the
        /// current scroll position (see ScrElement.PaintLocation).
        /// </summary>
        protected virtual void PaintAllElementOnScreen(Graphics g, ref Point LeftUpIndex, ref Point RightDownIndex)
        {            
            MyScrollableControl msc = (MyScrollableControl)Parent;
            Point mSize = ArraySize;
            //先把要画的元素填成白
            for (int X = RightDownIndex.X - 1; X >= LeftUpIndex.X; X--)
                for (int Y = RightDownIndex.Y - 1; Y >= LeftUpIndex.Y; Y--)
                    if ((X >= mSize.X || Y >= mSize.Y || msc.Elements[X, Y] == null))    
                            g.FillRectangle(whiteBrush, new Rectangle((X-msc.AutoScrollPosition.X) * msc.bmpSize, (Y - msc.AutoScrollPosition.Y) * msc.bmpSize, msc.bmpSize, msc.bmpSize));
            //画相应元素本体						
            for (int X = RightDownIndex.X - 1; X >= LeftUpIndex.X; X--)
                for (int Y = RightDownIndex.Y - 1; Y >= LeftUpIndex.Y; Y--)
                    if (X < mSize.X && Y < mSize.Y && msc.Elements[X, Y] != null)                       
                        msc.Elements[X, Y].Paint(g, new Point(-1, 0));

            //画相应元素气泡
            for (int X = RightDownIndex.X - 1; X >= LeftUpIndex.X; X--)
                for (int Y = RightDownIndex.Y - 1; Y >= LeftUpIndex.Y; Y--)
                    if (X < mSize.X && Y < mSize.Y && msc.Elements[X, Y] != null)
                            msc.Elements[X, Y].PaintBubble(g, new Point(-1, 0));
        }

        protected override void OnPaint(PaintEventArgs e)
        {            
            MyScrollableControl msc = (MyScrollableControl)Parent;

            // Created on demand in case a paint arrives before OnResize has allocated them.
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(this.Size.Width, this.Size.Height);
            }
            if (m_scrollOffScreen == null)
                m_scrollOffScreen = new Bitmap(this.Size.Width, this.Size.Height);

            Graphics backScreen;
            // A full paint leaves m_bmpOffscreen holding the frame now on screen, which the shift
            // paths below reuse.
            if (ScrollEvent == eScrollEvent.None)
            {
                //这里要是不新建Graphics的话，先装入m_bmpOffscreen再将整个m_bmpOffscreen装入e.Graphics，依然会闪
                backScreen = Graphics.FromImage(m_bmpOffscreen);
                
                PaintWithoutDoubleBuffering(backScreen, e.ClipRectangle);
                e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
            }
            else
            {
                backScreen = Graphics.FromImage(m_scrollOffScreen);
                switch (ScrollEvent)
                {
                    // Paints two rows starting at the bottom band of the clip first. It then draws
                    // the previous frame one cell higher, which covers everything but the bottom
                    // bmpSize pixels.
                    case eScrollEvent.Down:
                        {                           
                            Rectangle clipRect = new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Bottom - msc.bmpSize, e.ClipRectangle.Width, msc.bmpSize);                        
                            Point LeftUpIndex = GetLeftUpIndex(ref clipRect);                            
                            Point RightDownIndex = GetRightDownIndex(ref clipRect, ref LeftUpIndex,  ArraySize);                          
                            RightDownIndex.Y = LeftUpIndex.Y + 2;                            
                            PaintAllElementOnScreen(backScreen, ref LeftUpIndex, ref RightDownIndex);                            
                            backScreen.DrawImage(m_bmpOffscreen, 0, -1 * msc.bmpSize);
                        }
                        break;
                    // The other shifts draw the previous frame one cell the other way (down for
                    // Up, left for Right, right for Left) and repaint the one-cell band left
                    // uncovered: the top row, the right column or the left column.
                    case eScrollEvent.Up:
                        backScreen.DrawImage(m_bmpOffscreen, 0, msc.bmpSize);
                        PaintWithoutDoubleBuffering(backScreen, new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, msc.bmpSize));                
                        break;
                    case eScrollEvent.Right:
                        backScreen.DrawImage(m_bmpOffscreen, -1 * msc.bmpSize, 0);
                        PaintWithoutDoubleBuffering(backScreen, new Rectangle(e.ClipRectangle.Right - msc.bmpSize, e.ClipRectangle.Y, msc.bmpSize, e.ClipRectangle.Height));

                        break;
                    case eScrollEvent.Left:
                        backScreen.DrawImage(m_bmpOffscreen, msc.bmpSize, 0);
                        PaintWithoutDoubleBuffering(backScreen, new Rectangle(e.ClipRectangle.X, e.ClipRectangle.Y, msc.bmpSize, e.ClipRectangle.Height));
                        break;
                }
                // Once the new frame is shown the bitmaps swap, so m_bmpOffscreen again holds what
                // is on screen for the next shift, and m_scrollOffScreen becomes scratch.
                e.Graphics.DrawImage(m_scrollOffScreen, 0, 0);
                Bitmap swap = m_scrollOffScreen;
                m_scrollOffScreen = m_bmpOffscreen;
                m_bmpOffscreen = swap;
            }
            // Reset after every paint, so a scroll mode applies to one paint only.
            ScrollEvent = eScrollEvent.None;
            backScreen.Dispose();
        }

        protected override void OnResize(System.EventArgs e)
        {
            // Bitmaps are skipped at zero width or height, since Bitmap rejects those sizes.
            // Otherwise both are reallocated only when the size differs; their old contents are
            // dropped, which is why Refresh follows.
            if (Size.Width > 0 && Size.Height > 0)
            {
                if (m_bmpOffscreen == null)
                {
                    m_bmpOffscreen = new Bitmap(this.Size.Width, this.Size.Height);
                    m_scrollOffScreen = new Bitmap(this.Size.Width, this.Size.Height);
                }
                else if (m_bmpOffscreen.Width != Width || m_bmpOffscreen.Height != Height)
                {
                    m_bmpOffscreen.Dispose();
                    m_scrollOffScreen.Dispose();
                    m_bmpOffscreen = new Bitmap(this.Size.Width, this.Size.Height);
                    m_scrollOffScreen = new Bitmap(this.Size.Width, this.Size.Height);
                }
            }
            Refresh();
            base.OnResize(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_bmpOffscreen != null) m_bmpOffscreen.Dispose();
                if (m_scrollOffScreen != null) m_scrollOffScreen.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Like the clip-based index methods, but covers the whole area and adds two spare cells
        /// past the edge. Example: 335x280 area, bmpSize 75, position (1, 4) and a 100x20 grid give
        /// LeftUpIndex (1, 4) and RightDownIndex (min(4+2+1, 100), min(3+2+4, 20)) = (7, 9).
        /// Elements must be set.
        /// </summary>
        public void GetItemsToOnDisplay(out Point mSize, out Point LeftUpIndex, out Point RightDownIndex)
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            mSize = new Point(msc.Elements.GetUpperBound(0) + 1, msc.Elements.GetUpperBound(1) + 1);
            LeftUpIndex = new Point(msc.AutoScrollPosition.X,msc.AutoScrollPosition.Y);
            RightDownIndex = new Point(System.Math.Min(Size.Width / msc.bmpSize + 2 + LeftUpIndex.X, mSize.X), System.Math.Min(Size.Height / msc.bmpSize + 2 + LeftUpIndex.Y, mSize.Y));
        }

        /// <summary>
        /// Element under a mouse position, or null when the cell lies outside the grid, past any
        /// of its edges.
        /// </summary>
        protected ScrElement GetItem(MouseEventArgs e)
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            // Example: e.X 160, bmpSize 75 and AutoScrollPosition.X 1 give column 160/75 + 1 = 3.
            int x = e.X/msc.bmpSize + msc.AutoScrollPosition.X;
            int y = e.Y/msc.bmpSize + msc.AutoScrollPosition.Y;
            if (x >= 0 && y >= 0 && x < msc.Elements.GetUpperBound(0) + 1 && y <msc.Elements.GetUpperBound(1) + 1)
                return msc.Elements[x, y];
            return null;
        }

        public ScrElement MouseDownItem
        {
            get
            {
                // Resolved against the current scroll position, so after a scroll it can name a
                // different element than the one pressed.
                if (fMouseDownArg == null) return null;
                return GetItem(fMouseDownArg);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys pressed while this child has focus are passed on so the parent's key handlers
            // see them.
            if (Parent is MyScrollableControl)
                ((MyScrollableControl)Parent).FireOnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (Parent is MyScrollableControl)
                ((MyScrollableControl)Parent).FireOnKeyUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {            
            // Focus is taken so that key events come to this control, which forwards them to the
            // parent.
            Focus();
            //这里记录是为了判断之后点击了左边还是右边
            fMouseDownArg = e;
            ScrElement item = GetItem(e);
            // An element other than EmptyElement gets OnMouseDown. On a right press, any element,
            // EmptyElement included, gets OnMouseRightDown. A press on no element, or a non-right
            // press on an EmptyElement, goes to the parent.
            if (item != null && (!(item is EmptyElement) || e.Button == MouseButtons.Right) )
                if (e.Button == MouseButtons.Right)
                    item.OnMouseRightDown();
                else
                    item.OnMouseDown();
            else
                ((MyScrollableControl)Parent).FireMouseDown(e);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {            
            // Goes to the element under the pointer, or to the parent when the pointer is outside
            // the grid or over a null cell.
            ScrElement item = GetItem(e);
            if (item != null)
                item.OnMouseMove();
            else
                ((MyScrollableControl)Parent).FireMouseMove(e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ScrElement item = GetItem(e);
            if(item != null)
                item.OnMouseUp();
            else
                ((MyScrollableControl)Parent).FireMouseUp(e);
        }

        protected bool GetClickLeft(MouseEventArgs e) 
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            // Whether the point lies in the left half of its cell. Example with bmpSize 75: x 110
            // gives 110 % 75 = 35 < 37, so left; x 115 gives 40, so right. GetClickTop does the
            // same vertically.
            return e.X % msc.bmpSize < msc.bmpSize / 2;
        }

        protected bool GetClickTop(MouseEventArgs e) 
        {
            MyScrollableControl msc = (MyScrollableControl)Parent;
            return e.Y % msc.bmpSize < msc.bmpSize / 2;
        }

        // 点击动作现在弄得挺复杂的
        // 原本是MouseDown 和 DoubleClick 事件
        // 但是MouseDown会多次触发；但DoubleClick不会有Move状况 无它才会出现 可是只能检测到双击
        // 为了兼顾这两件事 现弄到OnClick了 但是点击的OnClick顺序为先OnMouseDown、再OnMouseUp，然后OnClick
        // 为了获得这个事件的触发发生时刻，但是在OnMouseDown中记录e
        // 将所有方法都接管过来
        protected override void OnClick(System.EventArgs e)
        {
              
            // Dispatch uses the mouse-down position. A press in the cell's left half first raises
            // OnClickTop or OnClickBottom by vertical half; a right-half press raises neither.
            // OnClick always follows. When no element lies under the press, the parent's
            // OnDoubleClick is raised.
            if (fMouseDownArg != null)
            {
                ScrElement item = GetItem(fMouseDownArg);
                if (item != null)
                {
                    if (GetClickLeft(fMouseDownArg))
                        if (GetClickTop(fMouseDownArg))
                            item.OnClickTop();
                        else
                            item.OnClickBottom();
                    item.OnClick();
                }
                else
                {
                    ((MyScrollableControl)Parent).FireDoubleClick(e);
                }
            }
        }

        protected override void OnDoubleClick(System.EventArgs e)
        {
            MyScrollableControl msc =(MyScrollableControl)Parent;
            // The parent's hook runs first on every double click, even off the grid, and before
            // the element's own OnDoubleClick.
            msc.OnClientAreaDoubleClick();
            if (fMouseDownArg != null)
            {
                ScrElement item = GetItem(fMouseDownArg);
                if (item != null)
                {
                    item.OnDoubleClick();
                }
            }
        }

        /// <summary>
        /// Refresh repaints at once, so OnPaint runs while ScrollEvent still holds this direction.
        /// Each call shifts the picture by exactly one cell.
        /// </summary>
        public void ScrollUp()
        {
            ScrollEvent = eScrollEvent.Up;
            Refresh();
        }
        public void ScrollDown()
        {
            ScrollEvent = eScrollEvent.Down;
            Refresh();
        }
        public void ScrollLeft()
        {
            ScrollEvent = eScrollEvent.Left;
            Refresh();
        }
        public void ScrollRight()
        {
            ScrollEvent = eScrollEvent.Right;
            Refresh();
        }
    }
}
