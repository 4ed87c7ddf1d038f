using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Rotate left without carry of one register into the destination; it ends the rung.
    /// </summary>
    public class ShRLNCCmd : MovTypeCommands
    {
        public ShRLNCCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
        }

        public override string MnemonicCommandName { get { return "RLNC"; } }

        /// <summary>
        /// The RLNC code is used whatever the operand types are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, RLNC);
        }
    }
}
