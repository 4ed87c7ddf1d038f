/*
 * Defines a one-argument element whose two register-only arguments are labelled source and
 * destination pocket struct, and which compiles to one ChangeToolCmd from the tail value, fName,
 * arg1 and the line number. Cloning creates a fresh ChangeTooL and leaves the copying to
 * OneArgBase.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
	/// <summary>
	/// ChangeTool の説明です。
	/// </summary>
	public sealed class ChangeTooL : OneArgBase
	{
        public ChangeTooL(LadderDiagramCtrl par)
			: base(par)
		{
            // Only registers are enabled for either argument, so a constant cannot be entered for
            // source or destination.
            this.fName.TypeEnable.Register = true;
            this.arg1.TypeEnable.Register = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Src. pocket struct");
            ArgumentNames.Add("Dest. pocket struct");
		}

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new ChangeTooL and lets the base copy the arguments.
            clone = new ChangeTooL(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();
				// fName is passed as the source and arg1 as the destination, matching the label
				// order.
				cl.Add(new MelbeDor.Commands.ChangeToolCmd(
                    this.Tail.Value,
                    this.fName,
                    this.arg1,
                    LineNumber
                    ));
                return cl;
            }
        }
    }
}
