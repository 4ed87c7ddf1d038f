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
    /// Concrete behaviours for elements with five registers as arguments
    /// </summary>
    class AbstractArg5 : AbstractArg4, IArg5
    {
        /// <summary>
        /// Fifth argument
        /// </summary>
        public PlcArg SV4
        {
            get { return fSV4; }
            set { fSV4 = value; }
        }

        public UndoStack<string> Index4Stack
        {
            get { return fIndex4Stack; }
            set { fIndex4Stack = value; }
        }

        /// <summary>
        /// To automatically save the old value of the index on a stack when it will be changed
        /// </summary>
        public string ElemIndex4th
        {
            get
            {
                return SV4.SymbolicName;
            }
            set
            {
                // SV4 has its own undo stack, separate from the other indexes.
                if (SV4.SetAddress(ref value))
                {
                    Index4Stack.Push(value);
                    return;
                }
                VELRETORMessageBox.Show(MyElement.ParentDiagram.PlcProgram.ParentForm,
                    "(40) " + PLC_Language.Err40 + MyElement.myIndex.Y.ToString() + PLC_Language.ErrCol + MyElement.myIndex.X.ToString());
                // Error 40 is shown, then the assignment is aborted.
                throw new ApplicationException("ABORT");
            }
        }

        public void UndoElemIndex4th()
        {
            ElemIndex4th = Index4Stack.Rollback();
        }

        //external fields
        private PlcArg fSV4 = new PlcArg();
        private UndoStack<string> fIndex4Stack = new UndoStack<string>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iMyElement"></param>
        public AbstractArg5(LadderElementNamed iMyElement)
            : base(iMyElement)
        {
            // The ldc inherited from AbstractArg2 is used here; the parent classes fetch the
            // diagram again instead.
            SV4.FindPhysicalName += ldc.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName;
            SV4.FindSymbolComment += ldc.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment;
            SV4.evIoport += ldc.GetIoPorts;
            SV4.TypeEnable.Constant = true;
            SV4.TypeEnable.Register = true;
        }

        /// <summary>
        /// To check if a new index 4 that we are assigning to the element has a valid syntax
        /// </summary>
        /// <param name="s">The index (as a string) that we want to assign to the element</param>
        /// <returns>Returns true if the index is ok and false ortherwise</returns>
        public bool IsThisElemIndex4Ok(string s)
        {
            return SV4.IsNewAddressOk(s);
        }

        /// <summary>
        /// returns the physical location of the first word
        /// </summary>
        public string PhysicalIndex4
        {
            get
            {
                return SV4.PhysicalName;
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
            return base.Compare(le) && SV4 == ((IArg5)le).SV4;
        }

        protected override void BeforeShowEpu(ElementPopUp epu)
        {
            base.BeforeShowEpu(epu);
            epu.Index4Box.Enabled = true;
            epu.Index4Box.Text = SV4.SymbolicName;
        }

        protected override void AfterShowEpu(ElementPopUp epu)
        {
            base.AfterShowEpu(epu);
            pf.SetIndex4(MyElement, epu.Index4Box.Text);
        }

        /// <summary>
        /// Saves the current state of the element
        /// </summary>
        /// <param name="bw">The BinaryWriter to which we want to save the current state</param>
        public new void Save(BinaryWriter bw)
        {
            // Written last, after SV to SV3; Open reads SV4 last as well.
            base.Save(bw);
            SV4.Save(bw);
        }

        /// <summary>
        /// Loads the state of the element from a file, passed as BinaryReader
        /// </summary>
        /// <param name="br">The BinaryReader from which we want to read the state of the element</param>
        public new void Open(BinaryReader br)
        {
            base.Open(br);
            SV4.Open(br, MyElement.FileVersion);
            Index4Stack.Push(SV4.SymbolicName);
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
            // SV4 is drawn only for elements with more than one pin.
            if (MyElement.GetNumberOfPins() > 1)
            {
                Point real = MyElement.PaintLocation(current);
                if (MyElement.GetNumberOfPins() > 1)
                    real = new Point(real.X, real.Y + 5 * ldc.bmpSize / 4);
                string str = SV4.SymbolicName;
                while (g.MeasureString(str, ldc.LittleFont).Width > ldc.bmpSize - ldc.StringPoint[4].X)
                    str = str.Substring(0, str.Length - 1);
                // Y comes from text point 6, one row below SV3, at the same X.
                g.DrawString(str, ldc.LittleFont, MyElement.TextBrush,
                             real.X + ldc.StringPoint[4].X,
                             real.Y + ldc.StringPoint[6].Y);
            }
        }
    }
}
