using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Binary subtract of two operands into the destination, with an optional differentiated form.
    /// </summary>
    public class SubtractCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public SubtractCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "SBB"; } }

        /// <summary>
        /// The SBB code is used whatever the operand kinds are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, SBB);
        }
    }
}
