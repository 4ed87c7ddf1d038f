/*
 * Shows a Windows Forms dialog that opens an Excel workbook through COM interop, lets the user
 * choose a worksheet, a row and column window and one of three column layouts, previews the cells
 * and passes each row to the subscribers of do_ImportEvent. Choosing a sheet, in the combo box or
 * in Excel itself, runs SetWorkSheet and then GetRange, which reads the sheet's used range into
 * DataArray and fills the four range boxes from its bounds. Preview runs DataRead into the list
 * view. Import runs do_ImportSymbol, which re-reads the range, checks the window against the
 * layout and hands every row to ProcessSymbol. Range, DataArray, the n-bounds and Format are
 * shared by all of these, and the Validating handlers check typed values against the bounds from
 * the last read.
 */
using Microsoft.Office.Interop.Excel;
using TelmeDor;
using MelbeDor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;
using Button = System.Windows.Forms.Button;
using CheckBox = System.Windows.Forms.CheckBox;
using Font = System.Drawing.Font;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using TextBox = System.Windows.Forms.TextBox;

namespace QuareLin
{
    public class ImportSymbolxls : Form
    {
        /// <summary>
        /// Receives one row's cells. Overwrite and AskUser are passed by ref so a subscriber can
        /// change them for the following rows of the same import. The first bool is true only for
        /// the six-column layout, and ProcessSymbol always passes false for ReadGroup. A true
        /// return counts the row as imported.
        /// </summary>
        public delegate bool Import_SymbolEvent(string[] sNewSymb, ref bool Overwrite, ref eAskUsr AskUser, bool VELRETOR_6_format, bool ReadGroup);

        private Application App;

        private Workbook WorkBook;

        private Worksheet WorkSheet;

        /// <summary>
        /// The sheet's UsedRange. It is re-read before every read of DataArray, and the previous
        /// reference is released with FreeObject first.
        /// </summary>
        private Range Range;

        /// <summary>
        /// Values of Range, indexed from 1 in both dimensions and counted from the top-left cell of
        /// the used range. The numbers in the row and column boxes index this array directly. It is
        /// null when the sheet is empty.
        /// </summary>
        private object[,] DataArray;

        /// <summary>
        /// Set only by the radio button handlers. It decides the column span (start + 2 or start +
        /// 5), whether the first two cells are swapped, and which headers the list view gets.
        /// </summary>
        private eFormat Format;

        private SymbolicListView SymbList;

        /// <summary>
        /// Reset by do_ImportSymbol before each import and then shared by reference across all
        /// event calls of that import.
        /// </summary>
        private bool Overwrite;

        private eAskUsr AskUser;

        /// <summary>
        /// Array bounds from the last GetRange. They are all zero when the sheet had no values, and
        /// the Validating handlers check the boxes against them.
        /// </summary>
        private int nColStart;

        private int nColEnd;

        private int nRowStart;

        private int nRowEnd;

        /// <summary>
        /// Computed in the constructor and applied once the window handle exists, so the dialog
        /// appears centred on the point given by the caller.
        /// </summary>
        private Point newLocation;

        private IContainer components;

        private ComboBox comboBox1;

        private Label FullPath;

        private Label label2;

        private Button button1;

        private CheckBox checkBox1;

        private RadioButton radioButton1;

        private RadioButton radioButton2;

        private RadioButton radioButton3;

        private ProgressBar progressBar1;

        private Label Statuslabel;

        private Button button2;

        private TextBox ColumnStart;

        private TextBox RowStart;

        private TextBox RowEnd;

        private Label label7;

        private Label label8;

        private Label label9;

        private Label label10;

        private TextBox ColumnEnd;

        private ListView listView1;

        public event ImportSymbolxls.Import_SymbolEvent do_ImportEvent;

