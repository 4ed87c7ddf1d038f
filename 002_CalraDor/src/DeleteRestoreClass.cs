/*
 * Removes or restores the entries of a recycle folder and rebuilds the list view that shows them,
 * running as a worker whose progress, log and close calls go to a copy form through Invoke. DoWork
 * picks the path from the constructor flags: it either processes the selected items and then
 * rescans, or only rescans (emptying when asked). Each entry is a data file plus a ".$info" record
 * whose four lines give the stored name, the shown name, the target folder and the write time in
 * ticks. Setting Break stops the loops and silences every later form call.
 */
using System;
using System.IO;
using System.Threading;
using System.IO.Pipes;
using System.Windows.Forms;
using System.Collections.Generic;
using TelmeDor;
using System.Text;

namespace CalraDor
{
	public class DeleteRestoreClass
	{
		/// <summary>
		/// Supplies the list view, the recycle and drive-prefix texts, the folder marker text, the
		/// sort settings and the attribute formatting.
		/// </summary>
		private DirectoryWnd fParent;
		private MultiListView theListView;
		private VELRETORCopyForm fCf;
		private bool empty;
		private bool restore;
		private bool fBreak;
		/// <summary>
		/// Checked before each item and before every call into the form, so it stops the run and
		/// keeps it from touching a form that is closing.
		/// </summary>
		public bool Break {set {fBreak = value;}}
		private bool restoreorempty = true;
		
		private string TextRecycle = "";
		private string strDiscStorage = "";
		private string strDiscUsb = "";
		private string TextFailDelete = "";
		
		/// <summary>
		/// Throws at once when cf is null, because every later step reports through it.
		/// </summary>
		public DeleteRestoreClass(VELRETORCopyForm cf, DirectoryWnd fP, bool brestoreorempty, bool bempty, bool brestore)
		{
			if (cf == null) throw new Exception();
			fCf = cf;
			fParent = fP;
			theListView = fParent.TheListView;
			restoreorempty = brestoreorempty;
			empty = bempty;
			restore = brestore;
			TextRecycle = fParent.TextRecycle;
			strDiscStorage = fParent.GetTextDiscStorage;
			strDiscUsb = fParent.GetTextDiscUsb;
			TextFailDelete = fParent.GetTextFailDelete;
		}
		/// <summary>
		/// Any exception other than a thread abort is logged with its inner message appended, and
		/// the form is closed on both the normal and the failing path unless Break is set or it is
		/// disposed.
		/// </summary>
		public void DoWork()
		{
			try {
				if (restoreorempty)
					FilesRestoreDelete(restore);
				else
					RefreshRecycled(TextRecycle, empty);
				if (!fBreak && !fCf.DisposedForm)
					fCf.Invoke(fCf.theCloseDelegate);
				fCf = null;
			} catch (Exception e) {
				if (e.GetType() != typeof (System.Threading.ThreadAbortException)) {
					string msg = e.Message;
					if (e.InnerException != null)
						msg += " - " + e.InnerException.Message;
					
					if (!fBreak && fCf != null)
						fCf.Invoke(new VELRETORCopyForm.SetLogModifiedDelegate(fCf.SetLogModified), new object[]{false, "error", msg});
				}
				if (!fBreak && fCf != null && !fCf.DisposedForm) 
					fCf.Invoke(fCf.theCloseDelegate);
				fCf = null;
			}
		}
		
