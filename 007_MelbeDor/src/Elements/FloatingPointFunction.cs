/*
 * Common setup for floating-point instructions. The result may be a register with indirect
 * addressing, and the operand may be a register or a double constant but not an integer constant.
 * Values are drawn as doubles, and physical names get their floating-point value appended.
 */
using System;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using System.Drawing;
using MelbeDor.Undo;


namespace MelbeDor.Elements
{
  /// <summary>
  /// 浮動小数点数を扱う命令の共通クラス
  /// </summary>
  public abstract class FloatingPointFunction : InsertDrainF1A2
  {

    /// <summary>
    /// 構築子
    /// </summary>
    /// <param name="par">親オブジェクト</param>
    public FloatingPointFunction(LadderDiagramCtrl par)
      : base(par)
    {
      //オペランドに指定できる種類を定義
      fName.TypeEnable.Register = true;
      // Indirect addressing is allowed for the result operand.
      fName.ModifierEnable.Indirect = true;
      SV.TypeEnable.Register = true;
      SV.TypeEnable.DoubleConstant = true;
      // Integer constants are turned off, so SV takes only registers or double constants.
      SV.TypeEnable.Constant = false;
    }
    /// <summary>
    /// 値を浮動小数点数として描画する
    /// </summary>
    /// <param name="g"></param>
    /// <param name="current"></param>
    protected override void DrawValue(Graphics g, Point current)
    {
      DrawDoubleValue(g, current);
    }
    /// <summary>
    /// 物理名に浮動小数点値を付加した文字列を返す
    /// </summary>
    /// <param name="fPhysicalName">物理名</param>
    /// <param name="FloatPossible">浮動小数点値が可能か</param>
    /// <returns>表示文字列</returns>
    protected override String GetValueFromPhysicalName(String fPhysicalName, bool FloatPossible)
    {
      // When a float is not possible, the base text is used unchanged.
      if (!FloatPossible) return base.GetValueFromPhysicalName(fPhysicalName, FloatPossible);
      else
      {
        // Only the part before the first '.' is used; "123.4" gives "123".
        String str = fPhysicalName.Split(new Char[] { '.' })[0];
        try
        {
          // If the text is not an integer, Convert.ToInt32 throws, and the catch returns the name
          // unchanged.
          double d = this.PhysNameToDoubleValue(Convert.ToInt32(str));

          // The result has the form "<name> = <value>".
          fPhysicalName += " = " + d.ToString();
          return fPhysicalName;
        }
        catch { }
        return fPhysicalName;
      }
    }
  }
}
