namespace RaldeRex
{
    partial class newKeyboard
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.BSavePicture = new TelmeDor.VELRETORButton();
            this.velretorButton1 = new TelmeDor.VELRETORButton();
            this.BExport = new TelmeDor.VELRETORButton();
            this.BDel = new TelmeDor.VELRETORButton();
            this.velretorButton2 = new TelmeDor.VELRETORButton();
            this.BLoad = new TelmeDor.VELRETORButton();
            this.axBitmaps1 = new RaldeRex.AxBitmaps();
            this.spec8Bitmaps1 = new RaldeRex.Spec8Bitmaps();
            this.spec12Bitmap1 = new RaldeRex.Spec12Bitmaps();
            this.SuspendLayout();
            // 
            // BSavePicture
            // 
            this.BSavePicture.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BSavePicture.BorderRounded = true;
            this.BSavePicture.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.DropShadow;
            this.BSavePicture.ButtonState = TelmeDor.VELRETORButton.tButtonState.Down;
            this.BSavePicture.CaptureFocus = true;
            this.BSavePicture.EnableBeepByDown = false;
            this.BSavePicture.EnableStay = false;
            this.BSavePicture.ImageChangeClick = true;
            this.BSavePicture.ImageChecked = false;
            this.BSavePicture.ImageFromTwoBitmap = false;
            this.BSavePicture.ImageMiddle = false;
            this.BSavePicture.ImageNextText = false;
            this.BSavePicture.ImageTransparent = false;
            this.BSavePicture.ImageZoomFit = false;
            this.BSavePicture.Inactiv = false;
            this.BSavePicture.InactivVisible = false;
            this.BSavePicture.Location = new System.Drawing.Point(3, 3);
            this.BSavePicture.Multiline = false;
            this.BSavePicture.Name = "BSavePicture";
            this.BSavePicture.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BSavePicture.Size = new System.Drawing.Size(105, 41);
            this.BSavePicture.TabIndex = 0;
            this.BSavePicture.Text = "Save Pictures";
            this.BSavePicture.VisibleFocus = true;
            this.BSavePicture.Click += new System.EventHandler(this.BSavePicture_Click);
            // 
            // velretorButton1
            // 
            this.velretorButton1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton1.BorderRounded = true;
            this.velretorButton1.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.DropShadow;
            this.velretorButton1.ButtonState = TelmeDor.VELRETORButton.tButtonState.Down;
            this.velretorButton1.CaptureFocus = true;
            this.velretorButton1.EnableBeepByDown = false;
            this.velretorButton1.EnableStay = false;
            this.velretorButton1.ImageChangeClick = true;
            this.velretorButton1.ImageChecked = false;
            this.velretorButton1.ImageFromTwoBitmap = false;
            this.velretorButton1.ImageMiddle = false;
            this.velretorButton1.ImageNextText = false;
            this.velretorButton1.ImageTransparent = false;
            this.velretorButton1.ImageZoomFit = false;
            this.velretorButton1.Inactiv = false;
            this.velretorButton1.InactivVisible = false;
            this.velretorButton1.Location = new System.Drawing.Point(3, 3);
            this.velretorButton1.Multiline = false;
            this.velretorButton1.Name = "velretorButton1";
            this.velretorButton1.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton1.Size = new System.Drawing.Size(105, 41);
            this.velretorButton1.TabIndex = 0;
            this.velretorButton1.Text = "velretorButton1";
            this.velretorButton1.VisibleFocus = true;
            // 
            // BExport
            // 
            this.BExport.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BExport.BorderRounded = true;
            this.BExport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.DropShadow;
            this.BExport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Down;
            this.BExport.CaptureFocus = true;
            this.BExport.EnableBeepByDown = false;
            this.BExport.EnableStay = false;
            this.BExport.ImageChangeClick = true;
            this.BExport.ImageChecked = false;
            this.BExport.ImageFromTwoBitmap = false;
            this.BExport.ImageMiddle = false;
            this.BExport.ImageNextText = false;
            this.BExport.ImageTransparent = false;
            this.BExport.ImageZoomFit = false;
            this.BExport.Inactiv = false;
            this.BExport.InactivVisible = false;
            this.BExport.Location = new System.Drawing.Point(114, 50);
            this.BExport.Multiline = false;
            this.BExport.Name = "BExport";
            this.BExport.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BExport.Size = new System.Drawing.Size(105, 41);
            this.BExport.TabIndex = 1;
            this.BExport.Text = "Export Pictures";
            this.BExport.VisibleFocus = true;
            this.BExport.Click += new System.EventHandler(this.BExport_Click);
            // 
            // BDel
            // 
            this.BDel.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BDel.BorderRounded = true;
            this.BDel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.DropShadow;
            this.BDel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Down;
            this.BDel.CaptureFocus = true;
            this.BDel.EnableBeepByDown = false;
            this.BDel.EnableStay = false;
            this.BDel.ImageChangeClick = true;
            this.BDel.ImageChecked = false;
            this.BDel.ImageFromTwoBitmap = false;
            this.BDel.ImageMiddle = false;
            this.BDel.ImageNextText = false;
            this.BDel.ImageTransparent = false;
            this.BDel.ImageZoomFit = false;
            this.BDel.Inactiv = false;
            this.BDel.InactivVisible = false;
            this.BDel.Location = new System.Drawing.Point(114, 3);
            this.BDel.Multiline = false;
            this.BDel.Name = "BDel";
            this.BDel.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BDel.Size = new System.Drawing.Size(105, 41);
            this.BDel.TabIndex = 2;
            this.BDel.Text = "Delete Pictures";
            this.BDel.VisibleFocus = true;
            this.BDel.Click += new System.EventHandler(this.BDel_Click);
            // 
            // velretorButton2
            // 
            this.velretorButton2.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorButton2.BorderRounded = true;
            this.velretorButton2.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.DropShadow;
            this.velretorButton2.ButtonState = TelmeDor.VELRETORButton.tButtonState.Down;
            this.velretorButton2.CaptureFocus = true;
            this.velretorButton2.EnableBeepByDown = false;
            this.velretorButton2.EnableStay = false;
            this.velretorButton2.ImageChangeClick = true;
            this.velretorButton2.ImageChecked = false;
            this.velretorButton2.ImageFromTwoBitmap = false;
            this.velretorButton2.ImageMiddle = false;
            this.velretorButton2.ImageNextText = false;
            this.velretorButton2.ImageTransparent = false;
            this.velretorButton2.ImageZoomFit = false;
            this.velretorButton2.Inactiv = false;
            this.velretorButton2.InactivVisible = false;
            this.velretorButton2.Location = new System.Drawing.Point(114, 3);
            this.velretorButton2.Multiline = false;
            this.velretorButton2.Name = "velretorButton2";
            this.velretorButton2.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorButton2.Size = new System.Drawing.Size(105, 41);
            this.velretorButton2.TabIndex = 2;
            this.velretorButton2.Text = "Save Pictures";
            this.velretorButton2.VisibleFocus = true;
            this.velretorButton2.DoubleClick += new System.EventHandler(this.BLoad_Click);
            // 
            // BLoad
            // 
            this.BLoad.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BLoad.BorderRounded = true;
            this.BLoad.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.DropShadow;
            this.BLoad.ButtonState = TelmeDor.VELRETORButton.tButtonState.Down;
            this.BLoad.CaptureFocus = true;
            this.BLoad.EnableBeepByDown = false;
            this.BLoad.EnableStay = false;
            this.BLoad.ImageChangeClick = true;
            this.BLoad.ImageChecked = false;
            this.BLoad.ImageFromTwoBitmap = false;
            this.BLoad.ImageMiddle = false;
            this.BLoad.ImageNextText = false;
            this.BLoad.ImageTransparent = false;
            this.BLoad.ImageZoomFit = false;
            this.BLoad.Inactiv = false;
            this.BLoad.InactivVisible = false;
            this.BLoad.Location = new System.Drawing.Point(3, 50);
            this.BLoad.Multiline = false;
            this.BLoad.Name = "BLoad";
            this.BLoad.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BLoad.Size = new System.Drawing.Size(105, 41);
            this.BLoad.TabIndex = 3;
            this.BLoad.Text = "Load Pictures";
            this.BLoad.VisibleFocus = true;
            this.BLoad.Click += new System.EventHandler(this.BLoad_Click);
            // 
            // axBitmaps1
            // 
            this.axBitmaps1.Location = new System.Drawing.Point(13, 111);
            this.axBitmaps1.Name = "axBitmaps1";
            this.axBitmaps1.Size = new System.Drawing.Size(215, 215);
            this.axBitmaps1.TabIndex = 4;
            this.axBitmaps1.DoubleClick += new System.EventHandler(this.BLoad_Click);
            // 
            // spec8Bitmaps1
            // 
            this.spec8Bitmaps1.Location = new System.Drawing.Point(13, 460);
            this.spec8Bitmaps1.Name = "spec8Bitmaps1";
            this.spec8Bitmaps1.Size = new System.Drawing.Size(480, 140);
            this.spec8Bitmaps1.TabIndex = 5;
            this.spec8Bitmaps1.DoubleClick += new System.EventHandler(this.BLoad_Click);
            // 
            // spec12Bitmap1
            // 
            this.spec12Bitmap1.Location = new System.Drawing.Point(240, 12);
            this.spec12Bitmap1.Name = "spec12Bitmap1";
            this.spec12Bitmap1.Size = new System.Drawing.Size(140, 440);
            this.spec12Bitmap1.TabIndex = 6;
            this.spec12Bitmap1.DoubleClick += new System.EventHandler(this.BLoad_Click);
            // 
            // newKeyboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.Controls.Add(this.spec12Bitmap1);
            this.Controls.Add(this.spec8Bitmaps1);
            this.Controls.Add(this.axBitmaps1);
            this.Controls.Add(this.BLoad);
            this.Controls.Add(this.BDel);
            this.Controls.Add(this.BExport);
            this.Controls.Add(this.BSavePicture);
            this.Name = "newKeyboard";
            this.Size = new System.Drawing.Size(500, 610);
            this.ResumeLayout(false);

        }

        #endregion
        private TelmeDor.VELRETORButton BSavePicture;
        private TelmeDor.VELRETORButton velretorButton1;
        private TelmeDor.VELRETORButton BExport;
        private TelmeDor.VELRETORButton BDel;
        private TelmeDor.VELRETORButton velretorButton2;
        private TelmeDor.VELRETORButton BLoad;
        private AxBitmaps axBitmaps1;
        private Spec8Bitmaps spec8Bitmaps1;
        private Spec12Bitmaps spec12Bitmap1;
    }
}
