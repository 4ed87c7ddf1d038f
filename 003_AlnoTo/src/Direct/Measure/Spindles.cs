/*
 * Reads spindle status and runs the per-spindle grid-test calls, using the same two transports as
 * Axes. Each public method on Spindles checks Config.HMIClientMode and forwards to
 * SpindlesSerialize in client mode or to the native export in SpindlesDLL otherwise. tSpData is
 * passed by ref and filled in for the given spindle number. Status values and grid-test results
 * reuse Axes.PhysAxStates and Axes.GridTestStat, so any change to those enums affects spindles
 * too.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Measure
{
public class Spindles
  {
  public struct tSpData
    {
    /// <summary>
    /// The fields are in marshalled order, like tAxData, so their order and types decide where the
    /// native side writes each value.
    /// </summary>
    int spNr;
    Axes.PhysAxStates status;
    Double comPos;
    Double actPos;
    Double folErr;
    Double comVel;
    Double command;
    Double posErr;
    Double nSet;
    Double nInt;
    Double nCom;
    Double eCikl;
    int range;
    int    mCode;
    int overR;
    int curVal;
    int myChannel;
    Double syncDiff;
    Double phaseShift;
    byte dispdis;
    double angle;
    byte  ovrDis;
    byte dispCPos;
    byte refOk;
    int  tCode;
    /// <summary>
    /// rndNum is an 8-byte unsigned value, so changing its type moves every field after it.
    /// </summary>
    ulong rndNum;
    double gridShEcikl;
    Double maxePosErr;            // maximum-position error since measurment start

    public int SpNr
      {
      get {return spNr;}
      set {spNr = value;}
      }

    public Axes.PhysAxStates Status
      {
      get {return status;}
      set {status = value;}
      }

    public double ComPos
      {
      get {return comPos;}
      set {comPos = value;}
      }

    public double ActPos
      {
      get {return actPos;}
      set {actPos = value;}
      }

    public double FolErr
      {
      get {return folErr;}
      set {folErr = value;}
      }

    public double ComVel
      {
      get {return comVel;}
      set {comVel = value;}
      }

    public double Command
      {
      get {return command;}
      set {command = value;}
      }

    public double PosErr
      {
      get {return posErr;}
      set {posErr = value;}
      }

    public double NSet
      {
      get {return nSet;}
      set {nSet = value;}
      }

    /// <summary>
    /// The property name differs from the field name, but it reads and writes the field nInt.
    /// </summary>
    public double NAkt
      {
      get {return nInt;}
      set {nInt = value;}
      }

    public double NCom
      {
      get {return nCom;}
      set {nCom = value;}
      }

    public double ECikl
      {
      get {return eCikl;}
      set {eCikl = value;}
      }

    public int Range
      {
      get {return range;}
      set {range = value;}
      }

    public int MCode
      {
      get {return mCode;}
      set {mCode = value;}
      }

    public int OverR
      {
      get {return overR;}
      set {overR = value;}
      }

    public int CurVal
      {
      get {return curVal;}
      set {curVal = value;}
      }

    public int MyChannel
      {
      get { return myChannel; }
      set {myChannel = value; }
      }

    public double SyncDiff
      {
      get {return syncDiff;}
      set {syncDiff = value;}
      }

    public double PhaseShift
      {
      get {return phaseShift;}
      set {phaseShift = value;}
      }

    public bool DispDis
      {
      get {return System.Convert.ToBoolean(dispdis);}
      set {dispdis = System.Convert.ToByte(value);}
      }

    public double Angle
      {
      get {return angle;}
      set {angle = value;}
      }

    public bool OvrDis
      {
      get {return System.Convert.ToBoolean(ovrDis);}
      set {ovrDis = System.Convert.ToByte(value);}
      }

    /// <summary>
    /// DispCPos, RefOk, TCode, RndNum and ECiklGridSh have getters only, so their values only come
    /// from a struct filled by GetSpData.
    /// </summary>
    public bool DispCPos
      {
      get {return System.Convert.ToBoolean(dispCPos);}
      }

    public bool RefOk
      {
      get {return System.Convert.ToBoolean(refOk);}
      }

    public int TCode
      {
      get {return tCode;}
      }

    public ulong RndNum
      {
      get { return rndNum; }
      }

    public double ECiklGridSh
      {
      get { return gridShEcikl; }
      }

    public double MaxePosErr
      {
      get {return maxePosErr;}
      set {maxePosErr = value;}
      }
    }

  /// <summary>
  /// p comes back filled for spindle SpNr, and the return byte is the call's result.
  /// </summary>
  public static byte GetSpData(ref tSpData p, int SpNr)
    {
    if (Config.HMIClientMode == true)
      return SpindlesSerialize.GetSpData(ref p, SpNr);
    else
      return SpindlesDLL.GetSpData(ref p, SpNr);
    }

  /// <summary>
  /// The parameter is called AxNr, but it is passed unchanged as the number of the spindle to test.
  /// </summary>
  public static byte AskSpGridT(int AxNr)
    {
    if (Config.HMIClientMode == true)
      return SpindlesSerialize.AskSpGridT(AxNr);
    else
      return SpindlesDLL.AskSpGridT(AxNr);
    }

  public static Axes.GridTestStat GetSpGridT(int AxNr, ref double pos, ref double imp)
    {
    if (Config.HMIClientMode == true)
      return SpindlesSerialize.GetSpGridT(AxNr, ref pos, ref imp);
    else
      return SpindlesDLL.GetSpGridT(AxNr, ref pos, ref imp);
    }

  public static byte CancelSpGridT(int AxNr)
    {
    if (Config.HMIClientMode == true)
      return SpindlesSerialize.CancelSpGridT(AxNr);
    else
      return SpindlesDLL.CancelSpGridT(AxNr);
    }

  }

/// <summary>
/// Every import binds to NCTrtAx.dll with cdecl, and ref arguments are passed as pointers that the
/// native code fills in.
/// </summary>
internal class SpindlesDLL
  {
  // Entry Command
  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern byte GetSpData(ref Spindles.tSpData p, int SpNr);

  /// <summary>
  /// The grid-test entry points mirror the axis versions and share Axes.GridTestStat as their
  /// result type.
  /// </summary>
  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern byte AskSpGridT(int AxNr);

  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern Axes.GridTestStat GetSpGridT(int AxNr, ref double pos, ref double imp);

  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern byte CancelSpGridT(int AxNr);
  }
}
