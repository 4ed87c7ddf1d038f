/*
 * Edits a non-negative integer refresh interval. Callers set RefreshInterval, and OnActivated
 * copies it into intervalBox. OK parses the text and rejects negative or unparsable input with a
 * message box, leaving the form open; only a valid value is stored before DialogResult.OK closes
 * the form. Cancel closes with DialogResult.Cancel and leaves the value untouched. When
 * PlcForm.PCVersion is true, the constructor turns the AcceptForm base into a sizable standard
 * window.
 */
namespace MelbeDor
{
   	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using TelmeDor;

    /// <summary>
    /// Summary description for SetRefresh.
    /// </summary>
    public class SetRefresh : AcceptForm
    {
		private int fRefreshInterval;

		private System.ComponentModel.IContainer components;

        private CancelAcceptButton bOk;
        private CancelAcceptButton bCanc;
        private System.Windows.Forms.Label label1;
        private NumericTextBox intervalBox;

		public SetRefresh()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            AcceptButton = bOk;
            CancelButton = bCanc;

            CloseReally = true;

            if (PlcForm.PCVersion)
            {
                this.isTouchForm = false;
                this.Controls.Remove(this.captionBar);
                this.ClientPanel.Dock = DockStyle.Fill;
                this.ClientPanel.BackColor = SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.OffsetSoftkeyHeight = -4;
                this.OffsetStatusHeight = -4;
                ControlBox = true;
                MinimizeBox = false;
                MaximizeBox = false;
                XPLocationExamine = false;

                CloseReally = true;
                this.Height = this.Height - CalraDor.Display.MenuBarHeight;
            }
            else
            {
                this.SetFormStyle();
            }

        }

        public override void SetFormStyle()
        {
            base.SetFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();

            this.ResumeLayout();
        }

        /// <summary>
        /// Base coloring runs only when PlcForm.PCVersion is false, which keeps the system colors
        /// set in the constructor.
        /// </summary>
        public override void SetControlsColor()
        {
            if (!PlcForm.PCVersion)
            {
                base.SetControlsColor();
            }
        }

		public int RefreshInterval 
		{
			get {return fRefreshInterval;}
			set {fRefreshInterval = value;}
		}

		protected override void OnActivated(EventArgs e)
		{
			// Reloads the box from the stored value on each activation, replacing any text that
			// has not been confirmed.
			this.intervalBox.Text = fRefreshInterval.ToString();
			base.OnActivated(e);
		}

		private void bOk_Click(object sender, System.EventArgs e)
		{
			int ii;
			try 
			{
				// Convert.ToInt32 throws on empty, non-numeric or out-of-range text, which the
				// catch below handles; "250" is accepted, "-5" reaches the negative check, and "0"
				// passes.
				ii = Convert.ToInt32(this.intervalBox.Text);
				if (ii < 0)
				{
					VELRETORMessageBox.Show(this, "Invalid value");
					return;
				}
			} 
			catch 
			{
				VELRETORMessageBox.Show(this, "Invalid value");
				return;
			}
			// Reached only with a parsed value of 0 or more.
			fRefreshInterval = ii;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	
		private void bCanc_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.bOk = new CancelAcceptButton();
		    this.bCanc = new CancelAcceptButton();
		    this.label1 = new System.Windows.Forms.Label();
		    this.intervalBox = new TelmeDor.NumericTextBox();
		    this.ClientPanel.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // captionBar
		    // 
		    this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
		    this.captionBar.Size = new System.Drawing.Size(408, 32);
		    this.captionBar.Text = "SetRefresh";
		    // 
		    // ClientPanel
		    // 
		    this.ClientPanel.Controls.Add(this.intervalBox);
		    this.ClientPanel.Controls.Add(this.label1);
		    this.ClientPanel.Controls.Add(this.bCanc);
		    this.ClientPanel.Controls.Add(this.bOk);
		    this.ClientPanel.Size = new System.Drawing.Size(408, 84);
		    // 
		    // bOk
		    // 
		    this.bOk.Location = new System.Drawing.Point(322, 26);
		    this.bOk.Name = "bOk";
		    this.bOk.Size = new System.Drawing.Size(72, 20);
		    this.bOk.TabIndex = 0;
		    this.bOk.Text = "OK";
		    this.bOk.Click += new System.EventHandler(this.bOk_Click);
		    // 
		    // bCanc
		    // 
		    this.bCanc.Location = new System.Drawing.Point(322, 52);
		    this.bCanc.Name = "bCanc";
		    this.bCanc.Size = new System.Drawing.Size(72, 20);
		    this.bCanc.TabIndex = 1;
		    this.bCanc.Text = "Cancel";
		    this.bCanc.Click += new System.EventHandler(this.bCanc_Click);
		    // 
		    // label1
		    // 
		    this.label1.Location = new System.Drawing.Point(12, 26);
		    this.label1.Name = "label1";
		    this.label1.Size = new System.Drawing.Size(121, 20);
		    this.label1.Text = "Refresh interval:";
		    // 
		    // intervalBox
		    // 
		    this.intervalBox.Location = new System.Drawing.Point(159, 23);
		    this.intervalBox.Name = "intervalBox";
		    this.intervalBox.Size = new System.Drawing.Size(100, 23);
		    this.intervalBox.TabIndex = 3;
		    // 
		    // SetRefresh
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		    this.AutoScroll = true;
		    this.ClientSize = new System.Drawing.Size(412, 120);
		    this.ClientSizeMain = new System.Drawing.Size(408, 84);
		    this.Location = new System.Drawing.Point(0, 0);
		    this.Name = "SetRefresh";
		    this.SavedBounds = new System.Drawing.Rectangle(15, 64, 412, 120);
		    this.Text = "SetRefresh";
		    this.ClientPanel.ResumeLayout(false);
		    this.ResumeLayout(false);
		}
		#endregion
    }
}
