/*
 * Shows a time span as right-aligned text such as days : HH : mm : ss . fff and lets the user edit
 * one field at a time in a NumericTextBox laid over it. The text is drawn with native GDI calls
 * into an off-screen bitmap, and OnPaint copies that bitmap to the screen. The value is held as a
 * DateTime whose ticks are the span; TimeValue splits it into tSpan, total hours and the DateTime
 * parts, and InvalidateAll redraws from them. TimeType fills listDec (digits per field, index 0
 * milliseconds up to 4 days), listDecVisible and min, which MeasureSize and MeasureLoc turn into
 * pixel positions measured from the right edge. Return reports a new TimeSpan through
 * EventTimeValueChange without changing TimeValue, so the display changes only if a handler
 * assigns TimeValue. Every native measuring or drawing step must sit between GDIStart and GDIEnd.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Implements a User Control for time span input.
    /// </summary>
    public class VELRETORTimeSpanControl : UserControl
	{
		#region class variables
		// type of variable
		private TimeValueType typeTime = TimeValueType.DayHourMinSecMSec;

		/// <summary>
		/// When true, a single click opens the edit box; otherwise a click closes it and a double
		/// click is needed.
		/// </summary>
		private bool bOneClick = false;
		/// <summary>
		/// Only its alignment is set; InvalidateAll passes it to GDIDrawString, which reads
		/// LineAlignment to choose the native text alignment.
		/// </summary>
		private StringFormat sf = new StringFormat();

		// interna variables
		private bool bModified=false;
        /// <summary>
        /// iRow is the field being edited (0 milliseconds to 4 days), or -1 when none. min is the
        /// index of the lowest visible field; only fields above it get a separator in the width
        /// sums. oldWidth and oldHeight let OnResize skip unchanged sizes.
        /// </summary>
        private int iRow = -1, min=0,oldWidth=0, oldHeight=0;
        /// <summary>
        /// Last text drawn: the day count (or total hours) followed by dTime formatted with
        /// strFormat.
        /// </summary>
        private string strTime = "0:00:00:00.000";
        /// <summary>
        /// Custom DateTime format for the fields after the leading day or hour count; TimeType
        /// rebuilds it.
        /// </summary>
        private string strFormat = " : HH : mm : ss . fff";
        /// <summary>
        /// Digit count per field, indexed 0 = milliseconds, 1 = seconds, 2 = minutes, 3 = hours, 4
        /// = days; it sets both the edit box width and MaxLength.
        /// </summary>
        private List<int> listDec;
        /// <summary>
        /// Parallel to listDec; hidden fields add no width in MeasureSize and MeasureLoc.
        /// </summary>
        private List<bool> listDecVisible;
		/// <summary>
		/// Pixel width the current fields need, computed by MeasureSize.
		/// </summary>
		private int fullWidth = 0;
        /// <summary>
        /// The value's ticks as a TimeSpan; its TotalDays, truncated, gives the day field.
        /// </summary>
        TimeSpan tSpan = new TimeSpan();
        /// <summary>
        /// Whole hours in the value, shown in the hour field when days are hidden. For 1 day 2
        /// hours it is 26.
        /// </summary>
        int iAllHour = 0;

        /// <summary>
        /// Off-screen image that InvalidateAll draws into and OnPaint copies; OnResize keeps it the
        /// size of the control.
        /// </summary>
        Bitmap bitmapBuffer;
        Graphics graphicsBuffer;

        /// <summary>
        /// Device context taken from graphicsBuffer by GDIStart; while bGDI is true the Graphics
        /// object itself must not be drawn on.
        /// </summary>
        IntPtr hdc = IntPtr.Zero;
        IntPtr oldfnt = IntPtr.Zero; 
        IntPtr actfnt = IntPtr.Zero;

        /// <summary>
        /// Pixel metrics from MeasureSize: digit height and width, width of " : ", and how much
        /// narrower " . " is than " : ".
        /// </summary>
        int lineHeight, lineWidth, lineWidthSpace, offset;
        /// <summary>
        /// bDrawEnabled is set by TimeValue when any field that is shown changed, so unchanged
        /// visible text causes no redraw.
        /// </summary>
        bool bReadOnly = false,bDrawEnabled=false;
        SolidBrush brushtext, brushtextinactiv;
        /// <summary>
        /// The current value; its Hour, Minute, Second and Millisecond fill the fields below days.
        /// </summary>
        DateTime dTime;
		/// <summary>
		/// Edit box for a single field, added to Controls only while editing; whether it is in
		/// Controls is used throughout as the "editing" flag.
		/// </summary>
		NumericTextBox textBox = new NumericTextBox();
		/// <summary>
		/// Last mouse X; Click events carry no position, so MeasureLoc reads this instead.
		/// </summary>
		int mouseX=0;
		SizeF measSize;
		/// <summary>
		/// Native text alignment flags passed to SetTextAlign.
		/// </summary>
		uint align=0;
		Size lpSize;
		/// <summary>
		/// True between GDIStart and GDIEnd; guards against taking the device context twice or
		/// releasing it twice.
		/// </summary>
		bool bGDI = false;
		#endregion

		#region class constructor
		/// <summary>
		/// Creates a new instance of NCTimeSpanControl
		/// </summary>
		public VELRETORTimeSpanControl()
		{
            DoubleBuffered = Config.DoubleBuffered;

            // The five fields in index order; the default layout shows all of them, matching
            // strFormat and min = 0.
            listDec = new List<int>();
            listDec.Add(3);//TimeSpan ms
            listDec.Add(2);//TimeSpan s
            listDec.Add(2);//TimeSpan m
            listDec.Add(2);//TimeSpan h
			listDec.Add(4);//TimeSpan d
			listDecVisible = new List<bool>();
            listDecVisible.Add(true);//TimeSpan ms
            listDecVisible.Add(true);//TimeSpan s
            listDecVisible.Add(true);//TimeSpan m
            listDecVisible.Add(true);//TimeSpan h
			listDecVisible.Add(true);//TimeSpan d

            textBox.VisibleDecimal = false;
            textBox.VisibleNegative = false;

            textBox.Location = new Point(10, 2);
            textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            textBox.GotFocus += new EventHandler(textBox_GotFocus);
            textBox.LostFocus += new EventHandler(textBox_LostFocus);
            textBox.BorderStyle = BorderStyle.None;
            // Starts at 2 digits; MeasureLoc resets it to the chosen field's digit count each time
            // the box opens.
            textBox.MaxLength = 2;
            textBox.Font = this.Font;

            sf.Alignment = StringAlignment.Far;
			brushtext = new SolidBrush(SystemColors.WindowText);
			brushtextinactiv = new SolidBrush(SystemColors.GrayText);
			this.BackColor = Color.White;
			// Ensures a minimum size before any layout happens.
			if (this.Height<10)
			{
				this.Height = 10;
			}
			if (this.Width < 10)
			{
				this.Width = 10;
			}
			// Small temporary bitmap, only so GDIStart can get a device context for measuring;
			// OnResize replaces it with one the size of the control.
			bitmapBuffer = new Bitmap(10, 10);
			graphicsBuffer = Graphics.FromImage(bitmapBuffer);

			// MeasureSize reads text extents from hdc, so the device context and font must be
			// selected first and released afterwards.
			GDIStart();
			MeasureSize();
			GDIEnd();

			// Height is locked to one text line plus 2 pixels margin above and below; OnResize and
			// the Font setter keep the same rule.
			if (this.Height!=lineHeight+4)
			{
				this.Height = lineHeight+4;
			}

			// Runs after the height fix; the Size it assigns triggers OnResize, which forces the
			// height back to lineHeight + 4.
			InitializeComponent();
        }
		#endregion

		#region class properties
		/// <summary>
		/// Gets/sets value indicating whether the value can be edited by the user.
		/// </summary>
		public bool ReadOnly
		{
			get { return bReadOnly; }
			set
			{
				if (bReadOnly != value)
				{
					bReadOnly = value;
				}
			}
		}
		/// <summary>
		/// Gets/sets value indicating whether a single click starts editing.
		/// </summary>
		public bool EnableOneClickToEdit
		{
			get { return bOneClick; }
			set
			{
				bOneClick = value;
			}
		}
		/// <summary>
		/// Gets/sets the number of time used a day.
		/// </summary>
		public int TimeDayLength
		{
			// The setter below may change listDec[3] instead of listDec[4], so the getter can
			// return a length the layout does not use.
			get { return listDec[4]; }
			set
			{
				// Enum values above 2 show a day field. Without one, the hours field absorbs the
				// day digits: a value of 4 gives hours 6 digits.
				if (Convert.ToInt32(typeTime) > 2)
				{
					listDec[4] = value;
					listDec[3] = 2;//TimeSpan h
				}
				else
				{
					listDec[3] = value + 2;//TimeSpan h
				}
				InvalidateAll();
			}
		}
		/// <summary>
		/// Gets/sets the type of date/time.
		/// </summary>
		public TimeValueType TimeType
		{
			get { return typeTime; }
			set
			{
				if (typeTime!=value)
				{
					typeTime= value;

					strFormat = "";
					// Worked case for HourMinSec (1): not above 2, so hours get 4 digits and days
					// are hidden; 1 % 3 = 1 shows seconds; it is not 2, so milliseconds are hidden
					// and min = 1. The format becomes " : mm : ss".
					if (Convert.ToInt32(typeTime) > 2)
					{
						strFormat = " : ";
						listDec[3] = 2;//TimeSpan h
						strFormat += "HH";
						listDecVisible[4] = true;
					}
					else
					{
						// Overwrites any hour width set through TimeDayLength.
						listDec[3] = 4;//TimeSpan h
						listDecVisible[4] = false;
					}
					strFormat += " : mm";
					if (Convert.ToInt32(typeTime) % 3 != 0)
					{
						strFormat +=  " : ss";
						listDecVisible[1] = true;
					}
					else
					{
						listDecVisible[1] = false;
					}
					if (Convert.ToInt32(typeTime) % 3 == 2)
					{
						strFormat += " . fff";
						listDecVisible[0] = true;
						min = 0;
					}
					else
					{
						listDecVisible[0] = false;
						if (listDecVisible[1])
						{
							min = 1;
						}
						else
						{
							min = 2;
						}
					}
					InvalidateAll();
				}
			}
		}
		/// <summary>
		/// Gets/sets the value returned by the control.
		/// </summary>
		public DateTime TimeValue
		{
			get { return dTime; }
			set
			{
				if (dTime != value)
				{
					bDrawEnabled = false;

                    // The DateTime's ticks are the span itself; a value of 1 day 2 hours is the
                    // DateTime one day and two hours after DateTime's minimum.
                    tSpan = new TimeSpan(value.Ticks);

                    // Integer division of ticks by one hour's ticks; for 1 day 2 hours 3 minutes
                    // this gives 26.
                    iAllHour = Convert.ToInt32(value.Ticks / new TimeSpan(1,0,0).Ticks);

					// Compares whole-day counts; unlike the other fields below, this check does
					// not look at visibility.
					if (dTime.Ticks / TimeSpan.TicksPerDay != value.Ticks / TimeSpan.TicksPerDay)
					{
						bDrawEnabled = true;
						// An open edit box follows the new value only while the user has not typed
						// into it, so typed digits are not overwritten.
						if (iRow == 4 && Controls.Contains(textBox) && (!bModified))
						{
							textBox.Text = ((int)tSpan.TotalDays).ToString();
							textBox.SelectAll();
						}
					}
					if ((dTime.Hour != value.Hour) && listDecVisible[3])
					{
						bDrawEnabled = true;
						if (iRow == 3 && Controls.Contains(textBox) && (!bModified))
						{
							textBox.Text = value.Hour.ToString().PadLeft(2, '0');
							textBox.SelectAll();
						}
					}
					if ((dTime.Minute != value.Minute) && listDecVisible[2])
					{
						bDrawEnabled = true;
						if (iRow == 2 && Controls.Contains(textBox) && (!bModified))
						{
							textBox.Text = value.Minute.ToString().PadLeft(2, '0');
							textBox.SelectAll();
						}
					}
					if ((dTime.Second != value.Second) && listDecVisible[1])
					{
						bDrawEnabled = true;
						if (iRow == 1 && Controls.Contains(textBox) && (!bModified))
						{
							textBox.Text = value.Second.ToString().PadLeft(2, '0');
							textBox.SelectAll();
						}
					}
					if ((dTime.Millisecond != value.Millisecond) && listDecVisible[0])
					{
						bDrawEnabled = true;
						if (iRow == 0 && Controls.Contains(textBox) && (!bModified))
						{
							textBox.Text = value.Millisecond.ToString().PadLeft(3, '0');
							textBox.SelectAll();
						}
					}
					// Stored after the comparisons, which need the old value.
					dTime = value;
					if(bDrawEnabled)
					{
						InvalidateAll();
					}
				}
			}
		}
		/// <summary>
		/// Gets/sets the font of the control.
		/// </summary>
		public override Font Font
		{
			get { return base.Font; }
			set
			{
                // On Windows CE the font is applied only when name, size or style differ; on other
                // platforms it is always applied.
                if (!Config.GetPlatformCE || (base.Font.Name != value.Name) || (base.Font.Size != value.Size) || (base.Font.Style != value.Style))
                {
                    base.Font = value;
                    if (textBox != null) textBox.Font = value;
                    // During construction or after the handle is destroyed there is no buffer to
                    // measure with, so only the font is stored.
                    if (graphicsBuffer == null || bitmapBuffer == null) return;

                    // Closes any open GDI session so GDIStart selects the new font.
                    if (bGDI) GDIEnd();
                    GDIStart();
                    MeasureSize();
                    GDIEnd();
                    if (this.Height != lineHeight + 4)
                    {
                        this.Height = lineHeight + 4;
                    }
                    InvalidateAll();
                }
			}
		}
		/// <summary>
		/// Gets/sets the text color.
		/// </summary>
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set 
			{
				base.ForeColor = value;
				// Updates the brush; GDISetColor reads ForeColor directly on the next
				// InvalidateAll.
				brushtext.Color = value;
			}
		}
		/// <summary>
		/// Gets/sets the background color.
		/// </summary>
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
				this.InvalidateAll();
			}
		}
		/// <summary>
		/// Gets display the real width of the control.
		/// </summary>
		public int FullWidth
		{
			get { return fullWidth; }
		}
		/// <summary>
		/// Gets display the real height of the control.
		/// </summary>
		public int FullHeight
		{
			get
			{
				if (BorderStyle != BorderStyle.None)
				{
					// Adds 2 pixels for the border to the one-line height used everywhere else.
					return lineHeight + 4 + 2;
				}
				else
				{
					return lineHeight + 4;
				}
			}
		}
		#endregion

		#region class functions
		/// <summary>
		/// Reports an empty time span as the new value.
		/// </summary>
		public void SetValueNull()
		{
			// Does not change TimeValue; subscribers receive a zero TimeSpan and decide what to
			// show.
			EventTimeValueChangeFire(new TimeSpan());
		}
        #endregion

        #region Delegates und Events
        /// <summary>
        /// Handler for a value changed by the user.
        /// </summary>
        public delegate void EventTimeValueChangeDelegate(object sender, TimeSpan neuvalue);

        public event EventTimeValueChangeDelegate EventTimeValueChange;

        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        private void EventTimeValueChangeFire(TimeSpan neuvalue)
        {
            if (EventTimeValueChange != null)
                EventTimeValueChange(this, neuvalue);
        }

        #endregion

        #region mouse and key events
        /// <summary>
        /// Called when the enabled state changes.
        /// </summary>
        /// <param name="e">parameter</param>
        protected override void OnEnabledChanged(EventArgs e)
		{
			// Redraws so the text switches between the ForeColor and the gray disabled color.
			InvalidateAll();
			base.OnEnabledChanged(e);
		}
		/// <summary>
		/// Called by the paint event.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnPaint(PaintEventArgs e)
		{
            if (bitmapBuffer != null)
            {
                // The buffer already holds the background and text, so it is copied as is.
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }
            base.OnPaint(e);
		}
		/// <summary>
		/// Called by the paint event.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		/// <summary>
		/// Called by the resize event.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnResize(EventArgs e)
		{
			// Skips the work when the size did not change.
			if (oldWidth != Width || oldHeight != Height)
			{
				oldWidth = Width;
				// Height is forced to one text line; this assignment can call OnResize again,
				// which the size guard handles.
				if (Height != lineHeight + 4)
				{
					Height = lineHeight + 4;
				}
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
				// Keeps the bitmap from being created with a very small or zero size.
				if (Width < 6) Width = 6;
				if (Height < 6) Height = 6;
				bitmapBuffer = new Bitmap(this.Width, this.Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer); 
				base.OnResize(e);
                InvalidateAll();
			}
		}
		/// <summary>
		/// Called by the mousemove event.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Stored for MeasureLoc, which runs from Click and DoubleClick where no position is
			// given.
			mouseX = e.X;
			base.OnMouseMove(e);
		}
		/// <summary>
		/// Called by the mouseclick event.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnClick(EventArgs e)
		{
			if (!Focused)
			{
				Focus();
			}
			// Without one-click editing a single click only closes an open edit box, discarding
			// its text.
			if (!bOneClick)
			{
				if (Controls.Contains(textBox))
				{
					Controls.Remove(textBox);
				}
			}
			else
			{
				MeasureLoc();
			}
			base.OnClick(e);
		}
		/// <summary>
		/// Called by the mouseevent double click.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnDoubleClick(EventArgs e)
		{
			MeasureLoc();
			base.OnDoubleClick(e);
		}
		/// <summary>
		/// Called by the Windows message WM_CREATE.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// Rebuilds the resources that OnHandleDestroyed disposed, so the control still works
			// when its handle is created again. The box gets the same handlers as in the
			// constructor.
			if (listDec != null)
			{
				if (textBox == null)
				{
					this.textBox = new NumericTextBox();
					this.textBox.VisibleDecimal = false;
					this.textBox.VisibleNegative = false;
					this.textBox.Location = new System.Drawing.Point(10, 2);
					this.textBox.KeyUp += new KeyEventHandler(this.textBox_KeyUp);
					this.textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
					this.textBox.GotFocus += new EventHandler(this.textBox_GotFocus);
					this.textBox.LostFocus += new EventHandler(this.textBox_LostFocus);
					this.textBox.BorderStyle = BorderStyle.None;
					this.textBox.MaxLength = 2;
					this.textBox.Font = this.Font;
				}
				if (sf == null)
				{
					sf = new StringFormat();
				}
				sf.Alignment = StringAlignment.Far;
				if(brushtext == null)
				{
					brushtext = new SolidBrush(SystemColors.WindowText);
				}
				if(brushtextinactiv == null)
				{
					brushtextinactiv = new SolidBrush(SystemColors.GrayText);
				}
				if (bitmapBuffer == null)
				{
					// Uses the current size; OnResize later replaces the bitmap if the size
					// changes.
					bitmapBuffer = new Bitmap(this.Width, this.Height);
				}
				if (graphicsBuffer == null)
				{
					graphicsBuffer = Graphics.FromImage(bitmapBuffer);
				}
            }
			base.OnHandleCreated(e);
        }
		/// <summary>
		/// Called by the Windows message WM_NCDESTROY.
		/// </summary>
		/// <param name="e">parameter</param>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Each resource is disposed and set to null so OnHandleCreated knows to create it
			// again.
			if (bitmapBuffer != null) bitmapBuffer.Dispose();
			bitmapBuffer = null;
			if (graphicsBuffer != null) graphicsBuffer.Dispose();
			graphicsBuffer = null;
			if (brushtext != null) brushtext.Dispose();
			brushtext = null;
			if (brushtextinactiv != null) brushtextinactiv.Dispose();
			brushtextinactiv = null;
			if (textBox != null) textBox.Dispose();
			textBox = null;
			if (sf != null) sf.Dispose();
			sf = null;
			base.OnHandleDestroyed(e);
		}
        #endregion

        #region subclass functions
        /// <summary>
        /// Opens the edit box over the field under the mouse.
        /// </summary>
        private void MeasureLoc()
		{
			// A disabled or read-only control never opens the edit box.
			if (!Enabled || bReadOnly)
			{
				iRow = -1;
				return;
			}
			// x is the click's distance from the right edge; fields are walked right to left from
			// milliseconds, growing dif by each visible field's width until it reaches x.
			int x = this.Width- mouseX;
			int dif = 2;
			int i = -1;
			// Example with digit width 8, " : " 12 and offset 4, all fields visible, Width 200,
			// click at 170: x = 30; i = 0 gives dif 26; i = 1 gives 26 - 4 + 12 + 16 = 50 ≥ 30, so
			// seconds is chosen.
			while (x > dif)
			{
				i++;
				if (i + 1 > listDec.Count)
				{
					break;
				}
				// The separator right of seconds is " . ", narrower than the " : " width added
				// below, so the difference is taken off once.
				if (i == 1 && listDecVisible[0])
				{
					dif -= offset;
				}
				// Hidden fields add nothing, so the walk passes over them to the next index.
				if (listDecVisible[i])
				{
					if (i > min)
					{
						dif += lineWidthSpace;
					}
					dif += lineWidth * (int)listDec[i];
				}
			}
			// i stays -1 when the click is inside the 2 pixel right margin, and reaches 5 when it
			// is left of every field; both close the box.
			if (i + 1 > listDec.Count || i<0)
			{
				iRow = -1;
				if (Controls.Contains(textBox))
				{
					Controls.Remove(textBox);
				}
			}
			else
			{
				iRow = i;
				int d = 0;
				if (BorderStyle != BorderStyle.None)
				{
					d = 1;
					if (BorderStyle == BorderStyle.Fixed3D)
					{
						d = 2;
					}
				}
				this.SuspendLayout();
				// dif is now the distance from the right edge to the field's left edge; d shifts
				// the box for the border, 1 pixel for a single border and 2 for a 3D one.
				textBox.Bounds = new System.Drawing.Rectangle(this.Width - dif - d, 2 - d, listDec[iRow] * lineWidth, lineHeight);
				textBox.MaxLength = listDec[iRow];

				switch (iRow)
				{
					case 0:
						i = dTime.Millisecond;
						break;
					case 1:
						 i = dTime.Second;
						break;
					case 2:
						 i = dTime.Minute;
						break;
					case 3:
						// Without days the hours field holds total hours, e.g. 26; with days it
						// holds the hour of the day.
						i = iAllHour;
						if (((int)typeTime) > 2) i = dTime.Hour;
						break;
					case 4:
						i = (int)tSpan.TotalDays;
						break;
				}
				textBox.Text = i.ToString().PadLeft(listDec[iRow], '0');
				// Clears the typed flag so TimeValue updates and GotFocus's select-all apply
				// again.
				bModified = false;
				if (!Controls.Contains(textBox)) Controls.Add(textBox);
				textBox.BringToFront();
				textBox.Focus();
				textBox.SelectAll();
				this.ResumeLayout();
			}
		}
		/// <summary>
		/// Like Invalidate, but redraw the content of the time.
		/// </summary>
		private void InvalidateAll()
		{
			if (graphicsBuffer != null)
			{
                // The device context must be released before Graphics.Clear is used on the same
                // buffer.
                if (bGDI) GDIEnd();
                graphicsBuffer.Clear(this.BackColor);
                strTime = "";
                int d = 0;
                if (BorderStyle != BorderStyle.None)
                {
                    d = 1;
                    if (BorderStyle == BorderStyle.Fixed3D)
                    {
                        d = 2;
                    }
                }
                // With days shown the text begins with the whole day count; without days it begins
                // with total hours and strFormat omits HH.
                if (((int)typeTime) > 2)
                {
                    strTime = ((int)tSpan.TotalDays).ToString();
                }
                else
                {
                    strTime = iAllHour.ToString();
                }
                // For 1 day 2:03:04.005 in the default type this gives "1 : 02 : 03 : 04 . 005",
                // with ':' replaced by the culture's time separator.
                strTime += dTime.ToString(strFormat);
                GDIStart();
                if (Enabled)
                {
                    GDISetColor(ForeColor, BackColor);
                    // sf sets only Alignment, so its LineAlignment stays at the default Near,
                    // which GDIDrawString maps to right alignment; x is therefore the text's right
                    // edge, 2 pixels plus the border inset from the control's edge.
                    GDIDrawString(strTime, Font, brushtext, this.Width - 2 - d, 2 - d, sf);
                }
                else
                {
                    GDISetColor(brushtextinactiv.Color, BackColor);
                    GDIDrawString(strTime, Font, brushtextinactiv, this.Width - 2 - d, 2 - d, sf);
                }
                GDIEnd();
            }
			// Called even when there is no buffer, so OnPaint still runs.
			Invalidate();
		}
		/// <summary>
		/// Called by the event GotFocus.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">parameter</param>
		private void textBox_GotFocus(object sender, EventArgs e)
		{
			// Keeps typed digits when focus returns to the box.
			if(!bModified) textBox.SelectAll();
		}
		/// <summary>
		/// Called by the event LostFocus.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">parameter</param>
		private void textBox_LostFocus(object sender, EventArgs e)
		{
			// Losing focus closes the box without reporting any value.
			if (Controls.Contains(textBox))
			{
				Controls.Remove(textBox);
			}
		}
		/// <summary>
		/// Called by the event keyboard input.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">parameter</param>
		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Only digit, Delete and Backspace keys mark the field as typed into; Return reports
			// nothing without them.
			if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				bModified = true;
			}
			// Keys with a modifier are passed to this control's OnKeyDown instead.
			if (!e.Alt && !e.Control && !e.Shift)
			{
				if(e.KeyCode == Keys.Escape)
				{
					this.Focus();
					if (Controls.Contains(textBox))
					{
						Controls.Remove(textBox);
					}
				}
				if(e.KeyCode == Keys.Return)
				{
					if (bModified && textBox.Text != "")
					{
						// Holds the current days, hour of day, minute, second and millisecond,
						// indexed like listDec, so only the edited field changes.
						int[] oldValue = new int[5];
						oldValue[4] = (int)tSpan.TotalDays;
						oldValue[3] = dTime.Hour;
						oldValue[2] = dTime.Minute;
						oldValue[1] = dTime.Second;
						oldValue[0] = dTime.Millisecond;

						// The field is compared with its current value and no event fires if they
						// are equal; for total hours the comparison is with the hour of the day.
						if (oldValue[iRow] != Convert.ToInt32(textBox.Text))
						{
							// Without a day field the typed number is total hours, so days are
							// zeroed to avoid counting them twice.
							if (iRow == 3 && this.TimeType < TimeValueType.DayHourMin)
							{
								oldValue[4] = 0;
							}
							oldValue[iRow] = Convert.ToInt32(textBox.Text);

							// TimeSpan carries overflowing parts upward: after 1 day 2 hours,
							// typing 30 in a HourMinSec control gives new TimeSpan(0, 30, m, s,
							// ms), which is 1 day 6 hours.
							TimeSpan neu= new TimeSpan(oldValue[4], oldValue[3], oldValue[2], oldValue[1], oldValue[0]);

							EventTimeValueChangeFire(neu);
						}
					}
					// Focus goes back to the control before the box is removed, so the box's
					// LostFocus runs first.
					this.Focus();
					if (Controls.Contains(textBox))
					{
						Controls.Remove(textBox);
					}
				}
			}
			else
			{
				this.OnKeyDown(e);
			}
		}
		/// <summary>
		/// Called by the event keyboard input.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">parameter</param>
		private void textBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Clamps minutes and seconds to 59 while typing; milliseconds and days are limited
			// only by MaxLength.
			if (iRow == 1 || iRow == 2)
			{
				if (textBox.Text != "" && Convert.ToInt32(textBox.Text) > 59)
				{
					textBox.Text = "59";
				}
			}
			else if((iRow == 3) && textBox.Text != "" && Convert.ToInt32(textBox.Text) > 23 && ((int)typeTime) > 2)
			{
				textBox.Text = "23";
			}
			// Forwards the key to this control's OnKeyDown, so KeyDown subscribers also see key-up
			// events from the box.
			this.OnKeyDown(e);
		}
		/// <summary>
		/// Needs an open GDI session, because GDIMeasureString reads from hdc. It runs only from
		/// the constructor and the Font setter, so fullWidth reflects the layout at those times.
		/// </summary>
		private void MeasureSize()
		{
            measSize = GDIMeasureString("0",Font);
            lineHeight = (int)measSize.Height;
            lineWidth = (int)measSize.Width;

            measSize = GDIMeasureString(" . ", Font);
            // offset becomes the width of " : " minus the width of " . ".
            offset = (int)measSize.Width;
            measSize = GDIMeasureString(" : ", Font);
            lineWidthSpace = (int)measSize.Width;
			offset =  lineWidthSpace - offset;

            if (textBox != null)
            {
                textBox.Size = new Size(2 * lineWidth, lineHeight);
            }

			// 2 pixel margin at each end, plus 1 or 2 pixels per side for a border.
			fullWidth = 4;
			if (BorderStyle != BorderStyle.None)
			{
				fullWidth += 2;
				if (BorderStyle == BorderStyle.Fixed3D)
				{
					fullWidth += 2;
				}
			}
			if (listDecVisible[0])
			{
				fullWidth -= offset;
			}
			// Example with digit width 8, " : " 12, offset 4, no border and all fields visible: 4
			// - 4 + 24 + 28 + 28 + 28 + 44 = 152.
			for (int i = 0; i < listDec.Count; i++)
			{ 
				if (listDecVisible[i])
				{
					if (i>min)
					{
						fullWidth += lineWidthSpace;
					}
					fullWidth += listDec[i] * lineWidth;
				}
				else
				{
					// A hidden day field adds half a separator width.
					if(i==listDec.Count-1)
					{
						fullWidth += lineWidthSpace / 2;
					}
				}
			}
        }

        private void GDIStart()
        {
            // Each session creates a new font handle from Font and selects it into the device
            // context; GDIEnd deletes it.
            if (!bGDI)
            {
                bGDI = true;
                if (graphicsBuffer != null)
                {
                    hdc = graphicsBuffer.GetHdc();
                }
                actfnt = Font.ToHfont(); //API call.
                oldfnt = WinCEAPI.SelectObject(hdc, actfnt);
            }
        }
        private void GDIEnd()
        {
            if (bGDI)
            {
                // The device context is released before the font handles are deleted.
                if ((hdc).ToInt32() != 0)
                {
                    if (graphicsBuffer != null) graphicsBuffer.ReleaseHdc(hdc);
                }
                if (actfnt != IntPtr.Zero)
                {
                    WinCEAPI.DeleteObject(actfnt); //API call
                }
                if (oldfnt != IntPtr.Zero)
                {
                    WinCEAPI.DeleteObject(oldfnt); //API call
                }
                bGDI = false;
            }
        }
        private System.Drawing.SizeF GDIMeasureString(string measString, System.Drawing.Font measFont)
        {

            // Uses the font GDIStart selected into hdc.
            WinCEAPI.GetTextExtentPoint(hdc, measString,
                  measString.Length, ref lpSize);


            return new System.Drawing.SizeF(lpSize.Width,lpSize.Height);

        }

        private void GDISetColor(System.Drawing.Color colorText, System.Drawing.Color colorBack)
        {
            // The background color fills the area behind each character when TextOut draws.
            WinCEAPI.SetBkColor(hdc, WinCEAPI.TranslatorColorToInt(colorBack));
            WinCEAPI.SetTextColor(hdc, WinCEAPI.TranslatorColorToInt(colorText));
        }
        private void GDIDrawString(string sDraw, System.Drawing.Font font, System.Drawing.Brush brush, float x, float y)
        {
            // Line breaks are removed so the text is drawn on a single line; empty text or a lone
            // carriage return draws nothing.
            sDraw = sDraw.Replace("\r\n", "");

            if (sDraw != "\r" && sDraw != "")
            {
                WinCEAPI.TextOut(hdc, (int)(x), (int)(y), sDraw, sDraw.Length);
            }
        }
        private void GDIDrawString(string sDraw, System.Drawing.Font font, System.Drawing.Brush brush, float x, float y, System.Drawing.StringFormat sformat)
        {

            // Reads LineAlignment, not Alignment, to choose horizontal alignment. Near gives right
            // alignment, so x is the right edge of the text.
            switch (sformat.LineAlignment)
            {
                case System.Drawing.StringAlignment.Center:
                    align = 6; //TA_CENTER | TA_TOP
                    break;
                case System.Drawing.StringAlignment.Far:
                    align = 0; //TA_LEFT | TA_TOP
                    break;
                case System.Drawing.StringAlignment.Near:
                    align = 2; //TA_RIGHT | TA_TOP
                    break;
            }
            WinCEAPI.SetTextAlign(hdc, align);

            sDraw = sDraw.Replace("\r\n", "");

            if (sDraw != "\r" && sDraw != "")
            {
                WinCEAPI.TextOut(hdc, (int)(x), (int)(y), sDraw, sDraw.Length);
            }
        }
        #endregion

        #region WindowsApplication.NCTimeSpanControl value
        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// components is disposed only when it has been set.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "VELRETORTimeSpanControl";
			this.Size = new Size(150, 20);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Kinds of time span shown by the control.
		/// </summary>
		public enum TimeValueType : uint
		{
			/// <summary>
			/// The numeric values carry the layout: above 2 shows days, % 3 == 0 hides seconds, % 3
			/// == 2 adds milliseconds. TimeType, TimeDayLength, InvalidateAll and the key handlers
			/// test these numbers, so reordering the values changes the display.
			/// </summary>
			HourMin = 0,
			HourMinSec = 1,
			HourMinSecMSec = 2,
			DayHourMin = 3,
			DayHourMinSec = 4,
			DayHourMinSecMSec = 5,
		}
	}
}
