/*
 * ListView base that owns a symbol table and fills its rows from it. The Show and Fill methods
 * clear the target rows, then walk the table through its Init/Next cursor in symbolic or physical
 * order and add each symbol's ListViewItem between BeginUpdate and EndUpdate. Writing fModified
 * raises Eventmodify, which derived views use to report changes. SortBySym and SortByPhys are
 * empty virtual hooks that derived classes override.
 */
using System;
using System.Windows.Forms;

namespace MelbeDor
{
    public class SortedListView : ListView
    {
        /// <summary>
        /// Source of the rows shown: the view displays the ListViewItem objects held by the symbols
        /// in this table.
        /// </summary>
        public PlcSymb.tPlcSymbTable PlcSymbTable = new PlcSymb.tPlcSymbTable();

        private EventmodifyDelegate _rmodify;

        public delegate void EventmodifyDelegate(EventArgs e);

        /// <summary>
        /// Write-only: assigning any value, true or false, raises Eventmodify, and nothing is
        /// stored.
        /// </summary>
        protected bool fModified
        {
            set { EventmodifyFire(); }
        }

        public event EventmodifyDelegate Eventmodify
        {
            add
            {
                this._rmodify += value;
            }
            remove
            {
                this._rmodify -= value;
            }

        }

        private void EventmodifyFire()
        {
            if (_rmodify != null)
                // Invokes the delegates.
                _rmodify(new EventArgs());
        }

        public bool ContainsSym(string key)
        {
            return PlcSymbTable.ContainsSym(key);
        }

        public bool ContainsPhys(string key)
        {
            return PlcSymbTable.ContainsPhys(key);
        }

        public void FillPickformList(SymbolicListView slw)
        {
            // GetBySymbInit must run before the first GetBySymbNext; the loop ends when Next
            // returns false.
            PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
            PlcSymbTable.GetBySymbInit();
            slw.BeginUpdate();
            while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
            {
                // AddItems on the target view also adds the symbol to that view's own table and
                // raises that view's Eventmodify.
                slw.AddItems(PlcSymb);
            }
            slw.EndUpdate();
        }

        public void FillExternalListViewBySymb(ListView.ListViewItemCollection lwic)
        {
            PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
            // BeginUpdate and EndUpdate suspend repainting of this view, even when lwic belongs to
            // another ListView.
            BeginUpdate();
            lwic.Clear();
            PlcSymbTable.GetBySymbInit();
            while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
            {
                lwic.Add(PlcSymb.ListViewItem);
            }
            EndUpdate();
        }

        public void ShowBySymb()
        {
            FillExternalListViewBySymb(Items);
        }

        public void ShowByPhys()
        {
            PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
            BeginUpdate();
            Items.Clear();
            PlcSymbTable.GetByPhysInit();
            while (PlcSymbTable.GetByPhysNext(ref PlcSymb))
            {
                Items.Add(PlcSymb.ListViewItem);
            }
            EndUpdate();
        }

        public void ChangeItem(int index, string newSymbolicName, string newPhysicalName, string newComment,
                               string newBase, string newOffset, string newBit)
        {
            // Column 0 holds the symbolic name, which the table uses as the key to find the symbol
            // before renaming it.
            String oldSymbolicName = Items[index].SubItems[0].Text;
            PlcSymb.tPlcSymb item = null;
            PlcSymbTable.ChangeItem(oldSymbolicName, newSymbolicName, newPhysicalName, newComment,
                                    newBase, newOffset, newBit, ref item);
            // The table hands back the updated symbol through item, and its ListViewItem replaces
            // the row in place, so the row keeps its position in the list.
            Items[index] = item.ListViewItem;
            Items[index].Focused = true;
        }

        public virtual void SortBySym()
        {
        }

        public virtual void SortByPhys()
        {
        }
    }
}
