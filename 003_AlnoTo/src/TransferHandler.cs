using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Threading;

namespace AlnoTo
{
    /// <summary>
    /// Local transport to the controller process (LocalEmulator, VELRETOR202): the request and its
    /// reply go through one named shared memory block, guarded by a named mutex; the send event
    /// tells the server a request is there, the ready event tells this side the reply is. The
    /// server creates the objects, Init opens them. Block layout as in the Linux handler: internal
    /// head, ID head, payload.
    /// </summary>
    internal class TransferHandler : TransferHandlerBase, IDisposable
    {
        private string SharedMemName = "";
        private string SendEventName = "";
        private string ReadyEventName = "";
        private string MutexName = "";
        private int MsgTimeout = 10000;
        private ushort RequestID;
        private int MyProcessID;
        private bool InitOK;

        private MemoryMappedFile SharedMemFile;
        private MemoryMappedViewAccessor SharedMemView;
        private IntPtr pSharedMemory = IntPtr.Zero;
        private EventWaitHandle SendEvent;
        private EventWaitHandle ReadyEvent;
        private Mutex TransferMutex;

        private bool fMeasureEnabled = false;
        private long startTime = 0, stopTime = 0, freq = 0;
        private double min = 0, max = 0, avg = 0;
        private long Numb = 0;

        public TransferHandler(int iProcessId, string iSendEventName, string iReadyEventName, string iMutexName, string iSharedMemName)
        {
            InitOK = false;
            MyProcessID = iProcessId;
            SendEventName = iSendEventName;
            ReadyEventName = iReadyEventName;
            MutexName = iMutexName;
            SharedMemName = iSharedMemName;
            MsgTimeout = 10000;
            Win32API.QueryPerformanceFrequency(out freq);
        }

        public override void Dispose()
        {
            Close();
        }

        public override bool Init(IntPtr iDummy)
        {
            if (InitOK)
            {
                return true;
            }
            try
            {
                SendEvent = EventWaitHandle.OpenExisting(SendEventName);
                ReadyEvent = EventWaitHandle.OpenExisting(ReadyEventName);
                TransferMutex = Mutex.OpenExisting(MutexName);
                SharedMemFile = MemoryMappedFile.OpenExisting(SharedMemName);
                SharedMemView = SharedMemFile.CreateViewAccessor(0, InterfaceConfig.DEFAULT_BUFLEN + InterfaceConfig.DEFAULT_HEADSIZE);
                pSharedMemory = new IntPtr(SharedMemView.SafeMemoryMappedViewHandle.DangerousGetHandle().ToInt64() + SharedMemView.PointerOffset);
                InitOK = true;
                return true;
            }
            catch (Exception)
            {
                Close();
                return false;
            }
        }

        public override void Close()
        {
            InitOK = false;
            pSharedMemory = IntPtr.Zero;
            if (SharedMemView != null) { SharedMemView.Dispose(); SharedMemView = null; }
            if (SharedMemFile != null) { SharedMemFile.Dispose(); SharedMemFile = null; }
            if (SendEvent != null) { SendEvent.Close(); SendEvent = null; }
            if (ReadyEvent != null) { ReadyEvent.Close(); ReadyEvent = null; }
            if (TransferMutex != null) { TransferMutex.Close(); TransferMutex = null; }
        }

