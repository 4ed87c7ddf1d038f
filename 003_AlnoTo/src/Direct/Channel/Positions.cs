using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
	/// <summary>
	/// Public entry point. Each call routes to the serialized remote path when Config.HMIClientMode
	/// is set, otherwise to the native library, with the same arguments on both paths.
	/// </summary>
	public class Positions
	{
		/// <summary>
		/// Result codes of the calls below (GetAxisPosition lists them): 1 = executed.
		/// </summary>
		public enum eChError
		{
			NoError = 1
		}

		/// <summary>Returns axis offsets (common offset and exact stop offset)</summary>
		/// <param name="ax">logical axis number</param>
		/// <param name="oAxisCoords"> structure containting axes offsets and remaind </param>
		/// <returns>
		/// 0 - Command not released
		/// 1 - Data available
		/// 2 - Data not available
		/// 3 - Axis - parameter not correct
		/// 20 - Common error
		/// </returns>
		public static byte GetOffsetsAndRemaind(int ax, ref tAxPosOffs oAxisCoords)
		{
			// Client mode is checked on every call, so the mode can change at runtime without any
			// cached routing.
			if (Config.HMIClientMode)
				return PositionsSerialize.GetOffsetsAndRemaind(ax, ref oAxisCoords);

			return PositionsDLL.GetOffsetsAndRemaind(ax, ref oAxisCoords);
		}

		/// <summary>
		/// Axis properties (physical number and original physical number)
		/// </summary>
		/// <param name="ch">Channel 1...x</param>
		/// <param name="Ax">Axis 1...x</param>
		/// <returns></returns>
		public static bool GetAxisProp(int ch, int Ax, ref int phys, ref int physOrigin)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetAxisProp(ch, Ax, ref phys, ref physOrigin);

			return PositionsDLL.GetAxisProp(ch, Ax, ref phys, ref physOrigin);
		}

		/// <summary>
		/// Return axis numbers of a given channel
		/// </summary>
		/// <param name="ch">Channel 1...x</param>
		/// <returns>Number of axes</returns>
		public static int GetAxisNumber(int ch)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetAxisNumber(ch);

			return PositionsDLL.GetAxisNumber(ch);
		}

		/// <summary>
		/// Axes change counter
		/// </summary>
		/// <param name="ch">Channel</param>
		/// <returns>true when counter changed (new axes avaiable)</returns>
		public static bool GetAxisChange(int ch)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetAxisChange(ch);

			return PositionsDLL.GetAxisChange(ch);
		}

		/// <summary>
		/// Returns axis touch position (reference point)
		/// </summary>
		/// <param name="ch">Channel</param>
		/// <param name="ax">logical axis number</param>
		/// <param name="dir">touch direction (+ or -)</param>
		/// <param name="val">touch position</param>
		/// <returns>valid</returns>
		public static bool GetTouchPosition(int ch, int ax, ref bool dir, ref Double val)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetTouchPosition(ch, ax, ref dir, ref val);

			return PositionsDLL.GetTouchPosition(ch, ax, ref dir, ref val);
		}

		/// <summary>
		/// Returns polar axis index
		/// </summary>
		/// <param name="ch">Channel</param>
		/// <param name="ax1">axis index 1</param>
		/// <param name="ax2">axis index 2</param>
		/// <returns>valid</returns>
		public static byte GetPolarAxisIndex(int ch, ref int ax1, ref int ax2)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetPolarAxisIndex(ch, ref ax1, ref ax2);

			return PositionsDLL.GetPolarAxisIndex(ch, ref ax1, ref ax2);
		}

		/// <summary>
		/// Returns cylindrical axis index
		/// </summary>
		/// <param name="ch">Channel</param>
		/// <param name="cylSize">cylinder radius</param>
		/// <param name="ax1">axis index 1</param>
		/// <param name="ax2">axis index 2</param>
		/// <returns>valid</returns>
		public static byte GetCylindricalAxisIndex(int ch, ref Double cylSize, ref int ax1, ref int ax2)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetCylindricalAxisIndex(ch, ref cylSize, ref ax1, ref ax2);

			return PositionsDLL.GetCylindricalAxisIndex(ch, ref cylSize, ref ax1, ref ax2);
		}

		/// <summary>
		/// Returns basic rotation info
		/// </summary>
		/// <param name="ch">Channel</param>
		/// <param name="rotVal">rotation value</param>
		/// <param name="ax1">axis index 1</param>
		/// <param name="ax2">axis index 2</param>
		/// <returns>valid</returns>
		public static bool GetBasicRotationInfo(int ch, ref Double rotVal, ref int ax1, ref int ax2)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetBasicRotationInfo(ch, ref rotVal, ref ax1, ref ax2);

			return PositionsDLL.GetBasicRotationInfo(ch, ref rotVal, ref ax1, ref ax2);
		}

		/// <summary>
		/// Returns axis values of a machine axis
		/// </summary>
		/// <param name="iChIdx">channel index (1...n). -1 for active channel (automatic / mda)</param>
		/// <param name="iAxIdx">machine axis index (1...n)</param>
		/// <param name="oAxPositions">struct containing machine axis values</param>
		/// <returns>
		/// 97: No axes data determined (validation required)
		/// 98: No axes data after PowerOn
		/// 10: HDS uninitialized
		/// 11: KIS service is deactivated
		/// 12: Axes data not ready
		/// 13: Axes data not addressed
		/// 14: Parameter error
		/// 15: Machine axis unknown for user interface
		/// 1: Command executed successfully
		/// </returns>
		public static int GetAxisPosition(int iChIdx, int iAxIdx, ref sAxisData oAxPositions)
		{
			if (Config.HMIClientMode)
				return PositionsSerialize.GetAxisPosition(iChIdx, iAxIdx, ref oAxPositions);

			return PositionsDLL.GetAxisPosition(iChIdx, iAxIdx, ref oAxPositions);
		}

		//
		// structure
		//

		/// <summary>
		/// Structure axes offsets and remaind 
		/// </summary>
		public struct tAxPosOffs
		{
			/// <summary>
			/// Layout must match the native struct exactly: seven doubles, no padding. It carries
			/// no StructLayout attribute, so it uses C#'s default sequential layout for structs.
			/// </summary>
			public double iNullPoint;   // japh.Null_Punkt			axis offset NP
			public double iLengthCorr;  // japh.Res_Wert				length tool wear
			public double iRadiusCorr;  // japh.Radius_Verschl		radius tool wear
			public double iAbsPosition; // japh.Abs_Mass				PA axis coord inc offsets
			public double iNullShift;   // japh.Wegallee				NS fine adjustment shift
			public double NullSet;      // japh.Null_Set				NP for paths cos + TOA
			public double iEndPosition; // japh.Ziel_Mass				Target position axis

			/// <summary>
			/// 7 doubles × 8 bytes = 56; used as the message length in client mode and must be
			/// updated whenever a field changes.
			/// </summary>
			public int Sizeof { get { return 8 * 7; } }
		}

		/// <summary>
		/// axis offsets and remaind structure
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct sAxisData
		{
			/// <summary>Absolute-value channel: Actual position </summary>
			public double AbsAxPar_ActPos;

			/// <summary>Absolute-value channel: Remaining distance to go</summary>
			public double AbsAxPar_DistToGo;

			/// <summary>Absolute-value channel: Target position</summary>
			public double AbsAxPar_EndPos;

			/// <summary>Absolute-value channel: Radius offset </summary>
			public double AbsAxPar_ToolRadCorr;

			/// <summary>Actual length compensation in the direction of the abscissa</summary>
			public double ActLengthCorr;

			/// <summary>Cartesian: Actual position</summary>
			public double Cartesian_ActPos;

			/// <summary>Cartesian: Remaining distance to go</summary>
			public double Cartesian_DistToGo;

			/// <summary>Cartesian: Target position</summary>
			public double Cartesian_EndPos;

			/// <summary>Abs5D: Actual position</summary>
			public double Abs5D_ActPos;

			/// <summary>Abs5D: Remaining distance to go</summary>
			public double Abs5D_DistToGo;

			/// <summary>Abs5D: Target position</summary>
			public double Abs5D_EndPos;

			/// <summary>Abs5D: Offset tool radius</summary>
			public double Abs5D_ToolRadCorr;

			/// <summary>Machine: Actual position</summary>
			public double Machine_ActPos;

			/// <summary>Machine: Remaining distance to go</summary>
			public double Machine_DistToGo;

			/// <summary>Machine: Target position</summary>
			public double Machine_EndPos;

			/// <summary>Measuring: Command position</summary>
			public double Meas_ComPos;

			/// <summary>Measuring: Command speed</summary>
			public double Meas_ComVel;

			/// <summary>Software limit switch: Positive axis direction</summary>
			public double LimitPos;

			/// <summary>Software limit switch: Negative axis direction</summary>
			public double LimitNeg;

			/// <summary>PLC axis is concomitantly traversing and is ready</summary>
			[MarshalAs(UnmanagedType.I1)]
			public bool IsPlcAxis;
		}
	}
}
