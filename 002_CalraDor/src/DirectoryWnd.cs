/*
 * Implements one file-browser pane as a touch form. It lists the current folder held in fFolder in
 * a MultiListView and navigates into folders, drives and the "[..]" parent entry. It can also show
 * a recycle-bin view built from ".$info" records. A FillListViewClass worker on a background
 * thread fills the list, and the RefreshItemControl delegate, bound to PerformRefreshItemControl,
 * finishes each fill by updating the header, focus and disk space. Copy and delete run on their
 * own threads behind a VELRETORCopyForm. A FileSystemWatcher on the current folder and the static
 * VELRETOREventClass events trigger refreshes. Static fields shared by every pane hold the paths
 * of the running copy, the recycle counters and the disc-name prefixes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using Microsoft.Win32;

using TelmeDor;
using AlnoTo.Common;

namespace CalraDor
{
    /// <summary>
    /// One directory pane. A pane finds its partner through MainWndLeft, MainWndRight and Index
    /// (see OtherWindow). Callers set the folder with SetFolderName, InitFillListView or
    /// RefreshListView, and a new listing is always built by StartFillListView.
    /// </summary>
    public class DirectoryWnd : TouchForm
    {
        #region general variables

        /// <summary>
        /// Static, so every pane shares it. Both paths are stored lowercased by SetPathSave,
        /// CopyBreakable and DelBreakable. The watcher handlers compare only strSavePathDest, with
        /// the lowercased directory part of an event path, and skip the refresh when they match.
        /// </summary>
        private static string strSavePathSource = null;
        /// <summary>
        /// The value must end in a backslash to match a watcher event. The handlers strip only the
        /// name from the full path, so for "C:\A\x.txt" with name "x.txt" they compare against
        /// "c:\a\".
        /// </summary>
        private static string strSavePathDest = null;
        /// <summary>
        /// Static flag shared by all panes and exposed read-only through GetEnableRecycle.
        /// </summary>
        protected static bool bIsRecycle = true;
        /// <summary>
        /// Index of the pane that last emptied the recycle bin, set in RefreshRecycled.
        /// VELRETOREventClass_EventFolderModified skips rereading the recycle view in that pane.
        /// </summary>
        protected static int IndexRecycle = -1;
        /// <summary>
        /// Folder-name prefixes of the USB and storage discs. On the CE platform they are read once
        /// from the registry in the constructor; otherwise they stay empty, which turns off every
        /// prefix test that checks Length &gt; 0.
        /// </summary>
        private static string strDiscUsb = "";
        private static string strDiscStorage = "";

        /// <summary>
        /// Cache from a disc's main directory to its next recycle number, shared by all panes.
        /// GetNextRecycleName fills it lazily, SetNextRecycleName increments it, and entries for a
        /// removed USB disc are dropped on a global folder event.
        /// </summary>
        private static SortedList<string, int> listrecycled = new SortedList<string, int>();
        /// <summary>
        /// Static guard so the registry is read only by the first pane constructed, even if that
        /// read fails.
        /// </summary>
        private static bool bReadDiscName = false;

        protected string TextFailOnlyRead = "";
        protected string TextFailDelete = "";

        /// <summary>
        /// True between OnActivated and OnDeactivate. theListView_WindowActivated calls Show()
        /// while this is false.
        /// </summary>
        private bool bactivated; // only to check why the mousedown event is activate now and then, only temporally

        /// <summary>
        /// Form width at the last resize. OnResize turns the difference into a change of the name
        /// column width.
        /// </summary>
        private int oldsizeW;
        /// <summary>
        /// Last press position in form coordinates, exposed through GetmousePoint. Mouse-down
        /// points are shifted by the caption and header heights; touch-down points are converted
        /// with PointToClient.
        /// </summary>
        private Point mousePoint;
        /// <summary>
        /// True while the window handle exists. StartFillListView starts the fill thread at once
        /// only when this is set.
        /// </summary>
        private bool bCreate;
        /// <summary>
        /// Set when StartFillListView built a fill thread before the handle existed, so
        /// OnHandleCreated starts it later.
        /// </summary>
        private bool bFirstRun;
        /// <summary>
        /// Worker of the latest fill; StartFillListView asks it to stop through WorkBreak before
        /// replacing it.
        /// </summary>
        private FillListViewClass fClass;
        private Thread tFill;
        /// <summary>
        /// Set by SetFolderName and cleared by StartFillListView. As a result, the caption update
        /// in PerformRefreshItemControl happens only if SetFolderName was called after the last
        /// fill began.
        /// </summary>
        private bool bChangeFolder;
        private TelmeDor.SortByClass.SortBy fSortBy;

        /// <summary>
        /// Marker in the size column (sub-item 2) that tells a folder row from a file row.
        /// </summary>
        private const string dirstring = "<DIR>";
        /// <summary>
        /// Text of the parent-folder row. It is also passed to the MultiListView constructor.
        /// </summary>
        private const string folderstr = "[..]";
        private const string backslash = "\\";

        private System.ComponentModel.IContainer components;

        #endregion

        #region general functions

        /// <summary>
        /// Clears both shared paths so the watcher handlers stop skipping events for a finished
        /// copy.
        /// </summary>
        public static void ResetPathSave()
        {
            strSavePathSource = null;
            strSavePathDest = null; 
        }

        /// <summary>
        /// A null argument leaves that stored path as it is. Non-null values are lowercased so the
        /// case-insensitive watcher comparison can use plain string equality.
        /// </summary>
        public static void SetPathSave(String source, String dest)
        {
            if (source != null)
            {
                strSavePathSource = source.ToLower();
            }
            if (dest != null)
            {
                strSavePathDest = dest.ToLower(); 
            }
        }
        
        public static bool GetEnableRecycle
        {
            get
            {
                return bIsRecycle;
            }
        }

        /// <summary>
        /// Maps bSecurity to a level from 0 to 3, with any value above 2 becoming 3. It then builds
        /// secFileAttrib, the mask read through GetFileAttributes, by removing attributes from a
        /// full set as the level rises.
        /// </summary>
        public void SetSecurity(byte bSecurity)
        {
            switch (bSecurity)
            {
                case 0: security = 0;
                    break;
                case 1: security = 1;
                    break;
                case 2: security = 2;
                    break;
                default: security = 3;
                    break;
            }

            secFileAttrib = FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System |
                            FileAttributes.Archive | FileAttributes.Device | FileAttributes.Normal |
                            FileAttributes.Compressed | FileAttributes.NotContentIndexed | FileAttributes.Encrypted;

            if (security > 0)
            {
                // Every flag XORed here is part of the full mask just built, so XOR clears it. For
                // example, level 2 leaves the mask without System and Hidden. Level 3 also removes
                // Archive and ReadOnly.
                secFileAttrib ^= FileAttributes.System;
                if (security > 1)
                {
                    secFileAttrib ^= FileAttributes.Hidden;
                    if (security > 2)
                    {
                        secFileAttrib ^= FileAttributes.Archive;
                        secFileAttrib ^= FileAttributes.ReadOnly;
                    }
                }
            }
        }

        // for initial directory
        public string SetFolderName
        {
            // Stores the start folder with a trailing backslash, so "C:\Data" becomes "C:\Data\".
            // It also moves the watcher through Comment and marks the caption for update. It does
            // not start a fill. A null value would throw on Length.
            set
            {
                fFolder = value;
                if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != TextBackslash[0])
                {
                    fFolder += TextBackslash;
                }

              Comment = fFolder;
              bChangeFolder = true;

            }
        }

        /// <summary>
        /// Besides the base text, this points the watcher at the matching folder. An existing
        /// directory is used as given; an empty value or one ending in a backslash clears the path;
        /// anything else is treated as a file path and its DirectoryName is used. Exceptions from
        /// the assignment are swallowed, so the watcher keeps its previous path.
        /// </summary>
        public override string Comment
        {
            get
            {
                return base.Comment;
            }
            set
            {
                base.Comment = value;

                try
                {
                    if (watcher != null)
                    {
                        if (Directory.Exists(value))
                        {
                            watcher.Path = value;
                        }
                        else if(value.Length==0 || value[value.Length-1]=='\\')
                        {
                            watcher.Path = "";
                        }
                        else
                        {
                            FileInfo fi = new FileInfo(value);
                            watcher.Path = fi.DirectoryName;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Keeps the list view in step with the form font. OnLoad later measures column text with
        /// that font.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                theListView.Font = value;
            }
        }

        public FileAttributes GetFileAttributes
        {
            get
            {
                return secFileAttrib;
            }
        }

        public byte GetSecurity
        {
            get
            {
                return security;
            }
        }

        public string GetDirString
        {
            get
            {
                return dirstring;
            }
        }

        public string Folder
        {
            get
            {
                return fFolder;
            }
        }

        public string TextBackslash
        {
            get
            {
                return backslash;
            }
        }

        public string TextFolderStr
        {
            get
            {
                return folderstr;
            }
        }

        public string TextRecycle
        {
            get
            {
                return strRecycle;
            }
        }

        public string GetTextDiscStorage
        {
            get
            {
                return strDiscStorage;
            }
        }

        public string GetTextDiscUsb
        {
            get
            {
                return strDiscUsb;
            }
        }

        public string GetTextFailDelete
        {
            get
            {
                return TextFailDelete;
            }
        }

        public string TextPrevDir
        {
            get
            {
                return strPrevDir;
            }
        }

        public string TextTempFile
        {
            get
            {
                return strTempFile;
            }
        }

        public MultiListView TheListView
        {
            get
            {
                return theListView;
            }
        }

        /// <summary>
        /// Free bytes on the current disc from the last PerformRefreshItemControl call. That call
        /// zeroes it whenever NetPasswordNoError is false.
        /// </summary>
        public ulong DiskFreeSpace
        {
            get
            {
                return totalNumOfFreeBytes;
            }
        }

        public MultiListViewItem FocusedItem
        {
            get
            {
                return theListView.FocusedItem;
            }
            set
            {
                theListView.FocusedItem = value;
            }
        }
       
        #endregion

        /// <summary>
        /// Has an event-handler signature so it can be wired to a button; it moves focus only while
        /// the pane is Activ. FocusedItemUp below works the same way.
        /// </summary>
        public void FocusedItemDown(Object sender, EventArgs e)
        {
            if (Activ)
            {
                theListView.FocusedItemDown();
            }
        }

        public void FocusedItemUp(Object sender, EventArgs e)
        {
            if (Activ)
            {
                theListView.FocusedItemUp();
            }
        }

        #region sort

        /// <summary>
        /// Assigning a different value re-fills the list through
        /// RefreshListViewGoFolder(FocusedFile), so the focused file or folder is selected again
        /// afterwards. Assigning the current value does nothing.
        /// </summary>
        public TelmeDor.SortByClass.SortBy SortBy
        {
            get
            {
                return fSortBy;
            }
            set
            {
                if (fSortBy != value)
                {
                    fSortBy = value;
                    RefreshListViewGoFolder(FocusedFile);
                }
            }
        }

        public bool Increase
        {
            get
            {
                return fIncrease;
            }
            set
            {
                if (fIncrease != value)
                {
                    fIncrease = value;
                    RefreshListViewGoFolder(FocusedFile);
                }
            }
        }

        /// <summary>
        /// Sets the sort fields directly, without the refresh the SortBy and Increase setters
        /// trigger. This is meant for the state before the first fill.
        /// </summary>
        protected void SetInitSort(bool bInc, TelmeDor.SortByClass.SortBy fsort)
        {
            fIncrease = bInc;
            fSortBy = fsort;
        }

        #endregion 

        #region public functions

        /// <summary>
        /// Toggles attr on the focused entry and returns true on success. The flag is cleared when
        /// every bit of attr is already set, and set otherwise. The path is fFolder plus the label,
        /// except at the "\" root, where a label containing ":" is a drive and is used alone. It
        /// tries the path as a directory first, then as a file. Errors are shown in a message box
        /// and give false; an empty focused name gives false without any I/O.
        /// </summary>
        public bool SetAttributes(FileAttributes attr)
        {
            String strLabel = FocusedName;

            if (strLabel.Length > 0)
            {
                String s = fFolder + strLabel;

                if ((fFolder.Length == TextBackslash.Length) && (fFolder == TextBackslash) && (strLabel.IndexOf(":") != -1))
                {
                    s = strLabel;
                }
                try
                {
                    DirectoryInfo fi = new DirectoryInfo(s);

                    if (fi.Exists)
                    {
                        if ((fi.Attributes & attr) == attr)
                        {
                            fi.Attributes = fi.Attributes & (~attr);
                        }
                        else
                        {
                            fi.Attributes = fi.Attributes | attr;
                        }
                    }
                    else
                    {
                        FileInfo fo = new FileInfo(s);  

                        if ((fo.Attributes & attr) == attr)
                        {
                            fo.Attributes = fo.Attributes & (~attr);
                        }
                        else
                        {
                            fo.Attributes = fo.Attributes | attr;
                        }
                    }

                    // Only the attribute cell of that row is redrawn; the list is not re-filled.
                    RefreshListViewItem(FocusedItem);

                    return true;
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show(this, ex.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets (set == true) or clears attr on every selected row, unlike SetAttributes, which
        /// toggles only the focused row. It proceeds only when a focused row exists. It returns
        /// true if at least one row succeeded. An error is shown for each failing row and the loop
        /// goes on.
        /// </summary>
        public bool SetAttributesAll(FileAttributes attr, bool set)
        {
            bool bReady = false;
            String strLabel = FocusedName;
            Boolean bIsDir=true;

            if (strLabel.Length > 0)
            {
                for (int i = 0; i < theListView.SelectedItems.Count; i++)
                {
                    strLabel = "";
                    bIsDir = false;
                    MultiListViewItem multilistitem = theListView.SelectedItems[i];

                    // Folder rows show "[Name]", and the brackets are stripped. File rows join
                    // name and extension. A row with fewer than three sub-items keeps an empty
                    // label, so its path is fFolder itself.
                    if (multilistitem.SubItems.Count > 2)
                    {
                        if (multilistitem.SubItems[2].Length == dirstring.Length && multilistitem.SubItems[2] == dirstring)
                        {
                            bIsDir = true;
                            strLabel = multilistitem.SubItems[0].Substring(1, multilistitem.SubItems[0].Length - 2);
                        }
                        else
                        {
                            strLabel = multilistitem.SubItems[0] + multilistitem.SubItems[1];
                        }
                    }

                    String s = fFolder + strLabel;

                    if ((fFolder.Length == TextBackslash.Length) && (fFolder == TextBackslash) && (strLabel.IndexOf(":") != -1))
                    {
                        s = strLabel;
                    }
                    
                    try
                    {
                        // Each branch tries the expected kind first and falls back to the other. A
                        // folder row whose directory is missing is treated as a file, and a file
                        // row whose file is missing is treated as a directory.
                        if (bIsDir)
                        {
                            DirectoryInfo fi = new DirectoryInfo(s);

                            if (fi.Exists)
                            {
                                if (!set)
                                {
                                    fi.Attributes = fi.Attributes & (~attr);
                                }
                                else
                                {
                                    fi.Attributes = fi.Attributes | attr;
                                }
                            }
                            else
                            {
                                FileInfo fo = new FileInfo(s);

                                if (!set)
                                {
                                    fo.Attributes = fo.Attributes & (~attr);
                                }
                                else
                                {
                                    fo.Attributes = fo.Attributes | attr;
                                }
                            }
                        }
                        else
                        {
                            FileInfo fo = new FileInfo(s);

                            if (fo.Exists)
                            {
                                if (!set)
                                {
                                    fo.Attributes = fo.Attributes & (~attr);
                                }
                                else
                                {
                                    fo.Attributes = fo.Attributes | attr;
                                }
                            }
                            else
                            {
                                DirectoryInfo fi = new DirectoryInfo(s);

                                if (!set)
                                {
                                    fi.Attributes = fi.Attributes & (~attr);
                                }
                                else
                                {
                                    fi.Attributes = fi.Attributes | attr;
                                }
                            }                            
                        }

                        RefreshListViewItem(multilistitem);
                        bReady = true;
                    }
                    catch (Exception ex)
                    {
                        VELRETORMessageBox.Show(this, ex.Message);
                    }
                }
            }

            return bReady;
        }

        /// <summary>
        /// Bare name of the focused row, as Trim builds it, or "" when nothing is focused.
        /// </summary>
        public string FocusedName
        {
            get
            {
                if (theListView.FocusedItem == null)
                {
                    return "";
                }
                else
                {
                    return Trim(theListView.FocusedItem);
                }
            }
        }

        /// <summary>
        /// Full path of the focused entry. Folders get a trailing backslash, so "[Sub]" in
        /// "C:\Data\" gives "C:\Data\Sub\". It returns "" for no focus or for the "[..]" row, and
        /// RefreshListViewGoFolder treats "" as a plain refresh. The focused row is assumed to have
        /// at least three sub-items.
        /// </summary>
        public string FocusedFile  
        {
            get
            {
                // being in the root directory
                if (theListView.FocusedItem == null ||
                    ((theListView.FocusedItem.Text.Length == folderstr.Length)
                    && (theListView.FocusedItem.Text == folderstr)))
                {
                    return "";
                }

                String sFilePath = Trim(theListView.FocusedItem);

                if ((theListView.FocusedItem.SubItems[2].Length == dirstring.Length && 
                    theListView.FocusedItem.SubItems[2] == dirstring))
                {
                    sFilePath += "\\";
                }

                // drive is focused. therefore  new path contains no addition backslash.
                if ((fFolder.Length == TextBackslash.Length) && (fFolder == TextBackslash) && (sFilePath.IndexOf(":") != -1))
                {
                    return sFilePath;
                }
                
                return Folder + sFilePath;
            }
        }

        /// <summary>
        /// Pane with Index 0 returns the right pane; every other index returns the left one.
        /// </summary>
        public DirectoryWnd OtherWindow
        {
            get
            {
                if (Index == 0)
                {
                    return MainWndRight;
                }
                else
                {
                    return MainWndLeft;
                }
            }
        }

        /// <summary>
        /// Copies or moves src to dest on a background thread behind a progress form, and returns
        /// false at once for the "[..]" entry. The lowercased paths are recorded first so the
        /// watchers skip events from the destination while files arrive. The thread is created
        /// unstarted and handed to ShowProcess, whose result is returned.
        /// </summary>
        public bool CopyBreakable(string src, string dest, bool move)
        {
            if (src.Length == folderstr.Length && src == folderstr)
            {
                return false;
            }

            strSavePathSource = src.ToLower();
            if (dest != null)
            {
                strSavePathDest = dest.ToLower();
            }

            theCopyForm = new VELRETORCopyForm(this, src, dest, move);
            theCopyClass = new CopyClass(src, dest, theCopyForm);

            Thread tCopy = new Thread(new ThreadStart(theCopyClass.DoWork));
            tCopy.Priority = ThreadPriority.BelowNormal;
            tCopy.Name = "DirCopyThread" + Index;

            return theCopyForm.ShowProcess(tCopy);
        }

        /// <summary>
        /// Same as the overload above, but CopyClass gets an explicit list of file names to
        /// process.
        /// </summary>
        public bool CopyBreakable(string src, string dest, bool move, string[] filenameArray)
        {
            if (src.Length == folderstr.Length && src == folderstr)
            {
                return false;
            }

            strSavePathSource = src.ToLower();
            if (dest != null)
            {
                strSavePathDest = dest.ToLower();
            }

            theCopyForm = new VELRETORCopyForm(this, src, dest, move);
            theCopyClass = new CopyClass(src, dest, theCopyForm, filenameArray);

            Thread tCopy = new Thread(new ThreadStart(theCopyClass.DoWork));
            tCopy.Priority = ThreadPriority.BelowNormal;
            tCopy.Name = "DirCopyThread" + Index;

            return theCopyForm.ShowProcess(tCopy);
        }

        /// <summary>
        /// Deletes through DeleteClass with the same progress form. The source path goes into
        /// strSavePathDest, the value the watcher handlers compare against, so events from the
        /// folder being emptied are skipped. dest goes into strSavePathSource. The recycle texts
        /// are set on the form before the thread is built.
        /// </summary>
        public bool DelBreakable(string src, string dest, bool move, string[] filenameArray)
        {
            if (src == folderstr)
            {
                return false;
            }

            strSavePathDest = src.ToLower();
            if (dest != null)
            {
                strSavePathSource = dest.ToLower();
            }

            theCopyForm = new VELRETORCopyForm(this, src, dest, move);
            theCopyForm.TextRecycle = TextRecycle;
            theCopyForm.TextFailOnlyRead = TextFailOnlyRead;
            theDelClass = new DeleteClass(src, dest, theCopyForm, filenameArray);

            Thread tDel = new Thread(new ThreadStart(theDelClass.DoWork));
            tDel.Priority = ThreadPriority.BelowNormal;
            tDel.Name = "DirDelThread" + Index;

            return theCopyForm.ShowProcess(tDel);
        }

        #endregion

        /// <summary>
        /// Links to the two panes, assigned from outside and cleared in OnClosed.
        /// </summary>
        public DirectoryWnd MainWndLeft = null;
        public DirectoryWnd MainWndRight = null;

        public VELRETORCopyForm theCopyForm = null;
        public CopyClass theCopyClass = null;
        public DeleteClass theDelClass = null;

        /// <summary>
        /// Start values; the constructor calls SetSecurity(security) with 0, which fills in the
        /// full attribute mask.
        /// </summary>
        FileAttributes secFileAttrib = 0; 
        byte security = 0;
        
        /// <summary>
        /// Created with the form and disposed and nulled in OnClosed. That is why every later use
        /// checks for null.
        /// </summary>
        private FileSystemWatcher watcher = new FileSystemWatcher();
        /// <summary>
        /// Width given to the extension column while it shows original paths in the recycle view.
        /// </summary>
        private System.Int32 lengthPathWidth = 200;

        /// <summary>
        /// Public so fill code holding this pane can call it. A negative argument reports progress;
        /// any other value is the row to focus once the fill is done (see
        /// PerformRefreshItemControl).
        /// </summary>
        public delegate void RefreshItemControlDelegate(int focusedIndex);
        public RefreshItemControlDelegate RefreshItemControl = null;

        public delegate void ButtonClickEvent(object sender, EventArgs e);
        private delegate void InvalidateItemDelegate(MultiListViewItem item);
       
        private ulong freeBytesAvail;
        private ulong totalNumOfBytes;
        private ulong totalNumOfFreeBytes;
        /// <summary>
        /// When false, the free-space query is skipped and zeros are shown.
        /// PerformRefreshItemControl sets it to false off the CE platform whenever the folder is
        /// the "\" root.
        /// </summary>
        public bool NetPasswordNoError = true;

        #region sort-variables

        private bool fIncrease = true;

        #endregion

        /// <summary>
        /// Name of a file to focus after the next fill, set by RefreshListView(string) when it is
        /// given a file path.
        /// </summary>
        private string strTempFile = "";
        /// <summary>
        /// Name of the folder just left, so the fill can focus it in the parent listing. It is set
        /// when going up and by RefreshListViewGoFolder.
        /// </summary>
        private string strPrevDir = "";

        /// <summary>
        /// Readonly, but the constructor overwrites it with "RECYCLER" off the CE platform. It
        /// names both the per-disc bin folder and the pseudo folder of the recycle view.
        /// </summary>
        private readonly string strRecycle = "Recycled";
        /// <summary>
        /// Per-disc file holding the next recycle number as a 4-byte integer.
        /// </summary>
        private readonly string strRecycleInfoFile = "$infoNC.brc";

        private MultiListView theListView = new MultiListView("[..]");
        private string fFolder = "\\";

        /// <summary>
        /// Order matters here. The list view is wired and given its columns, and the start folder
        /// is normalised. The disc names are read and the global events are subscribed. Only then
        /// is the watcher configured and enabled, so it never fires before the handlers and fields
        /// it uses exist.
        /// </summary>
        public DirectoryWnd()
        {
            InitializeComponent();

            SetMultiChannel = false;
            AutoDrawCaption = false;
            captionBar.MoveBtnVisible = true;

            FormClass = FormClassEnum.DirectoryWnd; 

            SetSecurity(security);

            if (!Config.GetPlatformCE)
            {
                strRecycle = "RECYCLER"; 
            }

            RefreshItemControl = new RefreshItemControlDelegate(PerformRefreshItemControl);

            theListView.Dock = DockStyle.Fill;
            ClientPanel.Controls.Add(theListView);

            theListView.ItemActivate += new MultiListView.tItemActivate(theListView_ItemActivate);
            theListView.GotFocus += new System.EventHandler(theListView_GotFocus);
            theListView.ItemSelected += new System.EventHandler(theListView_GotFocus);
            theListView.WindowActivated +=new System.EventHandler(theListView_WindowActivated);
            theListView.EventMouseDrag += new System.EventHandler(this.theListView_EventMouseDrag);
            theListView.KeyDown += new KeyEventHandler(theListView_KeyDown);
            theListView.Click += new System.EventHandler(theListView_Click);
            theListView.theItemArea.TouchDown += new EventHandler<TouchEventArgs>(theItemArea_TouchDown);
            theListView.theItemArea.MouseDown += new MouseEventHandler(theItemArea_MouseDown);
            theListView.theItemArea.MouseMove += new MouseEventHandler(theItemArea_MouseMove);
            theListView.theItemArea.MouseUp += new MouseEventHandler(theItemArea_MouseUp);
            theListView.ItemDoubleClick += new MultiListView.tItemActivate(theListView_ItemDoubleClick);
            this.Activated += new EventHandler(DirectoryWnd_Activated);

            theListView.Columns.Add(ResourceMain.miName);
            theListView.Columns.Add(ResourceMain.miExt);
            theListView.Columns.Add(ResourceMain.miSize);
            theListView.Columns.Add(ResourceMain.miDate);
            theListView.Columns.Add(ResourceMain.miAttr);
            theListView.theHeaderBar.buttons[0].TextUpDown = VELRETORColumnHeader.tTextUpDown.Invariant;

            // kontrollieren, ob der Startpfad stimmt
            fFolder = "\\";
            // On desktop Windows the full name of "\" is the root of the current drive, for
            // example "C:\". That lets the list start on a real drive with correct case.
            DirectoryInfo dri = new DirectoryInfo(fFolder);
            // Es muss ein korrekter Pfad sein, weill evtl. die Gross-Kleinschreibung stimmt nicht
            fFolder = dri.FullName;

            // ist der letzte Buchstabe kein "\\", dann setzen
            if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\')
            {
                fFolder += "\\";
            }

            strTempFile = "";

            try
            {
                // The flag is set before the read. If a key is missing, GetValue on null throws,
                // the catch swallows it, and the names stay empty for all panes without another
                // attempt.
                if (!bReadDiscName)
                {
                    bReadDiscName = true;
                    if (Config.GetPlatformCE)
                    {
                        using (RegistryKey rkSM = Registry.LocalMachine.OpenSubKey("\\System\\StorageManager\\Profiles\\HDProfile"))
                        {
                            strDiscStorage = rkSM.GetValue("Folder").ToString();
                        }

                        using (RegistryKey rkSD = Registry.LocalMachine.OpenSubKey("\\System\\StorageManager\\Profiles\\USBHDProfile"))
                        {
                            strDiscUsb = rkSD.GetValue("Folder").ToString();
                        }
                    }
                }
            }
            catch
            {
               
            }

            theListView.ButtonClickEventValue +=new MultiListView.ButtonClickEvent(theListView_ButtonClickEventValue);
            
            // These static events keep this form referenced until OnClosed unsubscribes them.
            VELRETOREventClass.EventFileModified += new VELRETOREventClass.EventFileModifiedDelegate(
                VELRETOREventClass_EventFileModified);
            VELRETOREventClass.EventFolderModified += new VELRETOREventClass.EventFolderModifiedDelegate(
                VELRETOREventClass_EventFolderModified);
           
            SetMyFormStyle();     // set global form style

            VELRETOREventClass.EventFileChangedStop += new EventHandler(VELRETOREventClass_EventFileChangedStop);

            try
            {
                if (watcher != null)
                {
                    if (Directory.Exists(fFolder))
                    {
                        watcher.Path = fFolder;
                    }
                    else
                    {
                        watcher.Path = "";
                    }
                }
            }
            catch { } 

            // Watches only the current folder, not subfolders, for name and last-write changes.
            // Events are enabled last, after the handlers are attached.
            watcher.IncludeSubdirectories = false;
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
            watcher.Filter = "*.*";
            watcher.Deleted += new FileSystemEventHandler(Watcher_Deleted);
            watcher.Renamed += new RenamedEventHandler(Watcher_Renamed);
            watcher.Created += new FileSystemEventHandler(Watcher_Created);
            watcher.Changed += new FileSystemEventHandler(Watcher_OnChanged);
            watcher.EnableRaisingEvents = true;
        }

        #region extern events TouchDown, PanAmount, TouchClick, MouseWheel ...

        /// <summary>
        /// Empty override, so no resize work is done here. Column widths are adjusted in OnResize
        /// instead.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }
        #endregion

        /// <summary>
        /// Applies the base style first, then re-applies the list view colours from Display so they
        /// follow a style change.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            // Layout is suspended so the nine colour changes cause one layout pass.
            SuspendLayout();

            theListView.SetColors(
                Display.ColorSelectedText,
                Display.ColorSelectedBack,
                Display.ColorInactiveBack,
                Display.ColorEditText,
                Display.ColorEditBack,
                Display.ColorError,
                Display.ColorHeaderBack,
                Display.ColorHeaderText,
                Display.ColorHeaderBorder);

            ResumeLayout();
        }

        #region FillListView

        /// <summary>
        /// Fill counter passed to each new FillListViewClass. It wraps to 0 after passing 400000,
        /// so it stays a small positive int.
        /// </summary>
        private int callNr = 0;

        /// <summary>
        /// Beendet vorzeitig den letzten threadstep
        /// Holt neue Listviewdaten
        /// Bereinigt evt. die Liste
        /// - Startet einen neuen Thread, der mit den neuen Daten die Liste befuellt
        /// </summary>
        private void StartFillListView()
        {
            // The list is cleared at once, so the old contents disappear before the new fill
            // starts.
            try
            {
                callNr++;
                if (callNr > 400000)
                {
                    callNr = 0;
                }

                theListView.Items.Clear();

                theListView.theItemArea.EnableIcons = TelmeDor.Config.EnableDirIcons;
                theListView.theItemArea.EnableIconsBig = TelmeDor.Config.EnableDirLargeIcons;

                // loslaufenden Vorgang stoppen
                if (fClass != null)
                {
                    // laufenden Prozess stoppen
                    fClass.WorkBreak = true;

                    // A fill still running is told to stop. A short sleep and a message pump give
                    // that thread a chance to react before it is replaced.
                    if (fClass.WorkRun)
                    {
                        fClass.WorkBreak = true;
                        Thread.Sleep(2);
                        Application.DoEvents();
                    }
                    fClass = null;
                }

                // The new worker gets the folder and call number as they are now. Later changes to
                // fFolder do not affect this fill.
                fClass = new FillListViewClass(this, fFolder, callNr);

                // When an older thread object exists, it may be aborted, and a new thread running
                // the new worker replaces it either way.
                if (tFill != null)
                {
                    // nicht beenden im critical-Mode
                    if (fClass == null || fClass.WorkRun)
                    {
                        tFill.Abort();
                    }

                    tFill = new System.Threading.Thread(new ThreadStart(fClass.DoWork));
                }
                else
                {
                    tFill = new System.Threading.Thread(new ThreadStart(fClass.DoWork));
                }

                tFill.Priority = ThreadPriority.BelowNormal;
                tFill.Name = "DirFillThread" + Index;

                // The header shows the reading state until PerformRefreshItemControl clears it.
                theListView.theHeaderBar.ReadProcess = true;

                bChangeFolder = false;

                // Without a window handle the thread stays unstarted with bFirstRun set, and
                // OnHandleCreated starts it. The wait cursor shown here is reset in
                // PerformRefreshItemControl.
                bFirstRun = true;
                if (bCreate)
                {
                    tFill.Start();
                    bFirstRun = false;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                }
            }
            catch (Exception ex)
            {
                // Failures are reported with memory details and the stack trace under the same
                // message codes used elsewhere in this class.
                String strException = Config.GetMemoryException(ex);
                strException = strException + " - " + ex.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strException);
            }
        }

        /// <summary>
        /// Runs when fill progress is reported or a fill ends. nr marks the stage reached (0, 2 or
        /// 3) and starts the error text, which shows where a failure happened.
        /// </summary>
        private void PerformRefreshItemControl(int focusedIndex)
        {
            int nr = 0;
            try
            {
                nr = 0;

                // Progress only: the scroll range and file count become -focusedIndex + 1, so -5
                // gives 6. The method then returns before touching focus, caption or disk space.
                if (focusedIndex < 0)
                {
                    theListView.theItemArea.SetScrollMax(-focusedIndex + 1);

                    theListView.theHeaderBar.NumberFile = -focusedIndex + 1;
                    theListView.theHeaderBar.Invalidate();
                    return;
                }

                if (bChangeFolder)
                {
                    // Paths longer than 80 characters are cut to their first 76 plus " ...", which
                    // keeps the caption at 84 characters or fewer.
                    if (fFolder.Length > 80)
                    {
                        Text = ResourceMain.miDirectory + ": " + fFolder.Substring(0, 76) + " ...";
                    }
                    else
                    {
                        Text = ResourceMain.miDirectory + ": " + fFolder;
                    }
                }

                theListView.theHeaderBar.ReadProcess = false;

                // Clamps the focus to the list, so 12 with 10 rows becomes 9. An empty list gives
                // -1, which the next check raises to 0, and the focus loop below is skipped.
                if (focusedIndex > theListView.Items.Count - 1)
                {
                    focusedIndex = theListView.Items.Count - 1;
                }

                if (focusedIndex < 0)
                {
                    focusedIndex = 0;
                }

                theListView.theItemArea.RefreshItemControl();
                nr = 2;
                if (theListView.Items.Count != 0)
                {
                    for (int index = 0; index < theListView.Items.Count; index++)
                    {
                        theListView.Items[index].Focused = false;
                    }

                    theListView.Items[focusedIndex].Focused = true;
                }

                // Off the CE platform the "\" root lists drives rather than a real folder. There
                // the free-space query is not made and zeros are shown.
                if (!Config.GetPlatformCE && fFolder=="\\")
                {
                    NetPasswordNoError = false;
                }
                nr = 3;
                // Because of the short-circuit, GetDiskFreeSpaceEx is called only while
                // NetPasswordNoError is true. A failed call shows zeros; when the flag is false,
                // the else branch zeroes the fields first.
                if (NetPasswordNoError && !WinCEAPI.GetDiskFreeSpaceEx(fFolder, out freeBytesAvail,
                    out totalNumOfBytes, out totalNumOfFreeBytes))
                {
                    theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
                    theListView.theHeaderBar.NumberOfBytesTotal = 0;
                    theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
                    theListView.theHeaderBar.Invalidate();
                }
                else
                {
                    if (!NetPasswordNoError)
                    {
                        freeBytesAvail = 0;
                        totalNumOfBytes = 0;
                        totalNumOfFreeBytes = 0;
                    }

                    // free space on disk
                    theListView.theHeaderBar.NumberOfBytesFreeAvail = freeBytesAvail;
    
                    // disk size, amount of bytes
                    theListView.theHeaderBar.NumberOfBytesTotal = totalNumOfBytes;
        
                    // free space on disk
                    theListView.theHeaderBar.NumberOfBytesTotalFree = totalNumOfFreeBytes;
                    theListView.theHeaderBar.Invalidate();
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
                string str = nr +" " +ex.Message;
                if (ex.InnerException != null)
                {
                    str += ex.InnerException.Message;
                }

                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, str);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Sets fFolder without starting a fill; an empty argument keeps the current folder. An
        /// existing path gets its full name. A missing one falls back to its parent, which is not
        /// itself checked. A path without a parent, or one that throws, becomes "\". A trailing
        /// backslash is always added.
        /// </summary>
        public void InitFillListView(String initPathName)
        {
            if (initPathName != "")
            {
                fFolder = initPathName;
            }
            
            try
            {
                DirectoryInfo di = new DirectoryInfo(fFolder);
                if (di.Exists)
                {
                    fFolder = di.FullName;
                }
                else if (di.Parent != null)
                {
                    fFolder = di.Parent.FullName;
                }
                else
                {
                    fFolder = "\\";
                }
            }
            catch (System.Exception tE)
            {
                string str = tE.Message;
                fFolder = "\\";
            }

            if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\')
            {
                fFolder += "\\";
            }

            Text = ResourceMain.miDirectory + ": " + fFolder;
        }
        
        protected override void OnLoad(EventArgs e)
        {
            // Width of the size column (header button 2). A saved width is divided by ScaleDPI
            // because OnClosing multiplied it, so 180 at scale 1.5 gives 120. With no saved width,
            // the width of "W" plus the size header text plus 2 pixels is measured.
            int width = 10;
            
            if (Config.DialogDefParWidth > 0)
            {
                width = Convert.ToInt32((double)Config.DialogDefParWidth/(double)Config.ScaleDPI);
                
            } 
            else
            {
                Graphics graphics=null;
            
                if (theListView != null)
                {
                    graphics = theListView.CreateGraphics();
                }

                if (graphics != null)
                {
                    width = Convert.ToInt32(graphics.MeasureString("W" + ResourceMain.miSize, theListView.Font).Width + 2);
                    graphics.Dispose();
                }
            }

            oldsizeW = Width;

            if (theListView != null)
            {
                // The column is only ever widened here, never narrowed, and only when a positive
                // width was found.
                if (theListView.theHeaderBar.buttons.Count > 2 && theListView.theHeaderBar.buttons[2].Width< width)
                {
                    if(width > 0)
                    {
                        theListView.theHeaderBar.buttons[2].Width = width;
                    }
                }
            }

            base.OnLoad(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Before the first paint only the width is recorded. After it, the change in form
            // width goes to the name column (button 0).
            if (Painted)
            {
                if (oldsizeW != Width)
                {
                    int width = Width - oldsizeW;
                    oldsizeW = Width;

                    if ((theListView.theHeaderBar != null) &&
                        (theListView.theHeaderBar.buttons.Count > 0))
                    {
                        // Growth is limited when the columns would overflow. For example, the form
                        // grows from 450 to 500 with columns summing to 480: 530 exceeds 500, so
                        // width becomes 500 - 530 = -30 and is clamped to 0. Shrinking passes the
                        // negative change straight to the name column.
                        if (width > 0)
                        {
                            int listWidth = 0;
                            for (int i = 0; i < theListView.theHeaderBar.buttons.Count; i++)
                            {
                                listWidth += theListView.theHeaderBar.buttons[i].Width;
                            }

                            if ((listWidth + width) > Width)
                            {
                                width = (Width - (width + listWidth));
                            }

                            if (width < 0)
                            {
                                width = 0;
                            }
                        }
                        theListView.theHeaderBar.buttons[0].Width += width;
                    }
                }
            }
            else
            {
                oldsizeW = Width;
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Starts a fill thread that StartFillListView prepared before the handle existed.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate = true;
            if (bFirstRun)
            {
                tFill.Start();
                bFirstRun = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Asks the worker to stop and may abort the thread, so no fill keeps running for a window
        /// with no handle.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            bCreate = false;
            if (fClass != null)
            {
                fClass.WorkBreak = true;
            }

            if (tFill != null)
            {
                // nicht beenden im critical-Mode
                if (fClass == null || fClass.WorkRun)
                {
                    tFill.Abort();
                }
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Removing a new delegate instance works because delegates compare equal by target and
        /// method. Without these removals the static events would keep the closed form alive and
        /// still call into it.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            VELRETOREventClass.EventFileChangedStop -= new EventHandler(VELRETOREventClass_EventFileChangedStop);
            VELRETOREventClass.EventFileModified -= new VELRETOREventClass.EventFileModifiedDelegate(
                VELRETOREventClass_EventFileModified);
            VELRETOREventClass.EventFolderModified -= new VELRETOREventClass.EventFolderModifiedDelegate(
                VELRETOREventClass_EventFolderModified);
            this.Activated -= new EventHandler(DirectoryWnd_Activated);

            base.OnClosed(e);

            MainWndLeft = null;
            MainWndRight = null;
            RefreshItemControl = null;

            if (theCopyForm != null)
            {
                theCopyForm.Dispose();
            }
            theCopyForm = null;

            // The watcher handlers are detached before Dispose, and the field is nulled so the
            // null checks elsewhere see the closed state.
            if (watcher != null)
            {
                watcher.Created -= new FileSystemEventHandler(Watcher_Created);
                watcher.Deleted -= new FileSystemEventHandler(Watcher_Deleted);
                watcher.Renamed -= new RenamedEventHandler(Watcher_Renamed);
                watcher.Changed -= new FileSystemEventHandler(Watcher_OnChanged);
                watcher.Dispose();
                watcher = null;
            }
        }

        /// <summary>
        /// Beim Schliesen die Sortierrichting und die Parameter-Breite abspeichern
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Saves the size column width multiplied by ScaleDPI, which OnLoad divides out again,
            // plus the current sort key. Any error is ignored so closing is never blocked.
            try
            {
                if (theListView.theHeaderBar != null &&
                    theListView.theHeaderBar.buttons.Count > 2)
                {
                    Config.DialogDefParWidth = Convert.ToInt32(
                        theListView.theHeaderBar.buttons[2].Width * Config.ScaleDPI);
                }

                Config.DialogDefSortby = fSortBy; 
            }
            catch { }

            base.OnClosing(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            // Marks the form active before anything else, so theListView_WindowActivated sees the
            // new state.
            bactivated = true;
            
            try
            {
                if (bCreate)
                {
                    if (theListView != null && theListView.theItemArea != null)
                    {
                        theListView.theItemArea.Active = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string error = Config.GetMemoryException(ex);

                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dir. OnActive: " + error);
            }

            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // On deactivation the item area is made inactive and the list view's extra controls
            // are removed. Errors are reported with code 12 rather than thrown.
            bactivated = false;
            base.OnDeactivate(e);

            try
            {
                if (bCreate)
                {
                    if (theListView != null && theListView.theItemArea != null)
                    {
                        theListView.theItemArea.Active = false;
                        theListView.RemoveExtraControls();
                    }
                }
            }
            catch (System.Exception ex)
            {
                string error = Config.GetMemoryException(ex);

                VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dir. OnDeactive: " + error);
            }
        }
        #endregion

        #region general event functions

        /// <summary>
        /// A window-activated signal from the list view while the form is not flagged active brings
        /// the form up with Show().
        /// </summary>
        private void theListView_WindowActivated(object sender, System.EventArgs e)
        {
            // only to check why the mousedown event is activate now and then, only temporally
            if (!bactivated && sender != null)
            {
                Show();
            }
        }

        /// <summary>
        /// Also wired to ItemSelected in the constructor; neither event does anything here.
        /// </summary>
        private void theListView_GotFocus(object sender, System.EventArgs e)
        {
        }

        // The user beginnt to drag the list, with pressed left and right mouse button
        // Managed in Class DirectoryClientClass
        protected virtual void theListView_EventMouseDrag(object sender, System.EventArgs e)
        {
        }

        // Trimming the path
        public string Trim(MultiListViewItem item)
        {
            // Bare name of a row. A folder row ("<DIR>" in sub-item 2) loses its brackets, so
            // "[Sub]" becomes "Sub". A file row joins its text and extension, so "readme" and
            // ".txt" give "readme.txt". A null row or one with fewer than three sub-items gives
            // "".
            if (item == null || item.SubItems.Count < 3)
            {
                return "";
            }

            if (item.SubItems[2] == "<DIR>")
            {
                return item.Text.Substring(1, item.Text.Length - 2);
            }
            else
            {
                return item.Text + item.SubItems[1];
            }
        }
       
        /// <summary>
        /// Opens the activated row. Nothing happens in the recycle view or for a null row. A named
        /// row descends into it; the "[..]" row goes to the parent.
        /// </summary>
        public void theListView_ItemActivate(MultiListViewItem item)
        {
            // is in recycle-mode?
            if ((fFolder.Length == TextRecycle.Length) && (fFolder == TextRecycle))
            {
                return;
            }

            if (item != null)
            {
                bool bToRoot = false;
                String sPath = fFolder;
                
                strPrevDir = "";

                if ((item.Text.Length != folderstr.Length) || (item.Text != folderstr))
                {
                    String s;
                    if (item.Text == folderstr)
                    {
                        s = "";
                    }
                    else
                    {
                        s = Trim(item);
                    }

                    // At the "\" root, a name with ":" is a drive and replaces the path. Any other
                    // name is appended.
                    if ((fFolder.Length == TextBackslash.Length) && (fFolder == TextBackslash))
                    {
                        // it is a drive 
                        if (s.IndexOf(":") != -1)
                        {
                            sPath = s;
                        }
                        else
                        {
                            sPath += s;
                        }
                    }
                    else
                    {
                        // fFolder already ends in a backslash, so this briefly doubles it, as in
                        // "C:\Data\\Sub". FullName on the next line normalises the path to
                        // "C:\Data\Sub".
                        sPath = sPath + "\\" + s;
                    }

                    sPath = new DirectoryInfo(sPath).FullName;
                }
                else
                {
                    // Going up. Without a parent the target is "\".
                    if (new DirectoryInfo(fFolder).Parent != null)
                    {
                        sPath = new DirectoryInfo(fFolder).Parent.FullName;

                        // When the active system drive is hidden, two cases jump to the "\" root
                        // instead of the parent: reaching the Path.ConfigParent folder, or leaving
                        // Path.ProgramPrimaryName.
                        if (!Config.ShowActSysDrive)
                        {
                            if (sPath.LastIndexOf(TextBackslash) != sPath.Length - 1)
                            {
                                sPath += TextBackslash;
                            }

                            if ((sPath.Length == AlnoTo.Common.Path.ConfigParent.Length) && (sPath.ToLower() == AlnoTo.Common.Path.ConfigParent.ToLower()))
                            {
                                bToRoot = true;
                            }
                            if (!bToRoot && ((fFolder.Length == AlnoTo.Common.Path.ProgramPrimaryName.Length) &&
                                 (fFolder.ToLower() == AlnoTo.Common.Path.ProgramPrimaryName.ToLower())))
                            {
                                bToRoot = true;
                            }
                        }
                    }
                    else
                    {
                        sPath = TextBackslash;
                    }

                    // Finds the name of the folder being left so the parent listing can focus it.
                    // For "C:\Data\Sub\" with parent "C:\Data", the search gives index 0 plus 7,
                    // the rest is "\Sub\", and removing backslashes leaves "Sub".
                    int nr = fFolder.IndexOf(sPath);
                    
                    if (nr != -1)
                    {
                        nr += sPath.Length;
                        
                        strPrevDir = fFolder.Substring(nr, fFolder.Length - nr);

                        // When the target equals the whole current path, the whole path, without
                        // backslashes, becomes the hint instead.
                        if (nr == fFolder.Length)
                        {
                            strPrevDir = fFolder;
                        }

                        strPrevDir = strPrevDir.Replace("\\", "");
                    }                    
                }
                
                if (bToRoot)
                {
                    sPath = TextBackslash;
                }

                // ist der letzte Buchstabe kein "\\", dann setzen
                if (sPath.LastIndexOf(TextBackslash) != sPath.Length - 1)
                {
                    sPath += TextBackslash;
                }

                // A folder path ending in a backslash is never an existing file, so this check
                // lets only folder targets reach RefreshListView.
                FileInfo fi = new FileInfo(sPath);
                if (!fi.Exists)
                {
                    RefreshListView(sPath);
                }
            }
        }

        #region evaluate discname

        /// <summary>
        /// Prüfen ob es sich um ein Datei-Medium handelt
        /// </summary>
        public string GetIsTextStorage(String name)
        {
            // Returns the prefix of name up to and including the backslash that follows the first
            // storage-disc or USB-disc match. For example, "\Disk\a\b.txt" with the prefix "Disk"
            // gives "\Disk\". Empty disc names are skipped, and no match gives "".
            int nr = -1;

            if (strDiscStorage.Length > 0)
            {
                nr = name.IndexOf(strDiscStorage);
            }

            if ((nr == -1) && (strDiscUsb.Length > 0))
            {
                nr = name.IndexOf(strDiscUsb);
            }

            if (nr != -1)
            {
                nr = name.IndexOf(TextBackslash, nr);
                if (nr != -1)
                {
                    return name.Substring(0, nr + 1);
                }
            }

            return "";
        }

        // find out the next number of recycled delete files
        private int GetNextRecycleNameRead(String maindirname) 
        {
            // Reads the first 4-byte integer of the counter file in maindirname plus the bin
            // folder; maindirname must end in a backslash. A missing or unreadable file gives 1.
            int nMaxVal = 1;
            try
            {
                if (File.Exists(maindirname + strRecycle + "\\" + strRecycleInfoFile))
                {

                    BinaryReader reader = new BinaryReader(new FileStream(maindirname + strRecycle + "\\" + strRecycleInfoFile, FileMode.Open, FileAccess.Read, System.IO.FileShare.ReadWrite), Encoding.Default);

                    nMaxVal = reader.ReadInt32();
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }

            return nMaxVal;
        }

        // find out the next number of recycled delete files
        private bool GetNextRecycleNameWrite(String maindirname, int writeVal)
        {
            // A value below 1 deletes the counter file. Otherwise the value is written at the
            // start of the file. OpenOrCreate does not truncate, but the 4 bytes always cover the
            // old integer. It returns false on any exception.
            bool allWritten=true;
            try
            {
                if (writeVal < 1)
                {
                    if (File.Exists(maindirname + strRecycle + "\\" + strRecycleInfoFile))
                    {
                        File.Delete(maindirname + strRecycle + "\\" + strRecycleInfoFile);
                    }
                }
                else
                {
                    BinaryWriter reader = new BinaryWriter(new FileStream(maindirname + strRecycle + "\\" + strRecycleInfoFile, FileMode.OpenOrCreate, FileAccess.Write, System.IO.FileShare.ReadWrite), Encoding.Default);

                    reader.Write(writeVal);
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                allWritten = false;
            }
            return allWritten;
        }

        /// <summary>
        /// Returns the next recycle number for a disc as 8 uppercase hex digits, so 26 gives
        /// "0000001A". The disk is read only on the first call per disc; later calls use the cache.
        /// Nothing is incremented here; SetNextRecycleName does that.
        /// </summary>
        public string GetNextRecycleName(String maindirname)
        {
            
            if (listrecycled.ContainsKey(maindirname))
            {
                return listrecycled.Values[listrecycled.Keys.IndexOf(maindirname)].ToString("X8");
            }
            int val = GetNextRecycleNameRead(maindirname);
            
            listrecycled.Add(maindirname, val);
            return val.ToString("X8");
        }

        /// <summary>
        /// Records a deleted item as "$I" + namenew + ".$info" in the disc's bin folder. The four
        /// UTF-8 lines are the stored name "$" + namenew, the original name, the original path with
        /// a trailing backslash, and deletetime as DateTime ticks. RefreshRecycled reads them back
        /// in that order.
        /// </summary>
        public bool SetNextRecycleName(String maindirname, string nameorigin, string namenew, string pathorigin,  long deletetime)
        {
         
            if (pathorigin.Length > 0 && pathorigin[pathorigin.Length - 1] != '\\')
            {
                pathorigin += TextBackslash;
            }

            StreamWriter sw = new StreamWriter(maindirname + TextRecycle + "\\$I" + namenew + ".$info", false, System.Text.Encoding.UTF8, 512);
            sw.WriteLine("$" + namenew);
            sw.WriteLine(nameorigin);
            sw.WriteLine(pathorigin);
            sw.WriteLine(deletetime);
            sw.Close();

            // The counter moves on only if GetNextRecycleName cached this disc earlier. The new
            // value is then written back through GetNextRecycleNameWrite.
            if (listrecycled.ContainsKey(maindirname))
            {
                int pos = listrecycled.Keys.IndexOf(maindirname);
                listrecycled[maindirname] = listrecycled.Values[pos] + 1;
                GetNextRecycleNameWrite(maindirname, listrecycled[maindirname]);
            }

            return true;
        }
        #endregion

        #region refresh list

        /// <summary>
        /// Switches the column headers between the recycle view (name, original path, size, delete
        /// date) and the normal view (name, extension, size, date). It saves the extension column
        /// width on entry and restores it on exit if one was saved.
        /// </summary>
        protected void RefreshRecycledInit(bool init)
        {
            if (init)
            {
                lengthPathWidthDef = theListView.Columns.LengthWidthExt;

                theListView.Columns[0] = ResourceMain.miName;
                theListView.Columns[1] = ResourceMain.DeleteOrigPath;

                if (lengthPathWidth > 0)
                {
                    theListView.Columns.LengthWidthExt = lengthPathWidth;
                }
                
                theListView.Columns[2] = ResourceMain.miSize;
                theListView.Columns[3] = ResourceMain.DeleteDate;

                theListView.theHeaderBar.ReCalculateItems();
            }
            else
            {
                theListView.Columns[0] = ResourceMain.miName;
                theListView.Columns[1] = ResourceMain.miExt;

                if (lengthPathWidthDef > 0)
                {
                    theListView.Columns.LengthWidthExt = lengthPathWidthDef;
                }

                theListView.Columns[2] = ResourceMain.miSize;
                theListView.Columns[3] = ResourceMain.miDate;

                theListView.theHeaderBar.ReCalculateItems();
            }
        }

        private int lengthPathWidthDef = -1;

        /// <summary>
        /// Shows the bins of all storage and USB discs as one list, or empties them when empty is
        /// true. fFolder becomes the bin name itself rather than a path, which RecycleFolderOpen
        /// and theListView_ItemActivate use to detect the view. There is no catch, so an exception
        /// from reading a record or its stored file reaches the caller.
        /// </summary>
        protected void RefreshRecycled(String strRec, bool empty)
        {
            fFolder = strRec;

            Text = ResourceMain.miDirectory + ": " + fFolder;

            theListView.Items.Clear();

            theListView.theHeaderBar.NumberFile = 0;
            theListView.theHeaderBar.NumberFolder = 0;

            theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
            theListView.theHeaderBar.NumberOfBytesTotal = 0;
            theListView.theHeaderBar.NumberOfBytesTotalFree = 0;

            if (empty)
            {
                IndexRecycle = Index;
            }
            Comment = fFolder;

            DirectoryInfo di = new DirectoryInfo("\\");
            DirectoryInfo[] drive = di.GetDirectories();

            MultiListViewItem item = null;

            string fname;
            string oname;
            string path;
            long timeval = 0;

            foreach (DirectoryInfo d in drive)
            {
                // Only top-level folders whose names start with a storage or USB disc name are
                // searched. An empty disc name never matches.
                if ((strDiscStorage.Length > 0 && (d.Name.IndexOf(strDiscStorage) == 0)) ||
                        (strDiscUsb.Length > 0 && (d.Name.IndexOf(strDiscUsb) == 0)))
                {
                    if (Directory.Exists(d.FullName + "\\" + strRec))
                    {
                        DirectoryInfo dir = new DirectoryInfo(d.FullName + "\\" + strRec);

                        foreach (FileInfo file in dir.GetFiles())
                        {
                            if (file.Extension == ".$info")
                            {
                                StreamReader sr = new StreamReader(file.FullName, System.Text.Encoding.UTF8, true, 512);
                                fname = sr.ReadLine(); // $name
                                oname = sr.ReadLine(); // origin name
                                path = sr.ReadLine();  // origin path
                                timeval = Convert.ToInt64(sr.ReadLine());
                                sr.Close();

                                // Emptying deletes both the stored file named on the first line
                                // and the record itself.
                                if (empty) // empty or reset the recycle-bin
                                {
                                    new FileInfo(file.DirectoryName + "\\" + fname).Delete();
                                    file.Delete();
                                }
                                else // refresh
                                {
                                    FileInfo fileinfo = new FileInfo(file.DirectoryName + "\\" + fname);
                                    // Each row adds, after the original name, the original path,
                                    // size, delete date, attributes, bin folder and stored name.
                                    // The last two are the data needed to find the stored file
                                    // again.
                                    item = new MultiListViewItem(oname, theListView);
                                    item.SubItems.Add(path);
                                    item.SubItems.Add(fileinfo.Length.ToString("N0", Config.DirNumberFormat));
                                    item.SubItems.Add(new DateTime(timeval).ToString(Language.GetDateTimeFormat));

                                    string str = "";
                                    CreateAttrStr(fileinfo.Attributes, ref str);
                                    item.SubItems.Add(str);
                                    item.SubItems.Add(file.DirectoryName + "\\");
                                    item.SubItems.Add(fname);

                                    theListView.Items.Add(item);

                                    theListView.theHeaderBar.NumberFile++;
                                }
                            }
                        }
                    }
                }
            }

            // After emptying, the other panes are told through the folder event. The pane that
            // emptied is skipped there through IndexRecycle.
            if (empty)
            {
                VELRETOREventClass.EventFolderModifiedFire(TextRecycle, true);
            }
            theListView.theHeaderBar.Invalidate();
            theListView.theItemArea.RefreshItemControl();
        }

        /// <summary>
        /// Re-fills the current folder with no file or folder to focus afterwards.
        /// </summary>
        public void RefreshListView()
        {
            strTempFile = "";
            strPrevDir = "";
            StartFillListView();
        }

        /// <summary>
        /// Rereads only the attribute text of one row and redraws that row. Rows not in the list,
        /// rows with fewer than five sub-items, and any I/O error leave it unchanged.
        /// </summary>
        private void RefreshListViewItem(MultiListViewItem mItem)
        {
            int nr = theListView.Items.IndexOf(mItem);

            if (nr!=-1 && mItem.SubItems.Count >= 5)
            {
                try
                {
                    FileInfo fi = new FileInfo(Folder + Trim(mItem));

                    String str = "";
                    CreateAttrStr(fi.Attributes, ref str);

                    mItem.SubItems[4] = str;
                    theListView.Items[nr].SubItems[4] = str;

                    theListView.theItemArea.InvalidateItem(mItem);
                }
                catch { }
            }
        }

        /// <summary>
        /// Re-fills while keeping the given entry focused. An existing directory makes its parent
        /// the folder and its name strPrevDir, so "C:\Data\Sub\" lists "C:\Data\" with "Sub"
        /// focused. Other paths go to RefreshListView, which handles files. "" is a plain refresh.
        /// </summary>
        public void RefreshListViewGoFolder(string tempfolder)
        {
            if (tempfolder == "")
            {
                RefreshListView();
                return;
            }
        
            DirectoryInfo di = new DirectoryInfo(tempfolder);
            if (di.Exists)
            {
                strPrevDir = di.Name;
                strPrevDir = strPrevDir.Replace("\\", "");
                if (di.Parent != null) 
                {
                    tempfolder = di.Parent.FullName;
                }
                else
                {
                    tempfolder = "\\"; 
                }

                if (tempfolder.LastIndexOf("\\") != tempfolder.Length - 1)
                {
                    tempfolder += "\\";
                }
            }
            RefreshListView(tempfolder);
        }

        /// <summary>
        /// Changes folder and re-fills. strPrevDir is kept, except on "", so a hint from
        /// RefreshListViewGoFolder survives. A file path lists its folder and focuses the file
        /// through strTempFile. A missing folder re-fills the current one unchanged.
        /// </summary>
        public void RefreshListView(string tempfolder)
        {
            strTempFile = "";

            if (tempfolder == "")
            {
                strPrevDir = "";
                StartFillListView();
                return;
            }

            FileInfo fi = new FileInfo(tempfolder);
            if (fi.Exists)
            {
                tempfolder = fi.DirectoryName;
                strTempFile = fi.Name;
            }
            
            DirectoryInfo di = new DirectoryInfo(tempfolder);

            if (di.Exists)
            {
                // check if the last letter is not a backslash
                if (tempfolder.Length > 0 && tempfolder[tempfolder.Length - 1] != '\\')
                {
                    tempfolder += "\\";
                }

                fFolder = tempfolder;

                Text = ResourceMain.miDirectory + ": " + fFolder;

                // Also moves the watcher to the new folder through the Comment setter.
                Comment = fFolder;

                StartFillListView();
            }
            else
            {
                StartFillListView();
            }
        }
       
        #endregion

        protected void ResetMouseDownStatus()
        {
            if (theListView != null && theListView.theItemArea != null)
            {
                theListView.theItemArea.ResetMouseDown();
            }
        }
               
        /// <summary>
        /// Full path of the entry to focus once the selected rows are gone. It takes the first
        /// unselected row at or after the focus, else the nearest one before it, else row 0. With
        /// rows 2 to 5 selected and focus on 2, it gives row 1. The "[..]" row gives "".
        /// </summary>
        public string FindNextFocusedName()
        {
            int index = theListView.Items.IndexOf(TheListView.FocusedItem);
            int i = 0;

            for (i = index; i < TheListView.Items.Count;i++)
            {
                if ( !theListView.Items[i].Selected )
                {
                    break;
                }
            }

            if (i > TheListView.Items.Count - 1)
            {
                for (i = index; i>=0; i--)
                {
                    if ( !theListView.Items[i].Selected )
                    {
                        break;
                    }
                }
            }
            if (i<0)
            {
                i = 0;
            }

            String s="";

            if ((theListView.Items[i] == null) ||  (theListView.Items[i].Text == TextFolderStr))
            {
                s = "";
            }
            else
            {
                s = Folder + Trim(theListView.Items[i]);
            }

            return s;
        }

        /// <summary>
        /// Appends four characters in the order a, s, h, r, with "-" for each missing flag, so
        /// Archive plus ReadOnly gives "a--r". Callers pass an empty string because the text is
        /// appended.
        /// </summary>
        public void CreateAttrStr(System.IO.FileAttributes fi, ref string str)
        {
            // Archive
            CreateAttrStrSub(fi, ref str, 'a', System.IO.FileAttributes.Archive);
            // System
            CreateAttrStrSub(fi, ref str, 's', System.IO.FileAttributes.System);
            // Verbogen
            CreateAttrStrSub(fi, ref str, 'h', System.IO.FileAttributes.Hidden);
            // Schreibgesch?tzt
            CreateAttrStrSub(fi, ref str, 'r', System.IO.FileAttributes.ReadOnly);
        }

        private void CreateAttrStrSub(System.IO.FileAttributes fi, ref string str, char ch, System.IO.FileAttributes fa)
        {
            if ((fi & fa) == fa)
            {
                str += ch;
            }
            else
            {
                str += '-';
            }
        }

        /// <summary>
        /// Passes on button clicks from the list view to listeners of this pane.
        /// </summary>
        public event ButtonClickEvent ButtonClickEventValue;

                private void ButtonClickFire(object sender, EventArgs e)
              {
                    if (ButtonClickEventValue != null)
                    {
                            ButtonClickEventValue(sender, e);
                    }
            }

        /// <summary>
        /// True only while the recycle view is shown, because RefreshRecycled sets fFolder to the
        /// bin name.
        /// </summary>
        public bool RecycleFolderOpen
        {
            get
            {
                return ((fFolder.Length == strRecycle.Length) && (fFolder == strRecycle));
            }
        }


        #region Watcher

        /// <summary>
        /// A null sender re-enables watcher events after an 80 ms pause and a message pump. Any
        /// other sender turns them off, for example while another part of the program changes
        /// files.
        /// </summary>
        void VELRETOREventClass_EventFileChangedStop(object sender, EventArgs e)
        {
            bool state = false;
            if (sender == null)
            {
                state = true;
                Thread.Sleep(80);
                Application.DoEvents(); 
            }
          
            if (watcher != null)
            {
               watcher.EnableRaisingEvents = state;
            }
        }

        /// <summary>
        /// Ein Element wurde ins Verzeichnis geschrieben (kopiert))
        /// </summary>
        private void Watcher_Created(object sender, FileSystemEventArgs e)
        {
            // Watcher events arrive on a worker thread, so BeginInvoke queues the refresh on the
            // UI thread without waiting. Events from the folder in strSavePathDest, and events
            // while the form is not Opened, are ignored.
            bool skip = false;
            if (strSavePathDest != null)
            {
                skip = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
            }

            if (!skip)
            {
                if (Opened)
                {
                    BeginInvoke(new ThreadStart(RefreshListView));
                }
            } 
            
        }

        /// <summary>
        /// Ein Element wurde in diesem Verzeichnis umbenannt
        /// </summary>
        private void Watcher_Renamed(object sender, RenamedEventArgs e)
        {
            // Same skip rule and queued refresh as Watcher_Created.
            bool skip = false;
            if (strSavePathDest != null)
            {
                skip = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
            }

            if (!skip)
            {
                if (Opened)
                {
                    BeginInvoke(new ThreadStart(RefreshListView));
                }
            }
        }

        /// <summary>
        /// Ein Element wurde im Verzeichnis gelöscht
        /// </summary>
        private void Watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            // Same skip rule and queued refresh as Watcher_Created.
            bool skip = false;
            if (strSavePathDest != null)
            {
                skip = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
            }

            if (!skip)
            {
                if (Opened)
                {
                    BeginInvoke(new ThreadStart(RefreshListView));
                }
            }
        }

        /// <summary>
        /// Ein Element wurde im Verzeichnis geändert 
        /// </summary>
        private void Watcher_OnChanged(object source, FileSystemEventArgs e)
        {
            bool skip = false;
            if (strSavePathDest != null)
            {
                skip = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
            }
        }

        #endregion

        /// <summary>
        /// Scrolls the list by the wheel amount before the base handling runs.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            theListView.ScrollWheel(Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        /// <summary>
        /// Reacts to folder changes announced by other code. existedFront tells whether the folder
        /// existed before the change.
        /// </summary>
        private void VELRETOREventClass_EventFolderModified(string foldername, bool existedFront)
        {
            try
            {
                // A null name means a global change. With existedFront, cached recycle counters
                // whose key has the USB disc name at index 1, right after the leading backslash,
                // are dropped. The loop runs backwards so RemoveAt does not skip entries. Then the
                // pane goes to "\" if it is at the root or its folder is gone.
                if (foldername == null && Opened)
                {
                    try
                    {
                        if (existedFront && listrecycled != null && listrecycled.Count > 0 && strDiscUsb.Length > 0)
                        {
                            for (int i = listrecycled.Count - 1; i > -1; i--)
                            {
                                if (listrecycled.Keys[i].IndexOf(strDiscUsb) == 1)
                                {
                                    listrecycled.RemoveAt(i);
                                }
                            }
                        }
                    }
                    catch { }

                    if (fFolder == TextBackslash)
                    {
                        RefreshListView("\\");
                    }
                    else if (!new DirectoryInfo(fFolder).Exists)
                    {
                        RefreshListView("\\");
                    }
                    return;
                }

                if (foldername == null || foldername == "")
                {
                    return;
                }

                // the recycle bin is shown in this window
                if ((foldername.Length == TextRecycle.Length) && (foldername == TextRecycle) &&
                    (foldername.Length == Folder.Length) && (foldername == Folder))
                {
                    if (IndexRecycle != Index)
                    {
                        RefreshRecycled(TextRecycle, false);
                    }
                    return;
                }

                DirectoryInfo di = new DirectoryInfo(foldername);
                bool exists = di.Exists;
                string parentPath = "\\";

                if (di.Parent != null)
                {
                    parentPath = di.Parent.FullName;
                }

                if (parentPath.LastIndexOf("\\") != parentPath.Length - 1)
                {
                    parentPath += "\\";
                }

                // A change to a direct child of the current folder. A folder that still exists, or
                // a new one, re-fills while keeping focus. A removed folder only has its "[Name]"
                // row taken out, and focus moves to the next row or, at the end, the previous one.
                if (parentPath == Folder)
                {
                    if (existedFront)
                    {
                        if (exists)
                        {
                            RefreshListViewGoFolder(FocusedFile);
                        }
                        else
                        {
                            string dirName = di.Name;
                            for (int i = 0; i < theListView.Items.Count; i++)
                            {
                                if (theListView.Items[i].Text == "[" + dirName + "]")
                                {
                                    if (theListView.Items[i].Focused)
                                    {
                                        if (i + 1 >= theListView.Items.Count)
                                        {
                                            if (i > 0)
                                            {
                                                theListView.Items[i - 1].Focused = true;
                                            }
                                        }
                                        else
                                        {
                                            theListView.Items[i + 1].Focused = true;
                                        }
                                    }
                                    theListView.Items.RemoveAt(i);
                                    theListView.theItemArea.RefreshItemControl();
                                    break;
                                }
                            }
                        }
                    }
                    else if (exists)
                    {
                        RefreshListViewGoFolder(FocusedFile);
                    }
                }
                else
                {
                    // Deleting the current folder or one of its ancestors sends the pane to the
                    // "\" root.
                    if (existedFront && !exists && Folder.IndexOf(foldername) == 0)
                    {
                        RefreshListView("\\");
                    }

                    // A new folder deeper inside the current one. The loop climbs to the ancestor
                    // that is a direct child of Folder and re-fills only if that child is not
                    // listed yet. For Folder "C:\A\" and new "C:\A\B\C", it climbs past "C", stops
                    // at "B" and checks for "[B]".
                    if (!existedFront && exists)
                    {
                        bool bRefresh = false;
                        if (foldername.IndexOf(Folder) == 0)
                        {
                            string subName = "";
                            while (di.Parent != null)
                            {
                                subName = di.Name;
                                if (di.Parent != null)
                                {
                                    parentPath = di.Parent.FullName;
                                    di = di.Parent;
                                }

                                if (parentPath.LastIndexOf("\\") != parentPath.Length - 1)
                                {
                                    parentPath += "\\";
                                }

                                if (parentPath.Length < Folder.Length)
                                {
                                    break;
                                }

                                if (parentPath == Folder)
                                {
                                    bRefresh = true;
                                    for (int i = 0; i < theListView.Items.Count; i++)
                                    {
                                        if ("[" + subName + "]" == theListView.Items[i].Text)
                                        {
                                            bRefresh = false;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                        if (bRefresh)
                        {
                            RefreshListViewGoFolder(FocusedFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are both logged and shown in a message box.
                string error = Config.GetMemoryException(ex);
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, error);
                VELRETORMessageBox.Show(this, error);
            }
        }

        /// <summary>
        /// Reacts to file changes announced by other code, but only when the file's folder equals
        /// the current folder as an exact, case-sensitive string.
        /// </summary>
        private void VELRETOREventClass_EventFileModified(string filename, bool existedFront)
        {
            FileInfo fi = new FileInfo(filename);
            string dirName = fi.DirectoryName;

            if (dirName.LastIndexOf("\\") != dirName.Length - 1)
            {
                dirName += "\\";
            }

            if (dirName == Folder)
            {
                if (fi.Exists)
                {
                    // A known existing file is updated in place. The row is matched by text plus
                    // extension against the file name, and its size, date and attributes are
                    // rewritten. If no row matches, the list is re-filled; a new file or a deleted
                    // file also re-fills while keeping focus.
                    if (existedFront)
                    {
                        string itemName = "";
                        int i = -1;

                        for (i = 0; i < theListView.Items.Count; i++)
                        {
                            itemName = theListView.Items[i].Text;
                            if (theListView.Items[i].SubItems.Count > 1)
                            {
                                itemName += theListView.Items[i].SubItems[1];
                            }

                            if (fi.Name == itemName)
                            {
                                // Pads the row's sub-item list so the size and date cells can be
                                // written.
                                for (int j = 0; j < 4; j++)
                                {
                                    if (j + 1 > theListView.Items[i].SubItems.Count)
                                    {
                                        theListView.Items[i].SubItems.Add("");
                                    }
                                }

                                theListView.Items[i].SubItems[2] = fi.Length.ToString("N0", Config.DirNumberFormat);
                                theListView.Items[i].SubItems[3] = fi.LastWriteTime.ToString(Language.GetDateTimeFormat);

                                string str = "";
                                CreateAttrStr(fi.Attributes, ref str);
                                theListView.Items[i].SubItems[4] = str;

                                // Invoke runs the redraw on the UI thread and waits for it,
                                // whichever thread raised the event.
                                Invoke(new InvalidateItemDelegate(PerformInvalidateItem), new object[] { theListView.Items[i] });
                                break;
                            }
                        }

                        if (i == theListView.Items.Count)
                        {
                            RefreshListViewGoFolder(FocusedFile);
                            return;
                        }
                    }
                    else
                    {
                        RefreshListViewGoFolder(FocusedFile);
                        return;
                    }
                }
                else if (existedFront)
                {
                    RefreshListViewGoFolder(FocusedFile);
                }
            }
        }

        private void PerformInvalidateItem(MultiListViewItem item)
        {
            // Skips the redraw once the form is disposed.
            if (!DisposedForm)
            {
                theListView.theItemArea.InvalidateItem(item);
            }
        }

        private void theListView_ItemDoubleClick(MultiListViewItem item)
        {
            // Raises the form's DoubleClick with null arguments, then calls the overridable
            // per-item hook.
            OnDoubleClick(null);
            ItemDoubleClick(item);
        }

        /// <summary>
        /// Empty hook for subclasses that act on a double-clicked row.
        /// </summary>
        public virtual void ItemDoubleClick(MultiListViewItem item)
        {
        }

        private void theListView_ButtonClickEventValue(object sender, EventArgs e)
        {
            ButtonClickFire(sender, e);
        }

        private void theListView_Click(object sender, EventArgs e)
        {
            // Passes a list click on as the form's own Click event.
            OnClick(e);
        }

        private void DirectoryWnd_Activated(object sender, EventArgs e)
        {
        }

        private void theListView_KeyDown(object sender, KeyEventArgs e)
        {
        }

        public Point GetmousePoint
        {
            get
            {
                return mousePoint;
            }
        }

        private void theItemArea_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse events that belong to a touch pan are not passed on to the form.
            if (theListView != null && theListView.theItemArea != null && theListView.theItemArea.GetTouchMoved)
            {
                return;
            }

            OnMouseUp(e);
        }

        private void theItemArea_MouseMove(object sender, MouseEventArgs e)
        {
            if (theListView != null && theListView.theItemArea != null && theListView.theItemArea.GetTouchMoved)
            {
                return;
            }

            OnMouseMove(e);
        }

        private void theItemArea_MouseDown(object sender, MouseEventArgs e)
        {
            if (theListView != null && theListView.theItemArea != null && theListView.theItemArea.GetTouchMoved)
            {
                return;
            }

            // Shifts the point from item-area coordinates to form coordinates by adding the
            // caption bar and header heights. For example, e.Y 30 with a 24-pixel caption and
            // 20-pixel header gives 74.
            int offsetY = 0;
            if (captionBar != null)
            {
                offsetY = captionBar.Height;
            }

            if (theListView != null && theListView.theHeaderBar != null)
            {
                offsetY += theListView.theHeaderBar.Height;
            }

            mousePoint = new Point(e.X, e.Y + offsetY);
            OnMouseDown(e);
        }

        private void theItemArea_TouchDown(object sender, TouchEventArgs e)
        {
            if (theListView != null && theListView.theItemArea != null && theListView.theItemArea.GetTouchMoved)
            {
                return;
            }

            // PointToClient treats the touch location as screen coordinates and turns it into form
            // coordinates.
            mousePoint = PointToClient(e.Location);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit Dispose, then lets the base form
            // release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: DPI scaling based on 96 dpi, a 638 by 455 client area, placed at the
        /// origin.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DirectoryWnd";
            this.ResumeLayout(false);
        }
    }
        #endregion
}
