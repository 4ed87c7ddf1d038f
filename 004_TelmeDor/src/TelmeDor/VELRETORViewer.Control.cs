using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Read-only text viewer. It shows Lines (one ViewerStruct a line, filled by the caller or
    /// read from a file by ViewClass on a worker thread), a selected line, scroll bars and an
    /// optional status bar with the line number, messages and a search box (SearchTextClass and
    /// SearchNrTextClass run the searches on worker threads and report back through Invoke).
    /// </summary>
    public class VELRETORViewer : UserControl
    {
        #region delegates and events
        public delegate void ReadReadyDelegate(string exceptionMess, int maxCharIndex, long readPos, int status, int openNr, int openNrSub, string path);
        public delegate void ReadNextScrollDelegate(int lineIndex, long selectPos, int openNr, int openNrSub);
        public delegate void SearchReadyDelegate(int indexText, int selectLine);
        public delegate void SearchNrReadyDelegate(int startPos, int endPos);
        public delegate void EventErrorTextDelegate(string errorText, EventArgs e);
        public delegate void EventOpenChangeDelegate(string openFilename);
        public delegate void EventScrollAutoChangedDelegate(object sender, EventArgs e);
        public delegate void EventSelectLineChangeDelegate(int line, bool changescroll);

        /// <summary>Called by ViewClass when the file has been read (or could not be).</summary>
        public ReadReadyDelegate ReadReady;
        /// <summary>Called by ViewClass when the line to select has been read.</summary>
        public ReadNextScrollDelegate ReadNextScroll;
        /// <summary>Called by the worker threads with an exception text.</summary>
        public ReadReadyDelegate SetErrorMess;
        public SearchReadyDelegate SearchReady;
        public SearchNrReadyDelegate SearchNrReady;

        public event EventErrorTextDelegate EventErrorText;
        public event EventOpenChangeDelegate EventOpenChange;
        public event EventScrollAutoChangedDelegate EventScrollAutoChanged;
        public event EventSelectLineChangeDelegate EventSelectLineChange;
        public event DataButtons.EventDataButtonStateChangeDelegate EventDataButtonStateChange
        {
            add { dataButtons.EventDataButtonStateChange += value; }
            remove { dataButtons.EventDataButtonStateChange -= value; }
        }
        #endregion

        /// <summary>A new search starts from the selected line instead of going on from the last match.</summary>
        public static bool SearchNew = true;

        public List<ViewerStruct> Lines = new List<ViewerStruct>();

        private VScrollBar vScroll = new VScrollBar();
        private HScrollBar hScroll = new HScrollBar();
        private Panel statusPanel = new Panel();
        private Label statusLabel = new Label();
        private Label upperStatusLabel = new Label();
        private TextBox searchBox = new TextBox();
        private DataButtons dataButtons = new DataButtons();

        private int fSelectLine = -1;
        private int fSelectChar = 0;
        private int hMax = 0;
        private int hMaxIndex = -1;
        private string fFileName = "";
        private long fFileLength = 0;
        private int openNr = 0;
        private ViewClass viewClass = null;
        private Thread workThread = null;
        private SearchTextClass searchClass = null;
        private string fErrorMessage = "";
        private string[] upperMessages = new string[4];

        private Color fColorSelectedText = SystemColors.HighlightText;
        private Color fColorSelectedBack = SystemColors.Highlight;
        private Color fColorInactiveBack = SystemColors.InactiveCaption;
        private Color fColorEditText = SystemColors.WindowText;
        private Color fColorActiveForm = SystemColors.Control;
        private Color fColorActiveBack = SystemColors.Window;
        private Color fColorError = Color.Red;
        private Color fColorComment = Color.Green;
        private Color fColorCommentSelect = Color.LightGreen;
        private Color fSelectColor = Color.Empty;

        public VELRETORViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            ReadReady = new ReadReadyDelegate(PerformReadReady);
            ReadNextScroll = new ReadNextScrollDelegate(PerformReadNextScroll);
            SetErrorMess = new ReadReadyDelegate(PerformSetErrorMess);
            SearchReady = new SearchReadyDelegate(PerformSearchReady);
            SearchNrReady = new SearchNrReadyDelegate(PerformSearchNrReady);

            vScroll.Dock = DockStyle.Right;
            vScroll.Scroll += new ScrollEventHandler(scroll_Scroll);
            hScroll.Dock = DockStyle.Bottom;
            hScroll.Scroll += new ScrollEventHandler(scroll_Scroll);
            statusPanel.Dock = DockStyle.Bottom;
            statusPanel.Height = Font.Height + 8;
            statusPanel.Visible = false;
            statusLabel.Dock = DockStyle.Fill;
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            searchBox.Dock = DockStyle.Right;
            searchBox.Width = 150;
            searchBox.Visible = false;
            searchBox.KeyDown += new KeyEventHandler(searchBox_KeyDown);
            upperStatusLabel.Dock = DockStyle.Top;
            upperStatusLabel.Visible = false;
            upperStatusLabel.Height = Font.Height + 4;
            statusPanel.Controls.Add(statusLabel);
            statusPanel.Controls.Add(searchBox);
            dataButtons.Dock = DockStyle.Right;
            dataButtons.Visible = false;
            Controls.Add(vScroll);
            Controls.Add(hScroll);
            Controls.Add(dataButtons);
            Controls.Add(statusPanel);
            Controls.Add(upperStatusLabel);
            BackColor = fColorActiveBack;
        }

        #region properties
        public bool Active = true;
        public bool EnableScrollSelectline = false;
        public bool DisableListSub = false;
        public bool ListMD8 = false;
        public bool ListMD9 = false;
        public int ProgramLevel = 0;
        public int ProgramRepeat = 0;
        public bool bMouseToResize = false;
        public string TextTime = "";
        public bool EnableInfo = false;
        public bool EnabledSBL = false;
        public string SBLsentence = "";
        public bool StatusSearchLower = false;
        public bool StatusSearchRowNumber = false;
        private int fProgramLevelMax = 0;
        private int fChIndex = -1;
        private List<OpenList> openList = new List<OpenList>();

        public int ProgramLevelMax { set { fProgramLevelMax = value; } }

        public void SetChIndex(int value)
        {
            fChIndex = value;
        }

        public Color SelectColor
        {
            get { return fSelectColor; }
            set { fSelectColor = value; Invalidate(); }
        }

        private bool fWordWrap = false;
        /// <summary>Long lines are cut at the right edge instead of scrolling sideways.</summary>
        public bool WordWrap
        {
            get { return fWordWrap; }
            set { fWordWrap = value; SetScrollBar(); }
        }

        private bool fScrollAutoEnabled = false;
        /// <summary>While set, the view follows the last line as lines are added.</summary>
        public bool ScrollAutoEnabled
        {
            get { return fScrollAutoEnabled; }
            set
            {
                if (fScrollAutoEnabled != value)
                {
                    fScrollAutoEnabled = value;
                    if (EventScrollAutoChanged != null) EventScrollAutoChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool StatusVisible
        {
            get { return statusPanel.Visible; }
            set { statusPanel.Visible = value; RefreshStatusControl(); }
        }

        private bool fStatusOnlyRow = false;
        /// <summary>The status bar shows only the line number, not the file name.</summary>
        public bool StatusOnlyRow
        {
            get { return fStatusOnlyRow; }
            set { fStatusOnlyRow = value; RefreshStatusControl(); }
        }

        public bool StatusSearchVisible
        {
            get { return searchBox.Visible; }
            set { searchBox.Visible = value; }
        }

        public bool StatusSearchEnable
        {
            get { return searchBox.Enabled; }
            set { searchBox.Enabled = value; }
        }

        public bool StatusUpperVisible
        {
            get { return upperStatusLabel.Visible; }
            set { upperStatusLabel.Visible = value; }
        }

        public bool DataButtonsShow
        {
            get { return dataButtons.Visible; }
            set { dataButtons.Visible = value; }
        }

        public DataButtons.DataButtonsItemCollection DataButtonsItems
        {
            get { return dataButtons.Items; }
            set { dataButtons.Items = value; dataButtons.Invalidate(); }
        }

        public bool DataButtonsEnabled
        {
            get { return dataButtons.Enabled; }
            set { dataButtons.Enabled = value; }
        }

        public void DataButtonsRefresh()
        {
            dataButtons.Refresh();
        }

        public List<OpenList> GetOpenListItems
        {
            get { return openList; }
        }

        public List<OpenList> SetOpenListItems
        {
            set { openList = (value != null) ? value : new List<OpenList>(); }
        }

        /// <summary>First character of the selected line (as a character offset in the file).</summary>
        public int FirstScrollChar
        {
            set { SetActLineCharNr(value, true, -1, -1); }
        }
        #endregion

        #region colours
        public void SetColors(Color selectedText, Color selectedBack, Color inactiveBack, Color editText, Color activeForm,
            Color activeBack, Color error, Color comment, Color commentSelect)
        {
            fColorSelectedText = selectedText;
            fColorSelectedBack = selectedBack;
            fColorInactiveBack = inactiveBack;
            fColorEditText = editText;
            fColorActiveForm = activeForm;
            fColorActiveBack = activeBack;
            fColorError = error;
            fColorComment = comment;
            fColorCommentSelect = commentSelect;
            BackColor = activeBack;
            ForeColor = editText;
            statusPanel.BackColor = activeForm;
            Invalidate();
        }
        #endregion

        #region lines, selection, scrolling
        private int LineHeight
        {
            get { return Math.Max(1, Font.Height); }
        }

        private Rectangle TextArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                r.Width -= vScroll.Visible ? vScroll.Width : 0;
                if (dataButtons.Visible) r.Width -= dataButtons.Width;
                r.Height -= (hScroll.Visible ? hScroll.Height : 0) + (statusPanel.Visible ? statusPanel.Height : 0);
                if (upperStatusLabel.Visible) { r.Y += upperStatusLabel.Height; r.Height -= upperStatusLabel.Height; }
                return r;
            }
        }

        private int VisibleRows
        {
            get { return Math.Max(1, TextArea.Height / LineHeight); }
        }

        /// <summary>Removes every line; with resetScroll the scroll positions and the selection start again.</summary>
        public void ClearAllItems(bool resetScroll)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(ClearAllItems), resetScroll);
                return;
            }
            Lines.Clear();
            hMax = 0;
            hMaxIndex = -1;
            if (resetScroll)
            {
                fSelectLine = -1;
                vScroll.Value = 0;
                hScroll.Value = 0;
            }
            SetScrollBar();
        }

        /// <summary>Widest line so far (in pixels) and its index; -1 starts again.</summary>
        public void SetHmax(int length, int index)
        {
            if (length < 0)
            {
                hMax = 0;
                hMaxIndex = -1;
            }
            else if (length > hMax)
            {
                hMax = length;
                hMaxIndex = index;
            }
        }

        /// <summary>Sets the scroll bars for the lines now held and repaints.</summary>
        public void SetScrollBar()
        {
            int rows = VisibleRows;
            vScroll.Minimum = 0;
            vScroll.LargeChange = rows;
            vScroll.Maximum = Math.Max(0, Lines.Count - 1);
            vScroll.Enabled = Lines.Count > rows;
            if (vScroll.Value > Math.Max(0, Lines.Count - rows)) vScroll.Value = Math.Max(0, Lines.Count - rows);
            int width = Math.Max(1, TextArea.Width);
            hScroll.Minimum = 0;
            hScroll.LargeChange = width;
            hScroll.Maximum = fWordWrap ? 0 : Math.Max(0, hMax + 4);
            hScroll.Enabled = !fWordWrap && hMax > width;
            if (!hScroll.Enabled) hScroll.Value = 0;
            if (fScrollAutoEnabled && Lines.Count > rows) vScroll.Value = Lines.Count - rows;
            RefreshStatusControl();
            Invalidate();
        }

        /// <summary>pos below 0 brings the selected line into view; else the first line shown.</summary>
        public void ScrollSetPos(int pos)
        {
            int max = Math.Max(0, Lines.Count - VisibleRows);
            if (pos < 0)
            {
                int line = Math.Max(0, fSelectLine);
                if (line < vScroll.Value || line >= vScroll.Value + VisibleRows) pos = line - VisibleRows / 2;
                else pos = vScroll.Value;
            }
            vScroll.Value = Math.Max(0, Math.Min(max, pos));
            Invalidate();
        }

        public void ScrollWheel(int clicks, int delta)
        {
            int step = -delta / 120 * SystemInformation.MouseWheelScrollLines;
            if (step == 0) step = delta > 0 ? -1 : 1;
            ScrollSetPos(vScroll.Value + step);
            if (EnableScrollSelectline && Lines.Count > 0)
                SelectLine(Math.Max(0, Math.Min(Lines.Count - 1, fSelectLine + step)), false);
        }

        public int GetLine()
        {
            return fSelectLine;
        }

        /// <summary>The text of the selected line, or "" when none is selected.</summary>
        public string GetActLine()
        {
            return (fSelectLine >= 0 && fSelectLine < Lines.Count) ? Lines[fSelectLine].strLine : "";
        }

        /// <summary>Character offset of the selected line's start in the text.</summary>
        public int GetLineChar()
        {
            int pos = 0;
            for (int i = 0; i < fSelectLine && i < Lines.Count; i++) pos += Lines[i].iCharNumber;
            return pos;
        }

        public int GetLineActLength()
        {
            return (fSelectLine >= 0 && fSelectLine < Lines.Count) ? Lines[fSelectLine].iCharNumber : 0;
        }

        /// <summary>The line that holds the character offset charNr.</summary>
        public int CharToLineNumber(int charNr)
        {
            int pos = 0;
            for (int i = 0; i < Lines.Count; i++)
            {
                pos += Lines[i].iCharNumber;
                if (charNr < pos) return i;
            }
            return Lines.Count - 1;
        }

        public void SetActLineCharNr(int charNumber, bool scrollto, int brLevel, int iterNr)
        {
            fSelectChar = charNumber;
            if (Lines.Count > 0) SetLine(CharToLineNumber(charNumber), scrollto, charNumber, brLevel, iterNr);
        }

        public void SetLine(int rowNumber)
        {
            SetLine(rowNumber, true, -1, -1, 0);
        }

        /// <summary>Selects the line; with scrollto it is brought into view.</summary>
        public void SetLine(int rowNumber, bool scrollto, long charNr, int brLevel, int iterNr)
        {
            if (Lines.Count == 0) { fSelectLine = -1; Invalidate(); return; }
            SelectLine(Math.Max(0, Math.Min(Lines.Count - 1, rowNumber)), scrollto);
        }

        private void SelectLine(int line, bool scrollto)
        {
            bool changed = fSelectLine != line;
            fSelectLine = line;
            if (scrollto) ScrollSetPos(-1);
            RefreshStatusControl();
            Invalidate();
            if (changed && EventSelectLineChange != null) EventSelectLineChange(line, scrollto);
        }

        private void scroll_Scroll(object sender, ScrollEventArgs e)
        {
            Invalidate();
        }
        #endregion

        #region status bar
        public void RefreshStatusControl()
        {
            if (!statusPanel.Visible) return;
            string statusText = (fSelectLine + 1).ToString() + "/" + Lines.Count.ToString();
            if (!fStatusOnlyRow && fFileName.Length > 0) statusText = fFileName + "  " + statusText;
            if (TextTime.Length > 0) statusText += "  " + TextTime;
            if (fErrorMessage.Length > 0) statusText += "  " + fErrorMessage;
            statusLabel.Text = statusText;
            statusLabel.ForeColor = fErrorMessage.Length > 0 ? fColorError : ForeColor;
        }

        public void SetErrorMessage(string error)
        {
            fErrorMessage = error ?? "";
            RefreshStatusControl();
        }

        /// <summary>Shows text in field nr of the upper status line.</summary>
        public void SetMsgToUpperStatus(int nr, string text)
        {
            if (nr < 0 || nr >= upperMessages.Length) return;
            upperMessages[nr] = text;
            upperStatusLabel.Text = string.Join("  ", upperMessages).Trim();
        }

        public void Settextbox(string sz)
        {
            searchBox.Text = sz;
        }

        /// <summary>Reads the search box: a row number goes to that line, other text is searched forwards.</summary>
        public void GetSearchMessage()
        {
            int row;
            if (StatusSearchRowNumber && int.TryParse(searchBox.Text, out row)) SetLine(row - 1);
            else SearchString(true, false);
        }

        /// <summary>Takes the search box text over to the status line.</summary>
        public void GetChangeViewText()
        {
            RefreshStatusControl();
        }

        public void DeleteSearchState()
        {
            if (searchClass != null) searchClass.WorkBreak = true;
            searchClass = null;
            SearchNew = true;
            fErrorMessage = "";
            RefreshStatusControl();
        }

        private void searchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                GetSearchMessage();
                e.Handled = true;
            }
        }
        #endregion

        #region file
        public string GetFileName()
        {
            return fFileName;
        }

        public long GetFileLength()
        {
            return fFileLength;
        }

        /// <summary>Starts reading the file into the lines on a worker thread; false when it does not exist.</summary>
        public bool OpenText(string fileName, bool bNew, long lPosSelect)
        {
            // The worker measures with CreateGraphics; the window must already belong to this thread.
            if (!IsHandleCreated) CreateHandle();
            StopWork();
            bool changed = fFileName != fileName;
            fFileName = fileName ?? "";
            fErrorMessage = "";
            FileInfo fi = fFileName.Length > 0 ? new FileInfo(fFileName) : null;
            bool exists = fi != null && fi.Exists;
            fFileLength = exists ? fi.Length : 0;
            FileStream fs = null;
            StreamReader sr = null;
            if (exists)
            {
                try
                {
                    fs = new FileStream(fFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    sr = new StreamReader(fs, Config.EncodingDefault);
                }
                catch (Exception ex)
                {
                    fErrorMessage = ex.Message;
                }
            }
            openNr++;
            viewClass = new ViewClass(this, fFileName, false, lPosSelect, fs, sr, openNr);
            viewClass.RowNumber = VisibleRows;
            workThread = new Thread(new ThreadStart(viewClass.DoWork));
            workThread.IsBackground = true;
            workThread.Start();
            if (changed && EventOpenChange != null) EventOpenChange(fFileName);
            return exists;
        }

        /// <summary>Starts a search for the search box text from the selected line.</summary>
        public bool SearchString(bool bFront, bool bFirst)
        {
            string searchText = searchBox.Text;
            if (searchText.Length == 0 || Lines.Count == 0) return false;
            if (searchClass != null) searchClass.WorkBreak = true;
            FileStream fs = null;
            StreamReader sr = null;
            if (File.Exists(fFileName))
            {
                fs = new FileStream(fFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                sr = new StreamReader(fs, Config.EncodingDefault);
            }
            searchClass = new SearchTextClass(this, searchText, SearchNew ? -1 : fSelectChar, openNr, fs, sr);
            searchClass.WorkLower = StatusSearchLower;
            searchClass.WorkFront = bFront;
            searchClass.WorkFirst = bFirst;
            Thread t = new Thread(new ThreadStart(searchClass.DoWork));
            t.IsBackground = true;
            t.Start();
            return true;
        }

        private void StopWork()
        {
            if (viewClass != null) viewClass.WorkBreak = true;
            if (workThread != null && workThread.IsAlive) workThread.Join(2000);
            workThread = null;
            viewClass = null;
        }

        private void PerformReadReady(string exceptionMess, int maxCharIndex, long readPos, int status, int nr, int nrSub, string path)
        {
            if (nr != openNr) return;
            if (maxCharIndex >= 0 && maxCharIndex < Lines.Count) SetHmax(Lines[maxCharIndex].iLineLength, maxCharIndex);
            hMax = 0;
            for (int i = 0; i < Lines.Count; i++) SetHmax(Lines[i].iLineLength, i);
            if (exceptionMess != null && exceptionMess.Length > 0) SetErrorMessage(exceptionMess);
            if (fSelectLine >= Lines.Count) fSelectLine = Lines.Count - 1;
            if (fSelectLine < 0 && Lines.Count > 0) fSelectLine = 0;
            SetScrollBar();
        }

        private void PerformReadNextScroll(int lineIndex, long selectPos, int nr, int nrSub)
        {
            if (nr != openNr) return;
            SetLine(lineIndex, true, selectPos, -1, 0);
        }

        private void PerformSetErrorMess(string exceptionMess, int maxCharIndex, long readPos, int status, int nr, int nrSub, string path)
        {
            SetErrorMessage(exceptionMess);
            if (EventErrorText != null) EventErrorText(exceptionMess, EventArgs.Empty);
        }

        private void PerformSearchReady(int indexText, int selectLine)
        {
            searchClass = null;
            if (indexText < 0)
            {
                SearchNew = true;
                SetErrorMessage(ResourceDirectory.EditorTextNotFound);
                return;
            }
            SearchNew = false;
            fErrorMessage = "";
            fSelectChar = indexText;
            SetLine(selectLine, true, indexText, -1, 0);
        }

        private void PerformSearchNrReady(int startPos, int endPos)
        {
            if (startPos >= 0) SetActLineCharNr(startPos, true, -1, -1);
        }
        #endregion

        #region painting and input
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle area = TextArea;
            using (SolidBrush back = new SolidBrush(Active ? fColorActiveBack : fColorInactiveBack))
                g.FillRectangle(back, area);
            int lh = LineHeight;
            int first = vScroll.Value;
            int xoff = area.X + 2 - hScroll.Value;
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            if (fWordWrap) sf.Trimming = StringTrimming.EllipsisCharacter;
            for (int i = first; i < Lines.Count && (i - first) * lh < area.Height; i++)
            {
                Rectangle row = new Rectangle(area.X, area.Y + (i - first) * lh, area.Width, lh);
                string lineText = Lines[i].strLine ?? "";
                Color fore = ForeColor;
                if (i == fSelectLine)
                {
                    Color selBack = fSelectColor.IsEmpty ? fColorSelectedBack : fSelectColor;
                    using (SolidBrush selBrush = new SolidBrush(selBack)) g.FillRectangle(selBrush, row);
                    fore = fColorSelectedText;
                }
                Rectangle textRect = fWordWrap ? new Rectangle(area.X + 2, row.Y, area.Width - 2, lh) : new Rectangle(xoff, row.Y, Math.Max(area.Width, hMax + 8), lh);
                using (SolidBrush brush = new SolidBrush(fore))
                    g.DrawString(lineText, Font, brush, textRect, sf);
            }
            sf.Dispose();
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetScrollBar();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            statusPanel.Height = Font.Height + 8;
            upperStatusLabel.Height = Font.Height + 4;
            SetScrollBar();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            Rectangle area = TextArea;
            if (area.Contains(e.Location) && Lines.Count > 0)
            {
                int line = vScroll.Value + (e.Y - area.Y) / LineHeight;
                if (line < Lines.Count) SelectLine(line, false);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollWheel(e.Delta / 120, e.Delta);
            base.OnMouseWheel(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: case Keys.Left: case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (Lines.Count > 0)
            {
                int line = Math.Max(0, fSelectLine);
                switch (e.KeyCode)
                {
                    case Keys.Up: SelectLine(Math.Max(0, line - 1), true); e.Handled = true; break;
                    case Keys.Down: SelectLine(Math.Min(Lines.Count - 1, line + 1), true); e.Handled = true; break;
                    case Keys.PageUp: SelectLine(Math.Max(0, line - VisibleRows), true); e.Handled = true; break;
                    case Keys.PageDown: SelectLine(Math.Min(Lines.Count - 1, line + VisibleRows), true); e.Handled = true; break;
                    case Keys.Home: SelectLine(0, true); e.Handled = true; break;
                    case Keys.End: SelectLine(Lines.Count - 1, true); e.Handled = true; break;
                    case Keys.Left: if (hScroll.Enabled) { hScroll.Value = Math.Max(0, hScroll.Value - 20); Invalidate(); } e.Handled = true; break;
                    case Keys.Right: if (hScroll.Enabled) { hScroll.Value = Math.Min(Math.Max(0, hScroll.Maximum - hScroll.LargeChange + 1), hScroll.Value + 20); Invalidate(); } e.Handled = true; break;
                }
            }
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopWork();
                if (searchClass != null) searchClass.WorkBreak = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
