/*
 * Ladder element for floating-point multiplication. It keeps the operand fields of FPAddBase and
 * emits a single FPMultiplyCmd built from the result address and the two operands.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class FPMultiply : FPAddBase
  {
    public FPMultiply(LadderDiagramCtrl par)
      : base(par)
    {
      // All three operands also accept a register-plus-offset form, as in FPSubtract; FPPwr does
      // not enable this.
      fName.TypeEnable.RegisterAndOffset = true;
      SV.TypeEnable.RegisterAndOffset = true;
      SV2.TypeEnable.RegisterAndOffset = true;
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("1st operand");
      ArgumentNames.Add("2nd operand");
    }

    /// <summary>
    /// Must be called with null; it creates a fresh FPMultiply so the base classes can copy their
    /// state into an object of the right type.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone != null)
      {
        throw new ApplicationException("clone != null");
      }
      clone = new FPMultiply(ParentDiagram);
      return base.CloneImpl(clone);
    }
    
    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> { new FPMultiplyCmd(Tail.Value, fName, SV, SV2, LineNumber) };
      }
    }
  }
}
