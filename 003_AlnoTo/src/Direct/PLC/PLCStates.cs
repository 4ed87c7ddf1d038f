/*
 * Wraps PLC control and symbol queries behind two backends, chosen on each call by
 * Config.HMIClientMode. The queries cover start, stop, status, NVRAM save and load, symbol table
 * reads, command output, the PLC file name and an open-window callback. PLCStates is the public
 * facade. PLCStatesDLL binds VELRETORRtlib.dll and NCTrtplc.dll directly. PLCStatesSerialize packs
 * each call into a sequential struct tagged with a method ID from 30101 to 30110, sends it through
 * VELRETORInternal.Interface and copies the results back from the reply. Strings cross the native
 * path as Unicode pointers or caller buffers, and the serialized path as fixed inline character
 * arrays whose header lengths count bytes.
 */
using System.Runtime.InteropServices;
using System;

namespace AlnoTo.Direct.PLC
{
    /// <summary>
    /// Every method here except regPLCOpenWindowCmd has a client-mode counterpart in
    /// PLCStatesSerialize. regPLCOpenWindowCmd simply returns false in client mode.
    /// </summary>
    public class PLCStates
    {
        /// <summary>
        /// Table of PLC symbols
        /// get number of symbols (i=0)
        /// </summary>
        /// <remarks>PLCpath\\symboltable.inc: """F_abc""∙D_A200∙BYTE∙"comment";
        /// i=0 symbols number;
        /// i>0 i - symbol </remarks>
        /// <returns>option =0 -
        ///   option =1 - F variable
        ///   option =2 - D variable
        ///   option =2 - PB variable</returns>
        public static byte GetPlcSymb(uint i, ref string name, ref int index, ref int type, ref string comment)
        {
            // In client mode the whole call, string handling included, is done by
            // PLCStatesSerialize, so the pointer logic below never runs.
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.GetPlcSymb(i, ref name, ref index, ref type, ref comment);
            }
            // The native call hands back pointers to Unicode strings instead of filling managed
            // strings, so both pointers start as IntPtr.Zero and are converted below.
            IntPtr namePtr = IntPtr.Zero;
            IntPtr commentPtr = IntPtr.Zero;
            var ret = PLCStatesDLL.GetPlcSymb(i, ref namePtr, ref index, ref type, ref commentPtr);

            // A null pointer leaves name unchanged, so the caller's earlier value survives. The
            // pointed-to memory is only read here, never freed.
            if (namePtr != IntPtr.Zero)
            {
                name = Marshal.PtrToStringUni(namePtr);
            }
            if (commentPtr != IntPtr.Zero)
            {
                comment = Marshal.PtrToStringUni(commentPtr);
            }

            // ret is returned as is, whether or not either string pointer was set.
            return ret;
        }

            
        /// <summary>
        /// Number of symbols in symbol table
        /// </summary>
        public static int GetNCSymbolTableSize()
        {
            if (Config.HMIClientMode)
            {
                // In client mode a failed transfer makes this return 0, the same as an empty
                // table.
                return PLCStatesSerialize.GetNCSymbolTableSize();
            }
            return PLCStatesDLL.GetNCSymbolTableSize();
        }

