/*
 * Builds fixed-layout request messages for graphics-line operations on a channel and passes each
 * one to a VELRETORInternal.Interface transfer call. Each private struct is one message: an
 * sBuffData header holding a numeric method ID and a parameter count, then pairs of an sParData
 * header (direction and byte length) and its value, ending with a return slot. Each public static
 * method creates its struct with default and calls Init to fill the headers. It then copies the
 * caller's inputs in and passes the struct by ref, and on success copies the outputs and the
 * return value back. When the transfer reports false, the method returns 0 or false, and ref
 * outputs keep the caller's values, except fullpush in the distance query. The two vector-array
 * requests use TransferGraphData, the distance query uses TransferStatusData, and the rest use
 * TransferData.
 */
namespace AlnoTo.Direct.Channel
{
	using System.Runtime.InteropServices;

	internal class GraphicsLineSerialize
	{
		/// <summary>
		/// Method ID for the vector-array request. Init copies it into the message header; the
		/// struct name repeats the same number.
		/// </summary>
		private static uint M_GetCGraphVector = 70601u;

		/// <summary>
		/// Sequential layout keeps the fields in declaration order, so each sParData header sits
		/// directly before the value it describes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70601
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData ReqVects_Head;

			public short ReqVects;

			public InterfaceConfig.sParData CopiedVects_Head;

			public short CopiedVects;

			public InterfaceConfig.sParData Coords_Head;

