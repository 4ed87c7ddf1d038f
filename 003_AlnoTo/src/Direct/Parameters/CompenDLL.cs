/*
 * P/Invoke declarations in NCTrtlib.dll for setting, reading and saving compensation values, both
 * per index and as 3D points addressed by channel and grid indices.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Parameters
{
  internal class CompenDLL
  {  
    [DllImport("NCTrtlib.dll", EntryPoint = "SetComp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetComp(int Index, float Value);

    [DllImport("NCTrtlib.dll", EntryPoint = "SetComp3D", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetComp3D(int Ch, int X, int Y, int Z, Compen.point3D Value);

    /// <summary>
    /// Reads one value per call into the referenced float; Compen.GetComp loops over it for ranges.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "GetComp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetComp(int Index, ref float Value);

    [DllImport("NCTrtlib.dll", EntryPoint = "GetComp3D", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetComp3D(int Ch, int X, int Y, int Z, ref Compen.point3D Value);

    /// <summary>
    /// Save binds to the native SaveComp entry point, and both bools use default marshalling.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "SaveComp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int Save(bool iComp, bool iComp3D);
  }
}
