/*
 * An empty internal class with only a no-argument constructor.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using TelmeDor;

namespace CalraDor
{
	internal class BtnIconDrw
	{
		#region Contructors
		public BtnIconDrw()
		{
		}
		#endregion
	}
}
