/*
 * Shows a modal browser window that fills an HTML form from a compact input string and collects
 * the submitted fields as a string. ShowFromEditor stores the input and navigates to a local page.
 * Each completed navigation copies any query into OutputString and closes the dialog; when the
 * path does not end in '2', it also loads that file, sets matching input values, writes the result
 * beside it with '2' appended and navigates there.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using TelmeDor;
using CalraDor;

namespace TelmeDor
{
	public class MacroEditor : VELRETORForm
	{
		public System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Text to apply to the form; DocumentCompleted rewrites it in place with a space after
		/// each value.
		/// </summary>
		public string			InputString = "";
		/// <summary>
		/// Stays empty until a completed navigation carries a query.
		/// </summary>
		public string OutputString = "";

		public MacroEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The input is stored before navigating so DocumentCompleted can use it; ShowDialog blocks
		/// until the handler calls Close.
		/// </summary>
		public void ShowFromEditor(string iInputString,string iUrl)
		{
			InputString = iInputString;
			webBrowser1.Url = new Uri(iUrl);
			ShowDialog();
		}

		private void webBrowser1_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			string MessageBody="";
			string FileName = e.Url.AbsolutePath;

			FileName = Uri.UnescapeDataString(FileName);

			// A query after '?' means the form was submitted. The path is decoded before the
			// split.
			string[] Optionals = FileName.Split('?');
			if(Optionals.Length==2)
			{
				FileName = Optionals[0];
				OutputString = "";
				char LastChar = ' ';

				// '=' and '&' are dropped and a space goes before each field name after the first,
				// so "a=5&b=7" is collected as "a5 b7".
				foreach(char C in Optionals[1])
				{
					if(C!='=' && C!='&')
					{
						if(LastChar == '&' && OutputString.Length > 0)
							OutputString +=" ";
						OutputString	+= C;
					}
					LastChar = C;
				}
				this.Close();
			}
			
			// Lowercases the input and puts a space after each digit or '.' directly followed by a
			// letter, so "X5Y7" becomes "x5 y7"; the last character has no look-ahead.
			string CompleteString = InputString.ToLower();
			InputString = "";
			for(int i=0;i<CompleteString.Length;i++)
			{
				if(i<CompleteString.Length-1)
				{
					if((( '0' <= CompleteString[i]) && ( CompleteString[i] <= '9')) || (CompleteString[i] == '.'))
					{
						if(( 'a' <= CompleteString[i+1]) && ( CompleteString[i+1] <= 'z'))
						{
							InputString += CompleteString[i];
							InputString += ' ';
						}
						else
							InputString += CompleteString[i];
					}
					else
						InputString += CompleteString[i];
				}
				else
					InputString += CompleteString[i];
			}

			InputString = InputString.ToLower();
			// Each entry is one field letter followed by its value, e.g. "x5" targets the input
			// named "x" with value "5".
			string[] Entries = InputString.Split(' ');
			// Paths ending in '2' are the filled copies written below, so loading a copy does not
			// fill and write it again.
			if(FileName[FileName.Length-1] != '2')
			{
				using (StreamReader sr = new StreamReader(FileName,Encoding.Default))
				{
					HtmlDocument HTMLDoc = new HtmlDocument(sr.ReadToEnd());

					List<HtmlElement> allInput = HTMLDoc.GetAllElement("input");

					foreach(HtmlElement Input in allInput)
					{
						string Name;
						foreach(string Entry in Entries)
						{
							// Only an entry's first character is compared with the input name,
							// ignoring case; a failed SetAttribute is ignored.
							if(Entry.Length > 0 && Input.GetAttribute(out Name,"name") && (Name.ToLower() == Entry.Substring(0,1)))
							{
								try
								{
									Input.SetAttribute("value",Entry.Substring(1));
								}
								catch
								{
								}
							}
						}
					}
					MessageBody =	HTMLDoc.WriteHtmlDocument();
					
					webBrowser1.DocumentText = MessageBody;

				}

				string OutFileString = FileName + '2';

				// Overwrites any earlier copy of the filled page.
				using (StreamWriter sw = new StreamWriter(FileName+'2',false,Encoding.Default))
				{
					sw.Write(MessageBody);
				}
				if(OutFileString != FileName)
					this.webBrowser1.Url = new System.Uri("file://"+OutFileString);
			}
		}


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

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(638, 455);
			this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
			// 
			// MacroEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Controls.Add(this.webBrowser1);
			this.Menu = this.mainMenu1;
			this.Name = "MacroEditor";
			this.Text = "MacroEditor";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
