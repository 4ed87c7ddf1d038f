/*
 * Element that can show a hint box near the cursor. It draws the box only when both this element
 * and its BubbleClientArea have IsBubble set, which the area's timer does after the mouse rests.
 * Derived elements supply the text through CalcBubbleText and can react through OnBubbleUp and
 * OnBubbleDown.
 */
namespace ScrollableControl
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class BubbleElement : ScrElement
    {
        public bool IsBubble;
        public Point CurrentMousePosition = new Point(0, 0);

        private MyScrollableControl msc;

        public BubbleElement(MyScrollableControl par) : base(par)
        {
            this.msc = par;
        }
        
        public virtual void OnBubbleUp()
        {
        }

        public virtual void OnBubbleDown()
        {
        }

        public virtual string CalcBubbleText()
        {
            // The base gives no text, so PaintBubble throws when Split is called on it.
            return null;
        }

        /// <summary>
        /// Draws only the yellow box and its border, not the text, and only when the first line is
        /// non-empty.
        /// </summary>
        public virtual void FillBubbletext(Graphics g, Rectangle BubbleRectangle, string[] ArrayBubbleText)
        {
            if ((ArrayBubbleText.Length != 0) && (ArrayBubbleText[0].Length > 0))
            {
                Brush brush = new SolidBrush(Color.LightYellow);
                g.FillRectangle(brush, BubbleRectangle);
                g.DrawRectangle(new Pen(Color.Black), BubbleRectangle);
                brush.Dispose();
            }
        }

        /// <summary>
        /// The box sits 5 px right of and above the cursor, one line of LittleFont.Size × 1.6 per
        /// text line and 3 × bmpSize wide. With 2 lines, font size 10 and the cursor at y 20, the
        /// height is 32 and the top would be -17, so the box moves to y 45, below the cursor. If
        /// the box would pass the right edge, it moves left of the cursor.
        /// </summary>
        public override void PaintBubble(Graphics g, Point current)
        {
            if (this.IsBubble && ((BubbleClientArea)ParentDiagram.ClientArea).IsBubble)
            {
                string[] TextInBubble = CalcBubbleText().Split('\n');
                int height = (TextInBubble.Length * ((int)(this.msc.LittleFont.Size * 1.6)));
                int UnitSn = this.ParentDiagram.bmpSize;
                Rectangle BubbleRectangle = new Rectangle(this.CurrentMousePosition.X + 5, (this.CurrentMousePosition.Y - height) - 5, 3 * UnitSn, height);
                if ((this.CurrentMousePosition.Y - height) - 5 < 1)
                {
                    BubbleRectangle = new Rectangle(BubbleRectangle.X, (BubbleRectangle.Y + 30) + height, BubbleRectangle.Width, BubbleRectangle.Height);
                }
                if (((this.CurrentMousePosition.X + 6) + (3 * UnitSn)) > this.ParentDiagram.ClientArea.Width)
                {
                    BubbleRectangle = new Rectangle((BubbleRectangle.X - 15) - (3 * UnitSn), BubbleRectangle.Y, BubbleRectangle.Width, BubbleRectangle.Height);
                }
                FillBubbletext(g, BubbleRectangle, TextInBubble);
            }
        }
    }
}
