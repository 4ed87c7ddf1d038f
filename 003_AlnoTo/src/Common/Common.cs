/*
 * Keeps the program's folder layout as process-wide static strings and gives typed access to a
 * shared memory block that a real-time process writes. Path starts with relative folder names,
 * which SetFullPathName, SetFullPathNameForClient or the VELRETOR300 setup rewrite into full paths
 * under a system root and a config folder. RefreshDirNamesFromRt chooses between the last two
 * using the mode flags in Direct.Config. StateInternal.Init looks up and maps the block and
 * derives one pointer per field from a layout struct. Its properties read through those pointers
 * until Close clears them and unmaps the block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AlnoTo.Common
{
    /// <summary>
    /// All members are static, so every caller sees the same folders. Read the properties only
    /// after one of the setup methods has run, because before that most fields hold bare relative
    /// names such as "Param\".
    /// </summary>
    public static class Path
    {
        #region Private Variables

        /// <summary>
        /// The first SetFullPathName call clears this flag. After that, SetFullPathName(bool)
        /// changes nothing, and only a call with a non-null config path rebuilds the folders.
        /// </summary>
        private static bool bFirstDirCall = true;

        /// <summary>
        /// The first setup call replaces this with a platform-specific value resolved to a full
        /// path, so this initial value is only seen before setup.
        /// </summary>
        private static string fPathNameMemConfig = @"\Temp\Config\";
        private static string fPathNameSystem = @"\Storage Card\";
        private static string fPathConfigParent = @".\";
        private static string fPathProgramPrimaryName = @"Programs\";

        /// <summary>
        /// This field and the ones after it start as relative names and are overwritten in place
        /// with full paths. Each full path is the config folder, program folder or system root with
        /// the relative name appended.
        /// </summary>
        private static string fPathNameConfig = @"Config\";
        private static string fPathOffsConfig = @"Offset\";
        private static string fPathPlcVarConfig = @"PlcVar\";
        private static string fPathParams = @"Param\";
        private static string fPathLogs = @"Log\";
        private static string fPathBinLogs = @"LogBin\";
        private static string fPathForms = @"Forms\";
        private static string fPathHelpHTM = @"HTM\";
        private static string fPathHelpJPG = @"JPG\";
        private static string fPathSupportExe = @"Usersexe\";
        private static string fPathVarConfig = @"Variable\";
        private static string fPathToolDatabase = @"Tooldata\";
        private static string fPathMachineKeyboard = @"MchKeyboard\";
        private static string fPathEasyNC = @"EasyNC\";
        private static string fPathECATXml = @"XML\";
        private static string fPathSystemMacros = @"SystemMacros\";
        private static string fPathECATDrv = @"Drive\";
        private static string fPathECATDevice = @"Devices\";
        #endregion


        #region Properties

        public static string MemConfig
        {
            get { return fPathNameMemConfig; }
        }
        public static string System
        {
            get { return fPathNameSystem; }
        }
        public static string ConfigParent
        {
            get { return fPathConfigParent; }
        }
        public static string ProgramPrimaryName
        {
            get { return fPathProgramPrimaryName; }
        }
        public static string Config
        {
            get { return fPathNameConfig; }
        }
        public static string OffsConfig
        {
            get { return fPathOffsConfig; }
        }
        public static string PlcVarConfig
        {
            get { return fPathPlcVarConfig; }
        }
        public static string Params
        {
            get { return fPathParams; }
        }
        public static string Logs
        {
            get { return fPathLogs; }
        }
        public static string BinLogs
        {
            get { return fPathBinLogs; }
        }
        public static string Forms
        {
            get { return fPathForms; }
        }
        public static string HelpHTM
        {
            get { return fPathHelpHTM; }
        }
        public static string HelpJPG
        {
            get { return fPathHelpJPG; }
        }
        public static string SupportExe
        {
            get { return fPathSupportExe; }
        }
        public static string MacroVarConfig
        {
            get { return fPathVarConfig; }
        }
        public static string ToolDatabase
        {
            get { return fPathToolDatabase; }
        }
        /// <summary>
        /// This is the only property with a setter. A value assigned before the first
        /// SetFullPathName call is still prefixed with the config folder there. A value assigned
        /// afterwards replaces the full path exactly as given.
        /// </summary>
        public static string MachineKeyboard
        {
            get { return fPathMachineKeyboard; }
            set { fPathMachineKeyboard = value; }
        }
        public static string EasyNC
        {
            get { return fPathEasyNC; }
        }
        public static string ECATXml
        {
            get { return fPathECATXml; }
        }
        public static string SystemMacros
        {
            get { return fPathSystemMacros; }
        }
        public static string ECATDrv
        {
            get { return fPathECATDrv; }
        }
        public static string ECATDevice
        {
            get { return fPathECATDevice; }
        }

        #endregion
        #region PublicMethods

        /// <summary>
        /// Uses the default layout: the config and program folders sit under the system root, and
        /// system macros sit under the program folder.
        /// </summary>
        public static void SetFullPathName(bool needProgsPath)
        {
            SetFullPathName(needProgsPath, null, null, null);
        }

        /// <summary>
        /// The body runs on the first call, or on any later call that passes a config path. Each
        /// null argument falls back to the default layout. The steps depend on one another: the
        /// system root is set first, then the config and program folders, then everything derived
        /// from them.
        /// </summary>
        public static void SetFullPathName(bool needProgsPath, string strConfigPath, string strProgPath, string strProgSysPath)
        {
            if (bFirstDirCall || strConfigPath != null)
            {
                bFirstDirCall = false;
                // On CE the fixed absolute folders are used. Elsewhere both are relative, so
                // DirectoryInfo.FullName below resolves them against the current directory.
                if (Direct.Config.GetPlatformCE)
                {
                    fPathNameMemConfig = "\\Temp\\Config\\";
                    fPathNameSystem = "\\Storage Card\\";
                }
                else
                {
                    fPathNameMemConfig = ".\\Temp\\";
                    fPathNameSystem = ".\\";
                }
                fPathNameMemConfig = new global::System.IO.DirectoryInfo(fPathNameMemConfig).FullName;
                fPathNameSystem = new global::System.IO.DirectoryInfo(fPathNameSystem).FullName;
                // When the path contains a drive colon, the first character is upper-cased, so
                // "c:\cnc\" becomes "C:\cnc\".
                if (fPathNameSystem.Length > 0 && fPathNameSystem.IndexOf(":") != -1)
                {
                    fPathNameSystem = fPathNameSystem[0].ToString().ToUpper() +
                                fPathNameSystem.Substring(1, fPathNameSystem.Length - 1);
                }
                // With no explicit config path, the config folder is "Config\" under the system
                // root, and the system root also serves as the config parent.
                if (strConfigPath == null)
                {
                    fPathNameConfig = fPathNameSystem + fPathNameConfig;
                    fPathConfigParent = fPathNameSystem;
                }
                else
                {
                    fPathNameConfig = strConfigPath;
                    // A root directory has no Parent, so reading FullName throws. The empty catch
                    // then leaves fPathConfigParent at its previous value. An empty config path is
                    // stored as the parent unchanged.
                    try
                    {
                        if (strConfigPath.Length > 0)
                            fPathConfigParent = new global::System.IO.DirectoryInfo(strConfigPath).Parent.FullName;
                        else
                            fPathConfigParent = strConfigPath;
                        // The trailing backslash is added so that plain string concatenation with
                        // subfolder names produces valid paths.
                        if (fPathConfigParent.Length > 0 && fPathConfigParent[fPathConfigParent.Length - 1] != '\\')
                            fPathConfigParent += "\\";
                    }
                    catch
                    { }
                }
                // This step must run before the system macros step, which appends to the program
                // folder when no strProgSysPath is given. When needProgsPath is false, the program
                // folder is the system root itself.
                if (needProgsPath)
                {
                    if (strProgPath != null)
                        fPathProgramPrimaryName = strProgPath;
                    else
                        fPathProgramPrimaryName = fPathNameSystem + fPathProgramPrimaryName;
                }
                else
                {
                    fPathProgramPrimaryName = fPathNameSystem;
                }


                // Each subfolder is the config folder plus its relative name. For example, config
                // "C:\cnc\Config\" and "Offset\" give "C:\cnc\Config\Offset\".
                fPathOffsConfig = fPathNameConfig + fPathOffsConfig;
                fPathPlcVarConfig = fPathNameConfig + fPathPlcVarConfig;
                fPathParams = fPathNameConfig + fPathParams;
                fPathLogs = fPathNameConfig + fPathLogs;
                fPathBinLogs = fPathNameConfig + fPathBinLogs;
                fPathForms = fPathNameConfig + fPathForms;

                // With an explicit config path, the code first tries strConfigPath + "HTM\". If
                // that folder does not exist, it uses a "Config\HTM\" folder inside the parent of
                // the config folder.
                if (strConfigPath != null)
                {
                    global::System.IO.DirectoryInfo di = new global::System.IO.DirectoryInfo(strConfigPath + fPathHelpHTM);
                    if (!di.Exists)
                    {
                        try
                        {
                            di = new global::System.IO.DirectoryInfo(fPathNameConfig);
                            string strPathName = di.Parent.FullName;
                            if (strPathName.Length > 0 && strPathName[strPathName.Length - 1] != '\\')
                                strPathName += "\\";
                            fPathHelpHTM = strPathName + "Config\\" + fPathHelpHTM;
                        }
                        catch
                        {
                            fPathHelpHTM = fPathNameSystem + "Config\\" + fPathHelpHTM;
                        }
                    }
                    else
                        fPathHelpHTM = fPathNameConfig + fPathHelpHTM;
                }
                else
                {
                    fPathHelpHTM = fPathNameConfig + fPathHelpHTM;

                }
                fPathHelpJPG = fPathNameConfig + fPathHelpJPG;
                fPathSupportExe = fPathNameConfig + fPathSupportExe;
                fPathVarConfig = fPathNameConfig + fPathVarConfig;
                fPathToolDatabase = fPathNameConfig + fPathToolDatabase;
                fPathMachineKeyboard = fPathNameConfig + fPathMachineKeyboard;
                fPathEasyNC = fPathNameConfig + fPathEasyNC;
                fPathECATXml = fPathNameConfig + fPathECATXml;
                // An explicit strProgSysPath is used as given. Otherwise the system macros folder
                // sits under the program folder chosen above.
                if (strProgSysPath != null)
                    fPathSystemMacros = strProgSysPath;
                else
                    fPathSystemMacros = fPathProgramPrimaryName + fPathSystemMacros;
                fPathECATDrv = fPathNameConfig + fPathECATDrv;
                fPathECATDevice = fPathNameConfig + fPathECATDevice;
            }
        }


        /// <summary>
        /// Runs the default setup first, then overwrites every folder from the config and program
        /// folders that the runtime reports. It uses literal subfolder names because after that
        /// setup the fields already hold full paths, and appending to them would nest folders
        /// twice. Finally it stores the derived system root in Direct.Config.HMIClientClientName.
        /// </summary>
        private static void SetFullPathNameVELRETOR300(string iConfigFolder, string iProgramFolder)
        {
            SetFullPathName(true);

            string fPathName = new global::System.IO.DirectoryInfo(iConfigFolder).FullName;
            if (fPathName.Length > 0 && fPathName[fPathName.Length - 1] != '\\')
                fPathName += "\\";
            fPathNameConfig = fPathName;

            // This applies only when the config folder is named "Config". Otherwise the system
            // root and config parent keep the values from the setup call above.
            if (fPathName.EndsWith("Config\\"))
            {
                // "D:\Root\Config\" has length 15. Remove(7, 7) deletes "\Config" and leaves
                // "D:\Root\", which already ends in a backslash.
                fPathNameSystem = fPathName.Remove(fPathName.Length - 8, 7);
                if (fPathNameSystem.Length > 0 && fPathNameSystem[fPathNameSystem.Length - 1] != '\\')
                    fPathNameSystem += "\\";
                fPathConfigParent = fPathNameSystem;
            }

            // The program folder reported by the runtime is resolved to a full path and normalized
            // to end in a backslash.
            fPathProgramPrimaryName = new global::System.IO.DirectoryInfo(iProgramFolder).FullName;
            if (fPathProgramPrimaryName.Length > 0 && fPathProgramPrimaryName[fPathProgramPrimaryName.Length - 1] != '\\')
                fPathProgramPrimaryName += "\\";

            fPathOffsConfig = fPathNameConfig + "Offset\\";
            fPathPlcVarConfig = fPathNameConfig + "PlcVar\\";
            fPathParams = fPathNameConfig + "Param\\";
            fPathLogs = fPathNameConfig + "Log\\";
            fPathBinLogs = fPathNameConfig + "LogBin\\";
            fPathForms = fPathNameConfig + "Forms\\";
            fPathHelpHTM = fPathNameConfig + "HTM\\";
            fPathHelpJPG = fPathNameConfig + "JPG\\";
            fPathSupportExe = fPathNameConfig + "Usersexe\\";
            fPathVarConfig = fPathNameConfig + "Variable\\";
            fPathToolDatabase = fPathNameConfig + "Tooldata\\";
            fPathMachineKeyboard = fPathNameConfig + "MchKeyboard\\";
            fPathEasyNC = fPathNameConfig + "EasyNC\\";
            fPathECATXml = fPathNameConfig + "XML\\";
            fPathSystemMacros = fPathProgramPrimaryName + "SystemMacros\\";
            fPathECATDrv = fPathNameConfig + "Drive\\";
            fPathECATDevice = fPathNameConfig + "Devices\\";

            // The root is stored here so that a later refresh outside local mode can pass it back
            // through SetFullPathNameForClient.
            Direct.Config.HMIClientClientName = fPathNameSystem;
        }

        /// <summary>
        /// Treats name as the system root and derives every folder from it using the fixed
        /// "Config\" and "Programs\" layout. The first-call guard runs the default setup once, so
        /// platform values such as MemConfig are still set. After that, name overrides the root.
        /// </summary>
        public static int SetFullPathNameForClient(string name)
        {
            int iResult = 0;
            if (bFirstDirCall)
            {
                SetFullPathName(true);
            }
            // A relative name is resolved against the current directory.
            fPathNameSystem = new global::System.IO.DirectoryInfo(name).FullName;
            if (fPathNameSystem.Length > 0 && fPathNameSystem[fPathNameSystem.Length - 1] != '\\')
                fPathNameSystem += "\\";

            fPathNameConfig = fPathNameSystem + "Config\\";
            fPathProgramPrimaryName = fPathNameSystem + "Programs\\";

            fPathOffsConfig = fPathNameConfig + "Offset\\";
            fPathPlcVarConfig = fPathNameConfig + "PlcVar\\";
            fPathParams = fPathNameConfig + "Param\\";
            fPathLogs = fPathNameConfig + "Log\\";
            fPathBinLogs = fPathNameConfig + "LogBin\\";
            fPathForms = fPathNameConfig + "Forms\\";
            fPathHelpHTM = fPathNameConfig + "HTM\\";
            fPathHelpJPG = fPathNameConfig + "JPG\\";
            fPathSupportExe = fPathNameConfig + "Usersexe\\";
            fPathVarConfig = fPathNameConfig + "Variable\\";
            fPathToolDatabase = fPathNameConfig + "Tooldata\\";
            fPathMachineKeyboard = fPathNameConfig + "MchKeyboard\\";
            fPathEasyNC = fPathNameConfig + "EasyNC\\";
            fPathECATXml = fPathNameConfig + "XML\\";
            fPathSystemMacros = fPathProgramPrimaryName + "SystemMacros\\";
            fPathECATDrv = fPathNameConfig + "Drive\\";
            fPathECATDevice = fPathNameConfig + "Devices\\";

            if (iResult == 1)
                Direct.Config.HMIClientClientName = fPathNameSystem;
            return iResult;
        }

        /// <summary>
        /// This does nothing unless client or VELRETOR300 mode is active. Local mode asks the
        /// runtime for its folders; otherwise the stored client name is reused as the root.
        /// </summary>
        public static void RefreshDirNamesFromRt()
        {
            if (Direct.Config.HMIClientMode || Direct.Config.VELRETOR300Mode)
            {
                if (Direct.Config.HMILocalMode)
                {
                    string strConfigFolder = "", strProgramFolder = "";
                    // Both calls fill their folder strings by reference. The new folders are
                    // applied only when both return codes are non-zero; otherwise the current
                    // paths stay as they are.
                    Int32 cError = Direct.Common.SystemStart.GetConfigPath(ref strConfigFolder);
                    Int32 pError = Direct.Common.SystemStart.GetDefaultProgPath(ref strProgramFolder);
                    if (cError != 0 && pError != 0)
                        SetFullPathNameVELRETOR300(strConfigFolder, strProgramFolder);
                }
                else
                {
                    // Reuses the root held in Direct.Config.HMIClientClientName, for example the
                    // one stored by the VELRETOR300 setup.
                    SetFullPathNameForClient(Direct.Config.HMIClientClientName);
                }
            }
        }
        #endregion

        public static string DirCreateErrorText = "";
    }

    /// <summary>
    /// Gives typed access to fields inside one shared memory block owned by a real-time process.
    /// Init must run successfully before any value property is read.
    /// </summary>
    internal static class StateInternal
    {
        #region Private Variables
        /// <summary>
        /// This struct is never instantiated here. It only describes the block's layout, so that
        /// Marshal.OffsetOf can give each field's byte offset. Its field names are passed to
        /// OffsetOf as strings, so renaming a field without updating those strings makes OffsetOf
        /// throw. Reordering or resizing a field shifts the offsets of every field after it.
        /// </summary>
        private struct tRtAllState
        {
            private Int32 MemSize;
            private AlnoTo.Direct.Common.SystemStart.tRtConfig Config;
            private AlnoTo.Direct.Common.State.tRtStatus Status;
            private AlnoTo.Direct.Common.State.tRtInfo RuntimeInfo;
            public byte CPUTemp;
            public byte SysTemp;
            public UInt32 PLCButtons;
            public int KeybLow;
            public int KeybHigh;
            public Int16 Yaxley;
            public Int16 SpindleOvr;
            public AlnoTo.Direct.PLC.PLCStates.tPLCOpenWindow PLCOpnWin;
        }
        private static IntPtr hINtimeProcess = IntPtr.Zero;
        private static IntPtr ptrRtStatus = IntPtr.Zero;
        private static IntPtr ptrRtConfig = IntPtr.Zero;
        private static IntPtr ptrRtInfo = IntPtr.Zero;

        private static IntPtr ntxHMIRtMem = IntPtr.Zero;

        /// <summary>
        /// This is the base address of the mapped block. It is non-zero only while a mapping is
        /// held, and Close checks it before unmapping.
        /// </summary>
        private static IntPtr pHMIRtMem = IntPtr.Zero;
        private static unsafe byte* ptrCPUTemp = null;
        private static unsafe byte* ptrSysTemp = null;
        private static unsafe uint* ptrPLCButtons = null;
        private static unsafe int* ptrKeybLow = null;
        private static unsafe int* ptrKeybHigh = null;
        private static unsafe Int16* ptrYaxley = null;
        private static unsafe Int16* ptrSpindleOvr = null;
        private static IntPtr ptrPLCOpnWin = IntPtr.Zero;
        #endregion

        /// <summary>
        /// Acts only in client mode, where it asks SystemStart to start the runtime load process.
        /// Any exception is caught and not rethrown, so the caller always continues.
        /// </summary>
        public static void ShowLoaderForm()
        {
            if (Direct.Config.HMIClientMode)
            {
                try
                {
                    SystemStart.StartRtLoadProcess(false);
                }
                catch (Exception e)
                {
                    string message = e.Message;
                }
            }
        }

        /// <summary>
        /// These pointer properties return raw addresses into the shared block, which are zero
        /// until Init maps it. Callers must check for zero before dereferencing.
        /// </summary>
        public static unsafe Direct.Common.SystemStart.tRtConfig* pRtConfig
        {
            get { return (AlnoTo.Direct.Common.SystemStart.tRtConfig*)(void*)ptrRtConfig; }
        }
        public static unsafe Direct.Common.State.tRtStatus* pRtStatus
        {
            get { return (AlnoTo.Direct.Common.State.tRtStatus*)(void*)ptrRtStatus; }
        }
        public static unsafe Direct.Common.State.tRtInfo* pRtInfo
        {
            get { return (AlnoTo.Direct.Common.State.tRtInfo*)(void*)ptrRtInfo; }
        }
        /// <summary>
        /// The value properties dereference their pointers directly. Reading one before a
        /// successful Init, or after Close, dereferences a null pointer.
        /// </summary>
        public static unsafe byte CPUTemp
        {
            get { return *(ptrCPUTemp); }
        }
        public static unsafe byte SysTemp
        {
            get { return *(ptrSysTemp); }
        }
        public static unsafe UInt32 PLCButtons
        {
            get { return *(ptrPLCButtons); }
        }
        public static unsafe int KeybLow
        {
            get { return *(ptrKeybLow); }
        }
        public static unsafe int KeybHigh
        {
            get { return *(ptrKeybHigh); }
        }
        public static unsafe Int16 Yaxley
        {
            get { return *(ptrYaxley); }
        }
        public static unsafe Int16 SpindleOvr
        {
            get { return *(ptrSpindleOvr); }
        }
        public static unsafe Direct.PLC.PLCStates.tPLCOpenWindow* pPLCOpnWin
        {
            get { return (AlnoTo.Direct.PLC.PLCStates.tPLCOpenWindow*)(void*)ptrPLCOpnWin; }
        }

        /// <summary>
        /// Acts only for the local INtime interface type. It looks up the object named "HMIRtM" in
        /// the given process and maps it. If mapping succeeds, each pointer becomes the base
        /// address plus that field's offset; for example, a field at offset 8 in a block mapped at
        /// 0x20000 is read at 0x20008.
        /// </summary>
        public static unsafe void Init(IntPtr iINtimeProcessHandle)
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                hINtimeProcess = iINtimeProcessHandle;

                ntxHMIRtMem = INtime.ntxAPI.LookupNtxhandle(hINtimeProcess, "HMIRtM", 5000);

                pHMIRtMem = INtime.ntxAPI.MapRtSharedMemoryEx(ntxHMIRtMem, 65540u);
                // If mapping returns zero, every pointer keeps its previous value, which is null
                // before the first successful Init.
                if (pHMIRtMem != IntPtr.Zero)
                {
                    // The address is added as Int64 so the sum stays exact for 64-bit addresses,
                    // then converted back to a pointer.
                    ptrRtConfig = (System.IntPtr)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "Config"));
                    ptrRtStatus = (System.IntPtr)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "Status"));
                    ptrRtInfo = (System.IntPtr)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "RuntimeInfo"));
                    ptrCPUTemp = (byte*)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "CPUTemp"));
                    ptrSysTemp = (byte*)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "SysTemp"));
                    ptrPLCButtons = (UInt32*)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "PLCButtons"));
                    ptrKeybLow = (int*)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "KeybLow"));
                    ptrKeybHigh = (int*)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "KeybHigh"));
                    ptrYaxley = (Int16*)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "Yaxley"));
                    ptrSpindleOvr = (Int16*)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "SpindleOvr"));
                    ptrPLCOpnWin = (System.IntPtr)((System.Int64)pHMIRtMem + (System.Int64)Marshal.OffsetOf(typeof(StateInternal.tRtAllState), "PLCOpnWin"));
                }
            }

        }

        /// <summary>
        /// The pointers are cleared before unmapping so that no reference into the block outlives
        /// the mapping. The unmap happens only if a block is mapped, so a second Close changes
        /// nothing further.
        /// </summary>
        public static unsafe void Close()
        {
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
            {
                ptrRtConfig = IntPtr.Zero;
                ptrRtStatus = IntPtr.Zero;
                ptrRtInfo = IntPtr.Zero;
                ptrCPUTemp = null;
                ptrSysTemp = null;
                ptrPLCButtons = null;
                ptrKeybLow = null;
                ptrKeybHigh = null;
                ptrYaxley = null;
                ptrSpindleOvr = null;
                ptrPLCOpnWin = IntPtr.Zero;

                if (pHMIRtMem != IntPtr.Zero)
                {
                    INtime.ntxAPI.UnmapRtSharedMemory(pHMIRtMem);
                    pHMIRtMem = IntPtr.Zero;
                    ntxHMIRtMem = IntPtr.Zero;
                }
            }
        }
    }
}
