#region

using System.Drawing;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Temporary Relay
  /// </summary>
  public sealed class TemporaryRelay : LadderElementNamed {
    /// <summary>
    /// Draws a full-width wire at mid height plus a branch from the centre down to the bottom edge.
    /// </summary>
    protected override void PerformDrawing(Graphics g, Point current, Pen mainPen, Brush backBrush) {
      base.PerformDrawing(g, current, mainPen, backBrush);
      Point target = PaintLocation(current);
      int x = target.X;
      int y = target.Y;
      // Neighbour flags match this shape: open right, down and left.
      g.DrawLine(mainPen, x, y + ldc.mid, x + ldc.bmpSize, y + ldc.mid);
      g.DrawLine(mainPen, x + ldc.mid, y + ldc.mid, x + ldc.mid, y + ldc.bmpSize - 1);
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="TemporaryRelay"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public TemporaryRelay(LadderDiagramCtrl par) : base(par) {
      // Name must be a single bit.
      NeighBourEnabled = new[] { false, true, true, true };
      fName.TypeEnable.Bit = true;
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
      clone = new TemporaryRelay(ParentDiagram);
      return base.CloneImpl(clone);
    }
    /// <summary>
    /// Draws the name.
    /// </summary>
    /// <param name="g">The g.</param>
    /// <param name="current">The current.</param>
    protected override void DrawName(Graphics g, Point current) {
      Point target = PaintLocation(current);
      // The "TR" label is drawn in the small font at text slot 3 before the base draws the name.
      g.DrawString("TR", ldc.LittleFont, TextBrush, target.X + ldc.StringPoint[3].X, target.Y + ldc.StringPoint[3].Y);
      base.DrawName(g, current);
    }
    /// <summary>
    /// Tint all color of elements
    /// </summary>
    /// <param name="tintColor">The tint color.</param>
    public override bool Tint(int tintColor) {
      // Colouring follows the passive-element rules, whatever the direction.
      return DoPassiveTint(tintColor);
    }
    /// <summary>
    /// Tint all color of elements
    /// </summary>
    /// <param name="tintColor">Color of the tint.</param>
    /// <param name="dir">The dir.</param>
    public override bool Tint(int tintColor, Direction dir) {
      return DoPassiveTint(tintColor);
    }
    protected override CurrentImageEnum CurrentImage {
      get {
        return DoPassiveCurrentImage;
      }
    }
    /// <summary>
    /// Refreshes the edge values.
    /// </summary>
    public override void RefreshEdgeValues() {
      // The relay is taken off the changed set before its edges are refreshed passively.
      ParentDiagram.BludChanged.Remove(this);
      DoPassiveRefreshEdgeValues();
    }
    /// <summary>
    /// Gets the temp relay argument.
    /// </summary>
    /// <value>The temp relay argument.</value>
    public override TemproraryRelayArg TempRelayArg {
      get {
        // A new argument is built on each read from the current name and line number.
        return new TemproraryRelayArg(fName, LineNumber);
      }
    }
  } //class
} //namespace
