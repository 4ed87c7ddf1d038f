/*
 * Command shown as GPN over a target and two operands. It emits GPN through AddTypeCommands'
 * CreateCode and does not change any base setting, fDeltaSp included.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class GetPocketNumbCmd : AddTypeCommands
    {
        public GetPocketNumbCmd(bool iTail, PlcArg addr, PlcArg arg1, PlcArg arg2, int nrLine)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "GPN"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, GPN);
        }
    }
}
