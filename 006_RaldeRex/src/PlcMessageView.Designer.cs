using System.Windows.Forms;

namespace RaldeRex
{
    partial class PlcMessageView
    {

        private System.ComponentModel.IContainer components = null;

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlcMessageView));
            this.BImport = new TelmeDor.VELRETORButton();
            this.BExport = new TelmeDor.VELRETORButton();
            this.comboBox1 = new ComboBox();
            this.velretorSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.velretorOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.BImportAll = new TelmeDor.VELRETORButton();
            this.BExportAll = new TelmeDor.VELRETORButton();
            this.SuspendLayout();
            // 
            // BImport
            // 
            resources.ApplyResources(this.BImport, "BImport");
            this.BImport.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BImport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Solid;
            this.BImport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BImport.GlyphImage = null;
            this.BImport.ImageChangeClick = true;
            this.BImport.ImageChecked = false;
            this.BImport.ImageFromTwoBitmap = false;
            this.BImport.ImageNextText = false;
            this.BImport.Multiline = false;
            this.BImport.Name = "BImport";
            this.BImport.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BImport.VisibleFocus = true;
            this.BImport.Click += new System.EventHandler(this.BImport_Click);
            // 
            // BExport
            // 
            resources.ApplyResources(this.BExport, "BExport");
            this.BExport.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BExport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Solid;
            this.BExport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BExport.GlyphImage = null;
            this.BExport.ImageChangeClick = true;
            this.BExport.ImageChecked = false;
            this.BExport.ImageFromTwoBitmap = false;
            this.BExport.ImageNextText = false;
            this.BExport.Multiline = false;
            this.BExport.Name = "BExport";
            this.BExport.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BExport.VisibleFocus = true;
            this.BExport.Click += new System.EventHandler(this.BExport_Click);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // velretorSaveFileDialog1
            // 
            this.velretorSaveFileDialog1.FileName = "";
            this.velretorSaveFileDialog1.Filter = "";
            this.velretorSaveFileDialog1.FilterIndex = 1;
            this.velretorSaveFileDialog1.InitialDirectory = "";
            // 
            // velretorOpenFileDialog1
            // 
            this.velretorOpenFileDialog1.FileName = "";
            this.velretorOpenFileDialog1.Filter = "";
            this.velretorOpenFileDialog1.FilterIndex = 1;
            this.velretorOpenFileDialog1.InitialDirectory = "";
            // 
            // BImportAll
            // 
            resources.ApplyResources(this.BImportAll, "BImportAll");
            this.BImportAll.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BImportAll.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Solid;
            this.BImportAll.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BImportAll.GlyphImage = null;
            this.BImportAll.ImageChangeClick = true;
            this.BImportAll.ImageChecked = false;
            this.BImportAll.ImageFromTwoBitmap = false;
            this.BImportAll.ImageNextText = false;
            this.BImportAll.Multiline = false;
            this.BImportAll.Name = "BImportAll";
            this.BImportAll.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BImportAll.VisibleFocus = true;
            this.BImportAll.Click += new System.EventHandler(this.BImportAll_Click);
            // 
            // BExportAll
            // 
            resources.ApplyResources(this.BExportAll, "BExportAll");
            this.BExportAll.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BExportAll.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Solid;
            this.BExportAll.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BExportAll.GlyphImage = null;
            this.BExportAll.ImageChangeClick = true;
            this.BExportAll.ImageChecked = false;
            this.BExportAll.ImageFromTwoBitmap = false;
            this.BExportAll.ImageNextText = false;
            this.BExportAll.Multiline = false;
            this.BExportAll.Name = "BExportAll";
            this.BExportAll.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BExportAll.VisibleFocus = true;
            this.BExportAll.Click += new System.EventHandler(this.BExportAll_Click);
            // 
            // PlcMessageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.BImportAll);
            this.Controls.Add(this.BExportAll);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.BExport);
            this.Controls.Add(this.BImport);
            this.Name = "PlcMessageView";
            this.ResumeLayout(false);

        }

        #endregion

        private TelmeDor.VELRETORButton BImport;
        private TelmeDor.VELRETORButton BExport;

        private CalraDor.FileDialogSaveNew velretorSaveFileDialog1;
        private CalraDor.FileDialogOpenNew velretorOpenFileDialog1;
        public ComboBox comboBox1;
        private TelmeDor.VELRETORButton BImportAll;
        private TelmeDor.VELRETORButton BExportAll;
    }
}
