/*
 * Forwards test values for a tool-row data slot to the other side as packed request structures.
 * Each public method builds its own private struct and calls Init to stamp the method id, the
 * parameter count, and each parameter's direction and byte length. It then copies the arguments in
 * and passes the struct by reference to VELRETORInternal.Interface.TransferData. After a
 * successful transfer the integer left in Return_Data is the result; a failed transfer makes the
 * method return 0. The struct field order is the layout that gets sent, so method header,
 * per-parameter headers and payloads must stay in the declared sequence.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct{
namespace ToolManagement{
class SingleEditToolSerialize{
    /// <summary>
    /// Id written into the s_80501 header by its Init; the four ids below play the same role for
    /// s_80502 to s_80505.
    /// </summary>
    static UInt32 M_testToolRow_dataInt = 80501;
    static UInt32 M_testToolRow_dataUInt = 80502;
    static UInt32 M_gettestToolRow_dataInt = 80503;
    static UInt32 M_testToolRow_dataDouble = 80504;
    static UInt32 M_testToolRow_dataString = 80505;
    public static int testToolRow_dataInt(int dataId, Int32 data)
    {
        s_80501 sData = new s_80501();
        sData.Init();
        sData.dataId_Data = dataId;
        sData.data_Data = data;
        // On a false result Return_Data is not read and 0 is returned, the same value Init preset,
        // so a 0 by itself does not show whether the call reached the other side.
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    /// <summary>
    /// Sequential layout keeps declaration order: method header first, then a header and payload
    /// for each input, and the return slot last.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80501{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData dataId_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 dataId_Data;
        public InterfaceConfig.sParData data_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 data_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_testToolRow_dataInt;
            // Counts every slot including the return one: two inputs plus the result give 3.
            MethodID.NumOfParams = 3;
            dataId_Head.Dir = InterfaceConfig.eDataDir.d_in;
            // Lengths are payload sizes in bytes, 4 for each I4 field.
            dataId_Head.Length = 4;
            data_Head.Dir = InterfaceConfig.eDataDir.d_in;
            data_Head.Length = 4;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    public static int testToolRow_dataUInt(int dataId, UInt32 data)
    {
        s_80502 sData = new s_80502();
        sData.Init();
        sData.dataId_Data = dataId;
        sData.data_Data = data;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80502{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData dataId_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 dataId_Data;
        public InterfaceConfig.sParData data_Head;
        /// <summary>
        /// U4 carries the unsigned value's 32 bits unchanged, so the header length stays 4 as in
        /// the signed variant.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 data_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_testToolRow_dataUInt;
            MethodID.NumOfParams = 3;
            dataId_Head.Dir = InterfaceConfig.eDataDir.d_in;
            dataId_Head.Length = 4;
            data_Head.Dir = InterfaceConfig.eDataDir.d_in;
            data_Head.Length = 4;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    /// <summary>
    /// Same shape as the setters with only one input, so NumOfParams is 2: dataId plus the return
    /// slot.
    /// </summary>
    public static int gettestToolRow_dataInt(int dataId)
    {
        s_80503 sData = new s_80503();
        sData.Init();
        sData.dataId_Data = dataId;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80503{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData dataId_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 dataId_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_gettestToolRow_dataInt;
            MethodID.NumOfParams = 2;
            dataId_Head.Dir = InterfaceConfig.eDataDir.d_in;
            dataId_Head.Length = 4;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    public static int testToolRow_dataDouble(int dataId, double data)
    {
        s_80504 sData = new s_80504();
        sData.Init();
        sData.dataId_Data = dataId;
        sData.data_Data = data;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80504{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData dataId_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 dataId_Data;
        public InterfaceConfig.sParData data_Head;
        /// <summary>
        /// R8 makes this payload 8 bytes, which is why data_Head.Length is 8 rather than 4.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double data_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_testToolRow_dataDouble;
            MethodID.NumOfParams = 3;
            dataId_Head.Dir = InterfaceConfig.eDataDir.d_in;
            dataId_Head.Length = 4;
            data_Head.Dir = InterfaceConfig.eDataDir.d_in;
            data_Head.Length = 8;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
    /// <summary>
    /// Sends only the string and has no dataId slot, so the request counts 2 parameters.
    /// </summary>
    public static int testToolRow_dataString([MarshalAs(UnmanagedType.LPWStr)]  string data)
    {
        s_80505 sData = new s_80505();
        sData.Init();
        sData.data_Data = data;
        if (!VELRETORInternal.Interface.TransferData(ref sData))
            return 0;
        return sData.Return_Data;
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct s_80505{
        public InterfaceConfig.sBuffData MethodID;
        public InterfaceConfig.sParData data_Head;
        /// <summary>
        /// With CharSet.Unicode, ByValTStr reserves 512 UTF-16 characters inline (512 × 2 = 1024
        /// bytes, the Length set in Init). The marshaler keeps room for a terminator, so at most
        /// 511 characters are sent and longer input is cut off.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string data_Data;
        public InterfaceConfig.sParData Return_Head;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Return_Data;
        public void Init(){
            MethodID.MethodID = M_testToolRow_dataString;
            MethodID.NumOfParams = 2;
            data_Head.Dir = InterfaceConfig.eDataDir.d_in;
            data_Head.Length = 1024;
            Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            Return_Head.Length = 4;
            Return_Data = 0;
        }
    }
}
}
}
