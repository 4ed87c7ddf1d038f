using System.Globalization;
using System.Linq;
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
    }
}
