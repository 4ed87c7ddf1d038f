using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Subroutine start; SBSCmd calls it when their addresses give the same number. It stands alone in its rung.
    /// </summary>
    public class SBNCmd : OutTypeCommands
    {
        public SBNCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "SBN"; }
        }

        /// <summary>
        /// The number is the coded address, as for the jumps and calls that point here.
        /// </summary>
        public override int JumpNumber
        {
            get { return fStringAddress.BinaryCodedAddress; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            ca.Save(
                SBN,
                fStringAddress.BinaryCodedAddress,
                0,
                0,
                fStringAddress.PlcArgType,
                fStringAddress.PlcArgModifier,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,
                0,
                fIsDifferentiated,
                fStringAddress.Offset,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                fTail);
        }
    }
}