			/// <summary>
			/// ByValArray marshals exactly 25 CGraphVector elements inline, so the message has a
			/// fixed size whatever count is requested.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
			public GraphicsLine.CGraphVector[] Coords_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			/// <summary>
			/// Must run before the struct is sent, because default() leaves every header at zero.
			/// It touches only headers and the return slot, so the data fields can be set before or
			/// after it.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_GetCGraphVector;
				// Counts the header/value pairs including the return slot: ch, ReqVects,
				// CopiedVects, Coords and Return make 5.
				MethodID.NumOfParams = 5;
				ReqVects_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// Each Length is the byte size of the value that follows: 2 for a short, 4 for an
				// int, 1 for a byte or a U1 bool.
				ReqVects_Head.Length = 2;
				CopiedVects_Head.Dir = InterfaceConfig.eDataDir.d_out;
				CopiedVects_Head.Length = 2;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				Coords_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// Same length as the identical 25-vector array in s_70612.
				Coords_Head.Length = 1000;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				// Starts at 0, the same value the wrapper returns when the transfer fails.
				Return_Data = 0;
			}
		}

		private static uint M_ClearGraphPuff = 70602u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70602
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_ClearGraphPuff;
				// Two pairs: the channel and the return byte.
				MethodID.NumOfParams = 2;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_GetGrapPuffDistance = 70603u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70603
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData distance_Head;

			public int distance_Data;

			public InterfaceConfig.sParData wasClear_Head;

			/// <summary>
			/// U1 marshals the bool as one byte, matching the 1-byte length in wasClear_Head.
			/// </summary>
			[MarshalAs(UnmanagedType.U1)]
			public bool wasClear_Data;

			public InterfaceConfig.sParData fullpush_Head;

			public ulong fullpush_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetGrapPuffDistance;
				// Five pairs: ch, distance, wasClear, fullpush and Return.
				MethodID.NumOfParams = 5;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				distance_Head.Dir = InterfaceConfig.eDataDir.d_out;
				distance_Head.Length = 4;
				wasClear_Head.Dir = InterfaceConfig.eDataDir.d_out;
				wasClear_Head.Length = 1;
				fullpush_Head.Dir = InterfaceConfig.eDataDir.d_out;
				// 8 bytes for the ulong value.
				fullpush_Head.Length = 8;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_GotoFirstPuffItem = 70604u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70604
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GotoFirstPuffItem;
				MethodID.NumOfParams = 2;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_SetGraphStateG40 = 70605u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70605
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData state_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool state_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetGraphStateG40;
				// Three pairs: channel, the one-byte state flag and the return byte.
				MethodID.NumOfParams = 3;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				state_Head.Dir = InterfaceConfig.eDataDir.d_in;
				state_Head.Length = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_SetGraphStateG53 = 70606u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70606
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData state_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool state_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetGraphStateG53;
				MethodID.NumOfParams = 3;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				state_Head.Dir = InterfaceConfig.eDataDir.d_in;
				state_Head.Length = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_SetGraphStateParallel = 70607u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70607
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData state_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool state_Data;

			public InterfaceConfig.sParData Return_Head;

			/// <summary>
			/// The return slot is a one-byte bool here rather than a byte, which is why
			/// SetGraphStateParallel returns bool.
			/// </summary>
			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetGraphStateParallel;
				MethodID.NumOfParams = 3;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				state_Head.Dir = InterfaceConfig.eDataDir.d_in;
				state_Head.Length = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		}

		private static uint M_SetGraphAutoClear = 70608u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70608
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData clear_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool clear_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetGraphAutoClear;
				// Three pairs: channel, the one-byte clear flag and the return byte.
				MethodID.NumOfParams = 3;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				clear_Head.Dir = InterfaceConfig.eDataDir.d_in;
				clear_Head.Length = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_SetGraphStates = 70609u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70609
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData index_Head;

			/// <summary>
			/// The enum value selects which state to set; its header declares a length of 1.
			/// </summary>
			public GraphicsLine.enumGraphState index_Data;

			public InterfaceConfig.sParData set_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool set_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetGraphStates;
				// Four pairs: ch, index, set and Return.
				MethodID.NumOfParams = 4;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				index_Head.Dir = InterfaceConfig.eDataDir.d_in;
				index_Head.Length = 1;
				set_Head.Dir = InterfaceConfig.eDataDir.d_in;
				set_Head.Length = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_GetGraphStates = 70610u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70610
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData index_Head;

			public GraphicsLine.enumGraphState index_Data;

			public InterfaceConfig.sParData get_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool get_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetGraphStates;
				MethodID.NumOfParams = 4;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				index_Head.Dir = InterfaceConfig.eDataDir.d_in;
				index_Head.Length = 1;
				// get is the only output besides the return slot; index goes in to choose which
				// state is read.
				get_Head.Dir = InterfaceConfig.eDataDir.d_out;
				get_Head.Length = 1;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_GetGraphActColor = 70611u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70611
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData get_Head;

			/// <summary>
			/// Output value that GetGraphActColor hands back through its gcode argument.
			/// </summary>
			public short get_Data;

			public InterfaceConfig.sParData Return_Head;

			[MarshalAs(UnmanagedType.U1)]
			public bool Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetGraphActColor;
				MethodID.NumOfParams = 3;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				get_Head.Dir = InterfaceConfig.eDataDir.d_out;
				get_Head.Length = 2;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = false;
			}
		}

		private static uint M_GetGraphVector = 70612u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70612
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData ReqVects_Head;

			/// <summary>
			/// Unsigned here, unlike the short count in s_70601, so the wrapper's cast wraps
			/// differently.
			/// </summary>
			public ushort ReqVects;

			public InterfaceConfig.sParData CopiedVects_Head;

			public ushort CopiedVects;

			public InterfaceConfig.sParData StartVectorId_Head;

			public uint StartVectorId;

			public InterfaceConfig.sParData Coords_Head;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
			public GraphicsLine.CGraphVector[] Coords_Data;

			public InterfaceConfig.sParData ClearCounter_Head;

			public ushort ClearCounter;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetGraphVector;
				// Seven pairs: ch, ReqVects, CopiedVects, StartVectorId, Coords, ClearCounter and
				// Return.
				MethodID.NumOfParams = 7;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				Coords_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Coords_Head.Length = 1000;
				// Return_Head gets its Dir here and its Length further down. Every assignment
				// finishes before the transfer, so the order inside Init has no effect.
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				CopiedVects_Head.Dir = InterfaceConfig.eDataDir.d_out;
				CopiedVects_Head.Length = 2;
				StartVectorId_Head.Dir = InterfaceConfig.eDataDir.d_in;
				StartVectorId_Head.Length = 4;
				ReqVects_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ReqVects_Head.Length = 2;
				ClearCounter_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ClearCounter_Head.Length = 2;
				Return_Head.Length = 1;
				// Preset to -1, unlike the 0 used by most other messages, so -1 comes back unless
				// the transfer writes a return value.
				Return_Data = -1;
			}
		}

		private static uint M_SetGraphAxisMask = 70613u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70613
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData setX_Head;

			public int setX_Data;

			public InterfaceConfig.sParData setY_Head;

			public int setY_Data;

			public InterfaceConfig.sParData setZ_Head;

			public int setZ_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetGraphAxisMask;
				// Five pairs: channel, three 4-byte int masks for X, Y and Z, and the return byte.
				MethodID.NumOfParams = 5;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				setX_Head.Dir = InterfaceConfig.eDataDir.d_in;
				setX_Head.Length = 4;
				setY_Head.Dir = InterfaceConfig.eDataDir.d_in;
				setY_Head.Length = 4;
				setZ_Head.Dir = InterfaceConfig.eDataDir.d_in;
				setZ_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_GetGraphAxisMask = 70614u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70614
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData getX_Head;

			public int getX_Data;

			public InterfaceConfig.sParData getY_Head;

			public int getY_Data;

			public InterfaceConfig.sParData getZ_Head;

			public int getZ_Data;

			public InterfaceConfig.sParData Return_Head;

			public byte Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetGraphAxisMask;
				// Same layout as s_70613, but the three mask headers are outputs.
				MethodID.NumOfParams = 5;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				getX_Head.Dir = InterfaceConfig.eDataDir.d_out;
				getX_Head.Length = 4;
				getY_Head.Dir = InterfaceConfig.eDataDir.d_out;
				getY_Head.Length = 4;
				getZ_Head.Dir = InterfaceConfig.eDataDir.d_out;
				getZ_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = 0;
			}
		}

		private static uint M_GetGraphActVect = 70615u;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70615
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;

			public int ch_Data;

			public InterfaceConfig.sParData oVector_Head;

			public GraphicsLine.CGraphVector oVector;

			public InterfaceConfig.sParData Return_Head;

			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_GetGraphActVect;
				MethodID.NumOfParams = 3;
				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;
				oVector_Head.Dir = InterfaceConfig.eDataDir.d_out;
				// The header declares 45 bytes for the single CGraphVector returned.
				oVector_Head.Length = 45;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				// Preset to -1, matching s_70612.
				Return_Data = -1;
			}
		}

		/// <summary>
		/// Asks for up to ioNumbOfVects vectors on channel ch. On success, Coords receives the
		/// struct's 25-element array and ioNumbOfVects is replaced by the copied count reported
		/// back.
		/// </summary>
		public static byte GetCGraphVector(int ch, ref int ioNumbOfVects, ref GraphicsLine.CGraphVector[] Coords)
		{
			s_70601 _s_ = default(s_70601);
			_s_.Init();
			_s_.ch_Data = ch;
			// Cast to short: a request of 40000 becomes -25536.
			_s_.ReqVects = (short)ioNumbOfVects;
			_s_.CopiedVects = 0;
			// On failure both ref arguments keep the values the caller passed in.
			if (!VELRETORInternal.Interface.TransferGraphData(ref _s_))
			{
				return 0;
			}
			Coords = _s_.Coords_Data;
			ioNumbOfVects = _s_.CopiedVects;
			return _s_.Return_Data;
		}

		/// <summary>
		/// Sends only the channel and returns the device's return byte, or 0 if the transfer fails.
		/// </summary>
		public static byte ClearGraphPuff(int ch)
		{
			s_70602 _s_ = default(s_70602);
			_s_.Init();
			_s_.ch_Data = ch;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// distance and fullpush go into the message from the caller's current values; wasClear
		/// does not.
		/// </summary>
		public static byte GetGrapPuffDistance(int ch, ref int distance, ref bool wasClear, ref ulong fullpush)
		{
			s_70603 _s_ = default(s_70603);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.distance_Data = distance;
			_s_.fullpush_Data = fullpush;
			if (!VELRETORInternal.Interface.TransferStatusData(ref _s_))
			{
				// Only fullpush is reset on failure; distance and wasClear keep the caller's
				// values.
				fullpush = 0uL;
				return 0;
			}
			distance = _s_.distance_Data;
			wasClear = _s_.wasClear_Data;
			fullpush = _s_.fullpush_Data;
			return _s_.Return_Data;
		}

		/// <summary>
		/// Same one-parameter pattern as ClearGraphPuff, using method ID 70604.
		/// </summary>
		public static byte GotoFirstPuffItem(int ch)
		{
			s_70604 _s_ = default(s_70604);
			_s_.Init();
			_s_.ch_Data = ch;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Sends the channel and one bool flag; SetGraphStateG53 does the same with method ID
		/// 70606.
		/// </summary>
		public static byte SetGraphStateG40(int ch, bool state)
		{
			s_70605 _s_ = default(s_70605);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.state_Data = state;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		public static byte SetGraphStateG53(int ch, bool state)
		{
			s_70606 _s_ = default(s_70606);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.state_Data = state;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Returns false both when the transfer fails and when the return slot comes back false.
		/// </summary>
		public static bool SetGraphStateParallel(int ch, bool state)
		{
			s_70607 _s_ = default(s_70607);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.state_Data = state;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return false;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Sends the channel and the clear flag, and returns the return byte or 0 on a failed
		/// transfer.
		/// </summary>
		public static byte SetGraphAutoClear(int ch, bool clear)
		{
			s_70608 _s_ = default(s_70608);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.clear_Data = clear;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Sets one state, chosen by index, to setstate on channel ch.
		/// </summary>
		public static byte SetGraphStates(int ch, GraphicsLine.enumGraphState index, bool setstate)
		{
			s_70609 _s_ = default(s_70609);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.index_Data = index;
			_s_.set_Data = setstate;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// Reads the state chosen by index. getstate is written only after a successful transfer.
		/// </summary>
		public static byte GetGraphStates(int ch, GraphicsLine.enumGraphState index, ref bool getstate)
		{
			s_70610 _s_ = default(s_70610);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.index_Data = index;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			getstate = _s_.get_Data;
			return _s_.Return_Data;
		}

		/// <summary>
		/// gcode is written only on success. The bool result is the message's return slot, or false
		/// on a failed transfer.
		/// </summary>
		public static bool GetGraphActColor(int ch, ref short gcode)
		{
			s_70611 _s_ = default(s_70611);
			_s_.Init();
			_s_.ch_Data = ch;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return false;
			}
			gcode = _s_.get_Data;
			return _s_.Return_Data;
		}

		/// <summary>
		/// Requests up to ioNumbOfVects vectors starting at iStartVectorId. On success it returns
		/// the copied vectors, the copied count and the clear counter through the ref arguments.
		/// </summary>
		public static int GetGraphVector(int iCh, uint iStartVectorId, ref int ioNumbOfVects, ref GraphicsLine.CGraphVector[] oCoords, ref ushort oClearCount)
		{
			s_70612 _s_ = default(s_70612);
			_s_.Init();
			_s_.ch_Data = iCh;
			// Cast to ushort: an ioNumbOfVects of -1 is sent as 65535.
			_s_.ReqVects = (ushort)ioNumbOfVects;
			_s_.CopiedVects = 0;
			_s_.StartVectorId = iStartVectorId;
			if (!VELRETORInternal.Interface.TransferGraphData(ref _s_))
			{
				// Returns 0 here, which differs from the -1 preset in Init; none of the ref
				// outputs are touched.
				return 0;
			}
			oCoords = _s_.Coords_Data;
			ioNumbOfVects = _s_.CopiedVects;
			// ClearCounter is copied out together with the vectors, so the caller gets both from
			// the same transfer.
			oClearCount = _s_.ClearCounter;
			return _s_.Return_Data;
		}

		/// <summary>
		/// Sends the three axis masks unchanged as 4-byte ints.
		/// </summary>
		public static byte SetGraphAxisMask(int ch, int setXmask, int setYmask, int setZmask)
		{
			s_70613 _s_ = default(s_70613);
			_s_.Init();
			_s_.ch_Data = ch;
			_s_.setX_Data = setXmask;
			_s_.setY_Data = setYmask;
			_s_.setZ_Data = setZmask;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			return _s_.Return_Data;
		}

		/// <summary>
		/// The three mask outputs are written only after a successful transfer.
		/// </summary>
		public static byte GetGraphAxisMask(int ch, ref int getXmask, ref int getYmask, ref int getZmask)
		{
			s_70614 _s_ = default(s_70614);
			_s_.Init();
			_s_.ch_Data = ch;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			getXmask = _s_.getX_Data;
			getYmask = _s_.getY_Data;
			getZmask = _s_.getZ_Data;
			return _s_.Return_Data;
		}

		/// <summary>
		/// Reads a single CGraphVector for channel iChIdx. oCoords changes only on success, and the
		/// result is Return_Data (preset -1) or 0 on a failed transfer.
		/// </summary>
		public static int GetGraphActVect(int iChIdx, ref GraphicsLine.CGraphVector oCoords)
		{
			s_70615 _s_ = default(s_70615);
			_s_.Init();
			_s_.ch_Data = iChIdx;
			if (!VELRETORInternal.Interface.TransferData(ref _s_))
			{
				return 0;
			}
			oCoords = _s_.oVector;
			return _s_.Return_Data;
		}
	}
}
