/*
 * Handles the ladder-diagram editor's commands: starting a new program, undo and redo, switching
 * the active ladder, finding symbol references, editing, importing and exporting symbols, find and
 * replace, and line and column edits. Almost everything works on ActiveLadder, whose Elements grid
 * is indexed [column, row], and on the symbol list in fSymbolicView. Edits that can be undone are
 * wrapped in DataBasedAction objects and run through theUndoEngine. Operations that change
 * symbols, or reload or clear the program, call theUndoEngine.Reset, because earlier actions no
 * longer match the content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelbeDor.Elements;
using MelbeDor.Undo;
using System.IO;
using PlcSymb;
using TelmeDor;
using CalraDor;
using RaldeRex;
using AlnoTo.Common;
using AlnoTo;
using Language = AlnoTo.Language;

namespace MelbeDor
{
  public partial class PlcForm : TouchForm
  {
    /// <summary>
    /// Switches to the first ladder before clearing, so ActiveLadder and oldChannel point to
    /// ladderDiagram1 afterwards. Every ladder is emptied and its history dropped. With ladderOnly
    /// false, the symbols, messages, buttons, M codes, keyboard, summary, cross-reference list and
    /// status text are cleared too. The undo engine is reset last, so no recorded action refers to
    /// the discarded content.
    /// </summary>
    void newPlc(bool ladderOnly)
    {
      SwitchChannel(ladderDiagram1);
      this.oldChannel = ladderDiagram1;

      foreach (LadderDiagramCtrl ld in LadderControls)
      {
        ld.New();
        ld.ResetHistory();
        ld.Refresh();
      }
      if (ladderOnly == false)
      {
        fSymbolicView.New();
        plcMessageView1.Clear();
        plcButtons1.Clear();
        mCodesView1.Clear();
        newKeyboard.Clear();
        summaryBox.Text = "";
        this.CrossReferenceList.Items.Clear();
        myStatusBar.Text = "";
      }

      theUndoEngine.Reset();
    }

    #region NewButton
    private void newButton_Command()
    {
      // Both Yes and No go on to clear the program; any other answer from the save prompt leaves
      // the current program untouched.
      VELRETORDialogResult dr = AskForSave();
      if (dr == VELRETORDialogResult.Yes || dr == VELRETORDialogResult.No)
      {
        newPlc();
        PlcFileName = "";

        tabControl1.SelectedIndex = 0;
        Modified = false;
        Compiled = false;

        // The review tree is rebuilt only when its tab is the visible one; otherwise
        // tabControl2_SelectedIndexChanged rebuilds it when the tab is opened.
        if (tabControl2.SelectedIndex == 1)
          RefreshPLCReview_tab2();

        // Outside the PC version the save items are disabled here, after the file name has been
        // cleared.
        if (!PCVersion)
        {
          miSave.Enabled = false;
          miSaveAs.Enabled = false;
        }
      }
    }
    #endregion

    #region Ladder Diagram Events

    void ladderDiagram1_EvTranslated()
    {
      Modified = true;
    }

    #endregion

    #region SaveFile, Save File As

    bool GetModified()
    {
      return Modified;
    }

    void ResetModified()
    {
      Modified = false;
    }

    #endregion

    #region Undo Button
    void UndoButton_Command()
    {
      // PerformUndo returns the line of the undone action, or -1 when there is no line to show.
      int line = theUndoEngine.PerformUndo();
      GoLineAfterUndo(line);
    }

    /// <summary>
    /// Scrolls only when the line is not already visible. The horizontal scroll is kept and the
    /// line number is passed as the vertical scroll value, so the ladder control interprets it as a
    /// row.
    /// </summary>
    void GoLineAfterUndo(int line)
    {
      if (line != -1)
      {
        if (ActiveLadder.NotOnTheScreen(line))
          ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, line);
      }
    }
    #endregion

    #region Redo Button
    void RedoButton_Command()
    {
      int line = theUndoEngine.PerformRedo();
      GoLineAfterUndo(line);
      // Update forces an immediate repaint after the redo, before control returns to the message
      // loop.
      this.Update();
    }
    #endregion

    #region Find References

    /// <summary>
    /// Disables every ladder, then copies the insert selection and selection mode from the current
    /// ladder to the new one. Next it moves the yellow-focus handler from the old ladder to the new
    /// one, so only the active ladder raises it, and enables the new ladder. newCh must not be
    /// null, because ActiveLadder is dereferenced after the assignment.
    /// </summary>
    private void SwitchChannel(LadderDiagramCtrl newCh)
    {
      foreach (LadderDiagramCtrl ld in LadderControls)
        ld.Enabled = false;

      if (newCh != null && ActiveLadder != null)
      {
        newCh.SelectedForInsert = ActiveLadder.SelectedForInsert;
        newCh.SelectionMode = ActiveLadder.SelectionMode;
      }

      if (yellowDelegate != null)
        ActiveLadder.EventYellowFocusedChanged -= yellowDelegate;
      ActiveLadder = newCh;
      ActiveLadder.EventYellowFocusedChanged += yellowDelegate;

      ActiveLadder.Enabled = true;
    }

    /// <summary>
    /// Undo-engine callback: Data1 is the ladder being left and Data2 the one being entered, so
    /// doing the action switches forward.
    /// </summary>
    public void DoChChanged(ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl> oldnew)
    {
      SwitchChannel(oldnew.Data2);
    }

    /// <summary>
    /// Undoing the same action switches back to the ladder that was active before (Data1).
    /// </summary>
    public void UndoChChanged(ReadOnlyInfo<LadderDiagramCtrl, LadderDiagramCtrl> oldnew)
    {
      SwitchChannel(oldnew.Data1);
    }

    #endregion

    #region FindReferences

    /// <summary>
    /// Only the text before the first comma is searched; for example "Motor,3" becomes "Motor".
    /// Every cell of ActiveLadder is scanned row by row. Each element whose IsSymbolReferenced
    /// returns non-empty text adds a row holding its Y index, its type name and that text.
    /// BeginUpdate and EndUpdate batch the list changes into a single repaint.
    /// </summary>
    public void GeneralFindRef(string s)
    {
      int comma = s.IndexOf(',');
      if (comma != -1)
        s = s.Substring(0, comma);

      WriteToStatus(PLC_Language.State_FindingReferences + ": \"" + s + "\"...");
      CrossReferenceList.BeginUpdate();
      CrossReferenceList.Items.Clear();
      // Dimension 0 of Elements is the column and dimension 1 the row; GetUpperBound gives the
      // last valid index, hence the <= loops.
      int maxY = ActiveLadder.Elements.GetUpperBound(1);
      int maxX = ActiveLadder.Elements.GetUpperBound(0);

      // Progress is reported about every tenth of the cells, but never more often than every 10
      // cells. The percentage is rounded down to tens: with maxX 9 and maxY 99, maxCycles is 891
      // and modDivision 89; at count 445, 44500/891 gives 49, shown as 40%.
      int maxCycles = maxX * maxY;
      int modDivision = maxCycles / 10;
      if (modDivision < 10)
        modDivision = 10;

      for (int y = 0; y <= maxY; y++)
      {
        for (int x = 0; x <= maxX; x++)
        {
          LadderElement el = ActiveLadder.Elements[x, y];
          if (el != null)
          {
            string ret = el.IsSymbolReferenced(s);
            if (ret.Length > 0)
              CrossReferenceList.Items.Add(new ListViewItem(new string[] { "" + el.myIndex.Y, el.GetType().Name, ret }));
          }
          int count = y * (maxX) + x + 1;
          if (count % modDivision == 0 || count == maxCycles)
            WriteToStatus(PLC_Language.State_FindingReferences + ": \"" + s + "\"..." + ((count * 100) / maxCycles) / 10 * 10 + "%");

        }
      }

      CrossReferenceList.EndUpdate();
      // An empty status clears the progress text once the scan finishes.
      WriteToStatus("");
    }

    public void FindAllRefButton_Command()
    {
      // Runs only when exactly one symbol is selected; its first column, the symbol name, is the
      // search text.
      int count = fSymbolicView.SelectedIndices.Count;
      if (count > 1	/* can't select multiple */
        || count == 0			/* none selected */
        )
        return;
      string s = fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].SubItems[0].Text;
      GeneralFindRef(s);
    }
    #endregion

    #region Symbols tab management

    /// <summary>
    /// Exact, case-sensitive match on the name column; the first match is edited, and an unknown
    /// name does nothing.
    /// </summary>
    public void EditSymbolFromPopup(string name)
    {
      for (int i = 0; i < fSymbolicView.Items.Count; i++)
        if (fSymbolicView.Items[i].SubItems[0].Text == name)
        {
          ModSymb(i);
          return;
        }
    }

    public void EditSymbolicNameButton_Command()
    {
      // No editing while EditDisabled is set; exactly one selected row is required, as in
      // FindAllRefButton_Command.
      if (EditDisabled)
        return;
      int count = fSymbolicView.SelectedIndices.Count;
      if (count > 1	/* can't select multiple */
        || count == 0)/* none selected */
        return;

      int selectedIndex = fSymbolicView.SelectedIndices[0];// As this is not multiselect, there will only be 1 selected

      ModSymb(selectedIndex);
    }

    /// <summary>
    /// Opens AddSymbolForm filled with the row's six columns and placed using the form's centre
    /// point. The old values are kept before the dialog so a rejected rename can be undone by hand.
    /// On OK the view row is changed first. IsReplaceGood then asks every ladder element that uses
    /// the old name whether it accepts the new one. A conflict restores the row and reports its row
    /// and column; otherwise the name is replaced in all diagrams. The undo engine is reset even on
    /// Cancel, because symbol edits are not recorded as undoable actions.
    /// </summary>
    private void ModSymb(int selectedIndex)
    {

      ListViewItem it = fSymbolicView.Items[selectedIndex];

      AddSymbolForm addsym = new AddSymbolForm(
        it.SubItems[0].Text,
        it.SubItems[1].Text,
        it.SubItems[2].Text,
        it.SubItems[3].Text,
        it.SubItems[4].Text,
        it.SubItems[5].Text,
        fSymbolicView,
         //New Location
         ((Location.X + (Width / 2))),
        ((Location.Y + (Height / 2))));

      //disable textboxes for enums
      if (fSymbolicView.GetGroup(it.SubItems[0].Text) == tPlcSymb.GroupEnum.NC)
        addsym.DisableTextBoxes();

      string origSymb = it.SubItems[0].Text;
      string oldType = it.SubItems[1].Text;
      string oldAdd = it.SubItems[2].Text;
      string oldRemark = it.SubItems[3].Text;
      string oldBase = it.SubItems[4].Text;
      string oldOffset = it.SubItems[5].Text;

      DialogResult dr = addsym.ShowDialog();
      if (dr == DialogResult.OK)
      {
        // The new values are written before the check so that IsReplaceGood runs against the
        // changed symbol table; the branch below restores them on conflict.
        fSymbolicView.ChangeItem(selectedIndex, addsym.SymbolicText, addsym.NewText, addsym.Remark, addsym.Base, addsym.Offset, addsym.Bit);

        // Check if the replacement will generate duplicated symbol or reference
        System.Drawing.Point ret = IsReplaceGood(origSymb, addsym.SymbolicText);
        // IsReplaceGood returns (-1,-1) when no element objects, so a non-negative X marks the
        // conflicting element: X is its column and Y its row in the message.
        if (ret.X >= 0)
        {
          // restore changes in symbol
          fSymbolicView.ChangeItem(selectedIndex, origSymb, oldType, oldAdd, oldRemark, oldBase, oldOffset);

          VELRETORMessageBox.Show(this, "(17) " + PLC_Language.Err17 + ret.Y + PLC_Language.ErrCol + ret.X);
        }
        else
        {
          // Arguments are match whole word, case-insensitive, search in comments and split.
          // DoReplaceAll always uses Replacer.StaticReplace rather than String.Replace.
          DoReplaceAll(origSymb, addsym.SymbolicText, true, false, true, true);
        }

        // Re-sorted by physical address after every accepted edit, whether or not the rename was
        // rolled back.
        fSymbolicView.SortByPhys();
      }
      addsym.Dispose();

      theUndoEngine.Reset();
    }
    #endregion

    #region Sort Click
    public void SortBySymbol_Command()
    {
      fSymbolicView.SortBySym();
    }

    public void SortByPhysical_Command()
    {
      fSymbolicView.SortByPhys();
    }
    #endregion

    #region

    void SaveSymbolsButton_Command()
    {
      // Writes the whole symbol table to a chosen file. On a non-PC version, overwriting an
      // existing file is refused when NCAccessProtect[0] is set.
      FileDialogSaveNew fd = new FileDialogSaveNew(this);
      DialogResult result = fd.ShowDialog();
      if (result == DialogResult.OK)
      {
        try
        {
          FileInfo fi = new FileInfo(fd.FileName);
          bool isExisting = fi.Exists;
          if (PCVersion == false && isExisting == true && State.NCAccessProtect[0])
          {
            VELRETORMessageBox.Show(this, Language.AccessPlc + "\r\n" + Language.AccessPlc00_DIR);
            return;
          }
          // FileMode.Create replaces any existing content. The using block flushes and closes the
          // writer before the file-modified event fires, so listeners see the complete file.
          using (StreamWriter sw = new StreamWriter(File.Open(fd.FileName, FileMode.Create)))
          {
            fSymbolicView.Export(sw);
          }
          // XINTERFACE: signal changes on files
          VELRETOREventClass.EventFileModifiedFire(fd.FileName, isExisting);

        }
        catch (Exception ex)
        {
          // Any I/O failure is shown to the user rather than propagated.
          VELRETORMessageBox.Show(this, ex.Message);
        }
      }
      fd.Dispose();

      // Histories and the undo engine are reset however the dialog ended.
      foreach (LadderDiagramCtrl ld in LadderControls)
        ld.ResetHistory();

      theUndoEngine.Reset();
    }

    /// <summary>
    /// byRef reads the file through AddSymDefRef and ignores iRes; otherwise OpenAllSym receives
    /// the import choice. A false return shows error 18 or 19, and an exception, such as an
    /// unreadable file, shows error 20 with its message. The reader is closed by the using block in
    /// every case.
    /// </summary>
    private void PerformLoadSyms(bool byRef, string FileName, ImportSymbolsForm.ImportResults iRes)
    {
      try
      {
        using (System.IO.StreamReader sr = new System.IO.StreamReader(FileName))
        {
          if (byRef)
          {
            if (!fSymbolicView.AddSymDefRef(sr))
            {
              VELRETORMessageBox.Show(this, "(18) " + PLC_Language.Err18);
            }
          }
          else
          {
            if (!fSymbolicView.OpenAllSym(sr, iRes))
            {
              VELRETORMessageBox.Show(this, "(19) " + PLC_Language.Err19);
            }
          }
        }
      }
      catch (Exception ex)
      {
        VELRETORMessageBox.Show(this, "(20) " + PLC_Language.Err20 + ex.Message);
      }
    }

    void LoadSyms(bool byRef)
    {
      FileDialogOpenNew fd = new FileDialogOpenNew(this);
      DialogResult result = fd.ShowDialog();
      if (result == DialogResult.OK)
      {
        // No is the default button, so confirming the import needs an explicit Yes.
        VELRETORDialogResult answer = VELRETORMessageBox.Show(this,
          TelmeDor.CommonText.TextImportThisFile + "\r\n" + fd.FileName,
          "Import",
          VELRETORMessageBoxButtons.YesNo,
          VELRETORMessageBoxIcon.Question,
          VELRETORMessageBoxDefaultButton.Button2);
        if (answer != VELRETORDialogResult.Yes)
          return;

        if (byRef)
        {
          // The by-reference path needs no import options; ImportResults.Cancel is passed only to
          // fill the parameter, which PerformLoadSyms does not read for byRef.
          PerformLoadSyms(byRef, fd.FileName, ImportSymbolsForm.ImportResults.Cancel);
        }
        else
        {
          // The options form is shown topmost with the form's softkeyForm; the symbols are loaded
          // only if it closes with OK.
          using (ImportSymbolsForm isf = new ImportSymbolsForm())
          {
            isf.softkeyForm = this.softkeyForm;
            isf.TopMost = true;
            if (isf.ShowDialog() == DialogResult.OK)
              PerformLoadSyms(byRef, fd.FileName, isf.ImportResult);
          }
        }
        // Every diagram is marked modified once the import is confirmed, even if the options form
        // was cancelled.
        foreach (LadderDiagramCtrl ldc in GetLadderDiagrams())
          ldc.Modified = true;
      }
      fd.Dispose();

      theUndoEngine.Reset();
    }

    void LoadSymbolsButton_Command()
    {
      // The button always uses the full import with options, not the by-reference path.
      LoadSyms(false);
    }

    #region ListViewClick
    /// <summary>
    /// The first column holds the row number written by GeneralFindRef. The element in column 0 of
    /// that row gets the yellow focus and the view scrolls to it. Any failure, such as no
    /// selection, an unparsable number or a row out of range, is swallowed, so the activation
    /// simply does nothing.
    /// </summary>
    private void CrossReferenceList_ItemActivate(object sender, EventArgs e)
    {
      int itemN = 0;
      try
      {
        itemN = Convert.ToInt32(CrossReferenceList.Items[CrossReferenceList.SelectedIndices[0]].SubItems[0].Text);
        ActiveLadder.YellowFocused = ActiveLadder.Elements[0, itemN];// Don't want to swith yellow to a different usage of Element.
        ActiveLadder.AutoScrollPosition = new Point(0, itemN);
      }
      catch { }
    }
    #endregion

    #endregion

    #region check Symbolic
    #region Replace    
    // return PointNegative if all replace looks good
    // ret.X is the column of Conflict
    // ret.Y is the Row of Conflict
    private Point IsReplaceGood(string what, string replaceWith)
    {
      // Scans every diagram column by column. An element counts only when one of its five name or
      // index fields equals the old text exactly (case-sensitive ==). The first element whose own
      // check rejects the new text ends the search.
      foreach (LadderDiagramCtrl ldc in GetLadderDiagrams())
      {
        LadderElement[,] elems = ldc.Elements;
        int maxX = elems.GetUpperBound(0);
        int maxY = elems.GetUpperBound(1);

        for (int x = elems.GetLowerBound(0); x <= maxX; x++)
        {
          for (int y = elems.GetLowerBound(1); y <= maxY; y++)
          {
            LadderElement le = elems[x, y];
            if (le == null)
              continue;
            if (le.ElemName == what && !le.IsThisElemNameGood(replaceWith))
              return le.myIndex;
            if (le.ElemIndex == what && !le.IsThisElemIndexOk(replaceWith))
              return le.myIndex;
            if (le.ElemIndex2nd == what && !le.IsThisElemIndex2Ok(replaceWith))
              return le.myIndex;
            if (le.ElemIndex3rd == what && !le.IsThisElemIndex3Ok(replaceWith))
              return le.myIndex;
            if (le.ElemIndex4th == what && !le.IsThisElemIndex4Ok(replaceWith))
              return le.myIndex;
          }
        }
      }
      return new Point(-1, -1);
    }

    /// <summary>
    /// Works only on the yellow-focused element of the active ladder with the given replace mode.
    /// The ladder is marked modified and repainted even when no element is focused or nothing
    /// matched.
    /// </summary>
    public void DoReplace(string what, string replaceWith, bool iMatchWhole, bool iMatchCase, bool normal, bool iSearchInComments, bool iSplit)
    {
      LadderElement le = ActiveLadder.YellowFocused;
      DoReplaceElement(what, replaceWith, iMatchWhole, iMatchCase, le, normal, iSearchInComments, iSplit);

      ActiveLadder.Modified = true;

      ActiveLadder.Refresh();
    }

    /// <summary>
    /// A null element is ignored. Each of the five fields is changed only when Contains matches it
    /// under the whole-word, case and split options. normal uses String.Replace, which replaces
    /// every ordinal occurrence; otherwise Replacer.StaticReplace is used. Each field has its own
    /// try, so a setter that throws leaves that field unchanged without stopping the remaining
    /// fields.
    /// </summary>
    private void DoReplaceElement(string what, string replaceWith, bool iMatchWhole, bool iMatchCase, LadderElement le, bool normal, bool iSearchInComments, bool iSplit)
    {
      if (le != null)
      {
        if (LadderElement.Contains(le.ElemName, what, iMatchWhole, iMatchCase, iSplit))
          try
          {
            if (normal)
              le.ElemName = le.ElemName.Replace(what, replaceWith);
            else le.ElemName = Replacer.StaticReplace(le.ElemName, what, replaceWith);
          }
          catch { }

        if (LadderElement.Contains(le.ElemIndex, what, iMatchWhole, iMatchCase, iSplit))
          try
          {
            if (normal)
              le.ElemIndex = le.ElemIndex.Replace(what, replaceWith);
            else le.ElemIndex = Replacer.StaticReplace(le.ElemIndex, what, replaceWith);
          }
          catch { }

        if (LadderElement.Contains(le.ElemIndex2nd, what, iMatchWhole, iMatchCase, iSplit))
          try
          {
            if (normal)
              le.ElemIndex2nd = le.ElemIndex2nd.Replace(what, replaceWith);
            else le.ElemIndex2nd = Replacer.StaticReplace(le.ElemIndex2nd, what, replaceWith);
          }
          catch { }

        if (LadderElement.Contains(le.ElemIndex3rd, what, iMatchWhole, iMatchCase, iSplit))
          try
          {
            if (normal)
              le.ElemIndex3rd = le.ElemIndex3rd.Replace(what, replaceWith);
            else le.ElemIndex3rd = Replacer.StaticReplace(le.ElemIndex3rd, what, replaceWith);
          }
          catch { }

        if (LadderElement.Contains(le.ElemIndex4th, what, iMatchWhole, iMatchCase, iSplit))
          try
          {
            if (normal)
              le.ElemIndex4th = le.ElemIndex4th.Replace(what, replaceWith);
            else le.ElemIndex4th = Replacer.StaticReplace(le.ElemIndex4th, what, replaceWith);
          }
          catch { }
      }
    }

    /// <summary>
    /// Visits every cell of every diagram, null cells included, because DoReplaceElement skips
    /// them, always with normal false. Each diagram is marked modified and repainted even if
    /// nothing changed. No undo action is recorded.
    /// </summary>
    public void DoReplaceAll(string what, string replaceWith, bool iMatchWhole, bool iMatchCase, bool iSearchInComments, bool iSplit)
    {
      foreach (LadderDiagramCtrl ldc in GetLadderDiagrams())
      {
        LadderElement[,] elems = ldc.Elements;
        int maxX = elems.GetUpperBound(0);
        int maxY = elems.GetUpperBound(1);

        for (int x = elems.GetLowerBound(0); x <= maxX; x++)
        {
          for (int y = elems.GetLowerBound(1); y <= maxY; y++)
          {
            LadderElement le = elems[x, y];
            DoReplaceElement(what, replaceWith, iMatchWhole, iMatchCase, le, false, iSearchInComments, iSplit);
          }
        }
        ldc.Modified = true;
        ldc.Refresh();
      }
    }
    #endregion

    #region Find
    void FindButton_Command()
    {
      // farfOpen allows only one find dialog at a time; farf_Closed clears it when that dialog
      // closes.
      if (farfOpen == true)
        return;

      farf = new FindAndReplaceForm(this);
      farf.TopMost = true;
      farf.Closed += new System.EventHandler(farf_Closed);
      farfOpen = true;
      // ShowWindow opens the dialog without blocking this form.
      farf.ShowWindow();
    }

    private void farf_Closed(object sender, EventArgs e)
    {
      farfOpen = false;
    }

    /// <summary>
    /// The search starts at the yellow-focused cell, or at (0,0) when nothing is focused. If no
    /// match is found, a message is shown and the search restarts from the far end: backward from
    /// the last cell, forward from (0,0). The element found receives the yellow focus inside
    /// FindInElement.
    /// </summary>
    public void FindLadderElement(string FindWhat, bool iMatchWhole, bool iMatchCase, bool iBackWard, bool iSearchInComments, bool iSplit)
    {
      int x = 0;
      int y = 0;

      if (ActiveLadder.YellowFocused != null)
      {
        y = ActiveLadder.YellowFocused.myIndex.Y;
        x = ActiveLadder.YellowFocused.myIndex.X;
      }

      if (iBackWard)
      {
        if (!FindLadderElementFrom(FindWhat, x, y, iMatchWhole, iMatchCase, iBackWard, iSearchInComments, iSplit))
        {
          // GetArraySize returns counts, so subtracting 1 gives the last column and row indices.
          int arrayY = ActiveLadder.GetArraySizeY() - 1;
          int arrayX = ActiveLadder.GetArraySizeX() - 1;
          VELRETORMessageBox.Show(this, PLC_Language.Err21);
          FindLadderElementFrom(FindWhat, arrayX, arrayY, iMatchWhole, iMatchCase, iBackWard, iSearchInComments, iSplit);
        }
      }
      else
      {
        if (!FindLadderElementFrom(FindWhat, x, y, iMatchWhole, iMatchCase, iBackWard, iSearchInComments, iSplit))
        {
          VELRETORMessageBox.Show(this, PLC_Language.Err22);
          FindLadderElementFrom(FindWhat, 0, 0, iMatchWhole, iMatchCase, iBackWard, iSearchInComments, iSplit);
        }
      }
    }

    /// <summary>
    /// With allLine the whole row j is scanned in the chosen direction. Otherwise only the cells
    /// strictly after startFrom (forward) or before it (backward) are tested, so the start cell
    /// itself is never re-matched. The first hit returns true.
    /// </summary>
    private bool FindInLine(string FindWhat, int j, bool iMatchWhole, bool iMatchCase, int startFrom,
      bool iBackward, bool allLine, bool iSearchInComments, bool iSplit)
    {
      if (allLine)
      {
        if (iBackward)
        {
          for (int i = ActiveLadder.GetArraySizeX() - 1; i >= 0; i--)
          {
            if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
              return true;
          }
        }
        else
        {
          for (int i = 0; i < ActiveLadder.GetArraySizeX(); i++)
          {
            if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
              return true;
          }
        }
      }
      else
      {
        if (iBackward)
        {
          for (int i = startFrom - 1; i >= 0; i--)
          {
            if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
              return true;
          }
        }
        else
        {
          for (int i = startFrom + 1; i < ActiveLadder.GetArraySizeX(); i++)
          {
            if (FindInElement(i, j, FindWhat, iMatchWhole, iMatchCase, iSearchInComments, iSplit))
              return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Matches on any of the five name or index fields or the icon name, and on the comment only
    /// when iSearchInComments is set. A hit scrolls to row j and moves the yellow focus there; that
    /// side effect is what shows the result.
    /// </summary>
    private bool FindInElement(int i, int j, string FindWhat, bool iMatchWhole, bool iMatchCase, bool iSearchInComments, bool iSplit)
    {
      LadderElement pl = ActiveLadder.Elements[i, j];
      if (pl != null
        && (LadderElement.Contains(pl.ElemName, FindWhat, iMatchWhole, iMatchCase, iSplit)
        || LadderElement.Contains(pl.ElemIndex, FindWhat, iMatchWhole, iMatchCase, iSplit)
        || LadderElement.Contains(pl.ElemIndex2nd, FindWhat, iMatchWhole, iMatchCase, iSplit)
        || LadderElement.Contains(pl.ElemIndex3rd, FindWhat, iMatchWhole, iMatchCase, iSplit)
        || LadderElement.Contains(pl.ElemIndex4th, FindWhat, iMatchWhole, iMatchCase, iSplit)
        || LadderElement.Contains(pl.IconName, FindWhat, iMatchWhole, iMatchCase, iSplit)
        || (iSearchInComments && LadderElement.Contains(pl.Comment, FindWhat, iMatchWhole, iMatchCase, iSplit))
        ))
      {
        ActiveLadder.AutoScrollPosition = new Point(0, j);
        ActiveLadder.YellowFocused = pl;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Walks the rows from y toward row 0 or the last row. j != y makes only the starting row a
    /// partial scan. For example, a forward start at (3,5) tests row 5 from column 4, then rows 6
    /// onward in full.
    /// </summary>
    private bool FindLadderElementFrom(string FindWhat, int x, int y, bool iMatchWhole, bool iMatchCase, bool iBackWard, bool iSearchInComments, bool iSplit)
    {
      if (iBackWard)
      {
        for (int j = y; j >= 0; j--)
        {
          if (FindInLine(FindWhat, j, iMatchWhole, iMatchCase, x, iBackWard, j != y, iSearchInComments, iSplit))
            return true;
        }
      }
      else
      {
        for (int j = y; j < ActiveLadder.GetArraySizeY(); j++)
        {
          if (FindInLine(FindWhat, j, iMatchWhole, iMatchCase, x, iBackWard, j != y, iSearchInComments, iSplit))
            return true;
        }
      }
      return false;
    }
    #endregion

    #region check symbolic

    public void CheckSymBut_Command()
    {
      // Symbol checking is blocked while EditDisabled, like symbol editing.
      if (EditDisabled)
        return;
      fSymbolicView.CheckIt();
    }

    #endregion

    #region Columns
    private void SymbolicView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      // Only the first two columns sort: 0 by symbol name, 1 by physical address; clicks on other
      // columns are ignored.
      switch (e.Column)
      {
        case 0:
          SortBySymbol_Command();
          break;
        case 1:
          SortByPhysical_Command();
          break;
      }
    }

    private void sizeofRhEl_ValueChanged(object sender, System.EventArgs e)
    {
    }
    #endregion

    #region LADDER

    #region mouse move
    private void ladderDiagram1_MouseUp(object sender, MouseEventArgs e)
    {
    }

    private void ladderDiagram1_MouseMove(object sender, MouseEventArgs e)
    {
    }
    #endregion

    #region line manipulation
    public void miDeleteSelectedLines_Command()
    {
      // Deletes every row from the lowest to the highest selected row, including unselected rows
      // between them. Selecting rows 4 and 7 gives the range (4, 4), which deletes rows 4 to 7.
      // DoAction runs DeleteLine now and keeps UndoDeleteLine for undo; minLine is the line
      // attached to the action.
      if (ActiveLadder.SelectedItems.Count == 0)
        return;

      int minLine, maxLine;
      SearchMinMaxLine(out minLine, out maxLine, ActiveLadder.SelectedItems);
      var rct = new ReadOnlyInfo<int, int>(minLine, maxLine - minLine + 1);
      DataBasedAction<ReadOnlyInfo<Int32, Int32>> dba = new DataBasedAction<ReadOnlyInfo<Int32, Int32>>(rct, "Delete Selected Line", minLine);
      dba.DataBasedEvent += ActiveLadder.DeleteLine;
      dba.DataBasedUndoEvent += ActiveLadder.UndoDeleteLine;
      theUndoEngine.DoAction(dba);
    }

    /// <summary>
    /// minLine is seeded from the first non-null element so the minimum is not pinned at 0; maxLine
    /// starts at 0. An empty or all-null collection yields 0 for both. Arrays of LadderElement are
    /// accepted through array covariance to ICollection&lt;SelectionControlItem&gt;.
    /// </summary>
    private void SearchMinMaxLine(out int minLine, out int maxLine, ICollection<SelectionControlItem> searchInThis)
    {
      minLine = 0; foreach (LadderElement le in searchInThis)
        if (le != null) { minLine = le.myIndex.Y; break; }
      maxLine = 0;
      foreach (LadderElement le in searchInThis)
        if (le != null)
        {
          if (le.myIndex.Y < minLine)
            minLine = le.myIndex.Y;
          if (le.myIndex.Y > maxLine)
            maxLine = le.myIndex.Y;
        }
    }

    public void miCreateLinesAndPaste_Command()
    {
      // Needs a non-empty clipboard and a focused element; otherwise nothing happens.
      LadderElement[] selItems = ActiveLadder.getClipBoard(false);
      if (selItems == null)
        return;
      if (selItems.Length == 0)
        return;

      if (ActiveLadder.YellowFocused == null)
        return;

      int minLine, maxLine;
      SearchMinMaxLine(out minLine, out maxLine, selItems);
      int numLines = maxLine - minLine + 1;
      // The focus column is read before InsertNewLine, and the focus row after it, so the paste
      // goes to the rows just created.
      int yel_X = ActiveLadder.YellowFocused.myIndex.X;

      InsertNewLine(numLines, false);

      int oldyellow_y = ActiveLadder.YellowFocused.myIndex.Y;

      // Collects the column-0 element of each new row for DeleteItems.
      LadderElement[] lesToDelete = new LadderElement[numLines];
      for (int j = 0; j < numLines; j++)
        lesToDelete[j] = ActiveLadder.Elements[0, oldyellow_y + j];

      LadderElement le;
      // A neighbouring column-0 element is taken from the row above the new block, or failing that
      // the row below. When neither exists the command stops after inserting the rows, without
      // pasting.
      if (oldyellow_y > 0 && ActiveLadder.Elements[0, oldyellow_y - 1] != null)
        le = ActiveLadder.Elements[0, oldyellow_y - 1];
      else if (ActiveLadder.Elements[0, oldyellow_y + numLines] != null)
        le = ActiveLadder.Elements[0, oldyellow_y + numLines];
      else
        return; // strange
      DeleteItems(lesToDelete, le);
      ExecutePaste(le, new Point(yel_X, oldyellow_y), false);
    }
    #endregion

    #region other
    #region WordInvert
    /// <summary>
    /// Requires a focused element. The same DoInvertCondition handler serves as both do and undo,
    /// relying on a second inversion to restore the first.
    /// </summary>
    public void miInvertCondition_Command()
    {
      if (ActiveLadder.YellowFocused == null)
        return;

      int x = ActiveLadder.YellowFocused.myIndex.X, j = ActiveLadder.YellowFocused.myIndex.Y;
      DataBasedAction<ReadOnlyInfo<int, int>> dba = new DataBasedAction<ReadOnlyInfo<int, int>>(new ReadOnlyInfo<int, int>(x, j), "Invert condition", j);
      dba.DataBasedEvent += ActiveLadder.DoInvertCondition;
      dba.DataBasedUndoEvent += ActiveLadder.DoInvertCondition;
      theUndoEngine.DoAction(dba);
    }
    #endregion

    #region Insert Column    
    public void miInsertColumn_Command()
    {
      InsertColumn();
    }

    /// <summary>
    /// Asks how many columns to move the selection right, in a dialog centred over the form. The
    /// selection is copied, deleted with ExecuteDelete, and pasted again at pt. Then the selection
    /// rectangle is redrawn from the shifted leMax to the shifted leMin. Any exception, such as a
    /// non-numeric entry, is swallowed.
    /// </summary>
    private void InsertColumn()
    {
      Question question = new Question(PLC_Language.Insert_Column_title);
      question.Location = new System.Drawing.Point((Width - question.Width) / 2 + Location.X, (Height - question.Height) / 2 + Location.Y);
      question.ShowDialog();
      if (question.DialogResult == DialogResult.OK)
      {
        try
        {
          int number = Convert.ToInt32(question.NudLnNr.Text);

          ActiveLadder.Copy(true);
          LadderElement[] selItems = ActiveLadder.getClipBoard(true);
          if (selItems == null)
            return;
          if (selItems.Length == 0)
            return;

          // leMax is replaced by any element with a smaller X or Y, and leMin by any with a larger
          // X or Y. Both start at the first clipboard entry.
          LadderElement leMax = selItems[0];
          LadderElement leMin = selItems[0];
          foreach (LadderElement le in selItems)
          {
            if (le != null)
            {
              if (le.myIndex.X < leMax.myIndex.X
                || le.myIndex.Y < leMax.myIndex.Y)
                leMax = le;

              if (le.myIndex.X > leMin.myIndex.X
                || le.myIndex.Y > leMin.myIndex.Y)
                leMin = le;
            }
          }
          // Same row, moved right by number: with leMax at (1,3) and number 2, the paste goes to
          // (3,3).
          Point pt = new Point(leMax.myIndex.X + number, leMax.myIndex.Y);

          bool icallThreads = false;
          ExecuteDelete(icallThreads, true);

          ExecutePaste(ActiveLadder.YellowFocused, pt, true);
          ActiveLadder.DownLocation = new Point(leMax.myIndex.X + number, leMax.myIndex.Y);
          ActiveLadder.RefreshSelectionWithoutCheckingMouseDown(new Point(leMin.myIndex.X + number, leMin.myIndex.Y));
        }
        catch { }
      }
    }
    #endregion

    #endregion
    #endregion
    #endregion

    private void menuItem3_Click(object sender, System.EventArgs e)
    {
      menuItem3_Command();
    }

    #region special PRINT

    public event PrintDelegate PrintEvent;
    #endregion

    #region special exp
    #region explosion 
    private void miLoadNC_Click(object sender, System.EventArgs e)
    {
      miLoadNC_Command();
    }

    private bool AreYouSure(string MainText)
    {
      // Appends the Err23 text to the question and makes Yes the default button; returns true only
      // for Yes.
      VELRETORDialogResult ndr = VELRETORMessageBox.Show(this, MainText + "\r\n" + PLC_Language.Err23,
        null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
      return (ndr == VELRETORDialogResult.Yes);
    }

    private void menuItemDelNC_Click(object sender, System.EventArgs e)
    {
      // The clicked menu item's Text is passed on to identify which entry to delete.
      menuItemDelNC_Command(((VelretorMenuItem)sender).Text);
    }

    private void menuDelImported_Click(object sender, System.EventArgs e)
    {
      menuDelImported_Command(((VelretorMenuItem)sender).Text);
    }

    private void importNCSymbols_Click(object sender, System.EventArgs e) { importNCSymbols_Command(); }
    private void exportNCSymbols_Click(object sender, System.EventArgs e) { exportNCSymbols_Command(); }
    #endregion
    #endregion

    #region tree view
    private void reviewBox_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // While EnableReviewAfterSelect is false, selection changes leave the ladder untouched.
      if (EnableReviewAfterSelect)
      {
        try
        {
          // Each node's Tag holds a row number as a boxed int. A null node or a tag of another
          // type throws, and the exception is swallowed.
          int itemN = (int)reviewBox.SelectedNode.Tag;
          ActiveLadder.YellowFocused = ActiveLadder.Elements[0, itemN];
          ActiveLadder.AutoScrollPosition = new Point(0, itemN);

        }
        catch { }
      }
    }

    private void tabControl2_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (tabControl2.SelectedIndex == 1)
        RefreshPLCReview_tab2();
    }

    /// <summary>
    /// Returns true when the review content differs from the previous call. Each ladder adds its
    /// review lines, labelled with its tab page text, to one list. NumberOfElements holds one count
    /// for each of two ladders. A count change updates OldNumbofElement and returns at once,
    /// without storing the new list in Olditems. Otherwise the lists are compared item by item,
    /// Olditems is replaced with the current list, and an exception also reports a change.
    /// </summary>
    bool CompareTreeview()
    {
      List<string> MyItems = new List<string>();
      int[] NumberOfElements = new int[2];

      for (int i = 0; i < LadderControls.Count; i++)
      {
        LadderDiagramCtrl ldc = LadderControls[i];
        NumberOfElements[i] = ldc.ReviewList(MyItems, tabControl1.TabPages[i].Text);
      }

      bool IsDiff = false;

      for (int i = 0; i < LadderControls.Count; i++)
      {
        if (NumberOfElements[i] != OldNumbofElement[i])
        {
          OldNumbofElement[i] = NumberOfElements[i];
          IsDiff = true;
        }
      }

      if (IsDiff)
        return true;

      try
      {
        if (Olditems.Count == MyItems.Count)
        {
          for (int i = 0; i < MyItems.Count; i++)
          {
            if (Olditems[i] != MyItems[i])
            {
              IsDiff = true;
              break;
            }
          }
        }
        else
          IsDiff = true;

        Olditems.Clear();
        Olditems.AddRange(MyItems);
      }
      catch (Exception)
      {
        return true;
      }

      return IsDiff;
    }
    #endregion
  }
}
