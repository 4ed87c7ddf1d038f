/*
 * A timer element with three arguments: the timer address, a set value and a time basis. It
 * compiles to a single NewTimerCmd built from the tail flag, those arguments and the line number.
 * The timer address cannot be a constant and accepts a register or a register with offset. The set
 * value and time basis each accept constants, registers or registers with offset.
 */
using System;
using TelmeDor;
using MelbeDor;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	public sealed class NewTimer : AddBase
		{

		public NewTimer (LadderDiagramCtrl par) : base (par)
			{
			fName.TypeEnable.Constant = false;
			fName.TypeEnable.Register = true;
			fName.TypeEnable.RegisterAndOffset = true;

			arg1.TypeEnable.Constant= true;
			arg1.TypeEnable.Register= true;
			arg1.TypeEnable.RegisterAndOffset= true;
			
			arg2.TypeEnable.Constant= true;
			arg2.TypeEnable.Register= true;
			arg2.TypeEnable.RegisterAndOffset= true;
			ArgumentNames.Clear();
			ArgumentNames.Add("Address of Timer");
			ArgumentNames.Add("Set value");
			ArgumentNames.Add("Time Basis");
			}

		protected override object CloneImpl (object clone)
			{
			// Must receive null. A new NewTimer is created here and then filled in by
			// base.CloneImpl.
			if (clone != null)
				{
				throw new ApplicationException ("clone != null");
				}
			clone = new NewTimer (ParentDiagram);
			return base.CloneImpl (clone);
			}

		public override System.Collections.Generic.List<PlcCommand> CommandList
			{
			get
				{
				return new System.Collections.Generic.List<PlcCommand> (new PlcCommand[] { new NewTimerCmd (Tail.Value, fName, arg1, arg2, LineNumber) });
				}
			}
		}
	}
