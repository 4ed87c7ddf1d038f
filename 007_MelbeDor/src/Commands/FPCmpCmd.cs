/*
 * Sealed floating compare shown as FCMP with a target and one argument. It emits FCMP through
 * MovTypeCommands' CreateCode and does not set fDeltaSp itself.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FPCmpCmd : MovTypeCommands
    {
        public FPCmpCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "FCMP"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, FCMP);
        }
    }
}
