using System;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Channel
{
    /// <summary>
    /// Keeps the last block search state for each channel and raises the event only when that state
    /// changes.
    /// </summary>
    public  class BlockSearch
    {
        #region variables:
        public static BlockSearchProp[] ChProgSearchState;
        #endregion

        public struct BlockSearchProp
        {
            public Direct.Channel.BlockSearch.BlockSearchState SearchState;
            public int WindowIndex;
        }

        #region -=-Delegates-=-
        // Signature to EventProgSearchState event
        public delegate void EventProgSearchStateDelegate(int chIndex, byte state, int index, EventArgs e);

        // EventProgSearch
        private static EventProgSearchStateDelegate _rProgSearchState;
        /// <summary>
        /// Event to refresh the block search window when the PLC state changes
        /// </summary>
        public static event EventProgSearchStateDelegate EventProgSearchState
        {
            add { _rProgSearchState += value; }
            remove { _rProgSearchState -= value; }
        }
        #endregion

        /// <summary>
        /// Initialises the variables (ArrayChannels) of this class even before the needed configuration params are loaded. 
        /// </summary>
        public static void InitVariablesOnly()
        {
            // The array is sized by the configured channel count and created once. Later calls
            // keep the existing states.
            if (ChProgSearchState == null)
                ChProgSearchState = new BlockSearchProp[Direct.Config.NumberOfChannels];
        }

        /// <summary>
        /// Sets the window index of every used channel to -1
        /// </summary>
        public static void Init()
        {
            InitVariablesOnly();

            // A window index of -1 marks used channels that have no search window yet. Unused
            // channels keep the default of 0.
            for (int lChIndex = 0; lChIndex < Direct.Config.NumberOfChannels; lChIndex++)
            {
                if (Parameters.Params.ArrayChannelsUsed[lChIndex] == true)
                    ChProgSearchState[lChIndex].WindowIndex = -1;
            }
        }

        /// <summary>
        /// checks the actual value of the PLCs block search state and starts the event, if the value has been changed
        /// </summary>
        public static void RefreshBlockSrch(int iCh, Direct.Channel.BlockSearch.BlockSearchState iNewState)
        {
            // Out-of-range channels are ignored. The array must be initialized first, or Length
            // throws.
            if (0 <= iCh && iCh < ChProgSearchState.Length)
            {
                if (iNewState != ChProgSearchState[iCh].SearchState)
                {
                    ChProgSearchState[iCh].SearchState = iNewState;
                    EventProgSearchStateFire(iCh, (byte)iNewState, ChProgSearchState[iCh].WindowIndex);
                }
            }
        }

        /// <summary>
        /// fires the event to start a block search window in the main form
        /// </summary>
        private static void EventProgSearchStateFire(int chIndex, byte state, int index)
        {
            if (_rProgSearchState != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rProgSearchState, new object[] {chIndex, state, index, new EventArgs()});
                else
                    _rProgSearchState(chIndex, state, index, new EventArgs());
            }
        }

    }
}
