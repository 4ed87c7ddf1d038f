/*
 * Defines a three-argument InsertDrainF1A3 element labelled result address, start of data and
 * number of data, which compiles to one MaxWCmd from the tail value, fName, SV, SV2 and the line
 * number. The result must be a register, while both inputs accept a register or a constant.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
	/// <summary>
	/// MaxW の説明です。
	/// </summary>
	public sealed class MaxW : InsertDrainF1A3
    {
        public MaxW(LadderDiagramCtrl par)
			: base(par)
		{
            // PLM Pascal用
            fName.TypeEnable.Register = true;
            // Both the start and the count may be given as registers or as literals.
            SV.TypeEnable.Register = true;
            SV2.TypeEnable.Register = true;
            SV.TypeEnable.Constant = true;
            SV2.TypeEnable.Constant = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Start of Data");
            ArgumentNames.Add("Number of Data");
		}

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new MaxW and lets the base copy the arguments.
            clone = new MaxW(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();
                // One MaxWCmd per element, with arguments in label order.
                cl.Add(new MelbeDor.Commands.MaxWCmd(this.Tail.Value, this.fName, this.SV, this.SV2, LineNumber));
                return cl;
            }
        }
    }
}
