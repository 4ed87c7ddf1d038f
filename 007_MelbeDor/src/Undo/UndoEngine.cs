/*
 * Coordinates undo and redo for Action objects using two bounded UndoStackWithEvents stacks.
 * DoAction pushes an action and runs it; PerformUndo moves the newest action to the redo stack and
 * reverses it; PerformRedo moves it back and runs it again. Each stack's ShowMessage event is
 * forwarded as ShowUndoMessage or ShowRedoMessage, so a listener sees the remark of whichever
 * action is now on top.
 */
using System;
using TelmeDor;
using CalraDor;

namespace MelbeDor.Undo
{
	public class UndoEngine
	{
        public event UndoStackWithEvents<Action>.ShowMessageDelegate ShowUndoMessage;
        public event UndoStackWithEvents<Action>.ShowMessageDelegate ShowRedoMessage;

        UndoStackWithEvents<Action> theUndoStack = new UndoStackWithEvents<Action>();
        UndoStackWithEvents<Action> theRedoStack = new UndoStackWithEvents<Action>();

	    public UndoEngine()
	    {
	        theUndoStack.ShowMessage += this.theUndoStack_ShowMessage;
            theRedoStack.ShowMessage += this.theRedoStack_ShowMessage;
        }

        void theRedoStack_ShowMessage(string msg)
        {
            if (ShowRedoMessage != null) ShowRedoMessage(msg);
        }

        void theUndoStack_ShowMessage(string msg)
        {
            if (ShowUndoMessage != null) ShowUndoMessage(msg);
        }

        public void Reset()
	    {
	        theUndoStack.Empty();
            theRedoStack.Empty();
	    }

        /// <summary>
        /// Returns the action's Line, or -1 when the undo stack is empty. The action is pushed onto
        /// redo before FireUndoAction runs.
        /// </summary>
        public int PerformUndo()
        {
            Action act = theUndoStack.Pop();

            if (act == null) return -1;

            this.theRedoStack.Push(act);
            act.FireUndoAction();

            return act.Line;
        }

        /// <summary>
        /// Mirror of PerformUndo: returns -1 on an empty redo stack, otherwise moves the action
        /// back to undo and reruns it.
        /// </summary>
        public int PerformRedo()
        {
            Action act = theRedoStack.Pop();

            if (act == null) return -1;

            this.theUndoStack.Push(act);
            act.FireDoAction();

            return act.Line;
        }

        /// <summary>
        /// The action is pushed before it runs so a failed attempt can be popped again.
        /// </summary>
        public void DoAction(Action a)
        {
            this.theUndoStack.Push(a);
            try
            {
                a.FireDoAction();
            } catch (ApplicationException ae) {
            // An ABORT removes the action just pushed and rethrows as ABORT2 before the redo stack
            // is touched.
            if (ae.Message == "ABORT") {
                        theUndoStack.Pop();  // we did not make it, so forget it....
                        throw new ApplicationException("ABORT2"); // next layer might want to know
                    }
            }
            // A newly performed action invalidates the redo history.
            theRedoStack.Empty();
        }

	}

}
