/*
 * Reads per-row totals from a tool life table, choosing between two transports on every call.
 * SumLifeTable is the public entry point. Each of its getters checks Config.HMIClientMode and
 * calls either SumLifeTableSerialize or SumLifeTableDLL. SumLifeTableSerialize packs the request
 * into a struct and sends it through VELRETORInternal.Interface.TransferData, while
 * SumLifeTableDLL calls the matching export of NCTrtTool.dll directly. The row index i is passed
 * through unchanged on both paths. The three long-valued getters deliver their value through ref
 * oValue and return an int alongside it.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct{
namespace ToolManagement{
/// <summary>
/// The mode flag is read on every call, so a change to Config.HMIClientMode affects the next getter
/// without any reset.
/// </summary>
public class SumLifeTable{
    public static int get_NumbUsedRow()
    {
        // True routes through the serialized transfer, false through the native DLL; both branches
        // here return int.
        if(Config.HMIClientMode)
            return SumLifeTableSerialize.getTotalLife_NumbUsedRow();
        else
            return SumLifeTableDLL.getTotalLife_NumbUsedRow();
    }
    public static int get_ToolTypeNumb(int i)
    {
        if(Config.HMIClientMode)
            return SumLifeTableSerialize.getTotalLife_ToolTypeNumb(i);
        else
            return SumLifeTableDLL.getTotalLife_ToolTypeNumb(i);
    }
    public static int get_NumbOfTools(int i)
    {
        if(Config.HMIClientMode)
            return SumLifeTableSerialize.getTotalLife_NumbOfTools(i);
        else
            return SumLifeTableDLL.getTotalLife_NumbOfTools(i);
    }
    /// <summary>
    /// oValue is both input and output. The serialize path sends its current value and writes the
    /// returned field back only after a successful transfer, so on failure the caller's variable
    /// keeps its old value and the result is 0.
    /// </summary>
    public static int get_LifeCount(int i, ref long oValue)
    {
        if(Config.HMIClientMode)
            return SumLifeTableSerialize.getTotalLife_LifeCount(i, ref oValue);
        else
            return SumLifeTableDLL.getTotalLife_LifeCount(i, ref oValue);
    }
    public static int get_LifeMax(int i, ref long oValue)
    {
        if(Config.HMIClientMode)
            return SumLifeTableSerialize.getTotalLife_LifeMax(i, ref oValue);
        else
            return SumLifeTableDLL.getTotalLife_LifeMax(i, ref oValue);
    }
    public static int get_LifeNotice(int i, ref long oValue)
    {
        if(Config.HMIClientMode)
            return SumLifeTableSerialize.getTotalLife_LifeNotice(i, ref oValue);
        else
            return SumLifeTableDLL.getTotalLife_LifeNotice(i, ref oValue);
    }
    /// <summary>
    /// Both branches return a byte that is widened to int here, so the result lies between 0 and
    /// 255.
    /// </summary>
    public static int get_LifeState(int i)
    {
        if(Config.HMIClientMode)
            return SumLifeTableSerialize.getTotalLife_LifeState(i);
        else
            return SumLifeTableDLL.getTotalLife_LifeState(i);
    }
};
/// <summary>
/// Direct P/Invoke bindings. Cdecl has to match how NCTrtTool.dll exports these functions, and
/// SetLastError lets Marshal.GetLastWin32Error report the native error code after a call.
/// </summary>
class SumLifeTableDLL{
    [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getTotalLife_NumbUsedRow();
    [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getTotalLife_ToolTypeNumb(int i);
    [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getTotalLife_NumbOfTools(int i);
    /// <summary>
    /// ref long is marshalled as a pointer to a 64-bit integer that the native function can write
    /// through.
    /// </summary>
    [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getTotalLife_LifeCount(int i, ref long oValue);
    [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getTotalLife_LifeMax(int i, ref long oValue);
    [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int getTotalLife_LifeNotice(int i, ref long oValue);
    /// <summary>
    /// Declared as byte, matching the one-byte U1 return used by the serialized variant.
    /// </summary>
    [DllImport("NCTrtTool.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte getTotalLife_LifeState(int i);
};
/// <summary>
/// Mirrors the DLL functions one for one. Each function has a request struct that names the
/// operation by id and gives every slot's direction and byte length.
/// </summary>
class SumLifeTableSerialize{
    /// <summary>
    /// Ids stamped into each struct's header by its Init; they run consecutively from 80401 to
    /// 80407 in the same order as the getters below.
    /// </summary>
    static UInt32 M_getTotalLife_NumbUsedRow = 80401;
    static UInt32 M_getTotalLife_ToolTypeNumb = 80402;
    static UInt32 M_getTotalLife_NumbOfTools = 80403;
    static UInt32 M_getTotalLife_LifeCount = 80404;
    static UInt32 M_getTotalLife_LifeMax = 80405;
    static UInt32 M_getTotalLife_LifeNotice = 80406;
    static UInt32 M_getTotalLife_LifeState = 80407;
    /// <summary>
    /// The only slot is the return value, so the request carries just the method header and one
    /// parameter.
    /// </summary>
    public static int getTotalLife_NumbUsedRow()
    {
        s_80401 sData = new s_80401();
        sData.Init();
        // On failure Return_Data is not read and 0 comes back, the same value a table with no used
        // rows would report.
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    /// <summary>
    /// Same header-then-payload sequential layout as the other request structs, reduced to the
    /// method header and the return slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80401{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_getTotalLife_NumbUsedRow;
            MethodID.NumOfParams = 1;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    /// <summary>
    /// The row index is the single input; NumOfParams is 2 once the return slot is counted.
    /// </summary>
    public static int getTotalLife_ToolTypeNumb(int i)
    {
        s_80402 sData = new s_80402();
        sData.Init();
        sData.i_Data = i;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80402{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData i_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 i_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_getTotalLife_ToolTypeNumb;
            MethodID.NumOfParams = 2;
            i_Head.Dir = InterfaceConfig.eDataDir.d_in;
            i_Head.Length = 4;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    /// <summary>
    /// Same request shape as getTotalLife_ToolTypeNumb; only the method id differs.
    /// </summary>
    public static int getTotalLife_NumbOfTools(int i)
    {
        s_80403 sData = new s_80403();
        sData.Init();
        sData.i_Data = i;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80403{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData i_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 i_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_getTotalLife_NumbOfTools;
            MethodID.NumOfParams = 2;
            i_Head.Dir = InterfaceConfig.eDataDir.d_in;
            i_Head.Length = 4;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    public static int getTotalLife_LifeCount(int i, ref long oValue)
    {
        s_80404 sData = new s_80404();
        sData.Init();
        sData.i_Data = i;
        // The caller's value is copied in because Init declares this slot as an input; it is read
        // back out after the transfer.
        sData.oValue_Data = oValue;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        // Reached only when the transfer succeeds; the early return above leaves the caller's
        // oValue untouched.
        oValue = sData.oValue_Data;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80404{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData i_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 i_Data;
        public InterfaceConfig.sParData oValue_Head;
        /// <summary>
        /// I8 gives an 8-byte payload, matching oValue_Head.Length = 8 set in Init.
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        public Int64 oValue_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_getTotalLife_LifeCount;
            MethodID.NumOfParams = 3;
            i_Head.Dir = InterfaceConfig.eDataDir.d_in;
            i_Head.Length = 4;
            oValue_Head.Dir = InterfaceConfig.eDataDir.d_in;
            oValue_Head.Length = 8;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    /// <summary>
    /// Identical to getTotalLife_LifeCount except for the method id, including the copy-in and
    /// copy-back of oValue.
    /// </summary>
    public static int getTotalLife_LifeMax(int i, ref long oValue)
    {
        s_80405 sData = new s_80405();
        sData.Init();
        sData.i_Data = i;
        sData.oValue_Data = oValue;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        oValue = sData.oValue_Data;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80405{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData i_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 i_Data;
        public InterfaceConfig.sParData oValue_Head;
        [MarshalAs(UnmanagedType.I8)]
        public Int64 oValue_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_getTotalLife_LifeMax;
            MethodID.NumOfParams = 3;
            i_Head.Dir = InterfaceConfig.eDataDir.d_in;
            i_Head.Length = 4;
            oValue_Head.Dir = InterfaceConfig.eDataDir.d_in;
            oValue_Head.Length = 8;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    /// <summary>
    /// Third of the long-valued getters; only the id M_getTotalLife_LifeNotice distinguishes its
    /// request from LifeCount and LifeMax.
    /// </summary>
    public static int getTotalLife_LifeNotice(int i, ref long oValue)
    {
        s_80406 sData = new s_80406();
        sData.Init();
        sData.i_Data = i;
        sData.oValue_Data = oValue;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        oValue = sData.oValue_Data;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80406{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData i_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 i_Data;
        public InterfaceConfig.sParData oValue_Head;
        [MarshalAs(UnmanagedType.I8)]
        public Int64 oValue_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_getTotalLife_LifeNotice;
            MethodID.NumOfParams = 3;
            i_Head.Dir = InterfaceConfig.eDataDir.d_in;
            i_Head.Length = 4;
            oValue_Head.Dir = InterfaceConfig.eDataDir.d_in;
            oValue_Head.Length = 8;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    /// <summary>
    /// Returns byte rather than int to match the DLL export; a failed transfer yields 0.
    /// </summary>
    public static byte getTotalLife_LifeState(int i)
    {
        s_80407 sData = new s_80407();
        sData.Init();
        sData.i_Data = i;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80407{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData i_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 i_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.U1)]
        public byte Return_Data;
        public void Init(){
            MethodID.MethodID = M_getTotalLife_LifeState;
            MethodID.NumOfParams = 2;
            i_Head.Dir = InterfaceConfig.eDataDir.d_in;
            i_Head.Length = 4;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            // The U1 return payload is one byte, so this header length is 1 instead of the 4 used
            // by the int-returning requests.
            Return_Head.Length = 1;
            Return_Data = 0;
        }
    }
};
}
}
