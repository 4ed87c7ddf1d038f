/*
 * Defines a two-argument InsertDrainF1A2 element labelled result address and operand, which
 * compiles to one BINCmd from the tail value, fName, SV and the line number. It has the same
 * argument rules as BCD: registers for both, and a constant allowed only for the operand.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
	/// <summary>
	/// BIN の説明です。
	/// </summary>
	public sealed class BIN : InsertDrainF1A2
    {
        public BIN(LadderDiagramCtrl par)
			: base(par)
		{
            // PLM Pascal用
            fName.TypeEnable.Register = true;
            // The operand may be a register or a literal; the result must be a register.
            SV.TypeEnable.Register = true;
            SV.TypeEnable.Constant = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
		}

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new BIN and lets the base copy the arguments.
            clone = new BIN(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();
                // One BINCmd is built per element.
                cl.Add(new MelbeDor.Commands.BINCmd(this.Tail.Value, this.fName, this.SV, LineNumber));
                return cl;
            }
        }
    }
}
