/*
 * Abstract layer over ThreeByteCommand that only passes its constructor arguments through.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public abstract class RightFeetCmd : ThreeByteCommand
    {
        public RightFeetCmd(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
        }
    }
}
