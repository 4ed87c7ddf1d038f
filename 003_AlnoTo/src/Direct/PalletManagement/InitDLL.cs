using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PalletManagement
{
    class InitDLL
    {
        [DllImport("NCTrtPallet.dll",SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		public static extern int setPalletTblSave ();

        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int clrPalletTblSave();

        [DllImport("NCTrtPallet.dll", EntryPoint = "GetPalletLoadErrors", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GetLoadErrors(uint iToolsErrLen, [MarshalAs(UnmanagedType.LPArray)] ref ulong[] oToolReadErr, [MarshalAs(UnmanagedType.LPArray)] ref ulong[] oToolWriteErr, uint iCartErrLen, [MarshalAs(UnmanagedType.LPArray)] ref Byte[] oCartLoadErr);

        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setPallet_ClearTable();

        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte getPallet_PAL();
    }
}
