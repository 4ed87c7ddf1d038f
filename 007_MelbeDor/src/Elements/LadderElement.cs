/*
 * Defines the abstract base for cells of a ladder diagram grid. Each cell sits at myIndex (X
 * column, Y row) in a two-dimensional element array and links to up to four neighbours, Up, Right,
 * Down and Left, through its NeighBourEnabled flags; the across table maps each side to the facing
 * side of the neighbour. Compilation clears rung numbers with ResetBeforeCompile, spreads them
 * with SetRung, checks for open ends with CheckErrors and binds a command through GetEdge. At run
 * time, power flags in fEdgeValues spread cell to cell through SetEdgeValues and decide the
 * highlighted image that Paint draws with a shared set of static brushes and pens.
 */
namespace MelbeDor.Elements
{
  using System;
  using System.IO;
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using TelmeDor;
  using MelbeDor.Commands;
  using MelbeDor.PlcInterpreter;
  using MelbeDor.PlcInterpreter.HelperClasses;

  /// <summary>
  /// Many virtual members here return null, false or an empty string, or do nothing, and element
  /// types derived from this class override them to supply names, indexes, edges and drawing.
  /// </summary>
  public abstract class LadderElement : SelectionControlItem, ICloneable
  {
    /// <summary>
    /// When set, a click on this element passes it to ParentDiagram.Synchro before the base click
    /// handling runs.
    /// </summary>
    public LadderElement Pair;
    /// <summary>
    /// -1 means no command number is known; the CommandNumber getter caches the number here, and
    /// Open loads it from files of version 14 or later.
    /// </summary>
    int fCommandNumber = -1;
    /// <summary>
    /// Only read through LineNumber, which uses its Y, so it can differ from the current grid row
    /// in myIndex.
    /// </summary>
    public Point originalIndex = new Point(0, 0);
    public LadderDiagramCtrl ldc;

    /// <summary>
    /// Optional override of the grid; while null, ParentDiagramElements falls back to
    /// ParentDiagram.Elements.
    /// </summary>
    LadderElement[,] fParentDiagramElements;
    /// <summary>
    /// Indexed by the int value of Direction (0 Up to 3 Left). It is not allocated here; CloneImpl
    /// copies into the clone's array element by element, so the clone needs a four-entry array
    /// already in place.
    /// </summary>
    bool[] fNeighBourEnabled;

    public LadderElement(LadderDiagramCtrl par)
      : base(par)
    {
      ldc = par;
    }

    /// <summary>
    /// Only GreenImage changes the pen that DrawImage picks; every other value takes the black-pen
    /// path there.
    /// </summary>
    public enum CurrentImageEnum { Image, GreenImage, YellowImage, GreenYellowImage, SemiGreenImage, SemiGreenYellowImage };

    PlcCommand fCommand;
    public PlcCommand Command
    {
      get
      {
        return fCommand;
      }
      set
      {
        fCommand = value;
        // CloneImpl points CloneParent at the root original, so a command set on any clone is also
        // set on that original.
        if (CloneParent != null)
        {
          CloneParent.Command = value;
        }
      }
    }

    /// <summary>
    /// True once a number has been loaded from file or cached by the CommandNumber getter.
    /// </summary>
    protected bool CommandNumberOK()
    {
      return this.fCommandNumber != -1;
    }

    protected int CommandNumber
    {
      // With a Command, its number is returned and cached so it remains available if the command
      // is later dropped. Without one, the cached value is used, and an ApplicationException
      // follows if none was ever stored; Paint catches that exception and draws a red cross over
      // the cell.
      get
      {
        if (this.Command == null)
        {
          if (this.fCommandNumber == -1) { throw new ApplicationException(); }
          return this.fCommandNumber;
        }
        this.fCommandNumber = this.Command.CommandNumber;
        return this.Command.CommandNumber;
      }
    }

    /// <summary>
    /// -1 means no rung has been assigned since the last ResetBeforeCompile.
    /// </summary>
    int fRung = -1;

    /// <summary>
    /// Flood fill over enabled neighbours: the first call stamps the number and returns true, later
    /// calls return false without spreading, which ends the recursion. Column 0 cells take the
    /// number but do not pass it on, so the left column does not merge rungs. Example: A at (1,3)
    /// linked to B at (2,3); A.SetRung(5) sets A, calls B.SetRung(5), which sets B and calls A,
    /// which returns false.
    /// </summary>
    public virtual bool SetRung(int rungNumber)
    {
      if (fRung >= 0) { return false; }
      fRung = rungNumber;
      if (myIndex.X == 0) { return true; }
      for (int i = 0; i < 4; i++)
      {
        LadderElement le = GetNeighbour((Direction)i);
        if (le != null)
        {
          le.SetRung(rungNumber);
        }
      }
      return true;
    }

    /// <summary>
    /// Must run on every element before a new SetRung pass, because an element that already holds a
    /// rung refuses a new one.
    /// </summary>
    public void ResetBeforeCompile()
    {
      fRung = -1;
    }

    public int Rung { get { return fRung; } }

    /// <summary>
    /// Every enabled side must meet a neighbour whose facing side is also enabled. In column 0 a
    /// missing Down neighbour is allowed, and at (0,0) a missing Up neighbour is allowed too. The
    /// exception text carries the row number.
    /// </summary>
    public virtual void CheckErrors()
    {
      for (int i = 0; i < 4; i++)
      {
        if (!NeighBourEnabled[i]) { continue; }
        LadderElement le = GetNeighbour((Direction)i);
        if (le == null)
        {
          if (myIndex.X == 0 && i == (int)Direction.Down) { continue; }
          if (myIndex.X == 0 && myIndex.Y == 0 && i == (int)Direction.Up) { continue; }
          throw new ApplicationException(PLC_Language.Err_Compile_LoosedEnds + " " + PLC_Language.Err_line + " [" + myIndex.Y.ToString() + "]");
        }
        // across[i] is the facing side, so a Right link (1) needs the neighbour's Left flag (3),
        // and Up (0) needs Down (2).
        if (!le.NeighBourEnabled[(int)across[i]])
        {
          throw new ApplicationException(PLC_Language.Err_Compile_LoosedEnds + " " + PLC_Language.Err_line + " [" + myIndex.Y.ToString() + "]");
        }
      }
    }

