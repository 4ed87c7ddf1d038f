/*
 * Three-argument element with a result address, a start of data and a number of data. The result
 * must be a register, while the start and the count may be registers or integer constants. This
 * constructor enables no register-plus-offset form, and the element compiles to one RegWCmd.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class RegW : InsertDrainF1A3
  {
    #region CONSTRUCTOR

    public RegW(LadderDiagramCtrl par)
      : base(par)
    {
      fName.TypeEnable.Register = true;
      SV.TypeEnable.Register = true;
      SV2.TypeEnable.Register = true;

      // Only the data arguments accept constants; the result address stays register-only.
      SV.TypeEnable.Constant = true;
      SV2.TypeEnable.Constant = true;

      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("Start of Data");
      ArgumentNames.Add("Number of Data");
    }

    #endregion

    #region INTERFACE

    protected override object CloneImpl(object clone)
    {
      // Leaf class: a non-null clone throws.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new RegW(ParentDiagram);
      return base.CloneImpl(clone);
    }


    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new RegWCmd(Tail.Value, fName, SV, SV2, LineNumber)
        };
      }
    }
    #endregion
  }
}
