using System;
using System.Windows.Forms;
using System.Threading;
using AlnoTo.Measure;
using AlnoTo.Channel;
using AlnoTo.Parameters;
using AlnoTo.PLC;
using AlnoTo.Common;
using AlnoTo.Direct;
using AlnoTo.Direct.Common;
using AlnoTo.Direct.PLC;
namespace AlnoTo
{
  /// <summary>
  /// Static holder of the background refresh loop, its per-area switches and startup loaders. All
  /// state is static, so one loop serves the whole process.
  /// </summary>
  public class AutoRefresh
  {
    public static string VersionText = "1.0.0.1";
    private static bool bErrorWas = false;
    private static int errorCountNr = 0;
    private static bool bInitRun = true;
    private static bool bFirstRefrRun = false;
    private static bool bFirstRefrRunEvent = false;


    private static string fTextCPUInfo = "";

    private static Control fMainControl = null;
    private static bool fRefreshBreakOff = false;
    public static event EventHandler EventFirstRefreshDataRun
    {
      add   { _rFirstRefRun += value; }
      remove{ _rFirstRefRun -= value; }
    }
    private static EventHandler _rFirstRefRun;

    /// <summary>
    /// Any assignment, even false, sets the flag. Nothing here clears it again.
    /// </summary>
    public static bool SetRefreshBreakOff{ set { fRefreshBreakOff = true; } }
    public static bool GetRefreshBreakOff{ get { return fRefreshBreakOff; } }

    private static bool fRunRefreshThread = false;
    private static int RefreshThreadInterval = 40;
    private static Thread RefreshThread = null;

    private static bool fRefreshCommonRtData = true;
    /// <summary>
    /// Set if you want to refresh the data (temperature and servo alarm status) that is common for all axes group 
    /// </summary>
    public static bool RefreshCommonRtData { get { return fRefreshCommonRtData; } set { fRefreshCommonRtData = value; } }
    private static bool fRefreshChannelAxChange = true;
    /// <summary>
    /// Set if you want to be able to auto refresh the Channel.Position changes in features as the ax-change GUI
    /// </summary>
    public static bool RefreshChannelAxChange { get { return fRefreshChannelAxChange; } set { fRefreshChannelAxChange = value; } }
    private static bool fRefreshPLCMemory = true;
    /// <summary>
    /// Set if you want to update all the PLC-registers (in refresh main thread) when you read just one
    /// </summary>
    public static bool RefreshPLCMemory { get { return fRefreshPLCMemory; } set { fRefreshPLCMemory = value; } }
    private static bool fRefreshMeasureAxes = true;
    /// <summary>
    /// Set if you want to refresh the measure data of the measurement axes like position, velocity, distance to go etc.
    /// </summary>
    public static bool RefreshMeasureAxes { get { return fRefreshMeasureAxes; } set { fRefreshMeasureAxes = value; } }
    private static bool fRefreshMeasureSpindles = true;
    /// <summary>
    /// Set if you want to refresh the measure data of the spindle data like velocity already calculated into axes coordinates.
    /// </summary>
    public static bool RefreshMeasureSpindles { get { return fRefreshMeasureSpindles; } set { fRefreshMeasureSpindles = value; } }
    private static bool fRefreshChannelPositions = true;
    /// <summary>
    /// Set if you want to refresh the position data of the channels as Current position, programed position, TCP position etc.
    /// </summary>
    public static bool RefreshChannelPositions { get { return fRefreshChannelPositions; } set { fRefreshChannelPositions = value; } }
    private static bool fRefreshChannelCommonOffsets = true;
    /// <summary>
    /// Set if you want to refresh the position data of the common offset axes.
    /// </summary>
    public static bool RefreshChannelCommonOffsets { get { return fRefreshChannelCommonOffsets; } set { fRefreshChannelCommonOffsets = value; } }
    private static bool fRefreshChannelState = true;
    /// <summary>
    /// Set if you want to refresh the channel state data as channel status, mode, reference point, spindle distribution tables, remote and local work coordinates (references coordinates) for spindles and axes.
    /// </summary>
    public static bool RefreshChannelState { get { return fRefreshChannelState; } set { fRefreshChannelState = value; } }
    private static bool fRefreshChannelProgram = true;
    /// <summary>
    /// Set if you want to refresh the program data as current file path, available programs etc.
    /// </summary>
    public static bool RefreshChannelProgram { get { return fRefreshChannelProgram; } set { fRefreshChannelProgram = value; } }
    private static bool fRefreshChannelGraphics = true;
    /// <summary>
    /// Set if you want to get graph lines for channel Graph panel.
    /// </summary>
    public static bool RefreshChannelGraphics { get { return fRefreshChannelGraphics; } set { fRefreshChannelGraphics = value; } }

