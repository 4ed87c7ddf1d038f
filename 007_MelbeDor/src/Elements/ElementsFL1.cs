/*
 * Ladder-diagram elements for an END command and a floating-point exponent, plus a family of boxed
 * elements that take two to five arguments, each class adding one argument to its parent. Every
 * Feet1ArgN class keeps its argument data in a helper object and overrides the virtual Arg2
 * accessor to return that helper. Base-class code therefore reaches the same most-derived helper.
 * Save, Open, Compare, DrawIndex and CloneImpl each run the base step first and then the helper
 * step, so Open reads back in the order Save writes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using static MelbeDor.PlcInterpreter.PlcArg;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Element that emits a single ENDCmd; its only argument slot is labelled as unused.
    /// </summary>
    public sealed class END : JmpBase
    {
        public END(LadderDiagramCtrl par) : base(par)
        {
            // The inherited argument labels are replaced, so the editor shows one slot marked as
            // not used.
            ArgumentNames.Clear();
            ArgumentNames.Add("Not used");
            // Only the last of the four neighbour flags is true; the other three are disabled for
            // this element.
            NeighBourEnabled = new bool[] { false, false, false, true };
        }

        protected override object CloneImpl(object clone)
        {
            // Concrete elements must be called with null. The fresh instance created here is
            // handed up so the base classes copy their state into it; a non-null argument throws
            // ApplicationException.
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new END(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // A new list is built on every read, so Tail.Value and LineNumber are taken at
                // that moment rather than cached.
                return new List<PlcCommand>()
                {
                    new ENDCmd(Tail.Value, fName, LineNumber),
                };
            }
        }
    }

//-------------------------------------
    public sealed class FPExp : FloatValue
    {
        public FPExp(LadderDiagramCtrl par) : base(par)
        {
            // Two labelled arguments: the address that receives the result, and the operand passed
            // to the command as SV.
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new FPExp(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FPExpCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }
    }
//--------------
    public class Feet1Arg2 : DActive, IArg2
    {
        /// <summary>
        /// Helper for the second argument. Subclasses keep their own larger helper and return it
        /// through Arg2 instead of this one.
        /// </summary>
        private Feet1AbstractArg2 fArg2;
        /// <summary>
        /// Virtual so each subclass can return its own helper. Base-class members call Arg2, so
        /// they act on the most-derived helper. That helper is assigned only when the subclass
        /// constructor body runs, so Arg2 must not be used before then.
        /// </summary>
        protected virtual IArg2 Arg2
        {
            get
            {
                return fArg2;
            }
        }
        /// <summary>
        /// SV and IndexStack forward to the helper, so the argument value lives there, not in this
        /// element.
        /// </summary>
        public MelbeDor.PlcInterpreter.PlcArg SV
        { get { return Arg2.SV; } set { Arg2.SV = value; } }
        public MelbeDor.Undo.UndoStack<string> IndexStack
        { get { return Arg2.IndexStack; } set { Arg2.IndexStack = value; } }

        /// <summary>
        /// The second argument SV serves as this element's index argument.
        /// </summary>
        public override MelbeDor.PlcInterpreter.PlcArg IndexArg
        { get { return Arg2.SV; } }
        public override string ElemIndex
        {
            get
            {
                return Arg2.ElemIndex;
            }
            set
            {
                Arg2.ElemIndex = value;
            }
        }

        public override void UndoElemIndex2nd()
        {
            Arg2.UndoElemIndex();
        }

        /// <summary>
        /// Elements match only if both the base comparison and the helper's argument comparison
        /// succeed; evaluation stops at the first false.
        /// </summary>
        public override bool Compare(LadderElement le)
        {
            return base.Compare(le) && Arg2.Compare(le);
        }

        public Feet1Arg2(LadderDiagramCtrl par) : base(par)
        {
            // fArg2 is created even in subclasses, but there Arg2 returns the subclass helper, so
            // this object is not reached through Arg2.
            fArg2 = new Feet1AbstractArg2(this);
        }

        public override void OnDoubleClick()
        {
            Arg2.OnDoubleClick();
        }

        public override bool IsThisElemIndexOk(string s)
        {
            return Arg2.IsThisElemIndexOk(s);
        }

        /// <summary>
        /// Base state is written before the helper's argument data. Open reads in the same order,
        /// so the two methods must change together or saved data will not load.
        /// </summary>
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            Arg2.Save(bw);
        }

        public override void Open(BinaryReader br)
        {
            base.Open(br);
            Arg2.Open(br);
        }

        protected override object CloneImpl(object clone)
        {
            // Unlike END, this level expects the concrete class to have created the clone already.
            // After the base classes copy their state, the clone's SV is set to SV.Clone with the
            // diagram's IO ports.
            if (clone == null) throw new ApplicationException("clone == null");
            base.CloneImpl(clone);
            ((IArg2)clone).SV = SV.Clone(ParentDiagram.GetIoPorts);
            return clone;
        }

        public override void DrawIndex(Graphics g, Point current)
        {
            // The helper draws its index text first, then the base element draws its own.
            Arg2.DrawIndex(g, current);
            base.DrawIndex(g, current);
        }

        protected override void PerformDrawImage(Graphics g, Pen mainPen, Pen semiPen, Point current)
        {
            Point tmp = PaintLocation(current);
            int xOff, yOff;
            xOff = tmp.X;
            yOff = tmp.Y;

            // The box spans ldc.left..right and ldc.top..bottom. The input wire runs from the
            // cell's left edge to one pixel before the box at mid height. The output wire is drawn
            // only while Tail.Value is true.
            DrawRectangle(mainPen, xOff + ldc.left, yOff + ldc.top, ldc.right - ldc.left, ldc.bottom - ldc.top, g, true, false);
            DrawLine(mainPen, xOff, yOff + ldc.mid, xOff + ldc.left - 1, yOff + ldc.mid, g, true);
            if (Tail.Value)
                DrawLine(mainPen, xOff + ldc.right + 1, yOff + ldc.mid, xOff + ldc.bmpSize - 1, yOff + ldc.mid, g, true);
            string s = IconName;

            Brush bb = LadderElement.BlackBrush;

            // Under integer division 2*bmpSize/15 is zero for bmpSize below 8, so the name is
            // skipped. For example, 7 gives 14/15 = 0 and no text, while 8 gives 16/15 = 1 and the
            // name is drawn.
            if (2 * ldc.bmpSize / 15 > 0) g.DrawString(s, ldc.BigFont, bb, xOff + ldc.StringPoint[2].X, yOff + ldc.StringPoint[2].Y);
        }

        /// <summary>
        /// The shown name is the mnemonic of the first generated command. Each read builds a fresh
        /// command list, and CommandList must yield at least one command or indexing fails.
        /// </summary>
        override public string IconName { get { return this.CommandList[0].MnemonicCommandName; } }

    }

    //--------------
    public class Feet1Arg3 : Feet1Arg2, IArg3
    {
        /// <summary>
        /// Helper for the second and third arguments; it replaces fArg2 as the object returned by
        /// Arg2.
        /// </summary>
        private Feet1AbstractArg3 fArg3;
        protected override IArg2 Arg2
        {
            get
            {
                return fArg3;
            }
        }
        /// <summary>
        /// Casts the same object that Arg2 returns, so Arg2 and Arg3 reach one helper. The cast
        /// holds only while every subclass returns a helper implementing IArg3.
        /// </summary>
        private IArg3 Arg3
        {
            get
            {
                return (IArg3)Arg2;
            }
        }
        public MelbeDor.PlcInterpreter.PlcArg SV2
        { get { return Arg3.SV2; } set { Arg3.SV2 = value; } }
        public MelbeDor.Undo.UndoStack<string> Index2Stack
        { get { return Arg3.Index2Stack; } set { Arg3.Index2Stack = value; } }

        /// <summary>
        /// The third argument SV2 serves as the second index argument.
        /// </summary>
        public override MelbeDor.PlcInterpreter.PlcArg IndexArg2nd
        { get { return Arg3.SV2; } }
        public override string ElemIndex2nd
        {
            get
            {
                return Arg3.ElemIndex2nd;
            }

            set
            {
                Arg3.ElemIndex2nd = value;
            }
        }

        /// <summary>
        /// Replaces the inherited second-index undo with the helper's UndoElemIndex2nd, so this
        /// level no longer reaches UndoElemIndex.
        /// </summary>
        public override void UndoElemIndex2nd()
        {
            Arg3.UndoElemIndex2nd();
        }

        public override bool Compare(LadderElement le)
        {
            // base.Compare reaches Feet1Arg2.Compare, which already calls Compare on this same
            // helper through Arg2. Arg3.Compare then calls it again on the same object.
            return base.Compare(le) && Arg3.Compare(le);
        }

        public Feet1Arg3(LadderDiagramCtrl par) : base(par)
        {
            fArg3 = new Feet1AbstractArg3(this);
        }

        public override void OnDoubleClick()
        {
            // Double-click is handled by the helper alone; no base OnDoubleClick is called.
            Arg3.OnDoubleClick();
        }

        public override bool IsThisElemIndex2Ok(string s)
        {
            return Arg3.IsThisElemIndex2Ok(s);
        }

        public override void Save(BinaryWriter bw)
        {
            // base.Save already writes through Arg2 to this same helper, and Arg3.Save writes
            // through it again. Open mirrors this with two reads, so the two sequences must stay
            // aligned.
            base.Save(bw);
            Arg3.Save(bw);
        }

        public override void Open(BinaryReader br)
        {
            base.Open(br);
            Arg3.Open(br);
        }

        protected override object CloneImpl(object clone)
        {
            // The base levels copy state and SV first. SV2 is then replaced on the clone with
            // SV2.Clone, so the clone must implement IArg3.
            if (clone == null) throw new ApplicationException("clone == null");
            base.CloneImpl(clone);
            ((IArg3)clone).SV2 = SV2.Clone(ParentDiagram.GetIoPorts);
            return clone;
        }

        public override void DrawIndex(Graphics g, Point current)
        {
            Arg3.DrawIndex(g, current);
            base.DrawIndex(g, current);
        }

    }
//---------------
    public class Feet1Arg4 : Feet1Arg3, IArg4
    {
        /// <summary>
        /// Helper for arguments two to four; it becomes the single object behind Arg2, Arg3 and
        /// Arg4.
        /// </summary>
        private Feet1AbstractArg4 fArg4;
        protected override IArg2 Arg2
        {
            get
            {
                return fArg4;
            }
        }
        private IArg4 Arg4
        {
            get
            {
                return (IArg4)Arg2;
            }
        }
        public MelbeDor.PlcInterpreter.PlcArg SV3
        { get { return Arg4.SV3; } set { Arg4.SV3 = value; } }
        public MelbeDor.Undo.UndoStack<string> Index3Stack
        { get { return Arg4.Index3Stack; } set { Arg4.Index3Stack = value; } }

        /// <summary>
        /// SV3 serves as the third index argument.
        /// </summary>
        public override MelbeDor.PlcInterpreter.PlcArg IndexArg3rd
        { get { return Arg4.SV3; } }
        public override string ElemIndex3rd
        {
            get
            {
                return Arg4.ElemIndex3rd;
            }

            set
            {
                Arg4.ElemIndex3rd = value;
            }
        }

        public override void UndoElemIndex3rd()
        {
            Arg4.UndoElemIndex3rd();
        }

        public override bool Compare(LadderElement le)
        {
            // Each level adds one more Compare call on the shared helper. Here it runs three times
            // after the base element's own check.
            return base.Compare(le) && Arg4.Compare(le);
        }

        public Feet1Arg4(LadderDiagramCtrl par) : base(par)
        {
            fArg4 = new Feet1AbstractArg4(this);
        }

        public override void OnDoubleClick()
        {
            Arg4.OnDoubleClick();
        }

        public override bool IsThisElemIndex3Ok(string s)
        {
            return Arg4.IsThisElemIndex3Ok(s);
        }

        public override void Save(BinaryWriter bw)
        {
            // Save chains through every level, each writing via the same helper, and Open follows
            // the identical chain. Adding or removing a level changes the stored layout.
            base.Save(bw);
            Arg4.Save(bw);
        }

        public override void Open(BinaryReader br)
        {
            base.Open(br);
            Arg4.Open(br);
        }

        protected override object CloneImpl(object clone)
        {
            if (clone == null) throw new ApplicationException("clone == null");
            // SV3 is cloned last, after Feet1Arg3 and Feet1Arg2 have handled SV2 and SV.
            base.CloneImpl(clone);
            ((IArg4)clone).SV3 = SV3.Clone(ParentDiagram.GetIoPorts);
            return clone;
        }

        public override void DrawIndex(Graphics g, Point current)
        {
            // Index drawing runs through every level on the same helper: this call first, then
            // Feet1Arg3's and Feet1Arg2's.
            Arg4.DrawIndex(g, current);
            base.DrawIndex(g, current);
        }

    }

//---------------
    public class Feet1Arg4Scp : Feet1Arg3, IArg4
    {
        /// <summary>
        /// Sibling of Feet1Arg4 that also derives from Feet1Arg3. Its helper's popup adds a scope
        /// selector; the members below follow Feet1Arg4.
        /// </summary>
        private Feet1AbstractArg4Scp fArg4;
        protected override IArg2 Arg2
        {
            get
            {
                return fArg4;
            }
        }
        private IArg4 Arg4
        {
            get
            {
                return (IArg4)Arg2;
            }
        }
        public MelbeDor.PlcInterpreter.PlcArg SV3
        { get { return Arg4.SV3; } set { Arg4.SV3 = value; } }
        public MelbeDor.Undo.UndoStack<string> Index3Stack
        { get { return Arg4.Index3Stack; } set { Arg4.Index3Stack = value; } }

        public override MelbeDor.PlcInterpreter.PlcArg IndexArg3rd
        { get { return Arg4.SV3; } }
        public override string ElemIndex3rd
        {
            get
            {
                return Arg4.ElemIndex3rd;
            }

            set
            {
                Arg4.ElemIndex3rd = value;
            }
        }

        public override void UndoElemIndex3rd()
        {
            Arg4.UndoElemIndex3rd();
        }

        public override bool Compare(LadderElement le)
        {
            return base.Compare(le) && Arg4.Compare(le);
        }

        public Feet1Arg4Scp(LadderDiagramCtrl par) : base(par)
        {
            fArg4 = new Feet1AbstractArg4Scp(this);
        }

        public override void OnDoubleClick()
        {
            Arg4.OnDoubleClick();
        }

        public override bool IsThisElemIndex3Ok(string s)
        {
            return Arg4.IsThisElemIndex3Ok(s);
        }

        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            Arg4.Save(bw);
        }

        public override void Open(BinaryReader br)
        {
            base.Open(br);
            Arg4.Open(br);
        }

        protected override object CloneImpl(object clone)
        {
            if (clone == null) throw new ApplicationException("clone == null");
            base.CloneImpl(clone);
            ((IArg4)clone).SV3 = SV3.Clone(ParentDiagram.GetIoPorts);
            return clone;
        }

        public override void DrawIndex(Graphics g, Point current)
        {
            Arg4.DrawIndex(g, current);
            base.DrawIndex(g, current);
        }
    }

    //---------------
    public class Feet1Arg5 : Feet1Arg4, IArg5
    {
        /// <summary>
        /// Helper for arguments two to five; Arg2 returns it and Arg5 casts it to IArg5.
        /// </summary>
        private Feet1AbstractArg5 fArg5;
        protected override IArg2 Arg2
        {
            get
            {
                return fArg5;
            }
        }
        private IArg5 Arg5
        {
            get
            {
                return (IArg5)Arg2;
            }
        }
        public MelbeDor.PlcInterpreter.PlcArg SV4
        { get { return Arg5.SV4; } set { Arg5.SV4 = value; } }
        public MelbeDor.Undo.UndoStack<string> Index4Stack
        { get { return Arg5.Index4Stack; } set { Arg5.Index4Stack = value; } }

        /// <summary>
        /// SV4 serves as the fourth index argument.
        /// </summary>
        public override MelbeDor.PlcInterpreter.PlcArg IndexArg4th
        { get { return Arg5.SV4; } }
        public override string ElemIndex4th
        {
            get
            {
                return Arg5.ElemIndex4th;
            }

            set
            {
                Arg5.ElemIndex4th = value;
            }
        }

        public override void UndoElemIndex4th()
        {
            Arg5.UndoElemIndex4th();
        }

        public override bool Compare(LadderElement le)
        {
            return base.Compare(le) && Arg5.Compare(le);
        }

        public Feet1Arg5(LadderDiagramCtrl par) : base(par)
        {
            fArg5 = new Feet1AbstractArg5(this);
        }

        public override void OnDoubleClick()
        {
            Arg5.OnDoubleClick();
        }

        public override bool IsThisElemIndex4Ok(string s)
        {
            return Arg5.IsThisElemIndex4Ok(s);
        }

        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            Arg5.Save(bw);
        }

        public override void Open(BinaryReader br)
        {
            base.Open(br);
            Arg5.Open(br);
        }

        protected override object CloneImpl(object clone)
        {
            // SV4 is cloned after the Feet1Arg4 chain has handled SV3, SV2 and SV.
            if (clone == null) throw new ApplicationException("clone == null");
            base.CloneImpl(clone);
            ((IArg5)clone).SV4 = SV4.Clone(ParentDiagram.GetIoPorts);
            return clone;
        }

        public override void DrawIndex(Graphics g, Point current)
        {
            Arg5.DrawIndex(g, current);
            base.DrawIndex(g, current);
        }

    }
//--------------------------

    class Feet1AbstractArg2 : AbstractArg2
    {
        public Feet1AbstractArg2(LadderElementNamed iMyElement) : base(iMyElement)
        {
            // ldc is taken from the diagram that owns the element.
            ldc = iMyElement.ParentDiagram;
        }
    }

    class Feet1AbstractArg3 : AbstractArg3
    {
        public Feet1AbstractArg3(LadderElementNamed iMyElement) : base(iMyElement)
        {
            // Index text is offset by half the cell size minus 11; with bmpSize 60 that is 60/2 -
            // 11 = 19. ldc is read here, so it must already be set when this body runs.
            IndexPaintOffset = ldc.bmpSize / 2 - 11;
        }
    }

    class Feet1AbstractArg4 : AbstractArg4
    {
        public Feet1AbstractArg4(LadderElementNamed iMyElement) : base(iMyElement)
        {
            IndexPaintOffset = ldc.bmpSize / 2 - 11;
        }
    }

    class Feet1AbstractArg5 : AbstractArg5
    {
        public Feet1AbstractArg5(LadderElementNamed iMyElement) : base(iMyElement)
        {
            IndexPaintOffset = ldc.bmpSize / 2 - 11;
        }
    }

    /// <summary>
    /// Like Feet1AbstractArg4, except that its popup also offers a scope choice.
    /// </summary>
    class Feet1AbstractArg4Scp : Feet1AbstractArg4
    {
        public Feet1AbstractArg4Scp(LadderElementNamed iMyElement) : base(iMyElement) { }

        /// <summary>
        /// After the base preparation, fills the popup's scope combo from the program's scope list.
        /// The entry whose id equals the number in PhIndexLab is preselected.
        /// </summary>
        protected override void BeforeShowEpu(ElementPopUp epu)
        {
            base.BeforeShowEpu(epu);

            // Text that does not parse as an integer leaves scp at -1. For example, "3" selects
            // the scope with id 3, while empty text gives -1 and matches only a scope whose id is
            // -1.
            int scp = -1;
            try
            {
                scp = Convert.ToInt32(epu.PhIndexLab.Text);
            }
            catch
            {
                scp = -1;
            }

            // Every scope is added to the combo. When no id matches, the combo text is left
            // unchanged.
            foreach (ScopeListItem sli in epu.ParentDiagram.ParentForm.PlcProgram.ScopeList)
            {
                epu.ScopeCombo.Items.Add(sli.text);
                if (scp == sli.id)
                    epu.ScopeCombo.Text = sli.text;
            }
            // The combo and its label are enabled and made visible so the scope choice appears in
            // this popup.
            epu.ScopeCombo.Enabled = true;
            epu.ScopeCombo.Visible = true;

            epu.ScopeSymLabel.Enabled = true;
            epu.ScopeSymLabel.Visible = true;
        }
    }

}
