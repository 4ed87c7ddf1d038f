namespace AlnoTo
{
    partial class RtLoaderForm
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
            this.timer1 = new System.Windows.Forms.Timer();
            this.rtLoaderPanel1 = new RtLoaderPanel();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // rtLoaderPanel1
            // 
            this.rtLoaderPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtLoaderPanel1.Location = new System.Drawing.Point(0, 0);
            this.rtLoaderPanel1.Name = "rtLoaderPanel1";
            this.rtLoaderPanel1.Size = new System.Drawing.Size(358, 75);
            this.rtLoaderPanel1.TabIndex = 0;
            // 
            // RtLoaderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(358, 75);
            this.ControlBox = false;
            this.Controls.Add(this.rtLoaderPanel1);
            this.Location = new System.Drawing.Point(0, 100);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RtLoaderForm";
            this.Text = "VELRETOR202 Realtime loader";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private RtLoaderPanel rtLoaderPanel1;
        private System.Windows.Forms.Timer timer1;
    }
}
