using AlnoTo;
using System.Windows.Forms;

namespace TelmeDor
{
	/// <summary>
	/// Empty subclass. It adds nothing to VELRETORFormPanel.
	/// </summary>
	public class VELRETORFormPortable : VELRETORFormPanel
	{
		public VELRETORFormPortable()
		{
		}
	}//public class VELRETORFormPortable:VELRETORFormPanel
}
