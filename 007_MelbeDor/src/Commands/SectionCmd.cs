using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Section mark; stands alone in its rung and leaves the stack depth unchanged.
    /// </summary>
    public class SectionCmd : OutTypeCommands
    {
        public SectionCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "SEC"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, SECTION);
        }
    }
}