        /// <summary>
        /// Opens the workbook, lists its sheets in sheet order and reads the active one. x and y are
        /// the centre of the calling form, where the dialog is placed.
        /// </summary>
        public ImportSymbolxls(string file, Application app, SymbolicListView list, int x, int y)
        {
            this.InitializeComponent();
            this.App = app;
            this.SymbList = list;
            this.FullPath.Text = file;
            this.Text = QuareLin_Language.Import_from + ": " + System.IO.Path.GetFileName(file);
            this.label2.Text = QuareLin_Language.WorkSheet;
            this.checkBox1.Text = QuareLin_Language.Excel_Visible;
            this.radioButton1.Text = QuareLin_Language.EPLAN_format + "\r\n[" + QuareLin_Language.SymCol2 + ", " + QuareLin_Language.SymCol1 + ", " + QuareLin_Language.SymCol3 + "]";
            this.radioButton2.Text = QuareLin_Language.VELRETOR_format + "\r\n[" + QuareLin_Language.SymCol1 + ", " + QuareLin_Language.SymCol2 + ", " + QuareLin_Language.SymCol3 + "]";
            this.radioButton3.Text = QuareLin_Language.VELRETOR_format + "\r\n[" + QuareLin_Language.SymCol1 + ", " + QuareLin_Language.SymCol2 + ", " + QuareLin_Language.SymCol3 + ", " + QuareLin_Language.SymCol4 + ", " + QuareLin_Language.SymCol5 + ", " + QuareLin_Language.SymCol6 + "]";
            this.label7.Text = QuareLin_Language.Column;
            this.label8.Text = QuareLin_Language.Row;
            this.label9.Text = QuareLin_Language.First;
            this.label10.Text = QuareLin_Language.Last;
            this.button1.Text = QuareLin_Language.Btn_Import;
            this.button2.Text = QuareLin_Language.Btn_Refresh;
            // Opens the file in the Excel instance passed in. The handlers below keep the dialog
            // in step with what the user does in that instance.
            this.WorkBook = this.App.Workbooks.Open(file);
            this.WorkBook.NewSheet += new WorkbookEvents_NewSheetEventHandler(this.WorkBook_NewSheet);
            this.WorkBook.BeforeClose += new WorkbookEvents_BeforeCloseEventHandler(this.WorkBook_BeforeClose);
            this.App.SheetActivate += new AppEvents_SheetActivateEventHandler(this.App_SheetActivate);
            this.App.SheetChange += new AppEvents_SheetChangeEventHandler(this.App_SheetChange);
            foreach (Worksheet sheet in this.WorkBook.Worksheets)
            {
                this.comboBox1.Items.Add(sheet.Name);
            }
            // Checking this button runs radioButton2_CheckedChanged, so Format is VELRETOR_3
            // before the SelectedIndex assignment below triggers the first GetRange.
            this.radioButton2.Checked = true;
            // Selecting the active sheet reads its used range into the row and column boxes.
            this.comboBox1.SelectedIndex = ((Worksheet)this.WorkBook.ActiveSheet).Index - 1;
            // Example: for x = 800 and a Width of 640, the left edge is 800 - 320 = 480.
            this.newLocation = new Point(x - base.Width / 2, y - base.Height / 2);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            base.Location = this.newLocation;
        }

        private void WorkBook_NewSheet(object Sh)
        {
            this.comboBox1.Items.Add(((Worksheet)Sh).Name);
        }

        /// <summary>
        /// Runs when the user switches sheets inside Excel. Setting SelectedIndex raises
        /// SelectedIndexChanged only when the index changes, so the explicit call makes sure the
        /// sheet is read even when the index stays the same.
        /// </summary>
        private void App_SheetActivate(object Sh)
        {
            int index = ((Worksheet)Sh).Index - 1;
            this.comboBox1.SelectedIndex = index;
            this.comboBox1_SelectedIndexChanged_Command();
        }

        private void App_SheetChange(object Sh, Range Target)
        {
        }

        /// <summary>
        /// Cancels every close request for the workbook and hides Excel instead, so the workbook
        /// stays open for this dialog. The next OnActivated then finds Excel hidden and unchecks
        /// checkBox1.
        /// </summary>
        private void WorkBook_BeforeClose(ref bool Cancel)
        {
            Cancel = true;
            this.App.Visible = false;
        }

        /// <summary>
        /// i is the zero-based combo index, while Sheets counts from 1. Activate raises
        /// App_SheetActivate, which comes back here; by then the sheet is already active, so the
        /// check prevents another Activate and ends the re-entry.
        /// </summary>
        private void SetWorkSheet(int i)
        {
            this.FreeObject(this.WorkSheet);
            this.WorkSheet = (Worksheet)this.WorkBook.Sheets[i + 1];
            if (this.WorkSheet != this.WorkBook.ActiveSheet)
            {
                this.WorkSheet.Activate();
            }
        }

