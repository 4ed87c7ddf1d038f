/*
 * Performs the tracer calls for a remote client. Each method builds its own struct, which Init
 * stamps with a method ID and parameter headers, and passes it by ref to TransferData. Start, Stop
 * and CsharpTrace ignore the transfer result. The query methods return 0 when the transfer fails.
 * GetRec sends its inputs in the struct and copies the fields back into its ref arguments
 * afterwards.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Development
{
    /// <summary>
    /// Remote-client counterpart of TraceDLL: each call packs a method ID and parameter headers
    /// into a sequential struct and hands it to VELRETORInternal.Interface.TransferData.
    /// </summary>
    class TraceSerialize
    {
        /// <summary>
        /// Each M_ field is the method ID that the matching struct's Init writes. The struct name
        /// carries the same number.
        /// </summary>
        static uint M_TracerStart = 100201;
        public static void Start()
        {
            s_100201 s = new s_100201();
            s.Init();
            // The bool result of TransferData is discarded, so a failed start is not reported to
            // the caller.
            VELRETORInternal.Interface.TransferData<s_100201>(ref s);
        }

        static uint M_TracerStop = 100202;
        public static void Stop()
        {
            s_100202 s = new s_100202();
            s.Init();
            VELRETORInternal.Interface.TransferData<s_100202>(ref s);
        }

        static uint M_TracerIsRunning = 100203;
        public static byte IsRunning()
        {
            s_100203 s = new s_100203();
            s.Init();

            // A failed transfer returns 0, which is also a value a successful call can return.
            if (!VELRETORInternal.Interface.TransferData<s_100203>(ref s))
                return 0;

            return s.Return_Data;
        }

        static uint M_TracerGetIndex = 100204;
        public static int GetIndex()
        {
            s_100204 s = new s_100204();
            s.Init();
            
            if (!VELRETORInternal.Interface.TransferData<s_100204>(ref s))
                return 0;

            return s.Return_Data;
        }

        static uint M_TracerGetBuffSize = 100205;
        public static int GetBuffSize()
        {
            s_100205 s = new s_100205();
            s.Init();
            
            if (!VELRETORInternal.Interface.TransferData<s_100205>(ref s))
                return 0;

            return s.Return_Data;
        }

        static uint M_TracerGetRec = 100206;
        public static byte GetRec(int i, ref int Time, ref string Name, ref double P1, ref double P2)
        {
            s_100206 s = new s_100206();
            s.Init();

            // The current ref values are loaded into the struct first. If the transfer succeeds
            // without changing a field, the caller gets its own value back.
            s.i_Data = i;
            s.Time_Data = Time;
            s.P1_Data = P1;
            s.P2_Data = P2;

            // On failure, 0 is returned and all four ref arguments keep the values the caller
            // passed in.
            if (!VELRETORInternal.Interface.TransferData<s_100206>(ref s))
                return 0;

            Time = s.Time_Data;
            // Name_Data is not set before the transfer, so Name takes whatever string the transfer
            // left in the struct.
            Name = s.Name_Data;
            P1 = s.P1_Data;
            P2 = s.P2_Data;

            return s.Return_Data;
        }

        static uint M_CsharpTrace = 100207;
        public static void CsharpTrace(int param)
        {
            s_100207 s = new s_100207();
            s.Init();
            s.param_Data = param;
            VELRETORInternal.Interface.TransferData<s_100207>(ref s);
        }

//-----------------------------------------------------Local structures------------------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100201
        {
            public InterfaceConfig.sBuffData MethodID;
            
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// A one-byte placeholder that fills the return slot even though Start returns nothing.
            /// </summary>
            public byte Return_Data;
            
            public void Init()
            {
                MethodID.MethodID = M_TracerStart;
                // In these structs NumOfParams counts every header, including the return slot.
                // Here the only header is the return header, so the value is 1.
                MethodID.NumOfParams = 1;

                // d_void marks a call that has no return value. Start, Stop and CsharpTrace use
                // it.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100202
        {
            public InterfaceConfig.sBuffData MethodID;
            
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            
            public void Init()
            {
                MethodID.MethodID = M_TracerStop;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100203
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_TracerIsRunning;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100204
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_TracerGetIndex;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100205
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_TracerGetBuffSize;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100206
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData i_Head;
            public int i_Data;

            public InterfaceConfig.sParData Time_Head;
            public int Time_Data;

            public InterfaceConfig.sParData Name_Head;
            /// <summary>
            /// ByValTStr embeds a fixed 512-character buffer inline. Under CharSet.Unicode each
            /// character takes 2 bytes, which gives the 1024 written into Name_Head.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string Name_Data;

            public InterfaceConfig.sParData P1_Head;
            public double P1_Data;
            
            public InterfaceConfig.sParData P2_Head;
            public double P2_Data;


            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_TracerGetRec;
                // Six headers: i, Time, Name, P1, P2 and the return slot.
                MethodID.NumOfParams = 6;

                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;

                // Time, Name, P1 and P2 all carry d_in headers, even though GetRec reads them back
                // after the transfer.
                Time_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Time_Head.Length = 4;

                Name_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Name_Head.Length = 1024;

                P1_Head.Dir = InterfaceConfig.eDataDir.d_in;
                P1_Head.Length = 8;

                P2_Head.Dir = InterfaceConfig.eDataDir.d_in;
                P2_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_100207
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData param_Head;
            public int param_Data;
            
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;
            
            public void Init()
            {
                MethodID.MethodID = M_CsharpTrace;
                // Two headers: the int argument and the d_void return slot.
                MethodID.NumOfParams = 2;

                param_Head.Dir = InterfaceConfig.eDataDir.d_in;
                param_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }
    }
}
