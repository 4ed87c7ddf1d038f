/*
 * Counter variant that relabels the first input pin CK and keeps the two pins and argument labels.
 * It compiles to a CtDnCmd instead of a CounterCmd, still passing myIndex.Y.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class CtDn : Counter
  {
    #region CONSTRUCTOR

    public CtDn(LadderDiagramCtrl par)
      : base(par)
    {
      LeftFootName.Clear();
      LeftFootName.Add("CK");
      LeftFootName.Add("R");
      ArgumentNames.Clear();
      ArgumentNames.Add("Current Value");
      ArgumentNames.Add("Set Value");
    }
    #endregion

    #region INTERFACE
    
    protected override object CloneImpl(object clone)
    {
      // The new CtDn is handed up through Counter.CloneImpl, which keeps it because it is
      // non-null.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new CtDn(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new CtDnCmd(Tail.Value, fName, SV, myIndex.Y)
        };
      }
    }

    #endregion
  }
}
