using System.Collections.Generic;
using System.Drawing;
using MelbeDor;
using MelbeDor.Commands;
using MelbeDor.Elements;
using QuareLin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Run > Compile in the PC editor: TintButton_Command compiles each ladder with
    /// LadderDiagramCtrl.Compile, which splits the grid into rungs (CreateRungs), turns each rung
    /// into its command list (Tint) and checks and converts the list. The code view lists the
    /// Mnemonic of each command.
    /// </summary>
    public class MelbeDorCompileTests
    {
        [Fact]
        public void Compile_ContactsCoilTimerMove_GivesTheMnemonicCode()
        {
            PCForm form = new PCForm();
            LadderDiagramCtrl ladder = form.ActiveLadder;
            // 0100.00 and not 0100.01 switch 0200.00.
            Place(ladder, "Right", 0, 0);
            Place(ladder, "Opened", 1, 0, "0100.00");
            Place(ladder, "Closed", 2, 0, "0100.01");
            Place(ladder, "Out", 3, 0, "0200.00");
            // 0100.02 runs timer 0300 (set value 100, time basis 10), whose output switches 0200.01.
            Place(ladder, "Right", 0, 1);
            Place(ladder, "Opened", 1, 1, "0100.02");
            Place(ladder, "Tmr", 2, 1, "0300", "#100", "#10");
            Place(ladder, "Out", 3, 1, "0200.01");
            // 0100.03 moves 5 into 0400; the move's output is switched off, so it ends the rung.
            Place(ladder, "Right", 0, 2);
            Place(ladder, "Opened", 1, 2, "0100.03");
            Place(ladder, "Mov", 2, 2, "0400", "#5").Tail.Value = false;

            Assert.Equal(new[]
            {
                "LD 0100.00", "LD NOT 0100.01", "AND LD", "OUT 0200.00",
                "LD 0100.02", "TMR 0300\r\n#100\r\n#10", "OUT 0200.01",
                "LD 0100.03", "MOV 0400\r\n#5", "DRAIN",
            }, Code(ladder));
            AssertCompiles(form, ladder);

            // A rotation block in its differentiated form gives a differentiated command.
            Rot rot = (Rot)ladder.CreateLadderElement(typeof(Rot));
            rot.RightHandDifu = true;
            Assert.True((bool)Ui.Field(rot.CommandList[0], "fIsDifferentiated"));
        }

        [Fact]
        public void Compile_CounterWithTwoInputs_LoadsBothInputsBeforeTheCounter()
        {
            PCForm form = new PCForm();
            LadderDiagramCtrl ladder = form.ActiveLadder;
            // Up counter 0500 (set value 3): count input 0100.04, reset input 0100.05, no output.
            Place(ladder, "Right", 0, 0);
            Place(ladder, "Right", 0, 1);
            Place(ladder, "Opened", 1, 0, "0100.04");
            Place(ladder, "Opened", 1, 1, "0100.05");
            Place(ladder, "CtUp", 2, 0, "0500", "#3").Tail.Value = false;

            // KAMU holds the upper input's place; Compile drops it before writing the code.
            Assert.Equal(new[] { "LD 0100.04", "KAMU", "LD 0100.05", "CTUP 0500\r\n#3", "DRAIN" }, Code(ladder));
            AssertCompiles(form, ladder);
        }

        /// <summary>
        /// Creates the element by its type name, the way a .plc file is loaded, and fills in its
        /// address and arguments as the element dialog does.
        /// </summary>
        private static LadderElement Place(LadderDiagramCtrl ladder, string type, int x, int y, params string[] args)
        {
            LadderElement le = x == 0 && y == 0 ? ladder.Elements[0, 0] : ladder.CreateLadderElement(typeof(PlcForm).Assembly.GetType("MelbeDor.Elements." + type));
            le.myIndex = new Point(x, y);
            le.AddToTheMatrix();
            if (args.Length > 0) le.ElemName = args[0];
            if (args.Length > 1) le.ElemIndex = args[1];
            if (args.Length > 2) le.ElemIndex2nd = args[2];
            return le;
        }

        private static List<string> Code(LadderDiagramCtrl ladder)
        {
            List<string> code = new List<string>();
            foreach (LadderElement[,] rung in ladder.CreateRungs())
                foreach (PlcCommand command in ladder.Tint(rung))
                    code.Add(command.Mnemonic);
            return code;
        }

        private static void AssertCompiles(PCForm form, LadderDiagramCtrl ladder)
        {
            string error = null;
            ladder.CompileError += e => error = e;
            Assert.True(ladder.Compile(form.PlcFileName, new ErrorBox()), error);
        }
    }
}
