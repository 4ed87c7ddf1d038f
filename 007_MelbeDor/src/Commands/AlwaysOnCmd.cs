/*
 * Emits the ALWAYSON code as a three-byte command. The constructor takes no tail flag and always
 * passes true to the base.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public sealed class AlwaysOnCmd : ThreeByteCommand
    {
        public AlwaysOnCmd(PlcArg addr, int nrLine)
            : base(true, addr, nrLine)
        {
            
        }

        public override string MnemonicCommandName { get { return "ALWAYSON"; } }

        public override void InterpreterCode(CommandArg ca)
        {
            CreateCode(ca, ALWAYSON);
        }
    }
}
