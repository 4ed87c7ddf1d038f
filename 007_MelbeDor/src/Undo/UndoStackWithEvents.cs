/*
 * Adds a ShowMessage event to UndoStack. After each Push or Pop it reports the Remark of the entry
 * now on top, or "-" when that slot is empty. These members hide the base ones, so the event only
 * fires when they are called through this type.
 */
using System;
using TelmeDor;
using CalraDor;

namespace MelbeDor.Undo
{
    public class UndoStackWithEvents<T> : UndoStack<T> where T : Action
    {
        public delegate void ShowMessageDelegate(string msg);

        public event ShowMessageDelegate ShowMessage;

        new public void Push(T pushData)
        {
            base.Push(pushData);

            if (this.ShowMessage != null)
            {
                // Peep reads the slot just below index without moving it, which is the current top
                // after the push.
                if (this.Peep() != null)
                {
                    ShowMessage(this.Peep().Remark);
                }
                else
                {
                    ShowMessage("-");
                }
            }
        }

        new public T Pop()
        {
            T temp = base.Pop();

            if (this.ShowMessage != null)
            {
                if (this.Peep() != null)
                {
                    ShowMessage(this.Peep().Remark);
                }
                else
                {
                    ShowMessage("-");
                }
            }

            return temp;
        }
    }
}
