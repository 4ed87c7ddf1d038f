using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using TelmeDor;
using Xunit;

namespace Tests
{
    public class TelmeDorTests
    {
        [Fact]
        public void MessageBox_AnswersWithTheButtonPressed_AndCancelWhenClosedFromCode()
        {
            // As PlcForm.AskForSave asks before a modified program is left.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                VELRETORMessageForm form = Application.OpenForms.OfType<VELRETORMessageForm>().FirstOrDefault();
                if (form == null) return;
                timer.Stop();
                form.Controls.OfType<Button>().First(b => b.Text == "No").PerformClick();
            };
            timer.Start();
            Assert.Equal(VELRETORDialogResult.notSave, VELRETORMessageBox.Show(null, "Save?", "Plc",
                VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1));

            // VELRETORMessageBox.Close dismisses an open box from code: the answer is Cancel.
            timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                if (!Application.OpenForms.OfType<VELRETORMessageForm>().Any()) return;
                timer.Stop();
                VELRETORMessageBox.Close();
            };
            timer.Start();
            Assert.Equal(VELRETORDialogResult.Cancel, VELRETORMessageBox.Show(null, "Wait"));
        }

        [Fact]
        public void ProgramLanguage_UnknownCultureInRegistry_FallsBackToCurrentAndIsWrittenBack()
        {
            // As Program.Main starts the editor, with a language value no culture has.
            // The root (CurrentUser, or LocalMachine on an old OS version) is the one the code picks.
            const string key = "Software\\VELRETOR\\TelmeDorTest";
            Language.SetProgramLanguage(Config.PathNameConfig, key);
            Config.RkeyMain.CreateSubKey(key).SetValue("Language", "xx-NOWHERE-zz");
            try
            {
                Language.SetProgramLanguage(Config.PathNameConfig, key);
                string current = CultureInfo.CurrentCulture.ToString();
                Assert.Equal(current, Language.Culture.ToString());
                Assert.Equal(current, Config.RkeyMain.OpenSubKey(key).GetValue("Language"));
            }
            finally
            {
                Config.RkeyMain.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void Dxf_ClosedPolylinesWithExtraFlagBits_GetTheClosingArc_AndATruncatedFileEnds()
        {
            // Three corners, closed (flag 1 plus linetype generation 128), and the last vertex
            // bulges 1: the closing segment back to the start is a half circle.
            string lw = "0\nSECTION\n2\nENTITIES\n0\nLWPOLYLINE\n8\n0\n90\n3\n70\n129\n"
                + "10\n0\n20\n0\n10\n10\n20\n0\n10\n10\n20\n10\n42\n1\n0\nENDSEC\n0\nEOF\n";
            string poly = "0\nSECTION\n2\nENTITIES\n0\nPOLYLINE\n8\n0\n66\n1\n70\n129\n"
                + "0\nVERTEX\n8\n0\n10\n0\n20\n0\n0\nVERTEX\n8\n0\n10\n10\n20\n0\n"
                + "0\nVERTEX\n8\n0\n10\n10\n20\n10\n42\n1\n0\nSEQEND\n0\nENDSEC\n0\nEOF\n";
            string file = Path.GetTempFileName();
            try
            {
                DxfConverter dxf = new DxfConverter();
                DxfConverter.TransformStruct trans = new DxfConverter.TransformStruct { ScaleI = 1, ScaleII = 1 };
                foreach (string text in new[] { lw, poly })
                {
                    File.WriteAllText(file, text);
                    List<int> counts = new List<int>();
                    List<DxfConverter.GraphObject> objects = dxf.GetAllDataFromDxf(file, dxf.GetLayerListFromDxf(file), trans, ref counts);
                    Assert.Equal(3, objects.Count);
                    Assert.Equal("Arc", objects[2].Name);
                    Assert.Equal(5 * System.Math.Sqrt(2), objects[2].Radius, 6);
                }

                // A point with an unreadable X after the polyline ends the reading, but the
                // polyline and the element counts still come back.
                File.WriteAllText(file, lw);
                List<int> goodCounts = new List<int>();
                dxf.GetAllDataFromDxf(file, dxf.GetLayerListFromDxf(file), trans, ref goodCounts);
                File.WriteAllText(file, lw.Replace("0\nENDSEC", "0\nPOINT\n8\n0\n10\n1x\n20\n0\n0\nENDSEC"));
                List<int> badCounts = new List<int>();
                Assert.Equal(3, dxf.GetAllDataFromDxf(file, dxf.GetLayerListFromDxf(file), trans, ref badCounts).Count);
                Assert.Equal(goodCounts, badCounts);

                // A layer table cut off before its ENDSEC: reading the layers ends at the end of
                // the file.
                File.WriteAllText(file, "0\nSECTION\n2\nTABLES\n0\nLAYER\n2\nL1\n70\n0\n62\n3\n");
                SortedList<string, DxfConverter.LayerProperties> layers = null;
                System.Threading.Thread reader = new System.Threading.Thread(() => layers = dxf.GetLayerListFromDxf(file)) { IsBackground = true };
                reader.Start();
                Assert.True(reader.Join(10000), "reading the layers of a truncated file never ends");
                Assert.NotNull(layers);
            }
            finally
            {
                File.Delete(file);
            }
        }
    

        [Fact]
        public void DataListView_TextBoxCell_ReturnWritesAShortRow_AndTheEditorFollowsCurrentRowIndex()
        {
            Form form = new Form { Size = new Size(500, 300) };
            DataListView list = new DataListView { Bounds = new Rectangle(0, 0, 480, 250) };
            form.Controls.Add(list);
            list.Columns.Add("Name", CellType.TextBox);
            list.Columns.Add("Value", CellType.TextBox);
            DataListViewItem shortRow = new DataListViewItem();
            shortRow.SubItems.Add("x");
            DataListViewItem fullRow = new DataListViewItem();
            fullRow.SubItems.Add("y");
            fullRow.SubItems.Add("7");
            list.Items.Add(fullRow);
            list.Items.Add(shortRow);
            form.Show();
            try
            {
                Application.DoEvents();
                // Click the Value cell of the first row.
                int x = (int)Ui.Field(list, "widthMain") + list.Columns[0].Width + 5;
                int y = (int)Ui.Field(list, "heightMain") + (int)Ui.Field(list, "lineHeight") / 2;
                Ui.Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                Ui.Call(list, "OnClick", System.EventArgs.Empty);
                TextBox editor = (TextBox)Ui.Field(list, "textbox");
                Assert.Equal("7", editor.Text);

                // Selecting the second row from code moves the editor there; that row has no
                // Value sub item yet, and Return writes the typed value into it.
                list.CurrentRowIndex = 1;
                Assert.Equal("", editor.Text);
                editor.Text = "5";
                Ui.Call(list, "textbox_KeyDown", editor, new KeyEventArgs(Keys.Return));
                Assert.Equal("5", shortRow.SubItems[1].Text);
                Assert.Equal("7", fullRow.SubItems[1].Text);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void FileStream_AsyncReadAndWrite_CountEachByteOnce()
        {
            // CRC-32 of "123456789" is 0xCBF43926, as the class comment says.
            string path = Path.GetTempFileName();
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            try
            {
                using (VELRETORFileStream fs = new VELRETORFileStream(path, FileMode.Create, FileAccess.ReadWrite))
                {
                    fs.EndWrite(fs.BeginWrite(data, 0, data.Length, null, null));
                    Assert.Equal(9u, fs.WriteBytes);
                    Assert.Equal(0xCBF43926u, fs.CRCforWrite);

                    fs.Position = 0;
                    byte[] buffer = new byte[32];
                    Assert.Equal(9, fs.EndRead(fs.BeginRead(buffer, 0, buffer.Length, null, null)));
                    Assert.Equal(9u, fs.ReadBytes);
                    Assert.Equal(0xCBF43926u, fs.CRCforRead);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ColumnHeaderSub_CopyToNewArray_AndIndexerSetReplacesTheShownHeader()
        {
            using (VELRETORColumnHeaderSub sub = new VELRETORColumnHeaderSub())
            {
                VELRETORColumnHeader first = new VELRETORColumnHeader();
                VELRETORColumnHeader second = new VELRETORColumnHeader();
                sub.Add(first);

                VELRETORColumnHeader[] copy = new VELRETORColumnHeader[1];
                sub.CopyTo(copy, 0);
                Assert.Same(first, copy[0]);

                sub[0] = second;
                Assert.Same(second, sub[0]);
                Assert.Contains(second, sub.Controls.Cast<Control>());
                Assert.DoesNotContain(first, sub.Controls.Cast<Control>());
            }
        }

        [Fact]
        public void HtmlDocument_SelfClosingTags_ParseAndTheFilledInputIsWrittenBack()
        {
            // As MacroEditorWnd fills the macro form's inputs from the typed words.
            TelmeDor.HtmlDocument doc = new TelmeDor.HtmlDocument("<form><input name=\"X\" type=\"text\" /><br/><div/><p>X</p></form>");
            List<TelmeDor.HtmlElement> inputs = doc.GetAllElement("input");
            Assert.Single(inputs);
            inputs[0].SetAttribute("value", "10.5");
            Assert.Equal("<form><input name=\"X\" type=\"text\" value=\"10.5\"><br><div></div><p>X</p></form>", doc.WriteHtmlDocument());
        }

        [Fact]
        public void DbDisplay_RealValues_MapOntoTheScaleFromMinValue()
        {
            // Real range 0..MaxValueReal maps onto MinValue..MaxValue.
            using (dB_DisplayCtrl bar = new dB_DisplayCtrl())
            {
                bar.MaxValueReal = 50;
                bar.EnableChangeValue = true;
                bar.PositionReal = 25;
                Assert.Equal(50, bar.Position);
                // One wheel notch toward the user raises the scale by 3.
                bar.ScrollWheel(1, -120);
                Assert.Equal(53, bar.Position);
                Assert.Equal(26.5, bar.PositionReal, 6);
            }
            using (dB_DisplayCtrl bar = new dB_DisplayCtrl())
            {
                bar.MinValue = -20;
                bar.MaxValueReal = 60;
                bar.PositionReal = 30;
                Assert.Equal(40, bar.Position);
            }
        }
    }
}
