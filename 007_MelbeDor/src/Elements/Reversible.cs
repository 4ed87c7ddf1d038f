/*
 * Defines a block with three left feet, II, DI and R, and two arguments, the current value and the
 * set value, compiled into one ReversibleCmd. Unlike its sealed siblings, it can be subclassed, so
 * cloning accepts an instance supplied by a derived class.
 */
namespace MelbeDor.Elements
{
    using AlnoTo;
    using MelbeDor.Commands;
    using MelbeDor.Undo;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using JetBrains.Annotations;

    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "appears in file")]
    [UsedImplicitly]
    public class Reversible : Feet3Arg2
    {
        public Reversible(LadderDiagramCtrl par)
            : base(par)
        {
            LeftFootName.Clear();
            LeftFootName.Add("II");
            LeftFootName.Add("DI");
            LeftFootName.Add("R");

            ArgumentNames.Clear();
            ArgumentNames.Add("Current Value");
            ArgumentNames.Add("Set Value");
        }

        protected override object CloneImpl(object clone)
        {
            // A derived class passes its own instance, and a Reversible is created here only when
            // none is given.
            if (clone == null)
            {
                clone = new Reversible(ParentDiagram);
            }

            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                // Only fName and SV reach the command; the feet are not passed.
                return new List<PlcCommand> { new ReversibleCmd(Tail.Value, fName, SV, LineNumber) };
            }
        }
    }
}
