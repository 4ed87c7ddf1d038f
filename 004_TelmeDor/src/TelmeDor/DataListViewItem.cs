/*
 * Models one list row whose cells report their own edits up to the row. A cell raises its event
 * when its text or back color changes. The collection looks up that cell's position with IndexOf
 * and re-raises the event with the index, and the row re-raises it again with itself as sender. An
 * ImageIndex change goes out through the same row event with index -1. Each cell also keeps a
 * change flag that edits set and only SetChangeDel clears, so a consumer can tell which cells
 * changed since it last reset them.
 */
namespace TelmeDor
{
    public class DataListViewItem
    {
        public object Tag;
        /// <summary>
        /// -1 is the starting value, before any image is assigned.
        /// </summary>
        private int iImageIndex = -1;
        public DataListViewSubItemCollection SubItems = new DataListViewSubItemCollection();
        public string Text = "";
        public bool DrawRowBorder;
        public bool Visible = true;

        public DataListViewItem()
        {
            // Both constructors subscribe, so cell edits made through the collection surface as
            // row events.
            SubItems.EventValueChange += SubItems_EventValueChange;
        }

        public DataListViewItem(string text)
        {
            Text = text;
            SubItems.EventValueChange += SubItems_EventValueChange;
        }

        private void SubItems_EventValueChange(object sender, int index)
        {
            // Passes the cell index through unchanged but replaces the sender with this row.
            _r?.Invoke(this, index);
        }

        public int ImageIndex
        {
            get { return iImageIndex; }
            set
            {
                if (iImageIndex != value)
                {
                    iImageIndex = value;
                    // Fires only when the value really differs, and uses -1 because no cell index
                    // applies.
                    SubItems_EventValueChange(this, -1);
                }
            }
        }

        private EventValueChangeDelegate _r;

        public event EventValueChangeDelegate EventValueChange
        {
            add { _r += value; }
            remove { _r -= value; }
        }

        public class DataListViewSubItem
        {
            /// <summary>
            /// Set by edits through Text, BackColor or SetValue, and cleared only by SetChangeDel.
            /// </summary>
            private bool bChange;

            public void SetChangeDel()
            {
                bChange = false;
            }

            public void SetChange()
            {
                bChange = true;
            }

            public bool GetChange()
            {
                return bChange;
            }

            public bool Visible = true;
            private string strText = "";
            private System.Drawing.Color colorCell = System.Drawing.Color.Empty;
            private EventValueChangeDelegate _r;

            public System.Drawing.Color BackColor
            {
                get { return colorCell; }
                set
                {
                    if (!colorCell.Equals(value))
                    {
                        colorCell = value;
                        // Unlike Text, a color change notifies only while the flag is clear. For
                        // example, setting Text and then BackColor before SetChangeDel raises one
                        // event, from Text only.
                        if (!bChange)
                        {
                            bChange = true;
                            _r?.Invoke(this, new System.EventArgs());
                        }
                    }
                }
            }

            public string Text
            {
                get { return strText; }
                set
                {
                    if (strText != value)
                    {
                        strText = value;
                        bChange = true;
                        _r?.Invoke(this, new System.EventArgs());
                    }
                }
            }

            public void SetValue(string text, System.Drawing.Color backcolor)
            {
                // Compares both values before assigning them, so a combined update raises at most
                // one event, and none when both already match.
                bool bNoActionRequired = strText == text && colorCell.Equals(backcolor);
                strText = text;
                colorCell = backcolor;
                if (!bNoActionRequired)
                {
                    bChange = true;
                    _r?.Invoke(this, new System.EventArgs());
                }
            }

            public DataListViewSubItem() : this("")
            {
            }

            public DataListViewSubItem(string text)
            {
                strText = text;
                // Constructors raise nothing, since no handler can be attached yet.
                colorCell = System.Drawing.Color.Empty;
            }

            public DataListViewSubItem(string text, System.Drawing.Color backcolor)
            {
                strText = text;
                colorCell = backcolor;
            }

            public event EventValueChangeDelegate EventValueChange
            {
                add { _r += value; }
                remove { _r -= value; }
            }

            public delegate void EventValueChangeDelegate(object sender, System.EventArgs e);
        }

        public class DataListViewSubItemCollection : System.Collections.Generic.List<DataListViewSubItem>
        {
            private EventValueChangeDelegate _r;

            public new void Add(DataListViewSubItem data)
            {
                // A null entry is still stored, but it can never raise an event.
                if (data != null)
                    data.EventValueChange += data_EventValueChange;
                base.Add(data);
            }

            private void data_EventValueChange(object sender, System.EventArgs e)
            {
                // IndexOf matches the first equal reference, so the same instance added twice
                // always reports its first position. A cell taken out of the list keeps this
                // handler and reports -1.
                int index = IndexOf((DataListViewSubItem)sender);
                _r?.Invoke(this, index);
            }

            public event EventValueChangeDelegate EventValueChange
            {
                add { _r += value; }
                remove { _r -= value; }
            }

            public delegate void EventValueChangeDelegate(object sender, int index);

            public void Add(string text)
            {
                DataListViewSubItem dataStr = new DataListViewSubItem(text);
                // Wired the same way as the other Add overload. Items inserted by other List
                // members, such as Insert or the indexer, are not wired and raise nothing at row
                // level.
                dataStr.EventValueChange += data_EventValueChange;
                base.Add(dataStr);
            }

        }


        public delegate void EventValueChangeDelegate(object sender, int index);

    }
}
