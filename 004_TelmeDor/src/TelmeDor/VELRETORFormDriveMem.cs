using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Memory window of the drive form: reads one drive memory cell through the owner's ReadMem
    /// (6-character code, single or double word) and shows the drive's reply.
    /// </summary>
    public class VELRETORFormDriveMem : VELRETORForm
    {
        private VELRETORFormDrive fParent;

        private IContainer components = null;
        private TextBox CodeBox;
        private CheckBox DoubleWordBox;
        private Button ReadButton;
        private TextBox ResultBox;

        public VELRETORFormDriveMem(VELRETORFormDrive parent)
        {
            InitializeComponent();
            fParent = parent;
        }

        //Кнопка чтения ячейки памяти
        private void ReadButton_Click(object sender, EventArgs e)
        {
            ResultBox.Text = fParent.ReadMem(CodeBox.Text, DoubleWordBox.Checked);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CodeBox = new System.Windows.Forms.TextBox();
            this.DoubleWordBox = new System.Windows.Forms.CheckBox();
            this.ReadButton = new System.Windows.Forms.Button();
            this.ResultBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // CodeBox
            // 
            this.CodeBox.Location = new System.Drawing.Point(3, 3);
            this.CodeBox.MaxLength = 6;
            this.CodeBox.Name = "CodeBox";
            this.CodeBox.Size = new System.Drawing.Size(72, 20);
            this.CodeBox.TabIndex = 0;
            // 
            // DoubleWordBox
            // 
            this.DoubleWordBox.Location = new System.Drawing.Point(81, 3);
            this.DoubleWordBox.Name = "DoubleWordBox";
            this.DoubleWordBox.Size = new System.Drawing.Size(100, 20);
            this.DoubleWordBox.TabIndex = 1;
            this.DoubleWordBox.Text = "Double word";
            // 
            // ReadButton
            // 
            this.ReadButton.Location = new System.Drawing.Point(187, 3);
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.Size = new System.Drawing.Size(72, 20);
            this.ReadButton.TabIndex = 2;
            this.ReadButton.TabStop = false;
            this.ReadButton.Text = "Read";
            this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // ResultBox
            // 
            this.ResultBox.Location = new System.Drawing.Point(3, 29);
            this.ResultBox.Name = "ResultBox";
            this.ResultBox.ReadOnly = true;
            this.ResultBox.Size = new System.Drawing.Size(256, 20);
            this.ResultBox.TabIndex = 3;
            // 
            // VELRETORFormDriveMem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(262, 52);
            this.Controls.Add(this.ResultBox);
            this.Controls.Add(this.ReadButton);
            this.Controls.Add(this.DoubleWordBox);
            this.Controls.Add(this.CodeBox);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "VELRETORFormDriveMem";
            this.Text = "Memory";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
