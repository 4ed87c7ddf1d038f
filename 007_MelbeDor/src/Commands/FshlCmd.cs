/*
 * Sealed command shown as FSHL with a target and one argument. It emits FSHL through
 * MovTypeCommands' CreateCode.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FshlCmd : MovTypeCommands
    {
        public FshlCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine, bool diff)
            : base(iTail, addr, arg1, nrLine)
        {
            // Takes the differentiated flag from the caller's diff argument.
            fIsDifferentiated = diff;
        }

        public override string MnemonicCommandName
        {
            get { return "FSHL"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, FSHL);
        }
    }
}
