/*
 * Defines a ladder cell that takes a result address and one operand and turns into a single
 * FPDegCmd when the program is built; construction, cloning and command creation are its only
 * parts.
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
    public sealed class FPDeg : InsertDrainF1A2
    {
        public FPDeg(LadderDiagramCtrl par)
            : base(par)
        {
            // The labels set by the base are replaced, so the editor shows exactly these two in
            // argument order.
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
            {
                // This sealed type is the final one and must create the instance itself, so an
                // instance passed in by a caller is refused.
                throw new ApplicationException("clone != null");
            }

            clone = new FPDeg(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // Each read builds a new list holding one command.
                return new List<PlcCommand> { new FPDegCmd(Tail.Value, fName, SV, LineNumber) };
            }
        }
    }
}
