/*
 * Fills a folder browser list with the entries of one folder, as a job that another thread can
 * cancel. The constructor copies settings from the parent form and turns the extension pattern
 * into two regular expressions, one for the name and one for the extension. DoWork sets WorkRun
 * and calls FillListView. Unless WorkBreak was set or the form is gone, it then writes the file
 * and folder counts to the header bar and invokes the form's RefreshItemControl with the row to
 * select. For the root folder "\\" the list starts with three fixed folders and the drives;
 * otherwise it shows sorted subdirectories followed by the matching files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using AlnoTo;
using AlnoTo.Direct;

namespace TelmeDor
{
    public class FillListViewClassFileType
    {
        private VELRETOROpenForm fParent;
        private MultiListView theListView;
        /// <summary>
        /// index is the row handed to RefreshItemControl. It starts at 0, moves to the entry
        /// matching the previous folder or temp file, and is clamped to the last row at the end of
        /// a fill. numberFile and numberDir are reset at each fill and shown in the header bar.
        /// </summary>
        private int index = 0, numberFile = 0, numberDir = 0;
        /// <summary>
        /// fBreak is the cancel request, checked between most steps of FillListView; fRun is true
        /// only while DoWork runs.
        /// </summary>
        private bool fBreak = false, fRun = false;
        /// <summary>
        /// bMain is true only when the folder passed in is exactly "\\". It selects the root
        /// listing of fixed folders and drives, and keeps fFolder from being expanded to a full
        /// path.
        /// </summary>
        private bool bMain = false;
        SortByClass.SortBy sortby;

        /// <summary>
        /// Drops the references to the form and its list; after this, DoWork skips the header and
        /// refresh step because fParent is null.
        /// </summary>
        public void DisposeParam()
        {
            theListView = null;
            fParent = null;
        }

        /// <summary>
        /// Set to true from another thread to stop a fill. FillListView returns at its next check
        /// and leaves the list partly filled, and DoWork then skips the header update and the
        /// refresh.
        /// </summary>
        public bool WorkBreak
        {
            set
            {
                fBreak = value;
            }
        }

        public bool WorkRun
        {
            get
            {
                return fRun;
            }
        }

        /// <summary>
        /// fFolder is the folder being listed and can change during a fill through full-path
        /// expansion, an added trailing backslash, or the fallback to a parent. fFolderBase keeps
        /// the value passed in, so DoWork can tell whether it changed.
        /// </summary>
        string fFolder = "";
        string fFolderBase = "";
        /// <summary>
        /// strPrevDir is matched against fixed folder names, drive strings and subdirectory names,
        /// and strTempFile against file names, to choose the row to preselect.
        /// </summary>
        string strPrevDir = "", strTempFile = "";
        string strExt = "";
        /// <summary>
        /// filtered holds the regex built from ext; filteredName and filteredExt are its parts
        /// before and after the last escaped dot. filteredExt stays empty when there is no dot, and
        /// an empty pattern matches every extension.
        /// </summary>
        string filtered = "";
        string filteredName = "";
        string filteredExt = "";
        bool bIncr = true;

        public FillListViewClassFileType(VELRETOROpenForm parent, string Folder, string ext)
        {
            fFolder = Folder;
            fFolderBase = fFolder;
            fParent = parent;
            if (fFolder == "\\")
            {
                bMain = true;
            }
            else
            {
                bMain = false;
            }
            // fParent is checked only after fFolder and bMain are set; a null parent throws a
            // plain Exception.
            if (fParent == null)
            {
                throw new System.Exception();
            }
            strPrevDir = fParent.TextPrevDir;
            strTempFile = fParent.TextTempFile;
            theListView = fParent.TheListView;
            // A previous directory that contains a colon and lacks a trailing backslash gets one,
            // e.g. "c:" becomes "c:\", so it can equal a drive string in the root listing.
            if (strPrevDir != "" && strPrevDir.IndexOf(":") != -1 &&
                strPrevDir[strPrevDir.Length - 1] != '\\')
            {
                strPrevDir += "\\";
            }

            bIncr = fParent.Increase;
            sortby = fParent.SortBy;

            strExt = ext;
            filtered = "";

            // Only lowercase letters, digits, '*' and '.' are kept; uppercase letters and all
            // other characters are dropped. Each dot is then escaped and each '*' becomes a run of
            // hex digits, so "*.nc" becomes [0-9a-fA-F]*\.nc.
            foreach (char c in strExt)
            {
                if (('a' <= c && c <= 'z') ||
                    ('0' <= c && c <= '9') ||
                    c == '*' || c == '.')
                {
                    filtered += c.ToString();
                }
            }
            filtered = filtered.Replace(".", "\\.");
            filtered = filtered.Replace("*", "[0-9a-fA-F]*");

            filteredName = filtered;
            // Splitting [0-9a-fA-F]*\.nc at its last "\." gives filteredName [0-9a-fA-F]* and
            // filteredExt ".nc", because Remove(0, index + 1) drops the backslash but keeps the
            // dot. Both are used with Regex.IsMatch, which is unanchored and matches anywhere in
            // the text.
            int lastExtDotIndex = filtered.LastIndexOf("\\.");
            if (lastExtDotIndex != -1)
            {
                filteredName = filtered.Remove(lastExtDotIndex, filtered.Length - lastExtDotIndex);
                filteredExt = filtered.Remove(0, lastExtDotIndex + 1); 
            }
        }

        /// <summary>
        /// Builds the rows for fFolder and returns early whenever fBreak is set. It sets index,
        /// numberFile and numberDir, which DoWork reads afterwards.
        /// </summary>
        void FillListView()
        {
            if (fBreak) return;
            DirectoryInfo di = new DirectoryInfo(fFolder);
            // Non-root folders are expanded to a full path; either kind then gets a trailing
            // backslash.
            if (!bMain)
            {
                fFolder = di.FullName;
            }
            if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\')
            {
                fFolder += "\\";
            }
            if (fBreak) return;
            // NetPasswordNoError is set true before reading and is set false only when the read
            // fails.
            fParent.NetPasswordNoError = true;
            this.numberFile = 0;
            this.numberDir = 0;
            DirectoryInfo[] adi;
            FileInfo[] afi;
            try
            {
                adi = di.GetDirectories();
                afi = di.GetFiles();
            }
            catch (System.Exception e)
            {
                //スレッドの強制終了（スレッドアボート）が発生するとここに入ってしまうので
                //スレッドアボートのみ別枠で処理する
                if (e.GetType() == typeof(System.Threading.ThreadAbortException)) return;

                //DirectoryInfo.GetDirectories()のバグで
                //フォルダメニューを使った場合にネットワーク先クリア
                //をしないとエラーになる
                if (!di.Exists)
                {
                    // When the folder no longer exists, FillListView retries on its parent,
                    // recursing upward until a folder can be read or no parent is left. In the
                    // latter case fFolder falls back to "\\", and DoWork reports the changed
                    // folder name.
                    if (di.Parent != null)
                    {
                        fFolder = di.Parent.FullName;
                        if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\')
                        {
                            fFolder += "\\";
                        }
                        FillListView();
                        return;
                    }
                    else
                    {
                        //ネットワーク先がクリアされている場合
                        fFolder = "\\";
                    }
                }
                // A failed read leaves both arrays null, so the directory and file loops below add
                // nothing.
                fParent.NetPasswordNoError = false;
                adi = null;
                afi = null;
            }
            if (adi != null && fBreak == false)
            {
                // Directories and files are sorted separately with the form's sort key and
                // direction, and directories are added first.
                Array.Sort(adi, new DirectoryComparer(sortby, bIncr));
            }
            if(fBreak) return;
            if (afi != null && fBreak == false)
            {
                Array.Sort(afi, new FileComparer(sortby, bIncr));
            }
            if (fBreak) return;
            MultiListViewItem item = null;
            bool bReadAllDir = true;
            if (bMain)
            {
                List<string> driveLetters = new List<string>();
                // bReadAllDir becomes false when GetLogicalDriveStrings returns true, so the
                // root's own subdirectories and files are listed only when that call returns
                // false.
                bReadAllDir = !WinCEAPI.GetLogicalDriveStrings(ref driveLetters);
                string strPathTemp = "";
                //Eシリーズの場合は初期cd:\の2つを非表示にする
                string[] actSysDrives = { "c:\\", "d:\\" };
                string configParent = AlnoTo.Common.Path.ConfigParent;
                string strProgPathParent = "d:\\";
                DirectoryInfo progPathTemp = new DirectoryInfo(configParent);
                while (progPathTemp.Parent != null) progPathTemp = progPathTemp.Parent;
                strProgPathParent = progPathTemp.FullName.ToLower();

                // For NCplatformID 2 or lower, only the lowercased topmost parent of the config
                // path is hidden instead of c:\ and d:\, and configParent gets a trailing
                // backslash. Otherwise configParent is used as it is for the Backup path.
                if (AlnoTo.Direct.Config.NCplatformID <= 2)
                {
                    actSysDrives = new string[] { strProgPathParent };
                    if (configParent.Length > 0 &&
                        configParent[configParent.Length - 1] != '\\')
                    {
                        configParent += "\\";
                    }
                }

                uint uiVolumeSerialNumber = 0, uiMaxComponentLength = 0, uiFileSystemFlags = 0;
                StringBuilder strVolumeNameBuffer = new StringBuilder(256),
                    strFsTypeBuffer = new StringBuilder(256);
                //c:\を渡してドライブサイズを調べるのはNCの構造上本当にサイズが合っているか怪しいが
                WinCEAPI.GetVolumeInformations(strProgPathParent, strVolumeNameBuffer,
                    strVolumeNameBuffer.Capacity, ref uiVolumeSerialNumber, ref uiMaxComponentLength,
                    ref uiFileSystemFlags, strFsTypeBuffer, strFsTypeBuffer.Capacity);
                // Backup, Config and NCPrograms are added in that order with the same sub-items
                // and the serial number of the volume queried above. A previous directory equal to
                // the bare name, not the path, selects the row.
                string itemName = "Backup";
                strPathTemp = configParent + itemName + "\\";
                item = new MultiListViewItem("[" + itemName + "]", theListView);
                item.Text = strPathTemp;
                item.SubItems.Add("");
                item.SubItems.Add("<DIR2>");
                item.SubItems.Add("FIXED FOLDER");
                item.SubItems.Add(uiVolumeSerialNumber.ToString());
                if (fBreak) return;
                theListView.Items.Add(item);
                if (strPrevDir != "" && itemName == strPrevDir)
                {
                    this.index = theListView.Items.IndexOf(item);
                }

                itemName = "Config";
                strPathTemp = Config.PathNameConfig;
                item = new MultiListViewItem("[" + itemName + "]", theListView);
                item.Text = strPathTemp;
                item.SubItems.Add("");
                item.SubItems.Add("<DIR2>");
                item.SubItems.Add("FIXED FOLDER");
                item.SubItems.Add(uiVolumeSerialNumber.ToString());
                if (fBreak) return;
                theListView.Items.Add(item);
                if (strPrevDir != "" && itemName == strPrevDir)
                {
                    this.index = theListView.Items.IndexOf(item);
                }

                itemName = "NCPrograms";
                strPathTemp = Config.PathProgramPrimaryName;
                item = new MultiListViewItem("[" + itemName + "]", theListView);
                item.Text = strPathTemp;
                item.SubItems.Add("");
                item.SubItems.Add("<DIR2>");
                item.SubItems.Add("FIXED FOLDER");
                item.SubItems.Add(uiVolumeSerialNumber.ToString());
                if (fBreak) return;
                theListView.Items.Add(item);
                if (strPrevDir != "" && itemName == strPrevDir)
                {
                    this.index = theListView.Items.IndexOf(item);
                } 
                foreach (string strDriveLetter in driveLetters)
                {
                    if (fBreak) return;
                    bool dirAdd = true;
                    // Unless ShowActSysDrive is set, a drive whose lowercased string equals the
                    // first entry of actSysDrives, or the second when there is one, is left out.
                    if (!Config.ShowActSysDrive)
                    {
                        if (strDriveLetter.ToLower() == actSysDrives[0] ||
                            actSysDrives.Length > 1 && strDriveLetter.ToLower() == actSysDrives[1] )
                        {
                            dirAdd = false;
                        }
                    }
                    if (dirAdd)
                    {
                        uint theSerialNumber = 0, maxFileNameLength = 0, fileSystemFlags = 0;
                        StringBuilder theVolNameBuffer = new StringBuilder(256),
                            fileSystemNameBuffer = new StringBuilder(256);
                        // Each drive row shows the file system name, "<DIR>", the drive type text
                        // from GetLogicalDriveType and the volume serial number.
                        WinCEAPI.GetVolumeInformations(strDriveLetter, theVolNameBuffer,
                            theVolNameBuffer.Capacity, ref theSerialNumber, ref maxFileNameLength,
                            ref fileSystemFlags, fileSystemNameBuffer, fileSystemNameBuffer.Capacity);
                        item = new MultiListViewItem("[" + strDriveLetter + "]", theListView);
                        item.SubItems.Add(fileSystemNameBuffer.ToString());
                        strPathTemp = "";
                        WinCEAPI.GetLogicalDriveType(ref strPathTemp, strDriveLetter);
                        item.SubItems.Add("<DIR>");
                        item.SubItems.Add(strPathTemp);
                        item.SubItems.Add(theSerialNumber.ToString());
                        if (fBreak) return;
                        theListView.Items.Add(item);
                        if (strPrevDir != "" && strDriveLetter == strPrevDir)
                        {
                            this.index = theListView.Items.IndexOf(item);
                        }
                    }
                }
                driveLetters.Clear();
            }
            if (bReadAllDir)
            {
                // For any folder other than fParent.TextBackslash, a row labelled
                // fParent.TextFolderStr is added before the subdirectories.
                if (fFolder != fParent.TextBackslash)
                {
                    if (fBreak) return;
                    theListView.Items.Add(new MultiListViewItem(fParent.TextFolderStr, theListView));
                }
                
                bool fDirAdd = false;
                if (adi != null)
                {
                    foreach (DirectoryInfo subDir in adi)
                    {
                        fDirAdd = false;
                        // A subdirectory named fParent.TextRecycle is skipped. Folders with the
                        // Temporary attribute are labelled NETWORK when the full path is exactly
                        // "\Network" and USB-DISC otherwise; all others show their last write
                        // time.
                        if (subDir.Name != fParent.TextRecycle)
                        {
                            if (fBreak) return;
                            try
                            {
                                item = new MultiListViewItem("[" + subDir.Name + "]", theListView);
                                fDirAdd = true;
                                item.SubItems.Add(" ");
                                item.SubItems.Add("<DIR>");
                                if ((subDir.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
                                {
                                    if (subDir.FullName == "\\Network")
                                    {
                                        item.SubItems.Add("NETWORK");
                                    }
                                    else
                                    {
                                        item.SubItems.Add("USB-DISC");
                                    }
                                }
                                else
                                {
                                    item.SubItems.Add(subDir.LastWriteTime.ToString(Language.GetDateTimeFormat));
                                }
                            }
                            catch (System.Exception e)
                            {
                                string strTemp = e.Message;
                                // If a property read throws after the item is built, fDirAdd is
                                // already true, so the row is still added, padded with empty
                                // strings up to four sub-items.
                                if (item != null && item.SubItems.Count < 4)
                                {
                                    for (int j = item.SubItems.Count; j < 4; j++)
                                    {
                                        item.SubItems.Add("");
                                    }
                                }
                            }
                            if (fBreak) return;
                            if (fDirAdd)
                            {
                                theListView.Items.Add(item);
                                this.numberDir++;
                                if (strPrevDir != "" && subDir.Name == strPrevDir)
                                {
                                    this.index = theListView.Items.IndexOf(item);
                                }
                            }
                        }
                    }
                }
                if (afi != null)
                {
                    string ext = "";
                    foreach (FileInfo subFile in afi)
                    {
                        fDirAdd = false;
                        if (fBreak) return;
                        // The extension is lowercased before matching, and an empty one becomes
                        // ".". For "O1234.NC", fileName is "O1234" and ext is ".nc", which matches
                        // ".nc". Since [0-9a-fA-F]* can match zero characters, IsMatch accepts any
                        // name with it.
                        ext = subFile.Extension.ToLower();
                        string fileName = subFile.Name.Remove(subFile.Name.Length - ext.Length, ext.Length);
                        if(ext == "") ext = ".";
                        if (Regex.IsMatch(fileName, filteredName) &&
                            Regex.IsMatch(ext, filteredExt))
                        {
                            try
                            {
                                item = new MultiListViewItem(Path.GetFileNameWithoutExtension(subFile.FullName), theListView);
                                fDirAdd = true;
                                item.SubItems.Add(subFile.Extension);
                                item.SubItems.Add(subFile.Length.ToString("N0", Config.DirNumberFormat));
                                item.SubItems.Add(subFile.LastWriteTime.ToString(Language.GetDateTimeFormat));
                            }
                            catch (System.Exception e)
                            {
                                string strTemp = e.Message;
                                if (item != null && item.SubItems.Count < 4)
                                {
                                    for (int j = item.SubItems.Count; j < 4; j++)
                                    {
                                        item.SubItems.Add("");
                                    }
                                }
                            }
                            if (fBreak) return;
                            if (fDirAdd) 
                            {
                                theListView.Items.Add(item);
                            }
                            // numberFile counts every file that passed both patterns, including
                            // one whose row was not added because building it threw before fDirAdd
                            // was set.
                            this.numberFile++;
                            // strTempFile is compared with the full file name, extension included,
                            // while the row shows the name without its extension.
                            if (strTempFile != "" && subFile.Name == strTempFile)
                            {
                                this.index = theListView.Items.IndexOf(item);
                            }
                        }
                    }
                }
            }
            // The selected row is clamped to the last row; with an empty list it becomes -1.
            if (index > theListView.Items.Count - 1)
            {
                index = theListView.Items.Count - 1;
            }
        }

        /// <summary>
        /// Runs one fill; rows go straight into the list, while the final refresh is passed through
        /// fParent.Invoke with index as its argument.
        /// </summary>
        public void DoWork()
        {
            fRun = true;
            FillListView();
            if (fBreak==false && fParent != null && fParent.DisposedForm == false)
            {
                fParent.TheListView.theHeaderBar.NumberFile = this.numberFile;
                fParent.TheListView.theHeaderBar.NumberFolder = this.numberDir;

                // SetFolderName is set only when fFolder differs from the value passed in. That
                // happens after a move to a parent, the "\\" fallback, a full-path expansion or an
                // added trailing backslash.
                if (fFolder != fFolderBase)
                {
                    fParent.SetFolderName = fFolder;
                }

                fParent.Invoke(fParent.RefreshItemControl, new object[] { index });
            }
            // WorkRun reads false again once DoWork returns normally.
            fRun = false;
        }
    }
}
