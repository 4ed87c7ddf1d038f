/*
 * Base form that tracks its own lifecycle through flags for constructing, loaded, closed, disposed
 * and active, and builds its title from a caption plus a one-based channel number when it is
 * multi-channel. On the Windows CE 7 platform the constructor adds the no-activate extended window
 * style. OnLoad removes that style again unless EnableNoActiv is set, and OnHandleCreated puts it
 * back whenever a window handle is created while the style is wanted. The constructor subscribes
 * to two static VELRETOREventClass events and OnClosed unsubscribes them; the Disposed handler
 * drops references to the softkey menu, menus and parents. An indexed list of strings holds
 * per-form properties for saved windows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.Win32;

using AlnoTo;
using AlnoTo.Parameters;
using System.ComponentModel;

namespace TelmeDor
{
    public class VELRETORFormBase : Form
    {
        /// <summary>
        /// Set whenever this class adds WS_EX_NOACTIVATE. ActivateEnable only strips the style
        /// while this is true, and OnHandleCreated reapplies the style while it is true.
        /// </summary>
        private bool IsActivateDisableCall = false;

        public readonly bool IsForm = true;
        /// <summary>
        /// True only while the constructor runs. OnActivated and OnDeactivate return early while it
        /// is set, so no keyboard, focus or help events fire during construction.
        /// </summary>
        private bool bInitStart = true;
        public bool GetInitializeRunning { get { return bInitStart; } }
        public bool ServiceWindow;
        public bool SendShowKeyboard = true;
        protected bool SendShowKeyboardVisible = false;
        /// <summary>
        /// Position to restore, where (-1,-1) means none. ShowWindow stores the current Location
        /// here, and OnHandleCreated moves a newly created window back to it.
        /// </summary>
        protected Point pLocation = new Point(-1, -1);

        protected bool isTouchForm = false;

        /// <summary>
        /// Refreshed from the channel parameters when ChannelIndex changes and again in OnLoad, but
        /// only for an index inside 0..Config.NumberOfChannels-1.
        /// </summary>
        private Params.FormTypeEnum formType = Params.FormTypeEnum.Operation;

        private bool bActiv = false;
        private bool bNoActiv = false;
        private int index = 0;
        private int channelIndex = 0;
        private bool bDisposed = false;
        public bool GetCallClosed { get { return bCallClosed; } }

        public VELRETORSoftKeyForm softkeyForm = null;
        public SoftkeyMenu skeyAllMenu = null;

        private FormClassEnum formClass = FormClassEnum.None;
        private string comment = "";

        private string caption = "";
        protected bool AutoDrawCaption = true;

        private VELRETORFormBase fatherForm = null;
        private VELRETORFormPanelBase parentPanel = null;

        protected bool SetMultiChannel = true;
        private bool bMultiChannel = false;

        /// <summary>
        /// Created lazily by SetFormProperties or SetFormPropertiesClear. While it is null,
        /// GetFormPropCount reports -1 instead of 0.
        /// </summary>
        private List<string> FormProperties = null;

        protected Rectangle DefaultLocSize = new Rectangle();

        private bool bSavedWindows = false;

        /// <summary>
        /// True from OnLoad until the form is closed or its handle is created or destroyed.
        /// EnabledTopMost applies TopMost immediately only while this is true.
        /// </summary>
        private bool bAfterLoad = false;

        /// <summary>
        /// Requested TopMost value. bSetTop records that a request was made at all, so OnLoad only
        /// overrides TopMost when one exists.
        /// </summary>
        private bool bTopMost = false;
        private bool bSetTop = false;

        private bool bCallClosed = false;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ContextMenu mainMenuVELRETOR;
        public System.Windows.Forms.ContextMenu mainMenuOperation;

        public bool GetAfterLoad()
        {
            return bAfterLoad;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Rectangle SavedBounds
        {
            get
            {
                if (FormBorderStyle == FormBorderStyle.None)
                    return Bounds;
                return new Rectangle(Left, Top, Width, ClientSize.Height);
            }
            set
            {
                if (FormBorderStyle == FormBorderStyle.None)
                    Bounds = value;
                else
                    Bounds = new Rectangle(
                    value.X, value.Y, value.Width, value.Height + (Height - ClientSize.Height));
            }
        }

        public virtual string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }


        
        public virtual string Caption
        {

            get
            {
                return caption;
            }
            set
            {
                // The caption is redrawn only when the text really changes and AutoDrawCaption is
                // set.
                if (caption != value)
                {
                    caption = value;
                    if (AutoDrawCaption)
                        DrawCaption();
                }
            }
        }

        public virtual FormClassEnum FormClass
        {
            get
            {
                return formClass;
            }
            set
            {
                formClass = value;
            }
        }
        public int GetViewParam { get { return ViewParam; } }

        protected int ViewParam = 0;

        public virtual int ChannelIndex
        {
            get
            {
                return channelIndex;
            }
            set
            {
                // The caption is redrawn for any new index. FormType changes only when the index
                // is a valid channel, so an out-of-range index keeps the previous type.
                if (channelIndex != value)
                {
                    channelIndex = value;
                    if (AutoDrawCaption)
                        DrawCaption();

                    if (channelIndex >= 0 && channelIndex < Config.NumberOfChannels)
                        formType = AlnoTo.Parameters.Params.Channel[channelIndex].Type;
                }
            }
        }

        public delegate void EventNewUrlToWebBrowserDelegate(Control form, string filename, string url);

        private EventNewUrlToWebBrowserDelegate _eNewUrlToWebBrowser;

        public event EventNewUrlToWebBrowserDelegate EventNewUrlToWebBrowser
        {
            add { _eNewUrlToWebBrowser += value; }
            remove { _eNewUrlToWebBrowser -= value; }
        }


        /// <summary>
        /// The form itself is passed as the control argument. Without subscribers this does
        /// nothing.
        /// </summary>
        public void EventNewUrlToWebBrowserFire(string filename, string url)
        {
            if (_eNewUrlToWebBrowser != null)
                _eNewUrlToWebBrowser(this, filename, url);       
        }


        /// <summary>
        /// Write-only. Before load the value is only stored and OnLoad applies it; after load it is
        /// applied at once.
        /// </summary>
        public bool EnabledTopMost { set { bTopMost = value; bSetTop = true; if(bAfterLoad) TopMost = bTopMost; } }

        public bool EnableNoActiv
        {
            get
            {
                return bNoActiv;
            }
            set
            {
                bNoActiv = value;
                // Turning the flag off does not remove the style here. It only stops
                // ActivateEnable from clearing it and lets OnActivated send the got-focus
                // notification. Reading Handle creates the window handle if it does not exist yet.
                if (bNoActiv)
                {
                    IsActivateDisableCall = true;
                    IntPtr hwnd = this.Handle;
                    uint wlong = WinCEAPI.APIGetWindowLong(hwnd, WinCEAPI.GWL_EXSTYLE);
                    wlong |= WinCEAPI.WS_EX_NOACTIVATE;
                    WinCEAPI.APISetWindowLong(hwnd, WinCEAPI.GWL_EXSTYLE, wlong);
                }
            }
        }

        public bool Activ
        {
            get
            {
                return bActiv;
            }
        }

        public AlnoTo.Parameters.Params.FormTypeEnum FormType
        {
            get
            {
                return formType;
            }
        }

        public bool DisposedForm
        {
            get
            {
                return bDisposed;
            }
        }

        public bool MultiChannel
        {
            get
            {
                return bMultiChannel;
            }
            set
            {
                if (bMultiChannel != value)
                {
                    bMultiChannel = value;
                    DrawCaption();
                }
            }
        }

        public virtual int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        /// <summary>
        /// Builds the title as caption, a space, the channel word and channelIndex + 1. For
        /// example, caption "Program" with channelIndex 0 becomes "Program " + FormChannel + "1".
        /// MultiChannel calls this without checking AutoDrawCaption, so the check is made here
        /// before Text is written.
        /// </summary>
        private void DrawCaption()
        {
            string DrawingCaption = caption;
            if (bMultiChannel)
            {
                DrawingCaption += " ";
                DrawingCaption += ResourceDirectory.FormChannel;
                DrawingCaption += (channelIndex + 1).ToString();

            }
            if (AutoDrawCaption)
                Text = DrawingCaption;
        }

        public string GetTextChannel
        {
            get
            {
                return ResourceDirectory.FormChannel;
            }

        }

        public VELRETORFormBase FatherForm
        {
            get
            {
                return fatherForm;
            }
            set
            {
                fatherForm = value;
                // Copying the father's MultiChannel value can redraw the caption through the
                // MultiChannel setter. A subclass that clears SetMultiChannel keeps its own
                // setting.
                if (fatherForm != null && SetMultiChannel)
                    MultiChannel = fatherForm.MultiChannel;
            }
        }

        public VELRETORFormPanelBase ParentPanel
        {
            get
            {
                return parentPanel;
            }
            set
            {
                parentPanel = value;
                // Same inheritance of MultiChannel as FatherForm, but taken from the panel.
                if (parentPanel != null && SetMultiChannel)
                    MultiChannel = parentPanel.MultiChannel;
            }
        }

        public VELRETORFormPanelBase GetThisPanel
        {
            get
            {
                return null;
            }

        }

        public VELRETORFormBase GetThisForm
        {
            get
            {
                return this;
            }

        }

        #region Virtual void

        public virtual void ClickFocus()
        {
        }

        public virtual bool SetViewState(int viewIndex)
        {
            // Passes this form's class, ViewParam and comment to the softkey form only while this
            // form is active. The base version always returns false.
            if (softkeyForm != null && Activ == true)
                softkeyForm.SetActiveWindows(formClass, ViewParam, comment);
            return false;
        }

        public virtual bool SetJumpState(int jumpIndex)
        {
            return false;
        }

        public virtual void ShowWindow()
        {
            // The location is stored before Show so that, if showing creates a new handle,
            // OnHandleCreated restores this position.
            pLocation = Location;
            Show();

            Activate();

        }
        public virtual void HideWindow()
        {
            Hide();
        }

        public virtual void SetMenu()
        {

        }

        public virtual void SetFocusControlToForm()
        {
            Focus();
        }

        #endregion

        protected string HelpId = "";

        public VELRETORFormBase()
        {
            bInitStart = true;
            bDisposed = false;
            bAfterLoad = false;

            // Runs before InitializeComponent. On CE7 it reads Handle, which creates the window
            // early, and it sets IsActivateDisableCall so later handle creations keep the style.
            ActivateDisable();

            InitializeComponent();

            skeyAllMenu = new SoftkeyMenu();
            skeyAllMenu.ButtonBackColor = VELRETORColors.MenuBackColor;
            skeyAllMenu.ButtonBorderColor = VELRETORColors.MenuBorderColor;
            skeyAllMenu.ButtonForeColor = VELRETORColors.MenuTextColor;
            skeyAllMenu.ButtonSelectedColor = VELRETORColors.MenuSelectColor;
            skeyAllMenu.ButtonBackColorF12 = VELRETORColors.MenuF12BackColor;
            skeyAllMenu.ButtonBorderColorF12 = VELRETORColors.MenuF12BorderColor;
            skeyAllMenu.ButtonForeColorF12 = VELRETORColors.MenuF12ForeColor;
            skeyAllMenu.ButtonSelectedColorF12 = VELRETORColors.MenuF12SelColor;
            skeyAllMenu.ButtonSelectedBackColorF12 = VELRETORColors.MenuF12SelBackColor;

            // The two context menus only exist after InitializeComponent, so the softkey menu must
            // be wired after it. mainMenuVELRETOR serves as both the menu value and the active
            // menu.
            skeyAllMenu.MenuValue = mainMenuVELRETOR;
            skeyAllMenu.ActiveMenu = mainMenuVELRETOR;
            skeyAllMenu.MenuValueF12 = mainMenuOperation;
            skeyAllMenu.ThisForm = this;
            skeyAllMenu.ThisPanel = null;

            // Static event subscriptions keep this form reachable from VELRETOREventClass until
            // OnClosed removes them.
            VELRETOREventClass.EventChStepChange += new EventHandler(VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified += new EventHandler(VELRETOREventClass_EventUserWinVisibleModified);

            // Cleared only after every setup step, so activation handlers stay muted for the whole
            // construction.
            bInitStart = false;

            Disposed += new EventHandler(VELRETORFormBase_Disposed);
        }


        protected void ActivateDisable()
        {
            // On other platforms nothing is changed and IsActivateDisableCall stays false, so
            // ActivateEnable also does nothing.
            if (Config.GetPlatformCE7)
            {

                IsActivateDisableCall = true;

                uint wlong = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE);
                wlong |= WinCEAPI.WS_EX_NOACTIVATE;
                WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE, wlong);
            }
        }

        protected void ActivateEnable()
        {
            // Called from OnLoad. It undoes ActivateDisable once, and is skipped when
            // EnableNoActiv asks the form to stay non-activating.
            if (IsActivateDisableCall && !EnableNoActiv)
            {
                IsActivateDisableCall = false;

                uint wlong = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE);
                wlong &= (~WinCEAPI.WS_EX_NOACTIVATE);
                WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE, wlong);
            }
        }
        private void VELRETOREventClass_EventChStepChange(object sender, EventArgs e)
        {
            // Of all forms receiving the static event, only the active multi-channel form steps
            // its channel.
            if (Activ == true && MultiChannel == true)
            {
                ChannelStep(true);
            }
        }

        protected virtual void ChannelStep(bool step)
        {
        }

        private void VELRETOREventClass_EventUserWinVisibleModified(object sender, EventArgs e)
        {
            EventUserWindowsVisibleModified();
        }

        protected virtual void EventUserWindowsVisibleModified()
        {

        }

        public bool SetShowInTaskbar(bool show)
        {
            // ORs bit 0x04000000 into the extended style. The result reports whether
            // APISetWindowLong returned a nonzero value.
            uint wlong = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE);

            wlong |= 0x04000000;

            return Convert.ToBoolean(WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE, wlong));

        }

        public virtual void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {

        }

        public virtual void LocationMove(int movex, int movey)
        {
            // A zero move skips the Location assignment, so no move events are raised.
            if (movex != 0 || movey != 0)
            {
                Location = new Point(Location.X + movex, Location.Y + movey);
            }
        }

        public virtual void TouchMovingEnabled(bool enabled)
        {

        }

        protected virtual void DisposeAll()
        {

        }

        private void VELRETORFormBase_Disposed(object sender, EventArgs e)
        {
            // Unhooks itself first so the handler runs only once.
            Disposed -= new EventHandler(VELRETORFormBase_Disposed);

            softkeyForm = null;
            fatherForm = null;
            parentPanel = null;

            if (skeyAllMenu != null)
            {
                // When CloseLetItBe is set, the last item of mainMenuVELRETOR is removed. The
                // count check keeps an empty menu from throwing.
                if (skeyAllMenu.CloseLetItBe)
                {
                    if (mainMenuVELRETOR != null && mainMenuVELRETOR.MenuItems.Count > 0)
                        mainMenuVELRETOR.MenuItems.RemoveAt(mainMenuVELRETOR.MenuItems.Count - 1);
                }

                // Every link from the softkey menu back to forms, panels and menus is cleared, so
                // that object keeps none of them alive.
                skeyAllMenu.ThisForm = null;
                skeyAllMenu.ThisPanel = null;
                skeyAllMenu.ParentForm = null;
                skeyAllMenu.ParentPanel = null;
                skeyAllMenu.ActiveMenu = null;
                skeyAllMenu.ParentMenu = null;
                skeyAllMenu.MenuValue = null;
                skeyAllMenu.MenuValueF12 = null;
            }
            skeyAllMenu = null;

            if (FormProperties != null)
                FormProperties.Clear();     
            FormProperties = null;

            comment = null;
            caption = null;
            mainMenuVELRETOR = null;
            mainMenuOperation = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            MouseWheelEvent(e, e.Clicks, e.Delta);
            base.OnMouseWheel(e);
        }

        protected override void OnClosed(EventArgs e)
        {

            // Set before base.OnClosed, so Closed handlers already see GetCallClosed as true.
            bCallClosed = true;

            base.OnClosed(e);
            bDisposed = true;
            bAfterLoad = false;

            // A new delegate instance removes the earlier subscription because delegates compare
            // equal by target and method.
            VELRETOREventClass.EventChStepChange -= new EventHandler(VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified -= new EventHandler(VELRETOREventClass_EventUserWinVisibleModified);
        }
        protected override void OnLoad(EventArgs e)
        {
            // Resets the lifecycle flags for this load, then allows activation before the form is
            // shown.
            bCallClosed = false;
            bAfterLoad = true;
            bDisposed = false;

            ActivateEnable();

            // Checks the range and null entries before reading the type, because Params.Channel or
            // its entries may not be filled.
            if (channelIndex >= 0 && 
                channelIndex < Config.NumberOfChannels && 
                Params.Channel != null && 
                Params.Channel[channelIndex] != null)
                formType = Params.Channel[channelIndex].Type;

            base.OnLoad(e);

            // TopMost is applied after base.OnLoad and only if EnabledTopMost was set and differs
            // from the current value.
            if(bSetTop && bTopMost !=TopMost)
                TopMost = bTopMost;

        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // A new handle means the form is not yet loaded. bAfterLoad stays false until OnLoad
            // runs again.
            bAfterLoad = false;
            bDisposed = false;

            base.OnHandleCreated(e);

            // Restores the position saved by ShowWindow when one was saved and it differs.
            if (pLocation.Y != -1 && pLocation.X != -1 && Location != pLocation)
                Location = pLocation;
            // Extended styles belong to the handle, so a recreated window would lose
            // WS_EX_NOACTIVATE unless it is set again here.
            if (IsActivateDisableCall || bNoActiv)
            {
                
                uint wlong = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE);
                wlong |= WinCEAPI.WS_EX_NOACTIVATE;
                WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE, wlong);
            }
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            bAfterLoad = false;
            bDisposed = true;
            base.OnHandleDestroyed(e);
        }
        protected override void OnActivated(EventArgs e)
        {

            if (bInitStart) return;

            // Invoke on the form's own thread runs PerformGotFocus synchronously. Non-activating
            // or disposed forms skip the got-focus notification.
            if (!EnableNoActiv && !DisposedForm)
                this.Invoke(new GotFocusDelegate(PerformGotFocus), this);

            bActiv = true;
            base.OnActivated(e);


            // Sends the show or hide request for the on-screen keyboard with this form's preferred
            // visibility.
            if (SendShowKeyboard)
                VELRETOREventClass.EventShowHideTextboxFire(null, SendShowKeyboardVisible, true);

            // An empty filename is sent with the help id as the URL.
            if (HelpId.Length > 0)
                EventNewUrlToWebBrowserFire("", HelpId);
        }


        delegate void GotFocusDelegate(object sender);
        void PerformGotFocus(object sender)
        {
            VELRETORFormPanelBase.GotFocusCatchFire(sender);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // bActiv is cleared before the bInitStart check, so the flag is correct even when the
            // deactivation happens during construction.
            bActiv = false;

            if (bInitStart) return;

            if (SendShowKeyboard)
                VELRETOREventClass.EventShowHideTextboxFire(null, false, true);
            base.OnDeactivate(e);
        }


        #region Saved windows

        public virtual bool SavedWindows { get { return bSavedWindows; } set { bSavedWindows = value; } }



        public void SetFormProperties(int number, string value)
        {
            if (FormProperties == null)
                FormProperties = new List<string>();

            // Pads the list with empty strings up to the index. Example: Count 0 and number 2 loop
            // i = -1, 0, 1, so three entries are added and index 2 becomes valid. Count 2 and
            // number 2 add one entry.
            if (FormProperties.Count < number + 1)
            {
                for (int i = FormProperties.Count - 1; i < number; i++)
                    FormProperties.Add("");
            }

            // For a negative number the padding is skipped and the indexer throws. The catch then
            // appends the value at the end.
            try
            {
                FormProperties[number] = value;
            }
            catch
            {
                FormProperties.Add(value);
            }
        }


        public void SetFormPropertiesClear()
        {
            if (FormProperties == null)
                FormProperties = new List<string>();

            FormProperties.Clear();
        }

        public string GetFormProperties(int number)
        {
            // Returns "" when the list is null, when number is at or beyond Count, and when number
            // is negative, because that throw is caught.
            string locValue = "";
            try
            {
                if (FormProperties != null && FormProperties.Count > number)
                    locValue = FormProperties[number];
            }
            catch
            {
            }
            return locValue;
        }

        public int GetFormPropCount()
        {
            // -1 means the list was never created, while 0 means it exists but is empty.
            if (FormProperties != null)
                return FormProperties.Count;
            else
                return -1;
        }

        #endregion

        #region Win
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // DisposeAll is the subclass cleanup hook and runs only on the disposing path, before
            // the base form releases its handle.
            if (disposing)
            {
                DisposeAll();
                GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two context menus that the constructor hands to skeyAllMenu, and sets DPI
        /// scaling with a default client size.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenuVELRETOR = new System.Windows.Forms.ContextMenu();
            this.mainMenuOperation = new System.Windows.Forms.ContextMenu();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Name = "VELRETORFormBase";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
