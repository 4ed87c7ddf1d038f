/*
 * Defines the passive junction cell, drawn as a vertical line with a branch to the right. Two
 * write-only switches set from outside steer RefreshEdgeValues. The abort switch clears every
 * edge. UpDown lets power from above flow both right and down to the neighbours. Otherwise the
 * passive default applies.
 */
namespace MelbeDor.Elements
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using JetBrains.Annotations;

    [UsedImplicitly]
    public sealed class Right : PassiveElement
    {
        private bool fUpDown;
        private bool fAbortRefreshEdgeValues;

        public Right(LadderDiagramCtrl par)
            : base(par) => NeighBourEnabled = new[] { true, true, true, false };

        protected override void DrawLineNumber(Graphics g, Point current) => ExecuteDrawLineNumber(g, current);

        [DisplayName("UpDown")]
        public override bool UpDown
        {
            set => fUpDown = value;
        }

        [DisplayName("AbortRefreshEdgeValues")]
        public override bool AbortRefreshEdgevalues
        {
            set => fAbortRefreshEdgeValues = value;
        }

        public override void RefreshEdgeValues()
        {
            ParentDiagram.BludChanged.Remove(this);
            // With abort set, all four edges go dark and no neighbour is told anything.
            if (fAbortRefreshEdgeValues)
            {
                for (var i = 0; i < 4; i++)
                {
                    fEdgeValues[i] = false;
                }
            }
            else
            {
                // Power from above fans out. With UpDown set and Up live, Right and Down are lit,
                // the right neighbour is told about its Left edge and the lower neighbour about
                // its Up edge.
                if (fUpDown && fEdgeValues[(int)Direction.Up])
                {
                    fEdgeValues[(int)Direction.Right] = true;
                    fEdgeValues[(int)Direction.Down] = true;

                    var neighbour = GetNeighbour(Direction.Right);
                    neighbour?.SetEdgeValues((int)Direction.Left);

                    neighbour = GetNeighbour(Direction.Down);
                    neighbour?.SetEdgeValues((int)Direction.Up);
                }
                else
                {
                    // The passive default runs here, and it removes the cell from BludChanged
                    // again before calling its helper.
                    base.RefreshEdgeValues();
                }
            }
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            clone = new Right(ParentDiagram);
            return base.CloneImpl(clone);
        }

        protected override void PerformDrawImage(Graphics g, Pen mainPen, Point current)
        {
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;
            // A vertical line runs through the full cell height at x = bmpSize / 2.
            DrawLine(
                mainPen,
                ptLeft + (ldc.bmpSize / 2),
                ptTop,
                ptLeft + (ldc.bmpSize / 2),
                ptTop + ldc.bmpSize - 1,
                g,
                true);
            // The branch starts one pixel right of the vertical line, so the two lines never draw
            // the same pixel.
            DrawLine(
                mainPen,
                ptLeft + (ldc.bmpSize / 2) + 1,
                ptTop + (ldc.bmpSize / 2),
                ptLeft + ldc.bmpSize - 1,
                ptTop + (ldc.bmpSize / 2),
                g,
                true);
        }
    }
}
