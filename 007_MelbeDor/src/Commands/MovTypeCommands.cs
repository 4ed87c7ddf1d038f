using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Base for instructions with a destination (fStringAddress) and one source (Arg1). As
    /// right-hand commands they end a rung and take the condition off the logic stack.
    /// </summary>
    public abstract class MovTypeCommands : ThreeByteCommand
    {
        protected PlcArg Arg1;

        public MovTypeCommands(bool iTail, PlcArg addr,
                        PlcArg arg1, int nrLine)
            : base(iTail, addr, nrLine)
        {
            this.Arg1 = arg1;
            this.fDeltaSp = -1;
        }

        public override bool IsRightHandCommand { get { return true; } }

        /// <summary>
        /// Adds Arg1 as an extra line below the base mnemonic text.
        /// </summary>
        public override string Mnemonic
        {
            get
            {
                return (base.Mnemonic + "\r\n" + this.Arg1.SymbolicName);
            }
        }

        /// <summary>
        /// Argument positions in Save: destination, Arg1, then the differentiated flag, the two
        /// offsets and the double constant of Arg1. The remaining slots are zero or None.
        /// </summary>
        public override void CreateCode(CommandArg ca, int code)
        {
            ca.Save(code, this.fStringAddress.BinaryCodedAddress, this.fStringAddress.Mask, 0, this.fStringAddress.PlcArgType, this.fStringAddress.PlcArgModifier,
                this.Arg1.BinaryCodedAddress, this.Arg1.Mask, 0, this.Arg1.PlcArgType, this.Arg1.PlcArgModifier,
                0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None,
                    0, this.fIsDifferentiated, this.fStringAddress.Offset, this.Arg1.Offset, 0,
                    0, this.Arg1.DoubleConstant, 0, 0, 0,
                    0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    this.fTail);
        }

        /// <summary>
        /// Chooses one of seven codes by the operand kinds and writes the record. An offset form
        /// on either operand takes withOffset. Otherwise a register destination takes the first
        /// three codes and an indirect destination the next three, each in the order constant,
        /// register, indirect source.
        /// </summary>
        protected void MovInterpreterCode(CommandArg ca,
                        int constToReg, int regToReg, int indirectToReg,
                        int constToIndirect, int regToIndirect, int indirectToIndirect,
                        int withOffset)
        {
            int cmdCode;

            if (this.Arg1.IsType(PlcArg.PlcArgTypeEnum.Offset) || this.fStringAddress.IsType(PlcArg.PlcArgTypeEnum.Offset))
            {
                cmdCode = withOffset;
            }
            else if (this.fStringAddress.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
            {
                if (this.Arg1.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
                    cmdCode = indirectToIndirect;
                else if (this.Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                    cmdCode = constToIndirect;
                else
                    cmdCode = regToIndirect;
            }
            else
            {
                if (this.Arg1.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
                    cmdCode = indirectToReg;
                else if (this.Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                    cmdCode = constToReg;
                else
                    cmdCode = regToReg;
            }

            CreateCode(ca, cmdCode);
        }
    }
}
