/*
 * Ladder element that uses a T code and a cartridge number to produce a value at an output
 * register. It emits one GetPocketNumbCmd whose arguments follow the order of ArgumentNames.
 */
using System;
using System.Collections.Generic;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class GetPocketNumb : AddBase
  {
    public GetPocketNumb(LadderDiagramCtrl par)
      : base(par)
    {
      // The output must be a register, while the T code and the cartridge number may each be
      // either a register or a constant.
      fName.TypeEnable.Register = true;
      arg1.TypeEnable.Register = true;
      arg1.TypeEnable.Constant = true;
      arg2.TypeEnable.Register = true;
      arg2.TypeEnable.Constant = true;
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of Output");
      ArgumentNames.Add("T code");
      ArgumentNames.Add("Cartridge number");
    }

    /// <summary>
    /// Must be called with null; it creates a fresh GetPocketNumb for the base classes to fill.
    /// </summary>
    protected override object CloneImpl(object clone)
    {
      if(clone != null)
      {
        throw new ApplicationException("clone != null");
      }
      clone = new GetPocketNumb(ParentDiagram);
      return base.CloneImpl(clone);
    }
    
    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> { new GetPocketNumbCmd(Tail.Value, fName, arg1, arg2, LineNumber) };
      }
    }
  }
}
