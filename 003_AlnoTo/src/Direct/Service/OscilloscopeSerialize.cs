/*
 * Wraps a set of oscilloscope service calls, each as a static method that fills a sequentially
 * laid-out struct and passes it by reference to VELRETORInternal.Interface.TransferServiceData.
 * Each struct starts with an sBuffData header holding a call ID, taken from the matching static M_
 * field, and a parameter count. After that header come pairs of an sParData header (direction and
 * byte length) and the value it describes, ending with a return slot. A wrapper calls the struct's
 * Init, copies its arguments in, makes the transfer, and on success reads results back from the
 * same struct; wrappers that check the transfer fall back to 0, false, -1, an empty string or
 * untouched ref arguments on failure, while the void setters ignore its result. Apart from the
 * static IDs the class keeps no state, and each call builds a fresh struct from default.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
	/// <summary>
	/// OSCILLOSCOPE SERVICE
	/// </summary>
	internal class OscilloscopeSerialize
	{

		/// <summary>
		/// Call ID written into MethodID.MethodID by s_90301.Init. The static M_ fields run 90301u
		/// through 90341u, one per wrapper, and every struct's Init reads its own field. Pointing
		/// two structs at the same field would send the same ID for two different calls.
		/// </summary>
		static uint M_GetNumberOfData = 90301u;
		/// <summary>
		/// Returns the int read from Return_Data after a successful transfer, or 0 when the
		/// transfer reports failure. A caller therefore cannot tell a real count of 0 from a failed
		/// call.
		/// </summary>
		public static int	GetNumberOfData()
		{
			s_90301			b = default(s_90301);
			// Init has to run before the transfer: default(s_90301) leaves the call ID, the
			// parameter count and every header zero, and only Init fills them in.
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90301>(ref b))
				return 0;

			return b.Return_Data;
		}
		/// <summary>
		/// Layout for a call with no arguments and an int result: the sBuffData header followed by
		/// one return header/value pair. Sequential layout keeps fields in declaration order, so
		/// adding, removing or reordering fields changes the byte layout that the transfer sees.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90301					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			/// <summary>
			/// The return slot is the only header/value pair here, which is why NumOfParams is 1.
			/// Length 4 matches the four-byte int Return_Data.
			/// </summary>
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetNumberOfData;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetInitNumberOfData	= 90302u;
		/// <summary>
		/// Same shape as GetNumberOfData but sends ID 90302u. It also returns 0 both on failure and
		/// for a genuine zero.
		/// </summary>
		public static int	GetInitNumberOfData()
		{
			s_90302			b = default(s_90302);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90302>(ref b))
				return 0;

			return b.Return_Data;
		}
		/// <summary>
		/// Identical in shape to s_90301; only the call ID taken from M_GetInitNumberOfData
		/// differs.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90302					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetInitNumberOfData;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetData	= 90303u;
		/// <summary>
		/// ret works both ways: its current value is copied into ret_Data and sent, and only after
		/// a successful transfer is ret overwritten from ret_Data and Return_Data returned. On
		/// failure the method returns false and ret keeps the value the caller passed in. False
		/// therefore means either a failed transfer or a false flag from Return_Data.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool	GetData(int ch, int index, ref double ret)
		{
			s_90303			b = default(s_90303);
			b.Init();

			b.ch_Data						= ch			;// ch
			b.index_Data					= index			;// index
			b.ret_Data						= ret			;// ret

			if (!VELRETORInternal.Interface.TransferServiceData<s_90303>(ref b))
				return false;

			ret = b.ret_Data;
			return b.Return_Data;
		}
		/// <summary>
		/// ch and index travel as four-byte ints and ret as an eight-byte double. The bool return
		/// is marked U1 so its marshalled size is one byte, matching Return_Head.Length of 1,
		/// rather than the four-byte default for a bool field.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90303					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch_Data					;
			public					InterfaceConfig.sParData 		index_Head				;	public	int				index_Data				;
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				ret_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetData;
				// The four pairs counted are ch, index, ret and the return slot.
				MethodID.NumOfParams			= 4;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				index_Head.Dir					= InterfaceConfig.eDataDir.d_in; index_Head.Length					= 4;
				ret_Head.Dir						= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= false;
			}
		}

		static uint M_GetSamplingRate	= 90304u;
		/// <summary>
		/// ret is set to 0 before the transfer because an out parameter must be assigned on every
		/// path. A failed transfer therefore leaves the caller with 0, and no flag is returned to
		/// tell that apart from a real rate of 0.
		/// </summary>
		public unsafe static void	GetSamplingRate	(out double ret)
		{
			s_90304			b = default(s_90304);
			ret = 0;
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90304>(ref b))
				return;

			ret = b.ret_Data;
		}
		/// <summary>
		/// The double result sits in ret_Data. The return slot is a one-byte placeholder marked
		/// d_void because the wrapper returns nothing through it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90304					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				ret_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetSamplingRate;
				MethodID.NumOfParams			= 2;

				ret_Head.Dir					= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				// Even though the return slot is d_void, it still has Length 1 to match the byte
				// Return_Data field and is still counted in NumOfParams, which is 2 here.
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_SetSamplingRate	= 90305u;
		/// <summary>
		/// Sends value as an eight-byte double and returns the bool from Return_Data. False covers
		/// both a failed transfer and a false answer, and the caller cannot tell the two apart.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool	SetSamplingRate	(double value)
		{
			s_90305			b = default(s_90305);
			b.Init();

			b.value_Data					= value			;// value

			if (!VELRETORInternal.Interface.TransferServiceData<s_90305>(ref b))
				return false;

			return b.Return_Data;
		}
		/// <summary>
		/// One double input followed by a one-byte bool return marked U1. That one byte matches
		/// Return_Head.Length of 1.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90305					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		value_Head				;	public	double				value_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetSamplingRate;
				MethodID.NumOfParams			= 2;

				value_Head.Dir					= InterfaceConfig.eDataDir.d_in; value_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= false;
			}
		}

		static uint M_GetBaseSamplingRate	= 90306u;
		/// <summary>
		/// Same pattern as GetSamplingRate, with ID 90306u. The out value is 0 when the transfer
		/// fails.
		/// </summary>
		public unsafe static void	GetBaseSamplingRate	(out double ret)
		{
			s_90306			b = default(s_90306);
			ret = 0;
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90306>(ref b))
				return;

			ret = b.ret_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90306					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				ret_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetBaseSamplingRate;
				MethodID.NumOfParams			= 2;

				ret_Head.Dir					= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetSecPerDivX	= 90307u;
		/// <summary>
		/// Same pattern as GetSamplingRate, with ID 90307u. ret is zeroed first and filled only
		/// after a successful transfer.
		/// </summary>
		public unsafe static void	GetSecPerDivX	(out double ret)
		{
			s_90307			b = default(s_90307);
			ret = 0;
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90307>(ref b))
				return;

			ret = b.ret_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90307					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				ret_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetSecPerDivX;
				MethodID.NumOfParams			= 2;

				ret_Head.Dir					= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}
		static uint M_SetSecPerDivX	= 90308u;
		/// <summary>
		/// The bool result of TransferServiceData is discarded, so the method finishes the same way
		/// whether or not the value reached the service.
		/// </summary>
		public unsafe static void	SetSecPerDivX	(double value)
		{
			s_90308			b = default(s_90308);
			b.Init();

			b.value_Data					= value			;// value

			VELRETORInternal.Interface.TransferServiceData<s_90308>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90308					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		value_Head				;	public	double				value_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetSecPerDivX;
				MethodID.NumOfParams			= 2;

				value_Head.Dir					= InterfaceConfig.eDataDir.d_in; value_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetCounter	= 90309u;
		/// <summary>
		/// Returns the int from Return_Data, or 0 when the transfer fails.
		/// </summary>
		public static int	GetCounter()
		{
			s_90309			b = default(s_90309);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90309>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90309					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetCounter;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetCountCikl	= 90310u;
		/// <summary>
		/// Same zero fallback as GetCounter, with ID 90310u.
		/// </summary>
		public static int	GetCountCikl()
		{
			s_90310			b = default(s_90310);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90310>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90310					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetCountCikl;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetPixelPerDiv	= 90311u;
		/// <summary>
		/// Same out-parameter pattern as GetSamplingRate, with ID 90311u. The caller gets 0 after a
		/// failed transfer.
		/// </summary>
		public unsafe static void	GetPixelPerDiv	(out double ret)
		{
			s_90311			b = default(s_90311);
			ret = 0;
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90311>(ref b))
				return;

			ret = b.ret_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90311					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				ret_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetPixelPerDiv;
				MethodID.NumOfParams			= 2;

				ret_Head.Dir					= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_SetSource	= 90312u;
		/// <summary>
		/// All four arguments are copied into the struct before the transfer, and its result is not
		/// checked. param1 and param2 are unsigned, so a value produced by casting a negative int,
		/// such as (uint)-1, arrives as 4294967295.
		/// </summary>
		public unsafe static void	SetSource(int ch, int reg, uint param1, uint param2)
		{
			s_90312			b = default(s_90312);
			b.Init();

			b.ch_Data						= ch			;// ch
			b.reg_Data						= reg			;// reg
			b.param1_Data					= param1		;// param1
			b.param2_Data					= param2		;// param2

			VELRETORInternal.Interface.TransferServiceData<s_90312>(ref b);
		}
		/// <summary>
		/// Four four-byte inputs (two ints, two uints) plus a one-byte void return slot, which
		/// makes NumOfParams 5.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90312					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch_Data					;
			public					InterfaceConfig.sParData 		reg_Head				;	public	int				reg_Data				;
			public					InterfaceConfig.sParData 		param1_Head				;	public	uint				param1_Data				;
			public					InterfaceConfig.sParData 		param2_Head				;	public	uint				param2_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetSource;
				MethodID.NumOfParams			= 5;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				reg_Head.Dir					= InterfaceConfig.eDataDir.d_in; reg_Head.Length					= 4;
				param1_Head.Dir					= InterfaceConfig.eDataDir.d_in; param1_Head.Length					= 4;
				param2_Head.Dir					= InterfaceConfig.eDataDir.d_in; param2_Head.Length					= 4;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_Start	= 90313u;
		/// <summary>
		/// Sends only the header and a void return slot. No arguments go out, nothing is read back,
		/// and the transfer result is ignored.
		/// </summary>
		public static void	Start()
		{
			s_90313			b = default(s_90313);
			b.Init();

			VELRETORInternal.Interface.TransferServiceData<s_90313>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90313					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_Start;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_Stop	= 90314u;
		/// <summary>
		/// Same shape as Start, with ID 90314u. The transfer result is ignored.
		/// </summary>
		public static void	Stop()
		{
			s_90314			b = default(s_90314);
			b.Init();

			VELRETORInternal.Interface.TransferServiceData<s_90314>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90314					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_Stop;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_SetTrig	= 90315u;
		/// <summary>
		/// Sends a single four-byte channel number. Whether the transfer succeeded is not reported
		/// to the caller.
		/// </summary>
		public unsafe static void	SetTrig(int ch)
		{
			s_90315			b = default(s_90315);
			b.Init();

			b.ch_Data						= ch			;// ch

			VELRETORInternal.Interface.TransferServiceData<s_90315>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90315					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch_Data					;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetTrig;
				MethodID.NumOfParams			= 2;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetTrig	= 90316u;
		/// <summary>
		/// Returns the int from Return_Data, or 0 after a failed transfer. That 0 is
		/// indistinguishable from a returned value of 0.
		/// </summary>
		public static int	GetTrig()
		{
			s_90316			b = default(s_90316);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90316>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90316					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetTrig;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_SetTriggerLevel	= 90317u;
		/// <summary>
		/// Sends level as an eight-byte double and ignores the transfer result.
		/// </summary>
		public unsafe static void	SetTriggerLevel	(double level)
		{
			s_90317			b = default(s_90317);
			b.Init();

			b.level_Data					= level			;// level

			VELRETORInternal.Interface.TransferServiceData<s_90317>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90317					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		level_Head				;	public	double				level_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetTriggerLevel;
				MethodID.NumOfParams			= 2;

				level_Head.Dir					= InterfaceConfig.eDataDir.d_in; level_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetNumberOfChannels	= 90318u;
		/// <summary>
		/// Returns 0 on failure, which looks the same as a reported channel count of 0.
		/// </summary>
		public static int	GetNumberOfChannels()
		{
			s_90318			b = default(s_90318);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90318>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90318					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetNumberOfChannels;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_Init	= 90319u;
		/// <summary>
		/// This static method is separate from the per-struct Init methods. It sends ID 90319u with
		/// no arguments and ignores the transfer result.
		/// </summary>
		public static void	Init()
		{
			s_90319			b = default(s_90319);
			// Called on the struct instance, so this resolves to s_90319.Init, not to the
			// enclosing static OscilloscopeSerialize.Init. Renaming either method would not change
			// that.
			b.Init();

			VELRETORInternal.Interface.TransferServiceData<s_90319>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90319					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_Init;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_ResetParameters	= 90320u;
		/// <summary>
		/// Sends ID 90320u with no arguments. Nothing is read back and the transfer result is
		/// ignored.
		/// </summary>
		public static void	ResetParameters()
		{
			s_90320			b = default(s_90320);
			b.Init();

			VELRETORInternal.Interface.TransferServiceData<s_90320>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90320					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_ResetParameters;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_SetCtrlWidth	= 90321u;
		/// <summary>
		/// Sends one four-byte int and ignores the transfer result.
		/// </summary>
		public unsafe static void	SetCtrlWidth(int value)
		{
			s_90321			b = default(s_90321);
			b.Init();

			b.value_Data					= value			;// value

			VELRETORInternal.Interface.TransferServiceData<s_90321>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90321					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		value_Head				;	public	int				value_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetCtrlWidth;
				MethodID.NumOfParams			= 2;

				value_Head.Dir					= InterfaceConfig.eDataDir.d_in; value_Head.Length					= 4;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_SetTriggerValueUp	= 90322u;
		/// <summary>
		/// The bool goes out as one byte because value_Data is marked U1, which is why
		/// value_Head.Length is 1 rather than 4. The transfer result is ignored.
		/// </summary>
		public unsafe static void	SetTriggerValueUp(bool value)
		{
			s_90322			b = default(s_90322);
			b.Init();

			b.value_Data					= value			;// value

			VELRETORInternal.Interface.TransferServiceData<s_90322>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90322					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		value_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool				value_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetTriggerValueUp;
				MethodID.NumOfParams			= 2;

				value_Head.Dir					= InterfaceConfig.eDataDir.d_in; value_Head.Length					= 1;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetTriggerManual	= 90323u;
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	GetTriggerManual()
		{
			s_90323			b = default(s_90323);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90323>(ref b))
				return false;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90323					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetTriggerManual;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= false;
			}
		}

		static uint M_SetTriggerManual	= 90324u;
		/// <summary>
		/// Same one-byte bool input as SetTriggerValueUp, with ID 90324u.
		/// </summary>
		public unsafe static void	SetTriggerManual(bool value)
		{
			s_90324			b = default(s_90324);
			b.Init();

			b.value_Data					= value			;// value

			VELRETORInternal.Interface.TransferServiceData<s_90324>(ref b);
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90324					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		value_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool				value_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetTriggerManual;
				MethodID.NumOfParams			= 2;

				value_Head.Dir					= InterfaceConfig.eDataDir.d_in; value_Head.Length					= 1;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetTrigPosition	= 90325u;
		/// <summary>
		/// Returns the int from Return_Data, or 0 when the transfer fails.
		/// </summary>
		public static int	GetTrigPosition()
		{
			s_90325			b = default(s_90325);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90325>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90325					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetTrigPosition;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetReady	= 90326u;
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	GetReady()
		{
			s_90326			b = default(s_90326);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90326>(ref b))
				return false;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90326					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetReady;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= false;
			}
		}

		static uint M_GetTrigged	= 90327u;
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	GetTrigged()
		{
			s_90327			b = default(s_90327);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90327>(ref b))
				return false;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90327					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetTrigged;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= false;
			}
		}

		static uint M_GetScopeId	= 90328u;
		/// <summary>
		/// symbName is copied into a fixed 512-character slot. Because of CharSet.Unicode each
		/// character takes two bytes, which gives the 1024-byte length set in symbName_Head. The
		/// method returns the int from Return_Data, or 0 on failure.
		/// </summary>
		public unsafe static int	GetScopeId(string symbName)
		{
			s_90328			b = default(s_90328);
			b.Init();

			b.symbName_Data					= symbName		;// symbName

			if (!VELRETORInternal.Interface.TransferServiceData<s_90328>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90328					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			/// <summary>
			/// ByValTStr places the string's characters inline in the struct instead of a pointer,
			/// so the marshaller cuts a longer string to fit the 512-character slot.
			/// </summary>
			public					InterfaceConfig.sParData 		symbName_Head			;	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)] 
			/**/					public	string					symbName_Data			;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetScopeId;
				MethodID.NumOfParams			= 2;

				symbName_Head.Dir				= InterfaceConfig.eDataDir.d_in; symbName_Head.Length				= 1024;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetNumberOfScopeSymb	= 90329u;
		/// <summary>
		/// Returns the int from Return_Data, or 0 when the transfer fails.
		/// </summary>
		public static int	GetNumberOfScopeSymb()
		{
			s_90329			b = default(s_90329);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90329>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90329					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetNumberOfScopeSymb;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetSymbNameRtScope	= 90330u;
		/// <summary>
		/// Symb is set to the empty string first, as an out parameter must be. It is replaced with
		/// symb_Data only after a successful transfer, so a failure gives the caller "".
		/// </summary>
		public unsafe static void	GetSymbNameRtScope(int id, out string Symb)
		{
			s_90330			b = default(s_90330);
			Symb = "";
			b.Init();

			b.id_Data						= id			;// id

			if (!VELRETORInternal.Interface.TransferServiceData<s_90330>(ref b))
				return;

			Symb = b.symb_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90330					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		id_Head					;	public	int				id_Data					;
			/// <summary>
			/// Same 512-character, 1024-byte inline string slot as in s_90328. The string here is
			/// read back instead of being filled from an argument.
			/// </summary>
			public					InterfaceConfig.sParData 		symb_Head				;	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)] 
			/**/					public	string					symb_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetSymbNameRtScope;
				// NumOfParams 3 counts id, symb and the void return slot.
				MethodID.NumOfParams			= 3;

				id_Head.Dir						= InterfaceConfig.eDataDir.d_in; id_Head.Length						= 4;
				symb_Head.Dir					= InterfaceConfig.eDataDir.d_in; symb_Head.Length					= 1024;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetScopeValRtPlc	= 90331u;
		/// <summary>
		/// ret is sent with id, param1 and param2, and is overwritten from ret_Data only when the
		/// transfer succeeds. On failure ret keeps the value the caller passed, and the void return
		/// gives no sign that anything went wrong.
		/// </summary>
		public unsafe static void GetScopeValRtPlc(uint id, uint param1, uint param2, ref double ret)
		{
			s_90331			b = default(s_90331);
			b.Init();

			b.id_Data						= id			;// id
			b.param1_Data					= param1		;// param1
			b.param2_Data					= param2		;// param2
			b.ret_Data						= ret			;// ret

			if (!VELRETORInternal.Interface.TransferServiceData<s_90331>(ref b))
				return;

			ret = b.ret_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90331					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		id_Head					;	public	uint				id_Data					;
			public					InterfaceConfig.sParData 		param1_Head				;	public	uint				param1_Data				;
			public					InterfaceConfig.sParData 		param2_Head				;	public	uint				param2_Data				;
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				ret_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetScopeValRtPlc;
				// Three four-byte uints and one eight-byte double, plus the one-byte void return
				// slot.
				MethodID.NumOfParams			= 5;

				id_Head.Dir						= InterfaceConfig.eDataDir.d_in; id_Head.Length						= 4;
				param1_Head.Dir					= InterfaceConfig.eDataDir.d_in; param1_Head.Length					= 4;
				param2_Head.Dir					= InterfaceConfig.eDataDir.d_in; param2_Head.Length					= 4;
				ret_Head.Dir					= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetChUsed	= 90332u;
		/// <summary>
		/// Sends the channel number and reads back a one-byte bool. False covers both a failed
		/// transfer and an unused channel.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool	GetChUsed(int ch)
		{
			s_90332			b = default(s_90332);
			b.Init();

			b.ch_Data						= ch			;// ch

			if (!VELRETORInternal.Interface.TransferServiceData<s_90332>(ref b))
				return false;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90332					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch_Data					;
			public					InterfaceConfig.sParData 		Return_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetChUsed;
				MethodID.NumOfParams			= 2;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= false;
			}
		}

		static uint M_GetDAvg	= 90333u;
		/// <summary>
		/// value is sent with ch, and after a successful transfer it is replaced with value_Data. A
		/// failed transfer leaves the caller's value unchanged and gives no indication.
		/// </summary>
		public unsafe static void	GetDAvg(int ch, ref double value)
		{
			s_90333			b = default(s_90333);
			b.Init();

			b.ch_Data						= ch			;// ch
			b.value_Data					= value			;// value

			if (!VELRETORInternal.Interface.TransferServiceData<s_90333>(ref b))
				return;

			value = b.value_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90333					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch_Data					;
			public					InterfaceConfig.sParData 		value_Head				;	public	double				value_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetDAvg;
				MethodID.NumOfParams			= 3;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				value_Head.Dir					= InterfaceConfig.eDataDir.d_in; value_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_void; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetScopeSymb	= 90334u;
		/// <summary>
		/// Only id is copied into the struct, so the incoming values of the four ref strings are
		/// never sent. On failure the method returns 0 and leaves all four strings untouched. On
		/// success it overwrites all four and returns the byte from Return_Data.
		/// </summary>
		public static byte		GetScopeSymb(uint id, ref string symbname, ref string param1name, ref string param2name, ref string comment)
		{
			s_90334			b = default(s_90334);
			b.Init();

			b.id_Data						= id			;// id

			if (!VELRETORInternal.Interface.TransferServiceData<s_90334>(ref b))
				return 0;

			symbname = b.symbname_Data;
			param1name = b.param1name_Data;
			param2name = b.param2name_Data;
			comment = b.comment_Data;
			return b.Return_Data;
		}
		/// <summary>
		/// Each of the four strings takes a 512-character, 1024-byte inline slot. Together they
		/// make 4096 bytes of text between the id pair and the return pair.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90334					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		id_Head					;	public	uint				id_Data					;
			public					InterfaceConfig.sParData 		symbname_Head			;	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)] 
			/**/					public	string					symbname_Data			;
			public					InterfaceConfig.sParData 		param1name_Head			;	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)] 
			/**/					public	string					param1name_Data			;
			public					InterfaceConfig.sParData 		param2name_Head			;	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)] 
			/**/					public	string					param2name_Data			;
			public					InterfaceConfig.sParData 		comment_Head			;	[MarshalAs(UnmanagedType.ByValTStr, SizeConst=512)] 
			/**/					public	string					comment_Data			;
			public					InterfaceConfig.sParData 		Return_Head				;	public	byte		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetScopeSymb;
				// NumOfParams 6 counts id, the four string slots and the return slot.
				MethodID.NumOfParams			= 6;

				id_Head.Dir						= InterfaceConfig.eDataDir.d_in; id_Head.Length						= 4;
				symbname_Head.Dir				= InterfaceConfig.eDataDir.d_in; symbname_Head.Length				= 1024;
				param1name_Head.Dir				= InterfaceConfig.eDataDir.d_in; param1name_Head.Length				= 1024;
				param2name_Head.Dir				= InterfaceConfig.eDataDir.d_in; param2name_Head.Length				= 1024;
				comment_Head.Dir				= InterfaceConfig.eDataDir.d_in; comment_Head.Length				= 1024;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= 0;
			}
		}

		static uint M_GetEndPos	= 90335u;
		/// <summary>
		/// Returns the int from Return_Data, or 0 when the transfer fails.
		/// </summary>
		public static int	GetEndPos()
		{
			s_90335			b = default(s_90335);
			b.Init();

			if (!VELRETORInternal.Interface.TransferServiceData<s_90335>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90335					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetEndPos;
				MethodID.NumOfParams			= 1;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetMax	= 90336u;
		/// <summary>
		/// ret goes both ways: it is sent, then overwritten from ret_Data after a successful
		/// transfer. The int return is 0 on failure, and ret then keeps the caller's value.
		/// </summary>
		public unsafe static int	GetMax(ref double ret)
		{
			s_90336			b = default(s_90336);
			b.Init();

			b.ret_Data						= ret			;// ret

			if (!VELRETORInternal.Interface.TransferServiceData<s_90336>(ref b))
				return 0;

			ret = b.ret_Data;
			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90336					// 4byte allignment cheched by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				ret_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetMax;
				MethodID.NumOfParams			= 2;

				ret_Head.Dir					= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_SetData	= 90337u;
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool SetData(int ch, int index, double set)
		{
			s_90337			b = default(s_90337);
			b.Init();

			b.ch_Data						= ch			;// ch
			b.index_Data					= index			;// index
			b.set_Data						= set			;// set

			if (!VELRETORInternal.Interface.TransferServiceData<s_90337>(ref b))
				return false;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90337					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch_Data					;
			public					InterfaceConfig.sParData 		index_Head				;	public	int				index_Data				;
			public					InterfaceConfig.sParData 		set_Head				;	public	double				set_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	[MarshalAs(UnmanagedType.U1)] public	bool				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetData;
				MethodID.NumOfParams			= 4;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				index_Head.Dir					= InterfaceConfig.eDataDir.d_in; index_Head.Length					= 4;
				set_Head.Dir					= InterfaceConfig.eDataDir.d_in; set_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= false;
			}
		}

		static uint M_GetTrigAndPos	= 90338u;
		/// <summary>
		/// Reads several status values in one call. Apart from the header nothing is sent, and the
		/// eight values come back through d_out slots. The incoming values of the ref arguments are
		/// ignored. On failure the method returns -1 and leaves every ref argument unchanged; on
		/// success it overwrites all eight and returns Return_Data.
		/// </summary>
		public unsafe static int	GetTrigAndPos	(ref int oUsedChs, ref bool oTriggered, ref int oTrigCh, ref bool oReady, ref int oCount, ref int oCountCyc, ref int oEndPos, ref int oTrigPos)
		{
			s_90338			b = default(s_90338);
			b.Init();

			// -1 sets a failure here apart from a returned 0, unlike the single-value getters such
			// as GetCounter, which fall back to 0.
			if (!VELRETORInternal.Interface.TransferServiceData<s_90338>(ref b))
				return -1;

			oUsedChs = b.UsedChs;
			oTriggered = b.Triggered;
			oTrigCh = b.TrigCh;
			oReady = b.Ready;
			oCount = b.Count;
			oCountCyc = b.CountCyc;
			oEndPos = b.EndPos;
			oTrigPos = b.TrigPos;
			return b.Return_Data;
		}
		/// <summary>
		/// Eight output pairs and an int return pair. The two bool fields carry no MarshalAs
		/// attribute, unlike the U1-marked bools elsewhere in this class.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90338					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		UsedChs_Head			;	public	int				UsedChs					;
			public					InterfaceConfig.sParData 		Triggered_Head			;	public	bool				Triggered				;
			public					InterfaceConfig.sParData 		TrigCh_Head				;	public	int				TrigCh					;
			public					InterfaceConfig.sParData 		Ready_Head				;	public	bool				Ready					;
			public					InterfaceConfig.sParData 		Count_Head				;	public	int				Count					;
			public					InterfaceConfig.sParData 		CountCyc_Head			;	public	int				CountCyc				;
			public					InterfaceConfig.sParData 		EndPos_Head				;	public	int				EndPos					;
			public					InterfaceConfig.sParData 		TrigPos_Head			;	public	int				TrigPos					;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int				Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetTrigAndPos;
				// NumOfParams 9 counts the eight output pairs and the return slot.
				MethodID.NumOfParams			= 9;

				UsedChs_Head.Dir				= InterfaceConfig.eDataDir.d_out; UsedChs_Head.Length				= 4;
				Triggered_Head.Dir				= InterfaceConfig.eDataDir.d_out; Triggered_Head.Length				= 1;
				TrigCh_Head.Dir					= InterfaceConfig.eDataDir.d_out; TrigCh_Head.Length				= 4;
				Ready_Head.Dir					= InterfaceConfig.eDataDir.d_out; Ready_Head.Length					= 1;
				Count_Head.Dir					= InterfaceConfig.eDataDir.d_out; Count_Head.Length					= 4;
				CountCyc_Head.Dir				= InterfaceConfig.eDataDir.d_out; CountCyc_Head.Length				= 4;
				EndPos_Head.Dir					= InterfaceConfig.eDataDir.d_out; EndPos_Head.Length				= 4;
				TrigPos_Head.Dir				= InterfaceConfig.eDataDir.d_out; TrigPos_Head.Length				= 4;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

		static uint M_GetMultiData	= 90339u;
		/// <summary>
		/// Sends the channel, start pixel, samples per pixel, pixels per division, start index, end
		/// position and a count. It reads back an array of doubles, an array of bytes and an
		/// updated count. ioNumbOfData is the in/out argument. On failure the method returns -1 and
		/// leaves oData, oLastMin and ioNumbOfData as the caller passed them.
		/// </summary>
		public unsafe static int	GetMultiData	(int ch, int iStartPixel, double iSamplePerPix, int iPixelPerDiv, int iStartIndex, int iEndPosition, ref int ioNumbOfData, ref double[] oData, ref byte[] oLastMin)
		{
			s_90339			b = default(s_90339);
			b.Init();

			b.ch = ch;
			b.StartPixel = iStartPixel;
			b.SamplePerPix = iSamplePerPix;
			b.PixelPerDiv = iPixelPerDiv;
			b.StartIndex = iStartIndex;
			b.EndPosition = iEndPosition;
			// The cast to uint keeps the bit pattern. A count of 50 is sent as 50u, but -1 is sent
			// as 4294967295u. On the way back, a uint above int.MaxValue turns negative when cast
			// to int.
			b.NumbOfData = (uint)ioNumbOfData;

			if (!VELRETORInternal.Interface.TransferServiceData<s_90339>(ref b))
				return -1;

			// The arrays are taken straight from the struct's fields. The layout reserves 120
			// doubles for Data and 60 bytes for LastMin.
			oData = b.Data;
			oLastMin = b.LastMin;
			ioNumbOfData = (int)b.NumbOfData;
			return b.Return_Data;
		}
		/// <summary>
		/// Data and LastMin are ByValArray fields, so their space is reserved inline in the
		/// marshalled struct instead of as references. Several declarations share a line, but
		/// declaration order alone decides the layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90339					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch					;
			public					InterfaceConfig.sParData 		StartPixel_Head			;	public	int				StartPixel				;
			public					InterfaceConfig.sParData 		SamplePerPix_Head		;	public	double				SamplePerPix			;
			public					InterfaceConfig.sParData 		PixelPerDiv_Head		;	public	int				PixelPerDiv				;
			public					InterfaceConfig.sParData 		StartIndex_Head			;	public	int				StartIndex				;
			public					InterfaceConfig.sParData 		EndPosition_Head		;	public	int				EndPosition				;
			public					InterfaceConfig.sParData 		NumbOfData_Head			;	public	uint				NumbOfData				;
			public					InterfaceConfig.sParData 		Data_Head				;	[MarshalAs(UnmanagedType.ByValArray, SizeConst=120)] 
			/**/					public	double[]				Data					;	public					InterfaceConfig.sParData 		LastMin_Head			;	[MarshalAs(UnmanagedType.ByValArray, SizeConst=60)] 
			/**/					public	byte[]				 LastMin				;	public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_GetMultiData;
				// NumOfParams counts every header/value pair in the struct, the return slot included.
				MethodID.NumOfParams			= 10;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				StartPixel_Head.Dir				= InterfaceConfig.eDataDir.d_in; StartPixel_Head.Length				= 4;
				StartIndex_Head.Dir				= InterfaceConfig.eDataDir.d_in; StartIndex_Head.Length				= 4;
				// NumbOfData is the only d_inout header: its value is sent to the service and is
				// also what the wrapper copies back into ioNumbOfData.
				NumbOfData_Head.Dir				= InterfaceConfig.eDataDir.d_inout; 
												  NumbOfData_Head.Length		= 4;
				// PixelPerDiv and EndPosition are sent to the service like the other inputs.
				PixelPerDiv_Head.Dir			= InterfaceConfig.eDataDir.d_in; PixelPerDiv_Head.Length			= 4;
				EndPosition_Head.Dir			= InterfaceConfig.eDataDir.d_in; EndPosition_Head.Length			= 4;
				// The headers are set in a different order from the field declarations. Because
				// each header is its own field, the assignment order does not affect the layout.
				SamplePerPix_Head.Length		= 8;
				SamplePerPix_Head.Dir			= InterfaceConfig.eDataDir.d_in; 
				Data_Head.Dir					= InterfaceConfig.eDataDir.d_out; Data_Head.Length					= 1040;
				LastMin_Head.Dir				= InterfaceConfig.eDataDir.d_out; LastMin_Head.Length				= 60;

				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				// Return_Data is preset to -1, the same value the wrapper returns when the
				// transfer fails.
				Return_Data						= -1;
			}
		}

		static uint M_SetMultiData	= 90340u;
		/// <summary>
		/// Sends the channel, the start index, a count cast to uint and the caller's array, and
		/// reads back only Return_Data. It returns -1 when the transfer fails. A negative
		/// iNumbOfData arrives as a large unsigned value, for example -1 as 4294967295u.
		/// </summary>
		public unsafe static int SetMultiData(int ch, int iStartIndex, int iNumbOfData, double[] iData)
		{
			s_90340			b = default(s_90340);
			b.Init();

			b.ch = ch;
			b.StartIndex = iStartIndex;
			b.NumbOfData = (uint)iNumbOfData;
			// iData goes into a field that the layout sizes at 120 doubles through ByValArray.
			b.Data = iData;

			if (!VELRETORInternal.Interface.TransferServiceData<s_90340>(ref b))
				return -1;

			return b.Return_Data;
		}
		/// <summary>
		/// Four argument pairs and an int return pair. The Data array is declared on the same line
		/// as Return_Head.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90340					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch						;
			public					InterfaceConfig.sParData 		StartIndex_Head			;	public	int				StartIndex				;
			public					InterfaceConfig.sParData 		NumbOfData_Head			;	public	uint				NumbOfData				;
			public					InterfaceConfig.sParData 		Data_Head				;	[MarshalAs(UnmanagedType.ByValArray, SizeConst=120)] 
			/**/					public	double[]				Data					;	public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetMultiData;
				// NumOfParams 5 counts ch, StartIndex, NumbOfData, Data and the return slot.
				MethodID.NumOfParams			= 5;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				StartIndex_Head.Dir				= InterfaceConfig.eDataDir.d_in; StartIndex_Head.Length				= 4;
				NumbOfData_Head.Dir				= InterfaceConfig.eDataDir.d_inout; 
												  NumbOfData_Head.Length		= 4;
				Data_Head.Dir					= InterfaceConfig.eDataDir.d_out; Data_Head.Length					= 1040;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 1;
				Return_Data						= -1;
			}
		}

		static uint M_SetMeasData	= 90341u;
		/// <summary>
		/// Sends the call ID from M_SetMeasData (90341u), with ch and index as ints and setvalue as
		/// a double. It returns the int from Return_Data, or 0 when the transfer fails.
		/// </summary>
		public unsafe static int	SetMeasuredValue(int ch, int index, double setvalue)
		{
			s_90341			b = default(s_90341);
			b.Init();

			b.ch_Data						= ch			;// ch
			b.index_Data					= index			;// index
			b.set_Data						= setvalue		;// setvalue

			if (!VELRETORInternal.Interface.TransferServiceData<s_90341>(ref b))
				return 0;

			return b.Return_Data;
		}
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)] 			
		struct s_90341					// 4byte allignment checked by datasize
		{								
			public					InterfaceConfig.sBuffData		MethodID				;
			public					InterfaceConfig.sParData 		ch_Head					;	public	int				ch_Data					;
			public					InterfaceConfig.sParData 		index_Head				;	public	int				index_Data				;
			/// <summary>
			/// The double is stored in set_Data, but its header field is named ret_Head. Only the
			/// position in the layout matters, not the name.
			/// </summary>
			public					InterfaceConfig.sParData 		ret_Head				;	public	double				set_Data				;
			public					InterfaceConfig.sParData 		Return_Head				;	public	int		Return_Data				;
			public void Init()	
			{
				MethodID.MethodID				= OscilloscopeSerialize.M_SetMeasData;
				MethodID.NumOfParams			= 4;

				ch_Head.Dir						= InterfaceConfig.eDataDir.d_in; ch_Head.Length						= 4;
				index_Head.Dir					= InterfaceConfig.eDataDir.d_in; index_Head.Length					= 4;
				ret_Head.Dir					= InterfaceConfig.eDataDir.d_in; ret_Head.Length					= 8;
				Return_Head.Dir					= InterfaceConfig.eDataDir.d_ret; Return_Head.Length				= 4;
				Return_Data						= 0;
			}
		}

    }
}
