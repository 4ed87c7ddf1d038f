using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        public delegate void EventSelectLineChangedDelegate(int line, bool changescroll);

        public delegate void EventItemsClickDelegate(int senderInd, bool dclick, EventArgs e);

        /// <summary>
        /// Layout and captions load from LogViewerControl's resources; all soft keys share btn_Click,
        /// distinguished by IndexItemNr.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewerControl));
            this.LDateFrom = new TelmeDor.VELRETORLabel();
            this.LDateTo = new TelmeDor.VELRETORLabel();
            this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.velretorViewer1 = new TelmeDor.VELRETORViewer();
            this.LDateText = new TelmeDor.VELRETORLabel();
            this.btnSetDate = new CalraDor.Btn(this.components);
            this.SoftKey0 = new CalraDor.Btn(this.components);
            this.SoftKey1 = new CalraDor.Btn(this.components);
            this.SoftKey2 = new CalraDor.Btn(this.components);
            this.SoftKey3 = new CalraDor.Btn(this.components);
            this.SoftKey4 = new CalraDor.Btn(this.components);
            this.SoftKey5 = new CalraDor.Btn(this.components);
            this.SoftKey6 = new CalraDor.Btn(this.components);
            this.SoftKey7 = new CalraDor.Btn(this.components);
            this.SoftKey8 = new CalraDor.Btn(this.components);
            this.SoftKey9 = new CalraDor.Btn(this.components);
            this.LViewer = new TelmeDor.VELRETORLabel();
            this.timeLogDiagram = new TelmeDor.TimeLogDiagram();
            this.btnBack = new CalraDor.Btn(this.components);
            this.btnFore = new CalraDor.Btn(this.components);
            this.btnDay = new CalraDor.Btn(this.components);
            this.btnWeek = new CalraDor.Btn(this.components);
            this.btnMonth = new CalraDor.Btn(this.components);
            this.btnRefresh = new CalraDor.Btn(this.components);
            this.SuspendLayout();
            // 
            // LDateFrom
            // 
            this.LDateFrom.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LDateFrom.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            resources.ApplyResources(this.LDateFrom, "LDateFrom");
            this.LDateFrom.MultiLine = false;
            this.LDateFrom.Name = "LDateFrom";
            this.LDateFrom.ScrollEnable = false;
            this.LDateFrom.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.LDateFrom.VisibleAllText = true;
            this.LDateFrom.DoubleClick += new System.EventHandler(this.LDateFrom_DoubleClick);
            this.LDateFrom.Click += new System.EventHandler(this.LDateFrom_Click);
            this.LDateFrom.GotFocus += new System.EventHandler(this.LDateFrom_GotFocus);
            // 
            // LDateTo
            // 
            this.LDateTo.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LDateTo.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.Single;
            resources.ApplyResources(this.LDateTo, "LDateTo");
            this.LDateTo.MultiLine = false;
            this.LDateTo.Name = "LDateTo";
            this.LDateTo.ScrollEnable = false;
            this.LDateTo.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.LDateTo.VisibleAllText = true;
            this.LDateTo.DoubleClick += new System.EventHandler(this.LDateTo_DoubleClick);
            this.LDateTo.Click += new System.EventHandler(this.LDateTo_Click);
            this.LDateTo.GotFocus += new System.EventHandler(this.LDateTo_GotFocus);
            // 
            // monthCalendar1
            // 
            resources.ApplyResources(this.monthCalendar1, "monthCalendar1");
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.monthCalendar1_KeyUp);
            // 
            // LDateText
            // 
            this.LDateText.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LDateText.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LDateText, "LDateText");
            this.LDateText.MultiLine = false;
            this.LDateText.Name = "LDateText";
            this.LDateText.ScrollEnable = false;
            this.LDateText.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleCenter;
            this.LDateText.VisibleAllText = true;
            this.LDateText.DoubleClick += new System.EventHandler(this.LDateText_DoubleClick);
            this.LDateText.Click += new System.EventHandler(this.LDateText_Click);
            this.LDateText.GotFocus += new System.EventHandler(this.LDateText_GotFocus);
            // 
            // velretorViewer1
            // 
            this.velretorViewer1.BackColor = System.Drawing.Color.White;
            this.velretorViewer1.EnableScrollSelectline = true;
            resources.ApplyResources(this.velretorViewer1, "velretorViewer1");
            this.velretorViewer1.Name = "velretorViewer1";
            this.velretorViewer1.ScrollAutoEnabled = true;
            this.velretorViewer1.SelectColor = System.Drawing.SystemColors.ActiveCaption;
            this.velretorViewer1.StatusOnlyRow = true;
            this.velretorViewer1.StatusSearchEnable = true;
            this.velretorViewer1.StatusSearchLower = false;
            this.velretorViewer1.StatusSearchRowNumber = false;
            this.velretorViewer1.StatusSearchVisible = true;
            this.velretorViewer1.StatusVisible = false;
            // 
            // btnSetDate
            // 
            this.btnSetDate.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnSetDate.BorderRounded = true;
            this.btnSetDate.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.btnSetDate.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnSetDate.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnSetDate.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.btnSetDate, "btnSetDate");
            this.btnSetDate.Name = "btnSetDate";
            this.btnSetDate.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnSetDate.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnSetDate.StayDown = false;
            this.btnSetDate.TransparentImage = false;
            this.btnSetDate.Click += new System.EventHandler(this.btnSetDate_Click);
            // 
            // SoftKey0
            // 
            this.SoftKey0.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey0.BorderRounded = true;
            this.SoftKey0.IndexItemNr = 0;
            this.SoftKey0.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey0.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey0.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey0.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey0, "btn0");
            this.SoftKey0.Name = "btn0";
            this.SoftKey0.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey0.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey0.StayDown = false;
            this.SoftKey0.TransparentImage = false;
            this.SoftKey0.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey1
            // 
            this.SoftKey1.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey1.BorderRounded = true;
            this.SoftKey1.IndexItemNr = 1;
            this.SoftKey1.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey1.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey1.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey1, "btn1");
            this.SoftKey1.Name = "btn1";
            this.SoftKey1.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey1.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey1.StayDown = false;
            this.SoftKey1.TransparentImage = false;
            this.SoftKey1.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey2
            // 
            this.SoftKey2.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey2.BorderRounded = true;
            this.SoftKey2.IndexItemNr = 2;
            this.SoftKey2.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey2.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey2.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey2.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey2, "btn2");
            this.SoftKey2.Name = "btn2";
            this.SoftKey2.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey2.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey2.StayDown = false;
            this.SoftKey2.TransparentImage = false;
            this.SoftKey2.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey3
            // 
            this.SoftKey3.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey3.BorderRounded = true;
            this.SoftKey3.IndexItemNr = 3;
            this.SoftKey3.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey3.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey3.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey3.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey3, "btn3");
            this.SoftKey3.Name = "btn3";
            this.SoftKey3.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey3.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey3.StayDown = false;
            this.SoftKey3.TransparentImage = false;
            this.SoftKey3.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey4
            // 
            this.SoftKey4.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey4.BorderRounded = true;
            this.SoftKey4.IndexItemNr = 4;
            this.SoftKey4.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey4.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey4.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey4.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey4, "btn4");
            this.SoftKey4.Name = "btn4";
            this.SoftKey4.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey4.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey4.StayDown = false;
            this.SoftKey4.TransparentImage = false;
            this.SoftKey4.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey5
            // 
            this.SoftKey5.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey5.BorderRounded = true;
            this.SoftKey5.IndexItemNr = 5;
            this.SoftKey5.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey5.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey5.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey5.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey5, "btn5");
            this.SoftKey5.Name = "btn5";
            this.SoftKey5.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey5.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey5.StayDown = false;
            this.SoftKey5.TransparentImage = false;
            this.SoftKey5.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey6
            // 
            this.SoftKey6.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey6.BorderRounded = true;
            this.SoftKey6.IndexItemNr = 6;
            this.SoftKey6.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey6.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey6.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey6.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey6, "btn6");
            this.SoftKey6.Name = "btn6";
            this.SoftKey6.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey6.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey6.StayDown = false;
            this.SoftKey6.TransparentImage = false;
            this.SoftKey6.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey7
            // 
            this.SoftKey7.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey7.BorderRounded = true;
            this.SoftKey7.IndexItemNr = 7;
            this.SoftKey7.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey7.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey7.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey7.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey7, "btn7");
            this.SoftKey7.Name = "btn7";
            this.SoftKey7.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey7.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey7.StayDown = false;
            this.SoftKey7.TransparentImage = false;
            this.SoftKey7.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey8
            // 
            this.SoftKey8.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey8.BorderRounded = true;
            this.SoftKey8.IndexItemNr = 8;
            this.SoftKey8.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey8.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey8.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey8.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey8, "btn8");
            this.SoftKey8.Name = "btn8";
            this.SoftKey8.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey8.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey8.StayDown = false;
            this.SoftKey8.TransparentImage = false;
            this.SoftKey8.Click += new System.EventHandler(this.btn_Click);
            // 
            // SoftKey9
            // 
            this.SoftKey9.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey9.BorderRounded = true;
            this.SoftKey9.IndexItemNr = 9;
            this.SoftKey9.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.SoftKey9.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey9.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.SoftKey9.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.SoftKey9, "btn9");
            this.SoftKey9.Name = "btn9";
            this.SoftKey9.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.SoftKey9.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.SoftKey9.StayDown = false;
            this.SoftKey9.TransparentImage = false;
            this.SoftKey9.Click += new System.EventHandler(this.btn_Click);
            // 
            // LViewer
            // 
            this.LViewer.BorderColor = System.Drawing.SystemColors.GrayText;
            this.LViewer.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            resources.ApplyResources(this.LViewer, "LViewer");
            this.LViewer.MultiLine = false;
            this.LViewer.Name = "LViewer";
            this.LViewer.ScrollEnable = false;
            this.LViewer.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.LViewer.VisibleAllText = true;
            this.LViewer.DoubleClick += new System.EventHandler(this.LViewer_DoubleClick);
            // 
            // timeLogDiagram
            // 
            resources.ApplyResources(this.timeLogDiagram, "timeLogDiagram");
            this.timeLogDiagram.Name = "timeLogDiagram";
            // 
            // btnBack
            // 
            this.btnBack.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBack.BorderRounded = true;
            this.btnBack.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.btnBack.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnBack.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnBack.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnBack.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnBack.StayDown = false;
            this.btnBack.TransparentImage = false;
            this.btnBack.DoubleClick += new System.EventHandler(this.btnBack_DoubleClick);
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnFore
            // 
            this.btnFore.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnFore.BorderRounded = true;
            this.btnFore.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.btnFore.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnFore.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnFore.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.btnFore, "btnFore");
            this.btnFore.Name = "btnFore";
            this.btnFore.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnFore.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnFore.StayDown = false;
            this.btnFore.TransparentImage = false;
            this.btnFore.DoubleClick += new System.EventHandler(this.btnFore_DoubleClick);
            this.btnFore.Click += new System.EventHandler(this.btnFore_Click);
            // 
            // btnDay
            // 
            this.btnDay.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnDay.BorderRounded = true;
            this.btnDay.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.btnDay.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnDay.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnDay.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.btnDay, "btnDay");
            this.btnDay.Name = "btnDay";
            this.btnDay.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnDay.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnDay.StayDown = false;
            this.btnDay.TransparentImage = false;
            this.btnDay.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // btnWeek
            // 
            this.btnWeek.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnWeek.BorderRounded = true;
            this.btnWeek.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.btnWeek.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnWeek.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnWeek.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.btnWeek, "btnWeek");
            this.btnWeek.Name = "btnWeek";
            this.btnWeek.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnWeek.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnWeek.StayDown = false;
            this.btnWeek.TransparentImage = false;
            this.btnWeek.Click += new System.EventHandler(this.btnWeek_Click);
            // 
            // btnMonth
            // 
            this.btnMonth.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnMonth.BorderRounded = true;
            this.btnMonth.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.btnMonth.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnMonth.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnMonth.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.btnMonth, "btnMonth");
            this.btnMonth.Name = "btnMonth";
            this.btnMonth.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnMonth.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnMonth.StayDown = false;
            this.btnMonth.TransparentImage = false;
            this.btnMonth.Click += new System.EventHandler(this.btnMonth_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRefresh.BorderRounded = true;
            this.btnRefresh.BorderStyle = CalraDor.Btn.tBorderStyle.FixedSingle;
            this.btnRefresh.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btnRefresh.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnRefresh.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btnRefresh.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnRefresh.StayDown = false;
            this.btnRefresh.TransparentImage = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // LogViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "LogViewerControl";
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnMonth);
            this.Controls.Add(this.btnWeek);
            this.Controls.Add(this.btnDay);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnFore);
            this.Controls.Add(this.timeLogDiagram);
            this.Controls.Add(this.LViewer);
            this.Controls.Add(this.SoftKey9);
            this.Controls.Add(this.SoftKey8);
            this.Controls.Add(this.SoftKey7);
            this.Controls.Add(this.SoftKey6);
            this.Controls.Add(this.SoftKey5);
            this.Controls.Add(this.SoftKey4);
            this.Controls.Add(this.SoftKey3);
            this.Controls.Add(this.SoftKey2);
            this.Controls.Add(this.SoftKey1);
            this.Controls.Add(this.SoftKey0);
            this.Controls.Add(this.btnSetDate);
            this.Controls.Add(this.LDateText);
            this.Controls.Add(this.velretorViewer1);
            this.Controls.Add(this.monthCalendar1);
            this.Controls.Add(this.LDateTo);
            this.Controls.Add(this.LDateFrom);
            this.Size = new System.Drawing.Size(415, 274);
            this.ResumeLayout(false);
        }
    }
}
