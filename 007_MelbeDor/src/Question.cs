/*
 * Asks for a line number together with a target position. The three radio buttons keep the public
 * SetToLine field in step with whichever one is checked, and NudLnNr holds the number, which is
 * reset to "1" on each load. OK, Cancel, or Return and Escape released on any of its controls set
 * DialogResult and close the form, and the constructor argument becomes the title.
 */
namespace MelbeDor
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for Question.
	/// </summary>
	public class Question : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton RbToHome;
		private System.Windows.Forms.RadioButton RbToCurrent;
		private System.Windows.Forms.RadioButton RbToEnd;
		private System.Windows.Forms.Button MyOKButton;
		private System.Windows.Forms.Button MyCancelButton;
		public TelmeDor.NumericTextBox NudLnNr;

		public enum ToLine {ToBegin, ToCurrent, ToEnd};
		/// <summary>
		/// Starts as ToCurrent to match RbToCurrent, the only radio button checked in the designer
		/// code, and Question_Load resets it to that value.
		/// </summary>
		public ToLine SetToLine = ToLine.ToCurrent;
		public Question(string iTitle)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.Text = iTitle;
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void RbToHome_CheckedChanged(object sender, System.EventArgs e)
		{
			// This handler is shared by all three radio buttons and reads every button rather than
			// the sender, so it does not matter which one raised the event; if none is checked,
			// the previous value stays.
			if (RbToCurrent.Checked ==true) SetToLine = ToLine.ToCurrent;
			if (RbToHome.Checked == true) SetToLine = ToLine.ToBegin;
			if (RbToEnd.Checked == true) SetToLine = ToLine.ToEnd;
		}

		private void Question_Load(object sender, System.EventArgs e)
		{
			this.SetToLine = ToLine.ToCurrent;
			this.NudLnNr.Text = "1";
			this.NudLnNr.Focus();
			this.NudLnNr.SelectAll();
		}

		/// <summary>
		/// Runs on every activation, so returning to the form puts the caret back in NudLnNr with
		/// its text selected, and typing replaces it.
		/// </summary>
		protected override void OnActivated(EventArgs e)
		{
			NudLnNr.Focus();
			NudLnNr.SelectAll();
		}

		/// <summary>
		/// Wired to the KeyUp of every control on the form, so Return acts as OK and Escape acts as
		/// Cancel wherever the focus is.
		/// </summary>
		private void RbToHome_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.DialogResult = DialogResult.OK;
				Close();
			} 
			if (e.KeyCode == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				Close();
			} 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Question));
            this.RbToHome = new System.Windows.Forms.RadioButton();
            this.RbToCurrent = new System.Windows.Forms.RadioButton();
            this.RbToEnd = new System.Windows.Forms.RadioButton();
            this.MyOKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.NudLnNr = new TelmeDor.NumericTextBox();
            this.SuspendLayout();
            // 
            // RbToHome
            // 
            resources.ApplyResources(this.RbToHome, "RbToHome");
            this.RbToHome.Name = "RbToHome";
            this.RbToHome.TabStop = false;
            this.RbToHome.CheckedChanged += new System.EventHandler(this.RbToHome_CheckedChanged);
            this.RbToHome.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RbToHome_KeyUp);
            // 
            // RbToCurrent
            // 
            resources.ApplyResources(this.RbToCurrent, "RbToCurrent");
            this.RbToCurrent.Checked = true;
            this.RbToCurrent.Name = "RbToCurrent";
            this.RbToCurrent.CheckedChanged += new System.EventHandler(this.RbToHome_CheckedChanged);
            this.RbToCurrent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RbToHome_KeyUp);
            // 
            // RbToEnd
            // 
            resources.ApplyResources(this.RbToEnd, "RbToEnd");
            this.RbToEnd.Name = "RbToEnd";
            this.RbToEnd.TabStop = false;
            this.RbToEnd.CheckedChanged += new System.EventHandler(this.RbToHome_CheckedChanged);
            this.RbToEnd.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RbToHome_KeyUp);
            // 
            // MyOKButton
            // 
            resources.ApplyResources(this.MyOKButton, "MyOKButton");
            this.MyOKButton.Name = "MyOKButton";
            this.MyOKButton.Click += new System.EventHandler(this.OKButton_Click);
            this.MyOKButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RbToHome_KeyUp);
            // 
            // MyCancelButton
            // 
            resources.ApplyResources(this.MyCancelButton, "MyCancelButton");
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            this.MyCancelButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RbToHome_KeyUp);
            // 
            // NudLnNr
            // 
            this.NudLnNr.AllEnabled = false;
            resources.ApplyResources(this.NudLnNr, "NudLnNr");
            this.NudLnNr.Name = "NudLnNr";
            this.NudLnNr.VisibleDecimal = true;
            this.NudLnNr.VisibleIncrement = false;
            this.NudLnNr.VisibleNegative = true;
            this.NudLnNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RbToHome_KeyUp);
            // 
            // Question
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.NudLnNr);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.MyOKButton);
            this.Controls.Add(this.RbToEnd);
            this.Controls.Add(this.RbToCurrent);
            this.Controls.Add(this.RbToHome);
            this.Name = "Question";
            this.Load += new System.EventHandler(this.Question_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
