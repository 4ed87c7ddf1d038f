/*
 * Extends NewCntBase4ArgCmd with a fourth set value. Mnemonic appends that value's symbolic name
 * after the base text, and CreateCode writes the target and all four set values into one record.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class NewCntBase5ArgCmd : NewCntBase4ArgCmd
    {
        /// <summary>
        /// Fourth set value, stored at construction and read by both Mnemonic and CreateCode.
        /// </summary>
        protected PlcArg setvalue4;

        public NewCntBase5ArgCmd(bool iTail, PlcArg addr, PlcArg sv, PlcArg sv2, PlcArg sv3, PlcArg sv4, int nrLine)
            : base(iTail, addr, sv, sv2, sv3, nrLine)
        {
            setvalue4 = sv4;
        }

        public override string Mnemonic
        {
            // Adds the fourth name on its own line, separated by CRLF, after whatever the base
            // mnemonic produces.
            get { return base.Mnemonic + "\r\n" + setvalue4.SymbolicName; }
        }

        /// <summary>
        /// The target, setvalue and setvalue2 fill the three main operand groups, and their offsets
        /// go in the three offset slots. setvalue3 and setvalue4 each fill an extended group made
        /// of coded address, mask, type, modifier and offset. The remaining slots are 0.
        /// </summary>
        public void CreateCode(CommandArg ca, int code)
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
                setvalue4.BinaryCodedAddress,
                setvalue4.Mask,
                0,
                setvalue4.PlcArgType,
                setvalue4.PlcArgModifier,
                setvalue4.Offset,
                0,
                fTail);
        }
    }
}
