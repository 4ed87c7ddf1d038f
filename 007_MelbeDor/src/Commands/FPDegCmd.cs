using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Single-operand float instruction. fDeltaSp 0 means the logic stack depth is left unchanged.
    /// </summary>
    public sealed class FPDegCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public FPDegCmd(bool iTail, PlcArg addr,
                        PlcArg arg1,
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "DEG"; } }

        /// <summary>
        /// The DEG code is used for every operand combination.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, DEG);
        }
    }
}
