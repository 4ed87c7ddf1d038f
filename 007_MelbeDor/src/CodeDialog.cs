using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace MelbeDor
{
    /// <summary>
    /// Shows the mnemonic code a ladder compiled to, one command per line, in touch or desktop
    /// layout. Opened after a compile when Run > Code box is checked.
    /// </summary>
    public class CodeDialog : CalraDor.TouchRealForm
    {
        #region controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button ButtonOK;
        #endregion

        #region ctor
        /// <summary>
        /// title is the ladder's name and becomes the window caption.
        /// </summary>
        public CodeDialog(string title)
        {
            InitializeComponent();

            this.CloseReally = true;
            this.Text = title;
            this.captionBar.Text = title;

            textBox1.ReadOnly = true;
            // The desktop layout removes the touch caption bar and sizes like a normal window,
            // giving back the menu bar height.
            if (PlcForm.PCVersion)
            {
                this.isTouchForm = false;
                this.Controls.Remove(this.captionBar);
                this.ControlBox = true;
                this.MinimizeBox = false;
                this.MaximizeBox = false;
                this.ClientPanel.Dock = DockStyle.Fill;
                this.ClientPanel.BackColor = System.Drawing.SystemColors.Control;
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.OffsetSoftkeyHeight = -4;
                this.OffsetStatusHeight = -4;
                this.XPLocationExamine = false;
                this.CloseReally = true;

                this.Height -= CalraDor.Display.MenuBarHeight;
            }
            else
            {
                SetFormStyle();
            }
        }
        #endregion

        /// <summary>
        /// The listed code; the compiler appends one line per command.
        /// </summary>
        public string Code
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }

        #region event handlers
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        public override void SetControlsColor()
        {
            if (!PlcForm.PCVersion)
            {
                base.SetControlsColor();
            }
        }

        /// <summary>
        /// Left empty so the touch base class does not rescale the designer layout.
        /// </summary>
        public override void DoResizeControls()
        {
        }

        public override void StoreOriginalSizes()
        {
        }

        #region control initialize
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ButtonOK = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(394, 32);
            this.captionBar.Text = "CodeDialog";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.textBox1);
            this.ClientPanel.Controls.Add(this.ButtonOK);
            this.ClientPanel.Size = new System.Drawing.Size(394, 374);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = AnchorStyles.Bottom;
            this.ButtonOK.Location = new System.Drawing.Point(161, 346);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(72, 20);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox1.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.WordWrap = false;
            this.textBox1.Size = new System.Drawing.Size(394, 338);
            this.textBox1.TabIndex = 1;
            // 
            // CodeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(398, 410);
            this.ClientSizeMain = new System.Drawing.Size(394, 374);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "CodeDialog";
            this.SavedBounds = new System.Drawing.Rectangle(15, 64, 398, 410);
            this.Text = "CodeDialog";
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
