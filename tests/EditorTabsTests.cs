using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelbeDor;
using QuareLin;
using RaldeRex;
using TelmeDor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The PC editor's PLC messages, PLC buttons, M-codes, machine keyboard and summary tabs: edited
    /// in their views, saved with File > Save As and read back with File > Open.
    /// </summary>
    public class EditorTabsTests
    {
        [Fact]
        public void MessagesButtonsMCodesKeyboardSummary_EditedInTheirTabs_SaveAsThenOpenReadsThemBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tabs_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string plc = Path.Combine(dir, "Tabs.plc");
            string picture = Path.Combine(dir, "key.bmp");
            using (Bitmap bmp = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.Red);
                bmp.Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);
            }

            PCForm form = Ui.NewEditor();
            // Messages: texts of 001 and 002, group 3 for 001.
            PlcMessageView messages = (PlcMessageView)Show(form, "MessagePage");
            Ui.Find<TextBox>(messages, "MsgI_1").Text = "Motor hot";
            Ui.Find<NumericUpDown>(messages, "PriorBox_1").Value = 3;
            Ui.Find<TextBox>(messages, "MsgI_2").Text = "Pressure low";
            // Buttons F01 and F02.
            PlcButtons buttons = (PlcButtons)Show(form, "PlcButtonsPage");
            Ui.Find<TextBox>(buttons, "MsgI_0").Text = "Coolant";
            Ui.Find<TextBox>(buttons, "MsgI_1").Text = "Lamp";
            // M-codes 3 and 8 through the add line; adding 3 again is refused.
            MCodesView mcodes = (MCodesView)Show(form, "MCodesPage");
            AddMCode(mcodes, "3", "Spindle on");
            AddMCode(mcodes, "8", "Coolant on");
            Assert.Contains(Ui.AnswerBoxes(() => AddMCode(mcodes, "3", "Again")), t => t.Contains(Resource("MSG_Existing_Item")));
            // Keyboard: the first key's picture loaded from a file.
            newKeyboard keyboard = (newKeyboard)Show(form, "NewKeyboardPage");
            Ui.Call(Keys(keyboard)[0], "OnClick", EventArgs.Empty);
            Ui.AnswerFileDialog(() => Ui.Call(Ui.Find<Control>(keyboard, "BLoad"), "OnClick", EventArgs.Empty), picture);
            Ui.Find<TextBox>(form, "summaryBox").Text = "Machine M1\r\nLine 2";

            Ui.AnswerFileDialog(() => Ui.Call(form, "miSaveAs_Click", null, EventArgs.Empty), plc);
            Ui.CloseEditor(form);
            Assert.True(File.Exists(plc));

            form = Ui.NewEditor();
            Ui.AnswerFileDialog(() => Ui.Call(form, "miOpen_Click", null, EventArgs.Empty), plc);
            messages = (PlcMessageView)Show(form, "MessagePage");
            Assert.Equal("Motor hot", Ui.Find<TextBox>(messages, "MsgI_1").Text);
            Assert.Equal(3, Ui.Find<NumericUpDown>(messages, "PriorBox_1").Value);
            Assert.Equal("Pressure low", Ui.Find<TextBox>(messages, "MsgI_2").Text);
            buttons = (PlcButtons)Show(form, "PlcButtonsPage");
            Assert.Equal(new[] { "Coolant", "Lamp" }, new[] { "MsgI_0", "MsgI_1" }.Select(n => Ui.Find<TextBox>(buttons, n).Text));
            mcodes = (MCodesView)Show(form, "MCodesPage");
            Assert.Equal(new[] { "Spindle on", "Coolant on" }, new[] { "MsgI_0", "MsgI_1" }.Select(n => Ui.Find<TextBox>(mcodes, n).Text));
            keyboard = (newKeyboard)Show(form, "NewKeyboardPage");
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Keys(keyboard)[0].Image).GetPixel(5, 5).ToArgb());
            Assert.Equal("Machine M1\r\nLine 2", Ui.Find<TextBox>(form, "summaryBox").Text);
            Ui.CloseEditor(form);
            Directory.Delete(dir, true);
        }

        /// <summary>Selects the page in the editor's bottom right tabs and returns the view on it, painted.</summary>
        static Control Show(PCForm form, string page)
        {
            TabPage tab = Ui.Find<TabPage>(form, page);
            ((TabControl)tab.Parent).SelectedTab = tab;
            Application.DoEvents();
            Control view = tab.Controls[0];
            view.Refresh();
            Application.DoEvents();
            return view;
        }

        /// <summary>Fills the M-code view's add line (number, text) and presses its button.</summary>
        static void AddMCode(MCodesView view, string number, string text)
        {
            object line = Ui.Field(view, "ExtraLine");
            ((TextBox)Member(line, "McdNumber")).Text = number;
            ((TextBox)Member(line, "Text")).Text = text;
            Ui.Call(Member(line, "SetButton"), "OnClick", EventArgs.Empty);
        }

        static object Member(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        static BitmapBox[] Keys(newKeyboard keyboard)
        {
            return keyboard.Controls.OfType<BitmapArray>().First().Controls.OfType<BitmapBox>().OrderBy(b => b.Number).ToArray();
        }

        static string Resource(string key)
        {
            return Ui.Resource(typeof(PlcMessageView), "RaldeRex.MSG_Language", key);
        }
    }
}
