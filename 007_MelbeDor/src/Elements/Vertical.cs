/*
 * Implements the vertical connector cell of the ladder grid. It has two shapes: a full-height line
 * through the cell centre (Large) or short links along the left edge to the cell above and/or
 * below. The links field holds the shape, and the public UpLink and DownLink fields mirror its
 * bits. Clicking the top or bottom edge toggles one link through the undo engine, and the matching
 * link of the neighbour above or below is flipped to agree; that neighbour may be created or
 * deleted along the way. Drawing, neighbour slots, edge refresh, saving and cloning all read the
 * shape from links.
 */
#region

using System.Drawing;
using System.IO;
using MelbeDor.Undo;

#endregion

namespace MelbeDor.Elements {
  public sealed class Vertical : PassiveElement {
    /// <summary>
    /// Authoritative link state; Large is 0, so a cell with no small link bits is the full centred
    /// line.
    /// </summary>
    VerticalLinks links;
    /// <summary>
    /// Mirrors the UpLink bit of links; PerformDoInvertUpLink, Open and CloneImpl keep the two in
    /// step.
    /// </summary>
    public bool UpLink;
    public bool DownLink;
    /// <summary>
    /// Initializes a new instance of the <see cref="Vertical"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public Vertical(LadderDiagramCtrl par) : base(par) {
      NeighBourEnabled = new[] { true, false, true, false };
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
        // Slots 0 and 2 follow the up and down links. Slot 3 copies the left neighbour's slot 1
        // and is false when there is no left neighbour.
        bool[] retArray = base.NeighBourEnabled;
        if (links == VerticalLinks.Large) {
          retArray[0] = true;
          retArray[2] = true;
          retArray[3] = false;
          retArray[1] = false;
        }
        else {
          if ((links & VerticalLinks.UpLink) != 0) {
            retArray[0] = true;
          }
          else {
            retArray[0] = false;
          }
          if ((links & VerticalLinks.DownLink) != 0) {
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
              retArray[3] = false;
            }
          }
          else {
            retArray[3] = false;
          }
        }
        return retArray;
      }
      set {
        base.NeighBourEnabled = value;
      }
    }
    public void PerformInvertSmall() {
      // Cycles Large(0) → UpLink(1) → DownLink(2) → UpLink|DownLink(3) → Large, using the enum's
      // numeric order for the first three steps.
      if (links == (VerticalLinks.UpLink | VerticalLinks.DownLink)) {
        links = VerticalLinks.Large;
      }
      else {
        links++;
      }
      ParentDiagram.Modified = true;
      ParentDiagram.Refresh();
    }
    /// <summary>
    /// Called when [left click top].
    /// </summary>
    public override void OnClickTop() {
      if (ldc.LadderEnabled && ldc.SelectedForInsert != null &&
          ldc.SelectedForInsert.Elem == typeof(Vertical) && !ldc.SelectionMode) {
        // Only in columns beyond 1, and only when an element above or to the left can take the
        // link.
        if (1 < myIndex.X) {
          if (GetNeighbourUnsafe(Direction.Up) is Vertical || GetNeighbourUnsafe(Direction.Up) is LadderElementNamed ||
              GetNeighbourUnsafe(Direction.Up) is SimpleLine || GetNeighbourUnsafe(Direction.Left) is LadderElement) {
            var act = new Action("Invert Small", myIndex.Y);
            // Toggling is its own inverse, so the same method serves as do and undo; running it
            // twice restores the previous state.
            act.DoAction += PerformInvertUpLink;
            act.UndoAction += PerformInvertUpLink;
            ((PlcForm)ldc.PlcProgram.ParentForm).theUndoEngine.DoAction(act);
          }
        }
      }
      base.OnClickTop();
    }
    public void PerformInvertUpLink() {
      PerformDoInvertUpLink(!UpLink);
      LadderElement up = GetNeighbourUnsafe(Direction.Up);
      LadderElement left = GetAcrossNeighbourUnsafe(Direction.Left, Direction.Up);
      if (up != null) {
        // Keeps the cell above consistent, e.g. when our UpLink turns off, an upper Vertical
        // holding only DownLink(2) drops to 0, which is Large.
        up.PerformDoInvertDownLink(UpLink);
        if (left != null) {
           // A cell above that has fallen back to Large while an element sits up and to the left
           // is removed rather than left as a full line.
           if (up.GetLinks() == (int)VerticalLinks.Large) {
            up.DeleteElement();
          }
        }
      }
      else {
        if (left != null) {
          // With nothing above, a new Vertical carrying a down link is placed above only when the
          // up-left cell is not itself a Vertical, and only when row 0 is not the current row.
          if (!(left is Vertical)) {
            if (UpLink) {
              Vertical newvert = new Vertical(ParentDiagram);
              newvert.PerformDoInvertDownLink(UpLink);
              if (0 < myIndex.Y) {
                ParentDiagramElements[myIndex.X, myIndex.Y].AddNewElem(Direction.Up, newvert);
              }
            }
          }
        }
      }
      ParentDiagram.YellowFocused = this;
    }
    public override void PerformDoInvertUpLink(bool newValue) {
      // Sets or clears only the up bit, so a down link already in links is kept.
      if (newValue) {
        links |= VerticalLinks.UpLink;
      }
      else {
        links &= ~VerticalLinks.UpLink;
      }
      UpLink = newValue;
      ParentDiagram.Modified = true;
      ParentDiagram.Refresh();
    }
    public override void OnClickBottom() {
      if (ldc.LadderEnabled && ldc.SelectedForInsert != null && ldc.SelectedForInsert.Elem == typeof(Vertical) &&
          !ldc.SelectionMode) {
        if (1 < myIndex.X) {
          // Mirrors OnClickTop for the bottom edge, without the SimpleLine case for the cell
          // above.
          if (GetNeighbourUnsafe(Direction.Up) is Vertical || GetNeighbourUnsafe(Direction.Up) is LadderElementNamed ||
              GetNeighbourUnsafe(Direction.Left) is LadderElement) {
            var act = new Action("Invert Small", myIndex.Y);
            act.DoAction += PerformInvertDownLink;
            act.UndoAction += PerformInvertDownLink;
            ((PlcForm)ldc.PlcProgram.ParentForm).theUndoEngine.DoAction(act);
          }
        }
      }
      base.OnClickBottom();
    }
    public void PerformInvertDownLink() {
      // Mirror of PerformInvertUpLink for the cell below: update it, delete it if it falls back to
      // Large while a down-left element exists, or create a linking Vertical below.
      PerformDoInvertDownLink(!DownLink);
      LadderElement element = GetNeighbourUnsafe(Direction.Down);
      LadderElement left = GetAcrossNeighbourUnsafe(Direction.Left, Direction.Down);
      if (element != null) {
        element.PerformDoInvertUpLink(DownLink);
        if (left != null) {
          if (element.GetLinks() == (int)VerticalLinks.Large) {
            element.DeleteElement();
          }
        }
      }
      else {
        if (left != null) {
          if (!(left is Vertical)) {
            if (DownLink) {
              Vertical newvert = new Vertical(ParentDiagram);
              newvert.PerformDoInvertUpLink(DownLink);
              ParentDiagramElements[myIndex.X, myIndex.Y].AddNewElem(Direction.Down, newvert);
            }
          }
        }
      }
      ParentDiagram.YellowFocused = this;
    }
    public override void PerformDoInvertDownLink(bool newValue) {
      if (newValue) {
        links |= VerticalLinks.DownLink;
      }
      else {
        links &= ~VerticalLinks.DownLink;
      }
      DownLink = newValue;
      ParentDiagram.Modified = true;
      ParentDiagram.Refresh();
    }
    /// <summary>
    /// Gets the links.
    /// </summary>
    /// <returns>System.Int32.</returns>
    public override int GetLinks() {
      // Exposed as int so other elements can compare it with (int)VerticalLinks.Large, as
      // PerformInvertUpLink does.
      return (int)links;
    }
    /// <summary>
    /// Called when clicked.
    /// </summary>
    public override void OnClick() {
      // A Large vertical is never replaced; only a small-link vertical becomes the selected named
      // element.
      if (ldc.LadderEnabled && ldc.SelectedForInsert != null &&
          (ldc.SelectedForInsert.Elem.IsSubclassOf(typeof(LadderElementNamed))) && !ldc.SelectionMode &&
          (links != VerticalLinks.Large)) {
        PerformDoChangeVertical();
      }
      base.OnClick();
    }
    public void PerformDoChangeVertical() {
      // The old links are read before the replacement is built so that it inherits the same up and
      // down connections.
      bool oldUp = (links & VerticalLinks.UpLink) != 0;
      bool oldDown = (links & VerticalLinks.DownLink) != 0;
      LadderElement elem = ParentDiagram.CreateLadderElement(ldc.SelectedForInsert.Elem);
      if (oldDown) {
        elem.PerformDoInvertDownLink(oldDown);
      }
      if (oldUp) {
        elem.PerformDoInvertUpLink(oldUp);
      }
      elem.myIndex = new Point(myIndex.X, myIndex.Y);
      elem.AddMe(Direction.Left);
    }
    public void PerformUndoChangeVertical() {
    }
    /// <summary>
    /// Opens the specified br.
    /// </summary>
    /// <param name="br">The br.</param>
    public override void Open(BinaryReader br) {
      base.Open(br);
      // Version 31 and later store the whole flag byte. Versions 29–30 stored one boolean (true →
      // UpLink, false → Large). Older files leave links at its default, Large.
      if (FileVersion >= 31) {
        links = (VerticalLinks)br.ReadByte();
      }else if (FileVersion >= 29) {
        if (br.ReadBoolean()) {
          links = VerticalLinks.UpLink;
        }
        else {
          links = VerticalLinks.Large;
        }
      }
      // The mirror fields are rebuilt from links whatever format was read.
      UpLink = (links & VerticalLinks.UpLink) != 0;
      DownLink = (links & VerticalLinks.DownLink) != 0;
    }
    /// <summary>
    /// Saves the specified bw.
    /// </summary>
    /// <param name="bw">The bw.</param>
    public override void Save(BinaryWriter bw) {
      base.Save(bw);
      // Always writes the byte form that the version 31 branch of Open reads.
      bw.Write((byte)links);
    }
    /// <summary>
    /// Refreshes the edge values.
    /// </summary>
    public override void RefreshEdgeValues() {
      // Only small-link verticals push an edge value of 1 to the left neighbour.
      if (links != VerticalLinks.Large) {
        LadderElement left = GetNeighbour(Direction.Left);
        if (left != null) {
          left.SetEdgeValues(1);
        }
      }
      base.RefreshEdgeValues();
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      // CloneImpl must be called with null here. This class creates the instance, and
      // base.CloneImpl then fills in the shared members.
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new Vertical(ParentDiagram);
      ((Vertical)clone).links = links;
      ((Vertical)clone).UpLink = UpLink;
      ((Vertical)clone).DownLink = DownLink;
      return base.CloneImpl(clone);
    }
    /// <summary>
    /// Draw Line Number Elements
    /// </summary>
    /// <param name="g"></param>
    /// <param name="current"></param>
    protected override void DrawLineNumber(Graphics g, Point current) {
        ExecuteDrawLineNumber(g, current);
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
      // Large draws the centre line from top to bottom. Small links draw on the left edge: with
      // bmpSize 32, up covers y..y+16 and down covers y+16..y+31, so both together give a full
      // left-edge line.
      if (links == VerticalLinks.Large) {
        DrawLine(mainPen, x + ldc.bmpSize / 2, y, x + ldc.bmpSize / 2, y + ldc.bmpSize - 1, g, true);
      }
      else {
        if ((links & VerticalLinks.UpLink) != 0) {
          DrawLine(mainPen, x, y, x, y + ldc.bmpSize / 2, g, true);
        }
        if ((links & VerticalLinks.DownLink) != 0) {
          DrawLine(mainPen, x, y + ldc.bmpSize / 2, x, y + ldc.bmpSize - 1, g, true);
        }
      }
    }
  } //class
} //namespace
