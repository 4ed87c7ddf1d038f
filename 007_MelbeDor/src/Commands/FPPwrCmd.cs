/*
 * Command shown as PWR over a target and two operands. It emits the PWR opcode through the
 * CreateCode inherited from AddTypeButNotRightHand and sets fDeltaSp to 0.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class FPPwrCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public FPPwrCmd(bool iTail, PlcArg addr, PlcArg arg1, PlcArg arg2, int nrLine)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "PWR"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, PWR);
        }
    }
}
