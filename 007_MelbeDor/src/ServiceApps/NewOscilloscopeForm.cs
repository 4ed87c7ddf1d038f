/*
 * Runs an oscilloscope window: a scope drawing control with a horizontal scrollbar, plus a side
 * panel of tabs for channel source and scale, trigger and time base that a button shows and hides.
 * Per-channel settings are kept as text in oscChannels. The source picker, .sco settings files and
 * CSV data headers all read and write them, and after each load they are pushed to the
 * Oscilloscope service with SetSource and to the control's channels. Start enables timer1, which
 * polls the service until data is ready. Scroll and marker positions in samples are shown in
 * seconds, and GetCHvalues reads each channel's value at the marker or scroll position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TelmeDor;
using System.Globalization;

namespace ServiceApps
{
    /// <summary>
    /// Its work is split between event handlers on its own controls and overrides of TouchForm
    /// hooks (style, timer tick, drag-drop, mouse wheel, disposal); the fields below are its
    /// controls followed by the per-channel state those handlers share.
    /// </summary>
    public class NewOscilloscopeForm : CalraDor.TouchForm
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Horizontal position in samples: its Value is handed to the scope control and shown in
        /// seconds as Value × SampleRate, e.g. 250 × 0.001 = 0.25. Its Maximum and Minimum are
        /// driven by the control's SetScrollMax/SetScrollMin events, and miStart_Command resets it.
        /// </summary>
        private HScrollBar hScrollBar1;
        private TabControl DataPages;
        private TabPage ChannelsPage;
        private TabPage TrigPage;
        private TabPage HorizontalPage;
        /// <summary>
        /// Editor for the selected channel's source. Its Validated handler copies its fields into
        /// oscChannels[selCh] and sends them to the service, and it is reopened from that entry
        /// whenever the selected channel changes.
        /// </summary>
        private NewPickAndTranslateBox ChSourcePick;
        /// <summary>
        /// Channel chooser filled with one "ChannelN" item per channel in the constructor; its
        /// selection sets selCh just as upDownCH does.
        /// </summary>
        private ComboBox Chselect;
        private Label labelUnitDiv;
        private Label labelOffsY;
        private PlusMinusText OffsetYBox;
        private PlusMinusText UnitPerDivYBox;
        private ComboBox triggerDirCombo;
        private Label label1;
        private PlusMinusText triggerLevelBox;
        private Label label16;
        private Label label15;
        private NumericUpDown TriggerSelector;
        private TextBox SampleRateTextBox;
        private Label label19;
        private PlusMinusText timePerDivBox;
        private Label label18;
        /// <summary>
        /// Mirrors into oscilloscopeCtrl1.DotsOnly and is saved as TRUE or FALSE in settings files.
        /// </summary>
        private CheckBox dotsOnlyBox;
        /// <summary>
        /// chStartBox, readyBox and triggedBox are disabled status boxes: the code, not the user,
        /// sets them from Start/Stop and from timer1's polling, and all three are saved in settings
        /// files.
        /// </summary>
        private CheckBox chStartBox;
        private CheckBox readyBox;
        private CheckBox triggedBox;
        /// <summary>
        /// Scope drawing control; it holds the trace channels (Color, OffsetY, unitPerDivY), time
        /// base, markers and captured data, and reports scroll range and global Y offset changes
        /// back to this form through events.
        /// </summary>
        private OscilloscopeCtrl oscilloscopeCtrl1;
        private VelretorMenuItem miOpenSet;
        private VelretorMenuItem miSaveSet;
        private VelretorMenuItem miStart;
        private VelretorMenuItem miStop;
        private VelretorMenuItem miSaveBmp;
        private VelretorMenuItem miFit;
        private VelretorMenuItem miNew;
        /// <summary>
        /// Enabled by Start; each tick polls the service's ready and trigged flags, and the timer
        /// switches itself off once data is ready.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Dialogs for .sco settings files; their directory and file name are seeded from
        /// strPathSco before each use.
        /// </summary>
        private CalraDor.FileDialogOpenNew openFileDialog1;
        private CalraDor.FileDialogSaveNew saveFileDialog1;
        private VelretorMenuItem miClrScr;
        private Panel panel1;
        private VELRETORButton button1;
        private Label markVer_Text;
        private Label label11;
        private NumericTextBox OffsetXLab;
        private Label label10;
        private NumericTextBox GlobYOffsLab;
        private Label label17;
        private Label labelMarkDifVal;
        private Label labelMarkDif;
        private Label labelMarkZVal;
        private Label labelMarkZ;
        private VelretorMenuItem miMarkMain;
        private VelretorMenuItem miMarkVer;
        private VelretorMenuItem miMarkHor;
        private VelretorMenuItem miMarkHorSet;
        private VelretorMenuItem miMark1px;
        private VelretorMenuItem miMark5px;
        private VelretorMenuItem miMark10px;
        private VelretorMenuItem miMark25px;
        private VelretorMenuItem miSaveData;
        private VelretorMenuItem miSaveDataBmp;
        private VelretorMenuItem miOpenData;
        private Label labelYsec;
        private Label labelCh1Value;
        private Label labelCh2Value;
        private Label labelCh3Value;
        private Label labelCh4Value;
        private Label labelCh5Value;
        private Label labelCh6Value;
        private Label labelCh7Value;
        private Label labelCh8Value;
        private Label labelCh1text;
        private VELRETORLabel labelCh1color;
        private VELRETORLabel labelCh2color;
        private VELRETORLabel labelCh3color;
        private VELRETORLabel labelCh4color;
        private VELRETORLabel labelCh5color;
        private VELRETORLabel labelCh6color;
        private VELRETORLabel labelCh7color;
        private VELRETORLabel labelCh8color;
        /// <summary>
        /// Trigger channel chooser, 1-based on screen; its value minus one is sent to the service
        /// as the trigger channel index.
        /// </summary>
        private UpDownControl upDownTrigger;
        /// <summary>
        /// Channel chooser for the Ch page, 1-based on screen; its value minus one becomes selCh.
        /// </summary>
        private UpDownControl upDownCH;
        /// <summary>
        /// Created with the parameterless constructor, which gives culture-independent formatting
        /// with '.' as the decimal point, so numbers written and parsed with it round-trip whatever
        /// the device's regional settings.
        /// </summary>
        private static System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
        /// <summary>
        /// Channel count; starts at 4 and is replaced by the control's channel count in the
        /// constructor. It bounds every per-channel loop, the up/down maxima and which color and
        /// value labels are used.
        /// </summary>
        private int maxCh = 4;
        /// <summary>
        /// Zero-based index of the channel shown on the Ch page; set from Chselect's index or from
        /// upDownCH's value minus one.
        /// </summary>
        private int selCh;
        /// <summary>
        /// Text settings of each channel (source type, addresses, symbol, offset, unit/div and
        /// error flag), one entry per channel. Entries are changed in place and passed by ref to
        /// the picker, and this array is what settings and data files read and write.
        /// </summary>
        private OscChannelData[] oscChannels;
        /// <summary>
        /// Vertical marker time in seconds with four decimals and a '.' separator, e.g. "0.1000";
        /// appended to the position label labelYsec.
        /// </summary>
        private string markerval = "";
        /// <summary>
        /// Last scrollbar value handled by hScrollBar1_ValueChanged. It filters out repeated events
        /// with the same value and is the sample index GetCHvalues reads when the vertical marker
        /// is hidden.
        /// </summary>
        private int oldHScrollValue;
        /// <summary>
        /// True until a settings file is loaded; while false, the bitmap and data save dialogs
        /// propose the caption as file name instead of the last settings file's name.
        /// </summary>
        private bool bNew = true;
        /// <summary>
        /// Marker step in pixels for the arrow keys, one of 1, 5, 10 or 25 as chosen in the Marker
        /// submenu.
        /// </summary>
        private int markerMoveMul = 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="NewOscilloscopeForm"/> class.
        /// </summary>
        public NewOscilloscopeForm()
        {
            this.ChannelIndex = -1;
            InitializeComponent();
            this.SetMultiChannel = false;
            this.MultiChannel = false;
            this.AutoDrawCaption = false;
            this.Caption = "Oscilloscope";
            upDownCH.TextBeforeValue = "Channel";
            captionBar.MoveBtnVisible = true;

            // Matches the 50 added to Maximum in oscilloscopeCtrl1_SetScrollMax and
            // miStart_Command: a scrollbar can be dragged only up to Maximum - LargeChange + 1, so
            // the added 50 lets the thumb reach the last data sample.
            hScrollBar1.LargeChange = 50;

            // These filters replace the literal ones assigned in InitializeComponent.
            openFileDialog1.Filter = CommonText.TextFilesFilterSco + "|" +
                CommonText.TextFilesFilterAll;
            saveFileDialog1.Filter = CommonText.TextFilesFilterSco;

            // Sample period from the configured time slice scaled by one millionth, e.g. 1000 →
            // 0.001. ToString follows the current culture, so a decimal comma is turned into '.'
            // before display.
            double stime = Config.RT_TimeSlice * 0.000001;
            SampleRateTextBox.Text = stime.ToString().Replace(",", ".");
            SampleRateTextBox.ReadOnly = true;

            this.TimerTick += new VELRETORFormPanel.TimerEvent(NewOscilloscopeForm_TimerTick);

            // If the control or the service throws here, the error is ignored and maxCh keeps its
            // default of 4.
            try
            {
                maxCh = oscilloscopeCtrl1.channels.Length;
                AlnoTo.Direct.Service.Oscilloscope.ResetParameters();
                oscilloscopeCtrl1.SetSampleRate(stime);
            }
            catch { }

            /* Initialisation
            */
            TriggerSelector.Maximum = maxCh;
            this.upDownTrigger.Maximum = maxCh;
            this.upDownCH.Maximum = maxCh;
            // Every per-channel array and loop in this form uses this size, so maxCh must be final
            // before this point.
            oscChannels = new OscChannelData[maxCh];
            for (int i = 0; i < oscChannels.Length; i++)
            {
                // Init is called on each array element in place.
                oscChannels[i].Init();
            }
            ChSourcePick.SetInitControls();
            Chselect.Items.Clear();
            for (int i = 0; i < this.maxCh; i++)
            {
                Chselect.Items.Add("Channel" + Convert.ToString(i + 1));
            }
            // Raises Chselect_SelectedIndexChanged, which opens channel 0 in the picker and fills
            // the Y boxes; oscChannels must already exist at this point.
            Chselect.SelectedIndex = 0;
            // Selects the last entry, "Manual", whose handler switches the service and the control
            // to manual triggering.
            triggerDirCombo.SelectedIndex = triggerDirCombo.Items.Count - 1;
            // Time/div starts at one sample period, with that same value as lower limit and step;
            // the direct call to the Validated handler pushes it to the control without waiting
            // for user input.
            this.timePerDivBox.Text = SampleRateTextBox.Text;
            this.timePerDivBox.ValueMinimum = stime;
            this.timePerDivBox.ValueStep = stime;
            timePerDivBox_Validated(null, null);
            // Loads strPathSco so the file dialogs open in the last used directory.
            this.RegistryRead();
            // Must run after selCh is set, since it colors the picker with the selected channel's
            // trace color.
            SetMyFormStyle();
            this.SendShowKeyboardVisible = true;
            this.ServiceWindow = true;
            this.EnableCaptionTextCutoff = true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.oscilloscopeCtrl1 = new ServiceApps.OscilloscopeCtrl();
            this.button1 = new TelmeDor.VELRETORButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DataPages = new System.Windows.Forms.TabControl();
            this.ChannelsPage = new System.Windows.Forms.TabPage();
            this.labelMarkDifVal = new System.Windows.Forms.Label();
            this.labelMarkDif = new System.Windows.Forms.Label();
            this.labelMarkZVal = new System.Windows.Forms.Label();
            this.labelMarkZ = new System.Windows.Forms.Label();
            this.ChSourcePick = new ServiceApps.NewPickAndTranslateBox();
            this.Chselect = new System.Windows.Forms.ComboBox();
            this.upDownCH = new TelmeDor.UpDownControl();
            this.labelYsec = new System.Windows.Forms.Label();
            this.labelUnitDiv = new System.Windows.Forms.Label();
            this.labelOffsY = new System.Windows.Forms.Label();
            this.UnitPerDivYBox = new TelmeDor.PlusMinusText();
            this.OffsetYBox = new TelmeDor.PlusMinusText();
            this.TrigPage = new System.Windows.Forms.TabPage();
            this.triggerDirCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.triggerLevelBox = new TelmeDor.PlusMinusText();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.TriggerSelector = new System.Windows.Forms.NumericUpDown();
            this.upDownTrigger = new TelmeDor.UpDownControl();
            this.HorizontalPage = new System.Windows.Forms.TabPage();
            this.markVer_Text = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.OffsetXLab = new TelmeDor.NumericTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.GlobYOffsLab = new TelmeDor.NumericTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.dotsOnlyBox = new System.Windows.Forms.CheckBox();
            this.chStartBox = new System.Windows.Forms.CheckBox();
            this.readyBox = new System.Windows.Forms.CheckBox();
            this.triggedBox = new System.Windows.Forms.CheckBox();
            this.timePerDivBox = new TelmeDor.PlusMinusText();
            this.label18 = new System.Windows.Forms.Label();
            this.SampleRateTextBox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.labelCh1Value = new System.Windows.Forms.Label();
            this.labelCh2Value = new System.Windows.Forms.Label();
            this.labelCh3Value = new System.Windows.Forms.Label();
            this.labelCh4Value = new System.Windows.Forms.Label();
            this.labelCh5Value = new System.Windows.Forms.Label();
            this.labelCh6Value = new System.Windows.Forms.Label();
            this.labelCh7Value = new System.Windows.Forms.Label();
            this.labelCh8Value = new System.Windows.Forms.Label();
            this.labelCh1text = new System.Windows.Forms.Label();
            this.labelCh1color = new TelmeDor.VELRETORLabel();
            this.labelCh2color = new TelmeDor.VELRETORLabel();
            this.labelCh3color = new TelmeDor.VELRETORLabel();
            this.labelCh4color = new TelmeDor.VELRETORLabel();
            this.labelCh5color = new TelmeDor.VELRETORLabel();
            this.labelCh6color = new TelmeDor.VELRETORLabel();
            this.labelCh7color = new TelmeDor.VELRETORLabel();
            this.labelCh8color = new TelmeDor.VELRETORLabel();
            this.miOpenSet = new TelmeDor.VelretorMenuItem();
            this.miSaveSet = new TelmeDor.VelretorMenuItem();
            this.miStart = new TelmeDor.VelretorMenuItem();
            this.miStop = new TelmeDor.VelretorMenuItem();
            this.miSaveBmp = new TelmeDor.VelretorMenuItem();
            this.miFit = new TelmeDor.VelretorMenuItem();
            this.miNew = new TelmeDor.VelretorMenuItem();
            this.timer1 = new System.Windows.Forms.Timer();
            this.openFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.saveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.miClrScr = new TelmeDor.VelretorMenuItem();
            this.miMarkMain = new TelmeDor.VelretorMenuItem();
            this.miMarkVer = new TelmeDor.VelretorMenuItem();
            this.miMarkHor = new TelmeDor.VelretorMenuItem();
            this.miMarkHorSet = new TelmeDor.VelretorMenuItem();
            this.miMark1px = new TelmeDor.VelretorMenuItem();
            this.miMark5px = new TelmeDor.VelretorMenuItem();
            this.miMark10px = new TelmeDor.VelretorMenuItem();
            this.miMark25px = new TelmeDor.VelretorMenuItem();
            this.miSaveData = new TelmeDor.VelretorMenuItem();
            this.miOpenData = new TelmeDor.VelretorMenuItem();
            this.miSaveDataBmp = new TelmeDor.VelretorMenuItem();
            this.ClientPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.DataPages.SuspendLayout();
            this.ChannelsPage.SuspendLayout();
            this.TrigPage.SuspendLayout();
            this.HorizontalPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miNew);
            this.mainMenuVELRETOR.MenuItems.Add(this.miOpenSet);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSaveSet);
            this.mainMenuVELRETOR.MenuItems.Add(this.miStart);
            this.mainMenuVELRETOR.MenuItems.Add(this.miStop);
            this.mainMenuVELRETOR.MenuItems.Add(this.miMarkMain);
            this.mainMenuVELRETOR.MenuItems.Add(this.miFit);
            this.mainMenuVELRETOR.MenuItems.Add(this.miClrScr);
            this.mainMenuVELRETOR.MenuItems.Add(this.miSaveDataBmp);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 442);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(405, 13);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // oscilloscopeCtrl1
            // 
            this.oscilloscopeCtrl1.BackColor = System.Drawing.Color.Black;
            this.oscilloscopeCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oscilloscopeCtrl1.Location = new System.Drawing.Point(0, 0);
            this.oscilloscopeCtrl1.Name = "oscilloscopeCtrl1";
            this.oscilloscopeCtrl1.Size = new System.Drawing.Size(405, 455);
            this.oscilloscopeCtrl1.TabIndex = 2;
            this.oscilloscopeCtrl1.TabStop = false;
            this.oscilloscopeCtrl1.Text = "oscilloscopeCtrl1";
            this.oscilloscopeCtrl1.SetScrollMin += new ServiceApps.OscilloscopeCtrl.delSetScrollMax(this.oscilloscopeCtrl1_SetScrollMin);
            this.oscilloscopeCtrl1.GlobOffsetEvent += new ServiceApps.OscilloscopeCtrl.GlobYOffsDel(this.oscilloscopeCtrl1_GlobOffsetEvent);
            this.oscilloscopeCtrl1.SetScrollMax += new ServiceApps.OscilloscopeCtrl.delSetScrollMax(this.oscilloscopeCtrl1_SetScrollMax);
            this.oscilloscopeCtrl1.SetScrollValue += new ServiceApps.OscilloscopeCtrl.delSetScrollMax(this.oscilloscopeCtrl1_SetScrollValue);
            // 
            // button1
            // 
            this.button1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.button1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.All;
            this.button1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.ImageChangeClick = false;
            this.button1.ImageChecked = false;
            this.button1.ImageFromTwoBitmap = false;
            this.button1.ImageNextText = false;
            this.button1.Location = new System.Drawing.Point(405, 0);
            this.button1.Multiline = false;
            this.button1.Name = "button1";
            this.button1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.button1.Size = new System.Drawing.Size(14, 455);
            this.button1.TabIndex = 6;
            this.button1.TabStop = false;
            this.button1.Text = ">";
            this.button1.VisibleFocus = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.DataPages);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(419, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(206, 455);
            // 
            // DataPages
            // 
            this.DataPages.Controls.Add(this.ChannelsPage);
            this.DataPages.Controls.Add(this.TrigPage);
            this.DataPages.Controls.Add(this.HorizontalPage);
            this.DataPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPages.Location = new System.Drawing.Point(0, 0);
            this.DataPages.Name = "DataPages";
            this.DataPages.SelectedIndex = 0;
            this.DataPages.Size = new System.Drawing.Size(206, 455);
            this.DataPages.TabIndex = 2;
            this.DataPages.SelectedIndexChanged += new System.EventHandler(this.DataPages_SelectedIndexChanged);
            // 
            // ChannelsPage
            // 
            this.ChannelsPage.Controls.Add(this.UnitPerDivYBox);
            this.ChannelsPage.Controls.Add(this.OffsetYBox);
            this.ChannelsPage.Controls.Add(this.labelYsec);
            this.ChannelsPage.Controls.Add(this.labelMarkDifVal);
            this.ChannelsPage.Controls.Add(this.labelMarkDif);
            this.ChannelsPage.Controls.Add(this.labelMarkZVal);
            this.ChannelsPage.Controls.Add(this.labelMarkZ);
            this.ChannelsPage.Controls.Add(this.labelUnitDiv);
            this.ChannelsPage.Controls.Add(this.labelOffsY);
            this.ChannelsPage.Controls.Add(this.ChSourcePick);
            this.ChannelsPage.Controls.Add(this.upDownCH);
            this.ChannelsPage.Location = new System.Drawing.Point(2, 25);
            this.ChannelsPage.Name = "ChannelsPage";
            this.ChannelsPage.Size = new System.Drawing.Size(198, 426);
            this.ChannelsPage.Text = "Ch";
            // 
            // labelYsec
            // 
            this.labelYsec.Location = new System.Drawing.Point(2, 440);
            this.labelYsec.Name = "labelYsec";
            this.labelYsec.Size = new System.Drawing.Size(188, 20);
            this.labelYsec.Text = "0 [sec] MarkerV: 0 [sec]";
            // 
            // labelMarkDifVal
            // 
            this.labelMarkDifVal.Location = new System.Drawing.Point(116, 420);
            this.labelMarkDifVal.Name = "labelMarkDifVal";
            this.labelMarkDifVal.Size = new System.Drawing.Size(67, 20);
            this.labelMarkDifVal.Tag = "2";
            this.labelMarkDifVal.Text = "0";
            this.labelMarkDifVal.Visible = false;
            // 
            // labelMarkDif
            // 
            this.labelMarkDif.Location = new System.Drawing.Point(3, 420);
            this.labelMarkDif.Name = "labelMarkDif";
            this.labelMarkDif.Size = new System.Drawing.Size(107, 20);
            this.labelMarkDif.Text = "Mark diff [unit]:";
            // 
            // labelMarkZVal
            // 
            this.labelMarkZVal.Location = new System.Drawing.Point(116, 400);
            this.labelMarkZVal.Name = "labelMarkZVal";
            this.labelMarkZVal.Size = new System.Drawing.Size(67, 20);
            this.labelMarkZVal.Tag = "1";
            this.labelMarkZVal.Text = "0";
            this.labelMarkZVal.Visible = false;
            // 
            // labelMarkZ
            // 
            this.labelMarkZ.Location = new System.Drawing.Point(3, 400);
            this.labelMarkZ.Name = "labelMarkZ";
            this.labelMarkZ.Size = new System.Drawing.Size(107, 20);
            this.labelMarkZ.Text = "Marker Z [unit]:";
            // 
            // UnitPerDivYBox
            // 
            this.UnitPerDivYBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.UnitPerDivYBox.Location = new System.Drawing.Point(15, 366);
            this.UnitPerDivYBox.Modified = false;
            this.UnitPerDivYBox.Name = "UnitPerDivYBox";
            this.UnitPerDivYBox.Size = new System.Drawing.Size(175, 30);
            this.UnitPerDivYBox.TabIndex = 162;
            this.UnitPerDivYBox.ToRed = false;
            this.UnitPerDivYBox.Validated += new System.EventHandler(this.UnitPerDivYBox_Validated);
            // 
            // OffsetYBox
            // 
            this.OffsetYBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OffsetYBox.Location = new System.Drawing.Point(15, 312);
            this.OffsetYBox.Modified = false;
            this.OffsetYBox.Name = "OffsetYBox";
            this.OffsetYBox.Size = new System.Drawing.Size(175, 30);
            this.OffsetYBox.TabIndex = 157;
            this.OffsetYBox.ToRed = false;
            this.OffsetYBox.Validated += new System.EventHandler(this.OffsetYBox_Validated);
            // 
            // labelUnitDiv
            // 
            this.labelUnitDiv.Location = new System.Drawing.Point(3, 346);
            this.labelUnitDiv.Name = "labelUnitDiv";
            this.labelUnitDiv.Size = new System.Drawing.Size(192, 20);
            this.labelUnitDiv.Text = "Unit / Div Y:";
            // 
            // labelOffsY
            // 
            this.labelOffsY.Location = new System.Drawing.Point(3, 290);
            this.labelOffsY.Name = "labelOffsY";
            this.labelOffsY.Size = new System.Drawing.Size(192, 20);
            this.labelOffsY.Text = "Offset Y [div]:";
            // 
            // ChSourcePick
            // 
            this.ChSourcePick.Location = new System.Drawing.Point(2, 36);
            this.ChSourcePick.Name = "ChSourcePick";
            this.ChSourcePick.Size = new System.Drawing.Size(194, 250);
            this.ChSourcePick.TabIndex = 0;
            this.ChSourcePick.Validated += new System.EventHandler(this.ChSourcePick_Validated);
            // 
            // Chselect
            // 
            this.Chselect.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Chselect.Location = new System.Drawing.Point(44, 2);
            this.Chselect.Name = "Chselect";
            this.Chselect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Chselect.Size = new System.Drawing.Size(110, 30);
            this.Chselect.ItemHeight = 27;
            this.Chselect.TabIndex = 0;
            this.Chselect.SelectedIndexChanged += new System.EventHandler(this.Chselect_SelectedIndexChanged);
            this.Chselect.DrawMode = DrawMode.OwnerDrawFixed;
            this.Chselect.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.Chselect_DrawItem);
            // 
            // upDownCH
            // 
            this.upDownCH.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.upDownCH.Location = new System.Drawing.Point(4, 2);
            this.upDownCH.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.upDownCH.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownCH.Name = "upDownCH";
            this.upDownCH.Size = new System.Drawing.Size(190, 32);
            this.upDownCH.TabIndex = 0;
            this.upDownCH.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownCH.TextBeforeValue = "Channel";
            this.upDownCH.ValueChanged += new System.EventHandler(this.upDownCH_ValueChanged);
            // 
            // TrigPage
            // 
            this.TrigPage.Controls.Add(this.triggerDirCombo);
            this.TrigPage.Controls.Add(this.label1);
            this.TrigPage.Controls.Add(this.triggerLevelBox);
            this.TrigPage.Controls.Add(this.label16);
            this.TrigPage.Controls.Add(this.label15);
            this.TrigPage.Controls.Add(this.upDownTrigger);
            this.TrigPage.Location = new System.Drawing.Point(4, 25);
            this.TrigPage.Name = "TrigPage";
            this.TrigPage.Size = new System.Drawing.Size(198, 426);
            this.TrigPage.Text = "Trigger";
            // 
            // triggerDirCombo
            // 
            this.triggerDirCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.triggerDirCombo.Items.Add("Up");
            this.triggerDirCombo.Items.Add("Down");
            this.triggerDirCombo.Items.Add("Manual");
            this.triggerDirCombo.Location = new System.Drawing.Point(10, 102);
            this.triggerDirCombo.Name = "triggerDirCombo";
            this.triggerDirCombo.Size = new System.Drawing.Size(180, 35);
            this.triggerDirCombo.TabIndex = 354;
            this.triggerDirCombo.ItemHeight = 27;
            this.triggerDirCombo.SelectedValueChanged += new System.EventHandler(this.triggerDirCombo_SelectedValueChanged);
            this.triggerDirCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.triggerDirCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.triggerDirCombo.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.TriggerDirCombo_DrawItem);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 20);
            this.label1.Text = "Dir.:";
            // 
            // triggerLevelBox
            // 
            this.triggerLevelBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.triggerLevelBox.Location = new System.Drawing.Point(10, 187);
            this.triggerLevelBox.Modified = false;
            this.triggerLevelBox.Name = "triggerLevelBox";
            this.triggerLevelBox.Size = new System.Drawing.Size(175, 33);
            this.triggerLevelBox.TabIndex = 353;
            this.triggerLevelBox.ToRed = false;
            this.triggerLevelBox.Validated += new System.EventHandler(this.triggerLevelBox_Validated);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(3, 155);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(192, 20);
            this.label16.Text = "Trigger level:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(3, 10);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(192, 20);
            this.label15.Text = "Trigger:";
            // 
            // TriggerSelector
            // 
            this.TriggerSelector.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.TriggerSelector.Location = new System.Drawing.Point(10, 34);
            this.TriggerSelector.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.TriggerSelector.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TriggerSelector.Name = "TriggerSelector";
            this.TriggerSelector.Size = new System.Drawing.Size(100, 36);
            this.TriggerSelector.TabIndex = 352;
            this.TriggerSelector.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TriggerSelector.ValueChanged += new System.EventHandler(this.TriggerSelector_ValueChanged);
            // 
            // upDownTrigger
            // 
            this.upDownTrigger.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.upDownTrigger.Location = new System.Drawing.Point(25, 34);
            this.upDownTrigger.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.upDownTrigger.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownTrigger.Name = "upDownTrigger";
            this.upDownTrigger.Size = new System.Drawing.Size(150, 36);
            this.upDownTrigger.TabIndex = 352;
            this.upDownTrigger.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDownTrigger.ValueChanged += new System.EventHandler(this.upDownTrigger_ValueChanged);
            // 
            // HorizontalPage
            // 
            this.HorizontalPage.Controls.Add(this.markVer_Text);
            this.HorizontalPage.Controls.Add(this.label11);
            this.HorizontalPage.Controls.Add(this.OffsetXLab);
            this.HorizontalPage.Controls.Add(this.label10);
            this.HorizontalPage.Controls.Add(this.GlobYOffsLab);
            this.HorizontalPage.Controls.Add(this.label17);
            this.HorizontalPage.Controls.Add(this.dotsOnlyBox);
            this.HorizontalPage.Controls.Add(this.chStartBox);
            this.HorizontalPage.Controls.Add(this.readyBox);
            this.HorizontalPage.Controls.Add(this.triggedBox);
            this.HorizontalPage.Controls.Add(this.timePerDivBox);
            this.HorizontalPage.Controls.Add(this.label18);
            this.HorizontalPage.Controls.Add(this.SampleRateTextBox);
            this.HorizontalPage.Controls.Add(this.label19);
            this.HorizontalPage.Controls.Add(this.labelCh1color);
            this.HorizontalPage.Controls.Add(this.labelCh2color);
            this.HorizontalPage.Controls.Add(this.labelCh3color);
            this.HorizontalPage.Controls.Add(this.labelCh4color);
            this.HorizontalPage.Controls.Add(this.labelCh5color);
            this.HorizontalPage.Controls.Add(this.labelCh6color);
            this.HorizontalPage.Controls.Add(this.labelCh7color);
            this.HorizontalPage.Controls.Add(this.labelCh8color);
            this.HorizontalPage.Controls.Add(this.labelCh1text);
            this.HorizontalPage.Controls.Add(this.labelCh1Value);
            this.HorizontalPage.Controls.Add(this.labelCh2Value);
            this.HorizontalPage.Controls.Add(this.labelCh3Value);
            this.HorizontalPage.Controls.Add(this.labelCh4Value);
            this.HorizontalPage.Controls.Add(this.labelCh5Value);
            this.HorizontalPage.Controls.Add(this.labelCh6Value);
            this.HorizontalPage.Controls.Add(this.labelCh7Value);
            this.HorizontalPage.Controls.Add(this.labelCh8Value);
            this.HorizontalPage.Location = new System.Drawing.Point(4, 25);
            this.HorizontalPage.Name = "HorizontalPage";
            this.HorizontalPage.Size = new System.Drawing.Size(198, 426);
            this.HorizontalPage.Text = "Horizontal";
            // 
            // markVer_Text
            // 
            this.markVer_Text.Location = new System.Drawing.Point(122, 263);
            this.markVer_Text.Name = "markVer_Text";
            this.markVer_Text.Size = new System.Drawing.Size(70, 20);
            this.markVer_Text.Text = "0";
            this.markVer_Text.Visible = false;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, 263);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(107, 20);
            this.label11.Text = "Vert. Mark [sec]:";
            // 
            // OffsetXLab
            // 
            this.OffsetXLab.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.OffsetXLab.Location = new System.Drawing.Point(122, 226);
            this.OffsetXLab.Name = "OffsetXLab";
            this.OffsetXLab.Size = new System.Drawing.Size(70, 26);
            this.OffsetXLab.TabIndex = 2;
            this.OffsetXLab.Text = "0";
            this.OffsetXLab.VisibleDecimal = true;
            this.OffsetXLab.VisibleNegative = true;
            this.OffsetXLab.LostFocus += new System.EventHandler(this.OffsetXLab_LostFocus);
            this.OffsetXLab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OffsetXLab_KeyDown);
            this.OffsetXLab.Validated += new System.EventHandler(this.OffsetXLab_Validated);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(5, 233);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 20);
            this.label10.Text = "OffsetX [sec]:";
            // 
            // GlobYOffsLab
            // 
            this.GlobYOffsLab.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.GlobYOffsLab.Location = new System.Drawing.Point(122, 196);
            this.GlobYOffsLab.Name = "GlobYOffsLab";
            this.GlobYOffsLab.Size = new System.Drawing.Size(70, 26);
            this.GlobYOffsLab.TabIndex = 4;
            this.GlobYOffsLab.Text = "0";
            this.GlobYOffsLab.VisibleDecimal = true;
            this.GlobYOffsLab.VisibleNegative = true;
            this.GlobYOffsLab.LostFocus += new System.EventHandler(this.GlobYOffsLab_LostFocus);
            this.GlobYOffsLab.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GlobYOffsLab_KeyDown);
            this.GlobYOffsLab.Validated += new System.EventHandler(this.GlobYOffsLab_Validated);
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(5, 203);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(116, 20);
            this.label17.Text = "Glob. Y Offs [div]:";
            //
            // labelCh1color
            //
            this.labelCh1color.Location = new System.Drawing.Point(0, 300);
            this.labelCh1color.Name = "labelCh1color";
            this.labelCh1color.Size = new System.Drawing.Size(25, 24);
            this.labelCh1color.Text = "Ch1";
            //
            // labelCh2color
            //
            this.labelCh2color.Location = new System.Drawing.Point(0, 324);
            this.labelCh2color.Name = "labelCh2color";
            this.labelCh2color.Size = new System.Drawing.Size(25, 24);
            this.labelCh2color.Text = "Ch2";
            //
            // labelCh3color
            //
            this.labelCh3color.Location = new System.Drawing.Point(0, 348);
            this.labelCh3color.Name = "labelCh3color";
            this.labelCh3color.Size = new System.Drawing.Size(25, 24);
            this.labelCh3color.Text = "Ch3";
            //
            // labelCh4color
            //
            this.labelCh4color.Location = new System.Drawing.Point(0, 372);
            this.labelCh4color.Name = "labelCh4color";
            this.labelCh4color.Size = new System.Drawing.Size(25, 24);
            this.labelCh4color.Text = "Ch4";
            //
            // labelCh5color
            //
            this.labelCh5color.Location = new System.Drawing.Point(0, 396);
            this.labelCh5color.Name = "labelCh5color";
            this.labelCh5color.Size = new System.Drawing.Size(25, 24);
            this.labelCh5color.Text = "Ch5";
            //
            // labelCh6color
            //
            this.labelCh6color.Location = new System.Drawing.Point(0, 420);
            this.labelCh6color.Name = "labelCh6color";
            this.labelCh6color.Size = new System.Drawing.Size(25, 24);
            this.labelCh6color.Text = "Ch6";
            //
            // labelCh7color
            //
            this.labelCh7color.Location = new System.Drawing.Point(0, 444);
            this.labelCh7color.Name = "labelCh7color";
            this.labelCh7color.Size = new System.Drawing.Size(25, 24);
            this.labelCh7color.Text = "Ch7";
            //
            // labelCh8color
            //
            this.labelCh8color.Location = new System.Drawing.Point(0, 468);
            this.labelCh8color.Name = "labelCh8color";
            this.labelCh8color.Size = new System.Drawing.Size(25, 24);
            this.labelCh8color.Text = "Ch8";
            //
            //labelCh1text
            //
            this.labelCh1text.Location = new System.Drawing.Point(0, 285);
            this.labelCh1text.Name = "labelCh1text";
            this.labelCh1text.Size = new System.Drawing.Size(110, 20);
            this.labelCh1text.Text = "Ch Values [unit]: ";
            //
            //labelCh1Value
            //
            this.labelCh1Value.Location = new System.Drawing.Point(25, 305);
            this.labelCh1Value.Name = "labelCh1Value";
            this.labelCh1Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh1Value.Text = "-";
            //
            //labelCh2Value
            //
            this.labelCh2Value.Location = new System.Drawing.Point(25,329);
            this.labelCh2Value.Name = "labelCh2Value";
            this.labelCh2Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh2Value.Text = "-";
            //
            //labelCh3Value
            //
            this.labelCh3Value.Location = new System.Drawing.Point(25,353);
            this.labelCh3Value.Name = "labelCh3Value";
            this.labelCh3Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh3Value.Text = "-";
            //
            //labelCh4Value
            //
            this.labelCh4Value.Location = new System.Drawing.Point(25,377);
            this.labelCh4Value.Name = "labelCh4Value";
            this.labelCh4Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh4Value.Text = "-";
            //
            //labelCh5Value
            //
            this.labelCh5Value.Location = new System.Drawing.Point(25,401);
            this.labelCh5Value.Name = "labelCh5Value";
            this.labelCh5Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh5Value.Text = "-";
            //
            //labelCh6Value
            //
            this.labelCh6Value.Location = new System.Drawing.Point(25,425);
            this.labelCh6Value.Name = "labelCh6Value";
            this.labelCh6Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh6Value.Text = "-";
            //
            //labelCh7Value
            //
            this.labelCh7Value.Location = new System.Drawing.Point(25,449);
            this.labelCh7Value.Name = "labelCh7Value";
            this.labelCh7Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh7Value.Text = "-";
            //
            //labelCh8Value
            //
            this.labelCh8Value.Location = new System.Drawing.Point(25,473);
            this.labelCh8Value.Name = "labelCh8Value";
            this.labelCh8Value.Size = new System.Drawing.Size(172, 24);
            this.labelCh8Value.Text = "-";
            //
            // dotsOnlyBox
            // 
            this.dotsOnlyBox.Location = new System.Drawing.Point(40, 165);
            this.dotsOnlyBox.Name = "dotsOnlyBox";
            this.dotsOnlyBox.Size = new System.Drawing.Size(160, 20);
            this.dotsOnlyBox.TabIndex = 373;
            this.dotsOnlyBox.Text = "Dots Only";
            this.dotsOnlyBox.CheckStateChanged += new System.EventHandler(this.dotsOnlyBox_CheckStateChanged);
            // 
            // chStartBox
            // 
            this.chStartBox.Enabled = false;
            this.chStartBox.Location = new System.Drawing.Point(40, 90);
            this.chStartBox.Name = "chStartBox";
            this.chStartBox.Size = new System.Drawing.Size(160, 20);
            this.chStartBox.TabIndex = 372;
            this.chStartBox.Text = "Start";
            // 
            // readyBox
            // 
            this.readyBox.Enabled = false;
            this.readyBox.Location = new System.Drawing.Point(40, 140);
            this.readyBox.Name = "readyBox";
            this.readyBox.Size = new System.Drawing.Size(160, 20);
            this.readyBox.TabIndex = 371;
            this.readyBox.Text = "Ready";
            this.readyBox.CheckStateChanged += new System.EventHandler(this.readyBox_CheckStateChanged);
            // 
            // triggedBox
            // 
            this.triggedBox.Enabled = false;
            this.triggedBox.Location = new System.Drawing.Point(40, 115);
            this.triggedBox.Name = "triggedBox";
            this.triggedBox.Size = new System.Drawing.Size(160, 20);
            this.triggedBox.TabIndex = 370;
            this.triggedBox.Text = "Trigged";
            // 
            // timePerDivBox
            // 
            this.timePerDivBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.timePerDivBox.Location = new System.Drawing.Point(10, 55);
            this.timePerDivBox.Modified = false;
            this.timePerDivBox.Name = "timePerDivBox";
            this.timePerDivBox.Size = new System.Drawing.Size(175, 30);
            this.timePerDivBox.TabIndex = 352;
            this.timePerDivBox.ToRed = false;
            this.timePerDivBox.Validated += new System.EventHandler(this.timePerDivBox_Validated);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(5, 35);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(190, 20);
            this.label18.Text = "sec/div:";
            // 
            // SampleRateTextBox
            // 
            this.SampleRateTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.SampleRateTextBox.Location = new System.Drawing.Point(95, 4);
            this.SampleRateTextBox.Name = "SampleRateTextBox";
            this.SampleRateTextBox.Size = new System.Drawing.Size(100, 26);
            this.SampleRateTextBox.TabIndex = 349;
            this.SampleRateTextBox.Text = "0.001";
            this.SampleRateTextBox.Validated += new System.EventHandler(this.SampleRateTextBox_Validated);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(5, 10);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(190, 20);
            this.label19.Text = "Sample rate:";
            // 
            // miOpenSet
            // 
            this.miOpenSet.Text = "Open Set.";
            this.miOpenSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miOpenSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miOpenSet_Command);
            // 
            // miSaveSet
            // 
            this.miSaveSet.Text = "Save Set.";
            this.miSaveSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miSaveSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSaveSet_Command);
            // 
            // miStart
            // 
            this.miStart.Text = "Start";
            this.miStart.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miStart.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miStart_Command);
            // 
            // miStop
            // 
            this.miStop.Text = "Stop";
            this.miStop.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miStop.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miStop_Command);
            // 
            // miSaveBmp
            // 
            this.miSaveBmp.Text = "Save Bmp";
            this.miSaveBmp.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miSaveBmp.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSaveBmp_Command);
            // 
            // miFit
            // 
            this.miFit.Text = "Fit";
            this.miFit.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miFit.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFit_Command);
            // 
            // miNew
            // 
            this.miNew.Text = "New";
            this.miNew.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miNew.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miNew_Command);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "";
            this.openFileDialog1.Filter = "Scope fájl (*.sco)|*.sco|Minden fájl (*.*)|*.*";
            this.openFileDialog1.FilterIndex = 1;
            this.openFileDialog1.InitialDirectory = "";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "";
            this.saveFileDialog1.Filter = "Scope fájl (*.sco)|*.sco|Minden fájl (*.*)|*.*";
            this.saveFileDialog1.FilterIndex = 1;
            this.saveFileDialog1.InitialDirectory = "";
            // 
            // miClrScr
            // 
            this.miClrScr.Text = "Clear Screen";
            this.miClrScr.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miClrScr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miClrScr_Command);
            // 
            // miMarkMain
            // 
            this.miMarkMain.MenuItems.Add(this.miMarkVer);
            this.miMarkMain.MenuItems.Add(this.miMarkHor);
            this.miMarkMain.MenuItems.Add(this.miMarkHorSet);
            this.miMarkMain.MenuItems.Add(this.miMark1px);
            this.miMarkMain.MenuItems.Add(this.miMark5px);
            this.miMarkMain.MenuItems.Add(this.miMark10px);
            this.miMarkMain.MenuItems.Add(this.miMark25px);
            this.miMarkMain.Text = "Marker";
            this.miMarkMain.Type = TelmeDor.VelretorMenuItem.tItemMode.SubMenu;
            // 
            // miMarkVer
            // 
            this.miMarkVer.Text = "Marker!Vertical";
            this.miMarkVer.Type = TelmeDor.VelretorMenuItem.tItemMode.CheckBox;
            this.miMarkVer.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMarkVer_Command);
            // 
            // miMarkHor
            // 
            this.miMarkHor.Text = "Marker!Horizont";
            this.miMarkHor.Type = TelmeDor.VelretorMenuItem.tItemMode.CheckBox;
            this.miMarkHor.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMarkHor_Command);
            // 
            // miMarkHorSet
            // 
            this.miMarkHorSet.Enabled = false;
            this.miMarkHorSet.Text = "Set HMarker";
            this.miMarkHorSet.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miMarkHorSet.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMarkHorSet_Command);
            // 
            // miMark1px
            // 
            this.miMark1px.Checked = true;
            this.miMark1px.Text = "1 px";
            this.miMark1px.Type = TelmeDor.VelretorMenuItem.tItemMode.RadioButton;
            this.miMark1px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark1px_Command);
            // 
            // miMark5px
            // 
            this.miMark5px.Text = "5 px";
            this.miMark5px.Type = TelmeDor.VelretorMenuItem.tItemMode.RadioButton;
            this.miMark5px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark5px_Command);
            // 
            // miMark10px
            // 
            this.miMark10px.Text = "10 px";
            this.miMark10px.Type = TelmeDor.VelretorMenuItem.tItemMode.RadioButton;
            this.miMark10px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark10px_Command);
            // 
            // miMark25px
            // 
            this.miMark25px.Text = "25 px";
            this.miMark25px.Type = TelmeDor.VelretorMenuItem.tItemMode.RadioButton;
            this.miMark25px.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miMark25px_Command);
            // 
            // miSaveData
            // 
            this.miSaveData.Text = "Save Data";
            this.miSaveData.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miSaveData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miSaveData_Command);
            // 
            // miOpenData
            // 
            this.miOpenData.Text = "Open Data";
            this.miOpenData.Type = TelmeDor.VelretorMenuItem.tItemMode.Standard;
            this.miOpenData.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miOpenData_Command);
            // 
            // miSaveDataBmp
            // 
            this.miSaveDataBmp.MenuItems.Add(this.miSaveBmp);
            this.miSaveDataBmp.MenuItems.Add(this.miSaveData);
            this.miSaveDataBmp.MenuItems.Add(this.miOpenData);
            this.miSaveDataBmp.Text = "Save Data/Bmp";
            this.miSaveDataBmp.Type = TelmeDor.VelretorMenuItem.tItemMode.SubMenu;
            // 
            // NewOscilloscopeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(625, 487);
            this.AutoScroll = true;
            this.ClientPanel.Controls.Add(this.hScrollBar1);
            this.ClientPanel.Controls.Add(this.oscilloscopeCtrl1);
            this.ClientPanel.Controls.Add(this.button1);
            this.ClientPanel.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "NewOscilloscopeForm";
            this.Text = "Oscilloscope";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewOscilloscopeForm_KeyDown);
            this.ClientPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.DataPages.ResumeLayout(false);
            this.ChannelsPage.ResumeLayout(false);
            this.TrigPage.ResumeLayout(false);
            this.HorizontalPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Empty overrides: this form does no work in these resize hooks; its own label
        /// repositioning is in OnLoad and OnResize.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }
        
        /// <summary>
        /// Reapplies base styling and then this form's colors, so a style change also recolors the
        /// tab pages and channel color labels.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        /// <summary>
        /// Copies the form's colors onto the tab pages, labels and boxes, and colors the picker and
        /// channel color labels with the control's trace colors.
        /// </summary>
        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.DataPages.BackColor = this.BackColor;
            this.DataPages.ForeColor = this.ForeColor;
            // Only direct children of DataPages, the tab pages, are touched here; controls inside
            // the pages that need the form colors are set one by one below.
            foreach (Control ctr in DataPages.Controls)
            {
                ctr.BackColor = this.BackColor;
                ctr.ForeColor = this.ForeColor;
            }
            // The picker takes the trace color of the selected channel; the channel change
            // handlers repeat this so the picker always matches the channel being edited.
            ChSourcePick.BackColor =
                oscilloscopeCtrl1.channels[selCh].Color;
            this.ChSourcePick.BorderStyle = BorderStyle.FixedSingle;
            // Only as many color labels as channels are colored: with maxCh 4, labels Ch1–Ch4 get
            // trace colors and Ch5–Ch8 are left as they are, later hidden by
            // DataPages_SelectedIndexChanged.
            if (maxCh > 0)
            {
                this.labelCh1color.BackColor = oscilloscopeCtrl1.channels[0].Color;
            }
            if (maxCh > 1)
            {
                this.labelCh2color.BackColor = oscilloscopeCtrl1.channels[1].Color;
            }
            if (maxCh > 2)
            {
                this.labelCh3color.BackColor = oscilloscopeCtrl1.channels[2].Color;
            }
            if (maxCh > 3)
            {
                this.labelCh4color.BackColor = oscilloscopeCtrl1.channels[3].Color;
            }
            if (maxCh > 4)
            {
                this.labelCh5color.BackColor = oscilloscopeCtrl1.channels[4].Color;
            }
            if (maxCh > 5)
            {
                this.labelCh6color.BackColor = oscilloscopeCtrl1.channels[5].Color;
            }
            if (maxCh > 6)
            {
                this.labelCh7color.BackColor = oscilloscopeCtrl1.channels[6].Color;
            }
            if (maxCh > 7)
            {
                this.labelCh8color.BackColor = oscilloscopeCtrl1.channels[7].Color;
            }

            this.label1.ForeColor = this.ForeColor;
            this.label10.ForeColor = this.ForeColor;
            this.label11.ForeColor = this.ForeColor;
            this.label15.ForeColor = this.ForeColor;
            this.label16.ForeColor = this.ForeColor;
            this.label17.ForeColor = this.ForeColor;
            this.label18.ForeColor = this.ForeColor;
            this.label19.ForeColor = this.ForeColor;
            this.markVer_Text.ForeColor = this.ForeColor;
            this.chStartBox.ForeColor = this.ForeColor;
            this.triggedBox.ForeColor = this.ForeColor;
            this.readyBox.ForeColor = this.ForeColor;
            this.dotsOnlyBox.ForeColor = this.ForeColor;

            this.timePerDivBox.BackColor =
                this.BackColor;
            this.triggerLevelBox.BackColor =
                this.BackColor;
            this.UnitPerDivYBox.BackColor =
            this.BackColor;
            this.OffsetYBox.BackColor =
                this.BackColor;

            // The up/down controls keep the system window background rather than the form color.
            this.upDownCH.BackColor = System.Drawing.SystemColors.Window;
            this.upDownTrigger.BackColor = System.Drawing.SystemColors.Window;

            this.ResumeLayout();
        }


        # region Reg

        /// <summary>
        /// Full path of the last loaded settings file, or empty; the dialogs use its directory and
        /// name as defaults.
        /// </summary>
        private string strPathSco = "";
        /// <summary>
        /// Reads PathScope from the Programs subkey under Config.RegistryPathName. When RkeyMain is
        /// another hive than HKEY_CURRENT_USER and holds no value, the same path under
        /// HKEY_CURRENT_USER is read instead. CreateSubKey opens a key if present and creates it
        /// otherwise; any registry error is swallowed, leaving strPathSco as it was.
        /// </summary>
        private void RegistryRead()
        {
            try
            {
                Microsoft.Win32.RegistryKey rk;
                // Equals against the CurrentUser root decides whether a second hive can be tried.
                if (!Config.RkeyMain.Equals(Microsoft.Win32.Registry.CurrentUser))
                {
                    rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                    rk.OpenSubKey(Config.RegistryPathName, true);
                    rk = rk.CreateSubKey("Programs");
                    rk.OpenSubKey("Programs", true);
                    strPathSco = rk.GetValue("PathScope", "").ToString();
                    rk.Close();
                    // An empty result from the configured hive triggers the read from the
                    // current-user hive.
                    if (strPathSco == "")
                    {                        
                        rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
                        rk.OpenSubKey(Config.RegistryPathName, true);
                        rk = rk.CreateSubKey("Programs");
                        rk.OpenSubKey("Programs", true);
                        strPathSco = rk.GetValue("PathScope", "").ToString();
                        rk.Close();
                    }
                    // Return here so the read below, for the case where RkeyMain is the
                    // current-user hive, is skipped.
                    return;
                }
                rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                rk.OpenSubKey(Config.RegistryPathName, true);
                rk = rk.CreateSubKey("Programs");
                rk.OpenSubKey("Programs", true);
                strPathSco = rk.GetValue("PathScope", "").ToString();
                rk.Close();
            }
            catch { }
        }

        /// <summary>
        /// Stores the path only under RkeyMain. strPathSco is updated only after SetValue succeeds,
        /// so on a registry error the form keeps the previous path.
        /// </summary>
        private void RegistryWrite(string pathname)
        {
            try
            {
                Microsoft.Win32.RegistryKey rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                rk.OpenSubKey(Config.RegistryPathName, true);
                Microsoft.Win32.RegistryKey rkp = rk.CreateSubKey("Programs");
                rkp.OpenSubKey("Programs", true);
                rkp.SetValue("PathScope", pathname);
                rkp.Close();
                strPathSco = pathname;
            }
            catch { }
        }

        #endregion Reg

        
        /// <summary>
        /// Stores the typed offset text in the channel's settings, then parses it into the trace's
        /// OffsetY and redraws; a parse error is ignored, leaving the trace unchanged while the
        /// text is kept.
        /// </summary>
        private void OffsetYBox_Validated(object sender, System.EventArgs e)
        {
            try
            {
                if (selCh > -1)
                    oscChannels[selCh].Offs = OffsetYBox.Text;
                oscilloscopeCtrl1.channels[selCh].OffsetY = PlusMinusText.ToDouble(OffsetYBox.Text);
                // Continue followed by Refresh is the sequence this form uses after each display
                // setting change.
                oscilloscopeCtrl1.Continue();
                oscilloscopeCtrl1.Refresh();
                
            }
            catch { }
        }

        /// <summary>
        /// Same pattern as OffsetYBox_Validated for the unit-per-division scale; afterwards OffsetY
        /// is read back from the control and shown with nfi, so the offset box shows the value the
        /// control now holds.
        /// </summary>
        private void UnitPerDivYBox_Validated(object sender, System.EventArgs e)
        {
            try
            {
                if (selCh > -1)
                    oscChannels[selCh].Unit = UnitPerDivYBox.Text;
                double f = PlusMinusText.ToDouble(UnitPerDivYBox.Text);
                oscilloscopeCtrl1.channels[selCh].unitPerDivY = f;
                oscilloscopeCtrl1.Continue();
                oscilloscopeCtrl1.Refresh();
                OffsetYBox.Text = oscilloscopeCtrl1.channels[selCh].OffsetY.ToString(nfi);
            }
            catch { }
        }

        /// <summary>
        /// Owner-draw handler that paints each item in black, centered vertically in its row.
        /// </summary>
        private void Chselect_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            e.DrawBackground();

            // Index is -1 when there is no item to draw; then only the background and focus
            // rectangle are painted.
            if (e.Index > -1)
            {
                Brush x;
                Font y;
                RectangleF z;
                x = Brushes.Black;
                y = Chselect.Font;
                Rectangle bound = e.Bounds;
                // Vertical centering: with a 27 px row at Y 54 and a 17 px font, sh = (27 - 17) /
                // 2 + 54 = 59 and the rectangle becomes Y 59 with height 22.
                int sh = (bound.Height - Chselect.Font.Height) / 2 + (bound.Y);
                bound = new Rectangle(bound.X, sh, bound.Width, (bound.Height - (sh -bound.Y)));
                z = bound;
                e.Graphics.DrawString(Chselect.Items[e.Index].ToString(), y, x, z, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Same centered black drawing as Chselect_DrawItem, for the trigger direction list.
        /// </summary>
        private void TriggerDirCombo_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index > -1)
            {
                Brush x;
                Font y;
                RectangleF z;
                x = Brushes.Black;
                y = triggerDirCombo.Font;
                Rectangle bound = e.Bounds;
                int sh = (bound.Height - triggerDirCombo.Font.Height) / 2 + (bound.Y);
                bound = new Rectangle(bound.X, sh, bound.Width, (bound.Height - (sh - bound.Y)));
                z = bound;
                e.Graphics.DrawString(triggerDirCombo.Items[e.Index].ToString(), y, x, z, StringFormat.GenericDefault);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Switches the edited channel: the picker opens the selected entry by ref, the Y boxes
        /// show its stored text and the marker labels are recomputed for that channel's scale.
        /// </summary>
        private void Chselect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.selCh = Chselect.SelectedIndex;
            if (selCh > -1)
            {
                this.ChSourcePick.Open(ref oscChannels[selCh], false);
                this.ChSourcePick.BackColor = oscilloscopeCtrl1.channels[selCh].Color;
                this.UnitPerDivYBox.Text = oscChannels[selCh].Unit;
                this.OffsetYBox.Text = oscChannels[selCh].Offs;
                DataPages_SelectedIndexChanged(this.DataPages, null);
            }
        }

        /// <summary>
        /// Same as Chselect_SelectedIndexChanged, but from the 1-based up/down value, e.g. value 3
        /// selects oscChannels[2].
        /// </summary>
        private void upDownCH_ValueChanged(object sender, System.EventArgs e)
        {
            this.selCh = (int)this.upDownCH.Value - 1;
            // oscChannels is null until the constructor creates it, after InitializeComponent has
            // set this control's Value; the check covers any value change raised before that.
            if (selCh > -1 && oscChannels != null)
            {
                this.ChSourcePick.Open(ref oscChannels[selCh], false);
                this.ChSourcePick.BackColor = oscilloscopeCtrl1.channels[selCh].Color;
                this.UnitPerDivYBox.Text = oscChannels[selCh].Unit;
                this.OffsetYBox.Text = oscChannels[selCh].Offs;
                DataPages_SelectedIndexChanged(this.DataPages, null);
            }
        }

        /// <summary>
        /// Sends the trigger channel to the service as a zero-based index; service errors are
        /// ignored.
        /// </summary>
        private void upDownTrigger_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                AlnoTo.Direct.Service.Oscilloscope.SetTrig((int)upDownTrigger.Value - 1);
            }
            catch {}
        }




        /// <summary>
        /// Applies a typed sample rate to the control; the box turns white when the control accepts
        /// it and pink when it refuses it or the text cannot be parsed.
        /// </summary>
        private void SampleRateTextBox_Validated(object sender, System.EventArgs e)
        {
            try
            {
                if (oscilloscopeCtrl1.SetSampleRate(PlusMinusText.ToDouble(SampleRateTextBox.Text)))
                {
                    SampleRateTextBox.BackColor = System.Drawing.Color.White;
                }
                else
                {
                    SampleRateTextBox.BackColor = System.Drawing.Color.Pink;
                }  
            }
            catch
            {
                SampleRateTextBox.BackColor = System.Drawing.Color.Pink;
            }
        }

        /// <summary>
        /// Maps the direction text to the service's trigger mode and the control's ManualTrig flag.
        /// "Up" sets rising mode and "Manual" sets manual mode. Any other text, including "Down"
        /// and the empty text set by miNew_Command, clears both flags.
        /// </summary>
        private void triggerDirCombo_SelectedValueChanged(object sender, System.EventArgs e)
        {
            switch (this.triggerDirCombo.Text)
            {
                case "Up":
                    AlnoTo.Direct.Service.Oscilloscope.SetTriggerValueUp(true);
                    AlnoTo.Direct.Service.Oscilloscope.SetTriggerManual(false);
                      oscilloscopeCtrl1.ManualTrig = false;
                    break;
                case "Manual":
                    AlnoTo.Direct.Service.Oscilloscope.SetTriggerValueUp(false);
                    AlnoTo.Direct.Service.Oscilloscope.SetTriggerManual(true);
                      oscilloscopeCtrl1.ManualTrig = true;
                    break;
                default:
                    AlnoTo.Direct.Service.Oscilloscope.SetTriggerValueUp(false);
                    AlnoTo.Direct.Service.Oscilloscope.SetTriggerManual(false);
                    oscilloscopeCtrl1.ManualTrig = false;
                    break;
            }
        }

        /// <summary>
        /// Sends the trigger level; ToRed marks the box when the text cannot be parsed or the
        /// service call fails.
        /// </summary>
        private void triggerLevelBox_Validated(object sender, System.EventArgs e)
        {
            try
            {
                AlnoTo.Direct.Service.Oscilloscope.SetTriggerLevel(PlusMinusText.ToDouble(this.triggerLevelBox.Text));
                this.triggerLevelBox.ToRed = false;
            }
            catch
            {
                this.triggerLevelBox.ToRed = true;
            }
        }

        /// <summary>
        /// Same as upDownTrigger_ValueChanged, sending the trigger channel as value minus one.
        /// </summary>
        private void TriggerSelector_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                AlnoTo.Direct.Service.Oscilloscope.SetTrig((int)TriggerSelector.Value - 1);
            }
            catch {}
        }

        /// <summary>
        /// Applies seconds per division to the control and redraws. The constructor, miNew_Command
        /// and the file loaders also call it directly to push the box's current text.
        /// </summary>
        private void timePerDivBox_Validated(object sender, System.EventArgs e)
        {
            try
            {
                oscilloscopeCtrl1.SecPerDivX = PlusMinusText.ToDouble(this.timePerDivBox.Text);
                this.timePerDivBox.ToRed = false;
                oscilloscopeCtrl1.Continue();
                oscilloscopeCtrl1.Refresh();
            }
            catch
            {
                this.timePerDivBox.ToRed = true;
            }
        }

        private void dotsOnlyBox_CheckStateChanged(object sender, System.EventArgs e)
        {
            oscilloscopeCtrl1.DotsOnly = this.dotsOnlyBox.Checked;
        }

        /// <summary>
        /// Converts the global Y offset typed in divisions to pixels for the control, e.g. 1.5 div
        /// × 40 px/div = 60. The text is then rebuilt from the control's value, so an empty box
        /// just shows the current offset, and the result is echoed in labelOffsY.
        /// </summary>
        private void GlobYOffsLab_Validated(object sender, System.EventArgs e)
        {
            if (GlobYOffsLab.Text != "")
            {
                double oldval = Convert.ToDouble(GlobYOffsLab.Text, nfi);
                oldval *= oscilloscopeCtrl1.PixelPerDiv;
                oscilloscopeCtrl1.MouseDeltaY = oldval;
            }
            GlobYOffsLab.Text = (oscilloscopeCtrl1.MouseDeltaY / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
            labelOffsY.Text = "Offset Y1 [div]:     globalY: " + GlobYOffsLab.Text;

        }


        /// <summary>
        /// Enter without Alt applies the same conversion as GlobYOffsLab_Validated, but leaves
        /// labelOffsY unchanged.
        /// </summary>
        private void GlobYOffsLab_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return && !e.Alt)
            {
                if (GlobYOffsLab.Text != "")
                {
                    double oldval = Convert.ToDouble(GlobYOffsLab.Text, nfi);
                    oldval *= oscilloscopeCtrl1.PixelPerDiv;
                    oscilloscopeCtrl1.MouseDeltaY = oldval;
                }
                GlobYOffsLab.Text = (oscilloscopeCtrl1.MouseDeltaY / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
            }
        }


        private void GlobYOffsLab_LostFocus(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Turns the typed X offset in seconds into a scroll position in samples: 0.25 s / 0.001 s
        /// = 250, clamped to the scrollbar range and rounded by Convert.ToInt32. Setting Value
        /// raises hScrollBar1_ValueChanged, which moves the view. The box is then rewritten from
        /// the final Value, so it shows the time actually reached.
        /// </summary>
        private void OffsetXLab_Validated(object sender, System.EventArgs e)
        {
            if (OffsetXLab.Text != "")
            {
                double oldval = 0;
                try
                {
                    // Unparsable text leaves oldval at 0, which scrolls to 0, or to Minimum if
                    // that is larger.
                    oldval = Convert.ToDouble(OffsetXLab.Text, nfi);
                }
                catch { }
                oldval /= oscilloscopeCtrl1.SampleRate;
                if (oldval > hScrollBar1.Maximum)
                    oldval = hScrollBar1.Maximum;
                if (oldval < hScrollBar1.Minimum)
                    oldval = hScrollBar1.Minimum;
                if (oldval >= hScrollBar1.Minimum && oldval <= hScrollBar1.Maximum)
                {
                    hScrollBar1.Value = Convert.ToInt32(oldval);
                }
            }
            OffsetXLab.Text = (hScrollBar1.Value * oscilloscopeCtrl1.SampleRate).ToString(nfi);
            labelYsec.Text = OffsetXLab.Text + "[sec] marker:" + markerval + " [sec]";
        }

        /// <summary>
        /// Enter without Alt applies the same seconds-to-samples conversion as
        /// OffsetXLab_Validated.
        /// </summary>
        private void OffsetXLab_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return && !e.Alt)
            {
                if (OffsetXLab.Text != "")
                {
                    double oldval = 0;
                    try
                    {
                        oldval = Convert.ToDouble(OffsetXLab.Text, nfi);
                    }
                    catch { }

                    oldval /= oscilloscopeCtrl1.SampleRate;
                    if (oldval > hScrollBar1.Maximum)
                        oldval = hScrollBar1.Maximum;
                    if (oldval < hScrollBar1.Minimum)
                        oldval = hScrollBar1.Minimum;
                    if (oldval >= hScrollBar1.Minimum && oldval <= hScrollBar1.Maximum)
                    {
                        hScrollBar1.Value = Convert.ToInt32(oldval);
                    }
                }
                OffsetXLab.Text = (hScrollBar1.Value * oscilloscopeCtrl1.SampleRate).ToString(nfi);
                labelYsec.Text = OffsetXLab.Text + "[sec] marker:" + markerval + " [sec]";
            }
        }

        private void OffsetXLab_LostFocus(object sender, System.EventArgs e)
        {
        }




        /// <summary>
        /// When the service reports data ready, the start indicators are cleared. miStart_Command
        /// starts only while miStart is unchecked, so this makes Start usable again.
        /// </summary>
        private void readyBox_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (this.readyBox.Checked)
            {
                this.chStartBox.Checked = false;
                this.miStart.Checked = false;
            }
        }

        /// <summary>
        /// Copies the picker's contents into the selected channel's settings. The picker's bit-box
        /// index minus one is the source id, so its first entry gives -1, meaning no source. A null
        /// e only copies and does not send the source to the service.
        /// </summary>
        private void ChSourcePick_Validated(object sender, System.EventArgs e)
        {
            oscChannels[selCh].id = this.ChSourcePick.GetBitBoxIndex - 1;
            oscChannels[selCh].SetBitBox = this.ChSourcePick.SetBitBoxText;
            oscChannels[selCh].Addr = this.ChSourcePick.p1box.Text;
            oscChannels[selCh].Addr2 = this.ChSourcePick.p2box.Text;
            oscChannels[selCh].SymbolName = this.ChSourcePick.SymbolicLabAndIndex;
            oscChannels[selCh].ToRed = this.ChSourcePick.ToRed;

            if (e != null)
            {
                SetSource(selCh, oscChannels[selCh]);
            }
        }

        /// <summary>
        /// Sends one channel's source to the service from its stored text. With id -1 both
        /// addresses are sent as 0; otherwise Addr and Addr2 must parse as UInt32, e.g. "12" and
        /// "3". Any parse or service error marks the channel red, and success clears the mark.
        /// </summary>
        private void SetSource(int ch, OscChannelData patb)
        {
            try
            {
                int biti = patb.id;
                uint addr = 0;
                uint addr2 = 0;
                if (biti > -1)
                {
                    addr = Convert.ToUInt32(patb.Addr);
                    addr2 = Convert.ToUInt32(patb.Addr2);
                }
                AlnoTo.Direct.Service.Oscilloscope.SetSource(ch, biti, addr, addr2);
                ToRed(ch, false);
            }
            catch
            {
                ToRed(ch, true);
            }
        }

        /// <summary>
        /// Same as the other SetSource overload, but takes the id and addresses straight from a
        /// picker's controls instead of from stored settings.
        /// </summary>
        private void SetSource(int ch, NewPickAndTranslateBox patb)
        {
            try
            {
                int biti = patb.GetBitBoxIndex - 1;
                UInt32 addr = 0;
                UInt32 addr2 = 0;
                if (biti > -1)
                {
                    addr = Convert.ToUInt32(patb.p1box.Text);
                    addr2 = Convert.ToUInt32(patb.p2box.Text);
                }
                AlnoTo.Direct.Service.Oscilloscope.SetSource(ch, biti, addr, addr2);
                ToRed(ch, false);
            }
            catch
            {
                ToRed(ch, true);
            }
        }

        /// <summary>
        /// Sets a channel's error flag when index is within 0..maxCh-1, and mirrors it onto the
        /// picker only when that channel is the one being edited.
        /// </summary>
        private void ToRed(int index, bool val)
        {
            if (index > -1 && index < maxCh)
            {
                oscChannels[index].ToRed = val;
                if (selCh == index)
                    ChSourcePick.ToRed = val;
            }
        }

        /// <summary>
        /// The control reports the global Y offset in pixels; it is shown in divisions, e.g. 80 /
        /// 40 px per div = 2, and echoed in labelOffsY.
        /// </summary>
        private void oscilloscopeCtrl1_GlobOffsetEvent(int offs)
        {
            GlobYOffsLab.Text = (offs / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
            labelOffsY.Text = "Offset Y [div]:     globalY: " + GlobYOffsLab.Text;
        }

        /// <summary>
        /// The control moves the scrollbar itself; the resulting ValueChanged event runs the usual
        /// update in hScrollBar1_ValueChanged.
        /// </summary>
        private void oscilloscopeCtrl1_SetScrollValue(int value)
        {
            hScrollBar1.Value = value;
        }
        /// <summary>
        /// The 50 offsets LargeChange, so the last sample stays reachable by dragging.
        /// </summary>
        private void oscilloscopeCtrl1_SetScrollMax(int value)
        {
            hScrollBar1.Maximum = value+50; //size
        }
        private void oscilloscopeCtrl1_SetScrollMin(int value)
        {
            hScrollBar1.Minimum = value;
        }

        /// <summary>
        /// Central update for horizontal moves. The guard skips events that do not change the
        /// value. The new value goes to the control, OffsetX is shown in seconds, and the vertical
        /// marker's absolute time is recomputed before the channel values are read again.
        /// </summary>
        private void hScrollBar1_ValueChanged(object sender, System.EventArgs e)
        {
            if (oldHScrollValue != hScrollBar1.Value)
            {
                this.oldHScrollValue = hScrollBar1.Value;
                oscilloscopeCtrl1.SetHScrollValue(hScrollBar1.Value);
                this.OffsetXLab.Text = (hScrollBar1.Value*oscilloscopeCtrl1.SampleRate).ToString(nfi);
                // Marker time = |MarkerVertical_Position + OffsetX| × SampleRate, e.g. position
                // -30 with OffsetX 130 and 0.001 s per sample gives 100 × 0.001 = 0.1 s.
                markVer_Text.Text = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString(nfi);  
                // Same value with four decimals; the comma replacement keeps a '.' separator on
                // cultures that use a decimal comma.
                markerval = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString("F4").Replace(",", ".");
                if(miMarkVer.Checked)
                    labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: " + markerval + " [sec]";
                else
                    labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: 0" + " [sec]";
                GetCHvalues();
            }
        }

        /// <summary>
        /// Fills one value label per channel with the sample under the vertical marker, or at the
        /// scroll position when the marker is hidden. Channels without a source (id &lt; 0) show "
        /// -". Only eight value labels exist, so channels past the eighth are not displayed.
        /// </summary>
        private void GetCHvalues()
        {
            double retvalue = 0;
            bool err;
            int i = 0;
            string s = "";
            string sAdd = "";

            for (int j = 0; j < this.maxCh; j++)
            {
                err = oscChannels[j].id < 0;
                if (err)
                    s = " -";
                else
                {
                    if (oscilloscopeCtrl1.MarkerVertical_IsVisible)
                    {
                        // Sample index under the marker: the negated marker position minus half
                        // the control width times SecPerDivX / 10 / SampleRate. With width 400,
                        // SecPerDivX 0.01 and SampleRate 0.001 the factor is 1, so a marker at
                        // -350 gives 350 - 200 × 1 = 150. Width / 2 is integer division.
                        i = System.Convert.ToInt32((-1) * oscilloscopeCtrl1.MarkerVertical_Position - oscilloscopeCtrl1.Width / 2 * (oscilloscopeCtrl1.SecPerDivX / 10 / oscilloscopeCtrl1.SampleRate));
                        // GetData's result is kept in err: a true result is shown as the value, a
                        // false one as " error".
                        err = AlnoTo.Direct.Service.Oscilloscope.GetData(j, i, ref retvalue);
                    }
                    else
                        err = AlnoTo.Direct.Service.Oscilloscope.GetData(j, oldHScrollValue, ref retvalue);
                    // With the debugger flag on, the sample index, scroll value and control width
                    // are appended to each value.
                    if (Config.EnabledDebugger)
                        sAdd = " " + i + " " + oldHScrollValue + " " + oscilloscopeCtrl1.Width;

                    if (err)
                        s = retvalue.ToString(nfi) + sAdd;
                    else
                        s = " error" + sAdd;
                }
                // Maps the loop index to the eight value labels; j values past 7 match no branch.
                if (j == 0)
                    labelCh1Value.Text = s;
                else if (j == 1)
                    labelCh2Value.Text = s;
                else if (j == 2)
                    labelCh3Value.Text = s;
                else if (j == 3)
                    labelCh4Value.Text = s;
                else if (j == 4)
                    labelCh5Value.Text = s;
                else if (j == 5)
                    labelCh6Value.Text= s;
                else if (j == 6)
                    labelCh7Value.Text = s;
                else if (j == 7)
                    labelCh8Value.Text = s;




            }
        }

        /// <summary>
        /// Resets the form to defaults. Every channel's settings are reinitialized and the boxes
        /// cleared, the sample rate is taken again from the configured time slice and the trigger
        /// mode returns to the last direction entry. Then all channels are re-sent to the service
        /// and the control, each in its own try, so one bad channel does not stop the rest.
        /// </summary>
        private void miNew_Command()
        {
            int i;

            for (i = 0; i < maxCh; i++)
            {
                oscChannels[i].Init();
            }
            ChSourcePick.SetInitControls();
            this.OffsetYBox.Text = "0";
            this.UnitPerDivYBox.Text = "1";
            triggerDirCombo.Text = "";
            this.triggerLevelBox.Text = "";
            upDownTrigger.Value = 1;
            dotsOnlyBox.Checked = false;
            chStartBox.Checked = false;
            readyBox.Checked = false;
            triggedBox.Checked = false;
            timePerDivBox.Text = "";
            SampleRateTextBox.Text = "";
            // Marks the state as not loaded from a file, so save dialogs propose the caption as
            // file name again.
            bNew = true;
            this.Text = "Oscilloscope";                           
            double stime = Config.RT_TimeSlice * 0.000001;
            SampleRateTextBox.Text = stime.ToString().Replace(",", ".");
            oscilloscopeCtrl1.SetSampleRate(stime);
            // Like the constructor, ends on the last direction entry, "Manual", after the empty
            // text set above.
            triggerDirCombo.SelectedIndex = triggerDirCombo.Items.Count - 1;
            this.timePerDivBox.Text = SampleRateTextBox.Text;
            // Direct call pushes the restored time/div to the control.
            timePerDivBox_Validated(null, null);
            OffsetXLab.Text = (hScrollBar1.Value * oscilloscopeCtrl1.SampleRate).ToString(nfi);
            GlobYOffsLab.Text = (oscilloscopeCtrl1.MouseDeltaY / oscilloscopeCtrl1.PixelPerDiv).ToString(nfi);
            for (i = 0; i < oscChannels.Length; i++)
            {
                try
                {
                    SetSource(i, oscChannels[i]);
                    oscilloscopeCtrl1.channels[i].OffsetY = PlusMinusText.ToDouble(oscChannels[i].Offs);
                    oscilloscopeCtrl1.channels[i].unitPerDivY = PlusMinusText.ToDouble(oscChannels[i].Unit);
                }
                catch { }
            }
            oscilloscopeCtrl1.Continue();
            oscilloscopeCtrl1.Refresh();
        }


        /// <summary>
        /// Opens the dialog in the last settings file's directory with its name preselected, then
        /// loads the chosen file.
        /// </summary>
        private void miOpenSet_Command()
        {
            if (strPathSco != "")
            {
                FileInfo filei = new FileInfo(strPathSco);
                this.openFileDialog1.InitialDirectory = filei.DirectoryName;
                this.openFileDialog1.FileName = filei.Name;
            }
            else
            {
                this.openFileDialog1.InitialDirectory = strPathSco;
                this.openFileDialog1.FileName = "";
            }

            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                OpenSettingsData(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Loads a .sco file written by miSaveSet_Command: four 6-line channel blocks (unit,
        /// offset, source type, address, second address, symbol), then direction, trigger level,
        /// trigger channel, four TRUE/FALSE flags, time/div and sample rate, then 6-line blocks for
        /// channels five onward. After the file part, failed or not, the settings are applied to
        /// the service and the control.
        /// </summary>
        private void OpenSettingsData(string filename)
        {
            try
            {
                // Channels are reset first, so channels missing from the file end up with default
                // settings.
                for (int i = 0; i < maxCh; i++)
                {
                    oscChannels[i].Init();
                }
                // Fires the event class's message event with the quoted file name; the numeric
                // arguments are passed as they stand.
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");
                // Hidden scratch picker: each loaded channel is passed by ref through its
                // SetInitControls and Open with true, the same calls used on the visible picker.
                NewPickAndTranslateBox np = new NewPickAndTranslateBox();
                using (StreamReader sw = new StreamReader(filename))
                {
                    string s = "";
                    // The first four blocks are always consumed, even with fewer channels; the
                    // Length checks then discard those lines.
                    for (int i = 0; i < 4; i++)
                    {
                        s = sw.ReadLine();
                        if (oscChannels.Length > i)
                            oscChannels[i].Unit = s;

                        s = sw.ReadLine();
                        if (oscChannels.Length > i)
                            oscChannels[i].Offs = s;

                        s = sw.ReadLine();
                        if (oscChannels.Length > i)
                            oscChannels[i].SetBitBox = s;

                        s = sw.ReadLine();
                        if (oscChannels.Length > i)
                            oscChannels[i].Addr = s;

                        s = sw.ReadLine();
                        if (oscChannels.Length > i)
                            oscChannels[i].Addr2 = s;

                        s = sw.ReadLine();
                        if (oscChannels.Length > i)
                            oscChannels[i].SymbolName = s;

                        np.SetInitControls();
                        np.Open(ref oscChannels[i], true);
                    }
                    triggerDirCombo.Text = sw.ReadLine();
                    this.triggerLevelBox.Text = sw.ReadLine();
                    // A non-numeric line throws here; the catch below reports it, and the rest of
                    // the method still applies whatever was read so far.
                    upDownTrigger.Value = Convert.ToDecimal(sw.ReadLine());
                    s = sw.ReadLine();
                    // Only the exact text "TRUE" checks a box; anything else, including a missing
                    // line (null), unchecks it.
                    if (s == "TRUE")
                        dotsOnlyBox.Checked = true;
                    else
                        dotsOnlyBox.Checked = false;
                    s = sw.ReadLine();
                    if (s == "TRUE")
                        chStartBox.Checked = true;
                    else
                        chStartBox.Checked = false;
                    s = sw.ReadLine();
                    if (s == "TRUE")
                        readyBox.Checked = true;
                    else
                        readyBox.Checked = false;
                    s = sw.ReadLine();
                    if (s == "TRUE")
                        triggedBox.Checked = true;
                    else
                        triggedBox.Checked = false;
                    timePerDivBox.Text = sw.ReadLine();
                    // This value is shown only until the code after the catch replaces it with the
                    // configured sample rate.
                    SampleRateTextBox.Text = sw.ReadLine();

                    // Blocks after the fourth are optional: reading stops at end of file, so files
                    // with only four channels still load.
                    for (int i = 4; i < oscChannels.Length; i++)
                    {
                        if (sw.EndOfStream)
                            break;
                        s = sw.ReadLine();
                        if (oscChannels.Length > i)
                            oscChannels[i].Unit = s;

                        s = sw.ReadLine();
                        oscChannels[i].Offs = s;

                        s = sw.ReadLine();
                        oscChannels[i].SetBitBox = s;

                        s = sw.ReadLine();
                        oscChannels[i].Addr = s;

                        s = sw.ReadLine();
                        oscChannels[i].Addr2 = s;

                        s = sw.ReadLine();
                        oscChannels[i].SymbolName = s;

                        np.SetInitControls();
                        np.Open(ref oscChannels[i], true);
                    }
                    // Refreshes the Ch page for the currently selected channel from the newly
                    // loaded settings.
                    if (selCh > -1)
                    {
                        this.OffsetYBox.Text = oscChannels[selCh].Offs;
                        this.UnitPerDivYBox.Text = oscChannels[selCh].Unit;
                        this.ChSourcePick.Open(ref oscChannels[selCh], false);
                    }
                }
                np.Dispose();
                // A loaded file makes save dialogs propose its name; the path goes to the registry
                // only when it differs from the stored one.
                bNew = false;
                this.Text = "Oscilloscope - " + filename;
                if (strPathSco != filename)
                    RegistryWrite(filename);
            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show(this, e.Message);
            }
            // Runs whether or not the load failed: service reset, sample rate from configuration,
            // each channel's source, offset and scale. Then the time/div, trigger level and
            // trigger channel handlers are re-run so the service gets the loaded values.
            AlnoTo.Direct.Service.Oscilloscope.ResetParameters();
            double stime = Config.RT_TimeSlice * 0.000001;
            SampleRateTextBox.Text = stime.ToString().Replace(",", ".");
            oscilloscopeCtrl1.SetSampleRate(stime);
            EventArgs ev = new EventArgs();
            for (int i = 0; i < oscChannels.Length; i++)
            {
                try
                {
                    SetSource(i, oscChannels[i]);
                    oscilloscopeCtrl1.channels[i].OffsetY = PlusMinusText.ToDouble(oscChannels[i].Offs);
                    oscilloscopeCtrl1.channels[i].unitPerDivY = PlusMinusText.ToDouble(oscChannels[i].Unit);
                }
                catch { }
            }
            oscilloscopeCtrl1.Continue();
            oscilloscopeCtrl1.Refresh();
            timePerDivBox_Validated(this, ev);
            triggerLevelBox_Validated(this, ev);
            upDownTrigger_ValueChanged(this, ev);
        }

        /// <summary>
        /// Writes the settings in the line layout OpenSettingsData reads. Overwriting an existing
        /// file is refused while NCAccessProtect[0] is set. After writing, the file-modified event
        /// reports whether the file existed before.
        /// </summary>
        private void miSaveSet_Command()
        {
            if (strPathSco != "")
            {
                FileInfo filei = new FileInfo(strPathSco);
                this.saveFileDialog1.InitialDirectory = filei.DirectoryName;
                this.saveFileDialog1.FileName = filei.Name;
            }
            else
            {
                this.saveFileDialog1.InitialDirectory = strPathSco;
                this.saveFileDialog1.FileName = "";
            }

            if (this.saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    FileInfo filei = new FileInfo(saveFileDialog1.FileName);
                    bool exi = filei.Exists;
                    if (exi && (AlnoTo.Common.State.NCAccessProtect[0]))
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }

                    using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
                    {
                        // The first four channel blocks come before the trigger and flag lines,
                        // and channels from the fifth onward follow at the end; this order must
                        // stay in step with OpenSettingsData.
                        for (int i = 0; i < 4; i++)
                        {
                            sw.WriteLine(oscChannels[i].Unit);
                            sw.WriteLine(oscChannels[i].Offs);
                            sw.WriteLine(oscChannels[i].SetBitBox);
                            sw.WriteLine(oscChannels[i].Addr);
                            sw.WriteLine(oscChannels[i].Addr2);
                            sw.WriteLine(oscChannels[i].SymbolName);
                        }
                        sw.WriteLine(triggerDirCombo.Text);
                        sw.WriteLine(this.triggerLevelBox.Text);
                        sw.WriteLine(upDownTrigger.Value.ToString());
                        if (dotsOnlyBox.Checked)
                            sw.WriteLine("TRUE");
                        else
                            sw.WriteLine("FALSE");
                        if (chStartBox.Checked)
                            sw.WriteLine("TRUE");
                        else
                            sw.WriteLine("FALSE");
                        if (readyBox.Checked)
                            sw.WriteLine("TRUE");
                        else
                            sw.WriteLine("FALSE");
                        if (triggedBox.Checked)
                            sw.WriteLine("TRUE");
                        else
                            sw.WriteLine("FALSE");

                        sw.WriteLine(timePerDivBox.Text);
                        sw.WriteLine(SampleRateTextBox.Text);

                        for (int i = 4; i < this.maxCh; i++)
                        {
                            sw.WriteLine(oscChannels[i].Unit);
                            sw.WriteLine(oscChannels[i].Offs);
                            sw.WriteLine(oscChannels[i].SetBitBox);
                            sw.WriteLine(oscChannels[i].Addr);
                            sw.WriteLine(oscChannels[i].Addr2);
                            sw.WriteLine(oscChannels[i].SymbolName);
                        }
                    }
                    this.Text = "Oscilloscope - " + saveFileDialog1.FileName;
                    VELRETOREventClass.EventFileModifiedFire(saveFileDialog1.FileName, exi);
                }
                catch (Exception e)
                {
                    VELRETORMessageBox.Show(this, e.Message);
                }
            }
        }

        /// <summary>
        /// Starts a capture only when Start is unchecked: the control starts, the scrollbar range
        /// covers NumberOfData plus 50 and returns to 0, and timer1 begins polling. The checked
        /// state lasts until Stop or the ready flag clears it.
        /// </summary>
        private void miStart_Command()
        {
            try
            {
                if (!this.miStart.Checked)
                {
                    oscilloscopeCtrl1.Start();
                    hScrollBar1.Maximum = oscilloscopeCtrl1.NumberOfData + 50;
                    hScrollBar1.Value = 0;
                    timer1.Enabled = true;
                    this.chStartBox.Checked = true;
                    this.miStart.Checked = true;
                    oscilloscopeCtrl1.Continue();
                }
            }
            catch { }
        }


        /// <summary>
        /// Asks the control for a fitting unit/div and shows it in UnitPerDivYBox.
        /// </summary>
        private void miFit_Command()
        {
            double d = oscilloscopeCtrl1.Fit();
            string ss = d.ToString(nfi);
            this.UnitPerDivYBox.Text = ss;
            oscilloscopeCtrl1.Continue();
        }

        /// <summary>
        /// Saves a screenshot of the form. The default name is the caption, or, once a settings
        /// file is loaded, that file's name without extension, e.g. "test.sco" gives "test". The
        /// image format follows the chosen filter position: 2 JPEG, 3 GIF, 4 PNG, anything else
        /// BMP.
        /// </summary>
        private void miSaveBmp_Command()
        {
            CalraDor.FileDialogSaveNew saveFileDialogE;
            saveFileDialogE = new CalraDor.FileDialogSaveNew(this);
            saveFileDialogE.FileName = this.Caption;
            saveFileDialogE.Filter = CommonText.TextFilesFilterBmp + "|" +
                CommonText.TextFilesFilterJpg + "|" +
                CommonText.TextFilesFilterGif + "|" +
                CommonText.TextFilesFilterPng;

            if (strPathSco != "")
            {
                FileInfo filei = new FileInfo(strPathSco);
                saveFileDialogE.InitialDirectory = filei.DirectoryName;
                try
                {
                    if (!bNew)
                        saveFileDialogE.FileName =
                            filei.Name.Remove(filei.Name.Length - filei.Extension.Length,
                            filei.Extension.Length);
                }
                catch { }
            }
            else
            {
                saveFileDialogE.InitialDirectory = strPathSco;
            }
            if (saveFileDialogE.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string spn = saveFileDialogE.FileName;
                FileInfo filei = new FileInfo(spn);
                bool exi = filei.Exists;
                // Same overwrite protection as the settings save.
                if (exi && (AlnoTo.Common.State.NCAccessProtect[0]))
                {
                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                    return;
                }
                System.Drawing.Imaging.ImageFormat img;
                switch (saveFileDialogE.FilterIndex)
                {
                    case 2:
                        img = System.Drawing.Imaging.ImageFormat.Jpeg;
                        break;
                    case 3:
                        img = System.Drawing.Imaging.ImageFormat.Gif;
                        break;
                    case 4:
                        img = System.Drawing.Imaging.ImageFormat.Png;
                        break;
                    default:
                        img = System.Drawing.Imaging.ImageFormat.Bmp;
                        break;
                }
                // Repaints before capturing, so the image shows the current trace.
                this.Refresh();
                Bitmap myBitmap = WinCEAPI.GetDesktopImage(this);
                // A null capture saves nothing and shows no message.
                if (myBitmap != null)
                {
                    try
                    {
                        myBitmap.Save(spn, img);
                        // Reports the saved file and whether it existed before.
                        VELRETOREventClass.EventFileModifiedFire(spn, exi);
                    }
                    catch (Exception e)
                    {
                        VELRETORMessageBox.Show(this, e.Message);
                    }
                }
            }
            saveFileDialogE.Dispose();
        }

        /// <summary>
        /// Lets the user pick a CSV data file, starting in the last settings file's directory.
        /// Errors from parsing or loading are shown as "Open error".
        /// </summary>
        private void miOpenData_Command()
        {
            try
            {
                CalraDor.FileDialogOpenNew openf = new CalraDor.FileDialogOpenNew();
                openf.Filter = CommonText.TextFilesFilterCsv1 + "|" +
                    CommonText.TextFilesFilterCsv;
                if (strPathSco != "")
                {
                    FileInfo filei = new FileInfo(strPathSco);
                    openf.InitialDirectory = filei.DirectoryName;
                }
                else
                {
                    openf.InitialDirectory = strPathSco;
                }

                if (openf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    OpenScopeData(openf.FileName);
                }
                openf.Dispose();
            }
            catch (Exception e)
            {
                VELRETORMessageBox.Show(this, "Open error: " + e.Message);
            }
        }

        /// <summary>
        /// Loads recorded data from a CSV file. Only the first line is read here, to rebuild
        /// channel settings from its column headers; the control's OpenData gets the file for the
        /// rest. The channels are then applied as after a settings load, manual trigger is set and
        /// the measurement is marked stopped.
        /// </summary>
        private void OpenScopeData(string filename)
        {
            VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 192, "'" + filename + "'");
            Char sep = ';';
            // An empty file name does nothing.
            if (filename.Length > 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                string lineS = null;
                
                NewPickAndTranslateBox np = new NewPickAndTranslateBox();
                for (int i = 0; i < oscChannels.Length; i++)
                {
                    oscChannels[i].Init();
                }
                // FileShare.ReadWrite lets this open a file that another process still has open
                // for writing.
                FileStream fs = new FileStream(filename, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                using (StreamReader sw = new StreamReader(fs))
                {
                    lineS = sw.ReadLine();
                    sw.Close();
                    fs.Close();
                    // Separator detection: ';' if the header contains one, otherwise ','.
                    int index = lineS.IndexOf(";");
                    if (index > -1)
                        sep = ';';
                    else
                        sep = ',';
                    String typS = "";
                    String ch = "";
                    String sadr = "";
                    String offS = "";
                    String udS = "";
                    string[] line = lineS.Split(new char[] { sep });
                    int j = 0;
                    for (int i = 0; i < line.Length; i++)
                    {
                        // At most maxCh header cells are used; extra columns are ignored.
                        if (j > maxCh - 1)
                            break;
                        // Empty cells, such as the one after the trailing separator
                        // miSaveData_Command writes, are skipped without using a channel.
                        if (line[i].Length > 0)
                        {
                            // Cells have the form miSaveData_Command writes. For a quoted "T (12_3
                            // Offset:0.5 Div:2)": the quotes are stripped and the text before "("
                            // gives type "T". The part before "Offset:" split at "_" gives
                            // addresses "12" and "3", the part before "Div:" gives offset "0.5",
                            // and the rest without ")" gives unit "2". A cell missing a marker
                            // makes Substring throw.
                            if (line[i][0] == '"')
                                line[i] = line[i].Substring(1, line[i].Length - 2);
                            index = line[i].IndexOf("(");
                            typS = line[i].Substring(0, index).TrimEnd(null);
                            line[i] = line[i].Substring(index + 1);
                            index = line[i].IndexOf("Offset:");
                            sadr = line[i].Substring(0, index).TrimEnd(null);
                            line[i] = line[i].Substring(index + 7);
                            index = sadr.IndexOf("_");
                            ch = sadr.Substring(0, index);
                            sadr = sadr.Substring(index + 1);
                            index = line[i].IndexOf("Div:");
                            offS = line[i].Substring(0, index).TrimEnd(null);
                            line[i] = line[i].Substring(index + 4);
                            udS = line[i].TrimEnd(null).Replace(")", "");
                            oscChannels[j].SetBitBox = typS;
                            oscChannels[j].Addr = ch;
                            oscChannels[j].Addr2 = sadr;
                            oscChannels[j].Offs = offS;
                            oscChannels[j].Unit = udS;
                            np.SetInitControls();
                            np.Open(ref oscChannels[j], true);
                            j++;
                        }
                    }
                    // Loaded data is not a live capture, so the service is put into manual trigger
                    // mode.
                    AlnoTo.Direct.Service.Oscilloscope.SetTriggerManual(true);
                }
                np.Dispose();
                ChSourcePick.SetInitControls();
                oscilloscopeCtrl1.OpenData(filename, sep, lineS);
                // Null arguments are fine here: the handler only reads upDownCH and refreshes the
                // Ch page from the loaded settings.
                upDownCH_ValueChanged(null, null);
                EventArgs ev = new EventArgs();
                for (int i = 0; i < this.maxCh; i++)
                {
                    try
                    {
                        SetSource(i, oscChannels[i]);
                        this.oscilloscopeCtrl1.channels[i].OffsetY = TelmeDor.PlusMinusText.ToDouble(oscChannels[i].Offs);
                        this.oscilloscopeCtrl1.channels[i].unitPerDivY = TelmeDor.PlusMinusText.ToDouble(oscChannels[i].Unit);
                    }
                    catch { }
                }
                oscilloscopeCtrl1.Continue();
                oscilloscopeCtrl1.Refresh();
                timePerDivBox_Validated(this, ev);
                triggerLevelBox_Validated(this, ev);
                upDownTrigger_ValueChanged(this, ev);
                oscilloscopeCtrl1.Continue();
                // Marks the measurement stopped and runs one poll so the ready and trigged boxes
                // show the service state.
                oscilloscopeCtrl1.MeasStop = true;
                timer1_Tick(null, ev);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Exports captured data as CSV. The first filter uses ';' and any later one ','. The
        /// header holds one quoted cell per channel, e.g. "T (12_3 Offset:0.5 Div:2)" followed by
        /// the separator, which OpenScopeData parses back; the control's SaveData writes the file
        /// from it.
        /// </summary>
        private void miSaveData_Command()
        {
            CalraDor.FileDialogSaveNew saveFileDialogE;
            saveFileDialogE = new CalraDor.FileDialogSaveNew(this);
            saveFileDialogE.FileName = this.Caption;
            saveFileDialogE.Filter = CommonText.TextFilesFilterCsv1 + "|" +
                CommonText.TextFilesFilterCsv;

            if (strPathSco != "")
            {
                try
                {
                    FileInfo filei = new FileInfo(strPathSco);
                    saveFileDialogE.InitialDirectory = filei.DirectoryName;
                    if (!bNew)
                        saveFileDialogE.FileName =
                            filei.Name.Remove(filei.Name.Length - filei.Extension.Length, filei.Extension.Length);
                }
                catch { }
            }
            else
            {
                saveFileDialogE.InitialDirectory = strPathSco;
            }
            if (saveFileDialogE.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    FileInfo filei = new FileInfo(saveFileDialogE.FileName);
                    // Same overwrite protection as the other save commands.
                    if (filei.Exists && (AlnoTo.Common.State.NCAccessProtect[0]))
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }
                    Char sep = ';';
                    if (saveFileDialogE.FilterIndex > 1)
                        sep = ',';
                    if (saveFileDialogE.FileName != "")
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        string s = "";
                        // Every channel gets a cell, sourced or not, and each cell is followed by
                        // the separator, so the line ends with one.
                        for (int i = 0; i < oscChannels.Length; i++)
                        {
                            s += "\"" + oscChannels[i].SetBitBox + " (" + oscChannels[i].Addr + "_" + oscChannels[i].Addr2 + " Offset:" + oscChannels[i].Offs + " Div:" + oscChannels[i].Unit + ")\"" + sep;
                        }
                        oscilloscopeCtrl1.SaveData(saveFileDialogE.FileName, sep, s);
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
                catch (Exception e)
                {
                    VELRETORMessageBox.Show("Save error \"" + saveFileDialogE.FileName + "\": \r\n" + e.Message);
                }
            }
            saveFileDialogE.Dispose();
        }


        /// <summary>
        /// Polls the service: the ready and trigged flags go to their boxes, and once ready the
        /// measurement is marked stopped and the timer disables itself. Checking readyBox also
        /// clears the Start state through readyBox_CheckStateChanged. Service errors are ignored,
        /// so the next tick retries.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            try
            {
                bool Ready = AlnoTo.Direct.Service.Oscilloscope.GetReady();
                this.readyBox.Checked = Ready;
                this.triggedBox.Checked = AlnoTo.Direct.Service.Oscilloscope.GetTrigged();
                if (Ready)
                {
                    oscilloscopeCtrl1.MeasStop = true;
                    this.timer1.Enabled = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Stops the service and the control, clears Start, and scrolls to the control's OffsetX,
        /// clamped to the range a user can reach by dragging.
        /// </summary>
        private void miStop_Command()
        {
            try
            {
                AlnoTo.Direct.Service.Oscilloscope.Stop();
                oscilloscopeCtrl1.MeasStop = true;
                chStartBox.Checked = false;
                this.miStart.Checked = false;
                // OffsetX is truncated to an int to serve as the scroll position.
                int i = (int)oscilloscopeCtrl1.OffsetX;
                // The top draggable value is Maximum - (LargeChange - 1), e.g. 1050 - 49 = 1001.
                if (i > this.hScrollBar1.Maximum - (this.hScrollBar1.LargeChange - 1))
                    i = this.hScrollBar1.Maximum - (this.hScrollBar1.LargeChange - 1);
                if (i < this.hScrollBar1.Minimum)
                    i = this.hScrollBar1.Minimum;
                hScrollBar1.Value = i;

                
            }
            catch { }
        }

        /// <summary>
        /// Shows or hides the vertical marker, refreshes its time text and the position label, and
        /// re-reads the channel values at the marker or scroll position.
        /// </summary>
        private void miMarkVer_Command()
        {
            oscilloscopeCtrl1.MarkerVertical_IsVisible = miMarkVer.Checked;
            markVer_Text.Visible = miMarkVer.Checked;
            markVer_Text.Text = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString(nfi);
            markerval = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString("F4").Replace(",", ".");
            if (miMarkVer.Checked)
                labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: " + markerval + " [sec]";
            else
                labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: 0" + " [sec]";
            GetCHvalues();
        }

        /// <summary>
        /// Keyboard control of the view. Left/Right move the vertical marker when it is shown and
        /// otherwise scroll by a small step. Up/Down move the horizontal marker, Home/End and
        /// PageUp/PageDown scroll, and Delete calls Continue. Any exception is swallowed.
        /// </summary>
        private void NewOscilloscopeForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    oscilloscopeCtrl1.Continue();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Right)
                {
                    if (this.miMarkVer.Checked)
                    {
                        // Converts markerMoveMul pixels to marker units by dividing by
                        // BaseSampleRate × PixelPerDiv / SecPerDivX, e.g. 5 / (0.001 × 40 / 0.01)
                        // = 5 / 4 = 1.25. Right decreases the position and Left increases it.
                        oscilloscopeCtrl1.MarkerVertical_Position -= markerMoveMul / (oscilloscopeCtrl1.BaseSampleRate * oscilloscopeCtrl1.PixelPerDiv / oscilloscopeCtrl1.SecPerDivX);
                        markVer_Text.Text = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString(nfi);
                        markerval = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString("F4").Replace(",", ".");
                        if (miMarkVer.Checked)
                            labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: " + markerval + " [sec]";
                        else
                            labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: 0" + " [sec]";
                        GetCHvalues();
                    }
                    else
                    {
                        if (this.hScrollBar1.Value != this.hScrollBar1.Maximum)
                        {
                            // Small scroll step: PageSample divided by the control width (integer
                            // division) with a floor of 1, e.g. 1000 / 400 = 2. A PageSample of 0
                            // leaves the step at 0.
                            int i = oscilloscopeCtrl1.PageSample();
                            if (i != 0)
                            {
                                i = i / oscilloscopeCtrl1.Width;
                                if (i < 1)
                                    i = 1;
                            }
                            // A step past Maximum lands on Maximum.
                            if (this.hScrollBar1.Value + i < this.hScrollBar1.Maximum)
                                this.hScrollBar1.Value = this.hScrollBar1.Value + i;
                            else
                                this.hScrollBar1.Value = this.hScrollBar1.Maximum;
                        }
                    }
                    e.Handled = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Left)
                {
                    if (this.miMarkVer.Checked)
                    {
                        oscilloscopeCtrl1.MarkerVertical_Position += markerMoveMul / (oscilloscopeCtrl1.BaseSampleRate * oscilloscopeCtrl1.PixelPerDiv / oscilloscopeCtrl1.SecPerDivX);
                        markVer_Text.Text = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString(nfi);
                        markerval = (Math.Abs(oscilloscopeCtrl1.MarkerVertical_Position + oscilloscopeCtrl1.OffsetX) * oscilloscopeCtrl1.SampleRate).ToString("F4").Replace(",", ".");
                        if (miMarkVer.Checked)
                            labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: " + markerval + " [sec]";
                        else
                            labelYsec.Text = OffsetXLab.Text + " [sec] MarkerV: 0" + " [sec]";
                        GetCHvalues();
                    }
                    else
                    {
                        if (this.hScrollBar1.Value != this.hScrollBar1.Minimum)
                        {
                            int i = oscilloscopeCtrl1.PageSample();
                            if (i != 0)
                            {
                                i = i / oscilloscopeCtrl1.Width;
                                if (i < 1)
                                    i = 1;
                            }
                            // A step below Minimum lands on Minimum.
                            if (this.hScrollBar1.Value - i > this.hScrollBar1.Minimum)
                                this.hScrollBar1.Value = this.hScrollBar1.Value - i;
                            else
                                this.hScrollBar1.Value = this.hScrollBar1.Minimum;
                        }
                    }
                    e.Handled = true;
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Up)
                {
                    // The horizontal marker moves in pixels, with Up decreasing its position; the
                    // marker value labels are then recomputed.
                    if (miMarkHor.Checked)
                    {
                        oscilloscopeCtrl1.MarkHorZ_Position -= markerMoveMul;
                        DataPages_SelectedIndexChanged(DataPages, EventArgs.Empty);

                        e.Handled = true;
                    }
                }

                else if (e.KeyCode == System.Windows.Forms.Keys.Down)
                {
                    if (miMarkHor.Checked)
                    {
                        oscilloscopeCtrl1.MarkHorZ_Position += markerMoveMul;
                        DataPages_SelectedIndexChanged(DataPages, EventArgs.Empty);

                        e.Handled = true;
                    }
                }

                else if (e.KeyCode == System.Windows.Forms.Keys.Home)
                {
                    try
                    {
                        if (this.hScrollBar1.Value != this.hScrollBar1.Minimum)
                        {
                            this.hScrollBar1.Value = this.hScrollBar1.Minimum;
                        }
                        e.Handled = true;
                    }
                    catch { }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.End)
                {
                    try
                    {
                        if (this.hScrollBar1.Value != this.hScrollBar1.Maximum)
                        {
                            this.hScrollBar1.Value = this.hScrollBar1.Maximum;
                        }
                        e.Handled = true;
                    }
                    catch { }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Next)
                {
                    // PageDown scrolls by one PageSample, landing on Maximum if it would pass it.
                    try
                    {
                        if (this.hScrollBar1.Value != this.hScrollBar1.Maximum)
                        {
                            int i = oscilloscopeCtrl1.PageSample();
                            if (this.hScrollBar1.Value + i < this.hScrollBar1.Maximum)
                                this.hScrollBar1.Value = this.hScrollBar1.Value + i;
                            else
                                this.hScrollBar1.Value = this.hScrollBar1.Maximum;
                        }
                        e.Handled = true;
                    }
                    catch { }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Prior)
                {
                    // PageUp scrolls back by one PageSample, landing on Minimum if it would pass
                    // it.
                    try
                    {
                        if (this.hScrollBar1.Value != this.hScrollBar1.Minimum)
                        {
                            int i = oscilloscopeCtrl1.PageSample();
                            if (this.hScrollBar1.Value - i > this.hScrollBar1.Minimum)
                                this.hScrollBar1.Value = this.hScrollBar1.Value - i;
                            else
                                this.hScrollBar1.Value = this.hScrollBar1.Minimum;
                        }

                        e.Handled = true;
                    }
                    catch { }
                }
            }
            catch { }
        }

        private void miClrScr_Command()
        {
            oscilloscopeCtrl1.ClrScr();
        }

        /// <summary>
        /// Turns on the base form's timer instead of toggling directly;
        /// NewOscilloscopeForm_TimerTick does the toggle and turns the timer off again.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.TimerEnabled = true;
        }

        /// <summary>
        /// Recomputes the marker value labels on the Ch page and, the first time the Horizontal
        /// page is shown, hides value rows for channels that do not exist. sender must be the
        /// TabControl; the other handlers pass DataPages directly.
        /// </summary>
        private void DataPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabControl tabcontrol;
            tabcontrol = (TabControl)sender;
            if (tabcontrol.SelectedIndex < 1)
            {
                // Labels are found by Tag: "1" shows the horizontal marker level in units, "2" the
                // distance between the two horizontal markers.
                foreach (Control ctr in tabcontrol.TabPages[tabcontrol.SelectedIndex].Controls)
                {
                    if (ctr.Tag == "1")
                    {
                        if (miMarkHor.Checked)
                        {
                            // Level = |(MarkHorZ_Position / PixelPerDiv + OffsetY) × unitPerDivY|
                            // of the selected channel, e.g. |(80 / 40 + 1) × 2| = 6.
                            ctr.Text = Math.Abs((oscilloscopeCtrl1.MarkHorZ_Position / oscilloscopeCtrl1.PixelPerDiv + oscilloscopeCtrl1.channels[selCh].OffsetY) * oscilloscopeCtrl1.channels[selCh].unitPerDivY).ToString(nfi);
                            ctr.Visible = true;
                        }
                        else
                        {
                            ctr.Visible = false;
                        }
                    }
                    if (ctr.Tag == "2")
                    {
                        if (miMarkHor.Checked)
                        {
                            // Distance = |(MarkHorZ_Position - MarkHorDiff_Position) / PixelPerDiv
                            // × unitPerDivY|, e.g. |(80 - 40) / 40 × 2| = 2.
                            ctr.Text = Math.Abs((oscilloscopeCtrl1.MarkHorZ_Position - oscilloscopeCtrl1.MarkHorDiff_Position) / oscilloscopeCtrl1.PixelPerDiv * oscilloscopeCtrl1.channels[selCh].unitPerDivY).ToString(nfi);
                            ctr.Visible = true;
                        }
                        else
                        {
                            ctr.Visible = false;
                        }
                    }
                }
            }
            // Done once per form, tracked by bFirstVisHor: with maxCh 4, rows 5–8 are hidden.
            if (tabcontrol.SelectedIndex == 2 && !bFirstVisHor)
            {
                bFirstVisHor = true;
                labelCh1color.Visible = (this.maxCh > 0);
                labelCh1text.Visible = labelCh1color.Visible;
                labelCh1Value.Visible = labelCh1color.Visible;
                labelCh2color.Visible = (this.maxCh > 1);
                labelCh2Value.Visible = labelCh2color.Visible;
                labelCh3color.Visible = (this.maxCh > 2);
                labelCh3Value.Visible = labelCh3color.Visible;
                labelCh4color.Visible = (this.maxCh > 3);
                labelCh4Value.Visible = labelCh4color.Visible;
                labelCh5color.Visible = (this.maxCh > 4);
                labelCh5Value.Visible = labelCh5color.Visible;
                labelCh6color.Visible = (this.maxCh > 5);
                labelCh6Value.Visible = labelCh6color.Visible;
                labelCh7color.Visible = (this.maxCh > 6);
                labelCh7Value.Visible = labelCh7color.Visible;
                labelCh8color.Visible = (this.maxCh > 7);
                labelCh8Value.Visible = labelCh8color.Visible;
            }
        }

        /// <summary>
        /// Shows or hides the horizontal marker; turning it off also hides the difference marker
        /// and disables "Set HMarker", which is only enabled while the main marker is on.
        /// </summary>
        private void miMarkHor_Command()
        {
            oscilloscopeCtrl1.MarkerHorZ_IsVisible = miMarkHor.Checked;
            if (!miMarkHor.Checked)
            {
                oscilloscopeCtrl1.MarkerHorDiff_IsVisible = false;
                this.miMarkHorSet.Enabled = false;
            }
            else
                this.miMarkHorSet.Enabled = true;

            DataPages_SelectedIndexChanged(DataPages, EventArgs.Empty);
        }

        /// <summary>
        /// The four step items set markerMoveMul to their pixel count for arrow-key marker moves.
        /// </summary>
        private void miMark1px_Command()
        {
            markerMoveMul = 1;
        }

        private void miMark5px_Command()
        {
            markerMoveMul = 5;
        }

        private void miMark10px_Command()
        {
            markerMoveMul = 10;
        }

        private void miMark25px_Command()
        {
            markerMoveMul = 25;
        }

        /// <summary>
        /// Shows the difference marker only while the horizontal marker is on, then updates the
        /// value labels.
        /// </summary>
        private void miMarkHorSet_Command()
        {
            if (miMarkHor.Checked)
            {
                oscilloscopeCtrl1.MarkerHorDiff_IsVisible = true;
                DataPages_SelectedIndexChanged(DataPages, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Toggles the settings panel and flips the button arrow, then stops the timer so each
        /// button press toggles once.
        /// </summary>
        void NewOscilloscopeForm_TimerTick(object sender, System.EventArgs e)
        {
            if (this.panel1.Visible)
            {
                this.panel1.Visible = false;
                this.button1.Text = "<";

            }
            else
            {
                this.panel1.Visible = true;
                this.button1.Text = ">";
            }
            this.TimerEnabled = false;
        }

        protected override void OnDragDropPrivate(string[] filenames, int dropevent)
        {
            // Only the first dropped path is used.
            string filename = filenames[0];
            // Files are dispatched by extension, ignoring case: .csv loads data, .sco loads
            // settings, anything else is only passed on to the base.
            if (filename.Length > 0)
            {
                FileInfo filei = new FileInfo(filename);
                string ext = filei.Extension.ToLower();
                if (ext == ".csv")
                {
                    OpenScopeData(filename);
                }
                if (ext == ".sco")
                {
                    OpenSettingsData(filename);

                }
            }
            base.OnDragDropPrivate(filenames, dropevent);
        }

        /// <summary>
        /// Moves one sample per wheel event whatever the delta's size: Delta / |Delta| is +1 or -1,
        /// so a positive delta lowers the value. The result is clamped to the scrollbar range and
        /// then handled by hScrollBar1_ValueChanged.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            int i = hScrollBar1.Value;
            i -= (Delta / (Math.Abs(Delta)));
            if (this.hScrollBar1.Maximum < i)
                i = this.hScrollBar1.Maximum;
            if (this.hScrollBar1.Minimum > i)
                i = this.hScrollBar1.Minimum;
            this.hScrollBar1.Value = i;
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        /// <summary>
        /// Disposes the settings dialogs and clears their fields before base disposal.
        /// </summary>
        protected override void DisposeAll()
        {
            if (this.openFileDialog1 != null)
                this.openFileDialog1.Dispose();
            this.openFileDialog1 = null;
            if (this.saveFileDialog1 != null)
                this.saveFileDialog1.Dispose();
            this.saveFileDialog1 = null;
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
        /// Stops polling and calls the control's KillThread before the base close runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (this.timer1.Enabled)
                this.timer1.Enabled = false;
            oscilloscopeCtrl1.KillThread();
            base.OnClosed(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Bottom of labelYsec as designed, taking labelMarkDif's height as the row height; used to
        /// restore positions when the form grows.
        /// </summary>
        int iOriginalTop;
        /// <summary>
        /// Height taken by the tab headers: the TabControl's height minus a page's height.
        /// </summary>
        int iHeightPage;
        /// <summary>
        /// Set when OnLoad had to move the marker labels; only then does OnResize reposition them.
        /// </summary>
        bool bAftLoad;
        /// <summary>
        /// Set the first time the Horizontal page is shown, so channel rows are shown or hidden
        /// only once.
        /// </summary>
        bool bFirstVisHor;
        /// <summary>
        /// If the page is shorter than labelYsec's designed bottom, pins labelYsec to the page
        /// bottom and stacks the difference and Z rows above it. Example: a 400 px TabControl with
        /// 26 px of headers leaves a 374 px page. The designed bottom 440 + 20 = 460 exceeds it, so
        /// labelYsec goes to 400 - 26 - 20 = 354, the difference row to 334 and the Z row to 314.
        /// On Windows CE labelYsec sits 4 px lower.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.iOriginalTop = this.labelYsec.Top + this.labelMarkDif.Height;
            this.iHeightPage = this.DataPages.Height - this.ChannelsPage.Height;
            if (this.DataPages.Height - this.iHeightPage < this.labelYsec.Top + this.labelMarkDif.Height)
            {
                this.bAftLoad = true;
                if (Config.GetPlatformCE)
                {
                    this.labelYsec.Location = new System.Drawing.Point(this.labelYsec.Left, this.DataPages.Height - iHeightPage - this.labelMarkDif.Height + 4);
                }
                else
                {
                    this.labelYsec.Location = new System.Drawing.Point(this.labelYsec.Left, this.DataPages.Height - iHeightPage - this.labelMarkDif.Height);
                }

                this.labelMarkDif.Location = new System.Drawing.Point(this.labelMarkDif.Left, this.labelYsec.Top - this.labelMarkDif.Height);
                this.labelMarkDifVal.Location = new System.Drawing.Point(this.labelMarkDifVal.Left, this.labelMarkDif.Top);
                this.labelMarkZ.Location = new System.Drawing.Point(this.labelMarkZ.Left, this.labelMarkDif.Top - this.labelMarkZ.Height);
                this.labelMarkZVal.Location = new System.Drawing.Point(this.labelMarkZVal.Left, this.labelMarkZ.Top);
            }
            else
            {
                // When everything fits, labelYsec gets the height of two rows.
                this.labelYsec.Height = this.labelMarkDif.Height * 2;
            }
        }

        /// <summary>
        /// After a load-time move, re-pins the labels to the page bottom while the page is still
        /// too short. Once the page is tall enough, it returns them to the designed position, but
        /// only if they are not already there.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.bAftLoad)
            {
                if (this.iOriginalTop > this.DataPages.Height - iHeightPage)
                {
                    if (Config.GetPlatformCE)
                    {
                        this.labelYsec.Location = new System.Drawing.Point(this.labelYsec.Left, this.DataPages.Height - iHeightPage - this.labelMarkDif.Height + 4);
                    }
                    else
                    {
                        this.labelYsec.Location = new System.Drawing.Point(this.labelYsec.Left, this.DataPages.Height - iHeightPage - this.labelMarkDif.Height);
                    }
                    this.labelMarkDif.Location = new System.Drawing.Point(this.labelMarkDif.Left, this.labelYsec.Top - this.labelMarkDif.Height);
                    this.labelMarkDifVal.Location = new System.Drawing.Point(this.labelMarkDifVal.Left, this.labelMarkDif.Top);
                    this.labelMarkZ.Location = new System.Drawing.Point(this.labelMarkZ.Left, this.labelMarkDif.Top - this.labelMarkZ.Height);
                    this.labelMarkZVal.Location = new System.Drawing.Point(this.labelMarkZVal.Left, this.labelMarkZ.Top);
                }
                else if (this.iOriginalTop != this.labelYsec.Top + this.labelMarkDif.Height)
                {
                    this.labelYsec.Location = new System.Drawing.Point(this.labelYsec.Left, this.iOriginalTop - this.labelMarkDif.Height);
                    this.labelMarkDif.Location = new System.Drawing.Point(this.labelMarkDif.Left, this.labelYsec.Top - this.labelMarkDif.Height);
                    this.labelMarkDifVal.Location = new System.Drawing.Point(this.labelMarkDifVal.Left, this.labelMarkDif.Top);
                    this.labelMarkZ.Location = new System.Drawing.Point(this.labelMarkZ.Left, this.labelMarkDif.Top - this.labelMarkZ.Height);
                    this.labelMarkZVal.Location = new System.Drawing.Point(this.labelMarkZVal.Left, this.labelMarkZ.Top);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        #region Dispose

        /// <summary>
        /// The components container owns the two file dialogs created with it in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

    }
}
