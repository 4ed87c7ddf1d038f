using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DalreRix;
using MiriRel;
using TelmeDor;
using Xunit;

namespace Tests
{
    // The log viewer's jobs, driven through LogViewer's own handlers as its menu, buttons and
    // pages call them; dialogs are answered by a timer as a user would.
    public class DalreRixTests : IDisposable
    {
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dalrerix_" + Guid.NewGuid().ToString("N"))).FullName;
        public void Dispose() { Directory.Delete(dir, true); }

        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static void Do(object o, string name, params object[] args) { o.GetType().GetMethod(name, Any).Invoke(o, args); }
        static void Menu(LogViewer lv, string handler) { Do(lv, handler, null, EventArgs.Empty); }
        static LogViewerControl Page(LogViewer lv, int i) { return i == 0 ? F<LogViewerControl>(lv, "lViewerControl") : F<LogViewerControl[]>(lv, "floglist")[i]; }
        static int Lines(LogViewer lv, int i) { return F<VELRETORViewer>(Page(lv, i), "velretorViewer1").Lines.Count; }
        static TabControl Tabs(LogViewer lv) { return F<TabControl>(lv, "tabControl1"); }
        static IEnumerable<Control> All(Control c) { foreach (Control k in c.Controls) { yield return k; foreach (Control d in All(k)) yield return d; } }

        static readonly string[] Log = {
            "2026.01.05 08:00:00.0000 -----------------LOG START----------------",
            "2026.01.05 08:00:05.0000 9 01990101 W: EDIT mode",
            "2026.01.05 08:10:00.0000 9 01990101 W: AUTM mode",
            "2026.01.05 08:20:00.0000 2 01200501 A: Drilled coordinates open file error",
            "2026.01.05 08:30:00.0000 1 01000301 A: PLC message 3",
            "2026.01.05 08:40:00.0000 1 01100402 W: Measure warning",
            "2026.01.06 10:00:00.0000 9 01990101 W: EDIT mode" };

        static string Write(string dir, string name) { string f = Path.Combine(dir, name); File.WriteAllLines(f, Log); return f; }

        static LogViewer Start()
        {
            LogViewer lv = new LogViewer();
            lv.Show();
            Application.DoEvents();
            return lv;
        }

        static void Folder(LogViewer lv, string dir)
        {
            F<FileDialog>(lv, "openDialog").InitialDirectory = dir;
            F<FileDialog>(lv, "saveDialog").InitialDirectory = dir;
        }

