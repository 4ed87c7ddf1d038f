using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Double message output on a register; takes the condition off the stack.
    /// </summary>
    public class MesDblCmd : OutTypeCommands
    {
        public MesDblCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "MESDBL"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, MESDBL);
        }
    }
}