    #region [Public properties]
    public static string MainControlText												{get{return fMainControl != null ? fMainControl.Text : null;} }
    /// <summary>
    /// Null while the loop is not running, so the first-run event is then raised on the caller's
    /// thread instead of being marshalled.
    /// </summary>
    public static Control MainControl										{get{return fRunRefreshThread ? fMainControl : null;} }
    public static int RefreshInterval 													{set{RefreshThreadInterval = value; } get{return RefreshThreadInterval; } }

    /// <summary>
    /// Setting true starts a thread only if none exists and a main control was given. Without a
    /// main control the flag stays false and no thread starts.
    /// </summary>
    public static bool RunRefreshThread
    {
      set
      {
        if(value)
        {
          if(RefreshThread == null)
          { 
            if(fMainControl != null)
            {
              fRunRefreshThread = true;
              RefreshThread = new Thread(RefreshMain);
              RefreshThread.Name = "InterfaceRefreshThread";
              RefreshThread.Priority = ThreadPriority.Normal;
              RefreshThread.Start();
            }
            else
              fRunRefreshThread = false;
          }
        }
        else if(fRunRefreshThread == true && RefreshThread != null)
        {
          // Clearing the flag makes RefreshData leave at its next step check with -2. The 50 ms
          // pause lets it get there before the thread is aborted.
          fRefreshBreakOff = true;
          fRunRefreshThread = false;
          try
          {
            Thread.Sleep(50);
            if(RefreshThread != null)
              RefreshThread.Abort();
          }
          catch{}
        }
      }
      get { return fRunRefreshThread; }
    }

    /// <summary>
    /// Returns true if the first full refresh run is done
    /// </summary>
    public static bool GetFirstRefreshDataRun {get{return bFirstRefrRun;} }
    public static bool InitRun 															{get{return bInitRun;} set{bInitRun = value;} }
    /// <summary>
    /// Returns the CPU temperature 
    /// </summary>
    public static byte tempCpu 															{get{return Common.State.tempCpu;} }
    /// <summary>
    /// Returns the system temperature 
    /// </summary>
    public static byte tempSys 															{get{return Common.State.tempSys;} }  
    #endregion

    /// <summary>
    /// Cpu info text
    /// </summary>
    public static string TextCPUInfo 													{ get { return fTextCPUInfo; } }

    /// <summary>
    /// Loop body of the refresh thread. Each pass sleeps RefreshInterval ms, then refreshes. On
    /// exit both the thread slot and the flag are cleared, so setting RunRefreshThread true starts
    /// a fresh thread.
    /// </summary>
    static private void RefreshMain()
    {
      try
      {
        while(fRunRefreshThread)
        {
          Thread.Sleep(RefreshThreadInterval);
          if(fRunRefreshThread)
            RefreshData();
        }
        RefreshThread = null;
      }
      catch(Exception ex)
      {
        string s = ex.Message;
      }
      finally
      {
        RefreshThread = null;
        fRunRefreshThread = false;
      }
    }
    static long Freq = 0;
    static double fRefreshTimeVal = 0.0;
    public static double RefreshTimeVal { get { return fRefreshTimeVal; } }

    static double fRefreshTimeMax = 0.0;
    public static double RefreshTimeMax { get { return fRefreshTimeMax; } }
    public static void ClrRefreshTimeMax() { fRefreshTimeMax = 0; }

