/*
 * Emits the CUSTOM code with a destination and four set values through NewCntBase5ArgCmd. A stack
 * delta of -4 is the only setting it changes.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CustomCmd : NewCntBase5ArgCmd
    {
        public CustomCmd(bool iTail, PlcArg addr, PlcArg sv,
            PlcArg sv2, PlcArg sv3, PlcArg sv4, int nrLine)
            : base(iTail, addr, sv, sv2, sv3, sv4, nrLine)
        {
            this.fDeltaSp = -4;
        }
        public override string MnemonicCommandName { get { return "CUSTOM"; } }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, CUSTOM);
        }
    }
}
