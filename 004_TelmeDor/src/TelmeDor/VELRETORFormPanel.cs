/*
 * Implements a movable, resizable window panel that keeps itself inside a display area bounded by
 * status, softkey and side offsets, and that follows channel switching. Mouse and key events from
 * every wired child control are re-raised on the form with translated coordinates, so one set of
 * OnMouseDown, OnMouseMove, OnMouseUp and OnKeyDown handlers drives dragging, edge resizing,
 * snapping and keyboard nudging. The ChannelIndex setter, bChangeEn and originalCh work with two
 * static events to switch channels automatically and later return to the remembered channel.
 * Closing only hides the form unless CloseReally is set. The timer and the first-activation event
 * depend on the bOpened flag, which is set on activation, paint or load.
 */
#pragma warning disable 1591

using System;
using System.Windows.Forms;
using System.Drawing;

namespace TelmeDor
{
    /// <summary>
    /// Äbergeordnete Klasse des Formpanels für alle Panelformen
    /// Alle andere Formpanelformen sind von dieser Formpanel abgeleitet.
    /// Von dieser Klasse sind alle andere Formpanelformen abgeleitet.
    /// </summary>
    public class VELRETORFormPanel : VELRETORFormPanelBase
    {
        #region Deklaration
        /// <summary>
        /// Signature of EventLocationChangeByMove, which is raised by EventLocationChangeByMoveFire
        /// whenever SetLocation really changes the position.
        /// </summary>
        public delegate void EventLocationChangeByMoveDelegate(object sender, EventArgs e);
        /// <summary>
        /// True while ChannelIndex has been switched automatically to the keyboard-selected
        /// channel; while it is set, the ChannelIndex setter leaves originalCh untouched so the
        /// switch can be undone.
        /// </summary>
        private bool bChangeEn;
        /// <summary>
        /// Channel to return to when an automatic switch ends. The constructor captures it, and
        /// every ChannelIndex change made while bChangeEn is false updates it.
        /// </summary>
        private int originalCh;
        /// <summary>
        /// Gates the handling of EventChAutoWinChange; while false, that static event is ignored
        /// for this form and EventChModesForSBLChange is also skipped.
        /// </summary>
        private bool bEnChWinAuto;
        /// <summary>
        /// Set by OnPaint and cleared by HideWindow and OnClosed; read through Painted.
        /// </summary>
        private bool bPaint;
        /// <summary>
        /// A Windows Forms timer, so TimerTick handlers run on the UI thread. It stays disabled
        /// until the form is opened even if TimerEnabled was set earlier; OnClosed unhooks it and
        /// sets it to null.
        /// </summary>
        Timer timer = new Timer();
        /// <summary>
        /// One-shot switch for ClickFocus: setting EnableClickFocus to false skips only the next
        /// ClickFocus call, which then resets it to true.
        /// </summary>
        private bool bBackFocus = true;
        /// <summary>
        /// While false, key handlers are neither attached nor detached; it is cleared while a
        /// TabControl subtree is visited on non-CE platforms and set back to true afterwards.
        /// </summary>
        private bool bNoTabControl = true;
        /// <summary>
        /// Alt+Enter toggle: true means the next press maximizes, false means it restores;
        /// OnDoubleClick keeps it in step.
        /// </summary>
        private bool bKeyEnter = true;
        /// <summary>
        /// Alt+Home toggle: true means the next press stretches the form across the width between
        /// the side offsets, false means it restores.
        /// </summary>
        private bool bKeyHome = true;
        /// <summary>
        /// Recomputed on every OnResize; read through IsFullSize.
        /// </summary>
        private bool bFullSize;
        /// <summary>
        /// When false, mouse grabs, keyboard positioning and double-click maximizing leave the
        /// geometry alone.
        /// </summary>
        private bool bMoveEnabled = true;
        /// <summary>
        /// When false, events from wired child controls are no longer forwarded to the form's
        /// handlers.
        /// </summary>
        private bool bEventSend = true;
        /// <summary>
        /// When true, LocationExamine, CheckLocation and OnResize keep the form inside the offsets,
        /// Alt+Home stretches the width, and MaximumFormSize sets explicit bounds instead of
        /// WindowState.
        /// </summary>
        private bool bExamine = true;
        /// <summary>
        /// When true, channel stepping skips channels whose Type differs from FormType or that are
        /// not Used; when false it simply adds or subtracts one.
        /// </summary>
        public bool FormTypeDepend;
        /// <summary>
        /// Control-key state from the last OnKeyDown; OnMouseMove offers the left and top move
        /// zones only while it is true.
        /// </summary>
        private bool bCtrl;
        /// <summary>
        /// True between OnMouseDown and OnMouseUp.
        /// </summary>
        private bool bMouseClickDown;
        /// <summary>
        /// True while the pointer is in a resize or move zone found by OnMouseMove; OnMouseDown
        /// records an anchor only in that case.
        /// </summary>
        private bool bMouseMove;
        /// <summary>
        /// Requested timer state, kept apart from timer.Enabled because the timer itself runs only
        /// while the form is opened.
        /// </summary>
        private bool btimerEnabled;
        private bool bOpened;
        private bool bCloseReally;
        /// <summary>
        /// Grab anchor, where 0 means no grab. OnMouseDown stores e.X for zones 1 and 3 and e.Y for
        /// zones 2 and 4, and OnMouseUp resets it to 0. A press exactly at coordinate 0 therefore
        /// counts as no grab.
        /// </summary>
        private int mouseMovePos;
        /// <summary>
        /// Grab zone: 1 is the right edge (width), 2 the bottom edge (height), 3 the left edge with
        /// Ctrl and 4 the top edge with Ctrl (both move), 0 none.
        /// </summary>
        private int mouseMovePosPlace;
        /// <summary>
        /// Width and height at the moment of the press; resizing adds the pointer travel to these
        /// values, not to the current size.
        /// </summary>
        private int getControlWidth;
        private int getControlHeight;
        /// <summary>
        /// Form location minus the press point; adding a later pointer position gives a location
        /// that keeps the grabbed spot under the pointer.
        /// </summary>
        private Point oldPoint;
        /// <summary>
        /// Initial top reserve taken from the client rectangle; the constructor replaces it right
        /// away.
        /// </summary>
        int offsetStatus = DisplayScreen.ClientRectangle.Y;
        /// <summary>
        /// Initial bottom reserve, the screen height below the client rectangle; the constructor
        /// replaces it as well.
        /// </summary>
        int offsetSoftkey = DisplayScreen.ScreenSize.Y - DisplayScreen.ClientRectangle.Y - DisplayScreen.ClientRectangle.Height;
        int offsetLeft;
        int offsetRight;
        /// <summary>
        /// The display size is read once when the form is built and is not refreshed later.
        /// </summary>
        int displayHeight = DisplayScreen.ScreenSize.Height;
        int displayWidth = DisplayScreen.ScreenSize.Width;
        /// <summary>
        /// Lower size limits, enforced by OnResize when bExamine is set and by shrinking with
        /// Alt+Shift+arrow.
        /// </summary>
        int minWidth = 100;
        int minHeight = 30;
        /// <summary>
        /// Restore geometry for OriginalFormSize. OnLoad stores the location, and OnResize updates
        /// each axis only while the form is smaller than the client rectangle on that axis, so a
        /// maximized size never overwrites the values from before.
        /// </summary>
        protected int oWidth;
        protected int oHeight;
        protected int oX;
        protected int oY;
        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
        /// <summary>
        /// Last forwarded mouse arguments, built by C_MouseDown, C_MouseMove or C_MouseUp with
        /// coordinates translated to the form.
        /// </summary>
        MouseEventArgs eMouseNeu;

        #region Event
        /// <summary>
        /// Request to open another window, carrying a form class, a comment, a channel index, a
        /// view index and the parent panel.
        /// </summary>
        public delegate void EventNewWindowDelegate(FormClassEnum iFormClass, string iComment, int iChannelIndex, int iviewIndex, VELRETORFormPanelBase iparentForm);
        private EventNewWindowDelegate _eNewWindow;

        public delegate void EventToFirstListItemDelegate(VELRETORFormPanel formpanel);
        private EventToFirstListItemDelegate _eToFirstListItem;

        public delegate void EventFormPropertyChangeDelegate(VELRETORFormPanel formpanel);
        private EventFormPropertyChangeDelegate _eFormPropertyChange;

        public delegate void EventSetChIndexChangeDelegate(int iChIndex);
        private EventSetChIndexChangeDelegate _eSetChIndexChange;

        public delegate void EventFirstActivatedDelegate(Control sender);
        private EventFirstActivatedDelegate _eFirstActivated;

        private EventLocationChangeByMoveDelegate _eLocChange;

        public event EventNewWindowDelegate EventNewWindow
        {
            add { _eNewWindow += value; }
            remove { _eNewWindow -= value; }
        }
        /// <summary>
        /// Raises EventNewWindow with explicit arguments; nothing happens when no handler is
        /// attached.
        /// </summary>
        public void EventNewWindowFire(FormClassEnum iFormClass, string iComment, int iChannelIndex, int iviewIndex, VELRETORFormPanelBase iparentForm)
        {
            if (null != _eNewWindow) { _eNewWindow(iFormClass, iComment, iChannelIndex, iviewIndex, iparentForm); }
        }

