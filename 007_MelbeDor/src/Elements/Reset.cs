/*
 * Defines the reset coil, a FlipFlop compiled into one ResetCmd. It matches Set in every part
 * except the command it produces.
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
    public sealed class Reset : FlipFlop
    {
        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type creates its own instance and rejects one passed in.
            clone = new Reset(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public Reset(LadderDiagramCtrl par)
            : base(par)
        {
            // The address may also be a bit taken from a register, and the Direct modifier is
            // accepted, in addition to any types the base enables.
            fName.TypeEnable.BitFromRegister = true;
            fName.ModifierEnable.Direct = true;
            // Only the last neighbour slot is enabled.
            NeighBourEnabled = new[] { false, false, false, true };
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand> { new ResetCmd(Tail.Value, fName, LineNumber) };
            }
        }
    }
}
