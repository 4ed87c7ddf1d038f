/*
 * Provides the same PLC register operations as a remote call. Each method fills a
 * sequential-layout struct holding a method ID, a direction-and-length header before each
 * parameter, and a return slot, then passes it to VELRETORInternal.Interface.TransferData.
 * GetIoPorts gets its reply in a separate output struct; the other methods get theirs in the same
 * struct. Init must run before the data fields are set, because it writes the method ID and
 * headers. The get methods then overwrite the ID, so one layout serves both a set and a get. A
 * failed transfer returns 0, an oversized array returns -2, and a count mismatch in an array reply
 * returns -3.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PLC
{
  internal class RegistersSerialize
  {
    /// <summary>
    /// Method IDs written into the first field of each request. A layout set up for a setter's ID
    /// is reused by the matching getter, which changes MethodID after Init.
    /// </summary>
    private static uint M_GetIoPorts = 30201;
    private static uint M_GetPlcCHSEL = 30202;
    private static uint M_PlcSetBit = 30203;
    private static uint M_PlcSetReg = 30204;
    private static uint M_PlcSetDouble = 30205;
    private static uint M_PlcSetRegArr = 30206;
    private static uint M_PlcSetDoubleArr = 30207;
    private static uint M_PlcGetReg = 30208;
    private static uint M_PlcGetDouble = 30209;
    private static uint M_PlcGetRegArr = 30210;
    private static uint M_PlcGetDoubleArr = 30211;

    /// <summary>
    /// Request for GetIoPorts: the only input is the size, and the reply comes back in s_30201o.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30201
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData size_Head;
      public int size_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_GetIoPorts;
        MethodID.NumOfParams = 3;
        size_Head.Dir = InterfaceConfig.eDataDir.d_in;
        size_Head.Length = 4;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }
    /// <summary>
    /// Reply layout for GetIoPorts. Its leading fields are the same as s_30201's, followed by a
    /// fixed block of 10000 ints (40000 bytes) for the port memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30201o
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData size_Head;
      public int size_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public InterfaceConfig.sParData mem_Head;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10000)]
      public int[] mem_Data;
      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_GetIoPorts;
        MethodID.NumOfParams = 3;
        mem_Head.Dir = InterfaceConfig.eDataDir.d_in;
        mem_Head.Length = 0;
        size_Head.Dir = InterfaceConfig.eDataDir.d_in;
        size_Head.Length = 4;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// Request for GetPlcCHSEL: there are no inputs, only the returned int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30202
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_GetPlcCHSEL;
        MethodID.NumOfParams = 1;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// Request for PlcSetBit. The address, mask and value are each 4-byte ints, followed by an int
    /// return.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30203
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData addr_Head;
      public int addr_Data;
      public InterfaceConfig.sParData mask_Head;
      public int mask_Data;
      public InterfaceConfig.sParData value_Head;
      public int value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_PlcSetBit;
        MethodID.NumOfParams = 4;
        addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        addr_Head.Length = 4;
        mask_Head.Dir = InterfaceConfig.eDataDir.d_in;
        mask_Head.Length = 4;
        value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        value_Head.Length = 4;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// Shared by PlcSetReg (30204) and PlcGetReg (30208). Init always writes the set ID, so
    /// PlcGetReg overwrites it afterwards. For the get call, the value read comes back in
    /// value_Data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30204_30208
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData addr_Head;
      public int addr_Data;
      public InterfaceConfig.sParData value_Head;
      public int value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;
      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_PlcSetReg;
        MethodID.NumOfParams = 3;
        addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        addr_Head.Length = 4;
        value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        value_Head.Length = 4;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// Double counterpart of s_30204_30208, shared by 30205 and 30209. The value header is 8 bytes,
    /// the size of a double.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30205_30209
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData addr_Head;
      public int addr_Data;
      public InterfaceConfig.sParData value_Head;
      public double value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;

      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_PlcSetDouble;
        MethodID.NumOfParams = 3;
        addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        addr_Head.Length = 4;
        value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        value_Head.Length = 8;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// Shared by the register-array set and get. The array is a fixed 300-int block, so
    /// value_Head.Length is 1200 bytes (300 × 4), and ArrayLen_Data carries how many entries are in
    /// use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30206_30210
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData addr_Head;
      public int addr_Data;
      public InterfaceConfig.sParData ArrayLen_Head;
      public int ArrayLen_Data;
      public InterfaceConfig.sParData value_Head;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 300)] //Max = 300
      public int[] value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;

      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_PlcSetRegArr;
        MethodID.NumOfParams = 4;
        addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        addr_Head.Length = 4;
        ArrayLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
        ArrayLen_Head.Length = 4;
        value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        value_Head.Length = 1200;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// A fixed block of 150 doubles. 150 × 8 also gives 1200 bytes, matching value_Head.Length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct s_30207_30211
    {
      public InterfaceConfig.sBuffData MethodID;
      public InterfaceConfig.sParData addr_Head;
      public int addr_Data;
      public InterfaceConfig.sParData ArrayLen_Head;
      public int ArrayLen_Data;
      public InterfaceConfig.sParData value_Head;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 150)] //Max = 150
      public double[] value_Data;
      public InterfaceConfig.sParData Return_Head;
      public int Return_Data;

      public void Init()
      {
        MethodID.MethodID = RegistersSerialize.M_PlcSetDoubleArr;
        MethodID.NumOfParams = 4;
        addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
        addr_Head.Length = 4;
        ArrayLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
        ArrayLen_Head.Length = 4;
        value_Head.Dir = InterfaceConfig.eDataDir.d_in;
        value_Head.Length = 1200;
        Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
        Return_Head.Length = 4;
        Return_Data = 0;
      }
    }

    /// <summary>
    /// Sends the requested size. On success it replaces the caller's array reference with the
    /// reply's mem_Data and returns the reply's Return_Data. On a failed transfer it returns 0 and
    /// leaves mem unchanged.
    /// </summary>
    public static int GetIoPorts(ref int[] mem, int size)
    {
      s_30201 par_Param = new s_30201();
      s_30201o par_Param_out = new s_30201o();

      par_Param.Init();
      par_Param.size_Data = size;

      if (!VELRETORInternal.Interface.TransferData<s_30201, s_30201o>(par_Param, ref par_Param_out))
      {
        return 0;
      }

      mem = par_Param_out.mem_Data;

      return par_Param_out.Return_Data;
    }

    /// <summary>
    /// A failed transfer returns 0, the same value Init puts in Return_Data.
    /// </summary>
    public static int GetPlcCHSEL()
    {
      s_30202 par_Param = new s_30202();

      par_Param.Init();

      if (!VELRETORInternal.Interface.TransferData<s_30202>(ref par_Param))
      {
        return 0;
      }

      return par_Param.Return_Data;
    }

    /// <summary>
    /// The address, mask and value are copied into the request unchanged, and the remote side's
    /// return code is passed back.
    /// </summary>
    public static int PlcSetBit(int addr, int mask, int value)
    {
      s_30203 par_Param = new s_30203();

      par_Param.Init();

      par_Param.addr_Data = addr;
      par_Param.mask_Data = mask;
      par_Param.value_Data = value;

      if (!VELRETORInternal.Interface.TransferData<s_30203>(ref par_Param))
      {
        return 0;
      }

      return par_Param.Return_Data;
    }

    public static int PlcSetReg(int addr, int value)
    {
      s_30204_30208 par_Param = new s_30204_30208();

      par_Param.Init();

      par_Param.addr_Data = addr;
      par_Param.value_Data = value;

      if (!VELRETORInternal.Interface.TransferData<s_30204_30208>(ref par_Param))
      {
        return 0; 
      }

      return par_Param.Return_Data;
    }

    public static int PlcSetDouble(int addr, double value)
    {
      s_30205_30209 par_Param = new s_30205_30209();

      par_Param.Init();

      par_Param.addr_Data = addr;
      par_Param.value_Data = value;

      if (!VELRETORInternal.Interface.TransferData<s_30205_30209>(ref par_Param))
      {
        return 0;
      }

      return par_Param.Return_Data;
    }

    /// <summary>
    /// Writes up to 300 ints starting at iStartAddr. Example: a 10-element array fills the first 10
    /// slots of a zeroed 300-slot buffer, ArrayLen_Data becomes 10, and the whole 1200-byte block
    /// is sent. A 301-element array returns -2 with no transfer.
    /// </summary>
    public static int PlcSetReg(int iStartAddr, int[] value)
    {
      s_30206_30210 par_Param = new s_30206_30210();

      par_Param.Init();

      par_Param.MethodID.MethodID = RegistersSerialize.M_PlcSetRegArr;
      par_Param.addr_Data = iStartAddr;

      // Slot count comes from the header: 1200 / 4 = 300. The buffer is allocated before the check
      // because the check compares against its length.
      par_Param.value_Data = new int[par_Param.value_Head.Length / 4];
      if (value.Length > par_Param.value_Data.Length)
      {
        return -2;
      }
      Array.Copy(value, par_Param.value_Data, value.Length);
      par_Param.ArrayLen_Data = value.Length;

      if (!VELRETORInternal.Interface.TransferData<s_30206_30210>(ref par_Param))
      {
        return 0;
      }
      return par_Param.Return_Data;      
    }

    /// <summary>
    /// Double version of the array write. The buffer has 1200 / 8 = 150 slots, so 151 values return
    /// -2 before any transfer.
    /// </summary>
    public static int PlcSetDouble(int iStartAddr, double[] value)
    {
      s_30207_30211 par_Param = new s_30207_30211();

      par_Param.Init();

      par_Param.MethodID.MethodID = RegistersSerialize.M_PlcSetDoubleArr;
      par_Param.addr_Data = iStartAddr;

      par_Param.value_Data = new double[par_Param.value_Head.Length / 8];
      if (value.Length > par_Param.value_Data.Length)
      {
        return -2;
      }
      Array.Copy(value, par_Param.value_Data, value.Length);
      par_Param.ArrayLen_Data = value.Length;

      if (!VELRETORInternal.Interface.TransferData<s_30207_30211>(ref par_Param))
      {
        return 0;
      }
      return par_Param.Return_Data;      
    }


    /// <summary>
    /// Reuses the set-register layout with the ID switched to 30208. The reply's value is copied
    /// into value only when the transfer succeeds.
    /// </summary>
    public static int PlcGetReg(int iStartAddr, ref int value)
    {
      s_30204_30208 par_Param = new s_30204_30208();

      par_Param.Init();

      par_Param.MethodID.MethodID = RegistersSerialize.M_PlcGetReg;
      par_Param.addr_Data = iStartAddr;

      if (!VELRETORInternal.Interface.TransferData<s_30204_30208>(ref par_Param))
      {
        return 0;
      }

      value = par_Param.value_Data;
   
      return par_Param.Return_Data;
    }

    /// <summary>
    /// Reuses the set-double layout with the ID switched to 30209. On failure, 0 is returned and
    /// value keeps what the caller passed.
    /// </summary>
    public static int PlcGetDouble(int iStartAddr, ref double value)
    {
      s_30205_30209 par_Param = new s_30205_30209();

      par_Param.Init();

      par_Param.MethodID.MethodID = RegistersSerialize.M_PlcGetDouble;
      par_Param.addr_Data = iStartAddr;

      if (!VELRETORInternal.Interface.TransferData<s_30205_30209>(ref par_Param))
      {
        return 0;
      }

      value = par_Param.value_Data;

      return par_Param.Return_Data;
    }

    /// <summary>
    /// Reads value.Length ints starting at iStartAddr into the caller's existing array. Example: a
    /// 20-element array sends ArrayLen_Data 20, and on a matching reply the first 20 of the 300
    /// received slots are copied.
    /// </summary>
    public static int PlcGetReg(int iStartAddr, ref int[] value)
    {
      s_30206_30210 par_Param = new s_30206_30210();

      par_Param.Init();

      par_Param.MethodID.MethodID = RegistersSerialize.M_PlcGetRegArr;
      par_Param.addr_Data = iStartAddr;
      // A full 300-slot buffer; its length also bounds value.Length in the check that follows.
      par_Param.value_Data = new int[par_Param.value_Head.Length / 4];
      if (value.Length > par_Param.value_Data.Length)
      {
        return -2;
      }
      par_Param.ArrayLen_Data = value.Length;

      if (!VELRETORInternal.Interface.TransferData<s_30206_30210>(ref par_Param))
      {
        return 0;
      }
      // The reply can rewrite ArrayLen_Data. Only an exact match lets the copy run; otherwise -3
      // is returned and value stays untouched.
      if (value.Length != par_Param.ArrayLen_Data)
      {
        return -3;
      }
      Array.Copy(par_Param.value_Data, value, par_Param.ArrayLen_Data);

      return par_Param.Return_Data;
    }

    /// <summary>
    /// Double version of the array read: at most 150 entries, with the same -2, 0 and -3 return
    /// codes as the int version.
    /// </summary>
    public static int PlcGetDouble(int iStartAddr, ref double[] value)
    {
      s_30207_30211 par_Param = new s_30207_30211();

      par_Param.Init();

      par_Param.MethodID.MethodID = RegistersSerialize.M_PlcGetDoubleArr;
      par_Param.addr_Data = iStartAddr;

      par_Param.value_Data = new double[par_Param.value_Head.Length / 8];
      if (value.Length > par_Param.value_Data.Length)
      {
        return -2;
      }
      par_Param.ArrayLen_Data = value.Length;

      if (!VELRETORInternal.Interface.TransferData<s_30207_30211>(ref par_Param))
      {
        return 0;
      }
      if (value.Length != par_Param.ArrayLen_Data)
      {
        return -3;
      }
      Array.Copy(par_Param.value_Data, value, par_Param.ArrayLen_Data);

      return par_Param.Return_Data;
    }
  }
}
