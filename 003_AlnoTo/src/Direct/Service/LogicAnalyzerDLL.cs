/*
 * Declares P/Invoke entry points into the native NCTrtplc.dll for a logic-analyzer service:
 * configuring sources, resetting parameters, starting and stopping capture, and reading trigger
 * state, timing, buffer size and captured data. Every import uses the Cdecl calling convention and
 * SetLastError, so Marshal.GetLastWin32Error can be read right after a call. Entry names and
 * parameter lists match the public methods of LogicAnalyzerSerialize, except that GetAnalMultiData
 * here takes a raw IntPtr buffer where the serialized form takes a managed Int32 array.
 */
using System;
using System.Runtime.InteropServices;
namespace AlnoTo.Direct.Service
{
    /// <summary>
    /// The class holds only static extern declarations and no state, so each call goes straight to
    /// the native library with nothing cached between calls.
    /// </summary>
    internal class LogicAnalyzerDLL
    {
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalData(
            int index
        );
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void SetAnalSource(
            int index, int id, int p1, int p2, bool trig, bool isTrue
        );
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void ResetAnalParameters();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void StartAnal();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void StopAnal();
        
        /// <summary>
        /// UnmanagedType.U1 makes the return a one-byte bool; without it the marshaller would read
        /// a four-byte Win32 BOOL. The same attribute is used on every bool-returning import in
        /// this class.
        /// </summary>
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetAnalTrig();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetAnalReady();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalTrigTime();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalStopTime();

        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetSizeOfAnalPuff();

        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetAnalStart();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalTime();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalCycle();
        
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetAnalUsed(int index);

        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern void SetAnalTime(bool plc);
        
        /// <summary>
        /// oUsed is passed by reference, so the native side writes its value into the caller's
        /// variable, while the Int32 result comes back separately as the return value.
        /// </summary>
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalUsedAll(ref UInt32 oUsed);
        
        /// <summary>
        /// oData is an unmanaged buffer supplied and owned by the caller, which must stay valid for
        /// the whole call; ioNumbOfData is passed by reference in both directions, and oTrigTime is
        /// written through its reference.
        /// </summary>
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalMultiData(int iStartIndex, ref Int32 ioNumbOfData, IntPtr oData, ref Int32 oTrigTime);
        
        /// <summary>
        /// The three bool out parameters are marshalled as single bytes, like the U1 returns above,
        /// and all five values arrive through references alongside the Int32 return.
        /// </summary>
        [DllImport("NCTrtplc.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern Int32 GetAnalTimeAndPos(ref Int32 oTime, ref Int32 oTrigTime, [MarshalAs(UnmanagedType.U1)] ref bool oTrigd, [MarshalAs(UnmanagedType.U1)] ref bool oReady, [MarshalAs(UnmanagedType.U1)] ref bool oAnalStarted);
    }
}
