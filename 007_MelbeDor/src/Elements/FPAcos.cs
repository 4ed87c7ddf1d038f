/*
 * An arc cosine element with a result address and one operand. It clones by making a fresh
 * instance for the base to fill, and compiles to a single FPAcosCmd.
 */
using System;
using System.Collections.Generic;

using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using MelbeDor.Undo;

namespace MelbeDor.Elements
{
  /// <summary>
  /// 浮動小数点数のアークコサイン
  /// </summary>
  public sealed class FPAcos : FloatValue
  {
    public FPAcos(LadderDiagramCtrl par)
      : base(par)
    {
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("Operand");
    }
    protected override object CloneImpl(object clone)
    {
      // Only a null clone is accepted; the instance is made here.
      if (clone != null) throw new ApplicationException("clone != null");
      clone = new FPAcos(ParentDiagram);
      return base.CloneImpl(clone);
    }
    public override List<PlcCommand> CommandList
    {
      get
      {
        List<PlcCommand> cmdList = new List<PlcCommand>();
        // No differentiated flag is passed, unlike the addition command.
        cmdList.Add(new FPAcosCmd(Tail.Value, fName, SV, LineNumber));
        return cmdList;
      }
    }
  }
}
