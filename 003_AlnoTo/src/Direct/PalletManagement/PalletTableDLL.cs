/*
 * Declares the native pallet-table entry points that PalletTable calls when HMIClientMode is off.
 * Every import uses the Cdecl convention and SetLastError, so Marshal.GetLastWin32Error reflects
 * the native error right after a call. Strings go in as UTF-16 pointers (LPWStr). Most UseMutex
 * flags are marked U1 and passed as one byte. The three program-list calls leave bool at its
 * default marshalling, a 4-byte value.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PalletManagement
{
    //////////////////////////////////////////////////////////////////
    // VELRETORRtPallet.dll section ///////////////////////////////////////

    internal class PalletTableDLL
    {
        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPalletTableLength();

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPalletUsedUserData();

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPallet_Id(int n);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPallet_State(int n);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPallet_UserBit(int n);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPallet_UserDouble(int n, int iIndex, ref double oData);

        /// <summary>
        /// EntryPoint binds this managed name to the export getPallet_CartridgeId. The cartridge
        /// and place are returned through the two ref ints.
        /// </summary>
        [DllImport("NCTrtPallet.dll", EntryPoint = "getPallet_CartridgeId", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPallet_Place(int n, ref int oCartdigeID, ref int oPlaceID);

        /// <summary>
        /// The struct is marshalled into and back out of the call, using the layout declared on
        /// PalletTable.sPalletTransfer.
        /// </summary>
        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPallet_AllData(int iCartID, int iPotID, ref PalletTable.sPalletTransfer oData);

        /// <summary>
        /// Takes a raw pointer, so the caller owns the buffer; PalletTable allocates 512 bytes,
        /// zeroes the start and frees it after reading.
        /// </summary>
        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int getPallet_ProgramName(int iCartID, int iPlaceID, int iPalletID, short iIndex, IntPtr oProgram);

        /// <summary>
        /// iProgram goes as a UTF-16 pointer that is valid only during the call. UseMutex has no
        /// MarshalAs here, so it is sent as a 4-byte value, unlike the U1 setters further down.
        /// </summary>
        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_AddNewProgram(int iCartID, int iPlaceID, int iPalletID,
            [MarshalAs(UnmanagedType.LPWStr)] string iProgram, bool UseMutex);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_DelProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex,
            [MarshalAs(UnmanagedType.LPWStr)] string iProgram, bool UseMutex);

        /// <summary>
        /// iDir is sent as a signed byte. As with the two program calls above, UseMutex uses the
        /// default 4-byte marshalling.
        /// </summary>
        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_MovProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex,
            [MarshalAs(UnmanagedType.LPWStr)] string iProgram, sbyte iDir, bool UseMutex);

        /// <summary>
        /// U1 sends UseMutex as a single byte, 0 or 1.
        /// </summary>
        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_AddNew(int iCartID, int iPlaceID, int iPalletID,
            int iState, int iPriority, [MarshalAs(UnmanagedType.LPWStr)] string iName, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_Id(int iCartID, int iPlaceID, int iPalletID, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_Name(int iCartID, int iPlaceID, int iPalletID, [MarshalAs(UnmanagedType.LPWStr)] string data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_Priority(int iCartID, int iPlaceID, int iPalletID, int data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_CurrentProgIndex(int iCartID, int iPlaceID, int iPalletID, short data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_State(int iCartID, int iPlaceID, int iPalletID, int data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_UserBit(int iCartID, int iPlaceID, int iPalletID, int iData, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        /// <summary>
        /// iData is passed by value as a double, while the getter returns it through a ref.
        /// </summary>
        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_UserDouble(int iCartID, int iPlaceID, int iPalletID, int iIndex, double iData, [MarshalAs(UnmanagedType.U1)] bool UseMutex);        

        [DllImport("NCTrtPallet.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        public static extern int setPallet_ClearAllData(int iCartID, int iPlaceID, int iPalletID, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

    }


} // End of namespace AlnoTo.Direct.PalletManagement
