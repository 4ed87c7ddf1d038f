using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Negated move of the source into the destination; passes the condition on.
    /// </summary>
    public sealed class NegCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public NegCmd(bool iTail, PlcArg addr,
                        PlcArg arg1,
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "NEG"; } }

        /// <summary>
        /// The NEG code is used for every operand combination.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, NEG);
        }
    }
}
