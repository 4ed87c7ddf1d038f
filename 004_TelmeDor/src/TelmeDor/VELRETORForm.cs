/*
 * Provides a shared window layer on top of VELRETORFormBase. It keeps a form inside the display's
 * client area, resizes it by dragging an edge with the mouse, moves it by Ctrl plus a drag at the
 * left or top edge, and places, nudges, sizes or maximizes it from the keyboard.
 * AddControlEventToForm, SendEvents and OnLoad hook the child controls' key and mouse events and
 * convert child coordinates to form coordinates, so one set of form handlers drives all of this.
 * Channel changes come from static VELRETOREventClass events, Ctrl+PageUp/PageDown and
 * ChannelStep, and originalCh remembers the channel to return to after an automatic switch.
 * Closing normally only hides the form, fires HideEventTick and hands the softkey menu back to the
 * parent form or panel. The timer starts on activation when TimerEnabled is set.
 */
using System;
using AlnoTo.Parameters;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VELRETORForm : VELRETORFormBase
    {

        /// <summary>
        /// One-shot switch read by ClickFocus: when false, the next ClickFocus skips Focus() and
        /// sets it back to true.
        /// </summary>
        private bool bBackFocus = true;
        /// <summary>
        /// When false, the key handlers are not attached to the controls being walked. SendEvents
        /// and the related methods clear it while they descend into a TabControl on a non-CE
        /// platform and set it again afterwards.
        /// </summary>
        private bool bNoTabControl = true;
        /// <summary>
        /// Alt+Enter toggle state: true means the next press maximizes and false means it restores.
        /// OnDoubleClick also sets it so the two gestures stay in step.
        /// </summary>
        private bool bKeyEnter = true;
        /// <summary>
        /// Alt+Home toggle state: true means the next press stretches the form to full client
        /// width, false means it restores the saved bounds.
        /// </summary>
        private bool bKeyHome = true;
        /// <summary>
        /// Gates every mouse and keyboard move or resize gesture in this class, and the
        /// double-click toggle.
        /// </summary>
        private bool bMoveEnabled = true;
        /// <summary>
        /// Gates the C_ handlers that forward child-control key and mouse events to the form's own
        /// handlers.
        /// </summary>
        private bool bEventSend = true;
        /// <summary>
        /// Selects the placement mode. When true, the form is clamped to the client area using the
        /// offsets below and maximize/restore set explicit Bounds. When false, clamping is skipped
        /// and Windows maximize/normal states are used.
        /// </summary>
        private bool bExamine = true;
        /// <summary>
        /// True while ChannelIndex holds a channel chosen by the automatic switch. While it is set,
        /// the ChannelIndex setter leaves originalCh alone so that channel can be restored.
        /// </summary>
        private bool bChangeEn;
        /// <summary>
        /// Channel to return to when an automatic switch ends. It is seeded in the constructor and
        /// rewritten by every ChannelIndex change made while bChangeEn is false.
        /// </summary>
        private int originalCh;
        private bool bEnChWinAuto;
        private bool bPaint;
        private bool bFullSize;
        public bool FormTypeDepend;
        /// <summary>
        /// Control-key state from the last OnKeyDown. OnMouseMove needs it to be true before it
        /// treats the left or top 10 pixels as a move zone.
        /// </summary>
        private bool bCtrl;
        /// <summary>
        /// True between OnMouseDown and OnMouseUp. While it is set, OnMouseMove skips its edge
        /// detection and live resize/move block, so the result of a drag is applied in OnMouseUp.
        /// </summary>
        private bool bMouseClickDown;
        /// <summary>
        /// True while the pointer sits in one of the edge zones found by OnMouseMove. OnMouseDown
        /// records a drag origin only when it is set.
        /// </summary>
        private bool bMouseMove;
        /// <summary>
        /// The requested timer state. It reaches the timer only while the form is opened; otherwise
        /// OnActivated applies it later.
        /// </summary>
        private bool btimerEnabled;
        /// <summary>
        /// Set by the first OnActivated or OnPaint after opening. Cleared by HideWindow, OnClosing
        /// and OnClosed, so EventFirstActivated fires again on the next opening.
        /// </summary>
        private bool bOpened;

        private bool bCloseReally;

        /// <summary>
        /// Pointer coordinate at the press, on the drag axis: Y for modes 2 and 4, X for modes 1
        /// and 3. Zero means no drag origin is recorded, so a press exactly at coordinate 0 is
        /// treated the same as no drag.
        /// </summary>
        private int mouseMovePos;
        /// <summary>
        /// Drag mode: 0 none, 1 right edge (width), 2 bottom edge (height), 3 left edge move, 4 top
        /// edge move. Modes 3 and 4 are reached only while Ctrl is held.
        /// </summary>
        private int mouseMovePosPlace;
        /// <summary>
        /// Width and height captured at the press. A resize adds the pointer delta to these values
        /// rather than to the current size.
        /// </summary>
        private int getControlWidth;
        private int getControlHeight;

        /// <summary>
        /// Form location minus the press point. Adding the current pointer position gives the new
        /// form location for modes 3 and 4.
        /// </summary>
        private System.Drawing.Point oldPoint;

        /// <summary>
        /// A Windows Forms timer, so Tick is raised on the UI thread. It is forwarded to TimerTick
        /// subscribers through timer_Tick and TimerFire.
        /// </summary>
        private Timer timer = new Timer();

        /// <summary>
        /// Offset For Fullscreen when user resize of the Form
        /// </summary>
        protected int oWidth;
        /// <summary>
        /// Together with oWidth these hold the restore bounds used by OriginalFormSize. OnResize
        /// updates each axis only while that axis is smaller than the client area, and OnLoad
        /// records the initial location.
        /// </summary>
        protected int oHeight;
        protected int oX;
        protected int oY;
        private int offsetLeft;
        private int offsetRight;
        /// <summary>
        /// These initializers run before the constructor body, which overwrites offsetStatus and
        /// offsetSoftkey according to bExamine, so the form does not use these values after
        /// construction.
        /// </summary>
        private int offsetStatus = DisplayScreen.ClientRectangle.Y;
        /// <summary>
        /// Height of the screen strip below the client rectangle: the screen Y plus its height
        /// minus the bottom of the client rectangle.
        /// </summary>
        private int offsetSoftkey = DisplayScreen.ScreenSize.Y - DisplayScreen.ClientRectangle.Y - DisplayScreen.ClientRectangle.Height;
        /// <summary>
        /// Display size is read once per instance. Later changes in DisplayScreen are not seen by
        /// the limits computed from these fields.
        /// </summary>
        private int displayHeight = DisplayScreen.ScreenSize.Height;
        private int displayWidth = DisplayScreen.ScreenSize.Width;
        /// <summary>
        /// Size floors enforced by OnResize when bExamine is true, and by the Alt+Shift arrow
        /// shrinking.
        /// </summary>
        private int minWidth = 100;
        private int minHeight = 30;

        /// <summary>
        /// Holds the last child mouse event after it has been translated into form coordinates by
        /// the C_Mouse handlers.
        /// </summary>
        private System.Windows.Forms.MouseEventArgs eMouseNeu;

        private System.ComponentModel.IContainer components = null;

        public static bool PANELform_enabled = true; 

        #region Delegates
        public delegate void EventToFirstListItemDelegate(VELRETORForm form);
        public delegate void EventFormPropertyChangeDelegate(VELRETORForm form);
        /// <summary>
        /// Arguments describe the window to open: its form class, comment, channel, view index and
        /// the form that asked for it.
        /// </summary>
        public delegate void EventNewWindowDelegate(FormClassEnum iFormClass, string iComment, int iChannelIndex, int viewIndex, VELRETORFormBase iFatherForm);
        public delegate void EventSetChIndexChangeDelegate(int iChIndex);
        public event EventToFirstListItemDelegate EventToFirstListItem;
        public event EventFormPropertyChangeDelegate EventFormPropertyChange;
        /// <summary>
        /// Explicit add/remove accessors store subscribers in a private delegate field, so only
        /// this class can raise the event, through EventNewWindowFire after a null check.
        /// </summary>
        public event EventNewWindowDelegate EventNewWindow
        {
            add
            {
                this._eNewWindow += value;
            }
            remove
            {
                this._eNewWindow -= value;
            }
        }
        private EventNewWindowDelegate _eNewWindow;

        public event EventSetChIndexChangeDelegate EventSetChIndexChange
        {
            add
            {
                this._eSetChIndexChange += value;
            }
            remove
            {
                this._eSetChIndexChange -= value;
            }
        }
        private EventSetChIndexChangeDelegate _eSetChIndexChange;

        /// <summary>
        /// Fired once per opening, by whichever of OnActivated or OnPaint runs first while bOpened
        /// is false.
        /// </summary>
        public delegate void EventFirstActivatedDelegate(System.Windows.Forms.Control sender);
        EventFirstActivatedDelegate _eFirstActivated;
        public event EventFirstActivatedDelegate EventFirstActivated
        {
            add
            {
                this._eFirstActivated += value;
            }
            remove
            {
                this._eFirstActivated -= value;
            }
        }

        public delegate void EventLocationChangeByMoveDelegate(object sender, EventArgs e);
        EventLocationChangeByMoveDelegate _eLocChange;
        public event EventLocationChangeByMoveDelegate EventLocationChangeByMove
        {
            add { this._eLocChange += value; }
            remove { this._eLocChange -= value; }
        }

        #endregion

        #region Events
        /// <summary>
        /// Raises EventNewWindow with every argument supplied by the caller; nothing happens when
        /// there are no subscribers.
        /// </summary>
        public void EventNewWindowFire(FormClassEnum iFormClass, string iComment, int iChannelIndex, int viewIndex, VELRETORFormBase iFatherForm)
        {
            if (_eNewWindow != null)
            {
                _eNewWindow(iFormClass, iComment, iChannelIndex, viewIndex, iFatherForm);
            }
        }

        /// <summary>
        /// Asks for a window of the same class, comment, view and father form as this one, on
        /// another channel.
        /// </summary>
        protected void EventNewWindowFire(int iChannelIndex)
        {
            if (_eNewWindow != null)
            {
                _eNewWindow(FormClass, Comment, iChannelIndex, ViewParam, FatherForm);
            }
        }

        /// <summary>
        /// Same as the overload above, but lets the caller replace the comment.
        /// </summary>
        protected void EventNewWindowFire(int iChannelIndex, string iComment)
        {
            if (_eNewWindow != null)
            {
                _eNewWindow(FormClass, iComment, iChannelIndex, ViewParam, FatherForm);
            }
        }
        public void EventToFirstListItemFire()
        {
            if (EventToFirstListItem != null)
            {
                EventToFirstListItem(this);
            }
        }
        private void EventFormPropertyChangeFire()
        {
            if (EventFormPropertyChange != null)
            {
                EventFormPropertyChange(this);
            }
        }
        /// <summary>
        /// Broadcasts the current channel; OnActivated calls it on every activation so listeners
        /// follow the focused window.
        /// </summary>
        private void EventSetChIndexChangeFire()
        {
            if (_eSetChIndexChange != null)
            {
                _eSetChIndexChange(ChannelIndex);
            }
        }
        private void EventSetChIndexChangeFire(int iChIndex)
        {
            if (_eSetChIndexChange != null)
            {
                _eSetChIndexChange(iChIndex);
            }
        }
        private void EventFirstActivatedFire()
        {
            if (_eFirstActivated != null)
            {
                _eFirstActivated(this);
            }
        }
        /// <summary>
        /// SetLocation raises this only when the location actually changed. Direct writes to
        /// Location elsewhere do not raise it.
        /// </summary>
        public void EventLocationChangeByMoveFire()
        {
            if (_eLocChange != null)
            {
                _eLocChange(this, new System.EventArgs());
            }
        }

        #endregion

        /// <summary>
        /// Opt-in for the automatic channel switch. When false, the EventChAutoWinChange and
        /// EventChModesForSBLChange handlers leave the channel alone.
        /// </summary>
        public bool EnableChWinAuto
        {
            get { return bEnChWinAuto; }
            set { bEnChWinAuto = value; }
        }

        /// <summary>
        /// set the actual Channel index
        /// This Function is overwritted because we have to store the original Channel index (Multi Channel Auto Change)
        /// </summary>
        public override int ChannelIndex
        {
            get
            {
                return base.ChannelIndex;
            }
            set
            {
                // Assigning the current value does nothing, so originalCh is not touched.
                if (base.ChannelIndex != value)
                {
                    // During an automatic switch originalCh keeps the channel to return to.
                    // Example: originalCh 1, and ExamineChangeEn sets bChangeEn and then
                    // ChannelIndex 3, so originalCh stays 1. Later, the restore clears bChangeEn
                    // first, and then ChannelIndex = 1 writes originalCh = 1 again.
                    if (!bChangeEn)
                    {
                        originalCh = value;
                    }
                    base.ChannelIndex = value;
                }
            }
        }

        /// <summary>
        /// get if windows form has Fullscreen size
        /// </summary>
        public bool IsFullSize
        {
            get { return bFullSize; }
        }

        /// <summary>
        /// get if form is painted
        /// </summary>
        public bool Painted
        {
            get { return bPaint; }
        }

        /// <summary>
        /// get if form/Panel Window is opened
        /// </summary>
        public bool Opened
        {
            get { return bOpened; }
        }

        /// <summary>
        /// get if form/Panel Window is opened and Visible
        /// </summary>
        public bool OpenedAndVisible
        {
            // True only between the first activation or paint and the next hide or close, and only
            // while the control is visible.
            get { return (bOpened && this.Visible); }
        }

        public bool GetCloseReally
        {
            get { return bCloseReally; }
        }

        /// <summary>
        /// true is with Examine routine and false is without
        /// </summary>
        public bool XPLocationExamine
        {
            get { return bExamine; }
            // Recomputes all four offsets, overwriting any value set through the OffsetXxx
            // properties. With true, the status strip is a twelfth of the display height (480
            // gives 40) and the softkey strip uses VELRETORSoftKeyForm.DivideProHeight. With
            // false, all four become -4.
            set
            {
                bExamine = value;
                if (bExamine == true)
                {
                    offsetStatus = displayHeight / 12;
                    offsetSoftkey = displayHeight / VELRETORSoftKeyForm.DivideProHeight;
                    offsetLeft = 0;
                    offsetRight = 0;
                }
                else
                {
                    offsetStatus = -4;
                    offsetSoftkey = offsetStatus;
                    offsetLeft = offsetStatus;
                    offsetRight = offsetStatus;
                }
            }
        }

        /// <summary>
        /// true is with ClickFocus and false is without
        /// </summary>
        public bool EnableClickFocus
        {
            // ClickFocus uses a false value only once and then sets it back to true.
            get { return bBackFocus; }
            set { bBackFocus = value; }
        }

        /// <summary>
        /// true is with send events routine and false is without
        /// </summary>
        public bool EventSendtoForm
        {
            get { return bEventSend; }
            set { bEventSend = value; }
        }


        /// <summary>
        /// Set Variable for CloseReally
        /// </summary>
        public bool CloseReally
        {
            get { return bCloseReally; }
            set { bCloseReally = value; }
        }

        /// <summary>
        /// Enables moving and resizing the form
        /// </summary>
        public bool MoveEnabled
        {
            get { return bMoveEnabled; }
            set { bMoveEnabled = value; }
        }

        public bool GetFormResizesWithMouse
        {
            get { return bMouseMove; }
        }

        /// <summary>
        /// Set the timer interval for the form
        /// </summary>
        public int TimerInterval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        /// <summary>
        /// Enables the timer of the form
        /// </summary>
        public bool TimerEnabled
        {
            get
            {
                return btimerEnabled;
            }
            // Stores the request and applies it to the timer immediately only while the form is
            // opened. A form that has not been activated yet starts its timer in OnActivated.
            // OnClosing stops it.
            set
            {
                btimerEnabled = value;
                if (bOpened)
                {
                    timer.Enabled = value;
                }
            }
        }

        #region Event Timer

        /// <summary>
        /// Called after every "Interval". 
        /// </summary>
        public delegate void TimerEvent(object sender, EventArgs e);
        private TimerEvent _t;
        public event TimerEvent TimerTick
        {
            add { this._t += value; }
            remove { this._t -= value; }
        }

        /// <summary>
        /// Subscribers are not called once the form reports DisposedForm, even if a tick is still
        /// delivered.
        /// </summary>
        private void TimerFire(object sender, EventArgs e)
        {
            if (_t != null && DisposedForm == false)
            {
                _t(sender, e);
            }
        }
        #endregion

        #region Event Hide

        /// <summary>
        /// Called after hiding form
        /// </summary>
        public delegate void HideEvent(object sender, EventArgs e);
        private HideEvent _h;
        public event HideEvent HideEventTick
        {
            add { this._h += value; }
            remove { this._h -= value; }
        }

        /// <summary>
        /// Raised by HideWindow and by OnClosing, so subscribers also see a real close as a hide.
        /// </summary>
        private void HideFire(object sender, EventArgs e)
        {
            if (_h != null)
            {
                _h(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// How many pixels on form have to be empty on the right side.
        /// </summary>
        public int OffsetRightWidth
        {
            get
            {
                return offsetRight;
            }
            // The setters only store the value. Placement code reads these offsets on its next
            // clamp, and a later XPLocationExamine assignment replaces them.
            set
            {
                offsetRight = value;
            }
        }

        /// <summary>
        /// How many pixels on form have to be empty on the left side.
        /// </summary>
        public int OffsetLeftWidth
        {
            get
            {
                return offsetLeft;
            }
            set
            {
                offsetLeft = value;
            }
        }

        /// <summary>
        /// How many pixels on form have to be empty on the top of the screen.
        /// </summary>
        public int OffsetStatusHeight
        {
            get
            {
                return offsetStatus;
            }
            set
            {
                offsetStatus = value;
            }
        }

        /// <summary>
        /// How many pixels on form have to be empty on the bottom of the screen.
        /// </summary>
        public int OffsetSoftkeyHeight
        {
            get
            {
                return offsetSoftkey;
            }
            set
            {
                offsetSoftkey = value;
            }
        }

        /// <summary>
        /// Constructor of the Form
        /// </summary>
        public VELRETORForm()
        {
            // Runs before ChannelIndex is read, so originalCh starts from the channel the base
            // class holds after the designer setup.
            InitializeComponent();

            originalCh = ChannelIndex;
            this.Text = "VELRETORForm";

            // bExamine is still at its initializer value true here, so the first branch runs. It
            // uses the same formulas as the XPLocationExamine setter; for example, a 480-pixel
            // display gives offsetStatus 40.
            if (bExamine == true)
            {
                offsetStatus = displayHeight / 12;
                offsetSoftkey = displayHeight / VELRETORSoftKeyForm.DivideProHeight;
                offsetRight = 0;
                offsetLeft = 0;
            }
            else
            {
                offsetStatus = -4;
                offsetSoftkey = offsetStatus;
                offsetRight = offsetStatus;
                offsetLeft = offsetStatus;
            }

            this.MaximizeBox = false;
            this.MinimizeBox = false;

            // The timer stays off until OnActivated, even if TimerEnabled is set earlier.
            timer.Enabled = false;
            timer.Tick += new EventHandler(timer_Tick);
            // These static event subscriptions keep the form reachable from static state; OnClosed
            // removes all four.
            VELRETORColors.EventColorChanged += new VELRETORColors.EventColorChangedDelegate(VELRETORColors_EventColorChanged);
            VELRETOREventClass.EventChAutoWinChange += new EventHandler(VELRETOREventClass_EventChAutoWinChange);
            VELRETOREventClass.EventChModesForSBLChange += new EventHandler(VELRETOREventClass_EventChModesForSBLChange);
            VELRETOREventClass.EventDragDrop += new VELRETOREventClass.EventDragDropDelegate(VELRETOREventClass_EventDragDrop);
            VELRETORColors_EventColorChanged();
            SetShowInTaskbar(false);
        }

        #region Eventfunktionen VELRETOR

        void VELRETORColors_EventColorChanged()
        {
        }

        /// <summary>
        /// Colors children before the control itself, depending on the VELRETORColors active
        /// colors. Touch forms are skipped entirely, including every control below them.
        /// </summary>
        void SetControlColor(Control BaseControl)
        {
            if (isTouchForm)
                return;

            foreach (Control C in BaseControl.Controls)
            {
                SetControlColor(C);
            }
            BaseControl.BackColor = VELRETORColors.ActiveBackColor;
            BaseControl.ForeColor = VELRETORColors.ActiveTextColor;
        }

        /// <summary>
        /// Override point for subclasses. It is called only while Activ is true, so a drag-drop
        /// broadcast reaches only the active form.
        /// </summary>
        protected virtual void OnDragDropPrivate(string[] filenames, int dropevent)
        {
        }

        void VELRETOREventClass_EventDragDrop(string[] filenames, int dropevent)
        {
            if (Activ == true)
            {
                OnDragDropPrivate(filenames, dropevent);
            }
        }

        /// <summary>
        /// Runs only for multi-channel forms that enabled the automatic switch. The sender object
        /// is converted to a bool, and when it is true a pending switch is also checked for
        /// reverting through ExamineChangeBack.
        /// </summary>
        void VELRETOREventClass_EventChModesForSBLChange(object sender, EventArgs e)
        {
            if (EnableChWinAuto && MultiChannel == true)
            {
                ExamineChangeEn();
                if (Convert.ToBoolean(sender))
                {
                    ExamineChangeBack();
                }
            }
        }

        /// <summary>
        /// When the global automatic switch is on, this tries to switch. When it is off, the saved
        /// channel is restored. If no switch is active and the channel has only been changed
        /// through the setter, originalCh already equals ChannelIndex and the setter's equality
        /// check makes this a no-op.
        /// </summary>
        void VELRETOREventClass_EventChAutoWinChange(object sender, EventArgs e)
        {
            if (bEnChWinAuto)
            {
                if (Config.EnabledWinChAuto)
                {
                    ExamineChangeEn();
                }
                else
                {
                    bChangeEn = false;
                    ChannelIndex = originalCh;
                }
            }
        }

        /// <summary>
        /// Switches away only when the current channel has its ChModesForSBL flag and the global
        /// switch is on. The target is Config.KeyboardChSelNr, and only a value from 0 to
        /// NumberOfChannels-1 is accepted, so -1 leaves the channel as it is. Example: originalCh
        /// 1, flag set on channel 1, KeyboardChSelNr 3, 4 channels: the channel becomes 3 and
        /// originalCh stays 1. In every other case an active switch is undone.
        /// </summary>
        void ExamineChangeEn()
        {
            if (Config.ChModesForSBL[ChannelIndex] == true)
            {
                if (Config.EnabledWinChAuto == true)
                {
                    int neuerKanal = Config.KeyboardChSelNr;
                    if (neuerKanal > -1 && neuerKanal < Config.NumberOfChannels)
                    {
                        // bChangeEn must be set before the assignment; otherwise the setter would
                        // overwrite originalCh with the new channel and the way back would be
                        // lost.
                        bChangeEn = true;
                        ChannelIndex = neuerKanal;
                    }
                }
                else if (bChangeEn)
                {
                    bChangeEn = false;
                    ChannelIndex = originalCh;
                }
            }
            else if (bChangeEn)
            {
                bChangeEn = false;
                ChannelIndex = originalCh;
            }
        }

        /// <summary>
        /// Undoes an active switch only when the saved channel itself does not carry the
        /// ChModesForSBL flag.
        /// </summary>
        void ExamineChangeBack()
        {
            if (bChangeEn && !Config.ChModesForSBL[originalCh])
            {
                bChangeEn = false;
                ChannelIndex = originalCh;
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            TimerFire(sender, e);
        }

        /// <summary>
        /// With bExamine, the form covers the client-rectangle size shifted by offsetLeft and
        /// offsetStatus plus the DisplayScreen full-screen differences. Otherwise Windows maximizes
        /// it. Subclasses may override this.
        /// </summary>
        protected virtual void MaximumFormSize()
        {

            if (bExamine == true)
            {
                this.Bounds = new Rectangle(offsetLeft + DisplayScreen.FullScreenDifXwithLeft, offsetStatus + DisplayScreen.FullScreenDifYwithTop, DisplayScreen.ClientRectangle.Width, DisplayScreen.ClientRectangle.Height);
            }
            else
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// Restores the bounds saved by OnResize and OnLoad, or the Windows normal state when
        /// bExamine is false.
        /// </summary>
        protected virtual void OriginalFormSize()
        {
            if (bExamine == true)
            {
                this.Bounds = new Rectangle(oX, oY, oWidth, oHeight);
            }
            else
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Clamps Y first, then X. Each correction goes through SetLocation and raises
        /// EventLocationChangeByMove. The lower Y limit is the client top, and the upper limit is
        /// the display height minus the softkey strip minus the form height. Example for X: client
        /// left 0, width 800, form width 300, X 600 gives 600 &gt; 500, so X becomes 500. Does
        /// nothing when bExamine is false.
        /// </summary>
        public virtual void LocationExamine()
        {

            if (bExamine == true)
            {
                int yTemp = DisplayScreen.ClientRectangle.Top + DisplayScreen.FullScreenDifYwithTop;
                if (Location.Y < yTemp)
                {
                    SetLocation = new System.Drawing.Point(Location.X, yTemp);
                }
                else
                {
                    if (Location.Y > DisplayScreen.FullScreenDifYwithTop + displayHeight - offsetSoftkey - Height)
                    {
                        SetLocation = new System.Drawing.Point(Location.X, DisplayScreen.FullScreenDifYwithTop + displayHeight - offsetSoftkey - Height);
                    }
                }

                int xTemp = DisplayScreen.ClientRectangle.Left + DisplayScreen.FullScreenDifXwithLeft;
                if (Location.X < xTemp)
                {
                    SetLocation = new System.Drawing.Point(xTemp, Location.Y);
                }
                else
                {
                    if (Location.X > xTemp + DisplayScreen.ClientRectangle.Width - Width)
                    {
                        SetLocation = new System.Drawing.Point(xTemp + DisplayScreen.ClientRectangle.Width - Width, Location.Y);
                    }
                }

                return;
            }
        }

        /// <summary>
        /// Builds one clamped point and applies it once, so at most one location event is raised.
        /// Because the right and bottom checks run last, they win when the form is larger than the
        /// client area. Example: client X 0, width 800, form width 900: X is first set to 0, then 0
        /// &gt; -100 sets it to -100.
        /// </summary>
        public virtual void CheckLocation()
        {
            if (!bExamine || isTouchForm)
            {
                return;
            }

            System.Drawing.Point setPoint = Location;

            if (setPoint.X < DisplayScreen.ClientRectangle.X + DisplayScreen.FullScreenDifXwithLeft)
            {
                setPoint.X = DisplayScreen.ClientRectangle.X + DisplayScreen.FullScreenDifXwithLeft;
            }

            if (setPoint.Y < DisplayScreen.ClientRectangle.Y + DisplayScreen.FullScreenDifYwithTop)
            {
                setPoint.Y = DisplayScreen.ClientRectangle.Y + DisplayScreen.FullScreenDifYwithTop;
            }

            if (setPoint.X > DisplayScreen.ClientRectangle.X + DisplayScreen.FullScreenDifXwithLeft + DisplayScreen.ClientRectangle.Width - Width)
            {
                setPoint.X = DisplayScreen.ClientRectangle.X + DisplayScreen.FullScreenDifXwithLeft + DisplayScreen.ClientRectangle.Width - Width;
            }

            if (setPoint.Y > DisplayScreen.ClientRectangle.Y + DisplayScreen.FullScreenDifYwithTop + DisplayScreen.ClientRectangle.Height - Height)
            {
                setPoint.Y = DisplayScreen.ClientRectangle.Y + DisplayScreen.FullScreenDifYwithTop + DisplayScreen.ClientRectangle.Height - Height;
            }

            SetLocation = setPoint;
        }

        /// <summary>
        /// Write-only. The form is moved and the event raised only when the new point differs from
        /// Location.
        /// </summary>
        public virtual System.Drawing.Point SetLocation
        {
            set
            {
                if (Location.X != value.X || Location.Y != value.Y)
                {
                    this.Location = value;
                    EventLocationChangeByMoveFire();
                }
            }
        }

        /// <summary>
        /// Resizes only on a real change and raises no location event; OnResize still runs its
        /// clamps.
        /// </summary>
        public virtual System.Drawing.Size SetSize
        {
            set
            {
                if (Width != value.Width || Height != value.Height)
                {
                    this.Size = value;
                }
            }
        }

        #endregion

        #region Open an Close Window Events

        /// <summary>
        /// Returns the softkey menu to the parent form and then to the parent panel; both can run.
        /// A parent is used only when it is not disposed, not closing, visible and Config.RT_OK
        /// holds. Otherwise this form's own softkeyForm reloads its menu. Any exception is caught
        /// and discarded, so a failure stops the remaining steps without reaching the caller.
        /// </summary>
        protected virtual void SetParentMenu()
        {
            try
            {
                if (skeyAllMenu != null)
                {
                    VELRETORFormBase parentForm = skeyAllMenu.ParentForm;
                    if (parentForm != null)
                    {
                        if (parentForm.DisposedForm == false && parentForm.GetCallClosed == false && parentForm.Visible == true && Config.RT_OK)
                        {
                            if (skeyAllMenu.ParentMenu != null)
                            {
                                parentForm.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            parentForm.ShowWindow();
                            parentForm.SetMenu();
                        }
                        else
                        {
                            if (softkeyForm != null)
                            {
                                softkeyForm.SetMenu();
                            }
                        }
                    }
                    VELRETORFormPanelBase parentPanel = skeyAllMenu.ParentPanel;
                    if (parentPanel != null)
                    {
                        if (parentPanel.DisposedForm == false && parentPanel.GetCallClosed == false && parentPanel.Visible == true && Config.RT_OK)
                        {
                            if (skeyAllMenu.ParentMenu != null)
                            {
                                parentPanel.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            parentPanel.ShowWindow();
                            parentPanel.SetMenu();
                        }
                        else
                        {
                            if (softkeyForm != null)
                            {
                                softkeyForm.SetMenu();
                            }
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// send the window to front
        /// </summary>
        public override void ShowWindow()
        {
            // CheckLocation runs after the base shows the form, so a form shown from a stale
            // position is pulled back into the client area.
            base.ShowWindow();
            CheckLocation();
        }

        /// <summary>
        /// bOpened is cleared after the base hide, so the next activation fires EventFirstActivated
        /// again. The menu is handed back last, after hide subscribers have run.
        /// </summary>
        public override void HideWindow()
        {
            bPaint = false;
            base.HideWindow();
            bOpened = false;
            HideFire(this, new System.EventArgs());
            SetParentMenu();
        }

        /// <summary>
        /// Focuses only when the one-shot switch allows it, then re-arms the switch.
        /// </summary>
        public override void ClickFocus()
        {
            if (bBackFocus)
            {
                this.Focus();
            }
            bBackFocus = true;
        }

        #endregion

        #region Mouse and Keyboard Event Rotines

        /// <summary>
        /// Child mouse moves also arrive here in form coordinates through C_MouseMove, so the edge
        /// zones work over child controls too. Every move first clamps the location.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!isTouchForm)
            {
                LocationExamine();

                if (bMoveEnabled && bMouseClickDown == false)
                {
                    // Zone detection runs only while no drag origin is recorded. The checks are
                    // ordered: the right edge wins over the bottom edge in the corner. Example:
                    // ClientSize 400x300 and X 395 gives mode 1.
                    if (mouseMovePos == 0)
                    {
                        if (e.X > ClientSize.Width - 10)
                        {
                            WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
                            mouseMovePosPlace = 1;
                            bMouseMove = true;
                        }
                        else if (e.Y > ClientSize.Height - 10)
                        {
                            WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32645));
                            mouseMovePosPlace = 2;
                            bMouseMove = true;
                        }
                        else if (e.X < 10 && bCtrl == true)
                        {
                            WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(IntPtr.Zero, 32646));
                            mouseMovePosPlace = 3;
                            bMouseMove = true;
                        }
                        else if (e.Y < 10 && bCtrl == true)
                        {
                            WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32646));
                            mouseMovePosPlace = 4;
                            bMouseMove = true;
                        }
                        else
                        {
                            Cursor.Current = Cursors.Default;
                            mouseMovePosPlace = 0;
                            bMouseMove = false;
                        }
                    }

                    // Live update, reached only with a recorded origin while no button is held
                    // down according to bMouseClickDown.
                    if (mouseMovePos != 0)
                    {
                        if (mouseMovePosPlace == 2)
                        {
                            WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32645));
                        }
                        else if (mouseMovePosPlace == 3 || mouseMovePosPlace == 4)
                        {
                            WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32646));
                        }
                        else
                        {
                            WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
                        }

                        if (mouseMovePosPlace == 2)
                        {
                            // New height is the height at the press plus the pointer travel.
                            // Example: 200 at the press, press Y 290, now Y 320, so the height
                            // becomes 230.
                            this.Size = new Size(Width, getControlHeight + (e.Y - mouseMovePos));
                        }
                        if (mouseMovePosPlace == 1)
                        {
                            this.Size = new Size(getControlWidth + (e.X - mouseMovePos), Height);
                        }
                        // Modes 3 and 4 move the form by the offset saved at the press instead of
                        // resizing it.
                        if (mouseMovePosPlace > 2)
                        {
                            SetLocation = new Point(oldPoint.X + e.X, oldPoint.Y + e.Y);
                        }
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A press records a drag origin only inside a zone found by the last move. The Y axis is
        /// used for the bottom and top zones.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!isTouchForm)
            {
                bMouseClickDown = true;

                if (bMouseMove == true)
                {
                    mouseMovePos = e.X;
                    if (mouseMovePosPlace == 2 || mouseMovePosPlace == 4)
                    {
                        mouseMovePos = e.Y;
                    }
                    getControlWidth = Width;
                    getControlHeight = Height;
                    // Example: Location (100,50) and press at (5,20) give oldPoint (95,30). A
                    // release at the same pointer position maps back to (100,50).
                    oldPoint = new Point(Location.X - e.X, Location.Y - e.Y);

                    if (mouseMovePosPlace == 2)
                    {
                        WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32645));
                    }
                    else if (mouseMovePosPlace == 3 || mouseMovePosPlace == 4)
                    {
                        WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32646));
                    }
                    else
                    {
                        WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
                    }
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Finishes a drag. It applies the final width or height, clamps oldPoint so the moved form
        /// stays inside the allowed area, then moves the form for modes 3 and 4, and finally clears
        /// the origin.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!isTouchForm)
            {
                bMouseClickDown = false;
                if (bMouseMove == true && bMoveEnabled == true && mouseMovePos != 0)
                {

                    if (mouseMovePosPlace == 2)
                    {
                        this.Size = new Size(Width, getControlHeight + (e.Y - mouseMovePos));
                    }
                    if (mouseMovePosPlace == 1)
                    {
                        this.Size = new Size(getControlWidth + (e.X - mouseMovePos), Height);
                    }

                    // Keeps the top below the status strip. Example: offsetStatus 40, difference
                    // 0, oldPoint.Y 10, e.Y 20 gives 30 < 40, so oldPoint.Y becomes 20 and the
                    // form lands at Y 40.
                    if (oldPoint.Y + e.Y < offsetStatus + DisplayScreen.FullScreenDifYwithTop)
                    {
                        oldPoint.Y = offsetStatus + DisplayScreen.FullScreenDifYwithTop - e.Y;
                    }

                    if (oldPoint.X + e.X < offsetLeft + DisplayScreen.FullScreenDifXwithLeft)
                    {
                        oldPoint.X = offsetLeft + DisplayScreen.FullScreenDifXwithLeft - e.X;
                    }
                    // When the form would reach into the softkey strip, oldPoint is reset so the
                    // form's bottom sits at the client-rectangle height.
                    if (((DisplayScreen.ClientRectangle.Height - (oldPoint.Y + e.Y + (this.Height))) < offsetSoftkey))
                    {
                        oldPoint.Y = DisplayScreen.ClientRectangle.Height - e.Y - this.Height;
                    }
                    if (((DisplayScreen.FullScreenDifXwithLeft + DisplayScreen.ClientRectangle.Width - (oldPoint.X + e.X + Width)) < 0))
                    {
                        oldPoint.X = DisplayScreen.FullScreenDifXwithLeft + DisplayScreen.ClientRectangle.Width - e.X - this.Width;
                    }

                    if (mouseMovePosPlace == 3)
                    {
                        SetLocation = new Point(oldPoint.X + e.X, oldPoint.Y + e.Y);
                    }
                    if (mouseMovePosPlace == 4)
                    {
                        SetLocation = new Point(oldPoint.X + e.X, oldPoint.Y + e.Y);
                    }

                    mouseMovePos = 0;
                }

                // Runs on every release, drag or not, and pushes the form back below the top limit
                // and right of the left limit.
                if (Location.Y < offsetStatus + DisplayScreen.FullScreenDifYwithTop)
                {
                    SetLocation = new Point(Location.X, offsetStatus + DisplayScreen.FullScreenDifYwithTop);
                }
                if (Location.X < offsetLeft + DisplayScreen.FullScreenDifXwithLeft)
                {
                    SetLocation = new Point(offsetLeft + DisplayScreen.FullScreenDifXwithLeft, Location.Y);
                }
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// bCtrl is refreshed on every non-touch key press, before the bMoveEnabled check, because
        /// the mouse move zones read it.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!isTouchForm)
            {
                bCtrl = e.Control;
                if (bMoveEnabled == true)
                {
                    // Ctrl plus a digit places the form on a 3x3 grid laid out like the numeric
                    // keypad: 7 top-left through 3 bottom-right, with 5 or 0 centered. The top
                    // line comes from offsetStatus rather than the client top. Example: client
                    // width 800 and form width 300 centre the form at X 250.
                    if (!e.Shift && e.Control && !e.Alt)
                    {
                        int tempX = DisplayScreen.ClientRectangle.Left + DisplayScreen.FullScreenDifXwithLeft;
                        int tempY = offsetStatus + DisplayScreen.FullScreenDifYwithTop;
                        if (e.KeyCode == Keys.D7 || e.KeyCode == Keys.NumPad7)
                        {
                            SetLocation = new Point(tempX, tempY);
                        }
                        if (e.KeyCode == Keys.D8 || e.KeyCode == Keys.NumPad8)
                        {
                            SetLocation = new Point(tempX + ((DisplayScreen.ClientRectangle.Width - Width) / 2), tempY);
                        }
                        if (e.KeyCode == Keys.D9 || e.KeyCode == Keys.NumPad9)
                        {
                            SetLocation = new Point(tempX + DisplayScreen.ClientRectangle.Width - this.Width, tempY);
                        }
                        if (e.KeyCode == Keys.D4 || e.KeyCode == Keys.NumPad4)
                        {
                            SetLocation = new Point(tempX, tempY + ((DisplayScreen.ClientRectangle.Height - Height) / 2));
                        }
                        if (e.KeyCode == Keys.D5 || e.KeyCode == Keys.NumPad5 || e.KeyCode == Keys.D0 || e.KeyCode == Keys.NumPad0)
                        {
                            SetLocation = new Point(tempX + ((DisplayScreen.ClientRectangle.Width - Width) / 2), tempY + ((DisplayScreen.ClientRectangle.Height - Height) / 2));
                        }
                        if (e.KeyCode == Keys.D6 || e.KeyCode == Keys.NumPad6)
                        {
                            SetLocation = new Point(tempX + DisplayScreen.ClientRectangle.Width - Width, tempY + ((DisplayScreen.ClientRectangle.Height - Height) / 2));
                        }
                        if (e.KeyCode == Keys.D1 || e.KeyCode == Keys.NumPad1)
                        {
                            SetLocation = new Point(tempX, tempY + DisplayScreen.ClientRectangle.Height - this.Height);
                        }
                        if (e.KeyCode == Keys.D2 || e.KeyCode == Keys.NumPad2)
                        {
                            SetLocation = new Point(tempX + ((DisplayScreen.ClientRectangle.Width - Width) / 2), tempY + DisplayScreen.ClientRectangle.Height - this.Height);
                        }
                        if (e.KeyCode == Keys.D3 || e.KeyCode == Keys.NumPad3)
                        {
                            SetLocation = new Point(tempX + DisplayScreen.ClientRectangle.Width - this.Width, tempY + DisplayScreen.ClientRectangle.Height - this.Height);
                        }

                    }

                    // Alt+Enter alternates between maximize and restore, and flips the shared
                    // bKeyEnter state each time.
                    if (e.Alt && e.KeyCode == Keys.Return)
                    {
                        if (bKeyEnter == true)
                        {
                            MaximumFormSize();
                        }
                        else
                        {
                            OriginalFormSize();
                        }
                        bKeyEnter = !bKeyEnter;
                    }

                    // Alt+Home stretches the form to the full client width at its current Y, or
                    // restores it. The toggle flips even when bExamine is false and nothing else
                    // happens.
                    if (e.Alt && e.KeyCode == Keys.Home)
                    {
                        if (bExamine == true)
                        {
                            if (bKeyHome)
                            {
                                this.Bounds = new Rectangle(offsetLeft + DisplayScreen.FullScreenDifXwithLeft, Location.Y, DisplayScreen.ClientRectangle.Width, this.Height);
                            }
                            else
                            {
                                OriginalFormSize();
                            }
                        }
                        bKeyHome = !bKeyHome;
                    }


                    int keydirX = 0;
                    int keydirY = 0;

                    if (e.KeyCode == Keys.Up)
                    {
                        keydirY = -1;
                    }
                    if (e.KeyCode == Keys.Down)
                    {
                        keydirY = 1;
                    }
                    if (e.KeyCode == Keys.Left)
                    {
                        keydirX = -1;
                    }
                    if (e.KeyCode == Keys.Right)
                    {
                        keydirX = 1;
                    }

                    // Alt plus an arrow key moves the form by 1 pixel, or by 10 with Ctrl. Adding
                    // Shift resizes the form instead of moving it.
                    if (e.Alt == true)
                    {
                        if (keydirX != 0 || keydirY != 0)
                        {
                            if (e.Control)
                            {
                                keydirX = 10 * keydirX;
                                keydirY = 10 * keydirY;
                            }
                            if (e.Shift)
                            {
                                // Shrinking stops at the floors. Example: width 105 with
                                // Ctrl+Shift+Alt+Left gives a step of -10, and 95 < 100 sets the
                                // step to 0.
                                if (keydirX < 0 || keydirY < 0)
                                {
                                    if (keydirX < 0 && Width + keydirX < minWidth)
                                    {
                                        keydirX = 0;
                                    }
                                    if (keydirY < 0 && Height + keydirY < minHeight)
                                    {
                                        keydirY = 0;
                                    }
                                }

                                if (keydirX != 0 || keydirY != 0)
                                {
                                    // Growth may not pass the top of the softkey strip. Example:
                                    // display 480, strip 40, Y 100, height 335, step 10 gives 345
                                    // > 340, so the height snaps to 340. Width growth is not
                                    // limited here, but OnResize clamps it when bExamine is true.
                                    if (Height + keydirY <= displayHeight - offsetSoftkey - Location.Y)
                                    {
                                        Size = new Size(Width + keydirX, Height + keydirY);
                                    }
                                    else
                                    {
                                        if (keydirY > 0)
                                        {
                                            if (displayHeight - offsetSoftkey - Location.Y - Height > 0)
                                            {
                                                Size = new Size(Width + keydirX, displayHeight - offsetSoftkey - Location.Y);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Downward or purely horizontal moves that would pass the bottom
                                // limit snap Y to that limit. X is not bounded in this branch.
                                if (keydirY >= 0)
                                {
                                    if (Location.Y + keydirY <= (DisplayScreen.FullScreenDifYwithTop + DisplayScreen.ClientRectangle.Height - Height))
                                    {
                                        SetLocation = new Point(Location.X + keydirX, Location.Y + keydirY);
                                    }
                                    else
                                    {
                                        if (DisplayScreen.FullScreenDifYwithTop + DisplayScreen.ClientRectangle.Height - Height - Location.Y < keydirY)
                                        {
                                            SetLocation = new Point(Location.X + keydirX, DisplayScreen.FullScreenDifYwithTop + DisplayScreen.ClientRectangle.Height - Height);
                                        }
                                    }
                                }
                                else
                                {
                                    // Upward moves that would pass the status strip snap Y to its
                                    // lower edge.
                                    if (Location.Y + keydirY >= (DisplayScreen.FullScreenDifYwithTop + OffsetStatusHeight))
                                    {
                                        SetLocation = new Point(Location.X + keydirX, Location.Y + keydirY);
                                    }
                                    else
                                    {
                                        if (DisplayScreen.FullScreenDifYwithTop + OffsetStatusHeight - Location.Y > keydirY)
                                        {
                                            SetLocation = new Point(Location.X + keydirX, DisplayScreen.FullScreenDifYwithTop + OffsetStatusHeight);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Ctrl+PageDown (Keys.Next) selects the previous channel and Ctrl+PageUp (Keys.Prior) the
        /// next one. This works regardless of touch mode or bMoveEnabled.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.Control && !e.Alt && !e.Shift)
            {
                if (e.KeyCode == Keys.Next)
                {
                    ChannelMinus();
                }
                if (e.KeyCode == Keys.Prior)
                {
                    ChannelPlus();
                }
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Hooks a control added after load, and its descendants, into the form's key and mouse
        /// handling. The control's own key handlers depend on the current bNoTabControl value. A
        /// TabControl on a non-CE platform clears the flag while its children are walked, so they
        /// get no key handlers. Descendants of the listed control types are not walked, though the
        /// control itself is hooked.
        /// </summary>
        public void AddControlEventToForm(Control C)
        {
            if (this.bNoTabControl)
            {
                C.KeyDown += new KeyEventHandler(C_KeyDown);
                C.KeyUp += new KeyEventHandler(C_KeyUp);
            }
            if (Config.GetPlatformCE == false && C.GetType() == typeof(TabControl))
            {
                bNoTabControl = false;
            }

            if (!isTouchForm)
            {
                C.MouseMove += new MouseEventHandler(C_MouseMove);
                C.MouseDown += new MouseEventHandler(C_MouseDown);
                C.MouseUp += new MouseEventHandler(C_MouseUp);
            }

            if (C.GetType() != typeof(VELRETORListView) && C.GetType() != typeof(VELRETORViewer) && C.GetType() != typeof(VELRETORListViewSub) && C.GetType() != typeof(MultiListView) && C.GetType() != typeof(VELRETORPosControl) && C.GetType() != typeof(VELRETORSpindleControl) && C.GetType() != typeof(VELRETORTableControl) && C.GetType() != typeof(NumericUpDown))
            {
                this.SendEvents(C);
            }

            if (Config.GetPlatformCE == false && C.GetType() == typeof(TabControl))
            {
                bNoTabControl = true;
            }

            if (!isTouchForm)
            {
                SetControlColor(C);
            }
        }

        /// <summary>
        /// Mirrors AddControlEventToForm. Removing with a new delegate works because delegates with
        /// the same target and method compare equal. Colors set earlier are left as they are.
        /// </summary>
        public void RemoveControlEventToForm(Control C)
        {
            if (this.bNoTabControl)
            {
                C.KeyDown -= new KeyEventHandler(C_KeyDown);
                C.KeyUp -= new KeyEventHandler(C_KeyUp);
            }
            if (Config.GetPlatformCE == false && C.GetType() == typeof(TabControl))
            {
                bNoTabControl = false;
            }

            if (!isTouchForm)
            {
                C.MouseMove -= new MouseEventHandler(C_MouseMove);
                C.MouseDown -= new MouseEventHandler(C_MouseDown);
                C.MouseUp -= new MouseEventHandler(C_MouseUp);
            }

            if (C.GetType() != typeof(VELRETORListView) && C.GetType() != typeof(VELRETORViewer) && C.GetType() != typeof(VELRETORListViewSub) && C.GetType() != typeof(MultiListView) && C.GetType() != typeof(VELRETORPosControl) && C.GetType() != typeof(VELRETORSpindleControl) && C.GetType() != typeof(VELRETORTableControl) && C.GetType() != typeof(NumericUpDown))
            {
                this.SendEventsRemove(C);
            }

            if (Config.GetPlatformCE == false && C.GetType() == typeof(TabControl))
            {
                bNoTabControl = true;
            }
        }

        /// <summary>
        /// Recursive counterpart of SendEvents with identical walking rules, so it removes exactly
        /// what SendEvents added.
        /// </summary>
        private void SendEventsRemove(Control C)
        {
            foreach (Control aC in C.Controls)
            {
                if (this.bNoTabControl)
                {
                    aC.KeyDown -= new KeyEventHandler(C_KeyDown);
                    aC.KeyUp -= new KeyEventHandler(C_KeyUp);
                }
                if (Config.GetPlatformCE == false && aC.GetType() == typeof(TabControl))
                {
                    bNoTabControl = false;
                }

                if (!isTouchForm)
                {
                    aC.MouseMove -= new MouseEventHandler(C_MouseMove);
                    aC.MouseDown -= new MouseEventHandler(C_MouseDown);
                    aC.MouseUp -= new MouseEventHandler(C_MouseUp);
                }

                if (aC.GetType() != typeof(VELRETORListView) && aC.GetType() != typeof(VELRETORViewer) && aC.GetType() != typeof(VELRETORListViewSub) && aC.GetType() != typeof(MultiListView) && aC.GetType() != typeof(VELRETORPosControl) && aC.GetType() != typeof(VELRETORSpindleControl) && aC.GetType() != typeof(VELRETORTableControl) && aC.GetType() != typeof(NumericUpDown))
                {
                    this.SendEventsRemove(aC);
                }
                if (Config.GetPlatformCE == false && aC.GetType() == typeof(TabControl))
                {
                    bNoTabControl = true;
                }
            }
        }

        /// <summary>
        /// Walks children depth-first. A TabControl still gets its own key handlers, then clears
        /// the flag so nothing below it does, and the flag is restored after the recursion returns.
        /// Mouse handlers are attached everywhere on non-touch forms.
        /// </summary>
        private void SendEvents(Control C)
        {
            foreach (Control aC in C.Controls)
            {
                if (this.bNoTabControl)
                {
                    aC.KeyDown += new KeyEventHandler(C_KeyDown);
                    aC.KeyUp += new KeyEventHandler(C_KeyUp);
                }
                if (Config.GetPlatformCE == false && aC.GetType() == typeof(TabControl))
                {
                    bNoTabControl = false;
                }

                if (!isTouchForm)
                {
                    aC.MouseMove += new MouseEventHandler(C_MouseMove);
                    aC.MouseDown += new MouseEventHandler(C_MouseDown);
                    aC.MouseUp += new MouseEventHandler(C_MouseUp);
                }

                if (aC.GetType() != typeof(VELRETORListView) && aC.GetType() != typeof(VELRETORViewer) && aC.GetType() != typeof(VELRETORListViewSub) && aC.GetType() != typeof(MultiListView) && aC.GetType() != typeof(VELRETORPosControl) && aC.GetType() != typeof(VELRETORSpindleControl) && aC.GetType() != typeof(VELRETORTableControl) && aC.GetType() != typeof(NumericUpDown))
                {
                    this.SendEvents(aC);
                }
                if (Config.GetPlatformCE == false && aC.GetType() == typeof(TabControl))
                {
                    bNoTabControl = true;
                }
            }
        }

        /// <summary>
        /// Top-level controls always get key handlers here, whatever the flag says.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            foreach (Control C in this.Controls)
            {
                C.KeyDown += new KeyEventHandler(C_KeyDown);
                C.KeyUp += new KeyEventHandler(C_KeyUp);

                if (!isTouchForm)
                {
                    C.MouseMove += new MouseEventHandler(C_MouseMove);
                    C.MouseDown += new MouseEventHandler(C_MouseDown);
                    C.MouseUp += new MouseEventHandler(C_MouseUp);
                }

                if (C.GetType() != typeof(VELRETORListView) && C.GetType() != typeof(VELRETORViewer) && C.GetType() != typeof(VELRETORListViewSub) && C.GetType() != typeof(MultiListView) && C.GetType() != typeof(VELRETORPosControl) && C.GetType() != typeof(VELRETORSpindleControl) && C.GetType() != typeof(VELRETORTableControl) && C.GetType() != typeof(NumericUpDown))
                {
                    this.SendEvents(C);
                }
                if (Config.GetPlatformCE == false && C.GetType() == typeof(TabControl))
                {
                    bNoTabControl = true;
                }
            }
            // Leaves the flag true after loading, so later AddControlEventToForm calls start from
            // the default.
            if (bNoTabControl == false)
            {
                bNoTabControl = true;
            }

            if (!isTouchForm)
            {
                SetControlsColor();
            }

            base.OnLoad(e);

            // Read after base.OnLoad, so any move made by Load subscribers becomes the restore
            // position.
            oX = Location.X;
            oY = Location.Y;
        }

        #region Color Things

        /// <summary>
        /// Applies the active colors to the form and its controls
        /// </summary>
        public virtual void SetControlsColor()
        {
            // Colors every control tree on the form, then the form itself, from the active
            // VELRETORColors.
            if (isTouchForm)
                return;

            foreach (Control C in this.Controls)
            {
                SetControlColor(C);
            }

            this.BackColor = VELRETORColors.ActiveBackColor;
            this.ForeColor = VELRETORColors.ActiveTextColor;
        }

        #endregion


        /// <summary>
        /// Converts the child's coordinates into form coordinates by adding the Location of the
        /// control and of each container up to the top-level parent. Example: a click at (3,4) in a
        /// button at (10,20) inside a panel at (5,5) becomes (18,29). The click count is forced to
        /// 1 and the wheel delta to 0.
        /// </summary>
        void C_MouseUp(object sender, MouseEventArgs e)
        {
            if (bEventSend == true && !isTouchForm && !DisposedForm)
            {
                Control tempControl = (Control)sender;
                int xNeu = 0;
                int yNeu = 0;

                while (tempControl.Parent != null)
                {
                    xNeu = xNeu + tempControl.Location.X;
                    yNeu = yNeu + tempControl.Location.Y;
                    tempControl = tempControl.Parent;
                }
                eMouseNeu = new MouseEventArgs(e.Button, 1, e.X + xNeu, e.Y + yNeu, 0);

                // Calls the form's own override directly, so the drag logic and the form's MouseUp
                // subscribers both see the child's release.
                OnMouseUp(eMouseNeu);
            }
        }

        void C_MouseDown(object sender, MouseEventArgs e)
        {
            if (bEventSend == true && !isTouchForm)
            {
                Control tempControl = (Control)sender;
                int xNeu = 0;
                int yNeu = 0;

                while (tempControl.Parent != null)
                {
                    xNeu = xNeu + tempControl.Location.X;
                    yNeu = yNeu + tempControl.Location.Y;
                    tempControl = tempControl.Parent;
                }
                eMouseNeu = new MouseEventArgs(e.Button, 1, e.X + xNeu, e.Y + yNeu, 0);

                OnMouseDown(eMouseNeu);
            }
        }

        void C_MouseMove(object sender, MouseEventArgs e)
        {
            if (bEventSend == true && !isTouchForm)
            {
                Control tempControl = (Control)sender;
                int xNeu = 0;
                int yNeu = 0;

                while (tempControl.Parent != null)
                {
                    xNeu = xNeu + tempControl.Location.X;
                    yNeu = yNeu + tempControl.Location.Y;
                    tempControl = tempControl.Parent;
                }

                eMouseNeu = new MouseEventArgs(e.Button, 1, e.X + xNeu, e.Y + yNeu, 0);

                OnMouseMove(eMouseNeu);
            }
        }

        /// <summary>
        /// Goes through the overridable two-argument hook, so a subclass can see which control sent
        /// the key before the form's shortcuts run.
        /// </summary>
        void C_KeyDown(object sender, KeyEventArgs e)
        {
            if (bEventSend == true)
            {
                OnKeyDown(sender, e);
            }
        }

        void C_KeyUp(object sender, KeyEventArgs e)
        {
            // Key-up events carrying Keys.None are dropped before reaching the form.
            if (e.KeyCode != Keys.None)
            {
                if (bEventSend == true)
                {
                    OnKeyUp(sender, e);
                }
            }
        }

        /// <summary>
        /// By default this forwards to the form's own handler, so a key pressed in any hooked child
        /// triggers the move, size and channel shortcuts.
        /// </summary>
        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        #endregion

        /// <summary>
        /// During scaling, the current location is pushed below the top limit and right of the left
        /// limit when the proposed bounds cross them. The base scaling then runs unchanged.
        /// </summary>
        protected override Rectangle GetScaledBounds(Rectangle bounds, System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {

            if (!isTouchForm)
            {
                if (bounds.Top < offsetStatus + DisplayScreen.FullScreenDifYwithTop)
                {
                    SetLocation = new Point(Location.X, offsetStatus + DisplayScreen.FullScreenDifYwithTop);
                }
                if (bounds.Left < offsetLeft + DisplayScreen.FullScreenDifXwithLeft)
                {
                    SetLocation = new Point(offsetLeft + DisplayScreen.FullScreenDifXwithLeft, Location.Y);
                }
            }
            return base.GetScaledBounds(bounds, factor, specified);
        }

        /// <summary>
        /// Focus changes also clamp the location on non-touch forms.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (!isTouchForm)
            {
                LocationExamine();
            }

            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (!isTouchForm)
            {
                LocationExamine();
            }
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Every activation re-broadcasts the channel and starts a timer that was requested
        /// earlier. The first activation after opening also marks the form opened and fires
        /// EventFirstActivated.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            EventSetChIndexChangeFire();
            if (btimerEnabled == true && timer.Enabled == false)
            {
                timer.Enabled = true;
            }
            if (bOpened == false)
            {
                bOpened = true;
                EventFirstActivatedFire();
            }
            base.OnActivated(e);
        }

        /// <summary>
        /// Closing is a hide unless CloseReally is set or a DialogResult is present, so these
        /// unsubscriptions from the static VELRETORColors and VELRETOREventClass events run only on a real
        /// close. Without them the static events would keep every closed form alive and keep
        /// calling its handlers.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            bPaint = false;
            bOpened = false;
            if (timer != null)
            {
                timer.Tick -= new EventHandler(timer_Tick);
            }
            // The Tick handler is detached before the reference is dropped.
            timer = null;

            VELRETORColors.EventColorChanged -= new VELRETORColors.EventColorChangedDelegate(VELRETORColors_EventColorChanged);
            VELRETOREventClass.EventChAutoWinChange -= new EventHandler(VELRETOREventClass_EventChAutoWinChange);
            VELRETOREventClass.EventChModesForSBLChange -= new EventHandler(VELRETOREventClass_EventChModesForSBLChange);
            VELRETOREventClass.EventDragDrop -= new VELRETOREventClass.EventDragDropDelegate(VELRETOREventClass_EventDragDrop);
            base.OnClosed(e);
        }

        /// <summary>
        /// Order matters. The timer stops, and a DialogResult turns the close into a real close.
        /// The form is otherwise only hidden. Hide subscribers run, the menu goes back to the
        /// parent, and finally a non-real close is cancelled so the instance stays alive for reuse.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            bOpened = false;
            if (btimerEnabled)
            {
                timer.Enabled = false;
            }

            if (this.DialogResult != System.Windows.Forms.DialogResult.None)
            {
                bCloseReally = true;
            }

            if (!bCloseReally)
            {
                this.Hide();
            }
            HideFire(this, new System.EventArgs());
            try
            {
                if (skeyAllMenu != null)
                {
                    VELRETORFormBase parentForm = skeyAllMenu.ParentForm;
                    if (parentForm != null)
                    {
                        if (parentForm.DisposedForm == false && parentForm.GetCallClosed == false && parentForm.Visible == true && Config.RT_OK)
                        {
                            // The flag is cleared before firing, so the keyboard-hide broadcast
                            // goes out once even if both the parent form and the parent panel
                            // qualify.
                            if (SendShowKeyboard == true && bCloseReally)
                            {
                                SendShowKeyboard = false;
                                VELRETOREventClass.EventShowHideTextboxFire(null, false, true);
                            }
                            if (skeyAllMenu.ParentMenu != null)
                            {
                                parentForm.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            parentForm.ShowWindow();
                            parentForm.SetMenu();
                        }
                        else
                        {
                            if (softkeyForm != null)
                            {
                                softkeyForm.SetMenu();
                            }
                        }
                    }
                    VELRETORFormPanelBase parentPanel = skeyAllMenu.ParentPanel;
                    if (parentPanel != null)
                    {
                        if (parentPanel.DisposedForm == false && parentPanel.GetCallClosed == false && parentPanel.Visible == true && Config.RT_OK)
                        {
                            if (SendShowKeyboard && bCloseReally)
                            {
                                SendShowKeyboard = false;
                                VELRETOREventClass.EventShowHideTextboxFire(null, false, true);
                            }
                            if (skeyAllMenu.ParentMenu != null)
                            {
                                parentPanel.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            parentPanel.ShowWindow();
                            parentPanel.SetMenu();
                        }
                        else
                        {
                            if (softkeyForm != null)
                            {
                                softkeyForm.SetMenu();
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            if (!bCloseReally)
            {
                // Cancel is set before base.OnClosing raises Closing, so subscribers see a
                // cancelled close and could still change it.
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Marks the form painted. It also serves as a fallback for the first-open event when
        /// painting happens before activation.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bPaint = true;
            if (bOpened == false)
            {
                bOpened = true;
                EventFirstActivatedFire();
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Each Width or Height assignment below raises Resize again, so this method can run nested
        /// before the outer call finishes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (bExamine == true && !isTouchForm)
            {
                if (this.Height > DisplayScreen.ClientRectangle.Height)
                {
                    this.Height = DisplayScreen.ClientRectangle.Height;
                }
                if (this.Width > DisplayScreen.ClientRectangle.Width)
                {
                    this.Width = DisplayScreen.ClientRectangle.Width;
                }
            }

            // Restore bounds are saved per axis, only while that axis is smaller than the client
            // area, so maximizing does not overwrite them.
            if (!isTouchForm)
            {
                if (Width < DisplayScreen.ClientRectangle.Width)
                {
                    oX = Location.X;
                    oWidth = Width;
                }
                if (Height < DisplayScreen.ClientRectangle.Height)
                {
                    oY = Location.Y;
                    oHeight = Height;
                }

                if (bExamine == true)
                {
                    if (Width < minWidth)
                    {
                        Width = minWidth;
                    }
                    if (Height < minHeight)
                    {
                        Height = minHeight;
                    }

                    // When a main form exists, the height limit grows by its Top plus its
                    // non-client height. Example: display 480, strip 40, main form Top 0 with
                    // height 480 and client height 450 gives 30; at Y 100 the maximum height is
                    // 370.
                    int tempMinusForMDI = 0;
                    if (Config.MainForm != null)
                    {
                        tempMinusForMDI = Config.MainForm.Top + (Config.MainForm.Height - Config.MainForm.ClientSize.Height);
                    }
                    if (Height > displayHeight - offsetSoftkey + tempMinusForMDI - Location.Y)
                    {
                        Height = displayHeight - offsetSoftkey + tempMinusForMDI - Location.Y;
                    }
                }

                // Full size is counted with a 2-pixel tolerance on height.
                if ((this.Width >= DisplayScreen.ClientRectangle.Width && this.Height >= DisplayScreen.ClientRectangle.Height - 2))
                {
                    bFullSize = true;
                }
                else
                {
                    bFullSize = false;
                }

                LocationExamine();
            }
            else
            {
                if ((this.Width >= DisplayScreen.ClientRectangle.Width && this.Height >= DisplayScreen.ClientRectangle.Height - 2))
                {
                    bFullSize = true;
                }
                else
                {
                    bFullSize = false;
                }
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Toggles on the same tolerance and sets bKeyEnter so the next Alt+Enter does the
        /// opposite.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (bMoveEnabled && !isTouchForm)
            {
                if (this.Width >= DisplayScreen.ClientRectangle.Width - 2 && this.Height >= DisplayScreen.ClientRectangle.Height - 2)
                {

                    OriginalFormSize();

                    bKeyEnter = true;
                }
                else
                {
                    MaximumFormSize();

                    bKeyEnter = false;
                }
            }

            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Steps this form's channel first, then lets the base class handle the step.
        /// </summary>
        protected override void ChannelStep(bool step)
        {
            if (step)
            {
                ChannelPlus();
            }
            else
            {
                ChannelMinus();
            }
            base.ChannelStep(step);
        }

        /// <summary>
        /// Only multi-channel forms with a softkey form change channel. The softkey form is
        /// assigned first and its value is read back, so the form adopts whatever the softkey form
        /// holds after the assignment.
        /// </summary>
        private void ChannelPlus()
        {
            if (MultiChannel == true)
            {
                if (softkeyForm != null)
                {
                    softkeyForm.ChannelIndex = GetChannelNext(true);
                    ChannelIndex = softkeyForm.ChannelIndex;
                }
            }
        }

        private void ChannelMinus()
        {
            if (MultiChannel == true)
            {
                if (softkeyForm != null)
                {
                    softkeyForm.ChannelIndex = GetChannelNext(false);
                    ChannelIndex = softkeyForm.ChannelIndex;
                }
            }
        }

        /// <summary>
        /// With FormTypeDepend, searches in the given direction for a used channel whose type
        /// matches FormType, wrapping around once, and stays put if none is found. Example with 4
        /// channels and matches {1,3}: forward from 1 gives 3; forward from 3 wraps to 1; backward
        /// from 1 wraps to 3. Otherwise it returns ChannelIndex plus or minus one, with no
        /// wrap-around.
        /// </summary>
        private int GetChannelNext(bool forward)
        {
            if (FormTypeDepend == true)
            {
                int tempChannelIndex = ChannelIndex;
                if (forward == true)
                {
                    int ii = tempChannelIndex;
                    do
                    {
                        ii += 1;
                    } while (ii < Config.NumberOfChannels && (Params.Channel[ii].Type != FormType || Params.Channel[ii].Used == false));

                    if (ii >= Config.NumberOfChannels)
                    {
                        ii = -1;
                        do
                        {
                            ii += 1;
                        } while (ii < base.ChannelIndex && (Params.Channel[ii].Type != FormType || Params.Channel[ii].Used == false));
                        if (ii >= base.ChannelIndex)
                        {
                            tempChannelIndex = base.ChannelIndex;
                        }
                        else
                        {
                            tempChannelIndex = ii;
                        }
                    }
                    else
                    {
                        tempChannelIndex = ii;
                    }
                }
                else
                {
                    int ii = tempChannelIndex;
                    do
                    {
                        ii -= 1;
                    } while (ii >= 0 && (Params.Channel[ii].Type != FormType || Params.Channel[ii].Used == false));
                    if (ii < 0)
                    {
                        ii = Config.NumberOfChannels;
                        do
                        {
                            ii -= 1;
                        } while (ii > base.ChannelIndex && (Params.Channel[ii].Type != FormType || Params.Channel[ii].Used == false));

                        if (ii <= base.ChannelIndex)
                        {
                            tempChannelIndex = base.ChannelIndex;
                        }
                        else
                        {
                            tempChannelIndex = ii;
                        }
                    }
                    else
                    {
                        tempChannelIndex = ii;
                    }
                }

                return tempChannelIndex;
            }
            else
            {
                if (forward)
                {
                    return ChannelIndex + 1;
                }
                else
                {
                    return ChannelIndex - 1;
                }
            }
        }

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: DPI auto-scaling against a 96 DPI base and a default client size of
        /// 638x455.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Name = "VELRETORForm";
            this.ResumeLayout(false);
        }
    }


}
