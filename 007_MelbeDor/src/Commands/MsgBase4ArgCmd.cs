using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Base for the message-type instructions with a destination and three arguments. They pass
    /// the condition on and get a drain when they have no tail.
    /// </summary>
    public abstract class MsgBase4ArgCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        protected PlcArg Arg2;
        protected PlcArg Arg3;

        public MsgBase4ArgCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, PlcArg arg2, PlcArg arg3,
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
            this.Arg2 = arg2;
            this.Arg3 = arg3;
        }

        /// <summary>
        /// Arg2 and Arg3 are listed on their own lines below the base mnemonic text.
        /// </summary>
        public override string Mnemonic
        {
            get
            {
                return (base.Mnemonic + "\r\n" + this.Arg2.SymbolicName + "\r\n" + this.Arg3.SymbolicName);
            }
        }

        /// <summary>
        /// Destination, Arg1 and Arg2 fill the first three operand slots with their offsets and
        /// double constants; Arg3 goes into the third extended slot.
        /// </summary>
        public override void CreateCode(CommandArg ca, int code)
        {
            ca.Save(code, this.fStringAddress.BinaryCodedAddress, this.fStringAddress.Mask, 0, this.fStringAddress.PlcArgType, this.fStringAddress.PlcArgModifier,
                this.Arg1.BinaryCodedAddress, this.Arg1.Mask, 0, this.Arg1.PlcArgType, this.Arg1.PlcArgModifier,
                this.Arg2.BinaryCodedAddress, this.Arg2.Mask, 0, this.Arg2.PlcArgType, this.Arg2.PlcArgModifier,
                    0, this.fIsDifferentiated, this.fStringAddress.Offset, this.Arg1.Offset, this.Arg2.Offset,
                    0, this.Arg1.DoubleConstant, this.Arg2.DoubleConstant,
                    this.Arg3.BinaryCodedAddress, this.Arg3.Mask, 0, this.Arg3.PlcArgType, this.Arg3.PlcArgModifier, this.Arg3.Offset, this.Arg3.DoubleConstant,
                    0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    this.fTail);
        }
    }
}
