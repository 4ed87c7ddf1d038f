/*
 * Emits the ASR code by passing seven candidate codes to MovInterpreterCode, the last being 0
 * where COM passes 199. The constructor also stores the differentiation flag.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class ShASRCmd : MovTypeCommands
    {
        public ShASRCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine,
                        bool diff)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fIsDifferentiated = diff;
        }
        
        public override string MnemonicCommandName { get { return "ASR"; } }
        

        public override void InterpreterCode (CommandArg ca) 
        {
            MovInterpreterCode (ca, 174, 171, 178, 177, 176, 173, 0); 
        }
    }
}
