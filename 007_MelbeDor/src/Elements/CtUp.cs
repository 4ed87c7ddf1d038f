/*
 * Counter variant that relabels the first input pin CK and keeps the two pins and argument labels.
 * It compiles to a CtUpCmd instead of a CounterCmd, still passing myIndex.Y.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class CtUp : Counter
  {
    #region CONSTRUCTOR

    public CtUp(LadderDiagramCtrl par)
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
      // The new CtUp is handed up through Counter.CloneImpl, which keeps it because it is
      // non-null.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new CtUp(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new CtUpCmd(Tail.Value, fName, SV, myIndex.Y)
        };
      }
    }

    #endregion
  }
}
