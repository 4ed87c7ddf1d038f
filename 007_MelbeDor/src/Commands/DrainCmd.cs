/*
 * Internal command shown as DRAIN that writes a record holding only the DRAIN opcode. It is always
 * built with tail false, and InterpreterCode ignores the address that OutTypeCommands keeps for
 * it.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    internal class DrainCmd : OutTypeCommands
    {
        /// <summary>
        /// Tail is fixed to false, so callers supply only the address and the line number.
        /// </summary>
        public DrainCmd(PlcArg addr, int nrLine) : base(false, addr, nrLine)
        {
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // Every operand group, offset and extended slot is zero or None. Both the
            // differentiated flag and the tail flag are written as false, whatever the instance
            // fields hold.
            ca.Save(
                DRAIN,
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
                false,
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
                false);
        }

        public override string MnemonicCommandName
        {
            get { return "DRAIN"; }
        }
    }
}
