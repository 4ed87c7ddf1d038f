using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// One touch point of a WM_TOUCH message. TOUCHINPUT gives the point in hundredths of a
    /// screen pixel; Location is that point in client coordinates of the control.
    /// </summary>
    public class TouchEventArgs : EventArgs
    {
        private const int TOUCHEVENTF_MOVE = 0x0001;
        private const int TOUCHEVENTF_DOWN = 0x0002;
        private const int TOUCHEVENTF_UP = 0x0004;
        private const int TOUCHEVENTF_PRIMARY = 0x0010;

        private int id;
        private int flags;
        private Point location;

        public TouchEventArgs(Control control, float dpiX, float dpiY, ref WinCEAPI.TOUCHINPUT input)
        {
            id = input.dwID;
            flags = input.dwFlags;
            Point screen = new Point(input.x / 100, input.y / 100);
            location = (control != null) ? control.PointToClient(screen) : screen;
        }

        public int Id
        {
            get { return id; }
        }

        public Point Location
        {
            get { return location; }
        }

        public bool IsPrimaryContact
        {
            get { return (flags & TOUCHEVENTF_PRIMARY) != 0; }
        }

        public bool IsTouchDown
        {
            get { return (flags & TOUCHEVENTF_DOWN) != 0; }
        }

        public bool IsTouchMove
        {
            get { return (flags & TOUCHEVENTF_MOVE) != 0; }
        }

        public bool IsTouchUp
        {
            get { return (flags & TOUCHEVENTF_UP) != 0; }
        }
    }
}
