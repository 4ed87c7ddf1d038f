/*
 * An element with a result address and one operand, compiled to a single NegCmd that carries the
 * tail flag, the operands and the line number. The operand may be a constant, a register or a
 * register with offset.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	class Neg : InsertDrainF1A2
		{

		public override bool Active {
			get {
				// Reports active no matter what PLC memory or the tail state holds.
				return true;
			}
		}

		public override List<PlcCommand> CommandList
			{
			get
				{
				return new List<PlcCommand> (new PlcCommand[] { new NegCmd (Tail.Value, fName, SV, LineNumber) });
				}
			}

		public Neg (LadderDiagramCtrl par)
			: base (par)
			{
			this.fName.TypeEnable.Register = true;
			this.fName.TypeEnable.RegisterAndOffset = true;
			this.SV.TypeEnable.Constant = true;
			this.SV.TypeEnable.Register = true;
			this.SV.TypeEnable.RegisterAndOffset = true;
			ArgumentNames.Clear();
			ArgumentNames.Add("Address of result");
			ArgumentNames.Add("Operand");
			}

		protected override object CloneImpl (object clone)
			{
			// Throws unless called with null. The fresh Neg is populated by base.CloneImpl.
			if (clone != null)
				{
				throw new ApplicationException ("clone != null");
				}
			clone = new Neg (this.ParentDiagram);
			return base.CloneImpl (clone);
			}
		}
	}
