/*
 * Manages this process's side of the link to the real-time process. Init picks a set of transfer
 * handlers by Interface.CommInterfaceType: TransferHandlerINtime, TransferHandlerLinux, or
 * TransferHandler with session-local names for any other type. It then brings up the query
 * channel, which is required, and tries the status, graph, service and collision channels, which
 * are optional. Most Transfer*Data methods use their own channel when its Init succeeded and fall
 * back to QueryTransfer otherwise. On the default path Init also opens a shared-memory block and
 * two events, and a background thread dispatches registered callbacks from that block. Close
 * releases all of this, and Init calls Close first, so Init can be called again to reconnect.
 */
using INtime;
using Microsoft.Win32;
using AlnoTo.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Threading;

namespace AlnoTo
{
    internal class CommInterface : IDisposable
    {
        /// <summary>
        /// One second in milliseconds. LookupINtimeRTProcess multiplies it by 10 for the service
        /// waits (10000 ms) and by 2 for the process lookup (2000 ms).
        /// </summary>
        public const int INtimeLocWaitTime = 1000;

        /// <summary>
        /// Wait timeout in ms handed to the struct transfer overloads that take no explicit
        /// timeout. The constructor, Init and LookupINtimeRTProcess each set it back to 10000.
        /// </summary>
        private int MsgTimeout = 10000;
        /// <summary>
        /// Passed to the transfer handler unchanged beside MsgTimeout. The constructor sets it to
        /// -1, and nothing else in this class changes it.
        /// </summary>
        private int ResponseTimeout = -1;

        /// <summary>
        /// Pairs a method ID with the delegate that DecodeAndCallback calls when a callback message
        /// with that ID arrives through shared memory.
        /// </summary>
        private struct sCallbackList
        {
            public int FuncID;
            public Delegate Function;
        }
        /// <summary>
        /// Fixed table of 128 slots. Only the first NumOfCallbacks entries are live, and
        /// UnregisterCallback keeps them packed at the front.
        /// </summary>
        private sCallbackList[] CallbackList = new sCallbackList[128];

        /// <summary>
        /// Node handle. It starts as NTX_LOCAL and is replaced only by the lookup of the node by
        /// name in LookupINtimeRTProcess, which CheckINtimeRTProcessExited then reuses.
        /// </summary>
        private IntPtr ntxLocation = ntxAPI.NTX_LOCAL;
        /// <summary>
        /// Real-time process handle that every transfer handler's Init receives. Only the INtime
        /// path sets it to a real handle, and Close resets it to NTX_BAD_NTXHANDLE.
        /// </summary>
        private IntPtr ntxRtProcess = ntxAPI.NTX_BAD_NTXHANDLE;

        /// <summary>
        /// Puts every field into its idle state. No handler, handle or thread is created here; all
        /// of that waits for Init.
        /// </summary>
        public CommInterface()
        {
            MsgTimeout = 10000;
            ResponseTimeout = -1;

            NumOfCallbacks = 0;
            hCallbackFileMap = IntPtr.Zero;
            hCallbackEvent = IntPtr.Zero;
            hCallbackReadyEvent = IntPtr.Zero;
            pCallbackSharedMem = IntPtr.Zero;
            hCallbackThread = null;
            CallbackLoopEn = false;
            CallbackSect = new object();
            MyProcessID = Process.GetCurrentProcess().Id;

            QueryTimerNotSupport = false;
            startTime = 0;
            stopTime = 0;
            freq = 0;
            min = 0;
            max = 0;
            avg = 0;
            Numb = 0;

            // LinuxRemote skips the Win32 counter call, so freq stays 0 there, and StartMeasure
            // and StopMeasure also skip their work for that type.
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
            {
                Win32API.QueryPerformanceFrequency(out freq);
            }
            fRegistering = false;
        }

