/*
 * Shows a modal VELRETORMessageForm and remembers its window handle while it is open, so that a
 * later Close call can send WM_CLOSE to it and dismiss it from code. Boxes shown with a channel
 * index keep their handle in a per-channel slot. Boxes shown without one share a single slot. The
 * public Show overloads fill in the defaults (OK button, Exclamation icon, Button1) and a
 * placement rectangle, then all call the private Show. Close only has an effect while that Show is
 * blocked in ShowDialog, because the slot is set back to zero once the dialog returns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TelmeDor
{
    public class VELRETORMessageBox
    {
        /// <summary>
        /// Handle of the box shown without a channel index, or with one outside the array. It is
        /// zero when no such box is open. If a second box is shown into this slot, it overwrites
        /// the handle, and the slot is set to zero as soon as either box returns.
        /// </summary>
        private static IntPtr mbWnd;
        /// <summary>
        /// One handle slot per index. The private Show accepts indexes 0 to NumberOfChannels.
        /// Close(int) only reaches 0 to NumberOfChannels - 1 and sends higher indexes to mbWnd.
        /// </summary>
        private static IntPtr[] mbWndArr;
        static VELRETORMessageBox()
        {
            mbWnd = IntPtr.Zero;
            mbWndArr = new IntPtr[Config.NumberOfChannels + 1];//1 additional element in array is used for initializing mainforms NCTMBox
            for (int i = 0; i < mbWndArr.Length; i++)
            {
                mbWndArr[i] = IntPtr.Zero;
            }
        }

        public static VELRETORDialogResult Show(string text)
        {
            // Caption is null and no owner is given, so the box is placed on the main screen's
            // client rectangle.
            return Show(null, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, DisplayScreen.ClientRectangleMain);
        }

        public static VELRETORDialogResult Show(Rectangle ownerRect, string text)
        {
            return Show(null, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, ownerRect);
        }

        public static VELRETORDialogResult Show(Control owner, string text)
        {
            // A null owner falls back to the main screen rectangle. Otherwise owner.Bounds is
            // used, and the private Show converts it to screen position.
            if (owner == null) return Show(null, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, DisplayScreen.ClientRectangleMain);
            return Show(owner, -1, text, null, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, owner.Bounds);
        }

        public static VELRETORDialogResult Show(Control owner, string text, string caption)
        {
            if (owner == null) return Show(null, -1, text, caption, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, DisplayScreen.ClientRectangleMain);
            return Show(owner, -1, text, caption, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, owner.Bounds);
        }

        public static VELRETORDialogResult Show(Rectangle ownerRect, string text, string caption, VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton)
        {
            return Show(null, -1, text, caption, buttons, icon, defaultButton, ownerRect);
        }

        public static VELRETORDialogResult Show(Control owner, string text, string caption, VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton)
        {
            if (owner == null) return Show(null, -1, text, caption, buttons, icon, defaultButton, DisplayScreen.ClientRectangleMain);
            return Show(owner, -1, text, caption, buttons, icon, defaultButton, owner.Bounds);
        }

        public static VELRETORDialogResult Show(Control owner, string text, string caption, VELRETORMessageBoxButtons buttons)
        {
            if (owner == null) return Show(null, -1, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, DisplayScreen.ClientRectangleMain);
            return Show(owner, -1, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, owner.Bounds);
        }

        /// <summary>
        /// The only public overload that passes a channel index, which makes the box closable
        /// through Close(chInd).
        /// </summary>
        public static VELRETORDialogResult Show(Control owner, int chInd, string text, string caption, VELRETORMessageBoxButtons buttons)
        {
            if (owner == null) return Show(null, chInd, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, DisplayScreen.ClientRectangleMain);
            return Show(owner, chInd, text, caption, buttons, VELRETORMessageBoxIcon.Exclamation, VELRETORMessageBoxDefaultButton.Button1, owner.Bounds);
        }

        /// <summary>
        /// Works out the placement rectangle, shows the form modally with its handle recorded, then
        /// clears the handle and returns the form's result.
        /// </summary>
        private static VELRETORDialogResult Show(Control owner, int arrInd, string text, string caption, VELRETORMessageBoxButtons buttons, VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton, Rectangle ownerRect)
        {
            // For a child control, Bounds is relative to its parent, so the outermost ancestor's
            // Left/Top is added. Example: bounds at (10,20) inside a form at (100,50) give
            // (110,70). Intermediate containers' offsets are not added.
            if(owner != null && !(owner is VELRETORFormBase))
            {
                if(owner != null && owner.Parent != null)
                {
                    Control ct = owner.Parent;
                    while(ct.Parent != null)
                    {
                        ct = ct.Parent;
                    }
                    ownerRect.Location = new Point(ownerRect.Location.X + ct.Left, ownerRect.Location.Y + ct.Top);
                }
            }
            else
            {
                // A minimized owner form cannot usefully anchor the box. The box moves to the main
                // form's last location, or to (0,0) if there is no main form, and is shown without
                // an owner.
                if (owner is VELRETORFormBase || (owner is Form))
                {
                    if (((Form)owner).WindowState == FormWindowState.Minimized)
                    {
                        ownerRect = DisplayScreen.ClientRectangleMain;
                        if (Config.MainForm != null) ownerRect.Location = Config.MainForm.GetLastLocation;
                        else ownerRect.Location = new Point(0,0);
                        owner = null;
                    }
                }

            }
            VELRETORMessageForm lForm = new VELRETORMessageForm(text, caption, buttons, icon, defaultButton, owner, ownerRect);
            // Indexes past the array fall back to the shared slot.
            if (arrInd >= mbWndArr.Length) arrInd = -1;
            // Reading Handle here makes the window handle available before the blocking ShowDialog
            // call, so Close can reach the box while it is open.
            if (arrInd < 0) mbWnd = lForm.Handle;
            else mbWndArr[arrInd] = lForm.Handle;
            // Cancel is returned if the form gives no other result.
            VELRETORDialogResult result = VELRETORDialogResult.Cancel;
            // Blocks until the form closes, either by the user or by a WM_CLOSE sent from Close.
            lForm.ShowDialog();
            if (arrInd < 0) mbWnd = IntPtr.Zero;
            else mbWndArr[arrInd] = IntPtr.Zero;
            if (lForm != null)
            {
                result = lForm.GetDialogResult;
            }
            lForm.Dispose();
            return result;
        }

        /// <summary>
        /// Closes only the box in the shared slot. Per-channel boxes are left open.
        /// </summary>
        public static void Close()
        {
            if (mbWnd != IntPtr.Zero)
            {
                WinCEAPI.SendMessage(mbWnd, WinCEAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }
        public static void Close(int chInd)
        {
            // Indexes at or above the channel count, and any negative index, close the shared-slot
            // box instead of a channel box.
            if (chInd >= Config.NumberOfChannels) chInd = -1;
            if (chInd >= 0)
            {
                if (mbWndArr[chInd] != IntPtr.Zero)
                {
                    WinCEAPI.SendMessage(mbWndArr[chInd], WinCEAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            }
            else
            {
                if (mbWnd != IntPtr.Zero)
                {
                    WinCEAPI.SendMessage(mbWnd, WinCEAPI.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            }
        }
    }
}
