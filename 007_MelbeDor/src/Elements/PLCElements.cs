/*
 * Concrete function-block elements that compile to FPLogCmd, MacRCmd and MacWCmd, plus a base for
 * message elements. Each constructor sets which argument kinds its inputs accept and the labels
 * shown in the editor. Each CommandList getter builds a new one-command list from the current
 * arguments, tail value and line number. The message base opens an editor for the PLC message its
 * address refers to.
 */
using System;
using System.Collections.Generic;
using TelmeDor;
using AlnoTo;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;

namespace MelbeDor.Elements {
	public sealed class FPLog:FloatValue {
		public FPLog(LadderDiagramCtrl par) : base(par) {
			// Replaces any labels set by the base constructor.
			ArgumentNames.Clear();
			ArgumentNames.Add("Address of result");
			ArgumentNames.Add("Operand");
		}
		protected override object CloneImpl(object clone) {
			if(clone != null) throw new System.ApplicationException("clone != null");
			clone = new FPLog(ParentDiagram);
			return base.CloneImpl(clone);
		}
		public override List<PlcCommand> CommandList {
			get { return new List<PlcCommand>() { new FPLogCmd(Tail.Value, fName, SV, LineNumber) }; }
		}
	}

	/// <summary>
	/// Reads a macro variable
	/// </summary>
	public sealed class MacR:InsertDrainF1A3 {
		public MacR(LadderDiagramCtrl par) : base(par) {
			SV.TypeEnable.Register = true;
			SV.TypeEnable.Constant = true;
			SV.TypeEnable.RegisterAndOffset = true;
			SV.ModifierEnable.Indirect = true;
			SV2.TypeEnable.Register = true;
			SV2.TypeEnable.Constant = true;
			SV2.TypeEnable.RegisterAndOffset = true;
			SV2.ModifierEnable.Indirect = true;
			fName.TypeEnable.Register = true;
			fName.TypeEnable.RegisterAndOffset = true;
			// The result address is written to, so it refuses constants, while both inputs accept
			// them.
			fName.TypeEnable.Constant = false;
			fName.ModifierEnable.Indirect = true;
			ArgumentNames.Clear();
			ArgumentNames.Add("Address of result");
			ArgumentNames.Add("Number of macro variable");
			ArgumentNames.Add("Channel:");
			// Marks the element as having a differentiated form; RightHandDifu is passed on to the
			// command.
			fHasDifferentiatedForm = true;
		}
		protected override object CloneImpl(object clone) {
			if(clone != null) throw new System.ApplicationException("clone != null");
			clone = new MacR(ParentDiagram);
			return base.CloneImpl(clone);
		}
		public override List<PlcCommand> CommandList { get { return new List<PlcCommand>() { new MacRCmd(Tail.Value, fName, SV, SV2, LineNumber, RightHandDifu) }; } }
	}
	
	/// <summary>
	/// Writes a macro variable
	/// </summary>
	public sealed class MacW:InsertDrainF1A3 {
		public MacW(LadderDiagramCtrl par) : base(par) {
			SV.TypeEnable.Register = true;
			SV.TypeEnable.Constant = false;
			// The written value may be a double constant, but not an integer one.
			SV.TypeEnable.DoubleConstant = true;
			SV.TypeEnable.RegisterAndOffset = true;
			SV.ModifierEnable.Indirect = true;
			SV2.TypeEnable.Register = true;
			SV2.TypeEnable.Constant = true;
			SV2.TypeEnable.RegisterAndOffset = true;
			SV2.ModifierEnable.Indirect = true;
			fName.TypeEnable.Register = true;
			fName.TypeEnable.RegisterAndOffset = true;
			// Unlike in MacR, the first argument accepts a constant.
			fName.TypeEnable.Constant = true;
			fName.ModifierEnable.Indirect = true;
			ArgumentNames.Clear();
			ArgumentNames.Add("Number of macro variable");
			ArgumentNames.Add("Operand");
			ArgumentNames.Add("Channel");
			fHasDifferentiatedForm = true;
		}
		protected override object CloneImpl(object clone) {
			if(clone != null) throw new System.ApplicationException("clone != null");
			clone = new MacW(ParentDiagram);
			return base.CloneImpl(clone);
		}
		public override List<PlcCommand> CommandList { get { return new List<PlcCommand>() { new MacWCmd(Tail.Value, fName, SV, SV2, LineNumber, RightHandDifu) }; } }
	}
	
	/// <summary>
	/// Common base of the message elements; lets the referred PLC message be edited
	/// </summary>
	public abstract class MessageAndMessageFBase:InsertDrainF1A4 {
		public MessageAndMessageFBase(LadderDiagramCtrl par) : base(par) { }
		/// <summary>
		/// Strips one leading '#' from the physical name and parses the rest as the message number;
		/// for example, "#12" opens message 12. A non-numeric or empty name, or any failure in the
		/// editor, shows error 37 with row and column. On OK, the text is stored for all languages.
		/// </summary>
		public override void CheckMsg(PlcForm pf) {
			try {
				string PN = PhysicalName;
				if(PN[0] == '#') PN = PN.Substring(1);
				int MsgNum = Convert.ToInt32(PN);
				RaldeRex.PlcMessageWriter pmv = new RaldeRex.PlcMessageWriter(pf.plcMessageView1, MsgNum);
				pmv.TopMost = true;
				if(pmv.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					pmv.SetAllLanguageText();
			} catch {
				VELRETORMessageBox.Show(ParentDiagram.PlcProgram.ParentForm, "(37) " + PLC_Language.Err37 + myIndex.Y.ToString() + PLC_Language.ErrCol + myIndex.X.ToString()); 
			}
		}
	}
}
