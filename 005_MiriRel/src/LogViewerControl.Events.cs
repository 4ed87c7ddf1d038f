/*
 * Handles input, layout and date-range selection for a log viewer user control that holds a text
 * viewer, a time diagram, a month calendar and a row of buttons. The selected range lives in
 * TickFrom and TickTo and is shown in LDateFrom and LDateTo. The calendar, the day/week/month
 * buttons and the refresh button change that range, and the preset buttons and refresh reload the
 * log through LogFromFile. SetLoad sets default fonts, the range and the layout, and sets
 * resizeable last, so OnResize lays nothing out before it runs. The owner is told about label
 * clicks and diagram navigation through the _eventClick callback, which takes a numeric code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace MiriRel
{
	public partial class LogViewerControl : UserControl
	{
		/// <summary>
		/// Only passes the event to the base class; wheel scrolling is driven by callers through
		/// MouseWheelEvent.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
		}

		/// <summary>
		/// Sends the wheel to every visible view, so both the text viewer and the diagram scroll if
		/// both are shown. The diagram gets an x relative to its own left edge. For example, e.X
		/// 300, this control's Left 50 (counted only when parentPanel is set) and diagram Left 5
		/// give 245.
		/// </summary>
		public void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			int LeftOffset = 0;
			if (this.parentPanel != null)
			{
				LeftOffset = base.Left;
			}
			if (this.velretorViewer1 != null && this.velretorViewer1.Visible)
			{
				this.velretorViewer1.ScrollWheel(Clicks, Delta);
			}
			if (this.timeLogDiagram != null && this.timeLogDiagram.Visible)
			{
				this.timeLogDiagram.ScrollWheel(e.X - LeftOffset - this.timeLogDiagram.Left, Clicks, Delta);
			}
		}

		/// <summary>
		/// Drops the parent references and disposes editbox and labelbox, then nulls them.
		/// LogFilesByTime is cleared and EnumLogFilesByTime is disposed, but that reference stays
		/// set. MoveControls reads editbox and labelbox, so it must not run after this.
		/// </summary>
		public void DisposeControl()
		{
			this.parentForm = null;
			this.parentPanel = null;
			this.parentControl = null;
			if (this.editbox != null)
			{
				this.editbox.Dispose();
			}
			this.editbox = null;
			if (this.labelbox != null)
			{
				this.labelbox.Dispose();
			}
			this.labelbox = null;
			if (this.LogFilesByTime != null)
			{
				this.LogFilesByTime.Clear();
			}
			if (this.EnumLogFilesByTime != null)
			{
				this.EnumLogFilesByTime.Dispose();
			}
		}

		/// <summary>
		/// Switches the text viewer's Active flag on; ControlDeActiv below switches it off again.
		/// </summary>
		public void ControlActiv()
		{
			if (this.velretorViewer1 != null)
			{
				this.velretorViewer1.Active = true;
			}
		}

		public void ControlDeActiv()
		{
			if (this.velretorViewer1 != null)
			{
				this.velretorViewer1.Active = false;
			}
		}

		/// <summary>
		/// Lays out again only after SetLoad has set resizeable, and only when the size really
		/// changed. saveSize holds the last size that was laid out. The scrollbar is rebuilt only
		/// when the viewer already holds lines.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (this.resizeable && this.saveSize != base.Size)
			{
				this.saveSize = base.Size;
				this.MoveControls();
				if (this.velretorViewer1.Lines != null && this.velretorViewer1.Lines.Count > 0)
				{
					this.velretorViewer1.SetScrollBar();
				}
			}
			base.OnResize(e);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// iLastMode is reset before the child controls are released, so a refresh can't reuse
			// the old mode.
			this.iLastMode = 0;
			this.DisposeControl();
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// The default range is the last seven days, from now minus 7 days up to now, with the time
		/// of day kept. btnWeek_Click instead cuts the start to midnight. saveSize is stored before
		/// MoveControls, so a later resize event with the same size is skipped.
		/// </summary>
		public void SetLoad(bool bload)
		{
			this.SetLabelEnabledToCalendar();
			this.timeLogDiagram.Visible = false;
			this.LDateFrom.Font = this.Font;
			this.LDateTo.Font = this.Font;
			this.velretorViewer1.Font = this.Font;
			this.LDateText.Font = this.Font;
			TimeSpan ONEWEEK = new TimeSpan(7, 0, 0, 0);
			this.TickFrom = DateTime.Now.Subtract(ONEWEEK);
			this.TickTo = DateTime.Now;
			this.LDateFrom.Text = this.TickFrom.ToString(Language.GetDateFormat);
			this.LDateTo.Text = this.TickTo.ToString(Language.GetDateFormat);
			this.monthCalendar1.Visible = false;
			this.LDateText.Visible = false;
			// Caps a calendar drag at 30 days.
			this.monthCalendar1.MaxSelectionCount = 30;
			this.saveSize = base.Size;
			this.MoveControls();
			this.resizeable = true;
		}

		/// <summary>
		/// Return applies the calendar selection to the side given by bDateFrom. SetDate ignores it
		/// while the calendar is hidden. Escape closes the calendar, its caption and its button
		/// without changing TickFrom or TickTo.
		/// </summary>
		public void SetKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (!this.bDateFrom)
				{
					this.SetDate(false);
				}
				else
				{
					this.SetDate(true);
				}
			}
			if (e.KeyCode == Keys.Escape)
			{
				this.LDateText.Visible = false;
				this.monthCalendar1.Visible = false;
				this.btnSetDate.Visible = false;
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			this.SetKeyUp(e);
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Stores the order flag, then calls the btn_Click handler directly with a null sender and
		/// null args.
		/// </summary>
		public void SetDateOrder(bool value)
		{
			this.bDateOrder = value;
			this.btn_Click(null, null);
		}

		private void btnSetDate_Click(object sender, EventArgs e)
		{
			this.LDateText.Visible = false;
			this.monthCalendar1.Visible = false;
			this.btnSetDate.Visible = false;
			// A selection end at hour 0 counts as a date-only pick, so TickTo is moved to the end
			// of that day. Adding 23.99999 hours gives about 23:59:59.964.
			bool setend = this.monthCalendar1.SelectionEnd.Hour == 0;
			// A selection over several days sets both ends. For example, picking the 3rd to the
			// 5th gives 3rd 00:00 to 5th 23:59:59.964. A one-day pick changes only the side chosen
			// by bDateFrom.
			if (this.monthCalendar1.SelectionStart.Date != this.monthCalendar1.SelectionEnd.Date)
			{
				this.TickFrom = this.monthCalendar1.SelectionStart;
				this.TickTo = this.monthCalendar1.SelectionEnd;
				if (setend)
				{
					this.TickTo = this.TickTo.AddHours(23.99999);
				}
			}
			else if (this.bDateFrom)
			{
				this.TickFrom = this.monthCalendar1.SelectionStart;
			}
			else
			{
				this.TickTo = this.monthCalendar1.SelectionEnd;
				if (setend)
				{
					this.TickTo = this.TickTo.AddHours(23.99999);
				}
			}
			this.LDateFrom.Text = this.TickFrom.ToString(Language.GetDateFormat);
			this.LDateTo.Text = this.TickTo.ToString(Language.GetDateFormat);
		}

		/// <summary>
		/// Works like btnSetDate_Click, but the parameter chooses the side. It does nothing unless
		/// the calendar is open.
		/// </summary>
		public void SetDate(bool from)
		{
			if (this.monthCalendar1.Visible)
			{
				this.LDateText.Visible = false;
				this.monthCalendar1.Visible = false;
				this.btnSetDate.Visible = false;
				bool setend = this.monthCalendar1.SelectionEnd.Hour == 0;
				if (this.monthCalendar1.SelectionStart.Date != this.monthCalendar1.SelectionEnd.Date)
				{
					this.TickFrom = this.monthCalendar1.SelectionStart;
					this.TickTo = this.monthCalendar1.SelectionEnd;
					if (setend)
					{
						this.TickTo = this.TickTo.AddHours(23.99999);
					}
				}
				else if (from)
				{
					this.TickFrom = this.monthCalendar1.SelectionStart;
				}
				else
				{
					this.TickTo = this.monthCalendar1.SelectionEnd;
					if (setend)
					{
						this.TickTo = this.TickTo.AddHours(23.99999);
					}
				}
				this.LDateFrom.Text = this.TickFrom.ToString(Language.GetDateFormat);
				this.LDateTo.Text = this.TickTo.ToString(Language.GetDateFormat);
			}
		}

		/// <summary>
		/// Places every child by hand from the current size. Each date label is a quarter of the
		/// width, capped at labelbox width plus 10. For example, width 800 and labelbox 150 give
		/// 200, capped to 160. movel is then (800 - 320) / 3 = 160.
		/// </summary>
		private void MoveControls()
		{
			base.SuspendLayout();
			this.editbox.Font = this.Font;
			this.labelbox.Font = this.Font;
			Size size = new Size(base.Width / 4, this.editbox.Height);
			if (size.Width > this.labelbox.Width + 10)
			{
				size.Width = this.labelbox.Width + 10;
			}
			int movel = (base.Width - size.Width - size.Width) / 3;
			// Centres the label row vertically in the top tenth of the height, with at least 1 px.
			int movetop = (base.Height / 10 - size.Height) / 2;
			if (movetop < 1)
			{
				movetop = 1;
			}
			// Each nav button is half a label wide, capped at 60; for a label of 160 that is 80,
			// so 60.
			int wbutton = size.Width / 2;
			if (wbutton > 60)
			{
				wbutton = 60;
			}
			// With DateToFront the labels start at x = 2 and both nav buttons sit at the right.
			// Otherwise btnBack sits at the left and the labels start at movel.
			if (LogViewerControl.DateToFront)
			{
				this.btnBack.Bounds = new Rectangle(base.Width - wbutton * 2 - 10 - 5, movetop, wbutton, size.Height);
				this.btnFore.Bounds = new Rectangle(base.Width - this.btnBack.Width - 5, movetop, this.btnBack.Width, size.Height);
				this.LDateFrom.Bounds = new Rectangle(2, movetop, size.Width, size.Height);
				this.LDateTo.Bounds = new Rectangle(10 + this.LDateFrom.Left + size.Width, movetop, size.Width, size.Height);
			}
			else
			{
				this.btnBack.Bounds = new Rectangle(2, movetop, wbutton, size.Height);
				this.btnFore.Bounds = new Rectangle(base.Width - this.btnBack.Width - 5, movetop, this.btnBack.Width, size.Height);
				this.LDateFrom.Bounds = new Rectangle(movel, movetop, size.Width, size.Height);
				this.LDateTo.Bounds = new Rectangle(movel + this.LDateFrom.Left + size.Width, movetop, size.Width, size.Height);
			}
			int wbtn = 2;
			// The ten soft keys share one row: the first is Width/10 wide, the others Width/11,
			// with 2 px gaps. For width 800 the row starts at (800 - 2 - 18 - 720) / 2 = 30.
			movel = (base.Width - 2 - 9 * wbtn - base.Width / 11 * 10) / 2;
			int hbtn = 22;
			this.SoftKey0.Bounds = new Rectangle(movel, movetop + this.LDateTo.Height + 2, base.Width / 10, hbtn);
			this.SoftKey1.Bounds = new Rectangle(wbtn + this.SoftKey0.Left + this.SoftKey0.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey2.Bounds = new Rectangle(wbtn + this.SoftKey1.Left + this.SoftKey1.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey3.Bounds = new Rectangle(wbtn + this.SoftKey2.Left + this.SoftKey2.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey4.Bounds = new Rectangle(wbtn + this.SoftKey3.Left + this.SoftKey3.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey5.Bounds = new Rectangle(wbtn + this.SoftKey4.Left + this.SoftKey4.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey6.Bounds = new Rectangle(wbtn + this.SoftKey5.Left + this.SoftKey5.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey7.Bounds = new Rectangle(wbtn + this.SoftKey6.Left + this.SoftKey6.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey8.Bounds = new Rectangle(wbtn + this.SoftKey7.Left + this.SoftKey7.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			this.SoftKey9.Bounds = new Rectangle(wbtn + this.SoftKey8.Left + this.SoftKey8.Width, movetop + this.LDateTo.Height + 2, base.Width / 11, hbtn);
			// LViewer takes a strip just below the soft keys, and the text viewer fills the rest
			// down to 2 px above the bottom.
			int nxy = this.SoftKey9.Top + this.SoftKey9.Height + 3;
			this.LViewer.Bounds = new Rectangle(5, nxy, base.Width - 10, this.SoftKey9.Height + 2);
			nxy += this.LViewer.Height;
			this.velretorViewer1.Bounds = new Rectangle(5, nxy, base.Width - 10, base.Height - nxy - 2);
			// The calendar is centred only while it is shown. btnSetDate is always placed below
			// the calendar's current position.
			if (this.monthCalendar1.Visible)
			{
				this.monthCalendar1.Location = new Point((base.Width - this.monthCalendar1.Width) / 2, (base.Height - this.monthCalendar1.Height) / 2);
				this.LDateText.Location = new Point(this.monthCalendar1.Left, this.monthCalendar1.Top - this.LDateFrom.Height - 10);
			}
			this.btnSetDate.Bounds = new Rectangle(this.monthCalendar1.Left, this.monthCalendar1.Top + this.monthCalendar1.Height + 10, this.monthCalendar1.Width, this.iBtnHeight);
			if (this.timeLogDiagram != null)
			{
				// The diagram covers the LViewer strip and the viewer together, so it hides both
				// when shown.
				this.timeLogDiagram.Bounds = new Rectangle(this.LViewer.Left, this.LViewer.Top, this.LViewer.Width, this.LViewer.Height + this.velretorViewer1.Height);
			}
			// widthtxt is the free gap between the two labels, or with DateToFront the gap between
			// LDateTo and btnBack. The range buttons are fitted into it.
			int widthtxt = this.LDateTo.Left - this.LDateFrom.Left - this.LDateFrom.Width;
			if (LogViewerControl.DateToFront)
			{
				widthtxt = this.btnBack.Left - this.LDateTo.Left - this.LDateTo.Width;
				if (this.bDateLabelEn)
				{
					// The gap is split into fifths: refresh takes two, and month, week and day
					// take one each, minus 5 px. For example, widthtxt 160 gives 30, so refresh is
					// 60 and the others are 25.
					int widthbtn = (widthtxt - 10) / 5;
					this.btnRefresh.Bounds = new Rectangle(this.btnBack.Left - widthbtn * 2 - 5, this.LDateFrom.Top, widthbtn * 2, this.LDateFrom.Height);
					this.btnMonth.Bounds = new Rectangle(this.LDateTo.Left + this.LDateTo.Width + 5, this.LDateFrom.Top, widthbtn - 5, this.LDateFrom.Height);
					this.btnWeek.Bounds = new Rectangle(this.btnMonth.Left + this.btnMonth.Width + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
					this.btnDay.Bounds = new Rectangle(this.btnWeek.Left + this.btnWeek.Width + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
				}
				else
				{
					this.btnRefresh.Bounds = new Rectangle(this.LDateTo.Left + this.LDateTo.Width + 5, 2, widthtxt - 10, this.LDateTo.Height);
					this.btnMonth.Bounds = new Rectangle(this.LDateTo.Left + this.LDateTo.Width + 5, this.LDateTo.Top, (widthtxt - 20) / 3, this.LDateTo.Height);
					// addw is the leftover from dividing into thirds, capped at 1 px. For example,
					// widthtxt 100 gives a width of 80 / 3 = 26 and a leftover of 2, capped to 1.
					// Week and day then each move 1 px right.
					int addw = widthtxt - 20 - 3 * this.btnMonth.Width;
					if (addw > 1)
					{
						addw = 1;
						this.btnWeek.Bounds = new Rectangle(this.btnMonth.Left + this.btnMonth.Width + 1 + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
					}
					else
					{
						this.btnWeek.Bounds = new Rectangle(this.btnMonth.Left + this.btnMonth.Width + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
					}
					this.btnDay.Bounds = new Rectangle(this.btnWeek.Left + this.btnWeek.Width + addw + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
				}
			}
			else if (this.bDateLabelEn)
			{
				// Same fifths split as the DateToFront branch, placed inside the gap between
				// LDateFrom and LDateTo.
				int widthbtn = (widthtxt - 10) / 5;
				this.btnRefresh.Bounds = new Rectangle(this.LDateTo.Left - widthbtn * 2 - 5, this.LDateFrom.Top, widthbtn * 2, this.LDateFrom.Height);
				this.btnMonth.Bounds = new Rectangle(this.LDateFrom.Left + this.LDateFrom.Width + 5, this.LDateFrom.Top, widthbtn - 5, this.LDateFrom.Height);
				this.btnWeek.Bounds = new Rectangle(this.btnMonth.Left + this.btnMonth.Width + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
				this.btnDay.Bounds = new Rectangle(this.btnWeek.Left + this.btnWeek.Width + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
			}
			else
			{
				this.btnRefresh.Bounds = new Rectangle(this.LDateFrom.Left + this.LDateFrom.Width + 5, 2, widthtxt - 10, this.LDateFrom.Height);
				this.btnMonth.Bounds = new Rectangle(this.LDateFrom.Left + this.LDateFrom.Width + 5, this.LDateFrom.Top, (widthtxt - 20) / 3, this.LDateFrom.Height);
				// Same leftover rule as above, for the gap between the labels.
				int addw = widthtxt - 20 - 3 * this.btnMonth.Width;
				if (addw > 1)
				{
					addw = 1;
					this.btnWeek.Bounds = new Rectangle(this.btnMonth.Left + this.btnMonth.Width + 1 + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
				}
				else
				{
					this.btnWeek.Bounds = new Rectangle(this.btnMonth.Left + this.btnMonth.Width + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
				}
				this.btnDay.Bounds = new Rectangle(this.btnWeek.Left + this.btnWeek.Width + addw + 5, this.LDateFrom.Top, this.btnMonth.Width, this.LDateFrom.Height);
			}
			base.ResumeLayout();
		}

		/// <summary>
		/// Double-clicking the caption strip calls ScrollSetPos(-1) on the viewer.
		/// </summary>
		private void LViewer_DoubleClick(object sender, EventArgs e)
		{
			this.velretorViewer1.ScrollSetPos(-1);
		}

		private void LDateFrom_GotFocus(object sender, EventArgs e)
		{
			this.SetFocus();
		}

		/// <summary>
		/// Sends focus away from the date labels. If both the calendar and the viewer are visible,
		/// the viewer gets it because it is focused last.
		/// </summary>
		private void SetFocus()
		{
			if (this.monthCalendar1 != null && this.monthCalendar1.Visible)
			{
				this.monthCalendar1.Focus();
			}
			if (this.velretorViewer1 != null && this.velretorViewer1.Visible)
			{
				this.velretorViewer1.Focus();
			}
		}

		private void LDateText_Click(object sender, EventArgs e)
		{
		}

		private void LDateText_GotFocus(object sender, EventArgs e)
		{
		}

		private void LDateText_DoubleClick(object sender, EventArgs e)
		{
		}

		private void LDateTo_GotFocus(object sender, EventArgs e)
		{
			this.SetFocus();
		}

		/// <summary>
		/// Label clicks reach the owner only while the calendar is open, but double clicks always
		/// do. The code is 1 for from and 2 for to, and the flag is true for a double click.
		/// </summary>
		private void LDateFrom_Click(object sender, EventArgs e)
		{
			if (this.monthCalendar1.Visible && this._eventClick != null)
			{
				this._eventClick(1, false, new EventArgs());
			}
		}

		private void LDateFrom_DoubleClick(object sender, EventArgs e)
		{
			if (this._eventClick != null)
			{
				this._eventClick(1, true, new EventArgs());
			}
		}

		private void LDateTo_Click(object sender, EventArgs e)
		{
			if (this.monthCalendar1.Visible && this._eventClick != null)
			{
				this._eventClick(2, false, new EventArgs());
			}
		}

		private void LDateTo_DoubleClick(object sender, EventArgs e)
		{
			if (this._eventClick != null)
			{
				this._eventClick(2, true, new EventArgs());
			}
		}

		private void monthCalendar1_KeyUp(object sender, KeyEventArgs e)
		{
		}

		private void ClientPanel_GotFocus(object sender, EventArgs e)
		{
		}

		private void btnFore_DoubleClick(object sender, EventArgs e)
		{
			this.CallDiagramDraw(true);
		}

		private void btnFore_Click(object sender, EventArgs e)
		{
			this.CallDiagramDraw(true);
		}

		private void btnBack_DoubleClick(object sender, EventArgs e)
		{
			this.CallDiagramDraw(false);
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			this.CallDiagramDraw(false);
		}

		/// <summary>
		/// Steps through views. Forward: hidden diagram → shown, then → circle, then (only with
		/// DateToFront) → back to the viewer. Back: circle → plain diagram, plain diagram → viewer,
		/// and with DateToFront a hidden diagram → diagram with circle. Code 4 is reported even
		/// when nothing changed.
		/// </summary>
		private void CallDiagramDraw(bool bfore)
		{
			if (bfore)
			{
				if (!this.timeLogDiagram.Visible)
				{
					this.timeLogDiagram.Visible = true;
				}
				else if (!this.timeLogDiagram.VisibleCircle)
				{
					this.timeLogDiagram.VisibleCircle = true;
				}
				else if (LogViewerControl.DateToFront)
				{
					this.timeLogDiagram.Visible = false;
					this.timeLogDiagram.VisibleCircle = false;
					this.velretorViewer1.Visible = true;
					this.LViewer.Visible = true;
				}
			}
			else if (this.timeLogDiagram.Visible)
			{
				if (this.timeLogDiagram.VisibleCircle)
				{
					this.timeLogDiagram.VisibleCircle = false;
				}
				else
				{
					this.timeLogDiagram.Visible = false;
					this.velretorViewer1.Visible = true;
					this.LViewer.Visible = true;
				}
			}
			else if (LogViewerControl.DateToFront)
			{
				this.timeLogDiagram.Visible = true;
				this.timeLogDiagram.VisibleCircle = true;
			}
			if (this._eventClick != null)
			{
				this._eventClick(4, false, new EventArgs());
			}
		}

		private void btnDay_Click(object sender, EventArgs e)
		{
			// The day preset runs from today 00:00 to now. All three presets set iLastMode to 1,
			// so refresh reloads from files.
			this.iLastMode = 1;
			DateTime dtnow = DateTime.Now;
			this.TickFrom = new DateTime(dtnow.Year, dtnow.Month, dtnow.Day, 0, 0, 0);
			this.TickTo = DateTime.Now;
			this.LDateFrom.Text = this.TickFrom.ToString(Language.GetDateFormat);
			this.LDateTo.Text = this.TickTo.ToString(Language.GetDateFormat);
			this.LogFromFile(false);
		}

		private void btnWeek_Click(object sender, EventArgs e)
		{
			this.iLastMode = 1;
			TimeSpan ONEWEEK = new TimeSpan(7, 0, 0, 0);
			this.TickFrom = DateTime.Now.Subtract(ONEWEEK);
			// The week start is cut to midnight. For example, now at the 10th 14:30 gives the 3rd
			// 00:00.
			this.TickFrom = new DateTime(this.TickFrom.Year, this.TickFrom.Month, this.TickFrom.Day, 0, 0, 0);
			this.TickTo = DateTime.Now;
			this.LDateFrom.Text = this.TickFrom.ToString(Language.GetDateFormat);
			this.LDateTo.Text = this.TickTo.ToString(Language.GetDateFormat);
			this.LogFromFile(false);
		}

		private void btnMonth_Click(object sender, EventArgs e)
		{
			this.iLastMode = 1;
			TimeSpan THIRTYDAYS = new TimeSpan(30, 0, 0, 0);
			this.TickFrom = DateTime.Now.Subtract(THIRTYDAYS);
			// The same as the week preset, but 30 days back.
			this.TickFrom = new DateTime(this.TickFrom.Year, this.TickFrom.Month, this.TickFrom.Day, 0, 0, 0);
			this.TickTo = DateTime.Now;
			this.LDateFrom.Text = this.TickFrom.ToString(Language.GetDateFormat);
			this.LDateTo.Text = this.TickTo.ToString(Language.GetDateFormat);
			this.LogFromFile(false);
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// Resets the basic view first. Mode 3 reads the current state through
			// GetStateCurrentBin instead of files. Any other mode reloads only when the range is
			// in order, so a reversed range does nothing.
			this.SetViewBasicControl(false);
			if (this.iLastMode == 3)
			{
				this.GetStateCurrentBin();
				return;
			}
			if (this.TickFrom <= this.TickTo)
			{
				this.LogFromFile(false);
			}
		}

		/// <summary>
		/// Disposes the designer-created components container before the base class cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
