/*
 * Mirrors spindle state from the motion side into SpDataMem and raises one event per changed
 * field. SpindlesInternal maps a named shared-memory block for local INtime connections and
 * returns typed pointers into it. Spindles.Init allocates the mirror array. RefreshSp then reads
 * each used spindle, compares it with the stored copy, fires per-field events (also updating the
 * channel assignment in Parameters and the channel override event), and finally publishes the
 * whole array through EventSpData.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlnoTo.Direct.Measure;

namespace AlnoTo.Measure
{
    /// <summary>
    /// Holds the shared-memory handles for the local INtime connection. The pointers are valid only
    /// between Init and Close.
    /// </summary>
    internal static class SpindlesInternal
    {
        static IntPtr hRtProcess = IntPtr.Zero;
        //SharedMemory
        static IntPtr ntxHMISpMem = IntPtr.Zero, pHMISpMem = IntPtr.Zero;
        /// <summary>
        /// Stride of one spindle record in shared memory, taken from the marshalled size of
        /// tSpData.
        /// </summary>
        static readonly int SpAllStateSize = Marshal.SizeOf(typeof(Direct.Measure.Spindles.tSpData));

        public static unsafe Direct.Measure.Spindles.tSpData* GetPtrSpindelData(int iSpindle)
        {
            // Records are laid out back to back. Spindle 2 starts at pHMISpMem + 2 ×
            // SpAllStateSize. Before Init, or after Close, the base is zero and the pointer is not
            // usable.
            return (Direct.Measure.Spindles.tSpData*)(void*)(pHMISpMem + SpAllStateSize * iSpindle);
        }

        /// <summary>
        /// Has effect only for a local INtime interface. Other interfaces read spindles through
        /// Direct.Measure.Spindles.GetSpData and need no mapping.
        /// </summary>
        public static void Init(IntPtr iINtimeProcessHandle)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                hRtProcess = iINtimeProcessHandle;

                // Looks up the named shared-memory object in the given real-time process, then
                // maps it into this process.
                ntxHMISpMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, "HMISpM", 5000);
                pHMISpMem = INtime.ntxAPI.MapRtSharedMemoryEx(ntxHMISpMem, 65540u);
            }
        }

        public static void Close()
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                INtime.ntxAPI.UnmapRtSharedMemory(pHMISpMem);
                // Zeroing both handles after unmapping makes later GetPtrSpindelData results point
                // at address zero rather than at stale memory.
                pHMISpMem = IntPtr.Zero;
                ntxHMISpMem = IntPtr.Zero;
            }
        }
    }

    public class Spindles
    {
        //"Array" der Spindeln
        public static Direct.Measure.Spindles.tSpData[] SpDataMem;

        /// <summary>
        /// Backing delegates for the spindle events. As in the axis code, each Fire method invokes
        /// them on AutoRefresh.MainControl's UI thread when that control exists, and directly
        /// otherwise.
        /// </summary>
        private static SpDataDelegate _spDataEvent;
        private static EventSpCurValDelegate _rSpCurVal;
        private static EventSpCodeMDelegate _rSpCodeM;
        private static EventSpMyChannelDelegate _rSpMyChannel;
        private static EventSpNAktDelegate _rSpNAkt;
        private static EventSpOverRDelegate _rSpOverR;
        private static EventSpRangeDelegate _rSpRange;
        private static EventSpPhysNrDelegate _rSpPhysNr;
        private static EventSpStatusDelegate _rSpStatus;
        private static EventSpOvrDelegate _rSpOvrDis;

        public delegate void SpDataDelegate(Direct.Measure.Spindles.tSpData[] _spData);

        public static event SpDataDelegate EventSpData
        {
            add { _spDataEvent += value; }
            remove { _spDataEvent -= value; }
        }

        /// <summary>
        /// Allocates the mirror array only once, sized by Direct.Config.NumberOfSpindles. All
        /// fields start at their defaults, so the first refresh fires events for every non-default
        /// value it reads.
        /// </summary>
        public static void Init()
        {
            if (SpDataMem == null)
            {
                SpDataMem = new Direct.Measure.Spindles.tSpData[Direct.Config.NumberOfSpindles];
            }
        }

        //Refresh, = lesen + senden
        public static unsafe void RefreshSp()
        {
            // One scratch struct receives each spindle's record before it is compared with
            // SpDataMem[i].
            Direct.Measure.Spindles.tSpData Data = new Direct.Measure.Spindles.tSpData();

            //Auslesen
            for (int i = 0; i < Direct.Config.NumberOfSpindles; i++)
            {
                //es darf nur an den Kanälen gelesen werden, an denen auch eine Spindel definiert ist!
                if (Parameters.Params.ArraySpindlesUsed[i])
                {
                    byte iRes = 0;
                    if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                    {
                        // Copies the record straight out of mapped shared memory, and the read
                        // counts as successful. This requires SpindlesInternal.Init to have run.
                        Data = *SpindlesInternal.GetPtrSpindelData(i);
                        iRes = 1;
                    }
                    else
                    {
                        iRes = Direct.Measure.Spindles.GetSpData(ref Data, i);
                    }

                    // A failed read leaves SpDataMem[i] unchanged and fires nothing for that
                    // spindle.
                    if (Convert.ToBoolean(iRes))
                    {
                        if (Data.CurVal != SpDataMem[i].CurVal)
                        {
                            SpDataMem[i].CurVal = Data.CurVal;
                            // Events receive the spindle's own number minus one, not the loop
                            // index. A record with SpNr 3 fires with index 2 even if it sits in
                            // slot 0.
                            EventSpCurValFire(Data.SpNr - 1);
                        }
                        if (Data.MCode != SpDataMem[i].MCode)
                        {
                            SpDataMem[i].MCode = Data.MCode;
                            EventSpCodeMFire(Data.SpNr - 1);
                        }
                        if (Data.MyChannel != SpDataMem[i].MyChannel)
                        {
                            // A channel change is also written back to the spindle's parameters,
                            // so code reading Parameters.Params.Spindle sees the new channel
                            // before the event fires.
                            Parameters.Params.Spindle[i].Ch = Data.MyChannel;
                            SpDataMem[i].MyChannel = Data.MyChannel;
                            EventSpMyChannelFire(Data.SpNr - 1);
                        }
                        if (Data.NAkt != SpDataMem[i].NAkt)
                        {
                            SpDataMem[i].NAkt = Data.NAkt;
                            EventSpNAktFire(Data.SpNr - 1);
                        }
                        if (Data.OverR != SpDataMem[i].OverR)
                        {
                            SpDataMem[i].OverR = Data.OverR;
                            // Channels are 1-based here. MyChannel 1 raises the override event for
                            // channel index 0. A MyChannel of 0, or above NumberOfChannels, skips
                            // the channel event, but the spindle override event still fires.
                            if (Data.MyChannel - 1 > -1 && Data.MyChannel - 1 < Direct.Config.NumberOfChannels)
                            {
                                Channel.State.EventOverrideFire(Data.MyChannel - 1);
                            }
                            EventSpOverRFire(Data.SpNr - 1);
                        }
                        if (Data.Range != SpDataMem[i].Range)
                        {
                            SpDataMem[i].Range = Data.Range;
                            EventSpRangeFire(Data.SpNr - 1);
                        }
                        if (Data.SpNr != SpDataMem[i].SpNr)
                        {
                            SpDataMem[i].SpNr = Data.SpNr;
                            // The stored number is updated first, so the event index comes from
                            // the new SpNr.
                            EventSpPhysNrFire(Data.SpNr - 1);
                        }
                        if (Data.Status != SpDataMem[i].Status)
                        {
                            SpDataMem[i].Status = Data.Status;
                            EventSpStatusFire(Data.SpNr - 1);
                        }
                        if (Data.OvrDis != SpDataMem[i].OvrDis)
                        {
                            SpDataMem[i].OvrDis = Data.OvrDis;
                            EventSpOvrDisFire(Data.SpNr - 1);
                        }
                        // Replaces the whole stored record, including any fields not compared
                        // above, so SpDataMem[i] always equals the last successful read.
                        SpDataMem[i] = Data;
                    }
                }
            }

            //Senden
            if (_spDataEvent != null)
            {
                // Subscribers get the live SpDataMem array, covering used and unused spindles
                // alike.
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_spDataEvent, SpDataMem);
                }
                else
                {
                    _spDataEvent(SpDataMem);
                }
            }
        }

        public delegate void EventSpCurValDelegate(int SpIndex, EventArgs e);

        public static event EventSpCurValDelegate EventSpCurVal
        {
            add { _rSpCurVal += value; }
            remove { _rSpCurVal -= value; }
        }

        /// <summary>
        /// The Fire methods for spindles are public, so other code can raise these notifications
        /// outside RefreshSp with any index.
        /// </summary>
        public static void EventSpCurValFire(int SpIndex)
        {
            if (_rSpCurVal != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpCurVal, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpCurVal(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpCodeMDelegate(int SpIndex, EventArgs e);

        public static event EventSpCodeMDelegate EventSpCodeM
        {
            add { _rSpCodeM += value; }
            remove { _rSpCodeM -= value; }
        }

        public static void EventSpCodeMFire(int SpIndex)
        {
            if (_rSpCodeM != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpCodeM, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpCodeM(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpMyChannelDelegate(int SpIndex, EventArgs e);

        public static event EventSpMyChannelDelegate EventSpMyChannel
        {
            add { _rSpMyChannel += value; }
            remove { _rSpMyChannel -= value; }
        }

        public static void EventSpMyChannelFire(int SpIndex)
        {
            if (_rSpMyChannel != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpMyChannel, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpMyChannel(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpNAktDelegate(int SpIndex, EventArgs e);

        public static event EventSpNAktDelegate EventSpNAkt
        {
            add { _rSpNAkt += value; }
            remove { _rSpNAkt -= value; }
        }

        public static void EventSpNAktFire(int SpIndex)
        {
            if (_rSpNAkt != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpNAkt, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpNAkt(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpOverRDelegate(int SpIndex, EventArgs e);

        public static event EventSpOverRDelegate EventSpOverR
        {
            add { _rSpOverR += value; }
            remove { _rSpOverR -= value; }
        }

        public static void EventSpOverRFire(int SpIndex)
        {
            if (_rSpOverR != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpOverR, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpOverR(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpRangeDelegate(int SpIndex, EventArgs e);

        public static event EventSpRangeDelegate EventSpRange
        {
            add { _rSpRange += value; }
            remove { _rSpRange -= value; }
        }

        public static void EventSpRangeFire(int SpIndex)
        {
            if (_rSpRange != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpRange, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpRange(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpPhysNrDelegate(int SpIndex, EventArgs e);

        public static event EventSpPhysNrDelegate EventSpPhysNr
        {
            add { _rSpPhysNr += value; }
            remove { _rSpPhysNr -= value; }
        }

        public static void EventSpPhysNrFire(int SpIndex)
        {
            if (_rSpPhysNr != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpPhysNr, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpPhysNr(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpStatusDelegate(int SpIndex, EventArgs e);

        public static event EventSpStatusDelegate EventSpStatus
        {
            add { _rSpStatus += value; }
            remove { _rSpStatus -= value; }
        }

        public static void EventSpStatusFire(int SpIndex)
        {
            if (_rSpStatus != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpStatus, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpStatus(SpIndex, new EventArgs());
                }
            }
        }

        public delegate void EventSpOvrDelegate(int SpIndex, EventArgs e);

        public static event EventSpOvrDelegate EventSpOvrDis
        {
            add { _rSpOvrDis += value; }
            remove { _rSpOvrDis -= value; }
        }

        /// <summary>
        /// Raised when OvrDis changes. It follows the same UI-thread dispatch as the other spindle
        /// events.
        /// </summary>
        public static void EventSpOvrDisFire(int SpIndex)
        {
            if (_rSpOvrDis != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSpOvrDis, SpIndex, new EventArgs());
                }
                else
                {
                    _rSpOvrDis(SpIndex, new EventArgs());
                }
            }
        }
    }
}
