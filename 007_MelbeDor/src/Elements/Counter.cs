/*
 * Defines a two-pin counter with inputs labelled CP and R. The current value is at fName and the
 * set value at SV, and it compiles to one CounterCmd.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;


namespace MelbeDor.Elements
{
  public class Counter : CounterBase
  {
    #region CONSTRUCTOR

    public Counter(LadderDiagramCtrl par)
      : base(par)
    {
      LeftFootName.Clear();
      LeftFootName.Add("CP");
      LeftFootName.Add("R");
      NumberOfPins = 2;
      ArgumentNames.Clear();
      ArgumentNames.Add("Current Value");
      ArgumentNames.Add("Set Value");
    }
    #endregion

    #region INTERFACE
    

    protected override object CloneImpl(object clone)
    {
      // Unlike the sealed elements, a non-null clone is passed through unchanged. This lets CtDn
      // and CtUp supply their own instance.
      if (null == clone)
        clone = new Counter(ParentDiagram);
      return base.CloneImpl(clone);
    }

    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        // Counters pass myIndex.Y where most other elements pass LineNumber.
        return new List<PlcCommand> {
          new CounterCmd(Tail.Value, fName, SV, myIndex.Y)
        };
      }
    }

    #endregion
  }
}
