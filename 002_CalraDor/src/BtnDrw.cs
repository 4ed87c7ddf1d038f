/*
 * Draws a lightweight button that is not a control. The owner keeps a BtnDrw per button, sets its
 * bounds, colours, text, image and the Enabled and Down flags, tests clicks with Contains, and
 * calls Draw with its own Graphics. Draw renders into an off-screen bitmap the size of the bounds
 * in the order background, image, text, frame, then copies that bitmap to the bounds' top-left
 * corner. The text brush and border pen are shared fields that Draw and DrawFrame recolour on each
 * call, so DrawText relies on Draw having set the brush first. DisposeContols disposes and nulls
 * the font, format, brush and pen, so Draw must not be called after it.
 */
using System.Drawing;
using TelmeDor;

namespace CalraDor
{
	public class BtnDrw
	{
		/// <summary>
		/// Position and size in the owner's coordinates. The Bounds, Width and Height setters keep
		/// width and height at 10 or more, while Left and Top are stored unchecked.
		/// </summary>
		protected Rectangle fBounds;
		protected Pen fBorderPen = new Pen(Color.Gray);
		protected SolidBrush fTextBrush = new SolidBrush(Color.White);
		public Image ButtonImage;
		public Font TextFont = new Font(Config.FontNameForm, 12, FontStyle.Bold);
		public StringFormat TextAlignment = new StringFormat();
		public Color ForeColor = SystemColors.GrayText;
		public Color BackColor = SystemColors.ControlLight;
		public Color BorderColor = SystemColors.ControlLight;
		public Color SelectedForeColor = SystemColors.HighlightText;
		public Color SelectedBackColor = SystemColors.Highlight;
		public Color InactiveForeColor = SystemColors.GrayText;
		public Color InactiveBackColor = SystemColors.ControlLight;
		public Color InactiveBorderColor = SystemColors.ControlLight;
		public string Text = string.Empty;
		public bool Enabled = true;
		public bool Down;
		/// <summary>
		/// Centres text both ways inside the full button rectangle, which DrawText passes as the
		/// layout box.
		/// </summary>
		public BtnDrw()
		{
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
		}
		/// <summary>
		/// Each field is set to null after it is disposed, so a repeated call passes the null
		/// checks and skips the Dispose calls.
		/// </summary>
		internal void DisposeContols()
		{
			this.ButtonImage = null;
			this.Text = string.Empty;
			if (this.TextAlignment != null) {
				this.TextAlignment.Dispose();
			}
			this.TextAlignment = null;
			if (this.TextFont != null) {
				this.TextFont.Dispose();
			}
			this.TextFont = null;
			if (this.fTextBrush != null) {
				this.fTextBrush.Dispose();
			}
			this.fTextBrush = null;
			if (this.fBorderPen != null) {
				this.fBorderPen.Dispose();
			}
			this.fBorderPen = null;
			this.Text = null;
		}
		public Rectangle Bounds {
			get {
				return this.fBounds;
			}
			set {
				this.fBounds.X = value.X;
				this.fBounds.Y = value.Y;
				// Example: a requested width of 4 is stored as 10, the same floor the Width and
				// Height setters apply.
				if (value.Width < 10) {
					this.fBounds.Width = 10;
				} else {
					this.fBounds.Width = value.Width;
				}
				if (value.Height < 10) {
					this.fBounds.Height = 10;
				} else {
					this.fBounds.Height = value.Height;
				}
			}
		}
		public int Left {
			get {
				return this.fBounds.X;
			}
			set {
				this.fBounds.X = value;
			}
		}
		public int Top {
			get {
				return this.fBounds.Y;
			}
			set {
				this.fBounds.Y = value;
			}
		}
		public int Width {
			get {
				return this.fBounds.Width;
			}
			set {
				if (value > 10)
					this.fBounds.Width = value;
				else
					this.fBounds.Width = 10;
			}
		}
		public int Height {
			get {
				return this.fBounds.Height;
			}
			set {
				if (value > 10)
					this.fBounds.Height = value;
				else
					this.fBounds.Height = 10;
			}
		}
		public void SetColors(Color Select, Color SelectBack, Color Fore, Color Back, Color Border, Color InactiveFore, Color InactiveBack, Color InactiveBorder)
		{
			this.SelectedForeColor = Select;
			this.SelectedBackColor = SelectBack;
			this.ForeColor = Fore;
			this.BackColor = Back;
			this.BorderColor = Border;
			this.InactiveForeColor = InactiveFore;
			this.InactiveBackColor = InactiveBack;
			this.InactiveBorderColor = InactiveBorder;
		}
		/// <summary>
		/// Rectangle.Contains counts the left and top edges as inside and X + Width, Y + Height as
		/// outside.
		/// </summary>
		public bool Contains(int X, int Y)
		{
			if (this.fBounds.Contains(X, Y)) {
				return true;
			} else {
				return false;
			}
		}
		public virtual void Draw(Graphics Gr)
		{
			// The buffer matches the bounds size, so everything below draws in button-local
			// coordinates starting at 0,0.
			Bitmap bmpBuffer = new Bitmap(this.fBounds.Width, this.fBounds.Height);
			Graphics graphicsBuffer = Graphics.FromImage(bmpBuffer);
			Color clr;
			if (this.Enabled) {
				graphicsBuffer.Clear(this.BackColor);
				clr = this.BorderColor;
				// Down picks the selected colours only while enabled. A disabled button ignores
				// Down for colours but still uses it for the frame shading and for the image and
				// text offsets.
				if (this.Down) {
					this.fTextBrush.Color = this.SelectedForeColor;
					graphicsBuffer.Clear(this.SelectedBackColor);
				} else {
					this.fTextBrush.Color = this.ForeColor;
					graphicsBuffer.Clear(this.BackColor);
				}
			} else {
				graphicsBuffer.Clear(this.InactiveBackColor);
				clr = this.InactiveBorderColor;
				this.fTextBrush.Color = this.InactiveForeColor;
			}
			if (this.ButtonImage != null) {
				this.DrawImage(graphicsBuffer);
			}
			if ((this.Text != null) & (this.Text != string.Empty)) {
				this.DrawText(graphicsBuffer);
			}
			// Shades come from the border colour by integer scaling: for RGB 200,200,200, 7/8
			// gives 175 and 5/8 gives 125. Pressed puts the 5/8 shade on the inner top-left and
			// the unchanged colour on the outer bottom-right. Released puts the unchanged colour
			// on the inner top-left and the 5/8 shade on the outer bottom-right.
			if (this.Down) {
				this.DrawFrame(graphicsBuffer, Color.FromArgb(clr.R * 0x7 / 8, clr.G * 0x7 / 8, clr.B * 0x7 / 8), Color.FromArgb(clr.R * 0x5 / 8, clr.G * 0x5 / 8, clr.B * 0x5 / 8), Color.FromArgb(clr.R * 0x7 / 8, clr.G * 0x7 / 8, clr.B * 0x7 / 8), clr);
			} else {
				this.DrawFrame(graphicsBuffer, Color.FromArgb(clr.R * 0x7 / 8, clr.G * 0x7 / 8, clr.B * 0x7 / 8), clr, Color.FromArgb(clr.R * 0x7 / 8, clr.G * 0x7 / 8, clr.B * 0x7 / 8), Color.FromArgb(clr.R * 0x5 / 8, clr.G * 0x5 / 8, clr.B * 0x5 / 8));
			}
			Gr.DrawImage(bmpBuffer, fBounds.X, fBounds.Y);
			graphicsBuffer.Dispose();
			bmpBuffer.Dispose();
		}
		/// <summary>
		/// Draws two nested one-pixel frames: c1 on the outer top and left edges, c4 on the outer
		/// bottom and right, and c2 and c3 on the same sides one pixel in. Width and Height equal
		/// the buffer size here. Nothing is drawn unless Display.CurrentStyle.StyleFlat is 0.
		/// </summary>
		protected virtual void DrawFrame(Graphics graphicsBuffer, Color c1, Color c2, Color c3, Color c4)
		{
			if (Display.CurrentStyle.StyleFlat == 0) {
				this.fBorderPen.Width = 1f;
				this.fBorderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				this.fBorderPen.Color = c1;
				graphicsBuffer.DrawLine(this.fBorderPen, 0, 0, (Width - 1), 0);
				graphicsBuffer.DrawLine(this.fBorderPen, 0, 0, 0, (Height - 1));
				this.fBorderPen.Color = c4;
				graphicsBuffer.DrawLine(this.fBorderPen, 1, (Height - 1), (Width - 1), (Height - 1));
				graphicsBuffer.DrawLine(this.fBorderPen, (Width - 1), (Height - 1), (Width - 1), 1);
				this.fBorderPen.Color = c2;
				graphicsBuffer.DrawLine(this.fBorderPen, 1, 1, (Width - 2), 1);
				graphicsBuffer.DrawLine(this.fBorderPen, 1, 1, 1, (Height - 2));
				this.fBorderPen.Color = c3;
				graphicsBuffer.DrawLine(this.fBorderPen, 2, (Height - 2), (Width - 2), (Height - 2));
				graphicsBuffer.DrawLine(this.fBorderPen, (Width - 2), (Height - 2), (Width - 2), 2);
			}
		}
		protected virtual void DrawImage(Graphics gr)
		{
			int Offset;
			if (this.Down) {
				Offset = 2;
			} else {
				Offset = 1;
			}
			// The whole image is stretched into the area inside the frame, moved one pixel right
			// and down while Down, matching the one-pixel text shift in DrawText.
			gr.DrawImage(this.ButtonImage, new Rectangle(Offset, Offset, (fBounds.Width - 3), (fBounds.Height - 3)), new Rectangle(0, 0, ButtonImage.Width, ButtonImage.Height), GraphicsUnit.Pixel);
		}
		protected virtual void DrawText(Graphics gr)
		{
			if (Down) {
				gr.DrawString(Text, TextFont, fTextBrush, new Rectangle(1, 1, fBounds.Width, fBounds.Height), TextAlignment);
			} else {
				gr.DrawString(Text, TextFont, fTextBrush, new Rectangle(0, 0, fBounds.Width, fBounds.Height), TextAlignment);
			}
		}
	}
}
