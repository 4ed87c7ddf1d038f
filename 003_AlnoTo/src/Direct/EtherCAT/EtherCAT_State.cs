/*
 * Drives the EtherCAT communication and reports on it. It reads and sets the communication state,
 * counts slaves, reads frame counters and distributed-clock sync statistics, signals that the XML
 * configuration is loaded, and runs init, scan and restart. It also lists and selects Ethernet
 * adapters. Each State method reads Config.HMIClientMode per call and forwards to StateDLL, which
 * calls the native library, or to StateSerialize. StateSerialize sends a request struct through
 * VELRETORInternal.Interface.TransferData and copies the reply into the ref arguments only on
 * success. The adapter methods have no client path. The enums and structs declared in State serve
 * both paths, so their layouts define the native arguments and the message contents alike.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ServiceProcess;

namespace AlnoTo.Direct.EtherCAT
{
    public class State
    {
        /// <summary>
        /// Get Number of Slaves on the System
        /// - in: hwtype
        /// </summary>
        public static byte GetSlaveNum(ref int num, ref HwTypes hwtype, ref byte oNeedOldLoad)
        {
            // In client mode all three ref arguments are sent with the request, and after a
            // successful transfer all three are overwritten from the reply.
            if (Config.HMIClientMode)
                return StateSerialize.GetSlaveNum(ref num, ref hwtype, ref oNeedOldLoad);
            else
                return StateDLL.GetSlaveNum(ref num, ref hwtype, ref oNeedOldLoad);
        }

        /// <summary>
        /// Get Special Debug Information
        /// </summary>
        public static bool GetFrameCnt(int frnum, ref FrameCounter frCnt)
        {
            // Both paths return a bool; the native result is read as a single byte.
            if (Config.HMIClientMode)
                return StateSerialize.GetFrameCnt(frnum, ref frCnt);
            else
                return StateDLL.GetFrameCnt(frnum, ref frCnt);
        }

        /// <summary>
        /// Get actual Status of the EtherCAT Communication
        /// </summary>
        public static void GetStatus(ref EcatStates stat, ref bool err)
        {
            // Nothing is returned, so the caller learns of a failed client transfer only from stat
            // and err keeping their old values.
            if (Config.HMIClientMode)
                StateSerialize.GetStatus(ref stat, ref err);
            else
                StateDLL.GetStatus(ref stat, ref err);
        }

        /// <summary>
        /// Set EtherCAT State
        /// </summary>
        public static void SetStatus(EcatStates stat, bool errClr)
        {
            if (Config.HMIClientMode)
                StateSerialize.SetStatus(stat, errClr);
            else
                StateDLL.SetStatus(stat, errClr);
        }

        /// <summary>
        /// Get Slave DC Synchonization Diagnostic Informationen: How close together are the slaves synchronized
        /// </summary>
        public static int GetSyncDiagn(ref DcDiagnostic diagN)
        {
            if (Config.HMIClientMode)
                return StateSerialize.GetSyncDiagn(ref diagN);
            else
                return StateDLL.GetSyncDiagn(ref diagN);
        }

        /// <summary>
        /// Flag from HMI: XML Configuration Loaded
        /// </summary>
        public static void SetXmlRdy()
        {
            if (Config.HMIClientMode)
                StateSerialize.SetXmlRdy();
            else
                StateDLL.SetXmlRdy();
        }

        /// <summary>
        /// Restart EtherCAT Communication
        /// </summary>
        public static void Restart()
        {
            if (Config.HMIClientMode)
                StateSerialize.Restart();
            else
                StateDLL.Restart();
        }

        /// <summary>
        /// INIT For EtherCAT
        /// </summary>
        public static void Init()
        {
            // Init, Scan, Restart and SetXmlRdy take no arguments and return nothing, so in client
            // mode their outcome is not reported to the caller.
            if (Config.HMIClientMode)
                StateSerialize.Init();
            else
                StateDLL.Init();
        }

        /// <summary>
        /// Scan for EtherCAT Slaves
        /// </summary>
        public static void Scan()
        {
            if (Config.HMIClientMode)
                StateSerialize.Scan();
            else
                StateDLL.Scan();
        }


        /// <summary>
        /// The values run from -2 to 11 and travel as a 4-byte int, both to the native library and
        /// inside s_50103 and s_50104, so the numbers must stay as they are.
        /// </summary>
        public enum EcatStates : int
        {
            ECAT_FileLoad = -2,
            ECAT_FileWait = -1,
            ECAT_Initial = 0,
            ECAT_Scan = 1,
            ECAT_XMLSet = 2,
            ECAT_Init = 3,
            ECAT_Boot = 4,
            ECAT_PreOp = 5,
            ECAT_SafeOp = 6,
            ECAT_Op = 7,
            ECAT_PreRdy = 8,
            ECAT_Ready = 9,
            ECAT_ReInit = 10,
            ECAT_ERR = 11
        }

        /// <summary>
        /// Marshalled in field order, both by ref to the native library and inline in s_50105, so
        /// adding, removing or reordering fields changes both layouts. Each positive bucket has a
        /// ...Neg partner declared right after it.
        /// </summary>
        public struct DcDiagnostic
        {
            /// <summary>
            /// <1us ( in  ns)
            /// </summary>
            public uint BelowOne;
            public uint BelowOneNeg;
            /// <summary>
            /// <5us
            /// </summary>
            public uint BelowFive;
            public uint BelowFiveNeg;
            /// <summary>
            /// <10us
            /// </summary>
            public uint BelowTen;
            public uint BelowTenNeg;
            /// <summary>
            /// <20us
            /// </summary>
            public uint BelowTwen;
            public uint BelowTwenNeg;
            /// <summary>
            /// <50 us
            /// </summary>
            public uint BelowFift;
            public uint BelowFiftNeg;
            public uint BelowHund;
            public uint BelowHundNeg;
            /// <summary>
            /// >100 us
            /// </summary>
            public uint OverThrHund;
            public uint OverThrHundNeg;

            /// <summary>
            /// in ns
            /// </summary>
            public int ActDeviation;
            public int ActIntValue;
            public int ActDevErr;
        }

        /// <summary>
        /// The same layout rule as DcDiagnostic holds: it is passed by ref to native code and
        /// embedded in s_50102. The field order and the widths 4, 2, 2, 2, 1, 1, 2 and 2 bytes form
        /// the exchanged layout.
        /// </summary>
        public struct FrameCounter
        {
            /// <remarks>
            /// /(m_frameNum * 10000ms)
            /// </remarks>
            public uint SendFrames;
            public ushort LostFrames;
            public ushort Errors;
            public ushort IDXErr;

            public byte TelegNum;
            public byte TelegMax;
            public ushort Length;
            public ushort LenMax;
        }

        /// <summary>
        /// Passed by ref as a 4-byte int in GetSlaveNum, so the value the caller passed can come
        /// back changed.
        /// </summary>
        public enum HwTypes : int
        {
            Hw_NotUsed = 0,
            Hw_EtxHw = 1,
            Hw_SbcHw = 2,
        }

        
        /// <summary>
        /// Returns -1 in client mode without contacting the server, as does every adapter method
        /// below.
        /// </summary>
        public static int GetpcapCapable()
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
                return StateDLL.GetpcapCapable();
        }
        
        public static int GetNumbOfEthDevices()
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
                return StateDLL.GetNumbOfEthDevices();
        }

        public static int GetEthDeviceDet(ref StringBuilder Name, ref StringBuilder Details, int idev)
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
                return StateDLL.GetEthDeviceDet(ref Name, ref Details, idev);
        }

        public static int GetEthWinDeviceDetByName(string iName, ref StringBuilder Details, ref UInt64 oMAC)
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
                return StateDLL.GetEthWinDeviceDetByName(iName, ref Details, ref oMAC);
        }

        public static int SelectEthAdapter(ref StringBuilder Name)
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
                return StateDLL.SelectEthAdapter(ref Name);
        }

        public static int GetSelectedEthAdapter(ref StringBuilder oName)
        {
            if (Config.HMIClientMode)
            {
                return -1;
            }
            else
                return StateDLL.GetSelectedEthAdapter(ref oName);
        }
    }

    /// <summary>
    /// Imports from NCTrtlib.dll with cdecl calling. Each bool that crosses the boundary is
    /// marshalled as one byte through UnmanagedType.U1, where the default for bool would be a
    /// 4-byte Win32 BOOL.
    /// </summary>
    class StateDLL
    {
        /// <summary>
        /// Get Number of Slaves on the System
        /// - in: hwtype
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "GetECatSlaveNum")]
        public static extern byte GetSlaveNum(ref int num, ref State.HwTypes hwtype, ref byte oNeedOldLoad);

        /// <summary>
        /// Get Frame Counters of the EtherCAT Communication
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "ECatGetFrameCnt")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetFrameCnt(int frnum, ref State.FrameCounter frCnt);

        /// <summary>
        /// Get actual Status of the EtherCAT Communication
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "ECatGetStatus")]
        public static extern void GetStatus(ref State.EcatStates stat, [MarshalAs(UnmanagedType.U1)] ref bool err);

        /// <summary>
        /// Set EtherCAT State
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "ECatSetStatus")]
        public static extern void SetStatus(State.EcatStates stat, [MarshalAs(UnmanagedType.U1)] bool errClr);

        /// <summary>
        /// Get Slave DC Synchonization Diagnostic Informationen: How close together are the slaves synchronized
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "ECatGetSyncDiagn")]
        public static extern int GetSyncDiagn(ref State.DcDiagnostic diagN);

        /// <summary>
        /// Flag from HMI: XML Configuration Loaded
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "SetXmlRdy")]
        public static extern void SetXmlRdy();

        /// <summary>
        /// Restart EtherCAT Communication
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "ECatRestart")]
        public static extern void Restart();

        /// <summary>
        /// INIT For EtherCAT
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "ECatInit")]
        public static extern void Init();

        /// <summary>
        /// Scan for EtherCAT Slaves
        /// </summary>
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "ECatScan")]
        public static extern void Scan();


        //--------------libpcap-------------------------------
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "GetpcapCapable_API")]
        public static extern int GetpcapCapable();

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "GetNumbOfEthDevices_API")]
        public static extern int GetNumbOfEthDevices();

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "GetEthDeviceDet_API")]
        public static extern int GetEthDeviceDet(ref StringBuilder Name, ref StringBuilder Details, int idev);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "GetEthWinDeviceDetByName_API")]
        public static extern int GetEthWinDeviceDetByName(string iName, ref StringBuilder Details, ref UInt64 oMAC);
        
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "SelectEthAdapter_API")]
        public static extern int SelectEthAdapter(ref StringBuilder Name);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl,
                   EntryPoint = "GetSelectedEthAdapter_API")]
        public static extern int GetSelectedEthAdapter(ref StringBuilder oName);
        //----------------------------------------------------
    }

    /// <summary>
    /// Client-mode implementation. Each call fills a sequential struct, and VELRETORInternal.Interface.TransferData
    /// sends it to the server and copies the reply back into the same struct.
    /// </summary>
    class StateSerialize
    {
        /// <summary>
        /// These IDs go into each request's MethodID header. They run consecutively from 50101 to
        /// 50109, in the same order as the structs below.
        /// </summary>
        static uint
            M_GetECatSlaveNum = 50101,
            M_ECatGetFrameCnt = 50102,
            M_ECatGetStatus = 50103,
            M_ECatSetStatus = 50104,
            M_ECatGetSyncDiagn = 50105,
            M_SetXmlRdy = 50106,
            M_ECatRestart = 50107,
            M_ECatInit = 50108,
            M_ECatScan = 50109;

        /// <summary>
        /// The header lengths 4, 4 and 1 match the widths of num_Data, hwtype_Data (an int-based
        /// enum) and oNeedOldLoad_Data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50101
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData num_Head;
            public int num_Data;
            public InterfaceConfig.sParData hwtype_Head;
            public State.HwTypes hwtype_Data;
            public InterfaceConfig.sParData oNeedOldLoad_Head;
            public byte oNeedOldLoad_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetECatSlaveNum;
                MethodID.NumOfParams = 3;
                num_Head.Dir = InterfaceConfig.eDataDir.d_in;
                num_Head.Length = 4;
                hwtype_Head.Dir = InterfaceConfig.eDataDir.d_in;
                hwtype_Head.Length = 4;
                oNeedOldLoad_Head.Dir = InterfaceConfig.eDataDir.d_in;
                oNeedOldLoad_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50102
        {
            /// <summary>
            /// Unlike s_50101, this struct has no per-parameter headers: frnum, the whole
            /// FrameCounter and the one-byte bool return follow the method header directly.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public int frnum_Data;
            public State.FrameCounter frCnt_Data;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ECatGetFrameCnt;
                MethodID.NumOfParams = 2;
                Return_Data = false;
            }
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50103
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData stat_Head;
            public State.EcatStates stat_Data;
            public InterfaceConfig.sParData err_Head;
            /// <summary>
            /// U1 holds err_Data to one byte, matching the length 1 in its header; without it, a
            /// bool field marshals as four bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool err_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ECatGetStatus;
                MethodID.NumOfParams = 3;
                stat_Head.Dir = InterfaceConfig.eDataDir.d_in;
                stat_Head.Length = 4;
                err_Head.Dir = InterfaceConfig.eDataDir.d_in;
                err_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50104
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData stat_Head;
            public State.EcatStates stat_Data;
            public InterfaceConfig.sParData errClr_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool errClr_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ECatSetStatus;
                MethodID.NumOfParams = 3;
                stat_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // stat_Data is a 4-byte int like stat_Head in s_50103, and its header here gives
                // 4.
                stat_Head.Length = 4;
                errClr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                errClr_Head.Length = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50105
        {
            /// <summary>
            /// The DcDiagnostic travels inline without a header and is followed by a 4-byte int
            /// return value.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;

            public State.DcDiagnostic diagN_Data;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ECatGetSyncDiagn;
                MethodID.NumOfParams = 1;
                Return_Data = 0;
            }
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50106
        {
            /// <summary>
            /// This struct and the next three send only the method header and a return slot marked
            /// d_void; they differ only in method ID.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetXmlRdy;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50107
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ECatRestart;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50108
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ECatInit;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50109
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_ECatScan;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <remarks>
        /// hwtype can be used in future with special Hardware functions
        /// </remarks>
        public static byte GetSlaveNum(ref int num, ref State.HwTypes hwtype, ref byte oNeedOldLoad)
        {
            // create Structure
            s_50101 S50101 = new s_50101();
            // init it
            S50101.Init();

            S50101.num_Data = num;
            S50101.hwtype_Data = hwtype;
            S50101.oNeedOldLoad_Data = oNeedOldLoad;

            // On a failed transfer num becomes 0 and the method returns 1, while hwtype and
            // oNeedOldLoad keep the caller's values.
            if (!VELRETORInternal.Interface.TransferData<s_50101>(ref S50101))
            {
                num = 0;
                return 1;
            }
            else
            {
                // hwtype is read back as well, so the reply can replace the value the caller
                // passed.
                hwtype = S50101.hwtype_Data;
                num = S50101.num_Data;
                oNeedOldLoad = S50101.oNeedOldLoad_Data;

                return S50101.Return_Data;
            }
        }


        public static bool GetFrameCnt(int ifrnum, ref State.FrameCounter iofrCnt)
        {
            // create Structure
            s_50102 S50102 = new s_50102();
            // init it
            S50102.Init();

            S50102.frnum_Data = ifrnum;
            // The caller's current counters are sent along with the frame number.
            S50102.frCnt_Data = iofrCnt;

            // A failed transfer returns false with the counters unchanged. After a success they
            // are copied back, whatever flag the reply returns.
            if (!VELRETORInternal.Interface.TransferData<s_50102>(ref S50102))
                return false;
            else
            {
                iofrCnt = S50102.frCnt_Data;

                return S50102.Return_Data;
            }
        }


        public static void GetStatus(ref State.EcatStates stat, ref bool err)
        {
            // create Structure
            s_50103 S50103 = new s_50103();
            // init it
            S50103.Init();

            S50103.stat_Data = stat;
            S50103.err_Data = err;

            // Returns silently on failure and leaves stat and err as passed in, so a failed query
            // looks like an unchanged state.
            if (!VELRETORInternal.Interface.TransferData<s_50103>(ref S50103))
                return;
            else
            {
                stat = S50103.stat_Data;
                err = S50103.err_Data;
            }
        }


        public static void SetStatus(State.EcatStates stat, bool errClr)
        {
            // create Structure
            s_50104 S50104 = new s_50104();
            // init it
            S50104.Init();

            S50104.stat_Data = stat;
            S50104.errClr_Data = errClr;

            // The transfer result is dropped; SetXmlRdy, Restart and Init below do the same.
            VELRETORInternal.Interface.TransferData<s_50104>(ref S50104);
        }


        /// <remarks>
        /// GetSyncDiagn(ref NCTrtBaseStates.DcDiagnostic* iodiagN, uint* outData);
        /// </remarks>
        public static int GetSyncDiagn(ref State.DcDiagnostic iodiagN)
        {
            // create Structure
            s_50105 S50105 = new s_50105();
            // init it
            S50105.Init();

            S50105.diagN_Data = iodiagN;

            // A failed transfer returns 0 and leaves iodiagN as the caller passed it.
            if (!VELRETORInternal.Interface.TransferData<s_50105>(ref S50105))
                return 0;
            else
            {
                iodiagN = S50105.diagN_Data;

                return S50105.Return_Data;
            }
        }


        /// <remarks>
        /// SetXmlRdy(void)
        /// </remarks>
        public static void SetXmlRdy()
        {
            // create Structure
            s_50106 S50106 = new s_50106();
            // init it
            S50106.Init();

            VELRETORInternal.Interface.TransferData<s_50106>(ref S50106);
        }


        /// <remarks>
        /// ECatRestart(void);
        /// </remarks>
        public static void Restart()
        {
            // create Structure
            s_50107 S50107 = new s_50107();
            // init it
            S50107.Init();

            VELRETORInternal.Interface.TransferData<s_50107>(ref S50107);
        }


        /// <remarks>
        /// ECatInit(void);
        /// </remarks>
        public static void Init()
        {
            // create Structure
            s_50108 S50108 = new s_50108();
            // init it
            S50108.Init();

            VELRETORInternal.Interface.TransferData<s_50108>(ref S50108);
        }


        /// <remarks>
        /// ECatScan
        /// </remarks>
        public static void Scan()
        {
            // create Structure
            s_50109 S50109 = new s_50109();
            // init it
            S50109.Init();

            // Unlike every other call in this file, Scan uses the TransferData overload that takes
            // the request and a ref target separately, plus a flag and two numeric arguments, both
            // given as 10000. Its result is ignored as well.
            VELRETORInternal.Interface.TransferData<s_50109, s_50109>(S50109,
                                            ref S50109,
                                            true,
                                            10000,
                                            10000);
        }

    }
}
