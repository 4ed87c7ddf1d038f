/*
 * Abstract compare-relay base whose Merge returns null for every line, so no following line is
 * ever merged into these commands.
 */
using MelbeDor.PlcInterpreter;

namespace MelbeDor.Commands
{
    public abstract class CompRelays : CompareRelayBaseCommand
    {
        public CompRelays(bool iTail, PlcArg addr, PlcArg arg1, int nrLine) : base(iTail, addr, arg1, nrLine)
        {
        }

        public override PlcCommand Merge(PlcCommand newLine)
        {
            return null;
        }
    }
}
