/*
 * A move element with a result address and one operand, compiled to a single MvnCmd. The operand
 * can be a register, a constant or a register with offset, and both arguments allow indirect
 * addressing. A differentiated form is enabled, and RightHandDifu is passed through to the
 * command.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	public sealed class Mvn : InsertDrainF1A2
		{
		public Mvn (LadderDiagramCtrl par)
			: base (par)
			{
			this.SV.TypeEnable.Register = true;
			this.SV.TypeEnable.Constant = true;
			this.SV.TypeEnable.RegisterAndOffset = true;
			this.SV.ModifierEnable.Indirect = true;
			fName.TypeEnable.Register = true;
			fName.TypeEnable.RegisterAndOffset = true;
			fName.ModifierEnable.Indirect = true;
			ArgumentNames.Clear();
			ArgumentNames.Add("Address of result");
			ArgumentNames.Add("Operand");
			fHasDifferentiatedForm = true;
			}

		protected override object CloneImpl(object clone)
			{
			// Only a null argument is accepted. The new Mvn created here is filled in by
			// base.CloneImpl.
			if (clone != null)
				{
				throw new ApplicationException("clone != null");
				}
			clone = new Mvn (this.ParentDiagram);
			return base.CloneImpl (clone);
			}

		public override System.Collections.Generic.List<PlcCommand> CommandList
			{
			get
				{
				return new List<PlcCommand> (new PlcCommand[] { new MvnCmd (Tail.Value, fName, SV, LineNumber, RightHandDifu ) });
				}
			}
		}
	}
