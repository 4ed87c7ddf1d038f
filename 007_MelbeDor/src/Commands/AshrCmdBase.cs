/*
 * Shared base for commands with two sources built on the compare-relay layout, plus the ASHR
 * command itself. AshrCmdBase adds fArg2 and its own CreateCode, and each subclass's
 * InterpreterCode only supplies the code constant. The stack delta is forced to 0, replacing the 1
 * set by CompareRelayBaseCommand.
 */
using MelbeDor.PlcInterpreter;
using System.Windows.Forms;

namespace MelbeDor.Commands
{
    public abstract class AshrCmdBase : CompareRelayBaseCommand, AndType
    {
        /// <summary>
        /// Second source operand; it fills the third operand slot and its offset in the record.
        /// </summary>
        protected PlcArg fArg2;

        public AshrCmdBase(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine) :
            base(iTail, addr, arg1, nrLine)
        {
            // Overrides the delta of 1 assigned by the compare-relay base constructor, which runs
            // first.
            this.fDeltaSp = 0;
            this.fArg2 = arg2;
        }

        /// <summary>
        /// Same layout as the compare-relay record but with fArg2 in the third slot. All
        /// double-constant slots stay zero, unlike AddTypeCommands, which passes the sources'
        /// DoubleConstant values.
        /// </summary>
        public void CreateCode(CommandArg ca, int code) 
        {
            ca.Save(code, this.fStringAddress.BinaryCodedAddress, this.fStringAddress.Mask, 0, this.fStringAddress.PlcArgType, this.fStringAddress.PlcArgModifier,
                this.fArg1.BinaryCodedAddress, this.fArg1.Mask, 0, this.fArg1.PlcArgType, this.fArg1.PlcArgModifier,
                this.fArg2.BinaryCodedAddress, this.fArg2.Mask, 0, this.fArg2.PlcArgType, this.fArg2.PlcArgModifier,
                    0, this.fIsDifferentiated, this.fStringAddress.Offset, this.fArg1.Offset, this.fArg2.Offset,
                    0, 0, 0, 0, 0,
                    0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    0, 0, 0, PlcArg.PlcArgTypeEnum.None, PlcArg.PlcArgModifierEnum.None, 0, 0,
                    this.fTail);
        }
    }

    /// <summary>
    /// ASHR variant; it differs from ARTL, ARTR and ASHL only in its code and mnemonic.
    /// </summary>
    public class AshrCmd : AshrCmdBase, InsertDrainIfNoTailCmd
    {
        public AshrCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine) :
            base(iTail, addr, arg1, arg2, nrLine) 
        {
            this.fDeltaSp = 0;
        }

        public override void InterpreterCode (CommandArg ca) 
        {
            CreateCode(ca, ASHR);
        }

        public override string MnemonicCommandName { get { return "ASHR"; } }
    }
}
