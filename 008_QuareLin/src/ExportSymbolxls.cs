/*
 * Exports PLC symbols from a symbol list view into an Excel worksheet through COM Interop, inside
 * a Windows Forms dialog. The constructor opens or creates the workbook and picks the target sheet
 * before the dialog is shown. Radio and check box handlers record the column layout, the sort
 * order and the symbol groups in fields. The Export button then runs do_Export, which writes one
 * row per accepted symbol, saves and closes the workbook, releases the COM objects and closes the
 * dialog. The Excel application object comes from the caller and is shared with it.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Application = Microsoft.Office.Interop.Excel.Application;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Range = Microsoft.Office.Interop.Excel.Range;
using XlEnableSelection = Microsoft.Office.Interop.Excel.XlEnableSelection;
using XlWindowState = Microsoft.Office.Interop.Excel.XlWindowState;

namespace QuareLin
{
    /// <summary>
    /// Dialog that holds the open Excel workbook and sheet from construction until the export
    /// finishes.
    /// </summary>
    public class ExportSymbolxls : Form
    {
        /// <summary>
        /// Excel instance owned by the caller; the dialog only toggles its visibility and window
        /// state.
        /// </summary>
        private Application App;
        private Workbook WorkBook;
        private Worksheet WorkSheet;
        /// <summary>
        /// Column layout set by the three format radio buttons and read by do_Export.
        /// </summary>
        private eFormat Format;
        /// <summary>
        /// Iteration order set by the two sort radio buttons; ignored when only selected items are
        /// exported.
        /// </summary>
        private eShort Short;
        private MelbeDor.SymbolicListView SymbList;
        /// <summary>
        /// Top-left corner that centres the dialog on the caller's point, computed in the
        /// constructor and applied in OnHandleCreated.
        /// </summary>
        private Point newLocation;
        private System.ComponentModel.IContainer components;
        private Label Statuslabel;
        private ProgressBar progressBar1;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private CheckBox checkBox1;
        private Button btnExport;
        private Label label2;
        private Label FullPath;
        private CheckBox chkNCSymbols;
        private CheckBox chkNormalSymbols;
        private CheckBox chkImportedSymbols;
        private RadioButton rdSortByPhys;
        private RadioButton rdSortBySymb;
        private Panel panel1;
        private Panel panel2;
        private TextBox tbWorkSheet;
        private Label label1;
        private Panel panel3;
        private CheckBox SelectedItems;
        private Label label3;

        /// <summary>
        /// Opens the workbook, or creates it at once so that Save and Close write to file, and
        /// makes the sheet named after the file; an existing sheet of that name is emptied only if
        /// the user agrees, else a new sheet is added. x and y are the centre of the calling form,
        /// where the dialog is placed.
        /// </summary>
        public ExportSymbolxls(string file, Application app, MelbeDor.SymbolicListView list, int x, int y)
        {
            InitializeComponent();
            App = app;
            SymbList = list;
            FullPath.Text = file;
            Text = QuareLin_Language.Btn_Export + ": " + System.IO.Path.GetFileName(file);
            label2.Text = QuareLin_Language.WorkSheet_name;
            checkBox1.Text = QuareLin_Language.Excel_Visible;
            btnExport.Text = QuareLin_Language.Btn_Export;
            radioButton1.Text = QuareLin_Language.EPLAN_format + "\r\n[" + QuareLin_Language.SymCol2 + ", " + QuareLin_Language.SymCol1 + ", " + QuareLin_Language.SymCol3 + ", " + QuareLin_Language.SymCol7 + "]";
            radioButton2.Text = QuareLin_Language.VELRETOR_format + "\r\n[" + QuareLin_Language.SymCol1 + ", " + QuareLin_Language.SymCol2 + ", " + QuareLin_Language.SymCol3 + ", " + QuareLin_Language.SymCol7 + "]";
            radioButton3.Text = QuareLin_Language.VELRETOR_format + "\r\n[" + QuareLin_Language.SymCol1 + ", " + QuareLin_Language.SymCol2 + ", " + QuareLin_Language.SymCol3 + ", " + QuareLin_Language.SymCol4 + ", " + QuareLin_Language.SymCol5 + ", " + QuareLin_Language.SymCol6 + ", " + QuareLin_Language.SymCol7 + "]";
            label1.Text = QuareLin_Language.Exporting_groups;
            chkNCSymbols.Text = QuareLin_Language.NC_smybols;
            chkNormalSymbols.Text = QuareLin_Language.Normal_symbols;
            chkImportedSymbols.Text = QuareLin_Language.Imported_smybols;
            SelectedItems.Text = QuareLin_Language.selected_items;
            rdSortByPhys.Text = QuareLin_Language.sort_by_physical;
            rdSortBySymb.Text = QuareLin_Language.sort_by_name;
            label3.Text = QuareLin_Language.sort_by_select;
            newLocation = new Point(x - Width / 2, y - Height / 2);

            bool newFile = !System.IO.File.Exists(file);
            try
            {
                if (newFile)
                {
                    WorkBook = App.Workbooks.Add();
                    WorkBook.SaveAs(file);
                }
                else
                {
                    // Fails when the file is read-only or held open by another program.
                    using (new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite)) { }
                }
            }
            catch
            {
                // Any failure, whether SaveAs on a new file or the read-write probe on an existing
                // one, is reported as this single message, prefixed with Handled_string.
                throw new Exception(QuareLin_Language.Handled_string + QuareLin_Language.file_write_access_error + ": " + file);
            }
            // The existing file is opened only after the access probe has succeeded.
            if (!newFile)
                WorkBook = App.Workbooks.Open(file);
            WorkBook.BeforeClose += WorkBook_BeforeClose;

            // Excel allows at most 31 characters in a sheet name.
            string name = System.IO.Path.GetFileNameWithoutExtension(file);
            if (name.Length > 31)
                name = name.Substring(0, 31);
            // The result is a 1-based sheet index, or -1 when no sheet has that name.
            int index = ExistWorkSheet(WorkBook, name);
            if (newFile)
            {
                // A new workbook already has a first sheet, so that sheet is renamed instead of
                // adding another.
                WorkSheet = (Worksheet)WorkBook.Worksheets[1];
                WorkSheet.Name = name;
            }
            else if (index > 0 && TelmeDor.VELRETORDialogResult.Yes == TelmeDor.VELRETORMessageBox.Show(new Rectangle(newLocation, Size),
                QuareLin_Language.Ask_overwrite_sheet_1 + " \"" + name + "\" " + QuareLin_Language.Ask_overwrite_sheet_2, "",
                TelmeDor.VELRETORMessageBoxButtons.YesNo, TelmeDor.VELRETORMessageBoxIcon.Question, TelmeDor.VELRETORMessageBoxDefaultButton.Button2))
            {
                WorkSheet = (Worksheet)WorkBook.Worksheets[index];
                WorkSheet.Cells.Clear();
            }
            else
            {
                // Adding after the last sheet appends the new sheet at the end of the workbook.
                WorkSheet = (Worksheet)WorkBook.Worksheets.Add(Type.Missing, WorkBook.Worksheets[WorkBook.Worksheets.Count]);
                // The sheet is renamed only when no sheet with that name exists, because Excel
                // rejects duplicate sheet names. If the user declined to overwrite, the new sheet
                // keeps Excel's default name.
                if (index < 0)
                    WorkSheet.Name = name;
            }
            WorkSheet.Activate();
            tbWorkSheet.Text = WorkSheet.Name;

            // Setting Checked raises the CheckedChanged handlers, which set Format to VELRETOR_3
            // and Short to ShortBySymbolic as the defaults.
            radioButton2.Checked = true;
            rdSortBySymb.Checked = true;
            chkNormalSymbols.Checked = true;
            chkImportedSymbols.Checked = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The location is applied once the window handle exists, so the centred position
            // computed in the constructor takes effect.
            Location = newLocation;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Keeps the check box in step with Excel, for example after WorkBook_BeforeClose has
            // hidden it. A change of state raises checkBox1_CheckedChanged.
            if (App.Visible)
            {
                checkBox1.CheckState = CheckState.Checked;
            }
            else
            {
                checkBox1.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Cancels the workbook close and hides Excel instead of letting the window close.
        /// </summary>
        private void WorkBook_BeforeClose(ref bool Cancel)
        {
            Cancel = true;
            App.Visible = false;
        }

        /// <summary>
        /// Writes the filtered symbols to WorkSheet row by row, starting at row 1 with no header,
        /// then saves and closes the workbook and reports how many symbols were written.
        /// </summary>
        private void do_Export()
        {
            // Unchecking the box hides Excel through its handler while the rows are written.
            checkBox1.Checked = false;
            int totSymbols = SymbList.PlcProgram.SymbolicView.PlcSymbTable.Count;
            eShort sortby = this.Short;
            bool NCsymbols = chkNCSymbols.Checked;
            bool ImportSymbols = chkImportedSymbols.Checked;
            bool NormalSymbols = chkNormalSymbols.Checked;
            bool SelItems = SelectedItems.Checked;

            // GetByPhysInit and GetBySymbInit start the cursor that GetByPhysNext and
            // GetBySymbNext advance inside the loop, so one of them must run before the loop.
            if (SelItems)
            { 
                // Selected symbols
                totSymbols = SymbList.SelectedItems.Count;
            }
            else if (sortby == eShort.ShortByPhysical)  
            { 
                // Physical address sorted  
                SymbList.PlcSymbTable.GetByPhysInit();
            }
            else if (sortby == eShort.ShortBySymbolic)  
            { 
                // Symbolic name sorted 
                SymbList.PlcSymbTable.GetBySymbInit();
            }
    
            // Progress math. With 40 symbols, step is 41, which is below 100, so each symbol adds
            // 100/41 = 2 and the bar reaches 80. With 1000 symbols, step is 1001/100+1 = 11, and
            // the bar gains 1 whenever i is a multiple of 11, 91 times in all. The bar is set to
            // 100 when the export finishes.
            int step = totSymbols + 1;
            bool fewSymbols = step < 100;

            if (fewSymbols) 
            {
                step = 100 / step;
            }
            else
            {
                step = step / 100 + 1;
            }
            
            int exportedSymbols = 0;
            PlcSymb.tPlcSymb mySymb = null;
    
            for (int i = 0; i < totSymbols; i++) 
            {
                mySymb = null;
    
                // Get the pointer to the symbol to export
                if (SelItems)  
                { 
                    // Selected symbols
                    mySymb = SymbList.PlcSymbTable.GetSymb(SymbList.SelectedItems[i].SubItems[0].Text) ;
                }
                else if (sortby == eShort.ShortByPhysical)  
                { 
                    // Physical address sorted
                    SymbList.PlcSymbTable.GetByPhysNext(ref mySymb) ;
                }
                else if (sortby == eShort.ShortBySymbolic)  
                { 
                    // Symbolic name sorted
                    SymbList.PlcSymbTable.GetBySymbNext(ref mySymb) ;
                }
    
                // A symbol is written only if its group's check box is ticked. The row counter
                // advances only for written symbols, so skipped symbols leave no blank rows.
                if ((mySymb.Group == PlcSymb.tPlcSymb.GroupEnum.Import & ImportSymbols) ||
                    (mySymb.Group == PlcSymb.tPlcSymb.GroupEnum.NC & NCsymbols) ||
                    (mySymb.Group == PlcSymb.tPlcSymb.GroupEnum.Normal & NormalSymbols))
                {
                    exportedSymbols++;

                    Statuslabel.Text = QuareLin_Language.do_exporting + ": " + mySymb.Name + " | " + mySymb.AddStr;
                    // Refresh repaints the label at once, because the loop holds the UI thread and
                    // normal painting would wait until the export is over.
                    Statuslabel.Refresh();
                    string symbgroup = mySymb.Group.ToString();

                    if (Format == eFormat.EPLAN_3) 
                    { 
                        // A one-row range spans columns 1 to 4. It is set to the text format
                        // before the values are written, so Excel stores them as typed rather than
                        // converting them to numbers.
                        Range Range1 = WorkSheet.get_Range(WorkSheet.Cells[exportedSymbols, 1], WorkSheet.Cells[exportedSymbols, 4]);
                        Range1.NumberFormat = "@";  // text 
                        Range1[1, 1] = mySymb.AddressRefStr;
                        Range1[1, 2] = mySymb.Name;
                        Range1[1, 3] = mySymb.Comment;
                        Range1[1, 4] = symbgroup;
                        // Releases the range's COM wrapper on each row, so Excel objects do not
                        // pile up over a long export.
                        FreeObject(Range1);
                    }
                    else if (Format == eFormat.VELRETOR_3) 
                    { 
                        Range Range2 = WorkSheet.get_Range(WorkSheet.Cells[exportedSymbols, 1], WorkSheet.Cells[exportedSymbols, 4]);
                        Range2.NumberFormat = "@";  // text 
                        Range2[1, 1] = mySymb.Name;
                        Range2[1, 2] = mySymb.AddressRefStr;
                        Range2[1, 3] = mySymb.Comment;
                        Range2[1, 4] = symbgroup;
                        FreeObject(Range2);
                    }
                    else if (Format == eFormat.VELRETOR_6) 
                    { 
                        Range Range3 = WorkSheet.get_Range(WorkSheet.Cells[exportedSymbols, 1], WorkSheet.Cells[exportedSymbols, 7]);
                        Range3.NumberFormat = "@";  // text

                        string bit;
                        // Non-negative bits are padded to two digits, so 3 becomes "03" and 12
                        // stays "12". Negative values are written as they are, for example "-1".
                        if (mySymb.Bit < 0)
                            bit = mySymb.Bit.ToString();
                        else
                            bit = mySymb.Bit.ToString("00");

                        Range3[1, 1] = mySymb.Name;
                        Range3[1, 2] = mySymb.AddStr;
                        Range3[1, 3] = mySymb.Comment;
                        Range3[1, 4] = mySymb.BaseName;
                        Range3[1, 5] = mySymb.Offset.ToString();
                        Range3[1, 6] = bit;
                        Range3[1, 7] = symbgroup;
                        FreeObject(Range3);
                    }
                }
                else
                {
                    Statuslabel.Text = QuareLin_Language.do_skipping + ": " + mySymb.Name + " | " + mySymb.AddStr;
                    Statuslabel.Refresh();
                }
    
                if (fewSymbols)
                {
                    progressBar1.Value = progressBar1.Value + step;
                }
                else if (i % step == 0)
                {
                    progressBar1.Value = progressBar1.Value + 1;
                }
            }
    
            Statuslabel.Text = QuareLin_Language.do_saving;
            Statuslabel.Refresh();
    
            WorkSheet.EnableSelection = XlEnableSelection.xlNoSelection;
            WorkBook.Save();
            // Closes the workbook with SaveChanges set to true and the file name taken from
            // FullPath.
            WorkBook.Close( true, FullPath.Text, Type.Missing); 
            Statuslabel.Text = QuareLin_Language.do_Ready;
            progressBar1.Value = 100;

            // The sheet is released before the workbook, and both fields are cleared afterwards.
            FreeObject(WorkSheet);
            FreeObject(WorkBook);
            WorkBook = null;
            WorkSheet = null;
    
            Rectangle rect = new Rectangle(Location, Size);
            TelmeDor.VELRETORMessageBox.Show(rect, QuareLin_Language.do_exported_symbols + ": " + exportedSymbols, "",
                TelmeDor.VELRETORMessageBoxButtons.OK, TelmeDor.VELRETORMessageBoxIcon.Asterisk, TelmeDor.VELRETORMessageBoxDefaultButton.Button1);
            // The dialog closes after the user confirms the count.
            Close();
        }

        /// <summary>
        /// Returns the 1-based index of the first sheet whose name matches exactly, or -1 if there
        /// is none.
        /// </summary>
        private int ExistWorkSheet(Workbook iWB, string iName)
        {
            foreach (Worksheet iWS in WorkBook.Worksheets) 
            {
                if (iWS.Name == iName) 
                {
                    return iWS.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// The three format handlers only record the layout that do_Export branches on.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            Format = eFormat.EPLAN_3;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            Format = eFormat.VELRETOR_3;
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            Format = eFormat.VELRETOR_6;
        }

        private void rdShortByPhys_CheckedChanged(object sender, EventArgs e)
        {
            Short = eShort.ShortByPhysical;
        }

        private void rdShortBySymb_CheckedChanged(object sender, EventArgs e)
        {
            Short = eShort.ShortBySymbolic;
        }

        /// <summary>
        /// Showing Excel also restores its window from a minimised or maximised state.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            App.Visible = checkBox1.Checked;
            App.WindowState = XlWindowState.xlNormal;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            do_Export();
        }

        /// <summary>
        /// Releases the COM wrapper so Excel can free the object. Exceptions are swallowed, such as
        /// the ArgumentException that ReleaseComObject throws for an object that is not a COM
        /// object.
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
        /// When only selected items are exported, they keep their selection order, so the sort
        /// buttons are hidden and label3 is shown in their place.
        /// </summary>
        private void Selected_CheckedChanged(object sender, EventArgs e)
        {
            rdSortByPhys.Visible = !SelectedItems.Checked;
            rdSortBySymb.Visible = !SelectedItems.Checked;
            label3.Visible = SelectedItems.Checked;
        }
        
        /// <summary>
        /// Disposes the designer components container when disposing is true, then the form's own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Statuslabel = new Label();
            progressBar1 = new ProgressBar();
            radioButton3 = new RadioButton();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            checkBox1 = new CheckBox();
            btnExport = new Button();
            label2 = new Label();
            FullPath = new Label();
            chkNCSymbols = new CheckBox();
            chkNormalSymbols = new CheckBox();
            chkImportedSymbols = new CheckBox();
            rdSortByPhys = new RadioButton();
            rdSortBySymb = new RadioButton();
            panel1 = new Panel();
            panel2 = new Panel();
            tbWorkSheet = new TextBox();
            label1 = new Label();
            panel3 = new Panel();
            SelectedItems = new CheckBox();
            label3 = new Label();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            SuspendLayout();
            // 
            // Statuslabel
            // 
            Statuslabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            Statuslabel.Location = new Point(9, 237);
            Statuslabel.Name = "Statuslabel";
            Statuslabel.Size = new Size(505, 23);
            Statuslabel.TabIndex = 18;
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(10, 263);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(504, 23);
            progressBar1.TabIndex = 17;
            // 
            // radioButton3
            // 
            radioButton3.Location = new Point(3, 75);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new Size(422, 32);
            radioButton3.TabIndex = 30;
            radioButton3.TabStop = true;
            radioButton3.Text = "PLC SymbolList Style \r\n[Symbolic Name, Physical name, Comment, Base, Offset, Bit offset, Symbol group]";
            radioButton3.UseVisualStyleBackColor = true;
            radioButton3.CheckedChanged += radioButton3_CheckedChanged;
            // 
            // radioButton2
            // 
            radioButton2.Location = new Point(3, 39);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(422, 30);
            radioButton2.TabIndex = 29;
            radioButton2.TabStop = true;
            radioButton2.Text = "PLC SymbolList Style \r\n[Symbolic Name, Physical name, Comment, Symbol group]";
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += radioButton2_CheckedChanged;
            // 
            // radioButton1
            // 
            radioButton1.Location = new Point(3, 3);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(422, 30);
            radioButton1.TabIndex = 28;
            radioButton1.TabStop = true;
            radioButton1.Text = "EPLAN format\r\n[Physical name, Symbolic Name,  Comment, Symbol group]";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += radioButton1_CheckedChanged;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Location = new Point(451, 50);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(85, 17);
            checkBox1.TabIndex = 19;
            checkBox1.Text = "Excel Visible";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += checkBox1_CheckedChanged;
            // 
            // btnExport
            // 
            btnExport.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            btnExport.Location = new Point(520, 237);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(90, 50);
            btnExport.TabIndex = 34;
            btnExport.Text = "Export";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += button1_Click;
            // 
            // label2
            // 
            label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label2.Location = new Point(12, 48);
            label2.Name = "label2";
            label2.Size = new Size(99, 18);
            label2.TabIndex = 21;
            label2.Text = "WorkSheet";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FullPath
            // 
            FullPath.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            FullPath.Location = new Point(12, 18);
            FullPath.Name = "FullPath";
            FullPath.Size = new Size(600, 21);
            FullPath.TabIndex = 20;
            // 
            // chkNCSymbols
            // 
            chkNCSymbols.Location = new Point(5, 52);
            chkNCSymbols.Name = "chkNCSymbols";
            chkNCSymbols.Size = new Size(156, 22);
            chkNCSymbols.TabIndex = 35;
            chkNCSymbols.Text = "NC Symbols";
            chkNCSymbols.UseVisualStyleBackColor = true;
            // 
            // chkNormalSymbols
            // 
            chkNormalSymbols.Location = new Point(5, 80);
            chkNormalSymbols.Name = "chkNormalSymbols";
            chkNormalSymbols.Size = new Size(156, 22);
            chkNormalSymbols.TabIndex = 36;
            chkNormalSymbols.Text = "Nomral Symbols";
            chkNormalSymbols.UseVisualStyleBackColor = true;
            // 
            // chkImportedSymbols
            // 
            chkImportedSymbols.Location = new Point(5, 108);
            chkImportedSymbols.Name = "chkImportedSymbols";
            chkImportedSymbols.Size = new Size(156, 23);
            chkImportedSymbols.TabIndex = 37;
            chkImportedSymbols.Text = "Imported Symbols";
            chkImportedSymbols.UseVisualStyleBackColor = true;
            // 
            // rdSortByPhys
            // 
            rdSortByPhys.AutoSize = true;
            rdSortByPhys.Location = new Point(3, 5);
            rdSortByPhys.Name = "rdSortByPhys";
            rdSortByPhys.Size = new Size(128, 17);
            rdSortByPhys.TabIndex = 38;
            rdSortByPhys.TabStop = true;
            rdSortByPhys.Text = "Sort by physical name\r\n";
            rdSortByPhys.UseVisualStyleBackColor = true;
            rdSortByPhys.CheckedChanged += rdShortByPhys_CheckedChanged;
            // 
            // rdSortBySymb
            // 
            rdSortBySymb.AutoSize = true;
            rdSortBySymb.Location = new Point(206, 5);
            rdSortBySymb.Name = "rdSortBySymb";
            rdSortBySymb.Size = new Size(130, 17);
            rdSortBySymb.TabIndex = 39;
            rdSortBySymb.TabStop = true;
            rdSortBySymb.Text = "Sort by symbolic name";
            rdSortBySymb.UseVisualStyleBackColor = true;
            rdSortBySymb.CheckedChanged += rdShortBySymb_CheckedChanged;
            // 
            // panel1
            // 
            panel1.Controls.Add(radioButton1);
            panel1.Controls.Add(radioButton2);
            panel1.Controls.Add(radioButton3);
            panel1.Location = new Point(12, 74);
            panel1.Name = "panel1";
            panel1.Size = new Size(428, 116);
            panel1.TabIndex = 40;
            // 
            // panel2
            // 
            panel2.Controls.Add(label3);
            panel2.Controls.Add(rdSortBySymb);
            panel2.Controls.Add(rdSortByPhys);
            panel2.Location = new Point(12, 196);
            panel2.Name = "panel2";
            panel2.Size = new Size(428, 33);
            panel2.TabIndex = 41;
            // 
            // tbWorkSheet
            // 
            tbWorkSheet.Location = new Point(117, 48);
            tbWorkSheet.MaxLength = 32;
            tbWorkSheet.Name = "tbWorkSheet";
            tbWorkSheet.Size = new Size(177, 20);
            tbWorkSheet.TabIndex = 42;
            // 
            // label1
            // 
            label1.Cursor = Cursors.Default;
            label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label1.Location = new Point(2, 17);
            label1.Name = "label1";
            label1.Size = new Size(159, 32);
            label1.TabIndex = 43;
            label1.Text = "label1";
            // 
            // panel3
            // 
            panel3.Controls.Add(SelectedItems);
            panel3.Controls.Add(chkImportedSymbols);
            panel3.Controls.Add(label1);
            panel3.Controls.Add(chkNormalSymbols);
            panel3.Controls.Add(chkNCSymbols);
            panel3.Location = new Point(446, 73);
            panel3.Name = "panel3";
            panel3.Size = new Size(164, 156);
            panel3.TabIndex = 44;
            // 
            // SelectedItems
            // 
            SelectedItems.AutoSize = true;
            SelectedItems.Location = new Point(5, 137);
            SelectedItems.Name = "Selected";
            SelectedItems.Size = new Size(88, 17);
            SelectedItems.TabIndex = 44;
            SelectedItems.Text = "";
            SelectedItems.UseVisualStyleBackColor = true;
            SelectedItems.CheckedChanged += Selected_CheckedChanged;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            label3.Location = new Point(3, 7);
            label3.Name = "label3";
            label3.Size = new Size(47, 15);
            label3.TabIndex = 40;
            label3.Text = "label3";
            label3.Visible = false;
            // 
            // ExportSymbolxls
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(622, 304);
            Controls.Add(panel3);
            Controls.Add(tbWorkSheet);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Controls.Add(Statuslabel);
            Controls.Add(progressBar1);
            Controls.Add(checkBox1);
            Controls.Add(btnExport);
            Controls.Add(label2);
            Controls.Add(FullPath);
            Name = "ExportSymbolxls";
            Text = "ExportSymbolxls";
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
