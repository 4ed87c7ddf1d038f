using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using AlnoTo.Direct.PLC;

namespace AlnoTo.Direct.Common
{
  public static class State
  {

    /// <summary>
    /// Provides information about NC-Kernel Status
    /// </summary>
    public static byte GetRtInfo(ref tRtInfo p)
    {      
      // Every call goes to the remote client channel in HMI client mode, otherwise to the local
      // native library; both paths must keep the same signature.
      if (Config.HMIClientMode)
        return StateSerialize.GetRtInfo(ref p);
      else
        return StateDLL.GetRtInfo(ref p);
    }

    public static bool GetRtStatus(ref tRtStatus oStatus)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetRtStatus(ref oStatus);
      else
        return StateDLL.GetRtStatus(ref oStatus);
    }

    public static byte HMIWatchdog(int HMIWDfeed)
    {
      if (Config.HMIClientMode)
        return StateSerialize.HMIWatchdog(HMIWDfeed);
      else
        return StateDLL.HMIWatchdog(HMIWDfeed);
    }

    /// <summary>
    ///   Liefert die Emulationsgeschwindigkeit des Kernels.
    /// </summary>
    /// <returns>
    ///   1 - normally result; <para/>
    ///   0 - error;<para/>
    ///   -1 - emulation is work in RealRun;<para/>
    ///   -2 - function not implement on LQ-Series or it is error;
    /// </returns>
    public static int GetEmulSpeedMultiplier()
    {
      // In client mode no remote call exists for this, so -1 is returned, which the summary lists
      // as the RealRun answer.
      if (Config.HMIClientMode)
        return -1;
      
      return StateDLL.GetEmulSpeedMultiplier();
    }

    /// <summary>
    ///   Initiiert die Emulationsgeschwindigkeit des Kernels. <para/>
    ///   Mit der Funktion wird die Emultions-Geschwindigkeit des NC-Kernels initiiert. 
    /// </summary>
    /// <returns>
    ///   1 - normally result; <para/>
    ///   0 - error;<para/>
    ///   -2 - function not implement on LQ-Series or it is error;
    /// </returns>
    public static int SetEmulSpeedMultiplier(int iMultiplier)
    {
      // Same client-mode answer as the getter: -1, without contacting the kernel.
      if (Config.HMIClientMode)
        return -1;

      return StateDLL.SetEmulSpeedMultiplier(iMultiplier);
    }

    public static void MaxTimeReset()
    {
      if (Config.HMIClientMode)
        StateSerialize.MaxTimeReset();
      else
        StateDLL.MaxTimeReset();
    }

