/*
 * Polls the real-time controller's status and turns changes into events for the UI. GetAllRtData
 * reads one status snapshot, either straight from local shared memory or through a call into the
 * Direct layer. It compares each flag with the last value cached in a static field and raises the
 * matching event only when the value differs. Every event goes through
 * AutoRefresh.MainControl.Invoke when that control exists, so handlers run on its thread;
 * otherwise they run on the polling thread. CheckOption tells whether a licensed option bit is
 * set, and SwMachineKeyb relays machine keyboard LED state through its own event.
 */
using static AlnoTo.Direct.Common.State;
using static AlnoTo.Direct.Common.SystemStart;
using static AlnoTo.Direct.Math;
using System;
using System.Windows.Forms;

namespace AlnoTo.Common
{
    /// <summary>
    /// All members are static, so the cached values and subscriber lists are shared by the whole
    /// process. GetAllRtData is where this class updates them.
    /// </summary>
    public class State
    {
        /// <summary>
        /// fine corsa estesa
        /// </summary>
        public const ulong Option_WorkOffExtend = 0;
        /// <summary>
        /// ruoto sistema di riferimento
        /// </summary>
        public const ulong Option_BasicRotation = 1;
        /// <summary>
        /// Macro Variable set
        /// </summary>
        public const ulong Option_MacroGlobalVarExt = 2;
        /// <summary>
        /// Macro Variable advanced
        /// </summary>
        public const ulong Option_MacroGlobalVarExtNV = 3;
        /// <summary>
        /// Macro Variable symbol full name
        /// </summary>
        public const ulong Option_MacroSymbol = 4;
        /// <summary>
        /// Macro call simple
        /// </summary>
        public const ulong Option_MacroCallSimple = 5;
        /// <summary>
        /// Macro call name based
        /// </summary>
        public const ulong Option_MacroCallNameBased = 6;
        /// <summary>
        /// Feed mod on the fly
        /// </summary>
        public const ulong Option_FeedModOnTheFly = 7;
        /// <summary>
        /// spindle mod on the fly
        /// </summary>
        public const ulong Option_SpindleModOnTheFly = 8;
        /// <summary>
        /// block search
        /// </summary>
        public const ulong Option_BlockSearch = 9;
        /// <summary>
        /// dynamic WOff
        /// </summary>
        public const ulong Option_DynamicWOff = 10;
        /// <summary>
        /// enable second tool offset set
        /// </summary>
        public const ulong Option_Turn_SecondToolOffset = 11;
        /// <summary>
        /// Comp max cell limteter
        /// </summary>
        public const ulong Option_Comp_MaxCells = 12;
        /// <summary>
        /// enable to compensate position of spindle synchronous
        /// </summary>
        public const ulong Option_Spind_PositionSyncOffs = 13;
        /// <summary>
        /// Measurement 1, enable change of work offset (M872)
        /// </summary>
        public const ulong Option_Meas_AutoWorkOffs = 14;
        /// <summary>
        /// Measurement 2, enable change of tool offset (M873)
        /// </summary>
        public const ulong Option_Meas_AutoToolOffs = 15;

        /// <summary>
        /// Written from the status field AccessDis in GetAllRtData, which raises
        /// EventPlcAccessChange each time the value differs.
        /// </summary>
        public static IntBits NCAccessProtect;
        /// <summary>
        /// Values are in their respective *.INI file
        /// e.g. Option_1_64Chan_6axis is [2] in Option_Channels
        /// method for Delphi:
        /// /// Option_1_64Chan_6axis = (BoolVar1 and (1 shl 2)) <> 0;
        /// </summary>
        public static UInt64Bits OptionsHMI;

        /// <summary>
        /// Returns the cached demo flag. It starts true and keeps that value until GetAllRtData
        /// copies ModeDemo from a successful status read.
        /// </summary>
        public static bool ModeNCdemo
        {
            get
            {
                return fDemoMode;
            }
        }


