/*
 * Runs the startup of the real-time side: a background thread starts the communication interface,
 * maps network drives for remote setups, and then reports that loading is done. Progress lives in
 * static fields (the requested load step, the progress values and the load text), which
 * GetRtLoadState and the optional internal load window read while the start thread runs.
 * RtProcessLoaded is reset when StartRtLoadProcess begins and set when the start ends, on both the
 * success and the failure path, so callers of WaitForRtLoadEndEvent must read RtLoaded afterwards.
 * Events are raised through AutoRefresh.MainControl.Invoke when a main control exists, and
 * directly otherwise. AbortRtLoad sets Exiting, which ends the retry loops that test it.
 */
using INtime;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace AlnoTo.Common
{
    public static class SystemStart
    {

        /// <summary>
        /// Set while a start is in progress. Only the success path of SystemStartThreadMain clears
        /// it, so StartRtLoadProcess refuses a second start until that path has ended.
        /// </summary>
        private static System.Threading.Thread hRtStartThread = null;
        private static Thread hShowWindowThread = null;

        /// <summary>
        /// Released when a start sequence ends, whether it succeeded or failed, and reset again by
        /// each new start.
        /// </summary>
        private static ManualResetEvent RtProcessLoaded = new ManualResetEvent(false);

        /// <summary>
        /// Passed to Interface.Init. For the local INtime type it also makes the init loop try only
        /// once.
        /// </summary>
        private static bool DoStartRt = false;

        /// <summary>
        /// The last load state shown for the local type, so GetRtStartState can tell a new state
        /// from a repeated one.
        /// </summary>
        private static CommInterface.eLoadSt  LastLoadState = CommInterface.eLoadSt.NoLoad;
        /// <summary>
        /// End time, in DateTime ticks, of the countdown that the load text shows during the
        /// location lookup.
        /// </summary>
        private static long                               INtimeLocWaitEndTim = 0;
        
        /// <summary>
        /// True while RtStartingThreadMain runs. RefreshLoadState then shows the start-step text
        /// with a marquee bar instead of the loader's progress values.
        /// </summary>
        private static bool RtStartingState = false;

        private static string fINtimeVersion = "";


        private static int                                      ProgressbarMaxVal = 10;   // DEFVAL: 10
        private static int                                      ProgressbarVal = 0;       // DEFVAL:  0
        private static string                                   ActLoadString = "";
        private static string                                   fRtLoadErrorMessage = "";
        private static bool                                     ProgressbarMarquee = true;
        private static AlnoTo.Direct.Common.SystemStart.eRTModule ActLoadTextId = Direct.Common.SystemStart.eRTModule.NoActiveModule;
        
        /// <summary>
        /// Set only after a successful start and remap. Waiters released by RtProcessLoaded read it
        /// to tell success from failure.
        /// </summary>
        private static bool   fRtLoaded = false;

        private static bool   DoClose = false;
        private static bool   fCheckConnection = true;        // DEFVAL: true

        /// <summary>
        /// The requested load step: 1 is init, 2 is reading paths, 3 and 5 are mapping, 4 is
        /// waiting for the connection and 12 is missing names. GetRtStartState turns it into text
        /// and copies it into fLoadStep.
        /// </summary>
        private static int    fLoadStepReq = 0;

        private static int    fLoadStep = 0;

        private static bool   RegAppOldVal = false;

        /// <summary>
        /// Volatile because AbortRtLoad writes it from another thread while the start thread polls
        /// it in its loops.
        /// </summary>
        private static volatile bool    Exiting = false;

        private static string RemoteName = "";
        private static string Localname = "";
        private static string LocalProgName = "";
        private static string RemoteProgName = "";
        /// <summary>
        /// MapError holds the last result of a map call and LastMapError the code GetRtStartState
        /// last reported, so a changed code rebuilds the message and appends its error text once.
        /// </summary>
        private static uint   LastMapError = 0;
        private static uint   MapError = 0;
        private static bool   Res = false;
        private static bool   fRemapSuccess = false;


        private static bool fShowRtLoadProcessState = true;

        /// <summary>
        /// The modal load window. It lives on its own thread, so other threads reach it only
        /// through Invoke.
        /// </summary>
        private static RtLoadState InternalLoadWindow = null;

        private delegate int RefreshDisplayDelegate();


        public static bool ShowRtLoadProcessState
        {
            get { return fShowRtLoadProcessState; }
            set { fShowRtLoadProcessState = value; }
        }

        /// <summary>
        /// Blocks with no timeout until RtProcessLoaded is set. A true return only means the wait
        /// ended, not that loading succeeded.
        /// </summary>
        public static bool WaitForRtLoadEndEvent()
        {
            return RtProcessLoaded.WaitOne();
        }

        /// <summary>
        /// Only requests the stop, which loops see on their next check. SystemStartThreadMain
        /// clears the flag when it begins, so a call made before that thread runs has no effect.
        /// </summary>
        public static void AbortRtLoad()
        {
            Exiting = true;
        }

        public static string INtimeVersion
        {
            get { return fINtimeVersion; }
        }
        /// <summary>
        /// Queries the version only for the local INtime type. Returns true when the API call
        /// returns 0, and false for other types or on any exception.
        /// </summary>
        private static bool GetINtimeVersion()
        {
            bool lRes = false;

            if (AlnoTo.Interface.CommInterfaceType == AlnoTo.Interface.eVELRETORRtType.INtimeLocal)
            {
                try
                {
                    string lErrText = "";
                    
                    lRes = (ntxAPI.GetINtimeVersion(ref fINtimeVersion, ref lErrText) == 0);
                }
                catch
                {
                    lRes = false;
                }
            }
            else
            {
                return false;
            }

            return lRes;
        }

        public static bool RtLoaded
        {
            get { return fRtLoaded; }
        }
        public static bool RemapSuccess
        {
            get { return fRemapSuccess; }
        }

        public static int LoadStepReq
        {
            get { return fLoadStepReq; }
        }
        public static int LoadStep
        {
            get { return fLoadStep; }
        }

        public delegate void LoadStateChangedDelegate(bool iProgressbarMarquee, int iProgressBarVal, int iProgressBarMaxVal, string iLoadString, EventArgs e);
        private static LoadStateChangedDelegate _rLoadStateChanged;
        public static event LoadStateChangedDelegate LoadStateChanged
        {
            add { _rLoadStateChanged += value; }
            remove { _rLoadStateChanged -= value; }
        }
        /// <summary>
        /// Invoke runs the handlers on the main control's thread and waits for them. Any exception,
        /// from a handler or from Invoke, is swallowed so that a UI failure cannot stop the start
        /// thread.
        /// </summary>
        private static void LoadStateChangedFire(bool iProgressbarMarquee, int iProgressBarVal, int iProgressBarMaxVal, string iLoadString, EventArgs e)
        {
            try
            {
                if (_rLoadStateChanged != null)
                {
                    if (AutoRefresh.MainControl != null)
                    {
                        AutoRefresh.MainControl.Invoke(_rLoadStateChanged, new object[] { iProgressbarMarquee, iProgressBarVal, iProgressBarMaxVal, iLoadString, new EventArgs() });
                    }
                    else
                    {
                        _rLoadStateChanged(iProgressbarMarquee, iProgressBarVal, iProgressBarMaxVal, iLoadString, new EventArgs());
                    }
                }
            }
            catch
            {
            }
        }


        public delegate void SystemLoadedDelegate(EventArgs e);
        private static SystemLoadedDelegate _rSystemLoaded;
        public static event SystemLoadedDelegate SystemLoaded
        {
            add { _rSystemLoaded += value; }
            remove { _rSystemLoaded -= value; }
        }
        /// <summary>
        /// Uses the same marshalling and exception swallowing as LoadStateChangedFire.
        /// </summary>
        private static void SystemLoadedFire()
        {
            try
            {
                if (_rSystemLoaded != null)
                {
                    if (AutoRefresh.MainControl != null)
                    {
                        AutoRefresh.MainControl.Invoke(_rSystemLoaded, new object[] { new EventArgs() });
                    }
                    else
                    {
                        _rSystemLoaded(new EventArgs());
                    }
                }
            }
            catch
            {
            }
        }


        public delegate void SystemStartErrorDelegate(bool iExitProcess, string iErrorString, EventArgs e);
        private static SystemStartErrorDelegate _rSystemStartError;
        public static event SystemStartErrorDelegate SystemStartError
        {
            add { _rSystemStartError += value; }
            remove { _rSystemStartError -= value; }
        }
        /// <summary>
        /// Its only caller passes the Exiting flag as iExitProcess, so the value is true whenever
        /// this event comes from a failed start.
        /// </summary>
        private static void SystemStartErrorFire(bool iExitProcess, string iErrorString)
        {
            try
            {
                if (_rSystemStartError != null)
                {
                    if (AutoRefresh.MainControl != null)
                    {
                        AutoRefresh.MainControl.Invoke(_rSystemStartError, new object[] { iExitProcess, iErrorString, new EventArgs() });
                    }
                    else
                    {
                        _rSystemStartError(iExitProcess, iErrorString, new EventArgs());
                    }
                }
            }
            catch
            {
            }
        }


        public delegate void OpenLoadWindowRequestDelegate(EventArgs e);
        private static OpenLoadWindowRequestDelegate _rOpenLoadWindowRequest;
        public static event OpenLoadWindowRequestDelegate OpenLoadWindowRequest
        {
            add { _rOpenLoadWindowRequest += value; }
            remove { _rOpenLoadWindowRequest -= value; }
        }

        
        /// <summary>
        /// Refreshes the load state first, then copies the shared fields out. Returns false when
        /// the loader status can't be read or reports completion, which tells a polling caller to
        /// stop.
        /// </summary>
        public static bool GetRtLoadState(ref bool oProgressbarMarquee, ref int oProgressBarVal, ref int oProgressBarMaxVal, ref string oLoadString)
        {
            // NOTE:
            // Progress Bar [ProgressbarVal / ProgressbarMaxVal] should be in range of [5% ... 90%]
            // to let the internal load-window and the Application-Loading-Progress-Dialog 
            // of AlnoTo-component work together nice and smoothly. 

            bool lRes = RefreshLoadState();

            oProgressbarMarquee = ProgressbarMarquee;
            oProgressBarVal = ProgressbarVal;
            oProgressBarMaxVal = ProgressbarMaxVal;
            oLoadString = ActLoadString;

            return lRes;
        }
        /// <summary>
        /// The state has two sources. While RtStartingState is true, GetRtStartState supplies the
        /// text and the bar runs as a marquee. Afterwards the loader status supplies the module id,
        /// the progress value and the maximum. The module id selects a localized text: for example,
        /// id 7 looks up "RT_LOAD007" and gets "..." appended, and an id with no resource gives
        /// "Loading module 7...".
        /// </summary>
        private static bool RefreshLoadState()
        {
            if (RtStartingState == true)
            {
                ProgressbarMarquee = true;

                // GetRtStartState writes only when something changed, so ActLoadString keeps its
                // previous text in between.
                GetRtStartState(ref ActLoadString);
            }
            else
            {
                ProgressbarMarquee = false;

                ActLoadTextId = Direct.Common.SystemStart.eRTModule.NoActiveModule;

                int lLdr_State = 0, lLdr_Reserved = 0;
                // A negative status is treated as an error and leaves ActLoadString unchanged.
                if (Direct.Common.SystemStart.GetRtLoader_Status(ref ActLoadTextId,
                                                                    ref ProgressbarVal,
                                                                    ref lLdr_State,
                                                                    ref ProgressbarMaxVal,
                                                                    ref lLdr_Reserved
                                                                  ) < 0)
                {
                    // error
                    return false;
                }

                object lObj = Language.ResourceManager.GetObject("RT_LOAD" + ((int)ActLoadTextId).ToString().PadLeft(3, '0'), Language.Culture);

                if(lObj!=null)
                { 
                    ActLoadString = (string)lObj;
                    
                    // Completed stores its text and then returns false, which ends
                    // RefreshLoadStateMain's loop.
                    if (ActLoadTextId != Direct.Common.SystemStart.eRTModule.Completed)
                        ActLoadString += "...";
                    else
                        return false;  // completed
                }
                else
                    ActLoadString = "Loading module " + ((int)ActLoadTextId).ToString() + "...";
            }

            return true;
        }

        /// <summary>
        /// Polls every 60 ms until a refresh returns false, or until the start phase is over and
        /// ProgressbarVal has reached ProgressbarMaxVal, then sets RtProcessLoaded. With the
        /// defaults of 0 and 10 the loop keeps running until the loader supplies values. An
        /// exception skips the Set call.
        /// </summary>
        private static void RefreshLoadStateMain()
        {
            try
            {
                while (ProgressbarMaxVal > ProgressbarVal ||
                       RtStartingState == true)
                {
                    if (RefreshLoadState() == false) break;

                    Thread.Sleep(60);
                }

                RtProcessLoaded.Set();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Returns true only when a new start thread was launched, and false if one is still
        /// referenced or anything throws. The open-window request is raised, and the internal
        /// window thread started, before the start thread begins, so listeners can open their
        /// window before the first progress.
        /// </summary>
        public static bool StartRtLoadProcess(bool iDoStartRt)
        {
            try
            {
                if (hRtStartThread == null)
                {
                    fRtLoaded = false;

                    // Reset before the thread starts, so waiters block for this run rather than
                    // returning on an earlier Set.
                    RtProcessLoaded.Reset();
                    
                    DoStartRt = iDoStartRt;

                    hRtStartThread = new Thread(new System.Threading.ThreadStart(SystemStartThreadMain));

                    if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                        hRtStartThread.Name = "VELRETOR204_Init";
                    else
                        hRtStartThread.Name = "VELRETOR202_Connect";

                    hRtStartThread.Priority = ThreadPriority.Normal;
                    // A background thread, so a start still in progress doesn't keep the process
                    // alive at exit.
                    hRtStartThread.IsBackground = true;


                    if(_rOpenLoadWindowRequest!=null)
                    {
                        if (AutoRefresh.MainControl != null)
                        {
                            AutoRefresh.MainControl.Invoke(_rOpenLoadWindowRequest, new object[] { new EventArgs() });
                        }
                        else
                        {
                            _rOpenLoadWindowRequest(new EventArgs());
                        }
                    }

                    // The internal window is shown only when ShowRtLoadProcessState is true and no
                    // window thread is alive.
                    if (fShowRtLoadProcessState)
                    {
                        if (hShowWindowThread == null)
                        {
                            hShowWindowThread = new Thread(new System.Threading.ThreadStart(ShowInternalLoadWindowMain));
                            hShowWindowThread.Name = "ShowInternalWindowThread"; 
                            hShowWindowThread.Start();
                        }
                    }

                    hRtStartThread.Start();

                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// ShowDialog keeps this thread in the window's modal loop until the window closes. The
        /// thread then disposes the window and clears both fields, which lets a later start show a
        /// new one.
        /// </summary>
        private static void ShowInternalLoadWindowMain()
        {
            if (InternalLoadWindow == null)
            {
                InternalLoadWindow = new RtLoadState();
                InternalLoadWindow.TopMost = true;
                InternalLoadWindow.ShowDialog();
                InternalLoadWindow.Dispose();
                InternalLoadWindow = null;
            }

            hShowWindowThread = null;
        }


        /// <summary>
        /// Runs the start steps, then takes one of two paths. On failure it shows the error in the
        /// internal window, or raises SystemStartError when there is none, and then releases
        /// waiters. On success it reads the INtime version, leaves the starting state, remaps the
        /// drive and sets fRtLoaded, then releases waiters before raising SystemLoaded.
        /// </summary>
        private static void SystemStartThreadMain()
        {
            // Cleared here, so each run begins with no pending abort.
            Exiting = false;
            DoClose = false;
            RtStartingState = true;

            RtStartingThreadMain();


            if (Exiting)
            {
                string ErrMsg = "";

                // The message is filled only when the failure happened in load step 1. In any
                // other step it stays empty.
                if (LoadStepReq == 1)
                    ErrMsg = VELRETORInternal.Interface.LoadState + " error.\r\nApplication terminating.";

                if (InternalLoadWindow != null)
                {
                    // The window may be closing on its own thread meanwhile, so a failed call
                    // must not end this thread before the waiters are released.
                    try
                    {
                        // Each call runs on the window's thread. This first one brings the window
                        // to the front so the message box shown next isn't hidden behind other
                        // windows.
                        InternalLoadWindow.Invoke((Func<int>)(delegate()
                        {
                            InternalLoadWindow.TopMost = true;

                            return 0;
                        }));

                        InternalLoadWindow.Invoke((Func<DialogResult>)(delegate()
                        {
                            // The message box is owned by the load window, and Invoke waits until
                            // the user confirms it.
                            return MessageBox.Show(InternalLoadWindow, ErrMsg, "AlnoTo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }));

                        // Closing on the window thread ends its modal loop. That thread then
                        // disposes the window and clears the field.
                        InternalLoadWindow.Invoke((Func<int>)(delegate()
                        {
                            InternalLoadWindow.Close();

                            return 0;
                        }));
                    }
                    catch
                    {
                    }
                }
                else
                {
                    SystemStartErrorFire(Exiting, ErrMsg);
                }

                RtProcessLoaded.Set();
            }
            else
            {
                GetINtimeVersion();

                // Cleared before the remap, so RefreshLoadState switches from the start-step text
                // to the loader's progress values.
                RtStartingState = false;

                RemapThreadMain();

                fRtLoaded = true;

                // Waiters are released before SystemLoaded is raised. With the opposite order, a
                // main thread blocked in WaitForRtLoadEndEvent could never process the Invoke in
                // SystemLoadedFire.
                RtProcessLoaded.Set();

                SystemLoadedFire();

                // Cleared last, so a new start can begin only after the whole success path has
                // finished.
                hRtStartThread = null;
            }
        }


        /// <summary>
        /// For the local INtime type, retries Init every 100 ms, or tries once when DoStartRt is
        /// set. Other types retry Init regardless of DoStartRt, then optionally wait for the
        /// connection. Unless the type is LinuxRemote, they then read the drive names and map the
        /// remote data and program directories. Each failure path leaves Exiting true, which
        /// SystemStartThreadMain reads. An exception also stores its text in fRtLoadErrorMessage.
        /// </summary>
        private static void RtStartingThreadMain()
        {
            try
            {
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                {
                    fLoadStepReq = 1;

                    bool lRes = false;

                    while (lRes == false && Exiting == false)
                    {
                        lRes = VELRETORInternal.Interface.Init(DoStartRt);

                        // With DoStartRt set, a single Init attempt decides the outcome.
                        if (DoStartRt) break;

                        Thread.Sleep(100);
                    }

                    if (lRes)
                    {
                        DoClose = true;
                    }
                    else
                    {
                        Exiting = true;
                    }

                }
                else
                {


                    fLoadStepReq = 1;

                    bool lRes1 = false;

                    while (lRes1 == false && Exiting == false)
                    {
                        lRes1 = VELRETORInternal.Interface.Init(DoStartRt);

                        Thread.Sleep(100);
                    }

                    // This loop ends only on success or abort, so Exiting here can come only from
                    // AbortRtLoad.
                    if (Exiting) return;

                    // The wait loop below checks Connected and Exiting with no pause between
                    // checks.
                    if (fCheckConnection)
                    {
                        fLoadStepReq = 4;

                        while (VELRETORInternal.Interface.Connected == false && Exiting == false) ;
                    }

                    if (Exiting) return;


                    if (Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
                    {
                        fLoadStepReq = 2;

                        Localname = "";
                        LocalProgName = "";
                        RemoteName = "";

                        TryToGetPath(ref Localname, Interface.eDirType.LocalDrive, -1);
                        // LocalProgName gets 3 tries. The other two names use TryToGetPath's
                        // handling for a count that is not positive.
                        TryToGetPath(ref LocalProgName, Interface.eDirType.LocalProgDriver, 3);
                        TryToGetPath(ref RemoteName, Interface.eDirType.ServerName, -1);

                        if (RemoteName.Length > 0)
                        {
                            // Must run before RemoteName is extended, because both names derive
                            // from the server name: a server name X gives "Xsc2" here and "Xsc1"
                            // on the next line.
                            RemoteProgName = RemoteName + "sc2";
                            RemoteName = RemoteName + "sc1";
                        }

                        // Missing names set step 12 and hold the thread until Exiting is set
                        // elsewhere, so the error text stays visible until AbortRtLoad is called.
                        if (RemoteName.Length == 0 || Localname.Length == 0 || Localname == "\\")
                        {
                            fLoadStepReq = 12;
                            while (Exiting == false) Thread.Sleep(100);

                            return;
                        }



                        if (Exiting) return;

                        fLoadStepReq = 3;


                        //-- check drive name ----------------------------------------------------
                        lRes1 = false;
                        // TryToGetPath has turned any ":\" into ":", so the backslash is added
                        // back for the drive type query: "Z:" is queried as "Z:\".
                        Win32API.eDriveType lDrvType = Win32API.GetDriveType(Localname + "\\");
                        // A drive letter that exists and has a known type other than remote ends
                        // the start with an invalid drive message, and no mapping onto it is
                        // attempted.
                        if (lDrvType != Win32API.eDriveType.REMOTE && System.IO.Directory.Exists(Localname) && lDrvType != Win32API.eDriveType.UNKNOWN)
                        {
                            fRtLoadErrorMessage = "Invalid Drive name: \"" + Localname + "\"\r\n";

                            DoClose = true;
                            Exiting = true;
                            return;
                        }

                        if (TryToMapRemoteDir(Localname, RemoteName, "", "") != 0)
                        {
                            DoClose = true;
                            Exiting = true;
                            return;
                        }

                        // The program directory is mapped only when a name other than a bare
                        // backslash was returned.
                        if (LocalProgName.Length > 0 && LocalProgName != "\\")
                        {
                            fLoadStepReq = 5;

                            if (TryToMapRemoteDir(LocalProgName, RemoteProgName, "", "") != 0)
                            {
                                DoClose = true;
                                Exiting = true;
                                return;
                            }
                        }

                        if (Exiting) return;
                    }


                    DoClose = true;
                }
            }
            catch(Exception ex)
            {
                fRtLoadErrorMessage = "VELRETORCommInit exception: " + ex;
                Exiting = true;
            }
        }

        /// <summary>
        /// Reads one path from the interface, polling every 50 ms. The try budget is iMaxTryCount,
        /// or 3 when that is not positive. A try is used up only when a call returns an empty name,
        /// and with a non-positive count only when that call also succeeded. So with a non-positive
        /// count, failed calls never use up tries and polling goes on until a call succeeds.
        /// Returns false for the local INtime type without calling the interface.
        /// </summary>
        private static bool TryToGetPath(ref string oName, Interface.eDirType iDirType, sbyte iMaxTryCount)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return false;
            }
            
            sbyte lTryCount = 3;
            if (iMaxTryCount > 0) lTryCount = iMaxTryCount;

            bool lRes = false;
            do
            {
                lRes = Interface.GetPathCE(ref oName, iDirType);
                if (lRes || iMaxTryCount > 0)
                {
                    if (oName == "")
                    {
                        lTryCount--;
                    }
                }
                Thread.Sleep(50);
            }
            while ((lRes == false || oName == "") && lTryCount > 0);

            // Drive roots are stored without the trailing backslash: "Z:\" becomes "Z:".
            if (oName.EndsWith(":\\")) oName = oName.Replace(":\\", ":");

            return oName.Length > 0;
        }

        /// <summary>
        /// Maps iRemoteName onto iLocalDrive, retrying every 200 ms until the map result is 0 or
        /// Exiting is set. Returns 0 on success, uint.MaxValue for the local INtime type, and
        /// otherwise the last map code. Callers treat any nonzero value as failure.
        /// </summary>
        private static uint TryToMapRemoteDir(string iLocalDrive, string iRemoteName,
                                                                  string iUsr, string iPsw)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                return uint.MaxValue;
            }
            
            bool lRes = false;
            uint lMapRes = 0, lUnmapRes = 0;
            bool lWindowsNetworkingWasRestarted = false;

            string lRmtName = "";

            while (lRes == false && Exiting == false)
            {
                try
                {
                    lMapRes = Win32API.MapRemoteDir(iRemoteName, iLocalDrive, iUsr, iPsw);

                    // A bad device ends the attempt at once and its code is returned.
                    if (lMapRes == 1200)  // ERROR_BAD_DEVICE
                    {
                        fRtLoadErrorMessage = "Invalid Drive: \"" + iLocalDrive + "\"\r\n";
                        lRes = false;
                        break;
                    }
                    else
                        if (lMapRes == 1202 || // ERROR_DEVICE_ALREADY_REMEMBERED
                            lMapRes == 85   || // ERROR_ALREADY_ASSIGNED 
                            lMapRes == 1920)   // ERROR_DRIVE_EXISTS
                    {
                        // => Check contents!

                        if (Win32API.GetRemoteDir(iLocalDrive, ref lRmtName) == 0 &&
                            lRmtName == iRemoteName)
                        {
                            // An existing mapping counts as success when it points at the wanted
                            // share and the drive has subdirectories, has files or still exists.
                            // lMapRes is then set to 0 for the return.
                            string[] lDirs = System.IO.Directory.GetDirectories(iLocalDrive);
                            if (lDirs.Length > 0)
                            {
                                lRes = true;
                                lMapRes = 0;
                                break;
                            }
                            else
                            {
                                string[] lFiles = System.IO.Directory.GetFiles(iLocalDrive);
                                if (lFiles.Length > 0 || System.IO.Directory.Exists(iLocalDrive))
                                {
                                    lRes = true;
                                    lMapRes = 0;
                                    break;
                                }
                            }
                        }



                        // If that check fails, an existing remote mapping is removed once. Later
                        // rounds only retry the map call.
                        if (!lWindowsNetworkingWasRestarted)
                        {
                            Win32API.eDriveType lDrvType = Win32API.GetDriveType(iLocalDrive + "\\");

                            if (lDrvType == Win32API.eDriveType.REMOTE)
                            {
                                lUnmapRes = Win32API.UnmapRemoteDir(iLocalDrive);
                            }

                            lWindowsNetworkingWasRestarted = true;
                        }
                        
                    }
                }
                catch
                {
                }

                // Recorded for GetRtStartState, which reports a changed code in the load text.
                MapError = lMapRes;

                lRes = (lMapRes == 0);

                Thread.Sleep(200);
            }

            return lMapRes;
        }

       
        /// <summary>
        /// For the local INtime type, the text is the loader state's name, plus a seconds countdown
        /// during the location lookup: 18000000 ticks is 1.8 s, so integer division shows "1 s" and
        /// then "0 s", and the count can go below zero. For other types, the text follows
        /// fLoadStepReq and is rebuilt only when the step, the registering flag or the map error
        /// has changed.
        /// </summary>
        private static void GetRtStartState(ref string oMessage)
        {
            if (AlnoTo.Interface.CommInterfaceType == AlnoTo.Interface.eVELRETORRtType.INtimeLocal)
            {
                CommInterface.eLoadSt lLdSt = VELRETORInternal.Interface.LoadState;

                if (LastLoadState != lLdSt)
                {
                    if (lLdSt == CommInterface.eLoadSt.LookupINtimeLocation)
                    {
                        INtimeLocWaitEndTim = DateTime.Now.Ticks + 18000000;
                    }

                    oMessage = lLdSt.ToString();
                    LastLoadState = lLdSt;
                }
                else
                {
                    if (LastLoadState == CommInterface.eLoadSt.LookupINtimeLocation)
                    {
                        // The countdown is appended only while the state stays unchanged, so it
                        // refreshes on every poll.
                        oMessage = lLdSt.ToString() + " " + (((INtimeLocWaitEndTim - DateTime.Now.Ticks) / 10000000).ToString()) + " s";
                    }
                }
            }
            else
            {
                if (LoadStep != fLoadStepReq ||
                    RegAppOldVal != VELRETORInternal.Interface.RegisteringApp ||
                    MapError != LastMapError)
                {
                    switch (fLoadStepReq)
                    {
                        case 1: if (VELRETORInternal.Interface.RegisteringApp)
                                    oMessage = "Registering application...";
                                else
                                    oMessage = "Waiting for VELRETORCommTray...";
                            break;
                        case 2: oMessage = "Connecting to remote directory...";
                            break;
                        case 3: oMessage = "Mapping \"" + RemoteName + "\" to \"" + Localname + "\"...";
                            break;
                        case 4: oMessage = "Waiting for VELRETOR204rt connection...";
                            break;
                        case 5: oMessage = "Mapping \"" + RemoteProgName + "\" to \"" + LocalProgName + "\"...";
                            break;

                        case 12: oMessage = "Mapping name error! (\"" + RemoteName + "\" \"" + Localname + "\"";
                            break;
                        case 15: oMessage = "Mapping name error! (\"" + RemoteProgName + "\" \"" + LocalProgName + "\"";
                            break;
                    }


                    RegAppOldVal = VELRETORInternal.Interface.RegisteringApp;
                    // Copying the request into fLoadStep marks it as shown, so the text isn't
                    // rebuilt on every poll.
                    fLoadStep = fLoadStepReq;

                    // Each time the code changes, a nonzero code appends its system error text to
                    // fRtLoadErrorMessage.
                    if (MapError != 0)
                        fRtLoadErrorMessage += "\r\nLast error: (" + MapError + ") " + new Win32Exception((int)MapError).Message;

                    LastMapError = MapError;
                }
            }
        }


        /// <summary>
        /// After a successful start, maps the server share onto the remote side's local path again.
        /// It polls every 50 ms until the path and the server name are available, then retries the
        /// map every 200 ms. For the four listed codes it keeps an existing mapping only if that
        /// mapping points at the share and has subdirectories; otherwise it unmaps the drive before
        /// the next try. fRemapSuccess is set only when the loop ends without Exiting.
        /// </summary>
        private static void RemapThreadMain()
        {
            try
            {
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal ||
                    Interface.CommInterfaceType == Interface.eVELRETORRtType.LinuxRemote)
                {
                    // re-mapping not possible in Local mode
                    return;
                }

                string lRdrLocal = "";
                // This wait, like the one for the server name, does not check Exiting.
                while (Interface.GetRemotePathCE(ref lRdrLocal) == false)
                {
                    Thread.Sleep(50);
                }
                if (lRdrLocal.EndsWith(":\\")) lRdrLocal = lRdrLocal.Replace(":\\", ":");




                string lRdrServ = "";
                while (Interface.GetRemoteServerName(ref lRdrServ) == false)
                {
                    Thread.Sleep(50);
                }

                // Uses the same "sc1" suffix as the data directory in RtStartingThreadMain.
                lRdrServ = lRdrServ + "sc1";


                if (Exiting == true) return;


                // Sets step 3 in fLoadStepReq, which is readable through LoadStepReq.
                fLoadStepReq = 3;



                Res = false;
                uint lMapRes = 0, lUnmapRes = 0;

                string lRmtName = "";
                while (Res == false && Exiting == false)
                {
                    try
                    {
                        lMapRes = Win32API.MapRemoteDir(lRdrServ, lRdrLocal, "", "");

                        switch (lMapRes)
                        {
                            case 1200:  // ERROR_BAD_DEVICE
                            case 1202:  // ERROR_DEVICE_ALREADY_REMEMBERED
                            case 85:    // ERROR_ALREADY_ASSIGNED 
                            case 1920:  // ERROR_DRIVE_EXISTS

                                // => Check contents!

                                if (Win32API.GetRemoteDir(
                                                        lRdrLocal,
                                                        ref lRmtName) == 0 &&
                                    lRmtName == lRdrServ)
                                {
                                    string[] lDirs = System.IO.Directory.GetDirectories(lRdrLocal);
                                    if (lDirs.Length > 0)
                                    {
                                        Res = true;
                                    }
                                }

                                if (!Res)
                                {
                                    lUnmapRes = Win32API.UnmapRemoteDir(lRdrLocal);
                                }
                                break;
                        }

                        // When the content check set Res, the loop is left before Res would be
                        // recomputed from the nonzero map code.
                        if (Res) break;
                    }
                    catch
                    {
                    }

                    Res = (lMapRes == 0);

                    Thread.Sleep(200);
                }

                if (Exiting) return;


                fRemapSuccess = true;
            }
            catch (Exception ex)
            {
                // The exception only stores its text: fRemapSuccess stays false, and
                // SystemStartThreadMain still goes on to report the load as done.
                fRtLoadErrorMessage = "VELRETORCommInit exception: " + ex;
            }
        }
    }
}
