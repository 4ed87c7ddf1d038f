/*
 * Implements a scrollable grid of text cells with a header row and a header column, built from
 * fixed 20-by-20 arrays of label controls that act as a sliding window over a larger logical
 * table. Logical column and row numbers map to array slots by subtracting the scroll bar values,
 * so callers use logical positions with SetLabelText and GetLabelText. Every change to counts,
 * maximums, font or size goes through MoveControls, which adds or removes controls, rebuilds the
 * scroll bars, sizes and places everything, and then records the new values as the "last" state
 * that the next pass compares against. Clicks, arrow keys and typing move an active cell and open
 * a NumericTextBox overlay on it. SetString writes the overlay text back and raises
 * CellaEditEventValue, and a snapshot struct lets the overlay survive scrolling.
 */
using AlnoTo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Label[i, j] is indexed column first, then row, by array slot. Slot 0 in either direction
    /// belongs to the header row (HFixLabel) or the header column (VFixLabel).
    /// </summary>
    public class VELRETORTableControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Public alignment choice that TextAlignEditable translates into the separate alignment
        /// enums of the header and cell controls.
        /// </summary>
        public enum textalign
        {
            Left,
            Center,
            Right
        }

        /// <summary>
        /// Write-only. It walks every visible slot: row 0 sets the column headers, and every other
        /// row sets its row header plus the data cells with the matching Middle* alignment. Any
        /// value other than Center or Right falls through to Left.
        /// </summary>
        public textalign TextAlignEditable
        {
            set
            {
                for (int j = 0; j < VLabelCount; j++)
                {
                    for (int i = 0; i < HLabelCount; i++)
                    {
                        if (j == 0)
                        {
                            switch (value)
                            {
                                case textalign.Center:
                                    HFixLabel[i].TextAlign = VELRETORColumnHeader.tTextAlign.Center;
                                    break;
                                case textalign.Left:
                                default:
                                    HFixLabel[i].TextAlign = VELRETORColumnHeader.tTextAlign.Left;
                                    break;
                                case textalign.Right:
                                    HFixLabel[i].TextAlign = VELRETORColumnHeader.tTextAlign.Right;
                                    break;
                            }
                        }
                        else
                        {
                            switch (value)
                            {
                                case textalign.Center:
                                    VFixLabel[j].TextAlign = VELRETORColumnHeader.tTextAlign.Center;
                                    // Column 0 of a data row is the row header, which has no Label
                                    // entry, so only i > 0 touches a cell.
                                    if (i > 0)
                                        Label[i, j].TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
                                    break;
                                case textalign.Left:
                                default:
                                    VFixLabel[j].TextAlign = VELRETORColumnHeader.tTextAlign.Left;
                                    if (i > 0)
                                        Label[i, j].TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
                                    break;
                                case textalign.Right:
                                    VFixLabel[j].TextAlign = VELRETORColumnHeader.tTextAlign.Right;
                                    if (i > 0)
                                        Label[i, j].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
                                    break;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Each set raises EditingChangeEvent, even when the value is unchanged. While it is true,
        /// the arrow keys in the KeyDown handler stop moving the active cell.
        /// </summary>
        public bool Editing
        {
            get
            {
                return iEditing;
            }
            set
            {
                iEditing = value;
                EditingFire(value);
            }
        }
        private bool iEditing;
        /// <summary>
        /// Header slot 0 is the corner and VFixLabel starts at 1 because VFixLabel[0] is never
        /// created. Data cells start at (1,1).
        /// </summary>
        public void setFont(Font ujfont) 
        {
            for (int i = 0; i < iHLabelCount; i++) HFixLabel[i].Font = ujfont;
            for (int i = 1; i < iVLabelCount; i++) VFixLabel[i].Font = ujfont;
            for (int i = 1; i < iHLabelCount; i++)
                for (int j = 1; j < iVLabelCount; j++)
                    Label[i, j].Font = ujfont;
            // MoveControls still takes row height from the control's own Font through EditBox, not
            // from ujfont.
            MoveControls();
        }
        /// <summary>
        /// Number of rows that fit above the horizontal scroll bar strip. For example, a client
        /// height of 260, scrollsize 20 and LabelHeight 24 give 240 / 24 = 10.
        /// </summary>
        public int VLabelPCount
        {
            get
            {
                return (this.ClientRectangle.Height - scrollsize) / LabelHeight;
            }
        }

        /// <summary>
        /// Widens the corner header, then lets HFixLabelSet give the last column the leftover width
        /// and copy the corner width to every row header.
        /// </summary>
        public int VFixLabelWidth
        {
            set
            {
                HFixLabel[0].Width =value;
                HFixLabelSet(HFixLabel[0]);
            }
        }

       /// <summary>
       /// Repaints only on an actual change. Cells created later pick up iCellsColor in AddLabel.
       /// </summary>
       public Color CellsColor
        {
            set
            {
                if (iCellsColor != value)
                {
                    iCellsColor = value;
                    for (int i = 1; i < iHLabelCount; i++)
                    {
                        for (int j = 1; j < iVLabelCount; j++)
                        {
                            this.Label[i, j].BackColor = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies to the corner, the column headers and the row headers each time, with no change
        /// check. New headers take iFixCellColor in AddLabel.
        /// </summary>
        public Color FixCellColor
        {
            set
            {
                iFixCellColor = value;
                for (int i = 0; i < iHLabelCount; i++)
                {
                    HFixLabel[i].BackColor = value;
                }
                for (int i = 1; i < iVLabelCount; i++)
                {
                    VFixLabel[i].BackColor = value;
                }
               
            }
        }

        /// <summary>
        /// Takes logical positions, where 0 means a header. Positions outside the visible window
        /// are ignored silently, and commas become dots.
        /// </summary>
        public void SetLabelText(string text, int i, int j)
        {
            if ((text != null)&&(i<=this.HLabelCountMax)&&((i >= this.HLabelCountMin) || (i==0))&&(j<=this.VLabelCountMax)&&((j >= this.VLabelCountMin) || (j == 0)))
            {
                if (i >= this.HLabelCountMin && j >= this.VLabelCountMin && i <= this.HLabelCountMax && j <= this.VLabelCountMax)
                {
                    // A logical position becomes a slot as logical - Min + 1. With a scroll value
                    // of 3, HLabelCountMin is 4, so column 5 lands in slot 2.
                    Label[i - HLabelCountMin + 1, j - VLabelCountMin + 1].Text = text.Replace(',', '.');
                }
                else if (j == 0)
                {
                    if (i >= this.HLabelCountMin && i <= this.HLabelCountMax)
                    {
                        HFixLabel[i - HLabelCountMin + 1].Text = text.Replace(',', '.');
                    }
                    // (0,0) addresses the corner header above the row headers.
                    if (i == 0)
                    {
                        HFixLabel[0].Text = text.Replace(',', '.');
                    }
                }
                else if (j >= this.VLabelCountMin && j <= this.VLabelCountMax)
                {
                    VFixLabel[j - VLabelCountMin + 1].Text = text.Replace(',', '.');
                }
            }
        }

        /// <summary>
        /// Unlike SetLabelText, this throws for positions outside the visible window and leaves
        /// commas as they were. Logical 0 again selects a header.
        /// </summary>
        public string GetLabelText(int i, int j)
        {
            string text = "";
            if (i > HLabelCountMax)
            {
                throw new ApplicationException("Több, mint a maximum");
            }
            if (((i < HLabelCountMin) && (i != 0)))
            {
                throw new ApplicationException("Kevesebb, mint a minimum");
            }
            if (j > VLabelCountMax)
            {
                throw new ApplicationException("Több, mint a maximum");
            }
            if ((j < VLabelCountMin) && (j != 0))
            {
                throw new ApplicationException("Kevesebb, mint a minimum");
            }
            // Both indexes were range-checked above, so a nonzero pair is inside the visible data
            // window.
            if ((i != 0) && (j != 0))
            {
                text = Label[i - HLabelCountMin + 1, j - VLabelCountMin + 1].Text;
            }
            else if (j == 0)
            {
                // HLabelCountMin is at least 1, so for (0,0) this test fails and the corner text
                // comes back as the empty string.
                if ((i >= this.HLabelCountMin) && (i <= this.HLabelCountMax))
                {
                    text = HFixLabel[i - HLabelCountMin + 1].Text;
                }
            }
            else if ((j >= this.VLabelCountMin) && (j <= this.VLabelCountMax))
            {
                text = VFixLabel[j - VLabelCountMin + 1].Text;
            }
            return text;
        }

        /// <summary>
        /// Text of the active cell, read from its slot with HCount - scroll value. The active cell
        /// must lie within the visible window for the slot to be a created cell.
        /// </summary>
        public string EditString
        {
            get
            {
                int iHVScroll = 0;
                int iVVScroll = 0;
                if ((this.Hscroll != null) && (this.HScrollVisible))
                {
                    iHVScroll = this.Hscroll.Value;
                }
                if ((this.Vscroll != null) && (this.VScrollVisible))
                {
                    iVVScroll = this.Vscroll.Value;
                }
                
                return (Label[iHCount - iHVScroll, iVCount - iVVScroll].Text);
            }
        }
        /// <summary>
        /// The count includes the header row, so a value of 6 shows 5 data rows.
        /// </summary>
        public int VLabelCount
        {
            get
            {
                return iVLabelCount;
            }
            set
            {
                // Clamped to what fits before the range checks. A client height of 250 with
                // LabelHeight 24 turns a request of 30 into 10.
                if (value * LabelHeight > this.ClientRectangle.Height)
                    value = this.ClientRectangle.Height / LabelHeight;
                if (value > (iVLabelMax + 1))
                {
                    throw new ApplicationException("Több, mint a maximum");
                }
                else if (value < 1)
                {
                    throw new ApplicationException("Kevesebb, mint a minimum");
                }
                else
                {
                    // When the horizontal bar is showing, its strip is taken out of the usable
                    // height.
                    if ((this.Hscroll != null) && (this.HScrollVisible))
                        if ((value*LabelHeight)>(this.ClientRectangle.Height-scrollsize))
                            value = (this.ClientRectangle.Height-scrollsize)/LabelHeight;
                    // 20 is the size of the Label and header arrays, so no more rows can exist.
                    if (value > 20)
                        value = 20;
                    iVLabelCount = value;
                    MoveControls();
                }
            }
        }
        /// <summary>
        /// Logical number of data rows the table can scroll through. It may not drop below the
        /// visible row count.
        /// </summary>
        public int VLabelMax
        {
            get
            {
                return iVLabelMax;
            }
            set
            {
                if (value < 1)
                {
                    throw new ApplicationException("Kevesebb, mint a minimum");
                }
                else if (value < this.iVLabelCount)
                {
                    throw new ApplicationException("Kevesebb, mint a megjelenített");
                }
                else
                {
                    iVLabelMax = value;
                    MoveControls();
                }
            }
        }
        /// <summary>
        /// Same count semantics as VLabelCount, with column 0 being the header column.
        /// </summary>
        public int HLabelCount
        {
            get
            {
                return iHLabelCount;
            }
            set
            {
                // Caps the request at a quarter of the client height. For example, a height of 60
                // limits the count to 15 before the cap of 20.
                if (value * 4 > this.ClientRectangle.Height)
                    value = this.ClientRectangle.Height / 4;
                if (value > (iHLabelMax + 1))
                {
                    throw new ApplicationException("Több, mint a maximum");
                }
                else if (value < 1)
                {
                    throw new ApplicationException("Kevesebb, mint a minimum");
                }
                else
                {
                    if (value > 20)
                        value = 20;
                    iHLabelCount = value;
                    MoveControls();
                }
            }
        }

        /// <summary>
        /// Unlike VLabelMax, a value below the visible count shrinks iHLabelCount to match instead
        /// of throwing.
        /// </summary>
        public int HLabelMax
        {
            get
            {
                return iHLabelMax;
            }
            set
            {
                if (value < 1)
                {
                    throw new ApplicationException("Kevesebb, mint a minimum");
                }
                else
                {
                    if (value < this.iHLabelCount)
                    {
                        iHLabelCount = value;
                    }
                    iHLabelMax = value;
                    MoveControls();
                }
            }
        }
        /// <summary>
        /// Logical column of the active cell, kept between 1 and iHLabelMax. It does not move the
        /// scroll bar; CellaEdit and the Step methods do that.
        /// </summary>
        public int HCount
        {
            get
            {
                return iHCount;
            }
            set
            {
                if (value > this.iHLabelMax)
                {
                    throw new ApplicationException("Több, mint a maximum");
                }
                else if (value < 1)
                {
                    throw new ApplicationException("Kevesebb, mint a minimum");
                }
                else
                {
                    iHCount = value;
                }
            }
        }

        /// <summary>
        /// Logical row of the active cell, 1 to iVLabelMax. Setting it alone neither scrolls nor
        /// redraws borders.
        /// </summary>
        public int VCount
        {
            get
            {
                return iVCount;
            }
            set
            {
                if (value > this.iVLabelMax)
                {
                    throw new ApplicationException("Több, mint a maximum");
                }
                else if (value < 1)
                {
                    throw new ApplicationException("Kevesebb, mint a minimum");
                }
                else
                {
                    iVCount = value;
                }
            }
        }

        /// <summary>
        /// Last logical row shown. With a scroll value of 3 and iVLabelCount 6, rows 4 through 8
        /// are visible, so this returns 8.
        /// </summary>
        public int VLabelCountMax
        {
            get
            {
                int icountmax = 0;
                if ((Vscroll != null) && (VScrollVisible))
                {
                    icountmax = Vscroll.Value;
                }
                return (icountmax + iVLabelCount - 1);
            }
        }

        public int HLabelCountMax
        {
            get
            {
                int maxcount = 0;
                if ((Hscroll != null) && (HScrollVisible))
                {
                    maxcount = Hscroll.Value;
                }
                return (maxcount + iHLabelCount - 1);
            }
        }
        /// <summary>
        /// First logical data row shown: the scroll value plus one, or 1 when no vertical bar is
        /// visible.
        /// </summary>
        public int VLabelCountMin
        {
            get
            {
                int icountmin = 1;
                if ((Vscroll != null) && (VScrollVisible))
                {
                    icountmin = Vscroll.Value + 1;
                }
                return (icountmin);
            }
        }
        public int HLabelCountMin
        {
            get
            {
                int iCountMin = 1;
                if ((Hscroll != null) && (HScrollVisible))
                {
                    iCountMin = Hscroll.Value + 1;
                }
                return (iCountMin);
            }
        }
        /// <summary>
        /// Gates SetString, CellaEdit, double-click editing and type-to-edit. When false, SetString
        /// does not even hide the edit box.
        /// </summary>
        public bool Editable=true;
        /// <summary>
        /// Size at the last handled resize. MoveControls steps compare it with Size to decide
        /// whether to rebuild scroll bars and reposition labels.
        /// </summary>
        private Size ControlSize = new Size(0, 0);
        /// <summary>
        /// Thickness of both scroll bars, and the strip reserved for them in the width and height
        /// sums.
        /// </summary>
        private readonly int scrollsize = Config.SizeScroll;
        private Color iCellsColor= System.Drawing.SystemColors.Window;
        private Color iFixCellColor= System.Drawing.SystemColors.InactiveCaption;
        /// <summary>
        /// These start at 20, but the constructor overrides the counts with 2.
        /// </summary>
        private int iVLabelCount = 20;
        /// <summary>
        /// The iLast* values hold what the previous MoveControls pass used. The create and size
        /// steps act only on the difference from the current values.
        /// </summary>
        private int iLastVLabelCount =20;
        private int iLastVLabelMax =20;
        private int iVLabelMax =20;
        private int iHLabelCount =20;
        private int iLastHLabelCount =20;
        private int iLastHLabelMax =20;
        private int iHLabelMax =20;
        private int iHCount=1;
        private int iVCount=1;
        /// <summary>
        /// Public, 20 by 20, column then row, by slot. Row 0 and column 0 stay null because headers
        /// live in their own arrays.
        /// </summary>
        public VELRETORLabel[,] Label;
        /// <summary>
        /// Column headers. Slot 0 is the corner cell above the row headers.
        /// </summary>
        private VELRETORColumnHeader[] HFixLabel;
        /// <summary>
        /// Row headers from slot 1 on. Slot 0 is never filled.
        /// </summary>
        private VELRETORColumnHeader[] VFixLabel;
        private HScrollBar Hscroll=null;
        private VScrollBar Vscroll=null;
        /// <summary>
        /// Set while the user's column widths apply, so LabelWidthCalc and LabelSizeSet skip
        /// recomputing sizes. SetAllLastValue clears it at the end of a pass.
        /// </summary>
        private bool WidthChanged=false;
        /// <summary>
        /// Gap in pixels between neighbouring labels and at the edges. LabelWidthCalc derives it
        /// from the vertical spare space and reuses it horizontally.
        /// </summary>
        private int HShift=0;
        private int VShift=0;
        private int LastHShift=0;
        private int LastVShift=0;
        /// <summary>
        /// Header width captured on MouseDown, restored by HFixLabelSet when a drag would leave the
        /// last column too narrow.
        /// </summary>
        private int OriginalWidth = 10;
        /// <summary>
        /// Snapshot of the overlay text, selection and whether an edit is in progress, used to
        /// restore the overlay after scrolling moves it.
        /// </summary>
        private SEditBoxProp EditBoxProp;
        private NumericTextBox EditBox = new NumericTextBox();
        private int LabelWidth = 10;
        /// <summary>
        /// Overwritten by EditBox.Height in each MoveControls pass, so a row is exactly as tall as
        /// the edit overlay.
        /// </summary>
        private int LabelHeight = 10;
        private int LastLabelWidth = 10;
        private int LastLabelHeight = 10;
        /// <summary>
        /// Mirror the Visible state of the scroll bars. Scroll values count only while these flags
        /// are set.
        /// </summary>
        private bool HScrollVisible = false;
        private bool VScrollVisible = false;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds a minimal 2-by-2 grid: the corner, one column header, one row header and cell
        /// (1,1).
        /// </summary>
        public VELRETORTableControl()
        {
            InitializeComponent();
            // Set before AddLabel runs, because new labels copy the control's Font.
            Font = new Font(Config.FontNameForm, 12.0F, FontStyle.Bold);           
            EditBox.AllEnabled = true;
            this.Controls.Add(EditBox);
            EditBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyDown);
            EditBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyUp);
            // Fixed capacity of 20 by 20. The count setters cap at 20 to stay inside these arrays.
            Label = new VELRETORLabel[20, 20];
            HFixLabel = new VELRETORColumnHeader[20];
            VFixLabel = new VELRETORColumnHeader[20];
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 2; j++)
                    this.AddLabel(i, j);
            // Recording 2 as the "last" counts stops the first MoveControls from adding the same
            // labels again.
            this.iLastHLabelCount = 2;
            this.iLastVLabelCount = 2;
            this.iHLabelCount = 2;
            this.iVLabelCount = 2;

            EditBox.Visible = false;
            BorderReFresh();
            this.MoveControls();
        }

        /// <summary>
        /// Moves the active row up and wraps to iVLabelMax above row 1. Both scroll values are
        /// recalculated so the new row is in view.
        /// </summary>
        private void StepUp()
        {

            iVCount--;
            if (iVCount < 1)
            {
                iVCount = this.iVLabelMax;
            }
            HScrollValueCalc();
            VScrollValueCalc();
            BorderReFresh();
        }

        /// <summary>
        /// Moves the active row down and wraps from iVLabelMax back to row 1.
        /// </summary>
        private void StepDown()
        {
            iVCount++;
            if (iVCount > iVLabelMax)
            {
                iVCount = 1;
            }
            HScrollValueCalc();
            VScrollValueCalc();
            BorderReFresh();
        }


        /// <summary>
        /// Moves the active column left and wraps to iHLabelMax - 1. StepRight wraps at iHLabelMax,
        /// so the cycle runs from 1 to iHLabelMax - 1.
        /// </summary>
        private void StepLeft()
        {
            iHCount--;
            if (iHCount < 1)
            {
                iHCount = iHLabelMax - 1;
            }
            HScrollValueCalc();
            VScrollValueCalc();
            BorderReFresh();
        }

        private void StepRight()
        {
            iHCount++;
            if (iHCount >= iHLabelMax)
            {
                iHCount = 1;
            }
            HScrollValueCalc();
            VScrollValueCalc();
            BorderReFresh();
        }

        /// <summary>
        /// Scrolls the vertical bar by a wheel delta. Setting Value raises ValueChanged, which
        /// redraws borders and moves the edit overlay.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {

            if (Vscroll != null)
            {
                // A standard wheel notch of 120 becomes -3, scrolling up three rows; a delta of
                // -120 scrolls down three.
                Delta = Delta / -40;
                int val = Vscroll.Value + Delta;
                // Maximum - LargeChange + 1 is the highest value a WinForms scroll bar reaches by
                // user interaction, so that is the bottom limit here.
                if ((val >= Vscroll.Minimum) && (val < Vscroll.Maximum - Vscroll.LargeChange + 1))
                {
                    Vscroll.Value = Vscroll.Value + Delta;
                }
                else
                {
                    // Out of range: clamp to the top for negative targets, or else to the bottom.
                    if (val < 0)
                    {
                        Vscroll.Value = Vscroll.Minimum;
                    }
                    else
                    {
                        Vscroll.Value = Vscroll.Maximum - Vscroll.LargeChange + 1;
                    }

                }

            }
        }

        /// <summary>
        /// Relayout runs only when the size really changed and the grid has cell (1,1).
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (((ControlSize.Width != Width) || (ControlSize.Height != Height)))
            {
                if ((((Label != null) && (Label[1, 1] != null)) && ((Size != ControlSize))))
                {
                    MoveControls();
                    // ControlSize must be updated only after MoveControls, because its steps
                    // compare ControlSize with Size to decide whether to rebuild scroll bars and
                    // positions.
                    ControlSize = Size;
                }
                ControlSize = Size;
                base.OnResize(e);
            }
        }
        /// <summary>
        /// Hides the overlay without writing its text back to a cell.
        /// </summary>
        private void VELRETORTableControl_LostFocus(object sender, EventArgs e)
        {
            if (EditBox.Visible)
            {
                EditBox.Visible = false;
            }
        }




        /// <summary>
        /// Adds or removes whole rows by comparing iLastVLabelCount with iVLabelCount, across the
        /// current number of columns.
        /// </summary>
        private void VLabelCreate()
        {
            if (iLastVLabelCount != iVLabelCount)
            {
                if (iLastVLabelCount > iVLabelCount)
                {
                    // Removed labels leave Controls but stay in the arrays, so AddLabel reuses
                    // them with their text.
                    for (int i = 0; i < iHLabelCount; i++)
                        for (int j = iVLabelCount; j < iLastVLabelCount; j++)
                            this.RemoveLabel(i, j);
                }
                if (iLastVLabelCount < iVLabelCount)
                {
                    for (int i = 0; i < iHLabelCount; i++)
                        for (int j = iLastVLabelCount; j < iVLabelCount; j++)
                            this.AddLabel(i, j);
                }
            }
        }

        /// <summary>
        /// Chooses the array by slot: (0, j) is a row header and (i, 0) a column header.
        /// </summary>
        private void RemoveLabel(int i, int j)
        {
            if ((i != 0) && (j != 0))
            {
                this.Controls.Remove(Label[i, j]);
            }
            else if (j == 0)
            {
                this.Controls.Remove(HFixLabel[i]);
            }
            else
            {
                this.Controls.Remove(VFixLabel[j]);
            }
        }

        /// <summary>
        /// Rebuilt only when the column count, maximum or size changed. Shown only when there are
        /// more logical columns than visible ones.
        /// </summary>
        private void HScrollCreate()
        {
            if ((iLastHLabelCount != iHLabelCount) || (iLastHLabelMax != iHLabelMax) || (ControlSize != Size))
            {
                if ((iHLabelMax > 0) && (iHLabelCount > 0))
                    if (iHLabelMax > iHLabelCount)
                    {
                        if (Hscroll == null)
                        {
                            Hscroll = new HScrollBar();
                            Hscroll.ValueChanged+= new System.EventHandler(Hscroll_ValueChanged);
                            this.Controls.Add(Hscroll);
                        }
                        // Lies along the bottom edge and stops short of the vertical bar's strip.
                        Hscroll.Bounds = new System.Drawing.Rectangle(0, Height - scrollsize, Width - scrollsize, scrollsize);
                        Hscroll.Minimum = 0;
                        // With the default LargeChange of 10, the reachable value is Maximum - 9 =
                        // iHLabelMax - iHLabelCount. For example, max 30 and count 8 give values
                        // up to 22, and HLabelCountMax becomes 22 + 8 - 1 = 29.
                        Hscroll.Maximum = iHLabelMax - iHLabelCount + 9;
                        // Each rebuild scrolls back to the first column.
                        Hscroll.Value = 0;
                        Hscroll.Visible = true;
                        HScrollVisible = true;
                    }
                    else
                        if (Hscroll != null)
                        {
                            Hscroll.Visible = false;
                            HScrollVisible = false;
                        }
            }
        }
        /// <summary>
        /// Same pattern as HScrollCreate, but the bar is shown even when the maximum equals the
        /// visible count.
        /// </summary>
        private void VScrollCreate()
        {
            if ((iLastVLabelCount != iVLabelCount) || (iLastVLabelMax != iVLabelMax) || (ControlSize != Size))
            {
                if ((iVLabelMax > 0) && (iVLabelCount > 0))
                    if (iVLabelMax >= iVLabelCount)
                    {
                        if (Vscroll == null)
                        {
                            Vscroll = new VScrollBar();
                            this.Controls.Add(Vscroll);
                            Vscroll.ValueChanged += new System.EventHandler(Vscroll_ValueChanged);
                        }
                        Vscroll.Bounds = new System.Drawing.Rectangle(Width - scrollsize, 0, scrollsize, Height - scrollsize);
                        Vscroll.Minimum = 0;
                        // The +10 allows one more step than horizontally. For max 30 and count 8,
                        // values reach 23, so VLabelCountMax reaches 23 + 8 - 1 = 30.
                        Vscroll.Maximum = iVLabelMax - iVLabelCount + 10;
                        Vscroll.Value = 0;
                        Vscroll.Visible = true;
                        VScrollVisible = true;
                    }
                    else
                        if (Vscroll != null)
                        {
                            Vscroll.Visible = false;
                            VScrollVisible = false;
                        }
            }
        }
        /// <summary>
        /// Column counterpart of VLabelCreate. It runs after it, over the new row count, so rows
        /// and columns added in one pass are both covered.
        /// </summary>
        private void HLabelCreate()
        {
            if (iLastHLabelCount != iHLabelCount)
            {
                if (iLastHLabelCount > iHLabelCount)
                {
                    for (int i = 0; i < iVLabelCount; i++)
                        for (int j = iHLabelCount; j < iLastHLabelCount; j++)
                            this.RemoveLabel(j, i);
                }
                if (iLastHLabelCount < iHLabelCount)
                {
                    for (int i = 0; i < iVLabelCount; i++)
                        for (int j = iLastHLabelCount; j < iHLabelCount; j++)
                            this.AddLabel(j, i);
                }
            }
        }

        /// <summary>
        /// Spreads the spare height into equal gaps above, between and below rows, then uses the
        /// same gap to split the width into equal columns.
        /// </summary>
        private void LabelWidthCalc()
        {
            if (!WidthChanged)
            {
                if ((Vscroll != null) && (VScrollVisible))
                {
                    if ((Hscroll != null) && (HScrollVisible))
                    {
                        Hscroll.Size = new System.Drawing.Size(this.Width - scrollsize, scrollsize);
                        Vscroll.Size = new Size(scrollsize, this.Height - scrollsize);
                        // Example: with height 300, scrollsize 20, 5 rows and LabelHeight 24, the
                        // gap is (300 - 20 - 120) / 6 = 26.
                        VShift = (this.ClientRectangle.Height - scrollsize - iVLabelCount * LabelHeight) / (iVLabelCount + 1);
                    }
                    else
                    {
                        Vscroll.Size = new Size(scrollsize, this.Height);
                        VShift = (this.ClientRectangle.Height - iVLabelCount * LabelHeight) / (iVLabelCount + 1);
                    }
                    HShift = VShift;
                    // Example: with width 500, scrollsize 20, 4 columns and gap 26, each label is
                    // (500 - 20 - 130) / 4 = 87 wide.
                    LabelWidth = (this.ClientRectangle.Width - scrollsize - ((iHLabelCount + 1) * HShift)) / iHLabelCount;
                }
                else
                {
                    if ((Hscroll != null) && (HScrollVisible))
                    {
                        Hscroll.Size = new System.Drawing.Size(this.Width, scrollsize);
                        VShift = (this.ClientRectangle.Height - scrollsize - iVLabelCount * LabelHeight) / (iVLabelCount + 1);
                    }
                    else
                    {
                        VShift = (this.ClientRectangle.Height - iVLabelCount * LabelHeight) / (iVLabelCount + 1);
                    }
                    HShift = VShift;
                    LabelWidth = (this.ClientRectangle.Width - ((iHLabelCount + 1) * HShift)) / iHLabelCount;
                }
            }
        }

        /// <summary>
        /// Order matters. Rows and columns must exist before scroll bars are built, visibility must
        /// be known before widths are computed, sizes come before positions, and the Last* snapshot
        /// comes last so every step compares against the previous pass.
        /// </summary>
        private void MoveControls()
        {
            SuspendLayout();
            EditBox.Font = Font;
            // The font goes to EditBox first so its height, and thus the row height, follows the
            // current font.
            LabelHeight = EditBox.Height;
            VLabelCreate();
            HLabelCreate();
            VScrollCreate();
            HScrollCreate();
            LabelWidthCalc();
            LabelSizeSet();
            SetLabelsLocation();
            LabelReFresh();
            SetAllLastValue();
            ResumeLayout(false);
        }

        /// <summary>
        /// Marks the end of a layout pass. It also ends the manual-width mode started by a header
        /// drag.
        /// </summary>
        private void SetAllLastValue()
        {
            WidthChanged = false;
            iLastHLabelCount = iHLabelCount;
            iLastVLabelCount = iVLabelCount;
            LastLabelHeight = LabelHeight;
            LastLabelWidth = LabelWidth;
            iLastHLabelMax = iHLabelMax;
            iLastVLabelMax = iVLabelMax;
        }

        /// <summary>
        /// Resizes every label when the cell size changed, or only the newly added labels when just
        /// the counts grew. The overlay is resized whenever it sits exactly on a cell being
        /// resized.
        /// </summary>
        private void LabelSizeSet()
        {
            if (!WidthChanged)
            {
                if ((LastLabelHeight != LabelHeight) || (LastLabelWidth != LabelWidth))
                {
                    for (int i = 0; i < iHLabelCount; i++)
                        HFixLabel[i].Size = new Size(LabelWidth, LabelHeight);
                    for (int j = 1; j < iVLabelCount; j++)
                    {
                        VFixLabel[j].Size = new Size(LabelWidth, LabelHeight);
                        for (int i = 1; i < iHLabelCount; i++)
                        {
                            if (EditBox.Location == Label[i, j].Location)
                                EditBox.Size = new System.Drawing.Size(LabelWidth, LabelHeight);
                            Label[i, j].Size = new Size(LabelWidth, LabelHeight);
                        }
                    }
                }
                // Labels from earlier passes already have the right size here, so only the new
                // ones are touched.
                if ((iHLabelCount != iLastHLabelCount) || (iVLabelCount != iLastVLabelCount))
                {
                    if (iHLabelCount > iLastHLabelCount)
                    {
                        for (int i = iLastHLabelCount; i < iHLabelCount; i++)
                        {
                            HFixLabel[i].Size = new Size(LabelWidth, LabelHeight);
                            for (int j = 1; j < iVLabelCount; j++)
                            {
                                if (EditBox.Location == Label[i, j].Location)
                                    EditBox.Size = new System.Drawing.Size(LabelWidth, LabelHeight);
                                Label[i, j].Size = new Size(LabelWidth, LabelHeight);
                            }
                        }
                    }
                    if (iVLabelCount > iLastVLabelCount)
                        for (int j = iLastVLabelCount; j < iVLabelCount; j++)
                        {
                            VFixLabel[j].Size = new Size(LabelWidth, LabelHeight);
                            for (int i = 1; i < iHLabelCount; i++)
                            {
                                if (EditBox.Location == Label[i, j].Location)
                                    EditBox.Size = new System.Drawing.Size(HFixLabel[i].Width, LabelHeight);
                                // New rows copy each column header's width, so widths the user
                                // dragged are kept.
                                Label[i, j].Size = new Size(HFixLabel[i].Width, LabelHeight);
                            }
                        }
                }
            }
        }


        /// <summary>
        /// Forces an immediate repaint of every visible data cell.
        /// </summary>
        private void LabelReFresh()
        {
            for (int i = 1; i < iHLabelCount; i++)
            {
                for (int j = 1; j < iVLabelCount; j++)
                {
                    Label[i, j].Refresh();
                }
            }
        }
        /// <summary>
        /// Creates the control for a slot once, then only re-adds it to Controls, so text and
        /// settings survive being hidden.
        /// </summary>
        private void AddLabel(int i, int j)
        {
            if ((i != 0) && (j != 0))
            {
                if (Label[i, j] == null)
                {
                    Label[i, j] = new VELRETORLabel();
                    Label[i, j].Font = Font;
                    Label[i, j].BorderStyle = VELRETORLabel.tBorderStyle.Single;
                    // The "i;j" name holds array slots. SetActivCella parses it back.
                    Label[i, j].Name = i.ToString() + ';' + j.ToString();
                    Label[i, j].DoubleClick += new EventHandler(this.VELRETORTableControl_DoubleClick);
                    Label[i, j].Click += new EventHandler(this.VELRETORTableControl_Click);
                    Label[i, j].KeyDown += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyDown);
                    Label[i, j].KeyUp += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyUp);
                    Label[i, j].BackColor = iCellsColor;
                    Label[i, j].Text = "";
                    Label[i, j].TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
                    Label[i, j].VisibleAllText = false;
                    // Cell (1,1) takes tab index 0. The header GotFocus handlers also send focus
                    // there.
                    if ((i == 1) && (j == 1))
                        Label[1, 1].TabIndex = 0;
                }
                this.Controls.Add(Label[i, j]);
            }
            else if (j == 0)
            {
                if (HFixLabel[i] == null)
                {
                    HFixLabel[i] = new VELRETORColumnHeader();
                    HFixLabel[i].Font = Font;
                    HFixLabel[i].BackColor = iFixCellColor;
                    // This Left value is replaced by Center below, so new column headers start
                    // centred.
                    HFixLabel[i].TextAlign = VELRETORColumnHeader.tTextAlign.Left;                    
                    HFixLabel[i].Text = "";
                    // Mouse down and up on a column header drive column resizing through
                    // OriginalWidth and HFixLabelSet.
                    HFixLabel[i].MouseUp += new MouseEventHandler(this.VELRETORTableControl_MouseUp);
                    HFixLabel[i].MouseDown += new MouseEventHandler(this.VELRETORTableControl_MouseDown);
                    HFixLabel[i].KeyDown += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyDown);
                    HFixLabel[i].KeyUp += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyUp);
                    HFixLabel[i].TabStop = false;
                    HFixLabel[i].GotFocus += new System.EventHandler(this.VELRETORTableControl_GotFocus);
                    HFixLabel[i].TextAlign = VELRETORColumnHeader.tTextAlign.Center;
                }
                this.Controls.Add(HFixLabel[i]);
            }
            else
            {
                if (VFixLabel[j] == null)
                {
                    VFixLabel[j] = new VELRETORColumnHeader();
                    VFixLabel[j].Font = Font;
                    VFixLabel[j].BackColor = iFixCellColor;
                    VFixLabel[j].Text = "";
                    VFixLabel[j].KeyDown += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyDown);
                    VFixLabel[j].KeyUp += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyUp);
                    VFixLabel[j].TabStop = false;
                    VFixLabel[j].GotFocus += new System.EventHandler(this.VELRETORTableControl_GotFocus);
                    // Row headers get only MouseUp, which snaps their width back to the corner
                    // width.
                    VFixLabel[j].MouseUp += new MouseEventHandler(this.VELRETORTableControl2_MouseUp);
                }
                this.Controls.Add(VFixLabel[j]);
            }
        }

        /// <summary>
        /// Keeps every row header as wide as the corner header above them.
        /// </summary>
        private void VELRETORTableControl2_MouseUp(object sender, MouseEventArgs e)
        {
            VELRETORColumnHeader iCH = (VELRETORColumnHeader)sender;
            iCH.Width = HFixLabel[0].Width;
        }
        /// <summary>
        /// Commits any open edit, then makes the clicked cell active. SetString runs first because
        /// it writes to the cell that was active before the click.
        /// </summary>
        private void VELRETORTableControl_Click(object sender, EventArgs e)
        {
            SetString();
            this.SetActivCella(sender);
            // The sender is a cell here, so the control's own Click event is raised for outside
            // subscribers.
            if (this != sender)
            {
                base.OnClick(e);
            }


        }

        private void SetActivCella(object sender)
        {
            // This relies on the "i;j" Name format written in AddLabel, holding array slots. The
            // slot is converted back to a logical position with Min - 1. The sender must be a
            // VELRETORLabel.
            string[] iCors = ((VELRETORLabel)sender).Name.Split(';');
            int iX = System.Convert.ToInt32(iCors[0]);
            int iY = System.Convert.ToInt32(iCors[1]);
            iHCount = iX + HLabelCountMin-1;
            iVCount = iY + VLabelCountMin-1;
            BorderReFresh();
        }



        /// <summary>
        /// A header that receives focus passes it on to the first data cell.
        /// </summary>
        private void VELRETORTableControl_GotFocus(object sender, EventArgs e)
        {
            Label[1, 1].Focus();
        }

        /// <summary>
        /// Double-click opens the editor on the clicked cell, loaded with that cell's text. The
        /// Editing flag turns off arrow-key navigation.
        /// </summary>
        private void VELRETORTableControl_DoubleClick(object sender, EventArgs e)
        {
            if (Editable)
            {
                SetActivCella(sender);
                this.Editing = true;
                CellaEdit(true);
            }
        }

        /// <summary>
        /// Records the header width before a drag, so HFixLabelSet can restore it.
        /// </summary>
        private void VELRETORTableControl_MouseDown(object sender, MouseEventArgs e)
        {
            OriginalWidth = ((VELRETORColumnHeader)sender).Width;
        }

        /// <summary>
        /// Acts only when the header reports MoveMousePos. WidthChanged stops MoveControls from
        /// recomputing equal widths over the dragged one.
        /// </summary>
        private void VELRETORTableControl_MouseUp(object sender, MouseEventArgs e)
        {
            VELRETORColumnHeader iCH = (VELRETORColumnHeader)sender;
            if (iCH.MoveMousePos)
            {
                this.SuspendLayout();
                WidthChanged = true;
                this.HFixLabelSet(sender);
                this.ResumeLayout(false);
                this.Refresh();
            }
        }

        /// <summary>
        /// Keeps the total width fixed: the last column gets whatever is left after the other
        /// columns and the gaps.
        /// </summary>
        private void HFixLabelSet(object sender)
        {
            int count = 0;
            int newWidth = 0;
            for (int i = 0; i < (iHLabelCount - 1); i++)
            {
                count += HFixLabel[i].Width;
            }
            // Example: client width 500, 4 columns, gap 10 and earlier widths 80+100+120 give 500
            // - 50 - 300 = 150.
            newWidth = (ClientRectangle.Width) - ((iHLabelCount + 1) * HShift) - count;
            if ((Vscroll != null) && (VScrollVisible))
            {
                newWidth = ClientRectangle.Width - scrollsize - ((iHLabelCount + 1) * HShift) - count;
            }
            // A remainder of 2 or less is refused, and the dragged header goes back to the width
            // captured on MouseDown.
            if (newWidth > 2)
            {
                HFixLabel[iHLabelCount - 1].Width = newWidth;
                for (int i = 1; i < iVLabelCount; i++)
                {
                    VFixLabel[i].Width = HFixLabel[0].Width;
                }
                for (int i = 1; i < iHLabelCount; i++)
                {
                    for (int j = 1; j < iVLabelCount; j++)
                    {
                        Label[i, j].Width = HFixLabel[i].Width;
                        if (EditBox.Location == Label[i, j].Location)
                            EditBox.Width = HFixLabel[i].Width;
                    }
                }
                // A second pass with WidthChanged set only repositions labels. SetAllLastValue
                // then clears the flag.
                WidthChanged = true;
                MoveControls();
            }
            else
            {
                ((VELRETORColumnHeader)sender).Width = OriginalWidth;
            }
        }

        /// <summary>
        /// Repositions only when counts, gaps, manual widths or the control size changed since the
        /// last pass.
        /// </summary>
        private void SetLabelsLocation()
        {
            if ((iHLabelCount != iLastHLabelCount) || (iVLabelCount != iLastVLabelCount) || (HShift != LastHShift) || (VShift != LastVShift) || WidthChanged || (ControlSize != Size))
            {
                HFixLabel[0].Location = new Point(HShift, VShift);
                for (int i = 1; i < iHLabelCount; i++)
                    HFixLabel[i].Location = new Point(HFixLabel[i - 1].Location.X + HFixLabel[i - 1].Width + HShift, VShift);
                VFixLabel[1].Location = new Point(HShift, HFixLabel[0].Location.Y + HFixLabel[0].Height + VShift);
                for (int i = 2; i < iVLabelCount; i++)
                    VFixLabel[i].Location = new Point(HShift, VFixLabel[i - 1].Location.Y + VFixLabel[i - 1].Height + VShift);
                for (int i = 1; i < iVLabelCount; i++)
                    for (int j = 1; j < iHLabelCount; j++)
                    {
                        // The overlay is compared against the cell's old location before the cell
                        // moves, so it follows the cell it covers.
                        if (EditBox.Location == Label[j, i].Location)
                            EditBox.Location = new Point(HFixLabel[j].Location.X, VFixLabel[i].Location.Y);
                        Label[j, i].Location = new Point(HFixLabel[j].Location.X, VFixLabel[i].Location.Y);
                    }
            }
        }

        /// <summary>
        /// Overlays the edit box on the active cell. The scroll calls first bring the cell into
        /// view and return the offsets that turn logical positions into slots.
        /// </summary>
        public void CellaEdit(bool TextFromLabel)
        {
            if (Editable)
            {
                if (((iHCount <= iHLabelMax) && (iHCount > 0)) && ((iVCount <= iVLabelMax) && (iVCount > 0)))
                {

                    int iHVScroll = HScrollValueCalc();
                    int iVVScroll = VScrollValueCalc();

                    EditBox.Size = Label[iHCount - iHVScroll, iVCount - iVVScroll].Size;
                    EditBox.Location = Label[iHCount - iHVScroll, iVCount - iVVScroll].Location;
                    // When false, the box keeps its current text. KeyDown uses this to seed it
                    // with the typed character.
                    if (TextFromLabel)
                    {
                        EditBox.Text = Label[iHCount - iHVScroll, iVCount - iVVScroll].Text;
                        EditBoxProp.EditBoxText = EditBox.Text;
                        EditBoxProp.SelectionLength = EditBox.SelectionLength;
                        EditBoxProp.SelectionStart = EditBox.SelectionStart;
                    }
                    EditBox.Visible = true;
                    // The snapshot flag marks an edit in progress, which EditBoxMove uses to bring
                    // the box back after scrolling.
                    EditBoxProp.Visible = true;
                    // Named with slot coordinates in the same "i;j" form as the cells.
                    EditBox.Name = (iHCount - iHVScroll).ToString() + ';' + (iVCount - iVVScroll).ToString();
                    EditBox.BringToFront();
                    EditBox.Show();
                    EditBox.Focus();
                    if (TextFromLabel)
                    {
                        EditBox.SelectAll();
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the least amount needed to show the active row, then returns the scroll value,
        /// or 0 without a visible bar.
        /// </summary>
        private int VScrollValueCalc()
        {
            int iVValue = 0;
            if ((Vscroll != null) && (VScrollVisible))
            {
                // Example: with iVLabelCount 6 and value 0, rows 1–5 show. Row 8 sets the value to
                // 8 - 6 + 1 = 3, so rows 4–8 show.
                if (iVCount > (Vscroll.Value + iVLabelCount - 1))
                {
                    Vscroll.Value = iVCount - iVLabelCount + 1;
                }
                if (iVCount < (Vscroll.Value + 1))
                {
                    Vscroll.Value = iVCount - 1;
                }
                iVValue = Vscroll.Value;
            }
            return iVValue;
        }

        /// <summary>
        /// Horizontal twin of VScrollValueCalc, using iHCount and iHLabelCount.
        /// </summary>
        private int HScrollValueCalc()
        {
            int iHValue = 0;
            if ((Hscroll != null) && (HScrollVisible))
            {
                if (iHCount > (Hscroll.Value + iHLabelCount - 1))
                {
                    Hscroll.Value = iHCount - iHLabelCount + 1;
                }
                if (iHCount < (Hscroll.Value + 1))
                {
                    Hscroll.Value = iHCount - 1;
                }
                iHValue = Hscroll.Value;
            }
            return iHValue;
        }

        /// <summary>
        /// Ends an edit. Text goes into the active cell only when its slot is visible, with commas
        /// turned into dots. The box is then hidden and cleared whether or not it was open.
        /// </summary>
        private void SetString()
        {
            if (Editable)
            {
                int iHVScroll = 0;
                int iVVScroll = 0;
                if ((this.Hscroll != null) && (this.HScrollVisible))
                {
                    iHVScroll = this.Hscroll.Value;
                }
                if ((this.Vscroll != null) && (this.VScrollVisible))
                {
                    iVVScroll = this.Vscroll.Value;
                }
                // The strict < Count tests keep the slot inside the data cells, 1 to Count - 1.
                if (((0 < (iHCount - iHVScroll)) && ((iHCount - iHVScroll) < HLabelCount)) && ((0 < (iVCount - iVVScroll)) && ((iVCount - iVVScroll) < VLabelCount)) && (EditBox.Visible))
                {
                    Label[iHCount - iHVScroll, iVCount - iVVScroll].Text = EditBox.Text.Replace(',', '.');
                }
                if (EditBox.Visible)
                {
                    // The event fires whenever the box was open, even when the cell is scrolled
                    // out of view, and it carries the unconverted text.
                    CellaEditFire(iHCount, iVCount, EditBox.Text);

                }
                // Clearing the snapshot flag stops EditBoxMove from reopening the box after a
                // later scroll.
                EditBoxProp.Visible = false;
                EditBox.Visible = false;
                EditBox.Text = "";
            }
        }

        /// <summary>
        /// The bool argument carries the new value of Editing.
        /// </summary>
        public delegate void EditingEvent(object sender, System.EventArgs e, bool iEditing);
        private EditingEvent _EditingNewValue;
        /// <summary>
        /// Explicit accessors over a private delegate field, so the EditingFire method can invoke
        /// it.
        /// </summary>
        public event EditingEvent EditingChangeEvent
        {
            add
            {
                _EditingNewValue += value;
            }
            remove
            {
                _EditingNewValue -= value;
            }
        }
        private void EditingFire(bool iEditing)
        {
            if (_EditingNewValue != null)
            {
                // Passes this.Editing, which the setter has already updated, so handlers see the
                // new value.
                _EditingNewValue(this, new EventArgs(), this.Editing);
            }
        }
        public delegate void CellaEditEvent(object sender, System.EventArgs e, int CoordsX, int CoordsY, string CellaText);
        private CellaEditEvent _CellaEditNewValue;
        public event CellaEditEvent CellaEditEventValue
        {
            add
            {
                _CellaEditNewValue += value;
            }
            remove
            {
                _CellaEditNewValue -= value;
            }
        }
        private void CellaEditFire(int CoordX, int CoordY, string Text)
        {
            if (_CellaEditNewValue != null)
            {
                // Reports the active cell's logical position from HCount and VCount, not the
                // parameters.
                _CellaEditNewValue(this, new EventArgs(), this.HCount, this.VCount, Text);
            }
        }
        /// <summary>
        /// Called after each scroll. It keeps the overlay on the active cell's new slot, or hides
        /// it while that cell is out of view.
        /// </summary>
        private void EditBoxMove()
        {
            if (EditBox.Visible)
            {
                EditBoxProp.EditBoxText = EditBox.Text;
                EditBoxProp.SelectionLength = EditBox.SelectionLength;
                EditBoxProp.SelectionStart = EditBox.SelectionStart;
            }
            // The active cell is inside the visible window, so a slot exists for it.
            if ((((this.HCount >= this.HLabelCountMin) && (this.HCount <= this.HLabelCountMax)) && (this.VCount >= this.VLabelCountMin)) && (this.VCount <= this.VLabelCountMax))
            {
                int iHVScroll = 0;
                int iVVScroll = 0;
                if ((this.Hscroll != null) && (this.HScrollVisible))
                {
                    iHVScroll = this.Hscroll.Value;
                }
                if ((this.Vscroll != null) && (this.VScrollVisible))
                {
                    iVVScroll = this.Vscroll.Value;
                }
                // An edit was in progress, perhaps hidden by an earlier scroll, so the box is
                // shown again with its saved text and selection.
                if (EditBoxProp.Visible)
                {
                    EditBox.Visible = true;
                    EditBox.Text = EditBoxProp.EditBoxText;
                    EditBox.SelectionLength = EditBoxProp.SelectionLength;
                    EditBox.SelectionStart = EditBoxProp.SelectionStart;
                }
                if (EditBox.Visible)
                {
                    EditBox.Location = Label[this.iHCount - iHVScroll, this.iVCount - iVVScroll].Location;
                    EditBox.Text = EditBoxProp.EditBoxText;
                    EditBox.Focus();
                    EditBox.SelectionLength = EditBoxProp.SelectionLength;
                    EditBox.SelectionStart = EditBoxProp.SelectionStart;
                }
            }
            else
            {
                // Only the box is hidden. The snapshot keeps Visible set, so scrolling back
                // restores the edit.
                EditBox.Visible = false;
            }

        }

        public delegate void VScrollEvent(object sender, EventArgs e);
        private VScrollEvent _VNewValue;
        public event VScrollEvent VScrollEventValue
        {
            add
            {
                _VNewValue += value;
            }
            remove
            {
                _VNewValue -= value;
            }
        }
        /// <summary>
        /// Raised after the control has updated borders and the overlay for the new vertical
        /// position.
        /// </summary>
        private void VScrollFire()
        {
            if (_VNewValue != null)
            {
                _VNewValue(this, new EventArgs());
            }
        }
        /// <summary>
        /// Order: redraw the active border, move the overlay, then tell subscribers.
        /// </summary>
        private void Vscroll_ValueChanged(System.Object sender, System.EventArgs e)
        {
            BorderReFresh();
            EditBoxMove();
            VScrollFire();
        }
        public delegate void HScrollEvent(object sender, EventArgs e);
        private HScrollEvent _HNewValue;
        public event HScrollEvent HScrollEventValue
        {
            add
            {
                _HNewValue += value;
            }
            remove
            {
                _HNewValue -= value;
            }
        }
        private void HScrollFire()
        {
            if (_HNewValue != null)
            {
                _HNewValue(this, new EventArgs());
            }
        }

        /// <summary>
        /// Same sequence as Vscroll_ValueChanged for the horizontal bar.
        /// </summary>
        private void Hscroll_ValueChanged(System.Object sender, System.EventArgs e)
        {
            BorderReFresh();
            EditBoxMove();
            HScrollFire();
        }
        /// <summary>
        /// Handles Return and Escape only for events raised on the control itself. Events from
        /// cells, headers and the edit box are passed on through base.OnKeyUp.
        /// </summary>
        private void VELRETORTableControl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.None)
            {
                if (this != sender)
                {
                    base.OnKeyUp(e);
                    return;
                }
                // Return commits the edit and moves one column right.
                if (e.KeyCode == Keys.Return)
                {
                    this.SetString();
                    StepRight();
                }
                // Escape hides the box without writing its text to the cell.
                if (e.KeyCode == Keys.Escape)
                {
                    EditBox.Visible = false;
                }
            }
        }
        /// <summary>
        /// Keys from child controls go to base.OnKeyDown. Keys on the control itself update the
        /// snapshot, move the active cell with the arrows, and start type-to-edit.
        /// </summary>
        private void VELRETORTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (this != sender)
            {
                base.OnKeyDown(e);
            }
            else
            {
                // The overlay state is saved before any move, so EditBoxMove can restore it if a
                // step scrolls.
                EditBoxProp.EditBoxText = EditBox.Text;
                EditBoxProp.SelectionLength = EditBox.SelectionLength;
                EditBoxProp.SelectionStart = EditBox.SelectionStart;
                // The arrows navigate only while Editing is false. Each move commits the open edit
                // first.
                if (((e.KeyCode == Keys.Right) && (!iEditing)) && (e.KeyCode != Keys.Modifiers))
                {
                    SetString();
                    StepRight();
                }
                if ((e.KeyCode == Keys.Left) && (!iEditing))
                {
                    SetString();
                    StepLeft();
                }
                if ((e.KeyCode == Keys.Down) && (!iEditing))
                {
                    SetString();
                    StepDown();
                }
                if ((e.KeyCode == Keys.Up) && (!iEditing))
                {
                    SetString();
                    StepUp();
                }
                // If the box is empty and the key maps to a non-empty string, an edit opens
                // without loading the cell text. It starts with that string and the caret at the
                // end.
                string s = KeyCode.StringFromKeyCode(e, false);
                if (EditBox.Text == "")
                {
                    if ((Editable) && (s != ""))
                    {
                        CellaEdit(false);
                        EditBox.Text = s;
                        EditBox.SelectionLength = 0;
                        EditBox.SelectionStart = EditBox.Text.Length;
                        EditBoxProp.EditBoxText = EditBox.Text;
                        EditBoxProp.SelectionLength = EditBox.SelectionLength;
                        EditBoxProp.SelectionStart = EditBox.SelectionStart;
                    }
                }
            }
        }
        /// <summary>
        /// Gives the active cell's slot a raised border and every other visible cell a single
        /// border. If the active cell is scrolled out, none is raised.
        /// </summary>
        private void BorderReFresh()
        {
            for (int i = 1; i < HLabelCount; i++)
            {
                for (int j = 1; j < VLabelCount; j++)
                {
                    if (i == HCount - HLabelCountMin + 1 && j == VCount - VLabelCountMin + 1)
                    {
                        Label[i, j].BorderStyle = VELRETORLabel.tBorderStyle.Raised;
                    }
                    else
                    {
                        Label[i, j].BorderStyle = VELRETORLabel.tBorderStyle.Single;
                    }
                    // Each cell is asked for focus in turn, so the last slot visited gets the
                    // final request.
                    Label[i, j].Focus();
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing. The base class handles the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the control's own key events, which are the sender == this cases in the key
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VELRETORTableControl";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.VELRETORTableControl_KeyUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A value type held in a field, so assigning to its members changes the stored snapshot in
        /// place.
        /// </summary>
        struct SEditBoxProp
        {
           public string EditBoxText;
           public int SelectionStart;
           public int SelectionLength;
           public bool Visible;
        }
    }
}
