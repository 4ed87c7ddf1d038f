/*
 * Polls per-axis data from the motion side each cycle and turns changes into typed events for the
 * user interface. Init sets up three arrays indexed by axis number. RefreshAx picks a read path.
 * RefreshAxSingle reads one axis at a time, either through the local shared-memory pointer or
 * Direct.Measure.Axes.GetAxData. RefreshAxMulti fetches all used axes in one batched call. Both
 * compare each new record field by field against AxDataOld, fire the matching event for every
 * difference, and then hand the whole AxData array to EventAxData subscribers.
 */
using System;
using System.Windows.Forms;
using AlnoTo.Direct.Measure;

namespace AlnoTo.Measure
{
    public class Axes
    {
        /// <summary>
        /// Axes-Array "external request"
        /// </summary>
        public static Direct.Measure.Axes.tAxData[] AxData;
        /// <summary>
        /// Axes-Array "external old"
        /// </summary>
        private static Direct.Measure.Axes.tAxData[] AxDataOld;
        /// <summary>
        /// Axes Array "static infos"
        /// </summary>
        public static Direct.Measure.Axes.tAxInfo[] AxInfo;

        /// <summary>
        /// Backing delegates for the events below. The explicit add/remove accessors keep each
        /// combined delegate in a private field, so the Fire methods can test it for null and pass
        /// it to Control.Invoke as a single Delegate.
        /// </summary>
        private static AxDataDelegate _axDataEvent;
        private static AxPosSaveDelegate _axNeedSaveEvent;
        private static EventRefOkDelegate _rRefOk;
        private static EventStatusDelegate _rStatus;
        private static EventMtnDisDelegate _rMtnDis;
        private static EventAxisLockDelegate _rAxisLock;
        private static EventAxisDiamDelegate _rAxisDiam;
        private static EventVisibleDelegate _rVisible;

        public delegate void AxDataDelegate(Direct.Measure.Axes.tAxData[] _axData);

        /// <summary>
        /// Fires once per refresh with the full AxData array, including entries for unused axes,
        /// which are never overwritten by a read.
        /// </summary>
        public static event AxDataDelegate EventAxData
        {
            add { _axDataEvent += value; }
            remove { _axDataEvent -= value; }
        }

        public delegate void AxPosSaveDelegate(bool _needSave, int axNum);

        public static event AxPosSaveDelegate EventAxNeedSave
        {
            add { _axNeedSaveEvent += value; }
            remove { _axNeedSaveEvent -= value; }
        }

        /// <summary>
        /// Every Fire method uses the same pattern: do nothing when there are no subscribers. When
        /// AutoRefresh.MainControl exists, run the handlers synchronously on that control's UI
        /// thread through Control.Invoke, so they may touch controls. Otherwise call them directly
        /// on the polling thread.
        /// </summary>
        private static void EventAxNeedSaveFire(bool need, int axNum)
        {
            if (_axNeedSaveEvent != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    // Control.Invoke blocks the polling loop until all handlers have returned.
                    AutoRefresh.MainControl.Invoke(_axNeedSaveEvent, need, axNum);
                }
                else
                {
                    _axNeedSaveEvent(need, axNum);
                }
            }
        }

        public delegate void EventRefOkDelegate(int AxIndex, EventArgs e);

        public static event EventRefOkDelegate EventRefOk
        {
            add { _rRefOk += value; }
            remove { _rRefOk -= value; }
        }

