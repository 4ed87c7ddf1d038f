/*
 * Hosts a touch-screen text editor window for program files: a VELRETORBigTextBox fills the client
 * panel, and menu items built in InitializeComponent drive the file, edit, search, insert,
 * numbering, font and file-attribute commands through their Command handlers. A file path arrives
 * through the Comment property. Once the form is loaded and has painted once, SetOpenFile opens
 * that path, updates the caption and copies the file's attribute bits into the property menu
 * checks. Saving goes through miFileSave_Command or miFileSaveas_Command, both gated by
 * enableSave, the access-protect flags and SaveVerify, and the editor's EventSaveFile reports when
 * a save has finished. The level passed to SetSecurity decides which folders and attribute bits
 * may be changed, and SearchEnable shows or hides a search bar along the bottom edge.
 */
namespace CalraDor {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using AlnoTo;
    using TelmeDor;

    /// <summary>
    /// Subclasses can override SetProgramName, GetFullAxisName and SetAxisCoordPaste. Here they do
    /// nothing or return an empty string, so running a program and inserting coordinates only have
    /// an effect in a derived form.
    /// </summary>
    public class BigEditorWnd : TouchForm {
        /// <summary>
        /// Set back to true when the form is hidden or its handle is destroyed. OnPaint then clears
        /// it and calls SetOpenFile, so the file named in Comment is opened again on the next first
        /// paint.
        /// </summary>
        private bool bFirstPaint = true;
        /// <summary>
        /// True only from the end of OnLoad until the handle is destroyed. The Comment setter opens
        /// a file at once only while this is true and the first paint is over.
        /// </summary>
        private bool bLoad = false;
        /// <summary>
        /// Set when velretorEditor.SaveFile accepts a save started by miFileSave_Command. OnClosing
        /// clears it before saving and then copies it into closing_wnd, so the window closes on
        /// EventSaveFile only if a save really began.
        /// </summary>
        private bool bSaveStarted = false;
        /// <summary>
        /// Channel index passed to SetProgramName. It is 0 on single-channel setups; otherwise it
        /// is the ItemIndex of the per-channel run item clicked last.
        /// </summary>
        private int iChannelNr;
        /// <summary>
        /// Filled by an override of GetFullAxisName and handed, together with chNameList, to the
        /// coordinate selection form. OnHandleDestroyed clears and nulls both lists, and
        /// miInsCoord_Command recreates them when needed.
        /// </summary>
        protected System.Collections.Generic.List<System.Collections.Generic.List<AxisNameSelect>> chAxisNameSelectList = new System.Collections.Generic.List<System.Collections.Generic.List<AxisNameSelect>>();
        protected System.Collections.Generic.List<string> chNameList = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Holds one slot per configured channel. The constructor fills it with nulls so that
        /// OnLoad can store a run item at the channel's own index; channels not marked Used keep a
        /// null slot.
        /// </summary>
        private System.Collections.Generic.List<TelmeDor.VelretorMenuItem> miListAut;
        /// <summary>
        /// Text of the File header as captured right after InitializeComponent; EditorForMDI puts
        /// it back when MDI mode is switched off.
        /// </summary>
        private string strOldName = "";
        /// <summary>
        /// Caption prefix, "MDI " in MDI mode and empty otherwise; every caption assignment in this
        /// class puts it first.
        /// </summary>
        private string strMDI = "";
        /// <summary>
        /// The two labels and two text boxes form the search bar. They are created here but are
        /// added to ClientPanel only by SearchEnable(true).
        /// </summary>
        private Label labelWhat = new Label();
        private Label labelWhereto = new Label();
        private NumericTextBox textBoxWhat = new NumericTextBox();
        private NumericTextBox textBoxWhereto = new NumericTextBox();
        /// <summary>
        /// Created on demand by miNrRenum_Command, and created again once DisposedForm reports that
        /// the old instance is gone.
        /// </summary>
        private RenumberForm fRenumber;
        /// <summary>
        /// Raised with a numeric identifier and a message for save, save-failure and authorization
        /// outcomes; EventSaveChangeFire skips the call when no handler is attached.
        /// </summary>
        protected event EventSaveChangeDelegate EventSaveChange;
        protected delegate void EventSaveChangeDelegate(int identifier, string saveFilename);
        private void EventSaveChangeFire(int identifier, string saveFilename) {
            if (this.EventSaveChange != null) {
                this.EventSaveChange(identifier, saveFilename);
            }
        }
        /// <summary>
        /// Path the editor content belongs to; empty means an unnamed buffer. The save commands
        /// change it before writing and restore the previous value when verification or the write
        /// fails.
        /// </summary>
        private string fileName = "";
        /// <summary>
        /// Level at or above which SetSecurity disables saving. With the value 5, a level of 5
        /// blocks saving and a level of 4 allows it.
        /// </summary>
        private int securityMax = 5;
        /// <summary>
        /// Current security level; higher numbers remove more bits from secFileAttrib and tighten
        /// the folder rules in SaveVerify. It starts at 5 while enableSave starts true, and only
        /// SetSecurity brings the two into line.
        /// </summary>
        private int securityValue = 5;
        private bool enableSave = true;
        /// <summary>
        /// Folder prefix the user may always write under; SaveVerify compares the start of each
        /// target path against it.
        /// </summary>
        private string strWritePath = TelmeDor.Config.PathProgramPrimaryName;
        private bool bEditorForMDI;
        /// <summary>
        /// Direction of the last search, true for backward. SearchReplace reuses it so that
        /// replacing keeps moving the same way.
        /// </summary>
        private bool searchPrev = false;
        /// <summary>
        /// Last state applied by EnableButton, so the four search items and the softkey text are
        /// updated only when the state really changes.
        /// </summary>
        private bool bEnableMI = false;
        /// <summary>
        /// True right after a file is opened or a save has finished, and cleared on every text
        /// change. While it is true, miFileSave_Command returns without saving, and in MDI mode the
        /// first text change triggers an editor save.
        /// </summary>
        private bool bNoSaved = false;
        /// <summary>
        /// Last size seen by OnResize; the layout is recomputed only when Width or Height differs
        /// from these values.
        /// </summary>
        private int oldwidth;
        private int oldheight;
        /// <summary>
        /// Attribute bits an existing file may carry and still be overwritten at the current
        /// security level; built by SetSecurity and tested in SaveVerify.
        /// </summary>
        private FileAttributes secFileAttrib;
        /// <summary>
        /// Delegate types for the public fields below. The constructor binds each field to the
        /// matching Perform method, so code holding this form can search, select and read editor
        /// text through them.
        /// </summary>
        public delegate void SearchReadyDelegate();
        public delegate void SetSelectedTextDelegate(string text);
        public delegate string GetSelectedTextDelegate();
        public delegate int GetIndexofDelegate(string text, int start);
        public delegate int GetIndexofLastDelegate(string text, int start);
        public delegate void SetSelectPropDelegate(int start, int length);
        public delegate void SetMessageDelegate(string text);
        public delegate char GetCharDelegate(int index);
        public SearchReadyDelegate SearchReady;
        public SetSelectedTextDelegate SetSelectedText;
        public GetSelectedTextDelegate GetSelectedText;
        public GetIndexofDelegate GetIndexOfPrev;
        public GetIndexofLastDelegate GetLastIndexOf;
        public SetSelectPropDelegate SetSelectProp;
        public SetMessageDelegate SetMessage;
        public GetCharDelegate GetChar;

        /// <summary>
        /// The constructor replaces this with a dialog owned by this form; the instance created in
        /// InitializeComponent stays in components and is disposed with that container.
        /// </summary>
        private TelmeDor.VELRETORFontDialog velretorFontDialog;
        private FileDialogOpenNew velretorOpenFileDialog;
        private FileDialogSaveNew velretorSaveFileDialog;
        /// <summary>
        /// The text control holding the document; almost every command delegates to it.
        /// </summary>
        private TelmeDor.VELRETORBigTextBox velretorEditor;
        private System.ComponentModel.IContainer components;

        #region VelretorMenu headers
        /// <summary>
        /// Each item is created and wired in InitializeComponent, where its Command event is bound
        /// to the handler named after the item plus _Command.
        /// </summary>
        protected TelmeDor.VelretorMenuItem miFile;
        protected TelmeDor.VelretorMenuItem miFileNew;
        protected TelmeDor.VelretorMenuItem miFileOpen;
        protected TelmeDor.VelretorMenuItem miFileSave;
        protected TelmeDor.VelretorMenuItem miFileSaveas;

        protected TelmeDor.VelretorMenuItem miEdit;
        protected TelmeDor.VelretorMenuItem miEditUndo;
        protected TelmeDor.VelretorMenuItem miEditCut;
        protected TelmeDor.VelretorMenuItem miEditCopy;
        protected TelmeDor.VelretorMenuItem miEditPaste;
        protected TelmeDor.VelretorMenuItem miEditSelAll;
        protected TelmeDor.VelretorMenuItem miEditSearch;
        protected TelmeDor.VelretorMenuItem miSearchNext;
        protected TelmeDor.VelretorMenuItem miSearchLast;
        protected TelmeDor.VelretorMenuItem miSearchRepl;
        protected TelmeDor.VelretorMenuItem miSearchReplAll;
        protected TelmeDor.VelretorMenuItem miSearchCancel;

        protected TelmeDor.VelretorMenuItem miInsert;
        protected TelmeDor.VelretorMenuItem miInsMix;
        protected TelmeDor.VelretorMenuItem miInsNumber;
        protected TelmeDor.VelretorMenuItem miInsDate;
        protected TelmeDor.VelretorMenuItem miInsWhile;
        protected TelmeDor.VelretorMenuItem miInsDO;
        protected TelmeDor.VelretorMenuItem miInsEND;
        protected TelmeDor.VelretorMenuItem miInsBprnt;
        protected TelmeDor.VelretorMenuItem miInsDprnt;
        protected TelmeDor.VelretorMenuItem miInsPopen;
        protected TelmeDor.VelretorMenuItem miInsPclos;
        protected TelmeDor.VelretorMenuItem miInsSetvn;
        protected TelmeDor.VelretorMenuItem miInsCond;
        protected TelmeDor.VelretorMenuItem miInsIF;
        protected TelmeDor.VelretorMenuItem miInsLT;
        protected TelmeDor.VelretorMenuItem miInsLE;
        protected TelmeDor.VelretorMenuItem miInsEQ;
        protected TelmeDor.VelretorMenuItem miInsNE;
        protected TelmeDor.VelretorMenuItem miInsGE;
        protected TelmeDor.VelretorMenuItem miInsGT;
        protected TelmeDor.VelretorMenuItem miInsGOTO;
        protected TelmeDor.VelretorMenuItem miInsTHEN;
        protected TelmeDor.VelretorMenuItem miIns10;
        protected TelmeDor.VelretorMenuItem miInsOpr;
        protected TelmeDor.VelretorMenuItem miInsABS;
        protected TelmeDor.VelretorMenuItem miInsBIN;
        protected TelmeDor.VelretorMenuItem miInsBCD;
        protected TelmeDor.VelretorMenuItem miInsFIX;
        protected TelmeDor.VelretorMenuItem miInsFUP;
        protected TelmeDor.VelretorMenuItem miInsNOT;
        protected TelmeDor.VelretorMenuItem miInsOR;
        protected TelmeDor.VelretorMenuItem miInsXOR;
        protected TelmeDor.VelretorMenuItem miInsAND;
        protected TelmeDor.VelretorMenuItem miInsMOD;
        protected TelmeDor.VelretorMenuItem miInsFnc;
        protected TelmeDor.VelretorMenuItem miInsSIN;
        protected TelmeDor.VelretorMenuItem miInsCOS;
        protected TelmeDor.VelretorMenuItem miInsTAN;
        protected TelmeDor.VelretorMenuItem miInsEXP;
        protected TelmeDor.VelretorMenuItem miInsASIN;
        protected TelmeDor.VelretorMenuItem miInsACOS;
        protected TelmeDor.VelretorMenuItem miInsATAN;
        protected TelmeDor.VelretorMenuItem miInsLN;
        protected TelmeDor.VelretorMenuItem miInsSQRT;
        protected TelmeDor.VelretorMenuItem miInsCoord;

        protected TelmeDor.VelretorMenuItem miNr;
        protected TelmeDor.VelretorMenuItem miNrRenum;
        protected TelmeDor.VelretorMenuItem miNrCancel;
        protected TelmeDor.VelretorMenuItem miNr2;
        protected TelmeDor.VelretorMenuItem miNr3;
        protected TelmeDor.VelretorMenuItem miNrAuto;

        protected TelmeDor.VelretorMenuItem miRunAut;
        protected TelmeDor.VelretorMenuItem miEdit6;
        protected TelmeDor.VelretorMenuItem miEdit7;
        protected TelmeDor.VelretorMenuItem miEdit8;
        protected TelmeDor.VelretorMenuItem miEdit9;

        protected TelmeDor.VelretorMenuItem miProp;
        protected TelmeDor.VelretorMenuItem miPropArchive;
        protected TelmeDor.VelretorMenuItem miPropRead;
        protected TelmeDor.VelretorMenuItem miPropHidden;
        protected TelmeDor.VelretorMenuItem miPropSystem;

