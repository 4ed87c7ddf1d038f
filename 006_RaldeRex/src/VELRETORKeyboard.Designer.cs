using System;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using CalraDor;

namespace RaldeRex
{
	public partial class VELRETORKeyboard
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELRETORKeyboard));
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.velretorOpenFileDialog1 = new FileDialogOpenNew(this.components);
			this.BSavePicture = new TelmeDor.VELRETORButton();
			this.BExport = new TelmeDor.VELRETORButton();
			this.BLoad = new TelmeDor.VELRETORButton();
			this.BDel = new TelmeDor.VELRETORButton();
			this.SuspendLayout();
			// 
			// vScrollBar1
			// 
			resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.ValueChanged += new EventHandler(this.vScrollBar1_ValueChanged);
			// 
			// velretorOpenFileDialog1
			// 
			this.velretorOpenFileDialog1.FileName = "";
			this.velretorOpenFileDialog1.Filter = "";
			this.velretorOpenFileDialog1.FilterIndex = 1;
			this.velretorOpenFileDialog1.InitialDirectory = "";
			// 
			// BSavePicture
			//
			this.BSavePicture.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BSavePicture.BorderRounded = true;
			this.BSavePicture.BorderStyle = ((TelmeDor.VELRETORButton.tBorderStyle)(VELRETORButton.tBorderStyle.Normal | VELRETORButton.tBorderStyle.Rounded));
			this.BSavePicture.ButtonState = VELRETORButton.tButtonState.Standard;
			this.BSavePicture.CaptureFocus = true;
			this.BSavePicture.EnableStay = false;
			this.BSavePicture.ImageChangeClick = true;
			this.BSavePicture.ImageChecked = false;
			this.BSavePicture.ImageFromTwoBitmap = false;
			this.BSavePicture.ImageNextText = false;
			this.BSavePicture.ImageZoomFit = false;
			resources.ApplyResources(this.BSavePicture, "BSavePicture");
			this.BSavePicture.Multiline = false;
			this.BSavePicture.Name = "BSavePicture";
			this.BSavePicture.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BSavePicture.VisibleFocus = true;
			BSavePicture.Click += new System.EventHandler(this.BSavePicture_Click);
			// 
			// BExport
			//
			this.BExport.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BExport.BorderRounded = true;
			this.BExport.BorderStyle = ((TelmeDor.VELRETORButton.tBorderStyle)(VELRETORButton.tBorderStyle.Normal | VELRETORButton.tBorderStyle.Rounded));
			this.BExport.ButtonState = VELRETORButton.tButtonState.Standard;
			this.BExport.CaptureFocus = true;
			this.BExport.EnableStay = false;
			this.BExport.ImageChangeClick = true;
			this.BExport.ImageChecked = false;
			this.BExport.ImageFromTwoBitmap = false;
			this.BExport.ImageNextText = false;
			this.BExport.ImageZoomFit = false;
			resources.ApplyResources(this.BExport, "BExport");
			this.BExport.Multiline = false;
			this.BExport.Name = "BExport";
			this.BExport.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BExport.VisibleFocus = true;
			BExport.Click += new System.EventHandler(this.BExport_Click);
			// 
			// BLoad
			//
			this.BLoad.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BLoad.BorderRounded = true;
			this.BLoad.BorderStyle = ((TelmeDor.VELRETORButton.tBorderStyle)(VELRETORButton.tBorderStyle.Normal | VELRETORButton.tBorderStyle.Rounded));
			this.BLoad.ButtonState = VELRETORButton.tButtonState.Standard;
			this.BLoad.CaptureFocus = true;
			this.BLoad.EnableStay = false;
			this.BLoad.ImageChangeClick = true;
			this.BLoad.ImageChecked = false;
			this.BLoad.ImageFromTwoBitmap = false;
			this.BLoad.ImageNextText = false;
			this.BLoad.ImageZoomFit = false;
			resources.ApplyResources(this.BLoad, "BLoad");
			this.BLoad.Multiline = false;
			this.BLoad.Name = "BLoad";
			this.BLoad.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BLoad.VisibleFocus = true;
			BLoad.Click += new System.EventHandler(this.BLoad_Click);
			// 
			// BDel
			//
			this.BDel.BorderColor = System.Drawing.SystemColors.GrayText;
			this.BDel.BorderRounded = true;
			this.BDel.BorderStyle = ((TelmeDor.VELRETORButton.tBorderStyle)(VELRETORButton.tBorderStyle.Normal | VELRETORButton.tBorderStyle.Rounded));
			this.BDel.ButtonState = VELRETORButton.tButtonState.Standard;
			this.BDel.CaptureFocus = true;
			this.BDel.EnableStay = false;
			this.BDel.ImageChangeClick = true;
			this.BDel.ImageChecked = false;
			this.BDel.ImageFromTwoBitmap = false;
			this.BDel.ImageNextText = false;
			this.BDel.ImageZoomFit = false;
			resources.ApplyResources(this.BDel, "BDel");
			this.BDel.Multiline = false;
			this.BDel.Name = "BDel";
			this.BDel.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.BDel.VisibleFocus = true;
			BDel.Click += new System.EventHandler(this.BDel_Click);			
			// 
			// VELRETORKeyboard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.BDel);
			this.Controls.Add(this.BLoad);
			this.Controls.Add(this.BExport);
			this.Controls.Add(this.BSavePicture);
			this.Controls.Add(this.vScrollBar1);
			this.Name = "VELRETORKeyboard";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion

		private VScrollBar vScrollBar1;
		private FileDialogOpenNew velretorOpenFileDialog1;
		private VELRETORButton BSavePicture;
		private VELRETORButton BExport;
		private VELRETORButton BLoad;
		private VELRETORButton BDel;

	}
}
