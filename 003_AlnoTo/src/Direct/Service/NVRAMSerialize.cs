using static AlnoTo.Direct.Common.State;
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    //
    // S-D: LocalVariablesNamingConvention - local variables shall be name i[A-Z].*
    //                                       (e.g. iMyLocalVariable)
    //

    // SerO: NONAMESPACE: We need many abbreviations for readability. eg. NVRAM, DLL, HMI...
    // SerO: ASTYLE: braces default (enum definition was removed from a region)

    internal class NVRAMSerialize
    {
        //call HMI methods by description
        const UInt32 M_NVGetDataDetails = 90701;
        /// <summary>
        /// Method IDs 90701 to 90705 identify the NVRAM calls on the service side. They must match
        /// the IDs the service expects, or the request goes to a different handler.
        /// </summary>
        const UInt32 M_NVSetReadRequest = 90702;
        const UInt32 M_NVSetWriteRequest = 90703;
        const UInt32 M_NVGetRequestState = 90704;
        const UInt32 M_NVGetDataByte = 90705;

        #region GetDataDetails

        /// <summary>
        /// Sequential layout keeps the fields in declaration order. Each parameter goes out as a
        /// header (sParData) followed by its value, so reordering fields changes the wire format.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct s_90701
        {
            /// <summary>
            /// The call header always comes first and carries the method ID and the parameter
            /// count.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData DataType_Head;      //!< Which data type
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData Details_Head;
            /// <summary>
            /// Details_Head.Length is set to 17 in Init. That is the number of bytes expected for
            /// this struct on the service side, independent of its managed size.
            /// </summary>
            public NVRAM.sNVHMIDataType Details;
            public InterfaceConfig.sParData Return_Head;        //!< int
            public int Return_Data;

            /// <summary>
            /// This sets only headers and the default return value, and leaves DataType alone. It
            /// can be called before or after the payload fields are filled.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_NVGetDataDetails;
                MethodID.NumOfParams = 3;
                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = sizeof(int);
                Details_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // A fixed byte count for the details block. Any change to sNVHMIDataType must keep
                // this in step.
                Details_Head.Length = 17;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                // Return_Data starts at -1, so a reply that never fills it still reads as an
                // error.
                Return_Data = -1;
            }
        }

        /*!
        * \fn GetDataDetails()
        * \brief Gets details about data stored in NVRAM
        * \param iDataType Which data type should be read
        * \param oDetails Here is returned wanted information
        * \return See NVRAM::eNVReturn enumeration
        */
        public static int GetDataDetails(NVRAM.eNVDataType iDataType, ref NVRAM.sNVHMIDataType oDetails)
        {
            // Each call builds a fresh struct, so no state carries over between requests.
            s_90701 sStruct = new s_90701();        //transmission struct
            sStruct.Init();
            sStruct.DataType = iDataType;

            // On a transfer failure the method returns -1 and leaves oDetails untouched.
            if (!VELRETORInternal.Interface.TransferServiceData(ref sStruct))
                return -1;

            // oDetails is assigned only after a successful transfer.
            oDetails = sStruct.Details;
            return sStruct.Return_Data;
        }

        #endregion

        #region SetRequestRead

        /// <summary>
        /// The field order here is the wire order of the six parameters plus the return value. Keep
        /// it in sync with Init and with the service.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct s_90702
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData RequestID_Head;     //!< ID should be this data stored to
            public int RequestID;
            public InterfaceConfig.sParData DataType_Head;      //!< Which data type will be written
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData StartIndex_Head;    //!< Which data wll be written
            public int StartIndex;
            public InterfaceConfig.sParData ArrayIndex_Head;    //!< For data types in form of array (table)
            /// <summary>
            /// As the field comment says, use 0 for the array index when the data type is a plain
            /// table.
            /// </summary>
            public int ArrayIndex;                              //   in tab use 0
            public InterfaceConfig.sParData NumbOfData_Head;    //!< How many data items will be written
            public int NumbOfData;
            public InterfaceConfig.sParData Return_Head;        //!< int
            public int Return_Data;

            /// <summary>
            /// This fills headers only. SetReadRequest assigns DataType, StartIndex, ArrayIndex and
            /// NumbOfData after calling it.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_NVSetReadRequest;
                // The six parameters are RequestID, DataType, StartIndex, ArrayIndex, NumbOfData
                // and the return value.
                MethodID.NumOfParams = 6;
                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = sizeof(int);
                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = sizeof(int);
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = sizeof(int);  // NOTE: read from service side
                ArrayIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArrayIndex_Head.Length = sizeof(int);
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = sizeof(int);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                Return_Data = -1;
            }
        }

        /*!
        * \fn SetReadRequest()
        * \brief Called before starting download time-critical NVRAM data.
        * \param oReqID (out) Here is ID of request
        * \param iDataType Which data type should be read
        * \param iStartIndex Which block of data should begin to read
        * \param iArrayIndex In what array
        * \param iNumbOfData How many next blocks of data should be read
        * \return See NVRAM::eNVReturn enumeration
        */
        public static int SetReadRequest(ref int oReqID, NVRAM.eNVDataType iDataType, int iStartIndex, int iArrayIndex, int iNumbOfData)
        {
            // Init runs first, and the payload is assigned afterwards, so nothing resets the
            // caller's values.
            s_90702 sStruct = new s_90702();        //transmission struct
            sStruct.Init();
            sStruct.DataType = iDataType;
            sStruct.StartIndex = iStartIndex;
            sStruct.ArrayIndex = iArrayIndex;
            sStruct.NumbOfData = iNumbOfData;

            // On failure the method returns -1 without touching oReqID.
            if (!VELRETORInternal.Interface.TransferServiceData(ref sStruct))
                return -1;

            // The request ID handed back here is what GetRequestState and GetData later take as
            // iReqID.
            oReqID = sStruct.RequestID;
            return sStruct.Return_Data;
        }

        #endregion

        #region SetRequestWrite
        /// <summary>
        /// Two structs are used because the outgoing layout carries a 5120-byte array that the
        /// reply layout does not.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]   //The size of table is limited by eNVRAMpacket::s_nvramRequestData.htsData. Currently is max Cell3D(or Cell1D) sized.
        struct s_90703in                          //We need two struct, because MarshalAs must be set and we cannot MarshalAs integers
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData RequestID_Head;     //!< ID should be this data stored to
            public int RequestID;
            public InterfaceConfig.sParData DataType_Head;      //!< Which data type will be written
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData StartIndex_Head;    //!< Which data will be written
            public int StartIndex;
            public InterfaceConfig.sParData ArrayIndex_Head;    //!< For data types in form of array (table)
            public int ArrayIndex;                              //   in tab use 0
            public InterfaceConfig.sParData NumbOfData_Head;    //!< How many data will be written
            public int NumbOfData;
            public InterfaceConfig.sParData Return_Head;        //!< int
            public int Return_Data;
            public InterfaceConfig.sParData Data_head;          //!< Buffer of data to write
            /// <summary>
            /// ByValArray with SizeConst 5120 marshals the array inline at a fixed 5120 bytes. The
            /// array assigned to WriteData must have at least that many elements.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5120)]
            public byte[] WriteData;            //!< Values to write

            /// <summary>
            /// Init does not touch WriteData or the payload fields. SetWriteRequest can therefore
            /// call it after the object initializer has filled them.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_NVSetWriteRequest;
                MethodID.NumOfParams = 6;
                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = sizeof(int);
                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = sizeof(int);
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = sizeof(int);  // NOTE: read from service side
                ArrayIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArrayIndex_Head.Length = sizeof(int);
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = sizeof(int);
                Data_head.Dir = InterfaceConfig.eDataDir.d_in;
                // The declared data length matches SizeConst. The full 5120-byte buffer is always
                // sent, however many bytes the caller supplied.
                Data_head.Length = 5120;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                Return_Data = -1;
            }
        }
        /// <summary>
        /// This is the reply layout: the same parameters as s_90703in, minus the data buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct s_90703out
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData RequestID_Head;     //!< ID should be this data stored to
            public int RequestID;
            public InterfaceConfig.sParData DataType_Head;      //!< Which data type will be written
            public NVRAM.eNVDataType DataType;
            public InterfaceConfig.sParData StartIndex_Head;    //!< Which data will be written
            public int StartIndex;
            public InterfaceConfig.sParData ArrayIndex_Head;    //!< For data types in form of array (table)
            public int ArrayIndex;                              //   in tab use 0
            public InterfaceConfig.sParData NumbOfData_Head;    //!< How many data will be written
            public int NumbOfData;
            public InterfaceConfig.sParData Return_Head;        //!< int
            public int Return_Data;

            /// <summary>
            /// The headers mirror s_90703in except for Data_head, which is absent from this layout.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_NVSetWriteRequest;
                MethodID.NumOfParams = 6;
                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = sizeof(int);
                DataType_Head.Dir = InterfaceConfig.eDataDir.d_in;
                DataType_Head.Length = sizeof(int);
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = sizeof(int);  // NOTE: read from service side
                ArrayIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ArrayIndex_Head.Length = sizeof(int);
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = sizeof(int);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                Return_Data = -1;
            }
        }

        /*!
        * \fn SetWriteRequest()
        * \brief Called before starting upload time-critical NVRAM data.
        * \param oReqID (out) Here is ID of request
        * \param iDataType Which data type should be stored
        * \param iStartIndex Which data should be stored
        * \param iArrayIndex In what array
        * \param iNumbOfData How many next data should be stored
        * \param iData Values of data to be stored
        * \return See NVRAM::eNVReturn enumeration
        */
        public static int SetWriteRequest(ref int oReqID, NVRAM.eNVDataType iDataType, int iStartIndex, int iArrayIndex, int iNumbOfData, byte[] iData)
        {
            // Inputs longer than the 5120-byte buffer are rejected with -16 before anything is
            // sent. A null iData throws here.
            if (iData.Length > 5120)
                return -16;

            // SerO: Only allocated elements of array are copied.
            s_90703in sStructIn = new s_90703in()
            {
                DataType = iDataType,
                StartIndex = iStartIndex,
                ArrayIndex = iArrayIndex,
                NumbOfData = iNumbOfData,
                WriteData = new byte[5120],
            };
            // Only iData.Length bytes are copied. The rest of the 5120-byte buffer stays zero, so
            // with 100 input bytes, bytes 100 to 5119 go out as 0.
            Array.Copy(iData, sStructIn.WriteData, iData.Length);
            // Calling Init after the initializer is safe because Init writes only headers and
            // Return_Data.
            sStructIn.Init();

            s_90703out sStructOut = new s_90703out();
            sStructOut.Init();

            // The input layout is sent and the reply is read into the separate output struct.
            if (!VELRETORInternal.Interface.TransferServiceData(sStructIn, ref sStructOut))
                return -1;

            // oReqID is set only when the transfer succeeds. On failure it keeps the caller's
            // value.
            oReqID = sStructOut.RequestID;
            return sStructOut.Return_Data;
        }

        #endregion

        #region NVGetRequestState
        /// <summary>
        /// This is the state query for a request ID previously returned by SetReadRequest or
        /// SetWriteRequest.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct s_90704
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData RequestID_Head;
            public int RequestID;
            public InterfaceConfig.sParData Result_Head;
            /// <summary>
            /// Result is declared with a 4-byte header length. The size of eResultVal must
            /// therefore stay at 4 bytes.
            /// </summary>
            public eResultVal Result;
            public InterfaceConfig.sParData Return_Head;
            public NVRAM.eNVHMISt Return;

            public void Init()
            {
                MethodID.MethodID = M_NVGetRequestState;
                MethodID.NumOfParams = 3;
                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = sizeof(int);
                Result_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Result_Head.Length = sizeof(int);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                // It defaults to InvalidReqID, so an unfilled reply reads as an invalid request
                // rather than a valid state.
                Return = NVRAM.eNVHMISt.InvalidReqID;
            }
        }

        /*!
        * \fn GetRequestState()
        * \brief Returns current state of request.
        * \param iReqID ID of request, which state should be read
        * \param oResult Is returned here
        * \return See NVRAM::eNVHMISt enumeration
        */
        public static NVRAM.eNVHMISt GetRequestState(int iReqID, ref eResultVal oResult)
        {
            s_90704 sStruct = new s_90704();
            sStruct.Init();
            sStruct.RequestID = iReqID;

            // A transport failure maps to CommError, which keeps it distinct from states reported
            // by the service.
            if (!VELRETORInternal.Interface.TransferServiceData(ref sStruct))
                return NVRAM.eNVHMISt.CommError;

            // oResult is written only on a successful transfer.
            oResult = sStruct.Result;
            return sStruct.Return;
        }

        #endregion

        #region NVGetDataByte

        /// <summary>
        /// This is the request half of the byte read. It carries no data buffer, so it stays small
        /// on the way out.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct s_90705in
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData RequestID_Head;     //!< Read this data
            public int RequestID;
            public InterfaceConfig.sParData StartIndex_Head;    //!< From index
            public int StartIndex;
            public InterfaceConfig.sParData NumbOfData_Head;    //!< Number of indexes
            public int NumbOfData;
            public InterfaceConfig.sParData OneDataLen_Head;    //!< Length of 1 data
            public int OneDataLen;
            public InterfaceConfig.sParData Return_Head;        //!< int
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_NVGetDataByte;
                // Five parameters: RequestID, StartIndex, NumbOfData, OneDataLen and the return
                // value.
                MethodID.NumOfParams = 5;
                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = sizeof(int);
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = sizeof(int);  // NOTE: read from service side
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = sizeof(int);
                OneDataLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
                OneDataLen_Head.Length = sizeof(int);
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                Return_Data = -1;
            }
        }
        /// <summary>
        /// This reply layout carries two fixed inline arrays: 5120 bytes of data and 1536 CRC
        /// flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]   //The size of table is limited by eNVRAMpacket::s_nvramRequestData.htsData. Currently is max Cell3D(or Cell1D) sized.
        struct s_90705out      //We need two struct, because MarshalAs() must be set and we cannot MarshalAs integers
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData RequestID_Head;     //!< Read this data
            public int RequestID;
            public InterfaceConfig.sParData StartIndex_Head;    //!< From index
            public int StartIndex;
            public InterfaceConfig.sParData NumbOfData_Head;    //!< Number of indexes
            public int NumbOfData;
            public InterfaceConfig.sParData OneDataLen_Head;    //!< Length of 1 data
            public int OneDataLen;
            public InterfaceConfig.sParData Return_Head;        //!< int
            public int Return_Data;
            public InterfaceConfig.sParData Data_Head;          //!< Buffer of data read from NVRAM
            /// <summary>
            /// The array assigned to Data must hold at least 5120 elements for the fixed-size
            /// marshaling to succeed.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5120)]
            public byte[] Data;                 //!< Read data 
            public InterfaceConfig.sParData CRCOK_Head;         //!< Buffer of CRCOK read from NVRAM
            /// <summary>
            /// CRCOK holds one byte per data packet read, 1536 in total. The field comment says a
            /// packet's flag is true when its CRC was correct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1536)]
            public byte[] CRCOK;                //!< Read crcok, true if data packet contains correct CRC

            /// <summary>
            /// Init does not allocate Data or CRCOK. GetData allocates both after calling it.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_NVGetDataByte;
                MethodID.NumOfParams = 5;
                RequestID_Head.Dir = InterfaceConfig.eDataDir.d_out;
                RequestID_Head.Length = sizeof(int);
                StartIndex_Head.Dir = InterfaceConfig.eDataDir.d_in;
                StartIndex_Head.Length = sizeof(int);  // NOTE: read from service side
                NumbOfData_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfData_Head.Length = sizeof(int);
                OneDataLen_Head.Dir = InterfaceConfig.eDataDir.d_in;
                OneDataLen_Head.Length = sizeof(int);
                Data_Head.Dir = InterfaceConfig.eDataDir.d_out;
                // These lengths must equal the SizeConst values above: 5120 and 1536.
                Data_Head.Length = 5120;
                CRCOK_Head.Dir = InterfaceConfig.eDataDir.d_out;
                CRCOK_Head.Length = 1536;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(int);
                Return_Data = -1;
            }
        }

        /*!
        * \fn NVGetDataByte()
        * \brief Reads data in form of bytes from NVRAM.
        * The data destination must be processed according to data type structure straightforward !
        * \param iReqID ID of request
        * \param iStartIndex Read from index
        * \param iNumbOfData How many indexes
        * \param iOneDataLen Length of one data
        * \param oData Read data
        * \param oCRCOK Returns for each data packet read - Was CRC correct?
        * \return See NVRAM::eNVReturn enumeration
        */
        public static int GetData(int iReqID, int iStartIndex, int iNumbOfData, int iOneDataLen, ref byte[] oData, ref byte[] oCRCOK)
        {
            // The payload is set in the initializer, and Init then adds the headers.
            s_90705in sStructIn = new s_90705in()
            {
                RequestID = iReqID,
                StartIndex = iStartIndex,
                NumbOfData = iNumbOfData,
                OneDataLen = iOneDataLen,
            };
            sStructIn.Init();

            s_90705out sStructOut = new s_90705out();
            sStructOut.Init();
            // The arrays are allocated after Init and before the transfer, so marshaling has
            // buffers of the declared sizes.
            sStructOut.CRCOK = new byte[1536];
            sStructOut.Data = new byte[5120];

            // On failure the method returns -1 and leaves oData and oCRCOK as they were.
            if (!VELRETORInternal.Interface.TransferServiceData(sStructIn, ref sStructOut))
                return -1;

            // The caller receives the full 5120-byte buffer, not just iNumbOfData times
            // iOneDataLen bytes. Only that leading part is filled by the request.
            oData = sStructOut.Data;
            oCRCOK = sStructOut.CRCOK;
            return sStructOut.Return_Data;
        }

        #endregion
    }
}
