using System;
using System.Drawing;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  /// <summary>
  /// 「３入力」要素の共通クラス
  /// </summary>
  public abstract class AbstractFeet3 : MultiPins
  {
    /// <summary>
    /// ２番目の入力の接続色
    /// </summary>
    protected int fLeftDownTintColor;
    /// <summary>
    /// ３番目の入力の接続色
    /// </summary>
    protected int fLeftDown2TintColor;
    /// <summary>
    /// 構築子定義
    /// </summary>
    /// <param name="par">所属するラダー図オブジェクト</param>
    public AbstractFeet3(LadderDiagramCtrl par)
      : base(par)
    {
      NumberOfPins = 3;
    }
    /// <summary>
    /// ３番目の入力線を描画する
    /// </summary>
    /// <param name="g">描画先</param>
    /// <param name="current">現在位置</param>
    protected override void DrawImage(Graphics g, Point current)
    {
      // The box draws the first two input lines, and the third only for exactly three pins; with
      // more pins the third line is drawn here.
      base.DrawImage(g, current);
      if (NumberOfPins <= 3) return;

      Pen myPen = LadderElement.BlackPen;
      Pen backPen = LadderElement.BlackPen;
      DefinePens(ref myPen, ref backPen);
      Point cLoc = PaintLocation(current);
      int X = cLoc.X;
      int Y = cLoc.Y;

      // The third input sits two cell heights below the top, at the cell's middle.
      DrawLine(backPen, X, Y + 2 * ldc.bmpSize + ldc.mid, X + ldc.left - 1, Y + 2 * ldc.bmpSize + ldc.mid, g, true);
    }

    /// <summary>
    /// ２番目の入力の接続色を取得する
    /// </summary>
    public override int LeftDownTintColor
    {
      // Holds 0 until TintSecondNode finds a connection.
      get { return fLeftDownTintColor; }
    }

    /// <summary>
    /// ３番目の入力の接続色を取得する
    /// </summary>
    public override int LeftDown2TintColor
    {
      // Holds 0 until TintThirdNode finds a connection.
      get { return fLeftDown2TintColor; }
    }

    /// <summary>
    /// ２番目の入力の接続を確認して色付けする
    /// </summary>
    /// <param name="tintColor">接続色</param>
    /// <param name="dir">方向</param>
    /// <returns>false:接続を確認した</returns>
    protected override bool TintSecondNode(int tintColor, Direction dir)
    {
      // The element feeding the second input is one column to the left and one row down.
      LadderElement le = ParentDiagramElements[myIndex.X - 1, myIndex.Y + 1];
      if (le == null) throw new ApplicationException(PLC_Language.Err_Compile_LeftDir_NoSecondElement + " [" + myIndex.Y + "]");
      // The input counts as connected only when the neighbour's right side already carries the
      // same tint.
      if (le.RightTintColor == tintColor)
      {
        if (fLeftDownTintColor > 0)
          throw new ApplicationException(PLC_Language.Err_Compile_ConnectedDirectly_Inputs + " [" + myIndex.Y.ToString() + "]");
        fLeftDownTintColor = tintColor;
        Update();
        return false;
      }
      return true;
    }

    /// <summary>
    /// ３番目の入力の接続を確認して色付けする
    /// </summary>
    /// <param name="tintColor">接続色</param>
    /// <param name="dir">方向</param>
    /// <returns>false:接続を確認した</returns>
    protected override bool TintThirdNode(int tintColor, Direction dir)
    {
      // The element feeding the third input is one column to the left and two rows down.
      LadderElement le = ParentDiagramElements[myIndex.X - 1, myIndex.Y + 2];
      if (le == null) throw new ApplicationException(PLC_Language.Err_Compile_LeftDir_NoThirdElement + " [" + myIndex.Y + "]");
      if (le.RightTintColor == tintColor)
      {
        if (fLeftDown2TintColor > 0)
          throw new ApplicationException(PLC_Language.Err_Compile_ConnectedDirectly_Inputs + " [" + myIndex.Y.ToString() + "]");
        fLeftDown2TintColor = tintColor;
        Update();
        return false;
      }
      return true;
    }

    /// <summary>
    /// ラング番号を設定する。２番目と３番目の入力側の要素にも設定する。
    /// </summary>
    /// <param name="rungNumber">ラング番号</param>
    /// <returns>false:設定しなかった</returns>
    public override bool SetRung(int rungNumber)
    {
      if (!base.SetRung(rungNumber)) return false;
      ParentDiagramElements[myIndex.X - 1, myIndex.Y + 1].SetRung(rungNumber);
      ParentDiagramElements[myIndex.X - 1, myIndex.Y + 2].SetRung(rungNumber);
      return true;
    }
  }
}
