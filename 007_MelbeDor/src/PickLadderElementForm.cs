/*
 * Shows a modal picker dialog that lays out a grid of ladder-element icons, mostly ToolBarIcon
 * controls, at fixed positions, plus OK and Cancel buttons. The constructor builds the controls in
 * InitializeComponent, makes OK and Cancel the form's Enter and Escape buttons, and then hooks
 * every icon's double click to the OK handler. Double clicking an icon therefore closes the dialog
 * with DialogResult.OK, exactly as the OK button does. The caller reads the outcome from
 * DialogResult after the dialog closes.
 */
using System;
using System.Windows.Forms;
using MelbeDor.Icons;

namespace MelbeDor
{
    public class PickLadderElementForm : AcceptForm
    {
        public ToolBarIcon SelectedForInsert;
        private System.ComponentModel.IContainer components;
        private CancelAcceptButton butOK;
        private CancelAcceptButton butCancel;
        public ToolBarIcon ORWIcon;
        public ToolBarIcon ANDWIcon;
        public ToolBarIcon COMIcon;
        public TemporaryRelayIcon temporaryRelayIcon;
        public ToolBarIcon subtractIcon;
        public ToolBarIcon shRRNCIcon;
        public ToolBarIcon shRLNCIcon;
        public ToolBarIcon shAsrIcon;
        public ToolBarIcon shAslIcon;
        public ToolBarIcon SBSIcon;
        public ToolBarIcon SBNIcon;
        public ToolBarIcon retIcon;
        public ToolBarIcon mvnIcon;
        public ToolBarIcon multiplyIcon;
        public ToolBarIcon movIcon;
        public ToolBarIcon messageDblIcon;
        public ToolBarIcon jmpIcon;
        public ToolBarIcon jmeIcon;
        public ToolBarIcon FPTanIcon;
        public ToolBarIcon FPSubtractIcon;
        public ToolBarIcon FPSqrtIcon;
        public ToolBarIcon FPSinIcon;
        public ToolBarIcon FPRad2DegIcon;
        public ToolBarIcon FPPwrIcon;
        public ToolBarIcon FPMultiplyIcon;
        public ToolBarIcon FPLogIcon;
        public ToolBarIcon FPFltIcon;
        public ToolBarIcon FPFixIcon;
        public ToolBarIcon FPExpIcon;
        public ToolBarIcon FPDivideIcon;
        public ToolBarIcon FPDeg2RadIcon;
        public ToolBarIcon FPCosIcon;
        public ToolBarIcon FPCompareIcon;
        public ToolBarIcon FPAtanIcon;
        public ToolBarIcon FPAsinIcon;
        public ToolBarIcon FPAddIcon;
        public ToolBarIcon FPAcosIcon;
        public ToolBarIcon endIcon;
        public ToolBarIcon divideIcon;
        public ToolBarIcon compareIcon;
        public ToolBarIcon addIcon;
        public ToolBarIcon SectionIcon;
        public ToolBarIcon FSHLIcon;
        public ToolBarIcon FSHRIcon;
        public ToolBarIcon MessageIcon;
        public ToolBarIcon MovfIcon;
        public ToolBarIcon AlrIcon;
        public ToolBarIcon RemIcon;
        public ToolBarIcon msgfIcon;
        public ToolBarIcon alrfIcon;
        public ToolBarIcon remfIcon;
        public ToolBarIcon CtUpIcon;
        public ToolBarIcon CtreIcon;
        public ToolBarIcon CtDnIcon;
        public ToolBarIcon CmpxIcon;
        public ToolBarIcon BCDIcon;
        public ToolBarIcon BINIcon;
        public ToolBarIcon GetPocketNumbIcon;
        public ToolBarIcon SetPocketNumbIcon;

        /// <summary>
        /// InitializeComponent must run first, because the icons and buttons only exist after it
        /// has added them to Controls.
        /// </summary>
        public PickLadderElementForm()
        {
            InitializeComponent();

            AcceptButton = butOK;
            CancelButton = butCancel;
            CloseReally = true;

            // catch double click
            foreach (Control item in Controls)
            {
                // The is test also matches subclasses of ToolBarIcon. Only the form's direct
                // children are visited, so an icon placed inside another container would not close
                // the dialog on double click.
                if (item is ToolBarIcon)
                {
                    (item as ToolBarIcon).DoubleClick += butOK_Click;
                }
            }
        }

