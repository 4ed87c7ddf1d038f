/*
 * Shows a modal progress dialog for a copy, move or delete job that runs on a thread the caller
 * supplies. The constructor binds each public delegate field to one of the Perform methods, so
 * outside code can use them to update two progress bars, the source and destination labels,
 * overwrite and warning prompts, log messages and recycle-bin deletes. ShowProcess stores the
 * thread and starts it right away if the window handle already exists; otherwise OnHandleCreated
 * starts it, except on the CE platform. It then blocks in ShowDialog. Cancelling sets Break on
 * this form and on the parent's delete or copy object, then closes the dialog, and ShowProcess
 * returns false.
 */
namespace CalraDor
{
    #region Using Directives 
    using System;

    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;
    using System.IO;

    using TelmeDor;



    #endregion
    public class VELRETORCopyForm : VELRETORFormBase
    {

        #region Properties 
        private IContainer components;
        private ProgressBar progressBar1;
        private ProgressBar progressBar2;
        private Button buttonCancel;
        private Label SrcLabel;
        private Label DestLabel;
        private Label labelSum;
        private VelretorMenuItem miCancel;
        private Label labelPercentDes;
        private Label labelPercentSrc;
        private VelretorMenuItem miCopy2;
        private VelretorMenuItem miCopy3;
        private VelretorMenuItem miCopy4;
        private VelretorMenuItem miCopy5;
        private VelretorMenuItem miCopy6;
        private TelmeDor.VelretorMenuItem miCopy7;
        private VelretorMenuItem miCopy8;
        private VelretorMenuItem miCopy9;


            /// <summary>
            /// Forwards to the parent window, so it throws NullReferenceException when the form was
            /// built with a null parent.
            /// </summary>
            public System.IO.FileAttributes GetFileAttributes
            {
                get
                {
                    return this.fParent.GetFileAttributes;
                }
            }
            /// <summary>
            /// Write-only. It sets the same flag that ShowProcess negates for its result, but
            /// unlike miCancel_Command it neither closes the form nor signals the parent's copy or
            /// delete object.
            /// </summary>
            public bool BreakProcess
            {
                set
                {
                    this.Break = value;
                }
            }
            /// <summary>
            /// Returns the move flag passed to the constructor; it is false for plain copies and
            /// for deletes.
            /// </summary>
            public bool GetMovedState
            {
                get
                {
                    return this.bMove;
                }
            }
        
        #endregion

        /// <summary>
        /// Set true by Click and reset to false by MouseDown. MouseUp cancels only when no Click
        /// came after the last MouseDown, so one press does not run the cancel path twice through
        /// Click and MouseUp.
        /// </summary>
        private bool bWasClick;

        /// <summary>
        /// True only while the window handle exists. ShowProcess reads it to decide whether it can
        /// start the worker thread itself or must leave that to OnHandleCreated.
        /// </summary>
        private bool bCreate;

        /// <summary>
        /// True when the constructor got a null destination. It decides which of the parent's
        /// worker objects receives Break, and whether free space is checked on the parent's drive
        /// or on the other window's drive.
        /// </summary>
        private bool bDeleteMode;

        private Thread threadCopy;

        /// <summary>
        /// Can be null; the constructor and OnLoad check it, but most other members dereference it
        /// directly.
        /// </summary>
        private DirectoryWnd fParent;
            private bool bMove;

            /// <summary>
            /// Becomes true on cancel and stays true; ShowProcess returns its negation once the
            /// dialog closes.
            /// </summary>
            private bool Break;

            /// <summary>
            /// When true at close, OnClosed calls RefreshDestWndFunc.
            /// </summary>
            public bool CopiedSomething;

            /// <summary>
            /// These three methods pass straight through to the parent window, which must be
            /// non-null.
            /// </summary>
            public string GetIsTextStorage(string name)
            {
                return this.fParent.GetIsTextStorage(name);
            }

            public string GetNextRecycleName(string maindirname)
            {
                return this.fParent.GetNextRecycleName(maindirname);
            }

            public bool SetNextRecycleName(string maindirname, string nameorigin, string namenew, string pathorigin, long deletetime)
            {
                return this.fParent.SetNextRecycleName(maindirname, nameorigin, namenew, pathorigin, deletetime);
            }

