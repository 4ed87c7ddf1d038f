/*
 * Chooses how the program talks to the realtime controller and routes every request through one
 * shared CommInterface instance held by VELRETORInternal. The Init overloads settle the connection
 * type, with Unix forcing LinuxRemote, and set the HMI mode flags in Direct.Config. In remote
 * client mode, the connection goes through a ConnStatus dialog before success is reported. Path
 * queries either answer from fixed local paths or send a call record with TransferData: the record
 * holds a method ID, two parameters and a Boolean return header, and the returned string is copied
 * back. Close sets a flag that stops the Connected getter from starting a reload.
 */
using System;
using System.IO;
using System.Threading;
using System.ServiceProcess;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AlnoTo.Direct;

namespace AlnoTo
{
    /// <summary>
    /// Static front end for the controller link. It keeps the chosen connection type and either
    /// answers a request from fixed local paths or sends it through VELRETORInternal.Interface.
    /// </summary>
    public class Interface
    {
        /// <summary>
        /// ReInit starts a reload only while this is null.
        /// </summary>
        private static Thread ReInitStartThread = null;
        /// <summary>
        /// Serialises ReInit so two callers cannot evaluate its condition and start loading at the
        /// same time.
        /// </summary>
        private static Object LockObject = new Object();
        /// <summary>
        /// Selects which remote query GetPathCE sends; values start at 1, so default(eDirType),
        /// which is 0, matches no case and GetPathCE returns false.
        /// </summary>
        public enum eDirType
        {
            ServerName = 0x01,
            LocalDrive = 0x02,
            LocalProgDriver = 0x03,
        };

        /// <summary>
        /// The chosen type decides Init's path and which fixed folders GetPathRootOnCE and
        /// GetPathProgOnCE return.
        /// </summary>
        public enum eVELRETORRtType
        {
            LocalEmulator = 0,
            VELRETOR202 = 1,
            INtimeLocal = 2,
            LinuxRemote = 3,
            INtimeRemote = 4,
        }

        /// <summary>
        /// Stays LocalEmulator until an Init overload replaces it.
        /// </summary>
        private static eVELRETORRtType fCommInterfaceType = eVELRETORRtType.LocalEmulator;
        public static eVELRETORRtType CommInterfaceType { get => fCommInterfaceType; }
        /// <summary>
        /// Set by Close and cleared only by the parameterless Init; while it is true, Connected
        /// does not call ReInit.
        /// </summary>
        private static Boolean ExternalCloseRequest = false;
        /// <summary>
        /// Clears an earlier Close so a lost connection may again trigger ReInit, then initialises
        /// with a connection check using the current type.
        /// </summary>
        public static Boolean Init()
        {
            ExternalCloseRequest = false;
            return Init(true);
        }

        /// <summary>
        /// Under the lock, the realtime load is started again only in HMI client mode; in any other
        /// mode nothing happens.
        /// </summary>
        public static void ReInit()
        {
            lock (LockObject)
            {
                if (AlnoTo.Direct.Config.HMIClientMode && ReInitStartThread == null)
                {
                    Common.SystemStart.StartRtLoadProcess(true);
                }
            }
        }

        /// <summary>
        /// On Unix the stored type is switched to LinuxRemote before delegating, replacing any
        /// earlier choice.
        /// </summary>
        public static Boolean Init(Boolean iChechConnection)
        {
            if(System.Environment.OSVersion.Platform == PlatformID.Unix)
            {
                fCommInterfaceType = eVELRETORRtType.LinuxRemote;
            }
            return Init(iChechConnection, CommInterfaceType);
        }

        /// <summary>
        /// iCommType is stored first, so CommInterfaceType shows it even when initialisation fails.
        /// INtimeLocal turns HMILocalMode on and LinuxRemote turns HMIClientMode on; neither flag
        /// is cleared here.
        /// </summary>
        public static Boolean Init(Boolean iChechConnection, eVELRETORRtType iCommType)
        {
            fCommInterfaceType = iCommType;
            if (CommInterfaceType == eVELRETORRtType.INtimeLocal)
            {
                AlnoTo.Direct.Config.HMILocalMode = true;
            }
            if (CommInterfaceType == eVELRETORRtType.LinuxRemote)
            {
                AlnoTo.Direct.Config.HMIClientMode = true;
                // LinuxRemote skips the connection dialog and initialises the link directly.
                return VELRETORInternal.Interface.Init(true);
            }
            
            // A remote HMI client waits for the link in the ConnStatus dialog, which gets
            // iChechConnection as CheckConnection. OK means connected; any other result calls
            // Close, which also sets ExternalCloseRequest, and reports false.
            if (AlnoTo.Direct.Config.HMIClientMode && !(AlnoTo.Direct.Config.HMILocalMode)) 
            {
                ConnStatus Frm = new ConnStatus(true);
                Frm.CheckConnection = iChechConnection;
                if (Frm.ShowDialog() == DialogResult.OK)
                {
                    Frm.Dispose();
                    return true;
                }
                Frm.Dispose();
                // Errors from Close are swallowed so the caller still receives false.
                try
                {
                    Close();
                }
                catch
                {
                }
                return false;

            }

            // Local HMI and non-client setups initialise the link without a dialog.
            return VELRETORInternal.Interface.Init(true);
        }

