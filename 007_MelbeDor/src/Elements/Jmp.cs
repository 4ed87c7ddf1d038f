/*
 * Jump element that emits a JmpCmd and changes how edge values are refreshed across the diagram.
 * When refreshed, it flags its own row, resets edge values in every row below, and sets a stop
 * flag on the first element of the next row. It then restarts refresh from column 0 of each row
 * holding a Jme with the same jump number.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class Jmp : JmpAndSbsBase
  {
    #region Elements Behavior
    public override void SetEdgeValues(int index)
    {
      // If BreakRefresh returns true, nothing in this refresh runs, not even the base step.
      if (BreakRefresh())
      {
        return;
      }
      base.SetEdgeValues(index);
      // Assumes column 0 of this row holds an element.
      ParentDiagramElements[0, myIndex.Y].UpDown = true;
      // Clears edge values in every cell of all rows after this one, across every column.
      for (int i = myIndex.Y + 1; i <= ParentDiagramElements.GetUpperBound(1); i++)
      {
        for (int j = 0; j <= ParentDiagramElements.GetUpperBound(0); j++)
        {
          LadderElement le = ParentDiagramElements[j, i];
          if (le != null)
          {
            le.ResetEdgeValues();
          }
        }
      }
      // Requires a row below this one with an element in column 0; that element gets the abort
      // flag.
      ParentDiagramElements[0, myIndex.Y + 1].AbortRefreshEdgevalues = true;
      int upBound0 = ParentDiagramElements.GetUpperBound(0);
      int upBound1 = ParentDiagramElements.GetUpperBound(1);
      for (int i = ParentDiagramElements.GetLowerBound(0); i <= upBound0; i++)
      {
        for (int j = ParentDiagramElements.GetLowerBound(1); j <= upBound1; j++)
        {
					LadderElement le = ParentDiagramElements[i, j];
          // Jump numbers are compared after Convert.ToInt32, so a Jmp numbered 3 matches every Jme
          // whose GotoName converts to 3.
          if (le != null && le is Jme && Convert.ToInt32((le as Jme).GotoName) == Convert.ToInt32(GotoName))
          {
            ParentDiagramElements[0, le.myIndex.Y].UpDown = true;
            // Each matching Jme row restarts refresh from column 0 with UpDown set, after the rows
            // below have been reset.
            ParentDiagramElements[0, le.myIndex.Y].SetEdgeValues(0);
          }
        }
      }
      return;
    }
    #endregion

    public Jmp(LadderDiagramCtrl par)
      : base(par)
    {
      ArgumentNames.Clear();
      ArgumentNames.Add("Jump Number");
      NeighBourEnabled = new bool[] { false, false, false, true };
    }

    /// <summary>
    /// Must be called with null; it creates the new Jmp before the base classes copy its state.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone != null)
      {
        throw new ApplicationException("clone != null");
      }
      clone = new Jmp(ParentDiagram);
      return base.CloneImpl(clone);
    }
    
    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> { new JmpCmd(Tail.Value, fName, LineNumber) };
      }
    }
  }
}
