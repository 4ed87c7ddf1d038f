/*
 * Maps a real-time shared memory block named "HMIAxM" and hands out typed pointers into it,
 * treating the block as an array of packed tAxAllInfo records, one per physical axis. Init looks
 * up and maps the block, but only for the local INtime interface, and stores the address of each
 * field within record 0. The GetPtr functions step from those addresses to the record of the
 * requested axis. Close clears the pointers and unmaps the block, so the returned pointers are
 * usable only between a successful Init and Close.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Measure
{
    static class AxesInternal
    {
        #region System Variables
        /// <summary>
        /// Process handle kept from Init and used for the shared memory lookup.
        /// </summary>
        static IntPtr hRtProcess = IntPtr.Zero;
        /// <summary>
        /// These four fields each hold the mapped base plus one field offset of tAxAllInfo, which
        /// is that field's address in record 0; they are zero until Init maps the block.
        /// </summary>
        static IntPtr ptrAxInfo = IntPtr.Zero;
        static IntPtr ptrAxData = IntPtr.Zero;
        static IntPtr ptrChPos = IntPtr.Zero;
        static IntPtr ptrChAllPos = IntPtr.Zero;
 
        // Structure Size
        static int SizeOfAxAllInfo = Marshal.SizeOf(typeof(tAxAllInfo));

        // NT Only
        static IntPtr ntxHMIAxMem = IntPtr.Zero;
        /// <summary>
        /// Mapped address of the block; Close checks it to decide whether there is anything to
        /// unmap.
        /// </summary>
        static IntPtr pHMIAxMem = IntPtr.Zero;
        #endregion

        #region System Structures
        // Axes Info
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct tAxAllInfo
        {
            /// <summary>
            /// Field order fixes the offsets Init computes, so reordering fields moves every
            /// address the GetPtr functions return.
            /// </summary>
            public Direct.Measure.Axes.tAxInfo AxInfo;
            public Direct.Measure.Axes.tAxData AxData;
            public Direct.Channel.Positions.tAxPosOffs ChPositions;
            public Direct.Channel.Positions.sAxisData ChAllPositions;
        }
        #endregion

        #region System Functions
        /// <summary>
        /// Address is the field's record-0 address plus SizeOfAxAllInfo times the axis index; with
        /// Pack = 1 the record size has no padding, e.g. a 200-byte record puts axis 3 at ptrAxInfo
        /// + 600. The index is not range-checked here and the base is zero before Init, so callers
        /// must stay within the mapped records.
        /// </summary>
        public static unsafe Direct.Measure.Axes.tAxInfo* GetPtrAxInfo(int iPhysAxis)
        {
            return (Direct.Measure.Axes.tAxInfo*)(ptrAxInfo + (SizeOfAxAllInfo * iPhysAxis)).ToPointer();
        }

        public static unsafe Direct.Measure.Axes.tAxData* GetPtrAxData(int iPhysAxis)
        {
            return (Direct.Measure.Axes.tAxData*)(ptrAxData + (SizeOfAxAllInfo * iPhysAxis)).ToPointer();
        }

        public static unsafe Direct.Channel.Positions.tAxPosOffs* GetPtrChPos(int iPhysAxis)
        {
            return (Direct.Channel.Positions.tAxPosOffs*)(ptrChPos + (SizeOfAxAllInfo * iPhysAxis)).ToPointer();
        }

        public static unsafe Direct.Channel.Positions.sAxisData* GetPtrChAllPos(int iPhysAxis)
        {
            return (Direct.Channel.Positions.sAxisData*)(ptrChAllPos + (SizeOfAxAllInfo * iPhysAxis)).ToPointer();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Does nothing for other interface types; if mapping returns zero, the field pointers keep
        /// their previous values, which are zero on a first call.
        /// </summary>
        public static void Init(IntPtr iINtimeProcessHandle)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                hRtProcess = iINtimeProcessHandle;
                // HMIAxM
                ntxHMIAxMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, "HMIAxM", 5000);
                pHMIAxMem = INtime.ntxAPI.MapRtSharedMemoryEx(ntxHMIAxMem, 65540);
                if (pHMIAxMem != IntPtr.Zero)
                {
                    // Marshal.OffsetOf gives each field's byte offset inside the packed record.
                    ptrAxInfo = pHMIAxMem + (int)Marshal.OffsetOf(typeof(tAxAllInfo), "AxInfo");
                    ptrAxData = pHMIAxMem + (int)Marshal.OffsetOf(typeof(tAxAllInfo), "AxData");
                    ptrChPos = pHMIAxMem + (int)Marshal.OffsetOf(typeof(tAxAllInfo), "ChPositions");
                    ptrChAllPos = pHMIAxMem + (int)Marshal.OffsetOf(typeof(tAxAllInfo), "ChAllPositions");
                }
            }
        }

        public static void Close()
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                ptrAxInfo = IntPtr.Zero;
                ptrAxData = IntPtr.Zero;
                ptrChPos = IntPtr.Zero;
                ptrChAllPos = IntPtr.Zero;
                // The handle is cleared only together with a successful mapping.
                if (pHMIAxMem != IntPtr.Zero)
                {
                    INtime.ntxAPI.UnmapRtSharedMemory(pHMIAxMem);
                    pHMIAxMem = IntPtr.Zero;
                    ntxHMIAxMem = IntPtr.Zero;
                }
            }
        }
        #endregion
    }
}
