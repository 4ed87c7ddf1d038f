using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Sets the bit while the condition is on; takes the condition off the stack.
    /// </summary>
    public class SetCmd : OutTypeCommands
    {
        public SetCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "SET"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, SET);
        }
    }
}
