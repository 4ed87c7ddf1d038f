/*
 * Hosts a scrollable grid of ScrElement cells, each bmpSize pixels square, with a vertical and a
 * horizontal scrollbar along the right and bottom edges, a row-number rail on the left, and a
 * ScrClientArea child that paints the cells. Scrollbar changes flow through
 * ScrollBar_ValueChanged, which asks the client area for either a one-cell shifted repaint or a
 * full refresh, and then redraws the rail. AutoScrollPosition reads and writes the scroll origin
 * through the scrollbars and records each accepted position in backwardList. The client area reads
 * Elements, bmpSize, RailWidth and AutoScrollPosition from here, and sends unhandled input back
 * through the Fire methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ScrollableControl
{
    // scrollbar大小 当ScrollPosition为0的时候只看到变量表
    // scrollbar的Maximum属性 从0开始到最大值 但当滚到最大值的时候 看到的不一定大
    // 看到的起始索引 = scrollbar
    // scrollbar的LargerChange 
    // 缩放的时候会发生什么 轨道向两边扩展(控制点坐标)
    // 看到的终止索引先不考虑
    //pos的getset挺杂乱的
    public class MyScrollableControl : Control
    {

        //一开始有几行元素
        public const int InitialArraySizeX = 100;
        public const int InitialArraySizeY = 3;
        /// <summary>
        /// Shared across instances. RefreshRail sets it to the background color to erase a label
        /// box and back to black to draw the number, so it is black between calls.
        /// </summary>
        private static SolidBrush BlackBrush = new SolidBrush(Color.Black);

        //参数初始化
        public int bmpSize = 75;
        /// <summary>
        /// These defaults equal what SetScaleFactor derives for bmpSize 75 (75/3 = 25, 4*75/5 = 60,
        /// 75/15 = 5, 14*75/15 = 70, 75/2 = 37). The constructor recomputes them through
        /// SetScaleFactor.
        /// </summary>
        public int top = 25;
        public int bottom = 60;
        public int left = 5;
        public int right = 70;
        public int mid = 37;
        /// <summary>
        /// Seven text offsets in pixels. SetScaleFactor replaces them with values scaled by
        /// bmpSize/75.
        /// </summary>
        public Point[] StringPoint = new Point[]{ new Point(1, -1), new Point(1, 11), new Point(7 , 24), new Point(7 , 37), new Point(7 , 49), new Point(1, 62), new Point(1, 74)};

        public Font LittleFont = new Font(FontFamily.GenericMonospace, 7.6f, FontStyle.Regular);
        public Font BigFont = new Font(FontFamily.GenericMonospace, 9, FontStyle.Bold);

        //控件
        private VScrollBar VerticalScrollBar = new VScrollBar();
        private HScrollBar HorizontalScrollBar = new HScrollBar();
        private ScrClientArea fClientArea = new ScrClientArea();

        /// <summary>
        /// Scrollbar values seen at the previous ValueChanged, compared with the new values to tell
        /// a one-step scroll from a jump.
        /// </summary>
        private int oldVertical, oldHorizontal;

        //背景宽度
        public int RailWidth = 45;
        private static int RailLineWidth = 2;

        private bool fAutoScroll = true;
        /// <summary>
        /// Width is the vertical scrollbar's thickness and Height the horizontal one's.
        /// RefreshMargin subtracts them from the control size to place the client area.
        /// </summary>
        private Size fAutoScrollMargin = new Size(20, 20);
        private static Pen DarkGreenPen = new Pen(Color.Green);        

        /// <summary>
        /// Indexed [column, row]: dimension 0 sets the horizontal scrollbar range and dimension 1
        /// holds the rows.
        /// </summary>
        private ScrElement[,] fElements;

        private bool fUpdatingElements = false;

        //应该是为了窗体缩小只丢失前景的绘图，后景和过去应该是固定部分
        private bool fContexMenuPoppedUp = false;
        /// <summary>
        /// backwardList receives each position accepted by the AutoScrollPosition setter. In this
        /// class forwardList is only cleared, by ResetHistory.
        /// </summary>
        protected List<Point> backwardList = new List<Point>();
        protected List<Point> forwardList = new List<Point>();

        //坐标起始点
        private Point fAutoScrollPosition = new Point(0, 0);
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (LittleFont != null) LittleFont.Dispose();
                if (BigFont != null) BigFont.Dispose();
                if (VerticalScrollBar != null) VerticalScrollBar.Dispose();
                if (HorizontalScrollBar != null) HorizontalScrollBar.Dispose();
                
                if (BigFont != null) BigFont.Dispose();
                if (LittleFont != null) LittleFont.Dispose();
                if (fClientArea != null) fClientArea.Dispose();
            }
            base.Dispose(disposing);
        }
        public bool NotOnTheScreen(int line)
        {
            // Compares a row index with the visible row range. Example: with AutoScrollPosition.Y
            // 5, height 300 and bmpSize 75, rows 5 through 9 (9 = 5 + 300/75) count as on screen
            // and all others as off.
            return line < AutoScrollPosition.Y || line > AutoScrollPosition.Y + Size.Height / bmpSize;
        }

        public virtual void OnClientAreaDoubleClick()
        {
            return;
        }
        public override void Refresh()
        {
            // Repaints the client area before this control, whose OnPaint then redraws the rail.
            ClientArea.Refresh();
            base.Refresh();
        }
        public virtual ScrClientArea ClientArea
        {
            get { return fClientArea; }
        }
        // 构造函数 设置控件界面显示
        public MyScrollableControl()
        {
            // Order matters: scale values and fonts must exist before RefreshMargin and
            // RefreshRail use RailWidth and LittleFont, and the scrollbars and client area must be
            // children before they are laid out.
            RailWidth = (int)(bmpSize * 0.6 + 0.5);
            SetScaleFactor();
            Controls.Add(VerticalScrollBar);
            Controls.Add(HorizontalScrollBar);
            Controls.Add(ClientArea);
            RefreshMargin();
            RefreshRail();
            //背景色 文字色
            BackColor = Color.White;
            ForeColor = Color.White;
            //没计算出来ClientArea的大小需要RefreshMargin之类方法 感觉没什么特别意义
            ClientArea.Location = new Point(RailWidth, 0);
            ClientArea.BackColor = Color.White;
            VerticalScrollBar.ValueChanged += ScrollBar_ValueChanged;
            HorizontalScrollBar.ValueChanged += ScrollBar_ValueChanged;
            // Sets the starting vertical range with the same index + LargeChange + 10 shape that
            // SetScroll uses, with 3 as the index. With the WinForms default LargeChange of 10
            // this is 23.
            VerticalScrollBar.Maximum = 3 + VerticalScrollBar.LargeChange + 10;
            ((BubbleClientArea)ClientArea).BubbleTimer.Tick +=BubbleTimer_Tick;
        }

        /// <summary>
        /// Forwards ticks of the client area's timer to it. The constructor's cast requires
        /// ClientArea, a virtual property, to return a BubbleClientArea; otherwise construction
        /// throws InvalidCastException.
        /// </summary>
        private void BubbleTimer_Tick(object sender, System.EventArgs e)
        {
            ((BubbleClientArea)ClientArea).BubbleTimer_Tick();
        }
        /// <summary>
        /// Recomputes cell geometry, rail width, text offsets and fonts from bmpSize, so it must
        /// run again whenever bmpSize changes. Example for bmpSize 150: top 50, bottom 120, left
        /// 10, right 140, mid 75, RailWidth (int)(90.5) = 90.
        /// </summary>
        public void SetScaleFactor()
        {
            //这是在物理设备空间中设定的，因为触摸面板

            top = bmpSize / 3;
            bottom = 4 * bmpSize / 5;
            left = bmpSize / 15;
            right = 14*bmpSize / 15;
            mid = bmpSize / 2;
            
            RailWidth = (int)(bmpSize * 0.6 + 0.5);
            // Keeps the client area just right of the rail at its new width.
            ClientArea.Location = new Point(RailWidth, ClientArea.Location.Y);
            //挑选录入字体
            System.Drawing.Text.InstalledFontCollection infc = new System.Drawing.Text.InstalledFontCollection();
            // Uses Tahoma when an installed family has exactly that name; otherwise it uses the
            // generic monospace family.
            System.Drawing.FontFamily[] ffs = infc.Families;
            System.Drawing.FontFamily ff = FontFamily.GenericMonospace;
            for (int i = 0; i < ffs.Length; i++)
            {
                if (ffs[i].Name == "Tahoma")
                    ff = ffs[i];
            }

            //刷新字符地址，以及字体
            StringPoint = new Point[]{ new Point(bmpSize / 75, -1 * bmpSize / 75), new Point(bmpSize / 75, 11 * bmpSize / 75), new Point(7 * bmpSize / 75, 24 * bmpSize / 75), new Point(7 * bmpSize / 75, 35 * bmpSize / 75), new Point(7 * bmpSize / 75, 46 * bmpSize / 75), new Point(bmpSize / 75, 62 * bmpSize / 75), new Point(bmpSize / 75, 74 * bmpSize / 75) };

            // StringPoint above multiplies before dividing, so integer division keeps precision
            // (24*150/75 = 48). Font sizes scale with bmpSize but have a floor of 1 point, because
            // Font rejects sizes of zero or less. bmpSize 75 gives about 7.87 and 9.09 points.
            if (bmpSize / 9.54f > 1)
                LittleFont = new Font(ff, bmpSize / 9.53f, FontStyle.Regular);
            else
                LittleFont = new Font(ff, 1, FontStyle.Regular);

            if ((2 * bmpSize / 16.5f) > 1)
            {
                BigFont = new Font(ff, 2 * bmpSize / 16.5f, FontStyle.Bold);
            }
            else
                BigFont = new Font(ff, 1, FontStyle.Bold);
        }

        //当绘图对应的移动点变化的时候就刷新右边和下边的表格
        private void ScrollBar_ValueChanged(object sender, System.EventArgs e)
        {
            // A change of more than one step on either bar repaints everything. A single step is
            // handed to the client area as a one-cell shift, with vertical checked before
            // horizontal. The shift repaint in ScrClientArea.OnPaint assumes exactly one cell
            // moved, which is why larger moves take the full Refresh.
            if ((Math.Abs(VerticalScrollBar.Value - oldVertical) > 1) || Math.Abs(HorizontalScrollBar.Value - oldHorizontal) > 1)
                ClientArea.Refresh();
            else if (VerticalScrollBar.Value > oldVertical)
                ClientArea.ScrollDown();
            else if (VerticalScrollBar.Value < oldVertical)
                ClientArea.ScrollUp();
            else if (HorizontalScrollBar.Value > oldHorizontal)
                ClientArea.ScrollRight();
            else if (HorizontalScrollBar.Value < oldHorizontal)
                ClientArea.ScrollLeft();
            // Stored after dispatch so the next event compares against this one.
            oldVertical = VerticalScrollBar.Value;
            oldHorizontal = HorizontalScrollBar.Value;
            AfterScrollBarValueChanged();
            RefreshRail();
        }

        //刷新右边框的index表格
        protected void RefreshRail()
        {
            // The rail is shown only while the horizontal scrollbar is at 0, and then the client
            // area is narrowed and moved to its right. The rail is drawn through CreateGraphics,
            // so nothing persists; OnPaint and each scroll call this again.
            if (HorizontalScrollBar.Value == 0)
            {

                ClientArea.Width = Size.Width - RailWidth - fAutoScrollMargin.Width;
                ClientArea.Location = new Point(RailWidth, ClientArea.Location.Y);
                using (Graphics g = CreateGraphics())
                {
                    // Label box height comes from the font size scaled by horizontal DPI over 96.
                    // Ydiff centres that box in a bmpSize row.
                    int dy = (int)(1.35 * LittleFont.Size * g.DpiX / 96 + 0.5);
                    int Ydiff = (bmpSize - dy) / 2 - 1;
                    int h = Height / bmpSize + 1;
                    // Example with RailWidth 45: offset 45*7/100 = 3 and text width 45 - 6 - 2 =
                    // 37. h = Height/bmpSize + 1 also covers a partly visible last row.
                    int offset = RailWidth * 7 / 100;
                    //这里其实是没算两边的宽度，算文字能打多宽
                    int width = RailWidth - 2 * offset - RailLineWidth;
                    Rectangle r = new Rectangle(Location.X + offset, Location.Y + Ydiff, width, dy);
                    StringFormat className = new StringFormat();
                    className.Alignment = StringAlignment.Far;
                    // Draws the rail's right border as RailLineWidth one-pixel vertical lines in
                    // the columns just left of Location.X + RailWidth.
                    for (int i = 0; i < RailLineWidth; i++)
                        g.DrawLine(DarkGreenPen, Location.X + RailWidth - (i + 1), 0, Location.X + RailWidth - (i + 1), Height);
                    for (int i = 0; i < h; i++)
                    {
                        int y = Location.Y + Ydiff + bmpSize * i;
                        if (y < Location.Y + Size.Height)
                        {
                            r.Location = new Point(r.Location.X, y);
                            // Blanks the label box in the background color first so the previous
                            // number does not show through the new one.
                            BlackBrush.Color = BackColor;
                            g.FillRectangle(BlackBrush, r);
                            BlackBrush.Color = Color.Black;
                            // Labels start at the vertical scrollbar value, which equals
                            // AutoScrollPosition.Y, so on-screen row i is labelled Value + i.
                            g.DrawString((VerticalScrollBar.Value + i).ToString(), LittleFont, BlackBrush, r, className);
                        }
                    }
                }
            }
            else if (ClientArea.Location.X != Location.X)
            {//没在最上面的时候绘图的起始点是左边
                // Once the control is scrolled horizontally, the rail is hidden and the client
                // area takes the full width left of the vertical scrollbar. The check avoids
                // moving it again on every call.
                ClientArea.Location = new Point(Location.X, ClientArea.Location.Y);
                ClientArea.Width = Size.Width - fAutoScrollMargin.Width;
            }
        }
        protected virtual void AfterScrollBarValueChanged() { }

        //控制控件改变大小时的方法 这样两个scrollbar会随着移动
        private void RefreshMargin()
        {
            // Example: size 400x300, margin 20x20 and RailWidth 45 put the vertical bar at x 380
            // with height 280, the horizontal bar at y 280 with width 380, and give a 335x280
            // client area.
            VerticalScrollBar.Location = new Point(Size.Width - fAutoScrollMargin.Width, 0);
            VerticalScrollBar.Size = new Size(fAutoScrollMargin.Width, Size.Height - fAutoScrollMargin.Height);
            HorizontalScrollBar.Location = new Point(0, Size.Height - fAutoScrollMargin.Height);
            HorizontalScrollBar.Size = new Size(Size.Width - fAutoScrollMargin.Width, fAutoScrollMargin.Height);
            int width = Size.Width - RailWidth - fAutoScrollMargin.Width;
            // Matches RefreshRail: while scrolled horizontally, the rail's width is given back to
            // the client area.
            if (HorizontalScrollBar.Value > 0)
                width = Size.Width - fAutoScrollMargin.Width;
            ClientArea.Size = new Size(width, Size.Height - fAutoScrollMargin.Height);
        }

        //最大最小值设置 开启滚动条（scrollbar出现在右侧）
        public int HorizontalScrollBarMaxValue
        {
            get
            {
                // Largest value a user can reach by dragging or paging, Maximum - LargeChange + 1.
                // Example: Maximum 23 with LargeChange 10 gives 14.
                return HorizontalScrollBar.Maximum - HorizontalScrollBar.LargeChange + 1;
            }
        }
        public int HorizontalScrollBarMinValue
        {
            get
            {
                return VerticalScrollBar.Minimum;
            }
        }
        public int VerticalScrollBarMaxValue
        {
            get
            {
                //确认不是+
                return VerticalScrollBar.Maximum - VerticalScrollBar.LargeChange + 1;
            }
        }
        public int VerticalScrollBarMinValue
        {
            get
            {
                return VerticalScrollBar.Minimum;
            }
        }
        public virtual bool AutoScroll
        {
            get
            {
                return fAutoScroll;
            }
            set
            {
                fAutoScroll = value;
            }
        }
        public Size AutoScrollMargin
        {
            get { return fAutoScrollMargin; }
            set
            {
                fAutoScrollMargin = value;
                RefreshMargin();
            }
        }
        public void ResetHistory()
        {
            backwardList.Clear();
            forwardList.Clear();
        }

        //滚动条可以到达的最大值
        protected bool ProtSetAutoScroll(Point p)
        {
            // Moves the scrollbars to p and reports whether a repaint was requested. X is
            // one-based (scrollbar value p.X - 1) and is ignored unless 1 <= p.X <= Maximum. Y is
            // taken when it lies within Minimum..Maximum, and then always counts as a change.
            // Setting a scrollbar Value fires ValueChanged, so ScrollBar_ValueChanged runs before
            // the Invalidate here.
            bool refresh = false;
            if (p.X <= HorizontalScrollBar.Maximum && 0 < p.X)
            {
                if (HorizontalScrollBar.Value != p.X - 1)
                    refresh = true;
                HorizontalScrollBar.Value = (p.X - 1 < 0) ? 0 : p.X - 1;
            }
            if (p.Y >= VerticalScrollBar.Minimum && p.Y <= VerticalScrollBar.Maximum)
            {
                VerticalScrollBar.Value = p.Y;
                refresh = true;
            }
            if (refresh)
            {
                ClientArea.Invalidate();
            }
            return refresh;
        }

        //外部引用实现滚动功能 因为走scrollHistory的线路（一次都不point逆序一次屏幕坐标）而scollHistory
        public Point AutoScrollPosition
        {
            get
            {
                // X is offset by one so that ProtSetAutoScroll's p.X - 1 restores the same
                // scrollbar value. Reading the position and writing it back leaves the horizontal
                // bar unchanged.
                return new Point(HorizontalScrollBar.Value + 1, VerticalScrollBar.Value);
            }
            set
            {
                // Only positions that changed the horizontal value, or had an in-range Y, are
                // recorded in backwardList.
                if (ProtSetAutoScroll(value))
                    backwardList.Add(value);
            }
        }

        public new Size Size
        {
            get { return base.Size; }
            set
            {
                // Hides Control.Size so that setting the size through this type also lays out the
                // scrollbars and client area again. OnResize does the same for other size changes.
                base.Size = value;
                RefreshMargin();
            }
        }
        protected override void OnResize(System.EventArgs e)
        {
            RefreshMargin();
            base.OnResize(e);
        }
        public ScrElement[,] Elements
        {
            get { return fElements; }
            set
            {
                fElements = value;
                // Requires a non-null array. The horizontal Maximum is the last column index plus
                // LargeChange plus 10. With 100 columns and LargeChange 10 it is 119, and the
                // highest reachable value is 110.
                HorizontalScrollBar.Maximum = value.GetUpperBound(0) + HorizontalScrollBar.LargeChange + 10;
            }
        }
        public void BeginUpdate()
        {
            // While the flag is set, SetScroll ignores calls, so indices assigned in bulk do not
            // adjust the range one by one. EndUpdate then applies a single adjustment.
            fUpdatingElements = true;
        }
        public void EndUpdate()
        {
            fUpdatingElements = false;
            // Passes the second-to-last row index of Elements, so Elements must be set.
            SetScroll(Elements.GetUpperBound(1) - 1);
        }
        public void SetScroll(int elemIndex)
        {
            if (!fUpdatingElements)
            {
                // Example: index 50 with LargeChange 10 gives 70. Here the range only grows, never
                // shrinks.
                int max = elemIndex + HorizontalScrollBar.LargeChange + 10;
                //让他多跑一段
                if (max > VerticalScrollBar.Maximum)
                    VerticalScrollBar.Maximum = max;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Redraws the rail on every paint, since the rail's CreateGraphics drawing is lost
            // when the control repaints.
            RefreshRail();
        }
        public bool ContextMenuPoppedUp
        {
            get { return fContexMenuPoppedUp; }
            set { fContexMenuPoppedUp = value; }
        }
        public void FireMouseDown(MouseEventArgs e)
        {
            // These let the client area raise this control's protected input handlers, so
            // overrides of OnMouseDown and the rest see events on cells without an element.
            this.OnMouseDown(e);
        }
        public void FireClick(EventArgs e)
        {
            this.OnClick(e);
        }
        public void FireDoubleClick(EventArgs e)
        {
            this.OnDoubleClick(e);
        }
        public void FireMouseUp(MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }
        public void FireMouseMove(MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }
        public void FireOnKeyUp(KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }
        public void FireOnKeyDown(KeyEventArgs e)
        {
            this.OnKeyDown(e);
        }
    }
}
