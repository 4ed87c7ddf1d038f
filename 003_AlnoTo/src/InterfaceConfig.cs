/*
 * Gathers what the inter-process interface shares: the calling convention, buffer and timing
 * values, names of events, mutexes and shared memory in three naming sets, method IDs, and the
 * headers that frame a call in a buffer. sProcessRegLocal shows how those headers stack: a
 * sBuffData method header, then an sParData header and value for the parameter, and again for the
 * return value.
 */
using System.Runtime.InteropServices;

namespace AlnoTo
{
	internal class InterfaceConfig
	{
		/// <summary>
		/// Cdecl has the caller clean the stack, so any native entry point or callback declared
		/// with this constant must use the same convention on the native side.
		/// </summary>
		public const CallingConvention ActCallConv = CallingConvention.Cdecl;

		public const int NUMBOF_CALLBACKS = 128;

		public const int CALLBACK_BUFLEN = 1500;

		public const int DEFAULT_BUFLEN = 65507;

		public const int DEFAULT_HEADSIZE = 8;

		public const int STATUS_MEMLEN = 32768;

		public const int CALLBACK_TIMEOUT = 2000;

		public const int STATUS_REFRESH_INTERVAL = 50;

		public const string QuerySendNameINtime = "QueHMI";

		public const string QueryRecvNameINtime = "QueRT";

		public const string QueryMemNameINtime = "QueData";

		public const string QueryMutexNameINtime = "QueSmphr";

		public const string StatusSendNameINtime = "StatusHMI";

		public const string StatusRecvNameINtime = "StatusRT";

		public const string StatusMemNameINtime = "StatusDat";

		public const string StatusMutexNameINtime = "StatusSmphr";

		public const string GraphSendNameINtime = "GraphHMI";

		public const string GraphRecvNameINtime = "GraphRT";

		public const string GraphMemNameINtime = "GraphDat";

		public const string GraphMutexNameINtime = "GraphSmphr";

		public const string ServiceSendNameINtime = "SrvcHMI";

		public const string ServiceRecvNameINtime = "SrvcRT";

		public const string ServiceMemNameINtime = "SrvcDat";

		public const string ServiceMutexNameINtime = "SrvcSmphr";

		public const string CollisionSendNameINtime = "CollHMI";

		public const string CollisionRecvNameINtime = "CollRT";

		public const string CollisionMemNameINtime = "CollDat";

		public const string CollisionMutexNameINtime = "CollSmphr";

		/// <summary>
		/// Local\\ places each named kernel object in the current session's namespace, so a process
		/// in another session that opens the same name gets a different object.
		/// </summary>
		public const string QuerySEvName = "Local\\VELRETOR_Qurey_SEvent";

		public const string QueryREvName = "Local\\VELRETOR_Query_REvent";

		public const string QueryMutexName = "Local\\VELRETOR_Query_Mutex";

		public const string QueryMemName = "Local\\VELRETOR_Query_Mem";

		public const string StatusSEvName = "Local\\VELRETOR_Status_SEvent";

		public const string StatusREvName = "Local\\VELRETOR_Status_REvent";

		public const string StatusMutexName = "Local\\VELRETOR_Status_Mutex";

		public const string StatusMemName = "Local\\VELRETOR_Status_Mem";

		public const string GraphMemName = "Local\\VELRETOR_Graph_Mem";

		public const string GraphSEvName = "Local\\VELRETOR_Graph_SEvent";

		public const string GraphREvName = "Local\\VELRETOR_Graph_REvent";

		public const string GraphMutexName = "Local\\VELRETOR_Graph_Mutex";

		public const string ServiceMemName = "Local\\VELRETOR_Service_Mem";

		public const string ServiceSEvName = "Local\\VELRETOR_Service_SEvent";

		public const string ServiceREvName = "Local\\VELRETOR_Service_REvent";

		public const string ServiceMutexName = "Local\\VELRETOR_Service_Mutex";

		public const string CollMemName = "Local\\VELRETOR_Coll_Mem";

		public const string CollSEvName = "Local\\VELRETOR_Coll_SEvent";

		public const string CollREvName = "Local\\VELRETOR_Coll_REvent";

		public const string CollMutexName = "Local\\VELRETOR_Coll_Mutex";

		public const string CallbackSEvName = "Local\\VELRETOR_CallbackS_";

		public const string CallbackREvName = "Local\\VELRETOR_CallbackR_";

		public const string CallbackMemName = "Local\\VELRETOR_Callback_Mem";

		/// <summary>
		/// In the Unix set the events are file paths under /tmp, while memory and mutex names are a
		/// single leading slash and a name with no directory.
		/// </summary>
		public const string QuerySEvNameUnix = "/tmp/VELRETOR_Query_SEvent";

