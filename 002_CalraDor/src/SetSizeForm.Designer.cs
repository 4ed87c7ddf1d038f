namespace CalraDor
{
    partial class SetSizeForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.labelWidth = new System.Windows.Forms.Label();
            this.textBoxWidth = new TelmeDor.NumericTextBox();
            this.textBoxHeight = new TelmeDor.NumericTextBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.buttonOk = new TelmeDor.VELRETORButton();
            this.buttonCancel = new TelmeDor.VELRETORButton();
            this.labelUnit1 = new System.Windows.Forms.Label();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font(TelmeDor.Config.FontNameForm, 12F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(324, 22);
            this.captionBar.Text = "Set Form Size";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.labelUnit2);
            this.ClientPanel.Controls.Add(this.labelUnit1);
            this.ClientPanel.Controls.Add(this.buttonCancel);
            this.ClientPanel.Controls.Add(this.buttonOk);
            this.ClientPanel.Controls.Add(this.textBoxHeight);
            this.ClientPanel.Controls.Add(this.labelHeight);
            this.ClientPanel.Controls.Add(this.textBoxWidth);
            this.ClientPanel.Controls.Add(this.labelWidth);
            this.ClientPanel.Controls.Add(this.checkBox1);
            this.ClientPanel.Size = new System.Drawing.Size(324, 199);
            // 
            // checkBox1
            // 
            this.checkBox1.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.checkBox1.Location = new System.Drawing.Point(74, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(238, 38);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Százalékos";
            this.checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
            // 
            // labelWidth
            // 
            this.labelWidth.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.labelWidth.Location = new System.Drawing.Point(2, 40);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(145, 44);
            this.labelWidth.Text = "Szélesség:";
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.AllEnabled = false;
            this.textBoxWidth.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.textBoxWidth.Location = new System.Drawing.Point(150, 40);
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new System.Drawing.Size(96, 39);
            this.textBoxWidth.TabIndex = 2;
            this.textBoxWidth.VisibleDecimal = true;
            this.textBoxWidth.VisibleNegative = true;
            this.textBoxWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxWidth_KeyDown);
            this.textBoxWidth.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxWidth_KeyUp);
            this.textBoxWidth.LostFocus += new System.EventHandler(this.textBoxWidth_LostFocus);
            this.textBoxWidth.TextChanged += new System.EventHandler(this.textBoxWidth_TextChanged);
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.AllEnabled = false;
            this.textBoxHeight.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.textBoxHeight.Location = new System.Drawing.Point(150, 90);
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(96, 39);
            this.textBoxHeight.TabIndex = 4;
            this.textBoxHeight.VisibleDecimal = true;
            this.textBoxHeight.VisibleNegative = true;
            this.textBoxHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxHeight_KeyDown);
            this.textBoxHeight.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxHeight_KeyUp);
            this.textBoxHeight.LostFocus += new System.EventHandler(this.textBoxHeight_LostFocus);
            // 
            // labelHeight
            // 
            this.labelHeight.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.labelHeight.Location = new System.Drawing.Point(2, 90);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(145, 44);
            this.labelHeight.Text = "Magasság:";
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.buttonOk.Location = new System.Drawing.Point(21, 145);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(137, 50);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            this.buttonOk.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonOk_KeyUp);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Regular);
            this.buttonCancel.Location = new System.Drawing.Point(164, 145);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(137, 50);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonOk_KeyUp);
            // 
            // labelUnit1
            // 
            this.labelUnit1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelUnit1.Location = new System.Drawing.Point(248, 44);
            this.labelUnit1.Name = "labelUnit1";
            this.labelUnit1.Size = new System.Drawing.Size(74, 33);
            this.labelUnit1.Text = "[pixel]";
            // 
            // labelUnit2
            // 
            this.labelUnit2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelUnit2.Location = new System.Drawing.Point(248, 96);
            this.labelUnit2.Name = "labelUnit2";
            this.labelUnit2.Size = new System.Drawing.Size(74, 33);
            this.labelUnit2.Text = "[pixel]";
            // 
            // SetSizeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(328, 225);
            this.ClientSizeMain = new System.Drawing.Size(324, 199);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SetSizeForm";
            this.Text = "Set Form Size";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label labelWidth;
        private TelmeDor.NumericTextBox textBoxHeight;
        private System.Windows.Forms.Label labelHeight;
        private TelmeDor.NumericTextBox textBoxWidth;
        private TelmeDor.VELRETORButton buttonOk;
        private TelmeDor.VELRETORButton buttonCancel;
        private System.Windows.Forms.Label labelUnit2;
        private System.Windows.Forms.Label labelUnit1;
    }
}
