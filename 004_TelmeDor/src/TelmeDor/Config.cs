/*
 * Holds process-wide settings for the HMI as public static fields and properties. Most are plain
 * values that other code reads and writes directly, while a few setters fire events on the shared
 * event class only when the value actually changes. SetFullPathName sets the path roots that the
 * path properties forward to, picks the registry key names for the desktop or CE platform,
 * rebuilds the module version lists and reads DPI, touch and open/save dialog settings. Helper
 * routines cover the per-channel single-block and T-code list files, recursive directory copy,
 * text encoding detection and zip packing and unpacking through SharpZipLib, reporting failures
 * through the message event.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using AlnoTo.Direct;
using AlnoTo.Parameters;

namespace TelmeDor
{
    /// <summary>
    /// Static, so every member is shared by the whole process and the class is never instantiated.
    /// </summary>
    public static class Config
    {
        #region Calculated static member adatas:
        public static readonly bool GetPanelFormEnabled = true;
        #endregion

        #region Multythread Simulate:
        static bool bBaseGestureEn = false;
        /// <summary>
        /// The setter calls EventBaseTouchGestureEnabledFire with the new value only when it
        /// differs from the stored flag, so assigning the same value twice raises one event.
        /// </summary>
        public static bool BaseTouchGestureEnabled
        {
            get { return bBaseGestureEn; }
            set
            {
                if (bBaseGestureEn != value)
                {
                    bBaseGestureEn = value;
                    VELRETOREventClass.EventBaseTouchGestureEnabledFire(value);
                }
            }
        }
        public static bool GetNewPosDataFromNC = true;
        public static bool EnabledMyNCThtml = true;
        public static bool WorkNrSeparated = true;
        public static bool ShowActSysDrive = true;
        public static CMath.IntBits ToolNoseLeft = new CMath.IntBits(0);
        /// <summary>
        /// The setter stores the requested value only when GetDebug is true, and GetDebug is a
        /// readonly false here, so the stored value stays false. The modified event still fires
        /// whenever the requested value differs from the stored one.
        /// </summary>
        public static bool ToolNoseKarussel
        {
            get { return bToolNoseKarussel; }
            set
            {
                if (bToolNoseKarussel != value)
                {
                    bToolNoseKarussel = GetDebug ? value : false;
                    VELRETOREventClass.EventToolNoseHandModifiedFire();
                }
            }
        }
        private static bool bToolNoseKarussel = false;
        #endregion

        #region Windows and Controls static member adatas:
        /// <summary>
        /// Filled by SetFullPathName from a bitmap's Graphics; both are zero until that first run.
        /// </summary>
        private static float fDPI_X = 0, fDPI_Y = 0;
        public static float DpiX { get { return fDPI_X; } }
        public static float DpiY { get { return fDPI_Y; } }

        /// <summary>
        /// Maximum touch count from the digitizer query in SetFullPathName; it is 0 before that
        /// query runs and -1 when the query throws.
        /// </summary>
        private static int maxTchnr = 0;
        public static int MaximumTouchNr { get { return maxTchnr; } }

        public static bool DoubleBuffered = true;
        public static bool EnabledShowTenAsys = false;
        #endregion

        #region HMI Remote static member adatas:
        /// <summary>
        /// Read-only pass-throughs to the names held by AlnoTo.Direct.Config; nothing is cached
        /// here, so every read returns the current value there.
        /// </summary>
        public static string HMIClientServerName { get { return AlnoTo.Direct.Config.HMIClientServerName; } }
        public static string HMIClientClientName { get { return AlnoTo.Direct.Config.HMIClientClientName; } }
        #endregion

        #region Software static member adatas:
        /// <summary>
        /// Both get and set go to AlnoTo.Direct.Config, so a change made here is seen by that class
        /// too. GetSBlockFromFile and GetTcodeForFSTFromFile open their files with this encoding,
        /// with byte order mark detection on.
        /// </summary>
        public static Encoding EncodingDefault
        {
            get { return AlnoTo.Direct.Config.EncodingDefault; }
            set { AlnoTo.Direct.Config.EncodingDefault = value; }
        }

        public static bool EnabledTouchEvent = true;
        public static bool EnablePosNewChar = false;
        public static bool EnabledWindowIsChange = true;

        public static bool EnableDirIcons = true;
        public static bool EnableDirLargeIcons = true;
        public static bool EnableXmlLargeIcons = false;
        public static bool AllwaysKeyboardShow = false;
        public static bool EnabledFullHeightByDClick = false;
        public static bool EnabledWinDock = false;
        public static Rectangle WinDockRect = new Rectangle();
        public static int KeyboardChSelNr = 0;
        static bool bEnabledWinChAuto = false;
        /// <summary>
        /// Like BaseTouchGestureEnabled, this setter fires EventChAutoWinChangeFire with the new
        /// value only on an actual change.
        /// </summary>
        public static bool EnabledWinChAuto
        {
            get { return bEnabledWinChAuto; }
            set
            {
                if (bEnabledWinChAuto != value)
                {
                    bEnabledWinChAuto = value;
                    VELRETOREventClass.EventChAutoWinChangeFire(value);
                }
            }
        }
        public static bool MachON = false;
        public static bool InhibitKeyboard = false;
        public static bool NewSaveToFram = false;
        public static bool NewEcatNVRAM = false;
        public static bool EnableWinOpen = false;
        public static long ValueMemProcess = 0;
        public static long ValueMemPagedProcess = 0;
        public static long DateTimeOffset = 0;
        public static long FileSizeLimit = 1024 * 1024;    // bytes max 1MB

        public static string[] HMIProgArguments = null;
        public static bool IsChMill = true;
        public static bool IsChLathe = true;
        public static AudioByClick EnableButtonClick = AudioByClick.Down;

        /// <summary>
        /// Returns a cached flag, not a live test. It is true when NCplatformID was 3 or 10 at type
        /// initialization or at the last GetPlatformRealTimeRefresh call, so that call is needed
        /// after the ID changes.
        /// </summary>
        public static bool GetPlatformRealTime { get { return bPCOrCeIntime; } }
        public static void GetPlatformRealTimeRefresh() { bPCOrCeIntime = AlnoTo.Direct.Config.NCplatformID == 3 || AlnoTo.Direct.Config.NCplatformID == 10; }
        static bool bPCOrCeIntime = AlnoTo.Direct.Config.NCplatformID == 3 || AlnoTo.Direct.Config.NCplatformID == 10;
        /// <summary>
        /// Evaluated once at type initialization from the running OS; SetFullPathName uses it to
        /// choose the short registry key names.
        /// </summary>
        public static readonly bool GetPlatformCE = Environment.OSVersion.Platform == PlatformID.WinCE;
        /// <summary>
        /// True only on Windows CE with an OS version of at least 7.0.0; for example, CE version
        /// 6.0 gives false.
        /// </summary>
        public static readonly bool GetPlatformCE7 = (Environment.OSVersion.Platform == PlatformID.WinCE) && (Environment.OSVersion.Version >= new Version("7.0.0"));

        /// <summary>
        /// Starts at 1; SetSecurityLevel replaces it with any byte value, with no range check.
        /// </summary>
        static byte bSecurityLevel = 1;
        public static byte SecurityLevel { get { return bSecurityLevel; } }
        public static void SetSecurityLevel(byte setvalue) { bSecurityLevel = setvalue; }
        public static FormClassEnum EditorFormClass = FormClassEnum.FEdit;
        /// <summary>
        /// Starts with the current language culture's number format; SetFullPathName replaces it
        /// with the hu-HU format when that culture can be created.
        /// </summary>
        public static NumberFormatInfo DirNumberFormat = Language.Culture.NumberFormat;
        #endregion

        #region Memoriában foglalt változóják:
        public static readonly int SizeScroll = 20;
        public static string FontNameForm = "Arial";
        public static string FontNameMenu = "Arial";
        public static string FontNameOnlyNr = "Arial";
        public static FontStyle FontStyleForNumber = FontStyle.Regular;
        public static FontStyle FontStyleText = FontStyle.Regular;
        /// <summary>
        /// Captured from the primary screen at type initialization; it does not follow later
        /// display changes by itself.
        /// </summary>
        public static Rectangle ActFullScreenMonitor = Screen.PrimaryScreen.Bounds;
        public static List<Rectangle> ScreenExtList = new List<Rectangle>();
        public static List<Rectangle> ScreenExtListWork = new List<Rectangle>();
        /// <summary>
        /// -1 lies outside any index of the screen lists, which start empty.
        /// </summary>
        public static int ScreenExtListIndex = -1;
        public static List<bool> ScreenExtListPrim = new List<bool>();
        public static VELRETORSoftKeyForm MainForm = null;

        public static bool EnableVersionCheck = true;
        #endregion

        #region elérési út kezelés adatterii:
        public static string PathProgramPrimaryName
        {
            get { return AlnoTo.Common.Path.ProgramPrimaryName; }
        }

        /// <summary>
        /// True until the first SetFullPathName run. Afterwards, SetFullPathName does its work
        /// again only when a config path is passed, and SetFullPathNameForClient checks this flag
        /// to trigger the first run.
        /// </summary>
        static bool bFirst = true;
        /// <summary>
        /// Module entries with a file name, a flag and a version, rebuilt by SetFullPathName. Both
        /// lists are cleared before they are refilled, so repeated runs do not grow them.
        /// </summary>
        public static List<VersionFiles> listCsharpFiles = new List<VersionFiles>();
        public static List<VersionFiles> listCplussFiles = new List<VersionFiles>();
        #endregion

        #region True/false Global variables:
        /// <summary>
        /// A readonly false, so code that tests it, such as the ToolNoseKarussel setter, takes its
        /// non-debug branch in every run.
        /// </summary>
        public static readonly bool GetDebug = false;

        public static int NumberOfRealChannels = 0;
        public static bool RT_OK = false;
        public static bool DemoMode = true;

        public static int RT_TimeSlice = 1000;
        public static int RT_PlcPeriod = 1000;
        public static bool PlcImageInverse = false;
        public static bool EnabledChangeColor = true;
        public static bool G40position = false;
        /// <summary>
        /// SetFullPathName sets this to 96 divided by the horizontal DPI; it stays 1 until then.
        /// </summary>
        public static float ScaleDPI = 1f;
        public static bool EnabledDebugger = false;
        public static bool EnabledMOPSendClick = true;
        public static bool EnabledFreezingAllWindows = false;
        public static bool EnabledFreezingSaveWindows = false;
        #endregion

        #region NC system element number Global variables:

        #region Setup File data
        public static Pen PenRed = new Pen(Color.Red);
        public static bool SignBeforValue = true;
        public static bool SignPlusVisible = false;
        public static bool NormalTreeviewItemheight = true;
        /// <summary>
        /// Together with LimitWearValueMin, this gives a symmetric range of -1 to 1.
        /// </summary>
        public static readonly int LimitWearValueMax = 1;
        public static readonly int LimitWearValueMin = -1;
        #endregion

        #region HMI Client variables:
        public static bool HMIClientMode = false;
        public static bool HMIClientRun = false;
        public static string RemotePath = "";
        #endregion

        #region HMI Client Remote variables:
        public static string TextSerial = "";
        public static string TextJobNr = "";
        public static string TextVendorTel = "Please call: +00 1 23 45 678";
        public static string TextControlsType = "VELRETOR300";
        public static string VersionText = "1.0.0.1";
        #endregion

        #region VELRETOR Files paths:
        /// <summary>
        /// Each path property below forwards to the matching member of AlnoTo.Common.Path. The
        /// values depend on the roots set by SetFullPathName or SetFullPathNameForClient, and
        /// nothing is cached in this class.
        /// </summary>
        public static string PathNameMemConfig
        {
            get { return AlnoTo.Common.Path.MemConfig; }
        }
        public static string PathNameSystem
        {
            get { return AlnoTo.Common.Path.System; }
        }
        public static string PathNameConfig
        {
            get { return AlnoTo.Common.Path.Config; }
        }
        public static string PathOffsConfig
        {
            get { return AlnoTo.Common.Path.OffsConfig; }
        }
        public static string PathPlcVarConfig
        {
            get { return AlnoTo.Common.Path.PlcVarConfig; }
        }
        public static string PathParams
        {
            get { return AlnoTo.Common.Path.Params; }
        }
        public static string PathLogs
        {
            get { return AlnoTo.Common.Path.Logs; }
        }
        public static string PathBinLogs
        {
            get { return AlnoTo.Common.Path.BinLogs; }
        }
        public static string PathForms
        {
            get { return AlnoTo.Common.Path.Forms; }
        }
        public static string PathHelpHTM
        {
            get { return AlnoTo.Common.Path.HelpHTM; }
        }
        public static string PathHelpJPG
        {
            get { return AlnoTo.Common.Path.HelpJPG; }
        }
        public static string PathSupportExe
        {
            get { return AlnoTo.Common.Path.SupportExe; }
        }
        public static string PathVarConfig
        {
            get { return AlnoTo.Common.Path.MacroVarConfig; }
        }
        public static string PathToolDatabase
        {
            get { return AlnoTo.Common.Path.ToolDatabase; }
        }
        public static string PathMachineKeyboard
        {
            get { return AlnoTo.Common.Path.MachineKeyboard; }
        }
        public static string PathEasyNC
        {
            get { return AlnoTo.Common.Path.EasyNC; }
        }
        public static string PathECATXml
        {
            get { return AlnoTo.Common.Path.ECATXml; }
        }
        public static string PathSystemMacros
        {
            get { return AlnoTo.Common.Path.SystemMacros; }
        }
        public static string PathECATDrv
        {
            get { return AlnoTo.Common.Path.ECATDrv; }
        }
        public static string PathECATDevice
        {
            get { return AlnoTo.Common.Path.ECATDevice; }
        }
        #endregion

        public static int NumberPlcMemSize = 10000;
        public static int NumberOfSubWorkOffset = 99;
        public static int NumberOfMachineGroups = 10;
        public static int NumberOfGroupM = 16;
        public static bool WelcomeForm = true;
        public static readonly int NumberOfSBlocksNr = 20;
        /// <summary>
        /// A const, so its value is compiled into callers. The GcodesMill and GcodesTurn sets below
        /// each have 35 arrays, numbered 00 to 34, one per group.
        /// </summary>
        public const int NumberOfGroupG = 35;

        /// <summary>
        /// Sizes GraphicValueList, SingleBlockList, SingleTCodeList, ValueOfCorrCell and
        /// ChModesForSBL once, when the type initializes. Assigning it later does not resize those
        /// arrays, while the file routines loop up to its current value.
        /// </summary>
        public static int NumberOfChannels = 8;
        public static int LimitOfChannels = 4;

        public static int NumberOfAxes = 32;
        public static int LimitOfAxes = 16;
        public static int NumberOfSpindles = 16;
        public static int LimitOfSpindles = 2;
        public static int NumberOfRanges = 8;
        public static int NumberOfParams = 6000;
        public static int NumberOfPosSwitch = 32;
        public static int NumberOfPLCConst = 32;

        public static int NumberOfIptAxes = 16;
        public static int NumberOfPLCInputs = 32;
        public static int NumberOfPLCOutputs = 32;
        public static int NumberOfPLCKeybNumber = 4;
        public static int NumberOfPLCHwNumber = 4;
        public static int NumberOfProbe = 8;
        public static int NumberOfAnalog = 32;
        public static int NumberOfTools = 10;
        public static int NumberOfMaxToolOffsets = 1000;
        public static int NumberOfGraphSize = -1;
        public static List<string> ListPlcScopeSymb = new List<string>();

        public static string MainProgramFullPath = string.Empty;

        /// <summary>
        /// The number in each array name is the group number, and the array lists the integer codes
        /// in that group; an empty array is a group with no codes. The turn set differs from the
        /// mill set only in groups 00, 01, 08, 09, 16, 18 and 23.
        /// </summary>
        public static int[] GcodesMill00 = new int[] { 4, 5, 7, 9, 10, 105, 107, 11, 130, 153, 172, 191, 192, 27, 272, 28, 29, 30, 31, 37, 38, 39, 405,
            52, 53, 60, 610, 65, 653, 831, 910, 92, 45, 46, 47, 48, 770, 771, 772, 773, 774, 775, 776};
        public static int[] GcodesMill01 = new int[] { 0, 1, 2, 3, 202, 203, 206, 302, 303, 33, 34, 35, 36, 402, 403, 777, 778, 779};
        public static int[] GcodesMill02 = new int[] { 17, 18, 19 };
        public static int[] GcodesMill03 = new int[] { 90, 91 };
        public static int[] GcodesMill04 = new int[] { 22, 23 };
        public static int[] GcodesMill05 = new int[] { 93, 94, 95 };
        public static int[] GcodesMill06 = new int[] { 20, 21 };
        public static int[] GcodesMill07 = new int[] { 241, 242, 341, 40, 41, 42, 441, 442, 541, 542, 641, 642 };
        public static int[] GcodesMill08 = new int[] { 143, 43, 44, 443, 49, 543, 743, 843, 943 };
        public static int[] GcodesMill09 = new int[] { 284, 80, 81, 82, 83, 84, 85, 87, 88, 89, 384, 73, 74, 76, 86 };
        public static int[] GcodesMill10 = new int[] { 98, 99 };
        public static int[] GcodesMill11 = new int[] { 50, 51 };
        public static int[] GcodesMill12 = new int[] { 166, 66, 67 };
        public static int[] GcodesMill13 = new int[] { 96, 97 };
        public static int[] GcodesMill14 = new int[] { 54, 55, 56, 57, 58, 59, 154, 254 };
        public static int[] GcodesMill15 = new int[] { 61, 62, 63, 64 };
        public static int[] GcodesMill16 = new int[] { 268, 68, 69 };
        public static int[] GcodesMill17 = new int[] { 15, 16 };
        public static int[] GcodesMill18 = new int[] { 168, 268, 169 };
        public static int[] GcodesMill19 = new int[] { 25, 26 };
        public static int[] GcodesMill20 = new int[] { };
        public static int[] GcodesMill21 = new int[] { 112, 113 };
        public static int[] GcodesMill22 = new int[] { 150, 151 };
        public static int[] GcodesMill23 = new int[] { };
        public static int[] GcodesMill24 = new int[] { 580, 581 };
        public static int[] GcodesMill25 = new int[] { };
        public static int[] GcodesMill26 = new int[] { };
        public static int[] GcodesMill27 = new int[] { };
        public static int[] GcodesMill28 = new int[] { };
        public static int[] GcodesMill29 = new int[] { };
        public static int[] GcodesMill30 = new int[] { };
        public static int[] GcodesMill31 = new int[] { 250, 251 };
        public static int[] GcodesMill32 = new int[] { };
        public static int[] GcodesMill33 = new int[] { };
        public static int[] GcodesMill34 = new int[] { 880, 881 };

        public static int[] GcodesTurn00 = new int[] { 4, 5, 7, 9, 10, 105, 107, 11, 130, 153, 172, 191, 192, 27, 272, 28, 29, 30, 31,
            36, 37, 38, 39, 405, 52, 53, 60, 610, 65, 653, 831, 910, 92,       70, 71, 72, 73, 74, 75, 76};
        public static int[] GcodesTurn01 = new int[] { 0, 1, 2, 3, 302, 303, 33, 34, 35, 402, 403,      77, 78, 79 };
        public static int[] GcodesTurn02 = new int[] { 17, 18, 19 };
        public static int[] GcodesTurn03 = new int[] { 90, 91 };
        public static int[] GcodesTurn04 = new int[] { 22, 23 };
        public static int[] GcodesTurn05 = new int[] { 93, 94, 95 };
        public static int[] GcodesTurn06 = new int[] { 20, 21 };
        public static int[] GcodesTurn07 = new int[] { 241, 242, 341, 40, 41, 42, 441, 442, 541, 542, 641, 642 };
        public static int[] GcodesTurn08 = new int[] { 143, 43, 44, 443, 49, 543, 743, 744, 843, 943 };
        public static int[] GcodesTurn09 = new int[] { 284, 384, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 583, 587, 683, 687, 183, 184, 186 };
        public static int[] GcodesTurn10 = new int[] { 98, 99 };
        public static int[] GcodesTurn11 = new int[] { 50, 51 };
        public static int[] GcodesTurn12 = new int[] { 166, 66, 67 };
        public static int[] GcodesTurn13 = new int[] { 96, 97 };
        public static int[] GcodesTurn14 = new int[] { 54, 55, 56, 57, 58, 59, 154, 254 };
        public static int[] GcodesTurn15 = new int[] { 61, 62, 63, 64 };
        public static int[] GcodesTurn16 = new int[] { 268, 168, 169 };
        public static int[] GcodesTurn17 = new int[] { 15, 16 };
        public static int[] GcodesTurn18 = new int[] { 68, 69 };
        public static int[] GcodesTurn19 = new int[] { 25, 26 };
        public static int[] GcodesTurn20 = new int[] { };
        public static int[] GcodesTurn21 = new int[] { 112, 113 };
        public static int[] GcodesTurn22 = new int[] { 150, 151 };
        public static int[] GcodesTurn23 = new int[] { 743 };
        public static int[] GcodesTurn24 = new int[] { 580, 581 };
        public static int[] GcodesTurn25 = new int[] { };
        public static int[] GcodesTurn26 = new int[] { };
        public static int[] GcodesTurn27 = new int[] { };
        public static int[] GcodesTurn28 = new int[] { };
        public static int[] GcodesTurn29 = new int[] { };
        public static int[] GcodesTurn30 = new int[] { };
        public static int[] GcodesTurn31 = new int[] { 250, 251 };
        public static int[] GcodesTurn32 = new int[] { };
        public static int[] GcodesTurn33 = new int[] { };
        public static int[] GcodesTurn34 = new int[] { 880, 881 };

        /// <summary>
        /// Index-aligned with LanguageStringsName, with 10 entries each: the culture name at each
        /// index belongs with the display name at the same index, so both arrays must be edited
        /// together.
        /// </summary>
        public static string[] LanguageStrings = { "en-US", "hu-HU", "de-DE", "sk-SK", "ru-RU", "pl-PL", "cs-CZ",
                                                   "ro-RO", "hr-HR", "zh-CN" };
        public static string[] LanguageStringsName = { "English", "Magyar", "Deutsch", "Slovenský", "Русский",
                                                       "Polska", "Český", "Român", "Hrvatski", "简体中文 Chinese(simplified)" };
        public static string LanguageHelp = "en-US";
        public static string LanguageKb = "";

        /// <summary>
        /// 28 keyboard cultures in a different order from LanguageStrings, with hu-HU first, so an
        /// index into one array does not address the same culture in the other.
        /// </summary>
        public static string[] LanguageStringsforKb = { "hu-HU", "en-US", "de-DE", "sk-SK", "ru-RU", "pl-PL", "cs-CZ", "ro-RO",
            "hr-HR", "uk-UA", "sr-Latn-CS","sr-Cyrl-CS","sl-SI", "fr-FR", "it-IT", "es-ES", "nl-NL", "da-DK", "sv-SE",
             "nb-NO", "fi-FI", "pt-PT", "tr-TR", "is-IS", "mi-NZ", "zh-CN", "zh-TW", "zh-HK" };

        #endregion

        #region graphic adatt tömb:
        /// <summary>
        /// Created with NumberOfChannels null slots, so each per-channel list has to be assigned
        /// before it is used.
        /// </summary>
        public static List<double>[] GraphicValueList = new List<double>[NumberOfChannels];
        public static int GraphicValueListCount = 15;
        #endregion

        #region SingleBlock adatt tömb:
        /// <summary>
        /// One list of lines per channel, and the array starts with null entries.
        /// SetSBlockWriteToFile indexes it for every used channel and GetSBlockFromFile for every
        /// header found in the file, so those lists must exist first.
        /// </summary>
        public static List<string>[] SingleBlockList = new List<string>[NumberOfChannels];
        #endregion

        #region SingleT adatt tömb:
        /// <summary>
        /// Per-channel T-code text lists, kept in the same file layout as SingleBlockList and under
        /// the same rule that each list must be created before use.
        /// </summary>
        public static List<string>[] SingleTCodeList = new List<string>[NumberOfChannels];
        /// <summary>
        /// Set by SingleTCodeListAdd and SingleTCodeListDel. SetTcodeForFSTWriteToFile skips
        /// writing while it is false unless a save is forced.
        /// </summary>
        static bool SingleTCodeListChanged = false;
        /// <summary>
        /// Written into each channel header of the T-code file; the reader does not use the number
        /// after the dash.
        /// </summary>
        public static int maxTCodeRowNr = 4;
        #endregion

        #region GGroup rendezéshez:
        /// <summary>
        /// An ordering of the group numbers 0 to 35, with 36 entries, each number appearing once.
        /// </summary>
        public static List<int> GGroupSorted = new List<int>() { 0, 1, 21, 17, 2, 6, 4, 19, 7, 8, 11, 22, 20, 14, 15, 12, 16, 18, 9, 3,
        5, 13, 10, 23, 24, 25, 26, 27,28,29,30,31,32,33,34,35 };
        #endregion

        #region 3D Comp adatt tömb:
        public static int NumberOfPoints3DComp = 25;
        public static int NumberOfCompenPoint = 20000;
        #endregion

        public static int[] ValueOfCorrCell = new int[NumberOfChannels];
        public static bool[] ChModesForSBL = new bool[NumberOfChannels];

        #region Registry path name variables:
        /// <summary>
        /// Local-machine root under which this class creates its own OpenSaveMRU key when the
        /// shell's per-user open/save list is absent.
        /// </summary>
        public static RegistryKey RkeyMain = Registry.LocalMachine;
        /// <summary>
        /// The desktop form of the key path. On CE, SetFullPathName replaces both names with short
        /// single-level names, and on desktop it puts these paths back.
        /// </summary>
        public static string RegistryPathName = "Software\\VELRETOR\\VELRETOR200";
        public static string RegistryShellName = "Software\\VELRETOR\\VELRETOR200\\init";

        /// <summary>
        /// DialogDefInitDirectory, DialogDefParWidth and DialogDefInitSize are filled by
        /// GetLastOpenSaveFile and written back by SaveLastOpenSaveFile. DialogDefInitSize stays an
        /// empty rectangle when no bounds were read.
        /// </summary>
        public static string DialogDefInitDirectory = "";
        public static int DialogDefParWidth = 0;
        public static SortByClass.SortBy DialogDefSortby = SortByClass.SortBy.Name;
        public static Rectangle DialogDefInitSize;

        /// <summary>
        /// Holds the message of the last failed DirCreate; it is not cleared by a later success.
        /// </summary>
        public static string DirCreateErrorText = "";
        #endregion

        #region Set full path:
        /// <summary>
        /// Passes no explicit paths, so after the first initialization this overload does nothing.
        /// </summary>
        public static void SetFullPathName(bool needProgsPath)
        {
            SetFullPathName(needProgsPath, null, null, null);
        }

        /// <summary>
        /// Does its work on the first call and again on any call that passes a non-null config
        /// path, so explicit paths always take effect while repeated calls without them are
        /// ignored. It normalizes the paths, hands them to AlnoTo.Common.Path, adjusts the registry
        /// key names, rebuilds the module lists, loads the dialog defaults and reads DPI, number
        /// format and touch capability.
        /// </summary>
        public static void SetFullPathName(bool needProgsPath, string strConfigPath, string strProgPath, string strProgSysPath)
        {
            if ((bFirst) || (strConfigPath != null))
            {
                // Cleared before any step that can throw, so a failure during the first run is not
                // repeated by a later call without paths.
                bFirst = false;

                // Each non-empty path gets a trailing backslash so file names can be appended
                // directly; for example, "D:\cfg" becomes "D:\cfg\". Null and empty values are
                // passed on unchanged.
                if (strConfigPath != null && strConfigPath.Length > 0 && strConfigPath[strConfigPath.Length - 1] != '\\')
                    strConfigPath += "\\";
                if (strProgPath != null && strProgPath.Length > 0 && strProgPath[strProgPath.Length - 1] != '\\')
                    strProgPath += "\\";
                if (strProgSysPath != null && strProgSysPath.Length > 0 && strProgSysPath[strProgSysPath.Length - 1] != '\\')
                    strProgSysPath += "\\";

                AlnoTo.Common.Path.SetFullPathName(needProgsPath, strConfigPath, strProgPath, strProgSysPath);

                // On CE, any key name other than the short name is replaced. On desktop, the full
                // paths are restored only when the short CE name is found, so a different desktop
                // path set elsewhere is kept.
                if (Config.GetPlatformCE)
                {
                    if (Config.RegistryPathName != "VELRETOR200")
                    {
                        Config.RegistryPathName = "VELRETOR200";
                        Config.RegistryShellName = "init";
                    }
                }
                else
                {
                    if (Config.RegistryPathName == "VELRETOR200")
                    {
                        Config.RegistryPathName = "Software\\VELRETOR\\VELRETOR200";
                        Config.RegistryShellName = "Software\\VELRETOR\\VELRETOR200\\init";
                    }
                }

                #region VELRETOR c# file list:
                // Cleared first so that a repeated initialization does not duplicate entries.
                listCplussFiles.Clear();
                listCsharpFiles.Clear();
                listCsharpFiles.Add(new VersionFiles("VELRETORMain.dll", true, new Version(1, 0, 0, 1)));
                listCsharpFiles.Add(new VersionFiles("VELRETORConfig.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("TelmeDor.dll", true, new Version(1, 0, 0, 0)));

                listCsharpFiles.Add(new VersionFiles("VELRETORPar.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("RalbeNix.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("VELRETORRegistry.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("CalraDor.dll", true, new Version(1, 0, 0, 1)));
                listCsharpFiles.Add(new VersionFiles("VELRETORSettings.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("VELRETORGraphic.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("MiriRel.dll", true, new Version(1, 0, 0, 1)));
                listCsharpFiles.Add(new VersionFiles("RaldeRex.dll", true, new Version(1, 0, 0, 1)));
                listCsharpFiles.Add(new VersionFiles("VELRETORPosOffset.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("VELRETORVariables.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("VELRETORSettings.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("VELRETORTool.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("NCTtest.dll", true, new Version(1, 0, 0, 0)));
                listCsharpFiles.Add(new VersionFiles("NCTDXFConvert.dll", true, new Version(1, 0, 0, 1)));
                listCsharpFiles.Add(new VersionFiles("VELRETORServoGuide.dll", true, new Version(1, 0, 0, 1)));
                #endregion

                #region VELRETOR cc file list:
                listCplussFiles.Add(new VersionFiles("VELRETORRt.dll", true, new Version(1, 0, 0, 0)));
                listCplussFiles.Add(new VersionFiles("NCTrtAx.dll", true, new Version(1, 0, 0, 0)));
                listCplussFiles.Add(new VersionFiles("NCTrtCh.dll", true, new Version(1, 0, 0, 0)));
                listCplussFiles.Add(new VersionFiles("NCTrtLib.dll", true, new Version(1, 0, 0, 0)));
                listCplussFiles.Add(new VersionFiles("NCTrtPlc.dll", true, new Version(1, 0, 0, 0)));
                listCplussFiles.Add(new VersionFiles("NCTrtTool.dll", true, new Version(1, 0, 0, 0)));
                listCplussFiles.Add(new VersionFiles("NCTrtTest.dll", true, new Version(1, 0, 0, 0)));
                #endregion

                // An empty extension makes GetLastOpenSaveFile use the "*" subkey, loading the
                // default dialog folder and bounds.
                GetLastOpenSaveFile("");

                #region Display settings:
                // DPI is read from a Graphics created over a 10 by 10 bitmap. ScaleDPI is 96
                // divided by the horizontal value, so 96 DPI gives 1 and 120 DPI gives 0.8.
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(10, 10);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);
                fDPI_X = g.DpiX;
                fDPI_Y = g.DpiY;
                ScaleDPI = 96f / g.DpiX;
                g.Dispose();
                bitmap.Dispose();

                // If the hu-HU culture cannot be created, the exception is swallowed and
                // DirNumberFormat keeps its current value.
                try
                {
                    CultureInfo MyCulture = new CultureInfo("hu-HU");
                    DirNumberFormat = MyCulture.NumberFormat;
                }
                catch { }
                // Any exception from the native digitizer query leaves -1 as the touch count.
                try
                {
                    maxTchnr = WinCEAPI.GetDigitizerCapabilities(WinCEAPI.DigitizerIndex.SM_MAXIMUMTOUCHES);
                }
                catch { maxTchnr = -1; }

                #endregion
            }
        }
        #endregion

        #region Get/Save last open save Filename:
        /// <summary>
        /// Restores the default dialog folder and bounds. The folder comes from the shell's
        /// per-user open/save list when that key exists, otherwise from this class's own
        /// OpenSaveMRU key under RkeyMain; the bounds always come from the own key. Any exception
        /// ends the registry work silently, but DialogDefInitDirectory is still assigned with
        /// whatever folder was found by then, possibly empty.
        /// </summary>
        public static void GetLastOpenSaveFile(string extention)
        {
            string stroldname = string.Empty;
            try
            {
                // True while Rkeymain points at the shell's key, and false once it points at the
                // own key, which also holds the bounds.
                bool bnewcreatereg = true;
                RegistryKey Rkeymain = Registry.CurrentUser;
                Rkeymain = Rkeymain.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\ComDlg32\OpenSaveMRU");
                if (Rkeymain == null)
                {
                    bnewcreatereg = false;
                    // CreateSubKey opens the key when it already exists, so this path works on the
                    // first run and on later runs alike.
                    Rkeymain = RkeyMain.CreateSubKey(Config.RegistryPathName);
                    Rkeymain = Rkeymain.CreateSubKey("OpenSaveMRU");
                    Rkeymain.OpenSubKey(@"OpenSaveMRU", true);
                }
                if (string.IsNullOrEmpty(extention)) extention = "*";
                RegistryKey Rkey = Rkeymain.OpenSubKey(extention);
                // When the extension subkey is missing, the next-to-last subkey name is opened
                // instead; for example, with subkeys listed as a, b, c it opens b.
                if ((Rkey == null) && (Rkeymain.GetSubKeyNames().Length > 0))
                {
                    Rkey = Rkeymain.OpenSubKey(Rkeymain.GetSubKeyNames()[Rkeymain.GetSubKeyNames().Length - 2]);
                }
                if (Rkey != null)
                {
                    string[] values = Rkey.GetValueNames();
                    if ((values != null) && (values.Length > 0))
                    {
                        // The last value name is used unless it is MRUList, in which case the one
                        // before it is used; for example, names a, b, MRUList pick b.
                        if (values[values.Length - 1] != "MRUList")
                            stroldname = (string)Rkey.GetValue(values[values.Length - 1]);
                        else if (values.Length > 1)
                            stroldname = (string)Rkey.GetValue(values[values.Length - 2]);
                    }
                    Rkey.Close();
                }
                // The stored entry is reduced to its directory with a trailing backslash, so
                // "C:\work\part.nc" gives "C:\work\". A path with no directory part, or one
                // FileInfo rejects, leaves an empty folder.
                if (!string.IsNullOrEmpty(stroldname))
                {
                    try
                    {
                        FileInfo tempfinfo = new FileInfo(stroldname);
                        stroldname = tempfinfo.DirectoryName;
                        if (stroldname == null)
                        {
                            stroldname = "";
                        }
                        else
                        {
                            if ((stroldname.Length > 0) && (stroldname[stroldname.Length - 1] != '\\'))
                                stroldname += "\\";
                        }
                    }
                    catch
                    {
                        stroldname = "";
                    }
                }
                // When the folder came from the shell's key, the own key is opened now because the
                // bounds are kept only there.
                if (bnewcreatereg)
                {
                    if (Rkeymain != null) Rkeymain.Close();

                    Rkeymain = RkeyMain.CreateSubKey(RegistryPathName);
                    Rkeymain = Rkeymain.CreateSubKey("OpenSaveMRU");
                    Rkeymain.OpenSubKey(@"OpenSaveMRU", true);
                }
                // The int casts need DWORD values. A value of another type throws, and the catch
                // leaves DialogDefInitSize and DialogDefParWidth unchanged.
                int width = (int)Rkeymain.GetValue("SaveBoundsWidth", 0);
                int height = (int)Rkeymain.GetValue("SaveBoundsHeight", 0);
                int left = (int)Rkeymain.GetValue("SaveBoundsLeft", 0);
                int top = (int)Rkeymain.GetValue("SaveBoundsTop", 0);
                int parwidth = (int)Rkeymain.GetValue("SaveParWidth", 0);
                Rkeymain.Close();
                // Width and height are clamped to the range from 0 to the screen's client size,
                // while left and top are taken as stored. For example, a stored width of 3000 on a
                // 1920-wide client area becomes 1920.
                if (width > DisplayScreen.ClientRectangle.Width) width = DisplayScreen.ClientRectangle.Width;
                if (height > DisplayScreen.ClientRectangle.Height) height = DisplayScreen.ClientRectangle.Height;
                if (width < 0) width = 0;
                if (height < 0) height = 0;
                if (parwidth < 0) parwidth = 0;
                DialogDefInitSize = new Rectangle(left, top, width, height);
                Config.DialogDefParWidth = parwidth;
            }
            catch { }
            // Assigned outside the try, so a registry failure after the folder lookup still keeps
            // the folder found.
            DialogDefInitDirectory = stroldname;
        }

        /// <summary>
        /// Writes DialogDefInitDirectory into the same list value that GetLastOpenSaveFile reads,
        /// and the bounds into the own OpenSaveMRU key. The extension subkey is created when
        /// missing. The folder is written only when it is non-empty, and the bounds only when width
        /// and height are both positive. Exceptions are reported through the message event with
        /// code 902.
        /// </summary>
        public static void SaveLastOpenSaveFile(string extention)
        {
            try
            {
                bool bnewcreatereg = true;
                RegistryKey Rkeymain = Registry.CurrentUser;
                Rkeymain = Rkeymain.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\ComDlg32\OpenSaveMRU");
                if (Rkeymain == null)
                {
                    bnewcreatereg = false;
                    Rkeymain = RkeyMain.CreateSubKey(Config.RegistryPathName);
                    Rkeymain = Rkeymain.CreateSubKey("OpenSaveMRU");
                    Rkeymain.OpenSubKey(@"OpenSaveMRU", true);
                }
                if (string.IsNullOrEmpty(extention)) extention = "*";
                RegistryKey Rkey = Rkeymain.OpenSubKey(extention, true);
                if (Rkey == null)
                {
                    Rkey = Rkeymain.CreateSubKey(extention);
                }

                if ((Rkey == null) && (Rkeymain.GetSubKeyNames().Length > 0))
                {
                    Rkey = Rkeymain.OpenSubKey(Rkeymain.GetSubKeyNames()[Rkeymain.GetSubKeyNames().Length - 2]);
                }
                // Overwrites the last value name, or the one before MRUList, so the reader picks
                // the same entry; a subkey with no values gets a new value named "a".
                if ((Rkey != null) && (!string.IsNullOrEmpty(DialogDefInitDirectory)))
                {
                    string[] values = Rkey.GetValueNames();
                    if ((values != null) && (values.Length > 0))
                    {
                        if (values[values.Length - 1] != "MRUList")
                            Rkey.SetValue(values[values.Length - 1], DialogDefInitDirectory);
                        else if (values.Length > 1)
                            Rkey.SetValue(values[values.Length - 2], DialogDefInitDirectory);
                    }
                    else
                    {
                        Rkey.SetValue("a", DialogDefInitDirectory);
                    }
                    Rkey.Close();
                }
                if ((DialogDefInitSize.Width > 0) && (DialogDefInitSize.Height > 0))
                {
                    // As in the reader, the own key is opened here when Rkeymain still points at
                    // the shell's key, because the bounds are written only to the own key.
                    if (bnewcreatereg)
                    {
                        if (Rkeymain != null) Rkeymain.Close();

                        Rkeymain = RkeyMain.CreateSubKey(RegistryPathName);
                        Rkeymain = Rkeymain.CreateSubKey("OpenSaveMRU");
                        Rkeymain.OpenSubKey(@"OpenSaveMRU", true);
                    }
                    Rkeymain.SetValue("SaveBoundsWidth", DialogDefInitSize.Width);
                    Rkeymain.SetValue("SaveBoundsHeight", DialogDefInitSize.Height);
                    Rkeymain.SetValue("SaveBoundsLeft", DialogDefInitSize.Left);
                    Rkeymain.SetValue("SaveBoundsTop", DialogDefInitSize.Top);
                    Rkeymain.SetValue("SaveParWidth", DialogDefParWidth);
                }
                if (Rkeymain != null) Rkeymain.Close();
            }
            catch (Exception e2)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "SaveLastOpenSaveFile error: " + e2.Message);
            }
        }
        #endregion

        #region Server/Client név útvonalak elkészítése:
        /// <summary>
        /// Makes sure the first path setup has run, then returns whatever the client path setup in
        /// AlnoTo.Common.Path returns for the given name.
        /// </summary>
        public static int SetFullPathNameForClient(string name)
        {
            if (bFirst) SetFullPathName(true);
            return AlnoTo.Common.Path.SetFullPathNameForClient(name);
        }
        #endregion

        #region Directory create with excception:
        /// <summary>
        /// Returns true for an empty path, an existing directory or a successful create. On failure
        /// it stores the exception text, plus any inner message, in DirCreateErrorText and returns
        /// false.
        /// </summary>
        public static bool DirCreate(string strFolderPath)
        {
            if (strFolderPath != "")
            {
                DirectoryInfo dirinfo = new DirectoryInfo(strFolderPath);
                if (!dirinfo.Exists)
                {
                    try
                    {
                        dirinfo.Create();
                    }
                    catch (Exception e)
                    {
                        DirCreateErrorText = e.Message;
                        if (e.InnerException != null) DirCreateErrorText += e.InnerException.Message;
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region Beolvassa a processzhez foglalt memóriamennyiséget
        public static int CountOfOpenWindows = 0;
        /// <summary>
        /// Builds a message from the exception and appends any inner message. Only for
        /// OutOfMemoryException does it add memory figures in parentheses, then force a full
        /// garbage collection and wait for finalizers before returning. A failure while building
        /// appends "-Err-" and returns what was built so far.
        /// </summary>
        public static string GetMemoryException(Exception ex)
        {
            string strRet = ex.Message;
            try
            {
                if (ex.GetType() == typeof(OutOfMemoryException))
                {
                    strRet += " (";
                    // Process values are printed only when positive, and the system block only
                    // when GetMemoryDataStatus is set, so GetMemoryData must be filled first. Its
                    // byte counts are divided by 1024; for example, 2147483648 total bytes prints
                    // as 2097152KB.
                    if (ValueMemProcess > 0)
                        strRet += "M: " + ValueMemProcess + "KB ";
                    if (ValueMemPagedProcess > 0)
                        strRet += "paged: " + ValueMemPagedProcess + "KB ";
                    if (GetMemoryDataStatus)
                        strRet += "Mem:" + ((GetMemoryData.dwTotalPhys - GetMemoryData.dwAvailPhys) / 1024) + "KB "
                            + GetMemoryData.dwMemoryLoad + "% " + (GetMemoryData.dwTotalPhys / 1024) + "KB "
                            + (GetMemoryData.dwAvailVirtual / 1024) + "/" +
                            (GetMemoryData.dwTotalVirtual / 1024) + "KB ";
                    // The GC figure is the managed heap size read without forcing a collection, in
                    // KB, followed by CountOfOpenWindows.
                    strRet += "GC:" + (GC.GetTotalMemory(false) / 1024) + "KB W:" + CountOfOpenWindows + ")";
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                if (ex.InnerException != null) strRet += " - " + ex.InnerException.Message;
            }
            catch { strRet += "-Err-"; }
            return strRet;
        }
        public static WinCEAPI.MemoryStatusEx GetMemoryData;
        public static bool GetMemoryDataStatus = false;
        #endregion

        #region Directory copy rutin:
        /// <summary>
        /// Same as the four-argument overload with syfiletosys false.
        /// </summary>
        public static bool CopyDirectory(string Src, string Dst, bool readonlytoo)
        {
            return CopyDirectory(Src, Dst, readonlytoo, false);
        }

        /// <summary>
        /// Copies Src into Dst recursively, creating Dst and any subfolders as needed. It returns
        /// false when the two strings are equal, or when a step in this call throws, after
        /// reporting the error with code 902. Each nested directory is copied by its own call,
        /// which reports its own error while this loop goes on.
        /// </summary>
        public static bool CopyDirectory(string Src, string Dst, bool readonlytoo, bool syfiletosys)
        {
            try
            {
                if (Src == Dst)
                    return false;
                // Dst must be non-empty. A trailing separator is added so names can be appended;
                // for example, "D:\bak" becomes "D:\bak\".
                if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                    Dst += Path.DirectorySeparatorChar;
                if (!Directory.Exists(Dst))
                    Directory.CreateDirectory(Dst);
                foreach (string file in Directory.GetFileSystemEntries(Src))
                {
                    if (Directory.Exists(file))
                        CopyDirectory(file, Dst + Path.GetFileName(file), readonlytoo, syfiletosys);
                    //sub directories
                    else
                    {
                        bool bcopy = true;
                        FileInfo finfo = new FileInfo(Dst + Path.GetFileName(file));
                        string extendsy = "";
                        // Only an existing destination file can block or change a copy. A
                        // read-only target is skipped unless readonlytoo is set, in which case the
                        // flag is toggled off first so File.Copy can overwrite it.
                        if (finfo.Exists)
                        {
                            // With syfiletosys, when the destination already holds a .sy file, the
                            // copy is written next to it with an extra "s", so "m.sy" goes to
                            // "m.sys" and the existing .sy file is left as it was. When no such
                            // file exists, the copy keeps its own name.
                            if (syfiletosys && (finfo.Extension.ToLower() == ".sy")) extendsy = "s";
                            if ((finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                if (readonlytoo) finfo.Attributes ^= FileAttributes.ReadOnly;
                                else bcopy = false;
                            }
                        }
                        if (bcopy) File.Copy(file, Dst + Path.GetFileName(file) + extendsy, true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                string strerr = "copy error: " + ex.Message;
                if (ex.InnerException != null) strerr += " - " + ex.InnerException.Message;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strerr);
                return false;
            }
        }
        #endregion

        #region Load/Save SingleBlockList:
        /// <summary>
        /// Writes each used channel as a header line such as "***Ch03-20***", with the channel
        /// number from 1 in two digits followed by NumberOfSBlocksNr, then that channel's lines. A
        /// null name selects SingleBlocksList.txt in PathNameConfig, and a read-only file is made
        /// writable first. Exceptions are not caught here and reach the caller.
        /// </summary>
        public static bool SetSBlockWriteToFile(string strfilename)
        {
            if (strfilename == null)
                strfilename = PathNameConfig + "SingleBlocksList.txt";
            FileInfo finfo = new FileInfo(strfilename);
            if (finfo.Exists)
            {
                if ((finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    finfo.Attributes ^= FileAttributes.ReadOnly;
                }
            }

            // Encoding.UTF8 writes a byte order mark, which the readers pick up because they open
            // the file with mark detection on.
            using (StreamWriter writer = new StreamWriter(strfilename, false, Encoding.UTF8, 512))
            {
                for (int iloop = 0; iloop < NumberOfChannels; iloop++)
                {
                    if (Params.Channel[iloop].Used)
                    {
                        writer.WriteLine("***Ch" + string.Format("{0:D2}", iloop + 1) + "-" + NumberOfSBlocksNr + "***");
                        foreach (string strcsik in Config.SingleBlockList[iloop])
                        {
                            writer.WriteLine(strcsik);
                        }
                    }
                }
                writer.Close();
            }
            return true;
        }

        /// <summary>
        /// Reads SingleBlocksList.txt back into SingleBlockList, appending to whatever the lists
        /// already hold. The file is parsed only when NewSaveToFram is set; otherwise it is deleted
        /// and false is returned. A header with channel number 0, or text before the first header,
        /// moves the file to SingleBlocksListBad.txt, replacing any older copy, and returns false.
        /// </summary>
        public static bool GetSBlockFromFile()
        {
            try
            {
                FileInfo finfo = new FileInfo(PathNameConfig + "SingleBlocksList.txt");
                if (!finfo.Exists)
                    return false;

                if (Config.NewSaveToFram)
                {
                    using (StreamReader reader = new StreamReader(PathNameConfig + "SingleBlocksList.txt", Config.EncodingDefault, true, 512))
                    {
                        string strtemp = "";
                        int iind = 0;
                        bool bisfirst = true;
                        while (!reader.EndOfStream)
                        {
                            strtemp = reader.ReadLine();
                            // A header is parsed like this: "***Ch03-20***" leaves "03-20***",
                            // cutting at the first "*" gives "03-20", and cutting at "-" gives
                            // "03", so the lines that follow go to index 2. A non-numeric channel
                            // number throws and is reported through the catch.
                            if ((strtemp.Length > 5) && (strtemp.Substring(0, 5) == "***Ch"))
                            {
                                bisfirst = false;
                                string presstr = strtemp.Substring(5, strtemp.Length - 5);
                                if (presstr.IndexOf("*") != -1) presstr = presstr.Substring(0, presstr.IndexOf("*"));
                                if (presstr.IndexOf("-") != -1) presstr = presstr.Substring(0, presstr.IndexOf("-"));
                                iind = Convert.ToInt32(presstr) - 1;
                                if (iind < 0)
                                {
                                    reader.Close();
                                    if (File.Exists(PathNameConfig + "SingleBlocksListBad.txt")) File.Delete(PathNameConfig + "SingleBlocksListBad.txt");
                                    finfo.MoveTo(PathNameConfig + "SingleBlocksListBad.txt");
                                    return false;
                                }
                                continue;
                            }
                            else if (bisfirst)
                            {
                                reader.Close();
                                if (File.Exists(PathNameConfig + "SingleBlocksListBad.txt")) File.Delete(PathNameConfig + "SingleBlocksListBad.txt");
                                finfo.MoveTo(PathNameConfig + "SingleBlocksListBad.txt");
                                return false;
                            }
                            // Lines for channels at or beyond NumberOfChannels are read but
                            // dropped.
                            if (iind < NumberOfChannels)
                                SingleBlockList[iind].Add(strtemp);
                        }
                        reader.Close();
                        // Each used channel's list is cut from the end down to NumberOfSBlocksNr
                        // lines and padded with empty strings up to that count. For example, 23
                        // lines become 20, and 17 lines get 3 blanks.
                        for (iind = 0; iind < NumberOfChannels; iind++)
                        {
                            if (Params.Channel[iind].Used)
                            {
                                while (SingleBlockList[iind].Count > NumberOfSBlocksNr) SingleBlockList[iind].RemoveAt(SingleBlockList[iind].Count - 1);
                                for (int i = SingleBlockList[iind].Count; i < NumberOfSBlocksNr; i++)
                                {
                                    SingleBlockList[iind].Add("");
                                }
                            }
                        }
                    }
                    return true;
                }
                // Reached only when NewSaveToFram is false, so the file is discarded without being
                // read.
                finfo.Delete();
            }
            catch (Exception e)
            {
                string strtemp = e.Message;
                if (e.InnerException != null) strtemp += " - " + e.InnerException.Message;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "GetSBlockFromFile():" + strtemp);
            }
            return false;
        }
        #endregion

        #region Load/Save FTSingleBlockList:
        /// <summary>
        /// Removes the first string equal to delText from the channel's list and marks the lists as
        /// changed. It returns true when the index and text are valid, even if the text was not
        /// present. An exception, such as from a list not yet created, gives false.
        /// </summary>
        public static bool SingleTCodeListDel(int chInd, string delText)
        {
            bool ret = false;
            try
            {
                if (chInd >= 0 && chInd < SingleTCodeList.Length && delText != null && delText.Length > 0)
                {
                    SingleTCodeList[chInd].Remove(delText);
                    ret = true;
                    SingleTCodeListChanged = true;
                }
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Appends without a duplicate check, so the same text can appear twice; it validates its
        /// arguments and sets the changed flag as SingleTCodeListDel does.
        /// </summary>
        public static bool SingleTCodeListAdd(int chInd, string addText)
        {
            bool ret = false;
            try
            {
                if (chInd >= 0 && chInd < SingleTCodeList.Length && addText != null && addText.Length > 0)
                {
                    SingleTCodeList[chInd].Add(addText);
                    ret = true;
                    SingleTCodeListChanged = true;
                }
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Writes the T-code lists in the single-block layout, with maxTCodeRowNr in each header.
        /// It writes only when bneedsave is true or the changed flag is set, and any exception
        /// returns false silently.
        /// </summary>
        public static bool SetTcodeForFSTWriteToFile(string strfilename, bool bneedsave)
        {
            try
            {
                if (!bneedsave && !SingleTCodeListChanged) return false;
                if (strfilename == null)
                    strfilename = PathNameConfig + "SingleTcodeList.txt";
                FileInfo finfo = new FileInfo(strfilename);
                if (finfo.Exists)
                {
                    if ((finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        finfo.Attributes ^= FileAttributes.ReadOnly;
                    }
                }

                using (StreamWriter writer = new StreamWriter(strfilename, false, Encoding.UTF8, 512))
                {
                    for (int iloop = 0; iloop < NumberOfChannels; iloop++)
                    {
                        if (Params.Channel[iloop].Used)
                        {
                            writer.WriteLine("***Ch" + string.Format("{0:D2}", iloop + 1) + "-" + maxTCodeRowNr + "***");
                            foreach (string strcsik in SingleTCodeList[iloop])
                            {
                                writer.WriteLine(strcsik);
                            }
                        }
                    }
                    writer.Close();
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Reads SingleTcodeList.txt with the same header parsing as GetSBlockFromFile. It has no
        /// NewSaveToFram condition and no trimming or padding, so the list lengths follow the file,
        /// and lines are appended to whatever the lists already hold. A bad layout moves the file
        /// to SingleTcodeListBad.txt.
        /// </summary>
        public static bool GetTcodeForFSTFromFile()
        {
            try
            {
                FileInfo finfo = new FileInfo(PathNameConfig + "SingleTcodeList.txt");
                if (!finfo.Exists)
                    return false;
                using (StreamReader reader = new StreamReader(PathNameConfig + "SingleTcodeList.txt", Config.EncodingDefault, true, 512))
                {
                    string strtemp = "";
                    int iind = 0;
                    bool bisfirst = true;
                    while (!reader.EndOfStream)
                    {
                        strtemp = reader.ReadLine();
                        if ((strtemp.Length > 5) && (strtemp.Substring(0, 5) == "***Ch"))
                        {
                            bisfirst = false;
                            string presstr = strtemp.Substring(5, strtemp.Length - 5);
                            if (presstr.IndexOf("*") != -1) presstr = presstr.Substring(0, presstr.IndexOf("*"));
                            if (presstr.IndexOf("-") != -1) presstr = presstr.Substring(0, presstr.IndexOf("-"));
                            iind = Convert.ToInt32(presstr) - 1;
                            if (iind < 0)
                            {
                                reader.Close();
                                if (File.Exists(PathNameConfig + "SingleTcodeListBad.txt")) File.Delete(PathNameConfig + "SingleTcodeListBad.txt");
                                finfo.MoveTo(PathNameConfig + "SingleTcodeListBad.txt");
                                return false;
                            }
                            continue;
                        }
                        else if (bisfirst)
                        {
                            reader.Close();
                            if (File.Exists(PathNameConfig + "SingleTcodeListBad.txt")) File.Delete(PathNameConfig + "SingleTcodeListBad.txt");
                            finfo.MoveTo(PathNameConfig + "SingleTcodeListBad.txt");
                            return false;
                        }
                        if (iind < NumberOfChannels)
                            SingleTCodeList[iind].Add(strtemp);
                    }
                    reader.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                string strtemp = e.Message;
                if (e.InnerException != null) strtemp += " - " + e.InnerException.Message;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "GetTcodeFromFile():" + strtemp);
            }
            return false;
        }
        #endregion

        #region Detect text encoding: 
        /// <summary>
        /// Reads the whole file, returns its guessed encoding and returns the content decoded with
        /// it through text. The checks run in this order: byte order marks, a UTF-8 pattern scan, a
        /// zero-byte test for UTF-16, a charset= or encoding= declaration in the bytes, and finally
        /// Encoding.Default. The later checks examine only the first taster bytes, where 0 or a
        /// value beyond the file size means the whole file. An empty file falls through to
        /// Encoding.Default.
        /// </summary>
        public static Encoding detectTextEncoding(string filename, out String text, int taster = 1000)
        {
            byte[] b = File.ReadAllBytes(filename);

            //////////////// First check the low hanging fruit by checking if a
            //////////////// BOM/signature exists (sourced from http://www.unicode.org/faq/utf_bom.html#bom4)
            if (b.Length >= 4 && b[0] == 0x00 && b[1] == 0x00 && b[2] == 0xFE && b[3] == 0xFF) { text = Encoding.GetEncoding("utf-32BE").GetString(b, 4, b.Length - 4); return Encoding.GetEncoding("utf-32BE"); }  // UTF-32BE
            // When a mark matches, text is decoded from the bytes after it, so the mark is not
            // part of the result. The UTF-32 little-endian test must run before the UTF-16
            // little-endian one, because both marks begin with FF FE.
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xFE && b[2] == 0x00 && b[3] == 0x00) { text = Encoding.UTF32.GetString(b, 4, b.Length - 4); return Encoding.UTF32; }    // UTF-32LE
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) { text = Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2); return Encoding.BigEndianUnicode; }     // UTF-16BE
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) { text = Encoding.Unicode.GetString(b, 2, b.Length - 2); return Encoding.Unicode; }              // UTF-16LE
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) { text = Encoding.UTF8.GetString(b, 3, b.Length - 3); return Encoding.UTF8; } // UTF-8
            if (b.Length >= 3 && b[0] == 0x2b && b[1] == 0x2f && b[2] == 0x76) { text = Encoding.UTF7.GetString(b, 3, b.Length - 3); return Encoding.UTF7; }


            ////////////// If the code reaches here, no BOM/signature was found, so now
            ////////////// we need to 'taste' the file to see if can manually discover
            ////////////// the encoding. A high taster value is desired for UTF-8
            if (taster == 0 || taster > b.Length) taster = b.Length;    // Taster size can't be bigger than the filesize obviously.


            // Some text files are encoded in UTF8, but have no BOM/signature. Hence
            // the below manually checks for a UTF8 pattern. This code is based off
            // the top answer at: http://stackoverflow.com/questions/6555015/check-for-invalid-utf8
            // For our purposes, an unnecessarily strict (and terser/slower)
            // implementation is shown at: http://stackoverflow.com/questions/1031645/how-to-detect-utf-8-in-plain-c
            // For the below, false positives should be exceedingly rare (and would
            // be either slightly malformed UTF-8 (which would suit our purposes
            // anyway) or 8-bit extended ASCII/UTF-16/32 at a vanishingly long shot).
            int i = 0;
            // utf8 becomes true only after a valid multi-byte sequence, so pure ASCII leaves it
            // false and falls through to the later checks. The scan stops 4 bytes before taster,
            // which keeps the three-byte look-ahead inside the buffer but leaves the last bytes
            // unexamined.
            bool utf8 = false;
            while (i < taster - 4)
            {
                if (b[i] <= 0x7F) { i += 1; continue; }     // If all characters are below 0x80, then it is valid UTF8, but UTF8 is not 'required' (and therefore the text is more desirable to be treated as the default codepage of the computer). Hence, there's no "utf8 = true;" code unlike the next three checks.
                // A lead byte in the given range must be followed by continuation bytes from 80 to
                // BF; for example, C3 A9 advances i by 2 and sets utf8.
                if (b[i] >= 0xC2 && b[i] <= 0xDF && b[i + 1] >= 0x80 && b[i + 1] < 0xC0) { i += 2; utf8 = true; continue; }
                if (b[i] >= 0xE0 && b[i] < 0xF0 && b[i + 1] >= 0x80 && b[i + 1] < 0xC0 && b[i + 2] >= 0x80 && b[i + 2] < 0xC0) { i += 3; utf8 = true; continue; }
                if (b[i] >= 0xF0 && b[i] <= 0xF4 && b[i + 1] >= 0x80 && b[i + 1] < 0xC0 && b[i + 2] >= 0x80 && b[i + 2] < 0xC0 && b[i + 3] >= 0x80 && b[i + 3] < 0xC0) { i += 4; utf8 = true; continue; }
                // Any other byte ends the scan and clears utf8, even if valid sequences came
                // before it.
                utf8 = false; break;
            }
            // Once UTF-8 is chosen, the whole buffer is decoded, not only the tasted part.
            if (utf8) { text = Encoding.UTF8.GetString(b); return Encoding.UTF8; }


            // The next check is a heuristic attempt to detect UTF-16 without a BOM.
            // We simply look for zeroes in odd or even byte places, and if a certain
            // threshold is reached, the code is 'probably' UF-16.          
            double threshold = 0.1; // proportion of chars step 2 which must be zeroed to be diagnosed as utf-16. 0.1 = 10%
            // Zeros are counted at even positions, then at odd positions, and each count is
            // divided by taster, not by the number of positions checked. For example, taster 1000
            // with 101 zeros at even positions gives 0.101, which is above 0.1, so big-endian
            // UTF-16 is returned.
            int count = 0;
            for (int n = 0; n < taster; n += 2) if (b[n] == 0) count++;
            if (((double)count) / taster > threshold) { text = Encoding.BigEndianUnicode.GetString(b); return Encoding.BigEndianUnicode; }
            count = 0;
            for (int n = 1; n < taster; n += 2) if (b[n] == 0) count++;
            if (((double)count) / taster > threshold) { text = Encoding.Unicode.GetString(b); return Encoding.Unicode; } // (little-endian)


            // Finally, a long shot - let's see if we can find "charset=xyz" or
            // "encoding=xyz" to identify the encoding:
            for (int n = 0; n < taster - 9; n++)
            {
                // A case-insensitive match of charset= (8 bytes) or encoding= (9 bytes). The loop
                // bound of taster - 9 keeps the 9-byte comparison inside the tasted area.
                if (((b[n + 0] == 'c' || b[n + 0] == 'C') && (b[n + 1] == 'h' || b[n + 1] == 'H') && (b[n + 2] == 'a' || b[n + 2] == 'A') && (b[n + 3] == 'r' || b[n + 3] == 'R') && (b[n + 4] == 's' || b[n + 4] == 'S') && (b[n + 5] == 'e' || b[n + 5] == 'E') && (b[n + 6] == 't' || b[n + 6] == 'T') && b[n + 7] == '=') ||
                    ((b[n + 0] == 'e' || b[n + 0] == 'E') && (b[n + 1] == 'n' || b[n + 1] == 'N') && (b[n + 2] == 'c' || b[n + 2] == 'C') && (b[n + 3] == 'o' || b[n + 3] == 'O') && (b[n + 4] == 'd' || b[n + 4] == 'D') && (b[n + 5] == 'i' || b[n + 5] == 'I') && (b[n + 6] == 'n' || b[n + 6] == 'N') && (b[n + 7] == 'g' || b[n + 7] == 'G') && b[n + 8] == '='))
                {
                    // n moves past the "=" and an optional quote, then the name is read for as
                    // long as the bytes are letters, digits, "_" or "-". For example,
                    // encoding="utf-8" yields utf-8.
                    if (b[n + 0] == 'c' || b[n + 0] == 'C') n += 8; else n += 9;
                    if (b[n] == '"' || b[n] == '\'') n++;
                    int oldn = n;
                    while (n < taster && (b[n] == '_' || b[n] == '-' || (b[n] >= '0' && b[n] <= '9') || (b[n] >= 'a' && b[n] <= 'z') || (b[n] >= 'A' && b[n] <= 'Z'))) { n++; }
                    byte[] nb = new byte[n - oldn];
                    Array.Copy(b, oldn, nb, 0, n - oldn);
                    try
                    {
                        string internalEnc = Encoding.ASCII.GetString(nb);
                        // An unknown name throws; the catch leaves the search loop, and the
                        // default codepage is used.
                        text = Encoding.GetEncoding(internalEnc).GetString(b);
                        return Encoding.GetEncoding(internalEnc);
                    }
                    catch { break; }    // If C# doesn't recognize the name of the encoding, break.
                }
            }


            // If all else fails, the encoding is probably (though certainly not
            // definitely) the user's local codepage! One might present to the user a
            // list of alternative encodings as shown here: http://stackoverflow.com/questions/8509339/what-is-the-most-common-encoding-of-each-language
            // A full list can be found using Encoding.GetEncodings();
            text = Encoding.Default.GetString(b);
            return Encoding.Default;
        }
        #endregion

        #region Zip methods:
        /// <summary>
        /// Same as the five-argument overload without a password.
        /// </summary>
        public static bool ZipFileCreate(string fileOrdirname, string folder, string name, bool rewrite)
        {
            return ZipFileCreate(fileOrdirname, folder, name, rewrite, null);
        }
        /// <summary>
        /// Packs one file or one directory tree into a zip in folder. The archive path is folder
        /// plus name as given, or, when name is null, the source's base name plus .zip; for
        /// example, "C:\nc\part1.nc" with folder "D:\out" gives "D:\out\part1.zip". An existing
        /// archive is overwritten when rewrite is true, otherwise only after the user answers Yes.
        /// A missing source returns false without a message.
        /// </summary>
        public static bool ZipFileCreate(string fileOrdirname, string folder, string name, bool rewrite, string password)
        {
            string[] sfilelist = null;
            string[] sdirlist = null;
            try
            {
                string sfoldername = folder;
                string sfilename = "";
                DirectoryInfo dirinfo = new DirectoryInfo(fileOrdirname);
                if (!dirinfo.Exists)
                {
                    FileInfo fileinfo = new FileInfo(fileOrdirname);
                    if (!fileinfo.Exists) return false;
                    sfilelist = new string[] { fileOrdirname };
                    sfilename = fileinfo.Name.Substring(0, fileinfo.Name.Length - fileinfo.Extension.Length);
                }
                else
                {
                    sdirlist = new string[] { fileOrdirname };
                    sfilename = dirinfo.Name;
                }
                if ((sfoldername.Length > 0) && (sfoldername[sfoldername.Length - 1] != '\\'))
                    sfoldername += "\\";

                if (name != null) sfilename = sfoldername + name;
                else sfilename = sfoldername + sfilename + ".zip";
                if ((File.Exists(sfilename)) && (!rewrite) &&
                    (VELRETORMessageBox.Show(null, sfilename + "\r\n" + ResourceDirectory.CopyExistsFile, ResourceDirectory.CopyOverwrite + "?",
                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) != VELRETORDialogResult.Yes))
                    return false;

                // File.Create truncates any existing archive, and closing the zip stream closes
                // the file stream with it.
                using (ZipOutputStream s = new ZipOutputStream(File.Create(sfilename)))
                {
                    // Level 9 is the strongest compression; a password, when given, is set on the
                    // stream before any entry is written.
                    s.SetLevel(9);
                    if (password != null) s.Password = password;
                    byte[] buffer = new byte[4096];

                    if (sdirlist != null)
                    {
                        foreach (string filename in sdirlist)
                        {
                            dirinfo = new DirectoryInfo(filename);
                            GetReadsFileAndFolder(filename, s, dirinfo.Name + "\\");
                        }
                    }
                    if (sfilelist != null)
                    {
                        foreach (string filename in sfilelist)
                        {
                            // Using GetFileName makes the result compatible with XP
                            // as the resulting path is not absolute.
                            ZipEntry entry = new ZipEntry(Path.GetFileName(filename));
                            // Setup the entry data as required.
                            entry.DateTime = File.GetLastWriteTime(filename);
                            // Entries sit at the archive root under the bare file name.
                            entry.IsUnicodeText = true;
                            // Attributes are stored only when they hold anything besides Normal.
                            // For example, ReadOnly plus Archive masked with Normal gives 0, which
                            // differs from the original, so they are stored; a file that is only
                            // Normal gets no stored attributes.
                            FileAttributes tempattrib = File.GetAttributes(filename);
                            tempattrib &= FileAttributes.Normal;
                            if (File.GetAttributes(filename) != tempattrib)
                                entry.ExternalFileAttributes = (int)File.GetAttributes(filename);
                            s.PutNextEntry(entry);  // Write the header.

                            using (FileStream fs = File.OpenRead(filename))
                            {
                                int sourceBytes;
                                // The final read returns 0 and writes an empty chunk before the
                                // loop ends.
                                do
                                {
                                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                    s.Write(buffer, 0, sourceBytes);
                                } while (sourceBytes > 0);
                            }
                        }
                    }
                    s.Finish();
                    s.Close();
                }
                // On success, a code 126 message and a file-modified event for the archive are
                // raised.
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 126, "Zip -> '" + sfilename + "'");
                VELRETOREventClass.EventFileModifiedFire(sfilename, false);
                return true;
            }
            catch (Exception e)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Zip file create error: " + e.Message);
                VELRETORMessageBox.Show(ResourceDirectory.ZipExceptionPack + " \r\n" + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Same as the four-argument overload without a password.
        /// </summary>
        public static bool ZipFileCreate(string[] filesNames, string[] dirsNames, string folder)
        {
            return ZipFileCreate(filesNames, dirsNames, folder, null);
        }

        /// <summary>
        /// Packs several files and directory trees into one archive in folder. Both arrays must be
        /// non-null because their lengths are read first, and with nothing to pack it returns true
        /// without creating a file. With more than one item, the archive is named after the parent
        /// of the first directory, or of the first file when there are none, falling back to
        /// "pack"; "C:\jobs\a.nc" and "C:\jobs\b.nc" give "jobs.zip". A single item gives its own
        /// base name.
        /// </summary>
        public static bool ZipFileCreate(string[] filesNames, string[] dirsNames, string folder, string password)
        {
            try
            {
                string sfoldername = folder;
                string sfilename = "";
                DirectoryInfo dirinfo = null;
                FileInfo fileinfo = null;
                if ((filesNames.Length + dirsNames.Length) == 0) return true;

                if ((filesNames.Length + dirsNames.Length) > 1)
                {
                    if (dirsNames.Length > 0)
                    {
                        dirinfo = new DirectoryInfo(dirsNames[0]);
                        sfilename = dirinfo.Parent.Name;
                    }
                    else
                    {
                        fileinfo = new FileInfo(filesNames[0]);
                        sfilename = fileinfo.Directory.Name;
                    }
                    if ((sfilename == null) || (sfilename.Length == 0)) sfilename = "pack";
                }
                else
                {
                    if (dirsNames.Length > 0)
                    {
                        dirinfo = new DirectoryInfo(dirsNames[0]);
                        sfilename = dirinfo.Name;
                    }
                    else
                    {
                        fileinfo = new FileInfo(filesNames[0]);
                        sfilename = fileinfo.Name.Substring(0, fileinfo.Name.Length - fileinfo.Extension.Length);
                    }
                }
                if ((sfoldername.Length > 0) && (sfoldername[sfoldername.Length - 1] != '\\'))
                    sfoldername += "\\";
                sfilename = sfoldername + sfilename + ".zip";
                // With no rewrite option here, an existing archive is replaced only after the user
                // answers Yes.
                if ((File.Exists(sfilename)) &&
                    (VELRETORMessageBox.Show(null, sfilename + "\r\n" + ResourceDirectory.CopyExistsFile, ResourceDirectory.CopyOverwrite + "?",
                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) != VELRETORDialogResult.Yes))
                    return false;
                using (ZipOutputStream s = new ZipOutputStream(File.Create(sfilename)))
                {
                    s.SetLevel(9);
                    if (password != null) s.Password = password;
                    byte[] buffer = new byte[4096];

                    // Directories are written first, each under its own folder name, and then the
                    // files at the archive root.
                    if (dirsNames != null)
                    {
                        foreach (string filename in dirsNames)
                        {
                            dirinfo = new DirectoryInfo(filename);
                            GetReadsFileAndFolder(filename, s, dirinfo.Name + "\\");
                        }
                    }
                    if (filesNames != null)
                    {
                        foreach (string filename in filesNames)
                        {
                            // Using GetFileName makes the result compatible with XP
                            // as the resulting path is not absolute.
                            ZipEntry entry = new ZipEntry(Path.GetFileName(filename));
                            // Setup the entry data as required.
                            entry.DateTime = File.GetLastWriteTime(filename);
                            entry.IsUnicodeText = true;
                            FileAttributes tempattrib = File.GetAttributes(filename);
                            tempattrib &= FileAttributes.Normal;
                            if (File.GetAttributes(filename) != tempattrib)
                                entry.ExternalFileAttributes = (int)File.GetAttributes(filename);
                            s.PutNextEntry(entry);  // Write the header.

                            using (FileStream fs = File.OpenRead(filename))
                            {
                                int sourceBytes;
                                do
                                {
                                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                    s.Write(buffer, 0, sourceBytes);
                                } while (sourceBytes > 0);
                            }
                        }
                    }
                    s.Finish();
                    s.Close();
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 126, "Zip -> '" + sfilename + "'");
                VELRETOREventClass.EventFileModifiedFire(sfilename, false);
                return true;
            }
            catch (Exception e)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Zip file create error2: " + e.Message);
                VELRETORMessageBox.Show(ResourceDirectory.ZipExceptionPack + " \r\n" + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Writes a directory entry for relPath, which ends with a backslash, then recurses into
        /// each subdirectory before writing this folder's files under relPath. Directory attributes
        /// are stored only when they hold anything besides Directory and Normal. A path that no
        /// longer exists is skipped without an entry.
        /// </summary>
        static private void GetReadsFileAndFolder(string dir, ZipOutputStream s, string relPath)
        {
            DirectoryInfo dirinfo = new DirectoryInfo(dir);
            if (dirinfo.Exists)
            {
                // Setup the entry data as required.
                ZipEntry entry = new ZipEntry(relPath);
                entry.DateTime = dirinfo.LastWriteTime;
                entry.IsUnicodeText = true;
                FileAttributes tempattrib = dirinfo.Attributes;
                tempattrib &= FileAttributes.Directory | FileAttributes.Normal;
                if (dirinfo.Attributes != tempattrib)
                    entry.ExternalFileAttributes = (int)dirinfo.Attributes;
                s.PutNextEntry(entry);  // Write the header.

                DirectoryInfo[] dirinfoarray = dirinfo.GetDirectories();
                FileInfo[] fileinfoarray = dirinfo.GetFiles();
                if (dirinfoarray != null)
                {
                    foreach (DirectoryInfo dirinf in dirinfoarray)
                    {
                        GetReadsFileAndFolder(dirinf.FullName, s, relPath + dirinf.Name + "\\");
                    }
                }

                if (fileinfoarray != null)
                {
                    // One 4096-byte buffer is shared by all files of this folder.
                    byte[] buffer = new byte[4096];
                    foreach (FileInfo fileinf in fileinfoarray)
                    {
                        entry = new ZipEntry(relPath + fileinf.Name);
                        // Setup the entry data as required.
                        entry.DateTime = fileinf.LastWriteTime;
                        entry.IsUnicodeText = true;
                        tempattrib = fileinf.Attributes;
                        tempattrib &= FileAttributes.Normal;
                        if (fileinf.Attributes != tempattrib)
                            entry.ExternalFileAttributes = (int)fileinf.Attributes;
                        s.PutNextEntry(entry);  // Write the header.

                        using (FileStream fs = File.OpenRead(fileinf.FullName))
                        {
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                s.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extracts each entry of zipname below folder. Folder must end with a separator, because
        /// paths are joined by plain concatenation, and entries that resolve outside it are
        /// skipped. Directory entries get their time and masked attributes. Files are rewritten,
        /// then get their time and masked attributes, and a file-modified event reports whether the
        /// file existed before. A missing archive shows a message and returns false.
        /// </summary>
        public static bool ZipFileUnpack(string zipname, string folder)
        {
            try
            {
                if (!File.Exists(zipname))
                {
                    VELRETORMessageBox.Show(ResourceDirectory.ExceptionFileNotFound + "\r\n'" + zipname + "'");
                    return false;
                }
                string passw = null;

                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipname)))
                {
                    bool bs;
                    ZipEntry entry;
                    while ((entry = s.GetNextEntry()) != null)
                    {
                        // The password is asked for once, at the first encrypted entry. If the
                        // dialog is cancelled, passw stays null and the question is repeated at
                        // the next encrypted entry.
                        if (entry.IsCrypted && (passw == null))
                        {
                            VELRETORPopUpForm popupform = new VELRETORPopUpForm(null);
                            popupform.TextCaption = ResourceDirectory.ZipPasswordReq;
                            popupform.TextTitle = ResourceDirectory.ZipPasswordNeedUnpack;
                            if (popupform.ShowDialog() == DialogResult.OK)
                            {
                                passw = popupform.TextValue;
                                s.Password = passw;
                            }
                            popupform.Dispose();
                        }
                        if (!ZipEntryInsideFolder(folder, entry.Name)) continue;
                        string directoryName = Path.GetDirectoryName(entry.Name);
                        string fileName = Path.GetFileName(entry.Name);


                        // Creating a directory that already exists does nothing, so the folder
                        // event fires only for newly created folders.
                        if (directoryName.Length > 0)
                        {
                            bs = Directory.Exists(folder + directoryName);
                            Directory.CreateDirectory(folder + directoryName);
                            DirectoryInfo tempdir = new DirectoryInfo(folder + directoryName);
                            if (fileName == String.Empty)
                            {
                                tempdir.LastWriteTime = entry.DateTime;
                                // Only non-negative stored values are applied, masked to
                                // read-only, hidden, system, directory, archive and normal, so any
                                // other attribute bits are dropped.
                                if (entry.ExternalFileAttributes > -1)
                                {
                                    FileAttributes tempattrib = (FileAttributes)entry.ExternalFileAttributes;
                                    tempattrib &= FileAttributes.ReadOnly |
                                        FileAttributes.Hidden |
                                        FileAttributes.System |
                                        FileAttributes.Directory |
                                        FileAttributes.Archive |
                                        FileAttributes.Normal;
                                    tempdir.Attributes = tempattrib;
                                }
                            }
                            if (!bs) VELRETOREventClass.EventFolderModifiedFire(folder + directoryName, bs);
                        }
                        if (fileName != String.Empty)
                        {
                            bs = File.Exists(folder + entry.Name);
                            using (FileStream streamWriter = File.Create(folder + entry.Name))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    // Read on the zip stream returns only the current entry's data
                                    // and returns 0 at its end, which ends the copy loop.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                streamWriter.Close();
                                File.SetLastWriteTime(folder + entry.Name, entry.DateTime);
                                if (entry.ExternalFileAttributes > -1)
                                {
                                    FileAttributes tempattrib = (FileAttributes)entry.ExternalFileAttributes;
                                    // The same mask as for directories, without the Directory bit.
                                    tempattrib &= FileAttributes.ReadOnly |
                                        FileAttributes.Hidden |
                                        FileAttributes.System |
                                        FileAttributes.Archive |
                                        FileAttributes.Normal;
                                    File.SetAttributes(folder + entry.Name, tempattrib);
                                }
                                VELRETOREventClass.EventFileModifiedFire(folder + entry.Name, bs);
                            }
                        }
                    }
                }
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 126, "UnZip <- '" + zipname + "'");
                return true;
            }
            catch (Exception e)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Zip file unpack error: " + e.Message);
                VELRETORMessageBox.Show(ResourceDirectory.ZipExceptionUnpack + " \r\n" + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Resolves folder, and folder plus the entry name, to full paths and checks that the entry
        /// lies inside the folder, ignoring case. The base comes from folder + "x", so "C:\out\"
        /// gives "C:\out\x", whose directory is "C:\out", then "C:\out\". An entry such as
        /// "..\a.txt" resolves to "C:\a.txt\", which does not start with the base, so it is
        /// rejected.
        /// </summary>
        private static bool ZipEntryInsideFolder(string folder, string entryName)
        {
            string basePath = Path.GetDirectoryName(Path.GetFullPath(folder + "x"));
            if (string.IsNullOrEmpty(basePath)) return false;
            if (basePath[basePath.Length - 1] != Path.DirectorySeparatorChar) basePath += Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(folder + entryName);
            if (target[target.Length - 1] != Path.DirectorySeparatorChar) target += Path.DirectorySeparatorChar;
            return target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Debug list:
        /// <summary>
        /// Lock-guarded in-memory log that holds at most 999 lines, dropping the oldest lines in
        /// blocks of ten.
        /// </summary>
        public static class Debug
        {
            public static bool DebugTouch = false;
            public static bool DebugTest = false;
            private static List<string> debugList = new List<string>();
            private static int count = 0;
            private static object theLock = new object();

            public static void Write(string line)
            {
                lock (theLock)
                {
                    // Capacity is raised to 1000 on the first write, so the list does not
                    // reallocate while it stays under the cap.
                    if (debugList.Capacity < 100) debugList.Capacity = 1000;
                    // When 999 lines are held, the ten oldest are removed before adding, so the
                    // list drops to 990 lines; count is kept equal to the list's Count.
                    if (debugList.Count > 998)
                    {
                        count -= 10;
                        debugList.RemoveRange(0, 10);
                    }
                    debugList.Add(line);
                    count++;
                }
            }

            public static void Clear()
            {
                // The count test runs outside the lock, so an already empty log is skipped without
                // taking the lock.
                if (count > 0)
                {
                    lock (theLock)
                    {
                        count = 0;
                        debugList.Clear();
                    }
                }
            }

            /// <summary>
            /// Read without the lock, so the value can be stale while another thread writes.
            /// </summary>
            public static int CountNr
            {
                get { return count; }
            }

            public static string Readline(int actrow)
            {
                lock (theLock)
                {
                    // Returns null for any index outside 0 to count - 1; index 0 is the oldest
                    // line still kept.
                    if ((actrow < 0) || (actrow >= count)) return null;
                    return debugList[actrow];
                }
            }
        }
        #endregion
    }
}
