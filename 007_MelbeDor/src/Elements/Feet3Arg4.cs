using System;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using System.Drawing;
using System.IO;
using MelbeDor.Undo;

namespace MelbeDor.Elements
{
  /// <summary>
  /// 「３入力４引数」の共通クラス
  /// </summary>
  public abstract class Feet3Arg4 : Feet3Arg3, IArg4
  {
    /// <summary>
    /// 「４引数固有処理」クラスであるAbstractArg4クラスのインスタンス
    /// </summary>
    private AbstractArg4 fArg4;
    /// <summary>
    /// 引数処理クラスのインスタンス（AbstractArg4）
    /// </summary>
    protected override IArg2 Arg2 { get { return fArg4; } }
    /// <summary>
    /// ４引数の処理クラスのインスタンス
    /// </summary>
    private IArg4 Arg4 { get { return (IArg4)Arg2; } }
    /// <summary>
    /// ３番目の引数。
    /// CommandListプロパティの処理で参照される。
    /// </summary>
    public PlcArg SV3 { get { return Arg4.SV3; } set { Arg4.SV3 = value; } }

    /// <summary>
    /// 据え置き編集のための、スタック
    /// </summary>
    public UndoStack<String> Index3Stack { get { return Arg4.Index3Stack; } set { Arg4.Index3Stack = value; } }

    #region インタフェース
    /// <summary>
    /// ３番目の引数を取得します。
    /// </summary>
    public override PlcArg IndexArg3rd
    {
      // Returns the same object as SV3.
      get
      {
        return Arg4.SV3;
      }
    }
    /// <summary>
    /// ３番目の引数の演算後要素を扱う
    /// </summary>
    public override String ElemIndex3rd
    {
      // Reads and writes go to the argument helper; this element keeps no copy.
      get { return Arg4.ElemIndex3rd; }
      set
      {
        // Writes to the third argument of the current argument helper.
        Arg4.ElemIndex3rd = value;
      }
    }



    #endregion
    #region スタック系処理

    /// <summary>
    /// スタック処理
    /// ３番目の引数のElemIndex値を１つ戻します。
    /// </summary>
    public override void UndoElemIndex3rd()
    {
      // Steps back only the third argument's edit history.
      Arg4.UndoElemIndex3rd();
    }

    #endregion
    #region 比較系

    /// <summary>
    /// 引き数を含む比較
    /// </summary>
    /// <param name="le"></param>
    /// <returns></returns>
    public override bool Compare(LadderElement le)
    {
      // Short-circuits: the third-argument check runs only when the inherited checks match.
      return base.Compare(le) && Arg4.Compare(le);
    }


    #endregion

    #region CTOR(コンストラクタ)
    /// <summary>
    /// 独自に追加したプロパティの初期化処理を実装
    /// </summary>
    /// <param name="par"></param>
    public Feet3Arg4(LadderDiagramCtrl par)
      : base(par)
    {
      // Arg2 returns null until this line runs. Base constructors must not use Arg2 or Arg4.
      this.fArg4 = new AbstractArg4(this);
    }

    #endregion
    /// <summary>
    /// ダブルクリック処理
    /// </summary>
    public override void OnDoubleClick()
    {
      // Arg2 is overridden to return this AbstractArg4, so the double-click edit goes through the
      // four-argument helper.
      Arg4.OnDoubleClick();
    }

    /// <summary>
    /// 入力された値が正しいかを判断する
    /// </summary>
    /// <returns>true:正しい値</returns>
    public override bool IsThisElemIndex3Ok(String s)
    {
      // Validates text typed for the third argument only.
      return Arg4.IsThisElemIndex3Ok(s);
    }


    /// <summary>
    /// データをセーブ
    /// </summary>
    /// <param name="bw">出力書き込みオブジェクト</param>
    public override void Save(BinaryWriter bw)
    {
      // Base data is written first and this level's data after it; Open reads in the same order.
      base.Save(bw);
      // The argument block is written only when saved equals 1.
      if (this.saved == 1) Arg4.Save(bw);
    }

    /// <summary>
    /// セーブしたデータを読み込む
    /// </summary>
    /// <param name="br">入力読込オブジェクト</param>
    public override void Open(BinaryReader br)
    {
      // Base data must be read first so that the stream position matches Save.
      base.Open(br);
      // Reads the argument block without checking saved.
      Arg4.Open(br);
    }
    /// <summary>
    /// 複製先オブジェクトに３番目の引数を複製する。
    /// </summary>
    /// <param name="clone">複製先オブジェクト</param>
    /// <returns>複製先オブジェクト</returns>
    protected override object CloneImpl(object clone)
    {
      // A concrete subclass must create the clone first.
      if (clone == null) throw new ApplicationException("clone == null");
      // The base copies the first two arguments before the third is assigned.
      base.CloneImpl(clone);
      ((IArg4)clone).SV3 = SV3.Clone(this.ParentDiagram.GetIoPorts);
      // The clone must implement IArg4, or the cast above throws InvalidCastException.
      return clone;
    }

    /// <summary>
    /// 引数のインデックスを描画する
    /// </summary>
    /// <param name="g">描画先</param>
    /// <param name="current">現在位置</param>
    public override void DrawIndex(Graphics g, Point current)
    {
      // This level's index is drawn before the inherited indexes.
      Arg4.DrawIndex(g, current);
      base.DrawIndex(g, current);
    }
  }
}
