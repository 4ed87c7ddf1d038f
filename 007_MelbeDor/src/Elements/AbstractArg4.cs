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
    /// Concrete behaviours for elements with four registers as arguments
    /// </summary>
    class AbstractArg4 : AbstractArg3, IArg4
    {
        /// <summary>
        /// Fourth argument
        /// </summary>
        public PlcArg SV3
        {
            get { return fSV3; }
            set { fSV3 = value; }
        }

        public UndoStack<string> Index3Stack
        {
            get { return fIndex3Stack; }
            set { fIndex3Stack = value; }
        }

        /// <summary>
        /// To automatically save the old value of the index on a stack when it will be changed
        /// </summary>
        public string ElemIndex3rd
        {
            get
            {
                return SV3.SymbolicName;
            }
            set
            {
                // SV3 has its own undo stack, separate from the other indexes.
                if (SV3.SetAddress(ref value))
                {
                    Index3Stack.Push(value);
                    return;
                }
                VELRETORMessageBox.Show(MyElement.ParentDiagram.PlcProgram.ParentForm,
                    "(39) " + PLC_Language.Err39 + MyElement.myIndex.Y.ToString() + PLC_Language.ErrCol + MyElement.myIndex.X.ToString());
                // Error 39 is shown, then the assignment is aborted.
                throw new ApplicationException("ABORT");
            }
        }

        public void UndoElemIndex3rd()
        {
            ElemIndex3rd = Index3Stack.Rollback();
        }

        //external fields
        private PlcArg fSV3 = new PlcArg();
        private UndoStack<string> fIndex3Stack = new UndoStack<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iMyElement"></param>
        public AbstractArg4(LadderElementNamed iMyElement)
            : base(iMyElement)
        {
            LadderDiagramCtrl par = MyElement.ParentDiagram;
            SV3.FindPhysicalName += par.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName;
            SV3.FindSymbolComment += par.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment;
            SV3.evIoport += par.GetIoPorts;
            SV3.TypeEnable.Constant = true;
            SV3.TypeEnable.Register = true;
        }

        /// <summary>
        /// To check if a new index 3 that we are assigning to the element has a valid syntax
        /// </summary>
        /// <param name="s">The index (as a string) that we want to assign to the element</param>
        /// <returns>Returns true if the index is ok and false ortherwise</returns>
        public bool IsThisElemIndex3Ok(string s)
        {
            return SV3.IsNewAddressOk(s);
        }

        /// <summary>
        /// returns the physical location of the first word
        /// </summary>
        public string PhysicalIndex3
        {
            get
            {
                return SV3.PhysicalName;
            }
        }

        /// <summary>
        /// Returns true if all the fields of two LadderGenericElement instances are the same
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public new bool Compare(LadderElement le)
        {
            // Hidden with new, so the comparison depends on the static type used at the call.
            return base.Compare(le) && SV3 == ((IArg4)le).SV3;
        }

        protected override void BeforeShowEpu(ElementPopUp epu)
        {
            base.BeforeShowEpu(epu);
            epu.Index3Box.Enabled = true;
            epu.Index3Box.Text = SV3.SymbolicName;
        }

        protected override void AfterShowEpu(ElementPopUp epu)
        {
            base.AfterShowEpu(epu);
            pf.SetIndex3(MyElement, epu.Index3Box.Text);
        }

        /// <summary>
        /// Saves the current state of the element
        /// </summary>
        /// <param name="bw">The BinaryWriter to which we want to save the current state</param>
        public new void Save(BinaryWriter bw)
        {
            // Written after SV and SV2; Open reads SV3 in the same position.
            base.Save(bw);
            SV3.Save(bw);
        }

        /// <summary>
        /// Loads the state of the element from a file, passed as BinaryReader
        /// </summary>
        /// <param name="br">The BinaryReader from which we want to read the state of the element</param>
        public new void Open(BinaryReader br)
        {
            base.Open(br);
            SV3.Open(br, MyElement.FileVersion);
            Index3Stack.Push(SV3.SymbolicName);
        }

        /// <summary>
        /// To draw a string containing the index, if existing.
        /// 
        /// </summary>
        /// <param name="g">The Graphics object on which to draw</param>
        /// <param name="current">The bitmap coordinates on which to draw</param>
        public override void DrawIndex(Graphics g, Point current)
        {
            base.DrawIndex(g, current);
            // SV3 is drawn only for elements with more than one pin.
            if (MyElement.GetNumberOfPins() > 1)
            {
                Point real = MyElement.PaintLocation(current);
                if (MyElement.GetNumberOfPins() > 1)
                    real = new Point(real.X, real.Y + 5 * ldc.bmpSize / 4);
                string str = SV3.SymbolicName;
                while (g.MeasureString(str, ldc.LittleFont).Width > ldc.bmpSize - ldc.StringPoint[4].X) str = str.Substring(0, str.Length - 1);
                // X comes from text point 4 and Y from text point 5, putting SV3 under SV2.
                g.DrawString(str, ldc.LittleFont, MyElement.TextBrush,
                             real.X + ldc.StringPoint[4].X,
                             real.Y + ldc.StringPoint[5].Y);
            }
        }
    }
}