        protected TelmeDor.VelretorMenuItem miEditOp2;
        protected TelmeDor.VelretorMenuItem miEditOp3;
        protected TelmeDor.VelretorMenuItem miEditOp4;
        protected TelmeDor.VelretorMenuItem miEditOp5;
        protected TelmeDor.VelretorMenuItem miEditOp6;
        protected TelmeDor.VelretorMenuItem miEditOp7;
        protected TelmeDor.VelretorMenuItem miEditOp8;
        protected TelmeDor.VelretorMenuItem miEditOpFont;
        protected TelmeDor.VelretorMenuItem miSetSmall;
        protected TelmeDor.VelretorMenuItem miSetMiddle;
        protected TelmeDor.VelretorMenuItem miSetBlock;
        protected TelmeDor.VelretorMenuItem miSetCustom;
        protected TelmeDor.VelretorMenuItem miEditOpHelp;
        protected TelmeDor.VelretorMenuItem miSetBlockBreak;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds the components, sets window flags, binds the public delegates, lays out the
        /// search bar controls, hooks the editor events, sizes miListAut to the channel count and
        /// applies the colour style.
        /// </summary>
        public BigEditorWnd() {
            // Must come first: the lines below read miFile.Text and configure the editor and
            // dialogs that InitializeComponent creates.
            this.InitializeComponent();
            this.SetMultiChannel = false;
            this.AutoDrawCaption = false;
            this.FormClass = FormClassEnum.EDITOR_WND;
            captionBar.MoveBtnVisible = true;
            // Captured before any switch into MDI mode, so EditorForMDI can restore the original
            // header text.
            this.strOldName = this.miFile.Text;
            // Reading Handle creates the window handle if it does not exist yet, so the editor
            // always receives a real handle here.
            this.velretorEditor.EditorWnd_Handle = this.Handle;
            // Cleared so that an OnClosing call does not treat the window as already closing after
            // a save.
            this.velretorEditor.closing_wnd = false;
            this.SearchReady = new SearchReadyDelegate(this.PerformSearchReady);
            this.GetSelectedText = new GetSelectedTextDelegate(this.PerformGetSelectedText);
            this.SetSelectedText = new SetSelectedTextDelegate(this.PerformSetSelectedText);
            this.GetIndexOfPrev = new GetIndexofDelegate(this.PerformGetIndexof);
            this.GetLastIndexOf = new GetIndexofLastDelegate(this.PerformGetLastIndexOf);
            this.SetSelectProp = new SetSelectPropDelegate(this.PerformSetSelectProp);
            this.SetMessage = new SetMessageDelegate(this.PerformSetMessage);
            this.GetChar = new GetCharDelegate(this.PerformGetChar);
            // The search bar uses the configured form font at size 10, independent of the editor
            // font chosen from the font menu.
            labelWhat.Font = new Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            labelWhereto.Font = new Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            textBoxWhat.Font = new Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            textBoxWhereto.Font = new Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            // Initial bottom-row placement of the search bar. OnResize recomputes all four
            // positions from the current sizes whenever the form size changes.
            this.labelWhat.Bounds = new Rectangle(2, this.ClientSizeMain.Height - this.textBoxWhat.Height, 100, this.textBoxWhat.Height);
            this.labelWhereto.Bounds = new Rectangle(this.textBoxWhereto.Location.X - this.labelWhereto.Width, this.ClientSizeMain.Height - this.textBoxWhat.Height, 100, this.textBoxWhat.Height);
            this.labelWhat.Text = ResourceMain.EditorReplaceWhat;
            this.labelWhereto.Text = ResourceMain.EditorReplaceWhereto;
            this.textBoxWhat.Bounds = new Rectangle(this.labelWhat.Location.X+this.labelWhat.Width, this.ClientSizeMain.Height - this.textBoxWhat.Height - 2, 80, 23);
            this.textBoxWhereto.Bounds = new Rectangle(this.ClientSizeMain.Width - 80 - 2, this.ClientSizeMain.Height - this.textBoxWhat.Height - 2, 80, 23);
            this.textBoxWhat.AllEnabled = this.textBoxWhereto.AllEnabled = true;
            this.textBoxWhat.Name = "textBoxWhat";
            this.textBoxWhereto.Name = "textBoxWhereto";
            // Enter in the "what" box starts a forward search, and key releases enable or disable
            // the search items. All four handlers forward the key to softkeyForm when it exists.
            this.textBoxWhat.KeyPress += new KeyPressEventHandler(this.textBoxWhat_KeyPress);
            this.textBoxWhat.KeyDown += new KeyEventHandler(this.textBoxWhat_KeyDown);
            this.textBoxWhat.KeyUp += new KeyEventHandler(this.textBoxWhat_KeyUp);
            this.textBoxWhereto.KeyDown += new KeyEventHandler(this.textBoxWhereto_KeyDown);
            this.textBoxWhereto.KeyUp += new KeyEventHandler(this.textBoxWhereto_KeyUp);
            this.velretorFontDialog = new TelmeDor.VELRETORFontDialog(this);
            this.velretorOpenFileDialog.SetParentForm(this);
            this.velretorSaveFileDialog.SetParentForm(this);
            // EventSaveFile is how a finished save is reported back; its handler updates the
            // caption and closes the window if a close is pending.
            this.velretorEditor.EventTextChanged += new System.EventHandler(this.velretorEditor_EventTextChanged);
            this.velretorEditor.KeyDown += new KeyEventHandler(this.velretorEditor_KeyDown);
            this.velretorEditor.EventShowErrorText += new System.EventHandler(this.velretorEditor_EventShowErrorText);
            this.velretorEditor.EventSaveFile += new System.EventHandler(this.velretorEditor_EventSaveFile);
            this.EventFirstActivated += new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(this.BigEditorWnd_EventFirstActivated);
            this.HideEventTick += new TelmeDor.VELRETORFormPanel.HideEvent(this.BigEditorWnd_HideEventTick);
            // Starts as an unnamed buffer; strMDI is still empty here because EditorForMDI has not
            // been set yet.
            this.Text = strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
            this.fileName = "";
            this.miListAut = new System.Collections.Generic.List<TelmeDor.VelretorMenuItem>();
            // Pads the list with one null per channel so that OnLoad can assign miListAut[chNr] by
            // index instead of appending.
            for (int i = 0; i < Config.NumberOfChannels; i++) {
                  miListAut.Add(null);
            }
            // The word-wrap check mark starts from the editor setting, which InitializeComponent
            // sets to false.
            this.miSetBlockBreak.Checked = velretorEditor.WordWrap;
            this.ServiceWindow = true;
            this.SendShowKeyboardVisible = true;
            this.velretorOpenFileDialog.FileName = "";
            // The open dialog offers four filters, but the save dialog only three; the save
            // handlers map FilterIndex 1, 2 and 3 to .prg, .velretor and .txt.
            this.velretorOpenFileDialog.Filter = CommonText.TextFilesFilterPrg + "|" + CommonText.TextFilesFilterVelretor + "|" + CommonText.TextFilesFilterTxt + "|" + CommonText.TextFilesFilterAll;
            this.velretorSaveFileDialog.FileName = "";
            this.velretorSaveFileDialog.Filter = CommonText.TextFilesFilterPrg + "|" + CommonText.TextFilesFilterVelretor + "|" + CommonText.TextFilesFilterTxt;
            // SetMyFormStyle metoda
            this.SetMyFormStyle();
        }
        #endregion

