/*
 * Shows a small centred window with a looping progress bar while a PLC load runs on a background
 * thread. The owner subscribes to PerformLoadPlcEvent, shows the form and calls StartThread. The
 * thread calls the handler with the stored name and ladder flag, keeps its result in ret and
 * closes the form through Invoke. A 100 ms timer animates the bar from OnLoad until the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;

namespace MelbeDor
{
	/// <summary>
	/// Summary description for Loadingform.
	/// </summary>
	public class LoadingForm : Form
	{
		/// <summary>
		/// Tracks whether a window handle exists, so the worker thread only calls Invoke while
		/// there is a window to close.
		/// </summary>
		private bool	bCreate;

		private Thread		th;
		private string PlcName = "";
		public event PlcForm.PerformLoadPlcDelegate PerformLoadPlcEvent;

		private delegate void CloseDeleg();

		private CloseDeleg fClose;

		private bool LadderOnly;

		public bool ret;

		private Rectangle parentRectangle;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		public LoadingForm( string initPlcName, bool initLadderOnly, Rectangle parentRec )
		{
			parentRectangle = parentRec;

			this.BackColor = Display.ColorActiveBack;
			this.ForeColor = Display.ColorActiveText;

			InitializeComponent();
			timer.Interval = 100;
			timer.Tick += new EventHandler(timer_Tick);
			
			// Centres on the parent rectangle, and OnHandleCreated repeats this; with the parent
			// at (100,50) sized 800x600 and a 300x170 form, the location is (350,265).
			this.Location = new Point(parentRectangle.Location.X + (parentRectangle.Width - this.Width) / 2,
								parentRectangle.Location.Y + (parentRectangle.Height - this.Height) / 2);

			PlcName = initPlcName;
			LadderOnly = initLadderOnly;
			fClose = new CloseDeleg(Close);
		}

		private void timer_Tick( object sender, EventArgs e )
		{
			// Steps 0, 20, 40, 60, 80 and then back to 0, so the bar cycles without ever reaching
			// its end.
			if (progressBar1.Value < 80)
			{
				progressBar1.Value += 20;
			}
			else
			{
				progressBar1.Value = 0;
			}
			Application.DoEvents();
		}

		protected override void OnHandleCreated( EventArgs e )
		{
			bCreate = true;

			this.Location = new Point(parentRectangle.Location.X + (parentRectangle.Width - this.Width) / 2,
								parentRectangle.Location.Y + (parentRectangle.Height - this.Height) / 2);

			base.OnHandleCreated(e);
		}
		protected override void OnHandleDestroyed(EventArgs e)
		{
			bCreate = false;
			base.OnHandleDestroyed(e);
		}
		protected override void OnClosed(EventArgs e)
		{
			timer.Enabled = false;
			base.OnClosed(e);
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			timer.Enabled = false;
			base.OnClosing(e);
		}
		protected override void OnLoad(EventArgs e)
		{
			timer.Enabled = true;
			this.label1.Refresh();
			base.OnLoad(e);
		}
		public void StartThread()
		{
			th = new Thread(new ThreadStart(myThreadStart));
			th.Priority = ThreadPriority.Lowest;
			th.Name = "LoadPlcThread";
			th.Start();
		}
		private void myThreadStart()
		{
			if (PerformLoadPlcEvent != null)
			{
				this.ret = PerformLoadPlcEvent(PlcName, LadderOnly);
				if (bCreate)
				{
					// Close must run on the UI thread that owns the form, so it is marshalled
					// there through the fClose delegate.
					this.Invoke(fClose);
				}
			}
			else
			{
				VELRETORMessageBox.Show("ThreadStart Error");
			}
		}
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = this.BackColor;
			this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.label1.Font = new System.Drawing.Font("Tahoma", 20F);
			this.label1.ForeColor = this.ForeColor;
			this.label1.Location = new System.Drawing.Point(0, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(288, 87);
			this.label1.Text = "Plc is loading...";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(14, 13);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(259, 25);
			// 
			// LoadingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(288, 135);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoadingForm";
			this.Text = "LoadingForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
