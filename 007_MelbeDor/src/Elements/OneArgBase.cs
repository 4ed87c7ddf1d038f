using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using MelbeDor.PlcInterpreter;
using MelbeDor.Undo;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Common superclass of elements with only one argument (MOV and DFA/DFF)
    /// </summary>
    public abstract class OneArgBase : RightHandElement
    {
        /// <summary>
        /// This single argument is edited through the index box and saved after the base element
        /// data.
        /// </summary>
        protected PlcArg arg1 = new PlcArg();
        /// <summary>
        /// Each index accepted by the ElemIndex setter is pushed here; UndoElemIndex rolls back
        /// from it.
        /// </summary>
        UndoStack<string> IndexStack = new UndoStack<string>();

        #region Public Constructors

        public OneArgBase(LadderDiagramCtrl par)
            : base(par)
        {
            NeighBourEnabled = new bool[] { false, false, false, true };
            // Both handlers are attached once per instance; a clone gets its own through
            // arg1.Clone rather than sharing these.
            arg1.FindPhysicalName += ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName;
            arg1.evIoport += ParentDiagram.GetIoPorts;
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Subclasses create the instance and pass it down, so a null argument here is an error in
        /// the calling chain.
        /// </summary>
        protected override object CloneImpl(object clone)
        {
            if (clone == null) throw new ApplicationException("clone == null");
            base.CloneImpl(clone);
            ((OneArgBase)clone).arg1 = arg1.Clone(ParentDiagram.GetIoPorts);
            return clone;
        }

        /// <summary>
        /// Returns true if all the fields of two LadderGenericElement instances are the same
        /// </summary>
        /// <param name="le"></param>
        /// <returns></returns>
        public override bool Compare(LadderElement le)
        {
            // The cast assumes le is a OneArgBase; comparing with another element type throws.
            return base.Compare(le) && arg1 == ((OneArgBase)le).arg1;
        }

        /// <summary>
        /// Element open a form when the element is double clicked on the draw area 
        /// for setting its arguments and properties
        /// </summary>
        public override void OnDoubleClick()
        {
            // Editing is refused while the main form has mouse events disabled, for example while
            // another pop-up is open.
            if (!((PlcForm)ParentDiagram.PlcProgram.ParentForm).MouseEventsEnable) return;
            ParentDiagram.YellowFocused = this;
            ElementPopUp epu = new ElementPopUp(ParentDiagram, this);
            epu.NameBox.Text = fName.SymbolicName;
            epu.IndexBox.Enabled = true;
            epu.IndexBox.Text = arg1.SymbolicName;
            EnableRemarkBox(epu);
            epu.PhNameLab.Text = fName.PhysicalName;
            epu.PhIndexLab.Text = arg1.PhysicalName;
            // Elements with fewer than two argument names keep the dialog's default labels instead
            // of failing.
            try
            {
                epu.NameLabel.Text = ArgumentNames[0] + ":";
                epu.IndexLabel.Text = ArgumentNames[1] + ":";
            }
            catch { }
            epu.Closing += epu_Closing;
            epu.Closed += epu_Closed;
            ((PlcForm)ParentDiagram.PlcProgram.ParentForm).EditDisabled = true;
            epu.Show();
        }

        private void epu_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Method called from OnDoubleClick after the form to set up properties is closed. 
        /// It passes to the function the new properties received from the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void epu_Closing(object sender, CancelEventArgs e)
        {
            // Only OK applies the changes; any other result closes the dialog without changes.
            if (((ElementPopUp)sender).DialogResult == DialogResult.OK)
            {
                try
                {
                    ((ElementPopUp)sender).TopMost = false;
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetElemName(this, ((ElementPopUp)sender).NameBox.Text);
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetIndex(this, ((ElementPopUp)sender).IndexBox.Text);
                    string NewRemark = ((ElementPopUp)sender).RemarkBox.Text;
                    // An empty remark falls back to the symbol comment of the first
                    // comma-separated part of the name, e.g. "R10,x" looks up "R10".
                    if (NewRemark == "") NewRemark = ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.
                             FindSymbolComment(((ElementPopUp)sender).NameBox.Text.Split(',')[0]);
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetRemark(NewRemark);
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetTail(((ElementPopUp)sender).Tail);
                    Update();
                }
                catch (ApplicationException ex)
                {
                    //Signal an error
                    if (ex.Message == "ABORT2")
                    {
                        ((ElementPopUp)sender).TopMost = true;
                        // On "ABORT2" the dialog is kept open so the user can correct the input;
                        // every other ApplicationException lets it close.
                        e.Cancel = true;
                    }
                }
            }
        }

        protected virtual void EnableRemarkBox(ElementPopUp epu)
        {
            epu.RemarkBox.Enabled = true;
            if (Comment != null) epu.RemarkBox.Text = Comment;
        }

        /// <summary>
        /// Saves the current state of the element
        /// </summary>
        /// <param name="bw">The BinaryWriter to which we want to save the current state</param>
        public override void Save(BinaryWriter bw)
        {
            // Order matters: base data first, then arg1; Open must read in the same order or the
            // file goes out of step.
            base.Save(bw);
            arg1.Save(bw);
        }

        /// <summary>
        /// Loads the state of the element from a file, passed as BinaryReader
        /// </summary>
        /// <param name="br">The BinaryReader from which we want to read the state of the element</param>
        public override void Open(BinaryReader br)
        {
            base.Open(br);
            arg1.Open(br, FileVersion);
        }

        /// <summary>
        /// To draw a string containing the index, if existing.
        /// 
        /// </summary>
        /// <param name="g">The Graphics object on which to draw</param>
        /// <param name="current">The bitmap coordinates on which to draw</param>
        public override void DrawIndex(Graphics g, Point current)
        {
            Point real = PaintLocation(current);
            g.DrawString(arg1.SymbolicName, ldc.LittleFont, TextBrush,
                         real.X + ldc.StringPoint[3].X,
                         real.Y + ldc.StringPoint[3].Y);
            // The base draws its own text after the index string.
            base.DrawIndex(g, current);

        }

        /// <summary>
        /// To check if a new index that we are assigning to the element has a valid syntax
        /// </summary>
        /// <param name="s">The index (as a string) that we want to assign to the element</param>
        /// <returns>Returns Ok if the index is ok or an Error String if the new index is not ok</returns>
        public override bool IsThisElemIndexOk(string s)
        {
            return arg1.IsNewAddressOk(s);
        }

        public override PlcArg IndexArg
        {
            get
            {
                return arg1;
            }
        }

        /// <summary>
        /// To automatically save the old value of the index on a stack when it will be changed
        /// </summary>
        public override string ElemIndex
        {
            get
            {
                return arg1.SymbolicName;
            }
            set
            {
                // SetAddress takes value by ref and may normalise it; the possibly changed text is
                // what gets pushed for undo.
                if (arg1.SetAddress(ref value))
                {
                    IndexStack.Push(value);
                    Update();
                    return;
                }
                VELRETORMessageBox.Show(ParentDiagram.PlcProgram.ParentForm,
                    "(35) " + PLC_Language.Err35 + myIndex.Y.ToString() + PLC_Language.ErrCol + myIndex.X.ToString());
                // A rejected index shows error 35 with the element's row and column and then
                // aborts, so the caller's change is not applied.
                throw new ApplicationException("ABORT");
            }
        }

        public override void UndoElemIndex()
        {
            // This goes through the setter, so the rolled-back value is validated and pushed
            // again.
            ElemIndex = IndexStack.Rollback();
            Update();
        }

        #endregion Protected Methods
    }
}