        #region Form style
        /// <summary>
        /// Both overrides are empty and do not call the base implementation; the editor and search
        /// bar are laid out by OnResize and SearchEnable instead.
        /// </summary>
        public override void DoResizeControls() {
        }
        public override void StoreOriginalSizes() {
        }
        /// <summary>
        /// The base style runs first, then SetMyFormStyle applies the editor and search bar colours
        /// on top of it.
        /// </summary>
        public override void SetFormStyle() {
            base.SetFormStyle();

            this.SetMyFormStyle();
        }
        // SetMyFormStyle metoda
        private void SetMyFormStyle() {
            // The text areas take the edit colours from Display, while the surrounding editor
            // surface and the labels follow the form's own colours. Layout is suspended so the
            // colour changes cause a single layout pass.
            this.SuspendLayout();

            this.velretorEditor.ColorTextBack = Display.ColorEditBack;
            this.velretorEditor.ColorTextFore = Display.ColorEditText;

            this.velretorEditor.BackColor = this.BackColor;
            this.velretorEditor.ForeColor = this.ForeColor;

            this.textBoxWhat.BackColor = Display.ColorEditBack;
            this.textBoxWhat.ForeColor = Display.ColorEditText;
            this.textBoxWhereto.BackColor = Display.ColorEditBack;
            this.textBoxWhereto.ForeColor = Display.ColorEditText;
            labelWhat.BackColor = this.BackColor;
            labelWhat.ForeColor = this.ForeColor;
            labelWhereto.BackColor = this.BackColor;
            labelWhereto.ForeColor = this.ForeColor;
            this.ResumeLayout();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Switching on turns the File header into a plain label that shows the Save text, so
        /// pressing it runs miFile_Command, which saves. Switching off restores the header type and
        /// its saved text. Assigning the current value again does nothing, and the caption picks up
        /// the new prefix on its next update.
        /// </summary>
        public bool EditorForMDI {
            get { return this.bEditorForMDI; }
            set {
                if (this.bEditorForMDI != value) {
                    this.bEditorForMDI = value;
                    if (value) {
                        this.strMDI = "MDI ";
                        this.miFile.Type = VelretorMenuItem.tItemMode.LABEL;
                        this.miFile.Text = this.miFileSave.Text;
                    }
                    else {
                        this.strMDI = "";
                        this.miFile.Type = VelretorMenuItem.tItemMode.HEADER;
                        this.miFile.Text = this.strOldName;
                    }
                }
            }
        }
        /// <summary>
        /// Pass-through to the editor. New and Open set it to 0 before loading, so a freshly loaded
        /// file starts at the top.
        /// </summary>
        public int InitStartPos {
            get { return this.velretorEditor.InitStartPos;}
            set { this.velretorEditor.InitStartPos = value; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Clears any pending-close flag left over from an earlier session when the window is
        /// activated for the first time.
        /// </summary>
        private void BigEditorWnd_EventFirstActivated(Control sender) {
            this.velretorEditor.closing_wnd = false;
        }
        /// <summary>
        /// The replacement text box does no work of its own; its keys are only forwarded to the
        /// softkey form.
        /// </summary>
        private void textBoxWhereto_KeyUp(object sender, KeyEventArgs e) {
            if (softkeyForm != null) {
                softkeyForm.OnKeyUp(sender, e);
            }
        }
        private void textBoxWhereto_KeyDown(object sender, KeyEventArgs e) {
            if (softkeyForm != null) {
                softkeyForm.OnKeyDown(sender, e);
            }
        }
        private void textBoxWhat_KeyDown(object sender, KeyEventArgs e) {
            // Enter without Alt searches forward for the typed text; the key is still forwarded to
            // the softkey form afterwards.
            if ((e.KeyCode == Keys.Return) && !e.Alt) {
                this.SearchNext(this.textBoxWhat.Text);
            }
            if (softkeyForm != null) {
                softkeyForm.OnKeyDown(sender, e);
            }
        }
        private void textBoxWhat_KeyUp(object sender, KeyEventArgs e) {
            // An empty search text disables next, previous, replace and replace-all; any text
            // enables them.
            if (this.textBoxWhat.Text == "") {
                this.EnableButton(false);
            }
            else {
                this.EnableButton(true);
            }
            if (softkeyForm != null) {
                softkeyForm.OnKeyUp(sender, e);
            }
        }
        private void textBoxWhat_KeyPress(object sender, KeyPressEventArgs e) {

            // Runs the same empty-text check as KeyUp for typed characters.
            if (this.textBoxWhat.Text == "") {
                this.EnableButton(false);
            }
            else {
                this.EnableButton(true);
            }
        }
        private void velretorEditor_KeyDown(object sender, KeyEventArgs e) {
        }
        /// <summary>
        /// Thanks to the bEnableMI cache, repeated calls with the same value leave the menu items
        /// and the softkey labels untouched.
        /// </summary>
        private void EnableButton(bool enable) {
            if (this.bEnableMI != enable) {
                this.miSearchReplAll.Enabled = enable;
                this.miSearchRepl.Enabled = enable;
                this.miSearchLast.Enabled = enable;
                this.miSearchNext.Enabled = enable;
                this.bEnableMI = enable;
                if (softkeyForm != null) {
                    softkeyForm.softkey.ChangeText();
                }
            }
        }
        /// <summary>
        /// When enabled, the editor shrinks to leave a bottom row for the search bar. For example,
        /// a client height of 239 and a text box height of 23 give the editor 239 - 23 - 2 = 214.
        /// Focus moves to the search box, or back to the editor when the bar is disabled.
        /// </summary>
        public void SearchEnable(bool enable) {
            if (enable) {
                this.velretorEditor.Size = new Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
            }
            else {
                this.velretorEditor.Size = new Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height);
            }
            // Each control is added or removed only when its membership differs from the requested
            // state, so repeated calls never add a control twice or remove one that is absent.
            if (this.ClientPanel.Controls.Contains(this.labelWhat) != enable) {
                if (enable) {
                    this.ClientPanel.Controls.Add(this.labelWhat);
                }
                else {
                    this.ClientPanel.Controls.Remove(this.labelWhat);
                }
            }
            if (this.ClientPanel.Controls.Contains(this.labelWhereto) != enable) {
                if (enable) {
                    this.ClientPanel.Controls.Add(this.labelWhereto);
                }
                else {
                    this.ClientPanel.Controls.Remove(this.labelWhereto);
                }
            }
            if (this.ClientPanel.Controls.Contains(this.textBoxWhat) != enable) {
                if (enable) {
                    this.ClientPanel.Controls.Add(this.textBoxWhat);
                }
                else {
                    this.ClientPanel.Controls.Remove(this.textBoxWhat);
                }
            }
            if (this.ClientPanel.Controls.Contains(this.textBoxWhereto) != enable) {
                if (enable) {
                    this.ClientPanel.Controls.Add(this.textBoxWhereto);
                }
                else {
                    this.ClientPanel.Controls.Remove(this.textBoxWhereto);
                }
            }
            if (enable) {
                this.textBoxWhat.Focus();
            }
            else {
                this.velretorEditor.Focus();
            }
        }
        /// <summary>
        /// Only the true case does anything: it marks the buffer as saved, drops the modified star
        /// from the caption, and reports the save to EventSaveChange and to the file-modified
        /// event.
        /// </summary>
        private void SetSaveFileState(bool saveFinish) {
            if (saveFinish) {
                this.bNoSaved = true;
                if (fileName != "") {
                    this.Text = this.strMDI + ResourceMain.EditorCaption + fileName;
                }
                else {
                    this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
                }
                EventSaveChangeFire(125, ResourceMain.Security_sSaving + " '" + this.fileName + "'");
                VELRETOREventClass.EventFileModifiedFire(this.fileName, true);
            }
        }
        /// <summary>
        /// Raised by the editor when a save completes. If OnClosing postponed a close until the
        /// save finished, closing_wnd is true and the window closes now; OnClosing then skips the
        /// save prompt.
        /// </summary>
        private void velretorEditor_EventSaveFile(object sender, EventArgs e) {
            this.SetSaveFileState(true);

            if (this.velretorEditor.closing_wnd) {
                this.Close();
            }
        }
        private void velretorEditor_EventShowErrorText(object sender, EventArgs e) {
            VELRETORMessageBox.Show(this, this.velretorEditor.TextError);
        }
        /// <summary>
        /// A named file shows a trailing star only while the editor reports Modified, whereas an
        /// unnamed buffer always shows the star after any change.
        /// </summary>
        private void velretorEditor_EventTextChanged(object sender, EventArgs e) {
            if (this.fileName != "") {
                if (this.velretorEditor.Modified) {
                    this.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName + "*";
                }
                else {
                    this.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName;
                }
            }
            else {
                this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname + "*";
            }
            // In MDI mode, the first change after an open or a completed save, while bNoSaved is
            // still true, calls the editor's SaveFile with false and the current name; a failure
            // shows the editor's error text.
            if (this.bEditorForMDI) {
                if (this.bNoSaved) {
                    if (!this.velretorEditor.SaveFile(false, fileName)) {
                        VELRETORMessageBox.Show(this, this.velretorEditor.TextError);
                    }
                }
            }
            // Any text change ends the saved state, so a later save command is no longer skipped.
            this.bNoSaved = false;
        }
        /// <summary>
        /// Sets the level and whether saving is allowed, then rebuilds the attribute mask that
        /// SaveVerify uses to decide whether an existing file may be overwritten.
        /// </summary>
        public void SetSecurity(int securityLevel) {
            this.securityValue = securityLevel;
            if (securityLevel >= this.securityMax) {
                this.enableSave = false;
            }
            else {
                this.enableSave = true;
            }
            // Starts from all six bits; each XOR below clears one bit that is set at that point.
            // Level 0 keeps all of them, level 1 drops System, levels 2 and 3 also drop Hidden,
            // and level 4 or higher also drops Archive and ReadOnly.
            this.secFileAttrib = FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System | FileAttributes.Archive | FileAttributes.Normal | FileAttributes.Compressed;
            if (this.securityValue > 0) // odredi sta programer ne sme da menja
            {
                this.secFileAttrib ^= FileAttributes.System;
                if (this.securityValue > 1) {
                    this.secFileAttrib ^= FileAttributes.Hidden;
                    if (this.securityValue > 3) {
                        this.secFileAttrib ^= FileAttributes.Archive;
                        this.secFileAttrib ^= FileAttributes.ReadOnly;
                    }
                }
            }
        }
        /// <summary>
        /// Toggles attr on the file named in Comment after SaveVerify passes. It returns true when
        /// verification passes even if the file does not exist, and false for an empty Comment, a
        /// refused path or an exception.
        /// </summary>
        public bool SetAttributes(FileAttributes attr) {
            if (this.Comment != "") {
                try {
                    if (this.SaveVerify(this.Comment)) {
                        FileInfo fileInf = new FileInfo(this.Comment);
                        if (fileInf.Exists) {
                            // If every bit of attr is already set, they are cleared; otherwise
                            // they are set. For example, ReadOnly on a read-only file is removed,
                            // and on a writable file it is added.
                            if ((fileInf.Attributes & attr) == attr) {
                                fileInf.Attributes &= ~attr;
                            }
                            else {
                                fileInf.Attributes |= attr;
                            }
                            VELRETOREventClass.EventFileModifiedFire(this.Comment, true);
                        }
                        return true;
                    }
                    return false;
                }
                catch (System.Exception e) {
                    string strExc = e.Message;
                    if (e.InnerException != null) {
                        strExc += " - " + e.InnerException.Message;
                    }
                    VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strExc);
                    VELRETORMessageBox.Show(this, strExc);
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks the path against the allowed folder, the network and hard-disk exception, the
        /// protected config folder and, for existing files, the attribute mask. The first failing
        /// rule shows a message and returns false; a path that passes all rules returns true.
        /// </summary>
        private bool SaveVerify(string strFullFileName) {
            bool bSecFile = false;
            //
            // ako fajl pripada dodeljenom direktoriju (sertvis, user)
            //
            if (strFullFileName.Length >= this.strWritePath.Length) {
                if ((strFullFileName.Remove(this.strWritePath.Length, strFullFileName.Length - this.strWritePath.Length) == this.strWritePath)) {
                    bSecFile = true;
                }
            }
            //
            // pozvoljeni pristup i na otvorenim mrezim disovima
            //
            if (!bSecFile && this.securityValue > 1) {
                bool bNetAllow = false;
                DirectoryInfo dirInf = new DirectoryInfo(strFullFileName);
                // Accepts paths that begin with "\Network\" as long as the parent directory of the
                // path is not the root, whose name is "\".
                if (strFullFileName.IndexOf("\\Network\\") == 0) {
                    if (dirInf.Parent != null) {
                        if (dirInf.Parent.Name != "\\") {
                            bNetAllow = true;
                        }
                    }
                }
                // Any path that begins with "\Hard Disk" is accepted as well.
                if (strFullFileName.IndexOf("\\Hard Disk") == 0) {
                    bNetAllow = true;
                }
                if (!bNetAllow) {
                    VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization + "\r\n" + String.Format(ResourceMain.EditorOnlyThisDir, this.strWritePath));
                    return false;
                }
            }
            //
            // ako nije config sa obicnog korisnika se ne dozvoljava promena
            //
            int index = -1;
            // The config folder check applies even to paths inside strWritePath; only level 0 may
            // write there, and the path must start exactly with that prefix.
            if (strFullFileName != "") {
                index = strFullFileName.IndexOf("\\Storage Card\\Config\\");
            }
            if (index == 0 && this.securityValue > 0) {
                VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
                return false;
            }
            //
            // utvrdji da li se prosiruju prava
            //
            FileInfo fileInfo = new FileInfo(strFullFileName);
            if (!fileInfo.Exists) {
                return true;
            }
            // The file may be overwritten only if it carries no bit outside the mask. At level 2,
            // for example, a file with Hidden and Archive fails because Hidden is missing from the
            // mask.
            if ((fileInfo.Attributes & this.secFileAttrib) == fileInfo.Attributes) {
                return true;
            }
            else {
                EventSaveChangeFire(125, ResourceMain.SaveFailed + ": " + ResourceMain.CopyNoAuthorization + " (" + this.securityValue + ") '" + fileInfo.FullName + "'");
                VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
                return false;
            }
        }
        /// <summary>
        /// Holds the path of the file to edit. A changed value opens the file at once only after
        /// OnLoad has finished and the first paint is over; before that, OnPaint opens it.
        /// Assigning the same value does nothing.
        /// </summary>
        public override string Comment {
            get { return base.Comment;}
            set {
                if (base.Comment != value) {
                    base.Comment = value;
                    if (this.bLoad && !this.bFirstPaint) {
                        this.SetOpenFile();
                    }
                }
            }
        }
        /// <summary>
        /// On a successful open of a named file, the buffer is marked as saved and the four
        /// property checks mirror the file's Archive, System, ReadOnly and Hidden bits. An empty
        /// path clears all four checks. If the open fails, nothing changes.
        /// </summary>
        private void SetOpenFile() {
            if (this.OpenFile(this.Comment)) {
                if (this.Comment != "") {
                    this.bNoSaved = true;
                    FileInfo fileInfo = new FileInfo(this.Comment);
                    FileAttributes fileAttrib = fileInfo.Attributes;
                    this.miPropArchive.Checked = ((fileAttrib & FileAttributes.Archive) == FileAttributes.Archive);
                    this.miPropSystem.Checked = ((fileAttrib & FileAttributes.System) == FileAttributes.System);
                    this.miPropRead.Checked = ((fileAttrib & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
                    this.miPropHidden.Checked = ((fileAttrib & FileAttributes.Hidden) == FileAttributes.Hidden);
                }
                else {
                    this.bNoSaved = false;
                    this.miPropArchive.Checked = false;
                    this.miPropSystem.Checked = false;
                    this.miPropRead.Checked = false;
                    this.miPropHidden.Checked = false;
                }
            }
        }
        /// <summary>
        /// Applies the font to the editor as well. The three size items are checked only for sizes
        /// 10, 13 and 16, so any other size leaves all three unchecked. The null check covers calls
        /// made before InitializeComponent has created the items.
        /// </summary>
        public override Font Font {
            get { return base.Font; }
            set {
                base.Font = value;
                this.velretorEditor.Font = value;
                if (this.miSetSmall != null) {
                    this.miSetSmall.Checked = this.Font.Size == 10;
                    this.miSetMiddle.Checked = this.Font.Size == 13;
                    this.miSetBlock.Checked = this.Font.Size == 16;
                }
            }
        }
        /// <summary>
        /// The caption and fileName are updated only when the editor accepts the open; on failure
        /// the previous name and caption remain.
        /// </summary>
        private bool OpenFile(string filename) {
            if (this.velretorEditor.OpenFile(filename)) {
                if (filename != "") {
                    this.Text = this.strMDI + ResourceMain.EditorCaption + filename;
                }
                else {
                    this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
                }
                this.fileName = filename;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Ends the search mode started by VisibleSearchStart by re-enabling the menus and clearing
        /// the editor message.
        /// </summary>
        private void PerformSearchReady() {
            this.VisibleSearchEnd();
        }
        public void PerformSetSelectProp(int start, int length) {
            this.velretorEditor.Select(start, length);
        }
        public char PerformGetChar(int index) {
            return this.velretorEditor.GetCharText(index);
        }
        /// <summary>
        /// A start below -1 means "just after the caret": with the caret at 10, the search begins
        /// at 11. A start beyond the text length returns -1 without searching, and -1 itself is
        /// passed on unchanged.
        /// </summary>
        public int PerformGetIndexof(string text, int start) {
            if (start < -1) {
                start = this.velretorEditor.SelectionStart + 1;
            }
            if (start > this.velretorEditor.TextLength) {
                return -1;
            }
            return this.velretorEditor.IndexOf(text, start);
        }
        /// <summary>
        /// A start below -1 means "just before the caret". Unlike the forward version, there is no
        /// upper bound check before the call.
        /// </summary>
        public int PerformGetLastIndexOf(string text, int start) {
            if (start < -1) {
                start = this.velretorEditor.SelectionStart - 1;
            }
            return this.velretorEditor.IndexOfLast(text, start);
        }
        public string PerformGetSelectedText() {
            return this.velretorEditor.SelectedText;
        }
        public void PerformSetSelectedText(string text) {
            this.velretorEditor.SelectedText = text;
        }
        public void PerformSetMessage(string mess) {
            VELRETORMessageBox.Show(this, mess);
        }

        /// <summary>
        /// If the current selection is not the search text, it first moves to the next match in the
        /// last direction. It then replaces the selection and searches again, so the result reports
        /// whether a further match exists. Replacing the last match therefore returns false.
        /// </summary>
        private bool SearchReplace(string text, string newtext) {
            // The search bar cannot take a line break, so typing the four characters backslash, r,
            // backslash, n inserts a real CR LF instead.
            if (newtext == "\\r\\n") {
                newtext = "\r\n";
            }
            bool next = true;
            if (this.velretorEditor.SelectedText != text) {
                next = this.SearchNextPrev(text, this.searchPrev);
            }
            if (next) {
                if (this.velretorEditor.SelectedText != text) {
                    return false;
                }
                this.velretorEditor.SelectedText = newtext;
                return this.SearchNextPrev(text, this.searchPrev);
            }
            return false;
        }
        /// <summary>
        /// Forward searches start one past the caret and backward searches one before it, so a
        /// match already selected at the caret is skipped. On success the match becomes the
        /// selection.
        /// </summary>
        private bool SearchNextPrev(string text, bool directionBack) {
            this.searchPrev = directionBack;
            int index = 0;
            if (directionBack) {
                index = this.velretorEditor.IndexOfLast(text, this.velretorEditor.SelectionStart - 1);
            }
            else {
                index = this.velretorEditor.IndexOf(text, this.velretorEditor.SelectionStart + 1);
            }
            if (index != -1) {
                this.velretorEditor.Select(index, text.Length);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Forward-only variant used by Enter in the search box and the Next command; an empty
        /// search text returns false without searching.
        /// </summary>
        private bool SearchNext(string text) {
            this.searchPrev = false;
            if (text != "") {
                int index = this.velretorEditor.IndexOf(text, this.velretorEditor.SelectionStart + 1);
                if (index != -1) {
                    this.velretorEditor.Select(index, text.Length);
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Backward counterpart of SearchNext; it also records the backward direction for later
        /// replaces.
        /// </summary>
        private bool SearchPrev(string text) {
            this.searchPrev = true;
            if (text != "") {
                int index = this.velretorEditor.IndexOfLast(text, this.velretorEditor.SelectionStart - 1);
                if (index != -1) {
                    this.velretorEditor.Select(index, text.Length);
                    return true;
                }
                return false;
            }
            return false;

        }
        /// <summary>
        /// Returns No without asking when the editor is unmodified. Otherwise it shows a Yes, No or
        /// Cancel prompt with Yes as the default button and returns the user's choice.
        /// </summary>
        private VELRETORDialogResult WantToSave() {
            VELRETORDialogResult result = VELRETORDialogResult.No;
            if (this.velretorEditor.Modified) {
                result = VELRETORMessageBox.Show(
                    this,
                    ResourceMain.EditorModifiedMessage,
                    "Editor",
                    VELRETORMessageBoxButtons.YesNoCancel,
                    VELRETORMessageBoxIcon.Question,
                    VELRETORMessageBoxDefaultButton.Button1);
                return result;
            }
            return result;
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Scrolls the editor before the base class handles the wheel.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta) {
            this.velretorEditor.ScrollWheel(Clicks, Delta);
 	        base.MouseWheelEvent(e, Clicks, Delta);
        }
        /// <summary>
        /// Hiding the form arms bFirstPaint again, so the next paint reopens the file named in
        /// Comment.
        /// </summary>
        private void BigEditorWnd_HideEventTick(object sender, EventArgs e) {
            this.bFirstPaint= true;
        }
        protected override void DisposeAll() {
            base.DisposeAll();
        }
        /// <summary>
        /// The paste item is refreshed only while miFileNew is enabled, that is, outside the search
        /// mode in which EnabledMenu(false) disables both items.
        /// </summary>
        protected override void OnActivated(EventArgs e) {
            if (this.miFileNew != null) {
                if (this.miFileNew.Enabled) {
                    this.miEditPaste.Enabled = GetIsPasteText();
                }
            }
            base.OnActivated(e);
        }
        /// <summary>
        /// Decides whether to close, save first or cancel. A Yes answer starts a save, and if the
        /// editor is still modified the close is cancelled and retried from
        /// velretorEditor_EventSaveFile once the save finishes. No closes the file directly, and
        /// Cancel keeps the window open.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            VELRETORDialogResult result = VELRETORDialogResult.No;
            // Without an editor there is nothing to save, so the form disposes itself and lets the
            // base close proceed.
            if (this.velretorEditor == null) {
                this.Dispose();
                base.OnClosing(e);
                return;
            }

            if (this.velretorEditor != null) {
                // While the editor reports a save in progress, the method returns without
                // cancelling and without calling the base handler.
                if (this.velretorEditor.saving_wnd) {
                    return;
                }

                // A close already marked as pending skips the prompt, and result stays No. The
                // prompt is also asked only when the editor's n1 value is 0 or above 100.
                if (!this.velretorEditor.closing_wnd) {
                    if (this.velretorEditor.n1 == 0 || this.velretorEditor.n1 > 100) {
                        result = this.WantToSave();
                    }
                }

                if (result == VELRETORDialogResult.Yes) {
                    if (!this.velretorEditor.closing_wnd) {
                        // bSaveStarted is cleared so that the save call below alone decides
                        // whether a save began.
                        this.bSaveStarted = false;
                        this.miFileSave_Command();
                    }
                    this.velretorEditor.closing_wnd = true;
                    // A still-modified editor means the save has not completed, for example
                    // because it failed or was refused. The close is cancelled, and closing_wnd
                    // stays true only if a save really started, so EventSaveFile closes the window
                    // later.
                    if (this.velretorEditor.Modified) {
                        this.velretorEditor.closing_wnd = this.bSaveStarted;
                        e.Cancel = true;
                        return;
                    }
                    this.velretorEditor.closing_wnd = true;
                    // The editor is told whether the form is really closing. When it is not,
                    // base.Comment is cleared directly, bypassing the override so that no file is
                    // reopened.
                    this.velretorEditor.CloseFile(this.CloseReally);
                    if (!base.CloseReally) {
                        base.Comment = "";
                    }
                    base.OnClosing(e);
                    return;
                }
                if (result == VELRETORDialogResult.No) {
                    this.velretorEditor.CloseFile(this.CloseReally);
                    if (!base.CloseReally) {
                        base.Comment = "";
                    }
                    base.OnClosing(e);
                    return;
                }
                // Only Cancel reaches here: the close is refused and the window is shown again.
                e.Cancel = true;
                this.ShowWindow();
            }

        }
        /// <summary>
        /// Unhooks the form events, disposes the editor and the three dialogs, drops the
        /// references, and disposes the form before the base handler runs.
        /// </summary>
        protected override void OnClosed(System.EventArgs e) {
            this.EventFirstActivated -= new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(this.BigEditorWnd_EventFirstActivated);
            this.HideEventTick -= new TelmeDor.VELRETORFormPanel.HideEvent(this.BigEditorWnd_HideEventTick);
            if (this.velretorEditor != null) {
                this.velretorEditor.Dispose();
            }
            this.fRenumber = null;

            this.EventSaveChange = null;
            this.velretorEditor = null;

            this.miListAut = null;

            this.strOldName = null;
            this.strMDI = null;
            this.labelWhat = null;
            this.labelWhereto = null;
            this.textBoxWhat = null;
            this.textBoxWhereto = null;
            this.fileName = null;
            this.strWritePath = null;
            this.chAxisNameSelectList = null;
            this.chNameList = null;
            if (this.velretorFontDialog != null) {
                this.velretorFontDialog.Dispose();
            }
            this.velretorFontDialog = null;
            if(this.velretorOpenFileDialog != null) {
                this.velretorOpenFileDialog.Dispose();
            }
            this.velretorOpenFileDialog = null;
            if (this.velretorSaveFileDialog != null) {
                this.velretorSaveFileDialog.Dispose();
            }
            this.velretorSaveFileDialog = null;
            
            this.Dispose();
            base.OnClosed(e);
        }
        /// <summary>
        /// Resets the load and paint flags so that a recreated handle goes through OnLoad and a
        /// first paint again before Comment opens a file. The channel lists are cleared and
        /// released; OnLoad and miInsCoord_Command recreate them.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e) {
            this.bLoad = false;
            this.bFirstPaint = true;

            if (this.chNameList != null) {
                this.chNameList.Clear();
            }
            this.chNameList = null;
            if (this.chAxisNameSelectList != null) {
                this.chAxisNameSelectList.Clear();
            }
            this.chAxisNameSelectList = null;
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Layout runs only for a real size change, and base.OnResize is called only in that case
        /// as well. The presence of labelWhat in ClientPanel tells whether the search bar row must
        /// be left free.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            if ((this.oldwidth != this.Width) || (this.oldheight != this.Height)) {
                this.oldwidth = this.Width;
                this.oldheight = this.Height;
                if (this.velretorEditor != null) {
                    if (this.ClientPanel.Controls.Contains(this.labelWhat)) {
                        this.velretorEditor.Size = new Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
                    }
                    else {
                        this.velretorEditor.Size = new Size(this.ClientSizeMain.Width, this.ClientSizeMain.Height);
                    }
                    this.labelWhat.Location = new Point(2, this.ClientSizeMain.Height - this.textBoxWhat.Height);
                    this.textBoxWhat.Location = new Point(this.labelWhat.Location.X + this.labelWhat.Width, this.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
                    this.textBoxWhereto.Location = new Point(this.ClientSizeMain.Width - this.textBoxWhereto.Width - 2, this.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
                    this.labelWhereto.Location = new Point(this.textBoxWhereto.Location.X - this.labelWhereto.Width, this.ClientSizeMain.Height - this.textBoxWhat.Height);
                }
                base.OnResize(e);
            }
        }
        /// <summary>
        /// With a softkey form and more than one real channel, the run item becomes a header with
        /// one sub-item per used channel. Finally the run item is disabled in MDI mode, and bLoad
        /// is set after the base load has run.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            if (this.softkeyForm != null) {
                this.iChannelNr = 0;
                if (Config.NumberOfRealChannels > 1) {
                    this.miRunAut.Type = VelretorMenuItem.tItemMode.HEADER;
                    // The header loses its own command, so only the per-channel sub-items start a
                    // run.
                    this.miRunAut.Command -= new VelretorMenuItem.tCommand(this.miRunAut_Command);
                    for (int chNr = 0; chNr < Config.NumberOfChannels; chNr++) {
                        if (AlnoTo.Parameters.Params.Channel[chNr].Used) {
                            this.miListAut[chNr] = new VelretorMenuItem();
                            this.miListAut[chNr].ItemIndex = chNr;
                            this.miListAut[chNr].Command += new VelretorMenuItem.tCommand(this.miListAut_Command);
                            this.miListAut[chNr].Click += new EventHandler(this.miListAut_Click);
                            // Each caption adds the channel number counting from one: channel
                            // index 0 gets "CH1" on a second line under the run text.
                            this.miListAut[chNr].Text = this.miRunAut.Text + "\r\nCH" + (chNr + 1);
                            this.miRunAut.MenuItems.Add(this.miListAut[chNr]);
                        }
                    }
                }
            }

            if (this.chNameList == null) {
                this.chNameList = new System.Collections.Generic.List<string>();
            }
            if (this.bEditorForMDI) {
                this.miRunAut.Enabled = false;
            }
            else {
                this.miRunAut.Enabled = true;
            }

            base.OnLoad(e);
            this.bLoad = true;
        }

        /// <summary>
        /// The first paint after loading or hiding opens the file named in Comment; later paints do
        /// nothing extra.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (this.bFirstPaint) {
                this.bFirstPaint = false;
                this.SetOpenFile();
            }
        }
        /// <summary>
        /// Ctrl+S without Alt saves, then the key still reaches the base handler.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if (e.Control) {
                if (!e.Alt) {
                    if (e.KeyCode == Keys.S) {
                        this.miFileSave_Command();
                    }
                }
            }
            base.OnKeyDown(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
        }
        protected override void OnKeyUp(KeyEventArgs e) {
            base.OnKeyUp(e);
        }
        #endregion Override methods

        #region VELRETOR menu item command events
        /// <summary>
        /// Runs only outside MDI mode and only for a named file, passing the file and the channel
        /// chosen last to the SetProgramName hook.
        /// </summary>
        private void miRunAut_Command() {
            if (!this.bEditorForMDI) {
                if (this.fileName != "") {
                    this.SetProgramName(true, this.fileName, this.iChannelNr);
                }
            }
        }
        /// <summary>
        /// Each sub-item carries its channel index in ItemIndex; the index is stored before running
        /// so SetProgramName receives that channel.
        /// </summary>
        private void miListAut_Click(object sender, System.EventArgs e) {
            VelretorMenuItem velretorMenuItem = (VelretorMenuItem)sender;
            int chanIndex = velretorMenuItem.ItemIndex;
            this.iChannelNr = chanIndex;
            this.miRunAut_Command();
        }
        private void miListAut_Command() {
        }
        /// <summary>
        /// Hook for derived forms, called with true, the current file and the channel; in this
        /// class it does nothing.
        /// </summary>
        protected virtual void SetProgramName(bool aut, string filename, int iCh) {
        }
        // miFile *************************************************************
        private void miFile_Command() {
            // In MDI mode the File item is a plain label, and pressing it saves.
            if (this.bEditorForMDI) {
                this.miFileSave_Command();
            }
        }
        /// <summary>
        /// After a Yes or No answer, it resets the start position and opens an empty buffer through
        /// SetOpenFile, then resets the search direction. Cancel leaves everything as it is.
        /// </summary>
        private void miFileNew_Command() {
            VELRETORDialogResult result = this.WantToSave();
            if (result != VELRETORDialogResult.Cancel) {
                if (result == VELRETORDialogResult.Yes) {
                    this.miFileSave_Command();
                }
                // With a named file and a non-empty Comment, clearing Comment is enough; in every
                // other case SetOpenFile is called directly with the current Comment.
                if (this.fileName != "") {
                    this.InitStartPos = 0;
                    if (this.Comment != "") {
                        this.Comment = ""; // JESTE PROMENA KOMENTARA POZIVA SetOpenFile()
                    }
                    else {
                        this.SetOpenFile();
                    }
                }
                else {
                    this.InitStartPos = 0;
                    this.SetOpenFile();
                }
                this.searchPrev = false;
            }
        }
        /// <summary>
        /// After the save prompt, it opens the chosen file. Any exception is reported to the
        /// message event together with its stack trace and shown in a message box whose own failure
        /// is ignored.
        /// </summary>
        private void miFileOpen_Command() {
            try {
                VELRETORDialogResult result = this.WantToSave();
                if (result != VELRETORDialogResult.Cancel) {
                    if (result == VELRETORDialogResult.Yes) {
                        this.miFileSave_Command();
                    }
                    if (this.velretorOpenFileDialog.ShowDialog() == DialogResult.OK) {
                        VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, 125, ResourceMain.FileDialogOpen + ": '" + this.velretorOpenFileDialog.FileName + "'");
                        this.InitStartPos = 0;
                        string strOpenName = this.velretorOpenFileDialog.FileName;
                        // The Comment setter reacts only to a new value, so reopening the same
                        // path needs a direct SetOpenFile call.
                        if (this.Comment != strOpenName) {
                            this.Comment = strOpenName;
                        }
                        else {
                            this.SetOpenFile();
                        }
                        // The freshly opened file counts as saved until the first edit.
                        this.bNoSaved = true;
                        this.searchPrev = false;
                    }
                }
            }
            catch (System.Exception e) {
                string strExc = Config.GetMemoryException(e);
                strExc += " - " + e.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strExc);
                try {
                    VELRETORMessageBox.Show(null, strExc);
                }
                catch {
                }
            }
        }
        /// <summary>
        /// Saves to fileName, asking for a name first when the buffer is unnamed. Each refusal
        /// shows a message and returns; a failed write restores the previous name, and any
        /// exception is reported and shown.
        /// </summary>
        private void miFileSave_Command() {
            try {
                // Nothing changed since the last open or save, so there is nothing to write.
                if (this.bNoSaved) {
                    return;
                }
                if (this.enableSave) {
                    // This access-protect flag blocks every save, whether or not the file exists.
                    if (AlnoTo.Common.State.NCAccessProtect[1]) {
                        VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcPRGE);
                        return;
                    }
                    string strOldFile = this.fileName;
                    FileInfo finfo = null;
                    // For an unnamed buffer, cancelling the dialog leaves fileName empty, and the
                    // later check skips the write.
                    if (this.fileName == "") {
                        if (this.velretorSaveFileDialog.ShowDialog() == DialogResult.OK) {
                            string strDefStr = "";
                            // FilterIndex is 1-based and follows the order of the save filter set
                            // in the constructor: .prg, .velretor, .txt.
                            if (this.velretorSaveFileDialog.FilterIndex == 1) {
                                strDefStr = ".prg";
                            }
                            if (this.velretorSaveFileDialog.FilterIndex == 2) {
                                strDefStr = ".velretor";
                            }
                            if (this.velretorSaveFileDialog.FilterIndex == 3) {
                                strDefStr = ".txt";
                            }
                            this.fileName = this.velretorSaveFileDialog.FileName;
                            // The default extension is appended only when the name does not
                            // already end with it, compared without case. With filter 1, "part"
                            // becomes "part.prg" while "PART.PRG" is kept as it is.
                            if (this.fileName.Length < strDefStr.Length || this.fileName.Substring(this.fileName.Length - strDefStr.Length).ToLower() != strDefStr.ToLower()) {
                                this.fileName += strDefStr;
                            }
                        }
                    }
                    else {
                        // An existing named file is saved only when its extension is in this fixed
                        // list; other extensions are refused with a message.
                        finfo = new FileInfo(this.fileName);
                        if (finfo.Exists) {
                            string strExt = finfo.Extension.ToLower();
                            if (strExt != ".prg" && strExt != ".velretor" && strExt != ".nc" && strExt != ".txt" && strExt != ".ini" && strExt != ".btn" && strExt != ".mcd" && strExt != ".mes") {
                                VELRETORMessageBox.Show(this, this.fileName + "\r\n" + ResourceMain.EditorCannotSave);
                                return;
                            }
                        }
                    }
                    // An existing target is refused when it is read-only or when the second
                    // access-protect flag is set; a new file skips both checks.
                    if (this.fileName != "") {
                        finfo = new FileInfo(this.fileName);
                        if (finfo.Exists) {
                            if ((finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                                VELRETORMessageBox.Show(this, ResourceMain.EditorOnlyRead);
                                return;
                            }
                            if (AlnoTo.Common.State.NCAccessProtect[0]) {
                                VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcDIR);
                                return;
                            }
                        }
                        // A refused path restores the previous name, so the buffer keeps pointing
                        // at the file it came from.
                        if (!this.SaveVerify(this.fileName)) {
                            this.fileName = strOldFile;
                            return;
                        }

                        // Success here only means the editor accepted the save; the saved state
                        // and caption change when EventSaveFile arrives.
                        if (velretorEditor.SaveFile(true, this.fileName)) {
                            this.bSaveStarted = true;
                            // Passing false leaves the caption and bNoSaved untouched. They change
                            // only in velretorEditor_EventSaveFile.
                            this.SetSaveFileState(false);
                        }
                        else {
                            EventSaveChangeFire(125, ResourceMain.SaveFailed + " '" + this.fileName + "'");
                            this.fileName = strOldFile;
                            VELRETORMessageBox.Show(this, ResourceMain.EditorNoSave + "\r\n" + this.velretorEditor.TextError);
                        }
                    }
                }
                else {
                    // Saving is disabled at this security level. Besides the messages, the softkey
                    // form is asked for permissions with a level one below the current one.
                    EventSaveChangeFire(125, ResourceMain.SaveFailed + ": " + ResourceMain.CopyNoAuthorization + " (" + this.securityValue + ") '" + this.fileName + "'");
                    VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
                    if (this.softkeyForm != null) {
                        this.softkeyForm.GetPermissionsForForm(this, this.securityValue - 1);
                    }
                }
            }
            catch (System.Exception e) {
                string strExc = Config.GetMemoryException(e);
                strExc += " - " + e.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strExc);
                try {
                    VELRETORMessageBox.Show(null, strExc);
                }
                catch {
                }
            }
        }
        /// <summary>
        /// Follows the same checks as miFileSave_Command but always shows the dialog, does not skip
        /// an already saved buffer and does not set bSaveStarted. A refused or failed save restores
        /// the previous name.
        /// </summary>
        private void miFileSaveas_Command() {
            try {
                if (this.enableSave) {
                    if (AlnoTo.Common.State.NCAccessProtect[1]) {
                        VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcPRGE);
                        return;
                    }
                    string strOldFile = this.fileName;
                    // Starts from Comment itself. For a non-empty path it switches to the file's
                    // folder, preselects a filter from the extension and proposes the same name.
                    // Any extension other than .prg or .velretor selects the third filter.
                    this.velretorSaveFileDialog.InitialDirectory = this.Comment;
                    if (this.Comment != "") {
                        DirectoryInfo dInfo = new DirectoryInfo(this.Comment);
                        this.velretorSaveFileDialog.InitialDirectory = dInfo.Parent.FullName;
                        if (dInfo.Extension.ToLower() == ".prg") {
                            this.velretorSaveFileDialog.FilterIndex = 1;
                        }
                        else if (dInfo.Extension.ToLower() == ".velretor") {
                            this.velretorSaveFileDialog.FilterIndex = 2;
                        }
                        else { 
                            this.velretorSaveFileDialog.FilterIndex = 3;
                        }
                        this.velretorSaveFileDialog.FileName = dInfo.Name;
                    }
                    // Cancelling the dialog changes nothing, since fileName is assigned only after
                    // OK.
                    if (this.velretorSaveFileDialog.ShowDialog() == DialogResult.OK) {
                        string strDefStr = "";
                        FileInfo finfo = null;
                        if (this.velretorSaveFileDialog.FilterIndex == 1) {
                            strDefStr = ".prg";
                        }
                        if (this.velretorSaveFileDialog.FilterIndex == 2) {
                            strDefStr = ".velretor";
                        }
                        if (this.velretorSaveFileDialog.FilterIndex == 3) {
                            strDefStr = ".txt";
                        }
                        this.fileName = this.velretorSaveFileDialog.FileName;
                        // Same rule as in miFileSave_Command: a name that already ends with the
                        // filter's extension, in any case, is kept, and otherwise the extension is
                        // appended.
                        if (this.fileName.Length < strDefStr.Length || this.fileName.Substring(this.fileName.Length - strDefStr.Length).ToLower() != strDefStr.ToLower()) {
                            this.fileName += strDefStr;
                        }

                        finfo = new FileInfo(this.fileName);
                        if (finfo.Exists) {
                            if ((finfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                                VELRETORMessageBox.Show(this, ResourceMain.EditorOnlyRead);
                                return;
                            }
                            if (AlnoTo.Common.State.NCAccessProtect[0]) {
                                VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcDIR);
                                return;
                            }
                        }

                        if (!this.SaveVerify(this.fileName)) {
                            this.fileName = strOldFile;
                            return;
                        }
                        // As in miFileSave_Command, the editor reports completion through
                        // EventSaveFile, which updates the caption and the saved state.
                        if (velretorEditor.SaveFile(true, this.fileName)) {
                            this.SetSaveFileState(false);
                        }
                        else {
                            EventSaveChangeFire(125, ResourceMain.SaveFailed + " '" + this.fileName + "'");
                            this.fileName = strOldFile;
                            VELRETORMessageBox.Show(this, ResourceMain.EditorNoSave + "\r\n" + this.velretorEditor.TextError);
                        }
                    }
                }
                else {
                    EventSaveChangeFire(125, ResourceMain.SaveFailed + ": " + ResourceMain.CopyNoAuthorization + " (" + this.securityValue + ") '" + this.fileName + "'");
                    VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
                }
            }
            catch (System.Exception e) {
                string strExc = Config.GetMemoryException(e);
                strExc += " - " + e.StackTrace;
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, strExc);
                try {
                    VELRETORMessageBox.Show(null, strExc);
                }
                catch {
                }
            }
        }
        // miEdit *************************************************************
        private void miEdit_Command() {
            // Opening the Edit menu refreshes the paste item from the clipboard, except while
            // search mode has disabled the menus.
            if (this.miFileNew.Enabled) {
                this.miEditPaste.Enabled = GetIsPasteText();
            }
        }
        private void miEditUndo_Command() {
            this.velretorEditor.Undo();
        }
        /// <summary>
        /// Copies the selection to the clipboard and then replaces it with empty text; an empty
        /// selection leaves both the clipboard and the text untouched.
        /// </summary>
        private void miEditCut_Command() {
            if (this.velretorEditor.SelectedText != "") {
                Clipboard.SetDataObject(this.velretorEditor.SelectedText);
                this.miEditPaste.Enabled = true;
                this.velretorEditor.TextInsert("");
            }
        }
        private void miEditCopy_Command() {
            if (this.velretorEditor.SelectedText != "") {
                Clipboard.SetDataObject(this.velretorEditor.SelectedText);
                this.miEditPaste.Enabled = true;
            }
        }
        /// <summary>
        /// Inserts only text-format clipboard data; other formats are ignored.
        /// </summary>
        private void miEditPaste_Command() {
            IDataObject data = Clipboard.GetDataObject();
            if (data.GetDataPresent(DataFormats.Text)) {
                this.velretorEditor.TextInsert((string)data.GetData(DataFormats.Text));
            }
        }
        private void miEditSelAll_Command() {
            this.velretorEditor.SelectAll();
        }
        /// <summary>
        /// Opening the Search header shows the search bar, and Escape on it hides the bar again.
        /// </summary>
        private void miEditSearch_Command() {
            this.SearchEnable(true);
        }
        private void miEditSearch_EscapePressed() {
            this.SearchEnable(false);
        }
        /// <summary>
        /// The menus are disabled while the search runs and re-enabled afterwards. Focus moves to
        /// the editor so the found selection is visible, and a miss shows a "not found" message.
        /// </summary>
        private void miSearchNext_Command() {
            this.VisibleSearchStart();
            if(!this.velretorEditor.Focused) { 
                this.velretorEditor.Focus();
            }
            if (!this.SearchNext(this.textBoxWhat.Text)) {
                VELRETORMessageBox.Show(this, ResourceMain.EditorTextNotFound);
            }
            this.VisibleSearchEnd();
        }
        private void miSearchLast_Command() {
            this.VisibleSearchStart();
            if (!this.velretorEditor.Focused) {
                this.velretorEditor.Focus();
            }
            if (!this.SearchPrev(this.textBoxWhat.Text)) {
                VELRETORMessageBox.Show(this, ResourceMain.EditorTextNotFound);
            }
            this.VisibleSearchEnd();
        }
        /// <summary>
        /// A false result, including after replacing the last match, shows the "not found" message.
        /// </summary>
        private void miSearchRepl_Command() {
            if (!this.velretorEditor.Focused) {
                this.velretorEditor.Focus();
            }
            if (!this.SearchReplace(this.textBoxWhat.Text, this.textBoxWhereto.Text)) {
                VELRETORMessageBox.Show(this, ResourceMain.EditorTextNotFound);
            }
        }
        /// <summary>
        /// Hands both texts to the editor, which performs every replacement itself; the "\r\n"
        /// conversion used by single replace does not apply here.
        /// </summary>
        private void miSearchReplAll_Command() {
            this.velretorEditor.repl_change_all(this.textBoxWhat.Text, this.textBoxWhereto.Text);
        }
        /// <summary>
        /// Leaves search mode, clears the editor's stored search strings, hides the bar and makes
        /// the second item of the soft key menu active before refreshing the key labels.
        /// </summary>
        private void miSearchCancel_Command() {
            this.VisibleSearchEnd();
            this.velretorEditor.find_next = "";
            this.velretorEditor.find_next_szal = "";
            this.SearchEnable(false);
            this.skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue.MenuItems[1];
            if (this.softkeyForm != null) {
                this.softkeyForm.softkey.ChangeText();
            }
        }
        // miInsert ***********************************************************
        private void miInsert_Command() {
        }
        private void miInsMix_Command() {
        }
        private void miInsNumber_Command() {
            // Inserts at the front of the line an "N" followed by the editor's row number; row 12,
            // for example, gives "N12".
            this.velretorEditor.TextForefrontInsert("N" + velretorEditor.GetRowNumber);
        }
        private void miInsDate_Command() {
            // The date and time are formatted with the format string of the current language.
            this.velretorEditor.TextInsert(System.DateTime.Now.ToString(TelmeDor.Language.GetDateTimeFormat));
        }
        private void miInsWhile_Command() {
            // Each keyword item inserts its fixed text at the caret; the texts come straight from
            // the handlers below.
            this.velretorEditor.TextInsert("WHILE");
        }
        private void miInsDO_Command() {
            this.velretorEditor.TextInsert("DO");
        }
        private void miInsEND_Command() {
            this.velretorEditor.TextInsert("END");
        }
        private void miInsBprnt_Command() {
            this.velretorEditor.TextInsert("BPRNT");
        }
        private void miInsDprnt_Command() {
            this.velretorEditor.TextInsert("DPRNT");
        }
        private void miInsPopen_Command() {
            this.velretorEditor.TextInsert("POPEN");
        }
        private void miInsPclos_Command() {
            this.velretorEditor.TextInsert("PCLOS");
        }
        private void miInsSetvn_Command() {
            this.velretorEditor.TextInsert("SETVN");
        }
        private void miInsCond_Command() {
        }
        private void miInsIF_Command() {
            this.velretorEditor.TextInsert("IF");
        }
        private void miInsLT_Command() {
            this.velretorEditor.TextInsert("LT");
        }
        private void miInsLE_Command() {
            this.velretorEditor.TextInsert("LE");
        }
        private void miInsEQ_Command() {
            this.velretorEditor.TextInsert("EQ");
        }
        private void miInsNE_Command() {
            this.velretorEditor.TextInsert("NE");
        }
        private void miInsGE_Command() {
            this.velretorEditor.TextInsert("GE");
        }
        private void miInsGT_Command() {
            this.velretorEditor.TextInsert("GT");
        }
        private void miInsGOTO_Command() {
            this.velretorEditor.TextInsert("GOTO");
        }
        private void miInsTHEN_Command() {
            this.velretorEditor.TextInsert("THEN");
        }
        private void miIns10_Command() {
        }
        private void miInsOpr_Command() {
        }
        private void miInsABS_Command() {
            this.velretorEditor.TextInsert("ABS");
        }
        private void miInsBIN_Command() {
            this.velretorEditor.TextInsert("BIN");
        }
        private void miInsBCD_Command() {
            this.velretorEditor.TextInsert("BCD");
        }
        private void miInsFIX_Command() {
            this.velretorEditor.TextInsert("FIX");
        }
        private void miInsFUP_Command() {
            this.velretorEditor.TextInsert("FUP");
        }
        private void miInsNOT_Command() {
            this.velretorEditor.TextInsert("NOT");
        }
        private void miInsOR_Command() {
            this.velretorEditor.TextInsert("OR");
        }
        private void miInsXOR_Command() {
            this.velretorEditor.TextInsert("XOR");
        }
        private void miInsAND_Command() {
            this.velretorEditor.TextInsert("AND");
        }
        private void miInsMOD_Command() {
            this.velretorEditor.TextInsert("MOD");
        }
        private void miInsFnc_Command() {
        }
        private void miInsSIN_Command() {
            this.velretorEditor.TextInsert("SIN");
        }
        private void miInsCOS_Command() {
            this.velretorEditor.TextInsert("COS");
        }
        private void miInsTAN_Command() {
            this.velretorEditor.TextInsert("TAN");
        }
        private void miInsEXP_Command() {
            this.velretorEditor.TextInsert("EXP");
        }
        private void miInsASIN_Command() {
            this.velretorEditor.TextInsert("ASIN");
        }
        private void miInsACOS_Command() {
            this.velretorEditor.TextInsert("ACOS");
        }
        private void miInsATAN_Command() {
            this.velretorEditor.TextInsert("ATAN");
        }
        private void miInsLN_Command() {
            this.velretorEditor.TextInsert("LN");
        }
        private void miInsSQRT_Command() {
            this.velretorEditor.TextInsert("SQRT");
        }
        /// <summary>
        /// The lists may have been released by OnHandleDestroyed, so they are recreated before
        /// GetFullAxisName fills them.
        /// </summary>
        private void miInsCoord_Command() {
            if (this.chNameList == null) {
                this.chNameList = new System.Collections.Generic.List<string>();
            }
            if (this.chAxisNameSelectList == null) {
                this.chAxisNameSelectList = new System.Collections.Generic.List<System.Collections.Generic.List<AxisNameSelect>>();
            }
            this.GetFullAxisName();
            VELRETORCoordSelectForm velretorCoordSelectForm= new VELRETORCoordSelectForm(this, this.chAxisNameSelectList, this.chNameList);                        
            if (velretorCoordSelectForm.ShowDialog() == DialogResult.OK) {
                System.Collections.Generic.List<bool> bAxisList = new System.Collections.Generic.List<bool>();
                int count = velretorCoordSelectForm.GetFormPropCount();
                for (int i = 0; i < count; i++) {
                    // The dialog returns each axis choice as a string; only the exact text "True"
                    // counts as selected. Values "True", "False" and "True" give the list true,
                    // false, true.
                    if (velretorCoordSelectForm.GetFormProperties(i) == "True") {
                        bAxisList.Add(true);
                    }
                    else {
                        bAxisList.Add(false);
                    }
                }
                // The channel and axis selection go to SetAxisCoordPaste; in this class it returns
                // an empty string, so an empty text is inserted.
                string strPaste = this.SetAxisCoordPaste(velretorCoordSelectForm.ChannelIndex, bAxisList);
                this.velretorEditor.TextInsert(strPaste);

                bAxisList.Clear();
                bAxisList = null;
            }
        }
        // miNr ***************************************************************
        private void miNr_Command() {
        }
        /// <summary>
        /// Reuses the open renumber window when it still exists; the window calls back into
        /// TextRenumbering.
        /// </summary>
        private void miNrRenum_Command() {
            if (this.fRenumber == null || this.fRenumber.DisposedForm) {
                this.fRenumber = new RenumberForm(this);
            }
            this.fRenumber.ShowWindow();
        }
        /// <summary>
        /// Ends search mode and hides the search bar, then refreshes the soft key labels.
        /// </summary>
        private void miNrCancel_Command() {
            this.VisibleSearchEnd();
            this.SearchEnable(false);
            if (this.softkeyForm != null) {
                this.softkeyForm.softkey.ChangeText();
            }
        }
        /// <summary>
        /// The check mark on the item is copied into the editor's auto-numbering switch.
        /// </summary>
        private void miNrAuto_Command() {
            this.velretorEditor.TextAutoNumber = this.miNrAuto.Checked;
        }
        private void miSetBlockBreak_Command() {
            this.velretorEditor.WordWrap = this.miSetBlockBreak.Checked;
        }

