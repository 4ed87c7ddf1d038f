/*
 * Three worker classes do the file work of a VELRETORViewer control away from its UI thread and
 * report back through fViewer.Invoke. ViewClass reads a file, or a text block handed in through
 * SetSblock, in 512-character chunks. It splits the text into lines, measures each line's pixel
 * width and records where top-level parentheses open and close, then fills the viewer's Lines list
 * and signals ReadNextScroll and ReadReady. SearchNrTextClass opens its own stream and walks the
 * file to the character offset of a requested line number, then signals SearchNrReady.
 * SearchTextClass looks for a string forward or backward from the current selection and wraps
 * around to the other end, then signals SearchReady. All three poll a WorkBreak flag between steps
 * so another thread can cancel them, expose WorkRun/WorkRunFinish as progress flags, and report
 * errors other than ThreadAbortException through SetErrorMess.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Security.Cryptography;

using System.IO;

using System.Threading;


namespace TelmeDor
{
    #region ViewClass

    #region Viewwer thread
    /// <summary>
    /// Fills fViewer.Lines from one file or text block per DoWork call, using the
    /// FileStream/StreamReader pair handed in by the caller; the setters below adjust start offset,
    /// selection, row count and read-back depth before DoWork runs.
    /// </summary>
    public class ViewClass
    {
        public static int iLinesCt = 0;
        public static int iLinesCap = 0;

        /// <summary>
        /// Static counters totalled over every ViewClass instance: DoWork starts, cancelled or
        /// broken-off runs, normal ends, caught exceptions, and ThreadAbortException catches.
        /// </summary>
        public static int iNrStart = 0;
        public static int iNrBreak = 0;
        public static int iNrEnd = 0;
        public static int iNrCatch = 0;
        public static int iNrCatch1 = 0;
        public static bool bViewEnCatch = true;

        private string filename = "";
        /// <summary>
        /// Number of rows the viewer shows; -1 until RowNumber is set. It limits how many lines are
        /// loaded in dnc mode and sets the spacing of ReadNextScroll notifications.
        /// </summary>
        private int rowNumber = -1;
        private int rowSelInd = -1;
        /// <summary>
        /// How many lines before startPos are read back, so the line at startPos is not the first
        /// one shown.
        /// </summary>
        private int viewIndex = 1;

        /// <summary>
        /// Volatile so that another thread reading WorkRunFinish sees each update; starts true,
        /// meaning no run is active.
        /// </summary>
        private volatile bool fRunFin = true;

        /// <summary>
        /// When non-empty, DoWork parses this string instead of the file; it is set to null once
        /// consumed, so the next run reads the file again.
        /// </summary>
        public string SetSblock;
        private VELRETORViewer fViewer;
        /// <summary>
        /// Parenthesis depth carried into the run; the read-back step can raise or lower it before
        /// the forward read starts.
        /// </summary>
        private int brLevel;
        private Font fontViewer;
        private volatile bool fBreak;
        private volatile bool fRun;

        /// <summary>
        /// File offset where forward reading begins; after read-back the actual first line starts
        /// at startPos - posDiff.
        /// </summary>
        private long startPos;
        /// <summary>
        /// Offset of the selected position; a line that ends exactly here makes the next line the
        /// selected row.
        /// </summary>
        private long selectPos;
        /// <summary>
        /// Distance read back from startPos; after read-back it is the gap between startPos and the
        /// start of the earliest loaded line.
        /// </summary>
        private long posDiff;
        /// <summary>
        /// Running offset of the next line to be parsed: starts at the stream position (0 for a
        /// text block) and grows by each line's character count.
        /// </summary>
        private long lReadCh;

        private bool bDncMode;

        /// <summary>
        /// Stream pair owned by the caller: DoWork seeks and reads them but never closes them.
        /// </summary>
        private FileStream fstream;
        private StreamReader readstream;

        private int openNr = -1;
        private int openNrSub = -1;

        /// <summary>
        /// When set, a first line of "(&lt;mynct&gt;)" makes loading stop at a later
        /// "(&lt;windowdata&gt;)" line.
        /// </summary>
        private bool bReadForMyVELRETOR;

        /// <summary>
        /// Cancellation request; every loop in DoWork polls the volatile field and returns early
        /// when it is set.
        /// </summary>
        public bool WorkBreak { set { fBreak = value; } }
        public bool WorkRun { get { return fRun; } }

        public bool WorkRunFinish { get { return fRunFin; } }

        /// <summary>
        /// ctNr is passed back as openNr in each viewer callback so the handlers can tell which
        /// open request a result belongs to.
        /// </summary>
        public ViewClass(VELRETORViewer viewer, string fileName, bool dncmode, long lPosSelect,
            FileStream fs, StreamReader sr, int ctNr)
        {
            this.fViewer = viewer;
            filename = fileName;

            // A private clone of the viewer font is used for MeasureString on the worker thread;
            // DoWork disposes it at its end.
            this.fontViewer = (Font)viewer.Font.Clone();
            startPos = lPosSelect;

            // rowNumber still holds its initial -1 here, so -1 / 3 is 0 in integer division and
            // the next line does not apply; SetPreloadIndex is the member that changes viewIndex.
            viewIndex = rowNumber / 3;
            if (viewIndex == 0 && rowNumber > 1)  viewIndex = 1;

            bDncMode = dncmode;

            // Outside dnc mode the whole file is read from offset 0 with no read-back, while
            // selectPos still keeps the requested position.
            if (!dncmode)
            {
                viewIndex = 0;
                startPos = 0;
            }

            selectPos = lPosSelect;

            fstream = fs;
            readstream = sr;

            this.openNr = ctNr;
        }

        /// <summary>
        /// Attaches a viewer and clones its font again; returns true when no viewer was attached
        /// before, which is the case after DoWork finished its cleanup.
        /// </summary>
        public bool SetParent(VELRETORViewer viewer)
        {
            bool bnew = this.fViewer == null;
            this.fViewer = viewer;
            this.fontViewer = (Font)viewer.Font.Clone();

            return bnew;
        }

        public int RowNumber { set { this.rowNumber = value; } }

        /// <summary>
        /// File offset of the first loaded line, valid after the read-back step has set posDiff.
        /// </summary>
        public long GetReadPos { get { return startPos - posDiff; } }

        public int GetSelectLineIndex { get { return rowSelInd; } }

        /// <summary>
        /// Clamps the read-back depth: with rowNumber 30 a value of 40 becomes 29 and -5 becomes 0;
        /// when rowNumber is still -1, any positive value ends at 0.
        /// </summary>
        public int SetPreloadIndex { set
            {
                if(value > rowNumber) value = rowNumber - 1;
                if(value < 0) value = 0;
                viewIndex = value;
            } 
        }

        public bool MyNCTread { set { this.bReadForMyVELRETOR = value; } }

        public int SetReadCallNr { set { this.openNrSub = value; } }

        public long SetReadPosStart { set { this.startPos = value; } }

        public int SetReadBrLevel { set { this.brLevel = value; } }

        /// <summary>
        /// Moves the selection inside text that is already loaded: walks the lines summing
        /// iCharNumber until the sum reaches selectPos, then asks the viewer to scroll to that
        /// index.
        /// </summary>
        public long SetReadPosSelect { set
            {
                this.selectPos = value;

                // Only positions inside the range already read (and past offset 0) are resolved
                // here; others just update selectPos for the next run.
                if (selectPos < lReadCh && selectPos > 0)
                {
                    long lPos = 0;
                    int i = 0;
                    // Example: lines of 10, 12 and 8 characters with selectPos 22 give sums 10 and
                    // 22, so the loop stops at i = 2, the line starting at offset 22; a position
                    // inside a line yields the index after it.
                    for (i = 0; i < fViewer.Lines.Count; i++)
                    {
                        if (fBreak || selectPos <= lPos) break;
                        lPos += fViewer.Lines[i].iCharNumber;
                    }
                    if (!fBreak) 
                        fViewer.Invoke(fViewer.ReadNextScroll, new object[] { i, selectPos, openNr, openNrSub });
                }

            } 
        }
        /// <summary>
        /// Runs one load: handles the no-file and image cases, checks access and existence,
        /// optionally reads back viewIndex lines before startPos, then parses forward line by line
        /// until end of data, cancellation, the row limit in dnc mode, or the windowdata marker.
        /// </summary>
        public void DoWork()
        {
            // Single 512-character buffer reused for every read; bbs holds the decoded text not
            // yet split into lines.
            char[] bb = new char[512];
            string bbs = "";

            // Logged only when the run was already cancelled before it started.
            if (fBreak) Config.Debug.Write("Dowork start " + openNr + " " + openNrSub + " " + fBreak.ToString());

            try
            {
                iNrStart++;

                if (filename != null && fViewer != null)
                {
                    // During setup fRun is false and fRunFin true; every later change keeps
                    // fRunFin as the inverse of fRun.
                    fRun = false;
                    fRunFin = !fRun;
                    string exceptionMess = "";
                    int iMaxCharInd = 0;

                    bool bSetSblock = SetSblock != null && SetSblock.Length > 0;

                    // A text block has no file offsets, so parsing starts at 0.
                    if (bSetSblock) startPos = 0;


                    #region set no visible items next, if ending is .bmp, .jpg, .jpeg, .gif, .png, .tif
                    // FileInfo.Extension includes the dot, so the comparisons use ".bmp" and the
                    // like; a matching path is blanked and handled like no file.
                    string strExt = "";
                    if (filename.Length > 0)
                        strExt = (new FileInfo(filename)).Extension.ToLower();
                    if (strExt == ".bmp" || strExt == ".jpg" || strExt == ".jpeg" || strExt == ".gif" || strExt == ".png" || strExt == ".tif")
                        filename = "";
                    #endregion

                    // No file and no text block: the viewer is cleared and ReadReady is sent with
                    // code 1 and an empty path, without creating a Graphics object.
                    if (filename.Length == 0 && !bSetSblock)
                    {
                        if (fViewer != null) fViewer.ClearAllItems(false);

                        if (fViewer != null)
                            fViewer.Invoke(fViewer.ReadReady, new object[] { exceptionMess, iMaxCharInd, 0, 1, openNr, openNrSub, "" });

                        iNrEnd++;

                        return;
                    }

                    // From here on the run counts as active for WorkRun.
                    fRun = true;
                    fRunFin = !fRun;

                    string currentLine = "";
                    int iLineLength = 0;
                    // One row value is filled and added for every line; only the fields it sets
                    // are refreshed per line.
                    ViewerStruct virow = new ViewerStruct();
                    // br is never created with new, yet its fields are assigned before use, which
                    // C# only allows for a value type, so each BracketList added is a copy.
                    BracketList br;

                    int iStrLength = 0;

                    // A StreamReader that has been closed reports a null BaseStream; the run then
                    // ends as a break without touching the viewer.
                    if(!bSetSblock &&  readstream != null && readstream.BaseStream == null)
                    {
                        fRun = false;
                        fRunFin = !fRun;

                        Config.Debug.Write("Dowork BaseStream == null " + DateTime.Now.ToString("ss.ffff ") + openNr);

                        iNrBreak++;
                        return;
                    }
                    // Graphics used only for MeasureString; it is disposed on each return path
                    // below and at the end of the method.
                    System.Drawing.Graphics formGraphics1 = fViewer.CreateGraphics();
                    {
                        // A text block counts as existing; for a file the existence check decides
                        // between loading and the not-found line.
                        bool bFileExists = bSetSblock;
                        string strExtendedPath = "";

                        if (!bSetSblock)
                        {
                            FileInfo fi = new FileInfo(filename);

                            // Lower-cased full path, passed back to the viewer with each
                            // ReadReady.
                            strExtendedPath = fi.FullName.ToLower();

                            bFileExists = fi.Exists;
                        }
                        if (bFileExists)
                        {
                            try
                            {
                                fViewer.ClearAllItems(false);
                                // When the viewer runs at a program level above 0 with
                                // DisableListSub set, only the FileDisableList resource text is
                                // shown as a single line and ReadReady gets code 2.
                                if (fViewer.ProgramLevel > 0 && fViewer.DisableListSub)
                                {
                                    virow.strLine = ResourceDirectory.FileDisableList;
                                    // Lines of 32000 characters or more are not measured; they get
                                    // a fixed width of 1000000 pixels.
                                    if (virow.strLine.Length < 32000)
                                    {
                                        virow.iLineLength = Convert.ToInt32(formGraphics1.MeasureString(virow.strLine, fontViewer).Width);
                                    }
                                    else
                                        virow.iLineLength = 1000000;

                                    virow.iCharNumber = virow.strLine.Length;

                                    fViewer.Lines.Add(virow);

                                    if (!fBreak && fViewer != null)
                                        fViewer.Invoke(fViewer.ReadReady, new object[] { exceptionMess, iMaxCharInd, 0, 2, openNr, openNrSub, strExtendedPath });

                                    formGraphics1.Dispose();

                                    fRun = false;
                                    fRunFin = !fRun;

                                    iNrEnd++;

                                    return;
                                }

                                #region check ReadStream
                                // A file that exists but has no reader is shown as a single
                                // access-error line, with ReadReady code 2.
                                if (!bSetSblock && readstream == null)
                                {
                                    virow.strLine = ResourceDirectory.Security_iErr_File + ": " + ResourceDirectory.ExceptionUnauthorizedAccess;
                                    virow.iLineLength = Convert.ToInt32(formGraphics1.MeasureString(virow.strLine, fontViewer).Width);

                                    virow.iCharNumber = virow.strLine.Length;

                                    fViewer.Lines.Add(virow);

                                    if (!fBreak && fViewer != null)
                                        fViewer.Invoke(fViewer.ReadReady, new object[] { exceptionMess, iMaxCharInd, 0, 2, openNr, openNrSub, strExtendedPath });

                                    formGraphics1.Dispose();

                                    fRun = false;
                                    fRunFin = !fRun;

                                    iNrEnd++;
                                    return;
                                }

                                posDiff = 0;

                                // StreamReader keeps its own read-ahead buffer, so it must be
                                // discarded before seeking the FileStream; otherwise the next Read
                                // would return characters from the old position.
                                if (startPos >= 0 && !bSetSblock)
                                {
                                    readstream.DiscardBufferedData();
                                    fstream.Seek(startPos, SeekOrigin.Begin);
                                }
                                #endregion

                                #region read back lines before start position
                                // Read-back: steps backward from startPos in blocks of up to 512
                                // characters, finding newlines from the end, until viewIndex
                                // earlier lines are found or the file start is reached, then seeks
                                // to the start of the earliest one.
                                if (viewIndex > 0 && startPos > 0)
                                {
                                    bool bFirstBack = false;
                                    int currentPosBack = 0;
                                    int iLineBack = 0;
                                    // Initial counts only have to pass the first loop tests; the
                                    // real values come from the first block read.
                                    int fileReadCountBack = 10240;
                                    int readCountBack = 512;
                                    int strIndBack = -1;

                                    while (iLineBack < viewIndex)
                                    {
                                        if (strIndBack == -1)
                                        {
                                            // A block shorter than 512 means the previous step
                                            // already reached offset 0, so no earlier lines exist.
                                            if (readCountBack < 512) break;

                                            // The last block near the file start is shortened to
                                            // exactly the characters that are left, so reading
                                            // never goes below offset 0.
                                            if (startPos - posDiff > 512)
                                                readCountBack = 512;
                                            else
                                                readCountBack = (int)(startPos - posDiff);

                                            posDiff += readCountBack;

                                            readstream.DiscardBufferedData();
                                            fstream.Seek(startPos - posDiff, SeekOrigin.Begin);

                                            // currentPosBack stays 0, so each block fills bb from
                                            // its start and replaces bbs rather than extending it.
                                            fileReadCountBack = readstream.Read(bb, currentPosBack, readCountBack);
                                            bbs = new string(bb, 0, fileReadCountBack);
                                        }

                                        if (fBreak)
                                        {
                                            iNrBreak++;

                                            fRun = false;
                                            fRunFin = !fRun;

                                            formGraphics1.Dispose();
                                            return;
                                        }

                                        strIndBack = -1;
                                        // Scans the current block right to left for the nearest
                                        // newline; read backwards, ')' raises and '(' lowers the
                                        // carried depth, which cannot drop below 0.
                                        for (int iCh = bbs.Length - 1; iCh > -1; iCh--)
                                        {
                                            if (bbs[iCh] == '(') brLevel--;
                                            if (brLevel < 0) brLevel = 0;
                                            if (bbs[iCh] == ')') brLevel++;
                                            if (bbs[iCh] == '\n')
                                            {
                                                strIndBack = iCh;
                                                break;
                                            }
                                        }

                                        if (strIndBack > -1)
                                        {
                                            if (!bFirstBack)
                                            {
                                                bFirstBack = true;
                                                // A newline that is the very last character before
                                                // startPos only ends the previous line, so it is not
                                                // counted: the counter starts at -1 and reaches 0
                                                // here.
                                                if (strIndBack == bbs.Length - 1) iLineBack = -1;
                                            }

                                            iLineBack++;
                                            // Cutting at the newline makes the next scan find the
                                            // one before it without reading a new block.
                                            bbs = bbs.Substring(0, strIndBack);

                                            if (iLineBack >= viewIndex)
                                            {
                                                // Example: startPos 1000, viewIndex 1, block from
                                                // 488 (posDiff 512) ending in '\n' at index 511,
                                                // next '\n' at 400: posDiff becomes 512 - 400 - 1 =
                                                // 111, so reading starts at 889, just after that
                                                // newline.
                                                posDiff = posDiff - bbs.Length - 1;
                                                break;
                                            }
                                        }
                                    }

                                    // Positions both streams at the start of the earliest line
                                    // found, discarding the reader's buffer first.
                                    if (!fBreak)
                                    {
                                        readstream.DiscardBufferedData();
                                        fstream.Seek(startPos - posDiff, SeekOrigin.Begin);
                                    }
                                }
                                #endregion

                                #region preload lines
                                #region init

                                bool bMyVELRETORCheck = false;

                                // For files above Config.FileSizeLimit, line text is stored only
                                // in dnc mode; otherwise only widths and character counts are kept
                                // and the search re-reads text from the file.
                                bool bLargeFile = fstream != null && fstream.Length > Config.FileSizeLimit;


                                // Zero-based index of the line being parsed, used for the mynct
                                // check and the scroll thresholds.
                                int iLineNr = -1;
                                int rowSelIndexNext = -1;
                                int iBr1 = -1;
                                int iBr2 = -1;
                                int iBrO = -1;
                                int iBrC = -1;
                                int iBrLast = 1;
                                int bracketLevel = 0;
                                // Parsing starts at the depth carried in, so lines inside an open
                                // parenthesis are marked as bracket lines.
                                if (brLevel > 0) bracketLevel = brLevel;
                                // Search starts within the current line for '(', ')' and '<'; they
                                // are reset for every line.
                                int iBrOp = 0;
                                int iBrCl = 0;
                                int iBrCPos = 0;

                                rowSelInd = -1;

                                {
                                    if(bSetSblock) lReadCh = 0;
                                    else lReadCh = fstream.Position;
                                }
                                int currentPos = 0;
                                // 10240 only lets the first loop test pass; afterwards it holds
                                // the count returned by the last Read.
                                int fileReadCount = 10240;

                                bbs = "";

                                // -1 means bbs has no complete line left and more text must be
                                // read.
                                int strInd = -1;

                                bool bLoop = true;
                                bool bBrkOp;

                                #endregion
                                while (bLoop)
                                {
                                    if (fBreak)
                                    {
                                        iNrBreak++;

                                        fRun = false;
                                        fRunFin = !fRun;

                                        formGraphics1.Dispose();
                                        return;
                                    }
                                    #region FileReader

                                    // Stops once the last read was short (end of data) and no
                                    // newline is waiting in bbs.
                                    if (fileReadCount < 512 && strInd == -1)
                                    {
                                        bLoop = false;
                                        break;
                                    }
                                    if (strInd == -1)
                                    {
                                        // The text block is consumed in one piece; setting
                                        // fileReadCount to 0 marks it as the final chunk.
                                        if (bSetSblock)
                                        {
                                            bbs = SetSblock;
                                            SetSblock = null;
                                            fileReadCount = 0;
                                        }
                                        else
                                        {
                                            // Appends the next 512 characters to what is left
                                            // over, so a line longer than one chunk builds up over
                                            // several reads.
                                            fileReadCount = readstream.Read(bb, currentPos, 512);
                                            if (fBreak) break;
                                            bbs += new string(bb, 0, fileReadCount);
                                        }
                                    }
                                    strInd = bbs.IndexOf('\n');
                                    #endregion
                                    // A line is processed when a newline is found, or when the
                                    // data is exhausted and the remainder becomes the last line.
                                    if (strInd != -1 || fileReadCount < 512)
                                    {
                                        #region check strLine
                                        {
                                            #region init
                                            iLineNr++;
                                            if (strInd != -1)
                                            {
                                                // The newline stays part of the line, so iCharNumber
                                                // counts it and the summed counts give line-start
                                                // offsets.
                                                strInd++;

                                                currentLine = bbs.Substring(0, strInd);
                                                bbs = bbs.Substring(strInd, bbs.Length - strInd);
                                            }
                                            else
                                            {
                                                currentLine = bbs;
                                                bbs = "";
                                                bLoop = false;
                                            }

                                            iStrLength = currentLine.Length;
                                            if (!bLargeFile || bDncMode)
                                                virow.strLine = currentLine;
                                            virow.IsBracket = false;
                                            // A line that begins inside an open parenthesis counts
                                            // as a bracket line even if it has none itself.
                                            if (bracketLevel > 0) virow.IsBracket = true;

                                            iBrOp = 0;
                                            iBrCl = 0;
                                            iBrCPos = 0;

                                            iBrO = 0;
                                            iBrC = 0;

                                            virow.BracketList = null;
                                            #endregion

                                            // Scans the line left to right for parentheses and
                                            // skips any lying between the first '<' and the
                                            // following '>'. Only the outermost pair is recorded:
                                            // the column of the '(' that leaves depth 0 and the
                                            // column after the ')' that returns to 0. Example:
                                            // "a(b(c))d" gives an open at 1 and a close at 7.
                                            while (iBrO != -1 || iBrC != -1)
                                            {
                                                if (fBreak)
                                                {
                                                    iNrBreak++;

                                                    fRun = false;
                                                    fRunFin = !fRun;

                                                    formGraphics1.Dispose();
                                                    return;
                                                }

                                                #region check keywords
                                                // iBrCPos is reset to 0 for every line and not
                                                // changed, so only the line's first '<' is
                                                // considered.
                                                iBr1 = currentLine.IndexOf("<", iBrCPos);
                                                if (iBr1 > -1)
                                                    iBr2 = currentLine.IndexOf(">", iBr1);
                                                {
                                                    iBrO = currentLine.IndexOf("(", iBrOp);
                                                    iBrC = currentLine.IndexOf(")", iBrCl);

                                                    if (fBreak) break;

                                                    bBrkOp = false;
                                                    if (iBr1 > -1)
                                                    {
                                                        // A parenthesis inside the angle-bracket pair is
                                                        // stepped over by moving its search start past it
                                                        // without changing the depth.
                                                        if (iBrO > iBr1 && iBrO < iBr2)
                                                        {
                                                            iBrOp = iBrO + 1;
                                                            iBrO = -1;
                                                            bBrkOp = true;
                                                        }
                                                        if (iBrC > iBr1 && iBrC < iBr2)
                                                        {
                                                            iBrCl = iBrC + 1;
                                                            iBrC = -1;
                                                            bBrkOp = true;
                                                        }
                                                    }

                                                    if (!bBrkOp)
                                                    {
                                                        if (iBrO != -1)
                                                        {
                                                            // An opening parenthesis is handled first when it
                                                            // comes before the next closing one or no closing
                                                            // one remains.
                                                            if (iBrO < iBrC || iBrC == -1)
                                                            {
                                                                virow.IsBracket = true;

                                                                if (bracketLevel == 0)
                                                                {
                                                                    if (virow.BracketList == null)
                                                                        virow.BracketList = new List<BracketList>();
                                                                    {
                                                                        br.OpenBracket = true;
                                                                        br.iCharNumber = iBrO;
                                                                        virow.BracketList.Add(br);
                                                                    }
                                                                }

                                                                bracketLevel++;

                                                                iBrOp = iBrO + 1;

                                                                // Restarts the scan so that the ')' just located is
                                                                // checked again against any later '('.
                                                                continue;
                                                            }
                                                        }

                                                        if (iBrC != -1)
                                                        {
                                                            // Depth returning to 0 records the column just after
                                                            // the closing parenthesis.
                                                            bracketLevel--;
                                                            if (bracketLevel == 0)
                                                            {
                                                                if (virow.BracketList == null)
                                                                    virow.BracketList = new List<BracketList>();
                                                                {
                                                                    br.OpenBracket = false;
                                                                    br.iCharNumber = iBrC + 1;
                                                                    virow.BracketList.Add(br);
                                                                }
                                                            }

                                                            iBrCl = iBrC + 1;
                                                        }
                                                    }
                                                }
                                                #endregion
                                            }
                                            // More closing than opening parentheses push the depth
                                            // below 0; it is reset so later lines start from 0.
                                            if (bracketLevel < 0) bracketLevel = 0;

                                            if (iStrLength < 32000)
                                            {
                                                virow.iLineLength = Convert.ToInt32(formGraphics1.MeasureString(currentLine, fontViewer).Width);
                                            }
                                            else
                                                virow.iLineLength = 1000000;

                                            // Character count of the line including its newline,
                                            // used to turn line indexes into offsets.
                                            virow.iCharNumber = iStrLength;

                                            #region Search for Script in first line

                                            // Matching is done on a lower-cased, trimmed copy,
                                            // after the width was measured from the original text.
                                            if (bReadForMyVELRETOR)
                                            {
                                                currentLine = currentLine.ToLower().Trim();
                                                if (iLineNr == 0)
                                                {
                                                    if (currentLine.Length == 9 && currentLine == "(<mynct>)")
                                                    {
                                                        bMyVELRETORCheck = true;
                                                    }
                                                }
                                                else if (bMyVELRETORCheck && currentLine.Length == 14 && currentLine == "(<windowdata>)")
                                                {
                                                    // Leaves the read loop before the windowdata line is
                                                    // added or counted in lReadCh.
                                                    break;
                                                }
                                            }
                                            #endregion

                                            // lReadCh is now the offset where the next line
                                            // starts.
                                            lReadCh += iStrLength;

                                            if (fBreak)
                                            {
                                                iNrBreak++;

                                                fRun = false;
                                                fRunFin = !fRun;

                                                formGraphics1.Dispose();
                                                return;
                                            }

                                            if (!fBreak && fViewer != null)
                                            {
                                                fViewer.Lines.Add(virow);
                                            }

                                            // Tracks the widest line so far; its index goes to
                                            // ReadReady as iMaxCharInd.
                                            if (iLineLength < virow.iLineLength)
                                            {
                                                iLineLength = virow.iLineLength;
                                                if (!fBreak)
                                                    iMaxCharInd = fViewer.Lines.IndexOf(virow);
                                            }

                                            // In dnc mode loading stops once the list holds
                                            // rowNumber lines.
                                            if (bDncMode && fViewer != null && fViewer.Lines.Count >= rowNumber)
                                                break;

                                            // The selection offset is the start of the next line,
                                            // so its index is the current count of lines.
                                            if (lReadCh == selectPos)
                                            {
                                                rowSelInd = fViewer.Lines.Count;
                                            }

                                            if(rowSelInd > -1 && rowSelInd + rowNumber == iLineNr)
                                                rowSelIndexNext = rowSelInd;
                                            else
                                                rowSelIndexNext = -1;

                                            // Lets the viewer update its display while loading
                                            // continues; rowSelIndexNext is -1 for the periodic
                                            // calls.
                                            if (iLineNr > rowNumber * 5 * iBrLast || rowSelIndexNext > -1)
                                            {
                                                if (!fBreak && fViewer != null)
                                                    fViewer.Invoke(fViewer.ReadNextScroll, new object[] { rowSelIndexNext, selectPos, openNr, openNrSub });

                                                iBrLast++;
                                            }
                                        }
                                        #endregion
                                    }
                                }
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                // A failure during loading is not rethrown; its message is passed
                                // to ReadReady with code 3 along with whatever lines were loaded.
                                exceptionMess = ex.Message;
                                Config.Debug.Write("ViewClass Thread error: break " + fBreak.ToString() + " " + DateTime.Now.ToString("ss.ffff ") + filename + " " + exceptionMess);
                            }

                            // Marked finished before the callback so the viewer's handler sees the
                            // worker as done.
                            fRunFin = true;

                            if(!fBreak && fViewer != null)
                            fViewer.Invoke(fViewer.ReadReady, new object[] { exceptionMess, iMaxCharInd, startPos - posDiff, 3, openNr, openNrSub, strExtendedPath });
                        }
                        else
                        {
                            // Missing file: a single not-found line is shown and ReadReady gets
                            // code 4.
                            if (!fBreak && fViewer != null)
                                fViewer.ClearAllItems(false);

                            virow.strLine = ResourceDirectory.ExceptionFileNotFound;
                            virow.iLineLength = Convert.ToInt32(formGraphics1.MeasureString(virow.strLine, fontViewer).Width);

                            virow.iCharNumber = virow.strLine.Length;

                            if (!fBreak && fViewer != null)
                                fViewer.Lines.Add(virow);

                            fRunFin = true;

                            if (!fBreak && fViewer != null)
                                fViewer.Invoke(fViewer.ReadReady, new object[] { exceptionMess, iMaxCharInd, startPos - posDiff, 4, openNr, openNrSub, strExtendedPath });

                        }
                    }
                    formGraphics1.Dispose();

                    fRun = false;
                    fRunFin = !fRun;

                    // A run cancelled during the final steps is counted as a break, otherwise as a
                    // normal end.
                    if (fBreak) iNrBreak++;
                    else iNrEnd++;
                }
            }
            catch (Exception exCatch)
            {
                // A thread abort is only counted; any other error is sent to SetErrorMess with
                // code 1 and the file name.
                if (exCatch.GetType() != typeof(ThreadAbortException))
                {
                    string strEx = "View: " + exCatch.Message;
                    if (exCatch.InnerException != null) strEx += " - " + exCatch.InnerException.Message;
                    
                    fRunFin = true;

                    if (!fBreak && fViewer != null)
                        fViewer.Invoke(fViewer.SetErrorMess,
                            new object[] { strEx, 0, 0, 1, openNr, openNrSub, filename });
                }
                else
                {
                    iNrCatch1++;
                }

                fRun = false;
                fRunFin = !fRun;
                iNrCatch++;
            }
            
            // Releases the viewer and the cloned font; the early returns above skip this step.
            bbs = null;
            bb = null;

            fViewer = null;
            if (fontViewer != null) fontViewer.Dispose();
            fontViewer = null;
        }
    }
    #endregion
    #region Search Row Count thread

    

    /// <summary>
    /// Finds the character offset of line iSearchNr (counted from 1) in the viewer's current file
    /// by reading it with its own stream, then reports start offset and newline position through
    /// SearchNrReady.
    /// </summary>
    public class SearchNrTextClass
    {
        private bool fRunFin = true;
        private VELRETORViewer fViewer;
        
        private int iSearchNr = -1;
        private bool fBreak;
        private bool fRun;

        private int openNr = -1; 
        private int openNrSub = -1; 

        private string filename = "";

        public bool WorkBreak { set { fBreak = value; } }
        public bool WorkRun { get { return fRun; } }

        public bool WorkRunFinish { get { return fRunFin; } }

        /// <summary>
        /// Takes the file name from the viewer at construction, so a later file change in the
        /// viewer does not affect this search.
        /// </summary>
        public SearchNrTextClass(VELRETORViewer viewer, int iSrNr, int ctNr)
        {
            fViewer = viewer;

            this.iSearchNr = iSrNr;

            this.filename = fViewer.GetFileName();
            this.openNr = ctNr; 
        }
        /// <summary>
        /// Reads 512-character chunks, removes one line at a time from the front of the buffer and
        /// adds its length to startPos until the requested line is reached.
        /// </summary>
        public void DoWork()
        {
            fRun = true;
            fRunFin = !fRun;


            try
            {
                #region find position of iSearchNr-Line
                // -2 stays as the reported start when iSearchNr is 0 or less and no file is read.
                int startPos = -2;
                int endPos = -1;
                {
                    if (iSearchNr > 0)
                    {
                        // Opens a separate read-only stream with shared read access, so the
                        // viewer's own stream position is not moved.
                        FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read, 512);
                        StreamReader readstream = new StreamReader(fs, Config.EncodingDefault);

                        bool bLoop = true;
                        int iNr = -1;

                        startPos = 0;

                        string st = "";
                        int lastreadchar = 0;

                        int fileReadCount = 10240;

                        char[] buffer = new char[512];

                        while (bLoop)
                        {
                            #region exit with CancellationPending
                            if (fBreak)
                            {
                                fRun = false;
                                fRunFin = !fRun;

                                readstream.Close();
                                fs.Close();

                                return;
                            }
                            #endregion
                            #region FileReader

                            // End of data with no newline waiting in the buffer ends the search;
                            // startPos then holds the offset after the last complete line.
                            if (fileReadCount < 512 && endPos == -1)
                            {
                                bLoop = false;
                                break;
                            }
                            if (endPos == -1)
                            {
                                fileReadCount = readstream.Read(buffer, lastreadchar, 512);
                                st += new string(buffer, 0, fileReadCount);
                            }
                            #endregion

                            endPos = st.IndexOf('\n');
                            // Offsets are counted in characters as decoded with
                            // Config.EncodingDefault, one line per newline.
                            if (endPos != -1 || fileReadCount < 512)
                            {
                                #region check strLine

                                iNr++;

                                // Example: iSearchNr 3 with lines "ab\n", "cde\n", "f\n": startPos
                                // grows to 3, then 7, and the loop stops with startPos 7 and
                                // endPos 1, the newline's index within that line.
                                if (iNr >= iSearchNr - 1)
                                {
                                    break;
                                }
                                #region exit with CancellationPending
                                if (fBreak)
                                {
                                    fRun = false; 
                                    fRunFin = !fRun;

                                    readstream.Close();
                                    fs.Close();

                                    return;
                                }

                                #endregion

                                // A last line without newline has endPos -1, so it adds nothing to
                                // startPos.
                                startPos += endPos + 1;

                                if (endPos != -1)
                                {
                                    endPos++;

                                    st = st.Substring(endPos, st.Length - endPos);
                                }
                                else
                                {
                                    st = "";
                                    bLoop = false;
                                }
                                #endregion
                            }
                        }

                        readstream.Close();
                        fs.Close();
                    }
                }
                #endregion

                // Marked finished before the callback; a cancelled search sends no result.
                fRunFin = true;

                if(!fBreak)
                    fViewer.Invoke(fViewer.SearchNrReady, new object[] { startPos, endPos });
            }
            catch (Exception exCatch)
            {
                // Errors other than a thread abort go to SetErrorMess with code 2; the streams
                // opened above are not closed on this path.
                if (exCatch.GetType() != typeof(ThreadAbortException))
                {
                    string strEx = "ViewSearchNr: " + exCatch.Message;
                    if (exCatch.InnerException != null) strEx += " - " + exCatch.InnerException.Message;


                    fRunFin = true;

                    if (!fBreak)
                        fViewer.Invoke(fViewer.SetErrorMess,
                            new object[] { strEx, 0, 0, 2, openNr, openNrSub, filename });
                }
                fRun = false;
                fRunFin = !fRun;

            }
            
            fRun = false; 
            fRunFin = !fRun;

        } 
    }
    #endregion
    #region Search Text thread

    

    /// <summary>
    /// Searches for searchText from the viewer's selected line and column, forward or backward, and
    /// wraps to the other end of the file when nothing is found. In dnc mode lines are read from
    /// the file by offset through ReadFromFile; otherwise the viewer's loaded lines are used and
    /// re-read from the file only when their text was not stored.
    /// </summary>
    public class SearchTextClass
    {
        private bool fRunFin = true;
        private VELRETORViewer fViewer;

        private string searchText = "";
        private int count;
        private int selectLine;
        private bool bStrLower;
        private bool bFront;
        private bool bFirst = true;
        private int iSearchStart = -1;
        private bool fBreak;
        private bool fRun;

        private string strFileName = "";

        private int openNr = -1; 
        private int openNrSub = -1; 

        /// <summary>
        /// Caller's stream pair; ReadFromFile seeks and reads it, and End drops the references
        /// without closing them.
        /// </summary>
        private FileStream fs_origin;
        private StreamReader sr_origin;

        /// <summary>
        /// File length from the viewer, used as the end bound of dnc-mode scans and as the start of
        /// the backward wrap.
        /// </summary>
        private long filelength;
        /// <summary>
        /// Size of the current buffer; a new array is allocated only when a different size is
        /// requested.
        /// </summary>
        int lastcount = -1;
        /// <summary>
        /// Offset where the buffer was last filled; lastreadchar marks the next line's position
        /// inside it, positive from the front when going forward, negative from the end when going
        /// backward.
        /// </summary>
        long lastread = -1;
        private int lastreadchar;
        private char[] buffer;

        /// <summary>
        /// In dnc mode the offset of the first loaded line on entry, and the start offset of the
        /// matching line after a hit.
        /// </summary>
        public int filePos;
        public int brLevel;
        public bool Dncmode;
        public int SearchPos;

        /// <summary>
        /// Read from the static VELRETORViewer.SearchNew at construction; when false, ReadFromFile
        /// re-reads the file for every line instead of reusing its buffer.
        /// </summary>
        private bool searchnew = true;

        public bool WorkBreak { set { fBreak = value; } }
        public bool WorkRun { get { return fRun; } }

        public bool WorkRunFinish { get { return fRunFin; } }

        /// <summary>
        /// True keeps the search case-sensitive; false lower-cases both the search text and each
        /// line before comparing.
        /// </summary>
        public bool WorkLower { set { bStrLower = value; } }

        public bool WorkFront { set { bFront = value; } }

        /// <summary>
        /// A first search always runs forward.
        /// </summary>
        public bool WorkFirst { set { bFirst = value; if (value) bFront = value; } }

        /// <summary>
        /// Captures the selected line and line count once; a selected line beyond the count is
        /// reset to 0.
        /// </summary>
        public SearchTextClass(VELRETORViewer viewer, string strText, int iStart , int ctNr,
            FileStream fs_text, StreamReader sr_text)
        {
            fViewer = viewer;

            this.iSearchStart = iStart;
            
            selectLine = fViewer.GetLine();
            count = fViewer.Lines.Count;

            if (selectLine > count)
                selectLine = 0;

            searchText = strText;

            strFileName = fViewer.GetFileName();

            filelength = fViewer.GetFileLength();

            openNr = ctNr;

            fs_origin = fs_text;
            sr_origin = sr_text;
            searchnew = VELRETORViewer.SearchNew;

        }
        /// <summary>
        /// Computes the start offset, runs the forward or backward scan with wrap-around, and
        /// reports the column and line index of the hit through SearchReady.
        /// </summary>
        public void DoWork()
        {
            try
            {
                fRun = true;
                fRunFin = !fRun;

                #region check startline
                // A negative selection or an empty viewer ends the search without a SearchReady
                // callback.
                if (selectLine < 0 || count == 0)
                {
                    End();
                    return;
                }
                #endregion
                #region set searchText lower if bStrLower is false
                if (!bStrLower) searchText = searchText.ToLower();
                #endregion
                int indexText = -1;
                int iLengthLine = 0;
                string strLine1 = "";
                #region get starting search pos
                SearchPos = filePos;
                // In dnc mode the selected line's offset is filePos plus the lengths of the loaded
                // lines before it; a backward search from a known column also adds that column
                // plus 1. The sum is capped at the file length.
                if (Dncmode && selectLine >= 0)
                {
                    for (int i = 0; i < selectLine; i++)
                        SearchPos += fViewer.Lines[i].iCharNumber;

                    if (!bFront && iSearchStart > -1)
                        SearchPos += iSearchStart + 1;

                    if (SearchPos >= filelength)
                        SearchPos = (int)filelength;
                }
                // Where the wrap-around pass has to stop, so no line is searched twice.
                int iMyStart = SearchPos;
                #endregion

                if (bFront)
                {
                    #region from code above
                    // In dnc mode the loop bound is lifted and the end of the file ends the scan
                    // instead.
                    if (Dncmode) 
                        count = int.MaxValue;

                    int iBr = 1;

                    for (int i = selectLine; i < count; i++)
                    {
                        if (Dncmode)
                        {
                            #region read line of DNC-file
                            // Advances by the length of the line just searched; it is 0 on the
                            // first pass, so the first line read starts at SearchPos.
                            SearchPos += iLengthLine;

                            if (SearchPos >= filelength)
                                break;

                            strLine1 = ReadFromFile(SearchPos, 512);
                            #endregion
                        }
                        else
                        {
                            #region read line of file already done
                            strLine1 = fViewer.Lines[i].strLine;
                            // Lines of large files were stored without text, so they are read
                            // again from the file by index.
                            if (strLine1 == null) strLine1 = ReadFromFile(i, fViewer.Lines[i].iCharNumber);
                            #endregion
                        }

                        if (strLine1 == null) strLine1 = "";

                        iLengthLine = strLine1.Length;

                        if (iSearchStart > strLine1.Length)
                            iSearchStart = strLine1.Length - 1;

                        // The search starts one column after the previous hit so the same match is
                        // not found again; a first search from a set column includes that column.
                        // With no column set, -1 + 1 searches from column 0.
                        iBr = 1;
                        if (bFirst && iSearchStart != -1) iBr = 0;

                        #region exit with CancellationPending
                        if (fBreak)
                        {
                            End();
                            return;
                        }

                        #endregion

                        // String.IndexOf throws when the start index is past the string's length,
                        // so such a start counts as no match.
                        if(iSearchStart + iBr <= iLengthLine)
                        {
                            if (bStrLower)
                                indexText = strLine1.IndexOf(searchText, iSearchStart + iBr);
                            else
                                indexText = strLine1.ToLower().IndexOf(searchText, iSearchStart + iBr);
                        }
                        else 
                            indexText = -1;

                        if (indexText != -1)
                        {
                            selectLine = i;
                            iSearchStart = indexText;

                            // Offset of the matched line's start, given back to the viewer in
                            // filePos.
                            filePos = SearchPos;

                            break;
                        }
                        else
                        {
                            // Later lines are searched from their first column.
                            iSearchStart = -1;
                        }
                    }

                    #region search from the beginning
                    // Wrap-around: searches from the first line up to the selected line.
                    if (indexText == -1)
                    {
                        SearchPos = 0;
                        iLengthLine = 0;
                        for (int i = 0; i < selectLine; i++)
                        {
                            // In dnc mode i-- undoes the loop's i++, so only reaching iMyStart
                            // ends this loop.
                            if (Dncmode) i--;

                            iBr = 1;
                            if (bFirst && iSearchStart != -1) iBr = 0;

                            #region exit with CancellationPending
                            if (fBreak)
                            {
                                End();
                                return;
                            }

                            #endregion
                            if (Dncmode)
                            {
                                #region read line of DNC-file
                                SearchPos += iLengthLine;

                                if (SearchPos >= iMyStart)
                                    break;

                                strLine1 = ReadFromFile(SearchPos, 512);
                                #endregion
                            }
                            else
                            {
                                #region read line of file already done
                                strLine1 = fViewer.Lines[i].strLine;

                                if (strLine1 == null)
                                    strLine1 = ReadFromFile(i, fViewer.Lines[i].iCharNumber);
                                #endregion
                            }

                            if (strLine1 == null) strLine1 = "";
                            
                            iLengthLine = strLine1.Length;

                            if (bStrLower)
                                indexText = strLine1.IndexOf(searchText, iSearchStart + iBr);
                            else
                                indexText = strLine1.ToLower().IndexOf(searchText, iSearchStart + iBr);

                            if (indexText != -1)
                            {
                                selectLine = i;
                                iSearchStart = indexText;

                                filePos = SearchPos;

                                break;
                            }
                            else
                            {
                                iSearchStart = -1;
                            }
                        }
                    }
                    #endregion
                    #endregion
                }
                else
                {
                    #region from first line to selectLine
                    // Backward search, from the selected line toward the first line.
                    for (int i = selectLine; i >= 0; i--)
                    {
                        #region exit with CancellationPending
                        if (fBreak)
                        {
                            End();
                            return;
                        }

                        #endregion

                        if (Dncmode)
                        {
                            #region read line of DNC-file
                            // In dnc mode i++ undoes the loop's i--, so only reaching offset 0
                            // ends this loop.
                            i++;

                            // Steps back by the length of the line just searched; ReadFromFile
                            // with a negative count returns the line that ends at SearchPos.
                            SearchPos -= iLengthLine;

                            if (SearchPos <= 0)
                                break;

                            strLine1 = ReadFromFile(SearchPos, -512);
                            #endregion
                        }
                        else
                        {
                            #region read line of file already done
                            strLine1 = fViewer.Lines[i].strLine;
                            if (strLine1 == null) strLine1 = ReadFromFile(i, fViewer.Lines[i].iCharNumber);
                            #endregion
                        }

                        if (strLine1 == null) strLine1 = "";

                        iLengthLine = strLine1.Length;

                        // -1 means search the whole line from its end.
                        if (iSearchStart == -1)
                        {
                            iSearchStart = strLine1.Length;
                        }
                        if (iSearchStart > strLine1.Length)
                            iSearchStart = strLine1.Length;

                        // Column 0 leaves nothing before it, so the line counts as no match and
                        // the next line is searched from its end.
                        if (iSearchStart != 0)
                        {

                            if (bStrLower)
                                indexText = strLine1.LastIndexOf(searchText, iSearchStart - 1);
                            else
                                indexText = strLine1.ToLower().LastIndexOf(searchText, iSearchStart - 1);
                            
                            

                            if (indexText != -1)
                            {
                                selectLine = i;
                                iSearchStart = indexText;

                                // SearchPos is the end of the matched line here, so subtracting
                                // its length gives its start offset.
                                filePos = SearchPos - iLengthLine;

                                break;
                            }
                            else
                            {
                                iSearchStart = -1;
                            }
                        }
                        else
                        {
                            iSearchStart = -1;
                        }
                    }
                    // Backward wrap-around: from the last line (or the end of the file in dnc
                    // mode) down to just after the selected line.
                    if (indexText == -1)
                    {
                        if (Dncmode)
                            count = int.MaxValue;

                        SearchPos = (int)filelength;
                        iLengthLine = 0;
                        for (int i = count - 1; i > selectLine; i--)
                        {
                            #region exit with CancellationPending
                            if (fBreak)
                            {
                                End();
                                return;
                            }

                            #endregion
                            if (Dncmode)
                            {
                                #region read line of DNC-file
                                SearchPos -= iLengthLine;

                                // Stops before reaching the offset where the search began.
                                if (SearchPos <= iMyStart)
                                    break;

                                strLine1 = ReadFromFile(SearchPos, -512);
                                #endregion
                            }
                            else
                            {
                                #region read line of file already done
                                strLine1 = fViewer.Lines[i].strLine;
                                if (strLine1 == null) strLine1 = ReadFromFile(i, fViewer.Lines[i].iCharNumber);
                                #endregion
                            }

                            if (strLine1 == null) strLine1 = "";

                            iLengthLine = strLine1.Length;

                            if (iSearchStart == -1)
                            {
                                iSearchStart = strLine1.Length;
                            }
                            if (iSearchStart > strLine1.Length)
                                iSearchStart = strLine1.Length;

                            if (iSearchStart != 0)
                            {
                                if (bStrLower)
                                    indexText = strLine1.LastIndexOf(searchText, iSearchStart - 1);
                                else
                                    indexText = strLine1.ToLower().LastIndexOf(searchText, iSearchStart - 1);
                                if (indexText != -1)
                                {
                                    selectLine = i;
                                    iSearchStart = indexText;

                                    filePos = SearchPos - iLengthLine;

                                    break;
                                }
                                else
                                {
                                    iSearchStart = -1;
                                }
                            }
                            else
                            {
                                iSearchStart = -1;
                            }
                        }
                    }
                    #endregion
                }

                // Marked finished before the callback; indexText is -1 when no line matched, and a
                // cancelled search sends nothing.
                fRunFin = true;

                if(!fBreak)
                    fViewer.Invoke(fViewer.SearchReady, new object[] { indexText, selectLine });
                
                fRun = false;
            }
            catch (Exception exCatch)
            {
                // Errors other than a thread abort are sent to SetErrorMess with code 3.
                if (exCatch.GetType() != typeof(ThreadAbortException))
                {
                    string strEx = "ViewSearch: " + exCatch.Message;
                    if (exCatch.InnerException != null) strEx += " - " + exCatch.InnerException.Message;

                    fRunFin = true;

                    if (!fBreak)
                        fViewer.Invoke(fViewer.SetErrorMess,
                        new object[] { strEx, 0, 0, 3, openNr, openNrSub, strFileName });
                }
                
                fRun = false;
                fRunFin = !fRun;

            }

            // End runs after every completed or failed search; the early exits call it themselves.
            End();

        }

        /// <summary>
        /// if fileStream of fViewer, cannot cut it, Message: "..used from other..."
        /// </summary>
        void End()
        {
            // Clears the run flags and drops the references to the viewer and the caller's streams
            // without closing them.
            fRun = false; 
            fRunFin = !fRun; 
            
            fs_origin = null;
            sr_origin = null;

            fViewer = null;
        }
        /// <summary>
        /// reading one line of VELRETOR-file; CURRENTLY only used for the search
        /// </summary>
        string ReadFromFile(int rownr, int charcount)
        {
            #region set start and end of line
            long startPos = 0;
            bool bByPos = false;
            int baseCount = 0;

            if (Dncmode)
            {
                startPos = rownr;
                bByPos = charcount < 0;

                // Dnc reads always fill a 512-character block and cut the line out of it.
                charcount = 512;
            }
            else
            {
                // Sums the lengths of all earlier lines to get this line's start offset.
                for (int i = 0; i < rownr; i++)
                    startPos += fViewer.Lines[i].iCharNumber;
            }

            // Backward reads take the 512 characters ending at the offset, or everything from 0
            // when it is closer to the start: offset 300 gives start 0 and a count of 300.
            if (bByPos)
            {
                if (startPos - charcount > 0)
                    startPos -= charcount;
                else
                {
                    if (startPos >= 0)
                        charcount = (int)startPos;
                    startPos = 0;
                }
            }
            #endregion

            try
            {
                #region read chars for line
                // The buffer is reused while the block size stays the same, so its contents can be
                // parsed again on the next call.
                if (lastcount != charcount)
                {
                    lastcount = charcount;
                    buffer = new char[charcount];
                }

                int chr = 0 ;
                if (sr_origin != null)
                {
                    // When the wanted line begins (or ends) where the previous call stopped inside
                    // the current buffer, the file is not read again. Going backward that holds
                    // when offset - 512 equals lastread + lastreadchar.
                    if (lastread + lastreadchar != startPos)
                    {
                        sr_origin.DiscardBufferedData();
                        lastreadchar = 0;
                        
                        if(fs_origin != null)
                            fs_origin.Seek(startPos, SeekOrigin.Begin);
                        else
                            sr_origin.BaseStream.Position = startPos;
                        
                        chr = sr_origin.Read(buffer, 0, charcount);

                        // A short read near the end of file puts a '\0' after the data read.
                        if (chr < charcount)
                        {
                            buffer[chr] = '\0';
                        }
                        lastread = startPos;
                    }
                }
                else
                {
                    // Without the caller's reader, a separate read-only stream is opened, read
                    // once and closed.
                    FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read, 512);
                    StreamReader sr = new StreamReader(fs, Config.EncodingDefault);
                    
                    sr.BaseStream.Position = startPos;
                    sr.Read(buffer, 0, charcount);

                    sr.Close(); fs.Close();

                }
                #endregion
                #region check neue line
                if (Dncmode)
                {
                    int iStart = 0;
                    bool brk = true;

                    #region ++++++++++
                    // Backward parse: finds the last newline before the one that ends the wanted
                    // line; the line starts just after it. Example: block from offset 88, its
                    // final '\n' at index 511, previous '\n' at 500: baseCount 501, 11 characters
                    // (offsets 589 to 599), and lastreadchar -11.
                    if (bByPos)
                    {
                        iStart = buffer.Length - 1;
                        // A fresh block is scanned from its last character; a reused block
                        // (negative lastreadchar) is scanned from before the part already
                        // returned.
                        if(lastreadchar >= 0)
                        while (iStart >= 0)
                        {
                            if (buffer[iStart] == '\n' && iStart < buffer.Length - 1)
                            {
                                brk = false;

                                baseCount = iStart + 1;
                                charcount -= baseCount;

                                int olc = lastreadchar;
                                
                                if (searchnew)
                                    lastreadchar = -charcount;
                                else
                                    lastreadchar = 0;

                                if(olc < 0) 
                                    charcount += olc;
                                break;
                            }
                            iStart--;
                        }
                        else
                        {
                            // Continuing the example: lastreadchar -11 gives a scan start at 511 -
                            // 12 = 499, skipping the '\n' at 500. A previous '\n' at 480 then
                            // yields baseCount 481, a count of 512 - 481 - 11 = 20, and
                            // lastreadchar -31.
                            iStart += lastreadchar - 1;
                            while (iStart >= 0)
                            {
                                if (buffer[iStart] == '\n' && iStart < buffer.Length - 1)
                                {
                                    brk = false;

                                    baseCount = iStart + 1;
                                    charcount -= baseCount;

                                    int olc = lastreadchar;

                                    if (searchnew)
                                        lastreadchar = -charcount;
                                    else
                                        lastreadchar = 0;

                                    if (olc < 0)
                                        charcount += olc;
                                    break;
                                }
                                iStart--;
                            }
                        }

                        // No earlier newline in the block: the buffer is not reused for the next
                        // line.
                        if (brk && lastreadchar < 0)
                        {
                            lastreadchar = 0;
                        }
                    }
                    #endregion
                    #region +++++++++++++
                    else
                    {
                        if (lastreadchar > 0)
                        {
                            iStart = lastreadchar;

                            baseCount = lastreadchar;
                        }

                        while (iStart < buffer.Length)
                        {
                            if (buffer[iStart] == '\n')
                            {
                                brk = false;

                                charcount = iStart + 1;

                                int olc = lastreadchar;
                                if (searchnew)
                                    lastreadchar = charcount;
                                else
                                    lastreadchar = 0;

                                if(olc > 0)
                                    charcount -= olc;

                                break;
                            }
                            iStart++;
                        }

                        // A reused block with no further newline holds only part of the line, so
                        // the block is read again from that line's start.
                        if (brk && lastreadchar > 0)
                        {
                            int olc = lastreadchar;
                            lastreadchar = 0;
                            return ReadFromFile((int)(lastread + olc), 512);
                        }
                    }
                    #endregion
                }
                #endregion

                // Returns the cut-out line; the search callers turn a null result into an empty
                // string.
                return new string(buffer, baseCount, charcount);
            }
            catch { }

            return null;
        }

    }
    #endregion
    #endregion
}
