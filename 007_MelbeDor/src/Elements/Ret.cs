/*
 * Defines a JmpBase cell compiled into one RETCmd from the Tail flag, the address field and the
 * line number. Its only argument is labelled Not used.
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
    public sealed class RET : JmpBase
    {
        public RET(LadderDiagramCtrl par)
            : base(par)
        {
            ArgumentNames.Clear();
            // The label reads Not used, yet fName is still passed to RETCmd.
            ArgumentNames.Add("Not used");

            // Only the last of the four neighbour slots is enabled.
            NeighBourEnabled = new[] { false, false, false, true };
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type builds the copy itself and refuses any instance handed in.
            clone = new RET(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand> { new RETCmd(Tail.Value, fName, LineNumber) };
            }
        }
    }
}
