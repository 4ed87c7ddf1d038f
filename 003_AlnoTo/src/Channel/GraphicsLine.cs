using System;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Channel
{
    /// <summary>
    /// Watches each channel's graph vector id and clear counter, and raises EventGraphData when new
    /// vectors arrive or the graph was cleared.
    /// </summary>
    public class GraphicsLine
    {
        #region -=-initalize variables-=-
        private static bool        getClearStart;
        private static UInt64      getfullpush;

        public static int[]    GrapPuffDistance;
        public static bool[]   GrapPuffDistanceBool;
        public static UInt64[] GrapFullPushIndex;
        public static uint[]   LastVectorID;
        public static ushort[] LastClearCounter;
        #endregion

        /// <summary>
        /// emitting of refills for the graphics line trail
        /// </summary>
        #region -=-Delegate Signature-=-
        public delegate void EventGraphDataDelegate(int chIndex, int DataLength, bool wasClear, EventArgs e);

        // EventGraphData
        private static EventGraphDataDelegate _rGraphData;
        /// <summary>
        /// Event to refresh the traject when more data has been filled into circular buffer!
        /// </summary>
        public static event EventGraphDataDelegate EventGraphData
        {
            add { _rGraphData += value; }
            remove { _rGraphData -= value; }
        }
        #endregion

        #region -=-Methods-=-

        /// <summary>
        /// Initialize the static fileds of the Interface Class
        /// </summary>
        public static void Init()
        {
            if (GrapPuffDistance == null)
                GrapPuffDistance = new int[Direct.Config.NumberOfChannels];

            if (GrapPuffDistanceBool == null)
                GrapPuffDistanceBool = new bool[Direct.Config.NumberOfChannels];

            if (GrapFullPushIndex == null)               
                GrapFullPushIndex = new ulong[Direct.Config.NumberOfChannels];

            if (LastVectorID == null)
            {
                LastVectorID = new uint[Direct.Config.NumberOfChannels];

                // UInt32.MaxValue marks "no vector read yet", so any id from the controller counts
                // as new.
                for (int ichanel = 0; ichanel < LastVectorID.Length; ichanel++)
                    LastVectorID[ichanel] = UInt32.MaxValue;
            }

            if (LastClearCounter == null)
                LastClearCounter = new ushort[Direct.Config.NumberOfChannels];
        }

        /// <summary>
        /// Emits a refresh event for each channel's graphics trail
        /// </summary>
        public static void RefreshGraph()
        {
            // Must run after Init and BlockSearch-style channel setup. It reads arrays indexed by
            // the configured channel count.
            for (int iCh = 0; iCh < Direct.Config.NumberOfChannels; iCh++)
            {
                if (Parameters.Params.ArrayChannelsUsed[iCh])
                {
                    bool lFillEvent = Convert.ToBoolean(LastVectorID[iCh] != State.ChMemState[iCh].GraphBuffVectorId);

                    // The clear counter is compared with its previous value, so one change is seen
                    // exactly once.
                    getClearStart = State.ChMemState[iCh].GraphBuffClearCounter != LastClearCounter[iCh];
                    LastClearCounter[iCh] = State.ChMemState[iCh].GraphBuffClearCounter;

                    getfullpush = State.ChMemState[iCh].GraphBuffVectorId;

                    // during HMI Startup, vector counter doesn't (!) start with 0!
                    // check if only an (extern/PLC) graph clear happened...!
                    if (getClearStart)
                    {
                        LastVectorID[iCh] = UInt32.MaxValue;
                    }

                    // Emit event, if some new vectors are available
                    if (lFillEvent != GrapPuffDistanceBool[iCh] || getClearStart)
                    {

                        GrapPuffDistanceBool[iCh] = lFillEvent;

                        // If graph was cleared by PLC/another HMI, we have to start at "0"
                        // otherwise, LastVectorID == uint.MAX... can cause ArrayIndexOutOfRange exceptions, 
                        // because vector counter is not reset to 0 before increasing it again...
                        if (getClearStart)
                        {
                            GrapFullPushIndex[iCh] = 0;
                        }
                        else
                        {
                            GrapFullPushIndex[iCh] = LastVectorID[iCh];
                        }

                        if (lFillEvent || getClearStart)
                            EventGraphDataFire(iCh, GrapPuffDistance[iCh], getClearStart);
                    }

                    // This overwrites the start index set above with the controller's current
                    // vector id in every cycle.
                    GrapFullPushIndex[iCh] = getfullpush;
                }
            }
        }

        /// <summary>
        /// Fires the event by each different data inddex (channel index)
        /// </summary>
        /// <param name="chIndex"> is the specific index depending on the channel</param>
        public static void EventGraphDataFire(int chIndex, int DataLength, bool wasClear)
        {
            if (_rGraphData != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rGraphData, new object[] {chIndex, DataLength, wasClear, new EventArgs()});
                else
                    _rGraphData(chIndex, DataLength, wasClear, new EventArgs());
            }
        }

        /// <summary>
        ///  Finds all available vectors from given start. 
        ///  All following vectors are queried, until a count break is found or an error/max count occurs.
        /// </summary>
        /// <param name="iCh">Channel index</param>
        /// <param name="iStartVectorId">Index of first vector to query</param>
        /// <param name="ioNumbOfVects">Max output vectors, number of available vectors output (return).</param>
        /// <param name="oCoords">Output of queried vectors.</param>
        /// <returns></returns>
        public static int GetGraphVector(int iCh, UInt32 iStartVectorId, ref int ioNumbOfVects, ref Direct.Channel.GraphicsLine.CGraphVector[] oCoords)
        {
            UInt16 lClearCount = 0;
            return GetGraphVector(iCh, iStartVectorId, ref ioNumbOfVects, ref oCoords, ref lClearCount);
        }

        /// <summary>
        ///  Finds all available vectors from given start. 
        ///  All following vectors are queried, until a count break is found or an error/max count occurs.
        /// </summary>
        /// <param name="iCh">Channel index</param>
        /// <param name="iStartVectorId">Index of first vector to query</param>
        /// <param name="ioNumbOfVects">Max output vectors, number of available vectors output (return).</param>
        /// <param name="oCoords">Output of queried vectors.</param>
        /// <param name="oClearCount">Outputs the "Clear-Cycle" counter value (= useful for new ID calibration)</param>
        /// <returns></returns>
        public static int GetGraphVector(int iCh, UInt32 iStartVectorId, ref int ioNumbOfVects, ref Direct.Channel.GraphicsLine.CGraphVector[] oCoords, ref ushort oClearCount)
        {

            // serialized (over TCP/IP - only in HMI client mode)
            if (Direct.Config.HMIClientMode)
            {
                // In client mode the vectors arrive over the network. LastVectorID is updated only
                // on a positive status.
                int lReadStat = 
                GraphicsLineSerialize.GetGraphVector(iCh, iStartVectorId, ref ioNumbOfVects, ref oCoords, ref oClearCount);
                if (lReadStat > 0)
                {
                    if (ioNumbOfVects > 0)
                        LastVectorID[iCh] = oCoords[ioNumbOfVects - 1].Counter;
                }
                return lReadStat;
            }


            // direct DLL call

            int lRes = 0;

            ushort lCurrentClearCounter = 0;

            // The loop stops at the first failure and returns the count read so far. The caller
            // must size oCoords for at least ioNumbOfVects entries.
            for (uint i = 0; i < ioNumbOfVects; i++)
            {
                lRes = GraphicsLineDLL.GetGraphVector(iCh, iStartVectorId + i, ref oCoords[i], ref oClearCount);

                if (i == 0) lCurrentClearCounter = oClearCount;

                // If the graph was cleared during the loop, the ids no longer match. The count is
                // set to 0 and -4 is returned, so no mixed data is used.
                if (lCurrentClearCounter != oClearCount)
                {
                    // clear count has changed within vector query loop...
                    lRes = -4;
                    ioNumbOfVects = 0;
                }


                lCurrentClearCounter = oClearCount;

                if (lRes <= 0)
                {
                    ioNumbOfVects = (int)i;
                    break;
                }
            }

            // Recording the last counter read lets RefreshGraph tell whether the controller has
            // produced more vectors. It returns 1 when any vectors were read, otherwise the last
            // status.
            if (ioNumbOfVects > 0)
            {
                LastVectorID[iCh] = oCoords[ioNumbOfVects - 1].Counter;
                return 1;
            }
            else
                return lRes;
        }


        #endregion
    }
}
