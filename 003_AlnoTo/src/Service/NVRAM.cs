/*
 * Moves NVRAM contents between the native NVRAM interface and the HMI, and between NVRAM and CSV
 * text files. ReadData and WriteData each issue one request, then poll its state every
 * WaitTimeForNVresponse milliseconds until it is no longer pending, keeping the last state in a
 * static field that GetRequestState and the next WriteData see. CSVExport writes one block of rows
 * per call, and ExportAllData chains it over the numbered data types and their array indices,
 * creating the file once and appending afterwards. ImportSelected finds a type's block with
 * FindBlockStart, then calls CSVImport once per array index, carrying a byte offset from call to
 * call, and writes the values back element by element.
 */
using Direct_NVRAM = AlnoTo.Direct.Service.NVRAM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using AlnoTo.Direct.Service;
using System.Reflection;
using System.Windows.Forms;

namespace AlnoTo.Service
{
    public class NVRAM
    {
        /// <summary>
        /// Set by AbortRequest and cleared at the start of ReadData and WriteData; their polling
        /// loops stop on it, leaving NVRAMState at whatever state the last poll returned.
        /// </summary>
        private static bool fCancelRequest = false;
        /// <summary>
        /// Last request state seen by ReadData or WriteData. WriteData tests this stored value, not
        /// a fresh query, before it issues a request, and proceeds only when it is NoReq or orders
        /// after Init in the enum.
        /// </summary>
        private static Direct_NVRAM.eNVHMISt NVRAMState = Direct_NVRAM.eNVHMISt.NoReq;
        /// <summary>
        /// Poll interval in milliseconds. The sleep comes before each query, so a request is never
        /// seen as finished sooner than this.
        /// </summary>
        private static int WaitTimeForNVresponse = 10;

        /// <summary>
        /// Get NVRAM request state.
        /// </summary>
        /// <returns>Enum NVRAM state</returns>
        public static Direct_NVRAM.eNVHMISt GetRequestState()
        {
            return NVRAMState;
        }

        /// <summary>
        /// Abort active NVRAM request.
        /// </summary>
        public static void AbortRequest()
        {
            // Only sets the flag; a poll loop on another thread sees it on its next pass, at most
            // one sleep interval later. The write wait in ImportSelected does not check it.
            fCancelRequest = true;
        }

        /// <summary>
        /// Read specified NVRAM datastructure
        /// </summary>
        /// <typeparam name="T">NVRAM datastructure type</typeparam>
        /// <param name="iDataType">NVRAM datastructure</param>
        /// <param name="iStartIndex">Start read index</param>
        /// <param name="iArrayIndex">NVRAM data array index</param>
        /// <param name="oData">Readed data</param>
        /// <returns>error: >0, data transfered from NVRAM: 0, other: <0</returns>
        public static int ReadData<T>(Direct_NVRAM.eNVDataType iDataType, int iStartIndex, int iArrayIndex, ref T[] oData, ref byte[] oCRCOK)
        {
            // Cleared first so that an abort requested before this call does not cut the new
            // request short.
            fCancelRequest = false;
            int
                iRet = -1;
            try
            {
                int i, l;
                Direct.Common.State.eResultVal result = Direct.Common.State.eResultVal.RES_InitVal;
                i = 0;
                // SetReadRequest fills i with the key used for polling and returns l. A negative l
                // is only checked after polling, and then makes the method return -1 without
                // copying any data.
                l = Direct_NVRAM.SetReadRequest(ref i, iDataType, iStartIndex, iArrayIndex, oData.Length);
                do
                {
                    // The wait continues while the state is ReadRequest, WriteRequest or Init and
                    // no abort is set; there is no timeout, so a request that stays pending keeps
                    // this thread here.
                    Thread.Sleep(WaitTimeForNVresponse);         //don't wait til interrupt :-(
                    NVRAMState = Direct_NVRAM.GetRequestState(i, ref result);
                }while (!fCancelRequest && (NVRAMState == Direct_NVRAM.eNVHMISt.ReadRequest || NVRAMState == Direct_NVRAM.eNVHMISt.WriteRequest || NVRAMState == Direct_NVRAM.eNVHMISt.Init));
                // Data is copied only when the final state is NoReq or orders after Init in the
                // enum; otherwise the method returns -1 and oData is left as it was.
                if (NVRAMState > Direct_NVRAM.eNVHMISt.Init || NVRAMState == Direct_NVRAM.eNVHMISt.NoReq)
                {
                    if (l < 0) return iRet;

                    // Strings need the per-item length OneDataLen from GetDataDetails, so they use
                    // a separate GetData overload; a failed details query is returned as its own
                    // nonzero code.
                    if (typeof(T).Name == "String")
                    {
                        Direct_NVRAM.sNVHMIDataType iNVDataType = new Direct_NVRAM.sNVHMIDataType();
                        int iRetGetDet;
                        iRetGetDet = Direct_NVRAM.GetDataDetails(iDataType, ref iNVDataType);
                        if (iRetGetDet == 0)
                        {
                            // T is string in this branch, so these two conversions only retype the
                            // array between T[] and string[] around the call, and the filled array
                            // replaces oData.
                            string[] tempDataArr = (string[])Convert.ChangeType(oData, typeof(string[]));
                            iRet = Direct_NVRAM.GetData(i, iStartIndex, oData.Length, iNVDataType.OneDataLen, ref tempDataArr, ref oCRCOK);
                            oData = (T[])Convert.ChangeType(tempDataArr, typeof(T[]));
                        }
                        else
                        {
                            iRet = iRetGetDet;
                        }
                    }
                    else
                    {
                        // Other types go through the generic GetData with iStartIndex and
                        // oData.Length; it fills oData and oCRCOK, and its return value becomes
                        // the method's result.
                        iRet = Direct_NVRAM.GetData(i, iStartIndex, oData.Length, ref oData, ref oCRCOK);
                    }                    
                }
            }
            catch
            {
            }
            // Any exception is swallowed and reported as -1, the same code as a failed or rejected
            // read.
            return iRet;
        }

