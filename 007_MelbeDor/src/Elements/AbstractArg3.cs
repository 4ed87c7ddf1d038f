using System;
using MelbeDor.PlcInterpreter;
using System.Drawing;
using System.IO;
using MelbeDor.Undo;
using TelmeDor;
using System.Windows.Forms;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Abstract behaviour for elements with a 2x16 bit register arguments (MOVL)
    /// </summary>
    class AbstractArg3 : AbstractArg2, IArg3
    {
        /// <summary>
        /// Filled with index of the first word of the long register
        /// </summary>
        public PlcArg SV2
        {
            get { return fSV2; }
            set { fSV2 = value; }
        }

        /// <summary>
        /// Used for undo/redo of the index 2.
        /// </summary>
        public UndoStack<string> Index2Stack
        {
            get { return fIndex2Stack; }
            set { fIndex2Stack = value; }
        }

        /// <summary>
        /// To automatically save the old value of the index on a stack when it 
        /// will be changed
        /// </summary>
        public string ElemIndex2nd
        {
            get
            {
                return SV2.SymbolicName;
            }
            set
            {
                // The normalised value goes onto this argument's own stack, separate from the
                // first index.
                if (SV2.SetAddress(ref value))
                {
                    Index2Stack.Push(value);
                    return;
                }
                VELRETORMessageBox.Show(MyElement.ParentDiagram.PlcProgram.ParentForm,
                    "(38) " + PLC_Language.Err38 + MyElement.myIndex.Y.ToString() + PLC_Language.ErrCol + MyElement.myIndex.X.ToString());
                // Error 38 is shown, then the assignment is aborted.
                throw new ApplicationException("ABORT");
            }
        }

        public void UndoElemIndex2nd()
        {
            ElemIndex2nd = Index2Stack.Rollback();
        }

        //external fields
        private PlcArg fSV2 = new PlcArg();
        private UndoStack<string> fIndex2Stack = new UndoStack<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iMyElement"></param>
        public AbstractArg3(LadderElementNamed iMyElement)
            : base(iMyElement)
        {
            LadderDiagramCtrl par = MyElement.ParentDiagram;
            SV2.FindPhysicalName += par.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName;
            SV2.FindSymbolComment += par.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment;
            SV2.evIoport += par.GetIoPorts;
            SV2.TypeEnable.Constant = true;
            SV2.TypeEnable.Register = true;
        }

        /// <summary>
        /// To check if a new index 2 that we are assigning to the element has a valid syntax
        /// </summary>
        /// <param name="s">The index (as a string) that we want to assign to the element</param>
        /// <returns>Returns true if the index is ok and false ortherwise</returns>
        public bool IsThisElemIndex2Ok(string s)
        {
            return SV2.IsNewAddressOk(s);
        }

        /// <summary>
        /// returns the physical location of the first word
        /// </summary>
        public string PhysicalIndex2
        {
            get
            {
                return SV2.PhysicalName;
            }
        }

        /// <summary>
        /// Returns true if all the fields of two LadderGenericElement instances are the same
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public new bool Compare(LadderElement le)
        {
            // Hides the base method with new, not override, so a call through an AbstractArg2
            // reference compares SV only.
            return base.Compare(le) && SV2 == ((IArg3)le).SV2;
        }

        protected override void BeforeShowEpu(ElementPopUp epu)
        {
            base.BeforeShowEpu(epu);
            epu.Index2Box.Enabled = true;
            epu.Index2Box.Text = SV2.SymbolicName;
        }

        protected override void AfterShowEpu(ElementPopUp epu)
        {
            base.AfterShowEpu(epu);
            // Runs after the base, so name and index one are set before index two.
            pf.SetIndex2(MyElement, epu.Index2Box.Text);
        }

        /// <summary>
        /// Saves the current state of the element
        /// </summary>
        /// <param name="bw">The BinaryWriter to which we want to save the current state</param>
        public new void Save(BinaryWriter bw)
        {
            // Also hidden with new; a caller holding the base type writes SV only, and the file
            // loses SV2.
            base.Save(bw);
            SV2.Save(bw);
        }

        /// <summary>
        /// Loads the state of the element from a file, passed as BinaryReader
        /// </summary>
        /// <param name="br">The BinaryReader from which we want to read the state of the element</param>
        public new void Open(BinaryReader br)
        {
            base.Open(br);
            SV2.Open(br, MyElement.FileVersion);
            // Loading seeds the undo stack with the loaded value, so it can be rolled back to.
            Index2Stack.Push(SV2.Arg);
        }

        /// <summary>
        /// To draw a string containing the index, if existing.
        /// 
        /// </summary>
        /// <param name="g">The Graphics object on which to draw</param>
        /// <param name="current">The bitmap coordinates on which to draw</param>
        public override void DrawIndex(Graphics g, Point current)
        {
            // SV2 uses text point 4 and SV uses point 3; both are moved down the same way for
            // elements with more than one pin.
            base.DrawIndex(g, current);
            Point real = MyElement.PaintLocation(current);
            if (MyElement.GetNumberOfPins() > 1)
                real = new Point(real.X, real.Y + 5 * ldc.bmpSize / 4);
            string str = SV2.SymbolicName;
            while (g.MeasureString(str, ldc.LittleFont).Width > ldc.bmpSize - ldc.StringPoint[4].X) str = str.Substring(0, str.Length - 1);
            g.DrawString(str, ldc.LittleFont, MyElement.TextBrush,
                         real.X + ldc.StringPoint[4].X,
                         real.Y + ldc.StringPoint[4].Y);
        }
    }
}
