/*
 * Stands in for the view's item collection. Count and the indexer read the raw ListView rows
 * directly, while Add, Clear and RemoveAt call back into the owning SymbolicListView, so the
 * symbol table changes together with the rows. Compare marks rows that differ from another
 * collection.
 */
using MelbeDor;
using System.Windows.Forms;

namespace MelbeDor
{
    public class SymbolicListViewItemCollection
    {
        private ListView.ListViewItemCollection BaseItems;

        #region Compare

        /// <summary>
        /// Walks this collection's rows by index and compares each sub-item with the same row and
        /// column in slic. Each difference, and each row or column missing from slic, adds
        /// "&gt;&gt;" to the row text, so two differing columns give "&gt;&gt;&gt;&gt;" before the
        /// name. Rows that exist only in slic aren't marked.
        /// </summary>
        public void Compare(SymbolicListViewItemCollection slic)
        {
            for (int i = 0; i < BaseItems.Count; i++)
            {
                ListViewItem lvi = BaseItems[i];
                for (int j = 0; j < lvi.SubItems.Count; j++)
                {
                    try
                    {
                        if (lvi.SubItems[j].Text != slic.BaseItems[i].SubItems[j].Text)
                            BaseItems[i].Text = ">>" + BaseItems[i].Text;
                    }
                    catch
                    {
                        BaseItems[i].Text = ">>" + BaseItems[i].Text;
                    }
                }
            }
        }

        #endregion

        public SymbolicListViewItemCollection(ListView.ListViewItemCollection iBaseItems,
                                              SymbolicListView iParent)
        {
            BaseItems = iBaseItems;
            // Parent is the view whose AddItems, ClearItems and RemoveAtItems keep rows and table
            // together.
            Parent = iParent;
        }

        SymbolicListView Parent;

        public int Count
        {
            get { return BaseItems.Count; }
        }

        public void Add(string iSymbolicName, string iPhysAddr, string iRemark,
                        string iBase, string iOffset, string iBit)
        {
            Parent.AddItems(iSymbolicName, iPhysAddr, iRemark,
                            iBase, iOffset, iBit);
        }

        public void Add(PlcSymb.tPlcSymb newSymb)
        {
            Parent.AddItems(newSymb);
        }

        public void Clear()
        {
            Parent.ClearItems();
        }

        public ListViewItem this[int i]
        {
            get { return BaseItems[i]; }
        }

        public void RemoveAt(int i)
        {
            Parent.RemoveAtItems(i);
        }
    }
}
