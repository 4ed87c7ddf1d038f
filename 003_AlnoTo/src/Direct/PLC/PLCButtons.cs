/*
 * Routes two PLC message calls either to a remote server or to the native library, depending on
 * Config.HMIClientMode. PLCButtons is the public entry point. In client mode it hands the call to
 * PLCButtonsSerialize, which packs a method ID, per-parameter headers and data into a sequential
 * struct, sends it through VELRETORInternal.Interface and reads the results back from that same
 * struct. Otherwise PLCButtonsDLL calls NCTrtplc.dll directly. Both paths take the same arguments
 * and return an int, so callers need not know which one ran.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PLC
{
    public class PLCButtons
    {
        public static int PlcSetMsg(uint val, uint index)
        {
            // The flag is read on every call, so a change to Config.HMIClientMode applies from the
            // next call on.
            if (Config.HMIClientMode)
            {
                return PLCButtonsSerialize.PlcSetMsg(val, index);
            }
            return PLCButtonsDLL.PlcSetMsg(val, index);
        }

        public static int PlcGetMsg(ref uint val, uint index)
        {

            if (Config.HMIClientMode)
            {
                return PLCButtonsSerialize.PlcGetMsg(ref val, index);
            }
            return PLCButtonsDLL.PlcGetMsg(ref val, index);
        }
    }

    /// <summary>
    /// P/Invoke bindings into NCTrtplc.dll with the C calling convention; PLCButtons reaches them
    /// only when Config.HMIClientMode is false.
    /// </summary>
    internal class PLCButtonsDLL
    {


        [DllImport("NCTrtplc.dll", CharSet = CharSet.None, ExactSpelling =
        false, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PlcSetMsg(UInt32 val, UInt32 index);


        [DllImport("NCTrtplc.dll", CharSet = CharSet.None, ExactSpelling =
        false, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int PlcGetMsg(ref uint val, uint index);

    }
    /// <summary>
    /// Class communication with AlnoTo
    /// </summary>
    internal class PLCButtonsSerialize
    {

        /// <summary>
        /// Method IDs written into each request header; each struct below is named after the ID it
        /// carries.
        /// </summary>
        static uint M_PlcSetMsg = 30301;
        static uint M_PlcGetMsg = 30302;


        /// <summary>
        /// Sequential layout makes declaration order the byte order sent: each data field follows a
        /// header giving its direction and byte length, so reordering fields changes the request.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30301
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData val_Head;
            public UInt32 val_Data;
            public InterfaceConfig.sParData index_Head;
            public UInt32 index_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCButtonsSerialize.M_PlcSetMsg;
                // Three parameters are counted: val, index and the return value. Each Length of 4
                // is the byte size of its UInt32 or Int32 field.
                MethodID.NumOfParams = 3;
                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 4;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_30302
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData val_Head;
            public UInt32 val_Data;
            public InterfaceConfig.sParData index_Head;
            public UInt32 index_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = PLCButtonsSerialize.M_PlcGetMsg;
                MethodID.NumOfParams = 3;
                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 4;
                index_Head.Dir = InterfaceConfig.eDataDir.d_in;
                index_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;

            }
        }


        public static int PlcSetMsg(uint val, uint index)
        {
            // Init sets the headers, so it runs before the data fields are filled; setting data
            // first would still work, but skipping Init would send empty headers.
            s_30301 data = new s_30301();
            data.Init();
            data.val_Data = val;
            data.index_Data = index;
            // TransferData fills the struct from the reply. On failure the method returns 0
            // without reading Return_Data.
            if (!VELRETORInternal.Interface.TransferData(ref data))
            {
                return 0;
            }
            return data.Return_Data;
        }

        public static int PlcGetMsg(ref uint val, UInt32 index)
        {
            s_30302 data = new s_30302();
            data.Init();
            data.val_Data = val;
            data.index_Data = index;
            // Uses TransferStatusData rather than TransferData. On failure it returns 0 and leaves
            // val as the caller passed it.
            if (!VELRETORInternal.Interface.TransferStatusData(ref data))
            {
                return 0;
            }

            // val is copied back from the reply struct, so the caller sees whatever val_Data holds
            // after the transfer.
            val = data.val_Data;
            return data.Return_Data;

        }

    }
}
