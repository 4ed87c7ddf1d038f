/*
 * Turns a WinForms ListView into a fixed-height, owner-drawn list. The creation style adds the
 * owner-draw-fixed flag, so Windows sends the reflected measure and draw messages that WndProc
 * handles after the base control has processed them. The measure message writes RowHeight into the
 * row-height slot. The draw message paints each row and its cells itself, drawing a tick instead
 * of text in columns whose Tag is set. Headers either use the stock drawing or, when
 * OwnerDrawColumn is on, get per-column colours, centred images or white 10 pt text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace TelmeDor
{
    /// <summary>
    /// ListView with better rendering support
    /// </summary>
    public class ListViewEx : ListView
    {
        /// <summary>
        /// This window style bit is ORed in by CreateParams; its value matches the Win32 list-view
        /// owner-draw-fixed style, which makes the control ask for item height and item drawing
        /// through the messages handled in WndProc.
        /// </summary>
        public enum ListViewDefaults
        {
            LVS_OWNERDRAWFIXED = 1024
        }

        /// <summary>
        /// Row height in pixels, read only when a measure message arrives in WndProc, so changing
        /// it affects rows only once a later measure message reads it.
        /// </summary>
        private int ms32_RowHeight = 32;
        private bool mb_Measured = false;
        bool bOwnerDrawColumn = false;

        /// <summary>
        /// Index into ColumnsBackColorList used as the header colour for any column past the end of
        /// that list; -1 turns this fallback off.
        /// </summary>
        public int ColumnsBackColorSameIndex = -1;
        /// <summary>
        /// Per-column header background colours, indexed by column; when null, each header keeps
        /// its own BackColor.
        /// </summary>
        public List<Color> ColumnsBackColorList;

        /// <summary>
        /// Write-only switch between the stock header drawing and the custom colours, images and
        /// white text in OnDrawColumnHeader.
        /// </summary>
        public bool OwnerDrawColumn
        {
            set { bOwnerDrawColumn = value; }
        }

        /// <summary>
        /// Sets the height of the ListView rows in Details view in pixels.
        /// </summary>
        [
        Category("Appearance"),
        Description("Sets the height of the ListView rows in Details view in pixels.")
        ]
        public int RowHeight
        {
            set
            {
                ms32_RowHeight = value;
            }
            get { return ms32_RowHeight; }
        }

        public ListViewEx()
        {
            InitializeComponent();

            // OwnerDraw makes WinForms raise the header draw events handled below, and double
            // buffering with all painting done in WM_PAINT reduces flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Now we go & tell the ListView that we'll handle painting
            OwnerDraw = true;
        }

        # region Overrides

        protected override CreateParams CreateParams
        {
            get
            {
                // Keeps every style the base ListView asks for and only ORs in the
                // owner-draw-fixed bit, so the flag is present whenever the window handle is
                // created.
                CreateParams def_CreateParams = base.CreateParams;
                def_CreateParams.Style = def_CreateParams.Style | (int)ListViewDefaults.LVS_OWNERDRAWFIXED;
                return def_CreateParams;
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);

            if (bOwnerDrawColumn)
            {
                // A column of zero width gets nothing drawn.
                if (e.Bounds.Width > 0)
                {
                    Color k_BackColor = e.BackColor;
                    // The header colour is this column's entry in the list if there is one, else
                    // the shared fallback entry, else the header's own colour. Example: with three
                    // colours, ColumnsBackColorSameIndex 0 and column 4, the header gets list[0];
                    // with the index at -1 it stays e.BackColor.
                    if (ColumnsBackColorList != null)
                    {
                        if (ColumnsBackColorList.Count > e.ColumnIndex)
                            k_BackColor = ColumnsBackColorList[e.ColumnIndex];
                        else if (ColumnsBackColorSameIndex > -1 && ColumnsBackColorList.Count > ColumnsBackColorSameIndex)
                            k_BackColor = ColumnsBackColorList[ColumnsBackColorSameIndex];
                    }

                    using (SolidBrush k_BackBrush = new SolidBrush(k_BackColor))
                    {
                        // The fill starts one pixel in from the left edge, leaving the leftmost
                        // pixel column of each header unpainted.
                        Rectangle k_BackRect = e.Bounds;
                        k_BackRect.X += 1;
                        k_BackRect.Width -= 1;
                        e.Graphics.FillRectangle(k_BackBrush, k_BackRect);
                    }

                    // A header with an image shows only the image, centred, and no text. The
                    // offsets use integer division: a 100x24 header with a 16x16 image puts the
                    // image 42 px from the left and 4 px down.
                    if (e.Header.ImageIndex >= 0)
                    {
                        float xpos = e.Bounds.Left;
                        float ypos = e.Bounds.Top;
                        xpos += (e.Bounds.Width - e.Header.ImageList.ImageSize.Width) / 2;
                        ypos += (e.Bounds.Height - e.Header.ImageList.ImageSize.Height) / 2;
                        e.Graphics.DrawImage(e.Header.ImageList.Images[e.Header.ImageIndex], xpos, ypos);
                        return;
                    }

                    using (new SolidBrush(e.ForeColor))
                    {
                        Rectangle k_Rect = e.Bounds;
                        // Text stays on one line, is vertically centred and clipped with an
                        // ellipsis, and '&' is shown literally instead of as a mnemonic.
                        TextFormatFlags flags = TextFormatFlags.EndEllipsis |
                                                TextFormatFlags.NoPrefix |
                                                TextFormatFlags.SingleLine |
                                                TextFormatFlags.VerticalCenter;
                        if (Columns != null && Columns.Count > e.ColumnIndex)
                        {
                            HorizontalAlignment align = Columns[e.ColumnIndex].TextAlign;
                            if (align == HorizontalAlignment.Right)
                                flags |= TextFormatFlags.Right;
                            else if (align == HorizontalAlignment.Center)
                                flags |= TextFormatFlags.HorizontalCenter;
                        }
                        // Column 0 always gets the horizontal-centre flag, on top of whatever its
                        // column alignment asked for.
                        if (e.ColumnIndex == 0)
                            flags |= TextFormatFlags.HorizontalCenter;
                        // Column 1's text box is moved 10 px right and made 5 px narrower.
                        if (e.ColumnIndex == 1)
                        {
                            k_Rect.X = k_Rect.X + 10;
                            k_Rect.Width = k_Rect.Width - 5;
                        }

                        // A header font that is not already 10 pt is replaced by a 10 pt font of
                        // the same face and style.
                        Font k_Font = e.Font;
                        if (k_Font.Size != 10.0f) k_Font = new Font(k_Font.Name, 10.0f, k_Font.Style);

                        // Header text is always drawn in white, whatever e.ForeColor is.
                        TextRenderer.DrawText(e.Graphics, e.Header.Text, k_Font, k_Rect, Color.White, flags);
                    }
                }
            }
            else
            {
                // With OwnerDrawColumn off, the header falls back to the default background and
                // text drawing.
                e.DrawBackground();
                e.DrawText();
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
        }

        protected override void OnNotifyMessage(Message m)
        {
            base.OnNotifyMessage(m);
        }

        /// <summary>
        /// Draws the owner-drawn rows and sets the row height when the items are measured.
        /// </summary>
        /// <param name="k_Msg"></param>
        protected override void WndProc(ref System.Windows.Forms.Message k_Msg)
        {
            // The base handler runs first, so the cases below paint over its output or overwrite
            // the message result afterwards.
            base.WndProc(ref k_Msg);

            switch (k_Msg.Msg)
            {
                // Draw message for one row: lParam points to a DRAWITEMSTRUCT whose itemID is the
                // row index and whose hDC is the surface to paint on.
                case 0x202B:  // reflected WM_DRAWITEM
                    {
                        DRAWITEMSTRUCT k_Draw = (DRAWITEMSTRUCT)k_Msg.GetLParam(typeof(DRAWITEMSTRUCT));

                        using (Graphics k_Grx = Graphics.FromHdc(k_Draw.hDC))
                        {
                            ListViewItem k_Row = Items[k_Draw.itemID];
                            // The row background is the item's colour, or the highlight colour
                            // when selected; a disabled list uses the control colour, and that
                            // check wins over selection.
                            Color k_BackColor = k_Row.BackColor;
                            if (k_Row.Selected) k_BackColor = SystemColors.Highlight;
                            if (!Enabled) k_BackColor = SystemColors.Control;

                            using (SolidBrush k_BackBrush1 = new SolidBrush(k_BackColor))
                            {
                                k_Grx.FillRectangle(k_BackBrush1, k_Row.Bounds);
                            }

                            // A single 5 px pen draws the ticks in Tag columns. Its colour
                            // switches to the highlight-text or control-text colour for selected
                            // or disabled rows and keeps that colour for the rest of the row.
                            using(Pen mypen=new Pen(System.Drawing.Color.FromArgb(91,115,143)))
                            {
                                mypen.Width = 5.0f;
                                // DrawItemSelection
                                // we need to iterate through the items to get SubItem Bounds
                                for (int i = 0; i < k_Row.SubItems.Count; i++)
                                {
                                    ListViewItem.ListViewSubItem k_SubItem = k_Row.SubItems[i];

                                    // We use the row bounds for column 0 because SubItem Bounds gives us back siginificantly
                                    // less width for column 0. 
                                    // So we pretend the row bounds are the column 0 bounds.
                                    Rectangle k_Rect = i > 0 ? k_SubItem.Bounds : k_Row.GetBounds(ItemBoundsPortion.Label);

                                    // when we are selecting the column 1 or n we will get a bogus left part of the rect for column 0
                                    // we can run around this corner case by setting the width of the bounds rect to the left pos  of
                                    // column 1                    
                                    if (i == 0 && k_Row.SubItems.Count > 1)
                                    {
                                        // Example: column 0 starting at x=0 and column 1 at x=120
                                        // gives a cell from 0 to 120; if column 1 has zero width,
                                        // the label bounds are kept.
                                        if (k_Row.SubItems[1].Bounds.Width > 0)
                                        {
                                            k_Rect.X = k_SubItem.Bounds.Left;
                                            k_Rect.Width = k_Row.SubItems[1].Bounds.Left;
                                        }
                                    }

                                    if (k_Rect.Width > 0)
                                    {
                                        // A cell gets its own fill only in an enabled, unselected
                                        // row, and only when its colour differs from the row
                                        // colour just painted.
                                        if (!k_Row.Selected 
                                            && Enabled
                                            && k_BackColor != k_SubItem.BackColor)
                                        {
                                            using (SolidBrush k_BkSubItemBrush = new SolidBrush(k_SubItem.BackColor))
                                            {
                                                k_Grx.FillRectangle(k_BkSubItemBrush, k_Rect);
                                            }
                                        }

                                        // The sub-item's Font property itself is replaced, so the
                                        // 10 pt size stays on the item after this paint.
                                        if (k_SubItem.Font.Size != 10.0f) k_SubItem.Font = new Font(k_SubItem.Font.Name, 10.0f, k_SubItem.Font.Style);
                                        // when an item is selected, draw the foreground using
                                        // selection colors
                                        Color foregroundColor = k_SubItem.ForeColor;
                                        if (k_Row.Selected)
                                        {
                                            foregroundColor = System.Drawing.SystemColors.HighlightText;
                                            mypen.Color = System.Drawing.SystemColors.HighlightText;
                                        }
                                        if (!Enabled)
                                        {
                                            foregroundColor = System.Drawing.SystemColors.ControlText;
                                            mypen.Color = System.Drawing.SystemColors.ControlText;
                                        }

                                        TextFormatFlags flags = TextFormatFlags.EndEllipsis |
                                                                TextFormatFlags.NoPrefix |
                                                                TextFormatFlags.SingleLine |
                                                                TextFormatFlags.VerticalCenter;
                                        if (Columns != null
                                            && Columns.Count > i)
                                        {
                                            HorizontalAlignment align = Columns[i].TextAlign;
                                            if (align == HorizontalAlignment.Right)
                                                flags |= TextFormatFlags.Right;
                                            else if (align == HorizontalAlignment.Center)
                                                flags |= TextFormatFlags.HorizontalCenter;
                                        }
                                        if (i == 0)
                                            flags |= TextFormatFlags.HorizontalCenter;
                                        if (i == 1)
                                        {
                                            k_Rect.X = k_Rect.X + 10;
                                            k_Rect.Width = k_Rect.Width - 5;
                                        }

                                        // Cells with no matching ColumnHeader draw nothing. A
                                        // column with any Tag is a tick column, drawing a tick
                                        // only when the text is exactly "1"; every other column
                                        // draws its text.
                                        if(Columns != null && Columns.Count > i)
                                        {
                                            if (Columns[i].Tag != null)
                                            {
                                                if (k_SubItem.Text == "1")
                                                {
                                                    // Traced for a cell at left 100, width 40, top 0,
                                                    // height 32: xpos 111 and ypos 16 give a first
                                                    // stroke from 111,16 to 118,23 and a second from
                                                    // 116,23 to 129,10.
                                                    int xpos = k_Rect.Left + (k_Rect.Width / 2) - 9;
                                                    int ypos = k_Rect.Top + (k_Rect.Height / 2);

                                                    k_Grx.DrawLine(mypen, xpos, ypos, xpos + 6 + 1, ypos + 6 + 1);
                                                    k_Grx.DrawLine(mypen, xpos + 5, ypos + 7, xpos + 6 + 12, ypos + 6 - 12);
                                                }
                                            }
                                            else
                                            {
                                                TextRenderer.DrawText(k_Grx, k_SubItem.Text, k_SubItem.Font, k_Rect, foregroundColor, flags);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    }
                case 0x18: // WM_SHOWWINDOW
                    {
                        break;
                    }
                case 0x202C: // reflected WM_MEASUREITEM
                    {
                        mb_Measured = true;
                        // itemHeight of the MEASUREITEMSTRUCT sets the height of the rows
                        Marshal.WriteInt32(k_Msg.LParam + 16, ms32_RowHeight);
                        // A non-zero result tells Windows the measure message was handled, so the
                        // itemHeight written above is kept.
                        k_Msg.Result = (IntPtr)1;
                        break;
                    }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sequential layout mirrors the Win32 DRAWITEMSTRUCT so GetLParam can marshal it. The four
        /// rc fields stand in for the inline RECT; reordering or resizing any field would shift hDC
        /// and break the cast.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DRAWITEMSTRUCT
        {
            public int ctlType;
            public int ctlID;
            public int itemID;
            public int itemAction;
            public int itemState;
            public IntPtr hWndItem;
            public IntPtr hDC;
            public int rcLeft;
            public int rcTop;
            public int rcRight;
            public int rcBottom;
            public IntPtr itemData;
        }

        #endregion

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
