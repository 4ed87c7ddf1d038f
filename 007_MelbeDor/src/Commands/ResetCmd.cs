using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Resets the bit while the condition is on; takes the condition off the stack.
    /// </summary>
    public class ResetCmd : OutTypeCommands
    {
        public ResetCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "RST"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, RESET);
        }
    }
}
