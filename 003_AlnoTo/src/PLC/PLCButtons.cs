/*
 * Caches the PLC button word and raises EventPLCButtonState when polling finds a different value,
 * so RefreshPLCButton must be called repeatedly for changes to be seen. Handlers are routed
 * through AutoRefresh.MainControl.Invoke when that control exists, otherwise called directly on
 * the polling thread.
 */
using System;

namespace AlnoTo.PLC
{
    public class PLCButtons
    {
		#region PrivateVariables
		/// <summary>
		/// Last accepted value; it is public, so writing it changes what the next refresh treats as
		/// a change.
		/// </summary>
		public static uint PLCButtonsState;
        private static EventPLCButtonStateDelegate _rPLCButtonState;
		#endregion

		#region Methods



        /// <summary>
        /// Refresh Buttons State
        /// </summary>
        static public void RefreshPLCButton()
        {
            uint value = 0;
            // Only a result of 1 is accepted; any other result leaves the cache unchanged and
            // fires nothing.
            if (Direct.PLC.PLCButtons.PlcGetMsg(ref value, 0) == 1)
            {
                if (value != PLCButtonsState)
                {
					PLCButtonsState = value;
                    EventPLCButtonStateFire();
                }
            }
        }

        /// <summary>
        /// Get Buttons State
        /// </summary>
        /// <returns></returns>
        static public uint GetPLCButtonsState()
        {
            return PLCButtonsState;
        }

        /// <summary>
        /// Returns true only when PlcSetMsg reports 1; the cached state is not updated, so a
        /// refresh reports the new value only once the PLC returns it.
        /// </summary>
        static public bool SetPLCButtonsState(uint Value)
        {
            if (Direct.PLC.PLCButtons.PlcSetMsg(Value, 0) == 1)
            {
                return true;
            }
            return false;
        }
		#endregion Method

		#region Events & Delegates
		//buttons state
        public delegate void EventPLCButtonStateDelegate(EventArgs e);
        public static event EventPLCButtonStateDelegate EventPLCButtonState
        {
            add { _rPLCButtonState += value; }
            remove { _rPLCButtonState -= value; }
        }
        public static void EventPLCButtonStateFire()
        {
            if (_rPLCButtonState != null)
			{
				// Without MainControl, handlers run on whatever thread called the refresh.
				if (AutoRefresh.MainControl != null)
				{
					AutoRefresh.MainControl.Invoke(_rPLCButtonState, new EventArgs());
				}
				else
				{
					_rPLCButtonState(new EventArgs());
				}
			}
        }
        #endregion Events & Delegates
    }
}
