/*
 * Defines a message cell with four arguments and compiles it to one RemCmd built from fName and SV
 * to SV3. The arguments are the message number, channel index, arbitrary index and an optional
 * variable.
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
    public sealed class Rem : MessageBase
    {
        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type makes its own copy and refuses any instance passed in.
            clone = new Rem(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // Arguments follow ArgumentNames: fName is the message number, SV the channel
                // index, SV2 the arbitrary index and SV3 the optional variable.
                return new List<PlcCommand> { new RemCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber) };
            }
        }

        public Rem(LadderDiagramCtrl par)
            : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Message Number");
            ArgumentNames.Add("Channel Index");
            ArgumentNames.Add("Arbitrary Index");
            ArgumentNames.Add("Optional Variable");

            // The second and fourth of the four neighbour slots are enabled.
            NeighBourEnabled = new[] { false, true, false, true };
        }
    }
}
