/*
 * Declares P/Invoke entry points into NCTrtch.dll for the same tool compensation and work shift
 * operations that ActiveToolComp sends here when it is not in HMI client mode. The runtime binds
 * each extern method to the native export of the same name on its first call. Names, parameter
 * types, return sizes and the calling convention must therefore match the native side exactly.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	/************************************************************************/
	/* CActiveToolCompDLL Class                                             */
	/************************************************************************/

	internal class ActiveToolCompDLL
	{
		/// <summary>
		/// Cdecl has the caller clean the stack. SetLastError lets a caller read the native error
		/// code through Marshal.GetLastWin32Error immediately after the call.
		/// </summary>
		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int SetLengthCorrCell(int ch, int cell);

		/// <summary>
		/// The ref double is marshalled as a pointer, so the native code writes its result directly
		/// into the caller's variable.
		/// </summary>
		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetLengthValue(int ch, int ax, ref double val);

		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int SetLengthValue(int ch, int ax, double val);

		/// <summary>
		/// The byte return is one native byte; the other declarations return a four-byte int, and
		/// the two must not be swapped.
		/// </summary>
		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern byte GetLengthIndex(int ch, int ax, ref int val);

		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern byte SetLengthIndex(int ch, int ax, int val);

		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern byte GetToolIndex(int ch, ref int tn, ref int li);

		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern byte SetToolIndex(int ch, int tn, int li);

		/// <summary>
		/// shiftInd is marshalled as a signed 8-bit value.
		/// </summary>
		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern byte SetWorkShiftSet(sbyte shiftInd, int phax, double val);

		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern byte GetWorkShiftSet(sbyte shiftInd, int phax, ref double val);

		/// <summary>
		/// U1 marshals each bool as one byte instead of the default four-byte Win32 BOOL.
		/// </summary>
		[DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern int RefreshWorkOffsAndToolComp(int iCh, [MarshalAs(UnmanagedType.U1)] bool iWorkOffs, [MarshalAs(UnmanagedType.U1)] bool iToolComp);

	}

}
