using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MelbeDor;
using MelbeDor.Elements;
using Microsoft.Win32;
using QuareLin;
using TelmeDor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The PC editor's file jobs (New, Open, Save, Export, Import ladder) and its settings (rung comments,
    /// refresh interval, language, version, closing), driven through the editor's own menu items.
    /// </summary>
    public class EditorFileTests
    {
        /// <summary>The editor as Main builds it (PCPlcForm hosting PCForm).</summary>
        static PCPlcForm Start(out PCForm editor)
        {
            PCPlcForm main = new PCPlcForm(new string[0]);
            editor = (PCForm)Ui.Field(main, "pcForm1");
            return main;
        }

        static void Menu(PlcForm editor, string item)
        {
            ((MenuItem)Ui.Field(editor, item)).PerformClick();
        }

        static string Temp(string ext = ".plc")
        {
            return Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N") + ext);
        }

        /// <summary>A program with something in every part the .plc holds.</summary>
        static void Fill(PlcForm editor)
        {
            PlcProgram p = editor.PlcProgram;
            p.SummaryBox.Text = "Door control";
            p.SymbolicView.AddItems("Door", "0100.05", "Door closed", "", "", "");
            p.SymbolicView.AddItems("Lamp", "0200.01", "Door lamp", "", "", "");
            for (int i = 5; i <= 6; i++)
            {
                RaldeRex.PlcMessageView.MessagesStruct msg = p.PlcMessageView.GetAllLanguageText(i);
                msg.MsgI[0] = "Message " + i;
                p.PlcMessageView.SetAllLanguageText(i, msg);
            }
            // An M-code typed into the M-code tab's input line.
            object line = Ui.Field(p.MCodesView, "ExtraLine");
            ((Control)line.GetType().GetField("McdNumber").GetValue(line)).Text = "8";
            ((Control)line.GetType().GetField("Text").GetValue(line)).Text = "Coolant on";
            p.MCodesView.GetType().GetMethod("SetButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.MCodesView, new object[] { null, EventArgs.Empty });
            p.ScopeList.Add(new ScopeListItem { text = "Door", id = 0 });
            p.ScopeList.Add(new ScopeListItem { text = "Lamp", id = 1 });
            Ui.Place(p.LadderControls[0], typeof(Opened), 1, 1, "Door");
            Ui.Place(p.LadderControls[0], typeof(Out), 2, 1, "Lamp");
            Ui.Place(p.LadderControls[1], typeof(Closed), 1, 1, "Lamp");
        }

        [Fact]
        public void New_AsksToSaveAModifiedProgram_ThenEmptiesIt()
        {
            PCPlcForm main = Start(out PCForm editor);
            Fill(editor);

            // Cancel keeps the program; No discards it.
            Assert.Single(Ui.AnswerBoxes(() => Menu(editor, "miNew"), "Annulla"));
            Assert.Equal(2, editor.PlcProgram.SymbolicView.PlcSymbTable.Count);
            Assert.Single(Ui.AnswerBoxes(() => Menu(editor, "miNew"), "No"));
            Assert.Equal(0, editor.PlcProgram.SymbolicView.PlcSymbTable.Count);
            Assert.Equal("", editor.PlcProgram.SummaryBox.Text);
            Assert.Null(editor.PlcProgram.LadderControls[0].Elements[1, 1]);
            Assert.Null(editor.PlcProgram.LadderControls[1].Elements[1, 1]);
            Assert.Equal("VELRETOR PLC Editor", main.Text);
            main.Dispose();
        }

        [Fact]
        public void New_WhenTheAskedSaveFails_KeepsTheProgram()
        {
            PCPlcForm main = Start(out PCForm editor);
            Fill(editor);
            // The open file's folder is gone, so Save cannot write it.
            editor.PlcFileName = Path.Combine(Path.GetTempPath(), "editor_" + Guid.NewGuid().ToString("N"), "prog.plc");

            // Yes to saving: the write error is shown and nothing is discarded.
            var boxes = Ui.AnswerBoxes(() => Menu(editor, "miNew"), "Si");
            Assert.Equal(2, boxes.Count);
            Assert.Contains("(10)", boxes[1]);
            Assert.Equal(2, editor.PlcProgram.SymbolicView.PlcSymbTable.Count);
            Assert.Equal("Door control", editor.PlcProgram.SummaryBox.Text);
            main.Dispose();
        }

        [Fact]
        public void SaveAs_ThenOpen_RoundTripsEveryPart_AndSaveRewritesTheOpenedFile()
        {
            string first = Temp(), second = Temp();
            PCPlcForm main = Start(out PCForm editor);
            Fill(editor);
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), first);
            Assert.Equal("Plc: " + first.Substring(0, first.Length - 4), main.Text);
            main.Dispose();

            main = Start(out editor);
            Ui.AnswerFileDialog(() => Menu(editor, "miOpen"), first);
            PlcProgram p = editor.PlcProgram;
            Assert.Equal("Door control", p.SummaryBox.Text);
            Assert.Equal("Door lamp", p.SymbolicView.GetSymb("Lamp").Comment);
            Assert.Equal("0100.05", p.SymbolicView.GetSymb("Door").AddStr);
            Assert.Equal("Message 6", p.PlcMessageView.GetAllLanguageText(6).MsgI[0]);
            Assert.Equal(new[] { "Door", "Lamp" }, p.ScopeList.Select(s => s.text));
            Assert.IsType<Out>(p.LadderControls[0].Elements[2, 1]);
            Assert.Equal("Lamp", p.LadderControls[1].Elements[1, 1].ElemName);
            Assert.Contains("Coolant on", Encoding.UTF8.GetString(File.ReadAllBytes(first)));

            // Saved, opened and saved again, the file stays the same byte for byte (buttons, M-codes, keyboard too).
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), second);
            Ui.AnswerFileDialog(() => Menu(editor, "miOpen"), second);
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), first);
            Assert.Equal(File.ReadAllBytes(second), File.ReadAllBytes(first));

            // Save (no dialog) rewrites the file now open.
            p.SummaryBox.Text = "Door control v2";
            Menu(editor, "miSave");
            Assert.Contains("Door control v2", Encoding.UTF8.GetString(File.ReadAllBytes(first)));
            Assert.DoesNotContain("Door control v2", Encoding.UTF8.GetString(File.ReadAllBytes(second)));
            main.Dispose();
            File.Delete(first);
            File.Delete(second);
        }

        [Fact]
        public void DragAndDrop_AndRecentList_OpenFiles_ADroppedNonPlcIsRefused()
        {
            string a = Temp(), b = Temp(), text = Temp(".txt");
            File.WriteAllText(text, "not a program");
            PCPlcForm main = Start(out PCForm editor);
            editor.PlcProgram.SymbolicView.AddItems("Door", "0100.05", "Door closed", "", "", "");
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), a);
            Menu(editor, "miNew");
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), b);

            MethodInfo drop = typeof(PCPlcForm).GetMethod("PCPlcForm_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<string, object[]> dropped = f => new object[] { main, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { f }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) };
            Assert.Contains(Ui.AnswerBoxes(() => drop.Invoke(main, dropped(text))), t => t.Contains(CommonText.TextIncorrectData));
            drop.Invoke(main, dropped(a));
            Assert.Equal(1, editor.PlcProgram.SymbolicView.PlcSymbTable.Count);

            // The recent list: newest first; its second entry (b) opens b.
            MenuItem recent = (MenuItem)Ui.Field(editor, "miRecent");
            Assert.Equal("1 " + a, recent.MenuItems[0].Text);
            Assert.Equal("2 " + b, recent.MenuItems[1].Text);
            recent.MenuItems[1].PerformClick();
            Assert.Equal("Plc: " + b.Substring(0, b.Length - 4), main.Text);
            Assert.Equal(0, editor.PlcProgram.SymbolicView.PlcSymbTable.Count);
            Assert.Equal("1 " + b, recent.MenuItems[0].Text);
            main.Dispose();
            foreach (string f in new[] { a, b, text }) File.Delete(f);
        }

        [Fact]
        public void Open_APlcOfAnUnknownVersion_ShowsTheReadErrorAndLeavesAnEmptyProgram()
        {
            string file = Temp();
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                w.Write(PlcProgram.VersionNumber + 1);
                w.Write("Newer summary");
            }
            string saved = Temp();
            PCPlcForm main = Start(out PCForm editor);
            Fill(editor);
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), saved);
            byte[] before = File.ReadAllBytes(saved);

            // Only the read error: the emptied program is not offered for saving over the last file.
            var boxes = Ui.AnswerBoxes(() => Ui.AnswerFileDialog(() => Menu(editor, "miOpen"), file), "Si");
            Assert.Contains("(09) ", boxes.Single());
            Assert.Equal(before, File.ReadAllBytes(saved));
            Assert.Equal(0, editor.PlcProgram.SymbolicView.PlcSymbTable.Count);
            Assert.Equal("VELRETOR PLC Editor", main.Text);
            main.Dispose();
            File.Delete(file);
            File.Delete(saved);
        }

        [Fact]
        public void ExportPlc_CopiesTheOpenFile()
        {
            string file = Temp(), copy = Temp();
            PCPlcForm main = Start(out PCForm editor);
            Fill(editor);
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), file);
            Ui.AnswerFileDialog(() => Menu(editor, "miExportPlc"), copy);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(copy));
            main.Dispose();
            File.Delete(file);
            File.Delete(copy);
        }

        [Fact]
        public void ExportLadder_ThenImportLadder_ReplacesOnlyTheLadders()
        {
            string file = Temp();
            PCPlcForm main = Start(out PCForm editor);
            Fill(editor);
            Ui.AnswerFileDialog(() => Menu(editor, "miExportLadder"), file);
            main.Dispose();

            PCPlcForm main2 = Start(out PCForm other);
            other.PlcProgram.SymbolicView.AddItems("Pump", "0300.00", "Coolant pump", "", "", "");
            other.PlcProgram.SummaryBox.Text = "Pump control";
            Ui.AnswerFileDialog(() => Menu(other, "miImportLadder"), file);
            PlcProgram p = other.PlcProgram;
            Assert.Equal("Door", p.LadderControls[0].Elements[1, 1].ElemName);
            Assert.IsType<Closed>(p.LadderControls[1].Elements[1, 1]);
            Assert.Equal(1, p.SymbolicView.PlcSymbTable.Count);
            Assert.NotNull(p.SymbolicView.GetSymb("Pump"));
            Assert.Equal("Pump control", p.SummaryBox.Text);
            main2.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void ResetRungComments_GivesEachOutputItsSymbolsComment()
        {
            PCPlcForm main = Start(out PCForm editor);
            PlcProgram p = editor.PlcProgram;
            p.SymbolicView.AddItems("Lamp", "0200.01", "Door lamp", "", "", "");
            p.SymbolicView.AddItems("Horn", "0200.02", "Warning horn", "", "", "");
            LadderElement lamp = Ui.Place(p.LadderControls[0], typeof(Out), 2, 1, "Lamp");
            LadderElement horn = Ui.Place(p.LadderControls[1], typeof(Out), 2, 1, "Horn");
            lamp.Comment = "my note";
            horn.Comment = "other note";

            Assert.Single(Ui.AnswerBoxes(() => Menu(editor, "resetRemarkItem"), "Si"));
            Assert.Equal("Door lamp", lamp.Comment);
            Assert.Equal("Warning horn", horn.Comment);
            main.Dispose();
        }

        [Fact]
        public void RefreshInterval_RefusesAnEmptyValue_ThenSetsTheTimer()
        {
            PCPlcForm main = Start(out PCForm editor);
            System.Collections.Generic.List<string> boxes = null;
            Ui.AnswerForm<SetRefresh>(() => Menu(editor, "miRefreshInterVal"), dialog =>
            {
                TextBox box = Ui.Find<TextBox>(dialog, "intervalBox");
                box.Text = "";
                boxes = Ui.AnswerBoxes(() => Ui.Find<CancelAcceptButton>(dialog, "bOk").DoClick());
                box.Text = "250";
                Ui.Find<CancelAcceptButton>(dialog, "bOk").DoClick();
            });
            Assert.Contains(boxes, t => t.Contains("Invalid value"));
            Assert.Equal(250, editor.TimerInterval);
            main.Dispose();
        }

        [Fact]
        public void Language_IsWrittenToTheRegistry_AndARestartIsAsked()
        {
            object before = Config.RkeyMain.CreateSubKey(Config.RegistryPathName).GetValue("Language");
            PCPlcForm main = Start(out PCForm editor);
            MenuItem german = ((MenuItem)Ui.Field(editor, "miLang")).MenuItems.Cast<MenuItem>().Single(m => m.Text == "Deutsch");
            try
            {
                Assert.Single(Ui.AnswerBoxes(() => german.PerformClick()));
                Assert.Equal("de-DE", Config.RkeyMain.CreateSubKey(Config.RegistryPathName).GetValue("Language"));
            }
            finally
            {
                RegistryKey key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                if (before == null) key.DeleteValue("Language", false); else key.SetValue("Language", before);
                main.Dispose();
            }
        }

        [Fact]
        public void VersionInfo_ShowsTheEditorAndFileVersions()
        {
            PCPlcForm main = Start(out PCForm editor);
            string box = Ui.AnswerBoxes(() => Menu(editor, "miversion")).Single();
            Assert.Contains("QuareLin.exe", box);
            Assert.Contains("PLC editor version: 33", box);
            main.Dispose();
        }

        static RegistryKey EditorKey(string sub = null)
        {
            RegistryKey key = Config.RkeyMain.CreateSubKey(Config.RegistryPathName).CreateSubKey("PLCEditor");
            return sub == null ? key : key.CreateSubKey(sub);
        }

        [Fact]
        public void Closing_AsksToSaveAModifiedProgram_ThenRemembersScaleAndRecentFiles()
        {
            string file = Temp();
            object scale = EditorKey().GetValue("Scale");
            var recentFiles = EditorKey("MRUFileList").GetValueNames().ToDictionary(n => n, n => EditorKey("MRUFileList").GetValue(n));
            PCPlcForm main = Start(out PCForm editor);
            main.Show();
            Ui.AnswerFileDialog(() => Menu(editor, "miSaveAs"), file);
            editor.PlcProgram.SummaryBox.Text = "changed";
            ((ComboBox)Ui.Field(editor, "comboBox1")).SelectedIndex = 5;
            try
            {
                // Cancel keeps the window; No closes it without saving.
                Assert.Single(Ui.AnswerBoxes(() => main.Close(), "Annulla"));
                Assert.False(main.IsDisposed);
                Assert.Single(Ui.AnswerBoxes(() => main.Close(), "No"));
                Assert.True(main.IsDisposed);
                Assert.Equal(5, EditorKey().GetValue("Scale"));
                Assert.Equal(file, EditorKey("MRUFileList").GetValue("File1"));

                PCPlcForm again = Start(out PCForm next);
                again.Show();
                Application.DoEvents();
                Assert.Equal(5, ((ComboBox)Ui.Field(next, "comboBox1")).SelectedIndex);
                Assert.Equal("1 " + file, ((MenuItem)Ui.Field(next, "miRecent")).MenuItems[0].Text);
                again.Dispose();
            }
            finally
            {
                RegistryKey key = EditorKey(), mru = EditorKey("MRUFileList");
                if (scale == null) key.DeleteValue("Scale", false); else key.SetValue("Scale", scale);
                foreach (string n in mru.GetValueNames()) mru.DeleteValue(n);
                foreach (var v in recentFiles) mru.SetValue(v.Key, v.Value);
                File.Delete(file);
            }
        }
    }
}
