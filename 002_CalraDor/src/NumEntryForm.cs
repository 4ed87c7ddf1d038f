/*
 * Shows a touch keypad that collects one number and passes it to a delegate the caller supplies. A
 * caller opens it with Ask, which refuses while an earlier request is still open, enables or
 * disables the sign, point and Inc keys, and stores the callback. The digit, point, sign and
 * backspace handlers edit the text in ValueLabel, while decimalDigits tracks the fractional part
 * against the precision limit. Enter parses that text and reports (true, value, false); Cancel and
 * any attempt to close report (false, 0, false). All three then hide the form and clear the
 * callback and busy flag, so the same instance can be asked again.
 */
using TelmeDor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CalraDor {
    public partial class NumEntryForm : TouchForm {
        /// <summary>
        /// Callback stored by Ask. Enter, Cancel or a close attempt invokes it and then sets it to
        /// null, so a later key press finds no callback to call.
        /// </summary>
        private NumEntryDelegate OnNumEntry;

        /// <summary>
        /// Stays 0 until a decimal point is typed. The point sets it to 1 and each later digit adds
        /// one, so it equals the number of fractional digits plus one.
        /// </summary>
        int decimalDigits = 0;
        /// <summary>
        /// True from a successful Ask until the entry ends, and Ask returns false while it is set.
        /// It is still true while the callback runs, so a callback that calls Ask again gets false.
        /// </summary>
        bool busy = false;

        private bool fIncEng = true;
        private bool fNegEng = true;
        /// <summary>
        /// Digits are not appended once the value text reaches this length, and neither is the
        /// point.
        /// </summary>
        private int fMaxLength = 30;
        /// <summary>
        /// Number of digits allowed after the point. Ask clamps negative values to 0, and 0
        /// disables the point key.
        /// </summary>
        private int fPrecision = 3;

        public bool Ask(Point Location, string DataName, string Question, 
                        bool NegEng, bool IncEng, 
                        int Precision,
                        NumEntryDelegate Result) {

            // A second request while one is open is rejected instead of replacing the pending
            // callback.
            if (busy) return false;

            // Each request starts with empty text and no decimal point, whatever the last entry
            // left behind.
            decimalDigits = 0;

            this.Location = new Point(Location.X, Location.Y);

            ValueLabel.Text = "";

            SuspendLayout();

            this.Text = DataName;
            QuestionLabel.Text = Question;

            fNegEng = NegEng;
            if (fNegEng) {
                BtPm.Enabled = true;
            }
            else BtPm.Enabled = false;

            fIncEng = IncEng;
            if (fIncEng) {
                BtInc.Enabled = true;
            }
            else BtInc.Enabled = false;

            fPrecision = Precision;
            // A negative precision counts as 0, so the check below disables the point key.
            if (fPrecision < 0) fPrecision = 0;
            if (fPrecision > 0) {
                BtDec.Enabled = true;
            }
            else BtDec.Enabled = false;

            // The callback is stored and busy is set before the window is shown, so a key pressed
            // at once already has a target.
            OnNumEntry = Result;
            busy = true;

            ShowWindow();
            ResumeLayout(true);



            return true;
        }

        /// <summary>
        /// Clears the placeholder texts set by the designer and applies the current Display colours
        /// and images.
        /// </summary>
        public NumEntryForm() {
            InitializeComponent();

            this.SuspendLayout();

            captionBar.MenuBtnText = "Menu";
            ValueLabel.Text = "";
            QuestionLabel.Text = "";
            SetMyFormStyle();

            ResumeLayout(false);

        }


        /// <summary>
        /// Reapplies the base styling and then this form's own colours and images, so a style
        /// change made while running also reaches the keypad.
        /// </summary>
        public override void SetFormStyle() {
            base.SetFormStyle();

            SetMyFormStyle();
        }

        //---------------------------------------------------------
        // route all Display.???? modifiers here in one function!!!
        private void SetMyFormStyle() {
            SuspendLayout();

            // The value field uses the edit colours, while the question label and every key use
            // the active colour set.
            ValueLabel.SetColors(
                Display.ColorEditText, Display.ColorEditBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            QuestionLabel.SetColors(
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            Bt9.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt8.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt7.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt6.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt5.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt4.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt3.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt2.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt1.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            Bt0.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            BtPm.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            BtDec.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );
            BtInc.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            BtBack.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            BtEnter.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            BtCancel.SetColors(
                Display.ColorSelectedText, Display.ColorSelectedBack,
                Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
                Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder
                );

            // All digit keys share one image. Back, Enter and Cancel each get their own, and the
            // three switchable keys share ButtonEnDisBmp.
            Bt9.ButtonImage = Display.ButtonEnBmp;
            Bt8.ButtonImage = Display.ButtonEnBmp;
            Bt7.ButtonImage = Display.ButtonEnBmp;
            Bt6.ButtonImage = Display.ButtonEnBmp;
            Bt5.ButtonImage = Display.ButtonEnBmp;
            Bt4.ButtonImage = Display.ButtonEnBmp;
            Bt3.ButtonImage = Display.ButtonEnBmp;
            Bt2.ButtonImage = Display.ButtonEnBmp;
            Bt1.ButtonImage = Display.ButtonEnBmp;
            Bt0.ButtonImage = Display.ButtonEnBmp;
            BtBack.ButtonImage = Display.ButtonBackBmp;
            BtEnter.ButtonImage = Display.ButtonEnterBmp;
            BtCancel.ButtonImage = Display.ButtonEscBmp;
            BtPm.ButtonImage = Display.ButtonEnDisBmp;
            BtDec.ButtonImage = Display.ButtonEnDisBmp;
            BtInc.ButtonImage = Display.ButtonEnDisBmp;
            ResumeLayout();
        }

        /// <summary>
        /// Appends one digit unless the length cap or the precision limit blocks it.
        /// </summary>
        private void addNumber(string num) {
            if (ValueLabel.Text.Length >= fMaxLength) return;
            // With precision 3, "1." has decimalDigits 1. Typing 2, 3 and 4 raises it to 2, 3 and
            // 4, and a fifth digit is refused because 4 > 3, so "1.234" is the longest fraction.
            if (decimalDigits > fPrecision) return;
            ValueLabel.Text = ValueLabel.Text + num;
            // Counting starts only after the point, so digits before it are never limited by
            // precision.
            if (decimalDigits > 0) decimalDigits++;
        }

        private void Bt9_MouseUp(object sender, MouseEventArgs e) {
            addNumber("9");
            // Key 9 also shows the caption's menu button and key 6 hides it. Keys 8 and 5 do the
            // same for the move button.
            captionBar.MenuBtnVisible = true;

        }

        private void Bt8_MouseUp(object sender, MouseEventArgs e) {
            addNumber("8");
            captionBar.MoveBtnVisible = true;
        }

        private void Bt7_MouseUp(object sender, MouseEventArgs e) {
            addNumber("7");
        }

        private void Bt6_MouseUp(object sender, MouseEventArgs e) {
            addNumber("6");
            captionBar.MenuBtnVisible = false;
        }

        private void Bt5_MouseUp(object sender, MouseEventArgs e) {
            addNumber("5");
            captionBar.MoveBtnVisible = false;
        }

        private void Bt4_MouseUp(object sender, MouseEventArgs e) {
            addNumber("4");
        }

        private void Bt3_MouseUp(object sender, MouseEventArgs e) {
            addNumber("3");
        }

        private void Bt2_MouseUp(object sender, MouseEventArgs e) {
            addNumber("2");
        }

        private void Bt1_MouseUp(object sender, MouseEventArgs e) {
            addNumber("1");
        }

        private void Bt0_MouseUp(object sender, MouseEventArgs e) {
            addNumber("0");
        }

        private void BtDec_MouseUp(object sender, MouseEventArgs e) {
            // Only one point is allowed per value, and none when precision is 0.
            if (decimalDigits > 0) return;
            if (fPrecision == 0) return;
            if (ValueLabel.Text.Length < fMaxLength) ValueLabel.Text = ValueLabel.Text + ".";
            // Setting decimalDigits to 1 marks the point as entered, which switches on fraction
            // counting in addNumber.
            decimalDigits++;
        }

        private void BtPm_MouseUp(object sender, MouseEventArgs e) {
            if (fNegEng == false) return;
            // An empty value becomes a lone minus, so the digits typed next follow the sign.
            if (ValueLabel.Text.Length == 0) {
                ValueLabel.Text = "-";
                return;
            }
            // A leading minus is stripped if present and prepended if not, so each press flips the
            // sign.
            if (ValueLabel.Text[0] == '-') {
                ValueLabel.Text = ValueLabel.Text.Substring(1, ValueLabel.Text.Length - 1);
            }
            else {
                ValueLabel.Text = "-" + ValueLabel.Text;
            }
        }

        private void BtEnter_MouseUp(object sender, MouseEventArgs e) {
            // Val stays 0 for empty text or a lone "-". TryParse also leaves 0 when the text does
            // not parse, as with "." alone.
            double Val = 0;
            if (ValueLabel.Text.Length > 0 && ValueLabel.Text != "-") {
                // The invariant culture makes "." the decimal separator whatever the system locale
                // is.
                Double.TryParse(ValueLabel.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out Val);
            }

            // handle new result
            if (OnNumEntry != null) OnNumEntry(true, Val, false);

            // The callback has already run at this point with busy still true. The form is then
            // hidden and its texts cleared for the next request.
            HideWindow();
            this.Text = "";
            QuestionLabel.Text = "";
            // Clearing the callback and busy last is what allows the next Ask to proceed.
            OnNumEntry = null;
            busy = false;
        }

        private void BtBack_MouseUp(object sender, MouseEventArgs e) {
            // Deleting from an empty value does nothing.
            if (ValueLabel.Text.Length > 0) {
                ValueLabel.Text = ValueLabel.Text.Remove(ValueLabel.Text.Length - 1, 1);
                // The count follows the deleted character. "1.23" with 3 becomes "1.2" with 2,
                // then "1." with 1, then "1" with 0, which allows a new point.
                if (decimalDigits > 0) decimalDigits--;
            }
        }

        private void BtCancel_MouseUp(object sender, MouseEventArgs e) {
            // handle new result
            if (OnNumEntry != null) OnNumEntry(false, 0, false);


            // Does the same reset as Enter after reporting a cancelled entry with value 0.
            HideWindow();
            this.Text = "";
            QuestionLabel.Text = "";
            OnNumEntry = null;
            busy = false;
        }

        private void BtInc_MouseUp(object sender, MouseEventArgs e) {

        }

        //------------------------------------------------------------------
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {

            // handle new result
            if (OnNumEntry != null) OnNumEntry(false, 0, false);


            // Closing counts as a cancel: the callback gets false and the form is reset and
            // hidden.
            HideWindow();
            this.Text = "";
            QuestionLabel.Text = "";
            OnNumEntry = null;
            busy = false;

            // The close is cancelled, so the form is only hidden and the instance stays usable for
            // later Ask calls.
            e.Cancel = true;

            base.OnClosing(e);
        }
    }
}