        /// <summary>
        /// Writes the heads and the request, signals the server and waits for its reply; false on
        /// timeout, a length mismatch or an error code in the reply.
        /// </summary>
        private bool Exchange(int iDataLen, int iWaitTimeout, int oDataLen, Action<IntPtr> iWrite, Action<IntPtr> oRead)
        {
            bool locked = false;
            try
            {
                try
                {
                    locked = TransferMutex.WaitOne(iWaitTimeout);
                }
                catch (AbandonedMutexException)
                {
                    locked = true;
                }
                if (!locked || !InitOK)
                {
                    return false;
                }
                InterfaceConfig.sInternalHead ReqHead = new InterfaceConfig.sInternalHead();
                ReqHead.Connected = Connected ? 1 : 0;
                ReqHead.DataLen = (ushort)iDataLen;
                ReqHead.ErrorCode = 0;
                Marshal.StructureToPtr(ReqHead, pSharedMemory, false);
                iWrite(new IntPtr(pSharedMemory.ToInt64() + Marshal.SizeOf(ReqHead)));

                ReadyEvent.Reset();
                SendEvent.Set();
                if (!ReadyEvent.WaitOne(iWaitTimeout))
                {
                    return false;
                }
                InterfaceConfig.sInternalHead ResponseHead = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(pSharedMemory, typeof(InterfaceConfig.sInternalHead));
                if (ResponseHead.DataLen != oDataLen || ResponseHead.ErrorCode != 0)
                {
                    return false;
                }
                oRead(new IntPtr(pSharedMemory.ToInt64() + Marshal.SizeOf(ReqHead)));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (locked)
                {
                    TransferMutex.ReleaseMutex();
                }
            }
        }

        private InterfaceConfig.sIDHead NewIDHead(int iInSize, int iOutSize, int iResponseTimeout)
        {
            InterfaceConfig.sIDHead ReqHeadExt = new InterfaceConfig.sIDHead();
            int ReqHeadExtSize = Marshal.SizeOf(ReqHeadExt);
            ReqHeadExt.MethodLen = (ushort)(ReqHeadExtSize + iInSize);
            ReqHeadExt.MethodOutLen = (ushort)(ReqHeadExtSize + iOutSize);
            ReqHeadExt.ReqID0 = RequestID++;
            ReqHeadExt.HMISubID = MyProcessID;
            ReqHeadExt.ResponseTimeout = iResponseTimeout;
            return ReqHeadExt;
        }

        private static bool SameRequest(InterfaceConfig.sIDHead iReq, IntPtr iReplyHead)
        {
            InterfaceConfig.sIDHead ResponseHeadExt = (InterfaceConfig.sIDHead)Marshal.PtrToStructure(iReplyHead, typeof(InterfaceConfig.sIDHead));
            return iReq.HMISubID == ResponseHeadExt.HMISubID && iReq.ReqID0 == ResponseHeadExt.ReqID0;
        }

        public override bool TransferData(IntPtr iStructData, IntPtr oStructData, int iStructSize, int oStructSize)
        {
            if (!InitOK)
            {
                return false;
            }
            StartMeasure();
            InterfaceConfig.sIDHead ReqHeadExt = NewIDHead(iStructSize, oStructSize, -1);
            int ReqHeadExtSize = Marshal.SizeOf(ReqHeadExt);
            byte[] buffer = new byte[Math.Max(iStructSize, oStructSize)];
            bool Ret = Exchange(iStructSize, MsgTimeout, oStructSize,
                p =>
                {
                    Marshal.StructureToPtr(ReqHeadExt, p, false);
                    Marshal.Copy(iStructData, buffer, 0, iStructSize);
                    Marshal.Copy(buffer, 0, new IntPtr(p.ToInt64() + ReqHeadExtSize), iStructSize);
                },
                p =>
                {
                    Marshal.Copy(new IntPtr(p.ToInt64() + ReqHeadExtSize), buffer, 0, oStructSize);
                    Marshal.Copy(buffer, 0, oStructData, oStructSize);
                });
            StopMeasure();
            return Ret;
        }

