#region

using MelbeDor.PlcInterpreter;
using MelbeDor.Undo;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Edit box for 3rd Index
  /// </summary>
  public interface IArg4 : IArg3, IArg2 {
    /// <summary>
    /// Gets or sets the source value3.
    /// </summary>
    /// <value>The source value3.</value>
    PlcArg SV3 { get; set; }
    /// <summary>
    /// Gets or sets the index3 stack.
    /// </summary>
    /// <value>The index3 stack.</value>
    UndoStack<string> Index3Stack { get; set; }
    /// <summary>
    /// Gets or sets the index3.
    /// </summary>
    /// <value>The index3.</value>
    string ElemIndex3rd { get; set; }
    /// <summary>
    /// Undo Action for Element index3
    /// </summary>
    void UndoElemIndex3rd();
    /// <summary>
    /// Determines whether [is this element index3 ok] [the specified s].
    /// </summary>
    /// <param name="s">The s.</param>
    /// <returns><c>true</c> if [is this element index3 ok] [the specified s]; otherwise, <c>false</c>.</returns>
    bool IsThisElemIndex3Ok(string s);
    /// <summary>
    /// Gets the index3 of the physical.
    /// </summary>
    /// <value>The index3 of the physical.</value>
    string PhysicalIndex3 { get; }
  } //class
} //namespace
