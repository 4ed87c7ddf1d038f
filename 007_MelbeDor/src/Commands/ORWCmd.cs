using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Word OR of two operands into the destination; it ends the rung.
    /// </summary>
    public class ORWCmd : AddTypeCommands
    {
        public ORWCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fIsDifferentiated = diff;
        }

        public override string MnemonicCommandName { get { return "ORW"; } }

        /// <summary>
        /// The ORW code is used whatever the operand kinds are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, ORW);
        }
    }
}