    protected int LineNumber { get { return originalIndex.Y; } }

    public bool IsFlowSource { get { return fIsFlowSource; } }

    #region ------------------Execute Part--------------------
    /// <summary>
    /// returns if the 2 items are of the same type
    /// </summary>
    public virtual bool Compare(LadderElement le)
    {
      return this.GetType() == le.GetType();
    }

    /// <summary>
    /// Power flag per side, indexed by Direction 0 to 3.
    /// </summary>
    protected bool[] fEdgeValues = new bool[4];
    /// <summary>
    /// Snapshot taken by SaveEdgeValues and compared by EdgeValueChanged.
    /// </summary>
    bool[] oldEdgeValues = new bool[4];

    public void SaveEdgeValues()
    {
      // A copy is stored so that later writes to fEdgeValues leave the snapshot unchanged.
      oldEdgeValues = (bool[])fEdgeValues.Clone();
    }

    public bool EdgeValueChanged
    {
      // True when any of the four sides differs from the last snapshot.
      get
      {
        for (int i = 0; i < 4; i++)
        {
          if (oldEdgeValues[i] != fEdgeValues[i]) { return true; }
        }
        return false;
      }
    }

    public override void SetIsSelected(bool value)
    {
      base.SetIsSelected(value);
    }

    public override void SetIsSelected(bool value, bool shouldUpdate)
    {
      base.SetIsSelected(value, shouldUpdate);
    }

    /// <summary>
    /// Up to Left (0 to 3) serve as array indexes; Middle (4) is outside every four-entry array
    /// here and makes ConvertNeighBourIndexToAbs throw.
    /// </summary>
    public enum Direction { Up, Right, Down, Left, Middle };

    public virtual bool InvalidateValue()
    {
      return false;
    }

    public override void OnClick()
    {
      if (Pair != null)
      {
        ParentDiagram.Synchro(Pair);
      }
      base.OnClick();
    }

    private TailBase fTail = new AlwaysTail();
    public virtual TailBase Tail { get { return fTail; } }

    public override void OnMouseDown()
    {
      base.OnMouseDown();
    }

    public virtual PlcInterpreter.TemproraryRelayArg TempRelayArg { get { return null; } }

    public virtual void PerformDoInvertUpLink(bool newValue)
    {
    }

    public virtual void PerformDoInvertDownLink(bool newValue)
    {
    }

    public PlcInterpreter.Edge GetEdge()
    {
      // When the subclass exposes an edge, the first entry of its CommandList becomes this
      // element's Command, which also reaches CloneParent.
      PlcInterpreter.Edge edge = MyEdge;
      if (edge != null)
      {
        Command = edge.CommandList[0];
      }
      return edge;
    }

    protected virtual PlcInterpreter.Edge MyEdge { get { return null; } }

    //Color left and right to tintColor and call tint on the enabled neighbors
    protected bool DoPassiveTint(int tintColor)
    {
      // A nonzero left tint marks the element as already tinted, so a repeat visit returns false
      // and the spread cannot loop. Zero means untinted, matching White at TintColors[0]. Each
      // neighbour is told which of its own sides was reached through across[i].
      if (fLeftTintColor != 0) { return false; }
      fLeftTintColor = tintColor;
      fRightTintColor = tintColor;
      for (int i = 0; i < 4; i++)
      {
        if (!NeighBourEnabled[i]) { continue; }
        LadderElement le = GetNeighbour((Direction)i);
        if (le != null)
        {
          le.Tint(tintColor, across[i]);
        }
      }
      Update();
      return true;
    }

    /// <summary>
    /// Shows GreenImage when any side is powered, otherwise the plain image.
    /// </summary>
    protected CurrentImageEnum DoPassiveCurrentImage
    {
      get
      {
        try
        {
          foreach (bool q in fEdgeValues)
          {
            if (q)
            {
              return CurrentImageEnum.GreenImage;
            }
          }
          return CurrentImageEnum.Image;
        }
        catch
        {
          throw new ApplicationException();
        }
      }
    }

    /// <summary>
    /// If any side is powered, all four local flags are set, disabled sides included, and each
    /// neighbour behind an enabled side gets its facing side set through SetEdgeValues, which
    /// queues it for redraw.
    /// </summary>
    protected void DoPassiveRefreshEdgeValues()
    {
      if (IsAnyEdgeValueTrue())
      {
        for (int i = 0; i < 4; i++)
        {
          fEdgeValues[i] = true;
          if (!NeighBourEnabled[i]) { continue; }
          LadderElement le = GetNeighbour((Direction)i);
          if (le != null)
          {
            le.SetEdgeValues((int)across[i]);
          }
        }
      }
    }

    bool IsAnyEdgeValueTrue()
    {
      for (int i = 0; i < 4; i++)
      {
        if (fEdgeValues[i]) { return true; }
      }
      return false;
    }

    public virtual bool IsRightHand { get { return false; } }

    #endregion

    #region -----State control stuff (static init)-----

    /// <summary>
    /// Static colours and brushes are shared by every element. StaticDispose frees and nulls them,
    /// and StaticInit recreates the brushes only when CommentBrush is null and the pens only when
    /// GreenPen is null, so drawing between the two calls would meet null brushes.
    /// </summary>
    public static Color InactiveColor = Color.FromArgb(236, 233, 216);
    /// <summary>
    /// Root original of a clone chain, set by CloneImpl; null on originals.
    /// </summary>
    public LadderElement CloneParent;

