/*
 * Emits the BIN code for a destination and one source through MovTypeButNotRightHandCmd. Its stack
 * delta is set to 0, so depth is unchanged.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class BINCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public BINCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "BIN"; } }

        public override void InterpreterCode (CommandArg ca) 
        {
            CreateCode(ca, BIN);
        }
    }
}
