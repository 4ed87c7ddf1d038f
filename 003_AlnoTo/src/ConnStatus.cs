/*
 * Shows a small always-on-top startup window with a moving progress bar and status text while a
 * background thread starts the real-time interface and, for remote setups, maps the server's root
 * and program shares to local drives. The worker (LoadingThread) and the 100 ms UI timer share
 * state only through fields: the worker writes LoadStepReq, MapError, DoClose and Exiting, and
 * timer1_Tick turns them into label text and a DialogResult of OK or Abort. OnLoad must run first,
 * since it starts both. Abort or closing the form sets Exiting, which the worker's init,
 * connection and mapping loops check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using AlnoTo.Direct;
namespace AlnoTo
{
  /// <summary>
  /// Represents the startup form. It also loads the interface and
  /// connects to a remote directory.
  /// </summary>
  public class ConnStatus : System.Windows.Forms.Form
  {
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.Label label1;
    private System.ComponentModel.IContainer components;

    private Thread WorkerThread;
    /// <summary>
    /// DoStartRt is passed to each interface Init call. DoClose and Exiting are the worker's
    /// outcome flags, and the timer checks Exiting first. ReverseStep flips the progress bar's
    /// direction.
    /// </summary>
    private bool DoStartRt,DoClose,ReverseStep;
    private string Localname="", LocalProgName="", RemoteName="", RemoteProgName="";
    /// <summary>
    /// LoadStepReq is the step the worker has reached and LoadStep is the step the label last
    /// showed, so the label is rewritten only on change.
    /// </summary>
    private int LoadStepReq, LoadStep;
    private System.Windows.Forms.Timer timer1;
    private bool RegAppOldVal, Exiting;
    /// <summary>
    /// MapError holds the latest mapping status and LastMapError the one last shown.
    /// </summary>
    private uint LastMapError,MapError;
    private CommInterface.eLoadSt LastLoadState;
    private long INtimeLocWaitEndTim;
    /// <summary>
    /// When true, the worker waits for the interface to report Connected before any drive mapping.
    /// </summary>
    private bool fCheckConnection = true;
    public bool CheckConnection { get { return fCheckConnection; } set { fCheckConnection = value; } }

    /// <summary>
    /// When completing the operation, call either DialogResult.OK (be ready to do NC) or
    /// DialogResult.Abort (stop init)
    /// </summary>
    /// <param name="iStartRt">Passed to the interface init to start the realtime.</param>
    public ConnStatus(bool iStartRt)
    {
      DoStartRt = iStartRt;
      InitializeComponent();
      progressBar1.Minimum = 0;
      progressBar1.Maximum = 100;
      progressBar1.Value = 0;
      // Reuses the main window's title when AutoRefresh has a non-empty one.
      if( AutoRefresh.MainControlText != null && AutoRefresh.MainControlText.Length > 0)
        Text = AutoRefresh.MainControlText;
    }
    private void LoadingThread()
    {
      try
      {
        // A local INtime system needs no mapping, so the result of Init alone decides between
        // DoClose and Exiting.
        if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
        {
          bool bInitialized = false;
          // When the real-time must be started, Init is tried once. Otherwise it is polled every
          // 100 ms until it succeeds or Exiting is set.
          if(DoStartRt)
            bInitialized = VELRETORInternal.Interface.Init(DoStartRt);
          else
          {
            while(!bInitialized && !Exiting)
            {
              bInitialized = VELRETORInternal.Interface.Init(DoStartRt);
              Thread.Sleep(100);
            }
          }
          if(bInitialized)
            DoClose = true;
          else
            Exiting = true;
        }
        else if(Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
        {
          // Every type except INtimeLocal and LinuxRemote takes this path: wait for Init,
          // optionally wait for the connection, then map drives. LinuxRemote does none of these
          // steps here.
          LoadStepReq = 1;
          bool bInitialized = false;
          while(!bInitialized && !Exiting) 
          {
            bInitialized = VELRETORInternal.Interface.Init( DoStartRt );
            Thread.Sleep(100);
          }
     
          if(Exiting)
            return;
          if(fCheckConnection)
          {
            LoadStepReq = 4;
            // Polls Connected with no pause between checks, ending when it turns true or Exiting
            // is set.
            do{ }
            while( !VELRETORInternal.Interface.Connected && !Exiting);
          }
          if(Exiting)
            return;
          LoadStepReq = 2;

          if(Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
          {
            // Only these two types use mapped drives. Any other type goes straight on to DoClose.
            if(Interface.CommInterfaceType == Interface.eVELRETORRtType.VELRETOR202 || Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeRemote)
            {
            Localname="";LocalProgName="";RemoteName="";
            // The return values are not used; the name lengths are tested below instead.
            TryToGetPath(ref Localname,         Interface.eDirType.LocalDrive, -1);
            TryToGetPath(ref LocalProgName,     Interface.eDirType.LocalProgDriver, 3);
            TryToGetPath(ref RemoteName,        Interface.eDirType.ServerName, -1);
            if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeRemote)
            {
              if(RemoteName.Length > 0)
              {
                // RemoteProgName is built before RemoteName is extended, so both suffixes go onto
                // the bare server name.
                RemoteProgName = RemoteName + "NCPrograms";
                RemoteName += "VELRETOR";
              }
            }
            else if(Interface.CommInterfaceType == Interface.eVELRETORRtType.VELRETOR202)
            {
              if(RemoteName.Length > 0)
              {
                RemoteProgName = RemoteName + "sc2";
                RemoteName += "sc1";
              }
            }
            // Without a server name or a usable local drive nothing can be mapped. The step 12
            // error stays on screen, and the worker idles, polling Exiting, until the user closes
            // or aborts the form.
            if(RemoteName.Length == 0 || Localname.Length == 0 || Localname == "\\")
            {
              LoadStepReq = 12;
              do{ }
              while( !Exiting );
              return;
            }
            if(Exiting)
              return;
            LoadStepReq = 3;
            bInitialized = false;
            Win32API.eDriveType iDriveType = Win32API.GetDriveType(Localname + "\\");
            // A local name that is an existing non-network drive is rejected: both flags are set,
            // and Exiting makes the timer report Abort. A drive type of 0 is not rejected.
            if((iDriveType != Win32API.eDriveType.REMOTE) && System.IO.Directory.Exists(Localname) && (uint)iDriveType != 0)
            {
              MessageBox.Show("Invalid Drive name: \"" + Localname + "\"\r\n", "AlnoTo");
              DoClose = true;
              Exiting = true;
              return;
            }
            string sUsr = "";
            string sPsw = "";
            // Only INtimeRemote supplies credentials: the server name (two tries) with all
            // backslashes removed, plus a fixed share account. Other types map with an empty user
            // and password.
            if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeRemote)
            {
              TryToGetPath(ref sUsr, Interface.eDirType.ServerName, 2);
              sUsr = sUsr.Replace("\\", "");
              sUsr += @"\NCTshare";
              sPsw = "share";
            }
            // Any nonzero status aborts the start.
            if(TryToMapRemoteDir( Localname, RemoteName, sUsr, sPsw) != 0)
            {
              DoClose = true;
              Exiting = true;
              return;
            }
            // The program share is optional. It is mapped only when a program drive other than a
            // bare backslash was found.
            if(LocalProgName.Length > 0 && LocalProgName != "\\")
            {
              LoadStepReq = 5;
              if(TryToMapRemoteDir( LocalProgName, RemoteProgName, sUsr, sPsw) != 0)
              {
                DoClose = true;
                Exiting = true;
                return;
              }
            }
          }
        }
          if(Exiting)
            return;
 
          DoClose = true;
        }
      }
      catch(Exception e)
      {
        // This handler sets neither flag, so the form stays open until it is closed.
        MessageBox.Show("VELRETORCommInit exception: " + e);
      }
    }

    protected override void OnLoad(System.EventArgs e)
    {
      if(System.Environment.OSVersion.Platform != System.PlatformID.WinCE)
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
      
      base.OnLoad(e);
      // Bottom-right corner of the primary screen's work area, with an 8-pixel margin.
      Location = new Point(Screen.PrimaryScreen.WorkingArea.Width-Width-8,Screen.PrimaryScreen.WorkingArea.Height-Height-8);
      
      try
      {
        timer1.Interval = 100;
        timer1.Enabled = true;
        WorkerThread = new Thread(new ThreadStart(LoadingThread));
        if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
          WorkerThread.Name = "VELRETOR204_Init";
        else
          WorkerThread.Name = "VELRETOR202_Connect";
        WorkerThread.Priority = ThreadPriority.Normal;
        WorkerThread.IsBackground = true;       
        WorkerThread.Start();
      }
      catch {}
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnStatus));
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.label1 = new System.Windows.Forms.Label();
      this.timer1 = new System.Windows.Forms.Timer();
      this.SuspendLayout();
      //
      // progressBar1
      //
      resources.ApplyResources(this.progressBar1, "progressBar1");
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.progressBar1.MarqueeAnimationSpeed = 40;
      //
      // label1
      //
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      //
      // timer1
      //
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      //
      // ConnStatus
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.label1);
      this.Controls.Add(this.progressBar1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ConnStatus";
      this.TopMost = true;
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// When iMaxTryCount is positive, each call that returns an empty name uses one try. Otherwise
    /// a failed call uses none, so it keeps asking until a call succeeds, then gives up after three
    /// successful calls with empty names. A successful call with a non-empty name ends the loop,
    /// and each call is followed by a 50 ms pause.
    /// </summary>
    private bool TryToGetPath(ref string oName, Interface.eDirType iDirType, sbyte iMaxTryCount)
    {
      if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
        return false;

      sbyte maxCount = 3;
      if(iMaxTryCount > 0)
        maxCount = iMaxTryCount;
      bool bRetState = false;
      do
      {
        bRetState = Interface.GetPathCE(ref oName, iDirType);
        if(bRetState || iMaxTryCount > 0)
        {

          if(oName == "")
            maxCount--;
        }
        Thread.Sleep(50);
        if(bRetState && !(oName == "")) 
          break;
      }
      while(maxCount > 0);

      // A drive root is cut to letter and colon, for example "Z:\" becomes "Z:". Callers append
      // "\" themselves where a root is needed.
      if(oName.EndsWith(":\\"))
        oName = oName.Replace(":\\", ":");

      return oName.Length > 0;
    }

    /// <summary>
    /// Retries every 200 ms until the status is 0 or Exiting is set, and returns the last status,
    /// so 0 means mapped.
    /// </summary>
    private uint TryToMapRemoteDir( string iLocalDrive, string iRemoteName, string iUsr, string iPsw)
    {
      if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
        return uint.MaxValue;

      bool bRetState = false;
      uint retStat = 0;
      uint ulRet = 0;
      bool bRestTryDone = false;
      string sRetRemoteName = "";
      
      while(!bRetState && !Exiting)
      {
        try
        {
          retStat = Win32API.MapRemoteDir( iRemoteName, iLocalDrive, iUsr, iPsw );
          // Status 1200 ends at once. Being nonzero, it makes the caller abort.
          if(retStat == 1200)
          {
            MessageBox.Show("Invalid Drive: \"" + iLocalDrive + "\"\r\n", "AlnoTo");
            bRetState = false;
            break;
          }
          // For these statuses the drive's current mapping is checked: if it already points at
          // iRemoteName and the directory can be listed or exists, it is accepted as success.
          if(retStat == 1202 || retStat == 85 || retStat == 1920)
          {
            ulRet = Win32API.GetRemoteDir(iLocalDrive, ref sRetRemoteName);
            if(ulRet == 0 && sRetRemoteName == iRemoteName)
            {
              string[] aSubDirs = System.IO.Directory.GetDirectories(iLocalDrive);
              if(aSubDirs.Length > 0)
              {
                bRetState = true;
                retStat = 0;
                break;
              }
              string[] aFiles = System.IO.Directory.GetFiles(iLocalDrive);
              if(aFiles.Length > 0 || System.IO.Directory.Exists(iLocalDrive) )
              {
                bRetState = true;
                retStat = 0;
                break;
              }
            }
            // Otherwise, once per call of this method, an existing network mapping on the drive is
            // removed so the next attempt can map it afresh.
            if(!bRestTryDone)
            {
              Win32API.eDriveType iDt = Win32API.GetDriveType(iLocalDrive + "\\");
              if(iDt == Win32API.eDriveType.REMOTE)
                ulRet = Win32API.UnmapRemoteDir(iLocalDrive);
              bRestTryDone = true;
            }
          }
        }
        catch{}
        // Read by timer1_Tick. The successful breaks above skip this and leave the earlier value.
        MapError = retStat;
        bRetState = retStat == 0;
        Thread.Sleep(200);
      }
      return retStat;
    }
    /// <summary>
    /// Runs every 100 ms on the UI thread.
    /// </summary>
    private void timer1_Tick(object sender, System.EventArgs e)
    {
      if(DoClose && ! Exiting)
      {
        // Setting DialogResult ends a modal ShowDialog. A non-modal form is closed explicitly, but
        // only for INtimeLocal.
        DialogResult = DialogResult.OK;
        if( Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal && !Modal )
          Close();
      }
      else if(Exiting)
      {
        DialogResult = DialogResult.Abort;
        if( Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal && !Modal )
          Close();
      }
      
      if(Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
      {
        CommInterface.eLoadSt loadSt = VELRETORInternal.Interface.LoadState;
        if(LastLoadState != loadSt)
        {
          if(loadSt == CommInterface.eLoadSt.LookupINtimeLocation)
            INtimeLocWaitEndTim = DateTime.Now.Ticks + 18000000;
          label1.Text = loadSt.ToString();
          LastLoadState = loadSt;
        }
        else if(LastLoadState == CommInterface.eLoadSt.LookupINtimeLocation)
          label1.Text = loadSt.ToString() + " " + ((INtimeLocWaitEndTim - DateTime.Now.Ticks)/10000000).ToString() + " s";
      }
      else
      {
        // The bar sweeps up and down by one per tick, 100 ticks or about 10 s per direction.
        if(ReverseStep)
        {
          if(progressBar1.Value > progressBar1.Minimum)
            progressBar1.Value--;
          else
            ReverseStep = false;
        }
        else
        {
          if(progressBar1.Value < progressBar1.Maximum)
            progressBar1.Value++;
          else
            ReverseStep = true;
        }

        // RegAppOldVal is part of this test because the step 1 text depends on whether the
        // application is registering.
        if(LoadStep != LoadStepReq || RegAppOldVal != VELRETORInternal.Interface.RegisteringApp || MapError != LastMapError)
        {
          switch(LoadStepReq)
          {
            case 1: if(VELRETORInternal.Interface.RegisteringApp) label1.Text = "Registering application...";
                    else                                     label1.Text = "Waiting for VELRETORCommTray...";   break;
            case 2: label1.Text = "Connecting to remote directory...";                                  break;
            case 3: label1.Text = "Mapping \"" + RemoteName + "\" to \"" + Localname + "\"...";         break;
            case 4: label1.Text = "Waiting for VELRETOR202rt connection...";                                 break;
            case 5: label1.Text = "Mapping \"" + RemoteProgName + "\" to \"" + LocalProgName + "\"...";         break;
            case 12: label1.Text = "Mapping name error! (\"" + RemoteName + "\" \"" + Localname + "\"";  break;
            case 15: label1.Text = "Mapping name error! (\"" + RemoteProgName + "\" \"" + LocalProgName + "\"";  break;
          }
          RegAppOldVal = VELRETORInternal.Interface.RegisteringApp;
          LoadStep = LoadStepReq;
          // A nonzero mapping status is treated as a Win32 error code, and its system message is
          // appended.
          if(MapError != 0)
            label1.Text = label1.Text + "\r\nLast error: (" + MapError + ") " + (new Win32Exception((int)MapError)).Message.ToString();
          LastMapError = MapError;
        }
      }
    }
    /// <summary>
    /// The worker's loops stop on Exiting, and the next tick sets DialogResult.Abort.
    /// </summary>
    public void Abort() { Exiting = true; }
    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // Closing the form also ends the worker's waiting loops.
      Exiting = true;

      base.OnClosing(e);
    }
  }
}
