/*
 * Declares the tracer entry points of the native libraries as cdecl imports. Most are in
 * NCTrtlib.dll, while CsharpTrace is in NCTrt.dll. SetLastError lets Marshal.GetLastWin32Error
 * read the native error code after each call.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Development
{
    class TraceDLL
    {
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerStart", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Start();  //void  TracerStart(void);

        [DllImport("NCTrtlib.dll", EntryPoint = "TracerStop", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void Stop();   //void  TracerStop(void);

        /// <summary>
        /// Returns the native result as a single byte. The serialized counterpart returns a byte
        /// too.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerIsRunning", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte IsRunning();//BOOL  TracerIsRunning(void);

        [DllImport("NCTrtlib.dll", EntryPoint = "TracerGetIndex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetIndex(); // int TracerGetIndex(void);

        [DllImport("NCTrtlib.dll", EntryPoint = "TracerGetBuffSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetBuffSize(); // int TracerGetBuffSize(void);

        //BOOL  TracerGetRec( int i, int * Time, char* Name, double* P1, double* P2 ) ;
        [DllImport("NCTrtlib.dll", EntryPoint = "TracerGetRec", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetRec(int i, ref int Time, ref IntPtr Name, ref double P1, ref double P2);


        [DllImport("NCTrt.dll", EntryPoint = "CsharpTrace", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void CsharpTrace(int param);

    }
}
