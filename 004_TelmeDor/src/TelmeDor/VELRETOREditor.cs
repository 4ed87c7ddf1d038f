using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// The editor of CalraDor's EditorWnd: VELRETORBigTextBox plus the
    /// members EditorWnd calls. Clicks on the status line and selection changes made by the user
    /// are reported through events. The wizard of a line is its turning cycle (G76) or a form page
    /// named after one of its words (Config.PathForms + "G81.htm"); it is opened through
    /// TurningCycleEvent or MacroEditorEvent, and while WizardOn the page is shown beside the text.
    /// </summary>
    public class VELRETOREditor : VELRETORBigTextBox
    {
        public delegate void EventSelChangedDelegate(Control sender, int value, bool bymouse);
        public delegate string MacroEditorDelagate(string iInputString, string iUrl);
        public delegate string delTurningCycleDlg(int code, string iInput);

        // Raised on a click in the status line; GetChangeModeClick and GetChangeOverClick tell
        // which field was hit.
        public event EventHandler EventClickStatus;

        /// <summary>
        /// Raised when the user moves the caret or the selection by mouse or key. The value is the
        /// selection length, or -1 when nothing is selected.
        /// </summary>
        public event EventSelChangedDelegate EventSelectionChanged;

        // Both return the new text of the line; an empty answer leaves the line as it was.
        public event MacroEditorDelagate MacroEditorEvent;
        public event delTurningCycleDlg TurningCycleEvent;

        private const int TurningCycleCode = 76;

        private int clickStatusX = -1;
        private int selStartOld = -1;
        private int selLengthOld = -1;
        private bool bLockFocused;

        private bool bWizardOn;
        private bool bWizardAutSize;
        private bool bWizardShown;
        private bool bScriptErrorSupressed;
        private string wizardUrl = "";
        private WebBrowser webBrowserWizard;

        public VELRETOREditor()
        {
            textBox.MouseUp += new MouseEventHandler(textBox_SelMouseUp);
            textBox.KeyUp += new KeyEventHandler(textBox_SelKeyUp);
        }

        public bool CloseFile()
        {
            return CloseFile(false);
        }

        // Puts the selection on the clipboard and removes it from the text.
        public void Cut()
        {
            if (textBox.SelectionLength > 0)
            {
                Clipboard.SetDataObject(textBox.SelectedText);
                TextInsert("");
            }
        }

        public void Paste()
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data != null && data.GetDataPresent(DataFormats.Text))
            {
                TextInsert((string)data.GetData(DataFormats.Text));
            }
        }

        // Selects the caret's line of the view, without its line break.
        public void SelectLine()
        {
            textBox.Select(LineStart(textBox.SelectionStart), CaretLine().Length);
        }

        /// <summary>
        /// While locked the text box is hidden, so a run of edits is drawn once, on unlocking.
        /// </summary>
        public void LockUpdate(bool bLock)
        {
            if (bLock)
            {
                bLockFocused = textBox.Focused;
                textBox.Visible = false;
            }
            else
            {
                textBox.Visible = true;
                if (bLockFocused)
                {
                    textBox.Focus();
                }
            }
        }

        // The character at index of the view, or '\0' outside the text.
        public char GetcharFromPos(int index)
        {
            if (index < 0 || index >= textBox.TextLength)
            {
                return '\0';
            }
            return GetCharText(index);
        }

        // Characters between the start of the caret's line and the caret.
        public int GetColNumber
        {
            get
            {
                return textBox.SelectionStart - LineStart(textBox.SelectionStart);
            }
        }

        /// <summary>
        /// True when the last status line click hit the modified field, which OnPaint draws left of
        /// the insert/overwrite field.
        /// </summary>
        public bool GetChangeModeClick()
        {
            float right = this.Width - 5 - ModeFieldWidth() + measDif;
            return clickStatusX >= 0 && clickStatusX >= right - measM1 && clickStatusX < right;
        }

        // True when the last status line click hit the insert/overwrite field at the right end.
        public bool GetChangeOverClick()
        {
            return clickStatusX >= 0 && clickStatusX >= this.Width - 5 - ModeFieldWidth() + measDif;
        }

        // Back to insert mode; the Insert key still toggles.
        public void SetInsertMode()
        {
            bInsert = true;
            this.Invalidate();
        }

        public bool WizardOn
        {
            get
            {
                return bWizardOn;
            }
            set
            {
                bWizardOn = value;
                textBox_Wizard(true);
            }
        }

        /// <summary>
        /// With auto size the wizard pane takes room only while the caret's line has a page;
        /// without it, the pane keeps half the width while the wizard is on.
        /// </summary>
        public bool WizardAutSize
        {
            get
            {
                return bWizardAutSize;
            }
            set
            {
                bWizardAutSize = value;
                textBox_Wizard(true);
            }
        }

        // Script errors of the pages in the wizard pane are not shown.
        public bool ScriptErrorSupressed
        {
            get
            {
                return bScriptErrorSupressed;
            }
            set
            {
                bScriptErrorSupressed = value;
                if (webBrowserWizard != null)
                {
                    webBrowserWizard.ScriptErrorsSuppressed = value;
                }
            }
        }

        // True when the caret's line has a wizard.
        public bool WizardExits
        {
            get
            {
                return WizardCode(CaretLine()) != "";
            }
        }

        /// <summary>
        /// With preview, only the wizard pane follows the caret's line. Without it, the wizard of
        /// the line is opened, and a non-empty answer replaces the line.
        /// </summary>
        public void textBox_Wizard(bool preview)
        {
            int start = LineStart(textBox.SelectionStart);
            string line = CaretLine();
            string code = WizardCode(line);
            if (preview)
            {
                ShowWizard(code != "" && File.Exists(WizardPage(code)) ? WizardPage(code) : "");
                return;
            }

            string answer = "";
            if (code == "G" + TurningCycleCode)
            {
                if (TurningCycleEvent != null)
                {
                    answer = TurningCycleEvent(TurningCycleCode, line);
                }
            }
            else if (code != "" && MacroEditorEvent != null)
            {
                answer = MacroEditorEvent(line, WizardPage(code));
            }

            if (!String.IsNullOrEmpty(answer))
            {
                textBox.Select(start, line.Length);
                TextInsert(answer);
            }
        }

        /// <summary>
        /// The status line is the strip under the text box; a click there is kept for
        /// GetChangeModeClick and GetChangeOverClick while EventClickStatus runs.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Y >= this.Height - iHeight && EventClickStatus != null)
            {
                clickStatusX = e.X;
                EventClickStatus(this, EventArgs.Empty);
                clickStatusX = -1;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (webBrowserWizard != null)
            {
                LayoutWizard();
            }
        }

        private float ModeFieldWidth()
        {
            return bInsert ? measM2 : measM3;
        }

        private int LineStart(int index)
        {
            return index > 0 ? textBox.Text.LastIndexOf('\n', index - 1) + 1 : 0;
        }

        // The caret's line of the view without its line break.
        private string CaretLine()
        {
            int start = LineStart(textBox.SelectionStart);
            int end = textBox.Text.IndexOf('\n', start);
            return textBox.Text.Substring(start, (end < 0 ? textBox.TextLength : end) - start).TrimEnd('\r');
        }

        private string WizardPage(string code)
        {
            return Path.GetFullPath(Config.PathForms + code + ".htm");
        }

        /// <summary>
        /// The first word of the line, a letter with its digits such as "G76", that has a wizard:
        /// the turning cycle or a form page. "" when no word has one.
        /// </summary>
        private string WizardCode(string line)
        {
            string word = "";
            foreach (char c in line.ToUpper() + " ")
            {
                if (word.Length > 0 && Char.IsDigit(c))
                {
                    word += c;
                    continue;
                }
                if (word.Length > 1 && (word == "G" + TurningCycleCode || File.Exists(WizardPage(word))))
                {
                    return word;
                }
                word = Char.IsLetter(c) ? c.ToString() : "";
            }
            return "";
        }

        private void ShowWizard(string url)
        {
            bool show = bWizardOn && (!bWizardAutSize || url != "");
            if (show && webBrowserWizard == null)
            {
                webBrowserWizard = new WebBrowser();
                webBrowserWizard.ScriptErrorsSuppressed = bScriptErrorSupressed;
                this.Controls.Add(webBrowserWizard);
            }
            if (webBrowserWizard == null)
            {
                return;
            }
            if (url != wizardUrl)
            {
                wizardUrl = url;
                webBrowserWizard.Navigate(url != "" ? url : "about:blank");
            }
            bWizardShown = show;
            webBrowserWizard.Visible = show;
            LayoutWizard();
        }

        // The pane sits right of the scroll bar; the text box gives up its width.
        private void LayoutWizard()
        {
            int pane = bWizardShown ? this.Width / 2 : 0;
            textBox.Width = this.Width - vScrollBar1.Width - numb_size - pane;
            vScrollBar1.Left = textBox.Right;
            if (pane > 0)
            {
                webBrowserWizard.Bounds = new Rectangle(vScrollBar1.Right, 0, pane, textBox.Height);
            }
        }

        private void textBox_SelMouseUp(object sender, MouseEventArgs e)
        {
            SelectionCheck(true);
        }

        private void textBox_SelKeyUp(object sender, KeyEventArgs e)
        {
            SelectionCheck(false);
        }

        private void SelectionCheck(bool bymouse)
        {
            if (textBox.SelectionStart == selStartOld && textBox.SelectionLength == selLengthOld)
            {
                return;
            }
            selStartOld = textBox.SelectionStart;
            selLengthOld = textBox.SelectionLength;
            if (bWizardOn)
            {
                textBox_Wizard(true);
            }
            if (EventSelectionChanged != null)
            {
                EventSelectionChanged(this, textBox.SelectionLength > 0 ? textBox.SelectionLength : -1, bymouse);
            }
        }
    }
}
