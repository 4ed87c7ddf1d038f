using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Five-input rotate instruction with four set values. fDeltaSp -4 means it removes four
    /// entries from the logic stack.
    /// </summary>
    public class RotCmd : NewCntBase5ArgCmd
    {
        public RotCmd(bool iTail, PlcArg addr, PlcArg sv,
            PlcArg sv2, PlcArg sv3, PlcArg sv4, int nrLine, bool diff)
            : base(iTail, addr, sv, sv2, sv3, sv4, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = -4;
        }
        public override string MnemonicCommandName { get { return "ROT"; } }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, ROT);
        }
    }
}
