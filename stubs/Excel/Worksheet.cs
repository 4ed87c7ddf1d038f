// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// Worksheet: one HSSF sheet; rows and columns are numbered from 1 as in Excel.
using System;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        // Size of an .xls sheet.
        internal const int MaxRows = 65536;
        internal const int MaxColumns = 256;

        internal readonly Workbook Parent;
        internal readonly ISheet Sheet;

        internal Worksheet(Workbook parent, ISheet sheet)
        {
            Parent = parent;
            Sheet = sheet;
        }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Parent.Book.SetSheetName(Parent.Book.GetSheetIndex(Sheet), value); }
        }

        public int Index
        {
            get { return Parent.Book.GetSheetIndex(Sheet) + 1; }
        }

        public XlEnableSelection EnableSelection { get; set; }

        /// <summary>
        /// Makes this the active sheet and raises the application's SheetActivate, unless it already is.
        /// </summary>
        public void Activate()
        {
            int i = Parent.Book.GetSheetIndex(Sheet);
            if (Parent.Book.ActiveSheetIndex == i)
                return;
            Parent.Book.SetActiveSheet(i);
            Parent.Book.SetSelectedTab(i);
            Parent.Application.OnSheetActivate(this);
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, MaxRows, MaxColumns); }
        }

        /// <summary>
        /// From the first to the last row and column holding a cell; A1 alone on an empty sheet.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int firstRow = int.MaxValue, lastRow = -1, firstCol = int.MaxValue, lastCol = -1;
                for (int r = Sheet.FirstRowNum; r <= Sheet.LastRowNum; r++)
                {
                    IRow row = Sheet.GetRow(r);
                    if (row == null || row.FirstCellNum < 0)
                        continue;
                    firstRow = Math.Min(firstRow, r);
                    lastRow = r;
                    firstCol = Math.Min(firstCol, row.FirstCellNum);
                    lastCol = Math.Max(lastCol, row.LastCellNum - 1);
                }
                if (lastRow < 0)
                    return new Range(this, 1, 1, 1, 1);
                return new Range(this, firstRow + 1, firstCol + 1, lastRow + 1, lastCol + 1);
            }
        }

        /// <summary>
        /// The block spanned by two ranges (usually two cells from Cells[row, column]).
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range a = (Range)Cell1;
            Range b = Cell2 == null || Cell2 == Type.Missing ? a : (Range)Cell2;
            return new Range(this, Math.Min(a.Row1, b.Row1), Math.Min(a.Col1, b.Col1),
                Math.Max(a.Row2, b.Row2), Math.Max(a.Col2, b.Col2));
        }
    }
}
