/*
 * Wraps start-up, shutdown and configuration requests as fixed-layout records. Every public method
 * creates its record struct and calls its Init, which writes the method ID, the parameter count
 * and each parameter's direction and byte length. The method then copies arguments into the data
 * fields, passes the record by reference to VELRETORInternal.Interface.TransferData, and reads
 * results back from the same fields. A false from TransferData returns a failure value chosen by
 * each method; otherwise value-returning methods give back the record's Return_Data. SetShutdown
 * alone has a second path: with a local connection it closes managed state and waits for the
 * real-time process to end.
 */
using INtime;
using AlnoTo;
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Common
{
	/// <summary>
	/// Each public method builds one fixed binary record, a method header followed by a header and
	/// a data field per parameter, and sends it through VELRETORInternal.Interface.TransferData, which fills the
	/// data fields in place.
	/// </summary>
	internal class SystemStartSerialize
	{
		/// <summary>
		/// Each Init copies one of these IDs into MethodID.MethodID, so changing a value changes
		/// which ID that record sends.
		/// </summary>
		private static uint M_HardwareReset = 10101u;

		private static uint M_GetConfigRtParam = 10102u;

		private static uint M_GetDirName = 10103u;

		private static uint M_SetShutdown = 10104u;

		private static uint M_GetRtLoaderStatus = 10105u;

		private static uint M_GetModuleLoadState = 10106u;

		private static uint M_GetRtConfig = 10108u;

		private static uint M_PingPongOn = 10110u;

		private static uint M_PingPongOff = 10111u;

		private static uint M_StartRt = 10112u;

		private static uint M_StopRt = 10113u;

		private static uint M_LoadConfig = 10114u;

		private static uint M_GetServerIsRun = 10115u;

		private static uint M_SetServerIsRun = 10116u;

		private static uint M_SetDirName = 10117u;

		private static uint M_SetSystemMacros = 10118u;

		private static uint M_SetDefaultProgPath = 10119u;

		private static uint M_GetDefaultProgPath = 10120u;

		private static uint M_GetConfigPath = 10121u;

		private static uint M_GetRtVersion = 10122u;

		/// <summary>
		/// The transfer result and the returned byte are both discarded, so the caller never learns
		/// whether the send succeeded.
		/// </summary>
		public static void HardwareReset()
		{
			s_10101 _s_ = default(s_10101);
			_s_.Init();
			VELRETORInternal.Interface.TransferData(ref _s_);
		}

		/// <summary>
		/// Returns the transferred int for index, or -1 when the transfer fails, so a transferred
		/// value of -1 looks the same as a failure.
		/// </summary>
		public static int GetConfigRtParam(int index)
		{
			s_10102 _s_ = default(s_10102);
			_s_.Init();
			_s_.index_Data = index;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return -1;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// The caller's current strings are sent in the fields and, after a successful transfer,
		/// both ref arguments are replaced with the transferred text. On failure both keep their
		/// old values and the method returns false. Each string travels in a fixed 260-character
		/// buffer, so a longer one is cut to fit.
		/// </summary>
		public static bool GetDirName(ref string oServerPath, ref string oClientPath)
		{
			s_10103 _s_ = default(s_10103);
			_s_.Init();
			_s_.oServerPath_Data = oServerPath;
			_s_.oClientPath_Data = oClientPath;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return false;
			}
			oServerPath = _s_.oServerPath_Data;
			oClientPath = _s_.oClientPath_Data;
			return _s_.Return_Data;
		}

		public static int SetShutdown(int iCode)
		{
			// With a local INtime connection, shutdown is handled on this side instead of through
			// record 10104, and iCode is not used on this path.
			if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
			{
				// Both thread flags are set before the 100 ms wait, so the four Close calls only
				// start once both flags are in place.
				AutoRefresh.RunRefreshThread = false;
				AlnoTo.PLC.PLCStates.ClosePLCWinThrd = true;
				System.Threading.Thread.Sleep(100);
				AlnoTo.Common.StateInternal.Close();
				AlnoTo.Channel.StateInternal.Close();
				AlnoTo.Measure.AxesInternal.Close();
				AlnoTo.Measure.SpindlesInternal.Close();
				// This is a bare header with zero parameters, so no parameter blocks follow the
				// method ID.
				InterfaceConfig.sBuffData iData = default(InterfaceConfig.sBuffData);
				iData.MethodID = InterfaceConfig.M_NCTrtCloseProcess;
				iData.NumOfParams = 0;
				if (!VELRETORInternal.Interface.TransferData(ref iData))
				{
					return -1;
				}
				// Checks every 50 ms and has no timeout. The call blocks until the handle's type
				// no longer reports NTX_TYPE_RT_PROCESS.
				while (ntxAPI.GetType(VELRETORInternal.Interface.INtimeProcessHandle) == ntxAPI.NTX_TYPE_RT_PROCESS)
				{
					System.Threading.Thread.Sleep(50);
				}
				// Returns the header's NumOfParams as it stands after the transfer. It was sent as
				// 0.
				return iData.NumOfParams;
			}
			// Any other connection type sends iCode in record 10104 and returns the transferred
			// int, or -1 if the transfer fails.
			s_10104 _s_ = default(s_10104);
			_s_.Init();
			_s_.ShutdownReqCode = iCode;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return -1;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// The five ref arguments are overwritten only after a successful transfer. On failure they
		/// keep the caller's values and -1 is returned.
		/// </summary>
		public static int GetRtLoader_Status(ref SystemStart.eRTModule ActTextNum, ref int ActStepMain, ref int ActStepSub, ref int MaxStepsMain, ref int MaxStepsSub)
		{
			s_10105 _s_ = default(s_10105);
			_s_.Init();
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return -1;
			}
			ActTextNum = _s_.ActTextNum;
			ActStepMain = _s_.ActStepMain;
			ActStepSub = _s_.ActStepSub;
			MaxStepsMain = _s_.MaxStepsMain;
			MaxStepsSub = _s_.MaxStepsSub;
			return _s_.Return_Data;
		}

		public static int GetModuleLoadState(SystemStart.eRTModule iModuleID)
		{
			s_10106 _s_ = default(s_10106);
			_s_.Init();
			_s_.ModuleID = iModuleID;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return -1;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// oConfig is replaced by the whole transferred struct only on success. On failure it is
		/// left as passed in and -1 is returned.
		/// </summary>
		public static int GetRtConfig(ref SystemStart.tRtConfig oConfig)
		{
			s_10108 _s_ = default(s_10108);
			_s_.Init();
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return -1;
			}
			oConfig = _s_.Config;
			return _s_.Return_Data;
		}

		/// <summary>
		/// Like HardwareReset, this ignores both the transfer result and Return_Data. PingPongOff,
		/// StartRt and StopRt do the same.
		/// </summary>
		public static void PingPongOn()
		{
			s_10110 _s_ = default(s_10110);
			_s_.Init();
			VELRETORInternal.Interface.TransferData(ref _s_);
		}

		public static void PingPongOff()
		{
			s_10111 _s_ = default(s_10111);
			_s_.Init();
			VELRETORInternal.Interface.TransferData(ref _s_);
		}

		public static void StartRt()
		{
			s_10112 _s_ = default(s_10112);
			_s_.Init();
			VELRETORInternal.Interface.TransferData(ref _s_);
		}

		public static void StopRt()
		{
			s_10113 _s_ = default(s_10113);
			_s_.Init();
			VELRETORInternal.Interface.TransferData(ref _s_);
		}

		/// <summary>
		/// Returns 0 when the transfer fails, even though Init presets Return_Data to -1. A failure
		/// and a transferred 0 therefore look the same.
		/// </summary>
		public static int LoadConfig()
		{
			s_10114 _s_ = default(s_10114);
			_s_.Init();
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// oData is sent in the record and replaced only after a successful transfer. The result is
		/// Return_Data, which Init presets to true; false comes back if the transfer fails.
		/// </summary>
		public static bool GetServerIsRun(ref bool oData)
		{
			s_10115 _s_ = default(s_10115);
			_s_.Init();
			_s_.oValue_Data = oData;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return false;
			}
			oData = _s_.oValue_Data;
			return _s_.Return_Data;
		}

		/// <summary>
		/// A failed transfer returns true, which is also the value Init presets in Return_Data.
		/// </summary>
		public static bool SetServerIsRun(bool iNewVal)
		{
			s_10116 _s_ = default(s_10116);
			_s_.Init();
			_s_.iNewVal_Data = iNewVal;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return true;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Both paths go out in fixed 260-character buffers. False means either that the transfer
		/// failed or that the transferred result was false.
		/// </summary>
		public static bool SetDirName(string iServerPath, string iClientPath)
		{
			s_10117 _s_ = default(s_10117);
			_s_.Init();
			_s_.iServerPath_Data = iServerPath;
			_s_.iClientPath_Data = iClientPath;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return false;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Returns the transferred byte, or 0 when the transfer fails. path is copied into the
		/// record's fixed buffer.
		/// </summary>
		public static byte SetSystemMacros(int ch, [MarshalAs(UnmanagedType.LPWStr)] string path)
		{
			s_10118 _s_ = default(s_10118);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.path_Data = path;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Same exchange as SetSystemMacros without the channel field. Failure returns 0.
		/// </summary>
		public static byte SetDefaultProgPath(string path)
		{
			s_10119 _s_ = default(s_10119);
			_s_.Init();
			_s_.path_Data = path;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// oPath is sent in the record and replaced only after a successful transfer. Failure
		/// returns 0 and leaves oPath as it was.
		/// </summary>
		public static int GetDefaultProgPath(ref string oPath)
		{
			s_10120 _s_ = default(s_10120);
			_s_.Init();
			_s_.MethodID.MethodID = M_GetDefaultProgPath;
			_s_.path_Data = oPath;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			oPath = _s_.path_Data;
			return _s_.Return_Data;
		}

		/// <summary>
		/// Same exchange as GetDefaultProgPath, using the M_GetConfigPath ID.
		/// </summary>
		public static int GetConfigPath(ref string oPath)
		{
			s_10121 _s_ = default(s_10121);
			_s_.Init();
			_s_.MethodID.MethodID = M_GetConfigPath;
			_s_.path_Data = oPath;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			oPath = _s_.path_Data;
			return _s_.Return_Data;
		}

		public static int GetRtVersion(out Version oVersion, out DateTime oBuildDate)
		{
			s_10122 _s_ = default(s_10122);
			_s_.Init();
			// Allocates the four-element array that the ByValArray field with SizeConst 4
			// describes, so the reads of indexes 0 to 3 below have four slots.
			_s_.Version = new int[4];
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				oVersion = new Version(0, 0, 0, 0);
				oBuildDate = default(DateTime);
				return -1;
			}
			// The four-int Version constructor throws ArgumentOutOfRangeException if any part is
			// negative.
			oVersion = new Version(_s_.Version[0], _s_.Version[1], _s_.Version[2], _s_.Version[3]);
			// BuildDate is read as a Windows file time, counted in 100-ns ticks in UTC. A value of
			// 0 maps to the file-time epoch, and a negative value throws.
			oBuildDate = DateTime.FromFileTimeUtc(_s_.BuildDate);
			return _s_.Return_Data;
		}

		/// <summary>
		/// Sequential layout makes field order the byte order on the wire: the header first, then a
		/// head and data block per parameter, with the return slot last. Reordering fields changes
		/// the bytes sent. In this record only a one-byte return slot follows the header.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10101
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_HardwareReset;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		/// <summary>
		/// index travels inbound as a 4-byte int, and the return slot is a 4-byte int preset to 0.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10102
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData index_Head;

			public int index_Data;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetConfigRtParam;
				MethodID.NumOfParams = 2;
				index_Head.Dir = InterfaceConfig.eDataDir.d_in;
				index_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;
				Return_Data = 0;
			}
		}

		/// <summary>
		/// With CharSet.Unicode, each ByValTStr field is 260 UTF-16 characters stored inline, which
		/// is 520 bytes. Both path fields are marked d_out, and the return value is a bool
		/// marshaled as one byte through U1.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10103
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData oServerPath_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string oServerPath_Data;

			public InterfaceConfig.sParData oClientPath_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string oClientPath_Data;

			public InterfaceConfig.sParData Return_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetDirName;
				MethodID.NumOfParams = 3;
				oServerPath_Head.Dir = InterfaceConfig.eDataDir.d_out;
				oClientPath_Head.Dir = InterfaceConfig.eDataDir.d_out;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		}

		/// <summary>
		/// ShutdownReqCode is the only inbound field. Return_Data starts at -1, so an untouched
		/// slot reads the same as the failure value SetShutdown uses.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10104
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ShutdownReqCode_Head;

			public int ShutdownReqCode;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetShutdown;
				MethodID.NumOfParams = 1;
				ShutdownReqCode_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ShutdownReqCode_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 4;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// The five 4-byte out fields follow the same order as GetRtLoader_Status's ref parameters,
		/// and that method copies them back one by one.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10105
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ActTextNum_Head;

			public SystemStart.eRTModule ActTextNum;

			public InterfaceConfig.sParData ActStepMain_Head;

			public int ActStepMain;

			public InterfaceConfig.sParData ActStepSub_Head;

			public int ActStepSub;

			public InterfaceConfig.sParData MaxStepsMain_Head;

			public int MaxStepsMain;

			public InterfaceConfig.sParData MaxStepsSub_Head;

			public int MaxStepsSub;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetRtLoaderStatus;
				MethodID.NumOfParams = 5;
				ActTextNum_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ActTextNum_Head.Length = 4;
				ActStepMain_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ActStepMain_Head.Length = 4;
				ActStepSub_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ActStepSub_Head.Length = 4;
				MaxStepsMain_Head.Dir = InterfaceConfig.eDataDir.d_out;
				MaxStepsMain_Head.Length = 4;
				MaxStepsSub_Head.Dir = InterfaceConfig.eDataDir.d_out;
				MaxStepsSub_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 4;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// ModuleID is the only field sent. Return_Data is preset to -1.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10106
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ModuleID_Head;

			public SystemStart.eRTModule ModuleID;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetModuleLoadState;
				MethodID.NumOfParams = 5;
				ModuleID_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ModuleID_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 4;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// Config is embedded inline as a whole tRtConfig struct, and its head announces 300 bytes.
		/// GetRtConfig copies the entire struct out after a successful transfer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10108
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Config_Head;

			public SystemStart.tRtConfig Config;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetRtConfig;
				MethodID.NumOfParams = 5;
				Config_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Config_Head.Length = 300;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 4;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// Same shape as s_10101: a header and a one-byte return slot.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10110
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_PingPongOn;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		/// <summary>
		/// Identical to s_10110 apart from the method ID.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10111
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_PingPongOff;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		/// <summary>
		/// The return slot is 4 bytes and preset to -1. s_10113 below has the same layout apart
		/// from its ID.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10112
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_StartRt;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 4;
				Return_Data = -1;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10113
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_StopRt;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 4;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// There is no head for the return value, so Return_Data sits directly after MethodID.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10114
		{
			public InterfaceConfig.sBuffData MethodID;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_LoadConfig;
				MethodID.NumOfParams = 1;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// Both bools are marshaled as single bytes through U1. Return_Data is preset to true,
		/// while oValue_Data starts false and is overwritten by GetServerIsRun before sending.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10115
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData oValue_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool oValue_Data;

			public InterfaceConfig.sParData Return_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetServerIsRun;
				MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				oValue_Data = false;
				Return_Data = true;
			}
		}

		/// <summary>
		/// iNewVal_Data carries the new flag as one byte. Return_Data is preset to true.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10116
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData iNewVal_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool iNewVal_Data;

			public InterfaceConfig.sParData Return_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetServerIsRun;
				MethodID.NumOfParams = 2;
				iNewVal_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = true;
			}
		}

		/// <summary>
		/// Inbound counterpart of s_10103: the same two 520-byte string buffers, marked d_in,
		/// followed by a one-byte bool return.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10117
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData iServerPath_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string iServerPath_Data;

			public InterfaceConfig.sParData iClientPath_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string iClientPath_Data;

			public InterfaceConfig.sParData Return_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetDirName;
				MethodID.NumOfParams = 2;
				iServerPath_Head.Dir = InterfaceConfig.eDataDir.d_in;
				iClientPath_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		}

		/// <summary>
		/// The channel number travels as a 4-byte int, followed by the path in a 260-character
		/// Unicode buffer and then a one-byte return slot.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10118
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData path_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string path_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetSystemMacros;
				MethodID.NumOfParams = 3;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				path_Head.Dir = InterfaceConfig.eDataDir.d_in;
				path_Head.Length = 1024;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		/// <summary>
		/// Holds only the path buffer and a one-byte return slot.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10119
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData path_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string path_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetDefaultProgPath;
				MethodID.NumOfParams = 2;
				path_Head.Dir = InterfaceConfig.eDataDir.d_in;
				path_Head.Length = 1024;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		/// <summary>
		/// s_10120 and s_10121 share this layout: a path buffer sent out and read back, then an int
		/// return slot preset to 0.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10120
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData path_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string path_Data;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetDefaultProgPath;
				MethodID.NumOfParams = 2;
				path_Head.Dir = InterfaceConfig.eDataDir.d_in;
				path_Head.Length = 512;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10121
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData path_Head;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string path_Data;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetConfigPath;
				MethodID.NumOfParams = 2;
				path_Head.Dir = InterfaceConfig.eDataDir.d_in;
				path_Head.Length = 512;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		/// <summary>
		/// Version is a fixed block of four ints, which is 16 bytes, as Version_Head states. It is
		/// followed by an 8-byte file-time BuildDate and an int return slot.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_10122
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Version_Head;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public int[] Version;

			public InterfaceConfig.sParData BuildDate_Head;

			public long BuildDate;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetRtVersion;
				MethodID.NumOfParams = 2;
				Version_Head.Dir = InterfaceConfig.eDataDir.d_out;
				Version_Head.Length = 16;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}
	}
}
