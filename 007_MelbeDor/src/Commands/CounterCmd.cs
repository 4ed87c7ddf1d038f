/*
 * Counter command shown as CTO whose opcode depends on how its set value is given; storage,
 * merging and record layout come from CounterTypeCommands.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CounterCmd : CounterTypeCommands
    {
        public CounterCmd(bool iTail, PlcArg addr, PlcArg sv, int nrLine) : base(iTail, addr, sv, nrLine)
        {
            fDeltaSp = -1;
        }

        public override string MnemonicCommandName
        {
            get { return "CTO"; }
        }

        /// <summary>
        /// Indirect addressing takes priority over the argument type. An indirect set value gives
        /// 114 whatever its type, a plain constant gives 112 and a register gives 113. Any other
        /// type leaves c at 0.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            int c = 0;
            if (setvalue.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
                c = 114;
            else
            {
                switch (setvalue.PlcArgType)
                {
                    case PlcArg.PlcArgTypeEnum.Constant:
                        c = 112;
                        break;
                    case PlcArg.PlcArgTypeEnum.Register:
                        c = 113;
                        break;
                }
            }
            CreateCode(ca, c);
        }
    }
}
