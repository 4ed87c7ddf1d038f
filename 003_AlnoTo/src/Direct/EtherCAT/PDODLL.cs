/*
 * Declares the two native entry points that PDO calls outside client mode to write or read a
 * slave's sync-manager data through a raw memory pointer.
 */
namespace AlnoTo.Direct.EtherCAT
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Runtime.InteropServices;


    class PDODLL
    {
        #region EtherCAT-SlaveDat

        /// <summary>
        /// Neither function returns a status, so PDO reports true whenever the call comes back.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "ECatSlaveSmData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSlaveSmData(int slid, int smid, IntPtr data, int offset, int len);

        [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetSlaveSmData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSlaveSmData(int slid, int smid, IntPtr data, int offset, int len);

        #endregion 
    }
}
