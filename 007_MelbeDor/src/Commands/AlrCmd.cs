/*
 * Emits the ALR code through the four-argument message base, with the stack depth unchanged.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class AlrCmd : MsgBase4ArgCmd
    {
        public AlrCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, PlcArg arg2, PlcArg arg3,
                        int nrLine)
            : base(iTail, addr, arg1, arg2, arg3, nrLine)
        {
            // Lets the second argument be given as a register plus an offset, which the base does
            // not enable here.
            this.Arg2.TypeEnable.RegisterAndOffset = true;
            this.fDeltaSp = 0;
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, ALR);
        }

        public override string MnemonicCommandName { get { return "ALR"; } }
    }
}
