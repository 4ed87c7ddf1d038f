/*
 * Pairs a PlcArg with the line number used for the relay commands built from it; both are fixed at
 * construction.
 */
namespace MelbeDor.PlcInterpreter
{
	public class TemproraryRelayArg
	{
		private PlcArg fThePlcArg;
		private int fNrLine = -1;
		public TemproraryRelayArg(PlcArg pa, int nrl)
		{
			fThePlcArg = pa;
			fNrLine = nrl;
		}

		public PlcArg thePlcArg { get { return (fThePlcArg); } }
		public int nrLine { get { return (fNrLine); } }
	}
}
