/*
 * Declares the native entry points in NCTrtch.dll that Positions calls when Config.HMIClientMode
 * is off. Each import uses the Cdecl calling convention and SetLastError, and its managed
 * signature must match the native export named in EntryPoint. The structs are passed by ref, so
 * the native side reads and writes the caller's Positions.tAxPosOffs or Positions.sAxisData
 * directly.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	internal class PositionsDLL
	{
		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetOffsetsAndRemaind")]
		public static extern byte GetOffsetsAndRemaind(int ax, ref Positions.tAxPosOffs p);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAxisPosition")]
		public static extern int GetAxisPosition(int iChIdx, int iAxIdx, ref Positions.sAxisData oAxPositions);

		/// <summary>
		/// The bool result is marshalled as a single byte (I1), matching the one-byte bool used for
		/// the same result in the serialized message structs.
		/// </summary>
		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAxisProp")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetAxisProp(int ch, int Ax, ref int phys, ref int physOrigin);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAxisNumber")]
		public static extern int GetAxisNumber(int ch);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAxisChange")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetAxisChange(int ch);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetTouchPosition")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetTouchPosition(int ch, int ax, ref bool dir, ref Double val);

		/// <summary>
		/// These two calls return a byte status code, not a bool, so Positions passes the raw value
		/// on to its callers.
		/// </summary>
		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetPolarAxisIndex")]
		public static extern byte GetPolarAxisIndex(int ch, ref int ax1, ref int ax2);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetCylindricalAxisIndex")]
		public static extern byte GetCylindricalAxisIndex(int ch, ref Double cylSize, ref int ax1, ref int ax2);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetBasicRotationInfo")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetBasicRotationInfo(int ch, ref Double rotVal, ref int ax1, ref int ax2);
	}
}
