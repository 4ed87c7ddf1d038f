/*
 * Sealed command shown as RAD with a target and one argument. It emits the RAD opcode through the
 * inherited CreateCode and sets fDeltaSp to 0.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FPRadCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public FPRadCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "RAD"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, RAD);
        }
    }
}
