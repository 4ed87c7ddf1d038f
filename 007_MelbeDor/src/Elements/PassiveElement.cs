/*
 * Base for cells that carry no command of their own. Tinting, image state and edge refresh are
 * routed to the DoPassive helpers. DrawImage picks a black or green pen and hands it to
 * PerformDrawImage, which draws nothing unless a subclass overrides it.
 */
namespace MelbeDor.Elements
{
    using System.Drawing;

    public abstract class PassiveElement : LadderElement
    {
        public override bool Tint(int tintColor) => DoPassiveTint(tintColor);

        protected override CurrentImageEnum CurrentImage => DoPassiveCurrentImage;

        public override void RefreshEdgeValues()
        {
            // The cell is taken out of the diagram's BludChanged collection before the helper
            // recomputes its edges, the same order Right and RightHandElement use.
            ParentDiagram.BludChanged.Remove(this);
            DoPassiveRefreshEdgeValues();
        }

        public PassiveElement(LadderDiagramCtrl par)
            : base(par)
        {
        }

        protected override void DrawBackground(Graphics g, Point current)
        {
            var pt = PaintLocation(current);
            SolidBrush backBrush = LocalBackBrush;
            if (GetIsSelected())
            {
                backBrush = YellowBrush;
            }

            g.FillRectangle(backBrush, new Rectangle(pt.X, pt.Y, ldc.bmpSize, ldc.bmpSize));
            base.DrawBackground(g, current);
        }

        protected override void DrawImage(Graphics g, Point current)
        {
            var pt = PaintLocation(current);
            Pen mainPen = BlackPen;
            // Both green states draw in green; every other state, semi-green included, stays
            // black.
            if (CurrentImage == CurrentImageEnum.GreenImage || CurrentImage == CurrentImageEnum.GreenYellowImage)
            {
                mainPen = GreenPen;
            }

            PerformDrawImage(g, mainPen, current);
        }

        /// <summary>
        /// Empty by default; Right, for example, draws its lines here with the pen chosen above.
        /// </summary>
        protected virtual void PerformDrawImage(Graphics g, Pen mainPen, Point current)
        {
        }
    }
}