        /// <summary>
        /// Write specified NVRAM datastructure
        /// </summary>
        /// <typeparam name="T">NVRAM datastructure type</typeparam>
        /// <param name="iDataType">NVRAM datastructure</param>
        /// <param name="iStartIndex">Start read index</param>
        /// <param name="iArrayIndex">NVRAM data array index</param>
        /// <param name="iData">Data to be written</param>
        /// <returns>error: >0, data transfered from NVRAM: 0, other: <0</returns>
        public static int WriteData<T>(Direct_NVRAM.eNVDataType iDataType, int iStartIndex, int iArrayIndex, T[] iData)
        {
            fCancelRequest = false;
            int
                iRet = -1;
            int iReqKey;
            Direct.Common.State.eResultVal result = Direct.Common.State.eResultVal.RES_InitVal;
            try
            {
                iReqKey = 0;

                // Gate on the state left by the previous request: a write is issued only when that
                // stored state is NoReq or orders after Init; otherwise nothing is sent and -1 is
                // returned.
                if (NVRAMState > Direct_NVRAM.eNVHMISt.Init || NVRAMState == Direct_NVRAM.eNVHMISt.NoReq)
                {
                    // For strings the GetDataDetails call only has to succeed; its details are not
                    // passed to SetData, and a nonzero result is returned as is.
                    if (typeof(T).Name == "String")
                    {
                        Direct_NVRAM.sNVHMIDataType iNVDataType = new Direct_NVRAM.sNVHMIDataType();
                        int iRetGetDet;
                        iRetGetDet = Direct_NVRAM.GetDataDetails(iDataType, ref iNVDataType);
                        if (iRetGetDet == 0)
                        {
                            string[] iTempDataArr = (string[])Convert.ChangeType(iData, typeof(string[]));

                            // SetData fills iReqKey with the key to poll; a nonzero return means
                            // the request was not accepted and is passed back without polling.
                            int iSetRet = Direct_NVRAM.SetData<string>(ref iReqKey, iDataType, iStartIndex, iArrayIndex, iTempDataArr);
                            if (iSetRet != 0)       //error durring request call
                            {                                
                                return iSetRet;
                            }
                            //wait for response from NVRAM
                            do
                            {
                                Thread.Sleep(WaitTimeForNVresponse);     //don't wait til interrupt :-(
                                NVRAMState = Direct_NVRAM.GetRequestState(iReqKey, ref result);
                            } while (!fCancelRequest && (NVRAMState == Direct_NVRAM.eNVHMISt.ReadRequest || NVRAMState == Direct_NVRAM.eNVHMISt.WriteRequest || NVRAMState == Direct_NVRAM.eNVHMISt.Init));
                            // The return value is the result code delivered with the final poll,
                            // not the state, so after an abort it is whatever result that last
                            // poll reported.
                            return (int)result;
                        }
                        else
                        {
                            return iRetGetDet;
                        }                        
                    }
                    else
                    {
                        // Non-string types take the same request, poll and return path without the
                        // details query.
                        int iSetRet = Direct_NVRAM.SetData<T>(ref iReqKey, iDataType, iStartIndex, iArrayIndex, iData);
                        if (iSetRet != 0)       //error durring request call
                        { return iSetRet; }        //wait for response from NVRAM
                        do
                        {
                            Thread.Sleep(WaitTimeForNVresponse);         //don't wait til interrupt :-(
                            NVRAMState = Direct_NVRAM.GetRequestState(iReqKey, ref result);
                        }
                        while (!fCancelRequest && (NVRAMState == Direct_NVRAM.eNVHMISt.ReadRequest || NVRAMState == Direct_NVRAM.eNVHMISt.WriteRequest || NVRAMState == Direct_NVRAM.eNVHMISt.Init));
                        return (int)result;
                    }
                }
            }
            catch { }
            // Reached only when the state gate fails or an exception was swallowed.
            return iRet;
        }