            /// <summary>
            /// Each delegate type matches one Perform method; the constructor creates one instance
            /// of each, and DisposeAll drops them.
            /// </summary>
            public delegate void CloseDelegate();

            public delegate void RefreshDestWndDelegate();

            public delegate void ResetDelegate();

            public delegate void SetDesFileNameDelegate(FileInfo fi);

            public delegate void SetEventModifiedDelegate(string name, bool existed, bool fileorfolder);

            public delegate void SetFileDelegate(int max);

            public delegate void SetFileMaxDelegate(int iMax);



            /// <summary>
            /// Returns the int result of PerformSetFileToRecycled: the shell call's return code, or
            /// -11 when that call threw.
            /// </summary>
            public delegate int SetFileToRecycledDelegate(string filefullname);

            public delegate void SetLogDelModifiedDelegate(string logmess, bool bNoCode);

            public delegate void SetLogModifiedDelegate(bool reWrite, string source, string dest);

            public delegate void SetMessageDelegate(string text, string caption);

            public delegate VELRETORDialogResult SetOverWriteDelegate();

            public delegate void SetSrcFileNameDelegate(FileInfo fi);

            public delegate void StepItDelegate();

            public delegate void StepItMaxDelegate();

            /// <summary>
            /// Public so outside code can call the form through them; they stay null until the
            /// constructor runs and are null again after DisposeAll.
            /// </summary>
            public VELRETORCopyForm.SetFileDelegate SetFile;

            public VELRETORCopyForm.SetFileMaxDelegate SetMaxFile;

            public VELRETORCopyForm.StepItMaxDelegate StepItMAX;

            public VELRETORCopyForm.RefreshDestWndDelegate RefreshDestWindow;

            public VELRETORCopyForm.StepItDelegate StepIt;

            public VELRETORCopyForm.ResetDelegate ResetProgressBar;

            public VELRETORCopyForm.CloseDelegate theCloseDelegate;

            public VELRETORCopyForm.SetSrcFileNameDelegate SetSrcFileName;

            public VELRETORCopyForm.SetDesFileNameDelegate SetDesFileName;

            public VELRETORCopyForm.SetOverWriteDelegate SetOverWrite;

            public VELRETORCopyForm.SetMessageDelegate SetMessage;

            public VELRETORCopyForm.SetEventModifiedDelegate SetEventModified;

            public VELRETORCopyForm.SetLogModifiedDelegate SetLogModified;

            public VELRETORCopyForm.SetLogDelModifiedDelegate SetLogDelModified;

            public VELRETORCopyForm.SetFileToRecycledDelegate SetFileToRecycled;



