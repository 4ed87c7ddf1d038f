using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Four-argument message-style instruction that leaves the stack depth unchanged.
    /// </summary>
    public class RemfCmd : MsgBase4ArgCmd
    {
        public RemfCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, PlcArg arg2, PlcArg arg3,
                        int nrLine)
            : base(iTail, addr, arg1, arg2, arg3, nrLine)
        {
            this.fDeltaSp = 0;
        }

        /// <summary>
        /// The REMF code is used for all arguments.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, REMF);
        }

        public override string MnemonicCommandName { get { return "REMF"; } }
    }
}
