using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
	/// <summary>
	/// The modal window behind VELRETORMessageBox.Show: icon, text and the buttons of
	/// VELRETORMessageBoxButtons, centred on the owner's rectangle. Closing it without a button
	/// answers Cancel.
	/// </summary>
	public class VELRETORMessageForm : Form
	{
		private VELRETORDialogResult fDialogResult = VELRETORDialogResult.Cancel;
		private Label labelText;
		private PictureBox pictureIcon;
		private List<Button> buttons = new List<Button>();

		public VELRETORMessageForm(string text, string caption, VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton, Control owner, Rectangle ownerRect)
		{
			this.Text = caption ?? ResourceMessageBox.Warning;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.KeyPreview = true;

			int margin = 12;
			int x = margin;
			Bitmap bmp = GetIconBitmap(icon);
			if (bmp != null)
			{
				pictureIcon = new PictureBox();
				pictureIcon.Image = bmp;
				pictureIcon.SizeMode = PictureBoxSizeMode.AutoSize;
				pictureIcon.Location = new Point(margin, margin);
				Controls.Add(pictureIcon);
				x += pictureIcon.Width + margin;
			}

			int maxTextWidth = Math.Max(200, Math.Min(ownerRect.Width > 0 ? ownerRect.Width - 4 * margin : 600, 600));
			labelText = new Label();
			labelText.Text = text ?? "";
			labelText.Font = Font;
			Size textSize = TextRenderer.MeasureText(labelText.Text, labelText.Font, new Size(maxTextWidth, 0), TextFormatFlags.WordBreak);
			labelText.Size = new Size(textSize.Width + 4, textSize.Height + 4);
			labelText.Location = new Point(x, margin);
			Controls.Add(labelText);

			foreach (KeyValuePair<string, VELRETORDialogResult> b in GetButtons(buttons))
			{
				Button button = new Button();
				button.Text = b.Key;
				button.Tag = b.Value;
				button.Size = new Size(Math.Max(80, TextRenderer.MeasureText(b.Key, Font).Width + 16), 28);
				button.UseVisualStyleBackColor = true;
				button.Click += new EventHandler(button_Click);
				this.buttons.Add(button);
				if (b.Value == VELRETORDialogResult.Cancel) CancelButton = button;
			}

			int buttonsWidth = 0;
			foreach (Button button in this.buttons) buttonsWidth += button.Width + margin;
			int contentHeight = Math.Max(labelText.Bottom, pictureIcon != null ? pictureIcon.Bottom : 0);
			int width = Math.Max(labelText.Right + margin, buttonsWidth + margin);
			int bx = (width - buttonsWidth + margin) / 2;
			foreach (Button button in this.buttons)
			{
				button.Location = new Point(bx, contentHeight + margin);
				Controls.Add(button);
				bx += button.Width + margin;
			}
			ClientSize = new Size(width, contentHeight + 2 * margin + 28);

			int index = (int)defaultButton / 256;
			if (index >= 0 && index < this.buttons.Count)
			{
				AcceptButton = this.buttons[index];
				ActiveControl = this.buttons[index];
			}

			if (ownerRect.Width > 0 && ownerRect.Height > 0)
				Location = new Point(ownerRect.X + (ownerRect.Width - Width) / 2, ownerRect.Y + (ownerRect.Height - Height) / 2);
			else
				StartPosition = FormStartPosition.CenterScreen;
			if (owner != null) Owner = owner.FindForm();
		}

		/// <summary>The button the user pressed; Cancel if the window was closed otherwise.</summary>
		public VELRETORDialogResult GetDialogResult
		{
			get { return fDialogResult; }
		}

		private void button_Click(object sender, EventArgs e)
		{
			fDialogResult = (VELRETORDialogResult)((Button)sender).Tag;
			Close();
		}

		private static Bitmap GetIconBitmap(VELRETORMessageBoxIcon icon)
		{
			switch (icon)
			{
				case VELRETORMessageBoxIcon.Hand: return ResourceBitmap.Hand;
				case VELRETORMessageBoxIcon.Question: return ResourceBitmap.Question;
				case VELRETORMessageBoxIcon.Exclamation: return ResourceBitmap.Exclamation;
				case VELRETORMessageBoxIcon.Asterisk: return ResourceBitmap.Asterisk;
			}
			return null;
		}

		private static List<KeyValuePair<string, VELRETORDialogResult>> GetButtons(VELRETORMessageBoxButtons buttons)
		{
			List<KeyValuePair<string, VELRETORDialogResult>> list = new List<KeyValuePair<string, VELRETORDialogResult>>();
			switch (buttons)
			{
				case VELRETORMessageBoxButtons.OK:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miOK, VELRETORDialogResult.OK));
					break;
				case VELRETORMessageBoxButtons.OKCancel:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miOK, VELRETORDialogResult.OK));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miCancel, VELRETORDialogResult.Cancel));
					break;
				case VELRETORMessageBoxButtons.AbortRetryIgnore:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miAbort, VELRETORDialogResult.Abort));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miRetry, VELRETORDialogResult.Retry));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miIgnore, VELRETORDialogResult.Ignore));
					break;
				case VELRETORMessageBoxButtons.YesNoCancel:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miYes, VELRETORDialogResult.Yes));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miNo, VELRETORDialogResult.No));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miCancel, VELRETORDialogResult.Cancel));
					break;
				case VELRETORMessageBoxButtons.YesNo:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miYes, VELRETORDialogResult.Yes));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miNo, VELRETORDialogResult.No));
					break;
				case VELRETORMessageBoxButtons.RetryCancel:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miRetry, VELRETORDialogResult.Retry));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miCancel, VELRETORDialogResult.Cancel));
					break;
				case VELRETORMessageBoxButtons.YesNoAll:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miYes, VELRETORDialogResult.Yes));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miNo, VELRETORDialogResult.No));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miAll, VELRETORDialogResult.YesToAll));
					break;
				case VELRETORMessageBoxButtons.OKAbort:
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miOK, VELRETORDialogResult.OK));
					list.Add(new KeyValuePair<string, VELRETORDialogResult>(ResourceMessageBox.miAbort, VELRETORDialogResult.Abort));
					break;
			}
			return list;
		}
	}
}
