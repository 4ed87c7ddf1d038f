/*
 * Runs a file and folder name search in a background thread and shows the hits in a list.
 * miFind_Command builds a FindClass from the typed text and the folder, starts its DoWork on a
 * below-normal thread, and then switches the dialog into running mode. The worker reports back
 * only through the three public delegate fields, called with Invoke, so label and list updates run
 * on the form's thread. While a search runs, the start and cancel commands set Break on the worker
 * instead of starting again or closing. Go to hands the selected path to the parent window and
 * closes.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace TelmeDor
{
	public class VELRETORFileFind : VELRETORFormBase
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox	textBoxFind;
		private System.Windows.Forms.Label		labelWhat;
		private VELRETORButton						velretorButton1;
		private VELRETORButton						velretorButton2;
		private VELRETORButton						velretorButton3;
		private System.Windows.Forms.ListBox	listBoxResult;
		private System.Windows.Forms.Label		labelWhere;
		private System.Windows.Forms.Label		labelDirectory;
		private System.Windows.Forms.Label		labelResult;

		private VelretorMenuItem		miFind;
		private VelretorMenuItem		miGoto;
		private VelretorMenuItem		miCancel;
		private Label labelFindDir;
		private VelretorMenuItem miFind4;
		private VelretorMenuItem miFind5;
		private VelretorMenuItem miFind6;
		private VelretorMenuItem miFind7;
		private VelretorMenuItem miFind8;
		private VelretorMenuItem miFind9;

		private	FindClass	findClass					= null;
		private	DirectoryWnd fParent					= null;
		/// <summary>
		/// True from the moment a search starts until FindResultLeer restores the controls; it
		/// decides whether start and cancel begin a search, close the dialog or stop the worker.
		/// </summary>
		private bool	fFindRun						= false;
		/// <summary>
		/// These are public because FindClass reads them from its worker thread and passes them to
		/// Invoke.
		/// </summary>
		public	FindResultDelegate	FindResult			= null;
		public	FindSendMessageDelegate FindSendMessage	= null;
		public	WhereSearchingDelegate WhereSearching	= null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Initialisierung VELRETORFileFind
		private void InitializeComponent()
		{
			this.miFind = new VelretorMenuItem();
			this.miGoto = new VelretorMenuItem();
			this.miCancel = new VelretorMenuItem();
			this.textBoxFind = new System.Windows.Forms.TextBox();
			this.labelWhat = new System.Windows.Forms.Label();
			this.listBoxResult = new System.Windows.Forms.ListBox();
			this.labelWhere = new System.Windows.Forms.Label();
			this.labelDirectory = new System.Windows.Forms.Label();
			this.labelResult = new System.Windows.Forms.Label();
			this.velretorButton3 = new VELRETORButton();
			this.velretorButton2 = new VELRETORButton();
			this.velretorButton1 = new VELRETORButton();
			this.labelFindDir = new System.Windows.Forms.Label();
			this.miFind4 = new VelretorMenuItem();
			this.miFind5 = new VelretorMenuItem();
			this.miFind6 = new VelretorMenuItem();
			this.miFind7 = new VelretorMenuItem();
			this.miFind8 = new VelretorMenuItem();
			this.miFind9 = new VelretorMenuItem();
			this.SuspendLayout();

			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind);
			this.mainMenuVELRETOR.MenuItems.Add(this.miGoto);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCancel);
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind4);
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind5);
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind6);
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind7);
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind8);
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind9);
			// 
			// miFind
			// 
			this.miFind.MenuImage = null;
			this.miFind.Text = "Start search";
			this.miFind.Type = VelretorMenuItem.tItemMode.Command;
			this.miFind.Command += new VelretorMenuItem.tCommand(this.miFind_Command);
			// 
			// miGoto
			// 
			this.miGoto.MenuImage = null;
			this.miGoto.Text = "Go to File";
			this.miGoto.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miGoto.Command += new VelretorMenuItem.tCommand(this.miGoto_Command);
			// 
			// miCancel
			// 
			this.miCancel.MenuImage = null;
			this.miCancel.Text = "Cancel";
			this.miCancel.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miCancel.Command += new VelretorMenuItem.tCommand(this.miCancel_Command);
			// 
			// textBoxFind
			// 
			this.textBoxFind.Location = new System.Drawing.Point(85, 22);
			this.textBoxFind.Name = "textBoxFind";
			this.textBoxFind.Size = new System.Drawing.Size(120, 23);
			this.textBoxFind.TabIndex = 0;
			// 
			// labelWhat
			// 
			this.labelWhat.Location = new System.Drawing.Point(2, 22);
			this.labelWhat.Name = "labelWhat";
			this.labelWhat.Size = new System.Drawing.Size(80, 20);
			this.labelWhat.Text = "Search for:";
			// 
			// listBoxResult
			// 
			this.listBoxResult.Items.Add("No files found.");
			this.listBoxResult.Location = new System.Drawing.Point(2, 65);
			this.listBoxResult.Name = "listBoxResult";
			this.listBoxResult.Size = new System.Drawing.Size(316, 114);
			this.listBoxResult.TabIndex = 2;
			// 
			// labelWhere
			// 
			this.labelWhere.Location = new System.Drawing.Point(3, 0);
			this.labelWhere.Name = "labelWhere";
			this.labelWhere.Size = new System.Drawing.Size(80, 20);
			this.labelWhere.Text = "Search in:";
			// 
			// labelDirectory
			// 
			this.labelDirectory.Location = new System.Drawing.Point(85, 0);
			this.labelDirectory.Name = "labelDirectory";
			this.labelDirectory.Size = new System.Drawing.Size(230, 20);
			this.labelDirectory.Text = @"\\Forder";
			// 
			// labelResult
			// 
			this.labelResult.Location = new System.Drawing.Point(2, 45);
			this.labelResult.Name = "labelResult";
			this.labelResult.Size = new System.Drawing.Size(175, 20);
			this.labelResult.Text = "Search results:";
			// 
			// velretorButton3
			// 
			this.velretorButton3.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButton3.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.velretorButton3.GlyphImage = null;
			this.velretorButton3.ImageNextText = false;
			this.velretorButton3.Location = new System.Drawing.Point(208, 182);
			this.velretorButton3.Multiline = false;
			this.velretorButton3.Name = "velretorButton3";
			this.velretorButton3.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.velretorButton3.Size = new System.Drawing.Size(92, 28);
			this.velretorButton3.TabIndex = 4;
			this.velretorButton3.Text = "Cancel";
			this.velretorButton3.Click += new System.EventHandler(this.velretorButton3_Click);
			// 
			// velretorButton2
			// 
			this.velretorButton2.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButton2.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.velretorButton2.GlyphImage = null;
			this.velretorButton2.ImageNextText = false;
			this.velretorButton2.Location = new System.Drawing.Point(28, 182);
			this.velretorButton2.Multiline = false;
			this.velretorButton2.Name = "velretorButton2";
			this.velretorButton2.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.velretorButton2.Size = new System.Drawing.Size(115, 28);
			this.velretorButton2.TabIndex = 3;
			this.velretorButton2.Text = "Go to file";
			this.velretorButton2.Click += new System.EventHandler(this.velretorButton2_Click);
			// 
			// velretorButton1
			// 
			this.velretorButton1.BorderColor = System.Drawing.SystemColors.GrayText;
			this.velretorButton1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
			this.velretorButton1.GlyphImage = null;
			this.velretorButton1.ImageNextText = false;
			this.velretorButton1.Location = new System.Drawing.Point(208, 20);
			this.velretorButton1.Multiline = false;
			this.velretorButton1.Name = "velretorButton1";
			this.velretorButton1.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.velretorButton1.Size = new System.Drawing.Size(107, 28);
			this.velretorButton1.TabIndex = 1;
			this.velretorButton1.Text = "Start search";
			this.velretorButton1.Click += new System.EventHandler(this.velretorButton1_Click);
			// 
			// labelFindDir
			// 
			this.labelFindDir.Location = new System.Drawing.Point(3, 213);
			this.labelFindDir.Name = "labelFindDir";
			this.labelFindDir.Size = new System.Drawing.Size(312, 20);
			this.labelFindDir.Text = "\\\\Folder";
			// 
			// miFind4
			// 
			this.miFind4.Text = "";
			// 
			// miFind5
			// 
			this.miFind5.Text = "";
			// 
			// miFind6
			// 
			this.miFind6.Text = "";
			// 
			// miFind7
			// 
			this.miFind7.Text = "";
			// 
			// miFind8
			// 
			this.miFind8.Text = "";
			// 
			// miFind9
			// 
			this.miFind9.Text = "";
			// 
			// VELRETORFileFind
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(318, 235);
			this.Controls.Add(this.labelFindDir);
			this.Controls.Add(this.labelResult);
			this.Controls.Add(this.labelDirectory);
			this.Controls.Add(this.labelWhere);
			this.Controls.Add(this.listBoxResult);
			this.Controls.Add(this.velretorButton3);
			this.Controls.Add(this.velretorButton2);
			this.Controls.Add(this.velretorButton1);
			this.Controls.Add(this.labelWhat);
			this.Controls.Add(this.textBoxFind);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VELRETORFileFind";
			this.Text = "Find";

			this.ResumeLayout(false);
		}

		/// <summary>
		/// ButtonEnabled(false) refreshes both from the text box and the directory label each time
		/// a search starts.
		/// </summary>
		private string strFind = "";
		private string strFolder = "";

		public VELRETORFileFind(DirectoryWnd parent, string directory)
		{
			fParent = parent;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Create menu
			//
			skeyAllMenu = new SoftkeyMenu();
			skeyAllMenu.MenuValue	= this.mainMenuVELRETOR;
			skeyAllMenu.ActiveMenu	= this.mainMenuVELRETOR;
			skeyAllMenu.ParentForm	= parent;
				
			strFolder = directory;

			this.labelDirectory.Text = directory;

			// FindClass.DoWork invokes FindResult once at the end of every search, whether it
			// finished or was stopped.
			FindResult = new FindResultDelegate(FindResultLeer);
			FindSendMessage = new FindSendMessageDelegate(this.PerformFindSendMessage);
			WhereSearching = new WhereSearchingDelegate(this.PerformWhereSearching);

			//
			// Register key events for the controls
			//
			this.velretorButton1.KeyDown += new KeyEventHandler(this.All_KeyDown);
			this.velretorButton1.KeyUp += new KeyEventHandler(this.All_KeyUp);

			this.velretorButton2.KeyDown += new KeyEventHandler(this.All_KeyDown);
			this.velretorButton2.KeyUp += new KeyEventHandler(this.All_KeyUp);

			this.velretorButton3.KeyDown += new KeyEventHandler(this.All_KeyDown);
			this.velretorButton3.KeyUp += new KeyEventHandler(this.All_KeyUp);

			this.textBoxFind.KeyDown += new KeyEventHandler(this.All_KeyDown);
			this.textBoxFind.KeyUp += new KeyEventHandler(this.All_KeyUp);

			this.listBoxResult.KeyDown += new KeyEventHandler(this.All_KeyDown);
			this.listBoxResult.KeyUp += new KeyEventHandler(this.All_KeyUp);

			// Index 0 of the list is kept for a status line rather than a path, which is why go to
			// ignores it.
			if (listBoxResult.Items.Count > 0)
			{
				listBoxResult.Items[0] = ResourceDirectory.FindNoFiles;
			}
			miFind.Text		= ResourceDirectory.FindSearch;
			miGoto.Text		= ResourceDirectory.FindGoto;
			miCancel.Text	= ResourceDirectory.FindCancel;

			this.Text		= ResourceDirectory.FindForm;
			labelWhat.Text	= ResourceDirectory.FindWhat;
			labelWhere.Text = ResourceDirectory.FindWhere;
			labelResult.Text= ResourceDirectory.FindResult;
			velretorButton1.Text	= ResourceDirectory.FindSearch;
			velretorButton2.Text	= ResourceDirectory.FindGoto;
			velretorButton3.Text = ResourceDirectory.FindCancel;
		}

		#region Key-Events

		private void All_KeyDown(object sender, KeyEventArgs e)
		{
			// Return and Space both trigger the focused button or the list, but only Return starts
			// a search from the text box, so a space can still be typed into the search text.
			if (e.KeyCode == Keys.Return || 
				e.KeyCode == Keys.Space)
			{
				if (sender == this.listBoxResult)
				{
					this.miGoto_Command();
				}
				if (sender == this.velretorButton1)
				{
					this.velretorButton1_Click(sender, new System.EventArgs());
				}
				if (sender == this.velretorButton2)
				{
					this.velretorButton2_Click(sender, new System.EventArgs());
				}
				if (sender == this.velretorButton3)
				{
					this.velretorButton3_Click(sender, new System.EventArgs());
				}
				if (e.KeyCode == Keys.Return && sender == this.textBoxFind)
				{
					this.miFind_Command();
				}
			}
			if (e.KeyCode == Keys.Escape)
			{
				this.miCancel_Command();
			}
			// Function keys F1 to F10 go to the softkey form, which handles the menu keys.
			if (softkeyForm != null && Keys.F1 <= e.KeyCode && e.KeyCode <= Keys.F10)
			{
				((VELRETORSoftKeyForm)softkeyForm).OnKeyDown(sender, e);
			}
		}

		private void All_KeyUp(object sender, KeyEventArgs e)
		{
			if (softkeyForm != null && Keys.F1 <= e.KeyCode && e.KeyCode <= Keys.F10)
			{				
				((VELRETORSoftKeyForm)softkeyForm).OnKeyUp(sender, e);
			}
		}
		#endregion

		#region windows form interne Operatoren
		public override System.Drawing.Font Font
		{
			get { return base.Font; }
			set 
			{
				base.Font = value;

				// Only direct child controls get the new font; controls nested deeper keep their
				// own.
				foreach (Control cc in this.Controls)
				{
					cc.Font = value;
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			this.labelFindDir.Text = "";

			if (this.fParent != null)
			{
				// Centres the dialog on the parent: a parent at X=0 and width 320 with this form
				// at width 318 gives X=(320-318)/2=1.
				this.Location = new Point(this.fParent.Location.X + (fParent.Width - this.Width) / 2, this.fParent.Location.Y + (fParent.Height - this.Height) / 2);
			}

			this.skeyAllMenu.ThisForm = this;
			this.skeyAllMenu.ParentForm = this.fParent;

			if (fParent != null)
			{
				this.softkeyForm	= this.fParent.softkeyForm;
				// The parent's active menu becomes this menu's parent only if none was set yet.
				if (this.skeyAllMenu.ParentMenu == null)
				{
					this.skeyAllMenu.ParentMenu = this.fParent.skeyAllMenu.ActiveMenu;
				}
				if (this.softkeyForm != null)
				{
					((VELRETORSoftKeyForm)softkeyForm).softkey.Menu = this.skeyAllMenu;
				}
			}
			base.OnLoad (e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The parent form is shown again whenever this dialog closes.
			if (this.skeyAllMenu.ParentForm != null)
			{
				this.skeyAllMenu.ParentForm.ShowWindow();
			}
			base.OnClosing(e);
		}
		#endregion

		#region eigene Methoden
		/// <summary>
		/// Message box with reported error.
		/// </summary>
		/// <param name="errorMessage">Text, that error message.</param>
		private void PerformFindSendMessage(string errorMessage)
		{
			// After the message box, the softkey bar is pointed back at this dialog's menu.
			VELRETORMessageBox.Show(this.fParent, errorMessage);
			if (softkeyForm != null)
			{
				((VELRETORSoftKeyForm)softkeyForm).softkey.Menu = this.skeyAllMenu;
			}
		}
 
		/// <summary>
		/// Display current folder.
		/// </summary>
		/// <param name="directory">Text, that current folder.</param>
		private void PerformWhereSearching(string directory)
		{
			this.labelFindDir.Text = directory;
		}
	
		/// <summary>
		/// enabled=false means a search is starting: start reads as stop, go to is disabled, the
		/// old results are cleared and the inputs are snapshot; enabled=true restores the idle
		/// state.
		/// </summary>
		private void ButtonEnabled(bool enabled)
		{
			this.fFindRun = !enabled;
			if (enabled)
			{
				this.velretorButton1.Text = ResourceDirectory.FindSearch;
			}
			else
			{
				velretorButton1.Text = ResourceDirectory.FindStop;
			}
			this.miFind.Text = velretorButton1.Text;
			this.velretorButton2.Enabled = enabled;
			this.miGoto.Enabled		= enabled;

			if (softkeyForm != null)
			{
				((VELRETORSoftKeyForm)softkeyForm).softkey.ChangeText();
			}
			if(!enabled)
			{
				this.listBoxResult.Items.Clear();
				strFind = this.textBoxFind.Text;
				strFolder = this.labelDirectory.Text;
			}
		}
		#endregion

		#region Button-Ereigniss behandlung
		private void velretorButton1_Click(object sender, System.EventArgs e)
		{
			miFind_Command();
		}

		private void velretorButton2_Click(object sender, System.EventArgs e)
		{
			miGoto_Command();
		}

		private void velretorButton3_Click(object sender, System.EventArgs e)
		{
			miCancel_Command();
		}
		#endregion

		#region gemeinsamer Code für Button- und Soft-Key
		public delegate void FindResultDelegate();
		public delegate void FindSendMessageDelegate(string errorMessage);
		public delegate void WhereSearchingDelegate(string directory);

		/// <summary>
		/// Copies every item from the worker, the status line included, and shows that first line
		/// in the bottom label; for example, items [summary, path] give a two-line list with the
		/// summary shown below.
		/// </summary>
		private void FindResultLeer()
		{
			this.ButtonEnabled(true);	
			this.listBoxResult.Items.Clear();
			for (int i = 0; i < findClass.FindItems.Count; ++i)
			{
				listBoxResult.Items.Add(findClass.FindItems[i]);
			}
			if (this.listBoxResult.Items.Count > 0)
			{
				this.labelFindDir.Text = this.listBoxResult.Items[0].ToString();
			}
		}

		private void miFind_Command()
		{
			if(!fFindRun)
			{
				// The raw text is passed unchanged; FindClass reduces it to the allowed characters
				// and turns it into a regex.
				findClass = new FindClass(this, this.textBoxFind.Text, this.strFolder);
				Thread thread = new Thread(new ThreadStart(findClass.DoWork));
				thread.Priority = ThreadPriority.BelowNormal;
				thread.Start();
				Thread.Sleep(0);
				
				// The worker's callbacks go through Invoke, so they run only after this handler
				// returns; the clearing done here cannot wipe results that are already shown.
				this.ButtonEnabled(false);
			}
			else
			{
				// The worker checks Break after each entry and returns, then still reports its
				// result with the break note appended to the status line.
				findClass.Break = true;
			}
		}

		private void miGoto_Command()
		{
			// A real hit must be selected: Count>1 means at least one path exists and
			// SelectedIndex>0 skips the status line.
			if (this.listBoxResult.Items.Count > 1 && this.listBoxResult.SelectedIndex > 0)
			{
				this.fParent.RefreshListViewGoFolder(this.listBoxResult.SelectedItem.ToString());
				this.Close();
			}
		}

		private void miCancel_Command()
		{
			// While searching, cancel only stops the worker; a second press after the result
			// arrives closes the dialog.
			if (this.fFindRun)
			{
				this.findClass.Break = true;
			}
			else
			{
				this.Close();
			}
		}
		#endregion
		#endregion
	}
}
