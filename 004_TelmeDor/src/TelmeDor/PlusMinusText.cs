using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Text box for a signed decimal value. Up and Down step the value by ValueStep, not below
    /// ValueMinimum; ToRed shows the text in red (a value the caller did not accept).
    /// </summary>
    public class PlusMinusText : TextBox
    {
        private bool fToRed = false;
        private Color fForeColor = SystemColors.WindowText;
        public double ValueMinimum = double.MinValue;
        public double ValueStep = 1;

        public bool ToRed
        {
            get { return fToRed; }
            set
            {
                if (!fToRed) fForeColor = ForeColor;
                fToRed = value;
                ForeColor = value ? Color.Red : fForeColor;
            }
        }

        /// <summary>The text as a number; '.' and ',' both count as the decimal separator.</summary>
        public static double ToDouble(string text)
        {
            return double.Parse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                double value;
                try { value = ToDouble(Text); }
                catch { value = 0; }
                value += (e.KeyCode == Keys.Up) ? ValueStep : -ValueStep;
                if (value < ValueMinimum) value = ValueMinimum;
                Text = value.ToString(CultureInfo.InvariantCulture);
                Modified = true;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }

    /// <summary>Up-down number box that shows TextBeforeValue in front of the value ("Channel 2").</summary>
    public class UpDownControl : NumericUpDown
    {
        private string fTextBeforeValue = "";

        public string TextBeforeValue
        {
            get { return fTextBeforeValue; }
            set { fTextBeforeValue = value ?? ""; UpdateEditText(); }
        }

        protected override void UpdateEditText()
        {
            ChangingText = true;
            Text = (fTextBeforeValue.Length > 0 ? fTextBeforeValue + " " : "") + Value.ToString(CultureInfo.CurrentCulture);
        }

        protected override void ValidateEditText()
        {
            string text = Text;
            if (fTextBeforeValue.Length > 0 && text.StartsWith(fTextBeforeValue)) text = text.Substring(fTextBeforeValue.Length);
            UserEdit = false;
            decimal value;
            if (decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                Value = Math.Max(Minimum, Math.Min(Maximum, value));
            UpdateEditText();
        }
    }

    /// <summary>Row-header values of DataListView designers.</summary>
    public static class TextRowHeader
    {
        /// <summary>RowHeadersCommon for a list whose rows all hold values: no row takes the common colour.</summary>
        public const int CellValue = 0;
    }
}
