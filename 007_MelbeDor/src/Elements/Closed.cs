/*
 * Defines a normally closed contact that inverts the activity of ObligateTailRelay, compiles to
 * one LdNotCmd on fName, and draws itself as the base contact with an added diagonal stroke. Its
 * activity drives both simulation and the green fill drawn in the middle third of its cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Elements
{
	/// <summary>
	/// MB型接点。
	/// </summary>
    public sealed class Closed : ObligateTailRelay
    {
        public override bool Active
        {
            get
            {
                // Inverts the base state, except that an fName with a Difd or Difu modifier makes
                // the contact always report active.
                return !base.Active ||
                    (fName.PlcArgModifier == PlcArg.PlcArgModifierEnum.Difd ||
                    fName.PlcArgModifier == PlcArg.PlcArgModifierEnum.Difu);
            }
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                List<PlcCommand> cl = new List<PlcCommand>();
                // The inverted load is emitted without a tail value, unlike the arithmetic
                // elements.
                cl.Add(new LdNotCmd(fName, LineNumber));
                return cl;
            }
        }

        public Closed(LadderDiagramCtrl par)
            : base(par)
        {
            // A single bit taken from a register is also accepted as the contact address.
            fName.TypeEnable.BitFromRegister = true;
            // Only the second and fourth neighbour entries are enabled.
            this.NeighBourEnabled = new bool[] { false, true, false, true };
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            clone = new Closed(ParentDiagram);
            return base.CloneImpl(clone);
        }

        protected override void PerformDrawImage(System.Drawing.Graphics g, Pen mainPen, Pen semiPen, System.Drawing.Point current)
        {
            Point point = base.PaintLocation(current);
            int x = point.X;
            int y = point.Y;

            // Draws the slash from the point ldc.top across, two thirds down, to two thirds across
            // and one third down; with bmpSize 30 that is from (x+top, y+20) to (x+20, y+10), and
            // the base contact is drawn afterwards.
            base.DrawLine(LadderElement.BlackPen,
                        x + this.ldc.top,
                        y + 2 * this.ldc.bmpSize / 3,
                        x + 2 * this.ldc.bmpSize / 3,
                        y + this.ldc.bmpSize / 3, g, false
                        );
            base.PerformDrawImage(g, mainPen, semiPen, current);
        }

        protected override void DrawActiveState(Graphics g, System.Drawing.Point current)
        {
            Point point = this.PaintLocation(current);
            int x = point.X;
            int y = point.Y;
            // A third of the cell size sets the fill square; with bmpSize 30 the rectangle starts
            // at (x+10, y+10) and is 11 by 11.
            int limi3 = this.ldc.bmpSize / 3;

            // Nothing is filled when the contact is inactive or when the green brush is
            // transparent.
            if (this.Active && LadderElement.GreenBrush.Color != Color.Transparent)
            {
                g.FillRectangle(LadderElement.GreenBrush,
                    x + limi3, y + limi3, limi3 + 1, limi3 + 1);
            }
        }
    }
}
