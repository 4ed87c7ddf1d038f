using System.Drawing;
using System.Windows.Forms;

namespace RaldeRex
{
	/// <summary>
	/// The twelve special keys beside the axis block; BitmapArray.Compile numbers their files from 8
	/// ("name.Spec08.bmp" .. "name.Spec19.bmp").
	/// </summary>
	public class Spec12Bitmaps : BitmapArray
	{
		/// <summary>
		/// Initializes a new instance of Spec12Bitmaps.
		/// </summary>
		public Spec12Bitmaps() : base(12)
		{
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      postfix = ".Spec";
      Relocate();
    }

    /// <summary>
    /// Two columns of six rows, filled column by column (keys 8-13, then 14-19).
    /// </summary>
    protected override void Relocate ()
    {
      base.Relocate ();
      for (int i = 0; i < count; i++) {
        pictures [i].Location = new System.Drawing.Point (i / 6 * (gap + BmpSize), i % 6 * (gap + BmpSize));
      }
    }
  }
}