        /// <summary>
        /// Only calls Close, so it releases the same handles and can also run after an explicit
        /// Close.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Returns true once the query channel is up and, on the default path, the callback objects
        /// exist; the other channels only set their support flags. iStartRt matters only on the
        /// INtime path, where it allows the node and the real-time process to be started rather
        /// than just looked up.
        /// </summary>
        public bool Init(bool iStartRt)
        {
            // Handlers are created only while their field is null. On a repeated Init the existing
            // objects are kept; Close below closes them and their Init calls reopen them.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                if (QueryTransfer == null)
                {
                    QueryTransfer = new TransferHandlerINtime(MyProcessID, "QueHMI", "QueRT", "QueSmphr", "QueData");
                }
                if (StatusTransfer == null)
                {
                    StatusTransfer = new TransferHandlerINtime(MyProcessID, "StatusHMI", "StatusRT", "StatusSmphr", "StatusDat");
                }
                if (GraphTransfer == null)
                {
                    GraphTransfer = new TransferHandlerINtime(MyProcessID, "GraphHMI", "GraphRT", "GraphSmphr", "GraphDat");
                }
                if (ServiceTransfer == null)
                {
                    ServiceTransfer = new TransferHandlerINtime(MyProcessID, "SrvcHMI", "SrvcRT", "SrvcSmphr", "SrvcDat");
                }
                if (CollisionTransfer == null)
                {
                    // The collision handler gets null as its third name, unlike the other four
                    // INtime handlers.
                    CollisionTransfer = new TransferHandlerINtime(MyProcessID, "CollHMI", "CollRT", null, "CollDat");
                }
            }
            else if (Interface.CommInterfaceType == Interface.eVELRETORRtType.LinuxRemote)
            {
                // LinuxRemote creates no collision handler, so fCollisionTransferSupport stays
                // false. Collision struct transfers then use the query channel, and collision
                // array transfers return false.
                if (QueryTransfer == null)
                {
                    QueryTransfer = new TransferHandlerLinux(MyProcessID, "/tmp/VELRETOR_Query_SEvent", "/tmp/VELRETOR_Query_REvent", "/VELRETOR_Query_Mutex", "/VELRETOR_Query_Mem");
                }
                if (StatusTransfer == null)
                {
                    StatusTransfer = new TransferHandlerLinux(MyProcessID, "/tmp/VELRETOR_Status_SEvent", "/tmp/VELRETOR_Status_REvent", "/VELRETOR_Status_Mutex", "/VELRETOR_Status_Mem");
                }
                if (GraphTransfer == null)
                {
                    GraphTransfer = new TransferHandlerLinux(MyProcessID, "/tmp/VELRETOR_Graph_SEvent", "/tmp/VELRETOR_Graph_REvent", "/VELRETOR_Graph_Mutex", "/VELRETOR_Graph_Mem");
                }
                if (ServiceTransfer == null)
                {
                    ServiceTransfer = new TransferHandlerLinux(MyProcessID, "/tmp/VELRETOR_Service_SEvent", "/tmp/VELRETOR_Service_REvent", "/VELRETOR_Service_Mutex", "/VELRETOR_Service_Mem");
                }
            }
            else
            {
                // Every type other than INtimeLocal and LinuxRemote lands here. It is the only
                // branch that goes on to the shared-memory callback setup further down.
                if (QueryTransfer == null)
                {
                    QueryTransfer = new TransferHandler(MyProcessID, @"Local\VELRETOR_Qurey_SEvent", @"Local\VELRETOR_Query_REvent", @"Local\VELRETOR_Query_Mutex", @"Local\VELRETOR_Query_Mem");
                }
                if (StatusTransfer == null)
                {
                    StatusTransfer = new TransferHandler(MyProcessID, @"Local\VELRETOR_Status_SEvent", @"Local\VELRETOR_Status_REvent", @"Local\VELRETOR_Status_Mutex", @"Local\VELRETOR_Status_Mem");
                }
                if (GraphTransfer == null)
                {
                    GraphTransfer = new TransferHandler(MyProcessID, @"Local\VELRETOR_Graph_SEvent", @"Local\VELRETOR_Graph_REvent", @"Local\VELRETOR_Graph_Mutex", @"Local\VELRETOR_Graph_Mem");
                }
                if (ServiceTransfer == null)
                {
                    ServiceTransfer = new TransferHandler(MyProcessID, @"Local\VELRETOR_Service_SEvent", @"Local\VELRETOR_Service_REvent", @"Local\VELRETOR_Service_Mutex", @"Local\VELRETOR_Service_Mem");
                }
                if (CollisionTransfer == null)
                {
                    CollisionTransfer = new TransferHandler(MyProcessID, @"Local\VELRETOR_Coll_SEvent", @"Local\VELRETOR_Coll_REvent", @"Local\VELRETOR_Coll_Mutex", @"Local\VELRETOR_Coll_Mem");
                }
            }
            // Close runs first so a repeated Init starts from released handles. An exception from
            // it is only shown in a message box, and Init carries on.
            try
            {
                Close();
            }
            catch (Exception eX)
            {
                System.Windows.Forms.MessageBox.Show(eX.Message);
            }
            fRegistering = false;
            MsgTimeout = 10000;
            bool Ret = false;
            // On INtime the real-time process must be found, or started, before any handler Init,
            // because its handle is what each Init receives. A failed lookup returns false and
            // leaves LoadState at the step where it stopped.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                if (!LookupINtimeRTProcess(iStartRt))
                {
                    return false;
                }
            }
            fLoadState = eLoadSt.InterfaceInit;
            // Everything else depends on the query channel. If it fails, Close releases whatever
            // is open and Init returns false with LoadState reset to NoLoad.
            if (QueryTransfer.Init(ntxRtProcess))
            {
                // On Windows CE only the query channel is opened, so status, graph, service and
                // collision struct transfers all go through QueryTransfer.
                if (Environment.OSVersion.Platform != PlatformID.WinCE)
                {
                    if (StatusTransfer != null)
                    {
                        if (StatusTransfer.Init(ntxRtProcess))
                        {
                            fStatusTransferSupport = true;
                        }
                        else if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)    // for INtime old interface
                        {
                            // Outside INtime, a failed status channel switches to single-channel
                            // mode. The status handler is dropped, the graph handler is closed
                            // below, and service and collision are never tried. Nothing in this
                            // class sets SingleChCommMode back to false, so it carries over to
                            // later Init calls on this object.
                            fStatusTransferSupport = false;
                            StatusTransfer.Close();
                            StatusTransfer = null;
                            SingleChCommMode = true;
                        }
                    }
                    if (GraphTransfer != null)
                    {
                        // In single-channel mode the graph handler is closed and set to null, so
                        // the next Init creates a new one. On INtime a failed status channel
                        // doesn't set this mode, and the graph channel is still initialised.
                        if (SingleChCommMode && Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
                        {
                            GraphTransfer.Close();
                            GraphTransfer = null;
                        }
                        else
                        {
                            if (GraphTransfer.Init(ntxRtProcess))
                            {
                                fGraphTransferSupport = true;
                            }
                        }
                    }
                    if (ServiceTransfer != null && !SingleChCommMode)
                    {
                        if (SingleChCommMode && Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
                        {
                            ServiceTransfer.Close();
                            ServiceTransfer = null;
                        }
                        else
                        {
                            if (ServiceTransfer.Init(ntxRtProcess))
                            {
                                fServiceTransferSupport = true;
                            }
                        }
                    }
                    // Collision is tried only when a collision handler exists, which rules out
                    // LinuxRemote, and only outside single-channel mode.
                    if (CollisionTransfer != null && !SingleChCommMode)
                    {
                        if (CollisionTransfer.Init(ntxRtProcess))
                        {
                            fCollisionTransferSupport = true;
                        }
                    }
                }
                // Ret records only that the query channel is up; the default path below can still
                // turn the result into false.
                Ret = true;
                fLoadState = eLoadSt.InitOK;
            }
            else
            {
                Close();
                return false;
            }

            // INtime finishes here. The state, channel and measure helpers are initialised with
            // VELRETORInternal.INtimeProcessHandle. No callback thread is started and no
            // registration message is sent.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                StateInternal.Init(VELRETORInternal.INtimeProcessHandle);
                Channel.StateInternal.Init(VELRETORInternal.INtimeProcessHandle);
                Measure.AxesInternal.Init(VELRETORInternal.INtimeProcessHandle);
                Measure.SpindlesInternal.Init(VELRETORInternal.INtimeProcessHandle);
                if (State.ShowRtLoadWindow)
                {
                    StateInternal.ShowLoaderForm();
                }
                return Ret;
            }
            // Single-channel mode on the default path registers with the server over the query
            // channel and returns true. It creates no callback events, mapping or thread.
            if (SingleChCommMode && Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal && Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
            {

                fRegistering = true;
                RegProcToServer();
                return true;
            }
            // LinuxRemote, and any Unix platform, stops here with no callback objects and no
            // registration.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.LinuxRemote || Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return true;
            }

