/*
 * Relay element that requires a tail; its Active state is simply DirectActive, with no memory
 * lookup.
 */
using System.Windows.Forms;
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public class DActive : ObligateTailRelay
  {
    #region CONSTRUCTOR
    public DActive(LadderDiagramCtrl par)
      : base(par)
    {
    }
    #endregion
    #region INTERFACE
    public override bool Active
    {
      get
      {
        return DirectActive;
      }
    }
    #endregion
  }
}
