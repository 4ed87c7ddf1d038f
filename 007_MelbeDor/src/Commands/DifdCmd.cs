/*
 * Command shown as DIFD; its opcode depends only on the target address's modifier, and the rest of
 * its behaviour comes from OutTypeCommands.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class DifdCmd : OutTypeCommands
    {
        public DifdCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }

        public override string MnemonicCommandName
        {
            get { return "DIFD"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            int c = 0;
            // No modifier gives 91 and DirectQuery gives 92. Any other modifier falls through and
            // leaves c at 0.
            switch (fStringAddress.PlcArgModifier)
            {
                case PlcArg.PlcArgModifierEnum.None:
                    c = 91;
                    break;

                case PlcArg.PlcArgModifierEnum.DirectQuery:
                    c = 92;
                    break;
            }
            CreateCode(ca, c);
        }
    }
}
