/*
 * Command shown as END that writes a record with opcode 0 and no operands.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class ENDCmd : OutTypeCommands
    {
        public ENDCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
            // fDeltaSp is 0, as it is for the floating-point arithmetic commands.
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "END"; }
        }

        /// <summary>
        /// DrainCmd forces both flags false, but this record keeps the instance's fIsDifferentiated
        /// and fTail. The address given to the constructor is not written, and every operand and
        /// extended slot is zero or None.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            ca.Save(
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,
                0,
                fIsDifferentiated,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                fTail);
        }
    }
}
