namespace AlnoTo.Direct.EtherCAT
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// PDO数据操作类
    /// 提供内部的SM数据的访问接口
    /// </summary>
    public class PDO
    {
        #region ECatSlaveSmData - 通过PDO通道，设置一个本地slave内部寄存器写WD-SM对应的数据
        /// <summary>
        /// 通过PDO通道，设置一个本地slave内部寄存器SM对应的数据
        /// 从slave的内部views
        /// </summary>
        /// <param name="slid"> 设置数据的slave的逻辑地址索引 </param>
        public static bool SetSlaveSmData(int slid, int smid, ref byte[] data, int offset, int len)
        {
            // In operator-panel client mode the request is sent as a message and the native
            // library is not called; false means the transfer failed. The native call has no
            // status, so the local path returns true.
            if (Config.HMIClientMode)
            {
                return PDOSerialize.SetSlaveSmData(slid, smid, ref data, offset, len);
            }
            // data is copied to unmanaged memory and then back, so the caller's array reflects
            // anything the library wrote; data.Length, not len, sets the size of the block.
            IntPtr dataPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
            System.Runtime.InteropServices.Marshal.Copy(data, 0, dataPtr, data.Length);

            PDODLL.SetSlaveSmData(slid, smid, dataPtr, offset, len);

            System.Runtime.InteropServices.Marshal.Copy(dataPtr, data, 0, data.Length);
            // Freed only after the copy back. An exception thrown by the native call would skip
            // this free.
            System.Runtime.InteropServices.Marshal.FreeHGlobal(dataPtr);
            return true;
        }
        #endregion
 
        #region ECatGetSlaveSmData - 通过PDO通道，获取一个本地slave内部寄存器SM对应的数据
        /// <summary>
        /// 通过PDO通道，获取一个本地slave内部寄存器SM对应的数据
        /// 从slave的内部views
        /// </summary>
        public static bool GetSlaveSmData(int slid, int smid, ref Byte[] data, int offset, int len)
        {
            // Client mode returns false when the transfer fails and data was not filled; the
            // native call has no status, so the local path returns true.
            if (Config.HMIClientMode)
            {
                return PDOSerialize.GetSlaveSmData(slid, smid, ref data, offset, len);
            }
            // Uninitialised unmanaged memory; the caller's array is overwritten with the whole
            // block, data.Length bytes, after the call.
            IntPtr dataPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);

            PDODLL.GetSlaveSmData(slid, smid, dataPtr, offset, len);

            System.Runtime.InteropServices.Marshal.Copy(dataPtr, data, 0, data.Length);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(dataPtr);
            return true;
        }
        #endregion


    }
}
