/*
 * Dialog that lets the user enter a form width and height either in pixels or as a percentage of
 * Display.UserScreenClosedSideForm. The caller passes the starting bounds with SetFormBounds
 * before showing it, and after Ok reads the edited bounds back with GetFormBounds. Typed values
 * reach saveRect only when a text box loses focus. Toggling the checkbox rewrites both boxes from
 * saveRect in the chosen unit. The static InitPixel carries the unit choice from one dialog
 * instance to the next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    public partial class SetSizeForm : CalraDor.TouchRealForm
    {
        /// <summary>
        /// Working bounds that the text boxes edit and GetFormBounds returns.
        /// </summary>
        Rectangle saveRect;
        /// <summary>
        /// Keeps the bounds passed to SetFormBounds so that a zero or negative entry can restore
        /// that dimension.
        /// </summary>
        Rectangle originRect;

        /// <summary>
        /// Shared by all instances: true opens the dialog in pixel mode. OnLoad reads it and
        /// checkBox1_CheckStateChanged writes it.
        /// </summary>
        static public bool InitPixel;

        public SetSizeForm()
        {
            InitializeComponent();
            CloseReally = true;
            EnabledTopMost = true;

            captionBar.MoveBtnVisible = false;

            this.buttonCancel.Text = CommonText.TextMenuCancel;
            this.buttonOk.Text = CommonText.TextMenuOk;

            buttonOk.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            buttonCancel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            this.textBoxHeight.ForeColor = Display.ColorEditText;
            this.textBoxWidth.ForeColor = Display.ColorEditText;
            this.textBoxHeight.BackColor = Display.ColorEditBack;
            this.textBoxWidth.BackColor = Display.ColorEditBack;

            this.labelHeight.Text = ResourceMain.TextHeight + ":";
            this.labelWidth.Text = ResourceMain.TextWidth + ":";
            this.Text = ResourceMain.TextSetSize;
            this.checkBox1.Text = ResourceMain.TextPercent;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Centres the dialog over saveRect when bounds were set, otherwise over
            // Display.UserScreen; for example, saveRect (0, 0, 800, 600) and a 328-pixel-wide
            // dialog give Left = (800 - 328) / 2 = 236.
            if (saveRect.Width != 0)
                this.Location = new Point(saveRect.Left + (saveRect.Width - this.Width) / 2, saveRect.Top + (saveRect.Height - this.Height) / 2);
            else
                this.Location = new Point(Display.UserScreen.Left + (Display.UserScreen.Width - this.Width) / 2, Display.UserScreen.Top + (Display.UserScreen.Height - this.Height) / 2);

            base.OnHandleCreated(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Repeats the centring from OnHandleCreated, shifted by the Display offsets.
            int difX = Display.FullScreenDifXwithLeft;
            int difY = Display.FullScreenDifYwithTop;
            if (saveRect.Width != 0)
                this.Location = new Point(saveRect.Left+difX + (saveRect.Width - this.Width) / 2, saveRect.Top+difY + (saveRect.Height - this.Height) / 2);
            else
                this.Location = new Point(Display.UserScreen.Left + difX + (Display.UserScreen.Width - this.Width) / 2, Display.UserScreen.Top + difY + (Display.UserScreen.Height - this.Height) / 2);

            this.checkBox1.Checked = !InitPixel;
            // Called directly because setting Checked to the value it already holds raises no
            // CheckStateChanged, and the text boxes would then stay unfilled.
            checkBox1_CheckStateChanged(null, null);
            base.OnLoad(e);
        }

        public void SetFormBounds(Rectangle rect)
        {
            saveRect = rect;
            originRect = rect;
        }

        /// <summary>
        /// Enforces a minimum of 100 by 30 by changing saveRect itself, so the clamped size also
        /// stays for later calls.
        /// </summary>
        public Rectangle GetFormBounds()
        {
            if (saveRect.Width < 100)
                saveRect.Width = 100;

            if (saveRect.Height < 30)
                saveRect.Height = 30;
                
            return saveRect;
        }

        private void checkBox1_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                // Integer division truncates: a width of 500 on a 1024-wide area shows 48, since
                // 50000 / 1024 = 48.8.
                this.textBoxWidth.Text = (saveRect.Width * 100 / Display.UserScreenClosedSideForm.Width).ToString();
                this.textBoxHeight.Text = (saveRect.Height * 100 / Display.UserScreenClosedSideForm.Height).ToString();
                labelUnit1.Text = "[%]";
                labelUnit2.Text = "[%]";
            }
            else
            {
                this.textBoxWidth.Text = saveRect.Width.ToString();
                this.textBoxHeight.Text = saveRect.Height.ToString();
                labelUnit1.Text = "[pixel]";
                labelUnit2.Text = "[pixel]";
            }
            // Stores the chosen unit so the next dialog opens the same way.
            InitPixel = !checkBox1.Checked;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void textBoxWidth_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void textBoxHeight_KeyDown(object sender, KeyEventArgs e)
        {
            textBoxWidth_KeyDown(sender, e);
        }

        private void textBoxWidth_KeyUp(object sender, KeyEventArgs e)
        {
            buttonOk_KeyUp(sender, e);
        }
        private void textBoxHeight_KeyUp(object sender, KeyEventArgs e)
        {
            buttonOk_KeyUp(sender, e);
        }
        private void buttonOk_KeyUp(object sender, KeyEventArgs e)
        {
           // Enter without Alt in either text box or on a button closes the dialog as Ok.
           if (!e.Alt && e.KeyCode == Keys.Enter)
           {
                buttonOk_Click(textBoxWidth, null);
            }
        }

        private void textBoxWidth_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Converts the width entry to pixels in saveRect. In percent mode, 50 on a 1024-wide area
        /// gives (int)(1024 * 50 / 100f) = 512. A value above 100 percent, or above the area width
        /// in pixel mode, is capped to the full width and the box text is rewritten. Zero or
        /// negative restores originRect.Width. Non-numeric text makes Convert.ToInt32 throw; the
        /// exception is caught and saveRect is left unchanged.
        /// </summary>
        private void textBoxWidth_LostFocus(object sender, EventArgs e)
        {
            try
            {
                int width = Convert.ToInt32(this.textBoxWidth.Text);
                if (width <= 0)
                    saveRect.Width = originRect.Width;
                else
                {
                    if (this.checkBox1.Checked)
                    {
                        if (width > 100)
                        {
                            this.textBoxWidth.Text = "100";
                            width = Display.UserScreenClosedSideForm.Width;
                        }
                        else
                            width = (int)(Display.UserScreenClosedSideForm.Width * width / 100f);
                    }
                    else
                    {
                        if (width > Display.UserScreenClosedSideForm.Width)
                        {
                            this.textBoxWidth.Text = Display.UserScreenClosedSideForm.Width.ToString();
                            width = Display.UserScreenClosedSideForm.Width;
                        }
                    }

                    saveRect.Width = width;
                }
            }
            catch (Exception ex)
            {
				ex.Message.ToString();
            }
        }

        /// <summary>
        /// Applies the same rules as the width handler to the height, using the area height and
        /// originRect.Height.
        /// </summary>
        private void textBoxHeight_LostFocus(object sender, EventArgs e)
        {
            try
            {
                int height = Convert.ToInt32(this.textBoxHeight.Text);
                if (height <= 0)
                    saveRect.Height = originRect.Height;
                else
                {
                    if (this.checkBox1.Checked)
                    {
                        if (height > 100)
                        { 
                            this.textBoxHeight.Text = "100";
                            height = Display.UserScreenClosedSideForm.Height;
                        }
                        else
                            height = (int)(Display.UserScreenClosedSideForm.Height * height / 100f);
                    }
                    else
                    {
                        if (height > Display.UserScreenClosedSideForm.Height)
                        {
                            this.textBoxHeight.Text = Display.UserScreenClosedSideForm.Height.ToString();
                            height = Display.UserScreenClosedSideForm.Height;
                        }
                    }

                    saveRect.Height = height;
                }
            }
            catch (Exception ex)
            {
				ex.Message.ToString();
            }
        }
    }
}
