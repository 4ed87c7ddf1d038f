/*
 * Declares the managed entry points into two native runtime libraries, NCTrt.dll and NCTrtlib.dll,
 * so the rest of the program can query runtime state, feed a watchdog, read temperatures, drive
 * the beeper, work with NVRAM data and change the emulation speed. Each native export is named by
 * its C# method name unless an EntryPoint sets it. Data comes back mostly through ref parameters,
 * arrays and StringBuilder buffers that the native code fills in.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
	/// <summary>
	/// Holds only static extern declarations, so it is used through the class name and never
	/// instantiated; Cdecl is set on most entries so the caller clears the stack, matching the
	/// native exports.
	/// </summary>
	internal class StateDLL
	{
        /// <summary>
        /// The struct goes by reference, so the native side writes the runtime info straight into
        /// the caller's variable; SetLastError lets Marshal.GetLastWin32Error read the native error
        /// code after the call.
        /// </summary>
        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention=CallingConvention.Cdecl)]
        public static extern byte GetRtInfo (ref State.tRtInfo p);

        /// <summary>
        /// U1 marshals the native return as a one-byte bool rather than the default four-byte BOOL.
        /// </summary>
        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetRtStatus(ref State.tRtStatus oStatus);

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention=CallingConvention.Cdecl)]
        public static extern byte HMIWatchdog(Int32 HMIWDfeed);

        /// <summary>
        /// Gathers many readings in one native call, with each ref argument receiving its own
        /// output value, and feeds the HMI watchdog through iHMIWDfeed in the same call.
        /// </summary>
        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention=CallingConvention.Cdecl)]
		public static extern int GetRtMultiStatus(int iHMIWDfeed,
				ref State.tRtStatus oStatus,
				ref State.tRtInfo oInfo,
				ref byte oCpuTemp,
				ref byte oSysTemp,
				ref uint oPLCButtons,
				ref int oKeybLow,
				ref int oKeybHigh,
                ref Int16 oYaxley,
                ref Int16 oSpindleOvr,
                ref AlnoTo.Direct.PLC.PLCStates.tPLCOpenWindow oPLCOpnWin);

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention=CallingConvention.Cdecl)]
        public static extern void MaxTimeReset();
        /// <summary>
        /// CharSet does not change a bool argument, and with no SetLastError, GetLastWin32Error is
        /// not updated by this call.
        /// </summary>
        [DllImport("NCTrt.dll", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool SetConfigMOPlog(bool enable);
        [DllImport("NCTrt.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetConfigMOPlog(ref bool enable);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGroundState(Int32 value);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetGroundState();
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 SystemPowerModeChangedEvents(Int32 modeVal);
        /// <summary>
        /// oName gets back a raw native pointer, not a managed string, so the caller has to read
        /// the text from it with Marshal.
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetRtKeyInfo(ref UInt16 oStatus, ref UInt16 oNumber, ref IntPtr oName);

        /// <summary>
        /// Without a MarshalAs on the return, the bool is read as a four-byte Win32 BOOL; iLength
        /// is passed alongside the byte array.
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetBeepWave_API(byte[] iData, int iLength);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void PlayBeep();
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBeepEnable_API(bool enable);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetHwTemperature(ref byte cpuTemp, ref byte sysTemp);

        // Wrappery pro API z DLL

        [DllImport("NCTrt.dll", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        public static extern State.eBBOXCmdSt NV_SetDatHMI(int iCmd, [MarshalAs(UnmanagedType.LPWStr)] string iFileName, [MarshalAs(UnmanagedType.U1)] bool iCancel);

        /// <summary>
        /// oRes receives a second integer result next to the returned command status.
        /// </summary>
        [DllImport("NCTrt.dll", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        public static extern State.eBBOXCmdSt NV_GetSt(int iCmd, ref int oRes);

        /// <summary>
        /// No CharSet is given, so the StringBuilder is marshalled as an ANSI buffer whose size
        /// comes from its Capacity, and the native code may write into it.
        /// </summary>
        [DllImport("NCTrt.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern int NV_ExtGen(System.Text.StringBuilder ioNmb, [MarshalAs(UnmanagedType.U1)] bool iMode, [MarshalAs(UnmanagedType.U1)] bool iTest);

        [DllImport("NCTrt.dll", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        public static extern int GetEData(ref uint oVer, ref uint oSer, ref int oType, ref int oYear, ref int oCh, ref int oChTyp, ref int oAx, ref int oSp, ref uint oDat, ref long oDate, ref long oOffs);

        /// <summary>
        /// EntryPoint links this to the export NV_GetEBData, and with no CallingConvention the
        /// platform default (StdCall on Windows) is used.
        /// </summary>
        [DllImport("NCTrt.dll", EntryPoint = "NV_GetEBData", CharSet = CharSet.Unicode)]
        public static extern int GetEBData(ref UInt64 oData, int iId);

        [DllImport("NCTrt.dll", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetSer (ref uint oSer, ref int oType, ref int oYear);
        
        [DllImport("NCTrt.dll", CharSet = CharSet.Unicode, CallingConvention=CallingConvention.Cdecl)]
        public static extern int NV_GetDistN(System.Text.StringBuilder oData);

        /// <summary>
        /// The callback is marshalled as a function pointer, so the delegate instance must stay
        /// referenced for as long as native code may call it, or the garbage collector may collect
        /// it.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "NV_getTIMER", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern State.eResultVal getTIMER(State.eTimerTyp iType, [MarshalAs(UnmanagedType.FunctionPtr)]State.NVRAM_Callback_type LPCallBack,
            [MarshalAs(UnmanagedType.LPArray)] UInt64[] oData, [MarshalAs(UnmanagedType.LPArray)] byte[] oCRCData, uint iCh, uint iNumbOfData);
        [DllImport("NCTrtlib.dll", EntryPoint = "NV_setTIMER", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern State.eResultVal setTIMER(State.eTimerTyp iType, [MarshalAs(UnmanagedType.FunctionPtr)]State.NVRAM_Callback_type LPCallBack,
            [MarshalAs(UnmanagedType.LPArray)] UInt64[] iData, uint iCh, uint iNumbOfData);

        /// <summary>
        /// Returns the current emulation speed multiplier as a plain 32-bit integer.
        /// </summary>
        [DllImport("NCTrtlib.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetEmulSpeedMultiplier();
        [DllImport("NCTrtlib.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetEmulSpeedMultiplier(Int32 iMultiplier);

	}
}
