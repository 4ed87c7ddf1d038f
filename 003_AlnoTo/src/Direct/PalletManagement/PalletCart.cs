using System;

namespace AlnoTo.Direct.PalletManagement
{
    public class PalletCart
    {
        /// <summary>
        /// Liefert die Länge der Tabelle
        /// </summary>
        /// <returns></returns>
        public static int getPalletCartTableLength()
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.getPalletCartTableLength();
            }
            else
            {
                return PalletCartDLL.getPalletCartTableLength();
            }
        }

        /// <summary>
        /// Liefer die Länge einer Kassette
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static int getCartridgeLength(int n)
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.getPalletCartridgeLength(n);
            }
            else
            {
                return PalletCartDLL.getPalletCartridgeLength(n);
            }
        }

        /// <summary>
        /// Gibt die Länge der erlaubten Spindelaufspannungen
        /// </summary>
        /// <returns></returns>
        public static int getWorkMountLength()
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.getWorkMountLength();
            }
            else
            {
                return PalletCartDLL.getWorkMountLength();
            }
        }

        /// <summary>
        /// Gibt den Wert bei dem die Paletten auf Spindel anfangen
        /// </summary>
        /// <returns></returns>
        public static int getStartOfWorkMountCart()
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.getStartOfWorkMountCart();
            }
            else
            {
                return PalletCartDLL.getStartOfWorkMountCart();
            }
        }

        /// <summary>
        /// Holt sich den Wert der Palettentabelle an der Zelle [iCartID][iPlaceID]
        /// </summary>
        /// <param name="iCartID"></param>
        /// <param name="iPlaceID"></param>
        /// <returns></returns>
        public static int getPalletCart_RowId(int iCartID, int iPlaceID)
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.getPalletCart_RowId(iCartID, iPlaceID);
            }
            else
            {
                return PalletCartDLL.getPalletCart_RowId(iCartID, iPlaceID);
            }
        }

        /// <summary>
        /// Holt sich den Index der die Start und Endzellen der geforderten Kassette liefert
        /// </summary>
        /// <param name="iCartridge">ID der Kassette</param>
        /// <param name="oStartIndex">Startindex</param>
        /// <param name="oEndIndex">Endindex</param>
        /// <returns></returns>
        public static int getPalletCart_CartIndex(int iCartridge, ref int oStartIndex, ref int oEndIndex)
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.getPalletCart_CartIndex(iCartridge,ref oStartIndex, ref oEndIndex);
            }
            else
            {
                return PalletCartDLL.getPalletCart_CartIndex(iCartridge, ref oStartIndex, ref oEndIndex);
            }
        }

        /// <summary>
        /// Setzt den Wert an der Palettentabelle [iCartID][iPlaceID] auf data
        /// </summary>
        /// <param name="iCartID"></param>
        /// <param name="iPlaceID"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int setPalletCart_RowId(int iCartID, int iPlaceID, int data, bool UseMutex)
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.setPalletCart_RowId(iCartID, iPlaceID, data, UseMutex);
            }
            else
            {
                return PalletCartDLL.setPalletCart_RowId(iCartID, iPlaceID, data, UseMutex);
            }
        }

        /// <summary>
        /// Eine Palette einsamt ihren Magazinzelleninformationen in einen freien Platz der geforderten Kassette ein
        /// </summary>
        /// <param name="iCartridgeId">Kasetten Id</param>
        /// <param name="iPotId">Zellen Id</param>
        /// <param name="iToolRowId">Palletten Id</param>
        /// <param name="UseMutex"></param>
        /// <returns></returns>
        public static int setPalletCart_InsertPallet(int iCartridgeId, int iPotId, int iToolRowId, bool UseMutex)
        {
            if (Config.HMIClientMode)
            {
                return PalletCartSerialize.setPalletCart_InsertPallet(iCartridgeId, iPotId, iToolRowId, UseMutex);
            }
            else
            {
                return PalletCartDLL.setPalletCart_InsertPallet(iCartridgeId, iPotId, iToolRowId, UseMutex);
            }
        }
    }
}
