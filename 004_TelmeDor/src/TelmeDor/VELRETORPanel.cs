using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>Panel that draws its own border (plain, flat in BorderColor, sunken or 3D).</summary>
    public class VELRETORPanel : Panel
    {
        public enum tBorderStyle : int
        {
            Normal = 0,
            FixedSingle,
            FlatBorder,
            Fixed3D,
            SUNKEN
        }

        private tBorderStyle fBorderStyle = tBorderStyle.Normal;
        private Color fBorderColor = SystemColors.ControlDarkDark;

        public VELRETORPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public VELRETORPanel(System.ComponentModel.IContainer container) : this()
        {
            container.Add(this);
        }

        public new tBorderStyle BorderStyle
        {
            get { return fBorderStyle; }
            set { fBorderStyle = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return fBorderColor; }
            set { fBorderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            switch (fBorderStyle)
            {
                case tBorderStyle.FixedSingle:
                    ControlPaint.DrawBorder(e.Graphics, r, Color.Black, ButtonBorderStyle.Solid);
                    break;
                case tBorderStyle.FlatBorder:
                    ControlPaint.DrawBorder(e.Graphics, r, fBorderColor, ButtonBorderStyle.Solid);
                    break;
                case tBorderStyle.Fixed3D:
                    ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.Raised);
                    break;
                case tBorderStyle.SUNKEN:
                    ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.Sunken);
                    break;
            }
        }
    }
}
