using System;
using System.Drawing;
using TelmeDor;
using AlnoTo;

namespace ServiceApps
{
	/// <summary>
	/// Summary description for ScopeLine.
	/// </summary>
	internal class ScopeLine
	{ private int fCh;
	/// <summary>
	/// Holds the channel number used for every data request; the controller supplies the scale,
	/// time base, trigger mode and mouse offset for each draw.
	/// </summary>
	private OscilloscopeCtrl	fOscilloscopeCtrl;
	private double		fOffsetY;
	private Pen			trigPen=new Pen(Color.Red);									// Pen for draw The trigger-position
	private Pen			pen=new Pen(Color.Black);	
	private double fUnitPerDivY=1.0;               // unit per Div
	private Point lastPoint;
		private	bool lastPointValid;
		public ScopeLine(int iCh, OscilloscopeCtrl iOscilloscopeCtrl)
		{
			fCh=iCh;
			fOscilloscopeCtrl=iOscilloscopeCtrl;
		}

		public Color Color
		{
			get 
			{
				return pen.Color;
			}
			set 
			{
				pen.Color=value;
			}
		}
		public double unitPerDivY
		{
			get {return fUnitPerDivY;}
			set {fUnitPerDivY=value;}
		}
		public double OffsetY
		{
			get {return fOffsetY;}
			set {fOffsetY=value;}
		}

		/// <summary>
		/// Draws a vertical line in the trigger pen across the full height at the point's X.
		/// </summary>
		private void DrawTrig(Graphics g,Point newPoint,int height)
		{ 

			g.DrawLine(trigPen,newPoint.X,0,newPoint.X,height);
		}

		public void ResetLastPointValid()
		{
			lastPointValid=false;
		}
				
		/// <summary>
		/// Y is measured upward from the vertical centre, so it is subtracted from height/2. In
		/// dots mode the last point is left unchanged.
		/// </summary>
		private void DrawLine(Graphics g,Point newPoint,int height,bool dotsOnly)
		{
			if( dotsOnly )
			{
				g.DrawLine(pen,newPoint.X, height/2-newPoint.Y, newPoint.X+1, height/2-newPoint.Y);
				return;
			}
			else
			{
				if (lastPointValid)
					g.DrawLine( pen,lastPoint.X, height/2-lastPoint.Y, newPoint.X+1, height/2-newPoint.Y);
			}
			lastPoint=newPoint;
			lastPointValid=true;
		}


		/// <summary>
		/// Shared by all channels, so drawing from two threads at once would mix buffers. Each flag
		/// byte covers two samples, so its length is half of tmpData.
		/// </summary>
		static double[] tmpData=new double[120];		
		static byte[] tmpLastMin=new byte[tmpData.Length/2];
		/// <summary>
		/// Returns the largest absolute value in the scope buffer for the channel, or 0 when the
		/// buffer is empty or no read succeeds.
		/// </summary>
		public static double GetMax(int ch)
		{ 
			int maxCount=AlnoTo.Direct.Service.Oscilloscope.GetNumberOfData();          // get number of data in the scope buffer
			double max=0;
			for(int i=0;i<maxCount;i++) 
			{ double val=0;
				if ( AlnoTo.Direct.Service.Oscilloscope.GetData(ch, i, ref val ) )
				if (max<Math.Abs(val)) max=Math.Abs(val); 

			}
			return max;
		}
				 