    protected static SolidBrush CommentBrush = new SolidBrush(Color.Green);
    public static SolidBrush WhiteBrush = new SolidBrush(Color.White);
    protected static SolidBrush YellowBrush = new SolidBrush(Color.Yellow);
    protected static SolidBrush PinkBrush = new SolidBrush(Color.Pink);
    protected static SolidBrush GreenYellowBrush = new SolidBrush(Color.GreenYellow);
    protected static SolidBrush BlackBrush = new SolidBrush(Color.Black);
    public static SolidBrush RedBrush = new SolidBrush(Color.Black);
    public static SolidBrush GreenBrush = new SolidBrush(Color.Transparent);
    /// <summary>
    /// Its Color acts as a switch in the Draw helpers: while it is Transparent, no highlight is
    /// drawn.
    /// </summary>
    public static Pen GreenPen = new Pen(Color.Transparent);
    protected static Pen BlackPen = new Pen(Color.Black);

    public static void StaticDispose()
    {
      CommentBrush.Dispose(); CommentBrush = null;
      YellowBrush.Dispose(); YellowBrush = null;
      BlackBrush.Dispose(); BlackBrush = null;
      RedBrush.Dispose(); RedBrush = null;
      GreenBrush.Dispose(); GreenBrush = null;
      WhiteBrush.Dispose(); WhiteBrush = null;
      PinkBrush.Dispose(); PinkBrush = null;
      GreenYellowBrush.Dispose(); GreenYellowBrush = null;
      GreenPen.Dispose(); GreenPen = null;
      BlackPen.Dispose(); BlackPen = null;
    }

    public static void StaticInit()
    {
      if (CommentBrush == null)
      {
        CommentBrush = new SolidBrush(Color.Green);
        YellowBrush = new SolidBrush(Color.Yellow);
        BlackBrush = new SolidBrush(Color.Black);
        RedBrush = new SolidBrush(Color.Black);
        GreenBrush = new SolidBrush(Color.Transparent);
        WhiteBrush = new SolidBrush(Color.White);
        PinkBrush = new SolidBrush(Color.Pink);
        GreenYellowBrush = new SolidBrush(Color.GreenYellow);
      }
      if (GreenPen == null)
      {
        GreenPen = new Pen(Color.Transparent);
        BlackPen = new Pen(Color.Black);
      }
    }

    /// <summary>
    /// Starts as the shared white brush; the BackColor setter replaces it.
    /// </summary>
    protected SolidBrush LocalBackBrush = LadderElement.WhiteBrush;
    Color fBackColor = Color.White;
    
    /// <summary>
    /// Tint colours are indexes into TintColors, with 0 meaning untinted.
    /// </summary>
    protected int fLeftTintColor;
    protected int fRightTintColor;
    protected bool fHasDifferentiatedForm;
    protected bool fIsFlowSource;

    protected Color[] TintColors = new Color[] { Color.White, Color.Red, Color.Blue, Color.Green, Color.Brown, Color.Yellow, Color.Orange, Color.Pink, Color.Magenta, Color.Violet };

    #endregion

    #region ---STYLE---

    /// <summary>
    /// Reports the tint that DoPassiveTint stored; its nonzero value is what blocks a second tint
    /// pass.
    /// </summary>
    public int LeftTintcolor { get { return fLeftTintColor; } }

    public virtual int LeftDownTintColor { get { return 0; } }
    public virtual int LeftDown2TintColor { get { return 0; } }
    public virtual int LeftDown3TintColor { get { return 0; } }
    public virtual int LeftDown4TintColor { get { return 0; } }

    public int RightTintColor { get { return fRightTintColor; } }

    /// <summary>
    /// By default the arrival side is ignored and the plain Tint overload decides.
    /// </summary>
    public virtual bool Tint(int tintColor, Direction dir)
    {
      return Tint(tintColor);
    }

    public virtual bool Tint(int tintColor)
    {
      return false;
    }

    /// <summary>
    /// sets all element to this color
    /// this does not cause any propagation
    /// </summary>
    public virtual bool TintRest(int col)
    {
      return false;
    }

    /// <summary>
    /// The visible line is always drawn with BlackPen; the pen argument only switches the highlight
    /// on when it is not black. A horizontal line gets highlight lines one pixel above and below, a
    /// vertical one gets them left and right, and any other line gets one 3-pixel stroke. The width
    /// goes back to 1 because GreenPen is shared by all elements.
    /// </summary>
    protected void DrawLine(Pen pen, int x1, int y1, int x2, int y2, Graphics g, bool DrawGreen)
    {
      if (pen.Color != Color.Black && DrawGreen)
      {
        if (GreenPen.Color != Color.Transparent)
        {
          if (y1 == y2)
          {
            g.DrawLine(GreenPen, x1, y1 - 1, x2, y2 - 1);
            g.DrawLine(GreenPen, x1, y1 + 1, x2, y2 + 1);
          }
          else if (x1 == x2)
          {
            g.DrawLine(GreenPen, x1 - 1, y1, x2 - 1, y2);
            g.DrawLine(GreenPen, x1 + 1, y1, x2 + 1, y2);
          }
          else
          {
            GreenPen.Width = 3;
            g.DrawLine(GreenPen, x1 - 1, y1 - 1, x2 + 1, y2 + 1);
            GreenPen.Width = 1;
          }
        }
      }
      g.DrawLine(BlackPen, x1, y1, x2, y2);
    }

    /// <summary>
    /// Unlike DrawLine, the fill does not depend on DrawGreen; it is inset by one pixel so the
    /// black outline drawn last stays visible.
    /// </summary>
    protected void DrawRectangle(Pen pen, int x1, int y1, int width, int height, Graphics g, bool DrawGreen, bool DrawFilled)
    {
      if (pen.Color != Color.Black && GreenPen.Color != Color.Transparent)
      {
        if (DrawGreen)
        {
          GreenPen.Width = 3;
          g.DrawRectangle(GreenPen, x1, y1, width, height);
          GreenPen.Width = 1;
        }
        if (DrawFilled) { g.FillRectangle(GreenBrush, x1 + 1, y1 + 1, width - 1, height - 1); }
      }
      g.DrawRectangle(BlackPen, x1, y1, width, height);
    }

