using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Shows a glyph image (scaled to fit) and its text. With ImageFromTwoBitmap the glyph holds
    /// two images side by side and ImageFirstPart picks the left one.
    /// </summary>
    public class ImageControl : Control
    {
        private Image fGlyphImage = null;
        private bool fImageFromTwoBitmap = false;
        private bool fImageFirstPart = true;
        private TextAlignH fTextAlignVert = TextAlignH.Center;

        public ImageControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Image GlyphImage
        {
            get { return fGlyphImage; }
            set { fGlyphImage = value; Invalidate(); }
        }

        public bool ImageFromTwoBitmap
        {
            get { return fImageFromTwoBitmap; }
            set { fImageFromTwoBitmap = value; Invalidate(); }
        }

        public bool ImageFirstPart
        {
            get { return fImageFirstPart; }
            set { fImageFirstPart = value; Invalidate(); }
        }

        /// <summary>Where the image and text stand across the control.</summary>
        public TextAlignH TextAlignVert
        {
            get { return fTextAlignVert; }
            set { fTextAlignVert = value; Invalidate(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            int x = r.X;
            if (fGlyphImage != null && r.Width > 0 && r.Height > 0)
            {
                Rectangle src = new Rectangle(0, 0, fGlyphImage.Width, fGlyphImage.Height);
                if (fImageFromTwoBitmap)
                {
                    src.Width = fGlyphImage.Width / 2;
                    if (!fImageFirstPart) src.X = src.Width;
                }
                float scale = Math.Min((float)r.Width / Math.Max(1, src.Width), (float)r.Height / Math.Max(1, src.Height));
                Size size = new Size((int)(src.Width * scale), (int)(src.Height * scale));
                if (fTextAlignVert == TextAlignH.Center && Text.Length == 0) x = r.X + (r.Width - size.Width) / 2;
                else if (fTextAlignVert == TextAlignH.Right) x = r.Right - size.Width;
                Rectangle dest = new Rectangle(x, r.Y + (r.Height - size.Height) / 2, size.Width, size.Height);
                e.Graphics.DrawImage(fGlyphImage, dest, src, GraphicsUnit.Pixel);
                x = dest.Right + 2;
            }
            if (Text.Length > 0)
            {
                Rectangle textRect = new Rectangle(x, r.Y, Math.Max(0, r.Right - x), r.Height);
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = (fTextAlignVert == TextAlignH.Center) ? StringAlignment.Center : (fTextAlignVert == TextAlignH.Right) ? StringAlignment.Far : StringAlignment.Near;
                    e.Graphics.DrawString(Text, Font, brush, textRect, sf);
                }
            }
        }
    }
}
