/*
 * Carries PDO sync-manager writes and reads as numbered messages when PDO runs in client mode.
 * Each method builds a request struct and lets Init set the method number and parameter heads. It
 * then stores the slave, SM, offset and length and calls TransferData once. Data travels in a
 * fixed 1000-byte block: the write path pads the caller's bytes into it, and the read path copies
 * or hands back that block. The return block is marked d_void and is never read, so both methods
 * report only whether the transfer succeeded.
 */
namespace AlnoTo.Direct.EtherCAT
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.InteropServices;

    class PDOSerialize
    {
        private static uint M_ECatSlaveSmData = 50501;
        private static uint M_ECatGetSlaveSmData = 50502;

        /// <summary>
        /// Write request with six parameter blocks (slave, SM, data, offset, length, return), so on
        /// the wire data comes before offset and len. Head lengths match the field sizes: 4 for
        /// each Int32 and 1000 for the data block.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50501
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData slid_Head;
            public Int32 slid_Data;
            public InterfaceConfig.sParData smid_Head;
            public Int32 smid_Data;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// SizeConst must match data_Head.Length, since both methods allocate data_Data from
            /// the head length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public byte[] data_Data;
            public InterfaceConfig.sParData offset_Head;
            public Int32 offset_Data;
            public InterfaceConfig.sParData len_Head;
            public Int32 len_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = PDOSerialize.M_ECatSlaveSmData;
                MethodID.NumOfParams = 6;  //ECatSlaveSmData需要几个参数传输数据

                slid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                slid_Head.Length = 4;
                smid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                smid_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 1000;  //data数值的长度，固定长度，尽量长，减少传输的次数，提高传输效率
                offset_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offset_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        /// <summary>
        /// Read request; its layout matches s_50501 apart from the method number.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50502
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData slid_Head;
            public Int32 slid_Data;
            public InterfaceConfig.sParData smid_Head;
            public Int32 smid_Data;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public byte[] data_Data;
            public InterfaceConfig.sParData offset_Head;
            public Int32 offset_Data;
            public InterfaceConfig.sParData len_Head;
            public Int32 len_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = PDOSerialize.M_ECatGetSlaveSmData;
                MethodID.NumOfParams = 6;  //ECatGetSlaveSmData需要几个参数传输数据

                slid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                slid_Head.Length = 4;
                smid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                smid_Head.Length = 4;
                // d_out: the data comes back in this field, as in GetECatMemX.
                data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                data_Head.Length = 1000;  //data数值的长度，固定长度，尽量长，减少传输的次数，提高传输效率
                offset_Head.Dir = InterfaceConfig.eDataDir.d_in;
                offset_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        /// <summary>
        /// The caller's bytes are placed at the start of a zeroed 1000-byte block. offset and len
        /// are sent as separate fields and are not applied to the copy here. An array longer than
        /// 1000 bytes makes Buffer.BlockCopy throw ArgumentException before anything is sent.
        /// </summary>
        public static bool SetSlaveSmData(int slid, int smid, ref byte[] data, int offset, int len)
        {
            s_50501 st50501 = new s_50501();
            st50501.Init();
            st50501.slid_Data = slid;
            st50501.smid_Data = smid;
            st50501.data_Data = data;
            st50501.offset_Data = offset;
            st50501.len_Data = len;

                st50501.data_Data = new byte[st50501.data_Head.Length];
                Buffer.BlockCopy(data, 0, st50501.data_Data, 0, data.Length);

            // False when the transfer fails and the data was not written.
            return VELRETORInternal.Interface.TransferData(ref st50501);
        }
        public static bool GetSlaveSmData(int slid, int smid, ref byte[] data, int offset, int len)
        {
            s_50502 st50502 = new s_50502();
            st50502.Init();
            st50502.slid_Data = slid;
            st50502.smid_Data = smid;
            st50502.offset_Data = offset;
            st50502.len_Data = len;
            // A zeroed block is sent because the read does not use the caller's bytes.
            st50502.data_Data = new byte[st50502.data_Head.Length];

            bool b = VELRETORInternal.Interface.TransferData(ref st50502);
            if (!b)
            {
                // On failure the caller's array is left unchanged and false is returned.
                return false;
            }
            // Example: a 64-byte array receives the first 64 bytes of the reply. For an array of
            // 1000 bytes or more, data is reassigned to the struct's block, so a 1200-byte array
            // becomes a 1000-byte array after the call.
            if (st50502.data_Head.Length > data.Length)
            {
                Buffer.BlockCopy(st50502.data_Data, 0, data, 0, data.Length);
            }
            else
            {
                data = st50502.data_Data;
            }
            return true;
        }
    }
}
