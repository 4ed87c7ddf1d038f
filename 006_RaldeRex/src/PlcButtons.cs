/*
 * Edits, for each button slot and each language, a text and a square picture, in a scrolling grid
 * of reusable rows; it also reads, saves and exports that data. Texts sit in a sorted map from
 * slot number (0–31 for the F-labelled slots, 32 for one multiline free text) to a string array
 * with one entry per language, in comboBox1 order; pictures sit in a map from slot to a pixel
 * array. Only as many rows as fit the height are built, and vScroll_ValueChanged fills them with
 * the slots starting at the scroll value, while MsgI_TextChanged and the picture handlers write
 * edits back. Open reads three stream layouts chosen by file version, Save writes the newest, and
 * Compile emits per-language .btn files and per-slot .bmp files. Rows appear only after the first
 * paint, and SetFatherForm must be called before then.
 */
#region Using expressions
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using TelmeDor;
using CalraDor;
using AlnoTo;
using Language = TelmeDor.Language;
#endregion

namespace RaldeRex
{
    /// <summary>
    /// Each row shows slot i + vScroll.Value, so every slot lookup in the handlers below adds the
    /// scroll value to the row index.
    /// </summary>
    public class PlcButtons : PlcAddins
    {
        #region Variablenbereich
        /// <summary>
        /// Position of "en-US" in comboBox1, or -1 when that language is absent; Compile and
        /// BExport use that column when a text is empty.
        /// </summary>
        private int indexDefUS = -1;
        /// <summary>
        /// Width in pixels of the vertical scroll bar placed at the right edge.
        /// </summary>
        private readonly int scrollsize = 18;
        /// <summary>
        /// Column of the language shown, kept equal to comboBox1.SelectedIndex; every read and
        /// write of a text array uses it.
        /// </summary>
        private int SelIndex = 0;
        /// <summary>
        /// Side length of every stored picture; all slots share it, so once any picture exists a
        /// file of another size is refused. Open replaces it from the stream.
        /// </summary>
        private int BitmapSize = 65;
        /// <summary>
        /// Fixed side of each row's bitmap buffer, the row pitch (plus 2 pixels) and the largest
        /// picture side accepted by ReadBitmapSize and DoubleClickEvent.
        /// </summary>
        private int CtrlLocBmpSize = 65;
        /// <summary>
        /// Cleared together with Scrolling set while rows are refilled, so MsgI_TextChanged ignores
        /// the text assignments made by code.
        /// </summary>
        private bool ReFreshAll = true;
        // dictionary collection for list of text
        private SortedList<int, string[]> AllPLCButtonListText = new SortedList<int, string[]>();
        // dictionary collection for list of pictures
        private SortedList<int, int[]> AllPLCButtonListPics = new SortedList<int, int[]>();
        /// <summary>
        /// Answers EditDisabled; without it, editing counts as disabled.
        /// </summary>
        private PlcMessageView.ClassCallback CallBack;
        private VScrollBar vScroll = new VScrollBar();
        /// <summary>
        /// Holds the headers, labels and text boxes; pictures are painted onto it directly rather
        /// than placed as controls.
        /// </summary>
        private VELRETORPanel MainPanel = new VELRETORPanel();
        private VELRETORButton CHNumber = new VELRETORButton();
        private VELRETORColumnHeader CHMsgI = new VELRETORColumnHeader();
        private VELRETORColumnHeader CHMsgBitmap = new VELRETORColumnHeader();
        /// <summary>
        /// Size last handled by OnResize; starting at 1×1, and reset to it by the Font setter, it
        /// forces the next resize to redo the whole layout.
        /// </summary>
        private Size ControlSize = new Size(1, 1);
        /// <summary>
        /// Rows currently built, one per visible line; its count follows LastControlNumber.
        /// </summary>
        private List<Row> RowList = new List<Row>(); // list of all rows of panel
        /// <summary>
        /// Last mouse position over MainPanel, used by the click handlers to hit-test the painted
        /// pictures because Click passes no coordinates.
        /// </summary>
        private int MousePositionX, MousePositionY;
        /// <summary>
        /// True only while vScroll_ValueChanged refills rows.
        /// </summary>
        private bool Scrolling;
        /// <summary>
        /// Set by the first paint, which runs PlcMessageView_Load; OnResize layout and the refresh
        /// in comboBox1_SelectedIndexChanged wait for it.
        /// </summary>
        private bool AfterLoad;
        /// <summary>
        /// Write-only: assigning any value, true or false, raises the modify event; the value
        /// itself is not kept.
        /// </summary>
        private bool Modified
        {
            set
            {
                this.EventmodifyFire();
            }
        }
        /// <summary>
        /// Language shown before the latest combo change; empty until the first selection.
        /// </summary>
        private string SelectedLanguage = "";
        #endregion


        //**********************************************
        #region constructor

