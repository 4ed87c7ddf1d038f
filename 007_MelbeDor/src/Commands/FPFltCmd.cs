/*
 * Sealed command shown as FLT with a target and one argument. It emits the FLT opcode through the
 * inherited CreateCode and sets fDeltaSp to 0.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FPFltCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public FPFltCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "FLT"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, FLT);
        }
    }
}
