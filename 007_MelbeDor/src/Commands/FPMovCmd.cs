/*
 * Sealed floating move shown as MOVF with a target and one argument. It emits the MOVF opcode
 * through the inherited CreateCode and sets fDeltaSp to 0.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class FPMovCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public FPMovCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "MOVF"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, MOVF);
        }
    }
}
