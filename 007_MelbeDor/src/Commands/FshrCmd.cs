/*
 * Sealed command shown as FSHR with a target and one argument. It emits FSHR through
 * MovTypeCommands' CreateCode.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FshrCmd : MovTypeCommands
    {
        public FshrCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine, bool diff)
            : base(iTail, addr, arg1, nrLine)
        {
            // Takes the differentiated flag from the caller's diff argument.
            fIsDifferentiated = diff;
        }

        public override string MnemonicCommandName
        {
            get { return "FSHR"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, FSHR);
        }
    }
}
