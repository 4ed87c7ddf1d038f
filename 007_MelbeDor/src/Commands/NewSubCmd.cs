using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Two-operand instruction that leaves the stack depth unchanged.
    /// </summary>
    public sealed class NewSubCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public NewSubCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "SUB"; } }

        /// <summary>
        /// The NEWSUB code is used whatever the operand kinds are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, NEWSUB);
        }
    }
}
