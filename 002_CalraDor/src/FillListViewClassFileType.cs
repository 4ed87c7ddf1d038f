/*
 * Fills a MultiListView with the entries of one folder, meant to run on a worker thread. The
 * constructor copies the parent form's settings and turns an extension mask into two regular
 * expressions. DoWork then runs FillListView and reports the counts, plus the index of the item to
 * select, back to the form. FillListView adds subfolders and then matching files, each sorted by
 * the form's sort settings. At the "\\" main level it first adds three fixed folders and the
 * drives. Setting WorkBreak stops the fill at the next check, and WorkRun reports whether DoWork
 * is still active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using Common = AlnoTo.Common;

namespace CalraDor
{
    public class FillListViewClassFileType
    {
        /// <summary>
        /// Form that owns the list view; checked for null and DisposedForm before most list
        /// updates.
        /// </summary>
        private TouchOpenForm fParent = null;

        private MultiListView theListView;

        /// <summary>
        /// Item index to select after filling; set when an entry matches the previous folder or the
        /// temp file name.
        /// </summary>
        private int index;

        /// <summary>
        /// Folder being listed; it can move up to an existing parent, and fFolderBase keeps the
        /// requested value so DoWork can see the change.
        /// </summary>
        private string fFolder = "";
        private string fFolderBase = "";
        private string strPrevDir = "";
        private string strTempFile = "";
        private string strExt = "";
        /// <summary>
        /// Regex built from the extension mask; filteredName and filteredExt are its parts before
        /// and after the last dot.
        /// </summary>
        private string filtered = "";
        private string filteredName = "";
        private string filteredExt = "";
        private int numberFile;
        private int numberDir;
        /// <summary>
        /// Number of entries added between two refresh calls to the form; at least 3.
        /// </summary>
        private int visItemNr = 3;
        /// <summary>
        /// Stop request from WorkBreak; FillListView checks it between steps and returns early.
        /// </summary>
        private bool bBreak;
        private bool bRun;
        private bool bIncr = true;
        private bool bMain = false;
        /// <summary>
        /// Config.SecurityLevel clamped to a byte; any value outside 0..255 becomes 255.
        /// </summary>
        private byte bSecurity = 1;
        private SortByClass.SortBy sortby;

        /// <summary>
        /// Clears the references to the form and its list view.
        /// </summary>
        public void DisposeParam()
        {
            theListView = null;
            fParent = null;
        }

        public FillListViewClassFileType(TouchOpenForm parent, string Folder, string ext)
        {
            fFolder = Folder;
            fFolderBase = fFolder;
            fParent = parent;
            // A folder of exactly "\\" selects the main level, which lists fixed folders and
            // drives instead of a real folder.
            if (fFolder == "\\") bMain = true; else bMain = false;

            // The parent is required; the fields above are already set when this throws.
            if (fParent == null) throw new Exception();

            strPrevDir = fParent.TextPrevDir;
            strTempFile = fParent.TextTempFile;

            theListView = fParent.TheListView;
            if (Config.SecurityLevel < 0 || Config.SecurityLevel > 255)
                bSecurity = 255; else bSecurity = (byte)Config.SecurityLevel;

            // A previous folder that contains ':' gets a trailing backslash, e.g. "d:" becomes
            // "d:\\", so it compares equal to drive paths like those in ppath.
            if ((strPrevDir.Length > 0) && (strPrevDir.IndexOf(":") != -1) && (strPrevDir[strPrevDir.Length - 1] != '\\'))
                strPrevDir += "\\";
            bIncr = fParent.Increase;
            sortby = fParent.SortBy;
            strExt = ext;
            filtered = "";
            // Only lowercase letters, digits, '*' and '.' are kept, so uppercase letters and other
            // characters are dropped; a null mask leaves the filter empty.
            if (strExt != null)
            {
                foreach (char ch in strExt)
                {
                    if (((ch >= 'a') && (ch <= 'z')) || ((ch >= '0') && (ch <= '9')) || (ch == '*') || (ch == '.'))
                    {
                        filtered += ch;
                    }
                }
            }
            // Example: "*.nc" becomes "[0-9a-fA-F]*\\.nc", so '*' stands for any run of hex
            // digits.
            filtered = filtered.Replace(".", "\\.");
            filtered = filtered.Replace("*", "[0-9a-fA-F]*");
            filteredName = filtered;
            int index;
            // Split at the last escaped dot: "[0-9a-fA-F]*\\.nc" gives filteredName "[0-9a-fA-F]*"
            // and filteredExt ".nc". Without a dot, filteredExt stays empty and matches every
            // extension.
            index = filtered.LastIndexOf("\\.");
            if (index != -1)
            {
                filteredName = filtered.Remove(index, filtered.Length - index);
                filteredExt = filtered.Remove(0, index + 1);
            }
            // Refresh batch size follows the number of visible lines.
            visItemNr = fParent.TheListView.theItemArea.GetLineMax();
            if (visItemNr < 3) visItemNr = 3;
        }
        /// <summary>
        /// Written from another thread to ask the running fill to stop.
        /// </summary>
        public bool WorkBreak { set { bBreak = value; } }

        public bool WorkRun { get { return bRun; } }

        /// <summary>
        /// Adds the entries of fFolder to the list view. It sorts the folder contents, adds the
        /// main-level entries when in main mode, then adds an entry with TextFolderStr, the
        /// subfolders, and the files that match the filter. It updates index and the counters along
        /// the way.
        /// </summary>
        private void FillListView()
        {
            DirectoryInfo parent;
            DirectoryInfo[] subDirs = null;
            FileInfo[] fileNames = null;

            if (bBreak) return;

            // The main level reads the root of the full path; other folders are normalised to a
            // full path ending in a separator.
            parent = new DirectoryInfo(bMain ? Path.GetPathRoot(Path.GetFullPath(fFolder)) : fFolder);
            if (!bMain) fFolder = parent.FullName;

            if (!bMain && (fFolder.Length > 0) && (fFolder[fFolder.Length - 1] != Path.DirectorySeparatorChar))
                fFolder += Path.DirectorySeparatorChar;

            if (bBreak) return;

            if ((fParent == null) || (fParent.DisposedForm == true))
                return;

            // Set to false below if the folder cannot be read.
            fParent.NetPasswordNoError = true;
            numberFile = 0;
            numberDir = 0;

            bool bOnlyDir = fParent.WindowOnlyDir;


            try
            {
                subDirs = parent.GetDirectories();
                if (!bOnlyDir) fileNames = parent.GetFiles();
            }
            catch (Exception ex)
            {
                // A thread abort ends the fill without changing anything.
                if (ex.GetType() == typeof(System.Threading.ThreadAbortException))
                    return;
                // A missing folder is retried at its parent by a recursive call, climbing one
                // level per call until a folder exists; at the root without a parent, fFolder
                // becomes "\\".
                if (!parent.Exists)
                {
                    if (parent.Parent != null)
                    {
                        fFolder = parent.Parent.FullName;
                        if ((fFolder.Length > 0) && (fFolder[fFolder.Length - 1] != Path.DirectorySeparatorChar))
                            fFolder += Path.DirectorySeparatorChar;

                        FillListView();
                        return;
                    }
                    else fFolder = "\\";
                }
                // Any other read failure leaves both lists null, so no folder entries are added.
                fParent.NetPasswordNoError = false;
                subDirs = null;
                fileNames = null;
            }
            int ipointerMax;
            try
            {
                // NumberMax first gets the folder count, then folders plus files; any failure
                // while sorting is ignored and the lists are used as they are.
                ipointerMax = 0;

                if ((subDirs != null) && (!bBreak))
                {
                    ipointerMax = ipointerMax + subDirs.Length;
                    Array.Sort(subDirs, new DirectoryComparer(sortby, bIncr));
                }
                if (bBreak) return;

                if (!bBreak && fParent != null && !fParent.DisposedForm) { fParent.TheListView.theHeaderBar.NumberMax = ipointerMax; }

                if ((fileNames != null) && (!bBreak))
                {
                    ipointerMax = ipointerMax + fileNames.Length;
                    Array.Sort(fileNames, new FileComparer(sortby, bIncr));
                }
                if (!bBreak && fParent != null && !fParent.DisposedForm) { fParent.TheListView.theHeaderBar.NumberMax = ipointerMax; }

            }
            catch { }

            if (bBreak) return;
            if ((fParent == null) || (fParent.DisposedForm == true))
                return;

            MultiListViewItem item = null;
            bool bok = true;
            int subDirIndex = 0;

            if (bMain)
            {
                List<string> str = new List<string>();
                // bok is the negation of the call's result; the folder and file entries after this
                // block are added only when it is true.
                bok = !WinCEAPI.GetLogicalDriveStrings(ref str);
                string fpath = "";
                int ileft = str.Count;
                int inum = 0;
                // Drives hidden when ShowActSysDrive is false; on platform id 2 or lower this
                // becomes only the lowercased root of the config parent path.
                string[] ppath = new string[] { @"c:\", @"d:\" };
                string NCFilePath = Common.Path.ConfigParent;
                string MainPath = @"d:\";

                DirectoryInfo Parent = new DirectoryInfo(NCFilePath);
                while (Parent.Parent != null) Parent = Parent.Parent;
                MainPath = Parent.FullName.ToLower();

                if (Config.ShowActSysDrive == false)
                    ileft = ileft - 2;

                if (AlnoTo.Direct.Config.NCplatformID <= 2)
                {
                    ppath = new string[] { MainPath };
                    if ((NCFilePath.Length > 0) && (NCFilePath[NCFilePath.Length - 1] != Path.DirectorySeparatorChar))
                        NCFilePath += Path.DirectorySeparatorChar;

                    ileft++;
                }

                ileft += 3;

                uint sectorp = 0;
                uint freec = 0;
                StringBuilder volumenamebuf = new StringBuilder(256);
                uint volumeseriannumber = 0;
                StringBuilder systembuf = new StringBuilder(256);
                // Only sectorp is used from this call; it fills the last column of the three fixed
                // folders.
                Int32 bussize = WinCEAPI.GetVolumeInformations(MainPath, volumenamebuf, volumenamebuf.Capacity, ref sectorp, ref freec, ref volumeseriannumber, systembuf, systembuf.Capacity);

                // The three fixed folders carry "<DIR2>" and "FIXED FOLDER", and their Text is
                // replaced by the full path. They are matched to the previous folder by name.
                string folder = "Backup";
                fpath = NCFilePath + folder + Path.DirectorySeparatorChar;
                item = new MultiListViewItem("[" + folder + "]", theListView);
                item.Text = fpath;
                item.SubItems.Add("");
                item.SubItems.Add("<DIR2>");
                item.SubItems.Add("FIXED FOLDER");
                item.SubItems.Add(sectorp.ToString());
                if (bBreak) return;
                theListView.Items.Add(item);
                if ((strPrevDir != "") && (folder == strPrevDir))
                {
                    index = theListView.Items.IndexOf(item);
                }
                inum++;

                folder = "Config";
                fpath = Config.PathNameConfig;
                item = new MultiListViewItem("[" + folder + "]", theListView);
                item.Text = fpath;
                item.SubItems.Add("");
                item.SubItems.Add("<DIR2>");
                item.SubItems.Add("FIXED FOLDER");
                item.SubItems.Add(sectorp.ToString());
                if (bBreak) return;
                theListView.Items.Add(item);
                if ((strPrevDir != "") && (folder == strPrevDir))
                {
                    index = theListView.Items.IndexOf(item);
                }
                inum++;

                folder = "NCPrograms";
                fpath = Config.PathProgramPrimaryName;
                item = new MultiListViewItem("[" + folder + "]", theListView);
                item.Text = fpath;
                item.SubItems.Add("");
                item.SubItems.Add("<DIR2>");
                item.SubItems.Add("FIXED FOLDER");
                item.SubItems.Add(sectorp.ToString());
                if (bBreak) return;
                theListView.Items.Add(item);
                if ((strPrevDir != "") && (folder == strPrevDir))
                {
                    index = theListView.Items.IndexOf(item);
                }
                inum++;


                foreach (string drive in str)
                {
                    if (bBreak) return;

                    bool show = true;
                    if (Config.ShowActSysDrive == false)
                    {
                        // Drive strings are lowercased before they are compared with the hidden
                        // paths.
                        if ((drive.ToLower() == ppath[0]) || ((ppath.Length > 1) && (drive.ToLower() == ppath[1])))
                            show = false;
                    }

                    if (show)
                    {
                        uint sectors = 0;
                        uint free = 0;
                        StringBuilder volumename = new StringBuilder(256);
                        uint volumeserian = 0;
                        StringBuilder system = new StringBuilder(256);
                        Int32 busbytes = WinCEAPI.GetVolumeInformations(drive, volumename, volumename.Capacity, ref sectors, ref free, ref volumeserian, system, system.Capacity);

                        item = new MultiListViewItem("[" + drive + "]", theListView);
                        item.SubItems.Add(system.ToString());
                        fpath = "";
                        WinCEAPI.GetLogicalDriveType(ref fpath, drive);
                        item.SubItems.Add("<DIR>");
                        item.SubItems.Add(fpath);
                        item.SubItems.Add(sectors.ToString());

                        if (bBreak) return;
                        if ((fParent == null) || (fParent.DisposedForm == true))
                            return;

                        // With a descending name sort each drive is inserted at the top, which
                        // reverses the drive order above the fixed folders.
                        if ((sortby == SortByClass.SortBy.Name) && (bIncr == false)) { theListView.Items.Insert(0, item); }
                        else theListView.Items.Add(item);

                        if ((strPrevDir.Length > 0) && (drive == strPrevDir))
                        {
                            index = theListView.Items.IndexOf(item);
                            // In the descending case index holds the item count at the match and
                            // is converted at the end. Example: with 3 fixed folders, the first
                            // drive matches at count 4; after one more insert the count is 5, so 5
                            // - 4 = 1 is its final position.
                            if ((sortby == SortByClass.SortBy.Name) && (bIncr == false)) { index = theListView.Items.Count; }
                        }
                        subDirIndex++;

                        // In folder-only mode the temp file name can also select a drive.
                        if (bOnlyDir && (strTempFile.Length > 0) && (drive == strTempFile))
                        {
                            index = theListView.Items.IndexOf(item);
                        }

                        // Every visItemNr entries the form refreshes on its own thread; the
                        // argument is -count-1, e.g. -4 after three entries, while DoWork's final
                        // call passes index.
                        if (!bBreak && subDirIndex % visItemNr == 0 && (fParent != null) && (fParent.DisposedForm == false))
                        {
                            fParent.Invoke(fParent.RefreshItemControl, new object[] { -subDirIndex - 1 });
                        }
                    }
                }
                if ((sortby == SortByClass.SortBy.Name) && (bIncr == false)) { index = theListView.Items.Count - index; }
                str.Clear();
            }

            if (bok)
            {
                // Unless fFolder equals the form's TextBackslash, an entry with the form's
                // TextFolderStr text comes first.
                if (fFolder != fParent.TextBackslash)
                {
                    if (bBreak) return;
                    if ((fParent == null) || (fParent.DisposedForm == true))
                        return;

                    theListView.Items.Add(new MultiListViewItem(fParent.TextFolderStr, theListView));
                }

                bool bOk = false;
                if (subDirs != null)
                {
                    foreach (DirectoryInfo subDir in subDirs)
                    {
                        bOk = false;
                        // A folder whose name equals TextRecycle is skipped and not counted.
                        if (subDir.Name != fParent.TextRecycle)
                        {
                            if (bBreak) return;

                            try
                            {
                                item = new MultiListViewItem("[" + subDir.Name + "]", theListView);
                                bOk = true;

                                item.SubItems.Add(" ");
                                item.SubItems.Add("<DIR>");
                                // Folders with the Temporary attribute show "NETWORK" for \Network
                                // and "USB-DISC" otherwise, instead of a date.
                                if ((subDir.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
                                {
                                    if (subDir.FullName == @"\Network") item.SubItems.Add("NETWORK");
                                    else item.SubItems.Add("USB-DISC");
                                }
                                else
                                    item.SubItems.Add(subDir.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat));
                            }
                            #pragma warning disable 168
                            catch (Exception exd)
                            #pragma warning restore 168
                            {
                                // A failure after the item was created still adds it, with missing
                                // columns padded to four so every row has the same columns.
                                string msg = exd.Message;
                                if (item != null && item.SubItems.Count < 4)
                                {
                                    for (int i = item.SubItems.Count; i < 4; i++) item.SubItems.Add("");
                                }
                            }
                            if (bBreak) return;
                            if ((fParent == null) || (fParent.DisposedForm == true))
                                return;

                            if (bOk)
                            {
                                theListView.Items.Add(item);
                                numberDir++;
                                if ((strPrevDir.Length > 0) && (subDir.Name == strPrevDir))
                                {
                                    index = theListView.Items.IndexOf(item);
                                }
                            }
                            subDirIndex++;

                            // In folder-only mode the temp file name selects a folder.
                            if (bOnlyDir && (strTempFile.Length > 0) && (subDir.Name == strTempFile))
                            {
                                index = theListView.Items.IndexOf(item);
                            }

                            if (!bBreak && subDirIndex % visItemNr == 0 && (fParent != null) && (fParent.DisposedForm == false))
                            {
                                fParent.Invoke(fParent.RefreshItemControl, new object[] { -subDirIndex - 1 });
                            }
                        }
                    }
                }
                if (fileNames != null)
                {
                    string filetype = "";
                    string filename;
                    foreach (FileInfo fileName in fileNames)
                    {
                        bOk = false;
                        if (bBreak) return;

                        // Example: "Part1.NC" gives filetype ".nc" and filename "Part1". A file
                        // without an extension gets ".", which an empty filteredExt still matches.
                        filetype = fileName.Extension.ToLower();
                        filename = fileName.Name.Remove(fileName.Name.Length - filetype.Length, filetype.Length);
                        if (filetype.Length == 0) filetype = ".";
                        // IsMatch is not anchored, so a pattern can match anywhere in the name;
                        // "[0-9a-fA-F]*" matches any name because it can match an empty run.
                        if (Regex.IsMatch(filename, filteredName) && Regex.IsMatch(filetype, filteredExt))
                        {
                            try
                            {
                                item = new MultiListViewItem((Path.GetFileNameWithoutExtension(fileName.FullName)), theListView);
                                bOk = true;

                                item.SubItems.Add(fileName.Extension);
                                item.SubItems.Add(fileName.Length.ToString("N0", Config.DirNumberFormat));
                                item.SubItems.Add(fileName.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat));
                            }
                            #pragma warning disable 168
                            catch (Exception exd)
                            #pragma warning restore 168
                            {
                                string msg = exd.Message;
                                if (item != null && item.SubItems.Count < 4)
                                {
                                    for (int i = item.SubItems.Count; i < 4; i++) item.SubItems.Add("");
                                }
                            }
                            if (bBreak) return;
                            if ((fParent == null) || (fParent.DisposedForm == true))
                                return;

                            if (bOk)
                            {
                                theListView.Items.Add(item);
                            }
                            // Every file that passes the filter is counted, including one whose
                            // item was not added.
                            numberFile++;

                            if ((strTempFile.Length > 0) && (fileName.Name == strTempFile))
                            {
                                index = theListView.Items.IndexOf(item);
                            }

                            subDirIndex++;

                            if (!bBreak && subDirIndex % visItemNr == 0 && (fParent != null) && (fParent.DisposedForm == false))
                            {
                                fParent.Invoke(fParent.RefreshItemControl, new object[] { -subDirIndex - 1 });
                            }
                        }
                    }
                }
            }
            // Keeps index within the list; an index set to the item count in the descending drive
            // case falls back to the last item.
            if (index > theListView.Items.Count - 1) index = theListView.Items.Count - 1;
        }

        /// <summary>
        /// Runs the fill with bRun set, then pushes the file and folder counts to the header bar.
        /// It reports a changed folder name and refreshes the form with index. Errors other than a
        /// thread abort are sent as event 0, 9, 902 with the stack trace, and the counts and
        /// refresh are still applied. Failures while reporting are ignored.
        /// </summary>
        public void DoWork()
        {
            bRun = true;
            try
            {
                FillListView();
                if (!bBreak && fParent != null && !fParent.DisposedForm)
                {
                    fParent.TheListView.theHeaderBar.NumberFile = numberFile;
                    fParent.TheListView.theHeaderBar.NumberFolder = numberDir;
                    // Differs only when a missing folder made FillListView climb to a parent.
                    if (fFolder != fFolderBase)
                    {
                        fParent.SetFolderName = fFolder;
                    }
                    fParent.Invoke(fParent.RefreshItemControl, new object[] { index });
                }
            }
            catch (Exception ex)
            {
                try
                {
                    if (ex.GetType() != typeof(System.Threading.ThreadAbortException))
                    {
                        string emsg = Config.GetMemoryException(ex);
                        emsg += " - " + ex.StackTrace;
                        TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, emsg);
                        if (fParent != null && !fParent.DisposedForm)
                        {
                            if (fParent.TheListView != null && fParent.TheListView.theHeaderBar != null)
                            {
                                fParent.TheListView.theHeaderBar.NumberFile = numberFile;
                                fParent.TheListView.theHeaderBar.NumberFolder = numberDir;
                            }
                            fParent.Invoke(fParent.RefreshItemControl, new object[] { index });
                        }
                    }
                }
                catch { }
            }
            bRun = false;
        }
    }
}
