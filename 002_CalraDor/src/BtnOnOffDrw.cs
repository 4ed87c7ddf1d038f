/*
 * Draws an on/off button into an off-screen bitmap the size of fBounds, then copies it to the
 * target at the fBounds position. Draw chooses the colors from Enabled, Down and On, and calls
 * DrawImage and DrawText before the frame. The image holds two halves, the left for off and the
 * right for on. In the on state OnText replaces Text when it is set.
 */
using System.Drawing;
using TelmeDor;

namespace CalraDor
{
	public class BtnOnOffDrw : BtnDrw
	{
		#region Fields and properties
		/// <summary>
		/// Starts as on, so a new button shows the on half and the selected colors.
		/// </summary>
		public bool On = true;
		/// <summary>
		/// When empty, Text is shown in the on state as well.
		/// </summary>
		public string OnText = string.Empty;
		#endregion

		#region "draw"
		public override void Draw(Graphics Gr)
		{
			// The buffer is created and disposed on each draw.
			Bitmap bmpBack = new Bitmap(fBounds.Width, fBounds.Height);
			Graphics graphicsBuffer = Graphics.FromImage(bmpBack);

			Color clrBorder;
			if (Enabled == true)
			{
				graphicsBuffer.Clear(BackColor);
				clrBorder = BorderColor;
				// The on state is shown with the same selected colors as a pressed button.
				if (Down == true || On == true)
				{
					fTextBrush.Color = SelectedForeColor;
					graphicsBuffer.Clear(SelectedBackColor);
				}
				else
				{
					fTextBrush.Color = ForeColor;
					graphicsBuffer.Clear(BackColor);
				}
			}
			else
			{
				graphicsBuffer.Clear(InactiveBackColor);
				clrBorder = InactiveBorderColor;
				fTextBrush.Color = InactiveForeColor;
			}

			if (ButtonImage != null) DrawImage(graphicsBuffer);
			if (Text != null && Text != string.Empty) DrawText(graphicsBuffer);



			// draw border
			if (Down == true)
			{
				// Frame shades are the border color scaled by 7/8 and 5/8; border (160,80,40)
				// gives (140,70,35) and (100,50,25). A pressed button passes the 5/8 shade second
				// and the plain border fourth, and an unpressed one reverses them.
				DrawFrame(graphicsBuffer, 
					Color.FromArgb(clrBorder.R * 7 / 8, clrBorder.G * 7 / 8, clrBorder.B * 7 / 8), 
					Color.FromArgb(clrBorder.R * 5 / 8, clrBorder.G * 5 / 8, clrBorder.B * 5 / 8), 
					Color.FromArgb(clrBorder.R * 7 / 8, clrBorder.G * 7 / 8, clrBorder.B * 7 / 8),
					clrBorder);
			}
			else DrawFrame(graphicsBuffer, 
				Color.FromArgb(clrBorder.R * 7 / 8, clrBorder.G * 7 / 8, clrBorder.B * 7 / 8), 
				clrBorder, 
				Color.FromArgb(clrBorder.R * 7 / 8, clrBorder.G * 7 / 8, clrBorder.B * 7 / 8), 
				Color.FromArgb(clrBorder.R * 5 / 8, clrBorder.G * 5 / 8, clrBorder.B * 5 / 8));

			Gr.DrawImage(bmpBack, fBounds.X, fBounds.Y);

			graphicsBuffer.Dispose();
			bmpBack.Dispose();
		}

		protected override void DrawImage(Graphics gr)
		{
			int separation;
			// The image sits 1 px from the corner, and 2 px when pressed.
			if (Down == true) separation = 2; else separation = 1;

			if (On == true)
			{
				gr.DrawImage(ButtonImage, 
					new Rectangle(separation, separation, fBounds.Width - 3, fBounds.Height - 3), 
					new Rectangle(ButtonImage.Width / 2, 0, ButtonImage.Width / 2, ButtonImage.Height),
					GraphicsUnit.Pixel);
			}
			else gr.DrawImage(ButtonImage, 
				new Rectangle(separation, separation, fBounds.Width - 3, fBounds.Height - 3), 
				new Rectangle(0, 0, ButtonImage.Width / 2, ButtonImage.Height), GraphicsUnit.Pixel);
		}

		protected override void DrawText(Graphics gr)
		{
			string sText = this.Text;
			if (On == true)
			{
				if (OnText != string.Empty) sText = OnText;
			}

			// The brush is reset only when enabled; a disabled button keeps the inactive color set
			// in Draw.
			if (Enabled == true)
			{
				if (Down == true || On == true)
				{
					fTextBrush.Color = SelectedForeColor;
				}
				else
				{
					fTextBrush.Color = ForeColor;
				}
			}

			// Pressed text is shifted 1 px right and down.
			if (this.Down == true)
			{
				gr.DrawString(sText, TextFont, fTextBrush, new Rectangle(1, 1, fBounds.Width, fBounds.Height), TextAlignment);
			}
			else gr.DrawString(sText, TextFont, fTextBrush, new Rectangle(0, 0, this.fBounds.Width, fBounds.Height), TextAlignment);
		}
		#endregion
	}
}
