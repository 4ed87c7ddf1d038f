using System;
using AlnoTo.Direct.Common;
using System.Text;

namespace AlnoTo.Direct
{
    /// <summary>
    /// This static class contains data which is read out in the VELRETOR300 mode
    /// from the operating system via a driver.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Client path conversion is active only when HMIClientMode is true and HMILocalMode is
        /// false.
        /// </summary>
        public static bool HMIClientMode = false;
        private static readonly bool fVELRETOR300Mode = false; // set true or false for manual test;
        public static bool HMILocalMode = false;
        public static bool HMIClientRun = false;

        public static string HMIClientClientName = "x:\\";
        public static string HMIClientServerName = "\\Storage Card\\";
        public static string HMIDir_ProgDrive = "P:\\";
        public static string HMIDir_ServerProgName = "\\Storage Card2\\";
        public static string RemotePath = "";

        public static string TextSerial = "";
        public static string TextJobNr = "";
        public static string VersionText = "1.0.0.1";

        public static readonly bool GetDebug = false;
        public static string PlcNameWithPath = "";
        /// <summary>
        /// Evaluated once at type load. The CE7 check additionally requires OS version 7.0 or
        /// newer.
        /// </summary>
        public static readonly bool GetPlatformCE = (System.Environment.OSVersion.Platform == PlatformID.WinCE);
        public static readonly bool GetPlatformCE7 = (System.Environment.OSVersion.Platform == PlatformID.WinCE) && (System.Environment.OSVersion.Version >= new Version("7.0.0"));
        private static Byte bSecurityLevel = 1; //global device authorization

        public static bool EnableMOPlogs = true;
        public static Encoding EncodingDefault = Encoding.Default;

        /// <summary>
        /// Default values apply until LoadConfigFromRt fills this struct. Properties that read it
        /// return defaults before then.
        /// </summary>
        private static SystemStart.tRtConfig AllRtConfig = new SystemStart.tRtConfig();
        public static bool RT_OK = false;
        private static int fNCplatform = 0;
        private static bool fNewSaveToFram = true;
        private static int fNumberPlcMemSize = 10000;
        private static int fNumberOfSubWorkOffset = 99;
        private static int fNumberOfMachineGroups = 10;
        private static int fNumberOfChannels = 8;
        private static int fNumberOfAxes = 32;
        private static int fNumberOfSpindles = 16;
        private static int fNumberOfRanges = 8;
        private static int fNumberOfIptAxes = 16;
        private static int fNumberOfPLCInputs = 32;
        private static int fNumberOfPLCOutputs = 32;
        private static int fNumberOfAnalog = 32;

        private static readonly int fNumberOfSBlocksNr = 20;
        private const int fNumberOfGroupG = 35;
        private static int fNumberOfGroupM = 16;
        private static int fNumberOfMacroLevels = 7;

        /// <summary>
        /// Definition of the number of characters in a PS command string. E.G. $STATUS VIEWTS.
        /// </summary>
        public const int NumberOfCharsInStrPar = 32; // for C++>>CString and C#>>Base.CSMarshaler.NOCHARS_IN_STRPAR;

        /// <summary>
        /// Returns true, if the user HMI is installed
        /// </summary>
        public static bool VELRETOR300Mode { get { return fVELRETOR300Mode; } }

        /// <summary>
        /// This function is for backward compatibility! Night some functions of the remote interface.
        /// </summary>
        /// <param name="setvalue"></param>
        public static void SetSecurityLevel(byte setvalue)
        {
            bSecurityLevel = setvalue;
        }


        public static int NCplatformID
        {
            get
            {
                return fNCplatform;
            }
        }

        /// <summary>
        /// The total number of real-time CPUs in an VELRETOR mainboard.
        /// </summary>
        public static sbyte NumberOfRtCPUs
        {
            get
            {
                return AllRtConfig.NumberOfRtCPUs;
            }
        }


        /// <summary>
        /// Returns the Main security level, if the SecurityKeySwitch is turned on.
        /// Returns a value of 0 to 3.(0: machine controller, 1: machine user 2: customer service, 3: OEM).
        /// If the key switch is turned of then 2 "customer" is always returned. 
        /// </summary>
        public static Byte SecurityLevel
        {
            get
            {
                return bSecurityLevel;
            }
        }

