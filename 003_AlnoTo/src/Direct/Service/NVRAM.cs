using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using AlnoTo.Direct.Common;

namespace AlnoTo.Direct.Service
{
    public class NVRAM
    {
        #region Common definitions

        /// <summary>
        /// Values cross the interop boundary as Int32 and must keep the runtime's numbering. Do not
        /// renumber them or insert values.
        /// </summary>
        public enum eNVDataType : Int32
        {
            None = 0, // Nepouzite

            PLCNV = 1, // tnvPLC - variable

            Macro500 = 2, // System

            EncoderPosAx = 3,
            EncoderPosSp = 4,

            SlueroundAx = 5,
            SlueroundSp = 6,

            ToolLifeSt = 7, // Static data
            ToolLifeCnt = 8, // Dynamic data

            CartMag = 9, // Static data
            CartSpindle = 10,
            CartStandby = 11,

            ChActMillCorr = 12,

            ChActTurnCorr = 13,

            LubPos = 14,

            SpCounter = 15,

            PwrMeas = 16, // Static data
            PwrSpindle = 17, // Dynamic data

            CntPartAll = 18,
            CntPartFinished = 19,
            CntPartRemain = 20,

            ProjectNumber = 21,
            INTDProgDat = 22,
            INTDProgToolDat = 23
        }

        /// <summary>
        /// Negative states mean a pending request or an error, 0 means the request is running, and
        /// 1 or 2 mean a read or write has finished. Poll GetRequestState until the state is
        /// positive or an error.
        /// </summary>
        public enum eNVHMISt : Int32
        {
            NoReq = -6, // ID requestu neobsahuje ziadny request (nebol getstate vykonany)
            InvalidReqID = -5, // Neplatne ID requestu (nebol getstate vykonany)
            ReadRequest = -4, // Request na citanie, ktory jest este neni probiehajici
            WriteRequest = -3, // Request na zapis, ktory jest este neni probiehajici
            CommError = -1, //Komunikacni chyba (chyba spojeni nebo NVRAM)
            ReqRun = 0, // Prebieha spracovanie requestu
            Init = ReqRun, // the older name of ReqRun (Service.NVRAM polls while Init)
            ReadFinish = 1, // Dokonceni pozadavku na cteni NVRAM
            WriteFinish = 2 // Dokonceni pozadavku na zapis do NVRAM
        }

        /// <summary>
        /// Pack=1 leaves no padding, so the layout is 4*4 + 1 + 1 + 1 + 1 + 4 + 4 + 2 = 30 bytes,
        /// as stored by the runtime.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct sINTDdata
        {
            #region To inline Intdriver default Arr
            public Int32 ExBgPtr;   // start num of program Program NC, exec num of program 
            public Int32 ExClPtr;   // Actual num of program in runtime(from plc var ExecStack)
            public Int32 IterNum;   // iteration of current program in current moment
            public Int32 DrillRepNum;   // num of cykles by call this program
            public SByte Depth; // depth in stako of cykles
            /// <summary>
            /// Marshalled as a single byte to match the byte-sized eCallState.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public eCallState CallSt;  // state of call - M code M97,98,99, G79, G66, L and DEF TIMER
            public byte ProgPathExt; // type of object in CallPath: 0- program on disk, 1-program in NC default path, 2-program with unique name external
            SByte Reserved0;    // head for one inline block
            Int32 Reserved1;
            Int32 Reserved2;
            Int16 Reserved3;
            #endregion
        }

        /// <summary>
        /// Default layout pads this struct to 8 bytes. The field sum used for the record length is
        /// 4 + 2 = 6 bytes.
        /// </summary>
        public struct sCorrTurn
        {
            public Int32 ToolNumber;
            public Int16 LengthCorrIdx;
        }

