/*
 * Shared base for commands that pair a target address with one set value. Merge absorbs any number
 * of following AND LD lines but only one OR LD. Mnemonic lists the set value under the base text.
 * CreateCode writes both operands into one CommandArg record, and subclasses call it with their
 * own opcode.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public abstract class CounterTypeCommands : RightFeetCmd
    {
        protected PlcArg setvalue;
        /// <summary>
        /// Set by the first absorbed OR LD, so that a second OR LD returns null and is not merged.
        /// </summary>
        private bool merged;

        public CounterTypeCommands(bool iTail, PlcArg addr, PlcArg sv, int nrLine) : base(iTail, addr, nrLine)
        {
            setvalue = sv;
        }

        public override PlcCommand Merge(PlcCommand newLine)
        {
            if (newLine.MnemonicCommandName == "AND LD")
                return this;
            if (newLine.MnemonicCommandName == "OR LD" && !merged)
            {
                merged = true;
                return this;
            }
            return null;
        }

        public override string Mnemonic
        {
            // The set value's symbolic name goes on its own line after the base mnemonic,
            // separated by CRLF.
            get { return base.Mnemonic + "\r\n" + setvalue.SymbolicName; }
        }

        /// <summary>
        /// The address fills the first operand group and the set value fills the second, each with
        /// its own offset. The third group and all extended slots stay zero or None.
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

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                fIsDifferentiated,
                fStringAddress.Offset,
                setvalue.Offset,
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
