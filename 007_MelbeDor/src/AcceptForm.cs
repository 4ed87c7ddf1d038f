/*
 * A dialog base form that clicks its accept button when Return is released and its cancel button
 * when Escape is released. This works from the form itself or from any direct child control. Key
 * handlers are attached to each direct child on load and detached on closing. Styling runs only
 * when PlcForm.PCVersion is false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using RaldeRex; 

namespace MelbeDor
{

	public class AcceptForm : CalraDor.TouchRealForm 
	{ public CancelAcceptButton AcceptButton;
		public CancelAcceptButton CancelButton;
		public TelmeDor.VELRETORButton ApplyButton;
		protected override void OnLoad(EventArgs e)
		{
			// Only direct children are hooked here, so controls nested inside containers are not
			// subscribed by this loop.
			foreach( Control c in Controls ) c.KeyUp+=new KeyEventHandler(c_KeyUp);
			base.OnLoad (e);
		}


		private void c_KeyUp(object sender,KeyEventArgs e)
		{
			BasicKeyUp(e);
		}


		protected override void OnClosing(CancelEventArgs e)
		{
			// A new delegate unsubscribes the one added in OnLoad because delegates to the same
			// method and instance compare equal.
			foreach( Control c in Controls ) c.KeyUp-=new KeyEventHandler(c_KeyUp);
			base.OnClosing (e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			BasicKeyUp(e); 
			base.OnKeyUp (e);
		}

		private void BasicKeyUp(KeyEventArgs e)
		{
			// A null button simply leaves the key with no effect.
			if (e.KeyCode == Keys.Return && AcceptButton != null) 
			{
				AcceptButton.DoClick();

				return;
			}

			if (e.KeyCode == Keys.Escape && CancelButton != null) 
			{
				CancelButton.DoClick();
			}
		}






		#region Vom Designer erzeugter Code
		private void InitializeComponent()
		{ 
			this.SuspendLayout();
			// 
			// AcceptForm
			// 
			this.AutoScaleMode =System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AcceptForm";
			this.ResumeLayout(false);
			this.CloseReally = true;
			this.captionBar.MoveBtnVisible=false;

			if (!PlcForm.PCVersion) SetMyFormStyle();  
		}
		/// <summary>
		/// On the PC version neither the base style nor this form's own style is applied.
		/// </summary>
		public override void SetFormStyle()
		{
			if (!PlcForm.PCVersion)
			{
				base.SetFormStyle();
				SetMyFormStyle();
			}
		}
		private void SetMyFormStyle()
		{ 
			this.SuspendLayout();

		

			this.ResumeLayout();
		}
		#endregion



		#region Resize
		public override void DoResizeControls()
		{			
		}
	
		public override void StoreOriginalSizes()
		{
		}
		#endregion 

	}

}
