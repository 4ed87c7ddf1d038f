#region

using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class FPSqrt.
  /// </summary>
  public sealed class FPSqrt : FloatValue {
    /// <summary>
    /// Initializes a new instance of the <see cref="FPSqrt"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public FPSqrt(LadderDiagramCtrl par) : base(par) {
      // Captions replace the base list so the editor shows result first, then operand.
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("Operand");
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      // Leaf clone: must be handed null and creates the FPSqrt itself.
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new FPSqrt(ParentDiagram);
      return base.CloneImpl(clone);
    }
    /// <summary>
    /// List of commands into this line's c source
    /// Must Not be Abstract, because some elements do not have it, 
    /// So it must be implemented in inherited class.
    /// </summary>
    /// <value>The command list.</value>
    public override List<PlcCommand> CommandList {
      get {
        // The result address and one operand are passed with the tail state and line number.
        return new List<PlcCommand> { new FPSqrtCmd(Tail.Value, fName, SV, LineNumber) };
      }
    }
  } //class
} //namespace
