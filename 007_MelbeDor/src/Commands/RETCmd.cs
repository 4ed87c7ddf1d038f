using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Return from a subroutine while the condition is on.
    /// </summary>
    public class RETCmd : OutTypeCommands
    {
        public RETCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "RET"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, RET);
        }
    }
}
