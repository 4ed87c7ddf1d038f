/*
 * Sets the operand rules for integer addition: both operands and the result accept registers with
 * indirect addressing. The operands also accept integer constants, but the result does not.
 */
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using MelbeDor.Undo;

namespace MelbeDor.Elements
{
  /// <summary>
  /// 整数加算の共通クラス
  /// </summary>
  public abstract class IntegerAddBase : AddBase
  {
    /// <summary>
    /// オペランドに指定できる種類を定義する
    /// </summary>
    /// <param name="par">所属するラダー図オブジェクト</param>
    public IntegerAddBase(LadderDiagramCtrl par)
      : base(par)
    {
      arg1.TypeEnable.Register = true;
      arg2.TypeEnable.Register = true;
      arg1.TypeEnable.Constant = true;
      arg2.TypeEnable.Constant = true;
      // No constant is enabled here for the result, unlike arg1 and arg2.
      fName.TypeEnable.Register = true;
      fName.ModifierEnable.Indirect = true;
      arg1.ModifierEnable.Indirect = true;
      arg2.ModifierEnable.Indirect = true;
    }
  }
}
