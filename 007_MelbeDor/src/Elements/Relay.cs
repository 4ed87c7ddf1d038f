/*
 * Base for contact-style cells, drawn as two vertical bars with a stub on each side. Power
 * arriving from the left, or through a linked up or down neighbour, makes the cell green when
 * Active and semi-green otherwise. DefinePens turns that state into one pen for the right bar and
 * output and another for the input side, and PerformDrawImage draws with both.
 */
namespace MelbeDor.Elements
{
    using System.Drawing;
    using JetBrains.Annotations;

    [UsedImplicitly]
    public abstract class Relay : ActiveElements
    {
        protected override CurrentImageEnum CurrentImage
        {
            get
            {
                // Power always counts from the left edge, but it counts from above or below only
                // while UpLink or DownLink links that side.
                if (fEdgeValues[(int)Direction.Left]
                    || (fEdgeValues[(int)Direction.Up] && UpLink)
                    || (fEdgeValues[(int)Direction.Down] && DownLink))
                {
                    // Semi-green means power reaches the input but the cell is not Active, so only
                    // the input side is drawn green.
                    return Active ? CurrentImageEnum.GreenImage : CurrentImageEnum.SemiGreenImage;
                }

                return CurrentImageEnum.Image;
            }
        }

        public override void RefreshEdgeValues() => RelayRefreshEdgeValues();

        public override void SetEdgeValues(int index)
        {
            // Indices other than Left, or an unlinked Up or Down, are dropped here, so a Right
            // index never reaches the base.
            if (index == (int)Direction.Left || (index == (int)Direction.Up && UpLink)
                || (index == (int)Direction.Down && DownLink))
            {
                base.SetEdgeValues(index);
            }
        }

        public Relay(LadderDiagramCtrl par)
            : base(par)
        {
            fName.TypeEnable.Bit = true;
            fName.TypeEnable.Register = true;
            fName.TypeEnable.BitAndOffset = true;
            fName.TypeEnable.RegisterAndOffset = true;

            fName.ModifierEnable.Difu = true;
            fName.ModifierEnable.Difd = true;
            fName.ModifierEnable.Direct = true;

            // Two of the four neighbour slots are enabled: the second and the fourth.
            NeighBourEnabled = new[] { false, true, false, true };
        }

        protected override void DrawImage(Graphics g, Point current)
        {
            base.DrawImage(g, current);

            _ = PaintLocation(current);

            Pen mainPen = BlackPen;
            Pen semiPen = BlackPen;
            DefinePens(ref mainPen, ref semiPen);

            PerformDrawImage(g, mainPen, semiPen, current);
        }

        protected void DefinePens(ref Pen mainPen, ref Pen semiPen)
        {
            // GreenYellow counts as green and SemiGreenYellow as semi-green. For any other state,
            // both pens keep their incoming values.
            if (CurrentImage == CurrentImageEnum.GreenImage || CurrentImage == CurrentImageEnum.GreenYellowImage)
            {
                mainPen = GreenPen;
                semiPen = GreenPen;
            }
            else if (CurrentImage == CurrentImageEnum.SemiGreenImage
                     || CurrentImage == CurrentImageEnum.SemiGreenYellowImage)
            {
                semiPen = GreenPen;
            }
        }

        protected virtual void PerformDrawImage(Graphics g, Pen mainPen, Pen semiPen, Point current)
        {
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;
            // The input stub runs from the left edge to the first bar at height bmpSize / 2 and
            // uses the semi pen.
            DrawLine(semiPen, ptLeft, ptTop + (ldc.bmpSize / 2), ptLeft + (ldc.bmpSize / 3), ptTop + (ldc.bmpSize / 2), g, true);
            // The output stub is drawn only when Tail.Value is set.
            if (Tail.Value)
            {
                DrawLine(
                    mainPen,
                    ptLeft + (2 * ldc.bmpSize / 3),
                    ptTop + (ldc.bmpSize / 2),
                    ptLeft + ldc.bmpSize - 1,
                    ptTop + (ldc.bmpSize / 2),
                    g,
                    true);
            }

            // 2 * bmpSize / 3 multiplies before it divides, so bmpSize 50 gives 100 / 3 = 33
            // rather than 2 * 16 = 32. With bmpSize 60, the bars sit at x 20 and 40 and span y 20
            // to 40.
            DrawLine(
                mainPen,
                ptLeft + (2 * ldc.bmpSize / 3),
                ptTop + (ldc.bmpSize / 3),
                ptLeft + (2 * ldc.bmpSize / 3),
                ptTop + (2 * ldc.bmpSize / 3),
                g,
                false);
            // The left bar belongs to the input side, so it uses the semi pen.
            DrawLine(
                semiPen,
                ptLeft + (ldc.bmpSize / 3),
                ptTop + (ldc.bmpSize / 3),
                ptLeft + (ldc.bmpSize / 3),
                ptTop + (2 * ldc.bmpSize / 3),
                g,
                false);
        }
    }
}
