/*
 * Exchanges request/response messages with an INtime real-time process through two named mailboxes
 * and one mapped shared-memory buffer. Init looks up the HMI-to-Rt mailbox, the Rt-to-HMI mailbox,
 * the memory object and an optional semaphore, then maps the buffer; both TransferData overloads
 * refuse to run until that has succeeded. A transfer takes the semaphore when one exists, writes
 * an internal header, ID header and payload into the buffer, sends on one mailbox and receives the
 * reply into the same buffer from the other. It then checks the reply's length, error code and
 * echoed IDs. Connected reads the buffer's first word, and optional timing keeps min/max/average
 * durations.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo
{
    /// <summary>
    /// Dispose only calls Close, which unmaps the shared memory; the looked-up handles are left as
    /// they are.
    /// </summary>
    class TransferHandlerINtime : TransferHandlerBase, IDisposable
    {
        #region Members
        /// <summary>
        /// Incremented on every transfer and wraps from 65535 to 0; the reply must echo it back.
        /// </summary>
        private ushort RequestID;
        /// <summary>
        /// Written as HMISubID into each request and compared with the reply's HMISubID.
        /// </summary>
        private int MyProcessID;
        /// <summary>
        /// Used as the semaphore wait timeout, cast to ushort.
        /// </summary>
        private int MsgTimeout = 10000; // ms
        private string HMIRtMBoxName;
        private string RtHMIMBoxName;
        private string MessageQueName;
        /// <summary>
        /// A null semaphore name means transfers run without taking a semaphore.
        /// </summary>
        private string SemaphoreName;        

        /// <summary>
        /// Set only after every required handle is found and the memory is mapped; it gates both
        /// transfers and Close.
        /// </summary>
        private bool InitOK = false;

        /// <summary>
        /// Handles start as NTX_BAD_NTXHANDLE so Init can tell which lookup failed or was skipped.
        /// </summary>
        private IntPtr ntxQueryHMIRt = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        private IntPtr ntxQueryRtHMI = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        private IntPtr ntxQueryMem = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        private IntPtr ntxSemaphore = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        /// <summary>
        /// Holds both the outgoing request and the incoming reply; Zero while unmapped, which makes
        /// Connected return false.
        /// </summary>
        private IntPtr QueryBuffer = IntPtr.Zero;
        private IntPtr hRtProcess = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        #endregion

        private object Lockmem = new object();

        #region Performance
        private bool fMeasureEnabled;
        private bool QueryTimerNotSupport;
        private long startTime;
        private long stopTime;
        /// <summary>
        /// Performance counter ticks per second, filled once by the constructor.
        /// </summary>
        private long freq;
        private double min;
        private double max;
        private double avg;
        /// <summary>
        /// Number of measured transfers, used to weight the running average.
        /// </summary>
        private Int64 Numb;        
        #endregion

        #region Construction, Disposing
        public TransferHandlerINtime(int iProcessId, string iHMIRtMBoxName, string iRtHMIMBoxName, string iSemaphoreName, string iMessageQueName)
        {
            InitOK = false;
            // Sets the shared configuration flag as soon as a handler is constructed.
            Direct.Config.HMILocalMode = true;
            MyProcessID = iProcessId;
            HMIRtMBoxName = iHMIRtMBoxName;
            RtHMIMBoxName = iRtHMIMBoxName;
            MessageQueName = iMessageQueName;
            SemaphoreName = iSemaphoreName;
            MsgTimeout = 10000; //ms
            fMeasureEnabled = false;
            QueryTimerNotSupport = false;

            startTime = 0;
            stopTime = 0;
            freq = 0;
            min = 0.0;
            max = 0.0;
            avg = 0.0;
            Numb = 0;

            Win32API.QueryPerformanceFrequency(out freq);
        }

        public override void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Each lookup runs only if the one before it succeeded, the first waiting 5000 and the
        /// others 3000; on WinCE it returns false without touching any handle.
        /// </summary>
        public override bool Init(IntPtr iINtimeRtProcess)
        {
            if (InitOK)
            {
                // lass den ersten Init gewinnen...
                return true;
            }
            InitOK = false;
            MsgTimeout = 10000; // ms
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                // auf WinCE nicht verwendet...
                return false;
            }
            else
            {
                hRtProcess = iINtimeRtProcess;
                ntxQueryHMIRt = INtime.ntxAPI.LookupNtxhandle(hRtProcess, HMIRtMBoxName, 5000);
                if (ntxQueryHMIRt != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                    ntxQueryRtHMI = INtime.ntxAPI.LookupNtxhandle(hRtProcess, RtHMIMBoxName, 3000);
                if (ntxQueryRtHMI != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                    ntxQueryMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, MessageQueName, 3000);
                
                // The semaphore is looked up only when a name was given.
                if (ntxQueryMem != INtime.ntxAPI.NTX_BAD_NTXHANDLE &&
                    SemaphoreName != null)
                    ntxSemaphore = INtime.ntxAPI.LookupNtxhandle(hRtProcess, SemaphoreName, 3000);

                // A failed lookup leaves InitOK false, so a later Init call retries all lookups.
                if (ntxQueryHMIRt == INtime.ntxAPI.NTX_BAD_NTXHANDLE ||
                    ntxQueryRtHMI == INtime.ntxAPI.NTX_BAD_NTXHANDLE ||
                    ntxQueryMem == INtime.ntxAPI.NTX_BAD_NTXHANDLE ||
                    (ntxSemaphore == INtime.ntxAPI.NTX_BAD_NTXHANDLE && SemaphoreName != null))
                {                    
                    return false;
                }
                // 65540 bytes is also the upper bound TransferData checks a batch against.
                QueryBuffer = INtime.ntxAPI.MapRtSharedMemoryEx(ntxQueryMem, 65540);
                InitOK = true;
                return true;
            }
        }

        /// <summary>
        /// Only unmaps after a successful Init; clearing QueryBuffer makes Connected report false.
        /// </summary>
        public override void Close()
        {
            if (InitOK)
            {
                ushort ret = INtime.ntxAPI.UnmapRtSharedMemory(ntxQueryMem);
                QueryBuffer = IntPtr.Zero;
            }
            InitOK = false;
        }
        #endregion

        #region Class library functions
        /// <summary>
        /// Sends every element in one message, each preceded by a copy of the same ID header, and
        /// overwrites the array in place with the reply. Returns false when not initialized, when
        /// the array is empty or when not connected.
        /// </summary>
        public override bool TransferData<T>(ref T[] MultiData)
        {
            if (!InitOK)
            {
                return false;
            }
            if (MultiData.Length == 0)
            {
                return false;
            }
            if (!Connected) //DataBlock sync
            {                                
                return false;
            }
            StartMeasure();
            uint ret = 0;
            bool semaphoreTaken = false;
            try
            {
                //Setup
                if (!InitOK)
                {                    
                    StopMeasure();
                    return false;
                }
                if (ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    // Waits for one unit for up to MsgTimeout; any nonzero result aborts, and only
                    // 65535 makes it fetch the last error.
                    ret = INtime.ntxAPI.WaitForRtSemaphore(ntxSemaphore, 1, (ushort)MsgTimeout);
                    if (ret != 0)
                    {
                        INtime.ntxAPI.entxError ntxE = INtime.ntxAPI.entxError.E_OK;
                        if (ret == 65535)
                            ntxE = INtime.ntxAPI.GetLastRtError();
                        StopMeasure();                        
                        return false;
                    }
                }
                // Also set when no semaphore exists; the finally block checks the handle as well
                // before releasing.
                semaphoreTaken = true;
                int typesize = MultiData.Length;
                int size = Marshal.SizeOf(typeof(T));
                int totalSize = typesize * size;
                InterfaceConfig.sInternalHead stIH = new InterfaceConfig.sInternalHead();
                int SizeOfIH = Marshal.SizeOf(stIH);
                bool tmpConnected = Connected;
                if (tmpConnected)
                    stIH.Connected = 1;
                else
                    stIH.Connected = 0;
                InterfaceConfig.sIDHead stID = new InterfaceConfig.sIDHead();
                int SizeOfID = Marshal.SizeOf(stID);
                // Each length covers one ID header plus one record; input and output lengths match
                // because the reply returns the same record type.
                stID.MethodLen = (UInt16)(SizeOfID + size);
                stID.MethodOutLen = stID.MethodLen;
                stID.ReqID0 = RequestID++;
                stID.HMISubID = MyProcessID;
                // Batch requests always send -1 here, whereas the single-struct overload passes
                // the caller's timeout.
                stID.ResponseTimeout = -1;
                // Example: 3 records of 20 bytes with a 16-byte ID header gives 3*20 + 3*16 = 108.
                // Batches that do not fit the mapped buffer or the UInt16 length are refused.
                if (totalSize + typesize * SizeOfID > UInt16.MaxValue ||
                    SizeOfIH + totalSize + typesize * SizeOfID > 65540)
                {
                    StopMeasure();
                    return false;
                }
                // DataLen counts only ID headers and records, not the internal header; the check
                // above keeps this cast from truncating.
                stIH.DataLen = (UInt16)(totalSize + typesize * SizeOfID);

                //Fill the buffer
                Marshal.StructureToPtr(stIH, QueryBuffer, false);
                for (int i = 0; i < typesize; i++)
                {
                    // Record i starts at SizeOfIH + i*(SizeOfID+size); with a 16-byte ID and
                    // 20-byte record, record 2's ID header is at SizeOfIH+72 and its data at
                    // SizeOfIH+88.
                    Marshal.StructureToPtr(stID, new IntPtr(QueryBuffer.ToInt64() + SizeOfIH + i * (SizeOfID + size)), false);
                    Marshal.StructureToPtr(MultiData[i], new IntPtr(QueryBuffer.ToInt64() + SizeOfIH + i * (SizeOfID + size) + SizeOfID), false);
                }
                // A return of 0 is treated as a successful send.
                bool res = 0 == INtime.ntxAPI.SendRtData(ntxQueryHMIRt, QueryBuffer, 1);
                if (!res)
                {
                    INtime.ntxAPI.entxError err = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;
                }
                // The reply overwrites the request in the same buffer; casting to int makes counts
                // of 2^31 or more negative, so they fail.
                uint BytesRead = INtime.ntxAPI.ReceiveRtData(ntxQueryRtHMI, QueryBuffer, 10000);
                if ((int)BytesRead <= 0)
                {
                    INtime.ntxAPI.entxError err = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;
                }
                InterfaceConfig.sInternalHead stOH = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(QueryBuffer, typeof(InterfaceConfig.sInternalHead));
                // The reply must carry exactly as many record bytes as were sent.
                if (stOH.DataLen - typesize * SizeOfID != totalSize)
                {
                    StopMeasure();                    
                    return false;
                }
                if (stOH.ErrorCode != 0)
                {
                    StopMeasure();                    
                    return false;
                }
                for (int i = 0; i < typesize; i++)
                {
                    // Records are read back from the offsets they were written to.
                    MultiData[i] = (T)Marshal.PtrToStructure(new IntPtr(QueryBuffer.ToInt64() + SizeOfIH + i * (SizeOfID + size) + SizeOfID), typeof(T));
                }
                // Only the first ID header of the reply is compared with what was sent.
                InterfaceConfig.sIDHead stIDRec = (InterfaceConfig.sIDHead)Marshal.PtrToStructure(new IntPtr(QueryBuffer.ToInt64() + SizeOfIH), typeof(InterfaceConfig.sIDHead));
                if (stID.HMISubID != stIDRec.HMISubID ||
                    stID.ReqID0 != stIDRec.ReqID0)
                {               
                    StopMeasure();
                    return false;
                }                
                StopMeasure();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a marshalling failure, ends in false; the finally block
                // still runs.
                string error = ex.Message;
                return false;
            }
            finally
            {
                // Releases the semaphore on every exit path once it was taken.
                if (semaphoreTaken && ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    UInt16 ret2 = INtime.ntxAPI.ReleaseRtSemaphore(ntxSemaphore, 1);
                    if (ret2 != 0)
                    {
                        INtime.ntxAPI.entxError err = INtime.ntxAPI.GetLastRtError();
                    }
                }
            }
        }

        /// <summary>
        /// iCheckConnection lets the caller skip the Connected check; InitOK is still required.
        /// iResponseTimeout is passed to the Rt side in the ID header.
        /// </summary>
        public override bool TransferData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout)
        {
            if ((iCheckConnection && !Connected) || !InitOK)
            {
                return false;
            }           
            StartMeasure();
            uint ret = 0;
            bool semaphoreTaken = false;
            try
            {
                //Setup
                if (!InitOK)
                {                    
                    StopMeasure();
                    return false;
                }
                if (ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    ret = INtime.ntxAPI.WaitForRtSemaphore(ntxSemaphore, 1, (ushort)MsgTimeout);
                    if (ret != 0)
                    {
                        INtime.ntxAPI.entxError ntxE = INtime.ntxAPI.entxError.E_OK;
                        if (ret == 65535)
                            ntxE = INtime.ntxAPI.GetLastRtError();
                        StopMeasure();                        
                        return false;
                    }
                }
                semaphoreTaken = true;
                int sizeIn = Marshal.SizeOf(typeof(Ti));
                int sizeOut = Marshal.SizeOf(typeof(To));
                InterfaceConfig.sInternalHead stIH = new InterfaceConfig.sInternalHead();
                int SizeOfIH = Marshal.SizeOf(stIH);
                bool tmpConnected = Connected;
                if (tmpConnected)
                    stIH.Connected = 1;
                else
                    stIH.Connected = 0;
                InterfaceConfig.sIDHead stID = new InterfaceConfig.sIDHead();
                int SizeOfID = Marshal.SizeOf(stID);
                stID.MethodLen = (UInt16)(SizeOfID + sizeIn);
                // The two lengths give request and expected reply sizes, each including one ID
                // header.
                stID.MethodOutLen = (UInt16)(SizeOfID + sizeOut);
                stID.ReqID0 = RequestID++;
                stID.HMISubID = MyProcessID;
                stID.ResponseTimeout = iResponseTimeout;
                // DataLen counts the ID header plus the input struct, not the internal header.
                stIH.DataLen = (UInt16)(sizeIn + SizeOfID);

                //Fill the buffer
                Marshal.StructureToPtr(stIH, QueryBuffer, false);
                Marshal.StructureToPtr(stID, new IntPtr(QueryBuffer.ToInt64() + SizeOfIH), false);
                Marshal.StructureToPtr(iStructData, new IntPtr(QueryBuffer.ToInt64() + SizeOfIH + SizeOfID), false);
                
                bool res = 0 == INtime.ntxAPI.SendRtData(ntxQueryHMIRt, QueryBuffer, 1);
                if (!res)
                {
                    INtime.ntxAPI.entxError err = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;                    
                }
                uint BytesRead = INtime.ntxAPI.ReceiveRtData(ntxQueryRtHMI, QueryBuffer, 10000);
                // The count is cast to short, so 0 and any value whose low 16 bits have the top
                // bit set count as failure.
                if ((short)BytesRead <= 0)
                {
                    INtime.ntxAPI.entxError err = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;
                }
                InterfaceConfig.sInternalHead stOH = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(QueryBuffer, typeof(InterfaceConfig.sInternalHead));
                // The reply must hold exactly one ID header plus an output struct.
                if (stOH.DataLen - SizeOfID != sizeOut)
                {
                    StopMeasure();                    
                    return false;
                }
                if (stOH.ErrorCode != 0)
                {
                    StopMeasure();                    
                    return false;
                }
                // oStructData is assigned before the ID check, so a mismatched reply still
                // overwrites it while returning false.
                oStructData = (To)Marshal.PtrToStructure(new IntPtr(QueryBuffer.ToInt64() + SizeOfIH + SizeOfID), typeof(To));
                InterfaceConfig.sIDHead stIDRec = (InterfaceConfig.sIDHead)Marshal.PtrToStructure(new IntPtr(QueryBuffer.ToInt64() + SizeOfIH), typeof(InterfaceConfig.sIDHead));
                if (stID.HMISubID != stIDRec.HMISubID ||
                    stID.ReqID0 != stIDRec.ReqID0)
                {                    
                    StopMeasure();
                    return false;
                }
                StopMeasure();
                return true;
            }
            catch (Exception ex)
            {
                string error = ex.Message;
                return false;
            }
            finally
            {
                if (semaphoreTaken && ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    UInt16 ret2 = INtime.ntxAPI.ReleaseRtSemaphore(ntxSemaphore, 1);
                    if (ret2 != 0)
                    {
                        INtime.ntxAPI.entxError err = INtime.ntxAPI.GetLastRtError();
                    }
                }
            }
        }

        #endregion

        #region Measurement
        /// <summary>
        /// When QueryTimerNotSupport is set, DateTime ticks replace the performance counter value.
        /// </summary>
        private void StartMeasure()
        {
            if (fMeasureEnabled)
                Win32API.QueryPerformanceCounter(out startTime);
            if (QueryTimerNotSupport)
                startTime = DateTime.Now.Ticks;
        }
        /// <summary>
        /// min of 0.0 counts as unset, so the first sample sets it; the average is updated
        /// incrementally, e.g. avg 10 over 2 samples plus 40 gives (20+40)/3 = 20.
        /// </summary>
        private void StopMeasure()
        {
            if (fMeasureEnabled)
            {
                Win32API.QueryPerformanceCounter(out stopTime);
                double tmp = getDuration();
                if (tmp < min || min == 0.0)
                    min = tmp;
                if (max < tmp)
                    max = tmp;
                avg = (avg * Numb + tmp) / (++Numb);
            }
        }
        private double getDuration()
        {
            // Converts ticks to microseconds by dividing by ticks per microsecond: with freq
            // 10,000,000 the divisor is 10, so 250 ticks give 25 µs.
            return (double)(stopTime - startTime) / (double)(freq / 1000000);
        }
        /// <summary>
        /// Setting TimMin to 0 lets the next sample set it afresh; the setters do not reset Numb,
        /// so later averages keep the old sample count.
        /// </summary>
        public override double TimMin
        {
            get
            {
                return min;
            }
            set
            {
                min = value;
            }
        }
        public override double TimMax
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
            }
        }
        public override double TimAvg
        {
            get
            {
                return avg;
            }
            set
            {
                avg = value;
            }
        }
        /// <summary>
        /// Toggling this does not reset the collected statistics.
        /// </summary>
        public override bool MeasureEnabled
        {
            get
            {
                return fMeasureEnabled;
            }
            set
            {
                fMeasureEnabled = value;
            }
        }
        #endregion

        /// <summary>
        /// True when the first 32-bit word of the mapped buffer is nonzero; the internal header is
        /// written at that same offset, so the value reflects whatever last wrote there.
        /// </summary>
        public override bool Connected
        {
            get
            {
                if (QueryBuffer != IntPtr.Zero)
                {
                    int num = Marshal.ReadInt32(QueryBuffer);
                    if (num != 0)
                        return true;
                    else
                        return false;
                }
                return false;
            }            
        }
    }
}