		/// <summary>
		/// When delFile is false each selected entry is first copied back to its folder and then
		/// removed from the recycle folder; when true it is only removed.
		/// </summary>
		private void FilesRestoreDelete(bool delFile)
		{
			string src = "";
			if (!fBreak)
				fCf.BeginInvoke(new VELRETORCopyForm.SetFileMaxDelegate(fCf.SetMaxFile), new object[]{theListView.SelectedItems.Count});
			// Finds the next unselected item after the focused one, or failing that the one before
			// it, so the parent can be given an item that stays after the selected ones go.
			int n = theListView.Items.IndexOf(theListView.FocusedItem);
			int i = 0;
			for (i = n; i < theListView.Items.Count; i++) {
				if (!theListView.Items[i].Selected)
					break;
			}
			if (i > theListView.Items.Count - 1) {
				for (i = n; i >= 0; i--) {
					if (!theListView.Items[i].Selected)
						break;
				}
			}
			if (i < 0)
				i = 0;
			if (theListView.Items[i] != null && theListView.Items[i].Text != fParent.TextFolderStr) {
				if (fParent != null && !fParent.DisposedForm)
					fParent.Trim(theListView.Items[i]);
				else
					fBreak = true;
			}
			bool check = true;
			string dest = "";
			string path = "";
			string file = "";
			foreach (MultiListViewItem it in theListView.SelectedItems) {
				if (fBreak)
					break;
				if (it.Text != fParent.TextFolderStr) {
					// SubItems hold what RefreshRecycled stored: 1 is the target folder, 5 the
					// recycle folder with a trailing backslash, 6 the stored name.
					file = it.SubItems[6];
					dest = it.SubItems[1];
					path = it.SubItems[5];
					src = path + file;
					// The first character is dropped and "$" put in its place, so stored name
					// "XAB12" gives data file "$AB12" and record "$IAB12.$info".
					file = file.Remove(0, 1);

					if (!fBreak && !fCf.DisposedForm)
						fCf.Invoke(new VELRETORCopyForm.SetSrcFileNameDelegate(fCf.SetSrcFileName), new object[]{new FileInfo(Path.Combine(dest, it.Text))});
					try {
						if (!delFile) {
							// Existence is tested before the copy so the form can tell whether the
							// folder and the file were created or overwritten.
							bool destExist = File.Exists(Path.Combine(dest, it.Text));
							bool destPathExist = Directory.Exists(dest);
							
							Directory.CreateDirectory(dest);
							File.Copy(path + "$" + file, Path.Combine(dest, it.Text), true);
							
							if (!destPathExist && !fBreak && !fCf.DisposedForm) 
								fCf.Invoke(new VELRETORCopyForm.SetEventModifiedDelegate(fCf.SetEventModified), new object[]{dest, destPathExist, false});
							if (!fBreak && !fCf.DisposedForm) 
								fCf.Invoke(new VELRETORCopyForm.SetEventModifiedDelegate(fCf.SetEventModified), new object[]{Path.Combine(dest, it.Text), destExist, true});
						}
						File.Delete(path + "$" + file);
						File.Delete(path + "$I" + file + ".$info");
						if (!check)
							break;
						if (!fBreak && !fCf.DisposedForm) 
							fCf.Invoke(fCf.StepItMAX);
					} catch (Exception e) {
						try {
							if (!fBreak && !fCf.DisposedForm) 
								fCf.Invoke(new VELRETORCopyForm.SetLogDelModifiedDelegate(fCf.SetLogDelModified), new object[]{"'" + src + "' " + TextFailDelete + " " + e.Message, true});
						} catch {}
						if (!fBreak && !fCf.DisposedForm) 
							fCf.Invoke(new VELRETORCopyForm.SetMessageDelegate(fCf.SetMessage), new object[]{"'" + src + "'\r\n" + TextFailDelete + "\r\n" + e.Message, ResourceMain.Warning});
					}
				}
			}
			if (!fBreak && !fCf.DisposedForm) 
				fCf.Invoke(new VELRETORCopyForm.SetEventModifiedDelegate(fCf.SetEventModified), new object[]{TextRecycle, true, false});
			// Rescans so the list shows only what is left.
			RefreshRecycled(TextRecycle, false);
		}
		/// <summary>
		/// With empty set each record and its data file are deleted; otherwise each record becomes
		/// a list item and the header counters are rebuilt.
		/// </summary>
		private void RefreshRecycled(string strRec, bool empty)
		{
			if (!fBreak)
				fCf.BeginInvoke(new VELRETORCopyForm.SetFileMaxDelegate(fCf.SetMaxFile), new object[]{300});
			if (theListView != null) {
				theListView.Items.Clear();
				theListView.theHeaderBar.NumberFile = 0;
				theListView.theHeaderBar.NumberFolder = 0;
				theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
				theListView.theHeaderBar.NumberOfBytesTotal = 0;
				theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
			}
			// Only folders under the root whose name begins with a non-empty storage or USB prefix
			// and that contain strRec are scanned.
			DirectoryInfo di = new DirectoryInfo("\\");
			DirectoryInfo[] drives = di.GetDirectories();
			MultiListViewItem li = null;
			long lastWriteTime = 0;

			bool check = true;
			int numUpdated = 0;
			List<string> localList = new List<string>();	
			for (int i=0; i<drives.Length; i++) {
				if (fBreak)
					break;
				if (strDiscStorage.Length > 0 && drives[i].Name.IndexOf(strDiscStorage) == 0 || 
				    strDiscUsb.Length > 0 && drives[i].Name.IndexOf(strDiscUsb) == 0) {
					if (Directory.Exists(drives[i].FullName + '\\' + strRec)) {
						localList.Add(drives[i].FullName + '\\' + strRec);
					}
				}
			}
			// The first progress maximum of 300 is replaced by the true count of ".$info" records.
			int n2 = 0;
			foreach(string path in localList) {
				FileInfo[] fi2 = new DirectoryInfo(path).GetFiles("*.$info");
				n2 += fi2.Length;
			}
			if (!fBreak)
				fCf.BeginInvoke(new VELRETORCopyForm.SetFileMaxDelegate(fCf.SetMaxFile), new object[]{n2});
			foreach(string path in localList) {
				numUpdated = 0;
				if (fBreak)
					break;
				check = true;
				FileInfo[] fileList = new DirectoryInfo(path).GetFiles();
				if (!fBreak)
					Array.Sort(fileList, new FileComparer(fParent.SortBy, fParent.Increase));
				
				foreach (FileInfo fi in fileList) {
					if (fBreak)
						break;
					// Counts the bytes of every file in the folder, data files and records alike.
					theListView.theHeaderBar.NumberOfBytesTotal += (ulong)fi.Length;
					if (fi.Extension == ".$info") {
						numUpdated++;
						StreamReader sr = new StreamReader(fi.FullName, System.Text.Encoding.UTF8, true, 512);
						string file = sr.ReadLine();
						string namefile = sr.ReadLine();
						string dest = sr.ReadLine();
						// A fourth line that is not a number throws here, which ends the whole run
						// through the handler in DoWork.
						lastWriteTime = Convert.ToInt64(sr.ReadLine());
						sr.Close();
						// Only the first record of each folder updates the file name on the form.
						if (check) {
							check = false;
							if (!fBreak && !fCf.DisposedForm) 
								fCf.Invoke(new VELRETORCopyForm.SetSrcFileNameDelegate(fCf.SetSrcFileName), new object[]{new FileInfo(dest + "\\" + namefile)});
						}
						if (empty) {
							FileInfo fiDelete = new FileInfo(fi.DirectoryName + "\\" + file);
							fiDelete.Delete();
							fi.Delete();
						} else {
							FileInfo fInf = new FileInfo(fi.DirectoryName + "\\" + file);
							li = new MultiListViewItem(namefile, theListView);
							li.SubItems.Add(dest);
							li.SubItems.Add(fInf.Length.ToString("N0", Config.DirNumberFormat));
							li.SubItems.Add(new DateTime(lastWriteTime).ToString(Language.GetDateTimeFormat));
							string attr = "";
							if (fParent != null && !fParent.DisposedForm)
								fParent.CreateAttrStr(fInf.Attributes, ref attr);
							else
								fBreak = true;
							li.SubItems.Add(attr);
							li.SubItems.Add(fi.DirectoryName + '\\');
							li.SubItems.Add(file);
							theListView.Items.Add(li);
							theListView.theHeaderBar.NumberFile ++;
						}
						if (!fBreak && !fCf.DisposedForm) 
							fCf.Invoke(fCf.StepItMAX);
					}
				}
			}
			if (empty && !fBreak && !fCf.DisposedForm) 
				fCf.Invoke(new VELRETORCopyForm.SetEventModifiedDelegate(fCf.SetEventModified), new object[]{TextRecycle, true, false});
			if (!fBreak && !fCf.DisposedForm)
				fCf.Invoke(new System.ComponentModel.CancelEventHandler(fCf.RefreshCtrl), new object[]{fCf, new System.ComponentModel.CancelEventArgs()});
		}
	}
}
