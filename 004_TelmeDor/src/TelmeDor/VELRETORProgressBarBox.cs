using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// A small progress window for a long job run on the user interface thread. Show opens it,
    /// SetValue moves the bar (0..100), lets the window answer and returns true once the user has
    /// pressed Cancel; at 100 the window closes.
    /// </summary>
    public static class VELRETORProgressBarBox
    {
        private static Form fForm = null;
        private static ProgressBar fBar = null;
        private static bool fCancel = false;

        public static void Show(VELRETORFormBase owner, string text)
        {
            Rectangle rect = (owner != null) ? owner.Bounds : DisplayScreen.ClientRectangleMain;
            Show(rect, text);
        }

        public static void Show(Rectangle ownerRect, string text)
        {
            Close();
            fCancel = false;
            fForm = new Form();
            fForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            fForm.ControlBox = false;
            fForm.ShowInTaskbar = false;
            fForm.StartPosition = FormStartPosition.Manual;
            fForm.Text = text;
            fForm.ClientSize = new Size(360, 90);
            Label label = new Label();
            label.Text = text;
            label.Bounds = new Rectangle(10, 8, 340, 20);
            fBar = new ProgressBar();
            fBar.Minimum = 0;
            fBar.Maximum = 100;
            fBar.Bounds = new Rectangle(10, 30, 340, 20);
            Button cancel = new Button();
            cancel.Text = ResourceMessageBox.miCancel;
            cancel.Bounds = new Rectangle(270, 56, 80, 26);
            cancel.Click += delegate { fCancel = true; };
            fForm.Controls.Add(label);
            fForm.Controls.Add(fBar);
            fForm.Controls.Add(cancel);
            fForm.Location = new Point(ownerRect.X + (ownerRect.Width - fForm.Width) / 2, ownerRect.Y + (ownerRect.Height - fForm.Height) / 2);
            fForm.Show();
            Application.DoEvents();
        }

        /// <summary>True when the user cancelled the job.</summary>
        public static bool SetValue(int value)
        {
            if (fForm == null) return fCancel;
            fBar.Value = Math.Max(0, Math.Min(100, value));
            Application.DoEvents();
            bool cancel = fCancel;
            if (value >= 100 || cancel) Close();
            return cancel;
        }

        private static void Close()
        {
            if (fForm != null)
            {
                fForm.Close();
                fForm.Dispose();
                fForm = null;
                fBar = null;
            }
        }
    }
}
