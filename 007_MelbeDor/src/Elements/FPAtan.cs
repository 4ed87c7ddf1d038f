using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
	/// <summary>
	/// FPATAN の説明です。
	/// </summary>
	public sealed class FPAtan : FloatValue
	{
		/// <summary>
		/// Defines a FloatValue element labelled result address and operand that compiles to one
		/// FPAtanCmd from the tail value, fName, SV and the line number. It sets no argument types
		/// of its own.
		/// </summary>
		public FPAtan(LadderDiagramCtrl par)
			: base(par)
		{
            // Replaces the inherited labels with the two used in the edit dialog.
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
			ArgumentNames.Add("Operand");
		}

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new FPAtan and lets the base copy the arguments.
            clone = new FPAtan(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();
                cl.Add(new MelbeDor.Commands.FPAtanCmd(this.Tail.Value, this.fName, this.SV, LineNumber));
                return cl;
            }
        }
    }
}
