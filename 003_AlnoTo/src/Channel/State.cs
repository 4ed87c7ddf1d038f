/*
 * Polls the control for the state of each channel in use and turns differences from the last seen
 * state into events. Init must run first to size the per-channel arrays, because RefreshChanels
 * indexes them directly. For each used channel, RefreshChanels reads a snapshot either through
 * pointers from StateInternal (when the interface is INtimeLocal) or through GetChAllState. It
 * copies some values every cycle into ChMemState and the Positions tables. For the rest, it
 * compares the snapshot with ChMemState, stores the new value, then fires the matching event. Each
 * Fire method passes its handlers to AutoRefresh.MainControl.Invoke when that control is set,
 * otherwise calls them directly.
 */
using System;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Channel
{
    /// <summary>
    /// Every field, method and event here is static, so there is one shared set of channel state
    /// and one handler list per event for the whole process.
    /// </summary>
    public class State
    {
        /// <summary>
        /// chModes is the mask built by GetChMode from the eight mode flags: Jog, Incr, Hndl, Ref,
        /// Edit, Aut, Mdi and Sbex in positions 0 to 7.
        /// </summary>
        public delegate void EventOperationModesDelegate(int chIndex, int chModes, System.EventArgs e);
        public delegate void EventINTDDelegate(int chIndex, System.EventArgs e);
        public delegate void EventMoveDelegate(int chIndex, System.EventArgs e);
        public delegate void EventHoldDelegate(int chIndex, System.EventArgs e);
        public delegate void EventWaitDelegate(int chIndex, System.EventArgs e);
        public delegate void EventFinDelegate(int chIndex, System.EventArgs e);
        public delegate void EventSyncWaitDelegate(int chIndex, System.EventArgs e);
        public delegate void EventRetractRunDelegate(int chIndex, System.EventArgs e);
        public delegate void EventPosDelegate(int chIndex, System.EventArgs e);
        public delegate void EventFeedChangeMMRotDelegate(int chIndex, System.EventArgs e);
        public delegate void EventStartStopDelegate(int chIndex, System.EventArgs e);
        public delegate void EventOverrideDelegate(int chIndex, System.EventArgs e);
        /// <summary>
        /// Unlike the other delegates, this one receives the new increment value itself and no
        /// EventArgs.
        /// </summary>
        public delegate void EventIncrValDelegate(int chIndex, double incVal);
        /// <summary>
        /// This delegate and the next three carry the new value, which is already stored in
        /// ChMemState when the handler runs.
        /// </summary>
        public delegate void EventLengthCorrCellDelegate(int chIndex, int LengthCell, System.EventArgs e);
        public delegate void EventRadiusCorrCellDelegate(int chIndex, int RadiusCell, System.EventArgs e);
        public delegate void EventSetFeedDelegate(int chIndex, double SetFeed, System.EventArgs e);
        public delegate void EventToolNumberDelegate(int chIndex, int ToolNumber, System.EventArgs e);
        public delegate void EventDisOvrDelegate(int chIndex, System.EventArgs e);
        public delegate void EventSpindleIndexDelegate(int chIndex, System.EventArgs e);
        public delegate void EventOperationTestDelegate(int chIndex, System.EventArgs e);
        public delegate void EventOperationDryRunDelegate(int chIndex, System.EventArgs e);
        /// <summary>
        /// touch is false when a calibration flag, spindle selection or offset number changed, and
        /// true when TouchMask changed to a nonzero value.
        /// </summary>
        public delegate void EventTouchTlWpChangeDelegate(int chIndex, bool touch, System.EventArgs e);


        /// <summary>
        /// Scratch snapshot that every channel in turn is read into during RefreshChanels, so it
        /// only holds meaningful data inside that loop.
        /// </summary>
        static private AlnoTo.Direct.Channel.State.tChState ChState;
        /// <summary>
        /// Last state seen for each channel, indexed by channel number; it is the reference every
        /// change test in RefreshChanels compares against and what handlers read after an event.
        /// </summary>
        public static AlnoTo.Direct.Channel.State.tChState[] ChMemState;
        /// <summary>
        /// Per channel, true while MLOCK or TEST is nonzero; it is recomputed only when TEST, MLOCK
        /// or FLOCK changes.
        /// </summary>
        public static bool[] ArrayTest;
        /// <summary>
        /// Bit mask by channel index; a set bit makes that channel report the tool code of its
        /// active physical spindle instead of the channel's own tool number, e.g. 5 (binary 101)
        /// applies this to channels 0 and 2.
        /// </summary>
        public static int EnableSpindleToolNr = 0;
        /// <summary>
        /// Holds the tool number chosen for the current channel in RefreshChanels before it is
        /// compared with ChMemState.
        /// </summary>
        static int toolNr = 0;

        #region variable event

        /// <summary>
        /// Backing fields for the events below; the add and remove accessors combine handlers into
        /// them, and the Fire methods read them, so a null field means no handler is attached.
        /// </summary>
        static private EventOperationModesDelegate _rModes;
        static private EventSpindleIndexDelegate _rSpindleIndex;
        static private EventOperationTestDelegate _rOpTest;
        static private EventOperationDryRunDelegate _rOpDry;
        static private EventMoveDelegate _rMove;
        static private EventHoldDelegate _rHold;
        static private EventWaitDelegate _rWait;
        static private EventINTDDelegate _rINTD;
        static private EventFinDelegate _rFin;
        static private EventSyncWaitDelegate _rSyncWait;
        static private EventRetractRunDelegate _rRetractRun;
        static private EventPosDelegate _rPos;
        static private EventFeedChangeMMRotDelegate _rFeedMmRot;
        static private EventStartStopDelegate _rStartStop;
        static private EventOverrideDelegate _rOverride;
        static private EventIncrValDelegate _incEvent;
        static private EventLengthCorrCellDelegate _rLengthCorrCell;
        static private EventRadiusCorrCellDelegate _rRadiusCorrCell;
        static private EventSetFeedDelegate _rSetFeed;
        static private EventToolNumberDelegate _rToolNumber;
        static private EventDisOvrDelegate _rDisOvr;
        static private EventTouchTlWpChangeDelegate _rTouch;
        #endregion

        /// <summary>
        /// Creates ChMemState and ArrayTest with one slot per configured channel; it must run
        /// before RefreshChanels or GetChMode, which index these arrays.
        /// </summary>
        public static void Init()
        {
            // The null checks make repeated calls keep the existing arrays and the state already
            // stored in them.
            if (ChMemState == null)
            {
                ChMemState = new AlnoTo.Direct.Channel.State.tChState[AlnoTo.Direct.Config.NumberOfChannels];
            }

            if (ArrayTest == null)
            {
                ArrayTest = new bool[AlnoTo.Direct.Config.NumberOfChannels];
            }
        }

        /// <summary>
        /// Walks all configured channels, skips unused ones and, for each successful read, updates
        /// remembered state and fires change events in a fixed order. The unsafe modifier is needed
        /// for the pointer reads in the local branch.
        /// </summary>
        public static unsafe void RefreshChanels()
        {
            // Marks that INTD changed on the current channel, so the Start/Stop test further down
            // also fires when only the interrupt state changed.
            bool interrupt = false;

            // One G-code buffer serves all channels, so it is re-initialised at the start of each
            // channel's pass before being filled.
            AlnoTo.Direct.Channel.State.ChGCode chGCode = new AlnoTo.Direct.Channel.State.ChGCode();
            chGCode = new AlnoTo.Direct.Channel.State.ChGCode();

            // Like chGCode, these buffers are reused for every channel and overwritten by each
            // channel's read before being handed on.
            AlnoTo.Direct.Channel.State.tMCode tMcode = new AlnoTo.Direct.Channel.State.tMCode();
            AlnoTo.Direct.Channel.TimersCounters.sTimersCounters TimersCounters = new AlnoTo.Direct.Channel.TimersCounters.sTimersCounters();

            String AxisesInPlane = "";

            for (int ChIndex = 0; ChIndex < AlnoTo.Direct.Config.NumberOfChannels; ChIndex++)
            {

                // Channels not flagged in ArrayChannelsUsed are never read, so their ChMemState
                // entries keep whatever Init or earlier passes left there and fire no events.
                if (AlnoTo.Parameters.Params.ArrayChannelsUsed[ChIndex])
                {
                    chGCode.Init();
                    int ret = 0;

                    // In the local case the snapshot comes from pointers; dereferencing copies
                    // each struct by value into the locals, and the read is counted as successful
                    // by setting ret to 1.
                    if ((AlnoTo.Interface.CommInterfaceType == AlnoTo.Interface.eVELRETORRtType.INtimeLocal))
                    {
                        AlnoTo.Channel.StateInternal.GetGCodes(ChIndex, ref chGCode);
                        tMcode = *(AlnoTo.Channel.StateInternal.GetPtrMCodes(ChIndex));
                        TimersCounters = *(AlnoTo.Channel.StateInternal.GetPtrCounters(ChIndex));
                        ChState = *(AlnoTo.Channel.StateInternal.GetPtrChState(ChIndex));
                        ret = 1;
                    }
                    else
                    {
                        // Any other interface fetches state, G codes, M codes and counters in one
                        // call; its return value decides whether the channel is processed.
                        ret = AlnoTo.Direct.Channel.State.GetChAllState(ChIndex, ref ChState, ref chGCode, ref tMcode, ref TimersCounters);
                    }

                    // A zero result skips the whole channel for this cycle: nothing in ChMemState
                    // or the Positions tables changes and no event fires, so the next good read is
                    // compared with the older state.
                    if (Convert.ToBoolean(ret))
                    {
                        // These values are copied on every successful read without comparison, so
                        // no event reports their changes.
                        ChMemState[ChIndex].ActFeed = ChState.ActFeed;
                        ChMemState[ChIndex].SecCorrX = ChState.SecCorrX;
                        ChMemState[ChIndex].SecCorrY = ChState.SecCorrY;
                        ChMemState[ChIndex].SecCorrZ = ChState.SecCorrZ;

                        // Basic rotation data goes straight into Positions.BasicRotInfo, bypassing
                        // ChMemState.
                        AlnoTo.Channel.Positions.BasicRotInfo[ChIndex].RotAng = ChState.BasicRotVal;

                        AlnoTo.Channel.Positions.BasicRotInfo[ChIndex].AxLog1 = ChState.BasicRotLogAx1;
                        AlnoTo.Channel.Positions.BasicRotInfo[ChIndex].AxLog2 = ChState.BasicRotLogAx2;

                        // The global axis indices are computed after AxLog1 and AxLog2 are stored,
                        // because the calls read those logical indices back from BasicRotInfo.
                        AlnoTo.Channel.Positions.BasicRotInfo[ChIndex].Ax1 = AlnoTo.Channel.Positions.CalGlobalAxisIndex(AlnoTo.Channel.Positions.BasicRotInfo[ChIndex].AxLog1, ChIndex);
                        AlnoTo.Channel.Positions.BasicRotInfo[ChIndex].Ax2 = AlnoTo.Channel.Positions.CalGlobalAxisIndex(AlnoTo.Channel.Positions.BasicRotInfo[ChIndex].AxLog2, ChIndex);

                        ChMemState[ChIndex].CylindricalSize= ChState.CylindricalSize;
                        ChMemState[ChIndex].CylPolState = ChState.CylPolState;

                        AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].CylSize = ChState.CylindricalSize;

                        AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].AxLog1 = ChState.BasisAxis1;
                        AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].AxLog2 = ChState.BasisAxis2;

                        // Cylindrical axes are resolved the same way but through
                        // CalGlobalAxisOriginIndex; a result of -1 or less is treated below as no
                        // axis.
                        AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].Ax1 = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].AxLog1, ChIndex);
                        AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].Ax2 = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].AxLog2, ChIndex);

                        // plane
                        AxisesInPlane = "G" + AlnoTo.Channel.ModalInfo.Ggroup[ChIndex, 2];

                        // Builds the plane text from G group 2 and the display names of the two
                        // cylindrical axes, e.g. with the group value 17 and axes named X and Y it
                        // becomes "G17 X-Y". If neither axis resolves, it becomes "G17xx - xx".
                        if (AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].Ax1 > -1)
                        {
                            AxisesInPlane += " " + AlnoTo.Parameters.Params.Axis[AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].Ax1].DispName1;
                        }
                        else
                        {
                            AxisesInPlane += "xx";
                        }

                        if (AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].Ax2 > -1)
                        {
                            AxisesInPlane += "-" + AlnoTo.Parameters.Params.Axis[AlnoTo.Channel.Positions.CylindricalInfo[ChIndex].Ax2].DispName1;
                        }
                        else
                        {
                            AxisesInPlane += " - xx";
                        }

                        // The plane text is rebuilt and stored on every successful read, whether
                        // or not it changed.
                        AlnoTo.Channel.Positions.PlaneInfo[ChIndex] = AxisesInPlane;


                        // The eight mode flags are tested as one group: any difference copies all
                        // eight and fires a single modes event with the combined mask.
                        if (ChState.Jog != ChMemState[ChIndex].Jog ||
                            ChState.Incr != ChMemState[ChIndex].Incr ||
                            ChState.Hndl != ChMemState[ChIndex].Hndl ||
                            ChState.Ref != ChMemState[ChIndex].Ref ||
                            ChState.Edit != ChMemState[ChIndex].Edit ||
                            ChState.Aut != ChMemState[ChIndex].Aut ||
                            ChState.Mdi != ChMemState[ChIndex].Mdi ||
                            ChState.Sbex != ChMemState[ChIndex].Sbex)
                        {
                            // pokud byla ukoncena aktivita SingleBlock, je nutne vyprazdnit odkaz v cache
                            if (ChState.Sbex != ChMemState[ChIndex].Sbex && ChMemState[ChIndex].Sbex == 1)
                            {
                                // This test reads the old Sbex from ChMemState, so it has to stay
                                // before the copy below overwrites it; it only clears the cached
                                // block when Sbex leaves the value 1.
                                AlnoTo.Channel.Programs.ActiveSingleBlock[ChIndex] = null;
                            }

                            ChMemState[ChIndex].Jog = ChState.Jog;
                            ChMemState[ChIndex].Incr = ChState.Incr;
                            ChMemState[ChIndex].Hndl = ChState.Hndl;
                            ChMemState[ChIndex].Ref = ChState.Ref;
                            ChMemState[ChIndex].Edit = ChState.Edit;
                            ChMemState[ChIndex].Aut = ChState.Aut;
                            ChMemState[ChIndex].Mdi = ChState.Mdi;
                            ChMemState[ChIndex].Sbex = ChState.Sbex;
                            // GetChMode builds the mask from ChMemState, so the copies above must
                            // come first or the event would report the previous modes.
                            EventOperationModesFire(ChIndex, GetChMode(ChIndex));

                        }

                        // test + mlock + flocl
                        if (ChState.TEST != ChMemState[ChIndex].TEST ||
                            ChState.MLOCK != ChMemState[ChIndex].MLOCK ||
                            ChState.FLOCK != ChMemState[ChIndex].FLOCK)
                        {
                            ChMemState[ChIndex].TEST = ChState.TEST;
                            ChMemState[ChIndex].MLOCK = ChState.MLOCK;
                            ChMemState[ChIndex].FLOCK = ChState.FLOCK;
                            // FLOCK is stored but does not affect ArrayTest, e.g. MLOCK 0, TEST 1,
                            // FLOCK 1 gives true, and MLOCK 0, TEST 0, FLOCK 1 gives false.
                            ArrayTest[ChIndex] = Convert.ToBoolean(ChMemState[ChIndex].MLOCK) || Convert.ToBoolean(ChMemState[ChIndex].TEST);
                            EventOperationTestFire(ChIndex);
                        }

                        // dry run
                        if (ChState.DRYRUN != ChMemState[ChIndex].DRYRUN)
                        {
                            ChMemState[ChIndex].DRYRUN = ChState.DRYRUN;
                            EventOperationDryRunFire(ChIndex);
                        }

                        // aktivni vreteno
                        if (ChState.ActSpindleLog != ChMemState[ChIndex].ActSpindleLog || ChState.ActSpindlePhys != ChMemState[ChIndex].ActSpindlePhys)
                        {
                            // A change in either the logical or the physical spindle index stores
                            // both and fires one spindle event.
                            ChMemState[ChIndex].ActSpindleLog = ChState.ActSpindleLog;
                            ChMemState[ChIndex].ActSpindlePhys = ChState.ActSpindlePhys;
                            EventSpindleIndexFire(ChIndex);
                        }

                        // Each test from here on follows the same order: compare with ChMemState,
                        // store the new value, then fire, so handlers see the new value. A flag
                        // that changes and changes back between two reads fires nothing.
                        if (ChState.Move != ChMemState[ChIndex].Move)
                        {
                            ChMemState[ChIndex].Move = ChState.Move;
                            EventMoveFire(ChIndex);
                        }
                        if (ChState.HOLD != ChMemState[ChIndex].HOLD)
                        {
                            ChMemState[ChIndex].HOLD = ChState.HOLD;
                            EventHoldFire(ChIndex);
                        }
                        if (ChState.Wait != ChMemState[ChIndex].Wait)
                        {
                            ChMemState[ChIndex].Wait = ChState.Wait;
                            EventWaitFire(ChIndex);
                        }
                        // interrupt is set when INTD changed on this channel and cleared
                        // otherwise, so it never carries over from a previous channel.
                        if (ChState.INTD != ChMemState[ChIndex].INTD)
                        {
                            interrupt = true;
                            ChMemState[ChIndex].INTD = ChState.INTD;
                            EventINTDFire(ChIndex);
                        }
                        else
                        {
                            interrupt = false;
                        }
                        if (ChState.Fin != ChMemState[ChIndex].Fin)
                        {
                            ChMemState[ChIndex].Fin = ChState.Fin;
                            EventFinFire(ChIndex);
                        }
                        if (ChState.SyncWait != ChMemState[ChIndex].SyncWait)
                        {
                            ChMemState[ChIndex].SyncWait = ChState.SyncWait;
                            EventSyncWaitFire(ChIndex);
                        }
                        if (ChState.RetractRun != ChMemState[ChIndex].RetractRun)
                        {
                            ChMemState[ChIndex].RetractRun = ChState.RetractRun;
                            EventRetractRunFire(ChIndex);
                        }
                        if (ChState.Pos != ChMemState[ChIndex].Pos)
                        {
                            ChMemState[ChIndex].Pos = ChState.Pos;
                            EventPosFire(ChIndex);
                        }
                        // The Start/Stop event also fires when only INTD changed, in which case
                        // Start and Stop are rewritten with unchanged values.
                        if ((ChState.Start != ChMemState[ChIndex].Start ||
                            ChState.Stop != ChMemState[ChIndex].Stop) ||
                            interrupt)
                        {
                            ChMemState[ChIndex].Start = ChState.Start;
                            ChMemState[ChIndex].Stop = ChState.Stop;
                            EventStartStopFire(ChIndex);
                        }
                        // Feed and rapid overrides share one event, fired when either one changes.
                        if (ChState.FOverride != ChMemState[ChIndex].FOverride ||
                            ChState.ROverride != ChMemState[ChIndex].ROverride)
                        {
                            ChMemState[ChIndex].FOverride = ChState.FOverride;
                            ChMemState[ChIndex].ROverride = ChState.ROverride;
                            EventOverrideFire(ChIndex);
                        }
                        if (ChState.MmRot != ChMemState[ChIndex].MmRot)
                        {
                            ChMemState[ChIndex].MmRot = ChState.MmRot;
                            EventFeedChangeMMRotFire(ChIndex);
                        }
                        if (ChState.IncrVal != ChMemState[ChIndex].IncrVal)
                        {
                            ChMemState[ChIndex].IncrVal = ChState.IncrVal;
                            // The new increment is passed to the handlers as an argument, besides
                            // being stored in ChMemState.
                            EventIncrValFire(ChIndex, ChState.IncrVal);
                        }
                        if (ChState.iLengthCorrCell != ChMemState[ChIndex].iLengthCorrCell)
                        {
                            ChMemState[ChIndex].iLengthCorrCell = ChState.iLengthCorrCell;
                            EventLengthCorrCellFire(ChIndex, ChState.iLengthCorrCell);
                        }
                        // The radius event also fires when only ToolRadius or QValue changes, but
                        // handlers receive just the correction cell number and must read radius
                        // and Q value from ChMemState.
                        if (ChState.iRadiusCorrCell != ChMemState[ChIndex].iRadiusCorrCell ||
                            ChState.ToolRadius != ChMemState[ChIndex].ToolRadius ||
                            ChState.QValue != ChMemState[ChIndex].QValue)
                        {
                            ChMemState[ChIndex].iRadiusCorrCell = ChState.iRadiusCorrCell;
                            ChMemState[ChIndex].ToolRadius = ChState.ToolRadius;
                            ChMemState[ChIndex].QValue = ChState.QValue;
                            EventRadiusCorrCellFire(ChIndex, ChState.iRadiusCorrCell);
                        }
                        if (ChState.SetFeed != ChMemState[ChIndex].SetFeed)
                        {
                            ChMemState[ChIndex].SetFeed = ChState.SetFeed;
                            EventSetFeedFire(ChIndex, ChState.SetFeed);
                        }
                        // By default the reported tool is the channel's own tool number.
                        toolNr = ChState.ToolNumber;
                        // Checks this channel's bit in EnableSpindleToolNr; e.g. channel 2 tests 1
                        // << 2 = 4.
                        if ((EnableSpindleToolNr & (1 << ChIndex)) != 0)
                        {
                            // The physical spindle index must lie within the configured spindles
                            // before SpDataMem is indexed; otherwise tool 0 is reported.
                            if (ChState.ActSpindlePhys >= 0 && ChState.ActSpindlePhys < AlnoTo.Direct.Config.NumberOfSpindles)
                            {
                                toolNr = AlnoTo.Measure.Spindles.SpDataMem[ChState.ActSpindlePhys].TCode;
                            }
                            else
                            {
                                toolNr = 0;
                            }
                        }
                        // The comparison uses whichever source was chosen above, so switching a
                        // channel's bit in EnableSpindleToolNr fires the event only if the
                        // resulting number differs.
                        if (toolNr != ChMemState[ChIndex].ToolNumber)
                        {
                            ChMemState[ChIndex].ToolNumber = toolNr;
                            EventToolNumberFire(ChIndex, toolNr);
                        }

                        if (ChState.DisOvr != ChMemState[ChIndex].DisOvr)
                        {
                            ChMemState[ChIndex].DisOvr = ChState.DisOvr;
                            EventDisOvrFire(ChIndex);
                        }
                        // Changes to tool or workpiece calibration, their spindle selections or
                        // the offset number are reported together as a touch event with touch set
                        // to false.
                        if (ChState.TLCalibrate != ChMemState[ChIndex].TLCalibrate ||
                            ChState.WPCalibrate != ChMemState[ChIndex].WPCalibrate ||
                            ChMemState[ChIndex].TLSpSel != ChState.TLSpSel ||
                            ChMemState[ChIndex].WPSpSel != ChState.WPSpSel ||
                            ChMemState[ChIndex].OffsetNo != ChState.OffsetNo)
                        {
                            ChMemState[ChIndex].TLCalibrate = ChState.TLCalibrate;
                            ChMemState[ChIndex].WPCalibrate = ChState.WPCalibrate;
                            ChMemState[ChIndex].TLSpSel = ChState.TLSpSel;
                            ChMemState[ChIndex].WPSpSel = ChState.WPSpSel;
                            ChMemState[ChIndex].OffsetNo = ChState.OffsetNo;
                            EventTouchTlWpChangeFire(ChIndex, false);
                        }

                        // TouchMask is always stored when it changes, but the event fires only for
                        // a nonzero new value, so a change back to 0 is silent.
                        if (ChMemState[ChIndex].TouchMask != ChState.TouchMask)
                        {
                            ChMemState[ChIndex].TouchMask = ChState.TouchMask;

                            if (ChState.TouchMask != 0)
                            {
                                EventTouchTlWpChangeFire(ChIndex, true);
                            }
                        }

                        // Block search, modal G and M codes and counters are handed on after every
                        // successful read, not only when they change.
                        AlnoTo.Channel.BlockSearch.RefreshBlockSrch(ChIndex, ChState.BlockSrchState);

                        AlnoTo.Channel.ModalInfo.RefreshGCoce(ChIndex, chGCode);
                        AlnoTo.Channel.ModalInfo.RefreshMCoce(ChIndex, tMcode);
                        AlnoTo.Channel.TimersCounters.RefreshCounters(ChIndex, TimersCounters);
                        // Graph buffer counters are copied unconditionally and fire no event.
                        ChMemState[ChIndex].GraphBuffCount = ChState.GraphBuffCount;
                        ChMemState[ChIndex].GraphBuffVectorId = ChState.GraphBuffVectorId;
                        ChMemState[ChIndex].GraphBuffClearCounter = ChState.GraphBuffClearCounter;
                    }
                }

            }

        }
        /// <summary>
        /// Packs the eight mode flags remembered in ChMemState into one integer through IntBits,
        /// writing position n from flag n. Convert.ToBoolean turns any nonzero flag into true.
        /// </summary>
        public static int GetChMode(int chIndex)
        {
            AlnoTo.Direct.Math.IntBits bits = new AlnoTo.Direct.Math.IntBits(0);
            bits.IntNumber = 0;

            // If ChMemState is still null or chIndex is outside the array, the exception is
            // discarded and the mask built so far is returned, which is 0 when the first read
            // fails.
            try
            {
                bits[0] = Convert.ToBoolean(ChMemState[chIndex].Jog);
                bits[1] = Convert.ToBoolean(ChMemState[chIndex].Incr);
                bits[2] = Convert.ToBoolean(ChMemState[chIndex].Hndl);
                bits[3] = Convert.ToBoolean(ChMemState[chIndex].Ref);
                bits[4] = Convert.ToBoolean(ChMemState[chIndex].Edit);
                bits[5] = Convert.ToBoolean(ChMemState[chIndex].Aut);
                bits[6] = Convert.ToBoolean(ChMemState[chIndex].Mdi);
                bits[7] = Convert.ToBoolean(ChMemState[chIndex].Sbex);
            }
            catch
            {
            }

            return bits.IntNumber;
        }

        /// <summary>
        /// Custom accessors keep handlers in a private static field. The first += turns null into a
        /// delegate, and removing the last handler sets it back to null, which the Fire methods
        /// test.
        /// </summary>
        public static event EventSpindleIndexDelegate EventSpindleIndex
        {
            add
            {
                _rSpindleIndex += value;
            }
            remove
            {
                _rSpindleIndex -= value;
            }
        }
        /// <summary>
        /// Does nothing without handlers. With AutoRefresh.MainControl set, the handler list and
        /// its arguments go through that control's Invoke. Otherwise the handlers are called
        /// directly on the thread running RefreshChanels.
        /// </summary>
        static private void EventSpindleIndexFire(int chIndex)
        {
            if (_rSpindleIndex != null)
            {
                
                // The return after Invoke keeps the handlers from running a second time through
                // the direct call below.
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpindleIndex, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                
                _rSpindleIndex(chIndex, new System.EventArgs());
            }
        }

        public static event EventOperationModesDelegate EventOperationModes
        {
            add
            {
                _rModes += value;
            }
            remove
            {
                _rModes -= value;
            }
        }
        /// <summary>
        /// Forwards the mask from GetChMode unchanged to every attached handler.
        /// </summary>
        static private void EventOperationModesFire(int chIndex, int chModes)
        {
            if (_rModes != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    // The object array must follow the delegate's parameter order: channel, mode
                    // mask, then EventArgs.
                    AutoRefresh.MainControl.Invoke(_rModes, new object[] {chIndex, chModes, new System.EventArgs() });
                    return;
                }
                _rModes(chIndex,chModes, new System.EventArgs());
            }
        }

        public static event EventOperationTestDelegate EventOperationTest
        {
            add
            {
                _rOpTest += value;
            }
            remove
            {
                _rOpTest -= value;
            }
        }
        /// <summary>
        /// Raised when TEST, MLOCK or FLOCK changed, after ArrayTest was recomputed, so handlers
        /// can read the new ArrayTest entry.
        /// </summary>
        static private void EventOperationTestFire(int chIndex)
        {
            if (_rOpTest != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rOpTest, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rOpTest(chIndex, new System.EventArgs());
            }
        }


        public static event EventOperationDryRunDelegate EventOperationDryRun
        {
            add
            {
                _rOpDry += value;
            }
            remove
            {
                _rOpDry -= value;
            }
        }
        /// <summary>
        /// Raised only when DRYRUN differs from the remembered value.
        /// </summary>
        static private void EventOperationDryRunFire(int chIndex)
        {
            if (_rOpDry != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rOpDry, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rOpDry(chIndex, new System.EventArgs());
            }
        }

        public static event EventMoveDelegate EventMove
        {
            add
            {
                _rMove += value;
            }
            remove
            {
                _rMove -= value;
            }
        }
        /// <summary>
        /// Raised after the new Move value is stored in ChMemState, so handlers read it from there.
        /// </summary>
        static private void EventMoveFire(int chIndex)
        {
            if (_rMove != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rMove, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rMove(chIndex, new System.EventArgs());
            }
        }

        public static event EventHoldDelegate EventHold
        {
            add
            {
                _rHold += value;
            }
            remove
            {
                _rHold -= value;
            }
        }
        /// <summary>
        /// Raised when HOLD changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventHoldFire(int chIndex)
        {
            if (_rHold != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rHold, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rHold(chIndex, new System.EventArgs());
            }
        }

        public static event EventWaitDelegate EventWait
        {
            add
            {
                _rWait += value;
            }
            remove
            {
                _rWait -= value;
            }
        }
        /// <summary>
        /// Raised when Wait changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventWaitFire(int chIndex)
        {
            if (_rWait != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rWait, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rWait(chIndex, new System.EventArgs());
            }
        }
        public static event EventINTDDelegate EventINTD
        {
            add
            {
                _rINTD += value;
            }
            remove
            {
                _rINTD -= value;
            }
        }
        /// <summary>
        /// Raised before the Start/Stop test in RefreshChanels, so on an INTD change the INTD
        /// handlers run before the Start/Stop handlers.
        /// </summary>
        static private void EventINTDFire(int chIndex)
        {
            if (_rINTD != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rINTD, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rINTD(chIndex, new System.EventArgs());
            }
        }
        public static event EventFinDelegate EventFin
        {
            add
            {
                _rFin += value;
            }
            remove
            {
                _rFin -= value;
            }
        }
        /// <summary>
        /// Raised when Fin changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventFinFire(int chIndex)
        {
            if (_rFin != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rFin, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rFin(chIndex, new System.EventArgs());
            }
        }
        public static event EventSyncWaitDelegate EventSyncWait
        {
            add
            {
                _rSyncWait += value;
            }
            remove
            {
                _rSyncWait -= value;
            }
        }
        /// <summary>
        /// Raised when SyncWait changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventSyncWaitFire(int chIndex)
        {
            if (_rSyncWait != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSyncWait, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rSyncWait(chIndex, new System.EventArgs());
            }
        }

        public static event EventRetractRunDelegate EventRetractRun
        {
            add
            {
                _rRetractRun += value;
            }
            remove
            {
                _rRetractRun -= value;
            }
        }
        /// <summary>
        /// Raised when RetractRun changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventRetractRunFire(int chIndex)
        {
            if (_rRetractRun != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rRetractRun, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rRetractRun(chIndex, new System.EventArgs());
            }
        }
        public static event EventPosDelegate EventPos
        {
            add
            {
                _rPos += value;
            }
            remove
            {
                _rPos -= value;
            }
        }
        /// <summary>
        /// Raised when Pos changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventPosFire(int chIndex)
        {
            if (_rPos != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rPos, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rPos(chIndex, new System.EventArgs());
            }
        }
        public static event EventFeedChangeMMRotDelegate EventFeedChangeMMRot
        {
            add
            {
                _rFeedMmRot += value;
            }
            remove
            {
                _rFeedMmRot -= value;
            }
        }
        /// <summary>
        /// Raised when MmRot changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventFeedChangeMMRotFire(int chIndex)
        {
            if (_rFeedMmRot != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rFeedMmRot, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rFeedMmRot(chIndex, new System.EventArgs());
            }
        }
        public static event EventStartStopDelegate EventStartStop
        {
            add
            {
                _rStartStop += value;
            }
            remove
            {
                _rStartStop -= value;
            }
        }
        /// <summary>
        /// Raised on a change of Start or Stop, or on any INTD change in the same pass.
        /// </summary>
        static private void EventStartStopFire(int chIndex)
        {
            if (_rStartStop != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rStartStop, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rStartStop(chIndex, new System.EventArgs());
            }
        }
        public static event EventOverrideDelegate EventOverride
        {
            add
            {
                _rOverride += value;
            }
            remove
            {
                _rOverride -= value;
            }
        }
        /// <summary>
        /// Unlike the other Fire methods this one is public, so other code can raise the override
        /// event without any change in channel state.
        /// </summary>
        public static void EventOverrideFire(int chIndex)
        {
            if (_rOverride != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rOverride, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rOverride(chIndex, new System.EventArgs());
            }
        }
        public static event EventIncrValDelegate EventIncrVal
        {
            add
            {
                _incEvent += value;
            }
            remove
            {
                _incEvent -= value;
            }
        }
        static private void EventIncrValFire(int ChIndex, double p)
        {
            if (_incEvent != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    // No EventArgs here, because EventIncrValDelegate takes only the channel and
                    // the value.
                    AutoRefresh.MainControl.Invoke(_incEvent, new object[] {ChIndex, p });
                    return;
                }
                _incEvent(ChIndex, p);
            }
        }

        public static event EventLengthCorrCellDelegate EventLengthCorrCell
        {
            add
            {
                _rLengthCorrCell += value;
            }
            remove
            {
                _rLengthCorrCell -= value;
            }
        }
        /// <summary>
        /// LengthCell is the new length correction cell from the snapshot, already stored in
        /// ChMemState.
        /// </summary>
        static private void EventLengthCorrCellFire(int chIndex, int LengthCell)
        {
            if (_rLengthCorrCell != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rLengthCorrCell, new object[] {chIndex, LengthCell, new System.EventArgs() });
                    return;
                }
                _rLengthCorrCell(chIndex, LengthCell, new System.EventArgs());
            }
        }

        public static event EventRadiusCorrCellDelegate EventRadiusCorrCell
        {
            add
            {
                _rRadiusCorrCell += value;
            }
            remove
            {
                _rRadiusCorrCell -= value;
            }
        }
        /// <summary>
        /// RadiusCell is only the cell number, even when the event was caused by a change in tool
        /// radius or Q value.
        /// </summary>
        static private void EventRadiusCorrCellFire(int chIndex, int RadiusCell)
        {
            if (_rRadiusCorrCell != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rRadiusCorrCell, new object[] {chIndex, RadiusCell, new System.EventArgs() });
                    return;
                }
                _rRadiusCorrCell(chIndex, RadiusCell, new System.EventArgs());
            }
        }
        public static event EventSetFeedDelegate EventSetFeed
        {
            add
            {
                _rSetFeed += value;
            }
            remove
            {
                _rSetFeed -= value;
            }
        }
        /// <summary>
        /// SetFeed is the new programmed feed from the snapshot, already stored in ChMemState.
        /// </summary>
        static private void EventSetFeedFire(int chIndex, double SetFeed)
        {
            if (_rSetFeed != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSetFeed, new object[] {chIndex, SetFeed, new System.EventArgs() });
                    return;
                }
                _rSetFeed(chIndex, SetFeed, new System.EventArgs());
            }
        }
        public static event EventToolNumberDelegate EventToolNumber
        {
            add
            {
                _rToolNumber += value;
            }
            remove
            {
                _rToolNumber -= value;
            }
        }
        /// <summary>
        /// ToolNumber is either the channel's tool or the active spindle's tool code, as chosen in
        /// RefreshChanels, or 0 when the spindle index is out of range.
        /// </summary>
        static private void EventToolNumberFire(int chIndex, int ToolNumber)
        {
            if (_rToolNumber != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rToolNumber, new object[] {chIndex, ToolNumber, new System.EventArgs() });
                    return;
                }
                _rToolNumber(chIndex, ToolNumber, new System.EventArgs());
            }
        }

        public static event EventDisOvrDelegate EventDisOvr
        {
            add
            {
                _rDisOvr += value;
            }
            remove
            {
                _rDisOvr -= value;
            }
        }
        /// <summary>
        /// Raised when DisOvr changes, and the new value is already stored in ChMemState.
        /// </summary>
        static private void EventDisOvrFire(int chIndex)
        {
            if (_rDisOvr != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rDisOvr, new object[] {chIndex, new System.EventArgs() });
                    return;
                }
                _rDisOvr(chIndex, new System.EventArgs());
            }
        }

        public static event EventTouchTlWpChangeDelegate EventTouchTlWpChange
        {
            add
            {
                _rTouch += value;
            }
            remove
            {
                _rTouch -= value;
            }
        }
        /// <summary>
        /// Shared by two causes in RefreshChanels; the touch argument tells handlers which one
        /// fired it.
        /// </summary>
        static private void EventTouchTlWpChangeFire(int chIndex, bool touch)
        {
            if (_rTouch != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rTouch, new object[] {chIndex, touch, new System.EventArgs() });
                    return;
                }
                _rTouch(chIndex, touch, new System.EventArgs());
            }
        }
    }
}
