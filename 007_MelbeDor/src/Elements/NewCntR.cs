/*
 * A counter element with the same feet labels, argument names and operand rules as NewCnt: a
 * register counter address without bit forms or Difu, Difd or Direct modifiers, plus starting,
 * ending and compare values that accept constants, registers or registers with offset. It differs
 * in compiling to a single NewCntRCmd, built from the tail flag, the four arguments and the line
 * number.
 */
using System;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	public sealed class NewCntR : Feet3Arg4
		{
		public NewCntR (LadderDiagramCtrl par)
			: base (par)
			{
			LeftFootName.Clear ();
			LeftFootName.Add ("CK");
			LeftFootName.Add ("U/D");
			LeftFootName.Add ("R");

			ArgumentNames.Clear ();
			ArgumentNames.Add ("Address of Counter");
			ArgumentNames.Add ("Starting value");
			ArgumentNames.Add("Ending value");
			ArgumentNames.Add ("Compare value");
			
			fName.TypeEnable.Bit = false;
			fName.TypeEnable.Register = true;
			fName.TypeEnable.BitAndOffset = false;
			fName.TypeEnable.RegisterAndOffset = true;
			fName.ModifierEnable.Difu = false;
			fName.ModifierEnable.Difd = false;
			fName.ModifierEnable.Direct = false;

			SV.TypeEnable.Constant = true;
			SV.TypeEnable.Register = true;
			SV.TypeEnable.RegisterAndOffset = true;
			SV2.TypeEnable.Constant = true;
			SV2.TypeEnable.Register = true;
			SV2.TypeEnable.RegisterAndOffset = true;
			SV3.TypeEnable.Constant = true;
			SV3.TypeEnable.Register = true;
			SV3.TypeEnable.RegisterAndOffset = true;
			}

		protected override object CloneImpl (object clone)
			{
			// Passing any non-null object throws. The fresh NewCntR is filled in by
			// base.CloneImpl.
			if (clone != null)
				{
				throw new ApplicationException ("clone != null");
				}
			clone = new NewCntR (ParentDiagram);
			return base.CloneImpl (clone);
			}

		public override System.Collections.Generic.List<PlcCommand> CommandList
			{
			get
				{
				return new System.Collections.Generic.List<PlcCommand> (new PlcCommand[] { new NewCntRCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber) });
				}
			}
		}
	}
