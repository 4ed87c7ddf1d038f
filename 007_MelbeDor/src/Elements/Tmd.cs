#region

using System.Collections.Generic;
using MelbeDor.Commands;
using MelbeDor.PlcInterpreter;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// Class Tmd.
  /// </summary>
  internal class Tmd : Feet1Arg3 {
    /// <summary>
    /// List of commands into this line's c source
    /// Must Not be Abstract, because some elements do not have it, 
    /// So it must be implemented in inherited class.
    /// </summary>
    /// <value>The command list.</value>
    public override List<PlcCommand> CommandList {
      // Timer address, set value and time basis are passed in caption order.
      get {
        return new List<PlcCommand> { new TmdCmd(Tail.Value, fName, SV, SV2, LineNumber) };
      }
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Tmd"/> class.
    /// </summary>
    /// <param name="par">The par.</param>
    public Tmd(LadderDiagramCtrl par) : base(par) {
      // The timer address may never be a constant; the set value and time basis may be constants
      // or registers.
      fName.TypeEnable.Constant = false;
      fName.TypeEnable.Register = true;
      fName.TypeEnable.RegisterAndOffset = true; 
      SV.TypeEnable.Constant = true;
      SV.TypeEnable.Register = true;
      SV.TypeEnable.RegisterAndOffset = true;
      SV2.TypeEnable.Constant = true;
      SV2.TypeEnable.Register = true;
      SV2.TypeEnable.RegisterAndOffset = true; 
      ArgumentNames.Clear();
      ArgumentNames.Add("Address of Timer");
      ArgumentNames.Add("Set Value");
      ArgumentNames.Add("Time Basis");
      // Like the sibling timer elements, this one is not a flow source.
      fIsFlowSource = false;
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone != null</exception>
    protected override object CloneImpl(object clone) {
      // Leaf clone: must be handed null and creates the Tmd itself.
      if (clone != null) {
        throw new System.ApplicationException("clone != null");
      }
      clone = new Tmd(ParentDiagram);
      return base.CloneImpl(clone);
    }
  } //class
} //namespace