        /// <summary>
        /// The base styling runs before this form's own styling, so anything set here can override
        /// the base values.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();

            // set style for all controls
            SetMyFormStyle();
        }

        /// <summary>
        /// Set style colors for all controls
        /// </summary>
        private void SetMyFormStyle()
        {
            SuspendLayout();

            ResumeLayout();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The components container is never created in InitializeComponent, so it stays null and
        /// the null check is what keeps this disposal from throwing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Each icon is 35 by 35 and most sit on a 41-pixel pitch (3, 44, 85, 126...), which leaves
        /// a 6-pixel gap between them. AutoScroll lets the user reach icons that DPI scaling pushes
        /// past the 446 by 306 client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.ORWIcon = new MelbeDor.Icons.ToolBarIcon();
            this.ANDWIcon = new MelbeDor.Icons.ToolBarIcon();
            this.COMIcon = new MelbeDor.Icons.ToolBarIcon();
            this.temporaryRelayIcon = new MelbeDor.Icons.TemporaryRelayIcon();
            this.subtractIcon = new MelbeDor.Icons.ToolBarIcon();
            this.shRRNCIcon = new MelbeDor.Icons.ToolBarIcon();
            this.shRLNCIcon = new MelbeDor.Icons.ToolBarIcon();
            this.shAsrIcon = new MelbeDor.Icons.ToolBarIcon();
            this.shAslIcon = new MelbeDor.Icons.ToolBarIcon();
            this.SBSIcon = new MelbeDor.Icons.ToolBarIcon();
            this.SBNIcon = new MelbeDor.Icons.ToolBarIcon();
            this.retIcon = new MelbeDor.Icons.ToolBarIcon();
            this.mvnIcon = new MelbeDor.Icons.ToolBarIcon();
            this.multiplyIcon = new MelbeDor.Icons.ToolBarIcon();
            this.movIcon = new MelbeDor.Icons.ToolBarIcon();
            this.messageDblIcon = new MelbeDor.Icons.ToolBarIcon();
            this.jmpIcon = new MelbeDor.Icons.ToolBarIcon();
            this.jmeIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPTanIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPSubtractIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPSqrtIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPSinIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPRad2DegIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPPwrIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPMultiplyIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPLogIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPFltIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPFixIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPExpIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPDivideIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPDeg2RadIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPCosIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPCompareIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPAtanIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPAsinIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPAddIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FPAcosIcon = new MelbeDor.Icons.ToolBarIcon();
            this.endIcon = new MelbeDor.Icons.ToolBarIcon();
            this.divideIcon = new MelbeDor.Icons.ToolBarIcon();
            this.compareIcon = new MelbeDor.Icons.ToolBarIcon();
            this.addIcon = new MelbeDor.Icons.ToolBarIcon();
            this.butOK = new CancelAcceptButton();
            this.butCancel = new CancelAcceptButton();
            this.SectionIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FSHLIcon = new MelbeDor.Icons.ToolBarIcon();
            this.FSHRIcon = new MelbeDor.Icons.ToolBarIcon();
            this.MessageIcon = new MelbeDor.Icons.ToolBarIcon();
            this.MovfIcon = new MelbeDor.Icons.ToolBarIcon();
            this.AlrIcon = new MelbeDor.Icons.ToolBarIcon();
            this.RemIcon = new MelbeDor.Icons.ToolBarIcon();
            this.msgfIcon = new MelbeDor.Icons.ToolBarIcon();
            this.alrfIcon = new MelbeDor.Icons.ToolBarIcon();
            this.remfIcon = new MelbeDor.Icons.ToolBarIcon();
            this.CtUpIcon = new MelbeDor.Icons.ToolBarIcon();
            this.CtreIcon = new MelbeDor.Icons.ToolBarIcon();
            this.CtDnIcon = new MelbeDor.Icons.ToolBarIcon();
            this.CmpxIcon = new MelbeDor.Icons.ToolBarIcon();
            this.BCDIcon = new MelbeDor.Icons.ToolBarIcon();
            this.BINIcon = new MelbeDor.Icons.ToolBarIcon();
            this.GetPocketNumbIcon = new MelbeDor.Icons.ToolBarIcon();
            this.SetPocketNumbIcon = new MelbeDor.Icons.ToolBarIcon();
            this.SuspendLayout();

            // ORWIcon
            this.ORWIcon.Location = new System.Drawing.Point(126, 185);
            this.ORWIcon.Name = "ORWIcon";
            this.ORWIcon.Size = new System.Drawing.Size(35, 35);
            this.ORWIcon.TabIndex = 84;

            // ANDWIcon
            this.ANDWIcon.Location = new System.Drawing.Point(126, 226);
            this.ANDWIcon.Name = "ANDWIcon";
            this.ANDWIcon.Size = new System.Drawing.Size(35, 35);
            this.ANDWIcon.TabIndex = 85;

            // COMIcon
            this.COMIcon.Location = new System.Drawing.Point(167, 226);
            this.COMIcon.Name = "COMIcon";
            this.COMIcon.Size = new System.Drawing.Size(35, 35);
            this.COMIcon.TabIndex = 86;

            // temporaryRelayIcon
            this.temporaryRelayIcon.Location = new System.Drawing.Point(126, 3);
            this.temporaryRelayIcon.Name = "temporaryRelayIcon";
            this.temporaryRelayIcon.Size = new System.Drawing.Size(35, 35);
            this.temporaryRelayIcon.TabIndex = 87;

            // subtractIcon
            this.subtractIcon.Location = new System.Drawing.Point(85, 94);
            this.subtractIcon.Name = "subtractIcon";
            this.subtractIcon.Size = new System.Drawing.Size(35, 35);
            this.subtractIcon.TabIndex = 88;

            // shRRNCIcon
            this.shRRNCIcon.Location = new System.Drawing.Point(3, 226);
            this.shRRNCIcon.Name = "shRRNCIcon";
            this.shRRNCIcon.Size = new System.Drawing.Size(35, 35);
            this.shRRNCIcon.TabIndex = 89;

            // shRLNCIcon
            this.shRLNCIcon.Location = new System.Drawing.Point(3, 185);
            this.shRLNCIcon.Name = "shRLNCIcon";
            this.shRLNCIcon.Size = new System.Drawing.Size(35, 35);
            this.shRLNCIcon.TabIndex = 90;

            // shAsrIcon
            this.shAsrIcon.Location = new System.Drawing.Point(44, 226);
            this.shAsrIcon.Name = "shAsrIcon";
            this.shAsrIcon.Size = new System.Drawing.Size(35, 35);
            this.shAsrIcon.TabIndex = 91;

            // shAslIcon
            this.shAslIcon.Location = new System.Drawing.Point(44, 185);
            this.shAslIcon.Name = "shAslIcon";
            this.shAslIcon.Size = new System.Drawing.Size(35, 35);
            this.shAslIcon.TabIndex = 92;

            // SBSIcon
            this.SBSIcon.Location = new System.Drawing.Point(44, 44);
            this.SBSIcon.Name = "SBSIcon";
            this.SBSIcon.Size = new System.Drawing.Size(35, 35);
            this.SBSIcon.TabIndex = 93;

            // SBNIcon
            this.SBNIcon.Location = new System.Drawing.Point(44, 3);
            this.SBNIcon.Name = "SBNIcon";
            this.SBNIcon.Size = new System.Drawing.Size(35, 35);
            this.SBNIcon.TabIndex = 94;

            // retIcon
            this.retIcon.Location = new System.Drawing.Point(85, 3);
            this.retIcon.Name = "retIcon";
            this.retIcon.Size = new System.Drawing.Size(35, 35);
            this.retIcon.TabIndex = 95;

            // mvnIcon
            this.mvnIcon.Location = new System.Drawing.Point(3, 135);
            this.mvnIcon.Name = "mvnIcon";
            this.mvnIcon.Size = new System.Drawing.Size(35, 35);
            this.mvnIcon.TabIndex = 96;

            // multiplyIcon
            this.multiplyIcon.Location = new System.Drawing.Point(44, 135);
            this.multiplyIcon.Name = "multiplyIcon";
            this.multiplyIcon.Size = new System.Drawing.Size(35, 35);
            this.multiplyIcon.TabIndex = 97;

            // movIcon
            this.movIcon.Location = new System.Drawing.Point(3, 94);
            this.movIcon.Name = "movIcon";
            this.movIcon.Size = new System.Drawing.Size(35, 35);
            this.movIcon.TabIndex = 98;

            // messageDblIcon
            this.messageDblIcon.Location = new System.Drawing.Point(126, 44);
            this.messageDblIcon.Name = "messageDblIcon";
            this.messageDblIcon.Size = new System.Drawing.Size(35, 35);
            this.messageDblIcon.TabIndex = 99;

            // jmpIcon
            this.jmpIcon.Location = new System.Drawing.Point(3, 3);
            this.jmpIcon.Name = "jmpIcon";
            this.jmpIcon.Size = new System.Drawing.Size(35, 35);
            this.jmpIcon.TabIndex = 100;

            // jmeIcon
            this.jmeIcon.Location = new System.Drawing.Point(3, 44);
            this.jmeIcon.Name = "jmeIcon";
            this.jmeIcon.Size = new System.Drawing.Size(35, 35);
            this.jmeIcon.TabIndex = 101;

            // FPTanIcon
            this.FPTanIcon.Location = new System.Drawing.Point(267, 126);
            this.FPTanIcon.Name = "FPTanIcon";
            this.FPTanIcon.Size = new System.Drawing.Size(35, 35);
            this.FPTanIcon.TabIndex = 102;

            // FPSubtractIcon
            this.FPSubtractIcon.Location = new System.Drawing.Point(185, 44);
            this.FPSubtractIcon.Name = "FPSubtractIcon";
            this.FPSubtractIcon.Size = new System.Drawing.Size(35, 35);
            this.FPSubtractIcon.TabIndex = 103;

            // FPSqrtIcon
            this.FPSqrtIcon.Location = new System.Drawing.Point(267, 167);
            this.FPSqrtIcon.Name = "FPSqrtIcon";
            this.FPSqrtIcon.Size = new System.Drawing.Size(35, 35);
            this.FPSqrtIcon.TabIndex = 104;

            // FPSinIcon
            this.FPSinIcon.Location = new System.Drawing.Point(185, 126);
            this.FPSinIcon.Name = "FPSinIcon";
            this.FPSinIcon.Size = new System.Drawing.Size(35, 35);
            this.FPSinIcon.TabIndex = 105;

            // FPRad2DegIcon
            this.FPRad2DegIcon.Location = new System.Drawing.Point(267, 3);
            this.FPRad2DegIcon.Name = "FPRad2DegIcon";
            this.FPRad2DegIcon.Size = new System.Drawing.Size(35, 35);
            this.FPRad2DegIcon.TabIndex = 106;

            // FPPwrIcon
            this.FPPwrIcon.Location = new System.Drawing.Point(185, 85);
            this.FPPwrIcon.Name = "FPPwrIcon";
            this.FPPwrIcon.Size = new System.Drawing.Size(35, 35);
            this.FPPwrIcon.TabIndex = 107;

            // FPMultiplyIcon
            this.FPMultiplyIcon.Location = new System.Drawing.Point(267, 44);
            this.FPMultiplyIcon.Name = "FPMultiplyIcon";
            this.FPMultiplyIcon.Size = new System.Drawing.Size(35, 35);
            this.FPMultiplyIcon.TabIndex = 108;

            // FPLogIcon
            this.FPLogIcon.Location = new System.Drawing.Point(226, 85);
            this.FPLogIcon.Name = "FPLogIcon";
            this.FPLogIcon.Size = new System.Drawing.Size(35, 35);
            this.FPLogIcon.TabIndex = 109;

            // FPFltIcon
            this.FPFltIcon.Location = new System.Drawing.Point(185, 3);
            this.FPFltIcon.Name = "FPFltIcon";
            this.FPFltIcon.Size = new System.Drawing.Size(35, 35);
            this.FPFltIcon.TabIndex = 110;

            // FPFixIcon
            this.FPFixIcon.Location = new System.Drawing.Point(226, 3);
            this.FPFixIcon.Name = "FPFixIcon";
            this.FPFixIcon.Size = new System.Drawing.Size(35, 35);
            this.FPFixIcon.TabIndex = 111;

            // FPExpIcon
            this.FPExpIcon.Location = new System.Drawing.Point(267, 85);
            this.FPExpIcon.Name = "FPExpIcon";
            this.FPExpIcon.Size = new System.Drawing.Size(35, 35);
            this.FPExpIcon.TabIndex = 112;

            // FPDivideIcon
            this.FPDivideIcon.Location = new System.Drawing.Point(308, 44);
            this.FPDivideIcon.Name = "FPDivideIcon";
            this.FPDivideIcon.Size = new System.Drawing.Size(35, 35);
            this.FPDivideIcon.TabIndex = 113;

            // FPDeg2RadIcon
            this.FPDeg2RadIcon.Location = new System.Drawing.Point(308, 3);
            this.FPDeg2RadIcon.Name = "FPDeg2RadIcon";
            this.FPDeg2RadIcon.Size = new System.Drawing.Size(35, 35);
            this.FPDeg2RadIcon.TabIndex = 114;

            // FPCosIcon
            this.FPCosIcon.Location = new System.Drawing.Point(226, 126);
            this.FPCosIcon.Name = "FPCosIcon";
            this.FPCosIcon.Size = new System.Drawing.Size(35, 35);
            this.FPCosIcon.TabIndex = 115;

            // FPCompareIcon
            this.FPCompareIcon.Location = new System.Drawing.Point(308, 85);
            this.FPCompareIcon.Name = "FPCompareIcon";
            this.FPCompareIcon.Size = new System.Drawing.Size(35, 35);
            this.FPCompareIcon.TabIndex = 116;

            // FPAtanIcon
            this.FPAtanIcon.Location = new System.Drawing.Point(226, 167);
            this.FPAtanIcon.Name = "FPAtanIcon";
            this.FPAtanIcon.Size = new System.Drawing.Size(35, 35);
            this.FPAtanIcon.TabIndex = 117;

            // FPAsinIcon
            this.FPAsinIcon.Location = new System.Drawing.Point(308, 126);
            this.FPAsinIcon.Name = "FPAsinIcon";
            this.FPAsinIcon.Size = new System.Drawing.Size(35, 35);
            this.FPAsinIcon.TabIndex = 118;

            // FPAddIcon
            this.FPAddIcon.Location = new System.Drawing.Point(226, 44);
            this.FPAddIcon.Name = "FPAddIcon";
            this.FPAddIcon.Size = new System.Drawing.Size(35, 35);
            this.FPAddIcon.TabIndex = 119;

            // FPAcosIcon
            this.FPAcosIcon.Location = new System.Drawing.Point(185, 167);
            this.FPAcosIcon.Name = "FPAcosIcon";
            this.FPAcosIcon.Size = new System.Drawing.Size(35, 35);
            this.FPAcosIcon.TabIndex = 120;

            // endIcon
            this.endIcon.Location = new System.Drawing.Point(85, 44);
            this.endIcon.Name = "endIcon";
            this.endIcon.Size = new System.Drawing.Size(35, 35);
            this.endIcon.TabIndex = 121;

            // divideIcon
            this.divideIcon.Location = new System.Drawing.Point(85, 135);
            this.divideIcon.Name = "divideIcon";
            this.divideIcon.Size = new System.Drawing.Size(35, 35);
            this.divideIcon.TabIndex = 122;

            // compareIcon
            this.compareIcon.Location = new System.Drawing.Point(126, 94);
            this.compareIcon.Name = "compareIcon";
            this.compareIcon.Size = new System.Drawing.Size(35, 35);
            this.compareIcon.TabIndex = 123;

            // addIcon
            this.addIcon.Location = new System.Drawing.Point(44, 94);
            this.addIcon.Name = "addIcon";
            this.addIcon.Size = new System.Drawing.Size(35, 35);
            this.addIcon.TabIndex = 124;

            // butOK
            this.butOK.Location = new System.Drawing.Point(369, 3);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(72, 20);
            this.butOK.TabIndex = 82;
            this.butOK.Text = "OK";
            this.butOK.Click += new System.EventHandler(this.butOK_Click);

            // butCancel
            this.butCancel.Location = new System.Drawing.Point(369, 29);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(72, 20);
            this.butCancel.TabIndex = 83;
            this.butCancel.Text = "Cancel";
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);

