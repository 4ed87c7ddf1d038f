/*
 * Defines a three-argument InsertDrainF1A3 element labelled starting address, ending address and
 * shift value, which compiles to one AshrCmd from the tail value, fName, SV, SV2 and line number.
 * Its argument rules are those of Ashl: registers for both addresses, and a constant allowed only
 * for the shift value.
 */
using System;
using MelbeDor.Commands;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
    class Ashr : InsertDrainF1A3
    {
        public override List<PlcCommand> CommandList
        {
            get
            {
                List<PlcCommand> cl = new List<PlcCommand>();
                cl.Add(new AshrCmd(this.Tail.Value, fName, SV, SV2, LineNumber));
                return cl;
            }
        }

        public Ashr(LadderDiagramCtrl par)
            : base(par)
        {
            // The two addresses accept plain or offset registers but no constants.
            fName.TypeEnable.Constant = false;
            fName.TypeEnable.Register = true;
            fName.TypeEnable.RegisterAndOffset = true;
            SV.TypeEnable.Constant = false;
            SV.TypeEnable.Register = true;
            SV.TypeEnable.RegisterAndOffset = true;
            // The shift value may be a literal as well as a register.
            SV2.TypeEnable.Constant = true;
            SV2.TypeEnable.Register = true;
            SV2.TypeEnable.RegisterAndOffset = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Starting Address");
            ArgumentNames.Add("Ending Address");
            ArgumentNames.Add("Shift Value");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null)
                throw new ApplicationException("clone != null");
            // Cloning builds a new Ashr and lets the base copy the arguments.
            clone = new Ashr(ParentDiagram);
            return base.CloneImpl(clone);
        }
    }
}
