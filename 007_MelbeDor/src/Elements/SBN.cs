/*
 * Defines a JmpBase cell holding a subroutine number, compiled into one SBNCmd from the Tail flag,
 * the number field and the line number.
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
    public sealed class SBN : JmpBase
    {
        public SBN(LadderDiagramCtrl par)
            : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Subroutine number");

            // Only the last of the four neighbour slots is enabled.
            NeighBourEnabled = new[] { false, false, false, true };
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type builds its own copy, and a caller-supplied instance is an error.
            clone = new SBN(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // Unlike SBS, no differentiation flag is passed.
                return new List<PlcCommand> { new SBNCmd(Tail.Value, fName, LineNumber) };
            }
        }
    }
}
