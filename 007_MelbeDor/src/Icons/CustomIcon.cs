/*
 * Builds a 35-pixel toolbar icon for custom elements. The constructor draws a blank framed bitmap,
 * hands it to the base class as its image and registers the icon in the parent form's icon list.
 * Setting Name clears that same bitmap and redraws it with the label.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MelbeDor.Elements;
using MelbeDor.Commands;

namespace MelbeDor.Icons {
	public class CustomIcon : ToolBarIcon {
		private Graphics graph;

		private void Init(PlcProgram program) {
			graph = Graphics.FromImage(bmp);
			DrawFrame();
			MyImage = bmp;
			Elem = typeof(Custom);
			Cursor_type = (byte)IconType.Custom;
		}
		private Bitmap bmp = new Bitmap(35, 35);
		private Font font = new Font(FontFamily.GenericMonospace, 7.6f, FontStyle.Regular);
		private SolidBrush brush = new SolidBrush(Color.Black);
		private Pen pen = new Pen(Color.Black);
		private string fName = "";

		public CustomIcon(PlcProgram program): base() {
			Init(program);
			((PlcForm)program.ParentForm).toolGroup.iconList.Add(this);
		}

		/// <summary>
		/// рисует рамку иконки. Сама иконка белого цвета.
		/// </summary>
		private void DrawFrame() {
			graph.Clear(Color.White);
			for (int i = 0; i < 5; i++)
				graph.DrawLine(pen, 0, 5 + i * 6, 5, 5 + i * 6);
			graph.DrawRectangle(pen, 5, 2, 29, 31);
		}

		/// <summary>
		/// записывает имя иконки на нее
		/// </summary>
		private void DrawName() {
			// At most eight characters are shown, in two rows of four: "COUNTER1" gives "COUN" at
			// y 4 and "TER1" at y 18, and any later characters are not drawn.
			graph.DrawString(fName.Substring(0, Math.Min(4, fName.Length)), font, brush, 6, 4);
			if (fName.Length > 4)
				graph.DrawString(fName.Substring(4, Math.Min(4, fName.Length - 4)), font, brush, 6, 18);
		}

		public string Name {
			set {
				fName = value;
				DrawFrame();
				DrawName();
			}
			get {
				return fName;
			}
		}
	}
}
