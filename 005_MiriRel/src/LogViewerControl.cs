/*
 * Hosts a log viewer with a from/to date range, a pop-up month calendar for picking either date, a
 * time log diagram and ten toggle soft keys. SetDateFrom and SetDateTo work in two steps. The
 * first call with true hides the viewer and opens a centred calendar with an apply button. A
 * second call while the calendar is open, or a call with false, passes the date to SetDate, clears
 * the viewer and shows it again. The soft keys keep their pressed state in bitsBut, and each press
 * reruns the GetState method chosen by iLastMode. Double-clicking a diagram row switches back to
 * the viewer at that row, and viewer line changes are passed on to EventSelectLineChanged
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        /// <summary>
        /// Height in pixels of the apply button that SetDateFrom and SetDateTo place 10 pixels
        /// below the calendar.
        /// </summary>
        private int iBtnHeight = 32;
        private TextBox editbox = new TextBox();
        private Label labelbox = new Label();
        private Control parentControl = null;
        private VELRETORFormBase parentForm = null;
        private VELRETORFormPanelBase parentPanel = null;
        /// <summary>
        /// Read once in the constructor and copied to TimeLogDiagram.PCVersion, so it must be set
        /// before the control is constructed; later changes do not reach the diagram.
        /// </summary>
        public static Boolean PCVersion = false;
        /// <summary>
        /// Backing delegates for the three public events; the custom add/remove accessors combine
        /// handlers here, so each raise site checks for null because no handler may be attached.
        /// </summary>
        private EventHandler _eventSetcLine = null;
        private EventItemsClickDelegate _eventClick = null;
        private EventSelectLineChangedDelegate _changeLine = null;
        /// <summary>
        /// When true, GetBoundsForCenter measures its span from the right edge of LDateTo to
        /// btnBack instead of from LDateFrom to LDateTo.
        /// </summary>
        private static Boolean DateToFront = false;
        /// <summary>
        /// Last value given to DateLabelEnabled, applied to the date labels and range buttons by
        /// SetLabelEnabledToCalendar.
        /// </summary>
        private Boolean bDateLabelEn = true;
        private Boolean bDateOrder = false;
        /// <summary>
        /// Set to true by SetDateFrom and to the opposite of its argument by SetDateTo.
        /// </summary>
        private Boolean bDateFrom = false;
        public Boolean SetrefreshLine = false;
        private Boolean bAllRead = false;
        public SortedList<long, string> LogFilesByTime = new SortedList<long, string>();
        public SortedList<long, string> LogBinFilesByTime = new SortedList<long, string>();
        private IEnumerator<KeyValuePair<long, string>> EnumLogFilesByTime = null;
        private IEnumerator<KeyValuePair<long, string>> EnumLogBinFilesByTime = null;
        private Boolean resizeable = false;
        /// <summary>
        /// Holds the line data of the current viewer line.
        /// </summary>
        private ViewerStruct CurrentLine;
        /// <summary>
        /// TickFrom and TickTo are preselected in the calendar when SetDateFrom or SetDateTo opens
        /// it.
        /// </summary>
        private DateTime TickFrom, TickTo;
        /// <summary>
        /// Chooses which GetState method btn_Click calls after a soft key changes: 1, 2 or 3; the
        /// initial 0 calls none.
        /// </summary>
        private int iLastMode;
        private String texttimeVal = "";
        private String texttimeMes = "";
        private Int32 lastPartscount = -1;
        private DateTime[] timeAct = new DateTime[Config.NumberOfChannels + 1];
        private TimeLogDiagram.TimeLogState[] lastState = new TimeLogDiagram.TimeLogState[Config.NumberOfChannels + 1];
        /// <summary>
        /// One bit per soft key, index 0 to 9, holding that key's StayDown state after btn_Click.
        /// </summary>
        private CMath.IntBits bitsBut = new CMath.IntBits();
        private Size saveSize = new Size();
        private String strErrDay = "";
        private Boolean blogNCside, blogStartMess, blogNCready;
        private int readch;
        private int readindex;
        private DateTime timeVal, timeValLast, timeActstart, timeActfirst, timeActNextDaystart;
        private CMath.IntBits bitStartSave = new CMath.IntBits(0);
        private int errorDayNr;

        private IContainer components;
        private VELRETORLabel LDateFrom;
        private VELRETORLabel LDateTo;
        private MonthCalendar monthCalendar1;
        private VELRETORViewer velretorViewer1;
        private VELRETORLabel LDateText;
        private Btn btnSetDate;
        private Btn SoftKey0;
        private Btn SoftKey1;
        private Btn SoftKey9;
        private Btn SoftKey8;
        private Btn SoftKey7;
        private Btn SoftKey6;
        private Btn SoftKey5;
        private Btn SoftKey4;
        private Btn SoftKey3;
        private Btn SoftKey2;
        private VELRETORLabel LViewer;
        private TimeLogDiagram timeLogDiagram;
        private Btn btnBack;
        private Btn btnFore;
        private Btn btnDay;
        private Btn btnWeek;
        private Btn btnMonth;
        private Btn btnRefresh;
       
        public event EventHandler EventSetCurrentLine
        {
            add { _eventSetcLine += value; }
            remove { _eventSetcLine -= value; }
        }
        public event EventItemsClickDelegate EventItemsClick
        {
            add { _eventClick += value; }
            remove { _eventClick -= value; }
        }
        public event EventSelectLineChangedDelegate EventSelectLineChanged
        {
            add { _changeLine += value; }
            remove { _changeLine -= value; }
        }
        /// <summary>
        /// Write-only: stores the flag and applies it at once to the date labels and range buttons.
        /// </summary>
        public Boolean DateLabelEnabled
        {
            set 
            { 
                bDateLabelEn = value;
                SetLabelEnabledToCalendar();
            }
        }
        /// <summary>
        /// Each control is skipped while still null, and any exception thrown while setting the
        /// properties is swallowed. btnRefresh is shown or hidden by the flag, while the other
        /// controls are only enabled or disabled.
        /// </summary>
        private void SetLabelEnabledToCalendar()
        {
            try
            {
                if (LDateFrom != null)
                {
                    LDateFrom.Enabled = bDateLabelEn;
                }
                if(LDateTo != null)
                {
                    LDateTo.Enabled = bDateLabelEn;
                }
                if (LDateText != null)
                {
                    LDateText.Enabled = bDateLabelEn;
                }
                if (btnRefresh != null)
                {
                    btnRefresh.Visible = bDateLabelEn;
                }
                if (btnDay != null)
                {
                    btnDay.Enabled = bDateLabelEn;
                }
                if (btnWeek != null)
                {
                    btnWeek.Enabled = bDateLabelEn;
                }
                if (btnMonth != null)
                {
                    btnMonth.Enabled = bDateLabelEn;
                }
            }
            catch { }
        }
       
        /// <summary>
        /// The order of these steps matters: the designer controls must exist before events are
        /// attached, and all ten keys are set to StayDown before btn_Click(null, null) copies their
        /// states into bitsBut, so every filter bit starts set.
        /// </summary>
        public LogViewerControl()
        {
            InitializeComponent();
            velretorViewer1.StatusVisible = true;
            velretorViewer1.EventSelectLineChange += new VELRETORViewer.EventSelectLineChangeDelegate(velretorViewer_EventSelectLineChange);
            timeLogDiagram.Visible = false;
            TimeLogDiagram.PCVersion = PCVersion;
            timeLogDiagram.DoubleClick += new EventHandler(timeLogDiagram_DoubleClick);
            bitsBut.IntNumber = 0;
            SoftKey0.StayDown = true; SoftKey1.StayDown = true; SoftKey2.StayDown = true; SoftKey3.StayDown = true;
            SoftKey4.StayDown = true; SoftKey5.StayDown = true; SoftKey6.StayDown = true; SoftKey7.StayDown = true;
            SoftKey8.StayDown = true; SoftKey9.StayDown = true;
            
            // With a null sender btn_Click only syncs all ten bits; iLastMode is still 0 here, so
            // no GetState method runs during construction.
            btn_Click(null, null);

            float iFont = 12;
            // Font size scales with display height and DPI, with a floor of 10. For example, a
            // height value of 1020 with a scale of 1.5 gives 12 × 1.5 = 18, while 680 gives 8 and
            // is raised to 10.
            iFont = ((Display.GetHeightForFont / 85) * Config.ScaleDPI);
            if (iFont < 10) iFont = 10;
            SoftKey0.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey1.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey2.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey3.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey4.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey5.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey6.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey7.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey8.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            SoftKey9.Font = new Font(Font.Name, iFont, FontStyle.Regular);
            LViewer.Font = new Font(Font.Name, 10, FontStyle.Regular);
            btnRefresh.Font = new Font(btnRefresh.Font.Name, btnRefresh.Font.Size, FontStyle.Regular);
            labelbox.Font = Font;
            labelbox.Text = "2019.12.24";
            labelbox.AutoSize = true;

            SoftKey0.Text = "PLC"; SoftKey1.Text = "MEAS"; SoftKey2.Text = "CH_NC"; SoftKey3.Text = "CH";
            SoftKey4.Text = "#3000"; SoftKey5.Text = "#3006"; SoftKey6.Text = "-"; SoftKey7.Text = "-";
            SoftKey8.Text = "SYSNC"; SoftKey9.Text = "SYS";
            btnRefresh.Text = CommonText.MenuRefresh;
            btnDay.Text = "o";
            btnWeek.Text = "<";
            btnMonth.Text = "<<";
            this.Text = MiriRel_Language.Text_Log;
            btnSetDate.Visible = false;
            btnSetDate.Text = CommonText.TextMenuApply;
            monthCalendar1.FirstDayOfWeek = Day.Monday;
        }
        /// <summary>
        /// Layout is suspended while the colours of the viewer, labels, buttons and diagram are
        /// set, then resumed once at the end.
        /// </summary>
        public void SetMyFormStyle(Color back, Color fore)
        {
            this.SuspendLayout();
            this.ForeColor = fore;
            this.BackColor = back;
            velretorViewer1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorInactiveBack, Display.ColorEditText, Display.ColorActiveForm, Display.ColorActiveBack, Display.ColorError, Display.ColorComment, Display.ColorCommentSelect);
            LDateFrom.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorInactiveBorder);
            LDateTo.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorInactiveBorder);
            LDateText.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorInactiveBorder);
            LViewer.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorInactiveBorder);
            btnBack.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnFore.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnBack.ButtonImage = Display.ButtonBackBmp;
            btnFore.ButtonImage = Display.ButtonForwardBmp;
            // The back and forward buttons fall back to text arrows when the display supplies no
            // bitmap, and clear their text when it does.
            if(btnBack.ButtonImage == null) btnBack.Text = "<"; else btnBack.Text = "";
            if(btnFore.ButtonImage == null) btnFore.Text = ">"; else btnFore.Text = "";

            SoftKey0.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey2.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey3.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey4.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey5.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey6.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey7.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey8.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            SoftKey9.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnRefresh.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnDay.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnWeek.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnMonth.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            btnSetDate.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, this.ForeColor, Display.ColorAlternateBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
            if (timeLogDiagram != null)
            {
                timeLogDiagram.SetColors(this.BackColor, Display.ColorActiveText, Display.ColorActiveBack);
            }
            this.ResumeLayout();
        }
        public override System.Drawing.Font Font
        { 
            get { return base.Font; } 
            set
            {
                base.Font = value;
                // velretorViewer1 is null until InitializeComponent creates it, and a font can be
                // assigned before that.
                if (velretorViewer1 != null) velretorViewer1.Font = value;
            } 
        }
        /// <summary>
        /// Each overload fills its own field. GetParentRect checks parentForm first, then
        /// parentPanel, then parentControl, so if several are set the form wins.
        /// </summary>
        public void SetParentForm(VELRETORFormBase setparent)
        {
            parentForm = setparent;
        }
        public void SetParentForm(VELRETORFormPanelBase setparent)
        {
            parentPanel = setparent;
        }
        public void SetParentForm(Control setparent)
        {
            parentControl = setparent;
        }
        /// <summary>
        /// Write-only: the diagram takes its channel from Config.KeyboardChSelNr each time its
        /// visibility is set, whether it is being shown or hidden.
        /// </summary>
        public Boolean SetVisibleDiagram
        {
            set 
            {
                timeLogDiagram.ChannelIndex = Config.KeyboardChSelNr;
                timeLogDiagram.Visible = value; 
            }
        }
        public Bitmap GetBitmapCircle()
        {
            if (timeLogDiagram != null)
            {
                return timeLogDiagram.GetBitmapCircle();
            }
            else return null;
        }
        /// <summary>
        /// First call with true while the calendar is hidden: hides the viewer, centres the
        /// calendar and preselects TickFrom. Second call with true while it is visible, or any call
        /// with false: calls SetDate(true), clears the viewer and shows it again.
        /// </summary>
        public void SetDateFrom(Boolean setfrom)
        {
            bDateFrom = setfrom;
            if (setfrom)
            {
                if (monthCalendar1.Visible)
                {
                    SetDate(true);
                    velretorViewer1.ClearAllItems(true);
                    SetViewBasicControl(true);
                }
                else
                {
                    SetViewBasicControl(false);
                    // Centres the calendar in this control; for example, a width of 800 and a
                    // calendar width of 240 put its left edge at 280.
                    monthCalendar1.Location = new Point((this.Width - monthCalendar1.Width) / 2, (this.Height - monthCalendar1.Height) / 2);
                    monthCalendar1.Visible = true;

                    LDateText.Visible = true;
                    // The caption sits 10 pixels above the calendar and is as tall as LDateFrom;
                    // the apply button sits 10 pixels below it.
                    LDateText.Bounds = new Rectangle(monthCalendar1.Left, monthCalendar1.Top - (LDateFrom.Height + 10), monthCalendar1.Width, LDateFrom.Height);
                    LDateText.Text = MiriRel_Language.LogDateFrom;
                    btnSetDate.Bounds = new Rectangle(monthCalendar1.Left, monthCalendar1.Top + monthCalendar1.Height + 10, monthCalendar1.Width, iBtnHeight);
                    btnSetDate.Visible = true;

                    monthCalendar1.TodayDate = DateTime.Now;
                    monthCalendar1.SelectionStart = TickFrom;
                    monthCalendar1.SelectionEnd = TickFrom;
                    monthCalendar1.Focus();
                }
            }
            else
            {
                SetDate(true);
                velretorViewer1.ClearAllItems(true);
                SetViewBasicControl(true);
            }
        }
        /// <summary>
        /// Mirrors SetDateFrom, but with TickTo and SetDate(false); bDateFrom becomes false
        /// whenever setto is true.
        /// </summary>
        public void SetDateTo(Boolean setto)
        {
            bDateFrom = !setto;
            if (setto)
            {
                if (monthCalendar1.Visible)
                {
                    SetDate(false);
                    velretorViewer1.ClearAllItems(true);
                    SetViewBasicControl(true);
                }
                else
                {
                    SetViewBasicControl(false);
                    monthCalendar1.Location = new Point((this.Width - monthCalendar1.Width) / 2, (this.Height - monthCalendar1.Height) / 2);
                    monthCalendar1.Visible = true;

                    LDateText.Visible = true;
                    // LDateFrom's height sizes this caption too, as it does in SetDateFrom.
                    LDateText.Bounds = new Rectangle(monthCalendar1.Left, monthCalendar1.Top - (LDateFrom.Height + 10), monthCalendar1.Width, LDateFrom.Height);
                    LDateText.Text = MiriRel_Language.LogDateTo;
                    btnSetDate.Bounds = new Rectangle(monthCalendar1.Left, monthCalendar1.Top + monthCalendar1.Height + 10, monthCalendar1.Width, iBtnHeight);
                    btnSetDate.Visible = true;

                    monthCalendar1.TodayDate = DateTime.Now;
                    monthCalendar1.SelectionStart = TickTo;
                    monthCalendar1.SelectionEnd = TickTo;
                    monthCalendar1.Focus();
                }
            }
            else
            {
                SetDate(false);
                velretorViewer1.ClearAllItems(true);
                SetViewBasicControl(true);
            }
        }
        /// <summary>
        /// Returns the gap between the two date labels, with offs pixels of margin on each side.
        /// For example, LDateFrom at left 10 with width 100, LDateTo at left 400 and offs 5 give l
        /// = 115 and w = 400 − 5 − 115 = 280.
        /// </summary>
        public Rectangle GetBoundsForCenter(int offs, Boolean needthis)
        {
            int l;
            int t;
            int w;
            int h;
            l = LDateFrom.Left + LDateFrom.Width + offs;
            t = LDateFrom.Top;
            w = LDateTo.Left - offs - l;
            h = LDateTo.Height;

            if (DateToFront)
            {
                l = LDateTo.Left + LDateTo.Width + offs;
                w = (btnBack.Left - offs) - l;
            }
            // Negative values, such as when the labels overlap, are clamped to 0, so the width can
            // be zero but never negative.
            if (l < 0) l = 0;
            if (t < 0) t = 0;
            if (w < 0) w = 0;
            if (h < 0) h = 0;

            // With needthis the rectangle is shifted by this control's position and by its direct
            // parent's position only; ancestors further up are not added.
            if (needthis)
            {
                l += this.Left;
                t += this.Top;
                if (this.Parent != null)
                {
                    l += this.Parent.Left;
                    t += this.Parent.Top;
                }
            }

            return new Rectangle(l, t, w, h);
        }
        /// <summary>
        /// The diagram and its circle are hidden in both cases; only the viewer and its caption
        /// follow the argument.
        /// </summary>
        public void SetViewBasicControl(Boolean reset)
        {
            velretorViewer1.Visible = reset;
            LViewer.Visible = reset;
            timeLogDiagram.Visible = false;
            timeLogDiagram.VisibleCircle = false;
        }
        public void SetLineNext(Boolean forward)
        {
            if (velretorViewer1 != null)
            {
                if (velretorViewer1.Visible)
                {
                    if (velretorViewer1.Lines != null)
                    {
                        int iLine = velretorViewer1.GetLine();
                        if (forward)
                        {
                            iLine++;
                        }
                        else
                        {
                            iLine--;
                        }
                        if (iLine >= 0 && iLine < velretorViewer1.Lines.Count)
                        {
                            velretorViewer1.SetLine(iLine, true, -1, -1, 0);
                        }
                    }
                }
            }
        }
        public Boolean VisibleViewer
        {
            get
            {
                if (velretorViewer1 != null)
                {
                    return velretorViewer1.Visible;
                }
                return false;
            }
        }
        public Boolean VisibleDiagram
        {
            get
            {
                if (timeLogDiagram != null)
                {
                    return timeLogDiagram.Visible;
                }
                return false;
            }
        }
        /// <summary>
        /// Walks up to the root control. Returns null when the root is not a VELRETORForm.
        /// </summary>
        private VELRETORForm GetParentForm
        {
            get
            {
                Control con = this.Parent;
                while (con.Parent != null)
                {
                    con = con.Parent;
                }
                if(con is VELRETORForm)
                {
                    return (con as VELRETORForm);
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the bounds of the registered parent, shifted toward outer coordinates. A panel
        /// is shifted by its top-level control's position, only when it has a parent. A plain
        /// control gets every ancestor's Left and Top added. With nothing registered, this
        /// control's own bounds relative to its parent are returned.
        /// </summary>
        private Rectangle GetParentRect()
        {
            if (parentForm != null)
            {
                return parentForm.Bounds;
            }
            else if (parentPanel != null)
            {
                Rectangle parentRect = parentPanel.Bounds;
                if (parentPanel.Parent != null && parentPanel.TopLevelControl != null)
                {
                    parentRect.X += parentPanel.TopLevelControl.Left;
                    parentRect.Y += parentPanel.TopLevelControl.Top;
                }
                return parentRect;
            }
            else if (parentControl != null)
            {
                Rectangle parentRect = parentControl.Bounds;
                if (parentControl.Parent != null)
                {
                    for (Control ParentControl = parentControl.Parent; ParentControl != null; ParentControl = ParentControl.Parent)
                    {
                        parentRect.X += ParentControl.Left;
                        parentRect.Y += ParentControl.Top;
                    }
                }
                return parentRect;
            }
            return new Rectangle(this.Left, this.Top, this.Width, this.Height);
        }
        /// <summary>
        /// A button press flips that button's StayDown state first, so the bit stored afterwards is
        /// the new state. A null sender instead copies all ten key states into bitsBut.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            int i;
            if (sender != null)
            {
                i = ((Btn)sender).IndexItemNr;
                ((Btn)sender).StayDown = !((Btn)sender).StayDown;
                // Buttons with a negative IndexItemNr take their bit number from the single
                // character at index 3 of their Name.
                if (i < 0)
                {
                    String s = ((Btn)sender).Name;
                    s = s.Substring(3, 1);
                    if (s.Length > 0)
                    {
                        i = Convert.ToInt32(s);
                    }
                }
                if (i >= 0)
                {
                    bitsBut[i] = ((Btn)sender).StayDown;
                }
            }
            else
            {
                bitsBut[0] = SoftKey0.StayDown;
                bitsBut[1] = SoftKey1.StayDown;
                bitsBut[2] = SoftKey2.StayDown;
                bitsBut[3] = SoftKey3.StayDown;
                bitsBut[4] = SoftKey4.StayDown;
                bitsBut[5] = SoftKey5.StayDown;
                bitsBut[6] = SoftKey6.StayDown;
                bitsBut[7] = SoftKey7.StayDown;
                bitsBut[8] = SoftKey8.StayDown;
                bitsBut[9] = SoftKey9.StayDown;
            }
            // Calls the GetState method chosen by iLastMode: 1, 2 and 3 select GetStateFromTo,
            // GetStateAll and GetStateCurrentBin; any other value calls none.
            switch (iLastMode)
            {
                case 1: GetStateFromTo(); break;
                case 2: GetStateAll(); break;
                case 3: GetStateCurrentBin(); break;
            }
        }
        /// <summary>
        /// Acts only when the diagram reports a row to jump to (RowIndexJump ≥ 0). The viewer is
        /// made visible and EventItemsClick subscribers get 3 and true before the viewer selects
        /// that row.
        /// </summary>
        private void timeLogDiagram_DoubleClick(object sender, EventArgs e)
        {
            if (timeLogDiagram.RowIndexJump >= 0)
            {
                timeLogDiagram.Visible = false;
                velretorViewer1.Visible = true;
                if (_eventClick != null)
                {
                    _eventClick(3, true, new EventArgs());
                }
                velretorViewer1.SetLine(timeLogDiagram.RowIndexJump, true, -1, -1, 0);
            }
        }
        /// <summary>
        /// Passes the viewer's line and scroll flag unchanged to EventSelectLineChanged
        /// subscribers, if any are attached.
        /// </summary>
        private void velretorViewer_EventSelectLineChange(int line, Boolean changescroll)
        {
            if (_changeLine != null)
            {
                _changeLine(line, changescroll);
            }
        }
        /// <summary>
        /// Returns whatever the viewer reports as its active line.
        /// </summary>
        public String GetActLine()
        {
            return velretorViewer1.GetActLine();
        }
    }
}
