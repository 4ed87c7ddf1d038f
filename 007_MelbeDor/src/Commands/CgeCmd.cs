/*
 * Emits the CGE code through the CompRelays base. The constructor sets fDeltaSp to 1, matching the
 * other comparison relays here.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CgeCmd : CompRelays
    {
        public CgeCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fDeltaSp = 1;
        }

        public override void InterpreterCode (CommandArg ca) 
        {
            this.CreateCode(ca, CGE);
        }

        public override string MnemonicCommandName { get { return "CGE"; } }
    }
}
