/*
 * Keeps VELRETORListViewItem rows in controlList. Every Add, Insert, Remove and Clear ends with
 * ReCalculateItems, which re-places all rows and writes each row's index into the item and its
 * sub-items. Each row's Click and GotFocus are recorded in previousSelectedItem and raised again
 * as this control's own events. A row's refresh event is recorded in previousRefreshItem and
 * raised again through RefreshEventValue with this control as sender. Because controlList is
 * public and untyped, code that edits it directly must keep only VELRETORListViewItem entries and
 * then call ReCalculateItems.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Stacks VELRETORListViewItem rows top to bottom with no gap and sizes itself to them.
    /// controlList sets the row order and the positions; Controls only holds the child controls.
    /// </summary>
    public class VELRETORListViewSub : System.Windows.Forms.UserControl
    {

        #region variables
        #region public variables
        /// <summary>
        /// Entries are cast to VELRETORListViewItem throughout, so any other type throws
        /// InvalidCastException.
        /// </summary>
        public ArrayList controlList;
        #endregion public variables
        #region private variables
        /// <summary>
        /// Set by a row's Click or GotFocus. Remove and Clear leave it unchanged.
        /// </summary>
        private VELRETORListViewItem previousSelectedItem;
        /// <summary>
        /// Set just before RefreshEventValue fires, so subscribers read the triggering row from
        /// here.
        /// </summary>
        private VELRETORListViewItem previousRefreshItem;
        private int oldWidth;
        private int oldHeight;
        private bool itemFrameVisible = true;
        private bool bSelectedVisible = true;
        
        #endregion private variables
        #endregion variables

        #region public methods
        public VELRETORListViewItem PreviousSelectItem()
        {
            return previousSelectedItem;
        }
        public VELRETORListViewItem PreviousRefreshItem()
        {
            return previousRefreshItem;
        }
        /// <summary>
        /// Event handlers are attached, the frame flag is copied, and the row goes into Controls
        /// and then controlList. The return value is the new row's index, which is the count before
        /// the add. Adding the same item twice attaches its handlers twice.
        /// </summary>
        public int Add(VELRETORListViewItem value)
        {

            PrepareItemToAdd(value);
            value.ItemFrameVisible = itemFrameVisible;
            this.Controls.Add(value);
            int i = controlList.Add(value);
            ReCalculateItems();
            return i;
        }
        public int Count
        {
            get
            {
                return controlList.Count;
            }
        }
        /// <summary>
        /// Every slot of the target array must already hold a VELRETORListViewItem, so an array of
        /// nulls throws. Controls and then controlList are copied to the same index, so the
        /// controlList order is what remains.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (!(array.GetValue(i) is VELRETORListViewItem))
                {
                    throw new Exception("Only VELRETORListViewItem class is expected");
                }
            }
            this.Controls.CopyTo(array, index);
            controlList.CopyTo(array, index);
        }
        public int IndexOf(VELRETORListViewItem value)
        {
            return controlList.IndexOf(value);
        }
        public void Clear()
        {
            controlList.Clear();
            this.Controls.Clear();
            ReCalculateItems();
        }

        /// <summary>
        /// The index must be between 0 and Count for ArrayList.Insert. Rows from that index on
        /// shift down by one and get new iRow values.
        /// </summary>
        public void Insert(int index, VELRETORListViewItem value)
        {
            PrepareItemToAdd(value);
            value.ItemFrameVisible = itemFrameVisible;
            this.Controls.Add(value);
            controlList.Insert(index, value);
            ReCalculateItems();
        }
        public VELRETORListViewItem this[int index]
        {
            get
            {
                return (VELRETORListViewItem)controlList[index];
            }
            // Only the list entry is replaced. Controls, the event handlers and positions stay as
            // they were until ReCalculateItems runs.
            set
            {
                controlList[index] = value;
            }
        }
        public void RemoveAt(int index)
        {
            this.Remove((VELRETORListViewItem)controlList[index]);
        }
        public void Remove(VELRETORListViewItem value)
        {
            controlList.Remove(value);
            this.Controls.Remove(value);
            ReCalculateItems();
        }
        /// <summary>
        /// The index is a sub-item (column) index, not a row. Rows with too few sub-items are
        /// skipped, and a null font keeps each cell's font. Rows are not re-stacked here.
        /// </summary>
        public void ReSizeItems(int index, Size newSize, Font newFont)
        {//1. cell size change
            VELRETORListViewItem lvItem;
            for (int i = 0; i < controlList.Count; i++)
            {
                lvItem = (VELRETORListViewItem)controlList[i];
                if (lvItem.SubItems != null && lvItem.SubItems.Count > index)
                {
                    lvItem.SubItems[index].Size = newSize;
                    if (newFont != null) lvItem.SubItems[index].Font = newFont;
                }
            }
        }
        /// <summary>
        /// Rows must be placed in list order, because GetItemLocation reads the previous row's
        /// Location, which was set in this same pass. Example: heights 20, 25 and 30 give Y
        /// positions 0, 20 and 45, and a total height of 75. Every row's SubItems must be non-null
        /// here.
        /// </summary>
        public void ReCalculateItems()
        {
            this.SuspendLayout();
            VELRETORListViewItem lvItem;
            for (int i = 0; i < controlList.Count; i++)
            {
                lvItem = (VELRETORListViewItem)controlList[i];
                lvItem.Location = GetItemLocation(i);
                lvItem.iRow = i;
                for (int j = 0; j < lvItem.SubItems.Count; j++)
                {
                    lvItem.SubItems[j].iRow = i;
                }
            }
            AdjustHeight();
            AdjustWidth();
            this.ResumeLayout();
        }
        /// <summary>
        /// An empty list shrinks to 50 wide. Otherwise the control takes the width of row 0.
        /// </summary>
        private void AdjustWidth()
        {
            if (Count == 0)
            {
                this.Width = 50;
                return;
            }
            int w = 20;
            w = this.WidthToShowAll;
            if (this.Width != w) this.Width = w;
        }
        /// <summary>
        /// An empty list shrinks to 20 high, which matches the 50x20 size set in
        /// InitializeComponent.
        /// </summary>
        private void AdjustHeight()
        {
            if (Count == 0)
            {
                this.Height = 20;
                return;
            }
            int h = 20;
            h = this.HeightToShowAll;
            if (this.Height != h) this.Height = h;
        }
        /// <summary>
        /// The bottom edge of the last row. It needs at least one row, which AdjustHeight checks
        /// first.
        /// </summary>
        public int HeightToShowAll
        {
            get
            {
                return GetItemLocation(controlList.Count - 1).Y + this[controlList.Count - 1].Height;
            }
        }
        /// <summary>
        /// Only row 0 is measured, so a wider later row does not widen the control here.
        /// </summary>
        public int WidthToShowAll
        {
            get
            {
                return this[0].Width;
            }
        }
        private Point GetItemLocation(int index)
        {
            // X is always 0. Row 0 sits at the top, and each later row starts at the previous
            // row's bottom edge.
            Point p = new Point(0, 0);
            if (index != 0)
            {
                p.Y = this[index - 1].Location.Y;
                p.Y = p.Y + this[index - 1].Size.Height;
            }
            return p;
        }
        public bool ItemFrameVisible
        {
            get
            {
                return itemFrameVisible;
            }
            // The flag is stored so that rows added later through Add or Insert get it too, and it
            // is pushed to the current rows.
            set
            {
                itemFrameVisible = value;
                for (int i = 0; i < controlList.Count; i++)
                {
                    ((VELRETORListViewItem)controlList[i]).ItemFrameVisible = value;
                }
                this.Invalidate();
            }
        }
        public bool ItemSelectedVisible
        {
            get
            {
                return bSelectedVisible;
            }
            // Add and Insert copy only the frame flag, so this value reaches only the rows present
            // when it is set.
            set
            {
                bSelectedVisible = value;
                for (int i = 0; i < controlList.Count; i++)
                {
                    ((VELRETORListViewItem)controlList[i]).ItemSelectedVisible = value;
                }
            }
        }
        #endregion public methods
        #region event handlers
        /// <summary>
        /// Called by Add and Insert before the row joins Controls. MouseUp and MouseDown go to
        /// empty handlers.
        /// </summary>
        private void PrepareItemToAdd(VELRETORListViewItem lItem)
        {
            lItem.MouseUp += new MouseEventHandler(lItem_MouseUp);
            lItem.MouseDown += new MouseEventHandler(lItem_MouseDown);
            lItem.Click += new EventHandler(lItem_Click);
            lItem.KeyDown += new KeyEventHandler(lItem_KeyDown);
            lItem.GotFocus += new EventHandler(lItem_GotFocus);
            lItem.Resize += new EventHandler(lItem_Resize);
            lItem.RefreshEventValue += new VELRETORListViewItem.RefreshEvent(lItem_RefreshEventValue);
        }
        void lItem_RefreshEventValue(object sender, EventArgs e)
        {
            previousRefreshItem = (VELRETORListViewItem)sender;
            this.RefreshFire();
        }

        /// <summary>
        /// The public event uses explicit accessors that store subscribers in the private _r.
        /// </summary>
        public delegate void RefreshEvent(object sender, EventArgs e);
        public event RefreshEvent RefreshEventValue
        {
            add { _r += value; }
            remove { _r -= value; }
        }
        private event RefreshEvent _r;
        /// <summary>
        /// The sender is this list, not the row. The row is available from PreviousRefreshItem.
        /// </summary>
        private void RefreshFire()
        {
            if (_r != null) _r(this, new EventArgs());
        }


        /// <summary>
        /// Any row resize sets this control's width to that row's width. This calls the base
        /// OnResize directly, so the size check in this class's OnResize is bypassed. A change in
        /// row height does not move the rows below it.
        /// </summary>
        private void lItem_Resize(object sender, EventArgs e)
        {
            this.Width = ((VELRETORListViewItem)sender).Width;
            base.OnResize(e);

        }

        /// <summary>
        /// Raises this control's GotFocus, so subscribers hear about focus landing on any row.
        /// </summary>
        private void lItem_GotFocus(object sender, EventArgs e)
        {
            previousSelectedItem = (VELRETORListViewItem)sender;
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Raises this control's KeyDown with the row's original arguments.
        /// </summary>
        private void lItem_KeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        private void lItem_Click(object sender, EventArgs e)
        {
            previousSelectedItem = (VELRETORListViewItem)sender;
            base.OnClick(e);
        }
        private void lItem_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void lItem_MouseUp(object sender, MouseEventArgs e)
        {

        }

        #endregion event handlers
        #region overrides
        /// <summary>
        /// Resize is only raised when the size differs from the last recorded one. Repeated
        /// same-size resizes are dropped.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != this.Width || oldHeight != this.Height)
            {
                oldWidth = this.Width;
                oldHeight = this.Height;
                base.OnResize(e);
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }
        #endregion overrides

        #region constructors
        /// <summary>
        /// Sizes below 10 are raised first, then InitializeComponent sets 50x20. controlList has to
        /// exist before any Add, Insert or ReCalculateItems call.
        /// </summary>
        public VELRETORListViewSub()
        {
            if (this.Height < 10) this.Height = 10;
            if (this.Width < 10) this.Width = 10;
            InitializeComponent();
            controlList = new ArrayList();
        }
        #endregion constructors


        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VELRETORListViewSub
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VELRETORListViewSub";
            this.Size = new System.Drawing.Size(50, 20);
            this.ResumeLayout(false);
        }

    }
}
