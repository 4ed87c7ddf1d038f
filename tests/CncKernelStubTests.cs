using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using State = AlnoTo.Common.State;
using PlcSymb;
using QuareLin;
using TelmeDor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Load NC symbols and export/import scope symbols in the PC editor, answered by the CNC kernel stand-in
    /// (stubs/cnckernel) from the PLC symbol table file VELRETOR_PLC_SYMBOLS names.
    /// </summary>
    public class CncKernelStubTests
    {
        private const string Door = "\"StubDoor\"  F_100  5  \"Door closed\";";
        private const string Speed = "\"StubSpeed\"\tPB_12\tINT\t\"Spindle speed\";";
        private const string Flag = "\"StubFlag\"\tD_A200\tBYTE\t\"Flag byte\";";

        [Fact]
        public void LoadNCSymbols_AddsTheTablesSymbolsInTheNCGroup_ASecondLoadReplacesThem()
        {
            // An empty table adds no symbol.
            UseTable();
            PCForm form = new PCForm();
            tPlcSymbTable table = form.PlcProgram.SymbolicView.PlcSymbTable;
            Assert.Empty(Answer(form.miLoadNC_Command, null));
            Assert.Equal(0, table.Count);

            UseTable(Door, Speed, Flag);
            Assert.Empty(Answer(form.miLoadNC_Command, null));
            Assert.Equal(3, table.Count);
            Assert.All(new[] { "StubDoor", "StubSpeed", "StubFlag" }, n => Assert.Equal(tPlcSymb.GroupEnum.NC, table.GetSymb(n).Group));
            Assert.Equal("0100.05", table.GetSymb("StubDoor").AddStr);
            Assert.Equal("0012", table.GetSymb("StubSpeed").AddStr);
            Assert.Equal("0200.00", table.GetSymb("StubFlag").AddStr);
            Assert.Equal("Spindle speed", table.GetSymb("StubSpeed").Comment);

            // The NC's table changed a comment: the second load rewrites the symbol in place.
            UseTable(Door.Replace("Door closed", "Door shut"), Speed, Flag);
            Assert.Empty(Answer(form.miLoadNC_Command, null));
            Assert.Equal(3, table.Count);
            Assert.Equal("Door shut", table.GetSymb("StubDoor").Comment);
            Assert.Equal(tPlcSymb.GroupEnum.NC, table.GetSymb("StubDoor").Group);
        }

        [Fact]
        public void ScopeSymbols_ExportedWithTheNCsIds_OverAnExistingFile_ImportReadsThemBack()
        {
            UseTable(Door, Speed);
            string file = Path.GetTempFileName();
            PCForm form = new PCForm();
            Assert.Empty(Answer(form.PlcProgram.exportScopeSymbols_Click, file));

            // "None" first (no scope symbol), then the NC's symbols with their scope ids.
            var expected = new[] { Tuple.Create("None", -1), Tuple.Create("StubDoor", 0), Tuple.Create("StubSpeed", 1) };
            using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
            {
                Assert.Equal(3, r.ReadInt32());
                foreach (var e in expected)
                    Assert.Equal(e, Tuple.Create(r.ReadString(), r.ReadInt32()));
            }

            PCForm other = new PCForm();
            Answer(other.PlcProgram.importScopeSymbols_Click, file);
            Assert.Equal(expected, other.PlcProgram.ScopeList.Select(s => Tuple.Create(s.text, s.id)));
            File.Delete(file);
        }

        [Fact]
        public void ScopeSymbols_OverwriteRefusedWhileTheNCProtectsIt()
        {
            UseTable(Door);
            string file = Path.GetTempFileName();
            PCForm form = new PCForm();
            State.NCAccessProtect[0] = true;
            try
            {
                List<string> boxes = Answer(form.PlcProgram.exportScopeSymbols_Click, file);
                Assert.Contains(boxes, t => t.Contains(AlnoTo.Language.AccessPlc00_DIR));
            }
            finally
            {
                State.NCAccessProtect[0] = false;
            }
            Assert.Equal(0, new FileInfo(file).Length);
            File.Delete(file);
        }

        /// <summary>Writes the NC's PLC symbol table and points the stand-in at it.</summary>
        private static void UseTable(params string[] lines)
        {
            string file = Path.Combine(Path.GetTempPath(), "symboltable_" + Guid.NewGuid().ToString("N") + ".inc");
            File.WriteAllLines(file, lines);
            Environment.SetEnvironmentVariable("VELRETOR_PLC_SYMBOLS", file);
        }

        /// <summary>
        /// Runs act while the file dialog (Mono's, as the PC editor sets Config.EnableWinOpen) is answered with
        /// file, Save/Open, and each message box is closed; returns the boxes' texts.
        /// </summary>
        private static List<string> Answer(Action act, string file)
        {
            bool winOpen = Config.EnableWinOpen;
            Config.EnableWinOpen = true;
            try
            {
                return Ui.AnswerBoxes(file == null ? act : () => Ui.AnswerFileDialog(act, file));
            }
            finally
            {
                Config.EnableWinOpen = winOpen;
            }
        }
    }
}
