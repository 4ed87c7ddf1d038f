/*
 * Hosts a PCForm that fills the whole window, and shows that form's menu and title as its own.
 * Dropped .plc files are passed to the inner form. Closing happens in two steps: the first close
 * of the outer window closes the inner form, whose Closing handler records its cancel flag and
 * re-arms the step, and the outer close then takes that flag. Each constructor also sets the wave
 * output volume to zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TelmeDor;

namespace QuareLin
{
    public class PCPlcForm : VELRETORFormBase
    {
        #region Attributs

        /// <summary>
        /// Windows multimedia call; a volume of 0 sets both channel levels to zero.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "waveOutSetVolume")]
        private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

        #region form
        private PCForm pcForm1;
		/// <summary>
		/// True when the next outer close must first be forwarded to pcForm1; pcForm1_Closing sets
		/// it back to true so every later close is forwarded again.
		/// </summary>
		private bool bFirst = true;
		/// <summary>
		/// Cancel value that pcForm1_Closing saw during the last forwarded close.
		/// </summary>
		private bool bCancel;
        #endregion
		private System.ComponentModel.IContainer components;
        #endregion



		#region Constructeur
		public PCPlcForm()
        {
			// pcForm1 must exist before InitializeComponent, which sets its properties and adds it
			// as a child control.
			pcForm1 = new PCForm();
			this.InitializeComponent();
            this.InitForm();
            try
            {
                // Any failure of the native call is ignored so that construction still finishes.
                waveOutSetVolume(IntPtr.Zero, 0);
            }
            catch (Exception) { }
        }

        public PCPlcForm(string[] args)
        {
            pcForm1 = new PCForm(args);
            this.InitializeComponent();
            this.InitForm();
            try
            {
                waveOutSetVolume(IntPtr.Zero, 0);
            }
            catch (Exception) { }
        }

        private void InitForm()
        {
			Config.EnableWinOpen=true;
			this.Menu = this.pcForm1.Menu;
			this.Text = this.pcForm1.Text;
			this.pcForm1.EventChangePlcText +=new EventHandler(pcForm1_EventChangePlcText);
			this.pcForm1.Closing+=new CancelEventHandler(pcForm1_Closing);
			this.pcForm1.Closed+=new EventHandler(pcForm1_Closed);
			this.AllowDrop = true;
			this.DragEnter += new DragEventHandler(PCPlcForm_DragEnter);
			this.DragDrop += new DragEventHandler(PCPlcForm_DragDrop);
        }
        #endregion

        #region Events Handlers
		private void PCPlcForm_DragDrop(object sender, DragEventArgs e)
		{
			// récupère le fichier posé
			string[] s = (string[])e.Data.GetData(DataFormats.FileDrop,false);
			if (s!=null && s.Length>0)
			{
				FileInfo fileInfo = new FileInfo(s[0]);
				// Only the first dropped path is checked, and the extension test ignores case, so
				// ".PLC" is accepted.
				if (fileInfo.Exists && fileInfo.Extension.ToLower()==".plc")
				{
					this.pcForm1.OpenFile(fileInfo.FullName);
				}
				else
				{
					VELRETORMessageBox.Show(this,CommonText.TextIncorrectData);
				}
			}	
		}

		private void PCPlcForm_DragEnter(object sender, DragEventArgs e)
		{
			// vérifie la validité des données
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		private void pcForm1_EventChangePlcText(object sender, EventArgs e)
		{
			this.Text = pcForm1.Text;			
		}

		private void pcForm1_Closed(object sender, System.EventArgs e)
		{
		}

		private void pcForm1_Closing(object sender, CancelEventArgs e)
		{
			// Read back by OnClosing right after pcForm1.Close() returns.
			bCancel = e.Cancel;
			bFirst = true ;
		}
		#endregion

		protected override void OnClosed(System.EventArgs e)
		{
			// Detaches the title relay so the inner form no longer calls into this closed window.
			this.pcForm1.EventChangePlcText-=new EventHandler(pcForm1_EventChangePlcText);
			base.OnClosed (e);
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{			
			// For example, a user close arrives with bFirst true, so it becomes false and
			// pcForm1.Close() runs, which sets bCancel and bFirst back to true. If the inner form
			// cancelled, the outer window stays open too.
			if (bFirst)
			{
				this.bFirst = false;
				pcForm1.Close();
				e.Cancel = this.bCancel;
			}
			base.OnClosing (e);
		}

        #region Dispose
        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
        #endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(PCPlcForm));
			this.SuspendLayout();
			// 
			// pcForm1
			// 
			this.pcForm1.ActiveBorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.pcForm1.ActiveCaptionColor = System.Drawing.SystemColors.ActiveCaption;
			this.pcForm1.ActiveCaptionTextColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.pcForm1.Caption = "";
			this.pcForm1.ChannelIndex = -1;
			this.pcForm1.ClientSizeMain = new System.Drawing.Size(987, 422);
			this.pcForm1.CloseReally = true;
			this.pcForm1.Comment = "";
			this.pcForm1.ControlBox = true;
			this.pcForm1.CurrentElemLab = "None";
			this.pcForm1.DialogResult = System.Windows.Forms.DialogResult.None;
			this.pcForm1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pcForm1.EditDisabled = false;
			this.pcForm1.EnableClickFocus = true;
			this.pcForm1.EnableNoActiv = false;
			this.pcForm1.EventSendtoForm = true;
			this.pcForm1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.pcForm1.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.pcForm1.FormClass = TelmeDor.FormClassEnum.Mon;
			this.pcForm1.InactiveBorderColor = System.Drawing.SystemColors.InactiveBorder;
			this.pcForm1.InactiveCaptionColor = System.Drawing.SystemColors.InactiveCaption;
			this.pcForm1.InactiveCaptionTextColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.pcForm1.Index = 0;
			this.pcForm1.KeyPreview = false;
			this.pcForm1.Location = new System.Drawing.Point(0, 0);
			this.pcForm1.MaximizeBox = true;
			this.pcForm1.MinimizeBox = true;
			this.pcForm1.MoveEnabled = true;
			this.pcForm1.MultiChannel = false;
			this.pcForm1.Name = "pcForm1";
			this.pcForm1.OffsetLeftWidth = -4;
			this.pcForm1.OffsetRightWidth = -4;
			this.pcForm1.OffsetSoftkeyHeight = -4;
			this.pcForm1.OffsetStatusHeight = -4;
			this.pcForm1.SavedWindows = false;
			this.pcForm1.Size = new System.Drawing.Size(991, 448);
			this.pcForm1.TabIndex = 0;
			this.pcForm1.TimerEnabled = false;
			this.pcForm1.TimerInterval = 100;
			this.pcForm1.TopMost = false;
			this.pcForm1.Visible = true;
			this.pcForm1.WindowState = System.Windows.Forms.FormWindowState.Normal;
			this.pcForm1.XPLocationExamine = false;
			// 
			// PlcForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(995,474);		// 474
			this.Controls.Add(this.pcForm1);
			this.Name = "PCPlcForm";
			this.Text = "VELRETOR PLC Editor";
			this.ResumeLayout(false);
		}
    }
}
