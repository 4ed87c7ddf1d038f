/*
 * Fixed ring of 20 slots used as a bounded stack. index points at the next free slot and wraps in
 * both directions, so a 21st push overwrites the oldest entry instead of growing. Empty slots hold
 * null, and Pop relies on that to detect an empty stack.
 */
using TelmeDor;
using CalraDor;

namespace MelbeDor.Undo
{
    public class UndoStack<T> where T : class
    {
        public const int SizeOfUndoStack = 20;
        int index = 0;
        T[] data = new T[SizeOfUndoStack];

        public UndoStack()
        {
            this.Empty();
        }

        public void Empty()
        {
            for (int i = 0; i < SizeOfUndoStack; i++)
            {
                data[i] = null;
            }

            index = 0;
        }

        /// <summary>
        /// Overwrites without checking; with all 20 slots in use, the oldest entry is lost.
        /// </summary>
        public void Push (T pushData) 
        {
            data[index] = pushData;
            IncIndex();
        }

        void IncIndex()
        {
            index++;
            if (index == SizeOfUndoStack)
                index = 0;
        }

        void DecIndex()
        {
            index--;
            if (index == -1)
                index = SizeOfUndoStack - 1;
        }

        /// <summary>
        /// Steps back and clears the slot; if it held null, the index is restored and null
        /// returned. Example: after pushes into slots 0 and 1, index is 2, and Pop returns slot 1
        /// and leaves index at 1.
        /// </summary>
        public T Pop()
        {
            T temp;

            DecIndex();

            temp = data[index];
            data[index] = null;
            if (temp == null)
            {
                IncIndex();
            }

            return temp;
        }

        protected T Peep()
        {
            int ind = index-1;
            if (ind == -1)
                ind = SizeOfUndoStack - 1;
            return data[ind];
        }


        /// <summary>
        /// Discards the top entry and returns the one beneath it.
        /// </summary>
        public T Rollback()
        {
            Pop();

            return Pop();
        }

    }

}
