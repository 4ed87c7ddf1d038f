/*
 * Top-most loader window that waits for two things before closing: the loader panel reporting
 * completion and, for remote controllers, a network drive mapped to the controller's storage. For
 * INtimeLocal, LinuxRemote and LocalEmulator the constructor settles the remap at once; otherwise
 * it starts a background thread. A 50 ms timer polls the panel, and once loading is done and
 * RemapSuccess is set, it reloads all parameters and closes. OnClosing sets Exiting, which the
 * remap thread checks so it can stop.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.ServiceProcess;

namespace AlnoTo
{
    public partial class RtLoaderForm : Form
    {
        Thread WorkerThread;

        /// <summary>
        /// Set to 3 by the remap thread once the path and server name are known; callers read it
        /// through LoadStepReq.
        /// </summary>
        int fLoadStepReq;
        public int LoadStepReq { get => fLoadStepReq; }

        /// <summary>
        /// Res holds the mapping loop's result, RemapSuccess tells the timer the remap phase is
        /// over, and Exiting is set on close; the worker writes these and the UI thread reads them.
        /// </summary>
        Boolean Res = false;
        Boolean Exiting = false;

        Boolean RemapSuccess = false;

        public RtLoaderForm()
        {
            InitializeComponent();
            timer1.Interval = 50;
            timer1.Enabled = true;

            // INtimeLocal needs no drive mapping. Its title uses the main control text, or AlnoTo
            // when none is set, plus the localised RT_LOAD text if that resource exists.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                String tmpLoadText = null;
                if (AutoRefresh.MainControlText != null)
                {
                    tmpLoadText = AutoRefresh.MainControlText;
                }
                else
                {
                    tmpLoadText = "AlnoTo";
                }
                object Obj = Language.ResourceManager.GetObject("RT_LOAD", Language.Culture);
                if (Obj != null)
                {
                    this.Text = tmpLoadText + " - " + (String)Obj;
                }
                RemapSuccess = true;
                return;
            }

            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.LinuxRemote || Interface.CommInterfaceType == Interface.eVELRETORRtType.LocalEmulator)
            {
                RemapSuccess = true;
                Res = true;
                return;
            }

            // Only the remaining types reach this point; as a background thread it does not keep
            // the process alive after the form is gone.
            WorkerThread = new Thread(RemapThread);
            WorkerThread.Name = "VELRETOR202_DirRemapThread";
            WorkerThread.Priority = ThreadPriority.Normal;
            WorkerThread.IsBackground = true;
            WorkerThread.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Closing needs both the panel returning 1 (finished) and the end of the remap phase.
            if(rtLoaderPanel1.RefreshStatus() == 1)
            {
                if(RemapSuccess == true)
                {
                    timer1.Enabled = false;                    
                    AutoRefresh.ReloadAllParam();
                    Close();
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            Exiting = true;             
            base.OnClosing(e);
        }

        private void RemapThread()
        {
            try
            {
                // Repeats the constructor's shortcut for the two types that need no mapping.
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.LocalEmulator || Interface.CommInterfaceType == Interface.eVELRETORRtType.LinuxRemote)
                {                    
                    RemapSuccess = true;
                    Res = true;
                    return;
                }
                String tmpPath = "";
                // Polls every 50 ms until the controller answers; Exiting is first checked only
                // after both this lookup and the server name lookup succeed.
                while (Interface.GetRemotePathCE(ref tmpPath) == false)
                {
                    System.Threading.Thread.Sleep(50);
                }
                // A drive root is cut to its letter form, e.g. E:\ becomes E:.
                if(tmpPath.EndsWith(":\\") == true)
                {
                    tmpPath = tmpPath.Replace(":\\", ":");
                }
                String tmpServerName = "";
                while (Interface.GetRemoteServerName(ref tmpServerName) == false)
                {
                    System.Threading.Thread.Sleep(50);
                }
                // The suffix sc1 is added to the reported server name before mapping.
                tmpServerName = tmpServerName + "sc1";
                if (Exiting)
                {
                    return;
                }

                fLoadStepReq = 3;

                Res = false;
                UInt32 FuncResult = UInt32.MaxValue;
                String tmpDrive = "";
                // Retries every 200 ms until mapping succeeds or the form closes.
                while ((!Res) && (!Exiting))
                {
                    try
                    {
                        FuncResult = Win32API.MapRemoteDir(tmpServerName, tmpPath, "", "");
                        // For the four listed return codes, the drive is accepted only if it maps
                        // to the expected server and lists at least one subdirectory; otherwise it
                        // is unmapped and retried.
                        if ((FuncResult == 1200) ||
                           (FuncResult == 1202) ||
                           (FuncResult == 85) ||
                           (FuncResult == 1920))
                        {
                            if ((Win32API.GetRemoteDir(tmpPath, ref tmpDrive) == 0) && (tmpDrive == tmpServerName))
                            {
                                String[] aDirs = Directory.GetDirectories(tmpPath);
                                if (aDirs.Length>0)
                                {
                                    Res = true;
                                    break;
                                }
                            }
                            Win32API.UnmapRemoteDir(tmpPath);
                        }
                    }
                    catch
                    {
                    }
                    // Reached only when the check above did not break out. A zero return from
                    // MapRemoteDir ends the loop; after an exception, FuncResult keeps the last
                    // call's value.
                    Res = FuncResult == 0;
                    Thread.Sleep(200);
                }

                if (Exiting)
                {
                    return;
                }

                // RemapSuccess stays false when the form closed during mapping.
                RemapSuccess = true;
            }
            catch (Exception tmpE)
            {
                // The error is shown and the drive stays unmapped; the remap is over, so the
                // timer may close the form once loading ends.
                MessageBox.Show("VELRETORCommInit exception: " + tmpE);
                RemapSuccess = true;
            }
        }
    }
}
