/*
 * Shows two ladder programs side by side so they can be compared. The constructor loads the left
 * program from the given file, asks for a second file through an open dialog, loads it into the
 * right side, compares left against right and fills both review trees. Each side has a Main and an
 * Int0 diagram, held in LadderControlsLeft/Right in the same order as that side's tab pages,
 * because RefreshPLCReview pairs a list index with a tab index. Synchro events scroll the matching
 * diagram on the other side. Diff-list double-clicks scroll both Main diagrams, and review
 * selections scroll only their own side's Main diagram.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using TelmeDor;
using RaldeRex; 

namespace MelbeDor

{
public class LadderComp : VELRETORFormPanel 
	{
		
		#region Fields
        /// <summary>
        /// Per-side diagram controls in tab-page order, Main first and then Int0; the same list
        /// object is passed to that side's PlcProgram.
        /// </summary>
        public List<LadderDiagramCtrl> LadderControlsLeft = new List<LadderDiagramCtrl>();
        public List<LadderDiagramCtrl> LadderControlsRight = new List<LadderDiagramCtrl>();
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Path of the left-hand program, set in the constructor and used in the window title.
        /// </summary>
        private string fFileName = "";

        private bool PCVersion = false;

        private LadderDiagramCtrl ladderDiagramCtrlRight;
        private LadderDiagramCtrl ladderDiagramCtrlLeft;
        private PlcProgram PlcProgramLeft;
        private PlcProgram PlcProgramRight;
        private LadderDiagramCtrl ladderDiagramLeftInt0;
        private LadderDiagramCtrl ladderDiagramRightInt0;
        private SymbolicListView symbolicListViewRight;
        private SymbolicListView symbolicListViewLeft;
        private PlcMessageView plcMessageViewRight;
        private PlcMessageView plcMessageViewLeft;
        private PlcButtons plcButtonsRight;
        private PlcButtons plcButtonsLeft;
        private newPlcButtons newPlcButtonsRight;
        private newPlcButtons newPlcButtonsLeft;
        private MCodesView mCodesViewRight;
        private MCodesView mCodesViewLeft;
        private newKeyboard newKeyboardLeft;
        private newKeyboard newKeyboardRight;
        private TouchSplitter splitter1;
        private TouchSplitter splitter2;
        private TouchSplitter splitter3;
        private Panel panelLeft;
        private Panel panelRight;
        private TouchSplitter spLeft;
        private TouchSplitter spRight;
        private TextBox summaryBoxLeft;
        private TextBox summaryBoxRight;
        private TabControl tabLeft;
        private TabControl tabRight;
        private TabPage tabPageLeft0;
        private TabPage tabPageRight0;
        private TabPage tabPageLeft1;
        private TabPage tabPageRight1;
        public ListBox DiffBoxLeft;
        public ListBox DiffBoxRight;

		#endregion Fields
		
		#region Constructors

        /// <summary>
        /// Wired to the left diff list's DoubleClick event; the selected entry is read as a
        /// vertical scroll position.
        /// </summary>
        private void DiffBoxLeft_Click(object sender, EventArgs e)
        {
            try
            {
                // A null selection converts to 0 and scrolls to the top; text that is not a
                // number, or an item that is not a string, throws, and the empty catch leaves the
                // scroll position as it was.
                int pl = Convert.ToInt32((String)DiffBoxLeft.SelectedItem);
                // Both Main diagrams get the same position so the compared rows line up; the Int0
                // diagrams are not moved.
                ladderDiagramCtrlLeft.AutoScrollPosition = new System.Drawing.Point(0, pl);
                ladderDiagramCtrlRight.AutoScrollPosition = new System.Drawing.Point(0, pl);
            }
            catch { }
        }

        /// <summary>
        /// Same as the left handler, applied to the selected entry of the right diff list.
        /// </summary>
        private void DiffBoxRight_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                int pl = Convert.ToInt32((String)DiffBoxRight.SelectedItem);
                ladderDiagramCtrlLeft.AutoScrollPosition = new System.Drawing.Point(0, pl);
                ladderDiagramCtrlRight.AutoScrollPosition = new System.Drawing.Point(0, pl);
            }
            catch { }
        }


        /// <summary>
        /// Rebuilds both review trees from scratch; each diagram control adds its entries under the
        /// caption of the tab page at the same index.
        /// </summary>
        private void RefreshPLCReview()
        {
            // The flag stops ReviewBoxLeft_AfterSelect from acting while the nodes are cleared, in
            // case the clear changes the selection.
            EnableReviewAfterSelectLeft = false;
            ReviewBoxLeft.Nodes.Clear();
            EnableReviewAfterSelectLeft = true;

            EnableReviewAfterSelectRight = false;
            ReviewBoxRight.Nodes.Clear();
            EnableReviewAfterSelectRight = true;

            // Assumes the list has no more entries than tabLeft has pages; an extra control would
            // throw ArgumentOutOfRangeException.
            for (int i = 0; i < LadderControlsLeft.Count; i++)
            {
                LadderControlsLeft[i].Review(ReviewBoxLeft, tabLeft.TabPages[i].Text);
            }

            for (int i = 0; i < LadderControlsRight.Count; i++)
            {
                LadderControlsRight[i].Review(ReviewBoxRight, tabRight.TabPages[i].Text);
            }
        }

        /// <summary>
        /// Cleared only around Nodes.Clear in RefreshPLCReview; true the rest of the time.
        /// </summary>
        private bool EnableReviewAfterSelectLeft = true;
        private bool EnableReviewAfterSelectRight = true;
        /// <summary>
        /// Node tags are expected to hold an int row index.
        /// </summary>
        private void ReviewBoxRight_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (EnableReviewAfterSelectRight)
            {
                try
                {
                    // A null selection or a node whose Tag is not an int throws, and the exception
                    // is swallowed, so such nodes do nothing.
                    int index = (int)ReviewBoxRight.SelectedNode.Tag;
                    // Highlights the column-0 element of that row and scrolls vertically by the
                    // same index.
                    ladderDiagramCtrlRight.YellowFocused = ladderDiagramCtrlRight.Elements[0, index];
                    ladderDiagramCtrlRight.AutoScrollPosition = new System.Drawing.Point(0, index);
                }
                catch { }
            }
        }

        /// <summary>
        /// Left counterpart of ReviewBoxRight_AfterSelect, acting on the left Main diagram.
        /// </summary>
        private void ReviewBoxLeft_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (EnableReviewAfterSelectLeft)
            {
                try
                {
                    int index = (int)ReviewBoxLeft.SelectedNode.Tag;
                    ladderDiagramCtrlLeft.YellowFocused = ladderDiagramCtrlLeft.Elements[0, index];
                    ladderDiagramCtrlLeft.AutoScrollPosition = new System.Drawing.Point(0, index);
                }
                catch { }
            }
        }

        public TreeView ReviewBoxLeft;
        public TreeView ReviewBoxRight;
        private TabControl DiffTabLeft;
        private TabControl DiffTabRight;
        private TabPage tabPageDiffLeftSummary;
        private TabPage tabPageDiffLeftDiff;
        private TabPage tabPageDiffLeftSection;
        private TabPage tabPageDiffRightSummary;
        private TabPage tabPageDiffRightDiff;
        private TabPage tabPageDiffRightSection;

        /// <summary>
        /// Wires up both sides, then loads and compares the two programs; loading has to come after
        /// the PlcProgram objects are built and bound to their controls.
        /// </summary>
        public LadderComp(string initFileName, bool iPCVersion)
        {
            InitializeComponent();

            PCVersion = iPCVersion;
            ChannelIndex = -1;
            PLC_Language.Culture = TelmeDor.Language.Culture;

            ServiceWindow = true;
            PLC_Language.Culture = TelmeDor.Language.Culture;
            isTouchForm = false;
            SetMultiChannel = false;
            MultiChannel = false;
            AutoDrawCaption = false;
            // The PC version runs as an ordinary sizable window with minimise and maximise buttons
            // and no button-click audio.
            if (PCVersion)
            {
                ControlBox = true;
                FormBorderStyle = FormBorderStyle.Sizable;
                Config.EnableButtonClick = AudioByClick.None;

                OffsetSoftkeyHeight = -4;
                OffsetStatusHeight = -4;
                MaximizeBox = true;
                MinimizeBox = true;
                XPLocationExamine = false;

                CloseReally = true;

                // Centres the form on the full-screen monitor; for example, a 1920-wide monitor
                // and a 1000-wide form give x = (1920 - 1000) / 2 = 460.
                Location = new System.Drawing.Point((Config.ActFullScreenMonitor.Width - Width) / 2, (Config.ActFullScreenMonitor.Height - Height) / 2);
                OffsetLeftWidth = -4;
                OffsetRightWidth = -4;
                // Widens the screen rectangle by 4 on every side, the same amount as the -4
                // offsets set just above.
                DisplayScreen.ClientRectangle = new Rectangle(-4, -4, DisplayScreen.ScreenSize.Width + 8, DisplayScreen.ScreenSize.Height + 8);
            }

            plcMessageViewRight.SetFatherForm(this);
            plcMessageViewLeft.SetFatherForm(this);
            plcButtonsRight.SetFatherForm(this);
            plcButtonsLeft.SetFatherForm(this);
            mCodesViewRight.SetFatherForm(this);
            mCodesViewLeft.SetFatherForm(this);
            

            // The order of these adds has to match the tab order in InitializeComponent (Main,
            // then Int0).
            LadderControlsLeft.Add(ladderDiagramCtrlLeft);
            LadderControlsLeft.Add(ladderDiagramLeftInt0);

            LadderControlsRight.Add(ladderDiagramCtrlRight);
            LadderControlsRight.Add(ladderDiagramRightInt0);


            // Each diagram's synchro event scrolls its counterpart on the opposite side.
            ladderDiagramCtrlLeft.SynchroEvent += ladderDiagramCtrlLeft_SynchroEvent;
            ladderDiagramLeftInt0.SynchroEvent += ladderDiagramLeftInt0_SynchroEvent;

            ladderDiagramCtrlRight.SynchroEvent += ladderDiagramCtrlRight_SynchroEvent;
            ladderDiagramRightInt0.SynchroEvent += ladderDiagramRightInt0_SynchroEvent;


            // Built after the lists are filled, since each PlcProgram receives its side's list and
            // views.
            PlcProgramLeft = new PlcProgram(LadderControlsLeft, summaryBoxLeft, symbolicListViewLeft, plcMessageViewLeft, 
                plcButtonsLeft, newPlcButtonsLeft, mCodesViewLeft, newKeyboardLeft, this);

            PlcProgramRight = new PlcProgram(LadderControlsRight, summaryBoxRight, symbolicListViewRight, plcMessageViewRight, 
                plcButtonsRight, newPlcButtonsRight, mCodesViewRight, newKeyboardRight, this);

            
            plcMessageViewLeft.SetLanguageListItems(Config.LanguageStrings);
            mCodesViewLeft.SetLanguageListItems(Config.LanguageStrings);
            plcButtonsLeft.SetLanguageListItems(Config.LanguageStrings);

            plcMessageViewLeft.SetFatherForm(this);
            mCodesViewLeft.SetFatherForm(this);
            plcButtonsLeft.SetFatherForm(this);

            plcMessageViewLeft.Font = Font;
            mCodesViewLeft.Font = Font;
            plcButtonsLeft.Font = Font;


            plcMessageViewRight.SetLanguageListItems(Config.LanguageStrings);
            mCodesViewRight.SetLanguageListItems(Config.LanguageStrings);
            plcButtonsRight.SetLanguageListItems(Config.LanguageStrings);
       
            plcMessageViewRight.SetFatherForm(this);
            mCodesViewRight.SetFatherForm(this);
            plcButtonsRight.SetFatherForm(this);
            
            plcMessageViewRight.Font = Font;
            mCodesViewRight.Font = Font;
            plcButtonsRight.Font = Font;

            // Each program is bound to every diagram and symbol list on its own side, so edits and
            // lookups resolve against the right program.
            ladderDiagramCtrlLeft.PlcProgram = PlcProgramLeft;
            ladderDiagramLeftInt0.PlcProgram = PlcProgramLeft;
            symbolicListViewLeft.PlcProgram = PlcProgramLeft;

            ladderDiagramCtrlRight.PlcProgram = PlcProgramRight;
            ladderDiagramRightInt0.PlcProgram = PlcProgramRight;
            symbolicListViewRight.PlcProgram = PlcProgramRight;

            // Context menus are removed from the Main diagrams and symbol lists.
            ladderDiagramCtrlLeft.ContextMenu = null;
            ladderDiagramCtrlRight.ContextMenu = null;
            symbolicListViewLeft.ContextMenu = null;
            symbolicListViewRight.ContextMenu = null; 
            

            fFileName = initFileName;
            // Any failure while loading, choosing or comparing shows the message and returns
            // early, so the review trees are then never filled.
            try
            {
                // FileShare.ReadWrite lets the file be read even while another process has it open
                // for writing.
                using (BinaryReader br2 = new BinaryReader(File.Open(fFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    PlcProgramLeft.OpenAllLadder(br2, false, null);
                }
                CalraDor.FileDialogOpenNew OpenFileDialog = new CalraDor.FileDialogOpenNew(this);
                // If the dialog is cancelled, the right program is not loaded, yet the title
                // update and Compare still run.
                if (OpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    using (BinaryReader br2 = new BinaryReader(File.Open(OpenFileDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        PlcProgramRight.OpenAllLadder(br2, false, null);
                    }
                }
                Text = fFileName + " ----- " + OpenFileDialog.FileName;
                OpenFileDialog.Dispose();
                // Runs only after both sides have been loaded, or after the right side was
                // skipped.
                PlcProgramLeft.Compare(PlcProgramRight);
            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show(this, e.Message);
                return;
            }

            // The review trees are filled only after Compare, so they reflect the compared
            // programs.
            ReviewBoxLeft.BackColor = SystemColors.Window;
            ReviewBoxRight.BackColor = SystemColors.Window;
            RefreshPLCReview();
        }
		#endregion Constructors
		
    /// <summary>
    /// Empties both control lists and drops the program references before the base cleanup runs.
    /// </summary>
    protected override void DisposeAll()
    {
        if (LadderControlsLeft != null)
        {
            LadderControlsLeft.Clear();
        }
        if (LadderControlsRight != null)
        {
            LadderControlsRight.Clear();
        }
        PlcProgramLeft = null;
        PlcProgramRight = null;
        base.DisposeAll();
    }

    /// <summary>
    /// Each of the four synchro handlers moves the paired diagram on the other side to the
    /// element's row, and always resets horizontal scroll to 0.
    /// </summary>
    private void ladderDiagramRightInt0_SynchroEvent(Elements.LadderElement pair)
    {
        ladderDiagramLeftInt0.AutoScrollPosition = new Point(0, pair.myIndex.Y);
    }

    private void ladderDiagramCtrlRight_SynchroEvent(Elements.LadderElement pair)
    {
        ladderDiagramCtrlLeft.AutoScrollPosition = new Point(0, pair.myIndex.Y);
    }

    private void ladderDiagramLeftInt0_SynchroEvent(Elements.LadderElement pair)
    {
        ladderDiagramRightInt0.AutoScrollPosition = new Point(0, pair.myIndex.Y);
    }

    private void ladderDiagramCtrlLeft_SynchroEvent(Elements.LadderElement pair)
    {
        ladderDiagramCtrlRight.AutoScrollPosition = new Point(0, pair.myIndex.Y);
    }

    /// <summary>
    /// In the PC version the base location check is skipped, so the position set in the constructor
    /// stays.
    /// </summary>
    public override void LocationExamine()
    {
        if (PCVersion)
            return;
        base.LocationExamine();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Outer layout from left to right: panelLeft, splitter1, tabLeft, splitter3, tabRight,
    /// splitter2, panelRight. WinForms docks the last-added control first, so panelRight claims the
    /// right edge before the others. Each side panel stacks its Sum/Diff/Review tab control and a
    /// splitter at the top, above fill-docked views. The Main and Int0 tab pages are added in the
    /// same order as LadderControlsLeft/Right.
    /// </summary>
    private void InitializeComponent()
    {
        this.ladderDiagramCtrlRight = new MelbeDor.LadderDiagramCtrl();
        this.ladderDiagramCtrlLeft = new MelbeDor.LadderDiagramCtrl();
        this.ladderDiagramLeftInt0 = new MelbeDor.LadderDiagramCtrl();
        this.ladderDiagramRightInt0 = new MelbeDor.LadderDiagramCtrl();
        this.symbolicListViewRight = new MelbeDor.SymbolicListView();
        this.symbolicListViewLeft = new MelbeDor.SymbolicListView();
        this.plcMessageViewRight = new RaldeRex.PlcMessageView();
        this.plcMessageViewLeft = new RaldeRex.PlcMessageView();
        this.plcButtonsRight = new RaldeRex.PlcButtons();
        this.plcButtonsLeft = new RaldeRex.PlcButtons();
        this.newPlcButtonsRight = new RaldeRex.newPlcButtons();
        this.newPlcButtonsLeft = new RaldeRex.newPlcButtons();
        this.mCodesViewRight = new RaldeRex.MCodesView();
        this.mCodesViewLeft = new RaldeRex.MCodesView();
        this.newKeyboardLeft = new RaldeRex.newKeyboard();
        this.newKeyboardRight = new RaldeRex.newKeyboard();
        this.splitter1 = new TelmeDor.TouchSplitter();
        this.splitter2 = new TelmeDor.TouchSplitter();
        this.splitter3 = new TelmeDor.TouchSplitter();
        this.panelLeft = new System.Windows.Forms.Panel();
        this.panelRight = new System.Windows.Forms.Panel();
        this.spLeft = new TelmeDor.TouchSplitter();
        this.spRight = new TelmeDor.TouchSplitter();
        this.summaryBoxLeft = new System.Windows.Forms.TextBox();
        this.summaryBoxRight = new System.Windows.Forms.TextBox();
        this.tabLeft = new System.Windows.Forms.TabControl();
        this.tabRight = new System.Windows.Forms.TabControl();
        this.tabPageLeft0 = new System.Windows.Forms.TabPage();
        this.tabPageRight0 = new System.Windows.Forms.TabPage();
        this.tabPageLeft1 = new System.Windows.Forms.TabPage();
        this.tabPageRight1 = new System.Windows.Forms.TabPage();
        this.DiffBoxLeft = new System.Windows.Forms.ListBox();
        this.DiffBoxRight = new System.Windows.Forms.ListBox();
        this.DiffTabLeft = new System.Windows.Forms.TabControl();
        this.DiffTabRight = new System.Windows.Forms.TabControl();
        this.tabPageDiffLeftSummary = new System.Windows.Forms.TabPage();
        this.tabPageDiffLeftDiff = new System.Windows.Forms.TabPage();
        this.tabPageDiffRightSummary = new System.Windows.Forms.TabPage();
        this.tabPageDiffRightDiff = new System.Windows.Forms.TabPage();
        this.tabPageDiffLeftSection = new System.Windows.Forms.TabPage();
        this.tabPageDiffRightSection = new System.Windows.Forms.TabPage();
        this.ReviewBoxLeft = new System.Windows.Forms.TreeView();
        this.ReviewBoxRight = new System.Windows.Forms.TreeView();
        this.SuspendLayout();


        this.DiffTabLeft.Dock = System.Windows.Forms.DockStyle.Top;
        this.DiffTabLeft.Controls.Add(this.tabPageDiffLeftSummary);
        this.DiffTabLeft.Controls.Add(this.tabPageDiffLeftDiff);
        this.DiffTabLeft.Controls.Add(this.tabPageDiffLeftSection);
        this.DiffTabRight.Dock = System.Windows.Forms.DockStyle.Top;
        this.DiffTabRight.Controls.Add(this.tabPageDiffRightSummary);
        this.DiffTabRight.Controls.Add(this.tabPageDiffRightDiff);
        this.DiffTabRight.Controls.Add(this.tabPageDiffRightSection);
        this.tabPageDiffLeftSummary.Text = "Sum";
        this.tabPageDiffLeftSummary.Controls.Add(this.summaryBoxLeft);
        this.tabPageDiffLeftDiff.Text = "Diff";
        this.tabPageDiffLeftDiff.Controls.Add(this.DiffBoxLeft);
        this.tabPageDiffRightSummary.Text = "Sum";
        this.tabPageDiffRightSummary.Controls.Add(this.summaryBoxRight);
        this.tabPageDiffRightDiff.Text = "Diff";
        this.tabPageDiffRightDiff.Controls.Add(this.DiffBoxRight);
        this.tabPageDiffLeftSection.Text = "Review";
        this.tabPageDiffLeftSection.Controls.Add(this.ReviewBoxLeft);
        this.tabPageDiffRightSection.Text = "Review";
        this.tabPageDiffRightSection.Controls.Add(this.ReviewBoxRight);


		// 
        // DiffBoxLeft
        // 
        this.DiffBoxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.DiffBoxLeft.DoubleClick += new EventHandler(this.DiffBoxLeft_Click);
		// 
		// DiffBoxRight
		// 
        this.DiffBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.DiffBoxRight.DoubleClick += new EventHandler(this.DiffBoxRight_DoubleClick);


        // 
        // symbolicListViewLeft
        // 
        this.symbolicListViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.symbolicListViewLeft.Location = new System.Drawing.Point(252, 0);
        this.symbolicListViewLeft.Name = "symbolicListViewLeft";
        this.symbolicListViewLeft.Size = new System.Drawing.Size(133, 475);
        this.symbolicListViewLeft.TabIndex = 5;
        // 
        // splitter1
        // 
        this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
        this.splitter1.Location = new System.Drawing.Point(543, 0);
        this.splitter1.Name = "splitter1";
        this.splitter1.Size = new System.Drawing.Size(3, 475);
        // 
        // ladderDiagramCtrlLeft
        // 
        this.ladderDiagramCtrlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ladderDiagramCtrlLeft.Location = new System.Drawing.Point(0, 0);
        this.ladderDiagramCtrlLeft.Name = "ladderDiagramCtrlLeft";
        this.ladderDiagramCtrlLeft.Size = new System.Drawing.Size(252, 475);
        this.ladderDiagramCtrlLeft.TabIndex = 3;
        this.ladderDiagramCtrlLeft.Text = "ladderDiagramCtrl2";
        // 
        // ladderDiagramLeftInt0
        // 
        this.ladderDiagramLeftInt0.Dock = System.Windows.Forms.DockStyle.Fill;
        // 
        // ladderDiagramRightInt0
        // 
        this.ladderDiagramRightInt0.Dock = System.Windows.Forms.DockStyle.Fill;
        // 
        // ladderDiagramCtrlRight
        // 
        this.ladderDiagramCtrlRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ladderDiagramCtrlRight.Location = new System.Drawing.Point(733, 0);
        this.ladderDiagramCtrlRight.Name = "ladderDiagramCtrlRight";
        this.ladderDiagramCtrlRight.Size = new System.Drawing.Size(252, 475);
        this.ladderDiagramCtrlRight.TabIndex = 1;
        this.ladderDiagramCtrlRight.Text = "ladderDiagramCtrl1";
        // 
        // symbolicListViewRight
        // 
        this.symbolicListViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.symbolicListViewRight.Location = new System.Drawing.Point(546, 0);
        this.symbolicListViewRight.Name = "symbolicListViewRight";
        this.symbolicListViewRight.Size = new System.Drawing.Size(187, 475);
        this.symbolicListViewRight.TabIndex = 4;
        // 
        // plcMessageViewLeft
        // 
        this.plcMessageViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.plcMessageViewLeft.Name = "plcMessageViewLeft";
        // 
        // plcMessageViewRight
        // 
        this.plcMessageViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.plcMessageViewRight.Name = "plcMessageViewRight";
        // 
        // plcButtonsLeft
        // 
        this.plcButtonsLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.plcButtonsLeft.Name = "plcButtonsLeft";
        // 
        // plcButtonsRight
        // 
        this.plcButtonsRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.plcButtonsRight.Name = "plcButtonsRight";
        // 
        // mCodesViewLeft
        // 
        this.mCodesViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mCodesViewLeft.Name = "mCodesViewLeft";
        // 
        // newKeyboardLeft
        // 
        this.newKeyboardLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.newKeyboardLeft.Name = "newKeybordLeft";
        // 
        // newKeyboardRight
        // 
        this.newKeyboardRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.newKeyboardRight.Name = "newKeybordRight";
        // 
        // mCodesViewRight
        // 
        this.mCodesViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mCodesViewRight.Name = "mCodesViewRight";

        // 
        // splitter2
        // 
        this.splitter2.Dock = System.Windows.Forms.DockStyle.Right;
        this.splitter2.Location = new System.Drawing.Point(385, 0);
        this.splitter2.Name = "splitter2";
        this.splitter2.Size = new System.Drawing.Size(3, 475);
        // 
        // splitter3
        // 
        this.splitter3.Dock = System.Windows.Forms.DockStyle.Right;
        this.splitter3.Location = new System.Drawing.Point(388, 0);
        this.splitter3.Name = "splitter3";
        this.splitter3.Size = new System.Drawing.Size(3, 475);
        // 
        // panelLeft
        // 
        this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
        this.panelLeft.Controls.Add(this.symbolicListViewLeft);
        this.panelLeft.Controls.Add(this.plcMessageViewLeft);
        this.panelLeft.Controls.Add(this.plcButtonsLeft);
        this.panelLeft.Controls.Add(this.mCodesViewLeft);
        this.panelLeft.Controls.Add(this.newKeyboardLeft);
        this.panelLeft.Controls.Add(this.spLeft);
        this.panelLeft.Controls.Add(this.DiffTabLeft);
        // 
        // panelRight
        // 
        this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
        this.panelRight.Controls.Add(this.symbolicListViewRight);
        this.panelRight.Controls.Add(this.plcMessageViewRight);
        this.panelRight.Controls.Add(this.plcButtonsRight);
        this.panelRight.Controls.Add(this.mCodesViewRight);
        this.panelRight.Controls.Add(this.newKeyboardRight);
        this.panelRight.Controls.Add(this.spRight);
        this.panelRight.Controls.Add(this.DiffTabRight);
        // 
        // spRight
        // 
        this.spRight.Dock = System.Windows.Forms.DockStyle.Top;
        // 
        // spLeft
        // 
        this.spLeft.Dock = System.Windows.Forms.DockStyle.Top;

        // 
        // summaryBoxLeft
        // 
        this.summaryBoxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.summaryBoxLeft.Multiline = true;
        this.summaryBoxLeft.Size = new System.Drawing.Size(100, 100);
        // 
        // summaryBoxRight
        // 
        this.summaryBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.summaryBoxRight.Multiline = true;
        this.summaryBoxRight.Size = new System.Drawing.Size(100, 100);


        // 
        // tabLeft
        // 
        this.tabLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabLeft.Controls.Add(this.tabPageLeft0);
        this.tabLeft.Controls.Add(this.tabPageLeft1);
        // 
        // tabRight
        // 
        this.tabRight.Dock = System.Windows.Forms.DockStyle.Right;
        this.tabRight.Controls.Add(this.tabPageRight0);
        this.tabRight.Controls.Add(this.tabPageRight1);
        // 
        // tabPageLeft0
        // 
        this.tabPageLeft0.Controls.Add(this.ladderDiagramCtrlLeft);
        this.tabPageLeft0.Text = "Main";
        // 
        // tabPageRight0
        // 
        this.tabPageRight0.Controls.Add(this.ladderDiagramCtrlRight);
        this.tabPageRight0.Text = "Main";
        // 
        // tabPageLeft1
        // 
        this.tabPageLeft1.Controls.Add(this.ladderDiagramLeftInt0);
        this.tabPageLeft1.Text = "Int0";
        // 
        // tabPageRight1
        // 
        this.tabPageRight1.Controls.Add(this.ladderDiagramRightInt0);
        this.tabPageRight1.Text = "Int0";

        this.ReviewBoxLeft.Name = "reviewBoxLeft";
        this.ReviewBoxLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ReviewBoxLeft.Location = new System.Drawing.Point(0, 0);
        this.ReviewBoxLeft.Size = new System.Drawing.Size(200, 200);
        ReviewBoxLeft.AfterSelect += ReviewBoxLeft_AfterSelect;
        this.ReviewBoxRight.Name = "reviewBoxRight";
        this.ReviewBoxRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ReviewBoxRight.Location = new System.Drawing.Point(0, 0);
        this.ReviewBoxRight.Size = new System.Drawing.Size(200, 200);
        ReviewBoxRight.AfterSelect += ReviewBoxRight_AfterSelect;
        // 
        // LadderComp
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

        this.AutoScroll = true;
        this.ClientSize = new System.Drawing.Size(985, 475);
        this.Controls.Add(this.tabLeft);
        this.Controls.Add(this.splitter1);
        this.Controls.Add(this.panelLeft);
        this.Controls.Add(this.splitter3);
        this.Controls.Add(this.tabRight);
        this.Controls.Add(this.splitter2);
        this.Controls.Add(this.panelRight);
        this.Location = new System.Drawing.Point(0, 0);
        this.Name = "LadderComp";
        this.Text = "LadderComp";
        this.ResumeLayout(false);
    }
    }
}
