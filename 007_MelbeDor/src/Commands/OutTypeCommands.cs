using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// Base for output-type instructions (coils, set/reset, edges, jumps). They end a rung and
    /// take the condition off the logic stack.
    /// </summary>
    public abstract class OutTypeCommands : ThreeByteCommand
    {
        public OutTypeCommands(bool iTail, PlcArg addr, int nrLine)
            : base(iTail, addr, nrLine)
        {
            this.fDeltaSp = -1;
        }

        public override bool IsRightHandCommand { get { return true; } }
    }
}
