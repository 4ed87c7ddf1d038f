/*
 * Passive wiring cell that draws a T shape: a horizontal line across the middle and a branch from
 * the centre down to the bottom edge.
 */
using System.Drawing;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class Down : PassiveElement
  {
    #region CONSTRUCTOR

    public Down(LadderDiagramCtrl par)
      : base(par)
    {
      // Three of the four neighbour slots are enabled; slot 0 is not.
      NeighBourEnabled = new bool[] { false, true, true, true };
    }

    #endregion

    #region INTERFACE
    

    protected override object CloneImpl(object clone)
    {
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new Down(ParentDiagram);
      return base.CloneImpl(clone);
    }


    #endregion

    #region DRAWING

    protected override void PerformDrawImage(Graphics g, Pen mainPen, Point current)
    {
      Point l = PaintLocation(current);

      int xc = l.X;
      int yc = l.Y;
      // With bmpSize 40, the horizontal line runs at y+20 from x to x+39, and the vertical one
      // runs at x+20 from y+21 to y+39.
      DrawLine(mainPen, xc, yc + ldc.bmpSize / 2, xc + ldc.bmpSize - 1, yc + ldc.bmpSize / 2, g, true);
      DrawLine(mainPen, xc + ldc.bmpSize / 2, yc + ldc.bmpSize / 2 + 1, xc + ldc.bmpSize / 2, yc + ldc.bmpSize - 1, g, true);
    }

    #endregion
  }
}