            /// <summary>
            /// A null dest selects delete mode. For example, (parent, "a.txt", null, false) sets
            /// the title to the Delete resource and shows "To: " with an empty path, while a
            /// non-null dest with move true uses the CopyMove title.
            /// </summary>
            public VELRETORCopyForm(DirectoryWnd parent, string src, string dest, bool move)
            {
                this.InitializeComponent();
                this.FormBorderStyle = FormBorderStyle.FixedDialog;
                this.EnabledTopMost = true;
                this.bMove = move;
                this.bDeleteMode = dest == null;
                if (dest == null)
                {
                    this.Text = ResourceMain.Delete;
                    dest = "";
                }
                else if (move)
                {
                    this.Text = ResourceMain.CopyMove;
                }
                else
                {
                    this.Text = ResourceMain.CopyForm;
                }
                this.buttonCancel.Text = ResourceMain.FindCancel;
                this.miCancel.Text = ResourceMain.FindCancel;

                this.SrcLabel.Text = ResourceMain.CopyFrom + ": " + src;
                this.DestLabel.Text = ResourceMain.CopyTo + ": " + dest;

                // The parent is cast to VELRETORFormPanelBase to get its form and panel, and
                // OnClosed shows both again when the dialog closes.
                if (parent != null)
                {
                    this.skeyAllMenu.ParentForm = ((VELRETORFormPanelBase)parent).GetThisForm;
                    this.skeyAllMenu.ParentPanel = ((VELRETORFormPanelBase)parent).GetThisPanel;
                }
                // Wraps Close, so outside code can close the form through this field.
                this.theCloseDelegate = new CloseDelegate(this.Close);
                this.fParent = parent;
                if (this.fParent != null)
                {
                    // Index comes from the parent and is passed with every message this form
                    // fires, so log entries are tied to that window.
                    this.Index = this.fParent.Index;
                }
                this.StepIt = new VELRETORCopyForm.StepItDelegate(this.PerformStepIt);
                this.ResetProgressBar = new VELRETORCopyForm.ResetDelegate(this.PerformResetProgressBar);
                this.SetFile = new VELRETORCopyForm.SetFileDelegate(this.PerformSetFile);
                this.SetMaxFile = new VELRETORCopyForm.SetFileMaxDelegate(this.PerformSetMAX);
                this.StepItMAX = new VELRETORCopyForm.StepItMaxDelegate(this.PerformStepItMAX);
                this.RefreshDestWindow = new VELRETORCopyForm.RefreshDestWndDelegate(this.RefreshDestWndFunc);
                this.SetSrcFileName = new VELRETORCopyForm.SetSrcFileNameDelegate(this.PerformSetSrcFileName);
                this.SetDesFileName = new VELRETORCopyForm.SetDesFileNameDelegate(this.PerformSetDesFileName);
                this.SetOverWrite = new VELRETORCopyForm.SetOverWriteDelegate(this.PerformSetOverWrite);
                this.SetMessage = new VELRETORCopyForm.SetMessageDelegate(this.PerformSetMessage);
                this.SetEventModified = new VELRETORCopyForm.SetEventModifiedDelegate(this.PerformSetEventModified);
                this.SetLogModified = new VELRETORCopyForm.SetLogModifiedDelegate(this.PerformSetLogModified);
                this.SetLogDelModified = new VELRETORCopyForm.SetLogDelModifiedDelegate(this.PerformSetLogDelModified);
                this.SetFileToRecycled = new VELRETORCopyForm.SetFileToRecycledDelegate(this.PerformSetFileToRecycled);


                // Applies the active display colours to every label and progress bar; the cancel
                // button keeps the system control background.
                this.BackColor = Display.ColorActiveForm;
                this.ForeColor = Display.ColorActiveText;
                this.buttonCancel.BackColor = SystemColors.Control;
                this.buttonCancel.ForeColor = this.ForeColor;
                this.DestLabel.BackColor = this.BackColor;
                this.DestLabel.ForeColor = this.ForeColor;
                this.SrcLabel.BackColor = this.BackColor;
                this.SrcLabel.ForeColor = this.ForeColor;
                this.labelPercentDes.BackColor = this.BackColor;
                this.labelPercentDes.ForeColor = this.ForeColor;
                this.labelPercentSrc.BackColor = this.BackColor;
                this.labelPercentSrc.ForeColor = this.ForeColor;
                this.progressBar1.BackColor = this.BackColor;
                this.progressBar1.ForeColor = this.ForeColor;
                this.progressBar2.BackColor = this.BackColor;
                this.progressBar2.ForeColor = this.ForeColor;
                this.labelSum.BackColor = this.BackColor;
                this.labelSum.ForeColor = this.ForeColor;
                this.buttonCancel.BackColor = SystemColors.Control;
                // The mouse handlers are attached here, while Click and the key handlers are
                // attached in InitializeComponent; both sets are needed for the bWasClick guard.
                this.buttonCancel.MouseDown += new MouseEventHandler(this.buttonCancel_MouseDown);
                this.buttonCancel.MouseUp += new MouseEventHandler(this.buttonCancel_MouseUp);
            }
            /// <summary>
            /// Holds the last destination path from PerformSetDesFileName, which
            /// PerformSetOverWrite shows in its prompt.
            /// </summary>
            private string destFile = "";

            public string TextRecycle = "";

            public string TextFailOnlyRead = "";

            /// <summary>
            /// Shows the parent form and panel again, skipping any that are disposed. If anything
            /// was copied, it also runs the destination refresh before the base close logic.
            /// </summary>
            protected override void OnClosed(EventArgs e)
            {
                if (skeyAllMenu.ParentForm != null && !skeyAllMenu.ParentForm.DisposedForm)
                    skeyAllMenu.ParentForm.ShowWindow();

                if (skeyAllMenu.ParentPanel != null && !skeyAllMenu.ParentPanel.DisposedForm)
                    skeyAllMenu.ParentPanel.ShowWindow();

                if (CopiedSomething)
                {
                    RefreshDestWndFunc();
                }

                base.OnClosed(e);
            }

