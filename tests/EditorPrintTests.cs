using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MelbeDor;
using MelbeDor.Elements;
using Xunit;

namespace Tests
{
    /// <summary>
    /// File > Print on the default printer. CI installs a CUPS PDF printer as the default
    /// (cups-pdf writes each job to ~/PDF); the pages are read back with pdftotext.
    /// </summary>
    public class EditorPrintTests
    {
        [Fact]
        public void Print_LadderWiderThanTenColumns_PrintsItsLinesOnASecondPageFromColumnTen()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "no printer: .ci/run installs a CUPS PDF printer as the default");
            string outDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            string[] before = Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf") : new string[0];

            using (QuareLin.PCForm form = new QuareLin.PCForm())
            {
                LadderDiagramCtrl main = form.PlcProgram.LadderControls[0];
                Ui.Place(main, typeof(Opened), 1, 1, "0010.03");
                Ui.Place(main, typeof(Closed), 2, 1, "0010.04");
                Ui.Place(main, typeof(Out), 3, 1, "0020.00");
                Ui.Place(main, typeof(Opened), 1, 3, "0010.06");
                Ui.Place(main, typeof(Out), 3, 3, "0020.01");
                Ui.Place(main, typeof(Opened), 14, 3, "0010.05");

                var boxes = Ui.AnswerBoxes(() =>
                    typeof(PlcForm).GetMethod("menuItem3_Command", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
                Assert.Empty(boxes);
            }

            string[] pages = null;
            string pdf = null;
            for (int i = 0; i < 120 && pages == null; i++)
            {
                Thread.Sleep(500);
                pdf = Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf").Except(before).FirstOrDefault() : null;
                if (pdf != null)
                    pages = PdfPages(pdf);
            }
            Assert.NotNull(pages);
            File.Delete(pdf);

            Assert.Equal(2, pages.Length);
            Assert.Contains("0010.03", pages[0]);
            Assert.Contains("0010.06", pages[0]);
            Assert.Contains("0020.01", pages[0]);
            Assert.DoesNotContain("0010.05", pages[0]);
            Assert.Contains("0010.05", pages[1]);
            Assert.DoesNotContain("0010.03", pages[1]);
        }

        /// <summary>The text of each page, or null while the file is not a whole PDF yet.</summary>
        static string[] PdfPages(string pdf)
        {
            ProcessStartInfo psi = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process p = Process.Start(psi))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    return null;
                return text.TrimEnd('\f').Split('\f');
            }
        }
    }
}
