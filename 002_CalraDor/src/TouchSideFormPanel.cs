/*
 * Borderless touch form that sizes itself into the side panel area on wide displays, or into a
 * horizontal strip otherwise. Show records which TouchSideButtonsForm opened it and whether it is
 * that form's keyboard form. OnClosing then asks that owner to close the matching form and cancels
 * its own close. Function, Escape and Print Screen key events are also passed to softkeyForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;

namespace CalraDor
{
    public class TouchSideFormPanel : TouchFormBase
    {
        /// <summary>
        /// Set by Show and cleared in OnClosing; while it is non-null, closing is redirected to
        /// this form.
        /// </summary>
        protected TouchSideButtonsForm MySideButtonsForm;
        protected bool IsKeyboardForm;

        private System.ComponentModel.IContainer components;

        public TouchSideFormPanel()
        {
            InitializeComponent();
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
            // Runs before Bounds is changed, so whatever it records reflects the size before this
            // resize.
            StoreOriginalSizes();
            // Wide displays get a vertical strip below a caption of SideBarHeight; other displays
            // get a horizontal strip.
            if (DisplayConfig.DisplayWide)
            {
                int captionHeight = Display.SideBarHeight;
                if (Display.Lefthand)
                {
                    Bounds = new Rectangle(Display.UserScreenLeft,
                                            Display.UserScreen.Y + captionHeight,
                                            Display.SideFormWidth, Display.UserScreen.Height - captionHeight);
                }
                else
                {
                    // The right-handed layout puts the strip just left of the side bar: X 0, full
                    // width 1280, side bar 80 and form width 300 give left 900 and right edge
                    // 1200.
                    Bounds = new Rectangle(Display.UserScreen.X + Display.FullScreen.Width - Display.SideBarWidth - Display.SideFormWidth,
                                            Display.UserScreen.Y + captionHeight,
                                            Display.SideFormWidth, Display.UserScreen.Height - captionHeight);
                }
            }
            else
            {
                // On left-handed non-wide layouts the strip is shifted right by SideBarHeight;
                // otherwise it starts at UserScreen.X.
                int beyondLeft = 0;
                if (Display.Lefthand)
                    beyondLeft = Display.SideBarHeight;

                if (DisplayConfig.DisplayVerticalNotFill)
                {
                    // Height is three quarters of SideFormWidth, multiplied before dividing so
                    // integer math keeps it: 300 gives 225, where 3/4 alone would be 0. The top
                    // also sits 20 pixels lower than in the fill case.
                    Bounds = new Rectangle(Display.UserScreen.X + beyondLeft,
                                            Display.FullScreen.Height + Display.SideFormWidth + 20,
                                            Display.FullScreen.Width - Display.SideBarHeight,
                                            Display.SideFormWidth*3/4);
                }
                else
                {
                        // Fill case: the height is the full SideFormWidth and the width is reduced
                        // by SideBarHeight.
                        Bounds = new Rectangle(Display.UserScreen.X + beyondLeft,
                                            Display.FullScreen.Height + Display.SideFormWidth,
                                            Display.FullScreen.Width - Display.SideBarHeight, 
                                            Display.SideFormWidth);
                }
            }
            // Runs after Bounds is final, so the controls lay out for the new size.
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
                return 0;
            }
        }

        /// <summary>
        /// Closing is redirected only when a non-null owner is given here; with null the form
        /// closes normally.
        /// </summary>
        public void Show(TouchSideButtonsForm sidebuttonsform, bool isKeyboardForm)
        {
            MySideButtonsForm = sidebuttonsform;
            IsKeyboardForm = isKeyboardForm;
            base.ShowWindow();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // 129774: Running on touch, should use TopMost to show on top of parent form
            TopMost = true;
        }
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (MySideButtonsForm != null)
            {
                if (IsKeyboardForm)
                    MySideButtonsForm.CloseKeyboardForm();
                else
                    MySideButtonsForm.CloseSideForm();

                // Cleared before cancelling, so a second Close finds it null and is not cancelled.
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
                // Forwarded only when softkeyForm is set; the base handler runs in every case.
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
                // Same filter as on key down, so each forwarded press also gets its release.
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
