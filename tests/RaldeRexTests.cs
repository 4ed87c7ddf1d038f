using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using RaldeRex;
using Xunit;

namespace Tests
{
    public class RaldeRexTests
    {
        static readonly string[] messages = {
            "en-US", "012 $3 Motor hot", "013 $1 Pressure {*0:F2} bar", "EndLanguageErrorText",
            "de-DE", "012 $3 Motor heiss", "013 $1 Druck {*0:F2} bar", "EndLanguageErrorText",
            "EndAllErrorText" };

        [Fact]
        public void PlcMessageView_OpenThenSave_WritesTheSameSection()
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            foreach (string s in messages) w.Write(s);
            w.Write("next section");
            stream.Position = 0;

            using (var view = new PlcMessageView())
            {
                view.SetLanguageListItems(new[] { "en-US", "de-DE" });
                var r = new BinaryReader(stream);
                view.Open(r, 33);
                // Open stops at the end of its own section, where the next one begins.
                Assert.Equal("next section", r.ReadString());

                var saved = new MemoryStream();
                view.Save(new BinaryWriter(saved), Path.Combine(Path.GetTempPath(), "Job.plc"));
                saved.Position = 0;
                var back = new BinaryReader(saved);
                var strings = new List<string>();
                while (saved.Position < saved.Length) strings.Add(back.ReadString());
                Assert.Equal(messages, strings);
            }
        }

        static BinaryReader Strings(params string[] strings)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            foreach (string s in strings) w.Write(s);
            stream.Position = 0;
            return new BinaryReader(stream);
        }

        // Runs open on a worker; a reader that loops forever on a short file fails here instead of hanging.
        static void Ends(Action open)
        {
            Task t = Task.Run(open);
            Assert.True(t.Wait(TimeSpan.FromSeconds(20)) || t.IsCompleted, "Open did not return");
        }

        [Fact]
        public void Open_ProjectFileEndingInsideASection_ReturnsOrReportsInsteadOfHanging()
        {
            using (var messages = new PlcMessageView())
            using (var buttons = new PlcButtons())
            using (var mcodes = new MCodesView())
            {
                messages.SetLanguageListItems(new[] { "en-US", "de-DE" });
                buttons.SetLanguageListItems(new[] { "en-US", "de-DE" });
                mcodes.SetLanguageListItems(new[] { "en-US", "de-DE" });
                Ends(() => messages.Open(Strings("en-US", "012 $3 Motor hot"), 33));
                Ends(() => messages.Open(Strings("012 $3 Motor hot"), 17));
                Ends(() => Assert.Throws<EndOfStreamException>(() => buttons.Open(Strings("en-US", "Start"), 33)));
                Ends(() => Assert.Throws<EndOfStreamException>(() => buttons.Open(Strings("en-US", "Start"), 20)));
                Ends(() => Assert.Throws<EndOfStreamException>(() => buttons.Open(Strings("Start"), 17)));
                Ends(() => mcodes.Open(Strings("en-US", "3 Spindle"), 33));
                Ends(() => mcodes.Open(Strings("3 Spindle"), 17));
            }
        }

        [Fact]
        public void PlcMessageView_OpenVersion17_WithTwoLanguagesListed_Loads()
        {
            using (var view = new PlcMessageView())
            {
                view.SetLanguageListItems(new[] { "en-US", "de-DE" });
                var r = Strings("012 $3 Motor hot", "EndErrorText", "012 $3 Motor heiss", "EndErrorText",
                    "012 $3 Motor hu", "EndErrorText", "012 $3 Motor sk", "EndErrorText", "next section");
                view.Open(r, 17);
                Assert.Equal("next section", r.ReadString());
            }
        }

        [Fact]
        public void BitmapBox_LoadImageAfterDelete_IsSavedWithItsPixels()
        {
            string file = Path.Combine(Path.GetTempPath(), "bitmapbox_" + Guid.NewGuid().ToString("N") + ".bmp");
            using (var square = new Bitmap(50, 50))
            {
                using (Graphics g = Graphics.FromImage(square)) g.Clear(Color.Red);
                square.Save(file, ImageFormat.Bmp);
            }
            try
            {
                using (var box = new BitmapBox(0))
                {
                    box.BmpSize = 50;    // a size other than 40 gets a drawn blank from Delete
                    box.Delete();
                    box.LoadImage(file);
                    var stream = new MemoryStream();
                    box.Save(new BinaryWriter(stream));
                    stream.Position = 0;
                    var r = new BinaryReader(stream);
                    Assert.Equal("BMP", r.ReadString());
                    Assert.Equal(50 * 50 * 4, stream.Length - stream.Position);
                }
            }
            finally { File.Delete(file); }
        }
    }
}
