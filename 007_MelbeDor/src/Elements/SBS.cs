/*
 * Defines a JmpAndSbsBase cell holding a subroutine number. It has a differentiated form, so its
 * single SBSCmd also carries RightHandDifu.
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
    public sealed class SBS : JmpAndSbsBase
    {
        public SBS(LadderDiagramCtrl par)
            : base(par)
        {
            // With this set, CommandList forwards RightHandDifu as the last SBSCmd argument.
            fHasDifferentiatedForm = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Subroutine number");

            NeighBourEnabled = new[] { false, false, false, true };
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type makes the instance itself and rejects one passed in.
            clone = new SBS(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // The subroutine number travels in fName.
                return new List<PlcCommand> { new SBSCmd(Tail.Value, fName, LineNumber, RightHandDifu) };
            }
        }
    }
}