            /// <summary>
            /// bCreate is set before the base call so that ShowProcess running from here on can
            /// start the thread itself.
            /// </summary>
            protected override void OnHandleCreated(EventArgs e)
            {
                this.bCreate = true;



                base.OnHandleCreated(e);





                // Covers the case where ShowProcess stored the thread before the handle existed.
                // Off the CE platform the thread starts here, once the window can receive updates.
                if (!Config.GetPlatformCE && this.threadCopy != null)
                {
                    this.threadCopy.Start();
                }
            }

            /// <summary>
            /// Clearing bCreate makes a later ShowProcess leave the start to the next
            /// OnHandleCreated.
            /// </summary>
            protected override void OnHandleDestroyed(EventArgs e)
            {
                this.bCreate = false;



                base.OnHandleDestroyed(e);
            }




            /// <summary>
            /// Drops every reference to the parent, the thread and the callbacks so the form no
            /// longer keeps them reachable, then runs the base cleanup.
            /// </summary>
            protected override void DisposeAll()
            {
                this.fParent = null;
                this.destFile = null;
                this.threadCopy = null;
                this.StepIt = null;
                this.ResetProgressBar = null;
                this.SetFile = null;
                this.SetMaxFile = null;
                this.StepItMAX = null;
                this.RefreshDestWindow = null;
                this.SetSrcFileName = null;
                this.SetDesFileName = null;
                this.SetOverWrite = null;
                this.SetMessage = null;
                this.SetEventModified = null;
                this.SetLogModified = null;
                this.SetLogDelModified = null;
                this.SetFileToRecycled = null;



                base.DisposeAll();
            }

            /// <summary>
            /// Blocks until the dialog closes. Example: if the user cancels halfway,
            /// miCancel_Command sets Break and closes the form, ShowDialog returns, and the method
            /// returns false; if the job ends without a cancel, it returns true.
            /// DirectoryWnd.ResetPathSave runs in both cases after the dialog is gone.
            /// </summary>
            public bool ShowProcess(Thread threadstart)
            {
                this.threadCopy = threadstart;
                if (this.bCreate)
                {
                    this.threadCopy.Start();
                }
                base.ShowDialog();
                DirectoryWnd.ResetPathSave();
                return !this.Break;
            }

            protected override void OnDeactivate(EventArgs e)
            {
                base.OnDeactivate(e);
            }

            /// <summary>
            /// Centres the dialog on the parent. fParent's Left and Top are offset by its top-level
            /// control's position. Example: parent Left 0, Width 240, dialog Width 200 and
            /// top-level Left 10 gives X = 0 + (240-200)/2 + 10 = 30.
            /// </summary>
            protected override void OnLoad(EventArgs e)
            {
                if (this.fParent != null)
                {
                    int sx = 0;
                    int sy = 0;
                    if (this.fParent.TopLevelControl != null)
                    {
                        sx = this.fParent.TopLevelControl.Left;
                        sy = this.fParent.TopLevelControl.Top;
                    }
                    this.Location = new Point(this.fParent.Left + (this.fParent.Width - this.Width) / 2 + sx, this.fParent.Top + (this.fParent.Height - this.Height) / 2 + sy);
                }
                this.skeyAllMenu.ThisForm = this;
                if (this.fParent != null)
                {
                    // Borrows the parent's softkey bar. ParentMenu is filled only if nothing has
                    // set it yet, and the bar is then switched to this form's menu.
                    this.softkeyForm = this.fParent.softkeyForm;
                    if (this.skeyAllMenu.ParentMenu == null)
                    {
                        this.skeyAllMenu.ParentMenu = this.fParent.skeyAllMenu.ActiveMenu;
                    }
                }
                if (this.softkeyForm != null)
                {
                    this.softkeyForm.softkey.Menu = this.skeyAllMenu;
                }



                base.OnLoad(e);



            }
            /// <summary>
            /// Ignores zero or negative counts, which leaves the previous maximum in place; it is 1
            /// from InitializeComponent until the first positive call.
            /// </summary>
            public void PerformSetFile(int max)
            {
                if (max > 0)
                {
                    this.progressBar1.Maximum = max;
                }
            }

