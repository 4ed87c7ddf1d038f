
/*
 * Abstract base for jump elements: the name operand accepts jump numbers, and InvalidateValue
 * returns false in every case.
 */
namespace MelbeDor.Elements
{
  public abstract class JmpBase : RightHandElement
  {
    public JmpBase(LadderDiagramCtrl par)
      : base(par)
    {
      fName.TypeEnable.JumpNumber = true;
    }

    public override bool InvalidateValue()
    {
      return false;
    }
  }
}
