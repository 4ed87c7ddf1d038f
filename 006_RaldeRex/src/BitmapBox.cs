using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TelmeDor;

namespace RaldeRex
{
  /// <summary>
  /// Summary description for BitmapBox.
  /// </summary>
  public class BitmapBox : PictureBox
  {
    /// <summary>
    /// Default boxes store only a tag and are rebuilt from resources. External boxes carry their
    /// own pixel data.
    /// </summary>
    private enum enumBMP { Default, External }
    private enumBMP Type;
    // System image to show in testigo display.
    private Bitmap BMP;
    // Number de la tecla a mostrar (X0 al X7)
    private int fNumber = 12;
    private bool Modified
    {
      set
      {
        EventmodifyFire ();
      }
    }
    // Signals moditication of bitmap
    public delegate void EventmodifyDelegate (EventArgs e);
    EventmodifyDelegate _rmodify;
    private void EventmodifyFire ()
    {
      if (this._rmodify != null) this._rmodify (new System.EventArgs ());
    }
    public event EventmodifyDelegate Eventmodify
    {
      add
      {
        _rmodify = (EventmodifyDelegate) System.Delegate.Combine (_rmodify, value);
      }
      remove
      {
        _rmodify = (EventmodifyDelegate) System.Delegate.Remove (_rmodify, value);
      }
    }
    // Resource of StandardBitmaps has empty space to be inserted by the specific key names.
    // Bitmaps of Axis block do not have this resource.
    // This variable indentifies the origin of file, normal or Standard Bitmaps.
    private string startString = "";
    /// <summary>
    /// It is indicated by Block to be shown
    /// </summary>
    public int Number
    {
      get
      {
        return fNumber;
      }
    }
    // Pen to mark bitmap for edition.
    private Pen RedPen = new Pen (Color.Red);
    // Size in pixels where the button will be shown.
    private int fBmpSize = 40;
    /// <summary>
    /// Initialice a new instance of BitmapBox
    /// </summary>
    public BitmapBox (int iNumber)
    {
      fNumber = iNumber;
    }
    /// <summary>
    /// Sets or gets the size of the buttons.
    /// </summary>
    public int BmpSize
    {
      get
      {
        return fBmpSize;
      }
      set
      {
        this.fBmpSize = value;
        this.Size = new Size (value, value);
      }
    }

    /// <summary>
    /// Writes the file fields.
    /// </summary>
    /// <param name="bw">Stream writer</param>
    public void Save (BinaryWriter bw)
    {
      if (Type == enumBMP.Default) {
        // Tag only, no pixels; Open rebuilds the image from the language resource.
        bw.Write ("BMPDef");   // Identificador de mapa de bits estandard.
      } else {
        bw.Write ("BMP");  // Identificador de mapa de bits de eje
        // Writes BmpSize * BmpSize Int32 values, x outer and y inner, the same order Open reads
        // them in. At 40 that is 1600 values after the tag.
        for (int i = 0; i < BmpSize; i++) {
          for (int j = 0; j < BmpSize; j++) {
            // Pixels outside the stored image, or whose read throws, are written as
            // ActiveBackColor; with no BMP at all, every pixel is.
            int pixel = Convert.ToInt32 (WinCEAPI.TranslatorColorToInt (VELRETORColors.ActiveBackColor));
            try {
              // Read pixel color
              if (BMP != null) {
                if (i < BMP.Width && j < BMP.Height) {
                  pixel = Convert.ToInt32 (WinCEAPI.TranslatorColorToInt (BMP.GetPixel (i, j)));
                } else {
                  // Error: Se evito por necesidades de compilación.
                  // Las imagenes de display de idioma son mas pequeñas que en el idioma Ingles.
                  pixel = Convert.ToInt32 (WinCEAPI.TranslatorColorToInt (VELRETORColors.ActiveBackColor));
                }
              }
            } catch {
              // Error: the default pixel remains.
              pixel = Convert.ToInt32 (WinCEAPI.TranslatorColorToInt (VELRETORColors.ActiveBackColor));
            }
            bw.Write (pixel);
          }
        }
      }
    }
    /// <summary>
    /// Creates a copy of bitmap in the specified location.
    /// It is used for the implementacion of OLO.kbd file.
    /// </summary>
    /// <param name="FileName">File name with path</param>
    public void Export (string FileName)
    {
      // Omit incorrect file name extensions.
      if (FileName.Length < 5 || FileName.Substring (FileName.Length - 4).ToLower () != ".bmp")
        FileName += ".bmp";
      BMP.Save (FileName, System.Drawing.Imaging.ImageFormat.Bmp);
    }
    /// <summary>
    /// Reads a bitmap from a binary file.
    /// </summary>
    /// <param name="br"></param>
    /// <param name="fileVersion">Version of the keyboard file</param>
    public void Open (BinaryReader br, int fileVersion)
    {
      // Cleared first so that a file older than version 32, which has no tag, falls through to the
      // pixel reader.
      startString = "";
      // Old file bitmap has no header.
      if (32 <= fileVersion) {
        // Head in version file of keyboard.
        startString = br.ReadString ();   // Detects the local bitmaps.
        if (startString == "BMPDef") {
          Type = enumBMP.Default;
          // Used images.
          Image = new Bitmap (MSG_Language.BmpSpecLeer);
        }
      }
      // Any tag other than "BMPDef", including "BMP", and untagged old files are followed by
      // BmpSize squared pixels. BmpSize must already match the size used by Save.
      if (startString != "BMPDef") {
        Type = enumBMP.External;
        BMP = new Bitmap (BmpSize, BmpSize);
        for (int i = 0; i < BmpSize; i++) {
          for (int j = 0; j < BmpSize; j++) {
            try {
              // It needs things, and fills.
              Color clr = WinCEAPI.TranslatorIntToColor (br.ReadInt32 ());
              BMP.SetPixel (i, j, clr);
            } catch { }
          }
        }
        Image = BMP;
      }
      Refresh ();
    }
    #region CBitmap members

