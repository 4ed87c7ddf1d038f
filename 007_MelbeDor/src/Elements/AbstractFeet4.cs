/*
 * Adds a fourth input to the three-input element, taken from the grid cell one column left and
 * three rows below the element's own cell. It draws that input's lead, records the tint colour
 * that reaches it while connections are checked, and passes rung numbers on to the element feeding
 * it. TintFourthNode and SetRung both work on the same cell, [X - 1, Y + 3], so the drawing and
 * the connection logic stay aligned on that row.
 */
using System;
using System.Drawing;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  /// <summary>
  /// 「４入力」要素の共通クラス
  /// </summary>
  public abstract class AbstractFeet4 : AbstractFeet3
  {
    /// <summary>
    /// ４番目の入力の接続色
    /// </summary>
    protected int fLeftDown3TintColor;
    /// <summary>
    /// 構築子定義
    /// </summary>
    /// <param name="par">所属するラダー図オブジェクト</param>
    public AbstractFeet4(LadderDiagramCtrl par)
      : base(par)
    {
      // Runs after the base constructor, so this count replaces any earlier one; AbstractFeet5
      // replaces it again with 5.
      NumberOfPins = 4;
    }
    /// <summary>
    /// ４番目の入力線を描画する
    /// </summary>
    /// <param name="g">描画先</param>
    /// <param name="current">現在位置</param>
    protected override void DrawImage(Graphics g, Point current)
    {
      // The inherited inputs are drawn first, and the fourth lead is added to that picture.
      base.DrawImage(g, current);

      Pen myPen = LadderElement.BlackPen;
      Pen backPen = LadderElement.BlackPen;
      // DefinePens may replace both pens, but only backPen is used below.
      DefinePens(ref myPen, ref backPen);
      Point cLoc = PaintLocation(current);
      int X = cLoc.X;
      int Y = cLoc.Y;

      // A horizontal lead three cell heights below the top plus ldc.mid, running from X to X +
      // ldc.left - 1. For example, with bmpSize 20 and mid 10 it sits at Y + 70.
      DrawLine(backPen, X, Y + 3 * ldc.bmpSize + ldc.mid, X + ldc.left - 1, Y + 3 * ldc.bmpSize + ldc.mid, g, true);
    }

    /// <summary>
    /// ４番目の入力の接続色を取得する
    /// </summary>
    public override int LeftDown3TintColor
    {
      get { return fLeftDown3TintColor; }
    }

    /// <summary>
    /// ４番目の入力の接続を確認して色付けする
    /// </summary>
    /// <param name="tintColor">接続色</param>
    /// <param name="dir">方向</param>
    /// <returns>false:接続を確認した</returns>
    protected override bool TintFourthNode(int tintColor, Direction dir)
    {
      // This is the element whose right side feeds the fourth input.
      LadderElement le = ParentDiagramElements[myIndex.X - 1, myIndex.Y + 3];
      // An empty cell there is a compile error, and the message carries the element's row.
      if (le == null) throw new ApplicationException(PLC_Language.Err_Compile_LeftDir_NoFourthElement+" ["+ myIndex.Y + "]");
      // A matching right-side colour means the tint reached this input through that neighbour.
      if (le.RightTintColor == tintColor)
      {
        //すで自分の左右ともにつながっていてさらに左に４入力目の要素がつながるのはおかしい
        if (fLeftDown3TintColor > 0)
          throw new ApplicationException(PLC_Language.Err_Compile_ConnectedDirectly_Inputs + " [" + myIndex.Y.ToString() + "]");
        // The colour is recorded so that a second connection to this input is caught by the check
        // above.
        fLeftDown3TintColor = tintColor;
        Update();
        // false tells the caller the connection was found and tinted.
        return false;
      }
      // true means this colour does not reach the fourth input.
      return true;
    }

    /// <summary>
    /// ラング番号を設定する。４番目の入力側の要素にも設定する。
    /// </summary>
    /// <param name="rungNumber"></param>
    /// <returns></returns>
    public override bool SetRung(int rungNumber)
    {
      // The rung is passed to the feeding element only when this element accepted it.
      if (!base.SetRung(rungNumber)) return false;
      ParentDiagramElements[myIndex.X - 1, myIndex.Y + 3].SetRung(rungNumber);
      return true;
    }
  }
}
