/*
 * Controls a trace on the native side and reads it back. Trace starts and stops it, reports
 * whether it runs, returns its current index and buffer size, reads one record by index and passes
 * an integer in through CsharpTrace. Every Trace method reads Config.HMIClientMode on each call.
 * It forwards either to TraceDLL, which calls the library directly, or to TraceSerialize, which
 * sends a request struct through VELRETORInternal.Interface.TransferData. In client mode a failed
 * transfer shows up as 0 from the query methods and is not reported by Start, Stop or CsharpTrace.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace AlnoTo.Direct.Development
{
    public class Trace
    {
        public static void Start()
        {
            if (Config.HMIClientMode)
                TraceSerialize.Start();
            else
                TraceDLL.Start();
        }


        public static void Stop()
        {
            if (Config.HMIClientMode)
                TraceSerialize.Stop();
            else
                TraceDLL.Stop();
        }


        public static byte IsRunning()
        {
            if (Config.HMIClientMode)
                return TraceSerialize.IsRunning();
            else
                return TraceDLL.IsRunning();
        }


        /// <summary>
        /// Get Information from C-DLL
        /// </summary>
        public static int GetIndex()
        {
            if (Config.HMIClientMode)
                return TraceSerialize.GetIndex();
            else
                return TraceDLL.GetIndex();
        }


        /// <summary>
        /// Get Information from C-DLL
        /// </summary>
        public static int GetBuffSize()
        {
            if (Config.HMIClientMode)
                return TraceSerialize.GetBuffSize();
            else
                return TraceDLL.GetBuffSize();
        }


        /// <summary>
        /// Get Information from C-DLL
        /// </summary>
        public static byte GetRec(int i, ref int Time, ref String Name, ref double P1, ref double P2)
        {
            // The two paths deliver the name differently: the client path gets it as a string
            // inside the reply, while the direct path gets a pointer and converts it below.
            if (Config.HMIClientMode)
                return TraceSerialize.GetRec(i, ref Time, ref Name, ref P1, ref P2);
            else
            {
                // Name stays as the caller passed it when the native function leaves this pointer
                // at zero.
                IntPtr iPtr = IntPtr.Zero;

                byte ret = TraceDLL.GetRec(i, ref Time, ref iPtr, ref P1, ref P2);
                if (iPtr != IntPtr.Zero)
                    Name = Marshal.PtrToStringUni(iPtr);

                return ret;
            }
        }


        public static void CsharpTrace(int param)
        {
            if (Config.HMIClientMode)
                TraceSerialize.CsharpTrace(param);
            else
                TraceDLL.CsharpTrace(param);
        }
    }


    /// <summary>
    /// Bindings to the native trace exports. SetLastError lets a caller read the native error code
    /// with Marshal.GetLastWin32Error after a call.
    /// </summary>
    class TraceDLL
    {
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall,
                   EntryPoint = "TraceStop")]
        public static extern void Stop();
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall,
                   EntryPoint = "TraceStart")]
        public static extern void Start();


        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall,
                   EntryPoint = "IsTraceRunning")]
        public static extern byte IsRunning();
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall,
                   EntryPoint = "GetTracePointer")]
        public static extern int GetIndex();
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall,
                   EntryPoint = "GetTraceBufferSize")]
        public static extern int GetBuffSize();
        [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall,
                   EntryPoint = "GetTraceRecord")]
        public static extern byte GetRec(int i, ref int Time,
            ref IntPtr Name, ref double P1, ref double P2);

        /// <summary>
        /// Unlike the StdCall imports above, this one declares no calling convention and no entry
        /// point, so the defaults apply: the platform's default convention and an export named
        /// CsharpTrace.
        /// </summary>
        [DllImport("NCTrtch.dll")]
        public static extern void CsharpTrace(int param);
    }

    /// <summary>
    /// Builds one sequential request struct per call and sets its method ID and headers through
    /// Init. It sends the struct with TransferData and copies reply fields back only when the
    /// transfer succeeds.
    /// </summary>
    class TraceSerialize
    {
        static uint
            M_TraceStop = 50801,
            M_TraceStart = 50802,
            M_IsTraceRunning = 50803,
            M_GetTracePointer = 50804,
            M_GetTraceBufferSize = 50805,
            M_GetTraceRecord = 50806,
            M_CsharpTrace = 50807;
            
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50801
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            /// <summary>
            /// NumOfParams counts the return slot along with the arguments in this class: 1 here
            /// with no arguments, 6 for s_50806 and 2 for s_50807.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_TraceStop;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50802
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_TraceStart;
                MethodID.NumOfParams = 1;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50803
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_IsTraceRunning;
                MethodID.NumOfParams = 1;
                // Marked d_ret, unlike Stop and Start, because IsRunning reads this reply value
                // back.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50804
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// The reply value is a 4-byte int here, unlike the one-byte return slots of the trace
            /// control structs.
            /// </summary>
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetTracePointer;
                MethodID.NumOfParams = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50805
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetTraceBufferSize;
                MethodID.NumOfParams = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50806
        {
            /// <summary>
            /// The parameters follow the method header back to back, without per-parameter headers,
            /// in the order index, Time, Name, P1, P2, return. With CharSet.Unicode, Name_Data is
            /// inline storage for 256 UTF-16 characters.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public int index_Data;
            public int Time_Data;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string Name_Data;
            public double P1_Data;
            public double P2_Data;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetTraceRecord;
                MethodID.NumOfParams = 6;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_50807
        {
            public InterfaceConfig.sBuffData MethodID;
            public int param_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_CsharpTrace;
                MethodID.NumOfParams = 2;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        public static void Stop()
        {
            // create Structure
            s_50801 S50801 = new s_50801();
            // init it
            S50801.Init();

            // The transfer result is dropped, so Stop gives no sign of failure in client mode;
            // Start below behaves the same way.
            VELRETORInternal.Interface.TransferData<s_50801>(ref S50801);
        }

        public static void Start()
        {
            // create Structure
            s_50802 S50802 = new s_50802();
            // init it
            S50802.Init();

            VELRETORInternal.Interface.TransferData<s_50802>(ref S50802);
        }

        public static byte IsRunning()
        {
            // create Structure
            s_50803 S50803 = new s_50803();
            // init it
            S50803.Init();

            // A failed transfer yields 0, which a caller cannot tell apart from a reply of 0.
            if (!VELRETORInternal.Interface.TransferData<s_50803>(ref S50803))
                return (byte)0;
            else
                return S50803.Return_Data;
        }

        public static int GetIndex()
        {
            // create Structure
            s_50804 S50804 = new s_50804();
            // init it
            S50804.Init();

            if (!VELRETORInternal.Interface.TransferData<s_50804>(ref S50804))
                return 0;
            else
                return S50804.Return_Data;
        }

        public static int GetBuffSize()
        {
            // create Structure
            s_50805 S50805 = new s_50805();
            // init it
            S50805.Init();

            if (!VELRETORInternal.Interface.TransferData<s_50805>(ref S50805))
                return 0;
            else
                return S50805.Return_Data;
        }

        public static byte GetRec(int i, ref int Time, ref string Name, ref double P1, ref double P2)
        {
            // create Structure
            s_50806 S50806 = new s_50806();
            // init it
            S50806.Init();

            S50806.index_Data = i;
            // Time, P1 and P2 go out with their current values as well as coming back. On failure
            // every ref argument, Name included, keeps the caller's value.
            S50806.Time_Data = Time;
            S50806.P1_Data = P1;
            S50806.P2_Data = P2;

            if (!VELRETORInternal.Interface.TransferData<s_50806>(ref S50806))
                return 0;
            else
            {
                Time = S50806.Time_Data;
                Name = S50806.Name_Data;
                P1 = S50806.P1_Data;
                P2 = S50806.P2_Data;

                return S50806.Return_Data;
            }
        }

        public static void CsharpTrace(int param)
        {
            // create Structure
            s_50807 S50807 = new s_50807();
            // init it
            S50807.Init();
            
            S50807.param_Data = param;

            // The result is ignored, as in Start and Stop.
            VELRETORInternal.Interface.TransferData<s_50807>(ref S50807);
        }
    }
}
