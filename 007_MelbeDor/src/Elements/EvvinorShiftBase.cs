/*
 * Shared setup for one-argument shift elements: the name operand accepts registers, and the
 * argument accepts registers or constants.
 */
using System.Windows.Forms;

namespace MelbeDor.Elements
{
  class EvvinorShiftBase : OneArgBase 
  {
    public EvvinorShiftBase(LadderDiagramCtrl par)
      : base(par)
    {
      arg1.TypeEnable.Register = true;
      arg1.TypeEnable.Constant = true;
      fName.TypeEnable.Register = true;
    }
  }
}
