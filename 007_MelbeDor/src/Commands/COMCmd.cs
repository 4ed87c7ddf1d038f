/*
 * Emits COM code by handing seven candidate codes to the inherited MovInterpreterCode, which picks
 * one. Unlike BCD or BIN, the constructor leaves fDeltaSp at whatever the base sets.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class COMCmd : MovTypeCommands
    {
        public COMCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, 
                        int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {   
        }
        
        public override string MnemonicCommandName { get { return "COM"; } }
        

        public override void InterpreterCode (CommandArg ca) 
        {
            MovInterpreterCode(ca, 194, 191, 198, 197, 196, 193, 199); 
        }
    }
}
