using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace RaldeRex
{
  /// <summary>
  /// Summary description for BitmapArray.
  /// </summary>
  public class BitmapArray : System.Windows.Forms.UserControl
  {
    protected BitmapBox[] pictures;             // Correspondence: number of bitmap, bitmap
    // Number of buttons
    protected int count = 9;
    /// <summary>
    /// Any assignment raises Eventmodify and the value is ignored, so setting false also notifies
    /// listeners.
    /// </summary>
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

    /// <summary>
    /// Asociado con cada evento de modificación de mapa de bits.
    /// </summary>
    private void EventmodifyFire ()
    {
      if (this._rmodify != null) this._rmodify (new System.EventArgs());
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

    /// <summary>
    /// Sets or gets the size of the buttons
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
        // Sets size to all buttons
        foreach (BitmapBox picture in pictures) {
          // Each box resizes itself to a square, then Relocate spaces them with the new pitch.
          picture.BmpSize = fBmpSize;
        }
        Relocate ();
      }
    }
    private int fBmpSize = 40;

    /// <summary>
    /// Resets the size of the buttons of the block
    /// </summary>
    /// <param name="iBmpSize">Size of the buttons</param>
    public void ResetBmpSize (int iBmpSize)
    {
      // Applied on parent block (Block or Bitmaps)
      ((newKeyboard) this.Parent).BmpSize = iBmpSize;
    }

    // Size of the frame space between buttons.
    protected int gap = 10;
    protected string postfix = "";

    /// <summary>
    /// Initializes a new instance of BitmapArray for the AX and 1/2 blocks
    /// </summary>
    public BitmapArray ()
    {
      pictures = new BitmapBox [count];
      for (int i = 0; i < count; i++) {
        // Creates button instance
        pictures [i] = new BitmapBox (i);
        this.Controls.Add (pictures [i]);
        // Needed because of changes in a document
        pictures [i].Eventmodify += BitmapArray_Eventmodify;
        pictures [i].DoubleClick += BitmapArray_DoubleClick;
      }
    }

    private void BitmapArray_DoubleClick (object sender, EventArgs e)
    {
      // Parent must be a newKeyboard; a failed cast or any error from the load is swallowed here.
      try {
        ((newKeyboard) this.Parent).BLoadDClick ();
      } catch (Exception) {
        //oop!!
      }
    }

    private void BitmapArray_Eventmodify (EventArgs e)
    {
      Modified = true;
    }

    /// <summary>
    /// Initializes a new instance of BitmapArray for the 1/2 block only.
    /// </summary>
    /// <param name="iCount"></param>
    public BitmapArray (int iCount)
    {
      // Must be set before the array is sized; it replaces the field initializer value of 9.
      this.count = iCount;
      pictures = new BitmapBox [count];
      for (int i = 0; i < count; i++) {
        // Creates button instance
        pictures [i] = new BitmapBox (i);
        this.Controls.Add (pictures [i]);
        // Needed because of changes in a document
        pictures [i].Eventmodify += BitmapArray_Eventmodify;
        pictures [i].DoubleClick += BitmapArray_DoubleClick;
      }
    }

    /// <summary>
    /// Writes the layout into the file with the keyboard data.
    /// </summary>
    /// <param name="bw">Stream writer</param>
    public void Save (BinaryWriter bw)
    {
      // Boxes are written in index order with no count or size header, so Open must use the same
      // count and BmpSize to read them back.
      for (int i = 0; i < count; i++) {
        pictures [i].Save (bw);
      }
    }

    /// <summary>
    /// Reads the layout file of the keyboard file.
    /// </summary>
    /// <param name="br">Stream reader</param>
    public void Open (BinaryReader br, int fileVersion)
    {
      for (int i = 0; i < count; i++) {
        // Finds block button.
        pictures [i].Open (br, fileVersion);
      }
    }

    /// <summary>
    /// Deselect the button (highlight)
    /// </summary>
    public void Deselect ()
    {
      foreach (Control picture in this.Controls) {
        if (picture is BitmapBox)
          ((BitmapBox) picture).Deselect ();
      }
    }

    #region <<< Metodo de la clases derivadas >>>

    /// <summary>
    /// Relocates the image control.
    /// </summary>
    protected virtual void Relocate (){}

    #endregion

    /// <summary>
    /// It is the method to be call from the testigo resource to updates the 
    /// bitmap to be shown in the testigo area.
    /// Modifies every button bitmap.
    /// </summary>
    /// <param name="SBMP"></param>
    public void SaveClick(Bitmap SBMP)
    {
      foreach(Control c in this.Controls)
      {
        if (c is BitmapBox)
          ((BitmapBox) c).SaveClick(SBMP, this.Location);
      }
    }

    /// <summary>
    /// Creates the bitmap for the hardware implementation.
    /// </summary>
    /// <param name="fileName">Name of the bitmap file</param>
    public void Compile(string fileName, ProgressBar pBar,
      int ProgressBarStep, bool MultiInc)
    {
      // The index is the position in Controls, which matches the box number only while the boxes
      // are the only children, added in order.
      for (int i = 0; i < this.Controls.Count; i++) {
        Control c = this.Controls[i];
        if (c is BitmapBox) {
          // Create bitmap file name
          int name = i;
          // Spec12Bitmaps numbers its files from 8, so box 0 becomes "08" and box 3 becomes "11".
          // Other arrays pad the index to two digits, e.g. "03".
          if (this is Spec12Bitmaps) name += 8;
          ((BitmapBox) c).Compile (fileName + postfix + 
            name.ToString().PadLeft(2, '0') + ".bmp", pBar);
        }
        // With MultiInc each box adds ProgressBarStep. Otherwise the bar steps once every
        // ProgressBarStep boxes, counting from index 0, so a step of 3 over 9 boxes adds 3.
        if (MultiInc) pBar.Value += ProgressBarStep;
        else if (i % ProgressBarStep == 0) pBar.Value++;
      }
    }
  }
}
