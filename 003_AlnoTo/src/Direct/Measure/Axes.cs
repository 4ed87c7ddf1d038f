/*
 * Reads per-axis status from the numerical control and runs the per-axis grid-test calls through
 * one of two transports. Each public static method on Axes checks Config.HMIClientMode. When it is
 * true, the call goes through AxesSerialize, which packs the arguments into a sequential packet
 * and sends it through VELRETORInternal.Interface. Otherwise it calls the native export of the
 * same name in AxesDLL. tAxData and tAxInfo are passed by ref so the other side can fill them in.
 * No state is kept between calls: every call builds a fresh packet, and a failed transfer returns
 * a zero-like value and leaves the ref arguments as they were.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Measure
{
public class Axes
  {
  // Data structure

  public struct tAxData
    {
    /// <summary>
    /// The fields stay private and are declared in the order the struct is marshalled, because a C#
    /// struct defaults to sequential layout. Adding, removing, reordering or retyping a field
    /// shifts every later field the other side writes and also changes Marshal.SizeOf, which
    /// s_60102 sends as the packet length.
    /// </summary>
    int  axNr;
    PhysAxStates status;
    Double comPos;
    Double actPos ;
    Double folErr;
    Double comVel;
    Double command;
    Double posErr;
    Double   tach;
    Double rotPos ;
    Double perPos;                // Incremental Encoder Position
    Double mSDiff;
    byte refOk;
    byte mtnDis;
    int curVal;
    double phaseVal;
    double circVal;
    byte   diam;
    byte visible;
    byte rotary;
    double tachReal;
    byte lck;
    int supMaster;                // supressed master-axis (obsolete)
    int mmi;                      // more masters info
    int msu;                      // master in synchro-unit
    byte posSave;                  // Position needs to be safed
    byte plcAxis;                 // axis is controled by plc (stop movement, reset-pos)
    Double dualPosErr;
    double dualPosVal;
    Double maxePosErr;            // maximum-position error since measurment start
    double calcPos;
    /// <summary>
    /// This is a 4-byte float, unlike the doubles around it, so its type has to stay float to keep
    /// the offsets of the fields after it.
    /// </summary>
    float  torqueLimit;
    public double compBacklashVal;
    public  double compPitchVal;
    public double compStraightVal;
    double compGradVal;
    public double comp5DVal;

    public int AxNr
      {
      get {return axNr;}
      set {axNr = value;}
      }

    public PhysAxStates Status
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


    public double Tach
      {
      get {return tach;}
      set {tach = value;}
      }

    public double RotPos
      {
      get {return rotPos;}
      set {rotPos = value;}
      }

    public double PerPos
      {
      get {return perPos;}
      set {perPos = value;}
      }

    public double MSDiff
      {
      get {return mSDiff;}
      set {mSDiff = value;}
      }

    /// <summary>
    /// Flags are stored as single bytes for the layout and exposed as bool: any nonzero byte reads
    /// as true, and setting true writes 1 and false writes 0.
    /// </summary>
    public bool RefOk
      {
      get {return System.Convert.ToBoolean(refOk);}
      set {refOk = System.Convert.ToByte(value);}
      }

    public byte MtnDis
      {
      get {return mtnDis;}
      set {mtnDis = value;}
      }

    public int CurVal
      {
      get {return curVal;}
      set {curVal = value;}
      }

    public double PhaseVal
      {
      get {return phaseVal;}
      set {phaseVal = value;}
      }

    public double CircVal
      {
      get {return circVal;}
      set {circVal = value;}
      }

    public bool Diam
      {
      get {return System.Convert.ToBoolean(diam);}
      set {diam = System.Convert.ToByte(value);}
      }

    public bool Visible
      {
      get {return System.Convert.ToBoolean(visible);}
      set {visible = System.Convert.ToByte(value);}
      }

    public bool Rotary
      {
      get {return System.Convert.ToBoolean(rotary);}
      set {rotary = System.Convert.ToByte(value);}
      }

    /// <summary>
    /// There is no setter, so this value only ever comes from a filled-in struct.
    /// </summary>
    public double TachReal
      {
      get {return tachReal;}
      }

    public bool Lock
      {
      get {return System.Convert.ToBoolean(lck);}
      set {lck = System.Convert.ToByte(value);}
      }

    public int SupMaster
      {
      get {return supMaster;}
      set {supMaster = value;}
      }

    public int MMI
      {
      get {return mmi;}
      set {mmi = value;}
      }

    public int MSU
      {
      get {return msu;}
      set {msu = value;}
      }

    public bool NeedSave
      {
      get {return System.Convert.ToBoolean(posSave);}
      set {posSave = System.Convert.ToByte(value);}
      }

    public bool PLCAxis
      {
      get {return System.Convert.ToBoolean(plcAxis);}
      set {plcAxis = System.Convert.ToByte(value);}
      }

    public double DualPosErr
      {
      get {return dualPosErr;}
      set {dualPosErr = value;}
      }

    public double DualPosVal
      {
      get {return dualPosVal;}
      set {dualPosVal = value;}
      }

    public double MaxePosErr
      {
      get {return maxePosErr;}
      set {maxePosErr = value;}
      }

    public double CalcPos
      {
      get {return calcPos;}
      set {calcPos = value;}
      }

    public float TorqueLimit
      {
      get {return torqueLimit;}
      set {torqueLimit = value;}
      }

    public double CompBacklashVal
      {
      get {return compBacklashVal;}
      set {compBacklashVal = value;}
      }

    public double CompPitchVal
      {
      get {return compPitchVal;}
      set {compPitchVal = value;}
      }

    public double CompStraightVal
      {
      get {return compStraightVal;}
      set {compStraightVal = value;}
      }

    public double Comp5DVal
      {
      get {return comp5DVal;}
      set {comp5DVal = value;}
      }
    }

  /// <summary>
  /// The values run from TestEnd = 0 to WaitSecond = 4, so a zero-initialised result reads as
  /// TestEnd.
  /// </summary>
  public enum GridTestStat {TestEnd, Request, WaitFirst, Request2, WaitSecond};
  /// <summary>
  /// The numbers must match the codes the native side writes into Status, and they don't follow the
  /// listing order: AxLoopOpen is 2 and AxAlarm is 3 although AxAlarm is listed first, and
  /// AxNotUsed continues from AxDisabled = 4, so it is 5, and AxSyncErr ends at 9.
  /// </summary>
  public enum PhysAxStates
    {
    AxVirtual,                // virtuelle Achse
    AxLoopClosed,             // Achse im geschlossenen Regelkreis
    AxAlarm = 3,              // Alarm vorhanden
    AxLoopOpen = 2,           // Achse im offenen Regelkreis
    AxDisabled = 4,           // Achse wegen Regelkreisfehler nicht benutzbar
    AxNotUsed ,               // Achse nicht vorhanden
    AxFeedbErr ,              // Encoder-Überwachung angeschlagen
    AxServoErr ,              // Fehler bei Servo-Überwachung
    AxMeasErr,                // Lageerfassung
    AxSyncErr
    };

  /// <summary>
  /// The field order is the layout GetAxInfo fills, and s_60107 sends its size with Marshal.SizeOf,
  /// so changing a field changes the packet.
  /// </summary>
  public struct tAxInfo
    {
    public PhysAxStates Status;
    public Double Destination;
    public Double Position;
    public Double Lag;
    public Double Test;
    }

  /// <summary>
  /// p goes in by ref and comes back filled for axis AxNr. In client mode it travels over the
  /// status-data channel; the return byte is the other side's result, or 0 if the transfer failed.
  /// </summary>
  public static byte GetAxData(ref tAxData p, int AxNr)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.GetAxData(ref p, AxNr, false);
    else
      return AxesDLL.GetAxData(ref p, AxNr);
    }

  /// <summary>
  /// This matches GetAxData except that client mode uses the collision-data channel. In direct mode
  /// the two are the same native call.
  /// </summary>
  public static byte GetAxDataForColl(ref tAxData p, int AxNr)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.GetAxData(ref p, AxNr, true);
    else
      return AxesDLL.GetAxData(ref p, AxNr);
    }

  /// <summary>
  /// AskAxGridT, GetAxGridT and CancelAxGridT are forwarded one by one with only the axis number in
  /// common. Nothing here tracks whether a grid test is running, so the calls can come in any
  /// order.
  /// </summary>
  public static byte AskAxGridT(int AxNr)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.AskAxGridT(AxNr);
    else
      return AxesDLL.AskAxGridT(AxNr);
    }

  public static GridTestStat GetAxGridT(int AxNr, ref double pos, ref double imp)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.GetAxGridT(AxNr, ref pos, ref imp);
    else
      return AxesDLL.GetAxGridT(AxNr, ref pos, ref imp);
    }

  public static byte CancelAxGridT(int AxNr)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.CancelAxGridT(AxNr);
    else
      return AxesDLL.CancelAxGridT(AxNr);
    }

  /// <summary>
  /// In C#, long is 64-bit, which matches the 8-byte length that s_60101 declares for pos.
  /// </summary>
  public static byte GetNDatPos(ref long pos, int idx)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.GetNDatPos(ref pos, idx);
    else
      return AxesDLL.GetNDatPos(ref pos , idx);
    }

  /// <summary>
  /// In direct mode this is the one call bound to NCTrt.dll rather than NCTrtAx.dll.
  /// </summary>
  public static char GetAxInfo(ref tAxInfo p, int AxNr)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.GetAxInfo(ref p, AxNr);
    else
      return AxesDLL.GetAxInfo(ref p, AxNr);
    }

  public static bool EnableAxisSimMode(bool set)
    {
    if (Config.HMIClientMode == true)
      return AxesSerialize.EnableAxisSimMode(set);
    else
      return AxesDLL.EnableAxisSimMode(set);
    }

  }

/// <summary>
/// Each entry point uses the cdecl convention. Structs and doubles passed by ref are handed over as
/// pointers, so the native code writes straight into the caller's variables.
/// </summary>
internal class AxesDLL
  {
  // Entry Command
  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern byte GetNDatPos(ref long pos , int idx);

  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern byte GetAxData(ref Axes.tAxData p, int AxNr);

  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern byte AskAxGridT(int AxNr);

  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern Axes.GridTestStat GetAxGridT(int AxNr, ref double pos, ref double imp);

  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern byte CancelAxGridT(int AxNr);

  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern void ltestc(ref double valuec, ref double valuel, ref double value3, int id);

  /// <summary>
  /// GetAxInfo loads from NCTrt.dll, so both native libraries must be loadable in direct mode.
  /// </summary>
  [DllImport("NCTrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  public static extern char GetAxInfo(ref Axes.tAxInfo p, int AxNr);

  /// <summary>
  /// U1 marshals the bool return and argument as one byte, not the four-byte Win32 BOOL that .NET
  /// assumes by default.
  /// </summary>
  [DllImport("NCTrtAx.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  public static extern bool EnableAxisSimMode(bool set);
  }

/// <summary>
/// Each s_601xx struct is one remote call laid out in memory. A method ID block comes first, then a
/// header (direction and byte length) and a data field for each argument in order, then the return
/// header and data. The Transfer methods send the struct and copy the answer back into it, which is
/// why the wrappers read results out of d afterwards.
/// </summary>
internal class AxesSerialize
  {
    /// <summary>
    /// Each struct name matches the method ID its Init writes, so a new call needs a new ID
    /// constant and a struct named after it.
    /// </summary>
    static uint M_GetNDatPos = 60101;
    static uint M_GetAxData = 60102;
    static uint M_AskAxGridT = 60103;
    static uint M_GetAxGridT = 60104;
    static uint M_CancelAxGridT = 60105;
    static uint M_ltestc = 60106;
    static uint M_GetAxInfo = 60107;
    static uint M_SetEnableAxisSimMode = 60108;

    /// <summary>
    /// pos and idx are written as inputs, and the single return byte comes back in Return_Data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60101
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData pos_Head;
      public long pos_Data;
      public InterfaceConfig.sParData idx_Head;
      public int idx_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      /// <summary>
      /// Init must run before the data fields are set and before the transfer, because a freshly
      /// created struct has a zero method ID, a zero count and zero header lengths.
      /// </summary>
      public void Init()
        {
        MethodID.MethodID = M_GetNDatPos;
        MethodID.NumOfParams = 3;

        pos_Head.Dir = InterfaceConfig.eDataDir.d_in;
        // Each header length equals the byte size of the data field after it: 8 for long and
        // double, 4 for int, 1 for byte.
        pos_Head.Length = 8;

        idx_Head.Dir = InterfaceConfig.eDataDir.d_in;
        idx_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = 0;
        }
      }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60102
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData p_Head;
      public Axes.tAxData p_Data;
      public InterfaceConfig.sParData AxNr_Head;
      public int AxNr_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      public void Init()
        {
        MethodID.MethodID = M_GetAxData;
        MethodID.NumOfParams = 3;

        p_Head.Dir = InterfaceConfig.eDataDir.d_in;
        // The length is taken from the marshalled size of tAxData, so it follows any change to
        // that struct.
        p_Head.Length = Marshal.SizeOf(typeof(Axes.tAxData));

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = 0;
        }
      }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60103
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData AxNr_Head;
      public int AxNr_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      public void Init()
        {
        MethodID.MethodID = M_AskAxGridT;
        MethodID.NumOfParams = 2;

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = 0;
        }
      }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60104
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData AxNr_Head;
      public int AxNr_Data;
      public InterfaceConfig.sParData pos_Head;
      public double pos_Data;
      public InterfaceConfig.sParData imp_Head;
      public double imp_Data;

      public InterfaceConfig.sParData Return_Head;
      public Axes.GridTestStat Return_Data;

      public void Init()
        {
        MethodID.MethodID = M_GetAxGridT;
        MethodID.NumOfParams = 4;

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        // pos and imp are marked d_out because GetAxGridT only copies them back after the
        // transfer.
        pos_Head.Dir = InterfaceConfig.eDataDir.d_out;
        pos_Head.Length = 8;

        imp_Head.Dir = InterfaceConfig.eDataDir.d_out;
        imp_Head.Length = 8;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        // The length is 4 because GridTestStat is int-based. Return_Data isn't set here, so it
        // keeps the zero from new, which is TestEnd.
        Return_Head.Length = 4;
        }
      }


    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60105
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData AxNr_Head;
      public int AxNr_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      public void Init()
        {
        MethodID.MethodID = M_CancelAxGridT;
        MethodID.NumOfParams = 2;

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = 0;
        }
      }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60106
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData valuec_Head;
      public double valuec_Data;
      public InterfaceConfig.sParData valuel_Head;
      public double valuel_Data;
      public InterfaceConfig.sParData value3_Head;
      public double value3_Data;
      public InterfaceConfig.sParData id_Head;
      public int id_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      public void Init()
        {
        MethodID.MethodID = M_ltestc;
        MethodID.NumOfParams = 5;

        valuec_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valuec_Head.Length = 8;

        valuel_Head.Dir = InterfaceConfig.eDataDir.d_out;
        valuel_Head.Length = 8;

        value3_Head.Dir = InterfaceConfig.eDataDir.d_out;
        value3_Head.Length = 8;

        id_Head.Dir = InterfaceConfig.eDataDir.d_in;
        id_Head.Length = 4;

        // ltestc returns nothing, so the return slot is marked d_void, but its byte stays in the
        // layout.
        Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
        Return_Head.Length = 1;
        Return_Data = 0;
        }
      }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60107
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData p_Head;
      public Axes.tAxInfo p_Data;
      public InterfaceConfig.sParData AxNr_Head;
      public int AxNr_Data;

      public InterfaceConfig.sParData Return_Head;
      public char Return_Data;

      public void Init()
        {
        MethodID.MethodID = M_GetAxInfo;
        MethodID.NumOfParams = 3;

        p_Head.Dir = InterfaceConfig.eDataDir.d_in;
        p_Head.Length = Marshal.SizeOf(typeof(Axes.tAxInfo));

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = '\0';
        }
      }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_60108
      {
      public InterfaceConfig.sBuffData MethodID; //Transferdata for method-call

      public InterfaceConfig.sParData set_Head;
      /// <summary>
      /// U1 keeps each bool at one byte in the packet, matching the length of 1 given in both
      /// headers.
      /// </summary>
      [MarshalAs(UnmanagedType.U1)]
      public bool set_Data;

      public InterfaceConfig.sParData Return_Head;
      [MarshalAs(UnmanagedType.U1)] 
      public bool Return_Data;

      public void Init()
        {
        MethodID.MethodID = M_SetEnableAxisSimMode;
        // The count includes the return slot, like the other packets, so set plus the return make 2.
        MethodID.NumOfParams = 2;

        set_Head.Dir = InterfaceConfig.eDataDir.d_in;
        set_Head.Length = 1;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = false;
        }
      }

    /// <summary>
    /// pos is copied into the packet and read back after the transfer. If the transfer fails, the
    /// method returns 0 and pos is left unchanged.
    /// </summary>
    public static byte GetNDatPos(ref long pos , int idx)
      {
      s_60101 d = new s_60101();
      d.Init();

      d.pos_Data = pos;
      d.idx_Data = idx;

      if (!VELRETORInternal.Interface.TransferData(ref d))
        return 0;
      pos = d.pos_Data;
      return d.Return_Data;
      }

    public static byte GetAxData(ref Axes.tAxData p, int AxNr , bool iForCollision)
      {
      s_60102 d = new s_60102();
      d.Init();

      d.p_Data = p;
      d.AxNr_Data = AxNr;

      // The flag only picks the channel, collision data for GetAxDataForColl and status data for
      // GetAxData; the packet is the same either way.
      if (iForCollision == true)
      {
        if (!VELRETORInternal.Interface.TransferCollisionData(ref d))
          return 0;
      }
      else
      {
        if (!VELRETORInternal.Interface.TransferStatusData(ref d))
          return 0;
      }
      p = d.p_Data;

      return d.Return_Data;
      }

    /// <summary>
    /// This builds one s_60102 packet per entry of p and sends all of them in a single status
    /// transfer. AxNr must have at least p.Length entries. For p.Length 3, three packets go out and
    /// a byte[3] of results comes back, one per axis in the same order.
    /// </summary>
    public static byte[] GetAxData(int[] AxNr, ref Axes.tAxData[] p)
      {
      s_60102[] d = new s_60102[p.Length];

      for (int i = 0; i < p.Length; i++)
        {
        d[i].Init();
        d[i].p_Data = p[i];
        d[i].AxNr_Data = AxNr[i];
        }

      // On failure the method returns null instead of a zero array, and no entry of p is
      // overwritten.
      if (!VELRETORInternal.Interface.TransferStatusData(ref d))
        return null;

      byte[] Return_Data = new byte[p.Length];
      for (int i = 0; i < p.Length; i++)
        {
        p[i] = d[i].p_Data;
        Return_Data[i] = d[i].Return_Data;
        }

      return Return_Data;
      }

    public static byte AskAxGridT(int AxNr)
      {
      s_60103 d = new s_60103();
      d.Init();

      d.AxNr_Data = AxNr;

      if (!VELRETORInternal.Interface.TransferData(ref d))
        return 0;

      return d.Return_Data;
      }

    /// <summary>
    /// A failed transfer returns TestEnd, so the caller sees the same value as a finished test, and
    /// pos and imp keep what they held.
    /// </summary>
    public static Axes.GridTestStat GetAxGridT(int AxNr, ref double pos, ref double imp)
      {
      s_60104 d = new s_60104();
      d.Init();

      d.AxNr_Data = AxNr;
      d.pos_Data = pos;
      d.imp_Data = imp;

      if (!VELRETORInternal.Interface.TransferData(ref d))
        return Axes.GridTestStat.TestEnd;

      pos = d.pos_Data;
      imp = d.imp_Data;
      return d.Return_Data;
      }

    public static byte CancelAxGridT(int AxNr)
      {
      s_60105 d = new s_60105();
      d.Init();

      d.AxNr_Data = AxNr;

      if (!VELRETORInternal.Interface.TransferData(ref d))
        return 0;

      return d.Return_Data;
      }

    /// <summary>
    /// All three doubles are copied back only if the transfer succeeds.
    /// </summary>
    public static void ltestc(ref double valuec, ref double valuel, ref double value3, int id)
      {
      s_60106 d = new s_60106();
      d.Init();

      d.valuec_Data = valuec;
      d.valuel_Data = valuel;
      d.value3_Data = value3;
      d.id_Data = id;

      if (!VELRETORInternal.Interface.TransferData(ref d))
        return;

      valuec = d.valuec_Data;
      valuel = d.valuel_Data;
      value3 = d.value3_Data;
      }

    /// <summary>
    /// On failure the method returns '\0' and p stays as the caller passed it.
    /// </summary>
    public static char GetAxInfo(ref Axes.tAxInfo p, int AxNr)
      {
      s_60107 d = new s_60107();
      d.Init();

      d.p_Data = p;
      d.AxNr_Data = AxNr;

      if (!VELRETORInternal.Interface.TransferData(ref d))
        return '\0';
      p = d.p_Data;

      return d.Return_Data;
      }

    /// <summary>
    /// This reports false both when the transfer fails and when the other side returns false.
    /// </summary>
    public static bool EnableAxisSimMode(bool set)
      {
      s_60108 d = new s_60108();
      d.Init();

      d.set_Data = set;

      if (!VELRETORInternal.Interface.TransferData(ref d))
        return false;

      return d.Return_Data;
      }

  }
}
