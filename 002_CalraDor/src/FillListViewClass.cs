/*
 * Fills a DirectoryWnd's MultiListView with one folder's content on a worker thread. FillListView
 * reads the folder, sorts its subfolders and files with the parent's sort settings and adds one
 * row each. For the root path "\\" it instead adds fixed Backup, Config and NCPrograms rows
 * followed by the logical drives. While adding rows, it remembers the row matching the previously
 * opened folder or the file to select, and asks the parent to repaint after every nrVisItem rows.
 * DoWork wraps it, then writes counts, any changed folder path and the final selection back to the
 * parent. Most steps return early once WorkBreak sets fBreak or the parent is disposed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using TelmeDor;
using AlnoTo;
using Language = TelmeDor.Language;

namespace CalraDor
{
  public class FillListViewClass
  {
    #region Deklaration
    private DirectoryWnd fParent;
    private MultiListView theListView;
    /// <summary>
    /// Row to select after filling. It is set when a row matches strPrevDir or strTempFile,
    /// otherwise stays 0, and is clamped to the last row at the end.
    /// </summary>
    private int index;
    /// <summary>
    /// Header-bar counters. Folders and files are counted even when their row could not be built.
    /// </summary>
    private int numberFile;
    private int numberDir;
    /// <summary>
    /// Only the exact path "\\" starts in this mode, but a missing folder without a parent switches
    /// to it during the fill.
    /// </summary>
    private bool bMain; // Main, Root directory?
    private bool fBreak;  // fBreak externe, 
    /// <summary>
    /// Set external the Work-Break for interrupting the work
    /// </summary>
    public bool WorkBreak { set { fBreak = value; } }
    /// <summary>
    /// True only while DoWork runs, so the parent can tell whether a fill is in progress.
    /// </summary>
    private bool fRun;
    /// <summary>
    /// Gets the Work is running
    /// </summary>
    public bool WorkRun { get { return fRun; } }
    #endregion Deklaration

    #region forms routine
    // Filebasis
    private string fFolder = "";      // used Folderpath now
    private string fFolderBase = "";  // used Folderpath for comparison, if variable fFolder will be changed
    // Param
    private string strPrevDir = ""; // der zuletzt bearbeitete Ordner (vor Reload des Ordners)
    private string strTempFile = ""; // file to select
    /// <summary>
    /// Rows added between repaints, taken from the visible line count of the item area.
    /// </summary>
    private int nrVisItem = 8;
    private int indNrClass = -1;
    /// <summary>
    /// FillListViewClass
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="Folder"></param>
    /// <param name="indNr"></param>
    public FillListViewClass(DirectoryWnd parent, string Folder, int indNr)
    {
      indNrClass = indNr;

      fFolder = Folder;
      fFolderBase = fFolder;
      fParent = parent;
      if (fFolder == "\\") bMain = true;
      else bMain = false;

      if (fParent == null) throw new Exception();

      // A previous-folder value containing a colon, such as "c:", gets a trailing backslash so it
      // can equal a drive string in the drive loop. Values without a colon are left unchanged.
      strPrevDir = fParent.TextPrevDir;
      // for Networkuse append the backslash
      if (strPrevDir != "" && strPrevDir.IndexOf(":") != -1 && strPrevDir[strPrevDir.Length - 1] != '\\') strPrevDir = strPrevDir + "\\";
      strTempFile = fParent.TextTempFile;

      theListView = fParent.TheListView;
      nrVisItem = fParent.TheListView.theItemArea.GetLineMax();
      // Clamped to at least 3, so repaints are not issued for every row and the modulo tests
      // against it never divide by zero.
      if (nrVisItem < 3) nrVisItem = 3;
    }
    #endregion forms routine

    #region workflow threadclass
    private void FillListView()
    {
      if (fBreak) return;
      if (fParent == null || fParent.DisposedForm) return;

      DirectoryInfo theFolder = new DirectoryInfo(fFolder);
      if (!bMain)
      { // get Folder Without backslash -> '' => 'c;'
        // Normalizes to the full path with one trailing backslash, e.g. "\\Storage" becomes
        // "\\Storage\\", so it compares consistently with TextBackslash and fFolderBase.
        fFolder = theFolder.FullName;
        if ((fFolder.Length > 0) && (fFolder[fFolder.Length - 1] != '\\')) fFolder = fFolder + "\\";
      }

      DirectoryInfo[] TheDirArray = null;
      FileInfo[] TheFileArray = null;

      if (fBreak) return;

      numberFile = 0;
      numberDir = 0;

      // Set optimistically; the catch below clears it when the listing fails.
      fParent.NetPasswordNoError = true;
      try
      {
        // Get folders and files
        if (!bMain)
        {
          TheDirArray = theFolder.GetDirectories();
          TheFileArray = theFolder.GetFiles();
        }
      }
      catch (Exception exc)
      {
        // When the listing fails for a missing folder, the fill climbs one level and retries, e.g.
        // "\\Storage\\Old\\" falls back to "\\Storage\\". If the parent path equals the current
        // one, the root "\\" is used. A folder with no parent switches straight to root mode and
        // continues below.
        if (exc.GetType() == typeof(System.Threading.ThreadAbortException)) return;
        if (theFolder.Exists == false)
        {
          if (theFolder.Parent != null)
          {
            string strTmp = fFolder;
            fFolder = theFolder.Parent.FullName;
            if ((fFolder.Length > 0) && (fFolder[fFolder.Length - 1] != '\\')) fFolder = fFolder + "\\";
            if (strTmp == fFolder) fFolder = "\\";  // Special A:\\
            FillListView(); // 'einen Ordner höher versuchen
            return;
          }
          else
          {
            fFolder = "\\";
            bMain = true;
          }
        }
        // Any failed listing leaves both arrays null, so no folder or file rows are added.
        fParent.NetPasswordNoError = false; // Nicht geschützt oder Error
        TheDirArray = null;
        TheFileArray = null;
      }

      MultiListViewItem item;
      try
      {
        if (fBreak) return;

        int num = 0;
        if (TheDirArray != null) num = num + TheDirArray.Length;
        if (TheFileArray != null) num = num + TheFileArray.Length;
        // The header bar's maximum is the unsorted total of folders and files. In root mode both
        // arrays are null, and the maximum is set again from the drive count.
        if (!fBreak && fParent != null && !fParent.DisposedForm)
          fParent.TheListView.theHeaderBar.NumberMax = num; // Unterstrich-Balken länge

        // Folders sort
        if (TheDirArray != null)
          if (!fBreak)
            Array.Sort(TheDirArray,
                       new DirectoryComparer(fParent.SortBy, fParent.Increase));

        if (fBreak) return;

        // Files sort
        if (TheFileArray != null)
          if (!fBreak)
            Array.Sort(TheFileArray,
                       new FileComparer(fParent.SortBy, fParent.Increase));
      }
      catch (Exception exc)
      {
        // A sort or header failure ends the fill before any row is added and is only written to
        // the debug log.
        Config.Debug.Write("Dir Fillistview error1: " + exc.Message);
        return;
      }

      if (fBreak) return;
      if (fParent == null || fParent.DisposedForm) return;

      // File/Dir/Drv insert
      item = null;
      bool bBypassAccessTest = true;
      int iCount = 0;
      if (bMain) // Drive
      {
        List<String> arrDrives = new List<string>();
        // When the drive list is read, bBypassAccessTest becomes false and the folder-and-file
        // section below is skipped. If reading fails, that section runs instead, and with its null
        // arrays it adds at most the move-up row.
        bBypassAccessTest = !WinCEAPI.GetLogicalDriveStrings(ref arrDrives);

        int iMaxSub = 0;
        if (arrDrives.Count > 0) iMaxSub = arrDrives.Count;
        if (arrDrives.Count > 0 && !fBreak && fParent != null && !fParent.DisposedForm)
          fParent.TheListView.theHeaderBar.NumberMax = iMaxSub;

        string makeItem;
        // Drives hidden when Config.ShowActSysDrive is off; they are compared against the
        // lower-cased drive strings.
        string[] SystemDrive = { @"c:\", "d:\\" };
        string strTempInstall = AlnoTo.Common.Path.ConfigParent;
        string strTempInstallName = "d:\\";

        DirectoryInfo BackTemp = new DirectoryInfo(strTempInstall);
        // Walks Parent up to the root of the install path, e.g. "d:\\app\\cfg" gives "d:\\". That
        // root, lower-cased, is the volume queried for the fixed rows and, on the platforms of the
        // branch below, the only hidden system drive.
        for (; BackTemp.Parent != null; BackTemp = BackTemp.Parent) ;
        strTempInstallName = BackTemp.FullName.ToLower();

        if (!Config.ShowActSysDrive) iMaxSub -= 2;
        if (AlnoTo.Direct.Config.NCplatformID <= 2) //WIN, SINUMERIK CE
        {
          SystemDrive = new string[] { strTempInstallName };
          if ((strTempInstall.Length > 0) && (strTempInstall[strTempInstall.Length - 1] != '\\'))
            strTempInstall = strTempInstall + "\\";
          iMaxSub++;
        }

        iMaxSub += 3;

        UInt32 VolFlags = 0;
        UInt32 MaxCompLength = 0;
        StringBuilder FileSys = new StringBuilder(256);

        UInt32 sernr = 0;
        StringBuilder volname = new StringBuilder(256);
        WinCEAPI.GetVolumeInformations(strTempInstallName, FileSys, FileSys.Capacity, ref VolFlags, ref MaxCompLength, ref sernr, volname, volname.Capacity);

        // ADD Backup
        string strTemp = "Backup";
        makeItem = strTempInstall + strTemp + "\\";
        // Each fixed row is built with a bracketed caption and its Text set to the target path,
        // with "<DIR2>" and "FIXED FOLDER" columns and the install volume's flags. It is selected
        // when strPrevDir equals its plain name.
        item = new MultiListViewItem("[" + strTemp + "]", theListView);
        item.Text = makeItem;
        item.SubItems.Add("");
        item.SubItems.Add("<DIR2>");
        item.SubItems.Add("FIXED FOLDER");
        item.SubItems.Add(VolFlags.ToString());

        if (fBreak) return;
        theListView.Items.Add(item);
        if (strPrevDir != "" && strTemp == strPrevDir) index = theListView.Items.IndexOf(item);
        iCount++;

        // ADD CONFIG
        strTemp = "Config";
        makeItem = Config.PathNameConfig;
        item = new MultiListViewItem("[" + strTemp + "]", theListView);
        item.Text = makeItem;
        item.SubItems.Add("");
        item.SubItems.Add("<DIR2>");
        item.SubItems.Add("FIXED FOLDER");
        item.SubItems.Add(VolFlags.ToString());

        if (fBreak) return;
        theListView.Items.Add(item);
        if (strPrevDir != "" && strTemp == strPrevDir) index = theListView.Items.IndexOf(item);
        iCount++;

        // ADD NC
        strTemp = "NCPrograms";
        makeItem = Config.PathProgramPrimaryName;
        item = new MultiListViewItem("[" + strTemp + "]", theListView);
        item.Text = makeItem;
        item.SubItems.Add("");
        item.SubItems.Add("<DIR2>");
        item.SubItems.Add("FIXED FOLDER");
        item.SubItems.Add(VolFlags.ToString());

        if (fBreak) return;
        theListView.Items.Add(item); 
        if (strPrevDir != "" && strTemp == strPrevDir) index = theListView.Items.IndexOf(item);
        iCount++;

        // ADD DRIVE
        foreach (string drive in arrDrives)
        {
          if (fBreak) return;
          bool bDoit = true;
          if (!Config.ShowActSysDrive)
          {
            // With system drives hidden, a drive whose lower-cased string equals a SystemDrive
            // entry is skipped. SystemDrive holds one or two entries.
            if (drive.ToLower() == SystemDrive[0] ||
                (SystemDrive.Length > 1 && drive.ToLower() == SystemDrive[1]))
              bDoit = false;
          }

          if (bDoit)
          {
            VolFlags = 0;
            UInt32 MaxComponentLength = 0;
            StringBuilder FileSystemName = new StringBuilder(256);

            UInt32 VolumeSerialNumber = 0;
            StringBuilder VolumeName = new StringBuilder(256);
            // Each drive row shows the volume name, "<DIR>", the drive type text and that drive's
            // own volume flags; VolFlags is reset first so a previous drive's value is not reused.
            WinCEAPI.GetVolumeInformations(drive, FileSystemName, FileSystemName.Capacity, ref VolFlags, ref MaxComponentLength, ref VolumeSerialNumber, VolumeName, VolumeName.Capacity);

            item = new MultiListViewItem("[" + drive + "]", theListView);
            item.SubItems.Add(VolumeName.ToString());

            strTemp = "";
            WinCEAPI.GetLogicalDriveType(ref strTemp, drive);
            item.SubItems.Add("<DIR>");
            item.SubItems.Add(strTemp);
            item.SubItems.Add(VolFlags.ToString());

            if (fBreak) return;
            theListView.Items.Add(item);
            if (strPrevDir != "" && drive == strPrevDir) index = theListView.Items.IndexOf(item);
            iCount++;

            // Repaints every nrVisItem rows with the argument -iCount - 1, e.g. iCount 8 gives -9,
            // whereas DoWork passes the selection index at the end.
            if (iCount % nrVisItem == 0) //Repaint
              if (!fBreak && fParent != null && !fParent.DisposedForm)
                fParent.Invoke(fParent.RefreshItemControl, -iCount - 1);
          }
        }
      }

      // A move-up row is added unless fFolder equals the parent's TextBackslash.
      if (bBypassAccessTest)
      {
        //Move up....
        if (fFolder != fParent.TextBackslash)
          if (!fBreak)
            theListView.Items.Add(new MultiListViewItem(fParent.TextFolderStr, theListView));

        if (fBreak) return;

        bool bItemChanged = false;

        // ADD FOLDER
        if (TheDirArray != null)
          foreach (DirectoryInfo theDirectory in TheDirArray)
          {
            bItemChanged = false;
            // The folder named like the parent's recycle folder is neither listed nor counted.
            if (theDirectory.Name != fParent.TextRecycle)
            {
              try
              {
                if (fBreak) return;
                item = new MultiListViewItem("[" + theDirectory.Name + "]", theListView);
                bItemChanged = true;
                item.SubItems.Add(" ");
                item.SubItems.Add(fParent.GetDirString);
                // Folders with the Temporary attribute show a NETWORK or USB-DISC label instead of
                // a date; only the exact path "\\Network" gets NETWORK.
                if ((theDirectory.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
                {
                  if (theDirectory.FullName == @"\Network") item.SubItems.Add("NETWORK");
                  else item.SubItems.Add("USB-DISC");
                }
                else item.SubItems.Add(theDirectory.LastWriteTime.ToString(Language.GetDateTimeFormat));

                string strTemp = "";
                if (fParent != null && !fParent.DisposedForm)
                  fParent.CreateAttrStr(theDirectory.Attributes, ref strTemp);
                else
                  fBreak = true;

                item.SubItems.Add(strTemp);
              }
              catch (Exception exc)
              {
                string sM = exc.Message;
                Config.Debug.Write("Dir Fillistview error2: " + sM);
                // When filling the details throws, the row is padded with empty sub items up to
                // four and is still added.
                if (item != null)
                  if (item.SubItems.Count < 4)
                    for (int i = item.SubItems.Count; i < 4; i++)
                      item.SubItems.Add("");
              }

              if (fBreak) return;
              // bItemChanged is set only after the row object exists, so a failed construction
              // adds no row, while numberDir still counts the folder.
              if (bItemChanged)
                theListView.Items.Add(item);
              numberDir++;

              if (strPrevDir != "" && theDirectory.Name == strPrevDir)
                index = theListView.Items.IndexOf(item);

              iCount++;
              if (iCount % nrVisItem == 0) //Repaint
                if (!fBreak && fParent != null && !fParent.DisposedForm)
                  fParent.Invoke(fParent.RefreshItemControl, -iCount - 1);
            }
          }

        // ADD FILE

        if (TheFileArray != null)
        {
          foreach (FileInfo theFile in TheFileArray)
          {
            bItemChanged = false;
            try
            {
              if (fBreak) return;
              // File rows show the name without extension, the extension, the size, the write time
              // and the attribute text. The size is grouped by thousands using
              // Config.DirNumberFormat, e.g. 1234567 as 1,234,567 with a comma separator.
              item = new MultiListViewItem(Path.GetFileNameWithoutExtension(theFile.FullName), theListView);
              bItemChanged = true;
              item.SubItems.Add(theFile.Extension);
              item.SubItems.Add(theFile.Length.ToString("N0", Config.DirNumberFormat));
              item.SubItems.Add(theFile.LastWriteTime.ToString(Language.GetDateTimeFormat));
              string strTemp = "";
              if (fParent != null && !fParent.DisposedForm)
                fParent.CreateAttrStr(theFile.Attributes, ref strTemp);
              else
                fBreak = true;
              item.SubItems.Add(strTemp);
            }
            catch (Exception exc)
            {
              string sM = exc.Message;
              Config.Debug.Write("Dir Fillistview error3: " + sM);
              if (item != null)
                if (item.SubItems.Count < 4)
                  for (int i = item.SubItems.Count; i < 4; i++)
                    item.SubItems.Add("");
            }
            if (fBreak) return;
            if (bItemChanged)
              theListView.Items.Add(item);
            numberFile++;

            // The file to select is matched by its full name including the extension, while
            // folders match strPrevDir by name alone.
            if (strTempFile != "" && theFile.Name == strTempFile)
              index = theListView.Items.IndexOf(item);

            iCount++;
            if (iCount % nrVisItem == 0) //Repaint
              if (!fBreak && fParent != null && !fParent.DisposedForm)
                fParent.Invoke(fParent.RefreshItemControl, -iCount - 1);
          }
        }
      }
      // Keeps the selection inside the list; with no rows it becomes -1.
      if (index > theListView.Items.Count - 1) index = theListView.Items.Count - 1;
    }


    /// <summary>
    /// Working delegater DoWork, for calling by thread awake()
    /// </summary>
    public void DoWork()
    {
      // fRun brackets the whole fill, so WorkRun reads true until the result has been handed to
      // the parent.
      fRun = true;
      try
      {
        // Rows are added to theListView directly from this thread; only the repaints go through
        // Invoke.
        FillListView();

        if (!fBreak && fParent != null && !fParent.DisposedForm)
        {
          fParent.TheListView.theHeaderBar.NumberFile = numberFile;
          fParent.TheListView.theHeaderBar.NumberFolder = numberDir;
          // The folder path changes only when FillListView fell back to a parent or the root; the
          // parent is then told which folder is actually shown.
          if (fFolder.Length != fFolderBase.Length || fFolder != fFolderBase)
            fParent.SetFolderName = fFolder;

          if (fParent != null && !fParent.DisposedForm)
            fParent.Invoke(fParent.RefreshItemControl, index);
        }
      }
      catch (Exception exc)
      {
        // Other failures are reported as an event message with the stack trace. The counts and
        // rows gathered so far are still pushed to the parent.
        if (exc.GetType() != typeof(System.Threading.ThreadAbortException))
        {
          string strM = Config.GetMemoryException(exc);
          strM = strM + " - " + exc.StackTrace;
          VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strM);

          if (fParent != null && !fParent.DisposedForm)
          {
            if (fParent.TheListView != null && fParent.TheListView.theHeaderBar != null)
            {
              fParent.TheListView.theHeaderBar.NumberFile = numberFile;
              fParent.TheListView.theHeaderBar.NumberFolder = numberDir;
            }
            fParent.Invoke(fParent.RefreshItemControl, index);
          }
        }
      }

      fRun = false;
    }
    #endregion workflow routine
  }
}
