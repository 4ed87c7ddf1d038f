/*
 * Declares the native entry points in NCTrtTool.dll that read and write tool-table rows when
 * ToolTable runs outside HMI client mode. Each getter takes a row index n and either returns one
 * field or writes it into a ref argument. Each setter takes the row index, the new value and a
 * UseMutex flag, and returns an int that ToolTable passes back unchanged. Every import uses the
 * cdecl convention and SetLastError, so Marshal.GetLastWin32Error can be read straight after a
 * call. The nickname getter hands back a raw pointer, and ToolTable turns it into a string with
 * Marshal.PtrToStringUni only when the pointer is non-zero; otherwise the caller's string is left
 * as it was.
 */
using System;

using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;



namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// This class is internal, so outside the assembly the table is reached only through ToolTable.
    /// ToolTable picks this class or ToolTableSerialize on every call, based on
    /// Config.HMIClientMode.
    /// </summary>
    internal class ToolTableDLL
    {
        /// <summary>
        /// ToolTable returns this row count to its callers unchanged.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getToolTableLength();

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getNumbUsedUserData();




        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getToolRow_Id(int n);

        /// <param ="n">Række indeks</param>
        /// <returns> Navn Max TDefine.Id_LEN lang </returns>

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void getToolRow_NickName(int n, ref IntPtr data); //  *LPWSTR data

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern uint getToolRow_LifeCount(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern uint getToolRow_LifeMax(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern uint getToolRow_LifeNotice(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_LifeState(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_Info(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_Width(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getToolRow_Hindex(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getToolRow_Dindex(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getToolRow_Gindex(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getToolRow_Windex(int n);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_SpindleSpeed(int n);


        /// <summary>
        /// The return value is marshaled as one byte (U1), not the default four-byte Win32 BOOL, so
        /// the native function must return a one-byte boolean. oData is passed by reference, so the
        /// native side writes the double straight into the caller's variable.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool getToolRow_FeedRate(int n, ref double oData);


        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_UserBit(int n);

        /// <summary>
        /// The int result is a status code. The value itself arrives through oData, and
        /// sRowTransfer reserves room for 19 of these doubles per row.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_UserDouble(int n, int iIndex, ref double oData);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_CartridgeId(int n);
       
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_PotId(int n);
        
        /// <summary>
        /// The marshaler copies the native row into sRowTransfer field by field in sequential
        /// order. The layout must therefore match the native struct exactly: 19 inline doubles, 33
        /// bytes for ValueValid, and 65 UTF-16 characters for NickName. ByValTStr reserves one of
        /// those characters for the terminator, so at most 64 characters arrive. Reordering, adding
        /// or resizing a field shifts every later field.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]

        public static extern int getToolRow_AllData(int n, ref ToolTable.sRowTransfer oData);


        /// <summary>
        /// UseMutex is sent as a single byte, and every setter below uses the same U1 marshaling
        /// for it.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_Id(int n, int data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        /// <summary>
        /// The marshaler passes a null-terminated UTF-16 copy of data that stays valid only for the
        /// duration of the call. The native side has to copy the text if it keeps the name.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_NickName(int n, [MarshalAs(UnmanagedType.LPWStr)] string data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);


        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_LifeCount(int n, uint data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_LifeMax(int n, uint data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_LifeNotice(int n, uint data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_LifeState(int n, int data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_Info(int n, int data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_Width(int n, int data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);


        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_Hindex(int n, int iHindex, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_Dindex(int n, int iDindex, [MarshalAs(UnmanagedType.U1)] bool UseMutex);


        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_Gindex(int n, int iGindex, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_Windex(int n, int iWindex, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_SpindleSpeed(int n, int iSpeed, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        /// <summary>
        /// Unlike the getter, the feed rate is set by value and the function returns an int status
        /// rather than a bool.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_FeedRate(int n, double iFeed, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_UserBit(int n, int iData, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        /// <summary>
        /// iIndex picks which of the per-row user doubles to overwrite, matching the iIndex of
        /// getToolRow_UserDouble.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_UserDouble(int n, int iIndex, double iData, [MarshalAs(UnmanagedType.U1)] bool UseMutex);


        /// <summary>
        /// Only the row index and the flag are passed. The row to clear is chosen by n alone, and
        /// no field values are sent.
        /// </summary>
        [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setToolRow_ClearAllData(int n, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

    }
}
