/*
 * Gives direct access to per-channel status records in a shared memory block of the real-time
 * process when the interface runs in INtimeLocal mode. Init maps the block and derives the start
 * address of each field in the first tChAllState record. The Get methods then add ChAllStateSize
 * times the channel index to reach the same field of a later channel. In any other interface mode
 * every method does nothing and the pointer getters return null. Close clears the cached addresses
 * and releases the mapping.
 */
using System;
using System.Runtime.InteropServices;

using static AlnoTo.Direct.Channel.GraphicsLine;


namespace AlnoTo.Channel
{
    internal class StateInternal
    {
        #region Struct speicher
        /// <summary>
        /// Address of the named field in the first channel's record; it stays zero until Init maps
        /// the block.
        /// </summary>
        private static IntPtr ptrState = IntPtr.Zero;
        private static IntPtr ptrGCodes = IntPtr.Zero;
        private static IntPtr ptrMCodes = IntPtr.Zero;
        private static IntPtr ptrCounters = IntPtr.Zero;
        private static IntPtr ptrSrchState = IntPtr.Zero;
        private static IntPtr hRtProcess = IntPtr.Zero;

        private static IntPtr ntxHMIChMem;
        private static IntPtr pHMIChMem;

        /// <summary>
        /// Marshaled size of one channel record, which is the stride between channels; for example,
        /// the State of channel 2 lies at ptrState + 2 * ChAllStateSize.
        /// </summary>
        private static readonly int ChAllStateSize = Marshal.SizeOf(typeof(tChAllState));

        #endregion /Struct speicher

        #region [show code] Pointer
        /// <summary>
        /// Returns a raw pointer into shared memory, not a copy, so reads see the live values.
        /// There is no range check on iChannel, and Init must already have mapped the block.
        /// </summary>
        public static unsafe Direct.Channel.State.tChState* GetPtrChState(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.State.tChState*)(void*)(ptrState + ChAllStateSize * iChannel);
            }
            return null;
        }

        /// <summary>
        /// Copies the G code block of the channel; outside INtimeLocal mode oGCodes stays as it is.
        /// </summary>
        public static void GetGCodes(int iChannel, ref Direct.Channel.State.ChGCode oGCodes)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                // Marshal.PtrToStructure copies the data, so later changes in shared memory do not
                // reach oGCodes.
                oGCodes = (Direct.Channel.State.ChGCode)Marshal.PtrToStructure(ptrGCodes + ChAllStateSize * iChannel, typeof(Direct.Channel.State.ChGCode));
            }
        }

        /// <summary>
        /// Same pattern as GetPtrChState, starting from the MCodes field.
        /// </summary>
        public static unsafe Direct.Channel.State.tMCode* GetPtrMCodes(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.State.tMCode*)(void*)(ptrMCodes + ChAllStateSize * iChannel);
            }
            return null;
        }

        public static unsafe Direct.Channel.TimersCounters.sTimersCounters* GetPtrCounters(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.TimersCounters.sTimersCounters*)(void*)(ptrCounters + ChAllStateSize * iChannel);
            }
            return null;
        }

        public static unsafe Direct.Channel.BlockSearch.BlockSearchState* GetPtrSrchState(int iChannel)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return (Direct.Channel.BlockSearch.BlockSearchState*)(void*)(ptrSrchState + ChAllStateSize * iChannel);
            }
            return null;
        }
        #endregion /Pointer

        #region [show code] Init / Close
        public static void Init(IntPtr iINtimeProcessHandle)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                hRtProcess = iINtimeProcessHandle;
                // The shared block is looked up by name in the given process before it can be
                // mapped.
                ntxHMIChMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, "HMIChM", 5000);
                pHMIChMem = INtime.ntxAPI.MapRtSharedMemoryEx(ntxHMIChMem, 65540u);
                // If mapping fails, the field addresses keep their previous values.
                if (pHMIChMem != IntPtr.Zero)
                {
                    // Marshal.OffsetOf gives each field's offset in the marshaled tChAllState
                    // layout, so that struct must match the layout used by the real-time side.
                    ptrState = new IntPtr(pHMIChMem.ToInt64() + Marshal.OffsetOf(typeof(tChAllState), "State").ToInt64());
                    ptrGCodes = new IntPtr(pHMIChMem.ToInt64() + Marshal.OffsetOf(typeof(tChAllState), "GCodes").ToInt64());
                    ptrMCodes = new IntPtr(pHMIChMem.ToInt64() + Marshal.OffsetOf(typeof(tChAllState), "MCodes").ToInt64());
                    ptrCounters = new IntPtr(pHMIChMem.ToInt64() + Marshal.OffsetOf(typeof(tChAllState), "Counters").ToInt64());
                    ptrSrchState = new IntPtr(pHMIChMem.ToInt64() + Marshal.OffsetOf(typeof(tChAllState), "SrchSt").ToInt64());
                }
            }
        }

        public static void Close()
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                // Addresses are cleared first; the handle is unmapped only while a mapping exists,
                // so a second Close skips the unmap.
                ptrState = IntPtr.Zero;
                ptrGCodes = IntPtr.Zero;
                ptrMCodes = IntPtr.Zero;
                ptrCounters = IntPtr.Zero;
                ptrSrchState = IntPtr.Zero;
                if (pHMIChMem != IntPtr.Zero)
                {
                    INtime.ntxAPI.UnmapRtSharedMemory(ntxHMIChMem);
                    pHMIChMem = IntPtr.Zero;
                    ntxHMIChMem = IntPtr.Zero;
                }
            }
        }
        #endregion /Init / Close

        #region [show code] eChannelModes

        /// <summary>
        /// Each mode is a separate bit, so modes combine with |; for example, AUTO | START is 0x81.
        /// </summary>
        [Flags]
        public enum eChannelModes
        {
            START = 0x1,
            STOP = 0x2,
            JOG = 0x4,
            INCR = 0x8,
            HNDL = 0x10,
            REFP = 0x20,
            EDIT = 0x40,
            AUTO = 0x80,
            MDI = 0x100,
            FLCK = 0x200,
            TAXF = 0x400,
            TRGAF = 0x800,
            TTCRF = 0x1000,
            TBLB = 0x2000,
            ABSOFF = 0x4000,
            TEST = 0x8000,
            MLCK = 0x10000,
            DRRUN = 0x20000,
            BKRST = 0x40000,
            BKRET = 0x80000,
            AHND = 0x100000
        }

        #endregion

        #region [show code] tChAllState
        /// <summary>
        /// One channel's record in shared memory. Field order and types decide the offsets used by
        /// Init and the stride ChAllStateSize, and the private GraphActPos also counts toward that
        /// size.
        /// </summary>
        public struct tChAllState
        {
            // true <=> Channel is enabled.
            public bool Enabled;

            public Direct.Channel.State.tChState State;

            public Direct.Channel.State.ChGCode GCodes;

            public Direct.Channel.State.tMCode MCodes;

            public Direct.Channel.TimersCounters.sTimersCounters Counters;

            public Direct.Channel.BlockSearch.BlockSearchState SrchSt;

            public Int16 INTDSearchListLen;

            // Actual position for graph.
            CGraphVector GraphActPos;
        }
        #endregion /tChAllState
    }
}
