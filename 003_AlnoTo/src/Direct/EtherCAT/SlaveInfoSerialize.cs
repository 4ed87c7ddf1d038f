/*
 * Forwards slave status queries as numbered messages when SlaveInfo runs in client mode: the slave
 * description, single or batched drive values, and raw slave data. Every request builds its
 * struct, calls Init to set the method number and parameter heads, and stores the arguments. It
 * then transfers and copies the returned fields into the caller's ref parameters. On a failed
 * transfer the single-value methods return 0, the batch method returns null, and the caller's
 * values stay unchanged. The batch drive read sends all of its structs in one TransferStatusData
 * call.
 */
namespace AlnoTo.Direct.EtherCAT
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.InteropServices;

    class SlaveInfoSerialize
    {
        /// <summary>
        /// Method numbers written by the three Init methods into MethodID.MethodID.
        /// </summary>
        private static uint M_GetECatSlave = 50201;
        private static uint M_GetECatDriveData = 50202;
        private static uint M_ECatGetSlData = 50203;
        #region 从站信息获取 - 状态监控 (获取EtherCAT网络状态结构体)

        /// <summary>
        /// Slave description request with three parameter blocks (description, index, return); the
        /// whole sSlaveInfo struct travels as one block.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50201
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData tslDes_Head;
            public SlaveInfo.sSlaveInfo tslDes_Data;
            public InterfaceConfig.sParData i_Head;
            public Int32 i_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = SlaveInfoSerialize.M_GetECatSlave;
                MethodID.NumOfParams = 3;  //GetECatSlave需要几个参数传输数据

                tslDes_Head.Dir = InterfaceConfig.eDataDir.d_in;
                tslDes_Head.Length = 30;
                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        /// <summary>
        /// The caller's tslDes is sent in and, on success, replaced by the returned struct, and the
        /// reply byte is returned. A failed transfer returns 0 and leaves tslDes as it was.
        /// </summary>
        public static byte GetSlave(ref SlaveInfo.sSlaveInfo tslDes, int i)
        {
            s_50201 st50201 = new s_50201();
            st50201.Init();
            st50201.tslDes_Data = tslDes;
            st50201.i_Data = i;

            bool b = VELRETORInternal.Interface.TransferData(ref st50201);
            if (!b)
            {
                return 0;
            }
            tslDes = st50201.tslDes_Data;
            return st50201.Return_Data;
        }
        #endregion
        #region 从站驱动器数据获取和设置

        /// <summary>
        /// Drive value request: drive index, message code, one float value and the return byte,
        /// each value head being 4 bytes.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50202
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData drvidx_Head;
            public Int32 drvidx_Data;
            public InterfaceConfig.sParData message_Head;
            public Int32 message_Data;
            public InterfaceConfig.sParData data_Head;
            public float data_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = SlaveInfoSerialize.M_GetECatDriveData;
                MethodID.NumOfParams = 4;  //GetECatDriveData需要几个参数传输数据

                drvidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                drvidx_Head.Length = 4;
                message_Head.Dir = InterfaceConfig.eDataDir.d_in;
                message_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        /// <summary>
        /// Sends the drive index and message code with the caller's current value, and on success
        /// overwrites data with the float from the reply.
        /// </summary>
        public static byte GetDriveData(int drvidx, int message, ref float data)
        {
            s_50202 st50202 = new s_50202();
            st50202.Init();
            st50202.drvidx_Data = drvidx;
            st50202.message_Data = message;
            st50202.data_Data = data;

            bool b = VELRETORInternal.Interface.TransferData(ref st50202);
            if (!b)
            {
                return 0;
            }
            data = st50202.data_Data;
            return st50202.Return_Data;
        }
        /// <summary>
        /// Batch form with one struct per element of data. message must hold at least data.Length
        /// entries, or the first loop throws IndexOutOfRangeException; any extra entries are
        /// ignored. On success message[i], data[i] and result byte i all come from struct i.
        /// Example: data of length 3 sends three structs and returns a 3-byte array of reply codes.
        /// </summary>
        public static Byte[] GetDriveData(int drvidx, int[] message, ref float[] data)
        {
            s_50202[] st50202 = new s_50202[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                st50202[i].Init();
                st50202[i].drvidx_Data = drvidx;
                st50202[i].message_Data = message[i];
                st50202[i].data_Data = data[i];
            }
            bool b = VELRETORInternal.Interface.TransferStatusData(ref st50202);
            if (!b)
            {
                // null, not an empty array, marks a failed transfer; data and message are left as
                // they were.
                return null;
            }
            Byte[] ret = new Byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                message[i]= st50202[i].message_Data;
                data[i] = st50202[i].data_Data;
                ret[i] = st50202[i].Return_Data;
            }
            return ret;
        }
        #endregion
        #region 从站数据获取和设置

        /// <summary>
        /// Raw slave data request: a 50-byte data block first, then length, slave index and data
        /// type, then the return byte.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50203
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public byte[] data_Data;
            public InterfaceConfig.sParData len_Head;
            public Int32 len_Data;
            public InterfaceConfig.sParData slidx_Head;
            public Int32 slidx_Data;
            public InterfaceConfig.sParData dataType_Head;
            public Int32 dataType_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = SlaveInfoSerialize.M_ECatGetSlData;
                MethodID.NumOfParams = 5;  //ECatGetSlData需要几个参数传输数据

                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 50;  //data数值的长度，固定长度，尽量长，减少传输的次数，提高传输效率
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                slidx_Head.Length = 4;
                dataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                dataType_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        public static byte GetSlData(ref Byte[] data, int len, int slidx, int dataType)
        {
            s_50203 st50203 = new s_50203();
            st50203.Init();
            // An array shorter than 50 bytes is padded into a zeroed 50-byte block; an array of 50
            // bytes or more is placed in the struct as it is.
            if (st50203.data_Head.Length > data.Length)
            {
                st50203.data_Data = new byte[st50203.data_Head.Length];
                Buffer.BlockCopy(data, 0, st50203.data_Data, 0, data.Length);
            }
            else
            {
                st50203.data_Data = data;
            }
            st50203.len_Data = len;
            st50203.slidx_Data = slidx;
            st50203.dataType_Data = dataType;

            bool b = VELRETORInternal.Interface.TransferData(ref st50203);
            if (!b)
            {
                return 0;
            }
            // The same test picks the way back. Example: a 10-byte array receives the first 10
            // bytes of the reply block. For 50 bytes or more, data takes whatever array data_Data
            // holds after the transfer.
            if (st50203.data_Head.Length > data.Length)
            {
                Buffer.BlockCopy(st50203.data_Data, 0, data, 0, data.Length);
            }
            else
            {
                data = st50203.data_Data;
            }
            return st50203.Return_Data;
        }
        #endregion
    }
}
