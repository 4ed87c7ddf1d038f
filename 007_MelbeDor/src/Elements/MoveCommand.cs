/*
 * MessageBase element with four arguments: axis address and command code taken as integers, speed
 * and distance as doubles. Each argument accepts registers and register-plus-offset. The first two
 * also take integer constants, the last two only double constants. It enables neighbour slots 1
 * and 3 and compiles to one MoveCommandCmd.
 */
using System.Collections.Generic;
using MelbeDor.Commands;
using System.Windows.Forms;
using TelmeDor;
using System;


namespace MelbeDor.Elements
{
  public sealed class MoveCommand : MessageBase
  {
    #region CONSTRUCTOR
    protected override object CloneImpl(object clone)
    {
      // Leaf class: a non-null clone throws before the new instance is passed to the base copy.
      if (clone != null)
        throw new System.ApplicationException("clone != null");
      clone = new MoveCommand(ParentDiagram);
      return base.CloneImpl(clone);
    }


    public override List<PlcCommand> CommandList
    {
      get
      {
        return new List<PlcCommand> {
          new MoveCommandCmd(Tail.Value, fName, SV, SV2, SV3, LineNumber)
        };
      }
    }

    public MoveCommand(LadderDiagramCtrl par) : base(par)
    {
      // The axis address accepts an integer constant as well as register forms.
      fName.TypeEnable.Constant = true;
      fName.TypeEnable.DoubleConstant = false;
      fName.TypeEnable.Register = true;
      fName.TypeEnable.RegisterAndOffset = true;
      
      SV.TypeEnable.Constant = true;
      SV.TypeEnable.DoubleConstant = false;
      SV.TypeEnable.Register = true;
      SV.TypeEnable.RegisterAndOffset = true;

      // Speed and distance reject integer constants, so a literal must be entered as a double
      // constant.
      SV2.TypeEnable.Constant = false;
      SV2.TypeEnable.DoubleConstant = true;
      SV2.TypeEnable.Register = true;
      SV2.TypeEnable.RegisterAndOffset = true;

      SV3.TypeEnable.Constant = false;
      SV3.TypeEnable.DoubleConstant = true;
      SV3.TypeEnable.Register = true;
      SV3.TypeEnable.RegisterAndOffset = true;

      NeighBourEnabled = new bool[] { false, true, false, true };

      ArgumentNames.Clear();
      ArgumentNames.Add("Axis Address");
      ArgumentNames.Add("Command Code");
      ArgumentNames.Add("Speed");
      ArgumentNames.Add("Distance");
    }

    #endregion
  }
}
