using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// The system calls the library makes. The program runs under Mono, so each call does its job
    /// through .NET where .NET has the same call; a window-system or touch call that has no
    /// counterpart answers as Windows does where the feature is absent (no touch digitizer, no
    /// touch or gesture input, the call is not done).
    /// </summary>
    public static class WinCEAPI
    {
        #region constants
        public const int WM_CLOSE = 0x0010;
        public const int WM_CHAR = 0x0102;
        public const int WM_TOUCH = 0x0240;
        public const int EM_GETRECT = 0x00B2;
        public const int EM_SETRECT = 0x00B3;
        public const int GWL_STYLE = -16;
        public const int GWL_EXSTYLE = -20;
        public const uint WS_EX_NOACTIVATE = 0x08000000;
        public const int IDC_SIZEWE = 32644;
        public const int SB_HORZ = 0;
        public const int MOUSEEVENTF_FROMTOUCH = unchecked((int)0xFF515700);
        public const uint GENERIC_READ = 0x80000000;
        public const uint GENERIC_WRITE = 0x40000000;
        public const uint OPEN_EXISTING = 3;

        public enum WM
        {
            WM_TOUCH = 0x0240,
            WM_GESTURE = 0x0119,
            WM_TABLET_QUERYSYSTEMGESTURESTATUS = 0x02CC,
            WM_TABLET_FLICK = 0x02CB
        }

        public enum eGestureID
        {
            GID_BEGIN = 1,
            GID_END = 2,
            GID_ZOOM = 3,
            GID_PAN = 4,
            GID_ROTATE = 5,
            GID_TWOFINGERTAP = 6,
            GID_PRESSANDTAP = 7
        }

        public enum GESTUREFLAG
        {
            GF_BEGIN = 1,
            GF_INERTIA = 2,
            GF_END = 4
        }

        public enum DigitizerIndex
        {
            SM_MAXIMUMTOUCHES = 95,
            DeviceID = 96,
            ExternalDigitizer = 97
        }

        [Flags]
        public enum DigitizerStatus : byte
        {
            TOUCH = 0x01,
            EXTERN_TOUCH = 0x02,
            PEN = 0x04,
            EXTERN_PEN = 0x08,
            STACK_READY = 0x80
        }

        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOZORDER = 0x0004,
            SWP_FRAMECHANGED = 0x0020
        }

        public class SWP
        {
            public const int SWP_NOMOVE = 0x0002;
        }

        [Flags]
        public enum ScrollInfoMask : uint
        {
            SIF_RANGE = 0x1,
            SIF_PAGE = 0x2,
            SIF_POS = 0x4,
            SIF_TRACKPOS = 0x10
        }

        public enum LBCommands
        {
            LB_SETHORIZONTALEXTENT = 0x0194
        }

        public enum FileFuncFlags : uint
        {
            FO_DELETE = 0x3
        }

        [Flags]
        public enum FILEOP_FLAGS : ushort
        {
            FOF_SILENT = 0x0004,
            FOF_NOCONFIRMATION = 0x0010,
            FOF_ALLOWUNDO = 0x0040,
            FOF_WANTNUKEWARNING = 0x4000
        }
        #endregion

        #region structures
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINTS
        {
            public short x;
            public short y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TOUCHINPUT
        {
            public int x;
            public int y;
            public IntPtr hSource;
            public int dwID;
            public int dwFlags;
            public int dwMask;
            public int dwTime;
            public IntPtr dwExtraInfo;
            public int cxContact;
            public int cyContact;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct GESTUREINFO
        {
            public uint cbSize;
            public int dwFlags;
            public eGestureID dwID;
            public IntPtr hwndTarget;
            public POINTS ptsLocation;
            public int dwInstanceID;
            public int dwSequenceID;
            public ulong ullArguments;
            public int cbExtraArgs;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct GESTURECONFIG
        {
            public int dwID;
            public int dwWant;
            public int dwBlock;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SCROLLINFO
        {
            public int cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MemoryStatusEx
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong dwTotalPhys;
            public ulong dwAvailPhys;
            public ulong dwTotalPageFile;
            public ulong dwAvailPageFile;
            public ulong dwTotalVirtual;
            public ulong dwAvailVirtual;
            public ulong dwAvailExtendedVirtual;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public FileFuncFlags wFunc;
            public string pFrom;
            public string pTo;
            public FILEOP_FLAGS fFlags;
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }
        #endregion

        #region registry, timers
        /// <summary>
        /// Flushes a registry key. The registry of this runtime writes its keys itself, so there is
        /// nothing to flush; the call never fails.
        /// </summary>
        public static void RegistrySave(uint hkey)
        {
        }

        private static bool callErrorRTW = false;
        /// <summary>True while the touch registration calls may be made.</summary>
        public static bool NoCallErrorRTW
        {
            get { return !callErrorRTW; }
        }
        /// <summary>Switches the touch registration calls off after one failed.</summary>
        public static void SetCallErrorRTW()
        {
            callErrorRTW = true;
        }

        public static ulong GetTickCount64()
        {
            return (ulong)(System.Diagnostics.Stopwatch.GetTimestamp() / (System.Diagnostics.Stopwatch.Frequency / 1000));
        }

        public static bool QueryPerformanceCounter(out long count)
        {
            count = System.Diagnostics.Stopwatch.GetTimestamp();
            return true;
        }

        public static bool QueryPerformanceFrequency(out long frequency)
        {
            frequency = System.Diagnostics.Stopwatch.Frequency;
            return true;
        }

        public static int LOWORD(IntPtr value)
        {
            return (int)(value.ToInt64() & 0xFFFF);
        }
        #endregion

        #region colours
        /// <summary>Colour to COLORREF (0x00BBGGRR).</summary>
        public static int TranslatorColorToInt(Color color)
        {
            return color.R | (color.G << 8) | (color.B << 16);
        }

        /// <summary>COLORREF (0x00BBGGRR) to colour.</summary>
        public static Color TranslatorIntToColor(int color)
        {
            return Color.FromArgb(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
        }
        #endregion

        #region windows, messages, cursors
        private static Dictionary<IntPtr, Cursor> cursors = new Dictionary<IntPtr, Cursor>();
        private static Dictionary<long, uint> windowLongs = new Dictionary<long, uint>();

        public static IntPtr APILoadCursor(int hInstance, int cursorId)
        {
            return APILoadCursor(new IntPtr(hInstance), cursorId);
        }

        /// <summary>A system cursor by its IDC_ number; zero for one this runtime lacks.</summary>
        public static IntPtr APILoadCursor(IntPtr hInstance, int cursorId)
        {
            Cursor cursor;
            switch (cursorId)
            {
                case 32512: cursor = Cursors.Arrow; break;
                case 32513: cursor = Cursors.IBeam; break;
                case 32514: cursor = Cursors.WaitCursor; break;
                case 32515: cursor = Cursors.Cross; break;
                case 32642: cursor = Cursors.SizeNWSE; break;
                case 32643: cursor = Cursors.SizeNESW; break;
                case 32644: cursor = Cursors.SizeWE; break;
                case 32645: cursor = Cursors.SizeNS; break;
                case 32646: cursor = Cursors.SizeAll; break;
                case 32648: cursor = Cursors.No; break;
                case 32649: cursor = Cursors.Hand; break;
                default: return IntPtr.Zero;
            }
            lock (cursors) cursors[cursor.Handle] = cursor;
            return cursor.Handle;
        }

        public static IntPtr LoadCursorFromFile(string fileName)
        {
            Cursor cursor = new Cursor(fileName);
            lock (cursors) cursors[cursor.Handle] = cursor;
            return cursor.Handle;
        }

        public static IntPtr APISetCursor(IntPtr hCursor)
        {
            Cursor previous = Cursor.Current;
            Cursor cursor;
            lock (cursors)
            {
                if (!cursors.TryGetValue(hCursor, out cursor)) cursor = null;
            }
            Cursor.Current = cursor;
            return previous != null ? previous.Handle : IntPtr.Zero;
        }

        public static IntPtr APIGetFocus()
        {
            Form form = Form.ActiveForm;
            if (form == null) return IntPtr.Zero;
            Control c = form;
            while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null)
                c = ((ContainerControl)c).ActiveControl;
            return c.Focused || c.ContainsFocus ? c.Handle : IntPtr.Zero;
        }

        /// <summary>The style words are kept per window; this runtime draws no window frame from them.</summary>
        public static uint APIGetWindowLong(IntPtr hWnd, int nIndex)
        {
            uint value;
            lock (windowLongs)
            {
                if (windowLongs.TryGetValue(((long)hWnd << 8) ^ nIndex, out value)) return value;
            }
            return 0;
        }

        public static uint APISetWindowLong(IntPtr hWnd, int nIndex, uint dwNewLong)
        {
            uint previous = APIGetWindowLong(hWnd, nIndex);
            lock (windowLongs) windowLongs[((long)hWnd << 8) ^ nIndex] = dwNewLong;
            return previous;
        }

        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosFlags uFlags)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null) return false;
            if ((uFlags & SetWindowPosFlags.SWP_NOMOVE) == 0) c.Location = new Point(X, Y);
            if ((uFlags & SetWindowPosFlags.SWP_NOSIZE) == 0) c.Size = new Size(cx, cy);
            return true;
        }

        /// <summary>
        /// WM_CLOSE closes the form of the handle, WM_CHAR types the character into a text box,
        /// LB_SETHORIZONTALEXTENT sets the list box's extent. Other messages are not done (0).
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return SendMessage(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam)).ToInt32();
        }

        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null) return IntPtr.Zero;
            if (c.InvokeRequired)
                return (IntPtr)c.Invoke(new Func<IntPtr, int, IntPtr, IntPtr, IntPtr>(SendMessage), hWnd, msg, wParam, lParam);
            switch (msg)
            {
                case WM_CLOSE:
                    if (c is Form) ((Form)c).Close();
                    break;
                case WM_CHAR:
                    if (c is TextBoxBase) ((TextBoxBase)c).SelectedText = ((char)wParam.ToInt32()).ToString();
                    break;
                case (int)LBCommands.LB_SETHORIZONTALEXTENT:
                    if (c is ListBox) ((ListBox)c).HorizontalExtent = wParam.ToInt32();
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>The formatting rectangle of an edit is its client area; it cannot be set here.</summary>
        public static int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref RECT rect)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null || msg != EM_GETRECT) return 0;
            rect.Left = 0; rect.Top = 0;
            rect.Right = c.ClientSize.Width; rect.Bottom = c.ClientSize.Height;
            return 1;
        }

        public static int SendMessageRefRect(IntPtr hWnd, int msg, int wParam, ref RECT rect)
        {
            return 0;
        }

        public static bool APIGetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO lpsi)
        {
            return false;
        }

        public static int APISetScrollInfo(IntPtr hWnd, int fnBar, ref SCROLLINFO lpsi, bool fRedraw)
        {
            return 0;
        }

        public static IntPtr GetMessageExtraInfo()
        {
            return IntPtr.Zero;
        }

        /// <summary>Synthesized key strokes are not done here.</summary>
        public static void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo)
        {
        }

        public static Bitmap GetDesktopImage(Control control)
        {
            Rectangle r = control.RectangleToScreen(control.ClientRectangle);
            Bitmap bmp = new Bitmap(Math.Max(1, r.Width), Math.Max(1, r.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(r.Location, Point.Empty, r.Size);
            }
            return bmp;
        }
        #endregion

        #region touch and gestures
        /// <summary>No touch digitizer: every capability reads 0.</summary>
        public static int GetDigitizerCapabilities(DigitizerIndex index)
        {
            return 0;
        }

        public static bool RegisterTouchWindow(IntPtr hWnd, uint ulFlags)
        {
            return true;
        }

        public static bool UnregisterTouchWindow(IntPtr hWnd)
        {
            return true;
        }

        public static bool GetTouchInputInfo(IntPtr hTouchInput, uint cInputs, ref TOUCHINPUT[] pInputs)
        {
            return false;
        }

        public static bool CloseTouchInputHandle(IntPtr lParam)
        {
            return false;
        }

        public static bool GetGestureInfo(IntPtr hGestureInfo, ref GESTUREINFO pGestureInfo)
        {
            return false;
        }

        public static bool SetGestureConfig(IntPtr hwnd, uint dwReserved, uint cIDs, GESTURECONFIG[] pGestureConfig, uint cbSize)
        {
            return true;
        }
        #endregion

        #region drives and files
        public static bool GetDiskFreeSpaceEx(string directoryName, out ulong freeBytesAvailable, out ulong totalNumberOfBytes, out ulong totalNumberOfFreeBytes)
        {
            freeBytesAvailable = 0; totalNumberOfBytes = 0; totalNumberOfFreeBytes = 0;
            try
            {
                DriveInfo drive = new DriveInfo(Path.GetFullPath(directoryName));
                if (!drive.IsReady) return false;
                freeBytesAvailable = (ulong)drive.AvailableFreeSpace;
                totalNumberOfBytes = (ulong)drive.TotalSize;
                totalNumberOfFreeBytes = (ulong)drive.TotalFreeSpace;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Fills the list with the drive roots; false when there is none.</summary>
        public static bool GetLogicalDriveStrings(ref List<string> drives)
        {
            drives.Clear();
            foreach (DriveInfo d in DriveInfo.GetDrives()) drives.Add(d.Name);
            return drives.Count > 0;
        }

        public static void GetLogicalDriveType(ref string type, string drive)
        {
            try
            {
                type = new DriveInfo(drive).DriveType.ToString();
            }
            catch
            {
                type = DriveType.Unknown.ToString();
            }
        }

        /// <summary>File system name, flags, maximum name length, serial number and volume label of a drive; 0 when it cannot be read.</summary>
        public static int GetVolumeInformations(string rootPath, StringBuilder fileSystemName, int fileSystemNameSize, ref uint fileSystemFlags, ref uint maximumComponentLength, ref uint volumeSerialNumber, StringBuilder volumeName, int volumeNameSize)
        {
            try
            {
                DriveInfo drive = new DriveInfo(rootPath);
                if (!drive.IsReady) return 0;
                fileSystemName.Append(drive.DriveFormat);
                volumeName.Append(drive.VolumeLabel);
                maximumComponentLength = 255;
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        private static Dictionary<IntPtr, string> fileHandles = new Dictionary<IntPtr, string>();
        private static int nextFileHandle = 0;

        /// <summary>Opens an existing file for the file-time call; -1 when it is not there.</summary>
        public static IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, uint securityAttributes, uint creationDisposition, uint flagsAndAttributes, uint templateFile)
        {
            if (!File.Exists(fileName)) return new IntPtr(-1);
            lock (fileHandles)
            {
                IntPtr h = new IntPtr(++nextFileHandle);
                fileHandles[h] = fileName;
                return h;
            }
        }

        public static bool SetFileTime(IntPtr hFile, ref long creationTime, ref long lastAccessTime, ref long lastWriteTime)
        {
            string fileName;
            lock (fileHandles)
            {
                if (!fileHandles.TryGetValue(hFile, out fileName)) return false;
            }
            File.SetCreationTime(fileName, DateTime.FromFileTime(creationTime));
            File.SetLastAccessTime(fileName, DateTime.FromFileTime(lastAccessTime));
            File.SetLastWriteTime(fileName, DateTime.FromFileTime(lastWriteTime));
            return true;
        }

        public static bool CloseHandle(IntPtr hObject)
        {
            lock (fileHandles) return fileHandles.Remove(hObject);
        }

        /// <summary>FO_DELETE deletes the files and folders of pFrom (names end with '\0'); 0 is success.</summary>
        public static int API_SHFileOperation(ref SHFILEOPSTRUCT op)
        {
            if (op.wFunc != FileFuncFlags.FO_DELETE) return 1;
            try
            {
                foreach (string name in op.pFrom.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Directory.Exists(name)) Directory.Delete(name, true);
                    else File.Delete(name);
                }
                return 0;
            }
            catch
            {
                op.fAnyOperationsAborted = true;
                return 1;
            }
        }
        #endregion

        #region keyboard, sound, network
        /// <summary>With nBuff 0 the number of layouts, else fills lpList with the layout handles.</summary>
        public static uint GetKeyboardLayoutList(int nBuff, IntPtr[] lpList)
        {
            InputLanguageCollection languages = InputLanguage.InstalledInputLanguages;
            if (nBuff == 0 || lpList == null) return (uint)languages.Count;
            int n = Math.Min(nBuff, languages.Count);
            for (int i = 0; i < n; i++) lpList[i] = languages[i].Handle;
            return (uint)n;
        }

        /// <summary>No wave output device: volume 0, MMSYSERR_NODRIVER.</summary>
        public static int APIwaveOutGetVolume(IntPtr hwo, out uint dwVolume)
        {
            dwVolume = 0;
            return 6;
        }

        public static string IPGateway
        {
            get
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus != OperationalStatus.Up) continue;
                    foreach (GatewayIPAddressInformation gw in ni.GetIPProperties().GatewayAddresses)
                        if (gw.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return gw.Address.ToString();
                }
                return "";
            }
        }

        public static string IPMACAdrress
        {
            get
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    byte[] mac = ni.GetPhysicalAddress().GetAddressBytes();
                    if (mac.Length == 0) continue;
                    return BitConverter.ToString(mac);
                }
                return "";
            }
        }
        #endregion

        #region bitmaps and GDI text
        /// <summary>True when both bitmaps have the same size and the same pixels.</summary>
        public static bool CompareMemCmp(Bitmap b1, Bitmap b2)
        {
            if (b1 == null || b2 == null) return b1 == b2;
            if (b1.Size != b2.Size) return false;
            Rectangle r = new Rectangle(Point.Empty, b1.Size);
            BitmapData d1 = b1.LockBits(r, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData d2 = b2.LockBits(r, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                int len = d1.Stride * b1.Height;
                byte[] a1 = new byte[len];
                byte[] a2 = new byte[len];
                Marshal.Copy(d1.Scan0, a1, 0, len);
                Marshal.Copy(d2.Scan0, a2, 0, len);
                for (int i = 0; i < len; i++) if (a1[i] != a2[i]) return false;
                return true;
            }
            finally
            {
                b1.UnlockBits(d1);
                b2.UnlockBits(d2);
            }
        }

        private class DcState
        {
            public Font Font;
            public Color TextColor = Color.Black;
            public Color BackColor = Color.White;
            public uint Align;
        }
        private static Dictionary<IntPtr, DcState> dcStates = new Dictionary<IntPtr, DcState>();
        private static DcState GetDc(IntPtr hdc)
        {
            DcState st;
            lock (dcStates)
            {
                if (!dcStates.TryGetValue(hdc, out st)) { st = new DcState(); dcStates[hdc] = st; }
            }
            return st;
        }

        public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
        {
            DcState st = GetDc(hdc);
            IntPtr old = IntPtr.Zero;
            try { st.Font = Font.FromHfont(hgdiobj); } catch { }
            return old;
        }

        public static bool DeleteObject(IntPtr hObject)
        {
            return hObject != IntPtr.Zero;
        }

        public static int SetTextColor(IntPtr hdc, int crColor)
        {
            DcState st = GetDc(hdc);
            int old = TranslatorColorToInt(st.TextColor);
            st.TextColor = TranslatorIntToColor(crColor);
            return old;
        }

        public static int SetBkColor(IntPtr hdc, int crColor)
        {
            DcState st = GetDc(hdc);
            int old = TranslatorColorToInt(st.BackColor);
            st.BackColor = TranslatorIntToColor(crColor);
            return old;
        }

        public static uint SetTextAlign(IntPtr hdc, uint fMode)
        {
            DcState st = GetDc(hdc);
            uint old = st.Align;
            st.Align = fMode;
            return old;
        }

        public static bool GetTextExtentPoint(IntPtr hdc, string lpString, int cbString, ref Size lpSize)
        {
            DcState st = GetDc(hdc);
            lpSize = TextRenderer.MeasureText(lpString.Substring(0, cbString), st.Font ?? Control.DefaultFont, Size.Empty, TextFormatFlags.NoPadding);
            return true;
        }

        public static bool TextOut(IntPtr hdc, int nXStart, int nYStart, string lpString, int cbString)
        {
            DcState st = GetDc(hdc);
            Font font = st.Font ?? Control.DefaultFont;
            string s = lpString.Substring(0, cbString);
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                Size size = TextRenderer.MeasureText(g, s, font, Size.Empty, TextFormatFlags.NoPadding);
                // TA_RIGHT (2) puts the reference point at the right edge of the text.
                int x = (st.Align & 2) != 0 ? nXStart - size.Width : nXStart;
                TextRenderer.DrawText(g, s, font, new Point(x, nYStart), st.TextColor, st.BackColor, TextFormatFlags.NoPadding);
            }
            return true;
        }
        #endregion
    }
}
