/*
 * Wraps cartridge-table queries and updates as calls through
 * VELRETORInternal.Interface.TransferData. Each public static method creates one of the private
 * sequential-layout structs and calls its Init. Init stamps in a method ID from the matching M_
 * constant, plus a direction and byte length for each parameter header. The method then copies its
 * arguments into the data fields and passes the struct by reference to TransferData. When
 * TransferData returns false, the method returns a fixed fallback without reading the struct: 0
 * for most methods, -1 for four of them. Otherwise it returns Return_Data and copies back any
 * output fields.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
    /// <summary>
    /// Stateless static wrapper. Each method builds a fresh struct as a local, so calls never share
    /// a buffer with each other.
    /// </summary>
    internal class CartridgeTableSerialize
    {
        /// <summary>
        /// Takes no arguments; s_80301 carries only the return slot. A failed transfer also returns
        /// 0, so the caller sees the same value for a failure and for a genuine zero result.
        /// </summary>
        public static int getCartridgeTableLength()
        {
            s_80301 par = new s_80301();

            // Init must run before TransferData. A new struct has MethodID and every header
            // zeroed, and only Init fills in the method ID, the parameter count and each header's
            // direction and length.
            par.Init();

            // Return_Data is read only after a successful transfer. On failure the method returns
            // 0 directly rather than whatever the struct holds.
            if (VELRETORInternal.Interface.TransferData(ref par)==false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Sends n as the single input of the 80302 call and returns the Int32 result, or 0 when
        /// the transfer fails.
        /// </summary>
        public static int getCartridgeLength(int n)
        {
            s_80302 par = new s_80302();

            par.Init();

            // The argument is written after Init, because Init sets only n_Head and leaves n_Data
            // untouched.
            par.n_Data = n;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Same no-argument pattern as getCartridgeTableLength, using s_80303; returns 0 on a
        /// failed transfer.
        /// </summary>
        public static int getCartridgeSpSbyLength()
        {
            s_80303 par = new s_80303();

            par.Init();

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Same no-argument pattern, using s_80304; returns 0 on a failed transfer.
        /// </summary>
        public static int getCartridgeStartOfSpCart()
        {
            s_80304 par = new s_80304();

            par.Init();

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// This getter and the next three share one shape: one Int32 index n in, one Int32 out, and
        /// 0 on failure. Only the struct type, and with it the method ID, differs.
        /// </summary>
        public static int getCartridgeRow_RowId(int n)
        {
            s_80305 par = new s_80305();

            par.Init();

            par.n_Data = n;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Same shape as getCartridgeRow_RowId, using s_80306.
        /// </summary>
        public static int getCartridgeRow_CartridgeId(int n)
        {
            s_80306 par = new s_80306();

            par.Init();

            par.n_Data = n;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Same shape as getCartridgeRow_RowId, using s_80307.
        /// </summary>
        public static int getCartridgeRow_PocketId(int n)
        {
            s_80307 par = new s_80307();

            par.Init();

            par.n_Data = n;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Same shape as getCartridgeRow_RowId, using s_80308.
        /// </summary>
        public static int getCartridgeRow_ToolRowId(int n)
        {
            s_80308 par = new s_80308();

            par.Init();

            par.n_Data = n;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Unlike the other getters, this one has two ref outputs. The caller's current values are
        /// copied into the struct before the call, even though their headers are marked d_out. They
        /// are written back only after a successful transfer, so on failure oStartIndex and
        /// oEndIndex keep the values passed in and the method returns 0.
        /// </summary>
        public static int getCartridgeRow_CartIndex(int iCartridge,ref int oStartIndex, ref int oEndIndex)
        {
            s_80309 par = new s_80309();

            par.Init();

            par.iCartridge_Data = iCartridge;
            par.oStartIndex_Data = oStartIndex;
            par.oEndIndex_Data = oEndIndex;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            // Both indices and the return value come from the same struct after a single
            // TransferData call.
            oStartIndex = par.oStartIndex_Data;
            oEndIndex = par.oEndIndex_Data;

            return par.Return_Data;
        }

        /// <summary>
        /// Sends three Int32 inputs (cartridge ID, n and width) and returns one Int32 result, or 0
        /// on a failed transfer.
        /// </summary>
        public static int getCartridgeRow_OSizePlace(int iCartID, int n, int iWidth)
        {
            s_80310 par = new s_80310();
            par.Init();
            par.iCartID_Data = iCartID;
            par.n_Data = n;
            par.iWidth_Data = iWidth;
            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;
            return par.Return_Data;
        }

        /// <summary>
        /// Returns -1, not 0, when the transfer fails, which is the same value s_80319.Init
        /// preloads into Return_Data.
        /// </summary>
        public static int getCartridgeRow_OSizePlaceChain(int iCartID, int iPot, sbyte iLeftSize, sbyte iRightSize)
        {
            s_80319 par = new s_80319();

            par.Init();
            par.iCartID_Data = iCartID;
            // The iPot argument travels in the field named n_Data.
            par.n_Data = iPot;
            // Both sizes are signed bytes, each described by a header of length 1.
            par.iLeftSize_Data = iLeftSize;
            par.iRightSize_Data = iRightSize;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return -1;

            return par.Return_Data;
        }

        /// <summary>
        /// Fills a CartridgeTable.sCartTransfer for the entry at iCartIntIdx. On failure it returns
        /// -1 and leaves oData as the caller passed it, because the assignment comes after the
        /// check.
        /// </summary>
        public static int get_AllData(int iCartIntIdx,ref CartridgeTable.sCartTransfer oData, bool iGetOversizePlace)
        {
            s_80317 par = new s_80317();
            par.Init();
            par.iCartIntIdx_data = iCartIntIdx;
            // Sent as a one-byte flag; see the U1 marshalling on the struct field.
            par.GetOversizePlace = iGetOversizePlace;
            if (VELRETORInternal.Interface.TransferData(ref par) == false) return -1;
            oData = par.Data;
            return par.Return_Data;
        }

        /// <summary>
        /// Works like get_AllData but also returns a tool row and two byte widths. All four outputs
        /// are assigned only after a successful transfer. On failure every ref argument keeps its
        /// incoming value and -1 is returned.
        /// </summary>
        public static int get_AllToolData(int iCartIntIdx, ref CartridgeTable.sCartTransfer oCartData, ref ToolTable.sRowTransfer oToolData, ref byte oWidthLeft, ref byte oWidthRight, bool iGetOversizePlace)
        {
            s_80318 par = new s_80318();
            par.Init();
            par.iCartIntIdx_data = iCartIntIdx;
            par.GetOversizePlace = iGetOversizePlace;
            if (VELRETORInternal.Interface.TransferData(ref par) == false) return -1;
            oCartData = par.CartData;
            oToolData = par.ToolData;
            oWidthLeft = par.WidthLeft;
            oWidthRight = par.WidthRight;
            return par.Return_Data;
        }
        #region SET
        /// <summary>
        /// The three row setters share one shape: row index n, new Int32 value and a UseMutex flag
        /// as inputs, plus an Int32 result. A failed transfer returns 0.
        /// </summary>
        public static int setCartridgeRow_CartridgeId(int n,int data,bool UseMutex)
        {
            s_80311 par = new s_80311();

            par.Init();

            par.n_Data = n;
            par.data_Data = data;
            // Nothing in this class takes a lock itself; the flag is only forwarded as a one-byte
            // input.
            par.UseMutex_Data = UseMutex;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Same shape as setCartridgeRow_CartridgeId, using s_80312.
        /// </summary>
        public static int setCartridgeRow_PocketId(int n, int data, bool UseMutex)
        {
            s_80312 par = new s_80312();

            par.Init();

            par.n_Data = n;
            par.data_Data = data;
            par.UseMutex_Data = UseMutex;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Same shape as setCartridgeRow_CartridgeId, using s_80313.
        /// </summary>
        public static int setCartridgeRow_ToolRowId(int n, int data, bool UseMutex)
        {
            s_80313 par = new s_80313();

            par.Init();

            par.n_Data = n;
            par.data_Data = data;
            par.UseMutex_Data = UseMutex;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// A no-argument call with the same layout as getCartridgeTableLength but method ID 80314;
        /// returns 0 on a failed transfer.
        /// </summary>
        public static int setCartridgeRow_ReIntiTable()
        {
            s_80314 par = new s_80314();

            par.Init();

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Sends four inputs (cartridge ID, pot ID, tool row ID and the UseMutex flag) and returns
        /// the Int32 result, or 0 on a failed transfer.
        /// </summary>
        public static int setCartridgeRow_InsertTool(int iCartridgeId, int iPotId, int iToolRowId, bool UseMutex)
        {
            s_80315 par = new s_80315();

            par.Init();

            par.iCartridgeId_Data = iCartridgeId;
            par.iPotId_Data       = iPotId;
            par.iToolRowId_Data   = iToolRowId;
            par.UseMutex_Data     = UseMutex;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return 0;

            return par.Return_Data;
        }

        /// <summary>
        /// Looks up by cartridge and pot rather than by row index. Returns -1 on a failed transfer,
        /// the same value s_80316.Init preloads into Return_Data.
        /// </summary>
        public static int getCartridgeRow_ToolId(int iCartridge, int iPot)
        {
            s_80316 par = new s_80316();

            par.Init();

            par.iCartridge_data = iCartridge;
            par.iPot_data = iPot;

            if (VELRETORInternal.Interface.TransferData(ref par) == false) return -1;

            return par.Return_Data;
        }
        #endregion SET

        #region Internal
        /// <summary>
        /// Method IDs sent in MethodID.MethodID. Each one is read at call time by the Init of the
        /// struct whose name carries the same number. Changing a value here changes which method
        /// that wrapper requests.
        /// </summary>
        private static UInt32 M_getCartridgeTableLength = 80301u;
        private static UInt32 M_getCartridgeLength = 80302u;
        private static UInt32 M_getCartridgeSpSbyLength = 80303u;
        private static UInt32 M_getCartridgeStartOfSpCart = 80304u;
        private static UInt32 M_getCartridgeRow_RowId = 80305u;
        private static UInt32 M_getCartridgeRow_CartridgeId = 80306u;
        private static UInt32 M_getCartridgeRow_PocketId = 80307u;
        private static UInt32 M_getCartridgeRow_ToolRowId = 80308u;
        private static UInt32 M_getCartridgeRow_CartIndex = 80309u;
        private static UInt32 M_getCartridgeRow_OSizePlace = 80310u;

        /// <summary>
        /// Setter IDs 80311 to 80315, read by s_80311 to s_80315.
        /// </summary>
        private static UInt32 M_setCartridgeRow_CartridgeId = 80311u;
        private static UInt32 M_setCartridgeRow_PocketId = 80312u;
        private static UInt32 M_setCartridgeRow_ToolRowId = 80313u;
        private static UInt32 M_setCartridgeRow_ReIntiTable = 80314u;
        private static UInt32 M_setCartridgeRow_InsertTool = 80315u;

        /// <summary>
        /// Read by s_80316 to s_80319; 80319 belongs to the chain variant of the oversize-place
        /// query.
        /// </summary>
        private static UInt32 M_getCartridgeRow_ToolId = 80316u;
        private static UInt32 M_getCartridgeRow_AllData = 80317u;
        private static UInt32 M_getCartridgeRow_AllToolData = 80318u;
        private static UInt32 M_getCartridgeRow_OSizePlaceChain = 80319u;

        #region getCartridgeTableLength
        /// <summary>
        /// Each call struct has the same layout: the MethodID block, then a header/data pair for
        /// each parameter. Sequential layout keeps fields in declaration order, so moving a field
        /// changes the layout handed to TransferData. Here the only pair is the return value, which
        /// gives NumOfParams 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80301
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                // Return_Data is already 0 in a new struct; setting it here also resets it if Init
                // is ever run again on the same instance.
                MethodID.MethodID = M_getCartridgeTableLength;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // 4 is the byte size of the Int32 Return_Data that follows the header.
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeTableLength

        #region getCartridgeLength
        /// <summary>
        /// NumOfParams 2 counts the n input and the return value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80302
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeLength;
                MethodID.NumOfParams = 2;

                // d_in marks n as sent only; d_ret marks the result slot.
                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeLength

        #region getCartridgeSpSbyLength
        /// <summary>
        /// Same layout as s_80301, with only the return pair.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80303
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeSpSbyLength;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeSpSbyLength

        #region getCartridgeStartOfSpCart
        /// <summary>
        /// Same layout as s_80301, with only the return pair.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80304
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeStartOfSpCart;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeStartOfSpCart

        #region getCartridgeRow_RowId
        /// <summary>
        /// Same layout as s_80302: an n input and the return value, NumOfParams 2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80305
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_RowId;
                MethodID.NumOfParams = 2;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeRow_RowId

        #region getCartridgeRow_CartridgeId
        /// <summary>
        /// Same layout as s_80302, with the 80306 method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80306
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_CartridgeId;
                MethodID.NumOfParams = 2;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeRow_CartridgeId

        #region getCartridgeRow_PocketId
        /// <summary>
        /// Same layout as s_80302, with the 80307 method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80307
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_PocketId;
                MethodID.NumOfParams = 2;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeRow_PocketId

        #region getCartridgeRow_ToolRowId
        /// <summary>
        /// Same layout as s_80302, with the 80308 method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80308
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_ToolRowId;
                MethodID.NumOfParams = 2;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeRow_ToolRowId

        #region getCartridgeRow_CartIndex
        /// <summary>
        /// NumOfParams 4 counts iCartridge, the two index outputs and the return value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80309
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iCartridge_Head;
            public Int32 iCartridge_Data;

            public InterfaceConfig.sParData oStartIndex_Head;
            public Int32 oStartIndex_Data;

            public InterfaceConfig.sParData oEndIndex_Head;
            public Int32 oEndIndex_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_CartIndex;
                MethodID.NumOfParams = 4;

                iCartridge_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iCartridge_Head.Length = 4;

                // d_out marks the start and end indices as values to be filled by the call.
                // getCartridgeRow_CartIndex still copies the caller's values into them first.
                oStartIndex_Head.Dir = InterfaceConfig.eDataDir.d_out;
                oStartIndex_Head.Length = 4;

                oEndIndex_Head.Dir = InterfaceConfig.eDataDir.d_out;
                oEndIndex_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeRow_CartIndex

        #region getCartridgeRow_OSizePlace
        /// <summary>
        /// Three Int32 inputs plus the return value give NumOfParams 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80310
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iCartID_Head;
            public Int32 iCartID_Data;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData iWidth_Head;
            public Int32 iWidth_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_OSizePlace;
                MethodID.NumOfParams = 4;

                iCartID_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iCartID_Head.Length = 4;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                iWidth_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iWidth_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion getCartridgeRow_OSizePlace

        #region setCartridgeRow_CartridgeId
        /// <summary>
        /// Setter layout: n, data, a one-byte flag, then the result, giving NumOfParams 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80311
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData data_Head;
            public Int32 data_Data;

            public InterfaceConfig.sParData UseMutex_Head;
            /// <summary>
            /// U1 marshals the bool as a single byte instead of the default four-byte form, which
            /// is the size the header's Length of 1 describes.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setCartridgeRow_CartridgeId;
                MethodID.NumOfParams = 4;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Length 1 matches the one-byte U1 marshalling of UseMutex_Data.
                UseMutex_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion

        #region setCartridgeRow_PocketId
        /// <summary>
        /// Same layout as s_80311, with the 80312 method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80312
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData data_Head;
            public Int32 data_Data;

            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setCartridgeRow_PocketId;
                MethodID.NumOfParams = 4;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion

        #region setCartridgeRow_ToolRowId
        /// <summary>
        /// Same layout as s_80311, with the 80313 method ID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80313
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData data_Head;
            public Int32 data_Data;

            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setCartridgeRow_ToolRowId;
                MethodID.NumOfParams = 4;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                data_Head.Length = 4;

                UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                UseMutex_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion

        #region setCartridgeRow_ReIntiTable
        /// <summary>
        /// Only the return pair follows MethodID, so NumOfParams is 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80314
        {
            public InterfaceConfig.sBuffData MethodID;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setCartridgeRow_ReIntiTable;
                MethodID.NumOfParams = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion setCartridgeRow_ReIntiTable

        #region setCartridgeRow_InsertTool
        /// <summary>
        /// Four inputs plus the return value give NumOfParams 5.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80315
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iCartridgeId_Head;
            public Int32 iCartridgeId_Data;

            public InterfaceConfig.sParData iPotId_Head;
            public Int32 iPotId_Data;

            public InterfaceConfig.sParData iToolRowId_Head;
            public Int32 iToolRowId_Data;

            public InterfaceConfig.sParData UseMutex_Head;
            /// <summary>
            /// One-byte marshalling, matching UseMutex_Head.Length of 1.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_setCartridgeRow_InsertTool;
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
        #endregion setCartridgeRow_InsertTool

        #region getCartridgeRow_ToolId
        /// <summary>
        /// Unlike the earlier structs, Return_Data here has no header field before it, and Init
        /// sets it to -1 rather than 0. NumOfParams is 3.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80316
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iCartridge_Head;
            public Int32 iCartridge_data;

            public InterfaceConfig.sParData iPot_Head;
            public Int32 iPot_data;


            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_ToolId;
                MethodID.NumOfParams = 3;

                iCartridge_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iCartridge_Head.Length = 4;

                iPot_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iPot_Head.Length = 4;

                // -1 matches the value getCartridgeRow_ToolId returns on a failed transfer.
                Return_Data = -1;
            }
        }
        #endregion
        #region getCartridgeRow_AllData
        /// <summary>
        /// NumOfParams is 3, matching its three header fields. Return_Data follows the Data block
        /// with no header of its own.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80317
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iCartIntIdx_Head;
            public Int32 iCartIntIdx_data;
            public InterfaceConfig.sParData GetOversizePlace_Head;
            /// <summary>
            /// One-byte bool, matching GetOversizePlace_Head.Length of 1.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool GetOversizePlace;
            public InterfaceConfig.sParData Data_Head;
            /// <summary>
            /// The nested struct is laid out inline, directly after Data_Head.
            /// </summary>
            public CartridgeTable.sCartTransfer Data;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_AllData;
                MethodID.NumOfParams = 3;

                iCartIntIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iCartIntIdx_Head.Length = 4;

                GetOversizePlace_Head.Dir = InterfaceConfig.eDataDir.d_in;
                GetOversizePlace_Head.Length = 1;

                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // This length is written as a constant rather than derived from the size of
                // sCartTransfer. s_80318 uses the same 14 for its CartData header.
                Data_Head.Length = 14;

                // -1 matches the value get_AllData returns on a failed transfer.
                Return_Data = -1;
            }
        }
        #endregion

        #region getCartridgeRow_AllToolData
        /// <summary>
        /// Carries the same index and flag as s_80317, then a cartridge block, a tool-row block and
        /// two byte widths. Return_Data comes last with no header of its own.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80318
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iCartIntIdx_Head;
            public Int32 iCartIntIdx_data;
            public InterfaceConfig.sParData GetOversizePlace_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool GetOversizePlace;
            public InterfaceConfig.sParData CartData_Head;
            /// <summary>
            /// Same inline sCartTransfer block as s_80317.Data, so both calls hand back the same
            /// cartridge layout.
            /// </summary>
            public CartridgeTable.sCartTransfer CartData;
            public InterfaceConfig.sParData ToolData_Head;
            public ToolTable.sRowTransfer ToolData;
            public InterfaceConfig.sParData WidthLeft_Head;
            public byte WidthLeft;
            public InterfaceConfig.sParData WidthRight_Head;
            public byte WidthRight;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_AllToolData;
                MethodID.NumOfParams = 4;

                iCartIntIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iCartIntIdx_Head.Length = 4;

                GetOversizePlace_Head.Dir = InterfaceConfig.eDataDir.d_in;
                GetOversizePlace_Head.Length = 1;

                CartData_Head.Dir = InterfaceConfig.eDataDir.d_out;
                CartData_Head.Length = 14;

                ToolData_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // Like the 14 above, 381 is a constant for the ToolTable.sRowTransfer block, not
                // computed from that struct.
                ToolData_Head.Length = 381;

                // -1 matches the value get_AllToolData returns on a failed transfer.
                Return_Data = -1;
            }
        }
        #endregion

        #region getCartridgeRow_OSizePlaceChain
        /// <summary>
        /// Two Int32 inputs and two signed bytes, then the return value, giving NumOfParams 5.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_80319
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData iCartID_Head;
            public Int32 iCartID_Data;

            public InterfaceConfig.sParData n_Head;
            public Int32 n_Data;

            public InterfaceConfig.sParData iLeftSize_Head;
            public sbyte iLeftSize_Data;

            public InterfaceConfig.sParData iRightSize_Head;
            public sbyte iRightSize_Data;


            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_getCartridgeRow_OSizePlaceChain;
                MethodID.NumOfParams = 5;

                iCartID_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iCartID_Head.Length = 4;

                n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                n_Head.Length = 4;

                iLeftSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Length 1 matches the one-byte sbyte fields; no MarshalAs is needed because sbyte
                // is already one byte.
                iLeftSize_Head.Length = 1;

                iRightSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                iRightSize_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // Preloaded to -1 like s_80316 to s_80318, matching
                // getCartridgeRow_OSizePlaceChain's failure result.
                Return_Data = -1;
            }
        }
        #endregion
        #endregion Internal
    }
}
