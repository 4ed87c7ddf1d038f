using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
	/// <summary>
	/// Base button control of the touch forms: it paints itself into an offscreen bitmap the size
	/// of the control (Draw, DrawImage, DrawImageSecond, DrawText, DrawFrame work in local
	/// coordinates from 0,0), looks pressed while the mouse is down or while StayDown is set, and
	/// uses the inactive colors while disabled. BtnIcon, BtnOnOff and BtnEnDis override the parts.
	/// </summary>
	public class Btn : Control
	{
		public enum tBorderStyle
		{
			Normal,
			Double,
			FixedSingle
		}

		#region Fields
		protected Image fButtonImage;
		protected Image fButtonSecImage;
		protected Size fButtonSize;
		protected bool fStayDown;
		protected bool down;
		protected tBorderStyle fBorderStyle = tBorderStyle.Normal;
		protected bool fBorderRounded;
		protected bool fImageFit;
		protected bool fTransparentImage;
		protected SolidBrush fTextBrush = new SolidBrush(Color.White);
		protected Pen fBorderPen = new Pen(Color.Gray);
		protected ImageAttributes imageAttrB;
		protected ImageAttributes imageAttrBhalf;
		protected ImageAttributes imageAttrBS;
		public StringFormat TextAlignment = new StringFormat();
		public bool Center;
		public int IndexItemNr = -1;
		private Color fSelectedForeColor = SystemColors.HighlightText;
		private Color fSelectedBackColor = SystemColors.Highlight;
		private Color fBorderColor = SystemColors.ControlLight;
		private Color fInactiveForeColor = SystemColors.GrayText;
		private Color fInactiveBackColor = SystemColors.ControlLight;
		private Color fInactiveBorderColor = SystemColors.ControlLight;
		#endregion

		#region Constructors
		public Btn()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
		}
		public Btn(IContainer container) : this()
		{
			container.Add(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// With TransparentImage the top-left pixel of the image (and of its right half) is the
		/// transparent color.
		/// </summary>
		public Image ButtonImage {
			get {
				return this.fButtonImage;
			}
			set {
				this.fButtonImage = value;
				if (value != null) {
					this.fButtonSize = value.Size;
				} else {
					this.fButtonSize = Size.Empty;
				}
				this.SetImageAttributes();
				this.Invalidate();
			}
		}
		public Image ButtonSecondImage {
			get {
				return this.fButtonSecImage;
			}
			set {
				this.fButtonSecImage = value;
				this.SetImageAttributes();
				this.Invalidate();
			}
		}
		public bool TransparentImage {
			get {
				return this.fTransparentImage;
			}
			set {
				this.fTransparentImage = value;
				this.SetImageAttributes();
				this.Invalidate();
			}
		}
		/// <summary>
		/// A button that stays down is drawn pressed until StayDown is cleared.
		/// </summary>
		public bool StayDown {
			get {
				return this.fStayDown;
			}
			set {
				if (this.fStayDown != value) {
					this.fStayDown = value;
					this.Invalidate();
				}
			}
		}
		public new tBorderStyle BorderStyle {
			get {
				return this.fBorderStyle;
			}
			set {
				this.fBorderStyle = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// The four corner pixels take the parent's back color.
		/// </summary>
		public bool BorderRounded {
			get {
				return this.fBorderRounded;
			}
			set {
				this.fBorderRounded = value;
				this.Invalidate();
			}
		}
		public Color SelectedForeColor {
			get {
				return this.fSelectedForeColor;
			}
			set {
				this.fSelectedForeColor = value;
				this.Invalidate();
			}
		}
		public Color SelectedBackColor {
			get {
				return this.fSelectedBackColor;
			}
			set {
				this.fSelectedBackColor = value;
				this.Invalidate();
			}
		}
		public Color BorderColor {
			get {
				return this.fBorderColor;
			}
			set {
				this.fBorderColor = value;
				this.Invalidate();
			}
		}
		public Color InactiveForeColor {
			get {
				return this.fInactiveForeColor;
			}
			set {
				this.fInactiveForeColor = value;
				this.InactiveColorChanged();
			}
		}
		public Color InactiveBackColor {
			get {
				return this.fInactiveBackColor;
			}
			set {
				this.fInactiveBackColor = value;
				this.InactiveColorChanged();
			}
		}
		public Color InactiveBorderColor {
			get {
				return this.fInactiveBorderColor;
			}
			set {
				this.fInactiveBorderColor = value;
				this.InactiveColorChanged();
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Same order as BtnDrw.SetColors: selected fore/back, fore, back, border, then the three
		/// inactive colors.
		/// </summary>
		public void SetColors(Color Select, Color SelectBack, Color Fore, Color Back, Color Border, Color InactiveFore, Color InactiveBack, Color InactiveBorder)
		{
			this.fSelectedForeColor = Select;
			this.fSelectedBackColor = SelectBack;
			this.ForeColor = Fore;
			this.BackColor = Back;
			this.fBorderColor = Border;
			this.fInactiveForeColor = InactiveFore;
			this.fInactiveBackColor = InactiveBack;
			this.fInactiveBorderColor = InactiveBorder;
			this.InactiveColorChanged();
		}
		private void SetImageAttributes()
		{
			this.imageAttrB = null;
			this.imageAttrBhalf = null;
			this.imageAttrBS = null;
			if (!this.fTransparentImage) {
				return;
			}
			if (this.fButtonImage != null) {
				Bitmap bmp = new Bitmap(this.fButtonImage);
				this.imageAttrB = new ImageAttributes();
				Color key = bmp.GetPixel(0, 0);
				this.imageAttrB.SetColorKey(key, key);
				this.imageAttrBhalf = new ImageAttributes();
				key = bmp.GetPixel(bmp.Width / 2, 0);
				this.imageAttrBhalf.SetColorKey(key, key);
				bmp.Dispose();
			}
			if (this.fButtonSecImage != null) {
				Bitmap bmp = new Bitmap(this.fButtonSecImage);
				this.imageAttrBS = new ImageAttributes();
				Color key = bmp.GetPixel(0, 0);
				this.imageAttrBS.SetColorKey(key, key);
				bmp.Dispose();
			}
		}
		protected virtual void InactiveColorChanged()
		{
			this.Invalidate();
		}
		protected override void OnTextChanged(System.EventArgs e)
		{
			this.Invalidate();
			base.OnTextChanged(e);
		}
		protected override void OnEnabledChanged(System.EventArgs e)
		{
			this.Invalidate();
			base.OnEnabledChanged(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) {
				this.down = true;
				this.Invalidate();
			}
			base.OnMouseDown(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.down) {
				this.down = false;
				this.Invalidate();
			}
			base.OnMouseUp(e);
		}
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.Width <= 0 || this.Height <= 0) {
				return;
			}
			Bitmap bmpBuffer = new Bitmap(this.Width, this.Height);
			Graphics graphicsBuffer = Graphics.FromImage(bmpBuffer);
			this.Draw(graphicsBuffer);
			e.Graphics.DrawImage(bmpBuffer, 0, 0);
			graphicsBuffer.Dispose();
			bmpBuffer.Dispose();
			base.OnPaint(e);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				this.fTextBrush.Dispose();
				this.fBorderPen.Dispose();
				this.TextAlignment.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region "draw"
		protected virtual void Draw(Graphics graphicsBuffer)
		{
			if (this.Enabled) {
				if (this.down || this.fStayDown) {
					this.fTextBrush.Color = this.SelectedForeColor;
					graphicsBuffer.Clear(this.SelectedBackColor);
				} else {
					this.fTextBrush.Color = this.ForeColor;
					graphicsBuffer.Clear(this.BackColor);
				}
			} else {
				graphicsBuffer.Clear(this.InactiveBackColor);
				this.fTextBrush.Color = this.InactiveForeColor;
			}
			if (this.fButtonImage != null) {
				this.DrawImage(graphicsBuffer);
			}
			if (this.fButtonSecImage != null) {
				this.DrawImageSecond(graphicsBuffer);
			}
			if (this.Text != null && this.Text.Length > 0) {
				this.DrawText(graphicsBuffer);
			}
			if (this.Parent != null) {
				this.DrawFrame(graphicsBuffer, this.Parent.BackColor);
			} else {
				this.DrawFrame(graphicsBuffer, this.BackColor);
			}
		}
		/// <summary>
		/// Inset of the image and text inside the frame: flat 0 (1 pressed), double 2 (3), else 1 (2).
		/// </summary>
		private int FrameOffset()
		{
			int Offset;
			if (Display.CurrentStyle.StyleFlat > 0) {
				Offset = 0;
			} else if (this.fBorderStyle == tBorderStyle.Double) {
				Offset = 2;
			} else {
				Offset = 1;
			}
			if (this.down || this.fStayDown) {
				Offset++;
			}
			return Offset;
		}
		/// <summary>
		/// The whole image is stretched into the control less its frame, or with fImageFit off and a
		/// smaller image, drawn at its own size and centred.
		/// </summary>
		protected virtual void DrawImage(Graphics gr)
		{
			int Offset = this.FrameOffset();
			int inset = (this.fBorderStyle == tBorderStyle.Double) ? 5 : 3;
			Rectangle rect = new Rectangle(Offset, Offset, this.Width - inset, this.Height - inset);
			if (!this.fImageFit) {
				if (this.fButtonImage.Width < rect.Width) {
					rect.X += (rect.Width - this.fButtonImage.Width) / 2;
					rect.Width = this.fButtonImage.Width;
				}
				if (this.fButtonImage.Height < rect.Height) {
					rect.Y += (rect.Height - this.fButtonImage.Height) / 2;
					rect.Height = this.fButtonImage.Height;
				}
			}
			if (this.fTransparentImage && this.imageAttrB != null) {
				gr.DrawImage(this.fButtonImage, rect, 0, 0, this.fButtonImage.Width, this.fButtonImage.Height, GraphicsUnit.Pixel, this.imageAttrB);
			} else {
				gr.DrawImage(this.fButtonImage, rect, new Rectangle(0, 0, this.fButtonImage.Width, this.fButtonImage.Height), GraphicsUnit.Pixel);
			}
		}
		/// <summary>
		/// The second image is drawn at its own size in the middle, scaled down when it does not fit.
		/// </summary>
		protected virtual void DrawImageSecond(Graphics gr)
		{
			int Offset = this.FrameOffset();
			int w = this.fButtonSecImage.Width;
			int h = this.fButtonSecImage.Height;
			if (w > this.Width - Offset * 2 || h > this.Height - Offset * 2) {
				float koef = (float)(this.Width - Offset * 2) / (float)w;
				float tempKoef = (float)(this.Height - Offset * 2) / (float)h;
				if (tempKoef < koef) {
					koef = tempKoef;
				}
				w = System.Convert.ToInt32(w * koef);
				h = System.Convert.ToInt32(h * koef);
			}
			Rectangle rect = new Rectangle(Offset + (this.Width - Offset * 2 - w) / 2, Offset + (this.Height - Offset * 2 - h) / 2, w, h);
			if (this.fTransparentImage && this.imageAttrBS != null) {
				gr.DrawImage(this.fButtonSecImage, rect, 0, 0, this.fButtonSecImage.Width, this.fButtonSecImage.Height, GraphicsUnit.Pixel, this.imageAttrBS);
			} else {
				gr.DrawImage(this.fButtonSecImage, rect, new Rectangle(0, 0, this.fButtonSecImage.Width, this.fButtonSecImage.Height), GraphicsUnit.Pixel);
			}
		}
		/// <summary>
		/// While pressed, the text rectangle shifts by one pixel, in step with the image.
		/// </summary>
		protected virtual void DrawText(Graphics gr)
		{
			if (this.down || this.fStayDown) {
				gr.DrawString(this.Text, this.Font, this.fTextBrush, new Rectangle(1, 1, this.Width, this.Height), this.TextAlignment);
			} else {
				gr.DrawString(this.Text, this.Font, this.fTextBrush, new Rectangle(0, 0, this.Width, this.Height), this.TextAlignment);
			}
		}
		/// <summary>
		/// Frame shades are 7/8 and 5/8 of the border color, in the order BtnDrw draws them: c1
		/// outer top-left, c4 outer bottom-right, c2 inner top-left, c3 inner bottom-right; pressed
		/// puts the darker shade inside and the full color outside, so the button looks sunken.
		/// Normal draws the outer line only, Double both, FixedSingle a plain line in the border
		/// color. Flat styles have no frame. Rounded corners take parentBack.
		/// </summary>
		protected virtual void DrawFrame(Graphics graphicsBuffer, Color parentBack)
		{
			Color clr = this.Enabled ? this.BorderColor : this.InactiveBorderColor;
			Color c78 = Color.FromArgb(clr.R * 0x7 / 8, clr.G * 0x7 / 8, clr.B * 0x7 / 8);
			Color c58 = Color.FromArgb(clr.R * 0x5 / 8, clr.G * 0x5 / 8, clr.B * 0x5 / 8);
			Color c1 = c78, c2, c3 = c78, c4;
			if (this.down || this.fStayDown) {
				c2 = c58;
				c4 = clr;
			} else {
				c2 = clr;
				c4 = c58;
			}
			int Width = this.Width;
			int Height = this.Height;
			this.fBorderPen.Width = 1f;
			this.fBorderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			if (Display.CurrentStyle.StyleFlat == 0) {
				if (this.fBorderStyle == tBorderStyle.FixedSingle) {
					this.fBorderPen.Color = clr;
					graphicsBuffer.DrawRectangle(this.fBorderPen, 0, 0, Width - 1, Height - 1);
				} else {
					this.fBorderPen.Color = c1;
					graphicsBuffer.DrawLine(this.fBorderPen, 0, 0, (Width - 1), 0);
					graphicsBuffer.DrawLine(this.fBorderPen, 0, 0, 0, (Height - 1));
					this.fBorderPen.Color = c4;
					graphicsBuffer.DrawLine(this.fBorderPen, 1, (Height - 1), (Width - 1), (Height - 1));
					graphicsBuffer.DrawLine(this.fBorderPen, (Width - 1), (Height - 1), (Width - 1), 1);
					if (this.fBorderStyle == tBorderStyle.Double) {
						this.fBorderPen.Color = c2;
						graphicsBuffer.DrawLine(this.fBorderPen, 1, 1, (Width - 2), 1);
						graphicsBuffer.DrawLine(this.fBorderPen, 1, 1, 1, (Height - 2));
						this.fBorderPen.Color = c3;
						graphicsBuffer.DrawLine(this.fBorderPen, 2, (Height - 2), (Width - 2), (Height - 2));
						graphicsBuffer.DrawLine(this.fBorderPen, (Width - 2), (Height - 2), (Width - 2), 2);
					}
				}
			}
			if (this.fBorderRounded) {
				SolidBrush brushCorner = new SolidBrush(parentBack);
				graphicsBuffer.FillRectangle(brushCorner, 0, 0, 1, 1);
				graphicsBuffer.FillRectangle(brushCorner, Width - 1, 0, 1, 1);
				graphicsBuffer.FillRectangle(brushCorner, 0, Height - 1, 1, 1);
				graphicsBuffer.FillRectangle(brushCorner, Width - 1, Height - 1, 1, 1);
				brushCorner.Dispose();
			}
		}
		#endregion
	}
}
