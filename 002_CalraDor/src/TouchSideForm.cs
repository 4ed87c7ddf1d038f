using System;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// Side form placed beside the side bar in screen coordinates. While a side-buttons form owns
    /// it, closing is routed through that owner.
    /// </summary>
    public class TouchSideForm : TouchRealFormBase
    {
        protected TouchSideButtonsForm MySideButtonsForm;
        protected bool IsKeyboardForm;

        private System.ComponentModel.IContainer components;
        // 129774: Running on touch, should use TopMost to show on top of parent form
        private bool bRunningCEplatform = Config.GetPlatformCE;

        public TouchSideForm()
        {
            InitializeComponent();
            // The form itself takes no keyboard; function keys are forwarded to the soft buttons
            // in OnKeyDown and OnKeyUp.
            SendShowKeyboard = false;   // Doesn't receive keyboard events
        }

        public override void SetFormStyle()
        {
            SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorSideBorder,
                        Display.ColorInactiveCaptionText, Display.ColorInactiveCaption, Display.ColorSideBorder,
                        Display.ColorSideButtonFore, Display.ColorSideBack);
        }

        // Resize this form to fit the side panel area in the main screen.
        public virtual void ResizeToDisplay()
        {
            StoreOriginalSizes();
            int captionHeight = Display.SideBarHeight;
            if (Display.Lefthand)
            {
                // Left-handed layout: the form starts at the user screen's left edge. Its top is
                // moved below the caption bar, and its height loses the caption height but gains
                // SideBarHeightPlus.
                Bounds = new Rectangle(Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreenLeft,
                                        Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + captionHeight,
                                        Display.SideFormWidth, Display.UserScreen.Height - captionHeight + Display.SideBarHeightPlus);
            }
            else
            {
                // Right-handed layout: the form sits just left of the side bar. For example, width
                // 1024, side bar 80 and form 300 give x = 644 plus the full-screen and user-screen
                // offsets.
                Bounds = new Rectangle(Display.FullScreen.Left + Display.FullScreenDifX + Display.UserScreen.X + Display.FullScreen.Width - Display.SideBarWidth - Display.SideFormWidth,
                                        Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + captionHeight,
                                        Display.SideFormWidth, Display.UserScreen.Height - captionHeight + Display.SideBarHeightPlus);
            }

            DoResizeControls();
        }

        // Notify all subclasses that screen size/position changed (they should resize/reposition their controls)
        public virtual void ScreenChanged()
        {
            ResizeToDisplay();
        }

        public int ActiveLeft
        {
            get
            {
                // Left position of form
                return Display.FullScreenDifXwithLeft;
            }
        }

        /// <summary>
        /// The owner is stored before showing, so OnClosing can hand the close request back to it.
        /// </summary>
        public void Show(TouchSideButtonsForm sidebuttonsform, bool isKeyboardForm)
        {
            MySideButtonsForm = sidebuttonsform;
            IsKeyboardForm = isKeyboardForm;
            ShowWindow();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // 129774: Running on touch, should use TopMost to show on top of parent form
            if (bRunningCEplatform)
            {
                // TopMost is set only on the CE platform; elsewhere the normal z-order applies.
                TopMost = true;
            }
        }
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        /// <summary>
        /// The first close request is cancelled and passed to the owner, and the owner reference is
        /// cleared. A later close request then finds no owner and goes through.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (MySideButtonsForm != null)
            {
                if (IsKeyboardForm)
                    MySideButtonsForm.CloseKeyboardForm();
                else
                    MySideButtonsForm.CloseSideForm();

                MySideButtonsForm = null;
                e.Cancel = true;  // Cancel closing
            }
            base.OnClosing(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The buttons are hidden and cannot receive keyboard events, so resend them for the buttons
            if (((e.KeyCode >= Keys.F1) && (e.KeyCode <= Keys.F24)) || (e.KeyCode == Keys.Escape) || (e.KeyCode == Keys.Snapshot))
            {
                if (softkeyForm != null)
                {
                    // Resend event to buttons - buttons not registered in MainForm.
                    softkeyForm.OnKeyDown(this, e);
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // The buttons are hidden and cannot receive keyboard events, so resend them for the buttons
            if (((e.KeyCode >= Keys.F1) && (e.KeyCode <= Keys.F24)) || (e.KeyCode == Keys.Escape) || (e.KeyCode == Keys.Snapshot))
            {
                if (softkeyForm != null)
                {
                    // Resend event to buttons - buttons not registered in MainForm.
                    softkeyForm.OnKeyUp(this, e);
                }
            }
            base.OnKeyUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TouchSideForm";
            this.Text = "TouchSideForm";
            this.ResumeLayout(false);
        }
    }
}
