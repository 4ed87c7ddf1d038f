/*
 * Defines a ShiftBase cell with a result address and one operand, compiled into one ShRLNCCmd. It
 * matches ShRRNC apart from the command it builds.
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
    public sealed class ShRLNC : ShiftBase
    {
        public ShRLNC(LadderDiagramCtrl par)
            : base(par)
        {
            // The base labels are replaced with these two, in argument order.
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type makes its own copy and refuses a supplied instance.
            clone = new ShRLNC(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // arg1 carries the operand, and no differentiation flag is passed.
                return new List<PlcCommand> { new ShRLNCCmd(Tail.Value, fName, arg1, LineNumber) };
            }
        }
    }
}
