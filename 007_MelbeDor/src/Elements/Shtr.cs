#region

using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class Shtr.
  /// </summary>
  public sealed class Shtr : AbstractFeet3 {
    /// <summary>
    /// Initializes a new instance of the <see cref="Shtr"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public Shtr(LadderDiagramCtrl par) : base(par) {
      // The shift register address may be a register with an offset; its three left feet are
      // listed top to bottom.
      fName.TypeEnable.RegisterAndOffset = true;
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of Shift Reg");
      // Foot captions replace the base set so the drawn inputs match the shift register's clock,
      // direction and data pins.
      LeftFootName.Clear();
      LeftFootName.Add("CK");
      LeftFootName.Add("L/R");
      LeftFootName.Add("D");
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      // Leaf clone: receives null, builds a fresh Shtr, and lets the base copy the shared state.
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new Shtr(ParentDiagram);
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
        // Only the address operand is passed; the foot inputs are not arguments of the command.
        return new List<PlcCommand> { new ShtrCmd(Tail.Value, fName, LineNumber) };
      }
    }
  } //class
} //namespace