        /// <summary>
        /// Save PLC NVRam
        /// </summary>
        /// <returns>
        /// =1 -file Ok</returns>
        /// <remarks>Depends on SETTINGS::PATH+INI::FILENAME.NVRAM
        /// if SETTINGS::PATH..="", default price /mmc/velretor/currentdir
        /// if INI::FILENAME.NVRAM contains absolute path to file, it 
        /// used instead of the current directory.</remarks>
        public static int PlcSaveNVRam([param: MarshalAs(UnmanagedType.LPWStr)] string NVRamFileName)
        {
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.PlcSaveNVRam(NVRamFileName);
            }
            return PLCStatesDLL.PlcSaveNVRam(NVRamFileName);
        }

        /// <summary>
        /// Load PLC NVRam
        /// </summary>
        /// <returns>
        /// =1 - file ok</returns>
        /// <remarks>Depends on SETTINGS::PATH+INI::FILENAME.NVRAM
        /// if SETTINGS::PATH..="", for NVRAM = YaServPlcData.nvram,
        /// default price /mmc/velretor/currentdir.<br />
        /// if currentdir/YaServPlcData.nvram isn't exist, then would read
        /// PLCpath\\nvram.binwith aff[0] after PLC compilation.<br />
        /// if INI::FILENAME.NVRAM contains absolute path to file, it 
        /// used instead of the current directory.</remarks>
        public static int PlcLoadNVRam([param: MarshalAs(UnmanagedType.LPWStr)] string NVRamFileName)
        {
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.PlcLoadNVRam(NVRamFileName);
            }
            return PLCStatesDLL.PlcLoadNVRam(NVRamFileName);
        }

        /// <summary>
        /// Runs PLC
        /// </summary>
        /// <param name="PlcName">This case sensitive string specifies the
        /// name of a PLC file</param>
        /// <remarks>String Lenght Max 512</remarks>
        public static int StartPlc([param: MarshalAs(UnmanagedType.LPWStr)] string PlcName)
        {
            // On the native path PlcName goes to the library as given; only the serialized path
            // passes it through Config.Conv_ClientToServer first.
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.StartPlc(PlcName);
            }
            return PLCStatesDLL.StartPlc(PlcName);
        }

        /// <summary>
        /// Stops PLC
        /// </summary>
        public static int StopPlc()
        {
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.StopPlc();
            }
            return PLCStatesDLL.StopPlc();
        }

        /// <summary>
        /// Callback type handed to the native library by regPLCOpenWindowCmd. Its four int
        /// parameters line up by name with the first four fields of tPLCOpenWindow.
        /// </summary>
        public delegate int PLCOpenWindow_Callback_type(int iWindowId, int iCh, int iParam1, int iParam2);

        /// <summary>
        /// Five Int32 fields with no padding make 20 bytes. That is why s_30110 declares
        /// WinData_Head.Length as 20. The struct is passed by value both to the native
        /// SetPLCOpenWindowResult and inside the serialized request.
        /// </summary>
        public struct tPLCOpenWindow
        {
            public Int32 WindowId;
            public Int32 Ch;
            public Int32 Param1;
            public Int32 Param2;
            public Int32 RequesdID;
        }

        /// <summary>
        /// PLC states
        /// </summary>
        public enum PlcStates
        {
            /// <summary>
            /// On the serialized path a failed transfer is reported as Stopped, never as one of
            /// these negative members.
            /// </summary>
            MutexError = -3,
            LoadError = -2,
            Timeout = -1,
            Stopped = 0,
            Running = 1, 
        }

        /// <summary>
        /// Returns the current PLC status
        /// </summary>
        /// <returns>0 =PLC isn't loaded; 1 =PLC is working</returns>
        public static PlcStates PlcGetStatus()
        {
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.PlcGetStatus();
            }
            return PLCStatesDLL.PlcGetStatus();
        }

        /// <summary>
        /// Read command output
        /// </summary>
        /// <param name="ch">Command Ch</param>
        /// <returns>>-1 command value; -1 =NC not respond; -2 =PLC error</returns>
        public static int GetCmdOut(int ch, int commandNumber)
        {
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.GetCmdOut(ch, commandNumber);
            }
            return PLCStatesDLL.GetCmdOut(ch, commandNumber);
        }

        /// <summary>
        /// Register auto window function
        /// </summary>
        public static bool regPLCOpenWindowCmd(PLCOpenWindow_Callback_type initOpenWindow)
        {
            // Client mode cannot register a callback. It returns false without contacting the
            // server.
            if (Config.HMIClientMode)
            {
                return false;
            }
            return PLCStatesDLL.regPLCOpenWindowCmd(initOpenWindow);
        }

        public static int GetPLCFileName(ref string oName)
        {
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.GetPLCFileName(ref oName);
            }
            // 520 bytes hold 260 UTF-16 characters. The native call receives 260, the byte size
            // divided by two bytes per character.
            var p = Marshal.AllocHGlobal(520);
            var ret = PLCStatesDLL.GetPLCFileName(p, 260);
            // The buffer is read only when the call returns a positive value; otherwise oName
            // keeps whatever the caller passed in.
            if (ret > 0)
            {
                oName = Marshal.PtrToStringUni(p);
            }
            // Freed only after the string has been copied into managed memory, so oName no longer
            // depends on the buffer.
            Marshal.FreeHGlobal(p);
            p = IntPtr.Zero;
            return ret;
        }

        /// <summary>
        /// iData is a struct passed by value, so the native call or the request gets its own copy
        /// of the window data.
        /// </summary>
        public static int SetPLCOpenWindowResult(tPLCOpenWindow iData, int iResult)
        {
            if (Config.HMIClientMode)
            {
                return PLCStatesSerialize.SetPLCOpenWindowResult(iData, iResult);
            }
            return PLCStatesDLL.SetPLCOpenWindowResult(iData, iResult);
        }

    }

    /// <summary>
    /// P/Invoke bindings, all Cdecl with SetLastError. The symbol functions come from
    /// VELRETORRtlib.dll, the rest from NCTrtplc.dll.
    /// </summary>
    internal class PLCStatesDLL
    {

        /// <summary>
        /// name and comment arrive as raw pointers, which PLCStates.GetPlcSymb turns into strings
        /// when they are not null.
        /// </summary>
        [DllImport("VELRETORRtlib.dll", CharSet = CharSet.None, ExactSpelling = false, SetLastError = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetPlcSymb(UInt32 i, ref IntPtr name, ref int index, ref int type, ref IntPtr comment);


        [DllImport("VELRETORRtlib.dll", CharSet = CharSet.None, ExactSpelling = false, SetLastError = true,
            CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNCSymbolTableSize();

        [DllImport("NCTrtplc.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PlcSaveNVRam([param: MarshalAs(UnmanagedType.LPWStr)] string NVRamFileName);


        [DllImport("NCTrtplc.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PlcLoadNVRam([param: MarshalAs(UnmanagedType.LPWStr)] string NVRamFileName);

        /// <summary>
        /// EntryPoint maps the managed names StartPlc and StopPlc to exports named PlcStart and
        /// PlcStop. The other imports use their own method names.
        /// </summary>
        [DllImport("NCTrtplc.dll", EntryPoint = "PlcStart", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int StartPlc([param: MarshalAs(UnmanagedType.LPWStr)] string PlcName);

        [DllImport("NCTrtplc.dll", EntryPoint = "PlcStop", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int StopPlc();

        /// <summary>
        /// The native int result is marshalled straight into the PlcStates enum, so any value
        /// outside the declared members still comes through as an enum value.
        /// </summary>
        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern PLCStates.PlcStates PlcGetStatus();

        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetCmdOut(Int32 ch, Int32 commandNumber);

        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool regPLCOpenWindowCmd(PLCStates.PLCOpenWindow_Callback_type initOpenWindow);

        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPLCFileName(IntPtr oName, int iBuffLen);

        [DllImport("NCTrtplc.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetPLCOpenWindowResult(PLCStates.tPLCOpenWindow iData, int iResult);
    }

#pragma warning disable CS0649
    /// <summary>
    /// Class communication with AlnoTo
    /// </summary>
    internal class PLCStatesSerialize
    {

        /// <summary>
        /// Method IDs for the serialized requests. Each is written into MethodID by the Init of the
        /// struct named after it.
        /// </summary>
        static uint M_GetPlcSymb = 30101;
        static uint M_GetNCSymbolTableSize = 30102;
        static uint M_PlcSaveNVRam = 30103;
        static uint M_PlcLoadNVRam = 30104;
        static uint M_StartPlc = 30105;
        static uint M_StopPlc = 30106;
        static uint M_PlcGetStatus = 30107;
        static uint M_GetCmdOut = 30108;
        static uint M_GetPLCFileName = 30109;
        static uint M_SetPLCOpenWindowResult = 30110;

        /// <summary>
        /// Request and reply layout for GetPlcSymb. Sequential layout makes field order the byte
        /// order sent, and each data field follows a sParData header holding its direction and byte
        /// length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30101
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData i_Head;
            public UInt32 i_Data;
            public InterfaceConfig.sParData name_Head;
            /// <summary>
            /// ByValTStr with the Unicode charset inlines 512 UTF-16 characters, or 1024 bytes,
            /// matching name_Head.Length. Longer strings are truncated by the marshaller.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)] 
            public string name_Data;
            public InterfaceConfig.sParData index_Head;
            public Int32 index_Data;
            public InterfaceConfig.sParData type_Head;
            public Int32 type_Data;
            public InterfaceConfig.sParData comment_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string comment_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_GetPlcSymb;
                // Six parameters are counted: i, name, index, type, comment and the return value,
                // which counts as one too.
                MethodID.NumOfParams = 6;
                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;
                name_Head.Dir = InterfaceConfig.eDataDir.d_out;
                name_Head.Length = 1024;
                index_Head.Dir = InterfaceConfig.eDataDir.d_out;
                index_Head.Length = 4;
                // index and type come back from the server as outputs, and GetPlcSymb copies
                // them from the reply.
                type_Head.Dir = InterfaceConfig.eDataDir.d_out;
                type_Head.Length = 4;
                comment_Head.Dir = InterfaceConfig.eDataDir.d_out;
                comment_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // The return length is 1 here because Return_Data is a byte, unlike the 4-byte
                // returns in the other structs.
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// GetNCSymbolTableSize takes no arguments, so the return value is the only parameter and
        /// NumOfParams is 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30102
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_GetNCSymbolTableSize;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // Return_Head.Length is 4, the size of the Int32 Return_Data.
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30103
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData NVRamFileName_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)] 
            public string NVRamFileName_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_PlcSaveNVRam;
                MethodID.NumOfParams = 2;
                NVRamFileName_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 1024 is the byte size of the 512-character inline string. s_30104 and s_30105
                // use the same layout for their name fields.
                NVRamFileName_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30104
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData NVRamFileName_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)] 
            public string NVRamFileName_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_PlcLoadNVRam;
                MethodID.NumOfParams = 2;
                NVRamFileName_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NVRamFileName_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30105
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData PlcName_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)] 
            public string PlcName_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_StartPlc;
                MethodID.NumOfParams = 2;
                PlcName_Head.Dir = InterfaceConfig.eDataDir.d_in;
                PlcName_Head.Length = 1024;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }

        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30106
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_StopPlc;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Return_Data is the PlcStates enum, an int-backed field of 4 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30107
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public PLCStates.PlcStates Return_Data;

            /// <summary>
            /// Init does not set Return_Data; new s_30107() has already zeroed it, which reads as
            /// Stopped.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_PlcGetStatus;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // Return_Head.Length is 4, the size of the enum field.
                Return_Head.Length = 4;
            }

        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30108
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData commandNumber_Head;
            public Int32 commandNumber_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_GetCmdOut;
                MethodID.NumOfParams = 3;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                commandNumber_Head.Dir = InterfaceConfig.eDataDir.d_in;
                commandNumber_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }

        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30109
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Name_Head;
            /// <summary>
            /// This buffer holds 260 characters, about half the size of the other string fields;
            /// Name_Head.Length of 520 is its byte size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] 
            public string Name_Data;
            public InterfaceConfig.sParData BuffLen_Head;
            public Int32 BuffLen_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_GetPLCFileName;
                MethodID.NumOfParams = 3;
                Name_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Name_Head.Length = 520;
                BuffLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
                BuffLen_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // Preset to -1, unlike the 0 most structs use. A failed transfer in GetPLCFileName
                // still returns 0, not this value.
                Return_Data = -1;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30110
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData WinData_Head;
            public PLCStates.tPLCOpenWindow WinData;
            public InterfaceConfig.sParData OpenResult_Head;
            public int OpenResult_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCStatesSerialize.M_SetPLCOpenWindowResult;
                MethodID.NumOfParams = 3;
                WinData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                WinData_Head.Length = 20;
                OpenResult_Head.Dir = InterfaceConfig.eDataDir.d_in;
                OpenResult_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // Preset to -2, the same value SetPLCOpenWindowResult returns when the transfer
                // fails.
                Return_Data = -2;
            }

        }

        /// <summary>
        /// Sends the symbol index along with the caller's current index and type, then copies all
        /// four outputs back. On transfer failure it returns 0 and leaves every ref argument
        /// untouched.
        /// </summary>
        public static byte GetPlcSymb(UInt32 i, ref string name, ref int index, ref int type, ref string comment)
        {
            s_30101 data = new s_30101();
            data.Init();
            data.i_Data = i;
            data.index_Data = index;
            data.type_Data = type;
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }
            name = data.name_Data;
            index = data.index_Data;
            type = data.type_Data;
            comment = data.comment_Data;
            return data.Return_Data;
        }

        public static int GetNCSymbolTableSize()
        {
            s_30102 data = new s_30102();
            data.Init();
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }
            return data.Return_Data;
        }

        public static int PlcSaveNVRam([param: MarshalAs(UnmanagedType.LPWStr)] string NVRamFileName)
        {
            s_30103 data = new s_30103();
            data.Init();
            data.NVRamFileName_Data = NVRamFileName;
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }
            return data.Return_Data;
        }

        public static int PlcLoadNVRam([param: MarshalAs(UnmanagedType.LPWStr)] string NVRamFileName)
        {
            s_30104 data = new s_30104();
            data.Init();
            data.NVRamFileName_Data = NVRamFileName;
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }
            return data.Return_Data;
        }

        public static int StartPlc([param: MarshalAs(UnmanagedType.LPWStr)] string PlcName)
        {
            s_30105 data = new s_30105();
            data.Init();

            // Conv_ClientToServer writes a converted path into PlcName_Data. If it reports
            // failure, the name is sent as given.
            if (!Config.Conv_ClientToServer(PlcName, ref data.PlcName_Data))
            {
                data.PlcName_Data = PlcName;
            }
            // Unlike the other calls, StartPlc uses the TransferData overload that takes the
            // struct both by value and by ref, plus a flag and two numeric arguments.
            if (!VELRETORInternal.Interface.TransferData(data, ref data, true, 10000,30000))
            {
                return 0;
            }
            return data.Return_Data;
        }

        public static int StopPlc()
        {
            s_30106 data = new s_30106();
            data.Init();
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }
            return data.Return_Data;
        }

        public static PLCStates.PlcStates PlcGetStatus()
        {
            s_30107 data = new s_30107();
            data.Init();
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                // A failed transfer is reported as Stopped, the same as a PLC that really is
                // stopped.
                return PLCStates.PlcStates.Stopped;
            }
            return data.Return_Data;
        }

        public static Int32 GetCmdOut(Int32 ch, Int32 commandNumber)
        {
            s_30108 data = new s_30108();
            data.Init();
            data.ch_Data = ch;
            data.commandNumber_Data = commandNumber;
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                // A failed transfer returns 0, a value a successful call can also return as a
                // command value.
                return 0;
            }
            return data.Return_Data;
        }

        public static int GetPLCFileName(ref string oName)
        {
            s_30109 data = new s_30109();
            data.Init();
            // Tells the server the buffer holds 260 characters: the 520-byte Name_Head length
            // divided by two bytes per character, the same count the native path passes.
            data.BuffLen_Data = 520 / 2;
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }
            string val = "";
            // Converts the server's path for the client. If the conversion reports failure, the
            // server's string is used unchanged.
            if (!Config.Conv_ServerToClient(data.Name_Data, ref val))
            {
                val = data.Name_Data;
            }
            // oName is set whenever the transfer succeeds, even if Return_Data is not positive.
            // The native path sets it only for a positive result.
            oName = val;
            return data.Return_Data;
        }

        public static Int32 SetPLCOpenWindowResult(PLCStates.tPLCOpenWindow iData, Int32 iResult)
        {
            s_30110 data = new s_30110();
            data.Init();
            data.OpenResult_Data = iResult;
            data.WinData = iData;
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                // Returns -2 on transfer failure, the same value Init presets in Return_Data.
                return -2;
            }
            return data.Return_Data;
        }


    }
#pragma warning restore CS0649
}
