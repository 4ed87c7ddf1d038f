/*
 * A relay base whose Tail is a fixed AlwaysTail created per instance, so derived elements cannot
 * swap the tail object.
 */
using TelmeDor;
using MelbeDor.PlcInterpreter.HelperClasses;

namespace MelbeDor.Elements
	{
	public abstract class ObligateTailRelay : Relay
		{
		public ObligateTailRelay (LadderDiagramCtrl par)
			: base (par)
			{
			}

		AlwaysTail fMyTail = new AlwaysTail ();
		public override MelbeDor.PlcInterpreter.HelperClasses.TailBase Tail
			{
			get
				{
				return fMyTail;
				}
			}


		}
	}
