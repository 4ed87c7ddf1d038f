#region

using System.Drawing;
using System.IO;
using MelbeDor.Undo;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// A horizontal wire that may also carry a link down to the cell below it.
  /// </summary>
  public sealed class SimpleLine : PassiveElement {
    bool DownLink;
    public override void RefreshEdgeValues() {
      // With a down link, the element below is told its edge value 0 before this line refreshes
      // its own.
      if (DownLink) {
        LadderElement down = GetNeighbour(Direction.Down);
        if (down != null) {
          down.SetEdgeValues(0);
        }
      }
      base.RefreshEdgeValues();
    }
    public override void Open(BinaryReader br) {
      base.Open(br);
      // Files older than version 30 lack the flag, so DownLink stays false for them.
      if (FileVersion >= 30) {
        DownLink = br.ReadBoolean();
      }
    }
    public override void Save(BinaryWriter bw) {
      base.Save(bw);
      // Always written, so any file saved now carries the flag that Open reads for version 30 and
      // up.
      bw.Write(DownLink);
    }
    /// <summary>
    /// One element structure in LadderDiagram is {Bool[4],int,int}
    /// 1. This structure is array of nine element.
    /// 2. Center Element is struct for current Element
    /// 3. Bool array is used for available neighbour object
    /// 4. First three int,int if for drawing image
    /// 5. Last Int is ASCII code of button caption
    /// 6. Neighbour is a LadderElement in diagram array. This element is intersect of row and colone array
    /// 7. Black Image is for active element
    /// 8. Grey Image is for deactive element
    /// </summary>
    /// <value>The neighbour enabled.</value>
    public override bool[] NeighBourEnabled {
      get {
        // Index 2 (down) follows DownLink; index 3 (left) is enabled when the left neighbour is
        // open to the right (index 1).
        bool[] retArray = base.NeighBourEnabled;
        if (DownLink) {
          retArray[2] = true;
        }
        else {
          retArray[2] = false;
        }
        LadderElement left = GetNeighbourUnsafe(Direction.Left);
        if (left != null) {
          if (left.NeighBourEnabled[1]) {
            retArray[3] = true;
          }
          else {
            // Without a left connection, the left side is closed only if this line carries a down
            // link; otherwise the base value stands.
            if (DownLink) retArray[3] = false;
          }
        }
        else {
          if (DownLink) retArray[3] = false;
        }
        return retArray;
      }
      set {
        base.NeighBourEnabled = value;
      }
    }
    /// <summary>
    /// Toggling is its own undo, so the same method serves as both do and undo action.
    /// </summary>
    public void PerformInvertDownLink() {
      PerformDoInvertDownLink(!DownLink);
      LadderElement down = GetNeighbourUnsafe(Direction.Down);
      if (down != null) {
        // An element below gets its up link set to match, keeping both halves of the joint in
        // step.
        down.PerformDoInvertUpLink(DownLink);
      }
      else {
        LadderElement left = GetNeighbourUnsafe(Direction.Left);
        LadderElement leftdown = null;
        if (left != null) {
          leftdown = left.GetNeighbourUnsafe(Direction.Down);
        }
        // With nothing below, a new Vertical is added below only when the left column reaches that
        // row and the link was just turned on.
        if (leftdown != null) {
          if (DownLink) {
            Vertical newvert = new Vertical(ParentDiagram);
            newvert.PerformDoInvertUpLink(DownLink);
            ParentDiagramElements[myIndex.X, myIndex.Y].AddNewElem(Direction.Down, newvert);
          }
        }
      }
    }
    public override void PerformDoInvertDownLink(bool newValue) {
      DownLink = newValue;
      ParentDiagram.Modified = true;
      ParentDiagram.Refresh();
    }
    public override void OnClickBottom() {
      if (ldc.LadderEnabled && ldc.SelectedForInsert != null &&
          ldc.SelectedForInsert.Elem == typeof(Vertical) && !ldc.SelectionMode) {
        // Only cells beyond column 1 accept a down link.
        if (1 < myIndex.X) {
            var act = new Action("Invert DownLink", myIndex.Y);
            act.DoAction += PerformInvertDownLink;
            act.UndoAction += PerformInvertDownLink;
            ((PlcForm)ldc.PlcProgram.ParentForm).theUndoEngine.DoAction(act);
        }
      }
      base.OnClickBottom();
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SimpleLine"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public SimpleLine(LadderDiagramCtrl par) : base(par) {
      // Neighbour order is up, right, down, left: a plain line is open right and left.
      NeighBourEnabled = new[] { false, true, false, true };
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
      clone = new SimpleLine(ParentDiagram);
      ((SimpleLine)clone).DownLink = DownLink;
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
      Pen pen = BlackPen;
      if (CurrentImage == CurrentImageEnum.GreenImage || CurrentImage == CurrentImageEnum.GreenYellowImage ||
          CurrentImage == CurrentImageEnum.SemiGreenImage || CurrentImage == CurrentImageEnum.SemiGreenYellowImage) {
        pen = GreenPen;
      }
      // The down stub runs from mid height to the bottom edge, on the left edge of the cell.
      if (DownLink) {
        DrawLine(pen, x, y + ldc.bmpSize / 2, x, y + ldc.bmpSize - 1, g, true);
      }
      // With a cell of 20 pixels the horizontal wire runs at y + 10 from x to x + 19.
      DrawLine(mainPen, x, y + ldc.bmpSize / 2, x + ldc.bmpSize - 1, y + ldc.bmpSize / 2, g, true);
    }
  } //class
} //namespace
