/*
 * Extends Btn into a toggle button. While On it uses the selected colours, the other image half
 * and, when OnText is not empty, the replacement text; only a press or fStayDown also shifts the
 * image and text. Draw fills a buffer passed in with the background, main image, optional second
 * image and text, then a frame in the parent's back colour unless BorderNo is set. A second image
 * can be a two-part strip whose right half shows while StaySecDown is set, or while disabled. The
 * On, StaySecDown and OnText setters repaint only when the value changes.
 */
using System.Drawing;
using System.Drawing.Imaging;
using TelmeDor;
namespace CalraDor
{
	public class BtnOnOff : Btn
	{
		public bool BorderNo;
		public bool EnabledInverseImage;
		public bool ChangeColorAuto;
		/// <summary>
		/// Horizontal correction for the text box: 0 when Config.GetPlatformCE is set, otherwise a
		/// quarter of the font size, negated and rounded by Convert.ToInt32 to the nearest integer
		/// with halves to even. Example: size 12 gives -3, and size 10 gives -2 (from -2.5).
		/// </summary>
		private int offsCorr = -2;
		protected bool fOn;
		protected bool fStaySecDown;
		protected string fOnText = string.Empty;
		/// <summary>
		/// Makes the second image a two-part strip whose half is chosen by StaySecDown.
		/// </summary>
		public bool ButtonSecondImageTwoPart;
		/// <summary>
		/// Makes the second image a two-part strip whose right half shows while disabled;
		/// ButtonSecondImageTwoPart takes precedence when both are set.
		/// </summary>
		public bool ButtonSecondImageTwoPartForDis;
		private System.ComponentModel.IContainer components;
		public BtnOnOff() : base()
		{
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
			this.InitializeComponent();
			if (Config.GetPlatformCE) {
				offsCorr = 0;
			} else {
				// Recomputed here and in the Font setter so offsCorr follows the current font
				// size.
				this.offsCorr = System.Convert.ToInt32(-0.25f * (this.Font.Size));
			}
		}
		public BtnOnOff(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			this.TextAlignment.Alignment = StringAlignment.Center;
			this.TextAlignment.LineAlignment = StringAlignment.Center;
			this.InitializeComponent();
			if (Config.GetPlatformCE) {
				offsCorr = 0;
			} else {
				this.offsCorr = System.Convert.ToInt32(-0.25f * (this.Font.Size));
			}
		}
		public override Font Font {
			get {
				return base.Font;
			}
			set {
				base.Font = value;
				if (Config.GetPlatformCE) {
					offsCorr = 0;
				} else {
					this.offsCorr = System.Convert.ToInt32(-0.25f * (this.Font.Size));
				}
			}
		}
		public bool On {
			get {
				return this.fOn;
			}
			set {
				if (this.fOn != value) {
					this.fOn = value;
					this.Invalidate();
				}
			}
		}
		public bool StaySecDown {
			get {
				return this.fStaySecDown;
			}
			set {
				if (fStaySecDown != value) {
					fStaySecDown = value;
					this.Invalidate();
				}
			}
		}
		public string OnText {
			get {
				return this.fOnText;
			}
			set {
				if (fOnText != value) {
					fOnText = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// When enabled, On counts as selected alongside a press or fStayDown. When disabled, the
		/// brush keeps InactiveForeColor, because DrawText leaves it alone then. With BorderNo
		/// false, Parent must be set, since its BackColor is passed to DrawFrame.
		/// </summary>
		protected override void Draw(Graphics graphicsBuffer)
		{
			if (base.Enabled) {
				graphicsBuffer.Clear(this.BackColor);
				if ((down | this.On) | fStayDown) {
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
			if (this.fButtonImage != null)
				this.DrawImage(graphicsBuffer);
			if (this.fButtonSecImage != null)
				this.DrawImageSecond(graphicsBuffer);
			if ((this.Text != null) & (this.Text != string.Empty)) {
				DrawText(graphicsBuffer);
			}
			if (!BorderNo) {
				DrawFrame(graphicsBuffer, Parent.BackColor);
			}
		}
		protected override void DrawImage(Graphics gr)
		{
			int Offset = 0;
			int yGap = 0;
			int xGap = 0;
			Rectangle rect;
			// There are three layouts. A flat style draws from 0,0 (1,1 when pressed) and enlarges
			// the target by xGap and yGap. A double border insets by 2 (3 when pressed) and
			// shrinks by 4. Any other border insets by 1 (2 when pressed) and shrinks by 2.
			if (Display.CurrentStyle.StyleFlat > 0) {
				if (down | fStayDown) {
					Offset = 1;
				} else {
					Offset = 0;
				}
				if (this.fButtonSize.Width > 0) {
					// xGap is the number of half button widths that fit across the control, minus
					// one, floored at 0. Example: Width 200 and fButtonSize.Width 64 give 200 / 32
					// - 1 = 5.
					xGap = this.Width / (this.fButtonSize.Width / 2) - 1;
					if (xGap < 0) {
						xGap = 0;
					}
				}
				if (this.fButtonSize.Width > 0) {
					xGap = this.Width / (this.fButtonSize.Width / 2) - 1;
					if (xGap < 0) {
						xGap = 0;
					}
				}
				if (this.fButtonSize.Height > 0) {
					// The same rule for height uses the whole fButtonSize.Height: Height 48 with a
					// height of 24 gives yGap 1.
					yGap = this.Height / this.fButtonSize.Height - 1;
					if (yGap < 0) {
						yGap = 0;
					}
				}
				rect = new Rectangle(Offset, Offset, (Width + xGap), (Height + yGap));
			} else if (fBorderStyle == tBorderStyle.Double) {
				if (down | fStayDown) {
					Offset = 3;
				} else {
					Offset = 2;
				}
				rect = new Rectangle(Offset, Offset, (Width - 4), (Height - 4));
			} else {
				if (this.down | fStayDown) {
					Offset = 2;
				} else {
					Offset = 1;
				}
				rect = new Rectangle(Offset, Offset, (Width - 2), (Height - 2));
			}
			bool fTrans = fTransparentImage;
			// With ChangeColorAuto set, transparency is dropped while Config.EnabledChangeColor is
			// false, even if fTransparentImage is set.
			if (ChangeColorAuto & !Config.EnabledChangeColor) {
				fTrans = false;
			}
			if (fTrans) {
				if (imageAttrB != null) {
					// Selected (On, pressed or held down) draws the right half and otherwise the
					// left, or the reverse with EnabledInverseImage. The cached imageAttrB goes
					// with the left half and imageAttrBhalf with the right.
					if ((On | down) | fStayDown) {
						if (EnabledInverseImage) {
							gr.DrawImage(this.fButtonImage, rect, 0, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttrB);
						} else {
							gr.DrawImage(this.fButtonImage, rect, fButtonImage.Width / 2, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttrBhalf);
						}
					} else {
						if (EnabledInverseImage) {
							gr.DrawImage(this.fButtonImage, rect, fButtonImage.Width / 2, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttrBhalf);
						} else {
							gr.DrawImage(this.fButtonImage, rect, 0, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttrB);
						}
					}
				} else {
					// Without cached attributes, the key colour is the top-left pixel of whichever
					// half will be drawn, read from a temporary copy of the image.
					ImageAttributes imageAttr = new ImageAttributes();
					Bitmap tempBmp = new Bitmap(this.fButtonImage);
					Color Temp;
					if (EnabledInverseImage) {
						if ((On | down) | fStayDown) {
							Temp = tempBmp.GetPixel(0, 0);
						} else {
							Temp = tempBmp.GetPixel(tempBmp.Width / 2, 0);
						}
					} else {
						if ((On | down) | fStayDown) {
							Temp = tempBmp.GetPixel(tempBmp.Width / 2, 0);
						} else {
							Temp = tempBmp.GetPixel(0, 0);
						}
					}
					imageAttr.SetColorKey(Temp, Temp);
					tempBmp.Dispose();
					if ((On | down) | fStayDown) {
						if (EnabledInverseImage) {
							gr.DrawImage(this.ButtonImage, rect, 0, 0, ButtonImage.Width / 2, ButtonImage.Height, GraphicsUnit.Pixel, imageAttr);
						} else {
							gr.DrawImage(this.fButtonImage, rect, fButtonImage.Width / 2, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttr);
						}
					} else {
						if (EnabledInverseImage) {
							gr.DrawImage(this.ButtonImage, rect, ButtonImage.Width / 2, 0, ButtonImage.Width / 2, ButtonImage.Height, GraphicsUnit.Pixel, imageAttr);
						} else {
							gr.DrawImage(this.fButtonImage, rect, 0, 0, fButtonImage.Width / 2, fButtonImage.Height, GraphicsUnit.Pixel, imageAttr);
						}
					}
				}
			} else {
				// The same half choice without transparency, stretching the chosen half into rect.
				if ((On | down) | fStayDown) {
					if (EnabledInverseImage) {
						gr.DrawImage(this.ButtonImage, rect, new Rectangle(0, 0, (ButtonImage.Width / 2), ButtonImage.Height), GraphicsUnit.Pixel);
					} else {
						gr.DrawImage(this.fButtonImage, rect, new Rectangle((fButtonImage.Width / 2), 0, (fButtonImage.Width / 2), fButtonImage.Height), GraphicsUnit.Pixel);
					}
				} else {
					if (EnabledInverseImage) {
						gr.DrawImage(this.ButtonImage, rect, new Rectangle((ButtonImage.Width / 2), 0, (ButtonImage.Width / 2), ButtonImage.Height), GraphicsUnit.Pixel);
					} else {
						gr.DrawImage(this.fButtonImage, rect, new Rectangle(0, 0, (fButtonImage.Width / 2), fButtonImage.Height), GraphicsUnit.Pixel);
					}
				}
			}
			if (Config.EnabledDebugger) {
				gr.DrawRectangle(Config.PenRed, rect);
			}
		}
		protected override void DrawImageSecond(Graphics gr)
		{
			// Handles only the two-part modes; otherwise the base Btn draws the second image.
			if (this.ButtonSecondImageTwoPart | this.ButtonSecondImageTwoPartForDis) {
				bool flagSelected = false;
				if (this.ButtonSecondImageTwoPartForDis) {
					flagSelected = !this.Enabled;
				}
				if (this.ButtonSecondImageTwoPart) {
					flagSelected = this.fStaySecDown;
				}
				// Uses the same offset as DrawImage for the current style and border, so both
				// images shift together when pressed.
				int Offset = 0;
				int imgWidth = fButtonSecImage.Width / 2;
				if (Display.CurrentStyle.StyleFlat > 0) {
					if (down | fStayDown) {
						Offset = 1;
					} else {
						Offset = 0;
					}
				} else if (fBorderStyle == tBorderStyle.Double) {
					if (down | fStayDown) {
						Offset = 3;
					} else {
						Offset = 2;
					}
				} else {
					if (down | fStayDown) {
						Offset = 2;
					} else {
						Offset = 1;
					}
				}
				Rectangle rect;
				// A half that fits strictly inside the inset area is drawn at natural size and
				// centred. Otherwise it is scaled by the smaller side ratio and centred. Example:
				// Width and Height 30, Offset 1 and a 40x20 half give ratio 0.7 and a 28x14 rect
				// at 1,8.
				if ((Width - Offset * 2 > imgWidth) && (Height - Offset * 2 > fButtonSecImage.Height)) {
					rect = new Rectangle(Offset + (Width - Offset * 2 - imgWidth) / 2, Offset + (Height - Offset * 2 - fButtonSecImage.Height) / 2, imgWidth, fButtonSecImage.Height);
				} else {
					float koef = (float)((Width - Offset * 2)) / (float)imgWidth;
					float tempKoef = (float)((Height - Offset * 2)) / (float)fButtonSecImage.Height;
					if (tempKoef < koef) {
						koef = tempKoef;
					}
					int xW = System.Convert.ToInt32(imgWidth * koef);
					int yW = System.Convert.ToInt32(fButtonSecImage.Height * koef);
					rect = new Rectangle(Offset + (Width - Offset * 2 - xW) / 2, Offset + (Height - Offset * 2 - yW) / 2, xW, yW);
				}
				// Selected uses the right half. The fallback key colour is that half's top-left
				// pixel, just as the left-half branch keys on its own top-left pixel.
				if (flagSelected) {
					if (imageAttrBS != null) {
						gr.DrawImage(fButtonSecImage, rect, imgWidth, 0, imgWidth, fButtonSecImage.Height, GraphicsUnit.Pixel, imageAttrBS);
					} else {
						ImageAttributes imageAttr = new ImageAttributes();
						Bitmap tempBmp = new Bitmap(fButtonSecImage);
						Color Temp = tempBmp.GetPixel(imgWidth, 0);
						imageAttr.SetColorKey(Temp, Temp);
						tempBmp.Dispose();
						gr.DrawImage(fButtonSecImage, rect, imgWidth, 0, imgWidth, fButtonSecImage.Height, GraphicsUnit.Pixel, imageAttr);
					}
				} else {
					if (imageAttrBS != null) {
						gr.DrawImage(fButtonSecImage, rect, 0, 0, imgWidth, fButtonSecImage.Height, GraphicsUnit.Pixel, imageAttrBS);
					} else {
						ImageAttributes imageAttr = new ImageAttributes();
						Bitmap tempBmp = new Bitmap(fButtonSecImage);
						Color Temp = tempBmp.GetPixel(0, 0);
						imageAttr.SetColorKey(Temp, Temp);
						tempBmp.Dispose();
						gr.DrawImage(fButtonSecImage, rect, 0, 0, imgWidth, fButtonSecImage.Height, GraphicsUnit.Pixel, imageAttr);
					}
				}
				return;
			}
			base.DrawImageSecond(gr);
		}
		protected override void DrawText(Graphics gr)
		{
			// OnText replaces Text only while On, and only if it is not empty.
			string tmpText = Text;
			if (On) {
				if (OnText != string.Empty) {
					tmpText = OnText;
				}
			}
			// Only an enabled button updates the brush, so a disabled one keeps the inactive
			// colour set in Draw.
			if (this.Enabled) {
				if ((down | On) | fStayDown) {
					fTextBrush.Color = this.SelectedForeColor;
				} else {
					fTextBrush.Color = this.ForeColor;
				}
			}
			// With Config.GetPlatformCE set, text containing '\n' is split and each line, with
			// '\r' removed, is drawn in its own row one "W" height tall. The spare height is
			// halved for Center, dropped for Near and left above the text for Far. Example: Height
			// 40, rows of 14 and two lines leave 12, so centred rows start at 6 and 20.
			if (Config.GetPlatformCE) {
				string[] StrNew = tmpText.Split('\n');
				if (down | fStayDown) {
					if (StrNew.Length != 1) {
						int YLines = System.Convert.ToInt32(gr.MeasureString("W", Font).Height);
						int OffsY = Height - YLines * StrNew.Length;
						if (TextAlignment.LineAlignment == StringAlignment.Center) {
							OffsY /= 2;
						}
						if (TextAlignment.LineAlignment == StringAlignment.Near) {
							OffsY = 0;
						}
						for (int i = 0; i < StrNew.Length; i++) {
							gr.DrawString(StrNew[i].Replace("\r", ""), Font, fTextBrush, new Rectangle(1, 1 + OffsY + i * YLines, Width, YLines), TextAlignment);
						}
					} else {
						gr.DrawString(tmpText, Font, fTextBrush, new Rectangle(1, 1, Width, Height), TextAlignment);
					}
				} else {
					if (StrNew.Length != 1) {
						int YLines = System.Convert.ToInt32(gr.MeasureString("W", Font).Height);
						int OffsY = Height - YLines * StrNew.Length;
						if (TextAlignment.LineAlignment == StringAlignment.Center) {
							OffsY /= 2;
						}
						if (TextAlignment.LineAlignment == StringAlignment.Near) {
							OffsY = 0;
						}
						for (int i = 0; i < StrNew.Length; i++) {
							gr.DrawString(StrNew[i].Replace("\r", ""), Font, fTextBrush, new Rectangle(0, OffsY + i * YLines, Width, YLines), TextAlignment);
						}
					} else {
						gr.DrawString(tmpText, Font, fTextBrush, new Rectangle(0, 0, Width, Height), TextAlignment);
					}
				}
			} else {
				// Otherwise one DrawString fills a box widened by -offsCorr on each side: Width 80
				// and offsCorr -3 give a box from -3 to 83. Pressed or held down shifts it one
				// pixel right and down, while On alone does not.
				if (down | fStayDown) {
					gr.DrawString(tmpText, Font, fTextBrush, new Rectangle(1 + offsCorr, 1, Width - 2 * offsCorr, Height), TextAlignment);
				} else {
					gr.DrawString(tmpText, Font, fTextBrush, new Rectangle(offsCorr, 0, Width - 2 * offsCorr, Height), TextAlignment);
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
