/*
 * Draws a small button face showing a filled triangle that points down. Each paint draws into an
 * off-screen bitmap and then copies it onto the control in one step. OnResize keeps that bitmap,
 * and the Graphics drawing into it, matched to the control's size. OnPaintBackground does nothing,
 * so every visible pixel comes from the buffer. Dispose releases the buffer, the pen and the
 * brush.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelbeDor
{
	/// <summary>
	/// Button drawing a down arrow for a combo.
	/// </summary>
	internal class ComboButton: UserControl
	{
		/// <summary>
		/// Off-screen surface that draws into bitmapBuffer; OnResize and Dispose always handle the
		/// two together.
		/// </summary>
		private Graphics graphicsBuffer;
		private Bitmap bitmapBuffer;
		/// <summary>
		/// Size the buffer was last built for; OnResize compares against these to skip rebuilding
		/// when the size has not changed.
		/// </summary>
		private int oldWidth;
		private int oldHeight;

		private Color fBorderColor = SystemColors.GrayText; 
		private Pen fBorderPen = new Pen(SystemColors.GrayText);
		private SolidBrush fTextBrush = new SolidBrush(Color.Black);
		protected tButtonState fButtonState;

		public enum tButtonState {Up=0, Down=1};

		public ComboButton() : base()
		{
			// Small placeholder so OnPaint has a surface until OnResize replaces it with one
			// matching the control's size.
			bitmapBuffer=new Bitmap(10, 10);
			graphicsBuffer=Graphics.FromImage(bitmapBuffer);
		}

		/// <summary>
		/// Scales each channel of fBorderColor by multiplier/divisor in integer math, multiplying
		/// first; e.g. a channel of 128 with 3/4 gives 384/4 = 96.
		/// </summary>
		private Color CreateColor(int multiplier, int divisor)
		{
			return Color.FromArgb(fBorderColor.R*multiplier/divisor, fBorderColor.G*multiplier/divisor, fBorderColor.B*multiplier/divisor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			graphicsBuffer.Clear(BackColor);

			// Half-width of the arrow, about min(Width, Height)/2.6. For a 20x20 control: w =
			// (int)(20/2.598) = 7, giving points (17,6), (10,13) and (3,6), a triangle 14 wide and
			// 7 tall.
			int w=(int)(Math.Min(Width, Height)/(3*Math.Sin(2*Math.PI/3)));
			// Draw the arrow.
			graphicsBuffer.FillPolygon(fTextBrush,
				new Point[]{new Point(Width/2+w, (Height-w)/2), 
							   new Point(Width/2, (Height+w)/2),
							   new Point(Width/2-w, (Height-w)/2)});
			
			e.Graphics.DrawImage(bitmapBuffer, 0, 0);
		}

		/// <summary>
		/// Left empty because OnPaint clears the buffer with BackColor itself and draws the whole
		/// area from it.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Draws a three-pixel bevel. The outer top and left edges use c1, the two inner top/left
		/// lines use c2, the two outer bottom/right lines use c4, and the innermost bottom/right
		/// lines use c3.
		/// </summary>
		protected virtual void DrawFrame(Graphics graphicsBuffer, Color c1, Color c2, Color c3, Color c4)
		{
			fBorderPen.Width=1;
			fBorderPen.Color=c1;
			graphicsBuffer.DrawLine(fBorderPen, 0, 0, Width-1, 0);
			graphicsBuffer.DrawLine(fBorderPen, 0, 0, 0, Height-1);
			fBorderPen.Color=c2;
			graphicsBuffer.DrawLine(fBorderPen, 1, 1, Width-2, 1);
			graphicsBuffer.DrawLine(fBorderPen, 1, 1, 1, Height-2);
			graphicsBuffer.DrawLine(fBorderPen, 2, 2, Width-3, 2);
			graphicsBuffer.DrawLine(fBorderPen, 2, 2, 2, Height-3);
			fBorderPen.Color=c4;
			graphicsBuffer.DrawLine(fBorderPen, Width-1, 0, Width-1, Height-1);
			graphicsBuffer.DrawLine(fBorderPen, 0, Height-1, Width-1, Height-1);
			graphicsBuffer.DrawLine(fBorderPen, Width-2, 1, Width-2, Height-2);
			graphicsBuffer.DrawLine(fBorderPen, 1, Height-2, Width-2, Height-2);
			fBorderPen.Color=c3;
			graphicsBuffer.DrawLine(fBorderPen, Width-3, 2, Width-3, Height-3);
			graphicsBuffer.DrawLine(fBorderPen, 3, Height-3, Width-3, Height-3);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
		}

		protected override void OnResize(EventArgs e)
		{
			if(oldWidth!=Width || oldHeight!=Height)
			{
				oldWidth=Width;
				oldHeight=Height;

				// The old bitmap and its Graphics are disposed before new ones of the current size
				// replace them. base.OnResize and the repaint run only when the size actually
				// changed.
				if(bitmapBuffer!=null) bitmapBuffer.Dispose();
				if(graphicsBuffer!=null) graphicsBuffer.Dispose();
				bitmapBuffer=new Bitmap(Width, Height);
				graphicsBuffer=Graphics.FromImage(bitmapBuffer);
				base.OnResize (e);
				Invalidate();
			}
		}

		/// <summary>
		/// Dispose object and resource.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(bitmapBuffer!=null) bitmapBuffer.Dispose();
				if(graphicsBuffer!=null) graphicsBuffer.Dispose();
				if(fBorderPen!=null) fBorderPen.Dispose();
				if(fTextBrush!=null) fTextBrush.Dispose();
			}
		
			base.Dispose (disposing);
		}
	} // End ComboButton class.
} // End namespace.
