/*
 * Emits the CMP command, choosing its code only from the type of Arg1 and ignoring its modifier.
 */
using System.Windows.Forms;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CompareCmd : MovTypeCommands
    {
        public CompareCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
        }

        public override string MnemonicCommandName { get { return "CMP"; } }

        public override void InterpreterCode(CommandArg ca)
        {
            int backwardCode = 0;

            // Example: a constant Arg1 gives 141, while a register or any other non-constant type
            // gives 142.
            if (Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
            {
                backwardCode = 141;
            }
            else
            {
                backwardCode = 142;
            }

            CreateCode(ca, backwardCode);
        }
    }
}
