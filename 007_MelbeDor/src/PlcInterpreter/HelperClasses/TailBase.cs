using System.IO;

namespace MelbeDor.PlcInterpreter.HelperClasses
{
    /// <summary>
    /// Whether an element passes its result on to the element at its right (its "tail"), with
    /// undo and the part of the element's file record that holds it.
    /// </summary>
    public abstract class TailBase
    {
        public abstract bool Value { get; set; }

        /// <summary>
        /// Steps the value back to the one it had before the last change.
        /// </summary>
        public virtual void Undo()
        {
        }

        public virtual void Open(BinaryReader br)
        {
        }

        public virtual void Save(BinaryWriter bw)
        {
        }
    }
}
