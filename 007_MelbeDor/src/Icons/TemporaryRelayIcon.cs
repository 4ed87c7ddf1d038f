using System.Windows.Forms;
using System.Drawing;

namespace MelbeDor.Icons {
	/// <summary>
	/// иконка временного реле. поверх картинки выводится надпись "TR"
	/// </summary>
	public sealed class TemporaryRelayIcon : ToolBarIcon {
		/// <summary>
		/// The "TR" label is drawn along the bottom edge of the control, so it stays visible
		/// at the standard 35-pixel size.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			e.Graphics.DrawImage(MyImage, 0, 0);
			Font f = new Font(FontFamily.GenericMonospace, 8, FontStyle.Regular);
			SolidBrush sb = new SolidBrush(Color.Black);
			e.Graphics.DrawString("TR", f, sb, 6, ClientSize.Height - f.Height);
			f.Dispose();
			sb.Dispose();
			// The selection frame is painted last so it stays on top of the image and the label.
			PaintSelected(e);
		}
	}
}
