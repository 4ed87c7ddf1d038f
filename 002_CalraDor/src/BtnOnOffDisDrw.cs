/*
 * Draws an on/off button whose image holds three equal-width thirds: the left for off, the middle
 * for on and the right for disabled. Disabled is checked first, so it overrides On. The chosen
 * third is scaled into the bounds less 3 px and placed 1 px from the corner, or 2 px when pressed.
 */
using System.Drawing;
using TelmeDor;

namespace CalraDor
{
	public class BtnOnOffDisDrw : BtnOnOffDrw
	{
		#region "drawing"
		protected override void DrawImage(Graphics gr)
		{
			int separation;
			if (Down == true) separation = 2; else separation = 1;

			if (Enabled == false)
			{
				gr.DrawImage(ButtonImage, 
					new Rectangle(separation, separation, fBounds.Width - 3, fBounds.Height - 3), 
					new Rectangle(ButtonImage.Width * 2 / 3, 0, ButtonImage.Width / 3, ButtonImage.Height),
					GraphicsUnit.Pixel);
			}
			else if (On == true)
			{
				gr.DrawImage(ButtonImage, 
					new Rectangle(separation, separation, fBounds.Width - 3, fBounds.Height - 3), 
					new Rectangle(ButtonImage.Width / 3, 0, ButtonImage.Width / 3, ButtonImage.Height), 
					GraphicsUnit.Pixel);
			}
			else gr.DrawImage(ButtonImage, 
				new Rectangle(separation, separation, fBounds.Width - 3, fBounds.Height - 3), 
				new Rectangle(0, 0, ButtonImage.Width / 3, ButtonImage.Height), GraphicsUnit.Pixel);

		}
		#endregion
	}
}
