using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Single-operand tool instruction that ends the rung.
    /// </summary>
    public class MoveToolCmd : MovTypeCommands
    {
        public MoveToolCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
        }

        public override string MnemonicCommandName { get { return "MTL"; } }

        /// <summary>
        /// The MOVETOOL code is used whatever the operand types are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, MOVETOOL);
        }
    }
}
