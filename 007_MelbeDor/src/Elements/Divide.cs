/*
 * Divide element with a result address and two operands. All three arguments also accept
 * register-plus-offset addresses, and the differentiated form is enabled, so the compiled
 * DivideCmd additionally receives RightHandDifu.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public sealed class Divide : InsertDrainF1A3
  {
    #region CONSTRUCTOR

    public Divide(LadderDiagramCtrl par)
      : base(par)
    {
      fHasDifferentiatedForm = true;
      fName.TypeEnable.RegisterAndOffset = true;
      SV.TypeEnable.RegisterAndOffset = true;
      SV2.TypeEnable.RegisterAndOffset = true;

      // Labels follow argument order: fName, SV, then SV2.
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("1st operand");
      ArgumentNames.Add("2nd operand");
    }

    #endregion

    #region INTERFACE
    

    protected override object CloneImpl(object clone)
    {
      // Leaf class: a non-null clone throws.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new Divide(ParentDiagram);
      return base.CloneImpl(clone);
    }


    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new DivideCmd(Tail.Value, fName, SV, SV2, LineNumber,RightHandDifu)
        };
      }
    }

    #endregion
  }
}
