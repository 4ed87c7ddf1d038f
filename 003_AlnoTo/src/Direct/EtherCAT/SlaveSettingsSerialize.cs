/*
 * Builds fixed-layout request records for EtherCAT slave configuration calls and hands them to
 * VELRETORInternal.Interface.TransferData. Each public static method follows the same sequence. It
 * creates its private s_503xx struct and calls Init to stamp the method ID and the direction and
 * length of every parameter header. It then copies the caller's arguments into the matching _Data
 * fields and passes the struct by reference to TransferData. On success it copies any output
 * fields back to the caller and returns the Return_Data byte. Init must run before the data fields
 * are filled in, because it also resets Return_Data and, in s_50303, smNum_Data.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// Stateless apart from the static method-ID table below, so every call builds its own struct
    /// and calls can be made in any order.
    /// </summary>
    internal class SlaveSettingsSerialize
    {
        /// <summary>
        /// Sequential layout keeps the fields in declared order, so each parameter header sits
        /// directly before its value: method ID, then data/fmid/slidx/iType pairs, then the return
        /// pair last.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50301
        {
            /// <summary>
            /// Carries the numeric method ID and parameter count that Init fills in; every struct
            /// in this class starts with this field.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData data_Head;
            /// <summary>
            /// ByValArray with SizeConst 16 marshals the array inline as exactly 16 bytes, which is
            /// why the calling methods pad shorter arrays up to data_Head.Length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Byte[] data_Data;
            public InterfaceConfig.sParData fmid_Head;
            public int fmid_Data;
            public InterfaceConfig.sParData slidx_Head;
            public int slidx_Data;
            public InterfaceConfig.sParData iType_Head;
            public System.Byte iType_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            /// <summary>
            /// Init sets the header of every parameter before the caller fills values. Each Length
            /// matches the marshalled size of the value after it: 4 for int, 1 for Byte, 16 for the
            /// inline array.
            /// </summary>
            public void Init()
            {
                this.MethodID.MethodID = M_SetFmmu;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 16;
                this.fmid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.fmid_Head.Length = 4;
                this.slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.slidx_Head.Length = 4;
                this.iType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iType_Head.Length = 1;
                // The d_ret header marks Return_Data as the call's result byte; the Set/Get
                // wrapper methods return it after a successful transfer.
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Same shape as s_50301, except the inline data block is 8 bytes and the last input is an
        /// int fmmu value instead of a type byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50302
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public Byte[] data_Data;
            public InterfaceConfig.sParData smid_Head;
            public int smid_Data;
            public InterfaceConfig.sParData slidx_Head;
            public int slidx_Data;
            public InterfaceConfig.sParData fmmu_Head;
            public int fmmu_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                // M_SetSm (50302) and M_SetSM (50307) differ only in letter case, yet they are
                // separate IDs used by separate structs and methods.
                this.MethodID.MethodID = M_SetSm;
                this.MethodID.NumOfParams = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 8;
                this.smid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.smid_Head.Length = 4;
                this.slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.slidx_Head.Length = 4;
                this.fmmu_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.fmmu_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Six scalar inputs and no array, so SetEntry needs no padding step; the UInt32 fields are
        /// 4 bytes, the same as the int fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50303
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData type_Head;
            public int type_Data;
            public InterfaceConfig.sParData idx_Head;
            public int idx_Data;
            public InterfaceConfig.sParData idxAddr_Head;
            public UInt32 idxAddr_Data;
            public InterfaceConfig.sParData smNum_Head;
            public UInt32 smNum_Data;
            public InterfaceConfig.sParData addr_Head;
            public UInt32 addr_Data;
            public InterfaceConfig.sParData slave_Head;        
            public int slave_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_SetEntry;
                this.MethodID.NumOfParams = 6;
                this.type_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.type_Head.Length = 4;
                this.idx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.idx_Head.Length = 4;
                this.idxAddr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.idxAddr_Head.Length = 4;
                this.smNum_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.smNum_Head.Length = 4;
                // Init already sets smNum_Data to 0 here, but SetEntry overwrites it with the
                // caller's value afterwards, so the caller's value is the one sent.
                this.smNum_Data = 0;
                this.addr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.addr_Head.Length = 4;
                this.slave_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.slave_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// The return header is d_void rather than d_ret, and SetTime is void and never reads
        /// Return_Data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50304
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData slave_Head;        
            public int slave_Data;
            public InterfaceConfig.sParData idx_Head;
            public int idx_Data;
            public InterfaceConfig.sParData value_Head;
            public int value_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_SetECatTime;
                this.MethodID.NumOfParams = 4;
                this.slave_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.slave_Head.Length = 4;
                this.idx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.idx_Head.Length = 4;
                this.value_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.value_Head.Length = 4;
                // d_void marks this return slot as unused by the caller, but it still keeps a
                // 1-byte length so the record layout matches the other structs.
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// The smallest record: an int index and a single byte value, also with a d_void return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50305
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData idx_Head;
            public int idx_Data;
            public InterfaceConfig.sParData data_Head;
            public Byte data_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_ECatSlaveMode;
                this.MethodID.NumOfParams = 3;
                this.idx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.idx_Head.Length = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Three 4-byte inputs and a d_void return, read by SetDcSync, which also ignores the
        /// transfer result.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50306
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData slid_Head;
            public int slid_Data;
            public InterfaceConfig.sParData idx_Head;
            public int idx_Data;
            public InterfaceConfig.sParData data_Head;
            public int data_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_ECatSetDcSync;
                this.MethodID.NumOfParams = 4;
                this.slid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.slid_Head.Length = 4;
                this.idx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.idx_Head.Length = 4;
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.data_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_void;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Eight inputs, mixing sizes: three ints, two UInt16 values and three bytes. The header
        /// lengths must track each field's width or the values after it shift.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50307
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iSMIdx_Head;
            public int iSMIdx_Data;
            public InterfaceConfig.sParData iFMMUIdx_Head;
            public int iFMMUIdx_Data;
            public InterfaceConfig.sParData iStartAddr_Head;
            /// <summary>
            /// UInt16 fields use Length 2. If this field's type changes, the header length here
            /// must change with it.
            /// </summary>
            public UInt16 iStartAddr_Data;
            public InterfaceConfig.sParData iDefSize_Head;
            public UInt16 iDefSize_Data;
            public InterfaceConfig.sParData iControlByte_Head;
            public Byte iControlByte_Data;
            public InterfaceConfig.sParData iPDIStatusByte_Head;
            public Byte iPDIStatusByte_Data;
            public InterfaceConfig.sParData iType_Head;
            public Byte iType_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_SetSM;
                this.MethodID.NumOfParams = 7;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iSMIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSMIdx_Head.Length = 4;
                this.iFMMUIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iFMMUIdx_Head.Length = 4;
                this.iStartAddr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iStartAddr_Head.Length = 2;
                this.iDefSize_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iDefSize_Head.Length = 2;
                this.iControlByte_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iControlByte_Head.Length = 1;
                this.iPDIStatusByte_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iPDIStatusByte_Head.Length = 1;
                this.iType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iType_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Mirror of s_50307 with the same field widths, but everything after the two index inputs
        /// is marked d_out, so the values come back through the same struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50308
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iSMIdx_Head;
            public int iSMIdx_Data;
            public InterfaceConfig.sParData oFMMUIdx_Head;
            public int oFMMUIdx_Data;
            public InterfaceConfig.sParData oStartAddr_Head;
            public UInt16 oStartAddr_Data;
            public InterfaceConfig.sParData oDefSize_Head;
            public UInt16 oDefSize_Data;
            public InterfaceConfig.sParData oControlByte_Head;
            public Byte oControlByte_Data;
            public InterfaceConfig.sParData oPDIStatusByte_Head;
            public Byte oPDIStatusByte_Data;
            public InterfaceConfig.sParData ioType_Head;
            public Byte ioType_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_GetSM;
                this.MethodID.NumOfParams = 7;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iSMIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSMIdx_Head.Length = 4;
                // d_out headers mark fields whose contents GetSM copies back into its ref
                // arguments after a successful transfer.
                this.oFMMUIdx_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oFMMUIdx_Head.Length = 4;
                this.oStartAddr_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oStartAddr_Head.Length = 2;
                this.oDefSize_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oDefSize_Head.Length = 2;
                this.oControlByte_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oControlByte_Head.Length = 1;
                this.oPDIStatusByte_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oPDIStatusByte_Head.Length = 1;
                this.ioType_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.ioType_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Embeds a SlaveSettings.SlavePDO value directly as a parameter, so its marshalled size
        /// must equal the literal length set in Init.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50309
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iPDOIdx_Head;
            public int iPDOIdx_Data;
            public InterfaceConfig.sParData iPDO_Head;
            /// <summary>
            /// Sequential layout places this struct value inline, right after its header, rather
            /// than as a reference.
            /// </summary>
            public SlaveSettings.SlavePDO iPDO_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_SetPDO;
                this.MethodID.NumOfParams = 4;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iPDOIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iPDOIdx_Head.Length = 4;
                this.iPDO_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The packed size of SlavePDO, Int32 + UInt16 = 6 bytes, given like
                // SlaveEntry.Sizeof.
                this.iPDO_Head.Length = 6;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }
        /// <summary>
        /// Same layout as s_50309, with the PDO field marked d_out so GetPDO can read the returned
        /// PDO from it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50310
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iPDOIdx_Head;
            public int iPDOIdx_Data;
            public InterfaceConfig.sParData oPDO_Head;
            public SlaveSettings.SlavePDO oPDO_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_GetPDO;
                this.MethodID.NumOfParams = 4;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iPDOIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iPDOIdx_Head.Length = 4;
                this.oPDO_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // The packed size of SlavePDO, Int32 + UInt16 = 6 bytes, so the reply fills the
                // whole structure.
                this.oPDO_Head.Length = 6;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Carries one SlaveSettings.SlaveEntry inline after the slave and entry indexes. Its
        /// header length comes from the entry's Sizeof member rather than a literal.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50311
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iEnIdx_Head;
            /// <summary>
            /// This value field has no _Data suffix, unlike the other value fields, so callers
            /// assign m.iEnIdx and m.iEntry directly.
            /// </summary>
            public int iEnIdx;
            public InterfaceConfig.sParData iEntry_Head;
            public SlaveSettings.SlaveEntry iEntry;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_SetPDOEntry;
                this.MethodID.NumOfParams = 4;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iEnIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iEnIdx_Head.Length = 4;
                this.iEntry_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Reads Sizeof from the iEntry field of this same struct while Init is running,
                // before any caller value has been stored in that field.
                this.iEntry_Head.Length = iEntry.Sizeof;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Output counterpart of s_50311: both indexes go in and the SlaveEntry comes back in
        /// oEntry.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50312
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iEnIdx_Head;
            public int iEnIdx;
            public InterfaceConfig.sParData oEntry_Head;
            public SlaveSettings.SlaveEntry oEntry;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_GetPDOEntry;
                this.MethodID.NumOfParams = 4;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iEnIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iEnIdx_Head.Length = 4;
                this.oEntry_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oEntry_Head.Length = oEntry.Sizeof;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }
        /// <summary>
        /// Layout is identical to s_50301, but the 16-byte data block and the type byte are d_out,
        /// so they are read back rather than sent.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50313
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData data_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Byte[] data_Data;
            public InterfaceConfig.sParData fmid_Head;
            public int fmid_Data;
            public InterfaceConfig.sParData slidx_Head;
            public int slidx_Data;
            public InterfaceConfig.sParData oType_Head;
            public System.Byte oType_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_GetFmmu;
                this.MethodID.NumOfParams = 4;
                // Here data is an output, while fmid and slidx stay inputs that select which FMMU
                // block is read.
                this.data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.data_Head.Length = 16;
                this.fmid_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.fmid_Head.Length = 4;
                this.slidx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.slidx_Head.Length = 4;
                this.oType_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oType_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Same as s_50311 but carries a SlaveSettings.SlaveEntryData, with the length again taken
        /// from that type's Sizeof member.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50314
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iEnIdx_Head;
            public int iEnIdx;
            public InterfaceConfig.sParData iEntry_Head;
            public SlaveSettings.SlaveEntryData iEntry;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_SetPDOEntryCon;
                this.MethodID.NumOfParams = 4;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iEnIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iEnIdx_Head.Length = 4;
                this.iEntry_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iEntry_Head.Length = iEntry.Sizeof;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }
        /// <summary>
        /// Output counterpart of s_50314, returning a SlaveEntryData in oEntry for the given slave
        /// and entry index.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50315
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSlaveIdx_Head;
            public int iSlaveIdx_Data;
            public InterfaceConfig.sParData iEnIdx_Head;
            public int iEnIdx;
            public InterfaceConfig.sParData oEntry_Head;
            public SlaveSettings.SlaveEntryData oEntry;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_GetPDOEntryCon;
                this.MethodID.NumOfParams = 4;
                this.iSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSlaveIdx_Head.Length = 4;
                this.iEnIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iEnIdx_Head.Length = 4;
                this.oEntry_Head.Dir = InterfaceConfig.eDataDir.d_out;
                this.oEntry_Head.Length = oEntry.Sizeof;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }
        /// <summary>
        /// The output parameter comes before the input command here, the reverse of the input-first
        /// order used by the other structs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50316
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData oFileReq_Head;
            /// <summary>
            /// Holds the SlaveSettings.FileHndlStatus value that FileHndlReq copies back to its ref
            /// argument after the transfer.
            /// </summary>
            public SlaveSettings.FileHndlStatus oFileReq_Data;
            public InterfaceConfig.sParData iReqCmd_Head;
            public SlaveSettings.FileCmd iReqCmd_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;

            public void Init()
            {
                this.MethodID.MethodID = M_FileHndlReq;
                this.MethodID.NumOfParams = 3;
                this.oFileReq_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // The length is taken from the status value's Sizeof member, while the FileCmd
                // input is fixed at 1 byte.
                this.oFileReq_Head.Length = oFileReq_Data.Sizeof;
                this.iReqCmd_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iReqCmd_Head.Length = 1;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Two 4-byte slave indexes, source then destination, plus the return byte read by
        /// CopyStartup.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_50317
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData iSrcSlaveIdx_Head;
            public int iSrcSlaveIdx_Data;
            public InterfaceConfig.sParData iDstSlaveIdx_Head;
            public int iDstSlaveIdx_Data;
            public InterfaceConfig.sParData Return_Head;
            public Byte Return_Data;
            public void Init()
            {
                this.MethodID.MethodID = M_CopyStartup;
                this.MethodID.NumOfParams = 3;
                this.iSrcSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iSrcSlaveIdx_Head.Length = 4;
                this.iDstSlaveIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                this.iDstSlaveIdx_Head.Length = 4;
                this.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                this.Return_Head.Length = 1;
                this.Return_Data = 0;
            }
        }

        /// <summary>
        /// Method IDs from 50301 to 50317, one per struct, with each struct's name matching its ID.
        /// Init copies the matching value into MethodID.MethodID.
        /// </summary>
        private static UInt32 M_SetFmmu = 50301;
        private static UInt32 M_SetSm = 50302;
        private static UInt32 M_SetEntry = 50303;
        private static UInt32 M_SetECatTime = 50304;
        private static UInt32 M_ECatSlaveMode = 50305;
        private static UInt32 M_ECatSetDcSync = 50306;
        private static UInt32 M_SetSM = 50307;
        private static UInt32 M_GetSM = 50308;
        private static UInt32 M_SetPDO = 50309;
        private static UInt32 M_GetPDO = 50310;
        private static UInt32 M_SetPDOEntry = 50311;
        private static UInt32 M_GetPDOEntry = 50312;
        private static UInt32 M_GetFmmu = 50313;
        private static UInt32 M_SetPDOEntryCon = 50314;
        private static UInt32 M_GetPDOEntryCon = 50315;
        private static UInt32 M_FileHndlReq = 50316;
        private static UInt32 M_CopyStartup = 50317;

        /// <summary>
        /// Sends the data block together with fmid, slidx and iType, then writes the data back into
        /// the caller's array. Returns 0 when TransferData reports failure, otherwise Return_Data.
        /// A null data argument throws at data.Length.
        /// </summary>
        public static Byte SetFmmu(ref Byte[] data, Int32 fmid, Int32 slidx, Byte iType)
        {
            s_50301 m = new s_50301();
            m.Init();

            // Pads short input to the 16 bytes the marshalled array needs. With a 6-byte array, a
            // 16-byte buffer is made, bytes 0–5 are copied in and bytes 6–15 stay zero.
            if (m.data_Head.Length > data.Length)
            {
                m.data_Data = new Byte[m.data_Head.Length];
                Buffer.BlockCopy(data, 0, m.data_Data, 0, data.Length);
            }
            else
            {
                // At 16 bytes or more, the caller's array itself is placed in the struct with no
                // copy.
                m.data_Data = data;
            }

            m.fmid_Data = fmid;
            m.slidx_Data = slidx;
            m.iType_Data = iType;

            // On failure the method returns before the copy-back, so the caller's data array is
            // left as it was.
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;

            // The length test is the same as before the transfer, so the same branch is taken. For
            // the 6-byte case only bytes 0–5 come back into the caller's array and bytes 6–15 are
            // dropped; otherwise data is set to the array now in the struct.
            if (m.data_Head.Length > data.Length)
                Buffer.BlockCopy(m.data_Data, 0, data, 0, data.Length);
            else
                data = m.data_Data;

            return m.Return_Data;
        }

        /// <summary>
        /// Same pad, transfer and copy-back sequence as SetFmmu, but with an 8-byte block: a 3-byte
        /// array is padded to 8, and only its 3 bytes are copied back.
        /// </summary>
        public static Byte SetSm(ref Byte[] data, Int32 smid, Int32 slidx, Int32 fmmu)
        {
            s_50302 m = new s_50302();
            m.Init();

            if (m.data_Head.Length > data.Length)
            {
                m.data_Data = new Byte[m.data_Head.Length];
                Buffer.BlockCopy(data, 0, m.data_Data, 0, data.Length);
            }
            else
            {
                m.data_Data = data;
            }

            m.smid_Data = smid;
            // The fields are assigned in a different order than they are declared, which has no
            // effect because only the layout order is marshalled.
            m.fmmu_Data = fmmu;
            m.slidx_Data = slidx;

            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;

            if (m.data_Head.Length > data.Length)
                Buffer.BlockCopy(m.data_Data, 0, data, 0, data.Length);
            else
                data = m.data_Data;

            return m.Return_Data;
        }

        /// <summary>
        /// Copies six scalar arguments into s_50303 and returns its result byte, or 0 when
        /// TransferData reports failure.
        /// </summary>
        public static Byte SetEntry(Int32 type, Int32 idx, UInt32 idxAddr, UInt32 smNum, UInt32 addr, Int32 slave)
        {
            s_50303 m = new s_50303();
            m.Init();
            m.type_Data = type;
            m.idx_Data = idx;
            m.idxAddr_Data = idxAddr;
            m.smNum_Data= smNum;
            m.addr_Data = addr;
            m.slave_Data= slave;

            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            return m.Return_Data;
        }

        /// <summary>
        /// Sends slave, idx and value and discards TransferData's result, so a failed transfer goes
        /// unreported to the caller.
        /// </summary>
        public static void SetTime(Int32 slave, Int32 idx, Int32 value)
        {
            s_50304 m = new s_50304();
            m.Init();
            m.slave_Data = slave;
            m.idx_Data = idx;
            m.value_Data = value;
            VELRETORInternal.Interface.TransferData(ref m);
        }

        /// <summary>
        /// Sends the index and mode byte in s_50305. Like SetTime, it ignores whether the transfer
        /// succeeded.
        /// </summary>
        public static void SetSlaveMode(Int32 idx, Byte data)
        {
            s_50305 m = new s_50305();
            m.Init();
            m.idx_Data = idx;
            m.data_Data = data;
            VELRETORInternal.Interface.TransferData(ref m);
        }

        /// <summary>
        /// Sends the slave, index and data values in s_50306, with no result returned to the
        /// caller.
        /// </summary>
        public static void SetDcSync(Int32 slid, Int32 idx, Int32 data)
        {
            s_50306 m = new s_50306();
            m.Init();
            m.slid_Data = slid;
            m.idx_Data = idx;
            m.data_Data = data;
            VELRETORInternal.Interface.TransferData(ref m);
        }

        /// <summary>
        /// Sends all eight sync-manager fields in one s_50307 record. PDIStatus goes into
        /// iPDIStatusByte_Data, and a failed transfer returns 0.
        /// </summary>
        public static Byte SetSM(Int32 iSlaveIdx, Int32 iSMIdx, Int32 iFMMUIdx, UInt16 iStartAddr, UInt16 iDefSize, Byte iControlByte, Byte PDIStatus, Byte iType)
        {
            s_50307 m = new s_50307();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iSMIdx_Data = iSMIdx;
            m.iFMMUIdx_Data = iFMMUIdx;
            m.iStartAddr_Data = iStartAddr;
            m.iDefSize_Data = iDefSize;
            m.iControlByte_Data = iControlByte;
            m.iPDIStatusByte_Data = PDIStatus;
            m.iType_Data = iType;

            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            return m.Return_Data;
        }

        /// <summary>
        /// Reads a sync manager's settings through ref parameters. On failure it returns 0 and
        /// leaves every ref argument unchanged. On success all six are overwritten from the struct.
        /// </summary>
        public static Byte GetSM(Int32 iSlaveIdx, Int32 iSMIdx, ref Int32 oFMMUIdx, ref UInt16 oStartAddr, ref UInt16 oDefSize, ref Byte oControlByte, ref Byte oPDIStatus, ref Byte ioType)
        {
            s_50308 m = new s_50308();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iSMIdx_Data = iSMIdx;
            // The incoming ref values are copied into the d_out fields first, so the struct starts
            // with the caller's current values rather than zeros.
            m.oFMMUIdx_Data = oFMMUIdx;
            m.oStartAddr_Data= oStartAddr;
            m.oDefSize_Data = oDefSize;
            m.oControlByte_Data = oControlByte;
            m.oPDIStatusByte_Data = oPDIStatus;
            m.ioType_Data = ioType;

            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            // These copies run only after a successful transfer.
            oFMMUIdx = m.oFMMUIdx_Data;
            oStartAddr = m.oStartAddr_Data;
            oDefSize = m.oDefSize_Data;
            oControlByte = m.oControlByte_Data;
            oPDIStatus = m.oPDIStatusByte_Data;
            ioType = m.ioType_Data;

            return m.Return_Data;
        }

        /// <summary>
        /// Passes the SlavePDO by value into s_50309 and returns the result byte, or 0 on transfer
        /// failure.
        /// </summary>
        public static Byte SetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, SlaveSettings.SlavePDO iPDO)
        {
            s_50309 m = new s_50309();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iPDOIdx_Data = iPDOIdx;
            m.iPDO_Data = iPDO;
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            return m.Return_Data;
        }
        /// <summary>
        /// Seeds oPDO_Data with the caller's PDO, then replaces the caller's value only when the
        /// transfer succeeds.
        /// </summary>
        public static Byte GetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, ref SlaveSettings.SlavePDO oPDO)
        {
            s_50310 m = new s_50310();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iPDOIdx_Data = iPDOIdx;
            m.oPDO_Data = oPDO;
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            oPDO = m.oPDO_Data;
            return m.Return_Data;
        }
        /// <summary>
        /// Sends one SlaveEntry for the given slave and entry index, returning 0 if TransferData
        /// fails.
        /// </summary>
        public static Byte SetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, SlaveSettings.SlaveEntry iEntry)
        {
            s_50311 m = new s_50311();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iEnIdx = iEnIdx;
            m.iEntry = iEntry;
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            return m.Return_Data;
        }
        /// <summary>
        /// Unlike GetPDO, this method does not seed oEntry, so the struct field starts at its
        /// default value. The caller's oEntry is overwritten only after a successful transfer.
        /// </summary>
        public static Byte GetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveSettings.SlaveEntry oEntry)
        {
            s_50312 m = new s_50312();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iEnIdx = iEnIdx;
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            oEntry = m.oEntry;
            return m.Return_Data;
        }

        /// <summary>
        /// Takes slidx before fmid, the reverse of SetFmmu's argument order, but fills the same
        /// struct fields. It pads data exactly as SetFmmu does.
        /// </summary>
        public static Byte GetFmmu(Int32 slidx, Int32 fmid, ref Byte[] data, ref Byte oType)
        {
            s_50313 m = new s_50313();
            m.Init();

            if (m.data_Head.Length > data.Length)
            {
                m.data_Data = new Byte[m.data_Head.Length];
                Buffer.BlockCopy(data, 0, m.data_Data, 0, data.Length);
            }
            else
            {
                m.data_Data = data;
            }

            m.fmid_Data = fmid;
            m.slidx_Data = slidx;
            // oType is seeded from the caller even though its header is d_out.
            m.oType_Data = oType;

            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;

            if (m.data_Head.Length > data.Length)
                Buffer.BlockCopy(m.data_Data, 0, data, 0, data.Length);
            else
                data = m.data_Data;
            // Runs only after a successful transfer, after the data copy-back; on failure both
            // data and oType keep their previous contents.
            oType = m.oType_Data;

            return m.Return_Data;
        }
        /// <summary>
        /// Input form for SlaveEntryData, mirroring SetPDOEntry with a different entry type and
        /// method ID.
        /// </summary>
        public static Byte SetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, SlaveSettings.SlaveEntryData iEntry)
        {
            s_50314 m = new s_50314();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iEnIdx = iEnIdx;
            m.iEntry = iEntry;
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            return m.Return_Data;
        }
        /// <summary>
        /// Seeds oEntry from the caller before the transfer, like GetPDO, and copies it back only
        /// on success.
        /// </summary>
        public static Byte GetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveSettings.SlaveEntryData oEntry)
        {
            s_50315 m = new s_50315();
            m.Init();
            m.iSlaveIdx_Data = iSlaveIdx;
            m.iEnIdx = iEnIdx;
            m.oEntry = oEntry;
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            oEntry = m.oEntry;
            return m.Return_Data;
        }

        /// <summary>
        /// Sends a FileCmd and receives a FileHndlStatus through the same struct. oFileReq is both
        /// seeded and, on success, overwritten.
        /// </summary>
        public static Byte FileHndlReq(ref SlaveSettings.FileHndlStatus oFileReq, SlaveSettings.FileCmd iReqCmd)
        {
            var m = new s_50316();
            m.Init();
            m.oFileReq_Data = oFileReq;
            m.iReqCmd_Data = iReqCmd;
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 0;
            oFileReq = m.oFileReq_Data;
            return m.Return_Data;
        }

        /// <summary>
        /// Sends source and destination slave indexes and returns Return_Data on success.
        /// </summary>
        public static Byte CopyStartup(Int32 iSrcSlaveIdx, Int32 iDstSlaveIdx)
        {
            var m = new s_50317();
            m.Init();
            m.iSrcSlaveIdx_Data = iSrcSlaveIdx;
            m.iDstSlaveIdx_Data = iDstSlaveIdx;
            // This method returns 11 rather than 0 when TransferData reports failure, so callers
            // checking for 0 will not see a failed transfer as 0.
            if (!VELRETORInternal.Interface.TransferData(ref m))
                return 11;
            return m.Return_Data;
        }
    }
}
