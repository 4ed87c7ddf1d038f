/*
 * A button control that lays out an image and text, draws them into the Graphics it is given, and
 * lays a translucent inactive-color bitmap over the button while it is disabled. Draw works out
 * imageRect and textRect from the border style, the pressed state, ImageRelation, Center and the
 * control size. It then calls DrawImage, DrawText and DrawFrame, and the first two read those
 * rectangles, so Draw must run first. SetMeas recomputes offsCorr and lineHeight whenever the font
 * changes. The disabled overlay is created when first needed, rebuilt on resize and on
 * inactive-color changes, and released with the window handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
	public class BtnIcon : Btn
	{
		#region Fields and Properties
		/// <summary>
		/// Alpha (0–255) of the disabled overlay. At 0 the overlay is turned off and
		/// CreateInactiveBitmap disposes it. At 175 it is about 69% opaque.
		/// </summary>
		protected byte InactiveColorRate = 175;
		
		/// <summary>
		/// When set, the image holds two equal halves side by side, and only one half (Width / 2)
		/// is laid out and drawn.
		/// </summary>
		public bool ButtonImage2Part;
		/// <summary>
		/// Swaps the halves DrawImage picks. Without it the left half shows when up and the right
		/// half when pressed; with it the order is reversed.
		/// </summary>
		public bool ButtonImage2Change;

		/// <summary>
		/// Default chooses image-left when the button is wider than tall, and image-above
		/// otherwise.
		/// </summary>
		public ImageRelationEx ImageRelation = ImageRelationEx.Default;

		public enum ImageRelationEx
		{
			Default,
			TextUnderImage,
			TextAfterImage
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Turns on transparent image drawing and centers text both ways. SetMeas runs last so it
		/// measures with the font in effect.
		/// </summary>
		public BtnIcon()
		{
			fTransparentImage=true;
			TextAlignment.Alignment = StringAlignment.Center;
			TextAlignment.LineAlignment = StringAlignment.Center;
			InitializeComponent();
			SetMeas();
		}
		/// <summary>
		/// Adding to the container ties this control's disposal to that container.
		/// </summary>
		public BtnIcon(IContainer container)
		{
			container.Add(this);
			fTransparentImage=true;
			TextAlignment.Alignment = StringAlignment.Center;
			TextAlignment.LineAlignment = StringAlignment.Center;
			InitializeComponent();
			SetMeas();
		}
		#endregion

		#region Fields
		/// <summary>
		/// Set in SetMeas to -Font.Size / 4, rounded, and to 0 on CE. For example, a 9 pt font
		/// gives Convert.ToInt32(-2.25) = -2.
		/// </summary>
		private int offsCorr = -2;
		/// <summary>
		/// Overlay bitmap owned by this control. It is disposed when the handle is destroyed or
		/// when InactiveColorRate is 0.
		/// </summary>
		private Bitmap bmpDisabled = null;
		/// <summary>
		/// Height of "Wy" in the current font, which covers both ascender and descender.
		/// </summary>
		private int lineHeight;
		#endregion

		#region Events and Methods
		private void SetMeas()
		{
			if (Config.GetPlatformCE)
			{
				offsCorr = 0;
			}
			else
			{
				offsCorr = Convert.ToInt32(-.25 * Font.Size);
			}
			// Any exception while measuring is swallowed, and lineHeight keeps its previous value.
			try
			{
				Graphics g = this.CreateGraphics();
				lineHeight = (int)g.MeasureString("Wy", Font).Height;
				g.Dispose();
			}
			catch { };
		}

		/// <summary>
		/// The overlay is released with the window handle. DrawImage recreates it if it is needed
		/// again.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (bmpDisabled != null)
			{
				bmpDisabled.Dispose();
			}
			bmpDisabled = null;
			base.OnHandleDestroyed(e);
		}

		public override Font Font
		{
			get { return base.Font; }
			set 
			{ 
				base.Font = value;
				SetMeas();
			}
		}

		/// <summary>
		/// Creates, resizes or removes the overlay, then fills it with InactiveBackColor at
		/// InactiveColorRate alpha. At zero width or height no new bitmap is made, and an existing
		/// one is refilled at its old size.
		/// </summary>
		private void CreateInactiveBitmap()
		{
			if (InactiveColorRate > 0)
			{
				if (bmpDisabled == null && Width > 0 && Height > 0)
				{
					bmpDisabled = new Bitmap(Width, Height);
				}
				if (bmpDisabled != null)
				{
					if (Width > 0 && Height > 0)
					{
						// After a resize the old bitmap has the wrong size, so it is replaced
						// rather than refilled.
						if (bmpDisabled.Width != Width || bmpDisabled.Height != Height)
						{
							bmpDisabled.Dispose();
							bmpDisabled = new Bitmap(Width, Height);
						}
					}
					Graphics g = Graphics.FromImage(bmpDisabled);
					Color c = Color.FromArgb(InactiveColorRate, InactiveBackColor);
					g.Clear(c);
					g.Dispose();
				}
			}
			else
			{
				if (bmpDisabled != null)
				{
					bmpDisabled.Dispose();
				}
				bmpDisabled = null;
			}
		}

		/// <summary>
		/// While disabled, the overlay is refilled at once so the new inactive color shows on the
		/// next paint.
		/// </summary>
		protected override void InactiveColorChanged()
		{
			if (!Enabled)
			{
				CreateInactiveBitmap();
			}
			base.InactiveColorChanged();
		}

		/// <summary>
		/// Only an existing overlay is resized here; none is created on resize.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (bmpDisabled != null)
			{
				CreateInactiveBitmap();
			}
			base.OnResize(e);
		}

		#region "draw"
		private Rectangle textRect;
		public Rectangle imageRect;

		protected override void Draw(Graphics graphicsBuffer)
		{
			int imOffsX = 0;
			int imOffsY = 0;
			int imWd = 0;
			int imHt = 0;
			int defOffs = 0;
			// Sets the image offset and border allowance defOffs by style, 1 px more when pressed:
			// flat 0/1 with defOffs 0, double 2/3 with defOffs 4, otherwise 1/2 with defOffs 2.
			if (Display.CurrentStyle.StyleFlat > 0)
			{
				if (down || fStayDown)
				{
					imOffsX = 1;
				}
				else
					imOffsX = 0;
				defOffs = 0;
			}
			else if (fBorderStyle == tBorderStyle.Double)
			{
				if (down || fStayDown)
				{
					imOffsX = 3;
				}
				else
					imOffsX = 2;
				defOffs = 4;
			}
			else
			{
				if (down || fStayDown)
				{
					imOffsX = 2;
				}
				else
					imOffsX = 1;
				defOffs = 2;
			}
			if (fButtonImage == null)
			{
				// without image
				if (down || fStayDown)
				{
					// Without an image the text fills the button inside a 3 px margin, shifted 1
					// px when pressed, and imageRect is empty.
					textRect = new Rectangle(4, 4, this.Width - 6, this.Height - 6);
				}
				else
				{
					textRect = new Rectangle(3, 3, this.Width - 6, this.Height - 6);
				}
				imageRect = new Rectangle(0, 0, 0, 0);
			}
			else
			{
				// with image
				imWd = fButtonImage.Width;
				if (ButtonImage2Part) imWd /= 2;

				// Image-left layout is used when TextAfterImage is set, or when it is Default and
				// the button is wider than tall.
				if (ImageRelation == ImageRelationEx.TextAfterImage
					|| (ImageRelation == ImageRelationEx.Default && this.Width > this.Height)
					)
				{
					// Image left, text right
					// space in height
					if (this.Height - defOffs < this.fButtonImage.Height)
					{
						// An image too tall is scaled to the available height, keeping its aspect.
						// Example: height 30, double border (defOffs 4), image 64x32 gives imHt 26
						// and imWd 64*26/32 = 52.
						imHt = this.Height - defOffs;
						imWd = imWd * imHt / this.fButtonImage.Height;
					}
					else
					{
						imHt = this.fButtonImage.Height;
						if (down || fStayDown)
						{
							// Otherwise the image is centered vertically, 1 px lower when pressed.
							// For height 40 and image height 32 that is 4, or 5 when pressed.
							imOffsY = (this.Height - this.fButtonImage.Height) / 2 + 1;
						}
						else
						{
							imOffsY = (this.Height - this.fButtonImage.Height) / 2;
						}
					}
					// text
					textRect = new Rectangle(imOffsX + imWd + 3, imOffsX, this.Width - imWd - imOffsX - defOffs, this.Height - defOffs);
				}
				else
				{
					// Image above, text below
					if (this.Width - defOffs < imWd)
					{
						// An image wider than the button shrinks to the button width, and its
						// height scales by the same ratio. A two-part image uses its half width
						// for that ratio.
						imWd = this.Width - defOffs;
						if(ButtonImage2Part)
						{
							imHt = (fButtonImage.Height * imWd) / (fButtonImage.Width/2);
						}
						else
						{
							imHt = (fButtonImage.Height * imWd) / fButtonImage.Width;
						}
					}
					else
					{
						imHt = this.fButtonImage.Height;
						if (down || fStayDown)
						{
							// An image that fits is centered horizontally, 1 px further right when
							// pressed.
							imOffsX = (this.Width - imWd) / 2 + 1;
						}
						else
						{
							imOffsX = (this.Width - imWd) / 2;
						}
					}

					// text
					if (this.Width == this.Height && this.Center)
					{
						// On a square centered button the text rectangle overlaps the image area
						// from the image offset.
						textRect = new Rectangle(imOffsX, imOffsY, this.Width - defOffs - imOffsX, this.Height - defOffs - imOffsY);
					}
					else
					{
						// Reserves a text band of the font height, never less than 5 px.
						int textHt = this.Font.Height;
						if (textHt < 5)  // ja nav lielaks par 5, tad ievadi 5 
						{
							textHt = 5;
						}
						// Text goes below the image if it fits, otherwise in a strip at the
						// bottom. Example: height 60, image 32, textHt 13 gives 35 < 47, so the
						// text starts at y = 35.
						if (imOffsY + imHt + 3 < this.Height - textHt)  // text fits below the image
							textRect = new Rectangle(imOffsY, imOffsY + imHt + 3, this.Width - defOffs, this.Height - imHt - imOffsY - defOffs);
						else  // text at the bottom of the button
							textRect = new Rectangle(imOffsY, this.Height - textHt, this.Width - defOffs, textHt);
					}
					// With fImageFit and Center the image is scaled to fill the button. The style
					// offsets are recomputed because earlier branches may have overwritten
					// imOffsX.
					if (this.fImageFit && this.Center)
					{
						// ievelk bildi visa butonina platiba
						defOffs = 0;
						if (Display.CurrentStyle.StyleFlat > 0)
						{
							if (down || fStayDown)
							{
								imOffsX = 1;
							}
							else
								imOffsX = 0;
							defOffs = 0;
						}
						else if (fBorderStyle == tBorderStyle.Double)
						{
							if (down || fStayDown)
							{
								imOffsX = 3;
							}
							else
								imOffsX = 2;
							defOffs = 4;
						}
						else
						{
							if (down || fStayDown)
							{
								imOffsX = 2;
							}
							else
								imOffsX = 1;
							defOffs = 2;
						}
						imOffsY = imOffsX;
						double scaleXY;
						// The smaller of the width and height ratios is used so both dimensions
						// fit. Example: button 50x40, defOffs 2, image 24x16 gives 48/24 = 2 and
						// 38/16 = 2.375. The scale is 2, so the image becomes 48x32.
						double scaleXYv = (double)(this.Width - defOffs) / (double)imWd;
						double scaleXYh = (double)(this.Height - defOffs) / (double)imHt;
						// proporccijas
						if (scaleXYh < scaleXYv)
						{
							scaleXY = scaleXYh;
						}
						else
						{
							scaleXY = scaleXYv;
						}
						imWd = (int)(scaleXY * imWd);
						imHt = (int)(scaleXY * imHt);

						textRect = new Rectangle(imOffsX, imOffsY, this.Width - 2 * imOffsX, this.Height - 2 * imOffsY);
					}
				}
				// Center replaces the offsets and centers the image in the whole button; 48x32 in
				// 50x40 lands at (1,4).
				if (this.Center)
				{
					imOffsX = (this.Width - imWd) / 2;
					imOffsY = (this.Height - imHt) / 2;
				}
				else
				{
					// A button with no text centers its image horizontally even without Center.
					if (this.Text == null || this.Text.Length == 0)
					{
						imOffsX = (this.Width - imWd) / 2;
					}
				}
				imageRect = new Rectangle(imOffsX, imOffsY, imWd, imHt);
			}

			// Chooses the background from the enabled and pressed state, and sets the brush color
			// that DrawText uses.
			if (Enabled == true)
			{
				graphicsBuffer.Clear(BackColor);
				if (down || fStayDown)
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
				fTextBrush.Color = InactiveForeColor;
			}

			// image and text
			if (fButtonImage != null) DrawImage(graphicsBuffer);
			// Text is drawn after the image and the overlay, so disabled text is not dimmed by the
			// overlay.
			if (Text != null && Text.Length > 0) DrawText(graphicsBuffer);

			// The frame is drawn last, over the image and text. It reads Parent.BackColor, so the
			// control must have a parent when it paints.
			DrawFrame(graphicsBuffer, Parent.BackColor);

			if (Config.EnabledDebugger)
			{
				graphicsBuffer.DrawRectangle(Config.PenRed, 0, 0, Width - 1, Height - 1);
			}
		}

		protected override void DrawImage(Graphics gr)
		{
			int imOffsX = 0;
			int imOffsY = 0;
			int imWd = fButtonImage.Width;
			int imHt = fButtonImage.Height;
			// Picks which half of a two-part image is the source, as ButtonImage2Change describes.
			if (ButtonImage2Part)
			{
				imWd = fButtonImage.Width / 2;
				if (down || fStayDown)
				{
					if (!ButtonImage2Change)
					{
						imOffsX = fButtonImage.Width / 2;
					}
				}
				else if (ButtonImage2Change)
				{
					imOffsX = fButtonImage.Width / 2;
				}
			}

			// Prepared attributes from the base are used when present, with the half variant for a
			// right-half source. Otherwise the key color is the top-left pixel of the chosen
			// source area.
			if (fTransparentImage)
			{
				if (imageAttrB != null)
				{
					if (imOffsX != 0 && imageAttrBhalf != null)
						gr.DrawImage(fButtonImage, imageRect,
							imOffsX, imOffsY, imWd, imHt,
							GraphicsUnit.Pixel, imageAttrBhalf);
					else
						gr.DrawImage(fButtonImage, imageRect,
							imOffsX, imOffsY, imWd, imHt,
							GraphicsUnit.Pixel, imageAttrB);
				}
				else
				{
					System.Drawing.Imaging.ImageAttributes imageAttr = new System.Drawing.Imaging.ImageAttributes();
					// The bitmap copy is only used to sample the key pixel and is disposed
					// straight after.
					Bitmap bit = new Bitmap(this.ButtonImage);
					Color colKey = bit.GetPixel(imOffsX, imOffsY);
					imageAttr.SetColorKey(colKey, colKey);
					bit.Dispose();
					gr.DrawImage(this.ButtonImage, imageRect,
						imOffsX, imOffsY, imWd, imHt,
						GraphicsUnit.Pixel, imageAttr);
				}
			}
			else
				gr.DrawImage(fButtonImage, imageRect,
					new Rectangle(imOffsX, imOffsY, imWd, imHt), GraphicsUnit.Pixel);
			// The overlay covers the whole control at (0,0), dimming the background and the image
			// beneath it.
			if (!Enabled && InactiveColorRate > 0)
			{
				if (bmpDisabled == null)
				{
					CreateInactiveBitmap();
				}
				gr.DrawImage(bmpDisabled, 0, 0);
			}


			if (Config.EnabledDebugger)
			{
				gr.DrawRectangle(Config.PenRed, imageRect);
			}
		}

		protected override void DrawText(Graphics gr)
		{
			try
			{
				string[] lines = this.Text.Split('\n');
				if (lines.Length > 1)
				{
					float center = ((float)(lines.Length - 1)) / 2f;
					SizeF textSize;
					for(int i = 0; i < lines.Length; i++)
					{
						textSize = gr.MeasureString(lines[i], Font);
						gr.DrawString(lines[i], this.Font, fTextBrush,
							textRect.X + (textRect.Width-textSize.Width) / 2,
							textRect.Y + (textRect.Height-textSize.Height) / 2 - textSize.Height * (center-i));
					}
				}
				else
				{
					gr.DrawString(this.Text, Font, fTextBrush, textRect, this.TextAlignment);
				}
				if (Config.EnabledDebugger)
				{
					gr.DrawRectangle(Config.PenRed, textRect);
				}
			}
			catch { };
		}

		#endregion
		#endregion

		#region Member Variabls

		private System.ComponentModel.IContainer components;
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
