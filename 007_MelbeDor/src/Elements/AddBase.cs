/*
 * Adds a second operand, arg2, to the one-argument element base and carries it through every
 * element chore: comparison, cloning, binary save and load, drawing, the edit dialog and undo. The
 * edit dialog is modal; opening it disables editing on the form, its Closed handler re-enables
 * editing, and its Closing handler writes the entered values back and can keep the dialog open
 * when a value is rejected. Alr, a MessageBase element that compiles to one AlrCmd, is also
 * defined here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;

using MelbeDor.Undo;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using TelmeDor;

namespace MelbeDor.Elements
{
	/// <summary>
	/// 二つの変数のPLC素子
	/// </summary>
    public abstract class AddBase : OneArgBase
    {
        /// <summary>
        /// Equal only when the base comparison passes and arg2 matches by the == operator; if le is
        /// not an AddBase once the base check passes, the cast throws InvalidCastException.
        /// </summary>
        public override bool Compare(LadderElement le)
        {
            if (base.Compare(le))
            {
                return this.arg2 == ((AddBase)le).arg2;
            }
            return false;
        }

        protected PlcArg arg2 = new PlcArg();
        /// <summary>
        /// Holds each arg2 address accepted by the ElemIndex2nd setter, so UndoElemIndex2nd can
        /// roll back to an earlier one.
        /// </summary>
        private UndoStack<string> Index2Stack = new UndoStack<string>();

        public AddBase(LadderDiagramCtrl par)
            : base(par)
        {
            // Only the fourth entry of the neighbour array is enabled.
            this.NeighBourEnabled = 
				new bool[] { false, false, false, true };
            // The second operand looks up physical names in the symbol table and I/O ports through
            // the parent diagram, just as the other arguments do.
            this.arg2.FindPhysicalName += new PlcArg.FindPhysicalNameDelegate(this.ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName);
            this.arg2.evIoport += new PlcArg.IoportDelegate(this.ParentDiagram.GetIoPorts);
        }

        /// <summary>
        /// Expects the instance built by the leaf class's own CloneImpl; base state is copied
        /// first, then the clone gets its own arg2 from arg2.Clone instead of the one its
        /// constructor made.
        /// </summary>
        protected override object CloneImpl(object clone)
        {
            if (clone == null)
                throw new ApplicationException("clone == null");
            base.CloneImpl(clone);
            ((AddBase)clone).arg2 =
                this.arg2.Clone(ParentDiagram.GetIoPorts);
            return clone;
        }

        public override void OnDoubleClick()
        {
            // When the form has mouse events turned off, a double click does nothing, not even
            // focusing the element.
            if (!((PlcForm)this.ParentDiagram.PlcProgram.ParentForm).MouseEventsEnable)
                return;
            this.ParentDiagram.YellowFocused = this;
            // The dialog starts with the current symbolic and physical names of all three
            // arguments and the remark, so pressing OK without changes writes the same values
            // back.
            ElementPopUp epu = new ElementPopUp(this.ParentDiagram, this);
            epu.Closing += epu_Closing;
            epu.Closed += epu_Closed;
            epu.NameBox.Text = this.fName.SymbolicName;
            epu.IndexBox.Enabled = true;
            epu.IndexBox.Text = this.arg1.SymbolicName;
            epu.Index2Box.Enabled = true;
            epu.Index2Box.Text = this.arg2.SymbolicName;
            epu.RemarkBox.Enabled = true;
            if (Comment != null)
            {
                epu.RemarkBox.Text = Comment;
            }
            epu.PhNameLab.Text = this.fName.PhysicalName;
            epu.PhIndexLab.Text = this.arg1.PhysicalName;
            epu.PhIndex2Lab.Text = this.arg2.PhysicalName;
            // Labels come from ArgumentNames with a colon appended; the empty catch lets a list
            // with fewer than three names fail quietly, leaving the labels already set and the
            // rest unchanged.
            try
            {
                epu.NameLabel.Text = this.ArgumentNames[0] + ":";
                epu.IndexLabel.Text = this.ArgumentNames[1] + ":";
                epu.Index2Label.Text = this.ArgumentNames[2] + ":";
            }
            catch { }
            try
            {
                epu.NameLabel.Text = this.ArgumentNames[0] + ":";
                epu.IndexLabel.Text = this.ArgumentNames[1] + ":";
                epu.Index2Label.Text = this.ArgumentNames[2] + ":";
            }
            catch { }
            ((PlcForm)this.ParentDiagram.PlcProgram.ParentForm).EditDisabled = true;
            // Modal call; epu_Closed clears EditDisabled once the dialog has gone.
            epu.ShowDialog();
        }
        void epu_Closed(object sender, EventArgs e)
        {
            ((PlcForm)this.ParentDiagram.PlcProgram.ParentForm).EditDisabled = false;
        }
        void epu_Closing(object sender, CancelEventArgs e)
        {
            // Cancel leaves the element untouched; only OK applies name, first index, second
            // index, remark and tail, in that order.
            if (((ElementPopUp)sender).DialogResult == DialogResult.OK)
            {
                try
                {
                    ((ElementPopUp)sender).TopMost = false;
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetElemName(this, ((ElementPopUp)sender).NameBox.Text);
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetIndex(this, ((ElementPopUp)sender).IndexBox.Text);
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetIndex2(this, ((ElementPopUp)sender).Index2Box.Text);
                    string remark = ((ElementPopUp)sender).RemarkBox.Text;
                    // An empty remark falls back to the symbol table comment for the part of the
                    // name before the first comma, for example "X10" from "X10,A".
                    if (remark == "")
                    {
                        remark = ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment(((ElementPopUp)sender).NameBox.Text.Split(',')[0]);
                    }
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetRemark(remark);
                    ((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetTail(((ElementPopUp)sender).Tail);
                    Update();
                }
                catch (ApplicationException eae)
                {
                    // Only an "ABORT2" failure cancels the close and puts the dialog back on top
                    // for correction; any other ApplicationException message is swallowed and the
                    // dialog closes without the later steps of the try block.
                    if (eae.Message == "ABORT2")
                    {
                        ((ElementPopUp)sender).TopMost = true;
                        e.Cancel = true;
                    }
                }
            }
        }
        /// <summary>
        /// arg2 is written after all base data; Open must read it back in the same position.
        /// </summary>
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            this.arg2.Save(bw);
        }

        public override void Open(BinaryReader br)
        {
            base.Open(br);
            // FileVersion is passed so arg2 can read the format the file was written in.
            this.arg2.Open(br, this.FileVersion);
        }

        public override void DrawIndex(Graphics g, Point current)
        {
            Point point = this.PaintLocation(current);
            // Draws the arg2 symbolic name in LittleFont at offset StringPoint[4] from the paint
            // location, before the base draws its own index text.
            g.DrawString(this.arg2.SymbolicName, this.ldc.LittleFont,
                this.TextBrush,
                (float)(point.X + this.ldc.StringPoint[4].X),
                (float)(point.Y + this.ldc.StringPoint[4].Y)
                );
            base.DrawIndex(g, current);
        }

        public override bool IsThisElemIndex2Ok(string s)
        {
            return this.arg2.IsNewAddressOk(s);
        }

        public override PlcArg IndexArg2nd
        {
            get
            {
                return this.arg2;
            }
        }

        public override string ElemIndex2nd
        {
            set
            {
                // SetAddress takes the value by ref, so the pushed string is the form it has after
                // SetAddress.
                if (this.arg2.SetAddress(ref value))
                {
                    this.Index2Stack.Push(value);
                }
                else
                {
                    // The error text carries the element's row (myIndex.Y) and column (myIndex.X);
                    // the "ABORT" exception then stops the caller from going on with the rejected
                    // address.
                    VELRETORMessageBox.Show((PlcForm)this.ParentDiagram.PlcProgram.ParentForm,
                        "(01) " + PLC_Language.Err01 + this.myIndex.Y.ToString() + PLC_Language.ErrCol + this.myIndex.X.ToString());
                    throw new ApplicationException("ABORT");
                }
            }
            get
            {
                return this.arg2.SymbolicName;
            }
        }

        public override void UndoElemIndex2nd()
        {
            // The rolled-back address passes through the setter, so it is validated and pushed
            // again like any other assignment.
            this.ElemIndex2nd = this.Index2Stack.Rollback();
        }
    }

    /// <summary>
    /// アンアンサーB接点
    /// </summary>
    public sealed class Alr : MessageBase
    {
        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            clone = new Alr(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                List<PlcCommand> cl = new List<PlcCommand>();
                // One AlrCmd carries the tail value, fName, SV, SV2, SV3 and the line number.
                cl.Add(new AlrCmd(
                    this.Tail.Value,
                    fName,
                    SV,
                    SV2, //DO代
                    SV3, //M代
                    LineNumber  //行数
                    ));
                return cl;
            }
        }

        public Alr(LadderDiagramCtrl par)
            : base(par)
        {
            // Replaces the inherited labels with four names used by the edit dialog.
            ArgumentNames.Clear();
            ArgumentNames.Add("Message Number");
            ArgumentNames.Add("Channel Index");
            ArgumentNames.Add("Arbitrary Index");
            ArgumentNames.Add("Optional Variable");

            // Only the second and fourth neighbour entries are enabled.
            NeighBourEnabled = new bool[] { false, true, false, true };
        }
    }
}
