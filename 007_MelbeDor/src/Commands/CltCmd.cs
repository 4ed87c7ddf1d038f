/*
 * Emits the CLT code through the CompRelays base. The constructor sets fDeltaSp to 1, matching the
 * other comparison relays in this group.
 */
using MelbeDor.PlcInterpreter;
using System.Windows.Forms;

namespace MelbeDor.Commands
{
    public class CltCmd : CompRelays
    {
        public CltCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fDeltaSp = 1;
        }

        public override void InterpreterCode(CommandArg ca)
        {
            this.CreateCode(ca, CLT);
        }

        public override string MnemonicCommandName { get { return "CLT"; } }
    }
}
