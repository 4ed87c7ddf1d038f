/*
 * Counter variant shown as CTDN; apart from the mnemonic and its own opcode table, it inherits
 * everything from CounterCmd.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CtDnCmd : CounterCmd
    {
        public CtDnCmd(bool iTail, PlcArg addr, PlcArg sv, int nrLine) : base(iTail, addr, sv, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "CTDN"; }
        }

        /// <summary>
        /// Uses the same selection rule as CounterCmd with different codes: an indirect set value
        /// gives 120, a constant 118, a register 119, and any other type 0.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            int c = 0;
            if (setvalue.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
                c = 120;
            else
            {
                switch (setvalue.PlcArgType)
                {
                    case PlcArg.PlcArgTypeEnum.Constant:
                        c = 118;
                        break;
                    case PlcArg.PlcArgTypeEnum.Register:
                        c = 119;
                        break;
                }
            }
            CreateCode(ca, c);
        }
    }
}
