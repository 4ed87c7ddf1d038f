/*
 * Provides a modal open/save file dialog that lists one folder at a time in a MultiListView and
 * returns the chosen path through FileName and DialogResult. Each listing comes from a
 * FillListViewClassFileType worker on a background thread, created for the current folder and
 * filter pattern by StartFillListView. PerformRefreshItemControl is the follow-up step: it sets
 * the focused row, the folder label and the disk-space figures, and the form exposes it through
 * the public RefreshItemControl delegate. fFolder holds the current folder, and every navigation
 * path ends by setting it and starting a fresh fill. strPrevDir or strTempFile carries the name of
 * the entry to return to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
namespace TelmeDor {
	/// <summary>
	/// Hosts the folder list, the name box and the filter box, and decides the dialog result in
	/// miOK_Command.
	/// </summary>
	public class VELRETOROpenForm: VELRETORFormBase {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelFolder;
		private System.Windows.Forms.ComboBox comboBoxType;
		private NumericTextBox textBoxName;
		private VelretorMenuItem miOK;
		private VelretorMenuItem miCancel;
		private Button buttonBack;
		private Button buttonHome;

		/// <summary>
		/// Bounds the dialog is centred over: the parent form's bounds if there is a parent,
		/// otherwise the screen's client area.
		/// </summary>
		private Rectangle rectParent;

		/// <summary>
		/// bOpened stops OnActivated from starting a second fill after OnLoad has already run.
		/// bLoad lets PerformRefreshItemControl re-activate the form only once loading has begun.
		/// </summary>
		private bool bOpened, bLoad;
		/// <summary>
		/// The worker for the current fill; a running one is told to stop by setting WorkBreak
		/// before it is replaced.
		/// </summary>
		private FillListViewClassFileType fClass;
		private Thread tFill;
		private MultiListView theListView;
		/// <summary>
		/// The last size OnResize saw, so layout runs only when the size really changes.
		/// </summary>
		private int oldWidth, oldHeight;
		private bool bWindowOpen = true;

		/// <summary>
		/// Once false, PerformRefreshItemControl shows all disk-space figures as zero.
		/// </summary>
		public bool NetPasswordNoError = true;

		/// <summary>
		/// Filter patterns kept in step with comboBoxType items, so both share filterIndex. It
		/// holds "*.*" until a Filter is set.
		/// </summary>
		private List < string > strListArg;

		/// <summary>
		/// Zero-based position into strListArg and comboBoxType; FilterIndex exposes it one-based.
		/// </summary>
		private int filterIndex;

		/// <summary>
		/// fFolder is "\" for the top-level listing; other folders are mostly kept with a trailing
		/// backslash so file names can be appended.
		/// </summary>
		string fFolder = @"\",
		strFilter = "",
		strFileName = "",
		strInitDir = "",
		strTempFile = "",
		strPrevDir = "",
		strRecycle = "Recycled";

		private SortByClass.SortBy fSortBy;
		/// <summary>
		/// Markers found in SubItems[2] of directory rows; folderstr is the text of the row that
		/// leads to the parent folder.
		/// </summary>
		private const string dirstring = "<DIR>";
		private const string dirstring2 = "<DIR2>";
		private const string folderstr = "[..]";
		private const string backslash = "\\";
		private bool fIncrease = true;

		/// <summary>
		/// Filled by GetDiskFreeSpaceEx for the current folder and copied to the header bar.
		/// </summary>
		private ulong freeBytesAvail;
		private ulong totalNumOfBytes;
		private ulong totalNumOfFreeBytes;

		/// <summary>
		/// Sort direction; changing it refills the folder and keeps the focused entry as the target
		/// to return to.
		/// </summary>
		public bool Increase {
			get {
				return fIncrease;
			}
			set {
				if (fIncrease != value) {
					fIncrease = value;
					RefreshListViewGoFolder(FocusedFile);
				}
			}
		}

		public delegate void RefreshItemControlDelegate(int focusedIndex);
		public RefreshItemControlDelegate RefreshItemControl;
		/// <summary>
		/// Sort column; as with Increase, a change triggers a refill aimed at the focused entry.
		/// </summary>
		public SortByClass.SortBy SortBy {
			get {
				return fSortBy;
			}
			set {
				if (fSortBy != value) {
					fSortBy = value;
					RefreshListViewGoFolder(FocusedFile);
				}
			}
		}

		/// <summary>
		/// Joins folder and name with exactly one backslash. For example, "C:\Docs\" and "a.txt"
		/// give "C:\Docs\a.txt", and root "\" gives "\a.txt". An empty name returns "".
		/// </summary>
		public string FileName {
			get {
				if (strFileName == "") return "";
				string s = strFileName;
				if (fFolder != @"\") s = @"\" + s;
				if (fFolder.Substring(fFolder.Length - 1, 1) == @"\" && s.Substring(0, 1) == @"\") {
					s = s.Remove(0, 1);
				}
				return fFolder + s;
			}
			// A value containing a backslash is split by FileInfo into name and folder, and the
			// folder gets a trailing backslash. If FileInfo throws, the whole value stays as the
			// name.
			set {
				strFileName = value;
				textBoxName.Text = value;
				if (value.IndexOf(@"\") != -1) {
					try {
						FileInfo fileInfo = new FileInfo(value);
						strFileName = fileInfo.Name;
						textBoxName.Text = fileInfo.Name;
						fFolder = fileInfo.DirectoryName;
						if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\') {
							fFolder += @"\";
						}
					} catch (Exception ex) {
						string ss = ex.Message;
					}
				}
			}
		}
		/// <summary>
		/// The full path of the focused row, or "" when nothing is focused or the parent row is
		/// focused. The "" makes RefreshListViewGoFolder refill with no target.
		/// </summary>
		private string FocusedFile {
			get {
				if (theListView.FocusedItem == null || theListView.FocusedItem.Text == folderstr) return "";
				return fFolder + Trim(theListView.FocusedItem);
			}
		}
		public string FileNameWithoutFolder {
			get {
				return strFileName;
			}
			set {
				strFileName = value;
			}
		}
		/// <summary>
		/// Accepted only for an existing directory, which also becomes the current folder as given,
		/// with no trailing backslash added. If the check throws, the folder falls back to root.
		/// </summary>
		public string InitialDirectory {
			get {
				return strInitDir;
			}
			set {
				if (value != "" && value != null) {
					try {
						DirectoryInfo di = new DirectoryInfo(value);
						if (di.Exists) {
							strInitDir = value;
							fFolder = strInitDir;
						}
					} catch {
						strInitDir = @"\";
						fFolder = strInitDir;
					}
				}
			}
		}
		/// <summary>
		/// Splits on '|' into pairs. "Text|*.txt|All|*.*" puts "Text" and "All" in the combo box
		/// and "*.txt" and "*.*" in strListArg. Both lists are rebuilt only when the value differs.
		/// </summary>
		public string Filter {
			get {
				return strFilter;
			}
			set {
				if (strFilter != value && strFilter != null) {
					strFilter = value;
					comboBoxType.Items.Clear();
					strListArg.Clear();
					string[] strList = strFilter.Split(new char[] {'|'});
					for (int i = 0; i < strList.Length; i++) {
						if ((i + 1) % 2 != 0) {
							comboBoxType.Items.Add(strList[i]);
						} else {
							strListArg.Add(strList[i]);
						}
					}
				}
			}
		}
		/// <summary>
		/// One-based, like the common file dialogs. Values below 1 are ignored, and OnLoad applies
		/// the index to the combo box.
		/// </summary>
		public int FilterIndex {
			get {
				return filterIndex + 1;
			}
			set {
				if (value >= 1) {
					filterIndex = value - 1;
				}
			}
		}
		/// <summary>
		/// True is Open mode, where OK needs an existing file. False is Save mode, where an
		/// existing file needs overwrite confirmation. The title follows the mode.
		/// </summary>
		public bool WindowOpen {
			get {
				return bWindowOpen;
			}
			set {
				if (bWindowOpen != value) {
					bWindowOpen = value;
					if (bWindowOpen) {
						Text = ResourceDirectory.FileDialogOpen;
					} else {
						Text = ResourceDirectory.FileDialogSave;
					}
				}
			}
		}
		/// <summary>
		/// Stores the folder and appends a backslash when it is missing; an empty value stays
		/// empty.
		/// </summary>
		public string SetFolderName {
			set {
				fFolder = value;
				if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\') {
					fFolder += @"\";
				}
			}
		}
		public string GetFolderName {
			get {
				return fFolder;
			}
		}

		/// <summary>
		/// The list view is built before InitializeComponent and is placed by the constructor
		/// itself, so it is not part of the designer layout.
		/// </summary>
		public VELRETOROpenForm(VELRETORFormBase parentForm) {
			theListView = new MultiListView(folderstr);
			InitializeComponent();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			this.AutoScroll = false;
			FatherForm = parentForm;
			comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
			strListArg = new List < string > ();
			RefreshItemControl = PerformRefreshItemControl;

			// Temporary placement; ControlsResize sets the real bounds during load and resize.
			theListView.Bounds = new Rectangle(2, 22, ClientSize.Width - 4, ClientSize.Height - 62);
			theListView.ItemActivate += new MultiListView.tItemActivate(theListView_ItemActivate);
			theListView.ItemSelected += new EventHandler(theListView_ItemSelected);
			theListView.ItemDoubleClick += new MultiListView.tItemActivate(theListView_ItemDoubleClick);
			theListView.Click += new EventHandler(theListView_Click);
			theListView.ButtonClickEventValue += new MultiListView.ButtonClickEvent(theListView_ButtonClickEventValue);
			Controls.Add(theListView);
			theListView.theItemArea.Active = true;
			theListView.Columns.Add(ResourceDirectory.miName);
			theListView.Columns.Add(ResourceDirectory.miExt);
			theListView.Columns.Add(ResourceDirectory.miSize);
			theListView.Columns.Add(ResourceDirectory.miDate);
			// Widths are divided by Config.ScaleDPI. The fourth (date) column keeps its default
			// width.
			theListView.theHeaderBar.buttons[0].Width = Convert.ToInt32(160 / Config.ScaleDPI);
			theListView.theHeaderBar.buttons[1].Width = Convert.ToInt32(40 / Config.ScaleDPI);
			theListView.theHeaderBar.buttons[2].Width = Convert.ToInt32(50 / Config.ScaleDPI);
			theListView.Font = new Font(Config.FontNameForm, 10f, System.Drawing.FontStyle.Regular);
			// Gives StartFillListView a pattern at index 0 even if Filter is never set.
			strListArg.Add("*.*");
			buttonCancel.Text = ResourceDirectory.FindCancel;
			labelName.Text = ResourceDirectory.FileDialogName;
			labelType.Text = ResourceDirectory.FileDialogType;
			theListView.SetColors(VELRETORColors.SelectedTextColor,
			VELRETORColors.SelectedBackColor, VELRETORColors.InActiveBackColor, VELRETORColors.EditTextColor, VELRETORColors.EditBackColor, VELRETORColors.ErrorColor, VELRETORColors.HeaderBackColor, VELRETORColors.HeaderTextColor, VELRETORColors.HeaderBorderColor);
			BackColor = VELRETORColors.ActiveBackColor;
			ForeColor = VELRETORColors.ActiveTextColor;
			buttonBack.BackColor = BackColor;
			buttonBack.ForeColor = ForeColor;
			buttonHome.BackColor = BackColor;
			buttonHome.ForeColor = ForeColor;
			buttonCancel.BackColor = BackColor;
			buttonCancel.ForeColor = ForeColor;
			buttonOK.BackColor = BackColor;
			buttonOK.ForeColor = ForeColor;
			labelFolder.BackColor = VELRETORColors.EditBackColor;
			labelFolder.ForeColor = VELRETORColors.EditTextColor;
			comboBoxType.BackColor = VELRETORColors.EditBackColor;
			comboBoxType.ForeColor = VELRETORColors.EditTextColor;
			textBoxName.BackColor = VELRETORColors.EditBackColor;
			textBoxName.ForeColor = VELRETORColors.EditTextColor;
			labelName.BackColor = BackColor;
			labelName.ForeColor = ForeColor;
			labelType.BackColor = BackColor;
			labelType.ForeColor = ForeColor;
			Text = ResourceDirectory.FileDialogOpen;
		}

		/// <summary>
		/// Header buttons 0 to 3 map to Name, Extension, Size and Date. Clicking the active column
		/// flips the direction, and clicking another column switches to it with the direction
		/// unchanged. Either way the property setter refills the list.
		/// </summary>
		private void theListView_ButtonClickEventValue(object sender, EventArgs e) {
			if (sender == theListView.theHeaderBar.buttons[0]) {
				if (SortBy == SortByClass.SortBy.Name) {
					Increase = !Increase;
				} else {
					SortBy = SortByClass.SortBy.Name;
				}
			}
			if (sender == theListView.theHeaderBar.buttons[1]) {
				if (SortBy == SortByClass.SortBy.Extension) {
					Increase = !Increase;
				} else {
					SortBy = SortByClass.SortBy.Extension;
				}
			}
			if (sender == theListView.theHeaderBar.buttons[2]) {
				if (SortBy == SortByClass.SortBy.Size) {
					Increase = !Increase;
				} else {
					SortBy = SortByClass.SortBy.Size;
				}
			}
			if (sender == theListView.theHeaderBar.buttons[3]) {
				if (SortBy == SortByClass.SortBy.Date) {
					Increase = !Increase;
				} else {
					SortBy = SortByClass.SortBy.Date;
				}
			}
		}

		/// <summary>
		/// Also raised when OnLoad sets SelectedIndex, which is why OnLoad then skips its own fill.
		/// </summary>
		private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e) {
			filterIndex = comboBoxType.SelectedIndex;
			RefreshListViewGoFolder(FocusedFile);
			theListView.Focus();
		}
		private void textBoxName_GotFocus(object sender, EventArgs e) {
			theListView.RemoveExtraControls();
			textBoxName.SelectAll();
		}

		private void buttonOK_Click(object sender, EventArgs e) {
			miOK_Command();
		}

		private void buttonCancel_Click(object sender, EventArgs e) {
			miCancel_Command();
		}
		/// <summary>
		/// For a pattern other than "*.*", the "*" is removed to get a suffix, which is appended
		/// unless the name already ends with it, ignoring case. With "*.txt", "notes" becomes
		/// "notes.txt" and "A.TXT" stays as it is.
		/// </summary>
		private void miOK_Command() {
			strFileName = textBoxName.Text;
			if (strListArg.Count > filterIndex && strListArg[filterIndex] != "*.*") {
				string z = strListArg[filterIndex];
				z = z.Replace("*", "");
				if (strFileName.Length < z.Length || strFileName.Substring(strFileName.Length - z.Length, z.Length).ToLower() != z.ToLower()) {
					strFileName += z;
				}
			}
			// An empty name does nothing. A path FileInfo rejects, or a folder that does not
			// exist, shows a message and keeps the dialog open.
			if (FileName != "") {
				bool bExistFile = false;
				try {
					FileInfo fi = new FileInfo(FileName);
					bExistFile = fi.Exists;
					if (!fi.Directory.Exists) {
						VELRETORMessageBox.Show(this, "'" + fi.Directory.Name + "'\r\n" + ResourceDirectory.ExceptionDirectoryNotFound);
						return;
					}
				} catch {
					VELRETORMessageBox.Show(this, "'" + FileName + "'\r\n" + ResourceDirectory.FileDialogInvalidChar);
					return;
				}
				// Open closes with OK only for an existing file. Save closes at once for a new
				// file and asks Yes/No before returning an existing one.
				if (bWindowOpen) {
					if (bExistFile) {
						DialogResult = DialogResult.OK;
						Close();
					} else {
						VELRETORMessageBox.Show(this, "'" + FileName + "'\r\n" + ResourceDirectory.FileDialogNotFound);
					}
				} else {
					if (bExistFile) {
						if (VELRETORMessageBox.Show(this, FileName + "\r\n" + ResourceDirectory.CopyExistsFile,
							ResourceDirectory.CopyOverwrite + "?", VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1)
							== VELRETORDialogResult.Yes) {
							DialogResult = DialogResult.OK;
							Close();
						}
					} else {
						DialogResult = DialogResult.OK;
						Close();
					}
				}
			}
		}
		private void miCancel_Command() {
			DialogResult = DialogResult.Cancel;
			Close();
		}
		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta) {
			theListView.ScrollWheel(Clicks, Delta);
			base.MouseWheelEvent(e, Clicks, Delta);
		}
		/// <summary>
		/// Starts the first fill if OnLoad has not already set bOpened; skipped entirely while
		/// GetInitializeRunning is true.
		/// </summary>
		protected override void OnActivated(EventArgs e) {
			if (GetInitializeRunning) return;
			if (!bOpened) {
				bOpened = true;
				StartFillListView();
			}
			base.OnActivated(e);
		}
		/// <summary>
		/// Unhooks the list view handlers before disposing the view. DisposeParam is called on the
		/// worker only when its WorkRun is false.
		/// </summary>
		protected override void DisposeAll() {
			if (strListArg != null) {
				strListArg.Clear();
			}
			strListArg = null;
			RefreshItemControl = null;
			if (theListView != null) {
				theListView.ItemActivate -= new MultiListView.tItemActivate(theListView_ItemActivate);
				theListView.ItemSelected -= new EventHandler(theListView_ItemSelected);
				theListView.ItemDoubleClick -= new MultiListView.tItemActivate(theListView_ItemDoubleClick);
				theListView.Click -= new EventHandler(theListView_Click);
				theListView.ButtonClickEventValue -= new MultiListView.ButtonClickEvent(theListView_ButtonClickEventValue);
				theListView.Dispose();
			}
			theListView = null;
			strFilter = null;
			strFileName = null;
			strInitDir = null;
			strPrevDir = null;
			strRecycle = null;
			strTempFile = null;
			if (fClass != null) {
				if (!fClass.WorkRun) {
					fClass.DisposeParam();
				}
			}
			fClass = null;
			tFill = null;
			base.DisposeAll();
		}
		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);
		}
		/// <summary>
		/// Clears bOpened so a later activation may start a fill again.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			bOpened = false;
			base.OnClosing(e);
		}
		/// <summary>
		/// Keeps the form at least 400x240. Assigning Width or Height here can raise OnResize
		/// again, and the stored size lets the repeat call pass only when the size differs.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			if (oldWidth != Width || oldHeight != Height) {
				oldWidth = Width;
				oldHeight = Height;
				if (Height < 240) {
					Height = 240;
				}
				if (Width < 400) {
					Width = 400;
				}
				if (theListView != null) {
					ControlsResize();
				}
				base.OnResize(e);
			}
		}

		/// <summary>
		/// Centres the dialog, hooks key handlers on every control including the list view, and
		/// lays out. It then selects filterIndex in the combo box, or the last item when
		/// filterIndex is past the end (3 items and index 5 give 2). If that selection changes,
		/// SelectedIndexChanged does the fill, so refresh is cleared to avoid filling twice.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			bPaint = false;
			SendShowKeyboardVisible = false;
			bLoad = true;
			base.OnLoad(e);
			bOpened = true;
			rectParent = DisplayScreen.ClientRectangle;
			if (FatherForm != null) {
				rectParent = FatherForm.Bounds;
			}
			Location = new Point(rectParent.X + (rectParent.Width - Width) / 2, rectParent.Y + (rectParent.Height - Height) / 2);
			foreach (Control c in Controls) {
				c.KeyDown += new System.Windows.Forms.KeyEventHandler(C_KeyDown);
				c.KeyUp += new System.Windows.Forms.KeyEventHandler(C_KeyUp);
			}
			ControlsResize();
			bool refresh = true;
			if (comboBoxType.Items.Count != 0) {
				int index = comboBoxType.Items.Count - 1;
				if (comboBoxType.Items.Count > filterIndex) index = filterIndex;
				if (index != comboBoxType.SelectedIndex) refresh = false;
				comboBoxType.SelectedIndex = index;
			}
			if (refresh)
				StartFillListView();
			theListView.TabIndex = 0;
			theListView.Focus();
			TopMost = true;
		}
		/// <summary>
		/// The first paint fires the keyboard show/hide event and centres over the parent's bounds
		/// once more.
		/// </summary>
		bool bPaint = false;
		protected override void OnPaint(PaintEventArgs e) {
			if (!bPaint) {
				bPaint = true;
				SendShowKeyboardVisible = true;
				VELRETOREventClass.EventShowHideTextboxFire(null, true, false);
				if (FatherForm != null) {
					rectParent = FatherForm.Bounds;
					Location = new Point(rectParent.X + (rectParent.Width - Width) / 2, rectParent.Y + (rectParent.Height - Height) / 2);
				}

			}
			base.OnPaint(e);
		}
		/// <summary>
		/// Tells a running worker to stop once the window handle is gone.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e) {
			if (fClass != null) {
				fClass.WorkBreak = true;
			}
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// The folder label takes 77.5% of the width, and the rest minus 8 is split between the
		/// Back and Home buttons. At width 398 the label is 308, rd is 82 and each button is 41.
		/// The list fills the space above the name and type rows, and OK and Cancel split the
		/// height left beside those rows.
		/// </summary>
		private void ControlsResize() {
			labelFolder.Size = new Size(Convert.ToInt32(ClientSize.Width * 0.775f), Convert.ToInt32(20 / Config.ScaleDPI));
			int rd = ClientSize.Width - 8 - labelFolder.Width;
			buttonBack.Bounds = new Rectangle(labelFolder.Left + labelFolder.Width + 2, 0, rd / 2, labelFolder.Height);
			buttonHome.Bounds = new Rectangle(buttonBack.Left + buttonBack.Width + 2, 0, rd / 2, labelFolder.Height);
			theListView.Bounds = new Rectangle(2, 2 + labelFolder.Height, ClientSize.Width - 4, ClientSize.Height - comboBoxType.Height - textBoxName.Height - labelFolder.Height - 12);
			labelName.Bounds = new Rectangle(1, ClientSize.Height - comboBoxType.Height - textBoxName.Height - 8, Convert.ToInt32(ClientSize.Width * 0.21f), textBoxName.Height);
			labelType.Bounds = new Rectangle(1, ClientSize.Height - comboBoxType.Height - 4, labelName.Width, labelName.Height);
			textBoxName.Location = new Point(labelName.Left + labelName.Width + 1, ClientSize.Height - comboBoxType.Height - textBoxName.Height - 8);
			comboBoxType.Location = new Point(labelName.Left + labelName.Width + 1, ClientSize.Height - comboBoxType.Height - 4);
			buttonOK.Bounds = new Rectangle(ClientSize.Width * 3 / 4, theListView.Top + theListView.Height + 3, ClientSize.Width * 2 / 11, (ClientSize.Height - theListView.Top - theListView.Height - 9) / 2);
			buttonCancel.Bounds = new Rectangle(ClientSize.Width * 3 / 4, buttonOK.Top + buttonOK.Height + 3, buttonOK.Width, buttonOK.Height);
		}
		/// <summary>
		/// Space presses the button that sent it. Return opens the focused file when pressed in the
		/// list and confirms elsewhere. Escape cancels. Any other key released in the list copies
		/// the focused file name into the name box.
		/// </summary>
		private void C_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == System.Windows.Forms.Keys.None) return;
			if (e.KeyCode == System.Windows.Forms.Keys.Space) {
				if (sender == buttonBack) buttonBack_Click(buttonBack, new System.EventArgs());
				if (sender == buttonHome) buttonHome_Click(buttonHome, new System.EventArgs());
				if (sender == buttonCancel) miCancel_Command();
				if (sender == buttonOK) miOK_Command();
			}
			if (e.KeyCode == System.Windows.Forms.Keys.Return) {
				if (sender == theListView) ClickFile();
				else miOK_Command();
			}
			if (e.KeyCode == System.Windows.Forms.Keys.Escape) {
				miCancel_Command();
				return;
			}
			if (sender == theListView) {
				theListView_ItemSelected(sender, new System.EventArgs());
			}
		}

		private void C_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		}

		/// <summary>
		/// Clears the list and stops any old worker, then aborts the old thread and starts a
		/// below-normal-priority one for fFolder and the current pattern. ReadProcess and the wait
		/// cursor stay set until PerformRefreshItemControl resets them. An exception, such as a
		/// filterIndex outside strListArg, is reported through EventSetMsgFromCSharpFire with its
		/// stack trace.
		/// </summary>
		private void StartFillListView() {
			try {
				theListView.Items.Clear();
				theListView.theItemArea.EnableIcons = Config.EnableDirIcons;
				theListView.theItemArea.EnableIconsBig = Config.EnableDirLargeIcons;
				if (fClass != null) {
					fClass.WorkBreak = true;
				}
				fClass = new FillListViewClassFileType(this, fFolder, strListArg[filterIndex]);
				if (tFill != null) {
					tFill.Abort();
					tFill = new Thread(fClass.DoWork);
				} else {
					tFill = new Thread(fClass.DoWork);
				}
				tFill.Priority = ThreadPriority.BelowNormal;
				tFill.Name = "OpenSaveNThread";
				theListView.theHeaderBar.ReadProcess = true;
				tFill.Start();
				Thread.Sleep(0);
				Cursor.Current = Cursors.WaitCursor;
			} catch (Exception ex) {
				Cursor.Current = Cursors.Default;
				string message = Config.GetMemoryException(ex);
				message = message + " - " + ex.StackTrace;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, message);
			}
		}
		/// <summary>
		/// Clamps the focus index into range: with 10 rows, 12 becomes 9 and -1 becomes 0. It
		/// focuses exactly that row. Disk figures become zero when GetDiskFreeSpaceEx fails, and
		/// also at the "\" listing on a non-CE platform, because NetPasswordNoError is cleared
		/// there.
		/// </summary>
		private void PerformRefreshItemControl(int focusedIndex) {
			if (!Activ && bLoad) {
				Activate();
			}
			theListView.theHeaderBar.ReadProcess = false;
			labelFolder.Text = fFolder;
			if (focusedIndex > theListView.Items.Count - 1) {
				focusedIndex = theListView.Items.Count - 1;
			}
			if (focusedIndex < 0) {
				focusedIndex = 0;
			}
			theListView.theItemArea.RefreshItemControl();
			if (theListView.Items.Count != 0) {
				for (int i = 0; i < theListView.Items.Count; i++) {
					theListView.Items[i].Focused = false;
				}
				theListView.Items[focusedIndex].Focused = true;
			}
			if (!Config.GetPlatformCE && fFolder == @"\") NetPasswordNoError = false;
			if (!WinCEAPI.GetDiskFreeSpaceEx(fFolder, out freeBytesAvail, out totalNumOfBytes, out totalNumOfFreeBytes)) {
				theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
				theListView.theHeaderBar.NumberOfBytesTotal = 0;
				theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
				theListView.theHeaderBar.Invalidate();
			} else {
				if (!NetPasswordNoError) {
					freeBytesAvail = 0;
					totalNumOfBytes = 0;
					totalNumOfFreeBytes = 0;
				}
				theListView.theHeaderBar.NumberOfBytesFreeAvail = freeBytesAvail;
				theListView.theHeaderBar.NumberOfBytesTotal = totalNumOfBytes;
				theListView.theHeaderBar.NumberOfBytesTotalFree = totalNumOfFreeBytes;
				theListView.theHeaderBar.Invalidate();
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Confirms only for file rows; a missing focus, the parent row, and rows marked with
		/// dirstring or dirstring2 are ignored.
		/// </summary>
		private void ClickFile() {
			if (theListView.FocusedItem == null || theListView.FocusedItem.Text == folderstr || theListView.FocusedItem.SubItems.Count > 2 && (theListView.FocusedItem.SubItems[2] == dirstring || theListView.FocusedItem.SubItems[2] == dirstring2)) {
				return;
			}
			miOK_Command();
		}
		private void theListView_ItemDoubleClick(MultiListViewItem item) {
			ClickFile();
		}
		private void theListView_Click(object sender, EventArgs e) {
			theListView_ItemSelected(sender, e);
		}
		/// <summary>
		/// Only file rows update the name box and strFileName, so browsing folders keeps the typed
		/// name.
		/// </summary>
		private void theListView_ItemSelected(object sender, EventArgs e) {
			if (theListView.FocusedItem == null || theListView.FocusedItem.Text == folderstr) {
				return;
			}
			if (theListView.FocusedItem.SubItems[2] != dirstring && theListView.FocusedItem.SubItems[2] != dirstring2) {
				textBoxName.Text = Trim(theListView.FocusedItem);
				strFileName = Trim(theListView.FocusedItem);
			}
		}

		/// <summary>
		/// For a folder row the target is built from fFolder. At "\", a name containing ':'
		/// replaces it and anything else is appended. Elsewhere the name is appended after a
		/// backslash, and DirectoryInfo.FullName resolves the combined path. For the parent row,
		/// the folder being left becomes strPrevDir: leaving "C:\Docs\Sub\" for "C:\Docs" leaves
		/// "\Sub\", which becomes "Sub" once backslashes are removed. The refill is skipped if the
		/// target names an existing file.
		/// </summary>
		public void theListView_ItemActivate(MultiListViewItem item) {
			if (item != null) {
				string fFolder2 = fFolder;
				strPrevDir = "";
				if (item.Text != folderstr) {
					string s;
					if (item.Text == folderstr) {
						s = "";
					} else {
						s = Trim(item);
					}
					if (fFolder == @"\") {
						if (s.IndexOf(":") != -1) {
							fFolder2 = s;
						} else {
							fFolder2 += s;
						}
					} else {
						fFolder2 += @"\" + s;
					}
					fFolder2 = new DirectoryInfo(fFolder2).FullName;
				} else {
					if (new DirectoryInfo(fFolder).Parent != null) {
						fFolder2 = new DirectoryInfo(fFolder).Parent.FullName;
					} else {
						fFolder2 = new DirectoryInfo(fFolder).FullName;
						fFolder2 = @"\";
					}
					int index = fFolder.IndexOf(fFolder2);
					if (index != -1) {
						index += fFolder2.Length;
						strPrevDir = fFolder.Substring(index, fFolder.Length - index);
						if (index == fFolder.Length) {
							strPrevDir = fFolder;
						}
						strPrevDir = strPrevDir.Replace(@"\", "");
					}
				}
				if (fFolder2.LastIndexOf(@"\") != fFolder2.Length - 1) {
					fFolder2 += @"\";
				}
				if (!new FileInfo(fFolder2).Exists) {
					RefreshListView(fFolder2);
				}
			}
		}
		/// <summary>
		/// Refills the current folder with no entry to return to.
		/// </summary>
		public void RefreshListView() {
			strTempFile = "";
			strPrevDir = "";
			StartFillListView();
		}
		/// <summary>
		/// If the path is an existing file, its directory is listed and its name is kept in
		/// strTempFile; otherwise the path is treated as a folder and given a trailing backslash.
		/// </summary>
		public void RefreshListView(string tempfolder) {
			strTempFile = "";
			FileInfo fileInfo = new FileInfo(tempfolder);
			if (fileInfo.Exists) {
				tempfolder = fileInfo.DirectoryName;
				strTempFile = fileInfo.Name;
			}
			if (tempfolder.LastIndexOf(@"\") != tempfolder.Length - 1) {
				tempfolder += @"\";
			}
			fFolder = tempfolder;
			StartFillListView();
		}
		/// <summary>
		/// "" refills in place, and "\" does nothing. For an existing directory, its parent is
		/// listed and the directory's name goes to strPrevDir: "C:\Docs\Sub\" lists "C:\Docs\" with
		/// "Sub", and a drive root goes to "\". An existing file keeps its name unchanged and is
		/// passed to RefreshListView, which lists its folder.
		/// </summary>
		public void RefreshListViewGoFolder(string tempfolder) {
			if (tempfolder == "") {
				strPrevDir = "";
				RefreshListView();
				return;
			}
			if (tempfolder != @"\") {
				DirectoryInfo directoryInfo = new DirectoryInfo(tempfolder);
				if (directoryInfo.Exists) {
					strPrevDir = directoryInfo.Name;
					if (directoryInfo.Parent != null) {
						tempfolder = directoryInfo.Parent.FullName;
					} else {
						tempfolder = @"\";
					}
				}
				if (!File.Exists(tempfolder) && tempfolder.LastIndexOf(@"\") != tempfolder.Length - 1) {
					tempfolder += @"\";
				}
				RefreshListView(tempfolder);
			}
		}
		/// <summary>
		/// Rows with fewer than three sub-items give "". Rows marked dirstring drop the first and
		/// last character of their text. Any other row returns its text followed by SubItems[1],
		/// the extension column.
		/// </summary>
		public string Trim(MultiListViewItem item) {
			if (item == null || item.SubItems.Count < 3) return "";
			if (item.SubItems[2] == dirstring) {
				return item.Text.Substring(1, item.Text.Length - 2);
			}
			return item.Text + item.SubItems[1];
		}
		public MultiListView TheListView {
			get {
				return theListView;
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

		/// <summary>
		/// Lists the parent of the current folder and returns the focus to the folder that was
		/// left.
		/// </summary>
		private void buttonBack_Click(object sender, EventArgs e) {
			RefreshListViewGoFolder(fFolder);
			theListView.Focus();
		}

		/// <summary>
		/// Toggles between Config.PathProgramPrimaryName and the "\" listing.
		/// </summary>
		private void buttonHome_Click(object sender, EventArgs e) {
			if (fFolder == Config.PathProgramPrimaryName) {
				RefreshListView(@"\");
			} else {
				RefreshListView(Config.PathProgramPrimaryName);
			}
			theListView.Focus();
		}
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Positions set here are replaced by ControlsResize. The OK and Cancel menu items run the
		/// same commands as the buttons.
		/// </summary>
		private void InitializeComponent() {
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			labelName = new System.Windows.Forms.Label();
			labelType = new System.Windows.Forms.Label();
			labelFolder = new System.Windows.Forms.Label();
			comboBoxType = new System.Windows.Forms.ComboBox();
			textBoxName = new NumericTextBox();
			miOK = new VelretorMenuItem();
			miCancel = new VelretorMenuItem();
			this.buttonBack = new System.Windows.Forms.Button();
			this.buttonHome = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mainMenuVELRETOR
			// 
			mainMenuVELRETOR.MenuItems.Add(miOK);
			mainMenuVELRETOR.MenuItems.Add(miCancel);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(300, 163);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 20);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(300, 190);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 20);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelName
			//  
			this.labelName.Location = new System.Drawing.Point(2, 163);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(100, 20);
			this.labelName.Text = "&File Name:";
			// 
			// labelType
			// 
			this.labelType.Location = new System.Drawing.Point(2, 190);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(100, 20);
			this.labelType.Text = "File &Type:";
			// 
			// labelFolder
			// 
			this.labelFolder.BackColor = System.Drawing.Color.White;
			this.labelFolder.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.labelFolder.Location = new System.Drawing.Point(2, 0);
			this.labelFolder.Name = "labelFolder";
			this.labelFolder.Size = new System.Drawing.Size(336, 20);
			this.labelFolder.Text = @"\\";
			// 
			// comboBoxType
			// 
			this.comboBoxType.Location = new System.Drawing.Point(85, 190);
			this.comboBoxType.Name = "comboBoxType";
			this.comboBoxType.Size = new System.Drawing.Size(182, 23);
			this.comboBoxType.TabIndex = 5;
			this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
			// 
			// textBoxName
			// 
			this.textBoxName.AllEnabled = true;
			this.textBoxName.Location = new System.Drawing.Point(85, 163);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(182, 23);
			this.textBoxName.TabIndex = 6;
			this.textBoxName.GotFocus += new System.EventHandler(this.textBoxName_GotFocus);
			// 
			// miOK
			// 
			this.miOK.MenuImage = null;
			this.miOK.Text = "OK";
			this.miOK.Type = VelretorMenuItem.tItemMode.Command;
			this.miOK.Command += new VelretorMenuItem.tCommand(this.miOK_Command);
			// 
			// miCancel
			// 
			this.miCancel.MenuImage = null;
			this.miCancel.Text = "Cancel";
			this.miCancel.Type = VelretorMenuItem.tItemMode.Command;
			this.miCancel.Command += new VelretorMenuItem.tCommand(this.miCancel_Command);
			// 
			// buttonBack
			// 
			this.buttonBack.Location = new System.Drawing.Point(336, 0);
			this.buttonBack.Name = "buttonBack";
			this.buttonBack.Size = new System.Drawing.Size(26, 20);
			this.buttonBack.TabIndex = 7;
			this.buttonBack.Text = "..";
			this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
			// 
			// buttonHome
			// 
			this.buttonHome.Location = new System.Drawing.Point(367, 0);
			this.buttonHome.Name = "buttonHome";
			this.buttonHome.Size = new System.Drawing.Size(26, 20);
			this.buttonHome.TabIndex = 8;
			this.buttonHome.Text = @"\";
			this.buttonHome.Click += new System.EventHandler(this.buttonHome_Click);
			// 
			// VELRETOROpenForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = false;
			this.ClientSize = new System.Drawing.Size(398, 215);
			this.Controls.Add(this.buttonHome);
			this.Controls.Add(this.buttonBack);
			this.Controls.Add(textBoxName);
			this.Controls.Add(this.comboBoxType);
			this.Controls.Add(this.labelFolder);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VELRETOROpenForm";
			this.Text = "Open";
			this.ResumeLayout(false);

		}
	}
}
