/*
 * Emits the BCD code for a destination and one source through MovTypeButNotRightHandCmd, with the
 * stack depth unchanged.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands {
    public class BCDCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd {
        public BCDCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine)
            : base(iTail, addr, arg1, nrLine) {
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "BCD"; } }

        public override void InterpreterCode(CommandArg ca) {
            CreateCode(ca, BCD);
        }
    }

}
