/*
 * Ladder element for floating-point power. It reuses the FPAddBase operands as result address,
 * base and exponent, and emits one FPPwrCmd.
 */
using MelbeDor.Commands;
using System;
using System.Collections.Generic;

namespace MelbeDor.Elements
{
  public sealed class FPPwr : FPAddBase
  {
    public FPPwr(LadderDiagramCtrl par)
      : base(par)
    {
      // Only the labels are replaced here; unlike FPMultiply and FPSubtract, no
      // register-plus-offset form is enabled.
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("Base");
      ArgumentNames.Add("Exponent");
    }

    /// <summary>
    /// A non-null clone throws, so the concrete FPPwr is always created here before the base
    /// classes fill it.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone != null)
      {
        throw new ApplicationException("clone != null");
      }
      clone = new FPPwr(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> { new FPPwrCmd(Tail.Value, fName, SV, SV2, LineNumber) };
      }
    }
  }
}