        //**************************************************
        //
        // function name    :   void Interface.Close()
        // return type      :   
        // parameters       :   
        // description      : Deinitialization of communication class 
        //**************************************************
        public static void Close()
        {
            // Set before teardown so Connected no longer restarts loading once the link drops.
            ExternalCloseRequest = true;
            Common.SystemStart.AbortRtLoad();
            VELRETORInternal.Interface.Dispose();
        }

        /// <summary>
        /// When the link is down and Close has not been called, ReInit runs first; the state is
        /// then read again instead of returning tmpResult.
        /// </summary>
        public static Boolean Connected
        {
            get
            {
                Boolean tmpResult = VELRETORInternal.Interface.Connected;
                if (tmpResult == false)
                {
                    if (ExternalCloseRequest == false)
                        ReInit();
                }
                return VELRETORInternal.Interface.Connected;
            }
        }

        /// <summary>
        /// Timing values are read from and written to the shared CommInterface and cast to int on
        /// read.
        /// </summary>
        public static int TimAverage { get { return (int)VELRETORInternal.Interface.TimAvg; } }

        public static int TimMaxVal { get { return (int)VELRETORInternal.Interface.TimMax; } set { VELRETORInternal.Interface.TimMax = value; } }

        public static int TimMinVal { get { return (int)VELRETORInternal.Interface.TimMin; } set { VELRETORInternal.Interface.TimMin = value; } }

        public static Boolean MeasureEnable { get { return VELRETORInternal.Interface.MeasureEnabled; } set { VELRETORInternal.Interface.MeasureEnabled = value; } }

        //**************************************************
        //
        // function name    :   bool GetRemoteIPAddr(ref string oAddress)
        // return type      :   
        // parameters       :   
        // description      : Reads a remote IP address
        //**************************************************
        public static Boolean GetRemoteIPAddr(ref string oAddress)
        {
            // The return header marks a one-byte Boolean result, since sizeof(Boolean) is 1.
            // Return_Data starts false, so a failed transfer or a refusal leaves oAddress
            // untouched.
            InterfaceConfig.sLocalGetIPv4Addr tmpFuncCallData = new InterfaceConfig.sLocalGetIPv4Addr();
            tmpFuncCallData.MethodID.MethodID = InterfaceConfig.M_GetRemoteIPAddr;
            tmpFuncCallData.MethodID.NumOfParams = 2;
            // Return value
            tmpFuncCallData.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            tmpFuncCallData.Return_Head.Length = sizeof(Boolean);
            tmpFuncCallData.Return_Data = false;

            // On Windows CE no request is sent and the method reports failure.
            if(System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return false;
            }

            if (VELRETORInternal.Interface.TransferData(ref tmpFuncCallData, false) == false)
            {
                return false;
            }

            // Only a true result copies the returned string into oAddress; a false result leaves
            // the caller's previous value in place.
            if (tmpFuncCallData.Return_Data)
            {
                oAddress = (String)tmpFuncCallData.oData.Clone();
            }

            return tmpFuncCallData.Return_Data;
        }

        /// <summary>
        /// Answers without contacting the controller and always returns true. For INtimeLocal it
        /// gives the running assembly's folder with a trailing backslash, e.g. C:\App becomes
        /// C:\App\; INtimeRemote gets a fixed D: path and every other type the storage card root.
        /// </summary>
        public static Boolean GetPathRootOnCE(ref string oPath)
        {
            if (CommInterfaceType == eVELRETORRtType.INtimeLocal)
            {
                FileInfo fi = new FileInfo(Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName);
                oPath = fi.Directory.FullName;
                if (oPath.Length > 0)
                {
                    if (oPath[oPath.Length - 1] != '\\')
                        oPath += "\\";
                }
            }
            else
            {
                if (CommInterfaceType == eVELRETORRtType.INtimeRemote)
                {
                    oPath = "D:\\ProgramData\\VELRETOR\\";
                }
                else
                {
                    oPath = "\\Storage Card\\";
                }
            }
            return true;
        }

