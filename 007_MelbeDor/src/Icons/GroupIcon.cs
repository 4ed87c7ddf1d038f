using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MelbeDor.Icons {
	/// <summary>
	/// Cursor_type values that are no index into PlcForm's cursor table, so SetCursor leaves the
	/// cursor as it is for them.
	/// </summary>
	public enum IconType : byte {
		None = PlcForm.NumbOfCursors,
		Custom
	}

	/// <summary>
	/// One group of the element palette. It shows its current Icon, and a click on the arrow
	/// strip at its right opens isf with the other icons of iconList. The icon picked there
	/// becomes the shown Icon and is selected for insert.
	/// </summary>
	public class GroupIcon: Panel {
		/// <summary>
		/// Width of the arrow strip right of the icon.
		/// </summary>
		public static int ArrowWidth = 12;

		public List<ToolBarIcon> iconList = new List<ToolBarIcon>();

		/// <summary>
		/// The popup with the icons of the group; null until it is first opened.
		/// </summary>
		public IconSelectionForm isf;

		ToolBarIcon fIcon;

		public GroupIcon() {
			Size = new Size(ToolBarIconBase.xySize + ArrowWidth, ToolBarIconBase.xySize);
		}

		/// <summary>
		/// The icon shown in the palette. It is a child of this panel, so its click selects it
		/// for insert in the active ladder (ToolBarIcon.OnClick).
		/// </summary>
		public ToolBarIcon Icon {
			get {
				return fIcon;
			}
			set {
				if (fIcon != null) {
					fIcon.Click -= new EventHandler(Icon_Click);
					Controls.Remove(fIcon);
				}
				fIcon = value;
				if (fIcon != null) {
					fIcon.Location = new Point(0, 0);
					fIcon.Size = new Size(ToolBarIconBase.xySize, ToolBarIconBase.xySize);
					Controls.Add(fIcon);
					fIcon.Click += new EventHandler(Icon_Click);
				}
				Invalidate();
			}
		}

		/// <summary>
		/// The shown icon was clicked: the panel ends selection mode and clears the other groups.
		/// </summary>
		private void Icon_Click(object sender, EventArgs e) {
			if (Parent is GroupPanel)
				((GroupPanel)Parent).SelectGroupIcon(this);
		}

		/// <summary>
		/// A click beside the icon opens the popup, a second one closes it.
		/// </summary>
		protected override void OnClick(EventArgs e) {
			if (isf != null && isf.Visible)
				isf.Visible = false;
			else
				ShowSelection();
			base.OnClick(e);
		}

		/// <summary>
		/// Opens isf below the group, holding every icon of iconList but the shown one.
		/// </summary>
		public void ShowSelection() {
			if (isf == null) {
				isf = new IconSelectionForm();
				isf.IconSelected += new EventHandler(isf_IconSelected);
			}
			List<ToolBarIcon> others = new List<ToolBarIcon>();
			foreach (ToolBarIcon ic in iconList)
				if (ic != fIcon)
					others.Add(ic);
			if (others.Count == 0)
				return;
			isf.SetIcons(others);
			isf.Location = PointToScreen(new Point(0, Height));
			if (!isf.Visible)
				isf.Show(FindForm());
		}

		/// <summary>
		/// The picked icon takes the place of the shown one and is selected for insert, as if
		/// it had been clicked in the palette.
		/// </summary>
		private void isf_IconSelected(object sender, EventArgs e) {
			ToolBarIcon picked = isf.SelectedIcon;
			isf.Visible = false;
			if (picked == null)
				return;
			Icon = picked;
			PlcForm form = GroupPanel.EditorOf(this);
			if (form != null) {
				form.CurrentElemLab = picked.Elem.Name;
				form.TheLadderDiagram.SelectedForInsert = picked;
			}
			picked.Selected = true;
			if (Parent is GroupPanel)
				((GroupPanel)Parent).SelectGroupIcon(this);
		}

		/// <summary>
		/// Draws the arrow that opens the popup.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			int x = ToolBarIconBase.xySize + ArrowWidth / 2;
			int y = Height / 2;
			Point[] arrow = new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 3) };
			using (SolidBrush sb = new SolidBrush(ForeColor))
				e.Graphics.FillPolygon(sb, arrow);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && isf != null) {
				isf.Dispose();
				isf = null;
			}
			base.Dispose(disposing);
		}
	}
}
