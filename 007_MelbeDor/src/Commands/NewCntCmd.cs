using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Counter with three inputs and three set values; takes two of the three input values off the stack.
    /// </summary>
    public class NewCntCmd : NewCntBase4ArgCmd
    {
        public NewCntCmd(bool iTail, PlcArg addr, PlcArg sv, PlcArg sv2, PlcArg sv3, int nrLine)
            : base(iTail, addr, sv, sv2, sv3, nrLine)
        {
            fDeltaSp = -2;
        }

        public override string MnemonicCommandName
        {
            get { return "CNT"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, NEWCNT);
        }
    }
}
