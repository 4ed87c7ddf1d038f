using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlnoTo
{
	/// <summary>
	/// Exchanges one request at a time with another process through a named shared memory block,
	/// guarded by a native mutex and a send/ready event pair; every transfer takes the mutex first
	/// and releases it before returning.
	/// </summary>
	internal class TransferHandlerLinux : TransferHandlerBase, IDisposable
	{
		private string SharedMemName = ""; 
		private string SendEventName = ""; 
		private string ReadyEventName = ""; 
		private string MutexName = ""; 
		private int MsgTimeout = 10000;
		private ushort RequestID;
		private int MyProcessID;
		private bool InitOK;

		private IntPtr pSharedMemory = IntPtr.Zero;
		private int LinuxSharedSyncSize;
		private IntPtr pSyncMemory = IntPtr.Zero;
		private int SendFileDescr = -1;
		private int ReadyFielDescr = -1;

		private bool fMeasureEnabled = false;
		private bool QueryTimerNotSupport = false;
		private Int64 startTime = 0, stopTime = 0, freq = 0;

		private double min = 0, max = 0, avg = 0;

#region externals

		[DllImport("libNCTpthreadIO.so")]
		private static extern int GetSizeOfSharedEvents();

		[DllImport("libNCTpthreadIO.so")]
		private static extern int InitSharedEvents([MarshalAs(UnmanagedType.LPStr)]string iSharedMemName, [MarshalAs(UnmanagedType.LPStr)] string iSendEventName, [MarshalAs(UnmanagedType.LPStr)] string iReadyEventName, [MarshalAs(UnmanagedType.LPStr)] string iMutexName, int iMapLength, ref IntPtr opSharedMem, ref IntPtr opSyncMem, ref int oSendFileDescr, ref int oReadyFielDescr);

		[DllImport("libNCTpthreadIO.so")]
		private static extern int CloseSharedEvents(IntPtr ipSyncMem, int iSendFileDescr, int iReadyFielDescr);

		[DllImport("libNCTpthreadIO.so")]
		private static extern int SetSendEvent(int iSendFileDescr);

		[DllImport("libNCTpthreadIO.so")]
		private static extern int WaitForReadyEvent(int iReadyFielDescr, int iWaitTimeout_ms);

		[DllImport("libNCTpthreadIO.so")]
		private static extern int WaitForMutex(IntPtr ipSyncMem, int iWaitTimeout_ms);

		[DllImport("libNCTpthreadIO.so")]
		private static extern int ReleaseMutex(IntPtr ipSyncMem);		

		[DllImport("libNCTpthreadIO.so")]
		private static extern int GetTime(ref UInt64 sec, ref UInt64 nsec);

		[DllImport("libNCTpthreadIO.so")]
		private static extern void CopyMemory(IntPtr Destination, IntPtr Source, uint Length);



#endregion externals


#region transferhandlerbase

		#region commonmethods

		public TransferHandlerLinux(int iProcessId, string iSendEventName, string iReadyEventName, string iMutexName, string iSharedMemName)
		{
			InitOK = false;
			
			SharedMemName = iSharedMemName;
			MyProcessID = iProcessId;
			SendEventName = iSendEventName;
			ReadyEventName = iReadyEventName;
			MutexName = iMutexName;
			MsgTimeout = 3000;
			pSharedMemory = IntPtr.Zero;
			pSyncMemory = IntPtr.Zero;

			fMeasureEnabled = false;
			QueryTimerNotSupport = false;
			startTime = 0;
			stopTime = 0;
			freq = 0;
			min = 0;
			max = 0;
			avg = 0;

			// The counter frequency is read once here and used by getDuration to turn ticks into
			// microseconds.
			Win32API.QueryPerformanceFrequency(out freq);
		}

		public override void Dispose()
		{
			Close();
		}

		#endregion commonmethods

		#region opensmem

		public override bool Init(IntPtr iDummy)
		{
			//already initialized
			if (InitOK)
			{
				return true;
			}

			InitOK = false;
			// The constructor set 3000 ms; a successful Init raises it to 10000 ms for the
			// non-generic transfer and the array transfer.
			MsgTimeout = 10000;

			try
			{
				LinuxSharedSyncSize = GetSizeOfSharedEvents();

				pSharedMemory = IntPtr.Zero;
				pSyncMemory = IntPtr.Zero;
				// The mapping length passed here caps head plus payload; only the array transfer
				// checks its total size against it before writing into the shared memory.
				int res = InitSharedEvents(SharedMemName, SendEventName, ReadyEventName, MutexName, 65515, ref pSharedMemory, ref pSyncMemory, ref SendFileDescr, ref ReadyFielDescr);

				// Success needs all four handles valid and a zero result; if the handles came back
				// valid but the result was nonzero, they are closed again.
				if (pSharedMemory != IntPtr.Zero && pSyncMemory != IntPtr.Zero && SendFileDescr >= 0 && ReadyFielDescr >= 0)
				{
					//set it init ok here
					if (res == 0)
					{
						InitOK = true;
						return true;
					}
					else
					{
						this.Close();
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "TransferHandlerLinux");
			}
			return false;
		}

		public override void Close()
		{
			//sometimes you have the chance, that you call Close, while in TransferData a new connection is established
			//set the init state here immediately to avoid a crash because we loose the mutex handle (because it is replaced with the new one)
			//and TransferData will probably try to access the invalid mutex handle, although it didn't fetched it first
			InitOK = false;

			bool CloseLocked = false;
			try
			{
				CloseLocked = (pSharedMemory != IntPtr.Zero) && (pSyncMemory != IntPtr.Zero) && (WaitForMutex(pSyncMemory, MsgTimeout) == 0);
			}
			catch
			{
			}

			if (pSharedMemory != IntPtr.Zero)
			{
				pSharedMemory = IntPtr.Zero;
			}

			try
			{
				if (CloseLocked)
				{
					ReleaseMutex(pSyncMemory);
				}
				CloseSharedEvents(pSyncMemory, SendFileDescr, ReadyFielDescr);

				SendFileDescr = -1;
				ReadyFielDescr = -1;
			}
			catch
			{
			}
		}

		#endregion opensmem


		#region basictransfer

		/// <summary>
		/// this is the transfer method for one single data structure
		/// </summary>
		public override bool TransferData(IntPtr iStructData, IntPtr oStructData, int iStructSize, int oStructSize)
		{
			if (!InitOK)
			{
				return false;
			}

			StartMeasure();

			int res = 0;
			res = WaitForMutex(pSyncMemory, MsgTimeout);
			if (res != 0)
			{
				StopMeasure();
				// This overload throws on failure to lock, send or wait, while the generic
				// overloads return false.
				throw new UnixNativeException(res, "WaitForMutex");
			}
			if (!InitOK)
			{
				ReleaseMutex(pSyncMemory);
				StopMeasure();
				return false;
			}

			//build the head for the call
			InterfaceConfig.sIDHead ReqHead = new InterfaceConfig.sIDHead();
			int ReqHeadSize = Marshal.SizeOf(ReqHead);
			ReqHead.MethodLen = (ushort)(ReqHeadSize + iStructSize);
			ReqHead.MethodOutLen = (ushort)(ReqHeadSize + oStructSize);
			// The request number is a ushort and wraps to 0 after 65535.
			ReqHead.ReqID0 = RequestID++;
			ReqHead.HMISubID = MyProcessID;
			ReqHead.ResponseTimeout = -1;

			//put the request to the transfer memory
			InterfaceConfig.sInternalHead ReqHead1 = new InterfaceConfig.sInternalHead();
			ReqHead1.ErrorCode = 0;
			// This equals iStructSize, since MethodLen was built as head size plus iStructSize;
			// both go through ushort, so a struct that brings the total past 65535 wraps silently.
			ReqHead1.DataLen = (ushort) (ReqHead.MethodLen - ReqHeadSize);
			ReqHead1.Connected = 0;
			Marshal.StructureToPtr(ReqHead1, pSharedMemory, false);	
			// The request layout is an 8-byte internal head, then the ID head, then the payload;
			// the reply payload is read back from the same offset, 8 + size of the ID head.
			Marshal.StructureToPtr(ReqHead, (IntPtr)(pSharedMemory.ToInt64() + (Int64) 8), false);
			CopyMemory((IntPtr)(pSharedMemory.ToInt64() + (Int64)8 + ReqHeadSize), iStructData, (uint)iStructSize);

			//send the request and wait for the data to come back
			res = SetSendEvent(SendFileDescr);
			if (res != 0)
			{
				// The mutex is released before throwing so the next transfer is not blocked.
				res = ReleaseMutex(pSyncMemory);
				StopMeasure();
				throw new UnixNativeException(res, "SetSendEvent");
			}
			res = WaitForReadyEvent(ReadyFielDescr, MsgTimeout);
			if (res != 0)
			{
				ReleaseMutex(pSyncMemory);
				StopMeasure();
				throw new UnixNativeException(res, "WaitForReadyEvent");
			}

			//get the result from the transfer memory
			InterfaceConfig.sInternalHead ResponseHead = (InterfaceConfig.sInternalHead) Marshal.PtrToStructure(pSharedMemory, typeof(InterfaceConfig.sInternalHead));
			// Here DataLen is compared with the output size directly, without removing an ID head
			// size as the generic overloads do.
			if (ResponseHead.DataLen != oStructSize)
			{
				res = ReleaseMutex(pSyncMemory);
				StopMeasure();
				return false;
			}

			//if there were any interface errors
			if(ResponseHead.ErrorCode != 0)
			{
				res = ReleaseMutex(pSyncMemory);
				StopMeasure();
				return false; 
			}

			//copy the result
			CopyMemory(oStructData, (IntPtr)(pSharedMemory.ToInt64() + (Int64)8 + ReqHeadSize), (uint)oStructSize);

			res = ReleaseMutex(pSyncMemory);
			StopMeasure();
			return true;
		}

		/// <summary>
		/// transfer method for multiple structure calls - without response data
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

			if (!Connected)
			{
				return false;
			}

			StartMeasure();

			int res = 0;
			bool MutexStateLocked = false;

			try
			{
				res = WaitForMutex(pSyncMemory, MsgTimeout);
				if (res != 0)
				{
					StopMeasure();
					return false;
				}
				MutexStateLocked = true;

				//We cannot lock the mutex, while Init() resets the memory pointer. So check InitOk here
				if (!InitOK)
				{
					StopMeasure();
					return false;
				}

				int StructCount = MultiData.Length;
                int StructData_Size = Marshal.SizeOf(typeof(T));
				int AllStructData_Size = StructCount * StructData_Size;

				//build the head for the call
				InterfaceConfig.sInternalHead ReqHead  = new InterfaceConfig.sInternalHead();
				int ReqHeadSize = Marshal.SizeOf(ReqHead);
				if (Connected) 
					ReqHead.Connected = 1;
				else 
					ReqHead.Connected = 0;

				InterfaceConfig.sIDHead ReqHeadExt = new InterfaceConfig.sIDHead();
				int ReqHeadExtSize = Marshal.SizeOf(ReqHeadExt);
				ReqHeadExt.MethodLen = (ushort)(ReqHeadExtSize + StructData_Size);
				// Every element goes out with the same head and the same request number, since
				// RequestID is taken only once per call.
				ReqHeadExt.MethodOutLen = ReqHeadExt.MethodLen;
				ReqHeadExt.ReqID0 = RequestID++;
				ReqHeadExt.HMISubID = MyProcessID;
				ReqHeadExt.ResponseTimeout = -1;

				if ((long)ReqHeadSize + (long)StructCount * (ReqHeadExtSize + StructData_Size) > 65515)
				{
					StopMeasure();
					return false;
				}

				// Each element gets its own ID head, so DataLen counts StructCount of them.
				// Example: 3 elements of 20 bytes with a 16-byte ID head give 3 * (16 + 20) = 108.
				ReqHead.DataLen = (ushort)( AllStructData_Size + StructCount * ReqHeadExtSize );

				//put the request to the transfer memory
				Marshal.StructureToPtr(ReqHead, pSharedMemory, false);

				for (int i = 0; i < StructCount; i++)
				{
					// Element i starts at head size + i * (ID head size + element size), packed
					// with no gaps.
					Marshal.StructureToPtr(ReqHeadExt, (IntPtr)(pSharedMemory.ToInt64() + (Int64)ReqHeadSize + i * (ReqHeadExtSize + StructData_Size)), false);
					Marshal.StructureToPtr(MultiData[i], (IntPtr)(pSharedMemory.ToInt64() + ReqHeadSize + i * (ReqHeadExtSize + StructData_Size) + ReqHeadExtSize), false);
				}

				//send the request and wait for the data to come back
				res = SetSendEvent(SendFileDescr);
				if (res != 0)
				{
					StopMeasure();
					return false;
				}

				res = WaitForReadyEvent(ReadyFielDescr, MsgTimeout);
				if (res != 0)
				{
					StopMeasure();
					return false;
				}

				//get the result from the transfer memory
				InterfaceConfig.sInternalHead ResponseHead = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(pSharedMemory, typeof(InterfaceConfig.sInternalHead));

				//exactly the same size as the request
				if (ResponseHead.DataLen - StructCount * ReqHeadExtSize != AllStructData_Size )
				{
					StopMeasure();
					return false;
				}

				//if there were any interface errors
				if (ResponseHead.ErrorCode != 0)
				{
					StopMeasure();
					return false; 
				}

				//copy the result
				for (int i = 0; i < StructCount; i++)
				{
					MultiData[i] = (T) Marshal.PtrToStructure((IntPtr)(pSharedMemory.ToInt64() + ReqHeadSize + i * (ReqHeadExtSize + StructData_Size) + ReqHeadExtSize), typeof(T)); 
				}

				// we have to check, if the above request was really processed and not only enqueued at the other end of the transfer memory
				InterfaceConfig.sIDHead ResponseHeadExt = (InterfaceConfig.sIDHead)Marshal.PtrToStructure((IntPtr)(pSharedMemory.ToInt64() + ReqHeadSize), typeof(InterfaceConfig.sIDHead));
				if ((ReqHeadExt.HMISubID != ResponseHeadExt.HMISubID) || (ReqHeadExt.ReqID0 != ResponseHeadExt.ReqID0))
				{
 					StopMeasure();
					return false;
				}

				StopMeasure();
				return true;
			}
			catch (Exception)
			{
			}
			finally
			{
				// we have to release the mutex (in case of errors and success)
				if (MutexStateLocked)
				{
					// Reached on every path after the mutex was taken, including the early returns
					// and caught exceptions, so the mutex is never left locked.
					int res1 = ReleaseMutex(pSyncMemory);
				}
			}

			return false;
		}

		/// <summary>
		/// transfers in and out data
		/// </summary>
		public override bool TransferData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout)
		{
			if ((iCheckConnection && !Connected) || (!InitOK))
			{
				return false;
			}
								
			StartMeasure();

			int res = 0;
			bool MutexStateLocked = false;

			try
			{
				// Checked again because Close can run between the first check and here.
				if (!InitOK)
				{
					StopMeasure();
					return false;
				}
				res = WaitForMutex(pSyncMemory, iWaitTimeout);
				if (res != 0)
				{
					StopMeasure();
					return false;
				}
				MutexStateLocked = true;

				if (!InitOK)
				{
					StopMeasure();
					return false;
				}
									
				int iStructSize = Marshal.SizeOf(typeof(Ti));
				int oStructSize = Marshal.SizeOf(typeof(To));

				//build the head for the call
				InterfaceConfig.sInternalHead ReqHead  = new InterfaceConfig.sInternalHead();
				int ReqHeadSize = Marshal.SizeOf(ReqHead);
				// Set to a nonzero value so that a reply which leaves the head untouched is not
				// taken for success.
				ReqHead.ErrorCode = 9999; //invalid error state
				if (Connected) 
					ReqHead.Connected = 1;
				else 
					ReqHead.Connected = 0;

				InterfaceConfig.sIDHead ReqHeadExt = new InterfaceConfig.sIDHead();
				int ReqHeadExtSize = Marshal.SizeOf(ReqHeadExt);
				ReqHeadExt.MethodLen = (ushort)(ReqHeadExtSize + iStructSize);
				ReqHeadExt.MethodOutLen = (ushort)(ReqHeadExtSize + oStructSize);
				ReqHeadExt.ReqID0 = RequestID++;
				ReqHeadExt.HMISubID = MyProcessID;
				// Unlike the other transfers, the caller's response timeout is passed on instead
				// of -1.
				ReqHeadExt.ResponseTimeout = iResponseTimeout;

				ReqHead.DataLen = (ushort)(iStructSize + ReqHeadExtSize);

				//put the request to the transfer memory
				Marshal.StructureToPtr(ReqHead, pSharedMemory, false);
				Marshal.StructureToPtr(ReqHeadExt, (IntPtr)(pSharedMemory.ToInt64() + (Int64)ReqHeadSize), false);
				Marshal.StructureToPtr(iStructData, (IntPtr)(pSharedMemory.ToInt64() + (Int64)ReqHeadSize + ReqHeadExtSize), false);

				//send the request and wait for the data to come back
				res = SetSendEvent(SendFileDescr);
				if (res != 0)
				{
					StopMeasure();
					return false;
				}
				
				res = WaitForReadyEvent(ReadyFielDescr, iWaitTimeout);
				
				if (res != 0)
				{
					StopMeasure();
					return false;
				}


				//get the result from the transfer memory
				InterfaceConfig.sInternalHead ResponseHead = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(pSharedMemory, typeof(InterfaceConfig.sInternalHead));
				
				//data size of the header doesn't fit the oStructData size
				if (ResponseHead.DataLen - ReqHeadExtSize != oStructSize)
				{
					StopMeasure();
					return false;
				}

				//if there were any interface errors
				if(ResponseHead.ErrorCode != 0)
				{
					StopMeasure();
					return false; 
				}

				//copy the result
				oStructData = (To) Marshal.PtrToStructure((IntPtr)(pSharedMemory.ToInt64() + (Int64)ReqHeadSize + ReqHeadExtSize), typeof(To)); 

				// we have to check, if the above request was really processed and not only enqueued at the other end of the transfer memory
				InterfaceConfig.sIDHead ResponseHeadExt = (InterfaceConfig.sIDHead)Marshal.PtrToStructure((IntPtr)(pSharedMemory.ToInt64() + (Int64)ReqHeadSize), typeof(InterfaceConfig.sIDHead));
				if ((ReqHeadExt.HMISubID != ResponseHeadExt.HMISubID) || (ReqHeadExt.ReqID0 != ResponseHeadExt.ReqID0))
				{
 					StopMeasure();
					return false;
				}

				StopMeasure();
				return true;
			}
			catch (Exception)
			{
			}
			finally
			{
				if (MutexStateLocked)
				{
					int res1 = ReleaseMutex(pSyncMemory);
				}
			}

			return false;
		}

		#endregion basictransfer


		#region measure

		private void StartMeasure()
		{
			// Start and stop times are only taken from DateTime ticks when the performance counter
			// is flagged as not supported, and the stop time also needs measuring to be enabled.
			if (QueryTimerNotSupport)
			{
				startTime = DateTime.Now.Ticks;
			}
		}
		private void StopMeasure()
		{
			if (fMeasureEnabled && QueryTimerNotSupport)
			{
				stopTime = DateTime.Now.Ticks;
			}
		}

		private double getDuration()
		{
			// Dividing by ticks per microsecond gives microseconds; a frequency below 1000000
			// makes the divisor 0.
			return (double)(stopTime - startTime) / (freq / (Int64)1000000);
		}

		#endregion measure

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

		public override bool Connected
		{
			get
			{
				// The first 32 bits of the shared memory hold the connected flag written by the
				// other side; zero, or no mapping, means not connected.
				return ( (pSharedMemory != IntPtr.Zero) && (Marshal.ReadInt32(pSharedMemory) != 0) );
			}
		}

#endregion transferhandlerbase
	}
}