        /// <summary>
        /// The uC controller has an interface to a NVRAM. There are two major modes for accessing this NVRAM:
        /// 
        /// old: All data is written on SetParam() directly en bloc in 512 byte real-time slices to the NVRAM.
        /// new: Single machine parameters are saved in the NVRAM only, when an application calls FlashParams().
        /// This is useful, if a larger number of machine parameters are changed at the same time, e.g. via import
        /// of a file on a USB stick. In the old mode FlashParams() has no effect.
        /// This way, the address of a machine parameter is defined to be
        /// 
        /// newaddr = (oldaddr & ~0x1FF) + (oldaddr & 0x1FF) * 512 + NcDsp:VELRETOR_NVRAM_BASE;
        /// 
        /// The macro IPAR() (and IPAR18) in the last revision of the uC controller software makes use of it.
        /// 
        /// All c8x-0 and c8x-2 boards use the old mode,
        /// the c8x-1 uses the old mode per default, but can dynamically switch to the new mode, if IPAR() macros
        /// only are used. CopyNvRams() can do the switch inbetween as soon as the complete NVRAM has been copied.
        /// </summary>
        public static bool NewSaveToFram
        {
            get { return fNewSaveToFram; }
        }


        /// <summary>
        /// This flag is true, when the words of NEw and Old in the NVRAMs are the same.
        /// There must be an additional check, if the NVRAM is synchronised with the FRAM besides this flag!
        /// </summary>
        public static bool NewEcatNVRAM
        {
            get { return AllRtConfig.NvRam; }
        }


        /// <summary>
        /// The RT base period as configured in the VELRETOR mainboard.
        /// </summary>
        public static int RT_TimeSlice
        {
            get { return AllRtConfig.TimeSlice; }
        }
        /// <summary>
        /// The RT sample time of the PLC as configured in the VELRETOR mainboard.
        /// </summary>
        public static int RT_PlcPeriod
        {
            get
            {

                return AllRtConfig.PlcPeriod;

            }
        }
        /// <summary>
        /// The size of the PLC machine parameter memory as configured in the VELRETOR mainboard.
        /// </summary>
        public static int NumberPlcMemSize
        {
            get { return fNumberPlcMemSize; }
        }
        /// <summary>
        /// Number of m98, i.e. indexed subworks in a M242..M249 DB variable
        /// </summary>
        public static int NumberOfSubWorkOffset
        {
            get
            {
                return fNumberOfSubWorkOffset;
            }
        }
        /// <summary>
        /// The total number of machine groups.
        /// </summary>
        public static int NumberOfMachineGroups
        {
            get
            {
                return fNumberOfMachineGroups;
            }
        }
        /// <summary>
        /// All real-time channels in the system.
        /// </summary>
        public static int NumberOfChannels
        {
            get
            {
                return fNumberOfChannels;
            }
        }
        public static int LimitOfChannels
        {
            get
            {
                return AllRtConfig.LimitOfChannels;
            }
        }

        /// <summary>
        /// All real-time axes in the system.
        /// </summary>
        public static int NumberOfAxes
        {
            get
            {
                return fNumberOfAxes;
            }

        }
        public static int LimitOfAxes
        {
            get
            {
                return AllRtConfig.LimitOfAxes;
            }
        }
        /// <summary>
        /// Unsigned int NumberOfSpindles
        /// </summary>
        public static int NumberOfSpindles
        {
            get
            {
                return fNumberOfSpindles;
            }
        }

        /// <summary>
        /// Unsigned int LimitOfSpindles
        /// </summary>
        public static int LimitOfSpindles
        {
            get
            {
                return AllRtConfig.LimitOfSpindles;
            }
        }
        /// <summary>
        /// ushort NumberOfRanges
        /// </summary>
        public static int NumberOfRanges
        {
            get
            {
                return fNumberOfRanges;
            }
        }

        /// <summary>
        /// Unsigned int NumberOfParams
        /// </summary>
        public static int NumberOfParams
        {
            get
            {
                return AllRtConfig.NumberOfParams;
            }
        }

        public static int NumberOfPosSwitch
        {
            get
            {
                return AllRtConfig.NumberOfPosSwitch;
            }
        }
        public static int NumberOfPLCConst
        {
            get
            {
                return AllRtConfig.NumberOfPLCConst;
            }
        }

        /// <summary>
        /// Unsigned int NumberOfAxes
        /// </summary>
        public static int NumberOfIptAxes
        {
            get
            {
                return fNumberOfIptAxes;
            }
        }

        public static int NumberOfPLCInputs
        {
            get
            {
                return fNumberOfPLCInputs;
            }
        }

