#region

using MelbeDor.PlcInterpreter;
using MelbeDor.Undo;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Edit box for 2nd Index
  /// </summary>
  public interface IArg3 : IArg2 {
    /// <summary>
    /// Gets or sets the source value2.
    /// </summary>
    /// <value>The source value2.</value>
    PlcArg SV2 { get; set; }
    /// <summary>
    /// Gets or sets the index2 stack.
    /// </summary>
    /// <value>The index2 stack.</value>
    UndoStack<string> Index2Stack { get; set; }
    /// <summary>
    /// Gets or sets the index2.
    /// </summary>
    /// <value>The index2.</value>
    string ElemIndex2nd { get; set; }
    /// <summary>
    /// Undo Action for Element index2
    /// </summary>
    void UndoElemIndex2nd();
    /// <summary>
    /// Determines whether [is this element index2 ok] [the specified s].
    /// </summary>
    /// <param name="s">The s.</param>
    /// <returns><c>true</c> if [is this element index2 ok] [the specified s]; otherwise, <c>false</c>.</returns>
    bool IsThisElemIndex2Ok(string s);
    /// <summary>
    /// Gets the index2 of the physical.
    /// </summary>
    /// <value>The index2 of the physical.</value>
    string PhysicalIndex2 { get; }
  } //class
} //namespace
