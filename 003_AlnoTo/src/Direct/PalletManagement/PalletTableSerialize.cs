/*
 * Builds and sends fixed-layout request records for a numbered pallet-table interface and unpacks
 * the replies. Each public method creates one private nested struct and calls its Init, which
 * stamps the request identifier from the matching M_ constant and fills in the parameter headers.
 * The method then copies its arguments into the value fields and passes the struct by reference to
 * VELRETORInternal.Interface.TransferData. When that call reports success, the reply is read out
 * of the same struct; otherwise a fixed failure value chosen per method is returned. The only
 * state shared across calls is the static identifier fields that each Init reads.
 */
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace AlnoTo.Direct.PalletManagement
{
    /// <summary>
    /// Static access layer for the pallet table. Each public method fills one fixed-layout request
    /// struct, hands it to VELRETORInternal.Interface.TransferData, and reads the reply fields back
    /// from the same struct. Every method is stateless and builds a new struct per call.
    /// </summary>
    class PalletTableSerialize
    {
        // Fields
        private static uint M_getPalletTableLength = 110101u;
        /// <summary>
        /// These request identifiers are read by the nested structs' Init methods, one constant per
        /// struct. The value copied into MethodID.MethodID decides which operation TransferData
        /// asks for, so changing a number here redirects every later request built from that
        /// struct. The numbering steps by one within each group, with gaps before 110114 and before
        /// 110121.
        /// </summary>
        private static uint M_getNumbUsedUserData = 110102u;
        private static uint M_getPallet_Id = 110103u;
        private static uint M_getPallet_Name = 110104u;
        private static uint M_getPallet_State = 110105u;
        private static uint M_getPallet_UserBit = 110106u;
        private static uint M_getPallet_UserDouble = 110107u;
        private static uint M_getPallet_CartridgeId = 110108u;
        private static uint M_getPallet_PlaceId = 110109u;
        private static uint M_getPallet_ProgramName = 110110u;
        private static uint M_setPallet_AddNewProgram = 110111u;
        private static uint M_setPallet_DelProgram = 110112u;
        private static uint M_setPallet_MovProgram = 110114u;
        private static uint M_setPallet_CurrentProgIndex = 110115u;
        private static uint M_setPallet_Id = 110121u;
        private static uint M_setPallet_Name = 110122u;
        private static uint M_setPallet_Priority = 110123u;
        private static uint M_setPallet_State = 110124u;
        private static uint M_setPallet_CurrentPrg = 110125u;
        private static uint M_setPallet_UserBit = 110126u;
        private static uint M_setPallet_UserDouble = 110127u;
        /// <summary>
        /// This is a read request despite sitting among the setter numbers. s_110128 sends it on
        /// behalf of getPallet_AllData.
        /// </summary>
        private static uint M_getPallet_AllData = 110128u;
        private static uint M_setPallet_ClearAllData = 110129u;
        private static uint M_setPallet_AddNew = 110130u;

        // Nested Types
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110101
        {
            /// <summary>
            /// With the sequential layout, field order is the byte layout handed to TransferData.
            /// MethodID comes first, then each parameter as a header followed by its value, and the
            /// return slot last. Reordering, inserting or retyping a field changes what is sent.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// The header marks the reply slot as d_ret. Its length of 4 bytes matches the int
            /// Return_Data that follows.
            /// </summary>
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            /// <summary>
            /// Init must run on each new instance before the transfer, because a freshly created
            /// struct holds only default field values. Each public method calls it right after
            /// construction and only then copies its arguments in.
            /// </summary>
            public void Init()
            {
                this.MethodID.MethodID = M_getPalletTableLength;
                // There is no input here, so the single parameter counted is the return slot.
                this.MethodID.NumOfParams = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                // The preset of 0 equals the value getPalletTableLength returns when the transfer
                // fails.
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110102
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                // The layout is identical to s_110101; only the identifier differs, so the two
                // requests are told apart solely by MethodID.
                this.MethodID.MethodID = M_getNumbUsedUserData;
                this.MethodID.NumOfParams = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110103
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// The n_Head/n_Data pair carries the caller's int n into the request, marked d_in with
            /// a 4-byte length.
            /// </summary>
            public InterfaceConfig.sParData n_Head;
            public int n_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_getPallet_Id;
                // Two parameters are counted: the input n and the return slot.
                this.MethodID.NumOfParams = 2;
                this.n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.n_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110104
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// ByValTStr with SizeConst 0x41 embeds a fixed array of 65 characters inside the
            /// struct. Under CharSet.Unicode each character is two bytes, so 130 bytes sit here,
            /// and getPallet_Name reads the name back out of this buffer after the transfer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x41)]
            public string data_Data;
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// The reply is a single byte, so a successful getPallet_Name returns 0 to 255. Its
            /// failure value of -1 therefore cannot collide with a real reply.
            /// </summary>
            public byte Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_getPallet_Name;
                this.MethodID.NumOfParams = 3;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 0x400;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110105
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// The reply is unsigned. getPallet_State signals a failed transfer with uint.MaxValue
            /// (4294967295), since -1 is not representable in this field.
            /// </summary>
            public uint Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_getPallet_State;
                this.MethodID.NumOfParams = 2;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110106
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData n_Head;
            public int n_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                // This has the same shape as s_110103: one int input n and an int reply. Only the
                // identifier differs.
                this.MethodID.MethodID = M_getPallet_UserBit;
                this.MethodID.NumOfParams = 2;
                this.n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.n_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110107
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData n_Head;
            public int n_Data;
            public InterfaceConfig.sParData iIndex_Head;
            public int iIndex_Data;
            public InterfaceConfig.sParData oData_Head;
            /// <summary>
            /// oData_Data is an 8-byte double, matching the header length of 8 set in Init.
            /// getPallet_UserDouble seeds it from the caller's ref value and copies it back after a
            /// successful transfer.
            /// </summary>
            public double oData_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_getPallet_UserDouble;
                // Four parameters are counted: n, iIndex, oData and the return slot.
                this.MethodID.NumOfParams = 4;
                this.n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.n_Head.Length = 4;
                this.iIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iIndex_Head.Length = 4;
                this.oData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.oData_Head.Length = 8;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110108
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData n_Head;
            public int n_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                // This is the same one-input, one-reply layout as s_110103, with its own
                // identifier.
                this.MethodID.MethodID = M_getPallet_CartridgeId;
                this.MethodID.NumOfParams = 2;
                this.n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.n_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110109
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData n_Head;
            public int n_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                // getPallet_PotId is the method that builds and sends this struct.
                this.MethodID.MethodID = M_getPallet_PlaceId;
                this.MethodID.NumOfParams = 2;
                this.n_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.n_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110110
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData PrgIndex_Head;
            /// <summary>
            /// PrgIndex carries getPallet_ProgramName's iIndex as a 16-bit value between the pallet
            /// id and the string buffer.
            /// </summary>
            public short PrgIndex;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// SizeConst 0x105 is 261 characters, or 522 bytes under CharSet.Unicode. The
            /// program-name buffers in s_110111, s_110112, s_110114 and s_110125 use the same
            /// width.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x105)]
            public string data_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_getPallet_ProgramName;
                this.MethodID.NumOfParams = 3;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                // The preset of -1 is the same value getPallet_ProgramName returns when the
                // transfer fails.
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110111
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x105)]
            public string data_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            /// <summary>
            /// MarshalAs U1 marshals the bool as one byte. Without it, a bool field marshals by
            /// default as a 4-byte Win32 BOOL, which would move Return_Head and Return_Data by
            /// three bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_AddNewProgram;
                this.MethodID.NumOfParams = 3;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                // Every setter struct from here on presets Return_Data to -1, the same value its
                // public method returns on a failed transfer.
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110112
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData PrgIndex_Head;
            /// <summary>
            /// The delete request carries both the entry index and the program string, taken from
            /// setPallet_DelProgram's iIndex and iProgram.
            /// </summary>
            public short PrgIndex;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x105)]
            public string data_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_DelProgram;
                this.MethodID.NumOfParams = 3;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110114
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// This request has no sParData headers: MethodID is followed directly by the value
            /// fields. Counting them gives 8 (three ids, PrgIndex, the string, Direction, the mutex
            /// flag and Return_Data), which is the NumOfParams set in Init.
            /// </summary>
            public int CartID_Data;
            public int PlaceID_Data;
            public int PalletID_Data;
            public short PrgIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x105)]
            public string data_Data;
            /// <summary>
            /// Direction is a signed byte copied unchanged from setPallet_MovProgram's iDir
            /// argument. Its meaning is not interpreted anywhere in this class.
            /// </summary>
            public sbyte Direction;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_MovProgram;
                this.MethodID.NumOfParams = 8;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110115
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// The index value is stored as a 16-bit short taken from setPallet_CurrentProgIndex's
            /// data argument.
            /// </summary>
            public short data_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_CurrentProgIndex;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 4;
                // A 1-byte length here matches the U1 marshaling of UseMutex_Data. The same
                // pairing recurs in every later setter struct.
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110121
        {
            public InterfaceConfig.sBuffData MethodID;
            /// <summary>
            /// This record has no PalletID fields. It addresses only cart and place, followed by
            /// the int value in data_Data.
            /// </summary>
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
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_Id;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 4;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110122
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x41)]
            public string data_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_Name;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The length of 130 is the 65-character ByValTStr buffer above times two bytes per
                // UTF-16 character.
                this.data_Head.Length = 130;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110123
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// The priority is sent as a plain 4-byte int, copied from setPallet_Priority's data
            /// argument.
            /// </summary>
            public int data_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_Priority;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 4;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110124
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// The state is written as a signed int here, while getPallet_State reads it back
            /// through a uint reply field.
            /// </summary>
            public int data_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_State;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 4;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110125
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x105)]
            public string data_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_CurrentPrg;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The length of 522 is the 0x105 (261) character buffer times two bytes per
                // character.
                this.data_Head.Length = 522;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110126
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData iData_Head;
            /// <summary>
            /// The user-bit value travels as a whole 4-byte int, copied unchanged from
            /// setPallet_UserBit's iData.
            /// </summary>
            public int iData_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_UserBit;
                this.MethodID.NumOfParams = 4;
                this.iData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iData_Head.Length = 4;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110127
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData iIndex_Head;
            /// <summary>
            /// iIndex is sent before the double and selects which user double the value goes to.
            /// Both come straight from setPallet_UserDouble's arguments.
            /// </summary>
            public int iIndex_Data;
            public InterfaceConfig.sParData iData_Head;
            public double iData_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_UserDouble;
                this.MethodID.NumOfParams = 5;
                this.iIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iIndex_Head.Length = 4;
                this.iData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The length of 8 matches the double stored in iData_Data.
                this.iData_Head.Length = 8;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110128
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletData_Head;
            /// <summary>
            /// ToolData receives the whole PalletTable.sPalletTransfer record. getPallet_AllData
            /// copies it to the caller only when the transfer succeeds.
            /// </summary>
            public PalletTable.sPalletTransfer ToolData;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_getPallet_AllData;
                this.MethodID.NumOfParams = 3;
                // This is the only header in this class marked d_out. It declares the reply record
                // as 380 bytes long.
                this.PalletData_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.PalletData_Head.Length = 380;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110129
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            /// <summary>
            /// Beyond the three ids and the mutex flag this request carries no data, so the
            /// identifier alone selects the operation.
            /// </summary>
            public int PalletID_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_ClearAllData;
                this.MethodID.NumOfParams = 4;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_110130
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData CartID_Head;
            public int CartID_Data;
            public InterfaceConfig.sParData PlaceID_Head;
            public int PlaceID_Data;
            public InterfaceConfig.sParData PalletID_Head;
            public int PalletID_Data;
            public InterfaceConfig.sParData State_Head;
            /// <summary>
            /// State, Priority and Name follow the same order as setPallet_AddNew's iState,
            /// iPriority and iName arguments.
            /// </summary>
            public int State_Data;
            public InterfaceConfig.sParData Priority_Head;
            public int Priority_Data;
            public InterfaceConfig.sParData Name_Head;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x41)]
            public string Name_Data;
            public InterfaceConfig.sParData UseMutex_Head;
            [MarshalAs(UnmanagedType.U1)]
            public bool UseMutex_Data;
            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_setPallet_AddNew;
                // NumOfParams is set to 9 for this request.
                this.MethodID.NumOfParams = 9;
                this.UseMutex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.UseMutex_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 4;
                this.Return_Data = -1;
            }
        }

        //
        // Methods
        //

        public static int getPalletTableLength()
        {
            // The struct is a local value created fresh on each call, so no data carries over
            // between calls.
            s_110101 structure = new s_110101();
            structure.Init();
            // TransferData takes the struct by ref, so after a successful call the reply sits in
            // structure.Return_Data. A false result returns 0, the same number a genuine reply of
            // 0 would give.
            if (!VELRETORInternal.Interface.TransferData<s_110101>(ref structure))
            {
                return 0;
            }
            return structure.Return_Data;
        }

        public static int getNumbUsedUserData()
        {
            // This follows the same pattern as getPalletTableLength, returning 0 on a failed
            // transfer.
            s_110102 structure = new s_110102();
            structure.Init();
            if (!VELRETORInternal.Interface.TransferData<s_110102>(ref structure))
            {
                return 0;
            }
            return structure.Return_Data;
        }

        public static int getPallet_Id(int n)
        {
            s_110103 structure = new s_110103();
            structure.Init();
            // n is copied into the request after Init, which never touches n_Data.
            structure.n_Data = n;
            if (!VELRETORInternal.Interface.TransferData<s_110103>(ref structure))
            {
                return 0;
            }
            return structure.Return_Data;
        }


        public static int getPallet_Name(int iCartID, int iPlaceID, int iPalletID, ref string oData)
        {
            // If the transfer fails, -1 is returned and the caller's oData keeps whatever string
            // it held before the call.
            s_110104 structure = new s_110104();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            if (!VELRETORInternal.Interface.TransferData<s_110104>(ref structure))
            {
                return -1;
            }
            // The name is read from the fixed 65-character buffer of the reply struct.
            oData = structure.data_Data;
            // The byte reply widens to an int in the range 0 to 255.
            return structure.Return_Data;
        }

        public static uint getPallet_State(int iCartID, int iPlaceID, int iPalletID)
        {
            s_110105 structure = new s_110105();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            if (!VELRETORInternal.Interface.TransferData<s_110105>(ref structure))
            {
                // uint.MaxValue stands in for failure because the return type is unsigned.
                return uint.MaxValue;
            }
            return structure.Return_Data;
        }

        public static int getPallet_UserBit(int n)
        {
            s_110106 structure = new s_110106();
            structure.Init();
            structure.n_Data = n;
            if (!VELRETORInternal.Interface.TransferData<s_110106>(ref structure))
            {
                return 0;
            }
            return structure.Return_Data;
        }

        public static int getPallet_UserDouble(int n, int iIndex, ref double oData)
        {
            s_110107 structure = new s_110107();
            structure.Init();
            structure.n_Data = n;
            structure.iIndex_Data = iIndex;
            // oData is both input and output: its current value is written into the request first.
            structure.oData_Data = oData;
            if (!VELRETORInternal.Interface.TransferData<s_110107>(ref structure))
            {
                // On failure oData is left exactly as the caller passed it, and 0 is returned.
                return 0;
            }
            // The double is copied back only after a successful transfer.
            oData = structure.oData_Data;
            return structure.Return_Data;
        }

        public static int getPallet_CartridgeId(int n)
        {
            s_110108 structure = new s_110108();
            structure.Init();
            // n is the sole input, and a failed transfer yields 0.
            structure.n_Data = n;
            if (!VELRETORInternal.Interface.TransferData<s_110108>(ref structure))
            {
                return 0;
            }
            return structure.Return_Data;
        }

        public static int getPallet_PotId(int n)
        {
            s_110109 structure = new s_110109();
            structure.Init();
            // This sends the M_getPallet_PlaceId request through s_110109, returning 0 on failure.
            structure.n_Data = n;
            if (!VELRETORInternal.Interface.TransferData<s_110109>(ref structure))
            {
                return 0;
            }
            return structure.Return_Data;
        }

        public static int getPallet_ProgramName(int iCartID, int iPlaceID, int iPalletID, short iIndex, ref string oProgram)
        {
            s_110110 structure = new s_110110();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // The short iIndex goes into PrgIndex, ahead of the string buffer that receives the
            // reply.
            structure.PrgIndex = iIndex;
            if (!VELRETORInternal.Interface.TransferData<s_110110>(ref structure))
            {
                return -1;
            }
            // oProgram is assigned only on success, from the 261-character buffer.
            oProgram = structure.data_Data;
            return structure.Return_Data;
        }

        public static int setPallet_AddNewProgram(int iCartID, int iPlaceID, int iPalletID, string iProgram, bool UseMutex)
        {
            s_110111 structure = new s_110111();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // iProgram is marshaled into the fixed 261-character buffer of s_110111.
            structure.data_Data = iProgram;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110111>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_DelProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, string iProgram, bool UseMutex)
        {
            s_110112 structure = new s_110112();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // Both the index and the program string are sent, along with the mutex flag.
            structure.PrgIndex = iIndex;
            structure.data_Data = iProgram;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110112>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_MovProgram(int iCartID, int iPlaceID, int iPalletID, short iIndex, string iProgram, sbyte iDir, bool UseMutex)
        {
            s_110114 structure = new s_110114();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            structure.PrgIndex = iIndex;
            // The arguments go into the header-less s_110114, with iDir stored in Direction
            // unchanged.
            structure.Direction = iDir;
            structure.data_Data = iProgram;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110114>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int getPallet_AllData(int iCartID, int iPlaceID, ref PalletTable.sPalletTransfer oData)
        {
            s_110128 structure = new s_110128();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            
            // Only cart and place are sent, and the whole pallet record comes back in ToolData.
            if (!VELRETORInternal.Interface.TransferData<s_110128>(ref structure))
            {
                return -1;
            }
            // oData is replaced only on success, so a failed call leaves the caller's record
            // untouched and returns -1.
            oData = structure.ToolData;
            return structure.Return_Data;
        }

        public static int setPallet_Id(int iCartID, int iPlaceID, int data, bool UseMutex)
        {
            // No pallet id is taken, and the request addresses cart and place only.
            s_110121 structure = new s_110121();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.data_Data = data;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110121>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_Name(int iCartID, int iPlaceID, int iPalletID, [MarshalAs(UnmanagedType.LPWStr)] string data, bool UseMutex)
        {
            s_110122 structure = new s_110122();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // The name is marshaled into the 65-character buffer whose header declares 130 bytes.
            structure.data_Data = data;
            structure.UseMutex_Data = UseMutex;
            // The type argument is inferred from the ref struct, so this is the same generic call
            // the other methods make explicitly.
            if (!VELRETORInternal.Interface.TransferData(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_Priority(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
        {
            s_110123 structure = new s_110123();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // The int priority is sent with a 4-byte header, and a failed transfer returns -1.
            structure.data_Data = data;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_CurrentProgIndex(int iCartID, int iPlaceID, int iPalletID, short data, bool UseMutex)
        {
            s_110115 structure = new s_110115();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // The short index is stored in data_Data of s_110115.
            structure.data_Data = data;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_State(int iCartID, int iPlaceID, int iPalletID, int data, bool UseMutex)
        {
            s_110124 structure = new s_110124();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // The state is sent as a signed int, and the matching reader, getPallet_State, returns
            // it as uint.
            structure.data_Data = data;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110124>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_CurrentProg(int iCartID, int iPlaceID, int iPalletID, string iPrg, bool UseMutex)
        {
            s_110125 structure = new s_110125();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // iPrg fills the 261-character buffer whose header declares 522 bytes.
            structure.data_Data = iPrg;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110125>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_UserBit(int iCartID, int iPlaceID, int iPalletID, int iData, bool UseMutex)
        {
            s_110126 structure = new s_110126();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // A failed transfer returns -1; otherwise the reply int is passed through unchanged.
            structure.iData_Data = iData;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110126>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_UserDouble(int iCartID, int iPlaceID, int iPalletID, int iIndex, double iData, bool UseMutex)
        {
            s_110127 structure = new s_110127();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // The index and the double are written in that order, matching their order in
            // s_110127.
            structure.iIndex_Data = iIndex;
            structure.iData_Data = iData;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110127>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_ClearAllData(int iCartID, int iPlaceID, int iPalletID, bool UseMutex)
        {
            s_110129 structure = new s_110129();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // Only the three ids and the mutex flag are sent.
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110129>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }

        public static int setPallet_AddNew(int iCartID, int iPlaceID, int iPalletID, int iState, int iPriority, string iName, bool UseMutex)
        {
            s_110130 structure = new s_110130();
            structure.Init();
            structure.CartID_Data = iCartID;
            structure.PlaceID_Data = iPlaceID;
            structure.PalletID_Data = iPalletID;
            // State, priority and name are copied into the matching fields of s_110130, and -1 is
            // returned if the transfer fails.
            structure.State_Data = iState;
            structure.Priority_Data = iPriority;
            structure.Name_Data = iName;
            structure.UseMutex_Data = UseMutex;
            if (!VELRETORInternal.Interface.TransferData<s_110130>(ref structure))
            {
                return -1;
            }
            return structure.Return_Data;
        }
    }
}