        public static int NumberOfPLCOutputs
        {
            get
            {
                return fNumberOfPLCOutputs;
            }

        }
        /// <summary>
        /// Keyboard Entry buffer.
        /// </summary>
        public static int NumberOfPLCKeybNumber
        {
            get
            {
                return AllRtConfig.PlcKeybNumber;
            }
        }
        public static int NumberOfPLCHwNumber
        {
            get
            {
                return AllRtConfig.PlcHwNumber;
            }
        }


        public static int NumberOfProbe
        {
            get
            {
                return AllRtConfig.TouchNr;

            }
        }

        /// <summary>
        /// analog vars for Rem/w, 16 out, 16 in, -50001 out, -50017 in
        /// </summary> 
        public static int NumberOfAnalog
        {
            get
            {
                return fNumberOfAnalog;
            }
        }

        public static int NumberOfSBlocksNr
        {
            get
            {
                return fNumberOfSBlocksNr;
            }
        }

        /// <summary>
        /// G0..G35 definitions.
        /// </summary>
        public static int NumberOfGroupG
        {
            get
            {
                return fNumberOfGroupG;
            }
        }

        public static int NumberOfGroupM
        {
            get
            {
                return fNumberOfGroupM;
            }
        }

        /// <summary>
        /// Max 1000 Tool offset definitions.(Previously: In the range 0..99)
        /// </summary>
        public static int NumberOfMaxToolOffsets
        {
            get
            {
                return AllRtConfig.NumberOfToolOffset;
            }
        }

        /// <summary>
        /// Max number of local parameter sets for macros. This number ipredefined by the scripts used to
        /// compile the VELRETOR kernel.
        /// </summary>
        public static int NumberOfMacroLevels
        {
            get
            {
                return fNumberOfMacroLevels;// Refer: NCK file mcdmos.src-RD(Id, Value);
            }

        }



        /// <summary>
        /// Refreshes the cached values from the real-time side. Config parameter 10 selects the
        /// NVRAM save mode, 12 the platform ID, and 24 the macro level count. A result of -1 for
        /// parameter 24 keeps the current level count. The method always returns 0.
        /// </summary>
        public static int LoadConfigFromRt()
        {
            AlnoTo.Direct.Common.SystemStart.GetRtConfig(ref AllRtConfig);
            fNewSaveToFram = AlnoTo.Direct.Common.SystemStart.GetConfigRtParam(10) == 1;
            fNCplatform = AlnoTo.Direct.Common.SystemStart.GetConfigRtParam(12);
            int NvRamMacroLevels = AlnoTo.Direct.Common.SystemStart.GetConfigRtParam(24);
            if (NvRamMacroLevels != -1)
            {
                fNumberOfMacroLevels = NvRamMacroLevels;
            }
            return 0;
        }

        /// <summary>
        /// Replaces a matching client prefix with its server prefix. For example, "x:\\a.nc"
        /// becomes "\\Storage Card\\a.nc". The check is case-sensitive and ordinal to the culture,
        /// and the first matching prefix wins. oPath is left unchanged when false is returned.
        /// </summary>
        public static bool Conv_ClientToServer(string iPath, ref string oPath)
        {
            if (HMIClientMode == false || HMILocalMode == true) return false;

            if (iPath.StartsWith(HMIClientClientName))
            {
                oPath = HMIClientServerName + iPath.Remove(0, HMIClientClientName.Length);
                return true;
            }
            else if (iPath.StartsWith(HMIDir_ProgDrive))
            {
                oPath = HMIDir_ServerProgName + iPath.Remove(0, HMIDir_ProgDrive.Length);
                return true;
            }
            return false;
        }

        public static bool Conv_ServerToClient(string iPath, ref string oPath)
        {
            if (HMIClientMode == false || HMILocalMode == true) return false;
            //check Loweercase "c"
            if ((iPath.Length > 3) && (iPath[1] == ':'))
            {
                System.Char drive = iPath[0];
                if ((drive >= 'a') && (drive <= 'z'))
                {
                    drive = (char)(drive - NumberOfCharsInStrPar);
                }
                iPath = iPath.Remove(0, 1);
                iPath = iPath.Insert(0, drive.ToString());
            }
            if (iPath.StartsWith(HMIClientServerName))
            {
                oPath = HMIClientClientName + iPath.Remove(0, HMIClientServerName.Length);
                return true;
            }
            else if (iPath.StartsWith(HMIDir_ServerProgName))
            {
                oPath = HMIDir_ProgDrive + iPath.Remove(0, HMIDir_ServerProgName.Length);
                return true;
            }
            return false;
        }


    }
}
