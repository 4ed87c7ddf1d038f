using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MelbeDor.Icons {
	/// <summary>
	/// Popup of a GroupIcon: the icons of the group in one row. A click on an icon sets
	/// SelectedIcon (ToolBarIcon.OnClick), which raises IconSelected.
	/// </summary>
	public class IconSelectionForm: Form {
		ToolBarIcon fSelectedIcon;

		public event EventHandler IconSelected;

		public IconSelectionForm() {
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;
			BackColor = SystemColors.Control;
		}

		public ToolBarIcon SelectedIcon {
			get {
				return fSelectedIcon;
			}
			set {
				fSelectedIcon = value;
				if (IconSelected != null)
					IconSelected(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Puts the icons side by side and sizes the form to them.
		/// </summary>
		public void SetIcons(List<ToolBarIcon> icons) {
			SuspendLayout();
			Controls.Clear();
			int x = 0;
			foreach (ToolBarIcon ic in icons) {
				ic.ResetSelected();
				ic.Location = new Point(x, 0);
				ic.Size = new Size(ToolBarIconBase.xySize, ToolBarIconBase.xySize);
				Controls.Add(ic);
				x += ToolBarIconBase.xySize;
			}
			ClientSize = new Size(x, ToolBarIconBase.xySize);
			ResumeLayout();
		}

		/// <summary>
		/// The popup closes as soon as it loses the focus.
		/// </summary>
		protected override void OnDeactivate(EventArgs e) {
			Visible = false;
			base.OnDeactivate(e);
		}
	}
}