        /// <summary>
        /// Shorthand that fills in this form's FormClass, Comment, ViewParam and ParentPanelForm
        /// and varies only the channel.
        /// </summary>
        protected void EventNewWindowFire(int iChannelIndex)
        {
            if (null != _eNewWindow) { _eNewWindow(this.FormClass, this.Comment, iChannelIndex, this.ViewParam, this.ParentPanelForm); }
        }

        /// <summary>
        /// Same as the one-argument overload, but the caller also supplies the comment.
        /// </summary>
        protected void EventNewWindowFire(int iChannelIndex, string iComment)
        {
            if (null != _eNewWindow) { _eNewWindow(this.FormClass, iComment, iChannelIndex, this.ViewParam, this.ParentPanelForm); }
        }

        /// <summary>
        /// Event wird nach dem Öffnen des Forms im NCK gefeuert, um sofort die erste Zeile im
        /// Listview auszuwählen.
        /// </summary>
        public event EventToFirstListItemDelegate EventToFirstListItem
        {
            add { _eToFirstListItem += value; }
            remove { _eToFirstListItem -= value; }
        }
        /// <summary>
        /// Event wird nach dem Öffnen des Forms im NCK gefeuert, um sofort die erste Zeile im
        /// Listview auszuwählen.
        /// </summary>
        public void EventToFirstListItemFire()
        {
            if (null != _eToFirstListItem) { _eToFirstListItem(this); }
        }

        /// <summary>
        /// Event tritt beim Offnen des Forms im NCK ein, um die  Änderung der Forms
        /// an den Wrapper zu übergeben.
        /// </summary>
        public event EventFormPropertyChangeDelegate EventFormPropertyChange
        {
            add { _eFormPropertyChange += value; }
            remove { _eFormPropertyChange -= value; }
        }
        private void EventFormPropertyChangeFire()
        {
            if (null != _eFormPropertyChange) { _eFormPropertyChange(this); }
        }

        /// <summary>
        /// Liefert den Event, wenn der Wert für den Kanalzeiger geändert wird.
        /// </summary>
        public event EventSetChIndexChangeDelegate EventSetChIndexChange
        {
            add { _eSetChIndexChange += value; }
            remove { _eSetChIndexChange -= value; }
        }

        /// <summary>
        /// Liefert den Event, wenn der Wert für den Kanalzeiger geändert wird.
        /// </summary>
        private void EventSetChIndexChangeFire()
        {
            // Passes the current ChannelIndex. OnActivated calls this on every activation, so
            // subscribers pick up this form's channel each time it becomes active.
            if (null != _eSetChIndexChange) { _eSetChIndexChange(ChannelIndex); }
        }
        private void EventSetChIndexChangeFire(int iChIndex)
        {
            if (null != _eSetChIndexChange) { _eSetChIndexChange(iChIndex); }
        }

        /// <summary>
        /// Liefert den Event, wenn der die Form zum ersten Male Activate wird.
        /// </summary>
        public event EventFirstActivatedDelegate EventFirstActivated
        {
            add { _eFirstActivated += value; }
            remove { _eFirstActivated -= value; }
        }

        /// <summary>
        /// Liefert den Event, wenn der die Form zum ersten Male Activate wird.
        /// </summary>
        private void EventFirstActivatedFire()
        {
            // Raised by OnActivated or OnPaint, whichever first finds bOpened false. HideWindow,
            // OnClosing and OnClosed clear bOpened, so it fires again after the form is reopened.
            if (null != _eFirstActivated) { _eFirstActivated(this); }
        }

        /// <summary>
        /// Liefert den Event, wenn der die Form mit der Maus bewegt wurde.
        /// </summary>
        public event EventLocationChangeByMoveDelegate EventLocationChangeByMove
        {
            add { _eLocChange += value; }
            remove { _eLocChange -= value; }
        }

        /// <summary>
        /// Liefert den Event, wenn der die Form mit der Maus bewegt wurde.
        /// </summary>
        public void EventLocationChangeByMoveFire()
        {
            // SetLocation calls this only after an actual position change, so clamps that leave
            // the position unchanged do not invoke the handlers.
            if (null != _eLocChange) { _eLocChange(this, new EventArgs()); }
        }

        #endregion

        /// <summary>
        /// Getter/Setter des Merkers, das der Kanalwechsel geschaltet ist.
        /// </summary>
        public bool EnableChWinAuto
        {
            get { return (bEnChWinAuto); }
            set { bEnChWinAuto = value; }
        }

        /// <summary>
        /// Setter für den Kanalzeiger.
        /// Der Parameter enthält die Kanalnummer, für die Werte aus dem NCK angezeigt
        /// werden soll. z.B. ist 0 der Wert für Kanal 1
        /// </summary>
        public override int ChannelIndex
        {
            get { return base.ChannelIndex; }
            set
            {
                // Only real changes are processed. A change that does not come from an automatic
                // switch (bChangeEn false) becomes the new return target. An automatic switch sets
                // bChangeEn first, so originalCh keeps the channel chosen before it.
                if (base.ChannelIndex != value)
                {
                    if (!bChangeEn)
                    {
                        originalCh = value;
                    }
                    base.ChannelIndex = value;
                }
            }
        }

        /// <summary>
        /// Bestimmt, ob der Flag FullSize gesetzt ist.
        /// </summary>
        public bool IsFullSize
        {
            get { return (this.bFullSize); }
        }

        /// <summary>
        /// Bestimmt, ob der Merker Paint gesetzt ist.
        /// </summary>
        public bool Painted
        {
            get { return (this.bPaint); }
        }

        /// <summary>
        /// Bestimmt den Merker bOpended.
        /// bOpened ist True, wenn die Form akitviert ist.
        /// </summary>
        public bool Opened
        {
            get { return (bOpened); }
        }

        /// <summary>
        /// Bestimmt den Merker bOpended und Visible.
        /// </summary>
        public bool OpenedAndVisible
        {
            // Uses a non-short-circuit & on two bools; the result is true only when the form is
            // both opened and visible.
            get { return (bOpened & this.Visible); }
        }

        /// <summary>
        /// Getter des Merkers bCloseReally.
        /// Der Merker bCloseReally ist True, wenn beim Closen von message_closing
        /// das Form geschlossen werden darf.
        /// </summary>
        public bool GetCloseReally
        {
            get { return bCloseReally; }
        }

