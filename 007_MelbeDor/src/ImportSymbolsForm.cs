namespace MelbeDor
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using TelmeDor;

    /// <summary>
    /// Asks how imported symbols meet the symbols already in the table.
    /// </summary>
	public class ImportSymbolsForm : AcceptForm
    {
		/// <summary>
		/// OverWrite adds the read symbols to the table, Replace empties the table first,
		/// AddAndReplace removes each symbol of the same name before adding it. Cancel imports
		/// nothing.
		/// </summary>
		public enum ImportResults
		{
			OverWrite,
			Replace,
			AddAndReplace,
			Cancel
		}

		private System.ComponentModel.IContainer components;
		private RadioButton rbOverWrite;
		private RadioButton rbReplace;
		private RadioButton rbAddAndReplace;
		private CancelAcceptButton bOk;
		private CancelAcceptButton bCanc;

		private ImportResults fImportResult = ImportResults.Cancel;

		public ImportSymbolsForm()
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
		/// The chosen way; Cancel until OK is pressed.
		/// </summary>
		public ImportResults ImportResult
		{
			get { return fImportResult; }
		}

		private void bOk_Click(object sender, System.EventArgs e)
		{
			if (rbReplace.Checked)
				fImportResult = ImportResults.Replace;
			else if (rbAddAndReplace.Checked)
				fImportResult = ImportResults.AddAndReplace;
			else
				fImportResult = ImportResults.OverWrite;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void bCanc_Click(object sender, System.EventArgs e)
		{
			fImportResult = ImportResults.Cancel;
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
		    this.rbOverWrite = new System.Windows.Forms.RadioButton();
		    this.rbReplace = new System.Windows.Forms.RadioButton();
		    this.rbAddAndReplace = new System.Windows.Forms.RadioButton();
		    this.bOk = new CancelAcceptButton();
		    this.bCanc = new CancelAcceptButton();
		    this.ClientPanel.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // captionBar
		    // 
		    this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
		    this.captionBar.Size = new System.Drawing.Size(304, 32);
		    this.captionBar.Text = "Import symbols";
		    // 
		    // ClientPanel
		    // 
		    this.ClientPanel.Controls.Add(this.bCanc);
		    this.ClientPanel.Controls.Add(this.bOk);
		    this.ClientPanel.Controls.Add(this.rbAddAndReplace);
		    this.ClientPanel.Controls.Add(this.rbReplace);
		    this.ClientPanel.Controls.Add(this.rbOverWrite);
		    this.ClientPanel.Size = new System.Drawing.Size(304, 100);
		    // 
		    // rbOverWrite
		    // 
		    this.rbOverWrite.Checked = true;
		    this.rbOverWrite.Location = new System.Drawing.Point(16, 10);
		    this.rbOverWrite.Name = "rbOverWrite";
		    this.rbOverWrite.Size = new System.Drawing.Size(180, 20);
		    this.rbOverWrite.TabIndex = 0;
		    this.rbOverWrite.Text = "Overwrite";
		    // 
		    // rbReplace
		    // 
		    this.rbReplace.Location = new System.Drawing.Point(16, 38);
		    this.rbReplace.Name = "rbReplace";
		    this.rbReplace.Size = new System.Drawing.Size(180, 20);
		    this.rbReplace.TabIndex = 1;
		    this.rbReplace.Text = "Replace";
		    // 
		    // rbAddAndReplace
		    // 
		    this.rbAddAndReplace.Location = new System.Drawing.Point(16, 66);
		    this.rbAddAndReplace.Name = "rbAddAndReplace";
		    this.rbAddAndReplace.Size = new System.Drawing.Size(180, 20);
		    this.rbAddAndReplace.TabIndex = 2;
		    this.rbAddAndReplace.Text = "Add and replace";
		    // 
		    // bOk
		    // 
		    this.bOk.Location = new System.Drawing.Point(212, 10);
		    this.bOk.Name = "bOk";
		    this.bOk.Size = new System.Drawing.Size(72, 20);
		    this.bOk.TabIndex = 3;
		    this.bOk.Text = "OK";
		    this.bOk.Click += new System.EventHandler(this.bOk_Click);
		    // 
		    // bCanc
		    // 
		    this.bCanc.Location = new System.Drawing.Point(212, 38);
		    this.bCanc.Name = "bCanc";
		    this.bCanc.Size = new System.Drawing.Size(72, 20);
		    this.bCanc.TabIndex = 4;
		    this.bCanc.Text = "Cancel";
		    this.bCanc.Click += new System.EventHandler(this.bCanc_Click);
		    // 
		    // ImportSymbolsForm
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		    this.AutoScroll = true;
		    this.ClientSize = new System.Drawing.Size(308, 136);
		    this.ClientSizeMain = new System.Drawing.Size(304, 100);
		    this.Location = new System.Drawing.Point(0, 0);
		    this.Name = "ImportSymbolsForm";
		    this.SavedBounds = new System.Drawing.Rectangle(15, 64, 308, 136);
		    this.Text = "Import symbols";
		    this.ClientPanel.ResumeLayout(false);
		    this.ResumeLayout(false);
		}
		#endregion
    }
}
