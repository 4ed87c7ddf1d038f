/*
 * Edits a table of up to 1000 numbered PLC messages (numbers 0 to 999). Each message has a
 * priority digit, a text before and a text after an optional number-format placeholder, and the
 * texts are kept for every language listed in comboBox1. Messages live in PLCMessagesList, keyed
 * by number, with per-language text arrays indexed by the language's position in comboBox1. A
 * fixed pool of row editors shows a window of numbers that starts at vScroll.Value; each edit in a
 * row writes back into the list. Messages are read and written through the project stream
 * (Open/Save), per-language .mes text files (Compile, Import/Export) and an all-language .msl
 * binary file. SetLanguageListItems must run before any messages are loaded, because the text
 * arrays are sized from the language count, and SetFatherForm must run before the first paint,
 * because building rows registers them with that form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using TelmeDor;
using CalraDor;

namespace RaldeRex
{
    public partial class PlcMessageView : PlcAddins
    {
        /// <summary>
        /// Signature of the callback that EditDisabled asks whether editing is currently disabled.
        /// </summary>
        public delegate bool ClassCallback();
        /// <summary>
        /// Set through SetCallBack; while it is null, EditDisabled reports true.
        /// </summary>
        private PlcMessageView.ClassCallback CallBack;

        /// <summary>
        /// Items offered in each row's format combo box, in parallel with VariableText: the entry
        /// at index i is shown to the user, and VariableText[i] is what gets stored. For example
        /// "0.00" at index 3 is stored as "{*0:F2}".
        /// </summary>
        public static string[] ComboBoxText = { "", "0", "0.0", "0.00", "0.000", "0.0000", "0.00000", "00%" };
        /// <summary>
        /// Stored placeholder strings, in parallel with ComboBoxText. Index 0, "{}", means no
        /// placeholder: GetStringFromListItem leaves it out of the output line, and SetMessageLabel
        /// shows no preview for it.
        /// </summary>
        public static string[] VariableText = { "{}", "{#0:F0}", "{*0:F1}", "{*0:F2}", "{*0:F3}", "{*0:F4}", "{*0:F5}", "{*0:P2}" };

        /// <summary>
        /// One message. MsgI and MsgII hold one entry per language, indexed by position in
        /// comboBox1.Items. Because the arrays are references, copies of the struct taken from the
        /// SortedList still share the same text arrays.
        /// </summary>
        public struct MessagesStruct
        {
            /// <summary>
            /// Message number, used as the key in PLCMessagesList. It is -1 when MessageToString
            /// could not parse a line, and callers skip such results.
            /// </summary>
            public int Number;
            /// <summary>
            /// Priority, kept to 0..9 by the row's NumericUpDown. It must stay a single digit,
            /// because MessageToString reads exactly one character after '$'.
            /// </summary>
            public int Prior;
            /// <summary>
            /// Text before the placeholder, one entry per language.
            /// </summary>
            public string[] MsgI;
            /// <summary>
            /// One of the VariableText strings, or "" when a parsed line had no braces. An empty
            /// value maps to combo index 0 when shown.
            /// </summary>
            public string Variable;
            /// <summary>
            /// Text after the placeholder, one entry per language.
            /// </summary>
            public string[] MsgII;
        };

        // The compiled List for Error Messages
        private SortedList<int, MessagesStruct> PLCMessagesList = new SortedList<int, MessagesStruct>();

        // VScroll Bar
        private VScrollBar vScroll = new VScrollBar();
        /// <summary>
        /// Position of "en-US" in comboBox1.Items, or -1 when it is absent. GetStringFromListItem
        /// uses it as a fallback when a message has no text in the language being written.
        /// </summary>
        private int indexDefUS = -1;

        // The Scroll Length
        private readonly int scrollsize = 18;

        // The Label with the Message
        private VELRETORLabel labelMessage = new VELRETORLabel();

        //// The Main Panel for All Controls

        private VELRETORPanel MainPanel = new VELRETORPanel();

        // Column Header on Panel for Message Numbers
        private VELRETORButton CHNumber = new VELRETORButton();

        // Column Header on Panel for Message Text Prior
        private VELRETORColumnHeader CHPrior = new VELRETORColumnHeader();

        // Column Header on Panel for Message Text I
        private VELRETORColumnHeader CHMsgI = new VELRETORColumnHeader();

        // Column Header on Panel for Message Variables
        private VELRETORColumnHeader CHVariable = new VELRETORColumnHeader();

        // Column Header on Panel for Message Text II
        private VELRETORColumnHeader CHMsgII = new VELRETORColumnHeader();

        // The Controls for Panel
        private Size ControlSize = new Size(1, 1);

        // If all init is done
        private bool AfterLoad = false;

        // If We MOve the VScrollbar
        private bool Scrolling = false;
        /// <summary>
        /// Cleared while vScroll_ValueChanged refills the rows. When it is false, SetValueFromEdit
        /// does nothing, so row refreshes are not stored back as edits.
        /// </summary>
        private bool ReFreshAll = true;

        // How many Controls to Add on Panel
        private int LastControlNumber = 0;

        // The Message wich we are edit
        private int intMessage = 0;

        // The Selected Font
        public override Font Font
        {
            // Reads the current font; only the setter below does extra work.
            get { return base.Font; }
            set
            {
                // When Config.GetPlatformCE is false the font is always applied. On CE it is
                // applied only when the name, size or style actually differs.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;
                    SetStaticControlFont();
                    // Resetting the cached size to 1x1 makes the following OnResize treat both
                    // width and height as changed, so the rows are rebuilt and laid out again for
                    // the new font height.
                    ControlSize = new Size(1, 1);
                    OnResize(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Editors for one visible line. A row is not tied to a message number: its controls are
        /// refilled with whichever number sits at its position in the scroll window.
        /// </summary>
        private struct Row
        {
            public VELRETORLabel MsgNumber;
            public NumericUpDown PriorBox;
            public NumericTextBox MsgI;
            public ComboBox Variable;
            public NumericTextBox MsgII;
        };

        /// <summary>
        /// Language whose column the rows were last loaded from. comboBox1_SelectedIndexChanged
        /// passes it to SaveCurrentList before it switches to the new language.
        /// </summary>
        private string SelectedLanguage = "";


        // The Panel for All Controls
        private List<Row> RowList = new List<Row>();

        // Constructor
        public PlcMessageView()
        {
            // The designer controls must exist before anything below touches comboBox1 or the
            // buttons.
            InitializeComponent();
            this.SuspendLayout();

            // Localized captions in MSG_Language follow the application's culture.
            MSG_Language.Culture = Language.Culture;

            // DropDownList makes the language selector pick-only, so SelectedIndex always points
            // to a listed language or is -1.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AutoScroll = false;
            MainPanel.AutoScroll = true;
            MainPanel.AutoScrollMargin = new Size(0, 0);
            // Goes through the Font override, which also sets the fonts of the static controls.
            // AfterLoad is still false here, so the resize it triggers does no layout.
            this.Font = new Font(this.Font.Name, 12.0f, this.Font.Style);

            this.CHNumber.Text = MSG_Language.MSG_Number;
            this.CHPrior.Text = MSG_Language.MSG_Group;
            this.CHMsgI.Text = MSG_Language.MSG_Text_I;
            this.CHVariable.Text = MSG_Language.MSG_Var;
            this.CHMsgII.Text = MSG_Language.MSG_Text_II;

            this.BImport.Text = MSG_Language.BImport;
            this.BExport.Text = MSG_Language.BExport;

            this.BImportAll.Text = MSG_Language.BImportAll;
            this.BExportAll.Text = MSG_Language.BExportAll;

            // Any header resize re-lays out the whole table, because the row controls copy their
            // sizes and positions from the headers.
            this.CHMsgI.Resize += new EventHandler(CHAll_Resize);
            this.CHMsgII.Resize += new EventHandler(CHAll_Resize);
            this.CHNumber.Resize += new EventHandler(CHAll_Resize);
            this.CHPrior.Resize += new EventHandler(CHAll_Resize);
            this.CHVariable.Resize += new EventHandler(CHAll_Resize);
            // Scrolling refills the existing rows with the messages in the new window instead of
            // creating controls.
            this.vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);

            // Tries to select the current culture as the editing language; PlcMessageView_Load
            // repeats this after the list has been filled.
            this.comboBox1.SelectedItem = Language.Culture.ToString();

            this.ResumeLayout();
        }

        /// <summary>
        /// Appends the languages in order; their positions become the indexes of the MsgI/MsgII
        /// arrays, so this should run before any messages are loaded. If nothing is selected
        /// afterwards, the first language is chosen.
        /// </summary>
        public void SetLanguageListItems(string[] LanguageList)
        {
            for (int i = 0; i < LanguageList.Length; i++)
            {
                string Lang = LanguageList[i];
                this.comboBox1.Items.Add(Lang);
                // If "en-US" appears more than once, the index of the last occurrence is kept.
                if (Lang == "en-US")
                    indexDefUS = this.comboBox1.Items.Count - 1;
            }
            // Setting SelectedIndex fires comboBox1_SelectedIndexChanged, which records the
            // selection in SelectedLanguage.
            if (this.comboBox1.SelectedItem == null)
            {
                if (this.comboBox1.Items.Count > 0)
                    this.comboBox1.SelectedIndex = 0;
            }
        }

        // The Scroll Change handler
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            // Both flags stop the row editors' change handlers from treating the programmatic
            // updates below as user edits.
            Scrolling = true;
            ReFreshAll = false;

            this.SuspendLayout();
            for (int i = 0; i < LastControlNumber; i++)
            {
                // Row i shows message number i + vScroll.Value, padded to three digits. For
                // example, with Value 40, row 2 shows "042"; the edit handlers later parse this
                // text back into the key.
                RowList[i].MsgNumber.Text = ((i + vScroll.Value).ToString()).PadLeft(3, '0');
                if (PLCMessagesList.ContainsKey(i + vScroll.Value))
                {
                    // Shows the stored priority and the texts of the selected language for this
                    // number.
                    RowList[i].PriorBox.Value = PLCMessagesList[i + vScroll.Value].Prior;
                    RowList[i].MsgI.Text = PLCMessagesList[i + vScroll.Value].MsgI[comboBox1.SelectedIndex];
                    RowList[i].MsgII.Text = PLCMessagesList[i + vScroll.Value].MsgII[comboBox1.SelectedIndex];
                    // The format combo starts at index 0 and moves to the VariableText entry that
                    // matches the stored string exactly. A value with no match, such as "", stays
                    // at 0.
                    try
                    {
                        RowList[i].Variable.SelectedIndex = 0;
                        for (int Index = 0; Index < VariableText.Length; Index++)
                        {
                            if (PLCMessagesList[i + vScroll.Value].Variable == VariableText[Index])
                            {
                                RowList[i].Variable.SelectedIndex = Index;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        RowList[i].Variable.SelectedIndex = 0;
                    }
                }
                else
                {
                    // A number that is not in the list shows as an empty row; the number label
                    // still shows its value.
                    RowList[i].PriorBox.Value = 0;
                    RowList[i].MsgI.Text = "";
                    RowList[i].Variable.SelectedIndex = 0;
                    RowList[i].MsgII.Text = "";
                }
            }
            // Refreshes the preview label for the row that last had focus, since that row may now
            // show a different message.
            SetMessageLabel(intMessage);
            this.ResumeLayout();

            // Restored only after all rows are filled, so edits made after this point are stored
            // again.
            ReFreshAll = true;
            Scrolling = false;
        }

        // Compile
        public void Compile(string fileName)
        {
            // Strips a trailing ".plc" in any letter case. For example "Line.plc" becomes "Line",
            // and the output is then "Line.<language>.mes" for each language.
            if (fileName.Length > 4 && fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
            {
                fileName = fileName.Remove(fileName.Length - 4, 4);
            }
            // With "" the helper resolves to the currently selected language.
            SaveCurrentList("");
            StreamWriter f = null;
            string cc = "";
            for (int ii = 0; ii < comboBox1.Items.Count; ii++)
            {
                // Each language gets its own file, and ii is also that language's index into the
                // text arrays.
                ListCopy(comboBox1.Items[ii].ToString(), "Current");
                try
                {
                    // Checked before the file is written, so the file-modified event can tell new
                    // files from overwritten ones.
                    bool fileExists = new FileInfo(fileName + "." + comboBox1.Items[ii].ToString() + ".mes").Exists;
                    f = new StreamWriter(fileName + "." + comboBox1.Items[ii].ToString() + ".mes", false, Encoding.UTF8, 512);
                    // Numbers are written in ascending order, and only keys 0..999 are considered;
                    // each one becomes a single line from GetStringFromListItem.
                    for (int i = 0; i < 1000; i++)
                    {
                        if (PLCMessagesList.ContainsKey(i))
                        {
                            // Passing true lets a message that is empty in this language fall back
                            // to its en-US texts in the compiled file.
                            cc = GetStringFromListItem(i, ii, true);
                            f.WriteLine(cc);
                        }
                    }
                    f.Close();
                    // Fired once for each language file after it has been closed.
                    VELRETOREventClass.EventFileModifiedFire(fileName + "." + comboBox1.Items[ii].ToString() + ".mes", fileExists);
                }
                catch (Exception ex)
                {
                    // A failure on one language is reported, and the loop continues with the next
                    // language.
                    VELRETORMessageBox.Show(this.Bounds, ex.Message);
                }
            }
            // Afterwards the selected language is recorded again as SelectedLanguage.
            CopyToOriginalList("");
        }

        //// EVENTS

        private void CHAll_Resize(object sender, EventArgs e)
        {
            // Set position of the controls
            SetControlLocation();
        }

        // Open
        public override void Open(BinaryReader br, int fileVersion)
        {

            //Clear the list
            Clear();
            // Earlier messages are dropped first, so the loaded data replaces rather than merges.
            // Versions below 17 read only the base part.
            base.Open(br, fileVersion);
            // Version 17 has four sections in a fixed order (en-US, de-DE, hu-HU, sk-SK), each
            // ending with "EndErrorText" and carrying no language header.
            if (fileVersion == 17)
            {
                SaveCurrentList("");
                // vScroll is reset to the top before each section.
                for (int k = 0; k < 4; k++)
                {
                    vScroll.Value = 0;
                    // Stays -1 when the section's language is not in comboBox1; MessageToString
                    // then keeps the number, priority and placeholder but no text.
                    int DestIndex = -1;
                    string srcLang = "en-US";
                    if (k == 1)
                        srcLang = "de-DE";
                    if (k == 2)
                        srcLang = "hu-HU";
                    if (k == 3)
                        srcLang = "sk-SK";
                    for (int j = 0; j < comboBox1.Items.Count; j++)
                    {
                        if (comboBox1.Items[j].ToString() == srcLang)
                        {
                            DestIndex = j;
                            break;
                        }
                    }
                    string TmpStr = "";
                    // Read the strings
                    do
                    {
                        try
                        {
                            TmpStr = br.ReadString();

                            // A later line with the same number replaces the earlier entry.
                            // Because MessageToString copies the texts of an existing entry, texts
                            // already read from earlier sections are kept.
                            MessagesStruct tmpM = MessageToString(TmpStr, DestIndex);
                            if (tmpM.Number >= 0)
                            {
                                if (PLCMessagesList.ContainsKey(tmpM.Number))
                                    PLCMessagesList.Remove(tmpM.Number);
                                PLCMessagesList.Add(tmpM.Number, tmpM);
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            // A section ending without "EndErrorText" ends the block instead of
                            // repeating the read.
                            TmpStr = "EndErrorText";
                        }
                        catch { }
                    } while (TmpStr != "EndErrorText");
                    // Called after each section with the section's language as target.
                    ListCopy("Current", srcLang);
                }
                // Fills the rows once the whole stream has been read.
                CopyToOriginalList("");
                vScroll_ValueChanged(vScroll, new EventArgs());
            }

            // Later versions use the layout written by Save: for each language, its name, then
            // message lines, then "EndLanguageErrorText", and finally "EndAllErrorText".
            if (fileVersion > 17)
            {
                string TmpStr = "";
                SaveCurrentList("");

                string srcLang = "";
                int newLoad = -1;
                int DestIndex = -1;
                do
                {
                    // newLoad = -1 marks that the next string read is a language name rather than
                    // a message line.
                    vScroll.Value = 0;
                    newLoad = -1;
                    TmpStr = "";
                    // Read the strings
                    do
                    {
                        try
                        {
                            TmpStr = br.ReadString();
                            // After the last language, the closing "EndAllErrorText" is read as a
                            // header; the inner loop's condition then ends both loops.
                            if (newLoad < 0)
                            {
                                srcLang = TmpStr;
                                // "en-GB" data is loaded into the "en-US" column.
                                if (srcLang == "en-GB")
                                    srcLang = "en-US";
                                DestIndex = -1;
                                for (int j = 0; j < comboBox1.Items.Count; j++)
                                {
                                    if (comboBox1.Items[j].ToString() == srcLang)
                                    {
                                        DestIndex = j;
                                        break;
                                    }
                                }
                                // Every following string until the section end is parsed as a
                                // message line.
                                newLoad = 0;
                            }
                            else
                            {
                                MessagesStruct tmpM = MessageToString(TmpStr, DestIndex);
                                if (tmpM.Number >= 0)
                                {
                                    if (PLCMessagesList.ContainsKey(tmpM.Number))
                                        PLCMessagesList.Remove(tmpM.Number);
                                    PLCMessagesList.Add(tmpM.Number, tmpM);
                                }
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            // A stream that ends early finishes both loops instead of reading past
                            // the end.
                            TmpStr = "EndAllErrorText";
                        }
                        catch { }
                    } while (TmpStr != "EndLanguageErrorText" && TmpStr != "EndAllErrorText");
                    // Only a properly closed section is passed to ListCopy for its language.
                    if (TmpStr == "EndLanguageErrorText")
                        ListCopy("Current", srcLang);
                } while (TmpStr != "EndAllErrorText");
                srcLang = "";
                // Clears the recorded language and resolves it again to the current selection.
                CopyToOriginalList("");
                vScroll_ValueChanged(vScroll, new EventArgs());
            }
        }

        // Save 
        public void Save(BinaryWriter bw, string fileName)
        {
            // Same trailing ".plc" check as Compile; the name is not used further in this method.
            if (fileName.Length > 4 && fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
            {
                fileName = fileName.Remove(fileName.Length - 4, 4);
            }
            // With "" the helper resolves to the currently selected language.
            SaveCurrentList("");
            string cc;
            for (int ii = 0; ii < comboBox1.Items.Count; ii++)
            {
                // Each section starts with the language name, which Open and BImportAll match
                // against comboBox1 to find the array index.
                bw.Write(comboBox1.Items[ii].ToString());
                ListCopy(comboBox1.Items[ii].ToString(), "Current");
                for (int i = 0; i < 1000; i++)
                {
                    if (PLCMessagesList.ContainsKey(i))
                    {
                        // Passing false stores the texts exactly as held for this language, with
                        // no en-US fallback.
                        cc = GetStringFromListItem(i, ii, false);
                        bw.Write(cc);
                    }
                }
                // Closes the section, so Open hands it to ListCopy for that language.
                bw.Write("EndLanguageErrorText");
            }
            // Ends the whole block; Open reads it as the next language header and stops.
            bw.Write("EndAllErrorText");
            CopyToOriginalList("");
        }

        /// <summary>
        /// Builds one line "NNN $P " + MsgI + placeholder + MsgII for message i in language column
        /// index. For example message 7 with priority 3, "Temp ", "{*0:F1}" and " C" gives "007 $3
        /// Temp {*0:F1} C", which MessageToString parses back into the same fields.
        /// </summary>
        private string GetStringFromListItem(int i, int index, bool mayDefUS)
        {
            string TmpConvert = "";
            bool useDefUS = false;
            // The fallback applies only when both texts are empty in this language and an en-US
            // column exists; both texts are then taken from en-US together.
            if (mayDefUS)
            {
                if (PLCMessagesList[i].MsgI[index].Length == 0 && PLCMessagesList[i].MsgII[index].Length == 0)
                    if (indexDefUS != -1)
                        useDefUS = true;
            }

            // Three-digit padding only lengthens shorter numbers; the parser reads all digits up
            // to the first space.
            TmpConvert = TmpConvert + i.ToString().PadLeft(3, '0');
            TmpConvert = TmpConvert + " $";
            TmpConvert = TmpConvert + PLCMessagesList[i].Prior.ToString();
            TmpConvert = TmpConvert + " ";
            if (useDefUS)
                TmpConvert = TmpConvert + PLCMessagesList[i].MsgI[indexDefUS];
            else
                TmpConvert = TmpConvert + PLCMessagesList[i].MsgI[index];

            // "{}" marks "no placeholder" and is left out, so such lines contain no braces.
            if (PLCMessagesList[i].Variable != VariableText[0])
                TmpConvert = TmpConvert + PLCMessagesList[i].Variable;

            if (useDefUS)
                TmpConvert = TmpConvert + PLCMessagesList[i].MsgII[indexDefUS];
            else
                TmpConvert = TmpConvert + PLCMessagesList[i].MsgII[index];

            return TmpConvert;
        }

        // Compare with a similar class
        public void Compare(PlcMessageView s)
        {

        }

        //// Panel and form resize HANDLER

        protected override void OnResize(EventArgs e)
        {
            // Layout runs only when the size really changed and after the first paint has built
            // the static controls.
            if (ControlSize.Width != this.Width || ControlSize.Height != this.Height)
            {
                if (AfterLoad)
                {
                    // A width change only stretches the panel and label and moves the scroll bar
                    // to the right edge.
                    if (ControlSize.Width != this.Width)
                    {
                        MainPanel.Width = this.ClientRectangle.Width - this.scrollsize - 2;
                        labelMessage.Width = this.ClientRectangle.Width - 2;
                        vScroll.Bounds = new Rectangle(this.ClientRectangle.Width - this.scrollsize - 1,
                                                this.ClientRectangle.Height - MainPanel.Height,
                                                this.scrollsize, MainPanel.Height - this.scrollsize);
                    }

                    if (ControlSize.Height != this.Height)
                    {
                        // Number of rows that fit below the label. For example, a client height of
                        // 400, a label bottom of 53, scrollsize 18 and a header height of 25 give
                        // (400-53-18-25)/25 = 12 rows. The ControlNumber setter creates or
                        // disposes rows to match.
                        this.ControlNumber = (((this.ClientRectangle.Height - labelMessage.Top - labelMessage.Height - this.scrollsize - CHNumber.Height) / CHNumber.Height));

                        // The scroll bar is hidden only when at least 1000 rows fit, which would
                        // show every number at once.
                        if (1000 > LastControlNumber)
                        {
                            vScroll.Visible = true;
                            // A scroll bar can only reach Maximum - LargeChange + 1. With the
                            // default LargeChange of 10, the +9 makes the top reachable value 1000
                            // - rows. For example, 12 rows give Maximum 997, a top value of 988,
                            // and rows that show 988..999.
                            vScroll.Maximum = 1000 - LastControlNumber + 9;
                            // After the number of rows grows, the current top may lie past the new
                            // reachable limit, so it is pulled back.
                            if (vScroll.Value > vScroll.Maximum - vScroll.LargeChange + 1)
                                vScroll.Value = vScroll.Maximum - vScroll.LargeChange + 1;
                        }
                        else
                        {
                            vScroll.Visible = false;
                        }

                        // Rows must be laid out before the scroll bar is sized from
                        // MainPanel.Height, which SetControlLocation sets.
                        SetControlLocation();

                        vScroll.Bounds = new Rectangle(this.ClientRectangle.Width - this.scrollsize - 1,
                                                this.ClientRectangle.Height - MainPanel.Height,
                                                this.scrollsize, MainPanel.Height - this.scrollsize);
                        // Newly created rows get their contents for the current window here.
                        vScroll_ValueChanged(vScroll, new System.EventArgs());
                    }
                    // Remembering the size prevents repeated layout for the same size.
                    ControlSize = this.Size;
                }
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Invoked from the first OnPaint rather than from a Load event; it builds the label,
        /// headers and panel and gives them colours and fixed widths.
        /// </summary>
        private void PlcMessageView_Load(object sender, System.EventArgs e)
        {
            this.SuspendLayout();

            // Label for Comments
            this.labelMessage.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            // The preview label uses a bold version of the language selector's font.
            this.labelMessage.Font = new Font(comboBox1.Font.Name, comboBox1.Font.Size, FontStyle.Bold);
            this.labelMessage.BackColor = VELRETORColors.ActiveBackColor;
            // Sent to the back so it does not cover the controls around it.
            labelMessage.SendToBack();
            // Add a Control for the Form
            if (this.Controls.Contains(this.labelMessage) == false)
            {
                this.Controls.Add(this.labelMessage);
            }
            SetMessageLabel(intMessage);

            this.MainPanel.Controls.Add(this.CHNumber);
            this.MainPanel.Controls.Add(this.CHPrior);
            this.MainPanel.Controls.Add(this.CHMsgI);
            this.MainPanel.Controls.Add(this.CHVariable);
            this.MainPanel.Controls.Add(this.CHMsgII);

            // The Column Headers
            this.CHNumber.BackColor = VELRETORColors.ActiveBackColor;
            this.CHPrior.BackColor = VELRETORColors.ActiveBackColor;
            this.CHMsgI.BackColor = VELRETORColors.ActiveBackColor;
            this.CHVariable.BackColor = VELRETORColors.ActiveBackColor;
            this.CHMsgII.BackColor = VELRETORColors.ActiveBackColor;
            this.MainPanel.BackColor = VELRETORColors.ActiveBackColor;
            this.comboBox1.BackColor = VELRETORColors.EditBackColor;

            this.Controls.Add(this.vScroll);
            SetStaticControlFont();
            this.Controls.Add(this.MainPanel);

            // The fixed widths below are the column widths. Every row control copies its size from
            // the matching header in SetControlLocation.
            this.comboBox1.Width = 100;

            this.BImport.Size = new Size(100, comboBox1.Height);
            this.BExport.Size = new Size(100, comboBox1.Height);

            this.BImportAll.Size = new Size(100, comboBox1.Height);
            this.BExportAll.Size = new Size(100, comboBox1.Height);

            // Header heights follow the combo box height, which depends on the font, so rows grow
            // when the font does.
            this.CHNumber.Size = new Size(60, comboBox1.Height);
            this.CHPrior.Size = new Size(50, comboBox1.Height);
            this.CHMsgI.Size = new Size(250, comboBox1.Height);
            this.CHVariable.Size = new Size(100, comboBox1.Height);
            this.CHMsgII.Size = new Size(250, comboBox1.Height);
            // The list is filled by now, so selecting the culture can succeed where the
            // constructor's attempt could not.
            if (comboBox1.Items.Contains(Language.Culture.ToString()))
                this.comboBox1.SelectedItem = Language.Culture.ToString();

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Puts the view's font on the selector, buttons and headers; row fonts are set in
        /// SetControlLocation.
        /// </summary>
        private void SetStaticControlFont()
        {
            this.comboBox1.Font = Font;
            // The label keeps a bold copy, as in PlcMessageView_Load.
            this.labelMessage.Font = new Font(comboBox1.Font.Name, comboBox1.Font.Size, FontStyle.Bold);

            this.BImport.Font = Font;
            this.BExport.Font = Font;

            this.BImportAll.Font = Font;
            this.BExportAll.Font = Font;

            this.CHNumber.Font = Font;
            this.CHPrior.Font = Font;
            this.CHMsgI.Font = Font;
            this.CHVariable.Font = Font;
            this.CHMsgII.Font = Font;
        }

        // Set the location for all controls
        private void SetControlLocation()
        {
            // Layout: a top strip with the language selector and buttons, then the preview label,
            // then MainPanel with headers and rows spaced evenly in it.
            this.SuspendLayout();
            // The Large text on top
            this.labelMessage.Bounds = new Rectangle(1, 1 + this.comboBox1.Height + 2,
                            this.ClientRectangle.Width - 2, this.comboBox1.Height);

            // Fit MainPanel to form
            this.MainPanel.Height = this.ClientRectangle.Height - 2 * this.comboBox1.Height - 2;
            // The panel starts under the selector strip and the label, two combo heights plus
            // small gaps from the top.
            this.MainPanel.Location = new Point(0, 1 + 2 * this.comboBox1.Height + 2);

            // Reseize Y between conrols
            int diff = ((this.MainPanel.Height - 20 - (this.LastControlNumber + 1) * this.CHNumber.Height) / (this.LastControlNumber + 2));

            //Change the positions
            this.comboBox1.Location = new Point(1, 1);
            // Buttons follow the selector from left to right with 10-pixel gaps.
            this.BImport.Location = new Point(comboBox1.Location.X + comboBox1.Width + 10, 1);
            this.BExport.Location = new Point(BImport.Location.X + BImport.Width + 10, 1);

            this.BImportAll.Location = new Point(BExport.Location.X + BExport.Width + 10, 1);
            this.BExportAll.Location = new Point(BImportAll.Location.X + BImportAll.Width + 10, 1);

            // diff is the vertical gap that spreads spare panel height evenly. For example, a
            // panel height of 350, 12 rows and a header height of 25 give (350-20-13*25)/14 = 0.
            // When diff is negative the header stays at y 0, and adding AutoScrollPosition.X keeps
            // the headers aligned when the panel is scrolled sideways.
            if (diff < 0)
                this.CHNumber.Location = new Point(comboBox1.Location.X + this.MainPanel.AutoScrollPosition.X, 0);
            else
                this.CHNumber.Location = new Point(comboBox1.Location.X + this.MainPanel.AutoScrollPosition.X, diff);
            // Columns are chained left to right with 5-pixel gaps, each starting where the
            // previous header ends.
            this.CHPrior.Location = new Point(this.CHNumber.Location.X + this.CHNumber.Width + 5,
                                                this.CHNumber.Location.Y);
            this.CHMsgI.Location = new Point(this.CHPrior.Location.X + this.CHPrior.Width + 5,
                                                this.CHPrior.Location.Y);

            this.CHVariable.Location = new Point(this.CHMsgI.Location.X + this.CHMsgI.Width + 5,
                                                this.CHMsgI.Location.Y);

            this.CHMsgII.Location = new Point(this.CHVariable.Location.X + this.CHVariable.Width + 5,
                                                this.CHVariable.Location.Y);

            // Add a Control for the Panel
            for (int n = 0; n < RowList.Count; n++)
            {
                //Fonts for all control
                RowList[n].MsgNumber.Size = this.CHNumber.Size;
                // Each row control copies its size from its header, so resizing a header resizes
                // the whole column.
                RowList[n].PriorBox.Size = this.CHPrior.Size;
                RowList[n].MsgI.Size = this.CHMsgI.Size;
                RowList[n].Variable.Size = this.CHVariable.Size;
                RowList[n].MsgII.Size = this.CHMsgII.Size;

                // Fonts are reapplied here because rows created after a font change would
                // otherwise keep the default font.
                RowList[n].MsgNumber.Font = this.Font;
                RowList[n].PriorBox.Font = this.Font;
                RowList[n].MsgI.Font = this.Font;
                RowList[n].Variable.Font = this.Font;
                RowList[n].MsgII.Font = this.Font;
                // The first row sits one header height plus diff below the headers.
                if (n == 0)
                {
                    RowList[0].MsgNumber.Location = new Point(this.CHNumber.Location.X, this.CHNumber.Location.Y + this.CHNumber.Height + diff);
                    RowList[0].PriorBox.Location = new Point(this.CHPrior.Location.X, this.CHPrior.Location.Y + this.CHPrior.Height + diff);
                    RowList[0].MsgI.Location = new Point(this.CHMsgI.Location.X, this.CHMsgI.Location.Y + this.CHMsgI.Height + diff);
                    RowList[0].Variable.Location = new Point(this.CHVariable.Location.X, this.CHVariable.Location.Y + this.CHVariable.Height + diff);
                    RowList[0].MsgII.Location = new Point(this.CHMsgII.Location.X, this.CHMsgII.Location.Y + this.CHMsgII.Height + diff);
                }
                else
                {
                    // Each later row sits diff below the previous one, and all its controls share
                    // the number label's y.
                    RowList[n].MsgNumber.Location = new Point(RowList[n - 1].MsgNumber.Location.X,
                                                            (RowList[n - 1].MsgNumber.Top + RowList[n - 1].MsgNumber.Height + diff));
                    RowList[n].PriorBox.Location = new Point(RowList[n - 1].PriorBox.Location.X,
                                                            RowList[n].MsgNumber.Location.Y);
                    RowList[n].MsgI.Location = new Point(RowList[n - 1].MsgI.Location.X,
                                                            RowList[n].MsgNumber.Location.Y);
                    RowList[n].Variable.Location = new Point(RowList[n - 1].Variable.Location.X,
                                                            RowList[n].MsgNumber.Location.Y);
                    RowList[n].MsgII.Location = new Point(RowList[n - 1].MsgII.Location.X,
                                                            RowList[n].MsgNumber.Location.Y);
                }
            }
            this.ResumeLayout(false);
        }

        //  The Export List button handler
        private void BExport_Click(object sender, EventArgs e)
        {
            // Save the file
            this.velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterMes;
            // The suggested file name includes the selected language, for example
            // "Export_de-DE.mes".
            string defName = "Export_";
            if (comboBox1.SelectedItem != null)
                defName = defName + comboBox1.SelectedItem.ToString();
            defName = defName + ".mes";
            this.velretorSaveFileDialog1.FileName = defName;
            // Yes button was pressed
            if (this.velretorSaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Save the file
                if (this.velretorSaveFileDialog1.FileName == null)
                {
                    // No file to save
                }
                else
                {
                    // The file to save
                    try
                    {
                        // Adds ".mes" when the chosen name does not already end with it in any
                        // letter case.
                        if (this.velretorSaveFileDialog1.FileName.Length < 4 ||
                            this.velretorSaveFileDialog1.FileName.Substring(this.velretorSaveFileDialog1.FileName.Length - 4).ToLower() != ".mes".ToLower())
                        {
                            this.velretorSaveFileDialog1.FileName = this.velretorSaveFileDialog1.FileName + ".mes";
                        }
                        // Checked before the writer creates or overwrites the file, for the
                        // file-modified event.
                        bool fileExists = new FileInfo(this.velretorSaveFileDialog1.FileName).Exists;
                        using (StreamWriter f = new StreamWriter(this.velretorSaveFileDialog1.FileName, false, Encoding.UTF8, 512))
                        {
                            for (int i = 0; i < 1000; i++)
                            {
                                if (PLCMessagesList.ContainsKey(i))
                                {
                                    // Writes only the selected language column, with en-US
                                    // fallback for messages that are empty in it.
                                    f.WriteLine(GetStringFromListItem(i, comboBox1.SelectedIndex, true));
                                }
                            }
                            f.Close();
                            VELRETOREventClass.EventFileModifiedFire(this.velretorSaveFileDialog1.FileName, fileExists);
                        }
                    }
                    catch (Exception ex)
                    {
                        VELRETORMessageBox.Show(this.Bounds, ex.Message);
                    }
                }
            }
        }

        // The import button handler
        private void BImport_Click(object sender, EventArgs e)
        {
            // Importing a .mes file fills only the selected language and merges into the existing
            // messages; the list is not cleared.
            this.velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterMes;

            this.velretorOpenFileDialog1.FileName = "";
            if (this.velretorOpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Save the file
                if (this.velretorOpenFileDialog1.FileName != null)
                {
                    // The user must confirm; No is the default button, and any answer other than
                    // Yes cancels the import.
                    if (VELRETORMessageBox.Show(parentPlcForm, CommonText.TextImportThisFile + "\r\n" + this.velretorOpenFileDialog1.FileName,
                        MSG_Language.BImport, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    {
                        return;
                    }
                    // The file to read
                    using (StreamReader f = new StreamReader(this.velretorOpenFileDialog1.FileName, Config.EncodingDefault, true, 512))
                    {
                        // Scrolls to the top before the list changes.
                        this.vScroll.Value = 0;
                        // The body runs once even for an empty file. A null or unparsable line
                        // gives Number -1 and is skipped.
                        do
                        {
                            try
                            {
                                // Config.EncodingDefault is used unless the file starts with a
                                // byte-order mark.
                                string TmpStr = f.ReadLine();
                                MessagesStruct tmpM = MessageToString(TmpStr, comboBox1.SelectedIndex);
                                if (tmpM.Number >= 0)
                                {
                                    if (PLCMessagesList.ContainsKey(tmpM.Number))
                                        PLCMessagesList.Remove(tmpM.Number);
                                    PLCMessagesList.Add(tmpM.Number, tmpM);
                                }
                            }
                            catch { }
                        } while (f.EndOfStream == false);
                        f.Close();
                        // Setting Modified fires the modify event; the value itself is not stored.
                        Modified = true;
                    }
                }
                // Runs for every confirmed dialog result, then the rows are refilled from the
                // updated list.
                SaveCurrentList(comboBox1.SelectedItem.ToString());
                vScroll_ValueChanged(vScroll, new EventArgs());
            }
        }

        /// <summary>
        /// Parses one "NNN $P text{placeholder}text" line into a MessagesStruct and writes its
        /// texts into language column index. When index is -1 or out of range, only the number,
        /// priority and placeholder are kept. Any exception yields Number -1, which callers skip.
        /// </summary>
        private MessagesStruct MessageToString(string MsgString, int index)
        {
            MessagesStruct tmpMesStruct = new MessagesStruct();
            // Number stays -1 when the line has no space, so such lines are rejected by the
            // callers.
            tmpMesStruct.Number = -1;
            tmpMesStruct.Prior = 0;
            // New arrays sized to the language count, filled with "" so that languages not touched
            // below are empty rather than null.
            if (tmpMesStruct.MsgI == null)
                tmpMesStruct.MsgI = new string[comboBox1.Items.Count];
            if (tmpMesStruct.MsgII == null)
                tmpMesStruct.MsgII = new string[comboBox1.Items.Count];

            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                tmpMesStruct.MsgI[i] = "";
                tmpMesStruct.MsgII[i] = "";
            }
            tmpMesStruct.Variable = "";

            try
            {
                // The digits before the first space are the number. For example "007 $3 Temp"
                // gives 7 and leaves "$3 Temp".
                for (int i = 0; i < MsgString.Length; i++)
                {
                    if (MsgString[i] == ' ')
                    {
                        tmpMesStruct.Number = Convert.ToInt32(MsgString.Substring(0, i));
                        MsgString = MsgString.Remove(0, i + 1);
                        // For a number that already exists, the texts of all languages are copied
                        // element by element, so importing one language keeps the others. Priority
                        // and placeholder are not copied and come only from this line.
                        if (!PLCMessagesList.ContainsKey(tmpMesStruct.Number))
                            break;
                        for (int j = 0; j < comboBox1.Items.Count; j++)
                        {
                            tmpMesStruct.MsgI[j] = PLCMessagesList[tmpMesStruct.Number].MsgI[j];
                            tmpMesStruct.MsgII[j] = PLCMessagesList[tmpMesStruct.Number].MsgII[j];
                        }
                        break;
                    }
                }

                // An empty remainder throws here and lands in the catch, which gives Number -1.
                if (MsgString[0] == '$')
                {
                    // The single character after '$' minus 48 (the code of '0') is the priority.
                    // For example '3' gives 3. Priorities above 9 cannot be encoded this way.
                    tmpMesStruct.Prior = Convert.ToInt32(MsgString[1]) - 48;
                    // Removes '$', the digit and the following space.
                    MsgString = MsgString.Remove(0, 3);
                }

                // The whole remainder is the first text until a placeholder is found below.
                if (index > -1 && comboBox1.Items.Count > index)
                    tmpMesStruct.MsgI[index] = MsgString;

                if (index > -1 && comboBox1.Items.Count > index)
                    tmpMesStruct.MsgII[index] = "";
                // Scans from the end for the last '}'. The text after it becomes MsgII, and the
                // text before the matching '{' becomes MsgI. For example "Temp {*0:F1} C" gives
                // "Temp ", "{*0:F1}" and " C".
                for (int i = MsgString.Length - 1; i > -1; i--)
                {
                    if (MsgString[i] == '}')
                    {
                        // Set even when no '{' is found, in which case MsgI still holds the whole
                        // remainder.
                        if (index > -1 && comboBox1.Items.Count > index)
                            tmpMesStruct.MsgII[index] = MsgString.Substring(i + 1, MsgString.Length - (i + 1));

                        // Find the 2. '{'
                        for (int j = i - 1; j > -1; j--)
                            if (MsgString[j] == '{')
                            {
                                // Both braces are kept, so the value can match a VariableText
                                // entry.
                                tmpMesStruct.Variable = MsgString.Substring(j, i - j + 1);
                                if (index > -1 && comboBox1.Items.Count > index)
                                    tmpMesStruct.MsgI[index] = MsgString.Substring(0, j);
                                break;
                            }
                        break;
                    }
                }
            }
            catch
            {
                // Resets every field, so a failed parse leaves no partial data in the result.
                tmpMesStruct.Number = -1;
                tmpMesStruct.Prior = 0;
                if (index > -1 && comboBox1.Items.Count > index)
                    tmpMesStruct.MsgI[index] = "";
                if (index > -1 && comboBox1.Items.Count > index)
                    tmpMesStruct.MsgII[index] = "";
                tmpMesStruct.Variable = "";
            }
            return tmpMesStruct;
        }

        /// <summary>
        /// Disposes the dialogs and the controls this view created itself, and empties both lists
        /// when the window handle goes away.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Remove from this
            if (velretorSaveFileDialog1 != null)
                velretorSaveFileDialog1.Dispose();
            velretorSaveFileDialog1 = null;

            // Remove from this
            if (velretorOpenFileDialog1 != null)
                velretorOpenFileDialog1.Dispose();
            velretorOpenFileDialog1 = null;

            // Drops the reference to the parent form set by SetFatherForm.
            parentPlcForm = null;

            if (vScroll != null)
                vScroll.Dispose();

            if (labelMessage != null)
                labelMessage.Dispose();

            if (MainPanel != null)
                MainPanel.Dispose();

            if (CHNumber != null)
                CHNumber.Dispose();

            if (CHPrior != null)
                CHPrior.Dispose();

            if (CHMsgI != null)
                CHMsgI.Dispose();

            if (CHVariable != null)
                CHVariable.Dispose();

            if (CHMsgII != null)
                CHMsgII.Dispose();

            // Only emptied here; the list objects stay in place.
            if (PLCMessagesList != null)
                PLCMessagesList.Clear();

            if (RowList != null)
                RowList.Clear();

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// The first paint builds the static controls and then forces a full resize so the rows are
        /// created.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!AfterLoad)
            {
                // Set before the calls below, because OnResize lays out only when AfterLoad is
                // true.
                AfterLoad = true;
                PlcMessageView_Load(this, new EventArgs());
                // ControlSize is still 1x1 at this point, so both the width and height branches
                // run.
                this.OnResize(new EventArgs());
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Runs when the editing language changes: the previous language is passed to
        /// SaveCurrentList, the new one is recorded, and the rows are refilled from the new
        /// language's column.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Empty on the first selection, when no earlier language exists to save.
            if (SelectedLanguage != "")
                SaveCurrentList(SelectedLanguage);
            // Records the new selection as SelectedLanguage.
            CopyToOriginalList("");
            if (AfterLoad)
                vScroll_ValueChanged(vScroll, new EventArgs());
        }

        /// <summary>
        /// "" resolves to the selected language. The call goes to ListCopy with "Current" as
        /// target, and the name is remembered as SelectedLanguage.
        /// </summary>
        private void CopyToOriginalList(string LanguageString)
        {
            if (LanguageString == "")
                if (comboBox1 != null && comboBox1.SelectedItem != null)
                    LanguageString = comboBox1.SelectedItem.ToString();
            ListCopy(LanguageString, "Current");
            // Keeps SelectedLanguage in step with what was last loaded, for the next language
            // switch.
            SelectedLanguage = LanguageString;
        }

        /// <summary>
        /// "" resolves to the selected language, which becomes ListCopy's target, with "Current" as
        /// source.
        /// </summary>
        private void SaveCurrentList(string LanguageString)
        {
            if (LanguageString == "")
                if (comboBox1 != null && comboBox1.SelectedItem != null)
                    LanguageString = comboBox1.SelectedItem.ToString();
            ListCopy("Current", LanguageString);
        }

        private void ListCopy(string FromList, string ToList)
        {

        }

        /// <summary>
        /// Must be called before the first paint: AddControls and the ControlNumber setter register
        /// rows with this form.
        /// </summary>
        public void SetFatherForm(VELRETORFormPanel iFatherForm)
        {
            this.parentPlcForm = iFatherForm;
        }

        //// Set the edit disable to this edit panel (if we are the only one who write this messages)
        public void SetEditDisabled(bool iDisable)
        {
            // The language selector stays enabled, so other languages can still be viewed while
            // editing is disabled.
            this.comboBox1.Enabled = true;
            this.BImport.Enabled = !iDisable;
            this.BExport.Enabled = !iDisable;
            this.BImportAll.Enabled = !iDisable;
            this.BExportAll.Enabled = !iDisable;
            this.CHNumber.Enabled = !iDisable;
            this.CHPrior.Enabled = !iDisable;
            this.CHMsgI.Enabled = !iDisable;
            this.CHVariable.Enabled = !iDisable;
            this.CHMsgII.Enabled = !iDisable;

            // Only existing rows are changed here; rows created later read EditDisabled themselves
            // in AddControls.
            for (int i = 0; i < RowList.Count; i++)
            {
                RowList[i].MsgNumber.Enabled = !iDisable;
                RowList[i].PriorBox.Enabled = !iDisable;
                RowList[i].MsgI.Enabled = !iDisable;
                RowList[i].Variable.Enabled = !iDisable;
                RowList[i].MsgII.Enabled = !iDisable;
            }
        }

        /// <summary>
        /// Returns the stored entry, whose arrays are shared with the list. For an unknown number
        /// it returns a new entry with "" for every language, priority 0 and a null Variable.
        /// </summary>
        public MessagesStruct GetAllLanguageText(int MessageNumber)
        {
            MessagesStruct Ret = new MessagesStruct();
            if (PLCMessagesList.ContainsKey(MessageNumber))
                Ret = PLCMessagesList[MessageNumber];
            else
            {
                // The new entry is not added to the list.
                Ret.Number = MessageNumber;
                Ret.MsgI = new string[comboBox1.Items.Count];
                Ret.MsgII = new string[comboBox1.Items.Count];
                for (int i = 0; i < comboBox1.Items.Count; i++)
                {
                    Ret.MsgI[i] = "";
                    Ret.MsgII[i] = "";
                }
            }
            return Ret;
        }

        /// <summary>
        /// Replaces any existing entry under MessageNumber with Ret as given; Ret.Number is not
        /// checked against the key.
        /// </summary>
        public void SetAllLanguageText(int MessageNumber, MessagesStruct Ret)
        {
            if (PLCMessagesList.ContainsKey(MessageNumber))
                PLCMessagesList.Remove(MessageNumber);
            PLCMessagesList.Add(MessageNumber, Ret);

            // The rows are refilled only after the first paint, once they exist.
            CopyToOriginalList("");
            if (AfterLoad)
                vScroll_ValueChanged(vScroll, new EventArgs());
        }

        /// <summary>
        /// Empties the messages and blanks the visible rows. Open calls this before reading.
        /// </summary>
        public void Clear()
        {
            if (PLCMessagesList.Count > 0)
            {
                PLCMessagesList.Clear();
            }
            // A new list replaces the emptied one.
            PLCMessagesList = new SortedList<int, MessagesStruct>();

            // Each row now shows its number with empty fields.
            vScroll_ValueChanged(vScroll, new EventArgs());
        }

        // Write all languages to single (1) file
        private void BExportAll_Click(object sender, EventArgs e)
        {
            // Save the file
            this.velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterMsl;
            // Exports every language into one binary .msl file, in the same layout Save writes
            // into the project stream.
            this.velretorSaveFileDialog1.FileName = "ExportAllText.msl";
            // Yes button was pressed
            if (this.velretorSaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Save the file
                if (this.velretorSaveFileDialog1.FileName != null)
                {
                    // Adds ".msl" when the chosen name does not already end with it in any letter
                    // case.
                    if (this.velretorSaveFileDialog1.FileName.Length < 4 ||
                        this.velretorSaveFileDialog1.FileName.Substring(this.velretorSaveFileDialog1.FileName.Length - 4).ToLower() != ".msl".ToLower())
                    {
                        this.velretorSaveFileDialog1.FileName = this.velretorSaveFileDialog1.FileName + ".msl";
                    }
                    bool fileExists = new FileInfo(this.velretorSaveFileDialog1.FileName).Exists;
                    // FileMode.Create replaces any existing file of that name.
                    using (BinaryWriter bw = new BinaryWriter(File.Open(this.velretorSaveFileDialog1.FileName, FileMode.Create)))
                    {
                        // With "" the helper resolves to the currently selected language.
                        SaveCurrentList("");
                        string cc = "";
                        for (int ii = 0; ii < comboBox1.Items.Count; ii++)
                        {
                            bw.Write(comboBox1.Items[ii].ToString());

                            ListCopy(comboBox1.Items[ii].ToString(), "Current");

                            for (int i = 0; i < 1000; i++)
                            {
                                if (PLCMessagesList.ContainsKey(i))
                                {
                                    // Passing false writes texts without en-US fallback, so the
                                    // file round-trips exactly through BImportAll.
                                    cc = GetStringFromListItem(i, ii, false);
                                    bw.Write(cc);
                                }
                            }

                            // Section and block markers match those that Open and BImportAll look
                            // for.
                            bw.Write("EndLanguageErrorText");
                        }
                        bw.Write("EndAllErrorText");
                        CopyToOriginalList("");
                        bw.Close();
                        VELRETOREventClass.EventFileModifiedFire(this.velretorSaveFileDialog1.FileName, fileExists);
                    }
                }
            }
        }

        // Read all languages from single (1) file
        private void BImportAll_Click(object sender, EventArgs e)
        {
            // Reads a file written by BExportAll and replaces all messages, after the user
            // confirms.
            this.velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterMsl;

            this.velretorOpenFileDialog1.FileName = "";
            if (this.velretorOpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Save the file
                if (this.velretorOpenFileDialog1.FileName != null)
                {
                    // Cancels unless the user answers Yes; No is the default button.
                    if (VELRETORMessageBox.Show(parentPlcForm, CommonText.TextImportThisFile + "\r\n" + this.velretorOpenFileDialog1.FileName,
                        MSG_Language.BImportAll, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    {
                        return;
                    }
                    // The file to read
                    using (BinaryReader br = new BinaryReader(File.Open(this.velretorOpenFileDialog1.FileName, FileMode.Open)))
                    {
                        string TmpStr = "";
                        SaveCurrentList("");

                        string srcLang = "";
                        int newLoad = -1;
                        int DestIndex = -1;
                        // Unlike the single-language import, the existing messages are discarded
                        // before reading.
                        PLCMessagesList.Clear();
                        do
                        {
                            this.vScroll.Value = 0;
                            newLoad = -1;
                            TmpStr = "";
                            // Read the strings
                            do
                            {
                                try
                                {
                                    TmpStr = br.ReadString();
                                    // Strings that are exactly "\r\n" are skipped, so they neither
                                    // count as a header nor as a message.
                                    if (TmpStr != "\r\n")
                                    {
                                        if (newLoad < 0)
                                        {
                                            // Unlike Open, "en-GB" is not mapped here; a language
                                            // missing from comboBox1 gives DestIndex -1, so only
                                            // its numbers, priorities and placeholders are kept.
                                            srcLang = TmpStr;
                                            DestIndex = -1;
                                            for (int j = 0; j < comboBox1.Items.Count; j++)
                                            {
                                                if (comboBox1.Items[j].ToString() == srcLang)
                                                {
                                                    DestIndex = j;
                                                    break;
                                                }
                                            }
                                            newLoad = 0;
                                        }
                                        else
                                        {
                                            // Same replace-on-duplicate rule as Open.
                                            MessagesStruct tmpM = MessageToString(TmpStr, DestIndex);
                                            if (tmpM.Number >= 0)
                                            {
                                                if (PLCMessagesList.ContainsKey(tmpM.Number))
                                                    PLCMessagesList.Remove(tmpM.Number);
                                                PLCMessagesList.Add(tmpM.Number, tmpM);
                                            }
                                        }
                                    }
                                }
                                catch (EndOfStreamException)
                                {
                                    // A file that ends without its final marker ends both loops.
                                    TmpStr = "EndAllErrorText";
                                }
                                catch { }
                            } while (TmpStr != "EndLanguageErrorText" && TmpStr != "EndAllErrorText");
                            // Only sections closed by "EndLanguageErrorText" are passed to
                            // ListCopy.
                            if (TmpStr == "EndLanguageErrorText")
                                ListCopy("Current", srcLang);
                        } while (TmpStr != "EndAllErrorText");
                        CopyToOriginalList("");
                        vScroll_ValueChanged(vScroll, new EventArgs());
                        Modified = true;
                        br.Close();
                    }
                }
                // Runs for every confirmed dialog result, as in BImport_Click.
                SaveCurrentList(comboBox1.SelectedItem.ToString());
                vScroll_ValueChanged(vScroll, new EventArgs());
            }
        }

        /// <summary>
        /// Moves the window by exactly one message per call; only the sign of Delta is used, and
        /// Clicks is ignored.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScroll == null)
                return;
            int Pos = vScroll.Value;
            // A negative Delta (wheel turned toward the user) moves down to higher numbers.
            if (Delta < 0)
                Pos++;
            else
                Pos--;
            // Clamped to the highest value the scroll bar can reach, Maximum - LargeChange + 1, as
            // in OnResize.
            if (Pos > vScroll.Maximum - (vScroll.LargeChange - 1))
                Pos = vScroll.Maximum - (vScroll.LargeChange - 1);
            if (Pos < vScroll.Minimum)
                Pos = vScroll.Minimum;
            vScroll.Value = Pos;
        }

        private VELRETORFormPanel parentPlcForm;

        /// <summary>
        /// Assigning any value fires the modify event; there is no getter.
        /// </summary>
        private bool Modified
        {
            set
            {
                this.EventmodifyFire();
            }
        }

        /// <summary>
        /// Sets how many rows exist: rows are added at the end, or removed from the end and
        /// disposed, until the count matches. It needs parentPlcForm.
        /// </summary>
        private int ControlNumber
        {
            set
            {
                // Too little height gives a negative count, which becomes 0.
                if (value < 0)
                    value = 0;
                // New rows take the next indexes, so each row's name suffix matches its position
                // in RowList.
                if (LastControlNumber < value)
                {
                    this.SuspendLayout();
                    for (int i = LastControlNumber; i < value; i++)
                        AddControls(i);
                    this.ResumeLayout();
                }
                else
                {
                    this.SuspendLayout();
                    // Runs from the last row backward, so RemoveAt always takes the end of the
                    // list and the remaining indexes stay valid.
                    for (int i = LastControlNumber - 1; i >= value; i--)
                    {
                        // Each control is unregistered from the parent form before it is removed
                        // from the panel and disposed.
                        parentPlcForm.RemoveControlEventToForm(RowList[i].MsgNumber);
                        MainPanel.Controls.Remove(RowList[i].MsgNumber);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].PriorBox);
                        MainPanel.Controls.Remove(RowList[i].PriorBox);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].MsgI);
                        MainPanel.Controls.Remove(RowList[i].MsgI);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].Variable);
                        MainPanel.Controls.Remove(RowList[i].Variable);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].MsgII);
                        MainPanel.Controls.Remove(RowList[i].MsgII);
                        RowList[i].MsgNumber.Dispose();
                        RowList[i].PriorBox.Dispose();
                        RowList[i].MsgI.Dispose();
                        RowList[i].Variable.Dispose();
                        RowList[i].MsgII.Dispose();
                        RowList.RemoveAt(i);
                    }
                    this.ResumeLayout();
                }
                // Kept equal to RowList.Count.
                LastControlNumber = value;
            }
        }

        /// <summary>
        /// Builds one row's five controls, registers each with the parent form, places them in
        /// MainPanel and appends the row. Names end in "_" + RowIndex, which the edit handlers
        /// parse to find the row.
        /// </summary>
        private void AddControls(int RowIndex)
        {
            // Label for message number
            Row row = new Row();
            if (row.MsgNumber == null)
                row.MsgNumber = new VELRETORLabel();
            row.MsgNumber.BorderStyle = VELRETORLabel.tBorderStyle.Single;
            row.MsgNumber.Name = "MsgNumber_" + RowIndex.ToString();
            // Filled from the current scroll position; vScroll_ValueChanged later fills the rest
            // of the row.
            row.MsgNumber.Text = ((RowIndex + vScroll.Value).ToString()).PadLeft(3, '0');
            // EditDisabled asks the callback; without one it is true, so new rows start disabled.
            row.MsgNumber.Enabled = !EditDisabled;
            this.parentPlcForm.AddControlEventToForm(row.MsgNumber);
            row.MsgNumber.BackColor = VELRETORColors.ActiveBackColor;
            this.MainPanel.Controls.Add(row.MsgNumber);

            // The variable if priory of message
            if (row.PriorBox == null)
                row.PriorBox = new NumericUpDown();
            // 0..9 keeps the priority a single digit, which the "$P" encoding requires.
            row.PriorBox.Minimum = 0;
            row.PriorBox.Maximum = 9;
            row.PriorBox.Value = 0;
            // The handler reads the row index from this name, for example "PriorBox_3" gives row
            // 3.
            row.PriorBox.Name = "PriorBox_" + RowIndex.ToString();
            row.PriorBox.ValueChanged += new EventHandler(PriorBox_ValueChanged);
            row.PriorBox.Enabled = !EditDisabled;
            this.parentPlcForm.AddControlEventToForm(row.PriorBox);
            row.PriorBox.BackColor = VELRETORColors.EditBackColor;
            this.MainPanel.Controls.Add(row.PriorBox);

            // Label I for each row
            if (row.MsgI == null)
            {
                row.MsgI = new NumericTextBox();
                row.MsgI.AllEnabled = true;
            }
            row.MsgI.BorderStyle = BorderStyle.Fixed3D;
            row.MsgI.Name = "MsgI_" + RowIndex.ToString();
            row.MsgI.TextChanged += new EventHandler(MsgI_TextChanged);
            row.MsgI.GotFocus += new EventHandler(MsgI_GotFocus);
            row.MsgI.Enabled = !EditDisabled;
            this.parentPlcForm.AddControlEventToForm(row.MsgI);
            row.MsgI.BackColor = VELRETORColors.EditBackColor;
            MainPanel.Controls.Add(row.MsgI);

            //// For special variablel

            // ComboBox
            if (row.Variable == null)
                row.Variable = new ComboBox();
            // The items match ComboBoxText one to one, so a selected index also indexes
            // VariableText.
            for (int i = 0; i < ComboBoxText.Length; i++)
                row.Variable.Items.Add(ComboBoxText[i]);
            // Index 0 means no placeholder.
            row.Variable.SelectedIndex = 0;
            row.Variable.DropDownStyle = ComboBoxStyle.DropDownList;
            row.Variable.Name = "Variable_" + RowIndex.ToString();
            row.Variable.GotFocus += new EventHandler(Variable_GotFocus);
            row.Variable.SelectedIndexChanged += new EventHandler(Variable_SelectedIndexChanged);
            row.Variable.Enabled = !EditDisabled;
            this.parentPlcForm.AddControlEventToForm(row.Variable);
            row.Variable.BackColor = VELRETORColors.EditBackColor;
            MainPanel.Controls.Add(row.Variable);

            // Label II for each row
            if (row.MsgII == null)
            {
                row.MsgII = new NumericTextBox();
                row.MsgII.AllEnabled = true;
            }
            row.MsgII.BorderStyle = BorderStyle.Fixed3D;
            row.MsgII.Name = "MsgII_" + RowIndex.ToString();
            row.MsgII.TextChanged += new EventHandler(MsgII_TextChanged);
            row.MsgII.GotFocus += new EventHandler(MsgII_GotFocus);
            row.MsgII.Enabled = !EditDisabled;
            this.parentPlcForm.AddControlEventToForm(row.MsgII);
            row.MsgII.BackColor = VELRETORColors.EditBackColor;
            MainPanel.Controls.Add(row.MsgII);

            // Appended last, so the row index equals its position in RowList.
            RowList.Add(row);
        }

        /// <summary>
        /// Reading it asks the callback, or gives true when none is set. Writing it enables or
        /// disables the controls through SetEditDisabled.
        /// </summary>
        public bool EditDisabled
        {
            get
            {
                bool Disabled = true;
                if (CallBack != null)
                    Disabled = CallBack();
                return Disabled;
            }
            set
            {
                SetEditDisabled(value);
            }
        }

        /// <summary>
        /// Stores the callback that EditDisabled calls each time it is read.
        /// </summary>
        public void SetCallBack(ClassCallback callback)
        {
            this.CallBack = callback;
        }

        /// <summary>
        /// Passes the clicked number label's text, such as "042", to EventSendMsg subscribers.
        /// </summary>
        private void MsgNumber_DoubleClick(object sender, EventArgs e)
        {
            this.EventSendMsgFire(((VELRETORLabel)sender).Text);
        }

        /// <summary>
        /// Receives the text of a number label.
        /// </summary>
        public delegate void EventSendMsgDelegate(string LabelText);

        /// <summary>
        /// Backing delegate for EventSendMsg.
        /// </summary>
        private EventSendMsgDelegate _rSendMsg;

        public event EventSendMsgDelegate EventSendMsg
        {
            add
            {
                this._rSendMsg += value;
            }
            remove
            {
                this._rSendMsg -= value;
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void EventSendMsgFire(string LabelText)
        {
            if (this._rSendMsg != null)
                this._rSendMsg(LabelText);
        }

        /// <summary>
        /// Stores a changed priority for the message shown in this row, creating the entry with
        /// empty texts when the number is new.
        /// </summary>
        private void PriorBox_ValueChanged(object sender, EventArgs e)
        {
            // Ignores the value changes that vScroll_ValueChanged makes itself.
            if (Scrolling)
                return;
            // The part of the control name after '_' is the row index; the number label's text is
            // the message key.
            int index = Convert.ToInt32(((NumericUpDown)sender).Name.Split('_')[1]);
            int MsgNumber = Convert.ToInt32(RowList[index].MsgNumber.Text);
            MessagesStruct tmpMesStruct = new MessagesStruct();
            tmpMesStruct.MsgI = new string[comboBox1.Items.Count];
            tmpMesStruct.MsgII = new string[comboBox1.Items.Count];
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                tmpMesStruct.MsgI[i] = "";
                tmpMesStruct.MsgII[i] = "";
            }
            // The stored struct is a copy, so it is removed and added again with the new priority.
            if (PLCMessagesList.ContainsKey(MsgNumber))
            {
                tmpMesStruct = PLCMessagesList[MsgNumber];
                PLCMessagesList.Remove(MsgNumber);
            }
            tmpMesStruct.Prior = (int)RowList[index].PriorBox.Value;
            PLCMessagesList.Add(MsgNumber, tmpMesStruct);
            // Rebuilds the entry from all of the row's fields and refreshes the preview label.
            this.SetValueFromEdit(index);
            Modified = true;
            return;
        }

        /// <summary>
        /// Focus on a row's first text points the preview label at that row.
        /// </summary>
        private void MsgI_GotFocus(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((TextBox)sender).Name.Split('_')[1]);
            SetMessageLabel(index);
        }

        /// <summary>
        /// Stores the first text for the selected language.
        /// </summary>
        private void MsgI_TextChanged(object sender, EventArgs e)
        {
            if (Scrolling)
                return;
            int index = Convert.ToInt32(((TextBox)sender).Name.Split('_')[1]);
            // ReFreshAll is true outside row refreshes.
            if (ReFreshAll)
            {
                Modified = true;
                int MsgNumber = Convert.ToInt32(RowList[index].MsgNumber.Text);
                if (PLCMessagesList.ContainsKey(MsgNumber))
                {
                    // The list indexer returns a copy of the struct, but MsgI is a shared array,
                    // so this write changes the stored message directly.
                    PLCMessagesList[MsgNumber].MsgI[comboBox1.SelectedIndex] = ((Control)sender).Text;
                    this.SetMessageLabel(index);
                }
                else
                {
                    // A number not yet in the list is created from the row's contents.
                    this.SetValueFromEdit(index);
                }
            }
            else
            {
                this.SetValueFromEdit(index);
            }

            Modified = true;
        }

        /// <summary>
        /// Focus on the format combo points the preview label at that row.
        /// </summary>
        private void Variable_GotFocus(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((ComboBox)sender).Name.Split('_')[1]);
            SetMessageLabel(index);
        }

        /// <summary>
        /// Stores the newly chosen placeholder, mapped through VariableText, for the message in
        /// this row.
        /// </summary>
        private void Variable_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Scrolling)
                return;
            int index = Convert.ToInt32(((ComboBox)sender).Name.Split('_')[1]);
            int MsgNumber = Convert.ToInt32(RowList[index].MsgNumber.Text);
            MessagesStruct tmpMesStruct = new MessagesStruct();
            tmpMesStruct.MsgI = new string[comboBox1.Items.Count];
            tmpMesStruct.MsgII = new string[comboBox1.Items.Count];
            for (int i = 0; i < comboBox1.Items.Count; i++)
            {
                tmpMesStruct.MsgI[i] = "";
                tmpMesStruct.MsgII[i] = "";
            }
            if (PLCMessagesList.ContainsKey(MsgNumber))
            {
                tmpMesStruct = PLCMessagesList[MsgNumber];
                PLCMessagesList.Remove(MsgNumber);
            }
            // The combo index selects the stored string, for example index 3 gives "{*0:F2}".
            tmpMesStruct.Variable = VariableText[RowList[index].Variable.SelectedIndex];
            PLCMessagesList.Add(MsgNumber, tmpMesStruct);
            this.SetValueFromEdit(index);
            Modified = true;
            return;
        }
        /// <summary>
        /// Focus on the second text points the preview label at that row.
        /// </summary>
        private void MsgII_GotFocus(object sender, EventArgs e)
        {
            int index = Convert.ToInt32(((TextBox)sender).Name.Split('_')[1]);
            SetMessageLabel(index);
        }

        /// <summary>
        /// Same as MsgI_TextChanged, for the text after the placeholder.
        /// </summary>
        private void MsgII_TextChanged(object sender, EventArgs e)
        {
            if (Scrolling)
                return;
            int index = Convert.ToInt32(((TextBox)sender).Name.Split('_')[1]);
            if (ReFreshAll)
            {
                Modified = true;
                int MsgNumber = Convert.ToInt32(RowList[index].MsgNumber.Text);
                if (PLCMessagesList.ContainsKey(MsgNumber))
                {
                    // Written into the shared MsgII array of the stored entry.
                    PLCMessagesList[MsgNumber].MsgII[comboBox1.SelectedIndex] = ((Control)sender).Text;
                    this.SetMessageLabel(index);
                }
                else
                {
                    this.SetValueFromEdit(index);
                }
            }
            else
            {
                this.SetValueFromEdit(index);
            }
            Modified = true;
        }

        /// <summary>
        /// Rebuilds the message for row Index from all of its controls and stores it under the
        /// number shown in the row. The other languages' texts are kept by reusing the existing
        /// arrays.
        /// </summary>
        private void SetValueFromEdit(int Index)
        {
            // Skipped during row refreshes.
            if (ReFreshAll)
            {
                Modified = true;
                MessagesStruct tmpMesStruct = new MessagesStruct();
                tmpMesStruct.Number = Convert.ToInt32(RowList[Index].MsgNumber.Text);
                tmpMesStruct.Prior = (int)RowList[Index].PriorBox.Value;
                tmpMesStruct.MsgI = new string[comboBox1.Items.Count];
                tmpMesStruct.MsgII = new string[comboBox1.Items.Count];
                for (int i = 0; i < comboBox1.Items.Count; i++)
                {
                    tmpMesStruct.MsgI[i] = "";
                    tmpMesStruct.MsgII[i] = "";
                }
                // For an existing number, the stored array itself is reused, so only the selected
                // language's slot changes.
                if (PLCMessagesList.ContainsKey(tmpMesStruct.Number))
                    tmpMesStruct.MsgI = PLCMessagesList[tmpMesStruct.Number].MsgI;
                // Throws when no language is selected, because the index is then -1.
                tmpMesStruct.MsgI[comboBox1.SelectedIndex] = RowList[Index].MsgI.Text;
                tmpMesStruct.Variable = VariableText[RowList[Index].Variable.SelectedIndex];
                if (PLCMessagesList.ContainsKey(tmpMesStruct.Number))
                    tmpMesStruct.MsgII = PLCMessagesList[tmpMesStruct.Number].MsgII;
                tmpMesStruct.MsgII[comboBox1.SelectedIndex] = RowList[Index].MsgII.Text;

                // Replaces the previous entry, because the list stores copies of the struct.
                if (PLCMessagesList.ContainsKey(tmpMesStruct.Number))
                    PLCMessagesList.Remove(tmpMesStruct.Number);
                PLCMessagesList.Add(tmpMesStruct.Number, tmpMesStruct);

                /// Set the Label to the new Message text
                this.SetMessageLabel(Index);

                // With "" the helper resolves to the currently selected language.
                this.SaveCurrentList("");
            }
        }

        /// <summary>
        /// Shows row index's message in the top label, with a preview of its placeholder. index is
        /// a row position, not a message number.
        /// </summary>
        private void SetMessageLabel(int index)
        {
            try
            {
                // Out-of-range rows, including before any row exists, blank the label.
                if (index < 0 || index >= RowList.Count)
                {
                    this.labelMessage.Text = "";
                    return;
                }
                // Remembered so vScroll_ValueChanged can refresh the same row after scrolling.
                intMessage = index;
                string FormText = "";
                string StrCheck = "";
                try
                {
                    // Removing '*' and '#' turns the stored placeholder into a plain .NET format
                    // string. For example "{*0:F2}" becomes "{0:F2}" and formats 123.456789 as
                    // "123.46".
                    StrCheck = VariableText[RowList[index].Variable.SelectedIndex].Replace("*", "");
                    StrCheck = StrCheck.Replace("#", "");
                    // "{}" is not a valid format string, so it is skipped, and the preview is
                    // empty for it.
                    if (StrCheck != "{}")
                        FormText = string.Format(StrCheck, 123.456789).Replace(",", ".");
                }
                catch
                {
                }
                // Shows the row's texts with the formatted sample value between them.
                this.labelMessage.Text = "Message" + RowList[index].MsgNumber.Text + ":  " +
                                    RowList[index].MsgI.Text + FormText + RowList[index].MsgII.Text;
            }
            catch
            {
                // On any failure the label falls back to the row index alone.
                if (index < 0 || index >= RowList.Count)
                    this.labelMessage.Text = "";
                else
                    this.labelMessage.Text = "Message" + index + ":";
            }
        }
    }
}
