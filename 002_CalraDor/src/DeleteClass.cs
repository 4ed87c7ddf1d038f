/*
 * Deletes a set of folders and files on a worker thread while driving a VELRETORCopyForm's
 * progress bar, messages and log. DoWork first counts the files under each target with SumFileSize
 * and sends that total to the form. It then calls DeleteDirPerFile on each target, which removes
 * files depth-first and then any folder left empty. Each form update goes through Invoke or
 * BeginInvoke and is skipped once Break has set fBreak or the form is disposed. The source path,
 * attribute mask, recycle folder name and read-only message are read from the form once, in the
 * constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
  public class DeleteClass
  {
    #region Deklaration
    /// <summary>
    /// Target names relative to sSrc. Each non-null entry is appended to sSrc by plain
    /// concatenation, so sSrc must end with a separator or each entry must start with one.
    /// </summary>
    private string[] dirArray;
    /// <summary>
    /// When true, sSrc itself is the single target and dirArray is not read. The constructor sets
    /// it to false.
    /// </summary>
    private bool bOnlyOne;
    private bool bMove;
    private VELRETORCopyForm fCf;
    /// <summary>
    /// Set from another thread through Break and checked between files and folders, so a running
    /// delete stops at the next check; once set, no further form calls are made.
    /// </summary>
    private bool fBreak;
    /// <summary>
    /// Set external the Work-Break for interrupting the work
    /// </summary>
    public bool Break { set { fBreak = value; } }
    #endregion Deklaration

    #region forms routine
    private string sSrc = "";
    private string sDest = "";
    /// <summary>
    /// Attribute mask: a file is deleted only if every attribute it carries is contained in this
    /// mask.
    /// </summary>
    private FileAttributes fAttrib = FileAttributes.Normal;

    /// <summary>
    /// Selects the branch that copies files into a recycle folder on the storage and deletes them
    /// here, instead of handing each file to the form's SetFileToRecycled.
    /// </summary>
    private bool bIsCE = Config.GetPlatformCE;

    private string textrecycle = "";
    private string textfailonlyread = "";

    /// <summary>
    /// DeleteClass
    /// </summary>
    /// <param name="Src"></param>
    /// <param name="Dest"></param>
    /// <param name="cf"></param>
    /// <param name="delDir"></param>
    public DeleteClass(string Src, string Dest, VELRETORCopyForm cf, string[] delDir)
    {
      sSrc = Src;
      sDest = Dest;
      // A null form is rejected at once because every later step reads from or reports to it.
      if (cf == null) throw new Exception();
      fCf = cf;
      bMove = cf.GetMovedState;
      dirArray = delDir;
      bOnlyOne = false;
      fAttrib = cf.GetFileAttributes;

      // Copied here so the worker thread reads the recycle folder name and the read-only message
      // without going back to the form.
      textrecycle = fCf.TextRecycle;
      textfailonlyread = fCf.TextFailOnlyRead;
    }
    #endregion forms routine

    #region workflow threadclass
    /// <summary>
    /// Returns a count of files, not bytes: one per file found at any depth, so the total matches
    /// the one StepItMAX call made per file during deletion. Example: a folder with two files and a
    /// subfolder holding three files gives 5.
    /// </summary>
    private int SumFileSize(string dirFullName)
    {
      int val = 0;
      DirectoryInfo dirTmp = new DirectoryInfo(dirFullName);
      DirectoryInfo[] TheDirArray = null;
      FileInfo[] TheFileArray = null;
      try
      {
        if (dirTmp.Exists == true)
        {
          TheDirArray = dirTmp.GetDirectories();
          TheFileArray = dirTmp.GetFiles();
        }
      }
      catch
      {
        // A folder that cannot be listed is treated as having no content rather than failing the
        // count.
        TheDirArray = null;
        TheFileArray = null;
      }
      if (TheDirArray != null)
        foreach (DirectoryInfo theDirectory in TheDirArray)
          val = val + SumFileSize(theDirectory.FullName);

      // When no listing was taken, the path may be a single file; it counts as one, so the total
      // still matches the single step DeleteDirPerFile takes for it.
      if (TheFileArray != null)
        val = val + TheFileArray.Length;
      else if ((new FileInfo(dirFullName)).Exists == true) val++;

      return val;
    }

    /// <summary>
    /// Working delegater DoWork, for calling by thread awake()
    /// </summary>
    public void DoWork()
    {
      try
      {
        int sum = 0;
        if (bOnlyOne)
        {
          if ((new DirectoryInfo(sSrc)).Exists == true)
            sum = sum + SumFileSize(sSrc);
          else
            sum++;
        }
        else
        {
          for (int i = 0; i < dirArray.Length; i++)
          {
            if (dirArray[i] != null)
            {
              // A target that is not an existing folder is counted as one step, matching the
              // single-file branch of DeleteDirPerFile.
              if ((new DirectoryInfo(sSrc + dirArray[i])).Exists == true)
                sum = sum + SumFileSize(sSrc + dirArray[i]);
              else
                sum++;
            }
          }
        }

        // The total reaches the form before any deletion, so the bar has its maximum before the
        // first StepItMAX. BeginInvoke does not wait for the UI thread.
        if (!fBreak) fCf.BeginInvoke(fCf.SetMaxFile, sum); // Set Bar CDrive/DDrive

        if (bOnlyOne)
        {
          // Passing null for the storage name lets the top call resolve it once; the recursive
          // calls reuse that value.
          DeleteDirPerFile(sSrc, fAttrib, null);
        }
        else
        {
          for (int i = 0; i < dirArray.Length; i++)
          {
            if (dirArray[i] != null)
              DeleteDirPerFile(sSrc + dirArray[i], fAttrib, null);
            // A false return from DeleteDirPerFile (a read-only item was met) does not stop this
            // loop; only fBreak does, so the next target is still tried.
            if (fBreak) break;
          }
        }

        // The form is closed only when the work was not interrupted. fCf is then cleared so this
        // object no longer holds the form.
        if (!fBreak && !fCf.DisposedForm)
          fCf.Invoke(fCf.theCloseDelegate);
        fCf = null;
      }
      catch (Exception exc)
      {
        // A thread abort is not logged as an error, but the form is still closed below, as in the
        // normal path.
        if (exc.GetType() != typeof(System.Threading.ThreadAbortException))
        {
          string strTemp = exc.Message;
          // The outer and inner messages are joined with " - " into one log entry.
          if (exc.InnerException != null) strTemp = strTemp + " - " + exc.InnerException.Message;
          if (!fBreak && fCf != null) fCf.Invoke(fCf.SetLogModified, false, "error", strTemp);
        }
        if (!fBreak && fCf != null && !fCf.DisposedForm)
          fCf.Invoke(fCf.theCloseDelegate);
        fCf = null;
      }
    }

    /// <summary>
    /// Deletes fullname depth-first: subfolders first, then its files, then the folder itself if it
    /// is now empty. Returns false when a read-only file or folder is met, and each recursive
    /// caller then returns false at once, so the walk stops up to the top call. Returns true
    /// otherwise, including after an interruption.
    /// </summary>
    private bool DeleteDirPerFile(string fullname, FileAttributes fAttrib, string strdiscname)
    {
      DirectoryInfo theFolder = new DirectoryInfo(fullname);

      // On the CE branch, the storage holding the top folder is looked up once and its recycle
      // folder is created if missing. An empty name means no storage was found, and files are then
      // deleted without a recycle copy.
      if (bIsCE && strdiscname == null)
      {
        strdiscname = fCf.GetIsTextStorage(theFolder.FullName);
        if (strdiscname.Length > 0 && !System.IO.Directory.Exists(strdiscname + "\\" + textrecycle + "\\"))
          System.IO.Directory.CreateDirectory(strdiscname + "\\" + textrecycle + "\\");
      }
      // Off the CE branch the name stays empty, so the recycle-copy tests below are false.
      if (strdiscname == null) strdiscname = "";

      DirectoryInfo[] TheDirArray = null;
      FileInfo[] TheFileArray = null;

      try
      {
        if (theFolder.Exists == true)
        {
          TheDirArray = theFolder.GetDirectories();
          TheFileArray = theFolder.GetFiles();
        }
      }
      catch
      {
        TheDirArray = null;
        TheFileArray = null;
      }

      if (TheDirArray != null)
        foreach (DirectoryInfo theDirectory in TheDirArray)
        {
          if (!DeleteDirPerFile(theDirectory.FullName, fAttrib, strdiscname))
            return false;
          if (fBreak) break;
        }

      string strTemp = "";
      int val2 = 0;
      if (TheFileArray != null)
      {
        foreach (FileInfo theFile in TheFileArray)
        {
          if (fBreak) break;

          // Reported before the checks, so the form shows the file being handled even if it is
          // then skipped.
          if (!fBreak && !fCf.DisposedForm)
            fCf.Invoke(fCf.SetSrcFileName, theFile);

          // Example: with a mask of Normal|Archive, a file marked Archive passes. One marked
          // Archive|Hidden fails because Hidden is outside the mask, and a no-authorization
          // warning is shown instead.
          if ((theFile.Attributes & fAttrib) == theFile.Attributes)
          {
            // A read-only file ends this folder and, through the false return, all enclosing
            // folders. Files already deleted stay deleted.
            if ((theFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
              if (!fBreak && !fCf.DisposedForm)
                fCf.Invoke(fCf.SetMessage, theFile.FullName + "\r\n" + textfailonlyread, ResourceMain.Warning);
              return false;
            }

            if (bIsCE)
            {
              if (strdiscname.Length > 0 && DirectoryWnd.GetEnableRecycle)
              {
                // The copy is named "$" plus the form's next recycle name plus the original
                // extension, overwriting any existing file. SetNextRecycleName records the
                // original name, folder and current ticks against it.
                string aa = fCf.GetNextRecycleName(strdiscname);
                theFile.CopyTo(strdiscname + "\\" + textrecycle + "\\$" + aa + theFile.Extension, true);
                fCf.SetNextRecycleName(strdiscname, theFile.Name, aa + theFile.Extension,
                                       theFile.DirectoryName, System.DateTime.Now.Ticks);
              }
              theFile.Delete();
            }
            else
            {
              // Off the CE branch the form does the recycling, and only a result of -1 makes this
              // code delete the file itself. Any non-zero result is written into the log line,
              // e.g. a result of 5 logs " Err:5 " and leaves the file to the form's handling.
              if (!fBreak && !fCf.DisposedForm)
                val2 = (int)fCf.Invoke(fCf.SetFileToRecycled, theFile.FullName);

              strTemp = "";
              if (val2 != 0) strTemp = " Err:" + val2 + " ";

              if (val2 == -1)
                theFile.Delete();
            }
            if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetEventModified, theFile.FullName, true, true);
            if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetLogDelModified, ResourceMain.Delete + strTemp + ": '" + theFile.FullName + "'", false);
          }
          else
          {
            if (!fBreak && !fCf.DisposedForm)
              fCf.Invoke(fCf.SetMessage, theFile.FullName + "\r\n" + ResourceMain.CopyNoAuthorization, ResourceMain.Warning);
          }

          // Advances the progress bar once per file, whether deleted or skipped, in step with
          // SumFileSize.
          if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.StepItMAX);
        }
      }
      else
      { /* Delete LinkFile */
        // Reached when fullname could not be listed as a folder. It is then handled as a single
        // file, with the same mask and read-only rules and one progress step.
        FileInfo theLinkFile = new FileInfo(fullname);
        if (!fBreak && !fCf.DisposedForm)
          fCf.Invoke(fCf.SetSrcFileName, theLinkFile);

        if (theLinkFile.Exists && ((theLinkFile.Attributes & fAttrib) == theLinkFile.Attributes))
        {
          if ((theLinkFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
          {
            if (!fBreak && !fCf.DisposedForm)
              fCf.Invoke(fCf.SetMessage, theLinkFile.FullName + "\r\n" + textfailonlyread, ResourceMain.Warning);
            return false;
          }

          if (bIsCE)
          {
            if (strdiscname.Length > 0)
            {
              string aa = fCf.GetNextRecycleName(strdiscname);
              theLinkFile.CopyTo(strdiscname + "\\" + textrecycle + "\\$" + aa + theLinkFile.Extension);
              fCf.SetNextRecycleName(strdiscname, theLinkFile.Name, aa + theLinkFile.Extension,
                                     theLinkFile.DirectoryName, System.DateTime.Now.Ticks);
            }
            theLinkFile.Delete();
          }
          else
          {
            if (!fBreak && !fCf.DisposedForm)
              val2 = (int)fCf.Invoke(fCf.SetFileToRecycled, theLinkFile.FullName);

            strTemp = "";
            if (val2 != 0) strTemp = " Err:" + val2 + " ";

            if (val2 == -1)
              theLinkFile.Delete();
          }
          if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetEventModified, theLinkFile.FullName, true, true);
          if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetLogDelModified, ResourceMain.Delete + strTemp + ": '" + theLinkFile.FullName + "'", false);
          if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.StepItMAX);
        }
      }

      // The folder is listed again after its content was processed, to decide whether it can now
      // be removed.
      bool bNotfound = false;
      try
      {
        theFolder = new DirectoryInfo(fullname);
        if (theFolder.Exists)
        {
          TheDirArray = theFolder.GetDirectories();
          TheFileArray = theFolder.GetFiles();
        }
        else
        {
          TheDirArray = null;
          TheFileArray = null;
        }
      }
      catch (Exception exc)
      {
        // A folder that vanished before this listing is treated like an empty one.
        bNotfound = exc.GetType() == typeof(System.IO.DirectoryNotFoundException);
        TheDirArray = null;
        TheFileArray = null;
      }

      if (theFolder.Exists) //To Remove Parent-Canoenical Folder
      {
        // Only an empty folder is removed, and only if its attributes fit within fAttrib with the
        // 0x0010 bit added. A read-only folder stops the walk with a warning.
        if (bNotfound || (TheDirArray != null && TheFileArray != null && TheDirArray.Length == 0 && TheFileArray.Length == 0))
          if (((int)theFolder.Attributes & ((int)fAttrib | 0x0010)) == (int)theFolder.Attributes)
          {
            if ((theFolder.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
              if (!fBreak && !fCf.DisposedForm)
                fCf.Invoke(fCf.SetMessage, "'" + theFolder.FullName + "\\' \r\n" + textfailonlyread, ResourceMain.Warning);
              return false;
            }

            // The folder is deleted only when not interrupted; the event and log calls below are
            // skipped in that case as well.
            if (!fBreak) theFolder.Delete();

            if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetEventModified, fullname, true, false);
            if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetLogDelModified, ResourceMain.Delete + ": '" + fullname + "\\'", false);
          }
      }
      return true;
    }
    #endregion workflow routine
  }
}
