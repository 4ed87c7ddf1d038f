namespace AlnoTo.Common
{
    /// <summary>
    /// Holds the event that reports a new message count to the UI.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Delegate signature to fire the EventRefreshMessages event
        /// </summary>
        /// 
        public delegate void EventRefreshMessagesDelegate(int iNumberOfMessages);

        public static EventRefreshMessagesDelegate _rRefrMessage;

        /// <summary>
        /// event to refresh the messages automatically
        /// </summary>
        public static event EventRefreshMessagesDelegate EventRefrMessage
        {
            add { _rRefrMessage += value; }
            remove { _rRefrMessage -= value; }
        }

        /// <summary>
        /// Fires the event for different message indizes
        /// </summary>
        public static void EventRefreshMessagesFire(
            int iNumberOfMessages )
        {
            // The event runs on the main control's thread when one exists. Unlike the start
            // events, exceptions from the handlers are passed on to the caller.
            if (_rRefrMessage != null)
            {
                if (AutoRefresh.MainControl != null) 
                    AutoRefresh.MainControl.Invoke(_rRefrMessage, new object[] {iNumberOfMessages});
                else
                    _rRefrMessage(iNumberOfMessages);
            }
        }
       
    }
}
