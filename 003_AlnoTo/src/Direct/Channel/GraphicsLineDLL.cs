/*
 * Declares the native entry points in NCTrtch.dll that GraphicsLine calls when
 * Config.HMIClientMode is false; otherwise GraphicsLine routes the same operations through
 * GraphicsLineSerialize. Every declaration uses the cdecl convention and SetLastError, so
 * Marshal.GetLastWin32Error can be read right after a call.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    class GraphicsLineDLL
    {
        #region Export from NCTrtch (.dll)
        /// <summary>
        /// Fills one vector per call. GraphicsLine.GetGraphVector calls it repeatedly and stops at
        /// the first zero result, taking that index as the count read. CGraphVector holds only
        /// blittable fields, so the native side writes straight into the caller's struct.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetCGraphVector", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetCGraphVector(int ch, ref GraphicsLine.CGraphVector Coords);

        /// <summary>
        /// Takes a start vector ID and also reports a clear count through oClearCount.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetGraphVector", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGraphVector(int iCh, uint iStartVectorId, ref GraphicsLine.CGraphVector oCoords, ref ushort oClearCount);

        [DllImport("NCTrtch.dll", EntryPoint = "ClearGraphPuff", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte ClearGraphPuff(int ch);

        /// <summary>
        /// The Boolean ref parameter has no MarshalAs, so it crosses as a four-byte BOOL.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetGrapPuffDistance", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetGrapPuffDistance(int ch, ref int distance, ref Boolean wasClear, ref ulong fullpush);

        [DllImport("NCTrtch.dll", EntryPoint = "GotoFirstPuffItem", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GotoFirstPuffItem(int ch);

        [DllImport("NCTrtch.dll", EntryPoint = "SetGraphStateG40", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetGraphStateG40(int ch, Boolean state);

        [DllImport("NCTrtch.dll", EntryPoint = "SetGraphStateG53", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetGraphStateG53(int ch, Boolean state);

        /// <summary>
        /// U1 reads the native result as a single byte instead of the default four-byte BOOL.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetGraphStateParallel", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]
        public static extern Boolean SetGraphStateParallel(int ch, Boolean state);

        [DllImport("NCTrtch.dll", EntryPoint = "SetGraphAutoClear", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetGraphAutoClear(int ch, Boolean clear);

        /// <summary>
        /// enumGraphState marshals as its underlying byte type.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetGraphStates", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetGraphStates(int ch, GraphicsLine.enumGraphState index, Boolean setstate);

        [DllImport("NCTrtch.dll", EntryPoint = "GetGraphStates", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetGraphStates(int ch, GraphicsLine.enumGraphState index, ref Boolean getstate);

        /// <summary>
        /// GraphicsLine.GetGraphActColor returns this result unchanged; gcode is written through
        /// the ref.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetGraphActColor", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return:MarshalAs(UnmanagedType.U1)]
        public static extern bool GetGraphActColor(int ch, ref short gcode);

        [DllImport("NCTrtch.dll", EntryPoint = "SetGraphAxisMask", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetGraphAxisMask(int ch, int setXmask, int setYmask, int setZmask);

        [DllImport("NCTrtch.dll", EntryPoint = "GetGraphAxisMask", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetGraphAxisMask(int ch, ref int getXmask, ref int getYmask, ref int getZmask);

        /// <summary>
        /// Returns int rather than byte; GraphicsLine.GetGraphActVect passes it through unchanged.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetGraphActVect", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetGraphActVect(int iChIdx, ref GraphicsLine.CGraphVector oCoords);

        #endregion Export from NCTrtch (.dll)
    }
}
