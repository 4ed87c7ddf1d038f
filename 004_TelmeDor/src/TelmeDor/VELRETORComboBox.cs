/*
 * Owner-drawn drop-down list with 32 px items that also works as a restricted numeric entry field
 * when AllEnabled is false. Items are drawn by ComboBox_DrawItem, which is hooked only while a
 * window handle exists. Entering and leaving the control raise
 * VELRETOREventClass.EventShowHideTextboxFire with true or false plus !AllEnabled. In restricted
 * mode, OnKeyPress uses the Ctrl+X/C/V flag set just before in OnKeyDown. It accepts digits,
 * backspace and a single point, turns ',' into '.', toggles a minus sign on 'm' or '-', and
 * rejects most other keys.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TelmeDor
{
    public class VELRETORComboBox : ComboBox
    {
        /// <summary>
        /// Set while the enter event is being raised, so a leave that happens during that call does
        /// not raise the matching hide event.
        /// </summary>
        private bool callrun;
        /// <summary>
        /// Switches for the 'I' toggle and for accepting '#'; within this class both stay false.
        /// </summary>
        private bool bIncrement = false, bHash = false;
        /// <summary>
        /// Scratch values for OnKeyPress: the end index of the current selection, the caret
        /// position saved before editing, and the caret shift (+1 or -1) after adding or removing a
        /// sign.
        /// </summary>
        private int cutIndex;
        private int saveStart;
        private int offset;
        /// <summary>
        /// True when the last key down was Ctrl+X, Ctrl+C or Ctrl+V, so the resulting control
        /// character gets past the key filter.
        /// </summary>
        private bool flagCopy;

        /// <summary>
        /// When false, OnKeyPress filters keys as numeric input, and the show/hide event is passed
        /// that state.
        /// </summary>
        public bool AllEnabled  // all enabled in this control
        {
            get
            {
                return bAllEnabled;
            }
            set
            {
                bAllEnabled = value;
            }
        }
        private bool bAllEnabled = true;
        /// <summary>
        /// Allow the decimal point with the comma-to-point conversion, and allow the minus toggle;
        /// both are always true here.
        /// </summary>
        private bool bDec = true;
        private bool bNegative = true;

        private System.ComponentModel.IContainer components;

        public VELRETORComboBox()
        {
            InitializeComponent();

            // suspend layout changes within the UserControl
            this.SuspendLayout();

            Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);

            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
            ItemHeight = 32;
            MaxDropDownItems = 7;

            // resume all pending layout changes
            this.ResumeLayout();

            // When the flag is set, reading Handle forces the window handle to exist now, which
            // also hooks DrawItem; any exception from the touch registration is swallowed.
            try
            {
                if (WinCEAPI.NoCallErrorRTW)
                {
                    WinCEAPI.RegisterTouchWindow(this.Handle, 0);
                }
            }
            catch { }
        }

        protected override void OnDropDownStyleChanged(EventArgs e)
        {
            base.OnDropDownStyleChanged(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // DrawItem is attached when the handle is created and detached when it is destroyed,
            // so a recreated handle never adds the handler twice.
            this.DrawItem -= new DrawItemEventHandler(ComboBox_DrawItem);
            base.OnHandleDestroyed(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            this.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
            base.OnHandleCreated(e);
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
        }
        protected override void OnDropDownClosed(EventArgs e)
        {
            // Only an editable drop-down has a text selection; after the list closes, any
            // selection is cleared and the caret moves to the end of the text.
            if (DropDownStyle == ComboBoxStyle.DropDown)
            {
                if (SelectionLength != 0)
                {
                    SelectionLength = 0;
                    SelectionStart = this.Text.Length;
                }
            }

            base.OnDropDownClosed(e);
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // Exceptions from the base message handling are caught only to be rethrown
                // unchanged.
                base.WndProc(ref m);
            }
            catch (Exception e)
            {
                string str = e.Message;
                throw;
            }
        }

        protected override void DefWndProc(ref Message m)
        {
            base.DefWndProc(ref m);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (this.Visible)
            {
                callrun = true;
                VELRETOREventClass.EventShowHideTextboxFire(this, true, !AllEnabled);
                callrun = false;
            }
        }
        protected override void OnLeave(EventArgs e)
        {
            if (!callrun)
            {
                VELRETOREventClass.EventShowHideTextboxFire(this, false, !AllEnabled);
            }
            base.OnLeave(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)  // срабатывает раньше чем OnKeyPress
        {
            flagCopy = e.Control && (e.KeyCode == Keys.X || e.KeyCode == Keys.V || e.KeyCode == Keys.C) ? true : false;
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!bAllEnabled)
            {
                // Example: caret 2 with 3 characters selected gives cutIndex 5, and the deletions
                // below keep Text[0..2) plus Text[5..end).
                cutIndex = this.SelectionStart + this.SelectionLength;   //индекс который следует за выделенным участком текста

                if (e.KeyChar == 'm' || e.KeyChar == '-')
                {
                    if (bNegative)
                    {
                        saveStart = this.SelectionStart;
                        if (this.SelectionLength > 0) // если в поле произошло выделение то удаляем выделенные символы
                        {
                            this.Text = this.Text.Substring(0, SelectionStart) + this.Text.Substring(cutIndex, this.Text.Length - cutIndex);
                            this.SelectionStart = saveStart;
                        }

                        // Any '-' anywhere is removed; otherwise one is added after the first
                        // character if the text contains an 'I', or at the front if not. Example:
                        // "12" with caret 2 becomes "-12" with caret 3. The typed key itself is
                        // then rejected by the filter further down.
                        if (this.Text.IndexOf("-") != -1)  //если уже есть знак - то удаляем
                        {
                            this.Text = this.Text.Replace("-", "");
                            offset = -1;
                        }
                        else  // если нет знака -
                        {
                            if (this.Text.IndexOf("I") != -1)  // если есть знак i - вставляем после него
                                this.Text = this.Text.Insert(1, "-");
                            else
                                this.Text = "-" + this.Text;
                            offset = 1;
                        }
                        // When the shifted position would be 0 or less, the caret stays where the
                        // Text assignment left it.
                        if (saveStart + offset > 0)  // если почему то i стало пытаемся вставить до 0 индекса
                            this.SelectionStart = saveStart + offset;
                    }
                }

                if (bIncrement)
                {
                    // The same toggle for a leading 'I', active only when bIncrement is set.
                    if (e.KeyChar == 'i' || e.KeyChar == 'I')
                    {
                        saveStart = this.SelectionStart;
                        if (this.SelectionLength > 0) // если в поле произошло выделение то удаляем выделенные символы
                        {
                            this.Text = this.Text.Substring(0, SelectionStart) + this.Text.Substring(cutIndex, this.Text.Length - cutIndex);
                            this.SelectionStart = saveStart;
                        }

                        if (this.Text.IndexOf("I") != -1)  //если уже есть знак i то удаляем
                        {
                            this.Text = this.Text.Replace("I", "");
                            offset = -1;
                        }
                        else  // если нет знака i
                        {
                            this.Text = "I" + this.Text;
                            offset = 1;
                        }
                        if (saveStart + offset > 0)  // если почему то i стало пытаемся вставить до 0 индекса
                            this.SelectionStart = saveStart + offset;
                    }
                }

                // A ',' becomes a '.' at the caret when no point exists yet: "12" with caret 2
                // becomes "12." with caret 3. The comma itself is then rejected by the filter
                // below.
                if (e.KeyChar == ',' && bDec && this.Text.IndexOf(".") == -1)  // разделитель ',' в Текст в '.'  для десятичного разделителя .
                {
                    saveStart = this.SelectionStart;
                    if (this.SelectionLength > 0) // если в поле произошло выделение то удаляем выделенные символы
                    {
                        this.Text = this.Text.Substring(0, SelectionStart) + this.Text.Substring(cutIndex, this.Text.Length - cutIndex);
                        this.SelectionStart = saveStart;
                    }
                    this.Text = this.Text.Insert(this.SelectionStart, ".");
                    this.SelectionStart = saveStart + 1;
                }

                // Anything that is not a Unicode digit or backspace is rejected, unless it is '.'
                // with bDec on or a character from Ctrl+X/C/V.
                if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)    // 8 удалить символ применяется для тачскрина
                {
                    // if command key then copy - exit
                    if (e.KeyChar != '.' || !bDec)
                    {
                        if (!flagCopy)
                        {
                            e.Handled = true;                            // indicate that we have handled this character 
                        }
                    }
                }

                // '#' is decided here, overriding the filter above: it is accepted only when bHash
                // is on and the text has no '#' yet.
                if (e.KeyChar == '#')
                {
                    int hash = this.Text.IndexOf("#");
                    if (!bHash || hash > -1)
                        e.Handled = true;
                    else
                        e.Handled = false;
                }

                // A second '.' is always rejected.
                if (e.KeyChar == '.' && this.Text.IndexOf(".") != -1)  // если такой символ уже есть, то убираем делитель '.'
                    e.Handled = true;
            }
            base.OnKeyPress(e);
        }
        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 means there is no item to draw.
            if (e.Index < 0)
            {
                return;
            }

            object item = ((ComboBox)sender).Items[e.Index];

            // The item is drawn over the standard background in the item's fore colour,
            // left-aligned, vertically centred and on one line without clipping; the focus
            // rectangle is added last.
            e.DrawBackground();

            using (Brush myBrush = new SolidBrush(e.ForeColor))
            {
                //Draw the text
                Rectangle rect = e.Bounds;
                int Top = rect.Y;
                rect = new Rectangle(rect.X, Top, rect.Width, rect.Height - (Top - rect.Y));

                using (StringFormat sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Near;
                    sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    e.Graphics.DrawString(item.ToString(), ((ComboBox)sender).Font, myBrush, rect, sf);
                }
            }
            e.DrawFocusRectangle();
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
        /// <summary>
        /// Wraps any object and shows its text; with null data, ToString falls back to the type
        /// name returned by object.ToString.
        /// </summary>
        class SeparatorItem
        {
            private object data;

            public SeparatorItem(object data)
            {
                this.data = data;
            }

            public override string ToString()
            {
                if (data != null)
                {
                    return data.ToString();
                }
                else
                {
                    return base.ToString();
                }
            }
        }
    }
}
