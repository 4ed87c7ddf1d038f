
/*
 * Abstract layer between JmpBase and Jmp that only passes the diagram to the base constructor.
 */
namespace MelbeDor.Elements
{
  public abstract class JmpAndSbsBase : JmpBase
  {
    public JmpAndSbsBase(LadderDiagramCtrl par)
      : base(par)
    {
    }
  }
}
