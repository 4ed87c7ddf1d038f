/*
 * Reversible element with three inputs labelled II, DI and R, with the current value at fName and
 * the set value at SV. It compiles to one CtreCmd and, unlike the Counter family, passes
 * LineNumber.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class Ctre : Reversible
  {
    #region CONSTRUCTOR

    public Ctre(LadderDiagramCtrl par)
      : base(par)
    {
      LeftFootName.Clear();
      LeftFootName.Add("II");
      LeftFootName.Add("DI");
      LeftFootName.Add("R");
      ArgumentNames.Clear();
      ArgumentNames.Add("Current Value");
      ArgumentNames.Add("Set Value");
    }
    #endregion
    #region INTERFACE
    
    protected override object CloneImpl(object clone)
    {
      // Leaf class: a non-null clone throws.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new Ctre(ParentDiagram);
      return base.CloneImpl(clone);
    }


    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new CtreCmd(Tail.Value, fName, SV, LineNumber)
        };
      }
    }

    #endregion
  }
}
