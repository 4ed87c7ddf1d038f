/*
 * Emits the ASL code by passing seven candidate codes to MovInterpreterCode, the last being 0
 * where COM passes 199. The constructor also stores the differentiation flag.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class ShASLCmd : MovTypeCommands
    {
        public ShASLCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine,
                        bool diff)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fIsDifferentiated = diff;
        }
        
        public override string MnemonicCommandName { get { return "ASL"; } }
        

        public override void InterpreterCode (CommandArg ca) 
        {
            MovInterpreterCode (ca, 184, 181, 188, 187, 186, 183, 0); 
        }
    }
}
