/*
 * Holds static screen geometry used to position windows. ScreenSize and ScreenSizeReal re-read the
 * primary screen's bounds on every get until either setter stores a rectangle; after that, both
 * return stored values. ClientRectangle is a working area derived from ScreenSize, and the corner
 * and middle helpers place a form of a given size inside it. The FullScreenDif properties use
 * Config.MainForm's outer and client sizes to find where its client area starts, and give 0 when
 * there is no main form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
  /// <summary>
  /// Summary description for DisplayScreen.
  /// </summary>
  public class DisplayScreen
  {
    public static bool IsMultipleScreen = false;
    private static bool bReal = true;
    private static Rectangle iScreenSize;
    /// <summary>
    /// Static fields initialize in textual order, so bReal is already true here and this reads the
    /// live screen. A 1920x1080 screen gives X 38, Y 90, width 1843 and height 900.
    /// </summary>
    private static Rectangle fClientRectangle = new Rectangle(ScreenSize.Width / 50, ScreenSize.Height / 12, 24 * ScreenSize.Width / 25, 5 * ScreenSize.Height / 6);
    private static Rectangle iScreenSizeReal = Screen.PrimaryScreen.Bounds;
    public static int ScreenReduce = 0;
    public static Rectangle ScreenSize {
      get {
        if (bReal) {
          iScreenSize = Screen.PrimaryScreen.Bounds;
          // On a portrait screen the height is cut to three quarters of the width, so 1080x1920
          // becomes 1080x810.
          if (iScreenSize.Height > iScreenSize.Width) {
            iScreenSize.Height = 3*iScreenSize.Width/4;
          }
        }
        return iScreenSize;
      }
    }
    public static Rectangle ScreenSizeReal {
      get {
        if (bReal) {
          iScreenSizeReal = Screen.PrimaryScreen.Bounds;
        }
        return iScreenSizeReal;
      }
    }

    public static void SetScreenSize(Rectangle rect) {
      iScreenSize = rect;
      // Either setter clears the shared flag, so both sizes stop following the real screen.
      bReal = false;
    }
    public static void SetScreenSizeReal(Rectangle rect) {
      iScreenSizeReal = rect;
      bReal = false;
    }

    /// <summary>
    /// The function return the ClientRectangle associated with the Right Screen, which allows the calling functions to
    /// perform positioning based on the main Window, which is moved in the client rectangle.
    /// </summary>

    public static Rectangle ClientRectangle {
      get { return fClientRectangle; }
      set { fClientRectangle = value; }
    }
    public static Rectangle ClientRectangleMain {
      get {
        // Shifts the working area by the main form's position; without a form it returns the area
        // unchanged.
        return Config.MainForm != null ? new Rectangle(Config.MainForm.Left + fClientRectangle.Left, Config.MainForm.Top + fClientRectangle.Top, fClientRectangle.Width, fClientRectangle.Height) : fClientRectangle;
      }
    }
    public static int FullScreenDifX {
      get {
        // Half the width difference is one side border. A form at Left 100 with Width 816 and
        // client width 800 gives 108, minus the screen's left edge.
        return Config.MainForm != null ? Config.MainForm.Left + (Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2 - ScreenSize.Left : 0;
      }
    }
    public static int FullScreenDifY {
      get {
        // With borders, the top offset is the form's non-client height minus one side border. For
        // example, Top 50, Height 639, client height 600 and side border 8 give 81, minus the
        // screen top; a borderless form just uses Top.
        return Config.MainForm != null ? (Config.MainForm.Width != Config.MainForm.ClientSize.Width) ?
                  Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height) - (Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2 - ScreenSize.Top : Config.MainForm.Top - ScreenSize.Top : 0;
      }
    }
    public static int FullScreenDifXwithLeft {
      get {
        return Config.MainForm != null ? Config.MainForm.Left + (Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2 : 0;
      }
    }
    public static int FullScreenDifYwithTop {
      get {
        return Config.MainForm != null ? (Config.MainForm.Width != Config.MainForm.ClientSize.Width) ?
                  Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height) - (Config.MainForm.Width - Config.MainForm.ClientSize.Width) / 2 : Config.MainForm.Top : 0;
      }
    }
    /// <summary>
    /// Small helper functions to easier positioning of windows using the LeftUpCorner and RightDownCorner properties
    /// </summary>
    public static Point LeftUpCorner(Size FormSize) {
      return new Point(fClientRectangle.X, fClientRectangle.Y);
    }
    public static Point LeftDownCorner(Size FormSize) {
      return new Point(fClientRectangle.X, fClientRectangle.Y + (fClientRectangle.Height - FormSize.Height));
    }
    public static Point RightUpCorner(Size FormSize) {
      return new Point(fClientRectangle.X + (fClientRectangle.Width - FormSize.Width), fClientRectangle.Y);
    }
    public static Point RightDownCorner(Size FormSize) {
      // With the 1920x1080 working area and a 400x300 form this yields (1481, 690). A form larger
      // than the area gets a point to the left of or above it.
      return new Point(fClientRectangle.X + (fClientRectangle.Width - FormSize.Width), fClientRectangle.Y + (fClientRectangle.Height - FormSize.Height));
    }
    public static Point MiddleUpPoint(Size FormSize) {
      return new Point(fClientRectangle.X + (fClientRectangle.Width - FormSize.Width) / 2, fClientRectangle.Y);
    }
    public static Point MiddleDownPoint(Size FormSize) {
      return new Point(fClientRectangle.X + (fClientRectangle.Width - FormSize.Width) / 2, fClientRectangle.Y + (fClientRectangle.Height - FormSize.Height));
    }
    public static Point LeftMiddlePoint(Size FormSize) {
      return new Point(fClientRectangle.X, fClientRectangle.Y + (fClientRectangle.Height - FormSize.Height) / 2);
    }
    public static Point RightMiddlePoint(Size FormSize) {
      return new Point(fClientRectangle.X + (fClientRectangle.Width - FormSize.Width), fClientRectangle.Y + (fClientRectangle.Height - FormSize.Height) / 2);
    }
    public static Point MiddlePoint(Size FormSize) {
      return new Point(fClientRectangle.X + (fClientRectangle.Width - FormSize.Width) / 2, fClientRectangle.Y + (fClientRectangle.Height - FormSize.Height) / 2);
    }
  }
}
