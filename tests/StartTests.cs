using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelbeDor;
using MelbeDor.Icons;
using QuareLin;
using TelmeDor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The editor's main form, started the way its Main starts it.
    /// </summary>
    public class StartTests
    {
        /// <summary>QuareLin's Program.Main up to Application.Run.</summary>
        static PCPlcForm StartEditor(params string[] args)
        {
            Config.HMIProgArguments = args;
            TelmeDor.Language.SetProgramLanguage(Config.PathNameConfig, Config.RegistryPathName);
            DisplayScreen.IsMultipleScreen = Screen.AllScreens.Length > 1;
            return new PCPlcForm(args);
        }

        static PlcForm Editor(PCPlcForm main)
        {
            return (PlcForm)Ui.Field(main, "pcForm1");
        }

        [Fact]
        public void Editor_NoArgument_ShowsItsCaptionedMenusAndElementPalette()
        {
            PCPlcForm main = StartEditor();
            main.Show();
            Application.DoEvents();

            Assert.True(main.Visible);
            Assert.Equal("VELRETOR PLC Editor", main.Text);
            string[] menus = main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray();
            Assert.Contains("File", menus);
            Assert.Contains("Language", menus);
            Assert.All(main.Menu.MenuItems[0].MenuItems.Cast<MenuItem>(), m => Assert.NotEqual("", m.Text));
            // The palette: the twelve element groups, each with its icon.
            GroupPanel palette = Ui.Find<GroupPanel>(main, "panel1");
            Assert.Equal(12, palette.Controls.OfType<GroupIcon>().Count(g => g.Visible));
            main.Dispose();
        }

        [Fact]
        public void Editor_WithAPlc_OpensItBeforeTheWindowShows()
        {
            string file = Path.Combine(Path.GetTempPath(), "start_" + Guid.NewGuid().ToString("N") + ".plc");
            PCPlcForm made = StartEditor();
            PlcForm maker = Editor(made);
            maker.PlcProgram.SymbolicView.AddItems("Door", "0100.05", "Door closed", "", "", "");
            maker.PlcProgram.SymbolicView.AddItems("Lamp", "0200.01", "Door lamp", "", "", "");
            maker.PlcProgram.SummaryBox.Text = "Door control";
            Ui.AnswerFileDialog(() => ((MenuItem)Ui.Field(maker, "miSaveAs")).PerformClick(), file);
            made.Dispose();

            PCPlcForm main = StartEditor(file);
            Assert.False(main.Visible);
            Assert.Equal("Plc: " + file.Substring(0, file.Length - 4), main.Text);
            Assert.Equal(2, Editor(main).PlcProgram.SymbolicView.PlcSymbTable.Count);
            // Just opened, the program has no unsaved change to ask about.
            Assert.Empty(Ui.AnswerBoxes(() => Editor(main).AskForSave()));
            main.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void Editor_MissingPlc_ShowsReadErrorAndStillOpens()
        {
            string file = Path.Combine(Path.GetTempPath(), "missing_" + Guid.NewGuid().ToString("N") + ".plc");
            PCPlcForm main = null;
            var boxes = Ui.AnswerBoxes(() => main = StartEditor(file));

            Assert.Contains(boxes, t => t.Contains("(09) "));
            main.Show();
            Application.DoEvents();
            Assert.True(main.Visible);
            Assert.Equal("VELRETOR PLC Editor", main.Text);
            main.Dispose();
        }
    }
}
