/*
 * Defines the MessageBaseFloat variant of Rem. It has the same four argument labels and neighbour
 * slots but compiles into a RemfCmd.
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
    public sealed class Remf : MessageBaseFloat
    {
        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type creates the copy itself, so a caller-supplied instance is an error.
            clone = new Remf(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // Arguments follow ArgumentNames: fName is the message number, SV the channel
                // index, SV2 the arbitrary index and SV3 the optional variable.
                return new List<PlcCommand> { new RemfCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber) };
            }
        }

        public Remf(LadderDiagramCtrl par)
            : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Message Number");
            ArgumentNames.Add("Channel Index");
            ArgumentNames.Add("Arbitrary Index");
            ArgumentNames.Add("Optional Variable");

            // The second and fourth neighbour slots are enabled, as in Rem.
            NeighBourEnabled = new[] { false, true, false, true };
        }
    }
}
