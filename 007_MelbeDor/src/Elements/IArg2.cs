#region

using System.Drawing;
using System.IO;
using MelbeDor.PlcInterpreter;
using MelbeDor.Undo;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Interface IArg2
  /// </summary>
  public interface IArg2 {
    /// <summary>
    /// Gets or sets the source value.
    /// </summary>
    /// <value>The source value.</value>
    PlcArg SV { get; set; }
    /// <summary>
    /// Gets or sets the index stack.
    /// </summary>
    /// <value>The index stack.</value>
    UndoStack<string> IndexStack { get; set; }
    /// <summary>
    /// Gets or sets the index.
    /// </summary>
    /// <value>The index.</value>
    string ElemIndex { get; set; }
    /// <summary>
    /// Undo Action for Element index
    /// </summary>
    void UndoElemIndex();
    /// <summary>
    /// Determines whether [is this element index ok] [the specified s].
    /// </summary>
    /// <param name="s">The s.</param>
    /// <returns><c>true</c> if [is this element index ok] [the specified s]; otherwise, <c>false</c>.</returns>
    bool IsThisElemIndexOk(string s);
    /// <summary>
    /// Gets the index of the physical.
    /// </summary>
    /// <value>The index of the physical.</value>
    string PhysicalIndex { get; }
    /// <summary>
    /// Compares the specified le.
    /// </summary>
    /// <param name="le">The le.</param>
    bool Compare(LadderElement le);
    /// <summary>
    /// Called when [double click].
    /// </summary>
    void OnDoubleClick();
    /// <summary>
    /// Each element saves and loads its own index fields and draws them at its cell position.
    /// </summary>
    void Save(BinaryWriter bw);
    void Open(BinaryReader br);
    void DrawIndex(Graphics g, Point current);
  } //class
} //namespace
