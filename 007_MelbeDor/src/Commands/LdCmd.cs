using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Load of a contact; pushes its state on the logic stack. LogicalSchema also loads its
    /// temporary relays with it.
    /// </summary>
    public class LdCmd : ThreeByteCommand
    {
        public LdCmd(PlcArg addr, int nrLine) : base(true, addr, nrLine)
        {
            fDeltaSp = 1;
        }

        public override string MnemonicCommandName
        {
            get { return "LD"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // A temporary relay has no physical name; its number is written as the address.
            if (fStringAddress.PlcArgType == PlcArg.PlcArgTypeEnum.Auto)
                ca.SaveOneArg(LD, fStringAddress.AutoArg, fStringAddress.Mask, 0, fStringAddress.PlcArgType, fStringAddress.PlcArgModifier, 0, 0, 0);
            else
                CreateCode(ca, LD);
        }
    }
}
