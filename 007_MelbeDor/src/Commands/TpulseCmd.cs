using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Timer driven by the condition in front of it, with set value and time basis; its output replaces that condition.
    /// </summary>
    public sealed class TpulseCmd : AddTypeButNotRightHand
    {
        public TpulseCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "TPULSE"; } }

        /// <summary>
        /// The TPULSE code is used whatever the operand kinds are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, TPULSE);
        }
    }
}