    /// <summary>
    /// Same switch as DrawLine: the highlight is drawn first and the black ellipse is drawn over
    /// it.
    /// </summary>
    protected void DrawEllipse(Pen pen, Rectangle rect, Graphics g, bool DrawGreen)
    {
      if (pen.Color != Color.Black && DrawGreen)
      {
        if (GreenPen.Color != Color.Transparent)
        {
          g.DrawEllipse(GreenPen, rect);
        }
      }
      g.DrawEllipse(BlackPen, rect);
    }

    /// <summary>
    /// reads command number
    /// </summary>
    public virtual void Open(BinaryReader br)
    {
      // Files older than version 14 carry no number, so fCommandNumber stays -1.
      if (this.FileVersion >= 14)
      {
        this.fCommandNumber = br.ReadInt32();
      }
    }

    public virtual void Save(BinaryWriter bw)
    {
      // The type name is written first; the element at (0,0) writes nothing after it.
      bw.Write(GetType().ToString());
      if (myIndex.X != 0 || myIndex.Y != 0)
      {
        bw.Write(fCommandNumber);
      }
    }

    /// <summary>
    /// True for rows above StartLine or below the visible area. Example: AutoScrollPosition.Y 0,
    /// height 400, bmpSize 40 gives 10, so rows above 10 are skipped.
    /// </summary>
    protected bool BreakRefresh()
    {
      LadderDiagramCtrl ldc = ParentDiagram;
      if (myIndex.Y < ldc.StartLine) { return true; }
      return myIndex.Y > ldc.AutoScrollPosition.Y + ldc.Size.Height / ldc.bmpSize;
    }

    /// <summary>
    /// Off-screen elements are skipped. A side that is already set returns early, which keeps the
    /// element from being queued twice in BludChanged and ends the spread between neighbours.
    /// </summary>
    public virtual void SetEdgeValues(int index)
    {
      if (BreakRefresh()) { return; }
      if (fEdgeValues[index]) { return; }
      fEdgeValues[index] = true;
      ParentDiagram.BludChanged.Add(this);
    }

    /// <summary>
    /// Clears all four sides and resets the subclass flags UpDown and AbortRefreshEdgevalues.
    /// </summary>
    public virtual void ResetEdgeValues()
    {
      for (int i = 0; i < 4; i++)
      {
        fEdgeValues[i] = false;
      }
      UpDown = false;
      AbortRefreshEdgevalues = false;
    }

    public bool HasDiffrentiatedForm { get { return fHasDifferentiatedForm; } }

    /// <summary>
    /// Refreshes this local EdgeValues
    /// </summary>
    public virtual void RefreshEdgeValues()
    {
    }

    #endregion ---STYLE---

    #region ---NAME - INDEX STUFF---

    /// <summary>
    /// Defaults: match whole words, case sensitive, split on separators.
    /// </summary>
    public static bool Contains(string container, string contained)
    {
      return Contains(container, contained, true, true, true);
    }

    public static bool Contains(string container, string contained, bool iMatchWhole, bool iMatchCase, bool iSplit)
    {
      if (container == null || contained == null) { return false; }
      string[] strr = contained.Split(new char[] { ' ', '@', '%', '!', '$', '#', ',', ':' });
      string[] strm = container.Split(new char[] { ' ', '@', '%', '!', '$', '#', ',', ':' });
      if (iSplit)
      {
        foreach (string s in strr)
        {
          foreach (string w in strm)
          {
            if (w.Length > 0)
            {
              if (iMatchWhole)
              {
                if (w == s || ((!iMatchCase) && w.ToUpper() == s.ToUpper())) { return true; }
              }
              else
              {
                if ((w.IndexOf(s) > -1 && s != string.Empty) || ((!iMatchCase) && w.ToUpper().IndexOf(s.ToUpper()) > -1 && s != string.Empty)) { return true; }
              }
            }
          }
        }
      }
      if (iMatchWhole)
      {
        if (container == contained || (!iMatchCase && container.ToUpper() == contained.ToUpper())) { return true; }
      }
      else
      {
        if ((container.IndexOf(contained) > -1 && contained != string.Empty) || (!iMatchCase && container.ToUpper().IndexOf(contained.ToUpper()) > -1 && contained != string.Empty)) { return true; }
      }
      return false;
    }

    /// <summary>
    /// Checks the name, then the four indexes in order, and returns the first field that contains
    /// s, or "" when none does.
    /// </summary>
    public string IsSymbolReferenced(string s)
    {
      if (ElemName != null && Contains(ElemName, s)) { return ElemName; }
      if (ElemIndex != null && Contains(ElemIndex, s)) { return ElemIndex; }
      if (ElemIndex2nd != null && Contains(ElemIndex2nd, s)) { return ElemIndex2nd; }
      if (ElemIndex3rd != null && Contains(ElemIndex3rd, s)) { return ElemIndex3rd; }
      if (ElemIndex4th != null && Contains(ElemIndex4th, s)) { return ElemIndex4th; }
      return "";
    }

    public virtual bool IsThisElemNameGood(string s) { return true; }

    public virtual PlcInterpreter.PlcArg.BubbleTextStruct[] BubbleText
    {
      get
      {
        return null;
      }
    }

    public virtual PlcInterpreter.PlcArg NameArg
    {
      get
      {
        return null;
      }
    }

    public virtual string ElemName
    {
      set
      {
      }

      get
      {
        return null;
      }
    }

    public virtual void UndoElemName()
    {
    }

    public virtual void UndoElemIndex()
    {
    }

    public virtual bool IsThisElemIndexOk(string s)
    {
      return true;
    }

