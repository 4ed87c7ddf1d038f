using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	/// <summary>
	/// Program-state access, routed by client mode just like Positions.
	/// </summary>
	public class Programs
	{
		public struct RunPrgChAutMDI
		{
			public List<RunPrgProp> PrgList;
			public int ProgramLevel;
			public int ProgramRun;
			public int MacroLevel;
			public int IterNumber; // Current number of iterations of drill cycle (G203) or G220 (grinding)
		}

		public struct RunPrgProp
		{
			public String ProgramName;
			public int ProgramCharNumber;
			public int ProgramRepeatNumber;
			[MarshalAs(UnmanagedType.I1)]
			public bool ProgramEnList;
			public int ProgramBracketLevel;
		}

		public struct RunPrgMsgPos
		{
			public Int16 MsgValue;
			public Int16 MsgLevel;
			public int MsgPosStart;
			public int MsgPosEnd;
		}

		public struct RunPrgMsgText
		{
			public int MsgValue;
			public String MsgText;
		}

		/// <summary>
		/// set program name for selected channel and execution mode
		/// </summary>
		/// <param name="ch">Channel</param>
		/// <param name="block">block</param>
		public static byte SetBlock(int ch, String block)
		{
			if (Config.HMIClientMode)
				return ProgramsSerialize.SetBlock(ch, block);

			return ProgramsDLL.SetBlock(ch, block);
		}

		/// <summary>
		/// sets the name of the currently displayed program
		/// </summary>
		/// <param name="ch">channel number</param>
		/// <param name="aut">mode (due to compatibility = 0)</param>
		/// <param name="path">path to program</param>
		/// <param name="filename">filename</param>
		/// <param name="ext">extension IDE</param>
		/// <returns>
		///	 0: Command not released
		///	 1: Data applied
		///	-3: Program namespace invalid
		///	99: Gleichzeitigkeit nicht beachtet STOP VERY HIGH
		///	101: Referenzfehler
		///	104: Block is marked
		///	201: Channel busy, command not restricted
		///	202: Channel busy, command restricted
		///	203: Program execution active
		///	204: Existing programs unused
		///	205: Invalid program number
		///	206: INI program defective
		///	207: Switch: No INI program
		///	208: Command not allowed with this parameter
		///	209: Switch to non - existing program
		///	 10: HDS uninitialized
		///	 11: KIS service is deactivated
		///	 12: Active program not ready (wait for command acceptance)
		///	 20: Common error
		/// </returns>
		public static int SetProgram(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)] String path, [MarshalAs(UnmanagedType.LPWStr)] String filename, [MarshalAs(UnmanagedType.LPWStr)] String ext)
		{
			// The MarshalAs attributes on this managed method have no effect on marshalling; the
			// conversion happens in ProgramsDLL's declaration.
			if (Config.HMIClientMode)
				return ProgramsSerialize.SetProgram(ch, aut, path, filename, ext);

			return ProgramsDLL.SetProgram(ch, aut, path, filename, ext);
		}

		/// <summary>
		/// get program name, program level, path, filename and extension
		/// </summary>
		/// <param name="ch">channel number</param>
		/// <param name="aut">1: Automatic mode   2: MDA mode</param>
		/// <param name="level">Active macro level (maximum of 10 levels starting with 0 = full program level)</param>
		/// <param name="program">Program name</param>
		/// <param name="CharNumber">NC memory character position in program (point within block)</param>
		/// <param name="repeatNumber">Current number of subprogram calls</param>
		/// <param name="listEn">Program in list (select, start, branch program run, subprogram call etc.) in level -> Selected program in level</param>
		/// <param name="oBracket">Current parenthesis level</param>
		/// <returns>
		/// NcError::Ok		0
		/// </returns>
		public static int GetPrgAndLevel(int ch, int aut, ref int level, ref String program, ref int CharNumber, ref int repeatNumber, ref Boolean listEn, ref int oBracket, ref int oDrillCycleIternumb)
		{
			if (Config.HMIClientMode)
				return ProgramsSerialize.GetPrgAndLevel(ch, aut, ref level, ref program, ref CharNumber, ref repeatNumber, ref listEn, ref oBracket, ref oDrillCycleIternumb);

			// The native call hands back a pointer to a UTF-16 name, not a string, so it is
			// converted here after the call.
			IntPtr phrPrgName = new IntPtr();
			int retVal = ProgramsDLL.GetPrgAndLevel(ch, aut, ref level, ref phrPrgName, ref CharNumber, ref repeatNumber, ref listEn, ref oBracket, ref oDrillCycleIternumb);
			// Reads until the first null character. The memory behind the pointer is neither
			// copied ahead of time nor freed here.
			program = Marshal.PtrToStringUni(phrPrgName);
			return retVal;
		}

		/// <summary>
		/// get program name, with program level, path, filename and extension
		/// </summary>
		/// <param name="ch">channel number</param>
		/// <param name="aut">1: Automatic mode   2: MDA mode</param>
		/// <param name="level">Active macro level (maximum of 10 levels starting with 0 = full program level)</param>
		/// <param name="program">Program name</param>
		/// <param name="CharNumber">NC memory character position in program (point within block)</param>
		/// <param name="repeatNumber">Current number of subprogram calls</param>
		/// <param name="listEn">Program in list (select, start, branch program run, subprogram call etc.) in level -> Selected program in level</param>
		/// <param name="oBracket">Current parenthesis level</param>
		/// <returns>
		/// NcError::Ok		0
		/// </returns>
		public static int GetPrgName(int ch, int aut, int level, ref String program, ref int CharNumber, ref int repeatNumber, ref Boolean listEn, ref int oBracket)
		{
			if (Config.HMIClientMode)
				return ProgramsSerialize.GetPrgName(ch, aut, level, ref program, ref CharNumber, ref repeatNumber, ref listEn, ref oBracket);

			// Same pointer-to-string conversion as in GetPrgAndLevel, for one given level.
			IntPtr phrPrgName = new IntPtr();
			int retVal = ProgramsDLL.GetPrgName(ch, aut, level, ref phrPrgName, ref CharNumber, ref repeatNumber, ref listEn, ref oBracket);
			program = Marshal.PtrToStringUni(phrPrgName);
			return retVal;
		}

		/// <summary>
		/// Return macro status value 
		/// </summary>
		/// <param name="ch">channel number</param>
		/// <param name="aut">1: Automatic mode   2: MDA mode</param>
		/// <param name="number">
		/// 0: Command not released
		///	1: Data applied
		///	 2: Data not available
		///	 3: Axis - parameter not correct
		///	202: Channel busy, command restricted </param>
		/// <returns>
		///	-1: error
		///	 0: macrostate false
		///	 1: macrostate true
		/// </returns>
		public static int GetMacroLevelValue(int ch, int aut, ref int number)
		{
			if (Config.HMIClientMode)
				return ProgramsSerialize.GetMacroLevelValue(ch, aut, ref number);

			return ProgramsDLL.GetMacroLevelValue(ch, aut, ref number);
		}

		/// <summary>
		/// Determine highest alarm level triggered by ISO variable #3000
		/// </summary>
		/// <param name="ch">channel number</param>
		/// <param name="level">
		/// 0: Alarm initialization / power on
		/// 1: Safety alarm
		/// 2: ...
		/// 3: ...
		/// 4: Warnings  
		///	</param>
		/// <param name="pos">
		/// Position in NC block (at which character in NC block Alarm (#3000) was triggered)
		/// </param>
		/// <returns>
		///	True: when ISO Dialect
		///	False: when not ISO Dialect
		/// </returns>
		public static bool GetAlarmValuePos(int ch, ref int level, ref int pos)
		{
			if (Config.HMIClientMode)
				return ProgramsSerialize.GetAlarmValuePos(ch, ref level, ref pos);

			return ProgramsDLL.GetAlarmValuePos(ch, ref level, ref pos);
		}

		/// <summary>
		/// Positions of the message texts in NC program via  variable #3006
		/// </summary>
		/// <param name="ch">channel number</param>
		/// <param name="mode">
		/// 0: Automatic mode
		/// 1: MDA mode 
		///	</param>
		/// <param name="value"></param>
		/// <param name="level">
		/// 0: Alarm initialization / power on
		/// 1: Safety alarm
		/// 2: ...
		/// 3: ...
		/// 4: Warnings 
		///	</param>
		/// <param name="posstart">
		/// NC memory start char position (message start in block)
		/// </param>
		/// <param name="posend">
		/// NC memory end char position (message end in block)
		/// </param>
		/// <returns>
		///	True: when ISO Dialect
		///	False: when not ISO Dialect
		/// </returns>
		public static bool GetMsgValuePos(sbyte ch, sbyte mode, ref short value, ref byte level, ref int posstart, ref int posend)
		{
			if (Config.HMIClientMode)
				return ProgramsSerialize.GetMsgValuePos(ch, mode, ref value, ref level, ref posstart, ref posend);

			return ProgramsDLL.GetMsgValuePos(ch, mode, ref value, ref level, ref posstart, ref posend);
		}

		/// <summary>
		/// Returns message texts of the NC program via variable #3006 value
		/// </summary>
		/// <param name="ch">channel number</param>
		/// <param name="mode">
		/// 0: Automatic mode
		/// 1: MDA mode 
		///	</param>
		/// <param name="value"></param>
		/// <param name="level">
		/// 0: Alarm initialization / power on
		/// 1: Safety alarm
		/// 2: ...
		/// 3: ...
		/// 4: Warnings 
		///	</param>
		/// <param name="oText">
		/// Text for NC message
		/// </param>
		/// <returns>
		///	True: when ISO Dialect
		///	False: when not ISO Dialect
		/// </returns>
		public static bool GetMsgValueText(sbyte ch, sbyte mode, ref short value, ref byte level, ref String oText)
		{
			if (Config.HMIClientMode)
				return ProgramsSerialize.GetMsgValueText(ch, mode, ref value, ref level, ref oText);
			
			// Starts at Zero so a pointer the native call leaves unset still reads as "no text".
			IntPtr pbrAlarmText = IntPtr.Zero;
			bool retVal = ProgramsDLL.GetMsgValueText(ch, mode, ref value, ref level, ref pbrAlarmText);
			// A null pointer becomes an empty string rather than null, so callers never receive
			// null from this path.
			if (pbrAlarmText != IntPtr.Zero)
				oText = Marshal.PtrToStringUni(pbrAlarmText);
			else
				oText = "";
			return retVal;
		}
	} // class
}
