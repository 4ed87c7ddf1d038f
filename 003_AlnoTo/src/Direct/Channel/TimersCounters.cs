/*
 * Reads a channel's run-time timers and part counters, sets its count of parts made today, reads
 * the main/sub timers record, and reads or clears the timer puff distance. Each public method in
 * TimersCounters tests Config.HMIClientMode on every call and goes either to
 * TimersCountersSerialize or straight to NCTrtch.dll through TimersCountersDLL. The serialize side
 * builds one request struct per call. It holds a method ID and a parameter count, then a head per
 * parameter giving its direction and byte length, followed by the data, and a return slot. Out
 * fields are copied back into the caller's ref arguments only after a successful transfer.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    public class TimersCounters
    {
        /// <summary>
        /// Sequential layout must match the native counters record: the DLL fills it directly, and
        /// the serialized reply declares a fixed byte length for it. Changing field order or types
        /// breaks both paths.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sTimersCounters
        {
            public Int64 PwrOnTime;
            public Int64 OprtTime;
            public Int64 CuttigTime;
            public Int64 IntervalMeter;
            public Int64 PartTime;
            public Int64 LastPartTime;

            public UInt32 TotalParts;
            public UInt32 MachndParts;
            public UInt32 ReqrdParts;
            public UInt32 TodayParts;

            public Int64 MDIRunTime;
        };


        /// <summary>
        /// Sequential layout matching the native main/sub timers record filled by GetTimersMainSub
        /// on both paths.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sTimersMainSub
        {
            public Int32 ToolNumber;
            public Int64 ToolTime;
            public Int64 DwellTime;
            public Int64 MainTime;
            public Int64 SubTime;
        };
        /// <summary>
        /// Returns the byte result of whichever backend is active; on the remote path, 0 means
        /// either a failed transfer or an unchanged preset.
        /// </summary>
        public static byte GetChCounters(int ChNr, ref TimersCounters.sTimersCounters p)
        {
            if (Config.HMIClientMode)
                return TimersCountersSerialize.GetChCounters(ChNr, ref p);
            else return TimersCountersDLL.GetChCounters(ChNr, ref p);
        }

        /// <summary>
        /// Forwards to SetTodayPartsNrm on both backends; a failed remote transfer returns false.
        /// </summary>
        public static bool SetTodayPartsNumber(int ChNr, UInt32 number)
        {
            if (Config.HMIClientMode)
                return TimersCountersSerialize.SetTodayPartsNrm(ChNr, number);
            else return TimersCountersDLL.SetTodayPartsNrm(ChNr, number);
        }

        /// <summary>
        /// The remote call returns an int that maps to true only when it is positive, so -1 (failed
        /// transfer or preset) and 0 both give false. The DLL call returns its bool directly.
        /// </summary>
        public static bool GetTimersMainSub(int ch, ref sTimersMainSub timers, ref int index)
        {
            if (Config.HMIClientMode)
                return TimersCountersSerialize.GetTimersMainSub(ch, ref timers, ref index) > 0 ? true : false;
            else return TimersCountersDLL.GetTimersMainSub(ch, ref timers, ref index);
        }

        /// <summary>
        /// Same positive-means-true mapping as GetTimersMainSub; dist is written back only when the
        /// transfer succeeds.
        /// </summary>
        public static bool GetTimerPuffDistance(int ch, ref int dist)
        {
            if (Config.HMIClientMode)
                return TimersCountersSerialize.GetTimerPuffDistance(ch, ref dist) > 0 ? true : false;
            else return TimersCountersDLL.GetTimerPuffDistance(ch, ref dist);
        }

        /// <summary>
        /// Same mapping again: true only when the remote result is above 0.
        /// </summary>
        public static bool ClearTimerPuff(int ch)
        {
            if (Config.HMIClientMode)
                return TimersCountersSerialize.ClearTimerPuff(ch) > 0 ? true : false;
            else return TimersCountersDLL.ClearTimerPuff(ch);
        }
    }
    class TimersCountersDLL
    {
        /// <summary>
        /// SetLastError lets a caller read the native error code with Marshal.GetLastWin32Error
        /// right after this call.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetChCounters(int ChNr, ref TimersCounters.sTimersCounters p);

        /// <summary>
        /// This import has no return MarshalAs, so its result uses default bool marshaling (a
        /// four-byte BOOL), unlike the U1 results of the other bool imports here.
        /// </summary>
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool SetTodayPartsNrm(int ChNr, UInt32 number);

        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetTimersMainSub(int ch, ref TimersCounters.sTimersMainSub timers, ref int index);


        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool GetTimerPuffDistance(int ch, ref int dist);

        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ClearTimerPuff(int ch);
    }

    # region DataXtoPCApi-TimersCounters
    class TimersCountersSerialize
    {

        #region MethodsID

        static uint M_GetChCounters = 70701;
        static uint M_SetTodayPartsNrm = 70702;
        static uint M_GetTimersMainSub = 70710;
        static uint M_ClearTimerPuff = 70711;
        static uint M_GetTimerPuffDistance = 70712;
        #endregion

        /// <summary>
        /// The caller's struct is copied into the request, but its head is d_out, so only the
        /// reply fills it; it is overwritten from the reply on success.
        /// </summary>
        public static byte GetChCounters(int ChNr, ref TimersCounters.sTimersCounters p)
        {
            // Sent with TransferStatusData, unlike the TransferData used by every other call in
            // this file. A failed transfer returns 0 before p is touched.
            s_70701 data = new s_70701();
            data.Init();

            // ---- Pack input data -------
            data.ChNr_Data = ChNr;
            // p_Head is d_out, so this value is not read by the server.
            data.p_Data = p;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferStatusData<s_70701>(ref data)) return 0;

            // ---- Unpack return data -------
            p = data.p_Data;


            return data.Return_Data;
        }

        public static bool SetTodayPartsNrm(int ChNr, UInt32 number)
        {
            s_70702 data = new s_70702();
            data.Init();

            // ---- Pack input data -------
            data.ch_Data = ChNr;
            // Today's count goes as a 4-byte unsigned value, matching today_Head.Length.
            data.today_Data = number;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_70702>(ref data)) return false;

            return data.Return_Data;
        }

        public static int GetTimersMainSub(int ch, ref TimersCounters.sTimersMainSub timers, ref int index)
        {
            s_70710 data = new s_70710();
            data.Init();

            // ---- Pack input data -------
            data.ch = ch;
            // timers and index are copied in, but both heads are d_out, so the server fills them.
            // On a failed transfer the method returns -1 before either ref argument changes.
            data.timers = timers;
            data.index = index;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_70710>(ref data)) return -1;

            // ---- Unpack return data -------
            timers = data.timers;
            index = data.index;

            return data.Return_Data;
        }


        /// <summary>
        /// Returns -1 on a failed transfer, otherwise the server's result; the facade treats only
        /// positive values as success.
        /// </summary>
        public static int ClearTimerPuff(int ch)
        {
            s_70711 data = new s_70711();
            data.Init();

            // ---- Pack input data -------
            data.ch = ch;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_70711>(ref data)) return -1;

            return data.Return_Data;
        }

        public static int GetTimerPuffDistance(int ch, ref int dist)
        {
            s_70712 data = new s_70712();
            data.Init();

            // ---- Pack input data -------
            data.ch = ch;
            // dist is copied in even though its head is d_out; it is replaced from the reply only
            // after a successful transfer.
            data.dist = dist;

            // ---- Send data Structure and Receive Response Structure -----
            if (!VELRETORInternal.Interface.TransferData<s_70712>(ref data)) return -1;

            // ---- Unpack return data -------
            dist = data.dist;

            return data.Return_Data;
        }

        #region GetChCounters
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70701
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;
            // ------- INPUT DATA  --------
            public InterfaceConfig.sParData ChNr_Head;
            public int ChNr_Data;

            // ------- OUT DATA HEAD --------
            public InterfaceConfig.sParData p_Head;
            public TimersCounters.sTimersCounters p_Data;

            // ------- RETURN DATA ----------
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = TimersCountersSerialize.M_GetChCounters;
                // NumOfParams counts every head including the return: ChNr, p and Return make 3.
                MethodID.NumOfParams = 3;
                ChNr_Head.Dir = InterfaceConfig.eDataDir.d_in; ChNr_Head.Length = 4;
                // 72 bytes: six Int64, four UInt32 and one Int64 of sTimersCounters.
                p_Head.Dir = InterfaceConfig.eDataDir.d_out; p_Head.Length = 72;
                // A return length of 1 matches the single Byte in Return_Data.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 1;
                Return_Data = 0;
            }
        };
        #endregion

        #region TData_Set_TodayPartsNrm
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70702
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;

            // ------- INPUT DATA  --------
            public InterfaceConfig.sParData ch_Head;
            public int ch_Data;

            public InterfaceConfig.sParData today_Head;
            public uint today_Data;

            //------- RETURN ---------
            public InterfaceConfig.sParData Return_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                // Three heads: ch, today and the return. The bool return is one byte, matching its
                // U1 marshaling and Length 1.
                MethodID.MethodID = TimersCountersSerialize.M_SetTodayPartsNrm; MethodID.NumOfParams = 3;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in; ch_Head.Length = 4;
                today_Head.Dir = InterfaceConfig.eDataDir.d_in; today_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 1;
                Return_Data = false;
            }
        };
        #endregion

        #region GetTimersMainSub
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70710
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;

            // ------- INPUT DATA  --------
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch;

            // ------- InOut Data --------
            public InterfaceConfig.sParData timers_Head;
            public TimersCounters.sTimersMainSub timers;

            public InterfaceConfig.sParData index_Head;
            public int index;

            //------- RETURN ---------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                // Four heads here: ch, timers, index and the return.
                MethodID.MethodID = TimersCountersSerialize.M_GetTimersMainSub; MethodID.NumOfParams = 4;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in; ch_Head.Length = 4;
                // 36 bytes is 4 for ToolNumber plus 8 for each of the four Int64 timers. index is
                // sent as a separate 4-byte out parameter.
                timers_Head.Dir = InterfaceConfig.eDataDir.d_out; timers_Head.Length = 36;
                index_Head.Dir = InterfaceConfig.eDataDir.d_out; index_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                // Preset to -1, so if the reply leaves it unchanged, the facade reads the call as
                // failed.
                Return_Data = -1;
            }
        };
        #endregion

        #region ClearTimerPuff
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70711
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;

            // ------- INPUT DATA  --------
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch;

            //------- RETURN ---------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                // Only two heads, the channel and the return, since nothing besides the result is
                // read back.
                MethodID.MethodID = TimersCountersSerialize.M_ClearTimerPuff; MethodID.NumOfParams = 2;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in; ch_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = -1;
            }
        };
        #endregion

        #region GetTimerPuffDistance
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70712
        {
            //---------- Common Head --------------
            public InterfaceConfig.sBuffData MethodID;

            // ------- INPUT DATA  --------
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch;

            // ------- InOut Data --------
            public InterfaceConfig.sParData dist_Head;
            public Int32 dist;

            //------- RETURN ---------
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = TimersCountersSerialize.M_GetTimerPuffDistance; MethodID.NumOfParams = 3;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in; ch_Head.Length = 4;
                // dist is an out value, four bytes like the Int32 it fills.
                dist_Head.Dir = InterfaceConfig.eDataDir.d_out; dist_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = 4;
                Return_Data = -1;
            }
        };
        #endregion
    };
    #endregion
}