        /// <summary>
        /// Export NVRAM data to CSV file.
        /// </summary>
        /// <typeparam name="T">Data type, nvram structure data</typeparam>
        /// <param name="filename">Filename with absolute path</param>
        /// <param name="iFMode">File mode for opening file</param>
        /// <param name="UK_Type">True - comma, false - semicolon</param>
        /// <param name="iWriteDataTypeString">True - exported address item as nvram structure (eNVDataType), false - not</param>
        /// <param name="iWriteAsHex">True - encoded to hexadecimal string, false - not</param>
        /// <param name="iDataType">Internal nvram datastructure type (eNVDataType)</param>
        /// <param name="iStartIndex">Start index of nvram structure</param>
        /// <param name="iArrayIndex">Array of structure</param>
        /// <param name="iData">readed data to be exported</param>
        /// <returns>error: >0 : 0-success, 1-error, 2-partial data exported, other: <0 : -1 - error, -2 - internal error</returns>
        public static int CSVExport<T>(string filename, FileMode iFMode, bool UK_Type, bool iWriteDataTypeString, bool iWriteAsHex,
            Direct_NVRAM.eNVDataType iDataType, int iStartIndex, int iArrayIndex, T[] iData, byte[] iCRCOK)
        {
            try
            {
                FileInfo fi = new FileInfo(filename);
                bool
                    fileExist = fi.Exists;

                bool
                    isArray = false,                    //add column for array index declaration
                    isIndexed = false,                  //add column for internal address index declaration
                    needDissect = true,
                    IsString = false;                   //is nvram structure is string type

                int iNumOfAddItem = -1;                 //additional item index number
                List<string> iExpTitles = new List<string>();       //exported titles list

                Direct_NVRAM.sNVHMIDataType iNVDataType = new Direct_NVRAM.sNVHMIDataType();
                // Returns -2 before the file is touched when GetDataDetails does not know the
                // type.
                if (Direct_NVRAM.GetDataDetails(iDataType, ref iNVDataType) != 0)         //get details of the nvram variable
                { return -2; }

                // Index columns appear only where they can vary: ArrayIndex when the type has more
                // than one array, Index when an array holds more than one item. For MaxArrLen 3
                // and MaxLen 10 the titles begin ArrayIndex, Index.
                if (iNVDataType.MaxArrLen > 1)              //create column for array index declaration
                { iExpTitles.Add("ArrayIndex"); isArray = true; }
                if (iNVDataType.MaxLen > 1)                 //create column for internal address index declaration
                { iExpTitles.Add("Index"); isIndexed = true; }
                iNumOfAddItem = iExpTitles.Count;           //remember number of index

                //split T type - only one level used
                Type iType = typeof(T);
                // GetFields lists the public fields of T one level deep; a nested struct field is
                // written with its ToString. Constants (IsLiteral) are skipped both here and when
                // rows are written, and both loops use this same array, so titles and values line
                // up.
                FieldInfo[] iFieldInfo = iType.GetFields();
                // string is tested before IsPrimitive because string is not primitive and would
                // otherwise fall into the structure branch.
                if (iType.Name == "String")
                { IsString = true; needDissect = false;  iExpTitles.Add("Value");  }        //string
                else if (iType.IsPrimitive)      //value 
                { needDissect = false; iExpTitles.Add("Value"); }
                else                            //structure
                {
                    needDissect = true;
                    if (iFieldInfo != null)
                    { 
                        foreach(FieldInfo fi1 in iFieldInfo)
                        { 
                            if (!fi1.IsLiteral) //constant in datastructure
                                iExpTitles.Add(fi1.Name); 
                        } 
                    }
                }
                // CRCOK is the last title, matching the CRC byte that ends every row.
                iExpTitles.Add("CRCOK");                    //create CRCOK title at last position

                if (iFMode == FileMode.Create)
                {
                    // Create is replaced by Truncate when the file exists and CreateNew when it
                    // does not, so the result is an empty file either way; other modes, such as
                    // the Append that ExportAllData passes, are used unchanged.
                    if (File.Exists(filename)) iFMode = FileMode.Truncate; else iFMode = FileMode.CreateNew;    // correction file exists with Create mode
                }
                // FileShare.Read lets other readers open the file while it is being written.
                using (var fs = File.Open(filename, iFMode, FileAccess.Write, FileShare.Read))
                {
                    char iSeparator;
                    string sINTERSEPARATOR = "\r\n";
                    string iDataTypeInfo = "CSVtype:";         //type declaration

                    System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                    // UK_Type picks comma, otherwise semicolon; the chosen character follows every
                    // field, including the last title and each value before the CRC byte.
                    if (UK_Type)
                    {
                        iSeparator = ',';
                        numberFormat.NumberDecimalSeparator = ".";
                        iDataTypeInfo += "comma";
                    }
                    else
                    {
                        iSeparator = ';';
                        numberFormat.NumberDecimalSeparator = ",";
                        iDataTypeInfo += "semicolon";
                    }

                    int
                        iMaxStep = 0,   //max steps in progressbar
                        i1 = 0;         //actual steps

                    iMaxStep = iData.Length;
                    iMaxStep = iMaxStep / 98 + 1;            //size of step in progbar

                    // CSVImport and FindBlockStart read with the same Encoding.Default, so their
                    // byte counts line up with what is written here.
                    using (StreamWriter streamWriter = new StreamWriter(fs, System.Text.Encoding.Default))   // Encoding.Default
                    {
                        // The header is two lines: the type name followed by a separator, then the
                        // titles each followed by a separator. With semicolons and a primitive
                        // type that has both index columns this gives "TypeName;" and then
                        // "ArrayIndex;Index;Value;CRCOK;".
                        if (iWriteDataTypeString)
                        {
                            streamWriter.Write(iDataType.ToString() + iSeparator + sINTERSEPARATOR);              //save type declaration "TypeName"
                            foreach (string strT in iExpTitles)
                            { streamWriter.Write(strT + iSeparator); }
                            streamWriter.Write(sINTERSEPARATOR);
                        }

                        // One row per element. With semicolons, iArrayIndex 1, iStartIndex 0,
                        // element 5 holding 42 and CRC byte 1, the row is "1;5;42;1". iCRCOK needs
                        // at least iData.Length entries, otherwise the exception ends the export
                        // with -1 and the file keeps the rows written before it.
                        for (int i = 0; i < iData.Length; i++)
                        {
                            if (isArray)
                            { streamWriter.Write(iArrayIndex.ToString() + iSeparator); }
                            if (isIndexed)
                            { streamWriter.Write((i + iStartIndex).ToString() + iSeparator); }
                            if (IsString)
                            {
                                streamWriter.Write(iData[i].ToString() + iSeparator);
                            }
                            else if (needDissect == false)      //value
                            {
                                // Hex output is lowercase with no leading zeros and a 0x prefix,
                                // which CSVImport recognises on the way back.
                                if (iWriteAsHex)
                                { streamWriter.Write("0x" + ConvertToHexStr(iData[i]) + iSeparator); }
                                else
                                {
                                    // ToString uses the current culture, so a floating value's
                                    // decimal mark follows the machine settings, not UK_Type.
                                    streamWriter.Write(iData[i].ToString() + iSeparator);  
                                }
                            }
                            else    //structure
                            {
                                foreach (FieldInfo fi1 in iFieldInfo)
                                {
                                    if (!fi1.IsLiteral)  //constant in datastructure
                                        streamWriter.Write(fi1.GetValue(iData[i]).ToString() + iSeparator);
                                }
                            }
                            streamWriter.Write(iCRCOK[i].ToString());
                            streamWriter.Write(sINTERSEPARATOR);

                            if ((i % iMaxStep) == 0)
                            { i1++; }
                        }
                        streamWriter.Close();
                    }
                }
                // 0 means every row was written; any exception, including a short iCRCOK or a type
                // ConvertToHexStr rejects, yields -1.
                return 0;
            }
            catch { return -1; }
        }

