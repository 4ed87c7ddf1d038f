/*
 * Holds the state of a settings form derived from TouchForm. That state covers change flags,
 * option values, security and memory figures, a fixed list of cultures, and the controls for its
 * style, display, date, memory, network, system and security tabs. Outside code subscribes to
 * EventValueApply, and its handlers are combined into the private _rApply delegate. The Modified
 * property ties one dirty flag to what the user sees: when the flag flips, the window title gains
 * or loses a trailing asterisk, and five action buttons are enabled or disabled together. Fields
 * without initializers start at their type defaults, so the form begins unmodified.
 */
using System;
using System.Windows.Forms;
using TelmeDor;
using System.Resources;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace CalraDor
{
  public partial class StyleForm : TouchForm
  {

    #region Private fields

    private long lOpTime;
    private TimeSpan tsOpTime;
    private bool bIsError;

    private bool bInitAll;
    private Process prExplorer;
    private Process prTouch1;

    /// <summary>
    /// This is a public delegate field rather than an event, so outside code can add handlers with
    /// += and can also replace the whole list with =. It is null until a handler is attached, so
    /// any caller invoking it has to check for null first.
    /// </summary>
    public EventHandler EventDateChange;
    /// <summary>
    /// Each stream holds an open file handle from its creation until it is disposed. Both fields
    /// start null because neither has an initializer.
    /// </summary>
    private StreamReader sr;
    private StreamWriter sw;
    /// <summary>
    /// The false initializers repeat the default C# gives every bool field. The flags below without
    /// one, from bEnableFreezeAWin to bGetIPinfoRun, therefore also start false, and ints such as
    /// iIconsDir and languageIndex start at 0.
    /// </summary>
    private bool bSetLang = false;
    private bool bChangeIP = false;
    private bool bActIp = false;
    private bool bChangeMail = false;
    private bool bChangeDispl = false;
    private bool bChangeProgLang = false;
    private bool bChangeDate = false;
    private bool bChangeTime = false;
    private bool bEnableFreezeAWin;
    private bool bEnableFreezeSWin;
    private bool bClickOk;
    private bool bEnableBeep;
    private bool bEnableButtLogs;
    private bool bEnableBeepKey;
    private bool bLeftHand;
    private bool bIconsXml;
    private int iIconsDir;
    private int languageIndex;

    private bool bLoad;
    private int thWork;
    private int thComp;
    private int thCt;
    private bool bGetIPinfoRun;

    // переменная для событий
    private EventValueApplyDelegate _rApply;


    /// <summary>
    /// The array is built anew for every form instance, with 31 entries in the order written, from
    /// bg-BG at position 0 to zh-TW at position 30. Each CultureInfo constructor throws an
    /// ArgumentException-derived exception if the platform does not know the name. Such an
    /// exception aborts creation of the form, so every entry must be a name the target system
    /// supports.
    /// </summary>
    private CultureInfo[] cInfoList = new CultureInfo[]{
                    new CultureInfo("bg-BG"),
                    new CultureInfo("cs-CZ"),
                    new CultureInfo("da-DK"),
                    new CultureInfo("de-DE"),
                    new CultureInfo("el-GR"),
                    new CultureInfo("en-GB"),
                    new CultureInfo("en-US"),
                    new CultureInfo("es-ES"),
                    new CultureInfo("fi-FI"),
                    new CultureInfo("fr-FR"),
                    new CultureInfo("hr-HR"),
                    new CultureInfo("hu-HU"),
                    new CultureInfo("it-IT"),
                    new CultureInfo("ja-JP"),
                    new CultureInfo("ko-KR"),
                    new CultureInfo("ms-MY"),
                    new CultureInfo("nb-NO"),
                    new CultureInfo("nl-NL"),
                    new CultureInfo("pl-PL"),
                    new CultureInfo("pt-PT"),
                    new CultureInfo("ro-RO"),
                    new CultureInfo("ru-RU"),
                    new CultureInfo("sk-SK"),
                    new CultureInfo("sv-SE"),
                    new CultureInfo("tr-TR"),
                    new CultureInfo("uk-UA"),
                    new CultureInfo("zh-CHS"),
                    new CultureInfo("zh-CN"),
                    new CultureInfo("zh-CHT"),
                    new CultureInfo("zh-HK"),
                    new CultureInfo("zh-TW")
                };

    private bool btnDisForBackup;
    /// <summary>
    /// None of the Security_ or memory fields has an initializer. Security_FData and
    /// Security_FileName start null and the numeric fields start at 0, so any code that reads them
    /// before they are assigned sees those defaults.
    /// </summary>
    private byte[] Security_FData;
    private string Security_FileName;
    private int Security_cnt;
    private ushort Security_Refresh;
    private int Security_Year;
    private int Security_Type;
    private uint Security_Ser;
    private int Security_Ch;
    private int Security_ChTyp;
    private int Security_Ax;
    private int Security_Sp;
    private uint Security_Dat;
    private long Security_PayDat;
    private long Security_PayOffset;
    private bool Security_GetNOk;
    private int iStorePages;
    private int iRamPage;
    private int iPageSize;
    private ulong uMemVal;

    // делегат для события ProcessExited - внешняя программа завершена
    private ProcExitedDelegate ProcExited;

    /// <summary>
    /// Backing field for Modified, starting false to match a form with no pending changes. Writing
    /// this field directly skips the title and button updates that the Modified setter performs.
    /// </summary>
    private bool bModified;

    // переменная для событий
    private EventChangeColorDelegate _Color;

    #endregion

    #region Controls

    private System.ComponentModel.IContainer components;
    private VelretorMenuItem miTouchCal;
    private VelretorMenuItem menuItem2;
    private VelretorMenuItem menuItem3;
    private VelretorMenuItem menuItem4;
    private VelretorMenuItem menuItem5;
    private VelretorMenuItem menuItem6;
    private VelretorMenuItem menuItem7;
    private VelretorMenuItem menuItem8;
    private VelretorMenuItem menuItem1;
    private TabControl SettingsTab;
    private TabPage StylesPage;
    private TabControl StylesTab;
    private TabPage LanguagePage;
    private TabPage Brown;
    private TabPage Blue;
    private TabPage Gray;
    private TabPage SimpleFlat;
    private TabPage SimpleWhite;
    private Style styleBrown;
    private Style styleBlue;
    private Style styleGray;
    private Style styleSimpleFlat;
    private Style styleSimpleWhite;
    private TabPage SettingsPage;
    private CheckBox checkBoxSound;
    private CheckBox checkBoxLogButtons;
    private VELRETORPanel panelMOP;
    private Label labelMOP;
    private Label labelLang;
    private Label labelKey;
    private Label labelKey1;
    private Label labelMouse;
    private Label labelDclickTime;
    private NumericTextBox textBoxDclickTime;
    private VELRETORComboBox comboLang;
    private Label labelPanel1;
    private RadioButton radioSw1;
    private RadioButton radioHw1;
    private Label labelPanel4;
    private RadioButton radioSw4;
    private RadioButton radioHw4;
    private Label labelPanel3;
    private RadioButton radioSw3;
    private RadioButton radioHw3;
    private Label labelPanel2;
    private RadioButton radioSw2;
    private RadioButton radioHw2;
    private Panel panel1;
    private Panel panel4;
    private Panel panel3;
    private Panel panel2;
    private Btn btnCancel;
    /// <summary>
    /// btnApply, together with btnDate, btnDispl, btnIP and btnLang, has its Enabled state driven
    /// by Modified. All five become usable only after Modified has been set to true, and they are
    /// disabled again when it returns to false.
    /// </summary>
    private Btn btnApply;
    private Btn btnRegAllSave;
    private Btn btnCal;
    private Btn btnRegLoad;
    private Btn btnRegSave;
    private Btn btnCancel1;
    private Btn btnDispl;
    private Btn btnCancel3;
    private Btn btnDate;
    private Btn btnCancel2;
    private Btn btnIP;
    private Btn btnGetIP;
    private Btn btnCPanel;
    private Btn btnCancel4;
    private Btn btnLang;
    private Label labelIPAddress;
    private CheckBox checkBoxBeepUsb;
    private VELRETORPanel panelScreen;
    private CheckBox checkBoxLeft;
    private CheckBox checkBoxEditor;
    private CheckBox checkBoxPlcButtonInverse;
    private CheckBox checkBoxPlcNoChangeColor;
    private CheckBox checkBoxOpenWin;
    private VELRETORPanel panelDirIcons;
    private Label labelIcons;
    private Label labelDirDrives;
    private Label labelVis;
    private RadioButton radioIconNone;
    private RadioButton radioIconSmall;
    private RadioButton radioIconBig;
    private CheckBox checkBoxVisDrives;
    private FileDialogOpenNew velretorOpenFileDialog;
    private FileDialogSaveNew velretorSaveFileDialog;
    private VELRETORPanel panelRes;
    private RadioButton radioRes3;
    private RadioButton radioRes2;
    private RadioButton radioRes1;
    private CheckBox checkRes1;
    private CheckBox checkSize2;
    private CheckBox checkSize1;
    private CheckBox checkRes2;
    private CheckBox checkSize3;
    private CheckBox checkBoxDisTouch;
    private CheckBox checkBaseGesture;
    private MonthCalendar monthCalendar;
    private NumericUpDown numericYear;
    private DateTimePicker dateTimePicker;
    private TrackBar trackMem;
    private Label labelYear;
    private Label labelRes;
    private Label labelTime;
    private Label labelNowInfo;
    private VELRETORLabel labelMemInfo;
    private Btn buttonGC;
    private Label labelMem;
    private VELRETORLabel labelOpTime;
    private VELRETORPanel panelMem;
    private VELRETORPanel panelIP;
    private NumericTextBox textBoxGateway;
    private Label labelGateway;
    private NumericTextBox textBoxSubnet;
    private Label labelSubnet;
    private NumericTextBox textBoxIP;
    private Label labelStaticIP;
    private Label labelStaticMask;
    private Label labelStaticGate;
    private Label labelIP;
    private Label labelSWins;
    private Label labelPWins;
    private NumericTextBox textBoxPWins;
    private Label labelSDns;
    private NumericTextBox textBoxSDns;
    private Label labelPDns;
    private NumericTextBox textBoxPDns;
    private NumericTextBox textBoxSWins;
    private Label labelNetStatus;
    private Label labelMAC;
    private Label labelMACvalue;
    private ImageControl imageNetStatus;
    private CheckBox checkBoxRegKeys;
    private VELRETORLabel labelMemInfoS;
    private Label labelMemProg;
    private Label labelMemStore;
    private VELRETORPanel panelDate;
    private CheckBox checkDHCP;
    private Label labelMemSizePr;
    private Label labelMemSizeSt;
    private TabPage DisplayPage;
    private TabPage DatePage;
    private TabPage MemPage;
    private TabPage IPPage;
    private TabPage SystemPage;
    private TabPage SecurityPage;
    private Label labelMemExtra;
    private VELRETORPanel panelReg;
    private Label labelReg;
    private Label labelCName;
    private Label labelAdapter;
    private VELRETORComboBox comboAdapter;
    private WebBrowser webBrowser;
    private CheckBox checkBoxErrorSound;
    private Label label5;
    private Label labelmax;
    private Btn btnSelInactive;
    private VELRETORPanel panelKeyb;
    private VELRETORPanel panelMouse;
    private CheckBox checkBoxFreezSaved;
    private CheckBox checkBoxFreezeAll;
    private CheckBox checkBoxPosSign;
    private CheckBox checkBoxPosPlus;
    private Btn btnScreenSaver;
    private VELRETORPanel panelHelp;
    private VELRETORPanel panelCpage;
    private Label labelHelp;
    private VELRETORComboBox comboHelp;
    private TrackBar trackErrorSound;
    private VELRETORPanel panelBackup;
    private Btn btnBackupSave;
    private Label labelBackup;
    private CheckBox checkBoxLogs;
    private RadioButton radio4week3;
    private RadioButton radio3week2;
    private RadioButton radio2week1;
    private RadioButton radio1day;
    private VELRETORPanel panelLastLogs;
    private Label labelLastLogs;
    private ProgressBar progressBar;
    private Label labelProgressSave;
    private VELRETORPanel panelCal;
    private VELRETORComboBox comboCalib;
    private VELRETORPanel panelSecurity;
    private Btn buttonDelay;
    private Btn buttonGenerate;
    private VELRETORLabel labelProgress;
    private Btn buttonOpen;
    private VELRETORComboBox comboPermType;
    private VELRETORLabel textPermissions;
    private VELRETORPanel nPanel_ESMod;
    private VELRETORLabel labelOptMod;
    private VELRETORPanel nPanel_TimMod;
    private VELRETORLabel label_AddTime;
    private Label labelDescr;
    private NumericTextBox textBoxDescr;
    private VELRETORPanel panelSysLang;
    private VELRETORComboBox comboSysLang;
    private Label labelSysLang;
    private VELRETORComboBox comboKbLang;
    private Label labelKbLang;
    private VELRETORComboBox comboCodepage;
    private Label labelCodepage;
    private Btn btnRegDelAdmin;
    private CheckBox checkBoxZip;
    private CheckBox checkBoxSending;
    private CheckBox checkBoxAutoKb;
    private Btn btnLoadBackup;
    private Btn btnBackupPath;
    private Btn btnCreatePosLog;
    private Label labelBackupPath;
    private VELRETORPanel panelXmlIcons;
    private VELRETORLabel labelXmlIcons;
    private RadioButton radioXmlBig;
    private RadioButton radioXmlSmall;
    private CheckBox checkBoxSystemReport;
    private Btn btnMail;
    private CheckBox checkBoxMailSend;
    private VELRETORPanel panelMail;
    private Label labelMail;
    private Label labelMailSmtp;
    private Label labelMailSmtpPort;
    private Label labelMailUserName;
    private Label labelMailPassword;
    private Label labelMailSendFrom;
    private Label labelMailSendTo;
    private CheckBox checkBoxMailSsl;
    private CheckBox checkBoxMailAuthor;
    private NumericTextBox textBoxMailSmtp;
    private NumericTextBox textBoxMailSmtpPort;
    private NumericTextBox textBoxMailUserName;
    private NumericTextBox textBoxMailPassword;
    private NumericTextBox textBoxMailSendFrom;
    private NumericTextBox textBoxMailSendTo;
    private VELRETORLabel labelMailTUserName;
    private VELRETORLabel labelMailTPassword;
    private VELRETORLabel labelMailTSendTo;
    private VELRETORPanel panelMailAuto;
    private Label labelMailSendToAuto;
    private NumericTextBox textBoxMailSendToAuto;
    private CheckBox checkBoxMailAutoErr;
    private CheckBox checkBoxMailAutoFin;
    private CheckBox checkBoxMailAutoFinNr;
    private NumericUpDown numMailAutoFinNr;
    private NumericTextBox textPing;
    private Btn btnPing;

    #endregion

    #region Public events handler

    /// <summary>
    /// Описывает формат делегата обрабтчика события.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1003")]
    public event EventValueApplyDelegate EventValueApply
    {
      // The += combines delegates, so a handler added twice is called twice per raise. Adding null
      // leaves the list unchanged.
      add { _rApply += value; }
      // The -= removes the last matching occurrence of the handler, and removing one that was
      // never added changes nothing. Removing the final handler sets _rApply back to null, so code
      // raising the event must check for null before invoking it.
      remove { _rApply -= value; }
    }

    /// <summary>
    /// Dirty flag for the form's pending settings. Reading it has no side effects; writing it has
    /// side effects only when the value actually changes.
    /// </summary>
    public bool Modified
    {
      get { return bModified; }
      set
      {
        // Equal values are skipped, so repeated assignments cost nothing. Because bModified starts
        // false, assigning false before any true touches neither Text nor a button, and the
        // buttons keep their initial Enabled state until the first switch to true. The five button
        // fields must be non-null before that first switch, or the setter throws a
        // NullReferenceException.
        if (bModified != value)
        {
          bModified = value;
          // Example: with Caption "Settings", setting true gives Text "Settings*" and setting
          // false gives "Settings". Text is rebuilt from Caption each time instead of being
          // edited, so the asterisk never doubles however often the flag flips.
          if (bModified) Text = Caption + "*";
          else Text = Caption;
          // The five buttons always take the same value as the flag, in a fixed order. Setting
          // Modified to false disables them all at once, even if only one of them had been used to
          // make the change.
          btnApply.Enabled = bModified;
          btnDate.Enabled = bModified;
          btnDispl.Enabled = bModified;
          btnIP.Enabled = bModified;
          btnLang.Enabled = bModified;
        }
      }
    }

    #endregion
  }
}
