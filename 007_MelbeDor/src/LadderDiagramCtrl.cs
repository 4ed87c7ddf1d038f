/*
 * A WinForms control that stores a ladder diagram as a grid of LadderElement objects, indexed
 * Elements[column, row], and edits, saves, loads and compiles it. Editing operations such as line
 * insert and delete, condition inversion, paste and mouse insertion change the grid in place and
 * repair each moved element's myIndex. They then set Modified, which raises ModifiedEvent; many
 * take ReadOnlyInfo or TripleInfo arguments and come in do/undo pairs. Compile runs
 * ResetBeforeCompile, then CreateRungs cuts the grid into one cloned sub-grid per rung, Tint turns
 * each into PlcCommand lists through a LogicalSchema, and the joined list is stack-checked and
 * handed to ConvertMnemonicToBin. Save and Open write and read the grid column by column, with
 * "NOP" for empty cells; the clipboard uses a similar format that also stores coordinates.
 * RefreshEdgeValues recomputes and repaints the live values of the visible part, and the grid
 * starts at 100 columns by 3 rows and grows on demand.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TelmeDor;
using MelbeDor.Elements;
using MelbeDor.Icons;
using MelbeDor.PlcInterpreter;
using MelbeDor.Undo;
using System.Collections.Generic;
using AlnoTo.PLC;

namespace MelbeDor {
    /// <summary>
    /// Re-exposes the base SelectionControl's grid and focus as LadderElement-typed properties
    /// (Elements, YellowFocused) and keeps the diagram's column and row counts beside that storage.
    /// </summary>
    public class LadderDiagramCtrl : SelectionControl {
       
        #region SelectionMode
        /// <summary>
        /// When true, a left click only drops an EmptyElement into an empty cell and puts the
        /// owner's modified flag back afterwards, instead of inserting the toolbar's chosen
        /// element.
        /// </summary>
        private bool fSelectionMode;
        public bool SelectionMode
        {
            get { return fSelectionMode; }
            set { fSelectionMode = value; }
        }
        #endregion SelectionMode

        #region Synchro

        /// <summary>
        /// Forwards an element to SynchroEvent subscribers; with no subscriber the call does
        /// nothing.
        /// </summary>
        public delegate void SynchroDelegate(LadderElement pair);
        public event SynchroDelegate SynchroEvent;        
        public void Synchro(LadderElement pair)
        {
            if (SynchroEvent != null)            
                SynchroEvent(pair);            
        }

        #endregion Synchro

        #region CompareLadder
        Random rnd = new Random();
        private const int numberOfPopulation = 2;

        /// <summary>
        /// Work list used during RefreshEdgeValues: it is cleared before seeding, then
        /// RefreshEdgeValues is called on its first entry repeatedly, so that loop ends only once
        /// those calls have emptied it.
        /// </summary>
        public List<LadderElement> BludChanged = new List<LadderElement>();

        /// <summary>
        /// Total number of grid cells, e.g. 100 columns by 3 rows = 300 right after construction.
        /// </summary>
        private int fullsize { get { return arraySizeX * arraySizeY; } }
        /// <summary>
        /// All comparison work is done by LongestCommonSequence, built with this diagram as the
        /// first side and ldc as the second.
        /// </summary>
        public void Compare(LadderDiagramCtrl ldc)
        {
            LongestCommonSequence lcs = new LongestCommonSequence(this, ldc);
            lcs.Compare();
        }
        #endregion CompareLadder


        #region Review

        /// <summary>
        /// Adds one child under a group node, captioned with the element's Comment and carrying its
        /// row index (myIndex.Y) as an int in Tag.
        /// </summary>
        private void AddReviewNode(TreeNode tn, LadderElement le)
        {
            TreeNode remark = new TreeNode(le.Comment);
            remark.Tag =    le.myIndex.Y;
            tn.Nodes.Add(remark);
        }

        /// <summary>
        /// Appends the comments of all Jmp, Jme, SBS, SBN and Section elements to Review, grouped
        /// by kind in that order, and returns the sum of their row indexes. Rows are scanned top to
        /// bottom and each row left to right, so within a group the comments keep diagram order.
        /// Example: a Jmp on row 2 and a Section on row 5 add two comments, the Jmp's first, and
        /// return 7.
        /// </summary>
        public int ReviewList(List<string> Review, string tabTitle) 
        {
            TreeNode tn = new TreeNode(tabTitle);
            TreeNode Jmp = new TreeNode("JMP");
            TreeNode Jme = new TreeNode("JME");
            TreeNode SBS = new TreeNode("SBS");
            TreeNode SBN = new TreeNode("SBN");
            TreeNode Section = new TreeNode("SEC");
            int sumOfLines = 0;

            // Dimension 0 is the column count and dimension 1 the row count, matching the
            // Elements[x, y] indexing used everywhere in this class.
            int width = Elements.GetLength(0);
            int height = Elements.GetLength(1);
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                {
                    LadderElement le = Elements[i, j];
                    if (le != null)
                    {
                        // Separate if statements rather than else-if: an element matching more
                        // than one of these types is added to each matching group and counted once
                        // per match in the sum.
                        if (le is Jmp)
                        {
                            AddReviewNode(Jmp, le);
                            sumOfLines += j;
                        }
                        if (le is Jme)
                        {
                            AddReviewNode(Jme, le);
                            sumOfLines += j;
                        }
                        if (le is SBS)
                        {
                            AddReviewNode(SBS, le);
                            sumOfLines += j;
                        }
                        if (le is SBN)
                        {
                            AddReviewNode(SBN, le);
                            sumOfLines += j;
                        }
                        if (le is Section)
                        {
                            AddReviewNode(Section, le);
                            sumOfLines += j;
                        }
                    }
                }
            // Groups are copied one after another, so every JMP comment precedes every JME
            // comment, and so on through SEC.
            for (int i = 0; i < Jmp.Nodes.Count; i++)
            {
                Review.Add(Jmp.Nodes[i].Text);
            }
            for (int i = 0; i < Jme.Nodes.Count; i++)
            {
                Review.Add(Jme.Nodes[i].Text);
            }
            for (int i = 0; i < SBS.Nodes.Count; i++)
            {
                Review.Add(SBS.Nodes[i].Text);
            }
            for (int i = 0; i < SBN.Nodes.Count; i++)
            {
                Review.Add(SBN.Nodes[i].Text);
            }
            for (int i = 0; i < Section.Nodes.Count; i++)
            {
                Review.Add(Section.Nodes[i].Text);
            }
            return sumOfLines;
        }



        /// <summary>
        /// Builds the same grouping as ReviewList as a tree: a root titled tabTitle with one child
        /// per kind, each holding that kind's comments with their rows in Tag, and appends the root
        /// to reviewBox.
        /// </summary>
        public void Review(TreeView reviewBox, string tabTitle)
        {
            TreeNode tn = new TreeNode(tabTitle);
            TreeNode Jmp = new TreeNode("JMP");
            TreeNode Jme = new TreeNode("JME");
            TreeNode SBS = new TreeNode("SBS");
            TreeNode SBN = new TreeNode("SBN");
            TreeNode Section = new TreeNode("SEC");

            int width = Elements.GetLength(0);
            int height = Elements.GetLength(1);
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                {
                    LadderElement le = Elements[i, j];
                    if (le != null)
                    {
                        if (le is Jmp)
                        {
                            AddReviewNode(Jmp, le);
                        }
                        if (le is Jme)
                        {
                            AddReviewNode(Jme, le);
                        }
                        if (le is SBS)
                        {
                            AddReviewNode(SBS, le);
                        }
                        if (le is SBN)
                        {
                            AddReviewNode(SBN, le);
                        }
                        if (le is Section)
                        {
                            AddReviewNode(Section, le);
                        }
                    }
                }
            // Every group node is attached, including those with no children, so the tree always
            // shows all five kinds.
            tn.Nodes.Add(Jmp);
            tn.Nodes.Add(Jme);
            tn.Nodes.Add(SBS);
            tn.Nodes.Add(SBN);
            tn.Nodes.Add(Section);
            reviewBox.Nodes.Add(tn);

        }

        #endregion Review

        #region Set Reset

        /// <summary>
        /// Swaps a Set at the cell for a Reset or the reverse, carrying over the vertical links,
        /// position, comment and a name clone bound to GetIoPorts, then focuses the new element and
        /// raises Modified. roi.Data1 is the column and roi.Data2 the row; any other element type
        /// is left untouched and Modified is not raised.
        /// </summary>
        public void DoSetResetConversion(ReadOnlyInfo<int, int> roi)
        {
            int x = roi.Data1, y = roi.Data2;
            LadderElement oldYellow = Elements[x, y];
            if (oldYellow is Set || oldYellow is Reset)
            {
                if (oldYellow is Set)
                    this.Elements[x, y] = new Reset(this);
                else if (oldYellow is Reset)
                    this.Elements[x, y] = new Set(this);
                // NeighBourEnabled slot 0 is the link to the row above and slot 2 the link to the
                // row below (SelectFullLadderRunk follows 1 to column + 1 and 3 to column - 1);
                // only the two vertical links are replayed onto the replacement.
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                // The replacement gets its own Point with the old element's coordinates, so it
                // reports the same cell the old one held.
                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                ((RightHandElement)this.Elements[x, y]).Comment = ((RightHandElement)oldYellow).Comment;
                // The old element is no longer in the grid, so focus moves to its replacement
                // before it is updated.
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
                this.Modified = true;
            }
        }


        #endregion Set Reset
        #region InvertCondition


        /// <summary>
        /// Two-phase helper around an element swap in DoInvertCondition. With Save true it copies
        /// the old element's four ElemIndex values into oldElemindex, which must hold at least four
        /// slots; with Save false it writes those saved values onto the new element at (x, y). A
        /// slot is restored only where the old element's own value is non-null, non-empty and not
        /// the literal "0000.00".
        /// </summary>
        public void SetorSaveInvertData(LadderElement oldYellow, bool Save, string[] oldElemindex , int x , int y)
        {
            if (Save)
            {
                oldElemindex[0] = oldYellow.ElemIndex;
                oldElemindex[1] = oldYellow.ElemIndex2nd;
                oldElemindex[2] = oldYellow.ElemIndex3rd;
                oldElemindex[3] = oldYellow.ElemIndex4th;
            }
            else
            {
                // Nothing is restored at all when the old element's ElemName is exactly "0000.00".
                if (oldYellow.ElemName != "0000.00")
                {
                    if (oldYellow.ElemIndex != null && oldYellow.ElemIndex != "" && oldYellow.ElemIndex != "0000.00")
                        this.Elements[x, y].ElemIndex = oldElemindex[0];
                    if (oldYellow.ElemIndex2nd != null && oldYellow.ElemIndex2nd != "" && oldYellow.ElemIndex2nd != "0000.00")
                        this.Elements[x, y].ElemIndex2nd = oldElemindex[1];
                    if (oldYellow.ElemIndex3rd != null && oldYellow.ElemIndex3rd != "" && oldYellow.ElemIndex3rd != "0000.00")
                        this.Elements[x, y].ElemIndex3rd = oldElemindex[2];
                    if (oldYellow.ElemIndex4th != null && oldYellow.ElemIndex4th != "" && oldYellow.ElemIndex4th != "0000.00")
                        this.Elements[x, y].ElemIndex4th = oldElemindex[3];
                }
            }
        }

        /// <summary>
        /// Replaces the element at the cell with its counterpart: Set/Reset, Opened/Closed,
        /// Out/OutNot, Tmr/Tmd, Fleq/Flne, Flge/Flle, CompareRelay/Cne, Cgt/Clt and Cge/Cle. Every
        /// branch copies position, vertical links and a name clone, then focuses and updates the
        /// new element. The timer and comparison pairs also carry their ElemIndex values over
        /// through SetorSaveInvertData, and only the Set/Reset pair copies the comment. Any other
        /// type, or an empty cell, returns at once without raising Modified.
        /// </summary>
        public void DoInvertCondition(ReadOnlyInfo<int, int> roi)
        {
            int x = roi.Data1, y = roi.Data2;
            // Scratch space for the four ElemIndex slots: filled from the old element before the
            // swap and read back after it.
            string[] oldElemindex = new string[4];
            LadderElement oldYellow = Elements[x, y];

            // This branch repeats DoSetResetConversion's steps, except that Modified is raised
            // once at the end for every branch.
            if (oldYellow is Set || oldYellow is Reset)
            {
                if (oldYellow is Set)
                    this.Elements[x, y] = new Reset(this);
                else if (oldYellow is Reset)
                    this.Elements[x, y] = new Set(this);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                ((RightHandElement)this.Elements[x, y]).Comment = ((RightHandElement)oldYellow).Comment;
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else if (oldYellow is Opened || oldYellow is Closed)
            {
                if (oldYellow is Opened)
                    this.Elements[x, y] = new Closed(this);
                else if (oldYellow is Closed)
                    this.Elements[x, y] = new Opened(this);
                else
                    return;
                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else if (oldYellow is Out || oldYellow is OutNot)
            {
                if (oldYellow is Out)
                    this.Elements[x, y] = new OutNot(this);
                else if (oldYellow is OutNot)
                    this.Elements[x, y] = new Out(this);
                else
                    return;
                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else if (oldYellow is Tmr || oldYellow is Tmd)
            {
                // Captures the old element's ElemIndex values before the cell is overwritten with
                // the counterpart.
                SetorSaveInvertData(oldYellow, true, oldElemindex, x, y);
                if (oldYellow is Tmd)
                    this.Elements[x, y] = new Tmr(this);
                else if (oldYellow is Tmr)
                    this.Elements[x, y] = new Tmd(this);
                else
                    return;
                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                // The restore phase runs once the replacement exists and has its index and links,
                // writing the captured values onto Elements[x, y].
                SetorSaveInvertData(oldYellow, false, oldElemindex, x, y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else if (oldYellow is Fleq || oldYellow is Flne)
            {
                SetorSaveInvertData(oldYellow, true, oldElemindex, x, y);
                if (oldYellow is Fleq)
                    this.Elements[x, y] = new Flne(this);
                else if (oldYellow is Flne)
                    this.Elements[x, y] = new Fleq(this);
                else
                    return;

                
                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                SetorSaveInvertData(oldYellow, false, oldElemindex, x, y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else if (oldYellow is Flge || oldYellow is Flle)
            {
                SetorSaveInvertData(oldYellow, true, oldElemindex, x, y);
                if (oldYellow is Flge)
                    this.Elements[x, y] = new Flle(this);
                else if (oldYellow is Flle)
                    this.Elements[x, y] = new Flge(this);
                else
                    return;

                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                SetorSaveInvertData(oldYellow, false, oldElemindex, x, y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }

            else if (oldYellow is CompareRelay || oldYellow is Cne)
            {
                SetorSaveInvertData(oldYellow, true, oldElemindex, x, y);
                // Cne is tested first here, so the mapping is Cne to CompareRelay and CompareRelay
                // to Cne; the ElemIndex operands move across as in the timer branch.
                if (oldYellow is Cne)
                    this.Elements[x, y] = new CompareRelay(this);
                else if (oldYellow is CompareRelay)
                    this.Elements[x, y] = new Cne(this);
                else
                    return;


                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                SetorSaveInvertData(oldYellow, false, oldElemindex, x, y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else if (oldYellow is Cgt || oldYellow is Clt)
            {
                SetorSaveInvertData(oldYellow, true, oldElemindex, x, y);
                if (oldYellow is Cgt)
                    this.Elements[x, y] = new Clt(this);
                else if (oldYellow is Clt)
                    this.Elements[x, y] = new Cgt(this);
                else
                    return;


                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                SetorSaveInvertData(oldYellow, false, oldElemindex, x, y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else if (oldYellow is Cge || oldYellow is Cle)
            {
                SetorSaveInvertData(oldYellow, true, oldElemindex, x, y);
                if (oldYellow is Cle)
                    this.Elements[x, y] = new Cge(this);
                else if (oldYellow is Cge)
                    this.Elements[x, y] = new Cle(this);
                else
                    return;


                this.Elements[x, y].myIndex = new Point(oldYellow.myIndex.X, oldYellow.myIndex.Y);
                this.Elements[x, y].PerformDoInvertUpLink(oldYellow.NeighBourEnabled[0]);
                this.Elements[x, y].PerformDoInvertDownLink(oldYellow.NeighBourEnabled[2]);
                SetorSaveInvertData(oldYellow, false, oldElemindex, x, y);
                ((LadderElementNamed)this.Elements[x, y]).NakedName = ((LadderElementNamed)oldYellow).NakedName.Clone(new PlcArg.IoportDelegate(GetIoPorts));
                YellowFocused = this.Elements[x, y];
                this.Elements[x, y].Update();
            }
            else
                return;//No others
            // Only reached when one of the branches swapped the element, so a single Modified
            // raise covers all of them.
            this.Modified = true;
        }

        #endregion InvertCondition




       #region Elements
        /// <summary>
        /// Owning program; its ParentForm is cast to PlcForm for message boxes, key routing and the
        /// undo engine.
        /// </summary>
        public PlcProgram PlcProgram
        {
            get { return fPlcProgram; }
            set { fPlcProgram = value; }
        }
        private PlcProgram fPlcProgram;
        /// <summary>
        /// Typed view of the grid held by the base class; the setter swaps in a whole new array,
        /// which is how ResizeElements installs a grown grid.
        /// </summary>
        public LadderElement[,] Elements
        {
            get { return (LadderElement[,])base.Elements; }
            set { base.Elements = value; }
        }

        #endregion Elements

        #region Size

        /// <summary>
        /// Set in the constructor and in ResizeElements; every loop here uses them as the grid
        /// bounds rather than the array's own lengths.
        /// </summary>
        int arraySizeX, arraySizeY; // these are the exact size of the 2D array
        public const int NumOfInputs = 48;
               
        public int GetArraySizeX()
        {
            return arraySizeX;
        }
        public int GetArraySizeY()
        {
            return arraySizeY;
        }
        #endregion Size

        #region AddNew
        /// <summary>
        /// Undoes AddNewElem by deleting whatever element now sits beside Data1 in direction Data2;
        /// Data3 is not needed for the undo.
        /// </summary>
        public void UndoAddNewElem(TripleInfo<LadderElement, LadderElement.Direction, LadderElement> ti)
        {
            ti.Data1.GetNeighbour(ti.Data2).DeleteElement();
        }
        /// <summary>
        /// Asks the anchor element Data1 to attach Data3 on its Data2 side; a null anchor does
        /// nothing and leaves Modified unset.
        /// </summary>
        public void AddNewElem(TripleInfo<LadderElement, LadderElement.Direction, LadderElement> ti)
        {
            if (ti.Data1 != null)
            {
                ti.Data1.AddNewElem(ti.Data2, ti.Data3);
                Modified = true;
            }
        }
        #endregion AddNew
        #region New
        /// <summary>
        /// Clears every cell but keeps the current array size, then DoInit places a fresh root at
        /// (0, 0) and scrolls to the top.
        /// </summary>
        public void New()
        {
            for (int i = 0; i < arraySizeX; i++)
                for (int j = 0; j < arraySizeY; j++)
                    if (Elements[i, j] != null)
                        Elements[i, j] = null;
            DoInit();
        }
        #endregion New

        #region InsertDeleteLine
        /// <summary>
        /// Each entry is one deleted row with all arraySizeX columns, pushed top row first;
        /// UndoDeleteLine pops them in reverse, so deletions and their undos must stay strictly
        /// nested.
        /// </summary>
        UndoStack<LadderElement[]> DelLineStack = new UndoStack<LadderElement[]>();
        /// <summary>
        /// Reopens nrOfLines empty rows at insertHereY through InsertNewLine, then fills them from
        /// DelLineStack. Rows were pushed top to bottom, so popping while i runs from nrOfLines - 1
        /// down to 0 puts each row back in place: deleting rows 4 to 6 pushes 4, 5, 6, and the pops
        /// land 6, 5, 4 at offsets 2, 1, 0.
        /// </summary>
        public void UndoDeleteLine(ReadOnlyInfo<int, int> par)
        {
            int insertHereY = par.Data1;
            int nrOfLines = par.Data2;

            Point ap = AutoScrollPosition;
            InsertNewLine(new ReadOnlyInfo<int, int>(insertHereY,nrOfLines));
            
            LadderElement[] NewLine;
            for (int i = nrOfLines-1; i >= 0; i--)
            {
                NewLine = DelLineStack.Pop();
                // Column 0 is skipped (j starts at 1), so the Right element InsertNewLine put
                // there stays as the row's start.
                for (int j = 1; j < arraySizeX; j++)
                    Elements[j, insertHereY+i] = NewLine[j];
            }
            Modified = true;
            
            // Repaints from the first restored row's paint position to the bottom-right of the
            // control.
            Point ScrollPositionMin = Elements[0, insertHereY].DispPaintLocation;
            ClientArea.Invalidate(new Rectangle(ScrollPositionMin.X, ScrollPositionMin.Y, this.Size.Width - ScrollPositionMin.X, this.Size.Height - ScrollPositionMin.Y));
        }



        /// <summary>
        /// Removes nrOfLines rows at insertHereY, saving them for undo, and repaints from that row
        /// down. When column 0 of that row is empty afterwards, reading DispPaintLocation throws
        /// and the catch repaints the whole area instead.
        /// </summary>
        public void DeleteLine(ReadOnlyInfo<int, int> par)
        {
            int insertHereY = par.Data1;
            int nrOfLines = par.Data2;

            Point ap = AutoScrollPosition;
            
            PerformDeleteLine(insertHereY, nrOfLines, false);
            
            Modified = true;


            try
            {
                Point ScrollPositionMin = Elements[0, insertHereY].DispPaintLocation;
                ClientArea.Invalidate(new Rectangle(ScrollPositionMin.X, ScrollPositionMin.Y, this.Size.Width - ScrollPositionMin.X, this.Size.Height - ScrollPositionMin.Y));
            }
            catch
            {
                ClientArea.Invalidate();
            }    
        }

        /// <summary>
        /// Moves every row below the removed block up by nrOfLines and nulls the freed rows at the
        /// bottom; with IsUndo false the removed rows are first pushed onto DelLineStack for
        /// UndoDeleteLine. Example with 5 rows, insertHereY 1, nrOfLines 2: rows 3 and 4 move to
        /// rows 1 and 2, and rows 3 and 4 become null.
        /// </summary>
        public void PerformDeleteLine(int insertHereY, int nrOfLines, bool IsUndo)
        {              
            if (!IsUndo)
            {
                for (int k = insertHereY; k < insertHereY + nrOfLines; k++)
                {
                    LadderElement[] ladarray = new LadderElement[arraySizeX];
                    for (int i = 0; i < arraySizeX; i++)
                        ladarray[i] = Elements[i, k];
                    DelLineStack.Push(ladarray);
                }
            }

            // Rows are handled top-down, so each source row j + nrOfLines is read before a later
            // pass overwrites it.
            for (int j = insertHereY; j < arraySizeY; j++)
                for (int i = 0; i < arraySizeX; i++)
                {
                    if (j + nrOfLines < arraySizeY)
                    {
                         Elements[i, j] = Elements[i, j + nrOfLines];
                        if (Elements[i, j] != null)
                        {                            
                            // A multi-row element fills several cells with one object; only its
                            // top cell resets myIndex, so the element keeps pointing at its first
                            // row.
                            if (!IsSecondLineOfMultiPin(i, j))
                                Elements[i, j].myIndex = new System.Drawing.Point(i, j);
                        }
                    }
                    else
                        Elements[i, j] = null;
                }
            // Focus moves to the element now at the start of the deletion row, when that cell
            // holds one.
            if (Elements[0, insertHereY] != null)
                YellowFocused = Elements[0, insertHereY];
        }


        /// <summary>
        /// A cell counts as a lower part of a multi-row element when the very same object also
        /// fills the cell directly above; row 0 never does.
        /// </summary>
        private bool IsSecondLineOfMultiPin(int x,int y)
        {
            if (y-1 < 0)
                return false;
                
            return Elements[x, y] == Elements[x, y - 1];
        }

        /// <summary>
        /// Reverses InsertNewLine by removing the same rows with IsUndo true, so nothing is pushed
        /// onto DelLineStack and pending line-delete undos keep their data.
        /// </summary>
        public void UndoInsertLine(ReadOnlyInfo<int, int> par)
        {
            int insertHereY = par.Data1;
            int nrOfLines = par.Data2;

            Point ap = AutoScrollPosition;
            PerformDeleteLine(insertHereY, nrOfLines, true);
            Modified = true;

            // Column 1 is used for the repaint position. Without an element there after the rows
            // move, the whole area is repainted.
            if (Elements[1, insertHereY] == null)
            {
                ClientArea.Invalidate();
                return;
            }
            Point ScrollPositionMin = Elements[1, insertHereY].DispPaintLocation;
            ClientArea.Invalidate(new Rectangle(ScrollPositionMin.X, ScrollPositionMin.Y, this.Size.Width - ScrollPositionMin.X, this.Size.Height - ScrollPositionMin.Y));
        }


		/// <summary>
		/// Returns true when inserting nrOfLines rows needs a bigger array: either the grid has
		/// fewer rows than nrOfLines, or one of the last nrOfLines rows holds an element that a
		/// downward shift would push out. Example: 10 rows and 3 to insert checks rows 7 to 9.
		/// </summary>
		private bool DoResize(int nrOfLines)
		{
			if (arraySizeY - nrOfLines < 0) 
			{
				return true;
			}
			
			for( int i = 0; i < arraySizeX; i++ ) 
			{
				for( int j = arraySizeY-nrOfLines; j < arraySizeY; j++ ) 
				{
					if (Elements[i,j]!=null) 
					{
						return true;
					}
				}
			}
			return false;
		}


        #endregion InsertDeleteLine
        #region SelectLadderRunk
        /// <summary>
        /// Collects the elements visited by SelectFullLadderRunk; that method never clears it, so a
        /// new walk needs an empty list, and any element already listed stops the walk there.
        /// </summary>
        public List<LadderElement> RunkList = new List<LadderElement>();
        /// <summary>
        /// Depth-first walk over connected elements along enabled links: slot 1 to the next column,
        /// slot 2 to the row below, slot 3 to the previous column (only while X is above MinX) and
        /// slot 0 to the row above. dir names the side the walk arrived from, and that link is not
        /// followed back; the RunkList check also stops revisits, which keeps loops in the diagram
        /// from recursing forever.
        /// </summary>
        public void SelectFullLadderRunk(LadderElement Le, LadderElement.Direction dir, int MinX)
        {
            if (RunkList.Contains(Le))
                return;
            RunkList.Add(Le);

            if (dir != LadderElement.Direction.Right)
            {
                if (Le.NeighBourEnabled[1] == true)
                {
                    LadderElement LeftNeigh = Elements[Le.myIndex.X + 1, Le.myIndex.Y];
                    SelectFullLadderRunk(LeftNeigh, LadderElement.Direction.Left, MinX);
                }
            }
            

            if (dir != LadderElement.Direction.Down)
                if (Le.NeighBourEnabled[2] == true)
                {
                    LadderElement DownNeigh = Elements[Le.myIndex.X, Le.myIndex.Y + 1];
                    SelectFullLadderRunk(DownNeigh, LadderElement.Direction.Up, MinX);
                }

            if (dir != LadderElement.Direction.Left)
                 if (Le.myIndex.X > MinX  &&  Le.NeighBourEnabled[3] == true)
                {
                    LadderElement RightNeigh = Elements[Le.myIndex.X - 1, Le.myIndex.Y];
                    SelectFullLadderRunk(RightNeigh, LadderElement.Direction.Right, MinX);
                }

            if (dir != LadderElement.Direction.Up)
                if (Le.NeighBourEnabled[0] == true)
                {
                    LadderElement UpNeigh = Elements[Le.myIndex.X, Le.myIndex.Y - 1];
                    SelectFullLadderRunk(UpNeigh, LadderElement.Direction.Down, MinX);
                }
        }

        #endregion SelectLadderRunk
        #region ClearEmpty
        /// <summary>
        /// For each row in the range that holds no element at all, adds a Vertical at column 0
        /// through the undoable AddNewElem, then repaints. A MaxLineNumber that is negative, below
        /// MinLineNumber or past the last row becomes the last row, and a negative MinLineNumber
        /// becomes 0; example: (-1, 500) on a 20-row grid scans rows 0 to 19.
        /// </summary>
        public void ClearEmptyPlace(int MinLineNumber, int MaxLineNumber)
        {
            if (MaxLineNumber < 0 || MaxLineNumber < MinLineNumber || MaxLineNumber >= arraySizeY)
                MaxLineNumber = arraySizeY - 1;
            if (MinLineNumber < 0)
                MinLineNumber = 0;

            for (int j = MinLineNumber; j <= MaxLineNumber; j++)
            {
                int mostright=-1;
                for (int i = 0; i < arraySizeX; i++)
                    if (Elements[i, j] != null)
                        if (Elements[i, j].myIndex.X > mostright)
                            mostright = Elements[i, j].myIndex.X;
                if (mostright < 0)
                {
                    ToolBarIcon Ico = new ToolBarIcon();
                    Ico.MyImage = LadderImages.VerticalIcon;
                    Ico.Elem = typeof(Vertical);

                    this.AddNewElem(new Point(0, j), Ico.Elem);

                }
                
            }
            Invalidate();
        }

        #endregion
        #region InsertNewLine
        /// <summary>
        /// Opens nrOfLines empty rows at insertHereY by shifting the rows below down, puts a Right
        /// with the matching myIndex in column 0 of each new row and focuses the first. It returns
        /// without change when the target row, scanned left to right up to its first empty cell,
        /// holds a lower part of a multi-row element. If the bottom rows are occupied the array
        /// first grows to arraySizeY + arraySizeY / 2 + nrOfLines rows, e.g. 10 rows with 2 to
        /// insert gives 17.
        /// </summary>
        public void InsertNewLine(ReadOnlyInfo<int, int> par)
        {
            int insertHereY = par.Data1;
            int nrOfLines = par.Data2;

            Point ap = AutoScrollPosition;
            
            // do nothing if Line insert is not enabled
            for (int i = 0; i < arraySizeX; i++)
            {
                if (Elements[i, insertHereY] == null)
                    break;
                if (IsSecondLineOfMultiPin(i,insertHereY))
                    return;
            }
            	
			// resize elements array if needed
			if (DoResize(nrOfLines)) ResizeElements(arraySizeX, arraySizeY + ( arraySizeY / 2 ) + nrOfLines );
			
			// do insert
            for (int i = 0; i < arraySizeX; i++)
            {
                // Copying runs bottom-up so no row is overwritten before it has moved; the last
                // nrOfLines rows are dropped, and DoResize has made sure those are empty.
                for (int j = arraySizeY - nrOfLines - 1; j >= insertHereY; j--)
                {
                    Elements[i, j + nrOfLines] = Elements[i, j];
                    if (Elements[i, j] != null)
                        if (!IsSecondLineOfMultiPin(i, j))
                            Elements[i, j + nrOfLines].myIndex = new Point(i, j + nrOfLines);

                }
            }
            // The opened rows still hold their old contents, which now also sit nrOfLines lower,
            // so they are cleared here.
            for (int i = 0; i < arraySizeX; i++)
            {
                for (int j = insertHereY; j < insertHereY + nrOfLines; j++)
                    Elements[i, j] = null;
            }
            for (int j = insertHereY; j < insertHereY + nrOfLines; j++)
            {
                // Each new row starts with its own Right element so the line is a valid rung
                // start.
                Elements[0, j] = new Right(this);
                Elements[0, j].myIndex = new Point(0, j);
            }
            YellowFocused = (Elements[0, insertHereY]);
            Modified = true;

            // Repaints from the new row's paint position to the bottom-right of the control.
            Point ScrollPositionMin = YellowFocused.DispPaintLocation;
            ClientArea.Invalidate(new Rectangle(ScrollPositionMin.X, ScrollPositionMin.Y, this.Size.Width - ScrollPositionMin.X, this.Size.Height - ScrollPositionMin.Y));
        }
        #endregion InsertNewLine
        #region Events

        /// <summary>
        /// ModifiedEvent is raised by the Modified setter, while GetModifiedEvent and
        /// ResetModifedEvent let OnMouseDown read and restore the owner's modified flag, so all
        /// three need subscribers whenever those paths can run.
        /// </summary>
        public delegate void TranslateEventHandler();
        public event TranslateEventHandler ModifiedEvent;
        public delegate bool GetModifiedEventHandler();
        public event GetModifiedEventHandler GetModifiedEvent;
        public delegate void ResetModifiedEventHandler();
        public event ResetModifiedEventHandler ResetModifedEvent;

        public delegate void FindRefType(string s);
        public event FindRefType FindRefEvent;
        public void FindRef(string s)
        {
            if (FindRefEvent != null)
                FindRefEvent(s);
        }

        /// <summary>
        /// Write-only: setting true invokes ModifiedEvent directly, with no null check, so a
        /// handler must be attached; setting false does nothing, and clearing goes through
        /// ResetModifedEvent instead.
        /// </summary>
        public bool Modified
        {
            set
            {

                if (value == true)
                    ModifiedEvent();
            }
        }

        #endregion Events
        #region MouseEvents

        /// <summary>
        /// Toolbar choice whose Elem type a normal left click creates; when it is null and
        /// SelectionMode is off, a click shows message (28) and inserts nothing.
        /// </summary>
        private ToolBarIcon fSelectedForInsert;
        /// <summary>
        /// The first element, a Right at (0, 0), recreated by DoInit on construction and on New.
        /// </summary>
        private LadderElement root;
        /// <summary>
        /// In-process clipboard used when usePrivate is true; setClipboard closes the previous
        /// stream before replacing it, and getClipBoard returns null while it is unset.
        /// </summary>
        private MemoryStream secretPrivateClipboard;
        /// <summary>
        /// When false, clicks go straight to the base handler and a context menu pop-up does not
        /// set ContextMenuPoppedUp.
        /// </summary>
        public bool LadderEnabled = true;
        private ContextMenu DefaultContextMenu = new ContextMenu();
        private MenuItem miCut = new MenuItem();
        private MenuItem miCopy = new MenuItem();
        private MenuItem miPaste = new MenuItem();
        private MenuItem miDelete = new MenuItem();
        private MenuItem miDeleteLines = new MenuItem();
        private MenuItem miCreateLinesAndPaste = new MenuItem();
        private MenuItem miInsertLine = new MenuItem();
        private MenuItem miInsertColumn = new MenuItem();
        private MenuItem miInvertCondition = new MenuItem();
        private MenuItem miInvertOutput = new MenuItem();
        /// <summary>
        /// A WinForms MenuItem whose Text is "-" renders as a separator line, so these three split
        /// the context menu into groups.
        /// </summary>
        private MenuItem miFirstLine = new MenuItem();
        private MenuItem miSecondLine = new MenuItem();
        private MenuItem miThirdLine = new MenuItem();
        
        /// <summary>
        /// Wires and captions the context menu, creates a 100-column by 3-row grid and places the
        /// root through DoInit; the grid grows later through ResizeElements.
        /// </summary>
        public LadderDiagramCtrl()
		{
            miCut.Click += new System.EventHandler(miCut_Click);
            miCopy.Click += new System.EventHandler(miCopy_Click);
            miPaste.Click += new System.EventHandler(miPaste_Click);
            miDelete.Click += new System.EventHandler(miDelete_Click);
            miDeleteLines.Click += new System.EventHandler(miDeleteLines_Click);
            miCreateLinesAndPaste.Click += new System.EventHandler(miCreateLinesAndPaste_Click);
            miInsertLine.Click += new System.EventHandler(miInsertLine_Click);
            miInsertColumn.Click += new System.EventHandler(miInsertColumn_Click);
            miInvertCondition.Click += new System.EventHandler(miInvertCondition_Click);

            miCut.Text = PLC_Language.miCutText;
            miCopy.Text = PLC_Language.miCopyText;
            miPaste.Text = PLC_Language.miPasteText;
            miDelete.Text = PLC_Language.miDeleteText;
            miDeleteLines.Text = PLC_Language.miDeleteLinesText;
            miCreateLinesAndPaste.Text = PLC_Language.miCreateLinesAndPasteText;
            miInsertLine.Text = PLC_Language.miInsertLineText;
            miInsertColumn.Text = PLC_Language.miInsertColumnText;
            miInvertCondition.Text = PLC_Language.miInvertConditionText;
            miInvertOutput.Text = PLC_Language.miInvertOutputText;
            miFirstLine.Text = "-";
            miSecondLine.Text = "-";
            miThirdLine.Text = "-";

            DefaultContextMenu.MenuItems.Add(miCut);
            DefaultContextMenu.MenuItems.Add(miCopy);
            DefaultContextMenu.MenuItems.Add(miPaste);
            DefaultContextMenu.MenuItems.Add(miFirstLine);
            DefaultContextMenu.MenuItems.Add(miDelete);
            DefaultContextMenu.MenuItems.Add(miDeleteLines);
            DefaultContextMenu.MenuItems.Add(miSecondLine);
            DefaultContextMenu.MenuItems.Add(miCreateLinesAndPaste);
            DefaultContextMenu.MenuItems.Add(miInsertLine);
            DefaultContextMenu.MenuItems.Add(miInsertColumn);
            DefaultContextMenu.MenuItems.Add(miThirdLine);
            DefaultContextMenu.MenuItems.Add(miInvertCondition);
            this.ContextMenu = DefaultContextMenu;

            // The pop-up only raises ContextMenuPoppedUp; each menu click handler clears it again
            // after delegating to the parent form.
            this.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);

            arraySizeX = 100;
            arraySizeY = 3;
            this.Elements = new LadderElement[arraySizeX, arraySizeY];

            this.AutoScroll = true;
            DoInit();
		}

        void ContextMenu_Popup(object sender, EventArgs e)
        {
            if (LadderEnabled)
            {
                ContextMenuPoppedUp = true;
            }
        }

        private void miSetReset_Click(object sender, EventArgs e)
        {
            ParentForm.SetResetConv_Command();
            ContextMenuPoppedUp = false;
        }

        /// <summary>
        /// Cut is a copy to the system clipboard followed by the form's delete command with
        /// onlyOneLine true; the Delete entry passes false.
        /// </summary>
        private void miCut_Click(object sender, EventArgs e)
        {
            Copy(false);
            bool onlyOneLine = true;
            ParentForm.DelButton_Command(onlyOneLine);
            ContextMenuPoppedUp = false;
        }

        private void miInvertCondition_Click(object sender, EventArgs e)
        {
            ParentForm.miInvertCondition_Command();
            ContextMenuPoppedUp = false;
        }

        private void miInsertColumn_Click(object sender, EventArgs e)
        {
            ParentForm.miInsertColumn_Command();
            ContextMenuPoppedUp = false;
        }

        private void miInsertLine_Click(object sender, EventArgs e)
        {
            ParentForm.NewLineButton_Command();
            ContextMenuPoppedUp = false;
        }

        private void miCreateLinesAndPaste_Click(object sender, EventArgs e)
        {
            ParentForm.miCreateLinesAndPaste_Command();
            ContextMenuPoppedUp = false;
        }

        private void miDeleteLines_Click(object sender, EventArgs e)
        {
            ParentForm.miDeleteSelectedLines_Command();
            ContextMenuPoppedUp = false;
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            bool onlyOneLine = false;
            ParentForm.DelButton_Command(onlyOneLine);
            ContextMenuPoppedUp = false;
        }

        /// <summary>
        /// Walks up the Parent chain to the first PlcForm; with no PlcForm among the ancestors the
        /// walk reaches a null Parent and throws, so the control must sit inside a PlcForm when
        /// this is read.
        /// </summary>
        public PlcForm ParentForm
        {
            get
            {
                Control Topform = this.Parent;
                while (!(Topform is PlcForm))
                    Topform = Topform.Parent;
                return (PlcForm)Topform;
            }
        }
        private void miPaste_Click(object sender, EventArgs e)
        {
            ParentForm.PasteButton_Command();
            ContextMenuPoppedUp = false;
        }
        private void miCopy_Click(object sender, EventArgs e)
        {
            Copy(false);
            ContextMenuPoppedUp = false;
        }       

        #endregion MouseEvents
        #region public Procedures

        /// <summary>
        /// this procedure is the constructor of the Diagram It initialize the first Element here the Root.
        /// </summary>
        private void DoInit()
        {
            root = new Right(this);
            YellowFocused = root;
            root.myIndex = new Point(0, 0);
            // The grid must already be allocated: the root is stored at its own index, and focus
            // and scroll position are reset to the top-left.
            Elements[root.myIndex.X, root.myIndex.Y] = root;
            base.AutoScrollPosition = new Point(0, 0);
        }

        #endregion publicProcedures

        #region IOPorts

        /// <summary>
        /// Returns the value held in PLCStates.PlcMemory at index o; passed as a
        /// PlcArg.IoportDelegate whenever an element's name is cloned.
        /// </summary>
        public int GetIoPorts(int o)
        {
            return PLCStates.PlcMemory[o];
        }

        #endregion IOPorts

        #region DrawElements

        /// <summary>
        /// Rung number of the line's column-0 element, or -1 when the line is out of range or
        /// column 0 is empty, since any exception is mapped to -1.
        /// </summary>
        private int GetLnRng(int line)
        {
            try { return Elements[0, line].Rung; }
            catch { return -1; }
        }
        private void SearchRung(ref int line)
        {
            while (line > 0 && GetLnRng(line) == GetLnRng(line - 1))
                line=line-1;
        }
        /// <summary>
        /// First line whose edge values RefreshEdgeValues recomputes; cached until scrolling sets
        /// RecalcStartLine again.
        /// </summary>
        private int fStartLine;
        private bool RecalcStartLine = true;
        public int StartLine
        {
            get { return fStartLine; }
        }
        public void ClearEdgeValues()
        {
            RefreshEdgeValues(false);
        }
        public void RefreshEdgeValues()
        {
            RefreshEdgeValues(true);
        }

        /// <summary>
        /// Scrolling can bring a different rung to the top, so the cached start line is recomputed
        /// on the next refresh.
        /// </summary>
        protected override void AfterScrollBarValueChanged()
        {
            RecalcStartLine = true;
            base.AfterScrollBarValueChanged();
        }

        /// <summary>
        /// Recomputes the displayed live state. Every element from fStartLine to the last visible
        /// cell first saves, then resets its edge values. With toGreen, the top rung's start
        /// element gets SetEdgeValues(0), each visible flow source gets SetEdgeValues(3), and
        /// BludChanged is drained. Finally, visible elements whose edges or text brush changed are
        /// invalidated, and right-hand elements refresh their shown value. Starting at the top
        /// rung's first line, not the first visible row, lets a partly scrolled rung be evaluated
        /// from its start; any exception ends the refresh silently.
        /// </summary>
        public void RefreshEdgeValues(bool toGreen)
        {
            try
            {
                Point ClientItemLB, ClientItemStart, ClientItems;
                ClientArea.GetItemsToOnDisplay(out ClientItemLB, out ClientItemStart, out ClientItems);
                if (RecalcStartLine)
                {
                    fStartLine = ClientItemStart.Y;
                    if (GetLnRng(fStartLine) == -1)
                    {
                        SearchRung(ref fStartLine);
                        fStartLine--;
                    }
                    SearchRung(ref fStartLine);
                    if (fStartLine < 0) fStartLine = 0;
                    RecalcStartLine = false;
                }

                // ClientItems serves as an exclusive upper bound on both axes; the reset pass
                // reaches column 0 and fStartLine, so lines above the visible area in the top rung
                // are reset too.
                for (int i = ClientItems.X - 1; i >= 0; i--)
                {
                    for (int j = ClientItems.Y - 1; j >= fStartLine; j--)
                    {
                        if (Elements[i, j] != null)
                        {
                            Elements[i, j].SaveEdgeValues();
                            Elements[i, j].ResetEdgeValues();
                        }
                    }
                }
                BludChanged.Clear();

                if (toGreen)
                {
                    try
                    {
                        // Seeds the top rung's start element before the sources; if that cell is
                        // empty the exception returns from the whole method here.
                        Elements[0, fStartLine].SetEdgeValues(0);
                        for (int i = ClientItems.X - 1; i >= ClientItemLB.X; i--)
                        {
                            for (int j = ClientItems.Y - 1; j >= ClientItemLB.Y; j--)
                            {
                                LadderElement le = Elements[i, j];
                                if (le != null && le.IsFlowSource)
                                {
                                    Elements[i, j].SetEdgeValues(3);
                                }
                            }
                        }
                       
                    }
                    catch { return; }
                }
                // Each pending element's refresh is expected to take itself off the list; the loop
                // runs until the list is empty.
                while (BludChanged.Count > 0)
                    BludChanged[0].RefreshEdgeValues();

                for (int i = ClientItems.X - 1; i >= ClientItemLB.X; i--)
                {
                    for (int j = ClientItems.Y - 1; j >= ClientItemLB.Y; j--)
                    {
                        LadderElement le = Elements[i, j];
                        if (le != null)
                        {
                            if (le.EdgeValueChanged || le.TextBrush != le.PreviousTextBrush)
                                le.Invalidate();
                            if (le is RightHandElement)
                                le.InvalidateValue();
                        }
                    }
                }
                // Control.Update paints the invalidated regions right away instead of waiting for
                // the message loop.
                Update();
            }

            catch { }
        }
        #endregion DrawElements

        #region SAVE
        /// <summary>
        /// Writes the grid to bw: column count, saved row count, then every cell column by column
        /// and, within a column, row by row, as "NOP" for empty or EmptyElement cells or through
        /// the element's own Save. Before writing, column 0 of every row from 1 on is rebuilt, and
        /// trailing empty rows are trimmed. Open reads exactly this order.
        /// </summary>
        public void Save(BinaryWriter bw, PlcForm.tWriteToStatusDelegate iWriteStatus)
        {
            // Column 0 from row 1 down is regenerated from column 1: a Right when column 1 holds
            // an element with link slot 3 enabled, a Vertical otherwise, including rows with
            // nothing in column 1; row 0 keeps its element.
            for (int j = 1; j < arraySizeY; j++)
            {
                if (Elements[1, j] != null)
                {
                    if (Elements[1, j].NeighBourEnabled[3])
                    {
                        Elements[0, j] = new Right(this);
                        Elements[0, j].myIndex = new Point(0, j);
                    }

                    else
                    {
                        Elements[0, j] = new Vertical(this);
                        Elements[0, j].myIndex = new Point(0, j);
                    }

                }

                else
                {
                    Elements[0, j] = new Vertical(this);
                    Elements[0, j].myIndex = new Point(0, j);
                }
            }
            int lastLine = -1;
            // Scans from the bottom up while j is above 1, so rows 0 and 1 are never trimmed; the
            // scan stops at the first row with content from column 1 on.
            for (int j = arraySizeY - 1; 1 < j && lastLine == -1; j--)
            {
                int i;
                for (i = 1; i < arraySizeX; i++)
                {
                    if (Elements[i, j] != null && !(Elements[i, j] is EmptyElement))
                    {
                        lastLine = j;
                        break;
                    }
                }
                // i reaching arraySizeX means the row had no content, so the column-0 element
                // rebuilt above is removed from that trailing row.
                if (lastLine == -1 && arraySizeX <= i)
                {
                    if (Elements[0, j] != null) Elements[0, j] = null;
                }
            }
            bw.Write(arraySizeX);

            // Four rows past the last content row are kept, capped at the array: content ending on
            // row 10 of 30 saves 14 rows; with no content row found, all rows are saved.
            if (lastLine != -1)
            {
                lastLine += 4;
                if (arraySizeY < lastLine) lastLine = arraySizeY;
            }
            else lastLine = arraySizeY;

            bw.Write(lastLine);

            // Progress is reported about once per 1 percent of cells: a 100 by 30 grid has 3000
            // cells and reports every 30.
            int numOfElem = arraySizeX * arraySizeY;
            int modulStatus = numOfElem / 100;
            if (modulStatus < 1)
                modulStatus = 1;

            for (int i = 0; i < arraySizeX; i++)
                for (int j = 0; j < lastLine; j++)
                {
                    if (Elements[i, j] == null || (typeof(EmptyElement)) == Elements[i, j].GetType())
                    {
                        bw.Write("NOP");
                    }
                    else Elements[i, j].Save(bw);
                    // ready counts cells in column-major order over all rows: cell (2, 5) in a
                    // 30-row grid is number 2 * 30 + 5 + 1 = 66.
                    int ready = i * arraySizeY + j + 1;
                    if (iWriteStatus != null)
                        if (ready % modulStatus == 0 || ready == numOfElem)
                            iWriteStatus(PLC_Language.State_Saving1 + " \"" + Text + "\" " + PLC_Language.State_Saving2 + "..." + ready * 100 / numOfElem + "%");
                }
        }

        #endregion SAVE

        #region COMPILE

        /// <summary>
        /// Lets every element clear its state from a previous compile; Compile calls it before
        /// CreateRungs.
        /// </summary>
        private void ResetBeforeCompile()
        {
            foreach (LadderElement le in this.Elements)
            {
                if (le != null)
                    le.ResetBeforeCompile();
            }

        }
        /// <summary>
        /// Returns the index of the first completely empty row, or arraySizeY when there is none;
        /// rows after that first gap are ignored. Example: rows 0 to 4 used and row 5 empty gives
        /// 5.
        /// </summary>
        private int SearchLastLine()
        {
            int lastLine = arraySizeY;
            for (int j = 0; j < arraySizeY; j++)
            {
                int i;
                for (i = 0; i < arraySizeX; i++)
                {
                    if (Elements[i, j] != null)
                        break;
                }
                if (i == arraySizeX)
                {
                    lastLine = j;
                    break;
                }
            }
            return lastLine;
        }
        /// <summary>
        /// Numbers rungs top to bottom, left to right: each right-hand element, and each
        /// InsertDrainIfNoTail whose Tail is false, is offered CurrentRung, and the counter
        /// advances only when SetRung returns true. Because &amp;&amp; binds tighter than ||, the
        /// Tail test applies only to InsertDrainIfNoTail. Returns the count, which sizes
        /// CreateRungs' result.
        /// </summary>
        private int SetRungs(int lastLine)
        {
            int CurrentRung = 0;
            for (int j = 0; j < lastLine; j++)
            {
                for (int i = 0; i < arraySizeX; i++)
                {
                    LadderElement le = Elements[i, j];
                    if (le != null)
                    {
                        if (le.IsRightHand || le is InsertDrainIfNoTail && !le.Tail.Value)
                        {
                            if (le.SetRung(CurrentRung))
                                CurrentRung++;
                        }
                    }

                }
            }
            return CurrentRung;
        }

        /// <summary>
        /// Cuts the grid into one array per rung. EmptyElements are removed and other elements run
        /// CheckErrors, rungs are numbered, and each line is checked to hold only one rung number,
        /// with an overlap throwing with the line index. Lines are then grouped into blocks where
        /// column 0 changes rung, and each block is filled with clones whose originalIndex keeps
        /// the grid position while myIndex becomes local to the block. Focus is cleared first.
        /// </summary>
        public LadderElement[][,] CreateRungs()
        {
            YellowFocused = null;

            // Assigning cells while enumerating an array is allowed in .NET, since array
            // enumeration does not detect changes, so EmptyElements can be nulled inside this
            // loop.
            foreach (LadderElement le in Elements)
            {
                if (le != null)
                {
                    if (le is EmptyElement)
                        Elements[le.myIndex.X, le.myIndex.Y] = null;
                    else le.CheckErrors();
                }
            }
            int lastLine = SearchLastLine();
            int Cntr = SetRungs(lastLine);

            for (int j = 0; j < lastLine; j++)
            {
                int RungOfTheLine = -1;
                for (int i = 0; i < arraySizeX; i++)
                {
                    LadderElement le = Elements[i, j];
                    if (le != null && le.Rung != -1)
                    {
                        if (RungOfTheLine == -1) RungOfTheLine = le.Rung;
                        else if (RungOfTheLine != le.Rung)
                            throw new System.ApplicationException(PLC_Language.Err_Compile_Rung_Overlap + ": [" + j.ToString() + "]");
                    }
                }
                // A column-0 element without a rung takes the rung of the other elements on its
                // line, or -1 when the line has none.
                if (Elements[0, j] != null && Elements[0, j].Rung == -1)
                    Elements[0, j].SetRung(RungOfTheLine);
            }

            LadderElement[][,] RTNVal = new LadderElement[Cntr][,];

            int CurrentRung = 0;
            int FromWhere = 0;
            // A block ends where column 0 shows a rung other than CurrentRung (ignoring -1), and a
            // null column 0 closes the last block at lastLine. Example: column-0 rungs 0, 0, 1, 1,
            // 1 with lastLine 5 gives block heights 2 and 3.
            for (int j = 0; j < lastLine; j++)
            {
                if (Elements[0, j] == null)
                {
                    RTNVal[CurrentRung] = new LadderElement[arraySizeX, lastLine - FromWhere];
                    break;
                }
                else if (Elements[0, j].Rung != CurrentRung && Elements[0, j].Rung != -1)
                {
                    RTNVal[CurrentRung] = new LadderElement[arraySizeX, j - FromWhere];
                    CurrentRung = Elements[0, j].Rung;
                    FromWhere = j;
                }
            }
            if (RTNVal.Length == 0)
                throw new System.ApplicationException(PLC_Language.Err_Compile_NoRungs);
            // The final block is allocated here when the loop ended without meeting an empty
            // column 0.
            if (RTNVal[RTNVal.Length - 1] == null)
                RTNVal[CurrentRung] = new LadderElement[arraySizeX, lastLine - FromWhere];

            int SourceY = 0;
            // SourceY walks the grid rows continuously across blocks, which works because blocks
            // start at row 0 and follow each other without gaps.
            for (int i = 0; i < Cntr; i++)
            {
                // Each block's row count follows from its cell count, Length / arraySizeX.
                int RungHeight = RTNVal[i].Length / arraySizeX;
                for (int j = 0; j < RungHeight; j++)
                {
                    for (int l = 0; l < arraySizeX; l++)
                        if (Elements[l, SourceY] != null)
                        {
                            // A cell equal to the one above belongs to a multi-row element, so the
                            // block reuses the clone made for the row above instead of cloning the
                            // element twice.
                            if (SourceY > 0 && Elements[l, SourceY] == Elements[l, SourceY - 1])
                                RTNVal[i][l, j] = RTNVal[i][l, j - 1];
                            else
                            {
                                RTNVal[i][l, j] = (LadderElement)Elements[l, SourceY].Clone();
                                RTNVal[i][l, j].originalIndex = Elements[l, SourceY].myIndex;
                                RTNVal[i][l, j].myIndex = new System.Drawing.Point(l, j);
                                RTNVal[i][l, j].ParentDiagramElements = RTNVal[i];
                                RTNVal[i][l, j].AddToTheMatrix();
                                RTNVal[i][l, j].DeleteParentDiagram();
                            }
                        }
                    SourceY++;
                }
            }
            foreach (LadderElement[,] e in RTNVal)
            {
                int RungHeight = e.Length / arraySizeX;

                // Cuts the vertical links leaving the rung: the top start element loses its upward
                // link and the bottom one, when present, its downward link.
                e[0, 0].NeighBourEnabled[0] = false;
                if (e[0, RungHeight - 1] != null)
                    e[0, RungHeight - 1].NeighBourEnabled[2] = false;
            }
            return RTNVal;
        }

		/// <summary>
		/// Predicate for RemoveAll in Compile: commands whose IsKamu is true are dropped from the
		/// final list.
		/// </summary>
		static bool IsKamu(MelbeDor.Commands.PlcCommand p)
		{
			return p.IsKamu;
		}

        /// <summary>
        /// Next color number handed out while tinting; Tint resets it to 1 for each rung.
        /// </summary>
        private int fCurrentTintColor;
        private const int sizeofStack = 100;

        /// <summary>
        /// Passed unchanged to ConvertMnemonicToBin.DoConvertation.
        /// </summary>
        ConvertMnemonicToBin.PlcChannel fChannel;
        public ConvertMnemonicToBin.PlcChannel Channel
        {
            get { return fChannel; }
            set { fChannel = value; }
        }

        // exceptions
        public delegate void ErrorDelegate(string err);
        /// <summary>
        /// Receives the message of any ApplicationException that ends Compile, which then returns
        /// false.
        /// </summary>
        public event ErrorDelegate CompileError;

        public delegate void WaitCursorDelegate();
        public event WaitCursorDelegate WaitCursorOn;
        public event WaitCursorDelegate WaitCursorOff;
        public void FireWaitCursorOn()
        {
            if (WaitCursorOn != null)
                WaitCursorOn();
        }
        public void FireWaitCursorOff()
        {
            if (WaitCursorOff != null)
                WaitCursorOff();
        }

        /// <summary>
        /// Turns the wait cursor off before throwing, so compile error paths that go through here
        /// end with the cursor restored.
        /// </summary>
        private void ThrowExAndCursorOff(string mes) 
        {
            FireWaitCursorOff();
            throw new System.ApplicationException(mes);
        }

        /// <summary>
        /// When true, Compile shows the generated mnemonics, each with its line number, before the
        /// binary conversion.
        /// </summary>
        private bool fCodeDialog;
        public bool CodeDialog
        {
            get { return fCodeDialog; }
            set { fCodeDialog = value; }
        }

        /// <summary>
        /// Compiles the diagram into fileName. The elements are reset, rungs are cut, and each rung
        /// is tinted into commands whose DeltaSp values must sum to zero. Commands with IsKamu are
        /// then removed, and the running stack depth of the whole list must stay below 100 and end
        /// at zero before conversion. Errors inside a rung are rethrown with the rung's line in the
        /// full grid; every ApplicationException ends in CompileError and false. The error box's
        /// progress bar is stepped four times, so its Maximum must leave room for that.
        /// </summary>
        public bool Compile(string fileName, ErrorBox eBx)
        {
            try
            {
                FireWaitCursorOn();
                ResetBeforeCompile();                                
                LadderElement[][,] Diagrams = CreateRungs();
                List<MelbeDor.Commands.PlcCommand> AbstractForm = new List<MelbeDor.Commands.PlcCommand>();
            
                ProgressBar progresbar = eBx.progressBar1;
                progresbar.Value++;                                
                foreach (LadderElement[,] Diagram in Diagrams)
                {
                    try
                    {
                        List<MelbeDor.Commands.PlcCommand> FromRung = Tint(Diagram);
                        AbstractForm.AddRange(FromRung);
                        int locSpSum = 0;
                        foreach (MelbeDor.Commands.PlcCommand pc in FromRung)
                            locSpSum += pc.DeltaSp;
                        if (locSpSum != 0)
                            throw new System.ApplicationException(PLC_Language.Err_Compile_Stacksum);
                    }
                    catch (ApplicationException e)
                    {
                        // Diagram[0, 0] is the rung's first cell; its originalIndex.Y is the line
                        // in the full grid added to the message.
                        if (Diagram[0, 0] == null)
                            ThrowExAndCursorOff(e.Message);
                        else
                            ThrowExAndCursorOff(e.Message + "\r\n " + PLC_Language.Err_Compile_at_rung_in_line + ": [" + Diagram[0, 0].originalIndex.Y.ToString() + "]");
                    }
                }
                // Removal comes after the per-rung sums, which included these commands, and before
                // the whole-program stack check.
                AbstractForm.RemoveAll(IsKamu);
                progresbar.Value++;

                int StackSum = 0;

                foreach (MelbeDor.Commands.PlcCommand item in AbstractForm)
                {
                    StackSum += item.DeltaSp;
                    // The running sum is checked after every command, so reaching 100 at any point
                    // fails even if later commands bring it back down. Example: deltas +60, +50,
                    // -110 fail at the second command.
                    if (100 <= StackSum)
                        ThrowExAndCursorOff(PLC_Language.Err_Compile_StackOverflow);
                }
                progresbar.Value++;
                if (StackSum != 0)
                    ThrowExAndCursorOff(PLC_Language.Err_Compile_Stacksum);


				// One text line per command in the form "[Ln: n]  mnemonic", built by repeated
				// concatenation into the dialog's Code.
				if ( CodeDialog ) 
				{
					CodeDialog cd = new CodeDialog(Text);
					
					for (int i=0; i < AbstractForm.Count; i++)
					{
						cd.Code = cd.Code + "[Ln: " + AbstractForm[i].LineNumber.ToString() +"]  " + AbstractForm[i].Mnemonic + "\r\n";
					}
					
					cd.ShowWindow();
                    FireWaitCursorOff();
				}
                progresbar.Value++;
                ConvertMnemonicToBin.DoConvertation(AbstractForm, fChannel, fileName, PlcForm.PCVersion, eBx);
                FireWaitCursorOff();

                return true;
            }
            catch (ApplicationException e)
            {
                if (CompileError != null)
                    CompileError(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Tints every element in the array of Plc elements
        /// and transforms the tinted rung into a list of Plc commands.
        /// </summary>
        public List<MelbeDor.Commands.PlcCommand> Tint(LadderElement[,] elemForComp)
        {
            // Two coloring passes: Tint on every element, then TintRest for what remains; the
            // counter advances only when an element reports that it used the current color.
            fCurrentTintColor = 1;
            foreach (LadderElement le in elemForComp)
            {
                if (le != null)
                    if (le.Tint(fCurrentTintColor))
                        fCurrentTintColor++;
            }
            foreach (LadderElement le in elemForComp)
            {
                if (le != null)
                    if (le.TintRest(fCurrentTintColor))
                        fCurrentTintColor++;
            }
            // A named element whose two sides got the same color has both ends on one net, which
            // is rejected as a short circuit.
            foreach (LadderElement le in elemForComp)
            {
                if (le != null)
                    if (le.LeftTintcolor == le.RightTintColor && le is LadderElementNamed)
                        throw new System.ApplicationException(PLC_Language.Err_Compile_ShortCircuit);
            }

            LogicalSchema myschema = new LogicalSchema();
            int xSize = elemForComp.GetUpperBound(0); //Upper bounds are inclusive!
            int ySize = elemForComp.GetUpperBound(1);
            for (int j = 0; j <= ySize; j++)
            {
                for (int i = 0; i <= xSize; i++)
                {
                    LadderElement le = elemForComp[i, j];
                    if (le != null)
                    {
                        // Each element yields at most one edge; all edges are added with the
                        // schema as parent before CreateIndex, and temporary relays are added only
                        // after it.
                        Edge edge = le.GetEdge();
                        if (edge != null)
                        {
                            edge.ParentSchema = myschema;
                            myschema.Edges.Add(edge);
                        }
                    }
                }
            }
            myschema.CreateIndex();
            for (int j = 0; j <= ySize; j++)
            {
                for (int i = 0; i <= xSize; i++)
                {
                    // A temporary relay is registered under the left color of the element that
                    // carries it.
                    LadderElement item = elemForComp[i, j];
                    if (item != null)
                        if (item.TempRelayArg != null)
                            myschema.AddTemporaryRelay(item.LeftTintcolor, item.TempRelayArg);
                }
            }

            return myschema.TransformAndElliminate();
        }

        #endregion COMPILE
        /// <summary>
        /// Creates an element of the given type through its constructor taking this control; any
        /// failure, including a null type from an unknown name, shows message (30) and throws an
        /// ApplicationException.
        /// </summary>
        public LadderElement CreateLadderElement(Type type)
        {
            try
            {                
                LadderElement RTNVal = (LadderElement)System.Activator.CreateInstance(type, new object[] { this });
                
                return RTNVal;
            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show((PlcForm)this.PlcProgram.ParentForm, "(30) " + PLC_Language.Err30 + "\r\n" + e.Message);
                throw new System.ApplicationException(PLC_Language.Err30);
            }
        }
        #region Open
        /// <summary>
        /// Reads the layout Save writes: column and row counts, then one type name per cell, column
        /// by column, with "NOP" for empty cells. The array is resized when the stored size
        /// differs; every other element is created, placed with AddToTheMatrix and then reads its
        /// own data. A failing cell shows message (31) and loading goes on with the next cell;
        /// rungs are numbered at the end with errors ignored, and the method returns true.
        /// </summary>
        public bool Open(BinaryReader br, PlcForm.tWriteToStatusDelegate iWriteStatus)
        {
            int sizeX = br.ReadInt32();
            int sizeY = br.ReadInt32();
            if (sizeY != arraySizeY || sizeX != arraySizeX)
                ResizeElements(sizeX, sizeY);
            int numOfElem = arraySizeX * arraySizeY;
            int modulStatus = numOfElem / 100;
            if (modulStatus < 1)
                modulStatus = 1;
            this.BeginUpdate();
            for (int i = 0; i < arraySizeX; i++)
                for (int j = 0; j < arraySizeY; j++)
                {
                    string TypeName = br.ReadString();
                    // Cell (0, 0) still consumes its type name, but no element is built there, so
                    // the element already in that cell stays.
                    if (i != 0 || j != 0)
                        if (TypeName != "NOP")
                        {
                            // Type names resolve in the executing assembly; an unknown name gives
                            // null, which CreateLadderElement reports as message (30) and turns
                            // into an exception, caught below with message (31).
                            Type type = Assembly.GetExecutingAssembly().GetType(TypeName);
                            try
                            {
                                LadderElement le = CreateLadderElement(type);
                                if (le != null)
                                {
                                    le.myIndex = new Point(i, j);
                                    le.AddToTheMatrix();
                                    le.Open(br);
                                }
                            }
                            catch (Exception e)
                            {
                                VELRETORMessageBox.Show((PlcForm)this.PlcProgram.ParentForm, "(31) " + PLC_Language.Err31 + e.Message);
                            }
                        }
                    int ready = i * arraySizeY + j + 1;
                    if (iWriteStatus != null)
                        if (ready % modulStatus == 0 || ready == numOfElem)
                            iWriteStatus(PLC_Language.State_Loading1 + " \"" + Text + "\" " + PLC_Language.State_Loading2 + "..." + ready * 100 / numOfElem + "%");
                }
            try
            {
                SetRungs(SearchLastLine());
            }
            catch { }
            this.EndUpdate();
            
            return true;
        }

        #endregion Loading

        /// <summary>
        /// The focused element, stored by the base class and cast back to LadderElement.
        /// </summary>
        public LadderElement YellowFocused
        {
            get { return (LadderElement)base.YellowFocused; }
            set { base.YellowFocused = value; }
        }

        #region BackFoward

        /// <summary>
        /// backwardList's last entry is the current position: stepping back moves it to forwardList
        /// and focuses the new last entry, and the Count &gt; 1 guard keeps the first entry.
        /// Example: back [A, B, C] becomes back [A, B], forward [C], focus on B.
        /// </summary>
        public void Backward()
        {
            if (backwardList.Count > 1)
            {
                forwardList.Add(backwardList[backwardList.Count - 1]);
                backwardList.RemoveAt(backwardList.Count - 1);
                Point indexOfYellow = backwardList[backwardList.Count - 1];
                YellowFocused = this.Elements[indexOfYellow.X, indexOfYellow.Y];
                ProtSetAutoScroll(indexOfYellow);
            }
        }
        /// <summary>
        /// Reverse of Backward: the most recent forward entry becomes the current position again
        /// and is focused.
        /// </summary>
        public void Forward()
        {
            if (forwardList.Count > 0)
            {
                Point indexOfYellow = forwardList[forwardList.Count - 1];
                backwardList.Add(indexOfYellow);
                forwardList.RemoveAt(forwardList.Count - 1);
                YellowFocused = this.Elements[indexOfYellow.X, indexOfYellow.Y];
                ProtSetAutoScroll(indexOfYellow);
            }
        }

        #endregion BackFoward

        #region Wheel

        /// <summary>
        /// Delta is reduced to its sign and flipped, so each wheel event scrolls exactly one step,
        /// and a positive delta scrolls toward the top.
        /// </summary>
        internal void ScrollWheel(int Clicks, int Delta)
        {
            Delta /= Math.Abs(Delta);
            Delta *= -1;
            this.AutoScrollPosition = new Point(AutoScrollPosition.X, AutoScrollPosition.Y + Delta);
        }

        #endregion

        #region Search Text

        /// <summary>
        /// Focuses the element at (x, y) if there is one; an empty or out-of-range cell leaves
        /// focus unchanged.
        /// </summary>
        private void ChangeYellow (int x, int y)
        {
            try
            {
                if (this.Elements[x, y] != null)
                    YellowFocused = this.Elements[x, y];
            }
            catch{}
        }

        /// <summary>
        /// The parent form sees the key first; when DiagramKeys returns true, or throws, only the
        /// base handler runs. Otherwise, with an element focused, arrows move focus one cell within
        /// the grid and stay put on empty cells; PageUp and PageDown scroll by clientHeight /
        /// bmpSize; Home and End jump to the top or bottom.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try 
            {
                if (((PlcForm)this.PlcProgram.ParentForm).DiagramKeys(e) == true)
                {
                    base.OnKeyDown(e);
                    return;
                }
            }
            catch {
                base.OnKeyDown(e);
                return;
            }

            if (YellowFocused != null)
            {                
                int x = YellowFocused.myIndex.X, y = YellowFocused.myIndex.Y;
                int clientHeight = this.ClientSize.Height;

                switch (e.KeyCode)
                {
                    case Keys.Up:
                        {
                            if (y > 0)                                                            
                                y--;                            
                            ChangeYellow(x, y);
                        }
                        break;
                    case Keys.PageUp:
                        {
                            // PageUp stops at 0 rather than going negative. Example with
                            // clientHeight 600 and bmpSize 40: a page is 15, so from 10 it scrolls
                            // to 0 and from 20 to 5.
                            if (AutoScrollPosition.Y >= (clientHeight / bmpSize))
                            {
                                
                                AutoScrollPosition = new Point(AutoScrollPosition.X,
                                     AutoScrollPosition.Y - (clientHeight / bmpSize));
                            }
                            else
                            {
                                AutoScrollPosition = new Point(AutoScrollPosition.X,
                                    0);
                            } 
                        }
                        break;
                    case Keys.PageDown:
                        {
                            AutoScrollPosition = new Point(AutoScrollPosition.X, AutoScrollPosition.Y+ (clientHeight / bmpSize));
                        }
                        break;

                    case Keys.Down:
                        {
                            if (y < GetArraySizeY() - 1)                                                           
                                y++;
                            ChangeYellow(x, y);
                        }                            
                        break;

                    case Keys.Right:
                        {
                            if (x < GetArraySizeX() - 1)
                                x++;
                            ChangeYellow(x, y);                                  
                        }
                        break;
                    case Keys.Left:
                        {
                            if (x > 0)
                                x--;
                            ChangeYellow(x, y);                            
                        }
                        break;
                    case Keys.Home:
                        {
                            this.AutoScrollPosition = new Point (AutoScrollPosition.X,0);
                        }
                        break;
                    case Keys.End:
                        {
                            this.AutoScrollPosition = new Point(AutoScrollPosition.X, this.VerticalScrollBarMaxValue);
                        }
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        #endregion
        
        #region Mouse Events        

        public ToolBarIcon SelectedForInsert
        {
            get { return fSelectedForInsert; }
            set { fSelectedForInsert = value; }
        }
        /// <summary>
        /// Disabled ladders and a LadderComp parent form pass straight to the base handler. A right
        /// click only moves focus to an existing element. A left click past the last column shows
        /// message (29); past the last row it grows the array until the row exists. In
        /// SelectionMode it places an EmptyElement in an empty cell; otherwise the toolbar element
        /// goes into an empty or EmptyElement cell.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!LadderEnabled ||
				this.PlcProgram.ParentForm is LadderComp)
            {
                base.OnMouseDown(e);
                return;
            }

            if (e.Button == MouseButtons.Right)
            {

                // Cell under the pointer: pixel divided by bmpSize plus the scroll offset, which
                // here counts cells. Example: bmpSize 40, click at (130, 85) with scroll (0, 10)
                // gives cell (3, 12).
                Point ScrollPositionMin = new Point(e.X / bmpSize + AutoScrollPosition.X, e.Y / bmpSize + AutoScrollPosition.Y);
                if (ScrollPositionMin.X < arraySizeX && ScrollPositionMin.Y < arraySizeY && Elements[ScrollPositionMin.X, ScrollPositionMin.Y] != null)
                    YellowFocused = Elements[ScrollPositionMin.X, ScrollPositionMin.Y];
               
            }

            else if (e.Button == MouseButtons.Left)
            {
                if (SelectedForInsert == null && !SelectionMode)
                {
                    VELRETORMessageBox.Show(this.PlcProgram.ParentForm, "(28) " + PLC_Language.Err28);
                    return;
                }

                Point insPoint = new Point(e.X / bmpSize + AutoScrollPosition.X, e.Y / bmpSize + AutoScrollPosition.Y);
                if (insPoint.X >= arraySizeX)
                {
                    VELRETORMessageBox.Show((PlcForm)this.PlcProgram.ParentForm, "(29) " + PLC_Language.Err29);
                    base.OnMouseDown(e);
                    return;
                }
                // Each round adds half the rows plus one, e.g. 3 rows become 5, then 8, then 13,
                // until the clicked row fits.
                while (insPoint.Y >= arraySizeY)
                    ResizeElements(arraySizeX, arraySizeY + GetNewArrayYSize(arraySizeY));

                if (SelectionMode)
                {
                    // The owner's modified flag is read before placing the EmptyElement and put
                    // back afterwards if it was clear, so selecting alone does not leave the
                    // diagram marked changed.
                    bool rememberModified = GetModifiedEvent();
                   
                    if (Elements[insPoint.X, insPoint.Y] == null)
                        insPoint = AddNewElem(insPoint, typeof(EmptyElement));
                    if (!rememberModified)
                        ResetModifedEvent();
                }

                else
                {
                    if (Elements[insPoint.X, insPoint.Y] == null || Elements[insPoint.X, insPoint.Y] is EmptyElement)
                        insPoint = AddNewElem(insPoint, SelectedForInsert.Elem);
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Wraps a new element in a DataBasedAction run through the form's undo engine, with
        /// PerformMouseRight as the do step and UndoMouseRight as the undo step; Modified is raised
        /// before the action runs, and the given index is returned.
        /// </summary>
        private Point AddNewElem(Point index, Type Elem)
        {
            Modified = true;
            LadderElement newElem = CreateLadderElement(Elem);
            newElem.myIndex = index;
            DataBasedAction<LadderElement> dataBasedAction
                = new DataBasedAction<LadderElement>(newElem, "Insert New Item", newElem.myIndex.Y);
            dataBasedAction.DataBasedEvent += new DataBasedAction<LadderElement>.DataBasedDelegate(PerformMouseRight);
            dataBasedAction.DataBasedUndoEvent += new DataBasedAction<LadderElement>.DataBasedDelegate(UndoMouseRight);
            ((PlcForm)this.PlcProgram.ParentForm).theUndoEngine.DoAction(dataBasedAction);
            return index;
        }
        /// <summary>
        /// Puts the element into the grid at its own myIndex through AddMe with Direction.Middle.
        /// </summary>
        public void PerformMouseRight(LadderElement newElem)
        {
            Point ap = AutoScrollPosition;
            newElem.AddMe(LadderElement.Direction.Middle);
            Modified = true;
        }
        /// <summary>
        /// Deletes whatever element now occupies the stored index, if any.
        /// </summary>
        private void UndoMouseRight(LadderElement le)
        {
            Point ap = AutoScrollPosition;
            if (Elements[le.myIndex.X, le.myIndex.Y] != null)
            {
                Elements[le.myIndex.X, le.myIndex.Y].DeleteElement();
                Modified = true;
            }
        }

        #endregion
        #region Resize
        /// <summary>
        /// Growth step of half the current row count plus one, e.g. 10 rows grow by 6.
        /// </summary>
        public int GetNewArrayYSize(int currentSize)
        {
            return currentSize / 2 + 1;
        }
        /// <summary>
        /// Grows the grid when the focused element is on the last row, so a row below it exists;
        /// YellowFocused must not be null.
        /// </summary>
        public void TestAndResize()
        {
            if (YellowFocused.myIndex.Y == arraySizeY - 1)
                ResizeElements(arraySizeX, arraySizeY + GetNewArrayYSize(arraySizeY));
        }
        /// <summary>
        /// Allocates a grid of 100 columns and newY rows, copies the region shared by old and new
        /// sizes, then stores newX and newY as the sizes and installs the new array. Rows past newY
        /// are dropped; copied elements keep their myIndex.
        /// </summary>
        public LadderElement[,] ResizeElements(int newX, int newY)
        {
            LadderElement[,] newElements = new LadderElement[100, newY];
            int j = Math.Min(arraySizeX, 100);
            int i = Math.Min(arraySizeY, newY);
            for (int k = 0; k < j; k++)
                for (int l = 0; l < i; l++)
                    newElements[k, l] = Elements[k, l];
            arraySizeX = newX;
            arraySizeY = newY;
            Elements = newElements;
            return newElements;
        }
        #endregion

        #region Delete_Copy_Paste_UnDo
        /// <summary>
        /// Puts each deleted element back at its own index and updates it; null entries are
        /// skipped.
        /// </summary>
        public void UndoDelete(ReadOnlyInfo<LadderElement[], LadderElement> roi)
        {
            Point ap = AutoScrollPosition;
            foreach (LadderElement tle in roi.Data1)
                if (tle != null)
                {
                    tle.AddToTheMatrix();
                    tle.Update();
                }

            Modified = true;
        }
        /// <summary>
        /// Smallest column and smallest row over the selection, taken separately, so the point need
        /// not be a selected cell; (-1, -1) with nothing selected. Example: items at (3, 5) and (1,
        /// 7) give (1, 5).
        /// </summary>
        public Point LeftUp
        {
            get
            {
                if (SelectedItems.Count == 0) return new Point(-1, -1);
                Int32 minx = Int32.MaxValue;
                Int32 miny = Int32.MaxValue;
                foreach (SelectionControlItem sci in SelectedItems)
                {
                    if (sci.myIndex.X < minx)
                        minx = sci.myIndex.X;
                    if (sci.myIndex.Y < miny)
                        miny = sci.myIndex.Y;
                }
                return new Point(minx, miny);
            }
        }
        /// <summary>
        /// Largest column and largest row over the selection, taken separately; the same items as
        /// above give (3, 7).
        /// </summary>
        public Point RightDown
        {
            get
            {
                if (SelectedItems.Count == 0) return new Point(-1, -1);
                Int32 maxx = Int32.MinValue;
                Int32 maxy = Int32.MinValue;
                foreach (SelectionControlItem sci in SelectedItems)
                {
                    if (sci.myIndex.X > maxx)
                        maxx = sci.myIndex.X;
                    if (sci.myIndex.Y > maxy)
                        maxy = sci.myIndex.Y;
                }
                return new Point(maxx, maxy);
            }
        }
        /// <summary>
        /// Finds an element before the selection: first steps left along LeftUp's row, then goes up
        /// the column where that walk stopped. Example: LeftUp (3, 4) with (2, 4), (1, 4) and (0,
        /// 4) empty continues at (0, 3), (0, 2) and so on; null is returned when nothing is found
        /// or nothing is selected.
        /// </summary>
        public LadderElement PrepareLast()
        {
            LadderElement Last = null;
            int minx = LeftUp.X;
            int miny = LeftUp.Y;
            while (Last == null && minx > 0)
            {
                minx--;
                Last = Elements[minx, miny];
            }
            while (Last == null && miny > 0)
            {
                miny--;
                Last = Elements[minx, miny];
            }
            return Last;

        }
        /// <summary>
        /// Copies the current selection into a new array in selection order, so later changes to
        /// the selection do not affect the delete list.
        /// </summary>
        public LadderElement[] PrepareDelete()
        {
            LadderElement[] LadderDel = new LadderElement[SelectedItems.Count];
            for (int i = 0; i < SelectedItems.Count; i++)
            {
                LadderDel[i] = (LadderElement)SelectedItems[i];
            }
            return LadderDel;
        }
        /// <summary>
        /// Deletes each listed element, passing roi.Data2 to DeleteElement; null entries are
        /// skipped.
        /// </summary>
        public void Delete(ReadOnlyInfo<LadderElement[], LadderElement> roi)
        {
            Point ap = AutoScrollPosition;
            foreach (LadderElement tle in roi.Data1)
                if (tle != null)
                    tle.DeleteElement(roi.Data2);
            Modified = true;
            Update();
        }

        /// <summary>
        /// Serializes the selected elements to the system clipboard or, with usePrivate, to the
        /// private stream.
        /// </summary>
        public void Copy(bool usePrivate)
        {
            LadderElement[] LadderCopy = new LadderElement[SelectedItems.Count];
            for (int i = 0; i < SelectedItems.Count; i++)
            {
                LadderCopy[i] = ((LadderElement)SelectedItems[i]);
            }
            setClipboard(LadderCopy, usePrivate);
        }
        /// <summary>
        /// Removes the pasted elements the same way Delete does, passing roi.Data2.
        /// </summary>
        public void UndoPaste(ReadOnlyInfo<LadderElement[], LadderElement> roi)
        {
            Point ap = AutoScrollPosition;
            foreach (LadderElement le in roi.Data1)
                if (le != null)
                    le.DeleteElement(roi.Data2);
            Modified = true;
            Update();
        }

        #region CLIPBOARD

        /// <summary>
        /// Reads back what setClipboard wrote: a count, then per entry its column, row and type
        /// name, followed by the element's own data unless the name is "NOP", which leaves a null
        /// slot. Any failure, including a clipboard without a MemoryStream, shows message (27) and
        /// returns null; an unset private clipboard returns null quietly. FileVersion is set to 33
        /// before reading.
        /// </summary>
        public LadderElement[] getClipBoard(bool usePrivate)
        {
            try
            {
                this.PlcProgram.FileVersion = 33;
                LadderElement[] RTNval = null;
                MemoryStream str;
                if (usePrivate)
                {
                    if (this.secretPrivateClipboard == null)
                        return null;

                    str = this.secretPrivateClipboard;
                }
                else
                    str = (MemoryStream)Clipboard.GetDataObject().GetData(typeof(MemoryStream));
                // The clipboard's stream comes back where the writer left it (Mono keeps the position).
                str.Seek( 0, SeekOrigin.Begin );

                BinaryReader br = new BinaryReader(str);
                int siz = br.ReadInt32();
                RTNval = new LadderElement[siz];
                int iXind = 0;
                int iYind = 0;
                for (int i = 0; i < siz; i++)
                {
                    iXind = br.ReadInt32();
                    iYind = br.ReadInt32();
                    string iTypeName = br.ReadString();
                    RTNval[i] = null;
                    if (iTypeName != "NOP")
                    {
                        Type iType = Assembly.GetExecutingAssembly().GetType(iTypeName);
                        LadderElement iE = CreateLadderElement(iType);
                        if (iE != null)
                        {
                            iE.Open(br);
                            iE.myIndex = new Point(iXind, iYind);
                        }
                        RTNval[i] = iE;
                    }
                }
                return RTNval;
            }
            catch
            {
                VELRETORMessageBox.Show( this.PlcProgram.ParentForm, "(27) "+ PLC_Language.Err27);
                return null;
            }
        }

        /// <summary>
        /// Writes the entry count, then per entry its column, row and Save output; null and
        /// EmptyElement entries become 0, 0, "NOP" so array positions are kept. The private stream
        /// replaces the previous one, which is closed; otherwise the stream goes onto the system
        /// clipboard inside a DataObject.
        /// </summary>
        public void setClipboard(LadderElement[] value, bool usePrivate)
        {

            MemoryStream str = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(str);

            if (usePrivate)
            {
                if (this.secretPrivateClipboard != null) this.secretPrivateClipboard.Close();
                this.secretPrivateClipboard = str;
            }
            int siz = value.Length;
            bw.Write(siz);
            for (int i = 0; i < siz; i++)
            {
                if (value[i] == null || value[i] is EmptyElement)
                {
                    bw.Write(0);
                    bw.Write(0);
                    bw.Write("NOP");
                }
                else
                {
                    bw.Write(value[i].myIndex.X);
                    bw.Write(value[i].myIndex.Y);
                    value[i].Save(bw);
                }
            }
            if (!usePrivate)
                Clipboard.SetDataObject(new DataObject(str));
        }

        #endregion CLIPBOARD

        #region PASTE
        /// <summary>
        /// Clones the clipboard contents and shifts them so the first non-null entry lands on where
        /// and the others keep their offsets from it. Null slots stay null, and null is returned
        /// when the clipboard cannot be read.
        /// </summary>
        public LadderElement[] PreparePaste(Point where, bool usePrivate)
        {
            LadderElement[] RTNVal = getClipBoard(usePrivate);
            if (RTNVal == null)
                return null;
            LadderElement[] RTNVal1 = new LadderElement[RTNVal.Length];
            int RTNVal1Index = 0;
            int minx = -1;
            int miny = -1;
            for (int i = 0; i < RTNVal.Length; i++)
            {
                if (RTNVal[i] == null)
                    RTNVal1[RTNVal1Index++] = null;
                else
                {
                    LadderElement tle = (LadderElement)RTNVal[i].Clone();
                    if (minx == -1)
                    {
                        minx = RTNVal[i].myIndex.X;
                        miny = RTNVal[i].myIndex.Y;
                    }
                    // Example: entries read at (4, 2) and (6, 3) and pasted at (10, 8) go to (10,
                    // 8) and (12, 9).
                    tle.myIndex = new Point(where.X + RTNVal[i].myIndex.X - minx, where.Y + RTNVal[i].myIndex.Y - miny);
                    RTNVal1[RTNVal1Index++] = tle;
                }
            }
            return RTNVal1;
        }

        /// <summary>
        /// Adds each prepared element to the grid at its myIndex and updates it; null entries are
        /// skipped.
        /// </summary>
        public void Paste(ReadOnlyInfo<LadderElement[], LadderElement> roi)
        {
            Point ap = AutoScrollPosition;
            foreach (LadderElement le in roi.Data1)
                if (le != null)
                {
                    le.AddToTheMatrix();
                    le.Update();
                }

            Modified = true;
        }
        #endregion PASTE

        #endregion Delete_Copy_Paste_UnDo

        /// <summary>
        /// Calls ResetRemark on every named element except Section, Jme, Jmp, SBN, SBS, RET and
        /// END, whose remarks are left as they are.
        /// </summary>
        public void ResetRemark()
        { 
            foreach (LadderElement le in Elements)
            {
                if (le is LadderElementNamed &&
                     !(le is Section) && !(le is Jme) && !(le is Jmp) && 
                     !(le is SBN)     && !(le is SBS) && !(le is RET) && !(le is END))                 
                    ((LadderElementNamed) le).ResetRemark();  				
            }
        }

    }
}
