/*
 * Text box that inserts characters sent from on-screen keys and, in restricted mode, filters typed
 * keys in OnKeyPress. Restricted mode allows digits, backspace and a single '.', toggles a leading
 * '-' or 'I' marker in place, allows at most one '#', and turns ',' into '.'. Ctrl+X, Ctrl+C and
 * Ctrl+V set flagCopy in OnKeyDown, so the following KeyPress is not suppressed by the non-digit
 * rule. Gaining and losing focus are reported to VELRETOREventClass; callrun keeps a focus loss
 * during that report from sending a hide notice.
 */
using System;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// RichTextBox for operator input. When bAllEnabled is false, typing is limited to digits,
    /// backspace and a few markers. Entering and leaving are reported through VELRETOREventClass,
    /// and a long press is reported through SelectionTextChanged with the value -22.
    /// </summary>
    public class VELRETORRichTextbox : RichTextBox
    {
        public int IndexItemNr = -1;
        /// <summary>
        /// Tick count at mouse down, used by OnMouseUp to measure how long the press lasted.
        /// </summary>
        private long startdown;
        private int startx = 0;
        private int starty = 0;
        /// <summary>
        /// True only while OnGotFocus is sending its show notice; OnLostFocus checks it.
        /// </summary>
        private bool callrun = false;
        bool bInputFocus = false;
        
        /// <summary>
        /// When false, OnKeyPress and SendCharText limit input and the focus notices flag the box
        /// as restricted.
        /// </summary>
        bool bAllEnabled = true;
        /// <summary>
        /// Set by the latest key down when it was Ctrl+X, Ctrl+C or Ctrl+V.
        /// </summary>
        bool flagCopy = false;
        /// <summary>
        /// Allows toggling the "I" marker with 'i' or 'I' in restricted mode.
        /// </summary>
        bool bIncrement = false;
        /// <summary>
        /// Allows a single decimal point, typed as '.' or ','.
        /// </summary>
        bool bDec = true;
        bool bHash = false;
        /// <summary>
        /// Allows toggling a minus sign with 'm' or '-' in restricted mode.
        /// </summary>
        bool bNegative = true;
        /// <summary>
        /// Scratch values for the key handling: the end of the selection, the saved caret position
        /// and the caret shift caused by a toggle.
        /// </summary>
        int cutIndex = 0;
        int saveStart = 0;
        int offset = 0;

        private System.ComponentModel.IContainer components;

        private EventMultiTouchMoveDelegate _eMultiTM;
        public delegate void EventMultiTouchMoveDelegate(Control control, byte type, int movex, int movey);

        private EventSelChangedDelegate _eSel;
        public delegate void EventSelChangedDelegate(Control sender, int value, EventArgs e);
        

        public bool FocusedEnter
        {
            get { return bInputFocus; }
        }
        
        /// <summary>
        /// Handlers receive this box as the sender.
        /// </summary>
        private void EventMultiTouchMoveFire(Control control, byte type, int movex, int movey)
        {
            if (_eMultiTM != null) _eMultiTM(this, type, movex, movey);
        }

        public event EventMultiTouchMoveDelegate EventMultiTouchMove
        {
            add
            {
                _eMultiTM += value;
            }
            remove
            {
                _eMultiTM -= value;
            }
        }

        /// <summary>
        /// In this class the only value sent is -22, from a long press.
        /// </summary>
        private void SelectionTextChangedFire(int value)
        {
            if (_eSel != null) _eSel(this, value, new EventArgs());
        }

        public event EventSelChangedDelegate SelectionTextChanged
        {
            add
            {
                _eSel += value;
            }
            remove
            {
                _eSel -= value;
            }
        }

        public VELRETORRichTextbox()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Replaces the selection with the character at the caret. In restricted mode only digits,
        /// and '.' when bDec is set, are inserted.
        /// </summary>
        public void SendCharText(char chartext)
        {
            if (this.Enabled && !this.ReadOnly)
            {
                if (bAllEnabled || Char.IsNumber(chartext) || (bDec && chartext == '.'))
                {
                    int start = this.SelectionStart;
                    this.SelectedText = chartext.ToString();
                    this.ScrollToCaret();
               }
            }
        }

        /// <summary>
        /// Accepts whole strings only in unrestricted mode.
        /// </summary>
        public void SendText(string sendtext)
        {
            if (this.Enabled && !this.ReadOnly && bAllEnabled)
            {
                int start = this.SelectionStart;
                this.SelectedText = sendtext;
                this.ScrollToCaret();
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // KeyChar 1 is Ctrl+A; it selects all text.
            if (e.KeyChar == 1)
            {
                this.SelectionStart = 0;
                this.SelectionLength = this.TextLength;
            }
            if (!bAllEnabled && !this.ReadOnly)
            {
                cutIndex = this.SelectionStart + this.SelectionLength;
                // The selection is deleted first, then the sign is toggled: every '-' is removed
                // if one exists, otherwise '-' goes after a leading "I" or at the start. Example:
                // "I12" becomes "I-12".
                if (e.KeyChar == 'm' || e.KeyChar == '-')
                {
                    if (bNegative)
                    {
                        saveStart = this.SelectionStart;
                        if (this.SelectionLength > 0)
                        {
                            this.Text = this.Text.Substring(0, this.SelectionStart) +
                                        this.Text.Substring(cutIndex, this.Text.Length - cutIndex);
                            this.Modified = true;
                            this.SelectionStart = saveStart;
                        }
                        if (this.Text.IndexOf("-") != -1)
                        {
                            this.Text = this.Text.Replace("-", "");
                            this.Modified = true;
                            offset = -1;
                        }
                        else
                        {
                            if (this.Text.IndexOf("I") != -1) this.Text = this.Text.Insert(1, "-");
                            else this.Text = "-" + this.Text;
                            this.Modified = true;
                            offset = 1;
                        }
                        // Assigning Text resets the caret, so it is restored shifted by the one
                        // character added or removed; a position of 0 or less is left alone.
                        if (saveStart + offset > 0) this.SelectionStart = (saveStart + offset);
                    }
                }
                // Same pattern for the "I" marker, which is always put first. Example: "-5"
                // becomes "I-5".
                if (bIncrement)
                {
                    if (e.KeyChar == 'i' || e.KeyChar == 'I')
                    {
                        saveStart = this.SelectionStart;
                        if (this.SelectionLength > 0)
                        {
                            this.Text = this.Text.Substring(0, this.SelectionStart) +
                                        this.Text.Substring(cutIndex, this.Text.Length - cutIndex);
                            this.Modified = true;
                            this.SelectionStart = saveStart;
                        }
                        if (this.Text.IndexOf("I") != -1)
                        {
                            this.Text = this.Text.Replace("I", "");
                            this.Modified = true;
                            offset = -1;
                        }
                        else
                        {
                            this.Text = "I" + this.Text;
                            this.Modified = true;
                            offset = 1;
                        }
                        if (saveStart + offset > 0) this.SelectionStart = (saveStart + offset);
                    }
                }
                // ',' inserts '.' at the caret when there is no '.' yet. Example: "12" with the
                // caret at the end becomes "12.". The ',' itself is then suppressed by the
                // non-digit rule below.
                if (e.KeyChar == ',' && bDec && this.Text.IndexOf(".") == -1)
                {
                    saveStart = this.SelectionStart;
                    if (this.SelectionLength > 0)
                    {
                        this.Text = this.Text.Substring(0, this.SelectionStart) +
                                    this.Text.Substring(cutIndex, this.Text.Length - cutIndex);
                        this.SelectionStart = saveStart;
                    }
                    this.Text = this.Text.Insert(this.SelectionStart, ".");
                    this.Modified = true;
                    this.SelectionStart = (saveStart + 1);
                }

                // Suppresses every character except digits, backspace and (with bDec) '.'. This
                // includes the 'm', '-' and 'i' keys, whose effect is already applied to Text
                // above, unless a clipboard shortcut set flagCopy.
                if (!Char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                {
                    if (e.KeyChar == '.' && bDec)
                    {
                    }
                    else
                    {
                        if (!flagCopy) e.Handled = true;
                    }
                }
                // Runs after the rule above and overrides it: '#' passes only with bHash set and
                // no '#' already present.
                if (e.KeyChar == '#')
                {
                    int index = this.Text.IndexOf("#");
                    if (!bHash || index > -1) e.Handled = true;
                    else e.Handled = false;
                }
                // A second '.' is always rejected, even with flagCopy set.
                if (e.KeyChar == '.' && this.Text.IndexOf(".") != -1)
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            flagCopy = (e.Control && (e.KeyCode == Keys.X || e.KeyCode == Keys.V || e.KeyCode == Keys.C));

            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            bInputFocus = false;
            base.OnLeave(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            bInputFocus = true;
            base.OnEnter(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            startdown = DateTime.Now.Ticks;
            startx = e.X;
            starty = e.Y;
            
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A long press must move less than 5 pixels on each axis and last more than 20,000,000
            // ticks, which is 2 seconds at 100 ns per tick.
            if (Math.Abs(startx - e.X) < 5 && Math.Abs(starty - e.Y) < 5)
            {
                if (DateTime.Now.Ticks - startdown > 20000000)
                {
                    SelectionTextChangedFire(-22);
                }
            }
            // Clearing the start time keeps a later mouse up without a mouse down from reading the
            // old press time.
            startdown = 0;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (this.Visible)
            {
                callrun = true;
                // The last argument tells listeners whether the box is in restricted mode.
                VELRETOREventClass.EventShowHideTextboxFire(this, true, !bAllEnabled);
                callrun = false;
            }
            // If the box does not hold focus after the notice, it is made visible and focused
            // again, except while the debugger setting is on.
            if (!this.Focused && !Config.EnabledDebugger)
            {
                this.Visible = true;
                this.Focus();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // A focus loss caused by the show notice in OnGotFocus sends no hide notice.
            if (!callrun)
            {
                VELRETOREventClass.EventShowHideTextboxFire(this, false, !bAllEnabled);
            }

            base.OnLostFocus(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
