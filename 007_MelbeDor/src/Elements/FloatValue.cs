/*
 * Base for floating-point value elements. It asks for a repaint only when the shown value no
 * longer matches the text of FltValue.
 */
using System;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using MelbeDor.Undo;


namespace MelbeDor.Elements
{
  /// <summary>
  /// 浮動小数点値が無効な場合の例外
  /// </summary>
  public class InvalidFloatValueException : ApplicationException
  {
    /// <summary>
    /// 例外処理を定義
    /// </summary>
    public InvalidFloatValueException() { }
  }
  /// <summary>
  /// 抽象クラスFloatValue
  /// </summary>
  public abstract class FloatValue : FloatingPointFunction
  {

    /// <summary>
    /// 構築子
    /// </summary>
    /// <param name="par"></param>
    public FloatValue(LadderDiagramCtrl par) : base(par) { }
    /// <summary>
    /// 値が変わっていれば再描画を要求する
    /// </summary>
    /// <returns>true:再描画を要求した</returns>
    public override bool InvalidateValue()
    {
      try
      {
        // The text of FltValue is compared with the Value string, so any textual difference counts
        // as a change.
        if (FltValue.ToString() != Value)
        {
          Invalidate();
          return true;
        }
      }
      catch (InvalidFloatValueException)
      {
        // An invalid float asks for no repaint, and the caller gets false.
        return false;
      }
      return false;
    }
  }
}
