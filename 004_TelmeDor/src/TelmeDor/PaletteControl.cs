/*
 * Shows one pallet in a user control: a heading, an editable ID, the program file name derived
 * from that ID, a status drop-down with a colour swatch, a browse button and the current path. A
 * status string is parsed as a number and matched against a static table of status codes, and
 * anything that does not match selects the table's last entry, "Unknown". The bSet flag separates
 * changes made through the properties, which leave Modified alone, from user edits in the child
 * controls, which set it. OnResize divides the height into rows of itemHeight and places the child
 * controls, and OnPaint draws the labels, file name, swatch and path into the same rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace TelmeDor
{
    public class PaletteControl : UserControl
    {
        /// <summary>
        /// One row of the status table: the numeric status code, the text shown in the drop-down
        /// and the colour used for the swatch.
        /// </summary>
        public class PaletteDataItem
        {
            public int ID;
            public string Text;
            public Color StatusColor;
            public PaletteDataItem(int id,string text,Color color)
            {
                ID = id;
                Text = text;
                StatusColor = color;
            }
        }
        /// <summary>
        /// Shown in the heading as "Palette &lt;ID&gt;" when the control's Text is empty.
        /// </summary>
        public int ID = -1;
        /// <summary>
        /// Row and column stay -1 until SetRowCol is called and are only stored here.
        /// </summary>
        private int nrRow = -1;
        private int nrCol = -1;
        private string strPalette = "Palette";
        private SolidBrush brushText = new SolidBrush(Color.Black);
        private SolidBrush brushFill = new SolidBrush(Color.White);
        private bool bEditMode = false;
        private bool bReadOnly = false;
        private string strTextID = "";
        private string strTextStatus = "";
        private string strTextPath = "";
        /// <summary>
        /// Height of one layout row, recalculated in OnResize and never below 25 there.
        /// </summary>
        private int itemHeight = 20;
        /// <summary>
        /// Width of the label column; the text box, combo box and button all start at this x
        /// position.
        /// </summary>
        private int fixtextwidth = 60;
        /// <summary>
        /// Combo index of the last selected status; it indexes dataItems directly.
        /// </summary>
        private int lastState = -1;
        /// <summary>
        /// Shared by all instances; combo box item i is always dataItems[i], so this order is the
        /// mapping between index and status.
        /// </summary>
        private static List<PaletteDataItem> dataItems = null;
        public static int StartProgramNr = 1000;
        /// <summary>
        /// While false, the text box and combo handlers treat a change as programmatic, so they
        /// neither set bModified nor overwrite strTextID or strTextStatus.
        /// </summary>
        private bool bSet = true;
        private bool bModified = false;
        /// <summary>
        /// Any value other than 2 or 3 gives the .velretor extension.
        /// </summary>
        public int FilesExtType = 1;//1..velretor, 2..prg, 3..txt
        /// <summary>
        /// Vertical offset that lines up painted labels with the text inside the text box.
        /// </summary>
        private int topoffs = 0;
        private EventHandler eChangePath;
        /// <summary>
        /// Derived file name, rebuilt from strTextID and FilesExtType each time the ID changes.
        /// </summary>
        private string strTextProgNr = ".velretor";
        private StringFormat sformat = new StringFormat();
        /// <summary>
        /// When true, TextPath still stores a new path but does not raise EventChangePathComment.
        /// </summary>
        public bool StopSendEventChangePath = false;
        private static string strFixTextBrowse = "Browse...";
        private static string strFixTextID = "ID:";
        private static string strFixTextProgNr = "prog. nr.:";
        private static string strFixTextStatus = "Status:";
        private static string strFixTextPath = "Path:";

        static PaletteControl()
        {
            // The last entry (9999, "Unknown") must stay last because every failed status lookup
            // selects index Count - 1.
            dataItems = new List<PaletteDataItem>();
            dataItems.Add(new PaletteDataItem(1, "Full empty (1)", Color.White));
            dataItems.Add(new PaletteDataItem(2, "No pallet (2)", Color.White));
            dataItems.Add(new PaletteDataItem(3, "Prepared (3)", Color.FromArgb(0xFF, 0xC0, 0x00)));
            dataItems.Add(new PaletteDataItem(4, "Ready for machining (4)", Color.FromArgb(0x00, 0xB0, 0x50)));
            dataItems.Add(new PaletteDataItem(5, "During machining (5)", Color.FromArgb(0x00, 0xB0, 0x50)));
            dataItems.Add(new PaletteDataItem(6, "Workpiece ready (6)", Color.FromArgb(0x00, 0x70, 0xC0)));
            dataItems.Add(new PaletteDataItem(33, "Called back from prepared (33)", Color.Red));
            dataItems.Add(new PaletteDataItem(43, "Called back from ready for machining (43)", Color.Red));
            dataItems.Add(new PaletteDataItem(63, "Called by workpiece ready (63)", Color.FromArgb(0x00, 0x70, 0xC0)));
            dataItems.Add(new PaletteDataItem(9999, "Unknown ()", Color.Red));

            // Localised labels from ResourceDirectory replace the built-in English defaults once
            // for all instances.
            strFixTextBrowse = ResourceDirectory.FileDialogBrowse;
            strFixTextID = ResourceDirectory.PaletteID + ":";
            strFixTextProgNr = ResourceDirectory.PaletteProgNr + ":";
            strFixTextStatus = ResourceDirectory.PaletteStatus + ":";
            strFixTextPath = ResourceDirectory.PalettePath + ":";
        }


        /// <summary>
        /// Raised by the browse button with null event data.
        /// </summary>
        public event EventHandler EventClickBrowser;
        /// <summary>
        /// Subscribers are kept in the private eChangePath delegate, which is invoked only from the
        /// TextPath setter.
        /// </summary>
        public event EventHandler EventChangePathComment
        {
            add
            {
                eChangePath += value;
            }
            remove
            {
                eChangePath -= value;
            }
        }


        public bool Modified
        {
            get{return bModified;}
        }

        public PaletteControl()
        {
            InitializeComponent();
            DoubleBuffered = Config.DoubleBuffered;
            // DropDownList rules out free text, so the selected index alone decides the status.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;

            comboBox1.Items.Clear();
            // Items are added in table order, which keeps combo index and dataItems index equal.
            for (int a = 0; a < dataItems.Count;a++)comboBox1.Items.Add(dataItems[a].Text);

            button1.Text = strFixTextBrowse; //"Browse...";
            // Three characters match the three-digit zero padding used in the file name.
            textBox1.MaxLength = 3;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            comboBox1.SelectedIndexChanged +=new EventHandler(comboBox1_SelectedIndexChanged);
            
            // With bSet false, selecting "Unknown" as the start value only sets the swatch colour
            // and does not mark the control modified.
            bSet = false;
            comboBox1.SelectedIndex = comboBox1.Items.Count-1;
            textBox1.Text = "";
            bSet = true;
            // The defaults leave edit mode off, so the combo box starts disabled, the text box
            // read-only and the button disabled.
            comboBox1.Enabled = (bEditMode && !bReadOnly);
            textBox1.ReadOnly = (bReadOnly || !bEditMode);
            button1.Enabled = bEditMode;
            button1.Click += new EventHandler(button1_Click);
            sformat.FormatFlags = StringFormatFlags.FitBlackBox;
            sformat.LineAlignment = StringAlignment.Near;
            // The file name is "O1" plus the ID left-padded with zeros to 3 characters, plus the
            // extension. Example: ID "7" gives "O1007.velretor", and an empty ID gives "O1000".
            // Longer IDs are not cut.
            if (FilesExtType == 2) strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".prg";
            else if(FilesExtType==3)  strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".txt";
            else strTextProgNr = "O1" + strTextID.PadLeft(3,'0') + ".velretor";
        }

        /// <summary>
        /// Pushes the stored ID and status into the child controls and rebuilds the file name.
        /// Because bSet is true here, the handlers run as if the user had edited, so bModified is
        /// cleared again at the end.
        /// </summary>
        public void Init()
        {
            if (textBox1 != null) textBox1.Text = strTextID;
            if (FilesExtType == 2) strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".prg";
            else if (FilesExtType == 3) strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".txt";
            else strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".velretor";
            // Status falls back to "Unknown" when it is empty, cannot be parsed or matches no
            // code.
            int index = comboBox1.Items.Count - 1;
            try
            {
                if (strTextStatus.Length > 0)
                {
                    // Only the first character of the culture's decimal separator is used.
                    // Example: with a '.' culture, "5,0" becomes "5.0", parses to 5 and selects
                    // "During machining (5)".
                    char decimalchar = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
                    int pos1 = strTextStatus.IndexOf(".");
                    int pos2 = strTextStatus.IndexOf(",");
                    string ss = strTextStatus;
                    if (decimalchar == '.' && pos2 > -1) ss = ss.Replace(',', decimalchar);
                    if (decimalchar == ',' && pos1 > -1) ss = ss.Replace('.', decimalchar);
                    double d = System.Convert.ToDouble(ss);
                    for (int a = 0; a < dataItems.Count; a++)
                    {
                        // Exact equality, so a fractional status such as "4.5" matches no code.
                        if (d == dataItems[a].ID)
                        {
                            index = a;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            // This runs the combo handler with bSet true, so strTextStatus is rewritten to the
            // matched code: "4.0" becomes "4", and "abc" becomes "9999".
            if (comboBox1 != null) comboBox1.SelectedIndex = index;
            bModified = false;
            this.Invalidate();
        }

        /// <summary>
        /// Setting a different ID updates the text box without marking the control modified and
        /// rebuilds the file name.
        /// </summary>
        public string TextID
        {
            get { return strTextID; }
            set
            {
                if (strTextID != value)
                {
                    strTextID = value;
                    bSet = false;
                        if (textBox1 != null) textBox1.Text = value;
                    bSet = true;
                    if (FilesExtType == 2) strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".prg";
                    else if (FilesExtType == 3) strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".txt";
                    else strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".velretor";
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Uses the same lookup as Init, but with bSet false the combo handler only recolours the
        /// swatch, so the string is kept as given (for example "4.0" stays "4.0").
        /// </summary>
        public string TextStatus
        {
            get { return strTextStatus; }
            set
            {
                if (strTextStatus != value)
                {
                    strTextStatus = value;
                    bSet = false;
                    int index = comboBox1.Items.Count - 1;
                    try
                    {
                        if (strTextStatus.Length > 0)
                        {
                            char decimalchar = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
                            int pos1 = strTextStatus.IndexOf(".");
                            int pos2 = strTextStatus.IndexOf(",");
                            string ss = strTextStatus;
                            if (decimalchar == '.' && pos2 > -1) ss = ss.Replace(',', decimalchar);
                            if (decimalchar == ',' && pos1 > -1) ss = ss.Replace('.', decimalchar);
                            double d = System.Convert.ToDouble(ss);
                            for (int a = 0; a < dataItems.Count; a++)
                            {
                                if (d == dataItems[a].ID)
                                {
                                    index = a;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    if (comboBox1 != null) comboBox1.SelectedIndex = index;
                    bSet = true;
                }
            }
        }

        /// <summary>
        /// Only a changed value is stored, repainted and reported through EventChangePathComment.
        /// </summary>
        public string TextPath
        {
            get { return strTextPath; }
            set
            {
                if (strTextPath != value)
                {
                    strTextPath = value;
                    if (!StopSendEventChangePath && eChangePath != null) eChangePath(this, new EventArgs());
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Read-only. For example, ID "12" with FilesExtType 2 gives "O1012.prg".
        /// </summary>
        public string TextProgNr
        {
            get { return strTextProgNr; }
        }

        void button1_Click(object sender, EventArgs e)
        {
            if (EventClickBrowser != null) EventClickBrowser(this, null);
        }

        /// <summary>
        /// Only user typing (bSet true) gets here; it takes the new ID, rebuilds the file name and
        /// marks the control modified.
        /// </summary>
        void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (bSet)
            {
                bModified = true;

                strTextID = textBox1.Text;
                if (FilesExtType == 2) strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".prg";
                else if (FilesExtType == 3) strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".txt";
                else strTextProgNr = "O1" + strTextID.PadLeft(3, '0') + ".velretor";
                this.Invalidate();
            }
        }

        /// <summary>
        /// Recolours the swatch from the selected row. On a user change, it also stores that row's
        /// code as the status text.
        /// </summary>
        void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (bSet) bModified = true;
                lastState = comboBox1.SelectedIndex;
                if (lastState > -1) brushFill.Color = dataItems[lastState].StatusColor;
                else brushFill.Color = Color.White;
                // With bSet true and no selection (index -1), dataItems[-1] throws and the catch
                // paints the swatch red.
                if (bSet) strTextStatus = dataItems[lastState].ID.ToString();
            }
            catch
            {
                brushFill.Color = Color.Red;
            }
            this.Invalidate();
        }

        /// <summary>
        /// The combo box and the text box are editable only when edit mode is on and read-only is
        /// off. The browse button follows edit mode alone, so it stays usable in read-only edit
        /// mode.
        /// </summary>
        public bool EditMode
        {
            get { return bEditMode; }
            set 
            {
                if (bEditMode != value)
                {
                    bEditMode = value;
                    comboBox1.Enabled = (value && !bReadOnly);
                    textBox1.ReadOnly = (bReadOnly || !bEditMode);
                    button1.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Applies the same enable rules as EditMode, seen from the read-only side.
        /// </summary>
        public bool ReadOnly
        {
            get { return bReadOnly; }
            set
            {
                if (bReadOnly != value)
                {
                    bReadOnly = value;
                    comboBox1.Enabled = (!value && bEditMode);
                    textBox1.ReadOnly = (value || !bEditMode);
                    button1.Enabled = bEditMode;
                }
            }
        }

        public int NrRow
        {
            get { return nrRow; }
        }

        public int NrCol
        {
            get { return nrCol; }
        }

        public void SetRowCol(int row, int col)
        {
            nrRow = row;
            nrCol = col;
        }

        /// <summary>
        /// Returns the widest item text measured in the combo box's font plus a vertical scroll bar
        /// width. The string cast relies on every item being a string, as the constructor adds
        /// them.
        /// </summary>
        private int CalcComboMaxWidth(ComboBox cb)
        {
            int maxwidth = 0;
            int width = 0;
            foreach (Object item in cb.Items)
            {
                width = TextRenderer.MeasureText((string)item, cb.Font).Width;
                if (width > maxwidth) maxwidth = width;
            }

            return maxwidth + SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// OnPaint draws with brushText rather than ForeColor, so the brush colour is kept in step
        /// here.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                if (brushText != null) brushText.Color = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            comboBox1.ForeColor = VELRETORColors.EditTextColor;
            comboBox1.BackColor = VELRETORColors.EditBackColor;
            int width = this.CalcComboMaxWidth(comboBox1);
            // The drop-down list is never narrower than the combo box itself.
            if (width < comboBox1.Width) width = comboBox1.Width;
            comboBox1.DropDownWidth = width;
            button1.ForeColor = VELRETORColors.ButtonForeColor;
            button1.BackColor = SystemColors.Control;
            base.OnLoad(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Six rows: 0 heading, 1 ID, 2 program number, 3 status combo, 4 browse button, 5 path
            // label. Example: a height of 180 gives 30-pixel rows, while a height of 120 gives 20,
            // which is raised to 25.
            itemHeight = this.Height / 6;
            if (itemHeight < 25) itemHeight = 25;
            // Half the gap between text box height and font height; a larger font would make it
            // negative, so it is clamped to 0.
            topoffs = (textBox1.Height - this.Font.Height) / 2;
            if (topoffs < 0) topoffs = 0;
            if (textBox1 != null) textBox1.Location = new Point(fixtextwidth, itemHeight);
            if (comboBox1 != null) comboBox1.Bounds = new Rectangle(fixtextwidth, itemHeight * 3, this.Width - fixtextwidth - 4, itemHeight);
            if (button1 != null) button1.Location = new Point(fixtextwidth, itemHeight * 4);
            base.OnResize(e);
            this.Invalidate();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button1;
        private NumericTextBox textBox1;

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The control's Text overrides the default "Palette <ID>" heading.
            if (Text.Length > 0) e.Graphics.DrawString(Text, this.Font, brushText, new RectangleF(2f, 2f, this.Width - 4, itemHeight));
            else e.Graphics.DrawString(strPalette + " " + this.ID, this.Font, brushText, new RectangleF(2f, 2f, this.Width - 4, itemHeight));

            e.Graphics.DrawString(strFixTextID, this.Font, brushText, 0f, (float)(itemHeight+topoffs)); // "ID:"
            e.Graphics.DrawString(strFixTextProgNr, this.Font, brushText, new RectangleF(0f, itemHeight * 2, this.Width, itemHeight)); //"prog. nr.:"
            e.Graphics.DrawString(strTextProgNr, this.Font, brushText, new RectangleF(textBox1.Left,itemHeight*2, this.Width-textBox1.Left, itemHeight)); 
            int left = textBox1.Left + textBox1.Width + 4;
            // The swatch sits right of the text box, from row 1 down one and a half rows. With
            // 30-pixel rows it is 45 pixels tall and covers part of the program number row.
            e.Graphics.FillRectangle(brushFill, new RectangleF(left, itemHeight, this.Width - left - 4, itemHeight + (itemHeight / 2)));
            
            e.Graphics.DrawString(strFixTextStatus, this.Font, brushText, 0f, (float)(itemHeight * 3+topoffs)); // "Status:"
            e.Graphics.DrawString(strFixTextPath, this.Font, brushText, new RectangleF(0f, itemHeight * 5, this.Width, itemHeight)); //"Path:"
            if (strTextPath != null && strTextPath.Length > 0)
            {
                // The path wraps in a box two rows high, directly under the browse button.
                e.Graphics.DrawString(strTextPath, this.Font, brushText, 
                    new RectangleF(button1.Left, button1.Top+button1.Height, this.Width-button1.Left, itemHeight*2),sformat);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drawing resources are released at dispose and set to null. ForeColor checks
                // brushText for null for this reason.
                if (brushText != null) brushText.Dispose();
                brushText = null;
                if (brushFill != null) brushFill.Dispose();
                brushFill = null;
                if (sformat != null) sformat.Dispose();
                sformat = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new NumericTextBox();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.Font =  new Font(Config.FontNameForm, 10f);
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(40, 40);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Font = new Font(Config.FontNameForm, 10f);
            this.button1.Location = new System.Drawing.Point(62, 60);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Font = new Font(Config.FontNameForm, 10f);
            this.textBox1.Location = new System.Drawing.Point(37, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 2;
            // 
            // PaletteControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Name = "PaletteControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
