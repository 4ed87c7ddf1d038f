/*
 * Searches a folder tree for files and folders whose lowercase names match a simple wildcard
 * pattern, and reports to the owning find form. DoWork turns the pattern into a regular
 * expression, walks the tree depth-first with FindRecursive, and collects the hits in findArray,
 * whose first element is a summary line. Progress, errors and the final result go to the form
 * through its Invoke. The form can stop the walk by setting Break, which each recursion level
 * checks after every item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{

public class FindClass
    {
    private VELRETORFileFind  fParent;
    private int   iDir;
    private int   iFile;
    /// <summary>
    /// Set through Break. Each FindRecursive level checks it after every file and every finished
    /// subfolder and returns, so the whole walk unwinds.
    /// </summary>
    private bool  fBreak;
    /// <summary>
    /// True only while DoWork runs; read through WorkRun.
    /// </summary>
    private bool  fRun;

    public bool Break {
        set { fBreak = value; }
    }

    public bool WorkRun {
        get { return fRun; }
    }

    public List<string> FindItems {
        get { return findArray; }
    }

    private string strFind   = "";
    private string strFolder = "";
    private string strRecycle= "";
    private List<string> findArray = new List<string>(); 

    public FindClass(VELRETORFileFind findForm, string whatFind, string whereFind)
        {
            fParent   = findForm;
            strFind   = whatFind;
            strFolder = whereFind;
            if (findForm == null) {
                throw new Exception();
            }
            strRecycle = findForm.GetTextRecycleBin;
        }

    public void DisposeElements()
    {
        fParent = null;

        if (findArray != null)
            findArray.Clear();
        findArray = null;
    }

    public void DoWork()
    {
        fRun = true;

        findArray.Clear();
        iDir  = 0;
        iFile = 0;
        // Index 0 is reserved for the summary line and hits start at index 1, which is why the
        // test below uses Count > 1.
        findArray.Add(ResourceMain.FindNoFiles);

        string  s1 = strFind.ToLower();
        string  s2 = "";
        // Only a-z, 0-9, '_', '-', ' ', '*' and '.' survive, and lowercasing first keeps capital letters.
        // For example "My File*.TXT" becomes "my file*.txt".
        foreach(char ch in s1)
            {
                if ((('a' <= ch) && (ch <= 'z')) ||
                    (('0' <= ch) && (ch <= '9')) ||
                    (ch == '_')                  ||
                    (ch == '-')                  ||
                    (ch == ' ')                  ||
                    (ch == '*')                  ||
                    (ch == '.')) s2 += ch;
            }

        s2 = s2.Replace(".", "\\.");    // '.' replaced with '\.'
        // For example "*.txt" becomes ".*\.txt". The pattern is not anchored, so IsMatch
        // accepts a match anywhere in the name.
        s2 = s2.Replace("*", ".*");
        // If no character survives the filter, the pattern is empty and matches every name, so
        // everything under strFolder is listed.
        FindRecursive(new DirectoryInfo(strFolder), s2);
        if (findArray.Count > 1)
            findArray[0] = String.Format(ResourceMain.FindFiles, "" + iFile, "" + iDir); 
        // The break note is appended to whichever summary is in place, including the no-files
        // text.
        if (fBreak) findArray[0] += ResourceMain.FindBreak;

        if ((fParent != null) && (!fParent.DisposedForm))
            fParent.Invoke(fParent.FindResult);
    // The hits stay in findArray only until the FindResult call above returns.
    findArray.Clear();
    fRun = false;
        return;
    }



private void FindRecursive(DirectoryInfo root, string filtered)
    {
        if ((fParent != null) && (!fParent.DisposedForm))
            fParent.Invoke(fParent.WhereSearching, root.FullName);

        try {
            // A folder's files are checked before its subfolders, and a matching folder is listed
            // before its own contents.
            FileInfo[] files = root.GetFiles();
            foreach (FileInfo file in files)
                {// Find Names of files ...
                     string s1 = file.Name.ToLower();
                     if (Regex.IsMatch(s1, filtered)) {
                         findArray.Add(file.FullName);
                         iFile++;
                     }
                     if (fBreak) {
                         return;     // break      (APP_BREAK)
                     }
                }
            DirectoryInfo[] dirs = root.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
                {    // Find Names of directories ...
                     if (dir.FullName.Length == 8) continue;        // VELRETOR-directories
                     if ((dir.Name.Length == strRecycle.Length) &&
                         (dir.Name == strRecycle)) continue;
                     if (dir.FullName == "\\Network") continue;
                     string s1 = dir.Name.ToLower();
                    
                     if (Regex.IsMatch(s1, filtered)) {
                         findArray.Add(dir.FullName);
                         iDir++;
                     }
    		         // The recursion runs whether or not the folder name itself matched.
    		         FindRecursive(dir, filtered);
                     if (fBreak) {
                         return;     // break      (APP_BREAK)
                     }
                }
            }
        catch (Exception ex) {
            // An error is passed to the form as a message. The rest of this folder is abandoned,
            // but the caller continues with the next sibling folder.
            if ((fParent != null) && (!fParent.DisposedForm))
                fParent.Invoke(fParent.FindSendMessage, ex.Message);
        }
        return;
    }


    }

}