    public virtual PlcInterpreter.PlcArg IndexArg
    {
      get
      {
        return null;
      }
    }

    public virtual string ElemIndex
    {
      set
      {
      }
      get
      {
        return null;
      }
    }

    public virtual string Comment
    {
      set
      {
      }
      get
      {
        return null;
      }
    }

    public virtual bool RightHandDifu
    {
      set
      { }
      get
      { return false; }
    }

    public virtual void UndoComment()
    {
    }

    public virtual bool IsThisElemIndex2Ok(string s)
    {
      return true;
    }

    public virtual bool IsThisElemIndex3Ok(string s)
    {
      return true;
    }

    public virtual bool IsThisElemIndex4Ok(string s)
    {
      return true;
    }

    public virtual PlcInterpreter.PlcArg IndexArg2nd
    {
      get
      {
        return null;
      }
    }

    public virtual string ElemIndex2nd
    {
      set
      {
      }
      get
      {
        return null;
      }
    }

    public virtual PlcInterpreter.PlcArg IndexArg3rd
    {
      get
      {
        return null;
      }
    }

    public virtual string ElemIndex3rd
    {
      set
      {
      }
      get
      {
        return null;
      }
    }

    public virtual PlcInterpreter.PlcArg IndexArg4th
    {
      get
      {
        return null;
      }
    }

    public virtual string ElemIndex4th
    {
      set
      {
      }
      get
      {
        return null;
      }
    }

    public virtual void UndoElemIndex2nd()
    {
    }

    public virtual void UndoElemIndex3rd()
    {
    }

    public virtual void UndoElemIndex4th()
    {
    }

    #endregion ---NAME - INDEX STUFF---

    #region ---PRIMITIVES AND AUXILIARY FUNCTS---

    /// <summary>
    /// Subclasses may override these to colour the text; the base always gives black.
    /// </summary>
    public virtual SolidBrush TextBrush { get { return LadderElement.BlackBrush; } }
    public virtual SolidBrush PreviousTextBrush { get { return LadderElement.BlackBrush; } set { } }

    protected virtual void DrawName(Graphics g, Point current)
    {
    }

    public virtual void DrawIndex(Graphics g, Point current)
    {
    }

    protected virtual void DrawComment(Graphics g, Point current)
    {
    }

    protected virtual void DrawSymbolComment(Graphics g, Point current)
    {
    }

    protected virtual void DrawValue(Graphics g, Point current)
    {
    }

    protected virtual void DrawLineNumber(Graphics g, Point current)
    {
    }

    /// <summary>
    /// Only column 0 cells print their row number, 3 pixels in and half a cell down.
    /// </summary>
    protected void ExecuteDrawLineNumber(Graphics g, Point current)
    {
      Point c = PaintLocation(current);
      if (myIndex.X == 0)
      {
        g.DrawString(myIndex.Y.ToString(), ldc.LittleFont, CommentBrush, 3 + c.X, ldc.bmpSize / 2 + c.Y);
      }
    }

    protected virtual CurrentImageEnum CurrentImage
    {
      get
      {
        return CurrentImageEnum.Image;
      }
    }

    /// <summary>
    /// Find and set references in Ref (IList of PlcCommand)
    /// </summary>
    protected virtual void FindRef()
    {
    }

    public virtual string IconName
    {
      get
      {
        return "";
      }
    }

    /// <summary>
    /// draws the background
    /// </summary>
    protected virtual void DrawBackground(Graphics g, Point current)
    {
      // Selection yellow takes priority over the element's own background brush.
      Point c = PaintLocation(current);
      Brush backBrush = this.LocalBackBrush;
      if (GetIsSelected())
        backBrush = LadderElement.YellowBrush;

      g.FillRectangle(backBrush, new Rectangle(c.X, c.Y, ldc.bmpSize, ldc.bmpSize));
    }

    protected virtual void DrawActiveState(Graphics g, Point current)
    {
    }

    protected virtual void DrawImage(Graphics g, Point current)
    {
      // The chosen pen is passed to PerformDrawing, where a non-black pen turns on the highlight
      // in the Draw helpers.
      if (this.GetIsSelected())
      {
        if (this.CurrentImage == CurrentImageEnum.GreenImage)
        {
          PerformDrawing(g, current, GreenPen, YellowBrush);
        }
        else
        {
          PerformDrawing(g, current, BlackPen, YellowBrush);
        }
      }
      else
      {
        if (this.CurrentImage == CurrentImageEnum.GreenImage)
        {
          PerformDrawing(g, current, GreenPen, this.LocalBackBrush);
        }
        else
        {
          PerformDrawing(g, current, BlackPen, this.LocalBackBrush);
        }
      }
    }

    protected virtual void PerformDrawing(Graphics g, Point current, Pen mainPen, Brush backBrush)
    {
    }

    /// <summary>
    /// Pink, GreenYellow and Cyan also record this row in a diff list through FillDiffBox.
    /// LocalBackBrush ends as a new brush of the given colour, and any exception in the setter is
    /// swallowed.
    /// </summary>
    public Color BackColor
    {
      set
      {
        try
        {
          if (value == Color.Pink || value == Color.GreenYellow || value == Color.Cyan)
          {
            FillDiffBox();
          }
          fBackColor = value;
          if (value == Color.Pink) { LocalBackBrush = PinkBrush; }
          else if (value == Color.GreenYellow) { LocalBackBrush = GreenYellowBrush; }
          else if (value == Color.Yellow) { LocalBackBrush = YellowBrush; }
          else { LocalBackBrush = WhiteBrush; }
          LocalBackBrush = new SolidBrush(fBackColor);
        }
        catch
        {
        }
      }
      get
      {
        return fBackColor;
      }
    }

