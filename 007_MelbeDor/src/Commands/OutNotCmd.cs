using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Negated coil; takes the condition off the stack.
    /// </summary>
    public class OutNotCmd : OutTypeCommands
    {
        public OutNotCmd(PlcArg addr, int nrLine) : base(false, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "OUT NOT"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, OUTNOT);
        }
    }
}
