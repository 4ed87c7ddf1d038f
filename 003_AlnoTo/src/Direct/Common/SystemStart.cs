/*
 * Controls the real-time (RT) system from a host program: loading it with progress reporting,
 * starting, stopping and resetting it, reading its configuration and version, and setting server,
 * program and macro paths. Each `SystemStart` method checks `Config.HMIClientMode` on every call.
 * In client mode it forwards to `SystemStartSerialize`; otherwise it calls into `NCTrt.dll`,
 * `NCTrtlib.dll` or `NCTrtch.dll` through `SystemStartDLL`. Some operations exist in one mode
 * only: the other mode returns a fixed value (-1, 0 or false) without calling anything. Loading is
 * started with `StartLoadRT`, and its progress can be read through the callback or polled with
 * `GetRtLoader_Status` and `GetModuleLoadState`.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
    /// <summary>
    /// <b>High level methods and enums to control the RT and starting of the RT.</b>
    /// </summary>
    public class SystemStart
    {
        /// <summary>
        /// Module IDs reported while the RT loads. Values 0 to 13 are load steps, 100 to 109 cover
        /// the NV groups, and 999 marks completion. The int base type matters because
        /// GetRtLoader_Status passes this enum by ref to native code as a 4-byte integer.
        /// </summary>
        public enum eRTModule : int
        {
            NoActiveModule = 0,
            Params = 1,
            WorkOffs = 2,
            MillOffs = 3,
            TurnOffs = 4,
            TurnOffsII = 5,
            PLCThread = 6,
            InitSys = 7,
            RtThread = 8,
            MacroComments = 9,
            Tooldatas = 10,
            PLCReadName = 11,
            PLCLoad = 12,
            InitChannels = 13,
            NVRAM = 100,
            NVConfig = 101,
            NVMacro = 102,
            NVPos = 103,
            NVTimers = 104,
            NVCounters = 105,
            NVPWR = 106,
            NVLubr = 107,
            NVSpLife = 108,
            NVToolLife = 109,
            Completed = 999
        }


        /// <summary>
        /// Progress callback handed to the native loader in StartLoadRT. If native code keeps the
        /// function pointer after the call returns, the caller must keep the delegate instance
        /// referenced, because the garbage collector may otherwise collect it and invalidate the
        /// pointer.
        /// </summary>
        public delegate void DelegatedModLoadStatus(int ActTextNum, int ActStepMain, int ActStepSub, int MaxStepsMain, int MaxStepsSub);



        /// <summary>
        /// Returns nothing in either mode, so the caller gets no indication of whether the reset
        /// succeeded.
        /// </summary>
        public static void HardwareReset()
        {
            if (Config.HMIClientMode)
            {
                SystemStartSerialize.HardwareReset();
            }
            else
            {
                SystemStartDLL.HardwareReset();
            }
        }

        /// <summary>
        /// Passed by ref to native GetRtConfig in local mode. C# structs default to sequential
        /// layout, so field order and each field's width (sbyte 1, short 2, int 4, double 8) must
        /// match the native record exactly. Reordering or retyping a field shifts every field after
        /// it.
        /// </summary>
        public struct tRtConfig
        {
            public sbyte NumberOfRtCPUs;
            /// <summary>
            /// U1 marshals this bool as a single byte, where the default marshaling would use four.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)] public bool NvRam;
            public sbyte NumberOfChannels;
            public sbyte LimitOfChannels;
            public short NumberOfWaitMCodes;
            public sbyte NumberOfIptAxes;
            public short NumberOfAxes;
            public short LimitOfAxes;
            public sbyte NumberOfSpindles;
            public sbyte LimitOfSpindles;
            public sbyte NumberOfRanges;
            public int NumberOfParams;
            public sbyte NumberOfPosSwitch;
            public sbyte NumberOfMachineGroups;
            public short NumberOfPLCConst;
            public int NumberOfTools;
            public int NumberOfToolOffset;
            public sbyte NumberOfWorkOffset;
            public short NumberOfSubWorkOffset;
            public short NumberOfDynWorkOffset;
            public short NumberOfRotatedPlane;
            public int NumberOfPoints3DComp;
            public int NumberOfCompenPoint;
            public short NumberOfCharsInStrPar;
            public double MaxOvr;

            public int TimeSlice;
            public int PlcPeriod;
            public int PlcLimit;
            public int PlcMemSize;
            public int PlcInpSize;
            public int PlcOutSize;
            public int PlcNVRSize;
            public int PlcBitInpSize;
            public int PlcAnInpSize;
            public int PlcBitOutSize;
            public int PlcAnOutSize;
            public sbyte PlcKeybNumber;

            public sbyte PlcHwNumber;
            public int PlcMsgSize;
            public int PlcTmpSize;
            public int PlcNrOfLevels;
            public int TouchNr;
        }

        /// <summary>
        /// Fills oConfig in place and returns the int status from whichever path was taken.
        /// </summary>
        public static int GetRtConfig(ref tRtConfig oConfig)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetRtConfig(ref oConfig);
            }
            else
            {
                return SystemStartDLL.GetRtConfig(ref oConfig);
            }
        }

        public static int GetConfigRtParam(int index)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetConfigRtParam(index);
            }
            else
            {
                return SystemStartDLL.GetConfigRtParam(index);
            }
        }

        /// <summary>
        /// Both ref strings are replaced by what the call returns; the bool result comes from the
        /// native or serialized call.
        /// </summary>
        public static bool GetServerDirName(ref string oServerPath, ref string oClientPath)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetDirName(ref oServerPath, ref oClientPath);
            }
            else
            {
                // The native side writes both paths into 260-character buffers (as the serialized
                // record holds them), which are copied back into oServerPath and oClientPath.
                System.Text.StringBuilder sbServer = new System.Text.StringBuilder(260);
                System.Text.StringBuilder sbClient = new System.Text.StringBuilder(260);
                bool result = SystemStartDLL.GetDirName(sbServer, sbClient);
                // ToString yields the characters the native side wrote, up to the builder's
                // length.
                oServerPath = sbServer.ToString();
                oClientPath = sbClient.ToString();
                return result;
            }
        }

        /// <summary>
        /// Only client mode forwards the shutdown code; locally this returns -1 without calling
        /// anything.
        /// </summary>
        public static int Shutdown(int iCode)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.SetShutdown(iCode);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Only local mode starts loading; client mode returns -1 at once and never invokes the
        /// callback.
        /// </summary>
        public static int StartLoadRT(DelegatedModLoadStatus pModLoadStatusFunc)
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
            {
                // The first native argument is always IntPtr.Zero; only the progress callback is
                // supplied.
                return SystemStartDLL.StartLoadRt(IntPtr.Zero, pModLoadStatusFunc);
            }
        }

        /// <summary>
        /// Polling alternative to the callback: the five ref values receive the current module and
        /// the main and sub step counters, for example main step 3 of 9 and sub step 1 of 4.
        /// </summary>
        public static int GetRtLoader_Status(ref eRTModule ActModuleID, ref int ActStepMain, ref int ActStepSub, ref int MaxStepsMain, ref int MaxStepsSub)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetRtLoader_Status(ref ActModuleID, ref ActStepMain, ref ActStepSub,ref MaxStepsMain,ref MaxStepsSub);
            }
            else
            {
                return SystemStartDLL.GetRtLoader_Status(ref ActModuleID, ref ActStepMain, ref ActStepSub, ref MaxStepsMain, ref MaxStepsSub);
            }
        }

        /// <summary>
        ///Query Module Load State
        /// </summary>
        public static int GetModuleLoadState(eRTModule iModuleID)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetModuleLoadState(iModuleID);
            }
            else
            {
                return SystemStartDLL.GetModuleLoadState(iModuleID);
            }
        }

        #region RUN RT

        /// <summary>
        /// PingPongOn and PingPongOff are a pair with no return value in either mode.
        /// </summary>
        public static void PingPongOn()
        {
            if (Config.HMIClientMode)
            {
                SystemStartSerialize.PingPongOn();
            }
            else
            {
                SystemStartDLL.PingPongOn();
            }
        }

        public static void PingPongOff()
        {
            if (Config.HMIClientMode)
            {
                SystemStartSerialize.PingPongOff();
            }
            else
            {
                SystemStartDLL.PingPongOff();
            }
        }

        /// <summary>
        /// The native StartRtAPI returns an int, but this wrapper is void, so that status is
        /// discarded; StopRt does the same.
        /// </summary>
        public static void StartRt()
        {
            if (Config.HMIClientMode)
            {
                SystemStartSerialize.StartRt();
            }
            else
            {
                SystemStartDLL.StartRt();
            }
        }

        public static void StopRt()
        {
            if (Config.HMIClientMode)
            {
                SystemStartSerialize.StopRt();
            }
            else
            {
                SystemStartDLL.StopRt();
            }
        }

        public static int LoadConfig()
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.LoadConfig();
            }
            else
            {
                return SystemStartDLL.LoadConfig();
            }
        }
        #endregion

        /// <summary>
        /// The bool result and the state written to oValue are separate: the first is the call's
        /// own result and the second is the value read.
        /// </summary>
        public static bool GetServerIsRun(ref bool oValue)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetServerIsRun(ref oValue);
            }
            else
            {
                return SystemStartDLL.GetServerIsRun(ref oValue);
            }
        }

        public static bool SetServerIsRun(bool iNewVal)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.SetServerIsRun(iNewVal);
            }
            else
            {
                return SystemStartDLL.SetServerIsRun(iNewVal);
            }
        }

        public static bool SetServerDirName(string iServerPath, string iClientPath)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.SetDirName(iServerPath,iClientPath);
            }
            else
            {
                return SystemStartDLL.SetDirName(iServerPath, iClientPath);
            }
        }

        public static byte SetSystemMacros(int ch, [MarshalAs(UnmanagedType.LPWStr)] string path)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.SetSystemMacros(ch, path);
            }
            else
            {
                return SystemStartDLL.SetSystemMacros(ch, path);
            }
        }

        public static byte SetDefaultProgPath([MarshalAs(UnmanagedType.LPWStr)] string path)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.SetDefaultProgPath(path);
            }
            else
            {
                return SystemStartDLL.SetDefaultProgPath(path);
            }
        }

        /// <summary>
        /// Local path: native code fills four ints and a 64-bit FILETIME value. For example,
        /// {2,1,0,5} becomes version 2.1.0.5. The Version constructor throws if any component is
        /// negative, and FromFileTimeUtc throws if tempDate is negative; a zero tempDate gives the
        /// FILETIME epoch.
        /// </summary>
        public static int GetRtVersion(out Version oVersion, out DateTime oBuildDate)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetRtVersion(out oVersion, out oBuildDate);
            }
            else
            {
                int[] ver = new int[4];
                long tempDate = 0;
                int ret = SystemStartDLL.GetRtVersion(ver, ref tempDate);
                oVersion = new Version(ver[0],ver[1],ver[2],ver[3]);
                oBuildDate = DateTime.FromFileTimeUtc(tempDate);
                return ret;
            }
        }

        /// <summary>
        /// Locally this returns 0 and leaves oPath unchanged; only client mode fetches a path.
        /// GetConfigPath below behaves the same way.
        /// </summary>
        public static int GetDefaultProgPath(ref string oPath)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetDefaultProgPath(ref oPath);
            }
            else
            {
                return 0;
            }
        }

        public static int GetConfigPath(ref string oPath)
        {
            if (Config.HMIClientMode)
            {
                return SystemStartSerialize.GetConfigPath(ref oPath);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Only local mode sets the three folders; client mode returns false without a call.
        /// </summary>
        public static bool SetConfigFolderPath(string iConfigPath,string iProgramsFolder,string iSystemMacrosFolder)
        {
            if (Config.HMIClientMode)
            {
                return false;
            }
            else
            {
                return SystemStartDLL.SetConfigFolderPath(iConfigPath, iProgramsFolder, iSystemMacrosFolder);
            }
        }

        /// <summary>
        /// Only local mode starts the message log; client mode returns -1.
        /// </summary>
        public static int StartMsgLog()
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
            {
                return SystemStartDLL.StartMsgLog();
            }
        }
    }

    /// <summary>
    /// RT Start DLL impl
    /// </summary>
    class SystemStartDLL
    {
        /// <summary>
        /// Imports are split across three native libraries: NCTrt.dll for loading and running the
        /// RT, NCTrtlib.dll for server state and paths, and NCTrtch.dll for per-channel macro and
        /// program paths.
        /// </summary>
        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static void HardwareReset();

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int GetConfigRtParam(int index);

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int GetRtConfig(ref SystemStart.tRtConfig oConfig);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public extern static bool GetDirName([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder oServerPath, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder oClientPath);

        // TASK LOADER START
        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int GetRtLoader_Status(ref SystemStart.eRTModule ActTextNum, ref int ActStepMain, ref int ActStepSub, ref int MaxStepsMain, ref int MaxStepsSub);

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int GetModuleLoadState(SystemStart.eRTModule iModuleID);

        /// <summary>
        /// EntryPoint maps this method to the export MainLoadNC; StartRtAPI, StopRtAPI,
        /// LoadConfigAPI, GetRtVersion_API and StartMsgLogAPI below are mapped the same way.
        /// </summary>
        [DllImport("NCTrt.dll", EntryPoint = "MainLoadNC", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int StartLoadRt(IntPtr pFuncPtr, SystemStart.DelegatedModLoadStatus pModLoadStatusPtr);
        // TASK LOADER END

        // RUN RT and EXIT RT SATRT
        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static void PingPongOn();

        [DllImport("NCTrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static void PingPongOff();

        [DllImport("NCTrt.dll", EntryPoint = "StartRtAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int StartRt();

        [DllImport("NCTrt.dll", EntryPoint = "StopRtAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int StopRt();

        [DllImport("NCTrt.dll", EntryPoint = "LoadConfigAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int LoadConfig();

        /// <summary>
        /// U1 on both the return and the ref parameter marshals each bool as one byte.
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public extern static bool GetServerIsRun([MarshalAs(UnmanagedType.U1)] ref bool oState);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public extern static bool SetServerIsRun([MarshalAs(UnmanagedType.U1)] bool iNewVal);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public extern static bool SetDirName([MarshalAs(UnmanagedType.LPWStr)] string iServerPath, [MarshalAs(UnmanagedType.LPWStr)] string iClientPath);

        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static byte SetSystemMacros(int ch, [MarshalAs(UnmanagedType.LPWStr)] string path);

        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static byte SetDefaultProgPath([MarshalAs(UnmanagedType.LPWStr)] string path);

        /// <summary>
        /// LPArray passes the four-element array as a pointer to its first int; native code must
        /// not write more than four values.
        /// </summary>
        [DllImport("NCTrt.dll", EntryPoint = "GetRtVersion_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int GetRtVersion([MarshalAs(UnmanagedType.LPArray)] int[] oVersion,ref Int64 oBuildDate);

        /// <summary>
        /// CharSet.Unicode sends the three strings as UTF-16. The bool return has no MarshalAs
        /// attribute, so it uses the default 4-byte BOOL marshaling.
        /// </summary>
        [DllImport("NCTrtlib.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static bool SetConfigFolderPath(String iConfigPath, String iProgramsFolder, String iSystemMacrosFolder);

        [DllImport("NCTrt.dll", EntryPoint = "StartMsgLogAPI", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public extern static int StartMsgLog();
    }
}
