/*
 * A contact-style relay that compiles to a single LdCmd on its operand. It accepts a bit taken
 * from a register and enables neighbour slots 1 and 3. While active, it draws a green square in
 * the centre of the cell.
 */
using System.Drawing;
using MelbeDor.Commands;
using System.Collections.Generic;
using MelbeDor.PlcInterpreter.HelperClasses;
using AlnoTo;

namespace MelbeDor.Elements
	{
	public sealed class Opened : ObligateTailRelay
		{
		public Opened (LadderDiagramCtrl par)
			: base (par)
			{
			fName.TypeEnable.BitFromRegister = true;
			this.NeighBourEnabled = new bool[] { false, true, false, true };

			}

		public override List<PlcCommand> CommandList
			{
			get
				{
				return new List<PlcCommand> (new PlcCommand[] { new LdCmd (this.fName, this.LineNumber) });
				}
			}

		public override bool Active
			{
			get
				{
				try
					{
					// A Difd or Difu modifier forces the element inactive regardless of the base
					// state, and any exception while checking also yields false.
					return base.Active && !(fName.PlcArgModifier == MelbeDor.PlcInterpreter.PlcArg.PlcArgModifierEnum.Difd || fName.PlcArgModifier == MelbeDor.PlcInterpreter.PlcArg.PlcArgModifierEnum.Difu);
					}
				catch
					{
					return false;
					}
				}
			}

		protected override object CloneImpl (object clone)
			{
			// Passing a non-null object throws. The new Opened is created here and populated by
			// base.CloneImpl.
			if (clone != null)
				{
				throw new System.ApplicationException ("clone != null");
				}
			clone = new Opened (this.ParentDiagram);
			return base.CloneImpl (clone);
			}

		protected override void DrawActiveState (Graphics g, Point current) 
			{
			Point paintLocation = PaintLocation (current);
			int x = paintLocation.X;
			int y = paintLocation.Y;
			// With bmpSize 75, num3 is 25, so the square starts at (x+25, y+25) and is 26 pixels
			// wide and tall. It is skipped when inactive or when GreenBrush is transparent.
			int num3 = ldc.bmpSize / 3;
			if (Active)
				{
				if (GreenBrush.Color != Color.Transparent)
					{
					g.FillRectangle (GreenBrush, (x + num3), (y + num3), num3 + 1, num3 + 1);
					}
				}
			}
		}
	}
