/*
 * Declares the native entry points of NCTrtTool.dll that SingleEditTool calls outside client mode.
 * The class only maps signatures and holds no logic.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
    class SingleEditToolDLL
    {

        /// <summary>
        /// Cdecl must match how the native functions are exported. SetLastError lets callers read
        /// the native error code with Marshal.GetLastWin32Error after a call.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int testToolRow_dataInt(int dataId, int data);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int testToolRow_dataUInt(int dataId, uint data);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int gettestToolRow_dataInt(int dataId);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int testToolRow_dataDouble(int dataId, double data);

        /// <summary>
        /// LPWStr passes the string as a pointer to null-terminated UTF-16 text.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int testToolRow_dataString([MarshalAs(UnmanagedType.LPWStr)] String data);
    }
}
