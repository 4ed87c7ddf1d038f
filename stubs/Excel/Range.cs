// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel). Excel is a host program this machine
// lacks; this assembly keeps the names QuareLin uses and reads/writes real .xls files through NPOI.
// Range: a block of cells of one sheet, rows and columns numbered from 1 as in Excel.
using System;
using System.Globalization;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal readonly Worksheet Sheet;
        internal readonly int Row1, Col1, Row2, Col2;

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            Sheet = sheet;
            Row1 = row1;
            Col1 = col1;
            Row2 = row2;
            Col2 = col2;
        }

        /// <summary>
        /// The cell at row and column counted from this range's top left cell (1, 1). Setting it sets that
        /// cell's value.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = Row1 + Convert.ToInt32(RowIndex) - 1;
                int c = Col1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Sheet, r, c, r, c);
            }
            set
            {
                int r = Row1 + Convert.ToInt32(RowIndex) - 1;
                int c = Col1 + Convert.ToInt32(ColumnIndex) - 1;
                SetCell(GetCell(r, c, true), value);
                Sheet.Parent.Application.OnSheetChange(Sheet, new Range(Sheet, r, c, r, c));
            }
        }

        /// <summary>
        /// One cell gives its value (null when empty); more give object[,] indexed from 1, relative to this
        /// range, with null for empty cells. Numbers come back as double, as from Excel.
        /// </summary>
        public object get_Value(object RangeValueDataType)
        {
            if (Row1 == Row2 && Col1 == Col2)
                return GetValue(GetCell(Row1, Col1, false));
            object[,] data = (object[,])Array.CreateInstance(typeof(object),
                new int[] { Row2 - Row1 + 1, Col2 - Col1 + 1 }, new int[] { 1, 1 });
            for (int r = Row1; r <= Row2; r++)
            {
                IRow row = Sheet.Sheet.GetRow(r - 1);
                if (row == null)
                    continue;
                for (int c = Col1; c <= Col2; c++)
                    data[r - Row1 + 1, c - Col1 + 1] = GetValue(row.GetCell(c - 1));
            }
            return data;
        }

        /// <summary>
        /// Setting gives every cell of the range that number format ("@" = text).
        /// </summary>
        public object NumberFormat
        {
            get
            {
                ICell cell = GetCell(Row1, Col1, false);
                return cell == null ? "General" : cell.CellStyle.GetDataFormatString();
            }
            set
            {
                ICellStyle style = Sheet.Parent.StyleFor((string)value);
                for (int r = Row1; r <= Row2; r++)
                    for (int c = Col1; c <= Col2; c++)
                        GetCell(r, c, true).CellStyle = style;
            }
        }

        /// <summary>
        /// Removes the values and formats of the range's cells.
        /// </summary>
        public void Clear()
        {
            for (int r = Row1; r <= Row2 && r - 1 <= Sheet.Sheet.LastRowNum; r++)
            {
                IRow row = Sheet.Sheet.GetRow(r - 1);
                if (row == null)
                    continue;
                if (Col1 == 1 && Col2 == Worksheet.MaxColumns)
                {
                    Sheet.Sheet.RemoveRow(row);
                    continue;
                }
                for (int c = Col1; c <= Col2; c++)
                {
                    ICell cell = row.GetCell(c - 1);
                    if (cell != null)
                        row.RemoveCell(cell);
                }
            }
        }

        private ICell GetCell(int r, int c, bool create)
        {
            IRow row = Sheet.Sheet.GetRow(r - 1);
            if (row == null)
            {
                if (!create)
                    return null;
                row = Sheet.Sheet.CreateRow(r - 1);
            }
            ICell cell = row.GetCell(c - 1);
            if (cell == null && create)
                cell = row.CreateCell(c - 1);
            return cell;
        }

        /// <summary>
        /// As Excel does, text typed into a cell that is not formatted as text becomes a number when it reads
        /// as one.
        /// </summary>
        private static void SetCell(ICell cell, object value)
        {
            double d;
            if (value == null)
                cell.SetBlank();
            else if (value is bool)
                cell.SetCellValue((bool)value);
            else if (value is string)
            {
                string s = (string)value;
                if (cell.CellStyle.GetDataFormatString() != "@" &&
                    double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    cell.SetCellValue(d);
                else
                    cell.SetCellValue(s);
            }
            else if (value is IConvertible)
                cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            else
                cell.SetCellValue(value.ToString());
        }

        private static object GetValue(ICell cell)
        {
            if (cell == null)
                return null;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.String:
                    string s = cell.StringCellValue;
                    return s == "" ? null : s;
                case CellType.Numeric:
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                case CellType.Error:
                    return (int)cell.ErrorCellValue;
                default:
                    return null;
            }
        }
    }
}
