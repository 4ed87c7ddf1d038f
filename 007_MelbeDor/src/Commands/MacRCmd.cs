using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Macro variable read. It leaves the stack depth unchanged.
    /// </summary>
    public sealed class MacRCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public MacRCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "MACR"; } }

        /// <summary>
        /// The MACR code is used whatever the operand kinds are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, MACR);
        }
    }
}
