using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace AlnoTo
{
    /// <summary>
    /// The Windows calls this library makes: performance counter, drive type, network drive
    /// mapping, named events and named file mappings. Each one does its job through .NET; a call
    /// whose feature this system does not have (network drive redirection) answers as Windows does
    /// when that feature is absent. Handles are numbers standing for the .NET objects.
    /// </summary>
    internal static class Win32API
    {
        public enum eDriveType : uint
        {
            UNKNOWN = 0,
            NO_ROOT_DIR = 1,
            REMOVABLE = 2,
            FIXED = 3,
            REMOTE = 4,
            CDROM = 5,
            RAMDISK = 6
        }

        [Flags]
        public enum FileMapProtection : uint
        {
            PageReadWrite = 0x04
        }

        [Flags]
        public enum FileMapAccess : uint
        {
            FileMapWrite = 0x0002,
            FileMapAllAccess = 0x001f
        }

        /// <summary>
        /// WNet answers when no network provider can redirect a drive.
        /// </summary>
        private const uint ERROR_NO_NETWORK = 1222;
        private const uint ERROR_NOT_CONNECTED = 2250;

        private static Dictionary<IntPtr, object> Handles = new Dictionary<IntPtr, object>();
        private static Dictionary<IntPtr, MemoryMappedViewAccessor> Views = new Dictionary<IntPtr, MemoryMappedViewAccessor>();
        private static long NextHandle = 0x100;

        public static bool QueryPerformanceFrequency(out long lpFrequency)
        {
            lpFrequency = Stopwatch.Frequency;
            return true;
        }

        public static bool QueryPerformanceCounter(out long lpPerformanceCount)
        {
            lpPerformanceCount = Stopwatch.GetTimestamp();
            return true;
        }

        /// <summary>
        /// Type of the drive whose root is lpRootPathName ("D:\"); a path that is no drive root
        /// gives NO_ROOT_DIR.
        /// </summary>
        public static eDriveType GetDriveType(string lpRootPathName)
        {
            string root = lpRootPathName.Length > 1 ? lpRootPathName.TrimEnd('\\', '/') : lpRootPathName;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                string name = drive.Name.Length > 1 ? drive.Name.TrimEnd('\\', '/') : drive.Name;
                if (string.Equals(name, root, StringComparison.OrdinalIgnoreCase))
                {
                    switch (drive.DriveType)
                    {
                        case DriveType.NoRootDirectory: return eDriveType.NO_ROOT_DIR;
                        case DriveType.Removable: return eDriveType.REMOVABLE;
                        case DriveType.Fixed: return eDriveType.FIXED;
                        case DriveType.Network: return eDriveType.REMOTE;
                        case DriveType.CDRom: return eDriveType.CDROM;
                        case DriveType.Ram: return eDriveType.RAMDISK;
                        default: return eDriveType.UNKNOWN;
                    }
                }
            }
            return eDriveType.NO_ROOT_DIR;
        }

        /// <summary>
        /// Maps the share iRemoteName onto the drive iLocalName; 0 on success, else the WNet error.
        /// </summary>
        public static uint MapRemoteDir(string iRemoteName, string iLocalName, string iUser, string iPassword)
        {
            return ERROR_NO_NETWORK;
        }

        /// <summary>
        /// The share the drive iLocalName is mapped to; 0 on success, else the WNet error.
        /// </summary>
        public static uint GetRemoteDir(string iLocalName, ref string oRemoteName)
        {
            return ERROR_NOT_CONNECTED;
        }

        public static uint UnmapRemoteDir(string iLocalName)
        {
            return ERROR_NOT_CONNECTED;
        }

        private static IntPtr AddHandle(object iObject)
        {
            lock (Handles)
            {
                IntPtr handle = new IntPtr(NextHandle);
                NextHandle += 4;
                Handles.Add(handle, iObject);
                return handle;
            }
        }

        private static object GetHandle(IntPtr hHandle)
        {
            lock (Handles)
            {
                object handleObject;
                return Handles.TryGetValue(hHandle, out handleObject) ? handleObject : null;
            }
        }

        public static IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName)
        {
            try
            {
                return AddHandle(new EventWaitHandle(bInitialState, bManualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset, lpName));
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        public static bool SetEvent(IntPtr hEvent)
        {
            EventWaitHandle ev = GetHandle(hEvent) as EventWaitHandle;
            return ev != null && ev.Set();
        }

        public static bool ResetEvent(IntPtr hEvent)
        {
            EventWaitHandle ev = GetHandle(hEvent) as EventWaitHandle;
            return ev != null && ev.Reset();
        }

        /// <summary>
        /// 0 (WAIT_OBJECT_0) when signalled, 0x102 (WAIT_TIMEOUT) on timeout, 0xFFFFFFFF for a bad
        /// handle; -1 waits without end.
        /// </summary>
        public static uint WaitForSingleObject(IntPtr hHandle, int dwMilliseconds)
        {
            WaitHandle wh = GetHandle(hHandle) as WaitHandle;
            if (wh == null)
            {
                return 0xFFFFFFFF;
            }
            return wh.WaitOne(dwMilliseconds) ? 0u : 0x102u;
        }

        public static bool CloseHandle(IntPtr hObject)
        {
            object handleObject;
            lock (Handles)
            {
                if (!Handles.TryGetValue(hObject, out handleObject))
                {
                    return false;
                }
                Handles.Remove(hObject);
            }
            ((IDisposable)handleObject).Dispose();
            return true;
        }

        public static IntPtr CreateFileMapping(int hFile, IntPtr lpAttributes, FileMapProtection flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName)
        {
            try
            {
                return AddHandle(MemoryMappedFile.CreateOrOpen(lpName, ((long)dwMaximumSizeHigh << 32) | dwMaximumSizeLow));
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        public static IntPtr OpenFileMapping(FileMapAccess dwDesiredAccess, bool bInheritHandle, string lpName)
        {
            try
            {
                return AddHandle(MemoryMappedFile.OpenExisting(lpName));
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        public static IntPtr MapViewOfFile(IntPtr hFileMappingObject, FileMapAccess dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap)
        {
            MemoryMappedFile map = GetHandle(hFileMappingObject) as MemoryMappedFile;
            if (map == null)
            {
                return IntPtr.Zero;
            }
            try
            {
                MemoryMappedViewAccessor view = map.CreateViewAccessor(((long)dwFileOffsetHigh << 32) | dwFileOffsetLow, dwNumberOfBytesToMap);
                IntPtr address = new IntPtr(view.SafeMemoryMappedViewHandle.DangerousGetHandle().ToInt64() + view.PointerOffset);
                lock (Views)
                {
                    Views[address] = view;
                }
                return address;
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        public static bool UnmapViewOfFile(IntPtr lpBaseAddress)
        {
            MemoryMappedViewAccessor view;
            lock (Views)
            {
                if (!Views.TryGetValue(lpBaseAddress, out view))
                {
                    return false;
                }
                Views.Remove(lpBaseAddress);
            }
            view.Dispose();
            return true;
        }
    }
}