        /// <summary>
        /// Import NVRAM data from CSV file.
        /// </summary>
        /// <typeparam name="T">Data type, nvram structure data</typeparam>
        /// <param name="filename">Filename with absolute path</param>
        /// <param name="ioStartByte">Postion to be start from file</param>
        /// <param name="UK_Type">>True - comma, false - semicolon</param>
        /// <param name="iReadDataTypeString">True - importing address with "eNVDataType" type string, false - not</param>
        /// <param name="iReadAsHex">True - imported hexa-decimal as string data, false - not</param>
        /// <param name="iDataType">Internal addres type (eNVDataType)</param>
        /// <param name="iStartIndex">Start of nvram datastructure index</param>
        /// <param name="iArrayIndex">Array of datastructure</param>
        /// <param name="oData">Converted data to be imported</param>
        /// <returns>error: >0, no error: 0, other: <0</returns>
        public static int CSVImport(string filename, ref int ioStartByte, bool UK_Type, bool iReadDataTypeString, bool iReadAsHex,
            Direct_NVRAM.eNVDataType iDataType, int iStartIndex, int iArrayIndex, ref uint[] oData, ref byte[] oCRCOK)
        {
            try
            {
                FileInfo fi = new FileInfo(filename);
                bool
                    fileExist = fi.Exists;

                bool
                    isArray = false,       //column array index declaration
                    isIndexed = false;     //columnt internal address index declaration
                List<string> iExpTitles = new List<string>();       //exported titles list

                //NVRAM structure addresses to be imported
                Direct_NVRAM.sNVHMIDataType iNVDataType = new Direct_NVRAM.sNVHMIDataType();
                // Returns -2 before the file is opened when GetDataDetails does not know the type.
                if (Direct_NVRAM.GetDataDetails(iDataType, ref iNVDataType) != 0)         //get details of the nvram variable
                { return -2; }
                // The expected titles match what CSVExport writes for a primitive or string value:
                // optional ArrayIndex and Index, then Value and CRCOK. A block exported from a
                // structure type has field titles instead and fails the title check.
                if (iNVDataType.MaxArrLen > 1)              //create column for array index declaration
                { iExpTitles.Add("ArrayIndex"); isArray = true; }
                if (iNVDataType.MaxLen > 1)                 //create column for internal address index declaration
                { iExpTitles.Add("Index"); isIndexed = true; }
                iExpTitles.Add("Value");
                iExpTitles.Add("CRCOK");

                // A missing file throws and is reported as -1.
                using (var fs = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    char iSeparator;
                    string testDataTypeInfo = "CSVtype:";         //type declaration

                    System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                    if (UK_Type)
                    {
                        iSeparator = ',';
                        numberFormat.NumberDecimalSeparator = ".";
                        testDataTypeInfo += "comma";
                    }
                    else
                    {
                        iSeparator = ';';
                        numberFormat.NumberDecimalSeparator = ",";
                        testDataTypeInfo += "semicolon";
                    }

                    // A negative ioStartByte reads from the start of the file. On success it is
                    // set to the position after the last line read.
                    int iPos = ioStartByte < 0 ? 0 : ioStartByte;
                    // A position past the end of the file passes this check; the first line read
                    // then returns null, which ends the import with -1.
                    if (ioStartByte >= 0)
                    { long i = fs.Seek(ioStartByte, SeekOrigin.Begin); if (i != ioStartByte) { return -1; } }

                    // The reader is created after seeking, so it decodes from ioStartByte; iPos
                    // grows by the byte length of each line ReadLineCounted returns, independent
                    // of how far the reader has buffered ahead.
                    using (StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.Default))         // Encoding.Default
                    {
                        // With the header check on, the first field of the first line must be the
                        // type name (-2 otherwise) and the next line must start with the expected
                        // titles in order (-3 otherwise). Extra trailing fields are ignored; a
                        // title line with fewer fields throws and gives -1.
                        if (iReadDataTypeString)        //check titles
                        {
                            string testData = ReadLineCounted(streamReader, ref iPos);
                            string[] testDataArr = testData.Split(new char[] { iSeparator });

                            if (testDataArr[0] != iDataType.ToString()) return -2;

                            testData = ReadLineCounted(streamReader, ref iPos);
                            testDataArr = testData.Split(new char[] { iSeparator });
                            for (int i = 0; i < iExpTitles.Count; i++)
                            {
                                if (iExpTitles[i] != testDataArr[i]) return -3;
                            }
                        }
                        //import nvram address
                        for (int i = 0; i < oData.Length; i++)
                        {
                            // Exactly oData.Length rows are read. If the file ends first, the null
                            // line throws, the method returns -1 and ioStartByte is not updated.
                            string testData = ReadLineCounted(streamReader, ref iPos);          //header
                            string[] testDataArr = testData.Split(new char[] { iSeparator });       //data struct
                            int iTmpArrInd = -1, 
                                iTmpIndInd = -1,
                                indx = -1;
                            bool iTmpArrValid = false,
                                 iTmpIndValid = false;
                            // firstItem is the column cursor, advanced past each index column
                            // present, so the value column is found at position 0, 1 or 2.
                            byte firstItem = 0;

                            //array index
                            if (isArray)
                            {
                                // The ArrayIndex column is parsed but only moves the cursor on;
                                // which array index a row belongs to is decided by where it sits
                                // in the file, not by this column.
                                if (testDataArr.Length > firstItem)
                                {
                                    try { iTmpArrInd = Convert.ToInt32(testDataArr[firstItem]); iTmpArrValid = true; } catch { }
                                    firstItem++;
                                }
                                else
                                {
                                    if (iTmpArrValid == false) continue;        //first not Read OK -> can't get index item
                                    oCRCOK[iTmpArrInd] = 0;
                                    continue;                                   //array is out of data range
                                }
                            }

                            //internal address index
                            if (isIndexed)             //isIndexed
                            {
                                // The Index column decides which element the row fills, so rows
                                // may come in any order; a row whose index does not parse sets
                                // nothing.
                                if (testDataArr.Length > firstItem)
                                {
                                    try { iTmpIndInd = Convert.ToInt32(testDataArr[firstItem]); iTmpIndValid = true; } catch { }
                                    firstItem++;
                                }
                                else
                                {
                                    if ( iTmpArrValid == false) continue;        //first not Read OK -> can't get index item
                                    oCRCOK[iTmpIndInd] = 0;
                                    continue;                                   //index is out of data range
                                }
                            }

                            // Without an Index column the row number is the element index.
                            if (!isIndexed)
                            { iTmpIndInd = i; iTmpIndValid = true; }

                            //address data (value)
                            if (testDataArr.Length > firstItem)
                            {
                                if (iTmpIndValid)
                                {                                    
                                    // A 0x value is parsed as hex and the loop moves on at once,
                                    // so that row's CRC column is not read and oCRCOK keeps its
                                    // previous entry. An index outside oData is swallowed by the
                                    // catch.
                                    if (testDataArr[firstItem].ToLower().StartsWith("0x"))
                                    {
                                        string testHexStr = testDataArr[firstItem].Remove(0, 2);    //cut prefix
                                        try { oData[iTmpIndInd] = uint.Parse(testHexStr, System.Globalization.NumberStyles.HexNumber); continue; }
                                        catch { continue; }
                                    }
                                    else
                                    {
                                        // SetData<uint> writes the four raw bytes, so a signed value is taken as its
                                        // two's complement and a Single as its bit pattern.
                                        try { oData[iTmpIndInd] = iNVDataType.DType == TypeCode.Single ? BitConverter.ToUInt32(BitConverter.GetBytes(Convert.ToSingle(testDataArr[firstItem])), 0) : unchecked((uint)Convert.ToInt64(testDataArr[firstItem])); } catch { }
                                    }
                                    // Examples: "-1" becomes 0xFFFFFFFF and, for a Single type,
                                    // "1.5" becomes 0x3FC00000. Convert parses with the current
                                    // culture. A value that fails to parse leaves the element
                                    // unchanged, yet the CRC column is still read.
                                    firstItem++;

                                    // A CRC field that does not parse, or an index outside oCRCOK,
                                    // leaves the array unchanged.
                                    try { oCRCOK[iTmpIndInd] = Convert.ToByte(testDataArr[firstItem]); } catch { }

                                }
                            }
                            else
                            {
                                // A row with no value column but a valid index marks that element
                                // with CRC 255.
                                if (iTmpIndValid)
                                { oCRCOK[iTmpIndInd] = byte.MaxValue; }
                            }
                        }
                        // ioStartByte now points just past the last row read, which in a file from
                        // ExportAllData is where the rows of the next array index begin.
                        ioStartByte = iPos;
                        streamReader.Close();
                    }
                }
                return 0;
            }
            catch (Exception )
            {
                return -1;
            }
        }

