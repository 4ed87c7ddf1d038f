/*
 * Runs a file-manager pane that shows one folder in a MultiListView and handles navigation,
 * sorting, attribute toggling, copying and refreshing. Listings come from one of two paths.
 * InitFillListView fills the list synchronously on the UI thread. RefreshListView starts a
 * FillListViewClass worker, and that worker ends in PerformRefreshItemControl through the
 * RefreshItemControl delegate. Both paths read the shared fields fFolder, strPrevDir and
 * strTempFile, which choose the folder to list and the item to focus afterwards. Item names are
 * turned back into paths by Trim, which relies on the row layout that both fill paths produce.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using TelmeDor;

namespace TelmeDor {
  public class DirectoryWnd : VELRETORForm {

    // ------------------- Folder -------------------

    private const string dirstring = "<DIR>";
    private const string folderstr = "[..]";
    private const string backslash = "\\";

    private FillListViewClass fClass;
    private Thread tFill;

    // ------------------- Sort -------------------
    public DirectoryWnd LeftMainWnd;
    public DirectoryWnd RightMainWnd;

    private int oldWidth = 0;
    private int oldHeight = 0;

    /// <summary>
    /// Passed to the DirectoryComparer and FileComparer in both fill paths. The SortBy and Increase
    /// setters relist the folder only when the value actually changes.
    /// </summary>
    private SortByClass.SortBy fSortBy;
    private bool fIncrease = true;

    // ------------------- FileCopy -------------------

    public VELRETORCopyForm theCopyForm;
    public CopyClass theCopyClass = null;

    // ------------------- Attribute -------------------

    private FileAttributes secFileAttrib;

    /// <summary>
    /// Set only through SetSecurity. Values above 2 are stored as 3.
    /// </summary>
    private byte security = 0; // 0=lofe 1=lofeq 2=user 3=system

    // ------------------- Disk -------------------

    private UInt64 freeBytesAvail;
    private UInt64 totalNumOfBytes;
    private UInt64 totalNumOfFreeBytes;

    /// <summary>
    /// Rebuilds secFileAttrib from a mask of six attributes, and each higher level clears more
    /// flags with XOR. Level 0 keeps all six, level 1 drops System, level 2 also drops Hidden, and
    /// level 3 also drops Archive and ReadOnly, which leaves Normal|Compressed.
    /// </summary>
    public void SetSecurity(byte bSecurity) {
      switch (bSecurity) {
        case 0: // life
          security = 0;
          break;
        case 1: // life-e
          security = 1;
          break;
        case 2: // user
          security = 2;
          break;
        default: // system
          security = 3;
          break;
      }

      secFileAttrib = FileAttributes.ReadOnly
        | FileAttributes.Hidden
        | FileAttributes.System
        | FileAttributes.Archive
        | FileAttributes.Normal
        | FileAttributes.Compressed;

      if (security > 0) {
        secFileAttrib = secFileAttrib ^ FileAttributes.System;
        if (security > 1) {
          secFileAttrib = secFileAttrib ^ FileAttributes.Hidden;
          if (security > 2) {
            secFileAttrib = secFileAttrib ^ FileAttributes.Archive;
            secFileAttrib = secFileAttrib ^ FileAttributes.ReadOnly;
          }
        }
      }
    }

    public override Font Font {
      get {
        return base.Font;
      }
      set {
        base.Font = value;
        // Keeps the embedded list view's font in step with the form's font.
        theListView.Font = value;
      }
    }

    public FileAttributes GetFileAttributes {
      get {
        return secFileAttrib;
      }
    }

    public byte GetSecurity {
      get {
        return security;
      }
    }

    // ----------
    // properties
    // ----------

    public string GetDirString {
      get {
        return dirstring;
      }
    }

    public string Folder {
      get {
        return fFolder;
      }
    }

    public string TextBackslash {
      get {
        return backslash;
      }
    }

    public string TextFolderStr {
      get {
        return folderstr;
      }
    }

    public string TextRecycle {
      get {
        return strRecycle;
      }
    }

    public string TextPrevDir {
      get {
        return strPrevDir;
      }
    }

    public string TextTempFile {
      get {
        return strTempFile;
      }
    }

    public MultiListView TheListView {
      get {
        return theListView;
      }
    }

    public UInt64 DiskFreeSpace {
      get {
        return totalNumOfFreeBytes;
      }
    }


    // ----------
    // item get\set
    // ----------

    public MultiListViewItem FocusedItem {
      get {
        return theListView.FocusedItem;
      }
      set {
        theListView.FocusedItem = value;
      }
    }

    // ------------
    // focused cast
    // ------------

    public void FocusedItemDown(object sender, EventArgs e) {
      // vom foreign
      if (this.Activ) {
        theListView.FocusedItemDown();
      }
    }

    public void FocusedItemUp(object sender, EventArgs e) {
      // vom foreign
      if (this.Activ) {
        theListView.FocusedItemUp();
      }
    }

    public SortByClass.SortBy SortBy {
      get {
        return fSortBy;
      }
      set {
        if (fSortBy != value) {
          fSortBy = value;
          RefreshListView();
        }
      }
    }

    public bool Increase {
      get {
        return fIncrease;
      }
      set {
        if (fIncrease != value) {
          fIncrease = value;
          RefreshListView();
        }
      }
    }

    /// <summary>
    /// Toggles attr on the focused entry. If every bit of attr is already set, they are all
    /// cleared, otherwise they are all set. The entry is tried as a directory first and then as a
    /// file. It returns false when nothing is focused, or after showing the exception message when
    /// the change fails.
    /// </summary>
    public bool SetAttributes(FileAttributes attr) {
      // false bei Abbruch oder Fehler
      if (FocusedName != "") {
        DirectoryInfo di = new DirectoryInfo(fFolder + "\\" + FocusedName);
        // At the root "\" the extra separator is left out, so the path doesn't begin with a double
        // backslash.
        if (fFolder == "\\") {
          di = new DirectoryInfo(fFolder + FocusedName);
        }
        try {
          if (di.Exists) {
            if ((di.Attributes & attr) == attr)
              di.Attributes = di.Attributes & ~attr;
            else
              di.Attributes = di.Attributes | attr;
          } else {
            FileInfo fi = new FileInfo(fFolder + "\\" + FocusedName);
            if (fFolder == "\\") {
              fi = new FileInfo(fFolder + FocusedName);
            }
            if ((fi.Attributes & attr) == attr)
              fi.Attributes = fi.Attributes & ~attr;
            else
              fi.Attributes = fi.Attributes | attr;
          }
          // Redraws only the attribute column of the focused row, not the whole list.
          RefreshListViewItem(FocusedItem);
          return true;
        } catch (Exception ex) {
          VELRETORMessageBox.Show(this, ex.Message);
          return false;
        }
      } else
        return false;
    }

    public string FocusedName {
      get {
        if (theListView.FocusedItem == null) {
          return "";
        } else {
          return this.Trim(theListView.FocusedItem);
        }
      }
    }

    public string FocusedFile {
      get {
        // The "[..]" row and a missing focus both give an empty path.
        if (theListView.FocusedItem == null || theListView.FocusedItem.Text == folderstr) {
          return "";
        } else {
          if (this.Folder == "\\") {
            return this.Folder + this.Trim(theListView.FocusedItem);
          } else {
            return this.Folder + "\\" + this.Trim(theListView.FocusedItem);
          }
        }
      }
    }

    public DirectoryWnd OtherWindow {
      get {
        // The window whose Index is 0 is paired with RightMainWnd. Every other index is paired
        // with LeftMainWnd.
        if (this.Index == 0) {
          return this.RightMainWnd;
        } else {
          return this.LeftMainWnd;
        }
      }
    }


    /// <summary>
    /// Refuses to copy the "[..]" row. Otherwise CopyClass.DoWork runs on its own thread, Sleep(0)
    /// yields so that thread can start, and the result comes from the progress form's ShowProcess.
    /// </summary>
    public bool CopyBreakable(string src, string dest, bool move) {
      if (src == folderstr) {
        return false;
      }

      theCopyForm = new VELRETORCopyForm(this, src, dest, move);
      theCopyClass = new CopyClass(src, dest, theCopyForm);

      Thread t = new Thread(theCopyClass.DoWork);
      t.Start();
      Thread.Sleep(0);

      return theCopyForm.ShowProcess();
    }

    /// <summary>
    /// Works the same as the overload above, but passes the explicit file names to CopyClass and
    /// runs the copy thread at below-normal priority.
    /// </summary>
    public bool CopyBreakable(string src, string dest, bool move, string[] filenameArray) {
      if (src == folderstr) {
        return false;
      }

      theCopyForm = new VELRETORCopyForm(this, src, dest, move);
      theCopyClass = new CopyClass(src, dest, theCopyForm, filenameArray);

      Thread t = new Thread(theCopyClass.DoWork);
      t.Priority = ThreadPriority.BelowNormal;
      t.Start();
      Thread.Sleep(0);

      return theCopyForm.ShowProcess();
    }

    // ------------
    // refresh
    // ------------

    public delegate void RefreshItemControlDelegate(int focusedIndex);

    /// <summary>
    /// Set in the constructor to PerformRefreshItemControl. The FillListViewClass worker calls it
    /// through Invoke, so it must already be assigned before any background fill starts.
    /// </summary>
    public RefreshItemControlDelegate RefreshItemControl;

    /// <summary>
    /// Finishes a background fill on the UI thread. It clamps the index, clears focus on every row
    /// and then focuses one row, repaints the item area, and reloads the disk-space figures. If
    /// GetDiskFreeSpaceEx fails, all three figures are shown as 0.
    /// </summary>
    private void PerformRefreshItemControl(int focusedIndex) {
      if (focusedIndex > theListView.Items.Count - 1) focusedIndex = theListView.Items.Count - 1;
      if (theListView.Items.Count != 0) {
        for (int i = 0; i < theListView.Items.Count; i++) {
          theListView.Items[i].Focused = false;
        }
        theListView.Items[focusedIndex].Focused = true;
      } 

      theListView.theItemArea.RefreshItemControl();

      if (!WinCEAPI.GetDiskFreeSpaceEx(fFolder, out freeBytesAvail, out totalNumOfBytes, out totalNumOfFreeBytes)) {
        theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
        theListView.theHeaderBar.NumberOfBytesTotal = 0;
        theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
        theListView.theHeaderBar.Invalidate();
      } else {
        theListView.theHeaderBar.NumberOfBytesFreeAvail = freeBytesAvail;
        theListView.theHeaderBar.NumberOfBytesTotal = totalNumOfBytes;
        theListView.theHeaderBar.NumberOfBytesTotalFree = totalNumOfFreeBytes;
        theListView.theHeaderBar.Invalidate();
      }

      // Matches the SuspendLayout in RefreshListView and puts back the default cursor after the
      // wait cursor set in StartFillListView.
      this.ResumeLayout(false);
      Cursor.Current = Cursors.Default;
    }



    /// <summary>
    /// Empties the list, tells a worker that is still running to stop, and starts a new worker on a
    /// snapshot of the current folder and focus targets.
    /// </summary>
    private void StartFillListView() {
      theListView.Items.Clear();
      if (fClass != null) {
        if (fClass.WorkRun) {
          fClass.WorkBreak = true;
        }
      }

      // The new worker copies strPrevDir and strTempFile now, so later changes to those fields
      // don't affect this listing.
      fClass = new FillListViewClass(this, fFolder);
      if (tFill != null) {
        tFill = new Thread(fClass.DoWork);
      } else {
        tFill = new Thread(fClass.DoWork);
        tFill.Priority = ThreadPriority.BelowNormal;
      }
      tFill.Start();
      Thread.Sleep(0);

      Cursor.Current = Cursors.WaitCursor;
    }

    /// <summary>
    /// Fills the list synchronously for the starting path. If the path doesn't exist, its parent
    /// directory is listed instead.
    /// </summary>
    public void InitFillListView(string initPathName) {
      fFolder = initPathName;
      DirectoryInfo theFolderInfo = new DirectoryInfo(fFolder);
      if (theFolderInfo.Exists) {
        fFolder = theFolderInfo.FullName;
      } else {
        fFolder = theFolderInfo.Parent.FullName;
      }
      Cursor.Current = Cursors.WaitCursor;

      FillListView();
      Cursor.Current = Cursors.Default;
      this.Text = ResourceDirectory.miDirectory + ": " + fFolder;
    }


    // ----------
    // auflistung
    // ----------

    private void FillListView() {
      Cursor.Current = Cursors.WaitCursor;
      DirectoryInfo dirInfo = new DirectoryInfo(fFolder);
      fFolder = dirInfo.FullName;
      if (!WinCEAPI.GetDiskFreeSpaceEx(fFolder, out freeBytesAvail, out totalNumOfBytes, out totalNumOfFreeBytes)) {
        theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
        theListView.theHeaderBar.NumberOfBytesTotal = 0;
        theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
        theListView.theHeaderBar.Invalidate();
      } else {
        theListView.theHeaderBar.NumberOfBytesFreeAvail = freeBytesAvail;
        theListView.theHeaderBar.NumberOfBytesTotal = totalNumOfBytes;
        theListView.theHeaderBar.NumberOfBytesTotalFree = totalNumOfFreeBytes;
        theListView.theHeaderBar.Invalidate();
      }

      DirectoryInfo[] directoryInfo;
      FileInfo[] fileInfo;
      try {
        directoryInfo = dirInfo.GetDirectories();
        fileInfo = dirInfo.GetFiles();
      } catch {
        // On a read failure the last path segment is cut off and the listing is tried again, for
        // example "\Storage\Docs" becomes "\Storage", which in turn becomes "\". It stops only
        // when the path has no backslash at all.
        int ind = fFolder.LastIndexOf("\\");
        if (ind > -1) {
          if (ind == 0) {
            fFolder = "\\";
          } else {
            fFolder = fFolder.Substring(0, ind);
          }
          FillListView();
          Cursor.Current = Cursors.Default;
          return;
        } else {
          directoryInfo = null;
          fileInfo = null;
        }
      }

      if (directoryInfo != null) {
        Array.Sort(directoryInfo, new DirectoryComparer(fSortBy, fIncrease));
      }
      if (fileInfo != null) {
        Array.Sort(fileInfo, new FileComparer(fSortBy, fIncrease));
      }

      MultiListViewItem mItem;
      // Stays at 0, which is the "[..]" row or the first entry, unless strPrevDir or strTempFile
      // matches an entry.
      int focusedIndex = 0;

      if (fFolder != "\\") {
        theListView.Items.Add(new MultiListViewItem(folderstr, theListView));
      }

      if (directoryInfo != null) {
        foreach (DirectoryInfo dir in directoryInfo) {
          if (dir.Name != strRecycle) {
            mItem = new MultiListViewItem("[" + dir.Name + "]", theListView);
            mItem.SubItems.Add(" ");
            mItem.SubItems.Add(dirstring);
            mItem.SubItems.Add(dir.LastWriteTime.ToString(Language.GetDateTimeFormat));
            string strAttr = "";
            CreateAttrStr(dir.Attributes, ref strAttr);
            mItem.SubItems.Add(strAttr);
            theListView.Items.Add(mItem);
            if (strPrevDir != "") {
              if (dir.Name == strPrevDir) {
                focusedIndex = theListView.Items.IndexOf(mItem);
              }
            }
          }
        }
      }

      if (fileInfo != null) {
        foreach (FileInfo file in fileInfo) {
          mItem = new MultiListViewItem(Path.GetFileNameWithoutExtension(file.FullName), theListView);
          mItem.SubItems.Add(file.Extension);
          mItem.SubItems.Add(file.Length.ToString());
          mItem.SubItems.Add(file.LastWriteTime.ToString(Language.GetDateTimeFormat));
          string strAttr = "";
          CreateAttrStr(file.Attributes, ref strAttr);
          mItem.SubItems.Add(strAttr);
          theListView.Items.Add(mItem);
          if (strTempFile != "") {
            if (file.Name == strTempFile) {
              focusedIndex = theListView.Items.IndexOf(mItem);
            }
          }
        }
      }

      if (focusedIndex > theListView.Items.Count - 1) focusedIndex = theListView.Items.Count - 1;
      if (theListView.Items.Count != 0) {
        theListView.Items[focusedIndex].Focused = true;
      }
      Cursor.Current = Cursors.Default;
    }



    /// <summary>
    /// Resizes the list view to fill the client area, and only when the window size really changes.
    /// Base OnResize is skipped when the size is the same.
    /// </summary>
    protected override void OnResize(EventArgs e) {
      if ((oldWidth != this.Width) || (oldHeight != this.Height)) {
        oldWidth = this.Width;
        oldHeight = this.Height;
        this.theListView.Size = this.ClientSize;
        base.OnResize(e);
      }
    }

    protected override void OnLoad(EventArgs e) {
      // The width is the text "W" plus the Size caption, measured in the list font, with one pixel
      // added on each side.
      int w = Convert.ToInt32(1 + this.theListView.CreateGraphics().MeasureString("W" + ResourceDirectory.miSize, this.theListView.Font).Width + 1);
      // Header button 2 is the Size column. It is only ever made wider, never narrower.
      if (this.theListView.theHeaderBar.buttons.Count > 2) {
        if (this.theListView.theHeaderBar.buttons[2].Width < w) {
          this.theListView.theHeaderBar.buttons[2].Width = w;
        }
      }
      base.OnLoad(e);
    }

    private void theListView_WindowActivated(object sender, EventArgs e) {
    }

    private void theListView_GotFocus(object sender, EventArgs e) {
    }

    /// <summary>
    /// Turns a row back into a file-system name. A directory row "[Docs]", which has "&lt;DIR&gt;"
    /// at sub-item 2, becomes "Docs". A file row joins its text and extension, so "report" and
    /// ".txt" give "report.txt". Rows with fewer than three sub-items give "".
    /// </summary>
    public string Trim(MultiListViewItem item) {
      if (item.SubItems.Count < 3) {
        return "";
      }
      if (item.SubItems[2] == dirstring) {
        return item.Text.Substring(1, item.Text.Length - 2);
      } else {
        return item.Text + item.SubItems[1];
      }
    }

    /// <summary>
    /// Navigates into the activated directory, or up a level for "[..]". When going up, strPrevDir
    /// is set to the folder just left so that it gets focus in the parent listing.
    /// </summary>
    public void theListView_ItemActivate(MultiListViewItem item) {
      if (item != null) {
        string newFolder = fFolder;
        strPrevDir = "";
        if (item.Text != folderstr) {
          string name = Trim(item);
          if (fFolder == "\\") {
            newFolder += name;
          } else {
            newFolder = newFolder + "\\" + name;
          }
          newFolder = new DirectoryInfo(newFolder).FullName;
        } else {
          DirectoryInfo current = new DirectoryInfo(fFolder);
          if (current.Parent != null) {
            newFolder = current.Parent.FullName;
          } else {
            newFolder = current.FullName;
          }
          // For example, fFolder "\Storage\Docs" with parent "\Storage" leaves "\Docs", and once
          // the leading backslash is removed that becomes "Docs".
          int pos = fFolder.IndexOf(newFolder);
          if (pos != -1) {
            pos += newFolder.Length;
            strPrevDir = fFolder.Substring(pos, fFolder.Length - pos);
            if (strPrevDir.IndexOf("\\") == 0) {
              strPrevDir = strPrevDir.Substring(1);
            }
            if (strPrevDir.IndexOf("\\") == 0) {
              strPrevDir = strPrevDir.Substring(1);
            }
          }
        }
        // Activating a file row makes newFolder a file path, so nothing gets listed.
        if (!new FileInfo(newFolder).Exists) {
          RefreshListView(newFolder);
        }
      }
    }

    /// <summary>
    /// Relists the current folder and keeps only the strPrevDir focus target. The SuspendLayout
    /// here is matched by the ResumeLayout in PerformRefreshItemControl.
    /// </summary>
    public void RefreshListView() {
      this.SuspendLayout();
      strTempFile = "";
      StartFillListView();
    }

    /// <summary>
    /// Reads the attributes again from disk for the focused entry's path and rewrites column 4 of
    /// mItem. Rows with fewer than five sub-items are skipped, and errors are ignored.
    /// </summary>
    private void RefreshListViewItem(MultiListViewItem mItem) {
      int itemIndex = theListView.Items.IndexOf(mItem);
      if (itemIndex != -1 && mItem.SubItems.Count >= 5) {
        try {
          string path = Folder + TextBackslash + Trim(TheListView.FocusedItem);
          if (Folder == TextBackslash) {
            path = Folder + Trim(TheListView.FocusedItem);
          }
          FileInfo fi = new FileInfo(path);
          string strAttr = "";
          CreateAttrStr(fi.Attributes, ref strAttr);
          mItem.SubItems[4] = strAttr;
          theListView.Items[itemIndex].SubItems[4] = strAttr;
          theListView.theItemArea.InvalidateItem(mItem);
        } catch {
        }
      }
    }

    /// <summary>
    /// Lists the parent of an existing directory and focuses that directory, for example
    /// "\Storage\Docs" lists "\Storage" with "[Docs]" focused. The root, or a path that doesn't
    /// exist, is passed through unchanged.
    /// </summary>
    public void RefreshListViewGoFolder(string tempfolder) {
      DirectoryInfo di = new DirectoryInfo(tempfolder);
      if (di.Exists && di.Parent != null) {
        strPrevDir = di.Name;
        tempfolder = di.Parent.FullName;
      }
      RefreshListView(tempfolder);
    }

    /// <summary>
    /// If the path is a file, its folder is listed and the file is focused through strTempFile. If
    /// the resulting directory doesn't exist, nothing changes, including fFolder and the title.
    /// </summary>
    public void RefreshListView(string tempfolder) {
      strTempFile = "";
      FileInfo fi = new FileInfo(tempfolder);
      if (fi.Exists) {
        tempfolder = fi.DirectoryName;
        strTempFile = fi.Name;
      }
      if (new DirectoryInfo(tempfolder).Exists) {
        fFolder = tempfolder;
        this.Text = ResourceDirectory.miDirectory + ": " + fFolder;
        this.Comment = fFolder;
        StartFillListView();
      }
    }

    /// <summary>
    /// Appends one character each for Archive, System, Hidden and ReadOnly, in that order, with '-'
    /// for a flag that isn't set. For example, Archive|ReadOnly gives "a--r". The result is
    /// appended to str, so callers pass an empty string.
    /// </summary>
    public void CreateAttrStr(FileAttributes fi, ref string str) {
      CreateAttrStrSub(fi, ref str, 'a', FileAttributes.Archive);
      CreateAttrStrSub(fi, ref str, 's', FileAttributes.System);
      CreateAttrStrSub(fi, ref str, 'h', FileAttributes.Hidden);
      CreateAttrStrSub(fi, ref str, 'r', FileAttributes.ReadOnly);
    }

    private void CreateAttrStrSub(FileAttributes fi, ref string str, char ch, FileAttributes fa) {
      if ((fi & fa) == fa) {
        str = str + ch;
      } else {
        str = str + '-';
      }
    }

    /// <summary>
    /// Passes on the list view's header button clicks. It fires only when a subscriber is attached.
    /// </summary>
    public event ButtonClickEvent ButtonClickEventValue;

    public delegate void ButtonClickEvent(object sender, EventArgs e);

    private void ButtonClickFire(object sender, EventArgs e) {
      if (this.ButtonClickEventValue != null) {
        ButtonClickEventValue(sender, e);
      }
    }

    private string strTempFile = "";
    private string strPrevDir = "";
    /// <summary>
    /// The constructor replaces this value with "RECYCLER". Directories with that name are left out
    /// of both fill paths.
    /// </summary>
    private string strRecycle = "Recycled";

    private MultiListView theListView = new MultiListView(folderstr);

    // -----------
    // Konstruktor
    // -----------

    private string fFolder = "\\";
    /// <summary>
    /// Sets up the pane but does not list any folder. The five columns are added in the same order
    /// as the sub-items each fill path creates.
    /// </summary>
    public DirectoryWnd() {
      InitializeComponent();
      this.AutoDrawCaption = false;

      // Security Flags
      this.SetSecurity(security);
      this.strRecycle = "RECYCLER";

      // Must be assigned before any RefreshListView call, because the worker calls it through
      // Invoke.
      RefreshItemControl = new RefreshItemControlDelegate(PerformRefreshItemControl);
      theListView.Size = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height);
      this.Controls.Add(theListView);
      // -------------Eventhandling------------------
      theListView.ItemActivate += new MultiListView.tItemActivate(theListView_ItemActivate);
      theListView.GotFocus += new EventHandler(theListView_GotFocus);
      theListView.ItemSelected += new EventHandler(theListView_GotFocus);
      theListView.WindowActivated += new EventHandler(theListView_WindowActivated);
      theListView.KeyDown += new KeyEventHandler(theListView_KeyDown);
      theListView.Click += new EventHandler(theListView_Click);
      theListView.ItemDoubleClick += new MultiListView.tItemActivate(theListView_ItemDoubleClick);
      this.Activated += new EventHandler(DirectoryWnd_Activated);

      theListView.Columns.Add(ResourceDirectory.miName);
      theListView.Columns.Add(ResourceDirectory.miExt);
      theListView.Columns.Add(ResourceDirectory.miSize);
      theListView.Columns.Add(ResourceDirectory.miDate);
      theListView.Columns.Add(ResourceDirectory.miAttr);

      theListView.theHeaderBar.buttons[0].TextUpDown = VELRETORColumnHeader.tTextUpDown.Down;
      fFolder = backslash;
      DirectoryInfo theFolderInfo = new DirectoryInfo(fFolder);
      fFolder = theFolderInfo.FullName;
      strTempFile = "";

      theListView.ButtonClickEventValue += new MultiListView.ButtonClickEvent(theListView_ButtonClickEventValue);
      VELRETOREventClass.EventFileModified += new VELRETOREventClass.EventFileModifiedDelegate(VELRETOREventClass_EventFileModified);
    }

    /// <summary>
    /// Updates a single row when a file in the current folder changes on disk. The file name is
    /// matched against the row text plus the extension sub-item, and the size column is updated.
    /// When no row matches, for example for a new file, the whole folder is relisted and that file
    /// is focused.
    /// </summary>
    private void VELRETOREventClass_EventFileModified(string filename) {
      FileInfo fi = new FileInfo(filename);
      if (fi.DirectoryName == this.Folder && fi.Exists) {
        string itexten = "";
        int indexfound = -1;
        for (int i = 0; i < theListView.Items.Count; i++) {
          itexten = theListView.Items[i].Text;
          if (theListView.Items[i].SubItems.Count > 1) {
            itexten += theListView.Items[i].SubItems[1];
          }
          if (fi.Name == itexten) {
            indexfound = i;
            if (theListView.Items[i].SubItems.Count > 2) {
              theListView.Items[i].SubItems[2] = fi.Length.ToString();
              MultiListViewItem item = theListView.Items[i];
              theListView.theItemArea.InvalidateItem(item);
            }
            break;
          }
        }
        if (indexfound == -1) {
          this.RefreshListView(this.Folder);
        }
      }
    }

		private void theListView_ItemDoubleClick(MultiListViewItem item) {
			ItemDoubleClick(item);
		}

		/// <summary>
		/// Does nothing by default. It is there for subclasses to override to react to a
		/// double-click on a row.
		/// </summary>
		public virtual void ItemDoubleClick(MultiListViewItem item) {
		}
    private void theListView_ButtonClickEventValue(object sender, EventArgs e) {
      this.ButtonClickFire(sender, e);
    }

    private void theListView_Click(object sender, EventArgs e) {
      this.OnClick(e);
    }

    private void DirectoryWnd_Activated(object sender, EventArgs e) {
    }

    private void theListView_KeyDown(object sender, KeyEventArgs e) {
    }

    #region Vom Designer generierter Code

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // DirectoryWnd
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(638, 455);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "DirectoryWnd";
      this.ResumeLayout(false);

    }

    #endregion
    #endregion
  }
}
