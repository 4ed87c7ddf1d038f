/*
 * An element producing one NewAndCmd from a result address and two operands. Constants are refused
 * for the first operand but allowed for the second, and both accept register and
 * register-plus-offset forms. CommandList returns a freshly built list on every read.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	class NewAnd : InsertDrainF1A3
		{

		public override List<PlcCommand> CommandList
			{
			get
				{
				return new List<PlcCommand> (new PlcCommand[] { new NewAndCmd (Tail.Value, fName, SV, SV2, LineNumber) });
				}
			}

		public NewAnd (LadderDiagramCtrl par)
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
			// Only null is accepted. A new NewAnd is created and then handed to base.CloneImpl to
			// copy state.
			if (clone != null)
				{
				throw new ApplicationException ("clone != null");
				}
			clone = new NewAnd (this.ParentDiagram);
			return base.CloneImpl (clone);
			}
		}
	}
