using System;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using System.Drawing;
using System.IO;
using MelbeDor.Undo;


namespace MelbeDor.Elements
{
  /// <summary>
  /// ３入力５引数の共通クラス。
  /// PlcArgクラスを実装する親クラスがFeet3Arg5クラスである。
  /// </summary>
  public abstract class Feet3Arg5 : Feet3Arg4, IArg5
  {
    /// <summary>
    /// 「５引数固有処理」クラスであるAbstractArg5クラスのインスタンス
    /// </summary>
    private AbstractArg5 fArg5;
    /// <summary>
    /// 引数処理クラスのインスタンス（AbstractArg5）
    /// </summary>
    protected override IArg2 Arg2 { get { return fArg5; } }
    /// <summary>
    /// ５引数の処理クラスのインスタンス
    /// </summary>
    private IArg5 Arg5 { get { return (IArg5)Arg2; } }
    /// <summary>
    /// ４番目の引数。
    /// CommandListプロパティの処理で参照される。
    /// </summary>
    public PlcArg SV4 { get { return Arg5.SV4; } set { Arg5.SV4 = value; } }
    /// <summary>
    /// 据え置き編集のための、スタック
    /// </summary>
    public UndoStack<String> Index4Stack { get { return Arg5.Index4Stack; } set { Arg5.Index4Stack = value; } }

    #region インタフェース
    /// <summary>
    /// ４番目の引数を取得します。
    /// </summary>
    public override PlcArg IndexArg4th
    {
      // Returns the same object as SV4; this getter is the interface view of the fourth argument.
      get
      {
        return Arg5.SV4;
      }
    }
    /// <summary>
    /// ４番目の引数の演算後要素を扱う
    /// </summary>
    public override String ElemIndex4th
    {
      // Reads and writes go to the argument helper, so this element keeps no copy of its own.
      get { return Arg5.ElemIndex4th; }
      set
      {
        Arg5.ElemIndex4th = value;
      }
    }



    #endregion
    #region スタック系処理

    /// <summary>
    /// スタック処理
    /// ４番目の引数のElemIndex値を１つ戻します。
    /// </summary>
    public override void UndoElemIndex4th()
    {
      // Only the fourth argument's edit history is stepped back; the other arguments are left as
      // they are.
      Arg5.UndoElemIndex4th();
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
      // Short-circuits: the fourth-argument check runs only when the inherited checks already
      // match.
      return base.Compare(le) && Arg5.Compare(le);
    }


    #endregion

    #region CTOR(コンストラクタ)
    /// <summary>
    /// 独自に追加したプロパティの初期化処理を実装
    /// </summary>
    /// <param name="par"></param>
    public Feet3Arg5(LadderDiagramCtrl par)
      : base(par)
    {
      // Arg2 returns null until this line runs, because base constructors run before this body.
      // Base constructors must not use Arg2 or Arg5.
      fArg5 = new AbstractArg5(this);
    }

    #endregion
    /// <summary>
    /// ダブルクリック処理
    /// </summary>
    public override void OnDoubleClick()
    {
      // Arg2 is overridden to return this AbstractArg5, so the double-click edit goes through the
      // five-argument helper.
      Arg5.OnDoubleClick();
    }

    /// <summary>
    /// 入力された値が正しいかを判断する
    /// </summary>
    /// <returns>true:正しい値</returns>
    public override bool IsThisElemIndex4Ok(String s)
    {
      // Validates text typed for the fourth argument only; the other arguments have their own
      // checks.
      return Arg5.IsThisElemIndex4Ok(s);
    }

    /// <summary>
    /// データをセーブ
    /// </summary>
    /// <param name="bw">出力書き込みオブジェクト</param>
    public override void Save(BinaryWriter bw)
    {
      // The base fields are written first and the argument data after them. Open reads in this
      // same order, so the two must change together.
      base.Save(bw);
      // The argument block is written only when saved equals 1.
      if (this.saved == 1) Arg5.Save(bw);
    }

    /// <summary>
    /// セーブしたデータを読み込む
    /// </summary>
    /// <param name="br">入力読込オブジェクト</param>
    public override void Open(BinaryReader br)
    {
      // Reads the base fields first so that the stream lines up with the order Save used.
      base.Open(br);
      // Reads the argument block without checking saved.
      Arg5.Open(br);
    }

    /// <summary>
    /// 複製先オブジェクトに４番目の引数を複製する。
    /// </summary>
    /// <param name="clone">複製先オブジェクト</param>
    /// <returns>複製先オブジェクト</returns>
    protected override object CloneImpl(object clone)
    {
      // The most-derived class must create the clone first; a null here means no concrete instance
      // was supplied.
      if (clone == null) throw new ApplicationException("clone == null");
      // The base copies the first three arguments before the fourth is assigned.
      base.CloneImpl(clone);
      ((IArg5)clone).SV4 = SV4.Clone(this.ParentDiagram.GetIoPorts);
      // The clone must implement IArg5, or the cast above throws InvalidCastException.
      return clone;
    }
    /// <summary>
    /// 引数のインデックスを描画する
    /// </summary>
    /// <param name="g">描画先</param>
    /// <param name="current">現在位置</param>
    public override void DrawIndex(Graphics g, Point current)
    {
      // This level's index is drawn before the inherited levels draw theirs.
      this.Arg5.DrawIndex(g, current);
      base.DrawIndex(g, current);
    }
  }
}
