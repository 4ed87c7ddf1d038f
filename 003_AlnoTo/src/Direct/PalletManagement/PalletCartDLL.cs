using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PalletManagement
{
    class PalletCartDLL
    {
        /// <summary>
        /// Liefert die Länge der VELRETOR Palettentabelle
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getPalletCartTableLength();

        /// <summary>
        /// Liefert die Länge einer Palettenkassette
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getPalletCartridgeLength(int n);

        /// <summary>
        /// Liefert die Länge der erlaubten Pallten für den Spindelbetrieb
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", EntryPoint = "getPalletCartWorkMountLength", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getWorkMountLength();

        /// <summary>
        /// Gibt den Wert bei dem die Paletten auf Spindel anfangen
        /// </summary>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", EntryPoint = "getPalletCartStartOfWorkMountCart", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getStartOfWorkMountCart();

        /// <summary>
        /// Liefert den Wert der Palettentabelle mit den [Bearbeitungserlaubnis, Pallettenid, Magazinzellenid] 
        /// der durch die [Kassettenid, Zellenid] referenziert wird
        /// </summary>
        /// <param name="iCartID"></param>
        /// <param name="iPlaceID"></param>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getPalletCart_RowId(int iCartID, int iPlaceID);

        /// <summary>
        /// Liefert die Indexe die zu einer Kassette gehören an
        /// </summary>
        /// <param name="iCartridge">ID der Kassette</param>
        /// <param name="oStartIndex">erste Zelle der Kassette (Out)</param>
        /// <param name="oEndIndex">letzte Zelle der Kassette (Out)</param>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getPalletCart_CartIndex(int iCartridge, ref int oStartIndex, ref int oEndIndex);

        /// <summary>
        /// Trägt den Wert in die Palettentabelle ein die sich aus den [Bearbeitungserlaubnis, 
        /// Pallettenid, Magazinzellenid] und der die durch [Kassettenid, Zellenid]
        /// </summary>
        /// <param name="iCartID">Kassetten Id</param>
        /// <param name="iPlaceID">Zellen Id</param>
        /// <param name="data">Pallettendaten</param>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setPalletCart_RowId(int iCartID, int iPlaceID, int data, [MarshalAs(UnmanagedType.U1)] bool UseMutex);

        /// <summary>
        /// Speichert Pallete in Kassette ein
        /// </summary>
        /// <param name="iCartridgeId">ID der Kassette</param>
        /// <param name="iPotId"></param>
        /// <param name="iToolRowId"></param>
        /// <param name="UseMutex"></param>
        /// <returns></returns>
        [DllImport("NCTrtPallet.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int setPalletCart_InsertPallet(int iCartridgeId, int iPotId, int iToolRowId, [MarshalAs(UnmanagedType.U1)] bool UseMutex);
    }
}
