using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Base for the instructions that carry an address operand: tail flag, address and source
    /// line. The record is written by CreateCode.
    /// </summary>
    public abstract class ThreeByteCommand : PlcCommand
    {
        public ThreeByteCommand(bool iTail, PlcArg addr, int nrLine)
            : base(iTail, addr, nrLine)
        {
        }
    }
}
