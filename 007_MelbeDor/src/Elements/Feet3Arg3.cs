using System;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using System.Drawing;
using System.IO;
using MelbeDor.Undo;

namespace MelbeDor.Elements
{
  /// <summary>
  /// ３入力３引数の共通クラス。
  /// PlcArgクラスを実装する親クラスがFeet3Arg3クラスである。
  /// </summary>
  public abstract class Feet3Arg3 : Feet3Arg2, IArg3
  {
    /// <summary>
    /// 「３引数固有処理」クラスであるAbstractArg3クラスのインスタンス
    /// </summary>
    private AbstractArg3 fArg3;
    /// <summary>
    /// 引数処理クラスのインスタンス（AbstractArg3）
    /// </summary>
    protected override IArg2 Arg2 { get { return fArg3; } }
    /// <summary>
    /// ３引数の処理クラスのインスタンス
    /// </summary>
    private IArg3 Arg3 { get { return (IArg3)Arg2; } }

    /// <summary>
    /// ２番目の引数。
    /// CommandListプロパティの処理で参照される。
    /// </summary>
    public PlcArg SV2 { get { return Arg3.SV2; } set { Arg3.SV2 = value; } }
    /// <summary>
    /// 据え置き編集のための、スタック
    /// </summary>
    public UndoStack<String> Index2Stack { get { return Arg3.Index2Stack; } set { Arg3.Index2Stack = value; } }

    #region インタフェース
    /// <summary>
    ///２番目の引数を取得します。
    /// </summary>
    public override PlcArg IndexArg2nd
    {
      // Returns the same object as SV2.
      get
      {
        return Arg3.SV2;
      }
    }
    /// <summary>
    /// ２番目の引数の演算後要素を扱う
    /// </summary>
    public override String ElemIndex2nd
    {
      // Reads and writes go to the argument helper; this element keeps no copy.
      get { return Arg3.ElemIndex2nd; }
      set
      {
        // Writes to the second argument of the current argument helper.
        Arg3.ElemIndex2nd = value;
      }
    }

    #endregion

    #region スタック系処理

    /// <summary>
    /// スタック処理
    /// ２番目の引数のElemIndex値を１つ戻します。
    /// </summary>
    public override void UndoElemIndex2nd()
    {
      // Steps back only the second argument's edit history.
      Arg3.UndoElemIndex2nd();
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
      // Short-circuits: the second-argument check runs only when the inherited checks match.
      return base.Compare(le) && Arg3.Compare(le);
    }
    #endregion

    #region CTOR(コンストラクタ)
    /// <summary>
    /// 独自に追加したプロパティの初期化処理を実装
    /// </summary>
    /// <param name="par"></param>
    public Feet3Arg3(LadderDiagramCtrl par)
      : base(par)
    {
      // Arg2 returns null until this line runs. Base constructors run first and must not use Arg2
      // or Arg3.
      fArg3 = new AbstractArg3(this);
    }
    #endregion
    /// <summary>
    /// ダブルクリック処理
    /// </summary>
    public override void OnDoubleClick()
    {
      // Arg2 is overridden to return this AbstractArg3, so the double-click edit goes through the
      // three-argument helper.
      Arg3.OnDoubleClick();
    }

    /// <summary>
    /// 入力された値が正しいかを判断する
    /// </summary>
    /// <returns>true:正しい値</returns>
    public override bool IsThisElemIndex2Ok(String s)
    {
      // Validates text typed for the second argument only.
      return Arg3.IsThisElemIndex2Ok(s);
    }

    /// <summary>
    /// データをセーブ
    /// </summary>
    /// <param name="bw">出力書き込みオブジェクト</param>
    public override void Save(BinaryWriter bw)
    {
      // Base data is written first and this level's data after it; Open must read in the same
      // order.
      base.Save(bw);
      // The argument block is written only when saved equals 1.
      if (this.saved == 1) Arg3.Save(bw);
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
      Arg3.Open(br);
    }
    
    /// <summary>
    /// 複製先オブジェクトに２番目の引数を複製する。
    /// </summary>
    /// <param name="clone">複製先オブジェクト</param>
    /// <returns>複製先オブジェクト</returns>
    protected override object CloneImpl(object clone)
    {
      // A concrete subclass must create the clone first.
      if (clone == null) throw new ApplicationException("clone == null");
      // The base copies the first argument before the second is assigned.
      base.CloneImpl(clone);
      ((IArg3)clone).SV2 = SV2.Clone(this.ParentDiagram.GetIoPorts);
      // The clone must implement IArg3, or the cast above throws InvalidCastException.
      return clone;
    }

    /// <summary>
    /// 引数のインデックスを描画する
    /// </summary>
    /// <param name="g">描画先</param>
    /// <param name="current">現在位置</param>
    public override void DrawIndex(Graphics g, Point current)
    {
      // This level's index is drawn before the inherited index.
      Arg3.DrawIndex(g, current);
      base.DrawIndex(g, current);
    }
  }
}
