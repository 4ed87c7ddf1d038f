using System;
using System.Windows.Forms;
using System.Drawing;

namespace MelbeDor.Icons {
	/// <summary>
	/// Palette icon of the selection mode: while it is selected a click in the ladder selects
	/// cells instead of inserting an element.
	/// </summary>
	public class SelectionModeIcon: ToolBarIconBase {
		public SelectionModeIcon() {
			MyImage = LadderImages.SelectionIcon;
			Size = new Size(xySize, xySize);
		}

		protected override void OnClick(EventArgs e) {
			if (Parent is GroupPanel)
				((GroupPanel)Parent).SelectGroupIcon(this);
			else
				Selected = true;
			base.OnClick(e);
		}
	}
}
