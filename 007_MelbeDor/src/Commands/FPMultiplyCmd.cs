/*
 * Floating multiply shown as *F over a target and two operands. It emits FMUL through the
 * CreateCode inherited from AddTypeButNotRightHand and sets fDeltaSp to 0.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class FPMultiplyCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public FPMultiplyCmd(bool iTail, PlcArg addr, PlcArg arg1, PlcArg arg2, int nrLine)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "*F"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, FMUL);
        }
    }
}
