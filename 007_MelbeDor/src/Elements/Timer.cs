#region

using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class Timer.
  /// </summary>
  public sealed class Timer : OneArgBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="Timer"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public Timer(LadderDiagramCtrl par) : base(par) {
      // Output register and delay both accept registers with offsets; the delay may also be a
      // constant or indirect.
      fName.TypeEnable.Register = true;
      arg1.TypeEnable.Register = true;
      arg1.TypeEnable.Constant = true;
      arg1.ModifierEnable.Indirect = true;
      fName.TypeEnable.RegisterAndOffset = true;
      arg1.TypeEnable.RegisterAndOffset = true;
      ArgumentNames.Clear();
      ArgumentNames.Add("Out Register");
      ArgumentNames.Add("Delay");
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      // Leaf clone: must be handed null and creates the Timer itself.
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new Timer(ParentDiagram);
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
        // The command takes the output register and the delay, in caption order.
        return new List<PlcCommand> { new TimerCmd(Tail.Value, fName, arg1, LineNumber) };
      }
    }
  } //class
} //namespace
