/*
 * Configures the COM element on top of ShiftBase. Both the result address and the operand also
 * accept register-plus-offset addresses, and the two argument labels are replaced. Compiling it
 * yields one COMCmd built from the tail value, fName, arg1 and the line number.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class COM : ShiftBase
  {
    #region CONSTRUCTOR

    public COM(LadderDiagramCtrl par)
      : base(par)
    {
      fName.TypeEnable.RegisterAndOffset = true;
      arg1.TypeEnable.RegisterAndOffset = true;

      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("Operand");
    }

    #endregion

    #region INTERFACE

    protected override object CloneImpl(object clone)
    {
      // COM is sealed, so it is the top of its clone chain. Callers must pass null; a fresh COM is
      // created here and then handed to the base class to copy state into.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new COM(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        // A new single-item list is built on every read, so callers never share a command
        // instance.
        return new List<PlcCommand> {
          new COMCmd(Tail.Value, fName, arg1, LineNumber)
        };
      }
    }

    #endregion
  }
}