            // The two event names end in this process's ID, so each client gets its own pair while
            // the mapping name is shared. For example, process 4321 waits on a name ending in
            // CallbackS_4321 and signals one ending in CallbackR_4321.
            int ProcID = Process.GetCurrentProcess().Id;
            hCallbackEvent = Win32API.CreateEvent(IntPtr.Zero, true, false, @"Local\VELRETOR_CallbackS_" + ProcID);
            hCallbackReadyEvent = Win32API.CreateEvent(IntPtr.Zero, true, false, @"Local\VELRETOR_CallbackR_" + ProcID);

            // On Windows CE this process creates the 1500-byte mapping itself. Elsewhere it only
            // opens an existing mapping, so if none exists the handle stays zero and Init fails
            // below.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                hCallbackFileMap = Win32API.CreateFileMapping(-1, IntPtr.Zero, Win32API.FileMapProtection.PageReadWrite, 0, 1500, @"Local\VELRETOR_Callback_Mem");
            }
            else
            {
                hCallbackFileMap = Win32API.OpenFileMapping(Win32API.FileMapAccess.FileMapAllAccess, false, @"Local\VELRETOR_Callback_Mem");
            }
            if (hCallbackFileMap != IntPtr.Zero)
            {
                pCallbackSharedMem = Win32API.MapViewOfFile(hCallbackFileMap, Win32API.FileMapAccess.FileMapWrite, 0, 0, 1500);
            }

            // The callback thread starts only when both events, the mapping and its view were all
            // obtained.
            if (hCallbackFileMap != IntPtr.Zero && hCallbackEvent != IntPtr.Zero && hCallbackReadyEvent != IntPtr.Zero && pCallbackSharedMem != IntPtr.Zero)
            {
                CallbackLoopEn = true;
                hCallbackThread = new Thread(new ThreadStart(CallbackMainLoop));
                hCallbackThread.Name = "CallbackMainLoopThread";
                hCallbackThread.Start();
            }

            // When any callback object is missing, Close tears everything down, including the
            // query channel that did open, and Init returns false. Otherwise fRegistering is set
            // and the registration message is sent.
            if (hCallbackFileMap != IntPtr.Zero && hCallbackEvent != IntPtr.Zero && hCallbackReadyEvent != IntPtr.Zero && pCallbackSharedMem != IntPtr.Zero && Ret)
            {
                fRegistering = true;
                RegProcToServer();
                Ret = true;
            }
            else
            {
                Close();
                Ret = false;
            }
            return Ret;
        }

        /// <summary>
        /// Order matters. The helpers are closed and UnregProcToServer runs while QueryTransfer is
        /// still open, because the unregister message is sent over it. Only after that are the
        /// handlers and callback objects released.
        /// </summary>
        public void Close()
        {
            fLoadState = eLoadSt.NoLoad;
            // Flags the PLC window thread to end and gives it 100 ms before the helpers are
            // closed.
            PLC.PLCStates.ClosePLCWinThrd = true;
            Thread.Sleep(100);
            StateInternal.Close();
            Channel.StateInternal.Close();
            Measure.AxesInternal.Close();
            Measure.SpindlesInternal.Close();
            UnregProcToServer();
            fRegistering = false;
            // Handlers are closed but not set to null, so a later Init reuses the same objects.
            if (QueryTransfer != null)
            {
                QueryTransfer.Close();
            }
            if (StatusTransfer != null)
            {
                StatusTransfer.Close();
            }
            if (GraphTransfer != null)
            {
                GraphTransfer.Close();
            }
            if (ServiceTransfer != null)
            {
                ServiceTransfer.Close();
            }
            if (CollisionTransfer != null)
            {
                CollisionTransfer.Close();
            }
            // CallbackLoopEn is cleared before the event is set. The woken thread then sees false
            // after its wait and leaves the loop without dispatching.
            if (hCallbackEvent != IntPtr.Zero)
            {
                CallbackLoopEn = false;
                Win32API.SetEvent(hCallbackEvent);
                if (hCallbackThread != null)
                {
                    hCallbackThread.Abort();
                }
                Win32API.CloseHandle(hCallbackEvent);
                hCallbackEvent = IntPtr.Zero;
            }
            if (hCallbackReadyEvent != IntPtr.Zero)
            {
                Win32API.CloseHandle(hCallbackReadyEvent);
                hCallbackReadyEvent = IntPtr.Zero;
            }
            // The view is unmapped before the mapping handle that backs it is closed.
            if (pCallbackSharedMem != IntPtr.Zero)
            {
                Win32API.UnmapViewOfFile(pCallbackSharedMem);
                pCallbackSharedMem = IntPtr.Zero;
            }
            if (hCallbackFileMap != IntPtr.Zero)
            {
                Win32API.CloseHandle(hCallbackFileMap);
                hCallbackFileMap = IntPtr.Zero;
            }
            // Drops the real-time process handle; on INtime the next Init must look it up again.
            ntxRtProcess = ntxAPI.NTX_BAD_NTXHANDLE;
        }

        /// <summary>
        /// True from the moment Init starts registering with the server until Close or the next
        /// Init. It doesn't report whether the registration message got through, because
        /// RegProcToServer ignores the transfer result.
        /// </summary>
        public bool RegisteringApp
        {
            get
            {
                return fRegistering;
            }
        }

        /// <summary>
        /// Real-time process handle; it holds a real value only after the INtime lookup in Init
        /// succeeded.
        /// </summary>
        public IntPtr INtimeProcessHandle
        {
            get
            {
                return ntxRtProcess;
            }
        }

        /// <summary>
        /// Steps of Init that LoadState reports. The INtime lookup sets the middle values as it
        /// goes. Counting from NoLoad = 0, InterfaceInit is 7, while InitOK is fixed at 10 rather
        /// than 8.
        /// </summary>
        public enum eLoadSt
        {
            NoLoad = 0,
            LookupINtimeLocation,
            INtimeNodeStart,
            WaitforINtimeIOService,
            WaitforINtimeIOproxy,
            INtimeRtProcStart,
            WaitforINtimeRtProcess,
            InterfaceInit,
            InitOK = 0x0a,
        }

        /// <summary>
        /// Init moves this forward step by step and sets InitOK on success. A failed INtime lookup
        /// leaves it at the step that failed, and Close sets NoLoad.
        /// </summary>
        public eLoadSt LoadState
        {
            get
            {
                return fLoadState;
            }
        }

        /// <summary>
        /// Finds node NodeA and starts it if allowed. It waits for the node's I/O service and I/O
        /// proxy, then looks up the real-time process NCTRT. If iStartNCTRT is set and no process
        /// of the right type was found, it loads NCTrt.rta. Returns true only when a process handle
        /// was obtained, and any exception gives false.
        /// </summary>
        private bool LookupINtimeRTProcess(bool iStartNCTRT)
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
            {
                return false;
            }
            try
            {
                MsgTimeout = 10000;
                IntPtr rootRtProcess = ntxAPI.NTX_LOCAL;
                string nodeName = "NodeA";

                if (Environment.OSVersion.Platform != PlatformID.WinCE)
                {
                    fLoadState = eLoadSt.LookupINtimeLocation;
                    ntxLocation = ntxAPI.GetLocationByName(nodeName);

                    if (ntxLocation == ntxAPI.NTX_UNDEFINED_LOCATION)
                    {
                        return false;
                    }

                    // Starting is attempted only when the caller allows it and the node isn't
                    // already running. This branch does no lookup of NCTRT, so ntxRtProcess is
                    // still the bad handle left by Close, and the load step below runs.
                    if (iStartNCTRT && (ushort)ntxAPI.GetRtStatus(ntxLocation) != (ushort)ntxAPI.eRtNodeStatus.NTX_RT_NODE_RUNNING)
                    {
                        fLoadState = eLoadSt.INtimeNodeStart;
                        if ((ushort)ntxAPI.StartLocalRtNode(ntxLocation) != (ushort)ntxAPI.entxError.NTX_ERR_NONE)
                        {
                            return false;
                        }
                        // Polls the node every 50 ms with no upper limit until it reports running.
                        while ((ushort)ntxAPI.GetRtStatus(ntxLocation) != (ushort)ntxAPI.eRtNodeStatus.NTX_RT_NODE_RUNNING)
                        {
                            System.Threading.Thread.Sleep(50);
                        }

                        fLoadState = eLoadSt.WaitforINtimeIOService;
                        // Each wait lasts up to 10000 ms and gets one retry after a fresh node
                        // start, so each service can take up to 20 s before the method gives up.
                        if ((ushort)ntxAPI.WaitForIoService(ntxLocation, ntxAPI.NTX_WAIT_FOR_IOSERVICE, INtimeLocWaitTime * 10) != (ushort)ntxAPI.entxError.NTX_ERR_NONE)
                        {
                            if ((ushort)ntxAPI.WaitForIoService(ntxLocation, ntxAPI.NTX_WAIT_FOR_IOSERVICE, INtimeLocWaitTime * 10) != (ushort)ntxAPI.entxError.NTX_ERR_NONE)
                            {
                                return false;
                            }
                        }
                        fLoadState = eLoadSt.WaitforINtimeIOproxy;
                        if ((ushort)ntxAPI.WaitForIoService(ntxLocation, ntxAPI.NTX_WAIT_FOR_IOPROXY, INtimeLocWaitTime * 10) != (ushort)ntxAPI.entxError.NTX_ERR_NONE)
                        {
                            if ((ushort)ntxAPI.WaitForIoService(ntxLocation, ntxAPI.NTX_WAIT_FOR_IOPROXY, INtimeLocWaitTime * 10) != (ushort)ntxAPI.entxError.NTX_ERR_NONE)
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Node already running, or starting not allowed: each service is waited
                        // for once, without a retry, and then NCTRT is looked up with a 2000 ms
                        // timeout.
                        fLoadState = eLoadSt.WaitforINtimeIOService;
                        if ((ushort)ntxAPI.WaitForIoService(ntxLocation, ntxAPI.NTX_WAIT_FOR_IOSERVICE, INtimeLocWaitTime * 10) != (ushort)ntxAPI.entxError.NTX_ERR_NONE)
                        {
                            return false;
                        }
                        fLoadState = eLoadSt.WaitforINtimeIOproxy;
                        if ((ushort)ntxAPI.WaitForIoService(ntxLocation, ntxAPI.NTX_WAIT_FOR_IOPROXY, INtimeLocWaitTime * 10) != (ushort)ntxAPI.entxError.NTX_ERR_NONE)
                        {
                            return false;
                        }
                        fLoadState = eLoadSt.WaitforINtimeRtProcess;
                        rootRtProcess = ntxAPI.GetRootRtProcess(ntxLocation);
                        ntxRtProcess = ntxAPI.LookupNtxhandle(rootRtProcess, "NCTRT", INtimeLocWaitTime * 2);
                    }

                    // Loading happens only when starting is allowed and the handle is missing or
                    // isn't a real-time process. The file is first looked for next to this
                    // assembly, then in the Path value from the registry.
                    if (iStartNCTRT)
                    {
                        if (ntxAPI.NTX_BAD_NTXHANDLE == ntxRtProcess || ntxAPI.GetType(ntxRtProcess) != ntxAPI.NTX_TYPE_RT_PROCESS)
                        {
                            // The trailing backslash lets the file name be appended directly; a
                            // directory D becomes D\NCTrt.rta.
                            string strPath = new FileInfo(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName).Directory.FullName;
                            if ((strPath.Length > 0) && (strPath[strPath.Length - 1] != '\\'))
                            {
                                strPath += "\\";
                            }
                            string velretorRtPath = strPath + "NCTrt.rta";
                            if (File.Exists(velretorRtPath) == false)
                            {
                                try
                                {
                                    // Second place to look is the Path value under the VELRETOR
                                    // registry key. Registry errors are ignored and the search
                                    // goes on with whatever strPath holds.
                                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\VELRETOR\CNC\NCTrt", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
                                    if (key != null)
                                    {
                                        object value = key.GetValue("Path");
                                        if (value != null)
                                        {
                                            strPath = (string)value;
                                            if (Directory.Exists(strPath) == false) { strPath = null; }
                                        }
                                        key.Close();
                                    }
                                }
                                catch
                                {
                                    ;
                                }
                                if ((strPath.Length > 0) && (strPath[strPath.Length - 1] != '\\'))
                                {
                                    strPath += "\\";
                                }
                                // If the file is in neither place, false is returned and LoadState
                                // stays at INtimeRtProcStart.
                                fLoadState = eLoadSt.INtimeRtProcStart;
                                velretorRtPath = strPath + "NCTrt.rta";
                                if (File.Exists(velretorRtPath) == false)
                                {

                                    return false;
                                }
                            }
                            // The handle CreateRtProcess returns is replaced by a fresh lookup
                            // with a 20000 ms timeout. Success depends on a process named NCTRT
                            // becoming visible within that time.
                            ntxRtProcess = ntxAPI.CreateRtProcess(ntxLocation, velretorRtPath, null, 4);

                            fLoadState = eLoadSt.WaitforINtimeRtProcess;
                            rootRtProcess = ntxAPI.GetRootRtProcess(ntxLocation);
                            ntxRtProcess = ntxAPI.LookupNtxhandle(rootRtProcess, "NCTRT", 20000);
                        }
                    }
                    return (ntxRtProcess != ntxAPI.NTX_BAD_NTXHANDLE);
                }
                return false;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Returns 1 when NCTRT can't be found, or when the type isn't INtime or the platform is
        /// Windows CE. It returns 0 when NCTRT is found, 2 when the node isn't running, and -1 when
        /// the location is undefined or an INtime call throws. Whatever the lookup returns
        /// overwrites ntxRtProcess, even a bad handle.
        /// </summary>
        public sbyte CheckINtimeRTProcessExited(int iWaitTimeout)
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
            {
                return 1;
            }
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return 1;
            }
            try
            {
                IntPtr rootRtProcess = ntxAPI.NTX_LOCAL;
                if (ntxLocation == ntxAPI.NTX_UNDEFINED_LOCATION)
                {
                    return -1;
                }

                if ((ushort)ntxAPI.GetRtStatus(ntxLocation) == (ushort)ntxAPI.eRtNodeStatus.NTX_RT_NODE_RUNNING)
                {
                    rootRtProcess = ntxAPI.GetRootRtProcess(ntxLocation);
                    ntxRtProcess = ntxAPI.LookupNtxhandle(rootRtProcess, "NCTRT", iWaitTimeout);
                    if (ntxRtProcess == ntxAPI.NTX_BAD_NTXHANDLE)
                    {
                        return 1;
                    }
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Looks the node up by name instead of using ntxLocation, so it doesn't need a prior Init.
        /// Returns false if the node is unknown or the stop call reports an error; on Windows CE it
        /// returns true without doing anything.
        /// </summary>
        public bool StopINtimeNode()
        {
            string nodeName = "NodeA";
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                IntPtr tmpNtxLocation = ntxAPI.GetLocationByName(nodeName);
                if (tmpNtxLocation == ntxAPI.NTX_UNDEFINED_LOCATION)
                {
                    return false;
                }
                ntxAPI.entxError ntxError = ntxAPI.StopLocalRtNode(tmpNtxLocation);
                if (ntxError != ntxAPI.entxError.NTX_ERR_NONE)
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Counts an unknown node the same as a stopped one; only a node that reports running gives
        /// false. Windows CE always returns true.
        /// </summary>
        public bool CheckINtimeNodeStopped()
        {
            string nodeName = "NodeA";
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                IntPtr tmpNtxLocation = ntxAPI.GetLocationByName(nodeName);
                if (tmpNtxLocation == ntxAPI.NTX_UNDEFINED_LOCATION)
                {
                    return true;
                }
                if ((ushort)ntxAPI.GetRtStatus(tmpNtxLocation) != (ushort)ntxAPI.eRtNodeStatus.NTX_RT_NODE_RUNNING)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes one buffer as both request and reply, with the same size for each. Only the
        /// default interface type sends; INtime and LinuxRemote get false and nothing is sent.
        /// </summary>
        public bool TransferData(IntPtr ioStructData, int ioStructSize)
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal && Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
            {
                return TransferData(ioStructData, ioStructData, ioStructSize, ioStructSize);
            }
            return false;
        }

        /// <summary>
        /// Raw-pointer form of the query transfer. It returns false while QueryTransfer is null,
        /// which is the case before the first Init.
        /// </summary>
        public bool TransferData(IntPtr iStructData, IntPtr oStructData, int iStructSize, int oStructSize)
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal && Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
            {
                return (QueryTransfer != null) ? (QueryTransfer.TransferData(iStructData, oStructData, iStructSize, oStructSize)) : false;
            }
            return false;
        }

        /// <summary>
        /// Array transfer on the query channel. Unlike the raw-pointer overloads it isn't limited
        /// by interface type.
        /// </summary>
        public bool TransferData<T>(ref T[] MultiData)
        {
            return (QueryTransfer != null) ? (QueryTransfer.TransferData(ref MultiData)) : false;
        }

        /// <summary>
        /// Sends the struct and gets the reply back into the same variable. It uses the connection
        /// check and this object's MsgTimeout and ResponseTimeout.
        /// </summary>
        public bool TransferData<T>(ref T StructData) where T : struct
        {
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout) : false;
        }

        /// <summary>
        /// Same as the overload above, but the caller decides whether the connection is checked.
        /// </summary>
        public bool TransferData<T>(ref T StructData, bool iCheckConnection) where T : struct
        {
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout) : false;
        }

        /// <summary>
        /// Request and reply can be different struct types; the reply is written into oStructData.
        /// </summary>
        public bool TransferData<Ti, To>(Ti iStructData, ref To oStructData) where Ti : struct where To : struct
        {
            return (QueryTransfer != null) ? (QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout)) : false;
        }

        /// <summary>
        /// Full form: the caller's timeouts replace MsgTimeout and ResponseTimeout.
        /// </summary>
        public bool TransferData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout) where Ti : struct where To : struct
        {
            return (QueryTransfer != null) ? (QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout)) : false;
        }

        /// <summary>
        /// Uses the status channel only when its Init succeeded. Otherwise the same request goes
        /// over the query channel, as on Windows CE or in single-channel mode, and false comes back
        /// only when QueryTransfer is also null.
        /// </summary>
        public bool TransferStatusData<T>(ref T[] MultiData)
        {
            if (fStatusTransferSupport && StatusTransfer != null)
            {
                return StatusTransfer.TransferData(ref MultiData);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData(ref MultiData) : false;
        }

        /// <summary>
        /// Same choice between the status and query channels for a single struct that holds both
        /// request and reply.
        /// </summary>
        public bool TransferStatusData<T>(ref T StructData) where T : struct
        {
            if (fStatusTransferSupport && StatusTransfer != null)
            {
                return StatusTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout) : false;
        }

        public bool TransferStatusData<T>(ref T StructData, bool iCheckConnection) where T : struct
        {
            if (fStatusTransferSupport && StatusTransfer != null)
            {
                return StatusTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout) : false;
        }

        public bool TransferStatusData<Ti, To>(Ti iStructData, ref To oStructData) where Ti : struct where To : struct
        {
            if (fStatusTransferSupport && StatusTransfer != null)
            {
                return StatusTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout) : false;
        }

        /// <summary>
        /// Full status form. The caller's timeouts go to whichever channel is chosen.
        /// </summary>
        public bool TransferStatusData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout) where Ti : struct where To : struct
        {
            if (fStatusTransferSupport && StatusTransfer != null)
            {
                return StatusTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout);
            }
            return (QueryTransfer != null) ? (QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout)) : false;
        }

        /// <summary>
        /// Graph transfers choose the same way: the graph channel when its Init succeeded, the
        /// query channel otherwise. This group has no array overload.
        /// </summary>
        public bool TransferGraphData<T>(ref T StructData) where T : struct
        {
            if (fGraphTransferSupport && GraphTransfer != null)
            {
                return GraphTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout) : false;
        }

        public bool TransferGraphData<T>(ref T StructData, bool iCheckConnection) where T : struct
        {
            if (fGraphTransferSupport && GraphTransfer != null)
            {
                return GraphTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout) : false;
        }

        public bool TransferGraphData<Ti, To>(Ti iStructData, ref To oStructData) where Ti : struct where To : struct
        {
            if (fGraphTransferSupport && GraphTransfer != null)
            {
                return GraphTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? (QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout)) : false;
        }

        /// <summary>
        /// Sends on the graph channel, or on the query channel as fallback, with caller-supplied
        /// timeouts and connection check.
        /// </summary>
        public bool GraphStatusData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout) where Ti : struct where To : struct
        {
            if (fGraphTransferSupport && GraphTransfer != null)
            {
                return GraphTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout) : false;
        }

        /// <summary>
        /// Service transfers use the service channel only when it came up, which never happens in
        /// single-channel mode or on Windows CE; otherwise they use the query channel.
        /// </summary>
        public bool TransferServiceData<T>(ref T StructData) where T : struct
        {
            if (fServiceTransferSupport && ServiceTransfer != null)
            {
                return ServiceTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout) : false;
        }

        public bool TransferServiceData<T>(ref T StructData, bool iCheckConnection) where T : struct
        {
            if (fServiceTransferSupport && ServiceTransfer != null)
            {
                return ServiceTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout) : false;
        }

        public bool TransferServiceData<Ti, To>(Ti iStructData, ref To oStructData) where Ti : struct where To : struct
        {
            if (fServiceTransferSupport && ServiceTransfer != null)
            {
                return ServiceTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout);
            }
            return (QueryTransfer != null) ? (QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout)) : false;
        }

        /// <summary>
        /// Sends on the service channel, or on the query channel as fallback, with caller-supplied
        /// timeouts and connection check.
        /// </summary>
        public bool ServiceStatusData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout) where Ti : struct where To : struct
        {
            if (fServiceTransferSupport && ServiceTransfer != null)
            {
                return ServiceTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout);
            }
            return (QueryTransfer != null) ? QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout) : false;
        }

        /// <summary>
        /// Array collision transfers have no fallback. Without a working collision channel they
        /// return false, which is always the case on LinuxRemote.
        /// </summary>
        public bool TransferCollisionData<T>(ref T[] MultiData)
        {
            return fCollisionTransferSupport ? CollisionTransfer.TransferData(ref MultiData) : false;
        }

        /// <summary>
        /// Unlike the other groups, the fallback calls QueryTransfer directly, so Init must have
        /// created it before any collision struct transfer.
        /// </summary>
        public bool TransferCollisionData<T>(ref T StructData) where T : struct
        {
            if (fCollisionTransferSupport)
            {
                return CollisionTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout);
            }
            return QueryTransfer.TransferData<T, T>(StructData, ref StructData, true, MsgTimeout, ResponseTimeout);
        }

        public bool TransferCollisionData<T>(ref T StructData, bool iCheckConnection) where T : struct
        {
            if (fCollisionTransferSupport)
            {
                return CollisionTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout);
            }
            return QueryTransfer.TransferData<T, T>(StructData, ref StructData, iCheckConnection, MsgTimeout, ResponseTimeout);
        }

        public bool TransferCollisionData<Ti, To>(Ti iStructData, ref To oStructData) where Ti : struct where To : struct
        {
            if (fCollisionTransferSupport)
            {
                return CollisionTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout);
            }
            return QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, true, MsgTimeout, ResponseTimeout);
        }

        public bool TransferCollisionData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout) where Ti : struct where To : struct
        {
            if (fCollisionTransferSupport)
            {
                return CollisionTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout);
            }
            return QueryTransfer.TransferData<Ti, To>(iStructData, ref oStructData, iCheckConnection, iWaitTimeout, iResponseTimeout);
        }

        /// <summary>
        /// Adds a delegate under a method ID, up to 128 entries; once the table is full it returns
        /// false. Registering the same delegate again under the same ID returns true and adds
        /// nothing, while the same delegate under a different ID returns false. Delegates are
        /// matched with ==, which compares target and method.
        /// </summary>
        public bool RegisterCallback(int iFuncID, Delegate iFunction)
        {
            if (NumOfCallbacks >= 128)
            {
                return false;
            }
            lock (CallbackSect)
            {
                for (int i = 0; i < NumOfCallbacks; ++i)
                {
                    if (CallbackList[i].Function == iFunction)
                    {
                        bool Ret = true;
                        if (CallbackList[i].FuncID != iFuncID)
                        {
                            Ret = false;
                        }
                        return Ret;
                    }
                }
                CallbackList[NumOfCallbacks].Function = iFunction;
                CallbackList[NumOfCallbacks].FuncID = iFuncID;
                NumOfCallbacks++;

                return true;
            }
        }

        /// <summary>
        /// Removes the entry that matches both ID and delegate and shifts the later ones down one
        /// slot, keeping their order. Example: with A, B, C, removing B copies C into slot 1 and
        /// NumOfCallbacks drops to 2; slot 2 still holds C but lies outside the live range.
        /// </summary>
        public bool UnregisterCallback(int iFuncID, Delegate iFunction)
        {
            if (NumOfCallbacks == 0)
            {
                return false;
            }
            lock (CallbackSect)
            {
                int i = 0;
                for (i = 0; i < NumOfCallbacks; ++i)
                {
                    if ((CallbackList[i].Function == iFunction) && (CallbackList[i].FuncID == iFuncID))
                    {
                        break;
                    }
                }
                if (i == NumOfCallbacks)
                {
                    return false;
                }
                NumOfCallbacks--;
                for (; i < NumOfCallbacks; ++i)
                {
                    CallbackList[i] = CallbackList[i + 1];
                }

                return true;
            }

        }

        /// <summary>
        /// Current process ID. It is passed to every transfer handler and reused in the
        /// registration messages.
        /// </summary>
        private int MyProcessID;
        private eLoadSt fLoadState;
        /// <summary>
        /// Set when the status channel fails outside INtime. Once set, graph, service and collision
        /// channels aren't opened, and Init registers without callback objects.
        /// </summary>
        private bool SingleChCommMode;
        private TransferHandlerBase QueryTransfer;
        private TransferHandlerBase StatusTransfer;
        private TransferHandlerBase GraphTransfer;
        private TransferHandlerBase ServiceTransfer;
        private TransferHandlerBase CollisionTransfer;
        /// <summary>
        /// Count of live entries in CallbackList, always between 0 and 128. It is changed only
        /// inside the CallbackSect lock.
        /// </summary>
        private int NumOfCallbacks;
        /// <summary>
        /// Keeps CallbackMainLoop running; Close clears it before waking the thread.
        /// </summary>
        private bool CallbackLoopEn;
        private Thread hCallbackThread;
        private IntPtr hCallbackFileMap;
        private IntPtr hCallbackEvent;
        private IntPtr hCallbackReadyEvent;
        /// <summary>
        /// Start of the 1500-byte callback view. It holds an sBuffData header followed by the
        /// parameters of the callback.
        /// </summary>
        private IntPtr pCallbackSharedMem;
        /// <summary>
        /// Lock around CallbackList and NumOfCallbacks. It is shared by the register calls and the
        /// callback thread.
        /// </summary>
        private object CallbackSect;
        private bool fMeasureEnabled;
        /// <summary>
        /// When set, StartMeasure takes DateTime ticks instead of the counter value. Only the
        /// constructor sets it, and it sets it to false.
        /// </summary>
        private bool QueryTimerNotSupport;
        private long startTime;
        private long stopTime;
        /// <summary>
        /// Performance-counter ticks per second, read once in the constructor.
        /// </summary>
        private long freq;
        /// <summary>
        /// Running minimum, maximum and mean duration in microseconds over Numb samples. A minimum
        /// of 0 means no sample has been taken yet.
        /// </summary>
        private double min;
        private double max;
        private double avg;
        private long Numb;
        private bool fRegistering;
        /// <summary>
        /// Set when that channel's Init succeeds. The Transfer*Data methods use these flags to
        /// choose between that channel and the query channel.
        /// </summary>
        private bool fStatusTransferSupport;
        private bool fGraphTransferSupport;
        private bool fServiceTransferSupport;
        private bool fCollisionTransferSupport;

        #region Measurement
        /* Measurement */
        /****************************************************************/
        private void StartMeasure()
        {
            // Takes the start stamp from the performance counter when measuring is on. If
            // QueryTimerNotSupport is set, DateTime ticks then overwrite it.
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
            {
                if (fMeasureEnabled)
                {
                    Win32API.QueryPerformanceCounter(out startTime);
                }
                if (QueryTimerNotSupport)
                {
                    startTime = DateTime.Now.Ticks;
                }
            }
        }
        private void StopMeasure()
        {
            // Folds one duration into min, max and the running mean. Example: a mean of 10 over 3
            // samples and a new 14 give (30 + 14) / 4 = 11, and Numb becomes 4. Because 0 counts
            // as unset, the first sample always becomes min.
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
            {
                if (fMeasureEnabled)
                {
                    Win32API.QueryPerformanceCounter(out stopTime);
                    double Duration = getDuration();
                    if (Duration < min || min == 0)
                    {
                        min = Duration;
                    }
                    if (max < Duration)
                    {
                        max = Duration;
                    }
                    avg = ((avg * Numb) + Duration) / (++Numb);
                }
            }
        }
        /// <summary>
        /// Converts counter ticks to microseconds; freq / 1000000 is whole ticks per microsecond.
        /// Example: freq 10000000 gives 10, so 250 ticks become 25 µs.
        /// </summary>
        private double getDuration()
        {
            return (((double)(stopTime - startTime)) / ((double)(freq / 1000000)));
        }
        /// <summary>
        /// Writing 0 makes the next measured duration the new minimum.
        /// </summary>
        public double TimMin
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
        public double TimMax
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
        /// <summary>
        /// Writing this doesn't reset Numb, so the next sample is averaged against the old count.
        /// </summary>
        public double TimAvg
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
        /// Switches the counter stamps and statistics in StartMeasure and StopMeasure on or off.
        /// </summary>
        public bool MeasureEnabled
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
        /// <summary>
        /// Forwards the query handler's connection state. QueryTransfer must exist, so Init must
        /// have run at least once.
        /// </summary>
        public bool Connected
        {
            get
            {
                return QueryTransfer.Connected;
            }
        }
        #endregion

        #region Callback
        /* Callback function */
        /****************************************************************/

        private void DecodeAndCallback()
        {
            // The block starts with an sBuffData header whose MethodID selects the callback. The
            // parameters follow right after it, at pCallbackSharedMem plus the header's marshalled
            // size.
            InterfaceConfig.sBuffData ResponseData = (InterfaceConfig.sBuffData)Marshal.PtrToStructure(pCallbackSharedMem, typeof(InterfaceConfig.sBuffData));

            var tmpCmdStructAdd = ((IntPtr)((long)pCallbackSharedMem + Marshal.SizeOf(ResponseData)));


            // Every entry whose ID matches is called, so several delegates can receive one
            // message. Holding the lock stops register and unregister calls from changing the list
            // during the calls.
            lock (CallbackSect)
            {
                for (int i = 0; i < NumOfCallbacks; ++i)
                {
                    if (CallbackList[i].FuncID == ResponseData.MethodID)
                    {
                        CallbackInternal.SelectAndCall(ResponseData.MethodID, tmpCmdStructAdd, CallbackList[i].Function);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on CallbackMainLoopThread. Both events are manual-reset, so the wake event is reset
        /// by hand before decoding, and the ready event is set once the block has been read.
        /// CallbackLoopEn is checked again after the wait so that Close can wake the thread without
        /// causing a dispatch.
        /// </summary>
        private void CallbackMainLoop()
        {
            while (CallbackLoopEn)
            {
                Win32API.WaitForSingleObject(hCallbackEvent, -1);
                if (CallbackLoopEn)
                {
                    Win32API.ResetEvent(hCallbackEvent);
                    DecodeAndCallback();
                    Win32API.SetEvent(hCallbackReadyEvent);
                }
            }

        }
        #endregion

        /// <summary>
        /// Builds the registration message: a header with IPC_AP_REG_CALLBACK and two parameters,
        /// the process ID as an input Int32 and a one-byte return slot. It is copied to unmanaged
        /// memory and sent over the query channel as one in/out buffer. The result and any reply
        /// are discarded before the buffer is freed.
        /// </summary>
        private void RegProcToServer()
        {
            InterfaceConfig.sProcessRegLocal RegistData = new InterfaceConfig.sProcessRegLocal
            {
                MethodID = new InterfaceConfig.sBuffData
                {
                    MethodID = (uint)InterfaceConfig.eIPC_MethodID_local.IPC_AP_REG_CALLBACK,
                    NumOfParams = 2
                },
                ProcId_Data = Process.GetCurrentProcess().Id,
                ProcId_Head = new InterfaceConfig.sParData
                {
                    Dir = InterfaceConfig.eDataDir.d_in,
                    Length = Marshal.SizeOf<Int32>(new Int32())
                },
                Return_Data = 0,
                Return_Head = new InterfaceConfig.sParData
                {
                    Dir = InterfaceConfig.eDataDir.d_ret,
                    Length = Marshal.SizeOf<byte>(new byte())
                }
            };

            // Windows CE sends nothing. INtime and LinuxRemote build the buffer but skip the send.
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                int size = Marshal.SizeOf(RegistData);
                IntPtr A = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr<InterfaceConfig.sProcessRegLocal>(RegistData, A, false);
                if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal && Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                {
                    TransferData(A, size);
                }
                Marshal.FreeHGlobal(A);
            }
        }

        /// <summary>
        /// Same message with IPC_AP_UNREG_CALLBACK. Close calls this on every run, including when
        /// no registration was sent or QueryTransfer is still null.
        /// </summary>
        private void UnregProcToServer()
        {
            InterfaceConfig.sProcessRegLocal RegistData = new InterfaceConfig.sProcessRegLocal
            {
                MethodID = new InterfaceConfig.sBuffData
                {
                    MethodID = (uint)InterfaceConfig.eIPC_MethodID_local.IPC_AP_UNREG_CALLBACK,
                    NumOfParams = 2
                },
                ProcId_Data = Process.GetCurrentProcess().Id,
                ProcId_Head = new InterfaceConfig.sParData
                {
                    Dir = InterfaceConfig.eDataDir.d_in,
                    Length = Marshal.SizeOf<Int32>(new Int32())
                },
                Return_Data = 0,
                Return_Head = new InterfaceConfig.sParData
                {
                    Dir = InterfaceConfig.eDataDir.d_ret,
                    Length = Marshal.SizeOf<byte>(new byte())
                }
            };

            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                int size = Marshal.SizeOf(RegistData);
                IntPtr A = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr<InterfaceConfig.sProcessRegLocal>(RegistData, A, false);
                if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal && Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                {
                    TransferData(A, size);
                }
                Marshal.FreeHGlobal(A);
            }
        }
    }
}
