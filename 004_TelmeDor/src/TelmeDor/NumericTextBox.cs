using System;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Text box of the HMI forms. The flags tell the touch keypad which keys it offers for this
    /// box: all keys (AllEnabled), the decimal point, the minus sign, the increment keys and '#'.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public bool AllEnabled = false;
        public bool VisibleDecimal = false;
        public bool VisibleNegative = false;
        public bool VisibleIncrement = false;
        public bool VisibleHashMark = false;

        /// <summary>A pan over the box is not handled here; the form passes it on (type 0xff = last step).</summary>
        public void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
        }
    }
}
