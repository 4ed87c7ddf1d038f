using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Position display of one axis or spindle, as its callers use it (VELRETORSpindleControl,
    /// VELRETORPosLabelProp). Left to right: the axis name, the channel as a small index below it
    /// (with EnabledGraph the state marks above it: R RefOK, N Noloop, B Braked, A Any), the
    /// diameter sign Ø (VisibleDiam reserves it, PropertyDiam shows it), the sign (SignEnabled), the
    /// value with LengthReal whole and LengthFrac decimal digits and always a dot, and the unit in
    /// the small font. Every field is as wide as its lengths in the current font, so the label keeps
    /// its width while the value changes. FullWidth/FullHeight give that size; TextBoxBounds is the
    /// sign and value field in the parent's coordinates, where an editor covers the number.
    /// </summary>
    public class VELRETORPosLabel : Control
    {
        private double dValue = 0;
        private int iLengthFrac = 3;
        private int iLengthReal = 4;
        private int iLengthChannel = 1;
        private int iLengthAxisName = 1;
        private int iWidthFullAxisName = -1;
        private int iLocalAxisIndex = -1;
        private string strTextAxis = "X";
        private string strTextChannel = "";
        private string strTextUnit = "";
        private bool bSignEnabled = true;
        private bool bEnabledGraph = false;
        private bool bPropertyAny = false;
        private byte bPropertyBraked = 0;
        private bool bPropertyNoloop = false;
        private bool bPropertyRefOK = false;
        private bool bPropertyDiam = false;
        private bool bVisibleDiam = false;

        private Bitmap bitmapBuffer;
        private Graphics graphicsBuffer;
        private Font indexFont;
        private StringFormat sf;
        // Field widths in pixels, measured by MeasureWidth.
        private int iWidthName, iWidthIndex, iWidthGap, iWidthDiam, iWidthSign, iWidthValue, iWidthUnit;
        private int iFullHeight, iIndexHeight, iFontDifY;

        public VELRETORPosLabel()
            : base()
        {
            DoubleBuffered = Config.DoubleBuffered;
            SetStyle(ControlStyles.ResizeRedraw, true);
            // The 1x1 bitmap is only a surface to measure on, so the sizes are known before the
            // label has a handle or a parent.
            bitmapBuffer = new Bitmap(1, 1);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            sf = new StringFormat(StringFormat.GenericTypographic);
            sf.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
            indexFont = new Font(Font.Name, Font.Size * 0.5f, Font.Style);
            MeasureWidth();
        }

        #region properties

        public double Value
        {
            get { return dValue; }
            set
            {
                if (dValue != value)
                {
                    dValue = value;
                    Invalidate();
                }
            }
        }

        /// <summary>Number of decimal digits; 0 shows no dot.</summary>
        public int LengthFrac
        {
            get { return iLengthFrac; }
            set { if (iLengthFrac != value) { iLengthFrac = value; MeasureWidth(); } }
        }

        /// <summary>Number of whole digits the value field holds.</summary>
        public int LengthReal
        {
            get { return iLengthReal; }
            set { if (iLengthReal != value) { iLengthReal = value; MeasureWidth(); } }
        }

        /// <summary>Number of characters the channel index holds.</summary>
        public int LengthChannel
        {
            get { return iLengthChannel; }
            set { if (iLengthChannel != value) { iLengthChannel = value; MeasureWidth(); } }
        }

        /// <summary>Number of characters the axis name holds.</summary>
        public int LengthAxisName
        {
            get { return iLengthAxisName; }
            set { if (iLengthAxisName != value) { iLengthAxisName = value; MeasureWidth(); } }
        }

        /// <summary>
        /// Width of the axis name in pixels, so that several labels line up; below 0 the width
        /// comes from LengthAxisName.
        /// </summary>
        public int WidthFullAxisName
        {
            get { return iWidthFullAxisName; }
            set { if (iWidthFullAxisName != value) { iWidthFullAxisName = value; MeasureWidth(); } }
        }

        public string TextAxis
        {
            get { return strTextAxis; }
            set { if (strTextAxis != value) { strTextAxis = value; Invalidate(); } }
        }

        public string TextChannel
        {
            get { return strTextChannel; }
            set { if (strTextChannel != value) { strTextChannel = value; Invalidate(); } }
        }

        public string TextUnit
        {
            get { return strTextUnit; }
            set { if (strTextUnit != value) { strTextUnit = value; MeasureWidth(); } }
        }

        /// <summary>Shows the sign, + or -, in a place of its own before the digits.</summary>
        public bool SignEnabled
        {
            get { return bSignEnabled; }
            set { if (bSignEnabled != value) { bSignEnabled = value; MeasureWidth(); } }
        }

        /// <summary>Shows the state marks above the channel index.</summary>
        public bool EnabledGraph
        {
            get { return bEnabledGraph; }
            set { if (bEnabledGraph != value) { bEnabledGraph = value; MeasureWidth(); } }
        }

        public bool PropertyAny
        {
            get { return bPropertyAny; }
            set { if (bPropertyAny != value) { bPropertyAny = value; Invalidate(); } }
        }

        /// <summary>Any value but 0 counts as braked.</summary>
        public byte PropertyBraked
        {
            get { return bPropertyBraked; }
            set { if (bPropertyBraked != value) { bPropertyBraked = value; Invalidate(); } }
        }

        public bool PropertyNoloop
        {
            get { return bPropertyNoloop; }
            set { if (bPropertyNoloop != value) { bPropertyNoloop = value; Invalidate(); } }
        }

        public bool PropertyRefOK
        {
            get { return bPropertyRefOK; }
            set { if (bPropertyRefOK != value) { bPropertyRefOK = value; Invalidate(); } }
        }

        /// <summary>The value is a diameter: Ø is shown, if VisibleDiam gives it a place.</summary>
        public bool PropertyDiam
        {
            get { return bPropertyDiam; }
            set { if (bPropertyDiam != value) { bPropertyDiam = value; Invalidate(); } }
        }

        public bool VisibleDiam
        {
            get { return bVisibleDiam; }
            set { if (bVisibleDiam != value) { bVisibleDiam = value; MeasureWidth(); } }
        }

        /// <summary>Index of the axis (spindle) the label shows; kept for the caller.</summary>
        public int LocalAxisIndex
        {
            get { return iLocalAxisIndex; }
            set { iLocalAxisIndex = value; }
        }

        /// <summary>Width that shows every field in the current font.</summary>
        public int FullWidth
        {
            get { return iWidthName + iWidthIndex + iWidthGap + iWidthDiam + iWidthSign + iWidthValue + iWidthUnit + 1; }
        }

        /// <summary>Line height of the font.</summary>
        public int FullHeight
        {
            get { return iFullHeight; }
        }

        /// <summary>Line height less the font's em size: the space above and below the digits.</summary>
        public int FontDifY
        {
            get { return iFontDifY; }
        }

        private int ValueLeft
        {
            get { return iWidthName + iWidthIndex + iWidthGap + iWidthDiam; }
        }

        public Point TextBoxLocation
        {
            get { return new Point(Left + ValueLeft, Top); }
        }

        public Size TextBoxSize
        {
            get { return new Size(iWidthSign + iWidthValue, iFullHeight); }
        }

        public Rectangle TextBoxBounds
        {
            get { return new Rectangle(TextBoxLocation, TextBoxSize); }
        }

        #endregion properties

        #region measure and paint

        private int Measure(string text, Font font)
        {
            return (int)Math.Ceiling(graphicsBuffer.MeasureString(text, font, PointF.Empty, sf).Width);
        }

        /// <summary>
        /// Works out every field's width from the font and the lengths. The value field holds
        /// LengthReal digits, the dot and LengthFrac digits: with 10 px digits and a 4 px dot, 4
        /// and 3 give 74 px. Names are measured as so many "W".
        /// </summary>
        private void MeasureWidth()
        {
            if (graphicsBuffer == null)
                return;
            int widthNumb = Measure("0000000000", Font) / 10;
            iWidthName = (iWidthFullAxisName >= 0) ? iWidthFullAxisName : Measure(new string('W', Math.Max(0, iLengthAxisName)), Font);
            iWidthIndex = Measure(new string('W', Math.Max(0, iLengthChannel)), indexFont);
            if (bEnabledGraph)
                iWidthIndex = Math.Max(iWidthIndex, Measure("RNBA", indexFont));
            iWidthGap = widthNumb / 2;
            iWidthDiam = bVisibleDiam ? Measure("Ø", Font) : 0;
            iWidthSign = bSignEnabled ? Math.Max(Measure("+", Font), Measure("-", Font)) : 0;
            iWidthValue = Math.Max(0, iLengthReal) * widthNumb;
            if (iLengthFrac > 0)
                iWidthValue += Measure(".", Font) + iLengthFrac * widthNumb;
            iWidthUnit = string.IsNullOrEmpty(strTextUnit) ? 0 : iWidthGap + Measure(strTextUnit, indexFont);
            iFullHeight = (int)Math.Ceiling(Font.GetHeight(graphicsBuffer));
            iIndexHeight = (int)Math.Ceiling(indexFont.GetHeight(graphicsBuffer));
            iFontDifY = iFullHeight - (int)Math.Round(Font.SizeInPoints * graphicsBuffer.DpiY / 72f);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // The index font, for channel, marks and unit, is half the size of the main font.
            if (indexFont != null)
                indexFont.Dispose();
            indexFont = new Font(Font.Name, Font.Size * 0.5f, Font.Style);
            MeasureWidth();
            base.OnFontChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gr = e.Graphics;
            using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                if (!string.IsNullOrEmpty(strTextAxis))
                    gr.DrawString(strTextAxis, Font, brush, 0, 0, sf);
                if (!string.IsNullOrEmpty(strTextChannel))
                    gr.DrawString(strTextChannel, indexFont, brush, iWidthName, iFullHeight - iIndexHeight, sf);
                if (bEnabledGraph)
                {
                    string marks = (bPropertyRefOK ? "R" : "") + (bPropertyNoloop ? "N" : "")
                        + (bPropertyBraked != 0 ? "B" : "") + (bPropertyAny ? "A" : "");
                    gr.DrawString(marks, indexFont, brush, iWidthName, 0, sf);
                }
                int x = iWidthName + iWidthIndex + iWidthGap;
                if (bVisibleDiam && bPropertyDiam)
                    gr.DrawString("Ø", Font, brush, x, 0, sf);
                x += iWidthDiam;
                // Digits always with a dot, as the editor shows them. Example: LengthFrac 3 and
                // -12.5 give "-" and "12.500", right-aligned in the value field.
                string text = string.Format("{0:F" + iLengthFrac + "}", dValue).Replace(',', '.');
                if (bSignEnabled)
                {
                    gr.DrawString(text.StartsWith("-") ? "-" : "+", Font, brush, x, 0, sf);
                    text = text.TrimStart('-');
                }
                x += iWidthSign;
                gr.DrawString(text, Font, brush, x + iWidthValue - Measure(text, Font), 0, sf);
                x += iWidthValue;
                if (iWidthUnit > 0)
                    gr.DrawString(strTextUnit, indexFont, brush, x + iWidthGap, iFullHeight - iIndexHeight, sf);
            }
            base.OnPaint(e);
        }

        #endregion measure and paint

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (indexFont != null) indexFont.Dispose();
                indexFont = null;
                if (sf != null) sf.Dispose();
                sf = null;
                if (graphicsBuffer != null) graphicsBuffer.Dispose();
                graphicsBuffer = null;
                if (bitmapBuffer != null) bitmapBuffer.Dispose();
                bitmapBuffer = null;
            }
            base.Dispose(disposing);
        }
    }
}