        /// <summary>
        /// When the user returns from a visible Excel that has since been hidden, the range is read
        /// again because cells may have been edited. Setting CheckState afterwards runs
        /// checkBox1_CheckedChanged, which copies the state back to App.Visible.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!this.App.Visible && this.checkBox1.CheckState == CheckState.Checked)
            {
                this.GetRange();
            }
            if (this.App.Visible)
            {
                this.checkBox1.CheckState = CheckState.Checked;
                return;
            }
            this.checkBox1.CheckState = CheckState.Unchecked;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.comboBox1_SelectedIndexChanged_Command();
        }

        private void comboBox1_SelectedIndexChanged_Command()
        {
            this.SetWorkSheet(this.comboBox1.SelectedIndex);
            this.GetRange();
        }

        /// <summary>
        /// Errors from reading the sheet or from event subscribers are shown in a message box
        /// instead of leaving the click handler.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.do_ImportSymbol();
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), ex.Message);
            }
        }

        /// <summary>
        /// Reads the used range and fills the boxes from its bounds. ColumnEnd is set to start + 2
        /// or start + 5 when that many columns exist, otherwise to the last column. Example:
        /// columns 1..8 give ColumnEnd 3 for the three-column layouts and 6 for VELRETOR_6, while
        /// columns 1..2 give 2. It returns false for an empty sheet.
        /// </summary>
        private bool GetRange()
        {
            this.FreeObject(this.Range);
            this.Range = this.WorkSheet.UsedRange;
            this.FreeObject(this.DataArray);
            this.DataArray = this.ReadRangeValue();
            this.WorkSheet.EnableSelection = XlEnableSelection.xlNoSelection;
            bool result = true;
            if (this.DataArray != null)
            {
                this.nRowStart = this.DataArray.GetLowerBound(0);
                this.nRowEnd = this.DataArray.GetUpperBound(0);
                this.nColStart = this.DataArray.GetLowerBound(1);
                this.nColEnd = this.DataArray.GetUpperBound(1);
                if ((this.Format == eFormat.EPLAN_3 || this.Format == eFormat.VELRETOR_3) && this.nColStart + 2 <= this.nColEnd)
                {
                    this.ColumnEnd.Text = (this.nColStart + 2).ToString();
                }
                else if (this.Format == eFormat.VELRETOR_6 && this.nColStart + 5 <= this.nColEnd)
                {
                    this.ColumnEnd.Text = (this.nColStart + 5).ToString();
                }
                else
                {
                    this.ColumnEnd.Text = this.nColEnd.ToString();
                }
            }
            else
            {
                this.nRowStart = 0;
                this.nRowEnd = 0;
                this.nColStart = 0;
                this.nColEnd = 0;
                this.ColumnEnd.Text = this.nColStart.ToString();
                result = false;
            }
            this.ColumnStart.Text = this.nColStart.ToString();
            this.RowStart.Text = this.nRowStart.ToString();
            this.RowEnd.Text = this.nRowEnd.ToString();
            // Fewer than six used columns cannot hold the six-column layout, so that option is
            // disabled and focus moves to radioButton1.
            if (this.nColEnd - this.nColStart < 5)
            {
                this.radioButton3.Enabled = false;
                this.radioButton1.Select();
            }
            else
            {
                this.radioButton3.Enabled = true;
            }
            this.ColumnStart.Refresh();
            this.ColumnEnd.Refresh();
            this.RowStart.Refresh();
            this.RowEnd.Refresh();
            return result;
        }

        /// <summary>
        /// Returns the value of Range as a 1-based 2D array. A single filled cell is returned by
        /// Excel as a plain value, so it is wrapped in a 1x1 array.
        /// </summary>
        private object[,] ReadRangeValue()
        {
            object value = this.Range.get_Value(XlRangeValueDataType.xlRangeValueDefault);
            // A null value, as for an empty sheet, passes through unchanged so callers can test
            // DataArray for null.
            if (value == null || value is object[,])
            {
                return (object[,])value;
            }
            object[,] singleCell = (object[,])System.Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
            singleCell[1, 1] = value;
            return singleCell;
        }

        /// <summary>
        /// Fills the preview list from the window typed in the boxes. A window narrower than the
        /// layout needs (span below 2 or 5) or text that does not parse returns false and leaves
        /// the list untouched. Wider windows are accepted here, although import later requires the
        /// exact span.
        /// </summary>
        private bool DataRead()
        {
            this.FreeObject(this.Range);
            this.Range = this.WorkSheet.UsedRange;
            this.FreeObject(this.DataArray);
            this.DataArray = this.ReadRangeValue();
            int firstRow = 0;
            int lastRow = 0;
            int firstColumn = 0;
            int lastColumn = 0;
            bool result;
            try
            {
                firstRow = Convert.ToInt32(this.RowStart.Text);
                lastRow = Convert.ToInt32(this.RowEnd.Text);
                firstColumn = Convert.ToInt32(this.ColumnStart.Text);
                lastColumn = Convert.ToInt32(this.ColumnEnd.Text);
                int columnSpan = lastColumn - firstColumn;
                if ((this.Format == eFormat.EPLAN_3 || this.Format == eFormat.VELRETOR_3) && columnSpan < 2)
                {
                    result = false;
                    return result;
                }
                if (this.Format == eFormat.VELRETOR_6 && columnSpan < 5)
                {
                    result = false;
                    return result;
                }
            }
            catch
            {
                result = false;
                return result;
            }
            this.ListViewRefreshColumns();
            for (int i = firstRow; i <= lastRow; i++)
            {
                // Items.Add puts the row number into subitem 0. The first cell of the row then
                // overwrites it, so the cells line up under the SymCol headers.
                this.listView1.Items.Add(i.ToString());
                for (int j = firstColumn; j <= lastColumn; j++)
                {
                    this.listView1.Items[i - firstRow].SubItems.Add("");
                    int subItem = j - firstColumn;
                    // The EPLAN_3 layout stores its first two columns in the opposite order, so
                    // they are swapped here in the same way ProcessSymbol swaps them on import.
                    if (this.Format == eFormat.EPLAN_3 && j - firstColumn < 2)
                    {
                        if (subItem == 0)
                        {
                            subItem = 1;
                        }
                        else if (subItem == 1)
                        {
                            subItem = 0;
                        }
                    }
                    if (this.DataArray[i, j] != null)
                    {
                        this.listView1.Items[i - firstRow].SubItems[subItem].Text = this.DataArray[i, j].ToString();
                    }
                    else
                    {
                        this.listView1.Items[i - firstRow].SubItems[subItem].Text = "";
                    }
                }
            }
            result = true;
            return result;
        }

        /// <summary>
        /// Shows or hides the Excel window. On hiding, the range is read again because the user may
        /// have edited the sheet while it was visible.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.App.Visible = this.checkBox1.Checked;
            this.App.WindowState = XlWindowState.xlNormal;
            if (!this.App.Visible)
            {
                this.GetRange();
            }
        }

        /// <summary>
        /// These handlers also run when their button is unchecked, and they set Format without
        /// testing Checked. Each one rebuilds the list headers and ColumnEnd for the layout.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            this.Format = eFormat.EPLAN_3;
            this.ListViewRefreshColumns();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            this.Format = eFormat.VELRETOR_3;
            this.ListViewRefreshColumns();
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            this.Format = eFormat.VELRETOR_6;
            this.ListViewRefreshColumns();
        }

        /// <summary>
        /// Imports every row in the window and then closes the dialog. The column span must be
        /// exactly 2 or 5 to match the layout; otherwise, or when the boxes do not parse, it
        /// returns before any row is sent and the dialog stays open. An empty sheet skips the rows
        /// but still reports a count of 0 and closes.
        /// </summary>
        private bool do_ImportSymbol()
        {
            this.progressBar1.Value = 0;
            this.FreeObject(this.Range);
            this.Range = this.WorkSheet.UsedRange;
            int importedCount = 0;
            this.Overwrite = false;
            this.AskUser = eAskUsr.AllEnable;
            this.FreeObject(this.DataArray);
            this.DataArray = this.ReadRangeValue();
            bool result;
            if (this.DataArray != null)
            {
                int firstRow = 0;
                int lastRow = 0;
                int firstColumn = 0;
                int lastColumn = 0;
                int columnSpan = 0;
                try
                {
                    firstRow = Convert.ToInt32(this.RowStart.Text);
                    lastRow = Convert.ToInt32(this.RowEnd.Text);
                    firstColumn = Convert.ToInt32(this.ColumnStart.Text);
                    lastColumn = Convert.ToInt32(this.ColumnEnd.Text);
                    columnSpan = lastColumn - firstColumn;
                    if ((this.Format == eFormat.EPLAN_3 || this.Format == eFormat.VELRETOR_3) && columnSpan != 2)
                    {
                        result = false;
                        return result;
                    }
                    if (this.Format == eFormat.VELRETOR_6 && columnSpan != 5)
                    {
                        result = false;
                        return result;
                    }
                }
                catch
                {
                    result = false;
                    return result;
                }
                // Progress step example: 20 rows give 100 / 20 = 5 per row. 30 rows give 3 per
                // row, reaching 90, and the final assignment sets 100. 250 rows give 250 / 100 + 1
                // = 3, so the bar moves by 1 on each row number divisible by 3.
                int progressStep = lastRow - firstRow + 1;
                bool fewRows = progressStep < 100;
                if (fewRows)
                {
                    progressStep = 100 / progressStep;
                }
                else
                {
                    progressStep = progressStep / 100 + 1;
                }
                for (int i = firstRow; i <= lastRow; i++)
                {
                    // Always six slots. Only the first span + 1 slots are filled, and the
                    // remaining ones stay null for the three-column layouts.
                    string[] rowCells = new string[6];
                    for (int j = firstColumn; j <= lastColumn && j - firstColumn < rowCells.Length; j++)
                    {
                        if (this.DataArray[i, j] != null)
                        {
                            rowCells[j - firstColumn] = this.DataArray[i, j].ToString();
                        }
                        else
                        {
                            rowCells[j - firstColumn] = "";
                        }
                    }
                    this.Statuslabel.Text = QuareLin_Language.do_importing + ": \"" + rowCells[0] + " | " + rowCells[1] + "\"";
                    this.Statuslabel.Refresh();
                    if (this.ProcessSymbol(rowCells, this.Format))
                    {
                        importedCount++;
                    }
                    if (fewRows)
                    {
                        this.progressBar1.Value += progressStep;
                    }
                    else if (i % progressStep == 0)
                    {
                        this.progressBar1.Value++;
                    }
                }
                this.progressBar1.Value = 100;
                this.Statuslabel.Text = QuareLin_Language.do_Ready;
            }
            else
            {
                this.Statuslabel.Text = QuareLin_Language.WorkSheet_empty;
            }
            // Re-sorts the target list by whichever sort mode it has, so the imported symbols
            // appear in order.
            if (this.SymbList.SortByPhysical)
            {
                this.SymbList.SortByPhys();
            }
            else if (this.SymbList.SortBySymbol)
            {
                this.SymbList.SortBySym();
            }
            VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), QuareLin_Language.do_imported_symbols + ": " + importedCount.ToString(), "", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Asterisk, VELRETORMessageBoxDefaultButton.Button1);
            base.Close();
            result = false;
            return result;
        }

        /// <summary>
        /// Normalises one row and raises the event. A two-element row is padded with an empty third
        /// cell. For EPLAN_3 the first two cells are swapped in place so subscribers always see the
        /// symbolic cell before the physical one. Without a subscriber the row counts as not
        /// imported.
        /// </summary>
        private bool ProcessSymbol(string[] input, eFormat iFormat)
        {
            if (input.Length == 2)
            {
                input = new string[]
                {
                    input[0],
                    input[1],
                    ""
                };
            }
            if (iFormat == eFormat.EPLAN_3)
            {
                string physical = input[0];
                input[0] = input[1];
                input[1] = physical;
            }
            return this.do_ImportEvent != null && this.do_ImportEvent(input, ref this.Overwrite, ref this.AskUser, iFormat == eFormat.VELRETOR_6, false);
        }

        /// <summary>
        /// If DataRead rejects the window, the list keeps its previous content, but the status
        /// still ends as ready.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Statuslabel.Text = QuareLin_Language.do_Refresh;
            this.DataRead();
            this.Statuslabel.Text = QuareLin_Language.do_Ready;
        }

        /// <summary>
        /// Accepts a start column only if the whole window start..start+span lies inside the used
        /// columns. Example: with columns 1..8 and VELRETOR_6, start 3 is accepted (3 + 5 = 8) and
        /// start 4 is rejected. Setting e.Cancel keeps focus in the box. ColumnEnd is read-only, so
        /// it changes only here, in GetRange and in ListViewRefreshColumns.
        /// </summary>
        private void ColumnStart_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (AddSymbolForm.AllNum(this.ColumnStart.Text))
                {
                    int start = Convert.ToInt32(this.ColumnStart.Text);
                    int span = 2;
                    if (this.Format == eFormat.VELRETOR_6)
                    {
                        span = 5;
                    }
                    if (start < this.nColStart || this.nColEnd < start + span)
                    {
                        VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), "Value out of range");
                        e.Cancel = true;
                    }
                    else
                    {
                        this.ColumnEnd.Text = (Convert.ToInt32(this.ColumnStart.Text) + span).ToString();
                        // Enables the six-column option only when at least six columns remain from
                        // the chosen start.
                        if (this.nColEnd - start < 5)
                        {
                            this.radioButton3.Enabled = false;
                        }
                        else
                        {
                            this.radioButton3.Enabled = true;
                        }
                    }
                }
                else
                {
                    VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), "Value is not a number");
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), ex.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Checks RowStart only against the used rows, not against RowEnd. The RowEnd handler
        /// checks that the end is not before the start.
        /// </summary>
        private void RowStart_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (AddSymbolForm.AllNum(this.RowStart.Text))
                {
                    int start = Convert.ToInt32(this.RowStart.Text);
                    if (start < this.nRowStart || this.nRowEnd < start)
                    {
                        VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), "Value out of range");
                        e.Cancel = true;
                    }
                }
                else
                {
                    VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), "Value is not a number");
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), ex.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// RowStart is parsed as well, so an unparsable start column raises an exception that the
        /// catch turns into a message.
        /// </summary>
        private void RowEnd_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (AddSymbolForm.AllNum(this.RowEnd.Text))
                {
                    int start = Convert.ToInt32(this.RowStart.Text);
                    int end = Convert.ToInt32(this.RowEnd.Text);
                    if (end < 0 || this.nRowEnd < end || end < start)
                    {
                        VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), "Value out of range");
                        e.Cancel = true;
                    }
                }
                else
                {
                    VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), "Value is not a number");
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(new Rectangle(base.Location, base.Size), ex.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Parses forms such as "Tank.3", "Tank,#8" or "Tank.3,#8" into oBase, which must have at
        /// least three slots: name, offset and bit, with -1 meaning no bit. Examples: "Tank.3"
        /// gives Tank, 0, 3; "Tank,#8" gives Tank, 8, -1; "Tank" gives Tank, 0, -1. A name that
        /// AllNum accepts, unparsable numbers, or any other form return -1. oBase may already be
        /// partly written when -1 is returned.
        /// </summary>
        private int GetReferenceData(string input, ref string[] oBase)
        {
            int result;
            try
            {
                string[] parts = input.Split(new char[]
                {
                    ','
                });
                string[] nameAndBit = parts[0].Split(new char[]
                {
                    '.'
                });
                if (AddSymbolForm.AllNum(nameAndBit[0]))
                {
                    result = -1;
                }
                else
                {
                    string refName = nameAndBit[0];
                    bool hasOffset = false;
                    bool hasBit = false;
                    if (parts.Length == 2 && parts[1][0] == '#')
                    {
                        int offset = Convert.ToInt32(parts[1].Substring(1));
                        if (0 <= offset)
                        {
                            oBase[1] = offset.ToString();
                            oBase[2] = "-1";
                            hasOffset = true;
                        }
                    }
                    if (nameAndBit.Length == 2 && nameAndBit.Length == 2)
                    {
                        int bit = Convert.ToInt32(nameAndBit[1]);
                        // A bit outside 0..31 is ignored. The result is then 0 only if a valid
                        // offset was found.
                        if (0 <= bit && bit < 32)
                        {
                            if (!hasOffset)
                            {
                                oBase[1] = "0";
                            }
                            oBase[2] = bit.ToString();
                            hasBit = true;
                        }
                    }
                    if (hasOffset || hasBit)
                    {
                        oBase[0] = refName;
                        result = 0;
                    }
                    else if (nameAndBit.Length == 1 && parts.Length == 1 && input == nameAndBit[0] && input == parts[0])
                    {
                        oBase[0] = refName;
                        oBase[1] = "0";
                        oBase[2] = "-1";
                        result = 0;
                    }
                    else
                    {
                        result = -1;
                    }
                }
                return result;
            }
            catch
            {
            }
            result = -1;
            return result;
        }

        /// <summary>
        /// Rebuilds the list view headers for the current Format while keeping the widths of
        /// existing columns. Slots without a column use the defaults, so switching from three to
        /// six columns keeps the first three widths and gives the new ones 80. Clear removes items
        /// as well as headers. ColumnEnd is reset to start + span only when that window fits the
        /// used columns.
        /// </summary>
        private void ListViewRefreshColumns()
        {
            int[] widths = new int[]
            {
                80,
                80,
                200,
                80,
                80,
                80
            };
            for (int i = 0; i < this.listView1.Columns.Count; i++)
            {
                widths[i] = this.listView1.Columns[i].Width;
            }
            this.listView1.Clear();
            this.listView1.View = View.Details;
            int span = 2;
            if (this.Format == eFormat.VELRETOR_3 || this.Format == eFormat.EPLAN_3)
            {
                this.listView1.Columns.Add(QuareLin_Language.SymCol1);
                this.listView1.Columns.Add(QuareLin_Language.SymCol2);
                this.listView1.Columns.Add(QuareLin_Language.SymCol3);
                for (int j = 0; j < 3; j++)
                {
                    this.listView1.Columns[j].Width = widths[j];
                }
            }
            else if (this.Format == eFormat.VELRETOR_6)
            {
                this.listView1.Columns.Add(QuareLin_Language.SymCol1);
                this.listView1.Columns.Add(QuareLin_Language.SymCol2);
                this.listView1.Columns.Add(QuareLin_Language.SymCol3);
                this.listView1.Columns.Add(QuareLin_Language.SymCol4);
                this.listView1.Columns.Add(QuareLin_Language.SymCol5);
                this.listView1.Columns.Add(QuareLin_Language.SymCol6);
                for (int k = 0; k < 6; k++)
                {
                    this.listView1.Columns[k].Width = widths[k];
                }
                span = 5;
            }
            if (AddSymbolForm.AllNum(this.ColumnStart.Text) && 0 < this.ColumnStart.Text.Length)
            {
                int start = Convert.ToInt32(this.ColumnStart.Text);
                if (start >= this.nColStart && this.nColEnd >= start + span)
                {
                    this.ColumnEnd.Text = (Convert.ToInt32(this.ColumnStart.Text) + span).ToString();
                }
            }
        }

        /// <summary>
        /// Releases the runtime's reference to a COM object. Calls with null or with the plain
        /// DataArray array make ReleaseComObject throw, and that exception is swallowed here.
        /// </summary>
        private void FreeObject(object o)
        {
            try
            {
                Marshal.ReleaseComObject(o);
            }
            catch
            {
            }
            finally
            {
                o = null;
            }
        }

        /// <summary>
        /// Disposes only the container of designer components before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their event handlers. The fixed texts set
        /// here are replaced by QuareLin_Language strings in the constructor, and ColumnEnd is made
        /// read-only so that only code changes it.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox1 = new ComboBox();
            this.FullPath = new Label();
            this.label2 = new Label();
            this.button1 = new Button();
            this.checkBox1 = new CheckBox();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.progressBar1 = new ProgressBar();
            this.Statuslabel = new Label();
            this.button2 = new Button();
            this.ColumnStart = new TextBox();
            this.RowStart = new TextBox();
            this.RowEnd = new TextBox();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.ColumnEnd = new TextBox();
            this.listView1 = new ListView();
            base.SuspendLayout();
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(125, 50);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(200, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.FullPath.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.FullPath.Location = new Point(20, 20);
            this.FullPath.Name = "FullPath";
            this.FullPath.Size = new Size(600, 21);
            this.FullPath.TabIndex = 0;
            this.label2.Location = new Point(20, 50);
            this.label2.Name = "label2";
            this.label2.Size = new Size(99, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "WorkSheet";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            this.button1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.button1.Location = new Point(530, 449);
            this.button1.Name = "button1";
            this.button1.Size = new Size(90, 50);
            this.button1.TabIndex = 9;
            this.button1.Text = "Import";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(454, 52);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(85, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Excel Visible";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.radioButton1.Location = new Point(20, 84);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(352, 30);
            this.radioButton1.TabIndex = 2;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "EPLAN format\r\n[Physical name, Symbolic Name,  Comment]";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton2.Location = new Point(20, 120);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(339, 30);
            this.radioButton2.TabIndex = 3;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "PLC SymbolList Style \r\n[Symbolic Name, Physical name, Comment]";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            this.radioButton3.Location = new Point(20, 156);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new Size(352, 32);
            this.radioButton3.TabIndex = 4;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "PLC SymbolList Style \r\n[Symbolic Name, Physical name, Comment, Base, Offset, Bit offset]";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new EventHandler(this.radioButton3_CheckedChanged);
            this.progressBar1.Location = new Point(20, 475);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(504, 23);
            this.progressBar1.TabIndex = 0;
            this.Statuslabel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 238);
            this.Statuslabel.Location = new Point(19, 449);
            this.Statuslabel.Name = "Statuslabel";
            this.Statuslabel.Size = new Size(505, 23);
            this.Statuslabel.TabIndex = 0;
            this.button2.Location = new Point(545, 161);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 8;
            this.button2.Text = "Preview";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.ColumnStart.HideSelection = false;
            this.ColumnStart.Location = new Point(454, 100);
            this.ColumnStart.MaxLength = 9;
            this.ColumnStart.Name = "ColumnStart";
            this.ColumnStart.RightToLeft = RightToLeft.No;
            this.ColumnStart.Size = new Size(80, 20);
            this.ColumnStart.TabIndex = 5;
            this.ColumnStart.TextAlign = HorizontalAlignment.Right;
            this.ColumnStart.WordWrap = false;
            this.ColumnStart.Validating += new CancelEventHandler(this.ColumnStart_Validating);
            this.RowStart.HideSelection = false;
            this.RowStart.Location = new Point(540, 100);
            this.RowStart.MaxLength = 9;
            this.RowStart.Name = "RowStart";
            this.RowStart.Size = new Size(80, 20);
            this.RowStart.TabIndex = 16;
            this.RowStart.TextAlign = HorizontalAlignment.Right;
            this.RowStart.WordWrap = false;
            this.RowStart.Validating += new CancelEventHandler(this.RowStart_Validating);
            this.RowEnd.HideSelection = false;
            this.RowEnd.Location = new Point(540, 126);
            this.RowEnd.MaxLength = 9;
            this.RowEnd.Name = "RowEnd";
            this.RowEnd.Size = new Size(80, 20);
            this.RowEnd.TabIndex = 7;
            this.RowEnd.TextAlign = HorizontalAlignment.Right;
            this.RowEnd.WordWrap = false;
            this.RowEnd.Validating += new CancelEventHandler(this.RowEnd_Validating);
            this.label7.Location = new Point(454, 81);
            this.label7.Name = "label7";
            this.label7.Size = new Size(80, 16);
            this.label7.TabIndex = 0;
            this.label7.Text = "Column";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            this.label8.Location = new Point(540, 81);
            this.label8.Name = "label8";
            this.label8.Size = new Size(80, 16);
            this.label8.TabIndex = 0;
            this.label8.Text = "Row";
            this.label8.TextAlign = ContentAlignment.MiddleRight;
            this.label9.Location = new Point(378, 100);
            this.label9.Name = "label9";
            this.label9.Size = new Size(70, 16);
            this.label9.TabIndex = 0;
            this.label9.Text = "Start";
            this.label9.TextAlign = ContentAlignment.MiddleRight;
            this.label10.Location = new Point(378, 127);
            this.label10.Name = "label10";
            this.label10.Size = new Size(70, 16);
            this.label10.TabIndex = 0;
            this.label10.Text = "End";
            this.label10.TextAlign = ContentAlignment.MiddleRight;
            this.ColumnEnd.HideSelection = false;
            this.ColumnEnd.Location = new Point(454, 126);
            this.ColumnEnd.MaxLength = 9;
            this.ColumnEnd.Name = "ColumnEnd";
            this.ColumnEnd.ReadOnly = true;
            this.ColumnEnd.Size = new Size(80, 20);
            this.ColumnEnd.TabIndex = 0;
            this.ColumnEnd.TextAlign = HorizontalAlignment.Right;
            this.ColumnEnd.WordWrap = false;
            this.listView1.Location = new Point(20, 193);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(600, 243);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(640, 515);
            base.Controls.Add(this.listView1);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.label9);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.RowEnd);
            base.Controls.Add(this.ColumnEnd);
            base.Controls.Add(this.RowStart);
            base.Controls.Add(this.ColumnStart);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.Statuslabel);
            base.Controls.Add(this.progressBar1);
            base.Controls.Add(this.radioButton3);
            base.Controls.Add(this.radioButton2);
            base.Controls.Add(this.radioButton1);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.FullPath);
            base.Controls.Add(this.comboBox1);
            base.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            base.Name = "ImportSymbolxls";
            this.Text = "ImportSymbolxls";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
