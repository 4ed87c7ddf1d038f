using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Base of the touch-aware controls (DataListView, ItemArea, DataButtons, SwitchControl, ...).
    /// It registers its window for WM_TOUCH, dispatches touch points to OnTouchDown/Move/Up, marks
    /// mouse messages that Windows synthesised from touch (MouseEventFromTouch), and receives the
    /// gestures the main form hands on (MultiTouchMove, MultiTouchZoom, MultiTouchRotate).
    /// </summary>
    public class TouchEventControl : UserControl
    {
        private static bool bTouchEventHandled = false;
        private bool bIsTouchEvent = false;
        private bool bMouseFromTouch = false;
        private static float dpiX = 0;
        private static float dpiY = 0;

        /// <summary>True while a touch event of any touch control is being handled.</summary>
        public static bool GetTouchEventHandled
        {
            get { return bTouchEventHandled; }
        }

        /// <summary>True when the window was registered for touch input.</summary>
        public bool IsTouchEvent
        {
            get { return bIsTouchEvent; }
        }

        /// <summary>True when the last mouse button message was synthesised from touch.</summary>
        public bool MouseEventFromTouch
        {
            get { return bMouseFromTouch; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (dpiX == 0)
            {
                using (Graphics g = CreateGraphics())
                {
                    dpiX = g.DpiX;
                    dpiY = g.DpiY;
                }
            }
            try
            {
                if (WinCEAPI.NoCallErrorRTW)
                {
                    bIsTouchEvent = WinCEAPI.RegisterTouchWindow(Handle, 0);
                    if (!bIsTouchEvent)
                        Config.Debug.Write("RegisterTouchWindow error: " + Name);
                }
            }
            catch
            {
                WinCEAPI.SetCallErrorRTW();
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x201:     // WM_LBUTTONDOWN
                case 0x202:     // WM_LBUTTONUP
                case 0x204:     // WM_RBUTTONDOWN
                case 0x205:     // WM_RBUTTONUP
                    bMouseFromTouch = (WinCEAPI.GetMessageExtraInfo().ToInt64() & WinCEAPI.MOUSEEVENTF_FROMTOUCH) == WinCEAPI.MOUSEEVENTF_FROMTOUCH;
                    break;
                case WinCEAPI.WM_TOUCH:
                    uint numInputs = (uint)WinCEAPI.LOWORD(m.WParam);
                    WinCEAPI.TOUCHINPUT[] inputs = new WinCEAPI.TOUCHINPUT[numInputs];
                    try
                    {
                        if (WinCEAPI.GetTouchInputInfo(m.LParam, numInputs, ref inputs))
                        {
                            bTouchEventHandled = true;
                            try
                            {
                                for (int i = 0; i < numInputs; i++)
                                {
                                    TouchEventArgs touch = new TouchEventArgs(this, dpiX, dpiY, ref inputs[i]);
                                    if (touch.IsTouchDown) OnTouchDown(touch);
                                    if (touch.IsTouchMove) OnTouchMove(touch);
                                    if (touch.IsTouchUp) OnTouchUp(touch);
                                }
                            }
                            finally
                            {
                                bTouchEventHandled = false;
                            }
                            m.Result = new IntPtr(1);
                        }
                    }
                    finally
                    {
                        WinCEAPI.CloseTouchInputHandle(m.LParam);
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        public event EventHandler<TouchEventArgs> TouchDown;
        public event EventHandler<TouchEventArgs> TouchUp;
        public event EventHandler<TouchEventArgs> TouchMove;

        protected virtual void OnTouchDown(TouchEventArgs e)
        {
            if (TouchDown != null) TouchDown(this, e);
        }

        protected virtual void OnTouchUp(TouchEventArgs e)
        {
            if (TouchUp != null) TouchUp(this, e);
        }

        protected virtual void OnTouchMove(TouchEventArgs e)
        {
            if (TouchMove != null) TouchMove(this, e);
        }

        /// <summary>A pan of movex/movey pixels; type 0xff marks the last step.</summary>
        public virtual void MultiTouchMove(Control control, byte type, int movex, int movey)
        {
        }

        public virtual void MultiTouchZoom(Control control, double zoom, int centerX, int centerY, bool blast)
        {
        }

        /// <summary>Angle and change of angle in degrees; the change is NaN at the first step.</summary>
        public virtual void MultiTouchRotate(Control control, double rotate, double rotatedif, int centerX, int centerY)
        {
        }
    }
}
