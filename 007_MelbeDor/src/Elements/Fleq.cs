/*
 * A floating-point equal-to contact. It shows itself active when both arguments read as doubles
 * and are exactly equal, and emits one FleqCmd for execution.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Elements
{
    //------- //---------/////
    internal class Fleq : CompareRelayBase
    {
        /// <summary>
        /// Exact equality: 3.0 and 3.0 give true, and any difference, however small, gives false.
        /// An unreadable argument also gives false.
        /// </summary>
        public override bool Active
        {
            get
            {
                double inc1 = 0, inc2 = 0;
                if (!ActiveArgumentsDouble(out inc1, out inc2)) return false;
                return inc1 == inc2;
            }
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FleqCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }

        public Fleq(LadderDiagramCtrl par) : base(par)
        {
            // fName, the value being tested, must be a register; only the data argument SV may be
            // a literal double.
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
            clone = new Fleq(ParentDiagram);
            return base.CloneImpl(clone);
        }

    }
   }
