/*
 * Defines the set coil, a FlipFlop compiled into one SetCmd. It matches Reset in every part except
 * the command type.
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
    public sealed class Set : FlipFlop
    {
        public Set(LadderDiagramCtrl par)
            : base(par)
        {
            // The address may also be a bit taken from a register, and the Direct modifier is
            // accepted.
            fName.TypeEnable.BitFromRegister = true;
            fName.ModifierEnable.Direct = true;
            // Only the last neighbour slot is enabled.
            NeighBourEnabled = new[] { false, false, false, true };
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                throw new ApplicationException("clone != null");
            }

            // This sealed type creates its own instance and rejects any passed in.
            clone = new Set(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand> { new SetCmd(Tail.Value, fName, LineNumber) };
            }
        }
    }
}
