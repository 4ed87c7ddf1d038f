namespace AlnoTo.Direct.EtherCAT
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.InteropServices;


    /// <summary>
    /// EtherCAT从站状态访问接口
    /// 提供在线状态信息，驱动器状态信息
    /// </summary>
    public class SlaveInfo
    {
        /// <summary>
        /// Bits 5 to 7 of the configuration flag; lower bits have no names here.
        /// </summary>
        [Flags]
        public enum InfoConfig : ushort
        {
            Configured = 1 << 5,  ///< the slave is configured
            PDOConfig = 1 << 6,  ///< the slave is pdo mapping configured
            PDOAssign = 1 << 7,  ///< the slave is pdo assigning configured
        }

        /// <summary>
        /// Selects which slave value GetSlData returns through its dataType argument.
        /// </summary>
        public enum SlData : ushort
        {
            DLStatus	 =	0,/* state of the data link layer*/ 
            ALStatus     =   1, //< state of the application layer
            CRCError	 =	2,/* total value of the CRC - Error counters*/ 
            LinkError	 =	3,/* total value of the Link error counters	(at the moment only carrier loss)	*/ 
            SmWdError	 =	4,/* value of the SM watchdog error counter	indicates the number of SM watchdog error detected	*/ 
            Connected	 =	5,	/*last check	info if the slave is connected*/
            ALStatusCode =	6, /*ec_slave[i].ALStatusCode in the Main*/
            InitCmdState =	7, /*.ecx_context, state of InitCmd,  0 = InitCMD never requested with ecx_reqinitecmd */
            InitCmdNumbers	=	8,/*number of InitCmds*/
            MBErrorCounter	=	9,/*counter reading from SM with type MBXERR via ecx_mbxerror()*/
            SoEChnCount	=	10,	/*number of channels of SoE*/
            TimeOuts	=	11,	/*time out values for state change operations, ecx_context.timeout()*/
            DcSettings	=	12,	/*ec_slave[i].cycle,ec_slave[i].cycle,ec_slave[i].hold,ec_slave[i].DCshift,ec_slave[i].DCactive*/
            DcDebug	=	13,
            ErrorCounters	=	14,	/*ec_slave[i].txerror layed by 8*p (_p_ort)*/
            EcatPortDesc	=	15,	/*L,H,J (S) port is "selected" when to selected port is refering  */
        }
        /// <summary>
        /// IO对应EtherCAT具体子站信息
        /// </summary>
        public struct sSlaveInfo
        {
            public UInt32 vendorId;  ///< 供应商厂商号
            public UInt32 prodCode;  ///< 产品号
            public UInt32 revNum;    ///< 版本号
            public UInt32 serNum;    ///< 序列号
            public UInt16 mailProt;  ///< supported mailbox protocols
            public InfoConfig Config;       ///< configuration flag with bit field

            public int FileSlPos;   ///< position in EnvironmentFile (may be different from ethercat master)
            public UInt16 EcatAddress;     ///< physical memory address of the EtherCAT slave controller
            public int SoEChannel;
            public Byte FMMUNum;    //< number of FMMU channels
            public Byte SMNum;      //< number of SM channels
        }

        #region 从站信息获取
        /// <summary>
        /// Picks the client message path or the native library from Config.HMIClientMode, and both
        /// paths return the same byte status. In client mode a failed transfer returns 0.
        /// </summary>
        public static byte GetSlave(ref sSlaveInfo tslDes, int i)
        {
            if (Config.HMIClientMode)
            {
                return SlaveInfoSerialize.GetSlave(ref tslDes, i);
            }
            return SlaveInfoDLL.GetSlave(ref tslDes, i);
        }
        #endregion

        #region 从站驱动器数据获取和设置

        public static byte GetDriveData(int drvidx, int message, ref float data)
        {
            if (Config.HMIClientMode)
            {
                return SlaveInfoSerialize.GetDriveData(drvidx, message, ref data);
            }
            return SlaveInfoDLL.GetDriveData(drvidx, message, ref data);
        }

        /// <summary>
        /// The native path makes one call per element, while client mode sends all elements in one
        /// batch and returns null if that batch fails. message must be at least as long as data.
        /// </summary>
        public static byte[] GetDriveData(int drvidx, int[] message, ref float[] data)
        {
            if (Config.HMIClientMode)
            {
                return SlaveInfoSerialize.GetDriveData(drvidx, message, ref data);
            }
            Byte[] ret = new Byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                ret[i] = SlaveInfoDLL.GetDriveData(drvidx, message[i], ref data[i]);
            }
            return ret;
        }
        #endregion

        #region 从站数据获取

        /// <summary>
        /// In the native path the caller's whole array is sent to the library and copied back, so
        /// data.Length must cover len.
        /// </summary>
        public static byte GetSlData(ref Byte[] data, int len, int slidx, int dataType)
        {
            if (Config.HMIClientMode)
            {
                return SlaveInfoSerialize.GetSlData(ref data, len, slidx, dataType);
            }
            IntPtr dataPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
            System.Runtime.InteropServices.Marshal.Copy(data, 0, dataPtr, data.Length);

            byte retval = SlaveInfoDLL.GetSlData(dataPtr, len, slidx, dataType);

            System.Runtime.InteropServices.Marshal.Copy(dataPtr, data, 0, data.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(dataPtr);
            return retval;
        }

        #endregion
    }
}
