/*
 * A UserControl that acts as a top-level window: it raises its own Load, Activated, Deactivate,
 * Closing and Closed events, keeps form-style properties, and places itself inside a host window
 * when shown. On its first call, Show hooks focus and mouse handlers onto every descendant
 * control, runs the load sequence, activates the panel and picks a focus target. It then adds the
 * panel to the soft-key window (or Config.MainForm), or else to the parent panel. Activation is
 * exclusive: an activating panel broadcasts the static GotFocusCatch event, and every other
 * activated instance deactivates. ShowDialog pumps messages until a close clears bAlong, and Close
 * raises the closing events, detaches the panel and disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Parameters;
namespace TelmeDor
{
	#region VELRETORFormBase class
	public class VELRETORFormPanelBase:System.Windows.Forms.UserControl
	{
		#region Windows Form Designer generated code

        #region Attributumok

        public readonly bool IsForm;
        /// <summary>
        /// Set by the first OnPaint and cleared when the handle is destroyed; it gates the
        /// load-on-first-paint path.
        /// </summary>
        bool bFirstPaint;

        /// <summary>
        /// Set by the first Show or the first paint, whichever comes first; Show hooks child
        /// handlers and raises the load sequence only while it is still false, and nothing here
        /// resets it.
        /// </summary>
        bool bLoad;
		/// <summary>
		/// Whether this panel holds the exclusive activation; set by EventActivatedFire and the
		/// child focus and mouse handlers, cleared by EventDeActivatedFire and when another panel
		/// broadcasts GotFocusCatch.
		/// </summary>
		bool bActivated;
        System.Windows.Forms.DialogResult retResult;

        /// <summary>
        /// True once OnLoad has run for the current handle, so Show and OnPaint don't raise the
        /// load sequence again; cleared in OnHandleDestroyed.
        /// </summary>
        bool bLoadCalling;
        bool IsActivateDisableCall;
        /// <summary>
        /// True only while the constructor runs; OnActivated and OnDeactivate return early while it
        /// is set.
        /// </summary>
        bool bInitStart;
        public bool ServiceWindow;
        protected bool SendShowKeyboardVisible;
        protected bool isTouchForm;
        /// <summary>
        /// Reloaded from Params.Channel for the current channel by the ChannelIndex setter and by
        /// OnLoad, and only when the index is in range.
        /// </summary>
        Params.FormTypeEnum formType;
        /// <summary>
        /// Set by OnActivated after construction and cleared by OnDeactivate; the mouse-wheel,
        /// channel-step and view-state handling test it through Activ.
        /// </summary>
        bool bActiv;

        bool bNoActiv;
        int index;
        int channelIndex;
        bool bDisposed;
        /// <summary>
        /// Host window that Show adds the panel to; Show fills it from Config.MainForm when it is
        /// null, and closing and disposal set it back to null.
        /// </summary>
        public VELRETORSoftKeyForm softkeyForm;
        public SoftkeyMenu skeyAllMenu;
        VELRETORFormPanelBase parentPanel;
        bool bMultiChannel;
        
        /// <summary>
        /// Created lazily by SetFormProperties or SetFormPropertiesClear; while it is null,
        /// GetFormPropCount reports -1.
        /// </summary>
        System.Collections.Generic.List<string> FormProperties;

        protected Rectangle DefaultLocSize;
        bool bSavedWindows;
        bool bAfterLoad;
        bool bTopMost;
        bool bSetTop;
        bool bCallClosed;

        protected int ViewParam;
        /// <summary>
        /// The last descendant control that received focus, recorded by C_GotFocus.
        /// </summary>
        object obNS;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent and given to skeyAllMenu as both its main and active
        /// menu; mainMenuOperation becomes the F12 menu.
        /// </summary>
        public System.Windows.Forms.ContextMenu mainMenuVELRETOR;
        public System.Windows.Forms.ContextMenu mainMenuOperation;
        #endregion Attributumok

        #region Event-ek

        /// <summary>
        /// This class raises these events itself rather than a Form: Activated and Deactivate after
        /// OnActivated and OnDeactivate, LoadForm after OnLoad, and Closing and Closed from
        /// CloseWindow.
        /// </summary>
        public event System.EventHandler Activated;
        public event System.EventHandler Closed;
        public event System.ComponentModel.CancelEventHandler Closing;
        public event System.EventHandler Deactivate;
        public event System.EventHandler LoadForm;
        // Hack, Hack, ez itt Static es az utolso event-el lenne a legjobb de az meg 
        // mashoszt valami este valahogy esteleg
        public static event System.EventHandler GotFocusCatch;
        /// <summary>
        /// A plain stored value; ShowDialog returns whatever was set here before the close ended
        /// its loop.
        /// </summary>
        public System.Windows.Forms.DialogResult DialogResult
        {
            get
            {
                return retResult;
            }
            set
            {
                retResult = value;
            }
        }

        public bool GetActivated
        {
            get
            {
                return bActivated;
            }
        }


        /// <summary>
        /// Runs OnLoad before raising LoadForm, so subscribers already see bAfterLoad and
        /// bLoadCalling as true and the refreshed formType.
        /// </summary>
        protected void EventLoadFire()
        {
            System.EventArgs e = new System.EventArgs();
            this.OnLoad(e);
            if (LoadForm != null)
            {
                LoadForm.Invoke(this, e);
            }
        }

        /// <summary>
        /// The broadcast goes first, with this panel as sender, so every other activated panel
        /// deactivates while this panel's own handler ignores it. Then the panel is marked active,
        /// OnActivated runs, Activated is raised, and the panel is made visible and brought to the
        /// front.
        /// </summary>
        protected void EventActivatedFire()
        {
            System.EventArgs e = new System.EventArgs();
            if (VELRETORFormPanelBase.GotFocusCatch != null)
            {
                VELRETORFormPanelBase.GotFocusCatch.Invoke(this, e);
            }
            bActivated = true;
            this.OnActivated(e);
            if (this.Activated != null)
            {
                Activated.Invoke(this, e);
            }
            if (!Visible)
            {
                Visible = true;
            }
            this.BringToFront();
        }

        /// <summary>
        /// The flag is cleared before OnDeactivate, so handlers already see the panel as inactive.
        /// </summary>
        protected void EventDeActivatedFire()
        {
            System.EventArgs e = new System.EventArgs();
            bActivated = false;
            this.OnDeactivate(e);
            if (this.Deactivate != null)
            {
                Deactivate.Invoke(this, e);
            }
        }


        #endregion Event-ek

        #region Prot. and Publics

        /// <summary>
        /// True only while the constructor is running.
        /// </summary>
        public bool GetInitializeRunning
        {
            get
            {
                return bInitStart;
            }
        }
        public bool GetCallClosed
        {
            get
            {
                return bCallClosed;
            }
        }
        public bool GetAfterLoad()
        {
            return bAfterLoad;
        }

        public int GetViewParam
        {
            get
            {
                return ViewParam;
            }
        }

        public event VELRETORFormBase.EventNewUrlToWebBrowserDelegate EventNewUrlToWebBrowser;
        /// <summary>
        /// Raises EventNewUrlToWebBrowser with this panel as sender; with no subscribers it does
        /// nothing. OnActivated uses it to publish HelpId.
        /// </summary>
        public void EventNewUrlToWebBrowserFire(string filename,string url)
        {
            if (EventNewUrlToWebBrowser != null)
            {
                EventNewUrlToWebBrowser(this, filename, url);
            }
        }
        //### Kirakas -------------------
        public bool EnabledTopMost
        {
            // Write-only. It stores the requested value and marks it as set; if OnLoad has already
            // run, TopMost is applied now, otherwise OnLoad applies it later because bSetTop is
            // true. TopMost is the stored auto-property declared below.
            set
            {
                bTopMost = value;
                bSetTop = true;
                if (bAfterLoad)
                {
                    this.TopMost = bTopMost;
                }
            }
        }

        /// <summary>
        /// Hidden from the designer and the property grid. With a border style other than None, the
        /// getter reports the client height and the setter adds back Height - ClientSize.Height:
        /// with Height 300 and ClientSize.Height 280, a saved height of 280 is restored as 300.
        /// FormBorderStyle is the auto-property below, whose default is None because that is the
        /// enum's zero value, so by default Bounds pass through unchanged.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(
        System.ComponentModel.DesignerSerializationVisibility.Hidden),
            System.ComponentModel.Browsable(false)]
            
        #region Location-ok
        ////-- az ablak kulso location
        public virtual System.Drawing.Rectangle SavedBounds
        {
            set
            {
                if (this.FormBorderStyle == FormBorderStyle.None)
                {
                    this.Bounds = value;
                }
                else
                {
                    this.Bounds = new Rectangle(value.X, value.Y, value.Width,
                    value.Height + (this.Height - this.ClientSize.Height));
                }
            }
            get
            {
                if (this.FormBorderStyle == FormBorderStyle.None)
                    return this.Bounds;
                return new Rectangle(this.Left, this.Top, this.Width, this.ClientSize.Height);
            }
        }
        
        #endregion Location-ok

        /// <summary>
        /// Keeps ShowDialog's loop running; OnClosing, OnClosed and a hostless Show clear it, and
        /// CloseWindow restores it when closing is cancelled.
        /// </summary>
        bool bAlong = true;
        string comment = ""; // ez kozponti nyelv

        public virtual string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment = value;
            }
        }
        protected bool AutoDrawCaption = true;
        string caption = "";
        public virtual string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                // Only a changed value is stored and, with AutoDrawCaption, redrawn; the length
                // test settles most differing values before the full string comparison. A null
                // value throws at value.Length.
                if (this.caption.Length != value.Length || this.caption != value)
                {
                    this.caption = value;
                    if (this.AutoDrawCaption)
                    {
                        DrawCaption();
                    }
                }
            }
        }
        /// <summary>
        /// When true, assigning ParentPanelForm copies the parent's MultiChannel setting.
        /// </summary>
        protected bool SetMultiChannel = true;
        /// <summary>
        /// When non-empty, it is sent as a URL through EventNewUrlToWebBrowser each time the panel
        /// activates.
        /// </summary>
        protected string HelpId = "";

        FormClassEnum formClass = FormClassEnum.None;
        public virtual FormClassEnum FormClass
        {
            get
            {
                return this.formClass;
            }
            set
            {
                this.formClass = value;
            }
        }
        public virtual int ChannelIndex
        {
            get
            {
                return this.channelIndex;
            }
            set
            {
                // A changed index redraws the caption and, when 0 <= index <
                // Config.NumberOfChannels, reloads formType from that channel; an out-of-range
                // index keeps the previous formType.
                if (this.channelIndex != value)
                {
                    this.channelIndex = value;
                    if (this.AutoDrawCaption)
                    {
                        DrawCaption();
                    }
                    if ((this.channelIndex >= 0) && (channelIndex < Config.NumberOfChannels))
                    {
                        formType = Params.Channel[this.channelIndex].Type;
                    }
                }
            }
        }
        public bool EnableNoActiv
        {
            get
            {
                return bNoActiv;
            }
            set
            {
                bNoActiv = value;
                // Only setting true touches the window: reading Handle creates it if needed, and
                // WS_EX_NOACTIVATE is OR-ed into the extended style through the WinCE API
                // wrappers. Setting false changes only the flag.
                if (bNoActiv)
                {
                    IntPtr h = this.Handle;
                    uint ret = WinCEAPI.APIGetWindowLong(h, WinCEAPI.GWL_EXSTYLE);
                    ret = ret | WinCEAPI.WS_EX_NOACTIVATE;
                    WinCEAPI.APISetWindowLong(h, WinCEAPI.GWL_EXSTYLE, ret);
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

        public Params.FormTypeEnum FormType
        {
            get
            {
                return formType;
            }
        }

        //kellett          
        public bool DisposedForm
        {
            get
            {
                return this.bDisposed;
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
                // Redraws on change whatever AutoDrawCaption is; DrawCaption itself writes Text
                // only when AutoDrawCaption is true.
                if (this.bMultiChannel != value)
                {
                    this.bMultiChannel = value;
                    DrawCaption();
                }
            }
        }

        public virtual int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        /// <summary>
        /// Builds the title from caption and, for multi-channel panels, appends a space,
        /// ResourceDirectory.FormChannel and the one-based channel number: caption "Edit" with
        /// channelIndex 1 becomes "Edit " + FormChannel + "2".
        /// </summary>
        private void DrawCaption()
        {
            string s = this.caption;
            if (bMultiChannel)
            {
                s = s + " ";
                s = s + ResourceDirectory.FormChannel;
                s = s + (this.channelIndex + 1).ToString();
            }
            if (this.AutoDrawCaption)
            {
                this.Text = s;
            }
        }
        public string GetTextChannel
        {
            get
            {
                return ResourceDirectory.FormChannel;
            }
        }

        /// <summary>
        /// (-1, -1) means no stored position. ShowWindow records Location here before showing, and
        /// OnHandleCreated moves the panel back there when a handle is created.
        /// </summary>
        protected System.Drawing.Point pLocation = new System.Drawing.Point(-1, -1);


        public VELRETORFormPanelBase ParentPanelForm
        {
            get
            {
                return parentPanel;
            }
            set
            {
                // A non-null parent passes on its MultiChannel setting when SetMultiChannel is
                // true, which redraws the caption if the value changes.
                this.parentPanel = value;
                if (this.parentPanel != null)
                {
                    if (SetMultiChannel)
                    {
                        MultiChannel = parentPanel.MultiChannel;
                    }
                }
            }
        }
        /// <summary>
        /// Another name for ParentPanelForm; reads and writes go through it.
        /// </summary>
        public VELRETORFormPanelBase FatherForm
        {
            get
            {
                return this.ParentPanelForm;
            }
            set
            {
                this.ParentPanelForm = value;
            }
        }


        public VELRETORFormPanelBase GetThisPanel
        {
            get
            {
                return this as VELRETORFormPanelBase;
            }
        }
        /// <summary>
        /// Always null for a panel; GetThisPanel returns the instance itself.
        /// </summary>
        public VELRETORFormBase GetThisForm 
        {
            get
            {
                return null;
            }
        }
        #endregion Prot. and Publics

        #region Scepls

        public bool GetLoadCalling()
        {
            return bLoadCalling;
        }

        public bool GetLoadPaint()
        {
            return bLoad;
        }
        public bool GetFirstPaint()
        {
            return bFirstPaint;
        }
        
        public virtual void ClickFocus()
        {
        }

        #region viewsate
        

        /// <summary>
        /// When this panel is active and has a soft-key window, it tells that window which form
        /// class, view parameter and comment are now active. It always returns false here.
        /// </summary>
        public virtual bool SetViewState(int viewIndex)
        {
            if (softkeyForm != null && Activ)
            {
                softkeyForm.SetActiveWindows(this.formClass, ViewParam, this.Comment);
            }
            return false;
        }
        #endregion viewstate



        #region Jumpstate
        /// <summary>
        /// The base version handles no jump and returns false.
        /// </summary>
        virtual public bool SetJumpState(int jumpIndex)
        {
            return false;
        }
        #endregion Jumpstate
     
        /// <summary>
        /// The getter searches the control tree for the focused control. The setter focuses a
        /// non-null control only if it isn't focused already, and ignores null.
        /// </summary>
        public virtual System.Windows.Forms.Control ActiveControlFocus
        {
            get
            {
                return this.GetFocusedControl(this);
            }
            set
            {
                if (value != null)
                {

                    if (!value.Focused)
                    {
                        value.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order search: the parent itself wins if it is focused, otherwise the
        /// first child subtree in Controls order that holds a focused control. Returns null for a
        /// null parent or when nothing below is focused.
        /// </summary>
        System.Windows.Forms.Control GetFocusedControl(System.Windows.Forms.Control parent)
        {
            if (parent == null)
            {
                return null;
            }

            if (parent.Focused)
            {
                return parent;
            }

            foreach (System.Windows.Forms.Control control in parent.Controls)
            {
                System.Windows.Forms.Control focusedControl = GetFocusedControl(control);

                if (focusedControl != null)
                {
                    return focusedControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first visible control that is not a Label, Panel, VELRETORLabel, ScrollBar
        /// or ImageControl. It checks C first, then its children depth-first in Controls collection
        /// order; tab index is not consulted. Panels and labels are not returned themselves, but
        /// their children are still searched, so a visible button inside a panel qualifies.
        /// </summary>
        System.Windows.Forms.Control GetControlfromTIndex(System.Windows.Forms.Control C)
        {
            if ((!(C is System.Windows.Forms.Label)) && (!(C is System.Windows.Forms.Panel)) && (!(C is VELRETORLabel)) && (!(C is System.Windows.Forms.ScrollBar)) && (!(C is ImageControl))
                && C.Visible)
            {
                return C;
            }
            System.Windows.Forms.Control R = null;
            foreach (System.Windows.Forms.Control c in C.Controls)
            {
                R = GetControlfromTIndex(c);
                if (R != null)
                {
                    return R;
                }
            }
            return null;
        }

        /// <summary>
        /// A disposed panel reports its name and index through EventSetMsgFromCSharpFire and
        /// returns without showing. Otherwise the current Location is saved into pLocation before
        /// Show; Activate is empty in this class.
        /// </summary>
        public virtual void ShowWindow()
        {
            if (this.DisposedForm)
            {
                string s = "";
                s = this.Name + " " + this.index;
                s += "Show error, after Disposed:";
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, s);
                return;
            }
            pLocation = this.Location;
            this.Show();
            this.Activate();
        }

        /// <summary>
        /// Shows the panel, runs the first-call setup, activates the panel and picks a focus
        /// target, then places it in a host. Direct children are hooked here and deeper levels
        /// through SendEvents, so controls added later need SendEventsAddToForm.
        /// </summary>
        public void Show()
        {
            base.Show();
            if (!bLoad)
            {
                bLoad = true;
                foreach (System.Windows.Forms.Control C in this.Controls)
                {
                    C.GotFocus += new EventHandler(this.C_GotFocus);
                    C.LostFocus += new EventHandler(this.C_LostFocus);
                    C.Click += new EventHandler(this.C_Click);
                    C.MouseDown += new MouseEventHandler(this.C_MouseDown);
                    C.MouseUp += new MouseEventHandler(this.C_MouseUp);
                    SendEvents(C);
                }
                // Skipped when OnLoad has already run for this handle, because OnLoad sets
                // bLoadCalling.
                if (!bLoadCalling)
                {
                    EventLoadFire();
                }
            }
            System.Windows.Forms.Control focusControl = null;
            // Only a panel that is not yet active gets activation and a focus target. A panel with
            // EnableNoActiv set never activates here; only the VELRETORSoftKeyPanel type
            // broadcasts GotFocusCatch, which deactivates every other panel, and then moves focus
            // to the soft-key window's text box.
            if (!bActivated)
            {
                if (this.EnableNoActiv)
                {
                    
					if(this.GetType()==typeof(VELRETORSoftKeyPanel)){ //!!! ez a nagypanel dqanalog user
						GotFocusCatchFire(this);
						if(this.softkeyForm!=null){ 
                        	this.softkeyForm.textboxNeedFocus.Focus();
						}
					}
				}else
                {
                    this.EventActivatedFire();
                    // When the system reports a focused window, SelectNextControl first picks the
                    // next tab-stop control inside the panel, descending into containers and
                    // wrapping. If nothing inside the panel is focused after that, the first
                    // candidate from GetControlfromTIndex is focused.
                    if (WinCEAPI.APIGetFocus() != System.IntPtr.Zero)
                    {

                        if (this.SelectNextControl(this, true, true, true, true))
                        {
                            WinCEAPI.APIGetFocus();
                        }
                        if (GetFocusedControl(this) == null)
                        {
                            foreach (System.Windows.Forms.Control c in this.Controls)
                            {
                                focusControl = GetControlfromTIndex(c);
                                if (focusControl != null)
                                {
                                    break;
                                }
                            }
                            if (focusControl != null)
                            {
                                focusControl.Focus();
                            }
                        }
                    }
                    else
                    {
                        // With no focused window at all, the tab-order step is skipped and the
                        // first candidate is focused directly.
                        if (GetFocusedControl(this) == null)
                        {
                            foreach (System.Windows.Forms.Control c in this.Controls)
                            {
                                focusControl = GetControlfromTIndex(c);
                                if (focusControl != null)
                                {
                                    break;
                                }
                            }
                            if (focusControl != null)
                            {
                                focusControl.Focus();
                            }
                        }
                    }
                }
            }

            // Host order: the soft-key window (or Config.MainForm when none is set), then the
            // parent panel. Only if neither exists is an existing Parent accepted.
            if (this.softkeyForm != null || Config.MainForm != null) // mindig lettek hozza adva?
            {
                if (this.softkeyForm == null)
                {
                    this.softkeyForm = Config.MainForm;
                }
                this.SuspendLayout();

                // The font is cloned before reparenting because adding the panel to the host can
                // change the ambient font it reports. If the font changed, the clone is set
                // explicitly so the panel keeps its own font.
                Font newFont = (Font)this.Font.Clone();

                if (!this.softkeyForm.Controls.Contains(this))
                {
                    this.softkeyForm.Controls.Add(this);
                }

                if (!object.Equals((System.Object)newFont, (System.Object)this.Font))
                {
                    this.Font = newFont;
                }

                if (!Visible)
                {
                    Visible = true;
                }
                this.BringToFront();

                this.ResumeLayout();

                // The fallback focus target is focused again once the panel sits in its host and
                // layout has resumed.
                if (focusControl != null)
                {
                    focusControl.Focus();
                }
            }
            else if (parentPanel != null)
            {
                // A panel that is its own parent panel is not added to itself.
                if (parentPanel != this)
                {
                    Font newFont = this.Font;
                    if (!parentPanel.Controls.Contains(this))
                    {
                        parentPanel.Controls.Add(this);
                    }
                    if (!object.Equals((System.Object)newFont, (System.Object)this.Font))
                    {
                        this.Font = newFont;
                    }
                    if (!Visible)
                    {
                        Visible = true;
                    }
                    this.BringToFront();
                }
            }
            else
            {
                // With no host, any ShowDialog loop ends. If the panel has no Parent either, Show
                // displays a message and throws, so callers must set softkeyForm, Config.MainForm,
                // ParentPanelForm or Parent first.
                bAlong = false;
                if (this.Parent == null)
                {
                    VELRETORMessageBox.Show("The Window can not be displayed. There is no parentform or Panel");
                    throw (new System.Exception("Nincs megadva Form vagy Panel"));
                }
            }
        }
        public virtual void HideWindow()
        {
            this.Hide();
        }
        public virtual void SetMenu()
        {
        }
        /// <summary>
        /// az akt. controlnak adjuk at a focusot 
        /// helyettesitese, mig nincs aktiv a Display
        /// </summary>
        public virtual void SetFocusControlToForm()
        {
            this.Focus();
        }
        //##--------------------------------------------------
        #endregion Scepls


      
        #region activateWindow
        //------
            
            protected bool IndexListEmpty = true;
            /// <summary>
            /// When true, activation and deactivation fire EventShowHideTextboxFire: activation
            /// passes SendShowKeyboardVisible, and deactivation always passes false.
            /// </summary>
            public bool SendShowKeyboard = true;

        //---

        public VELRETORFormPanelBase()
        {
            // bInitStart stays true until all wiring is done, so OnActivated and OnDeactivate
            // triggered during construction return early.
            bInitStart = true;
            bDisposed = false;
            bAfterLoad = false;
            ActivateDisable();
            InitializeComponent();
            // The soft-key menu must be built after InitializeComponent, which creates the two
            // context menus it receives.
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
            skeyAllMenu.MenuValue = mainMenuVELRETOR;
            skeyAllMenu.ActiveMenu = mainMenuVELRETOR;
            skeyAllMenu.MenuValueF12 = mainMenuOperation;
            skeyAllMenu.ThisForm = null;
            skeyAllMenu.ThisPanel = this;
            // Subscriptions to static events hold a reference to this instance; OnClosed and the
            // Disposed handler both remove them.
            VELRETOREventClass.EventChStepChange += new System.EventHandler(VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified += new System.EventHandler(VELRETOREventClass_EventUserWinVisibleModified);
            VELRETORFormPanelBase.GotFocusCatch += new System.EventHandler(VELRETORFormPanelBase_GotFocusCatch);
            VELRETOREventClass.EventMouseWheel += new VELRETOREventClass.EventMouseWheelDelegate(VELRETOREventClass_EventMouseWheel);
            bInitStart = false;
            // Panels start hidden; Show or EventActivatedFire makes them visible.
            this.Visible = false;
            this.Disposed += new System.EventHandler(VELRETORFormBase_Disposed);
        }

        /// <summary>
        /// Sets IsActivateDisableCall only on the CE7 platform; ActivateEnable, called from OnLoad,
        /// clears it again unless the panel is non-activating.
        /// </summary>
        protected void ActivateDisable()
        {
            if (Config.GetPlatformCE7)
            {
                IsActivateDisableCall = true;
            }
        }

        protected void ActivateEnable()
        {
            if (IsActivateDisableCall && !EnableNoActiv)
            {
                IsActivateDisableCall = false;
            }
        }

        /// <summary>
        /// Only the active panel receives the wheel, with the position turned into panel
        /// coordinates by subtracting Left and Top: an incoming X of 120 on a panel at Left 100
        /// arrives as 20. Clicks and Delta pass through unchanged.
        /// </summary>
        void VELRETOREventClass_EventMouseWheel(System.Windows.Forms.MouseEventArgs e, int Clicks, int Delta)
        {
            if (Activ)
            {
                MouseWheelEvent(new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X - this.Left, e.Y - this.Top, e.Delta), Clicks, Delta);
            }
        }

        void VELRETOREventClass_EventChStepChange(object sender, System.EventArgs e)
        {
            // Only an active multi-channel panel steps; ChannelStep is the override point.
            if (Activ && MultiChannel)
            {
                ChannelStep(true);
            }
        }

        protected virtual void ChannelStep(bool step)
        {
        }

        void VELRETOREventClass_EventUserWinVisibleModified(object sender, System.EventArgs e)
        {
            EventUserWindowsVisibleModified();
        }

        protected virtual void EventUserWindowsVisibleModified()
        {
        }

        public bool SetShowInTaskbar(bool show)
        {
            // OR-s the fixed flag 0x04000000 into the extended style and returns whether the set
            // call's result converts to true.
            uint ret = WinCEAPI.APIGetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE);
            ret = ret | 0x04000000;
            return System.Convert.ToBoolean(WinCEAPI.APISetWindowLong(this.Handle, WinCEAPI.GWL_EXSTYLE, ret));
        }

        public virtual void MouseWheelEvent(System.Windows.Forms.MouseEventArgs e, int Clicks, int Delta)
        {
        }

        public virtual void LocationMove(int movex, int movey)
        {
            // Offsets the position by the given deltas; a (0, 0) move doesn't assign Location at
            // all.
            if (movex != 0 || movey != 0)
            {
                this.Location = new System.Drawing.Point(this.Location.X + movex, this.Location.Y + movey);
            }
        }

        public virtual void TouchMovingEnabled(bool enabled)
        {
        }

        /// <summary>
        /// Override hook that Dispose(true) calls before the base disposal.
        /// </summary>
        protected virtual void DisposeAll()
        {
        }

        /// <summary>
        /// Cuts references to menus, hosts and stored properties on disposal. When the soft-key
        /// menu has CloseLetItBe set, the last item of mainMenuVELRETOR is removed first.
        /// </summary>
        void VELRETORFormBase_Disposed(object sender, System.EventArgs e)
        {
            // Delegates compare by target and method, so removing newly created delegates detaches
            // the ones added in the constructor; removing one that OnClosed already removed does
            // nothing.
            this.Disposed -= new System.EventHandler(VELRETORFormBase_Disposed);
            VELRETOREventClass.EventChStepChange -= new System.EventHandler(VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified -= new System.EventHandler(VELRETOREventClass_EventUserWinVisibleModified);
            VELRETORFormPanelBase.GotFocusCatch -= new System.EventHandler(VELRETORFormPanelBase_GotFocusCatch);
            VELRETOREventClass.EventMouseWheel -= new VELRETOREventClass.EventMouseWheelDelegate(VELRETOREventClass_EventMouseWheel);
            softkeyForm = null;
            this.parentPanel = null;
            if (skeyAllMenu != null)
            {
                if (skeyAllMenu.CloseLetItBe)
                {
                    if (mainMenuVELRETOR != null)
                    {
                        if (mainMenuVELRETOR.MenuItems.Count > 0)
                        {
                            mainMenuVELRETOR.MenuItems.RemoveAt(mainMenuVELRETOR.MenuItems.Count - 1);
                        }
                    }
                }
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
            if (this.FormProperties != null)
            {
                this.FormProperties.Clear();
            }
            this.FormProperties = null;
            this.comment = null;
            this.caption = null;
            mainMenuVELRETOR = null;
            mainMenuOperation = null;
            obNS = null;
        }
        
        /// <summary>
        /// Marks the panel closed and disposed, ends any ShowDialog loop and detaches from the
        /// static events, so a closed panel no longer reacts to broadcasts.
        /// </summary>
        protected virtual void OnClosed(System.EventArgs e)
        {
            bCallClosed = true;
            bAlong = false;
            bDisposed = true;

            VELRETOREventClass.EventChStepChange -= new System.EventHandler(VELRETOREventClass_EventChStepChange);
            VELRETOREventClass.EventUserWinVisibleModified -= new System.EventHandler(VELRETOREventClass_EventUserWinVisibleModified);
            VELRETORFormPanelBase.GotFocusCatch -= new System.EventHandler(VELRETORFormPanelBase_GotFocusCatch);
            VELRETOREventClass.EventMouseWheel -= new VELRETOREventClass.EventMouseWheelDelegate(VELRETOREventClass_EventMouseWheel);
        }
        /// <summary>
        /// Ends the ShowDialog loop up front; CloseWindow restores bAlong if a Closing handler
        /// cancels.
        /// </summary>
        protected virtual void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            this.bAlong = false;
        }

        /// <summary>
        /// Resets the close and dispose flags and sets bLoadCalling so the load sequence doesn't
        /// run twice.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            bCallClosed = false;
            bAfterLoad = true;
            this.bLoadCalling = true;
            bDisposed = false;
            ActivateEnable();
            // The channel lookup is guarded against an out-of-range index, a null channel table
            // and a null entry.
            if ((channelIndex >= 0) && (channelIndex < Config.NumberOfChannels))
            {
                if (Params.Channel != null)
                {
                    if (Params.Channel[channelIndex] != null)
                    {
                        formType = Params.Channel[channelIndex].Type;
                    }
                }
            }
            base.OnLoad(e);
            // TopMost is applied only if EnabledTopMost was set at some point.
            if (bSetTop)
            {
                if (bTopMost != this.TopMost)
                {
                    this.TopMost = bTopMost;
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The first paint raises the load sequence when Show has not already done so, for
            // example when the panel became visible through Visible rather than Show.
            if (!bFirstPaint)
            {
                bFirstPaint = true;
                if (!bLoad)
                {
                    bLoad = true;
                    if (!bLoadCalling)
                    {
                        EventLoadFire();
                    }
                }
            }
            base.OnPaint(e);
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            // A new handle counts as not loaded and not disposed.
            this.bAfterLoad = false;
            this.bDisposed = false;
            base.OnHandleCreated(e);
            // Restores the position saved by ShowWindow, unless either coordinate is still the -1
            // marker.
            if (pLocation.Y != -1 && pLocation.X != -1)
            {
                if (this.Location != pLocation)
                {
                    this.Location = pLocation;
                }
            }
        }
        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            // Clears the per-handle flags; bLoad is not reset, and DisposedForm reports true until
            // a new handle is created.
            bFirstPaint = false;
            bDisposed = true;
            this.bLoadCalling = false;
            this.bAfterLoad = false;
            base.OnHandleDestroyed(e);
        }

        protected virtual void OnActivated(System.EventArgs e)
        {
            if (bInitStart)
            {
                return;
            }
            // Marks the panel active, shows or hides the on-screen keyboard as configured, and
            // publishes HelpId when it is non-empty.
            bActiv = true;
            if (this.SendShowKeyboard)
            {
                VELRETOREventClass.EventShowHideTextboxFire(null, SendShowKeyboardVisible, true);
            }
            if (HelpId.Length > 0)
            {
                EventNewUrlToWebBrowserFire("", HelpId);
            }
        }

        protected virtual void OnDeactivate(System.EventArgs e)
        {
            // bActiv is cleared even during construction, before the early return.
            bActiv = false;
            if (bInitStart)
            {
                return;
            }
            if (this.SendShowKeyboard)
            {
                VELRETOREventClass.EventShowHideTextboxFire(null, false, true);
            }
        }

        public virtual bool SavedWindows
        {
            get
            {
                return bSavedWindows;
            }
            set
            {
                bSavedWindows = value;
            }
        }
        #endregion activateWindow


        #region Egyedi alakok / formakadoba

        ////--- 
        public void SetFormProperties(int number, string value)
        {
            // Grows the list with empty strings to number + 1 entries before assigning: with Count
            // 2 and number 4, the loop runs i = 1 to 3 and adds three entries, giving Count 5. A
            // negative number skips growth, the indexer throws, and the catch appends value at the
            // end instead.
            if (this.FormProperties == null)
            {
                this.FormProperties = new System.Collections.Generic.List<string>();
            }
            if (FormProperties.Count < number + 1)
            {
                for (int i = (FormProperties.Count - 1); i < number; i++)
                {
                    FormProperties.Add("");
                }
            }
            try
            {
                this.FormProperties[number] = value;
            }
            catch
            {
                this.FormProperties.Add(value);
            }
        }
        /// <summary>
        /// Leaves an empty, non-null list, so GetFormPropCount then returns 0 rather than -1.
        /// </summary>
        public void SetFormPropertiesClear()
        {
            if (this.FormProperties == null)
            {
                this.FormProperties = new System.Collections.Generic.List<string>();
            }
            else
            {
                this.FormProperties.Clear();
            }
        }
        public string GetFormProperties(int number)
        {
            // Returns "" for a missing list, an index past the end or a negative index, because
            // the indexer's exception is caught.
            string result = "";
            try
            {
                if (FormProperties != null)
                {
                    if (this.FormProperties.Count > number)
                    {
                        result = this.FormProperties[number];
                    }
                }
            }
            catch
            {
                result = "";
            }
            return result;
        }
        public int GetFormPropCount()
        {
            if (FormProperties != null)
            {
                return FormProperties.Count;
            }
            else
            {
                return -1;
            }
        }
        
        #endregion Egyedi formak


        void C_Click(object sender,EventArgs e)
        {
        }

        /// <summary>
        /// A press on a child of an inactive, activatable panel focuses that child, which normally
        /// activates the panel through C_GotFocus. If the panel is still inactive afterwards and
        /// not disposed, activation is forced here.
        /// </summary>
        void C_MouseDown(object  sender, MouseEventArgs e)
        {
            if (!bActivated && !bNoActiv)
            {
                ((Control)sender).Focus();
                if (!bActivated && !DisposedForm && !EnableNoActiv)
                {
                    bActivated = true;
                    this.BringToFront();
                    EventActivatedFire();
                }
            }
            
        }
        void C_MouseUp(object sender, MouseEventArgs e)
        {
          
        }

        /// <summary>
        /// Use for controls added after the first Show, which hooked only the children present
        /// then; SendEventsRemoveFromForm undoes it, and both walk the whole subtree. Calling it
        /// twice on the same control attaches every handler twice.
        /// </summary>
        public void SendEventsAddToForm(System.Windows.Forms.Control C)
        {
            C.GotFocus += new EventHandler(this.C_GotFocus);
            C.LostFocus += new EventHandler(this.C_LostFocus);
            C.Click += new EventHandler(this.C_Click);
            C.MouseDown += new MouseEventHandler(this.C_MouseDown);
            C.MouseUp += new MouseEventHandler(this.C_MouseUp);
            SendEvents(C);
        }

        public void SendEventsRemoveFromForm(System.Windows.Forms.Control C)
        {
            C.GotFocus -= new EventHandler(this.C_GotFocus);
            C.LostFocus -= new EventHandler(this.C_LostFocus);
            C.Click -= new EventHandler(this.C_Click);
            C.MouseDown -= new MouseEventHandler(this.C_MouseDown);
            C.MouseUp -= new MouseEventHandler(this.C_MouseUp);
            RemoveEvents(C);
        }
        void RemoveEvents(System.Windows.Forms.Control C)
        {
            foreach (System.Windows.Forms.Control c in C.Controls)
            {
                c.GotFocus -= new EventHandler(this.C_GotFocus);
                c.LostFocus -= new EventHandler(this.C_LostFocus);
                c.Click -= new EventHandler(this.C_Click);
                c.MouseDown -= new MouseEventHandler(this.C_MouseDown);
                c.MouseUp -= new MouseEventHandler(this.C_MouseUp);
                RemoveEvents(c);
            }
        }
        /// <summary>
        /// Recursive: hooks every descendant of C but not C itself; callers hook C directly.
        /// </summary>
        void SendEvents(System.Windows.Forms.Control C)
        {
            foreach (System.Windows.Forms.Control c in C.Controls)
            {
            
                c.GotFocus += new EventHandler(this.C_GotFocus);
                c.LostFocus += new EventHandler(this.C_LostFocus);
                c.Click += new EventHandler(this.C_Click);
                c.MouseDown += new MouseEventHandler(this.C_MouseDown);
                c.MouseUp += new MouseEventHandler(this.C_MouseUp);
                SendEvents(c);
            }
        }
        void C_LostFocus(object sender, System.EventArgs e)
        {
        }
        void C_GotFocus(object sender, System.EventArgs e)
        {
           
            // Focus entering any hooked descendant activates an inactive, non-disposed panel.
            if (!bActivated && !DisposedForm)
            {
                bActivated = true;
                this.BringToFront();
                EventActivatedFire();
            }
            else if (bActivated)
            {
                bActivated = true;
            }
            obNS = sender;
        }
        /// <summary>
        /// Receives the static broadcast. A different sender deactivates this panel if it is
        /// active, so activating one panel deactivates all the others.
        /// </summary>
        private void VELRETORFormPanelBase_GotFocusCatch(object sender, System.EventArgs e)
        {
            if (sender != this && bActivated)
            {
                bActivated = false;
                EventDeActivatedFire();
            }
        }
        #endregion Windows Form Designer generated code

        #region Teljesen torolheto

        ////-- Azert itt vannak, hogy ki lehessen kiserletezni
        public System.Windows.Forms.FormBorderStyle FormBorderStyle
        {
            // These Form-style properties are plain stored values, and setting them changes no
            // window style. SavedBounds reads FormBorderStyle, and EnabledTopMost and OnLoad write
            // TopMost.
            get;set;
        }
        public System.Windows.Forms.FormWindowState WindowState
        {
            get;set;
        }
        public bool KeyPreview
        {
            get;set;
        }
        public System.Windows.Forms.MainMenu Menu
        {
            get;set;
        }
        public System.Drawing.Icon Icon
        {
            get;set;
        }
        public bool MaximizeBox
        {
            get;set;
        }
        public bool MinimizeBox
        {
            get;set;
          
        }
        public bool ControlBox 
        {
            get;set;
        }
        public bool TopMost
        {
            get;set;
        }
        #endregion Teljesen uj

        /// <summary>
        /// Blocks the caller by sleeping 100 ms and pumping messages with Application.DoEvents
        /// until a close clears bAlong, then returns DialogResult. Events, including re-entrant
        /// calls into this panel, run inside the loop.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialog()
        {
            #region ShowDialog

            if (!bAlong) bAlong = false;

            ShowWindow();


            while (bAlong)
            {
                System.Threading.Thread.Sleep(100);
                System.Windows.Forms.Application.DoEvents();
            }

            return DialogResult;
            #endregion ShowDialog

        }
        #region public methods
        /// <summary>
        /// Empty here; ShowWindow calls it after Show.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Order matters. OnClosing and Closing may cancel, and bAlong is captured first so a
        /// cancel restores the dialog loop. Only an uncancelled close raises OnClosed and Closed,
        /// removes the panel from the soft-key window, undocks the control tree and disposes.
        /// </summary>
        void CloseWindow()
        {
            System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
            bool along = bAlong;
            OnClosing(e);
            if (this.Closing != null)
            {
                Closing.Invoke(this, e);
            }
            if (e.Cancel)
            {
                bAlong = along;
            }
            if (!e.Cancel)
            {
                System.EventArgs e2 = new System.EventArgs();
                OnClosed(e2);
                if (this.Closed != null)
                {
                    Closed.Invoke(this, e2);
                }
                if (softkeyForm != null)
                {
                    if (softkeyForm.Controls.Contains(this))
                    {
                        softkeyForm.Controls.Remove(this);
                    }
                }
              
                softkeyForm = null;
                SetControlsDockNone();

                this.Dispose(true);
                this.bDisposed = true;

            }

        }

        /// <summary>
        /// Undocks the panel and every descendant except Splitter controls, deepest levels first.
        /// An exception anywhere stops the walk and is swallowed.
        /// </summary>
        void SetControlsDockNone()
        {
            try
            {

                if (this.Dock != DockStyle.None)
                {
                    this.Dock = DockStyle.None;
                }
                foreach (System.Windows.Forms.Control c in this.Controls)
                {
                    SetControlsDockNone(c);
                    if (!(c is Splitter))
                    {
                        c.Dock = DockStyle.None;
                    }
                }
            }
            catch { }
        }
        void SetControlsDockNone(System.Windows.Forms.Control controlParent)
        {
            foreach (System.Windows.Forms.Control c in controlParent.Controls)
            {
                SetControlsDockNone(c);
                if (!(c is Splitter))
                {
                    c.Dock = DockStyle.None;
                }
            }
        }
        public void Close()
        {
            CloseWindow();
        }
       
        /// <summary>
        /// Lets any code broadcast activation: the sender stays active and every other activated
        /// panel deactivates. The EventArgs passed is null.
        /// </summary>
        public static void GotFocusCatchFire(System.Object sender)
        {
            if (VELRETORFormPanelBase.GotFocusCatch != null)
            {
                VELRETORFormPanelBase.GotFocusCatch.Invoke(sender, null);
            }
        }

        /// <summary>
        /// Disposes the designer container, calls the DisposeAll hook and suppresses finalization
        /// before the base disposal, which raises Disposed and so runs VELRETORFormBase_Disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                DisposeAll();
                System.GC.SuppressFinalize(this);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container and the two context menus that the constructor hands to the
        /// soft-key menu, and sets DPI-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenuVELRETOR = new System.Windows.Forms.ContextMenu();
            this.mainMenuOperation = new System.Windows.Forms.ContextMenu();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        #endregion public methods

        
    }
	#endregion
}
