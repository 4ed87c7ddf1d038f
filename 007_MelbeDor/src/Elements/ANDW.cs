/*
 * Defines a ladder element that takes a result address and two operands, each of which may also be
 * given as a register plus offset, and turns it into a single ANDWCmd when the diagram is
 * compiled. Cloning creates a fresh ANDW and leaves the copying of state to the base classes.
 */
using System;
using System.Collections.Generic;

using MelbeDor.Commands;

namespace MelbeDor.Elements
{
	/// <summary>
	/// AND Word の説明です。
	/// </summary>
	public sealed class ANDW : IntegerAddBase
	{
		public ANDW(LadderDiagramCtrl par)
			: base(par)
		{
			this.fName.TypeEnable.RegisterAndOffset = true;
			this.arg1.TypeEnable.RegisterAndOffset = true;
			this.arg2.TypeEnable.RegisterAndOffset = true;
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
			ArgumentNames.Add("1st operand");
			ArgumentNames.Add("2nd operand");
            // Marks the element as having a differentiated form; RightHandDifu goes to the command
            // together with the three arguments.
            this.fHasDifferentiatedForm = true;
		}

        protected override object CloneImpl(object clone)
        {
            // Only this leaf class may create the instance, so a caller passing an object in is
            // rejected; AddBase then requires the non-null clone it receives here.
            if (clone != null)
                throw new ApplicationException("clone != null");
            clone = new ANDW(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                List<PlcCommand> cl = new List<PlcCommand>();
                // Argument order matters for the command: tail value, result, first operand,
                // second operand, line number, RightHandDifu.
                cl.Add(new ANDWCmd(this.Tail.Value, this.fName, this.arg1, this.arg2, this.LineNumber, this.RightHandDifu));
                return cl;
            }
        }
    }
}
