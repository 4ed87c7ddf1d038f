/*
 * Ladder element for floating-point subtraction. It emits one FPSubtractCmd in which SV is the
 * first operand and SV2 the second, matching the order of ArgumentNames.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class FPSubtract : FPAddBase
  {
    public FPSubtract(LadderDiagramCtrl par)
      : base(par)
    {
      // The result address and both operands may also be given as a register plus an offset.
      fName.TypeEnable.RegisterAndOffset = true;
      SV.TypeEnable.RegisterAndOffset = true;
      SV2.TypeEnable.RegisterAndOffset = true;
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("1st operand");
      ArgumentNames.Add("2nd operand");
    }
    /// <summary>
    /// Must be called with null; it creates a fresh FPSubtract and lets the base classes copy their
    /// state into it.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone != null)
      {
        throw new ApplicationException("clone != null");
      }
      clone = new FPSubtract(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> { new FPSubtractCmd(Tail.Value, fName, SV, SV2, LineNumber) };
      }
    }
  }
}
