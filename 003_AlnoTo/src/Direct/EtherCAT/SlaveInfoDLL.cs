namespace AlnoTo.Direct.EtherCAT
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.InteropServices;


    class SlaveInfoDLL
    {
        #region 从站信息获取 - 状态监控 (获取EtherCAT网络状态结构体)

        /// <summary>
        /// The layout of sSlaveInfo must match the native struct, because it is passed by
        /// reference.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "GetECatSlave", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetSlave(ref SlaveInfo.sSlaveInfo tslDes, int i);

        #endregion
        #region 从站驱动器数据获取和设置

        [DllImport("NCTrtlib.dll", EntryPoint = "GetECatDriveData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetDriveData(int drvidx, int message, ref float data);

        #endregion
        #region 从站数据获取和设置

        [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetSlData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern byte GetSlData(IntPtr data, int len, int slidx, int dataType);

        #endregion
    }
}
