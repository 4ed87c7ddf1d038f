/*
 * Toolbar icons that paint a stored bitmap and add a red frame when selected. A click hands the
 * icon to its host window, which is chosen by the parent's type. It then clears the selection on
 * each sibling ToolBarIcon and selects itself, so after a click only one icon in the container is
 * marked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MelbeDor.Elements;
using MelbeDor.Commands;

namespace MelbeDor.Icons {
	/// <summary>
	/// класс представляет собой простейшую иконку, содержащую только картинку и признак выделения
	/// </summary>
	public class ToolBarIconBase: UserControl  {
		public void ResetSelected() {
			// Refreshes only when the flag actually changes, whereas the Selected setter always
			// refreshes.
			if (fSelected) {
				fSelected = false;
				this.Refresh();
			}
		}

		/// <summary>
		/// индицирует выделение иконки
		/// </summary>
		public bool Selected {
			get {
				return fSelected;
			}
			set {
				fSelected = value;
				Refresh();
			}
		}

		protected void PaintSelected(PaintEventArgs e) {
			if (fSelected)
				DrawRedRectangle(e, this.Size);
		}

		public static int xySize = 35;

		public static void DrawRedRectangle(PaintEventArgs e, Size s) {
			Pen p = new Pen(Color.Red);
			// Subtracting one keeps the frame inside the client area: a 35x35 control gets its
			// lines at 0 and 34.
			int X = s.Width-1;
			int Y = s.Height-1;
			e.Graphics.DrawLine(p, 0, 0, X, 0);
			e.Graphics.DrawLine(p, X, 0, X, Y);
			e.Graphics.DrawLine(p, X, Y, 0, Y);
			e.Graphics.DrawLine(p, 0, Y, 0, 0);
			p.Dispose();
		}
		
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		public byte Cursor_type = (byte)IconType.None;
		bool fSelected;
		public Type Elem = typeof(LadderElement);

		protected override void OnPaint(PaintEventArgs e) {
			e.Graphics.DrawImage(MyImage, 0, 0);
			PaintSelected(e);
			base.OnPaint(e);
		}

		public Bitmap MyImage;
	}

	public class ToolBarIcon: ToolBarIconBase {
		protected override void OnClick(EventArgs e) {
			// Under a Panel the form is four parents up, and it receives the element type's name
			// and this icon for insertion; any other host type throws.
			if (Parent is Panel) {
				((PlcForm)Parent.Parent.Parent.Parent).CurrentElemLab = Elem.Name;
				((PlcForm)Parent.Parent.Parent.Parent).TheLadderDiagram.SelectedForInsert = this;
			}
			else if (Parent is PickLadderElementForm) {
				((PickLadderElementForm)Parent).SelectedForInsert = this;
			}
			else if (Parent is IconSelectionForm) {
				((IconSelectionForm)Parent).SelectedIcon = this;
			} else {
				throw new ApplicationException("Invalid form");
			}

			foreach (Control ic in Parent.Controls)
				if (ic is ToolBarIcon)
					((ToolBarIcon)ic).ResetSelected();

			Selected = true;
			Refresh();
			base.OnClick(e);
		}
	}
}
