/*
 * Gives ladder elements a PLC address argument and handles everything tied to it: reading the live
 * bit or word to colour the text, checking and editing the name, drawing the symbol and physical
 * name inside the cell, and storing the argument in files. The constructor wires the argument to
 * the program's symbol table and I/O port lookup, so the diagram's program and symbolic view must
 * already exist. Names change through ElemName, which keeps an undo history, or through a
 * non-modal popup opened by double-click. The parent form applies the popup's OK result. Left and
 * right tint is handled here, and ActiveElements extends it to up and down.
 */
using System.Drawing;
using System.IO;

using TelmeDor;
using AlnoTo;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using MelbeDor.Undo;

namespace MelbeDor.Elements {
	/// <summary>
	/// common methods to element with name (coils,functions,lines etc)
	/// </summary>
	public abstract class LadderElementNamed:LadderElement {
		/// <summary>
		/// Labels for the element's arguments. The first becomes the name label in the edit popup;
		/// if the list is empty, that label is left as it is.
		/// </summary>
		public System.Collections.Generic.List<string> ArgumentNames=new System.Collections.Generic.List<string>();
		public PlcArg fName = new PlcArg();
		/// <summary>
		/// History of accepted names, seeded with the loaded argument on Open.
		/// </summary>
		UndoStack<string> ElemNameStack = new UndoStack<string>();
		/// <summary>
		/// Tests if a contact is active
		/// </summary>
		protected bool DirectActive {
			// Asks the runtime for the output of this element's command on the diagram's channel.
			// An invalid command number or any exception from the call counts as inactive.
			get {
				int cmdline = 0;
				if(!CommandNumberOK()) return false;
				try {
					cmdline = AlnoTo.Direct.PLC.PLCStates.GetCmdOut(System.Convert.ToInt32(ParentDiagram.Channel), CommandNumber);
				} catch { return false; }
				return cmdline != 0;
			}
		}
		public virtual bool Active {
			get {
				// A negative address is inactive. Register tests the whole word; FromRegister
				// reads a bit index from memory at fName.Mask; every other kind uses fName.Mask as
				// the bit mask itself. Example: if memory at fName.Mask holds 3, the mask is 8 and
				// bit 3 of the word decides.
				int bca = fName.BinaryCodedAddressPlusOffset;
				if(bca < 0) return false;
				if(fName.IsType(MelbeDor.PlcInterpreter.PlcArg.PlcArgTypeEnum.Register)) return AlnoTo.PLC.PLCStates.PlcMemory[bca]!=0;
				else if(fName.IsType(MelbeDor.PlcInterpreter.PlcArg.PlcArgTypeEnum.FromRegister)) {
					int mask = (1 << AlnoTo.PLC.PLCStates.PlcMemory[fName.Mask]);
					return (AlnoTo.PLC.PLCStates.PlcMemory[bca] & mask) != 0;
				} else return ((AlnoTo.PLC.PLCStates.PlcMemory[bca] & fName.Mask) != 0);
			}
		}
		/// <summary>
		/// <see cref="LadderElement.TextBrush"/> black if jump-label, else red if active
		/// </summary>
		public override SolidBrush TextBrush {
			get {
				// Jump labels stay black whatever the memory holds.
				if(fName.TypeEnable.JumpNumber) return BlackBrush;
				return Active?RedBrush:BlackBrush;
			}
		}
		SolidBrush fPreviousBrush;
		public override SolidBrush PreviousTextBrush {
			get { return fPreviousBrush; }
			set { fPreviousBrush = value; }
		}

		protected override object CloneImpl(object clone) {
			if(clone == null) throw new System.ApplicationException("clone == null");
			base.CloneImpl(clone);
			((LadderElementNamed)clone).fName = fName.Clone(ParentDiagram.GetIoPorts);
			return clone;
		}
		public override bool Compare(LadderElement le) {
			// Equal elements also need equal arguments, as the == operator on PlcArg defines it.
			return base.Compare(le) && fName == ((LadderElementNamed)le).NakedName;
		}
		protected override void FindRef() {
			ParentDiagram.FindRef(fName.Arg);
			base.FindRef();
		}

