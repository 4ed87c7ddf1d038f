/*
 * A sealed output element that compiles to one MesDblCmd built from its tail value, its name
 * argument and its line number. Cloning creates a fresh instance for the base class to fill, and
 * the constructor narrows which neighbours connect and lets the name take a register.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
    public sealed class MesDbl : Outs
    {
        protected override object CloneImpl(object clone)
        {
            // The caller must pass null, because this sealed type creates the instance itself; the
            // base then copies the shared fields into it.
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new MesDbl(ParentDiagram);
            return base.CloneImpl(clone);
        }

        /// <summary>
        /// Returns the command needed for MelbeDor
        /// </summary>
        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>
					{
						new MesDblCmd(Tail.Value, fName, LineNumber)
					};
            }
        }

        /// <summary>
        /// Constructor for Xols 5
        /// </summary>
        public MesDbl(LadderDiagramCtrl par)
            : base(par)
        {
            // Only the fourth neighbour slot is enabled.
            NeighBourEnabled = new bool[] { false, false, false, true };
            fName.TypeEnable.Register = true;
        }
    }
}
