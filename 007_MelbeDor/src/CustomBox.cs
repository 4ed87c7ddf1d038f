/*
 * Holds two small dialogs. NewCustomBox collects a name and a list of at most five picked symbols,
 * each chosen through a PickForm opened against the owning ladder diagram; the caller reads the
 * public NameBox and wireBox once ShowDialog returns OK. MessageCheckBox shows a message with an
 * icon and a checkbox on a TouchRealForm frame. It reports the checkbox through its dialog result:
 * Ignore when checked, OK otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;

namespace MelbeDor
{
	#region NewCustomBox
    /// <summary>
    /// The OK and Cancel buttons carry DialogResult values, so either one ends a modal ShowDialog
    /// without a click handler.
    /// </summary>
    public class NewCustomBox : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button CancelButton;
        public TextBox NameBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button deleteWireButton;
        public System.Windows.Forms.ListBox wireBox;
        private System.Windows.Forms.Button PickSymButton;

        /// <summary>
        /// Passed to every PickForm and used to reach the form that edits symbols.
        /// </summary>
        private LadderDiagramCtrl ParentDiagram;

        public NewCustomBox(LadderDiagramCtrl iParent)
        {
            InitializeComponent();

            ParentDiagram = iParent;
        }

        /// <summary>
        /// Picking is re-enabled unconditionally, since after a removal the list can be under the
        /// five-item cap.
        /// </summary>
        private void deleteWireButton_Click(object sender, System.EventArgs e)
        {
            wireBox.Items.Remove(wireBox.SelectedItem);
            PickSymButton.Enabled = true;
        }

        private void PickSymButton_Click(object sender, System.EventArgs e)
        {
            PickForm pf = new PickForm(ParentDiagram);
            pf.EditSymbolEvent += new PickForm.EditSymbolDel(pf_EditSymbolEvent);
            pf.TopMost = true;
            // Only an OK result adds the picked value; adding a fifth item makes the count 5,
            // which exceeds 4, so the pick button stays disabled until a deletion.
            if (pf.ShowDialog() == DialogResult.OK)
            {
                wireBox.Items.Add(pf.Picked);
                if (wireBox.Items.Count > 4) { PickSymButton.Enabled = false; }
            }
        }
        /// <summary>
        /// ParentDiagram.PlcProgram.ParentForm must be a PlcForm here, or the cast throws.
        /// </summary>
        private void pf_EditSymbolEvent(string name)
        {
            ((PlcForm)(ParentDiagram.PlcProgram.ParentForm)).EditSymbolFromPopup(name);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.OKButton = new System.Windows.Forms.Button();
            this.NameBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.wireBox = new System.Windows.Forms.ListBox();
            this.deleteWireButton = new System.Windows.Forms.Button();
            this.PickSymButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(260, 27);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(82, 20);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            // 
            // NameBox
            // 
            this.NameBox.Location = new System.Drawing.Point(131, 24);
            this.NameBox.Name = "NameBox";
            this.NameBox.Size = new System.Drawing.Size(100, 23);
            this.NameBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Name:";
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(260, 53);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(82, 20);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Wires:";
            // 
            // wireBox
            // 
            this.wireBox.Location = new System.Drawing.Point(131, 77);
            this.wireBox.Name = "wireBox";
            this.wireBox.Size = new System.Drawing.Size(100, 98);
            this.wireBox.TabIndex = 6;
            // 
            // deleteWireButton
            // 
            this.deleteWireButton.Location = new System.Drawing.Point(260, 79);
            this.deleteWireButton.Name = "deleteWireButton";
            this.deleteWireButton.Size = new System.Drawing.Size(82, 20);
            this.deleteWireButton.TabIndex = 10;
            this.deleteWireButton.Text = "Delete Wire";
            this.deleteWireButton.Click += new System.EventHandler(this.deleteWireButton_Click);
            // 
            // PickSymButton
            // 
            this.PickSymButton.Location = new System.Drawing.Point(260, 105);
            this.PickSymButton.Name = "PickSymButton";
            this.PickSymButton.Size = new System.Drawing.Size(82, 20);
            this.PickSymButton.TabIndex = 14;
            this.PickSymButton.Text = "Pick Sym";
            this.PickSymButton.Click += new System.EventHandler(this.PickSymButton_Click);
            // 
            // NewCustomBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(357, 186);
            this.Controls.Add(this.PickSymButton);
            this.Controls.Add(this.deleteWireButton);
            this.Controls.Add(this.wireBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NameBox);
            this.Controls.Add(this.OKButton);
            this.Menu = this.mainMenu1;
            this.Name = "NewCustomBox";
            this.Text = "New CustomBox";
            this.ResumeLayout(false);
        }
    }
	#endregion

	#region MessageCheckBox
    public class MessageCheckBox : CalraDor.TouchRealForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Drawing.Image Image1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox1;

        private System.Windows.Forms.PictureBox pictureBox1;
        
        /// <summary>
        /// iParent is the rectangle to center over; a zero width or height keeps the location set
        /// in InitializeComponent.
        /// </summary>
        public MessageCheckBox(System.Drawing.Rectangle iParent, string iMessage, string iCaption)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Layout is suspended while the base-class frame is reshaped and resumed before the
            // picture box is sized.
            this.SuspendLayout();
            isTouchForm = false;
            Text = " ";
            label1.Text = iMessage;
            label1.TextAlign = ContentAlignment.TopCenter;
            checkBox1.Text = PLC_Language.Err_infuture_dontshow;
            // With the caption bar taken out, the client panel is docked to fill the whole client
            // area.
            this.Controls.Remove(captionBar);
            ClientPanel.Dock = DockStyle.Fill;
            ClientPanel.BackColor = System.Drawing.SystemColors.Control;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            OffsetSoftkeyHeight = -4;
            OffsetStatusHeight = -4;
            XPLocationExamine = false;
            CloseReally = true;
            // The true Height has to be reduced by the invisible menubar-height
            // Otherwise the paint area will always be greater than the panel and added scrollbars
            this.Height -= CalraDor.Display.MenuBarHeight;

            // Example: a parent 800 wide at X=100 and a form 600 wide give X = 100 + (800 - 600) /
            // 2 = 200; integer division drops any half pixel.
            if (iParent.Width != 0 && iParent.Height != 0)
            {
                this.Location = new System.Drawing.Point(
                    iParent.Location.X + (iParent.Size.Width - Width) / 2,
                    iParent.Location.Y + (iParent.Size.Height - Height) / 2);
            }

            this.ResumeLayout(false);

            // Sizing the box to the icon lets DrawImage below paint it at its own pixel size.
            pictureBox1.Width = Image1.Width;
            pictureBox1.Height = Image1.Height;
            pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
        }

        private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draw image.
            if (Image1 != null)
            {
                System.Drawing.Imaging.ImageAttributes imgAttr = new System.Drawing.Imaging.ImageAttributes();
                // The top-left pixel's color becomes the transparent key, so every pixel of
                // exactly that color is skipped; the temporary bitmap is only needed to read that
                // pixel.
                System.Drawing.Bitmap bm = new Bitmap(Image1);
                Color A = bm.GetPixel(0, 0);
                imgAttr.SetColorKey(A, A);
                bm.Dispose();
                e.Graphics.DrawImage(Image1, pictureBox1.ClientRectangle, 0, 0, Image1.Width, Image1.Height, System.Drawing.GraphicsUnit.Pixel, imgAttr);
            }
        }

        #region VELRETOR
        /// <summary>
        /// Setting DialogResult closes the modal form; Ignore tells the caller the user asked not
        /// to see this message again.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (checkBox1.Checked)
            {
                DialogResult = DialogResult.Ignore;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The icon is loaded into Image1 rather than into the picture box, so only
        /// pictureBox1_Paint draws it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageCheckBox));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Image1 = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(557, 32);
            this.captionBar.Text = "MessageCheckBox";
            // 
            // ClientPanel
            // 
            this.ClientPanel.BackColor = System.Drawing.SystemColors.Control;
            this.ClientPanel.Controls.Add(this.pictureBox1);
            this.ClientPanel.Controls.Add(this.label1);
            this.ClientPanel.Controls.Add(this.checkBox1);
            this.ClientPanel.Controls.Add(this.button1);
            this.ClientPanel.Size = new System.Drawing.Size(557, 106);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.button1.Location = new System.Drawing.Point(240, 61);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 35);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new System.Drawing.Point(88, 35);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(394, 20);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "checkBox1";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(60, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(490, 20);
            this.label1.Text = "label1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(18, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(36, 36);
            // 
            // MessageCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(561, 142);
            this.ClientSizeMain = new System.Drawing.Size(557, 106);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "MessageCheckBox";
            this.Text = "MessageCheckBox";
            this.TopMost = true;
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
	#endregion
}
