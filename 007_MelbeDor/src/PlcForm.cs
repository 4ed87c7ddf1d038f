/*
 * Hosts a touch form that edits PLC ladder-diagram programs, with ladder diagram controls, a
 * symbol list, message, button, M-code and keyboard tabs, and the menus that drive them. Each
 * constructor calls PlcFormInit and then hooks ActiveLadder and the form's show and hide events.
 * The constructor that takes a file name defers loading that program to the first OnPaint. While
 * editing, focusing a ladder element selects the matching row in the symbol list, DiagramKeys maps
 * shortcut keys to editor commands, and the mouse wheel goes to whichever pane lies under the
 * pointer. On close the scale choice and recent-file list are written to the registry, and static
 * members share the PC-editor flag, the registry switch and the cursor handles across every
 * instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Microsoft.Win32;
using RaldeRex;
using TelmeDor;
using CalraDor;
using MelbeDor.PlcInterpreter;
using MelbeDor.Undo;
using MelbeDor.Icons;
using System.Collections.Generic;
using AlnoTo.PLC;
using AlnoTo.Direct.PLC;


namespace MelbeDor
{
    public partial class PlcForm : TouchForm
	{
		#region Fileds-Properties
        /// <summary>
        /// Has the same signature as WriteToStatus, so that method fits this delegate.
        /// </summary>
        public delegate void tWriteToStatusDelegate(string iText);
        public delegate bool PerformLoadPlcDelegate(string plcName, bool ladderOnly);
        public delegate void PrintDelegate();
        /// <summary>
        /// Type of the callback stored by SetEnableCallBack in enablecallback.
        /// </summary>
        public delegate bool EnableCallBack();

        /// <summary>
        /// True in the offline PC editor. Static, because the dialogs and the ladder read it
        /// without a form.
        /// </summary>
        public static bool PCVersion = false;
        /// <summary>
        /// Settings are read from and written to the registry while set. PCForm switches it off
        /// with /noreg.
        /// </summary>
        static bool fSaveRegistry = true;
        /// <summary>
        /// Held while the Shift key is down, for range selection in the ladder.
        /// </summary>
        public static bool SHIFTKey = false;
        /// <summary>
        /// Cursor handles, indexed by the *_cur constants below.
        /// </summary>
        static IntPtr[] Custom_cursors = new IntPtr[NumbOfCursors];

        /// <summary>
        /// Assigned only through SetEnableCallBack; it stays null until then.
        /// </summary>
        private  EnableCallBack enablecallback; 

		private string WorkPath = "";
		
		/// <summary>
		/// Top-left corners in form client coordinates. SetMouseWheelValue compares the pointer
		/// with the first two to decide whether the wheel scrolls the active ladder or the
		/// bottom-right tabs. They start at (0,0), so until they are set the hit tests measure from
		/// the form's top-left corner.
		/// </summary>
		public Point ActiveLadderLocation = new Point(0,0);
		public Point BottomTabPageLocation = new Point(0,0);
		public Point TopTabPageLocation = new Point(0,0);

		public bool MouseEventsEnable = true;

		private bool bMouseDown;

		/// <summary>
		/// Recent-file list. OnClosed writes at most its first ten entries to the registry, and
		/// DisposeAll clears it.
		/// </summary>
		private List<string> strFileArray;
		/// <summary>
		/// name of the plc to load at the application start up
		/// </summary>
		private string PLCAutoLoadName; 
		
		/// <summary>
		/// Each constant indexes Custom_cursors and matches the resource "cur" plus that number
		/// read by Init_Cursors. A new cursor needs its own constant, a matching resource, and a
		/// larger NumbOfCursors.
		/// </summary>
		public const byte Opened_cur = 0;
		public const byte Closed_cur = 1;
		public const byte Out_cur = 2;
		public const byte OutNot_cur = 3;
		public const byte Left_cur = 4;
		public const byte Down_cur = 5;
		public const byte Right_cur = 6;
		public const byte NormalL_cur = 7;
		public const byte LForm_cur = 8;
		public const byte Vertical_cur = 9;
		public const byte SimpleLine_cur = 10;
		public const byte Instruction_cur = 11;
		public const byte Up_cur = 12;
		/// <summary>
		/// One past the highest cursor index. It sizes Custom_cursors and bounds the loading loop
		/// in Init_Cursors.
		/// </summary>
		public const byte NumbOfCursors = 13;
        
        internal bool bLeftSideNr = false; 

		/// <summary>
		/// The ladder that every constructor hooks for yellow-focus changes, that the mouse wheel
		/// scrolls and that DisposeAll disposes. Constructors dereference it right after
		/// PlcFormInit, so it must be set by then.
		/// </summary>
		public LadderDiagramCtrl ActiveLadder;
        protected List<LadderDiagramCtrl> LadderControls = new List<LadderDiagramCtrl>();     // list of ladder diagram controls (one ordinary)

		private const string PcFileNameConfig = "PlcFileName.Config";
        /// <summary>
        /// Holds the file part with its leading separator and without extension; fPlcDirName holds
        /// the absolute directory. The PlcFileName setter fills both.
        /// </summary>
        private string fPlcFileName = "";
		/// <summary>
		/// Appended by PlcLoad to the extensionless PlcFileName before loading.
		/// </summary>
		private string fPlcFileExt = "";
		private string fPlcDirName = "";
		/// <summary>
		/// Directory the PlcFileName setter uses when the given name contains no separator.
		/// </summary>
		private string fPlcDirNameDefault="";
        /// <summary>
        /// Name passed to the file-name constructor; OnPaint hands it to LoadPlc.
        /// </summary>
        private string strLoadFileName = "";

		private List<string>    errorList = new List<string>();
		private bool GoodCompile = true; 

        public MelbeDor.Undo.UndoEngine theUndoEngine = new MelbeDor.Undo.UndoEngine();
		public List<string> findHistory = new List<string>();
		public string findWhat = "";
		public bool matchWhole = true;
		public bool splitBox = true;
        public bool matchCase = true;
		public bool searchInComments = true;
		public string ReplaceWidth = "";

		/// <summary>
		/// Set after the first auto-load attempt so OnPaint loads only once, even when loading
		/// fails. It stays false when no auto-load name was given, so each paint then still runs
		/// Application.DoEvents.
		/// </summary>
		private bool bLoadPlcFirst=false;
        /// <summary>
        /// True between OnHandleCreated and OnHandleDestroyed.
        /// </summary>
        private bool bCreate=false;
        bool bFirstRun;
		bool ReCompile;

        private RaldeRex.PlcMessageView.ClassCallback CallBack;
        private bool fEditDisabled;
        private EventReloadPLCDelegate _ReloadPlcEv;
        private bool fModified;
        private bool fCompiled;
        private LadderDiagramCtrl oldChannel;
        private FindAndReplaceForm farf;
        private bool farfOpen;
        private bool SelDlgOpen;
        private SelectDialog selDlg;
        private EventNewCompileDelegate _rNewCompile;
		#endregion

		#region Controls
        private System.ComponentModel.IContainer components;
        private LadderDiagramCtrl ladderDiagram1;
        protected SymbolicListView fSymbolicView;
        private LadderDiagramCtrl ladderDiagram2;
        private System.Windows.Forms.ListView CrossReferenceList;
        private System.Windows.Forms.MainMenu mainMenu1;
        private TelmeDor.VelretorMenuItem miFile;
        private TelmeDor.VelretorMenuItem miEdit;
        private TelmeDor.VelretorMenuItem miRun;
        private TelmeDor.VelretorMenuItem miNew;
        private TelmeDor.VelretorMenuItem miOpen;
        private TelmeDor.VelretorMenuItem miExportPlc;
        private TelmeDor.VelretorMenuItem miSave;
        private TelmeDor.VelretorMenuItem miExport;
        private TelmeDor.VelretorMenuItem miImport;
        private TelmeDor.VelretorMenuItem miFind;
        private TelmeDor.VelretorMenuItem miComp;
        private TelmeDor.VelretorMenuItem miStart;
        private TelmeDor.VelretorMenuItem miStop;
        private TelmeDor.VelretorMenuItem miDelLine;
        private TelmeDor.VelretorMenuItem miInsLine;
        private TelmeDor.VelretorMenuItem miCopy;
        private TelmeDor.VelretorMenuItem miPaste;
        private TelmeDor.VelretorMenuItem miUndo;
        private TelmeDor.VelretorMenuItem miRedo;
        private TelmeDor.VelretorMenuItem miDelete;
        private TelmeDor.VelretorMenuItem menuItem1;
        private TelmeDor.VelretorMenuItem miSymFindAllRef;
        public TelmeDor.VelretorMenuItem miSymDelete;
        private TelmeDor.VelretorMenuItem miSymEdit;
        private TelmeDor.VelretorMenuItem miSymAdd;
        private TelmeDor.VelretorMenuItem miSymCheck;
        private TelmeDor.VelretorMenuItem miSymSortBySym;
        private TelmeDor.VelretorMenuItem miSymSortByPhys;
        private TelmeDor.TouchSplitter splitter1;
        private GroupPanel panel1;
        private TelmeDor.VelretorMenuItem miDeleteSelectedLines;
        private TelmeDor.VelretorMenuItem menuItem2;
        private TelmeDor.VelretorMenuItem miCreateLinesAndPaste;
        private TelmeDor.VelretorMenuItem miInsertColumn;
        private TelmeDor.VelretorMenuItem miInvertCondition;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox X1box;
        private System.Windows.Forms.TextBox Y1box;
        private System.Windows.Forms.Button button1;
        private TelmeDor.VelretorMenuItem menuItem3;
        private TelmeDor.VelretorMenuItem resetRemarkItem;
        private TelmeDor.VelretorMenuItem miLoadNC;
        private TelmeDor.VelretorMenuItem menuItemDelNC;
        private TelmeDor.VelretorMenuItem menuDelImported;
        private TelmeDor.VelretorMenuItem exportNCSymbols;
        private TelmeDor.VelretorMenuItem importNCSymbols;
        private TelmeDor.VelretorMenuItem exportScopeSymbols;
        private TelmeDor.VelretorMenuItem importScopeSymbols;
        public System.Windows.Forms.StatusBar myStatusBar;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private TelmeDor.VelretorMenuItem itemSelect;
        private TelmeDor.VelretorMenuItem itemGo;
        private TelmeDor.VelretorMenuItem miCodeBox;
        private TelmeDor.VelretorMenuItem miCurrElem;
        private System.Windows.Forms.Panel largePanelRight;
        private System.Windows.Forms.Panel largePanelLeft;
        private TelmeDor.TouchSplitter splitterInPanelRight;
        private TelmeDor.TouchSplitter splitterInPanelLeft;
        private TelmeDor.VelretorMenuItem itNavBck;
        private TelmeDor.VelretorMenuItem itNavFor;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage21;
        private System.Windows.Forms.TabPage tabPage22;
        private System.Windows.Forms.TreeView reviewBox;
        private TelmeDor.VelretorMenuItem miRefreshInterVal;
        private TelmeDor.VelretorMenuItem miImpSymDefRef;
        private TelmeDor.VelretorMenuItem miExportLadder;
        private TelmeDor.VelretorMenuItem miImportLadder;
        private System.Windows.Forms.TabPage tabPage3;
        private TelmeDor.NumericTextBox summaryBox;
        private System.Windows.Forms.TextBox textBox2;
        private TelmeDor.VelretorMenuItem miCompare;
        private GroupIcon lineGroup;
        private GroupIcon outsGroup;
        private GroupIcon timGroup;
        private GroupIcon msgGroup;
        private GroupIcon movGroup;
        private GroupIcon adbGroup;
        private GroupIcon floatGroup;
        private GroupIcon convertGroup;
        public GroupIcon toolGroup;
        private GroupIcon sbsGroup;
        /// <summary>
        /// SetMouseWheelValue passes the wheel to the page at index 1 (messages), 2 (PLC buttons),
        /// 3 (M-codes) or 4 (new keyboard). Index 0 gets no wheel handling.
        /// </summary>
        private System.Windows.Forms.TabControl rightBottomTabs;
        private System.Windows.Forms.TabPage SymbolsPage;
        private System.Windows.Forms.TabPage MessagePage;
        private System.Windows.Forms.TabPage PlcButtonsPage;
        private System.Windows.Forms.TabPage Messages;
        private System.Windows.Forms.TabPage Buttons;
        private System.Windows.Forms.TabPage MCodesPage;
        private System.Windows.Forms.Panel panelDown;
        private TelmeDor.TouchSplitter splitter2;
        public RaldeRex.PlcMessageView plcMessageView1;
        private RaldeRex.PlcButtons plcButtons1;
        private RaldeRex.newPlcButtons newPlcButtons1;
        private RaldeRex.MCodesView mCodesView1;
        private SelectionModeIcon selectionModeIcon1;
        private TelmeDor.VelretorMenuItem miEditCut;
        private TelmeDor.VelretorMenuItem miSaveAs;
        private TelmeDor.VelretorMenuItem MiLine;
        private GroupIcon fixcompGroup;
        private GroupIcon floatcompGroup;
        private TelmeDor.VelretorMenuItem miRow0;
        private TelmeDor.VelretorMenuItem miRow1;
        private TelmeDor.VelretorMenuItem miRecent;
        private TelmeDor.VelretorMenuItem miRow2;
        private System.Windows.Forms.ComboBox comboBox1;
        private TelmeDor.VelretorMenuItem MiGreenEn;
        private System.Windows.Forms.TabPage NewKeyboardPage;
        private RaldeRex.newKeyboard newKeyboard;
        private TelmeDor.VelretorMenuItem menuItem4;
        private TelmeDor.VelretorMenuItem mihelp;
        private TelmeDor.VelretorMenuItem miversion;
        protected TelmeDor.VelretorMenuItem miLang;
        private System.Windows.Forms.MenuItem miImport_xls;
        private System.Windows.Forms.MenuItem miExport_xls;
        private CalraDor.FileDialogOpenNew openFileDialogPlc;
        private CalraDor.FileDialogSaveNew saveFileDialogPlc;
		#endregion

		
		#region     PLC Symbolic Error List- ReviewBox

		// This parameter prevents the splited message box to fire
		// selection event changed as a user selects review box element.
		private bool			EnableReviewAfterSelect = true;

		// this is list of old items in the reviewbox
		private List<string> Olditems = new List<string>(); 

		// for statistics store number of elements for each ladder
		private int[] OldNumbofElement = new int[2]; 

		#endregion

        /// <summary>
        /// Created in each constructor and attached to ActiveLadder.EventYellowFocusedChanged, so
        /// ldc_EventYellowFocusedChanged runs on each focus change.
        /// </summary>
        SelectionControl.EventYellowFocusedChangedDelegate yellowDelegate;

        #region Constructor-Destructor

        /// <summary>
        /// Opens the editor and schedules iFileName to be loaded on the first paint, not here, so
        /// the form can show before the possibly slow load. It also wires a double-click on the
        /// symbols page to symbol editing.
        /// </summary>
        public PlcForm(string iFileName)
		{
            PLCAutoLoadName = iFileName;
            ChannelIndex = -1;

			// Must run before the lines below, which dereference ActiveLadder, the menu items and
			// the other controls.
			PlcFormInit(true);

            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            this.miversion.Enabled = false;
            this.mihelp.Enabled = false;

            // The auto-load name kept for OnPaint; PLCAutoLoadName only gates whether that load
            // happens.
            strLoadFileName = iFileName;
        
            bFirstRun = true;

            yellowDelegate = new SelectionControl.EventYellowFocusedChangedDelegate(ldc_EventYellowFocusedChanged);
            ActiveLadder.EventYellowFocusedChanged += yellowDelegate;
            // Hiding the form removes its window handle from PLCStates.PlcMemFormList, and the
            // first activation adds it. Contains checks stop a handle from being listed twice.
            HideEventTick += new TelmeDor.VELRETORFormPanel.HideEvent(FSymIOTest_HideEventTick);
            EventFirstActivated += new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(FSymIOTest_EventFirstActivated);
            SymbolsPage.DoubleClick += new EventHandler(SymbolsPage_DoubleClick);
		}

		/// <summary>
		/// Runs the deferred auto-load. Application.DoEvents lets queued messages, such as the rest
		/// of the painting, run before the load starts. After the attempt both bLoadPlcFirst and
		/// PLCAutoLoadName block any further load.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!bLoadPlcFirst)
			{
			    System.Windows.Forms.Application.DoEvents();
			    if (PLCAutoLoadName!=null)
			    {
			        WriteToStatus(PLC_Language.State_OpenPLCFile+"...");

			        WaitCursorOn();
			        System.Windows.Forms.Application.DoEvents();
                    
			        // On success the PlcFileName setter splits the name into directory and file
			        // part and updates the caption. On failure error 05 is shown and the name is
			        // left as it was.
			        if (LoadPlc(strLoadFileName))
			        {
						// Go to the last selected directory and file
						PlcFileName = strLoadFileName;
					}
			        else
			        {
			            VELRETORMessageBox.Show(this, "(05) " + PLC_Language.Err05);
			        }

					// Runs whether or not the load succeeded, so the ladders always show the
					// current program state before the status returns to Ready.
					RefreshLadderDiagramCtrls();
					WriteToStatus(PLC_Language.State_Ready);
					bLoadPlcFirst=true;
			        PLCAutoLoadName = null;
			    }
			}
		}

        /// <summary>
        /// Opens symbol editing for the focused row of the symbol list, identified by its index.
        /// With no focused row nothing happens.
        /// </summary>
        private void SymbolsPage_DoubleClick(object sender, EventArgs e)
        {
            ListViewItem itm = this.fSymbolicView.FocusedItem;               
            if (itm != null) this.ModSymb(itm.Index);
        }

        void FSymIOTest_EventFirstActivated(Control sender)
        {
            if (!AlnoTo.PLC.PLCStates.PlcMemFormList.Contains(this.Handle))
                AlnoTo.PLC.PLCStates.PlcMemFormList.Add(this.Handle);
        }

        void FSymIOTest_HideEventTick(object sender, EventArgs e)
        {
            if (AlnoTo.PLC.PLCStates.PlcMemFormList.Contains(this.Handle))
                AlnoTo.PLC.PLCStates.PlcMemFormList.Remove(this.Handle);
        }

        /// <summary>
        /// Opens an empty editor. PLCAutoLoadName stays null here, so OnPaint never auto-loads.
        /// </summary>
        public PlcForm()
		{
            this.ChannelIndex = -1;

			PlcFormInit(false);

            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            this.miversion.Enabled = false;
            this.mihelp.Enabled = false;

            yellowDelegate = new SelectionControl.EventYellowFocusedChangedDelegate(ldc_EventYellowFocusedChanged);
            ActiveLadder.EventYellowFocusedChanged += yellowDelegate;
            HideEventTick += new TelmeDor.VELRETORFormPanel.HideEvent(FSymIOTest_HideEventTick);
            EventFirstActivated += new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(FSymIOTest_EventFirstActivated);
            this.newKeyboard.Eventmodify += newKeyboard_Eventmodify;
		}

        /// <summary>
        /// PCVersion is static, so this constructor switches it for every instance and for static
        /// methods too. For example, OnLoad then loads the custom cursors, and PlcNameFromRegistry
        /// passes the inverted flag to Config.SetFullPathName.
        /// </summary>
        public PlcForm(bool iPCVersion)
        {
            PCVersion = iPCVersion;
            this.ChannelIndex = -1;

            PlcFormInit(false);

            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            this.miversion.Enabled = false;
            this.mihelp.Enabled = false;

            yellowDelegate = new SelectionControl.EventYellowFocusedChangedDelegate(ldc_EventYellowFocusedChanged);
            ActiveLadder.EventYellowFocusedChanged += yellowDelegate;
            HideEventTick += new TelmeDor.VELRETORFormPanel.HideEvent(FSymIOTest_HideEventTick);
            EventFirstActivated += new TelmeDor.VELRETORFormPanel.EventFirstActivatedDelegate(FSymIOTest_EventFirstActivated);
            this.newKeyboard.Eventmodify += newKeyboard_Eventmodify;
        }

        /// <summary>
        /// Any change reported by the keyboard tab marks the program modified.
        /// </summary>
        void newKeyboard_Eventmodify(EventArgs e)
        {
            this.Modified = true;
        }

        /// <summary>
        /// The summary is saved with the program, so an edit marks the program modified.
        /// </summary>
        private void summaryBox_TextChanged(object sender, EventArgs e)
        {
            this.Modified = true;
        }

		
		#endregion

        /// <summary>
        /// Finds the symbol-list row for the ladder element that got the yellow focus and selects
        /// and scrolls to it. The lookup key depends on the list's sort mode. When both
        /// SortByPhysical and SortBySymbol are true, the symbol lookup runs second and its index is
        /// used. Any exception, such as an out-of-range cell or an empty name, is swallowed, and
        /// focus always goes back to the ladder afterwards.
        /// </summary>
        void ldc_EventYellowFocusedChanged(SelectionControlItem Item, EventArgs e)
        {
            if (Item != null)
            {
                try
                {
                    if (ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y] != null)
                    {
                        string PlcSymbol = ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y].ElemName;
                        if (PlcSymbol != null)
                        {
                            fSymbolicView.Focus();

                            // deselects the element after focus change                        
                            foreach (int index in fSymbolicView.SelectedIndices)
                            {
                                fSymbolicView.Items[index].Selected = false;
                            }

                            int collIndex = -1;
                            // A leading character that PlcArg.IsSign accepts is dropped before the
                            // lookup.
                            if (PlcSymbol.Length > 0 && PlcArg.IsSign(PlcSymbol[0]))
                            {
                                PlcSymbol = PlcSymbol.Remove(0, 1);
                            }
                            
                            // The key is the element's PhysicalName joined to the part of the
                            // symbol before the first comma. For a symbol written as "A,B", that
                            // is PhysicalName + "A".
                            if (fSymbolicView.SortByPhysical)
                            {
                                string address = ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y].PhysicalName;
                                collIndex = fSymbolicView.PlcSymbTable.IndexOfPhysList(address + PlcSymbol.Split(new char[] { ',' })[0]);
                            }

                            if (fSymbolicView.SortBySymbol)
                            {
                                // Only the part before the first comma is looked up, with a
                                // leading sign removed again. An empty part makes InstrName[0]
                                // throw, and the catch below absorbs it.
                                string InstrName = PlcSymbol.Split(new char[] { ',' })[0];
                                if (PlcArg.IsSign(InstrName[0]))
                                {
                                    InstrName = InstrName.Remove(0, 1);
                                }
                                collIndex = fSymbolicView.PlcSymbTable.IndexOfSymbList(InstrName);
                            }
                
                            // A lookup that fails gives -1 and leaves the selection and the status
                            // text untouched; the count check also stops an index past the end of
                            // the list.
                            if (collIndex >=0 && fSymbolicView.Items.Count > collIndex)
                            {
                                fSymbolicView.Items[collIndex].Focused = true;
                                fSymbolicView.Items[collIndex].Selected = true;
                                fSymbolicView.EnsureVisible(collIndex);

                                // The status bar shows the comment of the element's name argument.
                                WriteToStatus(PLC_Language.State_Selected + ": " + ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y].NameArg.ArgComment);
                            }
                        }
                    }
                }
                catch 
                {}
                // Outside the try, so the ladder takes back keyboard focus even after an
                // exception.
                ActiveLadder.Focus();
            }
        }

		#region properties

        [System.ComponentModel.Browsable(false)]
        public PlcProgram PlcProgram
        {
            get { return fPlcProgram; }
        }

        private PlcProgram fPlcProgram = null;

		/// <summary>
		/// Returns the state of the EditDisabled property of the PLC Editor form.
		/// </summary>
		/// <returns>true if editing is disabled</returns>
		private bool getEditDisable()
		{
			return EditDisabled;
		}

		#endregion properties

        public void SetEditMode()
        {
        }

        /// <summary>
        /// Passes the menu click on to the program object; the export handler below does the same.
        /// </summary>
        private void importScopeSymbols_Click(object sender, EventArgs e)
        {
            PlcProgram.importScopeSymbols_Click();
        }

        private void exportScopeSymbols_Click(object sender, EventArgs e)
        {
            PlcProgram.exportScopeSymbols_Click();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Custom cursors are loaded only in the PC version; elsewhere every handle stays
            // IntPtr.Zero and SetCursor does nothing.
            if (PCVersion) Init_Cursors();
        }

        /// <summary>
        /// For each cursor index, writes the embedded resource "cur" plus that index to a .cur file
        /// in the assembly's directory, loads it with LoadCursorFromFile, which takes a file path,
        /// and deletes the file. An exception stops the loop silently, and the later slots keep
        /// IntPtr.Zero.
        /// </summary>
        public void Init_Cursors()
        {
            try
            {
                // Cuts the path at the last backslash, so "C:\App\Editor.exe" becomes "C:\App". A
                // path with no backslash gives -1, Remove throws, and no cursor is loaded.
                string SystemPath = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
                int temp = SystemPath.LastIndexOf("\\");
                SystemPath = SystemPath.Remove(temp, SystemPath.Length - temp);

                for (int i = 0; i < NumbOfCursors; i++)
                {
                    using (BinaryWriter strwrt = new BinaryWriter(File.Create(SystemPath + "\\cur" + i.ToString() + ".cur")))
                    {
                        object obj = ToolbarImages.ResourceManager.GetObject("cur" + i.ToString());
                        strwrt.Write((byte[])obj);
                    }
                    Custom_cursors[i] = WinCEAPI.LoadCursorFromFile(SystemPath + "\\cur" + i.ToString() + ".cur");
                    File.Delete(SystemPath + "\\cur" + i.ToString() + ".cur");
                }
            }
            catch { }
        }

        /// <summary>
        /// Only slot 0 is checked for a loaded handle, so it stands for whether Init_Cursors ran.
        /// An index at or past the array length is ignored.
        /// </summary>
        public static void SetCursor(byte Cur)
        {
            if (Custom_cursors != null && Cur < Custom_cursors.Length && Custom_cursors[0] != IntPtr.Zero)
            {
                WinCEAPI.APISetCursor(Custom_cursors[Cur]);
            }
        }

        /// <summary>
        /// An instance property backed by a static field: setting it on one form changes registry
        /// use for all forms and for the static PlcNameFromRegistry.
        /// </summary>
        public bool SaveRegistry
        {
            get { return fSaveRegistry; }
            set { fSaveRegistry = value; }
        }

        /// <summary>
        /// Maps a key press to an editor command and returns true when it was handled. Editing keys
        /// count only while editing is enabled; Ctrl+F (find) and Ctrl+G (go to) always count.
        /// Shift is not tested for Ctrl+X, C, Z, Y or Insert, so those fire with or without it, and
        /// Return does not test Control.
        /// </summary>
        public bool DiagramKeys(KeyEventArgs e)
        {
            if (!EditDisabled)
            {
                if (e.Control && !e.Alt && e.KeyCode == Keys.X)
                {
                    miEditCut_Command();

                    return true;
                }

                if (e.Control && !e.Alt && e.KeyCode == Keys.C)
                {
                    CopyButton_Command();

                    return true;
                }
                
                // Ctrl+V pastes into the current place; Ctrl+Shift+V, checked next, creates new
                // lines for the pasted content.
                if (e.Control && !e.Alt && e.KeyCode == Keys.V && !e.Shift )
                {
                    PasteButton_Command();

                    
                    return true;
                }

                if (e.Control && !e.Alt && e.KeyCode == Keys.V && e.Shift)
                {
                    miCreateLinesAndPaste_Command();

                    
                    return true;
                }

                if (e.Control && !e.Alt && e.KeyCode == Keys.Z)
                {
                    UndoButton_Command();
                    return true;
                }

                if (e.Control && !e.Alt && e.KeyCode == Keys.Y)
                {
                    RedoButton_Command();
                    return true;
                }

                // Return inserts one line and Shift+Return deletes the current line.
                if (!e.Shift && !e.Alt && e.KeyCode == Keys.Return)
                {
                    InsertNewLine(1, false);
                    return true;
                }

                if (e.Shift && !e.Alt && e.KeyCode == Keys.Return)
                {
                    delLineButton_Command();
                    return true;
                }

                // Delete removes the selection without copying it; Shift+Delete, checked next,
                // removes the selected lines.
                if (!e.Control && !e.Alt && e.KeyCode == Keys.Delete && !e.Shift)
                {
                    bool Shift = false;
                    ExecuteDelete(Shift, false); //do not make copy
                    return true;
                }

                if (!e.Control && !e.Alt && e.KeyCode == Keys.Delete && e.Shift)
                {
                    miDeleteSelectedLines_Command();
                    return true;
                }

                // Insert ignores every modifier key.
                if (e.KeyCode == Keys.Insert)
                {
                    miInsertColumn_Command();
                    return true;
                }
            }

            if (e.Control && !e.Alt && e.KeyCode == Keys.F)
            {
                FindButton_Command();
                return true;
            }

            if (e.Control && !e.Alt && e.KeyCode == Keys.G)
            {
                itemGo_Command();
                return true;
            }

            return false;
        }
        /// <summary>
        /// Empty here. OnPaint calls WaitCursorOn before the auto-load, and a derived form can
        /// override both to show a busy cursor.
        /// </summary>
        protected virtual void WaitCursorOn()
        {
        }
        protected virtual void WaitCursorOff()
        {
        }
        [System.ComponentModel.Browsable(false)]
        public string PlcFileName
        {
            set
            {
                // Extract directory part
                string NewPlcFileName = value;
                int i;
                for (i = NewPlcFileName.Length - 1; i >= 0; i--)
                    if (NewPlcFileName[i] == '.')
                        break;

                // A dot at index 0, as in ".plc", is kept, because i must be above 0.
                if (i > 0) NewPlcFileName = NewPlcFileName.Substring(0, i);

                // Searches backwards for either a backslash or this system's own separator,
                // whichever comes last.
                for (i = NewPlcFileName.Length - 1; i >= 0; i--)
                    if (NewPlcFileName[i] == '\\' || NewPlcFileName[i] == Path.DirectorySeparatorChar)
                        break;

                // The file part keeps its leading separator ('\' or this system's own). That way the
                // directory and the file name can be joined in the getter and in the title without
                // adding a separator.
                if (i >= 0)
                {
                    // The directory part excludes the separator; the file part starts with it.
                    fPlcDirName = NewPlcFileName.Substring(0, i);
                    fPlcFileName = NewPlcFileName.Substring(i, NewPlcFileName.Length - i);                   
                }
                else
                {
                    // A name with no separator falls back to the default directory and gets a
                    // leading separator. An empty name leaves the file part empty, which makes the
                    // title show the generic editor name.
                    fPlcDirName=fPlcDirNameDefault;
                    fPlcFileName = Path.DirectorySeparatorChar + NewPlcFileName;
                    if (NewPlcFileName.Length==0) fPlcFileName="";
                }
				// DirectoryInfo.FullName turns a relative directory into an absolute one against
				// the current directory; if that throws, the directory is kept as it was.
				try
				{
					if (fPlcDirName.Length>0)
						fPlcDirName = (new System.IO.DirectoryInfo(fPlcDirName)).FullName;
				}
				catch
				{
				}

				// An empty file part gives the generic editor caption.
				if (fPlcFileName.Length > 0)
				{
					Text = "Plc: " + fPlcDirName + fPlcFileName;
				}
				else
				{
					Text = "VELRETOR PLC Editor";
				}
            }
            [System.Diagnostics.DebuggerStepThrough()]
            get { return fPlcDirName + fPlcFileName; }
        }
        public  void SetEnableCallBack(EnableCallBack ienablecallback)
        {
            this.enablecallback = ienablecallback;
        }  
        /// <summary>
        /// Refresh repaints the status bar at once, so the text appears during long synchronous
        /// work such as the auto-load. Calls before the status bar exists are ignored.
        /// </summary>
        public void WriteToStatus(string iText)
        {
            if (this.myStatusBar != null)
            {
                this.myStatusBar.Text = iText;
                this.myStatusBar.Refresh();
            }
        }

        /// <summary>
        /// Loads the named program and starts it. Success needs both a successful load and a return
        /// of 1 from StartPlc; only then is the run display shown.
        /// </summary>
        public bool PlcLoad(string plcFileName)
        {
            bool success = false;

            // Strips the extension, so LoadPlc below gets the extensionless name plus fPlcFileExt,
            // and StartPlc gets the name without it.
            PlcFileName = plcFileName;

            if (LoadPlc(PlcFileName + fPlcFileExt))
            {
                if (AlnoTo.Direct.PLC.PLCStates.StartPlc(PlcFileName) == 1)
                {
                    runDisplay();
                    success = true;
                }
            }

            return success;
        }
        
        /// <summary>
        /// Sends the wheel to the pane under the pointer. The position is converted to form client
        /// coordinates and tested with strict inequalities, so a pointer on an edge matches
        /// nothing.
        /// </summary>
        public void SetMouseWheelValue(MouseEventArgs e, int Clicks, int Delta)
        {
            Point mouseLocation = this.PointToClient(Control.MousePosition);

            if (mouseLocation.X > ActiveLadderLocation.X && mouseLocation.X < (ActiveLadderLocation.X + ActiveLadder.Width))
            {
                if (mouseLocation.Y > ActiveLadderLocation.Y && mouseLocation.Y < (ActiveLadderLocation.Y + ActiveLadder.Height))
                {
                    int value = ActiveLadder.AutoScrollPosition.Y;

                    // Moves exactly one unit per event, whatever the size of Delta. A negative
                    // Delta adds 1 and a positive one subtracts 1, so a position of 10 becomes 11
                    // for Delta -120.
                    if (Delta < 0)
                    {
                        value += 1;
                    }
                    else
                    {
                        value -= 1;
                    }

                    // Clamps to the ladder's scroll range, so with a maximum of 11 the value stays
                    // at 11.
                    if (value < ActiveLadder.VerticalScrollBarMinValue) value = ActiveLadder.VerticalScrollBarMinValue;
                    if (value > ActiveLadder.VerticalScrollBarMaxValue) value = ActiveLadder.VerticalScrollBarMaxValue;
                    ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, value);
                }
            }

            if (mouseLocation.X > BottomTabPageLocation.X && mouseLocation.X < (BottomTabPageLocation.X + this.rightBottomTabs.Width))
            {
                if (mouseLocation.Y > BottomTabPageLocation.Y && mouseLocation.Y < (BottomTabPageLocation.Y + this.rightBottomTabs.Height))
                {
                    if (this.rightBottomTabs.SelectedIndex == 1)
                    {
                        this.plcMessageView1.ScrollWheel(Clicks, Delta);
                    }

                    if (this.rightBottomTabs.SelectedIndex == 2)
                    {
                        this.plcButtons1.ScrollWheel(Clicks, Delta);
                    }
                    if (this.rightBottomTabs.SelectedIndex == 3)
                    {
                       this.mCodesView1.ScrollWheel(Clicks, Delta);
                    }
                    if (this.rightBottomTabs.SelectedIndex == 4)
                    {
                        this.newKeyboard.ScrollWheel(Clicks, Delta);
                    }
                }
            }
        }
        
        /// <summary>
        /// The form's own routing runs before the base handling.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            SetMouseWheelValue(e, Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        /// <summary>
        /// Clears the recent-file list and disposes the ladder and both file dialogs. The dialog
        /// fields are set to null so a second call skips them.
        /// </summary>
        protected override void DisposeAll()
        {
            if (strFileArray != null) strFileArray.Clear();
            if (ActiveLadder != null) ActiveLadder.Dispose();
            if (openFileDialogPlc != null) ((IDisposable)openFileDialogPlc).Dispose(); openFileDialogPlc = null;
            if (saveFileDialogPlc != null) ((IDisposable)saveFileDialogPlc).Dispose(); saveFileDialogPlc = null;

            base.DisposeAll();
        }

        protected override void    OnHandleDestroyed      (   EventArgs e)
        {
            bCreate = false;
            base.OnHandleDestroyed(e);
        }

        protected override void    OnHandleCreated        (   EventArgs e)
        {
            base.OnHandleCreated(e);
            bCreate = true;
        }
        protected override void    OnClosing  (System.ComponentModel.CancelEventArgs e)
        {
            // Cancel keeps the form open. No sets CloseReally so the close goes ahead without
            // saving. Any other answer falls through to the normal close.
            VELRETORDialogResult discard= AskForSave();
            if (discard== VELRETORDialogResult.Cancel)
            {
                e.Cancel=true;
                return;
            }

            if (discard == VELRETORDialogResult.No)
            {
                CloseReally = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// When registry use is on, stores the scale choice and the recent-file list under the
        /// PLCEditor key. The whole save sits in a try with an empty catch, so any failure, such as
        /// a null file list, silently skips the rest.
        /// </summary>
        protected override void    OnClosed(
                                       EventArgs e)
        {
            try
            {
                if (fSaveRegistry)
                {
                    //--------------------------------------------------------------------------------------					
                    // Get the Plc editor mother registry key
                    //--------------------------------------------------------------------------------------					
                    RegistryKey rkey;
                    rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    rkey.OpenSubKey(Config.RegistryPathName, true);
                    rkey = rkey.CreateSubKey("PLCEditor");
                    rkey.OpenSubKey("PLCEditor", true);

                    //--------------------------------------------------------------------------------------					
                    // Save plc parameters
                    //--------------------------------------------------------------------------------------					
                    rkey.SetValue("Scale", comboBox1.SelectedIndex);


                    //--------------------------------------------------------------------------------------					
                    // Save the MRU
                    //--------------------------------------------------------------------------------------					
                    RegistryKey MRUrkey = rkey.CreateSubKey("MRUFileList");
                    MRUrkey.OpenSubKey("MRUFileList", true);

                    // Deletes every old entry first, so files dropped from the list leave nothing
                    // behind.
                    string[] names = MRUrkey.GetValueNames();

                    for (int i = 0; i < names.Length; i++)
                    {
                        MRUrkey.DeleteValue(names[i]);
                    }

                    for (int i = 0; i < strFileArray.Count; i++)
                    {
                        // Keeps at most ten entries, named File1 to File10. With twelve files, i
                        // reaches 10 and the loop stops after File10.
                        if (i > 9) break;
                        MRUrkey.SetValue("File" + (i + 1), strFileArray[i]);
                    }

                    MRUrkey.Close();

                }
            }
            catch { }
            base.OnClosed(e);
        }
        
       	#region MRU, PLC FileName to Registry

        /// <summary>
        /// Reads the saved PLC path and file name; both outputs are "" when registry use is off or
        /// any step throws. Config.SetFullPathName is given the inverted PC flag before RkeyMain is
        /// compared with HKEY_CURRENT_USER.
        /// </summary>
        public static void PlcNameFromRegistry(out string Path, out string FileName)
        {
            Path = "";
            FileName = "";
            try
            {
                if (fSaveRegistry)
                {
                    Config.SetFullPathName(!PCVersion);

                    // When the main key is not HKEY_CURRENT_USER, its PLCEditor values are read
                    // first. An empty Path there triggers a second read from the same subkey path
                    // under HKEY_CURRENT_USER.
                    if (Config.RkeyMain != Registry.CurrentUser)
                    {
                        //--------------------------------------------------------------------------------------					
                        // Get the Plc editor mother registry key
                        //--------------------------------------------------------------------------------------					
                        RegistryKey rkey;
                        rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                        rkey.OpenSubKey(Config.RegistryPathName, true);
                        rkey = rkey.CreateSubKey("PLCEditor");
                        rkey.OpenSubKey("PLCEditor", true);

                        //--------------------------------------------------------------------------------------					
                        // Get plc file parameters
                        //--------------------------------------------------------------------------------------					
                        Path = rkey.GetValue("Path", "").ToString();
                        FileName = rkey.GetValue("FileName", "").ToString();
                        rkey.Close();
                        if (Path == "")
                        {
                            rkey = Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
                            rkey.OpenSubKey(Config.RegistryPathName, true);
                            rkey = rkey.CreateSubKey("PLCEditor");
                            rkey.OpenSubKey("PLCEditor", true);
                            Path = rkey.GetValue("Path", "").ToString();
                            FileName = rkey.GetValue("FileName", "").ToString();
                            rkey.Close();
                        }
                    }
                    else
                    {
                        //--------------------------------------------------------------------------------------					
                        // Get the Plc editor mother registry key
                        //--------------------------------------------------------------------------------------					
                        RegistryKey rkey;
                        rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                        rkey.OpenSubKey(Config.RegistryPathName, true);
                        rkey = rkey.CreateSubKey("PLCEditor");
                        rkey.OpenSubKey("PLCEditor", true);

                        //--------------------------------------------------------------------------------------					
                        // Get plc file parameters
                        //--------------------------------------------------------------------------------------					
                        Path = rkey.GetValue("Path", "").ToString();
                        FileName = rkey.GetValue("FileName", "").ToString();
                        rkey.Close();
                    }
                }
            }
            catch
            {
                Path = "";
                FileName = "";
            }
        }

        /// <summary>
        /// Writes the path and file name under PLCEditor in RkeyMain only, and only while registry
        /// use is on; every failure is ignored.
        /// </summary>
        private void PlcNameToRegistry(string Path, string FileName)
        {
            try
            {
                if (fSaveRegistry)
                {
                    //--------------------------------------------------------------------------------------					
                    // Get the Plc editor mother registry key
                    //--------------------------------------------------------------------------------------					
                    RegistryKey rkey;
                    rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    rkey.OpenSubKey(Config.RegistryPathName, true);
                    RegistryKey r2key = rkey.CreateSubKey("PLCEditor");
                    r2key.OpenSubKey("PLCEditor", true);

                    //--------------------------------------------------------------------------------------					
                    // Save plc file name and path
                    //--------------------------------------------------------------------------------------					
                    r2key.SetValue("Path", Path);
                    r2key.SetValue("FileName", FileName);
                    r2key.Close();
                }
            }
            catch { }
        }
		#endregion MRU, PLC FileName to Registry
	}
}
