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

		public string ShowFromEditor(string iInputString, string iUrl)
		{
			this.InputString = iInputString;
			Uri uri = new Uri(iUrl);
			this.webBrowser1.Url = uri;
			base.ShowDialog();
			// Empty unless a form was submitted during this or an earlier call.
			return this.OutputString;
		}

		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			string text = "";
			string text2 = e.Url.AbsolutePath;
			text2 = Uri.UnescapeDataString(text2);
			string[] array = text2.Split(new char[]
			{
				'?'
			});
			// A submitted form navigates to its own path with the values after '?', so exactly two
			// parts means a submit, not a page load.
			if (array.Length == 2)
			{
				text2 = array[0];
				this.OutputString = "";
				char c = '\0';
				string text3 = array[1];
				for (int i = 0; i < text3.Length; i++)
				{
					char c2 = text3[i];
					if (c2 != '=' && c2 != '&')
					{
						// Puts a space before each field name after the first,
						// so "X=10&Y=5" becomes "X10 Y5".
						if (c == '&' && this.OutputString.Length > 0)
						{
							this.OutputString += " ";
						}
						this.OutputString += c2.ToString();
					}
					c = c2;
				}
				base.Close();
				return;
			}
			// Splits words that are run together, so "G1X10.5Y2" becomes "g1 x10.5 y2".
			string text4 = this.InputString.ToLower();
			this.InputString = "";
			for (int j = 0; j < text4.Length; j++)
			{
				if (j < text4.Length - 1)
				{
					if (('0' <= text4[j] && text4[j] <= '9') || text4[j] == '.')
					{
						if ('a' <= text4[j + 1] && text4[j + 1] <= 'z')
						{
							this.InputString += text4[j].ToString();
							this.InputString += " ";
							continue;
						}
					}
				}
				this.InputString += text4[j].ToString();
			}
			if (this.InputString.Length > 0)
			{
				string[] array2 = this.InputString.ToLower().Split(new char[]
				{
					' '
				});
				// A path ending in '2' is the filled copy written below; skipping it stops
				// reloading that copy from writing it again.
				if (text2[text2.Length - 1] != '2')
				{
					using (StreamReader streamReader = new StreamReader(text2, Encoding.Default))
					{
						TelmeDor.HtmlDocument htmlDocument = new TelmeDor.HtmlDocument(streamReader.ReadToEnd());
						foreach (TelmeDor.HtmlElement htmlElement in htmlDocument.GetAllElement("input"))
						{
							foreach (string text5 in array2)
							{
								string text6 = "";
								// The first letter of a word picks the input by name, ignoring
								// case; the rest becomes its value, so "x10.5" gives input "X" the
								// value "10.5".
								if (htmlElement.GetAttribute(out text6, "name") && text5.Length > 0 && text6.ToLower() == text5.Substring(0, 1))
								{
									try
									{
										htmlElement.SetAttribute("value", text5.Substring(1));
									}
									catch
									{
									}
								}
							}
						}
						text = htmlDocument.WriteHtmlDocument();
						this.webBrowser1.DocumentText = text;
					}
					string str = text2 + "2";
					using (StreamWriter streamWriter2 = new StreamWriter(text2 + "2", false, Encoding.Default))
					{
						streamWriter2.Write(text);
					}
					if (str != text2)
					{
						this.webBrowser1.Url = new Uri("file://" + str);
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
