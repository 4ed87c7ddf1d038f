using System.Runtime.InteropServices;

namespace AlnoTo.Direct.PalletManagement
{
	class PalletCartSerialize
	{
        #region M_getPalletCartTableLength

        static uint M_getPalletCartTableLength = 110301;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110301
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                // Alle Member initialisieren
                MethodID.MethodID = M_getPalletCartTableLength;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static int getPalletCartTableLength()
        {
            s_110301 n_Data = new s_110301();

            n_Data.Init();

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_getPalletCartLength
        static uint M_getPalletCartLength = 110302;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110302
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public int n_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                // Alle Member initialisieren
                MethodID.MethodID = M_getPalletCartLength;
                MethodID.NumOfParams = 2;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static int getPalletCartridgeLength(int n)
        {
            s_110302 n_Data = new s_110302();

            n_Data.Init();
            n_Data.n_Data = n;

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_getPalletCartSpSbyLength
        static uint M_getPalletCartSpSbyLength = 110303;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110303
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                // Alle Member initialisieren
                MethodID.MethodID = M_getPalletCartSpSbyLength;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static int getWorkMountLength()
        {
            s_110303 n_Data = new s_110303();

            n_Data.Init();

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_getPalletCartStartOfSpCart

        static uint M_getPalletCartStartOfSpCart = 110304;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110304
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                // Alle Member initialisieren
                MethodID.MethodID = M_getPalletCartStartOfSpCart;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static int getStartOfWorkMountCart()
        {
            s_110304 n_Data = new s_110304();

            n_Data.Init();

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_getPalletCart_PalletRowId
        static uint M_getPalletCart_PalletRowId = 110308;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110308
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                // Alle Member initialisieren
                MethodID.MethodID = M_getPalletCart_PalletRowId;
                MethodID.NumOfParams = 2;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static int getPalletCart_RowId(int iCartID, int iPlaceID)
        {
            s_110308 n_Data = new s_110308();

            n_Data.Init();
            n_Data.CartID_Data = iCartID;
            n_Data.PlaceID_Data = iPlaceID;

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_getPalletCart_CartIndex
        static uint M_getPalletCart_CartIndex = 110309;
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110309
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iCartridge_Head;
            public int iCartridge_Data;
            public InterfaceConfig.sParData oStartIndex_Head;
            public int oStartIndex_Data;
            public InterfaceConfig.sParData oEndIndex_Head;
            public int oEndIndex_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                // Alle Member initialisieren
                MethodID.MethodID = M_getPalletCart_CartIndex;
                MethodID.NumOfParams = 4;

                iCartridge_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iCartridge_Head.Length = 4;
                oStartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                oStartIndex_Head.Length = 4;
                oEndIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                oEndIndex_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        public static int getPalletCart_CartIndex(int iCartridge, ref int oStartIndex, ref int oEndIndex)
        {
            s_110309 n_Data = new s_110309();

            n_Data.Init();
            n_Data.iCartridge_Data = iCartridge;
            n_Data.oStartIndex_Data = oStartIndex;
            n_Data.oEndIndex_Data = oEndIndex;

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                oStartIndex = n_Data.oStartIndex_Data;
                oEndIndex = n_Data.oEndIndex_Data;
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_setPalletCart_PalletRowId
        static uint M_setPalletCart_PalletRowId = 110313;
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
private struct s_110313
{
public InterfaceConfig.sBuffData MethodID;

 public InterfaceConfig.sParData CartID_Head; 
 public int CartID_Data;
 public InterfaceConfig.sParData PlaceID_Head; 
 public int PlaceID_Data;
 public InterfaceConfig.sParData data_Head; 
 public int data_Data;
 public InterfaceConfig.sParData UseMutex_Head; 
[MarshalAs(UnmanagedType.U1)]
 public bool UseMutex_Data;

public InterfaceConfig.sParData Return_Head;
public int Return_Data;

public void Init ()
{// Alle Member initialisieren
MethodID.MethodID = M_setPalletCart_PalletRowId;
	MethodID.NumOfParams = 4;
 data_Head.Dir = InterfaceConfig.eDataDir.d_in; 
data_Head.Length = 4; 
 UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; 
UseMutex_Head.Length = 1; 

Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
Return_Head.Length = 4;
	Return_Data = 0;
}
}

        public static int setPalletCart_RowId(int iCartID, int iPlaceID, int data, bool UseMutex)
        {
            s_110313 n_Data = new s_110313();

            n_Data.Init();
            n_Data.CartID_Data = iCartID;
            n_Data.PlaceID_Data = iPlaceID;
            n_Data.data_Data = data;
            n_Data.UseMutex_Data = UseMutex;

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_setPalletCart_ReIntiTable
        static uint M_setPalletCart_ReIntiTable = 110314;
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
private struct s_110314
{
public InterfaceConfig.sBuffData MethodID;

public InterfaceConfig.sParData Return_Head;
public int Return_Data;

public void Init ()
{// Alle Member initialisieren
MethodID.MethodID = M_setPalletCart_ReIntiTable;
	MethodID.NumOfParams = 1;

Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
Return_Head.Length = 4;
	Return_Data = 0;
}
}

        public static int setPalletCart_ReIntiTable()
        {
            s_110314 n_Data = new s_110314();

            n_Data.Init();

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion

        #region M_setPalletCart_InsertPallet
        static uint M_setPalletCart_InsertPallet = 110315;
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
private struct s_110315
{
public InterfaceConfig.sBuffData MethodID;

public InterfaceConfig.sParData iCartridgeId_Head;
public int iCartridgeId_Data;
public InterfaceConfig.sParData iPotId_Head;
public int iPotId_Data;
public InterfaceConfig.sParData iToolRowId_Head;
public int iToolRowId_Data;
public InterfaceConfig.sParData UseMutex_Head;
[MarshalAs(UnmanagedType.U1)]
public bool UseMutex_Data;

public InterfaceConfig.sParData Return_Head;
public int Return_Data;

public void Init ()
{// Alle Member initialisieren
MethodID.MethodID = M_setPalletCart_InsertPallet;
	MethodID.NumOfParams = 5;
 iCartridgeId_Head.Dir = InterfaceConfig.eDataDir.d_in; 
iCartridgeId_Head.Length = 4; 
 iPotId_Head.Dir = InterfaceConfig.eDataDir.d_in; 
iPotId_Head.Length = 4; 
 iToolRowId_Head.Dir = InterfaceConfig.eDataDir.d_in; 
iToolRowId_Head.Length = 4; 
 UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in; 
UseMutex_Head.Length = 1; 

Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
Return_Head.Length = 4;
	Return_Data = 0;
}
}

        public static int setPalletCart_InsertPallet(int iCartridgeId, int iPotId, int iRowId, bool UseMutex)
        {
            s_110315 n_Data = new s_110315();

            n_Data.Init();
            n_Data.iCartridgeId_Data = iCartridgeId;
            n_Data.iPotId_Data = iPotId;
            n_Data.iToolRowId_Data = iRowId;
            n_Data.UseMutex_Data = UseMutex;

            if (VELRETORInternal.Interface.TransferData(ref n_Data))
            {
                return n_Data.Return_Data;
            }
            return 0;
        }

        #endregion


    }
}
