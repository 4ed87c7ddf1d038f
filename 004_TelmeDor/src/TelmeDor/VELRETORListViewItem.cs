using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// One row of VELRETORListViewSub: its cells (SubItems) stand side by
    /// side, and the row is as wide as all of them and as high as the highest, laid out again when
    /// a cell is resized. The cells' clicks and mouse buttons are the row's own, and a click gives
    /// the row the focus. ItemFrameVisible draws each cell's frame; ItemSelectedVisible shows the
    /// focused row in the selection colours. A cell's text change raises RefreshEventValue.
    /// </summary>
    public class VELRETORListViewItem : UserControl
    {
        /// <summary>
        /// A cell of the row; iRow is the row's index in its list, set by VELRETORListViewSub.
        /// </summary>
        public class VELRETORListViewSubItem : VELRETORLabel
        {
            public int iRow;

            public VELRETORListViewSubItem(string text)
            {
                // The row takes the focus, not its cells.
                SetStyle(ControlStyles.Selectable, false);
                Text = text;
                Size = new Size(50, 20);
            }
        }

        /// <summary>Index of the row in its list, set by VELRETORListViewSub.</summary>
        public int iRow;

        private List<VELRETORListViewSubItem> subItems = new List<VELRETORListViewSubItem>();
        public ReadOnlyCollection<VELRETORListViewSubItem> SubItems;
        private bool itemFrameVisible = true;
        private bool bSelectedVisible = true;

        /// <summary>One cell for each text, left to right.</summary>
        public VELRETORListViewItem(params string[] texts)
        {
            SubItems = subItems.AsReadOnly();
            SuspendLayout();
            foreach (string text in texts)
            {
                VELRETORListViewSubItem cell = new VELRETORListViewSubItem(text);
                cell.BorderStyle = VELRETORLabel.tBorderStyle.Single;
                cell.Click += new EventHandler(cell_Click);
                cell.MouseDown += new MouseEventHandler(cell_MouseDown);
                cell.MouseUp += new MouseEventHandler(cell_MouseUp);
                cell.Resize += new EventHandler(cell_Resize);
                cell.TextChanged += new EventHandler(cell_TextChanged);
                subItems.Add(cell);
                Controls.Add(cell);
            }
            ReCalculateItems();
            SetCellColors();
            ResumeLayout();
        }

        public bool ItemFrameVisible
        {
            get { return itemFrameVisible; }
            set
            {
                itemFrameVisible = value;
                foreach (VELRETORListViewSubItem cell in subItems)
                    cell.BorderStyle = value ? VELRETORLabel.tBorderStyle.Single : VELRETORLabel.tBorderStyle.None;
            }
        }

        public bool ItemSelectedVisible
        {
            get { return bSelectedVisible; }
            set
            {
                bSelectedVisible = value;
                SetCellColors();
            }
        }

        /// <summary>
        /// Cells left to right with no gap, e.g. widths 40, 60 and 30 give X 0, 40 and 100 and a
        /// row 130 wide; the row is as high as its highest cell.
        /// </summary>
        private void ReCalculateItems()
        {
            int x = 0, h = 0;
            foreach (VELRETORListViewSubItem cell in subItems)
            {
                cell.Location = new Point(x, 0);
                x += cell.Width;
                if (cell.Height > h) h = cell.Height;
            }
            if (subItems.Count > 0)
                Size = new Size(x, h);
        }

        /// <summary>The focused row shows the selection colours while ItemSelectedVisible is set.</summary>
        private void SetCellColors()
        {
            bool selected = bSelectedVisible && Focused;
            foreach (VELRETORListViewSubItem cell in subItems)
            {
                cell.SetColors(selected ? VELRETORColors.SelectedBackColor : BackColor,
                    selected ? VELRETORColors.SelectedTextColor : ForeColor, cell.BorderColor);
            }
        }

        public delegate void RefreshEvent(object sender, EventArgs e);
        public event RefreshEvent RefreshEventValue
        {
            add { _r += value; }
            remove { _r -= value; }
        }
        private event RefreshEvent _r;

        private void cell_TextChanged(object sender, EventArgs e)
        {
            if (_r != null) _r(this, new EventArgs());
        }

        private void cell_Resize(object sender, EventArgs e)
        {
            ReCalculateItems();
        }

        private void cell_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>Cell coordinates become the row's by adding the cell's Left and Top.</summary>
        private void cell_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta));
        }

        private void cell_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + ((Control)sender).Left, e.Y + ((Control)sender).Top, e.Delta));
        }

        protected override void OnGotFocus(EventArgs e)
        {
            SetCellColors();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            SetCellColors();
            base.OnLostFocus(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            SetCellColors();
            base.OnBackColorChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            SetCellColors();
            base.OnForeColorChanged(e);
        }
    }
}