    /// <summary>
    ///   Возвращает состояния NC и PlC
    /// </summary>
    public static int GetRtMultiStatus(int iHMIWDfeed, ref tRtStatus oStatus, ref tRtInfo oInfo, ref byte oCpuTemp, ref byte oSysTemp, ref UInt32 oPLCButtons, ref int oKeybLow, ref int oKeybHigh, ref Int16 oYaxley, ref Int16 oSpindleOvr, ref PLCStates.tPLCOpenWindow oPLCOpnWin)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetRtMultiStatus(iHMIWDfeed, ref oStatus, ref oInfo, ref oCpuTemp, ref oSysTemp, ref oPLCButtons, ref oKeybLow, ref oKeybHigh, ref oYaxley, ref oSpindleOvr, ref oPLCOpnWin);
      else
        return StateDLL.GetRtMultiStatus(iHMIWDfeed, ref oStatus, ref oInfo, ref oCpuTemp, ref oSysTemp, ref oPLCButtons, ref oKeybLow, ref oKeybHigh, ref oYaxley, ref oSpindleOvr, ref oPLCOpnWin);
    }

    /// <summary>
    ///   Конфигурация ведения журнала событий PLC
    /// </summary>
    /// <param name="enable">флаг включения журнирования</param>
    public static bool SetConfigMOPlog(bool enable)
    {
      if (Config.HMIClientMode)
        return StateSerialize.SetConfigMOPlog(enable);
      else
        return StateDLL.SetConfigMOPlog(enable);
    }

    public static bool GetConfigMOPlog(ref bool enable)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetConfigMOPlog(ref enable);
      else
        return StateDLL.GetConfigMOPlog(ref enable);
    }

    /// <summary>
    ///   Set FB20 In:SafetyState value.  0 - NCready; 1 - "static work or edit"; 2 - "cycle work with ESTOP";
    /// </summary>
    public static void SetGroundState(int value)
    {
      if (Config.HMIClientMode)
        StateSerialize.SetGroundState(value);
      else
        StateDLL.SetGroundState(value);
    }

    /// <summary>
    ///   Get FB20 IsSafeState Value.
    /// </summary>
    public static bool GetGroundState()
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetGroundState();
      else
        return StateDLL.GetGroundState();
    }

    public static ushort SystemPowerModeChangedEvents(int modeVal)
    {
      // вызов метода tStat работает с памятью приложения, следовательно нельзя удаленно пользоваться методом
      if (Config.HMIClientMode)
        return 0;
      else 
        return StateDLL.SystemPowerModeChangedEvents(modeVal);
    }

    /// <summary>
    ///   Get info about pressed keys
    ///   <para/>
    ///   The function copies a information about pressed keys at the memory area, which was reserved and pointed on a parameter "name".
    /// </summary>
    /// <param name="status">
    ///  1:    press a key; <para/>
    ///  if = 2:    release a key;<para/>  
    /// The integer variable is specified at a return of a status of the last pressed key. <para/>
    /// </param>
    /// <param name="number">
    ///   1: HardwareKey as PinNr 1..47 <para/>
    ///   10000= Keyboard shift-key <para/>
    ///   10001..10255 = ScanCodes
    /// </param>
    /// <param name="name">
    /// The character-string is specified, i.e. one key or acceleration combinations, which where pressed last.<para/>
    /// If there is an error or no key-information is present, then the character-string is empty.<para/>
    /// Der character-string "None" will be returned, if at press a key, there is not entity in tables of acceleration and format import KeyInfo.ini.<para/>
    /// The structure of tables with information about keys and format of import file "KeyInfo.INI" shown to the example: <para/>
    /// { VELRETOR standard 19" keybord } <para/>
    /// [ normally Key-Codes distribution at key-field ]<para/>
    /// line 1 : LushNr 1,2,3,4,5....15; <para/>   
    /// line 2 : LushNr 20,21,22,23,24...34; <para/>
    /// line 3 : LushNr 35,36,37,38,39....49; <para/>
    /// line 4 : LushNr 50,52,53,54,55,.....64;<para/>   
    /// [KeyName] <para/> 
    /// 1=F1 <para/>
    /// 2=F2 <para/>
    /// ...   n=Fn<para/>
    ///[Shift+KeyName] <para/>
    /// 1=F1S <para/>
    /// 2=F2S <para/>
    /// ... n=FnS <para/>
    ///[ScanCode] <para/>
    /// 10001=NUM_Lock <para/>
    /// 10002=NUM [/] <para/>
    /// 10003=NUM [*] <para/>
    /// 10004=NUM [-] <para/>
    /// 10005=NUM [+] <para/>
    /// 10006=NUM [Enter] <para/>
    /// ...    <para/>
    /// 1255=KeyName
    /// </param>
    public static bool GetRtKeyInfo(ref UInt16 status, ref UInt16 number, ref string name)
    {
      if (Config.HMIClientMode)
        return false;

      // The native call returns a pointer to a Unicode string owned by the native side; it is only
      // read here, never freed.
      IntPtr st = IntPtr.Zero;

      var isUpdated = StateDLL.GetRtKeyInfo(ref status, ref number, ref st);

      // name is left unchanged when no new key info arrived, so callers keep the previous text.
      if(isUpdated)
        name = Marshal.PtrToStringUni(st);

      // Cleared so the native pointer is not kept past this call.
      st = IntPtr.Zero;

      return isUpdated;
    }

    /// <summary>
    ///   Записывает в буфер Beep-ов массив байт - формы сигнала (Новый вариант - Массив байт состоящий из 0,1,-1)
    /// </summary>
    /// <param name="iData">массив байт, считанный с файла (Начиная с 11 байта)</param>
    /// <param name="iLength">Длина массива</param>
    public static bool SetBeepWave_API(byte[] iData, int iLength)
    {
      if (Config.HMIClientMode)
        return false;

      return StateDLL.SetBeepWave_API(iData, iLength);
    }

    /// <summary>
    ///   Воспроизводит сигнал записанный в буфере или файле Beep.wav
    /// </summary>
    public static void PlayBeep()
    {
      if (Config.HMIClientMode)
        StateSerialize.PlayBeep();
      else
        StateDLL.PlayBeep();
    }

    /// <summary>
    ///   Включает или отключает режим постоянного Beep, игнорируя настройки из файла и по умолчанию
    /// </summary>
    public static void SetBeepEnable_API(bool enable)
    {
      if (Config.HMIClientMode)
        StateSerialize.SetBeepEnable_API(enable);
      else
        StateDLL.SetBeepEnable_API(enable);
    }

    public static bool GetHwTemperature(ref byte cpuTemp, ref byte sysTemp)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetHwTemperature(ref cpuTemp, ref sysTemp);
      else
        return StateDLL.GetHwTemperature(ref cpuTemp, ref sysTemp);
    }
    
    public static Int32 CheckFileExists(string iFileName)
    {
      if (Config.HMIClientMode)
      {
        var length = 0;
        uint hd = 0;
        // In client mode the remote side performs the existence check; hd and length are required
        // by the call but ignored here.
        return StateSerialize.OpenCloseFile(iFileName, eNCTFOpenTyp.CheckExist, ref hd, out length);
      }
      else
      {
        // Locally, 1 means exists, 0 means missing, and -2 means the path could not be examined,
        // for example an invalid name.
        try
        {
          FileInfo info = new FileInfo(iFileName);
          return info.Exists ? 1 : 0;
        }
        catch
        {

        }
        return -2;
      }
    }

    public static Int32 ReadFile(string iFileName, MemoryStream ioStream)
    {
      if (Config.HMIClientMode)
      {
        var length = 0;
        uint hd = 0;

        var res = StateSerialize.OpenCloseFile(iFileName, eNCTFOpenTyp.OpenFile, ref hd, out length);

        if (res > 0)
        {
          int offs = 0;
          int rdDat = 1;
          // Each request asks for at most 1100 bytes; the remote read may return fewer, and the
          // count it returns drives the offset.
          int punckSize = 1100; // Порция загрузки файла

          // Stops when the whole length is read or a read returns 0 or less, so a stalled or
          // failed read cannot loop forever.
          while ((offs < length) && (rdDat > 0))
          {
            rdDat = StateSerialize.ReadFile(hd, ref punckSize, offs, ioStream);

            // A negative read result is not added, so offs never moves backwards; it still ends
            // the loop.
            if(rdDat >= 0)
              offs += rdDat;
          }

          var Ret = 0;

          // 1 only if exactly the reported length arrived; a short read returns 0 but the file is
          // still closed.
          if (length == offs)
            Ret = 1;

          // The close is sent whether or not the read completed, so the remote handle is released
          // on every path after a successful open.
          StateSerialize.OpenCloseFile(iFileName, eNCTFOpenTyp.CloseFile, ref hd, out length);

          return Ret;
        }

        // -2 means the remote open failed; -1 means the local mode, where remote file reading is
        // not available.
        return -2;
      }
      else 
        return -1;
    }
    
    /// <summary>
    ///   Установка состояния интерфейса создает запрос к NC информация PLC.
    /// </summary>
    public static eBBOXCmdSt SetDatHMI(Int32 iCmd, byte[] iData, bool iCancel)
    {
      // Sending raw bytes exists only on the remote channel; locally -1 is returned, which is not
      // a defined eBBOXCmdSt value.
      if (Config.HMIClientMode)
        return StateSerialize.SetDatHMIB(iCmd, iData, iCancel);
      else
        return ((eBBOXCmdSt)(-1));
    }

    /// <summary>
    ///   Specifies the path and filename for writing to data to NC.
    /// </summary>
    public static eBBOXCmdSt SetDatHMI(Int32 iCmd, string iFileName, bool iCancel)
    {
      if (Config.HMIClientMode)
        return StateSerialize.SetDatHMI(iCmd, iFileName, iCancel);
      else
        return StateDLL.NV_SetDatHMI(iCmd, iFileName, iCancel);
    }

    /// <summary>
    ///   Установка состояния, не содержащего данные
    /// </summary>
    public static eBBOXCmdSt GetSt(Int32 iCmd, ref Int32 oRes)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetSt(iCmd, ref oRes);
      else
        return StateDLL.NV_GetSt(iCmd, ref oRes);
    }

      /// <summary>
    ///   Установка статуса информации, содержащей данные
    /// </summary>
    public static eBBOXCmdSt GetStDat(Int32 iCmd, ref Int32 oRes, ref byte[] oDat, ref int oDataLen)
    {
      // Like the byte-array SetDatHMI, this works only remotely and returns -1 locally.
      if (Config.HMIClientMode)
        return StateSerialize.GetStDat(iCmd, ref oRes, ref oDat, ref oDataLen);
      else
        return ((eBBOXCmdSt)(-1));
    }

    public static int ExtGen(ref string ioNmb, bool iMode, bool iTest)
    {
      // Capacity 20 gives the native call a writable buffer; the result is copied back into ioNmb
      // only on the local path.
      var sbStr = new StringBuilder(ioNmb, 20);
      var result = -2;

      if (Config.HMIClientMode)
        return StateSerialize.ExtGen(ref ioNmb, iMode, iTest);
      else
      {
        result = StateDLL.NV_ExtGen(sbStr, iMode, iTest);
        ioNmb = sbStr.ToString();
      }
      return result;
    }

    public static int GetEData(ref UInt32 oVer, ref UInt32 oSer, ref Int32 oType, ref Int32 oYear, ref Int32 oCh, ref Int32 oChTyp, ref Int32 oAx, ref Int32 oSp, ref UInt32 oDat, ref Int64 oDate, ref Int64 oOffs)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetEData(ref oVer, ref oSer, ref oType, ref oYear, ref oCh, ref oChTyp, ref oAx, ref oSp, ref oDat, ref oDate, ref oOffs);
      else
        return StateDLL.GetEData(ref oVer, ref oSer, ref oType, ref oYear, ref oCh, ref oChTyp, ref oAx, ref oSp, ref oDat, ref oDate, ref oOffs);
    }

    public static int GetEBData(ref UInt64 oData, Int32 iId)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetEBData(ref oData, iId);
      else
        return  StateDLL.GetEBData(ref oData, iId);
    }

    public static bool GetSer(ref UInt32 oSer, ref Int32 oType, ref Int32 oYear)
    {
      if (Config.HMIClientMode)
        return StateSerialize.GetSer(ref oSer, ref oType, ref oYear);
      else
        return StateDLL.GetSer(ref oSer, ref oType, ref oYear);
    }

    public static Int32 GetDistributor(ref string oName)
    {
      // Capacity 65 is the buffer handed to the native call, which writes the name into it.
      var sbStr = new StringBuilder("", 65);
      Int32 result = -1;

      if (Config.HMIClientMode)
        result = StateSerialize.GetDistributor(ref oName);
      else
      {
        result = StateDLL.NV_GetDistN(sbStr);
        oName = sbStr.ToString();
      }
      return result;
    }

    /// <summary>
    ///   Reading data from NVRAM
    /// </summary>
    public static eResultVal getTIMER(eTimerTyp iType, ref UInt64[] oData, ref byte[] oCRCData, UInt32 iCh, UInt32 iNumbOfData)
    {
      if (Config.HMIClientMode)
        return StateSerialize.getTIMER(iType, ref oData, ref oCRCData, iCh, iNumbOfData);
      else
        return StateDLL.getTIMER(iType, null, oData, oCRCData, iCh, iNumbOfData);
    }

    /// <summary>
    ///   Child function - Call back. Data type and type of function return value
    ///   to Callback-Function should be the same as defined here.
    /// </summary>
    public delegate void NVRAM_Callback_type(IntPtr Data, UInt32 DataLen, eResultVal Result);

    /// <summary>
    ///   Reading data from NVRAM with call-back
    /// </summary>
    public static eResultVal getTIMER_Callback(eTimerTyp iType, NVRAM_Callback_type LPCallBack, UInt32 iCh, UInt32 iNumbOfData)
    {
      // Callback forms exist only locally, since a delegate into this process cannot be passed
      // over the remote channel.
      if (Config.HMIClientMode)
        return eResultVal.RES_NotImplemented;
      else
        return StateDLL.getTIMER(iType, LPCallBack, null, null, iCh, iNumbOfData);
    }

    /// <summary>
    ///   Writing data to NVRAM
    /// </summary>
    public static eResultVal setTIMER(eTimerTyp iType, ref UInt64[] iData, UInt32 iCh, UInt32 iNumbOfData)
    {
      if (Config.HMIClientMode)
        return StateSerialize.setTIMER(iType, iData, iCh, iNumbOfData);
      else
        return StateDLL.setTIMER(iType, null, iData, iCh, iNumbOfData);
    }

    /// <summary>
    ///   Writing data to NVRAM - Callback
    /// </summary>
    public static eResultVal setTIMER_Callback(eTimerTyp iType, NVRAM_Callback_type LPCallBack, UInt64[] iData, UInt32 iCh, UInt32 iNumbOfData)
    {
      if (Config.HMIClientMode)
        return eResultVal.RES_NotImplemented;
      else
      return StateDLL.setTIMER(iType, LPCallBack, iData, iCh, iNumbOfData);
    }

    /// <summary>
    /// -1 - function not implement on LQ-Series<para/>
    /// 0 - error<para/>
    /// 1 - function is ok<para/>
    /// </summary>
    public static int GetSTime(ref UInt64 oData, ref sDateTime oTime, bool iLocalTime)
    {
      // Only the remote channel supports the system time; locally -1 is returned, matching the
      // summary's "not implemented".
      if (Config.HMIClientMode)
        return StateSerialize.GetSTime(ref oData, ref oTime, iLocalTime);
      else
        return -1;
    }

    public static int SetSTime(UInt64 iData, sDateTime iTime, bool iLocalTime)
    {
      if (Config.HMIClientMode)
        return StateSerialize.SetSTime(iData, iTime, iLocalTime);
      else
        return -1;
    }

    public enum RtStates
    {
      Timeout2 = -3,
      KbdError = -2,
      WdError = -1,
      Timeout = 0,
      Running = 1,
      OpenErr = 2,
      ReadErr = 3,
      WriteErr = 4,
      RtMutexErr = 5,
      HMIwdErr = 6,
      HwDrvClosed = 7,
      PlcMutexErr = 8,
      NotStarted = 9,
      EcatError = 10,
      SystemHalt = 11
    }

    public enum EmTypes
    {
      RealRun = 0,
      RealTest = 1,
      EmulTimer = 2,
      EmulCE = 3,
      EmulXP = 4,
      EmulEth = 5
    }

    /// <summary>
    /// Field order and types form the native layout of the kernel info block and must not be
    /// reordered.
    /// </summary>
    public struct tRtInfo
    {
      public EmTypes EmType;
      public RtStates Status;
      public PLCStates.PlcStates StatusPlc;
      public UInt32 CycleCount;
      public int TimeUsed, TimeUsedMax, PlcCycle, PlcCycleMax;
      public double Test1, Test2, Test3, Test4;
      public int HwTimeUsed, HwTimeMax, ChTimeUsed, ChTimeMax, PhyTimeUsed, PhyTimeMax, PlcTimeUsed, PlcTimeMax;
      public int PlcTimeMin, PhyTimeMin, ChTimeMin, HwTimeMin, PlcCycleMin, TimeUsedMin;
      public int RtCycleTime, RtCycleTimeMax, RtCycleTimeMin;
      public sbyte CPU0usage, CPU1usage, CPU2usage, CPU3usage;
      public sbyte CPU0usageMax, CPU1usageMax, CPU2usageMax, CPU3usageMax;
    }

    /// <summary>
    /// Each bool is marshalled as one byte to match the native struct; without U1 it would default
    /// to four bytes and shift every later field.
    /// </summary>
    public struct tRtStatus
    {
      [MarshalAs(UnmanagedType.U1)]
      public bool NCReady;
      [MarshalAs(UnmanagedType.U1)]
      public bool NCKeybReady;
      [MarshalAs(UnmanagedType.U1)]
      public bool ECATReady;
      [MarshalAs(UnmanagedType.U1)]
      public bool MchOK;
      public Int64 Date;
      [MarshalAs(UnmanagedType.U1)]
      public bool Saving;
      [MarshalAs(UnmanagedType.U1)]
      public bool ShutDownReq;
      public Int32 PlcChSelKeyb;
      public UInt32 AccessDis;
      [MarshalAs(UnmanagedType.U1)]
      public bool NCInitOK;
      [MarshalAs(UnmanagedType.U1)]
      public bool ModeDemo;
      [MarshalAs(UnmanagedType.U1)]
      public bool ModeScreenOff;
      public Int32 NumbOfMsgsOnScreen;
      public Int32 MsgChngId;
      [MarshalAs(UnmanagedType.U1)]
      public bool ParamSaved;
      // Время запуска ядра и системы, если перезагрузка отменяется сохранением параметров в него заносится 0
      public Int64 RtStartTime;
      
      // byte0.0 - Ctrl+L, .1 .2 .3 .4 - M0..M4, .5 - Toolkit, .6 - SKip, .7 - +
      // byte1.0 - OutMark, .1 - "-", .2 - M.D, .3 - Cyc, .4 MDT, .5 Arbin, .6 Arbout, .7 voidNo2
      // byte2.0 - FR, .1 Bdrill, .2 Start, .3 Stop, .4 SaveParam, .5 SaveData, .6 ProgLock, .7 LoadData
      // byte3.0 - Clr, .1 Read, .2 Men, .3 itBrk, .4 R, .5 TransBack, .6 T2Keys, .7 ShutDownReq
      // byte4.0 - Save, .1 Load, .2 File, .3 PartTurn, .4 Stock, .5 Tools, .6 PLC, .7 Time
      public UInt64 PermHMIData;
      
      // byte0.0 - X-, .1 X+, .2 Y-, .3 Y+, .4 Z-, .5 Z+, .6 AX4-, .7 AX4+
      // byte1.0 - Sp-, .1 Sp+, .2 AX5-, .3 AX5+, .4 AX6-, .5 AX5+, .6 AX4,5 =0, .7
      // byte2.0 - MeasureBtn, .1 RapidDn, .2 RapidOn, .3 AX5<- - SkipAxisMove - в плц есть, но не включено.
      // byte3.0 - AperDecr, .1 AperIncr, .2 SpOff, .3 SpOn, .4 SpBrake, .5 sp4 Off, .6 sp4 On, .7 sp4 Br
      // byte4.0 - sp5 Off, .1 sp5 On, .2 sp5 Br, .3 sp6 Off, .4 sp6 On, .5 sp6 Br, .6 -, .7 -
      public UInt64 iButtonData_kb0;
      
      // iButton #1, byte 7 - state
      public UInt64 iButtonData_kb1;
      
      // iButton #2, byte 7 - state
      public UInt64 iButtonData_kb2;
      
      // iButton #3, byte 7 - state
      public UInt64 iButtonData_kb3;
      
      [MarshalAs(UnmanagedType.U1)]
      public bool PLC_ToolTableEditEnable;
      [MarshalAs(UnmanagedType.U1)]
      public bool PLC_SetMode;

    }
    
    /// <summary>
    /// Positive values are command states and negative values are buffer errors, so callers can
    /// test the sign for failure.
    /// </summary>
    public enum eBBOXCmdSt
    {
      // 16 - Команда загружена в буфер команд
      CmdPushOK = 16,

      // 15 - Команды нет в буфер команд
      CmdNotInBuff = 15,

      // 14 - Команда выполнена ( можно вытащить из команды ответ NC)
      CmdFinish = 14,

      // 12 - Команда выполняется
      CmdRun = 12,

      // 11 - Команда ждет выполнения
      CmdWait = 11,

      // 10 - Команда "Пусто"
      CmdEmpty = 10,

      // -50 - Ошибка при удалении команды из буфера
      ClrErr = -50,

      // -51 - "Ошибка длинны передаваемых данных в команде"
      DataLenErr = -51,

      // -52 - "Буфер переполнен. Ожидайте и попробуйте отправить команду позже."
      BuffFull = -52,

      // -53 - "Error at Init of Buffer"
      InitError = -53,

      // Names the licence-file polling (CalraDor StyleForm) uses for running and finished.
      BUSY = CmdRun,
      RESULT = CmdFinish
    }

    public enum eResultVal
    {
      RES_Success = 1, // Метод выполнен успешно
      RES_CRCError = 0, // Ошибка CRC при передаче данных Интерфейсом
      RES_MutexError = -1, // Ошибка мьюткса сервера сообщений
      RES_ParamInvalid = -2, // Задан неправильный параметр.
      RES_OutOfFrame = -3, // выход за пределы рабочего диапазон
      RES_Failure = -4, // Ошибка выполнения. Процедура не была выполнена из-за ошибки в приложении
      RES_MutexTimout = -5, // RES_MutexError, ожидание окончания метода стоп результата не дало
      RES_EventTimout = -6, // RES_EventError
      RES_ECAT_DataErr = -7, // Ошибка коммуникации с системой ECAT
      RES_ECAT_ReadTout = -8, // Ошибка - Таймаут чтения с модуля ECAT
      RES_ECAT_WriteTout = -9, // Ошибка - Таймаут записи на модуль ECAT
      RES_OutOfRange = -10, // -10 - Выход за границу диапазона
      RES_DataError = -11, // -11 - ошибка данных запроса
      RES_BBOX_Work = -12, // процесс обмена с BBOX еще работает

      RES_FileError = -90, // Ошибка выполнения. Файл не найден или ошибка открытия файла, или прочие ошибки работы с файлом
      RES_FileNameEmpty = -91, // Задано пустое имя файла
      RES_FileInitErr = -92, // Ошибка инициализации счетчиков при загрузке файла

      RES_InternalError = -99, // Внутренняя ошибка выполнения в NCKernel
      RES_NotImplemented = -100, // Команда не реализована
      RES_InitVal = -99999, // Начало/ Инициализация переменной с Результатом

      // Results of a licence-file command as the StyleForm security tab names them. SUCCESS is
      // RES_Success; the other three values are not given by any file: they are distinct
      // placeholders, not the machine's codes.
      SUCCESS = RES_Success,
      WRONGSECFILE = -93,
      WRONGCUSTSECFILE = -94,
      ALSECGOOD = -95
    }

    /// <summary>
    /// Message index of the current language (first argument of EventSetMsgFromCSharpFire).
    /// </summary>
    public enum Language
    {
      CUR = 0
    }

    /// <summary>
    /// Eight 16-bit fields in the same order as the Windows SYSTEMTIME structure.
    /// </summary>
    public struct sDateTime
    {
      public UInt16 wYear;
      public UInt16 wMonth;
      public UInt16 wDayOfWeek;
      public UInt16 wDay;
      public UInt16 wHour;
      public UInt16 wMinute;
      public UInt16 wSecond;
      public UInt16 wMilliseconds;
    }

    /// <summary>
    /// Timer types
    /// </summary>
    public enum eTimerTyp : byte
    {
      T_TIM_UTC, // Time
      T_TIMPwrOn, // Timer: Power on
      T_TIMPayMor, // Timer: Payment more on: from time "N" untill time "P"
      T_TIMPayOffs // Timer: Carrying of payment to next days
    }

    /// <summary>
    /// Marshalled as a signed byte; the numeric values 0, 1, 2 are what the remote side receives,
    /// so the order must stay.
    /// </summary>
    public enum eNCTFOpenTyp : sbyte
    {
      // Проверка наличия файла
      CheckExist = 0,

      // Открытие файла с целью его чтения
      OpenFile,

      // Закрытие файла
      CloseFile
    }
  }
}