        private void miEditOpFont_Command() {
        }
        /// <summary>
        /// The three fixed sizes match the values the Font setter checks, so choosing one also
        /// checks its menu item.
        /// </summary>
        private void miSetSmall_Command() {
            this.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
        }
        private void miSetMiddle_Command() {
            this.Font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Regular);
        }
        private void miSetBlock_Command() {
            this.Font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular);
        }
        /// <summary>
        /// Opens the font dialog created in the constructor with this form as owner.
        /// </summary>
        private void miSetCustom_Command() {
            this.velretorFontDialog.ShowDialog();
        }
        private void miEditOpHelp_Command() {
        }
        /// <summary>
        /// Archive may be changed up to level 3. A refused level or a failed SetAttributes flips
        /// the check mark back so it keeps matching the file.
        /// </summary>
        private void miPropArchive_Command() {
            if (this.securityValue <= 3) {
                if (!this.SetAttributes(FileAttributes.Archive)) {
                    this.miPropArchive.Checked = !this.miPropArchive.Checked;
                }
            }
            else {
                this.miPropArchive.Checked = !this.miPropArchive.Checked;
            }
        }
        /// <summary>
        /// ReadOnly uses the same level limit of 3 as Archive, in line with the mask built in
        /// SetSecurity.
        /// </summary>
        private void miPropRead_Command() {
            if (this.securityValue <= 3) {
                if (!this.SetAttributes(FileAttributes.ReadOnly)) {
                    this.miPropRead.Checked = !this.miPropRead.Checked;
                }
            }
            else {
                this.miPropRead.Checked = !this.miPropRead.Checked;
            }
        }
        /// <summary>
        /// Hidden may only be changed at levels 0 and 1.
        /// </summary>
        private void miPropHidden_Command() {
            if (securityValue <= 1) {
                if (!this.SetAttributes(FileAttributes.Hidden)) {
                    this.miPropHidden.Checked = !this.miPropHidden.Checked;
                }
            }
            else {
                this.miPropHidden.Checked = !this.miPropHidden.Checked;
            }
        }
        /// <summary>
        /// System may only be changed at level 0.
        /// </summary>
        private void miPropSystem_Command() {
            if (this.securityValue == 0) {
                if (!this.SetAttributes(FileAttributes.System)) {
                    this.miPropSystem.Checked = !this.miPropSystem.Checked;
                }
            }
            else {
                this.miPropSystem.Checked = !this.miPropSystem.Checked;
            }
        }
        /// <summary>
        /// Hook that turns a channel index and an axis selection into text to insert; this class
        /// returns an empty string.
        /// </summary>
        protected virtual string SetAxisCoordPaste(int iCh, System.Collections.Generic.List<bool> bAxisList) {
            return "";
        }
        /// <summary>
        /// Hook expected to fill chAxisNameSelectList and chNameList before the coordinate dialog
        /// opens; it does nothing here.
        /// </summary>
        protected virtual void GetFullAxisName() {
        }
        /// <summary>
        /// Entry point for the renumber window: passes the start character, the following text, the
        /// first number and the step on to the editor.
        /// </summary>
        public void TextRenumbering(char chStart, string nextString, int iNrStart, int iNrStep) {
            this.velretorEditor.TextRenumbering(chStart, nextString, iNrStart, iNrStep);
        }
        /// <summary>
        /// Disables the menus and shows the "search running" message in the editor.
        /// </summary>
        private void VisibleSearchStart() {
            this.EnabledMenu(false);
            this.velretorEditor.TextMessage = ResourceMain.ViewSearchRun;
        }
        /// <summary>
        /// Re-enables the menus, scrolls the editor to the caret, clears the message and refreshes
        /// the soft key labels.
        /// </summary>
        private void VisibleSearchEnd() {
            this.EnabledMenu(true);
            this.velretorEditor.ScrollToCaret();
            this.velretorEditor.TextMessage = "";
            if (this.softkeyForm != null) {
                this.softkeyForm.softkey.ChangeText();
            }
        }
        /// <summary>
        /// Paste is re-enabled only when the clipboard holds text; every other listed item simply
        /// follows the flag.
        /// </summary>
        private void EnabledMenu(bool enabled) {
            this.miEditCopy.Enabled = enabled;
            this.miEditCut.Enabled = enabled;
            if (enabled) {
                this.miEditPaste.Enabled = GetIsPasteText();
            }
            else {
                this.miEditPaste.Enabled = enabled;
            }
            this.miEditUndo.Enabled = enabled;
            this.miEditSelAll.Enabled = enabled;
            this.miSearchLast.Enabled = enabled;
            this.miSearchNext.Enabled = enabled;
            this.miSearchRepl.Enabled = enabled;
            this.miSearchReplAll.Enabled = enabled;
            this.miNrRenum.Enabled = enabled;
            this.miFileNew.Enabled = enabled;
            this.miFileOpen.Enabled = enabled;
            this.miFileSave.Enabled = enabled;
            this.miFileSaveas.Enabled = enabled;
            this.miInsABS.Enabled = enabled;
            this.miInsACOS.Enabled = enabled;
            this.miInsAND.Enabled = enabled;
            this.miInsASIN.Enabled = enabled;
            this.miInsATAN.Enabled = enabled;
            this.miInsBCD.Enabled = enabled;
            this.miInsBIN.Enabled = enabled;
            this.miInsBprnt.Enabled = enabled;
            this.miInsCond.Enabled = enabled;
            this.miInsCoord.Enabled = enabled;
            this.miInsCOS.Enabled = enabled;
            this.miInsDate.Enabled = enabled;
            this.miInsDO.Enabled = enabled;
            this.miInsDprnt.Enabled = enabled;
            this.miInsEND.Enabled = enabled;
            this.miInsEQ.Enabled = enabled;
            this.miInsEXP.Enabled = enabled;
            this.miInsFIX.Enabled = enabled;
            this.miInsFnc.Enabled = enabled;
            this.miInsFUP.Enabled = enabled;
            this.miInsGE.Enabled = enabled;
            this.miInsGOTO.Enabled = enabled;
            this.miInsGT.Enabled = enabled;
            this.miInsIF.Enabled = enabled;
            this.miInsLE.Enabled = enabled;
            this.miInsLN.Enabled = enabled;
            this.miInsLT.Enabled = enabled;
            this.miInsMix.Enabled = enabled;
            this.miInsMOD.Enabled = enabled;
            this.miInsNE.Enabled = enabled;
            this.miInsNOT.Enabled = enabled;
            this.miInsNumber.Enabled = enabled;
            this.miInsOpr.Enabled = enabled;
            this.miInsOR.Enabled = enabled;
            this.miInsPclos.Enabled = enabled;
            this.miInsPopen.Enabled = enabled;
            this.miInsSetvn.Enabled = enabled;
            this.miInsSIN.Enabled = enabled;
            this.miInsSQRT.Enabled = enabled;
            this.miInsTAN.Enabled = enabled;
            this.miInsTHEN.Enabled = enabled;
            this.miInsWhile.Enabled = enabled;
            this.miInsXOR.Enabled = enabled;
            this.miSetBlock.Enabled = enabled;
        }
        #endregion VELRETOR menu item command events


        /// <summary>
        /// Returns false when the clipboard yields no data object, as well as when the data lacks
        /// text format.
        /// </summary>
        private bool GetIsPasteText() {
            IDataObject data = Clipboard.GetDataObject();
            return data != null && data.GetDataPresent(DataFormats.Text);
        }
        /// <summary>
        /// Disposes the components container, which holds the dialogs created with it in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the editor, the dialogs and every menu item, builds the menu trees, binds each
        /// Command event to its handler and applies the resources, using the EditorWnd type as the
        /// resource key. Only the editor is added to ClientPanel here; SearchEnable adds the search
        /// bar controls later.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorWnd));
            this.velretorFontDialog = new TelmeDor.VELRETORFontDialog(this.components);
            this.velretorOpenFileDialog = new FileDialogOpenNew(this.components);
            this.velretorSaveFileDialog = new FileDialogSaveNew(this.components);
            this.velretorEditor = new TelmeDor.VELRETORBigTextBox();
            this.miFile = new TelmeDor.VelretorMenuItem();
            this.miFileNew = new TelmeDor.VelretorMenuItem();
            this.miFileOpen = new TelmeDor.VelretorMenuItem();
            this.miFileSave = new TelmeDor.VelretorMenuItem();
            this.miFileSaveas = new TelmeDor.VelretorMenuItem();
            this.miEdit = new TelmeDor.VelretorMenuItem();
            this.miEditUndo = new TelmeDor.VelretorMenuItem();
            this.miEditCut = new TelmeDor.VelretorMenuItem();
            this.miEditCopy = new TelmeDor.VelretorMenuItem();
            this.miEditPaste = new TelmeDor.VelretorMenuItem();
            this.miEditSelAll = new TelmeDor.VelretorMenuItem();
            this.miEditSearch = new TelmeDor.VelretorMenuItem();
            this.miSearchNext = new TelmeDor.VelretorMenuItem();
            this.miSearchLast = new TelmeDor.VelretorMenuItem();
            this.miSearchRepl = new TelmeDor.VelretorMenuItem();
            this.miSearchReplAll = new TelmeDor.VelretorMenuItem();
            this.miSearchCancel = new TelmeDor.VelretorMenuItem();
            this.miInsert = new TelmeDor.VelretorMenuItem();
            this.miInsMix = new TelmeDor.VelretorMenuItem();
            this.miInsNumber = new TelmeDor.VelretorMenuItem();
            this.miInsDate = new TelmeDor.VelretorMenuItem();
            this.miInsWhile = new TelmeDor.VelretorMenuItem();
            this.miInsDO = new TelmeDor.VelretorMenuItem();
            this.miInsEND = new TelmeDor.VelretorMenuItem();
            this.miInsBprnt = new TelmeDor.VelretorMenuItem();
            this.miInsDprnt = new TelmeDor.VelretorMenuItem();
            this.miInsPopen = new TelmeDor.VelretorMenuItem();
            this.miInsPclos = new TelmeDor.VelretorMenuItem();
            this.miInsSetvn = new TelmeDor.VelretorMenuItem();
            this.miInsCond = new TelmeDor.VelretorMenuItem();
            this.miInsIF = new TelmeDor.VelretorMenuItem();
            this.miInsLT = new TelmeDor.VelretorMenuItem();
            this.miInsLE = new TelmeDor.VelretorMenuItem();
            this.miInsEQ = new TelmeDor.VelretorMenuItem();
            this.miInsNE = new TelmeDor.VelretorMenuItem();
            this.miInsGE = new TelmeDor.VelretorMenuItem();
            this.miInsGT = new TelmeDor.VelretorMenuItem();
            this.miInsGOTO = new TelmeDor.VelretorMenuItem();
            this.miInsTHEN = new TelmeDor.VelretorMenuItem();
            this.miIns10 = new TelmeDor.VelretorMenuItem();
            this.miInsOpr = new TelmeDor.VelretorMenuItem();
            this.miInsABS = new TelmeDor.VelretorMenuItem();
            this.miInsBIN = new TelmeDor.VelretorMenuItem();
            this.miInsBCD = new TelmeDor.VelretorMenuItem();
            this.miInsFIX = new TelmeDor.VelretorMenuItem();
            this.miInsFUP = new TelmeDor.VelretorMenuItem();
            this.miInsNOT = new TelmeDor.VelretorMenuItem();
            this.miInsOR = new TelmeDor.VelretorMenuItem();
            this.miInsXOR = new TelmeDor.VelretorMenuItem();
            this.miInsAND = new TelmeDor.VelretorMenuItem();
            this.miInsMOD = new TelmeDor.VelretorMenuItem();
            this.miInsFnc = new TelmeDor.VelretorMenuItem();
            this.miInsSIN = new TelmeDor.VelretorMenuItem();
            this.miInsCOS = new TelmeDor.VelretorMenuItem();
            this.miInsTAN = new TelmeDor.VelretorMenuItem();
            this.miInsEXP = new TelmeDor.VelretorMenuItem();
            this.miInsASIN = new TelmeDor.VelretorMenuItem();
            this.miInsACOS = new TelmeDor.VelretorMenuItem();
            this.miInsATAN = new TelmeDor.VelretorMenuItem();
            this.miInsLN = new TelmeDor.VelretorMenuItem();
            this.miInsSQRT = new TelmeDor.VelretorMenuItem();
            this.miInsCoord = new TelmeDor.VelretorMenuItem();
            this.miNr = new TelmeDor.VelretorMenuItem();
            this.miNrRenum = new TelmeDor.VelretorMenuItem();
            this.miNrCancel = new TelmeDor.VelretorMenuItem();
            this.miNr2 = new TelmeDor.VelretorMenuItem();
            this.miNr3 = new TelmeDor.VelretorMenuItem();
            this.miNrAuto = new TelmeDor.VelretorMenuItem();
            this.miRunAut = new TelmeDor.VelretorMenuItem();
            this.miEdit7 = new TelmeDor.VelretorMenuItem();
            this.miEdit8 = new TelmeDor.VelretorMenuItem();
            this.miEdit9 = new TelmeDor.VelretorMenuItem();
            this.miProp = new TelmeDor.VelretorMenuItem();
            this.miPropArchive = new TelmeDor.VelretorMenuItem();
            this.miPropRead = new TelmeDor.VelretorMenuItem();
            this.miPropHidden = new TelmeDor.VelretorMenuItem();
            this.miPropSystem = new TelmeDor.VelretorMenuItem();
            this.miEditOp2 = new TelmeDor.VelretorMenuItem();
            this.miEditOp3 = new TelmeDor.VelretorMenuItem();
            this.miEditOp4 = new TelmeDor.VelretorMenuItem();
            this.miEditOp5 = new TelmeDor.VelretorMenuItem();
            this.miEditOp6 = new TelmeDor.VelretorMenuItem();
            this.miEditOp7 = new TelmeDor.VelretorMenuItem();
            this.miEditOp8 = new TelmeDor.VelretorMenuItem();
            this.miEditOpFont = new TelmeDor.VelretorMenuItem();
            this.miSetSmall = new TelmeDor.VelretorMenuItem();
            this.miSetMiddle = new TelmeDor.VelretorMenuItem();
            this.miSetBlock = new TelmeDor.VelretorMenuItem();
            this.miSetCustom = new TelmeDor.VelretorMenuItem();
            this.miEditOpHelp = new TelmeDor.VelretorMenuItem();
            this.miSetBlockBreak = new TelmeDor.VelretorMenuItem();
            this.miEdit6 = new TelmeDor.VelretorMenuItem();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            resources.ApplyResources(this.captionBar, "captionBar");
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.velretorEditor);
            resources.ApplyResources(this.ClientPanel, "ClientPanel");
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miRunAut);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFile);
            this.mainMenuVELRETOR.MenuItems.Add(this.miEdit);
            this.mainMenuVELRETOR.MenuItems.Add(this.miInsert);
            this.mainMenuVELRETOR.MenuItems.Add(this.miNr);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSetBlockBreak);
            this.mainMenuVELRETOR.MenuItems.Add(this.miEdit7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miEdit8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miEdit9);
            // 
            // mainMenuOperation
            // 
            this.mainMenuOperation.MenuItems.Add(this.miProp);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp2);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp3);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp4);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp5);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp6);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp7);
            this.mainMenuOperation.MenuItems.Add(this.miEditOp8);
            this.mainMenuOperation.MenuItems.Add(this.miEditOpFont);
            this.mainMenuOperation.MenuItems.Add(this.miEditOpHelp);
            // 
            // velretorOpenFileDialog
            // 
            this.velretorOpenFileDialog.FileName = "";
            this.velretorOpenFileDialog.Filter = "";
            this.velretorOpenFileDialog.FilterIndex = 1;
            this.velretorOpenFileDialog.InitialDirectory = "";
            // 
            // velretorSaveFileDialog
            // 
            this.velretorSaveFileDialog.FileName = "";
            this.velretorSaveFileDialog.Filter = "";
            this.velretorSaveFileDialog.FilterIndex = 1;
            this.velretorSaveFileDialog.InitialDirectory = "";
            // 
            // velretorEditor
            // 
            resources.ApplyResources(this.velretorEditor, "velretorEditor");
            this.velretorEditor.Name = "velretorEditorNew";
            this.velretorEditor.SelectedText = "";
            this.velretorEditor.WordWrap = false;
            // 
            // miFile
            // 
            this.miFile.MenuItems.Add(this.miFileNew);
            this.miFile.MenuItems.Add(this.miFileOpen);
            this.miFile.MenuItems.Add(this.miFileSave);
            this.miFile.MenuItems.Add(this.miFileSaveas);
            resources.ApplyResources(this.miFile, "miFile");
            this.miFile.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miFile.Command += new VelretorMenuItem.tCommand(this.miFile_Command);
            // 
            // miFileNew
            // 
            resources.ApplyResources(this.miFileNew, "miFileNew");
            this.miFileNew.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miFileNew.Command += new VelretorMenuItem.tCommand(this.miFileNew_Command);
            // 
            // miFileOpen
            // 
            resources.ApplyResources(this.miFileOpen, "miFileOpen");
            this.miFileOpen.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miFileOpen.Command += new VelretorMenuItem.tCommand(this.miFileOpen_Command);
            // 
            // miFileSave
            // 
            resources.ApplyResources(this.miFileSave, "miFileSave");
            this.miFileSave.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miFileSave.Command += new VelretorMenuItem.tCommand(this.miFileSave_Command);
            // 
            // miFileSaveas
            // 
            resources.ApplyResources(this.miFileSaveas, "miFileSaveas");
            this.miFileSaveas.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miFileSaveas.Command += new VelretorMenuItem.tCommand(this.miFileSaveas_Command);
            // 
            // miEdit
            // 
            this.miEdit.MenuItems.Add(this.miEditUndo);
            this.miEdit.MenuItems.Add(this.miEditCut);
            this.miEdit.MenuItems.Add(this.miEditCopy);
            this.miEdit.MenuItems.Add(this.miEditPaste);
            this.miEdit.MenuItems.Add(this.miEditSelAll);
            this.miEdit.MenuItems.Add(this.miEditSearch);
            resources.ApplyResources(this.miEdit, "miEdit");
            this.miEdit.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miEdit.Command += new VelretorMenuItem.tCommand(this.miEdit_Command);
            // 
            // miEditUndo
            // 
            resources.ApplyResources(this.miEditUndo, "miEditUndo");
            this.miEditUndo.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miEditUndo.Command += new VelretorMenuItem.tCommand(this.miEditUndo_Command);
            // 
            // miEditCut
            // 
            resources.ApplyResources(this.miEditCut, "miEditCut");
            this.miEditCut.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miEditCut.Command += new VelretorMenuItem.tCommand(this.miEditCut_Command);
            // 
            // miEditCopy
            // 
            resources.ApplyResources(this.miEditCopy, "miEditCopy");
            this.miEditCopy.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miEditCopy.Command += new VelretorMenuItem.tCommand(this.miEditCopy_Command);
            // 
            // miEditPaste
            // 
            resources.ApplyResources(this.miEditPaste, "miEditPaste");
            this.miEditPaste.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miEditPaste.Command += new VelretorMenuItem.tCommand(this.miEditPaste_Command);
            // 
            // miEditSelAll
            // 
            resources.ApplyResources(this.miEditSelAll, "miEditSelAll");
            this.miEditSelAll.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miEditSelAll.Command += new VelretorMenuItem.tCommand(this.miEditSelAll_Command);
            // 
            // miEditSearch
            // 
            this.miEditSearch.MenuItems.Add(this.miSearchNext);
            this.miEditSearch.MenuItems.Add(this.miSearchLast);
            this.miEditSearch.MenuItems.Add(this.miSearchRepl);
            this.miEditSearch.MenuItems.Add(this.miSearchReplAll);
            this.miEditSearch.MenuItems.Add(this.miSearchCancel);
            resources.ApplyResources(this.miEditSearch, "miEditSearch");
            this.miEditSearch.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miEditSearch.Command += new VelretorMenuItem.tCommand(this.miEditSearch_Command);
            this.miEditSearch.EscapePressed += new VelretorMenuItem.tCommand(this.miEditSearch_EscapePressed);
            // 
            // miSearchNext
            // 
            resources.ApplyResources(this.miSearchNext, "miSearchNext");
            this.miSearchNext.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miSearchNext.Command += new VelretorMenuItem.tCommand(this.miSearchNext_Command);
            // 
            // miSearchLast
            // 
            resources.ApplyResources(this.miSearchLast, "miSearchLast");
            this.miSearchLast.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miSearchLast.Command += new VelretorMenuItem.tCommand(this.miSearchLast_Command);
            // 
            // miSearchRepl
            // 
            resources.ApplyResources(this.miSearchRepl, "miSearchRepl");
            this.miSearchRepl.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miSearchRepl.Command += new VelretorMenuItem.tCommand(this.miSearchRepl_Command);
            // 
            // miSearchReplAll
            // 
            resources.ApplyResources(this.miSearchReplAll, "miSearchReplAll");
            this.miSearchReplAll.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miSearchReplAll.Command += new VelretorMenuItem.tCommand(this.miSearchReplAll_Command);
            // 
            // miSearchCancel
            // 
            resources.ApplyResources(this.miSearchCancel, "miSearchCancel");
            this.miSearchCancel.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miSearchCancel.Command += new VelretorMenuItem.tCommand(this.miSearchCancel_Command);
            // 
            // miInsert
            // 
            this.miInsert.MenuItems.Add(this.miInsMix);
            this.miInsert.MenuItems.Add(this.miInsCond);
            this.miInsert.MenuItems.Add(this.miInsOpr);
            this.miInsert.MenuItems.Add(this.miInsFnc);
            this.miInsert.MenuItems.Add(this.miInsCoord);
            resources.ApplyResources(this.miInsert, "miInsert");
            this.miInsert.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miInsert.Command += new VelretorMenuItem.tCommand(this.miInsert_Command);
            // 
            // miInsMix
            // 
            this.miInsMix.MenuItems.Add(this.miInsNumber);
            this.miInsMix.MenuItems.Add(this.miInsDate);
            this.miInsMix.MenuItems.Add(this.miInsWhile);
            this.miInsMix.MenuItems.Add(this.miInsDO);
            this.miInsMix.MenuItems.Add(this.miInsEND);
            this.miInsMix.MenuItems.Add(this.miInsBprnt);
            this.miInsMix.MenuItems.Add(this.miInsDprnt);
            this.miInsMix.MenuItems.Add(this.miInsPopen);
            this.miInsMix.MenuItems.Add(this.miInsPclos);
            this.miInsMix.MenuItems.Add(this.miInsSetvn);
            resources.ApplyResources(this.miInsMix, "miInsMix");
            this.miInsMix.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miInsMix.Command += new VelretorMenuItem.tCommand(this.miInsMix_Command);
            // 
            // miInsNumber
            // 
            resources.ApplyResources(this.miInsNumber, "miInsNumber");
            this.miInsNumber.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsNumber.Command += new VelretorMenuItem.tCommand(this.miInsNumber_Command);
            // 
            // miInsDate
            // 
            resources.ApplyResources(this.miInsDate, "miInsDate");
            this.miInsDate.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsDate.Command += new VelretorMenuItem.tCommand(this.miInsDate_Command);
            // 
            // miInsWhile
            // 
            resources.ApplyResources(this.miInsWhile, "miInsWhile");
            this.miInsWhile.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsWhile.Command += new VelretorMenuItem.tCommand(this.miInsWhile_Command);
            // 
            // miInsDO
            // 
            resources.ApplyResources(this.miInsDO, "miInsDO");
            this.miInsDO.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsDO.Command += new VelretorMenuItem.tCommand(this.miInsDO_Command);
            // 
            // miInsEND
            // 
            resources.ApplyResources(this.miInsEND, "miInsEND");
            this.miInsEND.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsEND.Command += new VelretorMenuItem.tCommand(this.miInsEND_Command);
            // 
            // miInsBprnt
            // 
            resources.ApplyResources(this.miInsBprnt, "miInsBprnt");
            this.miInsBprnt.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsBprnt.Command += new VelretorMenuItem.tCommand(this.miInsBprnt_Command);
            // 
            // miInsDprnt
            // 
            resources.ApplyResources(this.miInsDprnt, "miInsDprnt");
            this.miInsDprnt.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsDprnt.Command += new VelretorMenuItem.tCommand(this.miInsDprnt_Command);
            // 
            // miInsPopen
            // 
            resources.ApplyResources(this.miInsPopen, "miInsPopen");
            this.miInsPopen.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsPopen.Command += new VelretorMenuItem.tCommand(this.miInsPopen_Command);
            // 
            // miInsPclos
            // 
            resources.ApplyResources(this.miInsPclos, "miInsPclos");
            this.miInsPclos.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsPclos.Command += new VelretorMenuItem.tCommand(this.miInsPclos_Command);
            // 
            // miInsSetvn
            // 
            resources.ApplyResources(this.miInsSetvn, "miInsSetvn");
            this.miInsSetvn.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsSetvn.Command += new VelretorMenuItem.tCommand(this.miInsSetvn_Command);
            // 
            // miInsCond
            // 
            this.miInsCond.MenuItems.Add(this.miInsIF);
            this.miInsCond.MenuItems.Add(this.miInsLT);
            this.miInsCond.MenuItems.Add(this.miInsLE);
            this.miInsCond.MenuItems.Add(this.miInsEQ);
            this.miInsCond.MenuItems.Add(this.miInsNE);
            this.miInsCond.MenuItems.Add(this.miInsGE);
            this.miInsCond.MenuItems.Add(this.miInsGT);
            this.miInsCond.MenuItems.Add(this.miInsGOTO);
            this.miInsCond.MenuItems.Add(this.miInsTHEN);
            this.miInsCond.MenuItems.Add(this.miIns10);
            resources.ApplyResources(this.miInsCond, "miInsCond");
            this.miInsCond.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miInsCond.Command += new VelretorMenuItem.tCommand(this.miInsCond_Command);
            // 
            // miInsIF
            // 
            resources.ApplyResources(this.miInsIF, "miInsIF");
            this.miInsIF.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsIF.Command += new VelretorMenuItem.tCommand(this.miInsIF_Command);
            // 
            // miInsLT
            // 
            resources.ApplyResources(this.miInsLT, "miInsLT");
            this.miInsLT.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsLT.Command += new VelretorMenuItem.tCommand(this.miInsLT_Command);
            // 
            // miInsLE
            // 
            resources.ApplyResources(this.miInsLE, "miInsLE");
            this.miInsLE.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsLE.Command += new VelretorMenuItem.tCommand(this.miInsLE_Command);
            // 
            // miInsEQ
            // 
            resources.ApplyResources(this.miInsEQ, "miInsEQ");
            this.miInsEQ.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsEQ.Command += new VelretorMenuItem.tCommand(this.miInsEQ_Command);
            // 
            // miInsNE
            // 
            resources.ApplyResources(this.miInsNE, "miInsNE");
            this.miInsNE.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsNE.Command += new VelretorMenuItem.tCommand(this.miInsNE_Command);
            // 
            // miInsGE
            // 
            resources.ApplyResources(this.miInsGE, "miInsGE");
            this.miInsGE.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsGE.Command += new VelretorMenuItem.tCommand(this.miInsGE_Command);
            // 
            // miInsGT
            // 
            resources.ApplyResources(this.miInsGT, "miInsGT");
            this.miInsGT.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsGT.Command += new VelretorMenuItem.tCommand(this.miInsGT_Command);
            // 
            // miInsGOTO
            // 
            resources.ApplyResources(this.miInsGOTO, "miInsGOTO");
            this.miInsGOTO.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsGOTO.Command += new VelretorMenuItem.tCommand(this.miInsGOTO_Command);
            // 
            // miInsTHEN
            // 
            resources.ApplyResources(this.miInsTHEN, "miInsTHEN");
            this.miInsTHEN.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsTHEN.Command += new VelretorMenuItem.tCommand(this.miInsTHEN_Command);
            // 
            // miIns10
            // 
            resources.ApplyResources(this.miIns10, "miIns10");
            this.miIns10.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miIns10.Command += new VelretorMenuItem.tCommand(this.miIns10_Command);
            // 
            // miInsOpr
            // 
            this.miInsOpr.MenuItems.Add(this.miInsABS);
            this.miInsOpr.MenuItems.Add(this.miInsBIN);
            this.miInsOpr.MenuItems.Add(this.miInsBCD);
            this.miInsOpr.MenuItems.Add(this.miInsFIX);
            this.miInsOpr.MenuItems.Add(this.miInsFUP);
            this.miInsOpr.MenuItems.Add(this.miInsNOT);
            this.miInsOpr.MenuItems.Add(this.miInsOR);
            this.miInsOpr.MenuItems.Add(this.miInsXOR);
            this.miInsOpr.MenuItems.Add(this.miInsAND);
            this.miInsOpr.MenuItems.Add(this.miInsMOD);
            resources.ApplyResources(this.miInsOpr, "miInsOpr");
            this.miInsOpr.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miInsOpr.Command += new VelretorMenuItem.tCommand(this.miInsOpr_Command);
            // 
            // miInsABS
            // 
            resources.ApplyResources(this.miInsABS, "miInsABS");
            this.miInsABS.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsABS.Command += new VelretorMenuItem.tCommand(this.miInsABS_Command);
            // 
            // miInsBIN
            // 
            resources.ApplyResources(this.miInsBIN, "miInsBIN");
            this.miInsBIN.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsBIN.Command += new VelretorMenuItem.tCommand(this.miInsBIN_Command);
            // 
            // miInsBCD
            // 
            resources.ApplyResources(this.miInsBCD, "miInsBCD");
            this.miInsBCD.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsBCD.Command += new VelretorMenuItem.tCommand(this.miInsBCD_Command);
            // 
            // miInsFIX
            // 
            resources.ApplyResources(this.miInsFIX, "miInsFIX");
            this.miInsFIX.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsFIX.Command += new VelretorMenuItem.tCommand(this.miInsFIX_Command);
            // 
            // miInsFUP
            // 
            resources.ApplyResources(this.miInsFUP, "miInsFUP");
            this.miInsFUP.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsFUP.Command += new VelretorMenuItem.tCommand(this.miInsFUP_Command);
            // 
            // miInsNOT
            // 
            resources.ApplyResources(this.miInsNOT, "miInsNOT");
            this.miInsNOT.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsNOT.Command += new VelretorMenuItem.tCommand(this.miInsNOT_Command);
            // 
            // miInsOR
            // 
            resources.ApplyResources(this.miInsOR, "miInsOR");
            this.miInsOR.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsOR.Command += new VelretorMenuItem.tCommand(this.miInsOR_Command);
            // 
            // miInsXOR
            // 
            resources.ApplyResources(this.miInsXOR, "miInsXOR");
            this.miInsXOR.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsXOR.Command += new VelretorMenuItem.tCommand(this.miInsXOR_Command);
            // 
            // miInsAND
            // 
            resources.ApplyResources(this.miInsAND, "miInsAND");
            this.miInsAND.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsAND.Command += new VelretorMenuItem.tCommand(this.miInsAND_Command);
            // 
            // miInsMOD
            // 
            resources.ApplyResources(this.miInsMOD, "miInsMOD");
            this.miInsMOD.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsMOD.Command += new VelretorMenuItem.tCommand(this.miInsMOD_Command);
            // 
            // miInsFnc
            // 
            this.miInsFnc.MenuItems.Add(this.miInsSIN);
            this.miInsFnc.MenuItems.Add(this.miInsCOS);
            this.miInsFnc.MenuItems.Add(this.miInsTAN);
            this.miInsFnc.MenuItems.Add(this.miInsEXP);
            this.miInsFnc.MenuItems.Add(this.miInsASIN);
            this.miInsFnc.MenuItems.Add(this.miInsACOS);
            this.miInsFnc.MenuItems.Add(this.miInsATAN);
            this.miInsFnc.MenuItems.Add(this.miInsLN);
            this.miInsFnc.MenuItems.Add(this.miInsSQRT);
            resources.ApplyResources(this.miInsFnc, "miInsFnc");
            this.miInsFnc.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miInsFnc.Command += new VelretorMenuItem.tCommand(this.miInsFnc_Command);
            // 
            // miInsSIN
            // 
            resources.ApplyResources(this.miInsSIN, "miInsSIN");
            this.miInsSIN.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsSIN.Command += new VelretorMenuItem.tCommand(this.miInsSIN_Command);
            // 
            // miInsCOS
            // 
            resources.ApplyResources(this.miInsCOS, "miInsCOS");
            this.miInsCOS.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsCOS.Command += new VelretorMenuItem.tCommand(this.miInsCOS_Command);
            // 
            // miInsTAN
            // 
            resources.ApplyResources(this.miInsTAN, "miInsTAN");
            this.miInsTAN.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsTAN.Command += new VelretorMenuItem.tCommand(this.miInsTAN_Command);
            // 
            // miInsEXP
            // 
            resources.ApplyResources(this.miInsEXP, "miInsEXP");
            this.miInsEXP.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsEXP.Command += new VelretorMenuItem.tCommand(this.miInsEXP_Command);
            // 
            // miInsASIN
            // 
            resources.ApplyResources(this.miInsASIN, "miInsASIN");
            this.miInsASIN.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsASIN.Command += new VelretorMenuItem.tCommand(this.miInsASIN_Command);
            // 
            // miInsACOS
            // 
            resources.ApplyResources(this.miInsACOS, "miInsACOS");
            this.miInsACOS.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsACOS.Command += new VelretorMenuItem.tCommand(this.miInsACOS_Command);
            // 
            // miInsATAN
            // 
            resources.ApplyResources(this.miInsATAN, "miInsATAN");
            this.miInsATAN.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsATAN.Command += new VelretorMenuItem.tCommand(this.miInsATAN_Command);
            // 
            // miInsLN
            // 
            resources.ApplyResources(this.miInsLN, "miInsLN");
            this.miInsLN.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsLN.Command += new VelretorMenuItem.tCommand(this.miInsLN_Command);
            // 
            // miInsSQRT
            // 
            resources.ApplyResources(this.miInsSQRT, "miInsSQRT");
            this.miInsSQRT.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsSQRT.Command += new VelretorMenuItem.tCommand(this.miInsSQRT_Command);
            // 
            // miInsCoord
            // 
            resources.ApplyResources(this.miInsCoord, "miInsCoord");
            this.miInsCoord.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miInsCoord.Command += new VelretorMenuItem.tCommand(this.miInsCoord_Command);
            // 
            // miNr
            // 
            this.miNr.MenuItems.Add(this.miNrRenum);
            this.miNr.MenuItems.Add(this.miNrCancel);
            this.miNr.MenuItems.Add(this.miNr2);
            this.miNr.MenuItems.Add(this.miNr3);
            this.miNr.MenuItems.Add(this.miNrAuto);
            resources.ApplyResources(this.miNr, "miNr");
            this.miNr.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miNr.Command += new VelretorMenuItem.tCommand(this.miNr_Command);
            // 
            // miNrRenum
            // 
            resources.ApplyResources(this.miNrRenum, "miNrRenum");
            this.miNrRenum.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miNrRenum.Command += new VelretorMenuItem.tCommand(this.miNrRenum_Command);
            // 
            // miNrCancel
            // 
            resources.ApplyResources(this.miNrCancel, "miNrCancel");
            this.miNrCancel.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miNrCancel.Command += new VelretorMenuItem.tCommand(this.miNrCancel_Command);
            // 
            // miNr2
            // 
            resources.ApplyResources(this.miNr2, "miNr2");
            this.miNr2.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miNr3
            // 
            resources.ApplyResources(this.miNr3, "miNr3");
            this.miNr3.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miNrAuto
            // 
            resources.ApplyResources(this.miNrAuto, "miNrAuto");
            this.miNrAuto.Type = VelretorMenuItem.tItemMode.CHECKED;
            this.miNrAuto.Command += new VelretorMenuItem.tCommand(this.miNrAuto_Command);
            // 
            // miRunAut
            // 
            resources.ApplyResources(this.miRunAut, "miRunAut");
            this.miRunAut.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miRunAut.Command += new VelretorMenuItem.tCommand(this.miRunAut_Command);
            // 
            // miEdit7
            // 
            resources.ApplyResources(this.miEdit7, "miEdit7");
            this.miEdit7.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEdit8
            // 
            resources.ApplyResources(this.miEdit8, "miEdit8");
            this.miEdit8.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEdit9
            // 
            resources.ApplyResources(this.miEdit9, "miEdit9");
            this.miEdit9.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miProp
            // 
            this.miProp.MenuItems.Add(this.miPropArchive);
            this.miProp.MenuItems.Add(this.miPropRead);
            this.miProp.MenuItems.Add(this.miPropHidden);
            this.miProp.MenuItems.Add(this.miPropSystem);
            resources.ApplyResources(this.miProp, "miProp");
            this.miProp.Type = VelretorMenuItem.tItemMode.HEADER;
            // 
            // miPropArchive
            // 
            resources.ApplyResources(this.miPropArchive, "miPropArchive");
            this.miPropArchive.Type = VelretorMenuItem.tItemMode.CHECKED;
            this.miPropArchive.Command += new VelretorMenuItem.tCommand(this.miPropArchive_Command);
            // 
            // miPropRead
            // 
            resources.ApplyResources(this.miPropRead, "miPropRead");
            this.miPropRead.Type = VelretorMenuItem.tItemMode.CHECKED;
            this.miPropRead.Command += new VelretorMenuItem.tCommand(this.miPropRead_Command);
            // 
            // miPropHidden
            // 
            resources.ApplyResources(this.miPropHidden, "miPropHidden");
            this.miPropHidden.Type = VelretorMenuItem.tItemMode.CHECKED;
            this.miPropHidden.Command += new VelretorMenuItem.tCommand(this.miPropHidden_Command);
            // 
            // miPropSystem
            // 
            resources.ApplyResources(this.miPropSystem, "miPropSystem");
            this.miPropSystem.Type = VelretorMenuItem.tItemMode.CHECKED;
            this.miPropSystem.Command += new VelretorMenuItem.tCommand(this.miPropSystem_Command);
            // 
            // miEditOp2
            // 
            resources.ApplyResources(this.miEditOp2, "miEditOp2");
            this.miEditOp2.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEditOp3
            // 
            resources.ApplyResources(this.miEditOp3, "miEditOp3");
            this.miEditOp3.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEditOp4
            // 
            resources.ApplyResources(this.miEditOp4, "miEditOp4");
            this.miEditOp4.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEditOp5
            // 
            resources.ApplyResources(this.miEditOp5, "miEditOp5");
            this.miEditOp5.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEditOp6
            // 
            resources.ApplyResources(this.miEditOp6, "miEditOp6");
            this.miEditOp6.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEditOp7
            // 
            resources.ApplyResources(this.miEditOp7, "miEditOp7");
            this.miEditOp7.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEditOp8
            // 
            resources.ApplyResources(this.miEditOp8, "miEditOp8");
            this.miEditOp8.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // miEditOpFont
            // 
            this.miEditOpFont.MenuItems.Add(this.miSetSmall);
            this.miEditOpFont.MenuItems.Add(this.miSetMiddle);
            this.miEditOpFont.MenuItems.Add(this.miSetBlock);
            this.miEditOpFont.MenuItems.Add(this.miSetCustom);
            resources.ApplyResources(this.miEditOpFont, "miEditOpFont");
            this.miEditOpFont.Type = VelretorMenuItem.tItemMode.HEADER;
            this.miEditOpFont.Command += new VelretorMenuItem.tCommand(this.miEditOpFont_Command);
            // 
            // miSetSmall
            // 
            this.miSetSmall.Checked = true;
            resources.ApplyResources(this.miSetSmall, "miSetSmall");
            this.miSetSmall.Type = VelretorMenuItem.tItemMode.CHECKSET;
            this.miSetSmall.Command += new VelretorMenuItem.tCommand(this.miSetSmall_Command);
            // 
            // miSetMiddle
            // 
            resources.ApplyResources(this.miSetMiddle, "miSetMiddle");
            this.miSetMiddle.Type = VelretorMenuItem.tItemMode.CHECKSET;
            this.miSetMiddle.Command += new VelretorMenuItem.tCommand(this.miSetMiddle_Command);
            // 
            // miSetBlock
            // 
            resources.ApplyResources(this.miSetBlock, "miSetBlock");
            this.miSetBlock.Type = VelretorMenuItem.tItemMode.CHECKSET;
            this.miSetBlock.Command += new VelretorMenuItem.tCommand(this.miSetBlock_Command);
            // 
            // miSetCustom
            // 
            resources.ApplyResources(this.miSetCustom, "miSetCustom");
            this.miSetCustom.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miSetCustom.Command += new VelretorMenuItem.tCommand(this.miSetCustom_Command);
            // 
            // miEditOpHelp
            // 
            resources.ApplyResources(this.miEditOpHelp, "miEditOpHelp");
            this.miEditOpHelp.Type = VelretorMenuItem.tItemMode.LABEL;
            this.miEditOpHelp.Command += new VelretorMenuItem.tCommand(this.miEditOpHelp_Command);
            // 
            // miSetBlockBreak
            // 
            resources.ApplyResources(this.miSetBlockBreak, "miSetBlockBreak");
            this.miSetBlockBreak.Type = VelretorMenuItem.tItemMode.CHECKED;
            this.miSetBlockBreak.Command += new VelretorMenuItem.tCommand(this.miSetBlockBreak_Command);
            // 
            // miEdit6
            // 
            resources.ApplyResources(this.miEdit6, "miEdit6");
            this.miEdit6.Type = VelretorMenuItem.tItemMode.LABEL;
            // 
            // BigEditorWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.ClientSizeMain = new System.Drawing.Size(394, 239);
            this.Name = "EditorWnd";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