		/// <param name="trigPosition">sample number of the trigger</param>
		/// <param name="aktPos">sample position of the blue marker on the scope</param>
		/// <param name="startY">screen position x at which to begin drawing the signal</param>
		/// <param name="endY">screen position x at which to stop drawing the signal</param>
		public bool DrawAll(Bitmap picture,bool od,int trigPosition,int endPosition,int aktPos,int startY, ref int endY)
		{
			// A zero unit per division would divide by zero in every Y calculation.
			if (unitPerDivY==0) return false;
			int offsetX = (int)this.fOscilloscopeCtrl.OffsetX;                            // offsetX 0 = scope starts at left edge of pictureBox (startMark)
			double pixelPerDiv=this.fOscilloscopeCtrl.PixelPerDiv;                     // PixelPerDivX
			double secPerDivX = fOscilloscopeCtrl.SecPerDivX;

			double sampleRate = fOscilloscopeCtrl.BaseSampleRate;   // samples per second
			int couter = fOscilloscopeCtrl.NumberOfData;
			// Example: 0.01 s/div at 1000 samples/s and 50 px/div gives 0.0002. At or below 1 each
			// pixel gets at most one sample; above 1 the reduced min/max data is used.
			double samplesPerPixel = secPerDivX / (sampleRate * pixelPerDiv);
			double mouseDeltaY=-1.0*fOscilloscopeCtrl.MouseDeltaY;

			Point newPoint=new Point();

			// Variable for storing current data
			int i = 0; 
			int pos = 0;
			lastPointValid=false;
			int TrigX = 0;
			// With manual trigger TrigX stays 0, so the offset is measured from the left edge.
			if (!fOscilloscopeCtrl.ManualTrig) TrigX = picture.Width/2;           // trigger is alway exactly in the center
			

			i = startY - TrigX;														// -TigX-> offset between trigger position at screen and current drawing position 
			pos = Convert.ToInt32((i/pixelPerDiv*secPerDivX/sampleRate)+aktPos);
			int diffTrigPos = trigPosition+pos;										// position of the trigger in sample-numbers

			int roundedStart = startY;
			bool bOk=true;
			//---------------------------------------------

			i = startY - TrigX;														// -TigX-> offset between trigger position at screen and current drawing position 
			// Only the unreduced path starts at the current screen column; the reduced path starts
			// at the screen's left edge relative to the trigger.
			if (samplesPerPixel <= 1)
				pos = Convert.ToInt32((i/pixelPerDiv*secPerDivX/sampleRate)+aktPos);		// calculate the begin-position for it the data-request
			else
				pos =  Convert.ToInt32((-1 * TrigX/pixelPerDiv*secPerDivX/sampleRate)+aktPos);

			diffTrigPos = trigPosition+pos;											// position of the trigger in sample-numbers

			if (samplesPerPixel <= 1)											
			{
				// to few data => read amount of visible data from database
				int maxLen = Convert.ToInt32((endY - TrigX) / pixelPerDiv * secPerDivX/sampleRate + aktPos) - pos + 1;		// difference between current drawing position at the screen and the end of the screen
				if (AlnoTo.Direct.Service.Oscilloscope.GetData(fCh, startY-TrigX, samplesPerPixel, (int)pixelPerDiv, diffTrigPos, endPosition, ref maxLen, ref tmpData, ref tmpLastMin) < 1) bOk=false;

				int oldStartY = startY;
				while( startY <= endY )
				{
					pos = Convert.ToInt32(((startY-oldStartY)/pixelPerDiv * secPerDivX/sampleRate));
					// maxLen is updated by GetData to the number of samples it returned; stopping
					// at the buffer length keeps the index within tmpData.
					if( pos >= tmpData.Length || pos >= maxLen )															// Abruch wenn alle Infos aus getData abgeholt sind
						break;

					// Two flag bits per sample: bit 1 for even positions and bit 2 for odd ones. A
					// cleared bit ends drawing and leaves endY unchanged.
					if( ( tmpLastMin[pos >> 1] & (1 << ((pos & 1) + 1)) ) != 0 )	
					{
						newPoint = new Point(startY,Convert.ToInt32(picture.Height/2-(tmpData[pos]*pixelPerDiv/fUnitPerDivY+OffsetY*pixelPerDiv+mouseDeltaY) ));
						if ( newPoint.X >= 0 && newPoint.X < picture.Width && newPoint.Y >=0 && newPoint.Y<picture.Height ) picture.SetPixel(newPoint.X, newPoint.Y,this.pen.Color);
						if ( !od && lastPointValid ) TelmeDor.VELRETORGraphics.DrawLine2P(picture,lastPoint,newPoint,this.pen.Color);
						roundedStart = startY;
						lastPoint=newPoint;
						lastPointValid=true;
					}
					else
					{
						return bOk;					// skip because of invalid data-point
					}

					// Convert.ToInt32 rounds to the nearest integer, so fractional steps are lost;
					// a step of 0 would never advance startY.
					startY += Convert.ToInt32(1/samplesPerPixel);
					
					if (lastPoint.X >= picture.Width) 
					{
						roundedStart = startY;
						break;
					}
				}

			}
			else
			{
				// read reduced data from database
				int roundedPixelPerDiv = Convert.ToInt32(pixelPerDiv);
				// Each pixel pair holds a minimum and a maximum, so the requested length must be
				// even.
				int maxLen = Convert.ToInt32(endY-startY);
				if (maxLen % 2 != 0) maxLen++; //fehler in der berechnung
				if (AlnoTo.Direct.Service.Oscilloscope.GetData(fCh, startY, samplesPerPixel, (int)pixelPerDiv, diffTrigPos, endPosition, ref maxLen, ref tmpData, ref tmpLastMin) < 1) bOk=false;

				// maxLen = number of datapoints in tmpData
				for(int i1 = 0; i1 < maxLen>>1; i1++)
				{
					// funktioniert mit den drawsprigfunktionen nach der erstellung an den schnitt
					// zwischen meheren punkten.

					double y  = tmpData[i1 << 1                 ];//minimum
					double y2 = tmpData[(i1 << 1) + 1];//Maximum

					int startY2 = startY;
					int startY21 = startY+1;

					// Bit 0 says the minimum came first, so the maximum is drawn at the left
					// column and the trace joins the previous point at the correct extreme.
					bool bFirst  = ((tmpLastMin[i1] & 1) != 0);
					bool bPixelOk= ( tmpLastMin[i1] & 2) != 0;


					
					// Swaps the two columns so the earlier extreme sits on the left.
					if (bFirst)	// outch
					{
					startY2++;
					startY21--;
					}
					
				
					// if startY2  < 0 or > picture.width isn't valid it's outside the visible range
					newPoint = new Point(startY2,Convert.ToInt32(picture.Height/2-(y*pixelPerDiv/fUnitPerDivY + OffsetY*pixelPerDiv+mouseDeltaY)));
					Point newPoint2 = new Point(startY21,Convert.ToInt32(picture.Height/2-(y2*pixelPerDiv/fUnitPerDivY + OffsetY*pixelPerDiv+mouseDeltaY)));

	
					// if there is a point vor x
					if( bPixelOk)
					{
						// In line mode the previous point joins the earlier extreme, and then the
						// two extremes are joined. lastPoint ends on the later extreme, so the
						// next pair continues from it.
						if(!od)
						{
							if(bFirst) 
							{
								if (lastPointValid) TelmeDor.VELRETORGraphics.DrawLine2P(picture,lastPoint,newPoint2,this.pen.Color);
								else
									if ( newPoint2.X >= 0 && newPoint2.X < picture.Width && newPoint2.Y >=0 && newPoint2.Y<picture.Height )  picture.SetPixel(newPoint2.X,newPoint2.Y,this.pen.Color);
								lastPoint = newPoint2;
								lastPointValid=true;
								TelmeDor.VELRETORGraphics.DrawLine2P(picture,lastPoint,newPoint,this.pen.Color);
								lastPoint = newPoint;

							}
							else
							{
								if (lastPointValid) TelmeDor.VELRETORGraphics.DrawLine2P(picture,lastPoint,newPoint,this.pen.Color);
								else
									if ( newPoint.X >= 0 && newPoint.X < picture.Width && newPoint.Y >=0 && newPoint.Y<picture.Height )  picture.SetPixel(newPoint.X,newPoint.Y,this.pen.Color);
								lastPoint = newPoint;
								lastPointValid=true;
								TelmeDor.VELRETORGraphics.DrawLine2P(picture,lastPoint,newPoint2,this.pen.Color);
								lastPoint = newPoint2;

							}
						}
						else
						{
							if ( newPoint.X >= 0 && newPoint.X < picture.Width && newPoint.Y >=0 && newPoint.Y<picture.Height ) 	picture.SetPixel(newPoint.X,newPoint.Y,pen.Color);
							if ( newPoint2.X >= 0 && newPoint2.X < picture.Width && newPoint2.Y >=0 && newPoint2.Y<picture.Height ) 	picture.SetPixel(newPoint2.X,newPoint2.Y,pen.Color);

							if(bFirst) lastPoint = newPoint;
							else lastPoint = newPoint2;
							lastPointValid = true;

						}
						// Each min/max pair uses two screen columns.
						roundedStart = startY + 2;
						startY = startY + 2;
					}
						// no point to a value so return
					else 
					{
						// A missing pixel stops drawing and reports failure, and endY is not
						// advanced.
						return false; 
					}
				}
				if(startY >= picture.Width) roundedStart = startY;
			}

			// Tells the caller where the next incremental draw should resume.
			endY=roundedStart;

			return bOk;
		}

	}
}