            /// <summary>
            /// fileorfolder true fires the file-modified event, false the folder-modified event,
            /// and existed is passed on unchanged.
            /// </summary>
            public void PerformSetEventModified(string name, bool existed, bool fileorfolder)
            {
                if (fileorfolder == true)
                    VELRETOREventClass.EventFileModifiedFire(name, existed);
                else
                    VELRETOREventClass.EventFolderModifiedFire(name, existed);
            }

            /// <summary>
            /// Builds a log line from the operation word, an optional overwrite note, then "source
            /// &gt;&gt; dest". A moved file that replaced another is logged as CopyMove + " (" +
            /// CopyOverwrite + "): " + source + " &gt;&gt; " + dest.
            /// </summary>
            public void PerformSetLogModified(bool reWrite, string source, string dest)
            {
                string text = "";

                if (reWrite)
                {
                    text = " (" + ResourceMain.CopyOverwrite + ")";
                }
                if (this.bMove)
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 126, ResourceMain.CopyMove + text + ": " + source + " >> " + dest);
                }
                else
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 126, ResourceMain.CopyForm + text + ": " + source + " >> " + dest);
                }
            }

            /// <summary>
            /// With bNoCode the text goes out under code 902, the code this form also uses for its
            /// error messages. Otherwise it goes out under 126, with the recycle note appended when
            /// the recycle bin is enabled.
            /// </summary>
            public void PerformSetLogDelModified(string logmess, bool bNoCode)
            {
                if (bNoCode)
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 902, logmess);
                }
                else
                {
                    if (DirectoryWnd.GetEnableRecycle)
                        VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 126, logmess + " >> " + ResourceMain.DeleteToRecycle);
                    else
                        VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 126, logmess);
                }
            }

            /// <summary>
            /// Calls the shell delete with FOF_ALLOWUNDO, which sends the item to the recycle bin
            /// instead of erasing it. The other flags suppress progress and confirmation UI but
            /// keep the warning when the item cannot be recycled.
            /// </summary>
            public int PerformSetFileToRecycled(string filefullname)
            {
                try
                {
                    WinCEAPI.SHFILEOPSTRUCT shstruct = new WinCEAPI.SHFILEOPSTRUCT();
                    shstruct.wFunc = WinCEAPI.FileFuncFlags.FO_DELETE;
                    // SHFileOperation reads pFrom as a list of null-terminated names ended by an
                    // extra null, so a single name needs the double terminator.
                    shstruct.pFrom = filefullname + "\0\0";
                    shstruct.fFlags = WinCEAPI.FILEOP_FLAGS.FOF_SILENT | WinCEAPI.FILEOP_FLAGS.FOF_NOCONFIRMATION | WinCEAPI.FILEOP_FLAGS.FOF_ALLOWUNDO | WinCEAPI.FILEOP_FLAGS.FOF_WANTNUKEWARNING;
                    return WinCEAPI.API_SHFileOperation(ref shstruct);
                }
                catch (Exception x)
                {
                    string s = x.Message;
                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 902, "FileToRecycled: " + s);
                }
                // Reached only when the call threw, after the error was logged. The caller can
                // tell this apart from the shell's own return codes, where 0 means success.
                return -11;
            }

            /// <summary>
            /// Shows only the file name, not the path. It then compares the file size with free
            /// space: the parent's drive in delete mode or when there is no other window, and
            /// otherwise the other window's drive. For example, a 5000-byte file with 4096 bytes
            /// free shows the no-space message and cancels the job; equal sizes cancel too, because
            /// the test is &gt;=.
            /// </summary>
            public void PerformSetSrcFileName(FileInfo fi)
            {
                try
                {
                    this.SrcLabel.Text = ResourceMain.CopyFrom + ": " + fi.Name;

                    ulong iSpace = this.fParent.DiskFreeSpace;

                    if (!this.bDeleteMode && this.fParent.OtherWindow != null)
                    {
                        iSpace = this.fParent.OtherWindow.DiskFreeSpace;
                    }

                    if (Convert.ToUInt64(fi.Length) >= iSpace)
                    {
                        VELRETORMessageBox.Show(this.fParent, ResourceMain.CopyNoFreeSpace);
                        this.miCancel_Command();
                    }
                }
                catch (Exception x)
                {

                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 902, "Copy error1:" + x.Message);
                }
            }

            /// <summary>
            /// Stores the full path for a later overwrite prompt and shows it on the destination
            /// label, which is taller than the source label so longer paths fit.
            /// </summary>
            public void PerformSetDesFileName(FileInfo fi)
            {
                this.destFile = fi.FullName;
                this.DestLabel.Text = ResourceMain.CopyTo + ": " + fi.FullName;

            }

            /// <summary>
            /// Asks Yes/No with the destination path on the first line, then gives focus back to
            /// this form and puts its menu back on the softkey bar. If anything throws, it logs
            /// "Copy error2" and answers No, so a failed prompt does not overwrite.
            /// </summary>
            public VELRETORDialogResult PerformSetOverWrite()
            {
                try
                {

                    VELRETORDialogResult result = VELRETORMessageBox.Show(this.fParent, this.destFile + "\r\n" + ResourceMain.CopyExistsFile, ResourceMain.CopyOverwrite + "?",
                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                        VELRETORMessageBoxDefaultButton.Button1);


                    this.Focus();
                    if (this.softkeyForm != null)
                    {
                        this.softkeyForm.softkey.Menu = this.skeyAllMenu;
                    }

                    return result;
                }
                catch (Exception x)
                {

                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 902, "Copy error2:" + x.Message);
                }
                return VELRETORDialogResult.No;
            }

            /// <summary>
            /// Shows an OK/Cancel warning. Cancel stops the whole job through miCancel_Command,
            /// while OK only hands focus and the softkey menu back to this form.
            /// </summary>
            public void PerformSetMessage(string text, string caption)
            {

                try
                {
                    VELRETORDialogResult velreTorDialogResult = VELRETORMessageBox.Show(this.fParent, text, caption, VELRETORMessageBoxButtons.OKCancel, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                    if (velreTorDialogResult == VELRETORDialogResult.Cancel)
                    {
                        this.miCancel_Command();
                    }
                    this.Focus();
                    if (this.softkeyForm != null)
                    {
                        this.softkeyForm.softkey.Menu = this.skeyAllMenu;
                    }
                }
                catch (Exception x)
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 902, "Copy error3:" + x.Message);
                }
            }

            /// <summary>
            /// A positive count sets the overall bar's maximum and resets its value to 0, while a
            /// non-positive count leaves the bar unchanged. The counter label is refreshed either
            /// way; for example, 12 gives "0/12".
            /// </summary>
            public void PerformSetMAX(int sumSize)
            {
                if (sumSize > 0)
                {

                    this.progressBar2.Maximum = sumSize;
                    this.progressBar2.Value = 0;

                }
                this.labelSum.Text = this.progressBar2.Value + "/" + this.progressBar2.Maximum;
            }

            /// <summary>
            /// Advances the overall bar without passing its maximum and updates the counter and the
            /// percentage. The percentage uses integer division, so 1 of 3 shows "33%". The Maximum
            /// check keeps the division from running on zero.
            /// </summary>
            public void PerformStepItMAX()
            {
                try
                {
                    if (this.progressBar2.Value + 1 <= this.progressBar2.Maximum)
                    {
                        this.progressBar2.Value++;
                    }
                    this.labelSum.Text = this.progressBar2.Value + "/" + this.progressBar2.Maximum;
                    if (this.progressBar2.Maximum != 0)
                    {
                        int percent = 100 * this.progressBar2.Value / this.progressBar2.Maximum;

                        this.labelPercentDes.Text = percent.ToString() + "%";
                    }
                }
                catch (Exception x)
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 902, "Copy error4:" + x.Message);
                }

            }
            public void RefreshDestWndFunc()
            {
            }

            /// <summary>
            /// Runs on the UI thread once the recycle job has filled the parent's list, so the
            /// header counts and the item area show the new items.
            /// </summary>
            public void RefreshCtrl(object sender, System.ComponentModel.CancelEventArgs e)
            {
                this.fParent.TheListView.theHeaderBar.Invalidate();
                this.fParent.TheListView.theItemArea.RefreshItemControl();
            }

            /// <summary>
            /// Same stepping as the overall bar but for the first bar. Example: after
            /// PerformSetFile(4), two steps give 100*2/4 = 50%. With the initial maximum of 1, a
            /// single step shows 100%.
            /// </summary>
            public void PerformStepIt()
            {
                if (this.progressBar1.Value + 1 <= this.progressBar1.Maximum)
                {
                    this.progressBar1.Value++;
                }
                if (this.progressBar1.Maximum != 0)
                {
                    int percent = 100 * this.progressBar1.Value / this.progressBar1.Maximum;

                    this.labelPercentSrc.Text = percent.ToString() + "%";
                }

            }

            /// <summary>
            /// Resets only the first bar and its percentage; the overall bar is reset by
            /// PerformSetMAX.
            /// </summary>
            public void PerformResetProgressBar()
            {
                this.progressBar1.Value = 0;
                this.labelPercentSrc.Text = "0%";
            }

            private void buttonCancel_MouseUp(object sender, MouseEventArgs e)
            {
                if (!this.bWasClick)
                {
                    this.miCancel_Command();
                }
            }

            private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
            {
                this.bWasClick = false;
            }

            private void buttonCancel_Click(object sender, EventArgs e)
            {
                this.bWasClick = true;
                this.miCancel_Command();
            }

            /// <summary>
            /// The common cancel path for the button, the menu item, the keys and the prompts. It
            /// sets Break here and on the parent's delete or copy object, chosen by bDeleteMode,
            /// then closes the dialog, which ends ShowDialog in ShowProcess. It needs a non-null
            /// parent.
            /// </summary>
            private void miCancel_Command()
            {
                this.Break = true;
                if (this.bDeleteMode)
                {
                    this.fParent.theDelClass.Break = true;
                }
                else
                {
                    this.fParent.theCopyClass.Break = true;
                }
                base.Close();
            }

            /// <summary>
            /// Escape, Return and Space on the cancel button all cancel. Every key, including
            /// these, is still passed on to the softkey form.
            /// </summary>
            private void buttonCancel_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
                {
                    this.miCancel_Command();
                }
                if (this.softkeyForm != null)
                {
                    this.softkeyForm.OnKeyDown(sender, e);
                }
            }

            private void buttonCancel_KeyUp(object sender, KeyEventArgs e)
            {
                if (this.softkeyForm != null)
                {
                    this.softkeyForm.OnKeyUp(sender, e);
                }
            }

            /// <summary>
            /// Disposes the designer container only on an explicit dispose, then runs the base
            /// dispose.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Lays out the per-step bar with its percentage at the top and the overall bar with
            /// its counter below. Only miCancel has a command handler; miCopy2 to miCopy9 are added
            /// with empty text. progressBar1 starts with a maximum of 1, and progressBar2 keeps the
            /// ProgressBar default until PerformSetMAX runs.
            /// </summary>
            private void InitializeComponent()
            {
                this.progressBar1 = new ProgressBar();
                this.progressBar2 = new ProgressBar();
                this.buttonCancel = new Button();
                this.SrcLabel = new Label();
                this.DestLabel = new Label();
                this.labelPercentDes = new Label();
                this.labelPercentSrc = new Label();
                this.labelSum = new Label();
                this.miCancel = new VelretorMenuItem();
                this.miCopy2 = new VelretorMenuItem();
                this.miCopy3 = new VelretorMenuItem();
                this.miCopy4 = new VelretorMenuItem();
                this.miCopy5 = new VelretorMenuItem();
                this.miCopy6 = new VelretorMenuItem();
                this.miCopy7 = new VelretorMenuItem();
                this.miCopy8 = new VelretorMenuItem();
                this.miCopy9 = new VelretorMenuItem();
                this.SuspendLayout();
                // 
                // mainMenuVELRETOR
                // 
                this.mainMenuVELRETOR.MenuItems.Add(this.miCancel);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy2);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy3);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy4);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy5);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy6);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy7);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy8);
                this.mainMenuVELRETOR.MenuItems.Add(this.miCopy9);
                // 
                // progressBar1
                // 
                this.progressBar1.Location = new Point(4, 24);
                this.progressBar1.Maximum = 1;
                this.progressBar1.Name = "progressBar1";
                this.progressBar1.Size = new Size(252, 20);
                // 
                // progressBar2
                // 
                this.progressBar2.Location = new Point(4, 85);
                this.progressBar2.Name = "progressBar2";
                this.progressBar2.Size = new Size(252, 20);
                // 
                // buttonCancel
                // 
                this.buttonCancel.Location = new Point(60, 108);
                this.buttonCancel.Name = "buttonCancel";
                this.buttonCancel.Size = new Size(170, 24);
                this.buttonCancel.TabIndex = 3;
                this.buttonCancel.Text = "Cancel";
                this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
                this.buttonCancel.KeyUp += new KeyEventHandler(this.buttonCancel_KeyUp);
                this.buttonCancel.KeyDown += new KeyEventHandler(this.buttonCancel_KeyDown);
                // 
                // SrcLabel
                // 
                this.SrcLabel.Location = new Point(2, 2);
                this.SrcLabel.Name = "SrcLabel";
                this.SrcLabel.Size = new Size(296, 20);
                this.SrcLabel.Text = "From:";
                // 
                // DestLabel
                // 
                this.DestLabel.Location = new Point(2, 46);
                this.DestLabel.Name = "DestLabel";
                this.DestLabel.Size = new Size(296, 36);
                this.DestLabel.Text = "To:";
                // 
                // labelPercentDes
                // 
                this.labelPercentDes.Location = new Point(256, 85);
                this.labelPercentDes.Name = "labelPercentDes";
                this.labelPercentDes.Size = new Size(41, 20);
                this.labelPercentDes.Text = "0%";
                this.labelPercentDes.TextAlign = ContentAlignment.TopRight;
                // 
                // labelPercentSrc
                // 
                this.labelPercentSrc.Location = new Point(256, 24);
                this.labelPercentSrc.Name = "labelPercentSrc";
                this.labelPercentSrc.Size = new Size(41, 20);
                this.labelPercentSrc.Text = "0%";
                this.labelPercentSrc.TextAlign = ContentAlignment.TopRight;
                // 
                // miCancel
                // 
                this.miCancel.MenuImage = null;
                this.miCancel.Text = "Cancel";
                this.miCancel.Type = VelretorMenuItem.tItemMode.Normal;
                this.miCancel.Command += new VelretorMenuItem.tCommand(this.miCancel_Command);
                // 
                // miCopy2
                // 
                this.miCopy2.MenuImage = null;
                this.miCopy2.Text = "";
                this.miCopy2.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // miCopy3
                // 
                this.miCopy3.MenuImage = null;
                this.miCopy3.Text = "";
                this.miCopy3.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // miCopy4
                // 
                this.miCopy4.MenuImage = null;
                this.miCopy4.Text = "";
                this.miCopy4.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // miCopy5
                // 
                this.miCopy5.MenuImage = null;
                this.miCopy5.Text = "";
                this.miCopy5.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // miCopy6
                // 
                this.miCopy6.MenuImage = null;
                this.miCopy6.Text = "";
                this.miCopy6.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // miCopy7
                // 
                this.miCopy7.MenuImage = null;
                this.miCopy7.Text = "";
                this.miCopy7.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // miCopy8
                // 
                this.miCopy8.MenuImage = null;
                this.miCopy8.Text = "";
                this.miCopy8.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // miCopy9
                // 
                this.miCopy9.MenuImage = null;
                this.miCopy9.Text = "";
                this.miCopy9.Type = VelretorMenuItem.tItemMode.Normal;
                // 
                // labelSum
                // 
                this.labelSum.Location = new Point(196, 110);
                this.labelSum.Name = "labelSum";
                this.labelSum.Size = new Size(100, 20);
                this.labelSum.Text = "0/0";
                this.labelSum.TextAlign = ContentAlignment.TopRight;
                // 
                // VELRETORCopyForm
                // 
                this.AutoScaleDimensions = new SizeF(96F, 96F);
                this.AutoScaleMode = AutoScaleMode.Dpi;
                this.ClientSize = new Size(298, 135);
                this.Controls.Add(this.labelPercentSrc);
                this.Controls.Add(this.labelPercentDes);
                this.Controls.Add(this.DestLabel);
                this.Controls.Add(this.SrcLabel);
                this.Controls.Add(this.buttonCancel);
                this.Controls.Add(this.labelSum);
                this.Controls.Add(this.progressBar2);
                this.Controls.Add(this.progressBar1);
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "VELRETORCopyForm";
                this.Text = "Copy";
                this.ResumeLayout(false);
            }



    } // End of Class ------------------     
}
