/*
 * Emits the MAXW code for a destination and two operands through AddTypeButNotRightHand, which
 * writes the record. The stack delta stays 0.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public class MaxWCmd : AddTypeButNotRightHand, InsertDrainIfNoTailCmd
    {
        public MaxWCmd(bool iTail, PlcArg addr,
			    PlcArg arg1, PlcArg arg2, int nrLine)
            : base(iTail, addr, arg1, arg2, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override string MnemonicCommandName { get { return "MAXW"; } }

        public override void InterpreterCode (CommandArg ca) 
        {
            CreateCode(ca,MAXW);
        }
    }
}
