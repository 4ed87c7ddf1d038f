/*
 * Shows a scrollable window of PLC registers as a stack of LineCtrl rows. Each row shows one
 * register number and its 32 bits, and the scroll bar value is the register number of the top row.
 * Resizing works out how many rows fit and then attaches or detaches rows. Scrolling renumbers the
 * visible rows and keeps the selection on the same register where it can. Keys passed to
 * GeneralKeyDown move the selected row and bit. Bit and register writes raised by rows are
 * forwarded through this control's own PlcSetBit and PlcSetReg events, and row 0 positions the
 * column header labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace ServiceApps
{
    internal class IOTestCtrl : UserControl
    {
        /// <summary>
        /// Pixel width kept free on the right for the scroll bar; rows are made this much narrower
        /// than the control.
        /// </summary>
        private readonly int scrollsize = 18;
        /// <summary>
        /// Header digits over the 32 bit columns; each shows its column number modulo 10, so column
        /// 13 reads "3".
        /// </summary>
        private VELRETORLabel[] BitTitelLabel = new VELRETORLabel[32];
        /// <summary>
        /// Header labels placed over columns 0, 10, 20 and 30, labelled 0 to 3.
        /// </summary>
        private VELRETORLabel[] ByteTitelLabel = new VELRETORLabel[4];
        /// <summary>
        /// Pool of row controls. Entries past LastNumberOfLines may still hold detached rows, which
        /// are reused when the window grows again.
        /// </summary>
        public LineCtrl[] Lines = new LineCtrl[1000];
        /// <summary>
        /// Count of rows currently attached and visible; every row loop in this class stops here.
        /// </summary>
        public int LastNumberOfLines = 0;
        /// <summary>
        /// Size seen at the last handled resize, so OnResize reacts only to a real change in width
        /// or height.
        /// </summary>
        private Size LastSize = new Size(1, 1);
        private VScrollBar vScrollBar1;
        /// <summary>
        /// Selected row as an offset from the top visible row, not an absolute register number;
        /// GetAbsolutSelectedLineIndex adds the scroll value.
        /// </summary>
        private int fSelectedLineIndex = 0;
        /// <summary>
        /// Scroll value at the previous ValueChanged; the handler uses the difference to keep the
        /// same register selected.
        /// </summary>
        private int OldScrValue;
        public IOTestCtrl()
        {
            this.InitializeComponent();
            // The pool starts empty, so one row must exist before Lines[0] is used below and
            // before OnResize measures row height from it.
            this.NumberOfLines = 1;
            this.Lines[0].IsActive = true;
            // LineCtrl.Cursor wraps -1 to 31, so the cursor starts on the rightmost bit cell, the
            // least significant bit.
            this.Lines[0].Cursor = -1;
            this.vScrollBar1.ValueChanged += vScrollBar1_ValueChanged;
            for (Int32 i = 0; i < BitTitelLabel.Length; i++)
            {
                BitTitelLabel[i] = new VELRETORLabel();
                this.Controls.Add(BitTitelLabel[i]);
                this.BitTitelLabel[i].Text = (i % 10).ToString();
                this.BitTitelLabel[i].Font = this.Font;
            }
            for (Int32 i = 0; i < ByteTitelLabel.Length; i++)
            {
                ByteTitelLabel[i] = new VELRETORLabel();
                this.Controls.Add(ByteTitelLabel[i]);
                this.ByteTitelLabel[i].Text = i.ToString();
                this.ByteTitelLabel[i].Font = this.Font;
            }
        }
        /// <summary>
        /// Values of zero or less, and unchanged values, are ignored. Growing reuses pooled rows,
        /// attaches them, numbers them from the current scroll value and hooks their events; only
        /// row 0 feeds the header positions. Shrinking first pulls the selection inside the new
        /// range, then detaches the surplus rows but keeps them in the pool.
        /// </summary>
        private Int32 NumberOfLines
        {
            set
            {
                if (value > 0 && value != this.LastNumberOfLines)
                {
                    if (value > this.LastNumberOfLines)
                    {
                        for (Int32 i = this.LastNumberOfLines; i < value; i++)
                        {
                            if (this.Lines[i] == null)
                            {
                                this.Lines[i] = new LineCtrl();
                            }
                            this.Controls.Add(this.Lines[i]);
                            this.Lines[i].RegisterName = this.vScrollBar1.Value + i;
                            this.Lines[i].Index = i;
                            this.Lines[i].IsActive = false;
                            this.Lines[i].ValueChanged += l_ValueChanged;
                            this.Lines[i].PlcSetBit += this.l_PlcSetBit;
                            this.Lines[i].PlcSetReg += this.l_PlcSetReg;
                            if (i == 0)
                            {
                                this.Lines[i].EventBitsLocationChanged += this.IOTestCtrl_EventBitsLocationChanged;
                            }
                        }
                    }
                    else
                    {
                        if (this.fSelectedLineIndex >= value)
                        {
                            this.SelectedLineIndex = value - 1;
                        }
                        for (Int32 i = value; i < this.LastNumberOfLines; i++)
                        {
                            this.Lines[i].ValueChanged -= l_ValueChanged;
                            this.Lines[i].PlcSetBit -= this.l_PlcSetBit;
                            this.Lines[i].PlcSetReg -= this.l_PlcSetReg;
                            this.Controls.Remove(this.Lines[i]);
                        }
                    }
                    this.LastNumberOfLines = value;
                    // The scroll value is clamped so that the last window still ends exactly at
                    // the last register. For example, with NumberPlcMemSize 1000 and 20 rows, the
                    // top register can be at most 980.
                    if (this.vScrollBar1.Value < 0)
                    {
                        this.vScrollBar1.Value = 0;
                    }
                    if (this.vScrollBar1.Value > Config.NumberPlcMemSize - this.LastNumberOfLines)
                    {
                        this.vScrollBar1.Value = Config.NumberPlcMemSize - this.LastNumberOfLines;
                    }
                    // With the default LargeChange of 10, the highest value the user can reach is
                    // Maximum - 9, which equals NumberPlcMemSize - LastNumberOfLines; the Maximum
                    // - 9 checks elsewhere rely on this.
                    this.vScrollBar1.Maximum = Config.NumberPlcMemSize - this.LastNumberOfLines + 9;
                }
            }
        }
        /// <summary>
        /// Turns a wheel delta into a row offset: one notch of -120 gives +3, and -240 gives +6, so
        /// wheeling down moves toward higher registers. Targets outside the reachable range are
        /// clamped to Minimum or to Maximum - LargeChange + 1.
        /// </summary>
        public void ScrollWheel(Int32 Clicks, Int32 Delta)
        {
            if (this.vScrollBar1 != null)
            {
                Delta = (Delta / -40);
                int Val = this.vScrollBar1.Value + Delta;
                if (Val >= this.vScrollBar1.Minimum && Val < this.vScrollBar1.Maximum - this.vScrollBar1.LargeChange + 1)
                {
                    this.vScrollBar1.Value = this.vScrollBar1.Value + Delta;
                }
                else
                {
                    if (Val < 0)
                    {
                        this.vScrollBar1.Value = this.vScrollBar1.Minimum;
                    }
                    else
                    {
                        this.vScrollBar1.Value = this.vScrollBar1.Maximum - this.vScrollBar1.LargeChange + 1;
                    }
                }
            }
        }
        /// <summary>
        /// The list comes from row 0 and runs from bit cell 31 down to bit cell 0, so header i sits
        /// over bit i of the value, with bit 0 at the right. Sizes use the same formula as
        /// LineCtrl.SetBitsLocations: height is 1.5 times the font size and width is 3 less.
        /// </summary>
        private void IOTestCtrl_EventBitsLocationChanged(List<int> LocationList, EventArgs e)
        {
            Int32 hg = (Int32)(this.Lines[0].Font.Size * 1.5);
            Int32 wg = hg - 3;
            Size g = new Size(wg, hg);

            for (Int32 i = 0; i < LocationList.Count; i++)
            {
                this.BitTitelLabel[i].Font = this.Lines[0].Font;
                this.BitTitelLabel[i].Size = g;
                // Bit digits go in the second header band at one row height; byte labels go in the
                // first band at y 0. Rows start below both bands.
                this.BitTitelLabel[i].Location = new Point(LocationList[i], this.Lines[0].Height);

                // Only columns 0, 10, 20 and 30 qualify, so i / 10 stays within the four
                // ByteTitelLabel entries.
                if (i % 10 == 0)
                {
                    this.ByteTitelLabel[i / 10].Font = this.Lines[0].Font;
                    this.ByteTitelLabel[i / 10].Size = g;
                    this.ByteTitelLabel[i / 10].Location = new Point(LocationList[i], 0);
                }
            }
        }
        public event PlcSetBitDelegate PlcSetBit;
        public delegate Int32 PlcSetBitDelegate(Int32 addr, Int32 mask, Int32 value);
        public event PlcSetRegDelegate PlcSetReg;
        public delegate Int32 PlcSetRegDelegate(Int32 addr, Int32 value);
        /// <summary>
        /// Forwards a row's register write to this control's subscriber and returns its result, or
        /// 0 when no one is subscribed.
        /// </summary>
        Int32 l_PlcSetReg(Int32 addr, Int32 value)
        {
            if (this.PlcSetReg != null)
            {
                return this.PlcSetReg(addr, value);
            }
            return 0;
        }
        /// <summary>
        /// Same forwarding for single-bit writes; mask and value are passed on unchanged.
        /// </summary>
        Int32 l_PlcSetBit(Int32 addr, Int32 mask, Int32 value)
        {
            if (this.PlcSetBit != null)
            {
                return this.PlcSetBit(addr, mask, value);
            }
            return 0;
        }
        /// <summary>
        /// Renumbers the visible rows from the current top register, as the scroll handler does.
        /// </summary>
        private void StartChanged()
        {
            for (Int32 i = 0; i < this.LastNumberOfLines; i++)
            {
                this.Lines[i].RegisterName = this.vScrollBar1.Value + i;
            }
        }
        public Int32 GetAbsolutSelectedLineIndex()
        {
            return this.fSelectedLineIndex + this.vScrollBar1.Value;
        }

        /// <summary>
        /// Scrolls so that register LineIndex sits near the middle of the window, clamped to the
        /// reachable range, then selects it by its row offset. Example: with 20 rows and LineIndex
        /// 100, the top becomes 90 and offset 10 is selected.
        /// </summary>
        public void SetAbsolutSelectedLineIndex(Int32 LineIndex, Int32 bitindex)
        {
            Int32 ypos = LineIndex - this.LastNumberOfLines / 2;
            if (ypos > this.vScrollBar1.Maximum - 9)
            {
                ypos = this.vScrollBar1.Maximum - 9;
            }
            if (ypos < this.vScrollBar1.Minimum)
            {
                ypos = this.vScrollBar1.Minimum;
            }
            this.vScrollBar1.Value = ypos;
            this.SelectedLineIndex = LineIndex - this.vScrollBar1.Value;
            // bitindex counts from the least significant bit, while the row cursor counts left to
            // right from the most significant. So bitindex 5 becomes cursor 26, and out-of-range
            // values fall back to cursor 31.
            if (bitindex < 0 || bitindex > 31)
            {
                bitindex = 0;
            }
            this.SelectedBitIndex = 31 - bitindex;
        }

        public void SetAbsolutSelectedLineIndex(Int32 LineIndex)
        {
            this.SetAbsolutSelectedLineIndex(LineIndex, 0);
        }
        public Int32 GetSelectedLineIndex()
        {
            return this.fSelectedLineIndex;
        }
        public void SetSelectedLineIndex(Int32 LineIndex)
        {
            this.SelectedLineIndex = LineIndex;
        }
        /// <summary>
        /// Offsets outside the window become scrolling: -1 scrolls up one register and selects row
        /// 0, and LastNumberOfLines scrolls down one and selects the last row. At the very top or
        /// bottom such moves are ignored. The active highlight moves to the new row, and its value
        /// is reported through SelectedLineChanged.
        /// </summary>
        private Int32 SelectedLineIndex
        {
            get
            {
                return this.fSelectedLineIndex;
            }
            set
            {
                if (value == this.fSelectedLineIndex) { return; }
                if (value < 0 && this.vScrollBar1.Value == 0 && this.fSelectedLineIndex == 0) { return; }
                if (value >= this.LastNumberOfLines && this.vScrollBar1.Value >= this.vScrollBar1.Maximum - 9 && this.fSelectedLineIndex == this.LastNumberOfLines - 1) { return; }
                if (value < 0)
                {
                    this.vScrollBar1.Value = this.vScrollBar1.Value + value;
                    value = 0;
                }
                if (value > this.LastNumberOfLines - 1)
                {
                    this.vScrollBar1.Value = this.vScrollBar1.Value + value - this.LastNumberOfLines + 1;
                    value = this.LastNumberOfLines - 1;
                }
                if (0 <= value && value < this.LastNumberOfLines)
                {
                    // The old row is deactivated before the index changes, so it loses its
                    // highlight before the new row takes it.
                    this.SelectedLine.IsActive = false;
                    this.fSelectedLineIndex = value;
                    this.SelectedLine.IsActive = true;
                    if (this.SelectedLineChanged != null)
                    {
                        this.SelectedLineChanged(this.SelectedLine.RegisterValue);
                    }
                }
            }
        }
        /// <summary>
        /// Scrolls up one window. When the top is within one window of register 0, including
        /// exactly one window, it jumps to 0 and selects row 0. Example: with 20 rows, 25 becomes
        /// 5, while 20 becomes 0.
        /// </summary>
        private void PageUp()
        {
            if (this.LastNumberOfLines < this.vScrollBar1.Value)
            {
                this.vScrollBar1.Value -= this.LastNumberOfLines;
            }
            else
            {
                this.vScrollBar1.Value = 0;
                this.SelectedLineIndex = 0;
            }
        }
        /// <summary>
        /// Near the bottom it snaps to the last window and selects its last row.
        /// </summary>
        private void PageDown()
        {
            if (this.vScrollBar1.Value < Config.NumberPlcMemSize - this.LastNumberOfLines)
            {
                // Math.Min stops at the last full window. Example: with 1000 registers and 20
                // rows, a top of 970 becomes 980, not 990.
                this.vScrollBar1.Value = Math.Min(this.vScrollBar1.Value + this.LastNumberOfLines, Config.NumberPlcMemSize - this.LastNumberOfLines);
            }
            else
            {
                this.vScrollBar1.Value = Config.NumberPlcMemSize - this.LastNumberOfLines;
                this.SelectedLineIndex = this.LastNumberOfLines - 1;
            }
        }
        /// <summary>
        /// Up and Down go through SelectedLineIndex, so they scroll at the window edges. Left and
        /// Right move the row cursor, which wraps around. Ctrl+Home and Ctrl+End jump to the first
        /// and last register; other modifier combinations are ignored.
        /// </summary>
        public void GeneralKeyDown(KeyEventArgs e)
        {
            Keys k;
            k = e.KeyCode;
            switch (k)
            {
                case Keys.Down:
                    this.SelectedLineIndex++;
                    break;
                case Keys.Up:
                    this.SelectedLineIndex--;
                    break;
                case Keys.Next:
                    this.PageDown();
                    break;
                case Keys.Prior:
                    this.PageUp();
                    break;
                case Keys.Right:
                    this.SelectedBitIndex++;
                    break;
                case Keys.Left:
                    this.SelectedBitIndex--;
                    break;
                case Keys.Home:
                    if (e.Alt == false && e.Control == true && e.Shift == false)
                    {
                        this.SetAbsolutSelectedLineIndex(0);
                    }
                    break;
                case Keys.End:
                    if (e.Alt == false && e.Control == true && e.Shift == false)
                    {
                        this.SetAbsolutSelectedLineIndex(Config.NumberPlcMemSize - 1);
                    }
                    break;
            }
        }

        public delegate void SelectedLineChangedDelegate(uint val);
        public event SelectedLineChangedDelegate SelectedLineChanged;
        public LineCtrl SelectedLine
        {
            get
            {
                return this.Lines[this.SelectedLineIndex];
            }
        }
        /// <summary>
        /// Left-to-right cursor index in the selected row: 0 is the most significant bit and 31 the
        /// least.
        /// </summary>
        public Int32 SelectedBitIndex
        {
            get
            {
                return this.SelectedLine.Cursor;
            }
            set
            {
                this.SelectedLine.Cursor = value;
            }
        }

        /// <summary>
        /// Renumbers the rows for the new top register, then moves the selected offset against the
        /// scroll so the same register stays selected. Example: offset 5 with the top moving from
        /// 100 to 103 gives offset 2; a move of 10 gives -5, clamped to row 0.
        /// </summary>
        private void vScrollBar1_ValueChanged(Object sender, EventArgs e)
        {
            for (Int32 i = 0; i < this.LastNumberOfLines; i++)
            {
                this.Lines[i].RegisterName = this.vScrollBar1.Value + i;
            }
            Int32 ypos = this.SelectedLineIndex + this.OldScrValue - this.vScrollBar1.Value;
            if (ypos >= this.LastNumberOfLines)
            {
                ypos = this.LastNumberOfLines - 1;
            }
            if (ypos < 0)
            {
                ypos = 0;
            }
            this.SelectedLineIndex = ypos;
            // OldScrValue is updated last, because the next call computes its shift from it.
            this.OldScrValue = this.vScrollBar1.Value;
        }
        /// <summary>
        /// Reports any row's value change as SelectedLineChanged, whichever row raised it.
        /// </summary>
        private void l_ValueChanged(uint val)
        {
            if (this.SelectedLineChanged != null)
            {
                this.SelectedLineChanged(val);
            }
        }
        protected override void OnResize(EventArgs e)
        {
            // Row 0 is resized first, since its own OnResize sets the font and row height, and
            // SetLinesLocation uses that height to size every other row.
            if (this.Width != this.LastSize.Width && this.Lines[0] != null)
            {
                this.Lines[0].Width = this.Width - this.scrollsize;
                this.SetLinesLocation();
                this.LastSize.Width = this.Width;
                this.LastSize.Height = this.Height;
            }

            if (this.Height != this.LastSize.Height && this.Lines[0] != null)
            {
                this.SetLinesLocation();
            }
            base.OnResize(e);
        }
        /// <summary>
        /// Row count is the height divided by row height plus 3, minus 2 header bands. The space
        /// left over becomes the gaps between rows. Example: height 400 and row height 21 give 400
        /// / 24 - 2 = 14 rows and a gap of (400 - 16 * 21) / 17 = 3.
        /// </summary>
        private void SetLinesLocation()
        {
            this.NumberOfLines = (this.Height / (this.Lines[0].Height + 3)) - 2;
            Int32 VerticalSpace = (this.Height - (this.LastNumberOfLines + 2) * this.Lines[0].Height) / (this.LastNumberOfLines + 3);
            for (Int32 i = 0; i < this.LastNumberOfLines; i++)
            {
                this.Lines[i].Width = this.Width - this.scrollsize;
                this.Lines[i].Location = new Point(0, (i + 2) * this.Lines[0].Size.Height + i * VerticalSpace);
                this.Lines[i].Invalidate();
            }
            // The scroll bar starts below the two header bands and fills the rest of the right
            // edge.
            this.vScrollBar1.Bounds = new Rectangle(this.Width - this.scrollsize, this.Lines[0].Height * 2, this.scrollsize, this.ClientRectangle.Height - this.Lines[0].Height * 2);
            this.Invalidate();
        }
        private void InitializeComponent()
        {
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(83, 38);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(18, 100);
            this.vScrollBar1.TabIndex = 3;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            this.vScrollBar1.GotFocus += new System.EventHandler(this.vScrollBar1_GotFocus);
            // 
            // IOTestCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.vScrollBar1);
            this.Name = "IOTestCtrl";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns focus to this control instead of leaving it on the scroll bar.
        /// </summary>
        private void vScrollBar1_GotFocus(object sender, EventArgs e)
        {
            this.Focus();
        }
    }
}