        public override bool TransferData<T>(ref T[] MultiData)
        {
            if (!InitOK || MultiData.Length == 0 || !Connected)
            {
                return false;
            }
            StartMeasure();
            T[] Data = MultiData;
            int StructData_Size = Marshal.SizeOf(typeof(T));
            InterfaceConfig.sIDHead ReqHeadExt = NewIDHead(StructData_Size, StructData_Size, -1);
            int ReqHeadExtSize = Marshal.SizeOf(ReqHeadExt);
            int DataLen = Data.Length * (ReqHeadExtSize + StructData_Size);
            // Batches that do not fit the mapped buffer (and so the UInt16 length) are refused.
            if (DataLen > InterfaceConfig.DEFAULT_BUFLEN)
            {
                StopMeasure();
                return false;
            }
            bool Ret = false;
            bool Exchanged = Exchange(DataLen, MsgTimeout, DataLen,
                p =>
                {
                    for (int i = 0; i < Data.Length; i++)
                    {
                        Marshal.StructureToPtr(ReqHeadExt, new IntPtr(p.ToInt64() + i * (ReqHeadExtSize + StructData_Size)), false);
                        Marshal.StructureToPtr(Data[i], new IntPtr(p.ToInt64() + i * (ReqHeadExtSize + StructData_Size) + ReqHeadExtSize), false);
                    }
                },
                p =>
                {
                    for (int i = 0; i < Data.Length; i++)
                    {
                        Data[i] = (T)Marshal.PtrToStructure(new IntPtr(p.ToInt64() + i * (ReqHeadExtSize + StructData_Size) + ReqHeadExtSize), typeof(T));
                    }
                    Ret = SameRequest(ReqHeadExt, p);
                });
            StopMeasure();
            return Exchanged && Ret;
        }

        public override bool TransferData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout)
        {
            if ((iCheckConnection && !Connected) || !InitOK)
            {
                return false;
            }
            StartMeasure();
            int iStructSize = Marshal.SizeOf(typeof(Ti));
            int oStructSize = Marshal.SizeOf(typeof(To));
            InterfaceConfig.sIDHead ReqHeadExt = NewIDHead(iStructSize, oStructSize, iResponseTimeout);
            int ReqHeadExtSize = Marshal.SizeOf(ReqHeadExt);
            To Reply = oStructData;
            bool Ret = false;
            bool Exchanged = Exchange(iStructSize + ReqHeadExtSize, iWaitTimeout, oStructSize + ReqHeadExtSize,
                p =>
                {
                    Marshal.StructureToPtr(ReqHeadExt, p, false);
                    Marshal.StructureToPtr(iStructData, new IntPtr(p.ToInt64() + ReqHeadExtSize), false);
                },
                p =>
                {
                    Reply = (To)Marshal.PtrToStructure(new IntPtr(p.ToInt64() + ReqHeadExtSize), typeof(To));
                    Ret = SameRequest(ReqHeadExt, p);
                });
            if (Exchanged)
            {
                oStructData = Reply;
            }
            StopMeasure();
            return Exchanged && Ret;
        }

        private void StartMeasure()
        {
            if (fMeasureEnabled)
                Win32API.QueryPerformanceCounter(out startTime);
        }

        private void StopMeasure()
        {
            if (fMeasureEnabled)
            {
                Win32API.QueryPerformanceCounter(out stopTime);
                double tmp = (double)(stopTime - startTime) / (double)(freq / 1000000);
                if (tmp < min || min == 0.0)
                    min = tmp;
                if (max < tmp)
                    max = tmp;
                avg = (avg * Numb + tmp) / (++Numb);
            }
        }

        public override double TimMin
        {
            get { return min; }
            set { min = value; }
        }

        public override double TimMax
        {
            get { return max; }
            set { max = value; }
        }

        public override double TimAvg
        {
            get { return avg; }
            set { avg = value; }
        }

        public override bool MeasureEnabled
        {
            get { return fMeasureEnabled; }
            set { fMeasureEnabled = value; }
        }

        /// <summary>
        /// The first word of the block is the Connected field of the last head written.
        /// </summary>
        public override bool Connected
        {
            get
            {
                return (pSharedMemory != IntPtr.Zero) && (Marshal.ReadInt32(pSharedMemory) != 0);
            }
        }
    }
}
