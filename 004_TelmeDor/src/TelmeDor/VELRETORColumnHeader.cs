using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace TelmeDor
{
	/// <summary>
	/// VELRETOR Interface Suite: VELRETORColumnHeader Control
	/// </summary>
	public class VELRETORColumnHeader : UserControl
	{
		#region declarations

		/// <summary>
		/// Text align type (CE not supports the same Enum name)
		/// </summary>
		public enum tTextAlign: int { 
			/// <summary>Left</summary>
			Left,
			/// <summary>Center</summary>
			Center, 
			/// <summary>Right</summary>
			Right
		}


		/// <summary>
		/// Button state
		/// </summary>
		public enum tButtonState: int { 
			/// <summary>button is up</summary>
			StayUp,
			/// <summary>button up</summary>
			Up,
			/// <summary>button is down</summary>
			Down,
			/// <summary>button stay down</summary>
			StayDown
		}

		/// <summary>
		/// Text is used to present part of sortable list (if TextUpDown is not None) 
		/// </summary>
		public enum tTextUpDown: int { 
			/// <summary>none</summary>
			None,
			/// <summary>Text will be up</summary>
			Up,
			/// <summary>Text will be down</summary>
			Down,
			/// <summary>The name other forms give None</summary>
			Invariant = None
		}

		/// <summary>
		/// Bitmat buffer for drawing in OnPaint method
		/// </summary>
		private Bitmap bitmapBuffer;
		/// <summary>
		/// Graphics variables for drawing in OnPaint method
		/// </summary>
		private Graphics graphicsBuffer;

		private Pen fBorderPen = new Pen(SystemColors.GrayText);
		private SolidBrush fTextBrush = new SolidBrush(SystemColors.GrayText);
		private Pen fTextPen = new Pen(Color.Black);

		private tTextAlign fTextAlign;
		private bool bMouseMove;
		private int mouseMovePos;
		private int getControlWidth;

		private int oldWidth;
		private int oldHeight;

		private tButtonState fButtonState = tButtonState.Up;

		/// <summary>
		/// String bottom border color
		/// </summary>		
		protected Color fBorderColor = System.Drawing.Color.Gray;

		private System.ComponentModel.IContainer components;

		private tTextUpDown fTextUpDown;
		/// <summary>
		/// Property get and set if Text Sort is Up, Down or None
		/// </summary>
		public tTextUpDown TextUpDown
		{
			get 
			{ 
				return fTextUpDown;
			}
			set
			{
				if(fTextUpDown!= value)
				{
					fTextUpDown = value;
					this.Invalidate(); 
				}
			}
		}
		/// <summary>
		/// Returns if move mouse position is used (edge of control)
		/// </summary>
		public bool MoveMousePos
		{
			get
			{
				return bMouseMove;
			}
		}
		/// <summary>
		/// Returns the state of Column Header
		/// </summary>
		public tButtonState ButtonState
		{
			get
			{
				return fButtonState;
			}
		}
		/// <summary>
		/// Returns if move mouse position is used (edge of control which is used for resizing
		/// </summary>
		public int MoveMousePosCord
		{
			get
			{
				return mouseMovePos;
			}
		}

		/// <summary>
		/// Text alignment
		/// </summary>
		public tTextAlign TextAlign
		{
			get 
			{ 
				return fTextAlign;
			}
			set
			{
				if(fTextAlign!= value)
				{
					fTextAlign = value;
					this.Invalidate(); 
				}
			}
		}
		
		/// <summary>
		/// Text in Column Header
		/// </summary>
		public override string Text
		{
			get { return base.Text; }
			set
			{
				if(value!= base.Text)
				{
					base.Text = value;
					this.Invalidate(); //force control to be redrawn because of changed Text
				}
			}
		}
		/// <summary>
		/// Text color
		/// </summary>
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				if(value!= base.ForeColor)
				{
					base.ForeColor = value;
					if(fTextPen == null)
					{
						fTextPen = new Pen(ForeColor);
					}
					else
					{
						fTextPen.Color = value;
					}
				}
			}
		}
		/// <summary>
		/// Button Border Color
		/// </summary>
		public Color BorderColor
		{
			get{ return this.fBorderColor; }
			set{ fBorderColor = value; }
		}

		#endregion
	
		/// <summary>
		/// Constructor to create control
		/// </summary>
		public VELRETORColumnHeader()
		{
			this.DoubleBuffered = Config.DoubleBuffered;
			//Minimum control size is 10x10 
			if(this.Height < 10) this.Height = 10;
			if(this.Width < 10) this.Width = 10;
			//bitmap and its Graphics for drawing in OnPaint method are created
			bitmapBuffer   = new Bitmap(10, 10);
			// Placeholder buffer so OnPaint has a target before the first resize. OnResize
			// replaces it with a bitmap the size of the control once InitializeComponent sets the
			// size.
			graphicsBuffer = Graphics.FromImage(bitmapBuffer);
			//Initial values for variables
			Text = "VELRETORColumnHeader";
			this.TabStop = false;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Name = "VELRETORColumnHeader";
			this.Size = new Size(50, 20);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Method for drawing Text in OnPaint method. 
		/// </summary>
		/// <param name="gr">Graphics where to draw Text</param>
		protected virtual void DrawText(Graphics gr)
		{
			if(Text != null && Text != "")
			{
				if(this.Text == "") return;
				//draw string
				//set text brush color
				if(Enabled == true)
				{
					fTextBrush.Color = ForeColor;
				}
				else
				{
					fTextBrush.Color = SystemColors.GrayText;
				}
				//get how big part of control area is needed to draw it
				SizeF stringSize = gr.MeasureString(this.Text, this.Font);
				//get size of dots so 
				SizeF stringDots = gr.MeasureString( "...", Font );

				SizeF mdUpDowm = new SizeF(0,0);
				if(fTextUpDown != tTextUpDown.None) 
				{
					mdUpDowm = gr.MeasureString( "Q", this.Font );
				}
				// When a sort arrow is shown, its width (that of "Q") is taken off the measured
				// text width before the fit test below.
				stringSize.Width = stringSize.Width - mdUpDowm.Width;
				Size textSize = Size.Empty;
				//text position (point where to start writing)
				int x = 0;
				int y = 0;
				int offSet = 0;

				// While pressed, the text and arrow move one pixel right and down, so the header
				// looks pushed in.
				if(fButtonState == tButtonState.Down || fButtonState == tButtonState.StayDown)
				{
					offSet = 1; 
				}

				textSize.Width = (int)stringSize.Width;
				// Rounds a fractional width up, so text never gets less room than it measured:
				// 37.2 becomes 38, while 37.0 stays 37.
				if (stringSize.Width - textSize.Width != 0)
				{
					textSize.Width = textSize.Width + 1;
				}

				textSize.Height = (int)stringSize.Height;
				string drTest = this.Text;

				//if string does not fit in control read till point of no return

				if(textSize.Width > this.ClientSize.Width - 4)
				{
					int strLen = this.Text.Length;
					float perChar = stringSize.Width/ strLen;

					int nLen = (int)((this.ClientSize.Width-4 - (int)stringDots.Width)/ perChar);

					if(nLen > 0)
					{
						drTest = this.Text.Substring(0, nLen) + "...";
					}
				}

				//determine position where text is showed
				StringFormat stringFormat = new StringFormat();
				// Text starts 2 pixels in, plus the arrow width, so it does not overlap the arrow.
				x = System.Convert.ToInt32( 2 + mdUpDowm.Width);
				y = (this.ClientRectangle.Height-textSize.Height) / 2;
				switch(fTextAlign)
				{					
					case tTextAlign.Left:
						stringFormat.Alignment = StringAlignment.Near;
						break;
					case tTextAlign.Center:
						stringFormat.Alignment = StringAlignment.Center;
						break;
					case tTextAlign.Right:
						stringFormat.Alignment = StringAlignment.Far;
						break;
					default:
						break;
				}
				// Draw string to the bitmap.
				if(fTextUpDown != tTextUpDown.None)
				{
					// The arrow is a vertical stem, slightly narrower and shorter than "Q",
					// centred in the arrow slot. For Up the two head strokes meet at the stem's
					// bottom end; for Down they meet at its top end.
					int strSelWith = System.Convert.ToInt32(mdUpDowm.Width)-2;
					int strSelHeight = System.Convert.ToInt32(mdUpDowm.Height)-4;
					gr.DrawLine(fTextPen,2+offSet+strSelWith/2,y+offSet,    
						                 2+offSet+strSelWith/2,y+offSet+strSelHeight);
					if(fTextUpDown == tTextUpDown.Up)
					{
						gr.DrawLine(fTextPen, 2 + offSet, y + offSet + strSelHeight-strSelWith/2, 
											  2 + offSet+strSelWith/2,y+offSet+strSelHeight);
						gr.DrawLine(fTextPen, 2 + offSet+strSelWith, y + offSet + strSelHeight-strSelWith/2, 
											  2 + offSet + strSelWith/2, y + offSet + strSelHeight);
					}
					if(fTextUpDown == tTextUpDown.Down)
					{
						gr.DrawLine(fTextPen, 2 + offSet, y + offSet + strSelWith / 2,
											  2 + offSet + strSelWith / 2, y + offSet);
						gr.DrawLine(fTextPen, 2 + offSet + strSelWith, y + offSet + strSelWith / 2,
											  2 + offSet + strSelWith / 2, y + offSet);
					}
				}
				gr.DrawString(drTest, 
					this.Font, 
					fTextBrush, 
					new RectangleF( (float)(x + offSet), (float)(y+offSet), 
									(float)(Width - x - 2), (float)textSize.Height),
								stringFormat);
			}
		}

		/// <summary>
		/// Methot to draw colum header fraim
		/// </summary>
		/// <param name="gr">Graphics to draw</param>
		/// <param name="c1">Outer color of the right and bottom edges.</param>
		/// <param name="c2">Outer color of the top and left edges.</param>
		/// <param name="c3">Inner color of the top and left edges.</param>
		/// <param name="c4">Inner color of the right and bottom edges.</param>
		protected virtual void DrawFrame(Graphics gr, Color c1, Color c2, Color c3, Color c4)
		{
			//border
			fBorderPen.Width = 1;
			fBorderPen.DashStyle = DashStyle.Solid;
			//light part
			fBorderPen.Color = c2;
			//top and left
			gr.DrawLine(fBorderPen, 0, 0, Width - 1 , 0);
			gr.DrawLine(fBorderPen, 0, 0, 0 , Height - 1);

			//inside light part
			fBorderPen.Color = c3;
			//top and left
			gr.DrawLine(fBorderPen, 1, 1, Width - 2, 1);
			gr.DrawLine(fBorderPen, 1, 1, 1, Height - 2);

			//dark part
			fBorderPen.Color = c1;
			//right
			gr.DrawLine(fBorderPen, Width - 1, 0, Width - 1 , Height - 1);
			//bottom
			gr.DrawLine(fBorderPen, 0, Height - 1, this.Width - 1, Height - 1);

			//inside dark part
			fBorderPen.Color = c4;
			//right
			gr.DrawLine(fBorderPen, Width - 2, 1, Width - 2, Height - 2);
			//bottom
			gr.DrawLine(fBorderPen, 1, Height - 2, Width - 2, Height - 2);
		}

		#region overrided methods
		/// <summary>
		/// Override OnPaint method to define custom drawing of the control.
		/// </summary>
		/// <param name="e">PaintEventArgs.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			//clear graphics of bitmap
			graphicsBuffer.Clear( this.BackColor );
			//draw Text on bitmap
			DrawText(graphicsBuffer);
			// Pressed and raised looks swap the outer colours. For Gray (128,128,128), R/4 gives
			// 32 and R*2/3 gives 85. The multiply comes before the divide, so no factor truncates
			// to 0.
			if(this.fButtonState == tButtonState.Down || this.fButtonState == tButtonState.StayDown)
			{
				DrawFrame(graphicsBuffer,
					Color.FromArgb(255,255,255),
					Color.FromArgb(fBorderColor.R / 4, fBorderColor.G / 4, fBorderColor.B / 4),
					Color.FromArgb(fBorderColor.R * 2/3, fBorderColor.G * 2/3, fBorderColor.B * 2/3),
					fBorderColor);
			}
			else
			{
				DrawFrame(graphicsBuffer,
					Color.FromArgb(fBorderColor.R / 4, fBorderColor.G / 4, fBorderColor.B / 4), 
					Color.FromArgb(fBorderColor.R * 2/3, fBorderColor.G * 2/3, fBorderColor.B * 2/3),
					Color.FromArgb(255,255,255),
					fBorderColor);
			}
			//draw bitmap
			e.Graphics.DrawImage( bitmapBuffer, 0, 0);
			// Called after the bitmap is copied, so Paint handlers draw on top of the header.
			base.OnPaint(e);
		}
				
		/// <summary>
		/// Left empty because OnPaint covers the full client area with the bitmap. Erasing the
		/// background first would only add a second fill.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		
		protected override void OnResize( EventArgs e )
		{
			// The buffer is rebuilt, and Resize raised, only when the size really changes.
			if(oldWidth != this.Width || oldHeight != this.Height)
			{
				oldWidth = this.Width;
				oldHeight = this.Height;
				
				//dispose bitmap and its Graphics
				if(bitmapBuffer!=null) bitmapBuffer.Dispose();
				bitmapBuffer=null;
				if(graphicsBuffer!=null) graphicsBuffer.Dispose();
				graphicsBuffer=null;

				// Keeps the 10x10 minimum that the constructor also applies.
				if(this.Width < 10) this.Width = 10;
				if(this.Height < 10) this.Height = 10;

				//create new bitmap and its Graphics
				bitmapBuffer = new Bitmap(this.Width, this.Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer);

				base.OnResize(e);

				//force control to be redrawn
				this.Invalidate();
			}
		}
		
		protected override void OnHandleCreated( EventArgs e )
		{
			//create bitmap, its Graphics and drawing tools again if they were released
			if(bitmapBuffer == null) bitmapBuffer = new Bitmap(this.Width, this.Height);
			if(graphicsBuffer == null) graphicsBuffer = Graphics.FromImage(bitmapBuffer);
			if(fBorderPen == null) fBorderPen = new Pen(SystemColors.GrayText);
			if(fTextBrush == null) fTextBrush = new SolidBrush(SystemColors.GrayText);
			if(fTextPen == null) fTextPen = new Pen(ForeColor);

			base.OnHandleCreated(e);
		}

		protected override void OnHandleDestroyed( EventArgs e )
		{
			//dispose bitmap and its Graphics
			if(bitmapBuffer!=null) bitmapBuffer.Dispose();
			bitmapBuffer=null;
			if(graphicsBuffer!=null) graphicsBuffer.Dispose();
			graphicsBuffer=null;
			if(fBorderPen != null) fBorderPen.Dispose();
			fBorderPen = null;
			if(fTextBrush!= null) fTextBrush.Dispose();
			fTextBrush = null;
			if(fTextPen != null) fTextPen.Dispose();
			fTextPen = null;

			base.OnHandleDestroyed(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// The resize zone is the last 10 pixels on the right: for width 50, X from 41 to 49.
			// It is re-evaluated only when the header is not pressed and no drag is running.
			// mouseMovePos == 0 means no drag, which cannot clash with a real start, since a start
			// needs X > Width - 10 and Width is at least 10.
			if(this.fButtonState != tButtonState.Down && this.mouseMovePos == 0)
			{
				if(e.X > this.Width - 10)
				{
					this.bMouseMove = true;
				}
				else
				{
					this.bMouseMove = false;
				}
			}
			if(this.mouseMovePos != 0)
			{
				WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0,WinCEAPI.IDC_SIZEWE));
				// New width is the start width plus pointer travel: start 80, pressed at 75,
				// pointer at 95 gives 100. It is applied only while above 10.
				if(this.getControlWidth + e.X - this.mouseMovePos > 10)
				{
					this.Size = new Size(this.getControlWidth + e.X - this.mouseMovePos, this.Height);
				}
			}
			base.OnMouseMove (e);
			// Set again after the base call, so the resize cursor shows whenever the pointer is in
			// the edge zone.
			if(this.bMouseMove)
			{
				WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0,WinCEAPI.IDC_SIZEWE));
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A press in the edge zone starts a drag instead of pressing the button. StayUp and
			// StayDown are never changed by the mouse.
			if(bMouseMove == true)
			{
				this.mouseMovePos = e.X;
				this.getControlWidth = this.Width;
				WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0,WinCEAPI.IDC_SIZEWE));
			}
			else if(fButtonState == tButtonState.Up)
			{
				fButtonState = tButtonState.Down; 
			}
			this.Invalidate();
			base.OnMouseDown (e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(this.bMouseMove == true)
			{
				// Final width is applied before base.OnMouseUp raises MouseUp, so handlers of that
				// event see the new width. Clearing mouseMovePos ends the drag.
				this.Size = new Size(this.getControlWidth + e.X - this.mouseMovePos, this.Height);
				this.mouseMovePos = 0;
			}
			else if(fButtonState == tButtonState.Down)
			{
				fButtonState = tButtonState.Up; 
			}
			this.Invalidate();
			base.OnMouseUp (e);
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion
	}
}
