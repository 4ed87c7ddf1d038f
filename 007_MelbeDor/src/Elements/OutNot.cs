/*
 * Defines the negated output coil, which compiles to a single OutNotCmd. It is drawn as the Outs
 * circle with a diagonal stroke through it and is filled green while Active. The base circle and
 * lead line are drawn first and the stroke goes over them. Cloning ends in
 * RightHandElement.CloneImpl, which copies the comment.
 */
namespace MelbeDor.Elements
{
    using AlnoTo;
    using MelbeDor.Commands;
    using MelbeDor.Undo;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using JetBrains.Annotations;

    [UsedImplicitly]
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "appears in file")]
    public sealed class OutNot : Outs
    {
        protected override void PerformDrawing(Graphics g, Point current, Pen mainPen, Brush backBrush)
        {
            // Outs draws the circle and the lead line, and the stroke below is laid over them.
            base.PerformDrawing(g, current, mainPen, backBrush);
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;

            // offset equals the circle's radius step, bmpSize / 9, so the stroke spans the
            // circle's bounding square.
            int offset = ldc.bmpSize / 9;

            // The stroke runs from upper right to lower left. With bmpSize 90 and offset 10, it
            // goes from (mid+10, mid-10) to (mid-10, mid+10) relative to the cell origin.
            DrawLine(
                mainPen,
                ptLeft + ldc.mid + offset,
                ptTop + ldc.mid - offset,
                ptLeft + ldc.mid - offset,
                ptTop + ldc.mid + offset,
                g,
                false);
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // RightHandElement.CloneImpl rejects a null clone, so the instance is created here.
            clone = new OutNot(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // The command gets only the address and line number; no Tail value is passed.
                return new List<PlcCommand> { new OutNotCmd(fName, LineNumber) };
            }
        }

        public OutNot(LadderDiagramCtrl par)
            : base(par)
        {
            NeighBourEnabled = new[] { false, false, false, true };
        }

        protected override void DrawActiveState(Graphics g, Point current)
        {
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;
            int innerLeft = (ldc.mid - (ldc.bmpSize / 9));
            int innerWidth = 2 * (ldc.bmpSize / 9);
            // The circle is filled only while Active and only when the green brush is visible.
            if (Active && GreenBrush.Color != Color.Transparent)
            {
                g.FillEllipse(GreenBrush, ptLeft + innerLeft, ptTop + innerLeft, innerWidth, innerWidth);
            }
        }
    }
}
