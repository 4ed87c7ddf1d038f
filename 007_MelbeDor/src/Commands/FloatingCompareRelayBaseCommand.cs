/*
 * Base for the floating compare relays. It sets fDeltaSp to 1 and adds a CreateCode that packs the
 * target address and fArg1 into one record. Merge still returns null, as inherited from
 * CompRelays.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class FloatingCompareRelayBaseCommand : CompRelays
    {
        public FloatingCompareRelayBaseCommand(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
            fDeltaSp = 1;
        }

        /// <summary>
        /// Only the address offset is written; the slot where counter commands put a second offset
        /// stays 0. fArg1.DoubleConstant is passed in its own argument position, alongside fArg1's
        /// coded address and mask in the second operand group.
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

                fArg1.BinaryCodedAddress,
                fArg1.Mask,
                0,
                fArg1.PlcArgType,
                fArg1.PlcArgModifier,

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
                fArg1.DoubleConstant,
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
