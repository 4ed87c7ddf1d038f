using System.Drawing;
using System.IO;
using MelbeDor;
using MelbeDor.Elements;
using Xunit;

namespace Tests
{
    public class MelbeDorTests
    {
        /// <summary>
        /// The editor form as PCForm builds it: base(true), then SaveRegistry.
        /// </summary>
        static PlcForm NewEditor()
        {
            PlcForm form = new PlcForm(true);
            form.SaveRegistry = true;
            return form;
        }

        [Fact]
        public void Plc_SavedBySaveAllLadder_ReadsBackThroughOpenAllLadder()
        {
            PlcForm form = NewEditor();
            PlcProgram prog = form.PlcProgram;

            // A symbol, a contact on its bit in the main ladder, and a PLC message.
            prog.SymbolicView.AddItems("START", "0010.03", "start key", "", "", "");
            LadderDiagramCtrl main = prog.LadderControls[0];
            LadderElement contact = main.CreateLadderElement(typeof(Opened));
            contact.myIndex = new Point(1, 1);
            contact.AddToTheMatrix();
            contact.ElemName = "0010.03";
            RaldeRex.PlcMessageView.MessagesStruct msg = prog.PlcMessageView.GetAllLanguageText(5);
            msg.MsgI[0] = "Door open";
            prog.PlcMessageView.SetAllLanguageText(5, msg);

            string file = Path.Combine(Path.GetTempPath(), "MelbeDorTests.plc");
            using (BinaryWriter bw = new BinaryWriter(File.Create(file)))
                prog.SaveAllLadder(false, bw, file, null);

            PlcForm form2 = NewEditor();
            using (BinaryReader br = new BinaryReader(File.OpenRead(file)))
                Assert.True(form2.PlcProgram.OpenAllLadder(br, false, null));

            PlcSymb.tPlcSymb symb = form2.PlcProgram.SymbolicView.GetSymb("START");
            Assert.Equal("start key", symb.Comment);
            Assert.Equal("0010.03", symb.AddStr);
            LadderElement read = form2.PlcProgram.LadderControls[0].Elements[1, 1];
            Assert.IsType<Opened>(read);
            Assert.Equal("0010.03", read.ElemName);
            Assert.Equal("Door open", form2.PlcProgram.PlcMessageView.GetAllLanguageText(5).MsgI[0]);
            File.Delete(file);
        }
    }
}
