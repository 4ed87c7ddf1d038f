/*
 * An addition element with three operands: the result address (fName) and two operands (SV, SV2).
 * Each operand allows register-and-offset addressing. CommandList turns it into a single AddCmd.
 */
using System;
using System.Collections.Generic;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using MelbeDor.Undo;
using System.Windows.Forms;

namespace MelbeDor.Elements
{
  /// <summary>
  /// 加算命令
  /// </summary>
  public sealed class Add : InsertDrainF1A3
  {
    /// <summary>
    /// 構築子
    /// </summary>
    /// <param name="par">所属するラダー図オブジェクト</param>
    public Add(LadderDiagramCtrl par)
      : base(par)
    {
      // Marks that a differentiated form exists; RightHandDifu is passed to the command below.
      fHasDifferentiatedForm = true;
      fName.TypeEnable.RegisterAndOffset = true;
      SV.TypeEnable.RegisterAndOffset = true;
      SV2.TypeEnable.RegisterAndOffset = true;
      // Replaces the inherited names; the order matches fName, SV and SV2.
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("1st operand");
      ArgumentNames.Add("2nd operand");
    }
    /// <summary>
    /// 新しいAddを生成して複製する
    /// </summary>
    /// <param name="clone">null であること</param>
    /// <returns>複製したオブジェクト</returns>
    protected override object CloneImpl(object clone)
    {
      // The caller must pass null, because this sealed class makes the instance itself and the
      // base copies the state into it.
      if (clone != null) throw new ApplicationException("clone != null");
      clone = new Add(ParentDiagram);
      return base.CloneImpl(clone);
    }
    /// <summary>
    /// 加算のPLC命令リスト
    /// </summary>
    public override List<PlcCommand> CommandList
    {
      get
      {
        List<PlcCommand> cmdList = new List<PlcCommand>();
        // Tail.Value, LineNumber and RightHandDifu go in with the three operands.
        cmdList.Add(new AddCmd(Tail.Value, fName, SV, SV2, LineNumber, RightHandDifu));
        return cmdList;
      }
    }
  }
}
