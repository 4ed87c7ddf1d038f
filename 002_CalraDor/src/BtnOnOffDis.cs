/*
 * Draws a BtnOnOff's image from a strip of three equal parts: the first while off, the second
 * while On (these two swapped by EnabledInverseImage) and the third while disabled, whatever On
 * is. Each part is stretched into the area inset by 1 pixel (2 when pressed or held down) and
 * shrunk by 3. No transparency key is applied, and border and flat style are not consulted.
 * Example: a 96-wide strip gives parts starting at 0, 32 and 64.
 */
using System.Drawing;

namespace CalraDor
{
	public class BtnOnOffDis : BtnOnOff
	{
		private System.ComponentModel.IContainer components;
		public BtnOnOffDis() : base()
		{
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
			this.InitializeComponent();
		}
		public BtnOnOffDis(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
			this.InitializeComponent();
		}
		protected override void DrawImage(Graphics gr)
		{
			int Offset;
			if (down | fStayDown) {
				Offset = 2;
			} else {
				Offset = 1;
			}
			// Disabled is tested first, so the third part wins over On and EnabledInverseImage;
			// the second image and text still come from BtnOnOff.
			if (!Enabled) {
				gr.DrawImage(this.fButtonImage, new Rectangle(Offset, Offset, (Width - 3), (Height - 3)), new Rectangle((fButtonImage.Width * 2 / 3), 0, fButtonImage.Width / 3, (fButtonImage.Height)), GraphicsUnit.Pixel);
			} else {
				if (On) {
					if (this.EnabledInverseImage) {
						gr.DrawImage(ButtonImage, new Rectangle(Offset, Offset, (Width - 3), (Height - 3)), new Rectangle(0, 0, ButtonImage.Width / 3, (ButtonImage.Height)), GraphicsUnit.Pixel);
					} else {
						gr.DrawImage(fButtonImage, new Rectangle(Offset, Offset, (Width - 3), (Height - 3)), new Rectangle((fButtonImage.Width / 3), 0, fButtonImage.Width / 3, (fButtonImage.Height)), GraphicsUnit.Pixel);
					}
				} else {
					if (this.EnabledInverseImage) {
						gr.DrawImage(this.ButtonImage, new Rectangle(Offset, Offset, (Width - 3), (Height - 3)), new Rectangle((ButtonImage.Width / 3), 0, ButtonImage.Width / 3, (ButtonImage.Height)), GraphicsUnit.Pixel);
					} else {
						gr.DrawImage(this.fButtonImage, new Rectangle(Offset, Offset, (Width - 3), (Height - 3)), new Rectangle(0, 0, fButtonImage.Width / 3, (fButtonImage.Height)), GraphicsUnit.Pixel);
					}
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
