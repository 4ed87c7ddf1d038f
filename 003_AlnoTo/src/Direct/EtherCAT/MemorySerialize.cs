/*
 * Sends slave memory set, get and reset requests as fixed-layout messages, and copies the results
 * back into the caller's array. Each public method creates a fresh request struct and calls its
 * Init to set the method number and every parameter header. It then stores the arguments and calls
 * TransferData once. The set and get paths share the same size logic: at most 50 bytes travel, and
 * the caller's array is padded or cut to that fixed block on the way out and on the way back.
 */
namespace AlnoTo.Direct.EtherCAT
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Builds numbered request messages for the slave memory calls and sends them through
    /// VELRETORInternal.Interface.TransferData; each message struct is laid out sequentially, so
    /// field order is the wire order.
    /// </summary>
    class MemorySerialize
    {
        /// <summary>
        /// Method numbers; each Init writes one into MethodID.MethodID to mark which call the
        /// message carries.
        /// </summary>
        private static uint M_SetECatMemX = 50401;
        private static uint M_GetECatMemX = 50402;
        private static uint M_RstECatMemX = 50403;
        /// <summary>
        /// Set request with five parameter blocks (slave, address, length, data, return), matching
        /// NumOfParams = 5. Each head Length equals the byte size of the field after it: 4 for
        /// Int32, 50 for data_Data and 1 for the Byte return.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50401
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData sl_Head;
            public Int32 sl_Data;
            public InterfaceConfig.sParData addr_Head;
            public Int32 addr_Data;
            public InterfaceConfig.sParData len_Head;
            public Int32 len_Data;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// SizeConst must stay equal to data_Head.Length, because SetECatMemX and GetECatMemX
            /// allocate data_Data from the head length, not from this attribute.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public byte[] data_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = MemorySerialize.M_SetECatMemX;
                MethodID.NumOfParams = 5;  //SetECatMemX需要几个参数传输数据

                sl_Head.Dir = InterfaceConfig.eDataDir.d_in;
                sl_Head.Length = 4;
                addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                addr_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 50;  //data数值的长度，固定长度，尽量长，减少传输的次数，提高传输效率
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        /// <summary>
        /// Get request with the same layout as s_50401; only the method number and the d_out data
        /// block differ.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50402
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData sl_Head;
            public Int32 sl_Data;
            public InterfaceConfig.sParData addr_Head;
            public Int32 addr_Data;
            public InterfaceConfig.sParData len_Head;
            public Int32 len_Data;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public byte[] data_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = MemorySerialize.M_GetECatMemX;
                MethodID.NumOfParams = 5;  //GetECatMemX需要几个参数传输数据

                sl_Head.Dir = InterfaceConfig.eDataDir.d_in;
                sl_Head.Length = 4;
                addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                addr_Head.Length = 4;
                len_Head.Dir = InterfaceConfig.eDataDir.d_in;
                len_Head.Length = 4;
                data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                data_Head.Length = 50;  //data数值的长度，固定长度，尽量长，减少传输的次数，提高传输效率
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        /// <summary>
        /// Reset request with no arguments, only the method header and a return block marked
        /// d_void; NumOfParams = 1 counts that return block.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50403
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = MemorySerialize.M_RstECatMemX;
                MethodID.NumOfParams = 1;  //RstECatMemX需要几个参数传输数据

                Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                Return_Head.Length = 1;  //ret固定占用一个字节
                Return_Data = 0;
            }
        }
        /// <summary>
        /// Returns the reply byte on success and 255 when the transfer fails, leaving data
        /// unchanged. Example: a 20-byte array goes into a zeroed 50-byte block and gets its 20
        /// bytes back. An 80-byte array sends bytes 0–49 only and gets only those back, while bytes
        /// 50–79 stay as they were. len is sent as given and is not checked against either size,
        /// and a null data throws on data.Length.
        /// </summary>
        public static byte SetECatMemX(int sl, int addr, int len, ref byte[] data)
        {
            s_50401 st50401 = new s_50401();
            st50401.Init();
            st50401.sl_Data = sl;
            st50401.addr_Data = addr;
            st50401.len_Data = len;
            if (st50401.data_Head.Length > data.Length)
            {
                st50401.data_Data = new byte[st50401.data_Head.Length];
                Buffer.BlockCopy(data, 0, st50401.data_Data, 0, data.Length);
            }
            else
            {
                st50401.data_Data = new byte[st50401.data_Head.Length];
                Buffer.BlockCopy(data, 0, st50401.data_Data, 0, st50401.data_Data.Length);
            }
            // The struct is passed by ref; after a true result its Return_Data and data_Data are
            // read as the reply.
            bool b = VELRETORInternal.Interface.TransferData(ref st50401);
            if (!b)
            {
                return 255;
            }
            // The same length test picks how to return the data: copy back into the caller's
            // shorter array, or into the first 50 bytes of the caller's longer array.
            if (st50401.data_Head.Length > data.Length)
            {
                Buffer.BlockCopy(st50401.data_Data, 0, data, 0, data.Length);
            }
            else
            {
                Buffer.BlockCopy(st50401.data_Data, 0, data, 0, st50401.data_Data.Length);
            }
            return st50401.Return_Data;
         }
        /// <summary>
        /// Same flow as SetECatMemX but with the get message. The caller's bytes are still copied
        /// into the request first. On success the first min(50, data.Length) reply bytes overwrite
        /// them, and a failure returns 255 with data unchanged.
        /// </summary>
        public static byte GetECatMemX(int sl, int addr, int len, ref byte[] data)
        {
            s_50402 st50402 = new s_50402();
            st50402.Init();
            st50402.sl_Data = sl;
            st50402.addr_Data = addr;
            st50402.len_Data = len;
            if (st50402.data_Head.Length > data.Length)
            {
                st50402.data_Data = new byte[st50402.data_Head.Length];
                Buffer.BlockCopy(data, 0, st50402.data_Data, 0, data.Length);
            }
            else
            {
                st50402.data_Data = new byte[st50402.data_Head.Length];
                Buffer.BlockCopy(data, 0, st50402.data_Data, 0, st50402.data_Data.Length);
            }
            bool b = VELRETORInternal.Interface.TransferData(ref st50402);
            if (!b)
            {
                return 255;
            }
            if (st50402.data_Head.Length > data.Length)
            {
                Buffer.BlockCopy(st50402.data_Data, 0, data, 0, data.Length);
            }
            else
            {
                Buffer.BlockCopy(st50402.data_Data, 0, data, 0, st50402.data_Data.Length);
            }
            return st50402.Return_Data;
        }
        /// <summary>
        /// Sends the reset message and ignores both the transfer result and the reply byte.
        /// </summary>
        public static void RstECatMemX()
        {
            s_50403 st50403 = new s_50403();
            st50403.Init();
            VELRETORInternal.Interface.TransferData(ref st50403);
        }
    }
}
