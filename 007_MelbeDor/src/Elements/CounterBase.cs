/*
 * Abstract base for two-foot, two-argument counters; the only thing it does is mark them as flow
 * sources.
 */
using MelbeDor.Commands;

namespace MelbeDor.Elements
{
  public abstract class CounterBase : Feet2Arg2
  {
    #region CONSTRUCTOR

    public CounterBase(LadderDiagramCtrl par)
      : base(par)
    {
      fIsFlowSource = true;
    }

    #endregion
  }
}
