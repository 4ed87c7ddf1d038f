using AlnoTo;

namespace AlnoTo.Direct.PalletManagement
{
    public class Init
    {
        /// <summary>
        /// Speichert den Inhalt der Palettentabellen auf den Datenträger.
        /// </summary>
        /// <returns>VELRETOR-Fehlerwert</returns>
        public static int setPalletTblSave()
        {
            if (Config.HMIClientMode)
            {
                return InitSerialize.setPalletTblSave();
            }
            else
            {
                return InitDLL.setPalletTblSave();
            }
        }

        /// <summary>
        /// Löscht den Inhalt der Palettentabellen auf dem Datenträger.
        /// </summary>
        /// <returns>VELRETOR-Fehlerwert</returns>
        public static int clrPalletTblSave()
        {
            if (Config.HMIClientMode)
            {
                return InitSerialize.clrPalletTblSave();
            }
            else
            {
                return InitDLL.clrPalletTblSave();
            }
        }

        /// <summary>
        /// Ruft die Kassettenladefehler und Palettenladefehler ab Depot 1
        /// </summary>
        /// <param name="iPalletsErrLen">Anzahl Paletteneinträge</param>
        /// <param name="oPalletReadErr">Lesefehler der Palettentabellen</param>
        /// <param name="oPalletWriteErr">Schreibfehler der Palettentabellen</param>
        /// <param name="iCartErrLen">Anzahl der Kassetteneinträge</param>
        /// <param name="oCartLoadErr">Ladefehler der Magezine</param>
        /// <returns>Anzahl der Fehlereinträge</returns>
        public static uint GetLoadErrors(uint iPalletsErrLen, ref ulong[] oPalletReadErr, ref ulong[] oPalletWriteErr, uint iCartErrLen, ref byte[] oCartLoadErr)
        {
            if (Config.HMIClientMode)
            {
                return InitSerialize.GetLoadErrors(iPalletsErrLen, ref oPalletReadErr, ref  oPalletWriteErr, iCartErrLen, ref oCartLoadErr);
            }
            else
            {
                return InitDLL.GetLoadErrors(iPalletsErrLen, ref oPalletReadErr, ref  oPalletWriteErr, iCartErrLen, ref oCartLoadErr);
            }
        }

        /// <summary>
        /// Löscht die gesamte Palettentabelle.
        /// </summary>
        /// <returns>VELRETOR-Fehlerwert, Fehler bei Überschreitung der max. Länge.</returns>
        public static int setPallet_ClearTable()
        {
            if (Config.HMIClientMode)
            {
                return InitSerialize.setPallet_ClearTable();
            }
            else
            {
                return InitDLL.setPallet_ClearTable();
            }
        }

        /// <summary>
        /// Liest den Wert der Modultabelle ab Depot 1.
        /// </summary>
        /// <returns>Wert der Modultabelle</returns>
        public static byte getPallet_PAL()
        {
            if (Config.HMIClientMode)
            {
                return InitSerialize.getPallet_PAL();
            }
            else
            {
                return InitDLL.getPallet_PAL();
            }
        }
    }
}
