using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Timer with a set value and a time basis that ends the rung.
    /// </summary>
    public class NewTimerCmd : AddTypeCommands
    {
        public NewTimerCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
        }

        public override string MnemonicCommandName { get { return "NTIM"; } }

        /// <summary>
        /// The NEWTIMER code is used whatever the operand kinds are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, NEWTIMER);
        }
    }
}
