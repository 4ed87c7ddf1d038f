/*
 * Compare-relay command shown as CEQ; it emits the CPR opcode through the inherited CreateCode
 * and, through CompRelays, never merges lines.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CompareRelayCmd : CompRelays
    {
        public CompareRelayCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            // fDeltaSp is 1, the same value the floating compare relays use.
            fDeltaSp = 1;
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, CPR);
        }

        public override string MnemonicCommandName
        {
            get { return "CEQ"; }
        }
    }
}
