using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Joins the two values on top of the stack with AND; one value is taken off.
    /// </summary>
    public class AndLdCmd : PlcCommand
    {
        public AndLdCmd(int nrLine) : base(nrLine)
        {
            fDeltaSp = -1;
        }

        public override string MnemonicCommandName
        {
            get { return "AND LD"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // No operand: only the code is written.
            ca.SaveOneArg(AND_LD, 0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0, 0);
        }
    }
}
