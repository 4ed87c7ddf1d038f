/*
 * Measures elapsed time in microseconds with the performance counter. The constructor reads the
 * counter frequency and throws Win32Exception if that fails; Start and Stop each record one
 * counter value, and Duration converts their difference.
 */
namespace TelmeDor
{
	//=====================================================================
	public class MicroTimer
	{
		private long start;
		private long stop;
		private long frequency;
		private decimal multiplier = 1000000m;
		//-------------------------------------------------------------------------
		public MicroTimer() {
			if (!WinCEAPI.QueryPerformanceFrequency(out frequency))
				throw new System.ComponentModel.Win32Exception();
		}
		//-------------------------------------------------------------------------
		public void Start() {
			WinCEAPI.QueryPerformanceCounter(out start);
		}
		//-------------------------------------------------------------------------
		public void Stop() {
			WinCEAPI.QueryPerformanceCounter(out stop);
		}
		//-------------------------------------------------------------------------
		//	Elapsed time in microseconds
		public double Duration() {
			// Valid after Start then Stop; e.g. 3000 ticks at a frequency of 3,000,000 give 3000 *
			// 1,000,000 / 3,000,000 = 1000 microseconds.
			return (stop - start) * (double)multiplier / frequency;
		}
	}
}
