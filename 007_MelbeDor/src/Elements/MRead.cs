/*
 * Two-argument element for reading data. The data address in fName must be a register or
 * register-plus-offset and may be indirect, while the function code in SV may be a constant, a
 * register or register-plus-offset. Bit forms and double constants are disabled for both. It is
 * not a flow source, supports the differentiated form, and compiles to one MReadCmd that also
 * receives RightHandDifu.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class MRead : InsertDrainF1A2
  {
    #region CONSTRUCTOR

    public MRead(LadderDiagramCtrl par)
      : base(par)
    {
      fName.TypeEnable.Bit = false;
      fName.TypeEnable.BitAndOffset = false;
      fName.TypeEnable.BitFromRegister = false;
      fName.TypeEnable.DoubleConstant = false;
      fName.TypeEnable.Register = true;
      fName.TypeEnable.RegisterAndOffset = true;
      // Indirect addressing is enabled only for the data address, not for the function code.
      fName.ModifierEnable.Indirect = true;

      SV.TypeEnable.Bit = false;
      SV.TypeEnable.BitAndOffset = false;
      SV.TypeEnable.BitFromRegister = false;
      SV.TypeEnable.DoubleConstant = false;
      SV.TypeEnable.Constant = true;
      SV.TypeEnable.Register = true;
      SV.TypeEnable.RegisterAndOffset = true;

      fHasDifferentiatedForm = true;

      ArgumentNames.Clear();
      ArgumentNames.Add("Data Address");
      ArgumentNames.Add("Function Code");
      fIsFlowSource = false;
    }

    #endregion

    #region INTERFACE

    protected override object CloneImpl(object clone)
    {
      // Leaf class: a non-null clone throws.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new MRead(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new MReadCmd(Tail.Value, fName, SV, LineNumber,RightHandDifu)
        };
      }
    }

    #endregion
  }
}
