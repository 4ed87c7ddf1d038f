/*
 * Touch form that shows a text file in a docked VELRETORViewer and exposes most of that viewer's
 * settings as its own properties and methods. Assigning Comment stores the file name and opens it
 * in the viewer. The viewer reports opened files, scroll-auto changes, errors and data button
 * changes back through events that the constructor subscribes to. A global file-modified event
 * reopens the file when its name matches Comment, and OnClosed removes that subscription. Derived
 * forms can override the virtual hooks, which here are empty or return -1, for search, program
 * level and messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using TelmeDor;

namespace CalraDor
{
    public class ViewerWnd : TouchForm
    {
        /// <summary>
        /// Cleared on every Comment assignment; nothing else here reads or sets it, so derived
        /// forms own its other uses.
        /// </summary>
        protected bool CommentReadAnycase;
        /// <summary>
        /// Static, so it is read from Config once for the type and shared by every instance when
        /// the form font is built.
        /// </summary>
        protected static FontStyle fontstyle = Config.FontStyleText;

        public delegate void EventScrollAutoChangedDelegate(object sender, EventArgs e);
        /// <summary>
        /// Backing delegate for EventScrollAutoChanged; it is null while there are no subscribers.
        /// </summary>
        private EventScrollAutoChangedDelegate _scroll;
        // Event change setting
        public event EventScrollAutoChangedDelegate EventScrollAutoChanged
        {
            add { _scroll += value; }
            remove { _scroll -= value; }
        }
        private void EventScrollAutoChangedFire()
        {
            // The null check skips firing when nobody has subscribed, which would otherwise throw.
            if (_scroll != null)
                _scroll(this, new EventArgs());
        }

        public ViewerWnd()
        {
            // Must run first, because it creates velretorViewer, which every following line uses.
            InitializeComponent();

            captionBar.MoveBtnVisible = true;
            velretorViewer.StatusVisible = true;
            Caption = ResourceMain.TextViewRead + ": ";
            // Replaces the dialog created in InitializeComponent with one built from this form;
            // DisposeAll disposes whichever one is held at the end.
            velretorFontDialog = new VELRETORFontDialog(this);

            AutoDrawCaption = false;

            velretorViewer.Location = new Point(0, 0);

            AutoScroll = false;

            // Goes through the overridden Font setter, so the viewer gets the same font.
            Font = new Font(Config.FontNameForm, 13, fontstyle);

            velretorViewer.EventErrorText += new VELRETORViewer.EventErrorTextDelegate(velretorViewer_EventErrorText);
            velretorViewer.DoubleClick += new EventHandler(velretorViewer_DoubleClick);
            // The static event holds a reference to this form until OnClosed removes the handler.
            VELRETOREventClass.EventFileModified += new VELRETOREventClass.EventFileModifiedDelegate(VELRETOREventClass_EventFileModified);
            // Scroll-auto changes in the viewer are raised again as this form's
            // EventScrollAutoChanged, with this form as sender.
            velretorViewer.EventScrollAutoChanged += new VELRETORViewer.EventScrollAutoChangedDelegate(velretorViewer_EventScrollAutoChanged);
            velretorViewer.EventOpenChange += new VELRETORViewer.EventOpenChangeDelegate(velretorViewer_EventOpenChange);

            velretorViewer.EventDataButtonStateChange += new TelmeDor.DataButtons.EventDataButtonStateChangeDelegate(DataButtonStateChangeEvent);

            SetMyFormStyle();
        }

        //--------------------------------------------------------------
        public override void DoResizeControls()
        {
            // overrides (this forms controls placed with anchoring)
        }

        /// <summary>
        /// Left empty because the viewer is docked and resizes with the form.
        /// </summary>
        public override void StoreOriginalSizes()
        {
            // overrides (this forms controls placed with anchoring)
        }

        public override void SetFormStyle()
        {
            // Base styling runs first, then the viewer colours are applied, so the viewer keeps
            // its own colour set.
            base.SetFormStyle();
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            // Layout is suspended while the nine viewer colours are set, then resumed once.
            SuspendLayout();

            velretorViewer.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorInactiveBack,
                                Display.ColorEditText, Display.ColorActiveForm, Display.ColorActiveBack, Display.ColorError,
                                Display.ColorComment, Display.ColorCommentSelect);

            ResumeLayout();
        }

        /// <summary>
        /// Empty hook wired to the viewer's data button state event in the constructor; override it
        /// to react.
        /// </summary>
        public virtual void DataButtonStateChangeEvent(object sender, int rowitem, int colSub, EventArgs e)
        {
        }

        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // The viewer scrolls first, then the base sees the same wheel event.
            velretorViewer.ScrollWheel(Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        public virtual void velretorViewer_DoubleClick(object sender, EventArgs e)
        {
        }

        private void velretorViewer_EventErrorText(string errorText, EventArgs e)
        {
            VELRETORMessageBox.Show(this, errorText);
        }

        private void VELRETOREventClass_EventFileModified(string filename, bool existedFront)
        {
            // Compares the name case-insensitively with the open file held in Comment, and the
            // length test rejects most names before ToLower builds new strings. For example, A.TXT
            // matches a.txt and the file is reopened; existedFront is ignored.
            if (Comment.Length == filename.Length && Comment.ToLower() == filename.ToLower())
            {
                OpenFile(filename);
            }
        }

        private void velretorViewer_EventScrollAutoChanged(object sender, EventArgs e)
        {
            EventScrollAutoChangedFire();
        }

        private void velretorViewer_EventOpenChange(string openFilename)
        {
            // The Comment setter reopens the file, so assigning only on a different name avoids
            // reopening a file the viewer has just reported as open.
            if (Comment != openFilename)
            {
                Comment = openFilename;
            }
        }

        //--------------------------------------------------------------
        public string TextProgList
        {
            get { return ResourceMain.TextProgList; }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                velretorViewer.Font = value;
            }
        }

        public override string Comment
        {
            get { return base.Comment; }
            // Setting Comment is how a file is shown: the name is stored, CommentReadAnycase is
            // cleared, then OpenFile runs and its result is discarded.
            set
            {
                base.Comment = value;
                CommentReadAnycase = false;
                OpenFile(value);
            }
        }

        public string TextTime
        {
            get { return velretorViewer.TextTime; }
            set { velretorViewer.TextTime = value; }
        }
        public bool ProgramDisableList
        {
            get { return velretorViewer.DisableListSub; }
            set { velretorViewer.DisableListSub = value; }
        }
        public bool ProgramListMD8
        {
            get { return velretorViewer.ListMD8; }
            set { velretorViewer.ListMD8 = value; }
        }
        public bool ProgramListMD9
        {
            get { return velretorViewer.ListMD9; }
            set { velretorViewer.ListMD9 = value; }
        }
        /// <summary>
        /// Write-only: the maximum is passed to the viewer and cannot be read back here.
        /// </summary>
        public int ProgramLevelMax { set { velretorViewer.ProgramLevelMax = value; } }
        public int ProgramLevel
        {
            get { return velretorViewer.ProgramLevel; }
            set { velretorViewer.ProgramLevel = value; }
        }
        public int ProgramRepeat
        {
            get { return velretorViewer.ProgramRepeat; }
            set { velretorViewer.ProgramRepeat = value; }
        }
        public void ProgramStatusRefresh()
        {
            velretorViewer.RefreshStatusControl();
        }
        public int Getline
        {
            get { return velretorViewer.GetLine(); }
        }

        public int GetLineChar
        {
            get { return velretorViewer.GetLineChar(); }
        }

        public int GetLineActLength
        {
            get { return velretorViewer.GetLineActLength(); }
        }

        /// <summary>
        /// Get-only and set-only pair over the viewer's open list.
        /// </summary>
        public List<OpenList> GetOpenListItems
        {
            get { return velretorViewer.GetOpenListItems; }
        }
        public List<OpenList> SetOpenListItems
        {
            set { velretorViewer.SetOpenListItems = value; }
        }

        public void Settextbox(string sz)
        {
            velretorViewer.Settextbox(sz);
        }

        public void SetErrorMessage(string error)
        {
            velretorViewer.SetErrorMessage(error);
        }

        public bool DataButtonsShow
        {
            get { return velretorViewer.DataButtonsShow; }
            set { velretorViewer.DataButtonsShow = value; }
        }
        public DataButtons.DataButtonsItemCollection DataButtonsItems
        {
            get { return velretorViewer.DataButtonsItems; }
            set { velretorViewer.DataButtonsItems = value; }
        }
        public bool DataButtonsEnabled
        {
            get { return velretorViewer.DataButtonsEnabled; }
            set { velretorViewer.DataButtonsEnabled = value; }
        }
        public void DataButtonsRefresh()
        {
            velretorViewer.DataButtonsRefresh();
        }

        protected void GetSearchMessText()
        {
            velretorViewer.GetSearchMessage();
        }

        /// <summary>
        /// The virtual hooks below do nothing or return -1 here. EnableSearch calls this one with
        /// false when search is switched off.
        /// </summary>
        public virtual void SetInitProgramAndLevel(bool readany)
        {
        }

        public virtual int SetRtProgramSearch(string name, int charnr, int linelength, int internr)
        {
            return -1;
        }

        public virtual int SetRtProgramSearchState(int state)
        {
            return -1;
        }

        public virtual void SetMsgFromWnd(string MsgPs)
        {
        }

        private bool OpenFile(string filename)
        {
            // true and -2 are passed to OpenText unchanged; the method returns true only when the
            // viewer reports success.
            if (velretorViewer.OpenText(filename, true, -2))
            {  // This file exists
                return true;
            }
            return false;
        }

        public bool SearchString(bool bFront)
        {
            // Passes bFront through with a fixed false second argument and returns the viewer's
            // result.
            return velretorViewer.SearchString(bFront, false);
        }

        public bool EnableScrollSelectline
        {
            get { return velretorViewer.EnableScrollSelectline; }
            set { velretorViewer.EnableScrollSelectline = value; }
        }

        public bool ScrollAutoEnabled
        {
            get { return velretorViewer.ScrollAutoEnabled; }
            set { velretorViewer.ScrollAutoEnabled = value; }
        }
        public bool StatusOnlyRow
        {
            get { return velretorViewer.StatusOnlyRow; }
            set { velretorViewer.StatusOnlyRow = value; }
        }
        public bool StatusSearchVisible
        {
            get { return velretorViewer.StatusSearchVisible; }
            set { velretorViewer.StatusSearchVisible = value; }
        }
        public bool StatusSearchRowNumber
        {
            get { return velretorViewer.StatusSearchRowNumber; }
            set { velretorViewer.StatusSearchRowNumber = value; }
        }
        public bool StatusSearchLower
        {
            get { return velretorViewer.StatusSearchLower; }
            set { velretorViewer.StatusSearchLower = value; }
        }

        public void SetFirstChar(int charNumber)
        {
            velretorViewer.FirstScrollChar = charNumber;
        }

        public void SetActlineCharBeforeRead(int charNumber, int brLevel, int iterNr)
        {
            velretorViewer.SetActLineCharNr(charNumber, true, brLevel, iterNr);
        }

        public int CharToLineNumber(int charNr)
        {
            return velretorViewer.CharToLineNumber(charNr);
        }

        public void SetLine(int rowNumber, bool scrollto, int charNr, int brLevel, int iterNr)
        {
            velretorViewer.SetLine(rowNumber, scrollto, charNr, brLevel, iterNr);
        }

        public void DeleteSearchState()
        {
            velretorViewer.DeleteSearchState();
        }

        public bool EnableSearch
        {
            get { return velretorViewer.StatusSearchEnable; }
            set
            {
                // Acts only on a real change, so setting the same value again does not call
                // SetInitProgramAndLevel.
                if (velretorViewer.StatusSearchEnable != value)
                {
                    velretorViewer.StatusSearchEnable = value;
                    if (!value)
                        SetInitProgramAndLevel(false);
                }
            }
        }

        /// <summary>
        /// The setter switches four viewer flags together, but the getter reports only
        /// StatusOnlyRow, so a flag changed elsewhere is not reflected.
        /// </summary>
        public bool EnableView
        {
            get { return velretorViewer.StatusOnlyRow; }
            set
            {
                if (value)
                {
                    velretorViewer.StatusOnlyRow = true;
                    velretorViewer.StatusSearchVisible = true;
                    velretorViewer.EnableScrollSelectline = true;
                    velretorViewer.StatusSearchEnable = true;
                }
                else
                {
                    velretorViewer.StatusOnlyRow = false;
                    velretorViewer.StatusSearchVisible = false;
                    velretorViewer.EnableScrollSelectline = false;
                    velretorViewer.StatusSearchEnable = false;
                }
            }
        }

        protected void SetSblInfo(bool enabled, string sblock)
        {
            velretorViewer.EnabledSBL = enabled;
            velretorViewer.SBLsentence = sblock;
        }

        protected void SetMsgToUpperStatus(int nr, string text)
        {
            velretorViewer.SetMsgToUpperStatus(nr, text);
        }
        protected void SetMsgToUpperStatusVisible(bool set)
        {
            velretorViewer.StatusUpperVisible = set;
        }

        protected void SetWordWrap(bool set)
        {
            velretorViewer.WordWrap = set;
        }
        protected void SetEnableInfo(bool set)
        {
            velretorViewer.EnableInfo = set;
        }

        protected void SetChIndex(int value)
        {
            velretorViewer.SetChIndex(value);
        }

        protected void GetChangeViewText()
        {
            // Null-checked because OnActivated calls this and already guards against a missing
            // viewer.
            if (velretorViewer != null)
            {
                velretorViewer.GetChangeViewText();
            }
        }
        private void ViewerWnd_Resize(object sender, EventArgs e)
        {
        }

        protected override void DisposeAll()
        {
            // Set to null after disposal, so a repeated DisposeAll does not dispose it twice.
            if (velretorFontDialog != null) velretorFontDialog.Dispose();
            velretorFontDialog = null;
            base.DisposeAll();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Copies the base's current GetFormResizesWithMouse value to the viewer on every move,
            // before base handling.
            velretorViewer.bMouseToResize = GetFormResizesWithMouse;
            base.OnMouseMove(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // A new delegate instance removes the handler because delegates compare equal by
            // target and method.
            VELRETOREventClass.EventFileModified -= new VELRETOREventClass.EventFileModifiedDelegate(VELRETOREventClass_EventFileModified);
            base.OnClosed(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            // The viewer is marked active before the base activation runs.
            if (velretorViewer != null)
                velretorViewer.Active = true;
            base.OnActivated(e);
            // Any exception from refreshing the view text is swallowed, so activation still
            // completes.
            try
            {
                GetChangeViewText();
            }
            catch { }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Mirrors OnActivated: the viewer is made inactive before the base handler runs.
            if (velretorViewer != null)
                velretorViewer.Active = false;

            base.OnDeactivate(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent and docked to fill ClientPanel, so it needs no manual
        /// layout.
        /// </summary>
        private VELRETORViewer velretorViewer;
        public VELRETORFontDialog velretorFontDialog;
        /// <summary>
        /// Designer layout: caption bar, ClientPanel holding the viewer, and DPI scaling based on
        /// 96 DPI.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.velretorViewer = new VELRETORViewer();
            this.velretorFontDialog = new VELRETORFontDialog(this.components);
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font(Config.FontNameForm, 10F, System.Drawing.FontStyle.Regular);
            this.captionBar.Size = new System.Drawing.Size(334, 32);
            this.captionBar.Text = "ViewerWnd";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.velretorViewer);
            this.ClientPanel.Size = new System.Drawing.Size(334, 179);
            // 
            // velretorViewer
            // 
            this.velretorViewer.BackColor = System.Drawing.Color.White;
            this.velretorViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velretorViewer.EnableScrollSelectline = true;
            this.velretorViewer.Location = new System.Drawing.Point(0, 0);
            this.velretorViewer.Name = "velretorViewer";
            this.velretorViewer.SelectColor = System.Drawing.SystemColors.ActiveCaption;
            this.velretorViewer.Size = new System.Drawing.Size(334, 179);
            this.velretorViewer.TabIndex = 0;
            // 
            // ViewerWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(338, 215);
            this.ClientSizeMain = new System.Drawing.Size(334, 179);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "ViewerWnd";
            this.Text = "ViewerWnd";
            this.Resize += new System.EventHandler(this.ViewerWnd_Resize);
            this.ClientPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
