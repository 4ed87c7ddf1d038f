/*
 * Wraps numbered calls for runtime info and status, watchdog feed, ground state, beeper, hardware
 * temperature, system time, file open and read, command data exchange, identification data and
 * timers as static methods. Each call has a private request struct whose Init writes the method
 * identifier from the static fields below and usually a parameter count. Many of these structs
 * also place an sParData direction and length header before each value. A method creates the
 * struct, runs Init, copies its inputs in, passes it by reference to
 * VELRETORInternal.Interface.TransferData or TransferStatusData, and copies outputs back only when
 * the transfer returns true. On a failed transfer the methods return a fixed code (false, 0, -1,
 * -4 or RES_InitVal) and leave ref arguments as they were, except OpenCloseFile, which zeroes its
 * length. Four void methods discard the transfer result.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace AlnoTo.Direct.Common
{
    class StateSerialize
    {
        /// <summary>
        /// Method identifiers that each request struct's Init writes into sBuffData.MethodID. Each
        /// constant is used by one struct, except M_ReadFile, which both ReadFile structs share.
        /// </summary>
        static uint M_GetRtInfo = 10201;
        static uint M_GetRtStatus = 10202;
        static uint M_HMIWatchdog = 10203;
        static uint M_MaxTimeReset = 10204;
        static uint M_SetConfigMOPlog = 10205;
        static uint M_GetConfigMOPlog = 10206;
        static uint M_SetGroundState = 10207;
        static uint M_GetGroundState = 10208;
        static uint M_SetBeepWave_API = 10210;
        static uint M_PlayBeep = 10211;
        static uint M_SetBeepEnable_API = 10212;
        static uint M_GetHwTemperature = 10213;
        static uint M_GetRtMultiStatus = 10215;
        static uint M_GetSTime = 10216;
        static uint M_SetSTime = 10217;
        static uint M_OpenCloseFile = 10220;
        static uint M_ReadFile = 10221;

        /// <summary>
        /// Identifiers for the command-data, identification and timer calls further down; each is
        /// referenced by exactly one struct's Init.
        /// </summary>
        static uint M_SetDatHMI = 10250;
        static uint M_GetSt = 10251;
        static uint M_ExtGen = 10252;
        static uint M_SetDatHMIB = 10253;
        static uint M_GetStDat = 10254;
        static uint M_GetEData = 10260;
        static uint M_GetSer = 10261;
        static uint M_GetDistributor = 10262;
        static uint M_GetEBData = 10265;
        static uint M_getTIMER = 10266;
        static uint M_setTIMER = 10267;


        /// <summary>
        /// Fields are marshaled in declaration order, with each sParData header placed directly
        /// before the value it describes, so reordering fields changes the bytes sent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10201
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData p_Head;
            public State.tRtInfo p_Data;         // OUT  dir: out       type: tRtInfo

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetRtInfo;
                MethodID.NumOfParams = 2;

                p_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The header length is computed from the marshaled size of tRtInfo, so it follows
                // any change to that struct's fields without editing this line.
                p_Head.Length = Marshal.SizeOf(typeof(State.tRtInfo));

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };
        public static byte GetRtInfo(ref State.tRtInfo p)
        {
            s_10201 t = new s_10201();
            t.Init();

            // The caller's record is copied into the request before the transfer. Only a
            // successful transfer replaces the caller's copy; on failure p is untouched and 0 is
            // returned.
            t.p_Data = p;
            if (VELRETORInternal.Interface.TransferStatusData(ref t) == false)
                return 0;

            p = t.p_Data;
            return t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10202
        {
            public InterfaceConfig.sBuffData MethodID;

            /// <summary>
            /// Unlike s_10201, this request has no sParData headers: the status record follows
            /// MethodID directly, and the one-byte boolean result follows the record.
            /// </summary>
            public State.tRtStatus rtStatus;      // IN dir: out, pointer to a record of runtime state parameters

            /// <summary>
            /// UnmanagedType.U1 marshals the bool as a single byte instead of the default four-byte
            /// Win32 BOOL, keeping the result one byte wide.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetRtStatus;
                MethodID.NumOfParams = 2;

                Return_Data = false;
            }
        };
        public static bool GetRtStatus(ref State.tRtStatus oStatus)
        {
            s_10202 t = new s_10202();
            t.Init();

            // oStatus goes in as the starting record and is overwritten only after a successful
            // transfer. A failed transfer returns false with oStatus unchanged.
            t.rtStatus = oStatus;
            if (VELRETORInternal.Interface.TransferStatusData(ref t) == false)
                return false;

            oStatus = t.rtStatus;
            return t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10203
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData HMIWDfeed_Head;
            public int HMIWDfeed_Data;         // IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_HMIWatchdog;
                MethodID.NumOfParams = 2;

                HMIWDfeed_Head.Dir = InterfaceConfig.eDataDir.d_in;
                HMIWDfeed_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };
        /// <summary>
        /// Sends the feed value as a 4-byte input behind its header and returns the byte result, or
        /// 0 when the transfer fails.
        /// </summary>
        public static byte HMIWatchdog(int HMIWDfeed)
        {
            s_10203 t = new s_10203();
            t.Init();

            t.HMIWDfeed_Data = HMIWDfeed;
            if (VELRETORInternal.Interface.TransferStatusData(ref t) == false)
                return 0;

            return t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10204
        {
            public InterfaceConfig.sBuffData MethodID;


            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_MaxTimeReset;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };
        /// <summary>
        /// Only the method identifier and a one-byte void-direction result are sent, and the
        /// transfer's return value is discarded, so callers cannot observe a failure.
        /// </summary>
        public static void MaxTimeReset()
        {
            s_10204 t = new s_10204();
            t.Init();

            VELRETORInternal.Interface.TransferData(ref t);
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10205
        {
            public InterfaceConfig.sBuffData MethodID;

            /// <summary>
            /// This struct has no headers: the input flag and the reply flag are each one byte
            /// directly after MethodID.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool oData;   // IN

            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetConfigMOPlog;
                MethodID.NumOfParams = 1;
                Return_Data = false;
            }
        };
        /// <summary>
        /// Returns false both when the transfer fails and when the reply itself is false.
        /// </summary>
        public static bool SetConfigMOPlog(bool enable)
        {
            s_10205 t = new s_10205();
            t.Init();
            t.oData = enable;

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return false;
            return t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10206
        {
            public InterfaceConfig.sBuffData MethodID;

            /// <summary>
            /// The struct starts zeroed, so oData goes out as false; its value after the transfer
            /// is what GetConfigMOPlog hands back.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool oData;   // OUT

            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetConfigMOPlog;
                MethodID.NumOfParams = 1;
                Return_Data = false;
            }
        };
        public static bool GetConfigMOPlog(ref bool enable)
        {
            s_10206 t = new s_10206();
            t.Init();

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return false;

            // enable is written only after a successful transfer, so on failure the caller's value
            // survives and false is returned.
            enable = t.oData;
            return t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10207
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData value_Head;
            public int value_Data;         // IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetGroundState;
                MethodID.NumOfParams = 2;

                value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                value_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };
        /// <summary>
        /// The value travels as a 4-byte input. The transfer result is ignored, so a failed call is
        /// silent.
        /// </summary>
        public static void SetGroundState(int value)
        {
            s_10207 t = new s_10207();
            t.Init();

            t.value_Data = value;
            VELRETORInternal.Interface.TransferData(ref t);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10208
        {
            public InterfaceConfig.sBuffData MethodID;


            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetGroundState;
                MethodID.NumOfParams = 1;

                // This struct uses the d_ret direction for its return header where GetRtInfo,
                // HMIWatchdog and SetGroundState use d_void, and it declares the result as a U1
                // bool rather than a byte.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        };
        /// <summary>
        /// The return attribute only matters when this method is itself marshaled, for example
        /// called through interop; managed callers see an ordinary bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool GetGroundState()
        {
            s_10208 t = new s_10208();
            t.Init();

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return false;
            return t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10210
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iData_Head;
            /// <summary>
            /// ByValArray with SizeConst 32000 embeds the array inline as exactly 32000 bytes, so
            /// the header length of 32000 matches the marshaled block.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32000)]
            public byte[] iData_Data;         // IN   dir: inout     len: 32000

            public InterfaceConfig.sParData iLength_Head;
            public int iLength_Data;         // IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;

            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetBeepWave_API;
                MethodID.NumOfParams = 3;

                iData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iData_Head.Length = 32000;

                iLength_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iLength_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        };

        /// <summary>
        /// Sends the whole buffer plus iLength. After a successful transfer, the first iLength
        /// bytes of the reply are copied back into iData. For example, iLength 100 refreshes
        /// iData[0..99]. iLength must not exceed iData.Length or 32000, or the copy loop throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static bool SetBeepWave_API(byte[] iData, int iLength)
        {
            s_10210 t = new s_10210();
            t.Init();
            t.iData_Data = iData;
            t.iLength_Data = iLength;

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return false;

            // The copy-back runs only on success. A failed transfer returns false with iData left
            // as the caller passed it.
            for (int ii = 0; ii < iLength; ii++)
                iData[ii] = t.iData_Data[ii];

            return t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10211
        {
            public InterfaceConfig.sBuffData MethodID;


            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_PlayBeep;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };
        /// <summary>
        /// Sends only the method identifier and a void result header; any transfer failure is
        /// discarded.
        /// </summary>
        public static void PlayBeep()
        {
            s_10211 t = new s_10211();
            t.Init();

            VELRETORInternal.Interface.TransferData(ref t);
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10212
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData enable_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool enable_Data;         // IN   dir: in        len: 1

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetBeepEnable_API;
                MethodID.NumOfParams = 2;

                enable_Head.Dir = InterfaceConfig.eDataDir.d_in;
                enable_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        };
        /// <summary>
        /// The flag is marshaled as one byte to match its header length of 1. The transfer result
        /// is ignored.
        /// </summary>
        public static void SetBeepEnable_API(bool enable)
        {
            s_10212 t = new s_10212();
            t.Init();

            t.enable_Data = enable;
            VELRETORInternal.Interface.TransferData(ref t);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10213
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData cpuTemp_Head;
            /// <summary>
            /// Both temperature fields carry one byte each; the caller's current values are sent
            /// and then replaced from the reply.
            /// </summary>
            public byte cpuTemp_Data;         // IN   dir: inout     len: 1

            public InterfaceConfig.sParData sysTemp_Head;
            public byte sysTemp_Data;         // IN   dir: inout     len: 1

            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetHwTemperature;
                MethodID.NumOfParams = 3;


                cpuTemp_Head.Dir = InterfaceConfig.eDataDir.d_in;
                cpuTemp_Head.Length = 1;

                sysTemp_Head.Dir = InterfaceConfig.eDataDir.d_in;
                sysTemp_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = false;
            }
        };
        /// <summary>
        /// cpuTemp and sysTemp are overwritten only after a successful transfer. On failure both
        /// keep the caller's values and false is returned.
        /// </summary>
        public static bool GetHwTemperature(ref byte cpuTemp, ref byte sysTemp)
        {
            s_10213 t = new s_10213();
            t.Init();

            t.cpuTemp_Data = cpuTemp;
            t.sysTemp_Data = sysTemp;

            if (VELRETORInternal.Interface.TransferStatusData(ref t) == false)
                return false;

            cpuTemp = t.cpuTemp_Data;
            sysTemp = t.sysTemp_Data;

            return t.Return_Data;
        }


        /// <summary>
        /// Combines the watchdog feed with status, info, temperatures, PLC buttons, two keyboard
        /// words, two 16-bit values and the PLC open-window record in one request. The trailing
        /// comments give the expected byte length of each field, and declaration order fixes the
        /// marshaled layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10215
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData HMIWDfeed_Head;
            public int HMIWDfeed_Data;         //  IN   dir: in        len: 4

            public InterfaceConfig.sParData Status_Head;
            public State.tRtStatus Status;     //  OUT  dir: out       len: 400

            public InterfaceConfig.sParData Info_Head;
            public State.tRtInfo Info_Data;     //  OUT  dir: out       len: 44+164+120

            public InterfaceConfig.sParData CpuTemp_Head;
            public byte CpuTemp_Data;           //  OUT  dir: out       len: 1

            public InterfaceConfig.sParData SysTemp_Head;
            public byte SysTemp_Data;           //  OUT  dir: out       len: 1

            public InterfaceConfig.sParData PLCButtons_Head;
            public uint PLCButtons_Data;        //  OUT  dir: out       len: 4

            public InterfaceConfig.sParData KeybLow_Head;
            public int KeybLow_Data;            //  OUT  dir: out       len: 4

            public InterfaceConfig.sParData KeybHigh_Head;
            public int KeybHigh_Data;           //  OUT  dir: out       len: 4

            public InterfaceConfig.sParData Yaxley_Head;
            public Int16 Yaxley_Data;           //  OUT  dir: out       len: 2

            public InterfaceConfig.sParData SpindleOvr_Head;
            public Int16 SpindleOvr_Data;       //  OUT  dir: out       len: 2

            public InterfaceConfig.sParData PLCOpnWin_Head;
            public AlnoTo.Direct.PLC.PLCStates.tPLCOpenWindow PLCOpnWin_Data; // OUT  dir: out  len: 68

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetRtMultiStatus;

                // Only the watchdog feed header is marked as input. The return header is d_ret,
                // and every other header is d_out.
                HMIWDfeed_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Status_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Info_Head.Dir = InterfaceConfig.eDataDir.d_out;

                CpuTemp_Head.Dir = InterfaceConfig.eDataDir.d_out;
                SysTemp_Head.Dir = InterfaceConfig.eDataDir.d_out;
                PLCButtons_Head.Dir = InterfaceConfig.eDataDir.d_out;

                KeybLow_Head.Dir = InterfaceConfig.eDataDir.d_out;
                KeybHigh_Head.Dir = InterfaceConfig.eDataDir.d_out;

                Yaxley_Head.Dir = InterfaceConfig.eDataDir.d_out;
                SpindleOvr_Head.Dir = InterfaceConfig.eDataDir.d_out;

                PLCOpnWin_Head.Dir = InterfaceConfig.eDataDir.d_out;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            }
        };
        /// <summary>
        /// A function that can merge all state functions
        /// </summary>
        public static int GetRtMultiStatus(int iHMIWDfeed,
                                            ref State.tRtStatus oStatus,
                                            ref State.tRtInfo oInfo,
                                            ref byte oCpuTemp, ref byte oSysTemp,
                                            ref uint oPLCButtons,
                                            ref int oKeybLow, ref int oKeybHigh,
                                            ref Int16 oYaxley,
                                            ref Int16 oSpindleOvr,
                                            ref AlnoTo.Direct.PLC.PLCStates.tPLCOpenWindow oPLCOpnWin)
        {
            s_10215 t = new s_10215();
            t.Init();

            // Only the feed value is copied in; the current contents of the ref arguments are not
            // sent.
            t.HMIWDfeed_Data = iHMIWDfeed;

            if (VELRETORInternal.Interface.TransferStatusData(ref t) == false)
                return -1;

            // Each ref argument is overwritten from the reply only on success. A failed transfer
            // returns -1 with all of them unchanged.
            oStatus = t.Status;
            oInfo = t.Info_Data;
            oCpuTemp = t.CpuTemp_Data;
            oSysTemp = t.SysTemp_Data;
            oPLCButtons = t.PLCButtons_Data;
            oKeybLow = t.KeybLow_Data;
            oKeybHigh = t.KeybHigh_Data;

            oYaxley = t.Yaxley_Data;
            oSpindleOvr = t.SpindleOvr_Data;
            oPLCOpnWin = t.PLCOpnWin_Data;

            return t.Return_Data;

        }


        struct s_10216
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Data_Head;
            public Int64 Data;         // OUT  dir: out       len: 8

            public InterfaceConfig.sParData Time_Head;
            public State.sDateTime Time;   // OUT  dir: out       len: 16

            public InterfaceConfig.sParData Local_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Local;   // IN   dir: in        len: 1

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetSTime;

                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Data_Head.Length = 8;

                Time_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Time_Head.Length = 16;

                Local_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Local_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            }
        };

        public static int GetSTime(ref UInt64 oData, ref State.sDateTime oTime, bool iLocalTime)
        {
            s_10216 t = new s_10216();
            t.Init();
            // oData is sent through an Int64 field and read back as UInt64. In the default
            // unchecked context both casts keep the same 64 bits, so UInt64.MaxValue travels as -1
            // and returns as UInt64.MaxValue.
            t.Data = (Int64)oData;
            // Local is the only header marked as input. Time is not copied in from oTime, so it
            // starts zeroed.
            t.Local = iLocalTime;

            if (VELRETORInternal.Interface.TransferStatusData(ref t) == false)
                return -1;
            // Both outputs are written only after a successful transfer; otherwise -1 is returned
            // and oData and oTime keep their values.
            oData = (UInt64)t.Data;
            oTime = t.Time;


            return t.Return_Data;
        }


        struct s_10217
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Data_Head;
            public Int64 Data;         // OUT  dir: out       len: 8

            public InterfaceConfig.sParData Time_Head;
            public State.sDateTime Time;   // OUT  dir: out       len: 16

            public InterfaceConfig.sParData Local_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Local;   // IN   dir: in        len: 1

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetSTime;

                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Data_Head.Length = 8;

                Time_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Time_Head.Length = 16;

                Local_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Local_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            }
        };

        /// <summary>
        /// Uses the same field layout as GetSTime's request. Here the count, the date-time and the
        /// local flag are all filled in before the transfer, and nothing is copied back. The result
        /// is -1 on transfer failure, otherwise the int reply.
        /// </summary>
        public static int SetSTime(UInt64 iData, State.sDateTime iTime, bool iLocalTime)
        {
            s_10217 t = new s_10217();
            t.Init();
            // The UInt64 count is reinterpreted as Int64 bit for bit in the default unchecked
            // context, as in GetSTime.
            t.Data = (Int64)iData;
            t.Time = iTime;
            t.Local = iLocalTime;

            if (VELRETORInternal.Interface.TransferStatusData(ref t) == false)
                return -1;

            return t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10220
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Filename_Head;
            /// <summary>
            /// ByValTStr with SizeConst 260 and a Unicode CharSet embeds 260 UTF-16 characters
            /// including the terminator. Names longer than 259 characters are truncated when
            /// marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String Filename;          // IN   dir: in        len: <--> КРАТЩЕ 260 <-->

            public InterfaceConfig.sParData OpenOpt_Head;
            public sbyte OpenOpt;     // IN   dir: in        len: 1

            public InterfaceConfig.sParData Length_Head;
            public int Length;         // OUT  dir: out       len: 4

            public InterfaceConfig.sParData FileHandle_Head;
            public uint FileHandle;    // OUT  dir: out       len: 4

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_OpenCloseFile;
                MethodID.NumOfParams = 5;
                Return_Data = -1;
            }
        };
        /// <summary>
        /// Passes a file name and open option, and returns the reply code. After a successful
        /// transfer, ioFileID receives the handle and oFileLen the length from the reply.
        /// </summary>
        public static int OpenCloseFile(string iFileName, State.eNCTFOpenTyp iOpenOption, ref UInt32 ioFileID, out int oFileLen)
        {
            s_10220 t = new s_10220();
            t.Init();

            // Conv_ClientToServer writes a converted name directly into the request field; when it
            // returns false, the caller's name is used unchanged.
            if (Config.Conv_ClientToServer(iFileName, ref t.Filename) == false)
                t.Filename = iFileName;

            // The option enum is narrowed to a signed byte, so only values within -128..127 arrive
            // intact.
            t.OpenOpt = (sbyte)iOpenOption;

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                // oFileLen is an out parameter and must be assigned on every path, so the failure
                // branch sets it to 0 before returning -1. ioFileID keeps its value.
                oFileLen = 0;
                return -1;
            }

            ioFileID = t.FileHandle;
            oFileLen = t.Length;
            return t.Return_Data;
        }


        /// <summary>
        /// Request half of ReadFile: handle, offset and requested length, each behind an sParData
        /// header, with Return_Data preset to -1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10221in
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData FileHandle_Head;
            public UInt32 FileHandle;    // IN   dir: in        len: 4

            public InterfaceConfig.sParData Offset_Head;
            public Int32 Offset;       // IN   dir: in        len: 4

            public InterfaceConfig.sParData Length_Head;
            public int Length;         // IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_ReadFile;
                MethodID.NumOfParams = 5;
                Return_Data = -1;
            }
        };

        /// <summary>
        /// Reply half of ReadFile. It repeats the request's leading fields, then adds the return
        /// code and a data block embedded inline as 1100 bytes. Init marks the first three headers
        /// as input, the return header as d_ret and the data header as d_out.
        /// </summary>
        struct s_10221out
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData FileHandle_Head;
            public int FileHandle;    // IN   dir: in        len: 4

            public InterfaceConfig.sParData Offset_Head;
            public int Offset;       // IN   dir: in        len: 4

            public InterfaceConfig.sParData Length_Head;
            public int Length;         // IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public InterfaceConfig.sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1100)]
            public byte[] Data;        // IN   dir: out       len: length<--> КРАТЩЕ 1100 <-->

            public void Init()
            {
                MethodID.MethodID = M_ReadFile;
                MethodID.NumOfParams = 5;

                FileHandle_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Offset_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Length_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;

                // unchecked is required because the cast of constant -1 sits in a constant
                // expression. The result is the int -1, which has the all-ones bit pattern.
                FileHandle = unchecked((int)-1);
                Offset = -1;
                Length = 0;
                Data = null;
                Return_Data = -1;
            }
        };
        /// <summary>
        /// Sends m_DataIn and receives into m_DataOut through a single TransferData overload called
        /// with the extra arguments true, 10000, 10000. ioStream must be a non-null, writable
        /// stream.
        /// </summary>
        public static int ReadFile(UInt32 iFileID, ref int ioFileLen, int iOffset, MemoryStream ioStream)
        {
            s_10221in m_DataIn = new s_10221in();
            s_10221out m_DataOut = new s_10221out();

            m_DataIn.Init();
            m_DataOut.Init();


            m_DataIn.FileHandle = iFileID;
            m_DataIn.Length = ioFileLen;
            m_DataIn.Offset = iOffset;

            if (VELRETORInternal.Interface.TransferData(m_DataIn, ref m_DataOut, true, 10000, 10000) == false)
                return -1;

            // On success ioFileLen becomes the length in the reply, and that many bytes from the
            // reply's Data are appended at ioStream's current position. For example, a reply
            // Length of 512 writes Data[0..511] and sets ioFileLen to 512.
            ioFileLen = m_DataOut.Length;
            ioStream.Write(m_DataOut.Data, 0, m_DataOut.Length);

            return m_DataOut.Return_Data;
        }



        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10250
        {
            public InterfaceConfig.sBuffData MethodID;

            /// <summary>
            /// This struct has no sParData headers: the command, a 512-character inline name and a
            /// one-byte cancel flag follow MethodID directly.
            /// </summary>
            public int iCmd;           // IN   dir: in        len: 4

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public String iFileName;   // IN   dir: in        len:  <--> КРАТЩЕ 512 <-->

            [MarshalAs(UnmanagedType.U1)]
            public bool iCancel;   // IN   dir: in        len: 1

            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetDatHMI;
                MethodID.NumOfParams = 3;
                Return_Data = -4;
            }
        };
        /// <summary>
        /// The int reply is cast straight to eBBOXCmdSt, so codes without a named member pass
        /// through as unnamed enum values. A failed transfer yields -4, the same value Init
        /// presets.
        /// </summary>
        public static State.eBBOXCmdSt SetDatHMI(int iCmd, string iFileName, bool iCancel)
        {
            s_10250 t = new s_10250();


            t.Init();
            t.iCmd = iCmd;

            // Uses the same name-conversion fallback as OpenCloseFile. With SizeConst 512, names
            // longer than 511 characters are truncated when marshaled.
            if (Config.Conv_ClientToServer(iFileName, ref t.iFileName) == false)
                t.iFileName = iFileName;

            t.iCancel = iCancel;


            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return (State.eBBOXCmdSt)(-4);
            return (State.eBBOXCmdSt)t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10251
        {
            public InterfaceConfig.sBuffData MethodID;

            public int iCmd;           // IN   dir: in        len: 4

            public int oRes;           // OUT  dir: out       len: 4

            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetSt;
                MethodID.NumOfParams = 2;
                Return_Data = -1;
            }
        };
        /// <summary>
        /// Sends the command and returns the status cast to eBBOXCmdSt. oRes is written only after
        /// a successful transfer, and a failure returns status -1.
        /// </summary>
        public static State.eBBOXCmdSt GetSt(int iCmd, ref int oRes)
        {
            s_10251 t = new s_10251();
            t.Init();
            t.iCmd = iCmd;

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                return (State.eBBOXCmdSt)(-1);
            }

            oRes = t.oRes;
            return (State.eBBOXCmdSt)t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10252
        {
            public InterfaceConfig.sBuffData MethodID;

            /// <summary>
            /// Embedded inline as 32 UTF-16 characters, so an ioNmb longer than 31 characters is
            /// truncated when sent.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String Nmb; // IN   dir: out   <-->32<-->  len: <-->32<-->

            [MarshalAs(UnmanagedType.U1)]
            public bool Mode;          //IN

            [MarshalAs(UnmanagedType.U1)]
            public bool iTest;          //IN

            public Int32 RetVal;

            public void Init()
            {
                MethodID.MethodID = M_ExtGen;
                RetVal = -2;
                Nmb = new string('\0', 32);
            }
        };
        /// <summary>
        /// ioNmb is sent and, after a successful transfer, replaced by the reply's string. The
        /// method returns -1 when the transfer fails, otherwise the RetVal from the reply.
        /// </summary>
        public static int ExtGen(ref string ioNmb, bool iMode, bool iTest)
        {
            s_10252 t = new s_10252();
            t.Init();
            t.Nmb = ioNmb;
            t.Mode = iMode;
            t.iTest = iTest;

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                return -1;
            }

            ioNmb = t.Nmb;
            return t.RetVal;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10253
        {
            public InterfaceConfig.sBuffData MethodID;

            public int iCmd;             // IN   dir: in        len: 4
            public int DataLen;          // IN   dir: in        len: 4

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public byte[] Data;          // IN   dir: inout     len: <--> КРАТЩЕ 1024<-->

            [MarshalAs(UnmanagedType.U1)]
            public bool iCancel;   // IN   dir: in        len: 1

            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetDatHMIB;
                MethodID.NumOfParams = 3;
                Return_Data = -4;
            }
        };
        /// <summary>
        /// Copies ioDat into a zeroed 1024-byte block and sends its length as DataLen. For example,
        /// a 10-byte ioDat fills Data[0..9] and sends DataLen 10, while null sends DataLen 0 with
        /// an all-zero block. Nothing is copied back into ioDat.
        /// </summary>
        public static State.eBBOXCmdSt SetDatHMIB(int iCmd, byte[] ioDat, bool iCancel)
        {
            s_10253 t = new s_10253();

            t.Init();
            t.iCmd = iCmd;
            t.iCancel = iCancel;

            // The array is sized to match the 1024-byte inline block declared by SizeConst; bytes
            // past the copied data stay zero.
            t.Data = new byte[1024];

            if (ioDat == null)
            {
                t.DataLen = 0;
            }
            else
            {
                // An ioDat longer than 1024 bytes makes Array.Copy throw ArgumentException before
                // any transfer.
                System.Array.Copy(ioDat, t.Data, ioDat.Length);
                t.DataLen = ioDat.Length;
            }


            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return (State.eBBOXCmdSt)(-4);
            return (State.eBBOXCmdSt)t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10254
        {
            public InterfaceConfig.sBuffData MethodID;

            public int iCmd;           // IN   dir: in        len: 4

            public int oRes;           // OUT  dir: out       len: 4

            public int DataLen;        // OUT  dir: out       len: 4

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public byte[] Data;        // OUT  dir: out       len: <--> КРАТЩЕ 1024<-->

            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetStDat;
                MethodID.NumOfParams = 2;
                Return_Data = -1;
            }
        };
        public static State.eBBOXCmdSt GetStDat(int iCmd, ref int oRes, ref byte[] oDat, ref int oDataLen)
        {
            s_10254 t = new s_10254();
            t.Init();
            t.iCmd = iCmd;
            // DataLen is preset to the buffer capacity of 1024, and a 1024-element array gives the
            // inline block its storage.
            t.DataLen = 1024;
            t.Data = new byte[1024];

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                return (State.eBBOXCmdSt)(-1);
            }

            // oDat receives the reply's whole array, whose size comes from the marshaled block and
            // not from DataLen. oDataLen carries the reply's DataLen separately. None of the
            // outputs change on a failed transfer.
            oDat = t.Data;
            oRes = t.oRes;
            oDataLen = t.DataLen;

            return (State.eBBOXCmdSt)t.Return_Data;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10260
        {
            public InterfaceConfig.sBuffData MethodID;

            public uint oVer;  // OUT  dir: out       len: 4

            public uint oSer;  // OUT  dir: out       len: 4

            public int oType;  // OUT  dir: out       len: 4

            public int oYear;  // OUT  dir: out       len: 4

            public int oCh;    // OUT  dir: out       len: 4

            public int oChTyp;  // OUT  dir: out       len: 4

            public int oAx;    // OUT  dir: out       len: 4

            public int oSp;    // OUT  dir: out       len: 4

            public uint oDat;  // OUT  dir: out       len: 4

            public Int64 oDate;    // OUT  dir: out       len: 8

            public Int64 oOffs;    // OUT  dir: out       len: 8

            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetEData;
                MethodID.NumOfParams = 10;
                Return_Data = -1;
            }
        };
        /// <summary>
        /// Sends only the request struct with no inputs. After a successful transfer, all eleven
        /// outputs are copied from the reply; on failure -1 is returned and every ref argument
        /// keeps its value.
        /// </summary>
        public static int GetEData(ref uint oVer, ref uint oSer, ref int oType, ref int oYear,
                                   ref int oCh, ref int oChTyp, ref int oAx, ref int oSp, ref uint oDat,
                                   ref Int64 oDate, ref Int64 oOffs)
        {
            s_10260 t = new s_10260();
            t.Init();

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                return -1;
            }

            oVer = t.oVer;
            oSer = t.oSer;
            oType = t.oType;
            oYear = t.oYear;
            oCh = t.oCh;
            oChTyp = t.oChTyp;
            oAx = t.oAx;
            oSp = t.oSp;
            oDat = t.oDat;
            oDate = t.oDate;
            oOffs = t.oOffs;

            return t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10261
        {
            public InterfaceConfig.sBuffData MethodID;

            public uint oSer;  // OUT  dir: out       len: 4

            public int oType;  // OUT  dir: out       len: 4

            public int oYear;  // OUT  dir: out       len: 4

            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetSer;
                MethodID.NumOfParams = 3;
                Return_Data = false;
            }
        };

        /// <summary>
        /// Returns the boolean reply after copying the three outputs. A failed transfer returns
        /// false with the arguments untouched.
        /// </summary>
        public static bool GetSer(ref uint oSer, ref int oType, ref int oYear)
        {
            s_10261 t = new s_10261();
            t.Init();

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                return false;
            }

            oSer = t.oSer;
            oType = t.oType;
            oYear = t.oYear;

            return t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10262
        {
            public InterfaceConfig.sBuffData MethodID;

            /// <summary>
            /// Embedded inline as 65 UTF-16 characters, so a received string holds at most 64
            /// characters before the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public String oData;

            public int Return_Data;
            public void Init()
            {
                oData = "";
                MethodID.MethodID = M_GetDistributor;
                MethodID.NumOfParams = 1;
                Return_Data = -1;
            }
        }

        /// <summary>
        /// oData is replaced only after a successful transfer. On failure -1 is returned and the
        /// caller's string is kept.
        /// </summary>
        public static int GetDistributor(ref string oData)
        {
            s_10262 t = new s_10262();
            t.Init();

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                return -1;
            }

            oData = t.oData;
            return t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10265
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Data_Head;
            public UInt64 Data;        // OUT  dir: out       len: 8

            public InterfaceConfig.sParData Gr_Head;
            public int Gr;             // IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetEBData;
                MethodID.NumOfParams = 2;

                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Data_Head.Length = 8;

                Gr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Gr_Head.Length = 4;
                Data = 0;
                Gr = -1;
                Return_Data = -1;
            }
        };

        /// <summary>
        /// iId travels in the Gr field as a 4-byte input. On success oData receives the 64-bit
        /// value and the int reply is returned; on failure the result is -1 and oData is unchanged.
        /// </summary>
        public static int GetEBData(ref UInt64 oData, int iId)
        {
            s_10265 t = new s_10265();
            t.Init();
            t.Gr = iId;

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
            {
                return -1;
            }

            oData = t.Data;
            return t.Return_Data;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10266
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Type_Head;
            public State.eTimerTyp Type;   // IN   dir:in         lenth: 4

            public InterfaceConfig.sParData Data_Head;
            /// <summary>
            /// Data is embedded inline as eight 64-bit values, 64 bytes in all, matching
            /// Data_Head.Length. getTIMER allocates the array with exactly eight elements.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public UInt64[] Data;  // OUT  dir: out      len: 64

            public InterfaceConfig.sParData CRCData_Head;
            /// <summary>
            /// CRCData is embedded inline as eight bytes, and getTIMER allocates it with exactly
            /// eight elements.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public Byte[] CRCData; // OUT  dir: out      len: 64

            public InterfaceConfig.sParData Ch_Head;
            public uint Ch;        // IN   dir: in        len: 4

            public InterfaceConfig.sParData NumbOfData_Head;
            public uint NumbOfData;// IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;
            public State.eResultVal Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_getTIMER;
                MethodID.NumOfParams = 7;

                Type_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Type_Head.Length = 4;

                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Data_Head.Length = 64;

                CRCData_Head.Dir = InterfaceConfig.eDataDir.d_out;
                CRCData_Head.Length = 8;

                Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Ch_Head.Length = 4;

                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;

                Return_Data = State.eResultVal.RES_InitVal;
            }
        };
        /// <summary>
        /// oData and oCRCData must be non-null arrays from the caller; they are filled in place,
        /// not replaced. RES_InitVal is returned on transfer failure, the same value Init presets,
        /// and the arrays are then left as they were.
        /// </summary>
        public static State.eResultVal getTIMER(State.eTimerTyp iType, ref UInt64[] oData, ref Byte[] oCRCData, uint iCh, uint iNumbOfData)
        {
            s_10266 t = new s_10266();
            t.Init();
            t.Type = iType;
            t.Ch = iCh;
            t.NumbOfData = iNumbOfData;
            t.Data = new UInt64[8];
            t.CRCData = new Byte[8];

            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return State.eResultVal.RES_InitVal;

            // Copies min(oData.Length, 8) values. For example, a 4-element oData gets the first 4,
            // and a 12-element one keeps elements 8–11 unchanged. The CRC loop below applies the
            // same limit to oCRCData.
            for (int iCounter = 0; iCounter < oData.Length && iCounter < t.Data.Length; iCounter++)
            {
                oData[iCounter] = t.Data[iCounter];
            }
            for (int iCounter = 0; iCounter < oCRCData.Length && iCounter < t.CRCData.Length; iCounter++)
            {
                oCRCData[iCounter] = t.CRCData[iCounter];
            }
            return t.Return_Data;
        }


        /// <summary>
        /// Same layout as getTIMER's request without the CRC block. Here the Data header is marked
        /// as input, so the values travel to the transfer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_10267
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Type_Head;
            public State.eTimerTyp Type;   // IN   dir:in         lenth: 4

            public InterfaceConfig.sParData Data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public UInt64[] Data;  // OUT  dir: in      len: 64

            public InterfaceConfig.sParData Ch_Head;
            public uint Ch;        // IN   dir: in        len: 4

            public InterfaceConfig.sParData NumbOfData_Head;
            public uint NumbOfData;// IN   dir: in        len: 4

            public InterfaceConfig.sParData Return_Head;
            public State.eResultVal Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_setTIMER;
                MethodID.NumOfParams = 7;

                Type_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Type_Head.Length = 4;

                Data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Data_Head.Length = 64;

                Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Ch_Head.Length = 4;

                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;

                Return_Data = State.eResultVal.RES_InitVal;
            }
        };
        public static State.eResultVal setTIMER(State.eTimerTyp iType, UInt64[] iData, uint iCh, uint iNumbOfData)
        {
            // A count larger than the supplied array is rejected before anything is sent. For
            // example, iNumbOfData 12 with a 10-element iData returns RES_DataError. A null iData
            // throws NullReferenceException here.
            if (iNumbOfData > iData.Length)
                return State.eResultVal.RES_DataError;

            s_10267 t = new s_10267();
            t.Init();
            t.Type = iType;
            t.Ch = iCh;
            t.NumbOfData = iNumbOfData;
            // Data always gets 8 slots to fill the fixed 64-byte inline block; slots past the
            // copied values stay zero.
            t.Data = new UInt64[8];

            // The copy stops at the smallest of iData.Length, 8 and iNumbOfData. With 10 values
            // and a count of 5, slots 0–4 are filled. With a count of 10, only slots 0–7 fit,
            // while NumbOfData still sends 10.
            for (int iCounter = 0; iCounter < iData.Length && iCounter < t.Data.Length && iCounter < iNumbOfData; iCounter++)
            {
                t.Data[iCounter] = iData[iCounter];
            }

            // A failed transfer returns RES_InitVal, the value Init presets in Return_Data;
            // otherwise the enum from the reply is returned.
            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return State.eResultVal.RES_InitVal;

            return t.Return_Data;
        }
    }
}
