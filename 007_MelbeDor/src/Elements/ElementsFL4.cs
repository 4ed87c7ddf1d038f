/*
 * Floating-point less-or-equal, less-than and not-equal comparison contacts. Each reads its two
 * arguments as doubles to show its live state, and reports inactive when either cannot be read.
 * Each builds a single command of its kind for the interpreter. Argument typing is the same for
 * all three: the first must be a register, plain or with offset, and the second may also be a
 * literal double.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Elements
{
    //---------////
    internal class Flle : CompareRelayBase
    {
        /// <summary>
        /// With 1.5 and 2.0 this is true. With 2.0 and 2.0 it is still true, unlike Fllt.
        /// </summary>
        public override bool Active
        {
            get
            {
                double inc1 = 0, inc2 = 0;
                if (!ActiveArgumentsDouble(out inc1, out inc2)) return false;
                return inc1 <= inc2;
            }
        }

        /// <summary>
        /// The command gets the same two arguments the display compares, plus Tail.Value and the
        /// line number.
        /// </summary>
        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FlleCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }

        public Flle(LadderDiagramCtrl par) : base(par)
        {
            // fName, the value being tested, may not be a literal double; SV, the data it is
            // compared with, may be.
            fName.TypeEnable.Register = true;
            fName.TypeEnable.DoubleConstant = false;
            fName.TypeEnable.RegisterAndOffset = true;

            SV.TypeEnable.Register = true;
            SV.TypeEnable.DoubleConstant = true;
            SV.TypeEnable.RegisterAndOffset = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Address of value");
            ArgumentNames.Add("Data");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new Flle(ParentDiagram);
            return base.CloneImpl(clone);
        }

    }

//---------////
    internal class Fllt : CompareRelayBase
    {
        /// <summary>
        /// Strictly less: 2.0 and 2.0 give false here but true in Flle.
        /// </summary>
        public override bool Active
        {
            get
            {
                double inc1 = 0, inc2 = 0;
                if (!ActiveArgumentsDouble(out inc1, out inc2)) return false;
                return inc1 < inc2;
            }
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FlltCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }

        public Fllt(LadderDiagramCtrl par) : base(par)
        {
            fName.TypeEnable.Register = true;
            fName.TypeEnable.DoubleConstant = false;
            fName.TypeEnable.RegisterAndOffset = true;

            SV.TypeEnable.Register = true;
            SV.TypeEnable.DoubleConstant = true;
            SV.TypeEnable.RegisterAndOffset = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Address of value");
            ArgumentNames.Add("Data");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new Fllt(ParentDiagram);
            return base.CloneImpl(clone);
        }
    }

//---------////
    internal class Flne : CompareRelayBase
    {
        /// <summary>
        /// The doubles are compared exactly, with no tolerance, so 1.0 and 1.0000001 count as
        /// different and make the element active.
        /// </summary>
        public override bool Active
        {
            get
            {
                double inc1 = 0, inc2 = 0;
                if (!ActiveArgumentsDouble(out inc1, out inc2)) return false;
                return inc1 != inc2;
            }
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FlneCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }

        public Flne(LadderDiagramCtrl par) : base(par)
        {
            fName.TypeEnable.Register = true;
            fName.TypeEnable.DoubleConstant = false;
            fName.TypeEnable.RegisterAndOffset = true;

            SV.TypeEnable.Register = true;
            SV.TypeEnable.DoubleConstant = true;
            SV.TypeEnable.RegisterAndOffset = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Address of value");
            ArgumentNames.Add("Data");
        }

        protected override object CloneImpl(object clone)
        {
            // Called with null like the other concrete elements; a new Flne is created and
            // CompareRelayBase fills it in.
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new Flne(ParentDiagram);
            return base.CloneImpl(clone);
        }

    }
}
