using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// Direct fieldbus memory access. In HMI client mode calls go through MemorySerialize;
    /// otherwise they go straight to the native library.
    /// </summary>
    public class Memory
    {
        #region Methotds for direct memory access
        /// <summary>
        /// Writes data to 'virtual memory' (Access to 'NCTrtlib.dll')
        /// </summary>
        /// <param name="sl">Slave which exchanges the data</param>
        /// <param name="addr">Register address</param>
        /// <param name="len">Length of register to write</param>
        /// <param name="data">Data to write</param>
        /// <returns>Error code</returns>
        public static byte SetECatMemory(int sl, int addr, int len, ref byte[] data) // Direct Memory Access
        {
            // The client-mode path returns before any unmanaged memory is allocated.
            if (Config.HMIClientMode)
                return MemorySerialize.SetECatMemX(sl, addr, len, ref data);

            // The unmanaged block is sized from data.Length, not len. The native call reads len
            // bytes from it, so len should not exceed data.Length.
            IntPtr _data = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, _data, data.Length);

            byte ret = MemoryDLL.SetECatMemX(sl, addr, len, _data);

            // The block is freed right after the call, so the native side must not keep the
            // pointer.
            Marshal.FreeHGlobal(_data);

            return ret;
        }

        /// <summary>
        /// Reads data from 'virtual memory' (Access to 'NCTrtlib.dll')
        /// </summary>
        /// <param name="sl">Slave which exchanges the data</param>
        /// <param name="addr">Register address</param>
        /// <param name="len">Length of register to read</param>
        /// <param name="data">Data to read</param>
        /// <returns>Error code</returns>
        public static byte GetECatMemory(int sl, int addr, int len, ref byte[] data) // Direct Memory Access
        {
            if (Config.HMIClientMode)
                return MemorySerialize.GetECatMemX(sl, addr, len, ref data);

            // The block is not cleared before the native call writes into it.
            IntPtr _data = Marshal.AllocHGlobal(data.Length);

            byte ret = MemoryDLL.GetECatMemX(sl, addr, len, _data);

            // All data.Length bytes are copied back, so the whole caller array is overwritten, not
            // just the first len bytes.
            Marshal.Copy(_data, data, 0, data.Length);
            Marshal.FreeHGlobal(_data);

            return ret;
        }

        /// <summary>
        /// Resets 'virtual memory' (Access to 'NCTrtlib.dll')
        /// </summary>
        public static void RstECatMemory() // Direct Memory Access
        {
            // Client mode sends the reset to the host and skips the local library.
            if (Config.HMIClientMode)
            {
                MemorySerialize.RstECatMemX();
                return;
            }

            MemoryDLL.RstECatMemX();
        }
        #endregion
    }
}
