/*
 * Jump command shown as JMP. JumpNumber exposes the target's coded address, SetWife stores a
 * second number, and InterpreterCode writes both into one record. SetWife must therefore run
 * before InterpreterCode for its value to be emitted.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class JmpCmd : OutTypeCommands
    {
        /// <summary>
        /// Stays -1 until SetWife is called, and -1 is what gets written if SetWife never is.
        /// </summary>
        private int fWife = -1;

        public JmpCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "JMP"; }
        }

        public override void SetWife(int w)
        {
            fWife = w;
        }

        public override int JumpNumber
        {
            get { return fStringAddress.BinaryCodedAddress; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            // The target's coded address is written with mask 0. fWife goes into the argument
            // position that every other command here fills with 0.
            ca.Save(
                JMP,
                fStringAddress.BinaryCodedAddress,
                0,
                0,
                fStringAddress.PlcArgType,
                fStringAddress.PlcArgModifier,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,
                fWife,
                fIsDifferentiated,
                fStringAddress.Offset,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                0,
                0,
                0,
                PlcArg.PlcArgTypeEnum.None,
                PlcArg.PlcArgModifierEnum.None,

                0,
                0,
                fTail);
        }
    }
}
