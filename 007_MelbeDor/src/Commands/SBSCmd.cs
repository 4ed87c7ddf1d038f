using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Subroutine call; the subroutine number is the address's coded value, paired with its SBN
    /// through SetWife. It has an optional differentiated form.
    /// </summary>
    public class SBSCmd : OutTypeCommands
    {
        /// <summary>
        /// Stays -1 until SetWife is called.
        /// </summary>
        private int fWife = -1;

        public SBSCmd(bool iTail, PlcArg addr, int nrLine, bool diff) : base(iTail, addr, nrLine)
        {
            fIsDifferentiated = diff;
        }

        public override string MnemonicCommandName
        {
            get { return "SBS"; }
        }

        public override void SetWife(int w)
        {
            fWife = w;
        }

        public override int JumpNumber
        {
            get { return fStringAddress.BinaryCodedAddress; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // The index of the SBN goes into the field that other instructions leave at 0.
            ca.Save(
                SBS,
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
                fWife,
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