    void FillDiffBox()
    {
      // The parent form is cast to LadderComp; a diagram found among its left controls adds the
      // row to the left box, otherwise to the right one.
      LadderComp lc = (LadderComp)ParentDiagram.PlcProgram.ParentForm;
      foreach (LadderDiagramCtrl ldc in lc.LadderControlsLeft)
      {
        if (ParentDiagram == ldc)
        {
          lc.DiffBoxLeft.Items.Add(myIndex.Y.ToString());
          return;
        }
      }
      lc.DiffBoxRight.Items.Add(myIndex.Y.ToString());
    }

    public override void Paint(Graphics g, Point current)
    {
      // Later layers paint over earlier ones, so the background comes first and the texts last. An
      // ApplicationException from any step, such as a missing command number, replaces the rest
      // with a red cross across the cell, and base.Paint still runs.
      try
      {
        Point c = PaintLocation(current);
        DrawBackground(g, current);
        DrawActiveState(g, current);
        DrawImage(g, current);
        DrawName(g, current);
        DrawIndex(g, current);
        DrawComment(g, current);
        DrawLineNumber(g, current);
        DrawSymbolComment(g, current);
        DrawValue(g, current);
      }
      catch (ApplicationException ae)
      {
        Pen errorPen = new Pen(Color.Red, 2);
        try
        {
          Point c = PaintLocation(current);
          g.DrawLine(errorPen, c.X, c.Y, c.X + ldc.bmpSize, c.Y + ldc.bmpSize);
          g.DrawLine(errorPen, c.X, c.Y + ldc.bmpSize, c.X + ldc.bmpSize, c.Y);
        }
        catch
        {
          { string s = ae.Message; }
        }
        errorPen.Dispose();
      }
      base.Paint(g, current);
      return;
    }


    /// <summary>
    /// Facing side for each Direction index: Up meets Down, Right meets Left, and the reverse.
    /// </summary>
    protected Direction[] across = new Direction[] { Direction.Down, Direction.Left, Direction.Up, Direction.Right };

    /// <summary>
    /// Returns (-1,-1) for a side off the grid edge. Example: at (0,5), Left gives (-1,-1) and Up
    /// gives (0,4).
    /// </summary>
    protected Point ConvertNeighBourIndexToAbs(Direction neighBourIndex)
    {
      switch (neighBourIndex)
      {
        case Direction.Up:
          if (myIndex.Y == 0) { return new Point(-1, -1); }
          return new Point(myIndex.X, myIndex.Y - 1);
        case Direction.Right:
          if (myIndex.X == ParentDiagramElements.GetUpperBound(0)) { return new Point(-1, -1); }
          return new Point(myIndex.X + 1, myIndex.Y);
        case Direction.Down:
          if (myIndex.Y == ParentDiagramElements.GetUpperBound(1)) { return new Point(-1, -1); }
          return new Point(myIndex.X, myIndex.Y + 1);
        case Direction.Left:
          if (myIndex.X == 0) { return new Point(-1, -1); }
          return new Point(myIndex.X - 1, myIndex.Y);
        default:
          throw new ApplicationException(PLC_Language.Err_invalid_NeighbourIndex + " [" + myIndex.Y.ToString() + "]");
      }
    }

    /// <summary>
    /// Diagonal cells, with (-1,-1) when either step leaves the grid; any pair other than the four
    /// listed throws.
    /// </summary>
    protected Point ConvertAcrossNeighBourIndexToAbs(Direction neighBourIndex1, Direction neighBourIndex2)
    {
      if (neighBourIndex1 == Direction.Left && neighBourIndex2 == Direction.Up)
      {
        if (myIndex.X == 0 || myIndex.Y == 0) { return new Point(-1, -1); }
        return new Point(myIndex.X - 1, myIndex.Y - 1);
      }
      if (neighBourIndex1 == Direction.Right && neighBourIndex2 == Direction.Up)
      {
        if (myIndex.X == ParentDiagramElements.GetUpperBound(0) || myIndex.Y == 0) { return new Point(-1, -1); }
        return new Point(myIndex.X + 1, myIndex.Y - 1);
      }
      if (neighBourIndex1 == Direction.Right && neighBourIndex2 == Direction.Down)
      {
        if (myIndex.Y == ParentDiagramElements.GetUpperBound(1) || myIndex.X == ParentDiagramElements.GetUpperBound(0)) { return new Point(-1, -1); }
        return new Point(myIndex.X + 1, myIndex.Y + 1);
      }
      if (neighBourIndex1 == Direction.Left && neighBourIndex2 == Direction.Down)
      {
        if (myIndex.X == 0 || myIndex.Y == ParentDiagramElements.GetUpperBound(1)) { return new Point(-1, -1); }
        return new Point(myIndex.X - 1, myIndex.Y + 1);
      }

      throw new ApplicationException(PLC_Language.Err_invalid_NeighbourIndex + " [" + myIndex.Y.ToString() + "]");
    }

    /// <summary>
    /// A disabled side always yields null; GetNeighbourUnsafe ignores the flags and only checks the
    /// grid bounds.
    /// </summary>
    public LadderElement GetNeighbour(Direction index)
    {
      if (NeighBourEnabled[(int)index])
      {
        return GetNeighbourUnsafe(index);
      }
      return null;
    }

    public LadderElement GetNeighbourUnsafe(Direction index)
    {
      Point p = ConvertNeighBourIndexToAbs(index);
      if (p.X < 0) { return null; }
      return ParentDiagramElements[p.X, p.Y];
    }

    public LadderElement GetAcrossNeighbourUnsafe(Direction index1, Direction index2)
    {
      Point p = ConvertAcrossNeighBourIndexToAbs(index1, index2);
      if (p.X < 0 || p.Y < 0) { return null; }
      return ParentDiagramElements[p.X, p.Y];
    }

