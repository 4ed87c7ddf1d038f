#region

using MelbeDor.PlcInterpreter;
using MelbeDor.Undo;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Edit box for 4th Index
  /// </summary>
  public interface IArg5 : IArg4, IArg3, IArg2 {
    /// <summary>
    /// Gets or sets the source value4.
    /// </summary>
    /// <value>The source value4.</value>
    PlcArg SV4 { get; set; }
    /// <summary>
    /// Gets or sets the index4 stack.
    /// </summary>
    /// <value>The index4 stack.</value>
    UndoStack<string> Index4Stack { get; set; }
    /// <summary>
    /// Gets or sets the index4th.
    /// </summary>
    /// <value>The index4th.</value>
    string ElemIndex4th { get; set; }
    /// <summary>
    /// Undo Action for Element index4th
    /// </summary>
    void UndoElemIndex4th();
    /// <summary>
    /// Determines whether [is this element index4 ok] [the specified s].
    /// </summary>
    /// <param name="s">The s.</param>
    /// <returns><c>true</c> if [is this element index4 ok] [the specified s]; otherwise, <c>false</c>.</returns>
    bool IsThisElemIndex4Ok(string s);
    /// <summary>
    /// Gets the index4 of the physical.
    /// </summary>
    /// <value>The index4 of the physical.</value>
    string PhysicalIndex4 { get; }
  } //class
} //namespace
