/*
 * Defines the plain output coil, which compiles to one OutCmd built from the address and line
 * number only. It is drawn as the Outs circle and filled green while Active. Cloning ends in
 * RightHandElement.CloneImpl, which copies the comment onto the new cell.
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
    [SuppressMessage(
        "ReSharper",
        "ClassNeverInstantiated.Global",
        Justification = "subclassed, no purpose for standalone instances")]
    public sealed class Out : Outs
    {
        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // RightHandElement.CloneImpl throws on a null clone, so this most-derived type
            // supplies the instance.
            clone = new Out(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // Unlike most cells, no Tail value is passed to the command.
                return new List<PlcCommand> { new OutCmd(fName, LineNumber) };
            }
        }

        public Out(LadderDiagramCtrl par)
            : base(par)
        {
            // Of the four neighbour slots, only the last is enabled.
            NeighBourEnabled = new[] { false, false, false, true };
        }

        protected override void DrawActiveState(Graphics g, Point current)
        {
            var pt = PaintLocation(current);
            int ptLeft = pt.X;
            int ptTop = pt.Y;
            // This is the same circle that Outs draws. With bmpSize 90, 90 / 9 = 10, so the fill
            // starts 10 pixels before mid and is 20 pixels wide and high.
            int innerLeft = (ldc.mid - (ldc.bmpSize / 9));
            int innerWidth = 2 * (ldc.bmpSize / 9);
            // When the green brush is transparent, nothing is filled and only the outline remains.
            if (Active && GreenBrush.Color != Color.Transparent)
            {
                g.FillEllipse(GreenBrush, ptLeft + innerLeft, ptTop + innerLeft, innerWidth, innerWidth);
            }
        }
    }
}
