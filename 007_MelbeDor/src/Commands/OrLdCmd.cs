using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Joins the two values on top of the stack with OR; one value is taken off.
    /// </summary>
    public class OrLdCmd : PlcCommand
    {
        public OrLdCmd(int nrLine) : base(nrLine)
        {
            fDeltaSp = -1;
        }

        public override string MnemonicCommandName
        {
            get { return "OR LD"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // No operand: only the code is written.
            ca.SaveOneArg(OR_LD, 0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0, 0);
        }
    }
}
