// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// Workbook: one HSSF workbook in memory, written to its .xls file by Save, SaveAs or Close(true, ...).
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        internal readonly HSSFWorkbook Book;
        private readonly Application fApp;
        private readonly Sheets fSheets;
        private readonly Dictionary<string, ICellStyle> fStyles = new Dictionary<string, ICellStyle>();
        private string fFullName;
        private string fName;

        internal Workbook(Application app, HSSFWorkbook book, string fullName, string name)
        {
            fApp = app;
            Book = book;
            fFullName = fullName;
            fName = name;
            fSheets = new Sheets(this);
        }

        public Application Application
        {
            get { return fApp; }
        }

        public Sheets Sheets
        {
            get { return fSheets; }
        }

        public Sheets Worksheets
        {
            get { return fSheets; }
        }

        public object ActiveSheet
        {
            get { return fSheets.Get(Book.ActiveSheetIndex); }
        }

        public event WorkbookEvents_NewSheetEventHandler NewSheet;

        public event WorkbookEvents_BeforeCloseEventHandler BeforeClose;

        /// <summary>
        /// A workbook that has no file yet is saved under its own name in the current folder, as Excel does
        /// in its default folder.
        /// </summary>
        public void Save()
        {
            if (fFullName == null)
                fFullName = Path.GetFullPath(fName + ".xls");
            Write(fFullName);
        }

        public void SaveAs(object Filename)
        {
            string file = Path.GetFullPath((string)Filename);
            Write(file);
            fFullName = file;
            fName = Path.GetFileName(file);
        }

        /// <summary>
        /// BeforeClose may cancel the close. SaveChanges true saves (to Filename when given), anything else
        /// drops the changes.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            bool cancel = false;
            if (BeforeClose != null)
                BeforeClose(ref cancel);
            if (cancel)
                return;
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string && (string)Filename != "")
                    SaveAs(Filename);
                else
                    Save();
            }
        }

        private void Write(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                Book.Write(fs);
            }
        }

        internal void OnNewSheet(Worksheet sheet)
        {
            if (NewSheet != null)
                NewSheet(sheet);
        }

        /// <summary>
        /// One cell style per number format, shared by all cells given that format.
        /// </summary>
        internal ICellStyle StyleFor(string format)
        {
            ICellStyle style;
            if (!fStyles.TryGetValue(format, out style))
            {
                style = Book.CreateCellStyle();
                style.DataFormat = Book.CreateDataFormat().GetFormat(format);
                fStyles.Add(format, style);
            }
            return style;
        }
    }
}
