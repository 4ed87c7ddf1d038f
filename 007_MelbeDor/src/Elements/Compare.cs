/*
 * Sets up the Compare element, a one-argument block whose two operands are fName and arg1. Both
 * may be registers or register-plus-offset, and only arg1 also accepts a constant, so a literal
 * value can only be the second operand. Compiling it yields a single CompareCmd.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class Compare : OneArgBase
  {
    #region CONSTRUCTOR

    public Compare(LadderDiagramCtrl par)
      : base(par)
    {
      // Constants are enabled for arg1 only; fName gets register forms alone.
      arg1.TypeEnable.Constant = true;
      arg1.TypeEnable.Register = true;
      fName.TypeEnable.Register = true;
      fName.TypeEnable.RegisterAndOffset = true;
      arg1.TypeEnable.RegisterAndOffset = true;

      ArgumentNames.Clear();
      ArgumentNames.Add("1st operand");
      ArgumentNames.Add("2nd operand");
    }

    #endregion

    #region INTERFACE

    protected override object CloneImpl(object clone)
    {
      // A non-null clone throws, because this sealed class always creates the instance itself.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new Compare(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new CompareCmd(Tail.Value, fName, arg1, LineNumber)
        };
      }
    }

    #endregion
  }
}
