/*
 * Floating compare relay shown as FLGT that emits FLGT through FloatingCompareRelayBaseCommand's
 * CreateCode.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class FlgtCmd : FloatingCompareRelayBaseCommand
    {
        public FlgtCmd(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            // Repeats the value of 1 already set by the base constructor.
            fDeltaSp = 1;
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, FLGT);
        }

        public override string MnemonicCommandName
        {
            get { return "FLGT"; }
        }
    }
}
