/*
 * Defines a two-operand ladder cell that compiles to one ORWCmd. The result and both operands
 * accept register-plus-offset addresses, and the command also carries the differentiation flag.
 */
namespace MelbeDor.Elements
{
    using AlnoTo;
    using MelbeDor.Commands;
    using MelbeDor.Undo;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using JetBrains.Annotations;

    [UsedImplicitly]
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "appears in file")]
    public sealed class ORW : IntegerAddBase
    {
        public ORW(LadderDiagramCtrl par)
            : base(par)
        {
            // Register-plus-offset addressing is switched on for the result and for each operand,
            // in addition to whatever types the base enables.
            fName.TypeEnable.RegisterAndOffset = true;
            arg1.TypeEnable.RegisterAndOffset = true;
            arg2.TypeEnable.RegisterAndOffset = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("1st operand");
            ArgumentNames.Add("2nd operand");

            // A differentiated form exists, and CommandList forwards RightHandDifu as the last
            // ORWCmd argument.
            fHasDifferentiatedForm = true;
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type creates its own instance from the same diagram and rejects any
            // instance a caller supplies.
            clone = new ORW(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // arg1 and arg2 reach the command in the order of the 1st and 2nd operand labels.
                return new List<PlcCommand> { new ORWCmd(Tail.Value, fName, arg1, arg2, LineNumber, RightHandDifu) };
            }
        }
    }
}
