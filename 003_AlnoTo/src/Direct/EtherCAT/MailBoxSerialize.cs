/*
 * Wraps each mailbox, CoE and SoE operation as a fixed-layout call record: a method ID header,
 * then alternating parameter descriptors (direction and byte length) and values, ending with a
 * return slot. Each public method builds a fresh private struct and runs its Init to stamp the
 * method ID, parameter count and descriptors. It then writes the inputs and hands the record to
 * VELRETORInternal.Interface.TransferData. When the transfer succeeds, it copies the returned
 * fields back to the caller. On a failed transfer every method returns a fixed fallback and leaves
 * its ref arguments untouched, and no state survives between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// Holds no instance state: every member is static or a nested struct, and the M_ constants
    /// supply the method IDs that the nested Init methods write into each record.
    /// </summary>
    class MailBoxSerialize
    {
              #region Internal attributes
        /// <summary>
        /// Sequential layout keeps declaration order, so each sParData descriptor sits directly
        /// before the value it describes; moving a field changes the layout passed to TransferData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50601 // VELRETOR_DispNewRequest
        {
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData SlId_Head;
			public int SlId;
			public InterfaceConfig.sParData Type_Head;
			public MailBox.MailTypes Type;
			public InterfaceConfig.sParData Req_Head;
			public MailBox.MailRequest Req;
			public InterfaceConfig.sParData Head_Head;
			public MailBox.MBDataHeader Head;
			public InterfaceConfig.sParData DataSize_Head;
			public UInt32 DataSize;

			public InterfaceConfig.sParData Return_Head;
			public MailBox.MBDataRes Return_Data;

			/// <summary>
			/// Five parameters plus the return slot give NumOfParams 6. Head is the only d_out
			/// parameter, and its length comes from Marshal.SizeOf, so it follows any change to
			/// MBDataHeader's layout.
			/// </summary>
			public void Init()
            {
				MethodID.MethodID = M_DispNewRequest;
				MethodID.NumOfParams = 6;
				SlId_Head.Dir = InterfaceConfig.eDataDir.d_in;
				SlId_Head.Length = 4; // Size of Int32
				Type_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Type_Head.Length = 1; // Size of byte
				Req_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Req_Head.Length = 1; // Size of byte
				Head_Head.Dir = InterfaceConfig.eDataDir.d_out;
				Head_Head.Length = Marshal.SizeOf(typeof(MailBox.MBDataHeader));
				DataSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
				DataSize_Head.Length = 4; // Size of UInt32
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				// Preset to the same value DispNewRequest returns when the transfer fails.
				Return_Data = MailBox.MBDataRes.MBDataRes_NotRdy;
			}
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50602 // VELRETOR_DispReadHeader
        {
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData SlId_Head;
			public int SlId;
			public InterfaceConfig.sParData Head_Head;
			public MailBox.MBDataHeader Head;
			public InterfaceConfig.sParData DataSize_Head;
			public UInt32 DataSize;

			public InterfaceConfig.sParData Return_Head;
			public MailBox.MBDataState Return_Data;

			/// <summary>
			/// Three parameters plus the return slot give NumOfParams 4; only SlId is an input,
			/// while Head and DataSize are both marked d_out.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_DispReadHeader;
				MethodID.NumOfParams = 4;
				SlId_Head.Dir = InterfaceConfig.eDataDir.d_in;
				SlId_Head.Length = 4; // Size of Int32
				Head_Head.Dir = InterfaceConfig.eDataDir.d_out;
				Head_Head.Length = Marshal.SizeOf(typeof(MailBox.MBDataHeader));
				DataSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
				DataSize_Head.Length = 4; // Size of UInt32
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				// Preset to ConErr, the same value DispReadHeader returns on a failed transfer.
				Return_Data = MailBox.MBDataState.MBDataSt_ConErr;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50603 // VELRETOR_DispWriteData
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData SlId_Head;
			public int SlId;
			public InterfaceConfig.sParData Data_Head;

			/// <summary>
			/// This fixed size has to match Data_Head.Length in Init, because DispWriteData
			/// allocates Data at that length.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5120)] // Definiert as constant MAX_MBDATASIZE = 0x1400
			public byte[] Data;
			
			public InterfaceConfig.sParData DataWrSize_Head;
			public ushort DataWrSize;

			public InterfaceConfig.sParData Return_Head;
			public MailBox.MBDataRes Return_Data;

			/// <summary>
			/// Three parameters plus the return slot give NumOfParams 4; all three parameters are
			/// inputs.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_DispWriteData;
				MethodID.NumOfParams = 4;
				SlId_Head.Dir = InterfaceConfig.eDataDir.d_in;
				SlId_Head.Length = 4; // Size of Int32
				Data_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// Repeats the SizeConst on Data; the two numbers change together or the allocated
				// array no longer fills the field.
				Data_Head.Length = 5120;
				DataWrSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
				DataWrSize_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				Return_Data = MailBox.MBDataRes.MBDataRes_NotRdy;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50604 // VELRETOR_DispReadData
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData SlId_Head;
			public int SlId;
			public InterfaceConfig.sParData Data_Head;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5120)] // Definiert as constant MAX_MBDATASIZE = 0x1400
			public byte[] Data;

			public InterfaceConfig.sParData SizeMax_Head;
			public uint SizeMax;
			public InterfaceConfig.sParData DataWrSize_Head;
			public uint DataWrSize;

			public InterfaceConfig.sParData Return_Head;
			public MailBox.MBDataRes Return_Data;

			/// <summary>
			/// Four parameters plus the return slot give NumOfParams 5. SlId and SizeMax go in,
			/// while Data and DataWrSize come back.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_DispReadData;
				MethodID.NumOfParams = 5;
				SlId_Head.Dir = InterfaceConfig.eDataDir.d_in;
				SlId_Head.Length = 4; // Size of Int32
				Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
				// Repeats the 5120 SizeConst; DispReadData sizes its receive buffer from this
				// value and compares it with the caller's array length.
				Data_Head.Length = 5120;
				SizeMax_Head.Dir = InterfaceConfig.eDataDir.d_in;
				SizeMax_Head.Length = 4; // Size of UInt32
				DataWrSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
				DataWrSize_Head.Length = 4; // Size of UInt32
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				Return_Data = MailBox.MBDataRes.MBDataRes_NotRdy;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50605 // VELRETOR_DispGetMBState
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData SlId_Head;
			public int SlId;
			public InterfaceConfig.sParData WorkRate_Head;
			public byte WorkRate;
			public InterfaceConfig.sParData DataRdSize_Head;
			public uint DataRdSize;
			public InterfaceConfig.sParData DataWrSize_Head;
			public uint DataWrSize;
			public InterfaceConfig.sParData ErrorCode_Head;
			public uint ErrorCode;

			public InterfaceConfig.sParData Return_Head;
			public MailBox.MBDataState Return_Data;

			/// <summary>
			/// Only SlId is sent; WorkRate, both byte counts and ErrorCode are all d_out. Five
			/// parameters plus the return slot give 6.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_DispGetMBState;
				MethodID.NumOfParams = 6;
				SlId_Head.Dir = InterfaceConfig.eDataDir.d_in;
				SlId_Head.Length = 4; // Size of Int32
				WorkRate_Head.Dir = InterfaceConfig.eDataDir.d_out;
				WorkRate_Head.Length = 1; // Size of byte
				DataRdSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
				DataRdSize_Head.Length = 4; // Size of UInt32
				DataWrSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
				DataWrSize_Head.Length = 4; // Size of UInt32
				ErrorCode_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ErrorCode_Head.Length = 4; // Size of UInt32
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				Return_Data = MailBox.MBDataState.MBDataSt_ConErr;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50612 // VELRETOR_GetSlMBError
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData iSlaveIdx_Head;
			public int iSlaveIdx;
			public InterfaceConfig.sParData oError_Head;
			public MailBox.MBErrorSt oError;
			public InterfaceConfig.sParData iErrorIdx_Head;
			public UInt32 iErrorIdx;
			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			/// <summary>
			/// NumOfParams is 3 here, counting iSlaveIdx, oError and iErrorIdx.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_GetSlMBError;
				MethodID.NumOfParams = 3;
				iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				iSlaveIdx_Head.Length = 4; // Size of Int32
				oError_Head.Dir = InterfaceConfig.eDataDir.d_out;
				// Taken from Marshal.SizeOf so the descriptor tracks the unmanaged size of
				// MBErrorSt.
				oError_Head.Length = Marshal.SizeOf(typeof(MailBox.MBErrorSt));
				iErrorIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				iErrorIdx_Head.Length = 4; // Size of UInt32

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				// Starts at 0; GetSlMBError returns whatever the transfer leaves in this byte.
				Return_Data = 0;
			}
		}


		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50606 // VELRETOR_ECatMailRq
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData data_Head;
			/// <summary>
			/// Fixed at 1500 bytes; ECatMailRq stores the caller's array here as is, without
			/// copying it into a buffer of this size.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1500)]
			public byte[] data_Data;
			public InterfaceConfig.sParData slidx_Head;
			public int slidx_Data;
			public InterfaceConfig.sParData len_Head;
			public int len_Data;
			public InterfaceConfig.sParData mailType_Head;
			public byte mailType_Data;

			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_ECatMailRq;
				// Counts the four inputs: data, slidx, len and mailType.
				MethodID.NumOfParams = 4;
				data_Head.Dir = InterfaceConfig.eDataDir.d_in;
				data_Head.Length = 1500; // Size of byte*1500
				slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				slidx_Head.Length = 4; // Size of Int32
				len_Head.Dir = InterfaceConfig.eDataDir.d_in;
				len_Head.Length = 4; // Size of int
				mailType_Head.Dir = InterfaceConfig.eDataDir.d_in;
				mailType_Head.Length = 2;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50607 // VELRETOR_ECatMailRead
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData data_Head;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1500)]
			public byte[] data_Data;
			public InterfaceConfig.sParData state_Head;
			public int state_Data;
			public InterfaceConfig.sParData len_Head;
			public int len_Data;
			public InterfaceConfig.sParData slidx_Head;
			public int slidx_Data;

			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			/// <summary>
			/// Four parameter pairs plus the return slot give NumOfParams 5.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_ECatMailRead;
				MethodID.NumOfParams = 5;
				data_Head.Dir = InterfaceConfig.eDataDir.d_in;
				data_Head.Length = 1500; // Size of byte*1500
				state_Head.Dir = InterfaceConfig.eDataDir.d_in;
				state_Head.Length = 4; // Size of Int32
				len_Head.Dir = InterfaceConfig.eDataDir.d_in;
				len_Head.Length = 4; // Size of int
				slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				slidx_Head.Length = 4; // Size of Int32

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of byte
				Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50608 // VELRETOR_ECatRstMail
		{
			/// <summary>
			/// Carries no parameters, only the method ID and a return slot.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_ECatRstMail;
				MethodID.NumOfParams = 1;

				// Marked d_void rather than d_ret; ECatRstMail ignores the transfer result in any
				// case.
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
				Return_Head.Length = 1; // Size of byte
				Return_Data = 0;
			}
		}


		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50609 // VELRETOR_ECatSoERdRq
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData slidx_Head;
			public int slidx_Data;
			public InterfaceConfig.sParData attr_Head;
			public byte attr_Data;
			public InterfaceConfig.sParData idn_Head;
			public UInt16 idn_Data;

			public InterfaceConfig.sParData Return_Head;
			/// <summary>
			/// Marshalled as one byte so the bool matches its one-byte descriptor Length.
			/// </summary>
			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_ECatSoERdRq;
				// Three inputs plus the return slot give NumOfParams 4.
				MethodID.NumOfParams = 4;
				slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				slidx_Head.Length = 4; // Size of Int32
				attr_Head.Dir = InterfaceConfig.eDataDir.d_in;
				attr_Head.Length = 1; // Size of byte
				idn_Head.Dir = InterfaceConfig.eDataDir.d_in;
				idn_Head.Length = 2; // Size of UInt16

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of bool
				Return_Data = false;
			}
		}


		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50610 // VELRETOR_ECatSoEWrRq
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData slidx_Head;
			public int slidx_Data;
			public InterfaceConfig.sParData cmnd_Head;
			[MarshalAs(UnmanagedType.U1)]
			public bool cmnd_Data;
			public InterfaceConfig.sParData attr_Head;
			public byte attr_Data;
			public InterfaceConfig.sParData idn_Head;
			public UInt16 idn_Data;
			public InterfaceConfig.sParData dLen_Head;
			public Int16 dLen_Data;
			public InterfaceConfig.sParData data_Head;
			/// <summary>
			/// Fixed at 32000 bytes; dLen carries the length separately, and ECatSoEWrRq assigns
			/// the caller's array here directly.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32000)]
			public byte[] data_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_ECatSoEWrRq;
				// Six inputs plus the return slot give NumOfParams 7.
				MethodID.NumOfParams = 7;
				slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				slidx_Head.Length = 4; // Size of Int32
				cmnd_Head.Dir = InterfaceConfig.eDataDir.d_in;
				cmnd_Head.Length = 1; // Size of bool
				attr_Head.Dir = InterfaceConfig.eDataDir.d_in;
				attr_Head.Length = 1; // Size of byte
				idn_Head.Dir = InterfaceConfig.eDataDir.d_in;
				idn_Head.Length = 2; // Size of UInt16
				dLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
				dLen_Head.Length = 2; // Size of Int16
				data_Head.Dir = InterfaceConfig.eDataDir.d_in;
				data_Head.Length = 32000; // Size of byte*32000

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of bool
				Return_Data = false;
			}
		}


		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_50611 // VELRETOR_ECatSoEGetMail
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData slidx_Head;
			public int slidx_Data;
			public InterfaceConfig.sParData state_Head;
			public int state_Data;
			public InterfaceConfig.sParData attr_Head;
			public byte attr_Data;
			public InterfaceConfig.sParData IDN_Head;
			public UInt16 IDN_Data;
			public InterfaceConfig.sParData dLen_Head;
			public Int16 dLen_Data;
			public InterfaceConfig.sParData err_Head;
			[MarshalAs(UnmanagedType.U1)]
			public bool err_Data;
			public InterfaceConfig.sParData data_Head;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32000)]
			public byte[] data_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_ECatSoEGetMail;
				// Seven parameters plus the return slot give NumOfParams 8; ECatSoEGetMail sends
				// all seven in and reads each one back.
				MethodID.NumOfParams = 8;

				slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				slidx_Head.Length = 4; // Size of Int32

				state_Head.Dir = InterfaceConfig.eDataDir.d_in;
				state_Head.Length = 4; // Size of Int32

				attr_Head.Dir = InterfaceConfig.eDataDir.d_in;
				attr_Head.Length = 1; // Size of byte

				IDN_Head.Dir = InterfaceConfig.eDataDir.d_in;
				IDN_Head.Length = 2; // Size of UInt16

				dLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
				dLen_Head.Length = 2; // Size of Int16

				err_Head.Dir = InterfaceConfig.eDataDir.d_in;
				err_Head.Length = 1; // Size of bool

				data_Head.Dir = InterfaceConfig.eDataDir.d_in;
				data_Head.Length = 32000; // Size of byte*32000

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1; // Size of bool
				Return_Data = false;
			}
		}


		#endregion

		/// <summary>
		/// Method IDs written into MethodID by the nested Init methods; each struct is named after
		/// the ID it sends, and the GetSlMBError ID, 50612, sits out of numeric order.
		/// </summary>
		private static UInt32 M_DispNewRequest	= 50601;
		private static UInt32 M_DispReadHeader	= 50602;
		private static UInt32 M_DispWriteData	= 50603;
		private static UInt32 M_DispReadData	= 50604;
		private static UInt32 M_DispGetMBState	= 50605;
		private static UInt32 M_GetSlMBError	= 50612;
		private static UInt32 M_ECatMailRq		= 50606;
		private static UInt32 M_ECatMailRead	= 50607;
		private static UInt32 M_ECatRstMail		= 50608;
		private static UInt32 M_ECatSoERdRq		= 50609;
		private static UInt32 M_ECatSoEWrRq		= 50610;
		private static UInt32 M_ECatSoEGetMail	= 50611;
		#region EtherCAT methods to access the CoE
		/// <summary>
		/// Creates a new CoE read request
		/// </summary>
		/// <param name="iSlId">Slave-Id</param>
		/// <param name="iType"><see cref="AlnoTo.MailBox.MailTypes"/></param>
		/// <param name="iReq"><see cref="AlnoTo.MailBox.MailRequest"/></param>
		/// <param name="ioHead"><see cref="AlnoTo.MailBox.MBDataHeader"/></param>
		/// <param name="iDataSize">Data Size</param>
		/// <returns><see cref="AlnoTo.MailBox.MBDataRes"/></returns>
        public static MailBox.MBDataRes DispNewRequest(Int32 iSlId, MailBox.MailTypes iType, MailBox.MailRequest iReq, 
			ref MailBox.MBDataHeader ioHead, UInt32 iDataSize)
        {
			// A fresh record per call. Init has to run before TransferData, or MethodID,
			// NumOfParams and every descriptor stay zero.
			s_50601 BufDef = new s_50601();
			BufDef.Init();
			BufDef.SlId = iSlId;
			BufDef.Type = iType;
			BufDef.Req = iReq;
			// The caller's header is sent in as well, but only the returned Head is written back
			// to ioHead.
			BufDef.Head = ioHead;
			BufDef.DataSize = iDataSize;

			// Uses the TransferData overload that takes the record both by value and by ref. On
			// failure ioHead is left unchanged and NotRdy is returned.
			if(!VELRETORInternal.Interface.TransferData(BufDef,ref BufDef))
				return MailBox.MBDataRes.MBDataRes_NotRdy;

			ioHead = BufDef.Head;
			return BufDef.Return_Data;
        }
        /// <summary>
        /// Gets actual CoE request data
        /// </summary>
        /// <param name="iSlId">Slave-Id</param>
        /// <param name="oHead"><see cref="AlnoTo.MailBox.MBDataHeader"/></param>
        /// <param name="oDataSize">Data Size</param>
        /// <returns><see cref="AlnoTo.MailBox.MBDataState"/></returns>
        public static MailBox.MBDataState DispReadHeader(Int32 iSlId, ref MailBox.MBDataHeader oHead, ref UInt32 oDataSize)
        {
			s_50602 BufDef = new s_50602();
			BufDef.Init();
			BufDef.SlId = iSlId;
			// The caller's header is copied in, but oDataSize is not; DataSize starts at 0.
			BufDef.Head = oHead;

			// On failure ConErr is returned, and neither oHead nor oDataSize is written.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return MailBox.MBDataState.MBDataSt_ConErr;

			oHead = BufDef.Head;
			oDataSize = BufDef.DataSize;
			return BufDef.Return_Data;
        }
        /// <summary>
        /// Writes MBData
        /// </summary>
        /// <param name="iSlId">Slave-Id</param>
        /// <param name="iData">Data</param>
        /// <param name="iStartIndex">Start Index of Data to write</param>
        /// <param name="iDataWrSize">Amount of data bytes to write</param>
        /// <returns><see cref="AlnoTo.MailBox.MBDataRes"/></returns>
        public static MailBox.MBDataRes DispWriteData(Int32 iSlId, byte[] iData, Int32 iStartIndex, UInt16 iDataWrSize)
        {
			s_50603 BufDef = new s_50603();
			BufDef.Init();
			BufDef.SlId = iSlId;
			BufDef.DataWrSize = iDataWrSize;
			// Allocated at the full 5120 bytes so the array fills the fixed-size field; bytes
			// after the first iDataWrSize stay zero.
			BufDef.Data = new byte[BufDef.Data_Head.Length];
			// Copies iDataWrSize bytes from iStartIndex into the front of the buffer. For example,
			// iStartIndex 100 and iDataWrSize 200 copy iData[100..299] into Data[0..199].
			// BlockCopy throws ArgumentException if the range passes the end of iData or
			// iDataWrSize exceeds 5120. A negative iStartIndex throws ArgumentOutOfRangeException,
			// and a null iData throws ArgumentNullException.
			System.Buffer.BlockCopy(iData, iStartIndex, BufDef.Data, 0, iDataWrSize);

			// A failed transfer returns NotRdy, the same value Return_Data is preset to.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return MailBox.MBDataRes.MBDataRes_NotRdy;

			return BufDef.Return_Data;
        }
        /// <summary>
        /// Reads MBData
        /// </summary>
        /// <param name="iSlId">Slave-Id</param>
        /// <param name="oData">Received data</param>
        /// <param name="iSizeMax">Maximum amount of received bytes</param>
        /// <param name="oDataWrSize">Amount of received bytes</param>
        /// <returns>Received <see cref="AlnoTo.MailBox.MBDataRes"/></returns>
        public static MailBox.MBDataRes DispReadData(Int32 iSlId, ref byte[] oData, uint iSizeMax, ref uint oDataWrSize)
        {
			s_50604 BufDef = new s_50604();
			BufDef.Init();
			BufDef.SlId = iSlId;
			BufDef.SizeMax = iSizeMax;
			// A zeroed 5120-byte receive buffer; SizeMax is passed through and is not checked
			// against it here.
			BufDef.Data = new byte[BufDef.Data_Head.Length];

			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return MailBox.MBDataRes.MBDataRes_NotRdy;

			// If the caller's array is shorter than 5120 bytes, only its first oData.Length bytes
			// are filled in place; otherwise the caller's reference is replaced by the 5120-byte
			// buffer. A 1024-byte oData gets bytes 0..1023, while an 8192-byte oData becomes a new
			// 5120-byte array. A null oData throws NullReferenceException here, after the transfer
			// has already run.
			if(BufDef.Data_Head.Length > oData.Length)
				System.Buffer.BlockCopy(BufDef.Data, 0, oData, 0, oData.Length);
			else
				oData = BufDef.Data;

			// Taken from the transfer and not compared with oData.Length.
			oDataWrSize = BufDef.DataWrSize;
			return BufDef.Return_Data;
        }
        /// <summary>
        /// Gets MBox State
        /// </summary>
        /// <param name="iSlId">Slave-Id</param>
        /// <param name="oWorkRate">Work rate (as percent)</param>
        /// <param name="oDataRdSize">Received bytes</param>
        /// <param name="oDataWrSize">Written bytes</param>
        /// <param name="oErrorCode">Error code</param>
        /// <returns><see cref="AlnoTo.MailBox.MBDataState"/></returns>
        public static MailBox.MBDataState DispGetMBState(Int32 iSlId, ref byte oWorkRate, 
                                                ref uint oDataRdSize, ref uint oDataWrSize, ref uint oErrorCode)
        {
			s_50605 BufDef = new s_50605();
			BufDef.Init();
			BufDef.SlId = iSlId;

			// On failure ConErr is returned, and none of the four outputs is written.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return MailBox.MBDataState.MBDataSt_ConErr;

			oWorkRate = BufDef.WorkRate;
			oDataRdSize = BufDef.DataRdSize;
			oDataWrSize = BufDef.DataWrSize;
			oErrorCode = BufDef.ErrorCode;
			return BufDef.Return_Data;
        }

        /// <summary>
        /// Gets SoE Mailbox Errors (SC_CAT_01)
        /// </summary>
        /// <param name="iSlaveIdx">Slave index</param>
        /// <param name="oError">Output structure <see cref="AlnoTo.MailBox.MBErrorSt"/></param>
        /// <param name="iErrorIdx">Mailbox error index</param>
        /// <returns>Mailbox Transfer State</returns>
		public static byte GetSlMBError(Int32 iSlaveIdx, ref MailBox.MBErrorSt oError, UInt32 iErrorIdx)
		{
			s_50612 BufDef = new s_50612();
			BufDef.Init();
			BufDef.iSlaveIdx = iSlaveIdx;
			// oError is not sent in, so the record's copy starts zeroed.
			BufDef.iErrorIdx = iErrorIdx;

			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return 2; // VELRETOR_SlMBxTrfError

			// Written only after a successful transfer.
			oError = BufDef.oError;
			return BufDef.Return_Data;
		}
		
		public static byte ECatMailRq(ref byte[] data, int slidx, int len, byte mailType) // call before VELRETOR_ECatMailRead
		{
			s_50606 BufDef = new s_50606();
			BufDef.Init();
			// The caller's array reference is placed in the record as is, not copied into a fresh
			// 1500-byte buffer the way DispWriteData does.
			BufDef.data_Data = data;
			BufDef.slidx_Data = slidx;
			BufDef.len_Data = len;
			BufDef.mailType_Data = mailType;

			// A failed transfer returns 0 and leaves data unchanged.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return 0;

			// data is reassigned from the record after the transfer.
			data = BufDef.data_Data;
			return BufDef.Return_Data;
		}

		public static byte ECatMailRead(ref byte[] data, ref int state, int len, int slidx) // call after VELRETOR_ECatMailRq
		{
			s_50607 BufDef = new s_50607();
			BufDef.Init();
			BufDef.data_Data = data;
			// state is sent in with its current value and read back together with data; len and
			// slidx are inputs only.
			BufDef.state_Data = state;
			BufDef.len_Data = len;
			BufDef.slidx_Data = slidx;

			// A failed transfer returns 0 and leaves data and state unchanged.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return 0;

			data = BufDef.data_Data;
			state = BufDef.state_Data;
			return BufDef.Return_Data;
		}
		
		public static void ECatRstMail()
		{
			s_50608 BufDef = new s_50608();
			BufDef.Init();

			// The transfer result is discarded, so a failed reset goes unreported.
			VELRETORInternal.Interface.TransferData(ref BufDef);
		}

		public static bool ECatSoERdRq(int slidx, byte attr, UInt16 idn)
		{
			s_50609 BufDef = new s_50609();
			BufDef.Init();
			BufDef.slidx_Data = slidx;
			BufDef.attr_Data = attr;
			BufDef.idn_Data = idn;

			// A failed transfer and a false reply from the call both come back as false.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return false;
			
			return BufDef.Return_Data;
		}

		public static bool ECatSoEWrRq(int slidx, bool cmnd, byte attr, UInt16 idn, Int16 dLen, 
            ref byte[] data) // call before VELRETOR_ECatSoEGetMail (VELRETOR_ECatSoERdRq)
		{
			s_50610 BufDef = new s_50610();
			BufDef.Init();
			BufDef.slidx_Data = slidx;
			BufDef.cmnd_Data = cmnd;
			BufDef.attr_Data = attr;
			BufDef.idn_Data = idn;
			BufDef.dLen_Data = dLen;
			// The array goes into the 32000-byte field without resizing, with its length given
			// separately by dLen.
			BufDef.data_Data = data;

			// On failure false is returned and data is not reassigned.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return false;

			data = BufDef.data_Data;
			return BufDef.Return_Data;
		}

		public static bool ECatSoEGetMail(int slidx, ref int state, ref byte attr, ref UInt16 IDN, 
            ref Int16 dLen, ref bool err, ref byte[] data) // call after VELRETOR_ECatSoERdRq and/or VELRETOR_ECatSoEWrRq
		{
			s_50611 BufDef = new s_50611();
			BufDef.Init();
			BufDef.slidx_Data = slidx;
			// Every ref argument is sent in with its current value; after a successful transfer
			// all six are overwritten from the record.
			BufDef.state_Data = state;
			BufDef.attr_Data = attr;
			BufDef.IDN_Data = IDN;
			BufDef.dLen_Data = dLen;
			BufDef.err_Data = err;
			BufDef.data_Data = data;

			// On failure false is returned and no ref argument changes.
			if(!VELRETORInternal.Interface.TransferData(ref BufDef))
				return false;

			state = BufDef.state_Data;
			attr = BufDef.attr_Data;
			IDN = BufDef.IDN_Data;
			dLen = BufDef.dLen_Data;
			err = BufDef.err_Data;
			data = BufDef.data_Data;
			return BufDef.Return_Data;
		}
		
		#endregion
	}
}