    /// <summary>
    /// False when an existing neighbour disagrees about the shared side being enabled; empty cells
    /// and grid edges are skipped, and any exception counts as false.
    /// </summary>
    public virtual bool CheckNeighbours
    {
      get
      {
        try
        {
          for (int i = 0; i < 4; i++)
          {
            Point p = ConvertNeighBourIndexToAbs((Direction)i);
            if (p.X < 0) { continue; }
            LadderElement le = ParentDiagramElements[p.X, p.Y];
            if (le == null) { continue; }
            if (NeighBourEnabled[i] != le.NeighBourEnabled[(int)across[i]]) { return false; }
          }
        }
        catch
        {
          return false;
        }
        return true;
      }
    }

    public LadderDiagramCtrl ParentDiagram
    {
      set
      {
        base.ParentDiagram = value;
      }
      get
      {
        return (LadderDiagramCtrl)base.ParentDiagram;
      }
    }

    /// <summary>
    /// The setter lets an element work against another grid than its diagram's own.
    /// </summary>
    public LadderElement[,] ParentDiagramElements
    {
      get
      {
        if (fParentDiagramElements == null) { return ParentDiagram.Elements; }
        return fParentDiagramElements;
      }
      set
      {
        fParentDiagramElements = value;
      }
    }

    public virtual bool[] NeighBourEnabled
    {
      get
      {
        return fNeighBourEnabled;
      }
      set
      {
        fNeighBourEnabled = value;
      }
    }

    /// <summary>
    /// Read through ParentDiagram, so the element must be attached to a diagram and program.
    /// </summary>
    public int FileVersion { get { return this.ParentDiagram.PlcProgram.FileVersion; } }

    /// <summary>
    /// When the index lies past a bound, the grid grows to 1.5 times that index. Example: X = 10
    /// with upper bound 7 resizes to 15 columns and keeps the row count.
    /// </summary>
    public virtual bool AddToTheMatrix()
    {
      //resize ladder.Elemnets
      LadderElement[,] le = ParentDiagramElements;
      if (this.myIndex.X > ParentDiagramElements.GetUpperBound(0))
      {
        le = ParentDiagram.ResizeElements((myIndex.X * 3) / 2, ParentDiagramElements.GetUpperBound(1) + 1);
      }
      if (this.myIndex.Y > ParentDiagramElements.GetUpperBound(1))
      {
        le = ParentDiagram.ResizeElements(ParentDiagramElements.GetUpperBound(0) + 1, (myIndex.Y * 3) / 2);
      }
      le[myIndex.X, myIndex.Y] = this;
      return true;
    }

    /// <summary>
    /// Failures show a message with code 32 and return false.
    /// </summary>
    public virtual bool AddMe(Direction dir)
    {
      try
      {
        if (!AddToTheMatrix()) { return false; }
        Update();
        return true;
      }
      catch (ApplicationException ae)
      {
        VELRETORMessageBox.Show((PlcForm)ParentDiagram.PlcProgram.ParentForm, "(32) " + PLC_Language.Err32 + ae.Message);
        return false;
      }
    }

    /// <summary>
    /// The target side must be enabled and empty, and the diagram must have something selected for
    /// insert; the new element then gets the neighbouring grid position. Failures show a message
    /// with code 33.
    /// </summary>
    public void AddNewElem(Direction dir, LadderElement newElem)
    {
      try
      {
        if (!NeighBourEnabled[(int)dir]) { throw new ApplicationException(PLC_Language.Err_msg_element_put_err + " [" + myIndex.Y.ToString() + "]"); }
        if (GetNeighbour(dir) != null) { throw new ApplicationException(PLC_Language.Err_msg_place_not_empty + " [" + myIndex.Y.ToString() + "]"); }
        if (ParentDiagram.SelectedForInsert == null) { throw new ApplicationException(PLC_Language.Err_msg_no_selection + " [" + myIndex.Y.ToString() + "]"); }
        newElem.myIndex = ConvertNeighBourIndexToAbs(dir);
        newElem.AddMe(dir);
      }
      catch (ApplicationException ae)
      {
        VELRETORMessageBox.Show((PlcForm)ParentDiagram.PlcProgram.ParentForm, "(33) " + PLC_Language.Err33 + ae.Message);
      }
    }

    /// <summary>
    /// Scans Up, Right, Down, Left and keeps the last enabled neighbour found, so Left wins over
    /// the others.
    /// </summary>
    protected LadderElement Last
    {
      get
      {
        LadderElement last = null;
        for (int i = 0; i < 4; i++)
        {
          LadderElement le = GetNeighbour((Direction)i);
          if (le != null) { last = le; }
        }
        return last;
      }
    }

    /// <summary>
    /// The chosen neighbour is marked through YellowFocused before this cell is cleared.
    /// </summary>
    public void DeleteElement()
    {
      DeleteElement(Last);
      Update();
    }

    /// <summary>
    /// -1 in the base; subclasses may report their link count.
    /// </summary>
    public virtual int GetLinks()
    {
      return -1;
    }

    public virtual void DeleteElement(LadderElement last)
    {
      //this paints the last element yellow, so you know which one to delete. 
      ParentDiagram.YellowFocused = last;

      // Only the grid slot is cleared; the element object and its neighbours are left as they are.
      ParentDiagramElements[myIndex.X, myIndex.Y] = null;
      Invalidate();
    }

    #endregion  ---PRIMITIVES AND AUXILIARY FUNCTS---

    /// <summary>
    /// CloneParent is inited by default for on stack compilation
    /// </summary>
    public object Clone()
    {
      // The base CloneImpl throws on null, so a derived override must create the instance before
      // calling the base.
      return CloneImpl(null);
    }

    /// <summary>
    /// this must be overridden in derived classes
    /// they call CloneImpl first of all and continue with
    /// initing local data members
    /// </summary>
    protected virtual object CloneImpl(object clone)
    {
      // Copies the four side flags, and CloneParent always ends on the root original, even for a
      // clone of a clone.
      if (clone == null) { throw new ApplicationException("clone == null"); }
      //NeighBours must be initialized
      for (int i = 0; i < 4; i++)
      {
        ((LadderElement)clone).fNeighBourEnabled[i] = fNeighBourEnabled[i];
      }
      if (CloneParent == null)
      {
        ((LadderElement)clone).CloneParent = this;
      }
      else
      {
        ((LadderElement)clone).CloneParent = CloneParent;
      }
      return clone;
    }

