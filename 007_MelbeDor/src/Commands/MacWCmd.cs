using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Macro variable write. It leaves the stack depth unchanged.
    /// </summary>
    public sealed class MacWCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public MacWCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "MACW"; } }

        /// <summary>
        /// The MACW code is used whatever the operand kinds are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, MACW);
        }
    }
}
