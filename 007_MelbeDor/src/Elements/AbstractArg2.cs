using System;
using System.ComponentModel;
using MelbeDor.PlcInterpreter;
using System.Drawing;
using System.IO;
using MelbeDor.Undo;
using TelmeDor;
using System.Windows.Forms;

namespace MelbeDor.Elements
{
    /// <summary>
    /// That class provides the common behaviour for two-register argument 
    /// elements (e.g. CPIAF or MOV)
    /// </summary>
    class AbstractArg2 : IArg2
    {
        /// <summary>
        /// The one-argument register
        /// </summary>
        public PlcArg SV
        {
            get { return fSV; }
            set { fSV = value; }
        }
        /// <summary>
        /// Cached from MyElement.ParentDiagram in the constructor and used for sizes and fonts when
        /// drawing.
        /// </summary>
        public LadderDiagramCtrl ldc;

        /// <summary>
        /// Used for undo/redo of the index.
        /// </summary>
        public UndoStack<string> IndexStack
        {
            get { return fIndexStack; }
            set { fIndexStack = value; }
        }

        /// <summary>
        /// To automatically save the old value of the index on a stack when it will be changed
        /// </summary>
        public string ElemIndex
        {
            get
            {
                return SV.SymbolicName;
            }
            set
            {
                // On success the possibly normalised value is pushed; unlike OneArgBase, no Update
                // is triggered here.
                if (SV.SetAddress(ref value))
                {
                    IndexStack.Push(value);
                    return;
                }
                // Error 36 reports the owning element's row and column, and then "ABORT" stops the
                // assignment.
                VELRETORMessageBox.Show(MyElement.ParentDiagram.PlcProgram.ParentForm,
                    "(36) " + PLC_Language.Err36 + MyElement.myIndex.Y.ToString() + PLC_Language.ErrCol + MyElement.myIndex.X.ToString());
                throw new ApplicationException("ABORT");
            }
        }

        public void UndoElemIndex()
        {
            // Rollback goes through the validating setter, so it pushes onto the stack again.
            ElemIndex = IndexStack.Rollback();
        }

        //external fields
        private PlcArg fSV = new PlcArg();
        /// <summary>
        /// An index stack used only through the ElemIndex setter and UndoElemIndex.
        /// </summary>
        private UndoStack<string> fIndexStack = new UndoStack<string>();

        //This is the Element to which this interface refers
        private LadderElementNamed fMyElement;

        /// <summary>
        /// this is the element to which this interface refers
        /// </summary>
        public LadderElementNamed MyElement
        {
            get { return fMyElement; }
        }

        protected int IndexPaintOffset;

        /// <summary>
        /// Constructor. Needs information about the element itself.
        /// </summary>
        /// <param name="iMyElement"></param>
        public AbstractArg2(LadderElementNamed iMyElement)
        {
            // MyElement must be set first, because ldc and every handler below are reached through
            // it.
            fMyElement = iMyElement;
            ldc = MyElement.ParentDiagram;
            SV.FindPhysicalName += ldc.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName;
            SV.FindSymbolComment += ldc.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment;
            SV.evIoport += ldc.GetIoPorts;
            SV.TypeEnable.Constant = true;
            SV.TypeEnable.Register = true;
            // A 10-pixel margin inside the element's bitmap width.
            IndexPaintOffset = ldc.bmpSize - 10;
        }

        /// <summary>
        /// Before showing a dialog to enter the values, sett he data there. 
        /// The default is for where SV is the only parameter (CPIAF, MOV/MODU)
        /// </summary>
        /// <param name="epu"></param>
        protected virtual void BeforeShowEpu(ElementPopUp epu)
        {
            MyElement.ParentDiagram.YellowFocused = MyElement;
            epu.NameBox.Text = MyElement.fName.SymbolicName;
            epu.IndexBox.Enabled = true;
            epu.IndexBox.Text = SV.SymbolicName;
            epu.RemarkBox.Enabled = true;
            if (MyElement.Comment != null) epu.RemarkBox.Text = MyElement.Comment;
            epu.PhNameLab.Text = MyElement.fName.PhysicalName;
            epu.PhIndexLab.Text = SV.PhysicalName;
            // Missing argument names raise an index error that is swallowed; later labels keep
            // their defaults, e.g. with two names only the first two labels are set.
            try
            {
                epu.NameLabel.Text = MyElement.ArgumentNames[0] + ":";
                epu.IndexLabel.Text = MyElement.ArgumentNames[1] + ":";
                epu.Index2Label.Text = MyElement.ArgumentNames[2] + ":";
                epu.Index3Label.Text = MyElement.ArgumentNames[3] + ":";
                epu.Index4Label.Text = MyElement.ArgumentNames[4] + ":";
            }
            catch { }
        }

        /// <summary>
        /// After showing a dialog entering the values, save the data. 
        /// The default is for where SV and SV2 are the only parameters (CPIAF, MOV/MODU)
        /// </summary>
        /// <param name="epu"></param>
        protected virtual void AfterShowEpu(ElementPopUp epu)
        {
            // Name, index, remark and tail are set through the form in this order; subclasses add
            // their indexes after this.
            pf.SetElemName(MyElement, epu.NameBox.Text);
            pf.SetIndex(MyElement, epu.IndexBox.Text);
            string NewRemark = epu.RemarkBox.Text;
            if (NewRemark == "") NewRemark = MyElement.ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.
                     FindSymbolComment(epu.NameBox.Text.Split(',')[0]);
            pf.SetRemark(NewRemark);
            pf.SetTail(epu.Tail);
        }

