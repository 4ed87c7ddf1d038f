/*
 * A counter element whose three left feet are labelled CK, U/D and R and which takes four
 * arguments: the counter address, a starting value, an ending value and a compare value. The
 * counter address must be a register or a register with offset, with no bit forms and no Difu,
 * Difd or Direct modifiers. The other three arguments each accept constants, registers or
 * registers with offset. Compiling yields a single NewCntCmd.
 */
using System;             
using System.Collections.Generic;
using TelmeDor;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	public sealed class NewCnt : Feet3Arg4
		{

		public NewCnt (LadderDiagramCtrl par)
			: base (par)
			{
			// Labels are listed in order with CK first, replacing whatever the base constructor
			// put in the list.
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
			// Called with null only. The new NewCnt built here is populated by base.CloneImpl.
			if (clone != null)
				{
				throw new ApplicationException ("clone != null");
				}
			clone = new NewCnt (ParentDiagram);
			return base.CloneImpl (clone);
			}

		public override List<PlcCommand> CommandList
			{
			get
				{
				List<PlcCommand> list = new List<PlcCommand> (new PlcCommand[] { new NewCntCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber) });
				return list;
				}
			}
		}
	}
