/*
 * Draws one register row: a four-digit register number followed by 32 bit cells grouped in fours,
 * where cell k shows the bit with mask 0x80000000 >> k. OnPaint asks the register label and each
 * bit cell to paint with this control's paint arguments. A width change rescales the font and then
 * lays out the cells again. Row 0 measures the register-number width and publishes the cell X
 * positions; other rows copy that width from the parent's row 0. A click selects the row and bit
 * through the parent IOTestCtrl, and a double-click toggles the bit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using CalraDor;
using TelmeDor;

namespace ServiceApps
{
    public class LineCtrl : Control
    {
        /// <summary>
        /// Layout counts shared by every row; the constructor, SetBitsLocations and OnResize all
        /// derive sizes from them.
        /// </summary>
        public static Int32 NumberOfBits = 32;
        public static Int32 BitsInGroup = 4;
        public static Int32 RegDigits = 4;
        private Int32 fIndex;
        /// <summary>
        /// Cell width and height in pixels. They start at 10 by 20 and are recomputed from the font
        /// in SetBitsLocations.
        /// </summary>
        private Int32 BitSizeX = 10;
        private Int32 BitSizeY = 20;
        private BitLabel[] bits = new BitLabel[NumberOfBits];
        private BitLabel RegisterLab = new BitLabel();
        /// <summary>
        /// Index of the highlighted bit cell; it starts at 31, the rightmost cell.
        /// </summary>
        private Int32 fCursor = NumberOfBits - 1;
        private Size LastSize = new Size(1, 1);
        /// <summary>
        /// Background used while the row is inactive; Index picks it so that neighbouring rows can
        /// differ.
        /// </summary>
        private Color OriginalBackColor;
        private bool bHandleCreated;
        /// <summary>
        /// Pixel width of the register-number label. Row 0 measures it and the other rows copy it.
        /// </summary>
        private Int32 RegisterLabSizeWidth;
        /// <summary>
        /// Rows for which CMath.CheckEvenOrOdd returns true use ColorActiveBack unchanged. The
        /// others shift the integer from WinCEAPI.TranslatorColorToInt by +10, or by -10 when the
        /// colour is pure white, and convert it back.
        /// </summary>
        public Int32 Index
        {
            get
            {
                return this.fIndex;
            }
            set
            {
                this.fIndex = value;
                if (CMath.CheckEvenOrOdd(this.fIndex))
                {
                    this.OriginalBackColor = Display.ColorActiveBack;
                }
                else
                {
                    Int32 col = WinCEAPI.TranslatorColorToInt(Display.ColorActiveBack);
                    if (Display.ColorActiveBack.R == 255 && Display.ColorActiveBack.G == 255 && Display.ColorActiveBack.B == 255)
                    {
                        col -= 20;
                    }
                    this.OriginalBackColor = WinCEAPI.TranslatorIntToColor(col + 10);
                }
            }
        }
        /// <summary>
        /// Initial layout uses the default 10 by 20 cells. Cell i goes at (RegDigits + 1 + i + i /
        /// 4) * 10, so cell 0 is at x 50, cell 3 ends at 90 and cell 4 starts at 100, leaving a
        /// one-cell gap after each group of four.
        /// </summary>
        public LineCtrl()
        {
            this.RegisterLab.Parent = this;
            this.RegisterLab.Text = "0000";
            this.RegisterLab.Size = new Size(LineCtrl.RegDigits * this.BitSizeX, this.BitSizeY);
            this.RegisterLab.BackColor = Color.Black;
            this.RegisterLab.ForeColor = Color.White;
            this.RegisterLab.Location = new Point(0, 0);
            for (Int32 i = 0; i < this.bits.Length; i++)
            {
                this.bits[i] = new BitLabel();
                this.bits[i].Parent = this;
                this.bits[i].Index = i;
                this.bits[i].Text = "0";
                this.bits[i].Size = new Size(this.BitSizeX, this.BitSizeY);
                this.bits[i].Location = new Point((LineCtrl.RegDigits + 1 + i + i / BitsInGroup) * this.BitSizeX, 0);
            }
            // Width covers 4 digits, 32 cells and 8 group gaps: 44 cells of 10 pixels, 440 in all.
            this.Size = new Size((LineCtrl.RegDigits + LineCtrl.NumberOfBits + LineCtrl.NumberOfBits / BitsInGroup) * this.BitSizeX, this.BitSizeY);
            this.OriginalBackColor = Display.ColorActiveBack;
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.bHandleCreated = true;
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.bHandleCreated)
            {
                this.bHandleCreated = false;
            }
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Sets the cell size from the font, then spreads the spare width evenly over eight group
        /// gaps. The division remainder is added before the first group. Example: width 500, label
        /// 40 and cell 12 leave 76 pixels, so each gap is 9 and the first cell starts at 40 + 9 + 4
        /// = 53.
        /// </summary>
        private void SetBitsLocations()
        {
            this.BitSizeY = (Int32)(this.Font.Size * 1.5);
            this.BitSizeX = this.BitSizeY - 3;
            if (this.BitSizeX < 0)
            {
                this.BitSizeX = 0;
            }
            if (this.BitSizeY < 0)
            {
                this.BitSizeY = 0;
            }
            this.RegisterLab.Size = new Size(this.RegisterLabSizeWidth, this.BitSizeY);
            this.RegisterLab.Invalidate();
            Int32 space = (this.Size.Width - this.RegisterLab.Size.Width - this.bits.Length * this.BitSizeX) / (this.bits.Length / LineCtrl.BitsInGroup);
            Int32 rg = this.RegisterLab.Size.Width + space + this.Size.Width - this.RegisterLab.Size.Width - this.bits.Length * this.BitSizeX - space * (this.bits.Length / LineCtrl.BitsInGroup);
            for (Int32 pack = 0; pack < this.bits.Length / LineCtrl.BitsInGroup; pack++)
            {
                for (Int32 i = 0; i < LineCtrl.BitsInGroup; i++)
                {
                    this.bits[pack * LineCtrl.BitsInGroup + i].Size = new Size(this.BitSizeX, this.BitSizeY);
                    this.bits[pack * LineCtrl.BitsInGroup + i].Location = new Point(rg, 0);
                    rg += this.BitSizeX;
                }
                rg += space;
            }

            this.Size = new Size(this.Size.Width, this.BitSizeY);
            // Only row 0 publishes cell positions, listed from cell 31 to cell 0, which is from
            // the least significant bit to the most.
            if (this.fIndex == 0)
            {
                List<Int32> BitsLocation = new List<int>();
                for (Int32 i = this.bits.Length - 1; i >= 0; i--)
                {
                    BitsLocation.Add(this.bits[i].Location.X);
                }
                this.EventBitsLocationChangedFire(BitsLocation);
            }
        }
        /// <summary>
        /// Arguments of the last mouse press; the click handlers hit-test its X against the cells.
        /// </summary>
        private MouseEventArgs MouseDownArg;
        /// <summary>
        /// Selects this row in the parent, then selects the cell whose X range strictly contains
        /// the press point. A press on the register label or in a gap selects no bit.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            ((IOTestCtrl)this.Parent).SetSelectedLineIndex(this.fIndex);
            for (Int32 i = 0; i < this.bits.Length; i++)
            {
                if (this.bits[i].Location.X < this.MouseDownArg.X && this.MouseDownArg.X < this.bits[i].Location.X + this.BitSizeX)
                {
                    ((IOTestCtrl)this.Parent).SelectedBitIndex = i;
                }
            }
            base.OnClick(e);
        }
        /// <summary>
        /// Does the same hit test as OnClick, then toggles the hit cell. base.OnDoubleClick runs
        /// only if an exception is caught.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            try
            {
                ((IOTestCtrl)this.Parent).SetSelectedLineIndex(this.fIndex);
                for (Int32 i = 0; i < this.bits.Length; i++)
                {
                    if (this.bits[i].Location.X < this.MouseDownArg.X && this.MouseDownArg.X < this.bits[i].Location.X + this.BitSizeX)
                    {
                        ((IOTestCtrl)this.Parent).SelectedBitIndex = i;
                        this.LineCtrl_DoubleClick(this.bits[i], e);
                        break;
                    }
                }
            }
            catch
            {
                base.OnDoubleClick(e);
            }
        }
        private void LineCtrl_DoubleClick(Object sender, EventArgs e)
        {

            this.Cursor = ((BitLabel)sender).Index;
            // >> binds tighter than &, so this tests RegisterValue against the cursor's mask.
            // Cursor 31 tests bit 0x1.
            UInt32 val = this.RegisterValue & 0x80000000 >> this.Cursor;
            this.SetBit(val == 0);
        }
        /// <summary>
        /// Wraps the value: anything below 0 becomes 31 and anything above 31 becomes 0, so Left
        /// and Right cycle around the row. The old cell turns blue and the new cell turns
        /// ColorError.
        /// </summary>
        public Int32 Cursor
        {
            get
            {
                return this.fCursor;
            }
            set
            {
                if (value < 0)
                {
                    value = LineCtrl.NumberOfBits - 1;
                }
                if (value > LineCtrl.NumberOfBits - 1)
                {
                    value = 0;
                }
                if (0 <= value && value < LineCtrl.NumberOfBits)
                {
                    this.bits[this.fCursor].BackColor = Color.Blue;
                    this.fCursor = value;
                    this.bits[value].BackColor = Display.ColorError;
                }
            }
        }
        /// <summary>
        /// The cell text and the local value change first. Then PlcSetBit gets the displayed
        /// register number, the mask 0x80000000 &gt;&gt; cursor (cursor 28 gives 0x8) and 1 or 0.
        /// ValueChanged reports the new local value last.
        /// </summary>
        public void SetBit(Boolean val)
        {
            if (this.Cursor >= 0)
            {
                BitLabel li = this.bits[this.Cursor];
                UInt32 mask = 0x80000000 >> this.Cursor;
                if (val)
                {
                    li.Text = "1";
                    this.fRegisterValue |= mask;
                    if (this.PlcSetBit != null)
                    {
                        this.PlcSetBit(this.RegisterName, (Int32)mask, 1);
                    }
                }
                else
                {
                    li.Text = "0";
                    this.fRegisterValue &= ~mask;
                    if (this.PlcSetBit != null)
                    {
                        this.PlcSetBit(this.RegisterName, (Int32)mask, 0);
                    }
                }
                li.Refresh();
                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this.fRegisterValue);
                }
            }
        }
        public delegate void ValueChangedDelegate(UInt32 val);
        public event ValueChangedDelegate ValueChanged;
        /// <summary>
        /// The register number is kept only as label text, and the getter parses it back. The
        /// setter ignores values outside 0 to NumberPlcMemSize - 1 and pads to four digits, so 7
        /// shows as "0007".
        /// </summary>
        public Int32 RegisterName
        {
            get
            {
                return Convert.ToInt32(this.RegisterLab.Text);
            }
            set
            {
                if (0 <= value && value < Config.NumberPlcMemSize)
                {
                    String s = value.ToString();
                    while (s.Length < 4)
                    {
                        s = "0" + s;
                    }
                    this.RegisterLab.Text = s;
                    this.RegisterLab.Refresh();
                }
            }
        }
        public event PlcSetBitDelegate PlcSetBit;
        public delegate Int32 PlcSetBitDelegate(Int32 addr, Int32 mask, Int32 value);
        public event PlcSetRegDelegate PlcSetReg;
        public delegate Int32 PlcSetRegDelegate(Int32 addr, Int32 value);
        /// <summary>
        /// Local copy of the register value shown by the bit cells.
        /// </summary>
        private UInt32 fRegisterValue = 0;
        public UInt32 RegisterValue
        {
            get
            {
                return this.fRegisterValue;
            }
            // An unchanged value returns without repainting. Otherwise cell k shows bit 31 - k,
            // only changed cells are invalidated, and Update paints them in one pass. No write
            // event is raised here.
            set
            {
                if (this.fRegisterValue == value) { return; }
                this.fRegisterValue = value;
                UInt32 i = 0x80000000;
                for (Int32 k = 0; k < 32; k++)
                {
                    BitLabel l = this.bits[k];
                    String s = l.Text;
                    if ((value & i) == 0)
                    {
                        l.Text = "0";
                    }
                    else
                    {
                        l.Text = "1";
                    }
                    if (s != l.Text)
                    {
                        l.Invalidate();
                    }
                    i >>= 1;
                }
                this.Update();
            }
        }
        /// <summary>
        /// Requests a whole-register write through PlcSetReg; the shown value and fRegisterValue
        /// are not changed here. A value equal to the local copy is skipped.
        /// </summary>
        public void HexaSet(UInt32 val)
        {
            if (this.fRegisterValue == val) { return; }
            if (this.PlcSetReg != null)
            {
                this.PlcSetReg(this.RegisterName, (Int32)val);
            }
        }
        private void SetBackColor(Color c, Color t)
        {
            for (Int32 i = 0; i < this.bits.Length; i++)
            {
                this.bits[i].BackColor = c;
                this.bits[i].ForeColor = t;
            }
            this.BackColor = c;
        }
        private Boolean fIsActive = false;
        /// <summary>
        /// An active row is blue with yellow text, and its cursor cell uses ColorError; an inactive
        /// row uses OriginalBackColor with black text.
        /// </summary>
        public Boolean IsActive
        {
            get
            {
                return this.fIsActive;
            }
            set
            {
                this.fIsActive = value;
                if (value)
                {
                    this.SetBackColor(Color.Blue, Color.Yellow);
                    if (this.fCursor > -1)
                    {
                        this.bits[this.fCursor].BackColor = Display.ColorError;
                        this.bits[this.fCursor].ForeColor = Color.Yellow;
                    }
                }
                else
                {
                    this.SetBackColor(this.OriginalBackColor, Color.Black);
                }
                this.Refresh();
            }
        }
        /// <summary>
        /// The font size is the width divided by 46 units: 4 digits, 32 cells, 8 gaps and 2 more.
        /// Example: width 460 gives size 10. Fonts and layout are rebuilt only when the size really
        /// changes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this.Width != this.LastSize.Width)
            {
                float nh = ((float)(this.Width * 1.0)) / (LineCtrl.RegDigits + LineCtrl.NumberOfBits + LineCtrl.NumberOfBits / LineCtrl.BitsInGroup + 2);
                Font newFont = new Font(this.Font.Name, nh, this.Font.Style);
                if (newFont.Size != this.Font.Size)
                {
                    this.Font = new Font(this.Font.Name, nh, this.Font.Style);
                    for (Int32 i = 0; i < this.bits.Length; i++)
                    {
                        this.bits[i].Font = new Font(this.Font.Name, this.Font.Size, this.Font.Style);
                    }
                    this.RegisterLab.Font = new Font(this.Font.Name, this.Font.Size, this.Font.Style);
                    if (this.fIndex == 0)
                    {
                        Graphics gr = this.CreateGraphics();
                        this.RegisterLabSizeWidth = (Int32)gr.MeasureString("0000", this.RegisterLab.Font).Width;
                        gr.Dispose();
                    }
                    else
                    {
                        // Copies row 0's measured width, which is current because IOTestCtrl
                        // resizes row 0 before the other rows.
                        this.RegisterLabSizeWidth = ((IOTestCtrl)this.Parent).Lines[0].RegisterLabSizeWidth;
                    }
                    this.SetBitsLocations();
                    this.Invalidate();
                }
                this.LastSize.Width = this.Width;
            }
            base.OnResize(e);
        }
        public delegate void EventBitsLocationChangedDelegate(List<Int32> LocationList, EventArgs e);
        /// <summary>
        /// Handlers are kept in a private delegate that EventBitsLocationChangedFire invokes when
        /// set; only row 0 fires it.
        /// </summary>
        public event EventBitsLocationChangedDelegate EventBitsLocationChanged
        {
            add
            {
                _rBitsLocationChanged += value;
            }
            remove
            {
                _rBitsLocationChanged -= value;
            }
        }
        private EventBitsLocationChangedDelegate _rBitsLocationChanged;
        private void EventBitsLocationChangedFire(List<Int32> LocationList)
        {
            if (this._rBitsLocationChanged != null)
            {
                this._rBitsLocationChanged(LocationList, new EventArgs());
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // Besides the components container, the bit cells and the register label are disposed
            // explicitly here.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            foreach (BitLabel l in this.bits)
            {
                if (l != null)
                {
                    l.Dispose();
                }
            }
            if (this.RegisterLab != null)
            {
                this.RegisterLab.Dispose();
            }
            base.Dispose(disposing);
        }



        private IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LineCtrl
            // 
            this.Size = new System.Drawing.Size(50, 50);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each label paints through this control's PaintEventArgs, before the base paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.RegisterLab.Paint(e);
            foreach (BitLabel li in this.bits)
            {
                li.Paint(e);
            }
            base.OnPaint(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Saved for OnClick and OnDoubleClick, which have no coordinates of their own.
            this.MouseDownArg = e;
            base.OnMouseDown(e);
        }
    }
}