        public struct sMACROVAR
        {
            public double Value;
            /* Flags: 
                - bit 7: READ: KNTStackSave - store old data in KNT  WRITE: set flag
                - bit 6: READ: --  WRITE: - restore old data from KNT
                - bit 5 + 4 - 0/0: normal data (only value control)
                - bit 5 + 4 - 0/1: fixed data 
                - bit 5 + 4 - 1/0: protected data with KNT
                - bit 2 + 3 + 1: types of data
                    0/0/0 - Real
                    0/0/1 - Long
                    0/1/0 - string
                    0/1/1 - Word
                    1/0/0 - Array Real
                    1/0/1 - Array Long
                    1/1/0 - Array string
                    1/1/1 - Array Word

                - bit 0: 1 - ARRAY, item will be identify in not 32bit, but double
            */
            public SByte bits;
        }

        public struct sNVHMIDataType
        {
            /// <summary>
            /// Filled by the runtime through GetDataDetails. For string records, OneDataLen is the
            /// byte length used for each item in SetData.
            /// </summary>
            public TypeCode DType;      // Type of data (if other length, than 4, than only one byte data => string)
            public Int32 OneDataLen;    // Length of 1 item of record
            public Int32 MaxLen;       // Suggestion maximal lenght of single variable, If max length is bigger than 4 byte, than is it string
            public Int32 MaxArrLen;    // Suggestion maximal array lenght of single variable
            /// <summary>
            /// A one-byte bool to match the native field. The default bool marshalling would take
            /// four bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool ReadOnly;   // Data can be readonly (NV data can be actualize from NC)
        }
        #endregion

        #region Transform from @NVRAM enum to public
        /// <summary>
        /// A byte-sized enum, so it fits the one-byte CallSt slot in sINTDdata.
        /// </summary>
        public enum eCallState : byte
        {
            LevelMain = 0,
            LevelSubprog = 1,
            LevelMacro = 2,
            LevelModalMacro = 3
        }
        #endregion

        public static int GetDataDetails(eNVDataType iDataType, ref sNVHMIDataType oDetails)
        {
            if (Config.HMIClientMode)
                return NVRAMSerialize.GetDataDetails(iDataType, ref oDetails);
            else
                return NVRAMDLL.GetDataDetails(iDataType, ref oDetails);
        }

