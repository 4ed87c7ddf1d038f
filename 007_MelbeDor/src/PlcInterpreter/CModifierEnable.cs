/*
 * Holds four public boolean flags for callers to set and read, with no logic.
 */
namespace MelbeDor.PlcInterpreter
{
	public class CModifierEnable
	{
		public bool Difu;
		public bool Difd;
		public bool Direct;
		public bool Indirect;
	}
}