    /// <summary>
    /// Load the bitmap that is shown in the form.
    /// </summary>
    /// <param name="filename">file name to be read</param>
    public void LoadImage (string filename)
    {
      try {
        // Raised before the file is read, so listeners are notified even if the image is rejected
        // below.
        Modified = true;
        Bitmap importBmp = new Bitmap (filename);
        // It do not forget, we need a square.
        if (importBmp.Height != importBmp.Width) {
          VELRETORMessageBox.Show ("Invalid size");
          return;
        }
        // If there is not a Bitmap yet of the correct size, we need to instanciate it.
        Graphics g = null;
        // An existing image of the same height is drawn over in place. Otherwise a new one is
        // made, resizing the whole keyboard first if the height differs from BmpSize.
        if (BMP != null && importBmp.Height == BMP.Height) {
          Type = enumBMP.External;
          g = Graphics.FromImage (BMP);
        } else {
          // This is for the StandardBitmaps resource.
          // it has different size for English and international languages.
          if (importBmp.Height != BmpSize) {
            ((BitmapArray) this.Parent).ResetBmpSize (importBmp.Height);
          }
          Type = enumBMP.External;
          BMP = new Bitmap (BmpSize, BmpSize);
          g = Graphics.FromImage (BMP);
        }
        // Copies the top-left BmpSize square one to one, without scaling.
        g.DrawImage (importBmp, new Rectangle (0, 0, BmpSize, BmpSize),
          new Rectangle (0, 0, BmpSize, BmpSize), GraphicsUnit.Pixel);
        // Show the result
        Image = BMP;
        Refresh ();
      } catch (Exception e) {
        VELRETORMessageBox.Show (e.Message);
      }
    }

    /// <summary>
    /// Deselect the button so the user does not see selected in 
    /// the write area.
    /// </summary>
    public void Deselect ()
    {
      Selected = false;
      Refresh ();
    }

    #endregion

    #region <<< Eventos más comunes >>>

    // This control is editable.
    private bool Selected;  // Control inside the keyboard.
    // In overridden methods: 
    //  * Do not forget to use "base.{MethodName}(args)" if possible.

    /// <summary>
    /// Permits the developer to add or modify a specific event action.
    /// </summary>
    /// <param name="e">Method arguments</param>
    protected override void OnClick (EventArgs e)
    {
      // Only boxes two levels under a newKeyboard take part in selection. Clearing every box first
      // keeps a single box highlighted.
      if (!Selected && this.Parent.Parent is newKeyboard) {
        // Avoid repeated selection 
        // With clicking and index (index use other method to keep by itselft)
        ((newKeyboard) this.Parent.Parent).Deselect ();
        ((newKeyboard) this.Parent.Parent).SetSelectedBox (this);
        Selected = true;
        Refresh ();
      }
      base.OnClick (e);
    }

    #endregion

