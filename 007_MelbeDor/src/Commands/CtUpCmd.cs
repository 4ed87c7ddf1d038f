/*
 * Counter variant shown as CTUP; apart from the mnemonic and its own opcode table, it inherits
 * everything from CounterCmd.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CtUpCmd : CounterCmd
    {
        public CtUpCmd(bool iTail, PlcArg addr, PlcArg sv, int nrLine) : base(iTail, addr, sv, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "CTUP"; }
        }

        /// <summary>
        /// Uses the same selection rule as CounterCmd with different codes: an indirect set value
        /// gives 117, a constant 115, a register 116, and any other type 0.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            int c = 0;
            if (setvalue.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
                c = 117;
            else
            {
                switch (setvalue.PlcArgType)
                {
                    case PlcArg.PlcArgTypeEnum.Constant:
                        c = 115;
                        break;
                    case PlcArg.PlcArgTypeEnum.Register:
                        c = 116;
                        break;
                }
            }
            CreateCode(ca, c);
        }
    }
}
