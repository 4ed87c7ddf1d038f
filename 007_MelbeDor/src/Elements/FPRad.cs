/*
 * InsertDrainF1A2 element with a result address and one operand. It sets no type rules of its own
 * and compiles to a single FPRadCmd.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class FPRad : InsertDrainF1A2
  {
    #region CONSTRUCTOR

    public FPRad(LadderDiagramCtrl par)
      : base(par)
    {
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("Operand");
    }

    #endregion

    #region INTERFACE

    protected override object CloneImpl(object clone)
    {
      // Leaf class: a non-null clone throws.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new FPRad(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new FPRadCmd(Tail.Value, fName, SV, LineNumber)
        };
      }
    }

    #endregion
  }
}
