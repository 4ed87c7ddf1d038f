/*
 * A base for floating-point arithmetic boxes with a result and two operands, and the addition
 * element built on it. The base lets operands be registers or literal doubles but not integer
 * constants, and shows values as doubles. When a float reading is allowed, it annotates a register
 * address with that register's current floating-point value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Elements
{
    public abstract class FPAddBase : InsertDrainF1A3
    {
        /// <summary>
        /// The result must be a register and may be reached indirectly; both operands accept
        /// registers and literal doubles but not integer constants.
        /// </summary>
        public FPAddBase(LadderDiagramCtrl par) : base(par)
        {
            fName.TypeEnable.Register = true;
            SV.TypeEnable.Register = true;
            SV2.TypeEnable.Register = true;
            SV.TypeEnable.DoubleConstant = true;
            SV2.TypeEnable.DoubleConstant = true;
            SV.TypeEnable.Constant = false;
            SV2.TypeEnable.Constant = false;
            fName.ModifierEnable.Indirect = true;
        }

        protected override void DrawValue(Graphics g, Point current)
        {
            DrawDoubleValue(g, current);
        }

        /// <summary>
        /// For a physical name such as 12.3, the part before the first dot, 12, is parsed as a
        /// register number and its double value appended, giving "12.3 = value". A name without a
        /// dot is parsed whole. If parsing or the lookup throws, the name is returned unchanged.
        /// </summary>
        protected override string GetValueFromPhysicalName(string fPhysicalName, bool FloatPossible)
        {
            if (!FloatPossible)
            {
                return base.GetValueFromPhysicalName(fPhysicalName, FloatPossible);
            }

            string[] adr = fPhysicalName.Split('.');
            string robotReg = adr[0];

            try
            {
                int robotRegNo = Convert.ToInt32(robotReg);
                double doubleVal = PhysNameToDoubleValue(robotRegNo);
                fPhysicalName = fPhysicalName + " = " + doubleVal.ToString();
            }
            catch
            {
            }

            return fPhysicalName;
        }
    }
//---------------
    public sealed class FPAdd : FPAddBase
    {
        /// <summary>
        /// Adds register-with-offset addressing to all three arguments on top of the base typing.
        /// </summary>
        public FPAdd(LadderDiagramCtrl par) : base(par)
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
            clone = new FPAdd(ParentDiagram);
            return base.CloneImpl(clone);
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FPAddCmd(Tail.Value, fName, SV, SV2, LineNumber),
                };
            }
        }
    }
}
