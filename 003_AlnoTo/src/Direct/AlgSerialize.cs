/*
 * Reads an administrator-mode flag by filling an s_10000 request with method identifier
 * M_Aget_admsett and a parameter count of 1, then passing it by reference to
 * VELRETORInternal.Interface.TransferData and reading back a one-byte boolean.
 */
using System.Windows.Forms;

using AlnoTo.Direct.Common;

namespace AlnoTo.Direct
{
    #region "Interface_Alg_SManagement"
    internal class AlgSerialize
    {
        static uint M_Aget_admsett = 10000;

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        struct s_10000
        {
            public InterfaceConfig.sBuffData MethodID;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_Aget_admsett;
                MethodID.NumOfParams = 1;
                Return_Data = false;
            }
        }

        public static bool Aget_admsett()
        {
            s_10000 t = new s_10000();
            t.Init();

            // If the transfer fails the result is false, which is also the value Init preset in
            // Return_Data. Otherwise the value left in the struct after the transfer is returned.
            if (VELRETORInternal.Interface.TransferData(ref t) == false)
                return false;
            return t.Return_Data;
        }
    }
    #endregion
}
