/*
 * Draws a BtnDrw's image from a two-part strip: the left half while Enabled, the right half while
 * disabled. With CenterFit, the half is scaled to fit with its proportions kept. When either
 * offset then exceeds 2, Display.ButtonEnBmp or Display.ButtonDisBmp is first stretched over the
 * whole button.
 */
using System.Drawing;

namespace CalraDor
{
	public class BtnEnDisDrw : BtnDrw
	{
		public bool CenterFit;
		protected override void DrawImage(Graphics gr)
		{
			int OffsetX = 1;
			int OffsetY = 1;
			if (Down) {
				OffsetX = 2;
			}
			int ExtraSize = 3;
			int AvaibleX = fBounds.Width - ExtraSize;
			int AvaibleY = fBounds.Height - ExtraSize;
			OffsetY = OffsetX;
			// Dividing by the larger of the two ratios fits both sides. Example: a 64x32 strip
			// (32x32 half) in 43x23 bounds gives ratios 0.8 and 1.6, a 20x20 target and offsets 11
			// and 1.
			if (CenterFit) {
				double koefX = ButtonImage.Width / 2 / (fBounds.Width - 3.0d);
				double koefY = ButtonImage.Height / (fBounds.Height - 3.0d);
				if (koefX < koefY) {
					koefX = koefY;
				}
				AvaibleX = System.Convert.ToInt32(ButtonImage.Width / 2 / koefX);
				AvaibleY = System.Convert.ToInt32(ButtonImage.Height / koefX);
				OffsetX += (fBounds.Width - ExtraSize - AvaibleX) / 2;
				OffsetY += (fBounds.Height - ExtraSize - AvaibleY) / 2;
			}
			if (Enabled) {
				if (CenterFit) {
					if ((OffsetX > 2) | (OffsetY > 2)) {
						gr.DrawImage(Display.ButtonEnBmp, new Rectangle(0, 0, fBounds.Width, fBounds.Height), new Rectangle(0, 0, Display.ButtonEnBmp.Width, Display.ButtonEnBmp.Height), GraphicsUnit.Pixel);
					}
				}
				gr.DrawImage(this.ButtonImage, new Rectangle(OffsetX, OffsetY, AvaibleX, AvaibleY), new Rectangle(0, 0, ButtonImage.Width / 2, ButtonImage.Height), GraphicsUnit.Pixel);
			} else {
				if (CenterFit) {
					if ((OffsetX > 2) | (OffsetY > 2)) {
						gr.DrawImage(Display.ButtonDisBmp, new Rectangle(0, 0, fBounds.Width, fBounds.Height), new Rectangle(0, 0, Display.ButtonDisBmp.Width, Display.ButtonDisBmp.Height), GraphicsUnit.Pixel);
					}
				}
				gr.DrawImage(this.ButtonImage, new Rectangle(OffsetX, OffsetY, AvaibleX, AvaibleY), new Rectangle(ButtonImage.Width / 2, 0, ButtonImage.Width / 2, ButtonImage.Height), GraphicsUnit.Pixel);
			}
		}
	}
}
