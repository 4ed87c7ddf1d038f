/*
 * Defines a five-foot, five-argument block with feet EN, BID, DIR, INC and PRE, compiled into a
 * single RotCmd that also carries the differentiation flag. The position fields take registers,
 * while the starting and ending values may also be constants.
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
    public sealed class Rot : Feet5Arg5
    {
        public Rot(LadderDiagramCtrl par)
            : base(par)
        {
            // fName, SV and SV2, the position to go, current position and goal position, each take
            // a register, either plain or with an offset.
            fName.TypeEnable.Register = true;
            fName.TypeEnable.RegisterAndOffset = true;
            SV.TypeEnable.Register = true;
            SV.TypeEnable.RegisterAndOffset = true;
            SV2.TypeEnable.Register = true;
            SV2.TypeEnable.RegisterAndOffset = true;

            // The starting and ending values, SV3 and SV4, may be a constant or a register, but
            // register plus offset is not enabled for them.
            SV3.TypeEnable.Constant = true;
            SV3.TypeEnable.Register = true;
            SV4.TypeEnable.Constant = true;
            SV4.TypeEnable.Register = true;

            LeftFootName.Clear();
            LeftFootName.Add("EN");
            LeftFootName.Add("BID");
            LeftFootName.Add("DIR");
            LeftFootName.Add("INC");
            LeftFootName.Add("PRE");

            ArgumentNames.Clear();
            ArgumentNames.Add("Position to Go");
            ArgumentNames.Add("Current Position");
            ArgumentNames.Add("Goal Position");
            ArgumentNames.Add("Starting Value");
            ArgumentNames.Add("Ending Value");

            // A differentiated form exists, and CommandList forwards RightHandDifu as the final
            // RotCmd argument.
            fHasDifferentiatedForm = true;
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type creates the instance and refuses any passed in.
            clone = new Rot(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // The five argument fields map in order onto fName and SV to SV4, followed by the
                // differentiation flag; the feet are not part of the command.
                return new List<PlcCommand> { new RotCmd(Tail.Value, fName, SV, SV2, SV3, SV4, LineNumber, RightHandDifu) };
            }
        }
    }
}
