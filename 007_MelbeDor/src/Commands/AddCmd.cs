/*
 * Builds interpreter code for the ADB mnemonic using the same operand-kind selection as ANDW, but
 * with the literal codes 231 to 235. The class derives from AddTypeButNotRightHand, so it is not a
 * right-hand command and keeps the stack depth unchanged (fDeltaSp 0). It also carries the
 * InsertDrainIfNoTailCmd interface.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class AddCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public AddCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "ADB"; } }

        public override void InterpreterCode (CommandArg ca) 
        {
            int cmdCode = 0;

            // Indirect addressing on Arg1, Arg2 or the destination selects 235, the same code used
            // for unmatched direct type pairs.
            if ((Arg1.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress) ||
                (Arg2.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress) ||
                (fStringAddress.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress))
            {
                cmdCode = 235;
            }
            else
            {
                // Worked cases: constant with constant gives 231, constant with register 232,
                // register with constant 233, and register with register 234.
                if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                    && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Constant))
                {
                    cmdCode = 231;
                }
                else
                {
                    if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Constant)
                        && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Register))
                    {
                        cmdCode = 232;
                    }
                    else
                    {
                        if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
                            && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Constant))
                        {
                            cmdCode = 233;
                        }
                        else
                        {
                            if ((Arg1.PlcArgType == PlcArg.PlcArgTypeEnum.Register)
                                && (Arg2.PlcArgType == PlcArg.PlcArgTypeEnum.Register))
                            {
                                cmdCode = 234;
                            }
                            else
                            {
                                // Any other direct type pair falls back to 235.
                                cmdCode = 235;
                            }
                        }
                    }
                }
            }

            CreateCode(ca, cmdCode);
        }
    }
}
