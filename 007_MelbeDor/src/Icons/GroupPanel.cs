using System;
using System.Windows.Forms;
using System.Drawing;

namespace MelbeDor.Icons {
	/// <summary>
	/// The element palette of the editor. It holds the GroupIcons and the SelectionModeIcon and
	/// keeps one of them selected at a time.
	/// </summary>
	public class GroupPanel: Panel {
		public GroupPanel() {
			Height = ToolBarIconBase.xySize + 2;
		}

		/// <summary>
		/// The editor form the panel sits in, or null while it is in none.
		/// </summary>
		public static PlcForm EditorOf(Control c) {
			Control p = c.Parent;
			while (p != null && !(p is PlcForm))
				p = p.Parent;
			return (PlcForm)p;
		}

		/// <summary>
		/// Selects icon, a GroupIcon or the SelectionModeIcon, and clears the others. The
		/// SelectionModeIcon switches the active ladder to selection mode; a GroupIcon switches it
		/// back to inserting its icon's element.
		/// </summary>
		public void SelectGroupIcon(Control icon) {
			foreach (Control c in Controls) {
				if (c == icon)
					continue;
				if (c is GroupIcon) {
					GroupIcon gi = (GroupIcon)c;
					if (gi.Icon != null)
						gi.Icon.ResetSelected();
					if (gi.isf != null && gi.isf.Visible)
						gi.isf.Visible = false;
				}
				else if (c is ToolBarIconBase) {
					((ToolBarIconBase)c).ResetSelected();
				}
			}

			PlcForm form = EditorOf(this);
			if (icon is SelectionModeIcon) {
				((SelectionModeIcon)icon).Selected = true;
				if (form != null && form.TheLadderDiagram != null)
					form.TheLadderDiagram.SelectionMode = true;
			}
			else if (form != null && form.TheLadderDiagram != null) {
				form.TheLadderDiagram.SelectionMode = false;
			}
		}
	}
}