        public PlcButtons()
        {
            // Must run first, because the lines below configure comboBox1 and the buttons it
            // creates.
            InitializeComponent();
            SuspendLayout();
            // Resource strings follow the culture the rest of the program uses.
            MSG_Language.Culture = Language.Culture;
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            AllPLCButtonListPics = new SortedList<int, int[]>();
            // The control itself does not scroll; MainPanel and vScroll handle scrolling.
            AutoScroll = false;
            MainPanel.AutoScroll = true;
            // Goes through the overridden Font setter, which also restyles the static controls and
            // forces a full relayout.
            Font = new Font(Font.Name, 12, Font.Style);

            #region Resource
            CHNumber.Text = MSG_Language.MSG_Number;
            CHMsgI.Text = MSG_Language.MSG_Text_I;
            CHMsgBitmap.Text = "";
            BExport.Text = MSG_Language.BExport;
            BImport.Text = MSG_Language.BImport;
            BDel.Text = MSG_Language.BDelPicture;
            BDel.EnableStay = true;
            #endregion

            // A header width change moves every row column, so both headers trigger
            // SetControlLocation.
            CHMsgI.Resize += new EventHandler(CHAll_Resize);
            CHNumber.Resize += new EventHandler(CHAll_Resize);
            vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);
            // Matches only if the culture name is already an item; PlcMessageView_Load tries again
            // once the list is filled.
            comboBox1.SelectedItem = Language.Culture.ToString();
            // Clicks and double clicks on MainPanel are hit-tested against the painted pictures,
            // which Paint draws.
            MainPanel.DoubleClick += new EventHandler(MainPanel_DoubleClick);
            MainPanel.Click += new EventHandler(MainPanel_Click);
            MainPanel.MouseMove += new MouseEventHandler(MainPanel_MouseMove);
            MainPanel.Paint += new PaintEventHandler(MainPanel_Paint);
            ResumeLayout();
        }
        /// <summary>
        /// Appends language names, whose order becomes the column order of every text array. Arrays
        /// are sized from the item count when they are created, so the list should be complete
        /// before texts are loaded or typed. If "en-US" appears twice, the later one is recorded.
        /// When nothing is selected the first item is chosen, which sets SelIndex through
        /// comboBox1_SelectedIndexChanged.
        /// </summary>
        public void SetLanguageListItems(string[] LanguageList)
        {
            for (int i = 0; i < LanguageList.Length; i++)
            {
                string ss = LanguageList[i];
                comboBox1.Items.Add(ss);
                if (ss == "en-US")
                    indexDefUS = (comboBox1.Items.Count) - 1;
            }
            if (comboBox1.SelectedItem == null && comboBox1.Items.Count > 0)
                comboBox1.SelectedIndex = 0;
        }
        /// <summary>
        /// Refills each visible row from the data of slot i + vScroll.Value and invalidates its
        /// picture area; loads, edits and resizes call it to resync the view. Example: with 8 rows
        /// and value 25, row 0 shows slot 25 labelled "F26", and row 7 shows slot 32 labelled
        /// "Text" as a multiline box.
        /// </summary>
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            // Stops MsgI_TextChanged from treating the Text assignments below as user edits.
            Scrolling = true;
            ReFreshAll = false;
            SuspendLayout();
            for (int i = 0; i < LastControlNumber; i++)
            {
                // Slots 0–31 get the labels F01–F32; slot 32 is the free text.
                if (i + 1 + vScroll.Value < 33)
                {
                    RowList[i].MsgNumber.Text = "F" + (i + 1 + vScroll.Value).ToString().PadLeft(2, '0');
                    RowList[i].MsgI.Multiline = false;
                }
                else
                {
                    RowList[i].MsgNumber.Text = "Text";
                    RowList[i].MsgI.Multiline = true;
                }
                if (AllPLCButtonListText.ContainsKey(i + vScroll.Value))
                {
                    RowList[i].MsgI.Text = AllPLCButtonListText[i + vScroll.Value][SelIndex];
                }
                else
                {
                    // A slot with no text array shows an empty box.
                    RowList[i].MsgI.Text = "";
                }
                if (AllPLCButtonListPics.ContainsKey(i + vScroll.Value))
                {
                    int[] IntArray = AllPLCButtonListPics[i + vScroll.Value];
                    // Pixel (j, k) comes from index j*BitmapSize + k, column by column; Open,
                    // Save, Compile and DoubleClickEvent use the same order.
                    for (int j = 0; j < BitmapSize; j++)
                    {
                        for (int k = 0; k < BitmapSize; k++)
                        {
                            Color myRgbInt = WinCEAPI.TranslatorIntToColor(IntArray[((j * BitmapSize) + k)]);
                            RowList[i].BitmapBuffer.SetPixel(j, k, myRgbInt);
                        }
                    }
                }
                else
                {
                    int[] arraydef = new int[BitmapSize * BitmapSize];
                    for (int x = 0; x < BitmapSize; x++)
                    {
                        for (int y = 0; y < BitmapSize; y++)
                        {
                            Color cl = Color.Empty;
                            // With no picture, the row shows a black one-pixel frame around a
                            // BackColor interior to mark an empty slot.
                            if (x == 0 || x == BitmapSize - 1 || y == 0 || y == BitmapSize - 1)
                                cl = Color.Black;
                            else
                                cl = this.BackColor;
                            RowList[i].BitmapBuffer.SetPixel(x, y, cl);
                            arraydef[(x * BitmapSize) + y] = WinCEAPI.TranslatorColorToInt(cl);
                        }
                    }
                }
                // Only the picture area is invalidated; MainPanel_Paint draws BitmapBuffer there.
                MainPanel.Invalidate(new Rectangle(RowList[i].BitmapPanel.Location.X, RowList[i].BitmapPanel.Location.Y, RowList[i].BitmapPanel.Width, RowList[i].BitmapPanel.Height));
            }
            ResumeLayout();
            ReFreshAll = true;
            Scrolling = false;
        }
        #endregion
        //**********************************************
        #region ControlEvents

        private void CHAll_Resize(object sender, EventArgs e)
        {
            SetControlLocation();
        }

        /// <summary>
        /// Reads the button data that follows the base class's data, with a layout chosen by
        /// fileVersion: 17, 18–23, or 24 and later. Each layout stores texts per language as
        /// strings closed by marker strings; only 24 and later carry pictures. Texts for languages
        /// missing from comboBox1 are read but dropped (reIndex stays -1). An EndOfStreamException
        /// always propagates; other read errors are swallowed or only asserted. Each branch ends by
        /// refreshing the rows.
        /// </summary>
        public override void Open(BinaryReader br, int fileVersion)
        {
            // Cleared first so data from a previously opened file never mixes with the new one.
            Clear();
            base.Open(br, fileVersion);
            // fileversion 17 old coding
            if (fileVersion == 17)
            {
                SaveCurrentList();
                AllPLCButtonListText.Clear();

                // Version 17 holds four language blocks in the fixed order en-US, de-DE, hu-HU,
                // sk-SK, each with 32 slot strings followed by free-text lines up to
                // "EndErrorText".
                for (int LanguageList = 0; LanguageList < 4; LanguageList++)
                {
                    // Resets scrolling so the final refresh starts at slot 0.
                    vScroll.Value = 0;
                    int reIndex = -1;
                    string ss = "en-US";
                    if (LanguageList == 1)
                        ss = "de-DE";
                    if (LanguageList == 2)
                        ss = "hu-HU";
                    if (LanguageList == 3)
                        ss = "sk-SK";
                    for (int i = 0; i < comboBox1.Items.Count; i++)
                    {
                        if (comboBox1.Items[i].ToString() == ss)
                        {
                            reIndex = i;
                            break;
                        }
                    }
                    String LessString = "";
                    String LessString2 = "";
                    int dictionaryPos = 0;
                    do
                    {
                        // Read errors other than end of stream are swallowed. The loop exits on
                        // the end marker.
                        try
                        {
                            LessString2 = br.ReadString();
                            // The first 32 strings fill slots 0–31 for this language; a new slot
                            // array starts with "" in every language.
                            if (dictionaryPos < 32)
                            {
                                if (AllPLCButtonListText.ContainsKey(dictionaryPos))
                                {
                                    if (reIndex != -1)
                                    {
                                        AllPLCButtonListText[dictionaryPos][reIndex] = LessString2;
                                    }
                                }
                                else
                                {
                                    string[] addbuffer = new string[comboBox1.Items.Count];
                                    for (int i = 0; i < addbuffer.Length; i++)
                                    {
                                        addbuffer[i] = "";
                                    }
                                    if (reIndex != -1)
                                    {
                                        addbuffer[reIndex] = LessString2;
                                    }
                                    AllPLCButtonListText.Add(dictionaryPos, addbuffer);
                                }
                                dictionaryPos++;
                            }
                            else if (LessString2 != "EndErrorText")
                            {
                                // Each further string becomes one line of the free text, ending in
                                // CRLF without adding a second one.
                                if (LessString2.EndsWith("\r\n"))
                                {
                                    LessString += LessString2;
                                }
                                else
                                {
                                    LessString += LessString2 + "\r\n";
                                }
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            throw;
                        }
                        catch
                        {
                        }
                    } while (LessString2 != "EndErrorText");
                    // After the loop dictionaryPos is 32, so the collected lines land in the
                    // free-text slot.
                    if (AllPLCButtonListText.ContainsKey(dictionaryPos))
                    {
                        if (reIndex != -1)
                        {
                            AllPLCButtonListText[dictionaryPos][reIndex] = LessString;
                        }
                    }
                    else
                    {
                        string[] addbuffer = new string[comboBox1.Items.Count];
                        for (int i = 0; i < addbuffer.Length; i++)
                        {
                            addbuffer[i] = "";
                        }
                        if (reIndex != -1)
                        {
                            addbuffer[reIndex] = LessString;
                        }
                        AllPLCButtonListText.Add(dictionaryPos, addbuffer);
                    }
                }
                CopyToOriginalList();
                vScroll_ValueChanged(vScroll, new EventArgs());
            }
            // In versions 18–23 each language block starts with its name ("en-GB" is read as
            // "en-US"), then 32 slot strings, then free-text lines up to "EndLanguageButtonText";
            // "EndAllButtonText" closes the list.
            if (fileVersion > 17 && fileVersion < 24)
            {
                String LessString = "";
                SaveCurrentList();
                AllPLCButtonListText.Clear();
                do
                {
                    LessString = "";
                    vScroll.Value = 0;
                    string BufferString = "";
                    int dictionaryPos = -1;
                    int reIndex = -1;
                    string LanguageString = "";
                    do
                    {
                        try
                        {
                            LessString = br.ReadString();
                            // dictionaryPos of -1 means the next string is the language name.
                            if (dictionaryPos < 0)
                            {
                                LanguageString = LessString;
                                if (LanguageString == "en-GB")
                                    LanguageString = "en-US";
                                reIndex = -1;
                                for (int i = 0; i < comboBox1.Items.Count; i++)
                                {
                                    if (comboBox1.Items[i].ToString() == LanguageString)
                                    {
                                        reIndex = i;
                                        break;
                                    }
                                }
                                dictionaryPos = 0;
                            }
                            else if (dictionaryPos < 32)
                            {
                                if (AllPLCButtonListText.ContainsKey(dictionaryPos))
                                {
                                    if (reIndex != -1)
                                    {
                                        AllPLCButtonListText[dictionaryPos][reIndex] = LessString;
                                    }
                                }
                                else
                                {
                                    string[] addbuffer = new string[comboBox1.Items.Count];
                                    for (int i = 0; i < addbuffer.Length; i++)
                                    {
                                        addbuffer[i] = "";
                                    }
                                    if (reIndex != -1)
                                    {
                                        addbuffer[reIndex] = LessString;
                                    }
                                    AllPLCButtonListText.Add(dictionaryPos, addbuffer);
                                }
                                dictionaryPos++;
                            }
                            else if (LessString != "EndLanguageButtonText")
                            {
                                if (LessString.EndsWith("\r\n"))
                                {
                                    BufferString += LessString;
                                }
                                else
                                {
                                    BufferString += LessString + "\r\n";
                                }
                            }
                        }
                        catch (EndOfStreamException) { throw; }
                        catch { }
                    } while (LessString != "EndLanguageButtonText" && LessString != "EndAllButtonText");
                    // When "EndAllButtonText" arrives where a name is expected, it ends the block
                    // without storing anything.
                    if (LessString == "EndLanguageButtonText")
                    {
                        // A free-text slot created here gets the text in every language, unlike
                        // slot strings, which start empty.
                        string[] addbuffer = new string[comboBox1.Items.Count];
                        for (int i = 0; i < addbuffer.Length; i++)
                            addbuffer[i] = BufferString;
                        if (AllPLCButtonListText.ContainsKey(dictionaryPos))
                        {
                            if (reIndex != -1)
                            {
                                AllPLCButtonListText[dictionaryPos][reIndex] = BufferString;
                            }
                        }
                        else
                        {
                            AllPLCButtonListText.Add(dictionaryPos, addbuffer);
                        }
                    }
                } while (LessString != "EndAllButtonText");
                CopyToOriginalList();
                vScroll_ValueChanged(vScroll, new EventArgs());
            }
            // Version 24 and later is the layout Save writes: per language its name, 33 strings
            // and "EndLanguageButtonText"; then "EndAllButtonText"; then the pictures.
            if (fileVersion >= 24)
            {
                String LessString = "";
                SaveCurrentList();
                string LanguageString = "";
                AllPLCButtonListText.Clear();
                do
                {
                    LessString = "";
                    vScroll.Value = 0;
                    string BufferString = "";
                    int dictionaryPos = -1;
                    int reIndex = -1;
                    // Reset for each block; ReadBitmapSize sets the real value from the stream
                    // below.
                    BitmapSize = 0;
                    do
                    {
                        try
                        {
                            LessString = br.ReadString();
                            // Leaving before dictionaryPos++ keeps the marker out of the texts.
                            if (LessString == "EndLanguageButtonText")
                                break;
                            // The first string of a block is the language name; "EndAllButtonText"
                            // in this position is looked up as a name too and then ends the outer
                            // loop.
                            if (dictionaryPos < 0)
                            {
                                LanguageString = LessString;
                                reIndex = -1;
                                for (int i = 0; i < comboBox1.Items.Count; i++)
                                {
                                    if (comboBox1.Items[i].ToString() == LanguageString)
                                    {
                                        reIndex = i;
                                        break;
                                    }
                                }
                            }
                            if (dictionaryPos < 32 && dictionaryPos >= 0)
                            {
                                if (AllPLCButtonListText.ContainsKey(dictionaryPos))
                                {
                                    if (reIndex != -1)
                                    {
                                        AllPLCButtonListText[dictionaryPos][reIndex] = LessString;
                                    }
                                }
                                else
                                {
                                    string[] addbuffer = new string[comboBox1.Items.Count];
                                    for (int i = 0; i < addbuffer.Length; i++)
                                    {
                                        addbuffer[i] = "";
                                    }
                                    if (reIndex != -1)
                                    {
                                        addbuffer[reIndex] = LessString;
                                    }
                                    AllPLCButtonListText.Add(dictionaryPos, addbuffer);
                                }
                            }
                            // Strings after the 32 slots build the free text. A saved "abc" comes
                            // back as "abc\r\n"; a string that already ends in CRLF is kept as is,
                            // so repeated save and load do not make it longer.
                            if (dictionaryPos >= 32)
                            {
                                if (LessString.EndsWith("\r\n"))
                                {
                                    BufferString += LessString;
                                }
                                else
                                {
                                    BufferString += LessString + "\r\n";
                                }
                            }
                            dictionaryPos++;
                        }
                        catch (EndOfStreamException)
                        {
                            throw;
                        }
                        catch (Exception m)
                        {
                            m.ToString();
                            System.Diagnostics.Debug.Assert(false);
                        }
                    } while (LessString != "EndLanguageButtonText" && LessString != "EndAllButtonText");
                    // After each block slot 32 exists, holding "" for languages not read.
                    if (AllPLCButtonListText.ContainsKey(32))
                    {
                        if (reIndex != -1)
                        {
                            AllPLCButtonListText[32][reIndex] = BufferString;
                        }
                    }
                    else
                    {
                        string[] addbuffer = new string[comboBox1.Items.Count];
                        for (int i = 0; i < addbuffer.Length; i++)
                        {
                            addbuffer[i] = "";
                        }
                        if (reIndex != -1)
                        {
                            addbuffer[reIndex] = BufferString;
                        }
                        AllPLCButtonListText.Add(32, addbuffer);
                    }
                    if (LessString == "EndLanguageButtonText")
                    {
                        if (AllPLCButtonListText.ContainsKey(32))
                        {
                            if (reIndex != -1)
                            {
                                AllPLCButtonListText[32][reIndex] = BufferString;
                            }
                        }
                        else
                        {
                            string[] addbuffer = new string[comboBox1.Items.Count];
                            for (int i = 0; i < addbuffer.Length; i++)
                            {
                                addbuffer[i] = "";
                            }
                            if (reIndex != -1)
                            {
                                addbuffer[reIndex] = BufferString;
                            }
                            AllPLCButtonListText.Add(32, addbuffer);
                        }
                    }
                } while (LessString != "EndAllButtonText");
                LanguageString = "";
                CopyToOriginalList();
                // Before version 32, exactly 32 pictures follow the size, with no per-slot marker;
                // a picture whose pixels all equal 16777215 counts as empty and is dropped.
                if (fileVersion < 32)
                {
                    BitmapSize = ReadBitmapSize(br);
                    for (int o = 0; o < 32; o++)
                    {
                        int[] bufferArray = new int[BitmapSize * BitmapSize];
                        bool removeBitmap = true;
                        for (int j = 0; j < bufferArray.Length; j++)
                        {
                            bufferArray[j] = br.ReadInt32();
                            if (bufferArray[j] != 16777215)
                            {
                                removeBitmap = false;
                            }
                        }
                        // Any earlier picture for the slot is replaced, or removed when the new
                        // one is empty.
                        if (AllPLCButtonListPics.ContainsKey(o))
                        {
                            AllPLCButtonListPics.Remove(o);
                        }
                        if (!removeBitmap)
                        {
                            AllPLCButtonListPics.Add(o, bufferArray);
                        }
                    }
                }
                else
                {
                    // From version 32 on, a count and the size come before per-slot markers:
                    // "BMPDef" clears the slot, and "BMP" is followed by size*size pixel values.
                    int BitmapCount = br.ReadInt32();
                    BitmapSize = ReadBitmapSize(br);
                    for (int o = 0; o < BitmapCount; o++)
                    {
                        string bmptxt = br.ReadString();
                        if (bmptxt == "BMPDef")
                        {
                            if (AllPLCButtonListPics.ContainsKey(o))
                            {
                                AllPLCButtonListPics.Remove(o);
                            }
                        }
                        if (bmptxt == "BMP")
                        {
                            bool removeBitmap = true;
                            int[] bufferArray = new int[BitmapSize * BitmapSize];
                            for (int j = 0; j < bufferArray.Length; j++)
                            {
                                bufferArray[j] = br.ReadInt32();
                                if (bufferArray[j] != 16777215)
                                {
                                    removeBitmap = false;
                                }
                            }
                            if (AllPLCButtonListPics.ContainsKey(o))
                            {
                                AllPLCButtonListPics.Remove(o);
                            }
                            if (!removeBitmap)
                            {
                                AllPLCButtonListPics.Add(o, bufferArray);
                            }
                        }
                    }
                }
                // Consumes the closing marker Save writes after the pictures ("EndAllButtonPics"),
                // leaving the reader just past the button data.
                br.ReadString();
                vScroll_ValueChanged(vScroll, new EventArgs());
            }
        }
        /// <summary>
        /// Reads the picture side length and throws InvalidDataException outside 0–65
        /// (CtrlLocBmpSize). This keeps the pixel loops inside each row's 65×65 BitmapBuffer and
        /// bounds the size*size allocation; for example, 80 is rejected.
        /// </summary>
        private int ReadBitmapSize(BinaryReader br)
        {
            int size = br.ReadInt32();
            if (size < 0 || size > CtrlLocBmpSize)
                throw new InvalidDataException("Invalid button bitmap size: " + size.ToString());
            return size;
        }
        private void ListCopyText(SortedList<int, string> FromList, SortedList<int, string> ToList)
        {
            ToList.Clear();
            for (int i = 0; i < 33; i++)
            {
                if (FromList.ContainsKey(i))
                {
                    ToList.Add(i, FromList[i]);
                }
            }
        }
        private void ListCopyPics(SortedList<int, int[]> FromList, SortedList<int, int[]> ToList)
        {
            ToList.Clear();
            for (int i = 0; i < 33; i++)
            {
                if (FromList.ContainsKey(i))
                {
                    ToList.Add(i, FromList[i]);
                }
            }
        }

        /// <summary>
        /// Writes one UTF-8 file per language named &lt;base&gt;.&lt;language&gt;.btn with 33
        /// lines, slot 0 first, plus one &lt;base&gt;.PLCnn.bmp per slot that has a non-white
        /// picture. Example: "Line.plc" with en-US and de-DE gives Line.en-US.btn, Line.de-DE.btn
        /// and, for slot 3, Line.PLC03.bmp. A failure on one language file is shown in a message
        /// box and the others continue. pBar advances by 2 per slot, 66 in all, and its setter
        /// throws if that passes its Maximum.
        /// </summary>
        public void Compile(string fileName, ProgressBar pBar)
        {
            // Strips a trailing "plc" plus the character before it, ignoring case: "Line.PLC"
            // becomes "Line"; names of 4 or fewer characters are kept.
            if (fileName.Length > 4)
            {
                if (fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
                {
                    fileName = fileName.Remove((fileName.Length - 4), 4);
                }
            }
            // Used only to find the target directory, which is created below, if missing, before
            // bitmaps are written.
            FileInfo fCheck = new FileInfo(fileName + ".plc");
            DirectoryInfo dirInfo = fCheck.Directory;
            SaveCurrentList(); // aktuelle Datei in die Liste zurückschreiben
            StreamWriter sw = null;
            for (int j = 0; j < comboBox1.Items.Count; j++)
            {
                // Schreiben
                try
                {
                    // Whether the file already existed is passed to EventFileModifiedFire once
                    // writing is done.
                    bool BAddOrChange = new FileInfo(fileName + "." + comboBox1.Items[j].ToString() + ".btn").Exists;
                    sw = new StreamWriter(fileName + "." + comboBox1.Items[j].ToString() + ".btn", false, Encoding.UTF8, 512);
                    for (int i = 0; i < 33; i++)
                    {
                        if (AllPLCButtonListText.ContainsKey(i))
                        {
                            // An empty text falls back to the en-US column when that language
                            // exists; a slot with no array is written as Plc01 to Plc33.
                            if (AllPLCButtonListText[i][j].Length == 0 && indexDefUS != -1)
                                sw.WriteLine(AllPLCButtonListText[i][indexDefUS]);
                            else
                                sw.WriteLine(AllPLCButtonListText[i][j]);
                        }
                        else
                            sw.WriteLine("Plc" + (i + 1).ToString().PadLeft(2, '0'));
                    }
                    sw.Close();
                    VELRETOREventClass.EventFileModifiedFire(fileName + "." + comboBox1.Items[j].ToString() + ".btn", BAddOrChange);
                }
                catch (Exception e)
                {
                    VELRETORMessageBox.Show(Bounds, e.Message);
                }
            }
            CopyToOriginalList();
            int pBarintbuffer = 1;
            if (!dirInfo.Exists)
                dirInfo.Create();
            for (int i = 0; i < 33; i++)
            {
                if (AllPLCButtonListPics.ContainsKey(i))
                {
                    int[] IntArray = AllPLCButtonListPics[i];
                    // Neue Bitmap
                    Bitmap myNewBitmap = new Bitmap(BitmapSize * 2, BitmapSize); // 0 - x+y Bitmap
                    bool writeBMP = false;
                    for (int x = 0; x < BitmapSize; x++)
                    {
                        for (int y = 0; y < BitmapSize; y++)
                        {
                            Color myRgbInt = WinCEAPI.TranslatorIntToColor(IntArray[((x * BitmapSize) + y)]);
                            // White pixels are skipped in both halves and stay as the new bitmap
                            // created them; an all-white picture is not written, and an old file
                            // with that name is deleted.
                            if (myRgbInt != Color.White)
                            {
                                writeBMP = true;
                                myNewBitmap.SetPixel(BitmapSize + x, y, myRgbInt);
                                // Pixel 0 (top-left) acts as the key colour for the left half.
                                // Example: with a grey top-left pixel, every grey pixel is white
                                // on the left and grey on the right.
                                if (IntArray[((x * BitmapSize) + y)] == IntArray[0])
                                    myNewBitmap.SetPixel(x, y, Color.White);
                                else
                                    myNewBitmap.SetPixel(x, y, myRgbInt);
                            }
                        }
                    }
                    pBar.Value += pBarintbuffer;
                    // Bitmap names count slots from 00, while the text placeholders count from 01.
                    string sbmp = fileName + ".PLC" + (i).ToString().PadLeft(2, '0') + ".bmp";
                    if (writeBMP)
                    {
                        myNewBitmap.Save(sbmp, ImageFormat.Bmp);
                    }
                    else if (File.Exists(sbmp))
                    {
                        FileInfo Fi = new FileInfo(sbmp);
                        // A read-only file is made writable first so File.Delete succeeds on it.
                        if ((Fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            Fi.Attributes ^= FileAttributes.ReadOnly;
                        File.Delete(sbmp);
                    }
                }
                else
                {
                    pBar.Value += pBarintbuffer;
                    string sbmp = fileName + ".PLC" + (i).ToString().PadLeft(2, '0') + ".bmp";
                    if (File.Exists(sbmp))
                    {
                        FileInfo Fi = new FileInfo(sbmp);
                        if ((Fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            Fi.Attributes ^= FileAttributes.ReadOnly;
                        File.Delete(sbmp);
                    }
                }
                pBar.Value += pBarintbuffer;
            }
        }

        /// <summary>
        /// Writes the layout Open reads for version 24 and later, with pictures in the version-32
        /// form: per language its name, 33 strings and "EndLanguageButtonText"; then
        /// "EndAllButtonText", the count 32, BitmapSize, a "BMPDef" or "BMP"-plus-pixels entry for
        /// each slot 0–31, and "EndAllButtonPics". Unlike Compile, empty texts are written as they
        /// are, without the en-US fallback.
        /// </summary>
        public void Save(BinaryWriter bw, string fileName)
        {
            if (fileName.Length > 4)
            {
                if (fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")
                {
                    fileName = fileName.Remove((fileName.Length - 4), 4);
                }
            }
            SaveCurrentList();
            for (int j = 0; j < comboBox1.Items.Count; j++)
            {
                // Open matches this name against comboBox1, so the order of languages may differ
                // between save and load.
                bw.Write(comboBox1.Items[j].ToString());
                for (int i = 0; i < 33; i++)
                {
                    if (AllPLCButtonListText.ContainsKey(i))
                    {
                        bw.Write(AllPLCButtonListText[i][j]);
                    }
                    else
                        bw.Write("Plc" + (i + 1).ToString().PadLeft(2, '0'));
                }
                bw.Write("EndLanguageButtonText");
            }
            bw.Write("EndAllButtonText");
            bw.Write(32); // Anzahl
            bw.Write(BitmapSize);
            for (int i = 0; i < 32; i++)
            {
                // A slot without a picture writes only the marker, and no pixel data follows it.
                if (!AllPLCButtonListPics.ContainsKey(i))
                {
                    bw.Write("BMPDef");
                    continue;
                }
                bw.Write("BMP");
                for (int j = 0; j < (BitmapSize * BitmapSize); j++)
                {
                    if (AllPLCButtonListPics.ContainsKey(i))
                    {
                        bw.Write(AllPLCButtonListPics[i][j]);
                    }
                    else
                        bw.Write(WinCEAPI.TranslatorColorToInt(Color.White));
                }
            }
            bw.Write("EndAllButtonPics");
            CopyToOriginalList();
        }
        private void CopyToOriginalList()
        {
        }
        /// <summary>
        /// Passes the selected language name to the string overload; does nothing when no item is
        /// selected.
        /// </summary>
        private void SaveCurrentList()
        {
            if (comboBox1 != null)
            {
                // List
                if (comboBox1.SelectedItem != null)
                    SaveCurrentList(comboBox1.SelectedItem.ToString());
            }
        }
        private void SaveCurrentList(string LanguageString)
        {
        }
        public void Compare(PlcButtons s)
        {
        }
        /// <summary>
        /// When the window handle goes away, drops the parent form reference, disposes the dialogs
        /// and the controls built in code, and empties both data maps.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            parentPlcForm = null;
            if (velretorOpenFileDialog1 != null)
                velretorOpenFileDialog1.Dispose();
            velretorOpenFileDialog1 = null;
            if (velretorSaveFileDialog1 != null)
                velretorSaveFileDialog1.Dispose();
            velretorSaveFileDialog1 = null;
            if (AllPLCButtonListText != null)
                AllPLCButtonListText.Clear();
            if (AllPLCButtonListPics != null)
                AllPLCButtonListPics.Clear();
            if (RowList != null)
                RowList.Clear();
            if (MainPanel != null)
                MainPanel.Dispose();
            if (vScroll != null)
                vScroll.Dispose();
            if (CHMsgBitmap != null)
                CHMsgBitmap.Dispose();
            if (CHMsgI != null)
                CHMsgI.Dispose();
            if (CHNumber != null)
                CHNumber.Dispose();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// The first paint finishes setup: PlcMessageView_Load adds headers, scroll bar and panel,
        /// and OnResize then builds and places the rows. Anything that needs rows therefore waits
        /// until the control has been painted once.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!AfterLoad)
            {
                AfterLoad = true;
                PlcMessageView_Load(this, new EventArgs());
                OnResize(new EventArgs());
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// Relayouts only when the size differs from ControlSize and the first paint has happened.
        /// Example: client height 600 and combo height 24 give (600-24-5)/67 = 8 rows;
        /// vScroll.Maximum becomes 33-8+9 = 34, and with the default LargeChange of 10 the largest
        /// value is 34-10+1 = 25, so the last row shows slot 7+25 = 32.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (ControlSize.Width != this.Width || ControlSize.Height != this.Height)
            {
                if (AfterLoad)
                {
                    if (ControlSize.Width != this.Width)
                    {
                        // Leaves room for the scroll bar on the right.
                        MainPanel.Width = this.ClientRectangle.Width - 25;
                        vScroll.Bounds = new Rectangle(this.ClientRectangle.Width - scrollsize - 1, this.ClientRectangle.Height - MainPanel.Height, scrollsize, MainPanel.Height);
                    }
                    if (ControlSize.Height != this.Height)
                    {
                        #region Höhenvergrößerung
                        // Number of rows that fit below the combo box at 67 pixels each; the
                        // setter builds or removes rows to match.
                        ControlNumber = (this.ClientRectangle.Height - comboBox1.Height - 5) / (CtrlLocBmpSize + 2);
                        if (33 > LastControlNumber) // Scrolling erforderlich
                        {
                            vScroll.Visible = true;
                            vScroll.Maximum = 33 - LastControlNumber + 9;
                            // Clamps the value so the last row does not pass slot 32 once the row
                            // count has grown.
                            if (vScroll.Value > vScroll.Maximum - vScroll.LargeChange + 1)
                                vScroll.Value = vScroll.Maximum - vScroll.LargeChange + 1;
                        }
                        else
                        {
                            vScroll.Visible = false;
                        }
                        SetControlLocation();
                        vScroll.Bounds = new Rectangle(this.ClientRectangle.Width - scrollsize - 1, this.ClientRectangle.Height - MainPanel.Height, scrollsize, MainPanel.Height);
                        // Fills all rows, including the ones just built.
                        vScroll_ValueChanged(vScroll, new EventArgs());
                        #endregion
                    }
                    // Stored only after the first paint, so size changes before then are handled
                    // again once AfterLoad is set.
                    ControlSize = this.Size;
                }
            }
            base.OnResize(e);
        }


        /// <summary>
        /// Adds the controls built in code and gives them the shared font, sizes and colours; runs
        /// once, from the first paint.
        /// </summary>
        private void PlcMessageView_Load(object sender, EventArgs e)
        {
            SuspendLayout();
            MainPanel.Controls.Add(CHNumber);
            MainPanel.Controls.Add(CHMsgI);
            MainPanel.Controls.Add(CHMsgBitmap);
            Controls.Add(vScroll);
            comboBox1.Font = Font;
            BImport.Font = Font;
            BExport.Font = Font;
            BDel.Font = Font;
            CHNumber.Font = Font;
            CHMsgI.Font = Font;
            CHMsgBitmap.Font = Font;
            Controls.Add(MainPanel);
            comboBox1.Width = 100;
            BImport.Size = new Size(100, comboBox1.Height);
            BExport.Size = new Size(100, comboBox1.Height);
            BDel.Size = new Size(100, comboBox1.Height);
            CHNumber.Size = new Size(60, comboBox1.Height);
            CHMsgI.Size = new Size(250, comboBox1.Height);
            CHMsgBitmap.Size = new Size(40, comboBox1.Height - 1);
            MainPanel.BackColor = VELRETORColors.ActiveBackColor;
            CHNumber.BackColor = VELRETORColors.ActiveBackColor;
            CHMsgI.BackColor = VELRETORColors.ActiveBackColor;
            CHMsgBitmap.BackColor = VELRETORColors.ActiveBackColor;
            comboBox1.BackColor = VELRETORColors.EditBackColor;
            // Selects the current culture if it is a listed language, which fires
            // comboBox1_SelectedIndexChanged.
            if (comboBox1.Items.Contains(Language.Culture.ToString()))
                comboBox1.SelectedItem = Language.Culture.ToString();
            ResumeLayout(false);
        }
        /// <summary>
        /// Places the top bar (combo, Import, Export, Del), the column headers and each row,
        /// spreading the leftover panel height evenly as gaps. Example: panel height 574, combo
        /// height 24 and 8 rows give (574-24-8*67)/9 = 1 pixel. A negative gap puts the headers at
        /// the top edge, but the rows still use it.
        /// </summary>
        private void SetControlLocation()
        {
            SuspendLayout();
            MainPanel.Height = this.ClientRectangle.Height - comboBox1.Height - 2;
            MainPanel.Location = new Point(0, 1 + comboBox1.Height + 2);
            int LinerPanel = (MainPanel.Height - comboBox1.Height - (LastControlNumber * (CtrlLocBmpSize + 2))) / (LastControlNumber + 1);
            comboBox1.Location = new Point(1, 1);
            BImport.Location = new Point(comboBox1.Location.X + comboBox1.Width + 10, 1);
            BExport.Location = new Point(BImport.Location.X + BImport.Width + 10, 1);
            BDel.Location = new Point(BExport.Location.X + BExport.Width + 10, 1);
            if (LinerPanel < 0)
                CHNumber.Location = new Point(comboBox1.Location.X + MainPanel.AutoScrollPosition.X, 0);
            else
                CHNumber.Location = new Point(comboBox1.Location.X + MainPanel.AutoScrollPosition.X, LinerPanel);
            CHMsgI.Location = new Point(CHNumber.Location.X + CHNumber.Width + 5, CHNumber.Location.Y);
            CHMsgBitmap.Location = new Point(CHMsgI.Left + CHMsgI.Width + 5, CHMsgI.Top);
            for (int i = 0; i < RowList.Count; i++)
            {
                RowList[i].MsgNumber.Size = CHNumber.Size;
                RowList[i].MsgI.Size = CHMsgI.Size;
                RowList[i].MsgNumber.Font = Font;
                RowList[i].MsgI.Font = Font;
                if (i == 0)
                {
                    // Row 0 sits below the headers; its label and text box are centred vertically
                    // on the 65-pixel picture area.
                    RowList[0].BitmapPanel.Location = new Point(CHMsgI.Location.X + CHMsgI.Width + 2, CHNumber.Location.Y + CHNumber.Height + LinerPanel);
                    RowList[0].MsgNumber.Location = new Point(CHNumber.Location.X, RowList[0].BitmapPanel.Location.Y + (CtrlLocBmpSize - CHNumber.Height) / 2);
                    RowList[0].MsgI.Location = new Point(CHMsgI.Location.X, RowList[0].MsgNumber.Location.Y);
                }
                else
                {
                    // Each further row sits one picture height plus the gap below the previous
                    // one.
                    RowList[i].BitmapPanel.Location = new Point(RowList[i - 1].BitmapPanel.Location.X, RowList[i - 1].BitmapPanel.Location.Y + CtrlLocBmpSize + LinerPanel);
                    RowList[i].MsgNumber.Location = new Point(RowList[i - 1].MsgNumber.Location.X, (RowList[i].BitmapPanel.Location.Y + (CtrlLocBmpSize - CHNumber.Height) / 2));
                    RowList[i].MsgI.Location = new Point(RowList[i - 1].MsgI.Location.X, RowList[i].MsgNumber.Location.Y);
                }
            }
            ResumeLayout(false);
        }
        private void BImport_Click(object sender, EventArgs e)
        {
            velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterBtn;
            velretorOpenFileDialog1.FileName = "";
            if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK && velretorOpenFileDialog1.FileName != null)
            {
                if (VELRETORMessageBox.Show(parentPlcForm, CommonText.TextImportThisFile + "\r\n" + velretorOpenFileDialog1.FileName, MSG_Language.BImport, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    return;
                // The encoding is taken from a byte order mark if one is present, otherwise
                // Config.EncodingDefault is used.
                using (StreamReader sr = new StreamReader(velretorOpenFileDialog1.FileName, Config.EncodingDefault, true, 512))
                {
                    // Resets scrolling so the refresh after import starts at slot 0.
                    vScroll.Value = 0;
                    String LessString = "";
                    int dictionaryPos = 0;
                    do
                    {
                        try
                        {
                            string BufferString = sr.ReadLine();
                            if (dictionaryPos < 32)
                            {
                                if (AllPLCButtonListText.ContainsKey(dictionaryPos))
                                {
                                    AllPLCButtonListText[dictionaryPos][SelIndex] = BufferString;
                                }
                                else
                                {
                                    string[] addbuffer = new string[comboBox1.Items.Count];
                                    for (int i = 0; i < addbuffer.Length; i++)
                                    {
                                        addbuffer[i] = BufferString;
                                    }
                                    AllPLCButtonListText.Add(dictionaryPos, addbuffer);
                                }
                                dictionaryPos++;
                            }
                            else if (BufferString.EndsWith("\r\n"))
                            {
                                LessString += BufferString;
                            }
                            else
                            {
                                LessString += BufferString + "\r\n";
                            }
                        }
                        catch
                        {
                        }
                    } while (!sr.EndOfStream);
                    if (AllPLCButtonListText.ContainsKey(dictionaryPos))
                    {
                        AllPLCButtonListText[dictionaryPos][SelIndex] = LessString;
                    }
                    else
                    {
                        string[] addbuffer = new string[comboBox1.Items.Count];
                        for (int i = 0; i < addbuffer.Length; i++)
                        {
                            addbuffer[i] = LessString;
                        }
                        AllPLCButtonListText.Add(dictionaryPos, addbuffer);
                    }
                    sr.Close();
                    SaveCurrentList(comboBox1.SelectedItem.ToString());
                    vScroll_ValueChanged(vScroll, new EventArgs());
                    Modified = true;
                }
            }
        }

        /// <summary>
        /// Writes the selected language's 33 texts as a UTF-8 .btn file, one line per slot, with
        /// the same en-US fallback and Plc01–Plc33 placeholders as Compile. The default name is
        /// Export_&lt;language&gt;.btn, and ".btn" is appended when missing. A multiline free text
        /// spreads over several lines, which BImport reads back into slot 32 because it comes last.
        /// Errors are shown in a message box.
        /// </summary>
        private void BExport_Click(object sender, EventArgs e)
        {
            velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterBtn;
            string Names = "Export_";
            if (comboBox1.SelectedItem != null)
                Names += comboBox1.SelectedItem.ToString();
            Names += ".btn";
            velretorSaveFileDialog1.FileName = Names;
            if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK && velretorSaveFileDialog1.FileName != null)
            {
                try
                {
                    bool BAddOrChange = new FileInfo(velretorSaveFileDialog1.FileName).Exists;
                    if (velretorSaveFileDialog1.FileName.Length < 4 || velretorSaveFileDialog1.FileName.Substring(velretorSaveFileDialog1.FileName.Length - 4).ToLower() != ".btn".ToLower())
                    {
                        velretorSaveFileDialog1.FileName += ".btn";
                    }
                    using (StreamWriter sw = new StreamWriter(velretorSaveFileDialog1.FileName, false, Encoding.UTF8, 512))
                    {
                        for (int i = 0; i < 33; i++)
                        {
                            if (AllPLCButtonListText.ContainsKey(i))
                            {
                                if (AllPLCButtonListText[i][SelIndex].Length == 0 && indexDefUS != -1)
                                    sw.WriteLine(AllPLCButtonListText[i][indexDefUS]);
                                else
                                    sw.WriteLine(AllPLCButtonListText[i][SelIndex]);
                            }
                            else
                                sw.WriteLine("Plc" + (i + 1).ToString().PadLeft(2, '0'));
                        }
                        sw.Close();
                        VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog1.FileName, BAddOrChange);
                    }
                }
                catch (Exception m)
                {
                    VELRETORMessageBox.Show(this.Bounds, m.Message);
                }
            }
        }

        /// <summary>
        /// Updates SelIndex before the refresh so the rows show the new language column; the name
        /// of the previous language stays in SelectedLanguage until the end.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelIndex = comboBox1.SelectedIndex;
            if (SelectedLanguage != "")
                SaveCurrentList(SelectedLanguage);
            CopyToOriginalList();
            if (AfterLoad)
                vScroll_ValueChanged(vScroll, new EventArgs());
            SelectedLanguage = comboBox1.SelectedItem.ToString();
        }

        /// <summary>
        /// A click while Pressed returns BDel to Normal; MainPanel_Click deletes pictures while
        /// BDel is Switched or Pressed.
        /// </summary>
        private void BDel_Click(object sender, EventArgs e)
        {
            if (BDel.ButtonState == VELRETORButton.tButtonState.Pressed)
                BDel.ButtonState = VELRETORButton.tButtonState.Normal;
        }

        /// <summary>
        /// Writes a user edit back to the slot that row shows, for the selected language. The row
        /// index comes from the box name "MsgI_&lt;row&gt;", and the slot from the label: "F07"
        /// becomes "07", then 6. The label "Text" fails to convert, leaving slot 32. A new slot
        /// array gets the text in every language.
        /// </summary>
        private void MsgI_TextChanged(object sender, EventArgs e)
        {
            if (!Scrolling && ReFreshAll)
            {
                Modified = true;
                int i = Convert.ToInt32(((TextBox)sender).Name.Split('_')[1]);
                int intbuffer = 32;
                try
                {
                    intbuffer = Convert.ToInt32(RowList[i].MsgNumber.Text.Remove(0, 1)) - 1;
                }
                catch
                {
                }
                string LessString = RowList[i].MsgI.Text;
                if (AllPLCButtonListText.ContainsKey(intbuffer))
                {
                    AllPLCButtonListText[intbuffer][SelIndex] = LessString;
                }
                else
                {
                    string[] addbuffer = new string[comboBox1.Items.Count];
                    for (int ii = 0; ii < addbuffer.Length; ii++)
                    {
                        addbuffer[ii] = LessString;
                    }
                    AllPLCButtonListText.Add(intbuffer, addbuffer);
                }
            }
        }

        private void MainPanel_MouseMove(object sender, MouseEventArgs e)
        {
            MousePositionX = e.X;
            MousePositionY = e.Y;
            // Also raises this control's own MouseMove, with MainPanel coordinates.
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Removes the picture of the slot shown by the row whose number is the panel's name, then
        /// refreshes the rows.
        /// </summary>
        private void BitmapPanel_Click(object sender, EventArgs e)
        {
            if (!EditDisabled)
            {
                int Senderindex = Convert.ToInt32(((VELRETORPanel)sender).Name);
                if (AllPLCButtonListPics.ContainsKey(Senderindex + vScroll.Value))
                {
                    AllPLCButtonListPics.Remove(Senderindex + vScroll.Value);
                    vScroll_ValueChanged(vScroll, null);
                }
            }
        }

        /// <summary>
        /// Opens the picture dialog for the row named by the panel.
        /// </summary>
        private void BitmapPanel_DoubleClick(object sender, EventArgs e)
        {
            if (!EditDisabled)
            {
                int UP = Convert.ToInt32(((VELRETORPanel)sender).Name);
                DoubleClickEvent(UP);
            }
        }

        /// <summary>
        /// Draws each row's 65×65 buffer at its panel position; the row panels only mark where
        /// pictures go.
        /// </summary>
        private void MainPanel_Paint(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < LastControlNumber; i++)
            {
                e.Graphics.DrawImage(RowList[i].BitmapBuffer, RowList[i].BitmapPanel.Location.X, RowList[i].BitmapPanel.Location.Y);
            }
        }

        /// <summary>
        /// In delete mode (BDel Switched or Pressed), removes the picture under the last mouse
        /// position; the hit box includes both edges of the panel bounds.
        /// </summary>
        private void MainPanel_Click(object sender, EventArgs e)
        {
            if (!EditDisabled)
            {
                if (BDel.ButtonState == VELRETORButton.tButtonState.Switched || BDel.ButtonState == VELRETORButton.tButtonState.Pressed)
                {
                    for (int i = 0; i < LastControlNumber; i++)
                    {
                        if (RowList[i].BitmapPanel.Location.X <= MousePositionX && MousePositionX <= RowList[i].BitmapPanel.Location.X + RowList[i].BitmapPanel.Width)
                        {
                            if (RowList[i].BitmapPanel.Location.Y <= MousePositionY && MousePositionY <= RowList[i].BitmapPanel.Location.Y + RowList[i].BitmapPanel.Height)
                            {
                                if (AllPLCButtonListPics.ContainsKey(i + vScroll.Value))
                                {
                                    AllPLCButtonListPics.Remove(i + vScroll.Value);
                                    vScroll_ValueChanged(vScroll, null);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the picture under the last mouse position and loads a new one for it; does nothing
        /// while editing is disabled.
        /// </summary>
        private void MainPanel_DoubleClick(object sender, EventArgs e)
        {
            for (int i = 0; i < LastControlNumber; i++)
            {
                if (RowList[i].BitmapPanel.Location.X <= MousePositionX && MousePositionX <= RowList[i].BitmapPanel.Location.X + RowList[i].BitmapPanel.Width)
                {
                    if (RowList[i].BitmapPanel.Location.Y <= MousePositionY && MousePositionY <= RowList[i].BitmapPanel.Location.Y + RowList[i].BitmapPanel.Height && !EditDisabled)
                    {
                        DoubleClickEvent(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a BMP, PNG or TIFF file as the picture of slot senderindex + vScroll.Value; the
        /// old picture is removed before the dialog opens, so cancelling leaves the slot without
        /// one. The image must be square and at most 65 pixels, and must equal BitmapSize unless no
        /// picture is stored, in which case its side becomes the new BitmapSize. Example: with size
        /// 48 in use, a 65×65 file is refused with a message. Load errors are ignored.
        /// </summary>
        private void DoubleClickEvent(int senderindex)
        {
            if (AllPLCButtonListPics.ContainsKey(senderindex + vScroll.Value))
            {
                AllPLCButtonListPics.Remove(senderindex + vScroll.Value);
            }
            velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterBmp + ";|" + CommonText.TextFilesFilterPng + ";|TIFF|*.tif;*.tiff";
            if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Modified = true;
                    Bitmap Readbitmap = new Bitmap(velretorOpenFileDialog1.FileName);
                    if (Readbitmap.Height == Readbitmap.Width && Readbitmap.Height <= CtrlLocBmpSize)
                    {
                        if (Readbitmap.Height == BitmapSize || AllPLCButtonListPics.Count == 0)
                        {
                            BitmapSize = Readbitmap.Height;
                            int[] BitmapBuffer = new int[BitmapSize * BitmapSize];
                            for (int j = 0; j < BitmapSize; j++)
                            {
                                for (int k = 0; k < BitmapSize; k++)
                                {
                                    Color ColorBuffer = Readbitmap.GetPixel(j, k);
                                    // Draws into the visible row's buffer at once and fills the
                                    // stored array in the shared column order.
                                    RowList[senderindex].BitmapBuffer.SetPixel(j, k, ColorBuffer);
                                    BitmapBuffer[((j * BitmapSize) + k)] = WinCEAPI.TranslatorColorToInt(ColorBuffer);
                                }
                            }
                            if (AllPLCButtonListPics.ContainsKey(senderindex + vScroll.Value))
                            {
                                AllPLCButtonListPics.Remove(senderindex + vScroll.Value);
                            }
                            AllPLCButtonListPics.Add(senderindex + vScroll.Value, BitmapBuffer);
                            MainPanel.Invalidate(new Rectangle(RowList[senderindex].BitmapPanel.Location.X, RowList[senderindex].BitmapPanel.Location.Y, RowList[senderindex].BitmapPanel.Width, RowList[senderindex].BitmapPanel.Height));
                        }
                        else
                            VELRETORMessageBox.Show(parentPlcForm, "Bitmap has wrong size New Height: " + Convert.ToString(Readbitmap.Height) + " does not equal previous Width: " + Convert.ToString(BitmapSize));
                    }
                    else
                        VELRETORMessageBox.Show(parentPlcForm, "Bitmap has wrong size New Height: " + Convert.ToString(Readbitmap.Height) + " does not equal previous Width: " + Convert.ToString(BitmapSize));
                }
                catch
                {
                }
                Modified = true;
            }
        }
        #endregion
        //**********************************************
        #region Allgemeine Events
        public void SetFatherForm(VELRETORFormPanel iFatherForm)
        {
            // Must be called before rows are built, because AddControls and the ControlNumber
            // setter register and unregister row controls with this form.
            parentPlcForm = iFatherForm;
        }

        /// <summary>
        /// On non-CE platforms every assignment relayouts; on CE only a change of name, size or
        /// style does.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                if (!Config.GetPlatformCE || (base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style))
                {
                    base.Font = value;
                    SetStaticControlFont();
                    // Makes OnResize redo both the width and height layout.
                    ControlSize = new System.Drawing.Size(1, 1);
                    OnResize(new EventArgs());
                }
            }
        }
        private void SetStaticControlFont()
        {
            comboBox1.Font = Font;
            BImport.Font = Font;
            BExport.Font = Font;
            BDel.Font = Font;
            CHNumber.Font = Font;
            CHMsgI.Font = Font;
            CHMsgBitmap.Font = Font;
        }
        /// <summary>
        /// comboBox1 stays enabled in both cases, so languages can still be switched.
        /// </summary>
        public void SetEditDisabled(bool iDisable)
        {
            comboBox1.Enabled = true;
            BImport.Enabled = !iDisable;
            BExport.Enabled = !iDisable;
            BDel.Enabled = !iDisable;
            CHNumber.Enabled = !iDisable;
            CHMsgI.Enabled = !iDisable;
            CHMsgBitmap.Enabled = !iDisable;
            for (int i = 0; i < RowList.Count; i++)
            {
                RowList[i].MsgNumber.Enabled = !iDisable;
                RowList[i].MsgI.Enabled = !iDisable;
            }
        }
        /// <summary>
        /// Controls of one visible line: number label, text box, picture buffer and a panel that is
        /// never placed on MainPanel; its bounds mark the picture area.
        /// </summary>
        private class Row
        {
            public VELRETORLabel MsgNumber;
            public NumericTextBox MsgI;
            public Bitmap BitmapBuffer;
            public VELRETORPanel BitmapPanel;
        }

        /// <summary>
        /// Asks the callback each time; with no callback it returns true. Setting it only switches
        /// controls and is not stored.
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
        }
        /// <summary>
        /// Replaces both maps with empty ones and refreshes, so every row shows an empty box and a
        /// framed blank picture.
        /// </summary>
        public void Clear()
        {
            if (AllPLCButtonListText.Count > 0)
                AllPLCButtonListText.Clear();
            AllPLCButtonListText = new SortedList<int, string[]>();
            AllPLCButtonListPics = new SortedList<int, int[]>();
            vScroll_ValueChanged(vScroll, new EventArgs());
        }
        /// <summary>
        /// Number of rows built; equals RowList.Count after each ControlNumber assignment.
        /// </summary>
        private int LastControlNumber;

        public void SetCallBack(PlcMessageView.ClassCallback callback)
        {
            CallBack = callback;
        }

        /// <summary>
        /// Negative values count as 0. Growing appends rows; shrinking unregisters rows from the
        /// parent form and disposes them, starting from the end.
        /// </summary>
        private int ControlNumber
        {
            set
            {
                if (value < 0) value = 0;
                if (LastControlNumber < value)
                    for (int i = LastControlNumber; i < value; i++)
                        AddControls(i);
                else
                    for (int i = LastControlNumber - 1; i >= value; i--)
                    {
                        parentPlcForm.RemoveControlEventToForm(RowList[i].MsgI);
                        MainPanel.Controls.Remove(RowList[i].MsgI);
                        parentPlcForm.RemoveControlEventToForm(RowList[i].MsgNumber);
                        MainPanel.Controls.Remove(RowList[i].MsgNumber);
                        RowList[i].MsgI.Dispose();
                        RowList[i].MsgNumber.Dispose();
                        RowList[i].BitmapPanel.Dispose();
                        RowList.RemoveAt(i);
                    }
                LastControlNumber = value;
            }
        }
        /// <summary>
        /// Builds row i: a label with its F number, a text box named "MsgI_i" (the suffix
        /// MsgI_TextChanged parses), and a panel named by i with click handlers; label and box are
        /// registered with the parent form. The panel takes BitmapSize as it is at creation, while
        /// the buffer is always 65×65.
        /// </summary>
        private void AddControls(int i)
        {
            Row row = new Row();
            if (row.MsgNumber == null)
                row.MsgNumber = new VELRETORLabel();
            row.MsgNumber.BorderStyle = VELRETORLabel.tBorderStyle.Lowered;
            row.MsgNumber.Name = "MsgNumber_" + i.ToString();
            row.MsgNumber.Text = "F" + (i + 1 + vScroll.Value).ToString().PadLeft(2, '0');
            row.MsgNumber.Enabled = !EditDisabled;
            parentPlcForm.AddControlEventToForm(row.MsgNumber);
            row.MsgNumber.BackColor = VELRETORColors.ActiveBackColor;
            this.MainPanel.Controls.Add(row.MsgNumber);
            if (row.MsgI == null)
            {
                row.MsgI = new NumericTextBox();
                row.MsgI.AllEnabled = true;
            }
            row.MsgI.BorderStyle = BorderStyle.Fixed3D;
            row.MsgI.Enabled = !EditDisabled;
            row.MsgI.Name = "MsgI_" + i.ToString();
            row.MsgI.TextChanged += new EventHandler(MsgI_TextChanged);
            parentPlcForm.AddControlEventToForm(row.MsgI);
            row.MsgI.BackColor = VELRETORColors.EditBackColor;
            this.MainPanel.Controls.Add(row.MsgI);
            if (row.BitmapPanel == null)
            {
                row.BitmapPanel = new VELRETORPanel();
                row.BitmapPanel.Name = i.ToString();
                row.BitmapPanel.Click += new EventHandler(BitmapPanel_Click);
                row.BitmapPanel.DoubleClick += new EventHandler(BitmapPanel_DoubleClick);
            }
            row.BitmapPanel.Size = new Size(BitmapSize, BitmapSize);
            row.BitmapPanel.BorderStyle = VELRETORPanel.tBorderStyle.Fixed3D;
            if (row.BitmapBuffer == null)
            {
                row.BitmapBuffer = new Bitmap(CtrlLocBmpSize, CtrlLocBmpSize);
            }
            RowList.Add(row);
        }
        #endregion

        /// <summary>
        /// Moves one slot per call: negative Delta scrolls down, any other value up, clamped to
        /// Minimum and to Maximum - LargeChange + 1, the highest value the scroll bar reaches by
        /// its own arrows.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScroll == null)
                return;
            int value = vScroll.Value;
            if (Delta < 0)
            {
                ++value;
            }
            else
            {
                --value;
            }
            if (value > (vScroll.Maximum - (vScroll.LargeChange - 1)))
                value = vScroll.Maximum - (vScroll.LargeChange - 1);
            if (value < vScroll.Minimum)
                value = vScroll.Minimum;
            vScroll.Value = value;
        }

        protected override void Dispose(bool disposing)
        {

            // Frees the designer-created components when disposing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlcButtons));
            this.velretorSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
            this.velretorOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
            this.BImport = new TelmeDor.VELRETORButton();
            this.BExport = new TelmeDor.VELRETORButton();
            this.BDel = new TelmeDor.VELRETORButton();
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
            // BImport
            // 
            this.BImport.BorderColor = global::System.Drawing.SystemColors.GrayText;
            this.BImport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Fixed3DMedium;
            this.BImport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Release;
            this.BImport.GlyphImage = null;
            this.BImport.ImageChangeClick = true;
            this.BImport.ImageChecked = false;
            this.BImport.ImageFromTwoBitmap = false;
            this.BImport.ImageNextText = false;
            resources.ApplyResources(this.BImport, "BImport");
            this.BImport.Multiline = false;
            this.BImport.Name = "BImport";
            this.BImport.SelectedColor = global::System.Drawing.SystemColors.Highlight;
            this.BImport.VisibleFocus = true;
            this.BImport.Click += new System.EventHandler(this.BImport_Click);
            // 
            // BExport
            // 
            this.BExport.BorderColor = global::System.Drawing.SystemColors.GrayText;
            this.BExport.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Fixed3DMedium;
            this.BExport.ButtonState = TelmeDor.VELRETORButton.tButtonState.Release;
            this.BExport.GlyphImage = null;
            this.BExport.ImageChangeClick = true;
            this.BExport.ImageChecked = false;
            this.BExport.ImageFromTwoBitmap = false;
            this.BExport.ImageNextText = false;
            resources.ApplyResources(this.BExport, "BExport");
            this.BExport.Multiline = false;
            this.BExport.Name = "BExport";
            this.BExport.SelectedColor = global::System.Drawing.SystemColors.Highlight;
            this.BExport.VisibleFocus = true;
            this.BExport.Click += new System.EventHandler(this.BExport_Click);
            // 
            // BDel
            // 
            this.BDel.BorderColor = global::System.Drawing.SystemColors.GrayText;
            this.BDel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Fixed3DMedium;
            this.BDel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Release;
            this.BDel.GlyphImage = null;
            this.BDel.ImageChangeClick = true;
            this.BDel.ImageChecked = false;
            this.BDel.ImageFromTwoBitmap = false;
            this.BDel.ImageNextText = false;
            resources.ApplyResources(this.BDel, "BDel");
            this.BDel.Multiline = false;
            this.BDel.Name = "BDel";
            this.BDel.SelectedColor = global::System.Drawing.SystemColors.Highlight;
            this.BDel.VisibleFocus = true;
            this.BDel.Click += new System.EventHandler(this.BDel_Click);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // PlcButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.BDel);
            this.Controls.Add(this.BExport);
            this.Controls.Add(this.BImport);
            this.Name = "PlcButtons";
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private CalraDor.FileDialogSaveNew velretorSaveFileDialog1;
        private CalraDor.FileDialogOpenNew velretorOpenFileDialog1;
        private TelmeDor.VELRETORButton BImport;
        private TelmeDor.VELRETORButton BExport;
        private TelmeDor.VELRETORButton BDel;
        /// <summary>
        /// Its item order sets the language columns of all text arrays.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBox1;

        #endregion
    }
}
