/*
 * Shows a modal progress dialog for a copy or move between the two panes of a DirectoryWnd. The
 * constructor binds each public delegate field to one of the Perform methods, and the copying code
 * drives the dialog through those fields: file names, the per-file bar (progressBar1, counted in
 * MiB), the overall bar (progressBar2), overwrite prompts and messages. Cancelling sets Break here
 * and on the parent's theCopyClass, then closes the form. It can be triggered by the button, by
 * the menu item, or by a file larger than the other pane's free space. ShowProcess blocks until
 * the form closes and returns false after a cancel. On a normal close, OnClosed refreshes the
 * other pane's list.
 */
namespace TelmeDor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;

	/// <summary>
	/// Zusammenfassung für VELRETORCopyForm.
	/// </summary>
	public class VELRETORCopyForm : VELRETORFormBase
	{
		#region InitComponent
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ProgressBar progressBar2;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label SrcLabel;
		private System.Windows.Forms.Label DestLabel;
		private TelmeDor.VelretorMenuItem miCancel;
		private System.Windows.Forms.Label labelPercentDes;
		private System.Windows.Forms.Label labelPercentSrc;
		public VELRETORCopyForm.SetFileDelegate SetFile;
		public VELRETORCopyForm.SetFileMaxDelegate SetMaxFile;
		public VELRETORCopyForm.StepItMaxDelegate StepItMAX;
		public VELRETORCopyForm.RefreshDestWndDelegate RefreshDestWindow;

		public VELRETORCopyForm.StepItDelegate StepIt;
		public VELRETORCopyForm.ResetDelegate ResetProgressBar;
		public VELRETORCopyForm.CloseDelegate theCloseDelegate;
		private DirectoryWnd fParent;
		/// <summary>
		/// Set only by the cancel paths; ShowProcess returns its negation and OnClosed skips the
		/// destination refresh while it is true.
		/// </summary>
		private bool Break = false;
		public VELRETORCopyForm.SetSrcFileNameDelegate	SetSrcFileName; 
		public VELRETORCopyForm.SetDesFileNameDelegate	SetDesFileName; 
		public VELRETORCopyForm.SetOverWriteDelegate		SetOverWrite;
		public VELRETORCopyForm.SetMessageDelegate		SetMessage;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		public System.IO.FileAttributes GetFileAttributes
		{
			get { return fParent.GetFileAttributes;}
		}
		private TelmeDor.VelretorMenuItem miCopy2;
		private TelmeDor.VelretorMenuItem miCopy3;
		private TelmeDor.VelretorMenuItem miCopy4;
		private TelmeDor.VelretorMenuItem miCopy5;
		private TelmeDor.VelretorMenuItem miCopy6;
		private TelmeDor.VelretorMenuItem miCopy7;
		private TelmeDor.VelretorMenuItem miCopy8;
		private TelmeDor.VelretorMenuItem miCopy9;

		#endregion

		/// <summary>
		/// Path last passed to PerformSetDesFileName and used in the overwrite prompt; it stays
		/// empty until that call, so SetDesFileName has to run before SetOverWrite for the prompt
		/// to name the file.
		/// </summary>
		string destFile="";

		public VELRETORCopyForm(DirectoryWnd parent, string src, string dest, bool move)
		{
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			if (move) this.Text = ResourceDirectory.CopyMove;
			else this.Text = ResourceDirectory.CopyForm;
			buttonCancel.Text = ResourceDirectory.FindCancel;
			miCancel.Text = ResourceDirectory.FindCancel;
			SrcLabel.Text = ResourceDirectory.CopyFrom + ": " + src;
			DestLabel.Text = ResourceDirectory.CopyTo + ": " + dest;
			theCloseDelegate = new CloseDelegate(this.Close);
			this.fParent = parent;
			StepIt = new StepItDelegate(this.PerformStepIt);
			ResetProgressBar = new ResetDelegate(this.PerformResetProgressBar);
			SetFile = new SetFileDelegate(this.PerformSetFile);
			SetMaxFile = new SetFileMaxDelegate(this.PerformSetMAX);
			StepItMAX = new StepItMaxDelegate(this.PerformStepItMAX);
			RefreshDestWindow = new RefreshDestWndDelegate(this.RefreshDestWndFunc);
			SetSrcFileName = new SetSrcFileNameDelegate(this.PerformSetSrcFileName);
			SetDesFileName = new SetDesFileNameDelegate(this.PerformSetDesFileName);
			SetOverWrite	= new SetOverWriteDelegate(this.PerformSetOverWrite);
			SetMessage	= new SetMessageDelegate(this.PerformSetMessage);
			this.skeyAllMenu.ParentForm=parent;
					
		}
		#region protected
		protected override void OnClosed(EventArgs e)
		{
			// Brings the parent window back whenever the dialog closes, cancelled or not.
			if(this.skeyAllMenu.ParentForm!=null)this.skeyAllMenu.ParentForm.ShowWindow();
			if(!Break)
				RefreshDestWndFunc();
			base.OnClosed (e);
		}


		/// <summary>
		/// ShowDialog blocks until Close runs, so the result reflects whether any cancel path fired
		/// while the dialog was open.
		/// </summary>
		public bool ShowProcess()
		{
			this.ShowDialog();			
			return ! Break;
		}

		protected override void OnLoad(EventArgs e)
		{	
			if (fParent != null)
			{
				// Centres the dialog over the parent: a parent at X 0 with width 320 and this
				// form's width 298 gives X = 0 + 22 / 2 = 11.
				this.Location = new Point(fParent.Location.X + (fParent.Width - this.Width) / 2,
					fParent.Location.Y + (fParent.Height - this.Height) / 2);
			}
			skeyAllMenu.ThisForm=this;
			skeyAllMenu.ParentForm=fParent;

			if (fParent != null)
			{						
				softkeyForm=fParent.softkeyForm;
				if(skeyAllMenu.ParentMenu==null)
					skeyAllMenu.ParentMenu=fParent.skeyAllMenu.ActiveMenu;

				// Points the shared soft-key bar at this dialog's menu.
				if (softkeyForm != null)
					((VELRETORSoftKeyForm)softkeyForm).softkey.Menu=skeyAllMenu;
			}
			base.OnLoad (e);
		}
		#endregion

		#region delegate-Function
		public void PerformSetFile(FileInfo fi)
		{
			// Integer division by 1048576 counts whole MiB, so a 5,500,000-byte file gives a
			// maximum of 5. Any file under 1 MiB gives 0, which also keeps PerformStepIt from
			// writing a percentage.
			progressBar1.Maximum = (int)(fi.Length/(1048576));
		}
		public void PerformSetSrcFileName(FileInfo fi)
		{
			SrcLabel.Text = ResourceDirectory.CopyFrom + ": " + fi.FullName;
			// A file at least as large as the free space on the other pane's disk shows a message
			// and cancels the whole copy through miCancel_Command.
			if(Convert.ToUInt64(fi.Length) >= fParent.OtherWindow.DiskFreeSpace) {VELRETORMessageBox.Show(fParent, ResourceDirectory.CopyNoFreeSpace); miCancel_Command();}
		}
		public void PerformSetDesFileName(FileInfo fi)
		{
			destFile = fi.FullName;
			DestLabel.Text = ResourceDirectory.CopyTo + ": " + fi.FullName;
		}
		public VELRETORDialogResult PerformSetOverWrite()
		{
			VELRETORDialogResult DialogResult;
			if (fParent!=null)
				DialogResult= VELRETORMessageBox.Show(fParent,
					destFile+"\r\n"+ResourceDirectory.CopyExistsFile,
					ResourceDirectory.CopyOverwrite,
					VELRETORMessageBoxButtons.YesNoAll,
					VELRETORMessageBoxIcon.Exclamation,
					VELRETORMessageBoxDefaultButton.Button1);
			else
				DialogResult= VELRETORMessageBox.Show(null,
					destFile+"\r\n"+ResourceDirectory.CopyExistsFile,
					ResourceDirectory.CopyOverwrite,
					VELRETORMessageBoxButtons.YesNoAll,
					VELRETORMessageBoxIcon.Exclamation,
					VELRETORMessageBoxDefaultButton.Button1);
			// Puts the soft-key bar back on this dialog's menu once the prompt is answered;
			// PerformSetMessage does the same after its message.
			if (softkeyForm!=null)
				((VELRETORSoftKeyForm)softkeyForm).softkey.Menu=skeyAllMenu;
			return DialogResult;
		}

		public void PerformSetMessage(string text, string caption)
		{
			if (fParent!=null)VELRETORMessageBox.Show(fParent, text, caption);
			else VELRETORMessageBox.Show(null, text, caption);
			if (softkeyForm!=null)
				((VELRETORSoftKeyForm)softkeyForm).softkey.Menu=skeyAllMenu;
		}
		
		public void PerformSetMAX(int sumSize)
		{			
			progressBar2.Maximum=sumSize;			
		}
		public void PerformStepItMAX()
		{
			// Uses <= so Value can reach Maximum: with Maximum 4, four steps give 25%, 50%, 75%
			// and 100%, and further steps leave it at 100%.
			if ((progressBar2.Value + 1) <= progressBar2.Maximum)
			{
				progressBar2.Value += 1;
			}
			// A Maximum of 0 skips the percentage and so avoids a division by zero.
			if (progressBar2.Maximum!=0)
			{
				int I=(100*progressBar2.Value/progressBar2.Maximum);
				labelPercentDes.Text=I.ToString()+"%";
			}
		}

		public void RefreshDestWndFunc()
		{
			if (fParent!=null && fParent.OtherWindow!=null)
				fParent.OtherWindow.RefreshListView();
		}
		/// <summary>
		/// step the progressbar 
		/// </summary>
		public void PerformStepIt()
		{
			// Uses < so Value stays below Maximum; with Maximum 5 it climbs to 4 at most and the
			// label then shows 80%.
			if ((progressBar1.Value + 1) < progressBar1.Maximum)
			{
				progressBar1.Value += 1;
			}
			if (progressBar1.Maximum!=0)
			{
				int I=(100*progressBar1.Value/progressBar1.Maximum);
				labelPercentSrc.Text=I.ToString()+"%";	
			}
		}
		/// <summary>
		/// Reset the ProgressBar
		/// </summary>
		public void PerformResetProgressBar()
		{		
			// Clears only the per-file bar and its label; progressBar2 and both maxima are kept.
			progressBar1.Value=0;
			labelPercentSrc.Text="0%";	
		}
		#endregion 

		#region Event-Methods

		/// <summary>
		/// Same steps as buttonCancel_Click: it flags this form and the parent's copy object, then
		/// closes, which runs OnClosed without the refresh.
		/// </summary>
		private void miCancel_Command()
		{
			Break = true;
			fParent.theCopyClass.Break=true;
			this.Close();
		}

		private void buttonCancel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Forwards key presses on the focused button to the soft-key form's own KeyDown
			// handling.
			if (softkeyForm!=null)
				((VELRETORSoftKeyForm)softkeyForm).OnKeyDown(sender,e);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Break = true;
			fParent.theCopyClass.Break=true;
			this.Close();
		}
		#endregion 

		#region Dispose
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
		#endregion 

		#region Windows Form Designer generated code
		/// <summary>
		/// Places progressBar1 under the source label and progressBar2 under the destination label,
		/// each with a percent label at X 256 to its right.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SrcLabel = new System.Windows.Forms.Label();
			this.DestLabel = new System.Windows.Forms.Label();
			this.labelPercentDes = new System.Windows.Forms.Label();
			this.labelPercentSrc = new System.Windows.Forms.Label();
			this.miCancel = new VelretorMenuItem();
			this.miCopy2 = new VelretorMenuItem();
			this.miCopy3 = new VelretorMenuItem();
			this.miCopy4 = new VelretorMenuItem();
			this.miCopy5 = new VelretorMenuItem();
			this.miCopy6 = new VelretorMenuItem();
			this.miCopy7 = new VelretorMenuItem();
			this.miCopy8 = new VelretorMenuItem();
			this.miCopy9 = new VelretorMenuItem();
			this.SuspendLayout();
			// 
			//
			// miCancel
			//
			this.mainMenuVELRETOR.MenuItems.Add(this.miCancel);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy2);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy3);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy4);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy5);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy6);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy7);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy8);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy9);
			//
			//User Controls
			//
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(4, 24);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(252, 20);
			// 
			// progressBar2
			// 
			this.progressBar2.Location = new System.Drawing.Point(4, 85);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(252, 20);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(120, 110);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 20);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonCancel_KeyDown);
			// 
			// SrcLabel
			// 
			this.SrcLabel.Location = new System.Drawing.Point(2, 2);
			this.SrcLabel.Name = "SrcLabel";
			this.SrcLabel.Size = new System.Drawing.Size(296, 20);
			this.SrcLabel.Text = "From:";
			// 
			// DestLabel
			// 
			this.DestLabel.Location = new System.Drawing.Point(2, 46);
			this.DestLabel.Name = "DestLabel";
			this.DestLabel.Size = new System.Drawing.Size(296, 36);
			this.DestLabel.Text = "To:";
			// 
			// labelPercentDes
			// 
			this.labelPercentDes.Location = new System.Drawing.Point(256, 85);
			this.labelPercentDes.Name = "labelPercentDes";
			this.labelPercentDes.Size = new System.Drawing.Size(41, 20);
			this.labelPercentDes.Text = "0%";
			this.labelPercentDes.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelPercentSrc
			// 
			this.labelPercentSrc.Location = new System.Drawing.Point(256, 24);
			this.labelPercentSrc.Name = "labelPercentSrc";
			this.labelPercentSrc.Size = new System.Drawing.Size(41, 20);
			this.labelPercentSrc.Text = "0%";
			this.labelPercentSrc.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// miCancel
			// 
			this.miCancel.MenuImage = null;
			this.miCancel.Text = "Cancel";
			this.miCancel.Type = VelretorMenuItem.tItemMode.Command;
			this.miCancel.Command += new VelretorMenuItem.tCommand(this.miCancel_Command);
			// 
			//
			// miCopy2
			//
 			this.miCopy2.MenuImage = null;
			this.miCopy2.Text = "";
			this.miCopy2.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy3
			//
 			this.miCopy3.MenuImage = null;
			this.miCopy3.Text = "";
			this.miCopy3.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy4
			//
 			this.miCopy4.MenuImage = null;
			this.miCopy4.Text = "";
			this.miCopy4.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy5
			//
 			this.miCopy5.MenuImage = null;
			this.miCopy5.Text = "";
			this.miCopy5.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy6
			//
 			this.miCopy6.MenuImage = null;
			this.miCopy6.Text = "";
			this.miCopy6.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy7
			//
 			this.miCopy7.MenuImage = null;
			this.miCopy7.Text = "";
			this.miCopy7.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy8
			//
 			this.miCopy8.MenuImage = null;
			this.miCopy8.Text = "";
			this.miCopy8.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy9
			//
 			this.miCopy9.MenuImage = null;
			this.miCopy9.Text = "";
			this.miCopy9.Type = VelretorMenuItem.tItemMode.Command;
			//
			// Copy
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(298, 135);
			this.Controls.Add(this.labelPercentSrc);
			this.Controls.Add(this.labelPercentDes);
			this.Controls.Add(this.DestLabel);
			this.Controls.Add(this.SrcLabel);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.progressBar2);
			this.Controls.Add(this.progressBar1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VELRETORCopyForm";
			this.Text = "Copy";
			this.ResumeLayout(false);
		}
		#endregion

		public delegate void SetFileDelegate(FileInfo fi);
		public delegate void SetSrcFileNameDelegate(FileInfo fi);
		public delegate void SetDesFileNameDelegate(FileInfo fi);
		public delegate VELRETORDialogResult SetOverWriteDelegate();
		public delegate void SetMessageDelegate(string text, string caption);
		public delegate void SetFileMaxDelegate(int iMax);
		public delegate void StepItDelegate();
		public delegate void StepItMaxDelegate();
		public delegate void ResetDelegate();
		public delegate void RefreshDestWndDelegate();
		public delegate void CloseDelegate();
	}	
}
