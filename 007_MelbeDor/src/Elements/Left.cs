/*
 * Two fixed wire shapes drawn through the cell centre. Left adds a horizontal arm from a
 * full-height vertical wire to the left edge and connects up, down and left. LForm joins the left
 * edge to the top and connects up and left.
 */
using System.Drawing;

namespace MelbeDor.Elements {
	/// <summary>
	/// A small L (landscape, rotated 90° CCW)
	/// </summary>
	public sealed class Left:PassiveElement {
		public Left(LadderDiagramCtrl par) : base(par) {
			// The mask order is Up, Right, Down, Left, and Right stays closed.
			NeighBourEnabled = new bool[] { true, false, true, true };
		}
		protected override object CloneImpl(object clone) {
			// Sealed classes build the instance themselves, so callers must pass null.
			if(clone != null) throw new System.ApplicationException("clone != null");
			clone = new Left(ParentDiagram);
			return base.CloneImpl(clone);
		}
		protected override void PerformDrawImage(Graphics g, Pen mainPen, Point current) {
			Point P = PaintLocation(current);
			int tmpX = P.X;
			int tmpY = P.Y;
			DrawLine(mainPen, tmpX + ldc.bmpSize / 2, tmpY, tmpX + ldc.bmpSize / 2, tmpY + ldc.bmpSize - 1, g, true);
			DrawLine(mainPen, tmpX + ldc.bmpSize / 2 - 1, tmpY + ldc.bmpSize / 2, tmpX, tmpY + ldc.bmpSize / 2, g, true);
		}
	}

	/// <summary>
	/// A small L
	/// </summary>
	public sealed class LForm:PassiveElement {
		public LForm(LadderDiagramCtrl par) : base(par) {
			// Up and Left are open, matching the two drawn arms.
			NeighBourEnabled = new bool[] { true, false, false, true };
		}
		protected override object CloneImpl(object clone) {
			if(clone != null) throw new System.ApplicationException("clone != null");
			clone = new LForm(ParentDiagram);
			return base.CloneImpl(clone);
		}
		protected override void PerformDrawImage(Graphics g, Pen mainPen, Point current) {
			Point P = PaintLocation(current);
			int tmpX = P.X;
			int tmpY = P.Y;
			DrawLine(mainPen, tmpX, tmpY + ldc.bmpSize / 2, tmpX + ldc.bmpSize / 2, tmpY + ldc.bmpSize / 2, g, true);
			DrawLine(mainPen, tmpX + ldc.bmpSize / 2, tmpY + ldc.bmpSize / 2 - 1, tmpX + ldc.bmpSize / 2, tmpY, g, true);
		}
	}
}
