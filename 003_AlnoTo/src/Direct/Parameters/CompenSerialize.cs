/*
 * Sends the compensation calls to the remote side. Each method fills a sequential-layout struct of
 * headers and data, calls VELRETORInternal.Interface.TransferData on it, and returns the struct's
 * Return_Data. Init must run before the data fields are set, because it writes the method ID and
 * headers. A failed transfer returns 0 from the byte-returning setters and -1 from the getters and
 * Save. GetComp splits its range into requests of at most 280 points.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Parameters
{
  internal class CompenSerialize
  {
    /// <summary>
    /// Method IDs for set, set 3D, get, get 3D and save, in that order.
    /// </summary>
    private static uint M_SetComp = 20201;
    private static uint M_SetComp3D = 20202;
    private static uint M_GetComp = 20203;
    private static uint M_GetComp3D = 20204;
    private static uint M_SaveComp = 20205;

    /// <summary>
    /// The return value is a single byte, so Return_Head.Length is 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_20201
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData Index_Head;
      public int Index_Data;
      public InterfaceConfig.sParData Value_Head;
      public float Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;
      public void Init()
      {
        MethodID.MethodID = CompenSerialize.M_SetComp;
        MethodID.NumOfParams = 3;
        Index_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Index_Head.Length = 4;
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = 4;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// point3D is three floats, which gives a Value_Head.Length of 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_20202
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData Ch_Head;
      public int Ch_Data;
      public InterfaceConfig.sParData X_Head;
      public int X_Data;
      public InterfaceConfig.sParData Y_Head;
      public int Y_Data;
      public InterfaceConfig.sParData Z_Head;
      public int Z_Data;
      public InterfaceConfig.sParData Value_Head;
      public Compen.point3D Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public byte Return_Data;
      public void Init()
      {
        MethodID.MethodID = CompenSerialize.M_SetComp3D;
        MethodID.NumOfParams = 6;
        Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Ch_Head.Length = 4;
        X_Head.Dir = InterfaceConfig.eDataDir.d_in;
        X_Head.Length = 4;
        Y_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Y_Head.Length = 4;
        Z_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Z_Head.Length = 4;
        Value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Value_Head.Length = 12;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 1;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// One chunk of up to 280 values. The count header is d_inout with 2 bytes for the ushort
    /// NumOfPoints, and the values come back d_out in a fixed 280-float block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_20203
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData StartIndex_Head;
      public int StartIndex_Data;
      public InterfaceConfig.sParData NumbOfPoints_Head;
      public ushort NumOfPoints; //Max = 280
      public InterfaceConfig.sParData Value_Head;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 280)] //Max = 280
      public float[] Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public void Init()
      {
        MethodID.MethodID = CompenSerialize.M_GetComp;
        MethodID.NumOfParams = 4;
        StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
        StartIndex_Head.Length = 4;
        NumbOfPoints_Head.Dir = InterfaceConfig.eDataDir.d_inout;
        NumbOfPoints_Head.Length = 2;
        Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
        // The whole 280-float buffer, 1120 bytes.
        Value_Head.Length = 280 * 4;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// Same inputs as s_20202, but the point is d_out and the return is an int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_20204
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData Ch_Head;
      public int Ch_Data;
      public InterfaceConfig.sParData X_Head;
      public int X_Data;
      public InterfaceConfig.sParData Y_Head;
      public int Y_Data;
      public InterfaceConfig.sParData Z_Head;
      public int Z_Data;
      public InterfaceConfig.sParData Value_Head;
      public Compen.point3D Value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public void Init()
      {
        MethodID.MethodID = CompenSerialize.M_GetComp3D;

        MethodID.NumOfParams = 6;

        Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Ch_Head.Length = 4;

        X_Head.Dir = InterfaceConfig.eDataDir.d_in;
        X_Head.Length = 4;

        Y_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Y_Head.Length = 4;

        Z_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Z_Head.Length = 4;

        Value_Head.Dir = InterfaceConfig.eDataDir.d_out;
        Value_Head.Length = 12;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;

        Return_Data = 0;
      }
    }

    /// <summary>
    /// Each bool has a 4-byte header, the size of the default marshalled bool.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_20205
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData Comp_Head;
      public bool Comp;
      public InterfaceConfig.sParData Comp3D_Head;
      public bool Comp3D;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public void Init()
      {
        MethodID.MethodID = CompenSerialize.M_SaveComp;
        MethodID.NumOfParams = 3;

        Comp_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Comp_Head.Length = 4;

        Comp3D_Head.Dir = InterfaceConfig.eDataDir.d_in;
        Comp3D_Head.Length = 4;

        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;

        Return_Data = 0;
      }
    }

    /// <summary>
    /// On a failed transfer this returns 0, the same value as a zero byte returned by the remote
    /// side.
    /// </summary>
    public static byte SetComp(int Index, float Value)
    {
      s_20201 par_Param = new s_20201();

      par_Param.Init();

      par_Param.Index_Data = Index;
      par_Param.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_20201>(ref par_Param))
      {
        return 0;
      }

      return par_Param.Return_Data;
    }

    public static byte SetComp3D(int Ch, int X, int Y, int Z, Compen.point3D Value)
    {
      s_20202 par_Param = new s_20202();

      par_Param.Init();

      par_Param.Ch_Data = Ch;
      par_Param.X_Data = X;
      par_Param.Y_Data = Y;
      par_Param.Z_Data = Z;
      par_Param.Value_Data = Value;

      if (!VELRETORInternal.Interface.TransferData<s_20202>(ref par_Param))
      {
        return 0;
      }

      return par_Param.Return_Data;
    }

    /// <summary>
    /// Reads in chunks of at most 280 points, advancing by the chunk size. With a start of 0 and a
    /// count of 600, the chunks cover 280, 280 and 40 points.
    /// </summary>
    public static int GetComp(int iStartIndex, int iNumbOfPoints, ref float[] Value)
    {
      s_20203 par_Param = new s_20203();

      // iNumbOfPoints entries are read, beginning at iStartIndex, as in the direct path.
      for (int i = iStartIndex; i < iStartIndex + iNumbOfPoints; i += par_Param.NumOfPoints)
      {
        // Init runs again on each pass to reset the headers and Return_Data before the next
        // request.
        par_Param.Init();

        par_Param.StartIndex_Data = i;

        par_Param.NumOfPoints = 280;
        // Trims the final chunk. With a start of 0 and a count of 600, only 40 points remain at i
        // = 560.
        if (iStartIndex + iNumbOfPoints - i < par_Param.NumOfPoints)
        {
          par_Param.NumOfPoints = (ushort)(iStartIndex + iNumbOfPoints - i);
        }

        if (!VELRETORInternal.Interface.TransferData<s_20203>(ref par_Param))
        {
          // A failed chunk aborts with -1, and any chunks already copied stay in Value.
          return -1;
        }
        // Copies to the absolute index i, so Value must hold iStartIndex + iNumbOfPoints entries,
        // which Compen.GetComp checks first.
        Array.Copy(par_Param.Value_Data, 0, Value, i, par_Param.NumOfPoints);
      }
      // Only the last chunk's return code is reported. With a count of 0 the loop never runs, and
      // the fresh struct's 0 is returned.
      return par_Param.Return_Data;
    }

    /// <summary>
    /// The point is copied into Value only after a successful transfer. On failure, -1 is returned
    /// and Value stays as passed.
    /// </summary>
    public static int GetComp3D(int Ch, int X, int Y, int Z, ref Compen.point3D Value)
    {
      s_20204 par_Param = new s_20204();

      par_Param.Init();

      par_Param.Ch_Data = Ch;
      par_Param.X_Data = X;
      par_Param.Y_Data = Y;
      par_Param.Z_Data = Z;

      if (!VELRETORInternal.Interface.TransferData<s_20204>(ref par_Param))
      {
        return -1;
      }
      
      Value = par_Param.Value_Data;

      return par_Param.Return_Data;
    }

    /// <summary>
    /// Sends both flags in one request and returns -1 if the transfer fails.
    /// </summary>
    public static int Save(bool iComp, bool iComp3D)
    {
      s_20205 par_Param = new s_20205();

      par_Param.Init();

      par_Param.Comp = iComp;
      par_Param.Comp3D = iComp3D;

      if (!VELRETORInternal.Interface.TransferData<s_20205>(ref par_Param))
      {
        return -1;
      }

      return par_Param.Return_Data;
    }
  }
}
