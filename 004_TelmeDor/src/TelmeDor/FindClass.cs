using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TelmeDor
{
	/// <summary>
	/// Runs one name search on a background thread and reports progress, errors and the final list
	/// back to the dialog through its delegates, via Invoke.
	/// </summary>
	public class FindClass
	{
		VELRETORFileFind fParent;

		string strFind = "";
		string strFolder = "";
		int iDir;
		int iFile;

		bool fBreak;
		public bool Break
		{
			set { fBreak = value; }
		}

		List<string> findArray = new List<string>();
		public List<string> FindItems
		{
			get { return findArray; }
		}

		public FindClass(VELRETORFileFind findForm, string whatFind, string whereFind)
		{
			fParent		= findForm;
			strFind		= whatFind;
			strFolder	= whereFind;

			if (findForm == null)
			{
				throw new Exception();
			}
		}

		public void DoWork() 
		{
			findArray.Clear();
			iDir = 0;
			iFile = 0;
			// Slot 0 is always a summary line, so real hits start at index 1; the dialog relies on
			// this.
			findArray.Add(ResourceDirectory.FindNoFiles);

			string	tmp = strFind.ToLower();
			string	rFind = "";

			// make search condition
			foreach (char c in tmp)
			{
				// Any other character is dropped, so "Ab_c?.TXT" becomes "ab_c.txt"; a pattern of
				// only dropped characters becomes empty and matches every name.
				if ('a' <= c && c <= 'z' || '0' <= c && c <= '9' || c == '*' || c == '.' || c == '_' || c == '-' || c == ' ')
				{
					rFind += c;
				}
			}
			rFind = rFind.Replace(".", "\\.");
			// The wildcard matches any run of characters. The regex is not anchored, so a plain
			// "log" finds every name that contains it.
			rFind = rFind.Replace("*", ".*");

			FindRecursive(new DirectoryInfo(strFolder), rFind);

			if (findArray.Count > 1)
			{
				findArray[0] = string.Format(ResourceDirectory.FindFiles, iFile.ToString(), iDir.ToString());
			}
			// The stop marker is appended after the summary, so a stopped run keeps its partial
			// counts.
			if (fBreak)
			{
				findArray[0] = findArray[0] + ResourceDirectory.FindBreak;
			}
			fParent.Invoke(fParent.FindResult);
		}

		// searches matching file and folder names in a directory tree 
		private void FindRecursive(DirectoryInfo root, string filtered)
		{
			// Invoke blocks until the UI thread updates the label, so each folder visit waits on
			// the dialog.
			fParent.Invoke(fParent.WhereSearching, new object[] { root.FullName });
			try
			{
				// search files
				FileInfo[] files = root.GetFiles();
				foreach (FileInfo info in files)
				{
					 if (Regex.IsMatch(info.Name.ToLower(), filtered))
					{
						findArray.Add(info.FullName);
						++iFile;
					}
					if (fBreak)
					{
						return;
					}
				}
				// search file folders
				DirectoryInfo[] directories = root.GetDirectories();
				foreach (DirectoryInfo rootdir in directories)
				{
					 // Skips the network root so the search stays on the device.
					 if (rootdir.FullName != "\\Network")
					{
						if (Regex.IsMatch(rootdir.Name.ToLower(), filtered))
						{
							findArray.Add(rootdir.FullName);
							++iDir;
						}
						// Recursion happens before the stop check, so a stop set deep in a subtree
						// unwinds one level per check.
						FindRecursive(rootdir, filtered);
					}
					if (fBreak)
					{
						return;
					}
				}
			}
			catch (Exception ex)
			{
				fParent.Invoke(fParent.FindSendMessage, new object[] { ex.Message });
			}
		}
	}
}
