/*
 * Implements a file-search dialog that belongs to a DirectoryWnd: the user types a search text, a
 * FindClass instance runs on a background thread over the folder shown in labelDirectory, and the
 * results fill listBoxResult. ButtonEnabled switches the form between idle and running, and
 * fFindRun makes the Find and Cancel commands either start or close in the idle state, or set
 * Break while running. Choosing a result hands it to the parent's RefreshListViewGoFolder and
 * closes the dialog. Static fields keep the last search text and a larger-than-minimum window size
 * for the next dialog opened in the process.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using CalraDor;
using System.Threading;
using System.Runtime.InteropServices;

namespace CalraDor
{
    public class VELRETORFileFind : TouchRealForm
    {
        /// <summary>
        /// Static, so shared by every instance: the constructor copies it into the text box, and
        /// miFind_Command and miGoto_Command overwrite it.
        /// </summary>
        private static string lastFind = "";
        /// <summary>
        /// Zero means "use the designer size"; the constructor applies the stored size only when
        /// both values are above zero.
        /// </summary>
        private static int lastWidth = 0;
        private static int lastHeight = 0;
        /// <summary>
        /// OnResize clamps the form to these bounds, and miGoto_Command remembers a size only when
        /// it exceeds them.
        /// </summary>
        private int minSizeWidth = 318;
        private int minSizeHeight = 265;
        private FindClass findClass;
        /// <summary>
        /// Snapshot of the query and folder taken when a search starts (ButtonEnabled(false));
        /// strFolder starts as the constructor's directory and is what FindClass receives.
        /// </summary>
        private string strFind = "";
        private string strFolder = "";
        private DirectoryWnd fParent;
        /// <summary>
        /// True only while a search is running; changed solely through ButtonEnabled.
        /// </summary>
        private bool fFindRun;
        /// <summary>
        /// Public delegate fields that other code can invoke to report back; the constructor binds
        /// each one to a private handler of this form.
        /// </summary>
        public delegate void FindResultDelegate();
        public FindResultDelegate FindResult;
        public delegate void FindSendMessageDelegate(string errorMessage);
        public FindSendMessageDelegate FindSendMessage;
        public delegate void WhereSearchingDelegate(string directory);
        public WhereSearchingDelegate WhereSearching;
        private System.ComponentModel.IContainer components;
        private TelmeDor.NumericTextBox textBoxFind;
        private System.Windows.Forms.Label labelWhat;
        private TelmeDor.VELRETORButton velretorButton1;
        private TelmeDor.VELRETORButton velretorButton2;
        private TelmeDor.VELRETORButton velretorButton3;
        private System.Windows.Forms.Panel panelResult;
        private System.Windows.Forms.ListBox listBoxResult;
        private System.Windows.Forms.Label labelWhere;
        private TelmeDor.VELRETORLabel labelDirectory;
        private System.Windows.Forms.Label labelResult;
        private TelmeDor.VelretorMenuItem miFind;
        private TelmeDor.VelretorMenuItem miGoto;
        private TelmeDor.VelretorMenuItem miCancel;
        private System.Windows.Forms.Label labelFindDir;
        private TelmeDor.VelretorMenuItem miFind4;
        private TelmeDor.VelretorMenuItem miFind5;
        private TelmeDor.VelretorMenuItem miFind6;
        private TelmeDor.VelretorMenuItem miFind7;
        private TelmeDor.VelretorMenuItem miFind8;
        private TelmeDor.VelretorMenuItem miFind9;

        /// <summary>
        /// Builds the form, wires the soft-key menu to the parent when one is given, localizes
        /// every caption, applies the display colours and restores the last query and size.
        /// </summary>
        public VELRETORFileFind(DirectoryWnd parent, string directory)
        {
            this.fParent = parent;
            this.InitializeComponent();
            this.captionBar.MoveBtnVisible = true;
            this.CloseReally = true;

            if (parent != null)
            {
                this.skeyAllMenu.ParentForm = parent.GetThisForm;
                this.skeyAllMenu.ParentPanel = parent.GetThisPanel;
            }
            this.strFolder = directory;
            labelDirectory.Text = directory;
            this.FindResult = new FindResultDelegate(FindResultLeer);
            this.FindSendMessage = new FindSendMessageDelegate(PerformFindSendMessage);
            this.WhereSearching = new WhereSearchingDelegate(PerformWhereSearching);

            this.velretorButton1.KeyDown += new KeyEventHandler(All_KeyDown);
            this.velretorButton1.KeyUp += new KeyEventHandler(All_KeyUp);
            this.velretorButton2.KeyDown += new KeyEventHandler(All_KeyDown);
            this.velretorButton2.KeyUp += new KeyEventHandler(All_KeyUp);
            this.velretorButton3.KeyDown += new KeyEventHandler(All_KeyDown);
            this.velretorButton3.KeyUp += new KeyEventHandler(All_KeyUp);
            this.textBoxFind.KeyDown += new KeyEventHandler(All_KeyDown);
            this.textBoxFind.KeyUp += new KeyEventHandler(All_KeyUp);
            this.listBoxResult.KeyDown += new KeyEventHandler(All_KeyDown);
            this.listBoxResult.KeyUp += new KeyEventHandler(All_KeyUp);
            this.listBoxResult.DoubleClick += new EventHandler(listBoxResult_DoubleClick);
            // The designer adds one placeholder item; it is replaced with the localized "no files"
            // text.
            if (this.listBoxResult.Items.Count > 0)
            {
                this.listBoxResult.Items[0] = ResourceMain.FindNoFiles;
            }
            miFind.Text = ResourceMain.FindSearch;
            miGoto.Text = ResourceMain.FindGoto;
            miCancel.Text = ResourceMain.FindCancel;

            this.Text = ResourceMain.FindForm;
            this.labelWhat.Text = ResourceMain.FindWhat;
            this.labelWhere.Text = ResourceMain.FindWhere;
            this.labelResult.Text = ResourceMain.FindResult;
            this.velretorButton1.Text = ResourceMain.FindSearch;
            this.velretorButton2.Text = ResourceMain.FindGoto;
            this.velretorButton3.Text = ResourceMain.FindCancel;

            this.BackColor = Display.ColorActiveForm;
            this.ForeColor = Display.ColorActiveText;
            this.velretorButton1.SetColors(Display.ColorActiveBack, this.ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.velretorButton2.SetColors(Display.ColorActiveBack, this.ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.velretorButton3.SetColors(Display.ColorActiveBack, this.ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.labelDirectory.SetColors(Display.ColorActiveForm, this.ForeColor, Display.ColorActiveBorder);
            this.labelFindDir.BackColor = this.BackColor;
            this.labelFindDir.ForeColor = this.ForeColor;
            this.labelResult.BackColor = this.BackColor;
            this.labelResult.ForeColor = this.ForeColor;
            this.labelWhat.BackColor = this.BackColor;
            this.labelWhat.ForeColor = this.ForeColor;
            this.labelWhere.BackColor = this.BackColor;
            this.labelWhere.ForeColor = this.ForeColor;
            this.textBoxFind.BackColor = Display.ColorEditBack;
            this.textBoxFind.ForeColor = Display.ColorEditText;
            this.listBoxResult.BackColor = Display.ColorEditBack;
            this.listBoxResult.ForeColor = this.ForeColor;

            SendShowKeyboardVisible = true;
            this.textBoxFind.Text = lastFind;
            // Both must be positive, so a remembered width without a height, or the reverse, is
            // ignored.
            if (lastWidth > 0 && lastHeight > 0)
            {
                this.Size = new Size(lastWidth, lastHeight);
            }
        }
        /// <summary>
        /// Overridden with empty bodies, so the base implementations do not run for this form.
        /// </summary>
        public override void StoreOriginalSizes()
        {
        }
        public override void DoResizeControls()
        {
        }
        /// <summary>
        /// Reads straight from fParent, which DisposeAll sets to null, so this is only usable
        /// before disposal.
        /// </summary>
        public string GetTextRecycleBin
        {
            get { return fParent.TextRecycle; }
        }

        private void listBoxResult_DoubleClick(object sender, EventArgs e)
        {
            miGoto_Command();
        }

        /// <summary>
        /// Shared key handler for the buttons, text box and list. Enter or Space activates the
        /// focused button or opens the selected result; Escape goes through miCancel_Command, so it
        /// stops a running search rather than closing.
        /// </summary>
        private void All_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Enter) || (e.KeyCode == Keys.Space))
            {
                if (sender == this.listBoxResult) miGoto_Command();
                if (sender == this.velretorButton1) velretorButton1_Click(sender, new EventArgs());
                if (sender == this.velretorButton2) velretorButton2_Click(sender, new EventArgs());
                if (sender == this.velretorButton3) velretorButton3_Click(sender, new EventArgs());
                // Only Enter starts a search from the text box, because Space there must stay a
                // typed character.
                if ((e.KeyCode == Keys.Enter) && (sender == this.textBoxFind)) miFind_Command();
            }
            if (e.KeyCode == Keys.Escape)
            {
                miCancel_Command();
            }
            // Function keys F1 to F10 are passed on to the soft-key form so its soft keys keep
            // working while a child control has focus.
            if ((softkeyForm != null) && ((Keys.F1 <= e.KeyCode) && (e.KeyCode <= Keys.F10)))
                softkeyForm.OnKeyDown(sender, e);
        }
        private void All_KeyUp(object sender, KeyEventArgs e)
        {
            if ((softkeyForm != null) && ((Keys.F1 <= e.KeyCode) && (e.KeyCode <= Keys.F10)))
                softkeyForm.OnKeyUp(sender, e);
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                // Only the direct children in base.Controls get the new font; nested controls are
                // not visited.
                foreach (Control c2 in base.Controls) c2.Font = value;
            }
        }
        /// <summary>
        /// Asks a running search to stop. FindClass elements are disposed here only when WorkRun is
        /// false, so a worker that is still running is not torn down under itself. Then every
        /// handler added in the constructor is removed.
        /// </summary>
        protected override void DisposeAll()
        {
            this.fParent = null;
            if (this.findClass != null)
            {
                this.findClass.Break = true;
                if (!this.findClass.WorkRun) this.findClass.DisposeElements();
            }
            if (this.listBoxResult != null)
            {
                this.listBoxResult.KeyDown -= new KeyEventHandler(All_KeyDown);
                this.listBoxResult.KeyUp -= new KeyEventHandler(All_KeyUp);
                this.listBoxResult.DoubleClick -= new EventHandler(listBoxResult_DoubleClick);
            }
            if (this.velretorButton1 != null)
            {
                this.velretorButton1.KeyDown -= new KeyEventHandler(All_KeyDown);
                this.velretorButton1.KeyUp -= new KeyEventHandler(All_KeyUp);
            }
            if (this.velretorButton2 != null)
            {
                this.velretorButton2.KeyDown -= new KeyEventHandler(All_KeyDown);
                this.velretorButton2.KeyUp -= new KeyEventHandler(All_KeyUp);
            }
            if (this.velretorButton3 != null)
            {
                this.velretorButton3.KeyDown -= new KeyEventHandler(All_KeyDown);
                this.velretorButton3.KeyUp -= new KeyEventHandler(All_KeyUp);
            }
            if (this.textBoxFind != null)
            {
                this.textBoxFind.KeyDown -= new KeyEventHandler(All_KeyDown);
                this.textBoxFind.KeyUp -= new KeyEventHandler(All_KeyUp);
            }
            base.DisposeAll();
        }
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
        }
        
        /// <summary>
        /// Centres the dialog over the parent, hooks the soft-key menu to this form, and sets up
        /// horizontal scrolling on the result list.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.labelFindDir.Text = "";
            if (fParent != null)
            {
                int x = 0;
                int y = 0;
                if (fParent.TopLevelControl != null)
                {
                    x = fParent.TopLevelControl.Left;
                    y = fParent.TopLevelControl.Top;
                }
                // Example: parent Left 10 and Width 480, form Width 318 gives 10 + (480 - 318) / 2
                // = 91, then the top-level control's Left is added because the parent's
                // coordinates are relative to it.
                this.Location = new System.Drawing.Point(fParent.Left + ((fParent.Width - this.Width) / 2) + x, fParent.Location.Y + ((fParent.Height - this.Height) / 2) + y);
            }
            this.skeyAllMenu.ThisForm = this.GetThisForm;
            this.skeyAllMenu.ThisPanel = this.GetThisPanel;

            if (fParent != null)
            {
                this.skeyAllMenu.ParentForm = fParent.GetThisForm;
                this.skeyAllMenu.ParentPanel = fParent.GetThisPanel;
            }
            if (fParent != null)
            {
                this.softkeyForm = fParent.softkeyForm;
                // An existing ParentMenu is kept; only an empty one is taken from the parent's
                // active menu.
                if (this.skeyAllMenu.ParentMenu == null)
                {
                    this.skeyAllMenu.ParentMenu = this.fParent.skeyAllMenu.ActiveMenu;
                }
                if (this.softkeyForm != null)
                {
                    this.softkeyForm.softkey.Menu = this.skeyAllMenu;
                }
            }
            // Native window-style and scroll-bar calls on the list handle; any failure is
            // swallowed so loading continues with the default list.
            try
            {
                uint style = WinCEAPI.APIGetWindowLong(this.listBoxResult.Handle, WinCEAPI.GWL_STYLE);
                style |= 0x00100000u;
                WinCEAPI.APISetWindowLong(this.listBoxResult.Handle, WinCEAPI.GWL_STYLE, style);
                WinCEAPI.SetWindowPos(this.listBoxResult.Handle, IntPtr.Zero, 0, 0, 0, 0, WinCEAPI.SetWindowPosFlags.SWP_FRAMECHANGED | WinCEAPI.SetWindowPosFlags.SWP_NOZORDER | WinCEAPI.SetWindowPosFlags.SWP_NOMOVE | WinCEAPI.SetWindowPosFlags.SWP_NOSIZE);
                // Declares a horizontal extent of 1500 pixels so long result paths can be scrolled
                // sideways; FindResultLeer uses the same 1500 as the scroll maximum.
                WinCEAPI.SendMessage(this.listBoxResult.Handle, (int)WinCEAPI.LBCommands.LB_SETHORIZONTALEXTENT, 1500, 0);
                WinCEAPI.SCROLLINFO si;
                si = new WinCEAPI.SCROLLINFO();
                si.cbSize = Marshal.SizeOf(si);
                si.fMask = (uint)(WinCEAPI.ScrollInfoMask.SIF_RANGE | WinCEAPI.ScrollInfoMask.SIF_PAGE | WinCEAPI.ScrollInfoMask.SIF_POS | WinCEAPI.ScrollInfoMask.SIF_TRACKPOS);
                if (WinCEAPI.APIGetScrollInfo(this.listBoxResult.Handle, WinCEAPI.SB_HORZ, ref si))
                {
                    si.nPos = 0;
                    si.nPage = 50;
                    WinCEAPI.APISetScrollInfo(this.listBoxResult.Handle, WinCEAPI.SB_HORZ, ref si, true);
                }
            }
            catch
            {
            }
            base.OnLoad(e);
        }
        /// <summary>
        /// Shows the parent form and panel again, skipping either one already disposed, before the
        /// base closing logic runs.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if ((this.skeyAllMenu.ParentForm != null) && (!this.skeyAllMenu.ParentForm.DisposedForm))
            {
                this.skeyAllMenu.ParentForm.ShowWindow();
            }
            if ((this.skeyAllMenu.ParentPanel != null) && (!this.skeyAllMenu.ParentPanel.DisposedForm))
            {
                this.skeyAllMenu.ParentPanel.ShowWindow();
            }
            base.OnClosing(e);
        }
        /// <summary>
        /// Clamps each dimension on its own: a resize to 300 x 400 becomes 318 x 400.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if ((this.Width < minSizeWidth) || (this.Height < minSizeHeight))
            {
                if (this.Width < minSizeWidth)
                {
                    this.Width = minSizeWidth;
                }
                if (this.Height < minSizeHeight)
                {
                    this.Height = minSizeHeight;
                }
            }
            base.OnResize(e);
        }

        /// <summary>
        /// After the message box the soft-key menu is pointed back at this form's menu.
        /// </summary>
        private void PerformFindSendMessage(string errorMessage)
        {
            TelmeDor.VELRETORMessageBox.Show(fParent, errorMessage);
            if (softkeyForm != null) softkeyForm.softkey.Menu = this.skeyAllMenu;
        }
        private void PerformWhereSearching(string directory)
        {
            this.labelFindDir.Text = directory;
        }
        /// <summary>
        /// Passing false enters the running state: the search button reads Stop, Go to is disabled,
        /// old results are cleared, and the query and folder are snapshotted. Passing true restores
        /// the idle captions and enables Go to.
        /// </summary>
        private void ButtonEnabled(bool enabled)
        {
            this.fFindRun = !enabled;
            if (enabled) this.velretorButton1.Text = ResourceMain.FindSearch; else this.velretorButton1.Text = ResourceMain.FindStop;
            this.miFind.Text = this.velretorButton1.Text;
            this.velretorButton2.Enabled = enabled;
            this.miGoto.Enabled = enabled;
            if (softkeyForm != null) softkeyForm.softkey.ChangeText();
            if (!enabled)
            {
                this.listBoxResult.Items.Clear();
                this.strFind = this.textBoxFind.Text;
                this.strFolder = this.labelDirectory.Text;
            }
        }
        private void velretorButton1_Click(object sender, EventArgs e)
        {
            miFind_Command();
        }
        private void velretorButton2_Click(object sender, EventArgs e)
        {
            miGoto_Command();
        }
        private void velretorButton3_Click(object sender, EventArgs e)
        {
            miCancel_Command();
        }
        /// <summary>
        /// Leaves the running state, then copies every entry of findClass.FindItems into the list
        /// in order, which needs findClass to be set. The first entry, if any, is shown in
        /// labelFindDir.
        /// </summary>
        private void FindResultLeer()
        {
            this.ButtonEnabled(true);

            // Layout is suspended while items are added one by one.
            this.listBoxResult.SuspendLayout();
            this.listBoxResult.Items.Clear();
            for (int i = 0; i < findClass.FindItems.Count; i++)
            {
                this.listBoxResult.Items.Add(findClass.FindItems[i]);
            }
            this.listBoxResult.ResumeLayout();
            if (this.listBoxResult.Items.Count > 0) this.labelFindDir.Text = this.listBoxResult.Items[0].ToString();

            try
            {
                WinCEAPI.SCROLLINFO si;
                si = new WinCEAPI.SCROLLINFO();
                si.cbSize = Marshal.SizeOf(si);
                si.fMask = (uint)(WinCEAPI.ScrollInfoMask.SIF_RANGE | WinCEAPI.ScrollInfoMask.SIF_PAGE | WinCEAPI.ScrollInfoMask.SIF_POS | WinCEAPI.ScrollInfoMask.SIF_TRACKPOS);
                if (WinCEAPI.APIGetScrollInfo(this.listBoxResult.Handle, WinCEAPI.SB_HORZ, ref si))
                {
                    // Position and track position are both set to 10 with page 50 and maximum
                    // 1500, matching the extent set in OnLoad; failures are ignored as in OnLoad.
                    si.nPos = 10;
                    si.nTrackPos = 10;
                    si.nPage = 50;
                    si.nMax = 1500;
                    WinCEAPI.APISetScrollInfo(this.listBoxResult.Handle, WinCEAPI.SB_HORZ, ref si, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When idle, an empty search text does nothing; otherwise the text is remembered, a new
        /// FindClass is created for this form and the current folder, and its DoWork runs on a new
        /// thread. When running, the same command sets Break.
        /// </summary>
        private void miFind_Command()
        {
            if (!fFindRun)
            {
                if (textBoxFind.Text.Length > 0)
                {
                    lastFind = textBoxFind.Text;
                    findClass = new FindClass(this, textBoxFind.Text, this.strFolder);
                    Thread thread = new Thread(findClass.DoWork);
                    // Below-normal priority keeps the UI thread responsive; the thread name
                    // carries this form's Index.
                    thread.Priority = ThreadPriority.BelowNormal;
                    thread.Name = "DirFindThread" + this.Index.ToString();
                    thread.Start();
                    // Called after the thread starts, so the list is cleared and the UI switched
                    // into the running state.
                    this.ButtonEnabled(false);
                }
            }
            else
            {
                this.findClass.Break = true;
            }
        }
        /// <summary>
        /// Needs at least two items and a selection past index 0, so the first row is never passed
        /// on. The size is remembered only if larger than the minimum: width 400 stores 400, width
        /// 318 stores 0.
        /// </summary>
        private void miGoto_Command()
        {
            if ((this.listBoxResult.Items.Count > 1) && (this.listBoxResult.SelectedIndex > 0))
            {
                if (this.Width > this.minSizeWidth)
                {
                    lastWidth = this.Width;
                }
                else
                {
                    lastWidth = 0;
                }
                if (this.Height > this.minSizeHeight)
                {
                    lastHeight = this.Height;
                }
                else
                {
                    lastHeight = 0;
                }
                lastFind = textBoxFind.Text;
                // The selected row's text goes to the parent, then the dialog closes.
                fParent.RefreshListViewGoFolder(this.listBoxResult.SelectedItem.ToString());
                base.Close();
            }
        }
        /// <summary>
        /// Stops a running search by setting Break; only an idle dialog closes.
        /// </summary>
        private void miCancel_Command()
        {
            if (this.fFindRun)
            {
                this.findClass.Break = true;
            }
            else
            {
                base.Close();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the designer component container when disposing, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout for a 318 x 235 client area: controls go into ClientPanel, the first
        /// three menu items are bound to the Find, Go to and Cancel commands, and the list fills
        /// panelResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.miFind = new TelmeDor.VelretorMenuItem();
            this.miGoto = new TelmeDor.VelretorMenuItem();
            this.miCancel = new TelmeDor.VelretorMenuItem();
            this.textBoxFind = new TelmeDor.NumericTextBox();
            this.labelWhat = new System.Windows.Forms.Label();
            this.panelResult = new System.Windows.Forms.Panel();
            this.listBoxResult = new System.Windows.Forms.ListBox();
            this.labelWhere = new System.Windows.Forms.Label();
            this.labelDirectory = new TelmeDor.VELRETORLabel();
            this.labelResult = new System.Windows.Forms.Label();
            this.velretorButton3 = new TelmeDor.VELRETORButton();
            this.velretorButton2 = new TelmeDor.VELRETORButton();
            this.velretorButton1 = new TelmeDor.VELRETORButton();
            this.labelFindDir = new System.Windows.Forms.Label();
            this.miFind4 = new TelmeDor.VelretorMenuItem();
            this.miFind5 = new TelmeDor.VelretorMenuItem();
            this.miFind6 = new TelmeDor.VelretorMenuItem();
            this.miFind7 = new TelmeDor.VelretorMenuItem();
            this.miFind8 = new TelmeDor.VelretorMenuItem();
            this.miFind9 = new TelmeDor.VelretorMenuItem();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind);
            this.mainMenuVELRETOR.MenuItems.Add(this.miGoto);
            this.mainMenuVELRETOR.MenuItems.Add(this.miCancel);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind4);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind5);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind6);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFind9);
            // 
            // miFind
            // 
            this.miFind.MenuImage = null;
            this.miFind.Text = "Start search";
            this.miFind.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miFind.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFind_Command);
            // 
            // miGoto
            // 
            this.miGoto.MenuImage = null;
            this.miGoto.Text = "Go to File";
            this.miGoto.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miGoto.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miGoto_Command);
            // 
            // miCancel
            // 
            this.miCancel.MenuImage = null;
            this.miCancel.Text = "Cancel";
            this.miCancel.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            this.miCancel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miCancel_Command);
            // 
            // textBoxFind
            // 
            this.textBoxFind.AllEnabled = true;
            this.textBoxFind.Location = new System.Drawing.Point(85, 22);
            this.textBoxFind.Name = "textBoxFind";
            this.textBoxFind.Size = new System.Drawing.Size(120, 23);
            this.textBoxFind.TabIndex = 0;
            // 
            // labelWhat
            // 
            this.labelWhat.Location = new System.Drawing.Point(2, 22);
            this.labelWhat.Name = "labelWhat";
            this.labelWhat.Size = new System.Drawing.Size(80, 20);
            this.labelWhat.Text = "Search for:";
            // 
            // panelResult
            // 
            this.panelResult.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.panelResult.Location = new System.Drawing.Point(2, 65);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new System.Drawing.Size(315, 114);
            this.panelResult.AutoScroll = false;
            this.panelResult.Controls.Add(this.listBoxResult);
            // 
            // listBoxResult
            // 
            this.listBoxResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxResult.Items.Add("No files found.");
            this.listBoxResult.Location = new System.Drawing.Point(0, 0);
            this.listBoxResult.Name = "listBoxResult";
            this.listBoxResult.Size = new System.Drawing.Size(315, 114);
            this.listBoxResult.TabIndex = 2;
            // 
            // labelWhere
            // 
            this.labelWhere.Location = new System.Drawing.Point(2, 0);
            this.labelWhere.Name = "labelWhere";
            this.labelWhere.Size = new System.Drawing.Size(80, 20);
            this.labelWhere.Text = "Search in:";
            this.labelWhere.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDirectory
            // 
            this.labelDirectory.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.labelDirectory.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelDirectory.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Raised3D;
            this.labelDirectory.Location = new System.Drawing.Point(85, 0);
            this.labelDirectory.MultiLine = false;
            this.labelDirectory.Name = "labelDirectory";
            this.labelDirectory.ScrollEnable = false;
            this.labelDirectory.Size = new System.Drawing.Size(230, 20);
            this.labelDirectory.TabIndex = 2;
            this.labelDirectory.Text = @"\\Forder";
            this.labelDirectory.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelDirectory.VisibleAllText = false;
            // 
            // labelResult
            // 
            this.labelResult.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.labelResult.Location = new System.Drawing.Point(2, 45);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new System.Drawing.Size(314, 20);
            this.labelResult.Text = "Search results:";
            // 
            // velretorButton3
            // 
            this.velretorButton3.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.velretorButton3.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton3.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.RaisedOuter;
            this.velretorButton3.ButtonState = TelmeDor.VELRETORButton.tButtonState.Flat;
            this.velretorButton3.EnableStay = false;
            this.velretorButton3.GlyphImage = null;
            this.velretorButton3.ImageChangeClick = true;
            this.velretorButton3.ImageChecked = false;
            this.velretorButton3.ImageFromTwoBitmap = false;
            this.velretorButton3.ImageNextText = false;
            this.velretorButton3.Location = new System.Drawing.Point(208, 204);
            this.velretorButton3.Multiline = false;
            this.velretorButton3.Name = "velretorButton3";
            this.velretorButton3.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton3.Size = new System.Drawing.Size(92, 28);
            this.velretorButton3.TabIndex = 4;
            this.velretorButton3.Text = "Cancel";
            this.velretorButton3.VisibleFocus = true;
            this.velretorButton3.Click += new System.EventHandler(this.velretorButton3_Click);
            // 
            // velretorButton2
            // 
            this.velretorButton2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.velretorButton2.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton2.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.RaisedOuter;
            this.velretorButton2.ButtonState = TelmeDor.VELRETORButton.tButtonState.Flat;
            this.velretorButton2.EnableStay = false;
            this.velretorButton2.GlyphImage = null;
            this.velretorButton2.ImageChangeClick = true;
            this.velretorButton2.ImageChecked = false;
            this.velretorButton2.ImageFromTwoBitmap = false;
            this.velretorButton2.ImageNextText = false;
            this.velretorButton2.Location = new System.Drawing.Point(25, 205);
            this.velretorButton2.Multiline = false;
            this.velretorButton2.Name = "velretorButton2";
            this.velretorButton2.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton2.Size = new System.Drawing.Size(160, 28);
            this.velretorButton2.TabIndex = 3;
            this.velretorButton2.Text = "Go to file";
            this.velretorButton2.VisibleFocus = true;
            this.velretorButton2.Click += new System.EventHandler(this.velretorButton2_Click);
            // 
            // velretorButton1
            // 
            this.velretorButton1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
            this.velretorButton1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.RaisedOuter;
            this.velretorButton1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Flat;
            this.velretorButton1.EnableStay = false;
            this.velretorButton1.GlyphImage = null;
            this.velretorButton1.ImageChangeClick = true;
            this.velretorButton1.ImageChecked = false;
            this.velretorButton1.ImageFromTwoBitmap = false;
            this.velretorButton1.ImageNextText = false;
            this.velretorButton1.Location = new System.Drawing.Point(208, 20);
            this.velretorButton1.Multiline = false;
            this.velretorButton1.Name = "velretorButton1";
            this.velretorButton1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton1.Size = new System.Drawing.Size(107, 28);
            this.velretorButton1.TabIndex = 1;
            this.velretorButton1.Text = "Start search";
            this.velretorButton1.VisibleFocus = true;
            this.velretorButton1.Click += new System.EventHandler(this.velretorButton1_Click);
            // 
            // labelFindDir
            // 
            this.labelFindDir.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
            this.labelFindDir.Location = new System.Drawing.Point(2, 182);
            this.labelFindDir.Name = "labelFindDir";
            this.labelFindDir.Size = new System.Drawing.Size(312, 20);
            this.labelFindDir.Text = "\\\\Folder";
            // 
            // miFind4
            // 
            this.miFind4.MenuImage = null;
            this.miFind4.Text = "";
            this.miFind4.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miFind5
            // 
            this.miFind5.MenuImage = null;
            this.miFind5.Text = "";
            this.miFind5.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miFind6
            // 
            this.miFind6.MenuImage = null;
            this.miFind6.Text = "";
            this.miFind6.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miFind7
            // 
            this.miFind7.MenuImage = null;
            this.miFind7.Text = "";
            this.miFind7.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miFind8
            // 
            this.miFind8.MenuImage = null;
            this.miFind8.Text = "";
            this.miFind8.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // miFind9
            // 
            this.miFind9.MenuImage = null;
            this.miFind9.Text = "";
            this.miFind9.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
            // 
            // VELRETORFileFind
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(318, 235);
            this.ClientPanel.Controls.Add(this.labelFindDir);
            this.ClientPanel.Controls.Add(this.labelDirectory);
            this.ClientPanel.Controls.Add(this.labelWhere);
            this.ClientPanel.Controls.Add(this.panelResult);
            this.ClientPanel.Controls.Add(this.velretorButton3);
            this.ClientPanel.Controls.Add(this.velretorButton2);
            this.ClientPanel.Controls.Add(this.velretorButton1);
            this.ClientPanel.Controls.Add(this.labelResult);
            this.ClientPanel.Controls.Add(this.labelWhat);
            this.ClientPanel.Controls.Add(this.textBoxFind);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VELRETORFileFind";
            this.Text = "Find";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
