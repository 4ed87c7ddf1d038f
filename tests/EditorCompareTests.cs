using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelbeDor;
using MelbeDor.Elements;
using TelmeDor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Edit > Compare: the open program against a chosen .plc, as PCPlcForm joins the editor.
    /// </summary>
    public class EditorCompareTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "EditorCompareTests")).FullName;

        /// <summary>Deletes the files; the folder stays, as the file dialog opens there next time.</summary>
        public void Dispose()
        {
            foreach (string file in Directory.GetFiles(dir))
                File.Delete(file);
        }

        /// <summary>
        /// Writes a .plc of three rungs (contact, closed contact, coil) and two symbols; changed
        /// makes rung 3's second contact open, rung 5's coil another address and STOP's comment
        /// another text.
        /// </summary>
        string WritePlc(string name, bool changed)
        {
            string file = Path.Combine(dir, name);
            using (QuareLin.PCForm form = new QuareLin.PCForm())
            {
                form.PlcProgram.SymbolicView.AddItems("START", "0010.03", "start key", "", "", "");
                form.PlcProgram.SymbolicView.AddItems("STOP", "0010.04", changed ? "stop key 2" : "stop key", "", "", "");
                LadderDiagramCtrl main = form.PlcProgram.LadderControls[0];
                for (int y = 1; y <= 5; y += 2)
                {
                    Ui.Place(main, typeof(Opened), 1, y, "0010.03");
                    Ui.Place(main, changed && y == 3 ? typeof(Opened) : typeof(Closed), 2, y, "0010.04");
                    Ui.Place(main, typeof(Out), 3, y, changed && y == 5 ? "0020.01" : "0020.00");
                }
                using (BinaryWriter bw = new BinaryWriter(File.Create(file)))
                    form.PlcProgram.SaveAllLadder(false, bw, file, null);
            }
            return file;
        }

        /// <summary>
        /// Opens left in the editor as Main does, runs Edit > Compare choosing right, and hands the
        /// comparison view to check before closing it; returns the texts of the boxes shown.
        /// </summary>
        static System.Collections.Generic.List<string> Compare(string left, string right, Action<LadderComp> check)
        {
            bool winOpen = Config.EnableWinOpen;
            QuareLin.PCPlcForm main = new QuareLin.PCPlcForm(new[] { "/noreg", left });
            PlcForm editor = (PlcForm)Ui.Field(main, "pcForm1");
            bool shown = false;
            try
            {
                var boxes = Ui.AnswerBoxes(() => Ui.AnswerForm<CompareForm>(
                    () => Ui.AnswerFileDialog(
                        () => typeof(PlcForm).GetMethod("miCompare_Command", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, null),
                        right),
                    f =>
                    {
                        check((LadderComp)Ui.Field(f, "ladder"));
                        shown = true;
                        f.Close();
                    }));
                Assert.True(shown);
                return boxes;
            }
            finally
            {
                main.Dispose();
                Config.EnableWinOpen = winOpen;
            }
        }

        [Fact]
        public void Compare_TwoPrograms_MarksTheChangedElementsAndSymbol()
        {
            string a = WritePlc("EditorCompareA.plc", false);
            string b = WritePlc("EditorCompareB.plc", true);
            Compare(a, b, lc =>
            {
                Assert.Equal(a + " ----- " + b, lc.Text);
                LadderElement[,] left = lc.LadderControlsLeft[0].Elements;
                LadderElement[,] right = lc.LadderControlsRight[0].Elements;
                Assert.IsType<Opened>(right[2, 3]);
                Assert.Equal(Color.Cyan, left[2, 3].BackColor);
                Assert.Equal(Color.Cyan, right[2, 3].BackColor);
                Assert.Equal(Color.Cyan, left[3, 5].BackColor);
                Assert.NotEqual(Color.Cyan, left[2, 1].BackColor);
                Assert.NotEqual(Color.Cyan, left[3, 3].BackColor);
                Assert.Equal(new[] { "3", "5" }, lc.DiffBoxLeft.Items.Cast<string>().Distinct());
                ListView symbols = Ui.Find<ListView>(lc, "symbolicListViewLeft");
                Assert.Equal(new[] { "START", ">>STOP" }, symbols.Items.Cast<ListViewItem>().Select(i => i.Text));
            });
        }

        [Fact]
        public void Compare_WithAFileThatIsNoPlc_ShowsTheReadError()
        {
            string a = WritePlc("EditorCompareA.plc", false);
            string empty = Path.Combine(dir, "EditorCompareEmpty.plc");
            File.WriteAllText(empty, "");
            var boxes = Compare(a, empty, lc => Assert.Equal(0, lc.DiffBoxLeft.Items.Count));
            Assert.Single(boxes);
            Assert.Contains("end of the stream", boxes[0]);
        }
    }
}
