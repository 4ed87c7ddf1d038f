/*
 * Base classes for commands with a destination and two source operands. AddTypeCommands adds Arg2
 * to the single-argument MovTypeCommands, writes all three operands into one CommandArg record and
 * extends the mnemonic listing. AddTypeButNotRightHand narrows this for commands that keep the
 * stack depth unchanged.
 */
using MelbeDor.PlcInterpreter;
using System.Windows.Forms;

namespace MelbeDor.Commands
{
    public abstract class AddTypeCommands : MovTypeCommands
    {
        /// <summary>
        /// Second source operand; its fields fill the third operand slot of the Save record.
        /// </summary>
        protected PlcArg Arg2;

        public AddTypeCommands(bool iTail, PlcArg  addr,
			    PlcArg arg1, PlcArg arg2, int nrLine)
            : base (iTail, addr, arg1, nrLine)
        { 
            this.Arg2 = arg2;
        }

        /// <summary>
        /// Fills the record in a fixed slot order: destination, Arg1 and Arg2, each as address,
        /// mask, a zero, type and modifier. Then come the differentiation flag, the three offsets
        /// and the two source double constants. The remaining slots are zero or None, and the tail
        /// flag goes last.
        /// </summary>
        public override void CreateCode(CommandArg ca, int code)
        {

            ca.Save(code, this.fStringAddress.BinaryCodedAddress, this.fStringAddress.Mask, 0, this.fStringAddress.PlcArgType, this.fStringAddress.PlcArgModifier,
                this.Arg1.BinaryCodedAddress, this.Arg1.Mask, 0, this.Arg1.PlcArgType, this.Arg1.PlcArgModifier,
                this.Arg2.BinaryCodedAddress, this.Arg2.Mask, 0, this.Arg2.PlcArgType, this.Arg2.PlcArgModifier,
                    0, this.fIsDifferentiated, this.fStringAddress.Offset, this.Arg1.Offset, this.Arg2.Offset,
                    0, this.Arg1.DoubleConstant, this.Arg2.DoubleConstant, 0, 0,
                    0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    this.fTail);
        }

        override public string Mnemonic
        {
            get 
            {
                // Puts Arg2's symbolic name on its own line after the base listing, joined with CR
                // LF.
                return (base.Mnemonic + "\r\n" + this.Arg2.SymbolicName);
            }
        }
    }

    /// <summary>
    /// Two-operand instructions that are not placed as right-hand commands and do not change the
    /// stack depth. They work on the condition in front of them, so they are joined to it without
    /// an AND LD.
    /// </summary>
    public class AddTypeButNotRightHand : AddTypeCommands, AndType
    {
        public AddTypeButNotRightHand(bool iTail, PlcArg addr,
			PlcArg arg1, PlcArg arg2, int nrLine)
            :base (iTail, addr, arg1, arg2, nrLine)
        { 
            this.fDeltaSp = 0;
        }
        public override bool IsRightHandCommand { get { return false; } }
    }
}