		public const string QueryREvNameUnix = "/tmp/VELRETOR_Query_REvent";

		public const string QueryMemNameUnix = "/VELRETOR_Query_Mem";

		public const string QueryMutexNameUnix = "/VELRETOR_Query_Mutex";

		public const string StatusSEvNameUnix = "/tmp/VELRETOR_Status_SEvent";

		public const string StatusREvNameUnix = "/tmp/VELRETOR_Status_REvent";

		public const string StatusMemNameUnix = "/VELRETOR_Status_Mem";

		public const string StatusMutexNameUnix = "/VELRETOR_Status_Mutex";

		public const string GraphSEvNameUnix = "/tmp/VELRETOR_Graph_SEvent";

		public const string GraphREvNameUnix = "/tmp/VELRETOR_Graph_REvent";

		public const string GraphMemNameUnix = "/VELRETOR_Graph_Mem";

		public const string GraphMutexNameUnix = "/VELRETOR_Graph_Mutex";

		public const string ServiceSEvNameUnix = "/tmp/VELRETOR_Service_SEvent";

		public const string ServiceREvNameUnix = "/tmp/VELRETOR_Service_REvent";

		public const string ServiceMemNameUnix = "/VELRETOR_Service_Mem";

		public const string ServiceMutexNameUnix = "/VELRETOR_Service_Mutex";

		public const string CallbackMemNameUnix = "/VELRETOR_Callback_Mem";

		/// <summary>
		/// Method IDs are not contiguous (4 to 7, then 49 to 51), so each must equal its
		/// counterpart rather than follow from its position.
		/// </summary>
		public const int M_GetRemoteIPAddr = 4;

		public const int M_GetPathRootOnCE = 5;

		public const int M_GetRemotePathCE = 6;

		public const int M_GetRemoteServerName = 7;

		public const int M_GetPathProgOnCE = 50;

		public const int M_GetRemoteProgPathCE = 51;

		public const int M_NCTrtCloseProcess = 49;

		/// <summary>
		/// Local method IDs of the callback registration (RegProcToServer/UnregProcToServer). No
		/// file gives their numbers; these are distinct from the M_ IDs above, not the server's.
		/// </summary>
		public enum eIPC_MethodID_local : uint
		{
			IPC_AP_REG_CALLBACK = 1,

			IPC_AP_UNREG_CALLBACK = 2
		}
		
		/// <summary>
		/// Header placed before every parameter or return value in a call buffer, as in
		/// sProcessRegLocal and in CallbackInternal.SelectAndCall, which reads the payload right
		/// after it.
		/// </summary>
		public struct sParData
		{
			public int Length;

			public eDataDir Dir;

			/// <summary>
			/// A constant 5, the 4-byte Length plus the 1-byte Dir without padding; it does not
			/// change if the fields are edited.
			/// </summary>
			public int Sizeof
			{
				get
				{
					return 5;
				}
			}
		}

		/// <summary>
		/// Byte-backed so Dir occupies one byte; values run from 0 to 4 in declaration order.
		/// </summary>
		public enum eDataDir : byte
		{
			d_ret,

			d_in,

			d_out,

			d_void,

			d_inout
		}

		public struct sBuffData
		{
			public uint MethodID;

			public byte NumOfParams;
		}

		public struct sIDHead
		{
			/// <summary>
			/// MethodLen and MethodOutLen are 16-bit, so each holds at most 65535;
			/// sInternalHead.DataLen has the same limit.
			/// </summary>
			public ushort MethodLen;

			public ushort MethodOutLen;

			public int ResponseTimeout;

			public ushort ReqID0;

			public byte ReqID1;

			public sbyte HMI_ID;

			public int HMISubID;
		}

		public struct sInternalHead
		{
			public int Connected;

			public ushort DataLen;

			public ushort ErrorCode;
		}

		/// <summary>
		/// With the Unicode CharSet, oData is stored inline as 16 UTF-16 characters including the
		/// terminating null, so at most 15 fit, exactly the length of 255.255.255.255.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct sLocalGetIPv4Addr
		{
			public sBuffData MethodID;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
			public string oData;

			public sParData Return_Head;

			/// <summary>
			/// A bool field marshals by default as a 4-byte Win32 BOOL, not as a single byte.
			/// </summary>
			public bool Return_Data;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct sLocalGetPath
		{
			public sBuffData MethodID;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
			public string oData;

			public sParData Return_Head;

			public bool Return_Data;
		}

		public struct sProcessRegLocal
		{
			public sBuffData MethodID;

			public sParData ProcId_Head;

			public int ProcId_Data;

			public sParData Return_Head;

			/// <summary>
			/// The return value here is one byte, while sLocalGetIPv4Addr and sLocalGetPath use a
			/// bool that marshals as four.
			/// </summary>
			public byte Return_Data;
		}
	}
}
