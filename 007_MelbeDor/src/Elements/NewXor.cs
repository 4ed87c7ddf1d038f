/*
 * An element producing one NewXorCmd from a result address and two operands. The first operand is
 * restricted to register forms, and the second may also be a constant. CommandList returns a newly
 * built list with the tail flag and line number on every read.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	class NewXor : InsertDrainF1A3
		{

		public override List<PlcCommand> CommandList
			{
			get
				{
				return new List<PlcCommand> (new PlcCommand[] { new NewXorCmd (Tail.Value, fName, SV, SV2, LineNumber) });
				}
			}

		public NewXor (LadderDiagramCtrl par)
			: base (par)
			{
			this.fName.TypeEnable.Register = true;
			this.fName.TypeEnable.RegisterAndOffset = true;
			this.SV.TypeEnable.Constant = false;
			this.SV.TypeEnable.Register = true;
			this.SV.TypeEnable.RegisterAndOffset = true;
			this.SV2.TypeEnable.Constant = true;
			this.SV2.TypeEnable.Register = true;
			this.SV2.TypeEnable.RegisterAndOffset = true;
			ArgumentNames.Clear();
			ArgumentNames.Add("Address of result");
			ArgumentNames.Add("1st operand");
			ArgumentNames.Add("2nd operand");
			}

		protected override object CloneImpl (object clone)
			{
			// Only null is accepted. The new NewXor created here is populated by base.CloneImpl.
			if (clone != null)
				{
				throw new ApplicationException ("clone != null");
				}
			clone = new NewXor (this.ParentDiagram);
			return base.CloneImpl (clone);
			}
		}
	}
