/*
 * Sealed cosine command shown as COS with a target and one argument. It emits the COS opcode
 * through the inherited CreateCode and sets fDeltaSp to 0.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FPCosCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public FPCosCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "COS"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, COS);
        }
    }
}
