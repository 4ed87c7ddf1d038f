#region

using System.Drawing;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class Up.
  /// </summary>
  public sealed class Up : PassiveElement {
    /// <summary>
    /// Initializes a new instance of the <see cref="Up"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public Up(LadderDiagramCtrl par) : base(par) {
      // Open up, right and left: a horizontal wire with a branch going up.
      NeighBourEnabled = new[] { true, true, false, true };
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new Up(ParentDiagram);
      return base.CloneImpl(clone);
    }
    /// <summary>
    /// Performs the draw image.
    /// </summary>
    /// <param name="g">The g.</param>
    /// <param name="mainPen">The main pen.</param>
    /// <param name="current">The current.</param>
    protected override void PerformDrawImage(Graphics g, Pen mainPen, Point current) {
      Point target = PaintLocation(current);
      int x = target.X;
      int y = target.Y;
      // Horizontal wire at mid height, then a stroke from just above mid height to the top edge.
      DrawLine(mainPen, x, y + ldc.bmpSize / 2, x + ldc.bmpSize - 1, y + ldc.bmpSize / 2, g, true);
      DrawLine(mainPen, x + ldc.bmpSize / 2, y + ldc.bmpSize / 2 - 1, x + ldc.bmpSize / 2, y, g, true);
    }
  } //class
} //namespace
