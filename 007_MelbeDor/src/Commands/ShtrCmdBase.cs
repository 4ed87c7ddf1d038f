/*
 * Abstract base whose fDeltaSp depends on the tail flag and which merges only AND LD lines.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public abstract class ShtrCmdBase : RightFeetCmd
    {
        public ShtrCmdBase(bool iTail, PlcArg addr, int nrLine) : base(iTail, addr, nrLine)
        {
            // fTail is read after the base constructors have run: -2 with tail, -3 without.
            if (fTail)
                fDeltaSp = -2;
            else
                fDeltaSp = -3;
        }

        public override PlcCommand Merge(PlcCommand newLine)
        {
            if (newLine.MnemonicCommandName == "AND LD")
                return this;

            return null;
        }
    }
}