            // SectionIcon
            this.SectionIcon.Location = new System.Drawing.Point(308, 167);
            this.SectionIcon.Name = "SectionIcon";
            this.SectionIcon.Size = new System.Drawing.Size(35, 35);
            this.SectionIcon.TabIndex = 9;

            // FSHLIcon
            this.FSHLIcon.Location = new System.Drawing.Point(85, 226);
            this.FSHLIcon.Name = "FSHLIcon";
            this.FSHLIcon.Size = new System.Drawing.Size(35, 35);
            this.FSHLIcon.TabIndex = 8;

            // FSHRIcon
            this.FSHRIcon.Location = new System.Drawing.Point(85, 185);
            this.FSHRIcon.Name = "FSHRIcon";
            this.FSHRIcon.Size = new System.Drawing.Size(35, 35);
            this.FSHRIcon.TabIndex = 7;

            // MessageIcon
            this.MessageIcon.Location = new System.Drawing.Point(358, 85);
            this.MessageIcon.Name = "MessageIcon";
            this.MessageIcon.Size = new System.Drawing.Size(35, 35);
            this.MessageIcon.TabIndex = 6;

            // MovfIcon
            this.MovfIcon.Location = new System.Drawing.Point(208, 226);
            this.MovfIcon.Name = "MovfIcon";
            this.MovfIcon.Size = new System.Drawing.Size(35, 35);
            this.MovfIcon.TabIndex = 5;

