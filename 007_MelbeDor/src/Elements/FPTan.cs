#region

using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class FPTan.
  /// </summary>
  public sealed class FPTan : FloatValue {
    /// <summary>
    /// Initializes a new instance of the <see cref="FPTan"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public FPTan(LadderDiagramCtrl par) : base(par) {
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
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new FPTan(ParentDiagram);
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
        return new List<PlcCommand> { new FPTanCmd(Tail.Value, fName, SV, LineNumber) };
      }
    }
  } //class
} //namespace