        private static void EventRefOkFire(int AxIndex)
        {
            if (_rRefOk != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rRefOk, AxIndex, new EventArgs());
                }
                else
                {
                    _rRefOk(AxIndex, new EventArgs());
                }
            }
        }

        public delegate void EventStatusDelegate(int AxIndex, EventArgs e);

        public static event EventStatusDelegate EventStatus
        {
            add { _rStatus += value; }
            remove { _rStatus -= value; }
        }

        /// <summary>
        /// Public, unlike the other axis Fire methods, so callers outside the refresh loop can
        /// force a status notification.
        /// </summary>
        public static void EventStatusFire(int AxIndex)
        {
            if (_rStatus != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rStatus, AxIndex, new EventArgs());
                }
                else
                {
                    _rStatus(AxIndex, new EventArgs());
                }
            }
        }

        public delegate void EventMtnDisDelegate(int AxIndex, EventArgs e);

        public static event EventMtnDisDelegate EventMtnDis
        {
            add { _rMtnDis += value; }
            remove { _rMtnDis -= value; }
        }

        private static void EventMtnDisFire(int AxIndex)
        {
            if (_rMtnDis != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rMtnDis, AxIndex, new EventArgs());
                }
                else
                {
                    _rMtnDis(AxIndex, new EventArgs());
                }
            }
        }

        public delegate void EventAxisLockDelegate(int AxIndex, EventArgs e);

        public static event EventAxisLockDelegate EventAxisLock
        {
            add { _rAxisLock += value; }
            remove { _rAxisLock -= value; }
        }

        private static void EventAxisLockFire(int AxIndex)
        {
            if (_rAxisLock != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rAxisLock, AxIndex, new EventArgs());
                }
                else
                {
                    _rAxisLock(AxIndex, new EventArgs());
                }
            }
        }

        public delegate void EventAxisDiamDelegate(int AxIndex, EventArgs e);

        public static event EventAxisDiamDelegate EventAxisDiam
        {
            add { _rAxisDiam += value; }
            remove { _rAxisDiam -= value; }
        }

        private static void EventAxisDiamFire(int AxIndex)
        {
            if (_rAxisDiam != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rAxisDiam, AxIndex, new EventArgs());
                }
                else
                {
                    _rAxisDiam(AxIndex, new EventArgs());
                }
            }
        }

        public delegate void EventVisibleDelegate(int AxIndex, EventArgs e);

        public static event EventVisibleDelegate EventVisible
        {
            add { _rVisible += value; }
            remove { _rVisible -= value; }
        }

        private static void EventVisibleFire(int AxIndex)
        {
            if (_rVisible != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rVisible, AxIndex, new EventArgs());
                }
                else
                {
                    _rVisible(AxIndex, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Allocates each array only while it is null, so repeated calls keep existing contents.
        /// The lengths are fixed by Direct.Config.NumberOfAxes at the first call.
        /// </summary>
        public static void InitVariablesOnly()
        {
            if (AxData == null)
            {
                AxData = new Direct.Measure.Axes.tAxData[Direct.Config.NumberOfAxes];
            }

            if (AxDataOld == null)
            {
                AxDataOld = new Direct.Measure.Axes.tAxData[Direct.Config.NumberOfAxes];
            }

            if (AxInfo == null)
            {
                AxInfo = new Direct.Measure.Axes.tAxInfo[Direct.Config.NumberOfAxes];
            }
        }

        /// <summary>
        /// Must run before any refresh, since both refresh paths index AxData and AxDataOld
        /// directly. Parameters.Params.ArrayAxisUsed must hold at least NumberOfAxes entries.
        /// </summary>
        public static void Init()
        {
            InitVariablesOnly();

            for (int i = 0; i < Direct.Config.NumberOfAxes; i++)
            {
                //Sichtbarkeit einstellen
                if (Parameters.Params.ArrayAxisUsed[i])
                {
                    // Setting Visible true in both arrays for a used axis means the first refresh
                    // fires EventVisible only if the controller reports the axis hidden.
                    AxData[i].Visible = true;
                    AxDataOld[i].Visible = true;
                }
                else
                {
                    // For an unused axis only AxData is cleared. AxDataOld keeps its default, and
                    // no refresh ever reads that axis again.
                    AxData[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Chooses the read path. A local INtime connection always reads axis by axis. Any other
        /// interface uses the batched read only in HMI client mode, and the single read otherwise.
        /// </summary>
        public static void RefreshAx()
        {
            //Auslesen
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                RefreshAxSingle();
            }
            else
            {
                if (Direct.Config.HMIClientMode)
                {
                    RefreshAxMulti();
                }
                else
                {
                    RefreshAxSingle();
                }
            }
        }

        /// <summary>
        /// Reads each used axis in index order, updates AxData and AxDataOld, and fires change
        /// events. After the loop it publishes the whole AxData array.
        /// </summary>
        public static void RefreshAxSingle()
        {
            // One scratch struct is reused for every axis. It is a value type, so assigning it
            // into AxData copies it.
            Direct.Measure.Axes.tAxData Data = new Direct.Measure.Axes.tAxData();

            //Auslesen
            for (int i = 0; i < Direct.Config.NumberOfAxes; i++)
            {
                if (Parameters.Params.ArrayAxisUsed[i])
                {
                    byte iRes = 0;
                    // On a local INtime connection the record is copied straight out of shared
                    // memory, and the read counts as successful. Every other interface goes
                    // through GetAxData, whose byte result decides success.
                    if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                    {
                        unsafe
                        {
                            var p = AxesInternal.GetPtrAxData(i);
                            // A null pointer ends the whole refresh at once. Later axes are not
                            // read, and EventAxData is not raised for this cycle.
                            if (p != null) Data = *AxesInternal.GetPtrAxData(i);
                            else return;
                        }
                        iRes = 1;
                    }
                    else
                    {
                        iRes = Direct.Measure.Axes.GetAxData(ref Data, i);
                    }

                    // A zero result leaves both AxData[i] and AxDataOld[i] untouched, so no events
                    // fire for that axis this cycle.
                    if (Convert.ToBoolean(iRes))
                    {
                        //Auslesen ok
                        AxData[i] = Data;

                        // AxDataOld is updated before each event fires, so a handler that reads
                        // AxDataOld already sees the new value.
                        if (AxData[i].RefOk != AxDataOld[i].RefOk)
                        {
                            AxDataOld[i].RefOk = AxData[i].RefOk;
                            EventRefOkFire(i);
                        }

                        // A Visible change also counts as a status change. For example, if only
                        // Visible goes from true to false, EventVisible fires first and
                        // EventStatus right after it.
                        if (AxData[i].Status != AxDataOld[i].Status || AxData[i].Visible != AxDataOld[i].Visible)
                        {
                            AxDataOld[i].Status = AxData[i].Status;

                            if (AxData[i].Visible != AxDataOld[i].Visible)
                            {
                                AxDataOld[i].Visible = AxData[i].Visible;
                                EventVisibleFire(i);
                            }
                            EventStatusFire(i);
                        }

                        if (AxData[i].MtnDis != AxDataOld[i].MtnDis)
                        {
                            AxDataOld[i].MtnDis = AxData[i].MtnDis;
                            EventMtnDisFire(i);
                        }

                        if (AxData[i].Lock != AxDataOld[i].Lock)
                        {
                            AxDataOld[i].Lock = AxData[i].Lock;
                            EventAxisLockFire(i);
                        }

                        if (AxData[i].Diam != AxDataOld[i].Diam)
                        {
                            AxDataOld[i].Diam = AxData[i].Diam;
                            EventAxisDiamFire(i);
                        }

                        // Only the rising edge false→true raises EventAxNeedSave, always with need
                        // = true. The falling edge is recorded silently by the assignment below,
                        // so the next rising edge fires again.
                        if (AxData[i].NeedSave && !AxDataOld[i].NeedSave)
                        {
                            EventAxNeedSaveFire(true, i);
                        }
                        AxDataOld[i].NeedSave = AxData[i].NeedSave;
                    }
                }
            }

            //Senden
            if (_axDataEvent != null)
            {
                // Subscribers receive the live AxData array, not a copy, so changes they make are
                // visible to the next refresh.
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_axDataEvent, AxData);
                }
                else
                {
                    _axDataEvent(AxData);
                }
            }
        }

        /// <summary>
        /// Batched variant. It builds compact arrays holding only the used axes, fetches them in
        /// one AxesSerialize call, and then maps each compact slot back to its axis index.
        /// Parameters.Params.AxisUsedNum must equal the number of true entries in ArrayAxisUsed, or
        /// the compact arrays overflow.
        /// </summary>
        public static void RefreshAxMulti()
        {
            var Data = new Direct.Measure.Axes.tAxData[Parameters.Params.AxisUsedNum];
            var DataArray = new int[Parameters.Params.AxisUsedNum];

            // i2 is the compact slot counter. With ArrayAxisUsed = {true, false, true}, DataArray
            // becomes {0, 2}, so slot 0 is axis 0 and slot 1 is axis 2.
            int i2 = 0;
            //Auslesen
            for (int i = 0; i < Direct.Config.NumberOfAxes; i++)
            {
                if (Parameters.Params.ArrayAxisUsed[i])
                {
                    Data[i2] = new Direct.Measure.Axes.tAxData();
                    DataArray[i2++] = i;
                }
            }

            // Returns one success byte per compact slot, in the same order as DataArray.
            byte[] iRes = Direct.Measure.AxesSerialize.GetAxData(DataArray, ref Data);

            // When the result is null, no axis is updated, but EventAxData still fires below with
            // the unchanged AxData.
            if (iRes != null)
            {
                i2 = 0;
                for (int i = 0; i < Direct.Config.NumberOfAxes; i++)
                {
                    if (Parameters.Params.ArrayAxisUsed[i])
                    {
                        // The second pass walks the used axes in the same order as the first, so
                        // iRes[i2] and Data[i2] belong to axis i.
                        if (Convert.ToBoolean(iRes[i2]))
                        {
                            //Auslesen ok
                            AxData[i] = Data[i2];

                            if (AxData[i].RefOk != AxDataOld[i].RefOk)
                            {
                                AxDataOld[i].RefOk = AxData[i].RefOk;
                                EventRefOkFire(i);
                            }

                            if (AxData[i].Status != AxDataOld[i].Status || AxData[i].Visible != AxDataOld[i].Visible)
                            {
                                AxDataOld[i].Status = AxData[i].Status;

                                if (AxData[i].Visible != AxDataOld[i].Visible)
                                {
                                    AxDataOld[i].Visible = AxData[i].Visible;
                                    EventVisibleFire(i);
                                }
                                EventStatusFire(i);
                            }

                            if (AxData[i].MtnDis != AxDataOld[i].MtnDis)
                            {
                                AxDataOld[i].MtnDis = AxData[i].MtnDis;
                                EventMtnDisFire(i);
                            }

                            if (AxData[i].Lock != AxDataOld[i].Lock)
                            {
                                AxDataOld[i].Lock = AxData[i].Lock;
                                EventAxisLockFire(i);
                            }

                            if (AxData[i].Diam != AxDataOld[i].Diam)
                            {
                                AxDataOld[i].Diam = AxData[i].Diam;
                                EventAxisDiamFire(i);
                            }

                            if (AxData[i].NeedSave && !AxDataOld[i].NeedSave)
                            {
                                EventAxNeedSaveFire(true, i);
                            }
                            AxDataOld[i].NeedSave = AxData[i].NeedSave;
                        }
                        // i2 advances for every used axis, even when its read failed, so the slots
                        // stay aligned with DataArray.
                        i2++;
                    }
                }
            }
            
            //Senden
            if (_axDataEvent != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_axDataEvent, AxData);
                }
                else
                {
                    _axDataEvent(AxData);
                }
            }
        }
    }
}
