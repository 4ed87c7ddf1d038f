/*
 * Counter-type command shown as DCT that always emits the DCT opcode, whatever form its set value
 * takes.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class DctCmd : CounterTypeCommands
    {
        public DctCmd(bool iTail, PlcArg addr, PlcArg sv, int nrLine) : base(iTail, addr, sv, nrLine)
        {
            // Uses the same fDeltaSp of -1 as CounterCmd.
            fDeltaSp = -1;
        }

        public override string MnemonicCommandName
        {
            get { return "DCT"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, DCT);
        }
    }
}
