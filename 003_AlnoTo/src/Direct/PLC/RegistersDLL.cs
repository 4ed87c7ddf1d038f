/*
 * Declares the P/Invoke entry points in NCTrtplc.dll that read and write PLC memory: the I/O port
 * block, single bits under a mask, integer and double registers, and arrays of both. Every entry
 * point uses cdecl and sets the last error. The two array getters are public managed wrappers
 * around private [In, Out] declarations, so the native side writes straight into the caller's
 * array.
 */
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PLC
{
  internal class RegistersDLL
  {
    /// <summary>
    /// mem is [In, Out], so the native call writes into the supplied array; size is passed
    /// separately from the array.
    /// </summary>
    [DllImport("NCTrtplc.dll", EntryPoint = "PlcGetMem", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetIoPorts([In, Out] int[] mem, int size);

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcSetBit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlcSetBit(int addr, int mask, int value);

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcSetReg", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlcSetReg(int addr, int value);

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcSetDouble", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlcSetDouble(int addr, double value);

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcSetDoubleArr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlcSetDoubleArr(int addr, ref double[] value, int number);

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcGetReg", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlcGetReg(ref int value, int addr);

    /// <summary>
    /// value is forwarded as a plain array, so the native side fills the caller's existing array in
    /// place and the reference itself is never replaced.
    /// </summary>
    public static int PlcGetRegArr(ref int[] value, int addr, int iNumb)
    {
      return PlcGetRegArrNative(value, addr, iNumb);
    }

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcGetRegArr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern int PlcGetRegArrNative([In, Out] int[] value, int addr, int iNumb);

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcSetRegArr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlcSetRegArr(int addr, ref int[] value, int iNumb);

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcGetDouble", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlcGetDouble(ref double value, int addr);

    /// <summary>
    /// Same in-place pattern as PlcGetRegArr, for doubles.
    /// </summary>
    public static int PlcGetDoubleArr(ref double[] value, int addr, int number)
    {
      return PlcGetDoubleArrNative(value, addr, number);
    }

    [DllImport("NCTrtplc.dll", EntryPoint = "PlcGetDoubleArr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern int PlcGetDoubleArrNative([In, Out] double[] value, int addr, int number);
  }
}
