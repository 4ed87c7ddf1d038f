/*
 * Defines a ShiftBase element labelled result address and operand that compiles to one ShASLCmd
 * and has a differentiated form. The argument type rules come from ShiftBase.
 */
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
	/// <summary>
	/// ShASL の説明です。
	/// </summary>
	public sealed class ShASL : ShiftBase
	{
		public ShASL(LadderDiagramCtrl par)
			: base(par)
		{
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
			ArgumentNames.Add("Operand");
            // Marks the element as having a differentiated form; RightHandDifu is then passed to
            // the command.
            fHasDifferentiatedForm = true;
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new ShASL and lets the base copy the arguments.
            clone = new ShASL(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<MelbeDor.Commands.PlcCommand> CommandList
        {
            get
            {
                List<MelbeDor.Commands.PlcCommand> cl = new List<MelbeDor.Commands.PlcCommand>();
                cl.Add(new MelbeDor.Commands.ShASLCmd(
                    Tail.Value, fName, arg1, LineNumber, RightHandDifu));
                return cl;
            }
        }

	}
}
