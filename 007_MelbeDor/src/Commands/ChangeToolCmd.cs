/*
 * Emits the CTL code for a destination and one operand through the inherited CreateCode, without
 * any operand-kind selection.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class ChangeToolCmd : MovTypeCommands
    {
        public ChangeToolCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {   
        }

        public override string MnemonicCommandName { get { return "CTL"; } }

        public override void InterpreterCode (CommandArg ca) 
        {
            CreateCode(ca, CTL);
        }
    }
}