            // AlrIcon
            this.AlrIcon.Location = new System.Drawing.Point(399, 85);
            this.AlrIcon.Name = "AlrIcon";
            this.AlrIcon.Size = new System.Drawing.Size(35, 35);
            this.AlrIcon.TabIndex = 4;

            // RemIcon
            this.RemIcon.Location = new System.Drawing.Point(358, 126);
            this.RemIcon.Name = "RemIcon";
            this.RemIcon.Size = new System.Drawing.Size(35, 35);
            this.RemIcon.TabIndex = 3;

            // msgfIcon
            this.msgfIcon.Location = new System.Drawing.Point(399, 126);
            this.msgfIcon.Name = "msgfIcon";
            this.msgfIcon.Size = new System.Drawing.Size(35, 35);
            this.msgfIcon.TabIndex = 2;

            // alrfIcon
            this.alrfIcon.Location = new System.Drawing.Point(358, 167);
            this.alrfIcon.Name = "alrfIcon";
            this.alrfIcon.Size = new System.Drawing.Size(35, 35);
            this.alrfIcon.TabIndex = 1;

            // remfIcon
            this.remfIcon.Location = new System.Drawing.Point(399, 167);
            this.remfIcon.Name = "remfIcon";
            this.remfIcon.Size = new System.Drawing.Size(35, 35);
            this.remfIcon.TabIndex = 0;

