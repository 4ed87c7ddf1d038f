using System.Collections.Generic;
using System.IO;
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
    }
}
