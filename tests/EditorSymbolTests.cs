using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelbeDor;
using MelbeDor.Elements;
using PlcSymb;
using QuareLin;
using TelmeDor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Symbols menu and the symbol list's context menu of the PC editor (add, add similar, new
    /// based on this, edit, delete, check, sort, find all references, copy and paste), and Run >
    /// Compile (F7) with the code view.
    /// </summary>
    public class EditorSymbolTests
    {
        [Fact]
        public void Add_AddSimilar_NewBasedOnThis_EmptyOrDuplicateNameRefused()
        {
            PCForm form = Ui.NewEditor();
            SymbolicListView view = form.PlcProgram.SymbolicView;
            Add(form, () => form.AddSymbolicNameBut_SubCommand(""), "Door", "0100.05", "Door closed");
            Add(form, () => form.AddSymbolicNameBut_SubCommand(""), "Speed", "0200", "Spindle speed");

            // An empty name and a name already in the table keep the dialog open with error 47.
            List<string> boxes = null;
            Ui.AnswerForm<AddSymbolForm>(() => form.AddSymbolicNameBut_SubCommand(""), add =>
            {
                Ui.Find<TextBox>(add, "PhysAddrBox").Text = "0100.06";
                boxes = Ui.AnswerBoxes(() => Ui.Click(add, "OKBut"));
                Ui.Find<TextBox>(add, "OriginalTextBox").Text = "Door";
                boxes.AddRange(Ui.AnswerBoxes(() => Ui.Click(add, "OKBut")));
                Ui.Click(add, "CancelBut");
            });
            Assert.Equal(2, boxes.Count(t => t.Contains(Text("Err47"))));
            Assert.Equal(2, view.PlcSymbTable.Count);

            // Add similar: the dialog comes filled from the selected symbol; only the name changes.
            Select(view, "Door");
            Add(form, form.AddSameSymbolicNameBut_SubCommand, "BackDoor", null, null);
            Assert.Equal("0100.05", view.GetSymb("BackDoor").AddStr);
            Assert.Equal("Door closed", view.GetSymb("BackDoor").Comment);

            // New based on this: the selected symbol is the base, the new one adds an offset.
            Select(view, "Speed");
            Ui.AnswerForm<AddSymbolForm>(form.AddRefSymbolicNameBut_SubCommand, add =>
            {
                Assert.Equal("Speed", Ui.Find<TextBox>(add, "BaseBox").Text);
                Ui.Find<TextBox>(add, "OriginalTextBox").Text = "FeedRate";
                Ui.Find<TextBox>(add, "OffsetBox").Text = "2";
                Ui.Click(add, "OKBut");
            });
            Assert.Equal("0202", view.GetSymb("FeedRate").AddStr);
            Assert.Equal("Speed", view.GetSymb("FeedRate").BaseName);
            Assert.Equal(new[] { "BackDoor", "Door", "FeedRate", "Speed" }, Names(view));
            Ui.CloseEditor(form);
        }

        [Fact]
        public void Edit_RenamesInBothLadders_FindAllReferences_DeleteOnlyUnused_Check_Sort()
        {
            PCForm form = Ui.NewEditor();
            SymbolicListView view = form.PlcProgram.SymbolicView;
            view.Items.Add("Door", "0100.05", "Door closed", "", "", "");
            view.Items.Add("Lamp", "0200.01", "Door lamp", "", "", "");
            view.Items.Add("Alarm", "0300.00", "Alarm lamp", "", "", "");
            LadderDiagramCtrl main = form.PlcProgram.LadderControls[0];
            LadderDiagramCtrl interrupt = form.PlcProgram.LadderControls[1];
            Place(main, "Opened", 1, 0, "Door");
            Place(main, "Out", 2, 0, "Lamp");
            Place(main, "Closed", 1, 1, "Door");
            Place(interrupt, "Opened", 1, 0, "Door");

            // Edit: the new name replaces the old one in every element of both ladders.
            Select(view, "Door");
            Ui.AnswerForm<AddSymbolForm>(form.EditSymbolicNameButton_Command, edit =>
            {
                Ui.Find<TextBox>(edit, "OriginalTextBox").Text = "FrontDoor";
                Ui.Click(edit, "OKBut");
            });
            Assert.Null(view.GetSymb("Door"));
            Assert.Equal("0100.05", view.GetSymb("FrontDoor").AddStr);
            Assert.Equal(new[] { "FrontDoor", "FrontDoor", "FrontDoor" },
                new[] { main.Elements[1, 0], main.Elements[1, 1], interrupt.Elements[1, 0] }.Select(e => e.ElemName));

            // Find all references lists the active ladder's two uses.
            Select(view, "FrontDoor");
            form.FindAllRefButton_Command();
            ListView refs = Ui.Find<ListView>(form, "CrossReferenceList");
            Assert.Equal(new[] { "0 Opened", "1 Closed" }, refs.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));

            // Delete: a used symbol stays with error 14, an unused one goes.
            Select(view, "Lamp");
            List<string> boxes = Ui.AnswerBoxes(() => form.DelItemBut_Command("Delete"), Yes());
            Assert.Contains(boxes, t => t.Contains(Text("Err14")) && t.Contains("Lamp"));
            Select(view, "Alarm");
            Ui.AnswerBoxes(() => form.DelItemBut_Command("Delete"), Yes());
            Assert.Equal(new[] { "FrontDoor", "Lamp" }, Names(view));

            // Check finds two symbols on one address; sort by physical address puts it first.
            view.Items.Add("Spare", "0100.05", "", "", "", "");
            Assert.Contains(Ui.AnswerBoxes(form.CheckSymBut_Command), t => t.Contains("Wrong entries") && t.Contains("0100.05"));
            form.SortByPhysical_Command();
            Assert.Equal(new[] { "FrontDoor", "Spare", "Lamp" }, Names(view));
            form.SortBySymbol_Command();
            Assert.Equal(new[] { "FrontDoor", "Lamp", "Spare" }, Names(view));
            Ui.CloseEditor(form);
        }

        [Fact]
        public void Edit_ABaseSymbolWhoseDependentWasDeleted()
        {
            PCForm form = Ui.NewEditor();
            SymbolicListView view = form.PlcProgram.SymbolicView;
            Add(form, () => form.AddSymbolicNameBut_SubCommand(""), "Speed", "0200", "Spindle speed");
            Select(view, "Speed");
            Ui.AnswerForm<AddSymbolForm>(form.AddRefSymbolicNameBut_SubCommand, add =>
            {
                Ui.Find<TextBox>(add, "OriginalTextBox").Text = "FeedRate";
                Ui.Find<TextBox>(add, "OffsetBox").Text = "2";
                Ui.Click(add, "OKBut");
            });
            Select(view, "FeedRate");
            Ui.AnswerBoxes(() => form.DelItemBut_Command("Delete"), Yes());
            Assert.Equal(new[] { "Speed" }, Names(view));

            // The base's comment is edited after its dependent has gone.
            Select(view, "Speed");
            Ui.AnswerForm<AddSymbolForm>(form.EditSymbolicNameButton_Command, edit =>
            {
                Ui.Find<TextBox>(edit, "RemarkBox").Text = "Main spindle speed";
                Ui.Click(edit, "OKBut");
            });
            Assert.Equal("Main spindle speed", view.GetSymb("Speed").Comment);
            Assert.Equal("0200", view.GetSymb("Speed").AddStr);
            Ui.CloseEditor(form);
        }

        [Fact]
        public void CopySymbols_PasteIntoAnotherProgram_AsTextThroughTheClipboard()
        {
            PCForm source = Ui.NewEditor();
            SymbolicListView from = source.PlcProgram.SymbolicView;
            from.Items.Add("Door", "0100.05", "Door closed", "", "", "");
            from.Items.Add("Speed", "0200", "Spindle speed", "", "", "");
            from.Items.Add("SpeedMax", "", "Top speed", "Speed", "2", "");
            foreach (ListViewItem item in ((ListView)from).Items.Cast<ListViewItem>())
                item.Selected = true;
            source.miSymbolsCopy_Command();
            Assert.Equal("Door\t0100.05\tDoor closed\tNormal\r\n", Clipboard.GetText().Split(new[] { '\n' }, 2)[0] + "\n");
            // One editor at a time, as in the program: closing it releases the ladder's shared brushes.
            Ui.CloseEditor(source);

            PCForm target = Ui.NewEditor();
            target.miSymbolsPaste_Command();
            SymbolicListView to = target.PlcProgram.SymbolicView;
            Assert.Equal(new[] { "Door", "Speed", "SpeedMax" }, Names(to));
            Assert.Equal("0202", to.GetSymb("SpeedMax").AddStr);
            Assert.Equal("Speed", to.GetSymb("SpeedMax").BaseName);
            Assert.Equal("Spindle speed", to.GetSymb("Speed").Comment);
            Ui.CloseEditor(target);
        }

        [Fact]
        public void CompileMenuAndF7_CodeViewListsTheCode_ALadderErrorIsReportedInTheErrorBox()
        {
            PCForm form = Ui.NewEditor();
            LadderDiagramCtrl main = form.PlcProgram.LadderControls[0];
            Place(main, "Opened", 1, 0, "0100.00");
            Place(main, "Out", 2, 0, "0200.00");
            Place(main, "Right", 0, 1, null);
            Place(main, "Opened", 1, 1, "0100.01");
            Place(main, "Out", 2, 1, "0200.01");
            // An empty ladder is a loose end at line 0 (its rail has nothing on the right).
            LadderDiagramCtrl interrupt = form.PlcProgram.LadderControls[1];
            Place(interrupt, "Opened", 1, 0, "0100.03");
            Place(interrupt, "Out", 2, 0, "0200.03");

            // Run > Code box, then Run > Compile: the code view lists each ladder's commands.
            Ui.Call(form, "miCodeBox_Command");
            string box = Compile(() => Ui.Call(form, "miComp_Click", null, EventArgs.Empty));
            Assert.True(box.Contains(Text("State_NoError")), box);
            CodeDialog code = Application.OpenForms.OfType<CodeDialog>().Single(c => c.Text == main.Text);
            Assert.Equal("[Ln: 0]  LD 0100.00\r\n[Ln: 0]  OUT 0200.00\r\n[Ln: 1]  LD 0100.01\r\n[Ln: 1]  OUT 0200.01\r\n", code.Code);
            foreach (CodeDialog c in Application.OpenForms.OfType<CodeDialog>().ToList())
                c.Close();

            // Line 2 has a contact and no output: F7 reports the loose end with its line, and shows no code.
            Place(main, "Right", 0, 2, null);
            Place(main, "Opened", 1, 2, "0100.02");
            box = Compile(() => Ui.Call(form, "OnKeyDown", new KeyEventArgs(Keys.F7)));
            Assert.Contains(Text("Err_Compile_LoosedEnds") + " " + Text("Err_line") + " [2]", box);
            Assert.DoesNotContain(Text("State_NoError"), box);
            Assert.Empty(Application.OpenForms.OfType<CodeDialog>());
            Ui.CloseEditor(form);
        }

        /// <summary>Runs the command, fills the AddSymbolForm it opens (null keeps a field) and presses OK.</summary>
        static void Add(PCForm form, Action command, string name, string address, string comment)
        {
            Ui.AnswerForm<AddSymbolForm>(command, add =>
            {
                Ui.Find<TextBox>(add, "OriginalTextBox").Text = name;
                if (address != null) Ui.Find<TextBox>(add, "PhysAddrBox").Text = address;
                if (comment != null) Ui.Find<TextBox>(add, "RemarkBox").Text = comment;
                Ui.Click(add, "OKBut");
            });
        }

        static void Select(SymbolicListView view, string name)
        {
            foreach (ListViewItem item in ((ListView)view).Items.Cast<ListViewItem>())
                item.Selected = item.Text == name;
        }

        static string[] Names(SymbolicListView view)
        {
            return ((ListView)view).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>The caption of the message box's Yes button.</summary>
        static string Yes()
        {
            return Ui.Resource(typeof(VELRETORMessageForm), "TelmeDor.ResourceMessageBox", "miYes");
        }

        /// <summary>An editor text (PLC_Language).</summary>
        static string Text(string key)
        {
            return Ui.Resource(typeof(PlcForm), "MelbeDor.PLC_Language", key);
        }

        /// <summary>A ladder element created by its type name, as a loaded .plc makes it.</summary>
        static void Place(LadderDiagramCtrl ladder, string type, int x, int y, string name)
        {
            Ui.Place(ladder, typeof(PlcForm).Assembly.GetType("MelbeDor.Elements." + type), x, y, name);
        }

        /// <summary>
        /// Runs the compile command; when its ErrorBox waits modally with OK enabled (seen on two
        /// ticks, so the modal loop has started), reads the box's text and presses OK.
        /// </summary>
        static string Compile(Action act)
        {
            string text = null;
            ErrorBox seen = null;
            Ui.WhileTicking(act, timer =>
            {
                ErrorBox box = Application.OpenForms.OfType<ErrorBox>().FirstOrDefault(f => f.Visible && f.Modal && f.ButtonOK.Enabled);
                if (box != null && box == seen)
                {
                    text = box.textBox1.Text;
                    box.ButtonOK.PerformClick();
                }
                seen = box;
            });
            return text;
        }
    }
}
