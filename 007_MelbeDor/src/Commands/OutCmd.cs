using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Coil; writes the condition to the bit and takes it off the stack. LogicalSchema also sets
    /// its temporary relays with it.
    /// </summary>
    public class OutCmd : OutTypeCommands
    {
        public OutCmd(PlcArg addr, int nrLine) : base(false, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "OUT"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // A temporary relay has no physical name; its number is written as the address.
            if (fStringAddress.PlcArgType == PlcArg.PlcArgTypeEnum.Auto)
                ca.SaveOneArg(OUT, fStringAddress.AutoArg, fStringAddress.Mask, 0, fStringAddress.PlcArgType, fStringAddress.PlcArgModifier, 0, 0, 0);
            else
                CreateCode(ca, OUT);
        }
    }
}
