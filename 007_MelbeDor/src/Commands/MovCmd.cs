using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Move of one register or constant into the destination; passes the condition on, optionally differentiated.
    /// </summary>
    public sealed class MovCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public MovCmd(bool iTail, PlcArg addr,
                        PlcArg arg1,
                        int nrLine,
                        bool diff)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "MOV"; } }

        /// <summary>
        /// The MOV code is used for every operand combination.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, MOV);
        }
    }
}
