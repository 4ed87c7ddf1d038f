/*
 * Edits a table of M codes. Each code has a number, a group from 0 to 16 and one text per language
 * in the language combo box, and all codes sit in a sorted list keyed by number. Only a window of
 * rows is built as controls: the scroll bar value picks which list entries fill them, and an extra
 * input row at the bottom adds new codes. Layout waits until the first paint; after that, resize
 * events recompute the row count and positions, and the stored ControlSize decides whether a
 * relayout runs, so several methods nudge it to force one. Data comes in through Open, Import and
 * the add row, and goes out through Save, Compile and Export. Row edits write straight back into
 * the sorted list, and flags stop the refilling of rows during scrolling from counting as a user
 * edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Resources;

using TelmeDor;
using CalraDor;
using AlnoTo;

namespace RaldeRex
{
    public class MCodesView : PlcAddins
    {
        #region MCodesView Private declarations

        /// <summary>
        /// One M code. Text holds one string per language, in the same order as the combo box
        /// items, so an index into comboBox1.Items is also an index into Text.
        /// </summary>
        private struct MCodeStruct
        {
            public Int32 Number;
            public Int32 Group;
            public string[] Text;
        }

        /// <summary>
        /// The controls of one visible table row. The row's list entry is not stored here; handlers
        /// read it back from the "M&lt;number&gt;" label text.
        /// </summary>
        private struct Row
        {
            public VELRETORLabel McdNumber;
            public NumericUpDown GroupBox;
            public NumericTextBox Text;
            public VELRETORButton SetButton;
        }

        /// <summary>
        /// Index of "en-US" in the combo box, or -1 if that culture is absent. Empty texts fall
        /// back to the text at this index.
        /// </summary>
        private int indexDefUS = -1;
        /// <summary>
        /// Width in pixels of the vertical scroll bar along the right edge.
        /// </summary>
        private readonly int scrollsize = 18;
        /// <summary>
        /// True while vScroll_ValueChanged refills the rows, so the row change handlers ignore the
        /// programmatic updates.
        /// </summary>
        private bool Scrolling = false;
        private PlcMessageView.ClassCallback CallBack;
        /// <summary>
        /// Cleared together with Scrolling during a refill; the row handlers only write back when
        /// it is true.
        /// </summary>
        private bool ReFreshAll = true;
        /// <summary>
        /// Culture name of the language last selected in the combo box, as recorded by
        /// CopyToOriginalList.
        /// </summary>
        private string SelectedLanguage = "";

        /// <summary>
        /// Every M code, keyed by its number, so enumeration order is ascending by number and
        /// matches the row order on screen.
        /// </summary>
        private SortedList<int, MCodeStruct> AllMCodeList = new SortedList<int, MCodeStruct>();

        /// <summary>
        /// The input row shown below the last visible row, used to type a new number, group and
        /// text before pressing Add.
        /// </summary>
        private struct ExtraLineStruct
        {
            public NumericTextBox McdNumber;
            public NumericUpDown GroupBox;
            public NumericTextBox Text;
            public VELRETORButton SetButton;
        }
        private VScrollBar vScroll = new VScrollBar();
        private ExtraLineStruct ExtraLine;
        private VELRETORPanel MainPanel = new VELRETORPanel();
        private VELRETORButton CHNumber = new VELRETORButton();
        private VELRETORColumnHeader CHGroup = new VELRETORColumnHeader();
        private VELRETORColumnHeader CHText = new VELRETORColumnHeader();
        private VELRETORColumnHeader CHSetButton = new VELRETORColumnHeader();

        /// <summary>
        /// A shared enumerator that each method reassigns from GetEnumerator before walking
        /// AllMCodeList; it holds no state between calls.
        /// </summary>
        private IEnumerator<KeyValuePair<int, MCodeStruct>> EnumAllMCodeList;

        /// <summary>
        /// The visible row controls; index k shows list entry vScroll.Value + k.
        /// </summary>
        private List<Row> RowList = new List<Row>();
        /// <summary>
        /// Set on the first paint. Until then OnResize does no layout, because the header and panel
        /// controls are only added by MCodesView_Load.
        /// </summary>
        private bool AfterLoad = false;
        /// <summary>
        /// The Size at the last layout. OnResize only relays out when this differs from the current
        /// Size, so callers change it to force a relayout.
        /// </summary>
        private Size ControlSize = new Size(1, 1);
        /// <summary>
        /// The number of rows currently built, kept equal to RowList.Count by the ControlNumber
        /// setter.
        /// </summary>
        private int LastControlNumber = 0;

        private System.ComponentModel.IContainer components;
        private CalraDor.FileDialogSaveNew velretorSaveFileDialog1;
        private CalraDor.FileDialogOpenNew velretorOpenFileDialog1;
        private VELRETORButton BExport;
        private VELRETORButton BImport;
        public System.Windows.Forms.ComboBox comboBox1;
        #endregion

        public MCodesView()
			: base()
		{
			#region InitializeComponent
			// The designer-created controls must exist before the code below sets their texts and
			// styles.
			InitializeComponent();
			SuspendLayout();
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			MSG_Language.Culture = TelmeDor.Language.Culture;
			this.AllMCodeList = new SortedList<Int32, MCodeStruct>();
			//
			// Scrolls
			//
			this.AutoScroll = false;
			// The form itself does not scroll; vertical paging is done by vScroll, and the panel's
			// own scrolling only matters horizontally.
			this.MainPanel.AutoScroll = true;
			this.MainPanel.AutoScrollMargin = new Size(0, 0);

            // Every child control later copies this 12 point font, and row heights follow it, so
            // it also sets how many rows fit.
            this.Font = new System.Drawing.Font(this.Font.Name, 12, this.Font.Style);
            //
            // CHNumber
            //
            this.CHNumber.Text = MSG_Language.MSG_Number;
            //
            // CHGroup
            //
            this.CHGroup.Text = MSG_Language.MCD_Group;
            //
            // CHText
            //
            this.CHText.Text = MSG_Language.MSG_Text_I;
            //
            // CHSetButton
            //
            this.CHSetButton.Text = MSG_Language.MSG_Add + "/" + MSG_Language.MSG_Del;
            //
            // BImport
            //
            this.BImport.Text = MSG_Language.BImport;
            //
            // BExport
            //
            this.BExport.Text = MSG_Language.BExport;
            //
            // CHText
            //
            this.CHText.Resize += new EventHandler(CHAll_Resize);
            // A header size change moves every column and row, because their positions are
            // computed from the header bounds.
            this.CHNumber.Resize += new EventHandler(CHAll_Resize);
            this.CHGroup.Resize += new EventHandler(CHAll_Resize);
            this.CHSetButton.Resize += new EventHandler(CHAll_Resize);
            //
            // vScroll
            //
            this.vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);

            // If the list has no matching entry, WinForms leaves the selection unchanged;
            // MCodesView_Load tries this selection again once items are added.
            comboBox1.SelectedItem = TelmeDor.Language.Culture.ToString(); ;
			ResumeLayout();
			#endregion
		}//MCodesView

        #region MCodesView Help Methods
        /// <summary>
        /// Appends the given culture names as the language columns. Their order sets the meaning of
        /// each index in MCodeStruct.Text, so it should happen before any codes are loaded.
        /// </summary>
        public void SetLanguageListItems(string[] LanguageList)
        {
            for (int i = 0; i < LanguageList.Length; i++)
            {
                string LanguageString = LanguageList[i];
                this.comboBox1.Items.Add(LanguageString);
                // If "en-US" appears more than once, the index of the last occurrence is kept as
                // the fallback language.
                if (LanguageString == "en-US")
                    indexDefUS = comboBox1.Items.Count - 1;
            }
            // Selecting index 0 raises SelectedIndexChanged, which records it as the current
            // language.
            if (comboBox1.SelectedItem == null && comboBox1.Items.Count > 0) comboBox1.SelectedIndex = 0;
        }//SetLanguageListItems

        /// <summary>
        /// Writes one UTF-8 text file per language next to the project file. Each code becomes one
        /// "M&lt;number&gt; $&lt;group&gt; &lt;text&gt;" line, and an empty text falls back to
        /// en-US.
        /// </summary>
        public void Compile(string fileName)
        {
            // The test checks only the last three letters, then removes four characters, counting
            // the dot: "Machine.plc" becomes "Machine", and the files become "Machine.en-US.mcd"
            // and so on.
            if (fileName.Length > 4 && fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
                fileName = fileName.Remove(fileName.Length - 4, 4);

            SaveCurrentList("");

            StreamWriter sw = null;
            for (int j = 0; j < this.comboBox1.Items.Count; j++)
            {
                try
                {
                    // Checked before the writer creates the file, so the modified event can tell a
                    // new file from an overwritten one.
                    bool fileExist = new System.IO.FileInfo(fileName + "." + this.comboBox1.Items[j].ToString() + ".mcd").Exists;
                    sw = new StreamWriter(fileName + "." + this.comboBox1.Items[j].ToString() + ".mcd", false, System.Text.Encoding.UTF8, 512);
                    EnumAllMCodeList = AllMCodeList.GetEnumerator();
                    for (int i = 0; i < AllMCodeList.Count; i++)
                    {
                        if (EnumAllMCodeList.MoveNext())
                        {
                            int key = EnumAllMCodeList.Current.Key;
                            // Passing true lets an empty text for this language take the en-US
                            // text, so the compiled file has no blank descriptions where a
                            // fallback exists.
                            sw.WriteLine(GetStringFromListItem(key, j, true));
                        }
                    }
                    sw.Close();
                    VELRETOREventClass.EventFileModifiedFire(fileName + "." + this.comboBox1.Items[j].ToString() + ".mcd", fileExist);
                }
                catch (System.Exception exc)
                {
                    // A failure on one language is shown and the loop moves on to the next
                    // language.
                    VELRETORMessageBox.Show(this.Bounds, exc.Message);
                }
            }
            CopyToOriginalList("");
        }
        
        /// <summary>
        /// Loads the codes from the project stream after the base data. Version 17 holds four
        /// language blocks in a fixed order; later versions name each block's language. Versions
        /// below 17 load nothing here, so the list stays empty after Clear.
        /// </summary>
        public override void Open(BinaryReader br, int fileVersion)
        {
            Clear();
            base.Open(br, fileVersion);
            // Version 17 blocks are read in the order en-US, de-DE, hu-HU and sk-SK, each matched
            // to its combo box index.
            if (fileVersion == 17)
            {
                SaveCurrentList("");
                AllMCodeList.Clear();
                for (int k = 0; k < 4; k++)
                {
                    vScroll.Value = 0;

                    // If a block's language is not in the combo box, index stays -1. Number and
                    // group are still parsed and stored, but no text is set for that block.
                    int index = -1;
                    string LanguageString = "en-US";
                    if (k == 1)
                        LanguageString = "de-DE";
                    if (k == 2)
                        LanguageString = "hu-HU";
                    if (k == 3)
                        LanguageString = "sk-SK";

                    for (int j = 0; j < this.comboBox1.Items.Count; j++)
                    {
                        if (comboBox1.Items[j].ToString() == LanguageString)
                        {
                            index = j;
                            break;
                        }
                    }

                    // A block ends when the string "EndErrorText" is read or the stream runs out.
                    // After the stream runs out, every later block meets the end at once.
                    string S = "";
                    do
                    {
                        try
                        {
                            S = br.ReadString();
                            MCodeStruct MCodeMsg = new MCodeStruct();
                            // MessageToString copies the other languages' texts from any existing
                            // entry, so later blocks add their language without wiping the earlier
                            // ones.
                            MCodeMsg = MessageToString(S, index);
                            if (MCodeMsg.Number >= 0)
                            {
                                if (AllMCodeList.ContainsKey(MCodeMsg.Number))
                                    AllMCodeList.Remove(MCodeMsg.Number);
                                AllMCodeList.Add(MCodeMsg.Number, MCodeMsg);
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            S = "EndErrorText";
                        }
                        catch
                        {
                        }
                        if (S == "EndErrorText") break;
                    } while (true);
                    // Changing ControlSize makes OnResize treat the height as changed, which
                    // forces a full relayout.
                    ControlSize.Height += 1;
                }
                CopyToOriginalList("");
                OnResize(new EventArgs());
            }
            // Format written by Save: for each language, its culture name, then its code lines,
            // then "EndLanguageMCodesText"; after all languages, "EndAllMCodesText".
            if (fileVersion > 17)
            {
                SaveCurrentList("");
                string S = "";
                int D = -1;
                int i = 0;
                string Language = "";
                AllMCodeList.Clear();
                do
                {
                    // D < 0 means the next string read is a block's language name, not a code
                    // line.
                    D = -1;
                    vScroll.Value = 0;

                    S = "";
                    do
                    {
                        try
                        {
                            S = br.ReadString();
                            if (D < 0)
                            {
                                Language = S;
                                // Files that name the language "en-GB" are loaded into the "en-US"
                                // column.
                                if (Language == "en-GB")
                                    Language = "en-US";
                                i = -1;
                                for (int j = 0; j < this.comboBox1.Items.Count; j++)
                                {
                                    if (comboBox1.Items[j].ToString() == Language)
                                    {
                                        i = j;
                                        break;
                                    }
                                }
                                D = 0;
                            }
                            else
                            {
                                MCodeStruct MCodeMsg = new MCodeStruct();
                                // The end marker also passes through here. It has no space, so its
                                // Number stays -1 and it is dropped before the loop breaks.
                                MCodeMsg = MessageToString(S, i);
                                if (MCodeMsg.Number >= 0)
                                {
                                    if (AllMCodeList.ContainsKey(MCodeMsg.Number))
                                        AllMCodeList.Remove(MCodeMsg.Number);
                                    AllMCodeList.Add(MCodeMsg.Number, MCodeMsg);
                                }
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            // Running out of stream ends every block, and so the whole load, just
                            // as the final marker would.
                            S = "EndAllMCodesText";
                        }
                        catch
                        {
                        }
                        if (S == "EndLanguageMCodesText" || S == "EndAllMCodesText") break;
                    } while (true);
                    if (S == "EndLanguageMCodesText")
                        ControlSize.Height += 1;
                } while (S != "EndAllMCodesText");
                CopyToOriginalList("");
                OnResize(new EventArgs());
            }
        }//Open

        /// <summary>
        /// Writes every language block in the format that Open reads for versions above 17.
        /// </summary>
        public void Save(BinaryWriter bw, string fileName)
        {
            if (fileName.Length > 4 && fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
                fileName = fileName.Remove(fileName.Length - 4, 4);

            SaveCurrentList("");
            for (int j = 0; j < this.comboBox1.Items.Count; j++)
            {
                bw.Write(this.comboBox1.Items[j].ToString());
                EnumAllMCodeList = AllMCodeList.GetEnumerator();
                for (int i = 0; i < AllMCodeList.Count; i++)
                {
                    if (EnumAllMCodeList.MoveNext())
                    {
                        int key = EnumAllMCodeList.Current.Key;
                        // Codes with an empty text in this language are left out of this block.
                        // They still load from other blocks, or from none if every text is empty.
                        if (AllMCodeList[key].Text[j] != "")
                            bw.Write(GetStringFromListItem(key, j, false));
                    }
                }
                bw.Write("EndLanguageMCodesText");
            }
            bw.Write("EndAllMCodesText");
            CopyToOriginalList("");
        }//Save

        public void Compare(MCodesView s)
        {
        }
        #endregion

        #region MCodesView Events
        /// <summary>
        /// Refills the visible rows from the list for the current scroll position. It first
        /// recomputes the row count and positions, because additions or deletions may have changed
        /// them.
        /// </summary>
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            // Both flags make the row change handlers ignore the values written below, so
            // refilling does not mark the document modified or rewrite entries.
            Scrolling = true;
            ReFreshAll = false;
            SetLineNumber();
            SetControlLocation();


            EnumAllMCodeList = AllMCodeList.GetEnumerator();
            for (int i = 0; i < AllMCodeList.Count; i++)
            {
                if (EnumAllMCodeList.MoveNext())
                {
                    // Only list positions vScroll.Value to vScroll.Value + LastControlNumber - 1
                    // have a row. For example, Value 5 with 10 rows shows entries 5 to 14 in rows
                    // 0 to 9.
                    if (i >= vScroll.Value && i < vScroll.Value + LastControlNumber)
                    {
                        int key = EnumAllMCodeList.Current.Key;
                        VELRETORLabel McdNumber = RowList[i - vScroll.Value].McdNumber;
                        string Text = "M";
                        MCodeStruct mcs = AllMCodeList[key];
                        McdNumber.Text = Text + AllMCodeList[key].Number.ToString();
                        RowList[i - vScroll.Value].GroupBox.Value = AllMCodeList[key].Group;
                        // The text column shows the selected language's text, because the combo
                        // box index is also the index into Text.
                        RowList[i - vScroll.Value].Text.Text = AllMCodeList[key].Text[this.comboBox1.SelectedIndex];
                    }
                }
            }
            ReFreshAll = true;
            Scrolling = false;
        }//vScroll_ValueChanged

        /// <summary>
        /// Writes a row's edited text back into the selected language slot of that row's code.
        /// </summary>
        private void Text_TextChanged(object sender, EventArgs e)
        {
            if (!Scrolling)
                if (ReFreshAll)
                {
                    MCodeStruct MessageItem = new MCodeStruct();
                    if (MessageItem.Text == null)
                        MessageItem.Text = new string[this.comboBox1.Items.Count];
                    Modified = true;
                    {
                        // The row index comes from the control name: "MsgI_3" splits on '_' to
                        // give 3.
                        Int32 Row = Convert.ToInt32(((TextBox)sender).Name.Split('_')[1]);
                        // The code number comes from the row label with its leading "M" removed:
                        // "M42" gives 42.
                        MessageItem.Number = Convert.ToInt32((RowList[Row].McdNumber.Text.Remove(0, 1)));
                        if (AllMCodeList.ContainsKey(MessageItem.Number))
                            AllMCodeList[MessageItem.Number].Text[this.comboBox1.SelectedIndex] = RowList[Row].Text.Text;
                        else
                        {
                            MessageItem.Text[this.comboBox1.SelectedIndex] = RowList[Row].Text.Text;
                            MessageItem.Group = Convert.ToInt32(RowList[Row].GroupBox.Value);
                            if (AllMCodeList.ContainsKey(MessageItem.Number))
                                AllMCodeList.Remove(MessageItem.Number);
                            AllMCodeList.Add(MessageItem.Number, MessageItem);
                            Modified = true;
                        }
                    }
                }
        }//Text_TextChanged

        /// <summary>
        /// Changing a group needs a new struct stored under the same key, because an MCodeStruct
        /// read from the list is a copy. All language texts are carried over from the old entry.
        /// </summary>
        private void GroupBox_ValueChanged(object sender, EventArgs e)
        {
            int Row = 0;
            try
            {
                if (!Scrolling)
                {
                    if (ReFreshAll)
                    {
                        MCodeStruct MessageItem = new MCodeStruct();
                        if (MessageItem.Text == null)
                            MessageItem.Text = new string[this.comboBox1.Items.Count];
                        // The row index is parsed from a name like "GroupBox_3".
                        Row = Convert.ToInt32(((NumericUpDown)sender).Name.Split('_')[1]);
                        MessageItem.Number = Convert.ToInt32((RowList[Row].McdNumber.Text.Remove(0, 1)));
                        MessageItem.Text[this.comboBox1.SelectedIndex] = RowList[Row].Text.Text;
                        MessageItem.Group = Convert.ToInt32(RowList[Row].GroupBox.Value);
                        // The entry is only replaced when the group really differs, so setting the
                        // same value causes no rewrite.
                        if (AllMCodeList[MessageItem.Number].Group != MessageItem.Group)
                        {
                            if (AllMCodeList.ContainsKey(MessageItem.Number))
                            {
                                for (int i = 0; i < this.comboBox1.Items.Count; i++)
                                {
                                    // A stored text array can be shorter than the current language
                                    // count if languages were added after the entry was made. A
                                    // missing slot takes the en-US text, or the first text if
                                    // en-US is unavailable.
                                    if (AllMCodeList[MessageItem.Number].Text.Length > i)
                                        MessageItem.Text[i] = AllMCodeList[MessageItem.Number].Text[i];
                                    else
                                        if (indexDefUS > -1 && AllMCodeList[MessageItem.Number].Text.Length > indexDefUS)
                                        MessageItem.Text[i] = AllMCodeList[MessageItem.Number].Text[indexDefUS];
                                    else
                                        MessageItem.Text[i] = AllMCodeList[MessageItem.Number].Text[0];

                                }
                            }
                            if (AllMCodeList.ContainsKey(MessageItem.Number))
                                AllMCodeList.Remove(MessageItem.Number);
                            AllMCodeList.Add(MessageItem.Number, MessageItem);
                        }
                        Modified = true;
                    }
                }
            }
            catch (Exception exc)
			{
				// The error text reports the row, the language count, the selected language index
				// and the built row count, then the exception message.
				string msg = "Mcodes err: ";
				try {msg += "i:" + Row + " c:" + comboBox1.Items.Count + " ci:" + comboBox1.SelectedIndex + " cc:" + RowList.Count;}
				catch {}

				msg += " " + exc.Message;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, msg);
				// The message box is wrapped in its own try, so a failure while reporting cannot
				// escape the handler.
				try {VELRETORMessageBox.Show(null, msg);}
				catch {}
            }
        }//GroupBox_ValueChanged

        private void CHAll_Resize(object sender, EventArgs e)
        {
            SetControlLocation();
        }//CHAll_Resize

        #region PlcMCodesView Help Methods
        #region GetStringFromListItem
        /// <summary>
        /// Builds one text line for code key i in language index. For example, number 3, group 2
        /// and text "Spindle" give "M3 $2 Spindle".
        /// </summary>
        private string GetStringFromListItem(int i, int index, bool mayDefUS)
        {
            string msgString = "";
            msgString += "M" + AllMCodeList[i].Number.ToString();
            msgString += " $" + AllMCodeList[i].Group.ToString();
            msgString += " ";

            // If the code's text array has no slot for this language, the line ends after the
            // group with a trailing space.
            if (AllMCodeList[i].Text.Length > index)
            {
                // The en-US fallback applies only when the caller allows it, the text is empty and
                // en-US exists. Compile and Export allow it; Save does not.
                if (mayDefUS && AllMCodeList[i].Text[index].Length == 0 && indexDefUS != -1)
                {
                    msgString += AllMCodeList[i].Text[indexDefUS];
                }
                else
                {
                    msgString += AllMCodeList[i].Text[index];
                }
            }
            return msgString;
        }//GetStringFromListItem
        #endregion

        #region SetLineNumber
        /// <summary>
        /// Works out how many rows fit, shows or hides the scroll bar, shows or hides the add row,
        /// and then sets the row count through ControlNumber.
        /// </summary>
        private void SetLineNumber()
        {
            // Rows that fit below the language box, a 20 px margin and the header. For example,
            // client height 400 with 24 px combo and header gives (400 - 24 - 20 - 24) / 24 = 13.
            Int32 LineNumber = (this.ClientRectangle.Height - comboBox1.Height - 20 - CHNumber.Height) / CHNumber.Height;
            // The +1 counts the add row, which also needs a line.
            if (AllMCodeList.Count + 1 > LineNumber)
            {
                vScroll.Visible = true;
                // The 9 extra steps let the user scroll past the last code to reveal the add row.
                // With 30 codes and 13 lines the maximum is 30 + 1 - 13 + 9 = 27.
                vScroll.Maximum = AllMCodeList.Count + 1 - LineNumber + 9;
                // A scroll bar can only reach Maximum - LargeChange + 1 by user input, so the
                // value is clamped to that same limit.
                if (vScroll.Value > vScroll.Maximum - vScroll.LargeChange + 1)
                    vScroll.Value = vScroll.Maximum - vScroll.LargeChange + 1;
                AddToControls(null, vScroll);

                // The add row appears only at the bottom-most position. This is Maximum - 9, the
                // highest value the user can reach while LargeChange keeps its default of 10.
                if (vScroll.Value == vScroll.Maximum - 9)
                {
                    SetExtraLine();
                    AddToControls(MainPanel, ExtraLine.McdNumber);
                    AddToControls(MainPanel, ExtraLine.GroupBox);
                    AddToControls(MainPanel, ExtraLine.Text);
                    AddToControls(MainPanel, ExtraLine.SetButton);
                    // One line goes to the add row, so at most LineNumber - 1 code rows are built,
                    // and never more than there are codes.
                    if (LineNumber - 1 <= AllMCodeList.Count)
                        ControlNumber = LineNumber - 1;
                    else
                        ControlNumber = AllMCodeList.Count;
                }
                else
                {
                    RemoveToControls(MainPanel, ExtraLine.McdNumber);
                    RemoveToControls(MainPanel, ExtraLine.GroupBox);
                    RemoveToControls(MainPanel, ExtraLine.Text);
                    RemoveToControls(MainPanel, ExtraLine.SetButton);
                    if (LineNumber <= AllMCodeList.Count)
                        ControlNumber = LineNumber;
                    else
                        ControlNumber = AllMCodeList.Count;
                }
            }
            else
            {
                // Everything fits, so the scroll bar is removed and reset to 0 and the add row is
                // always shown below the codes.
                vScroll.Visible = false;
                vScroll.Value = 0;
                if (this.Controls.Contains(vScroll))
                {
                    this.Controls.Remove(vScroll);
                }

                SetExtraLine();
                AddToControls(MainPanel, ExtraLine.McdNumber);
                AddToControls(MainPanel, ExtraLine.GroupBox);
                AddToControls(MainPanel, ExtraLine.Text);
                AddToControls(MainPanel, ExtraLine.SetButton);
                if (LineNumber - 1 <= AllMCodeList.Count)
                    ControlNumber = LineNumber - 1;
                else
                    ControlNumber = AllMCodeList.Count;
            }
        }//SetLineNumber
        #endregion

        #region AddToControls
        /// <summary>
        /// Adds a control once, to the given panel or, for null, to this view. An item that is
        /// already there is skipped, so repeated layout passes do not add it again.
        /// </summary>
        private void AddToControls(Panel iPanel, Control iControl)
        {
            if (iPanel == null)
            {
                if (!this.Controls.Contains(iControl))
                {
                    this.Controls.Add(iControl);
                }
            }
            else
            {
                if (!iPanel.Controls.Contains(iControl))
                {
                    iPanel.Controls.Add(iControl);
                }
            }
        }//AddToControls
        #endregion

        #region RemoveToControls
        /// <summary>
        /// Mirror of AddToControls: removes the control only if it is present, from the panel or,
        /// for null, from this view.
        /// </summary>
        private void RemoveToControls(Panel iPanel, Control iControl)
        {
            if (iPanel == null)
            {
                if (this.Controls.Contains(iControl))
                {
                    this.Controls.Remove(iControl);
                }
            }
            else
            {
                if (iPanel.Controls.Contains(iControl))
                {
                    iPanel.Controls.Remove(iControl);
                }
            }
        }//RemoveToControls
        #endregion

        #region SetExtraLine
        /// <summary>
        /// Creates the add row controls lazily, one at a time, so later calls keep the existing
        /// controls and their click handler.
        /// </summary>
        private void SetExtraLine()
        {
            if (ExtraLine.McdNumber == null)
            {
                ExtraLine.McdNumber = new NumericTextBox();
                ExtraLine.McdNumber.Font = Font;
            }
            if (ExtraLine.GroupBox == null)
            {
                ExtraLine.GroupBox = new NumericUpDown();
                ExtraLine.GroupBox.Font = Font;
                ExtraLine.GroupBox.Minimum = 0;
                // Same 0 to 16 group range as the table rows.
                ExtraLine.GroupBox.Maximum = 16;
            }
            if (ExtraLine.Text == null)
            {
                ExtraLine.Text = new NumericTextBox();
                ExtraLine.Text.Font = Font;
                ExtraLine.Text.AllEnabled = true;
            }
            if (ExtraLine.SetButton == null)
            {
                ExtraLine.SetButton = new VELRETORButton();
                ExtraLine.SetButton.Text = MSG_Language.MSG_Add;
                ExtraLine.SetButton.Font = Font;
                ExtraLine.SetButton.Click += new EventHandler(SetButton_Click);
            }
        }//SetExtraLine
        #endregion

        #region MCodesView_Load
        /// <summary>
        /// One-time setup, called from the first OnPaint. It adds the headers, panel and scroll
        /// bar, sets fonts, sizes and colors, and selects the UI culture if it is listed.
        /// </summary>
        private void MCodesView_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            MainPanel.Controls.Add(CHNumber);
            MainPanel.Controls.Add(CHGroup);
            MainPanel.Controls.Add(CHText);
            MainPanel.Controls.Add(CHSetButton);
            Controls.Add(vScroll);

            comboBox1.Font = Font;
            BImport.Font = Font;
            BExport.Font = Font;
            CHNumber.Font = Font;
            CHGroup.Font = Font;
            CHText.Font = Font;
            if (ExtraLine.SetButton != null) ExtraLine.SetButton.Font = Font;

            this.Controls.Add(MainPanel);
            //
            // comboBox1
            //
            comboBox1.Width = 100;

            //
            // BImport
            //
            BImport.Size = new System.Drawing.Size(100, comboBox1.Height);

            //
            // BExport
            //
            BExport.Size = new System.Drawing.Size(100, comboBox1.Height);

            //
            // CHNumber
            //
            CHNumber.Size = new System.Drawing.Size(60, comboBox1.Height);

            //
            // CHGroup
            //
            CHGroup.Size = new System.Drawing.Size(50, comboBox1.Height);
            //
            // CHText
            //
            CHText.Size = new System.Drawing.Size(250, comboBox1.Height);
            //
            // CHSetButton
            //
            CHSetButton.Size = new System.Drawing.Size(50, comboBox1.Height);

            CHNumber.BackColor = VELRETORColors.ActiveBackColor;
            CHGroup.BackColor = VELRETORColors.ActiveBackColor;
            CHText.BackColor = VELRETORColors.ActiveBackColor;
            CHSetButton.BackColor = VELRETORColors.ActiveBackColor;
            MainPanel.BackColor = VELRETORColors.ActiveBackColor;

            comboBox1.BackColor = VELRETORColors.EditBackColor;

            // Done here as well as in the constructor, because the language list may only have
            // been filled after construction.
            if (comboBox1.Items.Contains(TelmeDor.Language.Culture.ToString()))
                comboBox1.SelectedItem = TelmeDor.Language.Culture.ToString();

            // Layout is resumed without an immediate pass; OnPaint calls OnResize right after this
            // to place everything.
            ResumeLayout(false);
        }//MCodesView_Load
        #endregion

        #region SetControlLocation
        /// <summary>
        /// Positions the language box, buttons, headers, rows and add row. The spare vertical space
        /// is spread evenly as the gap sep between lines.
        /// </summary>
        private void SetControlLocation()
        {
            SuspendLayout();

            //
            // MainPanel
            //
            this.MainPanel.Height = this.ClientRectangle.Height - comboBox1.Height - 2;
            // The panel starts 3 px below the language box and fills the remaining client height
            // minus 2 px.
            this.MainPanel.Location = new System.Drawing.Point(0, 1 + comboBox1.Height + 2);

            Int32 sep = 0;
            if (this.MainPanel.Controls.Contains(ExtraLine.McdNumber) &&
                this.MainPanel.Controls.Contains(ExtraLine.GroupBox) &&
                this.MainPanel.Controls.Contains(ExtraLine.Text))
            {
                // With the add row there are LastControlNumber + 2 lines (header, rows, add row)
                // and one more gap. For example, panel height 400, line height 24 and 10 rows
                // without the add row give (400 - 20 - 11 * 24) / 12 = 9.
                sep = (this.MainPanel.Height - 20 - (this.LastControlNumber + 2) * CHNumber.Height) / (this.LastControlNumber + 3);
            }
            else
            {
                sep = (this.MainPanel.Height - 20 - (this.LastControlNumber + 1) * CHNumber.Height) / (this.LastControlNumber + 2);
            }
            //
            // comboBox1
            //
            this.comboBox1.Location = new System.Drawing.Point(1, 1);

            //
            // BImport
            //
            this.BImport.Location = new Point(comboBox1.Location.X + comboBox1.Width + 10, 1);

            //
            // BExport
            //
            this.BExport.Location = new Point(BImport.Location.X + BImport.Width + 10, 1);

            //
            // CHNumber
            //			
            if (sep < 0)
            {
                // Adding AutoScrollPosition.X, which is zero or negative, keeps the headers in
                // step with the panel's horizontal scrolling.
                this.CHNumber.Location = new System.Drawing.Point(this.comboBox1.Location.X + this.MainPanel.AutoScrollPosition.X, 0);
            }
            else
            {
                this.CHNumber.Location = new System.Drawing.Point(this.comboBox1.Location.X + this.MainPanel.AutoScrollPosition.X, sep);
            }
            //
            // CHGroup
            //
            this.CHGroup.Location = new System.Drawing.Point(this.CHNumber.Location.X + this.CHNumber.Width + 5, this.CHNumber.Location.Y);
            //
            // CHText
            //
            this.CHText.Location = new System.Drawing.Point(this.CHGroup.Location.X + this.CHGroup.Width + 5, this.CHGroup.Location.Y);
            //
            // CHSetButton
            //
            this.CHSetButton.Location = new System.Drawing.Point(this.CHText.Location.X + this.CHText.Width + 5, this.CHText.Location.Y);
            //
            // Rows
            //
            for (int i = 0; i < RowList.Count; i++)
            {
                // Each row cell takes the size of its column header, so a header resize resizes
                // the whole column.
                this.RowList[i].McdNumber.Size = this.CHNumber.Size;
                this.RowList[i].GroupBox.Size = this.CHGroup.Size;
                this.RowList[i].Text.Size = this.CHText.Size;
                this.RowList[i].SetButton.Size = this.CHSetButton.Size;

                this.RowList[i].McdNumber.Font = Font;
                this.RowList[i].GroupBox.Font = Font;
                this.RowList[i].Text.Font = Font;
                this.RowList[i].SetButton.Font = Font;

                if (i == 0)
                {
                    // The first row sits one gap below the header. For example, with sep 9 and
                    // header height 24 it starts at 9 + 24 + 9 = 42.
                    this.RowList[0].McdNumber.Location = new System.Drawing.Point(this.CHNumber.Location.X, this.CHNumber.Location.Y + this.CHNumber.Height + sep);
                    this.RowList[0].GroupBox.Location = new System.Drawing.Point(this.CHGroup.Location.X, this.CHGroup.Location.Y + this.CHGroup.Height + sep);
                    this.RowList[0].Text.Location = new System.Drawing.Point(this.CHText.Location.X, this.CHText.Location.Y + this.CHText.Height + sep);
                    this.RowList[0].SetButton.Location = new System.Drawing.Point(this.CHSetButton.Location.X, this.CHSetButton.Location.Y + this.CHSetButton.Height + sep);
                }
                else
                {
                    // Each later row starts one gap below the previous row's group box, and its
                    // other cells share that Y.
                    this.RowList[i].McdNumber.Location = new System.Drawing.Point(this.RowList[i - 1].McdNumber.Location.X, this.RowList[i - 1].GroupBox.Location.Y + this.RowList[i - 1].GroupBox.Height + sep);
                    this.RowList[i].GroupBox.Location = new System.Drawing.Point(this.RowList[i - 1].GroupBox.Location.X, this.RowList[i].McdNumber.Location.Y);
                    this.RowList[i].Text.Location = new System.Drawing.Point(this.RowList[i - 1].Text.Location.X, this.RowList[i].McdNumber.Location.Y);
                    this.RowList[i].SetButton.Location = new System.Drawing.Point(this.RowList[i - 1].SetButton.Location.X, this.RowList[i].McdNumber.Location.Y);
                }
            }
            //
            // ExtraLine
            //
            SetExtraLine();
            if (this.MainPanel.Controls.Contains(ExtraLine.McdNumber) &&
                this.MainPanel.Controls.Contains(ExtraLine.GroupBox) &&
                this.MainPanel.Controls.Contains(ExtraLine.Text))
            {
                this.ExtraLine.McdNumber.Size = CHNumber.Size;
                this.ExtraLine.GroupBox.Size = CHGroup.Size;
                this.ExtraLine.Text.Size = CHText.Size;
                // The add button takes the text box height, not the header height, so it lines up
                // with the input next to it.
                this.ExtraLine.SetButton.Size = new System.Drawing.Size(CHSetButton.Width, ExtraLine.Text.Height);

                // The add row goes one gap below the last built row, or right under the header
                // when no rows are built.
                if (this.RowList.Count > 0)
                {
                    this.ExtraLine.McdNumber.Location = new System.Drawing.Point(this.RowList[this.RowList.Count - 1].McdNumber.Location.X, this.RowList[this.RowList.Count - 1].McdNumber.Location.Y + this.RowList[this.RowList.Count - 1].McdNumber.Height + sep);
                    this.ExtraLine.GroupBox.Location = new System.Drawing.Point(this.RowList[this.RowList.Count - 1].GroupBox.Location.X, this.RowList[this.RowList.Count - 1].GroupBox.Location.Y + this.RowList[this.RowList.Count - 1].GroupBox.Height + sep);
                    this.ExtraLine.Text.Location = new System.Drawing.Point(this.RowList[this.RowList.Count - 1].Text.Location.X, this.RowList[this.RowList.Count - 1].Text.Location.Y + this.RowList[this.RowList.Count - 1].Text.Height + sep);
                    this.ExtraLine.SetButton.Location = new System.Drawing.Point(this.RowList[this.RowList.Count - 1].SetButton.Location.X, this.RowList[this.RowList.Count - 1].SetButton.Location.Y + this.RowList[this.RowList.Count - 1].SetButton.Height + sep);
                }
                else
                {
                    this.ExtraLine.McdNumber.Location = new System.Drawing.Point(this.CHNumber.Location.X, this.CHNumber.Location.Y + this.CHNumber.Height + sep);
                    this.ExtraLine.GroupBox.Location = new System.Drawing.Point(this.CHGroup.Location.X, this.CHGroup.Location.Y + this.CHGroup.Height + sep);
                    this.ExtraLine.Text.Location = new System.Drawing.Point(this.CHText.Location.X, this.CHText.Location.Y + this.CHText.Height + sep);
                    this.ExtraLine.SetButton.Location = new System.Drawing.Point(this.CHSetButton.Location.X, this.CHSetButton.Location.Y + this.CHSetButton.Height + sep);
                }
            }

            ResumeLayout(false);
        }//SetControlLocation
        #endregion
        #endregion

        /// <summary>
        /// Writes the selected language's codes as text lines to a chosen file, with the en-US
        /// fallback for empty texts.
        /// </summary>
        private void BExport_Click(object sender, EventArgs e)
        {
            velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterMcd;

            // Suggested name, for example "Export_de-DE.mcd", or "Export_.mcd" when no language is
            // selected.
            string S = "Export_";
            if (comboBox1.SelectedItem != null)
                S += comboBox1.SelectedItem.ToString();
            S += ".mcd";
            velretorSaveFileDialog1.FileName = S;

            if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (velretorSaveFileDialog1.FileName != null)
                {
                    try
                    {
                        // A name that is shorter than 4 characters or does not end in ".mcd" (any
                        // case) gets the extension appended.
                        if (velretorSaveFileDialog1.FileName.Length < 4 || velretorSaveFileDialog1.FileName.Substring(velretorSaveFileDialog1.FileName.Length - 4).ToLower() != ".mcd".ToLower())
                            velretorSaveFileDialog1.FileName += ".mcd";
                        bool fileExist = new System.IO.FileInfo(velretorSaveFileDialog1.FileName).Exists;
                        // When the first access protection flag is set, an existing file is not
                        // overwritten and a message is shown instead.
                        if (fileExist && AlnoTo.Common.State.NCAccessProtect[0])
                        {
							VELRETORMessageBox.Show(parentPlcForm, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                            return;
                        }
                        using (StreamWriter sw = new StreamWriter(velretorSaveFileDialog1.FileName, false, System.Text.Encoding.UTF8, 512))
                        {
                            EnumAllMCodeList = AllMCodeList.GetEnumerator();
                            for (int i = 0; i < AllMCodeList.Count; i++)
                            {
                                if (EnumAllMCodeList.MoveNext())
                                {
                                    int key = EnumAllMCodeList.Current.Key;
                                    sw.WriteLine(GetStringFromListItem(key, comboBox1.SelectedIndex, true));
                                }
                            }
                            sw.Close();
                        }
                        VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog1.FileName, fileExist);
                    }
                    catch (System.Exception exc)
                    {
                        VELRETORMessageBox.Show(this.Bounds, exc.Message);
                    }
                }
            }
        }//BExport_Click

        /// <summary>
        /// After a confirmation, reads text lines from a file into the selected language, adding
        /// new codes and replacing number and group of existing ones.
        /// </summary>
        private void BImport_Click(object sender, EventArgs e)
        {
            velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterMcd;
            velretorOpenFileDialog1.FileName = "";

            if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (velretorOpenFileDialog1.FileName != null)
                {
                    // Button2 makes "No" the default answer, so pressing Enter does not import.
                    if (VELRETORMessageBox.Show(parentPlcForm, CommonText.TextImportThisFile + "\r\n" + velretorOpenFileDialog1.FileName,
                        MSG_Language.BImport, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
                    {
                        // The true argument lets a byte order mark in the file override the
                        // configured default encoding.
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(velretorOpenFileDialog1.FileName, Config.EncodingDefault, true, 512))
                        {
                            vScroll.Value = 0;
                            do
                            {
                                try
                                {
                                    string S = sr.ReadLine();
                                    MCodeStruct MCodeMsg = new MCodeStruct();
                                    // For an existing number, MessageToString copies the other
                                    // languages' texts first, so only the selected language's text
                                    // is replaced. The group becomes the parsed one, or 0 when the
                                    // line has none.
                                    MCodeMsg = MessageToString(S, comboBox1.SelectedIndex);
                                    if (MCodeMsg.Number >= 0)
                                    {
                                        if (AllMCodeList.ContainsKey(MCodeMsg.Number))
                                            AllMCodeList.Remove(MCodeMsg.Number);
                                        AllMCodeList.Add(MCodeMsg.Number, MCodeMsg);
                                    }
                                }
                                catch
                                {
                                }
                                if (sr.EndOfStream) break;
                            } while (true);
                            sr.Close();
                            SaveCurrentList(comboBox1.SelectedItem.ToString());
                            // Changing ControlSize forces OnResize to rebuild and refill the rows
                            // for the new list.
                            ControlSize.Height += 1;
                            OnResize(new EventArgs());
                            Modified = true;
                        }
                    }
                }
            }
        }//BImport_Click

        #region MessageToString
        /// <summary>
        /// Parses a "M&lt;number&gt; $&lt;group&gt; &lt;text&gt;" line into a code whose text goes
        /// into language slot index. For example, "M12 $3 Coolant on" gives number 12, group 3 and
        /// text "Coolant on". Number -1 marks a line to discard.
        /// </summary>
        private MCodeStruct MessageToString(string MsgString, int index)
        {
            MCodeStruct MCodeMsg = new MCodeStruct();
            MCodeMsg.Number = -1;
            MCodeMsg.Group = 0;
            if (MCodeMsg.Text == null)
                MCodeMsg.Text = new string[this.comboBox1.Items.Count];
            for (int j = 0; j < this.comboBox1.Items.Count; j++)
                MCodeMsg.Text[j] = "";
            try
            {
                for (int j = 0; j < MsgString.Length; j++)
                {
                    if (MsgString[j] == ' ')
                    {
                        // The first character is skipped whatever it is, and everything up to the
                        // first space must parse as a number. Otherwise the catch below returns
                        // -1.
                        MCodeMsg.Number = Convert.ToInt32(MsgString.Substring(1, j - 1));
                        MsgString = MsgString.Remove(0, j + 1);
                        // For a number already in the list, the other languages' texts are kept,
                        // so that reading one language does not erase the rest.
                        if (AllMCodeList.ContainsKey(MCodeMsg.Number))
                        {
                            for (int f = 0; f < this.comboBox1.Items.Count; f++)
                            {
                                MCodeMsg.Text[f] = AllMCodeList[MCodeMsg.Number].Text[f];
                            }
                        }
                        break;
                    }
                }
                // The group is optional. Without a leading '$' the group stays 0 and the whole
                // rest becomes the text. A "$2" with no following space also stays as text.
                if (MsgString[0] == '$')
                    for (int j = 0; j < MsgString.Length; j++)
                    {
                        if (MsgString[j] == ' ')
                        {
                            string GroupString = MsgString.Substring(1, j - 1);
                            MCodeMsg.Group = Convert.ToInt32(GroupString);
                            MsgString = MsgString.Remove(0, j + 1);
                            break;
                        }
                    }
                // An index outside the language list stores no text, but the parsed number and
                // group are still returned.
                if (index > -1 && comboBox1.Items.Count > index)
                    MCodeMsg.Text[index] = MsgString;
            }
            catch
            {
                MCodeMsg.Number = -1;
                MCodeMsg.Group = 0;
                if (index > -1 && comboBox1.Items.Count > index)
                    MCodeMsg.Text[index] = "";
            }
            return MCodeMsg;
        }//MessageToString
        #endregion

        /// <summary>
        /// Releases the dialogs, panel, headers and scroll bar, and empties the lists when the
        /// window handle goes away.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (velretorOpenFileDialog1 != null) velretorOpenFileDialog1.Dispose(); velretorOpenFileDialog1 = null;
            if (velretorSaveFileDialog1 != null) velretorSaveFileDialog1.Dispose(); velretorSaveFileDialog1 = null;
            parentPlcForm = null;
            if (AllMCodeList != null) AllMCodeList.Clear();
            if (RowList != null) RowList.Clear();
            if (EnumAllMCodeList != null) EnumAllMCodeList.Dispose();
            if (vScroll != null) vScroll.Dispose();
            if (MainPanel != null) MainPanel.Dispose();
            if (CHGroup != null) CHGroup.Dispose();
            if (CHNumber != null) CHNumber.Dispose();
            if (CHSetButton != null) CHSetButton.Dispose();
            if (CHText != null) CHText.Dispose();
            base.OnHandleDestroyed(e);
        }//OnHandleDestroyed

        protected override void OnPaint(PaintEventArgs e)
        {
            // Loading waits until the first paint, then an immediate OnResize performs the first
            // full layout.
            if(!AfterLoad)
            {
                AfterLoad = true;
                MCodesView_Load(this, new EventArgs());
                OnResize(new EventArgs());
            }
            base.OnPaint(e);
        }//OnPaint

        /// <summary>
        /// Relays out only when the size differs from ControlSize. A width change moves the panel
        /// and scroll bar; a height change also recomputes the rows and refills them.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this.ControlSize.Width != this.Width || this.ControlSize.Height != this.Height)
            {
                if (AfterLoad)
                {
                    if (this.ControlSize.Width != this.Width)
                    {
                        // 25 px on the right is left for the scroll bar.
                        MainPanel.Width = this.ClientRectangle.Width - 25;
                        vScroll.Bounds = new Rectangle(this.ClientRectangle.Width - scrollsize - 1, 
                            this.ClientRectangle.Height - MainPanel.Height, scrollsize, MainPanel.Height);
                    }
                    if (this.ControlSize.Height != this.Height)
                    {
                        SetLineNumber();
                        SetControlLocation();

                        vScroll.Bounds = new Rectangle(this.ClientRectangle.Width - scrollsize-1, 
                            this.ClientRectangle.Height - MainPanel.Height, scrollsize, MainPanel.Height);
                        // Refilling after a height change shows the right entries in rows that
                        // were added or removed.
                        vScroll_ValueChanged(vScroll,new EventArgs());
                    }
                    // Recording the size here makes repeated resize events with the same size do
                    // nothing.
                    ControlSize = this.Size;
                }
            }
            base.OnResize(e);
        }//OnResize

        /// <summary>
        /// Switching language records the new selection and, once loaded, refills the rows so the
        /// text column shows that language.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(SelectedLanguage != "")
                SaveCurrentList(SelectedLanguage);
            CopyToOriginalList("");
            if (AfterLoad)
                vScroll_ValueChanged(vScroll, new EventArgs());
        }//comboBox1_SelectedIndexChanged

        /// <summary>
        /// Records the given culture, or the current combo box selection when the argument is
        /// empty, as SelectedLanguage.
        /// </summary>
        private void CopyToOriginalList(string LanguageString)
        {
            if (LanguageString == "" && comboBox1 != null && comboBox1.SelectedItem != null)
                LanguageString = comboBox1.SelectedItem.ToString();
            SelectedLanguage = LanguageString;
        }//CopyToOriginalList

        private void SaveCurrentList(string LanguageString)
        {
            if (LanguageString == "" && comboBox1 != null && comboBox1.SelectedItem != null)
                LanguageString = comboBox1.SelectedItem.ToString();
        }//SaveCurrentList

        private void ListCopy(SortedList<int, MCodeStruct> FromList, SortedList<int, MCodeStruct> ToList)
        {
            ToList.Clear();
            EnumAllMCodeList = FromList.GetEnumerator();
            for (int i = 0; i < FromList.Count; i++)
            {
                if (EnumAllMCodeList.MoveNext())
                {
                    int key = EnumAllMCodeList.Current.Key;
                    if (FromList[key].Text[i] != "")
                        ToList.Add(key, FromList[key]);
                }
            }
        }//ListCopy

        /// <summary>
        /// Adds the code typed in the add row. An empty or non-numeric number shows an invalid
        /// value message, and an existing number shows a duplicate message.
        /// </summary>
        private void SetButton_Click(object sender, EventArgs e)
        {
            Int32 Number = -1;
            try
            {
                Number = Convert.ToInt32(ExtraLine.McdNumber.Text);

                if (Number > -1)
                {
                    Int32 Group = 0;
                    // With an empty text box the new code gets the localized placeholder text, and
                    // the same text is stored for every language.
                    string Text = MSG_Language.MSG_Empty;
                    if (AllMCodeList.ContainsKey(Number))
                    {
                        VELRETORMessageBox.Show(null, MSG_Language.MSG_Existing_Item);
                        if (sender.GetType() == typeof(NumericTextBox))
                            ((NumericTextBox)sender).Text = "";
                    }
                    else
                    {
                        MCodeStruct MessageItem = new MCodeStruct();
                        MessageItem.Number = Number;
                        Group = Convert.ToInt32(ExtraLine.GroupBox.Value);
                        if (ExtraLine.Text.Text != "")
                            Text = ExtraLine.Text.Text;
                        if (MessageItem.Text == null)
                            MessageItem.Text = new string[this.comboBox1.Items.Count];
                        for (int i = 0; i < this.comboBox1.Items.Count; i++)
                            MessageItem.Text[i] = Text;
                        MessageItem.Group = Group;
                        AllMCodeList.Add(Number, MessageItem);
                        Modified = true;
                        // Changing both stored dimensions forces both the width and the height
                        // branches of OnResize, which rebuild rows and show the new code.
                        ControlSize.Height++;
                        ControlSize.Width++;
                        OnResize(new EventArgs());
                        ExtraLine.McdNumber.Text = "";
                        ExtraLine.GroupBox.Value = 0;
                        ExtraLine.Text.Text = "";
                    }
                }
            }
            catch
            {
                VELRETORMessageBox.Show(null, MSG_Language.MSG_Invalid_Value);
            }
        }//SetButton_Click

        /// <summary>
        /// Deletes the code shown in the clicked row. The row index comes from a name like "SBtn_2"
        /// and the number from the row label.
        /// </summary>
        private void DelSetButton_Click(object sender, EventArgs e)
        {
            int row = Convert.ToInt32(((VELRETORButton)sender).Name.Split('_')[1]);
            int i = Convert.ToInt32(this.RowList[row].McdNumber.Text.Remove(0, 1));
            if (AllMCodeList.ContainsKey(i))
                AllMCodeList.Remove(i);
            SaveCurrentList(comboBox1.SelectedItem.ToString());
            Modified = true;
            // Refilling recomputes the row count, so the table shrinks or the scroll range
            // shortens after the removal.
            vScroll_ValueChanged(vScroll, new EventArgs());
        }//DelSetButton_Click
		#endregion

        #region CalraDortring
        /// <summary>
        /// Must run before any rows are built, because AddControls and the ControlNumber setter
        /// register and unregister each row control with this form.
        /// </summary>
        public void SetFatherForm(VELRETORFormPanel iFatherForm)
        {
            parentPlcForm = iFatherForm;
        }//SetFatherForm

        #region PROPERTIES
        /// <summary>
        /// Setting a font restyles the fixed controls and resets ControlSize, so the next OnResize
        /// rebuilds the whole layout with the new line height.
        /// </summary>
        public override Font Font
        {
            set
            {
                // On the CE platform an identical font is ignored; on other platforms every
                // assignment is applied.
                if (!Config.GetPlatformCE || !((this.Font.Name == value.Name) && (this.Font.Size == value.Size)
                    && (this.Font.Style == value.Style)))
                {
                    base.Font = value;
                    SetStaticControlFont();
                    ControlSize = new Size(1, 1);
                    OnResize(new EventArgs());
                }
            }
            get
            {
                return base.Font;
            }
        }//Font
        private void SetStaticControlFont()
        {
            comboBox1.Font = Font;
            BImport.Font = this.Font;
            BExport.Font = this.Font;
            CHNumber.Font = Font;
            CHGroup.Font = Font;
            CHText.Font = Font;
        }//SetStaticControlFont

        /// <summary>
        /// The callback decides the state. Without a callback the view counts as disabled, so rows
        /// built before SetCallBack start disabled.
        /// </summary>
        public bool EditDisabled
        {
            get
            {
                if (CallBack != null)
                    return CallBack();
                else
                    return true;
            }
            set
            {
                SetEditDisabled(value);
            }
        }//EditDisabled
        /// <summary>
        /// Enables or disables every editing control. The language box stays enabled, so texts can
        /// still be viewed in every language.
        /// </summary>
        public void SetEditDisabled(bool iDisable)
        {
            comboBox1.Enabled = true;
            BImport.Enabled = !iDisable;
            BExport.Enabled = !iDisable;
            CHNumber.Enabled = !iDisable;
            CHGroup.Enabled = !iDisable;
            CHText.Enabled = !iDisable;
            CHSetButton.Enabled = !iDisable;
            for (int i = 0; i < RowList.Count; i++)
            {
                RowList[i].McdNumber.Enabled = !iDisable;
                RowList[i].GroupBox.Enabled = !iDisable;
                RowList[i].Text.Enabled = !iDisable;
                RowList[i].SetButton.Enabled = !iDisable;
            }
            // Ensures the add row controls exist before their state is set.
            SetExtraLine();
            ExtraLine.McdNumber.Enabled = !iDisable;
            ExtraLine.GroupBox.Enabled = !iDisable;
            ExtraLine.Text.Enabled = !iDisable;
            ExtraLine.SetButton.Enabled = !iDisable;
        }//SetEditDisabled

        /// <summary>
        /// Replaces the list with an empty one and refills the rows, which also shrinks the row
        /// count.
        /// </summary>
        public void Clear()
        {
            if (AllMCodeList.Count > 0) AllMCodeList.Clear();
            AllMCodeList = new SortedList<int, MCodeStruct>();
            vScroll_ValueChanged(vScroll, new EventArgs());
        }//Clear
        #endregion

        #region Methods
        public void SetCallBack(PlcMessageView.ClassCallback callback)
        {
            CallBack = callback;
        }//SetCallBack

        /// <summary>
        /// Moves one step per call, whatever Clicks holds. A negative Delta scrolls down, toward
        /// higher entries.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScroll == null) return;
            int val = vScroll.Value;
            if (Delta < 0)
                val++;
            else
                val--;

            // Clamped to the highest value a user can reach, the same limit SetLineNumber uses.
            if (val > vScroll.Maximum - (vScroll.LargeChange - 1))
                val = vScroll.Maximum - (vScroll.LargeChange - 1);
            if (val < vScroll.Minimum)
                val = vScroll.Minimum;

            // Setting Value raises ValueChanged when it changes, and that handler refills the
            // rows.
            vScroll.Value = val;
        }//ScrollWheel
        #endregion

        #endregion
        #region AddControls
        /// <summary>
        /// Builds row i and appends it to RowList. The "_i" suffix in each control name lets the
        /// shared handlers find their row.
        /// </summary>
        private void AddControls(Int32 i)
        {
            Row Row_InitialValue = new Row();
            if (Row_InitialValue.McdNumber == null)
            {
                Row_InitialValue.McdNumber = new VELRETORLabel();
            }
            Row_InitialValue.McdNumber.BorderStyle = VELRETORLabel.tBorderStyle.Raised;
            Row_InitialValue.McdNumber.Name = "MsgNumber_" + i.ToString();
            // Each row starts enabled or disabled according to EditDisabled at the time it is
            // built.
            Row_InitialValue.McdNumber.Enabled = !EditDisabled;
            parentPlcForm.AddControlEventToForm(Row_InitialValue.McdNumber);

            if (Row_InitialValue.GroupBox == null)
            {
                Row_InitialValue.GroupBox = new NumericUpDown();
            }
            Row_InitialValue.GroupBox.Minimum = 0;
            Row_InitialValue.GroupBox.Maximum = 16;
            // Set before the handler is attached below, so this initial value causes no
            // write-back.
            Row_InitialValue.GroupBox.Value = 0;
            Row_InitialValue.GroupBox.Name = "GroupBox_" + i.ToString();
            Row_InitialValue.GroupBox.ValueChanged += new System.EventHandler(this.GroupBox_ValueChanged);
            Row_InitialValue.GroupBox.Enabled = !EditDisabled;
            parentPlcForm.AddControlEventToForm(Row_InitialValue.GroupBox);
            Row_InitialValue.GroupBox.BackColor = VELRETORColors.EditBackColor;

            if (Row_InitialValue.Text == null)
            {
                Row_InitialValue.Text = new NumericTextBox();
            }
            Row_InitialValue.Text.AllEnabled = true;
            Row_InitialValue.Text.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Row_InitialValue.Text.Name = "MsgI_" + i.ToString();
            Row_InitialValue.Text.TextChanged += new System.EventHandler(this.Text_TextChanged);
            Row_InitialValue.Text.Enabled = !EditDisabled;
            parentPlcForm.AddControlEventToForm(Row_InitialValue.Text);
            Row_InitialValue.Text.BackColor = VELRETORColors.EditBackColor;

            if (Row_InitialValue.SetButton == null)
            {
                Row_InitialValue.SetButton = new VELRETORButton();
            }
            Row_InitialValue.SetButton.Name = "SBtn_" + i.ToString();
            Row_InitialValue.SetButton.Text = MSG_Language.MSG_Del;
            Row_InitialValue.SetButton.Click += new System.EventHandler(this.DelSetButton_Click);
            Row_InitialValue.SetButton.Enabled = !EditDisabled;
            parentPlcForm.AddControlEventToForm(Row_InitialValue.SetButton);
            Row_InitialValue.SetButton.BackColor = VELRETORColors.ActiveBackColor;

            // The controls are only positioned later, by SetControlLocation.
            this.MainPanel.Controls.Add(Row_InitialValue.Text);
            this.MainPanel.Controls.Add(Row_InitialValue.McdNumber);
            this.MainPanel.Controls.Add(Row_InitialValue.GroupBox);
            this.MainPanel.Controls.Add(Row_InitialValue.SetButton);
            RowList.Add(Row_InitialValue);
        }//AddControls
        #endregion

        #region ControlNumber
        /// <summary>
        /// Grows or shrinks RowList to the given count, clamped at 0. Shrinking removes rows from
        /// the end, and each removed row is unregistered, removed from the panel and disposed.
        /// </summary>
        private int ControlNumber
        {
            set
            {
                if (value < 0)
                    value = 0;
                if (LastControlNumber < value)
                {
                    for (int i = LastControlNumber; i < value; i++)
                    {
                        AddControls(i);
                    }
                }
                else
                {
                    for (int i = LastControlNumber - 1; i >= value; i--)
                    {
                        parentPlcForm.RemoveControlEventToForm(RowList[i].Text);
                        this.MainPanel.Controls.Remove(RowList[i].Text);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].McdNumber);
                        this.MainPanel.Controls.Remove(RowList[i].McdNumber);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].GroupBox);
                        this.MainPanel.Controls.Remove(RowList[i].GroupBox);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].SetButton);
                        this.MainPanel.Controls.Remove(RowList[i].SetButton);
                        RowList[i].Text.Dispose();
                        RowList[i].McdNumber.Dispose();
                        RowList[i].GroupBox.Dispose();
                        RowList[i].SetButton.Dispose();
                        RowList.RemoveAt(i);
                    }
                }
                // Kept equal to RowList.Count; SetControlLocation and vScroll_ValueChanged read it
                // as the number of rows built.
                LastControlNumber = value;
            }
        }//ControlNumber
        #endregion

        #region Modified
        /// <summary>
        /// The assigned value is ignored; any assignment fires the modify event.
        /// </summary>
        private bool Modified
        {
            set
            {
                EventmodifyFire();
            }
        }//Modified
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container, which owns the two file dialogs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }//Dispose

        /// <summary>
        /// Designer-generated setup of the file dialogs, the Import and Export buttons and the
        /// language box, with their resources and click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MCodesView));
            this.velretorSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.velretorOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.BExport = new TelmeDor.VELRETORButton();
            this.BImport = new TelmeDor.VELRETORButton();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            //
            // velretorSaveFileDialog1
            //
            this.velretorSaveFileDialog1.FileName = "";
            this.velretorSaveFileDialog1.Filter = "";
            this.velretorSaveFileDialog1.FilterIndex = 1;
            this.velretorSaveFileDialog1.InitialDirectory = "";
            //
            // velretorOpenFileDialog1
            //
            this.velretorOpenFileDialog1.FileName = "";
            this.velretorOpenFileDialog1.Filter = "";
            this.velretorOpenFileDialog1.FilterIndex = 1;
            this.velretorOpenFileDialog1.InitialDirectory = "";
            //
            // BExport
            //
            this.BExport.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BExport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Sunken;
            this.BExport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BExport.GlyphImage = null;
            this.BExport.ImageChangeClick = true;
            this.BExport.ImageChecked = false;
            this.BExport.ImageFromTwoBitmap = false;
            this.BExport.ImageNextText = false;
            resources.ApplyResources(this.BExport, "BExport");
            this.BExport.Multiline = false;
            this.BExport.Name = "BExport";
            this.BExport.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BExport.VisibleFocus = true;
            this.BExport.Click += new System.EventHandler(this.BExport_Click);
            //
            // BImport
            //
            this.BImport.BorderColor = System.Drawing.SystemColors.GrayText;
            this.BImport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Sunken;
            this.BImport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.BImport.GlyphImage = null;
            this.BImport.ImageChangeClick = true;
            this.BImport.ImageChecked = false;
            this.BImport.ImageFromTwoBitmap = false;
            this.BImport.ImageNextText = false;
            resources.ApplyResources(this.BImport, "BImport");
            this.BImport.Multiline = false;
            this.BImport.Name = "BImport";
            this.BImport.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.BImport.VisibleFocus = true;
            this.BImport.Click += new System.EventHandler(this.BImport_Click);
            //
            // comboBox1
            //
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            // MCodesView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.BImport);
            this.Controls.Add(this.BExport);
            this.Name = "MCodesView";
            this.ResumeLayout(false);
        }//InitializeComponent
        #endregion
	}
}
