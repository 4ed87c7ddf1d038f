namespace MelbeDor
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using TelmeDor;

    /// <summary>
    /// Go to line: OK scrolls the ladder to the typed line, End to the last used line.
    /// </summary>
	public class GoDialog : AcceptForm
    {
		private System.ComponentModel.IContainer components;
        private Label label1;
        private NumericTextBox lineBox;
		private CancelAcceptButton bOk;
		private CancelAcceptButton bEnd;
		private CancelAcceptButton bCanc;

		/// <summary>
		/// Set by End: go to the last used line instead of Line.
		/// </summary>
		private bool fGoEnd;

		public GoDialog()
		{
			InitializeComponent();

            // Enter triggers bOk and Escape triggers bCanc.
            this.AcceptButton = this.bOk;
            this.CancelButton = this.bCanc;

            this.CloseReally = true;

            // The PC layout drops the touch caption bar and uses a normal sizable window. The
            // height shrinks by the menu bar height to make up for the removed bar.
            if (PlcForm.PCVersion)
            {
                this.isTouchForm = false;
                this.Controls.Remove(this.captionBar);
				
                this.ClientPanel.Dock = DockStyle.Fill;
                this.ClientPanel.BackColor = SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.OffsetSoftkeyHeight = -4;
                this.OffsetStatusHeight = -4;
                this.ControlBox = true;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.XPLocationExamine = false;
                this.CloseReally = true;
                this.Height -= CalraDor.Display.MenuBarHeight;
            }
            else
            {
                this.SetFormStyle();
            }
		}

		public override void SetControlsColor()
		{
			if (!PlcForm.PCVersion)
			{
				base.SetControlsColor();
			}
		}

		/// <summary>
		/// The typed line number, unparsed; the caller converts it.
		/// </summary>
		public string Line
		{
			get { return lineBox.Text; }
		}

		public bool GoEnd
		{
			get { return fGoEnd; }
		}

		private void bOk_Click(object sender, System.EventArgs e)
		{
			fGoEnd = false;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void bEnd_Click(object sender, System.EventArgs e)
		{
			fGoEnd = true;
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
		private void InitializeComponent()
		{
		    this.bOk = new CancelAcceptButton();
		    this.bEnd = new CancelAcceptButton();
		    this.bCanc = new CancelAcceptButton();
		    this.label1 = new System.Windows.Forms.Label();
		    this.lineBox = new TelmeDor.NumericTextBox();
		    this.ClientPanel.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // captionBar
		    // 
		    this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
		    this.captionBar.Size = new System.Drawing.Size(304, 32);
		    this.captionBar.Text = "Go to line";
		    // 
		    // ClientPanel
		    // 
		    this.ClientPanel.Controls.Add(this.lineBox);
		    this.ClientPanel.Controls.Add(this.label1);
		    this.ClientPanel.Controls.Add(this.bCanc);
		    this.ClientPanel.Controls.Add(this.bEnd);
		    this.ClientPanel.Controls.Add(this.bOk);
		    this.ClientPanel.Size = new System.Drawing.Size(304, 94);
		    // 
		    // bOk
		    // 
		    this.bOk.Location = new System.Drawing.Point(212, 10);
		    this.bOk.Name = "bOk";
		    this.bOk.Size = new System.Drawing.Size(72, 20);
		    this.bOk.TabIndex = 1;
		    this.bOk.Text = "OK";
		    this.bOk.Click += new System.EventHandler(this.bOk_Click);
		    // 
		    // bEnd
		    // 
		    this.bEnd.Location = new System.Drawing.Point(212, 36);
		    this.bEnd.Name = "bEnd";
		    this.bEnd.Size = new System.Drawing.Size(72, 20);
		    this.bEnd.TabIndex = 2;
		    this.bEnd.Text = "End";
		    this.bEnd.Click += new System.EventHandler(this.bEnd_Click);
		    // 
		    // bCanc
		    // 
		    this.bCanc.Location = new System.Drawing.Point(212, 62);
		    this.bCanc.Name = "bCanc";
		    this.bCanc.Size = new System.Drawing.Size(72, 20);
		    this.bCanc.TabIndex = 3;
		    this.bCanc.Text = "Cancel";
		    this.bCanc.Click += new System.EventHandler(this.bCanc_Click);
		    // 
		    // label1
		    // 
		    this.label1.Location = new System.Drawing.Point(16, 10);
		    this.label1.Name = "label1";
		    this.label1.Size = new System.Drawing.Size(50, 20);
		    this.label1.Text = "Line:";
		    // 
		    // lineBox
		    // 
		    this.lineBox.Location = new System.Drawing.Point(74, 10);
		    this.lineBox.Name = "lineBox";
		    this.lineBox.Size = new System.Drawing.Size(100, 23);
		    this.lineBox.TabIndex = 0;
		    // 
		    // GoDialog
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		    this.AutoScroll = true;
		    this.ClientSize = new System.Drawing.Size(308, 130);
		    this.ClientSizeMain = new System.Drawing.Size(304, 94);
		    this.Location = new System.Drawing.Point(0, 0);
		    this.Name = "GoDialog";
		    this.SavedBounds = new System.Drawing.Rectangle(15, 64, 308, 130);
		    this.Text = "Go to line";
		    this.ClientPanel.ResumeLayout(false);
		    this.ResumeLayout(false);
		}
		#endregion
    }
}
