/*
 * Three-argument element with a result address, a start of data and a limit. The result must be a
 * register, the start may be a register or an integer constant, and the limit may be a register or
 * a double constant. It compiles to one SchWCmd.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class SchW : InsertDrainF1A3
  {
    #region CONSTRUCTOR

    public SchW(LadderDiagramCtrl par)
      : base(par)
    {
      fName.TypeEnable.Register = true;
      SV.TypeEnable.Register = true;
      SV2.TypeEnable.Register = true;

      SV.TypeEnable.Constant = true;

      // Unlike RegW, the third argument takes a double constant instead of an integer one, so a
      // fractional limit can be written literally.
      SV2.TypeEnable.DoubleConstant = true;

      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("Start of Data");
      ArgumentNames.Add("Limit");
    }

    #endregion

    #region INTERFACE

    protected override object CloneImpl(object clone)
    {
      // Leaf class: a non-null clone throws.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new SchW(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new SchWCmd(Tail.Value, fName, SV, SV2, LineNumber)
        };
      }
    }

    #endregion
  }
}
