#region

using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class MoveTooL.
  /// </summary>
  public sealed class MoveTooL : OneArgBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="MoveTooL"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public MoveTooL(LadderDiagramCtrl par) : base(par) {
      // The destination name and the single argument both accept a plain register; each element
      // sets its own accepted operand kinds after the base constructor runs.
      fName.TypeEnable.Register = true;
      arg1.TypeEnable.Register = true;
      // The base constructor's names are cleared so the editor shows exactly these two captions,
      // in operand order.
      ArgumentNames.Clear();
      ArgumentNames.Add("Src. pocket struct");
      ArgumentNames.Add("Dest. pocket struct");
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      // A sealed leaf is always the first CloneImpl in the chain, so it must receive null and
      // create the instance itself.
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new MoveTooL(ParentDiagram);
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
        // The command takes the tail state first, then the operands in caption order, then the
        // line number.
        return new List<PlcCommand> { new MoveToolCmd(Tail.Value, fName, arg1, LineNumber) };
      }
    }
  } //class
} //namespace
