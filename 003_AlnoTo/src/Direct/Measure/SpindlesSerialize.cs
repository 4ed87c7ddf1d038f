/*
 * Sends spindle queries to the machine over a serialized interface, one method per request. Each
 * public method builds a private sequential struct, calls Init to stamp the method ID, parameter
 * count and each parameter's direction and byte length, then copies its arguments into the data
 * fields. The struct goes by ref to VELRETORInternal.Interface: GetSpData and GetSpGridT use
 * TransferStatusData, AskSpGridT and CancelSpGridT use TransferData. On success the result is read
 * back from Return_Data; on failure a fixed default is returned.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Measure
{
  internal class SpindlesSerialize
  {
    public static byte GetSpData(ref Spindles.tSpData p, int SpNr)
    {
      var p2 = new s_60201();
      p2.Init();
      p2.p_Data = p;
      p2.SpNr_Data = SpNr;

      // If the transfer fails, this returns 0 and leaves p as the caller passed it.
      if (!VELRETORInternal.Interface.TransferStatusData(ref p2))
        return (byte)0;
      
      // Only reached after a successful transfer, so p takes whatever the transfer left in p_Data.
      p = p2.p_Data;
      return p2.Return_Data;
    }

    public static byte AskSpGridT(int AxNr)
    {
      var p = new s_60202();

      p.Init();
      p.AxNr_Data = AxNr;

      if (!VELRETORInternal.Interface.TransferData(ref p))
        return (byte)0;

      return p.Return_Data;
    }

    public static Axes.GridTestStat GetSpGridT(int AxNr, ref double pos, ref double imp)
    {
      var p = new s_60203();

      p.Init();
      p.AxNr_Data = AxNr;
      p.pos_Data = pos;
      p.imp_Data = imp;

      // On a failed transfer, pos and imp keep the caller's values and the status reports TestEnd.
      if (!VELRETORInternal.Interface.TransferStatusData(ref p))
        return Axes.GridTestStat.TestEnd;

      pos = p.pos_Data;
      imp = p.imp_Data;
      return p.Return_Data;
    }

    public static byte CancelSpGridT(int AxNr)
    {
      var p = new s_60204();

      p.Init();
      p.AxNr_Data = AxNr;

      if (!VELRETORInternal.Interface.TransferData(ref p))
        return (byte)0;

      return p.Return_Data;
    }

    /// <summary>
    /// The request IDs each struct's Init writes into MethodID. They are static so the nested
    /// structs can read them without an instance.
    /// </summary>
    private static uint M_GetSpData = 60201, M_AskSpGridT = 60202, M_GetSpGridT = 60203, M_CancelSpGridT = 60204;

    /// <summary>
    /// Sequential layout keeps each parameter's header directly ahead of its data. NumOfParams is
    /// 3: p, SpNr and the return value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_60201
    {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData p_Head;
      public Spindles.tSpData p_Data;

      public InterfaceConfig.sParData SpNr_Head;
      public int SpNr_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      public void Init()
      {
        MethodID.MethodID = M_GetSpData;
        MethodID.NumOfParams = 3;

        p_Head.Dir = InterfaceConfig.eDataDir.d_in;
        // The length comes from the marshalled size of tSpData, so it follows any change to that
        // struct.
        p_Head.Length = Marshal.SizeOf(typeof (Spindles.tSpData));

        SpNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        // 4 bytes for an int; the return header's 1 matches its byte field.
        SpNr_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = (byte)0;
      }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_60202
    {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData AxNr_Head;
      public int AxNr_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      /// <summary>
      /// 2 parameters: AxNr and the return value.
      /// </summary>
      public void Init()
      {
        MethodID.MethodID = M_AskSpGridT;
        MethodID.NumOfParams = 2;

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = (byte) 0;
      }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_60203
    {
      public InterfaceConfig.sBuffData MethodID;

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
        MethodID.MethodID = M_GetSpGridT;
        // 4 parameters: AxNr, pos, imp and the return value.
        MethodID.NumOfParams = 4;

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        // pos and imp are marked d_out, 8 bytes each for a double.
        pos_Head.Dir = InterfaceConfig.eDataDir.d_out;
        pos_Head.Length = 8;
        imp_Head.Dir = InterfaceConfig.eDataDir.d_out;
        imp_Head.Length = 8;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = (Axes.GridTestStat)(-1);
      }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_60204
    {
      public InterfaceConfig.sBuffData MethodID;

      public InterfaceConfig.sParData AxNr_Head;
      public int AxNr_Data;

      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;

      public void Init()
      {
        MethodID.MethodID = M_CancelSpGridT;
        MethodID.NumOfParams = 2;

        AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        AxNr_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = (byte)0;
      }
    }
  }
}