            // CtUpIcon
            this.CtUpIcon.Location = new System.Drawing.Point(248, 226);
            this.CtUpIcon.Name = "CtUpIcon";
            this.CtUpIcon.Size = new System.Drawing.Size(35, 35);
            this.CtUpIcon.TabIndex = 125;

            // CtreIcon
            this.CtreIcon.Location = new System.Drawing.Point(288, 226);
            this.CtreIcon.Name = "CtreIcon";
            this.CtreIcon.Size = new System.Drawing.Size(35, 35);
            this.CtreIcon.TabIndex = 126;

            // CtDnIcon
            this.CtDnIcon.Location = new System.Drawing.Point(328, 226);
            this.CtDnIcon.Name = "CtDnIcon";
            this.CtDnIcon.Size = new System.Drawing.Size(35, 35);
            this.CtDnIcon.TabIndex = 127;

            // CmpxIcon
            this.CmpxIcon.Location = new System.Drawing.Point(368, 226);
            this.CmpxIcon.Name = "CmpxIcon";
            this.CmpxIcon.Size = new System.Drawing.Size(35, 35);
            this.CmpxIcon.TabIndex = 128;

            // BCDIcon
            this.BCDIcon.Location = new System.Drawing.Point(3, 267);
            this.BCDIcon.Name = "BCDIcon";
            this.BCDIcon.Size = new System.Drawing.Size(35, 35);
            this.BCDIcon.TabIndex = 129;

