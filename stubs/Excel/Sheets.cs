// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// Sheets: the workbook's sheets in tab order, indexed from 1 (or by name) as in Excel.
using System;
using System.Collections;
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets : IEnumerable
    {
        private readonly Workbook fBook;
        // One wrapper per sheet, so the same sheet always gives the same object (ActiveSheet is compared by
        // reference).
        private readonly Dictionary<ISheet, Worksheet> fWrappers = new Dictionary<ISheet, Worksheet>();

        internal Sheets(Workbook book)
        {
            fBook = book;
        }

        public int Count
        {
            get { return fBook.Book.NumberOfSheets; }
        }

        public object this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    int i = fBook.Book.GetSheetIndex((string)Index);
                    if (i < 0)
                        throw new ArgumentException("No sheet named " + Index);
                    return Get(i);
                }
                int n = Convert.ToInt32(Index);
                if (n < 1 || n > Count)
                    throw new ArgumentOutOfRangeException("Index");
                return Get(n - 1);
            }
        }

        public IEnumerator GetEnumerator()
        {
            List<Worksheet> list = new List<Worksheet>();
            for (int i = 0; i < Count; i++)
                list.Add(Get(i));
            return list.GetEnumerator();
        }

        /// <summary>
        /// Adds a sheet named "SheetN" before Before or after After (Worksheets), else before the active
        /// sheet; the new sheet becomes the active one, as in Excel.
        /// </summary>
        public object Add(object Before = null, object After = null)
        {
            int pos;
            if (After is Worksheet)
                pos = ((Worksheet)After).Index;
            else if (Before is Worksheet)
                pos = ((Worksheet)Before).Index - 1;
            else
                pos = fBook.Book.ActiveSheetIndex;
            int n = Count + 1;
            while (fBook.Book.GetSheetIndex("Sheet" + n) >= 0)
                n++;
            ISheet sheet = fBook.Book.CreateSheet("Sheet" + n);
            fBook.Book.SetSheetOrder(sheet.SheetName, pos);
            Worksheet ws = Get(pos);
            fBook.OnNewSheet(ws);
            ws.Activate();
            return ws;
        }

        internal Worksheet Get(int zeroBasedIndex)
        {
            ISheet sheet = fBook.Book.GetSheetAt(zeroBasedIndex);
            Worksheet ws;
            if (!fWrappers.TryGetValue(sheet, out ws))
            {
                ws = new Worksheet(fBook, sheet);
                fWrappers.Add(sheet, ws);
            }
            return ws;
        }
    }
}
