/*
 * Divide command shown as DVB over a target address and two operands, with a differentiated flag
 * supplied by the caller. InterpreterCode sorts the operands into one of five opcode constants and
 * then hands off to the inherited CreateCode.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class DivideCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public DivideCmd(bool iTail, PlcArg addr, PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            // Keeps the caller's diff argument as the differentiated flag.
            fIsDifferentiated = diff;
            fDeltaSp = 0;
        }

        public override string MnemonicCommandName
        {
            get { return "DVB"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            int c = 0;
            // An indirect operand anywhere, the target included, forces DVB_OTHER before any types
            // are checked. Otherwise the Arg1/Arg2 type pair decides: for example, Arg1 register
            // with Arg2 constant yields DVB_NON_REG_CON. Any pair involving a type other than
            // constant or register also ends in DVB_OTHER.
            if (Arg1.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress ||
                Arg2.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress ||
                fStringAddress.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
                c = DVB_OTHER;
            else if (Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant &&
                     Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                c = DVB_NON_CON_CON;
            else if (Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant &&
                     Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
                c = DVB_NON_CON_REG;
            else if (Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Register &&
                     Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                c = DVB_NON_REG_CON;
            else if (Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Register &&
                     Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
                c = DVB_NON_REG_REG;
            else
                c = DVB_OTHER;
            CreateCode(ca, c);
        }
    }
}
