/*
 * Builds on the four-input element with a fifth input, fed by the cell one column left and four
 * rows down. The drawing, the tint check and rung propagation all use the offset Y + 4, so they
 * stay aligned on the same row. A tint colour can reach this input only once; a second arrival is
 * reported as an error.
 */
using System;
using System.Drawing;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  /// <summary>
  /// 「５入力」要素の共通クラス
  /// </summary>
  public abstract class AbstractFeet5 : AbstractFeet4
  {
    /// <summary>
    /// ５番目の入力の接続色
    /// </summary>
    protected int fLeftDown4TintColor;
    /// <summary>
    /// 構築子定義
    /// </summary>
    /// <param name="par">所属するラダー図オブジェクト</param>
    public AbstractFeet5(LadderDiagramCtrl par)
      : base(par)
    {
      // Overwrites the 4 set by AbstractFeet4, whose constructor has already run.
      NumberOfPins = 5;
    }
    /// <summary>
    /// ５番目の入力線を描画する
    /// </summary>
    /// <param name="g">描画先</param>
    /// <param name="current">現在位置</param>
    protected override void DrawImage(Graphics g, Point current)
    {
      // All earlier leads, including the fourth, are drawn by the base chain before this one.
      base.DrawImage(g, current);

      Pen myPen = LadderElement.BlackPen;
      Pen backPen = LadderElement.BlackPen;
      // Only backPen is used for the lead, after DefinePens has chosen it.
      DefinePens(ref myPen, ref backPen);
      Point cLoc = PaintLocation(current);
      int X = cLoc.X;
      int Y = cLoc.Y;

      // The lead sits four cell heights down plus ldc.mid; with bmpSize 20 and mid 10 that is Y +
      // 90.
      DrawLine(backPen, X, Y + 4 * ldc.bmpSize + ldc.mid, X + ldc.left - 1, Y + 4 * ldc.bmpSize + ldc.mid, g, true);
    }
    /// <summary>
    /// ５番目の入力の接続色を取得する
    /// </summary>
    public override int LeftDown4TintColor
    {
      get { return fLeftDown4TintColor; }
    }

    /// <summary>
    /// ５番目の入力の接続を確認して色付けする
    /// </summary>
    /// <param name="tintColor">接続色</param>
    /// <param name="dir">方向</param>
    /// <returns>false:接続を確認した</returns>
    protected override bool TintFifthNode(int tintColor, Direction dir)
    {
      // This is the neighbour left of the fifth input, four rows below this element.
      LadderElement le = ParentDiagramElements[myIndex.X - 1, myIndex.Y + 4];
      // A missing neighbour stops compilation with this element's row in the message.
      if (le == null) throw new ApplicationException(PLC_Language.Err_Compile_LeftDir_NoFifthElement + " [" + myIndex.Y + "]");
      // A matching colour on the neighbour's right side means the fifth input is connected.
      if (le.RightTintColor == tintColor)
      {
        //すで自分の左右ともにつながっていてさらに左に５入力目の要素がつながるのはおかしい
        if (fLeftDown4TintColor > 0)
          throw new ApplicationException(PLC_Language.Err_Compile_ConnectedDirectly_Inputs + " [" + myIndex.Y.ToString() + "]");
        // Saving the colour makes any second arrival at this input throw above.
        fLeftDown4TintColor = tintColor;
        Update();
        // false reports that the fifth input was connected and tinted.
        return false;
      }
      // true: this colour does not reach the fifth input.
      return true;
    }
    /// <summary>
    /// ラング番号を設定する。５番目の入力側の要素にも設定する。
    /// </summary>
    /// <param name="rungNumber">ラング番号</param>
    /// <returns>false:設定しなかった</returns>
    public override bool SetRung(int rungNumber)
    {
      // When the base refuses the rung, the fifth-input neighbour is left unchanged.
      if (!base.SetRung(rungNumber)) return false;
      this.ParentDiagramElements[myIndex.X - 1, myIndex.Y + 4].SetRung(rungNumber);
      return true;
    }
  }
}
