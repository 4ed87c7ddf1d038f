// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// Workbooks: opens an .xls file (HSSF) or adds a new workbook with one sheet, as Excel does.
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly Application fApp;
        private readonly List<Workbook> fList = new List<Workbook>();
        private int fAdded;

        internal Workbooks(Application app)
        {
            fApp = app;
        }

        public int Count
        {
            get { return fList.Count; }
        }

        /// <summary>
        /// Reads the whole file; the file is not kept open.
        /// </summary>
        public Workbook Open(string Filename)
        {
            HSSFWorkbook book;
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = new HSSFWorkbook(fs);
            }
            Workbook wb = new Workbook(fApp, book, Path.GetFullPath(Filename), Path.GetFileName(Filename));
            fList.Add(wb);
            return wb;
        }

        /// <summary>
        /// A new workbook "BookN" holding one empty sheet "Sheet1"; it has no file until SaveAs.
        /// </summary>
        public Workbook Add()
        {
            HSSFWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            fAdded++;
            Workbook wb = new Workbook(fApp, book, null, "Book" + fAdded);
            fList.Add(wb);
            return wb;
        }

        internal void Remove(Workbook wb)
        {
            fList.Remove(wb);
        }

        internal void CloseAll()
        {
            fList.Clear();
        }
    }
}
