using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    /// <summary>
    /// One-source instructions that pass the condition on: they are not right-hand commands and
    /// leave the stack depth unchanged.
    /// </summary>
    public abstract class MovTypeButNotRightHandCmd : MovTypeCommands
    {
        public MovTypeButNotRightHandCmd(bool iTail, PlcArg addr,
                        PlcArg arg1, int nrLine)
            : base(iTail, addr, arg1, nrLine)
        {
            this.fDeltaSp = 0;
        }

        public override bool IsRightHandCommand { get { return false; } }
    }
}