    /// <summary>
    /// Refreshes each enabled data area once, in a fixed order. Returns -1 in client mode while
    /// disconnected, -2 when the loop was told to stop between steps, and 0 otherwise. Exceptions
    /// are counted and swallowed, so they also return 0.
    /// </summary>
    public static int RefreshData()
    {
      try
      {
        if(Config.HMIClientMode && !Interface.Connected)
          return -1;
        // Performance counters are only read off LinuxRemote. On LinuxRemote the timing values
        // keep their old contents.
        if(Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
          Win32API.QueryPerformanceFrequency(out Freq);
        long ts1 = 0, ts2 = 0;
        if(Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
          Win32API.QueryPerformanceCounter(out ts1);
        // The stop check needs a live thread. A direct call with no refresh thread always runs
        // every enabled step.
        if(!fRunRefreshThread && RefreshThread != null)
          return -2;

        if(fRefreshCommonRtData)
          Common.State.GetAllRtData(100000, true);

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshChannelAxChange)
          Positions.RefreshAxisChange();      // Refresh Ax on->Ax off for last PrgStart and axis change

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshPLCMemory)
          PLC.PLCStates.PlcMemoryRefresh();   // Refresh data is PLC memory used at least once in program

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshMeasureAxes)
          Axes.RefreshAx();                   // Refresh Ax been put to workspace

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshMeasureSpindles)
          Spindles.RefreshSp();               // Refresh Sp that has been used / in use

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshChannelPositions)
          Positions.RefreshPos();             // Refresh the positions of all channels

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshChannelCommonOffsets)
          Positions.RefreshCommonOffset();    // Refresh Common Offsets from VELRETORRt

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshChannelState)
          Channel.State.RefreshChanels();     // Refreh maI status etc

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        if(fRefreshChannelProgram)
          Programs.RefreshProg();             // Refresh programname etc

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        // Graph lines are fetched only while the machine is on, even when the switch is set.
        if(Common.State.MchOn && fRefreshChannelGraphics)
          GraphicsLine.RefreshGraph();

        if(!fRunRefreshThread && RefreshThread != null)
          return -2;
        // Set only after every enabled step finished without throwing.
        bFirstRefrRun = true;
        if(Interface.CommInterfaceType != Interface.eVELRETORRtType.LinuxRemote)
        {
          Win32API.QueryPerformanceCounter(out ts2);
          // Freq/1000000 is counter ticks per microsecond, so the result is in microseconds.
          // Example: Freq 10,000,000 gives a divisor of 10, and 50,000 ticks give 5,000.
          double ms = (double)(ts2-ts1) / (double)(Freq/1000000);
          // The maximum is compared against the previous run's value before the new one is stored.
          if(fRefreshTimeMax < fRefreshTimeVal)
            fRefreshTimeMax = fRefreshTimeVal;
          fRefreshTimeVal = ms;
        }
     
        // Raised once per process, since the guard is never reset. Invoke blocks this thread until
        // the UI handler returns.
        if(!bFirstRefrRunEvent)
        {
          bFirstRefrRunEvent = true;
          if(_rFirstRefRun != null)
          {
            if(MainControl != null)
              MainControl.Invoke(_rFirstRefRun, new object[]{null, new EventArgs()});
            else
              _rFirstRefRun(null, new EventArgs());
          }
        }
        bErrorWas = false;
      }
      catch(Exception e)
      {
        errorCountNr++;
        string s = e.Message;
        try
        {
          if(bErrorWas){}
          bErrorWas = true;
        }catch{}
      }
      return 0;
    }


    
    #region [Init methods to be used if INtime libs are unloaded after IPConfigWindow]

    /// <summary>
    /// If panel is connected to new server after being
    /// unload the AlnoTo (not INtime win access)
    /// Call this function to initiate the lib again!
    /// </summary>
    /// <param name="iMainDir">Main directory of the application</param>
    /// <param name="iMainControl">Needed for program to Invoke of UI elements </param>
    public static int LoadBaseData(string iMainDir, Control iMainControl)
    {
      // Re-initialises in client mode with no folder overrides.
      return LoadBaseData(false, iMainDir, null, null, null, iMainControl);
    }
    /// <summary>
    /// iMainDir is joined to the file name as is, so it must end with a path separator.
    /// </summary>
    public static bool CheckDirectMode(string iMainDir)
    {
      try
      {
        System.IO.FileInfo pFi = new System.IO.FileInfo(iMainDir+"NCTrt.dll");
        return pFi.Exists;
      }
      catch{}
      return false;
    }
    /// <summary>
    /// Initiates all sub classes.
    /// This function is ideally supplying with path -at least-
    /// </summary>
    /// <param name="iEnableDirectDLLmode">
    /// set true to enable direct dll mode
    /// </param>
    /// <param name="iMainDir">
    /// object path to check if NCTrt.dll is available
    /// </param>
    /// <param name="iConfigPath">
    /// path to root files
    /// </param>
    /// <param name="iProgramPath">
    /// program path
    /// </param>
    /// <param name="iSystemMacrosPath">
    /// macro path
    /// </param>
    /// <param name="iMainControl">
    /// main control
    /// </param>
    /// <returns>
    /// 1 not error connected,
    /// 0 not error direct dll mode,
    /// -1 error connecting
    /// </returns>
    public static int LoadBaseData(bool iEnableDirectDLLmode, string iMainDir, string iConfigPath, string iProgramPath, string iSystemMacrosPath, Control iMainControl)
    {
      // A null control keeps the one given before.
      if(iMainControl != null)
        fMainControl = iMainControl;

      // Direct mode needs both the request and NCTrt.dll in iMainDir. Otherwise client mode is
      // used.
      if(iEnableDirectDLLmode && CheckDirectMode(iMainDir))
      {
        Config.HMIClientMode = false;
        if((Environment.OSVersion.Platform != PlatformID.WinCE))
          Direct.Common.SystemStart.SetConfigFolderPath(iConfigPath, iProgramPath, iSystemMacrosPath);
        Direct.Common.SystemStart.StartMsgLog();
      }
      else
      {
        Config.HMIClientMode = true;
        if(Environment.OSVersion.Platform == PlatformID.WinCE)
          Config.HMILocalMode = true;

        bool res = Interface.Init();
        // On failure nothing below is initialised.
        if(!res)
          return -1;

        bool bConVELRETOR = Interface.GetRemotePathCE(ref Config.HMIClientClientName );
        bConVELRETOR = Interface.GetRemoteProgPathCE( ref Config.HMIDir_ProgDrive );
        bConVELRETOR = Interface.GetPathRootOnCE(     ref Config.HMIClientServerName );
        bConVELRETOR = Interface.GetPathProgOnCE(     ref Config.HMIDir_ServerProgName );

        bool b = false;
        // A failed query is treated as server not running.
        if(!Direct.Common.SystemStart.GetServerIsRun(ref b))
          b = false;
        Config.HMIClientRun = b;
      }
      // Runs in both modes. Sub classes are initialised only after the config is read from the
      // controller.
      Path.RefreshDirNamesFromRt();
      Direct.Config.LoadConfigFromRt();
      Params.InitVariablesOnly();
      PLC.PLCStates.Init();

      Axes.InitVariablesOnly();
      Spindles.Init();
      GraphicsLine.Init();
      Channel.State.Init();
      ModalInfo.Init();
      BlockSearch.InitVariablesOnly();
      Programs.InitVariablesOnly();
      Positions.InitVariablesOnly();
      TimersCounters.Init();

      if(Config.HMIClientMode)
        return 1;
      else
        return 0;
    }
    /// <summary>
    /// RT_OK is set before the event fires, so handlers already see it true.
    /// </summary>
    public static void CallRTInitialize()
    {
      // Call initialize functions
      Positions.Init();
      ModalInfo.Init();
      Axes.Init();
      Spindles.Init();
      Programs.Init();
      BlockSearch.Init();
      Config.RT_OK = true;
      Common.State.EventRTInitFire();  
    }
    /// <summary>
    /// Always returns true.
    /// </summary>
    public static bool ReloadAllParam()
    {
      Direct.Common.State.SetConfigMOPlog(Direct.Config.EnableMOPlogs);
      Direct.Config.LoadConfigFromRt(); // To make the physical number of chanels and axes
      Params.Init();
      Axes.Init();
      Positions.Init();
      // Events are fired per channel and per axis so listeners pick up the reloaded layout. The
      // counts come from the config loaded above.
      for(int i=0; i<Direct.Config.NumberOfChannels; i++)
      {
        Channel.Positions.EventAxisChangeFire(i);
        Channel.Positions.EventCommonOffsetIsFire(i);
      }
      for(int i=0; i<Direct.Config.NumberOfAxes; i++)
        Measure.Axes.EventStatusFire(i);
      Common.State.EventRTInitFire();
      Common.State.EventRTRestartedFire();
      Direct.PLC.PLCStates.PlcStates plcState;
      plcState = Direct.PLC.PLCStates.PlcGetStatus();
      // The PLC file name is read only while the PLC runs, and stored only on a non-negative
      // result.
      if(plcState == Direct.PLC.PLCStates.PlcStates.Running)
      {
        string PlcPath_FileName = "";
        int retState = Direct.PLC.PLCStates.GetPLCFileName(ref PlcPath_FileName);
        if(retState >= 0)
          Config.PlcNameWithPath = PlcPath_FileName;
      }
      return true;
    }
    #endregion
    /// <summary>
    /// Only clears the loop flag. The thread leaves after its current pass, with no abort.
    /// </summary>
    public void Close() { fRunRefreshThread = false;}
  }
}
