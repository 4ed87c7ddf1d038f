using System.IO.Ports;
using System.ComponentModel;
using System.Windows.Forms;
namespace TelmeDor
{
    public partial class VELRETORFormDrive
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.UpLoadButton = new System.Windows.Forms.Button();
            this.DownLoadButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.OpenButton = new System.Windows.Forms.Button();
            this.EditBox = new System.Windows.Forms.TextBox();
            this.vScroll = new System.Windows.Forms.VScrollBar();
            this.saveFileDialog1 = new TelmeDor.VELRETORSaveFileDialog();
            this.openFileDialog1 = new TelmeDor.VELRETOROpenFileDialog();
            this.VersionButton = new System.Windows.Forms.Button();
            this.Com_boBox = new System.Windows.Forms.ComboBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.BNew = new System.Windows.Forms.Button();
            this.BMemory = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // UpLoadButton
            // 
            this.UpLoadButton.Location = new System.Drawing.Point(3, 3);
            this.UpLoadButton.Name = "UpLoadButton";
            this.UpLoadButton.Size = new System.Drawing.Size(72, 20);
            this.UpLoadButton.TabIndex = 0;
            this.UpLoadButton.TabStop = false;
            this.UpLoadButton.Text = "Upload";
            this.UpLoadButton.Click += new System.EventHandler(this.UpLoadButton_Click);
            // 
            // DownLoadButton
            // 
            this.DownLoadButton.Location = new System.Drawing.Point(81, 3);
            this.DownLoadButton.Name = "DownLoadButton";
            this.DownLoadButton.Size = new System.Drawing.Size(72, 20);
            this.DownLoadButton.TabIndex = 1;
            this.DownLoadButton.TabStop = false;
            this.DownLoadButton.Text = "DownLoad";
            this.DownLoadButton.Click += new System.EventHandler(this.DownLoadButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(237, 3);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(72, 20);
            this.SaveButton.TabIndex = 3;
            this.SaveButton.TabStop = false;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // OpenButton
            // 
            this.OpenButton.Location = new System.Drawing.Point(159, 3);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Size = new System.Drawing.Size(72, 20);
            this.OpenButton.TabIndex = 2;
            this.OpenButton.TabStop = false;
            this.OpenButton.Text = "Open";
            this.OpenButton.Click += new System.EventHandler(this.LoadButton_Click);
            // 
            // EditBox
            // 
            this.EditBox.Location = new System.Drawing.Point(3, 29);
            this.EditBox.Name = "EditBox";
            this.EditBox.Size = new System.Drawing.Size(100, 23);
            this.EditBox.TabIndex = 4;
            this.EditBox.TabStop = false;
            this.EditBox.Visible = false;
            // 
            // vScroll
            // 
            this.vScroll.Location = new System.Drawing.Point(349, 23);
            this.vScroll.Name = "vScroll";
            this.vScroll.Size = new System.Drawing.Size(18, 406);
            this.vScroll.TabIndex = 5;
            // 
            // VersionButton
            // 
            this.VersionButton.Location = new System.Drawing.Point(237, 29);
            this.VersionButton.Name = "VersionButton";
            this.VersionButton.Size = new System.Drawing.Size(72, 20);
            this.VersionButton.TabIndex = 7;
            this.VersionButton.TabStop = false;
            this.VersionButton.Text = "Version";
            this.VersionButton.Click += new System.EventHandler(this.VersionButton_Click);
            // 
            // Com_boBox
            // 
            this.Com_boBox.Location = new System.Drawing.Point(129, 29);
            this.Com_boBox.Name = "Com_boBox";
            this.Com_boBox.Size = new System.Drawing.Size(99, 23);
            this.Com_boBox.TabIndex = 8;
            this.Com_boBox.TabStop = false;
            this.Com_boBox.SelectedIndexChanged += new System.EventHandler(this.Com_boBox_SelectedIndexChanged);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(3, 58);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(164, 20);
            this.progressBar1.Visible = false;
            // 
            // BNew
            // 
            this.BNew.Location = new System.Drawing.Point(95, 84);
            this.BNew.Name = "BNew";
            this.BNew.Size = new System.Drawing.Size(72, 20);
            this.BNew.TabIndex = 9;
            this.BNew.TabStop = false;
            // 
            // BMemory
            // 
            this.BMemory.Location = new System.Drawing.Point(3, 84);
            this.BMemory.Name = "BMemory";
            this.BMemory.Size = new System.Drawing.Size(72, 20);
            this.BMemory.TabIndex = 11;
            this.BMemory.TabStop = false;
            this.BMemory.Text = "Mem";
            this.BMemory.Click += new System.EventHandler(this.BMemory_Click);
            // 
            // VELRETORFormDrive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(398, 455);
            this.Controls.Add(this.BMemory);
            this.Controls.Add(this.BNew);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.Com_boBox);
            this.Controls.Add(this.VersionButton);
            this.Controls.Add(this.vScroll);
            this.Controls.Add(this.EditBox);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.OpenButton);
            this.Controls.Add(this.DownLoadButton);
            this.Controls.Add(this.UpLoadButton);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "VELRETORFormDrive";
            this.Text = "ParamEdithke";
            this.TimerInterval = 2000;
            this.Load += new System.EventHandler(this.VELRETORFormDrive_Load);
            this.TimerTick += new TelmeDor.VELRETORForm.TimerEvent(this.VELRETORFormDrive_TimerTick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VELRETORFormDrive_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion
        private VELRETORSaveFileDialog saveFileDialog1;
        private VELRETOROpenFileDialog openFileDialog1;
        private SerialPort serialPort1;
        private System.Windows.Forms.Button UpLoadButton;
        private System.Windows.Forms.Button DownLoadButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button OpenButton;
        private System.Windows.Forms.TextBox EditBox;
        private System.Windows.Forms.VScrollBar vScroll;
        private System.Windows.Forms.Button VersionButton;
        private System.Windows.Forms.ComboBox Com_boBox;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button BNew;
        private System.Windows.Forms.Button BMemory;
    }
}
