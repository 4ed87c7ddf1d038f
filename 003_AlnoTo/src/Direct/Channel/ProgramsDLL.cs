using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	/// <summary>
	/// P/Invoke bindings into the controller runtime library, used when not in client mode. The
	/// names and arguments follow Programs, which forwards the same arguments to ProgramsSerialize;
	/// program and message texts come back as pointers to UTF-16 strings.
	/// </summary>
	internal class ProgramsDLL
	{
		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "SetBlock")]
		public static extern byte SetBlock(int ch, [MarshalAs(UnmanagedType.LPWStr)] String block);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, EntryPoint = "SetProgram")]
		public static extern int SetProgram(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)] String path, [MarshalAs(UnmanagedType.LPWStr)] String filename, [MarshalAs(UnmanagedType.LPWStr)] String ext);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetPrgAndLevel")]
		public static extern int GetPrgAndLevel(int ch, int aut, ref int level, ref IntPtr program, ref int CharNumber, ref int repeatNumber, [MarshalAs(UnmanagedType.I1)] ref bool listEn, ref int oBracket, ref int oDrillCycleIternumb);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetPrgName")]
		public static extern int GetPrgName(int ch, int aut, int level, ref IntPtr program, ref int CharNumber, ref int repeatNumber, [MarshalAs(UnmanagedType.I1)] ref bool listEn, ref int oBracket);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMacroLevelValue")]
		public static extern int GetMacroLevelValue(int ch, int aut, ref int number);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetAlarmValuePos")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetAlarmValuePos(int ch, ref int level, ref int pos);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMsgValuePos")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetMsgValuePos(sbyte ch, sbyte mode, ref short value, ref byte level, ref int posstart, ref int posend);

		[DllImport(@"NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetMsgValueText")]
		[return: MarshalAs(UnmanagedType.I1)]
		public static extern bool GetMsgValueText(sbyte ch, sbyte mode, ref short value, ref byte level, ref IntPtr oText);
	}
}
