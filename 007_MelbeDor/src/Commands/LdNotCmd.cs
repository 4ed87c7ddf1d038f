using TelmeDor;
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Negated load of a normally closed contact; pushes the inverted state on the logic stack.
    /// </summary>
    public class LdNotCmd : ThreeByteCommand
    {
        public LdNotCmd(PlcArg addr, int nrLine) : base(true, addr, nrLine)
        {
            fDeltaSp = 1;
        }

        public override string MnemonicCommandName
        {
            get { return "LD NOT"; }
        }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, LDNOT);
        }
    }
}
