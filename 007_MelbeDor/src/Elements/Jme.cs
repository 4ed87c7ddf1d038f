/*
 * Jump-target element paired with Jmp. Its name operand holds the jump number, and it emits one
 * JmeCmd. Jmp finds Jme elements by comparing jump numbers.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class Jme : JmpBase
  {
    #region Elements Behavior

    public Jme(LadderDiagramCtrl par)
      : base(par)
    {
      ArgumentNames.Clear();
      ArgumentNames.Add("Jump Number");
      // Of the four neighbour slots only index 3 is enabled, the same pattern as Jmp.
      NeighBourEnabled = new bool[] { false, false, false, true };
    }

    /// <summary>
    /// Must be called with null; it creates the new Jme before the base classes copy its state.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone != null)
      {
        throw new ApplicationException("clone != null");
      }
      clone = new Jme(ParentDiagram);
      return base.CloneImpl(clone);
    }
    
    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> { new JmeCmd(Tail.Value, fName, LineNumber) };
      }
    }
    #endregion
  }
}