        /// <summary>
        /// Setter/Getter Setzt den Merker, das alle Positionen am Display bearbeitet wird
        /// 
        /// Setter/Getter für XPLocationExamine.
        /// Setzt im Setter die Abstände zu Status- und Softkeybereich sowie
        /// zu den Seitenrändern.
        /// </summary>
        public bool XPLocationExamine
        {
            get { return bExamine; }
            set
            {
                // Recomputes all four offsets each time it is set, which overwrites values given
                // through the Offset properties. With a display height of 480 the status offset
                // becomes 480 / 12 = 40, and the softkey offset uses
                // VELRETORSoftKeyForm.DivideProHeight as its divisor. Turning the check off sets
                // all four offsets to -4.
                bExamine = value;
                if (bExamine)
                {
                    offsetStatus = displayHeight/12;
                    offsetSoftkey = displayHeight/VELRETORSoftKeyForm.DivideProHeight;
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
        /// Getter/Setter Auswertung des BackFocus.
        /// Falls during der Verarbeitung der Controls im Form
        /// durch action des Bedieners ein BackFocus entsteht,
        /// soll der Focus auf das Form zurrück gesetzt werden.
        /// Abgefangen wird die Situation, das im Form ein
        /// Messagebox beispielsweise eingebenden wird.
        /// </summary>
        public bool EnableClickFocus
        {
            get { return bBackFocus; }
            set { bBackFocus = value; }
        }
        /// <summary>
        /// Sendet manuell alle Tastennummern mit den Event "KeyEvent"
        /// </summary>
        public bool EventSendtoForm
        {
            get { return bEventSend; }
            set { bEventSend = value; }
        }
        /// <summary>
        /// Getter/Setter des Wertes bCloseReally.
        /// Mit dem Setter des Merkers bCloseReally wird eingestellt, das ein
        /// Form beim Closen wirklich geschlosssen wird, das Umschalten in den
        /// Min-Zustand muß außerhalb des Forms erfolgen.
        /// </summary>
        public bool CloseReally
        {
            get { return bCloseReally; }
            set { bCloseReally = value; }
        }

        /// <summary>
        /// Getter/Setter des Merkers bMoveEnabled.
        /// Mit dem Setter des Merkers bMoveEnabled wird eingestellt, das das Bewegen des
        /// Forms gesperrt wird.
        /// </summary>
        public bool MoveEnabled
        {
            get { return bMoveEnabled; }
            set { bMoveEnabled = value; }
        }

        /// <summary>
        /// gibt Getter/Setter des Merkers bMouseMove.
        /// Mit dem Setter des Merkers bMouseMove wird eingestellt, ob die Form in der
        /// Größe der innenliegenden Controls mit der Maus verändert werden kann.
        /// </summary>
        public bool GetFormResizesWithMouse
        {
            get { return bMouseMove; }
        }

        /// <summary>
        /// Getter/Setter des Merkers xTimer.Interval.
        /// Mit dem Setter des Merkers xTimer.Interval wird eingested, hier
        /// wird eingestellt, das das Timer-Ereignis eintritt.
        /// </summary>
        public int TimerInterval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }
        /// <summary>
        /// Getter/Setter des Merkers xTimer.Enabled.
        /// Mit dem Setter des Merkers xTimer.Enabled wird eingestellt, das das Timer
        /// einschaltet wird, in diesem Fall soll das Ereignis auch das eintreten.
        /// </summary>
        public bool TimerEnabled
        {
            get { return btimerEnabled; }
            set
            {
                // The requested state is always stored, but the timer is switched only while the
                // form is opened. OnActivated, OnLoad for EnableNoActiv forms, and
                // OnVisibleChanged start it later from btimerEnabled.
                btimerEnabled = value;
                if (bOpened)
                {
                    timer.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Event für eine Bearbeitung durch den Timer
        /// </summary> 
        public delegate void TimerEvent(Object sender, EventArgs e);
        private TimerEvent _t;

        public event TimerEvent TimerTick
        {
            add { _t += value; }
            remove { _t -= value; }
        }

        private void TimerFire(Object sender, System.EventArgs e)
        {
            // Ticks that arrive after the form is disposed are dropped.
            if ((_t != null) && (!DisposedForm))
            {
                _t(sender, e);
            }
        }
        /// <summary>
        /// Ist der ausgelöste Hide-Event
        /// </summary> 
        public delegate void HideEvent(Object sender, EventArgs e);
        private HideEvent _h;
        /// <summary>
        /// Subscribers receive the hiding form as sender and empty EventArgs.
        /// </summary>
        public event HideEvent HideEventTick
        {
            add { _h += value; }
            remove { _h -= value; }
        }

        private void HideFire(Object sender, System.EventArgs e)
        {
            // Raised by HideWindow and by OnClosing, also when the close is cancelled and the form
            // only hides.
            if ((_h != null))
            {
                _h(sender, e);
            }
        }


        #region Rechte Seite
        /// <summary>
        /// Zugriff/Einstellung auf Rechte Seite
        /// </summary>
        public int OffsetRightWidth
        {
            get { return offsetRight; }
            set { offsetRight = value; }
        }
        #endregion
        #region Linke Seite
        /// <summary>
        /// Zugriff/Einstellung auf Linke Seite
        /// </summary>
        public int OffsetLeftWidth
        {
            get { return offsetLeft; }
            set { offsetLeft = value; }
        }
        #endregion
        #region Oben
        /// <summary>
        /// The four offset properties store values without moving the form; the next
        /// LocationExamine, OnMouseUp or OnResize applies them, and setting XPLocationExamine
        /// overwrites all four.
        /// </summary>
        public int OffsetStatusHeight
        {
            get { return offsetStatus; }
            set { offsetStatus = value; }
        }
        #endregion
        #region Unten
        public int OffsetSoftkeyHeight
        {
            get { return offsetSoftkey; }
            set { offsetSoftkey = value; }
        }
        #endregion
        #region Methodendeklaration
        /// <summary>
        /// Order matters: InitializeComponent runs first, then originalCh takes the base channel as
        /// the return target before any automatic switch can happen. The four static subscriptions
        /// made here keep the form referenced by those static events until OnClosed removes them
        /// with matching delegates.
        /// </summary>
        public VELRETORFormPanel()
        {
            InitializeComponent();

            originalCh = ChannelIndex;

            this.Text = "VELRETORFormPanel";

            // Same offset computation as the XPLocationExamine setter; bExamine is true by
            // default, so the status offset becomes one twelfth of the display height.
            if (bExamine)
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

            // The timer starts disabled; OnActivated or OnLoad enables it if TimerEnabled was
            // requested.
            timer.Enabled = false;
            timer.Tick += new EventHandler(timer_Tick);
            VELRETORColors.EventColorChanged += new VELRETORColors.EventColorChangedDelegate(VELRETORColors_EventColorChanged);
            VELRETOREventClass.EventChAutoWinChange += new System.EventHandler(VELRETOREventClass_EventChAutoWinChange);
            VELRETOREventClass.EventChModesForSBLChange += new System.EventHandler(VELRETOREventClass_EventChModesForSBLChange);
            VELRETOREventClass.EventDragDrop += new VELRETOREventClass.EventDragDropDelegate(VELRETOREventClass_EventDragDrop);
            VELRETORColors_EventColorChanged();
            this.SetShowInTaskbar(false);
        }
        /// <summary>
        /// Hook for subclasses; the base implementation does nothing.
        /// </summary>
        protected virtual void OnDragDropPrivate(string[] filenames, int dropevent)
        {
        }
        private void VELRETOREventClass_EventDragDrop(string[] filenames, int dropevent)
        {
            // Drag-and-drop notifications arrive through a static event that every panel hears;
            // only a panel whose Activ is true passes them on.
            if (this.Activ)
            {
                OnDragDropPrivate(filenames, dropevent);
            }
        }
        private void VELRETORColors_EventColorChanged()
        {
        }

        /// <summary>
        /// Depth-first: children are coloured before their parent. Touch forms keep their colours.
        /// </summary>
        private void SetControlColor(Control BaseControl)
        {
            if (isTouchForm) { return; }
            foreach (Control C in BaseControl.Controls)
            {
                SetControlColor(C);
            }
            BaseControl.BackColor = VELRETORColors.ActiveBackColor;
            BaseControl.ForeColor = VELRETORColors.ActiveTextColor;
        }

        /// <summary>
        /// The sender carries a boolean, and Convert.ToBoolean yields false for null. The switch
        /// state is re-evaluated first; when the sender is true, ExamineChangeBack may then also
        /// return to the original channel.
        /// </summary>
        void VELRETOREventClass_EventChModesForSBLChange(object sender, EventArgs e)
        {
            if (this.EnableChWinAuto && MultiChannel)
            {
                ExamineChangeEn();
                if (System.Convert.ToBoolean(sender))
                {
                    ExamineChangeBack();
                }
            }
        }

        /// <summary>
        /// Global on/off of automatic switching. When it is on, the form tries to switch now. When
        /// it is off, bChangeEn is cleared before originalCh is restored, so the restore goes
        /// through the normal setter path.
        /// </summary>
        private void VELRETOREventClass_EventChAutoWinChange(object sender, EventArgs e)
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
        /// Checks the mode flag of the channel shown now. With four channels, the flag set,
        /// automatic switching enabled and KeyboardChSelNr 2, the form switches to channel 2,
        /// setting bChangeEn first so originalCh is kept. A selection of -1 or 4 is ignored. In
        /// every other case an active switch is undone.
        /// </summary>
        private void ExamineChangeEn()
        {
            if (Config.ChModesForSBL[ChannelIndex])
            {
                if (Config.EnabledWinChAuto)
                {
                    int n = Config.KeyboardChSelNr;

                    if ((n > -1) && (n < Config.NumberOfChannels))
                    {
                        bChangeEn = true;
                        ChannelIndex = n;
                    }
                }
                else
                {
                    if (bChangeEn)
                    {
                        bChangeEn = false;
                        ChannelIndex = originalCh;
                    }
                }
            }
            else
            {
                if (bChangeEn)
                {
                    bChangeEn = false;
                    ChannelIndex = originalCh;
                }
            }
        }

        /// <summary>
        /// Undoes an automatic switch only when the mode flag of the remembered channel is false.
        /// </summary>
        private void ExamineChangeBack()
        {
            if (bChangeEn)
            {
                if (!Config.ChModesForSBL[originalCh])
                {
                    bChangeEn = false;
                    ChannelIndex = originalCh;
                }
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            TimerFire(sender, e);
        }
        /// <summary>
        /// With bExamine the bounds are set explicitly from the left and status offsets with the
        /// client rectangle's size, so the reserved strips stay free; otherwise the window is
        /// maximized through WindowState.
        /// </summary>
        protected virtual void MaximumFormSize()
        {
            if (bExamine)
            {
                this.Bounds = new Rectangle(offsetLeft, offsetStatus, DisplayScreen.ClientRectangle.Width, DisplayScreen.ClientRectangle.Height);
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
            }
        }
        /// <summary>
        /// Returns to oX, oY, oWidth and oHeight as kept by OnLoad and OnResize.
        /// </summary>
        protected virtual void OriginalFormSize()
        {
            if (bExamine)
            {
                this.Bounds = new Rectangle(oX, oY, oWidth, oHeight);
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Prüft ob das Form sichtbar ist, wenn nicht Visible = True, dann prüfe
        /// die Größe und setzt bei Bedarf ansonsten wird Visible = True gesetzt,
        /// das umfaßt auch das Prüfung des Setters SetLocation;
        /// </summary>
        public virtual void LocationExamine()
        {
            // Clamps vertically first, between offsetStatus and displayHeight - offsetSoftkey -
            // Height; the top bound wins because the bottom is tested only when the top is fine.
            // The horizontal clamp then uses the updated location. Example: display height 480,
            // status 40, softkey 60, form height 200 gives a Y range from 40 to 220, so Y 300
            // becomes 220. Each correction goes through SetLocation and fires
            // EventLocationChangeByMove.
            if (bExamine)
            {
                if (this.Location.Y < offsetStatus)
                {
                    SetLocation = new Point(this.Location.X, offsetStatus);
                }
                else if (this.Location.Y > displayHeight - offsetSoftkey - this.Height)
                {
                    SetLocation = new Point(this.Location.X, displayHeight - offsetSoftkey - this.Height);
                }
                if (this.Location.X < offsetLeft)
                {
                    SetLocation = new Point(offsetLeft, this.Location.Y);
                }
                else if (this.Location.X > DisplayScreen.ClientRectangle.Width + offsetLeft - this.Width)
                {
                    SetLocation = new Point(DisplayScreen.ClientRectangle.Width + offsetLeft - this.Width, this.Location.Y);
                }
            }
        }

        /// <summary>
        /// Wenn Form auf der Active(NCU) steht, überprüfe die Location
        /// und korigiere ggf. wenn es außerhalb des Displays steht.
        /// </summary>
        public virtual void CheckLocation()
        {
            // Clamps to DisplayScreen.ClientRectangle rather than to the offsets. Lower bounds are
            // applied before upper bounds, so a form wider than the client area ends up left of
            // it: with client X 0 and width 800, a form 900 wide gets X -100. SetLocation is
            // called once and fires its event only if the point changed.
            if (!bExamine)
            {
                return;
            }
            if (isTouchForm)
            {
                return;
            }
            Point p = this.Location;
            if (p.X < DisplayScreen.ClientRectangle.X)
            {
                p.X = DisplayScreen.ClientRectangle.X;
            }
            if (p.Y < DisplayScreen.ClientRectangle.Y)
            {
                p.Y = DisplayScreen.ClientRectangle.Y;
            }
            if (p.X > DisplayScreen.ClientRectangle.X + DisplayScreen.ClientRectangle.Width - this.Width)
            {
                p.X = DisplayScreen.ClientRectangle.X + DisplayScreen.ClientRectangle.Width - this.Width;
            }
            if (p.Y > DisplayScreen.ClientRectangle.Y + DisplayScreen.ClientRectangle.Height - this.Height)
            {
                p.Y = DisplayScreen.ClientRectangle.Y + DisplayScreen.ClientRectangle.Height - this.Height;
            }
            SetLocation = p;
        }

        /// <summary>
        /// Setzt die Location des Form's aus den Parameter x, y.
        /// </summary>
        public virtual Point SetLocation
        {
            set
            {
                // Only a real change moves the form and raises EventLocationChangeByMove.
                if ((this.Location.X != value.X) || (this.Location.Y != value.Y))
                {
                    this.Location = value;
                    EventLocationChangeByMoveFire();
                }
            }
        }

        /// <summary>
        /// Setzt die Größe des Form's aus den Parameter Breite, Höhe.
        /// </summary>
        public virtual Size SetSize
        {
            set
            {
                // Assigns only on change and raises no event here, but OnResize still applies its
                // clamps.
                if ((this.Width != value.Width) || (this.Height != value.Height))
                {
                    this.Size = value;
                }
            }
        }

        /// <summary>
        /// Hands the softkey menu back once this panel hides. The parent form and the parent panel
        /// are checked separately. If one is not disposed, not closing, visible and Config.RT_OK
        /// holds, its active menu becomes this menu's parent menu and it is shown. Otherwise this
        /// panel's softkeyForm re-applies its menu. Exceptions are swallowed so hiding completes.
        /// </summary>
        protected virtual void SetParentMenu()
        {
            try
            {
                if (skeyAllMenu != null)
                {
                    VELRETORFormBase pF = skeyAllMenu.ParentForm;
                    if (pF != null)
                    {
                        if (!pF.DisposedForm && !pF.GetCallClosed && pF.Visible && Config.RT_OK)
                        {

                            if (skeyAllMenu.ParentMenu != null)
                            {
                                pF.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            pF.ShowWindow();
                            pF.SetMenu();
                        }
                        else
                        {
                            if (softkeyForm != null)
                            {
                                softkeyForm.SetMenu();
                            }
                        }
                    }

                    VELRETORFormPanelBase pP = skeyAllMenu.ParentPanel;
                    if (pP != null)
                    {
                        if (!pP.DisposedForm && !pP.GetCallClosed && pP.Visible && Config.RT_OK)
                        {

                            if (skeyAllMenu.ParentMenu != null)
                            {
                                pP.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            pP.ShowWindow();
                            pP.SetMenu();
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
        /// The base shows the window first; CheckLocation then pulls it into the client rectangle.
        /// </summary>
        public override void ShowWindow()
        {
            base.ShowWindow();
            CheckLocation();
        }

        /// <summary>
        /// Autorisiertes Verstecken vom Form
        /// Die Basistaste, über die das Form geöffnet wurde wird aktiviert.
        /// </summary>
        public override void HideWindow()
        {
            // Order: the paint flag is cleared, focus moves to the softkey control unless
            // EnableNoActiv is set, the base hides the form, bOpened is cleared so the next
            // activation fires EventFirstActivated again, HideEventTick is raised, and the parent
            // menu is restored last.
            bPaint = false;
            if (!EnableNoActiv)
            {
                if (softkeyForm != null)
                {
                    if (softkeyForm.softkey != null)
                    {
                        softkeyForm.softkey.Focus();
                    }
                }
            }

            base.HideWindow();
            bOpened = false;

            HideFire(this, new EventArgs());
            SetParentMenu();
        }


        /// <summary>
        /// Stellt den Backfocus auf VELRETORFormPanel
        /// speziell für Buttons, die bei "Klick" den Focus behalten
        /// Wird aufgerufen, wenn eine Messagebox im Form angezeigt wird.
        /// Falls ein Control des Form den Focus besitzt, wird der Focus 
        /// auf das Form gelegt.
        /// </summary>
        public override void ClickFocus()
        {
            // b stays true only while neither a direct child nor any of its descendants, checked
            // through GetFocusInControl, has focus; the first focused control ends the search with
            // b false. Only then does the form take focus itself. bBackFocus is reset to true in
            // every case.
            if (bBackFocus)
            {
                bool b = true;
                foreach (Control C in this.Controls)
                {
                    if (!b)
                    {
                        break;
                    }
                    b = !C.Focused;
                    if (!b)
                    {
                        break;
                    }
                    else
                    {
                        b = GetFocusInControl(C);
                    }
                }
                if (b) { this.Focus(); }
            }
            bBackFocus = true;
        }
        /// <summary>
        /// Prüft alle enthaltenen Controls ob ein untergeordnetes Ctrl 
        /// den Focus besitzt. 
        /// Falls ein Control den Focus besitz, wird eine true zurück gegeben.
        /// </summary>
        /// <returns>Wert ist true, falls ein Control aktive ist</returns>
        private bool GetFocusInControl(Control c)
        {
            // Returns false as soon as a focused descendant is found at any depth, and true
            // otherwise, including for a control without children.
            bool b = true;
            foreach (Control c1 in c.Controls)
            {
                if (!b)
                {
                    break;
                }
                b = !c1.Focused;
                if (!b)
                {
                    break;
                }
                else
                {
                    b = GetFocusInControl(c1);
                }
            }
            return b;
        }
        /// <summary>
        /// Eigendefinition für den MouseMove-Event.
        /// Im Panel werden alle notwendigen Aktionen und auch zusätzliche
        /// Controls damit ausgewertet.
        /// Wird für die Form click move (lo_MIN) verwendet.
        /// Enthält die Merker:
        /// - bCtrl, ob der Bediener die Ctrl-Taste betätigt hat
        /// - bMouseClickDown, ob ein MouseClick im Zusammenhang mit einem Move vorliegt.
        /// - bMouseMove, ob eine Auf- bzw. Abschwemmen der Form erfolgt.
        /// - mouseMovePos
        /// - mouseMovePosPlace, wo das Form sich befindet
        /// - getControlWidth, die beiden Properties zum Form sichern
        /// - getControlHeight
        /// - oldPoint, Speicher für die Feststellung der alten Position
        /// </summary>
        /// <param name="e">Mouse-Event-Parameter</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Each move first re-applies LocationExamine. Touch forms skip all drag handling but
            // still reach the base handler.
            if (!isTouchForm)
            {
                LocationExamine();
                if (bMoveEnabled)
                {
                    // Zone detection runs only while no button is held. bMouseClickDown is set in
                    // OnMouseDown and cleared in OnMouseUp, so the geometry of a pressed grab is
                    // applied by OnMouseUp.
                    if (!bMouseClickDown)
                    {
                        // Hit test within 10 pixels of an edge, in priority order: right edge,
                        // bottom edge, then the left and top edges only with Ctrl held. In a
                        // bottom-right corner the right edge wins. Outside every zone the default
                        // cursor returns and no grab is possible.
                        if (mouseMovePos == 0)
                        {
                            if (e.X > this.ClientSize.Width - 10)
                            {
                                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
                                mouseMovePosPlace = 1;
                                bMouseMove = true;
                            }
                            else if (e.Y > this.ClientSize.Height - 10)
                            {
                                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32645));
                                mouseMovePosPlace = 2;
                                bMouseMove = true;
                            }
                            else if ((e.X < 10) && bCtrl)
                            {
                                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(IntPtr.Zero, 32646));
                                mouseMovePosPlace = 3;
                                bMouseMove = true;
                            }
                            else if ((e.Y < 10) && bCtrl)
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
                        // Runs only when an anchor from OnMouseDown is still recorded, that is,
                        // when OnMouseUp has not reset mouseMovePos.
                        if (mouseMovePos != 0)
                        {
                            if (mouseMovePosPlace == 2)
                            {
                                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32645));
                            }
                            else if ((mouseMovePosPlace == 3) || (mouseMovePosPlace == 4))
                            {
                                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32646));
                            }
                            else
                            {
                                WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, WinCEAPI.IDC_SIZEWE));
                            }

                            // The new size is the size at press time plus the pointer travel:
                            // width 300, anchor X 295 and pointer X 320 give width 325.
                            if (mouseMovePosPlace == 2)
                            {
                                this.Size = new Size(this.Width, getControlHeight + e.Y - mouseMovePos);
                            }
                            if (mouseMovePosPlace == 1)
                            {
                                this.Size = new Size(getControlWidth + e.X - mouseMovePos, this.Height);
                            }
                            // Zones 3 and 4 move the form so the grabbed spot stays under the
                            // pointer.
                            if (mouseMovePosPlace > 2)
                            {
                                SetLocation = new Point(oldPoint.X + e.X, oldPoint.Y + e.Y);
                            }
                        }
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Eigendefinition für den MouseDown-Event.
        /// Im Panel werden alle notwendigen Aktionen und auch zusätzliche
        /// Controls damit ausgewertet.
        /// </summary>
        /// <param name="e">Mouse-Event-Parameter</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Records the grab only if OnMouseMove flagged a zone. The anchor is the horizontal
            // coordinate for zones 1 and 3 and the vertical one for zones 2 and 4. oldPoint
            // example: form at (100, 50) and press at (5, 8) give (95, 42), and a later pointer at
            // (25, 18) places the form at (120, 60).
            if (!isTouchForm)
            {
                bMouseClickDown = true;
                if (bMouseMove)
                {
                    mouseMovePos = e.X;
                    if ((mouseMovePosPlace == 2) || (mouseMovePosPlace == 4))
                    {
                        mouseMovePos = e.Y;
                    }
                    getControlWidth = this.Width;
                    getControlHeight = this.Height;
                    oldPoint = new Point(this.Location.X - e.X, this.Location.Y - e.Y);
                    if (mouseMovePosPlace == 2)
                    {
                        WinCEAPI.APISetCursor(WinCEAPI.APILoadCursor(0, 32645));
                    }
                    else if ((mouseMovePosPlace == 3) || (mouseMovePosPlace == 4))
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
        /// Eigendefinition für den MouseUp-Event.
        /// Im Panel werden alle notwendigen Aktionen und auch zusätzliche
        /// Controls damit ausgewertet.
        /// Verhindert, das die ein Teil der Window-Box unter dem Statusbereich
        /// bzw. über dem Softkeybereich angezeigt wird.
        /// </summary>
        /// <param name="e">Mouse-Event-Parameter</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Applies the final size or position of a grab and then clears the anchor.
            if (!isTouchForm)
            {
                bMouseClickDown = false;
                if (bMouseMove && bMoveEnabled)
                {
                    if (mouseMovePos != 0)
                    {
                        if (mouseMovePosPlace == 2)
                        {
                            this.Size = new Size(this.Width, getControlHeight + e.Y - mouseMovePos);
                        }
                        if (mouseMovePosPlace == 1)
                        {
                            this.Size = new Size(getControlWidth + e.X - mouseMovePos, this.Height);
                        }

                        // Before the move, oldPoint is adjusted so the target stays inside the
                        // reserves: top and left first, then bottom and right, which win when the
                        // form does not fit. Example: display 480, softkey 60, height 200, release
                        // Y 10, oldPoint.Y 300: 480 - (310 + 200) = -30 < 60, so oldPoint.Y
                        // becomes 480 - 60 - 10 - 200 = 210 and the form lands at Y 220.
                        if (oldPoint.Y + e.Y < offsetStatus)
                        {
                            oldPoint.Y = offsetStatus - e.Y;
                        }

                        if (oldPoint.X + e.X < offsetLeft)
                        {
                            oldPoint.X = offsetLeft - e.X;
                        }

                        if ((displayHeight - (oldPoint.Y + e.Y + this.Height)) < offsetSoftkey)
                        {
                            oldPoint.Y = displayHeight - offsetSoftkey - e.Y - this.Height;
                        }

                        if ((displayWidth - (oldPoint.X + e.X + this.Width)) < offsetRight)
                        {
                            oldPoint.X = displayWidth - offsetRight - e.X - this.Width;
                        }

                        if (mouseMovePosPlace == 3)
                        {
                            SetLocation = new Point(oldPoint.X + e.X, oldPoint.Y + e.Y);
                        }
                        if (mouseMovePosPlace == 4)
                        {
                            SetLocation = new Point(oldPoint.X + e.X, oldPoint.Y + e.Y);
                        }
                        // Zero ends the grab, and OnMouseMove returns to zone detection.
                        mouseMovePos = 0;
                    }
                }

                // Top and left limits are enforced on every release, whether or not a grab took
                // place.
                if (this.Location.Y < offsetStatus)
                {
                    SetLocation = new Point(this.Location.X, offsetStatus);
                }
                if (this.Location.X < offsetLeft)
                {
                    SetLocation = new Point(offsetLeft, this.Location.Y);
                }

            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Eigendefinition für den KeyDown-Event.
        /// Im Panel werden alle notwendigen Aktionen und auch zusätzliche
        /// Controls damit ausgewertet.
        /// </summary>
        /// <param name="e">Key-Event-Parameter</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // bCtrl is refreshed on each key press so OnMouseMove can offer the left and top move
            // zones.
            if (!isTouchForm)
            {
                bCtrl = e.Control;
                if (bMoveEnabled)
                {
                    // Ctrl plus a digit snaps the form like a numeric keypad: 7 8 9 along the top
                    // at offsetStatus, 4 5 6 across the middle, 1 2 3 at the bottom above the
                    // softkey reserve, and 0 acts like 5. The horizontal centre is (displayWidth -
                    // offsetRight - Width) / 2, so display 800 and form 400 give X 200. The
                    // vertical centre uses the whole display height, so 480 and 200 give Y 140.
                    if ((!e.Shift) && e.Control && (!e.Alt))
                    {
                        if ((e.KeyCode == Keys.D7) || (e.KeyCode == Keys.NumPad7))
                        {
                            this.SetLocation = new Point(offsetLeft, offsetStatus);
                        }
                        if ((e.KeyCode == Keys.D8) || (e.KeyCode == Keys.NumPad8))
                        {
                            this.SetLocation = new Point((displayWidth - offsetRight - this.Width) / 2, offsetStatus);
                        }
                        if ((e.KeyCode == Keys.D9) || (e.KeyCode == Keys.NumPad9))
                        {
                            this.SetLocation = new Point(displayWidth - offsetRight - this.Width, offsetStatus);
                        }

                        if ((e.KeyCode == Keys.D4) || (e.KeyCode == Keys.NumPad4))
                        {
                            this.SetLocation = new Point(offsetLeft, (displayHeight - this.Height) / 2);
                        }
                        if ((e.KeyCode == Keys.D5) || (e.KeyCode == Keys.NumPad5) ||
                            (e.KeyCode == Keys.D0) || (e.KeyCode == Keys.NumPad0))
                        {
                            this.SetLocation = new Point((displayWidth - offsetRight - this.Width) / 2, (displayHeight - this.Height) / 2);
                        }
                        if ((e.KeyCode == Keys.D6) || (e.KeyCode == Keys.NumPad6))
                        {
                            this.SetLocation = new Point(displayWidth - offsetRight - this.Width, (displayHeight - this.Height) / 2);
                        }

                        if ((e.KeyCode == Keys.D1) || (e.KeyCode == Keys.NumPad1))
                        {
                            this.SetLocation = new Point(offsetLeft, displayHeight - offsetSoftkey - this.Height);
                        }
                        if ((e.KeyCode == Keys.D2) || (e.KeyCode == Keys.NumPad2))
                        {
                            this.SetLocation = new Point((displayWidth - offsetRight - this.Width) / 2, displayHeight - offsetSoftkey - this.Height);
                        }
                        if ((e.KeyCode == Keys.D3) || (e.KeyCode == Keys.NumPad3))
                        {
                            this.SetLocation = new Point(displayWidth - offsetRight - this.Width, displayHeight - offsetSoftkey - this.Height);
                        }
                    }
                    // Alt+Enter alternates between maximize and restore, keyed on bKeyEnter.
                    if (e.Alt && (e.KeyCode == Keys.Return))
                    {
                        if (bKeyEnter)
                        {
                            MaximumFormSize();
                        }
                        else
                        {
                            OriginalFormSize();
                        }
                        this.bKeyEnter = !this.bKeyEnter;
                    }
                    // Alt+Home stretches the width to displayWidth minus both side offsets,
                    // keeping the current Y and height, or restores the form. The toggle flips
                    // even when bExamine is false and nothing changes.
                    if (e.Alt && (e.KeyCode == Keys.Home))
                    {
                        if (bExamine)
                        {
                            if (bKeyHome)
                            {
                                this.Bounds = new Rectangle(offsetLeft, this.Location.Y, displayWidth - offsetLeft - offsetRight, this.Height);
                            }
                            else
                            {
                                OriginalFormSize();
                            }
                        }
                        this.bKeyHome = !this.bKeyHome;
                    }

                    // Arrow keys with Alt nudge the form by one pixel, or by ten with Ctrl; with
                    // Shift they resize instead of move.
                    int stepX = 0, stepY = 0;

                    if (e.KeyCode == Keys.Up) { stepY = -1; }
                    if (e.KeyCode == Keys.Down) { stepY = 1; }
                    if (e.KeyCode == Keys.Left) { stepX = -1; }
                    if (e.KeyCode == Keys.Right) { stepX = 1; }

                    if (e.Alt)
                    {
                        if ((stepX != 0) || (stepY != 0))
                        {
                            if (e.Control)
                            {
                                stepX = 10 * stepX;
                                stepY = 10 * stepY;
                            }
                            if (e.Shift)
                            {
                                // Shrinking stops on an axis that would drop below minWidth or
                                // minHeight; that axis's step becomes 0.
                                if ((stepX < 0) || (stepY < 0))
                                {
                                    if ((stepX < 0) && ((this.Width + stepX) < minWidth))
                                    {
                                        stepX = 0;
                                    }
                                    if ((stepY < 0) && ((this.Height + stepY) < minHeight))
                                    {
                                        stepY = 0;
                                    }
                                }

                                if ((stepX != 0) || (stepY != 0))
                                {
                                    // Height may grow up to the bottom limit; if a full step would
                                    // pass it, the height becomes the remaining space. Example:
                                    // display 480, softkey 60, Y 100, height 318, step +10: 328
                                    // exceeds 320, so the height becomes 320. Width growth is not
                                    // limited here; OnResize caps it when bExamine is set.
                                    if (((this.Height + stepY) <= (displayHeight - offsetSoftkey - this.Location.Y)))
                                    {
                                        this.Size = new Size(this.Width + stepX, this.Height + stepY);
                                    }
                                    else
                                    {
                                        if (stepY > 0)
                                        {
                                            if (((displayHeight - offsetSoftkey - this.Location.Y - this.Height)) > 0)
                                            {
                                                this.Size = new Size(this.Width + stepX, (displayHeight - offsetSoftkey - this.Location.Y));
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Moving down or sideways takes the step if the form stays above
                                // displayHeight - offsetSoftkey - Height; otherwise the form snaps
                                // to that line. Sideways steps are not clamped here.
                                if (stepY >= 0)
                                {
                                    if ((this.Location.Y + stepY) <= (displayHeight - offsetSoftkey - this.Height))
                                    {
                                        this.SetLocation = new Point(this.Location.X + stepX, this.Location.Y + stepY);
                                    }
                                    else if (((displayHeight - offsetSoftkey - this.Height) - this.Location.Y) < stepY)
                                    {
                                        this.SetLocation = new Point(this.Location.X + stepX, (displayHeight - offsetSoftkey - this.Height));
                                    }
                                }
                                else
                                {
                                    // Moving up takes the step if Y stays at least
                                    // OffsetStatusHeight; otherwise the form snaps to it. Example:
                                    // status 40, Y 45, step -10: 35 is too high and 40 - 45 = -5 >
                                    // -10, so Y becomes 40.
                                    if ((this.Location.Y + stepY) >= OffsetStatusHeight)
                                    {
                                        this.SetLocation = new Point(this.Location.X + stepX, this.Location.Y + stepY);
                                    }
                                    else if ((OffsetStatusHeight - this.Location.Y) > stepY)
                                    {
                                        this.SetLocation = new Point(this.Location.X + stepX, OffsetStatusHeight);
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
        /// Eigendefinition für den KeyUp-Event.
        /// </summary>
        /// <param name="e">Key-Event-Parameter</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Acts on key release: Ctrl+PageDown (Keys.Next) steps to the previous channel and
            // Ctrl+PageUp (Keys.Prior) to the next.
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
        /// Verbindet die Tastatur- und Mausereignisse eines Controls mit dem Form.
        /// </summary>
        /// <param name="C"></param>
        public void AddControlEventToForm(Control C)
        {
            // Key handlers are attached only while bNoTabControl is true. On non-CE platforms a
            // TabControl clears the flag before its children are visited, so the TabControl itself
            // gets key handlers but its descendants do not; the flag is restored after the
            // recursion.
            if (bNoTabControl)
            {
                C.KeyDown += new KeyEventHandler(C_KeyDown);
                C.KeyUp += new KeyEventHandler(C_KeyUp);
            }
            if (!Config.GetPlatformCE)
            {
                if (C.GetType() == typeof(TabControl))
                {
                    bNoTabControl = false;
                }
            }
            if (!isTouchForm)
            {
                C.MouseMove += new MouseEventHandler(C_MouseMove);
                C.MouseDown += new MouseEventHandler(C_MouseDown);
                C.MouseUp += new MouseEventHandler(C_MouseUp);
            }

            SendEventsAddToForm(C);

            // The children of list views, viewers, position, spindle and table controls and
            // NumericUpDown are not wired; only the control itself is.
            if ((C.GetType() != typeof(VELRETORListView)) &&
                (C.GetType() != typeof(VELRETORViewer)) &&
                (C.GetType() != typeof(VELRETORListViewSub)) &&
                (C.GetType() != typeof(MultiListView)) &&
                (C.GetType() != typeof(VELRETORPosControl)) &&
                (C.GetType() != typeof(VELRETORSpindleControl)) &&
                (C.GetType() != typeof(VELRETORTableControl)) &&
                (C.GetType() != typeof(System.Windows.Forms.NumericUpDown)))
            {
                SendEvents(C);
            }

            if (!Config.GetPlatformCE)
            {
                if (C.GetType() == typeof(TabControl))
                {
                    bNoTabControl = true;
                }
            }

            if (!isTouchForm)
            {
                // Colours the newly wired control and its children with the active colours.
                SetControlColor(C);
            }
        }

        /// <summary>
        /// Trennt die Tastatur- und Mausereignisse eines Controls vom Form.
        /// </summary>
        /// <param name="C"></param>
        public void RemoveControlEventToForm(Control C)
        {
            // Mirrors AddControlEventToForm with the same TabControl handling, so the same
            // controls lose the handlers they received. Removing a newly created delegate works
            // because delegates compare equal by target and method. Colours are left as they are.
            if (bNoTabControl)
            {
                C.KeyDown -= new KeyEventHandler(C_KeyDown);
                C.KeyUp -= new KeyEventHandler(C_KeyUp);
            }
            if (!Config.GetPlatformCE)
            {
                if (C.GetType() == typeof(TabControl))
                {
                    bNoTabControl = false;
                }
            }
            if (!isTouchForm)
            {
                C.MouseMove -= new MouseEventHandler(C_MouseMove);
                C.MouseDown -= new MouseEventHandler(C_MouseDown);
                C.MouseUp -= new MouseEventHandler(C_MouseUp);
            }

            SendEventsRemoveFromForm(C);

            if ((C.GetType() != typeof(VELRETORListView)) &&
                (C.GetType() != typeof(VELRETORViewer)) &&
                (C.GetType() != typeof(VELRETORListViewSub)) &&
                (C.GetType() != typeof(MultiListView)) &&
                (C.GetType() != typeof(VELRETORPosControl)) &&
                (C.GetType() != typeof(VELRETORSpindleControl)) &&
                (C.GetType() != typeof(VELRETORTableControl)) &&
                (C.GetType() != typeof(System.Windows.Forms.NumericUpDown)))
            {
                SendEventsRemove(C);
            }
            if (!Config.GetPlatformCE)
            {
                if (C.GetType() == typeof(TabControl))
                {
                    bNoTabControl = true;
                }
            }
        }

        /// <summary>
        /// Recursive counterpart of SendEvents; its skip list matches, so it reaches the same
        /// controls that SendEvents reached.
        /// </summary>
        private void SendEventsRemove(Control C)
        {
            foreach (Control C1 in C.Controls)
            {
                if (bNoTabControl)
                {
                    C1.KeyDown -= new KeyEventHandler(C_KeyDown);
                    C1.KeyUp -= new KeyEventHandler(C_KeyUp);
                }
                if (!Config.GetPlatformCE)
                {
                    if (C1.GetType() == typeof(TabControl))
                    {
                        bNoTabControl = false;
                    }
                }
                if (!isTouchForm)
                {
                    C1.MouseMove -= new MouseEventHandler(C_MouseMove);
                    C1.MouseDown -= new MouseEventHandler(C_MouseDown);
                    C1.MouseUp -= new MouseEventHandler(C_MouseUp);
                }

                if ((C1.GetType() != typeof(VELRETORListView)) &&
                    (C1.GetType() != typeof(VELRETORViewer)) &&
                    (C1.GetType() != typeof(VELRETORListViewSub)) &&
                    (C1.GetType() != typeof(MultiListView)) &&
                    (C1.GetType() != typeof(VELRETORPosControl)) &&
                    (C1.GetType() != typeof(VELRETORSpindleControl)) &&
                    (C1.GetType() != typeof(VELRETORTableControl)) &&
                    (C1.GetType() != typeof(System.Windows.Forms.NumericUpDown)))
                {
                    SendEventsRemove(C1);
                }
                if (!Config.GetPlatformCE)
                {
                    if (C1.GetType() == typeof(TabControl))
                    {
                        bNoTabControl = true;
                    }
                }
            }
        }

        /// <summary>
        /// Prüft alle enthaltenen Controls ob sie vom Type Panel oder Groupbox  sind,
        /// falls ein solches Control gefunden wird, wird diese Methode ebenfalls 
        /// für dieses Controll aufgerufen. 
        /// Beim ersten Control, was nicht von diesem Type ist, werden  die Events 
        /// KeyDown, Click, DoubleClick und MouseDown  auf diese Methoden verbunden.
        /// Alle in dieser Methoden ausgelösten Events werden über diese Methoden 
        /// weitergeleitet.
        /// 
        /// Für die manuelle Weiterleitungsform werden hier die X- und Y-Werte
        /// addiert, so daß bei der Weiterleitung von MouseDown, MouseUip und
        /// MouseMove mit korrigierten Werte weitergeleitet wird.
        /// </summary>
        /// <param name="C">Parameter ist das jeweilige Control.</param>
        private void SendEvents(Control C)
        {
            // Walks all descendants depth-first and attaches key handlers (while bNoTabControl is
            // true) and mouse handlers to each; recursion stops below the excluded control types.
            // The flag is set back to true after any TabControl's subtree, including a nested one,
            // so controls visited afterwards get key handlers again.
            foreach (Control C1 in C.Controls)
            {
                if (bNoTabControl)
                {
                    C1.KeyDown += new KeyEventHandler(C_KeyDown);
                    C1.KeyUp += new KeyEventHandler(C_KeyUp);
                }
                if (!Config.GetPlatformCE)
                {
                    if (C1.GetType() == typeof(TabControl))
                    {
                        bNoTabControl = false;
                    }
                }
                if (!isTouchForm)
                {
                    C1.MouseMove += new MouseEventHandler(C_MouseMove);
                    C1.MouseDown += new MouseEventHandler(C_MouseDown);
                    C1.MouseUp += new MouseEventHandler(C_MouseUp);
                }

                if ((C1.GetType() != typeof(VELRETORListView)) &&
                    (C1.GetType() != typeof(VELRETORViewer)) &&
                    (C1.GetType() != typeof(VELRETORListViewSub)) &&
                    (C1.GetType() != typeof(MultiListView)) &&
                    (C1.GetType() != typeof(VELRETORPosControl)) &&
                    (C1.GetType() != typeof(VELRETORSpindleControl)) &&
                    (C1.GetType() != typeof(VELRETORTableControl)) &&
                    (C1.GetType() != typeof(System.Windows.Forms.NumericUpDown)))
                {
                    SendEvents(C1);
                }
                if (!Config.GetPlatformCE)
                {
                    if (C1.GetType() == typeof(TabControl))
                    {
                        bNoTabControl = true;
                    }
                }
            }
        }


        /// <summary>
        /// Wires every direct child and, through SendEvents, its descendants. Key handlers on the
        /// direct children are attached without consulting bNoTabControl, and a top-level
        /// TabControl does not clear the flag before its subtree is walked.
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

                if ((C.GetType() != typeof(VELRETORListView)) &&
                    (C.GetType() != typeof(VELRETORViewer)) &&
                    (C.GetType() != typeof(VELRETORListViewSub)) &&
                    (C.GetType() != typeof(MultiListView)) &&
                    (C.GetType() != typeof(VELRETORPosControl)) &&
                    (C.GetType() != typeof(VELRETORSpindleControl)) &&
                    (C.GetType() != typeof(VELRETORTableControl)) &&
                    (C.GetType() != typeof(System.Windows.Forms.NumericUpDown)))
                {
                    SendEvents(C);
                }
                if (!Config.GetPlatformCE)
                {
                    if (C.GetType() == typeof(TabControl))
                    {
                        bNoTabControl = true;
                    }
                }
            }

            // Leaves the flag true for later AddControlEventToForm calls.
            if (!bNoTabControl)
            {
                bNoTabControl = true;
            }

            if (!isTouchForm)
            {
                SetControlsColor();
            }
            base.OnLoad(e);
            // The load position becomes the first restore point for OriginalFormSize.
            oX = this.Location.X;
            oY = this.Location.Y;
            // Forms with EnableNoActiv count as opened from load onward and start a requested
            // timer here.
            if (EnableNoActiv)
            {
                bOpened = true;
                if (btimerEnabled && !timer.Enabled) { timer.Enabled = true; }
            }
        }

        /// <summary>
        /// Colours every control tree and then the form itself with the active colours; does
        /// nothing on touch forms.
        /// </summary>
        public virtual void SetControlsColor()
        {
            if (isTouchForm)
            {
                return;
            }
            foreach (Control C in this.Controls)
            {
                SetControlColor(C);
            }
            this.BackColor = VELRETORColors.ActiveBackColor;
            this.ForeColor = VELRETORColors.ActiveTextColor;
        }

        /// <summary>
        /// Translates the child's coordinates to the form by adding the Location of the sender and
        /// of each ancestor up to, but not including, the top-level control. Example: a button at
        /// (10, 20) inside a panel at (5, 5) turns a click at (3, 4) into (18, 29). The event is
        /// forwarded with one click and zero wheel delta, and is skipped once the form is disposed.
        /// </summary>
        private void C_MouseUp(object sender, MouseEventArgs e)
        {
            if (bEventSend && !isTouchForm && !DisposedForm)
            {
                Control C = (Control)sender;
                int iX = 0;
                int iY = 0;
                while (C.Parent != null)
                {
                    iX += C.Location.X;
                    iY += C.Location.Y;
                    C = C.Parent;
                }
                eMouseNeu = new MouseEventArgs(e.Button, 1, e.X + iX, e.Y + iY, 0);
                this.OnMouseUp(eMouseNeu);
            }
        }
        /// <summary>
        /// Same translation as in C_MouseUp, here feeding OnMouseDown so a press on a child can
        /// start a grab.
        /// </summary>
        private void C_MouseDown(object sender, MouseEventArgs e)
        {
            if (bEventSend && !isTouchForm)
            {
                Control C = (Control)sender;
                int iX = 0;
                int iY = 0;
                while (C.Parent != null)
                {
                    iX += C.Location.X;
                    iY += C.Location.Y;
                    C = C.Parent;
                }
                eMouseNeu = new MouseEventArgs(e.Button, 1, e.X + iX, e.Y + iY, 0);
                this.OnMouseDown(eMouseNeu);
            }
        }
        /// <summary>
        /// Same translation, feeding OnMouseMove so child controls also show the edge cursors and
        /// the zone detection.
        /// </summary>
        private void C_MouseMove(object sender, MouseEventArgs e)
        {
            if (bEventSend && !isTouchForm)
            {
                Control C = (Control)sender;
                int iX = 0;
                int iY = 0;
                while (C.Parent != null)
                {
                    iX += C.Location.X;
                    iY += C.Location.Y;
                    C = C.Parent;
                }
                eMouseNeu = new MouseEventArgs(e.Button, 1, e.X + iX, e.Y + iY, 0);
                this.OnMouseMove(eMouseNeu);
            }
        }
        private void C_Click(object sender, System.EventArgs e)
        {
        }
        private void C_DoubleClick(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Routes through the virtual two-argument OnKeyDown so subclasses can see which control
        /// sent the key.
        /// </summary>
        private void C_KeyDown(object sender, KeyEventArgs e)
        {
            if (bEventSend)
            {
                OnKeyDown(sender, e);
            }
        }
        private void C_KeyUp(object sender, KeyEventArgs e)
        {
            // Key releases reporting Keys.None are not forwarded.
            if ((e.KeyCode != Keys.None) && (bEventSend))
            {
                OnKeyUp(sender, e);
            }
        }

        /// <summary>
        /// By default forwards to the form's own OnKeyDown; an override can react per sender or
        /// stop the forwarding.
        /// </summary>
        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        /// <summary>
        /// Called during automatic scaling, which InitializeComponent sets to DPI mode. Before the
        /// base computes the scaled bounds, the form is moved below offsetStatus and right of
        /// offsetLeft if the incoming bounds lie outside them; this moves the form directly and
        /// fires the move event.
        /// </summary>
        protected override Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
        {
            if (!isTouchForm)
            {
                if (bounds.Top < offsetStatus)
                {
                    SetLocation = new Point(this.Location.X, offsetStatus);
                }
                if (bounds.Left < offsetLeft)
                {
                    SetLocation = new Point(offsetLeft, this.Location.Y);
                }
            }
            return base.GetScaledBounds(bounds, factor, specified);
        }


        /// <summary>
        /// Re-clamps the position whenever focus arrives.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (!isTouchForm)
            {
                LocationExamine();
            }
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Re-clamps the position whenever focus leaves.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (!isTouchForm)
            {
                LocationExamine();
            }
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Every activation republishes the channel and starts a requested timer; only the first
        /// activation since opening sets bOpened and raises EventFirstActivated.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            EventSetChIndexChangeFire();
            if (btimerEnabled && !timer.Enabled) { timer.Enabled = true; }
            if (!bOpened)
            {
                bOpened = true;
                EventFirstActivatedFire();
            }
            base.OnActivated(e);
        }


        /// <summary>
        /// Unhooks and drops the timer, and removes the four static subscriptions made in the
        /// constructor so those static events no longer reference this form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            bPaint = false;
            bOpened = false;
            if (timer != null)
            {
                timer.Tick -= new EventHandler(timer_Tick);
            }
            timer = null;
            VELRETORColors.EventColorChanged -= new VELRETORColors.EventColorChangedDelegate(VELRETORColors_EventColorChanged);
            VELRETOREventClass.EventChAutoWinChange -= new System.EventHandler(VELRETOREventClass_EventChAutoWinChange);
            VELRETOREventClass.EventChModesForSBLChange -= new System.EventHandler(VELRETOREventClass_EventChModesForSBLChange);
            VELRETOREventClass.EventDragDrop -= new VELRETOREventClass.EventDragDropDelegate(VELRETOREventClass_EventDragDrop);

            base.OnClosed(e);
        }

        /// <summary>
        /// The timer stops, focus moves to the softkey control unless EnableNoActiv is set, the
        /// form hides unless CloseReally is set, and HideEventTick fires.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            bOpened = false;
            if (btimerEnabled) { timer.Enabled = false; }
            if (!EnableNoActiv)
            {
                if (softkeyForm != null)
                {
                    if (softkeyForm.softkey != null)
                    {
                        softkeyForm.softkey.Focus();
                    }
                }
            }

            if (!bCloseReally)
            {
                this.Hide();
            }
            HideFire(this, new EventArgs());

            // Same parent-menu handover as in SetParentMenu, with exceptions swallowed.
            try
            {
                if (skeyAllMenu != null)
                {
                    VELRETORFormBase pF = skeyAllMenu.ParentForm;
                    if (pF != null)
                    {
                        if (!pF.DisposedForm && !pF.GetCallClosed && pF.Visible && Config.RT_OK)
                        {

                            if (skeyAllMenu.ParentMenu != null)
                            {
                                pF.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            pF.ShowWindow();
                            pF.SetMenu();
                        }
                        else
                        {
                            if (softkeyForm != null)
                            {
                                softkeyForm.SetMenu();
                            }
                        }
                    }

                    VELRETORFormPanelBase pP = skeyAllMenu.ParentPanel;
                    if (pP != null)
                    {
                        if (!pP.DisposedForm && !pP.GetCallClosed && pP.Visible && Config.RT_OK)
                        {

                            if (skeyAllMenu.ParentMenu != null)
                            {
                                pP.skeyAllMenu.ActiveMenu = skeyAllMenu.ParentMenu;
                            }
                            pP.ShowWindow();
                            pP.SetMenu();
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

            // EnableNoActiv forms are also made invisible explicitly.
            if (EnableNoActiv)
            {
                this.Visible = false;
            }
            // Without CloseReally the close is cancelled, so the object stays alive, hidden, for
            // reuse; base.OnClosing receives the cancelled event.
            if (!bCloseReally)
            {
                e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// For EnableNoActiv forms the requested timer runs only while the form is visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (EnableNoActiv)
            {
                if (btimerEnabled)
                {
                    timer.Enabled = this.Visible;
                }
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Painting also counts as opening, so EventFirstActivated fires on the first paint if no
        /// activation came before.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            bPaint = true;
            if (!bOpened)
            {
                bOpened = true;
                EventFirstActivatedFire();
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Assigning Width or Height here raises Resize again and re-enters this method; the second
        /// pass finds the values in range and leaves them.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (!isTouchForm)
            {
                if (bExamine)
                {
                    // First caps the size at the client rectangle, then records the restore
                    // geometry, then enforces the minimum size and the bottom limit.
                    if (this.Height > DisplayScreen.ClientRectangle.Height)
                    {
                        this.Height = DisplayScreen.ClientRectangle.Height;
                    }
                    if (this.Width > DisplayScreen.ClientRectangle.Width)
                    {
                        this.Width = DisplayScreen.ClientRectangle.Width;
                    }
                }

                // Restore values are recorded per axis, and only while the form is smaller than
                // the client area on that axis.
                if (this.Width < DisplayScreen.ClientRectangle.Width)
                {
                    oX = this.Location.X;
                    oWidth = this.Width;
                }
                if (this.Height < DisplayScreen.ClientRectangle.Height)
                {
                    oY = this.Location.Y;
                    oHeight = this.Height;
                }
                if (bExamine)
                {
                    if (this.Width < minWidth)
                    {
                        this.Width = minWidth;
                    }
                    if (this.Height < minHeight)
                    {
                        this.Height = minHeight;
                    }
                    // Cuts the height so the bottom edge stays above the softkey reserve: display
                    // 480, reserve 60 and Y 100 allow at most 320.
                    if (this.Height > (displayHeight - offsetSoftkey - this.Location.Y))
                    {
                        this.Height = displayHeight - offsetSoftkey - this.Location.Y;
                    }
                }
                // Full size means at least the client width and at most 2 pixels short of the
                // client height: with a client area of 800 x 440, a form of 800 x 438 counts and
                // 800 x 437 does not.
                if (this.Width >= DisplayScreen.ClientRectangle.Width)
                {
                    if (this.Height >= DisplayScreen.ClientRectangle.Height - 2)
                    {
                        bFullSize = true;
                    }
                    else
                    {
                        bFullSize = false;
                    }
                }
                else
                {
                    bFullSize = false;
                }

                LocationExamine();
            }
            else
            {
                // Touch forms skip the clamps and only update bFullSize with the same rule.
                if (this.Width >= DisplayScreen.ClientRectangle.Width)
                {
                    if (this.Height >= DisplayScreen.ClientRectangle.Height - 2)
                    {
                        bFullSize = true;
                    }
                    else
                    {
                        bFullSize = false;
                    }
                }
                else
                {
                    bFullSize = false;
                }
            }
            base.OnResize(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // A double-click restores a form that is within 2 pixels of the client size in both
            // directions and maximizes any other form. bKeyEnter is set to match, so the next
            // Alt+Enter does the opposite.
            if (bMoveEnabled && !isTouchForm)
            {
                if (this.Width >= DisplayScreen.ClientRectangle.Width - 2)
                {
                    if (this.Height >= DisplayScreen.ClientRectangle.Height - 2)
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
                else
                {
                    MaximumFormSize();
                    bKeyEnter = false;
                }
            }
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// true moves to the next channel and false to the previous one, before the base handler
        /// runs.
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
        /// Nur Bediener Aktive, diese Form wird auf Multiple-Kanale geprüft und bei
        /// Erkennung des Mulltikanals wird der CH+-Zeiger incremetiert. 
        /// </summary>
        private void ChannelPlus()
        {
            // Acts only on multi-channel forms that have a softkeyForm: the new index is set on
            // softkeyForm first and then read back from it, so this form takes whatever value
            // softkeyForm kept.
            if (MultiChannel)
            {
                if (softkeyForm != null)
                {
                    softkeyForm.ChannelIndex = GetChannelNext(true);
                    ChannelIndex = softkeyForm.ChannelIndex;
                }
            }
        }

        /// <summary>
        /// Nur Bediener Aktive, diese Form wird auf Multiple-Kanale geprüft und bei
        /// Erkennung des Mulltikanals wird der CH--Zeiger decremetiert. 
        /// </summary>
        private void ChannelMinus()
        {
            // Backward counterpart of ChannelPlus with the same order of setting softkeyForm first
            // and reading the index back.
            if (MultiChannel)
            {
                if (softkeyForm != null)
                {
                    softkeyForm.ChannelIndex = GetChannelNext(false);
                    ChannelIndex = softkeyForm.ChannelIndex;
                }
            }
        }

        /// <summary>
        /// With FormTypeDepend, searches for the next channel whose Type equals FormType and whose
        /// Used flag is set, wrapping around, and keeps the current channel if no other one
        /// matches. Example with four channels where channels 1 and 3 match: forward from 1 gives
        /// 3, forward from 3 wraps to 1, and backward from 1 wraps to 3.
        /// </summary>
        private int GetChannelNext(bool forward)
        {
            if (FormTypeDepend)
            {
                int j = ChannelIndex;
                if (forward)
                {
                    int i = j;
                    do
                    {
                        i++;
                    }
                    while ((i < Config.NumberOfChannels) && ((AlnoTo.Parameters.Params.Channel[i].Type != FormType) || (!AlnoTo.Parameters.Params.Channel[i].Used)));
                    if (i >= Config.NumberOfChannels)
                    {
                        i = -1;
                        do
                        {
                            i++;
                        }
                        while ((i < ChannelIndex) && ((AlnoTo.Parameters.Params.Channel[i].Type != FormType) || (!AlnoTo.Parameters.Params.Channel[i].Used)));
                        // The wrap search ran up to the starting channel without a match, so the
                        // index stays where it is.
                        if (i >= ChannelIndex)
                        {
                            j = ChannelIndex;
                        }
                        else
                        {
                            j = i;
                        }
                    }
                    else
                    {
                        j = i;
                    }
                }
                else
                {
                    int i = j;
                    do
                    {
                        i--;
                    }
                    while ((i >= 0) && ((AlnoTo.Parameters.Params.Channel[i].Type != FormType) || (!AlnoTo.Parameters.Params.Channel[i].Used)));
                    if (i < 0)
                    {
                        i = Config.NumberOfChannels;
                        do
                        {
                            i--;
                        }
                        while ((i > ChannelIndex) && ((AlnoTo.Parameters.Params.Channel[i].Type != FormType) || (!AlnoTo.Parameters.Params.Channel[i].Used)));
                        // The backward wrap search came down to the starting channel without a
                        // match, so the index stays where it is.
                        if (i <= ChannelIndex)
                        {
                            j = ChannelIndex;
                        }
                        else
                        {
                            j = i;
                        }
                    }
                    else
                    {
                        j = i;
                    }
                }
                return (j);
            }
            else
            {
                // Without FormTypeDepend the result is plain plus or minus one with no range check
                // here: stepping backward from channel 0 gives -1.
                if (forward)
                {
                    return (ChannelIndex + 1);
                }
                else
                {
                    return (ChannelIndex - 1);
                }
            }
        }

        /// <summary>
        /// Zerstören der Klasse
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: managed components are released only when called with
            // disposing true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Vom Designer erzeugt

        /// <summary>
        /// Designer setup: creates the components container and selects DPI-based automatic
        /// scaling, which routes scaling through GetScaledBounds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        #endregion
    }
}
