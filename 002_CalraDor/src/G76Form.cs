using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
	/// <summary>
	/// The turning-cycle (G76) dialog EditorWnd opens from its editor, written from that caller:
	/// the cycle line comes in Inputstring and is edited in the text box under the cycle picture.
	/// OK hands the text back in OutString; Cancel leaves OutString empty, so the line stays.
	/// </summary>
	public class G76Form : TouchRealForm
	{
		public string Inputstring = "";
		public string OutString = "";

		public G76Form()
		{
			this.InitializeComponent();
			base.CloseReally = true;
			base.EnabledTopMost = true;
			this.captionBar.MoveBtnVisible = false;
			this.buttonOk.Text = CommonText.TextMenuOk;
			this.buttonCancel.Text = CommonText.TextMenuCancel;
			this.buttonOk.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
			this.buttonCancel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
			this.textBoxCycle.BackColor = Display.ColorEditBack;
			this.textBoxCycle.ForeColor = Display.ColorEditText;
			this.pictureBoxG76.Image = ResourceMain.G76;
		}

		protected override void OnLoad(EventArgs e)
		{
			this.Location = new Point(Display.UserScreen.Left + (Display.UserScreen.Width - this.Width) / 2, Display.UserScreen.Top + (Display.UserScreen.Height - this.Height) / 2);
			this.textBoxCycle.Text = this.Inputstring;
			base.OnLoad(e);
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			this.OutString = this.textBoxCycle.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		// Enter without Alt confirms the dialog from the text box.
		private void textBoxCycle_KeyUp(object sender, KeyEventArgs e)
		{
			if (!e.Alt && e.KeyCode == Keys.Enter)
			{
				this.buttonOk_Click(this.textBoxCycle, null);
			}
		}

		private void InitializeComponent()
		{
			this.pictureBoxG76 = new PictureBox();
			this.textBoxCycle = new NumericTextBox();
			this.buttonOk = new VELRETORButton();
			this.buttonCancel = new VELRETORButton();
			this.ClientPanel.SuspendLayout();
			base.SuspendLayout();
			this.captionBar.Font = new Font(Config.FontNameForm, 12f, FontStyle.Regular);
			this.captionBar.Size = new Size(424, 22);
			this.captionBar.Text = "G76";
			this.ClientPanel.Controls.Add(this.pictureBoxG76);
			this.ClientPanel.Controls.Add(this.textBoxCycle);
			this.ClientPanel.Controls.Add(this.buttonOk);
			this.ClientPanel.Controls.Add(this.buttonCancel);
			this.ClientPanel.Size = new Size(424, 289);
			this.pictureBoxG76.Location = new Point(2, 2);
			this.pictureBoxG76.Name = "pictureBoxG76";
			this.pictureBoxG76.Size = new Size(420, 180);
			this.pictureBoxG76.SizeMode = PictureBoxSizeMode.Zoom;
			this.textBoxCycle.AllEnabled = true;
			this.textBoxCycle.Font = new Font("Tahoma", 14f, FontStyle.Regular);
			this.textBoxCycle.Location = new Point(2, 188);
			this.textBoxCycle.Name = "textBoxCycle";
			this.textBoxCycle.Size = new Size(420, 30);
			this.textBoxCycle.TabIndex = 0;
			this.textBoxCycle.KeyUp += new KeyEventHandler(this.textBoxCycle_KeyUp);
			this.buttonOk.Font = new Font("Tahoma", 20f, FontStyle.Regular);
			this.buttonOk.Location = new Point(71, 233);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(137, 50);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			this.buttonCancel.Font = new Font("Tahoma", 20f, FontStyle.Regular);
			this.buttonCancel.Location = new Point(214, 233);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(137, 50);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(428, 315);
			this.ClientSizeMain = new Size(424, 289);
			base.Name = "G76Form";
			this.Text = "G76";
			this.ClientPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private PictureBox pictureBoxG76;
		private NumericTextBox textBoxCycle;
		private VELRETORButton buttonOk;
		private VELRETORButton buttonCancel;
	}
}
