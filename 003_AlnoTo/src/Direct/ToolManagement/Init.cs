/*
 * Exposes tool-management and pattern-table operations of a machine controller through two static
 * facades, Init and PatternTable. Every facade method reads Config.HMIClientMode on each call:
 * when false it calls straight into NCTrtTool.dll through P/Invoke, and when true it sends a
 * request through VELRETORInternal.Interface.TransferData. For the Init operations, InitSerialize
 * builds one sequential struct per request. The struct starts with a header carrying a method
 * identifier and value count, followed by value headers and data, and the reply is read back from
 * that same struct. Because the mode is read per call rather than cached, a mode change applies to
 * the very next call.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
	/// <summary>
	/// Initialisation of Tool Management
	/// </summary>
	public class Init
	{ /*........................................................................................*/
		/// <summary>
		/// Like the other Init methods, this one has no state of its own. In client mode a failed
		/// transfer also yields 0, so a caller cannot tell it apart from a native result of 0.
		/// </summary>
		public static int setToolTblSave()
		{
			if (Config.HMIClientMode)
				return InitSerialize.setToolTblSave();
			else
				return InitDLL.setToolTblSave();
		}
		public static int clrToolTblSave()
		{
			if (Config.HMIClientMode)
				return InitSerialize.clrToolTblSave();
			else
				return InitDLL.clrToolTblSave();
		}
		/// <summary>
		/// On the DLL path both names reach the native side unchanged. In client mode each may
		/// first be rewritten by Config.Conv_ClientToServer.
		/// </summary>
		public static UInt32 initTools(String iToolFileName, String iCartFileName)
		{
			if (Config.HMIClientMode)
				return InitSerialize.initTools(iToolFileName, iCartFileName);
			else
				return InitDLL.initTools(iToolFileName, iCartFileName);
		}
		/// <summary>
		/// The three length arguments are the only size information sent. The four arrays are
		/// passed by ref so the client path can hand back different array objects than the ones the
		/// caller supplied.
		/// </summary>
		public static UInt32 GetLoadErrors(UInt32 iToolsErrLen, ref UInt64[] oToolReadErr, ref UInt64[] oToolWriteErr, UInt32 iPatternsErrLen, ref UInt16[] oPatternLoadErr, UInt32 iCartErrLen, ref Byte[] oCartLoadErr)
		{
			if (Config.HMIClientMode)
				return InitSerialize.GetLoadErrors(iToolsErrLen, ref oToolReadErr, ref oToolWriteErr, iPatternsErrLen, ref oPatternLoadErr, iCartErrLen, ref oCartLoadErr);
			else
				return InitDLL.GetLoadErrors(iToolsErrLen, ref oToolReadErr, ref oToolWriteErr, iPatternsErrLen, ref oPatternLoadErr, iCartErrLen, ref oCartLoadErr);
		}
		public static UInt32 SaveLifeCntData()
		{
			if (Config.HMIClientMode)
				return InitSerialize.SaveLifeCntData();
			else
				return InitDLL.SaveLifeCntData();
		}
		public static int setToolRow_ClearTable()
		{
			if (Config.HMIClientMode)
				return InitSerialize.setToolRow_ClearTable();
			else
				return InitDLL.setToolRow_ClearTable();
		}
		public static byte getToolManagement_TMU()
		{
			if (Config.HMIClientMode)
				return InitSerialize.getToolManagement_TMU();
			else
				return InitDLL.getToolManagement_TMU();
		}
		/// <summary>
		/// Unlike the other Init methods, this one returns -1 in client mode when the transfer
		/// fails, and in that case oError keeps whatever value the caller passed in.
		/// </summary>
		public static int getToolRow_ClearTable(ref UInt64 oError)
		{
			if (Config.HMIClientMode)
				return InitSerialize.getToolRow_ClearTable(ref oError);
			else
				return InitDLL.getToolRow_ClearTable(ref oError);
		}
		/*........................................................................................*/
	}
	/*######################################################################################*/
	/*######################################################################################*/
	/*######################################################################################*/
	/*######################################################################################*/
	/*########################################################################*/
	/*########################################################################*/
	class InitDLL
	{
		/// <summary>
		/// Every InitDLL entry point is resolved from NCTrtTool.dll with the cdecl convention.
		/// SetLastError lets a caller read the native error code with Marshal.GetLastWin32Error
		/// immediately after the call, before any other P/Invoke overwrites it.
		/// </summary>
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setToolTblSave();
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 clrToolTblSave();
		/// <summary>
		/// LPWStr passes each name as a null-terminated UTF-16 string, so the native parameters
		/// must be wide-character strings.
		/// </summary>
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static UInt32 initTools([MarshalAs(UnmanagedType.LPWStr)]String iToolFileName, [MarshalAs(UnmanagedType.LPWStr)]String iCartFileName);
		/// <summary>
		/// The arrays go by ref with LPArray, and nothing but the explicit length arguments tells
		/// the native side how many elements it may write.
		/// </summary>
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static UInt32 GetLoadErrors(UInt32 iToolsErrLen, [MarshalAs(UnmanagedType.LPArray)]ref UInt64[] oToolReadErr, [MarshalAs(UnmanagedType.LPArray)]ref UInt64[] oToolWriteErr, UInt32 iPatternsErrLen, [MarshalAs(UnmanagedType.LPArray)]ref UInt16[] oPatternLoadErr, UInt32 iCartErrLen, [MarshalAs(UnmanagedType.LPArray)]ref Byte[] oCartLoadErr);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static UInt32 SaveLifeCntData();
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setToolRow_ClearTable();
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static byte getToolManagement_TMU();
		/// <summary>
		/// The native side writes the 64-bit error value through the pointer that ref produces.
		/// </summary>
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 getToolRow_ClearTable(ref UInt64 oError);
	}
	/*########################################################################*/
	/*########################################################################*/
	class InitSerialize
	{
		/// <summary>
		/// Request identifiers placed in each struct's first header. The suffix of each s_800xx
		/// struct equals the identifier its Init writes; for example, s_80004 sends
		/// M_GetLoadErrors, 80004. The fields are static, so the nested structs' Init methods can
		/// read them without an instance.
		/// </summary>
		private static UInt32 M_setToolTblSave = 80001;
		private static UInt32 M_clrToolTblSave = 80002;
		private static UInt32 M_initTools = 80003;
		private static UInt32 M_GetLoadErrors = 80004;
		private static UInt32 M_SaveLifeCntData = 80005;
		private static UInt32 M_setToolRow_ClearTable = 80006;
		private static UInt32 M_getToolManagement_TMU = 80007;
		private static UInt32 M_getToolRow_ClearTable = 80008;
		/// <summary>
		/// Sequential layout keeps fields in declaration order, which is the wire order: the method
		/// header first, then a direction/length header followed by the data for each value.
		/// TransferData sends this struct and writes the reply back into it in place.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80001
		{
			/// <summary>
			/// Header naming the remote method and how many values follow it.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;
			public void Init()
			{
				MethodID.MethodID = M_setToolTblSave;
				// The count is 1 because the return value is itself one value with its own header.
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				// A length of 4 is the byte size of the Int32 Return_Data that follows the header.
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80002
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;
			/// <summary>
			/// Same shape as s_80001; only the method identifier differs.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_clrToolTblSave;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80003
		{
			public InterfaceConfig.sBuffData MethodID;
			/// <summary>
			/// ByValTStr with the Unicode charset embeds a fixed 512-character UTF-16 buffer
			/// inline, terminator included. The struct size therefore never depends on the name,
			/// and any name longer than 511 characters is cut.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public String iToolFileName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
			public String iCartFileName;
			public UInt32 Return_Data;
			public void Init()
			{
				MethodID.MethodID = M_initTools;
				// The count of 2 covers the two file names. This struct has no per-value headers,
				// so the field order alone fixes where each value sits.
				MethodID.NumOfParams = 2;
				/*	Rückgabewert	*/
				Return_Data = 0;
			}
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80004
		{
			public InterfaceConfig.sBuffData MethodID;
			public UInt32 iToolsErrLen;
			/// <summary>
			/// The four output arrays are fixed inline arrays of 1001, 1001, 21 and 1033 elements.
			/// These constants, not the requested lengths, set how much room the message has for
			/// each error list.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1001)]
			public UInt64[] oToolReadErr;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1001)]
			public UInt64[] oToolWriteErr;
			public UInt32 iPatternsErrLen;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
			public UInt16[] oPatternLoadErr;
			public UInt32 iCartErrLen;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1033)]
			public Byte[] oCartLoadErr;
			public UInt32 Return_Data;
			public void Init()
			{
				// Return_Data trails the last array, so its offset depends on all four SizeConst
				// values together.
				MethodID.MethodID = M_GetLoadErrors;
				MethodID.NumOfParams = 5;
				/*	Rückgabewert	*/
				Return_Data = 0;
			}
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80005
		{
			/// <summary>
			/// Carries only the header and a UInt32 result; there are no inputs to send.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;
			public UInt32 Return_Data;
			public void Init()
			{
				MethodID.MethodID = M_SaveLifeCntData;
				MethodID.NumOfParams = 0;
				/*	Rückgabewert	*/
				Return_Data = 0;
			}
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80006
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;
			/// <summary>
			/// Same shape as s_80001 and s_80002, identified by M_setToolRow_ClearTable.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_setToolRow_ClearTable;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80007
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;
			public void Init()
			{
				MethodID.MethodID = M_getToolManagement_TMU;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				// A length of 1 matches the single-byte Return_Data, unlike the 4-byte results of
				// the other requests.
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		unsafe private struct s_80008
		{
			public InterfaceConfig.sBuffData MethodID;
			/// <summary>
			/// The error value comes before the return value and is marked d_out, so the reply
			/// fills both fields. Its 8-byte length matches the UInt64 Error_Data.
			/// </summary>
			public InterfaceConfig.sParData Error_Head;
			public UInt64 Error_Data;
			public InterfaceConfig.sParData Return_Head;
			public Int32 Return_Data;
			public void Init()
			{
				MethodID.MethodID = M_getToolRow_ClearTable;
				// NumOfParams counts the out parameter and the return value, each with its own
				// header, the same as the return header is counted in the single-return requests.
				MethodID.NumOfParams = 2;
				Error_Head.Dir = InterfaceConfig.eDataDir.d_out;
				Error_Head.Length = 8;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
				Error_Data = 0;
			}
		}
		/*########################################################################*/
		public static Int32 setToolTblSave()
		{
			// Each InitSerialize method follows the same steps: create the request struct, call
			// Init to fill its headers, and pass it by ref to TransferData, which delivers the
			// reply into the same variable. The result fields are read only when the transfer
			// reports success; otherwise the method returns its failure value.
			s_80001 Data = new s_80001();
			Data.Init();

			if (!VELRETORInternal.Interface.TransferData<s_80001>(ref Data))
				return 0;
			else
				return Data.Return_Data;
		}
		public static Int32 clrToolTblSave()
		{
			s_80002 Data = new s_80002();
			Data.Init();

			if (!VELRETORInternal.Interface.TransferData<s_80002>(ref Data))
				return 0;
			else
				return Data.Return_Data;
		}
		public static UInt32 initTools(String iToolFileName, String iCartFileName)
		{
			s_80003 Data = new s_80003();
			Data.Init();

			// If Conv_ClientToServer reports failure, the name is sent exactly as the caller gave
			// it, so the request field is set either way.
			if (!Config.Conv_ClientToServer(iToolFileName, ref Data.iToolFileName))
				Data.iToolFileName = iToolFileName;

			if (!Config.Conv_ClientToServer(iCartFileName, ref Data.iCartFileName))
				Data.iCartFileName = iCartFileName;

			if (!VELRETORInternal.Interface.TransferData<s_80003>(ref Data))
				return 0;
			else
				return Data.Return_Data;
		}
		public static UInt32 GetLoadErrors(UInt32 iToolsErrLen, ref UInt64[] oToolReadErr, ref UInt64[] oToolWriteErr, UInt32 iPatternsErrLen, ref UInt16[] oPatternLoadErr, UInt32 iCartErrLen, ref Byte[] oCartLoadErr)
		{
			s_80004 Data = new s_80004();
			Data.Init();

			// Only the three lengths are copied into the request. The caller's arrays are not
			// copied in, and the struct's array fields are read only after a successful transfer.
			Data.iToolsErrLen = iToolsErrLen;
			Data.iPatternsErrLen = iPatternsErrLen;
			Data.iCartErrLen = iCartErrLen;

			if (!VELRETORInternal.Interface.TransferData<s_80004>(ref Data))
				return 0;
			else
			{
				// The caller's references are replaced by the struct's arrays rather than filled
				// element by element, so arrays the caller preallocated are not the ones holding
				// the result. After a failed transfer all four references stay exactly as passed.
				oToolReadErr = Data.oToolReadErr;
				oToolWriteErr = Data.oToolWriteErr;
				oPatternLoadErr = Data.oPatternLoadErr;
				oCartLoadErr = Data.oCartLoadErr;

				return Data.Return_Data;
			}
		}
		public static UInt32 SaveLifeCntData()
		{
			s_80005 Data = new s_80005();
			Data.Init();

			if (!VELRETORInternal.Interface.TransferData<s_80005>(ref Data))
				return 0;
			else
				return Data.Return_Data;
		}
		public static Int32 setToolRow_ClearTable()
		{
			s_80006 Data = new s_80006();
			Data.Init();

			// This request uses the TransferData overload that takes separate request and reply
			// types, both s_80006 here. Data is passed once by value as the request and once by
			// ref for the reply, along with three more arguments that the other requests do not
			// pass.
			if (!VELRETORInternal.Interface.TransferData<s_80006, s_80006>(Data, ref Data, true, 10000, 30000))
				return 0;
			else
				return Data.Return_Data;
		}
		public static byte getToolManagement_TMU()
		{
			s_80007 Data = new s_80007();
			Data.Init();

			if (!VELRETORInternal.Interface.TransferData<s_80007>(ref Data))
				return 0;
			else
				return Data.Return_Data;
		}
		public static Int32 getToolRow_ClearTable(ref UInt64 oError)
		{
			s_80008 Data = new s_80008();
			Data.Init();

			if (!VELRETORInternal.Interface.TransferData<s_80008>(ref Data))
			{
				// -1 signals transfer failure for this request, where the other InitSerialize
				// methods return 0.
				return -1;
			}
			else
			{
				// oError is assigned only on success, before the return value is handed back.
				oError = Data.Error_Data;
				return Data.Return_Data;
			}
		}
	}
	/*######################################################################################*/
	/*######################################################################################*/
	/*######################################################################################*/
	/*######################################################################################*/
	/*####################################################################################################*/
	/*####################################################################################################*/

	/// <summary>
	/// Pattern Table Definition
	/// </summary>
	public class PatternTable
	{ /*........................................................................................*/
	  /*********************************************************/
		[StructLayout(LayoutKind.Sequential)]
		public struct sPatternTrans 
		{
			/// <summary>
			/// An Int32 followed by six bytes gives 4 + 6 = 10 bytes, padded to 12 by the Int32
			/// alignment under default packing. Each array element crossing to native code
			/// therefore occupies 12 bytes, and the native element type must match this layout.
			/// </summary>
			public Int32 Index;
			public System.Byte LeftDir;
			public System.Byte RightDir;
			public System.Byte UpperDir;
			public System.Byte LowerDir;
			public System.Byte Figure;
			public System.Byte ValueValid;
		}
		/*********************************************************/
		public static Int32 getPattern_all(Int32 i, ref byte oLeftSize, ref byte oRightSize, ref byte oUpperSize, ref byte oLowerSize, ref byte oFigureType)
		{
			// PatternTable uses the same per-call mode switch as Init, forwarding to
			// PatternTableSerialize in client mode and to PatternTableDLL otherwise.
			if (Config.HMIClientMode)
				return PatternTableSerialize.getPattern_all(i, ref oLeftSize, ref oRightSize, ref oUpperSize, ref oLowerSize, ref oFigureType);
			else
				return PatternTableDLL.getPattern_all(i, ref oLeftSize, ref oRightSize, ref oUpperSize, ref oLowerSize, ref oFigureType);
		}
		public static SByte getPattern_Left(Int32 i)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.getPattern_Left(i);
			else
				return PatternTableDLL.getPattern_Left(i);
		}
		public static SByte getPattern_Right(Int32 i)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.getPattern_Right(i);
			else
				return PatternTableDLL.getPattern_Right(i);
		}
		/// <summary>
		/// On the DLL path, the default P/Invoke marshalling turns UseMutex into a 4-byte Win32
		/// BOOL.
		/// </summary>
		public static Int32 setPattern_all(Int32 i, byte iLeftSize, byte iRightSize, byte iUpperSize, byte iLowerSize, byte iFigureType, bool UseMutex)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.setPattern_all(i, iLeftSize, iRightSize, iUpperSize, iLowerSize, iFigureType, UseMutex);
			else
				return PatternTableDLL.setPattern_all(i, iLeftSize, iRightSize, iUpperSize, iLowerSize, iFigureType, UseMutex);
		}
		public static Int32 setPattern_Left(Int32 i, byte iLeftSize, bool UseMutex)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.setPattern_Left(i, iLeftSize, UseMutex);
			else
				return PatternTableDLL.setPattern_Left(i, iLeftSize, UseMutex);
		}
		public static Int32 setPattern_Right(Int32 i, byte iRightSize, bool UseMutex)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.setPattern_Right(i, iRightSize, UseMutex);
			else
				return PatternTableDLL.setPattern_Right(i, iRightSize, UseMutex);
		}
		public static Int32 setPattern_Upper(Int32 i, byte iUpperSize, bool UseMutex)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.setPattern_Upper(i, iUpperSize, UseMutex);
			else
				return PatternTableDLL.setPattern_Upper(i, iUpperSize, UseMutex);
		}
		public static Int32 setPattern_Lower(Int32 i, byte iLowerSize, bool UseMutex)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.setPattern_Lower(i, iLowerSize, UseMutex);
			else
				return PatternTableDLL.setPattern_Lower(i, iLowerSize, UseMutex);
		}
		public static Int32 setPattern_Figure(Int32 i, byte iFigure, bool UseMutex)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.setPattern_Figure(i, iFigure, UseMutex);
			else
				return PatternTableDLL.setPattern_Figure(i, iFigure, UseMutex);
		}
		public static Int32 getPattern_TableLength()
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.getPattern_TableLength();
			else
				return PatternTableDLL.getPattern_TableLength();
		}
		public static Int32 setPattern_InitTable()
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.setPattern_InitTable();
			else
				return PatternTableDLL.setPattern_InitTable();
		}
		public static byte getMatrixCartridgeUsed()
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.getMatrixCartridgeUsed();
			else
				return PatternTableDLL.getMatrixCartridgeUsed();
		}
		/// <summary>
		/// ioNumbOfPatterns is sent as a count and may be written back. On the DLL path oTableData
		/// is passed by value, not by ref. Because sPatternTrans is blittable, the array is pinned
		/// and native writes land directly in the caller's existing array, which cannot be swapped
		/// for a new one on that path.
		/// </summary>
		public static Int32 getPattern_allTable(Int32 iStartIdx, ref Int32 ioNumbOfPatterns, ref sPatternTrans[] oTableData)
		{
			if (Config.HMIClientMode)
				return PatternTableSerialize.getPattern_allTable(iStartIdx, ref ioNumbOfPatterns, ref oTableData);
			else
				return PatternTableDLL.getPattern_allTable(iStartIdx, ref ioNumbOfPatterns, oTableData);
		}
	}
	/// <summary>
	/// The pattern-table entry points resolve from the same NCTrtTool.dll as InitDLL, also with
	/// cdecl and SetLastError.
	/// </summary>
	class PatternTableDLL
	{
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 getPattern_all(Int32 i, ref byte oLeftSize, ref byte oRightSize, ref byte oUpperSize, ref byte oLowerSize, ref byte oFigureType);
		/// <summary>
		/// Both the Left and Right getters return a signed byte, while the matching setters take an
		/// unsigned byte.
		/// </summary>
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static sbyte getPattern_Left(Int32 i);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static sbyte getPattern_Right(Int32 i);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setPattern_all(Int32 i, byte iLeftSize, byte iRightSize, byte iUpperSize, byte iLowerSize, byte iFigureType, bool UseMutex);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setPattern_Left(Int32 i, byte iLeftSize, bool UseMutex);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setPattern_Right(Int32 i, byte iRightSize, bool UseMutex);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setPattern_Upper(Int32 i, byte iUpperSize, bool UseMutex);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setPattern_Lower(Int32 i, byte iLowerSize, bool UseMutex);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setPattern_Figure(Int32 i, byte iFigure, bool UseMutex);
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 getPattern_TableLength();
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 setPattern_InitTable();
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static byte getMatrixCartridgeUsed();
		/// <summary>
		/// LPArray passes a pointer to the first element with no length attached, so
		/// ioNumbOfPatterns is the only bound the native side receives.
		/// </summary>
		[DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public extern static Int32 getPattern_allTable(Int32 iStartIdx, ref Int32 ioNumbOfPatterns, [MarshalAs(UnmanagedType.LPArray)]PatternTable.sPatternTrans[] oTableData);
	}
}
