using System;
using System.Drawing;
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
            try
            {
                form.PlcProgram.SymbolicView.AddItems("Door", "0100.05", "Door closed", "", "", "");
                // Line group popup -> contact; outputs group popup -> set coil.
                Pick(Ui.Find<GroupIcon>(form, "lineGroup"), typeof(Closed));
                ClickCell(ladder, 1, 0);
                Pick(Ui.Find<GroupIcon>(form, "outsGroup"), typeof(Set));
                ClickCell(ladder, 2, 0);
                // A second click on a taken cell places nothing.
                ClickCell(ladder, 2, 0);
                Assert.Equal("Closed:0000.00 Set:0000.00", Row(ladder, 0));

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
                Assert.Equal("Opened:Door Reset:0200.00", Row(ladder, 0));

                // Ctrl+Z twice, Ctrl+Y once.
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal("Opened:Door Set:0200.00", Row(ladder, 0));
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal("Closed:Door Set:0200.00", Row(ladder, 0));
                Key(form, Keys.Control | Keys.Y);
                Assert.Equal("Opened:Door Set:0200.00", Row(ladder, 0));

                // A new edit after an undo drops what was left to redo.
                ladder.YellowFocused = ladder.Elements[1, 0];
                form.miInvertCondition_Command();
                Key(form, Keys.Control | Keys.Y);
                Assert.Equal("Closed:Door Set:0200.00", Row(ladder, 0));

                // A compare block's dialog is modal; editing is on again once it is closed.
                Pick(Ui.Find<GroupIcon>(form, "adbGroup"), typeof(Cmpx));
                ClickCell(ladder, 1, 2);
                Ui.AnswerForm<ElementPopUp>(() => ladder.Elements[1, 2].OnDoubleClick(), p => Ui.Click(p, "CancelBut"));
                Assert.False(form.EditDisabled);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void CutCopyPasteDelete_LinesAndColumns_ThroughTheKeys()
        {
            PCPlcForm main = NewEditor();
            PlcForm form = (PlcForm)Ui.Field(main, "pcForm1");
            LadderDiagramCtrl ladder = form.ActiveLadder;
            const string rung0 = "Opened:0100.00 Out:0200.00", rung1 = "Closed:0100.01 Out:0200.01";
            try
            {
                Ui.Place(ladder, typeof(Opened), 1, 0, "0100.00");
                Ui.Place(ladder, typeof(Out), 2, 0, "0200.00");
                Ui.Place(ladder, typeof(Right), 0, 1, null);
                Ui.Place(ladder, typeof(Closed), 1, 1, "0100.01");
                Ui.Place(ladder, typeof(Out), 2, 1, "0200.01");

                // Selection mode: Ctrl+C rung 0, click row 3, Ctrl+V (through the system clipboard).
                Ui.Call(Ui.Find<SelectionModeIcon>(form, "selectionModeIcon1"), "OnClick", EventArgs.Empty);
                Drag(ladder, 1, 0, 2, 0);
                Key(form, Keys.Control | Keys.C);
                ClickCell(ladder, 1, 3);
                Key(form, Keys.Control | Keys.V);
                Assert.Equal(rung0, Row(ladder, 3));

                // Ctrl+X rung 1 and Ctrl+Z; Del its contact and Ctrl+Z.
                Drag(ladder, 1, 1, 2, 1);
                Key(form, Keys.Control | Keys.X);
                Assert.Equal("", Row(ladder, 1));
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal(rung1, Row(ladder, 1));
                ClickCell(ladder, 1, 1);
                Key(form, Keys.Delete);
                Assert.Equal("Out:0200.01", Row(ladder, 1));
                Key(form, Keys.Control | Keys.Z);

                // Enter inserts a line above rung 1, Shift+Enter deletes it.
                Key(form, Keys.Enter);
                Assert.Equal(new[] { "", rung1 }, new[] { Row(ladder, 1), Row(ladder, 2) });
                Key(form, Keys.Shift | Keys.Enter);
                Assert.Equal(rung1, Row(ladder, 1));

                // Ctrl+Shift+V: a new line at row 1 holding the cut rung.
                ClickCell(ladder, 1, 1);
                Key(form, Keys.Control | Keys.Shift | Keys.V);
                Assert.Equal(new[] { rung0, rung1, rung1, "", rung0 }, Enumerable.Range(0, 5).Select(y => Row(ladder, y)));

                // Insert: rung 0 two columns to the right (the view scrolled back to row 0 first).
                ladder.AutoScrollPosition = new Point(1, 0);
                Drag(ladder, 1, 0, 2, 0);
                Ui.AnswerForm<Question>(() => Key(form, Keys.Insert), q => { q.NudLnNr.Text = "2"; Ui.Click(q, "MyOKButton"); });
                Assert.Null(ladder.Elements[1, 0]);
                Assert.IsType<Opened>(ladder.Elements[3, 0]);
                Assert.IsType<Out>(ladder.Elements[4, 0]);

                // Shift+Del: the lines of the selection go; Ctrl+Z brings them back.
                Drag(ladder, 1, 1, 1, 2);
                Key(form, Keys.Shift | Keys.Delete);
                Assert.Equal(new[] { "", rung0 }, new[] { Row(ladder, 1), Row(ladder, 2) });
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal(new[] { rung1, rung1 }, new[] { Row(ladder, 1), Row(ladder, 2) });
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void InsertTwoLines_ThenUndoBoth_TheFirstUndoLeavesAnEmptyLine()
        {
            PCPlcForm main = NewEditor();
            PlcForm form = (PlcForm)Ui.Field(main, "pcForm1");
            LadderDiagramCtrl ladder = form.ActiveLadder;
            const string rung0 = "Opened:0100.00 Out:0200.00";
            try
            {
                Ui.Place(ladder, typeof(Opened), 1, 0, "0100.00");
                Ui.Place(ladder, typeof(Out), 2, 0, "0200.00");

                // Enter twice above the rung: the second line goes in on the first, empty one.
                ClickCell(ladder, 1, 0);
                Key(form, Keys.Enter);
                Key(form, Keys.Enter);
                Assert.Equal(rung0, Row(ladder, 2));
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal(new[] { "", rung0 }, new[] { Row(ladder, 0), Row(ladder, 1) });
                Key(form, Keys.Control | Keys.Z);
                Assert.Equal(rung0, Row(ladder, 0));
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void Navigate_SelectGoBackForwardCrossReferenceReviewScale()
        {
            PCPlcForm main = NewEditor();
            PlcForm form = (PlcForm)Ui.Field(main, "pcForm1");
            LadderDiagramCtrl ladder = form.ActiveLadder;
            try
            {
                // Rungs on rows 5 and 40; a section on row 40.
                foreach (int y in new[] { 5, 40 })
                {
                    Ui.Place(ladder, typeof(Right), 0, y, null);
                    Ui.Place(ladder, typeof(Opened), 1, y, "0100.05");
                }
                Ui.Place(ladder, typeof(Out), 2, 5, "0200.00");
                Ui.Place(ladder, typeof(Section), 2, 40, "#1");

                // Edit > Select: column 0 counts as 1; a field that is no number leaves the selection.
                string[] before = ladder.SelectedItems.Select(e => e.GetType().Name).ToArray();
                Ui.Call(form, "itemSelect_Command");
                SelectDialog select = Application.OpenForms.OfType<SelectDialog>().Single();
                string[] boxes = { "SelectX1box", "SelectY1box", "SelectX2Box", "SelectY2Box" };
                string[][] inputs = { new[] { "x", "5", "2", "5" }, new[] { "0", "5", "2", "5" } };
                foreach (string[] input in inputs)
                {
                    for (int i = 0; i < 4; i++)
                        Ui.Find<TextBox>(select, boxes[i]).Text = input[i];
                    Ui.Click(select, "SelectButton");
                    Assert.Equal(input[0] == "x" ? before : new[] { "Opened", "Out" }, ladder.SelectedItems.Select(e => e.GetType().Name));
                }
                Ui.Click(select, "ButC");

                // Ctrl+G: line 40, then line 5; End goes to the last used line.
                foreach (string line in new[] { "40", "5", null })
                    Ui.AnswerForm<GoDialog>(() => Key(form, Keys.Control | Keys.G), go =>
                    {
                        Ui.Find<TextBox>(go, "lineBox").Text = line ?? "";
                        Ui.Click(go, line == null ? "bEnd" : "bOk");
                    });
                Assert.Equal(40, ladder.AutoScrollPosition.Y);

                // Back twice, Forward once.
                Ui.Call(form, "itNavBck_Command");
                Assert.Equal(5, ladder.AutoScrollPosition.Y);
                Ui.Call(form, "itNavBck_Command");
                Assert.Equal(40, ladder.AutoScrollPosition.Y);
                Ui.Call(form, "itNavFor_Command");
                Assert.Equal(5, ladder.AutoScrollPosition.Y);

                // Cross reference of 0100.05: a click on the row 40 entry goes there (the lists select
                // only once they have a window).
                ladder.FindRef("0100.05");
                ListView xref = Ui.Find<ListView>(form, "CrossReferenceList");
                Assert.Equal(new[] { "5", "40" }, xref.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.NotEqual(IntPtr.Zero, xref.Handle);
                xref.Items[1].Selected = true;
                Ui.Call(form, "CrossReferenceList_ItemActivate", xref, EventArgs.Empty);
                Assert.Equal(40, ladder.AutoScrollPosition.Y);

                // Review tab: the section's node goes to its line.
                TabControl tabs = Ui.Find<TabControl>(form, "tabControl2");
                TreeView review = Ui.Find<TreeView>(form, "reviewBox");
                Assert.NotEqual(IntPtr.Zero, tabs.Handle);
                Assert.NotEqual(IntPtr.Zero, review.Handle);
                tabs.SelectedIndex = 1;
                TreeNode section = review.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "SEC").Nodes[0];
                Assert.Equal(40, section.Tag);
                ladder.AutoScrollPosition = new Point(1, 0);
                review.SelectedNode = section;
                Assert.Equal(40, ladder.AutoScrollPosition.Y);

                // The scale box: 50% draws cells of 37 pixels.
                ComboBox scale = (ComboBox)Ui.Field(form, "comboBox1");
                scale.SelectedIndex = 4;
                Assert.Equal(37, ladder.bmpSize);
            }
            finally
            {
                Close(main);
            }
        }

        [Fact]
        public void FindAndReplace_OneAndAll_EmptyFindTextFindsNothing()
        {
            PCPlcForm main = NewEditor();
            PlcForm form = (PlcForm)Ui.Field(main, "pcForm1");
            LadderDiagramCtrl ladder = form.ActiveLadder;
            FindAndReplaceForm find = null;
            try
            {
                for (int y = 0; y < 3; y++)
                {
                    Ui.Place(ladder, typeof(Right), 0, y, null);
                    Ui.Place(ladder, typeof(Opened), 1, y, "0100.05");
                    Ui.Place(ladder, typeof(Out), 2, y, "0200.0" + y);
                }

                // Ctrl+F opens the dialog; Find Fwd goes to the first and then the second 0100.05.
                Key(form, Keys.Control | Keys.F);
                find = Application.OpenForms.OfType<FindAndReplaceForm>().Single();
                ComboBox what = (ComboBox)Ui.Field(find, "FindWhatBox");
                TextBox with = Ui.Find<TextBox>(find, "ReplaceWithBox");
                what.Text = "0100.05";
                Ui.Click(find, "FindButton");
                Assert.Equal(new Point(1, 0), ladder.YellowFocused.myIndex);
                Ui.Click(find, "FindButton");
                Assert.Equal(new Point(1, 1), ladder.YellowFocused.myIndex);

                // Replace: only the found element; Replace all: every other one.
                with.Text = "0100.06";
                Ui.Click(find, "ReplceButton");
                Assert.Equal(new[] { "0100.05", "0100.06", "0100.05" }, Enumerable.Range(0, 3).Select(y => ladder.Elements[1, y].ElemName));
                what.Text = "0100.05";
                with.Text = "0100.07";
                Ui.Click(find, "ReplaceAllButton");
                Assert.Equal(new[] { "0100.07", "0100.06", "0100.07" }, Enumerable.Range(0, 3).Select(y => ladder.Elements[1, y].ElemName));

                // An empty find text (word parts) matches nothing: the not-found box, and the focus
                // and Replace all change nothing.
                Ui.Find<CheckBox>(find, "MatchWholeBox").Checked = false;
                what.Text = "";
                Point focus = ladder.YellowFocused.myIndex;
                Assert.Single(Ui.AnswerBoxes(() => Ui.Click(find, "FindButton")), t => t.Contains("Character not valid"));
                Assert.Equal(focus, ladder.YellowFocused.myIndex);
                Ui.Click(find, "ReplaceAllButton");
                Assert.Equal(new[] { "0100.07", "0100.06", "0100.07" }, Enumerable.Range(0, 3).Select(y => ladder.Elements[1, y].ElemName));
            }
            finally
            {
                if (find != null)
                    find.Close();
                Close(main);
            }
        }

        /// <summary>
        /// Opens the group's popup and clicks the icon of element type elem in it.
        /// </summary>
        static void Pick(GroupIcon group, Type elem)
        {
            group.ShowSelection();
            Ui.Call(group.isf.Controls.OfType<ToolBarIcon>().Single(i => i.Elem == elem), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// The editor window as Main builds it, writing no registry. It stays hidden: a shown
        /// ladder repaints after Dispose has dropped the elements' shared brushes.
        /// </summary>
        static PCPlcForm NewEditor()
        {
            winOpen = TelmeDor.Config.EnableWinOpen;
            return new PCPlcForm(new[] { "/noreg" });
        }

        static bool winOpen;

        static void Close(PCPlcForm main)
        {
            main.Dispose();
            TelmeDor.Config.EnableWinOpen = winOpen;
        }

        /// <summary>
        /// A left click on cell (x, y) of the ladder, as its client area gets it.
        /// </summary>
        static void ClickCell(LadderDiagramCtrl ladder, int x, int y)
        {
            Drag(ladder, x, y, x, y);
        }

        /// <summary>
        /// Press on cell (x1, y1), move to and release on (x2, y2), as the ladder's client area gets
        /// them (the view is scrolled by whole cells; column 0 holds the rail and is scrolled off).
        /// </summary>
        static void Drag(LadderDiagramCtrl ladder, int x1, int y1, int x2, int y2)
        {
            Func<int, int, MouseEventArgs> at = (x, y) => new MouseEventArgs(MouseButtons.Left, 1,
                (x - ladder.AutoScrollPosition.X) * ladder.bmpSize + ladder.bmpSize / 2, (y - ladder.AutoScrollPosition.Y) * ladder.bmpSize + ladder.bmpSize / 2, 0);
            Ui.Call(ladder.ClientArea, "OnMouseDown", at(x1, y1));
            Ui.Call(ladder.ClientArea, "OnMouseMove", at(x2, y2));
            Ui.Call(ladder.ClientArea, "OnMouseUp", at(x2, y2));
            Ui.Call(ladder.ClientArea, "OnClick", EventArgs.Empty);
        }

        static void Key(PlcForm form, Keys keys)
        {
            Assert.True(form.DiagramKeys(new KeyEventArgs(keys)));
        }

        /// <summary>
        /// Type:name of each element of row y from column 1 on, empty cells left out.
        /// </summary>
        static string Row(LadderDiagramCtrl ladder, int y)
        {
            return string.Join(" ", Enumerable.Range(1, ladder.Elements.GetUpperBound(0))
                .Select(x => ladder.Elements[x, y]).Where(e => e != null && !(e is EmptyElement)).Select(e => e.GetType().Name + (e.ElemName != null && e.ElemName != "" ? ":" + e.ElemName : "")));
        }
    }
}
