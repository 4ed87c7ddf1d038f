/*
 * A touch-screen file and folder picker that lists one folder at a time in a MultiListView. The
 * user can sort by column, pick a filter, and step into or out of folders, and the dialog returns
 * a path through FileName or SelectedName together with DialogResult. StartFillListView stops any
 * running FillListViewClassFileType worker and starts a new one on a background thread for fFolder
 * and the pattern at filterIndex. PerformRefreshItemControl, exposed as the RefreshItemControl
 * delegate, takes a negative index as a running count and a non-negative one as the item to focus.
 * Callers set Filter, FilterIndex, InitialDirectory, WindowOnlyDir and WindowOpen before showing
 * the form. OnLoad then selects the filter and starts the first fill, and OnClosing writes column
 * width, sort key and bounds back to Config.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using TelmeDor;


namespace CalraDor {
	//===================================================================================
	//									Touch Controlls
	//===================================================================================
	public class TouchOpenForm : TouchRealForm {
		/// <summary>
		/// True selects open mode, where OK needs an existing file; false selects save mode, where
		/// an existing file triggers an overwrite question. It also chooses the title text.
		/// </summary>
		private bool bWindowOpen = true;
      /// <summary>
      /// In folder mode (bOnlyDir), OnLoad shows the Create button and the name box only while this
      /// is true.
      /// </summary>
      private bool bCreateBtn = true;
      /// <summary>
      /// Cleared by PerformRefreshItemControl when not on CE and fFolder is the root "\\"; while
      /// false, the disk space figures are shown as zero. Nothing in this class sets it back to
      /// true.
      /// </summary>
      public bool NetPasswordNoError = true;
      /// <summary>
      /// Folder being listed: "\\" for the top-level list, otherwise kept with a trailing separator
      /// by the setters and refresh methods, so names can be appended directly.
      /// </summary>
      private string fFolder = backslash;
      /// <summary>
      /// Raw filter string in "description|pattern|description|pattern" form; see Filter.
      /// </summary>
      private string strFilter = "";
      private string strFileName = "";
      /// <summary>
      /// Set only by InitialDirectory for an existing folder, and by labelFolder_TextChanged after
      /// the first paint.
      /// </summary>
      private string strInitDir = "";
      /// <summary>
      /// Result path; the Cancel button sets it to null.
      /// </summary>
      private string strSelectName = "";
      /// <summary>
      /// Name of an item inside fFolder, set when a refresh target is a file or when a folder is
      /// preselected in folder mode; exposed as TextTempFile.
      /// </summary>
      private string strTempFile = "";
      /// <summary>
      /// Name of the folder just left when moving up, exposed as TextPrevDir; cleared on plain
      /// refreshes.
      /// </summary>
      private string strPrevDir = "";
      private string strRecycle = "Recycled";
      /// <summary>
      /// Sort direction; toggled by clicking the header of the active sort column.
      /// </summary>
      private bool fIncrease = true;
      /// <summary>
      /// Starts from the saved Config default and is written back in OnClosing.
      /// </summary>
      private TelmeDor.SortByClass.SortBy fSortBy = TelmeDor.Config.DialogDefSortby;

      /// <summary>
      /// Bounds the dialog is centred on, taken from the parent form, the parent panel or the
      /// display.
      /// </summary>
      private Rectangle rectParent;
      /// <summary>
      /// Set in OnLoad and cleared in OnClosing; OnActivated starts a fill only while it is false.
      /// </summary>
      private bool bOpened;
      /// <summary>
      /// Set in OnLoad; PerformRefreshItemControl only re-activates the form after this.
      /// </summary>
      private bool bLoad;
      /// <summary>
      /// False until the first OnPaint. Before that, ControlsResize leaves the folder label text
      /// alone and labelFolder_TextChanged does not copy fFolder.
      /// </summary>
      private bool bPaint;
      /// <summary>
      /// Worker for the current fill; StartFillListView replaces it, and OnHandleDestroyed sets its
      /// WorkBreak.
      /// </summary>
      private FillListViewClassFileType fClass;
      private System.Threading.Thread tFill;
      private MultiListView theListView;
      /// <summary>
      /// Last handled size, so OnResize reacts only to real size changes, including the ones it
      /// makes itself.
      /// </summary>
      private int oldSWidth;
      private int oldSHeight;
      private bool bOnlyDir;
      /// <summary>
      /// Filter patterns, index-aligned with comboBoxType items. It holds "*.*" until Filter is
      /// set.
      /// </summary>
      private List<string> strListArg;
      /// <summary>
      /// Zero-based index into strListArg and the combo box; FilterIndex exposes it one-based.
      /// </summary>
      private int filterIndex;
      /// <summary>
      /// Markers in a list item's third sub item (index 2) that flag folder entries.
      /// </summary>
      private const string dirstring = "<DIR>";
      private const string dirstring2 = "<DIR2>";
      /// <summary>
      /// Text of the list item that means "go to parent folder".
      /// </summary>
      private const string folderstr = "[..]";
      /// <summary>
      /// Name used for the top-level list and compared against fFolder throughout.
      /// </summary>
      private const string backslash = "\\";
      private static readonly string sep = Path.DirectorySeparatorChar.ToString();
      /// <summary>
      /// Out values of GetDiskFreeSpaceEx, shown in the header bar.
      /// </summary>
      private ulong freeBytesAvail;
      private ulong totalNumOfBytes;
      private ulong totalNumOfFreeBytes;
      /// <summary>
      /// Delegate to PerformRefreshItemControl; DisposeAll sets it to null.
      /// </summary>
      public RefreshItemControlDelegate RefreshItemControl; 

      public delegate void RefreshItemControlDelegate(int focusedIndex);

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelFolder;
		private System.Windows.Forms.ComboBox comboBoxType;
		private TelmeDor.NumericTextBox textBoxName;
      private TelmeDor.VelretorMenuItem miOK;
		private VelretorMenuItem miCancel;
      private System.Windows.Forms.Button buttonBack;
      private System.Windows.Forms.Button buttonHome;
      private System.Windows.Forms.Button buttonCreate;

		/// <summary>
		/// Bits 16 to 31 of the pointer value as a signed short; for 0x00050003 HIWORD gives 5 and
		/// LOWORD gives 3.
		/// </summary>
		internal static short HIWORD(IntPtr dwValue) {
			return (short)((long)dwValue >> 16 & 0xffff);
		}

		internal static short LOWORD(IntPtr dwValue) {
			return (short)((long)dwValue & 0xFFFF);
		}

      /// <summary>
      /// Changing the direction refills the list and passes FocusedFile, so the focused item is
      /// looked for again after the fill.
      /// </summary>
      public bool Increase {
         get { return fIncrease; }
         set { if(fIncrease != value) { fIncrease = value; RefreshListViewGoFolder(FocusedFile); } }
      }

      /// <summary>
      /// Changing the sort key refills the list in the same way as Increase.
      /// </summary>
      public TelmeDor.SortByClass.SortBy SortBy {
         get { return fSortBy; }
         set { if(fSortBy != value) { fSortBy = value; RefreshListViewGoFolder(FocusedFile); } }
      }

      /// <summary>
      /// Inherits the parent's softkeyForm, so key handling can be forwarded to it (see
      /// textBoxName_KeyDown).
      /// </summary>
      public TouchOpenForm(VELRETORFormBase parentForm) {
         FatherForm = parentForm;
         if (parentForm != null) {
            base.softkeyForm = parentForm.softkeyForm;
         }
		   InitForm();
      }
      /// <summary>
      /// Panel-hosted variant: FatherForm stays null and ParentPanel is used for centring and for
      /// re-showing on close.
      /// </summary>
      public TouchOpenForm(TelmeDor.VELRETORFormPanelBase parentpanel) {
         FatherForm=null;
         ParentPanel=parentpanel;
         if (parentpanel != null) {
            base.softkeyForm = parentpanel.softkeyForm;
         }
		   InitForm();
      }
      /// <summary>
      /// Layout is done by ControlsResize from OnResize and OnLoad, so these base hooks do nothing
      /// here.
      /// </summary>
      public override void DoResizeControls() {
      }

      public override void StoreOriginalSizes() {
      }
      /// <summary>
      /// Clamps the form inside ActFullScreenMonitor. The right and bottom checks run after the
      /// left and top ones. Example: monitor Left 0, Width 800, form Width 400 at Left 500; since
      /// 900 &gt; 800, Left becomes 400.
      /// </summary>
      public override void LocationCheck() {
         if(Left < TelmeDor.Config.ActFullScreenMonitor.Left) {
            Left = TelmeDor.Config.ActFullScreenMonitor.Left;
         }
         if(Top < TelmeDor.Config.ActFullScreenMonitor.Top) {
            Top = TelmeDor.Config.ActFullScreenMonitor.Top;
         }
         if(Left + Width > TelmeDor.Config.ActFullScreenMonitor.Left + TelmeDor.Config.ActFullScreenMonitor.Width) {
            Left = TelmeDor.Config.ActFullScreenMonitor.Left + TelmeDor.Config.ActFullScreenMonitor.Width - Width;
         }
         if(Top + Height > TelmeDor.Config.ActFullScreenMonitor.Top + TelmeDor.Config.ActFullScreenMonitor.Height) {
            Top = TelmeDor.Config.ActFullScreenMonitor.Top + TelmeDor.Config.ActFullScreenMonitor.Height - Height;
         }
      }
      protected override void UserScreenCheck() {
      }


      /// <summary>
      /// Creates the list view before InitializeComponent, then wires its events, columns, colours
      /// and the folder-modified subscription. Called once from each constructor.
      /// </summary>
      private void InitForm() {
         this.LocationChanged += new EventHandler(TouchOpenForm_LocationChanged);
         theListView = new MultiListView(folderstr);
			InitializeComponent();
			this.AutoScroll = false; 
         captionBar.MoveBtnVisible=true;
			CloseReally = true;
			comboBoxType.DropDownStyle=ComboBoxStyle.DropDownList;
			strListArg = new List<string>();
         RefreshItemControl = new RefreshItemControlDelegate(PerformRefreshItemControl);

         // Provisional bounds only; ControlsResize recomputes them from the real client size.
         theListView.Bounds = new System.Drawing.Rectangle(2, 22, ClientSizeMain.Width - 4, ClientSizeMain.Height - 62);
         theListView.ItemActivate += new MultiListView.tItemActivate (theListView_ItemActivate);
         theListView.ItemSelected += new EventHandler (theListView_ItemSelected);
         theListView.ItemDoubleClick += new MultiListView.tItemActivate (theListView_ItemDoubleClick);
         theListView.Click += new EventHandler (theListView_Click);
         theListView.ButtonClickEventValue += new TelmeDor.MultiListView.ButtonClickEvent(theListView_ButtonClickEventValue);
         theListView.KeyDown += new KeyEventHandler(theListView_KeyDown);

         ClientPanel.Controls.Add(theListView);

         theListView.theItemArea.Active  = true;

         theListView.Columns.Add(ResourceMain.miName);
         theListView.Columns.Add(ResourceMain.miExt);
         theListView.Columns.Add(ResourceMain.miSize);
         theListView.Columns.Add(ResourceMain.miDate);
         // Column widths are divided by ScaleDPI; with ScaleDPI 2, the name column gets 80.
         theListView.theHeaderBar.buttons[0].Width = Convert.ToInt32(160.0F / Config.ScaleDPI);
         theListView.theHeaderBar.buttons[1].Width = Convert.ToInt32(40.0F / Config.ScaleDPI);
         // OnClosing saves this column width multiplied by ScaleDPI, so dividing here restores the
         // same width on the next open.
         if(Config.DialogDefParWidth > 0)
            theListView.theHeaderBar.buttons[2].Width = Convert.ToInt32(Config.DialogDefParWidth / Config.ScaleDPI);
         else
            theListView.theHeaderBar.buttons[2].Width = Convert.ToInt32(50.0F / Config.ScaleDPI);
         theListView.Font = new Font(Config.FontNameForm, 10.0F, FontStyle.Regular);
         // Default pattern, so a dialog without a Filter still has an entry at filterIndex 0.
         strListArg.Add("*.*");
         buttonCancel.Text = ResourceMain.FindCancel;
         labelFolder.TextChanged += new EventHandler(labelFolder_TextChanged);

         labelName.Text = ResourceMain.FileDialogName;
         labelType.Text = ResourceMain.FileDialogType;

         theListView.SetColors(TelmeDor.VELRETORColors.SelectedTextColor, TelmeDor.VELRETORColors.SelectedBackColor,
            TelmeDor.VELRETORColors.InActiveBackColor, TelmeDor.VELRETORColors.EditTextColor, TelmeDor.VELRETORColors.EditBackColor,
            TelmeDor.VELRETORColors.ErrorColor, TelmeDor.VELRETORColors.HeaderBackColor, TelmeDor.VELRETORColors.HeaderTextColor,
            TelmeDor.VELRETORColors.HeaderBorderColor);

         this.BackColor =TelmeDor.VELRETORColors.ActiveBackColor;
         this.ForeColor = TelmeDor.VELRETORColors.ActiveTextColor;
			ClientPanel.BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
			comboBoxType.BackColor = TelmeDor.VELRETORColors.EditBackColor;
         comboBoxType.ForeColor = TelmeDor.VELRETORColors.EditTextColor;

         // Back, Home, Cancel, OK and the type combo route KeyDown to theListView_KeyDown, so
         // Escape and Enter work from any of them.
         buttonBack.BackColor = System.Drawing.SystemColors.Control;
         buttonBack.ForeColor = this.ForeColor;
			buttonBack.KeyDown += new System.Windows.Forms.KeyEventHandler(theListView_KeyDown);
			buttonHome.BackColor = System.Drawing.SystemColors.Control;
         buttonHome.ForeColor = this.ForeColor;
			buttonHome.KeyDown += new System.Windows.Forms.KeyEventHandler(theListView_KeyDown);
			buttonCancel.BackColor = System.Drawing.SystemColors.Control;
         buttonCancel.ForeColor = this.ForeColor;
			buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(theListView_KeyDown);
			buttonOK.BackColor = System.Drawing.SystemColors.Control;
         buttonOK.ForeColor = this.ForeColor;
			buttonOK.KeyDown += new System.Windows.Forms.KeyEventHandler(theListView_KeyDown);

			labelFolder.BackColor =TelmeDor.VELRETORColors.EditBackColor;
         labelFolder.ForeColor = TelmeDor.VELRETORColors.EditTextColor;
         comboBoxType.BackColor = TelmeDor.VELRETORColors.EditBackColor;
         comboBoxType.ForeColor = TelmeDor.VELRETORColors.EditTextColor;
			comboBoxType.KeyDown += new System.Windows.Forms.KeyEventHandler(theListView_KeyDown);
			textBoxName.BackColor = TelmeDor.VELRETORColors.EditBackColor;
         textBoxName.ForeColor = TelmeDor.VELRETORColors.EditTextColor;

         labelName.BackColor = this.BackColor;
         labelName.ForeColor = this.ForeColor;
         labelType.BackColor = this.BackColor;
         labelType.ForeColor = this.ForeColor;
         buttonCreate.BackColor = System.Drawing.SystemColors.Control;
         buttonCreate.ForeColor = this.ForeColor;

         this.Text =ResourceMain.FileDialogOpen;
         
         
			XPLocationExamine=false;
			// Static event; OnClosed removes this handler again.
			TelmeDor.VELRETOREventClass.EventFolderModified += new VELRETOREventClass.EventFolderModifiedDelegate (VELRETOREventClass_EventFolderModified);
        	// Reuses the size saved by OnClosing when a non-empty one exists.
        	if(Config.DialogDefInitSize.Width > 0 && Config.DialogDefInitSize.Height > 0)
	         this.Size = Config.DialogDefInitSize.Size;
      }

      private void TouchOpenForm_LocationChanged(object sender, EventArgs e) {
      }

      public override void SetFormStyle() {
         base.SetFormStyle();
         SetMyFormStyle();
      }
      /// <summary>
      /// The list view takes Display colours, the other controls take VELRETORColors; ResumeLayout
      /// applies all changes at once.
      /// </summary>
      private void SetMyFormStyle() {
         this.SuspendLayout();
         theListView.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorInactiveBack, Display.ColorEditText, Display.ColorEditBack, Display.ColorError, Display.ColorHeaderBack, Display.ColorHeaderText, Display.ColorHeaderBorder);
         this.BackColor = TelmeDor.VELRETORColors.ActiveBackColor;
         this.ForeColor = TelmeDor.VELRETORColors.ActiveTextColor;
         buttonBack.ForeColor = this.ForeColor;
         buttonHome.ForeColor = this.ForeColor;
         buttonCancel.ForeColor = this.ForeColor;
         buttonOK.ForeColor = this.ForeColor;
         labelFolder.BackColor = TelmeDor.VELRETORColors.EditBackColor;
         labelFolder.ForeColor = TelmeDor.VELRETORColors.EditTextColor;
         comboBoxType.BackColor = TelmeDor.VELRETORColors.EditBackColor;
         comboBoxType.ForeColor = TelmeDor.VELRETORColors.EditTextColor;
         textBoxName.BackColor = TelmeDor.VELRETORColors.EditBackColor;
         textBoxName.ForeColor = TelmeDor.VELRETORColors.EditTextColor;
         labelName.BackColor = this.BackColor;
         labelName.ForeColor = this.ForeColor;
         labelType.BackColor = this.BackColor;
         labelType.ForeColor = this.ForeColor;
         buttonCreate.ForeColor = this.ForeColor;


         this.ResumeLayout();
      }


      protected override void WndProc(ref Message m) {
         base.WndProc(ref m);
      }


      /// <summary>
      /// After the first paint, every folder label change records fFolder as the value returned by
      /// InitialDirectory.
      /// </summary>
      private void labelFolder_TextChanged(object sender, EventArgs e) {
         if(bPaint) {
            strInitDir = fFolder;
         }
      }

      /// <summary>
      /// Clicking the header of the current sort column flips the direction; clicking another
      /// column switches the key and keeps the direction. Either way, the property setter refills
      /// the list.
      /// </summary>
      private void theListView_ButtonClickEventValue(object sender, System.EventArgs e) {
      	if(sender == theListView.theHeaderBar.buttons[0]) {
            if(SortBy != SortByClass.SortBy.Name)
               SortBy = SortByClass.SortBy.Name;
               else
               Increase = !Increase;
      	}
      	if(sender == theListView.theHeaderBar.buttons[1]) {
            if (SortBy != SortByClass.SortBy.Extension)
               SortBy = SortByClass.SortBy.Extension;
            else
               Increase = !Increase;
      	}
         if (sender == theListView.theHeaderBar.buttons[2]) {
            if (SortBy != SortByClass.SortBy.Size)
               SortBy = SortByClass.SortBy.Size;
            else
               Increase = !Increase;
         }
         if (sender == theListView.theHeaderBar.buttons[3]) {
            if (SortBy != SortByClass.SortBy.Date)
               SortBy = SortByClass.SortBy.Date;
            else
               Increase = !Increase;
         }
      }

      /// <summary>
      /// Joins fFolder and strFileName with exactly one separator. With fFolder "\Storage\" and
      /// "a.txt", the name becomes "\a.txt", the doubled separator is dropped, and the result is
      /// "\Storage\a.txt". With fFolder "\" the result is "\a.txt". An empty name gives "".
      /// </summary>
      public string FileName {
         get { 
           if(strFileName.Length == 0)
            return "";
           string tempstr = strFileName;
           if(fFolder != backslash)
              tempstr = sep + tempstr;
           if(fFolder.Substring(fFolder.Length - 1, 1) == sep && tempstr.Substring(0,1) == sep)
              tempstr = tempstr.Remove(0,1);
            return fFolder + tempstr; 
         }
        // A value containing a separator is split into fFolder, given a trailing separator, and a
        // bare file name. If FileInfo throws, the whole value stays in strFileName and the name
        // box.
        set { 
			  strFileName = value;
           textBoxName.Text = value;
           if(value != null && value.IndexOf(sep) != -1) {
             try {
              FileInfo fi = new FileInfo(value);
              strFileName = fi.Name;
              textBoxName.Text = fi.Name;
              fFolder = fi.DirectoryName;
              if(fFolder.Length > 0 && fFolder[fFolder.Length - 1] != Path.DirectorySeparatorChar)
         	     fFolder += sep;
              }
              catch(Exception e1) {
                string message = e1.Message;
              }
           }
        }
      }
      /// <summary>
      /// In folder mode the given folder itself becomes fFolder and its name goes to strTempFile;
      /// otherwise the value is split into fFolder and the file name, as in FileName.
      /// </summary>
      public string SelectedName {
         get { return strSelectName; }
         set { 
            strSelectName = value;
           if(value != null && value.IndexOf(sep) != -1) {
             try {
              if(bOnlyDir) {
                 DirectoryInfo fi = new DirectoryInfo(value);
                 fFolder = fi.FullName;
                 strTempFile = fi.Name;
              }
              else {
                 FileInfo fi = new FileInfo(value);
                 strFileName = fi.Name;
                 textBoxName.Text = fi.Name;
                 fFolder = fi.DirectoryName;
              }

              if(fFolder.Length > 0 && fFolder[fFolder.Length - 1] != Path.DirectorySeparatorChar)
         	     fFolder += sep;
              }
              catch(Exception e1) {
                string message = e1.Message;
              }
           }
         }
      }
      /// <summary>
      /// Full path of the focused item, or "" for no item or the parent item. Names listed under
      /// "\" that are already rooted are returned unchanged. The refresh calls pass this so the
      /// focused entry can be found again.
      /// </summary>
      private string FocusedFile {
         get {
            if(theListView.FocusedItem == null || theListView.FocusedItem.Text == folderstr)
              return "";
              string temp = Trim(theListView.FocusedItem);
              if(fFolder == backslash && Path.IsPathRooted(temp))
                 return temp;
              return fFolder + temp;
         }
      }
      public string FileNameWithoutFolder {
         get { return strFileName; }
         set { strFileName = value; }
      }
      /// <summary>
      /// For an existing folder in folder mode, fFolder becomes its parent and strTempFile its
      /// name. Example: "\Storage\Data" gives fFolder "\Storage\" and strTempFile "Data". For a
      /// missing folder, its parent is listed and, in folder mode, its name goes to the name box. A
      /// path that throws falls back to the root.
      /// </summary>
      public string InitialDirectory {
         get { return strInitDir; }
         set {
            if(value != null && value.Length > 0) {
              try  {
                 DirectoryInfo fi = new DirectoryInfo(value);
                 if(fi.Exists) {
                    strInitDir = value;
                    if(bOnlyDir) {
                       if(fi.Parent != null)
                          fFolder = fi.Parent.FullName;
                       else
                          fFolder = backslash;
                       strTempFile = fi.Name;
                    }
                    else
                       fFolder = strInitDir; 
                 }
                 else {
                    if(bOnlyDir)
                       textBoxName.Text = fi.Name;
                    if(fi.Parent != null)
                       fFolder = fi.Parent.FullName; 
                 }
                 // The root "\" is left without an extra separator.
                 if(fFolder != backslash && fFolder.Length > 0 && fFolder[fFolder.Length - 1] != Path.DirectorySeparatorChar)
                    fFolder += sep;

              }
              catch(Exception e1) {
                 string message = e1.Message;
                 strInitDir = backslash;
                 fFolder = strInitDir;
               }
             }
         }
      }
      /// <summary>
      /// Splits on '|' and alternates entries. Example: "Text|*.txt|All|*.*" puts "Text" and "All"
      /// into the combo and "*.txt" and "*.*" into strListArg. Setting a new value drops the
      /// default "*.*"; null leaves both lists empty.
      /// </summary>
      public string Filter {
         get { return strFilter; }
         set { 
            if(strFilter != value) {
               strFilter = value;
               comboBoxType.Items.Clear();
               strListArg.Clear();
               if(strFilter != null) {
                  string [] strArgs = strFilter.Split('|');
                  for(int i = 0; i < strArgs.Length; i++) {
                     if((i + 1) % 2 != 0)
                        comboBoxType.Items.Add(strArgs[i]);
                     else
                        strListArg.Add(strArgs[i]);
                  }
               }
            }
         }
      }
      /// <summary>
      /// One-based for callers; values below 1 are ignored. There is no upper check here, because
      /// OnLoad clamps the combo selection to the last item.
      /// </summary>
      public int FilterIndex {
         get { return filterIndex + 1; }
         set { 
            if(value >= 1)
               filterIndex = value - 1; 
         }
      }
      /// <summary>
      /// Switching to folder mode sets the browse title; switching back picks the Open or Save
      /// title from bWindowOpen. Setting WindowOpen afterwards overwrites the browse title, so set
      /// WindowOpen first.
      /// </summary>
      public bool WindowOnlyDir {
         get { return bOnlyDir; }
         set {
            if(bOnlyDir != value) {
               bOnlyDir = value;
               if(value)
                  this.Text = ResourceMain.FileDialogBrowser;
               else if(bWindowOpen)
                  this.Text = ResourceMain.FileDialogOpen;
                  else
                  this.Text = ResourceMain.FileDialogSave;
                  
            }
            
         }
      }
      public bool WindowCreateBtn {
         get { return bCreateBtn; }
         set {bCreateBtn = value; }
      }
      public bool WindowOpen {
         get { return bWindowOpen; }
         set {
            if(bWindowOpen != value) {
               bWindowOpen = value;
               if(bWindowOpen)
                  this.Text = ResourceMain.FileDialogOpen;
               else
                  this.Text = ResourceMain.FileDialogSave;
            }
          }
      }
      /// <summary>
      /// Sets the listed folder directly and appends a separator when missing; "\" already ends
      /// with one and stays as it is.
      /// </summary>
      public string SetFolderName {
         set { fFolder = value;
   		  if(fFolder.Length > 0 && fFolder[fFolder.Length - 1] != Path.DirectorySeparatorChar) {
			  fFolder += sep;
		     } 
         }
      }      
      public string GetFolderName {
         get { return fFolder;}
      }

      /// <summary>
      /// Keeps filterIndex equal to the combo selection and refills with the new pattern.
      /// </summary>
      private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e) {
         filterIndex = comboBoxType.SelectedIndex;
         RefreshListViewGoFolder(FocusedFile);
			theListView.Focus();
      }
      private void textBoxName_GotFocus(object sender, System.EventArgs e) {
         theListView.RemoveExtraControls();
         textBoxName.SelectAll();
      }

      /// <summary>
      /// Escape cancels and Enter confirms. Other keys go to the soft keyboard form when there is
      /// one.
      /// </summary>
      private void textBoxName_KeyDown(object sender, KeyEventArgs e) {
         if (e.KeyCode == Keys.Escape && !e.Alt) {
            miCancel_Command();
            return;
         }
         if (e.KeyCode == Keys.Return && !e.Alt) {
            miOK_Command();
            return;
         }
         if (softkeyForm != null) {
            this.softkeyForm.OnKeyDown(sender, e);
         }
      }
      private void buttonOK_Click(object sender, System.EventArgs e) {
			miOK_Command();
      }

      /// <summary>
      /// Only this path sets strSelectName to null; Escape and the menu Cancel leave it unchanged.
      /// </summary>
      private void buttonCancel_Click(object sender, System.EventArgs e) {
         strSelectName = null;
			miCancel_Command();
		}
      /// <summary>
      /// Builds and checks the chosen path, then sets DialogResult. In folder mode the focused
      /// folder plus a trailing separator becomes the selection; otherwise the typed name is used.
      /// Empty names and names starting with '*' are ignored. A name without a dot gets the
      /// extension of the active pattern, so "notes" with "*.txt" becomes "notes.txt". Open mode
      /// accepts only existing files. Save mode asks before overwriting an existing file.
      /// </summary>
      private void miOK_Command() {
         string name;
         if (bOnlyDir) {
            string temp = Trim(theListView.FocusedItem);
            if (fFolder == backslash && Path.IsPathRooted(temp))
               strFileName = temp;
            else
               strFileName = fFolder + temp;
            if (strFileName.Length > 0 && strFileName[strFileName.Length - 1] != Path.DirectorySeparatorChar)
               strFileName += sep;
            strSelectName = strFileName;
         } else
            strFileName = textBoxName.Text;
         
         // Leaves the dialog open without a message.
         if(strFileName.Length == 0)
            return;
         if(strFileName.Length > 0 && strFileName[0]== '*')
            return;
         // Runs only when the pattern list has an entry at filterIndex. SelectedName then holds
         // the name built so far, which in file mode has no folder part.
         if((strListArg.Count > filterIndex) && (strListArg.Count > 0)) {
            if((strListArg[filterIndex] != "*.*") && (strFileName.LastIndexOf(".") == -1)) {
               string temp = strListArg[filterIndex]; temp = temp.Replace("*",""); temp = temp.Trim();
               if(strFileName.Length < temp.Length || strFileName.Substring(strFileName.Length - temp.Length, temp.Length).ToLower() != temp.ToLower())
                  strFileName += temp;
            }
            strSelectName = strFileName;
         } 
         
         // In file mode the checks below use the full path from FileName.
         name = strFileName;
         if(!bOnlyDir)
            name = FileName;
         if(name.Length > 0) {
            bool fileExists = false;
            try {
               // A folder must exist. For a file, only its containing folder has to exist at this
               // point; whether the file itself must exist depends on open or save mode below.
               if(bOnlyDir) {
                  DirectoryInfo FileDir = new DirectoryInfo(name);
                  fileExists = FileDir.Exists;
                  if(!FileDir.Exists) {
                     VELRETORMessageBox.Show(this, "'" + FileDir.Name + "'" + "\r\n"+ ResourceMain.ExceptionDirectoryNotFound);
                     return;
                  }
               }
               else {
                  FileInfo Fi = new FileInfo(name);
                  fileExists = Fi.Exists;
                  if(!Fi.Directory.Exists) {
                     VELRETORMessageBox.Show(this, "'" + Fi.Directory.Name + "'" + "\r\n" + ResourceMain.ExceptionDirectoryNotFound);
                     return;
                  }
               }
            }
            catch(Exception e1) {
               string m = e1.Message;
               VELRETORMessageBox.Show(this, "'" + name + "'" + "\r\n" + ResourceMain.FileDialogInvalidChar);
               return;
            }
            if(bWindowOpen) {
               if(fileExists)
                  this.DialogResult = DialogResult.OK;
               else
                  TelmeDor.VELRETORMessageBox.Show(this, "'" + name + "'" +"\r\n" + ResourceMain.FileDialogNotFound);
            }
            else {
               if(fileExists) {
                  if(VELRETORMessageBox.Show(this, name + "\r\n" + ResourceMain.CopyExistsFile, ResourceMain.CopyOverwrite + "?",
                    VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                     this.DialogResult = DialogResult.OK;
               } else
                  this.DialogResult = DialogResult.OK;
            }
         }
		}
      private void miCancel_Command() {
		  this.DialogResult = DialogResult.Cancel;
		}

      /// <summary>
      /// Reacts to folder changes announced anywhere through VELRETOREventClass. A null name means
      /// "re-check": the root is refilled, and a vanished current folder sends the list to the
      /// root. Otherwise, changes to a subfolder of fFolder refill the list, or remove just the
      /// "[name]" item when the folder has disappeared. Removal of a folder containing fFolder
      /// jumps to the root.
      /// </summary>
      private void VELRETOREventClass_EventFolderModified (string foldername, bool existedFront) {
         try { 
            if (foldername == null && Opened) {
               if(fFolder == backslash) {
                  RefreshListView(backslash);
                  }
               else {
                  DirectoryInfo tempdi = new DirectoryInfo(fFolder);
		            if(!tempdi.Exists) {
			            RefreshListView(backslash);
		            }
               }
               return;
            }

            if (foldername == null || foldername.Length == 0)
               return;

            DirectoryInfo di = new DirectoryInfo(foldername);
            bool actdir = di.Exists;

            // Parent of the changed folder with a trailing backslash, for comparison with fFolder;
            // "\Storage\Old" gives "\Storage\".
            string lastdir = backslash;
            if (di.Parent != null)
               lastdir = di.Parent.FullName;
            if (lastdir.LastIndexOf(backslash) != lastdir.Length - 1)
               lastdir += backslash;

            if (lastdir == fFolder) {
               // existedFront false means the folder was newly created; it is listed only if it
               // now exists.
               if (!existedFront) {
                  if (actdir) {
                     RefreshListViewGoFolder(FocusedFile);
                  }
               } else {
                  if (actdir) {
                     RefreshListViewGoFolder(FocusedFile);
                  } else {
                     string t = di.Name;
                     for (int i1 = 0; i1 < theListView.Items.Count; i1++) {
                        if (theListView.Items[i1].Text == '[' + t + ']') {
                           // Moves focus to the next item, or to the previous one when the removed
                           // item is last, before removing it.
                           if (theListView.Items[i1].Focused) {
                              if (i1 + 1 >= theListView.Items.Count)
                                 theListView.Items[i1 - 1].Focused = true;
                              else
                                 theListView.Items[i1 + 1].Focused = true;
                           }
                           theListView.Items.RemoveAt(i1);
                           theListView.theItemArea.RefreshItemControl();
                           break;
                        }
                     }
                  }
               }
            } else {
               // Only an existing folder that is now gone and is a prefix of fFolder forces the
               // jump to the root.
               if (existedFront) {
                  if (!actdir) {
                     if (fFolder.IndexOf(foldername) == 0) {
                        RefreshListView(backslash);
                     }
                  }
               }
            }
         } catch (System.Exception e) {
            TelmeDor.VELRETORMessageBox.Show(this, e.Message);
         }
      }
      
      
      /// <summary>
      /// Forwards the wheel to the list before the base handling.
      /// </summary>
      public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta) {
         theListView.ScrollWheel(Clicks, Delta);
         base.MouseWheelEvent(e, Clicks, Delta);
      }

      /// <summary>
      /// Removes the list view handlers, disposes it and drops the string state. The worker's
      /// parameters are disposed only when it is not running.
      /// </summary>
      protected override void DisposeAll() {
         if (strListArg != null)
            strListArg.Clear();
         strListArg = null;
         RefreshItemControl = null;
         if (theListView != null) {
            theListView.ItemActivate -= new MultiListView.tItemActivate (theListView_ItemActivate);
            theListView.ItemSelected -= new EventHandler (theListView_ItemSelected);
            theListView.ItemDoubleClick -= new MultiListView.tItemActivate (theListView_ItemDoubleClick);
            theListView.Click -= new EventHandler (theListView_Click);
            theListView.ButtonClickEventValue -= new TelmeDor.MultiListView.ButtonClickEvent(theListView_ButtonClickEventValue);
            theListView.KeyDown -= new KeyEventHandler(theListView_KeyDown);     
            theListView.Dispose();
         }
         theListView = null;
         strFilter = null;
         strFileName = null;
         strInitDir = null;
         strPrevDir = null;
         strRecycle = null;
         strTempFile = null;
         if (fClass != null && !fClass.WorkRun)
            fClass.DisposeParam();
         fClass = null;
         tFill = null;
         base.DisposeAll();
      }

      /// <summary>
      /// Starts a fill on activation only while bOpened is false; OnLoad sets it true, so this
      /// covers activations after OnClosing has cleared it.
      /// </summary>
      protected override void OnActivated(EventArgs e) {
         if(!bOpened && theListView != null) {
            bOpened = true;
            StartFillListView();
         }
         base.OnActivated(e);
      }
      /// <summary>
      /// Saves the size column width multiplied by ScaleDPI (reversing the division in InitForm),
      /// the sort key and the bounds, ignoring any failure. It then brings the parent form or panel
      /// back into view.
      /// </summary>
      protected override void OnClosing(CancelEventArgs e) {
         try {
            if(theListView.theHeaderBar != null && theListView.theHeaderBar.buttons.Count > 2)
               TelmeDor.Config.DialogDefParWidth = Convert.ToInt32(theListView.theHeaderBar.buttons[2].Width * TelmeDor.Config.ScaleDPI);
            TelmeDor.Config.DialogDefSortby = fSortBy;
            TelmeDor.Config.DialogDefInitSize = this.Bounds;
         }
         catch {}
         bOpened = false;
			if(FatherForm != null && !FatherForm.DisposedForm && FatherForm.Visible)
				FatherForm.ShowWindow();
			else if(ParentPanel != null && !ParentPanel.DisposedForm && ParentPanel.Visible)
				ParentPanel.ShowWindow();
			base.OnClosing (e);
      }
      /// <summary>
      /// Unsubscribes from the static folder event, so no further notifications reach this closed
      /// form.
      /// </summary>
      protected override void OnClosed(EventArgs e) {
         VELRETOREventClass.EventFolderModified -= new VELRETOREventClass.EventFolderModifiedDelegate (VELRETOREventClass_EventFolderModified);
         base.OnClosed(e);
      }
      /// <summary>
      /// Enforces a minimum of 400 x 240. Setting Width or Height re-enters OnResize with new
      /// values, which the old-size check accepts once.
      /// </summary>
      protected override void OnResize(System.EventArgs e) {
         if(oldSWidth != Width || oldSHeight != Height) {
            oldSWidth = Width;
            oldSHeight = Height;
            if(Height < 240)  Height = 240;
            if(Width < 400)   Width  = 400;
            if(theListView != null)
               ControlsResize();
            base.OnResize(e);
         }
      }

      
      /// <summary>
      /// Centres the dialog on its parent, clamps it to the monitor, hooks key events and shows the
      /// controls for file or folder mode. It then selects the filter and starts the first fill.
      /// </summary>
      protected override void OnLoad(EventArgs e) {
         bPaint = false;
			rectParent = TelmeDor.DisplayScreen.ClientRectangle;
         // Without a parent, the display rectangle is shifted by the main form position.
         if(Config.MainForm != null && FatherForm == null && ParentPanel == null) {
            rectParent.X += Config.MainForm.Left;
            rectParent.Y += Config.MainForm.Top;
         }
         if(FatherForm != null) 
            rectParent = FatherForm.Bounds;
         else if(ParentPanel != null) {
            // Panel bounds are shifted by the main form position before centring.
            rectParent = ParentPanel.Bounds;
            if(Config.MainForm != null) {
               rectParent.X += Config.MainForm.Left;
               rectParent.Y += Config.MainForm.Top;
            }
         }
         
         // Example: parent at 0,0 sized 800 x 480 and dialog 400 x 240 gives the location 200,120.
         this.Location = new Point(rectParent.X + (rectParent.Width - Width) / 2, rectParent.Y + (rectParent.Height - Height) / 2);
         LocationCheck();
         SendShowKeyboardVisible = false;
         bLoad = true;
         base.OnLoad(e);
         bOpened = true;
         // Hooks only the controls directly in this.Controls, not the ones nested inside
         // ClientPanel.
         foreach(Control C in this.Controls) {
            C.KeyDown += new KeyEventHandler(C_KeyDown);
            C.KeyUp += new KeyEventHandler(C_KeyUp);
         }
         ControlsResize();
         comboBoxType.Visible = !bOnlyDir;
         labelType.Visible = !bOnlyDir;
         labelName.Visible = !bOnlyDir;
         buttonCreate.Visible = bOnlyDir && bCreateBtn;
         textBoxName.Visible = !bOnlyDir || bCreateBtn;

         // Uses filterIndex when the combo has that many items, otherwise the last item. With two
         // items and filterIndex 5, index 1 is selected.
         bool fillComboBoxType = true;
         if (comboBoxType.Items.Count > 0) {
            int index = comboBoxType.Items.Count - 1;
            if (comboBoxType.Items.Count > filterIndex)
               index = filterIndex;
            // A changed selection raises SelectedIndexChanged, which already refills the list, so
            // the direct fill is skipped to avoid starting two.
            if (index != comboBoxType.SelectedIndex)
               fillComboBoxType = false;
            comboBoxType.SelectedIndex = index;
         }
         if (fillComboBoxType)
            StartFillListView();

         theListView.TabIndex = 0;
         theListView.Focus();
         this.TopMost = true;
      }
      /// <summary>
      /// On the first paint only, fires the show/hide textbox event and re-centres on the parent
      /// form or panel using their current bounds.
      /// </summary>
      protected override void OnPaint(PaintEventArgs e) {
         if(!bPaint) { 
            bPaint = true;
            SendShowKeyboardVisible = true;
            TelmeDor.VELRETOREventClass.EventShowHideTextboxFire(null, true, false);
            if(FatherForm != null || ParentPanel != null) {
               if(FatherForm != null) 
                  rectParent = FatherForm.Bounds;
               if(ParentPanel != null) {
                  rectParent = ParentPanel.Bounds;
                  if(Config.MainForm != null) {
                     rectParent.X += Config.MainForm.Left;
                     rectParent.Y += Config.MainForm.Top;
                  }
               }
               this.Location = new Point(rectParent.X + (rectParent.Width - Width) / 2, rectParent.Y + (rectParent.Height - Height) / 2);
               LocationCheck();
            }
         }
         base.OnPaint(e);
      }
      /// <summary>
      /// Asks a running fill worker to stop when the window handle goes away.
      /// </summary>
      protected override void OnHandleDestroyed(EventArgs e) {
         if(fClass != null)
            fClass.WorkBreak = true;
         base.OnHandleDestroyed(e);
      }  
      /// <summary>
      /// Lays out all controls from ClientSizeMain. With a width of 400, the folder label gets 310,
      /// Back and Home share 82 (41 each), and OK and Cancel start at 300 with width 80. The name
      /// column absorbs any change in list width.
      /// </summary>
      private void ControlsResize() {
         labelFolder.Size = new Size(Convert.ToInt32(ClientSizeMain.Width * 0.775F), Convert.ToInt32(20.0F / Config.ScaleDPI));
         int buttonSpace = ClientSizeMain.Width - 8 - labelFolder.Width;
         buttonBack.Bounds = new Rectangle(labelFolder.Left + labelFolder.Width + 2, 0, buttonSpace / 2, labelFolder.Height);
         buttonHome.Bounds = new Rectangle(buttonBack.Left + buttonBack.Width + 2, 0, buttonSpace / 2, labelFolder.Height);
         int widthChange = ClientSizeMain.Width - 4 - theListView.Width;
         if(theListView.theHeaderBar != null &&  theListView.theHeaderBar.buttons.Count > 0)
            theListView.theHeaderBar.buttons[0].Width += widthChange;
         theListView.Bounds = new Rectangle(2, 2 + labelFolder.Height, ClientSizeMain.Width - 4, ClientSizeMain.Height - comboBoxType.Height - textBoxName.Height - labelFolder.Height - 12);
         labelName.Bounds = new Rectangle(1, ClientSizeMain.Height - comboBoxType.Height - textBoxName.Height - 8, Convert.ToInt32(ClientSizeMain.Width * 0.21F), textBoxName.Height);
         labelType.Bounds = new Rectangle(1, ClientSizeMain.Height - comboBoxType.Height - 4, labelName.Width, labelName.Height);
         int okLeft = ClientSizeMain.Width * 3 / 4;
         textBoxName.Bounds = new Rectangle(labelName.Left + labelName.Width + 1, ClientSizeMain.Height - comboBoxType.Height - textBoxName.Height - 8, okLeft - labelName.Width - 25, textBoxName.Height);
         buttonCreate.Bounds = new Rectangle(labelName.Left, textBoxName.Top, labelName.Width, textBoxName.Height);
         comboBoxType.Bounds = new Rectangle(labelName.Left + labelName.Width + 1, ClientSizeMain.Height - comboBoxType.Height - 4, okLeft - labelName.Width - 25, comboBoxType.Height);
         buttonOK.Bounds = new Rectangle(okLeft, theListView.Top + theListView.Height + 2, ClientSizeMain.Width / 5, (ClientSizeMain.Height - theListView.Top - theListView.Height - 4) / 2 - 2);
         buttonCancel.Bounds = new Rectangle(okLeft, buttonOK.Top + buttonOK.Height + 2, buttonOK.Width, buttonOK.Height);
         // Before the first paint, fFolder has not been shown yet, so the label is left alone.
         if(bPaint)
            labelFolder.Text = TrimCutName(fFolder, labelFolder.Width);
      }
      /// <summary>
      /// Space activates the focused button. Enter confirms, or opens the focused file when the
      /// list has focus. Escape cancels. Any other key-up on the list copies the focused file name
      /// into the name box.
      /// </summary>
      private void C_KeyUp(object sender, KeyEventArgs e) {
         if(e.KeyCode == Keys.None)
            return;
         if(e.KeyCode==Keys.Space) {
            if(sender == buttonBack)
               this.buttonBack_Click(buttonBack, new EventArgs());
            if(sender == buttonHome)
               this.buttonHome_Click(buttonHome, new EventArgs());
            if(sender == buttonCancel)
               miCancel_Command();
            if(sender == buttonOK)
               miOK_Command();
         } 
            
         if(e.KeyCode==Keys.Return) {
            if(sender != theListView)
               miOK_Command();
            else
               ClickFile();
         } 
         if(e.KeyCode==Keys.Escape) {
            miCancel_Command();
            return;
         } 
         if(sender == theListView)
            theListView_ItemSelected(sender, new EventArgs());
      }
      private void C_KeyDown(object sender, KeyEventArgs e) {
      }

      /// <summary>
      /// Clears the list and stops the previous worker. It sets WorkBreak, then waits up to 15000
      /// rounds of a 1 ms sleep plus DoEvents, so UI messages keep being processed, and aborts the
      /// thread if it is still running. A new worker then starts below normal priority for fFolder
      /// and the active pattern, with the header in read mode and the wait cursor shown.
      /// </summary>
      private void StartFillListView() {
         try {
            theListView.Items.Clear();
            theListView.theItemArea.EnableIcons = Config.EnableDirIcons;
            theListView.theItemArea.EnableIconsBig = Config.EnableDirLargeIcons;
            if(fClass != null) {
               fClass.WorkBreak = true;
               if(fClass.WorkRun) {
                  Thread.Sleep(1);
                  Application.DoEvents();
                  int tryfillc = 0;
                  do {
                     tryfillc++;
                     if(tryfillc > 15000)
                        break;
                     Thread.Sleep(1);
                     Application.DoEvents();
                  } while(fClass.WorkRun);
                  if(fClass.WorkRun)
                     tFill.Abort();
               }
               fClass = null;
            }
            if(strListArg.Count > 0)
               fClass = new FillListViewClassFileType(this, fFolder, strListArg[filterIndex]);
            else
               fClass = new FillListViewClassFileType(this, fFolder, null);

            tFill = new Thread(new ThreadStart(fClass.DoWork));
            tFill.Priority = ThreadPriority.BelowNormal; 
            tFill.Name = "OpenSaveThread2";
            theListView.theHeaderBar.ReadProcess = true;
            tFill.Start();
            Cursor.Current = Cursors.WaitCursor;
         }
         catch(Exception e1) {
            Cursor.Current = Cursors.Default;
            string mess =  Config.GetMemoryException(e1);
            mess += " - " + e1.StackTrace;
            VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, mess);
         }
      }
      /// <summary>
      /// Negative indices report progress: -9 sets the scroll maximum and the header file count to
      /// 10. A non-negative index ends the fill. It clears the header read mode, updates the folder
      /// label, clamps the index into the list, focuses that single item, shows disk space for
      /// fFolder (zeros if the query fails) and restores the cursor.
      /// </summary>
      private void PerformRefreshItemControl(int focusedIndex) {
         if(DisposedForm)
            return;
         if(!Activ && bLoad) {
            this.Activate();
         }
         if(focusedIndex < 0) {
            theListView.theItemArea.SetScrollMax(-focusedIndex + 1);
            theListView.theHeaderBar.NumberFile = (-focusedIndex + 1);
            theListView.theHeaderBar.Invalidate();
            return;
         }

         theListView.theHeaderBar.ReadProcess = false;
         labelFolder.Text = TrimCutName(fFolder, labelFolder.Width);
         if(focusedIndex > theListView.Items.Count - 1)
            focusedIndex = theListView.Items.Count - 1;
         if(focusedIndex < 0)
            focusedIndex = 0;

         theListView.theItemArea.RefreshItemControl();
         if(theListView.Items.Count != 0) {
            for(int i = 0; i < theListView.Items.Count; i++)
                theListView.Items[i].Focused= false;
             theListView.Items[focusedIndex].Focused = true;
          }
          if(!Config.GetPlatformCE && fFolder == "\\")
             NetPasswordNoError = false;
         if(!WinCEAPI.GetDiskFreeSpaceEx(fFolder, out freeBytesAvail, out totalNumOfBytes, out totalNumOfFreeBytes)) {
            theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
            theListView.theHeaderBar.NumberOfBytesTotal = 0;
            theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
            theListView.theHeaderBar.Invalidate();
         } else {
            if(!NetPasswordNoError) {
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
      /// Shortens a path to fit maxwidth by inserting "...\" before the last segment. It first
      /// keeps as many leading segments as fit, then as many more characters as fit. Example:
      /// "\Storage\Documents\Projects\" may become "\Sto...\Projects\". Each candidate is measured
      /// with an extra "I" as a margin, and the last fitting one is kept in temp.
      /// </summary>
      private string TrimCutName(string nameFolfder, int maxwidth) {
         string name = nameFolfder;
         try {
            string temp = name;
            Graphics g = CreateGraphics();
            if(g.MeasureString(name, labelFolder.Font).Width > maxwidth - 2) {
               bool trimslash = false;
               if(nameFolfder.Length > 0 && nameFolfder[nameFolfder.Length-1] == '\\') {
                  nameFolfder = nameFolfder.Substring(0, nameFolfder.Length -1);
                  trimslash = true;
               }
               string [] split = nameFolfder.Split("\\"[0]);
               if(split.Length > 1) {
                  if(trimslash)
                     split[split.Length-1] += "\\";
                  // When the last segment alone is too wide, the fallback is "..\" plus that
                  // segment, prefixed with the first two characters if the path does not start
                  // with "\".
                  if(g.MeasureString(split[split.Length-1], labelFolder.Font).Width > maxwidth - 4) {
                     temp = "..\\" + split[split.Length-1];
                     if(nameFolfder.Length > 1 && nameFolfder[0] != '\\')
                        temp = nameFolfder.Substring(0, 2) + temp;
                  }
                  int start = 0;
                  for(int i = 0; i < split.Length - 1; i++) {
                     name = nameFolfder.Substring(0, start +  split[i].Length) + "...\\" + split[split.Length-1];
                     if(g.MeasureString(name + "I", labelFolder.Font).Width > maxwidth - 2)
                        break;
                     start += split[i].Length + 1;
                     temp = name;
                  }
                  // The part before the last segment; characters from start onward are added one
                  // at a time.
                  string middle = nameFolfder.Substring(0, nameFolfder.Length - split[split.Length-1].Length);
                  for(int i = start; i < middle.Length; i++) {
                     name = middle.Substring(0, i) + "...\\" + split[split.Length-1];
                     if(g.MeasureString(name + "I", labelFolder.Font).Width > maxwidth - 2) {
                        name = temp;
                        break;
                     }
                     temp = name;
                  }
               }
            }
            g.Dispose();
         }
         catch {}
         return name;
      }
      /// <summary>
      /// Confirms only real files; the parent item and items marked as folders are ignored.
      /// </summary>
      private void ClickFile() {
      	if(theListView.FocusedItem == null || theListView.FocusedItem.Text == folderstr || (theListView.FocusedItem.SubItems.Count > 2 && (theListView.FocusedItem.SubItems[2] == dirstring || theListView.FocusedItem.SubItems[2] == dirstring2)))
            return;
      	miOK_Command();
      }
      private void theListView_ItemDoubleClick(MultiListViewItem item) {
         ClickFile();
      }
      private void theListView_Click(object sender, System.EventArgs e) {
         theListView_ItemSelected(sender, e);
      }
      /// <summary>
      /// Enter on the list in file mode goes through ClickFile, so folders are not accepted as
      /// files. From other controls, or in folder mode, Enter confirms directly.
      /// </summary>
      private void theListView_KeyDown(object sender, KeyEventArgs e) {
         if (e.KeyCode == Keys.Escape && !e.Alt) {
            miCancel_Command();
            return;
         }
         if (e.KeyCode == Keys.Return && !e.Alt) {
            if (sender == theListView && !bOnlyDir)
               ClickFile();
            else
               miOK_Command();
         }
      }
      /// <summary>
      /// Copies the focused file's name plus extension into the name box and strFileName; folders
      /// and the parent item are skipped.
      /// </summary>
      private void theListView_ItemSelected(object sender, System.EventArgs e) {
         if(theListView.FocusedItem == null || theListView.FocusedItem.Text == folderstr)
            return;
         if(theListView.FocusedItem.SubItems[2] != dirstring && theListView.FocusedItem.SubItems[2] != dirstring2) {
            textBoxName.Text = Trim(theListView.FocusedItem);
            strFileName = Trim(theListView.FocusedItem);
         }
      }

      /// <summary>
      /// Navigates into the activated folder or, for the parent item, up one level. Moving up
      /// records the name of the folder being left in strPrevDir. With ShowActSysDrive off, going
      /// up to ConfigParent or out of ProgramPrimaryName lands on the root list.
      /// </summary>
      public void theListView_ItemActivate(MultiListViewItem item) {
         if(item != null) { 
            bool backtoroot = false;
            string tempdir = fFolder;
            strPrevDir = "";
            if(item.Text != folderstr) {
               string tempitem;
               if(item.Text == folderstr)
                  tempitem = "";
               else
                  tempitem = Trim(item);
               if(fFolder == backslash ) {
                  if(Path.IsPathRooted(tempitem))
                     tempdir = tempitem;
                  else
                  tempdir += tempitem;
               } else
                  tempdir += sep + tempitem;
               tempdir = new DirectoryInfo(tempdir).FullName;
            } else {
               if(new DirectoryInfo(fFolder).Parent != null) {
                  tempdir = new DirectoryInfo(fFolder).Parent.FullName;
                  if(!Config.ShowActSysDrive) {
        	            if(tempdir.LastIndexOf(sep) != tempdir.Length - 1)
		               tempdir += sep;
                     if(tempdir.Length == AlnoTo.Common.Path.ConfigParent.Length && tempdir.ToLower() == AlnoTo.Common.Path.ConfigParent.ToLower())
                        backtoroot = true;
                     if(!backtoroot && fFolder.Length == AlnoTo.Common.Path.ProgramPrimaryName.Length && fFolder.ToLower() == AlnoTo.Common.Path.ProgramPrimaryName.ToLower())
                        backtoroot = true;
                  }
               }
               else {
                  tempdir = new DirectoryInfo(fFolder).FullName;
                  tempdir = backslash;
               }
               // Takes what follows the new folder inside fFolder and removes separators.
               // "\Storage\Data\" under "\Storage" gives "Data"; "\Storage\" under "\" gives
               // "Storage".
               int folderindex = fFolder.IndexOf(tempdir);
               if(folderindex != -1) {
                  folderindex += tempdir.Length;
                  strPrevDir = fFolder.Substring(folderindex, fFolder.Length - folderindex);
                  if(folderindex == fFolder.Length)
                     strPrevDir = fFolder;
                  strPrevDir = strPrevDir.Replace(sep, "");
               }
            }
            if(backtoroot)
               tempdir = "\\";
	         if(tempdir != backslash && tempdir.LastIndexOf(sep) != tempdir.Length - 1)
		         tempdir += sep;

            // FileInfo.Exists is false for a folder, so the refill runs unless the path names an
            // existing file.
            FileInfo dirinfo = new FileInfo(tempdir);
            if(!dirinfo.Exists)
               RefreshListView(tempdir);
         }
      }

      /// <summary>
      /// Refills the current folder without any remembered item.
      /// </summary>
      public void RefreshListView() {
         strTempFile = "";
         strPrevDir = "";
         StartFillListView();
      }
      /// <summary>
      /// An existing file path lists its folder and remembers the file name in strTempFile. fFolder
      /// changes only to an existing folder or the root; otherwise the old folder is refilled.
      /// </summary>
      public void RefreshListView(string tempfolder) {
         strTempFile = "";
         FileInfo dirinfo = new FileInfo(tempfolder);
         if(dirinfo.Exists) {
            tempfolder = dirinfo.DirectoryName;
            strTempFile = dirinfo.Name;
         }
         DirectoryInfo fi = new DirectoryInfo(tempfolder);
         if(fi.Exists || tempfolder == backslash) {
   	      if(tempfolder != backslash && tempfolder.LastIndexOf(sep) != tempfolder.Length - 1)
               tempfolder += sep;
            fFolder = tempfolder;
         }
         StartFillListView();
      }
      /// <summary>
      /// Lists the parent of an existing folder and records the folder name in strPrevDir;
      /// buttonBack passes "\Storage\Data\" to list "\Storage\". A file path goes through
      /// RefreshListView, which lists its folder. An empty path refills the current folder, and "\"
      /// does nothing.
      /// </summary>
      public void RefreshListViewGoFolder(string tempfolder) {
         if(tempfolder.Length == 0) {
            strPrevDir = "";
            RefreshListView();
            return;
         }
         if(tempfolder != backslash) {
            DirectoryInfo fi = new DirectoryInfo(tempfolder);
            if(fi.Exists) {
               strPrevDir = fi.Name;
               if(fi.Parent != null)
                  tempfolder = fi.Parent.FullName;
               else
                  tempfolder = backslash;
            }
   	      if(tempfolder != backslash && !File.Exists(tempfolder) && tempfolder.LastIndexOf(sep) != tempfolder.Length - 1)
                  tempfolder += sep;
            RefreshListView(tempfolder);
         }
      }

      /// <summary>
      /// Items marked "&lt;DIR&gt;" drop their surrounding brackets. All others return Text plus
      /// SubItems[1], the extension column. Items with fewer than three sub items give "".
      /// </summary>
      private string Trim(MultiListViewItem item) {
         if(item == null || item.SubItems.Count < 3)
            return "";
         if(item.SubItems[2] == dirstring )
            return item.Text.Substring(1, item.Text.Length-2);
         return item.Text + item.SubItems[1];
      }
      /// <summary>
      /// Read-only views of the list and of state and constants kept by this dialog.
      /// </summary>
      public MultiListView TheListView {
         get { return theListView; }
      }
      public string TextRecycle {
         get { return strRecycle; }
      }
      public string TextPrevDir {
         get { return strPrevDir; }
      }
      public string TextTempFile {
         get { return strTempFile; }
      }
      public string TextBackslash {
         get { return backslash; }
      }
      public string TextFolderStr {
         get { return folderstr; }
      }

      /// <summary>
      /// Moves up one level, remembering the folder left; at the root nothing happens.
      /// </summary>
      private void buttonBack_Click(object sender, System.EventArgs e) {
         RefreshListViewGoFolder(fFolder);
         theListView.Focus(); 
      }

      /// <summary>
      /// Toggles between the program folder and the root list.
      /// </summary>
      private void buttonHome_Click(object sender, System.EventArgs e) {
         if(fFolder == Config.PathProgramPrimaryName)
            RefreshListView(backslash);
         else
            RefreshListView(Config.PathProgramPrimaryName);
         theListView.Focus();
      }
      /// <summary>
      /// Creates the typed folder inside fFolder, announces it as new through the folder event, and
      /// then lists its parent with the new folder as strPrevDir. Failures are logged and shown in
      /// a message box.
      /// </summary>
      private void buttonCreate_Click(object sender, System.EventArgs e) {
         try {
            if(textBoxName.Text.Length > 0) {
               string newFolderName = Directory.CreateDirectory(fFolder + textBoxName.Text).FullName;
               if(newFolderName.Length > 0 && newFolderName[newFolderName.Length - 1] != Path.DirectorySeparatorChar)
                  newFolderName += sep;
               TelmeDor.VELRETOREventClass.EventFolderModifiedFire(newFolderName, false);
               RefreshListViewGoFolder(newFolderName);
            }
         }
         catch(Exception e1) {
            String mess = "Dir Create error " + Config.GetMemoryException(e1);
            mess += " - " + e1.StackTrace;
            TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, mess);
            try {
            TelmeDor.VELRETORMessageBox.Show(null, mess);
            } catch {}
         }
      }
		#region Visual Designen Generated Stuff

		/// <summary>
		/// Disposes the designer container before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) 
				if(components != null) 
					components.Dispose();
			base.Dispose(disposing);
		}

		// Required method for Designer support.
		private void InitializeComponent()
      {
         this.buttonOK = new System.Windows.Forms.Button();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.labelName = new System.Windows.Forms.Label();
         this.labelType = new System.Windows.Forms.Label();
         this.labelFolder = new System.Windows.Forms.Label();
         this.comboBoxType = new System.Windows.Forms.ComboBox();
         this.textBoxName = new TelmeDor.NumericTextBox();
         this.miOK = new TelmeDor.VelretorMenuItem();
         this.miCancel = new TelmeDor.VelretorMenuItem();
         this.buttonBack = new System.Windows.Forms.Button();
         this.buttonHome = new System.Windows.Forms.Button();
         this.buttonCreate = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // mainMenuVELRETOR
         // 
         this.mainMenuVELRETOR.MenuItems.Add(this.miOK);
         this.mainMenuVELRETOR.MenuItems.Add(this.miCancel);
         // 
         // buttonOK
         // 
         this.buttonOK.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
         this.buttonOK.Location = new System.Drawing.Point(300, 162);
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new System.Drawing.Size(80, 24);
         this.buttonOK.TabIndex = 0;
         this.buttonOK.Text = "OK";
         this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
         // 
         // buttonCancel
         // 
         this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
         this.buttonCancel.Location = new System.Drawing.Point(300, 190);
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(80, 24);
         this.buttonCancel.TabIndex = 1;
         this.buttonCancel.Text = "Cancel";
         this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
         // 
         // labelName
         // 
         this.labelName.Font = new System.Drawing.Font("Tahoma", 10F);
         this.labelName.Location = new System.Drawing.Point(2, 163);
         this.labelName.Name = "labelName";
         this.labelName.Size = new System.Drawing.Size(100, 20);
         this.labelName.Text = "&File Name:";
         // 
         // labelType
         // 
         this.labelType.Font = new System.Drawing.Font("Tahoma", 10F);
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
         this.labelFolder.Text = "\\\\";
         // 
         // comboBoxType
         // 
         this.comboBoxType.Font = new System.Drawing.Font("Tahoma", 10F);
         this.comboBoxType.Location = new System.Drawing.Point(85, 190);
         this.comboBoxType.Name = "comboBoxType";
         this.comboBoxType.Size = new System.Drawing.Size(182, 23);
         this.comboBoxType.TabIndex = 5;
         this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
         // 
         // textBoxName
         // 
         this.textBoxName.AllEnabled = true;
         this.textBoxName.Font = new System.Drawing.Font("Tahoma", 10F);
         this.textBoxName.Location = new System.Drawing.Point(85, 163);
         this.textBoxName.Name = "textBoxName";
         this.textBoxName.Size = new System.Drawing.Size(182, 23);
         this.textBoxName.TabIndex = 6;
         this.textBoxName.GotFocus += new System.EventHandler(this.textBoxName_GotFocus);
         this.textBoxName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxName_KeyDown);
         // 
         // miOK
         // 
         this.miOK.MenuImage = null;
         this.miOK.Text = "OK";
         this.miOK.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
         this.miOK.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miOK_Command);
         // 
         // miCancel
         // 
         this.miCancel.MenuImage = null;
         this.miCancel.Text = "Cancel";
         this.miCancel.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
         this.miCancel.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miCancel_Command);
         // 
         // buttonBack
         // 
         this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
         this.buttonBack.Location = new System.Drawing.Point(336, 0);
         this.buttonBack.Name = "buttonBack";
         this.buttonBack.Size = new System.Drawing.Size(26, 20);
         this.buttonBack.TabIndex = 7;
         this.buttonBack.Text = "··";
         this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
         // 
         // buttonHome
         // 
         this.buttonHome.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
         this.buttonHome.Location = new System.Drawing.Point(367, 0);
         this.buttonHome.Name = "buttonHome";
         this.buttonHome.Size = new System.Drawing.Size(26, 20);
         this.buttonHome.TabIndex = 8;
         this.buttonHome.Text = "\\";
         this.buttonHome.Click += new System.EventHandler(this.buttonHome_Click);
         // 
         // buttonCreate
         // 
         this.buttonCreate.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
         this.buttonCreate.Location = new System.Drawing.Point(2, 163);
         this.buttonCreate.Name = "buttonHome";
         this.buttonCreate.Size = new System.Drawing.Size(100, 23);
         this.buttonCreate.TabIndex = 9;
         this.buttonCreate.Text = "Create";
         this.buttonCreate.Visible = false;
         this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
         // 
         // TouchOpenForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = false;
         this.ClientSize = new System.Drawing.Size(398, 215);
         this.ClientPanel.Controls.Add(this.buttonCreate);
         this.ClientPanel.Controls.Add(this.buttonHome);
         this.ClientPanel.Controls.Add(this.buttonBack);
         this.ClientPanel.Controls.Add(this.textBoxName);
         this.ClientPanel.Controls.Add(this.comboBoxType);
         this.ClientPanel.Controls.Add(this.labelFolder);
         this.ClientPanel.Controls.Add(this.labelType);
         this.ClientPanel.Controls.Add(this.labelName);
         this.ClientPanel.Controls.Add(this.buttonCancel);
         this.ClientPanel.Controls.Add(this.buttonOK);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "TouchOpenForm";
         this.Text = "Open";
         this.ResumeLayout(false);

      }		
	#endregion    
	}
}
