/*
 * Every method here talks to one external call, VELRETORInternal.Interface.TransferData, through a
 * request struct built for that operation. A getter or setter creates its struct with default,
 * calls Init to stamp the method identifier and a header (direction and byte length) for each
 * parameter, copies its arguments into the data fields, passes the struct by reference, and then
 * copies outputs and the return value back out. Each struct lays out a MethodID block followed by
 * alternating header and value fields, with the return slot last. The numeric identifiers live in
 * static fields that the Init methods read. No state is kept between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement {
	#pragma warning disable 1591

	/// <summary>
	/// Each public method fills one request struct, hands it to VELRETORInternal.Interface.TransferData by
	/// reference, and reads any result back out of that same struct. A failed transfer never throws
	/// here; it shows up only as the fallback return value of the method.
	/// </summary>
	internal class ToolTableSerialize {

		#region Getter

		/// <summary>
		/// The request carries no input parameter, only the return slot. A false result from
		/// TransferData gives 0, which is also what a table reporting zero rows would give.
		/// </summary>
		public static int getToolTableLength() { getToolTableLengthS e = default(getToolTableLengthS); e.Init();
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// Init already sets Return_Data to 0, and the failure path also returns 0, so a caller
		/// sees the same value whether the transfer failed or the reply was zero.
		/// </summary>
		public static int getNumbUsedUserData() { getNumbUsedUserDataS e = default(getNumbUsedUserDataS); e.Init();
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// n_Data is set after Init because Init writes only headers and Return_Data and never
		/// touches n_Data. Without that assignment the request would carry the default 0 as the row
		/// index.
		/// </summary>
		public static int getToolRow_Id(int n) { getToolRow_IdS e = default(getToolRow_IdS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// The name comes back through data_Data, a fixed 512-character buffer. On a failed
		/// transfer the method returns early and the caller's oData keeps whatever string it held
		/// before the call.
		/// </summary>
		public static void getToolRow_NickName(int n, ref string oData) { getToolRow_NickNameS e = default(getToolRow_NickNameS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return; oData = e.data_Data; }

		/// <summary>
		/// Returns the unsigned Return_Data directly. A failed transfer yields 0u, the same value
		/// Init pre-fills.
		/// </summary>
		public static uint getToolRow_LifeCount(int n) { getToolRow_LifeCountS e = default(getToolRow_LifeCountS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// Same request shape as getToolRow_LifeCount, with a different method identifier stamped
		/// by Init. It returns 0 on failure.
		/// </summary>
		public static uint getToolRow_LifeMax(int n) { getToolRow_LifeMaxS e = default(getToolRow_LifeMaxS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static uint getToolRow_LifeNotice(int n) { getToolRow_LifeNoticeS e = default(getToolRow_LifeNoticeS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// The signed counterpart of the life getters: Return_Data is Int32 in
		/// getToolRow_LifeStateS, and the fallback is 0.
		/// </summary>
		public static int getToolRow_LifeState(int n) { getToolRow_LifeStateS e = default(getToolRow_LifeStateS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int getToolRow_Info(int n) { getToolRow_InfoS e = default(getToolRow_InfoS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// Same two-parameter shape as the other integer getters, row index in and Int32 out. It
		/// returns 0 on failure.
		/// </summary>
		public static int getToolRow_Width(int n) { getToolRow_WidthS e = default(getToolRow_WidthS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int getToolRow_Hindex(int n) { getToolRow_HindexS e = default(getToolRow_HindexS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int getToolRow_Dindex(int n) { getToolRow_DindexS e = default(getToolRow_DindexS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int getToolRow_Gindex(int n) { getToolRow_GindexS e = default(getToolRow_GindexS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int getToolRow_Windex(int n) { getToolRow_WindexS e = default(getToolRow_WindexS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// Follows the integer-getter pattern. The speed is passed through as a raw Int32, and a
		/// failed transfer yields 0.
		/// </summary>
		public static int getToolRow_SpindleSpeed(int n) { getToolRow_SpindleSpeedS e = default(getToolRow_SpindleSpeedS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// Two results come back. oFeed is copied from the struct only after a successful transfer,
		/// and it is copied even when Return_Data is false. On a failed transfer oFeed is left as
		/// the caller passed it, and the method returns false.
		/// </summary>
		public static bool getToolRow_FeedRate(int n, ref double oFeed) { getToolRow_FeedRateS e = default(getToolRow_FeedRateS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return false; oFeed = e.oFeed; return e.Return_Data; }

		/// <summary>
		/// Returns the whole Int32 reply unchanged. No bit is picked out here, and 0 is returned on
		/// failure.
		/// </summary>
		public static int getToolRow_UserBit(int n) { getToolRow_UserBitS e = default(getToolRow_UserBitS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// The caller's current oData is copied into the struct before the transfer, then copied
		/// back from the struct afterwards. On failure the method returns 0 before that copy-back,
		/// so oData keeps its incoming value.
		/// </summary>
		public static int getToolRow_UserDouble(int n, int iIndex, ref double oData) { getToolRow_UserDoubleS e = default(getToolRow_UserDoubleS); e.Init(); e.n_Data = n;  e.iIndex_Data = iIndex; e.oData_Data = oData;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; oData = e.oData_Data; return e.Return_Data; }

        /// <summary>
        /// Same shape as the other row getters: the row index goes in, an Int32 comes back, and 0
        /// is returned on failure.
        /// </summary>
        public static int getToolRow_CartridgeId(int n) { getToolRow_CartridgeIdS e = default(getToolRow_CartridgeIdS); e.Init(); e.n_Data = n; 
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

        public static int getToolRow_PotId(int n) { getToolRow_PotIdS e = default(getToolRow_PotIdS); e.Init(); e.n_Data = n; 
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

        /// <summary>
        /// This is the one getter whose failure value is -1 rather than 0, matching the -1 that
        /// getToolRow_AllDataS.Init pre-fills. oData is overwritten with the whole
        /// ToolTable.sRowTransfer only after a successful transfer.
        /// </summary>
        public static int getToolRow_AllData(int n, ref ToolTable.sRowTransfer oData) { getToolRow_AllDataS e = default(getToolRow_AllDataS); e.Init(); e.n_Data = n;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return -1; oData = e.ToolData; return e.Return_Data; }
        #endregion

        #region Setter
        /// <summary>
        /// Setters share one pattern: the row index, the value and the UseMutex flag are written
        /// into the struct after Init, and then the transfer runs. Return_Data comes back on
        /// success and 0 on failure. The UseMutex flag is only forwarded here, never interpreted.
        /// </summary>
        public static int setToolRow_Id(int n, int data, bool UseMutex) {setToolRow_IdS e = default(setToolRow_IdS);
                        e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
                        if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }

		/// <summary>
		/// The string is assigned to data_Data, which marshals as 512 UTF-16 characters. Longer
		/// text does not fit that fixed buffer, since ByValTStr also reserves room for the
		/// terminating null.
		/// </summary>
		public static int setToolRow_NickName(int n, [MarshalAs(UnmanagedType.LPWStr)]  string data, bool UseMutex) {setToolRow_NickNameS e = default(setToolRow_NickNameS);
				e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
				if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }


		/// <summary>
		/// The uint value travels in a UInt32 field whose header length is sizeof(Int32). Both are
		/// 4 bytes, so the declared length matches the field.
		/// </summary>
		public static int setToolRow_LifeCount(int n, uint data, bool UseMutex) {setToolRow_LifeCountS e = default(setToolRow_LifeCountS);
                        e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }

		public static int setToolRow_LifeMax(int n, uint data, bool UseMutex) {setToolRow_LifeMaxS e = default(setToolRow_LifeMaxS);
			e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }

		public static int setToolRow_LifeNotice(int n, uint data, bool UseMutex) {setToolRow_LifeNoticeS e = default(setToolRow_LifeNoticeS);
			e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }

		/// <summary>
		/// Unlike the life-count setters, the value here is a signed Int32, mirroring
		/// getToolRow_LifeState's Int32 return.
		/// </summary>
		public static int setToolRow_LifeState(int n, int data, bool UseMutex) {setToolRow_LifeStateS e = default(setToolRow_LifeStateS);
			e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }

		public static int setToolRow_Info(int n, int data, bool UseMutex) {setToolRow_InfoS e = default(setToolRow_InfoS);
			e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }

		public static int setToolRow_Width(int n, int data, bool UseMutex) {setToolRow_WidthS e = default(setToolRow_WidthS);
			e.Init(); e.n_Data = n; e.data_Data = data; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0;return e.Return_Data; }

		/// <summary>
		/// The value field is named iHindex_Data rather than data_Data. Only the field name
		/// differs; the layout is the same four-parameter setter shape.
		/// </summary>
		public static int setToolRow_Hindex(int n, int iHindex , bool UseMutex) {setToolRow_HindexS e = default(setToolRow_HindexS);
                        e.Init(); e.n_Data = n; e.iHindex_Data = iHindex ; e.UseMutex_Data= UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int setToolRow_Dindex(int n, int iDindex , bool UseMutex){setToolRow_DindexS e = default(setToolRow_DindexS);
			e.Init(); e.n_Data = n; e.iDindex_Data = iDindex; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int setToolRow_Gindex(int n, int iGindex, bool UseMutex){setToolRow_GindexS e = default(setToolRow_GindexS);
			e.Init(); e.n_Data = n; e.iGindex_Data = iGindex; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		public static int setToolRow_Windex(int n, int iWindex, bool UseMutex){setToolRow_WindexS e = default(setToolRow_WindexS);
			e.Init(); e.n_Data = n; e.iWindex_Data = iWindex; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data;}

		/// <summary>
		/// The speed is sent as an Int32 with a 4-byte header. The result follows the same
		/// 0-on-failure rule as the other setters.
		/// </summary>
		public static int setToolRow_SpindleSpeed(int n, int iSpeed, bool UseMutex){setToolRow_SpindleSpeedS e = default(setToolRow_SpindleSpeedS);
			e.Init(); e.n_Data = n; e.iSpeed_Data = iSpeed; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// The only setter that carries a double. Its value header declares sizeof(double), which
		/// is 8 bytes, instead of the 4 bytes used by the integer setters.
		/// </summary>
		public static int setToolRow_FeedRate(int n, double iFeed, bool UseMutex){setToolRow_FeedRateS e = default(setToolRow_FeedRateS);
			e.Init(); e.n_Data = n; e.iFeed_Data = iFeed; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// The int is sent whole; no bit masking or shifting happens on this side.
		/// </summary>
		public static int setToolRow_UserBit(int n, int iData, bool UseMutex) {setToolRow_UserBitS e = default(setToolRow_UserBitS);
			e.Init(); e.n_Data = n; e.iData_Data = iData; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

		/// <summary>
		/// Two inputs identify the target, the row n and the slot iIndex, so this request has five
		/// parameters in total. The double value goes in the third of them.
		/// </summary>
		public static int setToolRow_UserDouble(int n, int iIndex, double iData, bool UseMutex) {setToolRow_UserDoubleS e = default(setToolRow_UserDoubleS);
			e.Init(); e.n_Data = n; e.iIndex_Data = iIndex; e.iData_Data = iData; e.UseMutex_Data = UseMutex;
			if (!VELRETORInternal.Interface.TransferData(ref e)) return 0; return e.Return_Data; }

        /// <summary>
        /// Only the row index and the mutex flag are sent. A failed transfer returns -1, as
        /// getToolRow_AllData does, rather than the 0 used by the other setters.
        /// </summary>
        public static int setToolRow_ClearAllData(int n, bool UseMutex) { setToolRow_ClearAllDataS e = default(setToolRow_ClearAllDataS);
            e.Init(); e.n_Data = n;
            e.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData(ref e)) return -1; return e.Return_Data;
        }
		#endregion

		#region private members

		/// <summary>
		/// Each Init copies one of these identifiers into MethodID.MethodID when it runs. The
		/// fields are neither const nor readonly, so assigning one at runtime would change every
		/// request of that kind built afterwards.
		/// </summary>
		static uint M_getToolTableLength = 80101;
		static uint M_getNumbUsedUserData = 80102;
		static uint M_getToolRow_Id = 80103;
		static uint M_getToolRow_NickName = 80104;
		static uint M_getToolRow_LifeCount = 80105;
		static uint M_getToolRow_LifeMax = 80106;
		static uint M_getToolRow_LifeNotice = 80107;
		static uint M_getToolRow_LifeState = 80108;
		static uint M_getToolRow_Info = 80109;
		static uint M_getToolRow_Width = 80110;
		static uint M_getToolRow_Hindex = 80111;
		static uint M_getToolRow_Dindex = 80112;
		static uint M_getToolRow_Gindex = 80113;
		static uint M_getToolRow_Windex = 80114;
		static uint M_getToolRow_SpindleSpeed = 80115;
		static uint M_getToolRow_FeedRate = 80116;
		static uint M_getToolRow_UserBit = 80117;
		static uint M_getToolRow_UserDouble = 80118;
        static uint M_getToolRow_CartridgeId = 80119;
        static uint M_getToolRow_PotId = 80120;

        /// <summary>
        /// The setter identifiers continue the numbering directly after the last getter identifier,
        /// 80120.
        /// </summary>
        static uint M_setToolRow_Id = 80121;
		static uint M_setToolRow_NickName = 80122;
		static uint M_setToolRow_LifeCount = 80123;
		static uint M_setToolRow_LifeMax = 80124;
		static uint M_setToolRow_LifeNotice = 80125;
		static uint M_setToolRow_LifeState = 80126;
		static uint M_setToolRow_Info = 80127;
		static uint M_setToolRow_Width = 80128;
		static uint M_setToolRow_Hindex = 80129;
		static uint M_setToolRow_Dindex = 80130;
		static uint M_setToolRow_Gindex = 80131;
		static uint M_setToolRow_Windex = 80132;
		static uint M_setToolRow_SpindleSpeed = 80133;
		static uint M_setToolRow_FeedRate = 80134;
		static uint M_setToolRow_UserBit = 80135;
		static uint M_setToolRow_UserDouble = 80136;
       
        /// <summary>
        /// These two identifiers sit apart from the getter and setter blocks above; each is used
        /// only by its own struct's Init.
        /// </summary>
        static uint M_getToolRow_AllData = 80137;
        static uint M_setToolRow_ClearAllData = 80139;

		/// <summary>
		/// Sequential layout keeps the fields in declared order, so the order is the order the
		/// parameters go on the wire. MethodID comes first, then a header and value pair per
		/// parameter, with the return slot last. CharSet.Unicode makes string fields in these
		/// structs marshal as UTF-16.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolTableLengthS { // 80101
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData Return_Head; public int Return_Data;
			/// <summary>
			/// NumOfParams is 1 because the return slot is the only parameter. The count includes
			/// the return, as in the two-parameter row getters: index plus return.
			/// </summary>
			public void Init() {MethodID.MethodID = M_getToolTableLength; MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Same one-parameter shape as getToolTableLengthS, differing only in the identifier that
		/// Init writes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getNumbUsedUserDataS { // 80102
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData Return_Head; public int Return_Data;
			public void Init() {MethodID.MethodID = M_getNumbUsedUserData; MethodID.NumOfParams = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}
      

		/// <summary>
		/// A row getter with one input: n_Head is marked d_in with a 4-byte length, and the Int32
		/// return follows it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_IdS { // 80103
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			/// <summary>
			/// NumOfParams = 2 counts n and the return slot. Adding a parameter to this struct
			/// needs a matching field pair in the right position and a higher count here.
			/// </summary>
			public void Init() {MethodID.MethodID = M_getToolRow_Id; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}
		
		/// <summary>
		/// The name travels in a 512-character ByValTStr, which under CharSet.Unicode takes 512 × 2
		/// = 1024 bytes. Init declares exactly 1024 as data_Head.Length.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_NickNameS { // 80104
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)] public string data_Data;
			/// <summary>
			/// The return slot is a single byte with a 1-byte header, and Init marks it d_void
			/// rather than d_ret.
			/// </summary>
			public InterfaceConfig.sParData Return_Head; public byte Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_NickName; MethodID.NumOfParams = 3;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				// 1024 is the byte size of data_Data: 512 UTF-16 code units at 2 bytes each.
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = 1024;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_void; Return_Head.Length = sizeof(Byte); Return_Data = 0;
			}
		}

		/// <summary>
		/// Same two-parameter layout as getToolRow_IdS, but Return_Data is UInt32. Its header
		/// length uses sizeof(UInt32), which is 4 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode )]
		struct getToolRow_LifeCountS { // 80105
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public UInt32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_LifeCount; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(UInt32); Return_Data = 0;
			}
		}
		
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_LifeMaxS { // 80106
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public UInt32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_LifeMax; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(UInt32); Return_Data = 0;
			}
		}
		
		/// <summary>
		/// An unsigned return of 4 bytes, the same layout as getToolRow_LifeCountS and
		/// getToolRow_LifeMaxS.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode )]
		struct getToolRow_LifeNoticeS { // 80107
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public UInt32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_LifeNotice; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(UInt32); Return_Data = 0;
			}
		}

		/// <summary>
		/// The return here is Int32, where the three life structs above use UInt32.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_LifeStateS { // 80108
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_LifeState; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_InfoS { // 80109
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_Info; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Row getter layout: a 4-byte index in and a 4-byte Int32 out, with NumOfParams = 2.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_WidthS { // 80110
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_Width; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Same shape as getToolRow_WidthS. Of its members, only the identifier written by Init
		/// differs.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_HindexS { // 80111
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_Hindex; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_DindexS { // 80112
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_Dindex; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_GindexS { // 80113
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_Gindex; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
	}
		}

		/// <summary>
		/// Same shape as the other index getters; only the method identifier differs.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_WindexS { // 80114
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_Windex; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_SpindleSpeedS { // 80115
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_SpindleSpeed; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Three parameters: the row index in, the feed as an 8-byte d_out double, and a bool
		/// return. Init also zeroes oFeed, so the struct starts with 0.0 in the output slot before
		/// the transfer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_FeedRateS { // 80116
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData oFeed_Head; public double oFeed;
            /// <summary>
            /// MarshalAs U1 makes the bool one byte wide, which agrees with Return_Head.Length =
            /// sizeof(Boolean), and sizeof(Boolean) is 1 in C#.
            /// </summary>
            public InterfaceConfig.sParData Return_Head; [MarshalAs(UnmanagedType.U1)]public bool Return_Data;
            public void Init() {MethodID.MethodID = M_getToolRow_FeedRate; MethodID.NumOfParams = 3;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				oFeed_Head.Dir = InterfaceConfig.eDataDir.d_out; oFeed_Head.Length = sizeof(double);
				oFeed = 0;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Boolean); Return_Data = false;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_UserBitS { // 80117
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_UserBit; MethodID.NumOfParams = 2;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Four parameters: row, slot index, the double value and the Int32 return. The double's
		/// header length is sizeof(double), 8 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_UserDoubleS { // 80118
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iIndex_Head; public Int32 iIndex_Data;
			public InterfaceConfig.sParData oData_Head; public double oData_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_UserDouble; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; iIndex_Head.Length = sizeof(Int32);
				// The direction for the value slot is set to d_in here; getToolRow_UserDouble
				// copies oData_Data back out after the transfer regardless.
				oData_Head.Dir = InterfaceConfig.eDataDir.d_in; oData_Head.Length = sizeof(double);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}
        /// <summary>
        /// Same two-parameter row getter shape, written in expanded brace style; the layout is
        /// identical to getToolRow_IdS.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct getToolRow_CartridgeIdS
        { // 80119
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData n_Head; public Int32 n_Data;
            public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_getToolRow_CartridgeId; MethodID.NumOfParams = 2;
                n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
            }
        }
        /// <summary>
        /// Identical layout to getToolRow_CartridgeIdS apart from the method identifier.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct getToolRow_PotIdS
        { // 80120
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData n_Head; public Int32 n_Data;
            public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_getToolRow_PotId; MethodID.NumOfParams = 2;
                n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
            }
        }

        /// <summary>
        /// Setter layout has four parameters: row index, value, mutex flag and Int32 return.
        /// UseMutex_Data is marshalled as U1, one byte, matching its header length sizeof(Boolean)
        /// = 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_IdS { // 80121
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; public Int32 data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_Id; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}
		
		/// <summary>
		/// The name buffer is the same 512-character, 1024-byte field used by getToolRow_NickNameS,
		/// here marked d_in together with the index and mutex flag.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_NickNameS { // 80122
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)] public string  data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_NickName; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = 1024;
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// data_Data is UInt32 while its header uses sizeof(Int32). Both are 4 bytes, so the
		/// declared length and the field size agree.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_LifeCountS { // 80123
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; public UInt32 data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_LifeCount; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}
		
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_LifeMaxS { // 80124
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; public UInt32 data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_LifeMax; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}
		
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_LifeNoticeS { // 80125
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; public UInt32 data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_LifeNotice; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Same four-parameter setter shape as setToolRow_IdS, with a signed Int32 value.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_LifeStateS { // 80126
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; public Int32 data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_LifeState; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_InfoS { // 80127
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; public Int32 data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_Info; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_WidthS { // 80128
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData data_Head; public Int32 data_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_Width; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				data_Head.Dir = InterfaceConfig.eDataDir.d_in; data_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// The value field is named iHindex_Data, but it sits in the same position and size as
		/// data_Data in the other setters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_HindexS { // 80129
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iHindex_Head; public Int32 iHindex_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_Hindex; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iHindex_Head.Dir = InterfaceConfig.eDataDir.d_in; iHindex_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_DindexS { // 80130
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iDindex_Head; public Int32 iDindex_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_Dindex; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iDindex_Head.Dir = InterfaceConfig.eDataDir.d_in; iDindex_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_GindexS { // 80131
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iGindex_Head; public Int32 iGindex_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_Gindex; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iGindex_Head.Dir = InterfaceConfig.eDataDir.d_in; iGindex_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Same setter shape as setToolRow_HindexS; the only differences are the field name and the
		/// method identifier.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_WindexS { // 80132
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iWindex_Head; public Int32 iWindex_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_Windex; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iWindex_Head.Dir = InterfaceConfig.eDataDir.d_in; iWindex_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_SpindleSpeedS { // 80133
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iSpeed_Head; public Int32 iSpeed_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_SpindleSpeed; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iSpeed_Head.Dir = InterfaceConfig.eDataDir.d_in; iSpeed_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// The value slot is an 8-byte double. Because layout is sequential, it shifts the mutex
		/// header and the return slot further into the struct than in the integer setters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_FeedRateS { // 80134
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iFeed_Head; public double iFeed_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_FeedRate; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iFeed_Head.Dir = InterfaceConfig.eDataDir.d_in; iFeed_Head.Length = sizeof(double);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_UserBitS { // 80135
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iData_Head; public int iData_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_UserBit; MethodID.NumOfParams = 4;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iData_Head.Dir = InterfaceConfig.eDataDir.d_in; iData_Head.Length = sizeof(Int32);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

		/// <summary>
		/// Five parameters: row, slot index, the double value, the mutex flag and the return.
		/// NumOfParams must stay 5 to match the five header fields.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct setToolRow_UserDoubleS { // 80136
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
			public InterfaceConfig.sParData iIndex_Head; public Int32 iIndex_Data;
			public InterfaceConfig.sParData iData_Head; public double iData_Data;
			public InterfaceConfig.sParData UseMutex_Head; [ MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_setToolRow_UserDouble; MethodID.NumOfParams = 5;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
				iIndex_Head.Dir = InterfaceConfig.eDataDir.d_in; iIndex_Head.Length = sizeof(Int32);
				iData_Head.Dir = InterfaceConfig.eDataDir.d_in; iData_Head.Length = sizeof(double);
				UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = 0;
			}
		}

        /// <summary>
        /// Three parameters: the row index in, a whole ToolTable.sRowTransfer out, and the Int32
        /// return. Init pre-fills Return_Data with -1, the same value getToolRow_AllData returns on
        /// failure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct getToolRow_AllDataS { // 80137
			public InterfaceConfig.sBuffData MethodID; 
			public InterfaceConfig.sParData n_Head; public Int32 n_Data;
            public InterfaceConfig.sParData ToolData_Head; public ToolTable.sRowTransfer ToolData; 
			public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
			public void Init() {MethodID.MethodID = M_getToolRow_AllData; MethodID.NumOfParams = 3;
				n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
                // The output header declares a fixed 380-byte length for the ToolData field. That
                // number is set here independently of the ToolTable.sRowTransfer definition.
                ToolData_Head.Dir = InterfaceConfig.eDataDir.d_out; ToolData_Head.Length = 380;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = -1; }
		}

        /// <summary>
        /// Three parameters: the row index, the one-byte mutex flag and an Int32 return pre-filled
        /// with -1. No value field is sent, only the row and the mutex choice.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct setToolRow_ClearAllDataS
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData n_Head; public Int32 n_Data;
            public InterfaceConfig.sParData UseMutex_Head; [MarshalAs(UnmanagedType.U1)] public Boolean UseMutex_Data;
            public InterfaceConfig.sParData Return_Head; public Int32 Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_setToolRow_ClearAllData; MethodID.NumOfParams = 3;
                n_Head.Dir = InterfaceConfig.eDataDir.d_in; n_Head.Length = sizeof(Int32);
                UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; UseMutex_Head.Length = sizeof(Boolean);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret; Return_Head.Length = sizeof(Int32); Return_Data = -1;
            }
        }
        #endregion
    }
}
