using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Rotate right without carry of one register into the destination; it ends the rung.
    /// </summary>
    public class ShRRNCCmd : MovTypeCommands
    {
        public ShRRNCCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
        }

        public override string MnemonicCommandName { get { return "RRNC"; } }

        /// <summary>
        /// The RRNC code is used whatever the operand types are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, RRNC);
        }
    }
}
