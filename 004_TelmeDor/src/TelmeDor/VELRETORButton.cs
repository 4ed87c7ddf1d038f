using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Drawn push button of the HMI: border style, colours, an optional glyph image (or one of
    /// two halves of it), and a state that can stay down (EnableStay) like a switch.
    /// </summary>
    public class VELRETORButton : Control
    {
        public enum tBorderStyle : int
        {
            Normal = 0,
            Flat,
            Flat_NotAnimated,
            Solid,
            Once,
            Double,
            Sunken,
            RaisedOuter,
            Rounded,
            BallRise,
            DropShadow,
            Faltet,
            Fixed3DMedium,
            _3DLOW,
            All
        }

        public enum tButtonState : int
        {
            Normal = 0,
            normal = Normal,
            Standard = Normal,
            Up = Normal,
            Release = Normal,
            Released = Normal,
            Down,
            Pressed,
            Switched,
            StayDown,
            StayUp,
            Flat,
            MenuButton
        }

        private tBorderStyle fBorderStyle = tBorderStyle.Normal;
        private tButtonState fButtonState = tButtonState.Normal;
        private Color fBorderColor = SystemColors.ControlDarkDark;
        private Color fSelectedColor = SystemColors.Highlight;
        private Image fGlyphImage = null;
        private bool fMouseDown = false;

        public bool CaptureFocus = true;
        public bool EnableBeepByDown = true;
        public bool EnableStay = false;
        public bool ImageChangeClick = false;
        public bool ImageChecked = false;
        public bool ImageZoomFit = false;
        public bool BorderRounded = false;
        public bool InactivVisible = false;

        public VELRETORButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = VELRETORColors.ButtonBackColor;
            ForeColor = VELRETORColors.ButtonForeColor;
        }

        // A button's size where the designer sets none.
        protected override Size DefaultSize
        {
            get { return new Size(75, 23); }
        }

        public tBorderStyle BorderStyle
        {
            get { return fBorderStyle; }
            set { fBorderStyle = value; Invalidate(); }
        }

        public tButtonState ButtonState
        {
            get { return fButtonState; }
            set { fButtonState = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return fBorderColor; }
            set { fBorderColor = value; Invalidate(); }
        }

        public Color SelectedColor
        {
            get { return fSelectedColor; }
            set { fSelectedColor = value; Invalidate(); }
        }

        public Image GlyphImage
        {
            get { return fGlyphImage; }
            set { fGlyphImage = value; Invalidate(); }
        }

        private bool fImageFromTwoBitmap = false;
        /// <summary>The glyph holds two images side by side: the left one up, the right one down.</summary>
        public bool ImageFromTwoBitmap
        {
            get { return fImageFromTwoBitmap; }
            set { fImageFromTwoBitmap = value; Invalidate(); }
        }

        private bool fImageMiddle = false;
        public bool ImageMiddle
        {
            get { return fImageMiddle; }
            set { fImageMiddle = value; Invalidate(); }
        }

        private bool fImageNextText = false;
        public bool ImageNextText
        {
            get { return fImageNextText; }
            set { fImageNextText = value; Invalidate(); }
        }

        private bool fImageTransparent = false;
        public bool ImageTransparent
        {
            get { return fImageTransparent; }
            set { fImageTransparent = value; Invalidate(); }
        }

        private bool fMultiline = false;
        public bool Multiline
        {
            get { return fMultiline; }
            set { fMultiline = value; Invalidate(); }
        }

        private bool fVisibleFocus = false;
        public bool VisibleFocus
        {
            get { return fVisibleFocus; }
            set { fVisibleFocus = value; Invalidate(); }
        }

        private bool fInactiv = false;
        /// <summary>An inactive button takes no clicks; it is drawn greyed when InactivVisible is set.</summary>
        public bool Inactiv
        {
            get { return fInactiv; }
            set { fInactiv = value; Invalidate(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        private Color fSelectedTextColor = Color.Empty;

        /// <summary>Back, text and border colour, and the back colour of the pressed button.</summary>
        public void SetColors(Color back, Color fore, Color border, Color selected)
        {
            base.BackColor = back;
            base.ForeColor = fore;
            fBorderColor = border;
            fSelectedColor = selected;
            Invalidate();
        }

        /// <summary>As above, with the text colour (selectedText) and back colour (selectedBack) of the pressed button.</summary>
        public void SetColors(Color back, Color fore, Color border, Color selectedText, Color selectedBack)
        {
            fSelectedTextColor = selectedText;
            SetColors(back, fore, border, selectedBack);
        }

        protected bool IsDown
        {
            get { return fMouseDown || fButtonState == tButtonState.Pressed || fButtonState == tButtonState.Switched || fButtonState == tButtonState.StayDown; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (fInactiv) return;
            if (e.Button == MouseButtons.Left)
            {
                fMouseDown = true;
                if (CaptureFocus && CanFocus) Focus();
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (fInactiv) return;
            if (fMouseDown)
            {
                fMouseDown = false;
                if (ImageChangeClick && ClientRectangle.Contains(e.Location))
                    ImageChecked = !ImageChecked;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (fInactiv) return;
            // A button that may stay switches between Switched and Normal before the handlers run.
            if (EnableStay)
                fButtonState = (fButtonState == tButtonState.Switched) ? tButtonState.Normal : tButtonState.Switched;
            base.OnClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!fInactiv && (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space))
                OnClick(EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected virtual void DrawBorder(Graphics g, Rectangle r, bool down)
        {
            switch (fBorderStyle)
            {
                case tBorderStyle.Flat:
                case tBorderStyle.Flat_NotAnimated:
                case tBorderStyle.Solid:
                case tBorderStyle.Once:
                    using (Pen p = new Pen(fBorderColor))
                        g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                    break;
                case tBorderStyle.Double:
                    using (Pen p = new Pen(fBorderColor))
                    {
                        g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                        g.DrawRectangle(p, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
                    }
                    break;
                case tBorderStyle.Sunken:
                    ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
                    break;
                default:
                    ControlPaint.DrawBorder3D(g, r, down ? Border3DStyle.Sunken : Border3DStyle.Raised);
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            bool down = IsDown;
            bool greyed = !Enabled || (fInactiv && InactivVisible);
            Color back = down ? fSelectedColor : BackColor;
            using (SolidBrush b = new SolidBrush(back))
                g.FillRectangle(b, r);

            Rectangle textRect = Rectangle.Inflate(r, -3, -3);
            if (fGlyphImage != null)
            {
                Rectangle src = new Rectangle(0, 0, fGlyphImage.Width, fGlyphImage.Height);
                if (fImageFromTwoBitmap)
                {
                    src.Width = fGlyphImage.Width / 2;
                    if (down || ImageChecked) src.X = src.Width;
                }
                Size size = src.Size;
                if (ImageZoomFit && size.Width > 0 && size.Height > 0)
                {
                    float scale = Math.Min((float)textRect.Width / size.Width, (float)textRect.Height / size.Height);
                    size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
                }
                Rectangle dest;
                if (fImageNextText && Text.Length > 0)
                {
                    dest = new Rectangle(textRect.X, textRect.Y + (textRect.Height - size.Height) / 2, size.Width, size.Height);
                    textRect = new Rectangle(dest.Right + 2, textRect.Y, Math.Max(0, textRect.Right - dest.Right - 2), textRect.Height);
                }
                else
                {
                    int y = (fImageMiddle || Text.Length == 0) ? textRect.Y + (textRect.Height - size.Height) / 2 : textRect.Y;
                    dest = new Rectangle(textRect.X + (textRect.Width - size.Width) / 2, y, size.Width, size.Height);
                }
                if (fImageTransparent && fGlyphImage is Bitmap)
                {
                    using (System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes())
                    {
                        Color key = ((Bitmap)fGlyphImage).GetPixel(src.X, src.Y);
                        attr.SetColorKey(key, key);
                        g.DrawImage(fGlyphImage, dest, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, attr);
                    }
                }
                else
                    g.DrawImage(fGlyphImage, dest, src, GraphicsUnit.Pixel);
            }

            if (Text.Length > 0)
            {
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = (fGlyphImage != null && !fImageNextText && !fImageMiddle) ? StringAlignment.Far : StringAlignment.Center;
                    if (!fMultiline) sf.FormatFlags |= StringFormatFlags.NoWrap;
                    Color textColor = (down && !fSelectedTextColor.IsEmpty) ? fSelectedTextColor : ForeColor;
                    using (SolidBrush brush = new SolidBrush(greyed ? SystemColors.GrayText : textColor))
                        g.DrawString(Text, Font, brush, textRect, sf);
                }
            }

            DrawBorder(g, r, down);
            if (fVisibleFocus && Focused)
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(r, -4, -4));
        }
    }
}
