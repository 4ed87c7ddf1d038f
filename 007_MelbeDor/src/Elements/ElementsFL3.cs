/*
 * Floating-point greater-or-equal and greater-than comparison contacts, plus an abstract base for
 * flip-flop coils. The comparisons read both arguments as doubles to show their live state and
 * emit one matching command for execution. The flip-flop base limits its name to bit addresses and
 * highlights its box while active.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
namespace MelbeDor.Elements
{
    internal class Flge : CompareRelayBase
    {
        /// <summary>
        /// Active only when both arguments can be read as doubles and the first is at least the
        /// second. For example, 2.5 and 2.5 give true, and 2.4 and 2.5 give false.
        /// </summary>
        public override bool Active
        {
            get
            {
                double inc1 = 0, inc2 = 0;
                if (!ActiveArgumentsDouble(out inc1, out inc2)) return false;
                return inc1 >= inc2;
            }
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FlgeCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }

        public Flge(LadderDiagramCtrl par) : base(par)
        {
            // The first argument, the value being tested, must be a register, plain or with
            // offset. The second, the data, may also be a literal double.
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
            clone = new Flge(ParentDiagram);
            return base.CloneImpl(clone);
        }

    }
//------- //---------/////
    internal class Flgt : CompareRelayBase
    {
        /// <summary>
        /// Strictly greater: 2.5 and 2.5 give false here, whereas Flge gives true.
        /// </summary>
        public override bool Active
        {
            get
            {
                double inc1 = 0, inc2 = 0;
                if (!ActiveArgumentsDouble(out inc1, out inc2)) return false;
                return inc1 > inc2;
            }
        }

        public override List<PlcCommand> CommandList
        {
            get
            {
                return new List<PlcCommand>()
                {
                    new FlgtCmd(Tail.Value, fName, SV, LineNumber),
                };
            }
        }

        public Flgt(LadderDiagramCtrl par) : base(par)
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
            clone = new Flgt(ParentDiagram);
            return base.CloneImpl(clone);
        }
    }

//-----------///////
    public abstract class FlipFlop : RightHandElement
    {
        /// <summary>
        /// Only bit addresses, plain or with offset, are accepted as the flip-flop's name.
        /// </summary>
        public FlipFlop(LadderDiagramCtrl par) : base(par)
        {
            fName.TypeEnable.Bit = true;
            fName.TypeEnable.BitAndOffset = true;
        }

        /// <summary>
        /// Fills the box interior green while active. When the green brush is transparent, nothing
        /// is drawn at all.
        /// </summary>
        protected override void DrawActiveState(Graphics g, Point current)
        {
            Point tmp = PaintLocation(current);
            int xOff, yOff;
            xOff = tmp.X;
            yOff = tmp.Y;

            if (Active && LadderElement.GreenBrush.Color != Color.Transparent)
            {
                g.FillRectangle(LadderElement.GreenBrush,
                    xOff + ldc.left,
                    yOff + ldc.top,
                    ldc.right - ldc.left,
                    ldc.bottom - ldc.top);
            }
        }
    }
}
