/*
 * Symbol list view for a PLC program that keeps its rows in step with the inherited symbol table.
 * Edits go to the table first and then add, remove or rebuild rows, and most of them write
 * fModified to raise Eventmodify. The Items property returns a wrapper whose Add, Clear and
 * RemoveAt route back into this class, so callers can't change rows without the table. Sorting
 * rebuilds every row from the table in symbolic or physical order through SetFilter, and the
 * SortBySymbol/SortByPhysical flags pick which rebuild runs after loads, imports and deletions.
 * Context-menu and key commands are forwarded to the PlcForm that hosts the attached PlcProgram.
 * Symbols are saved and loaded as binary records and imported from tab-separated text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MelbeDor;
using TelmeDor;
using System.IO;
using RaldeRex;
using System.Collections.Generic;

namespace MelbeDor
{
    public class SymbolicListView : SortedListView
    {
        /// <summary>
        /// Status-line callback that the sort methods use for progress text; Browsable(false) keeps
        /// it out of the designer's property grid.
        /// </summary>
        private PlcForm.tWriteToStatusDelegate pWriteToStatus;
        [Browsable(false)]
        public PlcForm.tWriteToStatusDelegate WriteToStatus
        {
            get { return pWriteToStatus; }
            set { pWriteToStatus = value; }
        }

        /// <summary>
        /// Wrapper over base.Items, created in the constructor and returned by the Items property.
        /// </summary>
        private SymbolicListViewItemCollection SymItems;

        /// <summary>
        /// Erro se algum símbolo físico estiver mal escrito
        /// </summary>
        public void CheckDamaged()
        {
            // Walks the table in physical order and stops at the first symbol marked damaged. Open
            // sets that mark when a symbol's base symbol is missing.
            var sym = new PlcSymb.tPlcSymb(PlcSymbTable);
            PlcSymbTable.GetByPhysInit();

            while (PlcSymbTable.GetByPhysNext(ref sym))
            {
                if (sym.damaged)
                    throw new ApplicationException(sym.Name + " is damaged. Please fix it.");
            }
        }

        #region Compare

        /// <summary>
        /// Delegates to the row wrappers, which mark rows of this view that differ from the row
        /// with the same index in s.
        /// </summary>
        public void Compare(SymbolicListView s)
        {
            SymItems.Compare(s.SymItems);
        }

        #endregion
        /// <summary>
        /// Request a symbol
        /// </summary>
        /// <param name="Symb"></param>
        /// <param name="PlcSymb"></param>
        /// <returns></returns>
        public bool GetSymb(string Symb, out PlcSymb.tPlcSymb PlcSymb)
        {
            return PlcSymbTable.GetSymb(Symb, out PlcSymb);
        }

        /// <summary>
        /// Request a symbol
        /// </summary>
        /// <param name="Symb"></param>
        /// <returns></returns>
        public PlcSymb.tPlcSymb GetSymb(string Symb)
        {
            return PlcSymbTable.GetSymb(Symb);
        }
        /// <summary>
        /// Request for all symbols by symbolic order
        /// </summary>
        public void GetBySymbInit()
        {
            PlcSymbTable.GetBySymbInit();
        }
        /// <summary>
        /// Request for all symbols by symbolic order
        /// </summary>
        public bool GetBySymbNext(ref PlcSymb.tPlcSymb PlcSymb)
        {
            return PlcSymbTable.GetBySymbNext(ref PlcSymb);
        }
        /// <summary>
        /// Request for all symbols by phys order
        /// </summary>
        public void GetByPhysInit()
        {
            PlcSymbTable.GetByPhysInit();
        }
        /// <summary>
        /// Request for all symbols by phys order
        /// </summary>
        public bool GetByPhysNext(ref PlcSymb.tPlcSymb PlcSymb)
        {
            return PlcSymbTable.GetByPhysNext(ref PlcSymb);
        }

        public void LoadNCSymbols()
        {
            PlcSymbTable.LoadFromCpp();
            // The table is loaded by LoadFromCpp, and then the rows are rebuilt with the current
            // sort. SortBySym clears SortByPhysical, so at most one of the two rebuilds runs.
            if (SortBySymbol)
                SortBySym();

            if (SortByPhysical)
                SortByPhys();

            fModified = true;
        }

        public void DeleteAllNCSymbols()
        {
            // Removes the whole NC group from the table; the shown rows are rebuilt only by the
            // sort that follows.
            PlcSymbTable.DeleteGroup(PlcSymb.tPlcSymb.GroupEnum.NC);
            if (SortBySymbol)
                SortBySym();
            if (SortByPhysical)
                SortByPhys();
            fModified = true;
        }

        public void DeleteAllImportedSymbols()
        {
            // Same pattern as DeleteAllNCSymbols, for the Import group filled by AddSymDefRef and
            // OpenAllSym.
            PlcSymbTable.DeleteGroup(PlcSymb.tPlcSymb.GroupEnum.Import);
            if (SortBySymbol)
                SortBySym();
            if (SortByPhysical)
                SortByPhys();
            fModified = true;
        }

        /// <summary>
        /// Hides ListView.Items: callers get the wrapper, while code in this class uses base.Items
        /// to touch raw rows without going through the table.
        /// </summary>
        public SymbolicListViewItemCollection Items
        {
            get { return SymItems; }
        }

        public void AddItems(string iSymbolicName, string iPhysAddr, string iRemark,
                             string iBase, string iOffset, string iBit)
        {
            // Symbols added here go to the Normal group. The new row is appended at the end and
            // isn't re-sorted until the next SortBySym or SortByPhys.
            PlcSymbTable.AddSymb(iSymbolicName, iPhysAddr, iRemark,
                                 iBase, iOffset, iBit, PlcSymb.tPlcSymb.GroupEnum.Normal);
            // Looks the symbol up again by name to get the ListViewItem that the table built for
            // it.
            base.Items.Add(PlcSymbTable.GetSymb(iSymbolicName).ListViewItem);
            fModified = true;
        }

        public void AddItems(PlcSymb.tPlcSymb newItem)
        {
            // The caller's symbol object goes into the table, and its own ListViewItem becomes the
            // row.
            PlcSymbTable.AddSymb(newItem);
            base.Items.Add(newItem.ListViewItem);
            fModified = true;
        }

        public void ClearItems()
        {
            // Rows and table are cleared together inside one update block, and Eventmodify fires
            // once.
            this.BeginUpdate();
            base.Items.Clear();
            PlcSymbTable.Clear();
            fModified = true;
            this.EndUpdate();
        }

        public void RemoveAtItems(int i)
        {
            // The name is read before RemoveAt, because after removal index i refers to the next
            // row. The name is then the key for deleting the symbol from the table.
            string sName = base.Items[i].SubItems[0].Text;
            base.Items.RemoveAt(i);
            PlcSymbTable.DelSymb(sName);
            fModified = true;
        }

        #region  Windows Form Designer generated code
        private ColumnHeader h1 = new ColumnHeader();
        private ColumnHeader h2 = new ColumnHeader();
        private ColumnHeader h3 = new ColumnHeader();
        private ColumnHeader h4 = new ColumnHeader();
        private ColumnHeader h5 = new ColumnHeader();
        private ColumnHeader h6 = new ColumnHeader();
        private ColumnHeader h7 = new ColumnHeader();

        public bool SortBySymbol = true;
        public bool SortByPhysical;

        public SymbolicListView()
        {
            // Details view is needed for the seven column headers to be shown.
            View = View.Details;
            h1.Text = PLC_Language.SymCol1;
            h2.Text = PLC_Language.SymCol2;
            h3.Text = PLC_Language.SymCol3;
            h4.Text = PLC_Language.SymCol4;
            h5.Text = PLC_Language.SymCol5;
            h6.Text = PLC_Language.SymCol6;
            h7.Text = PLC_Language.SymCol7;
            h1.Width = 86;
            h2.Width = 60;
            h3.Width = 60;
            h4.Width = 60;
            h5.Width = 60;
            h6.Width = 60;
            h7.Width = 60;
            Columns.Add(h1);
            Columns.Add(h2);
            Columns.Add(h3);
            Columns.Add(h4);
            Columns.Add(h5);
            Columns.Add(h6);
            Columns.Add(h7);
            // The widths are set again after the columns are added. A width of -2 makes WinForms
            // size each of the last five columns to fit its header text.
            Columns[0].Width = 86;
            Columns[1].Width = 60;
            Columns[2].Width = -2;
            Columns[3].Width = -2;
            Columns[4].Width = -2;
            Columns[5].Width = -2;
            Columns[6].Width = -2;
            // The wrapper is given base.Items because this class's own Items property returns the
            // wrapper itself.
            SymItems = new SymbolicListViewItemCollection(base.Items, this);
            KeyUp += new KeyEventHandler(SymbolicListView_KeyUp);
            // The menu is built while fPlcProgram is still null, so the program-dependent items
            // start disabled until PlcProgram is set.
            SetContextMenu();
        }

        private void SetContextMenu()
        {
            {
                // Eleven items are added below, with copy and paste as the last two; SetMenuEnable
                // relies on that order to leave those two alone.
                ContextMenu = new ContextMenu();
                MenuItem miSymFindAllRef = new MenuItem();
                MenuItem miSymDelete = new MenuItem();
                MenuItem miSymEdit = new MenuItem();
                MenuItem miSymAdd = new MenuItem();
                MenuItem miSymCheck = new MenuItem();
                MenuItem miSymSortBySym = new MenuItem();
                MenuItem miSymSortByPhys = new MenuItem();
                MenuItem miLoadNC;
                MenuItem menuItemDelNC;
                MenuItem menuDelImported;
                MenuItem menuCopy;
                MenuItem menuPaste;
                MenuItem miAddSimilar;
                MenuItem miNewBasedOnThis;

                miSymFindAllRef.Click += new EventHandler(miSymFindAllRef_Click);
                miSymDelete.Click += new EventHandler(miSymDelete_Click);
                miSymEdit.Click += new EventHandler(miSymEdit_Click);
                miSymAdd.Click += new EventHandler(miSymAdd_Click);
                miSymCheck.Click += new EventHandler(miSymCheck_Click);
                miSymSortBySym.Click += new EventHandler(miSymSortBySym_Click);
                miSymSortByPhys.Click += new EventHandler(miSymSortByPhys_Click);
                miLoadNC = new MenuItem();
                menuItemDelNC = new MenuItem();
                menuDelImported = new MenuItem();
                menuCopy = new MenuItem();
                menuPaste = new MenuItem();
                miAddSimilar = new MenuItem();
                miNewBasedOnThis = new MenuItem();
                miLoadNC.Click += new EventHandler(miLoadNC_Click);
                menuItemDelNC.Click += new EventHandler(menuItemDelNC_Click);
                menuDelImported.Click += new EventHandler(menuDelImported_Click);
                menuCopy.Click += new EventHandler(menuCopy_Click);
                menuPaste.Click += new EventHandler(menuPaste_Click);
                miAddSimilar.Click += new EventHandler(miAddSimilar_Click);
                miNewBasedOnThis.Click += new EventHandler(miNewBasedOnThis_Click);

                miSymFindAllRef.Text = PLC_Language.miSymFindAllRefText;
                miSymDelete.Text = PLC_Language.miSymDeleteText;
                miSymEdit.Text = PLC_Language.miSymEditText;
                miSymAdd.Text = PLC_Language.miSymAddText;
                miSymCheck.Text = PLC_Language.miSymCheckText;
                miSymSortBySym.Text = PLC_Language.miSymSortBySymText;
                miSymSortByPhys.Text = PLC_Language.miSymSortByPhysText;
                miLoadNC.Text = PLC_Language.miLoadNCText;
                menuItemDelNC.Text = PLC_Language.menuItemDelNCText;
                menuItemDelNC.Enabled = false;
                menuDelImported.Text = PLC_Language.menuDelImportedText;
                menuCopy.Text = PLC_Language.miCopyText + " (Ctrl+C)";
                menuPaste.Text = PLC_Language.miPasteText + " (Ctrl+V)";
                miAddSimilar.Text = PLC_Language.miAddSimilarText;
                miNewBasedOnThis.Text = PLC_Language.miNewBasedOnThisText;

                // Items whose handlers go straight to the PlcForm are disabled while no program is
                // attached. The sort, copy and paste items stay enabled because their handlers
                // test fPlcProgram first.
                if (fPlcProgram == null)
                {
                    miSymFindAllRef.Enabled = false;
                    miSymDelete.Enabled = false;
                    miSymEdit.Enabled = false;
                    miSymAdd.Enabled = false;
                    miSymCheck.Enabled = false;
                    miAddSimilar.Enabled = false;
                    miNewBasedOnThis.Enabled = false;
                }

                ContextMenu.MenuItems.Add(miSymFindAllRef);
                ContextMenu.MenuItems.Add(miSymDelete);
                ContextMenu.MenuItems.Add(miSymEdit);
                ContextMenu.MenuItems.Add(miSymAdd);
                ContextMenu.MenuItems.Add(miSymCheck);
                ContextMenu.MenuItems.Add(miSymSortBySym);
                ContextMenu.MenuItems.Add(miSymSortByPhys);
                ContextMenu.MenuItems.Add(miAddSimilar);
                ContextMenu.MenuItems.Add(miNewBasedOnThis);
                ContextMenu.MenuItems.Add(menuCopy);
                ContextMenu.MenuItems.Add(menuPaste);
            }
        }

        private void menuPaste_Click(object sender, EventArgs e)
        {
            // Without an attached program the click does nothing.
            if (fPlcProgram != null)
                ((PlcForm)PlcProgram.ParentForm).miSymbolsPaste_Command();
        }

        private void menuCopy_Click(object sender, EventArgs e)
        {
            if (fPlcProgram != null)
                ((PlcForm)PlcProgram.ParentForm).miSymbolsCopy_Command();
        }

        /// <summary>
        /// Like the other handlers that don't test fPlcProgram, this one reaches the form through
        /// PlcProgram, whose getter throws ApplicationException when no program is attached. The
        /// clicked item's caption is passed to the form command.
        /// </summary>
        private void menuDelImported_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).menuDelImported_Command(((MenuItem)sender).Text);
        }

        private void menuItemDelNC_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).menuItemDelNC_Command(((MenuItem)sender).Text);
        }

        private void miLoadNC_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).miLoadNC_Command();
        }

        private void miSymSortByPhys_Click(object sender, EventArgs e)
        {
            // With a program attached, the form runs the sort; otherwise the view sorts itself.
            if (fPlcProgram != null)
                ((PlcForm)PlcProgram.ParentForm).SortByPhysical_Command();
            else
                SortByPhys();
        }

        private void miSymSortBySym_Click(object sender, EventArgs e)
        {
            if (fPlcProgram != null)
                ((PlcForm)PlcProgram.ParentForm).SortBySymbol_Command();
            else
                SortBySym();
        }

        private void miSymCheck_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).CheckSymBut_Command();
        }

        /// <summary>
        /// An empty string is passed to the form's add command.
        /// </summary>
        private void miSymAdd_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).AddSymbolicNameBut_SubCommand("");
        }

        private void miNewBasedOnThis_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).AddRefSymbolicNameBut_SubCommand();
        }

        private void miAddSimilar_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).AddSameSymbolicNameBut_SubCommand();
        }

        private void miSymEdit_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).EditSymbolicNameButton_Command();
        }

        private void miSymDelete_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).DelItemBut_Command(((MenuItem)sender).Text);
        }

        private void miSymFindAllRef_Click(object sender, EventArgs e)
        {
            ((PlcForm)PlcProgram.ParentForm).FindAllRefButton_Command();
        }

        /// <summary>
        /// Enter opens the edit command and Delete runs the delete command with the caption of the
        /// form's own delete menu item. Any exception, such as the one PlcProgram throws when
        /// unset, is caught and dropped.
        /// </summary>
        private void SymbolicListView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    ((PlcForm)PlcProgram.ParentForm).EditSymbolicNameButton_Command();
                }
                if (e.KeyCode == Keys.Delete)
                {
                    string txt = ((PlcForm)PlcProgram.ParentForm).miSymDelete.Text;
                    ((PlcForm)PlcProgram.ParentForm).DelItemBut_Command(txt);
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }
        }

        /// <summary>
        /// Ctrl+C and Ctrl+V without Alt go to the form's symbol copy and paste commands. Errors
        /// are ignored, and base.OnKeyDown still runs, so other key handling is kept.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                if (e.Control && !e.Alt && e.KeyCode == Keys.C)
                {
                    ((PlcForm)PlcProgram.ParentForm).miSymbolsCopy_Command();
                } // Ctrl-C sequence
                else if (e.Control && !e.Alt && e.KeyCode == Keys.V)
                {
                    ((PlcForm)PlcProgram.ParentForm).miSymbolsPaste_Command();
                } // Ctrl-V sequence
            }
            catch { }
            base.OnKeyDown(e);
        }


        /// <summary>
        /// Writes the shown rows rather than the table, so a filtered view exports only visible
        /// symbols. Each sub-item, including the last, is followed by a tab: a row A, I0.0 gives A,
        /// tab, I0.0, tab, then a line break.
        /// </summary>
        public void Export(StreamWriter sw)
        {
            foreach (ListViewItem lvi in base.Items)
            {
                foreach (ListViewItem.ListViewSubItem si in lvi.SubItems)
                {
                    sw.Write(si.Text);
                    sw.Write('\t');
                }

                sw.WriteLine();
            }
        }


        /// <summary>
        /// NC-group symbols are collected in symbolic order before anything is written, so the
        /// count can come before the records.
        /// </summary>
        public void SaveNCSyms(BinaryWriter bw)
        {
            var sym = new PlcSymb.tPlcSymb(PlcSymbTable);
            PlcSymbTable.GetBySymbInit();
            var symlist = new List<PlcSymb.tPlcSymb>();

            while (PlcSymbTable.GetBySymbNext(ref sym))
            {
                if (sym.Group != PlcSymb.tPlcSymb.GroupEnum.NC)
                    continue;

                symlist.Add(sym);
            }
            bw.Write(symlist.Count);
            foreach (PlcSymb.tPlcSymb ss in symlist)
            {
                ss.Save(bw);
            }
        }


        public void Save(BinaryWriter bw, PlcForm.tWriteToStatusDelegate iWriteStatus)
        {
            // A mismatch between shown rows and table size only shows a message. The count written
            // is the table's, and every table symbol is saved in symbolic order.
            if (Items.Count != PlcSymbTable.Count)
                VELRETORMessageBox.Show("Error: Items.Count != PlcSymbTable.Count");

            int total = PlcSymbTable.Count;

            bw.Write(total);

            // Example: a total of 250 gives divider 2, so status is sent whenever i is even and
            // when i equals total. Totals under 200 give divider 1, which means one update per
            // symbol.
            int divider = total / 100; // Just to update the message box each % point
            if (divider < 1) divider = 1;

            var sym = new PlcSymb.tPlcSymb(PlcSymbTable);
            PlcSymbTable.GetBySymbInit();

            int cnt = 0;
            while (PlcSymbTable.GetBySymbNext(ref sym))
            {
                sym.Save(bw);
                cnt++;

                int i = cnt + 1;
                if (iWriteStatus != null)
                    if (i % divider == 0 || total == i)
                        iWriteStatus.Invoke(PLC_Language.State_SavingSymbols + "... " + i * 100 / total + "%");
            }
            return;
        }

        public void OpenNcSyms(BinaryReader br)
        {
            // Getting the form through PlcProgram throws when no program is attached, before
            // anything is read from br.
            PlcForm PlcForm = (PlcForm)PlcProgram.ParentForm;
            // The stream must start with an Int32 version and then an Int32 symbol count. Versions
            // below 6 are rejected before any symbol is read.
            int ver = br.ReadInt32();
            int sym_cnt = br.ReadInt32();
            if (ver < 6)
                throw new ApplicationException("Invalid file");
            for (int i = 0; i < sym_cnt; i++)
            {
                PlcSymb.tPlcSymb sym = new PlcSymb.tPlcSymb(PlcSymbTable);
                // Each symbol reads itself using the file version. It then gets a row appended and
                // is added to the table, with no re-sort.
                sym.Open(br, ver);
                base.Items.Add(sym.ListViewItem);
                PlcSymbTable.AddSymb(sym);
            }

            fModified = true;
        }
        #endregion

        /// <summary>
        /// Null until a program is attached. Handlers test this field directly because the
        /// PlcProgram getter throws on null.
        /// </summary>
        PlcProgram fPlcProgram;
        [Browsable(false)]
        public PlcProgram PlcProgram
        {
            get
            {
                if (fPlcProgram == null)
                    throw new ApplicationException("PlcProgram is null");
                return fPlcProgram;
            }
            set
            {
                fPlcProgram = value;
                // Attaching a program enables the context menu; detaching it disables the menu.
                if (fPlcProgram != null)
                    SetMenuEnable(true);
                else
                    SetMenuEnable(false);
            }
        }

        public void SetMenuEnable(bool enabled)
        {
            // With the eleven items from SetContextMenu, this covers the first nine, including the
            // two sort items.
            for (int i = 0; i < ContextMenu.MenuItems.Count - 2; i++) // -2 Devido aos itens copy e paste que são habilitados independentemente
            {
                ContextMenu.MenuItems[i].Enabled = enabled;
            }
        }

        /// <summary>
        /// Empties rows and table without raising Eventmodify.
        /// </summary>
        public void New()
        {
            base.Items.Clear();
            PlcSymbTable.Clear();
        }

        public override void SortBySym()
        {
            if (pWriteToStatus != null) pWriteToStatus.Invoke(PLC_Language.State_SortingSymbList_ByName + "...");

            SortBySymbol = true;
            SortByPhysical = false;
            // The focused row is remembered so that the same symbol, matched by its column-0 name,
            // can be selected again after the rows are rebuilt.
            ListViewItem fi = FocusedItem;
            PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
            int total = PlcSymbTable.Count;
            // The divider is at least 10. A total of 500 gives 50, so updates come when i is a
            // multiple of 50. The percent is integer-divided by 10 and multiplied back, which
            // rounds it down to tens: i = 250 shows 50 %, and a raw 57 would show as 50.
            int divider = total / 10;
            int cnt = 0;
            if (divider < 10) divider = 10;
            BeginUpdate();
            base.Items.Clear();
            PlcSymbTable.GetBySymbInit();
            while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
            {
                // Only symbols that SetFilter accepts get a row, so Items.Count can be lower than
                // the table count.
                if (SetFilter(ref PlcSymb))
                    base.Items.Add(PlcSymb.ListViewItem);

                cnt++;
                int i = cnt + 1;
                if (pWriteToStatus != null)
                    if (i % divider == 0 || total == i)
                        pWriteToStatus.Invoke(PLC_Language.State_SortingSymbList_ByName + "..." + i * 100 / total / 10 * 10 + " %");
            }
            // Errors during reselection are swallowed, so EndUpdate and the status reset still
            // run.
            try
            {
                if (fi != null)
                {
                    for (int i = 0; i < base.Items.Count; i++)
                    {
                        if (base.Items[i].SubItems[0].Text == fi.SubItems[0].Text)
                        {
                            base.Items[i].Selected = true;
                            base.Items[i].Focused = true;

                            EnsureVisible(i);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            EndUpdate();
            if (pWriteToStatus != null) pWriteToStatus.Invoke("");
        }

        public PlcSymb.tPlcSymb.GroupEnum GetGroup(string symName)
        {
            return PlcSymbTable.GetSymb(symName).Group;
        }

        public override void SortByPhys()
        {
            if (pWriteToStatus != null) pWriteToStatus.Invoke(PLC_Language.State_SortingSymbList_ByPhys + "...");
            // Same rebuild as SortBySym, but in physical order and with SortByPhysical set.
            SortBySymbol = false;
            SortByPhysical = true;
            ListViewItem fi = FocusedItem;
            PlcSymb.tPlcSymb PlcSymb = new PlcSymb.tPlcSymb(PlcSymbTable);
            int total = PlcSymbTable.Count;
            int divider = total / 10;
            int cnt = 0;
            if (divider < 10) divider = 10;
            BeginUpdate();
            base.Items.Clear();
            PlcSymbTable.GetByPhysInit();
            while (PlcSymbTable.GetByPhysNext(ref PlcSymb))
            {
                if (SetFilter(ref PlcSymb))
                    base.Items.Add(PlcSymb.ListViewItem);

                cnt++;
                int i = cnt + 1;
                if (pWriteToStatus != null)
                    if (i % divider == 0 || total == i)
                        pWriteToStatus.Invoke(PLC_Language.State_SortingSymbList_ByPhys + "..." + i * 100 / total / 10 * 10 + " %");
            }
            // If no row was focused, fi is null. The exception raised on a non-empty list is
            // caught, and no row is selected.
            try
            {
                for (int i = 0; i < base.Items.Count; i++)
                {
                    if (base.Items[i].SubItems[0].Text == fi.SubItems[0].Text)
                    {
                        base.Items[i].Selected = true;
                        base.Items[i].Focused = true;

                        EnsureVisible(i);
                        break;
                    }
                }
            }
            catch { }
            EndUpdate();
            if (pWriteToStatus != null) pWriteToStatus.Invoke("");
        }

        /// <summary>
        /// Hook for derived views: returning false leaves a symbol out of the rebuilt rows without
        /// removing it from the table. This version accepts every symbol.
        /// </summary>
        public virtual bool SetFilter(ref PlcSymb.tPlcSymb PlcSymb)
        {
            return true;
        }

        public void CheckIt()
        {
            // The table's repair of invalid physical keys runs before the duplicate scan.
            PlcSymbTable.RepairInvalidPhysKeys();

            var symb = new PlcSymb.tPlcSymb(PlcSymbTable);

            String prevStr = "";
            String wrongEntries = "";
            PlcSymbTable.GetByPhysInit();
            while (PlcSymbTable.GetByPhysNext(ref symb))
            {
                String newStr = symb.AddStr;
                // Equal addresses come next to each other in physical order, so comparing with the
                // previous entry finds duplicates; addresses starting with '#' are exempt. An
                // empty address would make prevStr[0] throw.
                if (prevStr == newStr && prevStr[0] != '#')
                    wrongEntries = wrongEntries + newStr + "\r\n";
                prevStr = newStr;
            }

            // Each extra occurrence adds a line, so three symbols at the same address list it
            // twice. The result goes to a message box in both cases.
            if (wrongEntries.Length == 0)
            {
                VELRETORMessageBox.Show("It's OK!");
                return;
            }

            VELRETORMessageBox.Show("Wrong entries: \r\n" + wrongEntries);
        }

        /// <summary>
        /// Leitura de definições de símbolos importados
        /// </summary>
        /// <param name="strReader"></param>
        /// <returns></returns>
        public bool AddSymDefRef(StreamReader strReader)
        {
            // Imports into the Import group. The second field is the symbol name and the third is
            // the remark; the physical address is left empty and the offset is set to "0". For
            // example, the line X5.3, N, r gives base X5 and bit 3 for symbol N. Lines with a
            // wrong field count or a blank or single-space name are reported and skipped, and the
            // method returns true in every case.
            string sLine;
            while ((sLine = strReader.ReadLine()) != null)
            {
                string[] str;
                string[] astr;

                // Each line must hold exactly three tab-separated fields; the first is split at
                // '.' into base and bit; a field without a dot gives an empty bit.
                str = sLine.Split(new char[] { '\t' });
                astr = str[0].Split(new char[] { '.' });

                if (str.Length != 3 || str[1] == "" || str[1] == " ")
                {
                    VELRETORMessageBox.Show("Invalid line: \"" + sLine + "\"");
                    continue;
                }
                PlcSymbTable.AddSymb(str[1], "", str[2], astr[0], "0", astr.Length > 1 ? astr[1] : "", PlcSymb.tPlcSymb.GroupEnum.Import);
            }
            // Rows are rebuilt once, after all lines have gone into the table.
            if (SortBySymbol)
                SortBySym();
            if (SortByPhysical)
                SortByPhys();
            fModified = true;
            return true;
        }

        /// <summary>
        /// Leitura de arquivo txt, tsv ou csv
        /// </summary>
        /// <param name="strReader"></param>
        /// <param name="iRes"></param>
        /// <returns></returns>
        public bool OpenAllSym(StreamReader strReader, ImportSymbolsForm.ImportResults iRes)
        {
            // Replace empties rows and table before reading; the other modes add to what is
            // already there.
            if (iRes == ImportSymbolsForm.ImportResults.Replace)
            {
                base.Items.Clear();
                PlcSymbTable.Clear();
            }

            string sLine;
            while ((sLine = strReader.ReadLine()) != null)
            {
                string[] str;

                str = sLine.Split(new char[] { '\t' });
                // A line needs at least a symbol field and a physical field; shorter lines are
                // reported and skipped.
                if (str.Length < 2)
                {
                    VELRETORMessageBox.Show("Invalid line: \"" + sLine + "\"");
                    continue;
                }

                if (str[0].Length == 0)  // Symbol is empty in this line
                    str[0] = str[1];  // Phys is considered the symbol

                if (str.Length == 2)  // Remark is empty in this line
                    str = new string[] { str[0], str[1], "" };

                // AddAndReplace first deletes any symbol with the same name, so the imported one
                // takes its place.
                if (iRes == ImportSymbolsForm.ImportResults.AddAndReplace)
                    PlcSymbTable.DelSymb(str[0]);


                // The field count picks the arguments. Five fields add base and offset, and six
                // add bit too. Three, four or more than six fields use only the first three, so a
                // four-field line drops its fourth field.
                if (str.Length == 5)
                    PlcSymbTable.AddSymb(str[0], str[1], str[2], str[3], str[4], "", PlcSymb.tPlcSymb.GroupEnum.Import);
                else if (str.Length == 6)
                    PlcSymbTable.AddSymb(str[0], str[1], str[2], str[3], str[4], str[5], PlcSymb.tPlcSymb.GroupEnum.Import);
                else
                    PlcSymbTable.AddSymb(str[0], str[1], str[2], "", "", "", PlcSymb.tPlcSymb.GroupEnum.Import);
            }

            // The imported lines only went into the table; the rows come from this rebuild with
            // the current sort.
            if (SortBySymbol)
                SortBySym();
            if (SortByPhysical)
                SortByPhys();
            fModified = true;
            return true;
        }

        /// <summary>
        /// Links each symbol to its base symbol, then fills the rows from the table in symbolic
        /// order. It doesn't raise Eventmodify.
        /// </summary>
        internal void Open()
        {
            base.Items.Clear();

            PlcSymb.tPlcSymb PlcSymb = null;
            PlcSymbTable.GetBySymbInit();
            while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
            {
                // A symbol whose base can't be found is reported, detached from the base with
                // offset 0 and marked damaged, which CheckDamaged later turns into an exception.
                // Otherwise its name is recorded in the base's BasedOnMe list.
                if (PlcSymb.BaseName != "")
                {
                    PlcSymb.tPlcSymb PlcSymb2 = GetSymb(PlcSymb.BaseName);
                    if (PlcSymb2 == null)
                    {
                        VELRETORMessageBox.Show(null, "(44) " + PLC_Language.Err44_1 + PlcSymb.Name + PLC_Language.Err44_2 + PlcSymb.BaseName + PLC_Language.Err44_3 + PlcSymb.Name + PLC_Language.Err44_4);
                        PlcSymb.ResetBaseName();
                        PlcSymb.Offset = 0;
                        PlcSymb.damaged = true;
                    }
                    else
                        PlcSymb2.BasedOnMe.Add(PlcSymb.Name);
                }
            }

            // The cursor is restarted for the second pass, which adds the rows.
            PlcSymbTable.GetBySymbInit();

            BeginUpdate();
            while (PlcSymbTable.GetBySymbNext(ref PlcSymb))
            {
                base.Items.Add(PlcSymb.ListViewItem);
            }
            EndUpdate();
        }
    }
}
