/*
 * Lists one folder on a background thread for a DirectoryWnd, so the window stays responsive while
 * the folder is read. The constructor takes the parent's list view, the directory name to refocus
 * and the file name to refocus. DoWork fills the list, stores the file and folder counts in the
 * header bar, and then hands the item to focus to the parent's RefreshItemControl through Invoke,
 * so the focus and disk update run on the UI thread. The parent sets WorkBreak to true to stop a
 * worker that is still running before it starts a new one.
 */
using System;
using System.Windows.Forms;
using System.IO;
using TelmeDor;

namespace TelmeDor {
  public class FillListViewClass {
    private DirectoryWnd fParent;
    private MultiListView theListView;
    private int index;
    private int numberFile;
    private int numberDir;
    /// <summary>
    /// Checked before each directory and file is added. Once it is set, the worker returns without
    /// touching the counts or the focus.
    /// </summary>
    private bool fBreak;
    private bool fRun;
    public bool WorkBreak {
      set {
        fBreak = value;
      }
    }
    public bool WorkRun {
      get {
        return fRun;
      }
    }

    private string fFolder = "";

    private string strPrevDir = "";
    private string strTempFile = "";

    public FillListViewClass(DirectoryWnd parent, string Folder) {
      fFolder = Folder;
      fParent = parent;
      if (fParent == null) {
        throw new Exception();
      }
      strPrevDir = fParent.TextPrevDir;
      strTempFile = fParent.TextTempFile;
      theListView = fParent.TheListView;
    }

    // ----------
    // auflistung
    // ----------

    private void FillListView() {
      DirectoryInfo dirInfo = new DirectoryInfo(fFolder);
      fFolder = dirInfo.FullName;

      if (fBreak) { return; }

      numberFile = 0;
      numberDir = 0;

      DirectoryInfo[] directoryInfo;
      FileInfo[] fileInfo;
      try {
        directoryInfo = dirInfo.GetDirectories();
        fileInfo = dirInfo.GetFiles();
      } catch {
        // When the folder can't be read, its last path segment is cut off and the listing is tried
        // again, for example "\Storage\Docs" becomes "\Storage", and "\Storage" becomes "\". A
        // path whose last backslash is its final character, such as "\", gets no retry and lists
        // nothing.
        int ind = fFolder.LastIndexOf("\\");
        if (ind > -1 && ind < fFolder.Length - 1) {
          if (ind == 0) {
            fFolder = "\\";
          } else {
            fFolder = fFolder.Substring(0, ind);
          }
          FillListView();
          return;
        } else {
          directoryInfo = null;
          fileInfo = null;
        }
      }

      if (directoryInfo != null) {
        Array.Sort(directoryInfo, new DirectoryComparer(fParent.SortBy, fParent.Increase));
      }
      if (fileInfo != null) {
        Array.Sort(fileInfo, new FileComparer(fParent.SortBy, fParent.Increase));
      }

      // Adds the "[..]" entry that navigates upward, except when the listing is for the root.
      if (fFolder != fParent.TextBackslash) {
        theListView.Items.Add(new MultiListViewItem(fParent.TextFolderStr, theListView));
      }

      MultiListViewItem mItem;
      if (directoryInfo != null) {
        foreach (DirectoryInfo dir in directoryInfo) {
          if (dir.Name != fParent.TextRecycle) {
            if (fBreak) { return; }
            // Directory rows show the name in brackets, then " " for the extension and "<DIR>" for
            // the size. DirectoryWnd.Trim depends on that "<DIR>" marker.
            mItem = new MultiListViewItem("[" + dir.Name + "]", theListView);
            mItem.SubItems.Add(" ");
            mItem.SubItems.Add(fParent.GetDirString);
            mItem.SubItems.Add(dir.LastWriteTime.ToString(Language.GetDateTimeFormat));
            string strAttr = "";
            fParent.CreateAttrStr(dir.Attributes, ref strAttr);
            mItem.SubItems.Add(strAttr);
            theListView.Items.Add(mItem);
            numberDir++;
            if (strPrevDir != "") {
              if (dir.Name == strPrevDir) {
                index = theListView.Items.IndexOf(mItem);
              }
            }
          }
        }
      }

      if (fileInfo != null) {
        foreach (FileInfo file in fileInfo) {
          if (fBreak) { return; }
          mItem = new MultiListViewItem(Path.GetFileNameWithoutExtension(file.FullName), theListView);
          mItem.SubItems.Add(file.Extension);
          mItem.SubItems.Add(file.Length.ToString());
          mItem.SubItems.Add(file.LastWriteTime.ToString(Language.GetDateTimeFormat));
          string strAttr = "";
          fParent.CreateAttrStr(file.Attributes, ref strAttr);
          mItem.SubItems.Add(strAttr);
          theListView.Items.Add(mItem);
          numberFile++;
          if (strTempFile != "") {
            if (file.Name == strTempFile) {
              index = theListView.Items.IndexOf(mItem);
            }
          }
        }
      }

      // With no items this sets index to -1. PerformRefreshItemControl clamps it again and focuses
      // nothing when the list is empty.
      if (index > theListView.Items.Count - 1) index = theListView.Items.Count - 1;
    }

    public void DoWork() {
      fRun = true;
      FillListView();
      if (!fBreak) {
        fParent.TheListView.theHeaderBar.NumberFile = numberFile;
        fParent.TheListView.theHeaderBar.NumberFolder = numberDir;
				fParent.Invoke(fParent.RefreshItemControl, index);
			}
      fRun = false;
		}
	}
}
