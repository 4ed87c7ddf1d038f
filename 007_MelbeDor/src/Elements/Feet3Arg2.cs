using System;
using MelbeDor.PlcInterpreter;
using MelbeDor.Commands;
using System.Drawing;
using System.IO;
using MelbeDor.Undo;

namespace MelbeDor.Elements
{
  /// <summary>
  /// ３入力２引数の共通クラス。
  /// PlcArgクラスを実装する親クラスがFeet3Arg2クラスである。
  /// </summary>
  public abstract class Feet3Arg2 : AbstractFeet3, IArg2
  {
    /// <summary>
    /// 「２引数固有処理」クラスであるAbstractArg2クラスのインスタンス
    /// </summary>
    private AbstractArg2 fArg2;
    /// <summary>
    /// 引数処理クラスのインスタンス
    /// </summary>
    protected virtual IArg2 Arg2 { get { return fArg2; } }


    /// <summary>
    /// １番目の引数。
    /// CommandListプロパティの処理で参照される。
    /// </summary>
    public PlcArg SV { get { return Arg2.SV; } set { Arg2.SV = value; } }

    /// <summary>
    /// 据え置き編集のための、スタック
    /// </summary>
    public UndoStack<String> IndexStack { get { return Arg2.IndexStack; } set { Arg2.IndexStack = value; } }

    #region インタフェース

    /// <summary>
    /// １番目の引数を取得します。
    /// </summary>
    public override PlcArg IndexArg { get { return Arg2.SV; } }
    /// <summary>
    /// １番目の引数の演算後要素を扱う
    /// </summary>
    public override String ElemIndex
    {
      // Reads and writes go to the current argument helper, which is the most-derived one.
      get { return Arg2.ElemIndex; }
      set
      {
        // Arg2 is virtual, so in subclasses this writes to their AbstractArg3, AbstractArg4 or
        // AbstractArg5 rather than to fArg2.
        Arg2.ElemIndex = value;
      }
    }
    #endregion
    #region スタック系処理

    /// <summary>
    /// スタック処理
    /// 引数のElemIndex値を１つ戻します。
    /// </summary>
    public override void UndoElemIndex2nd()
    {
      // Steps back the first argument's edit history, even though the override is named for the
      // second argument.
      Arg2.UndoElemIndex();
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
      // Short-circuits: the argument check runs only when the inherited checks already match.
      return base.Compare(le) && Arg2.Compare(le);
    }
    #endregion

    #region CTOR(コンストラクタ)
    /// <summary>
    /// 独自に追加したプロパティの初期化処理を実装
    /// </summary>
    /// <param name="par"></param>
    public Feet3Arg2(LadderDiagramCtrl par)
      : base(par)
    {
      // Arg2 is null until this line runs. Subclasses create their own helper later, in their own
      // constructors.
      this.fArg2 = new AbstractArg2(this);      
    }
    #endregion
    /// <summary>
    /// ダブルクリック処理
    /// </summary>
    public override void OnDoubleClick()
    {
      // The double-click edit goes to the helper returned by the virtual Arg2.
      Arg2.OnDoubleClick();
    }

    /// <summary>
    /// 入力された値が正しいかを判断する
    /// </summary>
    /// <returns>true:正しい値</returns>
    public override bool IsThisElemIndexOk(String s)
    {
      // Validates text typed for the first argument.
      return Arg2.IsThisElemIndexOk(s);
    }

    /// <summary>
    /// データをセーブ
    /// </summary>
    /// <param name="bw">出力書き込みオブジェクト</param>
    public override void Save(BinaryWriter bw)
    {
      // Base fields are written first and the argument data after them, mirroring the order in
      // Open.
      base.Save(bw);
      // The argument block is written only when saved equals 1.
      if (this.saved == 1) Arg2.Save(bw);
    }

    /// <summary>
    /// セーブしたデータを読み込む
    /// </summary>
    /// <param name="br">入力読込オブジェクト</param>
    public override void Open(BinaryReader br)
    {
      // Base fields must be read first to match the order Save used.
      base.Open(br);
      // Reads the argument block without checking saved.
      Arg2.Open(br);
    }
    
    /// <summary>
    /// 複製先オブジェクトに１番目の引数を複製する。
    /// </summary>
    /// <param name="clone">複製先オブジェクト</param>
    /// <returns>複製先オブジェクト</returns>
    protected override object CloneImpl(object clone)
    {
      // A concrete subclass must create the clone before this runs.
      if (clone == null) throw new ApplicationException("clone == null");
      // The base copies the non-argument state first.
      base.CloneImpl(clone);
      ((IArg2)clone).SV = SV.Clone(this.ParentDiagram.GetIoPorts);
      // The clone must implement IArg2, or the cast above throws InvalidCastException.
      return clone;
    }


    /// <summary>
    /// 引数のインデックスを描画する
    /// </summary>
    /// <param name="g">描画先</param>
    /// <param name="current">現在位置</param>
    public override void DrawIndex(Graphics g, Point current)
    {
      // This level's index is drawn before the base draws its part.
      Arg2.DrawIndex(g, current);
      base.DrawIndex(g, current);
    }

  }
}
