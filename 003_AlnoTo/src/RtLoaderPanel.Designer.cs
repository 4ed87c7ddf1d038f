namespace AlnoTo
{
    partial class RtLoaderPanel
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
            this.pBarSub = new System.Windows.Forms.ProgressBar();
            this.pBarMain = new System.Windows.Forms.ProgressBar();
            this.labelModuleName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pBarSub
            // 
            this.pBarSub.Location = new System.Drawing.Point(3, 15);
            this.pBarSub.Name = "pBarSub";
            this.pBarSub.Size = new System.Drawing.Size(394, 20);
            // 
            // pBarMain
            // 
            this.pBarMain.Location = new System.Drawing.Point(3, 41);
            this.pBarMain.Name = "pBarMain";
            this.pBarMain.Size = new System.Drawing.Size(394, 20);
            // 
            // labelModuleName
            // 
            this.labelModuleName.Location = new System.Drawing.Point(3, 64);
            this.labelModuleName.Name = "labelModuleName";
            this.labelModuleName.Size = new System.Drawing.Size(394, 20);
            this.labelModuleName.Text = "label1";
            // 
            // RtLoaderPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelModuleName);
            this.Controls.Add(this.pBarMain);
            this.Controls.Add(this.pBarSub);
            this.Name = "RtLoaderPanel";
            this.Size = new System.Drawing.Size(402, 97);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ProgressBar pBarSub;
        private System.Windows.Forms.ProgressBar pBarMain;
        private System.Windows.Forms.Label labelModuleName;
    }
}
