/*
 * Declares the cdecl entry points in NCTrtlib.dll that set, get and reset EtherCAT memory; each
 * data buffer crosses as an unmanaged pointer that the caller allocates and frees.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
    class MemoryDLL
    {
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte SetECatMemX(int slNum, int addr, int len, IntPtr data);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetECatMemX(int slNum, int addr, int len, IntPtr data);

        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RstECatMemX();
    }
}
