using System;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Event shared by the tool compensation tables (mill, lathe, turn): raised after a comment
    /// (iWhat 0) or a tool type (iWhat 1) of a correction cell was written.
    /// </summary>
    public class ToolComp
    {
        public delegate void EventCorrCommentTypeModifiedDelegate(int offsetIndex, int chIndex, int iWhat, System.EventArgs e);

        static private EventCorrCommentTypeModifiedDelegate _rCorrCommentTypeModified;

        public static event EventCorrCommentTypeModifiedDelegate EventCorrCommentTypeModified
        {
            add
            {
                _rCorrCommentTypeModified += value;
            }

            remove
            {
                _rCorrCommentTypeModified -= value;
            }
        }

        /// <summary>
        /// Invoked on the main control's thread when one exists, otherwise called directly.
        /// </summary>
        public static void EventCorrCommentTypeModifiedFire(int offsetIndex, int chIndex, int iWhat)
        {
            if (_rCorrCommentTypeModified != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rCorrCommentTypeModified, new object[] { offsetIndex, chIndex, iWhat, new EventArgs() });
                }
                else
                {
                    _rCorrCommentTypeModified(offsetIndex, chIndex, iWhat, new EventArgs());
                }
            }
        }
    }
}
