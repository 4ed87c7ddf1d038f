/*
 * Command shown as CTRE that chooses its opcode from the form of the set value. It uses the
 * setvalue field and CreateCode reached through ReversibleCmd.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CtreCmd : ReversibleCmd
    {
        public CtreCmd(bool iTail, PlcArg addr, PlcArg sv, int nrLine) : base(iTail, addr, sv, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "CTRE"; }
        }

        /// <summary>
        /// An indirect set value gives 157 regardless of its type. Otherwise a constant gives 155,
        /// a register gives 156, and any other type leaves 0.
        /// </summary>
        public override void InterpreterCode(CommandArg ca)
        {
            int c = 0;
            if (setvalue.PlcArgModifier == PlcArg.PlcArgModifierEnum.IndirectAddress)
                c = 157;
            else
            {
                switch (setvalue.PlcArgType)
                {
                    case PlcArg.PlcArgTypeEnum.Constant:
                        c = 155;
                        break;

                    case PlcArg.PlcArgTypeEnum.Register:
                        c = 156;
                        break;
                }
            }
            CreateCode(ca, c);
        }
    }
}
