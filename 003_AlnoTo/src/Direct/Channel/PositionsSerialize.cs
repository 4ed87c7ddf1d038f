/*
 * Serves the Positions calls when the HMI runs as a client (Positions routes here when
 * Config.HMIClientMode is set) by sending each request as a struct through
 * VELRETORInternal.Interface. Every request struct is laid out sequentially: a method-ID block,
 * then one header and data pair per parameter, then a return header and value. Init fills in the
 * method ID, the parameter count and each header's direction and byte length. Each wrapper creates
 * a struct, runs Init, copies its inputs in, transfers the struct by ref and then copies the
 * results back. If the transfer reports failure, the out values are left untouched and a fixed
 * fallback value is returned. Two array overloads batch several requests into one
 * TransferStatusData call.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	internal class PositionsSerialize
	{
		/// <summary>
		/// The method ID written into MethodID, one per request struct; the IDs in this file run
		/// from 70201 to 70209.
		/// </summary>
		static private uint M_GetOffsetsAndRemaind = 70201;

		/// <summary>
		/// Sequential layout keeps declaration order, so the order of the fields is the byte order
		/// of the message: each _Head sits directly before its _Data and the return pair comes
		/// last, and moving a field changes what is sent.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct s_70201
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ax_Head;
			public Int32 ax_Data;
			public InterfaceConfig.sParData p_Head;
			public Positions.tAxPosOffs p_Data;

			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetOffsetsAndRemaind;
				// NumOfParams counts every header including the return one; here ax, p and Return
				// give 3. The other structs follow the same rule.
				MethodID.NumOfParams = 3;

				ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// Length is the byte size of the data field that follows: 4 for Int32, 1 for a
				// byte or an I1 bool, 8 for a double.
				ax_Head.Length = 4;

				p_Head.Dir = InterfaceConfig.eDataDir.d_in;
				// Sizeof gives 8 * 7 = 56, the size of the seven doubles in tAxPosOffs.
				p_Head.Length = p_Data.Sizeof;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				Return_Data = (byte)0;
			}
		}

		public static byte GetOffsetsAndRemaind(int ax, ref Positions.tAxPosOffs oAxisCoords)
		{
			s_70201 msg = new s_70201();
			// Init must run before the transfer, or the method ID, the parameter count and the
			// header lengths stay zero.
			msg.Init();
			// Input data
			msg.ax_Data = ax;
			// The caller's struct is sent as it is and then replaced by whatever comes back in
			// p_Data.
			msg.p_Data = oAxisCoords; // din

			// Transferdata
			if (!VELRETORInternal.Interface.TransferData<s_70201>(ref msg))
			{
				// On a failed transfer this returns 0 and leaves oAxisCoords as the caller passed
				// it.
				return (byte)0;
			}

			// Return optional data 
			oAxisCoords = msg.p_Data; // dout

			return msg.Return_Data; // return
		}

		/// <summary>
		/// Batch form: one message per element of oMultiAxisCoords, with axis i taken from tAxi[i],
		/// all sent in a single TransferStatusData call. For example, three entries give three
		/// messages and a byte[3] of return codes.
		/// </summary>
		public static byte[] GetOffsetsAndRemaind(int[] tAxi, ref Positions.tAxPosOffs[] oMultiAxisCoords)
		{
			// The count comes from oMultiAxisCoords, so tAxi needs at least as many entries or
			// indexing it throws.
			int iNrOfMsgToSend = oMultiAxisCoords.Length;
			s_70201[] msg = new s_70201[iNrOfMsgToSend];
			for (int i = 0; i < iNrOfMsgToSend; i++)
			{
				msg[i] = new s_70201();
				msg[i].Init();
				// Input data
				msg[i].ax_Data = tAxi[i];
				msg[i].p_Data = oMultiAxisCoords[i]; // din
			}

			// Transferdata
			if (!VELRETORInternal.Interface.TransferStatusData<s_70201>(ref msg))
			{
				// Returns null rather than a status array when the batch transfer fails;
				// oMultiAxisCoords is then not updated.
				return null;
			}

			byte[] oStat = new byte[iNrOfMsgToSend];
			// Return optional data 
			for (int i = 0; i < iNrOfMsgToSend; i++)
			{
				// Results are copied back by position, so entry i of both arrays belongs to
				// request i.
				oMultiAxisCoords[i] = msg[i].p_Data; // dout
				oStat[i] = msg[i].Return_Data; // return
			}

			return oStat;
		}

		//
		// GetAxisNumber
		//

		static private uint M_GetAxisNumber = 70202;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70202
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetAxisNumber;
				// The channel and the return value give 2 headers.
				MethodID.NumOfParams = 2;

				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;

				Return_Data = 0;
			}
		}

		// method HMI -> NCK
		public static int GetAxisNumber(int ch)
		{
			// Local variables
			s_70202 msg = new s_70202();
			msg.Init();
			// Input data
			msg.ch_Data = ch; // din

			if (!VELRETORInternal.Interface.TransferData<s_70202>(ref msg))
			{
				// A failed transfer returns 0, the same value as a channel reporting no axes.
				return 0;
			}

			// return
			return msg.Return_Data;
		}

		//
		// GetAxisProp
		//

		static private uint M_GetAxisProp = 70203;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70203
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData Ax_Head;
			public Int32 Ax_Data;

			public InterfaceConfig.sParData phys_Head;
			public Int32 phys_Data;

			public InterfaceConfig.sParData physOr_Head;
			public Int32 physOr_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.I1)]
			public bool Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetAxisProp;
				MethodID.NumOfParams = 5;

				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

				Ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
				Ax_Head.Length = 4;

				// phys and physOr are marked d_out, yet the wrapper still copies the caller's
				// values into them before sending.
				phys_Head.Dir = InterfaceConfig.eDataDir.d_out;
				phys_Head.Length = 4;

				physOr_Head.Dir = InterfaceConfig.eDataDir.d_out;
				physOr_Head.Length = 4;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				Return_Data = false;
			}
		}

		// method: GetAxisProp
		public static bool GetAxisProp(int ch, int Ax, ref int phys, ref int physOrigin)
		{
			// Local variables
			s_70203 msg = new s_70203();
			msg.Init();
			// Input data
			msg.ch_Data = ch; // din
			msg.Ax_Data = Ax; // din
			msg.phys_Data = phys; // din
			msg.physOr_Data = physOrigin; // din

			// On failure this returns false and leaves phys and physOrigin unchanged.
			if (!VELRETORInternal.Interface.TransferData<s_70203>(ref msg))
			{
				return false;
			}

			// Return optional data 
			phys = msg.phys_Data; // dout
			physOrigin = msg.physOr_Data; // dout

			// return
			return msg.Return_Data;
		}

		//
		// GetAxisChange
		//

		static private uint M_GetAxisChange = 70204;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70204
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.I1)]
			public bool Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetAxisChange;
				MethodID.NumOfParams = 2;

				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				Return_Data = false;
			}
		}

		// method HMI -> NCK
		public static bool GetAxisChange(int ch)
		{
			// Local variables
			s_70204 msg = new s_70204();
			msg.Init();
			// Input data
			msg.ch_Data = ch; // din

			// This single-message call goes through TransferStatusData, while the other
			// single-message calls in this file use TransferData.
			if (!VELRETORInternal.Interface.TransferStatusData<s_70204>(ref msg))
			{
				return false;
			}

			// return
			return msg.Return_Data;
		}

		//
		// GetTouchPosition
		//

		static private uint M_GetTouchPosition = 70205;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70205
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData ax_Head;
			public Int32 ax_Data;

			public InterfaceConfig.sParData dir_Head;
			[MarshalAs(UnmanagedType.I1)]
			public bool dir_Data;

			public InterfaceConfig.sParData val_Head;
			public Double val_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.I1)]
			public bool Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetTouchPosition;
				MethodID.NumOfParams = 5;

				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

				ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ax_Head.Length = 4;

				// dir and val are marked d_in, but the wrapper copies both back to the caller
				// after a successful transfer.
				dir_Head.Dir = InterfaceConfig.eDataDir.d_in;
				dir_Head.Length = 1;

				val_Head.Dir = InterfaceConfig.eDataDir.d_in;
				val_Head.Length = 8;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				Return_Data = false;
			}
		}

		// method: GetTouchPosition
		public static bool GetTouchPosition(int ch, int ax, ref bool dir, ref Double val)
		{
			// Local variables
			s_70205 msg = new s_70205();
			msg.Init();
			// Input data
			msg.ch_Data = ch; // din
			msg.ax_Data = ax; // din
			msg.dir_Data = dir; // din
			msg.val_Data = val; // din

			if (!VELRETORInternal.Interface.TransferData<s_70205>(ref msg))
			{
				return false;
			}

			// Return optional data 
			dir = msg.dir_Data; // dout
			val = msg.val_Data; // dout

			// return
			return msg.Return_Data;
		}

		//
		// GetPolarAxisIndex
		//

		static private uint M_GetPolarAxisIndex = 70206;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70206
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData ax1_Head;
			public Int32 ax1_Data;

			public InterfaceConfig.sParData ax2_Head;
			public Int32 ax2_Data;

			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetPolarAxisIndex;
				MethodID.NumOfParams = 4;

				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

				ax1_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ax1_Head.Length = 4;

				ax2_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ax2_Head.Length = 4;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				Return_Data = 0;
			}
		}

		public static byte GetPolarAxisIndex(int ch, ref int ax1, ref int ax2)
		{
			// Local variables
			s_70206 msg = new s_70206();
			msg.Init();
			// Input data
			msg.ch_Data = ch; // din
			msg.ax1_Data = ax1; // din
			msg.ax2_Data = ax2; // din

			if (!VELRETORInternal.Interface.TransferData<s_70206>(ref msg))
			{
				// Returns 0 on transfer failure; ax1 and ax2 keep the caller's values.
				return (byte)0;
			}

			// Return optional data 
			ax1 = msg.ax1_Data; // dout
			ax2 = msg.ax2_Data; // dout

			// return
			return msg.Return_Data;
		}

		//
		// GetCylindricalAxisIndex
		//

		static private uint M_GetCylindricalAxisIndex = 70207;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70207
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData cylSize_Head;
			public Double cylSize_Data;

			public InterfaceConfig.sParData ax1_Head;
			public Int32 ax1_Data;

			public InterfaceConfig.sParData ax2_Head;
			public Int32 ax2_Data;

			public InterfaceConfig.sParData Return_Head;
			public byte Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetCylindricalAxisIndex;
				MethodID.NumOfParams = 5;

				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

				// cylSize, ax1 and ax2 are all marked d_out and are all copied back by the
				// wrapper.
				cylSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
				cylSize_Head.Length = 8;

				ax1_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax1_Head.Length = 4;

				ax2_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax2_Head.Length = 4;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				Return_Data = 0;
			}
		}

		public static byte GetCylindricalAxisIndex(int ch, ref Double cylSize, ref int ax1, ref int ax2)
		{
			// Local variables
			s_70207 msg = new s_70207();
			msg.Init();
			// Input data
			msg.ch_Data = ch; // din
			msg.cylSize_Data = cylSize; // din
			msg.ax1_Data = ax1; // din
			msg.ax2_Data = ax2; // din

			if (!VELRETORInternal.Interface.TransferData<s_70207>(ref msg))
			{
				// Returns 255 on transfer failure, where GetPolarAxisIndex returns 0; cylSize, ax1
				// and ax2 stay unchanged.
				return (byte)255;
			}

			// Return optional data 
			ax1 = msg.ax1_Data; // dout
			ax2 = msg.ax2_Data; // dout
			cylSize = msg.cylSize_Data; // dout

			// return
			return msg.Return_Data;
		}

		//
		// GetBasicRotationInfo
		//

		static private uint M_GetBasicRotationInfo = 70208;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70208
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ch_Head;
			public Int32 ch_Data;

			public InterfaceConfig.sParData rotVal_Head;
			public Double rotVal_Data;

			public InterfaceConfig.sParData ax1_Head;
			public Int32 ax1_Data;

			public InterfaceConfig.sParData ax2_Head;
			public Int32 ax2_Data;

			public InterfaceConfig.sParData Return_Head;
			[MarshalAs(UnmanagedType.I1)]
			public bool Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetBasicRotationInfo;
				MethodID.NumOfParams = 5;

				ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ch_Head.Length = 4;

				// rotVal, ax1 and ax2 are marked d_out, matching the three values the wrapper
				// copies back.
				rotVal_Head.Dir = InterfaceConfig.eDataDir.d_out;
				rotVal_Head.Length = 8;

				ax1_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax1_Head.Length = 4;

				ax2_Head.Dir = InterfaceConfig.eDataDir.d_out;
				ax2_Head.Length = 4;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 1;

				Return_Data = false;
			}
		}

		public static bool GetBasicRotationInfo(int ch, ref Double rotVal, ref int ax1, ref int ax2)
		{
			// Local variables
			s_70208 msg = new s_70208();
			msg.Init();
			// Input data
			msg.ch_Data = ch; // din
			msg.rotVal_Data = rotVal; // din
			msg.ax1_Data = ax1; // din
			msg.ax2_Data = ax2; // din

			if (!VELRETORInternal.Interface.TransferData<s_70208>(ref msg))
			{
				// On failure this returns false and leaves rotVal, ax1 and ax2 as they were.
				return false;
			}

			// Return optional data 
			ax1 = msg.ax1_Data; // dout
			ax2 = msg.ax2_Data; // dout
			rotVal = msg.rotVal_Data; // dout

			// return
			return msg.Return_Data;
		}

		//
		// GetAxisPosition
		//

		static private uint M_GetAxisPosition = 70209;

		// method struct
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct s_70209
		{
			public InterfaceConfig.sBuffData MethodID;

			public InterfaceConfig.sParData ChIdx_Head;
			public Int32 ChIdx_Data;

			public InterfaceConfig.sParData AxisIdx_Head;
			public Int32 AxisIdx_Data;

			public InterfaceConfig.sParData AxAllDat_Head;
			public Positions.sAxisData AxAllDat;

			public InterfaceConfig.sParData Return_Head;
			public int Return_Data;

			// setup of eRun method call
			public void Init()
			{
				MethodID.MethodID = M_GetAxisPosition;
				// ChIdx, AxisIdx, AxAllDat and the return give 4.
				MethodID.NumOfParams = 4;

				ChIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				ChIdx_Head.Length = 4;
				// These defaults are always overwritten by the wrapper's channel and axis
				// arguments before sending.
				ChIdx_Data = -1;

				AxisIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
				AxisIdx_Head.Length = 4;
				AxisIdx_Data = 0;

				AxAllDat_Head.Dir = InterfaceConfig.eDataDir.d_out;
				AxAllDat_Head.Length = 112;

				Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
				Return_Head.Length = 4;

				// -1 here matches the value GetAxisPosition returns when the transfer fails.
				Return_Data = -1;
			}
		}

		public static int GetAxisPosition(int iChIdx, int iAxIdx, ref Positions.sAxisData oAxPositions)
		{
			// Local variables
			s_70209 msg = new s_70209();
			msg.Init();
			// Input data
			msg.ChIdx_Data = iChIdx; // din
			msg.AxisIdx_Data = iAxIdx; // din

			if (!VELRETORInternal.Interface.TransferData<s_70209>(ref msg))
			{
				// -1 does not appear among the result codes listed on Positions.GetAxisPosition,
				// so it marks a failed transfer.
				return -1;
			}

			// Return optional data 
			oAxPositions = msg.AxAllDat; // dout

			// return
			return msg.Return_Data;
		}

		/// <summary>
		/// Batch form: the number of messages is the shortest of the three arrays. For example,
		/// lengths 4, 3 and 5 give 3 messages and an int[3] of return codes.
		/// </summary>
		public static int[] GetAxisPosition(int[] iChIdx, int[] iAxIdx, ref Positions.sAxisData[] oAxPositions)
		{
			int iCount = System.Math.Min(iChIdx.Length, System.Math.Min(iAxIdx.Length, oAxPositions.Length));
			s_70209[] msg = new s_70209[iCount];
			for (int i = 0; i < iCount; i++)
			{
				msg[i] = new s_70209();
				msg[i].Init();
				// Input data
				msg[i].ChIdx_Data = iChIdx[i]; // din
				msg[i].AxisIdx_Data = iAxIdx[i]; // din
				// Each message carries the caller's current struct at the same position as its
				// input.
				msg[i].AxAllDat = oAxPositions[i];  // din
			}

			// Transferdata
			if (!VELRETORInternal.Interface.TransferStatusData<s_70209>(ref msg))
			{
				// Returns null on transfer failure, and oAxPositions is not touched.
				return null;
			}

			int[] oStat = new int[iCount];

			// Return optional data 
			for (int i = 0; i < iCount; i++)
			{
				if (iAxIdx[i] >= 0 && iAxIdx[i] < oAxPositions.Length)
					oAxPositions[iAxIdx[i]] = msg[i].AxAllDat;  // dout
				// and return
				oStat[i] = msg[i].Return_Data; // return
			}

			// Holds one return code per message, in request order.
			return oStat;
		}
	} // class
}
