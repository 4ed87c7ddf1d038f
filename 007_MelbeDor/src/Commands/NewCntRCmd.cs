using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Reversible counter with three inputs and three set values; takes two of the three input values off the stack.
    /// </summary>
    public class NewCntRCmd : NewCntBase4ArgCmd
    {
        public NewCntRCmd(bool iTail, PlcArg addr, PlcArg sv, PlcArg sv2, PlcArg sv3, int nrLine)
            : base(iTail, addr, sv, sv2, sv3, nrLine)
        {
            fDeltaSp = -2;
        }

        public override string MnemonicCommandName
        {
            get { return "CNTR"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, NEWCNTR);
        }
    }
}