    /// <summary>
    /// Create default bitmap.
    /// </summary>
    public void Delete ()
    {
      Pen borderPen = new Pen (SystemColors.ControlDarkDark);
      Type = enumBMP.Default;
      // At 40 pixels the blank comes from the BmpAxisLeer resource. Any other size gets a drawn
      // blank in ActiveBackColor with a one-pixel border.
      if (BmpSize == 40) {
        BMP = new Bitmap (MSG_Language.BmpAxisLeer);
      } else {
        BMP = new Bitmap (BmpSize, BmpSize);
      }
      Graphics g = Graphics.FromImage (BMP);
      if (this.BmpSize != 40) {
        // Create an Image file as a replacement for the deleted one.
        g.FillRectangle (new SolidBrush (VELRETORColors.ActiveBackColor), 0, 0, BmpSize, BmpSize);
        g.DrawRectangle (borderPen, new Rectangle (0, 0, BmpSize - 1, BmpSize - 1));
      }
      Image = BMP;
      Refresh ();
      g.Dispose ();
    }
    /// <summary>
    /// Copy the bitmap that is shown in the testigo area.
    /// </summary>
    public void SaveClick (Bitmap SBMP, Point ParentLoc)
    {
      int w = BMP.Width;
      int h = BMP.Height;
      for (int i = 0; i < w; i++) {
        for (int j = 0; j < h; j++) {
          Color clr = BMP.GetPixel (i, j);
          // Copies at the box offset plus the parent's offset. SBMP must be large enough, since
          // SetPixel throws outside its bounds.
          SBMP.SetPixel (ParentLoc.X + Location.X + i, ParentLoc.Y + Location.Y + j, clr);
        }
      }
    }
    /// <summary>
    /// Userd to generate a box line indicating that this object is selected.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint (PaintEventArgs e)
    {
      base.OnPaint (e);
      if (Selected) {
        // Two nested rectangles give a two-pixel red frame: the outer one on the edge pixels, the
        // inner one a pixel in.
        e.Graphics.DrawLine (RedPen, 0, 0, BmpSize - 1, 0);
        e.Graphics.DrawLine (RedPen, BmpSize - 1, 0, BmpSize - 1, BmpSize - 1);
        e.Graphics.DrawLine (RedPen, BmpSize - 1, BmpSize - 1, 0, BmpSize - 1);
        e.Graphics.DrawLine (RedPen, 0, BmpSize - 1, 0, 0);

        e.Graphics.DrawLine (RedPen, 1, 1, BmpSize - 2, 1);
        e.Graphics.DrawLine (RedPen, BmpSize - 2, 1, BmpSize - 2, BmpSize - 2);
        e.Graphics.DrawLine (RedPen, BmpSize - 2, BmpSize - 2, 0, BmpSize - 2);
        e.Graphics.DrawLine (RedPen, 1, BmpSize - 2, 1, 1);
      }
    }
    /// <summary>
    /// Called from compilation.
    /// </summary>
    /// <param name="fullPath">Path information + name + extension.</param>
    /// <param name="pBar"></param>
    public void Compile (String fullPath, ProgressBar pBar)
    {
      // Default boxes produce no file. Any earlier output at this path is removed, clearing
      // read-only first so the delete does not fail.
      if (Type == enumBMP.Default) {
        // If it is default type we should delete the copied file in the destination.
        // May be not, so it should not have exception.
        if (File.Exists (fullPath)) {
          FileInfo fi = new FileInfo (fullPath);
          if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
            fi.Attributes ^= FileAttributes.ReadOnly;
          }
          File.Delete (fullPath);
        }
      } else {
        // Copy the image 2 times the original width. Note: required by the machines.
        Bitmap bmpSource = new Bitmap (BMP);
        // Every pixel matching the top-left one becomes white, in the left half only. The right
        // half is the unchanged image, so a 40x40 box gives an 80x40 file.
        Color col = bmpSource.GetPixel (0, 0);
        for (int i = 0; i < bmpSource.Width; i++) {
          for (int j = 0; j < bmpSource.Height; j++) {
            if (bmpSource.GetPixel (i, j) == col)
              bmpSource.SetPixel (i, j, Color.White);
          }
        }
        Bitmap tmpOutBmpImage = new Bitmap (BMP.Width * 2, BMP.Height);
        Graphics tmpOutGraphics = Graphics.FromImage (tmpOutBmpImage);
        // Draw the left half of the image
        tmpOutGraphics.DrawImage (bmpSource, 0, 0);
        // Draw the right half of the image
        tmpOutGraphics.DrawImage (BMP, bmpSource.Width, 0);
        // Save the resulting bitmap with the file name
        tmpOutBmpImage.Save (fullPath, System.Drawing.Imaging.ImageFormat.Bmp);
        tmpOutGraphics.Dispose ();
        tmpOutBmpImage.Dispose ();
        bmpSource.Dispose ();
      }
    }
  }
}
