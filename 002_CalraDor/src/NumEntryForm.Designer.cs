namespace CalraDor {
    partial class NumEntryForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.QuestionLabel = new CalraDor.TouchLabel();
            this.ValueLabel = new CalraDor.TouchLabel();
            this.Bt7 = new CalraDor.Btn(this.components);
            this.Bt4 = new CalraDor.Btn(this.components);
            this.Bt1 = new CalraDor.Btn(this.components);
            this.Bt0 = new CalraDor.Btn(this.components);
            this.Bt2 = new CalraDor.Btn(this.components);
            this.Bt5 = new CalraDor.Btn(this.components);
            this.Bt8 = new CalraDor.Btn(this.components);
            this.Bt3 = new CalraDor.Btn(this.components);
            this.Bt6 = new CalraDor.Btn(this.components);
            this.Bt9 = new CalraDor.Btn(this.components);
            this.BtEnter = new CalraDor.Btn(this.components);
            this.BtBack = new CalraDor.Btn(this.components);
            this.BtCancel = new CalraDor.Btn(this.components);
            this.BtPm = new CalraDor.BtnEnDis(this.components);
            this.BtDec = new CalraDor.BtnEnDis(this.components);
            this.BtInc = new CalraDor.BtnEnDis(this.components);
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.captionBar.Size = new System.Drawing.Size(253, 30);
            this.captionBar.Text = "NumEntryForm";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.BtEnter);
            this.ClientPanel.Controls.Add(this.QuestionLabel);
            this.ClientPanel.Controls.Add(this.BtBack);
            this.ClientPanel.Controls.Add(this.ValueLabel);
            this.ClientPanel.Controls.Add(this.BtCancel);
            this.ClientPanel.Controls.Add(this.Bt7);
            this.ClientPanel.Controls.Add(this.BtInc);
            this.ClientPanel.Controls.Add(this.Bt4);
            this.ClientPanel.Controls.Add(this.BtPm);
            this.ClientPanel.Controls.Add(this.Bt1);
            this.ClientPanel.Controls.Add(this.Bt3);
            this.ClientPanel.Controls.Add(this.Bt0);
            this.ClientPanel.Controls.Add(this.Bt6);
            this.ClientPanel.Controls.Add(this.Bt8);
            this.ClientPanel.Controls.Add(this.Bt9);
            this.ClientPanel.Controls.Add(this.Bt5);
            this.ClientPanel.Controls.Add(this.BtDec);
            this.ClientPanel.Controls.Add(this.Bt2);
            this.ClientPanel.Size = new System.Drawing.Size(253, 237);
            // 
            // QuestionLabel
            // 
            this.QuestionLabel.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.QuestionLabel.BorderStyle = CalraDor.TouchLabel.tBorderStyle.Lowered;
            this.QuestionLabel.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.QuestionLabel.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.QuestionLabel.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.QuestionLabel.Location = new System.Drawing.Point(3, 3);
            this.QuestionLabel.MultiLine = false;
            this.QuestionLabel.Name = "QuestionLabel";
            this.QuestionLabel.ScrollEnable = false;
            this.QuestionLabel.Size = new System.Drawing.Size(246, 30);
            this.QuestionLabel.TabIndex = 1;
            this.QuestionLabel.Text = "QuestionLabel";
            this.QuestionLabel.TextAlign = CalraDor.TouchLabel.tTextAlign.MiddleLeft;
            this.QuestionLabel.VisibleAllText = true;
            // 
            // ValueLabel
            // 
            this.ValueLabel.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.ValueLabel.BorderStyle = CalraDor.TouchLabel.tBorderStyle.Lowered;
            this.ValueLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.ValueLabel.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.ValueLabel.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.ValueLabel.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.ValueLabel.Location = new System.Drawing.Point(3, 35);
            this.ValueLabel.MultiLine = false;
            this.ValueLabel.Name = "ValueLabel";
            this.ValueLabel.ScrollEnable = false;
            this.ValueLabel.Size = new System.Drawing.Size(246, 30);
            this.ValueLabel.TabIndex = 2;
            this.ValueLabel.Text = "ValueLabel";
            this.ValueLabel.TextAlign = CalraDor.TouchLabel.tTextAlign.MiddleLeft;
            this.ValueLabel.VisibleAllText = true;
            // 
            // Bt7
            // 
            this.Bt7.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt7.ButtonImage = null;
            this.Bt7.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt7.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt7.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt7.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt7.Location = new System.Drawing.Point(3, 67);
            this.Bt7.Name = "Bt7";
            this.Bt7.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt7.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt7.Size = new System.Drawing.Size(60, 40);
            this.Bt7.StayDown = false;
            this.Bt7.TabIndex = 3;
            this.Bt7.Text = "7";
            this.Bt7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt7_MouseUp);
            // 
            // Bt4
            // 
            this.Bt4.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt4.ButtonImage = null;
            this.Bt4.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt4.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt4.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt4.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt4.Location = new System.Drawing.Point(3, 109);
            this.Bt4.Name = "Bt4";
            this.Bt4.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt4.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt4.Size = new System.Drawing.Size(60, 40);
            this.Bt4.StayDown = false;
            this.Bt4.TabIndex = 4;
            this.Bt4.Text = "4";
            this.Bt4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt4_MouseUp);
            // 
            // Bt1
            // 
            this.Bt1.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt1.ButtonImage = null;
            this.Bt1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt1.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt1.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt1.Location = new System.Drawing.Point(3, 151);
            this.Bt1.Name = "Bt1";
            this.Bt1.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt1.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt1.Size = new System.Drawing.Size(60, 40);
            this.Bt1.StayDown = false;
            this.Bt1.TabIndex = 5;
            this.Bt1.Text = "1";
            this.Bt1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt1_MouseUp);
            // 
            // Bt0
            // 
            this.Bt0.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt0.ButtonImage = null;
            this.Bt0.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt0.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt0.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt0.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt0.Location = new System.Drawing.Point(3, 193);
            this.Bt0.Name = "Bt0";
            this.Bt0.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt0.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt0.Size = new System.Drawing.Size(60, 40);
            this.Bt0.StayDown = false;
            this.Bt0.TabIndex = 6;
            this.Bt0.Text = "0";
            this.Bt0.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt0_MouseUp);
            // 
            // Bt2
            // 
            this.Bt2.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt2.ButtonImage = null;
            this.Bt2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt2.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt2.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt2.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt2.Location = new System.Drawing.Point(65, 151);
            this.Bt2.Name = "Bt2";
            this.Bt2.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt2.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt2.Size = new System.Drawing.Size(60, 40);
            this.Bt2.StayDown = false;
            this.Bt2.TabIndex = 9;
            this.Bt2.Text = "2";
            this.Bt2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt2_MouseUp);
            // 
            // Bt5
            // 
            this.Bt5.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt5.ButtonImage = null;
            this.Bt5.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt5.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt5.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt5.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt5.Location = new System.Drawing.Point(65, 109);
            this.Bt5.Name = "Bt5";
            this.Bt5.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt5.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt5.Size = new System.Drawing.Size(60, 40);
            this.Bt5.StayDown = false;
            this.Bt5.TabIndex = 8;
            this.Bt5.Text = "5";
            this.Bt5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt5_MouseUp);
            // 
            // Bt8
            // 
            this.Bt8.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt8.ButtonImage = null;
            this.Bt8.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt8.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt8.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt8.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt8.Location = new System.Drawing.Point(65, 67);
            this.Bt8.Name = "Bt8";
            this.Bt8.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt8.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt8.Size = new System.Drawing.Size(60, 40);
            this.Bt8.StayDown = false;
            this.Bt8.TabIndex = 7;
            this.Bt8.Text = "8";
            this.Bt8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt8_MouseUp);
            // 
            // Bt3
            // 
            this.Bt3.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt3.ButtonImage = null;
            this.Bt3.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt3.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt3.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt3.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt3.Location = new System.Drawing.Point(127, 151);
            this.Bt3.Name = "Bt3";
            this.Bt3.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt3.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt3.Size = new System.Drawing.Size(60, 40);
            this.Bt3.StayDown = false;
            this.Bt3.TabIndex = 13;
            this.Bt3.Text = "3";
            this.Bt3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt3_MouseUp);
            // 
            // Bt6
            // 
            this.Bt6.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt6.ButtonImage = null;
            this.Bt6.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt6.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt6.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt6.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt6.Location = new System.Drawing.Point(127, 109);
            this.Bt6.Name = "Bt6";
            this.Bt6.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt6.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt6.Size = new System.Drawing.Size(60, 40);
            this.Bt6.StayDown = false;
            this.Bt6.TabIndex = 12;
            this.Bt6.Text = "6";
            this.Bt6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt6_MouseUp);
            // 
            // Bt9
            // 
            this.Bt9.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt9.ButtonImage = null;
            this.Bt9.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.Bt9.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.Bt9.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.Bt9.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.Bt9.Location = new System.Drawing.Point(127, 67);
            this.Bt9.Name = "Bt9";
            this.Bt9.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.Bt9.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.Bt9.Size = new System.Drawing.Size(60, 40);
            this.Bt9.StayDown = false;
            this.Bt9.TabIndex = 11;
            this.Bt9.Text = "9";
            this.Bt9.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Bt9_MouseUp);
            // 
            // BtEnter
            // 
            this.BtEnter.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtEnter.ButtonImage = null;
            this.BtEnter.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.BtEnter.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.BtEnter.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtEnter.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.BtEnter.Location = new System.Drawing.Point(189, 67);
            this.BtEnter.Name = "BtEnter";
            this.BtEnter.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.BtEnter.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.BtEnter.Size = new System.Drawing.Size(60, 40);
            this.BtEnter.StayDown = false;
            this.BtEnter.TabIndex = 18;
            this.BtEnter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtEnter_MouseUp);
            // 
            // BtBack
            // 
            this.BtBack.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtBack.ButtonImage = null;
            this.BtBack.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.BtBack.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.BtBack.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtBack.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.BtBack.Location = new System.Drawing.Point(189, 151);
            this.BtBack.Name = "BtBack";
            this.BtBack.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.BtBack.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.BtBack.Size = new System.Drawing.Size(60, 40);
            this.BtBack.StayDown = false;
            this.BtBack.TabIndex = 17;
            this.BtBack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtBack_MouseUp);
            // 
            // BtCancel
            // 
            this.BtCancel.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtCancel.ButtonImage = null;
            this.BtCancel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.BtCancel.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.BtCancel.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtCancel.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.BtCancel.Location = new System.Drawing.Point(189, 109);
            this.BtCancel.Name = "BtCancel";
            this.BtCancel.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.BtCancel.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.BtCancel.Size = new System.Drawing.Size(60, 40);
            this.BtCancel.StayDown = false;
            this.BtCancel.TabIndex = 16;
            this.BtCancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtCancel_MouseUp);
            // 
            // BtPm
            // 
            this.BtPm.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtPm.ButtonImage = null;
            this.BtPm.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.BtPm.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.BtPm.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtPm.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.BtPm.Location = new System.Drawing.Point(127, 193);
            this.BtPm.Name = "BtPm";
            this.BtPm.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.BtPm.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.BtPm.Size = new System.Drawing.Size(60, 40);
            this.BtPm.StayDown = false;
            this.BtPm.TabIndex = 14;
            this.BtPm.Text = "+/-";
            this.BtPm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtPm_MouseUp);
            // 
            // BtDec
            // 
            this.BtDec.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtDec.ButtonImage = null;
            this.BtDec.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.BtDec.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.BtDec.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtDec.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.BtDec.Location = new System.Drawing.Point(65, 193);
            this.BtDec.Name = "BtDec";
            this.BtDec.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.BtDec.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.BtDec.Size = new System.Drawing.Size(60, 40);
            this.BtDec.StayDown = false;
            this.BtDec.TabIndex = 10;
            this.BtDec.Text = ".";
            this.BtDec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtDec_MouseUp);
            // 
            // BtInc
            // 
            this.BtInc.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtInc.ButtonImage = null;
            this.BtInc.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.BtInc.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.BtInc.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.BtInc.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.BtInc.Location = new System.Drawing.Point(189, 193);
            this.BtInc.Name = "BtInc";
            this.BtInc.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.BtInc.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.BtInc.Size = new System.Drawing.Size(60, 40);
            this.BtInc.StayDown = false;
            this.BtInc.TabIndex = 15;
            this.BtInc.Text = "Inc";
            this.BtInc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtInc_MouseUp);
            // 
            // NumEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(257, 271);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "NumEntryForm";
            this.Text = "NumEntryForm";
            this.TopMost = true;
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CalraDor.TouchLabel QuestionLabel;
        private CalraDor.TouchLabel ValueLabel;
        private CalraDor.Btn Bt7;
        private CalraDor.Btn Bt4;
        private CalraDor.Btn Bt1;
        private CalraDor.Btn Bt0;
        private CalraDor.Btn Bt2;
        private CalraDor.Btn Bt5;
        private CalraDor.Btn Bt8;
        private CalraDor.Btn Bt3;
        private CalraDor.Btn Bt6;
        private CalraDor.Btn Bt9;
        private CalraDor.Btn BtEnter;
        private CalraDor.Btn BtBack;
        private CalraDor.Btn BtCancel;
        private CalraDor.BtnEnDis BtPm;
        private CalraDor.BtnEnDis BtDec;
        private CalraDor.BtnEnDis BtInc;
    }
}
