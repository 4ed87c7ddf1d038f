/*
 * Draws a Btn's image from a two-part strip: the left half while Enabled and the right half while
 * disabled. The image sits inside the border and shifts one pixel when pressed or held down.
 * Unless fImageFit is set, it is not stretched past its natural size and is centred instead. With
 * fTransparentImage set, one colour of the strip is keyed out, using the cached imageAttrB if
 * present.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace CalraDor
{
	public class BtnEnDis : Btn
	{
		private System.ComponentModel.IContainer components;
		public BtnEnDis() : base()
		{
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
			this.InitializeComponent();
		}
		public BtnEnDis(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
			this.InitializeComponent();
		}
		protected override void DrawImage(Graphics gr)
		{
			int Offset;
			Rectangle rectDest;
			// A double border insets the image by 2 pixels (3 when pressed) and shrinks it by 5.
			// Any other border insets by 1 (2 when pressed) and shrinks by 3.
			if (fBorderStyle == tBorderStyle.Double) {
				if (this.down | fStayDown) {
					Offset = 3;
				} else {
					Offset = 2;
				}
				rectDest = new Rectangle(Offset, Offset, Width - 5, Height - 5);
			} else {
				if (this.down | fStayDown) {
					Offset = 2;
				} else {
					Offset = 1;
				}
				rectDest = new Rectangle(Offset, Offset, Width - 3, Height - 3);
			}
			// The target only shrinks, and is centred, when the half-image is smaller; a larger
			// image is still scaled down into rectDest. Example: rectDest 40 wide and a 32-wide
			// strip give a 16-wide target moved right by 12.
			if (!this.fImageFit) {
				int tempOffset = 0;
				if (this.fButtonImage.Width / 2 < rectDest.Width) {
					tempOffset = rectDest.Width - this.fButtonImage.Width / 2;
					rectDest.Width = this.fButtonImage.Width / 2;
					rectDest.Location = new Point(rectDest.Left + tempOffset / 2, rectDest.Top);
				}
				if (this.fButtonImage.Height < rectDest.Height) {
					tempOffset = rectDest.Height - this.fButtonImage.Height;
					rectDest.Height = this.fButtonImage.Height;
					rectDest.Location = new Point(rectDest.Left, rectDest.Top + tempOffset / 2);
				}
			}
			if (this.fTransparentImage) {
				if (imageAttrB != null) {
					if (Enabled) {
						gr.DrawImage(this.fButtonImage, rectDest, 0, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttrB);
					} else {
						gr.DrawImage(this.fButtonImage, rectDest, fButtonImage.Width / 2, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttrB);
					}
				} else {
					// Without cached attributes, the top-left pixel of a temporary copy of the
					// strip becomes the key colour, and it is used for either half.
					ImageAttributes imageAttr = new ImageAttributes();
					Bitmap tempBmp = new Bitmap(this.fButtonImage);
					Color Temp = tempBmp.GetPixel(0, 0);
					imageAttr.SetColorKey(Temp, Temp);
					tempBmp.Dispose();
					if (Enabled) {
						gr.DrawImage(this.fButtonImage, rectDest, 0, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttr);
					} else {
						gr.DrawImage(this.fButtonImage, rectDest, fButtonImage.Width / 2, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttr);
					}
				}
			} else {
				if (Enabled) {
					gr.DrawImage(this.fButtonImage, rectDest, new Rectangle(0, 0, (fButtonImage.Width / 2), fButtonImage.Height), GraphicsUnit.Pixel);
				} else {
					gr.DrawImage(this.fButtonImage, rectDest, new Rectangle((fButtonImage.Width / 2), 0, (fButtonImage.Width / 2), fButtonImage.Height), GraphicsUnit.Pixel);
				}
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
