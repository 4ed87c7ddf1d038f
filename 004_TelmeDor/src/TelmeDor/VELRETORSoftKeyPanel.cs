using System;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Simple custom user control which can be used as panel above 8-keyboard to hold
    /// menu items with hot- or softkeys.
    /// </summary>
    public class VELRETORSoftKeyPanel : TelmeDor.VELRETORFormPanelBase
    {
        public SoftKey softkey;
        /// <summary>
        /// Provisional height only; FormResize in the constructor replaces it.
        /// </summary>
        private int formHeight = DisplayScreen.ScreenSize.Height / VELRETORSoftKeyForm.DivideProHeight;

        public VELRETORSoftKeyPanel()
        {
            this.AutoDrawCaption = false;
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            this.EnableNoActiv = true;
            // Runs before softkey exists, which is why FormResize checks softkey for null.
            this.FormResize();
            skeyAllMenu.CloseLetItBe = false;
            softkey = new SoftKey();
            softkey.Location = new System.Drawing.Point(0, 0);
            softkey.Size = new System.Drawing.Size(this.Width, this.Height);
            this.Controls.Add(softkey);
            softkey.KeyDown += new KeyEventHandler(softkey_KeyDown);
            softkey.KeyUp += new KeyEventHandler(softkey_KeyUp);
            this.Visible = true;
        }


        /// <summary>
        /// Needed for using the designer
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gets or sets the font used inside the custom control.
        /// </summary>
        /// <value>The font.</value>
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // On CE, assigning an equal font is skipped. On other platforms the font is always
                // applied to both the panel and softkey.
                if (!Config.GetPlatformCE || !base.Font.Equals(value))
                {
                    base.Font = value;
                    softkey.Font = value;
                }
            }
        }

        public override void SetMenu()
        {
            softkey.Menu = skeyAllMenu;
            base.SetMenu();
        }
        

        public void CheckFormResize()
        {
            FormResize();
        }

        /// <summary>
        /// Occupies the strip below the client rectangle at full screen width. Example: a screen
        /// height of 600 with a client top of 0 and a client height of 540 gives a 60 px strip at y
        /// 540.
        /// </summary>
        private void FormResize()
        {
            ///////////////////////////////////////////////
            // Resize the form to the screen area below  //
            // the client rectangle.                     //
            ///////////////////////////////////////////////
            formHeight = DisplayScreen.ScreenSize.Height - DisplayScreen.ClientRectangle.Height - DisplayScreen.ClientRectangle.Top;

            this.Bounds = new System.Drawing.Rectangle(0, DisplayScreen.ScreenSize.Height - formHeight, DisplayScreen.ScreenSize.Width, formHeight);
            if (softkey != null)
            {
                softkey.Size = new System.Drawing.Size(DisplayScreen.ScreenSize.Width, formHeight);
            }
        }

        /// <summary>
        /// Used to perform event calls and other code used when the OnResize event is fired.
        /// </summary>
        /// <param name="e">OnResize event args.</param>
        protected override void OnResize(EventArgs e)
        {
            FormResize();
            base.OnResize(e);
        }

        /// <summary>
        /// Used to perform event calls and other code used when the OnLoad event is fired.
        /// </summary>
        /// <param name="e">OnLoad event args.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void softkey_KeyUp(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger) Config.Debug.Write("softkey_KeyUp " + this + " sender:" + sender);
            // Key-ups with Keys.None are not passed on; key-downs are always passed on.
            if (e.KeyCode != Keys.None) this.OnKeyUp(e);
        }

        private void softkey_KeyDown(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger) Config.Debug.Write("softkey_KeyDown " + this + " sender:" + sender);
            this.OnKeyDown(e);
        }
        
        /// <summary>
        /// Forwards key events from the host into softkey, the opposite direction to
        /// softkey_KeyDown and softkey_KeyUp.
        /// </summary>
        public void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger) Config.Debug.Write("OnKeyDownTwo " + this + " sender:" + sender);
            softkey.OnKeyDown(sender, e);
        }
        
        public void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger) Config.Debug.Write("OnKeyUpTwo " + this + " sender:" + sender);
            softkey.OnKeyUp(sender, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (Config.EnabledDebugger) Config.Debug.Write("OnKeyDownOne " + this);
            base.OnKeyDown(e);
        }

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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        #endregion

    }
}
