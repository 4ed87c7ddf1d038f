/*
 * Defines a block with a result address, an Id and two parameters, compiled into one ScpCmd.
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
    public sealed class Scp : InsertDrainF1A4Scp
    {
        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            clone = new Scp(ParentDiagram);
            // This sealed type creates its own copy and refuses a supplied one.
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // Arguments follow ArgumentNames: fName is the result address, SV the Id, and SV2
                // and SV3 the two parameters.
                return new List<PlcCommand> { new ScpCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber) };
            }
        }

        public Scp(LadderDiagramCtrl par)
            : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Id");
            ArgumentNames.Add("Param1");
            ArgumentNames.Add("Param2");

            // The second and fourth neighbour slots are enabled.
            NeighBourEnabled = new[] { false, true, false, true };
        }
    }
}
