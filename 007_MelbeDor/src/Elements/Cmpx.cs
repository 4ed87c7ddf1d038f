/*
 * Defines an AddBase element with two operands that may each be a register or a constant and a
 * register-only fName, compiled to one CmpxCmd that also carries RightHandDifu. Only two argument
 * labels are defined, which the shared AddBase edit dialog has to cope with.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
	/// <summary>
	/// Cmpx の説明です。
	/// </summary>
	public sealed class Cmpx : AddBase
	{
		public Cmpx(LadderDiagramCtrl par)
			: base(par)
		{
            this.arg1.TypeEnable.Register = true;
            this.arg2.TypeEnable.Register = true;
            this.arg1.TypeEnable.Constant = true;
            this.arg2.TypeEnable.Constant = true;
            this.fName.TypeEnable.Register = true;

            // With two names, AddBase's dialog sets the name and index labels, and its catch
            // absorbs the out-of-range third lookup, leaving the second index label unchanged.
            ArgumentNames.Clear();
			ArgumentNames.Add("1st operand");
			ArgumentNames.Add("2nd operand");
            // Marks the element as having a differentiated form, and RightHandDifu is passed to
            // CmpxCmd.
            this.fHasDifferentiatedForm = true;
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new Cmpx, and AddBase copies arg2 into it.
            clone = new Cmpx(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();
                cl.Add(new MelbeDor.Commands.CmpxCmd(this.Tail.Value, this.fName, this.arg1, this.arg2, LineNumber, RightHandDifu));
                return cl;
            }
        }
    }
}
