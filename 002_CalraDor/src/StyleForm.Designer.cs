using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using TelmeDor;
using System.Runtime.CompilerServices;
using System.Xml;
using Microsoft.Win32;

namespace CalraDor
{
    public partial class StyleForm : TouchForm
    {
        #region "disign"

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager c = new System.ComponentModel.ComponentResourceManager(typeof(StyleForm));
            this.miTouchCal = new TelmeDor.VelretorMenuItem();
            this.menuItem2 = new TelmeDor.VelretorMenuItem();
            this.menuItem3 = new TelmeDor.VelretorMenuItem();
            this.menuItem4 = new TelmeDor.VelretorMenuItem();
            this.menuItem5 = new TelmeDor.VelretorMenuItem();
            this.menuItem6 = new TelmeDor.VelretorMenuItem();
            this.menuItem7 = new TelmeDor.VelretorMenuItem();
            this.menuItem8 = new TelmeDor.VelretorMenuItem();
            this.menuItem1 = new TelmeDor.VelretorMenuItem();
            this.SettingsTab = new System.Windows.Forms.TabControl();
            this.StylesPage = new System.Windows.Forms.TabPage();
            this.StylesTab = new System.Windows.Forms.TabControl();
            this.LanguagePage = new System.Windows.Forms.TabPage();
            this.Brown = new System.Windows.Forms.TabPage();
            this.styleBrown = new CalraDor.Style();
            this.Blue = new System.Windows.Forms.TabPage();
            this.styleBlue = new CalraDor.Style();
            this.Gray = new System.Windows.Forms.TabPage();
            this.styleGray = new CalraDor.Style();
            this.SimpleFlat = new System.Windows.Forms.TabPage();
            this.SimpleWhite = new System.Windows.Forms.TabPage();
            this.styleSimpleFlat = new CalraDor.Style();
            this.styleSimpleWhite = new CalraDor.Style();
            this.SettingsPage = new System.Windows.Forms.TabPage();
            this.panelKeyb = new TelmeDor.VELRETORPanel(this.components);
            this.panelMouse = new TelmeDor.VELRETORPanel(this.components);
            this.labelmax = new System.Windows.Forms.Label();
            this.trackErrorSound = new System.Windows.Forms.TrackBar();
            this.checkBoxErrorSound = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new CalraDor.Btn(this.components);
            this.btnApply = new CalraDor.Btn(this.components);
            this.panelMOP = new TelmeDor.VELRETORPanel(this.components);
            this.btnSelInactive = new CalraDor.Btn(this.components);
            this.checkBoxSound = new System.Windows.Forms.CheckBox();
            this.checkBoxLogButtons = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelPanel4 = new System.Windows.Forms.Label();
            this.radioHw4 = new System.Windows.Forms.RadioButton();
            this.radioSw4 = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelPanel3 = new System.Windows.Forms.Label();
            this.radioHw3 = new System.Windows.Forms.RadioButton();
            this.radioSw3 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioSw2 = new System.Windows.Forms.RadioButton();
            this.radioHw2 = new System.Windows.Forms.RadioButton();
            this.labelPanel2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioHw1 = new System.Windows.Forms.RadioButton();
            this.radioSw1 = new System.Windows.Forms.RadioButton();
            this.labelPanel1 = new System.Windows.Forms.Label();
            this.labelMOP = new System.Windows.Forms.Label();
            this.checkBoxBeepUsb = new System.Windows.Forms.CheckBox();
            this.comboLang = new TelmeDor.VELRETORComboBox();
            this.labelLang = new System.Windows.Forms.Label();
            this.labelKey = new System.Windows.Forms.Label();
            this.labelKey1 = new System.Windows.Forms.Label();
            this.labelMouse = new System.Windows.Forms.Label();
            this.labelDclickTime = new System.Windows.Forms.Label();
            this.textBoxDclickTime = new TelmeDor.NumericTextBox();
            this.DisplayPage = new System.Windows.Forms.TabPage();
            this.panelSysLang = new TelmeDor.VELRETORPanel(this.components);
            this.comboSysLang = new TelmeDor.VELRETORComboBox();
            this.labelSysLang = new System.Windows.Forms.Label();
            this.comboKbLang = new TelmeDor.VELRETORComboBox();
            this.labelKbLang = new System.Windows.Forms.Label();
            this.comboCodepage = new TelmeDor.VELRETORComboBox();
            this.labelCodepage = new System.Windows.Forms.Label();
            this.panelHelp = new TelmeDor.VELRETORPanel(this.components);
            this.panelCpage = new TelmeDor.VELRETORPanel(this.components);
            this.comboHelp = new TelmeDor.VELRETORComboBox();
            this.labelHelp = new System.Windows.Forms.Label();
            this.panelCal = new TelmeDor.VELRETORPanel(this.components);
            this.btnCal = new CalraDor.Btn(this.components);
            this.comboCalib = new TelmeDor.VELRETORComboBox();
            this.panelScreen = new TelmeDor.VELRETORPanel(this.components);
            this.checkBoxFreezSaved = new System.Windows.Forms.CheckBox();
            this.checkBoxFreezeAll = new System.Windows.Forms.CheckBox();
            this.checkBoxPosSign = new System.Windows.Forms.CheckBox();
            this.checkBoxPosPlus = new System.Windows.Forms.CheckBox();
            this.radioIconNone = new System.Windows.Forms.RadioButton();
            this.radioIconSmall = new System.Windows.Forms.RadioButton();
            this.radioIconBig = new System.Windows.Forms.RadioButton();
            this.checkBoxVisDrives = new System.Windows.Forms.CheckBox();
            this.panelXmlIcons = new TelmeDor.VELRETORPanel();
            this.labelXmlIcons = new TelmeDor.VELRETORLabel();
            this.radioXmlBig = new System.Windows.Forms.RadioButton();
            this.radioXmlSmall = new System.Windows.Forms.RadioButton();
            this.checkBoxLeft = new System.Windows.Forms.CheckBox();
            this.checkBoxEditor = new System.Windows.Forms.CheckBox();
            this.checkBoxPlcButtonInverse = new System.Windows.Forms.CheckBox();
            this.checkBoxPlcNoChangeColor = new System.Windows.Forms.CheckBox();
            this.checkBoxOpenWin = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoKb = new System.Windows.Forms.CheckBox();
            this.checkBoxSystemReport = new System.Windows.Forms.CheckBox();
            this.panelDirIcons = new TelmeDor.VELRETORPanel();
            this.labelIcons = new System.Windows.Forms.Label();
            this.labelDirDrives = new System.Windows.Forms.Label();
            this.labelVis = new System.Windows.Forms.Label();
            this.btnCancel1 = new CalraDor.Btn(this.components);
            this.btnDispl = new CalraDor.Btn(this.components);
            this.panelRes = new TelmeDor.VELRETORPanel(this.components);
            this.btnScreenSaver = new CalraDor.Btn(this.components);
            this.labelRes = new System.Windows.Forms.Label();
            this.checkSize3 = new System.Windows.Forms.CheckBox();
            this.checkSize2 = new System.Windows.Forms.CheckBox();
            this.checkSize1 = new System.Windows.Forms.CheckBox();
            this.checkRes2 = new System.Windows.Forms.CheckBox();
            this.radioRes3 = new System.Windows.Forms.RadioButton();
            this.radioRes2 = new System.Windows.Forms.RadioButton();
            this.radioRes1 = new System.Windows.Forms.RadioButton();
            this.checkRes1 = new System.Windows.Forms.CheckBox();
            this.checkBoxDisTouch = new System.Windows.Forms.CheckBox();
            this.checkBaseGesture = new System.Windows.Forms.CheckBox();
            this.DatePage = new System.Windows.Forms.TabPage();
            this.panelReg = new TelmeDor.VELRETORPanel(this.components);
            this.labelReg = new System.Windows.Forms.Label();
            this.checkBoxRegKeys = new System.Windows.Forms.CheckBox();
            this.btnRegSave = new CalraDor.Btn(this.components);
            this.btnRegAllSave = new CalraDor.Btn(this.components);
            this.btnRegLoad = new CalraDor.Btn(this.components);
            this.panelDate = new TelmeDor.VELRETORPanel(this.components);
            this.labelYear = new System.Windows.Forms.Label();
            this.numericYear = new System.Windows.Forms.NumericUpDown();
            this.monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.labelNowInfo = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.labelOpTime = new TelmeDor.VELRETORLabel();
            this.btnCancel3 = new CalraDor.Btn(this.components);
            this.btnCancel4 = new CalraDor.Btn(this.components);
            this.btnLang = new CalraDor.Btn(this.components);
            this.btnDate = new CalraDor.Btn(this.components);
            this.MemPage = new System.Windows.Forms.TabPage();
            this.panelMem = new TelmeDor.VELRETORPanel(this.components);
            this.labelMemExtra = new System.Windows.Forms.Label();
            this.labelMemSizePr = new System.Windows.Forms.Label();
            this.labelMemSizeSt = new System.Windows.Forms.Label();
            this.labelMemProg = new System.Windows.Forms.Label();
            this.labelMemStore = new System.Windows.Forms.Label();
            this.labelMemInfoS = new TelmeDor.VELRETORLabel();
            this.trackMem = new System.Windows.Forms.TrackBar();
            this.labelMemInfo = new TelmeDor.VELRETORLabel();
            this.labelMem = new System.Windows.Forms.Label();
            this.buttonGC = new CalraDor.Btn(this.components);
            this.IPPage = new System.Windows.Forms.TabPage();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.labelIPAddress = new System.Windows.Forms.Label();
            this.btnGetIP = new CalraDor.Btn(this.components);
            this.btnCPanel = new CalraDor.Btn(this.components);
            this.btnCancel2 = new CalraDor.Btn(this.components);
            this.btnIP = new CalraDor.Btn(this.components);
            this.panelIP = new TelmeDor.VELRETORPanel(this.components);
            this.labelCName = new System.Windows.Forms.Label();
            this.labelAdapter = new System.Windows.Forms.Label();
            this.comboAdapter = new TelmeDor.VELRETORComboBox();
            this.checkDHCP = new System.Windows.Forms.CheckBox();
            this.labelSWins = new System.Windows.Forms.Label();
            this.labelPWins = new System.Windows.Forms.Label();
            this.textBoxPWins = new TelmeDor.NumericTextBox();
            this.textBoxSWins = new TelmeDor.NumericTextBox();
            this.labelSDns = new System.Windows.Forms.Label();
            this.textBoxSDns = new TelmeDor.NumericTextBox();
            this.labelPDns = new System.Windows.Forms.Label();
            this.textBoxPDns = new TelmeDor.NumericTextBox();
            this.labelGateway = new System.Windows.Forms.Label();
            this.textBoxGateway = new TelmeDor.NumericTextBox();
            this.labelIP = new System.Windows.Forms.Label();
            this.textBoxIP = new TelmeDor.NumericTextBox();
            this.labelStaticIP = new System.Windows.Forms.Label();
            this.labelStaticMask = new System.Windows.Forms.Label();
            this.labelStaticGate = new System.Windows.Forms.Label();
            this.textBoxSubnet = new TelmeDor.NumericTextBox();
            this.labelSubnet = new System.Windows.Forms.Label();
            this.labelMAC = new System.Windows.Forms.Label();
            this.labelMACvalue = new System.Windows.Forms.Label();
            this.labelNetStatus = new System.Windows.Forms.Label();
            this.imageNetStatus = new TelmeDor.ImageControl();
            this.SystemPage = new System.Windows.Forms.TabPage();
            this.btnLoadBackup = new CalraDor.Btn(this.components);
            this.btnBackupPath = new CalraDor.Btn(this.components);
            this.btnCreatePosLog = new CalraDor.Btn(this.components);
            this.labelBackupPath = new System.Windows.Forms.Label();
            this.panelBackup = new TelmeDor.VELRETORPanel(this.components);
            this.checkBoxZip = new System.Windows.Forms.CheckBox();
            this.checkBoxSending = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelProgressSave = new System.Windows.Forms.Label();
            this.panelLastLogs = new TelmeDor.VELRETORPanel(this.components);
            this.labelLastLogs = new System.Windows.Forms.Label();
            this.radio3week2 = new System.Windows.Forms.RadioButton();
            this.radio1day = new System.Windows.Forms.RadioButton();
            this.radio2week1 = new System.Windows.Forms.RadioButton();
            this.radio4week3 = new System.Windows.Forms.RadioButton();
            this.btnBackupSave = new CalraDor.Btn(this.components);
            this.labelBackup = new System.Windows.Forms.Label();
            this.checkBoxLogs = new System.Windows.Forms.CheckBox();
            this.SecurityPage = new System.Windows.Forms.TabPage();
            this.panelSecurity = new TelmeDor.VELRETORPanel(this.components);
            this.nPanel_TimMod = new TelmeDor.VELRETORPanel(this.components);
            this.label_AddTime = new TelmeDor.VELRETORLabel();
            this.buttonDelay = new CalraDor.Btn(this.components);
            this.nPanel_ESMod = new TelmeDor.VELRETORPanel(this.components);
            this.labelOptMod = new TelmeDor.VELRETORLabel();
            this.buttonGenerate = new CalraDor.Btn(this.components);
            this.labelProgress = new TelmeDor.VELRETORLabel();
            this.comboPermType = new TelmeDor.VELRETORComboBox();
            this.buttonOpen = new CalraDor.Btn(this.components);
            this.textPermissions = new TelmeDor.VELRETORLabel();
            this.velretorOpenFileDialog = new CalraDor.FileDialogOpenNew(this.components);
            this.velretorSaveFileDialog = new CalraDor.FileDialogSaveNew(this.components);
            this.textBoxDescr = new TelmeDor.NumericTextBox();
            this.labelDescr = new System.Windows.Forms.Label();
            this.btnRegDelAdmin = new CalraDor.Btn(this.components);
            this.btnMail = new CalraDor.Btn(this.components);
            this.checkBoxMailSend = new System.Windows.Forms.CheckBox();
            this.panelMail = new TelmeDor.VELRETORPanel(this.components);
            this.labelMail = new System.Windows.Forms.Label();
            this.labelMailSmtp = new System.Windows.Forms.Label();
            this.labelMailSmtpPort = new System.Windows.Forms.Label();
            this.labelMailUserName = new System.Windows.Forms.Label();
            this.labelMailPassword = new System.Windows.Forms.Label();
            this.labelMailSendFrom = new System.Windows.Forms.Label();
            this.labelMailSendTo = new System.Windows.Forms.Label();
            this.checkBoxMailSsl = new System.Windows.Forms.CheckBox();
            this.checkBoxMailAuthor = new System.Windows.Forms.CheckBox();
            this.textBoxMailSmtp = new TelmeDor.NumericTextBox();
            this.textBoxMailSmtpPort = new TelmeDor.NumericTextBox();
            this.textBoxMailUserName = new TelmeDor.NumericTextBox();
            this.textBoxMailPassword = new TelmeDor.NumericTextBox();
            this.textBoxMailSendFrom = new TelmeDor.NumericTextBox();
            this.textBoxMailSendTo = new TelmeDor.NumericTextBox();
            this.labelMailTUserName = new TelmeDor.VELRETORLabel();
            this.labelMailTPassword = new TelmeDor.VELRETORLabel();
            this.labelMailTSendTo = new TelmeDor.VELRETORLabel();
            this.panelMailAuto = new TelmeDor.VELRETORPanel(this.components);
            this.labelMailSendToAuto = new System.Windows.Forms.Label();
            this.textBoxMailSendToAuto = new TelmeDor.NumericTextBox();
            this.checkBoxMailAutoErr = new System.Windows.Forms.CheckBox();
            this.checkBoxMailAutoFin = new System.Windows.Forms.CheckBox();
            this.checkBoxMailAutoFinNr = new System.Windows.Forms.CheckBox();
            this.numMailAutoFinNr = new System.Windows.Forms.NumericUpDown();
            this.textPing = new TelmeDor.NumericTextBox();
            this.btnPing = new CalraDor.Btn();
            this.ClientPanel.SuspendLayout();
            this.SettingsTab.SuspendLayout();
            this.StylesPage.SuspendLayout();
            this.StylesTab.SuspendLayout();
            this.Brown.SuspendLayout();
            this.Blue.SuspendLayout();
            this.Gray.SuspendLayout();
            this.SimpleFlat.SuspendLayout();
            this.SimpleWhite.SuspendLayout();
            this.SettingsPage.SuspendLayout();
            this.panelKeyb.SuspendLayout();
            this.panelMouse.SuspendLayout();
            this.panelMOP.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.DisplayPage.SuspendLayout();
            this.LanguagePage.SuspendLayout();
            this.panelHelp.SuspendLayout();
            this.panelCpage.SuspendLayout();
            this.panelCal.SuspendLayout();
            this.panelScreen.SuspendLayout();
            this.panelRes.SuspendLayout();
            this.DatePage.SuspendLayout();
            this.panelReg.SuspendLayout();
            this.panelDate.SuspendLayout();
            this.MemPage.SuspendLayout();
            this.panelMem.SuspendLayout();
            this.IPPage.SuspendLayout();
            this.panelIP.SuspendLayout();
            this.SystemPage.SuspendLayout();
            this.panelBackup.SuspendLayout();
            this.panelLastLogs.SuspendLayout();
            this.SecurityPage.SuspendLayout();
            this.panelSecurity.SuspendLayout();
            this.nPanel_TimMod.SuspendLayout();
            this.nPanel_ESMod.SuspendLayout();
            this.panelSysLang.SuspendLayout();
            this.panelMail.SuspendLayout();
            this.panelMailAuto.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12);
            this.captionBar.Size = new System.Drawing.Size(520, 22);
            this.captionBar.Text = "Settings";
            // 
            // ClientPanel
            // 
            this.ClientPanel.BackColor = System.Drawing.Color.LightGray;
            this.ClientPanel.Controls.Add(this.SettingsTab);
            this.ClientPanel.Size = new System.Drawing.Size(520, 368);
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miTouchCal);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem1);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem2);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem3);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem5);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
            this.mainMenuVELRETOR.MenuItems.Add(this.menuItem8);
            // 
            // miTouchCal
            // 
            this.miTouchCal.MenuImage = null;
            this.miTouchCal.Text = "Touch Calibration";
            this.miTouchCal.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            this.miTouchCal.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miTouchCal_Command);
            // 
            // menuItem2
            // 
            this.menuItem2.MenuImage = null;
            this.menuItem2.Text = "";
            this.menuItem2.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem3
            // 
            this.menuItem3.MenuImage = null;
            this.menuItem3.Text = "";
            this.menuItem3.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem4
            // 
            this.menuItem4.MenuImage = null;
            this.menuItem4.Text = "";
            this.menuItem4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem5
            // 
            this.menuItem5.MenuImage = null;
            this.menuItem5.Text = "";
            this.menuItem5.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem6
            // 
            this.menuItem6.MenuImage = null;
            this.menuItem6.Text = "";
            this.menuItem6.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem7
            // 
            this.menuItem7.MenuImage = null;
            this.menuItem7.Text = "";
            this.menuItem7.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem8
            // 
            this.menuItem8.MenuImage = null;
            this.menuItem8.Text = "";
            this.menuItem8.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // menuItem1
            // 
            this.menuItem1.MenuImage = null;
            this.menuItem1.Text = "";
            this.menuItem1.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
            // 
            // SettingsTab
            // 
            this.SettingsTab.Controls.Add(this.StylesPage);
            this.SettingsTab.Controls.Add(this.SettingsPage);
            this.SettingsTab.Controls.Add(this.DisplayPage);
            this.SettingsTab.Controls.Add(this.LanguagePage);
            this.SettingsTab.Controls.Add(this.DatePage);
            this.SettingsTab.Controls.Add(this.MemPage);
            this.SettingsTab.Controls.Add(this.IPPage);
            this.SettingsTab.Controls.Add(this.SystemPage);
            this.SettingsTab.Controls.Add(this.SecurityPage);
            this.SettingsTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingsTab.ItemSize = new System.Drawing.Size(72, 28);
            this.SettingsTab.Location = new System.Drawing.Point(0, 0);
            this.SettingsTab.Name = "SettingsTab";
            this.SettingsTab.SelectedIndex = 0;
            this.SettingsTab.Size = new System.Drawing.Size(520, 368);
            this.SettingsTab.TabIndex = 63;
            this.SettingsTab.SelectedIndexChanged += this.SettingsTab_SelectedIndexChanged;
            // 
            // StylesPage
            // 
            this.StylesPage.Controls.Add(this.StylesTab);
            this.StylesPage.Location = new System.Drawing.Point(4, 30);
            this.StylesPage.Name = "StylesPage";
            this.StylesPage.Size = new System.Drawing.Size(512, 334);
            this.StylesPage.Text = "Styles";
            // 
            // StylesTab
            // 
            this.StylesTab.Controls.Add(this.Brown);
            this.StylesTab.Controls.Add(this.Blue);
            this.StylesTab.Controls.Add(this.Gray);
            this.StylesTab.Controls.Add(this.SimpleFlat);
            this.StylesTab.Controls.Add(this.SimpleWhite);
            this.StylesTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StylesTab.Location = new System.Drawing.Point(0, 0);
            this.StylesTab.ItemSize = new System.Drawing.Size(72, 24);
            this.StylesTab.Name = "StylesTab";
            this.StylesTab.SelectedIndex = 0;
            this.StylesTab.Size = new System.Drawing.Size(512, 334);
            this.StylesTab.TabIndex = 63;
            this.StylesTab.SelectedIndexChanged += this.StylesTab_SelectedIndexChanged;
            // 
            // Brown
            // 
            this.Brown.BackColor = System.Drawing.Color.Silver;
            this.Brown.Controls.Add(this.styleBrown);
            this.Brown.Location = new System.Drawing.Point(4, 25);
            this.Brown.Name = "Brown";
            this.Brown.Size = new System.Drawing.Size(504, 310);
            this.Brown.Text = "Brown";
            // 
            // styleBrown
            // 
            this.styleBrown.BackColor = System.Drawing.Color.Gainsboro;
            this.styleBrown.BmpButtonBack = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonBack")));
            this.styleBrown.BmpButtonBack2 = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonBack2")));
            this.styleBrown.BmpButtonClose = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonClose")));
            this.styleBrown.BmpButtonDis = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonDis")));
            this.styleBrown.BmpButtonEn = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonEn")));
            this.styleBrown.BmpButtonEnDis = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonEnDis")));
            this.styleBrown.BmpButtonEnter = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonEnter")));
            this.styleBrown.BmpButtonEnterH = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonEnterH")));
            this.styleBrown.BmpButtonEsc = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonEsc")));
            this.styleBrown.BmpButtonForward = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonForward")));
            this.styleBrown.BmpButtonForward2 = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonForward2")));
            this.styleBrown.BmpButtonOnOff = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonOnOff")));
            this.styleBrown.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonOnOff2")));
            this.styleBrown.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonOnOffDis")));
            this.styleBrown.BmpButtonSize = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpButtonSize")));
            this.styleBrown.BmpCaption = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.BmpCaption")));
            this.styleBrown.ColorActiveBack = System.Drawing.Color.Khaki;
            this.styleBrown.ColorActiveBorder = System.Drawing.Color.FromArgb(230, 220, 128);
            this.styleBrown.ColorActiveCaption = System.Drawing.Color.DarkGoldenrod;
            this.styleBrown.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleBrown.ColorActiveForm = System.Drawing.Color.PaleGoldenrod;
            this.styleBrown.ColorActiveFormBorder = System.Drawing.Color.Yellow;
            this.styleBrown.ColorActiveText = System.Drawing.Color.SaddleBrown;
            this.styleBrown.ColorAlternateBack = System.Drawing.Color.DarkKhaki;
            this.styleBrown.ColorAltHeaderBack = System.Drawing.Color.Orange;
            this.styleBrown.ColorComment = System.Drawing.Color.Firebrick;
            this.styleBrown.ColorCommentSelect = System.Drawing.Color.LightCoral;
            this.styleBrown.ColorEditBack = System.Drawing.Color.Beige;
            this.styleBrown.ColorEditText = System.Drawing.Color.FromArgb(100, 50, 15);
            this.styleBrown.ColorGraphBack = System.Drawing.Color.Wheat;
            this.styleBrown.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleBrown.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleBrown.ColorGraphThread = System.Drawing.Color.Fuchsia;
            this.styleBrown.ColorGraphX = System.Drawing.Color.OrangeRed;
            this.styleBrown.ColorGraphY = System.Drawing.Color.YellowGreen;
            this.styleBrown.ColorGraphZ = System.Drawing.Color.HotPink;
            this.styleBrown.ColorHeaderBack = System.Drawing.Color.BurlyWood;
            this.styleBrown.ColorHeaderBorder = System.Drawing.Color.Chocolate;
            this.styleBrown.ColorHeaderText = System.Drawing.Color.PapayaWhip;
            this.styleBrown.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleBrown.ColorInactiveBorder = System.Drawing.Color.Silver;
            this.styleBrown.ColorInactiveCaption = System.Drawing.Color.Silver;
            this.styleBrown.ColorInactiveCaptionText = System.Drawing.Color.Gray;
            this.styleBrown.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleBrown.ColorMenuBack = this.styleBrown.ColorActiveBack;
            this.styleBrown.ColorMenuBorder = this.styleBrown.ColorActiveBorder;
            this.styleBrown.ColorMenuFore = this.styleBrown.ColorActiveText;
            this.styleBrown.ColorMenuSelect = System.Drawing.Color.Firebrick;
            this.styleBrown.ColorSelectedBack = System.Drawing.Color.LightPink;
            this.styleBrown.ColorSelectedText = System.Drawing.Color.Firebrick;
            this.styleBrown.ColorSideBack = this.styleBrown.ColorActiveForm;
            this.styleBrown.ColorSideBorder = this.styleBrown.ColorActiveBorder;
            this.styleBrown.ColorSideButtonBack = this.styleBrown.ColorActiveBack;
            this.styleBrown.ColorSideButtonSel = this.styleBrown.ColorSelectedBack;
            this.styleBrown.ColorSideButtonFore = System.Drawing.Color.SaddleBrown;
            this.styleBrown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleBrown.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8f);
            this.styleBrown.KeyBackSpButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyBackSpButton")));
            this.styleBrown.KeyDownButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyDownButton")));
            this.styleBrown.KeyEnterButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyEnterButton")));
            this.styleBrown.KeyLeftButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyLeftButton")));
            this.styleBrown.KeyRightButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyRightButton")));
            this.styleBrown.KeyShiftButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyShiftButton")));
            this.styleBrown.KeyShiftDpButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyShiftDpButton")));
            this.styleBrown.KeyUpButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyUpButton")));
            this.styleBrown.KeyTabButton = ((System.Drawing.Bitmap)(c.GetObject("styleBrown.KeyTabButton")));
            this.styleBrown.Location = new System.Drawing.Point(0, 0);
            this.styleBrown.Name = "styleBrown";
            this.styleBrown.Size = new System.Drawing.Size(508, 310);
            this.styleBrown.TabIndex = 62;
            this.styleBrown.Text = "styleBrown";
            // 
            // Blue
            // 
            this.Blue.BackColor = System.Drawing.Color.Silver;
            this.Blue.Controls.Add(this.styleBlue);
            this.Blue.Location = new System.Drawing.Point(4, 25);
            this.Blue.Name = "Blue";
            this.Blue.Size = new System.Drawing.Size(504, 310);
            this.Blue.Text = "Blue";
            // 
            // styleBlue
            // 
            this.styleBlue.BackColor = System.Drawing.Color.Gainsboro;
            this.styleBlue.BmpButtonBack = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonBack")));
            this.styleBlue.BmpButtonBack2 = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonBack2")));
            this.styleBlue.BmpButtonClose = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonClose")));
            this.styleBlue.BmpButtonDis = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonDis")));
            this.styleBlue.BmpButtonEn = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonEn")));
            this.styleBlue.BmpButtonEnDis = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonEnDis")));
            this.styleBlue.BmpButtonEnter = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonEnter")));
            this.styleBlue.BmpButtonEnterH = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonEnterH")));
            this.styleBlue.BmpButtonEsc = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonEsc")));
            this.styleBlue.BmpButtonForward = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonForward")));
            this.styleBlue.BmpButtonForward2 = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonForward2")));
            this.styleBlue.BmpButtonOnOff = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonOnOff")));
            this.styleBlue.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonOnOff2")));
            this.styleBlue.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonOnOffDis")));
            this.styleBlue.BmpButtonSize = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpButtonSize")));
            this.styleBlue.BmpCaption = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.BmpCaption")));
            this.styleBlue.ColorActiveBack = System.Drawing.Color.PowderBlue;
            this.styleBlue.ColorActiveBorder = System.Drawing.Color.FromArgb(128, 255, 255);
            this.styleBlue.ColorActiveCaption = System.Drawing.Color.SteelBlue;
            this.styleBlue.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleBlue.ColorActiveForm = System.Drawing.Color.LightCyan;
            this.styleBlue.ColorActiveFormBorder = System.Drawing.Color.Cyan;
            this.styleBlue.ColorActiveText = System.Drawing.Color.Navy;
            this.styleBlue.ColorAlternateBack = System.Drawing.Color.SkyBlue;
            this.styleBlue.ColorAltHeaderBack = System.Drawing.Color.DodgerBlue;
            this.styleBlue.ColorComment = System.Drawing.Color.Green;
            this.styleBlue.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleBlue.ColorEditBack = System.Drawing.Color.White;
            this.styleBlue.ColorEditText = System.Drawing.Color.Black;
            this.styleBlue.ColorGraphBack = System.Drawing.Color.LightBlue;
            this.styleBlue.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleBlue.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleBlue.ColorGraphThread = System.Drawing.Color.Yellow;
            this.styleBlue.ColorGraphX = System.Drawing.Color.Magenta;
            this.styleBlue.ColorGraphY = System.Drawing.Color.LimeGreen;
            this.styleBlue.ColorGraphZ = System.Drawing.Color.MediumPurple;
            this.styleBlue.ColorHeaderBack = System.Drawing.Color.DeepSkyBlue;
            this.styleBlue.ColorHeaderBorder = System.Drawing.Color.RoyalBlue;
            this.styleBlue.ColorHeaderText = System.Drawing.Color.Navy;
            this.styleBlue.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleBlue.ColorInactiveBorder = System.Drawing.Color.Silver;
            this.styleBlue.ColorInactiveCaption = System.Drawing.Color.Silver;
            this.styleBlue.ColorInactiveCaptionText = System.Drawing.Color.Gray;
            this.styleBlue.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleBlue.ColorMenuBack = this.styleBlue.ColorActiveBack;
            this.styleBlue.ColorMenuBorder = this.styleBlue.ColorActiveBorder;
            this.styleBlue.ColorMenuFore = this.styleBlue.ColorActiveText;
            this.styleBlue.ColorMenuSelect = System.Drawing.Color.White;
            this.styleBlue.ColorSelectedBack = System.Drawing.Color.SteelBlue;
            this.styleBlue.ColorSelectedText = System.Drawing.Color.White;
            this.styleBlue.ColorSideBack = this.styleBlue.ColorActiveForm;
            this.styleBlue.ColorSideBorder = this.styleBlue.ColorActiveBorder;
            this.styleBlue.ColorSideButtonBack = this.styleBlue.ColorActiveBack;
            this.styleBlue.ColorSideButtonSel = this.styleBlue.ColorSelectedBack;
            this.styleBlue.ColorSideButtonFore = System.Drawing.Color.Navy;
            this.styleBlue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleBlue.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8f);
            this.styleBlue.KeyBackSpButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyBackSpButton")));
            this.styleBlue.KeyDownButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyDownButton")));
            this.styleBlue.KeyEnterButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyEnterButton")));
            this.styleBlue.KeyLeftButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyLeftButton")));
            this.styleBlue.KeyRightButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyRightButton")));
            this.styleBlue.KeyShiftButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyShiftButton")));
            this.styleBlue.KeyShiftDpButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyShiftDpButton")));
            this.styleBlue.KeyUpButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyUpButton")));
            this.styleBlue.KeyTabButton = ((System.Drawing.Bitmap)(c.GetObject("styleBlue.KeyTabButton")));
            this.styleBlue.Location = new System.Drawing.Point(0, 0);
            this.styleBlue.Name = "styleBlue";
            this.styleBlue.Size = new System.Drawing.Size(508, 310);
            this.styleBlue.TabIndex = 63;
            this.styleBlue.Text = "style1";
            // 
            // Gray
            // 
            this.Gray.BackColor = System.Drawing.Color.Silver;
            this.Gray.Controls.Add(this.styleGray);
            this.Gray.Location = new System.Drawing.Point(4, 25);
            this.Gray.Name = "Gray";
            this.Gray.Size = new System.Drawing.Size(504, 310);
            this.Gray.Text = "Gray";
            // 
            // styleGray
            // 
            this.styleGray.BackColor = System.Drawing.Color.Gainsboro;
            this.styleGray.BmpButtonBack = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonBack")));
            this.styleGray.BmpButtonBack2 = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonBack2")));
            this.styleGray.BmpButtonClose = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonClose")));
            this.styleGray.BmpButtonDis = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonDis")));
            this.styleGray.BmpButtonEn = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEn")));
            this.styleGray.BmpButtonEnDis = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEnDis")));
            this.styleGray.BmpButtonEnter = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEnter")));
            this.styleGray.BmpButtonEnterH = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEnterH")));
            this.styleGray.BmpButtonEsc = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEsc")));
            this.styleGray.BmpButtonForward = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonForward")));
            this.styleGray.BmpButtonForward2 = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonForward2")));
            this.styleGray.BmpButtonOnOff = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonOnOff")));
            this.styleGray.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonOnOff2")));
            this.styleGray.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonOnOffDis")));
            this.styleGray.BmpButtonSize = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonSize")));
            this.styleGray.BmpCaption = null;
            this.styleGray.ColorActiveBack = System.Drawing.Color.Gainsboro;
            this.styleGray.ColorActiveBorder = System.Drawing.Color.FromArgb(230, 230, 230);
            this.styleGray.ColorActiveCaption = System.Drawing.Color.Blue;
            this.styleGray.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleGray.ColorActiveForm = System.Drawing.Color.WhiteSmoke;
            this.styleGray.ColorActiveFormBorder = System.Drawing.Color.Cyan;
            this.styleGray.ColorActiveText = System.Drawing.Color.Black;
            this.styleGray.ColorAlternateBack = System.Drawing.Color.LightGray;
            this.styleGray.ColorAltHeaderBack = System.Drawing.Color.DarkGray;
            this.styleGray.ColorComment = System.Drawing.Color.Green;
            this.styleGray.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleGray.ColorEditBack = System.Drawing.Color.White;
            this.styleGray.ColorEditText = System.Drawing.Color.DarkBlue;
            this.styleGray.ColorGraphBack = System.Drawing.Color.WhiteSmoke;
            this.styleGray.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleGray.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleGray.ColorGraphThread = System.Drawing.Color.Gold;
            this.styleGray.ColorGraphX = System.Drawing.Color.Red;
            this.styleGray.ColorGraphY = System.Drawing.Color.Green;
            this.styleGray.ColorGraphZ = System.Drawing.Color.Blue;
            this.styleGray.ColorHeaderBack = System.Drawing.Color.DimGray;
            this.styleGray.ColorHeaderBorder = System.Drawing.Color.Black;
            this.styleGray.ColorHeaderText = System.Drawing.Color.White;
            this.styleGray.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleGray.ColorInactiveBorder = System.Drawing.Color.Silver;
            this.styleGray.ColorInactiveCaption = System.Drawing.Color.LightGray;
            this.styleGray.ColorInactiveCaptionText = System.Drawing.Color.Gray;
            this.styleGray.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleGray.ColorMenuBack = this.styleGray.ColorActiveBack;
            this.styleGray.ColorMenuBorder = this.styleGray.ColorActiveBorder;
            this.styleGray.ColorMenuFore = this.styleGray.ColorActiveText;
            this.styleGray.ColorMenuSelect = System.Drawing.Color.White;
            this.styleGray.ColorSelectedBack = System.Drawing.Color.FromArgb(79, 156, 211);
            this.styleGray.ColorSelectedText = System.Drawing.Color.White;
            this.styleGray.ColorSideBack = this.styleGray.ColorActiveForm;
            this.styleGray.ColorSideBorder = this.styleGray.ColorActiveBorder;
            this.styleGray.ColorSideButtonBack = this.styleGray.ColorActiveBack;
            this.styleGray.ColorSideButtonSel = this.styleGray.ColorSelectedBack;
            this.styleGray.ColorSideButtonFore = System.Drawing.Color.Black;
            this.styleGray.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleGray.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8f);
            this.styleGray.KeyBackSpButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyBackSpButton")));
            this.styleGray.KeyDownButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyDownButton")));
            this.styleGray.KeyEnterButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyEnterButton")));
            this.styleGray.KeyLeftButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyLeftButton")));
            this.styleGray.KeyRightButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyRightButton")));
            this.styleGray.KeyShiftButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyShiftButton")));
            this.styleGray.KeyShiftDpButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyShiftDpButton")));
            this.styleGray.KeyUpButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyUpButton")));
            this.styleGray.KeyTabButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyTabButton")));
            this.styleGray.Location = new System.Drawing.Point(0, 0);
            this.styleGray.Name = "styleGray";
            this.styleGray.Size = new System.Drawing.Size(508, 310);
            this.styleGray.TabIndex = 64;
            this.styleGray.Text = "style1";
            // 
            // SimpleFlat
            // 
            this.SimpleFlat.BackColor = System.Drawing.Color.Silver;
            this.SimpleFlat.Controls.Add(this.styleSimpleFlat);
            this.SimpleFlat.Location = new System.Drawing.Point(4, 25);
            this.SimpleFlat.Name = "SimpleFlat";
            this.SimpleFlat.Size = new System.Drawing.Size(504, 310);
            this.SimpleFlat.Text = "SimpleFlat";
            // 
            // SimpleWhite
            // 
            this.SimpleWhite.BackColor = System.Drawing.Color.Silver;
            this.SimpleWhite.Controls.Add(this.styleSimpleWhite);
            this.SimpleWhite.Location = new System.Drawing.Point(4, 25);
            this.SimpleWhite.Name = "SimpleWhite";
            this.SimpleWhite.Size = new System.Drawing.Size(504, 310);
            this.SimpleWhite.Text = "SimpleFlatWhite";
            // 
            // styleSimpleFlat
            // 
            this.styleSimpleFlat.BackColor = System.Drawing.Color.Gainsboro;
            this.styleSimpleFlat.BmpButtonBack = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonBack")));
            this.styleSimpleFlat.BmpButtonBack2 = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonBack2")));
            this.styleSimpleFlat.BmpButtonClose = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonClose")));
            this.styleSimpleFlat.BmpButtonDis = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonDis")));
            this.styleSimpleFlat.BmpButtonEn = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonEn")));
            this.styleSimpleFlat.BmpButtonEnDis = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonEnDis")));
            this.styleSimpleFlat.BmpButtonEnter = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonEnter")));
            this.styleSimpleFlat.BmpButtonEnterH = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonEnterH")));
            this.styleSimpleFlat.BmpButtonEsc = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonEsc")));
            this.styleSimpleFlat.BmpButtonForward = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonForward")));
            this.styleSimpleFlat.BmpButtonForward2 = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonForward2")));
            this.styleSimpleFlat.BmpButtonOnOff = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonOnOff")));
            this.styleSimpleFlat.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonOnOff2")));
            this.styleSimpleFlat.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonOnOffDis")));
            this.styleSimpleFlat.BmpButtonSize = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonSize")));
            this.styleSimpleFlat.BmpCaption = null;
            this.styleSimpleFlat.ColorActiveBack = System.Drawing.Color.Gainsboro;
            this.styleSimpleFlat.ColorActiveBorder = System.Drawing.Color.FromArgb(138, 133, 140);
            this.styleSimpleFlat.ColorActiveCaption = System.Drawing.Color.FromArgb(119, 77, 140);
            this.styleSimpleFlat.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorActiveForm = System.Drawing.Color.FromArgb(224, 225, 230);
            this.styleSimpleFlat.ColorActiveFormBorder = System.Drawing.Color.FromArgb(117, 77, 140);
            this.styleSimpleFlat.ColorActiveText = System.Drawing.Color.Black;
            this.styleSimpleFlat.ColorAlternateBack = System.Drawing.Color.LightGray;
            this.styleSimpleFlat.ColorAltHeaderBack = System.Drawing.Color.DarkGray;
            this.styleSimpleFlat.ColorComment = System.Drawing.Color.Green;
            this.styleSimpleFlat.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleSimpleFlat.ColorEditBack = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorEditText = System.Drawing.Color.DarkBlue;
            this.styleSimpleFlat.ColorGraphBack = System.Drawing.Color.WhiteSmoke;
            this.styleSimpleFlat.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleSimpleFlat.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleSimpleFlat.ColorGraphThread = System.Drawing.Color.Gold;
            this.styleSimpleFlat.ColorGraphX = System.Drawing.Color.Red;
            this.styleSimpleFlat.ColorGraphY = System.Drawing.Color.Green;
            this.styleSimpleFlat.ColorGraphZ = System.Drawing.Color.Blue;
            this.styleSimpleFlat.ColorHeaderBack = System.Drawing.Color.DimGray;
            this.styleSimpleFlat.ColorHeaderBorder = System.Drawing.Color.Black;
            this.styleSimpleFlat.ColorHeaderText = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleSimpleFlat.ColorInactiveBorder = System.Drawing.Color.FromArgb(163, 158, 165);
            this.styleSimpleFlat.ColorInactiveCaption = System.Drawing.Color.FromArgb(163, 157, 166);
            this.styleSimpleFlat.ColorInactiveCaptionText = System.Drawing.Color.FromArgb(213, 206, 217);
            this.styleSimpleFlat.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleSimpleFlat.ColorMenuBack = System.Drawing.Color.FromArgb(70, 68, 71);
            this.styleSimpleFlat.ColorMenuBorder = System.Drawing.Color.FromArgb(52, 48, 49);
            this.styleSimpleFlat.ColorMenuFore = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorMenuSelect = System.Drawing.Color.FromArgb(255, 245, 140);
            this.styleSimpleFlat.ColorSelectedBack = System.Drawing.Color.FromArgb(97, 92, 90);
            this.styleSimpleFlat.ColorSelectedText = System.Drawing.Color.White;
            this.styleSimpleFlat.ColorSideBack = System.Drawing.Color.FromArgb(50, 48, 51);
            this.styleSimpleFlat.ColorSideBorder = System.Drawing.Color.FromArgb(60, 58, 61);
            this.styleSimpleFlat.ColorSideButtonBack = System.Drawing.Color.FromArgb(70, 68, 71);
            this.styleSimpleFlat.ColorSideButtonSel = System.Drawing.Color.FromArgb(97, 92, 90);
            this.styleSimpleFlat.ColorSideButtonFore = System.Drawing.Color.FromArgb(254, 254, 254);
            this.styleSimpleFlat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleSimpleFlat.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8f);
            this.styleSimpleFlat.KeyBackSpButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyBackSpButton")));
            this.styleSimpleFlat.KeyDownButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyDownButton")));
            this.styleSimpleFlat.KeyEnterButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyEnterButton")));
            this.styleSimpleFlat.KeyLeftButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyLeftButton")));
            this.styleSimpleFlat.KeyRightButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyRightButton")));
            this.styleSimpleFlat.KeyShiftButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyShiftButton")));
            this.styleSimpleFlat.KeyShiftDpButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyShiftDpButton")));
            this.styleSimpleFlat.KeyUpButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyUpButton")));
            this.styleSimpleFlat.KeyTabButton = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.KeyTabButton")));
            this.styleSimpleFlat.Location = new System.Drawing.Point(0, 0);
            this.styleSimpleFlat.Name = "styleSimpleFlat";
            this.styleSimpleFlat.Size = new System.Drawing.Size(508, 310);
            this.styleSimpleFlat.TabIndex = 65;
            this.styleSimpleFlat.Text = "style1";
            this.styleSimpleFlat.StyleFlat = 1;
            // 
            // styleSimpleWhite
            // 
            this.styleSimpleWhite.BackColor = System.Drawing.Color.Gainsboro;
            this.styleSimpleWhite.BmpButtonBack = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonBack")));
            this.styleSimpleWhite.BmpButtonBack2 = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonBack2")));
            this.styleSimpleWhite.BmpButtonClose = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonClose")));
            this.styleSimpleWhite.BmpButtonDis = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonDis")));
            this.styleSimpleWhite.BmpButtonEn = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonEn")));
            this.styleSimpleWhite.BmpButtonEnDis = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonEnDis")));
            this.styleSimpleWhite.BmpButtonEnter = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEnter")));
            this.styleSimpleWhite.BmpButtonEnterH = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEnterH")));
            this.styleSimpleWhite.BmpButtonEsc = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonEsc")));
            this.styleSimpleWhite.BmpButtonForward = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonForward")));
            this.styleSimpleWhite.BmpButtonForward2 = ((System.Drawing.Bitmap)(c.GetObject("styleGray.BmpButtonForward2")));
            this.styleSimpleWhite.BmpButtonOnOff = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleWhite.BmpButtonOnOff")));
            this.styleSimpleWhite.BmpButtonOnOff2 = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleWhite.BmpButtonOnOff2")));
            this.styleSimpleWhite.BmpButtonOnOffDis = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleWhite.BmpButtonOnOffDis")));
            this.styleSimpleWhite.BmpButtonSize = ((System.Drawing.Bitmap)(c.GetObject("styleSimpleFlat.BmpButtonSize")));
            this.styleSimpleWhite.BmpCaption = null;
            this.styleSimpleWhite.ColorActiveBack = System.Drawing.Color.Gainsboro;
            this.styleSimpleWhite.ColorActiveBorder = System.Drawing.Color.FromArgb(135, 70, 164);
            this.styleSimpleWhite.ColorActiveCaption = System.Drawing.Color.FromArgb(116, 77, 140);
            this.styleSimpleWhite.ColorActiveCaptionText = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorActiveForm = System.Drawing.Color.FromArgb(239, 240, 242);
            this.styleSimpleWhite.ColorActiveFormBorder = System.Drawing.Color.FromArgb(117, 77, 140);
            this.styleSimpleWhite.ColorActiveText = System.Drawing.Color.Black;
            this.styleSimpleWhite.ColorAlternateBack = System.Drawing.Color.LightGray;
            this.styleSimpleWhite.ColorAltHeaderBack = System.Drawing.Color.DarkGray;
            this.styleSimpleWhite.ColorComment = System.Drawing.Color.Green;
            this.styleSimpleWhite.ColorCommentSelect = System.Drawing.Color.LightGreen;
            this.styleSimpleWhite.ColorEditBack = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorEditText = System.Drawing.Color.DarkBlue;
            this.styleSimpleWhite.ColorGraphBack = System.Drawing.Color.WhiteSmoke;
            this.styleSimpleWhite.ColorGraphNorm = System.Drawing.Color.Green;
            this.styleSimpleWhite.ColorGraphRapid = System.Drawing.Color.Red;
            this.styleSimpleWhite.ColorGraphThread = System.Drawing.Color.Gold;
            this.styleSimpleWhite.ColorGraphX = System.Drawing.Color.Red;
            this.styleSimpleWhite.ColorGraphY = System.Drawing.Color.Green;
            this.styleSimpleWhite.ColorGraphZ = System.Drawing.Color.Blue;
            this.styleSimpleWhite.ColorHeaderBack = System.Drawing.Color.DimGray;
            this.styleSimpleWhite.ColorHeaderBorder = System.Drawing.Color.Black;
            this.styleSimpleWhite.ColorHeaderText = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorInactiveBack = System.Drawing.Color.Silver;
            this.styleSimpleWhite.ColorInactiveBorder = System.Drawing.Color.FromArgb(163, 158, 165);
            this.styleSimpleWhite.ColorInactiveCaption = System.Drawing.Color.FromArgb(163, 157, 166);
            this.styleSimpleWhite.ColorInactiveCaptionText = System.Drawing.Color.FromArgb(213, 206, 217);
            this.styleSimpleWhite.ColorInactiveText = System.Drawing.Color.Gray;
            this.styleSimpleWhite.ColorMenuBack = System.Drawing.Color.FromArgb(247, 247, 247);
            this.styleSimpleWhite.ColorMenuBorder = System.Drawing.Color.FromArgb(189, 193, 196);
            this.styleSimpleWhite.ColorMenuFore = System.Drawing.Color.Black;
            this.styleSimpleWhite.ColorMenuSelect = System.Drawing.Color.FromArgb(55, 50, 50);
            this.styleSimpleWhite.ColorSelectedBack = System.Drawing.Color.FromArgb(210, 192, 216);
            this.styleSimpleWhite.ColorSelectedText = System.Drawing.Color.White;
            this.styleSimpleWhite.ColorSideBack = System.Drawing.Color.FromArgb(239, 240, 242);
            this.styleSimpleWhite.ColorSideBorder = System.Drawing.Color.FromArgb(229, 230, 232);
            this.styleSimpleWhite.ColorSideButtonBack = System.Drawing.Color.FromArgb(246, 246, 246);
            this.styleSimpleWhite.ColorSideButtonSel = System.Drawing.Color.FromArgb(226, 216, 213);
            this.styleSimpleWhite.ColorSideButtonFore = System.Drawing.Color.FromArgb(69, 69, 69);
            this.styleSimpleWhite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleSimpleWhite.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8f);
            this.styleSimpleWhite.KeyBackSpButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyBackSpButton")));
            this.styleSimpleWhite.KeyDownButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyDownButton")));
            this.styleSimpleWhite.KeyEnterButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyEnterButton")));
            this.styleSimpleWhite.KeyLeftButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyLeftButton")));
            this.styleSimpleWhite.KeyRightButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyRightButton")));
            this.styleSimpleWhite.KeyShiftButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyShiftButton")));
            this.styleSimpleWhite.KeyShiftDpButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyShiftDpButton")));
            this.styleSimpleWhite.KeyUpButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyUpButton")));
            this.styleSimpleWhite.KeyTabButton = ((System.Drawing.Bitmap)(c.GetObject("styleGray.KeyTabButton")));
            this.styleSimpleWhite.Location = new System.Drawing.Point(0, 0);
            this.styleSimpleWhite.Name = "styleSimpleWhite";
            this.styleSimpleWhite.Size = new System.Drawing.Size(508, 310);
            this.styleSimpleWhite.TabIndex = 66;
            this.styleSimpleWhite.Text = "style2";
            this.styleSimpleWhite.StyleFlat = 2;
            // 
            // SettingsPage
            // 
            this.SettingsPage.Controls.Add(this.panelKeyb);
            this.SettingsPage.Controls.Add(this.panelMouse);
            this.SettingsPage.Controls.Add(this.btnCancel);
            this.SettingsPage.Controls.Add(this.btnApply);
            this.SettingsPage.Controls.Add(this.panelMOP);
            this.SettingsPage.Location = new System.Drawing.Point(4, 30);
            this.SettingsPage.Name = "SettingsPage";
            this.SettingsPage.Size = new System.Drawing.Size(512, 334);
            this.SettingsPage.Text = "Keyboard";
            // 
            // panelKeyb
            // 
            this.panelKeyb.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelKeyb.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelKeyb.Controls.Add(this.checkBoxAutoKb);
            this.panelKeyb.Controls.Add(this.labelmax);
            this.panelKeyb.Controls.Add(this.checkBoxErrorSound);
            this.panelKeyb.Controls.Add(this.label5);
            this.panelKeyb.Controls.Add(this.labelKey1);
            this.panelKeyb.Controls.Add(this.checkBoxBeepUsb);
            this.panelKeyb.Controls.Add(this.trackErrorSound);
            this.panelKeyb.Controls.Add(this.labelKey);
            this.panelKeyb.Location = new System.Drawing.Point(2, 2);
            this.panelKeyb.Name = "panelKeyb";
            this.panelKeyb.Size = new System.Drawing.Size(506, 98);
            // 
            // panelMouse
            // 
            this.panelMouse.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelMouse.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelMouse.Controls.Add(this.textBoxDclickTime);
            this.panelMouse.Controls.Add(this.labelDclickTime);
            this.panelMouse.Controls.Add(this.labelMouse);
            this.panelMouse.Location = new System.Drawing.Point(2, 101);
            this.panelMouse.Name = "panelMouse";
            this.panelMouse.Size = new System.Drawing.Size(506, 44);
            // 
            // labelKey
            // 
            this.labelKey.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelKey.Location = new System.Drawing.Point(2, 2);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(501, 20);
            this.labelKey.Text = "Keyboard";
            // 
            // checkBoxAutoKb
            // 
            this.checkBoxAutoKb.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxAutoKb.Location = new System.Drawing.Point(6, 20);
            this.checkBoxAutoKb.Name = "checkBoxAutoKb";
            this.checkBoxAutoKb.Size = new System.Drawing.Size(160, 26);
            this.checkBoxAutoKb.TabIndex = 10;
            this.checkBoxAutoKb.Text = "Auto keyboard";
            this.checkBoxAutoKb.CheckStateChanged += this.checkBoxAutoKb_CheckStateChanged;
            // 
            // labelmax
            // 
            this.labelmax.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelmax.Location = new System.Drawing.Point(450, 48);
            this.labelmax.Name = "labelmax";
            this.labelmax.Size = new System.Drawing.Size(50, 25);
            this.labelmax.Text = "Max";
            // 
            // trackErrorSound
            // 
            this.trackErrorSound.Location = new System.Drawing.Point(200, 36);
            this.trackErrorSound.Name = "trackErrorSound";
            this.trackErrorSound.Size = new System.Drawing.Size(250, 40);
            this.trackErrorSound.TabIndex = 3;
            this.trackErrorSound.Maximum = 65535;
            this.trackErrorSound.TickFrequency = 1000;
            this.trackErrorSound.ValueChanged += this.trackErrorSound_ValueChanged;
            // 
            // checkBoxErrorSound
            // 
            this.checkBoxErrorSound.Checked = true;
            this.checkBoxErrorSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxErrorSound.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxErrorSound.Location = new System.Drawing.Point(208, 20);
            this.checkBoxErrorSound.Name = "checkBoxErrorSound";
            this.checkBoxErrorSound.Size = new System.Drawing.Size(160, 21);
            this.checkBoxErrorSound.TabIndex = 1;
            this.checkBoxErrorSound.Text = "Enable Error Beep";
            this.checkBoxErrorSound.CheckStateChanged += this.checkBoxErrorSound_CheckStateChanged;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.label5.Location = new System.Drawing.Point(2, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(198, 20);
            this.label5.Text = "Error message sound:";
            // 
            // btnCancel
            // 
            this.btnCancel.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel.BorderRounded = true;
            this.btnCancel.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCancel.ButtonImage = null;
            this.btnCancel.ButtonSecondImage = null;
            this.btnCancel.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCancel.Location = new System.Drawing.Point(435, 280);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCancel.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCancel.Size = new System.Drawing.Size(75, 52);
            this.btnCancel.StayDown = false;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TransparentImage = false;
            this.btnCancel.Click += this.btnCancel_Click;
            // 
            // btnApply
            // 
            this.btnApply.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnApply.BorderRounded = true;
            this.btnApply.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnApply.ButtonImage = null;
            this.btnApply.ButtonSecondImage = null;
            this.btnApply.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnApply.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnApply.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnApply.Location = new System.Drawing.Point(435, 198);
            this.btnApply.Name = "btnApply";
            this.btnApply.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnApply.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnApply.Size = new System.Drawing.Size(75, 76);
            this.btnApply.StayDown = false;
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Ok";
            this.btnApply.TransparentImage = false;
            this.btnApply.Click += this.btnApply_Click;
            // 
            // panelMOP
            // 
            this.panelMOP.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelMOP.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelMOP.Controls.Add(this.btnSelInactive);
            this.panelMOP.Controls.Add(this.checkBoxSound);
            this.panelMOP.Controls.Add(this.checkBoxLogButtons);
            this.panelMOP.Controls.Add(this.checkBoxPlcNoChangeColor);
            this.panelMOP.Controls.Add(this.panel4);
            this.panelMOP.Controls.Add(this.panel3);
            this.panelMOP.Controls.Add(this.panel2);
            this.panelMOP.Controls.Add(this.panel1);
            this.panelMOP.Controls.Add(this.labelMOP);
            this.panelMOP.Location = new System.Drawing.Point(2, 146);
            this.panelMOP.Name = "panelMOP";
            this.panelMOP.Size = new System.Drawing.Size(430, 185);
            // 
            // btnSelInactive
            // 
            this.btnSelInactive.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnSelInactive.BorderRounded = true;
            this.btnSelInactive.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnSelInactive.ButtonImage = null;
            this.btnSelInactive.ButtonSecondImage = null;
            this.btnSelInactive.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10f, TelmeDor.Config.FontStyleText);
            this.btnSelInactive.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSelInactive.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnSelInactive.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnSelInactive.Location = new System.Drawing.Point(12, 28);
            this.btnSelInactive.Name = "btnSelInactive";
            this.btnSelInactive.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnSelInactive.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnSelInactive.Size = new System.Drawing.Size(405, 50);
            this.btnSelInactive.StayDown = false;
            this.btnSelInactive.TabIndex = 17;
            this.btnSelInactive.Text = "Select Active/Inactive buttons (Software)";
            this.btnSelInactive.TransparentImage = false;
            this.btnSelInactive.Click += this.btnSelInactive_Click;
            // 
            // checkBoxSound
            // 
            this.checkBoxSound.Checked = true;
            this.checkBoxSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSound.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 9.5f, TelmeDor.Config.FontStyleText);
            this.checkBoxSound.Location = new System.Drawing.Point(300, 88);
            this.checkBoxSound.Name = "checkBoxSound";
            this.checkBoxSound.Size = new System.Drawing.Size(118, 30);
            this.checkBoxSound.TabIndex = 1;
            this.checkBoxSound.Text = "Enable Beep";
            this.checkBoxSound.CheckStateChanged += this.checkBoxSound_CheckStateChanged;
            // 
            // checkBoxLogButtons
            // 
            this.checkBoxLogButtons.Checked = true;
            this.checkBoxLogButtons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLogButtons.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 9.5f, TelmeDor.Config.FontStyleText);
            this.checkBoxLogButtons.Location = new System.Drawing.Point(300, 118);
            this.checkBoxLogButtons.Name = "checkBoxLogButtons";
            this.checkBoxLogButtons.Size = new System.Drawing.Size(118, 30);
            this.checkBoxLogButtons.TabIndex = 1;
            this.checkBoxLogButtons.Text = "Enable Logs";
            this.checkBoxLogButtons.CheckStateChanged += this.checkBoxLogButtons_CheckStateChanged;
            // 
            // checkBoxPlcNoChangeColor
            // 
            this.checkBoxPlcNoChangeColor.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 9f, TelmeDor.Config.FontStyleText);
            this.checkBoxPlcNoChangeColor.Location = new System.Drawing.Point(300, 148);
            this.checkBoxPlcNoChangeColor.Name = "checkBoxPlcNoChangeColor";
            this.checkBoxPlcNoChangeColor.Size = new System.Drawing.Size(129, 30);
            this.checkBoxPlcNoChangeColor.TabIndex = 9;
            this.checkBoxPlcNoChangeColor.Text = "No color changes";
            this.checkBoxPlcNoChangeColor.CheckStateChanged += this.checkBoxPlcNoChangeColor_CheckStateChanged;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.labelPanel4);
            this.panel4.Controls.Add(this.radioHw4);
            this.panel4.Controls.Add(this.radioSw4);
            this.panel4.Location = new System.Drawing.Point(2, 160);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(424, 24);
            // 
            // labelPanel4
            // 
            this.labelPanel4.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelPanel4.Location = new System.Drawing.Point(2, 2);
            this.labelPanel4.Name = "labelPanel4";
            this.labelPanel4.Size = new System.Drawing.Size(80, 20);
            this.labelPanel4.Text = "Panel4:";
            // 
            // radioHw4
            // 
            this.radioHw4.Checked = true;
            this.radioHw4.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioHw4.Location = new System.Drawing.Point(100, 2);
            this.radioHw4.Name = "radioHw4";
            this.radioHw4.Size = new System.Drawing.Size(100, 21);
            this.radioHw4.TabIndex = 15;
            this.radioHw4.Text = "Hardware";
            // 
            // radioSw4
            // 
            this.radioSw4.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioSw4.Location = new System.Drawing.Point(210, 2);
            this.radioSw4.Name = "radioSw4";
            this.radioSw4.Size = new System.Drawing.Size(100, 21);
            this.radioSw4.TabIndex = 16;
            this.radioSw4.TabStop = false;
            this.radioSw4.Text = "Software";
            this.radioSw4.CheckedChanged += this.radioSw4_CheckedChanged;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labelPanel3);
            this.panel3.Controls.Add(this.radioHw3);
            this.panel3.Controls.Add(this.radioSw3);
            this.panel3.Location = new System.Drawing.Point(2, 135);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(424, 24);
            // 
            // labelPanel3
            // 
            this.labelPanel3.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelPanel3.Location = new System.Drawing.Point(2, 2);
            this.labelPanel3.Name = "labelPanel3";
            this.labelPanel3.Size = new System.Drawing.Size(80, 20);
            this.labelPanel3.Text = "Panel3:";
            // 
            // radioHw3
            // 
            this.radioHw3.Checked = true;
            this.radioHw3.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioHw3.Location = new System.Drawing.Point(100, 2);
            this.radioHw3.Name = "radioHw3";
            this.radioHw3.Size = new System.Drawing.Size(100, 21);
            this.radioHw3.TabIndex = 11;
            this.radioHw3.Text = "Hardware";
            // 
            // radioSw3
            // 
            this.radioSw3.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioSw3.Location = new System.Drawing.Point(210, 2);
            this.radioSw3.Name = "radioSw3";
            this.radioSw3.Size = new System.Drawing.Size(100, 21);
            this.radioSw3.TabIndex = 12;
            this.radioSw3.TabStop = false;
            this.radioSw3.Text = "Software";
            this.radioSw3.CheckedChanged += this.radioSw3_CheckedChanged;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioSw2);
            this.panel2.Controls.Add(this.radioHw2);
            this.panel2.Controls.Add(this.labelPanel2);
            this.panel2.Location = new System.Drawing.Point(2, 110);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(424, 24);
            // 
            // radioSw2
            // 
            this.radioSw2.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioSw2.Location = new System.Drawing.Point(210, 2);
            this.radioSw2.Name = "radioSw2";
            this.radioSw2.Size = new System.Drawing.Size(100, 21);
            this.radioSw2.TabIndex = 8;
            this.radioSw2.TabStop = false;
            this.radioSw2.Text = "Software";
            this.radioSw2.CheckedChanged += this.radioSw2_CheckedChanged;
            // 
            // radioHw2
            // 
            this.radioHw2.Checked = true;
            this.radioHw2.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioHw2.Location = new System.Drawing.Point(100, 2);
            this.radioHw2.Name = "radioHw2";
            this.radioHw2.Size = new System.Drawing.Size(100, 21);
            this.radioHw2.TabIndex = 7;
            this.radioHw2.Text = "Hardware";
            // 
            // labelPanel2
            // 
            this.labelPanel2.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelPanel2.Location = new System.Drawing.Point(2, 2);
            this.labelPanel2.Name = "labelPanel2";
            this.labelPanel2.Size = new System.Drawing.Size(80, 20);
            this.labelPanel2.Text = "Panel2:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioHw1);
            this.panel1.Controls.Add(this.radioSw1);
            this.panel1.Controls.Add(this.labelPanel1);
            this.panel1.Location = new System.Drawing.Point(2, 85);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(424, 24);
            // 
            // radioHw1
            // 
            this.radioHw1.Checked = true;
            this.radioHw1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioHw1.Location = new System.Drawing.Point(100, 2);
            this.radioHw1.Name = "radioHw1";
            this.radioHw1.Size = new System.Drawing.Size(100, 21);
            this.radioHw1.TabIndex = 3;
            this.radioHw1.Text = "Hardware";
            // 
            // radioSw1
            // 
            this.radioSw1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioSw1.Location = new System.Drawing.Point(210, 2);
            this.radioSw1.Name = "radioSw1";
            this.radioSw1.Size = new System.Drawing.Size(100, 21);
            this.radioSw1.TabIndex = 4;
            this.radioSw1.TabStop = false;
            this.radioSw1.Text = "Software";
            this.radioSw1.CheckedChanged += this.radioSw1_CheckedChanged;
            // 
            // labelPanel1
            // 
            this.labelPanel1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelPanel1.Location = new System.Drawing.Point(2, 2);
            this.labelPanel1.Name = "labelPanel1";
            this.labelPanel1.Size = new System.Drawing.Size(80, 20);
            this.labelPanel1.Text = "Panel1:";
            // 
            // labelMOP
            // 
            this.labelMOP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12f, TelmeDor.Config.FontStyleText);
            this.labelMOP.Location = new System.Drawing.Point(2, 2);
            this.labelMOP.Name = "labelMOP";
            this.labelMOP.Size = new System.Drawing.Size(424, 20);
            this.labelMOP.Text = "Machine operator panel";
            // 
            // checkBoxBeepUsb
            // 
            this.checkBoxBeepUsb.Checked = true;
            this.checkBoxBeepUsb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBeepUsb.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxBeepUsb.Location = new System.Drawing.Point(208, 76);
            this.checkBoxBeepUsb.Name = "checkBoxBeepUsb";
            this.checkBoxBeepUsb.Size = new System.Drawing.Size(120, 21);
            this.checkBoxBeepUsb.TabIndex = 8;
            this.checkBoxBeepUsb.Text = "Enable Beep";
            this.checkBoxBeepUsb.CheckStateChanged += this.checkBoxBeepUsb_CheckStateChanged;
            // 
            // comboLang
            // 
            this.comboLang.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.comboLang.Location = new System.Drawing.Point(170, 95);
            this.comboLang.Name = "comboLang";
            this.comboLang.Size = new System.Drawing.Size(255, 30);
            this.comboLang.TabIndex = 5;
            this.comboLang.SelectedIndexChanged += this.comboLang_SelectedIndexChanged;
            // 
            // labelLang
            // 
            this.labelLang.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelLang.Location = new System.Drawing.Point(2, 100);
            this.labelLang.Name = "labelLang";
            this.labelLang.Size = new System.Drawing.Size(200, 20);
            this.labelLang.Text = "USB keyboard:";
            // 
            // labelDclickTime
            // 
            this.labelDclickTime.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelDclickTime.Location = new System.Drawing.Point(2, 22);
            this.labelDclickTime.Name = "labelDclickTime";
            this.labelDclickTime.Size = new System.Drawing.Size(200, 20);
            this.labelDclickTime.Text = "Doubleclick time:";
            // 
            // textBoxDclickTime
            // 
            this.textBoxDclickTime.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxDclickTime.Location = new System.Drawing.Point(208, 18);
            this.textBoxDclickTime.Name = "textBoxDclickTime";
            this.textBoxDclickTime.Size = new System.Drawing.Size(80, 22);
            this.textBoxDclickTime.Text = "-";
            // 
            // labelMouse
            // 
            this.labelMouse.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelMouse.Location = new System.Drawing.Point(2, 1);
            this.labelMouse.Name = "labelMouse";
            this.labelMouse.Size = new System.Drawing.Size(501, 20);
            this.labelMouse.Text = "Mouse";
            // 
            // labelKey1
            // 
            this.labelKey1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelKey1.Location = new System.Drawing.Point(2, 77);
            this.labelKey1.Name = "labelKey1";
            this.labelKey1.Size = new System.Drawing.Size(200, 20);
            this.labelKey1.Text = "USB keyboard:";
            // 
            // DisplayPage
            // 
            this.DisplayPage.Controls.Add(this.panelCal);
            this.DisplayPage.Controls.Add(this.panelScreen);
            this.DisplayPage.Controls.Add(this.btnCancel1);
            this.DisplayPage.Controls.Add(this.btnDispl);
            this.DisplayPage.Controls.Add(this.panelRes);
            this.DisplayPage.Location = new System.Drawing.Point(4, 30);
            this.DisplayPage.Name = "DisplayPage";
            this.DisplayPage.Size = new System.Drawing.Size(512, 334);
            this.DisplayPage.Text = "Display";
            // 
            // panelHelp
            // 
            this.panelHelp.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelHelp.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelHelp.Controls.Add(this.comboHelp);
            this.panelHelp.Controls.Add(this.labelHelp);
            this.panelHelp.Location = new System.Drawing.Point(0, 46);
            this.panelHelp.Name = "panelHelp";
            this.panelHelp.Size = new System.Drawing.Size(506, 46);
            // 
            // comboHelp
            // 
            this.comboHelp.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.comboHelp.Location = new System.Drawing.Point(170, 5);
            this.comboHelp.Name = "comboHelp";
            this.comboHelp.Size = new System.Drawing.Size(330, 30);
            this.comboHelp.TabIndex = 1;
            this.comboHelp.SelectedIndexChanged += this.comboHelp_SelectedIndexChanged;
            // 
            // labelHelp
            // 
            this.labelHelp.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelHelp.Location = new System.Drawing.Point(2, 10);
            this.labelHelp.Name = "labelHelp";
            this.labelHelp.Size = new System.Drawing.Size(193, 22);
            this.labelHelp.Text = "Help language:";
            // 
            // panelCal
            // 
            this.panelCal.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelCal.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelCal.Controls.Add(this.btnCal);
            this.panelCal.Controls.Add(this.comboCalib);
            this.panelCal.Location = new System.Drawing.Point(2, 170);
            this.panelCal.Name = "panelCal";
            this.panelCal.Size = new System.Drawing.Size(430, 46);
            // 
            // btnCal
            // 
            this.btnCal.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCal.BorderRounded = true;
            this.btnCal.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCal.ButtonImage = null;
            this.btnCal.ButtonSecondImage = null;
            this.btnCal.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.btnCal.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCal.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCal.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCal.Location = new System.Drawing.Point(233, 4);
            this.btnCal.Name = "btnCal";
            this.btnCal.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCal.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCal.Size = new System.Drawing.Size(190, 38);
            this.btnCal.StayDown = false;
            this.btnCal.TabIndex = 16;
            this.btnCal.Text = "Touch Calibration";
            this.btnCal.TransparentImage = false;
            this.btnCal.Click += this.btnCal_Click;
            // 
            // comboCalib
            // 
            this.comboCalib.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 11, TelmeDor.Config.FontStyleText);
            this.comboCalib.Items.Add("Type1 (touchkit.exe)");
            this.comboCalib.Items.Add("Type2 (tbcalib.exe)");
            this.comboCalib.Location = new System.Drawing.Point(3, 4);
            this.comboCalib.Name = "comboCalib";
            this.comboCalib.Size = new System.Drawing.Size(224, 30);
            this.comboCalib.TabIndex = 17;
            this.comboCalib.SelectedIndexChanged += this.comboCalib_SelectedIndexChanged;
            // 
            // panelScreen
            // 
            this.panelScreen.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelScreen.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelScreen.Controls.Add(this.checkBoxFreezSaved);
            this.panelScreen.Controls.Add(this.checkBoxFreezeAll);
            this.panelScreen.Controls.Add(this.checkBoxPosPlus);
            this.panelScreen.Controls.Add(this.checkBoxPosSign);
            this.panelScreen.Controls.Add(this.panelXmlIcons);
            this.panelScreen.Controls.Add(this.checkBoxLeft);
            this.panelScreen.Controls.Add(this.checkBoxPlcButtonInverse);
            this.panelScreen.Controls.Add(this.checkBoxOpenWin);
            this.panelScreen.Controls.Add(this.panelDirIcons);
            this.panelScreen.Controls.Add(this.labelVis);
            this.panelScreen.Location = new System.Drawing.Point(2, 2);
            this.panelScreen.Name = "panelScreen";
            this.panelScreen.Size = new System.Drawing.Size(506, 166);
            // 
            // panelDirIcons
            // 
            this.panelDirIcons.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelDirIcons.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelDirIcons.Controls.Add(this.labelDirDrives);
            this.panelDirIcons.Controls.Add(this.checkBoxVisDrives);
            this.panelDirIcons.Location = new System.Drawing.Point(1, 88);
            this.panelDirIcons.Name = "panelDirIcons";
            this.panelDirIcons.Size = new System.Drawing.Size(504, 26);
            // 
            // panelXmlIcons
            // 
            this.panelXmlIcons.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelXmlIcons.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelXmlIcons.Controls.Add(this.labelXmlIcons);
            this.panelXmlIcons.Controls.Add(this.radioXmlBig);
            this.panelXmlIcons.Controls.Add(this.radioXmlSmall);
            this.panelXmlIcons.Location = new System.Drawing.Point(1, 113);
            this.panelXmlIcons.Name = "panelXmlIcons";
            this.panelXmlIcons.Size = new System.Drawing.Size(504, 26);
            // 
            // labelIcons
            // 
            this.labelIcons.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelIcons.Location = new System.Drawing.Point(2, 4);
            this.labelIcons.Name = "labelIcons";
            this.labelIcons.Size = new System.Drawing.Size(130, 20);
            this.labelIcons.Text = "Directory icons:";
            // 
            // labelDirDrives
            // 
            this.labelDirDrives.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelDirDrives.Location = new System.Drawing.Point(2, 4);
            this.labelDirDrives.Name = "labelDirDrives";
            this.labelDirDrives.Size = new System.Drawing.Size(130, 20);
            this.labelDirDrives.Text = "Directory:";
            // 
            // labelXmlIcons
            // 
            this.labelXmlIcons.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelXmlIcons.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelXmlIcons.Location = new System.Drawing.Point(2, 3);
            this.labelXmlIcons.Name = "labelXmlIcons";
            this.labelXmlIcons.Size = new System.Drawing.Size(130, 20);
            this.labelXmlIcons.Text = "Xml icons:";
            // 
            // radioXmlBig
            // 
            this.radioXmlBig.Checked = false;
            this.radioXmlBig.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioXmlBig.Location = new System.Drawing.Point(140, 3);
            this.radioXmlBig.Name = "radioXmlBig";
            this.radioXmlBig.Size = new System.Drawing.Size(110, 21);
            this.radioXmlBig.TabIndex = 11;
            this.radioXmlBig.Text = "Big icons";
            this.radioXmlBig.CheckedChanged += this.radioXmlBig_CheckedChanged;
            // 
            // radioXmlSmall
            // 
            this.radioXmlSmall.Checked = true;
            this.radioXmlSmall.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioXmlSmall.Location = new System.Drawing.Point(260, 3);
            this.radioXmlSmall.Name = "radioXmlSmall";
            this.radioXmlSmall.Size = new System.Drawing.Size(110, 21);
            this.radioXmlSmall.TabIndex = 11;
            this.radioXmlSmall.Text = "Small icons";
            this.radioXmlSmall.CheckedChanged += this.radioXmlBig_CheckedChanged;
            // 
            // checkBoxFreezSaved
            // 
            this.checkBoxFreezSaved.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxFreezSaved.Location = new System.Drawing.Point(280, 42);
            this.checkBoxFreezSaved.Name = "checkBoxFreezSaved";
            this.checkBoxFreezSaved.Size = new System.Drawing.Size(223, 21);
            this.checkBoxFreezSaved.TabIndex = 17;
            this.checkBoxFreezSaved.Text = "Saved windows freezing";
            this.checkBoxFreezSaved.CheckStateChanged += this.checkBoxFreezSaved_CheckStateChanged;
            // 
            // checkBoxFreezeAll
            // 
            this.checkBoxFreezeAll.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxFreezeAll.Location = new System.Drawing.Point(280, 16);
            this.checkBoxFreezeAll.Name = "checkBoxFreezeAll";
            this.checkBoxFreezeAll.Size = new System.Drawing.Size(223, 21);
            this.checkBoxFreezeAll.TabIndex = 16;
            this.checkBoxFreezeAll.Text = "All windows freezing";
            this.checkBoxFreezeAll.CheckStateChanged += this.checkBoxFreezeAll_CheckStateChanged;
            // 
            // checkBoxPosSign
            // 
            this.checkBoxPosSign.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxPosSign.Location = new System.Drawing.Point(6, 65);
            this.checkBoxPosSign.Name = "checkBoxPosSign";
            this.checkBoxPosSign.Size = new System.Drawing.Size(223, 21);
            this.checkBoxPosSign.TabIndex = 16;
            this.checkBoxPosSign.Text = "Enable Sign directly";
            this.checkBoxPosSign.CheckStateChanged += this.checkBoxPosSign_CheckStateChanged;
            // 
            // checkBoxPosPlus
            // 
            this.checkBoxPosPlus.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxPosPlus.Location = new System.Drawing.Point(280, 65);
            this.checkBoxPosPlus.Name = "checkBoxPosPlus";
            this.checkBoxPosPlus.Size = new System.Drawing.Size(223, 21);
            this.checkBoxPosPlus.TabIndex = 16;
            this.checkBoxPosPlus.Text = "Plus sign visible";
            this.checkBoxPosPlus.CheckStateChanged += this.checkBoxPosPlus_CheckStateChanged;
            // 
            // radioIconNone
            // 
            this.radioIconNone.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioIconNone.Location = new System.Drawing.Point(380, 2);
            this.radioIconNone.Name = "radioIconNone";
            this.radioIconNone.Size = new System.Drawing.Size(110, 21);
            this.radioIconNone.TabIndex = 13;
            this.radioIconNone.TabStop = false;
            this.radioIconNone.Text = "None";
            this.radioIconNone.CheckedChanged += this.radioIcons_CheckedChanged;
            // 
            // radioIconSmall
            // 
            this.radioIconSmall.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioIconSmall.Location = new System.Drawing.Point(260, 2);
            this.radioIconSmall.Name = "radioIconSmall";
            this.radioIconSmall.Size = new System.Drawing.Size(110, 21);
            this.radioIconSmall.TabIndex = 12;
            this.radioIconSmall.TabStop = false;
            this.radioIconSmall.Text = "Small icons";
            this.radioIconSmall.CheckedChanged += this.radioIcons_CheckedChanged;
            // 
            // radioIconBig
            // 
            this.radioIconBig.Checked = true;
            this.radioIconBig.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioIconBig.Location = new System.Drawing.Point(140, 2);
            this.radioIconBig.Name = "radioIconBig";
            this.radioIconBig.Size = new System.Drawing.Size(110, 21);
            this.radioIconBig.TabIndex = 11;
            this.radioIconBig.Text = "Big icons";
            this.radioIconBig.CheckedChanged += this.radioIcons_CheckedChanged;
            // 
            // checkBoxVisDrives
            // 
            this.checkBoxVisDrives.Checked = true;
            this.checkBoxVisDrives.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxVisDrives.Location = new System.Drawing.Point(260, 2);
            this.checkBoxVisDrives.Name = "checkBoxVisDrives";
            this.checkBoxVisDrives.Size = new System.Drawing.Size(240, 24);
            this.checkBoxVisDrives.TabIndex = 11;
            this.checkBoxVisDrives.Text = "Visible system drives";
            this.checkBoxVisDrives.CheckedChanged += this.checkBoxVisDrives_CheckedChanged;
            // 
            // checkBoxLeft
            // 
            this.checkBoxLeft.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxLeft.Location = new System.Drawing.Point(6, 19);
            this.checkBoxLeft.Name = "checkBoxLeft";
            this.checkBoxLeft.Size = new System.Drawing.Size(223, 21);
            this.checkBoxLeft.TabIndex = 8;
            this.checkBoxLeft.Text = "Left hand sidebar";
            this.checkBoxLeft.CheckStateChanged += this.checkBoxLeft_CheckStateChanged;
            // 
            // checkBoxEditor
            // 
            this.checkBoxEditor.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxEditor.Location = new System.Drawing.Point(6, 42);
            this.checkBoxEditor.Name = "checkBoxEditor";
            this.checkBoxEditor.Size = new System.Drawing.Size(223, 21);
            this.checkBoxEditor.TabIndex = 8;
            this.checkBoxEditor.Text = "Editor new";
            this.checkBoxEditor.CheckStateChanged += this.checkBoxEditor_CheckStateChanged;
            // 
            // checkBoxPlcButtonInverse
            // 
            this.checkBoxPlcButtonInverse.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxPlcButtonInverse.Location = new System.Drawing.Point(6, 142);
            this.checkBoxPlcButtonInverse.Name = "checkBoxPlcButtonInverse";
            this.checkBoxPlcButtonInverse.Size = new System.Drawing.Size(270, 22);
            this.checkBoxPlcButtonInverse.TabIndex = 9;
            this.checkBoxPlcButtonInverse.Text = "Inverse image by Plc buttons";
            this.checkBoxPlcButtonInverse.CheckStateChanged += this.checkBoxPlcButtonInverse_CheckStateChanged;
            // 
            // checkBoxOpenWin
            // 
            this.checkBoxOpenWin.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxOpenWin.Location = new System.Drawing.Point(280, 142);
            this.checkBoxOpenWin.Name = "checkBoxOpenWin";
            this.checkBoxOpenWin.Size = new System.Drawing.Size(223, 22);
            this.checkBoxOpenWin.TabIndex = 10;
            this.checkBoxOpenWin.Text = "Windows File Open/Save";
            this.checkBoxOpenWin.CheckStateChanged += this.checkBoxOpenWin_CheckStateChanged;
            // 
            // labelVis
            // 
            this.labelVis.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelVis.Location = new System.Drawing.Point(2, 2);
            this.labelVis.Name = "labelVis";
            this.labelVis.Size = new System.Drawing.Size(501, 20);
            this.labelVis.Text = "Visualization";
            // 
            // btnCancel1
            // 
            this.btnCancel1.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel1.BorderRounded = true;
            this.btnCancel1.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCancel1.ButtonImage = null;
            this.btnCancel1.ButtonSecondImage = null;
            this.btnCancel1.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel1.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCancel1.Location = new System.Drawing.Point(435, 280);
            this.btnCancel1.Name = "btnCancel1";
            this.btnCancel1.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCancel1.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCancel1.Size = new System.Drawing.Size(75, 52);
            this.btnCancel1.StayDown = false;
            this.btnCancel1.TabIndex = 6;
            this.btnCancel1.Text = "Cancel";
            this.btnCancel1.TransparentImage = false;
            this.btnCancel1.Click += this.btnCancel_Click;
            // 
            // btnDispl
            // 
            this.btnDispl.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnDispl.BorderRounded = true;
            this.btnDispl.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnDispl.ButtonImage = null;
            this.btnDispl.ButtonSecondImage = null;
            this.btnDispl.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnDispl.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnDispl.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnDispl.Location = new System.Drawing.Point(435, 200);
            this.btnDispl.Name = "btnDispl";
            this.btnDispl.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnDispl.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnDispl.Size = new System.Drawing.Size(75, 76);
            this.btnDispl.StayDown = false;
            this.btnDispl.TabIndex = 5;
            this.btnDispl.Text = "Ok";
            this.btnDispl.TransparentImage = false;
            this.btnDispl.Click += this.btnDispl_Click;
            // 
            // panelRes
            // 
            this.panelRes.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelRes.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelRes.Controls.Add(this.btnScreenSaver);
            this.panelRes.Controls.Add(this.labelRes);
            this.panelRes.Controls.Add(this.checkSize3);
            this.panelRes.Controls.Add(this.checkSize2);
            this.panelRes.Controls.Add(this.checkSize1);
            this.panelRes.Controls.Add(this.checkRes2);
            this.panelRes.Controls.Add(this.radioRes3);
            this.panelRes.Controls.Add(this.radioRes2);
            this.panelRes.Controls.Add(this.radioRes1);
            this.panelRes.Controls.Add(this.checkRes1);
            this.panelRes.Location = new System.Drawing.Point(2, 218);
            this.panelRes.Name = "panelRes";
            this.panelRes.Size = new System.Drawing.Size(430, 118);
            // 
            // btnScreenSaver
            // 
            this.btnScreenSaver.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnScreenSaver.BorderRounded = true;
            this.btnScreenSaver.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnScreenSaver.ButtonImage = null;
            this.btnScreenSaver.ButtonSecondImage = null;
            this.btnScreenSaver.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnScreenSaver.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnScreenSaver.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnScreenSaver.Location = new System.Drawing.Point(5, 62);
            this.btnScreenSaver.Name = "btnScreenSaver";
            this.btnScreenSaver.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnScreenSaver.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnScreenSaver.Size = new System.Drawing.Size(74, 28);
            this.btnScreenSaver.StayDown = false;
            this.btnScreenSaver.TabIndex = 7;
            this.btnScreenSaver.Text = "Screen saver";
            this.btnScreenSaver.TransparentImage = false;
            this.btnScreenSaver.Visible = false;
            this.btnScreenSaver.Click += this.btnScreenSaver_Click;
            // 
            // labelRes
            // 
            this.labelRes.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelRes.Location = new System.Drawing.Point(3, 6);
            this.labelRes.Name = "labelRes";
            this.labelRes.Size = new System.Drawing.Size(420, 20);
            this.labelRes.Text = "Current resolution:";
            // 
            // checkSize3
            // 
            this.checkSize3.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkSize3.Location = new System.Drawing.Point(168, 94);
            this.checkSize3.Name = "checkSize3";
            this.checkSize3.Size = new System.Drawing.Size(129, 21);
            this.checkSize3.TabIndex = 7;
            this.checkSize3.Text = "15\" LVDS";
            this.checkSize3.CheckStateChanged += this.checkSize3_CheckStateChanged;
            // 
            // checkSize2
            // 
            this.checkSize2.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkSize2.Location = new System.Drawing.Point(323, 94);
            this.checkSize2.Name = "checkSize2";
            this.checkSize2.Size = new System.Drawing.Size(102, 21);
            this.checkSize2.TabIndex = 6;
            this.checkSize2.Text = "19\" LVDS";
            this.checkSize2.CheckStateChanged += this.checkSize2_CheckStateChanged;
            // 
            // checkSize1
            // 
            this.checkSize1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkSize1.Location = new System.Drawing.Point(20, 94);
            this.checkSize1.Name = "checkSize1";
            this.checkSize1.Size = new System.Drawing.Size(165, 21);
            this.checkSize1.TabIndex = 5;
            this.checkSize1.Text = "10.4\" LVDS";
            this.checkSize1.CheckStateChanged += this.checkSize1_CheckStateChanged;
            // 
            // checkRes2
            // 
            this.checkRes2.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkRes2.Location = new System.Drawing.Point(264, 66);
            this.checkRes2.Name = "checkRes2";
            this.checkRes2.Size = new System.Drawing.Size(100, 21);
            this.checkRes2.TabIndex = 4;
            this.checkRes2.Text = "32 bit";
            this.checkRes2.CheckStateChanged += this.checkRes2_CheckStateChanged;
            // 
            // radioRes3
            // 
            this.radioRes3.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioRes3.Location = new System.Drawing.Point(323, 40);
            this.radioRes3.Name = "radioRes3";
            this.radioRes3.Size = new System.Drawing.Size(100, 21);
            this.radioRes3.TabIndex = 3;
            this.radioRes3.Text = "1280x1024";
            this.radioRes3.CheckedChanged += this.radioRes3_CheckedChanged;
            // 
            // radioRes2
            // 
            this.radioRes2.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioRes2.Location = new System.Drawing.Point(168, 40);
            this.radioRes2.Name = "radioRes2";
            this.radioRes2.Size = new System.Drawing.Size(100, 21);
            this.radioRes2.TabIndex = 2;
            this.radioRes2.Text = "1024x768";
            this.radioRes2.CheckedChanged += this.radioRes2_CheckedChanged;
            // 
            // radioRes1
            // 
            this.radioRes1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radioRes1.Location = new System.Drawing.Point(20, 40);
            this.radioRes1.Name = "radioRes1";
            this.radioRes1.Size = new System.Drawing.Size(100, 21);
            this.radioRes1.TabIndex = 1;
            this.radioRes1.Text = "800x600";
            this.radioRes1.CheckedChanged += this.radioRes1_CheckedChanged;
            // 
            // checkRes1
            // 
            this.checkRes1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkRes1.Location = new System.Drawing.Point(85, 66);
            this.checkRes1.Name = "checkRes1";
            this.checkRes1.Size = new System.Drawing.Size(100, 21);
            this.checkRes1.TabIndex = 0;
            this.checkRes1.Text = "16 bit";
            this.checkRes1.CheckStateChanged += this.checkRes1_CheckStateChanged;
            // 
            // checkBoxDisTouch
            // 
            this.checkBoxDisTouch.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxDisTouch.Location = new System.Drawing.Point(85, 66);
            this.checkBoxDisTouch.Name = "checkBoxDisTouch";
            this.checkBoxDisTouch.Size = new System.Drawing.Size(100, 21);
            this.checkBoxDisTouch.TabIndex = 0;
            this.checkBoxDisTouch.Text = "Disabled Touch event";
            this.checkBoxDisTouch.CheckStateChanged += this.checkBoxDisTouch_CheckStateChanged;
            // 
            // checkBaseGesture
            // 
            this.checkBaseGesture.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBaseGesture.Location = new System.Drawing.Point(190, 66);
            this.checkBaseGesture.Name = "checkBaseGesture";
            this.checkBaseGesture.Size = new System.Drawing.Size(100, 21);
            this.checkBaseGesture.TabIndex = 1;
            this.checkBaseGesture.Text = "Base gesture";
            this.checkBaseGesture.CheckStateChanged += this.checkBaseGesture_CheckStateChanged;
            // 
            // LanguagePage
            // 
            this.LanguagePage.Controls.Add(this.panelSysLang);
            this.LanguagePage.Controls.Add(this.panelCpage);
            this.LanguagePage.Controls.Add(this.btnLang);
            this.LanguagePage.Controls.Add(this.btnCancel4);
            this.LanguagePage.Location = new System.Drawing.Point(4, 30);
            this.LanguagePage.Name = "LanguagePage";
            this.LanguagePage.Size = new System.Drawing.Size(512, 334);
            this.LanguagePage.Text = "Language";
            // 
            // DatePage
            // 
            this.DatePage.Controls.Add(this.panelReg);
            this.DatePage.Controls.Add(this.panelDate);
            this.DatePage.Controls.Add(this.btnCancel3);
            this.DatePage.Controls.Add(this.btnDate);
            this.DatePage.Location = new System.Drawing.Point(4, 30);
            this.DatePage.Name = "DatePage";
            this.DatePage.Size = new System.Drawing.Size(512, 334);
            this.DatePage.Text = "Date/Time";
            // 
            // panelReg
            // 
            this.panelReg.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelReg.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelReg.Controls.Add(this.labelReg);
            this.panelReg.Controls.Add(this.checkBoxRegKeys);
            this.panelReg.Controls.Add(this.btnRegSave);
            this.panelReg.Controls.Add(this.btnRegAllSave);
            this.panelReg.Controls.Add(this.btnRegLoad);
            this.panelReg.Controls.Add(this.btnRegDelAdmin);
            this.panelReg.Location = new System.Drawing.Point(240, 2);
            this.panelReg.Name = "panelReg";
            this.panelReg.Size = new System.Drawing.Size(192, 330);
            // 
            // labelReg
            // 
            this.labelReg.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelReg.Location = new System.Drawing.Point(2, 2);
            this.labelReg.Name = "labelReg";
            this.labelReg.Size = new System.Drawing.Size(187, 22);
            this.labelReg.Text = "Registry";
            // 
            // checkBoxRegKeys
            // 
            this.checkBoxRegKeys.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxRegKeys.Location = new System.Drawing.Point(10, 43);
            this.checkBoxRegKeys.Name = "checkBoxRegKeys";
            this.checkBoxRegKeys.Size = new System.Drawing.Size(155, 21);
            this.checkBoxRegKeys.TabIndex = 10;
            this.checkBoxRegKeys.Text = "All keys save";
            // 
            // btnRegSave
            // 
            this.btnRegSave.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegSave.BorderRounded = true;
            this.btnRegSave.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnRegSave.ButtonImage = null;
            this.btnRegSave.ButtonSecondImage = null;
            this.btnRegSave.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.btnRegSave.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegSave.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegSave.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnRegSave.Location = new System.Drawing.Point(16, 140);
            this.btnRegSave.Name = "btnRegSave";
            this.btnRegSave.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnRegSave.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnRegSave.Size = new System.Drawing.Size(164, 34);
            this.btnRegSave.StayDown = false;
            this.btnRegSave.TabIndex = 11;
            this.btnRegSave.Text = "Registry export";
            this.btnRegSave.TransparentImage = false;
            this.btnRegSave.Click += this.btnRegSave_Click;
            // 
            // btnRegAllSave
            // 
            this.btnRegAllSave.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegAllSave.BorderRounded = true;
            this.btnRegAllSave.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnRegAllSave.ButtonImage = null;
            this.btnRegAllSave.ButtonSecondImage = null;
            this.btnRegAllSave.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.btnRegAllSave.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegAllSave.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegAllSave.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnRegAllSave.Location = new System.Drawing.Point(16, 210);
            this.btnRegAllSave.Name = "btnRegAllSave";
            this.btnRegAllSave.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnRegAllSave.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnRegAllSave.Size = new System.Drawing.Size(164, 34);
            this.btnRegAllSave.StayDown = false;
            this.btnRegAllSave.TabIndex = 17;
            this.btnRegAllSave.Text = "Registry save";
            this.btnRegAllSave.TransparentImage = false;
            this.btnRegAllSave.Click += this.btnRegAllSave_Click;
            // 
            // btnRegLoad
            // 
            this.btnRegLoad.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegLoad.BorderRounded = true;
            this.btnRegLoad.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnRegLoad.ButtonImage = null;
            this.btnRegLoad.ButtonSecondImage = null;
            this.btnRegLoad.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.btnRegLoad.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegLoad.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegLoad.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnRegLoad.Location = new System.Drawing.Point(16, 80);
            this.btnRegLoad.Name = "btnRegLoad";
            this.btnRegLoad.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnRegLoad.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnRegLoad.Size = new System.Drawing.Size(164, 34);
            this.btnRegLoad.StayDown = false;
            this.btnRegLoad.TabIndex = 12;
            this.btnRegLoad.Text = "Registry import";
            this.btnRegLoad.TransparentImage = false;
            this.btnRegLoad.Click += this.btnRegLoad_Click;
            // 
            // btnRegDelAdmin
            // 
            this.btnRegDelAdmin.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegDelAdmin.BorderRounded = true;
            this.btnRegDelAdmin.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnRegDelAdmin.ButtonImage = null;
            this.btnRegDelAdmin.ButtonSecondImage = null;
            this.btnRegDelAdmin.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.btnRegDelAdmin.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegDelAdmin.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRegDelAdmin.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnRegDelAdmin.Location = new System.Drawing.Point(16, 280);
            this.btnRegDelAdmin.Name = "btnRegDelAdmin";
            this.btnRegDelAdmin.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnRegDelAdmin.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnRegDelAdmin.Size = new System.Drawing.Size(164, 34);
            this.btnRegDelAdmin.StayDown = false;
            this.btnRegDelAdmin.TabIndex = 12;
            this.btnRegDelAdmin.Text = "Del ADMIN settings";
            this.btnRegDelAdmin.TransparentImage = false;
            this.btnRegDelAdmin.Click += this.btnRegDelAdmin_Click;
            // 
            // panelDate
            // 
            this.panelDate.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelDate.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelDate.Controls.Add(this.labelYear);
            this.panelDate.Controls.Add(this.numericYear);
            this.panelDate.Controls.Add(this.monthCalendar);
            this.panelDate.Controls.Add(this.labelTime);
            this.panelDate.Controls.Add(this.dateTimePicker);
            this.panelDate.Controls.Add(this.labelOpTime);
            this.panelDate.Controls.Add(this.labelNowInfo);
            this.panelDate.Location = new System.Drawing.Point(2, 2);
            this.panelDate.Name = "panelDate";
            this.panelDate.Size = new System.Drawing.Size(235, 330);
            // 
            // labelYear
            // 
            this.labelYear.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelYear.Location = new System.Drawing.Point(6, 10);
            this.labelYear.Name = "labelYear";
            this.labelYear.Size = new System.Drawing.Size(79, 20);
            this.labelYear.Text = "Year:";
            // 
            // numericYear
            // 
            this.numericYear.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.numericYear.Location = new System.Drawing.Point(106, 6);
            this.numericYear.Maximum = new decimal(new int[] {
            9998,
            0,
            0,
            0});
            this.numericYear.Minimum = new decimal(new int[] {
            2010,
            0,
            0,
            0});
            this.numericYear.Name = "numericYear";
            this.numericYear.Size = new System.Drawing.Size(100, 23);
            this.numericYear.TabIndex = 9;
            this.numericYear.Value = new decimal(new int[] {
            2011,
            0,
            0,
            0});
            this.numericYear.ValueChanged += this.numericYear_ValueChanged;
            // 
            // monthCalendar
            // 
            this.monthCalendar.FirstDayOfWeek = System.Windows.Forms.Day.Monday;
            this.monthCalendar.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10f);
            this.monthCalendar.Location = new System.Drawing.Point(28, 35);
            this.monthCalendar.MaxSelectionCount = 1;
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.Size = new System.Drawing.Size(178, 185);
            this.monthCalendar.TabIndex = 7;
            this.monthCalendar.DateChanged += this.monthCalendar_DateChanged;
            // 
            // labelTime
            // 
            this.labelTime.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelTime.Location = new System.Drawing.Point(8, 240);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(148, 20);
            this.labelTime.Text = "Current NC time:";
            // 
            // labelNowInfo
            // 
            this.labelNowInfo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelNowInfo.Location = new System.Drawing.Point(28, 200);
            this.labelNowInfo.Name = "labelNowInfo";
            this.labelNowInfo.Size = new System.Drawing.Size(200, 20);
            this.labelNowInfo.Text = "Now:";
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker.Location = new System.Drawing.Point(28, 260);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.ShowUpDown = true;
            this.dateTimePicker.Size = new System.Drawing.Size(178, 25);
            this.dateTimePicker.TabIndex = 8;
            this.dateTimePicker.ValueChanged += this.dateTimePicker_ValueChanged;
            // 
            // labelOpTime
            // 
            this.labelOpTime.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelOpTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.labelOpTime.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelOpTime.Location = new System.Drawing.Point(8, 286);
            this.labelOpTime.MultiLine = true;
            this.labelOpTime.Name = "labelOpTime";
            this.labelOpTime.ScrollEnable = false;
            this.labelOpTime.Size = new System.Drawing.Size(222, 43);
            this.labelOpTime.TabIndex = 11;
            this.labelOpTime.Text = "O.S. Time:";
            this.labelOpTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelOpTime.VisibleAllText = true;
            // 
            // btnCancel3
            // 
            this.btnCancel3.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel3.BorderRounded = true;
            this.btnCancel3.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCancel3.ButtonImage = null;
            this.btnCancel3.ButtonSecondImage = null;
            this.btnCancel3.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel3.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel3.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCancel3.Location = new System.Drawing.Point(435, 280);
            this.btnCancel3.Name = "btnCancel3";
            this.btnCancel3.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCancel3.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCancel3.Size = new System.Drawing.Size(75, 52);
            this.btnCancel3.StayDown = false;
            this.btnCancel3.TabIndex = 6;
            this.btnCancel3.Text = "Cancel";
            this.btnCancel3.TransparentImage = false;
            this.btnCancel3.Click += this.btnCancel_Click;
            // 
            // btnDate
            // 
            this.btnDate.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnDate.BorderRounded = true;
            this.btnDate.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnDate.ButtonImage = null;
            this.btnDate.ButtonSecondImage = null;
            this.btnDate.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnDate.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnDate.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnDate.Location = new System.Drawing.Point(435, 200);
            this.btnDate.Name = "btnDate";
            this.btnDate.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnDate.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnDate.Size = new System.Drawing.Size(75, 76);
            this.btnDate.StayDown = false;
            this.btnDate.TabIndex = 5;
            this.btnDate.Text = "Ok";
            this.btnDate.TransparentImage = false;
            this.btnDate.Click += this.btnDate_Click;
            // 
            // MemPage
            // 
            this.MemPage.Controls.Add(this.panelMem);
            this.MemPage.Location = new System.Drawing.Point(4, 30);
            this.MemPage.Name = "MemPage";
            this.MemPage.Size = new System.Drawing.Size(512, 334);
            this.MemPage.Text = "Memory";
            // 
            // panelMem
            // 
            this.panelMem.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelMem.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelMem.Controls.Add(this.buttonGC);
            this.panelMem.Controls.Add(this.labelMemExtra);
            this.panelMem.Controls.Add(this.labelMemSizePr);
            this.panelMem.Controls.Add(this.labelMemSizeSt);
            this.panelMem.Controls.Add(this.labelMemProg);
            this.panelMem.Controls.Add(this.labelMemStore);
            this.panelMem.Controls.Add(this.labelMemInfoS);
            this.panelMem.Controls.Add(this.trackMem);
            this.panelMem.Controls.Add(this.labelMemInfo);
            this.panelMem.Controls.Add(this.labelMem);
            this.panelMem.Location = new System.Drawing.Point(2, 2);
            this.panelMem.Name = "panelMem";
            this.panelMem.Size = new System.Drawing.Size(506, 330);
            // 
            // labelMemExtra
            // 
            this.labelMemExtra.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMemExtra.Location = new System.Drawing.Point(6, 180);
            this.labelMemExtra.Name = "labelMemExtra";
            this.labelMemExtra.Size = new System.Drawing.Size(496, 148);
            this.labelMemExtra.Text = "Info:";
            // 
            // labelMemSizePr
            // 
            this.labelMemSizePr.BackColor = System.Drawing.Color.Blue;
            this.labelMemSizePr.Location = new System.Drawing.Point(303, 43);
            this.labelMemSizePr.Name = "labelMemSizePr";
            this.labelMemSizePr.Size = new System.Drawing.Size(187, 10);
            // 
            // labelMemSizeSt
            // 
            this.labelMemSizeSt.BackColor = System.Drawing.Color.Blue;
            this.labelMemSizeSt.Location = new System.Drawing.Point(20, 43);
            this.labelMemSizeSt.Name = "labelMemSizeSt";
            this.labelMemSizeSt.Size = new System.Drawing.Size(188, 10);
            // 
            // labelMemProg
            // 
            this.labelMemProg.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMemProg.Location = new System.Drawing.Point(375, 24);
            this.labelMemProg.Name = "labelMemProg";
            this.labelMemProg.Size = new System.Drawing.Size(117, 20);
            this.labelMemProg.Text = "Program:";
            this.labelMemProg.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMemStore
            // 
            this.labelMemStore.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMemStore.Location = new System.Drawing.Point(3, 24);
            this.labelMemStore.Name = "labelMemStore";
            this.labelMemStore.Size = new System.Drawing.Size(117, 20);
            this.labelMemStore.Text = "Storage:";
            // 
            // labelMemInfoS
            // 
            this.labelMemInfoS.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelMemInfoS.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.labelMemInfoS.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMemInfoS.Location = new System.Drawing.Point(288, 90);
            this.labelMemInfoS.MultiLine = true;
            this.labelMemInfoS.Name = "labelMemInfoS";
            this.labelMemInfoS.ScrollEnable = false;
            this.labelMemInfoS.Size = new System.Drawing.Size(202, 76);
            this.labelMemInfoS.TabIndex = 5;
            this.labelMemInfoS.Text = "Memory:";
            this.labelMemInfoS.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopRight;
            this.labelMemInfoS.VisibleAllText = true;
            // 
            // trackMem
            // 
            this.trackMem.Location = new System.Drawing.Point(2, 44);
            this.trackMem.Maximum = 100;
            this.trackMem.Name = "trackMem";
            this.trackMem.Size = new System.Drawing.Size(500, 45);
            this.trackMem.TabIndex = 8;
            // 
            // labelMemInfo
            // 
            this.labelMemInfo.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelMemInfo.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.labelMemInfo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMemInfo.Location = new System.Drawing.Point(6, 90);
            this.labelMemInfo.MultiLine = true;
            this.labelMemInfo.Name = "labelMemInfo";
            this.labelMemInfo.ScrollEnable = false;
            this.labelMemInfo.Size = new System.Drawing.Size(272, 76);
            this.labelMemInfo.TabIndex = 9;
            this.labelMemInfo.Text = "Memory:";
            this.labelMemInfo.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.labelMemInfo.VisibleAllText = true;
            // 
            // labelMem
            // 
            this.labelMem.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelMem.Location = new System.Drawing.Point(2, 4);
            this.labelMem.Name = "labelMem";
            this.labelMem.Size = new System.Drawing.Size(501, 20);
            this.labelMem.Text = "Memory:";
            // 
            // buttonGC
            // 
            this.buttonGC.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGC.BorderRounded = true;
            this.buttonGC.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.buttonGC.ButtonImage = null;
            this.buttonGC.ButtonSecondImage = null;
            this.buttonGC.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 8, TelmeDor.Config.FontStyleText);
            this.buttonGC.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGC.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGC.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonGC.Location = new System.Drawing.Point(6, 150);
            this.buttonGC.Name = "buttonGC";
            this.buttonGC.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonGC.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonGC.Size = new System.Drawing.Size(60, 20);
            this.buttonGC.StayDown = false;
            this.buttonGC.TabIndex = 11;
            this.buttonGC.Text = "GC:";
            this.buttonGC.TransparentImage = false;
            this.buttonGC.Click += this.buttonGC_Click;
            // 
            // IPPage
            // 
            this.IPPage.Controls.Add(this.textPing);
            this.IPPage.Controls.Add(this.btnPing);
            this.IPPage.Controls.Add(this.webBrowser);
            this.IPPage.Controls.Add(this.labelIPAddress);
            this.IPPage.Controls.Add(this.btnGetIP);
            this.IPPage.Controls.Add(this.btnMail);
            this.IPPage.Controls.Add(this.panelMail);
            this.IPPage.Controls.Add(this.btnCPanel);
            this.IPPage.Controls.Add(this.btnCancel2);
            this.IPPage.Controls.Add(this.btnIP);
            this.IPPage.Controls.Add(this.panelIP);
            this.IPPage.Location = new System.Drawing.Point(4, 30);
            this.IPPage.Name = "IPPage";
            this.IPPage.Size = new System.Drawing.Size(512, 334);
            this.IPPage.Text = "IP";
            // 
            // textPing
            // 
            this.textPing.AllEnabled = true;
            this.textPing.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textPing.Location = new System.Drawing.Point(280, 300);
            this.textPing.Name = "textPing";
            this.textPing.Size = new System.Drawing.Size(90, 23);
            this.textPing.TabIndex = 51;
            this.textPing.Text = "8.8.8.8";
            // 
            // btnPing
            // 
            this.btnPing.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnPing.BorderRounded = true;
            this.btnPing.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnPing.ButtonImage = null;
            this.btnPing.ButtonSecondImage = null;
            this.btnPing.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnPing.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnPing.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnPing.Location = new System.Drawing.Point(375, 300);
            this.btnPing.Name = "btnPing";
            this.btnPing.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnPing.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnPing.Size = new System.Drawing.Size(55, 24);
            this.btnPing.StayDown = false;
            this.btnPing.TabIndex = 50;
            this.btnPing.Text = "ping";
            this.btnPing.TransparentImage = false;
            this.btnPing.Click += this.btnPing_Click;
            // 
            // webBrowser
            // 
            this.webBrowser.Location = new System.Drawing.Point(280, 110);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(150, 180);
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelIPAddress.Location = new System.Drawing.Point(280, 84);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(214, 23);
            this.labelIPAddress.Text = "IP: 0.0.0.0";
            // 
            // btnGetIP
            // 
            this.btnGetIP.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnGetIP.BorderRounded = true;
            this.btnGetIP.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnGetIP.ButtonImage = null;
            this.btnGetIP.ButtonSecondImage = null;
            this.btnGetIP.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnGetIP.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnGetIP.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnGetIP.Location = new System.Drawing.Point(290, 18);
            this.btnGetIP.Name = "btnGetIP";
            this.btnGetIP.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnGetIP.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnGetIP.Size = new System.Drawing.Size(130, 50);
            this.btnGetIP.StayDown = false;
            this.btnGetIP.TabIndex = 10;
            this.btnGetIP.Text = "Get WAN IPv4";
            this.btnGetIP.TransparentImage = false;
            this.btnGetIP.Click += this.btnGetIP_Click;
            // 
            // btnMail
            // 
            this.btnMail.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnMail.BorderRounded = true;
            this.btnMail.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnMail.ButtonImage = null;
            this.btnMail.ButtonSecondImage = null;
            this.btnMail.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnMail.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnMail.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnMail.Location = new System.Drawing.Point(435, 18);
            this.btnMail.Name = "btnMail";
            this.btnMail.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnMail.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnMail.Size = new System.Drawing.Size(75, 52);
            this.btnMail.StayDown = false;
            this.btnMail.TabIndex = 12;
            this.btnMail.Text = "Mail";
            this.btnMail.TransparentImage = false;
            this.btnMail.Click += this.btnMail_Click;
            // 
            // btnCPanel
            // 
            this.btnCPanel.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCPanel.BorderRounded = true;
            this.btnCPanel.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCPanel.ButtonImage = null;
            this.btnCPanel.ButtonSecondImage = null;
            this.btnCPanel.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCPanel.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCPanel.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCPanel.Location = new System.Drawing.Point(435, 110);
            this.btnCPanel.Name = "btnCPanel";
            this.btnCPanel.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCPanel.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCPanel.Size = new System.Drawing.Size(75, 52);
            this.btnCPanel.StayDown = false;
            this.btnCPanel.TabIndex = 11;
            this.btnCPanel.Text = "Ctrl Panel";
            this.btnCPanel.TransparentImage = false;
            this.btnCPanel.Click += this.btnCPanel_Click;
            // 
            // btnCancel2
            // 
            this.btnCancel2.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel2.BorderRounded = true;
            this.btnCancel2.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCancel2.ButtonImage = null;
            this.btnCancel2.ButtonSecondImage = null;
            this.btnCancel2.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel2.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel2.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCancel2.Location = new System.Drawing.Point(435, 280);
            this.btnCancel2.Name = "btnCancel2";
            this.btnCancel2.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCancel2.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCancel2.Size = new System.Drawing.Size(75, 52);
            this.btnCancel2.StayDown = false;
            this.btnCancel2.TabIndex = 8;
            this.btnCancel2.Text = "Cancel";
            this.btnCancel2.TransparentImage = false;
            this.btnCancel2.Click += this.btnCancel_Click;
            // 
            // btnIP
            // 
            this.btnIP.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnIP.BorderRounded = true;
            this.btnIP.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnIP.ButtonImage = null;
            this.btnIP.ButtonSecondImage = null;
            this.btnIP.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnIP.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnIP.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnIP.Location = new System.Drawing.Point(435, 200);
            this.btnIP.Name = "btnIP";
            this.btnIP.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnIP.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnIP.Size = new System.Drawing.Size(75, 76);
            this.btnIP.StayDown = false;
            this.btnIP.TabIndex = 7;
            this.btnIP.Text = "Ok";
            this.btnIP.TransparentImage = false;
            this.btnIP.Click += this.btnIP_Click;
            // 
            // panelMail
            // 
            this.panelMail.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelMail.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelMail.Controls.Add(this.panelMailAuto);
            this.panelMail.Controls.Add(this.labelMail);
            this.panelMail.Controls.Add(this.labelMailSmtp);
            this.panelMail.Controls.Add(this.textBoxMailSmtp);
            this.panelMail.Controls.Add(this.labelMailSmtpPort);
            this.panelMail.Controls.Add(this.textBoxMailSmtpPort);
            this.panelMail.Controls.Add(this.checkBoxMailSsl);
            this.panelMail.Controls.Add(this.checkBoxMailAuthor);
            this.panelMail.Controls.Add(this.labelMailSendFrom);
            this.panelMail.Controls.Add(this.textBoxMailSendFrom);
            this.panelMail.Controls.Add(this.labelMailUserName);
            this.panelMail.Controls.Add(this.labelMailTUserName);
            this.panelMail.Controls.Add(this.textBoxMailUserName);
            this.panelMail.Controls.Add(this.labelMailPassword);
            this.panelMail.Controls.Add(this.labelMailTPassword);
            this.panelMail.Controls.Add(this.textBoxMailPassword);
            this.panelMail.Controls.Add(this.labelMailSendTo);
            this.panelMail.Controls.Add(this.labelMailTSendTo);
            this.panelMail.Controls.Add(this.textBoxMailSendTo);
            this.panelMail.Location = new System.Drawing.Point(2, 2);
            this.panelMail.Name = "panelMail";
            this.panelMail.Size = new System.Drawing.Size(270, 330);
            // 
            // labelMail
            // 
            this.labelMail.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelMail.Location = new System.Drawing.Point(2, 6);
            this.labelMail.Name = "labelMail";
            this.labelMail.Size = new System.Drawing.Size(264, 20);
            this.labelMail.Text = "Mail:";
            // 
            // labelMailSmtp
            // 
            this.labelMailSmtp.Font = new System.Drawing.Font("Arial", 10, TelmeDor.Config.FontStyleText);
            this.labelMailSmtp.Location = new System.Drawing.Point(2, 30);
            this.labelMailSmtp.Name = "labelMailSmtp";
            this.labelMailSmtp.Size = new System.Drawing.Size(140, 20);
            this.labelMailSmtp.Text = "Smtp name:";
            // 
            // textBoxMailSmtp
            // 
            this.textBoxMailSmtp.AllEnabled = true;
            this.textBoxMailSmtp.Font = new System.Drawing.Font("Arial", 10, TelmeDor.Config.FontStyleText);
            this.textBoxMailSmtp.Location = new System.Drawing.Point(142, 30);
            this.textBoxMailSmtp.Name = "textBoxMailSmtp";
            this.textBoxMailSmtp.Size = new System.Drawing.Size(100, 23);
            this.textBoxMailSmtp.TabIndex = 21;
            this.textBoxMailSmtp.TextChanged += this.textBoxMailSmtp_TextChanged;
            this.textBoxMailSmtp.Validated += this.textBoxMailSmtp_Validated;
            // 
            // labelMailSmtpPort
            // 
            this.labelMailSmtpPort.Font = new System.Drawing.Font("Arial", 10, TelmeDor.Config.FontStyleText);
            this.labelMailSmtpPort.Location = new System.Drawing.Point(2, 60);
            this.labelMailSmtpPort.Name = "labelMailSmtpPort";
            this.labelMailSmtpPort.Size = new System.Drawing.Size(140, 20);
            this.labelMailSmtpPort.Text = "Smtp port:";
            // 
            // textBoxMailSmtpPort
            // 
            this.textBoxMailSmtpPort.AllEnabled = false;
            this.textBoxMailSmtpPort.Font = new System.Drawing.Font("Arial", 10, TelmeDor.Config.FontStyleText);
            this.textBoxMailSmtpPort.Location = new System.Drawing.Point(142, 60);
            this.textBoxMailSmtpPort.Name = "textBoxMailSmtpPort";
            this.textBoxMailSmtpPort.Size = new System.Drawing.Size(100, 23);
            this.textBoxMailSmtpPort.TabIndex = 22;
            this.textBoxMailSmtpPort.TextChanged += this.textBoxMailSmtp_TextChanged;
            this.textBoxMailSmtpPort.Validated += this.textBoxMailSmtp_Validated;
            // 
            // checkBoxMailSsl
            // 
            this.checkBoxMailSsl.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxMailSsl.Location = new System.Drawing.Point(10, 90);
            this.checkBoxMailSsl.Name = "checkBoxMailSsl";
            this.checkBoxMailSsl.Size = new System.Drawing.Size(126, 21);
            this.checkBoxMailSsl.TabIndex = 23;
            this.checkBoxMailSsl.Text = "SSL enabled";
            this.checkBoxMailSsl.CheckStateChanged += this.checkBoxMailSsl_CheckStateChanged;
            // 
            // checkBoxMailAuthor
            // 
            this.checkBoxMailAuthor.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxMailAuthor.Location = new System.Drawing.Point(142, 90);
            this.checkBoxMailAuthor.Name = "checkBoxMailAuthor";
            this.checkBoxMailAuthor.Size = new System.Drawing.Size(126, 21);
            this.checkBoxMailAuthor.TabIndex = 29;
            this.checkBoxMailAuthor.Text = "Authorization";
            this.checkBoxMailAuthor.CheckStateChanged += this.checkBoxMailAuthor_CheckStateChanged;
            // 
            // labelMailSendFrom
            // 
            this.labelMailSendFrom.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailSendFrom.Location = new System.Drawing.Point(2, 115);
            this.labelMailSendFrom.Name = "labelMailSendFrom";
            this.labelMailSendFrom.Size = new System.Drawing.Size(140, 20);
            this.labelMailSendFrom.Text = "Send from:";
            // 
            // textBoxMailSendFrom
            // 
            this.textBoxMailSendFrom.AllEnabled = true;
            this.textBoxMailSendFrom.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxMailSendFrom.Location = new System.Drawing.Point(142, 115);
            this.textBoxMailSendFrom.Name = "textBoxMailSendFrom";
            this.textBoxMailSendFrom.Size = new System.Drawing.Size(100, 23);
            this.textBoxMailSendFrom.TabIndex = 24;
            this.textBoxMailSendFrom.TextChanged += this.textBoxMailSmtp_TextChanged;
            this.textBoxMailSendFrom.Validated += this.textBoxMailSmtp_Validated;
            // 
            // labelMailUserName
            // 
            this.labelMailUserName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailUserName.Location = new System.Drawing.Point(2, 145);
            this.labelMailUserName.Name = "labelMailUserName";
            this.labelMailUserName.Size = new System.Drawing.Size(140, 20);
            this.labelMailUserName.Text = "User Name:";
            // 
            // textBoxMailUserName
            // 
            this.textBoxMailUserName.AllEnabled = true;
            this.textBoxMailUserName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxMailUserName.Location = new System.Drawing.Point(142, 145);
            this.textBoxMailUserName.Name = "textBoxMailUserName";
            this.textBoxMailUserName.Size = new System.Drawing.Size(100, 23);
            this.textBoxMailUserName.TabIndex = 25;
            this.textBoxMailUserName.TextChanged += this.textBoxMailSmtp_TextChanged;
            this.textBoxMailUserName.Validated += this.textBoxMailSmtp_Validated;
            // 
            // labelMailTUserName
            // 
            this.labelMailTUserName.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.labelMailTUserName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailTUserName.Location = new System.Drawing.Point(142, 145);
            this.labelMailTUserName.Name = "labelMailTUserName";
            this.labelMailTUserName.Size = new System.Drawing.Size(100, 23);
            this.labelMailTUserName.Text = "";
            // 
            // labelMailPassword
            // 
            this.labelMailPassword.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailPassword.Location = new System.Drawing.Point(2, 175);
            this.labelMailPassword.Name = "labelMailPassword";
            this.labelMailPassword.Size = new System.Drawing.Size(140, 20);
            this.labelMailPassword.Text = "Password:";
            // 
            // textBoxMailPassword
            // 
            this.textBoxMailPassword.AllEnabled = true;
            this.textBoxMailPassword.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxMailPassword.Location = new System.Drawing.Point(142, 175);
            this.textBoxMailPassword.Name = "textBoxMailPassword";
            this.textBoxMailPassword.Size = new System.Drawing.Size(100, 23);
            this.textBoxMailPassword.TabIndex = 26;
            this.textBoxMailPassword.PasswordChar = '*';
            this.textBoxMailPassword.TextChanged += this.textBoxMailSmtp_TextChanged;
            this.textBoxMailPassword.Validated += this.textBoxMailSmtp_Validated;
            // 
            // labelMailTPassword
            // 
            this.labelMailTPassword.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.labelMailTPassword.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailTPassword.Location = new System.Drawing.Point(142, 175);
            this.labelMailTPassword.Name = "labelMailTPassword";
            this.labelMailTPassword.Size = new System.Drawing.Size(100, 23);
            this.labelMailTPassword.Text = "";
            // 
            // labelMailSendTo
            // 
            this.labelMailSendTo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailSendTo.Location = new System.Drawing.Point(2, 205);
            this.labelMailSendTo.Name = "labelMailSendTo";
            this.labelMailSendTo.Size = new System.Drawing.Size(140, 20);
            this.labelMailSendTo.Text = "Send To:";
            // 
            // textBoxMailSendTo
            // 
            this.textBoxMailSendTo.AllEnabled = true;
            this.textBoxMailSendTo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxMailSendTo.ReadOnly = true;
            this.textBoxMailSendTo.Location = new System.Drawing.Point(142, 205);
            this.textBoxMailSendTo.Name = "textBoxMailSendTo";
            this.textBoxMailSendTo.Size = new System.Drawing.Size(100, 23);
            this.textBoxMailSendTo.TabIndex = 27;
            this.textBoxMailSendTo.TextChanged += this.textBoxMailSmtp_TextChanged;
            this.textBoxMailSendTo.Validated += this.textBoxMailSmtp_Validated;
            // 
            // labelMailTSendTo
            // 
            this.labelMailTSendTo.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.labelMailTSendTo.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailTSendTo.Location = new System.Drawing.Point(142, 205);
            this.labelMailTSendTo.Name = "labelMailTSendTo";
            this.labelMailTSendTo.Size = new System.Drawing.Size(100, 23);
            this.labelMailTSendTo.Text = "";
            this.labelMailTSendTo.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            // 
            // panelMailAuto
            // 
            this.panelMailAuto.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelMailAuto.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelMailAuto.Controls.Add(this.checkBoxMailSend);
            this.panelMailAuto.Controls.Add(this.labelMailSendToAuto);
            this.panelMailAuto.Controls.Add(this.textBoxMailSendToAuto);
            this.panelMailAuto.Controls.Add(this.checkBoxMailAutoErr);
            this.panelMailAuto.Controls.Add(this.checkBoxMailAutoFin);
            this.panelMailAuto.Controls.Add(this.checkBoxMailAutoFinNr);
            this.panelMailAuto.Controls.Add(this.numMailAutoFinNr);
            this.panelMailAuto.Location = new System.Drawing.Point(0, 230);
            this.panelMailAuto.Visible = true;
            this.panelMailAuto.Name = "panelMailAuto";
            this.panelMailAuto.Size = new System.Drawing.Size(270, 100);
            // 
            // checkBoxMailSend
            // 
            this.checkBoxMailSend.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxMailSend.Location = new System.Drawing.Point(10, 2);
            this.checkBoxMailSend.Name = "checkBoxMailSend";
            this.checkBoxMailSend.Size = new System.Drawing.Size(200, 21);
            this.checkBoxMailSend.TabIndex = 28;
            this.checkBoxMailSend.Text = "Send automatically";
            this.checkBoxMailSend.CheckStateChanged += this.checkBoxMailSend_CheckStateChanged;
            // 
            // labelMailSendToAuto
            // 
            this.labelMailSendToAuto.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMailSendToAuto.Location = new System.Drawing.Point(2, 22);
            this.labelMailSendToAuto.Name = "labelMailSendToAuto";
            this.labelMailSendToAuto.Size = new System.Drawing.Size(140, 20);
            this.labelMailSendToAuto.Text = "Send To:";
            // 
            // textBoxMailSendToAuto
            // 
            this.textBoxMailSendToAuto.AllEnabled = true;
            this.textBoxMailSendToAuto.Enabled = false;
            this.textBoxMailSendToAuto.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxMailSendToAuto.Location = new System.Drawing.Point(142, 23);
            this.textBoxMailSendToAuto.Name = "textBoxMailSendToAuto";
            this.textBoxMailSendToAuto.Size = new System.Drawing.Size(100, 23);
            this.textBoxMailSendToAuto.TabIndex = 30;
            this.textBoxMailSendToAuto.TextChanged += this.textBoxMailSmtp_TextChanged;
            this.textBoxMailSendToAuto.Validated += this.textBoxMailSmtp_Validated;
            // 
            // checkBoxMailAutoErr
            // 
            this.checkBoxMailAutoErr.Enabled = false;
            this.checkBoxMailAutoErr.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxMailAutoErr.Location = new System.Drawing.Point(10, 48);
            this.checkBoxMailAutoErr.Name = "checkBoxMailAutoErr";
            this.checkBoxMailAutoErr.Size = new System.Drawing.Size(132, 22);
            this.checkBoxMailAutoErr.TabIndex = 31;
            this.checkBoxMailAutoErr.Text = "EMG";
            this.checkBoxMailAutoErr.CheckStateChanged += this.checkBoxMailAutoErr_CheckStateChanged;
            // 
            // checkBoxMailAutoFin
            // 
            this.checkBoxMailAutoFin.Enabled = false;
            this.checkBoxMailAutoFin.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxMailAutoFin.Location = new System.Drawing.Point(142, 48);
            this.checkBoxMailAutoFin.Name = "checkBoxMailAutoFin";
            this.checkBoxMailAutoFin.Size = new System.Drawing.Size(110, 22);
            this.checkBoxMailAutoFin.TabIndex = 32;
            this.checkBoxMailAutoFin.Text = "Prog. finish";
            this.checkBoxMailAutoFin.CheckStateChanged += this.checkBoxMailAutoErr_CheckStateChanged;
            // 
            // checkBoxMailAutoFinNr
            // 
            this.checkBoxMailAutoFinNr.Enabled = false;
            this.checkBoxMailAutoFinNr.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxMailAutoFinNr.Location = new System.Drawing.Point(10, 70);
            this.checkBoxMailAutoFinNr.Name = "checkBoxMailAutoFinNr";
            this.checkBoxMailAutoFinNr.Size = new System.Drawing.Size(132, 22);
            this.checkBoxMailAutoFinNr.TabIndex = 33;
            this.checkBoxMailAutoFinNr.Text = "Part count:";
            this.checkBoxMailAutoFinNr.CheckStateChanged += this.checkBoxMailAutoErr_CheckStateChanged;
            // 
            // numMailAutoFinNr
            // 
            this.numMailAutoFinNr.Enabled = false;
            this.numMailAutoFinNr.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.numMailAutoFinNr.Location = new System.Drawing.Point(142, 70);
            this.numMailAutoFinNr.Name = "numMailAutoFinNr";
            this.numMailAutoFinNr.Size = new System.Drawing.Size(100, 20);
            this.numMailAutoFinNr.TabIndex = 34;
            this.numMailAutoFinNr.ValueChanged += this.numMailAutoFinNr_ValueChanged;
            // 
            // panelIP
            // 
            this.panelIP.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelIP.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelIP.Controls.Add(this.labelCName);
            this.panelIP.Controls.Add(this.labelAdapter);
            this.panelIP.Controls.Add(this.comboAdapter);
            this.panelIP.Controls.Add(this.checkDHCP);
            this.panelIP.Controls.Add(this.labelSWins);
            this.panelIP.Controls.Add(this.labelPWins);
            this.panelIP.Controls.Add(this.textBoxPWins);
            this.panelIP.Controls.Add(this.textBoxSWins);
            this.panelIP.Controls.Add(this.labelSDns);
            this.panelIP.Controls.Add(this.textBoxSDns);
            this.panelIP.Controls.Add(this.labelPDns);
            this.panelIP.Controls.Add(this.textBoxPDns);
            this.panelIP.Controls.Add(this.labelStaticGate);
            this.panelIP.Controls.Add(this.labelStaticMask);
            this.panelIP.Controls.Add(this.labelStaticIP);
            this.panelIP.Controls.Add(this.labelGateway);
            this.panelIP.Controls.Add(this.textBoxGateway);
            this.panelIP.Controls.Add(this.labelIP);
            this.panelIP.Controls.Add(this.textBoxIP);
            this.panelIP.Controls.Add(this.textBoxSubnet);
            this.panelIP.Controls.Add(this.labelSubnet);
            this.panelIP.Controls.Add(this.labelNetStatus);
            this.panelIP.Controls.Add(this.imageNetStatus);
            this.panelIP.Controls.Add(this.labelMAC);
            this.panelIP.Controls.Add(this.labelMACvalue);
            this.panelIP.Location = new System.Drawing.Point(2, 2);
            this.panelIP.Name = "panelIP";
            this.panelIP.Size = new System.Drawing.Size(270, 330);
            // 
            // labelCName
            // 
            this.labelCName.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelCName.Location = new System.Drawing.Point(2, 6);
            this.labelCName.Name = "labelCName";
            this.labelCName.Size = new System.Drawing.Size(264, 20);
            this.labelCName.Text = "Host Name:";
            // 
            // labelAdapter
            // 
            this.labelAdapter.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelAdapter.Location = new System.Drawing.Point(2, 35);
            this.labelAdapter.Name = "labelAdapter";
            this.labelAdapter.Size = new System.Drawing.Size(70, 20);
            this.labelAdapter.Text = "Adapter:";
            // 
            // comboAdapter
            // 
            this.comboAdapter.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.comboAdapter.Location = new System.Drawing.Point(72, 28);
            this.comboAdapter.Name = "comboAdapter";
            this.comboAdapter.Size = new System.Drawing.Size(190, 22);
            this.comboAdapter.Items.Add("");
            this.comboAdapter.SelectedIndex = 0;
            this.comboAdapter.SelectedIndexChanged += this.comboAdapter_SelectedIndexChanged;
            // 
            // labelNetStatus
            // 
            this.labelNetStatus.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelNetStatus.Location = new System.Drawing.Point(2, 66);
            this.labelNetStatus.Name = "labelNetStatus";
            this.labelNetStatus.Size = new System.Drawing.Size(140, 20);
            this.labelNetStatus.Text = "Status:";
            // 
            // imageNetStatus
            // 
            this.imageNetStatus.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.imageNetStatus.Location = new System.Drawing.Point(142, 66);
            this.imageNetStatus.ImageFirstPart = true;
            this.imageNetStatus.ImageFromTwoBitmap = true;
            this.imageNetStatus.TextAlignVert = TelmeDor.TextAlignH.Left;
            this.imageNetStatus.Name = "imageNetStatus";
            this.imageNetStatus.Size = new System.Drawing.Size(127, 18);
            this.imageNetStatus.Text = "";
            this.imageNetStatus.MouseDown += this.imageNetStatus_MouseDown;
            this.imageNetStatus.MouseUp += this.imageNetStatus_MouseUp;
            // 
            // labelMAC
            // 
            this.labelMAC.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMAC.Location = new System.Drawing.Point(2, 86);
            this.labelMAC.Name = "labelMAC";
            this.labelMAC.Size = new System.Drawing.Size(140, 20);
            this.labelMAC.Text = "MAC address:";
            // 
            // labelMACvalue
            // 
            this.labelMACvalue.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelMACvalue.Location = new System.Drawing.Point(142, 86);
            this.labelMACvalue.Name = "labelMACvalue";
            this.labelMACvalue.Size = new System.Drawing.Size(127, 20);
            this.labelMACvalue.Text = "---";
            // 
            // labelIP
            // 
            this.labelIP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelIP.Location = new System.Drawing.Point(2, 108);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(133, 20);
            this.labelIP.Text = "IP Address:";
            // 
            // textBoxIP
            // 
            this.textBoxIP.AllEnabled = true;
            this.textBoxIP.Location = new System.Drawing.Point(142, 106);
            this.textBoxIP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(100, 23);
            this.textBoxIP.TabIndex = 11;
            this.textBoxIP.TextChanged += this.textBoxGateway_TextChanged;
            this.textBoxIP.Validated += this.textBoxIP_Validated;
            // 
            // labelStaticIP
            // 
            this.labelStaticIP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelStaticIP.Location = new System.Drawing.Point(142, 106);
            this.labelStaticIP.Name = "labelStaticIP";
            this.labelStaticIP.Size = new System.Drawing.Size(120, 23);
            this.labelStaticIP.Text = "0.0.0.0";
            this.labelStaticIP.Visible = false;
            // 
            // labelSubnet
            // 
            this.labelSubnet.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelSubnet.Location = new System.Drawing.Point(2, 136);
            this.labelSubnet.Name = "labelSubnet";
            this.labelSubnet.Size = new System.Drawing.Size(133, 20);
            this.labelSubnet.Text = "Subnet Mask:";
            // 
            // textBoxSubnet
            // 
            this.textBoxSubnet.AllEnabled = true;
            this.textBoxSubnet.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxSubnet.Location = new System.Drawing.Point(142, 134);
            this.textBoxSubnet.Name = "textBoxSubnet";
            this.textBoxSubnet.Size = new System.Drawing.Size(100, 23);
            this.textBoxSubnet.TabIndex = 13;
            this.textBoxSubnet.TextChanged += this.textBoxGateway_TextChanged;
            this.textBoxSubnet.Validated += this.textBoxSubnet_Validated;
            // 
            // labelStaticMask
            // 
            this.labelStaticMask.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelStaticMask.Location = new System.Drawing.Point(142, 136);
            this.labelStaticMask.Name = "labelStaticMask";
            this.labelStaticMask.Size = new System.Drawing.Size(120, 23);
            this.labelStaticMask.Text = "0.0.0.0";
            this.labelStaticMask.Visible = false;
            // 
            // labelGateway
            // 
            this.labelGateway.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelGateway.Location = new System.Drawing.Point(2, 164);
            this.labelGateway.Name = "labelGateway";
            this.labelGateway.Size = new System.Drawing.Size(133, 20);
            this.labelGateway.Text = "Default Gateway:";
            // 
            // textBoxGateway
            // 
            this.textBoxGateway.AllEnabled = true;
            this.textBoxGateway.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxGateway.Location = new System.Drawing.Point(142, 162);
            this.textBoxGateway.Name = "textBoxGateway";
            this.textBoxGateway.Size = new System.Drawing.Size(100, 23);
            this.textBoxGateway.TabIndex = 16;
            this.textBoxGateway.TextChanged += this.textBoxGateway_TextChanged;
            this.textBoxGateway.Validated += this.textBoxGateway_Validated;
            // 
            // labelStaticGate
            // 
            this.labelStaticGate.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelStaticGate.Location = new System.Drawing.Point(142, 164);
            this.labelStaticGate.Name = "labelStaticGate";
            this.labelStaticGate.Size = new System.Drawing.Size(120, 23);
            this.labelStaticGate.Text = "0.0.0.0";
            this.labelStaticGate.Visible = false;
            // 
            // checkDHCP
            // 
            this.checkDHCP.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkDHCP.Location = new System.Drawing.Point(142, 188);
            this.checkDHCP.Name = "checkDHCP";
            this.checkDHCP.Size = new System.Drawing.Size(100, 21);
            this.checkDHCP.TabIndex = 36;
            this.checkDHCP.Text = "DHCP";
            this.checkDHCP.CheckStateChanged += this.checkDHCP_CheckStateChanged;
            // 
            // labelPDns
            // 
            this.labelPDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelPDns.Location = new System.Drawing.Point(2, 212);
            this.labelPDns.Name = "labelPDns";
            this.labelPDns.Size = new System.Drawing.Size(133, 20);
            this.labelPDns.Text = "Primary DNS:";
            // 
            // textBoxPDns
            // 
            this.textBoxPDns.AllEnabled = true;
            this.textBoxPDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxPDns.Location = new System.Drawing.Point(142, 210);
            this.textBoxPDns.Name = "textBoxPDns";
            this.textBoxPDns.Size = new System.Drawing.Size(100, 23);
            this.textBoxPDns.TabIndex = 21;
            this.textBoxPDns.TextChanged += this.textBoxGateway_TextChanged;
            this.textBoxPDns.Validated += this.textBoxPDns_Validated;
            // 
            // labelSDns
            // 
            this.labelSDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelSDns.Location = new System.Drawing.Point(2, 242);
            this.labelSDns.Name = "labelSDns";
            this.labelSDns.Size = new System.Drawing.Size(133, 20);
            this.labelSDns.Text = "Secondary DNS:";
            // 
            // textBoxSDns
            // 
            this.textBoxSDns.AllEnabled = true;
            this.textBoxSDns.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxSDns.Location = new System.Drawing.Point(142, 240);
            this.textBoxSDns.Name = "textBoxSDns";
            this.textBoxSDns.Size = new System.Drawing.Size(100, 23);
            this.textBoxSDns.TabIndex = 24;
            this.textBoxSDns.TextChanged += this.textBoxGateway_TextChanged;
            this.textBoxSDns.Validated += this.textBoxSDns_Validated;
            // 
            // labelPWins
            // 
            this.labelPWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelPWins.Location = new System.Drawing.Point(2, 272);
            this.labelPWins.Name = "labelPWins";
            this.labelPWins.Size = new System.Drawing.Size(133, 20);
            this.labelPWins.Text = "Primary WINS:";
            // 
            // textBoxPWins
            // 
            this.textBoxPWins.AllEnabled = true;
            this.textBoxPWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxPWins.Location = new System.Drawing.Point(142, 270);
            this.textBoxPWins.Name = "textBoxPWins";
            this.textBoxPWins.Size = new System.Drawing.Size(100, 23);
            this.textBoxPWins.TabIndex = 27;
            this.textBoxPWins.TextChanged += this.textBoxGateway_TextChanged;
            this.textBoxPWins.Validated += this.textBoxPWins_Validated;
            // 
            // labelSWins
            // 
            this.labelSWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelSWins.Location = new System.Drawing.Point(2, 302);
            this.labelSWins.Name = "labelSWins";
            this.labelSWins.Size = new System.Drawing.Size(133, 20);
            this.labelSWins.Text = "Secondary WINS:";
            // 
            // textBoxSWins
            // 
            this.textBoxSWins.AllEnabled = true;
            this.textBoxSWins.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.textBoxSWins.Location = new System.Drawing.Point(142, 300);
            this.textBoxSWins.Name = "textBoxSWins";
            this.textBoxSWins.Size = new System.Drawing.Size(100, 23);
            this.textBoxSWins.TabIndex = 30;
            this.textBoxSWins.TextChanged += this.textBoxGateway_TextChanged;
            this.textBoxSWins.Validated += this.textBoxSWins_Validated;
            // 
            // SystemPage
            // 
            this.SystemPage.Controls.Add(this.btnLoadBackup);
            this.SystemPage.Controls.Add(this.btnCreatePosLog);
            this.SystemPage.Controls.Add(this.panelBackup);
            this.SystemPage.Location = new System.Drawing.Point(4, 30);
            this.SystemPage.Name = "SystemPage";
            this.SystemPage.Size = new System.Drawing.Size(512, 334);
            this.SystemPage.Text = "System";
            // 
            // btnLoadBackup
            // 
            this.btnLoadBackup.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnLoadBackup.BorderRounded = true;
            this.btnLoadBackup.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnLoadBackup.ButtonImage = null;
            this.btnLoadBackup.ButtonSecondImage = null;
            this.btnLoadBackup.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnLoadBackup.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnLoadBackup.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnLoadBackup.Location = new System.Drawing.Point(435, 200);
            this.btnLoadBackup.Name = "btnLoadBackup";
            this.btnLoadBackup.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnLoadBackup.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnLoadBackup.Size = new System.Drawing.Size(74, 120);
            this.btnLoadBackup.StayDown = false;
            this.btnLoadBackup.TabIndex = 68;
            this.btnLoadBackup.Text = "Load\r\nbackup";
            this.btnLoadBackup.TransparentImage = false;
            this.btnLoadBackup.Click += this.btnLoadBackup_Click;
            // 
            // btnCreatePosLog
            // 
            this.btnCreatePosLog.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCreatePosLog.BorderRounded = true;
            this.btnCreatePosLog.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCreatePosLog.ButtonImage = null;
            this.btnCreatePosLog.ButtonSecondImage = null;
            this.btnCreatePosLog.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCreatePosLog.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCreatePosLog.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCreatePosLog.Location = new System.Drawing.Point(435, 18);
            this.btnCreatePosLog.Name = "btnCreatePosLog";
            this.btnCreatePosLog.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCreatePosLog.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCreatePosLog.Size = new System.Drawing.Size(74, 60);
            this.btnCreatePosLog.StayDown = false;
            this.btnCreatePosLog.TabIndex = 78;
            this.btnCreatePosLog.Text = "Create\r\nPosLog";
            this.btnCreatePosLog.TransparentImage = false;
            this.btnCreatePosLog.Click += this.btnCreatePosLog_Click;
            // 
            // labelBackupPath
            // 
            this.labelBackupPath.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelBackupPath.Location = new System.Drawing.Point(2, 27);
            this.labelBackupPath.Name = "labelBackupPath";
            this.labelBackupPath.Size = new System.Drawing.Size(358, 20);
            this.labelBackupPath.Text = "Path:";
            // 
            // btnBackupPath
            // 
            this.btnBackupPath.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupPath.BorderRounded = true;
            this.btnBackupPath.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnBackupPath.ButtonImage = null;
            this.btnBackupPath.ButtonSecondImage = null;
            this.btnBackupPath.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupPath.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupPath.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnBackupPath.Location = new System.Drawing.Point(360, 25);
            this.btnBackupPath.Name = "btnBackupPath";
            this.btnBackupPath.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnBackupPath.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnBackupPath.Size = new System.Drawing.Size(68, 24);
            this.btnBackupPath.StayDown = false;
            this.btnBackupPath.TabIndex = 69;
            this.btnBackupPath.Text = "Change";
            this.btnBackupPath.TransparentImage = false;
            this.btnBackupPath.Click += this.btnBackupPath_Click;
            // 
            // panelBackup
            // 
            this.panelBackup.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelBackup.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelBackup.Controls.Add(this.checkBoxSystemReport);
            this.panelBackup.Controls.Add(this.labelBackupPath);
            this.panelBackup.Controls.Add(this.btnBackupPath);
            this.panelBackup.Controls.Add(this.checkBoxSending);
            this.panelBackup.Controls.Add(this.checkBoxZip);
            this.panelBackup.Controls.Add(this.labelDescr);
            this.panelBackup.Controls.Add(this.textBoxDescr);
            this.panelBackup.Controls.Add(this.progressBar);
            this.panelBackup.Controls.Add(this.labelProgressSave);
            this.panelBackup.Controls.Add(this.panelLastLogs);
            this.panelBackup.Controls.Add(this.btnBackupSave);
            this.panelBackup.Controls.Add(this.labelBackup);
            this.panelBackup.Controls.Add(this.checkBoxLogs);
            this.panelBackup.Location = new System.Drawing.Point(2, 2);
            this.panelBackup.Name = "panelBackup";
            this.panelBackup.Size = new System.Drawing.Size(430, 330);
            // 
            // checkBoxSaveDriveParams
            // 
            this.checkBoxSystemReport.Font = new System.Drawing.Font("Arial", 10, System.Drawing.FontStyle.Regular);
            this.checkBoxSystemReport.Location = new System.Drawing.Point(10, 66);
            this.checkBoxSystemReport.Name = "checkBoxSaveDriveParams";
            this.checkBoxSystemReport.Size = new System.Drawing.Size(219, 22);
            this.checkBoxSystemReport.TabIndex = 75;
            this.checkBoxSystemReport.Text = "System report && drive params.";
            // 
            // checkBoxZip
            // 
            this.checkBoxZip.Checked = true;
            this.checkBoxZip.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxZip.Location = new System.Drawing.Point(235, 45);
            this.checkBoxZip.Name = "checkBoxZip";
            this.checkBoxZip.Size = new System.Drawing.Size(185, 22);
            this.checkBoxZip.TabIndex = 50;
            this.checkBoxZip.Text = "Copy NC file(s)";
            // 
            // checkBoxSending
            // 
            this.checkBoxSending.Checked = true;
            this.checkBoxSending.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxSending.Location = new System.Drawing.Point(235, 66);
            this.checkBoxSending.Name = "checkBoxSending";
            this.checkBoxSending.Size = new System.Drawing.Size(185, 22);
            this.checkBoxSending.TabIndex = 51;
            this.checkBoxSending.Text = "Sending Email";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 280);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(410, 25);
            this.progressBar.Visible = true;
            // 
            // labelProgressSave
            // 
            this.labelProgressSave.Location = new System.Drawing.Point(10, 310);
            this.labelProgressSave.Name = "labelProgressSave";
            this.labelProgressSave.Size = new System.Drawing.Size(410, 19);
            // 
            // panelLastLogs
            // 
            this.panelLastLogs.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelLastLogs.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelLastLogs.Controls.Add(this.labelLastLogs);
            this.panelLastLogs.Controls.Add(this.radio3week2);
            this.panelLastLogs.Controls.Add(this.radio1day);
            this.panelLastLogs.Controls.Add(this.radio2week1);
            this.panelLastLogs.Controls.Add(this.radio4week3);
            this.panelLastLogs.Location = new System.Drawing.Point(10, 90);
            this.panelLastLogs.Name = "panelLastLogs";
            this.panelLastLogs.Size = new System.Drawing.Size(410, 46);
            // 
            // labelLastLogs
            // 
            this.labelLastLogs.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelLastLogs.Location = new System.Drawing.Point(2, 2);
            this.labelLastLogs.Name = "labelLastLogs";
            this.labelLastLogs.Size = new System.Drawing.Size(406, 20);
            this.labelLastLogs.Text = "Last";
            // 
            // radio3week2
            // 
            this.radio3week2.Enabled = false;
            this.radio3week2.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radio3week2.Location = new System.Drawing.Point(210, 22);
            this.radio3week2.Name = "radio3week2";
            this.radio3week2.Size = new System.Drawing.Size(100, 21);
            this.radio3week2.TabIndex = 48;
            this.radio3week2.TabStop = false;
            this.radio3week2.Text = "2 week";
            // 
            // radio1day
            // 
            this.radio1day.Enabled = false;
            this.radio1day.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radio1day.Location = new System.Drawing.Point(10, 22);
            this.radio1day.Name = "radio1day";
            this.radio1day.Size = new System.Drawing.Size(100, 21);
            this.radio1day.TabIndex = 46;
            this.radio1day.Text = "1 day";
            // 
            // radio2week1
            // 
            this.radio2week1.Checked = true;
            this.radio2week1.Enabled = false;
            this.radio2week1.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radio2week1.Location = new System.Drawing.Point(110, 22);
            this.radio2week1.Name = "radio2week1";
            this.radio2week1.Size = new System.Drawing.Size(100, 21);
            this.radio2week1.TabIndex = 47;
            this.radio2week1.TabStop = false;
            this.radio2week1.Text = "1 week";
            // 
            // radio4week3
            // 
            this.radio4week3.Checked = false;
            this.radio4week3.Enabled = false;
            this.radio4week3.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.radio4week3.Location = new System.Drawing.Point(310, 22);
            this.radio4week3.Name = "radio4week3";
            this.radio4week3.Size = new System.Drawing.Size(98, 21);
            this.radio4week3.TabIndex = 49;
            this.radio4week3.TabStop = false;
            this.radio4week3.Text = "4 week";
            // 
            // btnBackupSave
            // 
            this.btnBackupSave.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupSave.BorderRounded = true;
            this.btnBackupSave.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnBackupSave.ButtonImage = null;
            this.btnBackupSave.ButtonSecondImage = null;
            this.btnBackupSave.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.btnBackupSave.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupSave.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBackupSave.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnBackupSave.Location = new System.Drawing.Point(60, 225);
            this.btnBackupSave.Name = "btnBackupSave";
            this.btnBackupSave.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnBackupSave.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnBackupSave.Size = new System.Drawing.Size(310, 45);
            this.btnBackupSave.StayDown = false;
            this.btnBackupSave.TabIndex = 44;
            this.btnBackupSave.Text = "Save backup";
            this.btnBackupSave.TransparentImage = false;
            this.btnBackupSave.Click += this.btnBackupSave_Click;
            // 
            // labelBackup
            // 
            this.labelBackup.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelBackup.Location = new System.Drawing.Point(2, 2);
            this.labelBackup.Name = "labelBackup";
            this.labelBackup.Size = new System.Drawing.Size(264, 20);
            this.labelBackup.Text = "Backup:";
            // 
            // checkBoxLogs
            // 
            this.checkBoxLogs.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.checkBoxLogs.Location = new System.Drawing.Point(10, 45);
            this.checkBoxLogs.Name = "checkBoxLogs";
            this.checkBoxLogs.Size = new System.Drawing.Size(410, 22);
            this.checkBoxLogs.TabIndex = 36;
            this.checkBoxLogs.Text = "Export Logs and error.txt";
            this.checkBoxLogs.CheckStateChanged += this.checkBoxLogs_CheckStateChanged;
            // 
            // SecurityPage
            // 
            this.SecurityPage.Controls.Add(this.panelSecurity);
            this.SecurityPage.Location = new System.Drawing.Point(4, 30);
            this.SecurityPage.Name = "SecurityPage";
            this.SecurityPage.Size = new System.Drawing.Size(512, 334);
            this.SecurityPage.Text = "Security";
            // 
            // panelSecurity
            // 
            this.panelSecurity.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelSecurity.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelSecurity.Controls.Add(this.nPanel_TimMod);
            this.panelSecurity.Controls.Add(this.nPanel_ESMod);
            this.panelSecurity.Controls.Add(this.textPermissions);
            this.panelSecurity.Location = new System.Drawing.Point(2, 2);
            this.panelSecurity.Name = "panelSecurity";
            this.panelSecurity.Size = new System.Drawing.Size(507, 334);
            // 
            // nPanel_TimMod
            // 
            this.nPanel_TimMod.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nPanel_TimMod.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.nPanel_TimMod.Controls.Add(this.label_AddTime);
            this.nPanel_TimMod.Controls.Add(this.buttonDelay);
            this.nPanel_TimMod.Location = new System.Drawing.Point(363, 239);
            this.nPanel_TimMod.Name = "nPanel_TimMod";
            this.nPanel_TimMod.Size = new System.Drawing.Size(136, 88);
            this.nPanel_TimMod.Visible = false;
            // 
            // label_AddTime
            // 
            this.label_AddTime.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label_AddTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.label_AddTime.Font = new System.Drawing.Font("Tahoma", 10, TelmeDor.Config.FontStyleText);
            this.label_AddTime.Location = new System.Drawing.Point(3, 3);
            this.label_AddTime.MultiLine = false;
            this.label_AddTime.Name = "label_AddTime";
            this.label_AddTime.ScrollEnable = false;
            this.label_AddTime.Size = new System.Drawing.Size(130, 18);
            this.label_AddTime.TabIndex = 12;
            this.label_AddTime.Text = "Additional Time";
            this.label_AddTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.label_AddTime.VisibleAllText = true;
            // 
            // buttonDelay
            // 
            this.buttonDelay.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonDelay.BorderRounded = true;
            this.buttonDelay.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.buttonDelay.ButtonImage = null;
            this.buttonDelay.ButtonSecondImage = null;
            this.buttonDelay.Font = new System.Drawing.Font("Tahoma", 10, TelmeDor.Config.FontStyleText);
            this.buttonDelay.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonDelay.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonDelay.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonDelay.Location = new System.Drawing.Point(30, 27);
            this.buttonDelay.Name = "buttonDelay";
            this.buttonDelay.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonDelay.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonDelay.Size = new System.Drawing.Size(75, 40);
            this.buttonDelay.StayDown = false;
            this.buttonDelay.TabIndex = 3;
            this.buttonDelay.Text = "Set";
            this.buttonDelay.TransparentImage = false;
            this.buttonDelay.Click += this.buttonDelay_Click;
            // 
            // nPanel_ESMod
            // 
            this.nPanel_ESMod.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nPanel_ESMod.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.nPanel_ESMod.Controls.Add(this.labelOptMod);
            this.nPanel_ESMod.Controls.Add(this.buttonGenerate);
            this.nPanel_ESMod.Controls.Add(this.labelProgress);
            this.nPanel_ESMod.Controls.Add(this.comboPermType);
            this.nPanel_ESMod.Controls.Add(this.buttonOpen);
            this.nPanel_ESMod.Location = new System.Drawing.Point(6, 239);
            this.nPanel_ESMod.Name = "nPanel_ESMod";
            this.nPanel_ESMod.Size = new System.Drawing.Size(351, 88);
            // 
            // labelOptMod
            // 
            this.labelOptMod.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelOptMod.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.labelOptMod.Font = new System.Drawing.Font("Tahoma", 8, TelmeDor.Config.FontStyleText);
            this.labelOptMod.Location = new System.Drawing.Point(3, 3);
            this.labelOptMod.MultiLine = false;
            this.labelOptMod.Name = "labelOptMod";
            this.labelOptMod.ScrollEnable = false;
            this.labelOptMod.Size = new System.Drawing.Size(345, 18);
            this.labelOptMod.TabIndex = 11;
            this.labelOptMod.TabStop = false;
            this.labelOptMod.Text = "File operations:";
            this.labelOptMod.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelOptMod.VisibleAllText = true;
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGenerate.BorderRounded = true;
            this.buttonGenerate.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.buttonGenerate.ButtonImage = null;
            this.buttonGenerate.ButtonSecondImage = null;
            this.buttonGenerate.Font = new System.Drawing.Font("Tahoma", 10, TelmeDor.Config.FontStyleText);
            this.buttonGenerate.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGenerate.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonGenerate.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonGenerate.Location = new System.Drawing.Point(186, 25);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonGenerate.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonGenerate.Size = new System.Drawing.Size(75, 40);
            this.buttonGenerate.StayDown = false;
            this.buttonGenerate.TabIndex = 7;
            this.buttonGenerate.Text = "File Save";
            this.buttonGenerate.TransparentImage = false;
            this.buttonGenerate.Click += this.buttonSave_Click;
            // 
            // labelProgress
            // 
            this.labelProgress.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelProgress.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.labelProgress.Font = new System.Drawing.Font("Tahoma", 8, TelmeDor.Config.FontStyleText);
            this.labelProgress.Location = new System.Drawing.Point(5, 64);
            this.labelProgress.MultiLine = false;
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.ScrollEnable = false;
            this.labelProgress.Size = new System.Drawing.Size(175, 21);
            this.labelProgress.TabIndex = 6;
            this.labelProgress.TabStop = false;
            this.labelProgress.Text = "Progress...";
            this.labelProgress.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.labelProgress.VisibleAllText = true;
            // 
            // comboPermType
            // 
            this.comboPermType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboPermType.Font = new System.Drawing.Font("Tahoma", 10, TelmeDor.Config.FontStyleText);
            this.comboPermType.Location = new System.Drawing.Point(5, 26);
            this.comboPermType.Name = "comboPermType";
            this.comboPermType.Size = new System.Drawing.Size(175, 32);
            this.comboPermType.TabIndex = 10;
            this.comboPermType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPermType.SelectedIndexChanged += this.comboPermType_SelectedIndexChanged;
            // 
            // buttonOpen
            // 
            this.buttonOpen.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpen.BorderRounded = true;
            this.buttonOpen.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.buttonOpen.ButtonImage = null;
            this.buttonOpen.ButtonSecondImage = null;
            this.buttonOpen.Font = new System.Drawing.Font("Tahoma", 10, TelmeDor.Config.FontStyleText);
            this.buttonOpen.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpen.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.buttonOpen.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.buttonOpen.Location = new System.Drawing.Point(267, 25);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.buttonOpen.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonOpen.Size = new System.Drawing.Size(75, 40);
            this.buttonOpen.StayDown = false;
            this.buttonOpen.TabIndex = 9;
            this.buttonOpen.Text = "File Open";
            this.buttonOpen.TransparentImage = false;
            this.buttonOpen.Click += btn_Open_Click;
            // 
            // textPermissions
            // 
            this.textPermissions.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.textPermissions.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            this.textPermissions.Font = new System.Drawing.Font("Tahoma", 8, TelmeDor.Config.FontStyleText);
            this.textPermissions.Location = new System.Drawing.Point(6, 7);
            this.textPermissions.MultiLine = true;
            this.textPermissions.Name = "textPermissions";
            this.textPermissions.ScrollEnable = false;
            this.textPermissions.Size = new System.Drawing.Size(493, 226);
            this.textPermissions.TabIndex = 11;
            this.textPermissions.TabStop = false;
            this.textPermissions.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.textPermissions.VisibleAllText = true;
            // 
            // textBoxDescr
            // 
            this.textBoxDescr.AllEnabled = true;
            this.textBoxDescr.Location = new System.Drawing.Point(118, 140);
            this.textBoxDescr.Multiline = true;
            this.textBoxDescr.Name = "textBoxDescr";
            this.textBoxDescr.ScrollBars = ScrollBars.Both;
            this.textBoxDescr.Size = new System.Drawing.Size(302, 80);
            this.textBoxDescr.TabIndex = 46;
            // 
            // labelDescr
            // 
            this.labelDescr.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 10, TelmeDor.Config.FontStyleText);
            this.labelDescr.Location = new System.Drawing.Point(12, 140);
            this.labelDescr.Name = "labelDescr";
            this.labelDescr.Size = new System.Drawing.Size(104, 80);
            this.labelDescr.Text = "Error description:";
            // 
            // panelSysLang
            // 
            this.panelSysLang.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelSysLang.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelSysLang.Controls.Add(this.comboSysLang);
            this.panelSysLang.Controls.Add(this.labelSysLang);
            this.panelSysLang.Controls.Add(this.panelHelp);
            this.panelSysLang.Location = new System.Drawing.Point(2, 2);
            this.panelSysLang.Name = "panelSysLang";
            this.panelSysLang.Size = new System.Drawing.Size(506, 92);
            // 
            // comboSysLang
            // 
            this.comboSysLang.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.comboSysLang.Location = new System.Drawing.Point(170, 5);
            this.comboSysLang.Name = "comboSysLang";
            this.comboSysLang.Size = new System.Drawing.Size(330, 30);
            this.comboSysLang.TabIndex = 1;
            this.comboSysLang.SelectedIndexChanged += this.comboSysLang_SelectedIndexChanged;
            // 
            // labelSysLang
            // 
            this.labelSysLang.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelSysLang.Location = new System.Drawing.Point(2, 10);
            this.labelSysLang.Name = "labelSysLang";
            this.labelSysLang.Size = new System.Drawing.Size(192, 22);
            this.labelSysLang.Text = "System language:";
            // 
            // btnCancel4
            // 
            this.btnCancel4.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel4.BorderRounded = true;
            this.btnCancel4.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnCancel4.ButtonImage = null;
            this.btnCancel4.ButtonSecondImage = null;
            this.btnCancel4.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel4.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnCancel4.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnCancel4.Location = new System.Drawing.Point(435, 280);
            this.btnCancel4.Name = "btnCancel4";
            this.btnCancel4.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnCancel4.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCancel4.Size = new System.Drawing.Size(75, 52);
            this.btnCancel4.StayDown = false;
            this.btnCancel4.TabIndex = 6;
            this.btnCancel4.Text = "Cancel";
            this.btnCancel4.TransparentImage = false;
            this.btnCancel4.Click += this.btnCancel_Click;
            // 
            // panelCpage
            // 
            this.panelCpage.BorderColor = System.Drawing.SystemColors.GrayText;
            this.panelCpage.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.SUNKEN;
            this.panelCpage.Controls.Add(this.comboCodepage);
            this.panelCpage.Controls.Add(this.labelCodepage);
            this.panelCpage.Controls.Add(this.comboKbLang);
            this.panelCpage.Controls.Add(this.labelKbLang);
            this.panelCpage.Controls.Add(this.comboLang);
            this.panelCpage.Controls.Add(this.labelLang);
            this.panelCpage.Location = new System.Drawing.Point(2, 93);
            this.panelCpage.Name = "panelCpage";
            this.panelCpage.Size = new System.Drawing.Size(430, 138);
            // 
            // btnLang
            // 
            this.btnLang.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnLang.BorderRounded = true;
            this.btnLang.BorderStyle = CalraDor.Btn.tBorderStyle.Double;
            this.btnLang.ButtonImage = null;
            this.btnLang.ButtonSecondImage = null;
            this.btnLang.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnLang.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnLang.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btnLang.Location = new System.Drawing.Point(435, 200);
            this.btnLang.Name = "btnLang";
            this.btnLang.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnLang.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnLang.Size = new System.Drawing.Size(75, 76);
            this.btnLang.StayDown = false;
            this.btnLang.TabIndex = 5;
            this.btnLang.Text = "OK";
            this.btnLang.TransparentImage = false;
            this.btnLang.Click += this.btnLang_Click;
            // 
            // comboKbLang
            // 
            this.comboKbLang.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.comboKbLang.Location = new System.Drawing.Point(170, 50);
            this.comboKbLang.Name = "comboKbLang";
            this.comboKbLang.Size = new System.Drawing.Size(255, 30);
            this.comboKbLang.TabIndex = 2;
            this.comboKbLang.SelectedIndexChanged += this.comboKbLang_SelectedIndexChanged;
            // 
            // labelKbLang
            // 
            this.labelKbLang.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelKbLang.Location = new System.Drawing.Point(2, 55);
            this.labelKbLang.Name = "labelKbLang";
            this.labelKbLang.Size = new System.Drawing.Size(192, 20);
            this.labelKbLang.Text = "Keyboard :";
            // 
            // comboCodepage
            // 
            this.comboCodepage.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.comboCodepage.Location = new System.Drawing.Point(170, 5);
            this.comboCodepage.Name = "comboCodepage";
            this.comboCodepage.Size = new System.Drawing.Size(255, 30);
            this.comboCodepage.TabIndex = 3;
            this.comboCodepage.SelectedIndexChanged += this.comboCodepage_SelectedIndexChanged;
            // 
            // labelCodepage
            // 
            this.labelCodepage.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12, TelmeDor.Config.FontStyleText);
            this.labelCodepage.Location = new System.Drawing.Point(2, 10);
            this.labelCodepage.Name = "labelCodepage";
            this.labelCodepage.Size = new System.Drawing.Size(192, 22);
            this.labelCodepage.Text = "Codepage :";
            // 
            // StyleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(524, 394);
            this.ClientSizeMain = new System.Drawing.Size(520, 368);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "StyleForm";
            this.Text = "Settings";
            this.ClientPanel.ResumeLayout(false);
            this.SettingsTab.ResumeLayout(false);
            this.StylesPage.ResumeLayout(false);
            this.StylesTab.ResumeLayout(false);
            this.Brown.ResumeLayout(false);
            this.Blue.ResumeLayout(false);
            this.Gray.ResumeLayout(false);
            this.SimpleFlat.ResumeLayout(false);
            this.SimpleWhite.ResumeLayout(false);
            this.SettingsPage.ResumeLayout(false);
            this.panelKeyb.ResumeLayout(false);
            this.panelMouse.ResumeLayout(false);
            this.panelMOP.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.DisplayPage.ResumeLayout(false);
            this.panelHelp.ResumeLayout(false);
            this.panelCpage.ResumeLayout(false);
            this.panelCal.ResumeLayout(false);
            this.panelScreen.ResumeLayout(false);
            this.panelRes.ResumeLayout(false);
            this.DatePage.ResumeLayout(false);
            this.panelReg.ResumeLayout(false);
            this.panelDate.ResumeLayout(false);
            this.MemPage.ResumeLayout(false);
            this.panelMem.ResumeLayout(false);
            this.IPPage.ResumeLayout(false);
            this.panelIP.ResumeLayout(false);
            this.SystemPage.ResumeLayout(false);
            this.panelBackup.ResumeLayout(false);
            this.panelLastLogs.ResumeLayout(false);
            this.SecurityPage.ResumeLayout(false);
            this.panelSecurity.ResumeLayout(false);
            this.nPanel_TimMod.ResumeLayout(false);
            this.nPanel_ESMod.ResumeLayout(false);
            this.panelSysLang.ResumeLayout(false);
            this.panelMail.ResumeLayout(false);
            this.panelMailAuto.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
