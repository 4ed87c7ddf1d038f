using System.Drawing;
using System.Windows.Forms;

namespace MelbeDor
{
	/// <summary>
	/// Math helpers of the editor; the bit views come from AlnoTo.Direct.Math.
	/// </summary>
	public class CMath : AlnoTo.Direct.Math
	{
		/// <summary>
		/// Location of the control summed up over all its parents. The outermost parent adds its
		/// own location and its caption height, the same way PlcForm.GetFormLocWithHeader counts,
		/// so the difference of both is the place of the control inside the form.
		/// </summary>
		public static Point AbsoluteLocation(Control ctrl)
		{
			// The form resizes once before its controls exist.
			if (ctrl == null)
				return new Point(0, 0);
			Point Pt = ctrl.Location;
			Control Parent = ctrl.Parent;
			while (Parent != null)
			{
				if (Parent.Parent == null)
					Pt = new Point(Pt.X + Parent.Location.X, Pt.Y + Parent.Location.Y + Parent.Height - Parent.ClientSize.Height);
				else
					Pt = new Point(Pt.X + Parent.Left, Pt.Y + Parent.Top);
				Parent = Parent.Parent;
			}
			return Pt;
		}
	}
}
