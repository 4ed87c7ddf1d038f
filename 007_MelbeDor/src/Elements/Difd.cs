/*
 * FlipFlop element that enables only neighbour slot 3 and sets no arguments of its own. It
 * compiles to one DifdCmd built from the tail value, fName and the line number.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;
using AlnoTo;
using System;

namespace MelbeDor.Elements
{
  public sealed class Difd : FlipFlop
  {
    #region CONSTRUCTOR

    public Difd(LadderDiagramCtrl par)
      : base(par)
    {
      NeighBourEnabled = new bool[] { false, false, false, true };
    }

    #endregion

    #region INTERFACE
    

    protected override object CloneImpl(object clone)
    {
      // Leaf class, so a non-null clone throws before the new Difd is passed to the base copy.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new Difd(ParentDiagram);
      return base.CloneImpl(clone);
    }


    public override System.Collections.Generic.List<MelbeDor.Commands.PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new DifdCmd(Tail.Value, fName, LineNumber)
        };
      }
    }

    #endregion
  }
}
