using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaldeRex
{
	/// <summary>
	/// Summary description for AxBitmaps.
	/// </summary>
	public class AxBitmaps : BitmapArray
	{

    #region Components

    private System.ComponentModel.IContainer components;

    #endregion

    /// <summary>
		/// Initializes a new instance of AxBitmaps.
		/// </summary>
		public AxBitmaps() : base(9)
		{
      InitializeComponent();
      // Set after the base constructor has built the nine boxes; Compile appends it to file names,
      // giving names such as "name.Ax04.bmp".
      postfix = ".Ax";
      Relocate();
    }

    #region BitmapArray Members

    /// <summary>
    /// Acomoda los botones de la pantalla del testigo en forma adecuada.
    /// </summary>
    protected override void Relocate ()
    {
      base.Relocate ();
      for (int i = 0; i < count; i++) {
        // Three columns with a pitch of gap + BmpSize. With the defaults of 10 and 40, box 4 sits
        // at (50, 50) and box 8 at (100, 100).
        pictures [i].Location = new System.Drawing.Point (i % 3 * (gap + BmpSize), i / 3 * (gap + BmpSize));
      }
    }
    #endregion

    #region Default code

    /// <summary>
    /// Disposes resources used by the control.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose (bool disposing)
    {
      if (disposing) {
        if (components != null) {
          components.Dispose ();
        }
      }
      base.Dispose (disposing);
    }

    #region Generado por el Diseñador de componentes

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ()
    {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
    }
    #endregion

    #endregion
  }
}