            // BINIcon
            this.BINIcon.Location = new System.Drawing.Point(44, 267);
            this.BINIcon.Name = "BINIcon";
            this.BINIcon.Size = new System.Drawing.Size(35, 35);
            this.BINIcon.TabIndex = 130;

            // GetPocketNumbIcon
            this.GetPocketNumbIcon.Location = new System.Drawing.Point(126, 267);
            this.GetPocketNumbIcon.Name = "GetPocketNumbIcon";
            this.GetPocketNumbIcon.Size = new System.Drawing.Size(35, 35);
            this.GetPocketNumbIcon.TabIndex = 131;

            // SetPocketNumbIcon
            this.SetPocketNumbIcon.Location = new System.Drawing.Point(167, 267);
            this.SetPocketNumbIcon.Name = "SetPocketNumbIcon";
            this.SetPocketNumbIcon.Size = new System.Drawing.Size(35, 35);
            this.SetPocketNumbIcon.TabIndex = 132;

            // PickLadderElementForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(446, 306);
            this.Controls.Add(this.SetPocketNumbIcon);
            this.Controls.Add(this.GetPocketNumbIcon);
            this.Controls.Add(this.BINIcon);
            this.Controls.Add(this.BCDIcon);
            this.Controls.Add(this.CmpxIcon);
            this.Controls.Add(this.CtDnIcon);
            this.Controls.Add(this.CtreIcon);
            this.Controls.Add(this.CtUpIcon);
            this.Controls.Add(this.remfIcon);
            this.Controls.Add(this.alrfIcon);
            this.Controls.Add(this.msgfIcon);
            this.Controls.Add(this.RemIcon);
            this.Controls.Add(this.AlrIcon);
            this.Controls.Add(this.MovfIcon);
            this.Controls.Add(this.MessageIcon);
            this.Controls.Add(this.FSHRIcon);
            this.Controls.Add(this.FSHLIcon);
            this.Controls.Add(this.SectionIcon);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.ORWIcon);
            this.Controls.Add(this.ANDWIcon);
            this.Controls.Add(this.COMIcon);
            this.Controls.Add(this.temporaryRelayIcon);
            this.Controls.Add(this.subtractIcon);
            this.Controls.Add(this.shRRNCIcon);
            this.Controls.Add(this.shRLNCIcon);
            this.Controls.Add(this.shAsrIcon);
            this.Controls.Add(this.shAslIcon);
            this.Controls.Add(this.SBSIcon);
            this.Controls.Add(this.SBNIcon);
            this.Controls.Add(this.retIcon);
            this.Controls.Add(this.mvnIcon);
            this.Controls.Add(this.multiplyIcon);
            this.Controls.Add(this.movIcon);
            this.Controls.Add(this.messageDblIcon);
            this.Controls.Add(this.jmpIcon);
            this.Controls.Add(this.jmeIcon);
            this.Controls.Add(this.FPTanIcon);
            this.Controls.Add(this.FPSubtractIcon);
            this.Controls.Add(this.FPSqrtIcon);
            this.Controls.Add(this.FPSinIcon);
            this.Controls.Add(this.FPRad2DegIcon);
            this.Controls.Add(this.FPPwrIcon);
            this.Controls.Add(this.FPMultiplyIcon);
            this.Controls.Add(this.FPLogIcon);
            this.Controls.Add(this.FPFltIcon);
            this.Controls.Add(this.FPFixIcon);
            this.Controls.Add(this.FPExpIcon);
            this.Controls.Add(this.FPDivideIcon);
            this.Controls.Add(this.FPDeg2RadIcon);
            this.Controls.Add(this.FPCosIcon);
            this.Controls.Add(this.FPCompareIcon);
            this.Controls.Add(this.FPAtanIcon);
            this.Controls.Add(this.FPAsinIcon);
            this.Controls.Add(this.FPAddIcon);
            this.Controls.Add(this.FPAcosIcon);
            this.Controls.Add(this.endIcon);
            this.Controls.Add(this.divideIcon);
            this.Controls.Add(this.compareIcon);
            this.Controls.Add(this.addIcon);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PickLadderElementForm";
            this.Text = "PickLadderElementForm";
            this.ResumeLayout(false);

        }

        #endregion "Windows Form Designer generated code"
    }
}
