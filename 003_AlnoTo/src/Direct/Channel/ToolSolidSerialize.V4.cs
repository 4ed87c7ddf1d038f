/*
 * Packs solid mill tool parameters into sequential structs for transfer. Each struct holds a
 * method header, then a header with direction and byte length before each parameter's data, and
 * ends with a return slot. Every public method creates a fresh struct and calls an Init variant
 * that sets the method ID, counts, lengths and directions. It then fills in the channel and offset
 * indexes and any input value, hands the struct by ref to VELRETORInternal.Interface.TransferData,
 * and copies the outputs back. A false transfer returns -1 and leaves ref outputs untouched;
 * otherwise the struct's Return_Data is returned.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	/// <summary>
	/// Builds fixed-layout message buffers for tool data and sends each through
	/// VELRETORInternal.Interface.TransferData, for use when the controller is reached as a remote
	/// client rather than through the native library.
	/// </summary>
	internal class ToolSolidSerialize
	{
		/// <summary>
		/// These are the method IDs written into each header. Each Get ID is odd and its Set
		/// partner is the next even number; 71511 reads all values at once and 71517 serves
		/// SetImport. Editing one changes which operation a buffer requests.
		/// </summary>
		private static UInt32 M_GetToolSolidMill_Type = 71501;
		private static UInt32 M_SetToolSolidMill_Type = 71502;
		private static UInt32 M_GetToolSolidMill_NoseRad = 71503;
		private static UInt32 M_SetToolSolidMill_NoseRad = 71504;
		private static UInt32 M_GetToolSolidMill_CutLength = 71505;
		private static UInt32 M_SetToolSolidMill_CutLength = 71506;
		private static UInt32 M_GetToolSolidMill_NumbOfCuttingEdges = 71507;
		private static UInt32 M_SetToolSolidMill_NumbOfCuttingEdges = 71508;
		private static UInt32 M_GetToolSolidMill_DrillAngle = 71509;
		private static UInt32 M_SetToolSolidMill_DrillAngle = 71510;
		private static UInt32 M_GetToolSolidMill_AllData = 71511;
		private static UInt32 M_GetToolSolidMill_ToolNoseRadWear = 71513;
		private static UInt32 M_SetToolSolidMill_ToolNoseRadWear = 71514;
		private static UInt32 M_GetToolSolidMill_ShankDiam = 71515;
		private static UInt32 M_SetToolSolidMill_ShankDiam = 71516;
		private static UInt32 M_SetToolSolidMill_ImportStartStop = 71517;

		/// <summary>
		/// Sequential layout keeps fields in declaration order, so each _Head lies directly before
		/// its _Data. Reordering fields changes the transferred byte layout.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_71501_71502
		{
			/// <summary>
			/// Carries the operation ID and the parameter count; Init sets that count to 4:
			/// channel, offset, value and return.
			/// </summary>
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData chIndex_Head;
			public int chIndex_Data;
			public InterfaceConfig.sParData offsetIndex_Head;
			public int offsetIndex_Data;
			public InterfaceConfig.sParData Value_Head;
			/// <summary>
			/// Value_Head.Length is set to 4 for this enum field.
			/// </summary>
			public ToolSolid.eToolSolidType Value_Data;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			/// <summary>
			/// Each Init variant calls Init first and only then sets the ID and value direction,
			/// because Init resets Value_Head.Dir to d_in. Calling them in the other order would
			/// lose the override.
			/// </summary>
			public void InitGetType()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_Type;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			public void InitSetType()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_Type;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
			}

			public void InitGetNumbOfCuttingEdges()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_NumbOfCuttingEdges;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			public void InitSetNumbOfCuttingEdges()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_NumbOfCuttingEdges;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			/// <summary>
			/// These are the shared defaults: the index and value headers are inputs with their
			/// byte lengths, and the return header is marked d_ret. Return_Data is preset to -1, so
			/// a result field that is never overwritten reads as -1, the same code a failed
			/// transfer returns.
			/// </summary>
			private void Init()
			{
				MethodID.NumOfParams = 4;
				chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				chIndex_Head.Length = 4;
				offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				offsetIndex_Head.Length = 4;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Value_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// This struct has the same layout as s_71501_71502 but with a double value, so
		/// Value_Head.Length becomes 8. It serves nose radius, cut length, drill angle, nose radius
		/// wear and shank diameter, and only the Init variant chosen decides which of these is
		/// requested.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_71503_71504
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData chIndex_Head;
			public int chIndex_Data;
			public InterfaceConfig.sParData offsetIndex_Head;
			public int offsetIndex_Data;
			public InterfaceConfig.sParData Value_Head;
			public double Value_Data;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			public void InitGetNoseRad()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_NoseRad;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			public void InitSetNoseRad()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_NoseRad;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
			}

			public void InitGetCutLength()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_CutLength;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			public void InitSetCutLength()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_CutLength;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
			}

			public void InitGetDrillAngle()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_DrillAngle;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			public void InitSetDrillAngle()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_DrillAngle;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
			}

			public void InitGetNoseRadWear()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_ToolNoseRadWear;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
			}

			public void InitSetNoseRadWear()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_ToolNoseRadWear;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			public void InitGetShankDiam()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_ShankDiam;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
			}

			public void InitSetShankDiam()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_ShankDiam;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			/// <summary>
			/// This differs from the int-valued Init only in Value_Head.Length being 8 for the
			/// double field.
			/// </summary>
			private void Init()
			{
				MethodID.NumOfParams = 4;
				chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				chIndex_Head.Length = 4;
				offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				offsetIndex_Head.Length = 4;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Value_Head.Length = 8;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// This is the int-valued variant for the number of cutting edges; Value_Head.Length of 4
		/// matches the int field.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_71507_71508
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData chIndex_Head;
			public int chIndex_Data;
			public InterfaceConfig.sParData offsetIndex_Head;
			public int offsetIndex_Data;
			public InterfaceConfig.sParData Value_Head;
			public int Value_Data;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			public void InitGetNumbOfCuttingEdges()
			{
				Init();
				MethodID.MethodID = M_GetToolSolidMill_NumbOfCuttingEdges;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			public void InitSetNumbOfCuttingEdges()
			{
				Init();
				MethodID.MethodID = M_SetToolSolidMill_NumbOfCuttingEdges;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
			}

			private void Init()
			{
				MethodID.NumOfParams = 4;
				chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				chIndex_Head.Length = 4;
				offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				offsetIndex_Head.Length = 4;
				Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Value_Head.Length = 4;
				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// Reads every solid mill value in a single transfer. After the two index inputs come seven
		/// output fields, each with its own header whose length matches its type: 4 for the tool
		/// type and edge count, 8 for each of the five doubles.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_71511
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData chIndex_Head;
			public int chIndex_Data;
			public InterfaceConfig.sParData offsetIndex_Head;
			public int offsetIndex_Data;
			public InterfaceConfig.sParData ToolType_Head;
			public ToolSolid.eToolSolidType ToolType;
			public InterfaceConfig.sParData ToolNoseRad_Head;
			public double ToolNoseRad;
			public InterfaceConfig.sParData CutLength_Head;
			public double CutLength;
			public InterfaceConfig.sParData NumbOfCuttingEdges_Head;
			public int NumbOfCuttingEdges;
			public InterfaceConfig.sParData DrillAngle_Head;
			public double DrillAngle;
			public InterfaceConfig.sParData ToolNoseRadWear_Head;
			public double ToolNoseRadWear;
			public InterfaceConfig.sParData ShankDiam_Head;
			public double ShankDiam;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			/// <summary>
			/// Sets every header itself rather than through a shared Init, and fixes the ID to
			/// M_GetToolSolidMill_AllData, so this buffer is used only by GetAllData.
			/// </summary>
			public void Init()
			{
				MethodID.MethodID = M_GetToolSolidMill_AllData;
				MethodID.NumOfParams = 4;
				chIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				chIndex_Head.Length = 4;
				offsetIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
				offsetIndex_Head.Length = 4;

				ToolType_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ToolType_Head.Length = 4;

				ToolNoseRad_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ToolNoseRad_Head.Length = 8;

				CutLength_Head.Dir = InterfaceConfig.eDataDir.d_out;
				CutLength_Head.Length = 8;

				NumbOfCuttingEdges_Head.Dir = InterfaceConfig.eDataDir.d_out;
				NumbOfCuttingEdges_Head.Length = 4;

				DrillAngle_Head.Dir = InterfaceConfig.eDataDir.d_out;
				DrillAngle_Head.Length = 8;

				ToolNoseRadWear_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ToolNoseRadWear_Head.Length = 8;

				ShankDiam_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ShankDiam_Head.Length = 8;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// This buffer carries only a flag and the return slot, so NumOfParams is 2.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_71517
		{
			public InterfaceConfig.sBuffData MethodID;
			public InterfaceConfig.sParData Stop_Head;
			/// <summary>
			/// MarshalAs U1 keeps the bool to one byte, matching Stop_Head.Length of 1; without it
			/// the bool would marshal as four bytes.
			/// </summary>
			[MarshalAs(UnmanagedType.U1)]
			public bool Stop_Data;
			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			public void Init()
			{
				MethodID.MethodID = M_SetToolSolidMill_ImportStartStop;
				MethodID.NumOfParams = 2;

				Stop_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Stop_Head.Length = 1;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;
				Return_Data = -1;
			}
		}

		/// <summary>
		/// A returned -1 can mean a failed transfer, with Value left untouched, or a -1 in
		/// Return_Data, with Value already overwritten from the buffer.
		/// </summary>
		public static int GetType(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType Value)
		{
			// A new struct on each call means this method keeps no buffer between calls.
			s_71501_71502 Buff = new s_71501_71502();
			Buff.InitGetType();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			// TransferData receives the struct by ref and may overwrite any field, so outputs are
			// read from Buff only after it returns true.
			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			// The value is copied out whenever the transfer succeeds, even if Return_Data then
			// reports an error code.
			Value = Buff.Value_Data;
			return Buff.Return_Data;
		}

		/// <summary>
		/// The value goes into Value_Data before the transfer, and only Return_Data is read back
		/// afterwards.
		/// </summary>
		public static int SetType(int chIndex, int offsetIndex, ToolSolid.eToolSolidType Value)
		{
			s_71501_71502 Buff = new s_71501_71502();
			Buff.InitSetType();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;
			Buff.Value_Data = Value;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}

		/// <summary>
		/// These steps match GetType but use the double buffer. Which quantity is read depends only
		/// on the Init variant, so pairing a getter with the wrong Init would read a different
		/// value without any error.
		/// </summary>
		public static int GetNoseRad(int chIndex, int offsetIndex, ref double Value)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitGetNoseRad();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			Value = Buff.Value_Data;
			return Buff.Return_Data;
		}

		/// <summary>
		/// Value is written into the double slot before the transfer; the eight-byte length set by
		/// Init covers it.
		/// </summary>
		public static int SetNoseRad(int chIndex, int offsetIndex, double Value)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitSetNoseRad();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;
			Buff.Value_Data = Value;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}

		/// <summary>
		/// This takes the same path as GetNoseRad; only InitGetCutLength changes the requested ID.
		/// </summary>
		public static int GetCutLength(int chIndex, int offsetIndex, ref double Value)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitGetCutLength();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			Value = Buff.Value_Data;
			return Buff.Return_Data;
		}

		public static int SetCutLength(int chIndex, int offsetIndex, double Value)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitSetCutLength();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;
			Buff.Value_Data = Value;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}

		/// <summary>
		/// This takes the same path as GetNoseRad, with InitGetDrillAngle selecting the ID.
		/// </summary>
		public static int GetDrillAngle(int chIndex, int offsetIndex, ref double Value)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitGetDrillAngle();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			Value = Buff.Value_Data;
			return Buff.Return_Data;
		}

		public static int SetDrillAngle(int chIndex, int offsetIndex, double Value)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitSetDrillAngle();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;
			Buff.Value_Data = Value;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}

		/// <summary>
		/// This uses s_71507_71508 because the count is an int; the double buffer would give an
		/// eight-byte value slot that does not fit the int parameter.
		/// </summary>
		public static int GetNumbOfCuttingEdges(int chIndex, int offsetIndex, ref int Value)
		{
			s_71507_71508 Buff = new s_71507_71508();
			Buff.InitGetNumbOfCuttingEdges();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			Value = Buff.Value_Data;
			return Buff.Return_Data;
		}

		/// <summary>
		/// The int count is placed in Value_Data before the transfer, and only Return_Data is
		/// returned.
		/// </summary>
		public static int SetNumbOfCuttingEdges(int chIndex, int offsetIndex, int Value)
		{
			s_71507_71508 Buff = new s_71507_71508();
			Buff.InitSetNumbOfCuttingEdges();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;
			Buff.Value_Data = Value;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}

		/// <summary>
		/// oNoseRadWear is assigned only when TransferData returns true, exactly as in GetNoseRad.
		/// </summary>
		public static int GetNoseRadWear(int chIndex, int offsetIndex, ref double oNoseRadWear)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitGetNoseRadWear();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			oNoseRadWear = Buff.Value_Data;
			return Buff.Return_Data;
		}

		/// <summary>
		/// The shank diameter shares the double buffer, with InitGetShankDiam choosing the ID.
		/// </summary>
		public static int GetShankDiam(int chIndex, int offsetIndex, ref double oShankDiam)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitGetShankDiam();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			oShankDiam = Buff.Value_Data;
			return Buff.Return_Data;
		}

		/// <summary>
		/// iNoseRadWear is written into the struct before the transfer; the returned int is
		/// Return_Data or -1 from a failed transfer.
		/// </summary>
		public static int SetNoseRadWear(int chIndex, int offsetIndex, double iNoseRadWear)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitSetNoseRadWear();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;
			Buff.Value_Data = iNoseRadWear;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}

		/// <summary>
		/// This follows SetNoseRadWear, with InitSetShankDiam choosing the ID.
		/// </summary>
		public static int SetShankDiam(int chIndex, int offsetIndex, double iShankDiam)
		{
			s_71503_71504 Buff = new s_71503_71504();
			Buff.InitSetShankDiam();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;
			Buff.Value_Data = iShankDiam;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}

		/// <summary>
		/// Fills all seven outputs from one s_71511 transfer. If TransferData fails, every ref
		/// argument keeps its old value; if it succeeds, all seven are copied even when Return_Data
		/// reports an error.
		/// </summary>
		public static int GetAllData(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType oToolType, ref double oToolNoseRad, ref double oCutLength, ref int oNumbOfCuttingEdges, ref double oDrillAngle,
									 ref double oToolNoseRadWear, ref double oShankDiam)
		{
			s_71511 Buff = new s_71511();
			Buff.Init();
			Buff.chIndex_Data = chIndex;
			Buff.offsetIndex_Data = offsetIndex;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}

			oToolType = Buff.ToolType;
			oToolNoseRad = Buff.ToolNoseRad;
			oCutLength = Buff.CutLength;
			oNumbOfCuttingEdges = Buff.NumbOfCuttingEdges;
			oDrillAngle = Buff.DrillAngle;
			oToolNoseRadWear = Buff.ToolNoseRadWear;
			oShankDiam = Buff.ShankDiam;

			return Buff.Return_Data;
		}

		/// <summary>
		/// Sends iStop as the only input; no channel or offset index is included in this buffer.
		/// </summary>
		public static int SetImport(bool iStop)
		{
			s_71517 Buff = new s_71517();
			Buff.Init();
			Buff.Stop_Data = iStop;

			if (!VELRETORInternal.Interface.TransferData(ref Buff))
			{
				return -1;
			}
			return Buff.Return_Data;
		}
	}
}
