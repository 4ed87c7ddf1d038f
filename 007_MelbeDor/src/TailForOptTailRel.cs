/*
 * A tail element that reads one boolean from a ladder file and mirrors it into the parent's
 * neighbour flag at index 1.
 */
using System.IO;

using TelmeDor;
using MelbeDor.Elements;

namespace MelbeDor
{
    public class TailForOptTailRel : TailF1A4
    {

        public TailForOptTailRel(LadderElement iParent)
            : base(iParent)
        {
        }

        public TailForOptTailRel(LadderElement iParent, bool iValue)
            : base(iParent, iValue)
        {
        }

        public override void Open(BinaryReader br)
        {

            // Files of version 12 or lower store no flag, so the value defaults to true.
            if (Parent.FileVersion > 12)
                fValue = br.ReadBoolean();
            else
                fValue = true;
            // Index 1 of the parent's NeighBourEnabled always matches the loaded value.
            if (fValue)
                Parent.NeighBourEnabled[1] = true;
            else
                Parent.NeighBourEnabled[1] = false;
        }

        public override TailF1A4 Clone(LadderElement iCloneParent)
        {
            return new TailForOptTailRel(iCloneParent, fValue);
        }
    }
}
