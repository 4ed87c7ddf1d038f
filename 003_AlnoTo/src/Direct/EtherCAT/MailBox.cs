using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace AlnoTo.Direct.EtherCAT
{
    /// <summary>
    /// Static front end for mailbox traffic. Every call goes to MailBoxSerialize when
    /// Config.HMIClientMode is set, and to the native library otherwise. Callers never pick the
    /// path themselves.
    /// </summary>
    public class MailBox
    {
        public enum MailTypes : byte
        {
            ECT_MBXPROT_NOTSUP = 0x00,
            ECT_MBXPROT_AOE = 0x01,
            ECT_MBXPROT_EOE = 0x02,
            ECT_MBXPROT_COE = 0x03,
            ECT_MBXPROT_FOE = 0x04,
            ECT_MBXPROT_SOE = 0x05,
            ECT_MBXPROT_VOE = 0x0F,
            ECT_MBXPROT_VELRETOR = 0x1F
        };

        /// <summary>
        /// Passed by ref to native code with default sequential layout, so field order and types
        /// must match the native structure exactly. Reordering or resizing any field breaks both
        /// requests and header reads.
        /// </summary>
        public struct MBDataHeader
        {
            public byte Service;
            public byte OpCode;            // [0]-Read[1]-Write
            public UInt16 Index;           // Index
            public byte SubIndex;          // SubIndex
            public byte Flag;              // if 1st bit = 0 then 1st field is full.
                                           // if 1st bit = 1 then 1st field is segmented and is last segment.
                                           // if 1st bit = 1 then 1st field is segmented and is not last segment - 2nd bit set to 0. next segment follow.
            public byte         MailType;
            public byte         ExtraFlag;    // 0x01 - IndexName (e. SDO) valid
                                              // 0x02 - ListIndex valid
                                              // 0x04 - SubIndexName (e. SDO) valide
            public UInt16 ListIndex;        // index in table list e.g. Entries Table for SDO dispatcher where:
                                            // 1. 0xFFFF is for invalitate this field.
                                            // 2. 0xFFFE is for ignore this parameter.
        };

        /// <summary>
        /// The values are fixed by the native library and must not be renumbered.
        /// </summary>
        public enum MBDataRes : byte
        {
            MBDataRes_OK = 0x01,	        	// No errors
            MBDataRes_MemErr = 0x02,	        // Memory error.
            MBDataRes_ParErr = 0x03,	        // Parameter error.
            MSDataRes_ProcRun = 0x04,           // Process is already in pogress
            MSDataRes_InvWrite = 0x05,          // Invalid Write length for current SOE write
            MSDataRes_InvRead = 0x06,           // Invalid Read length for current mail request
            MBDataRes_CmdRdy = 0x0A,	        // New command is pending and will be executed ASAP after ack on previous command will be received
            MBDataRes_NotRdy = 0x0E		        // Command in not ready get init command for for new command before request new command (only in step mode)
        };

        /// <summary>
        /// The numeric values must match the states the native library returns.
        /// </summary>
        public enum MBDataState : byte
        {
            MBDataSt_Rdy = 0x01,                // Ready for new request
            MBDataSt_Work = 0x02,               // Is working to send
            MBDataSt_WaitForRead = 0x03,        // Request data is complete and is waiting to read.
            MBDataSt_WaitForWrite = 0x04,       // Request is waiting for write.
            MBDataSt_SendTimeout = 0x05,        // Send Request timeout
            MBDataSt_ReadTimeout = 0x06,        // Read mail timeout
            MBDataSt_SoEError = 0x07,           // Error response from SoE
            MBDataSt_InitCmdErr = 0x08,         // Wrong Init command result
            MBDataSt_DataErr = 0x09,            // Wrong data command error
            MBDataSt_MBHeadErr = 0x0A,          // wrong Mailbox header command error
            MBDataSt_ConErr = 0x0B,             // consistency error - data may be wrong (seg tog inconsistency etc.)
            MBDataSt_DevShutErr = 0x0C,         // device state is in shutdown
            MBDataSt_InitErr = 0x0D,            // device state is in init error mode.
            MBDataSt_NotRdy = 0x0E,             // Command is not ready. In case of step mode
            MBDataSt_ParErr = 0x0F,
            MBDataSt_InitProcRun = 0x10,        // Process is already in pogress
            MBDataSt_RespSDOAbort = 0x11,       // Error Response - SDO ABORT
            MBDataSt_RespInvData = 0x12,        // Error Response - Invalid data - re-init recommended.
            MBDataSt_RespLenErr =  0x13,        // Error Response - Length error - re-init recommended.
            MBDataSt_RespProtErr =  0x14,       // Error Response - Protocol error
            MBDataSt_RespInvIndex = 0x15,       // Error Response - Invalid Index - re-init recommended.
            MBDataSt_RespInvSegTog = 0x16,      // Error Response - Invalid segment toggle - re-init recommended.
            MBDataSt_RespInfoAbort = 0x17,      // Error Response - Abort
            MBDataSt_RespInfoFragEr =  0x18,    // Error Response - Fragment error
            MBDataSt_MBSendErr = 0x19,          // Error in posting mailbox
            MBDataSt_MBReadErr = 0x1A,          // Error in reading mail box data
            MBDataSt_MBErrReply = 0x1B          // Error reply over SOE using COMMX
        } ;      

        /// <summary>
        /// Passed to the native side as a byte, so the values are part of the interface.
        /// </summary>
        public enum MailRequest : byte
        {
            MailReq_Normal = 0x00,                  // Normal mode - no-step mode.
            MailReq_NewAlwaysInitCmd = 0x01,
            MailReq_GetInitCmd = 0x02,
            MailReq_ModExistInitCmd = 0x03,
            MailReq_DelInitCmd = 0x04,              // The listIndex field is valid
            MailReq_DellAllInitCmd = 0x05,
            MailReq_SaveInitCmd = 0x06,
            MailReq_DownLoadInitCmd = 0x07,
            MailReq_MovUpInitCmd = 0x08,            // The listIndex field is valid
            MailReq_MovDwnInitCmd = 0x09,           // The listIndex field is valid
            MailReq_LoadInitCmd = 0x0A,             // LIST-form and Index-form - one of is valid
            MailReq_ModCreateInitCmd = 0x0B,        // Using in special mode
            MailReq_DellAllFixInitCmd = 0x12,       // Delete all fix init commands (VELRETOR InitCmdFix).
            MailReq_DelAllUserInitCmd = 0x13,       // Delete all user init commands (VELRETOR InitCmdUser).
            MailReq_GeneralDispRequest = 0x14,      // Interface for general use
            MailReq_GetInitCmdListIndex = 0x15,     // Get Init command using LIST index.
            MailReq_DelAllSoEChInitCmd = 0x16,      // Delete all SoE Change InitCmds.
            MailReq_Reset = 0x63
        } ;        

        /// <summary>
        /// Filled by the native side through GetSlMBError. Field order and types, including the
        /// byte-sized enums, must stay in step with the native structure.
        /// </summary>
        public struct MBErrorSt
        {
            public UInt64 Time;                         // Time of creating error.
            public byte Service;
            public byte OpCode;            // UNDEFINE=0, READ=1, WRITE=3
            public UInt16 Index;           // Index
            public byte SubIndex;          // SubIndex
            public byte Flag;              // if 1st bit = 0 then 1st field is full.
                                           // if 1st bit = 1 then 1st field is segmented and is last segment.
                                           // if 1st bit = 1 then 1st field is segmented and is not last segment - 2nd bit set to 0. next segment follow.
            public MailTypes MailType;
            public MBDataState Type;        // Error type - see MBDataState values.
            public UInt64 AbortCode;        // The abort code corresponding to this failure (according to standard)
        } ;

        /// <summary>
        /// Starts a mailbox request for the given slave. iDataSize announces the size of the data
        /// that DispWriteData or DispReadData is expected to move next.
        /// </summary>
        public static MBDataRes DispNewRequest(int iSlId, MailTypes iType, MailRequest iReq, ref MBDataHeader iHead, UInt32 iDataSize)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.DispNewRequest(iSlId, iType, iReq, ref iHead, iDataSize);

            return MailBoxDLL.DispNewRequest(iSlId, iType, iReq, ref iHead, iDataSize);
        }
        /// <summary>
        /// Reads back the header and the data size of the current request. The returned state tells
        /// whether data is waiting to be read.
        /// </summary>
        public static MBDataState DispReadHeader(int iSlId, ref MBDataHeader oHead, ref UInt32 oDataSize)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.DispReadHeader(iSlId, ref oHead, ref oDataSize);

            return MailBoxDLL.DispReadHeader(iSlId, ref oHead, ref oDataSize);
        }

        public static MBDataRes DispWriteData(int iSlId, byte[] iData, int iStartIndex, UInt16 iDataWrSize)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.DispWriteData(iSlId, iData, iStartIndex, iDataWrSize);

            // Native code gets only this unmanaged copy. It is freed as soon as the call returns,
            // so the native side must not keep the pointer past the call. Marshal.Copy throws if
            // iStartIndex + iDataWrSize runs past the end of iData; this happens before anything
            // is sent.
            IntPtr ptr;
            ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(iDataWrSize);

            Marshal.Copy(iData, iStartIndex, ptr, iDataWrSize);

            MBDataRes resA = MailBoxDLL.DispWriteData(iSlId, ptr, iDataWrSize);
            Marshal.FreeHGlobal(ptr);
            return resA;
        }

        /// <summary>
        /// oData is passed by ref, but on the native path the array is never replaced, only
        /// overwritten, so it must not be null.
        /// </summary>
        public static MBDataRes DispReadData(int iSlId, ref byte[] oData, UInt32 iSizeMax, ref UInt32 oDataWrSize)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.DispReadData(iSlId, ref oData, iSizeMax, ref oDataWrSize);

            IntPtr ptr;
            // The whole buffer is copied out and then back in, so oData keeps its full length.
            // Bytes past oDataWrSize come back with whatever the native side left in them, which
            // is the caller's own contents if it left them alone. The size handed to the native
            // side is iSizeMax, not oData.Length. With iSizeMax greater than oData.Length, the
            // native side may write past this allocation.
            ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(oData.Length);
            Marshal.Copy(oData, 0, ptr, oData.Length);

            // If this call throws, FreeHGlobal below is skipped and the unmanaged buffer is not
            // released. The same holds for every wrapper that allocates.
            MBDataRes resA = MailBoxDLL.DispReadData(iSlId, ptr, iSizeMax, ref oDataWrSize);

            Marshal.Copy(ptr, oData, 0, oData.Length);
            Marshal.FreeHGlobal(ptr);
            return resA;
        }
        /// <summary>
        /// Polls progress of the current request. The output sizes tell the caller how much to read
        /// or write next.
        /// </summary>
        public static MBDataState DispGetMBState(int iSlId, ref Byte oWorkRate, ref UInt32 oDataRdSize, ref UInt32 oDataWrSize, ref UInt32 oErrorCode)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.DispGetMBState(iSlId, ref  oWorkRate, ref oDataRdSize, ref oDataWrSize, ref oErrorCode);

            return MailBoxDLL.DispGetMBState(iSlId, ref oWorkRate, ref oDataRdSize, ref oDataWrSize, ref oErrorCode);
        }
        /// <summary>
        /// iErrorIdx selects which stored error entry is returned. The meaning of the byte result
        /// comes from the native side.
        /// </summary>
        public static Byte GetSlMBError(Int32 iSlaveIdx, ref MBErrorSt oError, UInt32 iErrorIdx)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.GetSlMBError(iSlaveIdx, ref oError, iErrorIdx);

            return MailBoxDLL.GetSlMBError(iSlaveIdx, ref oError, iErrorIdx);
        }
        public static Byte ECatMailRq(ref byte[] data, int slidx, int len, Byte mailType)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.ECatMailRq(ref data, slidx, len, mailType);

            IntPtr ptr;
            // data is copied both ways around the call, because the native side may fill or change
            // the buffer in place. len goes through unchanged and is not checked against
            // data.Length.
            ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, ptr, data.Length);

            Byte resA = MailBoxDLL.ECatMailRq(ptr, slidx, len, mailType);

            Marshal.Copy(ptr, data, 0, data.Length);
            Marshal.FreeHGlobal(ptr);
            return resA;
        }

        public static byte ECatMailRead(ref byte[] data, ref int state, int len, int slidx)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.ECatMailRead(ref data, ref state, len, slidx);

            IntPtr ptr;
            // The read fills this unmanaged copy, and the copy-back below is what brings the
            // result into data. data must already be allocated to the size the caller expects to
            // read.
            ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, ptr, data.Length);

            byte resA = MailBoxDLL.ECatMailRead(ptr, ref state, len, slidx);

            Marshal.Copy(ptr, data, 0, data.Length);
            Marshal.FreeHGlobal(ptr);
            return resA;
        }
        /// <summary>
        /// Both paths only forward the reset and return nothing, so the caller gets no success
        /// indication.
        /// </summary>
        public static void ECatRstMail()
        {
            if (Config.HMIClientMode)
            {
                MailBoxSerialize.ECatRstMail();
                return;
            }
            MailBoxDLL.ECatRstMail();
        }
        public static bool ECatSoERdRq(int slidx, byte attr, UInt16 idn)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.ECatSoERdRq(slidx, attr, idn);

            return MailBoxDLL.ECatSoERdRq(slidx, attr, idn);
        }
        public static bool ECatSoEWrRq(int slidx, bool cmnd, byte attr, UInt16 idn, Int16 dLen, ref byte[] data)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.ECatSoEWrRq(slidx, cmnd, attr, idn, dLen, ref data);

            IntPtr ptr;
            // dLen is passed unchanged and is not checked against data.Length. The buffer is still
            // copied back after the write request, so any change the native side makes becomes
            // visible to the caller.
            ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, ptr, data.Length);

            bool resA = MailBoxDLL.ECatSoEWrRq(slidx, cmnd, attr, idn, dLen, ptr);

            Marshal.Copy(ptr, data, 0, data.Length);
            Marshal.FreeHGlobal(ptr);
            return resA;
        }
        public static Boolean ECatSoEGetMail(Int32 slidx,ref Int32 state, ref byte attr, ref UInt16 IDN, 
                                            ref Int16 dLen, ref Boolean err, ref byte[] data)
        {
            if (Config.HMIClientMode)
                return MailBoxSerialize.ECatSoEGetMail(slidx, ref state, ref attr, ref IDN, ref dLen, ref err, ref data);

            IntPtr ptr;
            // The buffer is pre-filled with the caller's bytes, so bytes the native side does not
            // write keep their old values instead of reading as zero.
            ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, ptr, data.Length);
             

            Boolean resA = MailBoxDLL.ECatSoEGetMail(slidx, ref state, ref attr, ref IDN, ref dLen, ref err, ptr);

            Marshal.Copy(ptr, data, 0, data.Length);
            Marshal.FreeHGlobal(ptr);
            return resA;
        }

        public MailBox()
        {
        }
    };


    /// <summary>
    /// Raw P/Invoke entry points. They use Cdecl, so every signature must match the native exports
    /// exactly. The managed enums travel as their underlying byte values.
    /// </summary>
    class MailBoxDLL
    {
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern MailBox.MBDataRes DispNewRequest(int iSlId, MailBox.MailTypes iType, MailBox.MailRequest iReq, ref MailBox.MBDataHeader iHead, UInt32 iDataSize);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern MailBox.MBDataState DispReadHeader(int iSlId, ref MailBox.MBDataHeader oHead, ref UInt32 oDataSize);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern MailBox.MBDataRes DispWriteData(int iSlId, IntPtr iData, UInt16 iDataWrSize);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern MailBox.MBDataRes DispReadData(int iSlId, IntPtr oData, UInt32 iSizeMax, ref UInt32 oDataWrSize);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern MailBox.MBDataState DispGetMBState(int iSlId, ref Byte oWorkRate, ref UInt32 oDataRdSize, ref UInt32 oDataWrSize, ref UInt32 oErrorCode);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Byte GetSlMBError(Int32 iSlaveIdx, ref MailBox.MBErrorSt oError, UInt32 iErrorIdx);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Byte ECatMailRq(IntPtr data, int slidx, int len, Byte mailType);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Byte ECatMailRead(IntPtr data, ref int state, int len, int slidx);
        [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ECatRstMail();
        /// <summary>
        /// The managed name differs from the native export, so EntryPoint must stay in step with
        /// the library. The bool is marshalled as a single byte rather than the default 4-byte
        /// BOOL.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "ECatMailSoERdRq", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ECatSoERdRq(int slidx, byte attr, UInt16 idn);
        /// <summary>
        /// Both the return value and cmnd are one-byte booleans on the native side.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "ECatMailSoEWrRq", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ECatSoEWrRq(int slidx, [MarshalAs(UnmanagedType.U1)]bool cmnd, byte attr, UInt16 idn, Int16 dLen, IntPtr data);
        /// <summary>
        /// err is a one-byte bool passed by reference. Without U1 the native side would read or
        /// write 4 bytes there.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetMailSoE", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool ECatSoEGetMail(Int32 slidx, ref Int32 state, ref byte attr, ref UInt16 IDN, ref Int16 dLen, [MarshalAs(UnmanagedType.U1)] ref bool err, IntPtr data);
    };

}
