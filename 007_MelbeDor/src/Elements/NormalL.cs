/*
 * A passive wiring piece drawn as an L: a line from the cell's right edge to its centre, then up
 * from the centre to the top edge. Only neighbour slots 0 and 1 are enabled.
 */
using System.Drawing;
using MelbeDor.Commands;
using System;
using MelbeDor.PlcInterpreter.HelperClasses;
namespace MelbeDor.Elements
	{
	public sealed class NormalL : PassiveElement
		{

		public NormalL (LadderDiagramCtrl par)
			: base (par)
			{
			this.NeighBourEnabled = new Boolean [] { true, true, false, false };
			
			}

		protected override object CloneImpl (object clone)
			{
			if (clone != null)
				{
				throw new ApplicationException ("clone != null");
				}
			clone = new NormalL (this.ParentDiagram);
			return base.CloneImpl (clone);
			}

		protected override void PerformDrawImage (Graphics g, Pen mainPen, Point current) 
			{
			Point paintLocation = this.PaintLocation (current);
			int x = paintLocation.X;
			int y = paintLocation.Y;
			// With bmpSize 75, the horizontal line runs from x+74 to x+37 at y+37, and the
			// vertical line runs from y+36 up to y at x+37.
			this.DrawLine (mainPen, x + ldc.bmpSize - 1, y + ldc.bmpSize / 2, x + ldc.bmpSize / 2, y + ldc.bmpSize / 2, g, true);
			this.DrawLine (mainPen, x + ldc.bmpSize / 2, (y + ldc.bmpSize / 2) - 1, x + ldc.bmpSize / 2, y, g, true);
			}

		}
	}
