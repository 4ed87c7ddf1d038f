using System.IO;
using MelbeDor.Undo;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
{
    /// <summary>
    /// Tail that the user switches on and off. The value decides whether the parent's right side
    /// (neighbour slot 1) may connect, and it is written into the element's record of the .plc.
    /// </summary>
    public class TailF1A4 : TailBase
    {
        /// <summary>
        /// On by default: files from before the switch existed had every tail on.
        /// </summary>
        protected bool fValue = true;
        private LadderElement fParent;
        /// <summary>
        /// Values from before each change, for Undo.
        /// </summary>
        private UndoStack<UndoBool> TailStack = new UndoStack<UndoBool>();

        public TailF1A4(LadderElement iParent)
        {
            fParent = iParent;
        }

        public TailF1A4(LadderElement iParent, bool iValue)
        {
            fParent = iParent;
            fValue = iValue;
        }

        public LadderElement Parent { get { return fParent; } }

        public override bool Value
        {
            get { return fValue; }
            set
            {
                TailStack.Push(new UndoBool(fValue));
                fValue = value;
                Parent.NeighBourEnabled[1] = fValue;
            }
        }

        public override void Undo()
        {
            UndoBool last = TailStack.Pop();
            if (last != null)
            {
                fValue = last.B;
                Parent.NeighBourEnabled[1] = fValue;
            }
        }

        public bool Compare(TailF1A4 other)
        {
            return fValue == other.fValue;
        }

        public override void Save(BinaryWriter bw)
        {
            bw.Write(fValue);
        }

        /// <summary>
        /// Reads the flag Save wrote; the parent's right side follows it.
        /// </summary>
        public override void Open(BinaryReader br)
        {
            fValue = br.ReadBoolean();
            Parent.NeighBourEnabled[1] = fValue;
        }

        /// <summary>
        /// The copy keeps the current value but is attached to the new parent.
        /// </summary>
        public virtual TailF1A4 Clone(LadderElement iCloneParent)
        {
            return new TailF1A4(iCloneParent, fValue);
        }
    }
}
