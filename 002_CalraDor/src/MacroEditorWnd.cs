/*
 * Shows an HTML form in a modal embedded browser, fills it from a compact macro string, and turns
 * the submitted form back into such a string. ShowFromEditor stores the input and navigates to the
 * page. Each DocumentCompleted either parses a submitted query into OutputString and closes the
 * dialog, or fills the page's inputs and loads a filled copy saved with "2" appended to the path.
 */
using TelmeDor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CalraDor
{
	public class MacroEditorWnd : TouchRealForm
	{
		public MacroEditorWnd()
		{
			this.InitializeComponent();
			this.captionBar.MoveBtnVisible = true;
			base.SendShowKeyboardVisible = true;
			base.CloseReally = true;
		}

		/// <summary>
		/// Blocks in ShowDialog until the form closes, so the result is what the last submitted
		/// query produced, or OutputString's earlier value otherwise.
		/// </summary>
		public string ShowFromEditor(string iInputString, string iUrl)
		{
			this.InputString = iInputString;
			this.webBrowser1.Url = new Uri(iUrl);
			base.ShowDialog();
			return this.OutputString;
		}

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			string filledHtml = "";
			// The '?' is looked for in the unescaped path itself; exactly one '?' is treated as a
			// submitted form.
			string path = e.Url.AbsolutePath;
			path = Uri.UnescapeDataString(path);
			string[] parts = path.Split(new char[]
			{
				'?'
			});
			if (parts.Length == 2)
			{
				path = parts[0];
				this.OutputString = "";
				char prev = '\0';
				string query = parts[1];
				for (int i = 0; i < query.Length; i++)
				{
					char ch = query[i];
					if (ch != '=' && ch != '&')
					{
						// Puts a space before each field name after the first,
						// so "X=10&Y=5" becomes "X10 Y5".
						if (prev == '&' && this.OutputString.Length > 0)
						{
							this.OutputString += " ";
						}
						this.OutputString += ch.ToString();
					}
					prev = ch;
				}
				base.Close();
				return;
			}
			// Inserts a space after each digit or '.' followed by a letter, so "X10Y5" becomes
			// "x10 y5".
			string inputText = this.InputString.ToLower();
			this.InputString = "";
			for (int j = 0; j < inputText.Length; j++)
			{
				if (j < inputText.Length - 1)
				{
					if (('0' <= inputText[j] && inputText[j] <= '9') || inputText[j] == '.')
					{
						if ('a' <= inputText[j + 1] && inputText[j + 1] <= 'z')
						{
							this.InputString += inputText[j].ToString();
							this.InputString += " ";
							continue;
						}
					}
				}
				this.InputString += inputText[j].ToString();
			}
			if (this.InputString.Length > 0)
			{
				string[] words = this.InputString.ToLower().Split(new char[]
				{
					' '
				});
				// Paths ending in '2' are the filled copies written below, so loading one does not
				// fill and reload again.
				if (path[path.Length - 1] != '2')
				{
					using (StreamReader streamReader = new StreamReader(path, Encoding.Default))
					{
						TelmeDor.HtmlDocument htmlDocument = new TelmeDor.HtmlDocument(streamReader.ReadToEnd());
						foreach (TelmeDor.HtmlElement htmlElement in htmlDocument.GetAllElement("input"))
						{
							foreach (string word in words)
							{
								string inputName = "";
								// A word fills the input whose name equals its first letter,
								// ignoring case: "x10" sets input "x" to "10".
								if (htmlElement.GetAttribute(out inputName, "name") && word.Length > 0 && inputName.ToLower() == word.Substring(0, 1))
								{
									try
									{
										htmlElement.SetAttribute("value", word.Substring(1));
									}
									catch
									{
									}
								}
							}
						}
						filledHtml = htmlDocument.WriteHtmlDocument();
						this.webBrowser1.DocumentText = filledHtml;
					}
					// Navigating to the saved copy fires this handler again, this time for the '2'
					// path.
					string filledPath = path + "2";
					using (StreamWriter streamWriter2 = new StreamWriter(path + "2", false, Encoding.Default))
					{
						streamWriter2.Write(filledHtml);
					}
					if (filledPath != path)
					{
						this.webBrowser1.Url = new Uri("file://" + filledPath);
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.webBrowser1 = new WebBrowser();
			base.SuspendLayout();
			this.webBrowser1.Dock = DockStyle.Fill;
			this.webBrowser1.Location = new Point(0, 0);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new Size(638, 455);
			this.webBrowser1.DocumentCompleted += this.webBrowser1_DocumentCompleted;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			base.ClientSize = new Size(638, 455);
			this.ClientPanel.Controls.Add(this.webBrowser1);
			base.Name = "MacroEditor";
			this.Text = "MacroEditor";
			base.ResumeLayout(false);
		}

		private IContainer components = null;

		public WebBrowser webBrowser1;

		public string InputString = "";

		public string OutputString = "";
	}
}
