/*
 * Queues mailbox requests to EtherCAT slaves and runs them one at a time on a single background
 * thread that Init starts and Close stops. AskReq appends each request to a locked list and wakes
 * the worker. The worker keeps the request at the head of the list while it starts it, writes its
 * payload in chunks, polls the slave mailbox state and reads the answer back, and removes it only
 * once the request ends. Results go to the caller's callback; for callers that pass no callback,
 * HoldEvent releases the blocked AskReq instead. Init must run before AskReq, because the list and
 * its lock are created there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.MailBox;

namespace AlnoTo.EtherCAT
{
    /// <summary>
    /// Statische Klasse die dazu dient Anfragen für SDOs an EtherCAT Slaves zu stellen.
    /// </summary>
    public static class MailBox
    {
        /// <summary>
        /// The worker thread invokes this callback with the header, the received bytes and their
        /// count, an error code, the resulting mailbox state, the request type and the slave index.
        /// It therefore runs on the worker thread, never on the caller's, and the queue lock is not
        /// held while it runs.
        /// </summary>
        public delegate void MBCallBack(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex);
        /// <summary>
        /// Upper bound in bytes for one chunk written or read in a single pass; both the first
        /// write and every read buffer use it.
        /// </summary>
        public static ushort MaxMBSize = 5120;
        /// <summary>
        /// Pending requests in arrival order; entry 0 is the one in progress and stays in the list
        /// until it finishes or is dropped.
        /// </summary>
        private static List<tMBQue> MBReqList;
        private static object MBReqListLock;
        private static Thread threadToDo;
        private static bool threadRun;
        /// <summary>
        /// Position of the worker's state machine; after Init only the worker thread changes it.
        /// </summary>
        private static MBReqState state;
        /// <summary>
        /// MailBoxEnableEvent wakes an idle worker, and HoldEvent releases a synchronous caller.
        /// Both are auto-reset, so each Set releases one waiter or stays signalled until the next
        /// wait.
        /// </summary>
        private static AutoResetEvent MailBoxEnableEvent = new AutoResetEvent(false), HoldEvent = new AutoResetEvent(false);
        /// <summary>
        /// True only while a synchronous AskReq is waiting. The worker sets HoldEvent only then, so
        /// a request without a callback cannot leave a stale signal that would release a later
        /// caller early.
        /// </summary>
        private static bool holdActive = false;
        private static readonly object holdLock = new object();

        /// <summary>
        /// Creates the queue with an initial capacity of 20 and its lock, then starts the worker in
        /// the Ready state; GetReqCounter also locks on the object made here.
        /// </summary>
        public static void Init()
        {
            MBReqListLock = new object();
            MBReqList = new List<tMBQue>(20);
            threadRun = true;
            state = MBReqState.Ready;
            threadToDo = new Thread(new ThreadStart(ToDo));
            threadToDo.Priority = ThreadPriority.Normal;
            threadToDo.Name = "MB_Communication_Thread";
            threadToDo.Start();
        }

        /// <summary>
        /// Clears the run flag and wakes the worker in case it is waiting on an empty queue; a
        /// worker in Write or Read sees the flag on its next pass. Requests still queued are left
        /// unprocessed and get no callback.
        /// </summary>
        public static void Close()
        {
            threadRun = false;
            MailBoxEnableEvent.Set();
        }

        /// <summary>
        /// Nimmt eine neue Anfrage an.
        /// </summary>
        /// <param name="iHead">Header</param>
        /// <param name="iData">Datenpaket</param>
        /// <param name="iSize">Größe des Datenpakets</param>
        /// <param name="iSlIndex">Index des Ziels</param>
        /// <param name="iMBType">MB-Typ</param>
        /// <param name="iMBReqType">Request-Typ</param>
        /// <param name="iCallBack">Callback, das aufgerufen wird, wenn die Kommunikation beendet ist.</param>
        /// <returns>True =&gt; Anfrage angenommen, False =&gt; Anfrage Abgelehnt</returns>
        public static bool AskReq(MBDataHeader iHead, byte[] iData, uint iSize, int iSlIndex, MailTypes iMBType, MailRequest iMBReqType, MBCallBack iCallBack)
        {
            // Records whether holdLock was really entered, so that finally releases it only in
            // that case.
            bool holdTaken = false;
            try
            {
                // Synchronous callers run one at a time, and the flag is set before the request is
                // queued so the worker cannot finish it unnoticed.
                if (iCallBack == null)
                {
                    Monitor.Enter(holdLock, ref holdTaken);
                    holdActive = true;
                }
                lock (MBReqListLock)
                {
                    MBReqList.Add(new tMBQue(iHead, iData, iSize, iSlIndex, iMBType, iMBReqType, iCallBack));
                    // The worker waits only after finding the list empty, so only the step from
                    // empty to one entry needs a wake-up. If the worker checked the list just
                    // before this Add, the auto-reset event stays set and its next WaitOne returns
                    // at once.
                    if (MBReqList.Count == 1)
                    {
                        MailBoxEnableEvent.Set();
                    }
                }
                // With no callback the call blocks the caller until the worker signals HoldEvent.
                // The worker signals only while holdActive is true, which was set before queuing.
                if (iCallBack == null)
                {
                    // Blocks with no timeout until the worker signals an outcome for a request.
                    // Holding holdLock keeps a second synchronous caller from taking this signal.
                    HoldEvent.WaitOne();
                    holdActive = false;
                }
                return true;
            }
            catch
            {
                // Any exception counts as a rejection; for example, calling before Init makes lock
                // on a null object throw ArgumentNullException, and false is returned.
                return false;
            }
            finally
            {
                if (holdTaken)
                {
                    Monitor.Exit(holdLock);
                }
            }
        }

        /// <summary>
        /// Liefert die aktuelle Anzahl der Requests
        /// </summary>
        /// <returns>Anzahl der Requests</returns>
        public static int GetReqCounter()
        {
            int retwert = 0;
            // The count includes the request being processed right now, because the worker removes
            // it only when it ends.
            lock (MBReqListLock)
            {
                retwert = MBReqList.Count;
            }
            return retwert;
        }

        /// <summary>
        /// Worker loop: in Ready it takes the queue head and starts it, in Write it pushes the rest
        /// of the payload, and in Read it collects the answer. In Write and Read each pass polls
        /// the native mailbox state without sleeping. The loop ends once Close clears threadRun.
        /// </summary>
        private static void ToDo()
        {
            // Placeholder only; it is replaced by a buffer of the announced payload size once a
            // response header has been read.
            byte[] rdDataComplete = new byte[1];
            // Byte count for the current request: bytes sent so far while in Write, bytes received
            // so far while in Read. It is reset whenever a new request starts.
            uint rdDataSizeProc = 0;
            MBDataHeader rdHeader = new MBDataHeader();
            bool rdHeaderOk = false;
            // Working copy of the queue head. tMBQue is a struct, so changes made to this copy,
            // such as the header passed by ref to DispNewRequest, never reach the list entry.
            tMBQue actQue = new tMBQue();


            while (threadRun)
            {
                switch (state)
                {
                    case MBReqState.Ready:
                        bool nextReq = false;
                        // The head is only peeked at under the lock. The native calls below run
                        // outside the lock, so AskReq is not blocked by them.
                        lock (MBReqListLock)
                        {
                            if (MBReqList.Count > 0)
                            {
                                actQue = MBReqList[0];
                                nextReq = true;
                            }
                        }
                        if (nextReq)
                        {
                            rdHeaderOk = false;
                            rdDataSizeProc = 0;
                            MBDataRes dispRes = DispNewRequest(actQue.slIndex, actQue.type, actQue.reqType, ref actQue.header, actQue.dataSize);
                            // OK with a payload moves to Write after the first chunk is sent. OK
                            // with dataSize 0 goes straight to Read to wait for the answer.
                            if (dispRes == MBDataRes.MBDataRes_OK)
                            {
                                if (actQue.dataSize > 0)
                                {
                                    state = MBReqState.Write;
                                    ushort sendDataSize = 0;
                                    // The first chunk is capped at MaxMBSize. For a 12000-byte
                                    // payload it sends 5120 bytes, and the Write state then sends
                                    // the remaining 6880 in pieces the slave accepts.
                                    if (actQue.dataSize > MaxMBSize)
                                    {
                                        sendDataSize = MaxMBSize;
                                    }
                                    else
                                    {
                                        sendDataSize = (ushort)actQue.dataSize;
                                    }

                                    MBDataRes diRes = DispWriteData(actQue.slIndex, actQue.data, 0, sendDataSize);
                                    if (diRes == MBDataRes.MBDataRes_OK)
                                    {
                                        rdDataSizeProc += sendDataSize;
                                    }
                                    else
                                    {
                                        // A failed first write ends the request with ParErr: the
                                        // caller is notified, the head is dropped and the worker
                                        // returns to Ready.
                                        rdDataSizeProc = 0;
                                        {
                                            if (actQue.callBackFunction != null)
                                            {
                                                actQue.callBackFunction(actQue.header, null, 0, 0, MBDataState.MBDataSt_ParErr, actQue.reqType, actQue.slIndex);
                                            }
                                            else if (holdActive)
                                            {
                                                HoldEvent.Set();
                                            }
                                            lock (MBReqListLock) { MBReqList.RemoveAt(0); }
                                            state = MBReqState.Ready;
                                        }
                                    }
                                }
                                else
                                {
                                    state = MBReqState.Read;
                                }
                            }
                            else
                            {
                                // ProcRun leaves the request at the head, so the next pass calls
                                // DispNewRequest for it again. Any other result ends the request.
                                if (dispRes != MBDataRes.MSDataRes_ProcRun)
                                {
                                    // The start result is mapped to the reported state: NotRdy
                                    // stays NotRdy, CmdRdy becomes Rdy, and anything else becomes
                                    // ParErr.
                                    MBDataState iErrState = MBDataState.MBDataSt_ParErr;
                                    if (dispRes == MBDataRes.MBDataRes_NotRdy)
                                    {
                                        iErrState = MBDataState.MBDataSt_NotRdy;
                                    }
                                    else if (dispRes == MBDataRes.MBDataRes_CmdRdy)
                                    {
                                        iErrState = MBDataState.MBDataSt_Rdy;
                                    }
                                    if (actQue.callBackFunction != null)
                                    {
                                        actQue.callBackFunction(actQue.header, null, 0, 0, iErrState, actQue.reqType, actQue.slIndex);
                                    }
                                    else if (holdActive)
                                    {
                                        HoldEvent.Set();
                                    }
                                    lock (MBReqListLock) { MBReqList.RemoveAt(0); }
                                }
                                state = MBReqState.Ready;
                            }
                        }
                        else
                        {
                            // With the queue empty the worker sleeps until AskReq adds a first
                            // entry or Close wakes the thread.
                            MailBoxEnableEvent.WaitOne();
                        }
                        break;
                    case MBReqState.Write:
                    case MBReqState.Read:


                        byte iSlError = 0;
                        uint iStateFirst = 0;
                        uint iStateSec = 0;
                        uint iDataSize = 0;
                        // Polls the slave mailbox. iDataSize is the size available now,
                        // iStateFirst limits the next write chunk, iStateSec is passed on as the
                        // error code of finished requests, and iSlError is passed on as the error
                        // code of progress callbacks.
                        MBDataState readInStat = DispGetMBState(actQue.slIndex, ref iSlError, ref iDataSize, ref iStateFirst, ref iStateSec);
                        switch (readInStat)
                        {
                            case MBDataState.MBDataSt_Rdy:
                                // Rdy while in Read means the answer can be collected; Rdy while
                                // in Write is handled below as the end of the write.
                                if (state == MBReqState.Read)
                                {
                                    if (!rdHeaderOk)
                                    {
                                        uint iPayLoadSize = 0;
                                        // The header is read once per request. A payload size of 0
                                        // falls back to the size reported now, so the buffer is
                                        // sized to the data currently available.
                                        if (DispReadHeader(actQue.slIndex, ref rdHeader, ref iPayLoadSize) == MBDataState.MBDataSt_Rdy)
                                        {
                                            if (iPayLoadSize == 0)
                                            {
                                                iPayLoadSize = iDataSize;
                                            }
                                            rdDataComplete = new byte[iPayLoadSize];
                                            rdHeaderOk = true;
                                        }
                                    }
                                    if (rdHeaderOk)
                                    {
                                        // A chunk is read only if it fits into the buffer. For
                                        // example, with 8000 bytes expected, chunks of 5120 and
                                        // then 2880 fill it, while a chunk that would run past the
                                        // end is not read.
                                        if (iDataSize > 0 && (rdDataSizeProc + iDataSize) <= rdDataComplete.Length)//Write data to array
                                        {
                                            byte[] iDataReadBuff = new byte[MaxMBSize];
                                            uint iDataReadSize = 0;

                                            if (DispReadData(actQue.slIndex, ref iDataReadBuff, MaxMBSize, ref iDataReadSize) == MBDataRes.MBDataRes_OK)
                                            {
                                                try
                                                {
                                                    Array.Copy(iDataReadBuff, 0, rdDataComplete, rdDataSizeProc, iDataReadSize);
                                                    rdDataSizeProc += iDataReadSize;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            iDataReadBuff = null;
                                        }
                                        // The request is finished when the buffer is full or the
                                        // slave reports no more data. The callback then gets the
                                        // response header, the bytes, the count received so far,
                                        // and iStateSec as the error code.
                                        if (rdDataSizeProc == rdDataComplete.Length || iDataSize == 0)
                                        {
                                            if (actQue.callBackFunction != null)
                                            {
                                                actQue.callBackFunction(rdHeader, rdDataComplete, rdDataSizeProc, iStateSec, readInStat, actQue.reqType, actQue.slIndex);
                                            }
                                            else if (holdActive)
                                            {
                                                HoldEvent.Set();
                                            }
                                            lock (MBReqListLock) { MBReqList.RemoveAt(0); }
                                            state = MBReqState.Ready;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // Without a readable header the request ends with DataErr
                                        // only when GetpcapCapable is non-zero. Otherwise it stays
                                        // queued, and since the state returns to Ready, it is
                                        // started again from DispNewRequest.
                                        if (State.GetpcapCapable() != 0)
                                        {
                                            if (actQue.callBackFunction != null)
                                            {
                                                actQue.callBackFunction(rdHeader, rdDataComplete, rdDataSizeProc, iStateSec, MBDataState.MBDataSt_DataErr, actQue.reqType, actQue.slIndex);
                                            }
                                            else if (holdActive)
                                            {
                                                HoldEvent.Set();
                                            }
                                            lock (MBReqListLock) { MBReqList.RemoveAt(0); }
                                        }
                                        state = MBReqState.Ready;
                                    }
                                    break;
                                }
                                else
                                {
                                    // Rdy while in Write ends the request with state Rdy and no
                                    // response data, whether or not rdDataSizeProc has reached
                                    // dataSize.
                                    if (actQue.callBackFunction != null)
                                    {
                                        actQue.callBackFunction(actQue.header, null, 0, iStateSec, readInStat, actQue.reqType, actQue.slIndex);
                                    }
                                    else if (holdActive)
                                    {
                                        HoldEvent.Set();
                                    }
                                    lock (MBReqListLock) { MBReqList.RemoveAt(0); }
                                    state = MBReqState.Ready;
                                    break;
                                }
                            case MBDataState.MBDataSt_WaitForRead:
                            case MBDataState.MBDataSt_WaitForWrite:
                            // The slave is still busy: the request stays at the head and the state
                            // is kept, so the next pass polls again.
                            case MBDataState.MBDataSt_Work:
                                switch (state)
                                {
                                    case MBReqState.Read:
                                        // Unlike in the Rdy case, a payload size of 0 here leaves
                                        // the header untaken, and it is tried again on a later
                                        // pass.
                                        if (iDataSize > 0 && !rdHeaderOk)
                                        {
                                            uint iPayLoadSize = 0;
                                            DispReadHeader(actQue.slIndex, ref rdHeader, ref iPayLoadSize);
                                            if (iPayLoadSize != 0)
                                            {
                                                rdDataComplete = new byte[iPayLoadSize];
                                                rdHeaderOk = true;
                                            }
                                        }
                                        if (rdHeaderOk && (iDataSize > 0) && (rdDataSizeProc < rdDataComplete.Length))
                                        {
                                            byte[] iDataReadBuff = new byte[MaxMBSize];
                                            uint iDataReadSize = 0;
                                            if (DispReadData(actQue.slIndex, ref iDataReadBuff, MaxMBSize, ref iDataReadSize) == MBDataRes.MBDataRes_OK)
                                            {
                                                try
                                                {
                                                    Array.Copy(iDataReadBuff, 0, rdDataComplete, rdDataSizeProc, iDataReadSize);
                                                    rdDataSizeProc += iDataReadSize;
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            iDataReadBuff = null;
                                        }
                                        // Each busy poll reports progress with the current state
                                        // and iSlError but no data. The request stays queued, and
                                        // a waiting synchronous caller is released by this signal.
                                        if (actQue.callBackFunction != null)
                                        {
                                            actQue.callBackFunction(actQue.header, null, 0, iSlError, readInStat, actQue.reqType, actQue.slIndex);
                                        }
                                        else if (holdActive)
                                        {
                                            HoldEvent.Set();
                                        }
                                        break;
                                    case MBReqState.Write:
                                        // The next piece is sent only when iStateFirst is above 0,
                                        // and it is limited by both the rest of the payload and
                                        // iStateFirst. With 6880 bytes left and iStateFirst at
                                        // 4000, it sends 4000 bytes from offset 5120.
                                        if (rdDataSizeProc < actQue.dataSize && iStateFirst > 0)
                                        {
                                            ushort sendDataSize = (ushort)(actQue.dataSize - rdDataSizeProc);
                                            if (sendDataSize > iStateFirst)
                                            {
                                                sendDataSize = (ushort)iStateFirst;
                                            }
                                            MBDataRes diRes = DispWriteData(actQue.slIndex, actQue.data, (int)rdDataSizeProc, sendDataSize);
                                            if (diRes == MBDataRes.MBDataRes_OK)
                                            {
                                                rdDataSizeProc += sendDataSize;
                                            }
                                            else
                                            {
                                                // A failed piece ends the request with ParErr, the
                                                // same as a failed first chunk.
                                                if (actQue.callBackFunction != null)
                                                {
                                                    actQue.callBackFunction(actQue.header, null, 0, 0, MBDataState.MBDataSt_ParErr, actQue.reqType, actQue.slIndex);
                                                }
                                                else if (holdActive)
                                                {
                                                    HoldEvent.Set();
                                                }
                                                lock (MBReqListLock) { MBReqList.RemoveAt(0); }
                                                state = MBReqState.Ready;
                                            }
                                        }
                                        break;
                                }

                                break;
                            default:
                                //error
                                if (actQue.callBackFunction != null)
                                {
                                    actQue.callBackFunction(actQue.header, null, 0, iStateSec, readInStat, actQue.reqType, actQue.slIndex);
                                }
                                else if (holdActive)
                                {
                                    HoldEvent.Set();
                                }
                                lock (MBReqListLock) { MBReqList.RemoveAt(0); }
                                state = MBReqState.Ready;
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Worker phases: Ready picks up or starts a request, Write sends the payload, and Read
        /// collects the answer.
        /// </summary>
        private enum MBReqState { Write, Read, Ready };
        /// <summary>
        /// One queued request. The data array is kept by reference, so changes the caller makes to
        /// it before the request finishes affect the bytes that are sent.
        /// </summary>
        struct tMBQue
        {
            public MBDataHeader header;
            public byte[] data;
            public uint dataSize;
            public MBCallBack callBackFunction;
            public int slIndex;
            public MailTypes type;
            public MailRequest reqType;

            public tMBQue(MBDataHeader iHead, byte[] iData, uint iSize, int iSlIndex, MailTypes iMBType, MailRequest iMBReqType, MBCallBack iCallBack)
            {
                header = iHead;
                data = iData;
                dataSize = iSize;
                callBackFunction = iCallBack;
                slIndex = iSlIndex;
                type = iMBType;
                reqType = iMBReqType;
            }
        }
    }
}
