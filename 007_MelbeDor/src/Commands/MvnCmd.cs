using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Move of the inverted source into the destination; passes the condition on, optionally differentiated.
    /// </summary>
    public sealed class MvnCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public MvnCmd(bool iTail, PlcArg addr,
                        PlcArg arg1,
                        int nrLine,
                        bool diff)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "MVN"; } }

        /// <summary>
        /// The MVN code is used for every operand combination.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, MVN);
        }
    }
}
