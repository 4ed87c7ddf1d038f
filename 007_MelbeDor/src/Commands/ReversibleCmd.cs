using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Reversible counter with three inputs (up, down, reset); it takes two of the three input
    /// values off the stack and leaves its output.
    /// </summary>
    public class ReversibleCmd : CounterTypeCommands
    {
        public ReversibleCmd(bool iTail, PlcArg addr, PlcArg sv, int nrLine) : base(iTail, addr, sv, nrLine)
        {
            fDeltaSp = -2;
        }

        public override string MnemonicCommandName
        {
            get { return "REV"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, REVERSIBLE);
        }
    }
}
