/*
 * Sealed command shown as EXP with a target and one argument. It emits the EXP opcode through the
 * inherited CreateCode and sets fDeltaSp to 0.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FPExpCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public FPExpCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "EXP"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, EXP);
        }
    }
}
