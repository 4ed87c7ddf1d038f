/*
 * Floating-point compare, divide, float-to-fix, fix-to-float and move elements. Each constructor
 * widens or narrows the address forms its arguments accept and relabels them for the editor. Each
 * element emits exactly one command of its kind, built from Tail.Value, its arguments and its line
 * number. Cloning follows one pattern throughout: called with null, a new instance is created and
 * the base classes copy their state into it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Elements
{
    //-------
    public sealed class FPCmp : FloatingPointFunction
    {
        /// <summary>
        /// The compare has no result address: fName and SV are both operands. fName may be a
        /// register used indirectly or with offset, and SV may also be a literal double.
        /// </summary>
        public FPCmp(LadderDiagramCtrl par) : base(par)
        {
            fName.TypeEnable.Register = true;
            fName.ModifierEnable.Indirect = true;
            fName.TypeEnable.RegisterAndOffset = true;

            SV.TypeEnable.Register = true;
            SV.TypeEnable.DoubleConstant = true;
            SV.TypeEnable.RegisterAndOffset = true;


            ArgumentNames.Clear();
            ArgumentNames.Add("1st operand");
            ArgumentNames.Add("2nd operand");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new FPCmp(ParentDiagram);
            return base.CloneImpl(clone);
        }

        /// <summary>
        /// Only the two operands are passed; unlike the arithmetic commands there is no second
        /// operand slot.
        /// </summary>
        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FPCmpCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }

    }
//---------------
    public sealed class FPDivide : FPAddBase
    {
        /// <summary>
        /// Divide shares FPAddBase's three-argument layout and double display; only the emitted
        /// command differs from FPAdd.
        /// </summary>
        public FPDivide(LadderDiagramCtrl par) : base(par)
        {
            fName.TypeEnable.RegisterAndOffset = true;
            SV.TypeEnable.RegisterAndOffset = true;
            SV2.TypeEnable.RegisterAndOffset = true;

            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("1st operand");
            ArgumentNames.Add("2nd operand");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new FPDivide(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FPDivideCmd(Tail.Value, fName, SV, SV2, LineNumber),
                };
            }
        }
    }
//-------------------
    public sealed class FPFix : InsertDrainF1A2
    {
        /// <summary>
        /// The operand may not be a literal double; all other typing comes from InsertDrainF1A2.
        /// </summary>
        public FPFix(LadderDiagramCtrl par) : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
            SV.TypeEnable.DoubleConstant = false;
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new FPFix(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>() { new FPFixCmd(Tail.Value, fName, SV, LineNumber), };
            }
        }
    }

//-------
    public sealed class FPFlt : InsertDrainF1A2
    {
        /// <summary>
        /// The operand may also be a register with offset, but not a literal double.
        /// </summary>
        public FPFlt(LadderDiagramCtrl par) : base(par)
        {
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
            SV.TypeEnable.RegisterAndOffset = true;
            SV.TypeEnable.DoubleConstant = false;
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new FPFlt(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>() { new FPFltCmd(Tail.Value, fName, SV, LineNumber), };
            }
        }
    }

//------
    public sealed class FPMov : FloatingPointFunction
    {
        /// <summary>
        /// Result and operand both also accept register-with-offset addressing, beyond what
        /// FloatingPointFunction allows.
        /// </summary>
        public FPMov(LadderDiagramCtrl par) : base(par)
        {
            fName.TypeEnable.RegisterAndOffset = true;
            SV.TypeEnable.RegisterAndOffset = true;
            ArgumentNames.Clear();
            ArgumentNames.Add("Address of result");
            ArgumentNames.Add("Operand");
        }

        protected override object CloneImpl(object clone)
        {
            if (clone != null) throw new ApplicationException("clone != null");
            clone = new FPMov(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            { return new List<PlcCommand>() { new FPMovCmd(Tail.Value, fName, SV, LineNumber), }; }
        }
    }
}
