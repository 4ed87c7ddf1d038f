#region

using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class Subtract.
  /// </summary>
  public sealed class Subtract : InsertDrainF1A3 {
    /// <summary>
    /// Initializes a new instance of the <see cref="Subtract"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public Subtract(LadderDiagramCtrl par) : base(par) {
      // This element has a differentiated form whose flag reaches the command as RightHandDifu.
      fHasDifferentiatedForm = true;
      // All three operands accept a register with an offset.
      fName.TypeEnable.RegisterAndOffset = true;
      SV.TypeEnable.RegisterAndOffset = true;
      SV2.TypeEnable.RegisterAndOffset = true; 
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of result");
      ArgumentNames.Add("1st operand");
      ArgumentNames.Add("2nd operand");
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      // Leaf clone: must be handed null and creates the Subtract itself.
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new Subtract(ParentDiagram);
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
        // Operand order matches the captions: result, first operand, second operand.
        return new List<PlcCommand> { new SubtractCmd(Tail.Value, fName, SV, SV2, LineNumber, RightHandDifu) };
      }
    }
  } //class
} //namespace