        /// <summary>
        /// An easy way to access the Plc form for dialogs.
        /// </summary>
        protected PlcForm pf
        {
            get
            {
                return (PlcForm)MyElement.ParentDiagram.PlcProgram.ParentForm;
            }
        }

        /// <summary>
        /// Element open a form when the element is double clicked on the draw area 
        /// for setting its arguments and properties
        /// </summary>
        public virtual void OnDoubleClick()
        {
            try
            {
                // If the parent form is not a PlcForm or is missing, the cast throws and the
                // double click is ignored.
                if (!pf.MouseEventsEnable) return;
            }
            catch (Exception) { return; }
            ElementPopUp epu = new ElementPopUp(MyElement.ParentDiagram, MyElement);
            BeforeShowEpu(epu);
            epu.Closed += epu_Closed;
            epu.Closing += epu_Closing;
            pf.EditDisabled = true;
            // The diagram is marked modified as soon as the dialog opens, even if the edit is
            // later cancelled.
            MyElement.ParentDiagram.Modified = true;
            epu.Show();
        }

        /// <summary>
        /// Method called from OnDoubleClick after the form to set up properties is closed. 
        /// It passes to the function the new properties received from the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void epu_Closing(object sender, CancelEventArgs e)
        {
            if (((ElementPopUp)sender).DialogResult == DialogResult.OK)
            {
                try
                {
                    ((ElementPopUp)sender).TopMost = false;
                    AfterShowEpu((ElementPopUp)sender);
                    MyElement.Update();
                    // Elements with the icon name MOVCMD skip the message check after editing.
                    if (MyElement.IconName != "MOVCMD") MyElement.CheckMsg(pf);
                }
                catch (ApplicationException ex)
                {
                    //Signal an error
                    if (ex.Message == "ABORT2")
                    {
                        ((ElementPopUp)sender).TopMost = true;
                        // "ABORT2" keeps the dialog open; any other abort closes it with part of
                        // the values possibly applied.
                        e.Cancel = true;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// This is called when the epu dialog is closed and we still have to enable
        /// mouse interaction again for the main Plc dialog.
        /// </summary>
        private void epu_Closed(object sender, EventArgs e)
        {
            // This is the counterpart of setting EditDisabled in OnDoubleClick; it runs however
            // the dialog closes.
            pf.EditDisabled = false;
        }

        /// <summary>
        /// Saves the current state of the element to a file.
        /// </summary>
        /// <param name="bw">The BinaryWriter to which we want to save the current state</param>
        public void Save(BinaryWriter bw)
        {
            // Subclasses append SV2, SV3 and SV4 after this; Open must read them in the same
            // order.
            SV.Save(bw);
        }

        /// <summary>
        /// Loads the state of the element from a file, passed as BinaryReader
        /// </summary>
        /// <param name="br">The BinaryReader from which we want to read the state of the element</param>
        public void Open(BinaryReader br)
        {
            SV.Open(br, MyElement.FileVersion);
        }

        /// <summary>
        /// To draw a string containing the index, if existing.
        /// 
        /// </summary>
        /// <param name="g">The Graphics object on which to draw</param>
        /// <param name="current">The bitmap coordinates on which to draw</param>
        public virtual void DrawIndex(Graphics g, Point current)
        {
            Point real = MyElement.PaintLocation(current);
            // Elements with more than one pin draw their text one and a quarter cells lower, e.g.
            // 40 pixels when bmpSize is 32.
            if (MyElement.GetNumberOfPins() > 1)
                real = new Point(real.X, real.Y + 5 * ldc.bmpSize / 4);
            string str = SV.SymbolicName;
            while (g.MeasureString(str, ldc.LittleFont).Width > ldc.bmpSize - ldc.StringPoint[3].X) str = str.Substring(0, str.Length - 1);
            g.DrawString(str, ldc.LittleFont, MyElement.TextBrush,
                         real.X + ldc.StringPoint[3].X,
                         real.Y + ldc.StringPoint[3].Y);
        }

        /// <summary>
        /// To check if a new index that we are assigning to the element has a valid syntax
        /// </summary>
        /// <param name="s">The index (as a string) that we want to assign to the element</param>
        /// <returns>Returns true if the index is ok and false ortherwise</returns>
        public bool IsThisElemIndexOk(string s)
        {
            return SV.IsNewAddressOk(s);
        }

        /// <summary>
        /// returns the physical location of the index
        /// </summary>
        public string PhysicalIndex
        {
            get
            {
                return SV.PhysicalName;
            }
        }

        /// <summary>
        /// Returns true if all the fields of two LadderGenericElement instances are the same
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public bool Compare(LadderElement le)
        {
            // Assumes le implements IArg2; otherwise the cast throws.
            return SV == ((IArg2)le).SV;
        }
    }
}
