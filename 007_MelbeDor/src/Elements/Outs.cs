/*
 * Supplies the shared look of output coils: a selection-aware background and a small circle
 * centred on the cell, with a lead line from the left edge. PerformDrawing does not call the base,
 * so the circle takes the place of the RightHandElement box and mnemonic.
 */
namespace MelbeDor.Elements
{
    using System.Drawing;

    public abstract class Outs : RightHandElement
    {
        protected override void DrawBackground(Graphics g, Point current)
        {
            SolidBrush backBrush = LocalBackBrush;
            var pt = PaintLocation(current);
            if (GetIsSelected())
            {
                // A selected cell gets the yellow background instead of the local one.
                backBrush = YellowBrush;
            }

            g.FillRectangle(backBrush, new Rectangle(pt.X, pt.Y, ldc.bmpSize, ldc.bmpSize));
            base.DrawBackground(g, current);
        }

        protected override void PerformDrawing(Graphics g, Point current, Pen mainPen, Brush backBrush)
        {
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;
            int innerLeft = (ldc.mid - (ldc.bmpSize / 9));
            // The circle diameter is 2 * (bmpSize / 9), centred on mid. Integer division rounds it
            // down, so bmpSize 100 gives 2 * 11 = 22.
            int innerWidth = 2 * (ldc.bmpSize / 9);
            DrawEllipse(mainPen, new Rectangle(ptLeft + innerLeft, ptTop + innerLeft, innerWidth, innerWidth), g, false);
            // The lead line stops one pixel before the left side of the circle.
            DrawLine(mainPen, ptLeft, ptTop + ldc.mid, ptLeft + innerLeft - 1, ptTop + ldc.mid, g, true);
        }

        public Outs(LadderDiagramCtrl par)
            : base(par)
        {
            // Coil addresses may be a bit or a bit plus offset, and the Direct modifier is
            // allowed.
            fName.TypeEnable.Bit = true;
            fName.ModifierEnable.Direct = true;
            fName.TypeEnable.BitAndOffset = true;
        }
    }
}