        /// <summary>
        /// Convert number data to string hexa-format. (ie. 10 -> "a")
        /// </summary>
        /// <typeparam name="T">Data type</typeparam>
        /// <param name="iValue">Data to be converted</param>
        /// <returns>Converted string data</returns>
        static string ConvertToHexStr<T>(T iValue)
        {
            // Uses the "x" format: lowercase hex with no prefix or leading zeros, so 10 gives "a"
            // and 4096 gives "1000". Type codes with no case here throw InvalidOperationException,
            // which CSVExport turns into -1.
            switch (Convert.GetTypeCode(iValue)) 
            {
                case TypeCode.SByte: 
                case TypeCode.Byte:
                    { byte i0 = (byte)Convert.ChangeType(iValue, TypeCode.Byte); return i0.ToString("x"); }
                case TypeCode.Int16:
                case TypeCode.UInt16:
                    { UInt16 i0 = (UInt16)Convert.ChangeType(iValue, TypeCode.UInt16); return i0.ToString("x"); }
                case TypeCode.Int32:
                case TypeCode.UInt32:
                    { UInt32 i0 = (UInt32)Convert.ChangeType(iValue, TypeCode.UInt32); return i0.ToString("x"); }
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    { UInt64 i0 = (UInt64)Convert.ChangeType(iValue, TypeCode.UInt64); return i0.ToString("x"); }
                case TypeCode.Single:
                    { Single i0 = (Single)Convert.ChangeType(iValue, TypeCode.Single); return i0.ToString("x"); }
                case TypeCode.Double:
                    { Double i0 = (Double)Convert.ChangeType(iValue, TypeCode.Double); return i0.ToString("x"); }
                default:
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Reads one line a character at a time so that the bytes consumed are known exactly;
        /// StreamReader reads ahead, so the stream position cannot serve as a line offset. The
        /// characters, CR and LF included, are encoded again to count them: "Value;12\r\n" adds 10
        /// in a single-byte encoding. Returns null only at end of file with nothing read; a last
        /// line without LF is still returned, and trailing CR and LF are removed.
        /// </summary>
        private static string ReadLineCounted(StreamReader iReader, ref int ioPos)
        {
            StringBuilder sb = new StringBuilder();
            int c;
            while ((c = iReader.Read()) >= 0)
            {
                sb.Append((char)c);
                if (c == '\n') break;
            }
            if (sb.Length == 0) return null;
            ioPos += iReader.CurrentEncoding.GetByteCount(sb.ToString());
            return sb.ToString().TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Returns the byte offset where the first line whose first semicolon-separated field
        /// equals iTypeName begins, which is the type-name header CSVExport writes, or -1 when no
        /// line matches or the file cannot be read. The offset is the running count before that
        /// line, so CSVImport can seek straight to it; splitting on ';' matches the semicolon files
        /// ExportAllData writes.
        /// </summary>
        private static int FindBlockStart(string iFileName, string iTypeName)
        {
            try
            {
                using (var fs = File.Open(iFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader streamReader = new StreamReader(fs, System.Text.Encoding.Default))
                {
                    int iPos = 0, iLineStart = 0;
                    string testData;
                    while ((testData = ReadLineCounted(streamReader, ref iPos)) != null)
                    {
                        if (testData.Split(';')[0] == iTypeName) return iLineStart;
                        iLineStart = iPos;
                    }
                }
            }
            catch { }
            return -1;
        }

        public static int ExportAllData(string iFileName)
        {
            try
            {
                Type test1 = typeof(Direct_NVRAM.eNVDataType);
                // GetFields on an enum also returns its value__ instance field, which is not
                // literal, so the count covers only the named constants.
                FieldInfo[] iFieldInfo = test1.GetFields();
                int iFieldInfoCount = 0;

                if (iFieldInfo != null)
                {
                    foreach (FieldInfo fi1 in iFieldInfo)
                    {
                        if (fi1.IsLiteral)   //constant in datastructure
                            iFieldInfoCount++;
                    }
                }

                FileMode iFMode;
                iFMode = FileMode.Create;
                // Types are taken by casting the numbers 1 to count-1 to the enum, so 0 is skipped
                // and every named type is visited only if the values are consecutive.
                for (int i0 = 1; i0 < iFieldInfoCount; i0++)
                {
                    // Only the very first block uses Create, which CSVExport turns into an empty
                    // file; every later block appends. If type 1 exports nothing, Create is never
                    // used and later blocks append to the file's existing content.
                    if (i0 > 1) iFMode = FileMode.Append;           //repair file exist while create mode
                    Direct_NVRAM.eNVDataType iType = (Direct_NVRAM.eNVDataType)i0;
                    Direct_NVRAM.sNVHMIDataType iNVDataType = new Direct_NVRAM.sNVHMIDataType();
                    if (Direct_NVRAM.GetDataDetails(iType, ref iNVDataType) == 0)
                    {
                        // Each array index is read in full, MaxLen items from index 0, and
                        // exported as one block, with the type name and title lines only before
                        // array index 0. For MaxArrLen 2 and MaxLen 3, a type whose reads all
                        // succeed takes two header lines followed by 6 rows.
                        for (int i1 = 0; i1 < iNVDataType.MaxArrLen; i1++)
                        {
                            if (i1 > 0) iFMode = FileMode.Append;           //repair file exist while create mode
                            byte[] iCRCOK = new byte[iNVDataType.MaxLen];
                            // The array type follows DType. Unsigned types are read into the
                            // signed array of the same size, so they are exported as signed
                            // values, and CSVImport's unchecked conversion turns them back into
                            // the same 32-bit pattern for 32-bit types.
                            switch (iNVDataType.DType)
                            {
                                // Of the Object types only Macro500 and ChActTurnCorr have a
                                // struct to read into; any other Object type is skipped.
                                case TypeCode.Object:
                                {
                                    switch ((Direct_NVRAM.eNVDataType)i0)
                                    {
                                        case Direct_NVRAM.eNVDataType.Macro500:
                                        {
                                            Direct_NVRAM.sMACROVAR[] iData = new Direct_NVRAM.sMACROVAR[iNVDataType.MaxLen];
                                            // A failed read skips only this array index, since
                                            // continue moves the enclosing loop on; a failed
                                            // export aborts everything with -2.
                                            if (ReadData<Direct_NVRAM.sMACROVAR>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0)
                                            { continue; }
                                            // Arguments: semicolon separators, header only for
                                            // array index 0, decimal values, start index 0.
                                            if (CSVExport<Direct_NVRAM.sMACROVAR>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                        }
                                        break;
                                        case Direct_NVRAM.eNVDataType.ChActTurnCorr:
                                        {
                                            Direct_NVRAM.sCorrTurn[] iData = new Direct_NVRAM.sCorrTurn[iNVDataType.MaxLen];
                                            if (ReadData<Direct_NVRAM.sCorrTurn>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0)
                                            { continue; }
                                            if (CSVExport<Direct_NVRAM.sCorrTurn>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                        }
                                        break;
                                    }
                                }
                                break;
                                case TypeCode.Byte:
                                case TypeCode.SByte:
                                {
                                    byte[] iData = new byte[iNVDataType.MaxLen];
                                    if (ReadData<byte>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0)                
                                    { continue; }
                                    if (CSVExport<byte>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                }
                                break;
                                case TypeCode.Int16:
                                case TypeCode.UInt16:
                                {
                                    Int16[] iData = new Int16[iNVDataType.MaxLen];
                                    if (ReadData<Int16>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0)          
                                    { continue; }
                                    if (CSVExport<Int16>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                }
                                break;
                                case TypeCode.Int32:
                                case TypeCode.UInt32:
                                {
                                    Int32[] iData = new Int32[iNVDataType.MaxLen];
                                    if (ReadData<Int32>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0)      
                                    { continue; }
                                    if (CSVExport<Int32>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                }
                                break;
                                case TypeCode.Int64:
                                case TypeCode.UInt64:
                                {
                                    Int64[] iData = new Int64[iNVDataType.MaxLen];
                                    if (ReadData<Int64>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0)    
                                    { continue; }

                                    if (CSVExport<Int64>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                }
                                break;
                                case TypeCode.Single:
                                {
                                    Single[] iData = new Single[iNVDataType.MaxLen];
                                    if (ReadData<Single>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0)      
                                    { continue; }
                                    if (CSVExport<Single>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                }
                                break;
                                case TypeCode.Double:
                                {
                                    Double[] iData = new Double[iNVDataType.MaxLen];
                                    if (ReadData<Double>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) != 0) 
                                    { continue; }
                                    if (CSVExport<Double>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2;
                                }
                                break;
                                case TypeCode.String: 
                                {
                                    string[] iData = new string[iNVDataType.MaxLen];
                                    if (ReadData<string>((Direct_NVRAM.eNVDataType)i0, 0, i1, ref iData, ref iCRCOK) == 0)           
                                    { if (CSVExport<string>(iFileName, iFMode, false, i1 == 0, false, (Direct_NVRAM.eNVDataType)i0, 0, i1, iData, iCRCOK) != 0) return -2; }
                                }
                                break;
                            }
                        }
                    }
                }

            }
            catch { return -2; }
            // 0 is returned even when some reads failed and their blocks were left out of the
            // file.
            return 0;
        }

        public static int ImportSelected(string iFileName, Direct_NVRAM.eNVDataType iType)
        {
            Direct_NVRAM.sNVHMIDataType iNVDataType = new Direct_NVRAM.sNVHMIDataType();
            int testret;
            testret = Direct_NVRAM.GetDataDetails(iType, ref iNVDataType);
            if (testret == 0)
            {
                // Read-only types are refused with -3 before the file is opened.
                if (iNVDataType.ReadOnly) return -3;
                // One buffer pair is reused for every array index, so an element that no row sets
                // keeps the value from the previous array index, or 0 for the first.
                uint[] iTestData = new uint[iNVDataType.MaxLen];
                byte[] iRetCRCOK = new byte[iNVDataType.MaxLen];
                int testLineCount = -1;
                // Offset of the type's header line. -1 makes CSVImport read from the start of the
                // file, where the header check must then match the first block.
                testLineCount = FindBlockStart(iFileName, iType.ToString());
                for (int i1 = 0; i1 < iNVDataType.MaxArrLen; i1++)
                {
                    // Only the first call checks the header. Each call reads MaxLen rows and moves
                    // testLineCount past them, so the blocks CSVExport wrote for array indices 0,
                    // 1, and so on are consumed in order. A failing call stops the loop, and array
                    // indices already written stay written.
                    testret = CSVImport(iFileName, ref testLineCount, false, i1 == 0, false, iType, 0, 0, ref iTestData, ref iRetCRCOK);
                    if (testret != 0) break;
                    int iCountSetErr = 0;
                    if (testret == 0)
                    {
                        for (int i0 = 0; i0 < iNVDataType.MaxLen; i0++)
                        {
                            int iReqKey = 0;

                            // Each element is sent as its own one-item SetData<uint> request for
                            // index i0 of array i1, carrying the raw 32-bit pattern CSVImport
                            // produced.
                            uint[] iData = new uint[] { iTestData[i0] };

                            // Each element is written on its own, then polled until the request
                            // is no longer pending.
                            if (Direct_NVRAM.SetData<uint>(ref iReqKey, iType, i0, i1, iData) == 0)      //write data to NVRAM without notification
                            {
                                Direct.Common.State.eResultVal result = Direct.Common.State.eResultVal.RES_InitVal;
                                Direct_NVRAM.eNVHMISt iWrState;
                                // Unlike ReadData and WriteData, this wait ignores AbortRequest,
                                // has no timeout and leaves NVRAMState as it was; it ends only
                                // when the state is no longer pending.
                                do
                                {
                                    Thread.Sleep(WaitTimeForNVresponse);
                                    iWrState = Direct_NVRAM.GetRequestState(iReqKey, ref result);
                                }
                                while (iWrState == Direct_NVRAM.eNVHMISt.ReadRequest || iWrState == Direct_NVRAM.eNVHMISt.WriteRequest || iWrState == Direct_NVRAM.eNVHMISt.Init);
                                // Any final state other than WriteFinish, like a rejected SetData,
                                // counts as one error.
                                if (iWrState != Direct_NVRAM.eNVHMISt.WriteFinish) iCountSetErr++;
                            }
                            else
                            {
                                iCountSetErr++;
                            }
                        }
                        if (iCountSetErr > 0)
                        {
                            // One message box for each array index that had errors; the loop then
                            // carries on with the next array index.
                            MessageBox.Show("NVRAM import error, count: " + iCountSetErr.ToString());
                        }
                    }
                }
            }
            // Apart from -3 for read-only types the result is always 0, also when GetDataDetails
            // or the import fails; failed writes are reported only by the message boxes.
            return 0;
        }
    }
}
