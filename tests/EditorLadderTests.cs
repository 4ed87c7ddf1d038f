using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelbeDor;
using MelbeDor.Elements;
using MelbeDor.Icons;
using QuareLin;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editing the ladder in the PC editor as the palette, the mouse, the element dialogs and the
    /// keys (PlcForm.DiagramKeys) drive it.
    /// </summary>
    public class EditorLadderTests
    {
        [Fact]
        public void Palette_ElementDialogs_InvertAndSetReset_UndoRedo()
        {
            PCPlcForm main = NewEditor();
            PlcForm form = (PlcForm)Ui.Field(main, "pcForm1");
            LadderDiagramCtrl ladder = form.ActiveLadder;
            form.PlcProgram.SymbolicView.AddItems("Door", "0100.05", "Door closed", "", "", "");

            try
            {
                // Line group popup -> contact; outputs group popup -> set coil.
                Pick(Ui.Find<GroupIcon>(form, "lineGroup"), typeof(Closed));
                ClickCell(ladder, 1, 0);
                Pick(Ui.Find<GroupIcon>(form, "outsGroup"), typeof(Set));
                ClickCell(ladder, 2, 0);
                // A second click on a taken cell places nothing.
                ClickCell(ladder, 2, 0);
                Assert.Equal("Closed Set", Row(ladder, 0));

                // The contact's dialog: the symbol picked from the catalog, after editing its comment there.
                ladder.Elements[1, 0].OnDoubleClick();
                ElementPopUp popup = Application.OpenForms.OfType<ElementPopUp>().Single();
                Ui.AnswerForm<PickForm>(() => Ui.Click(popup, "PickSym"), pick =>
                {
                    ListView list = Ui.Find<ListView>(pick, "SymView");
                    list.Items.Cast<ListViewItem>().Single(i => i.Text == "Door").Selected = true;
                    Ui.AnswerForm<AddSymbolForm>(() => Ui.Click(pick, "EditButton"), add =>
                    {
                        Ui.Find<TelmeDor.NumericTextBox>(add, "RemarkBox").Text = "Front door";
                        Ui.Click(add, "OKBut");
                    });
                    Ui.Click(pick, "OKButton");
                });
                Ui.Click(popup, "OKButton");
                Assert.Equal("Door", ladder.Elements[1, 0].ElemName);
                Assert.Equal("Front door", form.PlcProgram.SymbolicView.PlcSymbTable.GetSymb("Door").Comment);

                // The coil's dialog with a typed address.
                ladder.Elements[2, 0].OnDoubleClick();
                popup = Application.OpenForms.OfType<ElementPopUp>().Single();
                popup.NameBox.Text = "0200.00";
                Ui.Click(popup, "OKButton");
                Assert.Equal("0200.00", ladder.Elements[2, 0].ElemName);

                // Edit > Invert condition on the contact, context menu Set <-> Reset on the coil.
                ladder.YellowFocused = ladder.Elements[1, 0];
                form.miInvertCondition_Command();
                ladder.YellowFocused = ladder.Elements[2, 0];
                form.SetResetConv_Command();
                Assert.Equal("Opened Reset", Row(ladder, 0));
                Assert.Equal("Door", ladder.Elements[1, 0].ElemName);
                Assert.Equal("0200.00", ladder.Elements[2, 0].ElemName);

                // Ctrl+Z twice, Ctrl+Y once.
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal("Opened Set", Row(ladder, 0));
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal("Closed Set", Row(ladder, 0));
                Assert.Equal("Door", ladder.Elements[1, 0].ElemName);
                Key(form, Keys.Control | Keys.Y);
                Assert.Equal("Opened Set", Row(ladder, 0));
            }
            finally
            {
                Close(main);
            }
        }

        /// <summary>
        /// Opens the group's popup and clicks the icon of element type elem in it.
        /// </summary>
        static void Pick(GroupIcon group, Type elem)
        {
            group.ShowSelection();
            Call(group.isf.Controls.OfType<ToolBarIcon>().Single(i => i.Elem == elem), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// The editor as Main shows it, writing no registry.
        /// </summary>
        static PCPlcForm NewEditor()
        {
            winOpen = TelmeDor.Config.EnableWinOpen;
            PCPlcForm main = new PCPlcForm(new[] { "/noreg" });
            main.Show();
            Application.DoEvents();
            return main;
        }

        static bool winOpen;

        static void Close(PCPlcForm main)
        {
            main.Dispose();
            TelmeDor.Config.EnableWinOpen = winOpen;
        }

        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>
        /// A left click on cell (x, y) of the ladder (scrolled by whole cells; column 0 holds the
        /// rail and is scrolled off) as its OnMouseDown gets it.
        /// </summary>
        static void ClickCell(LadderDiagramCtrl ladder, int x, int y)
        {
            int s = ladder.bmpSize;
            x -= ladder.AutoScrollPosition.X;
            y -= ladder.AutoScrollPosition.Y;
            Call(ladder, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x * s + s / 2, y * s + s / 2, 0));
        }

        static void Key(PlcForm form, Keys keys)
        {
            Assert.True(form.DiagramKeys(new KeyEventArgs(keys)));
        }

        /// <summary>
        /// The element types of row y from column 1 on, empty cells left out.
        /// </summary>
        static string Row(LadderDiagramCtrl ladder, int y)
        {
            return string.Join(" ", Enumerable.Range(1, ladder.Elements.GetUpperBound(0))
                .Select(x => ladder.Elements[x, y]).Where(e => e != null && !(e is EmptyElement)).Select(e => e.GetType().Name));
        }
    }
}
