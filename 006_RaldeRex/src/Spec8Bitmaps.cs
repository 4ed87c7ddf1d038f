using System.Drawing;
using System.Windows.Forms;

namespace RaldeRex
{
	/// <summary>
	/// The eight special keys under the axis block (files "name.Spec00.bmp" .. "name.Spec07.bmp").
	/// </summary>
	public class Spec8Bitmaps : BitmapArray
	{
		/// <summary>
		/// Initializes a new instance of Spec8Bitmaps.
		/// </summary>
		public Spec8Bitmaps() : base(8)
		{
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      postfix = ".Spec";
      Relocate();
    }

    /// <summary>
    /// Four columns, two rows (keys 0-7 of the keyboard's special key block).
    /// </summary>
    protected override void Relocate ()
    {
      base.Relocate ();
      for (int i = 0; i < count; i++) {
        pictures [i].Location = new System.Drawing.Point (i % 4 * (gap + BmpSize), i / 4 * (gap + BmpSize));
      }
    }
  }
}