        // Answers the next common dialog (Mono's own form): types text as its file name (or picks it in its list), presses button.
        static Func<bool> Answer(string text, string button)
        {
            bool done = false;
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !(x is LogViewer) && x.Visible);
                if (f == null) return;
                t.Stop();
                done = true;
                Control box = All(f).FirstOrDefault(c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
                if (box != null)
                    box.Text = text;
                else if (text != null)    // a list holding the text (the font dialog's sizes)
                    foreach (ListBox list in All(f).OfType<ListBox>())
                        for (int i = 0; i < list.Items.Count; i++)
                            if (list.Items[i].ToString() == text) list.SelectedIndex = i;
                Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Text == button);
                if (b != null) b.PerformClick(); else f.Close();
            };
            t.Start();
            return () => { t.Stop(); return done; };
        }

        static void Drop(LogViewer lv, string file)
        {
            Do(lv, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        [Fact]
        public void Open_FromMenuAndByDrop_ShowsListAndDiagram_NotALogIsRefused()
        {
            using (LogViewer lv = Start())
            {
                Folder(lv, dir);
                Func<bool> answered = Answer(Write(dir, "a.log"), "Open");
                Menu(lv, "menuItemOpen_Click");
                Assert.True(answered());
                Assert.Equal(7, Lines(lv, 0));
                Assert.Equal(2, F<TimeLogDiagram>(Page(lv, 0), "timeLogDiagram").Items.Count);

                Menu(lv, "menuItemPageNew_Click");
                Drop(lv, Write(dir, "b.txt"));
                Assert.Equal(7, Lines(lv, 1));

                // A file that is not a log is refused with a message; the page keeps what it showed.
                File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a log\r\n");
                Assert.Contains(CommonText.TextInvalidFile, Ui.AnswerBoxes(() => Drop(lv, Path.Combine(dir, "notes.txt")))[0]);
                Assert.Equal(7, Lines(lv, 1));
            }
        }

        [Fact]
        public void Pages_NewUpToTen_CloseKeepsEachTabsOwnPage_CaptionFollowsTab()
        {
            using (LogViewer lv = Start())
            {
                for (int i = 0; i < 11; i++)
                    Menu(lv, "menuItemPageNew_Click");
                TabControl tabs = Tabs(lv);
                Assert.Equal(10, tabs.TabCount);
                string a = Write(dir, "a.log");
                Drop(lv, a);                                  // into page 10, the one selected
                tabs.SelectedIndex = 0;
                Assert.EndsWith(" -", lv.Text);
                tabs.SelectedIndex = 9;
                Assert.EndsWith(" - " + a, lv.Text);

                // Closing page 4 moves the later pages down: page 10 is now the ninth tab and keeps its file.
                tabs.SelectedIndex = 3;
                Menu(lv, "menuItemPageClose_Click");
                Assert.Equal(9, tabs.TabCount);
                Assert.Same(tabs.TabPages[3].Controls[0], Page(lv, 3));
                tabs.SelectedIndex = 8;
                Assert.EndsWith(" - " + a, lv.Text);
                Assert.Equal(7, Lines(lv, 8));

                // With the first page selected, Close removes the last page; the first stays.
                tabs.SelectedIndex = 0;
                Menu(lv, "menuItemPageClose_Click");
                Assert.Equal(8, tabs.TabCount);
                Assert.Same(Page(lv, 0), tabs.TabPages[0].Controls[0]);
            }
        }

        [Fact]
        public void Export_WritesShownLogAndDiagram()
        {
            using (LogViewer lv = Start())
            {
                Folder(lv, dir);
                Drop(lv, Write(dir, "a.log"));
                Do(Page(lv, 0), "btnFore_Click", null, EventArgs.Empty);   // diagram shown
                string exp = Path.Combine(dir, "exp.txt");
                Func<bool> answered = Answer(exp, "Save");
                Menu(lv, "menuItemExp_Click");
                Assert.True(answered());

                string[] text = File.ReadAllLines(exp, Encoding.Unicode);
                Assert.StartsWith("CH", text[0]);
                Assert.Contains("PLC:1", text[0]);
                Assert.Equal(Log, text.Skip(1));
                string[] csv = File.ReadAllLines(Path.Combine(dir, "exp.csv"));
                Assert.Contains(csv, l => l.StartsWith("\"2026.01.05\""));
                Assert.Contains(csv, l => l.StartsWith("\"2026.01.06\""));

                // The export is a log the viewer opens again.
                Menu(lv, "menuItemPageNew_Click");
                Drop(lv, exp);
                Assert.Contains(Log[3], F<VELRETORViewer>(Page(lv, 1), "velretorViewer1").Lines.Select(l => l.strLine));
            }
        }

        [Fact]
        public void Refresh_ReopensThePagesFile_OrOpensWhenNone()
        {
            using (LogViewer lv = Start())
            {
                Folder(lv, dir);
                string a = Write(dir, "a.log");
                Drop(lv, a);
                File.AppendAllText(a, "2026.01.06 11:00:00.0000 1 01000302 A: PLC message 4\r\n");
                Menu(lv, "btnRefresh_Click");
                Assert.Equal(8, Lines(lv, 0));

                // An emptied file is not read: the page keeps its lines, no message.
                File.WriteAllText(a, "");
                Menu(lv, "menuItemRefresh_Click");
                Assert.Equal(8, Lines(lv, 0));

                // On a page with no file, Refresh (menu or button) opens one.
                Menu(lv, "menuItemPageNew_Click");
                Func<bool> answered = Answer(Write(dir, "b.log"), "Open");
                F<MenuItem>(lv, "menuItemRefresh").PerformClick();
                Assert.True(answered());
                Assert.Equal(7, Lines(lv, 1));
            }
        }

        [Fact]
        public void Font_ChosenInDialog_IsTheFormsAndNewPagesFont()
        {
            using (LogViewer lv = Start())
            {
                Assert.Equal(14f, lv.Font.Size);
                Func<bool> answered = Answer("10", "OK");
                Menu(lv, "menuItemFont_Click");
                Assert.True(answered());
                Assert.Equal(10f, lv.Font.Size);
                Menu(lv, "menuItemPageNew_Click");
                Assert.Equal(10f, Page(lv, 1).Font.Size);
            }
        }

        [Fact]
        public void OnlyOne_ShowsEachPagesDiagram_AndMachinePictureFromTheLogsFolder()
        {
            string other = Directory.CreateDirectory(Path.Combine(dir, "other")).FullName;
            using (var png = new System.Drawing.Bitmap(40, 30)) png.Save(Path.Combine(dir, "Machine.png"));
            using (LogViewer lv = Start())
            {
                Drop(lv, Write(dir, "a.log"));
                Menu(lv, "menuItemPageNew_Click");
                Drop(lv, Write(other, "b.log"));
                Menu(lv, "menuItemOnes_Click");
                Assert.True(F<Panel>(lv, "panelOnes").Visible);
                ImageControl[] machine = F<ImageControl[]>(lv, "pictMachine"), diagram = F<ImageControl[]>(lv, "pictGrafik");
                Assert.Equal(40, machine[0].GlyphImage.Width);
                Assert.Null(machine[1].GlyphImage);
                Assert.NotNull(diagram[0].GlyphImage);
                Assert.NotNull(diagram[1].GlyphImage);
                Menu(lv, "menuItemOnes_Click");
                Assert.False(F<Panel>(lv, "panelOnes").Visible);
            }
        }

        [Fact]
        public void DateFilters_SetFromCalendar_AndDiagramToggleIsTracked()
        {
            using (LogViewer lv = Start())
            {
                Drop(lv, Write(dir, "a.log"));
                LogViewerControl page = Page(lv, 0);
                MonthCalendar calendar = F<MonthCalendar>(page, "monthCalendar1");

                // Date to: a double click opens the calendar, a click on the label takes its day.
                Do(page, "LDateTo_DoubleClick", null, EventArgs.Empty);
                Assert.True(calendar.Visible);
                calendar.SetDate(new DateTime(2026, 1, 20));
                Do(page, "LDateTo_Click", null, EventArgs.Empty);
                Assert.False(calendar.Visible);
                Assert.False(F<VelretorMenuItem>(lv, "milogdto").Checked);
                Assert.Equal(new DateTime(2026, 1, 20).AddHours(23.99999), F<DateTime>(page, "TickTo"));
                Assert.Equal(new DateTime(2026, 1, 5), F<DateTime>(page, "TickFrom"));

                // Date from the same way; the end date stays.
                Do(page, "LDateFrom_DoubleClick", null, EventArgs.Empty);
                calendar.SetDate(new DateTime(2026, 1, 2));
                Do(page, "LDateFrom_Click", null, EventArgs.Empty);
                Assert.Equal(new DateTime(2026, 1, 2), F<DateTime>(page, "TickFrom"));
                Assert.Equal(new DateTime(2026, 1, 20).AddHours(23.99999), F<DateTime>(page, "TickTo"));

                Do(page, "btnFore_Click", null, EventArgs.Empty);
                Assert.True(F<VelretorMenuItem>(lv, "milog7").Checked);
                Do(page, "btnBack_Click", null, EventArgs.Empty);
                Assert.False(F<VelretorMenuItem>(lv, "milog7").Checked);
            }
        }
    }
}
