/*
 * Handles the PLC editor form's review tree, tab switching, menu commands, and mouse and keyboard
 * input for whichever ladder diagram is active. Most click handlers just forward to a matching
 * _Command method, so menus, soft keys and shortcuts can share the same action. Switching tabs and
 * set/reset conversion go through theUndoEngine as undoable actions. Loading, deleting or
 * importing NC and imported symbols clears the undo history. OnMouseDown sets bMouseDown and
 * bLeftSideNr, which OnMouseMove and the double-click handlers read later. OnKeyDown and OnKeyUp
 * keep SHIFTKey in step with the Shift key, and OnMouseMove reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Runtime;
using Microsoft.Win32;

using TelmeDor;

using MelbeDor.Undo;
using MelbeDor.Elements;
using MelbeDor.Icons;
using CalraDor;

namespace MelbeDor
{
    public partial class PlcForm : TouchForm
    {
        /// <summary>
        /// Rebuilds the review tree from every ladder control, but only when CompareTreeview
        /// returns true. EnableReviewAfterSelect is false while that check runs and is true again
        /// on both exit paths.
        /// </summary>
        void RefreshPLCReview_tab2()
        {
            EnableReviewAfterSelect = false;

            if (CompareTreeview())
            {
                // BeginUpdate and EndUpdate wrap the clear and refill, so the tree is redrawn once
                // rather than once per added node.
                this.reviewBox.BeginUpdate();
                this.reviewBox.Nodes.Clear();

                EnableReviewAfterSelect = true;
                // Each ladder is labelled with the tab page at the same index, so LadderControls
                // must stay in the same order as tabControl1's pages.
                for (int nr = 0; nr < LadderControls.Count; nr++)
                    LadderControls[nr].Review(this.reviewBox, this.tabControl1.TabPages[nr].Text);
                
                this.reviewBox.EndUpdate();

                EnableReviewAfterSelect = true;
            }
            else
            {
                EnableReviewAfterSelect = true;
            }
        }

        /// <summary>
        /// Only tab indexes 0 and 1 map to a ladder; any other index throws. The switch is recorded
        /// as an undoable action holding the previous and the new control.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LadderDiagramCtrl newControl = ladderDiagram1;

            switch (tabControl1.SelectedIndex)
            {
                case 0: newControl = ladderDiagram1;
                    break;
                case 1: newControl = ladderDiagram2;
                    break;
                default: throw new ApplicationException(PLC_Language.Err_invalid_ladder_select);
            }
            DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>> dba = new DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>>(
                new ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>(oldChannel, newControl),
                "Change Channel", -1);
            // oldChannel is updated before DoAction runs, so the next tab change records this
            // control as its previous one.
            oldChannel = newControl;
            dba.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>>.DataBasedDelegate(DoChChanged);
            dba.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl>>.DataBasedDelegate(UndoChChanged);
            // DoChChanged applies the change and UndoChChanged reverts it. The action is created
            // with -1 where SetResetConv_Command passes the focused line.
            theUndoEngine.DoAction(dba);
        }
        private void itemSelect_Click(object sender, System.EventArgs e)
        {
            itemSelect_Command();
        }

        private void selDlg_Closed(object sender, System.EventArgs e)
        {
            SelDlgOpen = false;
        }

        /// <summary>
        /// Parses the dialog's corner coordinates. An X of 0 becomes 1 and Y is left unchanged, so
        /// "0","3","5","7" selects from (1,3) to (5,7). A parse failure, or any exception from
        /// SelectFromDialog, is swallowed and nothing is selected.
        /// </summary>
        private void selDlg_Accepted(string sX1, string sY1, string sX2, string sY2)
        {
            try
            {
                int x1 = Convert.ToInt32(sX1);
                int y1 = Convert.ToInt32(sY1);
                int x2 = Convert.ToInt32(sX2);
                int y2 = Convert.ToInt32(sY2);
                if (x1 == 0) x1 = 1;
                if (x2 == 0) x2 = 1;
                ActiveLadder.SelectFromDialog(new Point(x1, y1), new Point(x2, y2));
            }
            catch { ;}
        }

        private void itemGo_Click(object sender, System.EventArgs e)
        {
            itemGo_Command();
        }

        private void miCodeBox_Click(object sender, System.EventArgs e)
        {
            miCodeBox_Command();
        }

        private void itNavFor_Click(object sender, System.EventArgs e)
        {
            ActiveLadder.Forward();
        }

        private void itNavBck_Click(object sender, System.EventArgs e)
        {
            ActiveLadder.Backward();
        }

        private void miRefreshInterVal_Click(object sender, System.EventArgs e)
        {
            miRefreshInterVal_Command();
        }

        private void miImpSymDefRef_Click(object sender, System.EventArgs e)
        {
            miImpSymDefRef_Command();
        }

        /// <summary>
        /// Writes the NC symbols to a file chosen in a save dialog. The dialog opens in the PLC
        /// directory with the NCS filter preselected.
        /// </summary>
        void exportNCSymbols_Command()
        {
            FileDialogSaveNew save = new FileDialogSaveNew(this);
            save.Filter = CommonText.TextFilesFilterNcs + "|" + CommonText.TextFilesFilterAll;
            save.FilterIndex = 1;
            save.InitialDirectory = fPlcDirName;

            if (save.ShowDialog() == DialogResult.OK)
            {
                WriteToStatus(PLC_Language.State_ExportNCSymbols + "...");
                WaitCursorOn();
                try
                {
                    FileInfo fi = new FileInfo(save.FileName);
                    bool ExistsFileName = fi.Exists;
                    bool FileOK = true;
                    // On the non-PC build, overwriting an existing file is refused when the first
                    // NCAccessProtect flag is set. A new file name is still allowed.
                    if (!PCVersion)
                    {
                        if (ExistsFileName && AlnoTo.Common.State.NCAccessProtect[0])
                        {
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            FileOK = false;
                        }
                    }

                    if (FileOK)
                    {
                        // FileMode.Create truncates an existing file. The int value of '!' is
                        // written as a 4-byte header ahead of the symbol data from SaveNCSyms.
                        using (BinaryWriter symbolizeWriter = new BinaryWriter(File.Open(save.FileName, FileMode.Create)))
                        {
                            symbolizeWriter.Write((int)'!');
                            fSymbolicView.SaveNCSyms(symbolizeWriter);
                        }
                        // Reports whether the file already existed before the write, so listeners
                        // can tell an overwrite from a new file.
                        VELRETOREventClass.EventFileModifiedFire(save.FileName, ExistsFileName);
                    }
                }
                catch (Exception e)
                {
                    VELRETORMessageBox.Show(this, "(24) " + PLC_Language.Err24 + e.Message);
                }
                // Runs after both success and a caught error, so the wait cursor and status text
                // are always restored.
                WaitCursorOff();
                WriteToStatus(PLC_Language.State_Ready);
            }
            save.Dispose();
        }

        /// <summary>
        /// Reads NC symbols from a chosen file after a Yes/No confirmation whose default button is
        /// No. Read errors are shown with code 25.
        /// </summary>
        void importNCSymbols_Command()
        {
            FileDialogOpenNew open = new FileDialogOpenNew(this);
            open.Filter = CommonText.TextFilesFilterNcs + "|" + CommonText.TextFilesFilterAll;
            open.FilterIndex = 1;
            open.InitialDirectory = fPlcDirName;

            if (open.ShowDialog() == DialogResult.OK)
                if (VELRETORMessageBox.Show(this, CommonText.TextImportThisFile + "\r\n" + open.FileName, "Import",
                    VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) ==
                    VELRETORDialogResult.Yes)
                {
                    WriteToStatus(PLC_Language.State_ImportNCSymbols + "...");
                    WaitCursorOn();
                    try
                    {
                        using (BinaryReader symbolizeReader = new BinaryReader(File.Open(open.FileName, FileMode.Open)))
                        {
                            fSymbolicView.OpenNcSyms(symbolizeReader);
                        }
                    }
                    catch (Exception e)
                    {
                        VELRETORMessageBox.Show(this, "(25) " + PLC_Language.Err25 + e.Message);
                    }
                    WaitCursorOff();
                    WriteToStatus(PLC_Language.State_Ready);
                }
            // These lines run even when the dialog or the confirmation was cancelled, so the undo
            // history is cleared in every case.
            open.Dispose();
            WriteToStatus(PLC_Language.State_OpenPLCFile);
            theUndoEngine.Reset();
            WriteToStatus(PLC_Language.State_Ready);
        }

        void menuItem3_Command()
        {
            if (PrintEvent != null) PrintEvent();
        }

        /// <summary>
        /// The dialog starts with the current timer interval. The new value is applied only on OK.
        /// </summary>
        void miRefreshInterVal_Command()
        {
            SetRefresh sr = new SetRefresh();
            sr.RefreshInterval = base.TimerInterval;
            sr.TopMost = true;
            if (sr.ShowDialog() == DialogResult.OK)
                base.TimerInterval = sr.RefreshInterval;
        }

        void miImpSymDefRef_Command()
        {
            LoadSyms(true);
        }

        /// <summary>
        /// Keeps a single modeless select dialog open. A second request only sets TopMost on the
        /// open one. SelDlgOpen is cleared again by selDlg_Closed.
        /// </summary>
        void itemSelect_Command()
        {
            if (SelDlgOpen)
            {
                if (selDlg != null)
                {
                    selDlg.TopMost = true;
                }
            }
            else
            {
                selDlg = new SelectDialog();
                selDlg.Accepted += new MelbeDor.SelectDialog.delAccepted(this.selDlg_Accepted);
                selDlg.Closed += new System.EventHandler(this.selDlg_Closed);
                selDlg.TopMost = true;
                SelDlgOpen = true;
                selDlg.Show();
            }
        }

        /// <summary>
        /// Scrolls the active ladder to a line from the Go dialog. Either it goes to the last used
        /// line, or to a typed line number if that number does not exceed the upper bound of the
        /// Elements array's second dimension.
        /// </summary>
        void itemGo_Command()
        {
            GoDialog gd = new GoDialog();
            gd.TopMost = true;
            if (gd.ShowDialog() == DialogResult.OK)
            {
                if (gd.GoEnd)
                {
                    try
                    {
                        int p;
                        // Scans column 0 from the highest line index down and stops at the first
                        // non-null element. If the upper bound is 99 and [0,40] is the last
                        // element, it scrolls to (0,40). If no element is found, p ends at 0.
                        for (p = ActiveLadder.Elements.GetUpperBound(1); p > 0; p--)
                        {
                            if (ActiveLadder.Elements[0, p] != null) break;
                        }
                        ActiveLadder.AutoScrollPosition = new System.Drawing.Point(0, p);
                    }
                    catch
                    {
                        return;
                    }                    
                }
                else
                {
                    int ladder = 0;
                    try
                    {
                        // Input that is not a number leaves the method without scrolling.
                        ladder = Convert.ToInt32(gd.Line);
                    }
                    catch
                    {
                        return;
                    }
                    if (ladder <= ActiveLadder.Elements.GetUpperBound(1))
                    {
                        ActiveLadder.AutoScrollPosition = new System.Drawing.Point(0, ladder);
                    }
                }
            }
            gd.Dispose();
        }

        /// <summary>
        /// These symbol commands are ignored while editing is disabled. Each one clears the undo
        /// history after changing the symbol table.
        /// </summary>
        public void miLoadNC_Command()
        {
            if (!this.EditDisabled)
            {
                fSymbolicView.LoadNCSymbols();
                theUndoEngine.Reset();
            }
        }

        /// <summary>
        /// Deletes all NC symbols only after AreYouSure confirms, using MainText as its prompt.
        /// </summary>
        public void menuItemDelNC_Command(string MainText)
        {
            if (!this.EditDisabled)
            {
                if (AreYouSure(MainText))
                {
                    fSymbolicView.DeleteAllNCSymbols();
                    theUndoEngine.Reset();
                }
            }
        }

        public void menuDelImported_Command(string MainText)
        {
            if (!this.EditDisabled)
            {
                if (AreYouSure(MainText))
                {
                    fSymbolicView.DeleteAllImportedSymbols();
                    theUndoEngine.Reset();

                }
            }
        }

        /// <summary>
        /// Flips the check mark and pushes the new state to every ladder control, not only the
        /// active one.
        /// </summary>
        void miCodeBox_Command()
        {
            if (miCodeBox.Checked)
            {
                miCodeBox.Checked = false;
            }
            else
            {
                miCodeBox.Checked = true;
            }

            foreach (LadderDiagramCtrl ldc in LadderControls)
                ldc.CodeDialog = miCodeBox.Checked;
        }

        void itNavBck_Command()
        {
            ActiveLadder.Backward();
        }

        void itNavFor_Command()
        {
            ActiveLadder.Forward();
        }

        void miExportLadder_Click(object sender, EventArgs e)
        {
            SaveImpl(true, true);
        }

        private void miImportLadder_Click(object sender, System.EventArgs e)
        {
            miImportLadder_Command();
        }

        void miExportLadder_Command()
        {
            SaveImpl(true ,true);
        }

        /// <summary>
        /// On success the loaded file becomes PlcFileName. On failure error 26 is shown and
        /// PlcFileName is left unchanged. Every ladder is refreshed afterwards, including when the
        /// dialog is cancelled.
        /// </summary>
        void miImportLadder_Command()
        {
            FileDialogOpenNew open = new FileDialogOpenNew(this);
            if (open.ShowDialog() == DialogResult.OK)
            {
                // kijken of het plc-bestand geopend kan worden, zo niet waarschuwing weergeven
                if (LoadPlc(open.FileName, true))
                {
                    PlcFileName = open.FileName;
                }
                else
                {
                    VELRETORMessageBox.Show(this, "(26) " + PLC_Language.Err26);
                }
            }
            open.Dispose();
            foreach (LadderDiagramCtrl ldc in LadderControls)
                ldc.Refresh();
        }

        /// <summary>
        /// Does nothing when no element has the yellow focus. The action records the focused
        /// element's column and row, and the row is also passed as the action's line.
        /// </summary>
        public void SetResetConv_Command()
        {
            if (ActiveLadder.YellowFocused == null) return;

            int hor = ActiveLadder.YellowFocused.myIndex.X;
            int vert = ActiveLadder.YellowFocused.myIndex.Y;

            int line = ActiveLadder.YellowFocused.myIndex.Y;

            DataBasedAction<ReadOnlyInfo<int, int>> dba = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(hor, vert), 
                "Set <--> Reset", line);
            dba.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DoSetResetConversion);
            // Undo calls the same DoSetResetConversion as Do, so the conversion is undone by
            // applying it a second time.
            dba.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.DoSetResetConversion);
            theUndoEngine.DoAction(dba);
        }

        private void miCompare_Click(object sender, EventArgs e)
        {
            miCompare_Command();
        }

        void miCompare_Command()
        {
            // Passes the full file path, name plus extension, along with the build flag. The
            // compare form is modal.
            CompareForm cForm = new CompareForm(PlcFileName + fPlcFileExt, PCVersion);
            cForm.softkeyForm = softkeyForm;

            cForm.ShowDialog();
        }

        private void selectionModeIcon1_Click(object sender, EventArgs e)
        { }

        private void miEditCut_Click(object sender, System.EventArgs e)
        {
            miEditCut_Command();
        }

        /// <summary>
        /// A cut is a copy followed by a delete with its flag set to true.
        /// </summary>
        void miEditCut_Command()
        {
            CopyButton_Command();
            bool Del = true;
            DelButton_Command(Del);
        }

        private void miSaveAs_Click(object sender, System.EventArgs e)
        {
            SaveAsButton_Command();
        }

        /// <summary>
        /// While the left button is held after a drag started inside the ladder, and Shift is not
        /// down, moving the pointer outside the ladder scrolls it by one step per move event.
        /// Scrolling stays within the scrollbar minimum and maximum.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (bMouseDown && !SHIFTKey)
                {
                    Point mPoint = this.PointToClient(Control.MousePosition);

                    // Past the left or top edge, scrolling happens at any distance. Past the right
                    // or bottom edge, it happens only within 30 pixels, so X at
                    // ActiveLadderLocation.X + Width + 10 scrolls right but + 40 does not.
                    if (mPoint.X < ActiveLadderLocation.X)
                    {
                        if (ActiveLadder.AutoScrollPosition.X > ActiveLadder.HorizontalScrollBarMinValue)
                            ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X - 1, ActiveLadder.AutoScrollPosition.Y);
                    }
                    if ((mPoint.X > ActiveLadderLocation.X + ActiveLadder.Width) && (mPoint.X < ActiveLadderLocation.X + ActiveLadder.Width + 30))
                    {
                        if (ActiveLadder.AutoScrollPosition.X < ActiveLadder.HorizontalScrollBarMaxValue)
                            ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X + 1, ActiveLadder.AutoScrollPosition.Y);
                    }
                    if (mPoint.Y < ActiveLadderLocation.Y)
                    {
                        if (ActiveLadder.AutoScrollPosition.Y > ActiveLadder.VerticalScrollBarMinValue)
                            ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, ActiveLadder.AutoScrollPosition.Y - 1);
                    }
                    if ((mPoint.Y > ActiveLadderLocation.Y + ActiveLadder.Height) && (mPoint.Y < ActiveLadderLocation.Y + ActiveLadder.Height + 30))
                    {
                        if (ActiveLadder.AutoScrollPosition.Y < ActiveLadder.VerticalScrollBarMaxValue)
                            ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, ActiveLadder.AutoScrollPosition.Y + 1);
                    }
                }
            }
            // On the PC build, base.OnMouseMove is not called. Instead the cursor shows the
            // element chosen for insertion, unless the ladder is in selection mode.
            if (!PCVersion)
                base.OnMouseMove(e);
            else
            {
                if ((ActiveLadder.SelectedForInsert != null) && !ActiveLadder.SelectionMode)
                    SetCursor(ActiveLadder.SelectedForInsert.Cursor_type);
            }
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            bMouseDown = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Hides any visible popup belonging to a GroupIcon in panel1 before handling the press.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            foreach (Control c in panel1.Controls)
            {
                if (c is GroupIcon)
                {
                    if (((GroupIcon)c).isf != null)
                        if (((GroupIcon)c).isf.Visible == true) ((GroupIcon)c).isf.Visible = false;
                }
            }

            // Mouse Downscrolling
            
            Point mPoint = this.PointToClient(Control.MousePosition);

            // Marks a press in the 50-pixel left strip, below the top 75 pixels, so a following
            // double click opens the Go dialog.
            bLeftSideNr = (mPoint.X < 50);
            if (bLeftSideNr && (mPoint.Y < 75)) bLeftSideNr = false;

            // A press outside the ladder's bounds switches the tool panel back to selection mode.
            if ((mPoint.X < ActiveLadderLocation.X) || (mPoint.X > ActiveLadderLocation.X + ActiveLadder.Width) 
                || (mPoint.Y < 0) 
                || (mPoint.Y > ActiveLadderLocation.Y + ActiveLadder.Height))
            {
                    this.panel1.SelectGroupIcon(this.selectionModeIcon1);
            }

            // A drag can start only inside the ladder excluding its last 20 pixels on the right
            // and bottom. A press at Width - 10 therefore leaves bMouseDown false, and no
            // auto-scroll follows.
            if ((mPoint.X > ActiveLadderLocation.X) && (mPoint.X < ActiveLadderLocation.X + ActiveLadder.Width - 20) &&
                (mPoint.Y > ActiveLadderLocation.Y)&& (mPoint.Y < ActiveLadderLocation.Y + ActiveLadder.Height -20))
            {
                bMouseDown = true;
            }
            else
            {
                bMouseDown = false;
            }

            base.OnMouseDown(e);
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
        }
        /// <summary>
        /// Opens the Go dialog only when the preceding mouse down was in the left number strip. The
        /// same check is used for both ladder controls.
        /// </summary>
        protected override void OnDoubleClick(System.EventArgs e)
        {
            if (bLeftSideNr)
                itemGo_Command();
            base.OnDoubleClick(e);
        }

        private void ladderDiagram1_DoubleClick(object sender, System.EventArgs e)
        {
            if (bLeftSideNr)
                itemGo_Command();
        }

        private void ladderDiagram2_DoubleClick(object sender, System.EventArgs e)
        {
            if (bLeftSideNr)
                itemGo_Command();
        }

        /// <summary>
        /// Ctrl+N, Ctrl+O and Ctrl+S act only when editing is enabled and Alt is not held. F7 works
        /// only on the PC build, and its result is ORed into ReCompile, so once ReCompile is true
        /// it stays true here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!this.EditDisabled)
            {
                if (e.Control && !e.Alt && (e.KeyCode == Keys.N)) newButton_Command();
                if (e.Control && !e.Alt && (e.KeyCode == Keys.O)) OpenButton_Command();
                if (e.Control && !e.Alt && (e.KeyCode == Keys.S)) SaveButton_Command();
                if (e.KeyCode == Keys.F7 && PCVersion)
                    ReCompile |= TintButton_Command();
            }

            // Pressing Shift sets DownLocation to the focused element's index, if an element is
            // focused.
            if (e.KeyCode == Keys.ShiftKey)
            {
                SHIFTKey = true;
                if (ActiveLadder.YellowFocused != null)
                    ActiveLadder.DownLocation = ActiveLadder.YellowFocused.myIndex;
            }

            // Escape returns to selection mode. On the PC build it also restores the default
            // cursor.
            if (e.KeyCode == Keys.Escape)
            {
                this.panel1.SelectGroupIcon(this.selectionModeIcon1);
                if (PCVersion) System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ShiftKey)
                SHIFTKey = false;
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Depth-first search over the control and all its descendants. It returns true on the
        /// first focused control found.
        /// </summary>
        private bool CheckFocused(Control LDC)
        {
            if (LDC.Focused) return true;

            foreach (Control ctrl in LDC.Controls)
            {
                if (CheckFocused(ctrl))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the zoom from the combo index as 75 * (index + 1) / 10 in integer arithmetic, so
        /// index 0 gives 7, index 3 gives 30 and index 9 gives 75. Each ladder then rescales and
        /// redraws.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < LadderControls.Count; i++)
            {
                LadderControls[i].bmpSize = 75 * (comboBox1.SelectedIndex + 1) / 10;
                LadderControls[i].SetScaleFactor();
                LadderControls[i].Refresh();
            }
        }

        private void MiGreenEn_Command()
        {
        }


        /// <summary>
        /// The brushes and pen are static on LadderElement, so the colours change for every
        /// element. Only the active ladder is redrawn here.
        /// </summary>
        private void MiGreenEn_Click(object sender, EventArgs e)
        {
            MiGreenEn.Checked = !MiGreenEn.Checked;

            // Turned off, the red brush becomes black, green drawing becomes transparent, and the
            // edge values are cleared after the redraw. Turned on, only the green brush and pen
            // are set again.
            if (!MiGreenEn.Checked)
            {
                MelbeDor.Elements.LadderElement.RedBrush.Color = Color.Black;
                MelbeDor.Elements.LadderElement.GreenBrush.Color = System.Drawing.Color.Transparent;
                MelbeDor.Elements.LadderElement.GreenPen.Color = System.Drawing.Color.Transparent;          
                ActiveLadder.Invalidate();
                ActiveLadder.Refresh();
                ActiveLadder.ClearEdgeValues();
            }
            else
            { 
                MelbeDor.Elements.LadderElement.GreenBrush.Color = System.Drawing.Color.FromArgb(64, 255, 64);
                MelbeDor.Elements.LadderElement.GreenPen.Color = System.Drawing.Color.FromArgb(64, 255, 64);
                ActiveLadder.Invalidate();
                ActiveLadder.Refresh();
            }


        }

        public delegate void EventNewCompileDelegate(EventArgs e);

        /// <summary>
        /// Handlers are stored in the _rNewCompile delegate field through custom add and remove
        /// accessors.
        /// </summary>
        public event PlcForm.EventNewCompileDelegate EventNewCompile
        {
            add
            {
                _rNewCompile += value;
            }
            remove
            {
                _rNewCompile -= value;
            }
        }
        /// <summary>
        /// Raises EventNewCompile with a new EventArgs. When no handler is attached, nothing
        /// happens.
        /// </summary>
        void EventNewCompileFire()
        {
            if (_rNewCompile != null)
            {
                _rNewCompile(new EventArgs());
            }
        }

        private void KeyboardPage_Click(object sender, EventArgs e)
        {

        }

        private void miversion_Command()
        {
        }

        /// <summary>
        /// An empty virtual hook. miversion_Click passes the menu item's text to it, and derived
        /// forms supply the behaviour.
        /// </summary>
        protected virtual void ShowVerisonInfo(string VerLang) 
        {
        }

        /// <summary>
        /// Enables the version and help menu items. Derived forms may override this.
        /// </summary>
        protected virtual void MenuItemEnabled()
        {
            this.miversion.Enabled = true;
            this.mihelp.Enabled = true;
        }

        private void miversion_Click(object sender, EventArgs e)
        {
            ShowVerisonInfo(miversion.Text);
        }

        /// <summary>
        /// Empty virtual hooks for the spreadsheet import/export and symbol copy/paste menus. The
        /// click handlers below call them.
        /// </summary>
        public virtual void miImport_xls_Command()
        {
 
        }

        public virtual void miExport_xls_Command()
        {

        }

        private void miImport_xls_Click(object sender, EventArgs e)
        {
            miImport_xls_Command();
        }

        private void miExport_xls_Click(object sender, EventArgs e)
        {
            miExport_xls_Command();
        } 

        public virtual void miSymbolsCopy_Command()
        { }

        public virtual void miSymbolsPaste_Command()
        { }

        /// <summary>
        /// Besides the designer components, releases the popup form, the select dialog, the ladder
        /// images and the static resources of LadderElement and ScrClientArea. Those static
        /// resources are shared, so disposing this form releases them for every user.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
           
            if (disposing)
            {
                if (farf != null)
                    farf.Dispose();

                if (selDlg != null)
                    selDlg.Dispose();

                LadderImages.Dispose();
                LadderElement.StaticDispose();
                ScrollableControl.ScrClientArea.StaticDispose();

                // Forces a full garbage collection after the disposals, before base.Dispose runs.
                System.GC.Collect();
            }

            base.Dispose(disposing);
        }



    }
}
