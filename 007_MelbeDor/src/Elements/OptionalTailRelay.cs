#region

using System.IO;
using MelbeDor.PlcInterpreter;
using MelbeDor.PlcInterpreter.HelperClasses;
using MelbeDor.Undo;

#endregion

namespace MelbeDor.Elements {
  /// <summary>
  /// A relay whose tail can be switched on; with the tail on it stops being a right-hand element.
  /// </summary>
  public abstract class OptionalTailRelay : Relay {
    TailForOptTailRel fmyTail;
    public OptionalTailRelay(LadderDiagramCtrl par) : base(par) {
      // Each relay owns its own tail, which is built with a reference back to this relay.
      fmyTail = new TailForOptTailRel(this);
    }
    public override TailBase Tail {
      get {
        return fmyTail;
      }
    }
    /// <summary>
    /// Gets a value indicating whether this instance is active.
    /// </summary>
    /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
    public override bool Active {
      get {
        // With the tail on, activity comes straight from this element instead of the relay rule.
        if (fmyTail.Value) {
          return DirectActive;
        }
        return base.Active;
      }
    }
    /// <summary>
    /// Opens the specified br.
    /// </summary>
    /// <param name="br">The br.</param>
    public override void Open(BinaryReader br) {
      base.Open(br);
      // The tail state follows the relay's own data, so Save must write in the same order.
      fmyTail.Open(br);
    }
    /// <summary>
    /// Saves the specified bw.
    /// </summary>
    /// <param name="bw">The bw.</param>
    public override void Save(BinaryWriter bw) {
      base.Save(bw);
      fmyTail.Save(bw);
    }
    /// <summary>
    /// Gets a value indicating whether this instance is right hand.
    /// </summary>
    /// <value><c>true</c> if this instance is right hand; otherwise, <c>false</c>.</value>
    public override bool IsRightHand {
      get {
        return !fmyTail.Value;
      }
    }
    /// <summary>
    /// All member variables must be cloned
    /// </summary>
    /// <param name="clone">The clone.</param>
    /// <returns>Clone of object</returns>
    /// <exception cref="System.ApplicationException">clone == null</exception>
    protected override object CloneImpl(object clone) {
      // This is a middle class in the clone chain: the leaf must already have created the
      // instance.
      if (clone == null) {
        throw new System.ApplicationException("clone == null");
      }
      base.CloneImpl(clone);
      ((OptionalTailRelay)clone).fmyTail = (TailForOptTailRel)fmyTail.Clone((OptionalTailRelay)clone);
      return clone;
    }
  }
} //namespace
