/*
 * Emits the MRD code (mnemonic MR) for a destination and one operand, with zero stack delta. It
 * stores the differentiation flag from the constructor so the record written by CreateCode carries
 * it.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class MReadCmd : MovTypeButNotRightHandCmd, InsertDrainIfNoTailCmd
    {
        public MReadCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine,
                        bool diff)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fIsDifferentiated = diff;
            this.fDeltaSp = 0;
        }
        
        public override string MnemonicCommandName { get { return "MR"; } }
        

        public override void InterpreterCode (CommandArg ca) 
        {
            CreateCode (ca, MRD);
        }
    }
}
