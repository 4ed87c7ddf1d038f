/*
 * Draws a machine operating-state log as a WinForms control, in two views: one horizontal bar per
 * day (an Items row), or a pie chart that sums the selected days. Each row holds sub-items, and
 * each sub-item is a duration in one TimeLogState. Sub-items are laid end to end per channel
 * across a 24-hour axis that the user can zoom and scroll. Every drawing goes into an off-screen
 * bitmap through InvalidateAll, and OnPaint only copies that bitmap to the screen. Per-day tool
 * and part counters, fed by ToolNext and PartsNext, are summed into the pie legend by DrawCircle.
 * ToolClear must run before any of them, because it creates the per-channel lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace TelmeDor
{
	public class TimeLogDiagram : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Shared by every instance; SetChannelNrMax does nothing unless this is true.
		/// </summary>
		public static bool PCVersion = false;

		string strTitle = "";
		/// <summary>
		/// Index in Items of the first visible row; it follows the vertical scrollbar value.
		/// </summary>
		int vscrollValue = 0;
		/// <summary>
		/// Horizontal offset of the plot in pixels; it is always the horizontal scrollbar value
		/// times 10.
		/// </summary>
		int hscrollValue = 0;
		readonly int scrollsize = Config.SizeScroll;
		/// <summary>
		/// Hours covered by one row; widths are TimeValue / (maxH * 3.6e6) of the plot, so
		/// TimeValue is read as milliseconds.
		/// </summary>
		readonly int maxH = 24;
		/// <summary>
		/// Used by OnResize to skip work when the size has not changed.
		/// </summary>
		int oldWidth;					//< save last size
		int oldHeight;
		/// <summary>
		/// Off-screen image that all drawing targets; OnResize recreates it and graphicsBuffer at
		/// each new size.
		/// </summary>
		Bitmap bitmapBuffer;            // new Bitmap
		Graphics graphicsBuffer = null; // create the graphics for our event handler
		SolidBrush brushText = new SolidBrush(SystemColors.WindowText);
		SolidBrush brushBack = new SolidBrush(SystemColors.Window);
		SolidBrush brushWhite = new SolidBrush(Color.White);
		SolidBrush brushPOff = new SolidBrush(Color.DarkGray);
		SolidBrush brushAut = new SolidBrush(Color.Blue);
		SolidBrush brushMdi = new SolidBrush(Color.CadetBlue);
		SolidBrush brushAlarm = new SolidBrush(Color.Red);
		SolidBrush brushAutSt = new SolidBrush(Color.Green);
		SolidBrush brushTest = new SolidBrush(Color.Indigo);
		SolidBrush brushEdit = new SolidBrush(Color.Gold);
		SolidBrush brushJog = new SolidBrush(Color.Brown);
		SolidBrush brushSt = new SolidBrush(Color.Lime);
		Pen penFrame = new Pen(Color.Red);
		Pen penGrid = new Pen(SystemColors.Control);
		Pen penGridDot = new Pen(SystemColors.Control);
		/// <summary>
		/// Horizontal zoom factor, kept between 1 and 10000 by ScrollWheel; 1 fits 24 hours into
		/// the visible plot width.
		/// </summary>
		float fScore = 1;
		/// <summary>
		/// Pixel height of one row: 50 for a single channel, or 20 per channel plus 10 of spacing
		/// otherwise.
		/// </summary>
		private int lineHeight;
		private int dateWidth;
		/// <summary>
		/// Height of the top strip that holds the legend, the zoom buttons and the hour labels;
		/// rows start below it.
		/// </summary>
		private int heightMain;
		/// <summary>
		/// Pending horizontal scrollbar value set by a zoom step; ScrollBarOptions uses it once and
		/// then resets it to 0.
		/// </summary>
		private int ofsX;
		/// <summary>
		/// Set by a double click on a bar to the RowIndex of the sub-item under the pointer, and
		/// reset to -1 at the start of each double click.
		/// </summary>
		public int RowIndexJump = -1;
		SizeF timeSize;
		public TimeLogItemCollection Items = new TimeLogItemCollection();
		VScrollBar vScrollBar;
		HScrollBar hScrollBar;
		Font fontText;
		Font fontText2;
		int scrollWidth = 0;
		int scrollHeight = 0;
		/// <summary>
		/// Number of whole rows that fit below the top strip, computed by SetLineNumber.
		/// </summary>
		int lineNumber = 0;
		/// <summary>
		/// Height of one channel band inside a row, e.g. 3 channels give lineHeight 70 and bands of
		/// (70 - 10) / 3 = 20.
		/// </summary>
		int heightOneCh;
		/// <summary>
		/// Number of channel bands drawn per row, at least 1.
		/// </summary>
		int SetChannelNr = Config.NumberOfRealChannels;
		/// <summary>
		/// Whether each scrollbar should show in bar view; InvalidateAll hides both bars while the
		/// pie is shown.
		/// </summary>
		bool VisScrollH;
		bool VisScrollV;

		/// <summary>
		/// True while the pie view is shown instead of the day bars.
		/// </summary>
		private bool bDrawCircle = false;
		Pen penCircle = new Pen(Color.DarkGray);
		SolidBrush brushDraw = new SolidBrush(Color.Gray);
		/// <summary>
		/// Background colour of the navigation buttons in the pie view, set by SetColors.
		/// </summary>
		Color ColorButton = Color.Gray;

		/// <summary>
		/// Cumulative end angle of the current pie segment while the pie is scanned.
		/// </summary>
		double dangle;
		/// <summary>
		/// Clockwise angle from 12 o'clock of the pixel line being drawn, compared against dangle
		/// by CheckAngleVal.
		/// </summary>
		double dangleCalc;
		/// <summary>
		/// Pie segment sizes in degrees per state index: 0 power, 1 alarm, 2 edit, 3 test, 4 jog, 5
		/// jog start, 6 MDI, 7 MDI start, 8 auto, 9 auto start; whatever is left of 360 counts as
		/// None.
		/// </summary>
		double[] angleArr = new double[10];
		int indexArr = -1;
		StringFormat sf = new StringFormat();

		/// <summary>
		/// Zero-based channel whose sub-items, together with channel-0 sub-items, feed the pie and
		/// the CSV totals.
		/// </summary>
		int drawCH = 0;             //< draw timelogs for this Channel
		int drawIndex = -1;         //< row index to draw timelogs that are selected
		/// <summary>
		/// Number of days summed into angleArr; it turns each angle share back into hours in the
		/// legend.
		/// </summary>
		int idrawDay = 0;           //< number of days selected
		/// <summary>
		/// Last mouse-down event, read by OnDoubleClick for the position and by OnMouseUp for the
		/// drag distance.
		/// </summary>
		MouseEventArgs saveM;
		/// <summary>
		/// Pie radius and pie left edge from the last DrawCircles call, used by OnMouseDown to find
		/// the buttons right of the pie.
		/// </summary>
		int radius;
		int centerX;
		/// <summary>
		/// Cleared by OnMouseDown when the click lands on the pie-view panel, so the double click
		/// that follows does not leave the pie view.
		/// </summary>
		private bool bEnChange = true;
		/// <summary>
		/// Set by ScrollBarOptions(true); while set, VisibleCircle recomputes the pie for all rows
		/// instead of only redrawing.
		/// </summary>
		bool bwasclear;

		//count the use of the tools and the time of the parts
		ulong[] numOfTcodeAut = new ulong[Config.NumberOfChannels + 1];
		/// <summary>
		/// Index 0 counts every channel and indexes 1 to n count each real channel. DrawCircle
		/// overwrites these counters with sums from the per-day lists.
		/// </summary>
		ulong[] numOfPartsAut = new ulong[Config.NumberOfChannels + 1];
		/// <summary>
		/// Each list holds one counter per day index. Entries stay null until ToolClear creates
		/// them, so ToolClear must be called before ToolNext, PartsNext, ItemClear or DrawCircle.
		/// </summary>
		List<ulong>[] listofTcode = new List<ulong>[Config.NumberOfChannels + 1];
		List<ulong>[] listofParts = new List<ulong>[Config.NumberOfChannels + 1];
		/// <summary>
		/// Shortest, longest and running-average part time for one day. The values are shown as
		/// TimeSpan ticks, and TimeMin starts at long.MaxValue so the first part sets it.
		/// </summary>
		private class PartTimesItem
		{
			public long TimeMax = 0;
			public long TimeMin = long.MaxValue;
			public long TimeAvg = 0;
		}
		List<PartTimesItem>[] listofParttimes = new List<PartTimesItem>[Config.NumberOfChannels + 1];

		/// <summary>
		/// Running part-time figures that PartsNext copies into each day's channel-0 entry.
		/// DrawCircle later reloads them for the selected days.
		/// </summary>
		long lpartTimeMin = long.MaxValue;
		long lpartTimeMax = 0;
		long lpartTimeAvg = 0;

		/// <summary>
		/// Add an parts programm used
		/// </summary>
		/// <param name="chM">0, spindle number ore 1-4 for real channel</param>
		/// <param name="timeparts"></param>
		/// <param name="baut"></param>
		/// <param name="day"></param>
		public void PartsNext(int chM, long timeparts, bool baut, int day)
		{
			//count all
			numOfPartsAut[0]++;
			// A day beyond the end is reached by padding with zeros, e.g. with Count 2 and day 5,
			// zeros fill indexes 2 to 4 and the 1 is added at index 5.
			if (day < listofParts[0].Count)
			{
				listofParts[0][day]++;
			}
			else
			{
				while (day >= (listofParts[0].Count + 1))
					listofParts[0].Add(0);
				listofParts[0].Add(1);
			}

			// Only automatic parts of a real channel in range reach the per-channel counters and
			// the part times; the overall counters above count every call.
			if (baut && chM > 0 && chM < numOfPartsAut.Length)
			{
				if (timeparts > 0)
				{
					//count for channel
					numOfPartsAut[chM]++;
					if (day < listofParts[chM].Count)
					{
						listofParts[chM][day]++;
					}
					else
					{
						while (day >= (listofParts[chM].Count + 1))
							listofParts[chM].Add(0);
						listofParts[chM].Add(1);
					}

					//get time of part
					if (day >= listofParttimes[0].Count)
					{
						while (day >= listofParttimes[0].Count)
							listofParttimes[0].Add(new PartTimesItem());
					}
					if (lpartTimeMin > timeparts)
						lpartTimeMin = timeparts;
					if (lpartTimeMax < timeparts)
						lpartTimeMax = timeparts;
					// This average moves halfway toward each new value, so recent parts weigh
					// most, e.g. 0, then 100 gives 50, then 200 gives 125.
					lpartTimeAvg = (lpartTimeAvg + timeparts) / 2;
					// The channel-0 entry for this day receives the running figures since the last
					// ToolClear, not figures for this day alone.
					listofParttimes[0][day].TimeMin = lpartTimeMin;
					listofParttimes[0][day].TimeMax = lpartTimeMax;
					listofParttimes[0][day].TimeAvg = lpartTimeAvg;

					//channel time
					if (day >= listofParttimes[chM].Count)
					{
						// Pads with fresh items until the day index exists, so Count becomes day +
						// 1.
						while (day >= listofParttimes[chM].Count)
							listofParttimes[chM].Add(new PartTimesItem());
					}
					if (listofParttimes[chM][day].TimeMin > timeparts)
						listofParttimes[chM][day].TimeMin = timeparts;
					if (listofParttimes[chM][day].TimeMax < timeparts)
						listofParttimes[chM][day].TimeMax = timeparts;
					listofParttimes[chM][day].TimeAvg = (listofParttimes[chM][day].TimeAvg + timeparts) / 2;
				}
			}
		}

		/// <summary>
		/// Add an tool used
		/// </summary>
		/// <param name="chM">0, spindle number ore 1-4 for real channel</param>
		/// <param name="baut"></param>
		/// <param name="day"></param>
		public void ToolNext(int chM, bool baut, int day)
		{
			// Works like the counting half of PartsNext: the total and the day list at index 0
			// always grow, and the channel slot grows only for an automatic call on a real
			// channel.
			numOfTcodeAut[0]++;
			if (day < listofTcode[0].Count)
			{
				listofTcode[0][day]++;
			}
			else
			{
				while (day >= (listofTcode[0].Count + 1))
					listofTcode[0].Add(0);
				listofTcode[0].Add(1);
			}
			if (baut && chM > 0 && chM < numOfTcodeAut.Length)
			{
				numOfTcodeAut[chM]++;
				if (day < listofTcode[chM].Count)
				{
					listofTcode[chM][day]++;
				}
				else
				{
					while (day >= (listofTcode[chM].Count + 1))
						listofTcode[chM].Add(0);
					listofTcode[chM].Add(1);
				}
			}
		}
		/// <summary>
		/// Resets every counter and creates any null per-day list. It must run once before the
		/// counting methods, and OnHandleDestroyed calls it before dropping the lists.
		/// </summary>
		public void ToolClear()
		{
			for (int i = 0; i < numOfTcodeAut.Length; i++)
			{
				numOfTcodeAut[i] = 0;
			}
			for (int i = 0; i < numOfPartsAut.Length; i++)
			{
				numOfPartsAut[i] = 0;
			}
			for (int i = 0; i < listofParts.Length; i++)
			{
				if (listofParts[i] == null)
					listofParts[i] = new List<ulong>();
				else
					listofParts[i].Clear();
			}
			for (int i = 0; i < listofTcode.Length; i++)
			{
				if (listofTcode[i] == null)
					listofTcode[i] = new List<ulong>();
				else
					listofTcode[i].Clear();
			}
			for (int i = 0; i < listofParttimes.Length; i++)
			{
				if (listofParttimes[i] == null)
					listofParttimes[i] = new List<PartTimesItem>();
				else
					listofParttimes[i].Clear();
			}
			// Restores the start values so the next part sets min and max on its own.
			lpartTimeMin = long.MaxValue;
			lpartTimeMax = 0;
			lpartTimeAvg = 0;
		}

		#region TimeLog Structure
		/// <summary>
		/// Aktueller Betriebszustand
		/// </summary>
		public enum TimeLogState
		{
			/// <summary>
			/// Kein Betriebszustand bekannt
			/// </summary>
			None = 0,
			/// <summary>
			/// Steuerung ist ausgeschaltet
			/// </summary>
			PowerOff = 1,
			/// <summary>
			/// Steuerung ist eingeschaltet
			/// </summary>
			PowerOn = 2,
			/// <summary>
			/// Alarm, Fehler sind bekannt
			/// Hier gibt es keine Bewegung
			/// </summary>
			Alarm = 4,
			/// <summary>
			/// Zur Berechnung und Anzeige des Bedienmodus bzw. SPS-Starts.
			/// Übernimmt den Moduswert wenn ein StartAuto/Start Signal angestanden hat --> StartAutom oder Start
			/// </summary>
			Start = 0x08,
			/// <summary>
			/// In diesem Betriebszustand wird das Programm manuell / in Kurven
			/// editiert
			/// Hier gibt es keine Bewegung
			/// </summary>
			Edit = 16,
			/// <summary>
			/// Manuelles achsweises Verfahren
			/// Achsen werden aktiv bewegt
			/// </summary>
			Moving = 32,

			/// <summary>
			/// Probelauf, Achsen bewegen sich im Eilgang, keine Programmausführung
			/// </summary>
			Test = 64,

			/// <summary>
			/// Automatik mit Programmeingabe, keine Progemmausführung
			/// </summary>
			MDi = 0x80,

			/// <summary>
			/// Automatikbetrieb. Programm im SPS/Steuerungsspeicher wird abgearbeitet 
			/// oder automatische Unterprogrammabarbeitung (API Zugriff, ...)
			/// </summary>
			Auto = 0x100,

			/// <summary>
			/// Automatikbetrieb. Programm im Steuerungsspeicher wird abgearbeitet though MDi Eingabe, 
			/// oder automatische Unterprogrammabarbeitung (API Zugriff, ...)
			/// </summary>
			AutoStart = 0x108,

			/// <summary>
			/// Automatikbetrieb. Programm im SPS/Steuerungsspeicher wird abgearbeitet 
			/// oder automatische Unterprogrammabarbeitung (API Zugriff, ...)
			/// </summary>
			MDiStart = 0x88,

			/// <summary>
			/// Manuelles achsweises Verfahren
			/// Achsen werden aktiv bewegt
			/// </summary>
			MovingStart = 32 + 8
		}

		/// <summary>
		/// Rows of the diagram in display order; the index of a row is also its day index in the
		/// tool and part lists.
		/// </summary>
		public class TimeLogItemCollection : List<TimeLogItem>
		{
			public void Add(TimeLogItem data)
			{
				base.Add(data);
			}
			public void Add(string text, bool isSunday)
			{
				TimeLogItem data = new TimeLogItem(text, isSunday);
				base.Add(data);
			}
		}

		/// <summary>
		/// One row: the label drawn in the date column, and the sub-items drawn one after another
		/// from the start of the 24-hour axis.
		/// </summary>
		public class TimeLogItem
		{
			public string Text = "";
			public TimeLogSubItemCollection SubItems = new TimeLogSubItemCollection();
			/// <summary>
			/// When set, the date label is framed with penFrame.
			/// </summary>
			public bool IsSunday = false;
			/// <summary>
			/// Text sunday
			/// </summary>
			/// <param name="text">Text</param>
			/// <param name="endweek">Sunday</param>
			public TimeLogItem(string text, bool endweek)
			{
				Text = text;
				IsSunday = endweek;
			}

			/// <summary>
			/// Sub-items of one row; their order matters, because each one starts where the
			/// previous one of its channel ended.
			/// </summary>
			public class TimeLogSubItemCollection : List<TimeLogSubItem>
			{
				public void Add(TimeLogSubItem data)
				{
					base.Add(data);
				}
				/// <summary>
				/// Add
				/// </summary>
				/// <param name="Ch">0-all(use as LG), 1-n channel</param>
				/// <param name="state"></param>
				/// <param name="tVal"></param>
				/// <param name="row"></param>
				public void Add(short Ch, TimeLogState state, long tVal, int row)
				{
					TimeLogSubItem data = new TimeLogSubItem(Ch, state, tVal, row);
					base.Add(data);
				}
			}

			/// <summary>
			/// One state span. Channel 0 applies to all channel bands, and 1 to n address one band.
			/// RowIndex is handed back through RowIndexJump on a double click.
			/// </summary>
			public class TimeLogSubItem
			{
				public string Comment = "";
				public long TimeValue;
				public short Channel;
				public TimeLogState DateState;
				public int RowIndex;
				public TimeLogSubItem(short Ch, TimeLogState state, long tVal, int row)
				{
					DateState = state;
					TimeValue = tVal;
					Channel = Ch;
					RowIndex = row;
				}
			}
		}
		#endregion

		/// <summary>
		/// Timelogging initialization
		/// </summary>
		public TimeLogDiagram()
		{
			// Font sizes are scaled by the configured DPI factor.
			fontText = new Font(Config.FontNameForm, 10 * Config.ScaleDPI, FontStyle.Bold);
			fontText2 = new Font(Config.FontNameForm, 6 * Config.ScaleDPI, FontStyle.Bold);
			if (this.Height < 10) this.Height = 10;
			if (this.Width < 10) this.Width = 10;
			// A small bitmap exists from the start so that MeasureString can run below; OnResize
			// replaces it at the real size.
			bitmapBuffer = new Bitmap(10, 10);
			graphicsBuffer = Graphics.FromImage(bitmapBuffer);
			InitializeComponent();
			lineHeight = 50;
			if (SetChannelNr <= 1) SetChannelNr = 1;
			else
			{
				// Two channels give 20 * 2 + 10 = 50 pixels, split into two 20-pixel bands.
				lineHeight = 20 * SetChannelNr + 10;
			}
			heightOneCh = (lineHeight - 10) / SetChannelNr;
			penGridDot.DashStyle = DashStyle.Dash;
			// The sample strings only size the hour labels and the date column; dateWidth is the
			// sample date width plus one pixel.
			timeSize = graphicsBuffer.MeasureString("20:00", fontText);
			dateWidth = (int)(graphicsBuffer.MeasureString("2013.02.29.", fontText).Width) + 1;
			heightMain = 40;
			SetLineNumber();

			// Centres the channel number inside the third pie-view button.
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
		}

		/// <summary>
		/// Set Number of parametrized Channels 0 - use width and height from parameter, 1/2/3/4
		/// </summary>
		/// <param name="ch">0-4</param>
		public void SetChannelNrMax(int ch)
		{
			// Changes the shared Config.NumberOfRealChannels as well as this control. The band
			// count only grows up to Config.NumberOfChannels, and a negative argument goes back to
			// one band.
			if (PCVersion)
			{
				if (Config.NumberOfRealChannels == 0) Config.NumberOfRealChannels = 1;
				if (SetChannelNr < 1) SetChannelNr = 1;

				if (ch > SetChannelNr && ch <= Config.NumberOfChannels)
				{
					Config.NumberOfRealChannels = ch;
					SetChannelNr = ch;
					lineHeight = 50;
					if (SetChannelNr <= 1) SetChannelNr = 1;
					else
					{
						lineHeight = 20 * SetChannelNr + 10;
					}
					heightOneCh = (lineHeight - 10) / SetChannelNr;
					SetLineNumber();
				}
				else if (ch < 0 && SetChannelNr != 1)
				{
					Config.NumberOfRealChannels = 1;
					lineHeight = 50;
					SetChannelNr = 1;
					heightOneCh = (lineHeight - 10) / SetChannelNr;
					SetLineNumber();
				}
			}
		}
		/// <summary>
		/// clear row with index
		/// </summary>
		/// <param name="deleteRowNr">row index, negative values clear nothing</param>
		public void ItemClear(int deleteRowNr)
		{
			// Empties the sub-items of one row and zeroes that day's counters and part times on
			// every channel. Any exception, for example from a list ToolClear never created, is
			// swallowed.
			try
			{
				if (deleteRowNr < 0)
				{
					return;
				}
				if (deleteRowNr < Items.Count)
				{
					Items[deleteRowNr].SubItems.Clear();
					// Entries are reset rather than removed, so day indices stay aligned with
					// Items. Lists shorter than the row are skipped.
					for (int i = 0; i < listofParts.Length; i++)
					{
						if (listofParts[i].Count > deleteRowNr)
							listofParts[i][deleteRowNr] = 0;

						if (listofTcode[i].Count > deleteRowNr)
							listofTcode[i][deleteRowNr] = 0;

						if (listofParttimes[i].Count > deleteRowNr)
						{
							listofParttimes[i][deleteRowNr].TimeAvg = 0;
							listofParttimes[i][deleteRowNr].TimeMax = 0;
							listofParttimes[i][deleteRowNr].TimeMin = long.MaxValue;
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Get the bitmap from the circle info
		/// </summary>
		/// <returns></returns>
		public Bitmap GetBitmapCircle()
		{
			// Gives a separate bitmap with whatever the buffer holds now, the pie or the bars, so
			// the caller may keep or dispose it.
			return new Bitmap(bitmapBuffer.Clone() as Image);
		}
		/// <summary>
		/// Visible timelog graphics
		/// </summary>
		public bool VisibleCircle
		{
			// Setting a new value redraws at once; after a scroll reset (bwasclear) the pie totals
			// are rebuilt for all rows.
			get => bDrawCircle;
			set
			{
				if (bDrawCircle != value)
				{
					bDrawCircle = value;
					if (bwasclear)
						DrawCircle(-1);
					else
						InvalidateAll();
				}
			}
		}
		/// <summary>
		/// Draw channel
		/// </summary>
		public int ChannelIndex
		{
			// Values outside 0 to NumberOfChannels - 1 are ignored, and with a single band the
			// channel is always 0.
			get => drawCH;
			set
			{
				if (value >= 0 && value < Config.NumberOfChannels)
				{
					if (SetChannelNr > 1) drawCH = value;
					else drawCH = 0;
				}
			}
		}
		/// <summary>
		/// Sets the control's back and fore colours and the pie-view button colour, then redraws.
		/// </summary>
		public void SetColors(Color back, Color fore, Color cbutt)
		{
			BackColor = back;
			ForeColor = fore;

			ColorButton = cbutt;
			InvalidateAll();
		}

		/// <summary>
		/// Scroll Window
		/// </summary>
		public void ScrollWheel(int posX, int Clicks, int Delta)
		{
			// In pie view the wheel steps to the next or previous day. In bar view it zooms by 1.2
			// per call around the pointer and keeps the time under the pointer in place.
			try
			{
				if (bDrawCircle)
				{
					DrawCircleNext(Delta > 0);
					return;
				}
				double ps = 0.5;
				// ps is the pointer's fraction across the plot width; outside the plot it stays
				// 0.5, which zooms around the middle.
				if ((posX > dateWidth) && (posX < (this.Width - scrollsize)))
				{
					ps = (double)(posX - dateWidth) / (double)(this.Width - dateWidth - scrollsize - 4);
				}

				if (Delta > 0)
				{
					fScore *= 1.2f;
					// New offset in scrollbar units of 10 px, e.g. plot 600 px, offset 0, ps 0.5:
					// (300 * 1.2 - 300) / 10 = 6, so the point at 300 px, now at 360 px, is shown
					// at 360 - 60 = 300 px again.
					ofsX = Convert.ToInt32(((hscrollValue + (this.Width - dateWidth - scrollsize - 4) * ps) * 1.2f - (this.Width - dateWidth - scrollsize - 4) * ps) / 10);
				}
				else
				{
					fScore /= 1.2f;
					ofsX = Convert.ToInt32(((hscrollValue + (this.Width - dateWidth - scrollsize - 4) * ps) / 1.2f - (this.Width - dateWidth - scrollsize - 4) * ps) / 10);
				}
				// At either zoom limit the view jumps back to the start of the day.
				if (fScore < 1)
				{
					fScore = 1;
					ofsX = 0;
				}
				if (fScore > 10000)
				{
					fScore = 10000;
					ofsX = 0;
				}
				ScrollBarOptions(true);
			}
			catch { }
		}
		/// <summary>
		/// Counts whole rows only, e.g. height 300 with heightMain 40, no horizontal bar and rows
		/// of 50 gives 5.
		/// </summary>
		void SetLineNumber()
		{
			if (lineHeight != 0)
			{
				lineNumber = (this.Height - heightMain - scrollHeight) / (lineHeight);
			}
		}

		/// <summary>
		/// Scroll Window
		/// </summary>
		public void ScrollBarOptions(bool all)
		{
			// nX is the full zoomed plot width; the bars are removed only when both that width and
			// all rows fit.
			int nX = Convert.ToInt32((this.Width - dateWidth - scrollsize - 4) * fScore);
			if (nX < 0) nX = 0;
			int nr = 0;
			if (Items != null) nr = Items.Count;

			if ((nX < ClientSize.Width) && (nr * (lineHeight) < (Height - heightMain)))
			{
				//wenn alles gesehen wird, dann ausschalten mit den Scrollbars
				if (Controls.Contains(vScrollBar))
				{
					Controls.Remove(vScrollBar);
					vScrollBar.Minimum = 0;
					vscrollValue = 0;
					vScrollBar.Maximum = 0;
					scrollWidth = 0;
					VisScrollV = false;
				}
				if (hScrollBar != null)
				{
					// Unhooking before the reset keeps the value changes below from firing a
					// redraw; the bar is then dropped and made anew when it is next needed.
					hScrollBar.ValueChanged -= hScrollBar_ValueChanged;
					if (Controls.Contains(hScrollBar))
					{
						Controls.Remove(hScrollBar);
					}
					hScrollBar.Minimum = 0;
					hscrollValue = 0;
					hScrollBar.Value = 0;
					hScrollBar.Maximum = 0;
					hScrollBar = null;
					scrollHeight = 0;
					VisScrollH = false;
				}
			}
			else
			{
				// Each bar takes space from the other, so the width and height checks run twice to
				// settle both.
				scrollHeight = 0;
				if (nX > ClientSize.Width) scrollHeight = scrollsize;
				scrollWidth = 0;
				if (nr * (lineHeight) > (Height - heightMain)) scrollWidth = scrollsize;
				if (nX > (ClientSize.Width - scrollWidth)) scrollHeight = scrollsize;
				if (nr * (lineHeight) > (Height - scrollHeight - heightMain)) scrollWidth = scrollsize;

				if (nr * (lineHeight) > (Height - scrollHeight - heightMain))
				{
					VisScrollV = true;
					if (vScrollBar == null)
					{
						vScrollBar = new VScrollBar();
						vScrollBar.ValueChanged += vScrollBar_ValueChanged;
					}
					SetLineNumber();

					if (!Controls.Contains(vScrollBar))
					{
						Controls.Add(vScrollBar);
						vScrollBar.BringToFront();
					}
					vScrollBar.Minimum = 0;
					int mx = 0;
					// With the default LargeChange of 10, the highest value a user can scroll to
					// is Maximum - 9, so adding 9 makes that the number of hidden rows, e.g. 30
					// rows with 10 visible gives Maximum 29 and a last start row of 20.
					if (((nr - lineNumber) + 9) > 0) mx = ((nr - lineNumber) + 9);
					if (vScrollBar.Value + 9 > mx)
						vScrollBar.Value = mx - 9;
					vScrollBar.Maximum = mx;
					vScrollBar.Bounds = new Rectangle(Width - scrollsize, heightMain, scrollsize, Height - scrollHeight - heightMain);
				}
				else
				{
					VisScrollV = false;
					if (vScrollBar != null)
					{
						if (Controls.Contains(vScrollBar))
						{
							Controls.Remove(vScrollBar);
						}
						vscrollValue = 0;
						vScrollBar.Minimum = 0;
						vScrollBar.Maximum = 0;
					}
				}
				if (nX > (ClientSize.Width - scrollWidth))
				{
					// A new bar gets its ValueChanged handler only after its first value is set,
					// so that setup does not redraw.
					bool scroolget = false;
					VisScrollH = true;
					if (hScrollBar == null)
					{
						hScrollBar = new HScrollBar();
						hScrollBar.Capture = false;
						scroolget = true;
					}

					if (!Controls.Contains(hScrollBar))
					{
						Controls.Add(hScrollBar);
					}
					hScrollBar.Minimum = 0;
					int mx = 0;
					int vx = 0;

					if (((nX) - (this.Width - scrollWidth - dateWidth)) + 10 > 0)
					{
						// Maximum in 10-pixel units, again with 9 extra for the LargeChange reach,
						// so the far right of the zoomed plot can be scrolled into view.
						mx = (((nX) - (this.Width - scrollWidth - dateWidth - 16)) / 10) + 10;
					}
					else
					{
						mx = 0;
					}
					if (hScrollBar.Value + 9 > mx)
						hScrollBar.Value = mx - 9;
					vx = hScrollBar.Value;
					// A pending zoom offset takes precedence over the current bar position and is
					// consumed here.
					if (ofsX != 0) vx = ofsX;
					ofsX = 0;
					if (vx + 9 > mx)
						vx = mx - 9;
					if (vx < hScrollBar.Minimum) vx = hScrollBar.Minimum;
					hScrollBar.Maximum = mx;
					// Only a full update copies the bar value into the pixel offset; otherwise the
					// ValueChanged handler keeps them in step.
					if (all) hscrollValue = vx * 10;
					hScrollBar.Value = vx;
					if (scroolget) hScrollBar.ValueChanged += hScrollBar_ValueChanged;
					hScrollBar.Bounds = new Rectangle(dateWidth, this.Height - scrollsize, this.ClientSize.Width - scrollWidth - dateWidth, scrollsize);
				}
				else
				{
					VisScrollH = false;
					if (hScrollBar != null)
					{
						if (Controls.Contains(hScrollBar))
						{
							Controls.Remove(hScrollBar);
						}
						hScrollBar.Minimum = 0;
						hScrollBar.Value = 0;
						hScrollBar.Maximum = 0;
						hScrollBar.ValueChanged -= hScrollBar_ValueChanged;
						hScrollBar = null;
					}
				}
			}
			// A full update also rebuilds the pie totals for all rows (drawn only in pie view) and
			// always redraws.
			if (all)
			{
				bwasclear = true;
				DrawCircle(-1);
			}
		}


		/// <summary>
		/// Vertical Scrollbar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void vScrollBar_ValueChanged(object sender, EventArgs e)
		{
			if (graphicsBuffer != null)
			{
				// The bar value is the index of the first visible row.
				vscrollValue = vScrollBar.Value;
				InvalidateAll();
			}
		}

		/// <summary>
		/// Diagram Scrollbar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hScrollBar_ValueChanged(object sender, EventArgs e)
		{
			// Redraws only on a real change, since ScrollBarOptions can set the value it already
			// has.
			if ((graphicsBuffer != null) && (hscrollValue != hScrollBar.Value * 10))
			{
				hscrollValue = hScrollBar.Value * 10;
				InvalidateAll();
			}
		}

		/// <summary>
		/// Redraw all
		/// </summary>
		public void InvalidateAll()
		{
			// Redraws the whole view into the off-screen buffer, then Invalidate makes OnPaint
			// copy it to the screen. After OnHandleDestroyed the buffer is null and nothing is
			// drawn.
			if (graphicsBuffer != null)
			{
				graphicsBuffer.Clear(BackColor);
				// The scrollbars belong to the bar view only and are hidden while the pie is
				// shown.
				if (vScrollBar != null) vScrollBar.Visible = VisScrollV && !bDrawCircle;
				if (hScrollBar != null) hScrollBar.Visible = VisScrollH && !bDrawCircle;
				if (bDrawCircle)
				{
					DrawCircles(graphicsBuffer);
				}
				else
				{
					DrawItems(graphicsBuffer);
					DrawFrames(graphicsBuffer);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Draws the pie at the left and a 150-pixel-wide text panel to its right. The panel holds
		/// the title, three buttons, one legend line per state with its share and its time over
		/// idrawDay days, the tool count and the part counts with times.
		/// </summary>
		void DrawCircles(Graphics gr)
		{
			try
			{
				double angle = 0;
				// The radius is the smaller of half the width less the panel and half the height
				// less 15, and the pie is then centred in the space left of the panel.
				int xofs = (this.Width - 150) / 2;
				int yofs = (this.Height - 30) / 2;
				int r1 = xofs;
				if (xofs > yofs) r1 = yofs;
				xofs = (this.Width - 2 * r1 - 150) / 2;
				yofs = (this.Height - 2 * r1) / 2;
				radius = r1;
				centerX = xofs;

				string tstr = "";
				for (int i = 0; i < angleArr.Length; i++)
				{
					angle += angleArr[i];
				}
				try
				{
					int ypos = 2;

					gr.DrawString(strTitle, fontText, brushText, xofs + 2 * r1 + 5, ypos);
					ypos = ypos + 30;
					int resize = 31;
					int edgeDraw = resize / 6;
					int mlineX = 22;
					brushDraw.Color = ColorButton;
					int diffSpDy = 55;
					gr.FillRectangle(brushDraw, xofs + 2 * r1 + 5, ypos - 5, 52, resize + 4);
					gr.FillRectangle(brushDraw, xofs + 2 * r1 + 5 + diffSpDy, ypos - 5, 52, resize + 4);
					if (SetChannelNr > 1) gr.FillRectangle(brushDraw, xofs + 2 * r1 + 5 + diffSpDy * 2, ypos - 5, 52, resize + 4);
					gr.FillEllipse(brushTest, xofs + 2 * r1 + 5 + 10, ypos - 5 + 2, resize, resize);
					for (int i = 0; i <= mlineX; i++)
					{
						gr.DrawLine(penGrid, xofs + 2 * r1 + 5 + 10 + resize / 2 - mlineX / 2 + i, ypos - 5 + 2 * edgeDraw, xofs + 2 * r1 + 5 + 10 + resize / 2, ypos - 5 + 2 + resize - edgeDraw);
					}
					gr.FillEllipse(brushTest, xofs + 2 * r1 + 5 + diffSpDy + 10, ypos - 5 + 2, resize, resize);
					for (int i = 0; i <= mlineX; i++)
					{
						gr.DrawLine(penGrid, xofs + 2 * r1 + 5 + diffSpDy + 10 + resize / 2, ypos - 5 + 2 + edgeDraw, xofs + 2 * r1 + 5 + 55 + 10 + resize / 2 - mlineX / 2 + i, ypos - 5 + 4 + resize - 2 * edgeDraw);
					}
					if (SetChannelNr > 1)
					{
						gr.FillEllipse(brushTest, xofs + 2 * r1 + 5 + diffSpDy * 2 + 10, ypos - 5 + 2, resize, resize);
						brushDraw.Color = penGrid.Color;
						gr.DrawString((drawCH + 1).ToString(), Font, brushDraw, new RectangleF(xofs + 2 * r1 + 5 + diffSpDy * 2 + 10, ypos - 5 + 2, resize, resize), sf);
					}
					ypos = ypos + 35;

					int diff = Convert.ToInt32(timeSize.Height) - 2;
					// 3.6e10 is the number of TimeSpan ticks per hour, so a share times days times
					// 24 hours gives ticks; None is what the other segments leave of 360 degrees.
					long ts = Convert.ToInt64((1 - angle / 360) * idrawDay * maxH * 3.6e10);
					if (ts < 0) ts = 0;
					TimeSpan t = System.TimeSpan.FromHours((1 - angle / 360) * idrawDay * maxH);
					gr.FillRectangle(brushBack, xofs + 2 * r1 + 5, ypos + 2, diff, diff);
					// Replacing commas makes the percentage use a dot whatever the current
					// culture.
					tstr = string.Format("{0,5:P2}", ((double)(1 - angle / 360))).Replace(",", ".") + " " + (int)t.TotalHours + ":" + t.Minutes.ToString().PadLeft(2, '0') + " hr:min";
					gr.DrawString("None: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;
					gr.FillRectangle(brushPOff, xofs + 2 * r1 + 5, ypos + 2, diff, diff);
					ts = Convert.ToInt64((angleArr[0] / 360) * idrawDay * maxH * 3.6e10);
					t = new TimeSpan(ts);
					tstr = string.Format("{0,5:P2}", ((double)(angleArr[0] / 360))).Replace(",", ".") + " " + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##");
					gr.DrawString("POn: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;

					gr.FillRectangle(brushAlarm, xofs + 2 * r1 + 5, ypos + 2, diff, diff);
					ts = Convert.ToInt64((angleArr[1]) * idrawDay * maxH * 3.6e10);
					t = System.TimeSpan.FromHours(((double)(angleArr[1]) / 360) * idrawDay * maxH);
					tstr = string.Format("{0,5:P2}", ((double)(angleArr[1]) / 360)).Replace(",", ".") + " " + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##");
					gr.DrawString("Alarm: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;

					gr.FillRectangle(brushEdit, xofs + 2 * r1 + 5, ypos + 2, diff, diff);
					ts = Convert.ToInt64(angleArr[2] / 360 * idrawDay * maxH * 3.6e10);
					t = System.TimeSpan.FromHours(((double)(angleArr[2] / 360)) * idrawDay * maxH);
					tstr = string.Format("{0,5:P2}", ((double)(angleArr[2] / 360))).Replace(",", ".") + " " + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##");
					gr.DrawString("Edit: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;

					gr.FillRectangle(brushTest, xofs + 2 * r1 + 5, ypos + 2, diff, diff);
					ts = Convert.ToInt64(angleArr[3] / 360 * idrawDay * maxH * 3.6e10);
					t = new TimeSpan(ts);
					tstr = string.Format("{0,5:P2}", ((double)(angleArr[3] / 360))).Replace(",", ".") + " " + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##");
					gr.DrawString("Test: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;

					gr.FillRectangle(brushJog, xofs + 2 * r1 + 5, ypos + 2, diff, diff);
					ts = Convert.ToInt64(angleArr[4] / 360 * idrawDay * maxH * 3.6e10);
					t = new TimeSpan(ts);
					// When jog start time exists, a second colour box is drawn and the line shows
					// the total share, the two parts and both times; the extra text line moves the
					// next entry down 10 pixels.
					if (angleArr[5] > 0)
					{
						gr.FillRectangle(brushSt, xofs + 2 * r1 + 5, ypos + 2 + diff, diff, diff / 2);
						tstr = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", (angleArr[4] + angleArr[5]) / 360, angleArr[4] * 100 / 360, angleArr[5] * 100 / 360).Replace(",", ".");
						tstr = tstr + "\r\n" + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##") + " + ";
						t = System.TimeSpan.FromHours(((double)angleArr[5] / 360) * idrawDay * maxH);
						tstr = tstr + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##") + " (Start)";
					}
					else
					{
						tstr = string.Format("{0,5:P2}", ((double)(angleArr[4] / 360))).Replace(",", ".") + " " + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##");
					}
					gr.DrawString("Jog: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;
					if (angleArr[5] > 0) ypos += 10;

					gr.FillRectangle(brushMdi, xofs + 2 * r1 + 5, ypos + 2, diff, diff);
					ts = Convert.ToInt64(angleArr[6] / 360 * idrawDay * maxH * 3.6e10);
					t = new TimeSpan(ts);
					if (angleArr[7] > 0)
					{
						gr.FillRectangle(brushSt, xofs + 2 * r1 + 5, ypos + 2 + diff, diff, diff / 2);
						tstr = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", (angleArr[6] + angleArr[7]) / 360, angleArr[6] * 100 / 360, angleArr[7] * 100 / 360).Replace(",", ".");
						tstr = tstr + "\r\n" + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##") + " + ";
						t = System.TimeSpan.FromHours(((double)angleArr[7] / 360) * idrawDay * maxH);
						tstr = tstr + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##") + " (Start)";
					}
					else
					{
						tstr = string.Format("{0,5:P2}", ((double)(angleArr[6] / 360))).Replace(",", ".") + " " + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##");
					}
					gr.DrawString("Mdi: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;
					if (angleArr[7] > 0) ypos += 10;

					gr.FillRectangle(brushAut, xofs + 2 * r1 + 5, ypos + 2, diff, diff / 2);
					gr.FillRectangle(brushAutSt, xofs + 2 * r1 + 5, ypos + 2 + diff / 2, diff, diff / 2);
					ts = Convert.ToInt64(angleArr[8] / 360 * idrawDay * maxH * 3.6e10);
					t = new TimeSpan(ts);
					tstr = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", (angleArr[8] + angleArr[9]) / 360, angleArr[8] * 100 / 360, angleArr[9] * 100 / 360).Replace(",", ".");
					tstr = tstr + "\r\n" + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##") + " + ";
					t = System.TimeSpan.FromHours(((double)angleArr[9] / 360) * idrawDay * maxH);
					tstr = tstr + (int)t.TotalHours + ":" + t.Minutes.ToString("00.##") + " (Start)";
					gr.DrawString("Aut-Start: " + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 40;

					// Shows the total for all channels, then in brackets the count for the channel
					// shown.
					gr.DrawString("Tcode: " + numOfTcodeAut[0] + " (" + numOfTcodeAut[drawCH + 1] + ")", fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);
					ypos = ypos + 30;

					// With no parts yet, the minimum is shown as zero instead of long.MaxValue
					// ticks.
					t = new TimeSpan((numOfPartsAut[0] == 0 || lpartTimeMin == long.MaxValue) ? 0 : lpartTimeMin);
					tstr = "\r\nmin: " + t.ToString("dd\\.hh\\:mm\\:ss\\.fff");
					tstr += "\r\nmax: " + new TimeSpan(lpartTimeMax).ToString("dd\\.hh\\:mm\\:ss\\.fff");
					tstr += "\r\navg: " + new TimeSpan(lpartTimeAvg).ToString("dd\\.hh\\:mm\\:ss\\.fff");

					gr.DrawString("Parts: " + numOfPartsAut[0] + " (" + numOfPartsAut[drawCH + 1] + ")" + tstr, fontText, brushText, xofs + 2 * r1 + 5 + diff + 2, ypos);

				}
				catch { }
				// The outline is drawn first, then the inside is filled with the back brush, so
				// any unpainted area remains the None colour.
				gr.DrawEllipse(penGrid, xofs, yofs, 2 * r1, 2 * r1);
				r1 = r1 - 1;
				gr.FillEllipse(brushBack, xofs, yofs, 2 * r1, 2 * r1);

				angle = 0;
				int w, x2, y;
				int r = r1;
				try
				{
					tstr = "";
					penCircle.Color = Color.DarkGray;
					// Scanning starts at the first segment, whose colour matches the power brush
					// set just above.
					dangle = angleArr[0];
					indexArr = 0;
					dangleCalc = 0;
					x2 = 0;
					bool bOK = false;
					/* oben nach unten zeichnen */
					for (int i = 0; i <= 2 * r; i++)
					{
						// The right half is drawn from top to bottom: for each pixel row, w =
						// sqrt(r² - y²) is the half-width, and a line from the centre to that edge
						// point is drawn in the current segment colour.
						y = r - i;
						bOK = CheckAngleVal();
						if (bOK) break;
						angle = -y * y + (double)(r) * r;
						if (angle < 0) angle = -1 * Math.Sqrt(-1 * angle);
						else angle = (double)Math.Sqrt(angle);
						w = Convert.ToInt32(angle);
						if (Math.Abs(w - x2) >= 1)
						{
							int step = 1;
							if (x2 > w)
							{
								step = -1;
							}
							// Where the edge jumps by more than a pixel between rows, single-pixel
							// steps fill the gap so no wedge is left unpainted and colour changes
							// land on the right angle.
							for (; Math.Abs(w - x2) >= 1;)
							{
								gr.DrawLine(penCircle, xofs + r, yofs + r, xofs + r + x2, yofs + i);
								x2 = x2 + step;
								// Clockwise angle from 12 o'clock: 90 - atan2(y, x) in degrees,
								// giving 0 at the top, 90 at the right and 180 at the bottom.
								dangleCalc = (-1) * (Math.Atan2(y, x2) * 180 / Math.PI - 90);
								bOK = CheckAngleVal();
								if (bOK) break;
							}
						}
						if (bOK) break;
						gr.DrawLine(penCircle, xofs + r, yofs + r, xofs + r + w, yofs + i);
						x2 = w;
						dangleCalc = (-1) * (Math.Atan2(y, w) * 180 / Math.PI - 90);
						tstr = tstr + dangleCalc + ";";
					}
					/* unten nach oben zeichnen */
					for (int i = 2 * r; i >= 0; i--)
					{
						// The left half is drawn from bottom to top with mirrored x; 360 +
						// atan2(y, x) - 90 gives 180 at the bottom, 270 at the left and 360 at the
						// top.
						y = r - i;
						bOK = CheckAngleVal();
						if (bOK) break;
						angle = -y * y + (double)(r) * r;
						if (angle < 0) angle = -1 * Math.Sqrt(-1 * angle);
						else angle = (double)Math.Sqrt(angle);
						w = Convert.ToInt32(angle);
						if (Math.Abs(w - x2) >= 1)
						{
							int step = 1;
							if (x2 > w)
							{
								step = -1;
							}
							for (; Math.Abs(w - x2) >= 1;)
							{
								gr.DrawLine(penCircle, xofs + r, yofs + r, xofs + r - x2, yofs + i);
								x2 = x2 + step;
								dangleCalc = 360 + (Math.Atan2(y, x2) * 180 / Math.PI - 90);
								bOK = CheckAngleVal();
								if (bOK) break;
							}
						}
						if (bOK) break;
						gr.DrawLine(penCircle, xofs + r, yofs + r, xofs + r - w, yofs + i);
						x2 = w;
						dangleCalc = 360 + (Math.Atan2(y, w) * 180 / Math.PI - 90);
					}
				}
				catch { }
			}
			catch (Exception ex)
			{
				string sdummy = ex.Message;
			}
		}

		/// <summary>
		/// Moves to the next pie segment once the scan angle reaches the current segment's end, and
		/// sets the pen to that state's colour. It returns true when all ten segments are used up,
		/// which stops the scan.
		/// </summary>
		bool CheckAngleVal()
		{
			if (dangleCalc >= dangle)
			{
				indexArr++;
				if (indexArr >= angleArr.Length) return true;
				dangle = dangle + angleArr[indexArr];
				// Segments of zero size are skipped, e.g. sizes {90, 0, 45}: at 90 degrees the
				// index moves past 1 to 2, with the end now at 135, and the colour becomes Edit.
				while (dangleCalc >= dangle)
				{
					indexArr++;
					if (indexArr >= angleArr.Length) return true;
					dangle = dangle + angleArr[indexArr];
				}
				switch (indexArr)
				{
					case 0:
						penCircle.Color = brushPOff.Color;
						break;
					case 1:
						penCircle.Color = brushAlarm.Color;
						break;
					case 2:
						penCircle.Color = brushEdit.Color;
						break;
					case 3:
						penCircle.Color = brushTest.Color;
						break;
					case 4:
						penCircle.Color = brushJog.Color;
						break;
					case 5:
						penCircle.Color = brushSt.Color;
						break;
					case 6:
						penCircle.Color = brushMdi.Color;
						break;
					case 7:
						penCircle.Color = brushSt.Color;
						break;
					case 8:
						penCircle.Color = brushAut.Color;
						break;
					case 9:
						penCircle.Color = brushAutSt.Color;
						break;
					default:
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Draws one more row than lineLength counts whole rows, so a partly visible last row is
		/// drawn too, and stops at the end of Items.
		/// </summary>
		void DrawItems(Graphics gr)
		{
			for (int i = 0; i < lineNumber + 1; i++)
			{
				if (Items.Count <= i + vscrollValue)
					break;
				DrawItem(gr, i);
			}
		}
		int itemp;
		int ch;
		/// <summary>
		/// Pixel position reached so far in each channel band of the row being drawn, before the
		/// scroll offset is applied.
		/// </summary>
		double[] startX = new double[Config.NumberOfChannels];
		/// <summary>
		/// Zeichne eine Zeile
		/// </summary>
		void DrawItem(Graphics gr, int i)
		{
			// i is the index on screen; the row drawn is Items[i + vscrollValue].
			if (i >= 0 && Items.Count > i + vscrollValue)
			{
				//Datum
				gr.DrawString(Items[i + vscrollValue].Text, fontText, brushText, 2, heightMain - 3 + (lineHeight - timeSize.Height) / 2 + i * (lineHeight));
				//Hintergrund, vis
				if (Items[i + vscrollValue].IsSunday)
				{
					gr.DrawRectangle(penFrame, 2, (int)(heightMain - 3 + (lineHeight - timeSize.Height) / 2 + i * (lineHeight)), dateWidth - 4, (int)timeSize.Height + 1);
				}
				itemp = this.Width - dateWidth - scrollsize - 4;
				gr.FillRectangle(brushWhite, dateWidth + 2, heightMain + 1 + i * (lineHeight), this.Width - dateWidth - scrollsize - 4, lineHeight - 10);
				gr.DrawRectangle(penGrid, dateWidth + 1, heightMain + 1 + i * (lineHeight), this.Width - dateWidth - scrollsize - 4, lineHeight - 10);
				int width = 0;
				int xofs = 0;
				int startx = 0;
				double newwidth = 0;
				bool allChannel = false;
				bool bdraw = false;
				ch = 0;
				for (int j = 0; j < Items[i + vscrollValue].SubItems.Count; j++)
				{
					if (j == 0)
					{
						for (int k = 0; k < Config.NumberOfChannels; k++)
						{
							startX[k] = 0;
						}
					}
					// Channel 0 becomes band 0 with allChannel set: it advances every band, and
					// power spans then fill the full row height.
					ch = Items[i + vscrollValue].SubItems[j].Channel - 1;
					allChannel = false;
					if (ch < 0)
					{
						ch = 0;
						allChannel = true;
					}
					bdraw = true;
					// Sub-items for channels beyond the band count are neither drawn nor advance
					// any band.
					if (ch < SetChannelNr)
					{
						if ((hscrollValue + this.Width) < (dateWidth + 2 + startX[ch])) //in scrollbereich
						{
							if (ch == SetChannelNr) break; //nothing need to be done
							bdraw = false;
						}
						// Width in pixels at the current zoom, e.g. plot 600, fScore 1 and 6 h =
						// 21.6e6 ms gives 600 * 0.25 = 150.
						newwidth = (this.Width - dateWidth - scrollsize - 4) * (double)(Items[i + vscrollValue].SubItems[j].TimeValue) / (maxH * 3.6e6) * fScore;

						// Spans that end left of the scroll offset are skipped; xofs cuts off the
						// part of a span that lies left of the offset.
						if (bdraw && ((startX[ch] + newwidth) > hscrollValue))
						{
							startx = (int)startX[ch];
							if (hscrollValue > startX[ch])
								xofs = hscrollValue - startx;
							else
								xofs = 0;
							if (((startX[ch] + newwidth) - startx) > 0 && ((startX[ch] + newwidth) - startx) < 0.5)
								width = (int)(startX[ch] + newwidth) - startx;
							else
								width = Convert.ToInt32(startX[ch] + newwidth) - startx;

							// Width runs in whole pixels from the truncated start to the rounded
							// end, so spans shorter than a pixel may draw nothing, yet their width
							// still advances the band.
							if (width != 0)
							{
								switch (Items[i + vscrollValue].SubItems[j].DateState)
								{
									case TimeLogState.None:
										break;
									case TimeLogState.PowerOff:
									case TimeLogState.PowerOn:
										if (allChannel)
											gr.FillRectangle(brushPOff, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight), width - xofs, (lineHeight - 10)); //ueber alles
										else
											gr.FillRectangle(brushPOff, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh);
										break;
									// Alarm always covers the full row height, whatever the
									// channel.
									case TimeLogState.Alarm:
										gr.FillRectangle(brushAlarm, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight), width - xofs, lineHeight - 10);
										break;
									case TimeLogState.Edit:
										gr.FillRectangle(brushEdit, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh);
										break;
									case TimeLogState.Moving:
										gr.FillRectangle(brushJog, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh);
										break;
									// Start variants split the band: the state colour fills the
									// upper half and the start colour the lower half.
									case TimeLogState.MovingStart:
										gr.FillRectangle(brushJog, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh / 2);
										gr.FillRectangle(brushSt, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh) + heightOneCh / 2, width - xofs, heightOneCh / 2);
										break;
									case TimeLogState.Test:
										gr.FillRectangle(brushTest, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh);
										break;
									case TimeLogState.MDi:
										gr.FillRectangle(brushMdi, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh);
										break;
									case TimeLogState.MDiStart:
										gr.FillRectangle(brushMdi, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh / 2);
										gr.FillRectangle(brushSt, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh) + heightOneCh / 2, width - xofs, heightOneCh / 2);
										break;
									case TimeLogState.Auto:
										gr.FillRectangle(brushAut, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh);
										break;
									case TimeLogState.AutoStart:
										gr.FillRectangle(brushAut, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh / 2);
										gr.FillRectangle(brushAutSt, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh) + heightOneCh / 2, width - xofs, heightOneCh / 2);
										break;
									default:
										gr.FillRectangle(brushText, dateWidth + 2 + startx - hscrollValue + xofs, heightMain + 1 + i * (lineHeight) + (ch) * (heightOneCh), width - xofs, heightOneCh);
										break;
								}
							}
						}
						if (allChannel)
						{
							for (int k = 0; k < SetChannelNr; k++)
							{
								startX[k] = startX[k] + newwidth;
							}
						}
						else
						{
							startX[ch] = startX[ch] + newwidth;
						}
					}
				}
				// Thin lines separate the channel bands inside the row.
				if (SetChannelNr > 1)
				{
					for (int k = 1; k < SetChannelNr; k++)
					{
						gr.DrawLine(penGrid, dateWidth + 1, heightMain + 1 + i * (lineHeight) + k * (lineHeight - 10) / SetChannelNr, this.Width - 15, heightMain + 1 + i * (lineHeight) + k * (lineHeight - 10) / SetChannelNr);
					}
				}
			}
		}

		/// <summary>
		/// Zeit
		/// </summary>
		/// <param name="gr"></param>
		void DrawFrames(Graphics gr)
		{
			// Draws the colour legend and the zoom buttons in the top strip, then the hour axis
			// and its dashed grid lines, all shifted by the horizontal scroll offset.
			int j = dateWidth + 5;
			int diff = Convert.ToInt32(timeSize.Height) - 2;
			gr.FillRectangle(brushBack, j, 4, diff, diff);
			gr.DrawString("None", fontText, brushText, j + diff, 4);
			j = j + 57;

			gr.FillRectangle(brushPOff, j, 4, diff, diff);
			gr.DrawString("POn", fontText, brushText, j + diff, 4);
			j = j + 50;

			gr.FillRectangle(brushAlarm, j, 4, diff, diff);
			gr.DrawString("Alarm", fontText, brushText, j + diff, 4);
			j = j + 60;

			gr.FillRectangle(brushEdit, j, 4, diff, diff);
			gr.DrawString("Edit", fontText, brushText, j + diff + 2, 4);
			j = j + 50;

			gr.FillRectangle(brushTest, j, 4, diff, diff);
			gr.DrawString("Test", fontText, brushText, j + diff, 4);
			j = j + 50;

			gr.FillRectangle(brushJog, j, 4, diff, diff);
			gr.DrawString("Jog", fontText, brushText, j + diff + 2, 4);
			j = j + 50;

			gr.FillRectangle(brushMdi, j, 4, diff, diff);
			gr.DrawString("Mdi", fontText, brushText, j + diff + 2, 4);
			j = j + 50;

			gr.FillRectangle(brushAut, j, 4, diff, diff / 2);
			gr.FillRectangle(brushAutSt, j, 4 + diff / 2, diff, diff / 2);
			gr.DrawString("Aut-Start", fontText, brushText, j + diff + 2, 4);
			j = j + 85;

			gr.FillRectangle(brushSt, j, 4, diff, diff);
			gr.DrawString("MP Start", fontText, brushText, j + diff + 2, 4);

			// These circles are the zoom-out (minus) and zoom-in (plus) buttons that OnMouseDown
			// responds to.
			gr.FillEllipse(brushTest, 10, 5, 18, 18);
			gr.DrawLine(penGrid, 12, 14, 26, 14);

			gr.FillEllipse(brushTest, this.Width - 20, 5, 18, 18);
			gr.DrawLine(penGrid, this.Width - 20 + 9, 7, this.Width - 20 + 9, 21);
			gr.DrawLine(penGrid, this.Width - 20 + 2, 14, this.Width - 20 + 18 - 2, 14);

			// The 00:00 label and the double start line appear only when the view is scrolled
			// fully left.
			if (hscrollValue == 0)
			{
				//starttime
				gr.DrawString("00:00", fontText, brushText, dateWidth - scrollsize - 4 - hscrollValue, 2 + heightMain / 2);
				gr.DrawLine(penGrid, dateWidth - hscrollValue, heightMain - 3, dateWidth - hscrollValue, this.Height - 10);
				gr.DrawLine(penGrid, dateWidth + 1 - hscrollValue, heightMain - 3, dateWidth + 1 - hscrollValue, this.Height - 10);
			}
			gr.DrawLine(penGrid, dateWidth, heightMain - 1, this.Width - 10, heightMain - 1);
			gr.DrawLine(penGrid, dateWidth, heightMain, this.Width - 10, heightMain);
			// fw is the number of pixels per hour at the current zoom.
			float fw = (((float)(this.Width - dateWidth - scrollsize - 4)) / ((float)maxH));
			fw = fw * fScore;
			int imin = 1;
			// mstp is the number of grid steps per hour, about fScore / 1.1 and limited to 1 to
			// 60, e.g. fScore 5.5 gives 5 steps of 12 minutes.
			int mstp = Convert.ToInt32(fScore / 1.1);
			if (mstp < 1) mstp = 1;
			if (mstp > 60) mstp = 60;
			// Starts near the first grid step inside the visible area, so steps scrolled off to
			// the left are not looped over.
			if (hscrollValue > 0) imin = (int)((hscrollValue * mstp) / fw);

			int istepperpixel = 1;

			for (int i = imin; i < maxH * mstp + 1; i++)
			{
				if (hscrollValue + this.Width < dateWidth + (i * fw) / (mstp))
					break; // outside scroll range
				if (hscrollValue < (i * fw) / (mstp))
				{
					// A full-hour label is drawn only where it fits into the space since the last
					// label; istepperpixel counts the minor steps in between.
					if (i % mstp == 0 && (timeSize.Width < istepperpixel * fw))
					{
						istepperpixel = 1;
						gr.DrawString((i / mstp).ToString().PadLeft(2, '0') + ":00",
														fontText, brushText, dateWidth - 18 + (i / mstp) * fw - hscrollValue, 2 + heightMain / 2);
					}
					else
					{
						// Minute labels in the small font appear only when an hour is wider than a
						// time label.
						if (timeSize.Width < fw)
							gr.DrawString((60 * (i % (mstp)) / mstp).ToString().PadLeft(2, '0'),
														fontText2, brushText, dateWidth - 6 + Convert.ToInt32((i * fw) / (mstp)) - hscrollValue, 6 + heightMain / 2);
						istepperpixel++;
					}
					gr.DrawLine(penGridDot, dateWidth + Convert.ToInt32((i * fw) / (mstp)) - hscrollValue, heightMain - 3, dateWidth + Convert.ToInt32((i * fw) / (mstp)) - hscrollValue, this.Height - 10);
				}
			}
		}

		/// <summary>
		/// Automatisch scrollen
		/// </summary>
		/// <returns></returns>
		bool ScrollAuto()
		{
			// Scrolls so the row shown in the pie sits near the middle of the view. It returns
			// true when the value changed, because the ValueChanged handler has then redrawn
			// already.
			if (!bDrawCircle && drawIndex > -1 && vScrollBar != null)
			{
				int index = drawIndex - (lineNumber / 2);
				if (index > vScrollBar.Maximum) index = vScrollBar.Maximum;
				if (index < vScrollBar.Minimum) index = vScrollBar.Minimum;
				if (vScrollBar.Value != index)
				{
					vScrollBar.Value = index;
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Scroll Wheel
		/// </summary>
		/// <param name="diffX"></param>
		/// <param name="diffY"></param>
		void ScrollMove(int diffX, int diffY)
		{
			try
			{
				// Only the main drag direction counts, and vertical needs five times the movement,
				// e.g. dx 10 and dy 40 gives 10 > 8, so the drag scrolls horizontally.
				if (Math.Abs(diffX) > Math.Abs(diffY / 5))
				{
					diffY = 0;
				}
				else
				{
					diffX = 0;
				}
				if (hScrollBar != null)
				{
					// Dragging moves the content with the pointer: 10 pixels of drag equal one
					// horizontal bar unit, and one row height equals one vertical unit.
					int inc = hScrollBar.Value - (diffX / 10);
					// Clamped to the highest value a user can reach with the bar, Maximum -
					// LargeChange + 1.
					if (inc > (hScrollBar.Maximum - hScrollBar.LargeChange))
						inc = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
					if (inc < hScrollBar.Minimum)
						inc = hScrollBar.Minimum;
					hScrollBar.Value = inc;
				}
				if (vScrollBar != null)
				{
					int inc = vScrollBar.Value - (diffY / lineHeight);
					if (inc > (vScrollBar.Maximum - vScrollBar.LargeChange))
						inc = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
					if (inc < vScrollBar.Minimum)
						inc = vScrollBar.Minimum;
					vScrollBar.Value = inc;
				}
			}
			catch { }
		}

		#region Events Windows Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			// Copies the ready buffer to the screen; all real drawing happens in InvalidateAll.
			if (bitmapBuffer != null)
				e.Graphics.DrawImage(bitmapBuffer, 0, 0);
			base.OnPaint(e);
		}

		/// <summary>
		/// Left empty so the background is not erased before the buffer is copied over the full
		/// area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnResize(EventArgs e)
		{
			// The buffer is rebuilt only on a real size change, with a minimum of 10 by 10 pixels.
			if ((oldWidth != Width) || (oldHeight != Height))
			{
				oldWidth = this.Width;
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
				if (this.Width < 10) this.Width = 10;
				if (this.Height < 10) this.Height = 10;
				bitmapBuffer = new Bitmap(this.Width, this.Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer);
				SetLineNumber();
				// A partial update keeps the current pie totals and horizontal offset while the
				// scrollbars adapt to the new size.
				ScrollBarOptions(false);
				base.OnResize(e);
				InvalidateAll();
			}
		}
		#endregion

		protected override void OnDoubleClick(EventArgs e)
		{
			RowIndexJump = -1;
			// In pie view a double click returns to the bars unless the mouse-down hit the right
			// panel, and scrolls the shown day into view.
			if (bDrawCircle)
			{
				if (bEnChange)
				{
					bDrawCircle = !bDrawCircle;
					if (!ScrollAuto())
					{
						InvalidateAll();
					}
				}
				return;
			}
			// In the top strip, a double click between the zoom buttons shows the pie for all
			// rows, and one on the left button resets the zoom to 1.
			if (saveM.Y < 23)
			{
				if (saveM.X > 30 && saveM.X < this.Width - 30)
				{
					bDrawCircle = !bDrawCircle;
					DrawCircle(-1);
				}
				else if ((saveM.X < 30) && !bDrawCircle)
				{
					if (fScore > 1)
					{
						fScore = 1;
						ScrollBarOptions(false);
						InvalidateAll();
					}
				}
			}
			else
			{
				// Row from the Y position, e.g. Y 130 with heightMain 40 and lineHeight 50 gives
				// screen row 1, i.e. Items[1 + vscrollValue].
				int i = (saveM.Y - heightMain) / (lineHeight);
				if (saveM.Y > heightMain)
				{
					if (Items.Count > i + vscrollValue)
					{
						bool bSearch = false;
						int row = -1;
						if (Items[i + vscrollValue].SubItems.Count > 0)
						{
							int val = (dateWidth + 2 - hscrollValue);
							int w = 0;
							// Walks the spans in order, adding their zoomed widths to find the one
							// under X. This ignores channel bands, so spans of all channels count
							// toward one running width.
							for (int jj = 0; jj < Items[i + vscrollValue].SubItems.Count; jj++)
							{
								w = Convert.ToInt32((Width - dateWidth - scrollsize - 4) * ((double)Items[i + vscrollValue].SubItems[jj].TimeValue / (double)(maxH * 3.6e6)) * fScore);

								if ((saveM.X >= val) && (saveM.X <= (val + w)))
								{
									row = Items[i + vscrollValue].SubItems[jj].RowIndex;
									break;
								}
								val = val + w;
							}
						}
						else
						{
							// A row with no spans takes the first span of the next non-empty row,
							// or else the last span of the nearest earlier one.
							for (int jj = i + vscrollValue + 1; jj < Items.Count; jj++)
							{
								if (Items[jj].SubItems.Count > 0)
								{
									bSearch = true;
									row = Items[jj].SubItems[0].RowIndex;
									break;
								}
							}
							if (!bSearch)
							{
								for (int jj = i + vscrollValue - 1; jj >= 0; jj--)
								{
									if (Items[jj].SubItems.Count > 0)
									{
										bSearch = true;
										row = Items[jj].SubItems[Items[jj].SubItems.Count - 1].RowIndex;
										break;
									}
								}
							}
						}

						// A double click on the date column toggles the pie for that single day;
						// one on the bars sets RowIndexJump for the host to read.
						if (saveM.X < dateWidth)
						{
							if (!bDrawCircle)
							{
								bDrawCircle = true;
								DrawCircle(i + vscrollValue);
							}
							else
							{
								bDrawCircle = false;
								InvalidateAll();
							}
						}
						else
						{
							RowIndexJump = row;
						}
					}
					else
					{
						// Below the last row, the pie for all rows is shown.
						bDrawCircle = true;
						DrawCircle(-1);
					}
				}
			}
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Draw timelog as circle
		/// </summary>
		/// <param name="rowindex">-1 all rows</param>
		void DrawCircle(int rowindex)
		{
			// Rebuilds the pie data when in pie view and always redraws. Index -1 sums all rows;
			// an index past the end also sums all rows but stores Items.Count, so stepping back
			// from there reaches the last row.
			drawIndex = rowindex;
			if (bDrawCircle)
			{
				bwasclear = false;
				if (rowindex > Items.Count - 1)
				{
					rowindex = -1;
					drawIndex = Items.Count;
				}
				int a = 0;
				int b = Items.Count - 1;
				if (rowindex >= 0 && rowindex < Items.Count)
				{
					a = b = rowindex;
				}
				string str = "";
				if (SetChannelNr > 1)
				{
					str = "CH" + (drawCH + 1) + ": ";
				}

				if (Items.Count > 0)
				{
					strTitle = str + Items[a].Text;
					try
					{
						// If the label parses as year.month.day, the weekday name is appended to
						// the title; otherwise the title stays without it.
						var dv = Items[a].Text.Split('.');
						strTitle = strTitle + " (" + new DateTime(Convert.ToInt32(dv[0]), Convert.ToInt32(dv[1]), Convert.ToInt32(dv[2])).ToString("dddd") + ")";
					}
					catch
					{
						strTitle = str + Items[a].Text;
					}


					if (a != b)
					{
						strTitle = strTitle + " - " + Items[b].Text;
					}
				}

				long[] timeSumda = new long[angleArr.Length];
				int timeSelect = -1;
				int timeda = 0;
				// Tool and part counts are rebuilt from the per-day lists for the selected range
				// only, replacing the totals PartsNext and ToolNext kept.
				for (int j2 = 0; j2 < numOfTcodeAut.Length; j2++)
				{
					numOfTcodeAut[j2] = 0;
					numOfPartsAut[j2] = 0;
				}
				for (int i2 = a; i2 <= b; i2++)
				{
					timeda++;
					for (int j2 = 0; j2 < numOfTcodeAut.Length; j2++)
					{
						if (listofTcode[j2].Count > i2)
							numOfTcodeAut[j2] += listofTcode[j2][i2];
						if (listofParts[j2].Count > i2)
							numOfPartsAut[j2] += listofParts[j2][i2];
					}
					//time min max avg
					if (i2 == a)
					{
						if (listofParttimes[0].Count > i2)
						{
							lpartTimeMin = listofParttimes[0][i2].TimeMin;
							lpartTimeMax = listofParttimes[0][i2].TimeMax;
							lpartTimeAvg = listofParttimes[0][i2].TimeAvg;
						}
					}
					else
					{
						if (listofParttimes[0].Count > i2)
						{
							if (lpartTimeMin > listofParttimes[0][i2].TimeMin)
								lpartTimeMin = listofParttimes[0][i2].TimeMin;
							if (lpartTimeMax < listofParttimes[0][i2].TimeMax)
								lpartTimeMax = listofParttimes[0][i2].TimeMax;
							lpartTimeAvg = (lpartTimeAvg + listofParttimes[0][i2].TimeAvg) / 2;

						}
					}
					//time log
					for (int j = 0; j < Items[i2].SubItems.Count; j++)
					{
						timeSelect = -1;
						// Only channel-0 spans and spans of the shown channel count; states
						// outside the switch, such as None, add nothing.
						if (Items[i2].SubItems[j].Channel == 0 || Items[i2].SubItems[j].Channel == drawCH + 1)
						{
							switch (Items[i2].SubItems[j].DateState)
							{
								case TimeLogState.PowerOff:
								case TimeLogState.PowerOn:
									timeSelect = 0;
									break;
								case TimeLogState.Alarm:
									timeSelect = 1;
									break;
								case TimeLogState.Edit:
									timeSelect = 2;
									break;
								case TimeLogState.Test:
									timeSelect = 3;
									break;
								case TimeLogState.Moving:
									timeSelect = 4;
									break;
								case TimeLogState.MovingStart:
									timeSelect = 5;
									break;
								case TimeLogState.MDi:
									timeSelect = 6;
									break;
								case TimeLogState.MDiStart:
									timeSelect = 7;
									break;
								case TimeLogState.Auto:
									timeSelect = 8;
									break;
								case TimeLogState.AutoStart:
									timeSelect = 9;
									break;
							}
						}
						if (timeSelect > -1)
						{
							timeSumda[timeSelect] = timeSumda[timeSelect] + Items[i2].SubItems[j].TimeValue;
						}
					}
				}

				idrawDay = timeda;
				for (int i2 = 0; i2 < angleArr.Length; i2++)
				{
					// Degrees equal the state's time over the time of all days, e.g. 6 h auto in
					// one day: 21.6e6 * 360 / (1 * 24 * 3.6e6) = 90.
					angleArr[i2] = (timeSumda[i2] * 360) / (timeda * maxH * 3.6e6);
				}
			}
			InvalidateAll();
		}

		void DrawCircleNext(bool bNext)
		{
			// Stepping forward from -1 (all rows) gives day 0; stepping back from day 0 gives all
			// rows again.
			if (bNext)
				DrawCircle(drawIndex + 1);
			else
			{
				if (drawIndex > -1)
					DrawCircle(drawIndex - 1);
			}
		}

		void DrawCircleNextCH(bool bNext)
		{
			// Cycles through the channel bands and wraps at both ends, then rebuilds the pie for
			// the same day.
			if (bNext)
				drawCH++;
			else drawCH--;
			int tch = Config.NumberOfChannels;
			if (SetChannelNr > 0) tch = SetChannelNr;
			if (tch > Config.NumberOfChannels) tch = Config.NumberOfChannels;
			if (drawCH < 0)
				drawCH = tch - 1;
			if (drawCH >= tch)
				drawCH = 0;
			DrawCircle(drawIndex);
		}



		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Releases every scrollbar, pen, brush and buffer, and drops the rows and counters.
			// After this, InvalidateAll draws nothing because graphicsBuffer is null.
			if (vScrollBar != null) vScrollBar.Dispose();
			vScrollBar = null;
			if (hScrollBar != null) hScrollBar.Dispose();
			hScrollBar = null;
			if (Items != null) Items.Clear();
			Items = null;
			if (brushDraw != null) brushDraw.Dispose();
			brushDraw = null;
			if (penCircle != null) penCircle.Dispose();
			penCircle = null;
			if (penGrid != null) penGrid.Dispose();
			penGrid = null;
			if (penFrame != null) penFrame.Dispose();
			penFrame = null;

			if (penGridDot != null) penGridDot.Dispose();
			penGridDot = null;
			if (bitmapBuffer != null) bitmapBuffer.Dispose();
			bitmapBuffer = null;
			if (graphicsBuffer != null) graphicsBuffer.Dispose();
			graphicsBuffer = null;
			if (brushText != null) brushText.Dispose();
			brushText = null;
			if (brushBack != null) brushBack.Dispose();
			brushBack = null;
			if (brushWhite != null) brushWhite.Dispose();
			brushWhite = null;

			if (brushPOff != null) brushPOff.Dispose();
			brushPOff = null;
			if (brushAut != null) brushAut.Dispose();
			brushAut = null;
			if (brushMdi != null) brushMdi.Dispose();
			brushMdi = null;
			if (brushAlarm != null) brushAlarm.Dispose();
			brushAlarm = null;
			if (brushAutSt != null) brushAutSt.Dispose();
			brushAutSt = null;
			if (brushSt != null) brushSt.Dispose();
			brushSt = null;
			if (brushTest != null) brushTest.Dispose();
			brushTest = null;
			if (brushEdit != null) brushEdit.Dispose();
			brushEdit = null;
			if (brushJog != null) brushJog.Dispose();
			brushJog = null;

			ToolClear();
			listofTcode = null;
			listofParts = null;
			listofParttimes = null;
			numOfPartsAut = null;
			numOfTcodeAut = null;

			angleArr = null;

			base.OnHandleDestroyed(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
				// Focus lets the control receive the arrow and page keys handled in OnKeyDown.
				if (!Focused) Focus();
				// Kept for OnDoubleClick and for the drag distance in OnMouseUp.
				saveM = e;
				base.OnMouseDown(e);
				bEnChange = true;
				if (bDrawCircle)
				{
					// Clicks on the panel right of the pie must not leave the pie view on a double
					// click.
					if (e.X > centerX + 2 * radius)
					{
						bEnChange = false;
					}
					// The buttons sit in the band from 32 to 64 pixels, 55 pixels apart: the first
					// shows the next day, the second the previous day, and the third changes
					// channel (forward with the left button, back otherwise).
					if (e.Y > 32 && e.Y < 64)
					{
						if (e.X > centerX + 2 * radius + 5 && e.X < centerX + 2 * radius + 5 + 31 + 20)
						{
							bEnChange = false;
							DrawCircleNext(true);
						}
						else if (e.X > centerX + 2 * radius + 5 + 55 && e.X < centerX + 2 * radius + 5 + 31 + 20 + 55)
						{
							bEnChange = false;
							DrawCircleNext(false);
						}
						else if (e.X > centerX + 2 * radius + 5 + 110 && e.X < centerX + 2 * radius + 5 + 31 + 20 + 110)
						{
							bEnChange = false;
							if (SetChannelNr > 1)
							{
								DrawCircleNextCH(e.Button == MouseButtons.Left);
							}
						}
					}
				}
				else
				{
					//left zoom, right zoom
					if (!bDrawCircle)
					{
						// Top-left and top-right areas act as zoom out and zoom in; posX 0 lies
						// outside the plot, so ScrollWheel zooms around the middle.
						if (e.Y > 0 && e.Y < 25)
						{
							if (e.X > 10 && e.X < 30)
							{
								ScrollWheel(0, 10, -10);
							}
							else if (e.X > Width - 30 && e.X < Width)
							{
								ScrollWheel(0, 10, 10);
							}

						}


					}
				}
			}
			catch (Exception ex)
			{
				// Errors are reported as an application message and shown in a message box.
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Err log click: " + ex.Message);
				VELRETORMessageBox.Show(DisplayScreen.ScreenSize, "Err: " + ex.Message);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// A drag in bar view scrolls by the distance since the last mouse-down.
			if (!bDrawCircle && saveM != null)
				ScrollMove(e.X - saveM.X, e.Y - saveM.Y);
			base.OnMouseUp(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Home and End go to the start or end, and PageDown and PageUp move one screen.
			// Without Ctrl they act horizontally and with Ctrl vertically; the arrow keys move one
			// unit.
			if (!e.Alt)
			{
				if (e.KeyCode == Keys.Home)
				{
					if (e.Control)
					{
						if (vScrollBar != null)
							vScrollBar.Value = vScrollBar.Minimum;
					}
					else
					{
						if (hScrollBar != null)
							hScrollBar.Value = hScrollBar.Minimum;
					}
				}
				else if (e.KeyCode == Keys.End)
				{
					if (e.Control)
					{
						if (vScrollBar != null)
							vScrollBar.Value = vScrollBar.Maximum;
					}
					else
					{
						if (hScrollBar != null)
							hScrollBar.Value = hScrollBar.Maximum;
					}
				}
				else if (e.KeyCode == Keys.Next)
				{
					if (e.Control)
					{
						if (vScrollBar != null)
						{
							if ((vScrollBar.Value + lineNumber) < vScrollBar.Maximum)
								vScrollBar.Value = vScrollBar.Value + lineNumber;
							else
								vScrollBar.Value = vScrollBar.Maximum;
						}
					}
					else
					{
						if (hScrollBar != null)
						{
							// One horizontal page is the plot width divided by 10, because each
							// bar unit is 10 pixels.
							if ((hScrollBar.Value + (this.Width - dateWidth - scrollsize - 4) / 10) < hScrollBar.Maximum)
								hScrollBar.Value = hScrollBar.Value + (this.Width - dateWidth - scrollsize - 4) / 10;
							else
								hScrollBar.Value = hScrollBar.Maximum;
						}
					}
				}
				else if (e.KeyCode == Keys.Prior)
				{
					if (e.Control)
					{
						if (vScrollBar != null)
						{
							if ((vScrollBar.Value - lineNumber) > vScrollBar.Minimum)
								vScrollBar.Value = vScrollBar.Value - lineNumber;
							else
								vScrollBar.Value = vScrollBar.Minimum;
						}
					}
					else
					{
						if (hScrollBar != null)
						{
							if ((hScrollBar.Value - (this.Width - dateWidth - scrollsize - 4) / 10) > hScrollBar.Minimum)
								hScrollBar.Value = hScrollBar.Value - (this.Width - dateWidth - scrollsize - 4) / 10;
							else
								hScrollBar.Value = hScrollBar.Minimum;
						}
					}
				}
				else if (e.KeyCode == Keys.Left)
				{
					if (hScrollBar != null)
					{
						if ((hScrollBar.Value - 1) > hScrollBar.Minimum)
							hScrollBar.Value = hScrollBar.Value - 1;
						else
							hScrollBar.Value = hScrollBar.Minimum;
					}
				}
				else if (e.KeyCode == Keys.Right)
				{
					if (hScrollBar != null)
					{
						if ((hScrollBar.Value + 1) < hScrollBar.Maximum)
							hScrollBar.Value = hScrollBar.Value + 1;
						else
							hScrollBar.Value = hScrollBar.Maximum;
					}
				}
				else if (e.KeyCode == Keys.Up)
				{
					if (vScrollBar != null)
					{
						if ((vScrollBar.Value - 1) > vScrollBar.Minimum)
							vScrollBar.Value = vScrollBar.Value - 1;
						else
							vScrollBar.Value = vScrollBar.Minimum;
					}
				}
				else if (e.KeyCode == Keys.Down)
				{
					if (vScrollBar != null)
					{
						if ((vScrollBar.Value + 1) < vScrollBar.Maximum)
							vScrollBar.Value = vScrollBar.Value + 1;
						else
							vScrollBar.Value = vScrollBar.Maximum;
					}
				}
			}
			base.OnKeyDown(e);
		}

		#region Export
		/// <summary>
		/// Save to csv
		/// </summary>
		/// <param name="filename"></param>
		public void SaveData(string filename)
		{
			// Writes a semicolon-separated file next to the given name with its extension replaced
			// by .csv. It holds a summary line from the current pie, one line of state shares per
			// row, and then one line per span.
			try
			{
				//filter for filename.CSV
				System.IO.FileInfo fi = new System.IO.FileInfo(filename);
				int len = fi.Extension.Length;
				filename = fi.FullName.Substring(0, fi.FullName.Length - len);

				fi = new System.IO.FileInfo(filename + ".csv");
				// Whether the file existed before is passed on with the modified event after
				// writing.
				bool okval = fi.Exists;
				using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fi.FullName, false, System.Text.Encoding.ASCII, 512))
				{
					sw.Write("\"Time\";\"None: \";");
					sw.Write("\"POn: \";");
					sw.Write("\"Alarm: \";");
					sw.Write("\"Edit: \";");
					sw.Write("\"Test: \";");
					sw.Write("\"Jog: \";");
					sw.Write("\"Jog-Start: \";");
					sw.Write("\"Mdi: \";");
					sw.Write("\"Mdi-Start: \";");
					sw.Write("\"Aut: \";");
					sw.Write("\"Aut-Start: \";");
					sw.WriteLine();
					double angle = 0;
					for (int i = 0; i < angleArr.Length; i++)
					{
						angle += angleArr[i];
					}
					// The All line gives the current pie shares as fractions of 1, with None as
					// the remainder.
					sw.Write("\"All:\";" + (1 - angle / 360) + ";");
					for (int i = 0; i < angleArr.Length; i++)
					{
						sw.Write(((double)angleArr[i] / 360) + ";");
					}
					sw.WriteLine();
					long[] timeSum = new long[angleArr.Length];
					int timeSelect = -1;
					int timeda = 0;
					double[] angleArr1 = new double[angleArr.Length];
					// Per row, the spans of channel 0 and of the shown channel are summed per
					// state and written as fractions of 24 hours, e.g. 6 h of auto gives 0.25.
					for (int i = 0; i < Items.Count; i++)
					{
						sw.Write("\"" + Items[i].Text + "\";");
						timeda++;
						for (int j1 = 0; j1 < timeSum.Length; j1++)
						{
							timeSum[j1] = 0;
						}
						for (int j = 0; j < Items[i].SubItems.Count; j++)
						{
							timeSelect = -1;
							if (Items[i].SubItems[j].Channel == 0 || Items[i].SubItems[j].Channel == drawCH + 1)
							{
								switch (Items[i].SubItems[j].DateState)
								{
									case TimeLogState.PowerOff:
									case TimeLogState.PowerOn:
										timeSelect = 0;
										break;
									case TimeLogState.Alarm:
										timeSelect = 1;
										break;
									case TimeLogState.Edit:
										timeSelect = 2;
										break;
									case TimeLogState.Test:
										timeSelect = 3;
										break;
									case TimeLogState.Moving:
										timeSelect = 4;
										break;
									case TimeLogState.MovingStart:
										timeSelect = 5;
										break;
									case TimeLogState.MDi:
										timeSelect = 6;
										break;
									case TimeLogState.MDiStart:
										timeSelect = 7;
										break;
									case TimeLogState.Auto:
										timeSelect = 8;
										break;
									case TimeLogState.AutoStart:
										timeSelect = 9;
										break;
								}
							}
							if (timeSelect > -1)
							{
								timeSum[timeSelect] = timeSum[timeSelect] + Items[i].SubItems[j].TimeValue;
							}
						}
						angle = 0;
						for (int j1 = 0; j1 < angleArr.Length; j1++)
						{
							angleArr1[j1] = (double)timeSum[j1] / (double)(maxH * 3.6e6);
						}
						for (int j = 0; j < angleArr.Length; j++)
						{
							angle = angle + angleArr1[j];
						}
						sw.Write((1 - angle) + ";");
						for (int j = 0; j < angleArr1.Length; j++)
						{
							sw.Write(angleArr1[j] + ";");
						}
						sw.WriteLine();
					}

					sw.WriteLine();
					sw.WriteLine();
					sw.Write("\"Time\";\"None: \";");
					sw.Write("\"POn: \";");
					sw.Write("\"Alarm: \";");
					sw.Write("\"Edit: \";");
					sw.Write("\"Test: \";");
					sw.Write("\"Jog: \";");
					sw.Write("\"Jog-Start: \";");
					sw.Write("\"Mdi: \";");
					sw.Write("\"Mdi-Start: \";");
					sw.Write("\"Aut: \";");
					sw.Write("\"Aut-Start: \";");
					sw.Write("\"Ch: \";");
					sw.Write("\"Row: \";");
					sw.WriteLine();
					int cch = 0;
					for (int i = 0; i < Items.Count; i++)
					{
						sw.WriteLine("\"" + Items[i].Text + "\";");
						for (int j = 0; j < Items[i].SubItems.Count; j++)
						{
							// In the span table each line has 11 state columns; cch picks the one
							// that gets the time value, e.g. Alarm gives two zeros, the value,
							// then eight zeros.
							switch (Items[i].SubItems[j].DateState)
							{
								case TimeLogState.PowerOff:
								case TimeLogState.PowerOn:
									cch = 1;
									break;
								case TimeLogState.Alarm:
									cch = 2;
									break;
								case TimeLogState.Edit:
									cch = 3;
									break;
								case TimeLogState.Test:
									cch = 4;
									break;
								case TimeLogState.Moving:
									cch = 5;
									break;
								case TimeLogState.MovingStart:
									cch = 6;
									break;
								case TimeLogState.MDi:
									cch = 7;
									break;
								case TimeLogState.MDiStart:
									cch = 8;
									break;
								case TimeLogState.Auto:
									cch = 9;
									break;
								case TimeLogState.AutoStart:
									cch = 10;
									break;
								default:
									cch = 0;
									break;
							}
							sw.Write("\"\";");
							for (int ch1 = 0; ch1 < cch; ch1++)
							{
								sw.Write("0;");
							}
							sw.Write(Items[i].SubItems[j].TimeValue + ";");
							for (int ch1 = cch + 1; ch1 < angleArr1.Length + 1; ch1++)
							{
								sw.Write("0;");
							}
							// Channel and source row index follow the state columns, so every span
							// can be traced back.
							sw.Write(Items[i].SubItems[j].Channel + ";");
							sw.Write(Items[i].SubItems[j].RowIndex + ";");
							sw.WriteLine();
						}
					}

					sw.Close();
					// Reports the written file and a message to the rest of the application; any
					// failure is shown the same way as in OnMouseDown.
					VELRETOREventClass.EventFileModifiedFire(fi.FullName, okval);
					VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 13, " -> '" + fi.FullName + "'");
				}
			}
			catch(Exception ex)
			{
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Err logxls: " + ex.Message);
				VELRETORMessageBox.Show(DisplayScreen.ScreenSize, "Err: " + ex.Message);
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released here; the drawing objects are released in
			// OnHandleDestroyed.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private IContainer components;
		#endregion
	}
}
