// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// Workbooks: opens an .xls file (HSSF) or adds a new workbook with one sheet, as Excel does.
using System.IO;
using NPOI.HSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly Application fApp;
        private int fAdded;

        internal Workbooks(Application app)
        {
            fApp = app;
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
            return new Workbook(fApp, book, Path.GetFullPath(Filename), Path.GetFileName(Filename));
        }

        /// <summary>
        /// A new workbook "BookN" holding one empty sheet "Sheet1"; it has no file until SaveAs.
        /// </summary>
        public Workbook Add()
        {
            HSSFWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            fAdded++;
            return new Workbook(fApp, book, null, "Book" + fAdded);
        }
    }
}