        /// <summary>
        /// Provide read data NVRAM request with array index setup. Read all types data except MACRO500, INTD and Encoder 
        /// </summary>
        /// <param name="oReqID">[Out] Request ID informing, what is handled record in runtime</param>
        /// <param name="iDataType">[in] Type of data record in NVRAM. Start a useless items only for peak and some types of data handling as struct, string and an others</param>
        /// <param name="iStartIndex">[in] NVRAM start item index</param>
        /// <param name="iArrayIndex">[in] Index in runtime memory array (may be variable not in NVRAM)</param>
        /// <param name="iNumbOfData">[in] Number of readed items from NVRAM</param>
        /// <returns>0 - Request is processed, ReqID is actual. Not 0 - error if can not process (NVDataType err, NVRAM err, ...)</returns>
        public static int SetReadRequest(ref int oReqID, eNVDataType iDataType, int iStartIndex, int iArrayIndex, int iNumbOfData)
        {
            if (Config.HMIClientMode)
                return NVRAMSerialize.SetReadRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iNumbOfData);
            else
                return NVRAMDLL.SetReadRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iNumbOfData);
        }

        /// <summary>
        /// Provide write data NVRAM request with array index setup. Write all types data except MACRO500, INTD and Encoder (this record is read only).
        /// All data will be converted to byte representation.
        /// </summary>
        /// <param name="oReqID">[Out] Request ID informing, what is handled record in runtime</param>
        /// <param name="iDataType">[in] Type of data record in NVRAM. Start a useless items only for peak and some types of data handling as struct, string and an others</param>
        /// <param name="iStartIndex">[in] NVRAM start item index</param>
        /// <param name="iArrayIndex">[in] Index in runtime memory array (may be variable not in NVRAM)</param>
        /// <param name="iNumbOfData">[in] Number of readed items from NVRAM</param>
        /// <param name="iData">[in] Data, what will be coppier in runtime to runtime buffer (all data will be converted to byte arrayy)</param>
        /// <returns>0 - Request is processed, ReqID is actual. Not 0 - error if can not process (NVDataType err, NVRAM err, ...)</returns>
        public static int SetWriteRequest(ref int oReqID, eNVDataType iDataType, int iStartIndex, int iArrayIndex, int iNumbOfData, Byte[] iData)
        {
            if (Config.HMIClientMode)
                return NVRAMSerialize.SetWriteRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iNumbOfData, iData);
            else
                return NVRAMDLL.SetWriteRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iNumbOfData, iData);
        }

        /// <summary>
        /// Provide get state for selected request
        /// </summary>
        /// <param name="iReqID">[in] Required ID, in what must be actual value (acquired from Get/Set methodes)</param>
        /// <param name="oResult">[Out] Get/Set result</param>
        /// <returns>If ok? Running, Finished, not eNVReq types - errors</returns>
        public static eNVHMISt GetRequestState(int iReqID, ref State.eResultVal oResult)
        {
            if (Config.HMIClientMode)
                return NVRAMSerialize.GetRequestState(iReqID, ref oResult);
            else
                return NVRAMDLL.GetRequestState(iReqID, ref oResult);
        }

        /// <summary>
        /// Provide copy acquired read data into structs array given in parameter. Extrem size of struct by Marshal.GetSizeof();
        /// </summary>
        /// <param name="iReqID">[in] Request ID, in what must be actual value (acquired from GetState)</param>
        /// <param name="iStartIndex">[in] NVRAM start index - must be equal with requested start index!</param>
        /// <param name="iNumbOfData">[in] Number of data, that will be copiet, must be equal with requested</param>
        /// <param name="oData">[out] Reference to struct (stuctur type must be the same, like structure saved into NVRAM in NC)</param>
        /// <param name="oCRCOK">[out] Clasic BYTE array, not bool. All data have own PLC CRC (true: CRC is calculated in other HMI channel, otherwise - don't visualise!!)</param>
        /// <returns>0 ... OK; (-1 .. -4 flock err); -7 ... data araray's different length; -8 ... overflow; others errors of data's copy</returns>
        public static int GetData<T>(int iReqID, int iStartIndex, int iNumbOfData, ref T[] oData, ref byte[] oCRCOK)
        {
            // SingleLen is the managed marshalled size. SingleLenNVRAM is the size of a record as
            // the runtime stores it, without padding.
            int SingleLen = Marshal.SizeOf(typeof(T));
            int SingleLenNVRAM = 0;

            try
            {
                Type tInfo = typeof(T);

                if (tInfo.FullName == "System.String")
                    return -17; // String NOT supported

                // For structs, the record length is the sum of the sizes of the public fields.
                // Constants are skipped, and non-public fields are not counted, because
                // GetFields() without binding flags returns only public fields. Example: sCorrTurn
                // gives 4 + 2 = 6 bytes while SizeOf is 8.
                if (!tInfo.IsPrimitive)
                {
                    FieldInfo[] tFieldArr = tInfo.GetFields();

                    if (tFieldArr != null)
                    {
                        foreach (var tfi in tFieldArr)
                            if (!tfi.IsLiteral)
                                SingleLenNVRAM += Convert.ToInt32(Marshal.SizeOf(tfi.FieldType));
                    }
                    else
                        SingleLenNVRAM = SingleLen;
                }
                else
                    SingleLenNVRAM = SingleLen;
            }
            catch
            {
                SingleLenNVRAM = SingleLen;
            }

            // The buffer holds iNumbOfData records. oData must not have more elements than that,
            // because the copy loop runs over oData.Length.
            byte[] ReadedData = new byte[iNumbOfData * SingleLenNVRAM];

            int RetVal = -1;

            if (Config.HMIClientMode)
                RetVal = NVRAMSerialize.GetData(iReqID, iStartIndex, iNumbOfData, SingleLenNVRAM, ref ReadedData, ref oCRCOK);
            else
                RetVal = NVRAMDLL.GetData(iReqID, iStartIndex, iNumbOfData, SingleLenNVRAM, ReadedData, oCRCOK);

            if (RetVal == 0)
            {
                // One reusable unmanaged buffer holds each record while it is converted to T. Only
                // the first SingleLenNVRAM bytes of it are written for each record.
                IntPtr ptr = Marshal.AllocHGlobal(SingleLen);

                for (int i = 0; i < oData.Length; i++)
                {
                    Marshal.Copy(ReadedData, i * SingleLenNVRAM, ptr, SingleLenNVRAM);
                    oData[i] = (T)Marshal.PtrToStructure(ptr, typeof(T));
                }

                // Freed only on the success path, because it is allocated only when RetVal is 0.
                Marshal.FreeHGlobal(ptr);
            }

            return RetVal;
        }

        public static int GetData(int iReqID, int iStartIndex, int iNumbOfData, int iOneStrMaxLen, ref string[] oData, ref byte[] oCRCOK)
        {
            // Each string occupies a fixed block of iOneStrMaxLen bytes of UTF-16. A block is
            // decoded up to its first null character.
            byte[] ReadedData = new byte[iNumbOfData * iOneStrMaxLen];

            int RetVal = -1;
            if (Config.HMIClientMode)
                RetVal = NVRAMSerialize.GetData(iReqID, iStartIndex, iNumbOfData, iOneStrMaxLen, ref ReadedData, ref oCRCOK);
            else
                RetVal = NVRAMDLL.GetData(iReqID, iStartIndex, iNumbOfData, iOneStrMaxLen, ReadedData, oCRCOK);

            if (RetVal == 0)
            {
                IntPtr ptr = Marshal.AllocHGlobal(iOneStrMaxLen);

                // oData must be allocated by the caller with at most iNumbOfData elements.
                for (int i = 0; i < oData.Length; i++)
                {
                    Marshal.Copy(ReadedData, i * iOneStrMaxLen, ptr, iOneStrMaxLen);
                    string tStr = Marshal.PtrToStringUni(ptr, iOneStrMaxLen / 2);
                    int tNullIdx = tStr.IndexOf('\0');
                    oData[i] = tNullIdx >= 0 ? tStr.Substring(0, tNullIdx) : tStr;
                }

                Marshal.FreeHGlobal(ptr);
            }
            
            return RetVal;
        }

        /// <summary>
        /// Set data to NVRAM. NVRAM data must be the same as type given in iData.
        /// For interface are accessible all data, but their components NO ! (last testable are variables in PS1)
        /// There are not supported: Standby, CartStandby, Mag, CartMag, EncoderAx, EncoderSp, LubPos
        /// </summary>
        /// <typeparam name="T">Only structures STRUCT OR STRING. If you have STRING, then only one string can not be variable. If you have a few strings =>  STRTUCT!</typeparam>
        /// <param name="oReqID">[Out] Request ID used by GetState methode</param>
        /// <param name="iDataType">In Enums</param>
        /// <param name="iStartIndex">Start item index to writring</param>
        /// <param name="iArrayIndex">Start index for writring</param>
        /// <param name="iData">Used Primitive type (all types), Strutures (all primitive, no string) or string</param>
        /// <returns>Error</returns>
        public static int SetData<T>(ref int oReqID, eNVDataType iDataType, int iStartIndex, int iArrayIndex, T[] iData)
        {
            int RetVal = -1;

            try
            {
                bool IsString = false;
                
                Type tInfo = (Type)typeof(T);

                int SingleLen = 0; 
                int SingleLenNVRAM = 0;

                // A string has no fixed marshalled size, so the record length comes from the
                // runtime. If that lookup fails, the method returns -18.
                if (tInfo.FullName == "System.String")
                {
                    IsString = true;

                    NVRAM.sNVHMIDataType NVDataDetails = new NVRAM.sNVHMIDataType();

                    if (NVRAM.GetDataDetails(iDataType, ref NVDataDetails) == 0)
                        SingleLenNVRAM = NVDataDetails.OneDataLen;
                    else
                        return -18;
                }
                else if (!tInfo.IsPrimitive)
                {
                    // Struct lengths are computed as in GetData, so a write and a read of the same
                    // type use the same record size.
                    SingleLen = Marshal.SizeOf(tInfo);

                    FieldInfo[] tFieldArr = tInfo.GetFields();

                    if (tFieldArr != null)
                    {
                        foreach (var tfi in tFieldArr)
                            if (!tfi.IsLiteral)
                                SingleLenNVRAM += Convert.ToInt32(Marshal.SizeOf(tfi.FieldType));
                    }
                    else
                        SingleLenNVRAM = SingleLen;
                }
                else
                {
                    SingleLen = Marshal.SizeOf(tInfo);

                    SingleLenNVRAM = SingleLen;
                }

                // The data is flattened into one byte array with records back to back. Its length
                // is iData.Length times the record length.
                Byte[] iByteData = new Byte[iData.Length * SingleLenNVRAM];
                IntPtr ptr = Marshal.AllocHGlobal(SingleLen);

                for (int i = 0; i < iData.Length; i++)
                {
                    if (IsString)
                    {
                        // The BSTR is UTF-16. At most SingleLenNVRAM bytes are copied from the
                        // start of the text and freed right after.
                        String tText = (String)Convert.ChangeType(iData[i], typeof(string));
                        IntPtr tSt = Marshal.StringToBSTR(tText);
                        Marshal.Copy(tSt, iByteData, i * SingleLenNVRAM, System.Math.Min(SingleLenNVRAM, tText.Length * 2));
                        Marshal.FreeBSTR(tSt);
                    }
                    else
                    {
                        // fDeleteOld is false because the buffer holds plain data from the
                        // previous element and has no references to release.
                        Marshal.StructureToPtr(iData[i], ptr, false);
                        Marshal.Copy(ptr, iByteData, i * SingleLenNVRAM, SingleLenNVRAM);
                    }
                }

                Marshal.FreeHGlobal(ptr);

                // The number of records sent is the array length. The request ID comes back
                // through oReqID for polling with GetRequestState.
                return NVRAM.SetWriteRequest(ref oReqID, iDataType, iStartIndex, iArrayIndex, iData.Length, iByteData);
            }
            catch 
            {
            }

            // Reached only when an exception was swallowed, so any failure while marshalling
            // reports -1.
            return RetVal;
        }
    }

    class NVRAMDLL
    {
        [DllImport("NCTrtlib.dll", EntryPoint = "NVGetDataDetails_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetDataDetails(
            NVRAM.eNVDataType iDataType,
            ref NVRAM.sNVHMIDataType oDetails
            );

        [DllImport("NCTrtlib.dll", EntryPoint = "NVSetReadRequest_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetReadRequest(
                        ref Int32 oReqID,
            NVRAM.eNVDataType iDataType,
            Int32 iStartIndex,
            Int32 iArrayIndex,
            Int32 iNumbOfData
            );

        [DllImport("NCTrtlib.dll", EntryPoint = "NVSetWriteRequest_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 SetWriteRequest(
                        ref Int32 oReqID,
            NVRAM.eNVDataType iDataType,
            Int32 iStartIndex,
            Int32 iArrayIndex,
            Int32 iNumbOfData,
            [MarshalAs(UnmanagedType.LPArray)] Byte[] iData
            );

        [DllImport("NCTrtlib.dll", EntryPoint = "NVGetRequestState_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern NVRAM.eNVHMISt GetRequestState(
            Int32 iReqID,
            ref State.eResultVal oResult
            );
        
        /// <summary>
        /// Both arrays are filled in place by the native call, so the caller must allocate them at
        /// full size beforehand.
        /// </summary>
        [DllImport("NCTrtlib.dll", EntryPoint = "NVGetDataByte_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetData(
            Int32 iReqID,
            Int32 iStartIndex,
            Int32 iNumbOfData,
            Int32 iOneDataLen,
            [MarshalAs(UnmanagedType.LPArray)] byte[] oData,
            [MarshalAs(UnmanagedType.LPArray)] byte[] oCRCOK
            );
    }
}
