/*
 * Hosts a text editor for program files on top of a VELRETOREditor control, with softkey menus for
 * files, editing, search and replace, keyword insertion, line numbering, file attributes and
 * display options. The file being edited is named by the Comment property. Its setter, the first
 * OnPaint, and the open, drop and New handlers all go through SetOpenFile, which loads the file
 * and keeps fileName, the caption and the attribute checks in step. Before the editor writes a
 * file, saving passes through checks on security level, access-protection flags, extension, the
 * read-only flag and SaveVerify's location and attribute rules. Replace, replace-all and
 * renumbering each hand a SearchEditorClass built with this window to a background thread, and
 * VisibleSearchStart disables the menus first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Parameters;
using TelmeDor;

namespace CalraDor
{
	/// <summary>
	/// Subclasses supply the channel-specific parts. SetProgramName, SetAxisCoordPaste and
	/// GetFullAxisName do nothing here, and GetToffsetCom and velretorEditor_EventClickStatus are
	/// virtual as well.
	/// </summary>
	public class EditorWnd : TouchForm
	{
		/// <summary>
		/// Stays true until the first OnPaint, which then loads the file named by Comment. Together
		/// with bLoad it makes the Comment setter wait until the form has loaded and painted once.
		/// OnHandleDestroyed sets it back to true, so a recreated handle loads the file again on
		/// its next first paint.
		/// </summary>
		private bool bFirstPaint = true;
		/// <summary>
		/// Set at the end of OnLoad and cleared in OnHandleDestroyed. The Comment setter reloads
		/// the file only while this is true and bFirstPaint is false.
		/// </summary>
		private bool bLoad;
		/// <summary>
		/// The channel index passed to SetProgramName when the Run item fires. A click on a
		/// per-channel submenu entry sets it, and OnLoad resets it to 0 when a softkey form exists.
		/// </summary>
		private int iChannelNr;
		/// <summary>
		/// Holds one slot per configured channel; the constructor fills every slot with null.
		/// OnLoad creates items only for channels marked Used, so unused slots stay null.
		/// </summary>
		private List<VelretorMenuItem> miListAut;
		/// <summary>
		/// The File item's text from the designer, captured before EditorForMDI can overwrite it,
		/// and restored when MDI mode is switched off.
		/// </summary>
		private string strOldName = "";
		/// <summary>
		/// Caption prefix, "MDI " in MDI mode and empty otherwise. Most caption updates in this
		/// class put it in front of the editor caption.
		/// </summary>
		private string strMDI = "";
		private RenumberForm fRenumber;
		/// <summary>
		/// The thread running searchClass for replace-all and renumbering. Before a new job starts,
		/// the old thread is aborted and a new one is created for the new job.
		/// </summary>
		private Thread tSearch;
		/// <summary>
		/// The current long replace-all or renumbering job. Setting its WorkBreak flag asks it to
		/// stop; this happens on closing, on cancel, when the handle is destroyed, and before a new
		/// job replaces it.
		/// </summary>
		private SearchEditorClass searchClass;
		/// <summary>
		/// Signature of the save-status notification: an identifier and a message text. Every call
		/// in this class passes 125 as the identifier.
		/// </summary>
		protected delegate void EventSaveChangeDelegate(int identifier, string saveFilename);
		/// <summary>
		/// Backing delegate for EventSaveChange. The add and remove accessors combine into it, and
		/// EventSaveChangeFire invokes it only when at least one handler is attached.
		/// </summary>
		private EventSaveChangeDelegate _save;
		private bool MyVelretorENa;
		/// <summary>
		/// Shared by all editor windows. miEnCommFromT_Command writes it, and OnActivated copies it
		/// back into each window's menu check, so a change made in one window shows in the others
		/// the next time they are activated.
		/// </summary>
		public static bool EnabledTcommentFromTValue = false;
		/// <summary>
		/// The attribute bits SaveVerify considers on an existing file. Any other attribute the
		/// file carries is masked off before it is compared with secFileAttrib.
		/// </summary>
		private static FileAttributes secFileAttribMax = FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System | FileAttributes.Archive | FileAttributes.Normal | FileAttributes.Compressed;

		private bool bEditorForMDI;
		/// <summary>
		/// Direction of the last search, true for backward. The replace paths and
		/// PerformSetSelectedText read it so they continue in the same direction.
		/// </summary>
		private bool searchPrev;
		/// <summary>
		/// Last state applied by EnableButton. It lets repeated key events skip re-enabling the
		/// search items and refreshing the softkey text when nothing has changed.
		/// </summary>
		private bool bEnableMI;
		/// <summary>
		/// True right after a file is opened or saved successfully; the first text change clears
		/// it. miFileSave_Command does nothing while it is true. In MDI mode the first change after
		/// an open triggers an immediate SaveFile call.
		/// </summary>
		private bool bNoSaved;
		/// <summary>
		/// Last window size handled by OnResize. Resize events that leave width and height
		/// unchanged are ignored.
		/// </summary>
		private int oldwidth;
		private int oldheight;
		/// <summary>
		/// Attributes an existing file may carry and still be written at the current security
		/// level. SetSecurity computes it.
		/// </summary>
		private FileAttributes secFileAttrib;

		/// <summary>
		/// Delegate types for the public fields below. The constructor binds the fields to the
		/// Perform* methods, and OnClosed sets them all to null.
		/// </summary>
		public delegate char GetCharDelegate(int index);
		public delegate int GetIndexofDelegate(string text, int start);
		public delegate int GetIndexofLastDelegate(string text, int start);
		public delegate string GetSelectedTextDelegate();
		public delegate void SearchReadyDelegate();
		public delegate void SetMessageDelegate(string text);
		public delegate void SetSelectPropDelegate(int start, int length);
		public delegate void SetSelectedTextDelegate(string text);

		public SearchReadyDelegate SearchReady;
		public SetSelectedTextDelegate SetSelectedText;
		public GetSelectedTextDelegate GetSelectedText;
		public GetIndexofDelegate GetIndexOfPrev;
		public GetIndexofLastDelegate GetLastIndexOf;
		public SetSelectPropDelegate SetSelectProp;
		public SetMessageDelegate SetMessage;
		public GetCharDelegate GetChar;

		private VELRETORFontDialog velretorFontDialog;
		private FileDialogOpenNew velretorOpenFileDialog;
		private FileDialogSaveNew velretorSaveFileDialog;
		private VELRETOREditor velretorEditor;
		protected VelretorMenuItem miFile;
		protected VelretorMenuItem miFileNew;
		protected VelretorMenuItem miFileOpen;
		protected VelretorMenuItem miFileSave;
		protected VelretorMenuItem miFileSaveas;
		protected VelretorMenuItem miEdit;
		protected VelretorMenuItem miEditUndo;
		protected VelretorMenuItem miEditCut;
		protected VelretorMenuItem miEditCopy;
		protected VelretorMenuItem miEditPaste;
		protected VelretorMenuItem miEditSelAll;
		protected VelretorMenuItem miEdit6;
		protected VelretorMenuItem miEditSelLine;
		protected VelretorMenuItem miEditSearch;
		protected VelretorMenuItem miWizard;
		protected VelretorMenuItem miSearchNext;
		protected VelretorMenuItem miSearchLast;
		protected VelretorMenuItem miSearchRepl;
		protected VelretorMenuItem miSearchReplAll;
		protected VelretorMenuItem miSearchCancel;
		protected VelretorMenuItem miSearchCRLF;
		protected VelretorMenuItem miSearchCRLFrepl;
		protected VelretorMenuItem miInsert;
		protected VelretorMenuItem miInsMix;
		protected VelretorMenuItem miInsNumber;
		protected VelretorMenuItem miInsDate;
		protected VelretorMenuItem miInsWhile;
		protected VelretorMenuItem miInsDO;
		protected VelretorMenuItem miInsEND;
		protected VelretorMenuItem miInsBprnt;
		protected VelretorMenuItem miInsDprnt;
		protected VelretorMenuItem miInsPopen;
		protected VelretorMenuItem miInsPclos;
		protected VelretorMenuItem miInsSetvn;
		protected VelretorMenuItem miInsCond;
		protected VelretorMenuItem miInsIF;
		protected VelretorMenuItem miInsLT;
		protected VelretorMenuItem miInsLE;
		protected VelretorMenuItem miInsEQ;
		protected VelretorMenuItem miInsNE;
		protected VelretorMenuItem miInsGE;
		protected VelretorMenuItem miInsGT;
		protected VelretorMenuItem miInsGOTO;
		protected VelretorMenuItem miInsTHEN;
		protected VelretorMenuItem miIns10;
		protected VelretorMenuItem miInsOpr;
		protected VelretorMenuItem miInsABS;
		protected VelretorMenuItem miInsBIN;
		protected VelretorMenuItem miInsBCD;
		protected VelretorMenuItem miInsFIX;
		protected VelretorMenuItem miInsFUP;
		protected VelretorMenuItem miInsNOT;
		protected VelretorMenuItem miInsOR;
		protected VelretorMenuItem miInsXOR;
		protected VelretorMenuItem miInsAND;
		protected VelretorMenuItem miInsMOD;
		protected VelretorMenuItem miInsFnc;
		protected VelretorMenuItem miInsSIN;
		protected VelretorMenuItem miInsCOS;
		protected VelretorMenuItem miInsTAN;
		protected VelretorMenuItem miInsEXP;
		protected VelretorMenuItem miInsASIN;
		protected VelretorMenuItem miInsACOS;
		protected VelretorMenuItem miInsATAN;
		protected VelretorMenuItem miInsLN;
		protected VelretorMenuItem miInsSQRT;
		protected VelretorMenuItem miInsCoord;
		protected VelretorMenuItem miNr;
		protected VelretorMenuItem miNrRenum;
		protected VelretorMenuItem miNrCancel;
		protected VelretorMenuItem miNr2;
		protected VelretorMenuItem miNr3;
		protected VelretorMenuItem miNrAuto;
		protected VelretorMenuItem miRunAut;
		protected VelretorMenuItem miEdit7;
		protected VelretorMenuItem miEdit8;
		protected VelretorMenuItem miProp;
		protected VelretorMenuItem miEditOp2;
		protected VelretorMenuItem miEditOp3;
		protected VelretorMenuItem miEditOp4;
		protected VelretorMenuItem miEditOp5;
		protected VelretorMenuItem miEditOp6;
		protected VelretorMenuItem miEditOp7;
		protected VelretorMenuItem miEditOp8;
		protected VelretorMenuItem miEditOpFont;
		protected VelretorMenuItem miEditOpHelp;
		protected VelretorMenuItem miSetSmall;
		protected VelretorMenuItem miSetMiddle;
		protected VelretorMenuItem miSetBlock;
		protected VelretorMenuItem miSetCustom;
		protected VelretorMenuItem miSetBlockBreak;
		protected VelretorMenuItem miWizardOn;
		protected VelretorMenuItem miWizardAutSize;
		protected VelretorMenuItem miScriptErrorSupressed;
		private IContainer components;
		protected VelretorMenuItem miPropArchive;
		protected VelretorMenuItem miPropRead;
		protected VelretorMenuItem miPropHidden;
		protected VelretorMenuItem miPropSystem;
		protected VelretorMenuItem miEditComm;
		protected VelretorMenuItem miEditCommUn;
		protected VelretorMenuItem miEnCommFromT;

		/// <summary>
		/// The search bar: two labels and two input boxes along the bottom edge. They are created
		/// once but sit in ClientPanel only while SearchEnable(true) is in effect.
		/// </summary>
		private Label labelWhat = new Label();
		private Label labelWhereto = new Label();
		private NumericTextBox textBoxWhat = new NumericTextBox();
		private NumericTextBox textBoxWhereto = new NumericTextBox();
		/// <summary>
		/// Path of the file in the editor, empty for an unnamed buffer. The save handlers keep the
		/// previous value in a local and restore it when a save is refused or fails.
		/// </summary>
		private string fileName = "";
		/// <summary>
		/// Security level at which saving is switched off entirely. SetSecurity compares the given
		/// level against it.
		/// </summary>
		private int securityMax = 5;
		/// <summary>
		/// Current security level. It selects the attribute rules in SetSecurity, the location
		/// rules in SaveVerify and which attribute toggles are allowed.
		/// </summary>
		private int securityValue = 5;
		/// <summary>
		/// Cleared by SetSecurity when the level reaches securityMax. Save and Save As then refuse
		/// with a message instead of writing.
		/// </summary>
		private bool enableSave = true;
		/// <summary>
		/// Folder prefix that SaveVerify accepts at any security level.
		/// </summary>
		private string strWritePath = Config.PathProgramPrimaryName;
		/// <summary>
		/// Axis names per channel, handed to the coordinate dialog. GetFullAxisName fills them in
		/// subclasses. OnHandleDestroyed sets them to null, and miInsCoord_Command recreates them
		/// when needed.
		/// </summary>
		protected List<List<AxisNameSelect>> chAxisNameSelectList = new List<List<AxisNameSelect>>();
		protected List<string> chNameList = new List<string>();
		/// <summary>
		/// Font size for the middle setting. The small and large settings are 3 points below and
		/// above it, so 10, 13 and 16.
		/// </summary>
		private float defaultSize = 13f;

		/// <summary>
		/// Lets subclasses subscribe to save results. The messages are raised for successful saves,
		/// failed saves and refusals for missing authorization.
		/// </summary>
		protected event EventSaveChangeDelegate EventSaveChange
		{
			add
			{
				this._save += value;
			}
			remove
			{
				this._save -= value;
			}
		}

		private void EventSaveChangeFire(int identifier, string saveFilename)
		{
			if (this._save != null)
			{
				this._save(identifier, saveFilename);
			}
		}

		/// <summary>
		/// Sets up the editor window in order: designer controls first, then the delegate bindings,
		/// the search bar, event wiring, dialog filters, colours and the option-dependent wizard
		/// menu.
		/// </summary>
		public EditorWnd()
		{
			// Must run first, because it creates the editor, the dialogs and every menu item that
			// the rest of the constructor uses.
			this.InitializeComponent();
			base.SetMultiChannel = false;
			base.AutoDrawCaption = false;
			this.FormClass = FormClassEnum.EDITOR;
			this.captionBar.MoveBtnVisible = true;
			this.strOldName = this.miFile.Text;
			// Binds the public delegates to this window's Perform* methods, which read or change
			// the editor's text and selection.
			this.SearchReady = new SearchReadyDelegate(this.PerformSearchReady);
			this.GetSelectedText = new GetSelectedTextDelegate(this.PerformGetSelectedText);
			this.SetSelectedText = new SetSelectedTextDelegate(this.PerformSetSelectedText);
			this.GetIndexOfPrev = new GetIndexofDelegate(this.PerformGetIndexof);
			this.GetLastIndexOf = new GetIndexofLastDelegate(this.PerformGetLastIndexOf);
			this.SetSelectProp = new SetSelectPropDelegate(this.PerformSetSelectProp);
			this.SetMessage = new SetMessageDelegate(this.PerformSetMessage);
			this.GetChar = new GetCharDelegate(this.PerformGetChar);
			this.labelWhat.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
			this.labelWhereto.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
			this.textBoxWhat.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
			this.textBoxWhereto.Font = new Font(Config.FontNameForm, 10f, Config.FontStyleText);
			// The search bar is placed along the bottom edge of the client area, with "what" at
			// the left and "where to" at the right, each box 80 by 23 pixels. OnResize recomputes
			// the same positions whenever the size changes.
			this.labelWhat.Bounds = new Rectangle(2, base.ClientSizeMain.Height - this.textBoxWhat.Height, 100, this.textBoxWhat.Height);
			this.labelWhereto.Bounds = new Rectangle(this.textBoxWhereto.Location.X - this.labelWhereto.Width, base.ClientSizeMain.Height - this.textBoxWhat.Height, 100, this.textBoxWhat.Height);
			this.labelWhat.Text = ResourceMain.EditorReplaceWhat;
			this.labelWhereto.Text = ResourceMain.EditorReplaceWhereto;
			this.textBoxWhat.Bounds = new Rectangle(this.labelWhat.Location.X + this.labelWhat.Width, base.ClientSizeMain.Height - this.textBoxWhat.Height - 2, 80, 23);
			this.textBoxWhereto.Bounds = new Rectangle(base.ClientSizeMain.Width - 80 - 2, base.ClientSizeMain.Height - this.textBoxWhat.Height - 2, 80, 23);
			this.textBoxWhat.AllEnabled = true;
			this.textBoxWhereto.AllEnabled = true;
			this.textBoxWhat.Name = "textBoxWhat";
			this.textBoxWhereto.Name = "textBoxWhereto";
			this.textBoxWhat.KeyPress += new KeyPressEventHandler(this.textBoxWhat_KeyPress);
			this.textBoxWhat.KeyDown += new KeyEventHandler(this.textBoxWhat_KeyDown);
			this.textBoxWhat.KeyUp += new KeyEventHandler(this.textBoxWhat_KeyUp);
			this.textBoxWhereto.KeyDown += new KeyEventHandler(this.textBoxWhereto_KeyDown);
			this.textBoxWhereto.KeyUp += new KeyEventHandler(this.textBoxWhereto_KeyUp);
			this.velretorFontDialog = new VELRETORFontDialog(this);
			this.velretorOpenFileDialog.SetParentForm(this);
			this.velretorSaveFileDialog.SetParentForm(this);
			// These editor events drive the caption and save state, the softkey menu, click-status
			// actions and the macro and turning-cycle dialogs. OnClosed detaches the first three
			// again.
			this.velretorEditor.EventTextChanged += new EventHandler(velretorEditor_EventTextChanged);
			this.velretorEditor.EventClickStatus += new EventHandler(velretorEditor_EventClickStatus);
			this.velretorEditor.KeyDown += new KeyEventHandler(velretorEditor_KeyDown);
			this.velretorEditor.EventSelectionChanged += new VELRETOREditor.EventSelChangedDelegate(velretorEditor_EventSelectionChanged);
			this.velretorEditor.MacroEditorEvent += new VELRETOREditor.MacroEditorDelagate(velretorEditor_MacroEditorEvent);
			base.EventFirstActivated += new VELRETORFormPanel.EventFirstActivatedDelegate(EditorWnd_EventFirstActivated);
			this.velretorEditor.TurningCycleEvent += new VELRETOREditor.delTurningCycleDlg(VelretorEditor_TurningCycleEvent1);
			this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
			this.fileName = "";
			// One null slot per configured channel. OnLoad later fills the slots of used channels
			// with Run submenu items.
			this.miListAut = new List<VelretorMenuItem>();
			for (int i = 0; i < Config.NumberOfChannels; i++)
			{
				this.miListAut.Add(null);
			}
			this.miSetBlockBreak.Checked = this.velretorEditor.WordWrap;
			// Ticks whichever of the three preset sizes equals the current form font. With
			// defaultSize 13, a 13-point font ticks only the middle item.
			if (this.miSetSmall != null)
			{
				this.miSetSmall.Checked = (base.Font.Size == this.defaultSize - 3f);
				this.miSetMiddle.Checked = (base.Font.Size == this.defaultSize);
				this.miSetBlock.Checked = (base.Font.Size == this.defaultSize + 3f);
			}
			this.miSearchCRLF.Text = ResourceMain.EditorLooking + " " + ResourceMain.EditorCRLF;
			this.miSearchCRLFrepl.Text = ResourceMain.EditorLookingChange + " " + ResourceMain.EditorCRLF;
			base.ServiceWindow = true;
			base.SendShowKeyboardVisible = true;
			this.velretorOpenFileDialog.FileName = "";
			// Filter order matters: the save handlers map FilterIndex 1, 2 and 3 to .prg,
			// .velretor and .txt. The open dialog has an extra all-files entry at the end.
			this.velretorOpenFileDialog.Filter = CommonText.TextFilesFilterPrg + "|" + CommonText.TextFilesFilterVelretor + "|" + CommonText.TextFilesFilterTxt + "|" + CommonText.TextFilesFilterAll;
			this.velretorSaveFileDialog.FileName = "";
			this.velretorSaveFileDialog.Filter = CommonText.TextFilesFilterPrg + "|" + CommonText.TextFilesFilterVelretor + "|" + CommonText.TextFilesFilterTxt;
			this.SetMyFormStyle();
			// When the option setting and the presence of miWizard in the main menu disagree and
			// the option is off, the two wizard toggles are replaced by two empty items. Any
			// exception during this adjustment is ignored.
			try
			{
				if (Config.EnabledMyNCThtml != this.mainMenuVELRETOR.MenuItems.Contains(this.miWizard))
				{
					if (!Config.EnabledMyNCThtml)
					{
						this.mainMenuVELRETOR.MenuItems.Remove(this.miWizardOn);
						this.mainMenuVELRETOR.MenuItems.Remove(this.miWizardAutSize);
						this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
						this.mainMenuVELRETOR.MenuItems.Add(new VelretorMenuItem());
					}
				}
			}
			catch
			{
			}
			// Error suppression can be toggled only when the option is enabled. The three checks
			// below are loaded from the registry only in that case, so they otherwise keep their
			// defaults.
			this.miScriptErrorSupressed.Enabled = Config.EnabledMyNCThtml;
			if (Config.EnabledMyNCThtml)
			{
				// Restores the saved wizard state. The check is applied to the editor only after
				// the option test below.
				this.miWizardOn.Checked = this.ReadRegistry("WizardOn");
				// The wizard is only switched on when the option check passes. MyVelretorENa
				// remembers that, so later toggles respect it.
				if (AlnoTo.Common.State.CheckOption(10, 12, -1))
				{
					this.velretorEditor.WizardOn = this.miWizardOn.Checked;
					this.MyVelretorENa = true;
				}
				else
				{
					this.velretorEditor.WizardOn = false;
					this.MyVelretorENa = false;
				}
				this.miWizardAutSize.Checked = this.ReadRegistry("WizardAutSize");
				this.velretorEditor.WizardAutSize = this.miWizardAutSize.Checked;
				this.miScriptErrorSupressed.Checked = this.ReadRegistry("ScriptErrorSupressed");
				this.velretorEditor.ScriptErrorSupressed = this.miScriptErrorSupressed.Checked;
			}
		}

		/// <summary>
		/// Reads the string value "Checked" from the subkey named regkey under
		/// Config.RegistryPathName. It returns true only for the exact string "true". A missing
		/// key, a missing value, any other text, or any exception (including a value of another
		/// type that fails the string cast) gives false. ChangeRegistry writes the matching values.
		/// </summary>
		private bool ReadRegistry(string regkey)
		{
			try
			{
				Microsoft.Win32.RegistryKey keyOnly = Config.RkeyMain.OpenSubKey(Config.RegistryPathName + "\\" + regkey);
				if (keyOnly != null)
				{
					string checkedValue = (string)keyOnly.GetValue("Checked");
					keyOnly.Close();
					if (checkedValue == "true")
					{
						return true;
					}
				}
			}
			catch (System.Exception exception)
			{
				string message = exception.Message;
			}
			return false;
		}

		/// <summary>
		/// Shows the turning-cycle form modally, seeded with the editor's input string. Whatever
		/// the form leaves in OutString becomes the result returned to the editor.
		/// </summary>
		private string VelretorEditor_TurningCycleEvent1(int code, string iInput)
		{
			G76Form g76Form = new G76Form();
			g76Form.Inputstring = iInput;
			g76Form.ShowDialog();
			return g76Form.OutString;
		}

		/// <summary>
		/// Opens the macro editor for the given input and URL and returns its result to the editor.
		/// </summary>
		private string velretorEditor_MacroEditorEvent(string iInputString, string iUrl)
		{
			MacroEditorWnd MacroEditor = new MacroEditorWnd();
			return MacroEditor.ShowFromEditor(iInputString, iUrl);
		}

		/// <summary>
		/// This override has no body, so the base class's control resizing does not run for this
		/// form; OnResize lays out the editor and search bar instead.
		/// </summary>
		public override void DoResizeControls()
		{
		}

		public override void StoreOriginalSizes()
		{
		}

		/// <summary>
		/// Runs the base styling first, then reapplies this form's editor and search-bar colours on
		/// top of it.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle();
			this.SetMyFormStyle();
		}

		/// <summary>
		/// Takes the editor and text-box colours from the Display settings and gives labels and the
		/// editor frame the form's own colours. Layout is suspended so the changes apply in one
		/// pass.
		/// </summary>
		private void SetMyFormStyle()
		{
			base.SuspendLayout();
			this.velretorEditor.ColorTextBack = Display.ColorEditBack;
			this.velretorEditor.ColorTextFore = Display.ColorEditText;
			this.velretorEditor.BackColor = base.BackColor;
			this.velretorEditor.ForeColor = base.ForeColor;
			this.textBoxWhat.BackColor = Display.ColorEditBack;
			this.textBoxWhat.ForeColor = Display.ColorEditText;
			this.textBoxWhereto.BackColor = Display.ColorEditBack;
			this.textBoxWhereto.ForeColor = Display.ColorEditText;
			this.labelWhat.BackColor = base.BackColor;
			this.labelWhat.ForeColor = base.ForeColor;
			this.labelWhereto.BackColor = base.BackColor;
			this.labelWhereto.ForeColor = base.ForeColor;
			base.ResumeLayout();
		}

		/// <summary>
		/// In MDI mode the top-level File item becomes a save button, because miFile_Command saves
		/// while this flag is set. Running the program is also disabled in that mode. The setter
		/// does nothing when the value is unchanged.
		/// </summary>
		public bool EditorForMDI
		{
			get
			{
				return this.bEditorForMDI;
			}
			set
			{
				if (this.bEditorForMDI != value)
				{
					this.bEditorForMDI = value;
					if (value)
					{
						this.strMDI = "MDI ";
						this.miFile.Type = VelretorMenuItem.tItemMode.saveMenuItem;
						this.miFile.Text = this.miFileSave.Text;
					}
					else
					{
						this.strMDI = "";
						this.miFile.Type = VelretorMenuItem.tItemMode.noActive;
						this.miFile.Text = this.strOldName;
					}
					this.miRunAut.Enabled = !this.bEditorForMDI;
				}
			}
		}

		/// <summary>
		/// Passed straight to the editor. The open, drop and New handlers set it to 0 before they
		/// load a file.
		/// </summary>
		public int InitStartPos
		{
			get
			{
				return this.velretorEditor.InitStartPos;
			}
			set
			{
				this.velretorEditor.InitStartPos = value;
			}
		}

		/// <summary>
		/// Scrolls the caret into view the first time the window is activated. Any exception from
		/// the editor is ignored.
		/// </summary>
		private void EditorWnd_EventFirstActivated(Control sender)
		{
			try
			{
				this.velretorEditor.ScrollToCaret();
			}
			catch
			{
			}
		}

		/// <summary>
		/// The "where to" box only forwards its key events to the softkey form, when one exists.
		/// </summary>
		private void textBoxWhereto_KeyUp(object sender, KeyEventArgs e)
		{
			if (base.softkeyForm != null)
			{
				base.softkeyForm.OnKeyUp(sender, e);
			}
		}

		private void textBoxWhereto_KeyDown(object sender, KeyEventArgs e)
		{
			if (base.softkeyForm != null)
			{
				base.softkeyForm.OnKeyDown(sender, e);
			}
		}

		/// <summary>
		/// Return without Alt in the search box jumps to the next match. Because SearchNext starts
		/// one character after the selection, pressing Return repeatedly steps from match to match.
		/// </summary>
		private void textBoxWhat_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return && !e.Alt)
			{
				this.SearchNext(this.textBoxWhat.Text);
			}
			if (base.softkeyForm != null)
			{
				base.softkeyForm.OnKeyDown(sender, e);
			}
		}

		/// <summary>
		/// Re-evaluates whether the search items are usable on every key release, so clearing the
		/// box disables them.
		/// </summary>
		private void textBoxWhat_KeyUp(object sender, KeyEventArgs e)
		{
			this.EnableButton(this.textBoxWhat.Text.Length != 0);
			if (base.softkeyForm != null)
			{
				base.softkeyForm.OnKeyUp(sender, e);
			}
		}

		private void textBoxWhat_KeyPress(object sender, KeyPressEventArgs e)
		{
			this.EnableButton(this.textBoxWhat.Text.Length != 0);
		}

		private void velretorEditor_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Enables or disables the four search and replace items together, but only when the state
		/// actually changes. The softkey texts are refreshed only in that case.
		/// </summary>
		private void EnableButton(bool enable)
		{
			if (this.bEnableMI != enable)
			{
				this.miSearchReplAll.Enabled = enable;
				this.miSearchRepl.Enabled = enable;
				this.miSearchLast.Enabled = enable;
				this.miSearchNext.Enabled = enable;
				this.bEnableMI = enable;
				if (base.softkeyForm != null)
				{
					base.softkeyForm.softkey.ChangeText();
				}
			}
		}

		/// <summary>
		/// Shows or hides the search bar and resizes the editor to match. Enabling shortens the
		/// editor by the box height plus 2 pixels. Each Contains check means a repeated call with
		/// the same value adds or removes nothing. A selection without a line break is copied into
		/// the search box as the search text. Focus goes to the search box when enabling and back
		/// to the editor when disabling.
		/// </summary>
		public void SearchEnable(bool enable)
		{
			if (enable)
			{
				this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, base.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
			}
			else
			{
				this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, base.ClientSizeMain.Height);
			}
			if (base.ClientPanel.Controls.Contains(this.labelWhat) != enable)
			{
				if (enable)
				{
					base.ClientPanel.Controls.Add(this.labelWhat);
				}
				else
				{
					base.ClientPanel.Controls.Remove(this.labelWhat);
				}
			}
			if (base.ClientPanel.Controls.Contains(this.textBoxWhat) != enable)
			{
				if (enable)
				{
					base.ClientPanel.Controls.Add(this.textBoxWhat);
				}
				else
				{
					base.ClientPanel.Controls.Remove(this.textBoxWhat);
				}
			}
			if (base.ClientPanel.Controls.Contains(this.textBoxWhereto) != enable)
			{
				if (enable)
				{
					base.ClientPanel.Controls.Add(this.textBoxWhereto);
				}
				else
				{
					base.ClientPanel.Controls.Remove(this.textBoxWhereto);
				}
			}
			if (base.ClientPanel.Controls.Contains(this.labelWhereto) != enable)
			{
				if (enable)
				{
					base.ClientPanel.Controls.Add(this.labelWhereto);
				}
				else
				{
					base.ClientPanel.Controls.Remove(this.labelWhereto);
				}
			}
			if (enable)
			{
				if (this.velretorEditor.SelectionLength > 0 && this.velretorEditor.SelectedText.IndexOf("\n") == -1)
				{
					this.textBoxWhat.Text = this.velretorEditor.SelectedText;
				}
				this.EnableButton(this.textBoxWhat.Text.Length != 0);
				this.textBoxWhat.SelectAll();
				this.textBoxWhat.Focus();
				return;
			}
			this.velretorEditor.Focus();
		}

		/// <summary>
		/// Puts a trailing "*" on the caption at every text change. In MDI mode the first change
		/// after an open or save (bNoSaved still true) calls the editor's SaveFile with false;
		/// clearing the flag afterwards keeps later changes from calling it again.
		/// </summary>
		private void velretorEditor_EventTextChanged(object sender, EventArgs e)
		{
			if (this.fileName.Length > 0)
			{
				this.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName + "*";
			}
			else
			{
				this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname + "*";
			}
			if (this.bEditorForMDI && this.bNoSaved && !this.velretorEditor.SaveFile(false, this.fileName))
			{
				VELRETORMessageBox.Show(this, this.velretorEditor.TextError);
			}
			this.bNoSaved = false;
		}

		/// <summary>
		/// Selection changes with a non-negative value, or the value -22, switch the softkey bar to
		/// the Edit menu while this window is active. The Edit and Search menus are left as they
		/// are, so an open search is not interrupted.
		/// </summary>
		private void velretorEditor_EventSelectionChanged(Control sender, int value, bool bymouse)
		{
			if ((value >= 0 || value == -22) && this.skeyAllMenu.ActiveMenu != null && base.Activ)
			{
				if (this.skeyAllMenu.ActiveMenu != this.miEdit && this.skeyAllMenu.ActiveMenu != this.miEditSearch)
				{
					this.skeyAllMenu.ActiveMenu = this.miEdit;
				}
				if (base.softkeyForm != null)
				{
					base.softkeyForm.softkey.ChangeText();
				}
			}
		}

		/// <summary>
		/// Click-status actions from the editor: a mode click saves the file, and an overwrite
		/// click switches the editor back to insert mode.
		/// </summary>
		protected virtual void velretorEditor_EventClickStatus(object sender, EventArgs e)
		{
			if (this.velretorEditor.GetChangeModeClick())
			{
				this.miFileSave_Command();
			}
			if (this.velretorEditor.GetChangeOverClick())
			{
				this.velretorEditor.SetInsertMode();
			}
		}

		/// <summary>
		/// Sets the level and derives two rules from it: saving is off at securityMax or above, and
		/// secFileAttrib lists the attributes an existing file may carry. Starting from the full
		/// mask, level 1 and up drops System, level 2 and up drops Hidden, and level 4 and up drops
		/// Archive and ReadOnly. For example, level 2 leaves ReadOnly, Archive, Normal and
		/// Compressed, while level 4 leaves only Normal and Compressed.
		/// </summary>
		public void SetSecurity(int securityLevel)
		{
			this.securityValue = securityLevel;
			if (securityLevel >= this.securityMax)
			{
				this.enableSave = false;
			}
			else
			{
				this.enableSave = true;
			}
			this.secFileAttrib = (FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System | FileAttributes.Archive | FileAttributes.Normal | FileAttributes.Compressed);
			if (this.securityValue > 0)
			{
				this.secFileAttrib ^= FileAttributes.System;
				if (this.securityValue > 1)
				{
					this.secFileAttrib ^= FileAttributes.Hidden;
					if (this.securityValue > 3)
					{
						this.secFileAttrib ^= FileAttributes.Archive;
						this.secFileAttrib ^= FileAttributes.ReadOnly;
					}
				}
			}
		}

		/// <summary>
		/// Toggles attr on the file named by Comment: the bits are cleared when all of them are
		/// set, and set otherwise. It returns true once SaveVerify passes, even if the file does
		/// not exist. It returns false for an empty Comment, a refusal or an exception, which is
		/// reported as a message event and a message box. The miProp*_Command callers flip their
		/// check back on false.
		/// </summary>
		public bool SetAttributes(FileAttributes attr)
		{
			if (base.Comment.Length > 0)
			{
				try
				{
					if (this.SaveVerify(base.Comment))
					{
						FileInfo fileInfo = new FileInfo(base.Comment);
						if (fileInfo.Exists)
						{
							if ((fileInfo.Attributes & attr) == attr)
							{
								fileInfo.Attributes &= ~attr;
							}
							else
							{
								fileInfo.Attributes |= attr;
							}
							VELRETOREventClass.EventFileModifiedFire(base.Comment, true);
						}
						return true;
					}
					return false;
				}
				catch (System.Exception ex)
				{
					string message = ex.Message;
					if (ex.InnerException != null)
					{
						message = message + " - " + ex.InnerException.Message;
					}
					VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, message);
					VELRETORMessageBox.Show(this, message);
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Decides whether a path may be written. Paths under strWritePath always pass the location
		/// test. Otherwise, above level 1, only paths starting with "\Network\" (with a parent
		/// whose name is not "\") or "\Hard Disk" pass. Above level 0, files under
		/// Config.PathNameConfig must end in .txt or .ini, in any case. A file that does not exist
		/// yet then passes. An existing file passes only if every masked attribute it carries is in
		/// secFileAttrib; for example, a Hidden file at level 2 is refused.
		/// </summary>
		private bool SaveVerify(string strFullFileName)
		{
			bool flag = false;
			// Prefix test: Remove cuts the path down to the length of strWritePath and compares
			// the result. A path shorter than the prefix fails the length test first and never
			// reaches Remove.
			if (strFullFileName.Length >= this.strWritePath.Length && strFullFileName.Remove(this.strWritePath.Length, strFullFileName.Length - this.strWritePath.Length) == this.strWritePath)
			{
				flag = true;
			}
			if (!flag && this.securityValue > 1)
			{
				bool flag2 = false;
				DirectoryInfo directoryInfo = new DirectoryInfo(strFullFileName);
				if (strFullFileName.IndexOf("\\Network\\") == 0 && directoryInfo.Parent != null && directoryInfo.Parent.Name != "\\")
				{
					flag2 = true;
				}
				if (strFullFileName.IndexOf("\\Hard Disk") == 0)
				{
					flag2 = true;
				}
				if (!flag2)
				{
					VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization + "\r\n" + string.Format(ResourceMain.EditorOnlyThisDir, this.strWritePath));
					return false;
				}
			}
			int num = -1;
			if (strFullFileName.Length > 0)
			{
				num = strFullFileName.IndexOf(Config.PathNameConfig);
			}
			if (num == 0 && this.securityValue > 0)
			{
				string text = "";
				num = strFullFileName.LastIndexOf(".");
				if (num > -1)
				{
					text = strFullFileName.Remove(0, num).ToLower();
				}
				if (text != ".txt" && text != ".ini")
				{
					VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
					return false;
				}
			}
			FileInfo fileInfo = new FileInfo(strFullFileName);
			if (!fileInfo.Exists)
			{
				return true;
			}
			// Only attributes inside secFileAttribMax count. The file passes when masking them
			// with secFileAttrib leaves them unchanged, which means none of them is forbidden at
			// this level.
			FileAttributes a = fileInfo.Attributes & EditorWnd.secFileAttribMax;
			if ((a & this.secFileAttrib) == a)
			{
				return true;
			}
			this.EventSaveChangeFire(125, string.Concat(new object[]
			{
				ResourceMain.SaveFailed,
				": ",
				ResourceMain.CopyNoAuthorization,
				" (",
				this.securityValue,
				") '",
				fileInfo.FullName,
				"'"
			}));
			VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
			return false;
		}

		/// <summary>
		/// The setter acts when the name differs, or when both names are empty but the editor holds
		/// text, so assigning an empty name again still clears an unnamed buffer. Before OnLoad has
		/// finished and the first paint has run, only the name is stored; the first OnPaint then
		/// loads it through SetOpenFile.
		/// </summary>
		public override string Comment
		{
			get
			{
				return base.Comment;
			}
			set
			{
				if (base.Comment.Length != value.Length || base.Comment != value || (base.Comment.Length == 0 && this.velretorEditor.TextLength > 0))
				{
					base.Comment = value;
					if (this.bLoad && !this.bFirstPaint)
					{
						this.SetOpenFile();
					}
				}
			}
		}

		/// <summary>
		/// Loads the file named by base.Comment and resynchronises the window state. For a named
		/// file it marks the buffer as just opened, reads the four attribute checks from the file
		/// and scrolls to the caret. An empty name clears the checks. A failed open only shows the
		/// editor's error text. In every case fileName and the caption follow Comment afterwards,
		/// and unless the search bar is showing, the softkey bar returns to its main menu.
		/// </summary>
		private void SetOpenFile()
		{
			if (this.OpenFile(base.Comment))
			{
				if (base.Comment.Length > 0)
				{
					this.bNoSaved = true;
					FileAttributes attributes = new FileInfo(base.Comment).Attributes;
					this.miPropArchive.Checked = ((attributes & FileAttributes.Archive) == FileAttributes.Archive);
					this.miPropSystem.Checked = ((attributes & FileAttributes.System) == FileAttributes.System);
					this.miPropRead.Checked = ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
					this.miPropHidden.Checked = ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden);
					try
					{
						this.velretorEditor.ScrollToCaret();
					}
					catch
					{
					}
				}
				else
				{
					this.bNoSaved = false;
					this.miPropArchive.Checked = false;
					this.miPropSystem.Checked = false;
					this.miPropRead.Checked = false;
					this.miPropHidden.Checked = false;
				}
			}
			else
			{
				VELRETORMessageBox.Show(this, this.miFileOpen.Text + "\r\n" + this.velretorEditor.TextError);
			}
			this.fileName = base.Comment;
			if (this.fileName.Length > 0)
			{
				this.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName;
			}
			else
			{
				this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
			}
			if (this.textBoxWhat == null || !base.ClientPanel.Controls.Contains(this.textBoxWhat))
			{
				this.skeyAllMenu.bOperation = false;
				this.skeyAllMenu.ActiveMenu = this.skeyAllMenu.MenuValue;
			}
		}

		/// <summary>
		/// Sets the font on the form and on the editor. The preset checks are recomputed only when
		/// the new size rounds to the same whole number as defaultSize. For example, a 13-point
		/// font ticks the middle item, while setting 10 or 16 leaves the checks as they were.
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				this.velretorEditor.Font = value;
				if (this.miSetSmall != null && Math.Round((Double)this.defaultSize) == Math.Round((Double)value.Size))
				{
					this.miSetSmall.Checked = (base.Font.Size == this.defaultSize - 3f);
					this.miSetMiddle.Checked = (base.Font.Size == this.defaultSize);
					this.miSetBlock.Checked = (base.Font.Size == this.defaultSize + 3f);
				}
			}
		}

		/// <summary>
		/// Passes the name to the editor. Only on success does it update fileName and the caption,
		/// so a failed open leaves both as they were.
		/// </summary>
		private bool OpenFile(string filename)
		{
			if (this.velretorEditor.OpenFile(filename))
			{
				if (filename.Length > 0)
				{
					this.Text = this.strMDI + ResourceMain.EditorCaption + filename;
				}
				else
				{
					this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
				}
				this.fileName = filename;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called through SearchReady. It re-enables the menus and clears the running-search
		/// message that VisibleSearchStart set.
		/// </summary>
		private void PerformSearchReady()
		{
			this.VisibleSearchEnd();
		}

		public void PerformSetSelectProp(int start, int length)
		{
			this.velretorEditor.Select(start, length);
		}

		public char PerformGetChar(int index)
		{
			return this.velretorEditor.GetCharText(index);
		}

		/// <summary>
		/// Negative starts are relative to the selection: below -1 means one past SelectionStart,
		/// which skips the current match, and -1 means SelectionStart itself. For example, start -2
		/// with the caret at 10 searches from 11. Any other value is used as given.
		/// </summary>
		public int PerformGetIndexof(string text, int start)
		{
			if (start < -1)
			{
				start = this.velretorEditor.SelectionStart + 1;
			}
			else if (start == -1)
			{
				start = this.velretorEditor.SelectionStart;
			}
			return this.velretorEditor.IndexOf(text, start);
		}

		/// <summary>
		/// A start below -1 means one before SelectionStart, so a backward search skips the current
		/// match. Any other value, -1 included, goes to the editor unchanged.
		/// </summary>
		public int PerformGetLastIndexOf(string text, int start)
		{
			if (start < -1)
			{
				start = this.velretorEditor.SelectionStart - 1;
			}
			return this.velretorEditor.IndexOfLast(text, start);
		}

		public string PerformGetSelectedText()
		{
			return this.velretorEditor.SelectedText;
		}

		/// <summary>
		/// Replaces the selected text. When the last search ran backward, it then calls Select at
		/// the position where the replaced text began, so the position does not stay after the
		/// inserted text.
		/// </summary>
		public void PerformSetSelectedText(string text)
		{
			int oldSelectionStart = -1;
			if (this.searchPrev)
			{
				oldSelectionStart = this.velretorEditor.SelectionStart;
			}
			this.velretorEditor.SelectedText = text;
			if (oldSelectionStart > -1)
			{
				this.velretorEditor.Select(oldSelectionStart, -1);
			}
		}

		public void PerformSetMessage(string mess)
		{
			VELRETORMessageBox.Show(this, mess);
		}

		/// <summary>
		/// Replaces one match and moves on. The literal four-character text \r\n in the replacement
		/// becomes a real line break. If the selection is not already the search text, it first
		/// searches in the last used direction. It replaces only an exact selected match and
		/// returns whether a following match was found.
		/// </summary>
		private bool SearchReplace(string text, string newtext)
		{
			if (newtext == "\\r\\n")
			{
				newtext = "\r\n";
			}
			bool found = true;
			if (this.velretorEditor.SelectedText != text)
			{
				found = this.SearchNextPrev(text, this.searchPrev);
			}
			if (!found)
			{
				return false;
			}
			if (this.velretorEditor.SelectedText != text)
			{
				return false;
			}
			this.velretorEditor.SelectedText = newtext;
			return this.SearchNextPrev(text, this.searchPrev);
		}

		/// <summary>
		/// Records the direction for later replaces and searches one character away from
		/// SelectionStart, so the match already selected is skipped. For example, with "G1"
		/// selected at 20, a forward search starts at 21.
		/// </summary>
		private bool SearchNextPrev(string text, bool directionBack)
		{
			this.searchPrev = directionBack;
			int matchIndex = 0;
			if (directionBack)
			{
				matchIndex = this.velretorEditor.IndexOfLast(text, this.velretorEditor.SelectionStart - 1);
			}
			else
			{
				matchIndex = this.velretorEditor.IndexOf(text, this.velretorEditor.SelectionStart + 1);
			}
			if (matchIndex != -1)
			{
				this.velretorEditor.Select(matchIndex, text.Length);
				return true;
			}
			return false;
		}

		/// <summary>
		/// "{ENTER}", the placeholder the CRLF menu item puts in the box, is searched as a real
		/// line break. An empty search text returns false without moving the selection.
		/// </summary>
		private bool SearchNext(string text)
		{
			if (text.Length == 7 && text == "{ENTER}")
			{
				text = "\r\n";
			}
			this.searchPrev = false;
			if (text.Length > 0)
			{
				int matchIndex = this.velretorEditor.IndexOf(text, this.velretorEditor.SelectionStart + 1);
				if (matchIndex != -1)
				{
					this.velretorEditor.Select(matchIndex, text.Length);
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Same as SearchNext but backward from one character before the selection start. It also
		/// marks the search direction as backward for the replace paths.
		/// </summary>
		private bool SearchPrev(string text)
		{
			if (text.Length == 7 && text == "{ENTER}")
			{
				text = "\r\n";
			}
			this.searchPrev = true;
			if (text.Length > 0)
			{
				int matchIndex = this.velretorEditor.IndexOfLast(text, this.velretorEditor.SelectionStart - 1);
				if (matchIndex != -1)
				{
					this.velretorEditor.Select(matchIndex, text.Length);
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Asks only when the editor reports unsaved modifications, with Yes as the default button;
		/// otherwise it answers No without a prompt. Callers save on Yes, stop on Cancel and go on
		/// without saving on No.
		/// </summary>
		private VELRETORDialogResult WantToSave()
		{
			VELRETORDialogResult result = VELRETORDialogResult.No;
			if (this.velretorEditor.Modified)
			{
				result = VELRETORMessageBox.Show(this, ResourceMain.EditorModifiedMessage, "Editor", VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
				return result;
			}
			return result;
		}

		/// <summary>
		/// Disposes these menu items and sets their fields to null before the base cleanup runs.
		/// </summary>
		protected override void DisposeAll()
		{
			if (this.miFile != null)
			{
				this.miFile.Dispose();
			}
			this.miFile = null;
			if (this.miFileNew != null)
			{
				this.miFileNew.Dispose();
			}
			this.miFileNew = null;
			if (this.miFileOpen != null)
			{
				this.miFileOpen.Dispose();
			}
			this.miFileOpen = null;
			if (this.miFileSave != null)
			{
				this.miFileSave.Dispose();
			}
			this.miFileSave = null;
			if (this.miFileSaveas != null)
			{
				this.miFileSaveas.Dispose();
			}
			this.miFileSaveas = null;
			if (this.miEdit != null)
			{
				this.miEdit.Dispose();
			}
			this.miEdit = null;
			if (this.miEditUndo != null)
			{
				this.miEditUndo.Dispose();
			}
			this.miEditUndo = null;
			if (this.miEditCut != null)
			{
				this.miEditCut.Dispose();
			}
			this.miEditCut = null;
			if (this.miEditCopy != null)
			{
				this.miEditCopy.Dispose();
			}
			this.miEditCopy = null;
			if (this.miEditPaste != null)
			{
				this.miEditPaste.Dispose();
			}
			this.miEditPaste = null;
			if (this.miEditSelAll != null)
			{
				this.miEditSelAll.Dispose();
			}
			this.miEditSelAll = null;
			if (this.miEditSearch != null)
			{
				this.miEditSearch.Dispose();
			}
			this.miEditSearch = null;
			if (this.miWizard != null)
			{
				this.miWizard.Dispose();
			}
			this.miWizard = null;
			if (this.miSearchNext != null)
			{
				this.miSearchNext.Dispose();
			}
			this.miSearchNext = null;
			if (this.miSearchLast != null)
			{
				this.miSearchLast.Dispose();
			}
			this.miSearchLast = null;
			if (this.miSearchRepl != null)
			{
				this.miSearchRepl.Dispose();
			}
			this.miSearchRepl = null;
			if (this.miSearchReplAll != null)
			{
				this.miSearchReplAll.Dispose();
			}
			this.miSearchReplAll = null;
			if (this.miSearchCancel != null)
			{
				this.miSearchCancel.Dispose();
			}
			this.miSearchCancel = null;
			if (this.miInsert != null)
			{
				this.miInsert.Dispose();
			}
			this.miInsert = null;
			if (this.miInsMix != null)
			{
				this.miInsMix.Dispose();
			}
			this.miInsMix = null;
			if (this.miInsNumber != null)
			{
				this.miInsNumber.Dispose();
			}
			this.miInsNumber = null;
			if (this.miInsDate != null)
			{
				this.miInsDate.Dispose();
			}
			this.miInsDate = null;
			if (this.miInsWhile != null)
			{
				this.miInsWhile.Dispose();
			}
			this.miInsWhile = null;
			if (this.miInsDO != null)
			{
				this.miInsDO.Dispose();
			}
			this.miInsDO = null;
			if (this.miInsEND != null)
			{
				this.miInsEND.Dispose();
			}
			this.miInsEND = null;
			if (this.miInsBprnt != null)
			{
				this.miInsBprnt.Dispose();
			}
			this.miInsBprnt = null;
			if (this.miInsDprnt != null)
			{
				this.miInsDprnt.Dispose();
			}
			this.miInsDprnt = null;
			if (this.miInsPopen != null)
			{
				this.miInsPopen.Dispose();
			}
			this.miInsPopen = null;
			if (this.miInsPclos != null)
			{
				this.miInsPclos.Dispose();
			}
			this.miInsPclos = null;
			if (this.miInsSetvn != null)
			{
				this.miInsSetvn.Dispose();
			}
			this.miInsSetvn = null;
			if (this.miInsCond != null)
			{
				this.miInsCond.Dispose();
			}
			this.miInsCond = null;
			base.DisposeAll();
		}

		/// <summary>
		/// Opens the first dropped file the same way as File Open: it asks about unsaved changes,
		/// logs the name and resets the start position. The Comment setter ignores an unchanged
		/// name, so SetOpenFile is called directly to reload the same file. An empty first name or
		/// a Cancel answer returns before the base handler, and all exceptions are swallowed.
		/// </summary>
		protected override void OnDragDropPrivate(string[] filenames, int dropevent)
		{
			try
			{
				if (filenames != null && filenames.Length != 0)
				{
					string droppedFile = filenames[0];
					if (droppedFile.Length == 0)
					{
						return;
					}
					VELRETORDialogResult velreTorDialogResult = this.WantToSave();
					if (velreTorDialogResult == VELRETORDialogResult.Cancel)
					{
						return;
					}
					if (velreTorDialogResult == VELRETORDialogResult.Yes)
					{
						this.miFileSave_Command();
					}
					VELRETOREventClass.EventSetMsgFromCSharpFire(base.Index, 9, 125, ResourceMain.FileDialogOpen + " drop : '" + droppedFile + "'");
					this.InitStartPos = 0;
					this.fileName = droppedFile;
					if (this.Comment != this.fileName)
					{
						this.Comment = this.fileName;
					}
					else
					{
						this.SetOpenFile();
					}
					this.bNoSaved = true;
					this.searchPrev = false;
				}
				base.OnDragDropPrivate(filenames, dropevent);
			}
			catch
			{
			}
		}

		/// <summary>
		/// The paste state is refreshed only while File New is enabled; EnabledMenu(false) disables
		/// that item during a search. The shared comment-from-T setting is copied back into this
		/// window's check.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			if (this.miFileNew != null && this.miFileNew.Enabled)
			{
				this.miEditPaste.Enabled = this.GetIsPasteText();
			}
			if (EditorWnd.EnabledTcommentFromTValue != this.miEnCommFromT.Checked)
			{
				this.miEnCommFromT.Checked = EditorWnd.EnabledTcommentFromTValue;
			}
			base.OnActivated(e);
		}

		/// <summary>
		/// Stops any running replace or renumber job, then handles unsaved changes. On Yes, closing
		/// is cancelled if the editor still reports modifications after the save attempt. On Yes
		/// and No, MDI mode is cleared before Comment is emptied, so a text change raised while the
		/// buffer is reset cannot trigger the MDI save in velretorEditor_EventTextChanged. Cancel
		/// keeps the window open and shows it.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.searchClass != null)
			{
				this.searchClass.WorkBreak = true;
			}
			VELRETORDialogResult velreTorDialogResult = this.WantToSave();
			if (velreTorDialogResult == VELRETORDialogResult.Yes)
			{
				this.miFileSave_Command();
				if (this.velretorEditor.Modified)
				{
					e.Cancel = true;
					return;
				}
				this.EditorForMDI = false;
				this.Comment = "";
				base.OnClosing(e);
				return;
			}
			else if (velreTorDialogResult == VELRETORDialogResult.No)
			{
				this.velretorEditor.CloseFile();
				this.EditorForMDI = false;
				this.Comment = "";
				base.OnClosing(e);
				return;
			}
			else
			{
				e.Cancel = true;
				base.ShowWindow();
				return;
			}
		}

		/// <summary>
		/// Detaches the handlers added in the constructor, drops the search delegates and disposes
		/// the search bar, renumber form, editor and dialogs. Each field is set to null afterwards.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			if (this.textBoxWhat != null)
			{
				this.textBoxWhat.KeyPress -= new KeyPressEventHandler(this.textBoxWhat_KeyPress);
				this.textBoxWhat.KeyDown -= new KeyEventHandler(this.textBoxWhat_KeyDown);
				this.textBoxWhat.KeyUp -= new KeyEventHandler(this.textBoxWhat_KeyUp);
			}
			if (this.textBoxWhereto != null)
			{
				this.textBoxWhereto.KeyDown -= new KeyEventHandler(this.textBoxWhereto_KeyDown);
				this.textBoxWhereto.KeyUp -= new KeyEventHandler(this.textBoxWhereto_KeyUp);
			}
			if (this.velretorEditor != null)
			{
				this.velretorEditor.EventTextChanged -= new EventHandler(this.velretorEditor_EventTextChanged);
				this.velretorEditor.EventClickStatus -= new EventHandler(this.velretorEditor_EventClickStatus);
				this.velretorEditor.KeyDown -= new KeyEventHandler(this.velretorEditor_KeyDown);
			}
			base.EventFirstActivated -= new VELRETORFormPanel.EventFirstActivatedDelegate(this.EditorWnd_EventFirstActivated);
			this.SearchReady = null;
			this.GetSelectedText = null;
			this.SetSelectedText = null;
			this.GetIndexOfPrev = null;
			this.GetLastIndexOf = null;
			this.SetSelectProp = null;
			this.SetMessage = null;
			this.GetChar = null;
			if (this.fRenumber != null)
			{
				this.fRenumber.Dispose();
			}
			this.fRenumber = null;
			if (this.labelWhat != null)
			{
				this.labelWhat.Dispose();
			}
			this.labelWhat = null;
			if (this.labelWhereto != null)
			{
				this.labelWhereto.Dispose();
			}
			this.labelWhereto = null;
			if (this.textBoxWhat != null)
			{
				this.textBoxWhat.Dispose();
			}
			this.textBoxWhat = null;
			if (this.textBoxWhereto != null)
			{
				this.textBoxWhereto.Dispose();
			}
			this.textBoxWhereto = null;
			if (this.miListAut != null)
			{
				this.miListAut.Clear();
			}
			this.miListAut = null;
			if (this.velretorEditor != null)
			{
				this.velretorEditor.Dispose();
			}
			this.velretorEditor = null;
			if (this.velretorFontDialog != null)
			{
				this.velretorFontDialog.Dispose();
			}
			this.velretorFontDialog = null;
			if (this.velretorOpenFileDialog != null)
			{
				this.velretorOpenFileDialog.Dispose();
			}
			this.velretorOpenFileDialog = null;
			if (this.velretorSaveFileDialog != null)
			{
				this.velretorSaveFileDialog.Dispose();
			}
			this.velretorSaveFileDialog = null;
			base.OnClosed(e);
		}

		/// <summary>
		/// Resets the load flags so a recreated handle loads the file again on its next first
		/// paint. It stops any running job and releases the axis lists, which OnLoad and
		/// miInsCoord_Command recreate.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			this.bLoad = false;
			this.bFirstPaint = true;
			if (this.searchClass != null)
			{
				this.searchClass.WorkBreak = true;
			}
			if (this.chNameList != null)
			{
				this.chNameList.Clear();
			}
			this.chNameList = null;
			if (this.chAxisNameSelectList != null)
			{
				this.chAxisNameSelectList.Clear();
			}
			this.chAxisNameSelectList = null;
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Acts only when the outer size really changed. The editor is shortened by the search-bar
		/// height while labelWhat is in the panel, which is how it tells that the bar is showing.
		/// The base handler runs only in that case too.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (this.oldwidth != base.Width || this.oldheight != base.Height)
			{
				this.oldwidth = base.Width;
				this.oldheight = base.Height;
				if (this.velretorEditor != null)
				{
					if (base.ClientPanel.Controls.Contains(this.labelWhat))
					{
						this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, base.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
					}
					else
					{
						this.velretorEditor.Size = new Size(base.ClientSizeMain.Width, base.ClientSizeMain.Height);
					}
				}
				this.labelWhat.Location = new Point(2, base.ClientSizeMain.Height - this.textBoxWhat.Height);
				this.textBoxWhat.Location = new Point(this.labelWhat.Location.X + this.labelWhat.Width, base.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
				this.textBoxWhereto.Location = new Point(base.ClientSizeMain.Width - this.textBoxWhereto.Width - 2, base.ClientSizeMain.Height - this.textBoxWhat.Height - 2);
				this.labelWhereto.Location = new Point(this.textBoxWhereto.Location.X - this.labelWhereto.Width, base.ClientSizeMain.Height - this.textBoxWhat.Height);
				base.OnResize(e);
			}
		}

		/// <summary>
		/// With a softkey form and more than one real channel, the Run item becomes a submenu. Its
		/// own command is detached, and each used channel gets an entry whose text is the Run text
		/// plus "CH" and the one-based channel number; channel 0 shows "CH1". The item is disabled
		/// in MDI mode. bLoad is set only after the base load, which lets the Comment setter reload
		/// from then on.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			int channel;
			if (base.softkeyForm != null)
			{
				this.iChannelNr = 0;
				if (Config.NumberOfRealChannels > 1)
				{
					this.miRunAut.Type = VelretorMenuItem.tItemMode.noActive;
					this.miRunAut.Command -= new VelretorMenuItem.tCommand(this.miRunAut_Command);
					for (channel = 0; channel < Config.NumberOfChannels; channel++)
					{
						if (Params.Channel[channel].Used)
						{
							this.miListAut[channel] = new VelretorMenuItem();
							this.miListAut[channel].ItemIndex = channel;
							this.miListAut[channel].Command += new VelretorMenuItem.tCommand(this.miListAut_Command);
							this.miListAut[channel].Click += new EventHandler(this.miListAut_Click);
							this.miListAut[channel].Text = this.miRunAut.Text + "\r\n" + "CH" + (channel + 1).ToString();
							this.miRunAut.MenuItems.Add(this.miListAut[channel]);
						}
					}
				}
			}
			if (this.chNameList == null)
			{
				this.chNameList = new List<string>();
			}
			bool enabled = true;
			if (this.bEditorForMDI)
			{
				enabled = false;
			}
			else
			{
				enabled = true;
			}
			this.miRunAut.Enabled = enabled;
			base.OnLoad(e);
			this.bLoad = true;
		}

		/// <summary>
		/// The first paint loads the file that was named before the form was ready. Later paints do
		/// nothing extra.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.bFirstPaint)
			{
				this.bFirstPaint = false;
				this.SetOpenFile();
			}
		}

		/// <summary>
		/// Ctrl+S without Alt saves through the normal save path before the key continues to the
		/// base handler.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Control && !e.Alt && e.KeyCode == Keys.S)
			{
				this.miFileSave_Command();
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// After a space typed within the first six columns, it scans from the start of the line to
		/// the caret for a tool word. A 't' or 'T' restarts the number, and digits after it are
		/// collected. For example, "T12 " typed at column 4 collects "12", and "T1A2" also gives
		/// "12". After the base handler runs, the comment for that tool, if any, replaces the
		/// selection.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			bool toolWordFound = false;
			string toolNumber = "";
			if (e.KeyCode == Keys.Space)
			{
				int colNumber = this.velretorEditor.GetColNumber;
				if (colNumber <= 6)
				{
					int selectionStart = this.velretorEditor.SelectionStart;
					while (colNumber > 0)
					{
						char cCenn = this.velretorEditor.GetCharText(selectionStart - colNumber);
						if (cCenn.ToString().ToLower() == "t")
						{
							toolWordFound = true;
							toolNumber = "";
						}
						else
						{
							if (toolWordFound && cCenn <= '9' && cCenn >= '0')
							{
								toolNumber += cCenn.ToString();
							}
						}
						colNumber--;
					}
				}
			}
			base.OnKeyUp(e);
			if (toolWordFound && toolNumber.Length > 0)
			{
				string toffsetCom = this.GetToffsetCom(toolNumber);
				if (toffsetCom.Length > 0)
				{
					this.velretorEditor.SelectedText = toffsetCom;
				}
			}
		}

		/// <summary>
		/// Gets the comment for a tool number from the softkey form and wraps it in parentheses. It
		/// returns an empty string when there is no softkey form or no comment, and the caller then
		/// inserts nothing.
		/// </summary>
		protected virtual string GetToffsetCom(string value)
		{
			string comment = "";
			if (base.softkeyForm != null)
			{
				comment = base.softkeyForm.GetToffsetComment(value);
			}
			if (comment.Length == 0)
			{
				return comment;
			}
			return "(" + comment + ")";
		}

		/// <summary>
		/// Runs only outside MDI mode and for a named file, handing the file and the chosen channel
		/// to SetProgramName, which subclasses implement.
		/// </summary>
		private void miRunAut_Command()
		{
			if (!this.bEditorForMDI && this.fileName.Length > 0)
			{
				this.SetProgramName(true, this.fileName, this.iChannelNr);
			}
		}

		/// <summary>
		/// Each channel entry stores its channel index in ItemIndex; the click copies it into
		/// iChannelNr before running.
		/// </summary>
		private void miListAut_Click(object sender, EventArgs e)
		{
			this.iChannelNr = ((VelretorMenuItem)sender).ItemIndex;
			this.miRunAut_Command();
		}

		private void miListAut_Command()
		{
		}

		protected virtual void SetProgramName(bool aut, string filename, int iCh)
		{
		}

		private void miFile_Command()
		{
			if (this.bEditorForMDI)
			{
				this.miFileSave_Command();
			}
		}

		/// <summary>
		/// Starts an empty buffer after the usual save prompt. When a file was open, emptying
		/// Comment reloads through the setter; if Comment was already empty, SetOpenFile is called
		/// directly. Both paths reset the start position and the search direction.
		/// </summary>
		private void miFileNew_Command()
		{
			VELRETORDialogResult velreTorDialogResult = this.WantToSave();
			if (velreTorDialogResult != VELRETORDialogResult.Cancel)
			{
				if (velreTorDialogResult == VELRETORDialogResult.Yes)
				{
					this.miFileSave_Command();
				}
				if (this.fileName.Length > 0)
				{
					this.InitStartPos = 0;
					if (base.Comment.Length > 0)
					{
						this.Comment = "";
					}
					else
					{
						this.SetOpenFile();
					}
					this.Text = ResourceMain.EditorCaption + ResourceMain.EditorNoname;
				}
				else
				{
					this.InitStartPos = 0;
					this.SetOpenFile();
					this.Text = ResourceMain.EditorCaption + ResourceMain.EditorNoname;
				}
				this.searchPrev = false;
			}
		}

		/// <summary>
		/// Asks about unsaved changes, shows the open dialog, logs the chosen name and loads it.
		/// The reload is explicit when the same name is chosen again, because the setter would skip
		/// it. Errors, including memory errors, are logged with their stack trace and shown without
		/// an owner window.
		/// </summary>
		private void miFileOpen_Command()
		{
			try
			{
				VELRETORDialogResult velreTorDialogResult = this.WantToSave();
				if (velreTorDialogResult == VELRETORDialogResult.Cancel)
				{
					return;
				}
				if (velreTorDialogResult == VELRETORDialogResult.Yes)
				{
					this.miFileSave_Command();
				}
				if (this.velretorOpenFileDialog.ShowDialog() == DialogResult.OK)
				{
					VELRETOREventClass.EventSetMsgFromCSharpFire(base.Index, 9, 125, ResourceMain.FileDialogOpen + ": '" + this.velretorOpenFileDialog.FileName + "'");
					this.InitStartPos = 0;
					string strOpenName = this.velretorOpenFileDialog.FileName;
					if (this.Comment != strOpenName)
					{
						this.Comment = strOpenName;
					}
					else
					{
						this.SetOpenFile();
					}
					this.bNoSaved = true;
					this.searchPrev = false;
				}
			}
			catch (System.Exception ex)
			{
				string message = Config.GetMemoryException(ex);
				message = message + " - " + ex.StackTrace;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, message);
				try
				{
					VELRETORMessageBox.Show(null, message);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Saves in this order of checks: nothing happens right after an open or save; the security
		/// level must allow saving; protection flag 1 blocks; an unnamed buffer asks for a name and
		/// appends the filter's extension; an existing named file must have one of the listed
		/// extensions. Then an existing read-only file, protection flag 0 or SaveVerify stops the
		/// save. A refused or failed write restores the previous fileName. At too high a level, the
		/// refusal is reported and the softkey form is asked for permissions one level lower.
		/// </summary>
		private void miFileSave_Command()
		{
			try
			{
				if (!this.bNoSaved)
				{
					if (this.enableSave)
					{
						if (AlnoTo.Common.State.NCAccessProtect[1])
						{
							VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcPRGE);
						}
						else
						{
							string text = this.fileName;
							FileInfo fileInfo = null;
							if (this.fileName.Length == 0)
							{
								if (this.velretorSaveFileDialog.ShowDialog() == DialogResult.OK)
								{
									string filterExtension = "";
									// The extension follows the chosen filter: 1 .prg, 2
									// .velretor, 3 .txt. For example, "part" with filter 1 becomes
									// "part.prg"; "PART.PRG" is left as it is, because the
									// comparison ignores case.
									if (this.velretorSaveFileDialog.FilterIndex == 1)
									{
										filterExtension = ".prg";
									}
									if (this.velretorSaveFileDialog.FilterIndex == 2)
									{
										filterExtension = ".velretor";
									}
									if (this.velretorSaveFileDialog.FilterIndex == 3)
									{
										filterExtension = ".txt";
									}
									this.fileName = this.velretorSaveFileDialog.FileName;
									if (this.fileName.Length < filterExtension.Length || this.fileName.Substring(this.fileName.Length - filterExtension.Length).ToLower() != filterExtension.ToLower())
									{
										this.fileName += filterExtension;
									}
								}
							}
							else
							{
								fileInfo = new FileInfo(this.fileName);
								if (fileInfo.Exists)
								{
									string extension = fileInfo.Extension.ToLower();
									if (extension != ".prg" && extension != ".velretor" && extension != ".nc" && extension != ".txt" && extension != ".ini" && extension != ".btn" && extension != ".mcd" && extension != ".mes")
									{
										VELRETORMessageBox.Show(this, this.fileName + "\r\n" + ResourceMain.EditorCannotSave);
										return;
									}
								}
							}
							// Reached with an empty name only when the save dialog was cancelled,
							// in which case nothing is written.
							if (this.fileName.Length > 0)
							{
								fileInfo = new FileInfo(this.fileName);
								if (fileInfo.Exists)
								{
									if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
									{
										VELRETORMessageBox.Show(this, ResourceMain.EditorOnlyRead);
										return;
									}
									if (AlnoTo.Common.State.NCAccessProtect[0])
									{
										VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcDIR);
										return;
									}
								}
								if (!this.SaveVerify(this.fileName))
								{
									this.fileName = text;
									return;
								}
								// On success the buffer counts as just saved, so later saves wait
								// for the next edit. base.Comment is not updated here, so a first
								// save of an unnamed buffer leaves Comment empty.
								if (this.velretorEditor.SaveFile(true, this.fileName))
								{
									this.bNoSaved = true;
									if (this.fileName.Length > 0)
									{
										this.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName;
									}
									else
									{
										this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
									}
									VELRETOREventClass.EventFileModifiedFire(this.fileName, true);
									this.EventSaveChangeFire(125, ResourceMain.Security_sSaving + " '" + this.fileName + "'");
									return;
								}
								this.EventSaveChangeFire(125, ResourceMain.SaveFailed + " '" + this.fileName + "'");
								this.fileName = text;
								VELRETORMessageBox.Show(this, ResourceMain.EditorNoSave + "\r\n" + this.velretorEditor.TextError);
								return;
							}
						}
					}
					else
					{
						this.EventSaveChangeFire(125, string.Concat(new object[]
						{
							ResourceMain.SaveFailed,
							": ",
							ResourceMain.CopyNoAuthorization,
							" (",
							this.securityValue,
							") '",
							this.fileName,
							"'"
						}));
						VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
						if (base.softkeyForm != null)
						{
							base.softkeyForm.GetPermissionsForForm(this, this.securityValue - 1);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				string message = "";
				if (ex.GetType() == typeof(System.NotSupportedException))
				{
					message = "Save error: '" + this.fileName + "'";
				}
				message += Config.GetMemoryException(ex);
				message = message + " - " + ex.StackTrace;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, message);
				try
				{
					VELRETORMessageBox.Show(null, message);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Unlike Save, it does not wait for an edit, and it always asks for a name. The dialog
		/// opens on the current file's folder with the matching filter. The same read-only,
		/// protection and SaveVerify checks apply. On success base.Comment is set directly, without
		/// going through the overridden setter, so the file is not reloaded. FileInfo caches the
		/// file state from its first query, so the Exists value passed on tells whether the target
		/// existed before the write.
		/// </summary>
		private void miFileSaveas_Command()
		{
			try
			{
				if (this.enableSave)
				{
					if (AlnoTo.Common.State.NCAccessProtect[1])
					{
						VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcPRGE);
					}
					else
					{
						string text = this.fileName;
						// Set to Comment first, for the case where no file is named. For a named
						// file the lines below replace it with the file's folder.
						this.velretorSaveFileDialog.InitialDirectory = base.Comment;
						if (base.Comment.Length > 0)
						{
							DirectoryInfo directoryInfo = new DirectoryInfo(base.Comment);
							// For an existing file the dialog opens in its folder, with the
							// matching filter and its name filled in. Any extension other than
							// .prg or .velretor falls back to the .txt filter.
							this.velretorSaveFileDialog.InitialDirectory = directoryInfo.Parent.FullName;
							if (directoryInfo.Extension.ToLower() == ".prg")
							{
								this.velretorSaveFileDialog.FilterIndex = 1;
							}
							else if (directoryInfo.Extension.ToLower() == ".velretor")
							{
								this.velretorSaveFileDialog.FilterIndex = 2;
							}
							else
							{
								this.velretorSaveFileDialog.FilterIndex = 3;
							}
							this.velretorSaveFileDialog.FileName = directoryInfo.Name;
						}
						if (this.velretorSaveFileDialog.ShowDialog() == DialogResult.OK)
						{
							string filterExtension = "";
							FileInfo fileInfo = null;
							if (this.velretorSaveFileDialog.FilterIndex == 1)
							{
								filterExtension = ".prg";
							}
							if (this.velretorSaveFileDialog.FilterIndex == 2)
							{
								filterExtension = ".velretor";
							}
							if (this.velretorSaveFileDialog.FilterIndex == 3)
							{
								filterExtension = ".txt";
							}
							this.fileName = this.velretorSaveFileDialog.FileName;
							if (this.fileName.Length < filterExtension.Length || this.fileName.Substring(this.fileName.Length - filterExtension.Length).ToLower() != filterExtension.ToLower())
							{
								this.fileName += filterExtension;
							}
							fileInfo = new FileInfo(this.fileName);
							if (fileInfo.Exists)
							{
								if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
								{
									VELRETORMessageBox.Show(this, ResourceMain.EditorOnlyRead);
									return;
								}
								if (AlnoTo.Common.State.NCAccessProtect[0])
								{
									VELRETORMessageBox.Show(this, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcDIR);
									return;
								}
							}
							if (!this.SaveVerify(this.fileName))
							{
								this.fileName = text;
								return;
							}
							if (this.velretorEditor.SaveFile(true, this.fileName))
							{
								this.bNoSaved = true;
								if (this.fileName.Length > 0)
								{
									this.Text = this.strMDI + ResourceMain.EditorCaption + this.fileName;
								}
								else
								{
									this.Text = this.strMDI + ResourceMain.EditorCaption + ResourceMain.EditorNoname;
								}
								base.Comment = this.fileName;
								VELRETOREventClass.EventFileModifiedFire(this.fileName, fileInfo.Exists);
								this.EventSaveChangeFire(125, ResourceMain.Security_sSaving + " '" + this.fileName + "'");
								return;
							}
							this.EventSaveChangeFire(125, ResourceMain.SaveFailed + " '" + this.fileName + "'");
							this.fileName = text;
							VELRETORMessageBox.Show(this, ResourceMain.EditorNoSave + "\r\n" + this.velretorEditor.TextError);
							return;
						}
					}
				}
				else
				{
					this.EventSaveChangeFire(125, string.Concat(new object[]
					{
						ResourceMain.SaveFailed,
						": ",
						ResourceMain.CopyNoAuthorization,
						" (",
						this.securityValue,
						") '",
						this.fileName,
						"'"
					}));
					VELRETORMessageBox.Show(this, ResourceMain.CopyNoAuthorization);
				}
			}
			catch (System.Exception ex)
			{
				string message = "";
				if (ex.GetType() == typeof(System.NotSupportedException))
				{
					message = "SaveAs error: '" + this.fileName + "'";
				}
				message += Config.GetMemoryException(ex);
				message = message + " - " + ex.StackTrace;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, message);
				try
				{
					VELRETORMessageBox.Show(null, message);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Opening the Edit menu refreshes the paste item from the clipboard, unless a search has
		/// disabled the menus.
		/// </summary>
		private void miEdit_Command()
		{
			if (this.miFileNew.Enabled)
			{
				this.miEditPaste.Enabled = this.GetIsPasteText();
			}
		}

		private void miEditUndo_Command()
		{
			this.velretorEditor.Undo();
		}

		/// <summary>
		/// The selection is put on the clipboard and paste is enabled before the editor removes the
		/// text.
		/// </summary>
		private void miEditCut_Command()
		{
			if (this.velretorEditor.SelectedText.Length > 0)
			{
				System.Windows.Forms.Clipboard.SetDataObject(this.velretorEditor.SelectedText);
				this.miEditPaste.Enabled = true;
				this.velretorEditor.Cut();
			}
		}

		private void miEditCopy_Command()
		{
			if (this.velretorEditor.SelectedText.Length > 0)
			{
				System.Windows.Forms.Clipboard.SetDataObject(this.velretorEditor.SelectedText);
				this.miEditPaste.Enabled = true;
			}
		}

		/// <summary>
		/// Pastes only when the clipboard holds text, so other clipboard formats are ignored.
		/// </summary>
		private void miEditPaste_Command()
		{
			if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
				this.velretorEditor.Paste();
		}

		private void miEditSelAll_Command()
		{
			this.velretorEditor.SelectAll();
		}

		private void miEditSelLine_Command()
		{
			this.velretorEditor.SelectLine();
		}

		private void miEditSearch_Command()
		{
			this.SearchEnable(true);
		}

		private void miEditSearch_EscapePressed()
		{
			this.SearchEnable(false);
		}

		private void miWizard_Command()
		{
			this.velretorEditor.textBox_Wizard(false);
		}

		/// <summary>
		/// Disables the menus for the duration of the search and focuses the editor so the found
		/// selection is visible. It shows a message when nothing is found and re-enables the menus
		/// in every case.
		/// </summary>
		private void miSearchNext_Command()
		{
			this.VisibleSearchStart();
			if (!this.velretorEditor.Focused)
			{
				this.velretorEditor.Focus();
			}
			if (!this.SearchNext(this.textBoxWhat.Text))
			{
				VELRETORMessageBox.Show(this, ResourceMain.EditorTextNotFound);
			}
			this.VisibleSearchEnd();
		}

		private void miSearchLast_Command()
		{
			this.VisibleSearchStart();
			if (!this.velretorEditor.Focused)
			{
				this.velretorEditor.Focus();
			}
			if (!this.SearchPrev(this.textBoxWhat.Text))
			{
				VELRETORMessageBox.Show(this, ResourceMain.EditorTextNotFound);
			}
			this.VisibleSearchEnd();
		}

		/// <summary>
		/// Turns the "{ENTER}" placeholder in either box into a real line break and starts a single
		/// replace job on a below-normal-priority thread, in the last used search direction. The
		/// menus stay disabled from VisibleSearchStart until VisibleSearchEnd runs.
		/// </summary>
		private void miSearchRepl_Command()
		{
			this.VisibleSearchStart();
			string whatText = this.textBoxWhat.Text;
			string wheretoText = this.textBoxWhereto.Text;
			if (whatText.Length == 7 && whatText == "{ENTER}")
			{
				whatText = "\r\n";
			}
			if (wheretoText.Length == 7 && wheretoText == "{ENTER}")
			{
				wheretoText = "\r\n";
			}
			SearchEditorClass searchEditorClass = new SearchEditorClass(this, whatText, wheretoText);
			searchEditorClass.SearchPrev = this.searchPrev;
			Thread thread = new Thread(new ThreadStart(searchEditorClass.DoWork));
			thread.Priority = ThreadPriority.BelowNormal;
			thread.Name = "EditorSearchThread" + this.Index;
			thread.Start();
		}

		/// <summary>
		/// Asks the previous job to stop, then starts a replace-all job in the last used direction.
		/// The old thread is aborted before the new one is created for the new job. The thread name
		/// carries the window index.
		/// </summary>
		private void miSearchReplAll_Command()
		{
			this.VisibleSearchStart();
			if (this.searchClass != null)
			{
				this.searchClass.WorkBreak = true;
			}
			string whatText = this.textBoxWhat.Text;
			string wheretoText = this.textBoxWhereto.Text;
			if (whatText.Length == 7 && whatText == "{ENTER}")
			{
				whatText = "\r\n";
			}
			if (wheretoText.Length == 7 && wheretoText == "{ENTER}")
			{
				wheretoText = "\r\n";
			}
			this.searchClass = new SearchEditorClass(this, whatText, wheretoText);
			this.searchClass.SearchPrev = this.searchPrev;
			this.searchClass.SearchAll = true;
			if (this.tSearch != null)
			{
				this.tSearch.Abort();
				this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
			}
			else
			{
				this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
			}
			this.tSearch.Priority = ThreadPriority.BelowNormal;
			this.tSearch.Name = "EditorSearchAThread" + this.Index;
			this.tSearch.Start();
		}

		/// <summary>
		/// Stops the running job, re-enables the menus, hides the search bar and returns the
		/// softkey bar to the Edit menu. An exception is shown with its message.
		/// </summary>
		private void miSearchCancel_Command()
		{
			try
			{
				if (this.searchClass != null)
				{
					this.searchClass.WorkBreak = true;
				}
				this.VisibleSearchEnd();
				this.SearchEnable(false);
				this.skeyAllMenu.ActiveMenu = this.miEdit;
				if (base.softkeyForm != null)
				{
					base.softkeyForm.softkey.ChangeText();
				}
			}
			catch (System.Exception ex)
			{
				VELRETORMessageBox.Show(this, "Error: " + ex.Message);
			}
		}

		/// <summary>
		/// Puts the "{ENTER}" placeholder into the search box; the search and replace methods turn
		/// it into a line break. The menus are enabled because the box is now non-empty.
		/// </summary>
		private void miSearchCRLF_Command()
		{
			this.textBoxWhat.Text = "{ENTER}";
			this.EnabledMenu(this.textBoxWhat.Text.Length != 0);
		}

		private void miSearchCRLFrepl_Command()
		{
			this.textBoxWhereto.Text = "{ENTER}";
		}

		/// <summary>
		/// Wraps every line touched by the selection in parentheses, from the last line back to the
		/// first. It inserts ")" before the line end first and then "(" at the line start, so the
		/// earlier index stays valid. Lines that already start with "(" and empty lines are
		/// skipped. When the selection lies inside one line, only the selection is wrapped; for
		/// example, selecting "X5" in "G1 X5" gives "G1 (X5)". Screen updates are locked during the
		/// edit and unlocked again even after an exception.
		/// </summary>
		private void miEditComm_Command()
		{
			try
			{
				if (this.velretorEditor.TextLength > 0)
				{
					int selectionStart = this.velretorEditor.SelectionStart;
					int selectionEnd = this.velretorEditor.SelectionStart + this.velretorEditor.SelectionLength;
					int lowerBound = this.velretorEditor.TextForefrontInsert(null);
					int nextNewline = this.velretorEditor.IndexOf("\n", selectionEnd);
					// With no line break after the selection, the end is placed one past the text
					// length, so ")" goes at the very end of the text.
					if (nextNewline < 0)
					{
						nextNewline = this.velretorEditor.TextLength + 1;
					}
					int lineEnd = nextNewline;
					int prevNewline = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
					// A non-empty selection that lies between the previous and next line breaks
					// narrows the work to the selection itself. The lower bound is moved up so the
					// loop runs only once.
					if (prevNewline < selectionStart && lineEnd > selectionEnd && this.velretorEditor.SelectionLength > 0)
					{
						lineEnd = selectionEnd + 1;
						prevNewline = selectionStart - 1;
						lowerBound = prevNewline;
					}
					this.velretorEditor.LockUpdate(true);
					while (prevNewline >= lowerBound)
					{
						char cCenn = this.velretorEditor.GetcharFromPos(prevNewline + 1);
						if (cCenn != '(' && cCenn != '\0' && cCenn != '\r')
						{
							this.velretorEditor.Select(lineEnd - 1, 0);
							this.velretorEditor.TextInsert(")");
							this.velretorEditor.Select(prevNewline + 1, 0);
							this.velretorEditor.TextInsert("(");
						}
						lineEnd = prevNewline;
						// Reaching the start of the text sets the line index to -2, which ends the
						// loop.
						if (lineEnd > 0)
						{
							prevNewline = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
						}
						else
						{
							prevNewline = -2;
						}
					}
					this.velretorEditor.LockUpdate(false);
				}
			}
			catch (System.Exception ex)
			{
				try
				{
					this.velretorEditor.LockUpdate(false);
				}
				catch
				{
				}
				string message = "";
				if (ex.GetType() == typeof(System.NotSupportedException))
				{
					message = "Edit comment: ";
				}
				message += Config.GetMemoryException(ex);
				message = message + " - " + ex.StackTrace;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, message);
				try
				{
					VELRETORMessageBox.Show(null, message);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Removes a "(" at the start and a ")" at the end of every line touched by the selection,
		/// but only when both are present. The ")" is deleted first, so the index of "(" stays
		/// valid. When the selection lies inside one line, only a selection that itself starts with
		/// "(" and ends with ")" is unwrapped; for example, "G1 (X5)" with "(X5)" selected becomes
		/// "G1 X5". Updates are locked during the edit and unlocked on errors.
		/// </summary>
		private void miEditCommUn_Command()
		{
			try
			{
				if (this.velretorEditor.TextLength > 0)
				{
					char c;
					int selectionStart = this.velretorEditor.SelectionStart;
					int selectionEnd = this.velretorEditor.SelectionStart + this.velretorEditor.SelectionLength;
					int lowerBound = this.velretorEditor.TextForefrontInsert(null);
					int nextNewline = this.velretorEditor.IndexOf("\n", selectionEnd);
					bool lastLineNoBreak = false;
					if (nextNewline < 0)
					{
						lastLineNoBreak = true;
						nextNewline = this.velretorEditor.TextLength;
					}
					int lineEnd = nextNewline;
					int prevNewline = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
					// The character before the previous line break, or before the end when there
					// is only one line, shows whether lines end in CRLF. That one sample decides
					// the offset used for every line in the loop.
					if (prevNewline > 0)
					{
						c = this.velretorEditor.GetcharFromPos(prevNewline - 1);
					}
					else
					{
						c = this.velretorEditor.GetcharFromPos(lineEnd - 1);
					}
					int crOffset = 0;
					// crOffset steps over the '\r' of a CRLF ending, so the ")" is looked for just
					// before the line break. The last line, which has no break, uses lastLineNoBreak instead.
					if (c == '\r')
					{
						crOffset = 1;
					}
					// A selection inside one line uses the selection edges directly, so no CR
					// offset applies.
					if (prevNewline < selectionStart && lineEnd > selectionEnd && this.velretorEditor.SelectionLength > 0)
					{
						lineEnd = selectionEnd;
						prevNewline = selectionStart - 1;
						lowerBound = prevNewline;
						crOffset = 0;
					}
					this.velretorEditor.LockUpdate(true);
					while (prevNewline >= lowerBound)
					{
						char char1;
						if (lastLineNoBreak)
						{
							char1 = this.velretorEditor.GetcharFromPos(lineEnd - 1);
						}
						else
						{
							char1 = this.velretorEditor.GetcharFromPos(lineEnd - 1 - crOffset);
						}
						c = this.velretorEditor.GetcharFromPos(prevNewline + 1);
						if (c == '(' && char1 == ')')
						{
							if (lastLineNoBreak)
							{
								this.velretorEditor.Select(lineEnd - 1, 1);
							}
							else
							{
								this.velretorEditor.Select(lineEnd - 1 - crOffset, 1);
							}
							// Inserting an empty string over a one-character selection deletes
							// that character.
							this.velretorEditor.TextInsert("");
							this.velretorEditor.Select(prevNewline + 1, 1);
							this.velretorEditor.TextInsert("");
						}
						// Only the first line handled can be the unterminated last line; every
						// earlier line ends in a line break.
						lastLineNoBreak = false;
						lineEnd = prevNewline;
						if (lineEnd > 0)
						{
							prevNewline = this.velretorEditor.IndexOfLast("\n", lineEnd - 1);
						}
						else
						{
							prevNewline = -2;
						}
					}
					this.velretorEditor.LockUpdate(false);
				}
			}
			catch (System.Exception ex)
			{
				try
				{
					this.velretorEditor.LockUpdate(false);
				}
				catch
				{
				}
				string message = "";
				if (ex.GetType() == typeof(System.NotSupportedException))
				{
					message = "Edit uncomment: ";
				}
				message += Config.GetMemoryException(ex);
				message = message + " - " + ex.StackTrace;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, message);
				try
				{
					VELRETORMessageBox.Show(null, message);
				}
				catch
				{
				}
			}
		}

		private void miInsert_Command()
		{
		}

		private void miInsMix_Command()
		{
		}

		/// <summary>
		/// Puts "N", the current row number and a space at the start of the line; on row 12 this
		/// gives "N12 ".
		/// </summary>
		private void miInsNumber_Command()
		{
			this.velretorEditor.TextForefrontInsert("N" + this.velretorEditor.GetRowNumber + " ");
		}

		/// <summary>
		/// Inserts the current date and time in the format of the active language.
		/// </summary>
		private void miInsDate_Command()
		{
			this.velretorEditor.TextInsert(System.DateTime.Now.ToString(TelmeDor.Language.GetDateTimeFormat));
		}

		/// <summary>
		/// This handler and the similar ones that follow each insert one fixed keyword at the
		/// caret. The handlers with empty bodies belong to submenu headers.
		/// </summary>
		private void miInsWhile_Command()
		{
			this.velretorEditor.TextInsert("WHILE");
		}

		private void miInsDO_Command()
		{
			this.velretorEditor.TextInsert("DO");
		}

		private void miInsEND_Command()
		{
			this.velretorEditor.TextInsert("END");
		}

		private void miInsBprnt_Command()
		{
			this.velretorEditor.TextInsert("BPRNT");
		}

		private void miInsDprnt_Command()
		{
			this.velretorEditor.TextInsert("DPRNT");
		}

		private void miInsPopen_Command()
		{
			this.velretorEditor.TextInsert("POPEN");
		}

		private void miInsPclos_Command()
		{
			this.velretorEditor.TextInsert("PCLOS");
		}

		private void miInsSetvn_Command()
		{
			this.velretorEditor.TextInsert("SETVN");
		}

		private void miInsCond_Command()
		{
		}

		private void miInsIF_Command()
		{
			this.velretorEditor.TextInsert("IF");
		}

		private void miInsLT_Command()
		{
			this.velretorEditor.TextInsert("LT");
		}

		private void miInsLE_Command()
		{
			this.velretorEditor.TextInsert("LE");
		}

		private void miInsEQ_Command()
		{
			this.velretorEditor.TextInsert("EQ");
		}

		private void miInsNE_Command()
		{
			this.velretorEditor.TextInsert("NE");
		}

		private void miInsGE_Command()
		{
			this.velretorEditor.TextInsert("GE");
		}

		private void miInsGT_Command()
		{
			this.velretorEditor.TextInsert("GT");
		}

		private void miInsGOTO_Command()
		{
			this.velretorEditor.TextInsert("GOTO");
		}

		private void miInsTHEN_Command()
		{
			this.velretorEditor.TextInsert("THEN");
		}

		private void miIns10_Command()
		{
		}

		private void miInsOpr_Command()
		{
		}

		private void miInsABS_Command()
		{
			this.velretorEditor.TextInsert("ABS");
		}

		private void miInsBIN_Command()
		{
			this.velretorEditor.TextInsert("BIN");
		}

		private void miInsBCD_Command()
		{
			this.velretorEditor.TextInsert("BCD");
		}

		private void miInsFIX_Command()
		{
			this.velretorEditor.TextInsert("FIX");
		}

		private void miInsFUP_Command()
		{
			this.velretorEditor.TextInsert("FUP");
		}

		private void miInsNOT_Command()
		{
			this.velretorEditor.TextInsert("NOT");
		}

		private void miInsOR_Command()
		{
			this.velretorEditor.TextInsert("OR");
		}

		private void miInsXOR_Command()
		{
			this.velretorEditor.TextInsert("XOR");
		}

		private void miInsAND_Command()
		{
			this.velretorEditor.TextInsert("AND");
		}

		private void miInsMOD_Command()
		{
			this.velretorEditor.TextInsert("MOD");
		}

		private void miInsFnc_Command()
		{
		}

		private void miInsSIN_Command()
		{
			this.velretorEditor.TextInsert("SIN");
		}

		private void miInsCOS_Command()
		{
			this.velretorEditor.TextInsert("COS");
		}

		private void miInsTAN_Command()
		{
			this.velretorEditor.TextInsert("TAN");
		}

		private void miInsEXP_Command()
		{
			this.velretorEditor.TextInsert("EXP");
		}

        private void miInsASIN_Command()
        {
            this.velretorEditor.TextInsert("ASIN");
        }
        private void miInsACOS_Command()
        {
            this.velretorEditor.TextInsert("ACOS");
        }
        private void miInsATAN_Command()
        {
            this.velretorEditor.TextInsert("ATAN");
        }
        private void miInsLN_Command()
        {
            this.velretorEditor.TextInsert("LN");
        }
        private void miInsSQRT_Command()
        {
            this.velretorEditor.TextInsert("SQRT");
        }

        /// <summary>
        /// Recreates the axis lists if they were released, lets subclasses fill them, and shows the
        /// coordinate dialog. Each dialog property reading exactly "True" marks that axis as
        /// chosen. The text inserted comes from SetAxisCoordPaste, which returns an empty string
        /// unless a subclass overrides it.
        /// </summary>
        private void miInsCoord_Command()
		{
            if (this.chNameList == null)
            {
                this.chNameList = new List<string>();
            }
            if (this.chAxisNameSelectList == null)
            {
                this.chAxisNameSelectList = new List<List<AxisNameSelect>>();
            }
            this.GetFullAxisName();
			VELRETORCoordSelectForm formInsertCoord = new VELRETORCoordSelectForm(this, this.chAxisNameSelectList, this.chNameList);
			if (formInsertCoord.ShowDialog() == DialogResult.OK)
			{
				bool bG53 = formInsertCoord.DataIsG53;
				bool bNewLine = formInsertCoord.DataIsNewLine;
				List<bool> bAxisList = new List<bool>();
				int formPropCount = formInsertCoord.GetFormPropCount();
				for (int i = 0; i < formPropCount; i++)
				{
					if (formInsertCoord.GetFormProperties(i) == "True")
					{
						bAxisList.Add(true);
					}
					else
					{
						bAxisList.Add(false);
					}
				}
				this.velretorEditor.TextInsert(this.SetAxisCoordPaste(formInsertCoord.ChannelIndex, bAxisList, bG53, bNewLine));
				bAxisList.Clear();
				bAxisList = null;
			}
		}

		private void miNr_Command()
		{
		}

		/// <summary>
		/// Reuses the renumber form while it is still alive and creates a new one once the old one
		/// has been disposed.
		/// </summary>
		private void miNrRenum_Command()
		{
			if (this.fRenumber == null || this.fRenumber.DisposedForm)
			{
				this.fRenumber = new RenumberForm(this);
			}
			this.fRenumber.ShowWindow();
		}

		/// <summary>
		/// Stops the running job, re-enables the menus, hides the search bar and refreshes the
		/// softkey texts.
		/// </summary>
		private void miNrCancel_Command()
		{
			if (this.searchClass != null)
			{
				this.searchClass.WorkBreak = true;
			}
			this.VisibleSearchEnd();
			this.SearchEnable(false);
			if (base.softkeyForm != null)
			{
				base.softkeyForm.softkey.ChangeText();
			}
		}

		/// <summary>
		/// Copies the item's check state into the editor's automatic numbering setting.
		/// </summary>
		private void miNrAuto_Command()
		{
			this.velretorEditor.TextAutoNumber = this.miNrAuto.Checked;
		}

		private void miSetBlockBreak_Command()
		{
			this.velretorEditor.WordWrap = this.miSetBlockBreak.Checked;
		}

		/// <summary>
		/// Sets the shared flag for all editor windows; the others pick it up when they are next
		/// activated.
		/// </summary>
		private void miEnCommFromT_Command()
		{
			EditorWnd.EnabledTcommentFromTValue = this.miEnCommFromT.Checked;
		}

		/// <summary>
		/// Applies the check to the editor and stores it in the registry, where the constructor
		/// reads it back.
		/// </summary>
		private void miScriptErrorSupressed_Command()
		{
			this.velretorEditor.ScriptErrorSupressed = this.miScriptErrorSupressed.Checked;
			this.ChangeRegistry("ScriptErrorSupressed", this.miScriptErrorSupressed.Checked);
		}

		/// <summary>
		/// Takes effect only when the option check passes and the constructor recorded the wizard
		/// as available. Switching it on also switches auto-size on and stores it. The new state is
		/// written to the registry only on this path.
		/// </summary>
		private void miWizardOn_Command()
		{
			if (AlnoTo.Common.State.CheckOption(10, 12, -1) && this.MyVelretorENa)
			{
				this.velretorEditor.WizardOn = this.miWizardOn.Checked;
				if (this.miWizardOn.Checked)
				{
					this.miWizardAutSize.Checked = true;
					this.miWizardAutSize_Command();
				}
				this.ChangeRegistry("WizardOn", this.miWizardOn.Checked);
			}
		}

		private void miWizardAutSize_Command()
		{
			this.velretorEditor.WizardAutSize = this.miWizardAutSize.Checked;
			this.ChangeRegistry("WizardAutSize", this.miWizardAutSize.Checked);
		}

		/// <summary>
		/// Opens the option's subkey for writing, creating it when missing, and stores "true" or
		/// "false" as the string value "Checked" that ReadRegistry expects. It returns silently if
		/// the key cannot be created, and any exception is ignored.
		/// </summary>
		private void ChangeRegistry(string regkey, bool value)
		{
			try
			{
				Microsoft.Win32.RegistryKey registryKey = Config.RkeyMain.OpenSubKey(Config.RegistryPathName + "\\" + regkey, true);
				if (registryKey == null)
				{
					registryKey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName + "\\" + regkey);
					if (registryKey == null)
					{
						return;
					}
				}
				if (value)
				{
					registryKey.SetValue("Checked", "true");
				}
				else
				{
					registryKey.SetValue("Checked", "false");
				}
				registryKey.Close();
			}
			catch (System.Exception exception)
			{
				string message = exception.Message;
			}
		}

		private void miEditOpFont_Command()
		{
		}

		/// <summary>
		/// The three presets keep the current font name and use defaultSize minus 3, defaultSize
		/// and defaultSize plus 3, giving 10, 13 and 16 points.
		/// </summary>
		private void miSetSmall_Command()
		{
			this.Font = new Font(base.Font.Name, this.defaultSize - 3f, Config.FontStyleText);
		}

		private void miSetMiddle_Command()
		{
			this.Font = new Font(base.Font.Name, this.defaultSize, Config.FontStyleText);
		}

		private void miSetBlock_Command()
		{
			this.Font = new Font(base.Font.Name, this.defaultSize + 3f, Config.FontStyleText);
		}

		private void miSetCustom_Command()
		{
			this.velretorFontDialog.ShowDialog();
		}

		private void miEditOpHelp_Command()
		{
		}

		/// <summary>
		/// Archive may be changed only at level 3 or below, the same limit SetSecurity uses. When
		/// the level forbids it or SetAttributes fails, the check is flipped back so it keeps
		/// showing the file's real state.
		/// </summary>
		private void miPropArchive_Command()
		{
			if (this.securityValue > 3)
			{
				this.miPropArchive.Checked = !this.miPropArchive.Checked;
				return;
			}
			if (!this.SetAttributes(FileAttributes.Archive))
			{
				this.miPropArchive.Checked = !this.miPropArchive.Checked;
				return;
			}
		}

		/// <summary>
		/// Read-only follows the same level-3 limit as Archive, with the check flipped back on
		/// refusal or failure.
		/// </summary>
		private void miPropRead_Command()
		{
			if (this.securityValue > 3)
			{
				this.miPropRead.Checked = !this.miPropRead.Checked;
				return;
			}
			if (!this.SetAttributes(FileAttributes.ReadOnly))
			{
				this.miPropRead.Checked = !this.miPropRead.Checked;
				return;
			}
		}

		/// <summary>
		/// Hidden may be changed only at level 1 or below, matching the level at which SetSecurity
		/// stops allowing hidden files.
		/// </summary>
		private void miPropHidden_Command()
		{
			if (this.securityValue > 1)
			{
				this.miPropHidden.Checked = !this.miPropHidden.Checked;
				return;
			}
			if (!this.SetAttributes(FileAttributes.Hidden))
			{
				this.miPropHidden.Checked = !this.miPropHidden.Checked;
				return;
			}
		}

		/// <summary>
		/// System may be changed only at level 0. At any other level the check is put back at once.
		/// </summary>
		private void miPropSystem_Command()
		{
			if (this.securityValue != 0)
			{
				this.miPropSystem.Checked = !this.miPropSystem.Checked;
				return;
			}
			if (!this.SetAttributes(FileAttributes.System))
			{
				this.miPropSystem.Checked = !this.miPropSystem.Checked;
				return;
			}
		}

		/// <summary>
		/// Builds the coordinate text for the chosen channel and axes; this class inserts nothing.
		/// bG53 and bEnter carry the dialog's G53 and new-line choices.
		/// </summary>
		protected virtual string SetAxisCoordPaste(int iCh, List<bool> bAxisList, bool bG53, bool bEnter)
		{
			return "";
		}

        protected virtual void GetFullAxisName()
        {
        }

        /// <summary>
        /// Starts a renumbering job in place of any running one. The start character is the search
        /// text, and the job gets the current selection range, text length, first number and step.
        /// The old thread is aborted before a new one is created.
        /// </summary>
        public void TextRenumbering(char chStart, string nextString, int iNrStart, int iNrStep)
		{
			this.VisibleSearchStart();
			if (this.searchClass != null)
			{
				this.searchClass.WorkBreak = true;
			}
			this.searchClass = new SearchEditorClass(this, chStart.ToString(), nextString);
			this.searchClass.SetSelectPos(this.velretorEditor.SelectionStart, this.velretorEditor.SelectionLength, this.velretorEditor.TextLength);
			this.searchClass.NumberSearch = true;
			this.searchClass.NumberStart = iNrStart;
			this.searchClass.NumberStep = iNrStep;
			if (this.tSearch != null)
			{
				this.tSearch.Abort();
				this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
			}
			else
			{
				this.tSearch = new Thread(new ThreadStart(this.searchClass.DoWork));
			}
			this.tSearch.Priority = ThreadPriority.BelowNormal;
			this.tSearch.Name = "EditorSearchNThread" + this.Index;
			this.tSearch.Start();
		}

		/// <summary>
		/// Disables the menus and shows the running-search message in the editor.
		/// </summary>
		private void VisibleSearchStart()
		{
			this.EnabledMenu(false);
			this.velretorEditor.TextMessage = ResourceMain.ViewSearchRun;
		}

		/// <summary>
		/// Re-enables the menus, scrolls to the caret so the last match is visible, clears the
		/// message and refreshes the softkey texts.
		/// </summary>
		private void VisibleSearchEnd()
		{
			this.EnabledMenu(true);
			this.velretorEditor.ScrollToCaret();
			this.velretorEditor.TextMessage = "";
			if (base.softkeyForm != null)
			{
				base.softkeyForm.softkey.ChangeText();
			}
		}

		/// <summary>
		/// Switches every editing, search, file and insert item together. The wizard item is
		/// enabled only if the editor reports a wizard, and paste is enabled only if the clipboard
		/// holds text.
		/// </summary>
		private void EnabledMenu(bool enabled)
		{
			if (this.velretorEditor.WizardExits)
			{
				this.miWizard.Enabled = enabled;
			}
			else
			{
				this.miWizard.Enabled = false;
			}
			this.miEditCopy.Enabled = enabled;
			this.miEditCut.Enabled = enabled;
			if (enabled)
			{
				this.miEditPaste.Enabled = this.GetIsPasteText();
			}
			else
			{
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

		private bool GetIsPasteText()
		{
			// Mono gives no data object while the clipboard is empty.
			IDataObject data = Clipboard.GetDataObject();
			return data != null && data.GetDataPresent(DataFormats.Text);
		}

		/// <summary>
		/// Disposes the designer container when disposing and suppresses finalization before the
		/// base dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			if (disposing)
			{
				GC.SuppressFinalize(this);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and menus. The main menu holds Run, File, Edit, Insert, numbering,
		/// word wrap and the three wizard items; the operation menu holds properties, options and
		/// font settings. Submenu headers use noActive, toggles use saveActive and the font presets
		/// use saveCheck. The dialog filters start empty and are set by the constructor, and the
		/// search submenu has three blank items before the two CRLF entries.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EditorWnd));
			this.velretorFontDialog = new VELRETORFontDialog(this.components);
			this.velretorOpenFileDialog = new FileDialogOpenNew(this.components);
			this.velretorSaveFileDialog = new FileDialogSaveNew(this.components);
			this.velretorEditor = new VELRETOREditor();
			this.miFile = new VelretorMenuItem();
			this.miFileNew = new VelretorMenuItem();
			this.miFileOpen = new VelretorMenuItem();
			this.miFileSave = new VelretorMenuItem();
			this.miFileSaveas = new VelretorMenuItem();
			this.miEdit = new VelretorMenuItem();
			this.miEditUndo = new VelretorMenuItem();
			this.miEditCut = new VelretorMenuItem();
			this.miEditCopy = new VelretorMenuItem();
			this.miEditPaste = new VelretorMenuItem();
			this.miEditSelAll = new VelretorMenuItem();
			this.miEditSearch = new VelretorMenuItem();
			this.miWizard = new VelretorMenuItem();
			this.miSearchNext = new VelretorMenuItem();
			this.miSearchLast = new VelretorMenuItem();
			this.miSearchRepl = new VelretorMenuItem();
			this.miSearchReplAll = new VelretorMenuItem();
			this.miSearchCancel = new VelretorMenuItem();
            this.miSearchCRLF = new VelretorMenuItem();
			this.miSearchCRLFrepl = new VelretorMenuItem();
			this.miInsert = new VelretorMenuItem();
			this.miInsMix = new VelretorMenuItem();
			this.miInsNumber = new VelretorMenuItem();
			this.miInsDate = new VelretorMenuItem();
			this.miInsWhile = new VelretorMenuItem();
			this.miInsDO = new VelretorMenuItem();
			this.miInsEND = new VelretorMenuItem();
			this.miInsBprnt = new VelretorMenuItem();
			this.miInsDprnt = new VelretorMenuItem();
			this.miInsPopen = new VelretorMenuItem();
			this.miInsPclos = new VelretorMenuItem();
			this.miInsSetvn = new VelretorMenuItem();
			this.miInsCond = new VelretorMenuItem();
			this.miInsIF = new VelretorMenuItem();
			this.miInsLT = new VelretorMenuItem();
			this.miInsLE = new VelretorMenuItem();
			this.miInsEQ = new VelretorMenuItem();
			this.miInsNE = new VelretorMenuItem();
			this.miInsGE = new VelretorMenuItem();
			this.miInsGT = new VelretorMenuItem();
			this.miInsGOTO = new VelretorMenuItem();
			this.miInsTHEN = new VelretorMenuItem();
			this.miIns10 = new VelretorMenuItem();
			this.miInsOpr = new VelretorMenuItem();
			this.miInsABS = new VelretorMenuItem();
			this.miInsBIN = new VelretorMenuItem();
			this.miInsBCD = new VelretorMenuItem();
			this.miInsFIX = new VelretorMenuItem();
			this.miInsFUP = new VelretorMenuItem();
			this.miInsNOT = new VelretorMenuItem();
			this.miInsOR = new VelretorMenuItem();
			this.miInsXOR = new VelretorMenuItem();
			this.miInsAND = new VelretorMenuItem();
            this.miInsMOD = new VelretorMenuItem();
            this.miInsFnc = new VelretorMenuItem();
            this.miInsSIN = new VelretorMenuItem();
			this.miInsCOS = new VelretorMenuItem();
			this.miInsTAN = new VelretorMenuItem();
			this.miInsEXP = new VelretorMenuItem();
            this.miInsASIN = new VelretorMenuItem();
            this.miInsACOS = new VelretorMenuItem();
            this.miInsATAN = new VelretorMenuItem();
            this.miInsLN = new VelretorMenuItem();
            this.miInsSQRT = new VelretorMenuItem();
            this.miInsCoord = new VelretorMenuItem();
			this.miNr = new VelretorMenuItem();
			this.miNrRenum = new VelretorMenuItem();
			this.miNrCancel = new VelretorMenuItem();
			this.miNr2 = new VelretorMenuItem();
			this.miNr3 = new VelretorMenuItem();
			this.miNrAuto = new VelretorMenuItem();
			this.miRunAut = new VelretorMenuItem();
			this.miEdit7 = new VelretorMenuItem();
			this.miEdit8 = new VelretorMenuItem();
			this.miProp = new VelretorMenuItem();
			this.miPropArchive = new VelretorMenuItem();
			this.miPropRead = new VelretorMenuItem();
			this.miPropHidden = new VelretorMenuItem();
			this.miPropSystem = new VelretorMenuItem();
			this.miEditOp2 = new VelretorMenuItem();
			this.miEditOp3 = new VelretorMenuItem();
			this.miEditOp4 = new VelretorMenuItem();
			this.miEditOp5 = new VelretorMenuItem();
			this.miEditOp6 = new VelretorMenuItem();
			this.miEditOp7 = new VelretorMenuItem();
			this.miEditOp8 = new VelretorMenuItem();
			this.miEditOpFont = new VelretorMenuItem();
			this.miSetSmall = new VelretorMenuItem();
			this.miSetMiddle = new VelretorMenuItem();
			this.miSetBlock = new VelretorMenuItem();
			this.miSetCustom = new VelretorMenuItem();
			this.miEditOpHelp = new VelretorMenuItem();
			this.miSetBlockBreak = new VelretorMenuItem();
			this.miEditComm = new VelretorMenuItem();
			this.miEditCommUn = new VelretorMenuItem();
			this.miWizardOn = new VelretorMenuItem();
			this.miWizardAutSize = new VelretorMenuItem();
			this.miScriptErrorSupressed = new VelretorMenuItem();
			this.miEnCommFromT = new VelretorMenuItem();
			this.miEdit6 = new VelretorMenuItem();
			this.miEditSelLine = new VelretorMenuItem();
			this.ClientPanel.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.captionBar, "captionBar");
			this.ClientPanel.Controls.Add(this.velretorEditor);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			this.mainMenuVELRETOR.MenuItems.Add(this.miRunAut);
			this.mainMenuVELRETOR.MenuItems.Add(this.miFile);
			this.mainMenuVELRETOR.MenuItems.Add(this.miEdit);
			this.mainMenuVELRETOR.MenuItems.Add(this.miInsert);
			this.mainMenuVELRETOR.MenuItems.Add(this.miNr);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSetBlockBreak);
			this.mainMenuVELRETOR.MenuItems.Add(this.miWizard);
			this.mainMenuVELRETOR.MenuItems.Add(this.miWizardOn);
			this.mainMenuVELRETOR.MenuItems.Add(this.miWizardAutSize);
			this.mainMenuOperation.MenuItems.Add(this.miProp);
			this.mainMenuOperation.MenuItems.Add(this.miScriptErrorSupressed);
			this.mainMenuOperation.MenuItems.Add(this.miEnCommFromT);
			this.mainMenuOperation.MenuItems.Add(this.miEditOp4);
			this.mainMenuOperation.MenuItems.Add(this.miEditOp5);
			this.mainMenuOperation.MenuItems.Add(this.miEditOp6);
			this.mainMenuOperation.MenuItems.Add(this.miEditOp7);
			this.mainMenuOperation.MenuItems.Add(this.miEditOp8);
			this.mainMenuOperation.MenuItems.Add(this.miEditOpFont);
			this.mainMenuOperation.MenuItems.Add(this.miEditOpHelp);
			this.velretorOpenFileDialog.FileName = "";
			this.velretorOpenFileDialog.Filter = "";
			this.velretorOpenFileDialog.FilterIndex = 1;
            this.velretorOpenFileDialog.InitialDirectory = "";

			this.velretorSaveFileDialog.FileName = "";
			this.velretorSaveFileDialog.Filter = "";
			this.velretorSaveFileDialog.FilterIndex = 1;
			this.velretorSaveFileDialog.InitialDirectory = "";

			resources.ApplyResources(this.velretorEditor, "velretorEditor");
			this.velretorEditor.Name = "velretorEditor";
			this.velretorEditor.SelectedText = "";
			this.velretorEditor.WordWrap = false;
			this.miFile.MenuItems.Add(this.miFileNew);
			this.miFile.MenuItems.Add(this.miFileOpen);
			this.miFile.MenuItems.Add(this.miFileSave);
			this.miFile.MenuItems.Add(this.miFileSaveas);
			resources.ApplyResources(this.miFile, "miFile");
			this.miFile.Type = VelretorMenuItem.tItemMode.noActive;
			this.miFile.Command += new VelretorMenuItem.tCommand(this.miFile_Command);
			resources.ApplyResources(this.miFileNew, "miFileNew");
			this.miFileNew.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miFileNew.Command += new VelretorMenuItem.tCommand(this.miFileNew_Command);
			resources.ApplyResources(this.miFileOpen, "miFileOpen");
			this.miFileOpen.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miFileOpen.Command += new VelretorMenuItem.tCommand(this.miFileOpen_Command);
			resources.ApplyResources(this.miFileSave, "miFileSave");
			this.miFileSave.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miFileSave.Command += new VelretorMenuItem.tCommand(this.miFileSave_Command);
			resources.ApplyResources(this.miFileSaveas, "miFileSaveas");
			this.miFileSaveas.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miFileSaveas.Command += new VelretorMenuItem.tCommand(this.miFileSaveas_Command);
			this.miEdit.MenuItems.Add(this.miEditUndo);
			this.miEdit.MenuItems.Add(this.miEditCut);
			this.miEdit.MenuItems.Add(this.miEditCopy);
			this.miEdit.MenuItems.Add(this.miEditPaste);
			this.miEdit.MenuItems.Add(this.miEditSelAll);
			this.miEdit.MenuItems.Add(this.miEditSearch);
			this.miEdit.MenuItems.Add(this.miEditSelLine);
			this.miEdit.MenuItems.Add(this.miEdit6);
			this.miEdit.MenuItems.Add(this.miEditComm);
			this.miEdit.MenuItems.Add(this.miEditCommUn);
			resources.ApplyResources(this.miEdit, "miEdit");
			this.miEdit.Type = VelretorMenuItem.tItemMode.noActive;
			this.miEdit.Command += new VelretorMenuItem.tCommand(this.miEdit_Command);
			resources.ApplyResources(this.miEditUndo, "miEditUndo");
			this.miEditUndo.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditUndo.Command += new VelretorMenuItem.tCommand(this.miEditUndo_Command);
			resources.ApplyResources(this.miEditCut, "miEditCut");
			this.miEditCut.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditCut.Command += new VelretorMenuItem.tCommand(this.miEditCut_Command);
			resources.ApplyResources(this.miEditCopy, "miEditCopy");
			this.miEditCopy.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditCopy.Command += new VelretorMenuItem.tCommand(this.miEditCopy_Command);
			resources.ApplyResources(this.miEditPaste, "miEditPaste");
			this.miEditPaste.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditPaste.Command += new VelretorMenuItem.tCommand(this.miEditPaste_Command);
			resources.ApplyResources(this.miEditSelAll, "miEditSelAll");
			this.miEditSelAll.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditSelAll.Command += new VelretorMenuItem.tCommand(this.miEditSelAll_Command);
			resources.ApplyResources(this.miEditSelLine, "miEditSelLine");
			this.miEditSelLine.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditSelLine.Command += new VelretorMenuItem.tCommand(this.miEditSelLine_Command);
			resources.ApplyResources(this.miEdit6, "miEdit6");
			this.miEdit6.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miWizard, "miWizard");
			this.miWizard.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEditComm, "miEditComm");
			this.miEditComm.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditComm.Command += new VelretorMenuItem.tCommand(this.miEditComm_Command);
			resources.ApplyResources(this.miEditCommUn, "miEditCommUn");
			this.miEditCommUn.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditCommUn.Command += new VelretorMenuItem.tCommand(this.miEditCommUn_Command);
			this.miEditSearch.MenuItems.Add(this.miSearchNext);
			this.miEditSearch.MenuItems.Add(this.miSearchLast);
			this.miEditSearch.MenuItems.Add(this.miSearchRepl);
			this.miEditSearch.MenuItems.Add(this.miSearchReplAll);
			this.miEditSearch.MenuItems.Add(this.miSearchCancel);
            this.miEditSearch.MenuItems.Add(new VelretorMenuItem());
            this.miEditSearch.MenuItems.Add(new VelretorMenuItem());
            this.miEditSearch.MenuItems.Add(new VelretorMenuItem());
            this.miEditSearch.MenuItems.Add(this.miSearchCRLF);
			this.miEditSearch.MenuItems.Add(this.miSearchCRLFrepl);
			resources.ApplyResources(this.miEditSearch, "miEditSearch");
			this.miEditSearch.Type = VelretorMenuItem.tItemMode.noActive;
			this.miEditSearch.Command += new VelretorMenuItem.tCommand(this.miEditSearch_Command);
			this.miEditSearch.EscapePressed += new VelretorMenuItem.tCommand(this.miEditSearch_EscapePressed);
			resources.ApplyResources(this.miSearchNext, "miSearchNext");
			this.miSearchNext.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSearchNext.Command += new VelretorMenuItem.tCommand(this.miSearchNext_Command);
			resources.ApplyResources(this.miSearchLast, "miSearchLast");
			this.miSearchLast.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSearchLast.Command += new VelretorMenuItem.tCommand(this.miSearchLast_Command);
			resources.ApplyResources(this.miSearchRepl, "miSearchRepl");
			this.miSearchRepl.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSearchRepl.Command += new VelretorMenuItem.tCommand(this.miSearchRepl_Command);
			resources.ApplyResources(this.miSearchReplAll, "miSearchReplAll");
			this.miSearchReplAll.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSearchReplAll.Command += new VelretorMenuItem.tCommand(this.miSearchReplAll_Command);
			resources.ApplyResources(this.miSearchCancel, "miSearchCancel");
			this.miSearchCancel.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSearchCancel.Command += new VelretorMenuItem.tCommand(this.miSearchCancel_Command);
            resources.ApplyResources(this.miSearchCRLF, "miSearchCRLF");
			this.miSearchCRLF.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSearchCRLF.Command += new VelretorMenuItem.tCommand(this.miSearchCRLF_Command);
			resources.ApplyResources(this.miSearchCRLFrepl, "miSearchCRLFrepl");
			this.miSearchCRLFrepl.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSearchCRLFrepl.Command += new VelretorMenuItem.tCommand(this.miSearchCRLFrepl_Command);
			this.miInsert.MenuItems.Add(this.miInsMix);
			this.miInsert.MenuItems.Add(this.miInsCond);
			this.miInsert.MenuItems.Add(this.miInsOpr);
			this.miInsert.MenuItems.Add(this.miInsFnc);
			this.miInsert.MenuItems.Add(this.miInsCoord);
			resources.ApplyResources(this.miInsert, "miInsert");
			this.miInsert.Type = VelretorMenuItem.tItemMode.noActive;
			this.miInsert.Command += new VelretorMenuItem.tCommand(this.miInsert_Command);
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
			this.miInsMix.Type = VelretorMenuItem.tItemMode.noActive;
			this.miInsMix.Command += new VelretorMenuItem.tCommand(this.miInsMix_Command);
			resources.ApplyResources(this.miInsNumber, "miInsNumber");
			this.miInsNumber.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsNumber.Command += new VelretorMenuItem.tCommand(this.miInsNumber_Command);
			resources.ApplyResources(this.miInsDate, "miInsDate");
			this.miInsDate.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsDate.Command += new VelretorMenuItem.tCommand(this.miInsDate_Command);
			resources.ApplyResources(this.miInsWhile, "miInsWhile");
			this.miInsWhile.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsWhile.Command += new VelretorMenuItem.tCommand(this.miInsWhile_Command);
			resources.ApplyResources(this.miInsDO, "miInsDO");
			this.miInsDO.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsDO.Command += new VelretorMenuItem.tCommand(this.miInsDO_Command);
			resources.ApplyResources(this.miInsEND, "miInsEND");
			this.miInsEND.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsEND.Command += new VelretorMenuItem.tCommand(this.miInsEND_Command);
			resources.ApplyResources(this.miInsBprnt, "miInsBprnt");
			this.miInsBprnt.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsBprnt.Command += new VelretorMenuItem.tCommand(this.miInsBprnt_Command);
			resources.ApplyResources(this.miInsDprnt, "miInsDprnt");
			this.miInsDprnt.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsDprnt.Command += new VelretorMenuItem.tCommand(this.miInsDprnt_Command);
			resources.ApplyResources(this.miInsPopen, "miInsPopen");
			this.miInsPopen.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsPopen.Command += new VelretorMenuItem.tCommand(this.miInsPopen_Command);
			resources.ApplyResources(this.miInsPclos, "miInsPclos");
			this.miInsPclos.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsPclos.Command += new VelretorMenuItem.tCommand(this.miInsPclos_Command);
			resources.ApplyResources(this.miInsSetvn, "miInsSetvn");
			this.miInsSetvn.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsSetvn.Command += new VelretorMenuItem.tCommand(this.miInsSetvn_Command);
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
			this.miInsCond.Type = VelretorMenuItem.tItemMode.noActive;
			this.miInsCond.Command += new VelretorMenuItem.tCommand(this.miInsCond_Command);
			resources.ApplyResources(this.miInsIF, "miInsIF");
			this.miInsIF.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsIF.Command += new VelretorMenuItem.tCommand(this.miInsIF_Command);
			resources.ApplyResources(this.miInsLT, "miInsLT");
			this.miInsLT.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsLT.Command += new VelretorMenuItem.tCommand(this.miInsLT_Command);
			resources.ApplyResources(this.miInsLE, "miInsLE");
			this.miInsLE.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsLE.Command += new VelretorMenuItem.tCommand(this.miInsLE_Command);
			resources.ApplyResources(this.miInsEQ, "miInsEQ");
			this.miInsEQ.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsEQ.Command += new VelretorMenuItem.tCommand(this.miInsEQ_Command);
			resources.ApplyResources(this.miInsNE, "miInsNE");
			this.miInsNE.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsNE.Command += new VelretorMenuItem.tCommand(this.miInsNE_Command);
			resources.ApplyResources(this.miInsGE, "miInsGE");
			this.miInsGE.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsGE.Command += new VelretorMenuItem.tCommand(this.miInsGE_Command);
			resources.ApplyResources(this.miInsGT, "miInsGT");
			this.miInsGT.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsGT.Command += new VelretorMenuItem.tCommand(this.miInsGT_Command);
			resources.ApplyResources(this.miInsGOTO, "miInsGOTO");
			this.miInsGOTO.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsGOTO.Command += new VelretorMenuItem.tCommand(this.miInsGOTO_Command);
			resources.ApplyResources(this.miInsTHEN, "miInsTHEN");
			this.miInsTHEN.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsTHEN.Command += new VelretorMenuItem.tCommand(this.miInsTHEN_Command);
			resources.ApplyResources(this.miIns10, "miIns10");
			this.miIns10.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miIns10.Command += new VelretorMenuItem.tCommand(this.miIns10_Command);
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
			this.miInsOpr.Type = VelretorMenuItem.tItemMode.noActive;
			this.miInsOpr.Command += new VelretorMenuItem.tCommand(this.miInsOpr_Command);
			resources.ApplyResources(this.miInsABS, "miInsABS");
			this.miInsABS.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsABS.Command += new VelretorMenuItem.tCommand(this.miInsABS_Command);
			resources.ApplyResources(this.miInsBIN, "miInsBIN");
			this.miInsBIN.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsBIN.Command += new VelretorMenuItem.tCommand(this.miInsBIN_Command);
			resources.ApplyResources(this.miInsBCD, "miInsBCD");
			this.miInsBCD.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsBCD.Command += new VelretorMenuItem.tCommand(this.miInsBCD_Command);
			resources.ApplyResources(this.miInsFIX, "miInsFIX");
			this.miInsFIX.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsFIX.Command += new VelretorMenuItem.tCommand(this.miInsFIX_Command);
			resources.ApplyResources(this.miInsFUP, "miInsFUP");
			this.miInsFUP.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsFUP.Command += new VelretorMenuItem.tCommand(this.miInsFUP_Command);
			resources.ApplyResources(this.miInsNOT, "miInsNOT");
			this.miInsNOT.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsNOT.Command += new VelretorMenuItem.tCommand(this.miInsNOT_Command);
			resources.ApplyResources(this.miInsOR, "miInsOR");
			this.miInsOR.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsOR.Command += new VelretorMenuItem.tCommand(this.miInsOR_Command);
			resources.ApplyResources(this.miInsXOR, "miInsXOR");
			this.miInsXOR.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsXOR.Command += new VelretorMenuItem.tCommand(this.miInsXOR_Command);
			resources.ApplyResources(this.miInsAND, "miInsAND");
			this.miInsAND.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsAND.Command += new VelretorMenuItem.tCommand(this.miInsAND_Command);
			resources.ApplyResources(this.miInsMOD, "miInsMOD");
			this.miInsMOD.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsMOD.Command += new VelretorMenuItem.tCommand(this.miInsMOD_Command);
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
			this.miInsFnc.Type = VelretorMenuItem.tItemMode.noActive;
			this.miInsFnc.Command += new VelretorMenuItem.tCommand(this.miInsFnc_Command);
			resources.ApplyResources(this.miInsSIN, "miInsSIN");
			this.miInsSIN.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsSIN.Command += new VelretorMenuItem.tCommand(this.miInsSIN_Command);
			resources.ApplyResources(this.miInsCOS, "miInsCOS");
			this.miInsCOS.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsCOS.Command += new VelretorMenuItem.tCommand(this.miInsCOS_Command);
			resources.ApplyResources(this.miInsTAN, "miInsTAN");
			this.miInsTAN.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsTAN.Command += new VelretorMenuItem.tCommand(this.miInsTAN_Command);
			resources.ApplyResources(this.miInsEXP, "miInsEXP");
			this.miInsEXP.Type = VelretorMenuItem.tItemMode.saveMenuItem;
            this.miInsEXP.Command += new VelretorMenuItem.tCommand(this.miInsEXP_Command);
            resources.ApplyResources(this.miInsASIN, "miInsASIN");
            this.miInsASIN.Type = VelretorMenuItem.tItemMode.saveMenuItem;
            this.miInsASIN.Command += new VelretorMenuItem.tCommand(this.miInsASIN_Command);
            resources.ApplyResources(this.miInsACOS, "miInsACOS");
            this.miInsACOS.Type = VelretorMenuItem.tItemMode.saveMenuItem;
            this.miInsACOS.Command += new VelretorMenuItem.tCommand(this.miInsACOS_Command);
            resources.ApplyResources(this.miInsATAN, "miInsATAN");
            this.miInsATAN.Type = VelretorMenuItem.tItemMode.saveMenuItem;
            this.miInsATAN.Command += new VelretorMenuItem.tCommand(this.miInsATAN_Command);
            resources.ApplyResources(this.miInsLN, "miInsLN");
            this.miInsLN.Type = VelretorMenuItem.tItemMode.saveMenuItem;
            this.miInsLN.Command += new VelretorMenuItem.tCommand(this.miInsLN_Command);
            resources.ApplyResources(this.miInsSQRT, "miInsSQRT");
            this.miInsSQRT.Type = VelretorMenuItem.tItemMode.saveMenuItem;
            this.miInsSQRT.Command += new VelretorMenuItem.tCommand(this.miInsSQRT_Command);
            resources.ApplyResources(this.miInsCoord, "miInsCoord");
			this.miInsCoord.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miInsCoord.Command += new VelretorMenuItem.tCommand(this.miInsCoord_Command);
			this.miNr.MenuItems.Add(this.miNrRenum);
			this.miNr.MenuItems.Add(this.miNrCancel);
			this.miNr.MenuItems.Add(this.miNr2);
			this.miNr.MenuItems.Add(this.miNr3);
			this.miNr.MenuItems.Add(this.miNrAuto);
			resources.ApplyResources(this.miNr, "miNr");
			this.miNr.Type = VelretorMenuItem.tItemMode.noActive;
			this.miNr.Command += new VelretorMenuItem.tCommand(this.miNr_Command);
			resources.ApplyResources(this.miNrRenum, "miNrRenum");
			this.miNrRenum.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miNrRenum.Command += new VelretorMenuItem.tCommand(this.miNrRenum_Command);
			resources.ApplyResources(this.miNrCancel, "miNrCancel");
			this.miNrCancel.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miNrCancel.Command += new VelretorMenuItem.tCommand(this.miNrCancel_Command);
			resources.ApplyResources(this.miNr2, "miNr2");
			this.miNr2.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miNr3, "miNr3");
			this.miNr3.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miNrAuto, "miNrAuto");
			this.miNrAuto.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miNrAuto.Command += new VelretorMenuItem.tCommand(this.miNrAuto_Command);
			resources.ApplyResources(this.miRunAut, "miRunAut");
			this.miRunAut.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miRunAut.Command += new VelretorMenuItem.tCommand(this.miRunAut_Command);
			resources.ApplyResources(this.miEdit7, "miEdit7");
			this.miEdit7.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEdit8, "miEdit8");
			this.miEdit8.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miProp.MenuItems.Add(this.miPropArchive);
			this.miProp.MenuItems.Add(this.miPropRead);
			this.miProp.MenuItems.Add(this.miPropHidden);
			this.miProp.MenuItems.Add(this.miPropSystem);
			resources.ApplyResources(this.miProp, "miProp");
			this.miProp.Type = VelretorMenuItem.tItemMode.noActive;
			resources.ApplyResources(this.miPropArchive, "miPropArchive");
			this.miPropArchive.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miPropArchive.Command += new VelretorMenuItem.tCommand(this.miPropArchive_Command);
			resources.ApplyResources(this.miPropRead, "miPropRead");
			this.miPropRead.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miPropRead.Command += new VelretorMenuItem.tCommand(this.miPropRead_Command);
			resources.ApplyResources(this.miPropHidden, "miPropHidden");
			this.miPropHidden.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miPropHidden.Command += new VelretorMenuItem.tCommand(this.miPropHidden_Command);
			resources.ApplyResources(this.miPropSystem, "miPropSystem");
			this.miPropSystem.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miPropSystem.Command += new VelretorMenuItem.tCommand(this.miPropSystem_Command);
			resources.ApplyResources(this.miEditOp2, "miEditOp2");
			this.miEditOp2.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEditOp3, "miEditOp3");
			this.miEditOp3.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEditOp4, "miEditOp4");
			this.miEditOp4.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEditOp5, "miEditOp5");
			this.miEditOp5.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEditOp6, "miEditOp6");
			this.miEditOp6.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEditOp7, "miEditOp7");
			this.miEditOp7.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			resources.ApplyResources(this.miEditOp8, "miEditOp8");
			this.miEditOp8.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditOpFont.MenuItems.Add(this.miSetSmall);
			this.miEditOpFont.MenuItems.Add(this.miSetMiddle);
			this.miEditOpFont.MenuItems.Add(this.miSetBlock);
			this.miEditOpFont.MenuItems.Add(this.miSetCustom);
			resources.ApplyResources(this.miEditOpFont, "miEditOpFont");
			this.miEditOpFont.Type = VelretorMenuItem.tItemMode.noActive;
			this.miEditOpFont.Command += new VelretorMenuItem.tCommand(this.miEditOpFont_Command);
			this.miSetSmall.Checked = true;
			resources.ApplyResources(this.miSetSmall, "miSetSmall");
			this.miSetSmall.Type = VelretorMenuItem.tItemMode.saveCheck;
			this.miSetSmall.Command += new VelretorMenuItem.tCommand(this.miSetSmall_Command);
			resources.ApplyResources(this.miSetMiddle, "miSetMiddle");
			this.miSetMiddle.Type = VelretorMenuItem.tItemMode.saveCheck;
			this.miSetMiddle.Command += new VelretorMenuItem.tCommand(this.miSetMiddle_Command);
			resources.ApplyResources(this.miSetBlock, "miSetBlock");
			this.miSetBlock.Type = VelretorMenuItem.tItemMode.saveCheck;
			this.miSetBlock.Command += new VelretorMenuItem.tCommand(this.miSetBlock_Command);
			resources.ApplyResources(this.miSetCustom, "miSetCustom");
			this.miSetCustom.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miSetCustom.Command += new VelretorMenuItem.tCommand(this.miSetCustom_Command);
			resources.ApplyResources(this.miEditOpHelp, "miEditOpHelp");
			this.miEditOpHelp.Type = VelretorMenuItem.tItemMode.saveMenuItem;
			this.miEditOpHelp.Command += new VelretorMenuItem.tCommand(this.miEditOpHelp_Command);
			resources.ApplyResources(this.miSetBlockBreak, "miSetBlockBreak");
			this.miSetBlockBreak.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miSetBlockBreak.Command += new VelretorMenuItem.tCommand(this.miSetBlockBreak_Command);
			this.miWizardOn.Text = "myVELRETOR ON";
			this.miWizardOn.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miWizardOn.Command += new VelretorMenuItem.tCommand(this.miWizardOn_Command);
			this.miWizardAutSize.Text = "myVELRETOR Autosize";
			this.miWizardAutSize.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miWizardAutSize.Command += new VelretorMenuItem.tCommand(this.miWizardAutSize_Command);
			this.miScriptErrorSupressed.Text = "Err. Supressed";
			this.miScriptErrorSupressed.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miScriptErrorSupressed.Command += new VelretorMenuItem.tCommand(this.miScriptErrorSupressed_Command);
			this.miEnCommFromT.Text = "Comment from T value";
			this.miEnCommFromT.Type = VelretorMenuItem.tItemMode.saveActive;
			this.miEnCommFromT.Command += new VelretorMenuItem.tCommand(this.miEnCommFromT_Command);
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			resources.ApplyResources(this,"$this");
			this.ClientSizeMain = new Size(394, 239);
			this.Name = "EditorWnd";
			this.ClientPanel.ResumeLayout(false);
			base.ResumeLayout(false);

		}
	}
}
