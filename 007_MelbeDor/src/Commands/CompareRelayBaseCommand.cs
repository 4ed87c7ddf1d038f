/*
 * Base for single-source commands built on ThreeByteCommand. It stores one source argument,
 * defaults the stack delta to 1 and writes the destination plus that source into the CommandArg
 * record. Subclasses such as AshrCmdBase reset the delta after this constructor runs.
 */
using MelbeDor.PlcInterpreter;
using System.Windows.Forms;

namespace MelbeDor.Commands
{
    public class CompareRelayBaseCommand : ThreeByteCommand
    {
        /// <summary>
        /// Only source operand; it fills the second operand slot of the record.
        /// </summary>
        protected PlcArg fArg1;

        public CompareRelayBaseCommand(bool iTail, PlcArg addr,
			    PlcArg arg1, int nrLine) :
            base(iTail, addr, nrLine)
        { 
            this.fDeltaSp = 1;
            this.fArg1 = arg1;
        }

        /// <summary>
        /// Only the destination and fArg1 carry data. The third operand slot, its offset and all
        /// later slots are zero or None, and the tail flag is passed last.
        /// </summary>
        public override void CreateCode(CommandArg ca, int code)
        {
            ca.Save(code, this.fStringAddress.BinaryCodedAddress, this.fStringAddress.Mask, 0, this.fStringAddress.PlcArgType, this.fStringAddress.PlcArgModifier,
                this.fArg1.BinaryCodedAddress, this.fArg1.Mask, 0, this.fArg1.PlcArgType, this.fArg1.PlcArgModifier,
                0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0,
                    this.fIsDifferentiated, this.fStringAddress.Offset, this.fArg1.Offset, 0,
                    0, 0, 0, 0, 0,
                    0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    this.fTail);
        }
    }
}
