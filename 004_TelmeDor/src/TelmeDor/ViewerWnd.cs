/*
 * Hosts a VELRETORViewer text viewer that fills the window's client area and follows it on resize.
 * Assigning Comment stores the file name and loads that file into the viewer. The window reloads
 * the file whenever the static EventFileModified reports the same name. Viewer errors arrive
 * through EventErrorText and are shown in a message box, and the remaining public members pass
 * straight through to the viewer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
	public class ViewerWnd : VELRETORForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TelmeDor.VELRETORViewer velretorViewer;
		public TelmeDor.VELRETORFontDialog velretorFontDialog;


		#region Constructors
		public ViewerWnd()
			: base()
		{
			InitializeComponent();
			Caption = ResourceDirectory.TextViewRead + ": ";
			velretorFontDialog = new TelmeDor.VELRETORFontDialog(this);
			this.AutoDrawCaption = false;      

			velretorViewer.Location = new System.Drawing.Point(0, 0);
			velretorViewer.Size     = new System.Drawing.Size(this.ClientSize.Width , this.ClientSize.Height);
			AutoScroll = false;

			velretorViewer.EventErrorText += new VELRETORViewer.EventErrorTextDelegate(this.velretorViewer_EventErrorText);
			// This handler is on a static event and is removed in Dispose, so the event
			// does not keep a reference to this window after it closes.
			VELRETOREventClass.EventFileModified += new VELRETOREventClass.EventFileModifiedDelegate(this.VELRETOREventClass_EventFileModified);
		}
		#endregion

		private void velretorViewer_EventErrorText(string errorText, EventArgs e)
		{
			VELRETORMessageBox.Show(this, errorText);
		}

		private void VELRETOREventClass_EventFileModified(string filename)
		{
			// Plain string equality, so the reported name must match Comment exactly, including
			// case and path form.
			if (this.Comment == filename)
			{
				this.OpenFile(filename);
			}
		}

		public string TextProgList
		{
			get { return ResourceDirectory.TextProgList; }
		}

		#region Overrides from baseclass

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				// Keeps the viewer's font in step with the window's.
				velretorViewer.Font = value;
			}
		}

		public override string Comment
		{
			get
			{
				return base.Comment;
			}
			set
			{
				base.Comment = value;
				// The file is opened on every assignment, even when the value has not changed, and
				// the result of OpenFile is not checked here.
				OpenFile(value);
			}
		}

		#endregion

		#region essential Methods

		private bool OpenFile(string filename)
		{
			if (velretorViewer.OpenText(filename))
				return true;
			return false;
		}

		#endregion

		#region accesible Objects

		public bool EnableScrollSelectline
		{
			get 
			{ 
				return velretorViewer.EnableScrollSelectline;
			}
			set 
			{ 
				velretorViewer.EnableScrollSelectline=value;
			}
		}

		public void SetFirstChar(int charNumber)
		{
			velretorViewer.FirstScrollChar=charNumber;
		}
	
		public int CharToLineNumber(int charNr)
		{
			return velretorViewer.CharToLineNumber(charNr);
		}

		public void SetLine(int rowNumber)
		{
			velretorViewer.SetLine(rowNumber);
		}
		#endregion

		#region Event memthods

		private void ViewerWnd_Resize(object sender, System.EventArgs e)
		{
			// Same sizing as in the constructor, keeping the viewer at the full client size.
			this.velretorViewer.Size = new System.Drawing.Size(this.ClientSize.Width , this.ClientSize.Height);		
		}
		#endregion

		#region Methods

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing with a new delegate works because delegates compare equal by target and
				// method, so this unhooks the instance added in the constructor.
				VELRETOREventClass.EventFileModified -= new VELRETOREventClass.EventFileModifiedDelegate(this.VELRETOREventClass_EventFileModified);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	      
		#endregion

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.velretorViewer = new TelmeDor.VELRETORViewer();
			this.velretorFontDialog = new TelmeDor.VELRETORFontDialog(this.components);
			this.SuspendLayout();
			// 
			// velretorViewer
			// 
			this.velretorViewer.BackColor = System.Drawing.Color.White;
			this.velretorViewer.EnableScrollSelectline = true;
			this.velretorViewer.Location = new System.Drawing.Point(0, 0);
			this.velretorViewer.Name = "velretorViewer";
			this.velretorViewer.SelectColor = System.Drawing.SystemColors.ActiveCaption;
			this.velretorViewer.Size = new System.Drawing.Size(338, 215);
			this.velretorViewer.TabIndex = 0;
			// 
			// ViewerWnd
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(338, 215);
			this.Controls.Add(this.velretorViewer);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ViewerWnd";
			this.Text = "ViewerWnd";
			this.Resize += new System.EventHandler(this.ViewerWnd_Resize);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
