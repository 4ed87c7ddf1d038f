/*
 * A WinForms editor control for text files too large to hold at once: a loader thread cuts the
 * file into line-aligned chunks, saves them as numbered temp files, and the inner text box only
 * ever shows three consecutive chunks. A hidden track bar picks which three are shown, and moving
 * it reloads them from disk. The scroll bar and caret helpers convert between whole-file line
 * numbers and offsets in that window, using per-chunk length and line-count tables. Load, save,
 * renumber, replace-all and cross-chunk search run on worker threads that publish progress codes
 * and results in fields, which timer1 and timer_bar poll on the UI thread and apply to the
 * controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;


namespace TelmeDor
{
    /// <summary>
    /// Hosts the text box, the hidden track bar, the scroll bar, the progress bar and a status
    /// strip that OnPaint draws along the bottom. The loaded window is block[0..2] and covers chunk
    /// indexes block_med - 1 to block_med + 1. Edits are written back to those three temp files by
    /// block_mentes, so later window swaps, saves and worker threads read current content.
    /// </summary>
    public class VELRETORBigTextBox : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because every control used below is created there.
        /// The font measurements size the status strip: iHeight is the height of "W" plus 4 pixels,
        /// and the three label widths let OnPaint place highlight rectangles under the
        /// right-aligned status text. Both editing controls start disabled; file_new, or the end of
        /// a load in timer_bar_tick, enables them.
        /// </summary>
        public VELRETORBigTextBox()
        {
            TmpDir1 = Path.GetTempPath() + "\\temp";
            TmpDir2 = Path.GetTempPath() + "\\tmp";

            InitializeComponent();

            vScrollBar1.Disposed += new EventHandler(vScrollBar1_Disposed);

            viewFont = new Font("Arial", 10, Config.FontStyleText);

            textBox.Location = new Point(this.Location.X, this.Location.Y);

            sFormat.Alignment = StringAlignment.Far;

            brushText.Color = this.ForeColor;

            // Overrides the 32768-character limit set in InitializeComponent, so the three loaded
            // chunks together can be far larger.
            textBox.MaxLength = 104857600; //  	104,857,600


            // A measuring failure is swallowed, which leaves iHeight at 0, so the status strip is
            // then only the 4 pixels added below.
            using (Graphics g = this.CreateGraphics())
            {
                try
                {
                    iHeight = Convert.ToInt32(g.MeasureString("W", viewFont).Height);

                    measM1 = g.MeasureString("| " + ResourceDirectory.EditorModified + " ", viewFont).Width;
                    measM2 = g.MeasureString("| " + ResourceDirectory.EditorInsert, viewFont).Width;
                    measM3 = g.MeasureString("| " + ResourceDirectory.EditorOverwrite, viewFont).Width;
                    measDif = g.MeasureString("|", viewFont).Width;
                }
                catch
                {
                }
            }
            iHeight += 4;

            // Registered after the designer's textbox2_changed, so each text change first re-cuts
            // the window into chunks and only then updates the modified flag.
            textBox.TextChanged += new EventHandler(textBox_TextChanged);


            textBox.Size = new Size(this.Width, this.Height - iHeight);
            // KeyDown now has two handlers: OnKeyDownHandler from the designer runs first, then
            // textBox_KeyDown toggles insert mode.
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);
            textBox.KeyPress += new KeyPressEventHandler(textBox_KeyPress);
            textBox.MouseDown += new MouseEventHandler(textBox_MouseDown);


            textBox.Font = new Font("Arial", 10, font_style);

            Cursor.Current = Cursors.Default;

            timer1.Enabled = true;




            try
            {
                // These are the default chunk roots; szal_load picks between them, or a folder
                // next to the file, according to free space.
                Directory.CreateDirectory(Path.GetTempPath() + "\\temp");
                Directory.CreateDirectory(Path.GetTempPath() + "\\tmp");
            }
            catch
            {
            }

            // Editing stays off until a file or a new document is set up, because the chunk tables
            // are still empty.
            vScrollBar1.Enabled = false;
            textBox.Enabled = false;
            vScrollBar1.Invalidate();
            this.Refresh();

        }

        /// <summary>
        /// Caret offset applied after a load completes, by OpenFile and again by timer_bar_tick
        /// through Select. The setter stores negative values as 0, so -5 becomes 0.
        /// </summary>
        public int InitStartPos
        {
            get
            {
                return this.initStartPos;
            }
            set
            {
                if (value > -1)
                {
                    this.initStartPos = value;
                }
                else
                {
                    this.initStartPos = 0;
                }

            }
        }

        /// <summary>
        /// The setter compares name, size and style with the base font and also checks the text
        /// box's font. Setting an equal font is therefore ignored unless the text box has a
        /// different one; when the font is applied, both the control and the inner text box get it.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // Csak akkor állítjuk be, ha változás történt
                if (((base.Font.Name != value.Name) || (base.Font.Size != value.Size) || (base.Font.Style != value.Style) || ((textBox != null) && !textBox.Font.Equals(value))))
                {
                    base.Font = value;
                    textBox.Font = value;
                }
            }
        }

        /// <summary>
        /// Pass-through to the inner text box colour. GetUnterLine sets BackColor to White or
        /// WhiteSmoke on every status-line paint, so a value set here lasts only until the next
        /// such paint.
        /// </summary>
        public Color ColorTextBack
        {
            get
            {
                return textBox.BackColor;
            }
            set
            {
                textBox.BackColor = value;
            }
        }



        public Color ColorTextFore
        {
            get
            {
                return textBox.ForeColor;
            }
            set
            {
                textBox.ForeColor = value;
            }
        }





        /// <summary>
        /// Only queues a forward search: find_next and the direction flags are read by find_next_go
        /// on the next timer1 tick, which does the matching and moves the selection. The return
        /// value is the caret offset at call time, or -1 when the window is empty.
        /// </summary>
        public int IndexOf(String text, int startindex)
        {
            if (textBox.Text == "")
            {
                return -1;
            }

            find_next = text;
            forward_find_next = 1;
            backward_find_next = 0;

            return this.SelectionStart;
        }

        /// <summary>
        /// Queues a backward search the same way as IndexOf. Clearing the selection first makes
        /// find_next_go start its LastIndexOf from the caret rather than from before a selected
        /// match.
        /// </summary>
        public int IndexOfLast(String text, int startindex)
        {
            if (textBox.Text == "")
            {
                return -1;
            }

            find_next = text;
            forward_find_next = 0;
            backward_find_next = 1;

            textBox.SelectionLength = 0;

            if (textBox.SelectionLength > 0)
            {
                int startpos = textBox.SelectionStart;
                int endpos = textBox.SelectionStart + textBox.SelectionLength;
                return textBox.SelectionStart;
            }

            return textBox.SelectionStart;
        }


        /// <summary>
        /// index is an offset into the three loaded chunks only, not into the whole file; an
        /// out-of-range value throws from the string indexer.
        /// </summary>
        public char GetCharText(int index)
        {
            return textBox.Text[index];
        }

        /// <summary>
        /// While non-empty, OnPaint draws this text instead of the position and mode status.
        /// CaretPosition clears it on the next caret update.
        /// </summary>
        public String TextMessage
        {
            get
            {
                return strMessage;
            }
            set
            {
                if (strMessage != value)
                {
                    strMessage = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Treats start as an offset into the whole file. It walks block_len to find the chunk
        /// holding that offset, reads that chunk's temp file, walks its lines to get a column and a
        /// file line, and hands both to CaretToPosition, which swaps the window when needed.
        /// Example: with block_len[0] = 100 and start = 120, chunk 0 is passed (start_p = 100,
        /// sor_v = block_line[0]); if the first line of chunk 1 is 29 characters, 120 &gt; 100 + 30
        /// fails, giving col = 20 and line = block_line[0] + 1.
        /// </summary>
        public void Select(int start, int length)
        {
            // A request at the current caret offset returns at once, so length is not applied in
            // that case.
            if (start == textBox.SelectionStart)
            {
                return;
            }

            int start_p = 0;
            int sor_v = 0;

            for (int i = 0; i < block_max; i++)
            {
                if (start > start_p + block_len[i])
                {
                    start_p += block_len[i];
                    sor_v += block_line[i];
                }
                else
                {

                    // Chunk i lives in subfolder i / file_max under TmpDir and is named after the
                    // file plus the chunk index; with file_max = 500, chunk 1234 is <name>1234 in
                    // subfolder 2.
                    using (StreamReader sr = new StreamReader(TmpDir + "\\" + Convert.ToString(i / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), Config.EncodingDefault, true, 8192))
                    {
                        block[3] = sr.ReadToEnd();
                        sr.Close();
                    }
                    String[] sorok = block[3].Split('\n');
                    // block[3] is shared scratch space; it is emptied once the lines have been
                    // split out.
                    block[3] = null;

                    for (int w = 0; w < sorok.Length; w++)
                    {
                        // The +1 counts the '\n' removed by Split; each piece still carries its
                        // '\r'.
                        if (start > start_p + sorok[w].Length + 1)
                        {
                            start_p += 1 + sorok[w].Length;
                        }
                        else
                        {
                            col = (start - start_p);
                            line = sor_v + w + 1;
                            break;
                        }
                    }

                    break;
                }
            }

            // Uses the line and col fields set in the loop above; if start lies past every chunk,
            // their previous values are used.
            CaretToPosition(line, col);
            textBox.SelectionLength = length;
        }

        public int SelectionStart
        {
            get
            {
                return textBox.SelectionStart;
            }
            set
            {
                textBox.SelectionStart = value;
            }
        }
        public int SelectionLength
        {
            get
            {
                return textBox.SelectionLength;
            }
            set
            {
                textBox.SelectionLength = value;
            }
        }
        public int TextLength
        {
            get
            {
                return textBox.Text.Length;
            }
        }
        public IntPtr GetHandle
        {
            get
            {
                return textBox.Handle;
            }
        }

        /// <summary>
        /// Replaces the current selection with strText, puts the caret right after it and persists
        /// the window with block_mentes. Each Text assignment that changes the text also runs
        /// textbox2_changed, which re-cuts the chunks before the explicit save. Returns 1 on
        /// success and 0 if any step throws.
        /// </summary>
        public int TextInsert(String strText)
        {
            int startpos = textBox.SelectionStart;

            try
            {
                textBox.Text = textBox.Text.Remove(startpos, textBox.SelectionLength);
                textBox.Text = textBox.Text.Insert(startpos, strText);
                textBox.Select(startpos + strText.Length, 0);
                block_mentes();

                textBox.ScrollToCaret();
                return 1;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// LastIndexOf finds the '\n' at or before the caret, so startpos + 1 is the start of the
        /// caret's line; with no earlier line break it is -1 and the insert goes to offset 0. The
        /// text is inserted with a trailing space, so "N10" becomes "N10 " at the line start.
        /// </summary>
        public int TextForefrontInsert(String strText)
        {
            int startpos = textBox.Text.LastIndexOf("\n", textBox.SelectionStart);
            textBox.Select(startpos + 1, 0);
            return (TextInsert(strText + " "));
        }

        public void NewFile(String text)
        {
            file_new(text);
        }

        /// <summary>
        /// bLoaded makes textBox_TextChanged ignore the next text change, so filling the box does
        /// not mark the document modified. LoadFile only starts the loader thread, so true here
        /// means the load began; its outcome arrives later through timer_bar_tick.
        /// </summary>
        public bool OpenFile(String fileName)
        {
            this.Focus();
            try
            {
                bLoaded = true;
                if (fileName == "")
                {
                    this.NewFile("");
                }
                else
                {
                    closing_wnd = false;
                    // log keeps LoadFile's result, false when the file does not exist, while this
                    // method still returns true.
                    log = LoadFile(fileName);
                }
                bModified = false;
                // The caret is placed before the loader has filled the window; timer_bar_tick
                // applies initStartPos again through Select when the load finishes.
                textBox.Select(this.initStartPos, 0);
                this.Invalidate();
                return true;
            }
            catch (Exception ex)
            {
                errorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// bModified is set before saving, so the status line shows the document as modified until
        /// szal_save reports success (n1 = 103) and timer_bar_tick clears it. With save true and an
        /// empty name the Save As dialog is shown; every other case calls Save directly. true means
        /// the save was started; failures from the worker surface later through TextError and
        /// EventShowErrorText.
        /// </summary>
        public bool SaveFile(bool save, String fileName)
        {
            try
            {
                bModified = true;

                if (save)
                {
                    if (fileName != "")
                    {
                        this.Save(fileName);
                    }
                    else
                    {
                        this.file_save_as(fileName);
                    }
                }
                else
                {
                    this.Save(fileName);
                }
                this.Invalidate();
                return true;
            }
            catch (Exception ex)
            {
                errorText = ex.Message;
                return false;
            }
        }


        /// <summary>
        /// Stops all timers and hides the progress UI before the temp chunk folder is removed, so
        /// no tick reads chunk files during the delete. closing_wnd is the flag that szal_load and
        /// file_new check to stop work. With needDispose false only the document state is reset and
        /// the child controls are kept; OpenFile clears closing_wnd again before a load. With true
        /// the child controls and drawing objects are disposed and the handlers detached.
        /// </summary>
        public bool CloseFile(bool needDispose)
        {
            try
            {
                vScrollBar1.Enabled = false;
                vScrollBar1.Visible = false;
                textBox.Enabled = false;
                timer_bar.Enabled = false;
                progressBar1.Visible = false;
                label7.Visible = false;
                timer1.Enabled = false;
                textBox.Refresh();
                vScrollBar1.Refresh();


                // DeleteTempFile removes the whole TmpDir folder, whatever name is passed.
                this.DeleteTempFile(filename);

                closing_wnd = true;

                if (needDispose)
                {
                    if (textBox != null)
                    {
                        textBox.Dispose();
                    }

                    if (this.trackBar1 != null)
                    {
                        trackBar1.Dispose();
                    }

                    if (this.vScrollBar1 != null)
                    {
                        vScrollBar1.Dispose();
                    }

                    if (progressBar1 != null)
                    {
                        progressBar1.Dispose();
                    }

                    if (label1 != null)
                    {
                        label1.Dispose();
                    }
                    if (label2 != null)
                    {
                        label2.Dispose();
                    }
                    if (label3 != null)
                    {
                        label3.Dispose();
                    }




                    if (this.label7 != null)
                    {
                        label7.Dispose();
                    }

                    if (timer1 != null)
                    {
                        timer1.Dispose();
                    }

                    if (timer_up != null)
                    {
                        timer_up.Dispose();
                    }

                    if (timer_dn != null)
                    {
                        timer_dn.Dispose();
                    }



                    if (timer_bar != null)
                    {
                        timer_bar.Dispose();
                    }

                    if (brushText != null)
                    {
                        brushText.Dispose();
                    }

                    if (sFormat != null)
                    {
                        sFormat.Dispose();
                    }

                    if (viewFont != null)
                    {
                        viewFont.Dispose();
                    }

                }

                TmpDir = "";
                TmpDir1 = Path.GetTempPath() + "\\temp";
                TmpDir2 = Path.GetTempPath() + "\\tmp";

                Vágólap = "";
                // -2 is the idle value of i_next that find_go and find_next_go check.
                i_next = -2;
                find_next = "";
                repl_next = "";
                repl_change = "";
                find_next_szal = "";

                strMessage = "";
                strCurPos = "";
                errorText = "";

                filename_out = "";

                // TmpDir1 and TmpDir2 are emptied only on dispose; otherwise the default temp
                // roots stay ready for a later LoadFile.
                if (needDispose)
                {
                    TmpDir1 = "";
                    TmpDir2 = "";

                    porgo = "";
                    vScrollBar1.Disposed -= new EventHandler(vScrollBar1_Disposed);
                    textBox.TextChanged -= new EventHandler(textBox_TextChanged);
                    textBox.KeyDown -= new KeyEventHandler(textBox_KeyDown);
                    textBox.KeyUp -= new KeyEventHandler(textBox_KeyUp);
                    textBox.KeyPress -= new KeyPressEventHandler(textBox_KeyPress);
                    textBox.MouseDown -= new MouseEventHandler(textBox_MouseDown);

                }

                return true;

            }
            catch (Exception ex)
            {
                errorText = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Holds the last caught exception message or save failure text; timer_bar_tick clears it
        /// after raising EventShowErrorText.
        /// </summary>
        public String TextError
        {
            get
            {
                return errorText;
            }
        }

        // Automatikus sorszámozás
        public bool TextAutoNumber
        {
            // Read by textBox_KeyUp: when true, each Enter inserts an N-number built from the
            // current row.
            get
            {
                return bAutoNr;
            }
            set
            {
                bAutoNr = value;
            }
        }




        /// <summary>
        /// Stores the settings for szal_renum and flushes the visible window with block_mentes, so
        /// the worker renumbers current text. trackBar1 then goes to 1 so the window shows chunks 0
        /// to 2, the chunks the worker reloads into block[0..2] at the end. timer_bar shows
        /// progress from n1 and re-enables the editor at 101; renum_go, run by timer1 afterwards,
        /// puts the renumbered text into the box. Always returns 1.
        /// </summary>
        public int TextRenumbering(char chN, string chNext, int start, int step)
        {
            this.renum_start = start;
            this.renum_step = step;
            this.renum_chNext = chNext;
            this.renum_chN = chN;
            int ret = 1;
            bModified = true;
            FireTextChanged();
            block_mentes();
            trackBar1.Value = 1;

            timer_bar.Enabled = true;
            // The worker is started without waiting for it, so the caller returns while
            // renumbering is still running.
            Thread ujszal = new Thread(new ThreadStart(szal_renum));
            ujszal.Start();

            textBox.SelectionStart = 0;
            textBox.SelectionLength = 0;
            textBox.ScrollToCaret();

            return ret;
        }

        // Szótöréssel tördeli a szöveget.
        public bool WordWrap
        {
            get
            {
                return textBox.WordWrap;
            }
            set
            {
                textBox.WordWrap = value;
            }
        }


        /// <summary>
        /// Goes through Select_All, which refuses a selection when the document is too large.
        /// </summary>
        public void SelectAll()
        {
            Select_All();
        }

        /// <summary>
        /// Covers only the text box's own edits; window swaps replace Text and are not part of it.
        /// </summary>
        public void Undo()
        {
            if (textBox.CanUndo)
            {
                textBox.Undo();
            }
        }

        /// <summary>
        /// Setting replaces the selection through TextInsert, which also persists the window.
        /// </summary>
        public String SelectedText
        {
            get
            {
                return textBox.SelectedText;
            }
            set
            {
                TextInsert(value);
            }
        }


        public void ScrollToCaret()
        {
            if (textBox != null)
            {
                textBox.ScrollToCaret();
            }
        }



        /// <summary>
        /// Set by the first edit after a load, new file or completed save; cleared when a load or
        /// save completes.
        /// </summary>
        public bool Modified
        {
            get
            {
                return bModified;
            }
        }

        /// <summary>
        /// block_changed sets this to true during a window swap when the document was unmodified,
        /// and false again afterwards.
        /// </summary>
        public bool BlockChanged
        {
            get
            {
                return this.bBlockChanged;
            }
            set
            {
                this.bBlockChanged = value;
            }
        }

        // Esemény lekérő metódus
        public event EventHandler EventTextChanged;

        // Metódus esemény kiváltására
        void FireTextChanged()
        {
            if (EventTextChanged != null)
            {
                EventTextChanged(this, new EventArgs());
            }
        }
        // Esemény lekérő metódus
        public event EventHandler EventShowErrorText;

        // Metódus esemény kiváltására
        void FireShowErrorText()
        {
            if (EventShowErrorText != null)
            {
                EventShowErrorText(this, new EventArgs());
            }
        }


        // Esemény lekérő metódus
        public event EventHandler EventSaveFile;

        // Metódus esemény kiváltására
        void FireSaveFile()
        {
            if (EventSaveFile != null)
            {
                EventSaveFile(this, new EventArgs());
            }
        }


        /// <summary>
        /// Builds the right-aligned status text "| &lt;modified state&gt; | &lt;mode&gt;" with
        /// labels taken from ResourceDirectory. It also sets the text box background, White in
        /// insert mode and WhiteSmoke in overwrite mode, so every status paint recolours the
        /// editing area.
        /// </summary>
        private String GetUnterLine()
        {
            String strT = ResourceDirectory.EditorUnmodified;
            if (bModified)
            {
                strT = ResourceDirectory.EditorModified;
            }

            String strI = ResourceDirectory.EditorOverwrite;
            if (bInsert)
            {
                strI = ResourceDirectory.EditorInsert;
                textBox.BackColor = Color.White;
            }
            else
            {
                textBox.BackColor = Color.WhiteSmoke;
            }

            return "| " + strT +  " | " + strI;
        }

        public long GetRowNumber
        {
            get
            {
                return this.iRowNumber;
            }
        }

        /// <summary>
        /// The row comes from the caret through CaretPosition, not from startChar; CaretPosition
        /// also refreshes line, col and the status text. The control is repainted only when the row
        /// differs from iRowNumber.
        /// </summary>
        private long GetRowNumberFromChar(int startChar)
        {
            CaretPosition(out this.line, out this.col);
            long newrowNumber = this.line;
            if (this.iRowNumber != newrowNumber)
            {
                this.iRowNumber = newrowNumber;
                this.Invalidate();
            }

            return newrowNumber;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// Draws the bottom status strip, iHeight pixels tall: the caret position text on the left
        /// and, right-aligned through sFormat's Far alignment, the modified and mode labels.
        /// Coloured rectangles are filled first so they lie under the labels: the warning colour
        /// under the overwrite label, the error colour under the modified label. Any drawing
        /// exception is swallowed, so a failure only skips the strip.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // The first paint runs ScrollToCaret once to bring the initial caret into view.
                if (bFirst)
                {
                    bFirst = false;
                    try
                    {
                        textBox.ScrollToCaret();

                    }
                    catch
                    {
                    }
                }

                brushText.Color = this.ForeColor;

                // Ha van üzenet akkor azt írjuk ki
                if (this.strMessage.Length == 0)
                {
                    if (strCurPos.Length > 0)
                    {
                        e.Graphics.DrawString(strCurPos, viewFont, brushText, 1, this.Height - iHeight + 2);
                    }

                    // Rectangle x positions mirror the right-aligned text: start at Width - 5,
                    // subtract the label widths measured in the constructor and add back measDif,
                    // the width of "|". Example: Width 387, measM3 80 and measDif 4 put the
                    // overwrite box at x = 387 - 5 - 80 + 4 = 306, 80 pixels wide.
                    if ((bModified || (bInsert == false)))
                    {
                        SolidBrush redBrush = new SolidBrush(VELRETORColors.WarningColor);
                        int w = 0;
                        int h = 0;

                        if (bInsert == false)
                        {
                            h = Convert.ToInt32(measM3);
                            w = Convert.ToInt32(this.Width - 5 - h + measDif);
                            e.Graphics.FillRectangle(redBrush, w, this.Height - iHeight + 2, h, iHeight);
                        }

                        if (bModified)
                        {
                            redBrush.Color = VELRETORColors.ErrorColor;
                            h = Convert.ToInt32(measM1);
                            if (bInsert == true)
                            {
                                // The modified label sits left of the insert or overwrite label,
                                // so both widths are subtracted.
                                w = Convert.ToInt32(this.Width - 5 - measM1 - measM2 + measDif);
                            }
                            else
                            {
                                w = Convert.ToInt32(this.Width - 5 - measM1 - measM3 + measDif);
                            }
                            e.Graphics.FillRectangle(redBrush, w, this.Height - iHeight + 2, h, iHeight);
                        }

                        redBrush.Dispose();
                    }


                    // Állapotsor kiírása
                    e.Graphics.DrawString(GetUnterLine(), viewFont, brushText, this.Width - 5, this.Height - iHeight + 2, sFormat);
                }
                else
                {
                    e.Graphics.DrawString(strMessage, viewFont, brushText, 1, this.Height - iHeight + 2);
                }
            }
            catch
            {
            }

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Relayout runs only when the size actually changed. The text box fills the width minus
        /// the scroll bar and the height minus the status strip; the scroll bar sits to its right
        /// at the same height; the hidden track bar spans its top; the progress bar keeps 10 pixels
        /// on each side with its top at the box's vertical middle, and label7 is centred vertically
        /// on it near its left end.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != this.Width || oldHeight != this.Height)
            {
                oldWidth = this.Width;
                oldHeight = this.Height;

                numb_size = 0;

                textBox.Location = new Point(numb_size, 0);

                textBox.Size = new Size(this.Width - vScrollBar1.Size.Width - numb_size, this.Height - iHeight);

                vScrollBar1.Location = new Point(textBox.Location.X + textBox.Size.Width, textBox.Location.Y);
                vScrollBar1.Size = new Size(vScrollBar1.Size.Width, textBox.Size.Height);

                trackBar1.Location = new Point(textBox.Location.X, textBox.Location.Y);
                trackBar1.Size = new Size(textBox.Size.Width, trackBar1.Size.Height);

                progressBar1.Location = new Point(textBox.Location.X + 10, textBox.Location.Y + textBox.Size.Height / 2);
                progressBar1.Size = new Size(textBox.Size.Width - 20, progressBar1.Size.Height);

                label7.Location = new Point(progressBar1.Location.X + 2, progressBar1.Location.Y + (int)(progressBar1.Height - label7.Height) / 2);

                base.OnResize(e);

                this.Invalidate();
            }
        }

        /// <summary>
        /// Releases the child controls, timers and GDI objects when the window handle goes, empties
        /// the string fields, and detaches the scroll bar and text box handlers that the
        /// constructor attached.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (textBox != null)
            {
                textBox.Dispose();
            }

            if (viewFont != null)
            {
                viewFont.Dispose();
            }

            if (sFormat != null)
            {
                sFormat.Dispose();
            }

            if (this.trackBar1 != null)
            {
                trackBar1.Dispose();
            }

            if (this.vScrollBar1 != null)
            {
                vScrollBar1.Dispose();
            }

            if (progressBar1 != null)
            {
                progressBar1.Dispose();
            }

            if (label1 != null)
            {
                label1.Dispose();
            }
            if (label2 != null)
            {
                label2.Dispose();
            }
            if (label3 != null)
            {
                label3.Dispose();
            }

            if (label7 != null)
            {
                label7.Dispose();
            }

            if (timer1 != null)
            {
                timer1.Dispose();
            }

            if (timer_up != null)
            {
                timer_up.Dispose();
            }

            if (timer_dn != null)
            {
                timer_dn.Dispose();
            }


            if (timer_bar != null)
            {
                timer_bar.Dispose();
            }

            if (brushText != null)
            {
                brushText.Dispose();
            }
            if (TmpDir != null)
            {
                TmpDir = "";
                TmpDir = null;
            }

            if (TmpDir1 != null)
            {
                TmpDir1 = "";
                TmpDir1 = null;
            }

            if (TmpDir2 != null)
            {
                TmpDir2 = "";
                TmpDir2 = null;
            }

            if (Vágólap != null)
            {
                Vágólap = "";
                Vágólap = null;
            }

            if (find_next != null)
            {
                find_next = "";
                find_next = null;
            }

            if (repl_next != null)
            {
                repl_next = "";
                repl_next = null;
            }

            if (repl_change != null)
            {
                repl_change = "";
                repl_change = null;
            }

            if (find_next_szal != null)
            {
                find_next_szal = "";
                find_next_szal = null;
            }

            if (strMessage != null)
            {
                strMessage = "";
                strMessage = null;
            }

            if (strCurPos != null)
            {
                strCurPos = "";
                strCurPos = null;
            }

            if (errorText != null)
            {
                errorText = "";
                errorText = null;
            }

            if (filename != null)
            {
                filename = "";
                filename = null;
            }

            if (filename_out != null)
            {
                filename_out = "";
                filename_out = null;
            }

            if (cr != null)
            {
                cr = "";
                cr = null;
            }
            if (porgo != null)
            {
                porgo = "";
                porgo = null;
            }


            if (vScrollBar1 != null)
            {
                vScrollBar1.Disposed -= new EventHandler(vScrollBar1_Disposed);
            }


            textBox.TextChanged -= new EventHandler(textBox_TextChanged);
            textBox.KeyDown -= new KeyEventHandler(textBox_KeyDown);
            textBox.KeyUp -= new KeyEventHandler(textBox_KeyUp);
            textBox.KeyPress -= new KeyPressEventHandler(textBox_KeyPress);
            textBox.MouseDown -= new MouseEventHandler(textBox_MouseDown);



            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// bLoaded swallows exactly one change, the one raised when a load or OpenFile fills the
        /// box. After that only the first change while unmodified sets bModified, raises
        /// EventTextChanged once and repaints; later changes do nothing until a load or save clears
        /// bModified.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (this.bLoaded)
            {
                this.bLoaded = false;
            }
            else
            {
                if (bModified == false)
                {
                    bModified = true;

                    FireTextChanged();

                    String strT = GetUnterLine();

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Refreshes iRowNumber and the status line from the caret; used on mouse down and before
        /// auto numbering.
        /// </summary>
        private void GetRowNumberCalc()
        {
            long newrowNumber = GetRowNumberFromChar(textBox.SelectionStart);
            if (this.iRowNumber != newrowNumber)
            {
                this.iRowNumber = newrowNumber;
                this.Invalidate();
            }
        }

        private void textBox_MouseClick()
        {
            this.GetRowNumberCalc();
        }

        /// <summary>
        /// On Enter (key value 13) with auto numbering on, the row is recomputed after the new line
        /// exists, and "N" plus ten times that file row plus a space is inserted; row 5 inserts
        /// "N50 ".
        /// </summary>
        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                if (this.bAutoNr)
                {
                    this.GetRowNumberCalc();
                    TextInsert("N" + (this.iRowNumber * 10) + " ");
                }
            }
        }

        private void textBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.GetRowNumberCalc();
        }

        /// <summary>
        /// Insert toggles between insert and overwrite; the repaint updates the mode label and,
        /// through GetUnterLine, the background colour.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Insert)
            {
                bInsert = !bInsert;

                this.Invalidate();
            }
        }



        /// <summary>
        /// Runs before the typed character is applied. Ctrl+A here selects only the loaded window's
        /// text, without the size check that Select_All makes.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Átíró módnál a karakterek cserélése, ha nincs kijelölt terület
            if (((textBox.SelectionLength == 0) && (bInsert == false)) && (textBox.SelectionStart < textBox.Text.Length))
            {
                char c = textBox.Text[textBox.SelectionStart];
                if (!((c == '\r') || (c == '\n')))
                {
                    // Selecting the character under the caret makes the typed character replace
                    // it; '\r' and '\n' are never selected this way, so typing at a line end
                    // inserts instead of joining lines.
                    textBox.SelectionLength = 1;
                }
            }

            if (e.KeyChar == 1)  // CTRL+A
            {
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Flag read by vScrollBar1_Validated so timer ticks stop touching the scroll bar once it
        /// is disposed.
        /// </summary>
        private void vScrollBar1_Disposed(object sender, EventArgs e)
        {
            vScrollDisposed = true;
        }

        /// <summary>
        /// Small helpers used to clamp offsets, line numbers and progress percentages.
        /// </summary>
        private int min(int a, int b)
        {
            if (a < b) return a;
            return b;
        }

        private long min(long a, long b)
        {
            if (a < b) return a;
            return b;
        }

        private int max(int a, int b)
        {
            if (a > b) return a;
            return b;
        }

        private long max(long a, long b)
        {
            if (a > b) return a;
            return b;
        }

        /// <summary>
        /// Starts an in-memory document: the old temp folder is removed, the chunk tables are
        /// zeroed and the whole text becomes chunk 0 with empty chunks 1 and 2. filename is
        /// cleared, so block_mentes keeps everything in block[0] and writes no temp files until a
        /// save names the file. An empty text is replaced by a fixed template. Example: text
        /// "A\r\nB" gives block_len[0] = 4 + 2 = 6 for the added "\r\n" and block_line[0] = 2
        /// pieces.
        /// </summary>
        void file_new(String text)
        {
            // Nothing is set up once CloseFile has marked the control as closing.
            if (closing_wnd)
            {
                return;
            }

            if (text == "")
            {
                text =("%O0000()\r\n\r\nM30\r\n%\r\n");
            }

            if (filename != "")
            {
                DeleteTempFile(filename);
            }

            // The loop runs to block_max inclusive, so the counters of the previous document's
            // chunks are cleared as well.
            for (int i = 0; i <= block_max; i++)
            {
                block_len[i] = 0;
                block_line[i] = 0;
                block_pre[i] = 0;
            }

            block[0] = text + "\r\n";
            block[1] = "";
            block[2] = "";

            block_len[0] = text.Length + 2;
            block_line[0] = text.Split(new char[] { '\n' }).Length;

            block_len[1] = 0;
            block_line[1] = 0;
            block_len[2] = 0;
            block_line[2] = 0;

            block_max = 3;
            maxline = block_line[0];
            block_med = 1; // közepső
            filename = "";
            filename_out = "";

            // The flags are reset after the Text assignment too, because that assignment runs both
            // TextChanged handlers, and textBox_TextChanged would otherwise mark the new document
            // modified.
            this.bLoaded = false;
            this.bModified = false;
            textBox.Text = text;
            this.bLoaded = false;
            this.bModified = false;



            vScrollBar1.LargeChange = 1;
            vScrollBar1.Minimum = 1;
            // The scroll range is the total line count divided by multi, plus one; with multi 1
            // and two lines the maximum is 3.
            vScrollBar1.Maximum = Convert.ToInt32((block_line[0] + block_line[1] + block_line[2]) / multi) + 1;

            vScrollBar1.Value = 1;

            trackBar1.LargeChange = 1;
            trackBar1.Minimum = 1;
            trackBar1.Maximum = block_max;
            trackBar1.Value = 1;
            vScrollBar1.Enabled = true;
            textBox.Enabled = true;
        }

        /// <summary>
        /// Event-handler form of Save for the current file name.
        /// </summary>
        void file_save(Object sender, EventArgs e)
        {
            filename_out = filename;

            Save(filename);
        }

        /// <summary>
        /// Only starts a save. It checks the chunk arrays, records the target in filename_out,
        /// adopts it as filename for an unnamed document, shows the progress bar and makes sure the
        /// text ends in a line break. If timer_bar is already polling another worker, it only shows
        /// a wait message; otherwise it disables editing, flushes the window with block_mentes so
        /// the temp files are current, and starts szal_save. Returns true in both of those cases.
        /// </summary>
        private bool Save(String iFilename)
        {
            if (block == null)
            {
                return false;
            }

            if (block_line == null)
            {
                return false;
            }

            this.Refresh();

            filename_out = iFilename;

            if (iFilename == "")
            {
                return false;
            }

            if (filename == "")
            {
                filename = filename_out;

            }

            label7.Text = "";
            label7.Visible = true;
            label7.BringToFront();

            progressBar1.Visible = true;
            progressBar1.Value = 0;



            // A final line break lets block_mentes find a line end at or after each of its split
            // points.
            if (textBox.Text.LastIndexOf('\n') != textBox.Text.Length - 1)
            {
                textBox.Text = textBox.Text + "\r\n";
            }

            if (timer_bar.Enabled)
            {
                VELRETORMessageBox.Show("Saving in working ... \n\n Please wait!");
            }
            else
            {
                textBox.Enabled = false;
                block_mentes();
                timer_bar.Enabled = true;
                Thread ujszal = new Thread(new ThreadStart(szal_save));
                ujszal.Start();
            }
            return true;
        }

        /// <summary>
        /// Writes the three visible chunks back to their temp files after refreshing the chunk
        /// tables from the text box. bBlockMentesStarted refuses re-entry, and timer1 is paused so
        /// polling does not move the window while the text is being cut. Nothing happens while
        /// TmpDir is empty.
        /// </summary>
        void block_mentes()
        {
            if (this.bBlockMentesStarted == true || TmpDir == "")
            {
                return;
            }

            timer1.Enabled = false;

            bBlockMentesStarted = true;

            // Guarantees a closing '\n', so each IndexOf below finds a line end and every chunk
            // boundary falls just after a line break.
            if (textBox.Text.LastIndexOf('\n') != textBox.Text.Length - 1)
            {
                textBox.Text = textBox.Text + "\r\n";
                textBox.SelectionStart = textBox.Text.Length - 2;
                textBox.ScrollToCaret();
            }


            int bl1;

            // Unnamed documents and windows of up to 8192 characters are kept whole in block[0],
            // with the two following chunks recorded as empty. For an unnamed document block_med
            // is forced to 1, so the tables describe chunks 0 to 2.
            if (filename == "" || textBox.Text.Length <= 8192)
            {
                if (filename == "")
                {
                    block_med = 1;
                }

                block[0] = textBox.Text;
                block_len[block_med - 1] = textBox.TextLength;
                block_line[block_med - 1] = textBox.Text.Split(new char[] { '\n' }).Length;

                block[1] = "";
                block_len[block_med] = 0;
                block_line[block_med] = 0;

                block[2] = "";
                block_len[block_med + 1] = 0;
                block_line[block_med + 1] = 0;
            }
            else
            {
                if (textBox.Text.LastIndexOf('\n') != textBox.Text.Length - 1)
                {
                    textBox.Text = textBox.Text + "\r\n";
                }

                // Otherwise the window is cut again near the old sizes: the first chunk ends just
                // after the first '\n' at or past its old length, the last chunk starts just after
                // the last '\n' at or before Length minus its old length, and the middle takes the
                // rest. Example: length 20000, old sizes 8000/4000/8000 and line breaks at 8009
                // and 11994 give 8010, 3985 and 8005 characters.
                int eol_1 = textBox.Text.IndexOf("\n", min(textBox.Text.Length - 1, block_len[block_med-1])) + 1;
                block[0] = textBox.Text.Substring(0, min(textBox.Text.Length, eol_1 < 0 ? textBox.Text.Length : eol_1));

                int sor_1 = textBox.Text.LastIndexOf("\n", textBox.Text.Length - min(textBox.Text.Length, block_len[block_med+1]))+1;

                block[2] = textBox.Text.Substring(sor_1 > textBox.Text.Length || sor_1 < 0 ? textBox.Text.Length : sor_1);

                int Blocksize1 = textBox.Text.Length - block[2].Length - block[0].Length;
                block[1] = textBox.Text.Substring(block[0].Length, Blocksize1 < 0 || Blocksize1 > textBox.Text.Length - block[0].Length ? 0 : Blocksize1);



                block_len[block_med - 1] = block[0].Length;
                block_len[block_med] = block[1].Length;
                block_len[block_med + 1] = block[2].Length;

                // A chunk's line count is its number of '\n' characters, that is Split pieces
                // minus one.
                block_line[block_med - 1] = block[0].Split(new char[] { '\n' }).Length - 1;
                block_line[block_med] = block[1].Split(new char[] { '\n' }).Length - 1;
                block_line[block_med + 1] = block[2].Split(new char[] { '\n' }).Length - 1;
            }

            // block_pre[i] is the number of lines in all chunks before chunk i: counts 100, 120,
            // 90 give block_pre[1] = 100 and block_pre[2] = 220. CaretPosition adds it to turn
            // window lines into file lines.
            bl1 = 0;
            for (int i = 1; i <= block_max - 1; i++)
            {
                bl1 += block_line[i - 1];
                block_pre[i] = bl1;
            }

            // Each chunk is written with an extra "\r\n", which every reader strips as the last
            // two characters. A failing chunk is reported through VELRETOREventClass and a message
            // box, and the loop goes on with the next chunk.
            if (filename != "" && TmpDir != "")
            {
                for (int i = 0; i <= 2; i++)
                {
                    try
                    {
                        // hiba is the subfolder number, the chunk index divided by file_max.
                        int hiba = (block_med - 1 + i) / file_max;

                        try
                        {
                            Directory.CreateDirectory(TmpDir + "\\" + Convert.ToString(hiba) + "\\");

                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "error_make_TmpDir: " + ex.Message);
                                VELRETORMessageBox.Show("error_make_TmpDir: " + ex.Message);
                            }
                            catch
                            {

                            }
                        }
                        using (StreamWriter sw = new StreamWriter(TmpDir + "\\" + Convert.ToString(hiba) + "\\" + Path.GetFileName(filename) + Convert.ToString(block_med - 1 + i), false, Config.EncodingDefault, 8192))
                        {
                            sw.Write(block[i] + "\r\n");
                            sw.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "error_block_save: " + ex.Message);
                            VELRETORMessageBox.Show("error_block_save: " + ex.Message);
                        }
                        catch
                        {

                        }
                    }
                }
            }

            // The guard is released and timer1 resumed only after all three writes.
            bBlockMentesStarted = false;
            timer1.Enabled = true;

        }




        // Timer
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each 200 ms tick applies, in this order, a finished chunk search from a worker, a
            // queued search inside the window, finished replace-all and renumber results, and then
            // brings the scroll bar in step with the caret. Each call returns early when it has
            // nothing pending, apart from the scroll bar check, which compares the caret with its
            // last known position.
            find_go();
            find_next_go();
            change_all_go();
            renum_go();
            vScrollBar1_Validated();
        }




        /// <summary>
        /// Moves the caret to file line lin and column col, swapping in the window that holds that
        /// line. It first grows maxline and the scroll range when lin lies beyond them, then finds
        /// the chunk blo whose running line total reaches the line and sets trackBar1, whose
        /// ValueChanged handler block_changed reloads the window. The search compares the field
        /// line; every caller here passes line itself, so the two agree.
        /// </summary>
        private void CaretToPosition(long lin, int col)
        {
            if (block == null)
            {
                return;
            }

            if (block_line == null)
            {
                return;
            }


            int blo = 0;
            int x;

            int maxline1 = 0;

            // lin / multi past the bar or lin past maxline means the totals are out of date, so
            // maxline is recounted from block_line and the bar maximum follows.
            if (lin/multi > vScrollBar1.Maximum || lin > maxline)
            {
                maxline = 0;

                for (int i = 0; i <= block_max - 1; i++)
                {
                    maxline += block_line[i];
                }

                maxline++;
                vScrollBar1.Maximum = Convert.ToInt32(maxline / multi);
            }


            // With no chunks and no text there is nothing to position; a zero block_max is
            // otherwise taken as three.
            if (block_max == 0 && textBox.Text == "" && block[0] == null)
            {
                return;
            }
            else if (block_max == 0)
            {
                block_max = 3;

            }
            blo = 0;

            for (; blo <= block_max; blo++)
            {
                maxline1 += block_line[blo];
                if (line <= maxline1)
                {
                    maxline1 -= block_line[blo];
                    break;
                }
            }

            // A line past every chunk leaves the caret where it is.
            if (lin > maxline1 && blo > block_max - 1)
            {
                return;
            }

            // The track bar maximum is raised first when needed, so the value below can be
            // assigned.
            if (blo  > trackBar1.Maximum)
            {
                trackBar1.Maximum = blo;
            }
            // A track bar value v shows chunks v - 1, v and v + 1, so chunk 0 needs value 1. For
            // blo > 0 the window starts at chunk blo - 1, whose line count is added back. Example:
            // counts 100, 120, 90 and lin 150 give blo = 1 and maxline1 = 100; the track bar is
            // set to 1 and block_lines = 150 - 100 + 100 = 150.
            if (blo == 0 )
            {
                if (trackBar1.Value != blo + 1) trackBar1.Value = blo + 1;
                block_lines = lin;
            }
            else
            {
                if (trackBar1.Value != blo) trackBar1.Value = blo;
                block_lines = lin - maxline1 + block_line[blo-1];
            }


            x = 0;
            String[] sorok = textBox.Text.Split('\n');

            // block_lines is clamped to the window's line count before the offset is summed.
            int hossz = sorok.Length;
            if (block_lines > hossz)
            {
                block_lines = hossz;
            }

            // x becomes the offset where line block_lines starts: each earlier line adds its
            // length plus one for its '\n'.
            for (int i = 0; i < block_lines - 1; i++)
            {
                x = x + sorok[i].Length + 1;
            }

            // Focus is not requested once CloseFile has set closing_wnd.
            if (!closing_wnd)
            {
                textBox.Focus();
            }

            textBox.SelectionStart = x + col;


            textBox.ScrollToCaret();

            // Selpoz records the offset so vScrollBar1_Validated can tell a later caret move from
            // this one.
            Selpoz = textBox.SelectionStart;
            line = lin;
        }

        private void CaretPosition(out long lin, out int column)
        {
            int i, x;
            int sor_start = 0;
            int sor_next;

            lin = 1;
            x = textBox.SelectionStart;

            String[] sorok = textBox.Text.Split('\n');
            for (i = 0; i < sorok.Length; i++)
            {
                sor_next = sor_start + sorok[i].Length + 1;
                if (sor_next > x)
                {
                    break;
                }
                sor_start = sor_next;
            }

            column = x - sor_start;
            lin = lin + i;
            block_lines = lin - 1;

            lin = lin + block_pre[trackBar1.Value - 1];

            // n_page estimates the visible lines as (box height - 25) / (font size + 6): 269
            // pixels and 10-point text give 244 / 16 = 15.
            n_page = Convert.ToInt32((textBox.Size.Height - 25) / Convert.ToInt32(textBox.Font.Size + 6));

            strMessage = "";
            strCurPos = ResourceDirectory.EditorLnCol + ":[" + Convert.ToString(lin) + "." + Convert.ToString(column) + "] ";
            this.Invalidate();
        }

        /// <summary>
        /// Runs when trackBar1 changes: reloads chunks value - 1 to value + 1 from their temp files
        /// into block[0..2], refreshes their sizes and line counts and replaces the text box
        /// content. A missing or unreadable chunk file loads as empty. bBlockChangeStarted prevents
        /// a nested reload when this handler moves the track bar itself through CaretToPosition.
        /// </summary>
        private void block_changed(Object sender, EventArgs e)
        {
            if (bBlockChangeStarted)
            {
                return;
            }

            timer1.Enabled = false;

            bBlockChangeStarted = true;



            if (textBox.Text.LastIndexOf('\n') != textBox.Text.Length - 1)
            {
                textBox.Text = textBox.Text + "\r\n";
                textBox.SelectionStart = textBox.Text.Length - 2;
                textBox.ScrollToCaret();
            }



            if (filename != "")
            {
                for (int i = 0; i <= 2; i++)
                {
                    try
                    {
                        using (StreamReader sr = new StreamReader(TmpDir + "\\" + Convert.ToString((trackBar1.Value - 1 + i) / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(trackBar1.Value - 1 + i), Config.EncodingDefault, true, 512))
                        {
                            block[3] = sr.ReadToEnd();
                            sr.Close();
                            // Substring drops the "\r\n" added when the chunk was written.
                            block[i] = block[3].Substring(0, block[3].Length - 2);
                        }

                    }
                    catch
                    {
                        block[i] = "";
                    }

                    // The table entries for the three chunks are refreshed from what was just
                    // read.
                    block_len[trackBar1.Value - 1 + i] = block[i].Length;
                    block_line[trackBar1.Value - 1 + i] = block[i].Split(new char[] { '\n' }).Length - 1;
                }
                block[3] = "";
            }


            // When all three chunks are empty the window lies past the data, so the caret steps
            // back one line and CaretToPosition picks an earlier window.
            if (block[0] == "" && block[1] == "" && block[2] == "" && line != 1)
            {
                line--;
                CaretToPosition(line, col);
                block_med = trackBar1.Value;
                bBlockChangeStarted = false;
                return;
            }



            block_med = trackBar1.Value;

            // Assigning Text runs both TextChanged handlers, which would mark the document
            // modified; the earlier bModified is restored afterwards, and EventTextChanged is
            // raised if it had changed. BlockChanged reads true during the swap only when the
            // document was unmodified.
            bool x = bModified;
            if (x == false)
            {
                bBlockChanged = true;
            }
            else
            {
                bBlockChanged = false;
            }
            textBox.Text = block[0] + block[1] + block[2];
            if (x != bModified)
            {
                bModified = x;
                FireTextChanged();
            }

            bBlockChanged = false;

            // block_pre is rebuilt because the reloaded line counts can differ from the earlier
            // ones.
            int bl1 = 0;
            for (int i = 1; i <= block_max - 1; i++)
            {
                bl1 = bl1 + block_line[i - 1];
                block_pre[i] = bl1;
            }
            bBlockChangeStarted = false;
            timer1.Enabled = true;

        }

        /// <summary>
        /// Handles scroll bar moves by mapping the bar value back to a file line. It does nothing
        /// while timer1 is off, which is the case during worker operations and window reloads.
        /// </summary>
        private void rec_changed(Object sender, EventArgs e)
        {

            if (!timer1.Enabled)
            {
                return;
            }

            int vstn = vScrollBar1.Height;
            int clw = textBox.Width;


            // A far move is handled in two steps: when the bar jumps more than two steps and
            // either stays within n_page lines or lands within 2 * maxline / (bar height - 32)
            // lines of the end, the caret is first put on line value * multi, one less at the bar
            // maximum.
            if ((vScrollBar1.Value - vbar_old) * multi > n_page + 2 && maxline - vScrollBar1.Value * multi < 2 * maxline / (vScrollBar1.Height - 32) || maxline - vbar_old * multi < n_page)
            {
                if (Math.Abs(vScrollBar1.Value - vbar_old) > 2)
                {
                    if (Math.Abs(vScrollBar1.Value - vbar_old) * multi < n_page || maxline - vScrollBar1.Value * multi < 2 * maxline / (vScrollBar1.Height - 32))
                    {
                        if (vScrollBar1.Value == vScrollBar1.Maximum)
                        {
                            line = vScrollBar1.Value * multi - 1;
                        }
                        else
                        {
                            line = vScrollBar1.Value * multi;
                        }
                        CaretToPosition(line, col);
                    }
                }

            }
            CaretPosition(out line, out col);

            if (multi > 1)
            {
                if (vScrollBar1.Value == vScrollBar1.Minimum)
                {
                    line = 1;
                }
                else if (vScrollBar1.Value == vScrollBar1.Maximum)
                {
                    line = maxline;
                }
                else
                {
                    line = vScrollBar1.Value * multi + line % multi;




                    if (line > maxline)
                    {
                        line = maxline;
                    }

                    // The selection is cleared only when a search is queued and the last window
                    // search found nothing or matched at offset 0.
                    if (find_next != "" && find_index <= 0)
                    {
                        textBox.SelectionLength = 0;
                    }
                }
            }
            else
            {
                line = vScrollBar1.Value;
                if (line > maxline)
                {
                    line = maxline;
                }

                if (find_next != "" && find_index <= 0)
                {
                    textBox.SelectionLength = 0;
                }
            }

            // vbar_old keeps this value so the next change can measure the jump distance.
            vbar_old = vScrollBar1.Value;
            CaretToPosition(line, col);
        }





        /// <summary>
        /// Handles keys that must cross a chunk boundary; moves that stay inside the window are
        /// left to the text box. Up and Left at the window start, Down at the window end and Right
        /// at the end of the text change line by one and call CaretToPosition, which swaps the
        /// window. Ignored while timer1 is off.
        /// </summary>
        void OnKeyDownHandler(Object sender, KeyEventArgs e)
        {
            if (!timer1.Enabled)
            {
                return;
            }

            switch (e.KeyData)
            {

                case Keys.Shift | Keys.Up:
                // block_lines is the zero-based window line set by CaretPosition, so the swap
                // happens only on the window's first two lines.
                case Keys.Up:
                    if (line <= 1) return;
                    if (block_lines > 1) return;

                    line--;
                    CaretToPosition(line, col);
                    textBox.Focus();
                    break;


                case Keys.Shift | Keys.Down:
                    // Down acts only when the window is not at its first position and the caret's
                    // window line equals the line count of the middle chunk; past maxline it
                    // instead extends the scroll range by one line.
                    if (line <= maxline)
                    {
                        if (trackBar1.Value == 1) return;
                        if (block_lines != block_line[trackBar1.Value]) return;

                        if (line < maxline) line++;
                        CaretToPosition(line, col);
                        textBox.Focus();
                    }
                    else
                    {
                        maxline++;
                        vScrollBar1.Maximum = Convert.ToInt32(maxline / multi);
                        textBox.Focus();
                    }
                    break;

                case Keys.Down:
                    if (line <= maxline)
                    {
                        if (trackBar1.Value == 1) return;
                        if (block_lines != block_line[trackBar1.Value]) return;

                        if (line < maxline) line++;
                        CaretToPosition(line, col);
                        textBox.Focus();
                    }
                    else
                    {
                        maxline++;
                        vScrollBar1.Maximum = Convert.ToInt32(maxline / multi);
                        textBox.Focus();
                    }
                    break;

                case Keys.Shift | Keys.Left:
                    if (textBox.SelectionStart != 0) return;

                    if (trackBar1.Value <= 1) return;

                    line--;
                    CaretToPosition(line, col);
                    // After the swap the caret goes to the end of the new window text.
                    textBox.SelectionStart = textBox.Text.Length;
                    break;

                case Keys.Left:
                    if (textBox.SelectionStart != 0) break;

                    if (trackBar1.Value <= 1) return;

                    line--;
                    CaretToPosition(line, col);
                    textBox.SelectionStart = textBox.Text.Length;
                    break;

                case Keys.Shift | Keys.Right:
                    if (textBox.SelectionStart != textBox.Text.Length) return;
                    // At track bar values of block_max - 2 or more, Right stays inside the window.
                    if (trackBar1.Value >= block_max - 2) return;

                    line++;
                    CaretToPosition(line, col);
                    textBox.SelectionStart = 0;
                    break;

                case Keys.Right:
                    if (textBox.SelectionStart != textBox.Text.Length) break;
                    if (trackBar1.Value >= block_max - 2) return;

                    line++;
                    CaretToPosition(line, col);
                    textBox.SelectionStart = 0;
                    break;


                // Page Up and Page Down move the file line by n_page and set the scroll bar, whose
                // handler rec_changed then moves the caret and the window. A target below one bar
                // step (line / multi = 0) leaves the bar unchanged.
                case Keys.Prior :
                    if (block_lines >= n_page) return;
                    if (trackBar1.Value <= 1) return;

                    CaretPosition(out line, out col);
                    line = max(1, line - n_page);
                    if (line / multi != 0)
                    {
                        vScrollBar1.Value = Convert.ToInt32(line / multi);
                    }
                    textBox.Focus();

                    break;

                case Keys.Next :
                    // Page Down returns early when the target still lies within the three loaded
                    // chunks, leaving it to the text box.
                    if (block_lines + n_page <= block_line[trackBar1.Value - 1] + block_line[trackBar1.Value] + block_line[trackBar1.Value + 1]) return;

                    if (trackBar1.Value >= block_max - 2) return;

                    CaretPosition(out line, out col);
                    line = min(maxline, line + n_page);
                    if (line / multi != 0)
                    {
                        vScrollBar1.Value = Convert.ToInt32(line / multi);
                    }
                    textBox.Focus();

                    break;

                // Enter updates the totals before the text change arrives: maxline, line and the
                // middle chunk's line count grow by one and the scroll range follows.
                case Keys.Enter:
                    maxline++;
                    line++;
                    vScrollBar1.Maximum = Convert.ToInt32(maxline / multi);

                    block_line[trackBar1.Value]++;
                    break;

                case Keys.Control | Keys.Home:
                    file_start();

                    break;

                case Keys.Control | Keys.End:
                    file_end();
                    break;
            }
        }


        /// <summary>
        /// Runs on every text change and re-cuts the window into block[0..2] by the stored sizes:
        /// the first chunk keeps its old length, the middle keeps its old length and the rest,
        /// including any growth, goes to the last chunk. Example: sizes 10/20/30 and one inserted
        /// character give 10/20/31 with the boundaries shifted by one character. An out-of-range
        /// cut throws into the empty catch and stops the update at that point.
        /// </summary>
        private void textbox2_changed(Object sender, EventArgs e)
        {
            if (textBox.Text == "")
            {
                return;
            }

            if (block_max == 0)
            {
                block_max = 1;
            }

            long max1;

            max1 = this.maxline;


            if(line <= block_line[0])

            {
                try
                {
                    block[0] = textBox.Text.Substring(0, min(textBox.Text.Length, block_len[block_med-1]));
                    block_line[block_med-1] = block[0].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med - 1] = block[0].Length;
                    block[1] = textBox.Text.Substring(block_len[block_med-1], min(textBox.Text.Length - block_len[block_med-1], block_len[block_med]));
                    block_line[block_med] = block[1].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med] = block[1].Length;
                    block[2] = textBox.Text.Substring(block_len[block_med - 1] + block_len[block_med]);
                    block_line[block_med + 1] = block[2].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med + 1] = block[2].Length;
                }
                catch
                {

                }
            }
            else if (line > maxline - block_line[block_max-1])
            {
                try
                {
                    block[0] = textBox.Text.Substring(0, min(textBox.Text.Length, block_len[block_med-1]));
                    block_line[block_med-1] = block[0].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med - 1] = block[0].Length;
                    block[1] = textBox.Text.Substring(block_len[block_med-1], min(textBox.Text.Length - block_len[block_med-1], block_len[block_med]));
                    block_line[block_med] = block[1].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med] = block[1].Length;
                    block[2] = textBox.Text.Substring(block_len[block_med - 1] + block_len[block_med]);
                    block_line[block_med + 1] = block[2].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med + 1] = block[2].Length;
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    block[0] = textBox.Text.Substring(0, min(textBox.Text.Length, block_len[block_med-1]));
                    block_line[block_med-1] = block[0].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med - 1] = block[0].Length;
                    block[1] = textBox.Text.Substring(block_len[block_med-1], min(textBox.Text.Length - block_len[block_med-1], block_len[block_med]));
                    block_line[block_med] = block[1].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med] = block[1].Length;
                    block[2] = textBox.Text.Substring(block_len[block_med - 1] + block_len[block_med]);
                    block_line[block_med + 1] = block[2].Split(new char[] { '\n' }).Length - 1;
                    block_len[block_med + 1] = block[2].Length;
                }
                catch
                {
                }
            }


            int bl1 = 0;
            for (int i = 1; i <= block_max-1; i++)
            {
                bl1 = bl1 + block_line[i - 1];
                block_pre[i] = bl1;
            }


            // For a named file the new cut is written to the temp files at once.
            if (filename != "")
            {
                block_mentes();
            }

            // maxline is the sum of all chunk line counts plus one; the scroll range is updated
            // only when it changed.
            maxline = 0;
            for (int i = 0; i <= block_max; i++)
            {
                maxline = maxline + block_line[i];
            }

            maxline = maxline + 1;

            if (max1 != maxline)
            {
                vScrollBar1.Maximum = Convert.ToInt32(maxline / multi);
            }
        }

        /// <summary>
        /// Called on every timer1 tick to keep the scroll bar on the caret's line. While a search
        /// thread runs (find_next_szal not empty) it also animates the status line by cycling
        /// porgo_i through the four characters of porgo. When caret, line and bar are already in
        /// step it returns; otherwise it reads the caret again, grows maxline if the caret lies
        /// beyond it and sets the bar to line / multi.
        /// </summary>
        void vScrollBar1_Validated()
        {
            if (!timer1.Enabled)
            {
                return;
            }

            if (this.vScrollDisposed == true)
            {
                return;
            }

            if (find_next_szal != "")
            {
                if(porgo_i == 3)
                {
                    porgo_i = 0;
                }
                else
                {
                    porgo_i++;
                }
                strCurPos = ResourceDirectory.EditorLnCol + ":[" + Convert.ToString(line) + "." + Convert.ToString(col) + "] " + porgo[porgo_i].ToString() + " " + ResourceDirectory.EditorLooking + " ...";
                this.Invalidate();
            }

            if (multi > 1)
            {
                vScrollBar1.Minimum = 0;
            }

            if ((line == line_old && col == col_old && line / multi == vScrollBar1.Value) && textBox.SelectionStart == Selpoz)
            {
                return;
            }

            CaretPosition(out line, out col);

            line_old = line;
            col_old = col;
            Selpoz = textBox.SelectionStart;

            if (line >= maxline + 1)
            {
                maxline = line;
                vScrollBar1.Maximum = Convert.ToInt32(maxline / multi);
            }

            // Setting Value raises rec_changed, which repositions from the bar; a target of 0 is
            // skipped.
            if ((vScrollBar1.Value != line / multi) && vScrollBar1.Value <= vScrollBar1.Maximum)
            {
                line = min(line, vScrollBar1.Maximum * multi);
                if (line / multi != 0)
                {
                    vScrollBar1.Value = Convert.ToInt32(line / multi);
                }
             }
        }
        /// <summary>
        /// Setting the bar to 1 lets rec_changed bring back the first window when the value
        /// changes; the caret then goes to offset 0.
        /// </summary>
        void file_start()
        {
            vScrollBar1.Value = 1;
            textBox.Focus();
            textBox.SelectionStart = 0;
            textBox.SelectionLength = 0;
            textBox.ScrollToCaret();
            textBox.Refresh();
        }
        /// <summary>
        /// Selecting the highest track bar value reloads the last window through block_changed
        /// before the caret goes to its end.
        /// </summary>
        void file_end()
        {
            line = maxline;
            trackBar1.Value = trackBar1.Maximum;
            textBox.Focus();
            textBox.SelectionStart = textBox.Text.Length;
            textBox.SelectionLength = 0;
            textBox.ScrollToCaret();
            textBox.Refresh();
        }

        /// <summary>
        /// Progress poll for worker threads, reading n1: 0 to 100 is a percentage, 101 means
        /// finished, 102 a failed save and 103 a successful save. While it runs, timer1 is paused
        /// and editing and the scroll bar are off. Once the loader has filled block[2], the first
        /// three chunks are shown early, keeping the document unmodified when it was.
        /// </summary>
        private void timer_bar_tick(Object sender, EventArgs e)
        {
            try
            {
                timer1.Enabled = false;

                vScrollBar1.Visible = false;
                if (vScrollBar1.Enabled)
                {
                    vScrollBar1.Enabled = false;
                    textBox.Enabled = false;
                }

                // A null chunk buffer stops this polling at once.
                if (block == null)
                {
                    timer_bar.Enabled = false;
                }

                if (!timer_bar.Enabled)
                {
                    return;
                }


                if (block[2] != "" && textBox.Text == "")
                {
                    bool x = bModified;
                    textBox.Text = block[0] + block[1] + block[2];
                    if (x == false)
                    {
                        bModified = false;
                        FireTextChanged();
                        textBox.Refresh();
                    }

                }

                if (progressBar1 != null)
                {
                    if (n1 != progressBar1.Value)
                    {
                        // Values above 100 are status codes, not progress.
                        if (n1 < 101)
                        {
                            progressBar1.Value = n1;
                            progressBar1.Refresh();
                            label7.Text = Convert.ToString(progressBar1.Value) + "% ";
                            label7.Refresh();
                        }
                    }
                }

                // The track bar keeps at least two positions and follows block_max, which grows
                // during a load.
                trackBar1.Maximum = max(2, block_max);

                vScrollBar1.Maximum = Convert.ToInt32(maxline / multi);

                // 103 becomes 101 and is then handled by the 101 branch below on the same tick,
                // after bModified is cleared and EventTextChanged and EventSaveFile are raised.
                if (n1 == 103)
                {
                    n1 = 101;

                    bModified = false;

                    FireTextChanged();
                    FireSaveFile();
                }

                // 102 reports the save error through EventShowErrorText and restores the editor
                // without reloading the text. bNoDisplayed is false while the event is being
                // raised, so a nested tick does not raise it again.
                if (n1 == 102)
                {
                    closing_wnd = false;
                    if (this.errorText.Length > 0 && this.bNoDisplayed)
                    {
                        this.bNoDisplayed = false;
                        FireShowErrorText();
                        this.errorText = "";
                        this.bNoDisplayed = true;
                    }

                    if (progressBar1 != null)
                    {
                        label7.Visible = false;
                        if (progressBar1.Visible)
                        {
                            progressBar1.Visible = false;
                            progressBar1.Value = 0;
                        }
                    }

                    vScrollBar1.Enabled = true;
                    vScrollBar1.Visible = true;
                    textBox.Enabled = true;
                    timer1.Enabled = true;

                    timer_bar.Enabled = false;
                }


                // On 101 a pending error is reported first and the tick returns with the timer
                // still running, so the next tick finishes with errorText cleared. Finishing fills
                // an empty box from the chunks, resets n1 to 0, applies initStartPos through
                // Select and re-enables editing and timer1.
                if (n1 == 101)
                {
                    if (this.errorText.Length > 0 && this.bNoDisplayed)
                    {
                        this.bNoDisplayed = false;
                        FireShowErrorText();

                        this.errorText = "";
                        this.bNoDisplayed = true;
                        return;
                    }

                    if (progressBar1 != null)
                    {
                        label7.Visible = false;
                        progressBar1.Visible = false;
                        progressBar1.Value = 0;
                    }

                    if (textBox.Text.Length == 0)
                    {
                        // bModified is briefly forced true so this assignment does not raise
                        // EventTextChanged from textBox_TextChanged, then the earlier value is
                        // restored.
                        bool x = bModified;
                        if (bModified == false)
                        {
                            bModified = true;
                        }

                        textBox.Text = block[0] + block[1] + block[2];

                        if (x == false)
                        {
                            bModified = false;
                        }

                        textBox.Refresh();
                    }

                    this.Invalidate();

                    timer_bar.Enabled = false;

                    n1 = 0;

                    Select(initStartPos, 0);

                    vScrollBar1.Enabled = true;
                    vScrollBar1.Visible = true;
                    textBox.Enabled = true;

                    timer1.Enabled = true;
                }

            }
            catch
            {
                if (this.label7 != null)
                {
                    label7.Visible = false;

                }

                if (progressBar1 != null)
                {
                    progressBar1.Visible = false;
                }

                timer_bar.Enabled = false;
            }
        }

        // Összes kijelölése
        void Select_All()
        {
            // Selects everything only when the loaded text plus the recorded chunk sizes stay
            // under 32768 characters; a window of 20000 characters with 15000 recorded gives 35000
            // and shows the message instead.
            textBox.Focus();
            int len = 0;
            for (int i = 0; i < block_max; i++)
            {
                len += block_len[i];
            }

            if (textBox.Text.Length + len < 32768)
            {
                textBox.SelectAll();
            }
            else
            {
                TextMessage = "The selected area is too large!";
            }
        }


        /// <summary>
        /// Worker started by LoadFile. It picks a temp root with room for the file, reads the file
        /// in 8160-character pieces, cuts each piece after its last line break and writes it as the
        /// next numbered chunk file, carrying the unfinished line into the next piece. Chunks 0 to
        /// 2 are also kept in block[0..2] for the first window. Progress goes to n1 and completion
        /// sets n1 = 101; closing_wnd or a cleared filename stops it and removes the temp folder.
        /// </summary>
        public void szal_load()
        {

            try
            {
                // A load with no file, no chunk buffer or a closing control only removes the temp
                // folder.
                if (filename == null || filename == "" || block == null || closing_wnd == true)
                {
                    DeleteTempFile(filename);
                    return;

                }
                block[3] = "";


                String path_dr = TmpDir2;
                ulong FreeBytesAvailable = 0;
                ulong TotalNumberOfBytes = 0;
                ulong TotalNumberOfFreeBytes = 0;


                // 95 percent of the free space under TmpDir2 becomes the size limit for that root;
                // if the query fails, max_ram_filesize keeps its previous value.
                try
                {
                    if (WinCEAPI.GetDiskFreeSpaceEx(path_dr, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes))
                    {
                        max_ram_filesize = (ulong)(FreeBytesAvailable * 0.95);
                    }
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show("error_GetDiskFreeSpace: " + ex.Message);
                }

                // A larger file first tries a temp folder next to the file, checked against 95
                // percent of that drive's free space. If that is too small too, TmpDir1 goes back
                // to the default temp root and the program path's space is checked; if the file is
                // still larger, the load ends with n1 = 101, a message and CloseFile(false).
                if ((ulong)filesize > max_ram_filesize)
                {
                    path_dr = Path.GetDirectoryName(filename);

                    ulong FreeBytesAvailable2 = 0;

                    try
                    {
                        if (WinCEAPI.GetDiskFreeSpaceEx(path_dr, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes))
                        {
                            FreeBytesAvailable2 = (ulong)(FreeBytesAvailable * 0.95);
                        }
                    }
                    catch (Exception ex)
                    {
                        VELRETORMessageBox.Show("error_GetDiskFreeSpace: " + ex.Message);
                    }

                    if ((ulong)filesize > FreeBytesAvailable2)
                    {
                        TmpDir1 = Path.GetTempPath() + "\\temp";
                        path_dr = Config.PathProgramPrimaryName;
                        FreeBytesAvailable2 = 0;
                        try
                        {
                            if (WinCEAPI.GetDiskFreeSpaceEx(path_dr, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes))
                            {
                                FreeBytesAvailable2 = (ulong)(FreeBytesAvailable * 0.95);
                            }
                        }
                        catch (Exception ex)
                        {
                            VELRETORMessageBox.Show("error_GetDiskFreeSpace: " + ex.Message);
                        }

                        if ((ulong)filesize > FreeBytesAvailable2)
                        {
                            n1 = 101;
                            VELRETORMessageBox.Show("error_load  - no enough free space: " + FreeBytesAvailable + "\n(too big filesize): " + filesize);
                            CloseFile(false);
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            Directory.CreateDirectory(path_dr + "temp");
                            Directory.CreateDirectory(path_dr + "temp\\tmp");
                            // Chunks then live under that folder; if the folders cannot be
                            // created, the default temp root is used after the same program-path
                            // space check.
                            TmpDir1 = path_dr + "\\temp\\tmp";
                        }
                        catch
                        {
                            TmpDir1 = Path.GetTempPath() + "\\temp";

                            path_dr = Config.PathProgramPrimaryName;
                            FreeBytesAvailable2 = 0;
                            try
                            {
                                if (WinCEAPI.GetDiskFreeSpaceEx(path_dr, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes))
                                {
                                    FreeBytesAvailable2 = (ulong)(FreeBytesAvailable * 0.95);
                                }
                            }
                            catch (Exception ex)
                            {
                                VELRETORMessageBox.Show("error_GetDiskFreeSpace: " + ex.Message);
                            }

                            if ((ulong)filesize > FreeBytesAvailable2)
                            {
                                n1 = 101;
                                VELRETORMessageBox.Show("error_load  - no enough free space: " + FreeBytesAvailable + "\n(too big filesize): " + filesize);
                                CloseFile(false);
                                return;
                            }
                        }
                    }
                    // TmpDir is the chosen root plus the file name, so each open file gets its own
                    // chunk folder.
                    TmpDir = TmpDir1 + "\\" + Path.GetFileName(filename);


                }
                else
                {
                    TmpDir = TmpDir2 + "\\" + Path.GetFileName(filename);
                }



                using (StreamReader sr = new StreamReader(filename, Config.EncodingDefault, true, 819200))
                {
                    double xp = filesize;
                    // n100_xp turns characters processed into a percentage: for a 1,000,000-byte
                    // file, 250,000 characters give n1 = 25.
                    double n100_xp = ((double)100) / xp;

                    char[] block1 = new char[8160];
                    String sor3 = "";

                    n1 = 0;

                    block_med = 1;
                    int p1 = 0;
                    int p2 = 0;
                    int read_num1 = 0;
                    int i = 0;
                    int hiba = 0;

                    while ((read_num1 = sr.ReadBlock(block1, 0, block1.Length)) != 0)
                    {
                        if (block == null || closing_wnd == true)
                        {
                            DeleteTempFile(filename);
                            break;
                        }

                        // block[3] carries the unfinished last line of the previous piece and is
                        // put in front of the new one.
                        sor3 = block[3] + new String(block1, 0, read_num1);

                        // Every "\n" becomes cr ("\r\n"), and the second Replace folds the
                        // "\r\r\n" this makes from Windows line ends back to "\r\n". Example:
                        // "a\r\nb\n" becomes "a\r\r\nb\r\n" and then "a\r\nb\r\n".
                        sor3 = sor3.Replace("\n", cr);

                        sor3 = sor3.Replace("\r\r", "\r");

                        // p1 is the offset just after the last "\r\n", so the chunk holds only
                        // complete lines and the remainder is carried.
                        p1 = sor3.LastIndexOf(cr) + 2;
                        if (block != null)
                        {
                            block[3] = sor3.Substring(0, p1);
                        }
                        if (filename == null || filename.Length == 0)
                        {
                            return;
                        }

                        // A new subfolder is created at every file_max-th chunk; hiba then names
                        // it for the chunks that follow.
                        if (i % file_max == 0)
                        {
                            hiba = i / file_max;

                            try
                            {
                                Directory.CreateDirectory(TmpDir + "\\" + Convert.ToString(hiba) + "\\");

                            }
                            catch
                            {
                            }

                        }

                        try
                        {
                            using (StreamWriter sw = new StreamWriter(TmpDir + "\\" + Convert.ToString(hiba) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), false, Config.EncodingDefault, 8192))
                            {
                                // WriteLine adds the writer's line break, the two characters that
                                // readers of chunk files strip.
                                sw.WriteLine(block[3]);
                                sw.Close();
                            }
                        }
                        catch
                        {
                        }

                        if (block != null)
                        {
                            try
                            {
                                if (i < 3)
                                {
                                    if (i == 0)
                                    {
                                        block[0] = block[3];

                                    }
                                    else if (i == 1)
                                    {
                                        block[1] = block[3];

                                    }
                                    else if (i == 2)
                                    {
                                        block[2] = block[3];

                                    }

                                }

                                // Each chunk's start line follows the previous chunk's; chunks 0
                                // and 1 are given 0 here.
                                block_len[i] = block[3].Length;
                                block_line[i] = block[3].Split(new char[] { '\n' }).Length - 1;

                                if (i > 1)
                                {
                                    block_pre[i] = block_pre[i - 1] + block_line[i - 1];
                                }
                                else
                                {
                                    block_pre[i] = 0;
                                }

                                maxline += block_line[i];

                                p2 += block_len[i];

                                // The unfinished tail after p1 becomes the carry for the next
                                // piece.
                                block[3] = sor3.Substring(p1);
                            }
                            catch
                            {

                            }
                        }

                        i++;

                        block_max = i;


                        n1 = min(100, Convert.ToInt32((double)(n100_xp) * Convert.ToDouble(p2)));

                        if (block == null || closing_wnd == true)
                        {
                            DeleteTempFile(filename);
                            break;
                        }
                    }

                    block_max = i;

                    // A file that does not end with a line break leaves a tail here. The last
                    // chunk file is rewritten without its closing break, the tail is appended with
                    // cr and a fresh break, and the tables count it as one more line of tail
                    // length plus two.
                    if (block != null && block[3] != "")
                    {
                        using (StreamReader sr2 = new StreamReader(TmpDir + "\\" + Convert.ToString(hiba) + "\\" + Path.GetFileName(filename) + Convert.ToString(i - 1), Config.EncodingDefault, true, 8192))
                        {
                            string x1 = sr2.ReadToEnd();
                            sr2.Close();
                            x1 = x1.Substring(0, x1.Length - 2);

                            using (StreamWriter outputFile1 = new StreamWriter(TmpDir + "\\" + Convert.ToString(hiba) + "\\" + Path.GetFileName(filename) + Convert.ToString(i - 1), false, Config.EncodingDefault, 8192))
                            {
                                outputFile1.Write(x1);
                                outputFile1.Close();
                            }
                        }


                        using (FileStream stream = new FileStream(TmpDir + "\\" + Convert.ToString(hiba) + "\\" + Path.GetFileName(filename) + Convert.ToString(i - 1), FileMode.Append, FileAccess.Write))
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                writer.WriteLine(block[3] + cr);
                                writer.Close();
                                stream.Close();
                            }
                        }




                        if (i - 1 < 3)
                        {
                            block[i - 1] += block[3] + cr;
                        }




                        maxline++;

                        block_line[i - 1]++;

                        block_len[i - 1] += block[3].Length + 2;
                    }


                    // Files of fewer than two chunks are treated as having three, so the first
                    // window has all its chunk slots.
                    if (block_max < 2)
                    {
                        block_max = 3;
                    }

                    // Writes empty chunk files from index i up to block_max + 3, so windows and
                    // loops that reach past the last chunk find a file that reads back as empty.
                    for (int j = i; j <= block_max + 3; j++)
                    {
                        if (block == null || closing_wnd == true)
                        {
                            DeleteTempFile(filename);
                            break;
                        }

                  
                        if (j % file_max == 0)
                        {
                            hiba = j / file_max;

                            try
                            {
                                Directory.CreateDirectory(TmpDir + "\\" + Convert.ToString(hiba) + "\\");

                            }
                            catch
                            {
                            }
                        }

                       try
                        {
                            using (StreamWriter sw = new StreamWriter(TmpDir + "\\" + Convert.ToString(hiba) + "\\" + Path.GetFileName(filename) + Convert.ToString(j), false, Config.EncodingDefault, 8192))
                            {
                                sw.WriteLine("");
                                sw.Close();
                            }
                        }
                        catch
                        {
                            if (block == null || closing_wnd == true)
                            {
                                DeleteTempFile(filename);
                                break;
                            }
                        }
                    }

                    sr.Close();


                    // If the control started closing during the load, the window whose handle is
                    // in EditorWnd_Handle is sent WM_CLOSE; otherwise the document starts
                    // unmodified and multi is set for the scroll bar.
                    if (filename == null || filename == "" || block == null || closing_wnd == true)
                    {
                        WinCEAPI.SendMessage(this.EditorWnd_Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                    }
                    else
                    {
                        bModified = false;

                        // multi is the number of lines per scroll bar step: 1 up to 2,499,999
                        // lines and 2 from 2,500,000; 6,000,000 lines give multi 3 and a bar
                        // maximum of 2,000,000.
                        multi = 1 + (maxline / 2500000);

                        // timer_bar_tick finishes the load when it sees n1 = 101, which is set
                        // only after this pause.
                        Thread.Sleep(250);
                        n1 = 101;
                    }

                }
            }
            catch (Exception ex)
            {
                // Load errors are reported through VELRETOREventClass and a message box.
                try
                {
                    VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "error_load: " + ex.Message);
                    VELRETORMessageBox.Show("error_load: " + ex.Message);
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Worker started by Save. It rebuilds the output file from chunk files 0 to block_max + 1
        /// in order, dropping the two-character break each chunk file ends with. An existing target
        /// is renamed to .bak first; on success the backup is deleted, on failure it is moved back
        /// over the partial file. Progress goes to n1, which ends as 103 on success or 102 on
        /// failure for timer_bar_tick to act on.
        /// </summary>
        public void szal_save()
        {
            saving_wnd = true;
            bool x = true;

            String iFile_out = this.filename_out;

            StreamWriter sw = null;
            try
            {
                if (System.IO.File.Exists(this.filename_out) == true)
                {
                    // Opening the target for reading and closing it again makes a locked or
                    // unreadable file fail into the catch before anything is renamed.
                    System.IO.File.Open(this.filename_out, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read).Close();

                    try
                    {
                        System.IO.File.Move(this.filename_out, this.filename_out + ".bak");
                    }
                    catch
                    {
                    }
                }

                sw = new System.IO.StreamWriter(this.filename_out, false, Config.EncodingDefault, 524288);
                // xp is the percentage per chunk: with block_max 40 it is 2.5, so chunk 20 reports
                // 50.
                double xp = ((double)100) / Convert.ToDouble(block_max);
                n1 = 0;
                for (int i = 0; i <= this.block_max + 1; i++)
                {
                    try
                    {
                        using (StreamReader sr = new StreamReader(TmpDir + "\\" + Convert.ToString(i / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), Config.EncodingDefault, true, 8192))
                        {
                            if (filename_out == null || filename_out == "")
                            {
                                DeleteTempFile(filename);
                                x = false;
                                break;
                            }
                            block[3] = sr.ReadToEnd();
                            sr.Close();
                        }

                    }
                    catch
                    {
                        if (filename_out == null || filename_out == "")
                        {
                            DeleteTempFile(filename);
                            x = false;
                            break;
                        }
                        // A chunk that cannot be read aborts the save when it lies inside the
                        // document (i < block_max); the padding chunks past the end count as
                        // empty.
                        if (i < this.block_max)
                        {
                            x = false;
                            errorText = "Unsuccessful saving! \n\n" + Path.GetFileName(filename) + Convert.ToString(i);
                            break;
                        }
                        block[3] = "";
                    }

                    // Both branches write the chunk the same way; the padding index block_max + 1
                    // reports progress from i - 1.
                    if (i <= this.block_max)
                    {
                        if (filename_out == null || filename_out == "")
                        {
                            DeleteTempFile(filename);
                            x = false;
                            break;
                        }
                        if (block[3].Length >= 2)
                        {
                            sw.Write(block[3].Substring(0, block[3].Length - 2));
                        }

                        n1 = min(100, Convert.ToInt32(xp * Convert.ToDouble(i)));
                    }
                    else
                    {
                        if (filename_out == null || filename_out == "")
                        {
                            DeleteTempFile(filename);
                            x = false;
                            break;
                        }
                        if (block[3].Length >= 2)
                        {
                            sw.Write(block[3].Substring(0, block[3].Length - 2));
                        }

                        n1 = min(100, Convert.ToInt32(xp * Convert.ToDouble(i-1)));
                        
                    }
                }
                sw.Close();
                sw = null;



            }
            catch (Exception ex)
            {
                try
                {
                    sw.Close();
                }
                catch
                {
                }
                x = false;
                errorText = "Unsuccessful saving! \n\n" + ex.Message + "\n\nFailed to save! \n (Try to save to another volume!\nPossibly there is no enough free space or\n write protected volume!)\n";
            }

            // After a successful save under a new name, each chunk file is renamed to the new name
            // and the TmpDir folder is moved, so the chunk set keeps matching filename.
            if (x)
            {
                if (filename != iFile_out)
                {
                    if (filename != null || filename != "")
                    {

                        String path_eredeti = TmpDir;

                        for (int i = 0; i <= this.block_max + 1; i++)
                        {
                            try
                            {
                                System.IO.File.Move(TmpDir + "\\" + Convert.ToString(i / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), TmpDir + "\\" + Convert.ToString(i / file_max) + "\\" + Path.GetFileName(filename_out) + Convert.ToString(i));
                                n1 = min(100, Convert.ToInt32(100 * i / this.block_max));
                            }
                            catch (Exception ex)
                            {
                                VELRETORMessageBox.Show("error_in_moving_tmp_files: " + Path.GetFileName(filename) + Convert.ToString(i) + "\n" + ex.Message);
                            }
                        }

                        // TmpDir's file-name part is replaced by the new name before the folder is
                        // moved.
                        TmpDir = TmpDir.Replace(Path.GetFileName(filename), Path.GetFileName(filename_out));
                        Directory.Move(path_eredeti, TmpDir);

                        filename = filename_out;
                    }
                }
                if (System.IO.File.Exists(filename_out + ".bak") == true)
                {
                    try
                    {
                        System.IO.File.Delete(filename_out + ".bak");
                    }
                    catch (Exception ex)
                    {
                        VELRETORMessageBox.Show("error_in_deleting_bak_file: " + ex.Message);
                    }
                }
                bModified = false;
            }
            else
            {
                // On failure the .bak copy, if there is one, replaces whatever was written to
                // iFile_out.
                if (System.IO.File.Exists(iFile_out + ".bak") == true)
                {
                    try
                    {
                        if (System.IO.File.Exists(iFile_out) == true)
                        {
                            try
                            {
                                System.IO.File.Delete(iFile_out);
                            }
                            catch (Exception ex)
                            {
                                VELRETORMessageBox.Show("error_in_deleting_bad_new_filename_out_init_file: " + ex.Message);
                            }
                        }

                        System.IO.File.Move(iFile_out + ".bak", iFile_out);
                    }
                    catch (Exception ex)
                    {
                        VELRETORMessageBox.Show("error_in_moving_back_bak_file: " + ex.Message);
                    }
                }
            }

            // The result code is published only after the pause, and saving_wnd is cleared last.
            Thread.Sleep(250);
            if (x)
            {
                n1 = 103;
                
            }
            else
            {
                n1 = 102;
            }

            saving_wnd = false;

        }

        /// <summary>
        /// Worker started by TextRenumbering. For each chunk file 0 to block_max - 1 it rewrites
        /// every line with a new N-number: a leading N or n with digits is replaced, a line without
        /// one gets the number in front, and the very first line of the file stays unchanged.
        /// Numbers start at renum_start and grow by renum_step across all chunks, each followed by
        /// renum_chNext. At the end chunks 0 to 2 are reloaded into block[0..2], and n1 and
        /// renum_n1 are set to 101.
        /// </summary>
        public void szal_renum()
        {
            renum = true;

            string[] sorok;


            double xp = ((double)100) / Convert.ToDouble(block_max-1);

            for (int i = 0; i <= block_max-1; i++)
            {
                using (StreamReader sr = new StreamReader(TmpDir + "\\" + Convert.ToString(i / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), Config.EncodingDefault, true, 8192))
                {
                    block[3] = sr.ReadToEnd();
                    sr.Close();
                }
                using (StreamWriter sw = new StreamWriter(TmpDir + "\\" + Convert.ToString(i / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), false, Config.EncodingDefault, 8192))
                {
                    sorok = block[3].Split(new char[] { '\n' });
                    int len_N = 1;

                    int hossz = block_line[i];

                    // The last two Split pieces come from the chunk's closing breaks:
                    // "L1\r\nL2\r\n" plus the written break splits into "L1\r", "L2\r", "\r" and
                    // "", and only the first two are renumbered. An empty piece ends the chunk
                    // early.
                    for (int j = 0; j < sorok.Length - 2; j++)
                    {
                        if (sorok[j] == "")
                        {
                            break;
                        }

                        if (sorok[j].Length > 0)
                        {
                            if (sorok[j][0] == 'N' || sorok[j][0] == 'n')
                            {
 
                                len_N = 1;

                                // len_N counts the N and the digits after it. Example: with
                                // renum_start 10 and an empty renum_chNext, "N5 G1" has len_N 2
                                // and is written as "N10 G1".
                                while (sorok[j].Length >= len_N && sorok[j][len_N] >= '0' && sorok[j][len_N] <= '9')
                                {
                                    len_N++;
                                }
                            }
                            else
                            {
                                len_N = 0;
                            }
                        }
                        else
                        {
                            len_N = 0;
                        }


                        if (i == 0 && j == 0)
                        {
                            sw.Write(sorok[j] + "\n");
                        }
                        else
                        {
                            // block_len grows by the difference between the new prefix and the one
                            // it replaces.
                            block_len[i] += ("N" + Convert.ToString(renum_start) + renum_chNext).Length - len_N;
                            sw.Write("N" + Convert.ToString(renum_start) + renum_chNext + sorok[j].Substring(len_N) + "\n");
                            renum_start += renum_step;
                        }
                    }
                    // The closing break matches the two characters that readers strip from chunk
                    // files.
                    sw.Write("\r\n");
                    sw.Close();
                }

                // xp is 100 / (block_max - 1), so the percentage approaches 100 at the last chunk.
                renum_n1 = min(100, (int)(i * xp));

                n1 = renum_n1;
            }

            block[3] = "";

            for (int i = 0; i <= 2; i++)
            {
                using (StreamReader sr = new StreamReader(TmpDir + "\\" + Convert.ToString(i / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), Config.EncodingDefault, true, 8192))
                {
                    block[i] = sr.ReadToEnd();
                    block[i] = block[i].Substring(0, block[i].Length - 2);
                    sr.Close();
                }
            }

            renum_n1 = 101;
            n1 = renum_n1;

            sorok = null;
            bModified = true;
        }

        /// <summary>
        /// Worker for a forward search beyond the window. The window covers chunks block_med - 1 to
        /// block_med + 1, so it scans chunk files from block_med + 2 up to block_max + 1 for
        /// find_next_szal, ignoring case, and stops at the first file that contains it. The index
        /// reached is left in i_next for find_go; when nothing matched it is block_max + 2.
        /// Clearing find_next_szal ends the scan early.
        /// </summary>
        public void szal_keres_next()
        {
            string e;
            int a_file;
            int i;

            for (i = block_med + 2; i <= block_max - 1 + 2; i++)
            {
                if (find_next_szal == "")
                {
                    i_next = -2;
                    break;
                }

                e = "";
                a_file = i / file_max;

                using (StreamReader sr = new StreamReader(TmpDir + "\\" + Convert.ToString(a_file) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), Config.EncodingDefault, true, 8192))
                {
                    e = sr.ReadToEnd();
                    sr.Close();

                }

                // Files without the text are passed with a 10 ms pause before the next one.
                if (e.IndexOf(find_next_szal, 0, StringComparison.OrdinalIgnoreCase) == -1)
                {

                    timer1.Enabled = true;
                    System.Threading.Thread.Sleep(10);
                }
                else
                {
                    e = null;
                    break;
                }
            }
            timer1.Enabled = true;
            this.i_next = i;
        }


        /// <summary>
        /// Backward counterpart of szal_keres_next: scans chunk files from block_med - 2, the chunk
        /// before the window, down to 0, and leaves -1 in i_next when none contains the text.
        /// </summary>
        public void szal_keres_last()
        {
            String e;
            int a_file;
            int i;

            for (i = block_med - 2; i >= 0; i--)
            {
                if (find_next_szal == "")
                {
                    i_next = -2;
                    break;
                }

                e = "";
                a_file = i / file_max;

                using (StreamReader sr = new StreamReader(TmpDir + "\\" + Convert.ToString(a_file) + "\\" + Path.GetFileName(filename) + Convert.ToString(i), Config.EncodingDefault, true, 8192))
                {
                    e = sr.ReadToEnd();
                    sr.Close();

                }

                if (e.IndexOf(find_next_szal, 0, StringComparison.OrdinalIgnoreCase) == -1)
                {

                    timer1.Enabled = true;
                    System.Threading.Thread.Sleep(10);
                }
                else
                {
                    e = null;
                    break;
                }
            }
            timer1.Enabled = true;
            this.i_next = i;
        }


        /// <summary>
        /// Worker for replace-all across the file. Each chunk file 0 to block_max - 1 is read,
        /// every occurrence of repl_next is replaced by repl_change and the file rewritten; chunks
        /// 0 to 2 are also kept, without their closing break, in block[0..2]. change_all_n1 carries
        /// the percentage and becomes 101 when done, which change_all_go picks up on the UI thread.
        /// </summary>
        public void szal_change_all()
        {
            StringBuilder sb = new StringBuilder("", 65536);


            int d = 0;
            String x2 = "";

            change_all_n1 = 0;

            for (int i0 = 0; i0 < block_max; i0++)
            {
                using (StreamReader sr2 = new StreamReader(TmpDir + "\\" + Convert.ToString(i0 / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i0), Config.EncodingDefault, true, 8192))
                {
                    x2 = sr2.ReadToEnd();
                    sr2.Close();
                }

                using (StreamWriter sw = new StreamWriter(TmpDir + "\\" + Convert.ToString(i0 / file_max) + "\\" + Path.GetFileName(filename) + Convert.ToString(i0), false, Config.EncodingDefault, 8192))
                {

                    change_all_n1 = Convert.ToInt32(i0 * 100 / block_max);

                    sb.Remove(0, sb.Length);
                    sb.Append(x2);
                    d = x2.Length;
                    // Matches are found from the end backwards and replaced in the StringBuilder
                    // at the same index, so earlier offsets stay valid after a replacement changes
                    // the length. Example: "abab" with "ab" to "X" replaces at 2, giving "abX",
                    // then at 0, giving "XX". The comparison follows current_case_sensitive.
                    while ((d = x2.LastIndexOf(repl_next, d, current_case_sensitive)) != -1)
                    {
                        sb = sb.Remove(d, repl_next.Length);
                        sb = sb.Insert(d, repl_change);
                        if (d > 0)
                        {
                            d--;
                        }
                        else
                        {
                            // bModified is set as soon as any match is replaced.
                            bModified = true;
                            break;
                        }

                        bModified = true;

                    }

                    x2 = sb.ToString();

                    if (i0 <= 2)
                    {
                        if (i0 == 0)
                        {
                            block[0] = x2.Substring(0, x2.Length - 2);
                        }
                        else if (i0 == 1)
                        {

                            block[1] = x2.Substring(0, x2.Length - 2);
                        }
                        else if (i0 == 2)
                        {
                            block[2] = x2.Substring(0, x2.Length - 2);
                        }
                    }

                    sw.Write(x2);
                    sw.Close();
                }
            }
            change_all_n1 = 101;

            sb = null;

        }

        /// <summary>
        /// Prepares a load and starts szal_load: shows the progress UI, removes the previous temp
        /// folder, clears the chunk tables and buffers, and records filename and filesize. Returns
        /// true once the worker has started, or after a wait message while another worker runs;
        /// returns false when the file does not exist.
        /// </summary>
        public bool LoadFile(String iFilename)
        {
            if (System.IO.File.Exists(iFilename))
            {
                if (timer_bar.Enabled)
                {
                    VELRETORMessageBox.Show("Loading in working ... \n\n Please wait!");
                    return true;
                }

                textBox.Text = "";
                vScrollBar1.Enabled = false;
                textBox.Enabled = false;
                progressBar1.Visible = true;
                label7.Text = "0%";
                label7.Visible = true;
                label7.BringToFront();
                int i = 0;

                // TmpDir still names the previous chunk folder here; szal_load sets it for the new
                // file.
                if (TmpDir != null && TmpDir != "")
                {
                    Directory.CreateDirectory(TmpDir + "\\0");
                }

                if (filename != "")
                {
                    DeleteTempFile(filename);
                }

                // Clearing runs to the old block_max inclusive before block_max is reset to 0.
                for (i = 0; i <= block_max; i++)
                {
                    block_len[i] = 0;
                    block_line[i] = 0;
                    block_pre[i] = 0;
                }

                for (i = 0; i <= 3; i++)
                {
                    block[i] = "";
                }


                block_max = 0;


                maxline = 0;

                filename = iFilename;
                filename_out = filename;

                FileInfo f = new FileInfo(iFilename);

                filesize = f.Length;
                // Until the first caret update, the status line shows the file size in bytes.
                strCurPos= filesize + "[byte]";

                if (timer_bar.Enabled)
                {
                    VELRETORMessageBox.Show("Loading in working ... \n\n Please wait!");
                }
                else
                {
                    textBox.Enabled = false;
                    timer_bar.Enabled = true;
                    Thread ujszal = new Thread(new ThreadStart(szal_load));
                    ujszal.Start();
                }


                textBox.Focus();

                textBox.Refresh();
                this.Refresh();


                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs szal_DeleteTempFile on the calling thread and returns its result; the folder
        /// removed is always TmpDir.
        /// </summary>
        public bool DeleteTempFile(String fileName)
        {
            szal_DeleteTempFile();
            return this.bDeleteTempFile;
        }



        /// <summary>
        /// Deletes the TmpDir chunk folder with all its subfolders and announces it through
        /// EventFolderModifiedFire. An empty or null TmpDir counts as success; a failure stores its
        /// message in errorText and leaves bDeleteTempFile false.
        /// </summary>
        public void szal_DeleteTempFile()
        {
            this.bDeleteTempFile = true;
            try
            {
                if (TmpDir != null && TmpDir.Length > 0)
                {
                    Directory.Delete(TmpDir, true);
                    try
                    {
                        VELRETOREventClass.EventFolderModifiedFire(TmpDir, true);
                    }
                    catch 
                    {
                    }
                }



            }
            catch (Exception ex)
            {
                errorText = ex.Message;
                this.bDeleteTempFile = false;
            }
        }

        /// <summary>
        /// Shows an open dialog; when a document is already named, asks with a Yes/No box whether
        /// to save it first, then loads the chosen file. Returns the chosen name, or fileName
        /// unchanged when the dialog is cancelled.
        /// </summary>
        public string file_open(String fileName)
        {
            OpenFileDialog dlgControl = new OpenFileDialog();

            dlgControl.InitialDirectory = "\\storage card\\programs";
            dlgControl.FileName = Path.GetFileName(fileName);

            if (dlgControl.ShowDialog() == DialogResult.OK)
            {
                if (filename != "")
                {
                    String text;
                    String caption;
                    MessageBoxButtons buttons;
                    DialogResult result;
                    

                    // Displays the MessageBox.
                    text = filename + cr + cr + "Menti a fájlt?";
                    caption = "Text Editor";
                    buttons = MessageBoxButtons.YesNo;
                    result = MessageBox.Show(text, caption, buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                    this.Refresh();

                    if (result == DialogResult.Yes)
                    {
                        Save(filename);
                    }

                }

                filename = dlgControl.FileName;
                LoadFile(dlgControl.FileName);
                return filename;
            }

            return fileName;
        }

        /// <summary>
        /// Shows a save dialog with the all-files filter preselected and starts Save on the chosen
        /// name. Inside this method filename is the parameter, which hides the field of the same
        /// name; the field is set by Save for an unnamed document. Returns the chosen name, or the
        /// given name when nothing is saved.
        /// </summary>
        public string file_save_as(String filename)
        {
            if (filename == ""  && textBox.Text.Length == 0)
            {
                MessageBox.Show("Nincs mit elmenteni!");
            }
            else
            {

                SaveFileDialog dlgControl = new SaveFileDialog();

                dlgControl.InitialDirectory = "\\storage card\\programs";
                dlgControl.FileName = Path.GetFileName(filename);

                dlgControl.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                dlgControl.FilterIndex = 2;

                if (dlgControl.ShowDialog() == DialogResult.OK)
                {
                    this.Refresh();
                    filename_out = dlgControl.FileName;

                    if (filename == "")
                    {
                        filename = filename_out;
                    }

                    Save(filename_out);
                    return filename_out;
                }
            }

            return filename;
        }

        /// <summary>
        /// Timer1 part of renumbering: while the worker runs it mirrors renum_n1 on the progress
        /// bar; at 101 it loads the renumbered block[0..2] into the box, clears renum and raises
        /// EventTextChanged with the document marked modified.
        /// </summary>
        public void renum_go()
        {
            if (renum)
            {
                if (renum_n1 == 101)
                {
                    if (progressBar1 != null)
                    {
                        progressBar1.Visible = false;
                    }


                    textBox.Text = block[0] + block[1] + block[2];
                    renum = false;

                    bModified = true;
                    FireTextChanged();
                    return;
                }
                else
                {
                    if (progressBar1 != null)
                    {
                        progressBar1.Visible = true;
                        progressBar1.Value = renum_n1;
                    }
                }
            }
        }


        /// <summary>
        /// Runs the search queued by IndexOf or IndexOfLast inside the loaded window first. On a
        /// match it selects it and brings line, column and scroll bar in step. With no match it
        /// either reports not found, when the window already reaches that end of the file, or
        /// starts szal_keres_next or szal_keres_last to look through the chunk files. find_next is
        /// cleared at the end, so each request runs once.
        /// </summary>
        public void find_next_go()
        {
            if (find_next == "" && i_next == -2)
            {
                return;
            }

            if (find_next != "")
            {
                if (textBox != null)
                {
                    if (textBox.Text != "")
                    {
                        String find_not_found = ResourceDirectory.ViewSearchNotfound;

                        if (forward_find_next == 1)
                        {
                            if (case_sensitive)
                            {
                                // The forward search starts one past the caret so a match already
                                // selected there is skipped: caret 10 searches from 11. At the
                                // last character it starts at the caret.
                                find_index = textBox.Text.IndexOf(find_next, ((textBox.SelectionStart + 1) >= textBox.Text.Length ? textBox.SelectionStart : textBox.SelectionStart + 1), StringComparison.Ordinal);
                            }
                            else
                            {
                                find_index = textBox.Text.IndexOf(find_next, ((textBox.SelectionStart + 1) >= textBox.Text.Length ? textBox.SelectionStart : textBox.SelectionStart + 1), StringComparison.OrdinalIgnoreCase);
                            }
                            if (find_index != -1)
                            {
                                textBox.SelectionStart = find_index;
                                CaretPosition(out line, out col);
                                CaretToPosition(line, col);
                                line_old = line;
                                col_old = col;

                                vScrollBar1.Value = Convert.ToInt32(line / multi);
                                textBox.Focus();
                                textBox.ScrollToCaret();


                                textBox.SelectionLength = find_next.Length;
                            }
                            else
                            {
                                timer1.Enabled = true;

                                // i_next = -1 makes find_go show the not-found status on the next
                                // tick.
                                if (i_next > block_max - 1 || block_med + 1 >= block_max - 1)
                                {
                                    find_next = "";
                                    i_next = -1;
                                    return;
                                }

                                find_next_szal = find_next;

                                Thread ujszal = new Thread(new ThreadStart(szal_keres_next));
                                ujszal.Start();
                            }
                        }

                        if (backward_find_next == 1)
                        {
                            // For one-character searches the caret steps back one first, and
                            // forward again when nothing is found.
                            if (find_next.Length == 1 && textBox.SelectionStart >= 1)
                            {
                                textBox.SelectionStart = textBox.SelectionStart - 1;
                            }

                            if (case_sensitive)
                            {
                                // The start is moved before a selected match: a match selected at
                                // 50 with length 4 searches backwards from 46.
                                find_index = textBox.Text.LastIndexOf(find_next, ((textBox.SelectionStart >= textBox.SelectionLength) ? textBox.SelectionStart - textBox.SelectionLength : textBox.SelectionStart), StringComparison.Ordinal);
                            }
                            else
                            {
                                find_index = textBox.Text.LastIndexOf(find_next, ((textBox.SelectionStart >= textBox.SelectionLength) ? textBox.SelectionStart - textBox.SelectionLength : textBox.SelectionStart), StringComparison.OrdinalIgnoreCase);
                            }
                            if (find_index != -1)
                            {
                                textBox.SelectionStart = find_index;
                                CaretPosition(out line, out col);
                                CaretToPosition(line, col);
                                line_old = line;
                                col_old = col;
                                vScrollBar1.Value = Convert.ToInt32(line / multi);
                                textBox.Focus();
                                textBox.ScrollToCaret();


                                textBox.SelectionLength = find_next.Length;
                            }
                            else
                            {
                                timer1.Enabled = true;
                                if (find_next.Length == 1 && textBox.SelectionStart >= 1)
                                {
                                    textBox.SelectionStart = textBox.SelectionStart + 1;
                                }

                                if (trackBar1.Value - 1 <= 0)
                                {
                                    find_next = "";
                                    i_next = -1;
                                    return;
                                }

                                find_next_szal = find_next;

                                Thread ujszal = new Thread(new ThreadStart(szal_keres_last));
                                ujszal.Start();
                            }
                        }

                        find_next = "";
                    }
                }
            }
        }

        /// <summary>
        /// Applies a worker search result held in i_next. -1, or a forward index past block_max +
        /// 1, shows the not-found status; otherwise the track bar is moved so block_changed loads a
        /// window containing that chunk, the window text is searched again with the case_sensitive
        /// setting and a match is selected. i_next returns to -2 afterwards.
        /// </summary>
        public void find_go()
        {
            if (this.i_next > -2)
            {
                String find_not_found = ResourceDirectory.ViewSearchNotfound;

                if (forward_find_next == 1)
                {
                    if (i_next >= block_max - 1 + 2 || i_next == -1)
                    {
                        find_next = "";
                        i_next = -2;
                        find_next_szal = "";

                        textBox.Focus();
                        textBox.SelectionLength = 0;

                        strCurPos = ResourceDirectory.EditorLnCol + ":[" + Convert.ToString(line) + "." + Convert.ToString(col) + "] " + find_not_found;
                        this.Invalidate();


                        return;
                    }

                    // A forward hit in chunk k becomes the first chunk of the window (value k +
                    // 1); a backward hit becomes the middle chunk (value k), with 0 raised to 1
                    // because the track bar starts at 1.
                    trackBar1.Value = i_next + 1;
                    if (case_sensitive)
                    {
                        find_index = textBox.Text.IndexOf(find_next_szal, 0, StringComparison.Ordinal);
                    }
                    else
                    {
                        find_index = textBox.Text.IndexOf(find_next_szal, 0, StringComparison.OrdinalIgnoreCase);
                    }

                    textBox.SelectionLength = find_next.Length;
                }

                if (backward_find_next == 1)
                {

                    if (i_next == -1)
                    {
                        find_next = "";
                        i_next = -2;
                        find_next_szal = "";

                        textBox.Focus();
                        textBox.SelectionLength = 0;
                        strCurPos = ResourceDirectory.EditorLnCol + ":[" + Convert.ToString(line) + "." + Convert.ToString(col) + "] " + find_not_found;
                        this.Invalidate();

                        return;
                    }

                    if (i_next == 0)
                    {
                        i_next = 1;
                    }

                    trackBar1.Value = i_next;

                    if (case_sensitive)
                    {
                        find_index = textBox.Text.LastIndexOf(find_next_szal, textBox.Text.Length, StringComparison.Ordinal);
                    }
                    else
                    {
                        find_index = textBox.Text.LastIndexOf(find_next_szal, textBox.Text.Length, StringComparison.OrdinalIgnoreCase);
                    }

                    textBox.SelectionLength = find_next.Length;
                }

                if (find_index != -1)
                {
                    textBox.SelectionStart = find_index;


                    CaretPosition(out line, out col);


                    textBox.Focus();
                    textBox.ScrollToCaret();
                    textBox.SelectionLength = find_next_szal.Length;
                }

                this.find_next_szal = "";
                i_next = -2;
            }
        }


        /// <summary>
        /// Replace-all done in the text box rather than in the chunk files: it steps the track bar
        /// through values 1, 4, 7 and so on, so each window is loaded once, replaces every match in
        /// the box text from the end backwards and puts the result back in the box. Near the end
        /// the track bar stays at block_max - 2 and d limits where the backward search starts. Runs
        /// only while changing_all is set and changing is not.
        /// </summary>
        public void repl_change_all_go()
        {
            if (repl_next != "" && changing_all == true && changing == false)
            {
                double n1 = 0;

                double one_block = 100;
                one_block = one_block / (block_max);



                int d = 0;

                int i;
                int x;

                x = block_max - 2;

                String x2 = "";

                StringBuilder sb = new StringBuilder("", 65536);

                // i is the track bar value; x = block_max - 2 is the last value used.
                for (i = 1; i < block_max ; i += 3)
                {
                    if (i > x)
                    {
                        trackBar1.Value = x;
                        d = textBox.Text.Length;
                        if (i == x + 2)
                        {
                            d = block_len[trackBar1.Value - 1] + block_len[trackBar1.Value];
                        }
                        else if (i == x + 1 )
                        {
                            d = block_len[trackBar1.Value];
                        }

                    }
                    else
                    {
                        trackBar1.Value = i;
                        d = textBox.Text.Length;
                    }



                    n1 = n1 + one_block;
                    progressBar1.Value = (int)n1;
                    progressBar1.Refresh();

                    x2 = textBox.Text;

                    sb.Remove(0, sb.Length);
                    sb.Append(x2);
                    while ((d = x2.LastIndexOf(repl_next, d, current_case_sensitive)) != -1)
                    {
                        sb = sb.Remove(d, repl_next.Length);
                        sb = sb.Insert(d, repl_change);
                        if (d > 0)
                        {
                            d--;
                        }
                        else
                        {
                            break;
                        }
                    }

                    textBox.Text = sb.ToString();
                    textBox.Refresh();
                    
                }

                textBox.SelectionStart = textBox.Text.Length;
                textBox.SelectionLength = 0;
                textBox.ScrollToCaret();
                textBox.Focus();
            }
        }



        /// <summary>
        /// Starts a replace-all through szal_change_all. repl_next, repl_change and the changing
        /// flags are static, so these settings are shared by every instance of the control. The
        /// track bar goes to 1 so the window shows chunks 0 to 2, the ones the worker refreshes in
        /// block[0..2].
        /// </summary>
        public void repl_change_all(String next, String change)
        {
            repl_next = next;
            repl_change = change;
            changing_all = true;
            changing = false;

            if (progressBar1 != null)
            {
                progressBar1.Visible = true;
                progressBar1.Value = 0;
            }

            trackBar1.Value = 1;

            Thread ujszal = new Thread(new ThreadStart(szal_change_all));
            ujszal.Start();
        }

        /// <summary>
        /// Timer1 part of replace-all: mirrors change_all_n1 on the progress bar and, at 101, puts
        /// the replaced block[0..2] into the box, raises EventTextChanged when anything changed and
        /// clears the replace state.
        /// </summary>
        public void change_all_go()
        {
            if (changing_all)
            {
                if (change_all_n1 == 101)
                {
                    if (progressBar1 != null)
                    {
                        progressBar1.Visible = false;
                        progressBar1.Value = 0;
                    }


                    // This assignment runs both TextChanged handlers like any edit.
                    textBox.Text = block[0] + block[1] + block[2];

                    if (bModified == true)
                    {
                        FireTextChanged();
                    }

                    changing_all = false;
                    repl_next = "";
                    repl_change = "";

                    return;
                }
                else
                {
                    if (progressBar1 != null)
                    {
                        progressBar1.Value = change_all_n1;
                    }
                }
            }
        }


        /// <summary>
        /// Turns a wheel delta into scroll bar steps: Delta / -40, capped at 3 steps either way, so
        /// a notch of 120 scrolls up 3 and -240 scrolls down 3 after the cap. The new value is kept
        /// between Minimum and the last full-page position Maximum - LargeChange + 1; a negative
        /// result goes to Minimum and any other out-of-range result to that last position.
        /// </summary>
        public void ScrollWheel(int Clicks, int Delta)
        {
            if (vScrollBar1 != null)
            {
                Delta = Delta / -40;

                int nmbrSpaces = 3;

                if (nmbrSpaces < 1)
                {
                    nmbrSpaces = 1;
                }

                if (Math.Abs(Delta) > nmbrSpaces)
                {
                    Delta = (Delta / Math.Abs(Delta)) * nmbrSpaces;
                }

                int nTmp = vScrollBar1.Value + Delta;

                if (nTmp >= vScrollBar1.Minimum && nTmp < vScrollBar1.Maximum - vScrollBar1.LargeChange + 1)
                {
                    vScrollBar1.Value = vScrollBar1.Value + Delta;
                }
                else if (nTmp < 0)
                {
                    vScrollBar1.Value = vScrollBar1.Minimum;
                }
                else
                {
                    vScrollBar1.Value = vScrollBar1.Maximum - vScrollBar1.LargeChange + 1;
                }
            }
        }


        // Any public static members here will be accessable to all instances of this class
        public static String repl_next = "";
        /// <summary>
        /// Static like repl_next, so the replacement text is shared by all instances.
        /// </summary>
        public static String repl_change = "";

        /// <summary>
        /// Direction flags for the queued search; IndexOf sets the forward one to 1 and IndexOfLast
        /// the backward one.
        /// </summary>
        public static int backward_find_next = 0;
        public static int forward_find_next = 0;
        public static bool changing = false;
        public static bool changing_all = false;


        /// <summary>
        /// case_sensitive chooses Ordinal or OrdinalIgnoreCase for the window searches;
        /// current_case_sensitive is the comparison used by replace-all.
        /// </summary>
        public static bool case_sensitive = true;
        public static StringComparison current_case_sensitive = StringComparison.Ordinal;

        // WM_CLOSE
        private const int WM_CLOSE = 0x0010;


        /// <summary>
        /// Brush for the status text, recoloured from ForeColor on each paint.
        /// </summary>
        private SolidBrush brushText = new SolidBrush(Color.Black);
        private StringFormat sFormat = new StringFormat();

        private bool bFirst = true;
        private String strMessage = "";
        private String strCurPos = "";
        private String errorText = "";
        private long iRowNumber = 1;

        /// <summary>
        /// block[0..2] hold the three chunks shown in the text box, in order; block[3] is scratch
        /// space and, during a load, the carried partial line.
        /// </summary>
        public string[] block = new string[4];

        /// <summary>
        /// Per-chunk tables indexed by chunk number: character length, line count and lines before
        /// the chunk. Their 50000 entries bound the number of chunks.
        /// </summary>
        public int[] block_len = new int[50000];
        public int[] block_line = new int[50000];
        public int[] block_pre = new int[50000];

        /// <summary>
        /// Line break used by the loader to normalise and cut chunks.
        /// </summary>
        public string cr = "\r\n";
        /// <summary>
        /// Path of the open file; empty for a new document, whose text then stays in memory only.
        /// </summary>
        public string filename = "";
        /// <summary>
        /// Target of the save in progress; it differs from filename during Save As.
        /// </summary>
        public string filename_out = "";

        /// <summary>
        /// Folder holding the chunk files of the open document, set by szal_load and moved by
        /// szal_save on Save As.
        /// </summary>
        public string TmpDir;
        public string TmpDir1 = Path.GetTempPath() + "\\temp";
        public string TmpDir2 = Path.GetTempPath() + "\\tmp";

        public long filesize;
        /// <summary>
        /// Number of chunk files per numbered subfolder.
        /// </summary>
        public int file_max = 500;
        /// <summary>
        /// Total line count plus one, used for the scroll range.
        /// </summary>
        public long maxline;
        /// <summary>
        /// Number of chunks; the first window assumes at least three.
        /// </summary>
        public int block_max = 3;
        /// <summary>
        /// Track bar value of the loaded window, which holds chunks block_med - 1 to block_med + 1.
        /// </summary>
        public int block_med = 1; // közepső


        public ulong max_ram_filesize = 80000000; //  80 MB limitált a ram-ba betölthető fájlméret érték
        /// <summary>
        /// Caret line inside the loaded window, set by CaretPosition and CaretToPosition.
        /// </summary>
        public long block_lines;
        /// <summary>
        /// Written by the workers and read by timer_bar_tick.
        /// </summary>
        public int n1;
        public int n_page = 22;
        /// <summary>
        /// Caret line in the whole file, counted from 1; line_old keeps the last value
        /// vScrollBar1_Validated acted on.
        /// </summary>
        public long line = 1;
        public long line_old = 1;
        public String Vágólap;

        public int col;
        public int col_old;

        /// <summary>
        /// Characters cycled in the status line while a chunk search runs.
        /// </summary>
        public string porgo = "-\\|/";
        public int porgo_i;

        public int CursorPosition;

        public int numb_size;
        public int find_index = -1;
        /// <summary>
        /// Lines per scroll bar step, set at the end of a load.
        /// </summary>
        public long multi = 1;

        /// <summary>
        /// Result of a chunk search: -2 idle, -1 not found, otherwise the chunk index reached.
        /// </summary>
        public int i_next = -2;

        /// <summary>
        /// Text the search threads look for; clearing it ends their scan.
        /// </summary>
        public String find_next_szal = "";

        public int vbar_old = 1;

        private bool bAutoNr;
        private bool bNoDisplayed = true;
        /// <summary>
        /// Starts true until a load or a new file clears it.
        /// </summary>
        private bool bModified = true;
        private bool bBlockChanged = true;

        /// <summary>
        /// True for insert mode, false for overwrite.
        /// </summary>
        protected bool bInsert = true;

        private int initStartPos = 0;
        private int oldWidth;
        private int oldHeight;


        /// <summary>
        /// Height of the status strip in pixels.
        /// </summary>
        protected int iHeight;

        /// <summary>
        /// Widths measured in the constructor for the status labels, each including its leading
        /// bar; measDif is the width of the bar alone.
        /// </summary>
        protected float measM1;
        protected float measM2;
        protected float measM3;
        protected float measDif;

        /// <summary>
        /// Set by CloseFile and checked by the loader and file_new; OpenFile clears it before a
        /// load.
        /// </summary>
        public bool closing_wnd = false;
        /// <summary>
        /// True while szal_save runs.
        /// </summary>
        public bool saving_wnd = false;

        private FontStyle font_style;

        private Font viewFont;
        /// <summary>
        /// Makes textBox_TextChanged skip the next change after a load starts.
        /// </summary>
        private bool bLoaded;

        public bool log = false;
        public String find_next = "";

        /// <summary>
        /// Window that receives WM_CLOSE when a load is abandoned.
        /// </summary>
        public IntPtr EditorWnd_Handle;

        /// <summary>
        /// Re-entry guards for block_changed and block_mentes.
        /// </summary>
        private bool bBlockChangeStarted;
        private bool bBlockMentesStarted;

        /// <summary>
        /// Renumbering settings read by szal_renum; renum_start advances as lines are numbered.
        /// </summary>
        public int renum_start;
        public int renum_step;
        public char renum_chN;
        public String renum_chNext;

        public bool renum;
        /// <summary>
        /// Renumbering progress, 101 when done.
        /// </summary>
        public int renum_n1;

        /// <summary>
        /// Replace-all progress, 101 when done.
        /// </summary>
        public int change_all_n1 = 0;


        /// <summary>
        /// Caret offset at the last position sync.
        /// </summary>
        public int Selpoz;
        private bool vScrollDisposed = false;

        private bool bDeleteTempFile;

        #region Windows Forms vezérlõk

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Inner editing box holding the three loaded chunks.
        /// </summary>
        protected NumericTextBox textBox;
        /// <summary>
        /// Hidden; its value selects the loaded window, and ValueChanged runs block_changed.
        /// </summary>
        private TrackBar trackBar1;

        /// <summary>
        /// Scrolls by file line divided by multi; ValueChanged runs rec_changed.
        /// </summary>
        protected VScrollBar vScrollBar1;

        private ProgressBar progressBar1;

        private Label label7;
        /// <summary>
        /// Polls search, replace and renumber results and keeps the scroll bar on the caret.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer_up;
        private System.Windows.Forms.Timer timer_dn;
        private Label label1;
        private Label label2;
        private Label label3;

        /// <summary>
        /// Polls n1 while a worker runs.
        /// </summary>
        private System.Windows.Forms.Timer timer_bar;
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container; the child controls are released by OnHandleDestroyed or
        /// CloseFile.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls and wires the designer handlers: trackBar1.ValueChanged to
        /// block_changed, vScrollBar1.ValueChanged to rec_changed, the text box's TextChanged and
        /// KeyDown to textbox2_changed and OnKeyDownHandler, and both timer ticks. timer1 is
        /// enabled here at 200 ms, so its polling starts as soon as the control exists; timer_bar
        /// keeps the default interval and starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label7 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.timer_up = new System.Windows.Forms.Timer();
            this.timer_dn = new System.Windows.Forms.Timer();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.timer_bar = new System.Windows.Forms.Timer();
            this.textBox = new NumericTextBox();
            this.SuspendLayout();
            // 
            // trackBar1
            // 
            this.trackBar1.LargeChange = 1;
            this.trackBar1.Location = new System.Drawing.Point(13, 21);
            this.trackBar1.Maximum = 2;
            this.trackBar1.Minimum = 1;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(345, 42);
            this.trackBar1.TabIndex = 1;
            this.trackBar1.Value = 1;
            this.trackBar1.Visible = false;
            this.trackBar1.ValueChanged += new System.EventHandler(this.block_changed);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Enabled = false;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(359, 21);
            this.vScrollBar1.Maximum = 1;
            this.vScrollBar1.Minimum = 1;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(21, 269);
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.Value = 1;
            this.vScrollBar1.Visible = false;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.rec_changed);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(28, 154);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(307, 27);
            this.progressBar1.Visible = false;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.LightGreen;
            this.label7.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(28, 154);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 20);
            this.label7.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer_up
            // 
            this.timer_up.Interval = 300;
            // 
            // timer_dn
            // 
            this.timer_dn.Interval = 300;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(256, 290);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(18, 314);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(139, 314);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "label3";
            this.label3.Visible = false;
            // 
            // timer_bar
            // 
            this.timer_bar.Tick += new System.EventHandler(this.timer_bar_tick);
            // 
            // textBox
            // 
            this.textBox.AcceptsTab = true;
            this.textBox.AllEnabled = true;
            this.textBox.HideSelection = false;
            this.textBox.Location = new System.Drawing.Point(13, 21);
            this.textBox.MaxLength = 32768;
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBox.Size = new System.Drawing.Size(343, 269);
            this.textBox.TabIndex = 0;
            this.textBox.WordWrap = false;
            this.textBox.TextChanged += new System.EventHandler(this.textbox2_changed);
            this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownHandler);
            // 
            // VELRETORBigTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.textBox);
            this.Location = new System.Drawing.Point(15, 90);
            this.Name = "VELRETORBigTextBox";
            this.Size = new System.Drawing.Size(387, 335);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
