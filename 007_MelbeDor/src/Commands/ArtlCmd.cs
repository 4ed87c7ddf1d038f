/*
 * Emits the ARTL code for a destination and two sources through AshrCmdBase.CreateCode. The
 * constructor repeats the base's zero stack delta.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class ArtlCmd : AshrCmdBase, InsertDrainIfNoTailCmd
    {
        public ArtlCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine) :
            base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override void InterpreterCode (CommandArg ca)
        {
            CreateCode(ca, ARTL);
        }

        public override string MnemonicCommandName { get { return "ARTL"; } }
    }
}
