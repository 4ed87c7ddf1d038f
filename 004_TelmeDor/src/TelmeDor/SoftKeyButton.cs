using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// A soft key of the SoftKey bar: a VELRETORButton that also shows its function key name
    /// (FNumber, e.g. "F1") in a corner, offset by HorizontalOffset/VerticalOffset, and marks an
    /// operation key (OperationIs).
    /// </summary>
    public class SoftKeyButton : VELRETORButton
    {
        private string fFNumber = "";
        private bool fOperationIs = false;
        private int fHorizontalOffset = 0;
        private int fVerticalOffset = 0;

        public string FNumber
        {
            get { return fFNumber; }
            set { fFNumber = value; Invalidate(); }
        }

        public bool OperationIs
        {
            get { return fOperationIs; }
            set { fOperationIs = value; Invalidate(); }
        }

        public int HorizontalOffset
        {
            get { return fHorizontalOffset; }
            set { fHorizontalOffset = value; Invalidate(); }
        }

        public int VerticalOffset
        {
            get { return fVerticalOffset; }
            set { fVerticalOffset = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(fFNumber))
            {
                using (Font small = new Font(Font.FontFamily, Math.Max(6f, Font.Size * 0.6f), fOperationIs ? FontStyle.Bold : FontStyle.Regular))
                {
                    using (SolidBrush brush = new SolidBrush(ForeColor))
                        e.Graphics.DrawString(fFNumber, small, brush, 2 + fHorizontalOffset, 2 + fVerticalOffset);
                }
            }
        }
    }
}
