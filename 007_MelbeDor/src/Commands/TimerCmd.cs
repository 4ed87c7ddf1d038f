using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Timer with an output register and a delay; it ends the rung.
    /// </summary>
    public class TimerCmd : MovTypeCommands
    {
        public TimerCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
        }

        public override string MnemonicCommandName { get { return "TIM"; } }

        /// <summary>
        /// The TIMER code is used whatever the operand types are.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, TIMER);
        }
    }
}