        /// <summary>
        /// Each event in this class has the same shape: a private delegate field, an explicit
        /// add/remove pair, and a Fire method that does nothing when there are no subscribers.
        /// </summary>
        public delegate void EventEmgDelegate(int type, EventArgs e);
        private static EventEmgDelegate _rEmg;
        public static event EventEmgDelegate EventEmg
        {
            add { _rEmg += value; }
            remove { _rEmg -= value; }
        }
        // Sentinella connessioni chiuse
        //   type = 0 mancanza emergenza generale
        //   type = 1 mancanza riferimento NC
        //   type = 2 mancanza riferimento tastiera MCP
        // ===================
        public static void EventEmgFire(int type)
        {
            // GetAllRtData also passes type 3 here when ECATReady changes. With a main control
            // present, Control.Invoke runs the handlers on that control's thread and blocks until
            // they return.
            if (_rEmg != null)
            {
                EventArgs e = new EventArgs();

                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rEmg, type, e);
                }
                else _rEmg(type, e);
            }
        }

        // Sentinella cambio proprietà tastiera MCP
        // ===================
        public delegate void EventKeyboardChSelDelegate(EventArgs e);
        private static EventKeyboardChSelDelegate _rChSel;
        public static event EventKeyboardChSelDelegate EventKeyboardChSel
        {
            add { _rChSel += value; }
            remove { _rChSel -= value; }
        }
        /// <summary>
        /// Raised after KeyboardChSel already holds the new PlcChSelKeyb value, so handlers can
        /// read the current selection from it.
        /// </summary>
        private static void EventKeyboardChSelFire()
        {
            if (_rChSel != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rChSel, e);
                }
                else _rChSel(e);


            }
        }

        // Sentinella cambio proprietà Plc Access
        // ===================
        public delegate void EventPlcAccessChangeDelegate(EventArgs e);
        public static event EventPlcAccessChangeDelegate EventPlcAccessChange
        {
            add { _rAccess += value; }
            remove { _rAccess -= value; }
        }
        private static EventPlcAccessChangeDelegate _rAccess;
        /// <summary>
        /// Raised after NCAccessProtect has taken the new AccessDis value.
        /// </summary>
        private static void EventPlcAccessChangeFire()
        {
            if (_rAccess != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rAccess, e);
                }
                else _rAccess(e);
            }
        }


        public delegate void EventiButtonChangeDelegate(EventArgs e, byte iKeyboard);
        private static EventiButtonChangeDelegate _riButton;
        public static event EventiButtonChangeDelegate EventiButtonChange
        {
            add { _riButton += value; }
            remove { _riButton -= value; }
        }
        /// <summary>
        /// iKeyboard is the index, 0 to 3, of the iButtonData entry that changed. The array already
        /// holds the new value when handlers run.
        /// </summary>
        private static void EventiButtonChangeFire(byte iKeyboard)
        {
            if (_riButton != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_riButton, e, iKeyboard);
                }
                else _riButton(e, iKeyboard);
            }
        }


        public delegate void EventRTInitDelegate(EventArgs e);
        private static EventRTInitDelegate _rRTInit;
        public static event EventRTInitDelegate
            EventRTInit
        {
            add { _rRTInit += value; }
            remove { _rRTInit -= value; }
        }
        /// <summary>
        /// Called from GetAllRtData after Channel.Positions has rebuilt its axis list. It is
        /// public, so other callers can raise it too.
        /// </summary>
        public static void EventRTInitFire()
        {
            if (_rRTInit != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    
                    AutoRefresh.MainControl.Invoke(_rRTInit, e);
                }
                else _rRTInit(e);
            }
        }

        public delegate void EventRTRestartedDelegate(EventArgs e);
        private static EventRTRestartedDelegate _rRTRestarted;
        public static event EventRTRestartedDelegate EventRTRestarted
        {
            add { _rRTRestarted += value; }
            remove { _rRTRestarted -= value; }
        }
        /// <summary>
        /// Uses the same dispatch as EventRTInitFire, with its own subscriber list.
        /// </summary>
        public static void EventRTRestartedFire()
        {
            if (_rRTRestarted != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rRTRestarted, e);
                }
                else _rRTRestarted(e);
            }
        }

        /// <summary>
        /// Has no Fire method. GetAllRtData invokes this list directly when the machine is off and
        /// a shutdown is requested, guarded by fShuttingDown.
        /// </summary>
        public delegate void PWROffDelegate();
        private static PWROffDelegate _pWROffevent;
        public static event PWROffDelegate EventPWROff
        {
            add { _pWROffevent += value; }
            remove { _pWROffevent -= value; }
        }


        public delegate void EventDemoModeDelegate(EventArgs e);
        public static event EventDemoModeDelegate EventDemoMode
        {
            add { _rDemo += value; }
            remove { _rDemo -= value; }
        }

        private static EventDemoModeDelegate _rDemo;
        /// <summary>
        /// Raised when ModeDemo changes, and once on the first poll after Direct.Config.RT_OK.
        /// KeyInfo has already been refreshed when it runs.
        /// </summary>
        private static void EventDemoModeFire()
        {
            if (_rDemo != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rDemo, e);
                }
                else _rDemo(e);
            }
        }

        public delegate void EventGlobalSavingDelegate(EventArgs e);
        public static event EventGlobalSavingDelegate EventGlobalSaving
        {
            add { _rSaving += value; }
            remove { _rSaving -= value; }
        }

        private static EventGlobalSavingDelegate _rSaving;
        /// <summary>
        /// Raised after GlobalSaving takes the new Saving flag.
        /// </summary>
        private static void EventGlobalSavingFire()
        {
            if (_rSaving != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rSaving, e);
                }
                else _rSaving(e);
            }
        }

        public delegate void EventParamsSavedDelegate(EventArgs e);
        public static event EventParamsSavedDelegate EventParamsSaved
        {
            add { _rParamsSaved += value; }
            remove { _rParamsSaved -= value; }
        }

        private static EventParamsSavedDelegate _rParamsSaved;
        /// <summary>
        /// Raised after ParamsSaved takes the new ParamSaved flag.
        /// </summary>
        private static void EventParamsSavedFire()
        {
            if (_rParamsSaved != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rParamsSaved, e);
                }
                else _rParamsSaved(e);
            }
        }

        public delegate void EventPLCSetModeDelegate(EventArgs e);
        public static event EventPLCSetModeDelegate EventPLCSetMode
        {
            add { _rPLCSetMode += value; }
            remove { _rPLCSetMode -= value; }
        }

        private static EventPLCSetModeDelegate _rPLCSetMode;
        /// <summary>
        /// Raised after PLC_SetMode takes the new status value.
        /// </summary>
        private static void EventPLCSetModeFire()
        {
            if (_rPLCSetMode != null)
            {
                EventArgs e = new EventArgs();
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rPLCSetMode, e);
                }
                else _rPLCSetMode(e);
            }
        }
        /// <summary>
        /// Groups a size field with configuration, status and runtime info. Each of the three is
        /// marshalled as a nested struct for interop.
        /// </summary>
        public struct tRtAllState
        {
            public int MemSize;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public tRtConfig Config;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public tRtStatus Status;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            public tRtInfo RuntimeInfo;
        }


        // temperature in gradi centigradi 
        static byte ftempCpu = 0;
        /// <summary>
        /// Temperature in degrees Celsius held in a byte, so the range is 0 to 255. Only
        /// GetAllRtData writes ftempCpu.
        /// </summary>
        public static byte tempCpu
        {
            get
            {
                return ftempCpu;
            }
        }

        static byte ftempSys = 0;
        /// <summary>
        /// System temperature in degrees Celsius. It is filled together with tempCpu on each
        /// successful read.
        /// </summary>
        public static byte tempSys
        {
            get
            {
                return ftempSys;
            }
        }

        // pseudo record of different structures

        public static bool ShowRtLoadWindow = false;
        public static bool EventEnabled = false;
        /// <summary>
        /// Latest runtime info. GetAllRtData overwrites its Status with ReadErr when the NC cycle
        /// counter stalls.
        /// </summary>
        public static tRtInfo RtInfo = new tRtInfo();
        /// <summary>
        /// Public copy of the last status read. It is assigned before the stall check, so a forced
        /// NCReady of false reaches NcReady but not this copy.
        /// </summary>
        public static tRtStatus RtStatus = new tRtStatus();
        /// <summary>
        /// Working buffer for each read. The remote call fills it by reference, and all change
        /// checks run against it.
        /// </summary>
        private static tRtStatus memRtStatus = new tRtStatus();
        /// <summary>
        /// Last seen NCInitOK. A change is detected here, but the axis list is rebuilt only when
        /// the new value is true.
        /// </summary>
        private static bool bRtEcatOk = false;
        private static bool fDemoMode = true; // inizialliza a DEMO == True


        /// <summary>
        /// KeyStatus starts at 254 and KeyName is empty until the first successful key query.
        /// </summary>
        public class KeyInfoClass
        {
            public ushort KeyNumber;
            public ushort KeyStatus = 254;
            public string KeyName = "";
        }

        /// <summary>
        /// Filled by reference from GetRtKeyInfo. Its values reach KeyInfo only when that call
        /// returns true.
        /// </summary>
        private static KeyInfoClass memKeyInfo = new KeyInfoClass();
        public static KeyInfoClass KeyInfo = new KeyInfoClass();

        /// <summary>
        /// Start stamp from the last read whose RtStartTime was nonzero. Zero means none has been
        /// seen yet, which turns off the restart check.
        /// </summary>
        static long RtStartTime = 0;

        /// <summary>
        /// One entry per keyboard 0 to 3, matched to iButtonData_kb0 to iButtonData_kb3 of the
        /// status.
        /// </summary>
        public static ulong[] iButtonData = new ulong[4];
        public static int KeyboardChSel = 0;
        /// <summary>
        /// Stored inverted: it is true when the status flag NCKeybReady is false.
        /// </summary>
        public static bool NcKbReady = false;
        public static bool MchOn = false;
        public static bool NcReady = false;
        public static bool NcECATReady = false;
        /// <summary>
        /// RtInfo.CycleCount from the previous poll, used to detect a stalled NC cycle.
        /// </summary>
        public static uint lastNCcycleCount = 0;
        /// <summary>
        /// Number of consecutive polls in which the cycle counter did not move. Once a stall is
        /// declared it is set to 10.
        /// </summary>
        public static uint lastNCcycleSameVal = 0;

        public static bool GlobalSaving = false;
        public static bool ParamsSaved = false;
        public static bool PLC_SetMode = false;

        /// <summary>
        /// Message count and change id from the last poll. A change in either one triggers a
        /// messages refresh.
        /// </summary>
        static int NumberOfMessages = 0;
        static int MessageChangeId = 0;

        /// <summary>
        /// Forces the demo-mode branch on the first poll after RT_OK, even when ModeDemo equals the
        /// initial true.
        /// </summary>
        static bool bfirst = true;
        private static bool lastShutDownReq = false;
        /// <summary>
        /// Set once the power-off event has fired and never cleared in this class, so that event
        /// fires at most once per process.
        /// </summary>
        private static bool fShuttingDown = false;
        /// <summary>
        /// Filled on each read and passed to PLC.PLCStates.PLCTestOpenWindow at the end of the
        /// poll.
        /// </summary>
        private static Direct.PLC.PLCStates.tPLCOpenWindow PLCOpenWin = new Direct.PLC.PLCStates.tPLCOpenWindow();
        /// <summary>Per get RT data all'avvio iniziale di VELRETOR</summary>
        public static unsafe void GetAllRtData(int iHMIWatchdog, bool iGetMessage)
        {
            // Any exception marks the machine and NC as not ready. Only the general catch raises
            // an emergency event.
            try
            {
                uint plcButtons = 0;
                int keybLow = 0;
                int keybHigh = 0;
                Int16 yaxley = 0;
                Int16 spindleOvr = 0;
                int retStatus = 0;

                // In local mode the status and info structs are copied by value from shared memory
                // pointers, and the read always counts as successful.
                if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                {
                    memRtStatus = *StateInternal.pRtStatus;
                    RtInfo = *StateInternal.pRtInfo;
                    keybLow = StateInternal.KeybLow;
                    keybHigh = StateInternal.KeybHigh;
                    yaxley = StateInternal.Yaxley;
                    spindleOvr = StateInternal.SpindleOvr;
                    ftempCpu = StateInternal.CPUTemp;
                    ftempSys = StateInternal.SysTemp;
                    plcButtons = StateInternal.PLCButtons;
                    PLCOpenWin = *StateInternal.pPLCOpnWin;

                    retStatus = 1;
                }
                else
                {
                    // Date is stamped before the remote call, which then fills the buffer by
                    // reference. A return of zero skips all processing below.
                    memRtStatus.Date = DateTime.Now.ToFileTimeUtc();

                    // Every cached field and event below depends on this call returning nonzero.
                    retStatus = Direct.Common.State.GetRtMultiStatus(iHMIWatchdog,
                        ref memRtStatus, ref RtInfo, ref ftempCpu, ref ftempSys,
                        ref plcButtons, ref keybLow, ref keybHigh, ref yaxley, ref spindleOvr, ref PLCOpenWin);
                }

                // In HMI client mode a changed nonzero start stamp means the runtime was reloaded,
                // so the loader form is shown. For example, a stamp of 100 followed by 250
                // triggers it; 0 on either side does not.
                if (retStatus != 0)
                {
                    // non si esegue su rt windows CE per evitare di ripulire mem shared
                    if (Direct.Config.HMIClientMode && RtStartTime != memRtStatus.RtStartTime
                        && RtStartTime != 0 && memRtStatus.RtStartTime != 0)
                    {
                        // reload rt -> restart application
                        StateInternal.ShowLoaderForm();
                    }
                    // A zero stamp is not stored, so a read without a stamp cannot trigger the
                    // restart check on the next poll.
                    if (memRtStatus.RtStartTime != 0)
                        RtStartTime = memRtStatus.RtStartTime;

                    RtStatus = memRtStatus;

                    // Legge lo stato di spegnimento
                    if ((memRtStatus.ShutDownReq != lastShutDownReq) ||
                        (memRtStatus.MchOK != MchOn))
                    {
                        // While AutoRefresh.InitRun is true the shutdown check is skipped, and
                        // lastShutDownReq is left unchanged.
                        if (AutoRefresh.InitRun == false)
                        {
                            lastShutDownReq = memRtStatus.ShutDownReq;

                            // A shutdown request with the machine off fires power-off once and
                            // returns early, skipping every other check for this poll. MchOn stays
                            // stale, so the next poll still sees the MchOK change and raises
                            // EventEmgFire(0).
                            if ((memRtStatus.MchOK == false) && (memRtStatus.ShutDownReq == true) && !fShuttingDown)
                            {
                                if (_pWROffevent != null)
                                {
                                    if (AutoRefresh.MainControl != null)
                                    {
                                        AutoRefresh.MainControl.Invoke(_pWROffevent);
                                    }
                                    else _pWROffevent();
                                }
                                fShuttingDown = true;
                                return;
                            }
                        }
                    }

                    // Machine-on change is reported as emergency type 0, after the shutdown branch
                    // has had its chance to return.
                    if (memRtStatus.MchOK != MchOn)
                    {
                        MchOn = memRtStatus.MchOK;

                        EventEmgFire(0);
                    }
                    // controllo sul cambiamento del ciclo di NC
                    if (RtInfo.CycleCount == lastNCcycleCount)
                    {
                        // Stall watchdog. With NCReady true and CycleCount unchanged on polls 1 to
                        // 6, the sixth poll (6 > 5) forces NCReady false and Status to ReadErr, so
                        // NcReady drops below and EventEmgFire(1) follows.
                        lastNCcycleSameVal++;
                        if (memRtStatus.NCReady && lastNCcycleSameVal > 5)
                        {
                            memRtStatus.NCReady = false;
                            RtInfo.Status = AlnoTo.Direct.Common.State.RtStates.ReadErr;
                            lastNCcycleSameVal = 10;
                        }
                    }
                    else lastNCcycleSameVal = 0;
                    // Saved after the comparison, so the next poll compares against this poll's
                    // count.
                    lastNCcycleCount = RtInfo.CycleCount;

                    if (memRtStatus.NCReady != NcReady)
                    {
                        NcReady = memRtStatus.NCReady;

                        EventEmgFire(1);
                    }

                    // The comparison uses the inverted cache, so an event fires whenever NcKbReady
                    // would change.
                    if (memRtStatus.NCKeybReady != !NcKbReady)
                    {
                        NcKbReady = !memRtStatus.NCKeybReady;

                        EventEmgFire(2);
                    }
                    // ECAT readiness change is reported as emergency type 3.
                    if (memRtStatus.ECATReady != NcECATReady)
                    {
                        NcECATReady = memRtStatus.ECATReady;

                        EventEmgFire(3);
                    }
                    if (memRtStatus.PlcChSelKeyb != KeyboardChSel)
                    {
                        KeyboardChSel = memRtStatus.PlcChSelKeyb;

                        EventKeyboardChSelFire();
                    }
                    if (memRtStatus.AccessDis != NCAccessProtect.IntNumber)
                    {
                        NCAccessProtect.IntNumber = (int)memRtStatus.AccessDis;

                        EventPlcAccessChangeFire();
                    }
                    // OptionsHMI is updated silently, with no event.
                    if (memRtStatus.PermHMIData != OptionsHMI.UInt64Number)
                        OptionsHMI.UInt64Number = memRtStatus.PermHMIData;

                    if (memRtStatus.iButtonData_kb0 != iButtonData[0])
                    {
                        iButtonData[0] = memRtStatus.iButtonData_kb0;
                        EventiButtonChangeFire(0);
                    }
                    if (memRtStatus.iButtonData_kb1 != iButtonData[1])
                    {
                        iButtonData[1] = memRtStatus.iButtonData_kb1;
                        EventiButtonChangeFire(1);
                    }
                    if (memRtStatus.iButtonData_kb2 != iButtonData[2])
                    {
                        iButtonData[2] = memRtStatus.iButtonData_kb2;
                        EventiButtonChangeFire(2);
                    }
                    if (memRtStatus.iButtonData_kb3 != iButtonData[3])
                    {
                        iButtonData[3] = memRtStatus.iButtonData_kb3;
                        EventiButtonChangeFire(3);
                    }


                    // evento al cambio dell'ecat ready
                    if (memRtStatus.NCInitOK != bRtEcatOk)
                    {
                        bRtEcatOk = memRtStatus.NCInitOK;

                        // The axis list is cleared and rebuilt before EventRTInit fires, so
                        // handlers see a fresh list. This happens only when NCInitOK becomes true
                        // and Direct.Config.RT_OK holds.
                        if (bRtEcatOk && Direct.Config.RT_OK)
                        {
                            if (Channel.Positions.ChannelAxisList.Count > 0)
                                Channel.Positions.ChannelAxisList.Clear();

                            Channel.Positions.Init();
                            EventRTInitFire();
                        }
                    }
                    // evento per il cambio della modalità demo
                    if ((memRtStatus.ModeDemo != fDemoMode) || (bfirst && Direct.Config.RT_OK))
                    {
                        bfirst = false;
                        fDemoMode = memRtStatus.ModeDemo;

                        // KeyInfo don't work on OLD demokey
                        if (Direct.Common.State.GetRtKeyInfo(ref memKeyInfo.KeyStatus, ref memKeyInfo.KeyNumber, ref memKeyInfo.KeyName))
                        {
                            KeyInfo.KeyName = memKeyInfo.KeyName;
                            KeyInfo.KeyNumber = memKeyInfo.KeyNumber;
                            KeyInfo.KeyStatus = memKeyInfo.KeyStatus;
                        }
                        else
                        {
                            KeyInfo.KeyName = "err"; KeyInfo.KeyNumber = 254; KeyInfo.KeyStatus = 1;
                        }

                        EventDemoModeFire();
                    }
                    // Macthano numero di Linee ?
                    if (iGetMessage)
                    {
                        // Messages are checked only when the caller asks for them. Either a new
                        // change id or a new count refreshes the list.
                        if (memRtStatus.MsgChngId != MessageChangeId ||
                            memRtStatus.NumbOfMsgsOnScreen != NumberOfMessages)
                        {
                            MessageChangeId = memRtStatus.MsgChngId;
                            NumberOfMessages = memRtStatus.NumbOfMsgsOnScreen;

                            // final - refrest param  
                            Common.Messages.EventRefreshMessagesFire(NumberOfMessages);
                        }
                    }

                    if (memRtStatus.Saving != GlobalSaving)
                    {
                        GlobalSaving = memRtStatus.Saving;

                        EventGlobalSavingFire();
                    }
                    if (memRtStatus.ParamSaved != ParamsSaved)
                    {
                        ParamsSaved = memRtStatus.ParamSaved;

                        EventParamsSavedFire();
                    }
                    // fine resrech dati periodico

                    // sportello principale VELRETOR
                    if (AutoRefresh.GetRefreshBreakOff)
                        return;
                    // Keyboard 0 takes its LED values from this status read. RefreshKeyLed(false)
                    // then queries keyboards from index 1 upward.
                    SwMachineKeyb.EventKeyLedChangeFire(0, keybLow, keybHigh,yaxley, spindleOvr);
                    if (AutoRefresh.GetRefreshBreakOff)
                        return;
                    SwMachineKeyb.RefreshKeyLed(false);

                    //SEGNALI PLC 
                    if (AutoRefresh.GetRefreshBreakOff)
                        return;

                    // Compared with the value held by PLC.PLCButtons; the event fires after that
                    // value is updated.
                    if (plcButtons != PLC.PLCButtons.PLCButtonsState)
                    {
                        PLC.PLCButtons.PLCButtonsState = plcButtons;
                        PLC.PLCButtons.EventPLCButtonStateFire();
                    }
                    if((memRtStatus.PLC_SetMode != PLC_SetMode))
                    {
                        PLC_SetMode = memRtStatus.PLC_SetMode;
                        EventPLCSetModeFire();
                    }

                    // test digital signal from PLC to open window
                    if (AutoRefresh.GetRefreshBreakOff)
                        return;

                    // Runs on every successful poll that is not broken off, whether or not the
                    // window data changed.
                    PLC.PLCStates.PLCTestOpenWindow(PLCOpenWin);
                }
            }
            catch (System.Threading.ThreadAbortException efg)
            {
                string msg = efg.Message;

                MchOn = false;
                NcReady = false;
            }
            catch (Exception)
            {
                string msg = "exception2 in GetRtAllState";
                MchOn = false;
                NcReady = false;

                EventEmgFire(1);
            }
        }


        /// <summary>
        /// Tells whether an option bit is enabled. With NewEcatNVRAM every option is looked up;
        /// otherwise only group 21 with iOption above 0, and group 10 with iOption 15, are looked
        /// up, and every other combination returns true.
        /// </summary>
        public static bool CheckOption(int iGroup, int iOption, int iSubOp)
        {
            if (Direct.Config.NewEcatNVRAM)
            {
                // ritorna in mem
                SSelect.CBitsIdTag idx = SSelect.GetIdxFromOpCode(iGroup, iOption, iSubOp);
                // An unknown opcode, or a GetEBData call that returns nonzero, makes the result
                // false.
                if (idx != null)
                {
                    UInt64 memVar1 = 0;
                    UInt64 memVar2 = 0;
                    if (Direct.Common.State.GetEBData(ref memVar1, (short)idx.Group) == 0)
                    {
                        // Masks one bit of the group word. With Bit 3 the mask is 8; a word of
                        // 0x0C gives 8, so the result is true. C# masks a ulong shift count to six
                        // bits, so Bit must be below 64.
                        memVar2 |= (UInt64)1 << idx.Bit;
                        memVar1 &= memVar2;

                        return memVar1 != 0;
                    }
                }
                return false;
            }
            else
            {
                if (((iGroup == 21) && (iOption > 0)) ||
                    ((iGroup == 10) && (iOption == 15)))
                {
                    // ritorna in mem
                    SSelect.CBitsIdTag idx = SSelect.GetIdxFromOpCode(iGroup, iOption, iSubOp);
                    if (idx != null)
                    {
                        UInt64 memVar1 = 0;
                        UInt64 memVar2 = 0;
                        if (Direct.Common.State.GetEBData(ref memVar1, (short)idx.Group) == 0)
                        {
                            memVar2 |= (UInt64)1 << idx.Bit;
                            memVar1 &= memVar2;

                            return memVar1 != 0;
                        }
                    }
                    return false;
                }
            }
            // se non c'è nessuna condizione, allora e' VERO
            return true;
        }



    }

    /// <summary>
    /// Relays LED state of the machine keyboards, one event per keyboard index, through the same
    /// UI-thread dispatch used by State.
    /// </summary>
    public class SwMachineKeyb
    {

        public delegate void EventKeyLedChangeDelegate(int ch, int lowled, int highled, short yaxley, short spindle);
        private static EventKeyLedChangeDelegate _rKeyLed;
        /// <summary>
        /// withfirstone false starts at index 1, because GetAllRtData already sends keyboard 0 from
        /// its own status read.
        /// </summary>
        public static void RefreshKeyLed(bool withfirstone)
        {
            int i = 0;
            if (!withfirstone) i = 1;
            // Index runs up to Direct.Config.NumberOfPLCKeybNumber exclusive. If that is 0, or 1
            // with withfirstone false, nothing is sent.
            while (i < Direct.Config.NumberOfPLCKeybNumber)
            {
                int intlowled = 0;
                int intighled = 0; 
                Int16 yaxley = 0; Int16 spindle = 0;
                // An event is raised only for keyboards whose GetDispLed call returns nonzero. The
                // others are skipped silently.
                if (Convert.ToBoolean(Direct.Common.SwMachineKeyb.GetDispLed(i,
                    ref intlowled, ref intighled,
                    ref yaxley, ref spindle)))
                {
                    EventKeyLedChangeFire(i, intlowled, intighled, yaxley, spindle);
                }
                 i++;
            }
        }
        
        public static event EventKeyLedChangeDelegate EventKeyLedChange
        {
            add { _rKeyLed += value; }
            remove { _rKeyLed -= value; }
        }
        /// <summary>
        /// Handlers receive the keyboard index, the low and high LED words, and the two short
        /// values as read, with no changes made.
        /// </summary>
        public static void EventKeyLedChangeFire(int index, int lowled, int highled, short yaxley, short spindle)
        {
            if (_rKeyLed != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rKeyLed, index, lowled, highled, yaxley, spindle);
                }
                else
                    _rKeyLed(index, lowled, highled, yaxley, spindle);
            }
        }
    }
}