		public string GotoName { get { return fName.PhysicalName; } }
		public override bool IsThisElemNameGood(string s) {
			return fName.IsNewAddressOk(s);
		}

		public override PlcArg.BubbleTextStruct[] BubbleText {
			get {
				return fName.BubbleText;
			}
		}
		public override PlcArg NameArg {
			get {
				return fName;
			}
		}
		/// <summary>
		/// Gets/sets the complex, symbolic or offsetted name of an element	
		/// </summary>
		public override string ElemName {
			get {
				return fName.SymbolicName;
			}
			set {
				// SetAddress may rewrite value through ref, and the rewritten text is what gets
				// pushed. END elements accept any text. When SetAddress fails, text that the
				// symbol table maps to something else is rejected. Text it returns unchanged leads
				// to an offer to create a new symbol, and declining rejects it. The create branch
				// returns without pushing to the history.
				if(fName.SetAddress(ref value) || this is END) {
					ElemNameStack.Push(value);
					return;
				} else {
					if(value != ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName(value))
						ErrorSetElemName();
					else {
						VELRETORPopUpForm puf = new VELRETORPopUpForm((PlcForm)ParentDiagram.PlcProgram.ParentForm);
						puf.Font = ((PlcForm)ParentDiagram.PlcProgram.ParentForm).Font;
						puf.TextValue = value;
						puf.Caption = PLC_Language.create_symbool;
						puf.TextTitle = PLC_Language.new_symbol + "?";
						puf.TopMost = true;
						if(puf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
							((PlcForm)ParentDiagram.PlcProgram.ParentForm).AddSymbolicNameBut_SubCommand(value, true); //create symbolic name-addr in symboltable
						else ErrorSetElemName();
					}
				}
			}
		}
		/// <summary>
		/// Shows error 34 with row and column and repaints, then throws
		/// ApplicationException("ABORT") so the assignment does not complete.
		/// </summary>
		void ErrorSetElemName() {
			VELRETORMessageBox.Show((PlcForm)ParentDiagram.PlcProgram.ParentForm, "(34) " + PLC_Language.Err34 + myIndex.Y.ToString() + PLC_Language.ErrCol + myIndex.X.ToString());
			Invalidate();
			throw new System.ApplicationException("ABORT");
		}
		public PlcArg NakedName {
			get { return fName; }
			set { fName = value; }
		}

		public override void UndoElemName() {
			// Goes back through the setter, so the rolled-back name is checked again.
			ElemName = ElemNameStack.Rollback();
			Update();
		}
		/// <summary>
		/// Draws the name of the element in the proper place withouth overlapping
		/// </summary>
		/// <param name="g"><see cref="Graphics"/></param>
		/// <param name="current">Location of the element to be drawn</param>
		protected override void DrawName(Graphics g, Point current) {
			Point P = PaintLocation(current);
			SolidBrush tb = TextBrush;
			string symbol="";
			string pre="";
			// A colon split takes priority over a comma split. "A:B:C" gives symbol "A" and second
			// line ":B:C", "IN1,5" gives "IN1" and ",5", and text with neither is all symbol.
			string[] split = fName.SymbolicName.Split(new char[] { ':' });
			if(split.Length > 1) {
				symbol = split[0];
				for(int i = 1; i < split.Length; i++) pre+=":"+split[i];
			} else {
				split=fName.SymbolicName.Split(new char[] { ',' });
				if(split.Length > 1) {
					symbol = split[0];
					for(int i = 1; i < split.Length; i++) pre += "," + split[i];
				} else {
					symbol = fName.SymbolicName;
				}
			}
			if(symbol != "") {
				// Each part drops its last character until it fits the width between its
				// StringPoint and the cell edge.
				for(; g.MeasureString(symbol, ldc.LittleFont).Width > ldc.bmpSize - ldc.StringPoint[0].X; symbol = symbol.Substring(0, symbol.Length - 1));
				g.DrawString(symbol, ldc.LittleFont, tb, P.X + ldc.StringPoint[0].X, P.Y + ldc.StringPoint[0].Y);
			}
			if(pre != "") {
				for(; g.MeasureString(pre, ldc.LittleFont).Width > ldc.bmpSize - ldc.StringPoint[1].X; pre = pre.Substring(0, pre.Length - 1));
				g.DrawString(pre, ldc.LittleFont, tb, P.X + ldc.StringPoint[1].X, P.Y + ldc.StringPoint[1].Y);
			}
			// Remembers the brush just used, which PreviousTextBrush exposes.
			PreviousTextBrush = tb;
			//close operation...
			base.DrawName(g, current);
		}
		public override void SetIsSelected(bool value) {
			base.SetIsSelected(value);
		}
		/// <summary>
		/// Sets the selection flag, possibly drawing
		/// </summary>
		/// <param name="value">The value to be set</param>
		/// <param name="shouldUpdate">If true inserts the value specified by <paramref name="value"/></param>
		public override void SetIsSelected(bool value, bool shouldUpdate) {
			// When the element is selected, its argument comment is written to the form's status
			// bar. Any failure there is ignored, so the selection still goes through.
			base.SetIsSelected(value, shouldUpdate);
			if(ParentDiagram.PlcProgram != null) {
				try {
					PlcForm PlcForm = (PlcForm)ParentDiagram.PlcProgram.ParentForm;
					if(value && PlcForm != null) PlcForm.WriteToStatus(PLC_Language.State_Selected + ": " + fName.ArgComment);
				} catch { }
			}
		}
		/// <summary>
		/// Draws the symbol and its comment related to the element
		/// </summary>
		/// <param name="g">The main graphics</param>
		/// <param name="current">The element's position on ladder</param>
		protected override void DrawSymbolComment(Graphics g, Point current) {
			Point P = PaintLocation(current);
			// Shows at most the first 10 characters, at StringPoint[5].
			string tmp = fName.PhysicalNamePlusOffset;
			if(tmp != null) {
				string par = tmp;
				if(tmp.Length > 10) par = tmp.Substring(0, 10);//Cut printed string
				g.DrawString(par, ldc.LittleFont, CommentBrush, P.X + ldc.StringPoint[5].X, P.Y + ldc.StringPoint[5].Y);
			}
			//close operation...
			base.DrawSymbolComment(g, current);
		}

		/// <summary>
		/// The argument follows the base fields, matching the read order in Open, which also needs
		/// FileVersion.
		/// </summary>
		public override void Save(BinaryWriter bw) {
			base.Save(bw);
			fName.Save(bw);
		}
		public override void Open(BinaryReader br) {
			base.Open(br);
			fName.Open(br, FileVersion);
			ElemNameStack.Push(fName.Arg);
		}

		/// <summary>
		/// Only left and right are valid here; ActiveElements extends this to up and down. A side
		/// already tinted (above 0) is left alone, and the result is always false.
		/// </summary>
		public override bool Tint(int tintColor, Direction dir) {
			if(dir == Direction.Left) {
				if(fLeftTintColor > 0) return false;
				fLeftTintColor = tintColor;
			} else if(dir == Direction.Right) {
				if(fRightTintColor > 0) return false;
				fRightTintColor = tintColor;
			} else throw new System.ApplicationException("Invalid direction in Tint(...) (" + myIndex.Y.ToString() + ")");
			Update();//repaint;
			return false;
		}
		/// <summary>
		/// Tints the right side and passes the tint to the right neighbour's left. Returns false
		/// when the right side was already tinted, true otherwise.
		/// </summary>
		public override bool TintRest(int col) {
			if(fRightTintColor != 0) return false;
			fRightTintColor = col;
			LadderElement R = GetNeighbour(Direction.Right);
			if(R != null) R.Tint(col, Direction.Left);
			Update();//repaint;
			return true;
		}
		/// <summary>
		/// Null here; concrete elements return their commands.
		/// </summary>
		public virtual System.Collections.Generic.List<PlcCommand> CommandList { get { return null; } }
		/// <summary>
		/// Called at compilation
		/// </summary>
		/// <param name="pf">The <see cref="PlcForm"/> form</param>
		public virtual void CheckMsg(PlcForm pf) { }
		/// <summary>
		/// Subscribes the argument to symbol lookups and I/O ports by dereferencing
		/// ParentDiagram.PlcProgram.SymbolicView, so these must exist when an element is built.
		/// </summary>
		public LadderElementNamed(LadderDiagramCtrl par) : base(par) { 
			fName.FindPhysicalName += new PlcArg.FindPhysicalNameDelegate(ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindPhysicalName);
			fName.FindSymbolComment += new PlcArg.FindPhysicalNameDelegate(ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment);
			fName.evIoport += new PlcArg.IoportDelegate(ParentDiagram.GetIoPorts);
		}
						
		/// <summary>
		/// Ignored inside a LadderComp form or while mouse events are disabled. The diagram is
		/// marked modified before editing, even if the popup is later cancelled. Editing stays
		/// disabled until the popup closes.
		/// </summary>
		public override void OnDoubleClick() {
			if(ParentDiagram.PlcProgram.ParentForm is LadderComp) return;
			if(!((PlcForm)ParentDiagram.PlcProgram.ParentForm).MouseEventsEnable) return;
			ParentDiagram.YellowFocused = this;
			ElementPopUp epu = new ElementPopUp(ParentDiagram, this);
			epu.NameBox.Text = fName.SymbolicName;
			epu.RemarkBox.Enabled = true;
			if(Comment != null)
				epu.RemarkBox.Text = Comment;
			epu.PhNameLab.Text = fName.PhysicalName;
			try {
				epu.NameLabel.Text = ArgumentNames[0] + ':';
			} catch {}
			epu.Closed += new System.EventHandler(epu_Closed);
			epu.Closing += new System.ComponentModel.CancelEventHandler(epu_Closing);
			ParentDiagram.Modified = true;
			epu.Show();
			((PlcForm)ParentDiagram.PlcProgram.ParentForm).EditDisabled = true;
			base.OnDoubleClick();
		}
		/// <summary>
		/// Runs only for OK, and hands the name to the form. An "ABORT2" ApplicationException keeps
		/// the popup open; any other ApplicationException is swallowed and the popup closes. An
		/// empty remark is replaced by the symbol table comment for the part of the name before the
		/// first comma.
		/// </summary>
		private void epu_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if(((ElementPopUp)sender).DialogResult == System.Windows.Forms.DialogResult.OK) {
				try {
					((ElementPopUp)sender).TopMost = false;
					((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetElemName(this, ((ElementPopUp)sender).NameBox.Text);
					if(Comment != null) {
						string tmp = ((ElementPopUp)sender).RemarkBox.Text;
						if(tmp=="")
							tmp=ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment(((ElementPopUp)sender).NameBox.Text.Split(new char[] { ',' })[0]);
						((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetRemark(tmp);
					}
					((PlcForm)ParentDiagram.PlcProgram.ParentForm).SetTail(((ElementPopUp)sender).Tail);
					Update();
				} catch(System.ApplicationException Ex) {
					if(Ex.Message=="ABORT2") {
						((ElementPopUp)sender).TopMost = true;
						e.Cancel = true;
					}
				}
			}
		}

		private void epu_Closed(object sender, System.EventArgs e) {
			((PlcForm)ParentDiagram.PlcProgram.ParentForm).EditDisabled = false;
		}
		/// <summary>
		/// Looks up the comment for the part of the name before the first comma; for example,
		/// "IN1,5" uses "IN1".
		/// </summary>
		public void ResetRemark() {
			Comment = ParentDiagram.PlcProgram.SymbolicView.PlcSymbTable.FindSymbolComment(ElemName.Split(new char[] { ',' })[0]);
			Invalidate();
		}
	}
}