    public string PhysicalName
    {
      get
      {
        // These read through the Arg properties, which the base class returns as null, so they
        // serve only on subclasses that supply them.
        return NameArg.PhysicalName;
      }
    }

    public string PhysicalIndex
    {
      get
      {
        return IndexArg.PhysicalName;
      }
    }

    public string PhysicalIndex2
    {
      get
      {
        return IndexArg2nd.PhysicalName;
      }
    }

    public string PhysicalIndex3
    {
      get
      {
        return IndexArg3rd.PhysicalName;
      }
    }

    public string PhysicalIndex4
    {
      get
      {
        return IndexArg4th.PhysicalName;
      }
    }


    /// <summary>
    /// Write-only hook; ResetEdgeValues sets it to false.
    /// </summary>
    public virtual bool UpDown
    {
      set
      {
      }
    }

    public virtual bool AbortRefreshEdgevalues
    {
      set
      {
      }
    }

    public void DeleteParentDiagram()
    {
      ParentDiagram = null;
    }

    public override string CalcBubbleText()
    {
      // The element's own bubble text comes first, then each non-empty index's argument text, then
      // the raw comment.
      string ss = BubbleTextExpansion(BubbleText);
      if (this.ElemIndex != null && this.ElemIndex != "")
      {
        ss += BubbleTextExpansion(this.IndexArg.BubbleText);
      }
      if (this.ElemIndex2nd != null && this.ElemIndex2nd != "")
      {
        ss += BubbleTextExpansion(this.IndexArg2nd.BubbleText);
      }
      if (this.ElemIndex3rd != null && this.ElemIndex3rd != "")
      {
        ss += BubbleTextExpansion(this.IndexArg3rd.BubbleText);
      }
      if (this.ElemIndex4th != null && this.ElemIndex4th != "")
      {
        ss += BubbleTextExpansion(this.IndexArg4th.BubbleText);
      }
      if (this.Comment != null && this.Comment != "")
      {
        ss += Comment;
      }
      return ss;
    }

    string BubbleTextExpansion(PlcInterpreter.PlcArg.BubbleTextStruct[] fBubbleText)
    {
      string ss = string.Empty;

      // Both the element's own BubbleText and the given array must be non-null, so index texts add
      // nothing when the element has none.
      if (BubbleText != null && fBubbleText != null)
      {

        for (int i = 0; i < fBubbleText.Length; i++)
        {
          if (fBubbleText[i].BubbleText != "")
          {
            // Each converted entry is appended when it differs from the text built so far, and a
            // line break follows when the text does not already end in one.
            if (ss != GetValueFromPhysicalName(fBubbleText[i].BubbleText, fBubbleText[i].FloatPossible))
            {
              ss += GetValueFromPhysicalName(fBubbleText[i].BubbleText, fBubbleText[i].FloatPossible);
            }
            if (ss[ss.Length - 1] != '\n')
            {
              ss += "\r\n"; //newline
            }

          }
        }
      }
      return ss;
    }

    protected virtual string GetValueFromPhysicalName(string fPhysicalName, bool Float)
    {
      if (fPhysicalName != null)
      {
        // Accepts "port" or "port.bit". A numeric port is read through GetIoPorts; with a numeric
        // bit, that bit is tested. Example: "4.3" with port 4 at 12 (1100) gives 12 & 8 = 8, so
        // "4.3 = 1"; "4" alone gives "4 = 12". Non-numeric input comes back unchanged, and any
        // exception also returns the text unchanged.
        string fsPort = fPhysicalName.Split('.')[0];
        try
        {

          if (AddSymbolForm.AllNum(fsPort))
          {
            int IoPorts = ldc.GetIoPorts(Convert.ToInt32(fsPort));
            if (fPhysicalName.Split('.').Length > 1)
            {
              string fsBit = fPhysicalName.Split('.')[1];
              if (AddSymbolForm.AllNum(fsBit))
              {
                int fBit = Convert.ToInt32(fsBit);
                IoPorts &= (1 << fBit);
                if (IoPorts != 0) { fPhysicalName += " = 1"; }
                else
                { fPhysicalName += " = 0"; }
              }
            }
            else
            {
              fPhysicalName += (" = " + IoPorts.ToString());
            }
          }
        }
        catch
        {
        }
      }
      return fPhysicalName;
    }

    
    public override void FillBubbletext(Graphics g, Rectangle BubbleRectangle, string[] ArrayBubbleText)
    {
      base.FillBubbletext(g, BubbleRectangle, ArrayBubbleText);
      if (BubbleText != null)
      {
        for (int i = 0; i < ArrayBubbleText.Length; i++)
        {
          // Each line loses one character at a time until it fits the bubble width; lines are
          // spaced 1.5 times the font size.
          while (g.MeasureString(ArrayBubbleText[i], ldc.LittleFont).Width > BubbleRectangle.Width)
          {
            ArrayBubbleText[i] = ArrayBubbleText[i].Substring(0, ArrayBubbleText[i].Length - 1);
          }
          g.DrawString(ArrayBubbleText[i], ldc.LittleFont, BlackBrush, BubbleRectangle.X, BubbleRectangle.Y + (int)(i * ldc.LittleFont.Size * 1.5));

        }
      }
    }
    public override void OnMouseRightDown()
    {
      // An element outside the current selection becomes the yellow focus, while a right click on
      // a selected element leaves the group selection as it is.
      bool selected = false;
      foreach (SelectionControlItem sci in ParentDiagram.SelectedItems)
      {
        if (sci == this)
        {
          selected = true;
          break;
        }
      }
      if (!selected)
      {
        ParentDiagram.YellowFocused = this;
      }
      base.OnMouseRightDown();
    }
  }
}
