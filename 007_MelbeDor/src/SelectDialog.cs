/*
 * Collects two corner coordinates, X1, Y1, X2 and Y2, in four NumericTextBox fields and passes
 * them through the Accepted event when Select is pressed; the form stays open after that until
 * Cancel closes it. When PlcForm.PCVersion is true, the constructor reshapes the AcceptForm base
 * into a sizable standard window; otherwise it applies the base form style.
 */
namespace MelbeDor
{
	using System;
	using System.ComponentModel;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;
	using CalraDor;
	using TelmeDor;

    /// <summary>
    /// Dialog for selecting from, to, etc.
    /// </summary>
	public class SelectDialog : AcceptForm
    {
		/// <summary>
		/// Handlers receive the raw box texts rather than numbers, so parsing and empty or invalid
		/// input are left to them.
		/// </summary>
		public delegate void delAccepted(string sX1, string sY1, string sX2, string sY2);
		public event delAccepted Accepted;

		private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NumericTextBox SelectX1box;
        private NumericTextBox SelectY1box;
        private NumericTextBox SelectX2Box;
        private NumericTextBox SelectY2Box;
		private CancelAcceptButton SelectButton;
		private CancelAcceptButton ButC;

		public SelectDialog()
		{
			InitializeComponent();
			
            // Binding these lets Enter press Select and Escape press Cancel through the standard
            // Form key handling.
            this.AcceptButton = this.SelectButton;
            this.CancelButton = this.ButC;

            this.CloseReally = true;

            // Under PlcForm.PCVersion the captionBar is removed, ClientPanel fills the form and
            // the height shrinks by CalraDor.Display.MenuBarHeight; the remaining settings give a
            // sizable window with only a close box.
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

		public override void SetFormStyle()
		{
            base.SetFormStyle();
		}
		
		private void SetMyFormStyle()
		{
            this.SuspendLayout();
			
			this.ResumeLayout();
		}

		public override void SetControlsColor()
		{
			// On PlcForm.PCVersion the base coloring is skipped, which leaves the
			// SystemColors.Control background set in the constructor.
			if (!PlcForm.PCVersion)
			{
				base.SetControlsColor();
			}
		}

		private void SelectButton_Click(object sender, System.EventArgs e)
		{
			// Does not close the form; when nothing is subscribed, pressing Select has no effect.
			if (Accepted != null) Accepted(SelectX1box.Text, SelectY1box.Text, SelectX2Box.Text, SelectY2Box.Text);
		}

		private void ButC_Click(object sender, System.EventArgs e)
		{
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SelectX1box = new TelmeDor.NumericTextBox();
			this.SelectY1box = new TelmeDor.NumericTextBox();
			this.SelectX2Box = new TelmeDor.NumericTextBox();
			this.SelectY2Box = new TelmeDor.NumericTextBox();
			this.SelectButton = new CancelAcceptButton();
			this.ButC = new CancelAcceptButton();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new System.Drawing.Font("Arial", 10F);
			this.captionBar.Size = new System.Drawing.Size(304, 32);
			this.captionBar.Text = "SelectDialog";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.ButC);
			this.ClientPanel.Controls.Add(this.SelectButton);
			this.ClientPanel.Controls.Add(this.SelectY2Box);
			this.ClientPanel.Controls.Add(this.SelectX2Box);
			this.ClientPanel.Controls.Add(this.SelectY1box);
			this.ClientPanel.Controls.Add(this.SelectX1box);
			this.ClientPanel.Controls.Add(this.label4);
			this.ClientPanel.Controls.Add(this.label3);
			this.ClientPanel.Controls.Add(this.label2);
			this.ClientPanel.Controls.Add(this.label1);
			this.ClientPanel.Size = new System.Drawing.Size(304, 147);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 20);
			this.label1.Text = "X1:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 20);
			this.label2.Text = "Y1:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 75);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 20);
			this.label3.Text = "X2:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 109);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 20);
			this.label4.Text = "Y2:";
			// 
			// SelectX1box
			// 
			this.SelectX1box.Location = new System.Drawing.Point(74, 10);
			this.SelectX1box.Name = "SelectX1box";
			this.SelectX1box.Size = new System.Drawing.Size(100, 23);
			this.SelectX1box.TabIndex = 4;
			// 
			// SelectY1box
			// 
			this.SelectY1box.Location = new System.Drawing.Point(74, 41);
			this.SelectY1box.Name = "SelectY1box";
			this.SelectY1box.Size = new System.Drawing.Size(100, 23);
			this.SelectY1box.TabIndex = 5;
			// 
			// SelectX2Box
			// 
			this.SelectX2Box.Location = new System.Drawing.Point(74, 75);
			this.SelectX2Box.Name = "SelectX2Box";
			this.SelectX2Box.Size = new System.Drawing.Size(100, 23);
			this.SelectX2Box.TabIndex = 6;
			// 
			// SelectY2Box
			// 
			this.SelectY2Box.Location = new System.Drawing.Point(74, 109);
			this.SelectY2Box.Name = "SelectY2Box";
			this.SelectY2Box.Size = new System.Drawing.Size(100, 23);
			this.SelectY2Box.TabIndex = 7;
			// 
			// SelectButton
			// 
			this.SelectButton.Location = new System.Drawing.Point(212, 10);
			this.SelectButton.Name = "SelectButton";
			this.SelectButton.Size = new System.Drawing.Size(72, 20);
			this.SelectButton.TabIndex = 8;
			this.SelectButton.Text = "Select";
			this.SelectButton.Click += new System.EventHandler(this.SelectButton_Click);
			// 
			// ButC
			// 
			this.ButC.Location = new System.Drawing.Point(212, 41);
			this.ButC.Name = "ButC";
			this.ButC.Size = new System.Drawing.Size(72, 20);
			this.ButC.TabIndex = 9;
			this.ButC.Text = "Cancel";
			this.ButC.Click += new System.EventHandler(this.ButC_Click);
			// 
			// SelectDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(308, 183);
			this.ClientSizeMain = new System.Drawing.Size(304, 147);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "SelectDialog";
			this.SavedBounds = new System.Drawing.Rectangle(15, 64, 308, 183);
			this.Text = "SelectDialog";
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}

}
