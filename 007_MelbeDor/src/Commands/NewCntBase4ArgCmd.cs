using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Counter form with three set values; the second and third are added here on top of the
    /// one-value counter base.
    /// </summary>
    public abstract class NewCntBase4ArgCmd : CounterTypeCommands
    {
        protected PlcArg setvalue2;
        protected PlcArg setvalue3;

        public NewCntBase4ArgCmd(bool iTail, PlcArg addr, PlcArg sv, PlcArg sv2, PlcArg sv3, int nrLine)
            : base(iTail, addr, sv, nrLine)
        {
            setvalue2 = sv2;
            setvalue3 = sv3;
        }

        /// <summary>
        /// Each set value appears on its own line.
        /// </summary>
        public override string Mnemonic
        {
            get { return base.Mnemonic + "\r\n" + setvalue2.SymbolicName + "\r\n" + setvalue3.SymbolicName; }
        }

        /// <summary>
        /// Set values one and two fill slots two and three; the third goes into the first extended
        /// slot with its offset.
        /// </summary>
        public new void CreateCode(CommandArg ca, int code)
        {
            ca.Save(
                code,
                fStringAddress.BinaryCodedAddress,
                fStringAddress.Mask,
                0,
                fStringAddress.PlcArgType,
                fStringAddress.PlcArgModifier,

                setvalue.BinaryCodedAddress,
                setvalue.Mask,
                0,
                setvalue.PlcArgType,
                setvalue.PlcArgModifier,

                setvalue2.BinaryCodedAddress,
                setvalue2.Mask,
                0,
                setvalue2.PlcArgType,
                setvalue2.PlcArgModifier,

                0,
                fIsDifferentiated,
                fStringAddress.Offset,
                setvalue.Offset,
                setvalue2.Offset,
                0,
                0,
                0,
                setvalue3.BinaryCodedAddress,
                setvalue3.Mask,
                0,
                setvalue3.PlcArgType,
                setvalue3.PlcArgModifier,
                setvalue3.Offset,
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
