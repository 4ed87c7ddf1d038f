/*
 * Emits the CMPX code for a destination and two operands, storing the differentiation flag. Unlike
 * ANDW, it uses one code whatever the operand kinds.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class CmpxCmd : AddTypeCommands
    {
        public CmpxCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine, bool diff)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fIsDifferentiated = diff;
        }

        public override string MnemonicCommandName { get { return "CMPX"; } }
        

        public override void InterpreterCode (CommandArg ca) 
        {
            CreateCode(ca, CMPX);
        }
    }
}
