/*
 * Command shown as DIFU; its opcode depends only on the target address's modifier, and the rest of
 * its behaviour comes from OutTypeCommands.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class DifuCmd : OutTypeCommands
    {
        public DifuCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "DIFU"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            int c = 0;
            // No modifier gives 81 and DirectQuery gives 82. Any other modifier falls through and
            // leaves c at 0.
            switch (fStringAddress.PlcArgModifier)
            {
                case PlcArg.PlcArgModifierEnum.None:
                    c = 81;
                    break;

                case PlcArg.PlcArgModifierEnum.DirectQuery:
                    c = 82;
                    break;
            }
            CreateCode(ca, c);
        }
    }
}
