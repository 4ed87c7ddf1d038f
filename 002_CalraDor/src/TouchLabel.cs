/*
 * A Windows Forms label that renders into an off-screen bitmap and copies that bitmap to the
 * screen when painted. Each property setter and each enabled, scroll or size change calls
 * InvalidateAll, which fills the buffer with the active or inactive background, draws the text,
 * then draws the border, and Invalidate then makes OnPaint copy the buffer. OnResize rebuilds the
 * buffer at the new size. OnHandleDestroyed disposes the buffer, pen, brush and scroll bar, and
 * OnHandleCreated recreates the ones that are null. Text can be kept on one line, split on
 * newlines, cut with "..." to fit, or scrolled with a vertical scroll bar that is created only
 * when the lines overflow.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalraDor
{
	public class TouchLabel : System.Windows.Forms.Control
	{
		private Pen fBorderPen = new Pen(SystemColors.ControlLight);
		private SolidBrush fTextBrush = new SolidBrush(SystemColors.GrayText);
		private bool visibleAllText = true;
		private bool bScrollEnable;
		private VScrollBar vscrollBar = null;
		private int lineHeight;

		/// <summary>
		/// Off-screen surface that InvalidateAll draws on and OnPaint copies; graphicsBuffer is
		/// also used to measure "..." whenever the font is set.
		/// </summary>
		private Bitmap bitmapBuffer;
		private Graphics graphicsBuffer;
		private bool multiLine;

		/// <summary>
		/// Size the buffer was last built for, so OnResize skips the rebuild when the size has not
		/// really changed.
		/// </summary>
		private int oldWidth;
		private int oldHeight;
		private System.Drawing.Color fBorderColor = System.Drawing.SystemColors.ControlLight;
		private System.Drawing.Color fInactiveForeColor = System.Drawing.SystemColors.GrayText;
		private System.Drawing.Color fInactiveBackColor = System.Drawing.SystemColors.ControlLight;
		private System.Drawing.Color fInactiveBorderColor = System.Drawing.SystemColors.ControlLight;
		private TouchLabel.tTextAlign fTextAlign = tTextAlign.MiddleCenter;
		private TouchLabel.tBorderStyle fBorderStyle = tBorderStyle.Lowered;

		/// <summary>
		/// Pixel width of "..." in the current font, reserved when a line is cut; lineHeight is the
		/// height of that same string and is used as the row height while scrolling.
		/// </summary>
		private int trimWidthPoint;
		private System.ComponentModel.IContainer components;

		public TouchLabel()
		{
			// The control is never smaller than 6x6; OnResize enforces the same floor.
			if (this.Height < 6)
				this.Height = 6;
			if (this.Width < 6)
				this.Width = 6;

			// A small placeholder buffer lets the measuring below work before any resize or handle
			// creation builds the real one.
			bitmapBuffer = new Bitmap(10, 10);
			graphicsBuffer = Graphics.FromImage(bitmapBuffer);

			InitializeComponent();

			SizeF os = graphicsBuffer.MeasureString("...", this.Font);
			trimWidthPoint = (int)os.Width;
			lineHeight = (int)os.Height;
		}

		public event EventHandler ColorChanged;

		protected virtual void OnColorChanged(EventArgs e)
		{
			if (ColorChanged != null)
				ColorChanged(this, e);
		}

		/// <summary>
		/// When false, DrawText cuts each line that is wider than the client area and appends
		/// "...".
		/// </summary>
		public bool VisibleAllText
		{
			get { return visibleAllText; }
			set
			{
				// Like the other setters here, redraws only when the value actually changes.
				if (visibleAllText != value)
				{
					visibleAllText = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}

		#region 스크롤 가능여부
		/// <summary>
		/// When true and the lines are taller than the client area, DrawText adds a scroll bar and
		/// lays the lines out from the top, whatever the vertical alignment.
		/// </summary>
		public bool ScrollEnable
		{
			get { return bScrollEnable; }
			set
			{
				if (bScrollEnable != value)
				{
					bScrollEnable = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		#endregion //스크롤 가능여부

		#region 개행 문자 개행 여부
		/// <summary>
		/// When true, Text is split into lines on '\n'; when false, line breaks are shown as box
		/// characters on one line.
		/// </summary>
		public bool MultiLine
		{
			get { return multiLine; }
			set
			{
				if (multiLine != value)
				{
					multiLine = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		#endregion //개행 문자 개행 여부

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if (base.Text != value)
				{
					base.Text = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}

		#region 텍스트 얼라인
		public tTextAlign TextAlign
		{
			get
			{
				return fTextAlign;
			}
			set
			{
				if (fTextAlign != value)
				{
					fTextAlign = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		#endregion 텍스트 얼라인

		#region 라벨 테두리 스타일
		public enum tBorderStyle
		{
			None,
			Single,
			Raised,
			Lowered
		}
		public tBorderStyle BorderStyle
		{
			get
			{
				return fBorderStyle;
			}
			set
			{
				if (fBorderStyle != value)
				{
					fBorderStyle = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		#endregion 라벨 테두리 스타일

		#region 라벨 색깔 지정
		/// <summary>
		/// Writes straight to the base colors, skipping the overridden setters' own redraws, so the
		/// control is redrawn only once.
		/// </summary>
		public void SetColors(Color Text, Color Back, Color Border)
		{
			base.ForeColor = Text;
			base.BackColor = Back;
			this.fBorderColor = Border;

			InvalidateAll();
			Invalidate();
		}
		public void SetColors(Color Text, Color Back, Color Border,
			Color InactiveText, Color InactiveBack, Color InactiveBorder)
		{
			base.ForeColor = Text;
			base.BackColor = Back;
			this.fBorderColor = Border;
			this.fInactiveForeColor = InactiveText;
			this.fInactiveBackColor = InactiveBack;
			this.fInactiveBorderColor = InactiveBorder;

			InvalidateAll();
			Invalidate();
		}

		public Color BorderColor
		{
			get { return fBorderColor; }
			set
			{
				if (fBorderColor != value)
				{
					fBorderColor = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				if (base.ForeColor != value)
				{
					base.ForeColor = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				if (base.BackColor != value)
				{
					base.BackColor = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		public Color InactiveForeColor
		{
			get { return fInactiveForeColor; }
			set
			{
				if (fInactiveForeColor != value)
				{
					fInactiveForeColor = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		public Color InactiveBackColor
		{
			get { return fInactiveBackColor; }
			set
			{
				if (fInactiveBackColor != value)
				{
					fInactiveBackColor = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		public Color InactiveBorderColor
		{
			get { return fInactiveBorderColor; }
			set
			{
				if (fInactiveBorderColor != value)
				{
					fInactiveBorderColor = value;
					InvalidateAll();
					Invalidate();
				}
			}
		}
		#endregion 라벨 색깔 지정

		#region 폰트 지정
		public override System.Drawing.Font Font
		{
			get { return base.Font; }
			set
			{
				// If TelmeDor.Config.GetPlatformCE is false, every assignment is applied; if it is
				// true, only a font differing in name, size or style is applied. Applying a font
				// remeasures "..." so trimming and scrolling use the new metrics.
				if (!TelmeDor.Config.GetPlatformCE
					|| base.Font.Name != value.Name
					|| base.Font.Size != value.Size
					|| base.Font.Style != value.Style)
				{
					base.Font = value;
					SizeF os = graphicsBuffer.MeasureString("...", this.Font);
					trimWidthPoint = (int)os.Width;
					lineHeight = (int)os.Height;

					InvalidateAll();
					Invalidate();
				}
			}
		}
		#endregion //폰트 지정

		#region 배경 스타일 지정 관련 함수
		/// <summary>
		/// Sinlge 라인 스타일의 배경을 그림
		/// </summary>
		/// <param name="bordercolor">배경 스타일의 색</param>
		protected virtual void DrawSFrame(Graphics gr, System.Drawing.Color bordercolor)
		{
			// Draws a one-pixel rectangle along the outermost ring of pixels.
			fBorderPen.Color = bordercolor;
			fBorderPen.Width = 1;
			gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
			gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);
			gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1, Height - 1);
			gr.DrawLine(fBorderPen, 0, Height - 1, Width - 1, Height - 1);
		}

		/// <summary>
		/// 2단계 높낮이 스타일의 배경을 그림(raise, lower)
		/// </summary>
		protected virtual void DrawFrame(Graphics gr,
			System.Drawing.Color c1,
			System.Drawing.Color c2,
			System.Drawing.Color c3,
			System.Drawing.Color c4)
		{
			// Outer ring: c1 on top and left, c4 on bottom and right. Inner ring: c2 on top and
			// left, c3 on bottom and right. The colors chosen in InvalidateAll make it look raised
			// or sunken.
			fBorderPen.Color = c1;
			gr.DrawLine(fBorderPen, 0, 0, Width - 1, 0);
			gr.DrawLine(fBorderPen, 0, 0, 0, Height - 1);

			fBorderPen.Color = c4;
			gr.DrawLine(fBorderPen, 1, Height - 1, Width - 1, Height - 1);
			gr.DrawLine(fBorderPen, Width - 1, Height - 1, Width - 1, 1);

			fBorderPen.Color = c2;
			gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
			gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);

			fBorderPen.Color = c3;
			gr.DrawLine(fBorderPen, 2, Height - 2, Width - 2, Height - 2);
			gr.DrawLine(fBorderPen, Width - 2, Height - 2, Width - 2, 2);
		}
		#endregion 배경 스타일 지정 관련 함수

		#region 텍스트 그림
		protected virtual void DrawText(Graphics gr, System.Drawing.Color textcolor)
		{
			// Empty or null text draws nothing, and any existing scroll bar is then left as it is.
			if (Text != null && Text != "")
			{
				fTextBrush.Color = textcolor;

				SizeF os;
				int x, y;
				int startSpace;
				string[] seperateText;
				if (multiLine)
				{
					// Only '\n' splits, so a '\r' from "\r\n" remains at the end of each line.
					seperateText = Text.ToString().Split(("\n").ToCharArray());
				}
				else
				{
					seperateText = new string[1];
					seperateText[0] = Text;
					// Each CR and LF becomes its own box, so "a\r\nb" shows as "a□□b".
					seperateText[0] = seperateText[0].Replace("\r", "□");
					seperateText[0] = seperateText[0].Replace("\n", "□");
				}

				float centerAlignCalibration = seperateText.Length - 1;
				centerAlignCalibration /= 2;

				#region 스크롤바가 있는 경우
				int sequence = 0;
				int scrollValue = 0;

				if (bScrollEnable)
				{
                    // The bar is created once, then repositioned on every draw to a 17-pixel strip
                    // at the right edge, inset 1 pixel top and bottom.
                    if (this.lineHeight * seperateText.Length > this.ClientSize.Height)
                    {
                        if (this.vscrollBar == null)
                        {
                            this.vscrollBar = new VScrollBar();
                            this.vscrollBar.Bounds = new Rectangle(this.ClientSize.Width - 18, 1, 17, this.ClientSize.Height - 2);
                            
                            this.vscrollBar.ValueChanged += new EventHandler(this.vscrollBar_ValueChanged);
                            this.Controls.Add(this.vscrollBar);
                        }

                        this.vscrollBar.Bounds = new Rectangle(this.ClientSize.Width - 18, 1, 17, this.ClientSize.Height - 2);

						// For 20 lines, a client height of 100 and a lineHeight of 15: 100 / 15 =
						// 6 visible rows, so Maximum = 20 - 6 + 9 = 23.
						this.vscrollBar.Maximum = (seperateText.Length - ClientSize.Height / lineHeight) + 9;
                    }
                    else
                    {
						// When the text fits, the bar is detached from Controls and then disposed,
						// so the next overflow creates a new one.
						if (this.Controls.Contains(this.vscrollBar))
							this.Controls.Remove(this.vscrollBar);
						if (this.vscrollBar != null)
						{
							this.vscrollBar.Dispose();
							this.vscrollBar = null;
						}
					}
				}
                else
				{
					if (this.Controls.Contains(this.vscrollBar))
						this.Controls.Remove(this.vscrollBar);
					if (this.vscrollBar != null)
					{
						this.vscrollBar.Dispose();
						this.vscrollBar = null;
					}
				}

				// The bar's value is the index of the first line drawn; scrollValue moves centred
				// and right-aligned text 17 pixels left, clear of the bar.
				if (vscrollBar != null)
				{
					sequence = this.vscrollBar.Value;
					scrollValue = 17;
				}

				// A start index past the last line falls back to the first line.
				if (sequence > seperateText.Length)
					sequence = 0;
				#endregion //스크롤바가 있는 경우

				for (int index = sequence; index < seperateText.Length; index++)
				{
					os = gr.MeasureString(seperateText[index], Font);
					if (!visibleAllText)
					{
						if (os.Width > ClientSize.Width - 2)
						{
							int charCount = seperateText[index].Length;
							float avearge = os.Width / charCount;
							int TextExcludeCharCount = (int)((ClientSize.Width - 2 - trimWidthPoint) / avearge);
							if (TextExcludeCharCount > 0)
							{
								seperateText[index] = seperateText[index].Substring(0, TextExcludeCharCount) + "...";
							}
							os = gr.MeasureString(seperateText[index], Font);
						}
					}

					x = (int)os.Width;
					y = (int)os.Height;

					#region startSpace
					// Inset from the edge matching the border thickness: 2 with no border, 3 for
					// the one-pixel frame and 4 for the two-pixel frames.
					switch (fBorderStyle)
					{
						case tBorderStyle.None:
							startSpace = 2;
							break;
						case tBorderStyle.Single:
							startSpace = 3;
							break;
						default:
							startSpace = 4;
							break;
					}
					#endregion //startSpace

					int space = (int)(os.Height * (centerAlignCalibration - index));

					// Top rows stack downward from the inset and Bottom rows stack upward, so the
					// last line sits at the inset from the bottom. Middle rows use the offset
					// computed above. The index here is the absolute line number, not the number
					// of rows drawn.
					switch (fTextAlign)
					{
						case tTextAlign.TopLeft:
							x = startSpace;
							y = startSpace + (y * index);
							break;
						case tTextAlign.TopCenter:
							x = (ClientRectangle.Width - x - scrollValue) / 2;
							y = startSpace + (y * index);
							break;
						case tTextAlign.TopRight:
							x = ClientRectangle.Width - x - startSpace - scrollValue;
							y = startSpace + (y * index);
							break;
						case tTextAlign.MiddleLeft:
							x = startSpace;
							y = (ClientRectangle.Height - y) / 2 - space;
							break;
						case tTextAlign.MiddleCenter:
							x = (ClientRectangle.Width - x - scrollValue) / 2;
							y = (ClientRectangle.Height - y) / 2 - space;
							break;
						case tTextAlign.MiddleRight:
							x = ClientRectangle.Width - x - startSpace - scrollValue;
							y = (ClientRectangle.Height - y) / 2 - space;
							break;
						case tTextAlign.BottomLeft:
							x = startSpace;
							y = ClientRectangle.Height - y - startSpace - (y * (seperateText.Length - index - 1));
							break;
						case tTextAlign.BottomCenter:
							x = (ClientRectangle.Width - x - scrollValue) / 2;
							y = ClientRectangle.Height - y - startSpace - (y * (seperateText.Length - index - 1));
							break;
						case tTextAlign.BottomRight:
							x = ClientRectangle.Width - x - startSpace - scrollValue;
							y = ClientRectangle.Height - y - startSpace - (y * (seperateText.Length - index - 1));
							break;
					}

					// With scrolling enabled, y is always recomputed from the top by lineHeight
					// relative to the first visible line, overriding the vertical alignment even
					// when no bar is shown.
					if (bScrollEnable)
						y = startSpace + (lineHeight * (index - sequence));

					gr.DrawString(seperateText[index], Font, fTextBrush, x, y);
				}
			}
		}
		#endregion 텍스트 그림

		/// <summary>
		/// Scrolling redraws the buffer starting from the bar's new value.
		/// </summary>
		private void vscrollBar_ValueChanged(object sender, EventArgs e)
		{
			InvalidateAll();
			Invalidate();
		}

		/// <summary>
		/// After this the buffer fields are null, so redraw requests draw nothing until the handle is created again.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (bitmapBuffer != null)
			{
				bitmapBuffer.Dispose();
				bitmapBuffer = null;
			}
			if (graphicsBuffer != null)
			{
				graphicsBuffer.Dispose();
				graphicsBuffer = null;
			}
			if (fBorderPen != null)
			{
				fBorderPen.Dispose();
				fBorderPen = null;
			}
			if (vscrollBar != null)
			{
				vscrollBar.Dispose();
				vscrollBar = null;
			}
			if (fTextBrush != null)
			{
				fTextBrush.Dispose();
				fTextBrush = null;
			}

			base.OnHandleDestroyed(e);
		}
		/// <summary>
		/// Rebuilds resources released in OnHandleDestroyed; the brush color set here is replaced
		/// on the next draw. A new buffer is made at the current size and filled at once.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			if (fBorderPen == null)
				fBorderPen = new Pen(fBorderColor);
			if (fTextBrush == null)
				fTextBrush = new SolidBrush(fInactiveForeColor);
			if (bitmapBuffer == null)
			{
				bitmapBuffer = new Bitmap(Width, Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer);
				InvalidateAll();
			}

			base.OnHandleCreated(e);
		}
		/// <summary>
		/// Left empty because OnPaint copies a bitmap that covers the whole control, so no separate
		/// erase pass is done.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(bitmapBuffer, 0, 0);

			base.OnPaint(e);
		}
		/// <summary>
		/// Redraws so that the inactive color set is used when disabled and the normal one when
		/// enabled.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			InvalidateAll();
			Invalidate();

			base.OnEnabledChanged(e);
		}

		/// <summary>
		/// Text is drawn before the border, so the border pixels overwrite any text that reaches
		/// the edges.
		/// </summary>
		private void InvalidateAll()
		{

			System.Drawing.Color mBorderColor;
			System.Drawing.Color mTextColor;
			System.Drawing.Color mBgColor;

			if (this.Enabled)
			{
				mBorderColor = this.BorderColor;
				mTextColor = this.ForeColor;
				mBgColor = this.BackColor;
			}
			else
			{
				mBorderColor = this.InactiveBorderColor;
				mTextColor = this.InactiveForeColor;
				mBgColor = this.InactiveBackColor;
			}

			if (graphicsBuffer != null)
			{
				// Clear 배경
				graphicsBuffer.Clear(mBgColor);
				DrawText(graphicsBuffer, mTextColor);
				switch (fBorderStyle)
				{
					case tBorderStyle.None: break;
					case tBorderStyle.Single:
						DrawSFrame(graphicsBuffer, mBorderColor);
						break;
					case tBorderStyle.Lowered:
						// Lowered uses 7/8 outer top-left, 5/8 inner top-left, 7/8 inner
						// bottom-right and the full color outer bottom-right. For a border of
						// (200,200,200), this gives 175 and 125 using integer division. FromArgb
						// with three values produces opaque colors.
						DrawFrame(graphicsBuffer, System.Drawing.Color.FromArgb(mBorderColor.R * 7 / 8, mBorderColor.G * 7 / 8, mBorderColor.B * 7 / 8), System.Drawing.Color.FromArgb(mBorderColor.R * 5 / 8, mBorderColor.G * 5 / 8, mBorderColor.B * 5 / 8), System.Drawing.Color.FromArgb(mBorderColor.R * 7 / 8, mBorderColor.G * 7 / 8, mBorderColor.B * 7 / 8), mBorderColor);
						break;
					default:
						// Raised (the default branch) puts the full color on the inner top-left
						// and the 5/8 shade on the outer bottom-right, which reverses the
						// lighting.
						DrawFrame(graphicsBuffer, System.Drawing.Color.FromArgb(mBorderColor.R * 7 / 8, mBorderColor.G * 7 / 8, mBorderColor.B * 7 / 8), mBorderColor, System.Drawing.Color.FromArgb(mBorderColor.R * 7 / 8, mBorderColor.G * 7 / 8, mBorderColor.B * 7 / 8), System.Drawing.Color.FromArgb(mBorderColor.R * 5 / 8, mBorderColor.G * 5 / 8, mBorderColor.B * 5 / 8));
						break;
				}
			}
		}

		/// <summary>
		/// Setting Width or Height below 6 inside this method raises OnResize again before the
		/// buffer is built here.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (oldWidth != Width || oldHeight != Height)
			{
				oldWidth = Width;
				oldHeight = Height;

				if (bitmapBuffer != null)
				{
					bitmapBuffer.Dispose();
					bitmapBuffer = null;
				}
				if (graphicsBuffer != null)
				{
					graphicsBuffer.Dispose();
					graphicsBuffer = null;
				}

				if (Width < 6)
					Width = 6;
				if (Height < 6)
					Height = 6;

				bitmapBuffer = new Bitmap(Width, Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer);

				// The base Resize event is raised before the buffer is redrawn.
				base.OnResize(e);
				InvalidateAll();
				Invalidate();
			}
		}

		/// <summary>
		/// Only forwards; changing Text through the overridden setter is what redraws the buffer.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
		}

		#region enum
		/// <summary>
		/// Nine alignments combining a vertical position (Top, Middle, Bottom) with a horizontal
		/// one (Left, Center, Right), interpreted by DrawText.
		/// </summary>
		public enum tTextAlign
		{
			TopLeft,
			TopCenter,
			TopRight,
			MiddleLeft,
			MiddleCenter,
			MiddleRight,
			BottomLeft,
			BottomCenter,
			BottomRight

		}
		#endregion enum

		#region Component Designer generated code
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.Size = new Size(10, 10);
		}
		#endregion Component Designer generated code
		/// <summary>
		/// Releases only the component container; the bitmap, pen, brush and scroll bar are
		/// released in OnHandleDestroyed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
