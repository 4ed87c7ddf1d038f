/*
 * Left-shift element built on EvvinorShiftBase. It emits one FshlCmd from the shifted value
 * (fName), the shift count (arg1) and its differentiated-form flag.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  class Fshl : EvvinorShiftBase
  {
    public Fshl(LadderDiagramCtrl par) : base(par)
    {
      ArgumentNames.Clear();
      ArgumentNames.Add("Value to be shifted");
      ArgumentNames.Add("Nr. of shift op.");
      // Enables a differentiated variant; the resulting RightHandDifu value is passed on to the
      // command.
      fHasDifferentiatedForm = true;
    }
    /// <summary>
    /// Must be called with null; it builds the new Fshl here so the base classes can copy its
    /// state.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone != null)
      {
        throw new ApplicationException("clone != null");
      }
      clone = new Fshl(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> { new FshlCmd(Tail.Value, fName, arg1, LineNumber,RightHandDifu) };
      }
    }
  }
}
