/*
 * Side panel form that places itself beside the side bar on the left or right of the screen, stays
 * on top and forwards function keys, Escape and Print Screen to the soft key form. Show records
 * the buttons form that opened it, and the first close request is handed back to that form and
 * cancelled so it can close the panel itself.
 */
using TelmeDor;
using AlnoTo;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CalraDor
{
	public class TouchSideRealForm : TouchRealFormBase
	{
		protected TouchSideButtonsForm MySideButtonsForm;
		protected bool IsKeyboardForm;
		private System.ComponentModel.IContainer components;
		public TouchSideRealForm()
		{
			InitializeComponent();
			this.SendShowKeyboard = false;
		}
		public override void SetFormStyle()
		{
			SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorSideBorder, Display.ColorInactiveCaptionText, Display.ColorInactiveCaption, Display.ColorSideBorder, Display.ColorSideButtonFore, Display.ColorSideBack);
		}
		/// <summary>
		/// The panel spans the user screen height less the side bar height; with a right hand
		/// layout, a width of 800, a side bar of 60 and a panel of 300 it starts 440 from the left
		/// edge plus the screen offsets.
		/// </summary>
		public virtual void ResizeToDisplay()
		{
			StoreOriginalSizes();
			int TitleBarY = Display.SideBarHeight;
			if (Display.Lefthand) {
				this.Bounds = new Rectangle(Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreen.X + Display.SideBarWidth,
				                            Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + TitleBarY,
				                            Display.SideFormWidth,
				                            Display.UserScreen.Height - TitleBarY);
			} else {
				this.Bounds = new Rectangle(Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreen.X + Display.FullScreen.Width - Display.SideBarWidth - Display.SideFormWidth,
				                            Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + TitleBarY,
				                            Display.SideFormWidth,
				                            Display.UserScreen.Height - TitleBarY);
			}
			DoResizeControls();
		}
		public int ActiveLeft {
			get {
				return Display.FullScreenDifXwithLeft;
			}
		}
		public void Show(TouchSideButtonsForm sidebuttonsform, bool isKeyboardForm)
		{
			MySideButtonsForm = sidebuttonsform;
			IsKeyboardForm = isKeyboardForm;
			ShowWindow();
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			this.TopMost = true;
		}
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
		}
		/// <summary>
		/// MySideButtonsForm is cleared before cancelling, so when the buttons form closes the
		/// panel again the close goes through.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (MySideButtonsForm != null) {
				if (IsKeyboardForm)
					MySideButtonsForm.CloseKeyboardForm();
				else
					MySideButtonsForm.CloseSideForm();
				MySideButtonsForm = null;
				e.Cancel = true;
			}
			base.OnClosing(e);
		}
		/// <summary>
		/// Only these keys are passed on, and the base handler still runs for every key.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if ((e.KeyCode >= System.Windows.Forms.Keys.F1 && e.KeyCode <= System.Windows.Forms.Keys.F24)
			    || e.KeyCode == System.Windows.Forms.Keys.Escape
			    || e.KeyCode == System.Windows.Forms.Keys.Snapshot) {
				if (softkeyForm != null)
					softkeyForm.OnKeyDown(this, e);
			}
			base.OnKeyDown(e);
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if ((e.KeyCode >= System.Windows.Forms.Keys.F1 && e.KeyCode <= System.Windows.Forms.Keys.F24)
			    || e.KeyCode == System.Windows.Forms.Keys.Escape
			    || e.KeyCode == System.Windows.Forms.Keys.Snapshot) {
				if (softkeyForm != null)
					softkeyForm.OnKeyUp(this, e);
			}
			base.OnKeyUp(e);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// TouchSideRealForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TouchSideRealForm";
			this.Text = "TouchSideRealForm";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
