using System;
using System.IO;
using System.Windows.Forms;
using PlcSymb;
using QuareLin;
using Xunit;
using ExcelApp = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Tests
{
    public class QuareLinTests
    {
        [Fact]
        public void SymbolTable_ExportedToXls_ImportsBackIntoAnEmptyTable()
        {
            string file = TempXls();
            PCForm source = new PCForm();
            tPlcSymbTable table = source.PlcProgram.SymbolicView.PlcSymbTable;
            // A bit address, a word, a constant and a symbol based on another (offset and bit).
            table.AddSymb("Door", "0100.05", "Door closed", "", "", "", tPlcSymb.GroupEnum.Normal);
            table.AddSymb("Lamp", "", "Door lamp", "Door", "2", "3", tPlcSymb.GroupEnum.Normal);
            table.AddSymb("Limit", "#12", "Limit value", "", "", "", tPlcSymb.GroupEnum.Normal);
            table.AddSymb("Speed", "0200", "Spindle speed", "", "", "", tPlcSymb.GroupEnum.Normal);

            // File > Export xls: the dialog on a new file, PLC symbol list style, sorted by name.
            ExportSymbolxls export = new ExportSymbolxls(file, new ExcelApp(), source.PlcProgram.SymbolicView, 400, 300);
            export.Show();
            Ui.Click(export, "radioButton2");
            var exported = Ui.AnswerBoxes(() => Ui.Click(export, "btnExport"));
            Assert.Contains(exported, t => t.Contains(": 4"));

            // File > Import xls into a new, empty program.
            PCForm target = new PCForm();
            tPlcSymbTable imported = target.PlcProgram.SymbolicView.PlcSymbTable;
            Assert.Equal(0, imported.Count);
            ImportSymbolxls import = new ImportSymbolxls(file, new ExcelApp(), target.PlcProgram.SymbolicView, 400, 300);
            import.do_ImportEvent += target.One_Symbol_Import;
            import.Show();
            Ui.Click(import, "radioButton2");
            var shown = Ui.AnswerBoxes(() => Ui.Click(import, "button1"));
            Assert.Contains(shown, t => t.Contains(": 4"));

            Assert.Equal(4, imported.Count);
            foreach (string name in new[] { "Door", "Lamp", "Limit", "Speed" })
            {
                tPlcSymb a = table.GetSymb(name);
                tPlcSymb b = imported.GetSymb(name);
                Assert.NotNull(b);
                Assert.Equal(a.AddressRefStr, b.AddressRefStr);
                Assert.Equal(a.AddStr, b.AddStr);
                Assert.Equal(a.Comment, b.Comment);
                Assert.Equal(a.Group, b.Group);
            }
            Assert.Equal("Door", imported.GetSymb("Lamp").BaseName);
            File.Delete(file);
        }

        [Fact]
        public void XlsImport_RowWithEmptyName_ShowsInvalidNameAndSkipsIt()
        {
            // A sheet as a user would type it: names, addresses as text, comments; row 2 has no name.
            string file = TempXls();
            ExcelApp app = new ExcelApp();
            var book = app.Workbooks.Add();
            Worksheet sheet = (Worksheet)book.Sheets[1];
            string[,] rows = { { "Door", "0100.05", "Door closed" }, { "", "0100.06", "No name" }, { "Speed", "0200", "Spindle speed" } };
            for (int r = 1; r <= 3; r++)
            {
                Range range = sheet.get_Range(sheet.Cells[r, 1], sheet.Cells[r, 3]);
                range.NumberFormat = "@";
                for (int c = 1; c <= 3; c++)
                    range[1, c] = rows[r - 1, c - 1];
            }
            // A second sheet holds one filled cell, which Excel gives as a plain value.
            Worksheet lone = (Worksheet)book.Sheets.Add(After: sheet);
            lone.get_Range(lone.Cells[1, 1], lone.Cells[1, 1])[1, 1] = "Lone";
            sheet.Activate();
            book.SaveAs(file);
            app.Quit();

            PCForm target = new PCForm();
            ImportSymbolxls import = new ImportSymbolxls(file, new ExcelApp(), target.PlcProgram.SymbolicView, 400, 300);
            import.do_ImportEvent += target.One_Symbol_Import;
            import.Show();
            Ui.Click(import, "radioButton2");
            var shown = Ui.AnswerBoxes(() => Ui.Click(import, "button1"));

            Assert.Contains(shown, t => t.Contains("\"\"") && t.IndexOf("symbolic name", StringComparison.OrdinalIgnoreCase) >= 0);
            Assert.Contains(shown, t => t.Contains(": 2"));
            tPlcSymbTable imported = target.PlcProgram.SymbolicView.PlcSymbTable;
            Assert.Equal(2, imported.Count);
            Assert.NotNull(imported.GetSymb("Door"));
            Assert.NotNull(imported.GetSymb("Speed"));

            ((ComboBox)Ui.Field(import, "comboBox1")).SelectedIndex = 1;
            Assert.Equal("1", ((TextBox)Ui.Field(import, "RowEnd")).Text);
            File.Delete(file);
        }

        private static string TempXls()
        {
            return Path.Combine(Path.GetTempPath(), "quarelin_" + Guid.NewGuid().ToString("N") + ".xls");
        }
    }
}