        /// <summary>
        /// Fixed program folder: one path for INtimeRemote and the second storage card for every
        /// other type; always true.
        /// </summary>
        public static Boolean GetPathProgOnCE(ref string oPath)
        {
            if (CommInterfaceType == eVELRETORRtType.INtimeRemote)
            {
                oPath = "D:\\NCPrograms\\";
            }
            else
            {
                oPath = "\\Storage Card2\\";
            }
            return true;
        }
        /// <summary>
        /// In HMI local mode the root comes from the fixed local paths; otherwise the controller is
        /// asked for its local drive through GetPathCE.
        /// </summary>
        public static Boolean GetRemotePathCE(ref string oPath)
        {
            if (Direct.Config.HMILocalMode)
            {
                return GetPathRootOnCE(ref oPath);
            }
            return GetPathCE(ref oPath, eDirType.LocalDrive);
        }

        private String GetConfigFolderPath()
        {
           
            return "";
        }

        /// <summary>
        /// Same split as GetRemotePathCE, but for the program folder.
        /// </summary>
        public static Boolean GetRemoteProgPathCE(ref string oPath)
        {
            if (Direct.Config.HMILocalMode)
            {
                return GetPathProgOnCE(ref oPath);
            }
            return GetPathCE(ref oPath, eDirType.LocalProgDriver);
        }

        /// <summary>
        /// The server name comes back through the same string field that GetPathCE uses for paths.
        /// </summary>
        public static Boolean GetRemoteServerName(ref string oName)
        {
            return GetPathCE(ref oName, eDirType.ServerName);
        }

        /// <summary>
        /// Maps iDirectory to a method ID and sends the request the same way as GetRemoteIPAddr; a
        /// value outside the three enum cases returns false with oPath unchanged.
        /// </summary>
        public static Boolean GetPathCE(ref string oPath, eDirType iDirectory)
        {
            InterfaceConfig.sLocalGetPath tmpFuncCallData = new InterfaceConfig.sLocalGetPath();
            switch (iDirectory)
            {
                case eDirType.LocalDrive:
                    tmpFuncCallData.MethodID.MethodID = InterfaceConfig.M_GetRemotePathCE;
                    break;
                case eDirType.LocalProgDriver:
                    tmpFuncCallData.MethodID.MethodID = InterfaceConfig.M_GetRemoteProgPathCE;
                    break;
                case eDirType.ServerName:
                    tmpFuncCallData.MethodID.MethodID = InterfaceConfig.M_GetRemoteServerName;
                    break;
                default:
                    return false;
            }
            tmpFuncCallData.MethodID.NumOfParams = 2;
            // Return value
            tmpFuncCallData.Return_Data = false;
            tmpFuncCallData.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            // Here the return length is the unmanaged marshalled size of Return_Data.
            tmpFuncCallData.Return_Head.Length = Marshal.SizeOf(tmpFuncCallData.Return_Data);

            // As in GetRemoteIPAddr, Windows CE returns false before any transfer.
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return false;
            }
            if (VELRETORInternal.Interface.TransferData(ref tmpFuncCallData, false) == false)
            {
                return false;
            }
            if (tmpFuncCallData.Return_Data)
            {
                oPath = (String)tmpFuncCallData.oData.Clone();
            }

            return tmpFuncCallData.Return_Data;
        }

        /// <summary>
        /// Pass-through to the shared CommInterface; the result is returned unchanged, as in the
        /// two methods below.
        /// </summary>
        public static SByte CheckINtimeRTProcessExited(int iWaitTimeout)
        {
            return VELRETORInternal.Interface.CheckINtimeRTProcessExited(iWaitTimeout);
        }

        public static Boolean StopINtimeNode()
        {
            return VELRETORInternal.Interface.StopINtimeNode();
        }

        public static Boolean CheckINtimeNodeStopped()
        {
            return VELRETORInternal.Interface.CheckINtimeNodeStopped();
        }
    }

    /// <summary>
    /// Holds the single CommInterface instance that all of Interface's members use; inside this
    /// class the name Interface refers to that field, not to the Interface class.
    /// </summary>
    static class VELRETORInternal
    {
        static public IntPtr INtimeProcessHandle
        {
            get
            {
                // Reads the process handle from the shared CommInterface field.
                return Interface.INtimeProcessHandle;
            }
        }
        static public CommInterface Interface = new CommInterface();
    }
}
