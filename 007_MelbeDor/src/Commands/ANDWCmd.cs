/*
 * Builds the interpreter code for the ANDW mnemonic, choosing its code from how the operands are
 * addressed. InterpreterCode picks one of five code constants from the operand modifiers and
 * types. It passes that code to the inherited AddTypeCommands.CreateCode, which writes the
 * destination and both operands into the CommandArg. The differentiation flag from the constructor
 * is stored so CreateCode can include it in the record.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class ANDWCmd : AddTypeCommands
    {
        public ANDWCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fIsDifferentiated = diff;
        }

        public override string MnemonicCommandName { get { return "ANDW"; } }

        public override void InterpreterCode (CommandArg ca) 
        {
            int cmdCode = 0;

            // Indirect addressing on either source or on the destination takes precedence over
            // operand types and selects ANDW_OTHER. The constant and register checks below
            // therefore only apply to direct operands.
            if ((Arg1.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress) ||
                (Arg2.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress) ||
                (fStringAddress.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress))
            {
                cmdCode = ANDW_OTHER;
            }
            else
            {
                if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                    && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Constant))
                {
                    cmdCode = ANDW_NON_CON_CON;
                }
                else
                {
                    if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                        && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Register))
                    {
                        cmdCode = ANDW_NON_CON_REG;
                    }
                    else
                    {
                        if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
                            && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Constant))
                        {
                            cmdCode = ANDW_NON_REG_CON;
                        }
                        else
                        {
                            if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
                                && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Register))
                            {
                                cmdCode = ANDW_NON_REG_REG;
                            }
                            else
                            {
                                // Reached for any direct pair other than the four
                                // constant/register combinations above, such as a register paired
                                // with a third operand type.
                                cmdCode = ANDW_OTHER;
                            }
                        }
                    }
                }
            }

            // The chosen code is written together with the operands; nothing else depends on the
            // branch taken.
            CreateCode(ca, cmdCode);
        }
    }
}
