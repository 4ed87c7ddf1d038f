/*
 * Holds the ladder editor's editing commands: menu handlers, symbol-table dialogs, and undoable
 * changes to ladder elements, lines and the clipboard. Element edits (name, indices, tail, remark,
 * paste, insert and delete line) are each wrapped in a DataBasedAction. That action carries a
 * ReadOnlyInfo payload, a label, the affected row, and a do and an undo delegate, and is handed to
 * theUndoEngine.DoAction. Symbol additions go through a modal AddSymbolForm whose Closing handler
 * writes the new row into fSymbolicView and whose Closed handler resets the undo engine; symbol
 * deletion first scans every ladder diagram for references. The Modified property keeps the title
 * asterisk, the save and compile menu items and the Compiled flag in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MelbeDor.Elements;
using MelbeDor.Undo;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using PlcSymb;
using TelmeDor;
using CalraDor;
using AlnoTo.Direct.PLC;
using RaldeRex;

namespace MelbeDor
{
	public partial class PlcForm : TouchForm
	{
		#region Old Code

		/// <summary>
		/// Every menu handler in this region only forwards to a command method, so menu items and
		/// toolbar buttons run the same code.
		/// </summary>
		private void miCreateLinesAndPaste_Click(object sender, System.EventArgs e)
		{
			miCreateLinesAndPaste_Command();
		}

		private void miDeleteSelectedLines_Click(object sender, System.EventArgs e)
		{
			miDeleteSelectedLines_Command();
		}
		private void miFind_Click(object sender, System.EventArgs e)
		{
			FindButton_Command();
		}
		private void miDelete_Click(object sender, System.EventArgs e)
		{
			bool fAll = false;
			// Passes false for the DelButton_Command flag; its meaning is decided inside that
			// method.
			DelButton_Command(fAll);
		}
		private void miRedo_Click(object sender, System.EventArgs e)
		{
			RedoButton_Command();
		}
		private void miUndo_Click(object sender, System.EventArgs e)
		{
			UndoButton_Command();
		}
		private void miImport_Click(object sender, System.EventArgs e)
		{
			LoadSymbolsButton_Command();
		}
		private void miExport_Click(object sender, System.EventArgs e)
		{
			SaveSymbolsButton_Command();
		}
		private void miSave_Click(object sender, System.EventArgs e)
		{
			SaveButton_Command();
		}
		private void miExportPlc_Click(object sender, System.EventArgs e)
		{
			miExportPlc_Command();
		}
		private void miOpen_Click(object sender, System.EventArgs e)
		{
			OpenButton_Command();
		}
		private void miNew_Click(object sender, System.EventArgs e)
		{
			this.newButton_Command();
		}

		#endregion

		/// <summary>
		/// Both checks run on every tick and are independent, so edge values are still refreshed
		/// after stopDisplay when the PLC is not Running.
		/// </summary>
		private void PlcForm_TimerTick(object sender, System.EventArgs e)
		{
			if (PLCStates.PlcGetStatus() != PLCStates.PlcStates.Running) 
			{
				stopDisplay();
			}
	
			if (MiGreenEn.Checked)	// RefreshEdgeValue
			{
                ActiveLadder.RefreshEdgeValues();
			}
		}

		# region SimbolicNameManipulation

		/// <summary>
		/// Pairs the element with its new name and labels the action with the element's row
		/// (myIndex.Y); the change is applied by PerformSetName and reverted by PerformUndoSetName.
		/// SetIndex, SetIndex2-4, SetTail and SetRemark follow this same pattern for other
		/// properties.
		/// </summary>
		public void SetElemName(LadderElement dest, string name)
		{
			DataBasedAction<ReadOnlyInfo<LadderElement,string>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement,string>>
				(new ReadOnlyInfo<LadderElement,string>(dest, name),"Set Item Name",dest.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformSetName);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformUndoSetName);
			theUndoEngine.DoAction(theAction);
		}
		
		/// <summary>
		/// Undo relies on the element's own UndoElemName to restore the earlier name and then calls
		/// Update, while the do path only calls Invalidate.
		/// </summary>
		private void PerformUndoSetName(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.UndoElemName();
			dir.Data1.Update();
		}

		/// <summary>
		/// Data2 carries the new name given to SetElemName.
		/// </summary>
		private void PerformSetName(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.ElemName=dir.Data2;
			dir.Data1.Invalidate();
		}
		/// <summary>
		/// Runs only when editing is enabled and the user answers Yes; Button3 is the default, so
		/// pressing Enter leaves the remarks untouched. Both diagrams are reset, and this method
		/// records no undo action.
		/// </summary>
		private void resetRemarkItem_Click(object sender, EventArgs e)
		{
            if (!EditDisabled)
            {
                if (VELRETORMessageBox.Show(this, PLC_Language.RungCommentsOverwritten, PLC_Language.Attention, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button3) == VELRETORDialogResult.Yes)
                {
                    ladderDiagram1.ResetRemark();
                    ladderDiagram2.ResetRemark();
                }
            }
		}
		/// <summary>
		/// Same undoable pattern as SetElemName, applied to the element's index and labelled "Set
		/// Item Index".
		/// </summary>
		public void SetIndex(LadderElement le,string index)
		{
			DataBasedAction<ReadOnlyInfo<LadderElement,string>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement,string>>
				(new ReadOnlyInfo<LadderElement,string>(le,index), "Set Item Index", le.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerFormSetIndex);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformUndoSetIndex);
			theUndoEngine.DoAction(theAction);
		}
		/// <summary>
		/// Restores the earlier index through the element's UndoElemIndex, then updates the
		/// element.
		/// </summary>
		private void PerformUndoSetIndex(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.UndoElemIndex();
			dir.Data1.Update();
		}
		private void PerFormSetIndex(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.ElemIndex=dir.Data2;
			dir.Data1.Invalidate();
		}
		/// <summary>
		/// Opens the add-symbol dialog with an empty original text.
		/// </summary>
		private void AddSymbolicNameBut_Command()
		{
			AddSymbolicNameBut_SubCommand("");
		}

		/// <summary>
		/// The EditDisabled guard sits only in this overload; calling the two-argument overload
		/// directly skips it.
		/// </summary>
		public void AddSymbolicNameBut_SubCommand(string SymbolicText)
		{
            if (EditDisabled) return;

            AddSymbolicNameBut_SubCommand(SymbolicText, false);
		}
		/// <summary>
		/// The dialog is positioned from the form's centre point. fromElementAdd tells wnd_Closing
		/// to also give the new symbol name to the yellow-focused element. wnd_Closing and
		/// wnd_Closed handle the dialog's result and cleanup.
		/// </summary>
		public void AddSymbolicNameBut_SubCommand(string SymbolicText, bool fromElementAdd)
		{
			AddSymbolForm theForm=new AddSymbolForm(fSymbolicView,this.Location.X+this.Width/2,this.Location.Y+this.Height/2);
			theForm.OriginalTextBox.Text=SymbolicText;
			theForm.Closing +=new System.ComponentModel.CancelEventHandler(this.wnd_Closing);
			theForm.Closed +=new System.EventHandler(this.wnd_Closed);
			theForm.FromElementAdd = fromElementAdd;
			theForm.ShowDialog();
		}

		/// <summary>
		/// Opens the dialog prefilled from the one selected symbol and does nothing unless exactly
		/// one row is selected. The bit is carried over only when it lies in 0..31; otherwise the
		/// bit field is empty. Base, offset and bit are copied only when BaseName is set; otherwise
		/// only the address and comment are copied.
		/// </summary>
		public void AddSameSymbolicNameBut_SubCommand()
		{
            if (fSymbolicView.SelectedIndices.Count != 1 || EditDisabled) return;

            PlcSymb.tPlcSymb item = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].Text);

            AddSymbolForm theForm = null;
            string bit = "";
            if (item.Bit >= 0 && item.Bit <= 31 )
            {
                bit = item.Bit.ToString();
            }

            if (item.BaseName != null && item.BaseName != "")
            {
                theForm = new AddSymbolForm("", item.AddStr, item.Comment, item.BaseName, item.Offset.ToString(), bit, fSymbolicView, this.Location.X + this.Width / 2, this.Location.Y + this.Height / 2);
            }
            else
            {
                theForm = new AddSymbolForm("", item.AddStr, item.Comment, "", "", "", fSymbolicView, this.Location.X + this.Width / 2, this.Location.Y + this.Height / 2);
            }


            // Unlike the duplicate path above, the original text box is given the source symbol's
            // name.
            theForm.OriginalTextBox.Text = item.Name;
            theForm.Closing += new System.ComponentModel.CancelEventHandler(this.wnd_Closing);
            theForm.Closed += new System.EventHandler(this.wnd_Closed);
            theForm.FromElementAdd = false;
            theForm.ShowDialog();
        }

        /// <summary>
        /// Prefills the dialog with the selected symbol's name in the base position and leaves
        /// address, comment, offset and bit empty, so the new symbol is defined relative to the
        /// selected one.
        /// </summary>
        public void AddRefSymbolicNameBut_SubCommand()
        {
            if (fSymbolicView.SelectedIndices.Count != 1 || EditDisabled) return;

            PlcSymb.tPlcSymb item = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].Text);

            AddSymbolForm theForm = null;

            theForm = new AddSymbolForm("", "", "", item.Name, "", "", fSymbolicView, this.Location.X + this.Width / 2, this.Location.Y + this.Height / 2);

            theForm.Closing += new System.ComponentModel.CancelEventHandler(this.wnd_Closing);
            theForm.Closed += new System.EventHandler(this.wnd_Closed);
            theForm.FromElementAdd = false;
            theForm.ShowDialog();
        }

        /// <summary>
        /// Runs after every close, whatever the dialog result, so the undo history is cleared each
        /// time a symbol dialog closes; the handler also detaches itself from the form.
        /// </summary>
        private void wnd_Closed(object sender, System.EventArgs e)
		{
			AddSymbolForm theForm=(AddSymbolForm)sender;
			theForm.Closed -= new System.EventHandler(this.wnd_Closed);
			theUndoEngine.Reset();
		}
		/// <summary>
		/// Only an OK or Yes result adds a row. With no base, the row gets the new text as its
		/// address and empty base, offset and bit. With a base, the address is left empty and base,
		/// offset and bit are filled in instead.
		/// </summary>
		private void wnd_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			AddSymbolForm theForm=(AddSymbolForm)sender;
			theForm.TopMost = false;
			theForm.Closing -= new System.ComponentModel.CancelEventHandler(this.wnd_Closing);
			if (theForm.DialogResult==DialogResult.OK || theForm.DialogResult==DialogResult.Yes)
			{
				if (theForm.Base == null || theForm.Base=="")
				{
					fSymbolicView.Items.Add(theForm.SymbolicText,theForm.NewText,theForm.Remark,"","","");				
				}
				else
				{
					fSymbolicView.Items.Add(theForm.SymbolicText,"",theForm.Remark,theForm.Base,theForm.Offset,theForm.Bit);				
				}
				// The new row is at the end of the list until the optional re-sorts below, so it
				// is focused before sorting.
				fSymbolicView.Items[fSymbolicView.Items.Count-1].Focused=true;
				if (fSymbolicView.SortBySymbol) fSymbolicView.SortBySym();
				if (fSymbolicView.SortByPhysical) fSymbolicView.SortByPhys();

				// The focused element gets the name directly rather than through theUndoEngine;
				// the undo history is reset in wnd_Closed anyway.
				if (theForm.FromElementAdd && ActiveLadder.YellowFocused != null)
				{
					ActiveLadder.YellowFocused.ElemName=theForm.SymbolicText;
					ActiveLadder.YellowFocused.Update();
				}
			}
		}
		#endregion
		#region Symbolic remove
		/// <summary>
		/// Looks only at direct children of each tab page, so a LadderDiagramCtrl nested inside
		/// another container is not collected.
		/// </summary>
		private List<LadderDiagramCtrl> GetLadderDiagrams()
		{
			List<LadderDiagramCtrl> result=new List<LadderDiagramCtrl>();
			foreach (TabPage page in this.tabControl1.TabPages)
			{
				foreach (Control c in page.Controls)
				{
					if (c is LadderDiagramCtrl)
					{
						result.Add((LadderDiagramCtrl)c);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns true at the first non-null element, in any diagram, whose IsSymbolReferenced
		/// result for s has a Length greater than zero. Loops use GetLowerBound and GetUpperBound,
		/// so every cell of the grid is visited.
		/// </summary>
		private bool CheckReferences(string s)
		{
			List<LadderDiagramCtrl> ladders=GetLadderDiagrams();
			foreach (LadderDiagramCtrl ladder in ladders)
			{
				LadderElement[,] elements=ladder.Elements;
				int xMax=elements.GetUpperBound(0);
				int yMax=elements.GetUpperBound(1);
				for (int x=elements.GetLowerBound(0);x<=xMax;x++)
				{
					for (int y=elements.GetLowerBound(1);y<=yMax;y++)
					{
						LadderElement le=elements[x,y];
						if (le!=null && le.IsSymbolReferenced(s).Length>0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// After one confirmation, handles each selected symbol in turn. A symbol still used in a
		/// ladder is refused with Err14, and a symbol other symbols are based on is refused with
		/// Err14_1. Any other symbol is removed from the view. An exception while handling one
		/// symbol shows symdelerr and moves on to the next.
		/// </summary>
		public void DelItemBut_Command(string MainText)
		{
            if (!EditDisabled)
            {
                if (AreYouSure(MainText))
                {
                    foreach (ListViewItem tm in fSymbolicView.SelectedItems)
                    {
                        int t = tm.Index;
                        try
                        {
                            tPlcSymb it = fSymbolicView.PlcSymbTable.GetSymb(fSymbolicView.Items[t].SubItems[0].Text);
                            // A name with no table entry counts as having no dependants, so only
                            // the ladder reference check can block its removal.
                            int amountOfBasedItems = 0;
                            if (it != null)
                            {
                                amountOfBasedItems = it.BasedOnMe.Count;
                            }
                            if (CheckReferences(fSymbolicView.Items[t].SubItems[0].Text))
                            {
                                VELRETORMessageBox.Show(this, "(14) " + PLC_Language.Err14 + "\r\n\"" + fSymbolicView.Items[t].SubItems[0].Text + "\"");
                            }
                            else if (amountOfBasedItems > 0)
                            {
                                VELRETORMessageBox.Show(this, "(14) " + PLC_Language.Err14_1 + "\r\n\"" + fSymbolicView.Items[t].SubItems[0].Text + "\"");
                            }
                            else
                            {
                                fSymbolicView.Items.RemoveAt(t);
                            }
                        }
                        catch
                        {
                            VELRETORMessageBox.Show(this, PLC_Language.symdelerr);
                        }
                    }
                    // The undo history is cleared even when every deletion was refused.
                    theUndoEngine.Reset();
                }
            }
		}
		#endregion

		# region Index2 manipulation

		/// <summary>
		/// SetIndex2, SetIndex3 and SetIndex4 differ only in the property they change, the action
		/// label and the handler pair.
		/// </summary>
		public void SetIndex2(LadderElement le,string index2)
		{
			DataBasedAction<ReadOnlyInfo<LadderElement,string>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement,string>>
				(new ReadOnlyInfo<LadderElement,string>(le,index2), "Set 2nd index", le.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformSetIndex2);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformUndoSetIndex2);
			theUndoEngine.DoAction(theAction);
		}

		public void SetIndex3(LadderElement le,string index3)
		{
			DataBasedAction<ReadOnlyInfo<LadderElement,string>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement,string>>
				(new ReadOnlyInfo<LadderElement,string>(le,index3), "Set 3rd index", le.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformSetIndex3);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformUndoSetIndex3);
			theUndoEngine.DoAction(theAction);
		}

		public void SetIndex4(LadderElement le,string index4)
		{
			DataBasedAction<ReadOnlyInfo<LadderElement,string>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement,string>>
				(new ReadOnlyInfo<LadderElement,string>(le,index4), "Set 4th index", le.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformSetIndex4);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformUndoSetIndex4);
			theUndoEngine.DoAction(theAction);
		}
		
		/// <summary>
		/// Each undo handler restores through the element's matching UndoElemIndexNth method and
		/// calls Update; each do handler assigns the property and calls Invalidate.
		/// </summary>
		private void PerformUndoSetIndex2(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.UndoElemIndex2nd();
			dir.Data1.Update();
		}
		private void PerformSetIndex2(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.ElemIndex2nd=dir.Data2;
			dir.Data1.Invalidate();
		}
		private void PerformUndoSetIndex3(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.UndoElemIndex3rd();
			dir.Data1.Update();
		}
		private void PerformSetIndex3(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.ElemIndex3rd=dir.Data2;
			dir.Data1.Invalidate();
		}

		private void PerformUndoSetIndex4(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.UndoElemIndex4th();
			dir.Data1.Update();
		}
		private void PerformSetIndex4(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.ElemIndex4th=dir.Data2;
			dir.Data1.Invalidate();
		}

		#endregion

		#region Tail manipulation
		/// <summary>
		/// Acts only on the active ladder's yellow-focused element and does nothing when none is
		/// focused. Tail is an object with a Value to set and its own Undo.
		/// </summary>
		public void SetTail(bool newTail)
		{
			if (ActiveLadder.YellowFocused == null) return;
			DataBasedAction<ReadOnlyInfo<LadderElement,bool>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement,bool>>
				(new ReadOnlyInfo<LadderElement,bool>(ActiveLadder.YellowFocused,newTail), "Set Tail", ActiveLadder.YellowFocused.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,bool>>.DataBasedDelegate(PerformSetTail);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,bool>>.DataBasedDelegate(PerformUndoSetTail);
			theUndoEngine.DoAction(theAction);
		}
		
		private void PerformUndoSetTail(ReadOnlyInfo<LadderElement,bool> dir)
		{
			dir.Data1.Tail.Undo();
			dir.Data1.Update();
		}
		private void PerformSetTail(ReadOnlyInfo<LadderElement,bool> dir)
		{
			dir.Data1.Tail.Value=dir.Data2;
			dir.Data1.Invalidate();
		}
		#endregion
		#region Remark manipulation
		/// <summary>
		/// Same pattern for the focused element's Comment; it does nothing without a focused
		/// element.
		/// </summary>
		public void SetRemark(string newRemark)
		{
			if (ActiveLadder.YellowFocused == null) return;
			DataBasedAction<ReadOnlyInfo<LadderElement,string>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement,string>>
				(new ReadOnlyInfo<LadderElement,string>(ActiveLadder.YellowFocused,newRemark), "Set Remark", ActiveLadder.YellowFocused.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformSetRemark);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement,string>>.DataBasedDelegate(PerformUndoSetRemark);
			theUndoEngine.DoAction(theAction);
		}
		
		private void PerformUndoSetRemark(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.UndoComment();
			dir.Data1.Update();
		}
		private void PerformSetRemark(ReadOnlyInfo<LadderElement,string> dir)
		{
			dir.Data1.Comment=dir.Data2;
			dir.Data1.Invalidate();
		}
		#endregion

		#region Copy Paste

		/// <summary>
		/// Copies with the false flag; PasteButton_Command reads back with getClipBoard(false), and
		/// ExecutePaste is called with usePrivateClipBoard false.
		/// </summary>
		private void CopyButton_Command()
		{
			ActiveLadder.Copy(false);
		}
		/// <summary>
		/// Needs a clipboard and a focused cell as the paste anchor. The bounding box of the
		/// non-null clipboard elements is moved so that its corner sits on the focus. Example:
		/// elements at (3,5) and (6,7) give incX 3 and incY 2; with focus at (10,20) the pasted
		/// block ends at (13,22).
		/// </summary>
		public void PasteButton_Command()
		{
			LadderElement[] clipBoard=ActiveLadder.getClipBoard(false);
			if (ActiveLadder.getClipBoard(false)==null) return;
			if (ActiveLadder.YellowFocused==null) return;

			// -1 means "not yet set"; the values stay -1 when every clipboard entry is null, which
			// is caught by the check after the resize.
			int minX=-1,minY=-1,maxX=-1,maxY=-1;

			foreach (LadderElement le in clipBoard)
			{
				if (le!=null)
				{
					if (minX<0 || le.myIndex.X<minX) minX=le.myIndex.X;
					if (minY<0 || le.myIndex.Y<minY) minY=le.myIndex.Y;
					if (maxX<0 || le.myIndex.X>maxX) maxX=le.myIndex.X;
					if (maxY<0 || le.myIndex.Y>maxY) maxY=le.myIndex.Y;
				}
			}
			
			int incX=maxX-minX;
			int incY=maxY-minY;
			int newMaxX=ActiveLadder.YellowFocused.myIndex.X+incX, newMaxY=ActiveLadder.YellowFocused.myIndex.Y+incY;
			int ElementsMaxX=ActiveLadder.Elements.GetUpperBound(0),ElementsMaxY=ActiveLadder.Elements.GetUpperBound(1);
			// Only an overflowing axis is grown, to twice the needed bound, and the other keeps
			// its upper bound. Example: newMax (13,22) with bounds (12,30) grows only X, calling
			// ResizeElements(26,30).
			if (newMaxX>ElementsMaxX && newMaxY>ElementsMaxY)
			{
				ActiveLadder.ResizeElements(2*newMaxX,2*newMaxY);
			}
			else if (newMaxX>ElementsMaxX)
			{
				ActiveLadder.ResizeElements(2*newMaxX,ElementsMaxY);
			}
			else if (newMaxY>ElementsMaxY)
			{
				ActiveLadder.ResizeElements(ElementsMaxX,2*newMaxY);
			}
			

			if (minX<0 || minY<0) return; //nothing to copy. 
			foreach (LadderElement le in clipBoard)
			{
				if (le!=null)
				{
					int X=le.myIndex.X-minX;
					int Y=le.myIndex.Y-minY;

					// A target cell counts as free when it is null or an EmptyElement. One
					// occupied cell aborts the whole paste before anything is placed.
					if (
						ActiveLadder.Elements[X+ActiveLadder.YellowFocused.myIndex.X,Y+ActiveLadder.YellowFocused.myIndex.Y]!=null &&
						!(ActiveLadder.Elements[X+ActiveLadder.YellowFocused.myIndex.X,Y+ActiveLadder.YellowFocused.myIndex.Y] is EmptyElement)
						)
					{
						VELRETORMessageBox.Show(this, "(15) "+PLC_Language.Err15);
						return;
					}
				}
			}
			ExecutePaste(ActiveLadder.YellowFocused,ActiveLadder.YellowFocused.myIndex,false);
			return;
		}
		/// <summary>
		/// PreparePaste builds the elements for the target point, and a null result means there is
		/// nothing to paste. The do and undo delegates are bound to the ActiveLadder instance
		/// current at this call, so undo acts on that ladder even if another tab becomes active
		/// later.
		/// </summary>
		private void ExecutePaste(LadderElement focusAfterUndo, Point where, bool usePrivateClipBoard)
		{
			LadderElement[] preparedElements=ActiveLadder.PreparePaste(where,usePrivateClipBoard);
			if (preparedElements==null) return;
			DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>> theAction = new DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>
				(new ReadOnlyInfo<LadderElement[],LadderElement>(preparedElements,focusAfterUndo), "Paste", focusAfterUndo.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>.DataBasedDelegate(ActiveLadder.Paste);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<LadderElement[],LadderElement>>.DataBasedDelegate(ActiveLadder.UndoPaste);
			theUndoEngine.DoAction(theAction);
		}

		#endregion

		#region Compiled & Modified Manipulation
		[Browsable(false)]
		private bool Compiled
		{
			get {return fCompiled;}
			set {fCompiled=value;}
		}

		/// <summary>
		/// Acts only when the value changes. Setting true clears Compiled, enables the compile
		/// item, adds a trailing "*" to the title if missing, and enables Save. Setting false
		/// removes the "*" and disables Save unless PCVersion is set. It never sets Compiled back
		/// to true. Reading Text[Text.Length-1] requires a non-empty title.
		/// </summary>
		[Browsable(false)]
		protected bool Modified
		{
			get { return fModified;  }
			set 
			{ 
				if (fModified!=value)
				{
					fModified = value;
					if (value)
					{
						Compiled=false;
						miComp.Enabled=true;
					}
					if (value && this.Text[this.Text.Length-1]!='*')
					{
						this.Text = this.Text+"*";
						miSave.Enabled=true;
					}
					if(!value && this.Text[this.Text.Length-1]=='*')
					{
						this.Text = this.Text.Remove(this.Text.Length-1, 1); 
                        if (PCVersion == false)
						    miSave.Enabled=false;
					}
				}
			}
		}
		#endregion Compiled & Modified Manipulation

		# region Save
		/// <summary>
		/// Returns Yes when nothing is modified or the save succeeds, and No when the user declines
		/// to save. It returns Cancel when the user cancels, closes the box, or SaveImpl fails.
		/// </summary>
		public VELRETORDialogResult AskForSave()
		{
			if (Modified)
			{
				VELRETORDialogResult res=VELRETORMessageBox.Show(this, PLC_Language.Err16_1, PLC_Language.Err16_2, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
				if (res==VELRETORDialogResult.Yes)
				{
					if (SaveImpl(false)) return VELRETORDialogResult.Yes;
					else return VELRETORDialogResult.Cancel;
				}
				else if (res==VELRETORDialogResult.No)
				{
					return res;
				}
				else return VELRETORDialogResult.Cancel;
			}
			else return VELRETORDialogResult.Yes;
		}

		#endregion

		/// <summary>
		/// The dialog is centred over the form. If the entered count does not parse, or the insert
		/// throws, the error is swallowed and nothing is reported.
		/// </summary>
		public void NewLineButton_Command()
		{
			Question theForm=new Question(PLC_Language.Insert_Line_title);
			theForm.Location=new Point((Width-theForm.Width)/2+this.Location.X,(Height-theForm.Height)/2+this.Location.Y);
			theForm.ShowDialog();
			if (theForm.DialogResult==DialogResult.OK)
			{
				try
				{
					int nrLines=Convert.ToInt32(theForm.NudLnNr.Text);
					this.InsertNewLine(nrLines,true);				
				}
				catch{}
			}
		}

        /// <summary>
        /// ActiveLadder.YellowFocused must be non-null, since its row is read unconditionally. With
        /// MoveSelection, the selection is copied to the private clipboard only to find a start and
        /// an end element by comparing X and Y. Lines are inserted at the focused row, and
        /// afterwards the selection is rebuilt nrLines rows lower. Example: a start at (2,4) with
        /// nrLines 3 gives DownLocation (2,7).
        /// </summary>
        public void InsertNewLine(int nrLines, bool MoveSelection)
        {
            LadderElement startLE = ActiveLadder.YellowFocused;
            LadderElement endLE = ActiveLadder.YellowFocused;
            if (MoveSelection)
            {
                ActiveLadder.Copy(true);
                LadderElement[] clipBoard = ActiveLadder.getClipBoard(true);
                // When the clipboard is null or empty, both ends stay at the focused element, so
                // the rebuilt selection is that single cell moved down.
                if (clipBoard != null && clipBoard.Length > 0)
                {
                    startLE = clipBoard[0];
                    endLE = clipBoard[0];
                    foreach (LadderElement le in clipBoard)
                    {
                        if (le != null)
                        {
                            if (startLE == null || le.myIndex.X < startLE.myIndex.X || le.myIndex.Y < startLE.myIndex.Y) startLE = le;
                            if (MoveSelection && (endLE == null || le.myIndex.X > endLE.myIndex.X || le.myIndex.Y > endLE.myIndex.Y)) endLE = le;
                        }
                    }
                }
            }

            DataBasedAction<ReadOnlyInfo<int, int>> theAction = new DataBasedAction<ReadOnlyInfo<int, int>>
                (new ReadOnlyInfo<int, int>(ActiveLadder.YellowFocused.myIndex.Y, nrLines), "Insert New Line", ActiveLadder.YellowFocused.myIndex.Y);
            theAction.DataBasedEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.InsertNewLine);
            theAction.DataBasedUndoEvent += new DataBasedAction<ReadOnlyInfo<int, int>>.DataBasedDelegate(ActiveLadder.UndoInsertLine);
            theUndoEngine.DoAction(theAction);

            if (MoveSelection)
            {
                ActiveLadder.DownLocation = new Point(startLE.myIndex.X, startLE.myIndex.Y + nrLines);
                ActiveLadder.RefreshSelectionWithoutCheckingMouseDown(new Point(endLE.myIndex.X, endLE.myIndex.Y + nrLines));
            }
        }

		/// <summary>
		/// Deletes exactly one line at the focused row as an undoable action; it does nothing
		/// without a focused element.
		/// </summary>
		public void delLineButton_Command()
		{
			if (ActiveLadder.YellowFocused==null) return;
			DataBasedAction<ReadOnlyInfo<int,int>> theAction = new DataBasedAction<ReadOnlyInfo<int,int>>(new ReadOnlyInfo<int,int>(ActiveLadder.YellowFocused.myIndex.Y,1)
				,"Delete Line", ActiveLadder.YellowFocused.myIndex.Y);
			theAction.DataBasedEvent +=new DataBasedAction<ReadOnlyInfo<int,int>>.DataBasedDelegate(ActiveLadder.DeleteLine);
			theAction.DataBasedUndoEvent +=new DataBasedAction<ReadOnlyInfo<int,int>>.DataBasedDelegate(ActiveLadder.UndoDeleteLine);
			theUndoEngine.DoAction(theAction);
		}
		/// <summary>
		/// Forwards to the overload with false.
		/// </summary>
		private void newPlc()
		{
			newPlc(false);
		}
	}
}
