/*
 * Draws a horizontal or vertical level bar whose fill is split into green, yellow and red zones,
 * with an optional name and index label, a peak-hold line, a current-limit marker and, when a real
 * maximum is set, a numeric value box. Values live as an integer Position between MinValue and
 * MaxValue and, in parallel, as a real PositionReal scaled against MaxValueReal, and every real
 * assignment is converted back into the integer position. OnPaint calls DrawText, DrawFillRect and
 * DrawValue in that order, and DrawFillRect stores the bar rectangle and fill length that the
 * mouse and touch handlers later use for hit testing. With EnableChangeValue on, a press on either
 * side of the fill end steps the value and starts a repeating timer, a press near the fill end
 * starts a drag that is committed on release, and wheel and multi-touch moves change the value
 * directly. Every change made by the user raises EventPositionChange.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace TelmeDor
{
	/// <summary>
	/// Scale, sizes and text widths are held in fields that the measuring methods and DrawFillRect
	/// fill in and that the input handlers read back, so the layout seen by the mouse is always the
	/// one from the last paint.
	/// </summary>
	public class dB_DisplayCtrl: TouchEventControl
	{
		/// <summary>
		/// Set to true, InactivVisible turns clicks into toggles of bInactiv, and the control then
		/// paints as a white area with a red cross instead of the bar.
		/// </summary>
		private bool bInactiv = false;
		private bool bInactivVis = false;
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Last mouse position from OnMouseMove; OnDoubleClick reads it to decide whether the
		/// double click fell on the value box.
		/// </summary>
		private int saveMX;
		private int saveMY;
		/// <summary>
		/// Direction for the repeat timer: true means each tick calls StepUp, false means StepDown.
		/// </summary>
		private bool bUp;
		private bool bRotated;
		private bool bTransp;
		/// <summary>
		/// Off-screen buffer used for painting when DoubleBuffered is false; when DoubleBuffered is
		/// true it stays 1x1 and graphicsBuffer is only used for MeasureString.
		/// </summary>
		private Bitmap bitmapBuffer;
		private Graphics graphicsBuffer;
		private Font indexFont;
		private bool bCaptureFocus=true;

		/// <summary>
		/// Step sizes for clicks and timer ticks: iStep in integer units, dStep in real units. With
		/// iStep 10, range 0..100 and MaxValueReal 10, dStep becomes 10/100*10 = 1.
		/// </summary>
		private int iStep=10;
		private double dStep=10;
		private float fLimitIVal;
		private EventPositionChangeDelegate _Pos;
		public event EventPositionChangeDelegate EventPositionChange
		{
			add { _Pos+=value; }
			remove { _Pos-=value; }
		}
		/// <summary>
		/// Fill length in pixels of the current value from the last paint, and the pending length
		/// while dragging; bLeft is true while a drag started near the fill end is in progress.
		/// </summary>
		double dbAct;
		double dbActNew;
		bool bLeft;

		private int iMinValue=0;
		private int iMaxValue=100;
		/// <summary>
		/// Current-limit marker position in integer units; it is only drawn when above zero.
		/// </summary>
		private int iLimitI=-1;
		private int iLimitGreen=60;
		private int iLimitYellow=80;
		private bool bShowMax=true;
		/// <summary>
		/// Peak-hold value and the count of position sets since the value last fell below it; see
		/// Position.
		/// </summary>
		private int iLastMaxVal;
		private int iLastRepeat;
		private	Pen fTextPen = new Pen(SystemColors.GrayText);
		private	SolidBrush fTextBrush = new SolidBrush(SystemColors.GrayText);
		private	SolidBrush fWhiteBrush = new SolidBrush(Color.White);
		/// <summary>
		/// Fill of the value box; BackColor and SetColors set it to the average of the back color
		/// and the white brush color.
		/// </summary>
		private	SolidBrush fValueBrush = new SolidBrush(Color.White);
		private	SolidBrush fTrackBrush = new SolidBrush(SystemColors.HotTrack);

		private Brush brushGreen= new SolidBrush(Color.Green);
		private Brush brushYellow= new SolidBrush(Color.Yellow);
		private Brush brushRed= new SolidBrush(Color.Red);
		private Brush brushLimitI= new SolidBrush(Color.FromArgb(0,162,232));
		private int iActValue=0;
		/// <summary>
		/// Label shown left of the bar in Font, followed by an index label in the half-size
		/// indexFont.
		/// </summary>
		private string strText="I";
		private string strTextIndex="F1";
		/// <summary>
		/// Results of MeasureWidth: text height, widths of the name and index labels, and the
		/// downward shift of the index label.
		/// </summary>
		private int iHeight;
		private int iWidthIndex;
		private int iWidthName;
		private int iSub;
		private int oldWidth;
		private int oldHeight;
		/// <summary>
		/// Bar rectangle computed in DrawFillRect, reused by the input handlers.
		/// </summary>
		private int iCtrlLeft;
		private int iCtrlTop;
		private int iCtrlWidth;
		private int iCtrlHeight;
		/// <summary>
		/// Scale factors applied to measured text; the constructor sets them to 1 - 0.3528 for
		/// widths and 0.9 for heights before the first measurement.
		/// </summary>
		private float fWidth=1;
		private float fHeight=1;
		/// <summary>
		/// Digits shown before and after the decimal point in the value box; MeasureNumber derives
		/// iValueWidth from them.
		/// </summary>
		private int iLengthReal=3;
		private int iLengthFrac=0;
		private int iWidthNumb;
		private int iWidthDot;
		private int iValueWidth;
		/// <summary>
		/// Real-valued position and scale; MaxValueReal 0 means no real scale, which hides the
		/// value box and makes the integer path of StepUp and StepDown apply.
		/// </summary>
		private double dActValue=0;
		private double dMaxValue=0;
		/// <summary>
		/// Horizontal shifts of the name and index text, each a quarter of its font size to the
		/// left.
		/// </summary>
		private int offsetB;
		private int offset;
		private bool bChangeValue;
		private VerticalAlignment alignText=VerticalAlignment.Center;
		private VerticalAlignment alignValue=VerticalAlignment.Center;
		StringFormat sf = new StringFormat();
		private bool bReplace;
		public bool VisibleValue=true;

public delegate void EventPositionChangeDelegate(EventArgs e);

		/// <summary>
		/// The measuring Graphics must exist before MeasureWidth runs, so a buffer is created here
		/// even when DoubleBuffered makes it only 1x1.
		/// </summary>
		public dB_DisplayCtrl()
		{
			if(Height<10) Height=10;
			if(Width<10) Width=10;
			if(bitmapBuffer!=null) bitmapBuffer.Dispose();
			if(graphicsBuffer!=null) graphicsBuffer.Dispose();
			if(DoubleBuffered)
			{
				bitmapBuffer=new Bitmap(1,1);
			}
			else
			{
				bitmapBuffer=new Bitmap(Width,Height);
			}
			graphicsBuffer=Graphics.FromImage(bitmapBuffer);
			sf.Alignment=StringAlignment.Far;
			InitializeComponent();
			// The scale factors are set after InitializeComponent, so the first MeasureWidth,
			// which also builds indexFont's widths, already uses them.
			fWidth-=0.3528f;
			fHeight=0.9f;
			indexFont=new Font(Font.Name, Font.Size*0.5f, Font.Style);
			MeasureWidth(0);
		}

		private void EventPositionChangeFire()
		{
			if(_Pos != null)
			{
				_Pos(new System.EventArgs());
			}
		}
/// <summary>
/// Setting the value only repaints when the inactive display is switched on, because otherwise
/// bInactiv has no visible effect.
/// </summary>
public bool Inactiv
{
	get{return bInactiv;}
	set
	{
		if(bInactiv!=value)
		{
			bInactiv=value;
			if(bInactivVis) Invalidate();
		}
	}
}
/// <summary>
/// Switching the inactive display off sets Enabled from bInactiv, so an inactive control becomes
/// disabled; switching it on re-enables the control so it still receives the clicks that toggle
/// bInactiv.
/// </summary>
public bool InactivVisible
{
	get{return bInactivVis;}
	set
	{
		if(bInactivVis!=value)
		{
			bInactivVis=value;
			if(!value)
			{
				Enabled=!bInactiv;
			}
			else
			{
				Enabled=true;
			}
			Invalidate();
		}
	}
}
public VerticalAlignment AlignmentText
{
	get{return alignText;}
	set
	{
		if(alignText!=value)
		{
			alignText=value;
		}
	}
}
public VerticalAlignment AlignmentValue
{
	get{return alignValue;}
	set
	{
		if(alignValue!=value)
		{
			alignValue=value;
		}
	}
}
/// <summary>
/// Turning on creates a 200 ms timer that repeats StepUp or StepDown while a button is held;
/// turning off stops, unhooks and disposes it. Without the timer a press still makes a single step.
/// </summary>
public bool EnableChangeValue
{
	get{return bChangeValue;}
	set
	{
		if(bChangeValue!=value)
		{
			bChangeValue=value;
			if(value)
			{
				timer=new System.Windows.Forms.Timer();
				timer.Interval=200;
				timer.Tick+=new EventHandler(timer_Tick);
			}
			else
			{
				if(timer!=null && timer.Enabled) timer.Enabled=false;
				if(timer!=null)
				{
					timer.Tick-=new EventHandler(timer_Tick);
					timer.Dispose();
				}
				timer=null;
			}
		}
	}
}
public bool Rotated
{
	get{return bRotated;}
	set
	{
		if(bRotated!=value)
		{
			bRotated=value;
			Invalidate();
		}
	}
}
/// <summary>
/// A new minimum is accepted only when it is below the green limit, and it also resets the integer
/// position to it; a rejected value still causes a repaint.
/// </summary>
public int MinValue
{
	get{return iMinValue;}
	set
	{
		if(iMinValue!=value)
		{
			if(iLimitGreen>value)
			{
				iMinValue=value;
				iActValue=value;
			}
			Invalidate();
		}
	}
}
/// <summary>
/// A new maximum is accepted only above the yellow limit; dStep is recomputed either way when a
/// real scale is set.
/// </summary>
public int MaxValue
{
	get{return iMaxValue;}
	set
	{
		if(iMaxValue!=value)
		{
			if(iLimitYellow<value)
			{
				iMaxValue=value;
			}
			if(dMaxValue!=0)
			{
				dStep=(double)iStep/(double)(iMaxValue-iMinValue)*dMaxValue;
			}
			Invalidate();
		}
	}
}
public int ValueCurrentLimit
{
	get{return iLimitI;}
	set
	{
		if(iLimitI!=value)
		{
			iLimitI=value;
			Invalidate();
		}
	}
}
/// <summary>
/// The real limit is kept as given, and the integer marker falls back to MinValue when it lies
/// outside the range; otherwise it is truncated, so 72.9 becomes 72.
/// </summary>
public void SetValueCurrentLimitReal(float setval)
{
	if(fLimitIVal!=setval)
	{
		fLimitIVal=setval;
		if(setval<iMinValue || setval>iMaxValue)
			ValueCurrentLimit=iMinValue;
		else
			ValueCurrentLimit=(int)setval;
	}
}
/// <summary>
/// The green limit must lie strictly between MinValue and the yellow limit, and the yellow limit
/// strictly between green and MaxValue; rejected values leave the limit as it was.
/// </summary>
public int MaxValueLimitGreen
{
	get{return iLimitGreen;}
	set
	{
		if(iMinValue<value && iLimitYellow>value)
		{
			iLimitGreen=value;
		}
		Invalidate();
	}
}
public int MaxValueLimiteYellow
{
	get{return iLimitYellow;}
	set
	{
		if(iLimitGreen<value &&  iMaxValue>value)
		{
			iLimitYellow=value;		
		}
		Invalidate();
	}
}
public bool ShowMaxValue
{
	get{return bShowMax;}
	set{bShowMax=value;}
}
/// <summary>
/// Values are clamped into MinValue..MaxValue before they are stored and painted.
/// </summary>
public int Position
{
	get{return iActValue;}
	set
	{
		if(iActValue!=value) 
		{
			iActValue=value;
			if(iActValue>iMaxValue)
			{
				iActValue=iMaxValue;
			}
			if(iActValue<iMinValue)
			{
				iActValue=iMinValue;
			}
			// Peak hold: a higher value becomes the new peak at once. When Config.MachON is true,
			// each set that leaves the value below the peak counts up, and after more than 50 such
			// sets the peak drops to the current value.
			if(bShowMax)
			{
				if(iLastMaxVal<iActValue)
				{
					iLastMaxVal=iActValue;
					iLastRepeat=0;
				}
				else
				{
					if(Config.MachON)
					{
						iLastRepeat++;
						if(iLastRepeat>50)
						{
							iLastMaxVal=iActValue;
							iLastRepeat=0;
						}
					}
				}
			}
			Invalidate();
		}
		else
		{
			// Repeating the same value also counts toward releasing the peak, so a value held
			// below the peak still lets the peak fall after enough updates.
			if(bShowMax && Config.MachON)
			{
				if(iLastMaxVal!=iActValue)
				{
					iLastRepeat++;
					if(iLastRepeat>50)
					{
						iLastMaxVal=iActValue;
						iLastRepeat=0;
						Invalidate();
					}
				}
			}
		}
	}
}

/// <summary>
/// The real value is stored as given, and the integer position is derived from it; a zero real
/// maximum puts the bar at MinValue.
/// </summary>
public double PositionReal
{
	get{return dActValue;}
	set
	{
		dActValue=value;
		if(dMaxValue!=0)
		{
			// Convert.ToInt32 rounds to the nearest integer. Example: range 0..100, MaxValueReal
			// 10, real 2.5 gives 0 + 2.5*100/10 = 25.
			Position=iMinValue+Convert.ToInt32(dActValue*(iMaxValue-iMinValue)/dMaxValue);
		}
		else
		{
			Position=iMinValue;
		}
	}
}

/// <summary>
/// Changing the real maximum keeps dStep as the real equivalent of iStep; setting it to 0 leaves
/// dStep unchanged.
/// </summary>
public double MaxValueReal
{
	get{return dMaxValue;}
	set
	{
		if(dMaxValue!=value)
		{
			dMaxValue=value;
			if(dMaxValue!=0)
			{
				dStep=(double)iStep/(double)(iMaxValue-iMinValue)*dMaxValue;
			}
		}
	}
}

/// <summary>
/// Changing either digit count only remeasures the value box; it doesn't trigger a repaint.
/// </summary>
public int VisibleLengthReal
{
	get{return iLengthReal;}
	set
	{
		if(iLengthReal!=value)
		{
			iLengthReal=value;
			MeasureNumber();
		}
	}
}
public int VisibleLengthFrac
{
	get{return iLengthFrac;}
	set
	{
		if(iLengthFrac!=value)
		{
			iLengthFrac=value;
			MeasureNumber();
		}
	}
}
public bool ReplaceGreenYellow
{
	get{return bReplace;}
	set
	{
		if(bReplace!=value)
		{
			bReplace=value;
			Invalidate();
		}
	}
}
/// <summary>
/// Changing the name remeasures only the name (MeasureWidth(1)); the index shift iSub depends on
/// iHeight and is left as it was.
/// </summary>
public string TextI
{
	get{return strText;}
	set
	{
		if(strText!=value)
		{
			strText=value;
			MeasureWidth(1);
			Invalidate();
		}
	}
}
public string TextIName
{
	get{return strTextIndex;}
	set
	{
		if(strTextIndex!=value)
		{
			strTextIndex=value;
			MeasureWidth(2);
			Invalidate();
		}
	}
}
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set 
			{
				// Outside the platform checked by Config.GetPlatformCE every assignment is
				// applied; on that platform only a font that differs in name, size or style is
				// applied.
				if (!Config.GetPlatformCE || base.Font.Name != value.Name || 
					base.Font.Size != value.Size || base.Font.Style != value.Style)
				{
					base.Font = value;
					if (indexFont != null)
					{
						indexFont.Dispose();
					}
					// The index font is half the main size but never below 1 point, so an 8 pt
					// font gives 4 pt and a 2 pt font gives 1 pt.
					if(value.Size*0.5f<=1)
						indexFont = new Font(value.Name, 1.0f, value.Style);
					else
						indexFont = new Font(value.Name, value.Size*0.5f, value.Style);

					MeasureWidth(0);
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Wheel changes work only with a real scale and when the control is not in inactive-toggle
		/// mode. Example: Delta 120 becomes 120 / -40 = -3, so one notch forward lowers the value
		/// by 3 integer units after clamping.
		/// </summary>
		public void ScrollWheel(int Clicks, int Delta)
		{
			if(!bInactivVis && bChangeValue)
			{
				
				Delta/=-40;
				int iActH=iActValue+Delta;
				if(iActH>iMaxValue)
				{
					iActH=iMaxValue;
				}
				if(iActH<iMinValue)
				{
					iActH=iMinValue;
				}
				if(dMaxValue!=0)
				{
					if(iActValue!=iActH)
					{
						// The clamped integer target is turned back into a real value so that
						// PositionReal updates both representations.
						PositionReal=(double)(iActH-iMinValue)*dMaxValue/(double)(iMaxValue-iMinValue);
						EventPositionChangeFire();
					}
				}
			}
		}
		/// <summary>
		/// Fires every 200 ms while a press outside the fill end is held; bUp was set by
		/// FunctionDown for the side that was pressed.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			if(bUp)
			{
				StepUp();
			}
			else
			{
				StepDown();
			}
		}
		/// <summary>
		/// Adds one step, or snaps to the maximum when a full step would overshoot; no event is
		/// raised when the value is already at the maximum.
		/// </summary>
		private void StepUp()
		{
			if(dMaxValue!=0)
			{
				if(dActValue+dStep<=dMaxValue)
				{
					PositionReal=dActValue+dStep;
					EventPositionChangeFire();
				}
				else
				{
					if(iActValue!=iMaxValue)
					{
						PositionReal=dMaxValue;
						EventPositionChangeFire();
					}
				}
			}
			else
			{
				if(iActValue+iStep<=iMaxValue)
				{
					Position=iActValue+iStep;
					EventPositionChangeFire();
				}
				else
				{
					if(iActValue!=iMaxValue)
					{
						Position=iMaxValue;
						EventPositionChangeFire();
					}
				}
			}
			
		}
		/// <summary>
		/// The real path compares the real value against the integer MinValue and snaps to it,
		/// mirroring StepUp at the low end.
		/// </summary>
		private void StepDown()
		{
			if(dMaxValue!=0)
			{
				if(dActValue-dStep>=iMinValue)
				{
					PositionReal=dActValue-dStep;
					EventPositionChangeFire();
				}
				else
				{
					if(iActValue!=iMinValue)
					{
						PositionReal=iMinValue;
						EventPositionChangeFire();
					}
				}
			}
			else
			{
				
				if(iActValue-iStep>=iMinValue)
				{
					Position=iActValue-iStep;
					EventPositionChangeFire();
				}
				else
				{
					if(iActValue!=iMinValue)
					{
						Position=iMinValue;
						EventPositionChangeFire();
					}
				}
			}
			
		}


		/// <summary>
		/// what selects the labels to remeasure: 0 both, 1 the name, 2 the index; any other value
		/// is treated as 0. Digit widths and the value box width are always remeasured first.
		/// </summary>
		private void MeasureWidth(int what)
		{
			SizeF size=new SizeF(0,0);
			
			if(what<0 || what>2) what=0;
			size=graphicsBuffer.MeasureString("0", Font);
			iWidthNumb=Convert.ToInt32(fWidth*size.Width);
			size=graphicsBuffer.MeasureString(".", Font);
			iWidthDot=Convert.ToInt32(fWidth*size.Width);

			MeasureNumber();
			

			float wdth;
			if(what==1 || what==0)
			{
				// The first character is scaled by fWidth while the rest keeps its measured width,
				// plus 2 pixels of gap. An empty name gets width 0, but its height is still taken
				// from "W" so the layout keeps a text line.
				if(strText.Length>0)
				{
					if(strText.Length>=1)
					{
						size=graphicsBuffer.MeasureString(strText.Substring(0,1), Font);

					}
					wdth=size.Width;
					size=graphicsBuffer.MeasureString(strText, Font);
					size.Width-=wdth;
					iWidthName=Convert.ToInt32(fWidth*wdth+size.Width+2);
					iHeight=Convert.ToInt32(fHeight*size.Height);
				}
				else
				{
					size=graphicsBuffer.MeasureString("W", Font);
					iWidthName=0;
					iHeight=Convert.ToInt32(fHeight*size.Height);
				}
			}
			if(what==2 || what==0)
			{
				size=new SizeF(0,0);
				if(strTextIndex.Length>0)
				{
					if(strTextIndex.Length>=1)
					{
						size=graphicsBuffer.MeasureString(strTextIndex.Substring(0,1), indexFont);
					}
					wdth=size.Width;
					size=graphicsBuffer.MeasureString(strTextIndex, indexFont);
					size.Width-=wdth;
					iWidthIndex=Convert.ToInt32(fWidth*wdth+size.Width);
					// The index label is shifted down by 80 percent of the height difference
					// between the main text and the index text.
					iSub=Convert.ToInt32((iHeight-fHeight*size.Height)*0.8f);
				}
				else
				{
					size=graphicsBuffer.MeasureString("W", indexFont);
					iWidthIndex=0;
					iSub=Convert.ToInt32((iHeight-fHeight*size.Height)*0.8f);
				}
			}
			// Negative offsets move both labels left by a quarter of their font size.
			offsetB=Convert.ToInt32(-0.25f*Font.Size);
			offset=Convert.ToInt32(-0.25f*indexFont.Size);
		}
		/// <summary>
		/// Example: 3 real digits and 1 fractional digit with digit width 8 and dot width 4 give
		/// 3*8 + 6 + 4 + 1*8 = 42 pixels.
		/// </summary>
		private void MeasureNumber()
		{
			iValueWidth=iLengthReal*iWidthNumb+6;
			if(iLengthFrac!=0)
			{
				iValueWidth+=iWidthDot;

			}
			iValueWidth+=iLengthFrac*iWidthNumb;
		}
		/// <summary>
		/// The value box is only drawn when a real scale is set; DrawFillRect shrinks the bar by
		/// the same width under the same condition.
		/// </summary>
		private void DrawValue(Graphics gr)
		{
			if(dMaxValue!=0)
			{
				// Formats with iLengthFrac decimals and pads to at least iLengthReal characters,
				// then turns a decimal comma into a dot so the display reads the same under any
				// culture.
				string val=dActValue.ToString("F"+iLengthFrac).PadLeft(iLengthReal);
				val=val.Replace(",",".");

				Rectangle rect=new Rectangle(ClientSize.Width-iValueWidth-1,0,iValueWidth,ClientSize.Height);

				if(alignValue==VerticalAlignment.Top)
				{
					rect.Y=0;
					rect.Height=iHeight+2;
				}
				else
				{
					if(alignValue==VerticalAlignment.Bottom)
					{
						rect.Y=ClientSize.Height-iHeight-2-1;
						rect.Height=iHeight+2;
					}
					else
					{
						rect.Y+=3;
						rect.Height-=6;
					}
				}
				// In rotated mode the value box spans the full width along the bottom edge,
				// regardless of AlignmentValue.
				if(bRotated)
				{
					rect=new Rectangle(0,Height-iHeight-4,Width-1,iHeight+3);
				}
				DrawRectangle(gr,fTextPen,rect,true);

				if(VisibleValue) 
				{
					// sf is right-aligned, so the text ends at Width-2 and grows to the left.
					if(val.Length>0) gr.DrawString(val, Font, fTextBrush, Width-2, rect.Y+(rect.Height-iHeight)/2, sf);
				}
			}
		}
		/// <summary>
		/// Computes the bar rectangle, then fills the zones up to the current value, then draws the
		/// limit marker, peak line, frame corners, drag marker and tick lines, in that order so
		/// later items stay visible over the fill.
		/// </summary>
		private void DrawFillRect(Graphics gr)
		{
			int offsetY=0;
			int offsetX=0;
			// The bar starts right of the name and index labels with a 2 pixel gap, or at 0 when
			// both are empty.
			iCtrlLeft=iWidthName+iWidthIndex;
			if(iCtrlLeft!=0) iCtrlLeft+=2;
			iCtrlTop=0;
			iCtrlWidth=this.ClientSize.Width-iCtrlLeft-1;
			if(dMaxValue!=0)
			{
				iCtrlWidth=iCtrlWidth-iValueWidth-1;
			}
			iCtrlHeight=this.ClientSize.Height-iCtrlTop-1;
			
			VerticalAlignment ctTxt=VerticalAlignment.Center;
			// When the name sits above or below the bar, the bar reclaims the label width and
			// starts at x = 2.
			if(strText.Length>0)
			{
				if(alignText==VerticalAlignment.Top)
				{
					ctTxt=VerticalAlignment.Top;
					iCtrlTop=iHeight+3;
					iCtrlHeight-=iCtrlTop;
					iCtrlWidth+=iCtrlLeft-2;
					iCtrlLeft=2;
					if(iCtrlHeight<0) iCtrlHeight=0;
				}
				if(alignText==VerticalAlignment.Bottom)
				{
					ctTxt=VerticalAlignment.Bottom;
					iCtrlHeight-=iHeight;
					iCtrlWidth+=iCtrlLeft-2;
					iCtrlLeft=2;
					if(iCtrlHeight<0) iCtrlHeight=0;
				}
			}
			// A value box at the top or bottom edge no longer takes width from the bar when the
			// name is also above or below, so the bar gets iValueWidth+1 back.
			if(dMaxValue!=0)
			{
				if(alignValue==VerticalAlignment.Top)
				{
					if(ctTxt==VerticalAlignment.Top)
					{
						iCtrlTop=iHeight+2+3;
						iCtrlHeight-=2;
					}
					else
					{
						if(ctTxt==VerticalAlignment.Bottom)
						{
							iCtrlTop=iHeight+2+3;
							iCtrlHeight-=iCtrlTop;
						}
					}
					if(ctTxt!=VerticalAlignment.Center)
					{
						iCtrlWidth+=iValueWidth+1;
					}
					if(iCtrlHeight<0) iCtrlHeight=0;
				}
			
				if(alignValue==VerticalAlignment.Bottom)
				{
					if(ctTxt!=VerticalAlignment.Center)
					{
						if(ctTxt==VerticalAlignment.Top)
						{
							iCtrlHeight-=iHeight;
						}
						if(ctTxt==VerticalAlignment.Bottom)
						{
							iCtrlHeight-=3;
						}
						iCtrlWidth+=iValueWidth+1;
					}
					if(iCtrlHeight<0) iCtrlHeight=0;
				}
			}
			// Rotated mode ignores the alignments: the bar is full width and sits below the name
			// line, and it loses one text line at the bottom for the value box when a real scale
			// is set.
			if(bRotated)
			{
				iCtrlLeft=0;
				iCtrlTop=iHeight+4;
				iCtrlWidth=this.Width-1;
				iCtrlHeight=this.Height-2;
				if(strText.Length>0) iCtrlHeight-=iHeight+4;
				if(dMaxValue!=0) iCtrlHeight-=iHeight+4;
				if(iCtrlHeight<0)iCtrlHeight=0;
			}
			Rectangle rect;
			rect=new Rectangle(iCtrlLeft,iCtrlTop,iCtrlWidth,iCtrlHeight);

			if(!bTransp)DrawRectangle(gr,fTextPen,rect,false);

			Rectangle limit;
			Rectangle barGreen;
			Rectangle barYellow;
			Rectangle barRed;

			double topY;
			double topYY;
			int width;
			if(bRotated)
			{
				// Example for a horizontal bar 200 px wide, range 0..100: limit 70 gives a marker
				// 200*30/100 = 60 px wide, drawn from x = left+140 up to the end in the top half
				// of the bar.
				width=Convert.ToInt32((double)iCtrlHeight*(double)(iMaxValue-iMinValue-iLimitI)/(double)(iMaxValue-iMinValue));
				if(width<0) width=iCtrlHeight;
				limit=new Rectangle(iCtrlLeft+1, iCtrlTop+1,	(iCtrlWidth-1)/2,width);
				topY=(double)iCtrlHeight*(double)(iLimitGreen-iMinValue)/(double)(iMaxValue-iMinValue);
				topYY=(double)iCtrlHeight*(double)(iLimitYellow-iMinValue)/(double)(iMaxValue-iMinValue);
				dbAct=(double)iCtrlHeight*(double)(iActValue-iMinValue)/(double)(iMaxValue-iMinValue);
				barGreen=new Rectangle(iCtrlLeft+1, iCtrlTop+iCtrlHeight-Convert.ToInt32(topY), iCtrlWidth-1, Convert.ToInt32(topY));
				barYellow=new Rectangle(iCtrlLeft+1, iCtrlTop+iCtrlHeight-Convert.ToInt32(topYY), iCtrlWidth-1, Convert.ToInt32(topYY)-Convert.ToInt32(topY));
				barRed=new Rectangle(iCtrlLeft+1, iCtrlTop+1+iCtrlHeight-Convert.ToInt32(dbAct), iCtrlWidth-1, Convert.ToInt32(dbAct)-Convert.ToInt32(topYY));
			}
			else
			{
				width=Convert.ToInt32((double)iCtrlWidth*(double)(iMaxValue-iMinValue-iLimitI)/(double)(iMaxValue-iMinValue));
				if(width<0) width=iCtrlWidth;
				limit=new Rectangle(iCtrlLeft+iCtrlWidth-width, iCtrlTop+1,	width,(iCtrlHeight-1)/2);
				// Example with the same bar: green limit 60 gives 120 px, yellow 80 gives 160 px,
				// value 90 gives 180 px, so the red part is 20 px wide starting at 160.
				topY=(double)iCtrlWidth*(double)(iLimitGreen-iMinValue)/(double)(iMaxValue-iMinValue);
				topYY=(double)iCtrlWidth*(double)(iLimitYellow-iMinValue)/(double)(iMaxValue-iMinValue);
				dbAct=(double)iCtrlWidth*(double)(iActValue-iMinValue)/(double)(iMaxValue-iMinValue);
				barGreen=new Rectangle(iCtrlLeft+1, iCtrlTop+1, Convert.ToInt32(topY), iCtrlHeight-1);
				barYellow=new Rectangle(iCtrlLeft+Convert.ToInt32(topY), iCtrlTop+1, Convert.ToInt32(topYY)-Convert.ToInt32(topY), iCtrlHeight-1);
				barRed=new Rectangle(iCtrlLeft+Convert.ToInt32(topYY), iCtrlTop+1, Convert.ToInt32(dbAct)-Convert.ToInt32(topYY), iCtrlHeight-1);
			}

			// Above the yellow limit all three zones are filled; ReplaceGreenYellow swaps the
			// colors of the first two zones.
			if(iActValue>iLimitYellow)
			{
				if(bReplace)
				{
					gr.FillRectangle(brushYellow,barGreen);
					gr.FillRectangle(brushGreen,barYellow);
				}
				else
				{
					gr.FillRectangle(brushGreen,barGreen);
					gr.FillRectangle(brushYellow,barYellow);
				}
				gr.FillRectangle(brushRed,barRed);
			}
			else
			{
			
				// Between green and yellow the yellow rectangle is rebuilt to end at the current
				// value; below green only a green rectangle up to the value is drawn.
				if(iActValue>iLimitGreen)
				{
					if(bRotated)
					{
						barYellow=new Rectangle(iCtrlLeft+1, iCtrlTop+iCtrlHeight-Convert.ToInt32(dbAct), iCtrlWidth-1, Convert.ToInt32(dbAct)-Convert.ToInt32(topY));
					}
					else
					{
						barYellow=new Rectangle(iCtrlLeft+Convert.ToInt32(topY), iCtrlTop+1, Convert.ToInt32(dbAct)-Convert.ToInt32(topY), iCtrlHeight-1);
					}
					if(bReplace)
					{
						gr.FillRectangle(brushYellow,barGreen);
						gr.FillRectangle(brushGreen,barYellow);
					}
					else
					{
						gr.FillRectangle(brushGreen,barGreen);
						gr.FillRectangle(brushYellow,barYellow);
					}
				}
				else
				{
					if(bRotated)
					{
						barGreen=new Rectangle(iCtrlLeft+1, iCtrlTop+iCtrlHeight-Convert.ToInt32(dbAct), iCtrlWidth-1, Convert.ToInt32(dbAct));
					}
					else
					{
						barGreen=new Rectangle(iCtrlLeft+1, iCtrlTop+1, Convert.ToInt32(dbAct), iCtrlHeight-1);
					}
					if(bReplace)
					{
						gr.FillRectangle(brushYellow,barGreen);
					}
					else
					{
						gr.FillRectangle(brushGreen,barGreen);
					}
				}

			}
			if(iLimitI>0)
			{
				if(limit.Width>0 && limit.Height>0)
					gr.FillRectangle(brushLimitI,limit);	
			}
			// The peak line uses one pixel less of the bar length, so a peak at the maximum stays
			// inside the frame.
			if(bShowMax)
			{
				if(bRotated)
				{
					topY=(double)(iCtrlHeight-1)*(double)(iLastMaxVal-iMinValue)/(double)(iMaxValue-iMinValue);
					barYellow=new Rectangle(iCtrlLeft+1, iCtrlTop+iCtrlHeight-Convert.ToInt32(topY), iCtrlWidth-1, Convert.ToInt32(topY));
					gr.DrawLine(fTextPen,barYellow.Left, barYellow.Top,barYellow.Left+barYellow.Width, barYellow.Top);
				}
				else
				{
					topY=(double)(iCtrlWidth-1)*(double)(iLastMaxVal-iMinValue)/(double)(iMaxValue-iMinValue);
					barYellow=new Rectangle(iCtrlLeft+1, iCtrlTop+1, Convert.ToInt32(topY), iCtrlHeight-1);
					gr.DrawLine(fTextPen,barYellow.Left+barYellow.Width, barYellow.Top,barYellow.Left+barYellow.Width, barYellow.Top+barYellow.Height);
				}
			}
			if(!bTransp)
			{//Corners
				gr.DrawLine(fTextPen, rect.Left+1, rect.Top+1, rect.Left+2, rect.Top);
				gr.DrawLine(fTextPen, rect.Left+1, rect.Top+rect.Height-1, rect.Left+2, rect.Top+rect.Height);
				gr.DrawLine(fTextPen, rect.Left+rect.Width-1, rect.Top+1, rect.Left+rect.Width-2, rect.Top);
				gr.DrawLine(fTextPen, rect.Left+rect.Width-1, rect.Top+rect.Height-1, rect.Left+rect.Width-2, rect.Top+rect.Height);
			}
			// During a drag a 4 px marker shows the pending position; when no drag is active the
			// pending length is reset to the painted one, so release without movement changes
			// nothing.
			if(bLeft)
			{
				if(bChangeValue)
				{
					if(bRotated)
					{
						gr.FillRectangle(fTrackBrush,iCtrlLeft+1, iCtrlTop+1+iCtrlHeight-Convert.ToInt32(dbActNew)-2, iCtrlWidth-2, 4);
					}
					else
					{
						gr.FillRectangle(fTrackBrush,iCtrlLeft+1+Convert.ToInt32(dbActNew)-2, iCtrlTop+1, 4, iCtrlHeight-1);
					}
				}
			}
			else
			{
				dbActNew=dbAct;
			}
			// The range is divided by 10 with integer division before becoming a double, so range
			// 100 gives 10 and lines after 1..9 tenths, while a range below 20 draws no tick
			// lines.
			double numVal=(iMaxValue-iMinValue)/10;
			Pen whiteP=new Pen(fWhiteBrush.Color);
			if(bTransp)
			{
				whiteP.Color=BackColor;
			}
			int wdth=-1;
			// Lines are drawn in the white brush color, or in BackColor when Transparent is set,
			// and reach one pixel beyond the bar on both sides.
			for(int i=1;i<numVal;i++)
			{
				if(bRotated)
				{
					offsetY=Convert.ToInt32(iCtrlHeight*i/numVal);
					gr.DrawLine(whiteP, iCtrlLeft-wdth, iCtrlTop+offsetY,iCtrlLeft+iCtrlWidth+wdth,iCtrlTop+offsetY);
				}
				else
				{
					offsetX=Convert.ToInt32(iCtrlWidth*i/numVal);
					gr.DrawLine(whiteP, iCtrlLeft+offsetX, iCtrlTop-wdth,iCtrlLeft+offsetX,iCtrlTop+iCtrlHeight+wdth);
				}
			}
			whiteP.Dispose();
		}
		/// <summary>
		/// Draws a frame with cut corners: edges inset by 2 pixels, then diagonal strokes closing
		/// each corner after the fill. drawVal chooses the value box fill over the bar fill.
		/// </summary>
		private void DrawRectangle(Graphics gr, Pen fTextPen, Rectangle rect, bool drawVal)
		{
			gr.DrawLine(fTextPen, rect.Left+2, rect.Top  , rect.Right-2, rect.Top  );
			gr.DrawLine(fTextPen, rect.Left+2, rect.Bottom, rect.Right-2, rect.Bottom);
			gr.DrawLine(fTextPen, rect.Left  , rect.Top+2  , rect.Left  , rect.Bottom-2);
			gr.DrawLine(fTextPen, rect.Right , rect.Top+2  , rect.Right , rect.Bottom-2);
			//Fill
			if(Enabled || Parent==null)
			{
				if(drawVal)
				{
					gr.FillRectangle(fValueBrush,rect.Left+1, rect.Top+1, rect.Width-1, rect.Height-1);
				}
				else
				{
					gr.FillRectangle(fWhiteBrush,rect.Left+1, rect.Top+1, rect.Width-1, rect.Height-1);
				}
			}
			else
			{
				// A disabled control that has a parent fills with the parent's back color instead.
				SolidBrush backB=new SolidBrush(Parent.BackColor);
				gr.FillRectangle(backB,rect.Left+1, rect.Top+1, rect.Width-1, rect.Height-1);
				backB.Dispose();
			}
			//Corners
			gr.DrawLine(fTextPen, rect.Left+1, rect.Top+1  , rect.Left+2, rect.Top);
			gr.DrawLine(fTextPen, rect.Left+1, rect.Bottom-1, rect.Left+2, rect.Bottom);
			gr.DrawLine(fTextPen, rect.Right-1 , rect.Top+1  , rect.Right-2 , rect.Top);
			gr.DrawLine(fTextPen, rect.Right-1 , rect.Bottom-1, rect.Right-2 , rect.Bottom);
		}
		/// <summary>
		/// The name is placed by AlignmentText vertically, or horizontally when rotated, and is
		/// never drawn above the top edge.
		/// </summary>
		private void DrawText(Graphics gr)
		{
			int offsetX=0;
			int offsetY=0;
			if(alignText==VerticalAlignment.Top)
			{
				offsetY=0;
			}
			else
			{
				if(alignText==VerticalAlignment.Bottom)
				{
					offsetY=this.Height-iHeight-1;
				}
				else
				{
					offsetY=(Height-iHeight)/2;
				}
			}
			if(offsetY<0) offsetY=0;
			if(bRotated)
			{
				offsetY=0;
				if(alignText==VerticalAlignment.Top)
				{
					offsetX=0;
				}
				else
				{
					if(alignText==VerticalAlignment.Bottom)
					{
						offsetX=this.Width-iWidthName-1;
					}
					else
					{
						offsetX=(Width-iWidthName)/2;
					}
				}
			}
			if(strText.Length>0)
			{
				gr.DrawString(strText,Font, fTextBrush, offsetX+offsetB, offsetY);
			}
			// The index label always follows the name width, even when the name is empty.
			offsetX+=iWidthName;
			if(strTextIndex.Length>0) 
			{
				gr.DrawString(strTextIndex,indexFont, fTextBrush, offsetX+offset, offsetY+iSub);
			}
		}


		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
		}
		/// <summary>
		/// Drawing objects and text are released when the handle goes away for good, not while it is
		/// being recreated and not in Dispose.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if(!RecreatingHandle)
			{
			if(fTextBrush!=null)fTextBrush.Dispose();
			fTextBrush=null;
			if(fTextPen!=null)fTextPen.Dispose();
			fTextPen=null;
			if(bitmapBuffer!=null) bitmapBuffer.Dispose();
			bitmapBuffer=null;
			if(graphicsBuffer!=null)graphicsBuffer.Dispose();
			graphicsBuffer=null;
			if(indexFont!=null)indexFont.Dispose();
			indexFont=null;
			if(brushGreen!=null)brushGreen.Dispose();
			brushGreen=null;
			if(brushYellow!=null)brushYellow.Dispose();
			brushYellow=null;
			if(brushRed!=null)brushRed.Dispose();
			brushRed=null;
			if(brushLimitI!=null)brushLimitI.Dispose();
			brushLimitI=null;
			if(fWhiteBrush!=null)fWhiteBrush.Dispose();
			fWhiteBrush=null;
			if(fValueBrush!=null)fValueBrush.Dispose();
			fValueBrush=null;
			if(fTrackBrush!=null)fTrackBrush.Dispose();
			fTrackBrush=null;
			if(sf!=null)sf.Dispose();
			sf=null;
			strTextIndex=null;
			strText=null;
			if(timer!=null)
			{
				timer.Enabled=false;
				timer.Tick-=new EventHandler(timer_Tick);
				timer.Dispose();
				timer=null;
			}
			timer=null;
			}

			base.OnHandleDestroyed (e);
		}
		protected override void OnPaint(PaintEventArgs pe)
		{
			// With DoubleBuffered the parts are drawn directly on the paint surface; otherwise
			// they are drawn into bitmapBuffer, which is cleared to BackColor first and then
			// copied in one step.
			if(DoubleBuffered)
			{
				if(bInactivVis && bInactiv)
				{
					pe.Graphics.Clear(System.Drawing.Color.White);
					pe.Graphics.DrawLine(Config.PenRed,0,0,Width, Height);
					pe.Graphics.DrawLine(Config.PenRed,0,Height,Width, 0);
				}
				else
				{
					if(Enabled==true)
					{
						fTextBrush.Color=ForeColor;
						fTextPen.Color=ForeColor;
					}
					else
					{
						fTextBrush.Color=SystemColors.GrayText;
						fTextPen.Color=SystemColors.GrayText;
					}

					DrawText(pe.Graphics);
					DrawFillRect(pe.Graphics);
					DrawValue(pe.Graphics);
				}
			}
			else
			{
				if(bInactivVis && bInactiv)
				{
					graphicsBuffer.Clear(System.Drawing.Color.White);
					graphicsBuffer.DrawLine(Config.PenRed,0,0,Width, Height);
					graphicsBuffer.DrawLine(Config.PenRed,0,Height,Width, 0);
				}
				else
				{
					graphicsBuffer.Clear(BackColor);
					if(Enabled==true)
					{
						fTextBrush.Color=ForeColor;
						fTextPen.Color=ForeColor;
					}
					else
					{
						fTextBrush.Color=SystemColors.GrayText;
						fTextPen.Color=SystemColors.GrayText;
					}

					DrawText(graphicsBuffer);
					DrawFillRect(graphicsBuffer);
					DrawValue(graphicsBuffer);
				}
				pe.Graphics.DrawImage(bitmapBuffer,0,0);
			}
			//Debugging:
			if(Config.EnabledDebugger)
			{
				pe.Graphics.DrawString(iLastRepeat+" "+Position,Font,fTextBrush,0,0); 
			}
			if(Config.EnabledDebugger)
			{
				pe.Graphics.DrawRectangle(Config.PenRed,0,0,Width-1,Height-1); 
			}

			base.OnPaint(pe);
		}
		/// <summary>
		/// The background is never erased here; each paint path draws over the control itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		/// <summary>
		/// Work is skipped when the size is unchanged. The off-screen buffer is rebuilt at the new
		/// size when DoubleBuffered is false, and sizes below 5 pixels are raised to 5.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if(oldWidth!=Width || oldHeight!=Height)
			{
				oldWidth=Width;
				oldHeight=Height;
				
				if(!DoubleBuffered)
				{
					if(bitmapBuffer!=null) 
					{
						bitmapBuffer.Dispose();
						bitmapBuffer=null;
					}
					if(graphicsBuffer!=null)
					{
						graphicsBuffer.Dispose();
						graphicsBuffer=null;
					}
				}
				if(Width<5) Width=5;
				if(Height<5) Height=5;
				if(!DoubleBuffered)
				{
					bitmapBuffer=new Bitmap(Width,Height);
					graphicsBuffer=Graphics.FromImage(bitmapBuffer);
				}
				base.OnResize (e);
				Invalidate();
			}
				
		}
		/// <summary>
		/// Any repeat stepping stops first. A double click on the value box toggles between 0 and
		/// MaxValueReal: any nonzero integer position goes to 0, a zero position goes to the
		/// maximum.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			if(timer!=null && timer.Enabled) timer.Enabled=false;
			if(!bInactivVis && bChangeValue)
			{
				
				if(bRotated)
				{
					if(dMaxValue!=0 && saveMY>=Height-iHeight-4)
					{
						if(iActValue!=0)
						{
							PositionReal=0;
							EventPositionChangeFire();
						}
						else
						{
							PositionReal=dMaxValue;
							EventPositionChangeFire();
						}
					}
				}
				else
				{
					if(dMaxValue!=0 && saveMX>=Width-iValueWidth-1)
					{
						if(iActValue!=0)
						{
							PositionReal=0;
							EventPositionChangeFire();
						}
						else
						{
							PositionReal=dMaxValue;
							EventPositionChangeFire();
						}
					}
				}
			}
			base.OnDoubleClick (e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Mouse events flagged by the base as coming from touch are ignored here, since
			// OnTouchDown already handled the press.
			if(MouseEventFromTouch) return;
			FunctionDown(e.Button==System.Windows.Forms.MouseButtons.Left,e.X,e.Y);	
			base.OnMouseDown (e);
		}
		protected override void OnGotFocus(EventArgs e)
		{
			if(bCaptureFocus) 
			{
				base.OnGotFocus (e);
			}
		}
		/// <summary>
		/// Handles presses from mouse and touch. Clicks on the value box are ignored; a press
		/// within 3 pixels of the fill end starts a drag, any other press inside the bar area steps
		/// toward the press and starts the repeat timer.
		/// </summary>
		private void FunctionDown(bool bleftbtn, int eX, int eY)
		{
			// In inactive-toggle mode every press, with any button, flips bInactiv and nothing
			// else happens.
			if(bInactivVis)
			{
				bInactiv=!bInactiv;
				Invalidate();
			}
			else
			{
				if(bChangeValue	&& bleftbtn)
				{
					if(bRotated)
					{
						if(dMaxValue==0 || eY<Height-iHeight-4)
						{
							// Rotated bars grow upward, so a press below the fill end steps down
							// and a press above it steps up.
							if(!(eY<iCtrlTop+1+iCtrlHeight-Convert.ToInt32(dbAct)-3 || eY>iCtrlTop+1+iCtrlHeight-Convert.ToInt32(dbAct)+ 3))
							{
								bLeft=true;
							}
							else
							{
								if(eY>iCtrlTop+1+iCtrlHeight-Convert.ToInt32(dbAct))
								{
									StepDown();
									bUp=false;
								}
								else
								{
									StepUp();
									bUp=true;
								}
								if(timer!=null) timer.Enabled=true;
							}
						}
					}
					else
					{
						if(dMaxValue==0 || eX<Width-iValueWidth-1)
						{
							if(!(eX<iCtrlLeft+1+Convert.ToInt32(dbAct)-3 || eX>iCtrlLeft+1+Convert.ToInt32(dbAct)+ 3))
							{
								bLeft=true;
							}
							else
							{
								if(eX>iCtrlLeft+1+Convert.ToInt32(dbAct))
								{
									StepUp();
									bUp=true;
								}
								else
								{
									StepDown();
									bUp=false;
								}
								if(timer!=null) timer.Enabled=true;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Ends repeat stepping and commits a drag. The pending length is turned into a fraction of
		/// the bar, then scaled by MaxValueReal when one is set. Example: 150 px of a 200 px bar
		/// with maximum 10 gives PositionReal 7.5.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(MouseEventFromTouch) return;
			if(timer!=null) timer.Enabled=false;
			if(bLeft)
			{
				bLeft=false;
				if(dbActNew!=dbAct)
				{
					double act=dbActNew/iCtrlWidth;
					if(bRotated) act=dbActNew/iCtrlHeight;
					if(dMaxValue!=0)
					{
						act*=dMaxValue;
					}
					PositionReal=act;
					EventPositionChangeFire();
					Invalidate();
				}
			}
			base.OnMouseUp (e);
		}
		/// <summary>
		/// The last position is saved on every move for OnDoubleClick. During a drag the pending
		/// length is clamped to the bar, and the real value is updated live so the value box
		/// follows the pointer before release.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(MouseEventFromTouch) return;
			saveMX=e.X;
			saveMY=e.Y;
			if(bLeft)
			{
				dbActNew=e.X-iCtrlLeft;
				if(bRotated) dbActNew=iCtrlTop+iCtrlHeight-e.Y;
				if(dbActNew<0) dbActNew=0;
				if(bRotated)
				{
					if(dbActNew>iCtrlHeight) dbActNew=iCtrlHeight;
					if(dMaxValue!=0)
					{
						dActValue=dMaxValue*dbActNew/iCtrlHeight;
					}
				}
				else
				{
					if(dbActNew>iCtrlWidth) dbActNew=iCtrlWidth;
					if(dMaxValue!=0)
					{
						dActValue=dMaxValue*dbActNew/iCtrlWidth;
					}
				}
				Invalidate();
			}
			base.OnMouseMove (e);
		}
		/// <summary>
		/// Any move with type above 0 stops the repeat timer and, when changes are allowed, moves
		/// the fill end by the gesture distance and commits at once. Upward movement has negative
		/// movey, so it is subtracted for a rotated bar.
		/// </summary>
		public override void MultiTouchMove(Control control, byte type, int movex, int movey)
		{
			if(type>0)
			{
				if(timer!=null && timer.Enabled==true) timer.Enabled=false;
				if(bChangeValue)
				{
					double act=0;
					if(bRotated)
					{
						act=dbAct-movey;
					}
					else
					{
						act=dbAct+movex;
					}
					if(act<0)act=0;
					if(bRotated)
					{
						if(act>iCtrlHeight) act=iCtrlHeight;
					}
					else
					{
						if(act>iCtrlWidth) act=iCtrlWidth;
					}
					dbActNew=act;
					if(dbActNew!=dbAct)
					{
						double newPos=dbActNew/iCtrlWidth;
						if(bRotated) newPos=dbActNew/iCtrlHeight;
						if(dMaxValue!=0)
						{
							newPos*=dMaxValue;
						}
						PositionReal=newPos;
						EventPositionChangeFire();
						Invalidate();
					}
				}
				base.MultiTouchMove(control, type, movex, movey);
			}
		}
		/// <summary>
		/// Touch coordinates arrive in screen space and are converted to client coordinates before
		/// the shared press handling, always as a left press.
		/// </summary>
		protected override void OnTouchDown(TouchEventArgs e)
		{
			Point p=PointToClient(e.Location);
			FunctionDown(true,p.X,p.Y);	
			base.OnTouchDown (e);
		}
		/// <summary>
		/// Touch release stops the repeat timer and ends a drag without committing the pending
		/// position.
		/// </summary>
		protected override void OnTouchUp(TouchEventArgs e)
		{
			if(timer!=null) timer.Enabled=false;
			if(bLeft)
			{
				bLeft=false;
			}
			base.OnTouchUp (e);
		}
		protected override void OnTouchMove(TouchEventArgs e)
		{
			base.OnTouchMove (e);
		}

		public bool CaptureFocus
		{
			get { return bCaptureFocus;}
			set { bCaptureFocus=value; }
		}
		/// <summary>
		/// Each channel of the value box color is the truncated average of the new back color and
		/// the white brush color, e.g. 200 and 255 give 227.
		/// </summary>
		public override Color BackColor
		{
			get{return base.BackColor;}
			set
			{
				base.BackColor=value;
				if(fValueBrush!=null && fWhiteBrush!=null)
				{

					Color back=Color.FromArgb((int)(((double)value.R+fWhiteBrush.Color.R)/2.0),
										      (int)(((double)value.G+fWhiteBrush.Color.G)/2.0),
										      (int)(((double)value.B+fWhiteBrush.Color.B)/2.0));

					fValueBrush.Color=back;
				}
			}
		}
		/// <summary>
		/// Setting this does not repaint; it takes effect at the next paint.
		/// </summary>
		public bool Transparent
		{
			get { return bTransp;}
			set
			{
				bTransp=value;
			}
		}
		/// <summary>
		/// Recreates the white and value brushes when OnHandleDestroyed has released them, so the
		/// control can be painted again after its handle was rebuilt.
		/// </summary>
		public void SetColors(Color back, Color fore, Color whitec, Color valueback)
		{
			BackColor=back;
			ForeColor=fore;
			if(fWhiteBrush!=null)
			{
				fWhiteBrush.Color=whitec;
			}
			else
			{
				fWhiteBrush=new SolidBrush(whitec);
			}

			Color back1=Color.FromArgb((int)(((double)back.R+whitec.R)/2.0),
									   (int)(((double)back.G+whitec.G)/2.0),
									   (int)(((double)back.B+whitec.B)/2.0));
			if(fValueBrush!=null)
			{
				fValueBrush.Color=back1;
			}
			else
			{
				fValueBrush=new SolidBrush(back1);
			}
			Invalidate();
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Für die Designerunterstützung erforderliche Methode - Inhalt dieser Methode nicht mit dem Code-Editor ändern
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the drawing objects are released in
			// OnHandleDestroyed.
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "dB_DisplayCtrl";
			this.Size = new System.Drawing.Size(100, 60);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		#endregion	

	}
}
