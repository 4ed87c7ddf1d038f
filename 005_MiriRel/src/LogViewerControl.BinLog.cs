/*
 * Reads binary log files from the configured folder into the viewer's line list, filters them by a
 * time range and by per-group switches, and passes records to the diagram readers. LogFromBinFile
 * indexes the "*.blog" files by the number in their names and walks them in the order the index
 * enumerates. For a file that starts before the range, it asks GetLogBinStartEndDate whether that
 * file still reaches the range start. It then decodes the fixed-layout records, formats them and
 * adds them to velretorViewer1, either appended or at the top depending on bDateOrder, while the
 * shared progress box reports progress and can cancel. CheckFiltering applies the same bitsBut
 * group switches to a text line by extracting an eight-character code from it.
 */
using static AlnoTo.Direct.Common.Messages;
using TelmeDor;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        /// <summary>
        /// Fills the viewer and always returns -1, so results come back through the ref flags.
        /// ioFound is set once any file is in scope, ioErrorfiles when a file cannot be opened or
        /// decoded, and ioQuit when the user cancels in the progress box. ioNeedProgress tells
        /// whether the current file is large enough for in-file progress. With all set, the time
        /// range is ignored and TickFrom moves to the first file's time; iGraphics is used only to
        /// measure line widths.
        /// </summary>
        private int LogFromBinFile(bool all, System.Drawing.Graphics iGraphics, ref bool ioNeedProgress, ref bool ioFound, ref bool ioQuit, ref bool ioErrorfiles)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(Config.PathBinLogs);
            int progressStep;
            if (directoryInfo.Exists)
            {
                FileInfo[] files = directoryInfo.GetFiles("*.blog");
                LogBinFilesByTime.Clear();
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        // The name without its five-character ".blog" extension must parse as a
                        // 64-bit number, later read as a Windows file time (100-nanosecond ticks
                        // since 1601 UTC); names that do not parse, or that Add rejects, are
                        // skipped silently by the empty catch.
                        long key = Convert.ToInt64(files[i].Name.Substring(0, files[i].Name.Length - 5));
                        LogBinFilesByTime.Add(key, files[i].FullName);
                    }
                    catch
                    {
                    }
                }
            }
            if (LogBinFilesByTime.Count > 0)
            {
                // The progress box is shown only when at least one file was indexed.
                TelmeDor.VELRETORProgressBarBox.Show(GetParentForm, MiriRel_Language.All_logs_read);
            }
            // The enumerator is a field advanced once per loop pass, which keeps the index j and
            // the current entry in step.
            EnumLogBinFilesByTime = LogBinFilesByTime.GetEnumerator();
            // File-level progress moves about every tenth of the file count: 37 files give 3.7,
            // rounded to 4. Five or fewer files give 0 (Convert.ToInt32 rounds 0.5 to even), which
            // is raised to 1.
            progressStep = Convert.ToInt32(LogBinFilesByTime.Count / 10.0);
            if (progressStep < 1)
            {
                progressStep = 1;
            }
            DateTime tickTo = TickTo;
            // The end is stretched to the last millisecond of its day only when the hour is not 23
            // and the minute is not 59: 14:30 becomes 23:59:59.999, while 23:10 or 08:59 stay
            // unchanged. This local tickTo bounds file selection; record reading below still stops
            // at the unstretched TickTo.
            if (tickTo.Hour != 23 && tickTo.Minute != 59)
            {
                tickTo = new DateTime(tickTo.Year, tickTo.Month, tickTo.Day, 23, 59, 59, 999);
            }
            string fileName = "";
            // Decides at the end whether the diagram's current state is added.
            bool todayInRange = DateTime.Now.Date >= TickFrom.Date && DateTime.Now.Date <= tickTo.Date;
            for (int j = 0; j < LogBinFilesByTime.Count; j++)
            {
                // Pumping messages between files keeps the window and the progress box responsive,
                // which is how a cancel click reaches SetValue.
                Application.DoEvents();
                if (EnumLogBinFilesByTime.MoveNext())
                {
                    // Reset for each file and set again below once the file's size is known.
                    ioNeedProgress = false;
                    DateTime fileTime = DateTime.FromFileTimeUtc(EnumLogBinFilesByTime.Current.Key);
                    if (j == 0 & all)
                    {
                        // Only the first file in all mode sets the range start, and the date label
                        // shows it.
                        TickFrom = fileTime;
                        LDateFrom.Text = TickFrom.ToString(Language.GetDateFormat);
                    }
                    // With a time range, the first file whose name time lies after the end stops
                    // the whole scan and fills the bar.
                    if (!all && fileTime > tickTo)
                    {
                        TelmeDor.VELRETORProgressBarBox.SetValue(100);
                        break;
                    }
                    fileName = EnumLogBinFilesByTime.Current.Value;
                    try
                    {
                        long endTicks = 0L;
                        int iStart = -1;
                        if (!all)
                        {
                            // Only with a time range: iStart becomes 0 when the file holds a
                            // record at or after TickFrom, either its first record or one found
                            // near its end; otherwise it stays -1.
                            GetLogBinStartEndDate(fileName, TickFrom.Ticks, ref endTicks, ref iStart);
                        }
                        // A file is read when everything is wanted, when its name time lies inside
                        // the range, or when it starts earlier but still reaches TickFrom.
                        if (all || (TickFrom <= fileTime && fileTime <= tickTo) || iStart >= 0)
                        {
                            // && binds tighter than ||: the event fires once while SetrefreshLine
                            // is false and the range ends today (or all is set), and again for
                            // every file where iStart is 0, whatever the flag says.
                            if (!SetrefreshLine && (TickTo.Date == DateTime.Now.Date | all) || iStart >= 0)
                            {
                                if (_eventSetcLine != null)
                                {
                                    _eventSetcLine(this, new EventArgs());
                                }
                                SetrefreshLine = true;
                            }
                            ioFound = true;
                            ioNeedProgress = false;
                            long progressChunk = 1L;
                            int progressCount = 0;
                            // FileShare.ReadWrite lets the file open while another handle still
                            // writes to it. Encoding.Unicode governs ReadString, so strings are
                            // read as length-prefixed UTF-16.
                            using (BinaryReader binaryReader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Unicode))
                            {
                                // Files over 150000 bytes get in-file progress. progressChunk
                                // splits the file into 50 steps, so a 1,000,000-byte file reports
                                // at most every 20,000 bytes.
                                ioNeedProgress = (binaryReader.BaseStream.Length > 150000L);
                                progressChunk = binaryReader.BaseStream.Length / 50L;
                                progressCount = 0;
                                int lineIndex = -1;
                                long recordPos = 0L;
                                try
                                {
                                    if (iStart > 0)
                                    {
                                        binaryReader.BaseStream.Seek(iStart, SeekOrigin.Begin);
                                    }
                                    AlnoTo.Direct.Common.Messages.tMessage tMessage = default(AlnoTo.Direct.Common.Messages.tMessage);
                                    // Each record starts with a nine-byte timestamp: the year as
                                    // UInt16, then month, day, hour, minute and second as single
                                    // bytes, then milliseconds as UInt16.
                                    while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
                                    {
                                        // The record's start offset is kept for the invalid-record
                                        // line.
                                        recordPos = binaryReader.BaseStream.Position;
                                        tMessage.Year = binaryReader.ReadUInt16();
                                        tMessage.Month = binaryReader.ReadByte();
                                        tMessage.Day = binaryReader.ReadByte();
                                        tMessage.Hour = binaryReader.ReadByte();
                                        tMessage.Min = binaryReader.ReadByte();
                                        tMessage.Sec = binaryReader.ReadByte();
                                        tMessage.Ms = binaryReader.ReadUInt16();
                                        DateTimeKind kind = DateTimeKind.Unspecified;
                                        // In VELRETOR300Mode the stored time is taken as UTC and
                                        // converted to local time below; otherwise it is used as
                                        // written.
                                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                        {
                                            kind = DateTimeKind.Utc;
                                        }
                                        // A timestamp out of range adds a visible line naming the
                                        // file and the record offset out of the stream length.
                                        // Values such as month 13 then make the DateTime
                                        // constructor below throw, so the inner catch sets
                                        // ioErrorfiles and reading of this file stops after the
                                        // marker. Hour 24 or minute 60 pass this check but still
                                        // throw there.
                                        if (tMessage.Year == 0 || tMessage.Month < 1 || tMessage.Month > 12 || tMessage.Day < 1 || tMessage.Day > 31 || tMessage.Hour > 24 || tMessage.Min < 0 || tMessage.Min > 60 || tMessage.Sec < 0 || tMessage.Sec > 60)
                                        {
                                            string shortName = "";
                                            try
                                            {
                                                // The file name only decorates the message; if it
                                                // cannot be obtained, it stays empty.
                                                shortName = new FileInfo(fileName)
                                                .Name + " ";
                                            }
                                            catch
                                            {
                                            }
                                            CurrentLine.strLine = string.Concat(new object[]
                                            {
                                                MiriRel_Language.InvalidLog,
                                                ": ",
                                                shortName,
                                                recordPos,
                                                "/",
                                                binaryReader.BaseStream.Length
                                            });
                                            // The line's pixel width in the viewer font goes to
                                            // SetHmax together with the slot the line will take: 0
                                            // when bDateOrder puts new lines on top, otherwise the
                                            // current end of the list.
                                            CurrentLine.iLineLength = Convert.ToInt32(iGraphics.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
                                            lineIndex = velretorViewer1.Lines.Count;
                                            if (bDateOrder)
                                            {
                                                lineIndex = 0;
                                            }
                                            velretorViewer1.SetHmax(CurrentLine.iLineLength, lineIndex);
                                            if (bDateOrder)
                                            {
                                                velretorViewer1.Lines.Insert(0, CurrentLine);
                                            }
                                            else
                                            {
                                                velretorViewer1.Lines.Add(CurrentLine);
                                            }
                                        }

                                        DateTime msgTime = new DateTime(tMessage.Year, tMessage.Month, tMessage.Day, tMessage.Hour, tMessage.Min, tMessage.Sec, tMessage.Ms, kind);
                                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                        {
                                            msgTime = msgTime.ToLocalTime();
                                        }
                                        // A record past the end hands the diagram reader a record
                                        // with fixed code fields (Ch 99, Gr 9, Nr 999, Ind 99)
                                        // stamped at TickTo, then stops this file before its type
                                        // byte is read; the file loop carries on with the next
                                        // file.
                                        if (msgTime.Ticks > TickTo.Ticks)
                                        {
                                            tMessage.Ch = 99;
                                            tMessage.Gr = 9;
                                            tMessage.Ind = 99;
                                            tMessage.Nr = 999;
                                            ReadBinDataForDiagram(tMessage, TickTo);
                                            break;
                                        }
                                        // The type byte fixes the payload layout. Records have no
                                        // length field, so these reads must match the writer
                                        // exactly, or every later record is misaligned.
                                        tMessage.T = (AlnoTo.Direct.Common.Messages.tMsgT)binaryReader.ReadByte();
                                        if (tMessage.T == AlnoTo.Direct.Common.Messages.tMsgT.WlgStart)
                                        {
                                            // Start and end markers carry a four-byte value that
                                            // is read and discarded.
                                            binaryReader.ReadInt32();
                                        }
                                        else if (tMessage.T == AlnoTo.Direct.Common.Messages.tMsgT.WlgEnd)
                                        {
                                            binaryReader.ReadUInt32();
                                        }
                                        else
                                        {
                                            tMessage.Prior = binaryReader.ReadByte();
                                            // The 32-bit code packs its parts as decimal digits:
                                            // 12345678 gives Ch 12, Gr 3, Nr 456 and Ind 78. The
                                            // group is a single digit and indexes bitsBut
                                            // directly.
                                            int code = binaryReader.ReadInt32();
                                            tMessage.Ch = code / 1000000;
                                            tMessage.Gr = code / 100000 % 10;
                                            tMessage.Nr = code / 100 % 1000;
                                            tMessage.Ind = code % 100;
                                            tMessage.P = binaryReader.ReadInt32();
                                            tMessage.Pd = binaryReader.ReadDouble();
                                            // A nonzero flag byte announces a length-prefixed
                                            // string. The second optional string is read only to
                                            // skip it.
                                            if (binaryReader.ReadByte() != 0)
                                            {
                                                tMessage.Ps = binaryReader.ReadString();
                                            }
                                            else
                                            {
                                                tMessage.Ps = "";
                                            }
                                            if (binaryReader.ReadByte() != 0)
                                            {
                                                binaryReader.ReadString();
                                            }
                                        }
                                        // Records before TickFrom are decoded only to advance the
                                        // stream.
                                        if (TickFrom <= msgTime)
                                        {
                                            // Clearing CurrentLine keeps the previous line's
                                            // fields out of this one.
                                            CurrentLine = default(ViewerStruct);
                                            bool addLine = false;
                                            // The diagram reader gets every record at or after
                                            // TickFrom, including records whose group is switched
                                            // off and therefore not listed.
                                            ReadBinDataForDiagram(tMessage, msgTime);
                                            if (tMessage.T == AlnoTo.Direct.Common.Messages.tMsgT.WlgStart)
                                            {
                                                CurrentLine.strLine = msgTime.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " -----------------LOG START----------------";
                                                addLine = true;
                                            }
                                            else if (tMessage.T == AlnoTo.Direct.Common.Messages.tMsgT.WlgEnd)
                                            {
                                                CurrentLine = default(ViewerStruct);
                                                CurrentLine.strLine = msgTime.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ------------------LOG END-----------------";
                                                addLine = true;
                                            }
                                            else if (bitsBut[tMessage.Gr])
                                            {
                                                CurrentLine = default(ViewerStruct);
                                                int priority = 0;
                                                // MessageToString returns the text together with a
                                                // priority, which replaces the stored priority only
                                                // when the record carries 0.
                                                string messageText = CMessages.MessageToString(tMessage, ref priority);
                                                if (tMessage.Prior == 0)
                                                {
                                                    tMessage.Prior = (byte)priority;
                                                }
                                                string typeTag = "";
                                                if (AlnoTo.Direct.Common.Messages.tMsgT.SetAlr == tMessage.T)
                                                {
                                                    typeTag = "A";
                                                }
                                                else if (tMessage.T == AlnoTo.Direct.Common.Messages.tMsgT.SetWlg)
                                                {
                                                    typeTag = "W";
                                                }
                                                // The code is reassembled from its parts and
                                                // left-padded to eight digits, so 12345678
                                                // round-trips and 3000512 shows as 03000512. The
                                                // line holds time, priority, code, a tag ("A" for
                                                // SetAlr, "W" for SetWlg, empty otherwise) and the
                                                // text.
                                                CurrentLine.strLine = msgTime.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " " + tMessage.Prior.ToString() + " " + (tMessage.Ch * 1000000 + tMessage.Gr * 100000 + tMessage.Nr * 100 + tMessage.Ind).ToString().PadLeft(8, '0') + " " + typeTag + ": " + messageText;
                                                addLine = true;
                                            }
                                            if (addLine)
                                            {
                                                CurrentLine.iLineLength = Convert.ToInt32(iGraphics.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
                                                lineIndex = velretorViewer1.Lines.Count;
                                                if (bDateOrder)
                                                {
                                                    lineIndex = 0;
                                                }
                                                velretorViewer1.SetHmax(CurrentLine.iLineLength, lineIndex);
                                                if (bDateOrder)
                                                {
                                                    velretorViewer1.Lines.Insert(0, CurrentLine);
                                                }
                                                else
                                                {
                                                    velretorViewer1.Lines.Add(CurrentLine);
                                                }
                                                // In-file progress moves once the position passes
                                                // the next chunk boundary, at most one step per
                                                // added line. The position maps into 10–90 percent:
                                                // 600,000 of 1,000,000 bytes gives 10 + 48 = 58.
                                                if (ioNeedProgress && (long)progressCount * progressChunk < binaryReader.BaseStream.Position)
                                                {
                                                    progressCount++;
                                                    int percent = 10 + (int)(80L * binaryReader.BaseStream.Position / binaryReader.BaseStream.Length);
                                                    // A true result means the user cancelled: an aborted
                                                    // line is added at the same end as the others and
                                                    // this file stops, and ioQuit then ends the file
                                                    // loop.
                                                    if (TelmeDor.VELRETORProgressBarBox.SetValue(percent))
                                                    {
                                                        ioQuit = true;
                                                        CurrentLine = default(ViewerStruct);
                                                        CurrentLine.strLine = CommonText.TextAborted;
                                                        CurrentLine.iLineLength = Convert.ToInt32(iGraphics.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
                                                        if (bDateOrder)
                                                        {
                                                            velretorViewer1.Lines.Insert(0, CurrentLine);
                                                        }
                                                        else
                                                        {
                                                            velretorViewer1.Lines.Add(CurrentLine);
                                                        }
                                                        break;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                                catch
                                {
                                    // Any read or decode failure, including a truncated last
                                    // record, ends this file but keeps the lines already added.
                                    ioErrorfiles = true;
                                }
                            }
                            if (ioQuit)
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // A file that cannot be opened or examined is only flagged, and the scan
                        // moves on.
                        ioErrorfiles = true;
                    }
                    // The file-level bar updates on the last file, after a large file, on the
                    // first two files and on every progressStep-th file: with 37 files and a step
                    // of 4, that is files 1, 2, 4, 8, 12 and so on. Skipped files count too, so 10
                    // of 37 gives 27 percent.
                    if (j + 1 == LogBinFilesByTime.Count || ioNeedProgress || j < 2 || (j + 1) % progressStep == 0)
                    {
                        int percent = 100 * (j + 1) / LogBinFilesByTime.Count;
                        // Cancelling here adds the aborted line at the configured end and leaves
                        // the file loop from either branch.
                        if (TelmeDor.VELRETORProgressBarBox.SetValue(percent))
                        {
                            ioQuit = true;
                            CurrentLine = default(ViewerStruct);
                            CurrentLine.strLine = CommonText.TextAborted;
                            CurrentLine.iLineLength = Convert.ToInt32(iGraphics.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
                            if (bDateOrder)
                            {
                                velretorViewer1.Lines.Insert(0, CurrentLine);
                                break;
                            }
                            velretorViewer1.Lines.Add(CurrentLine);
                            break;
                        }
                    }
                }
            }
            // The diagram's current state is added only when today lies inside the range.
            if (todayInRange)
            {
                SetActStateBinForDiagram(iGraphics);
            }
            // errorDayNr and strErrDay are class fields; a positive count formats both into the
            // SettingDate message.
            if (errorDayNr > 0)
            {
                TelmeDor.VELRETORMessageBox.Show(GetParentRect(), string.Format(MiriRel_Language.SettingDate, errorDayNr, strErrDay));
            }
            // The return value carries nothing; callers read the ref flags.
            return -1;
        }

        /// <summary>
        /// Decides whether a file whose name time lies before the range still reaches iStartTicks.
        /// oStartPtr ends as 0 when the first record, or a timestamp-like byte pattern in the last
        /// 1024 bytes, is at or after the start; otherwise it is -1. oEndTicks holds the last
        /// timestamp decoded. Returns false only when the file cannot be opened, because decode
        /// failures inside are swallowed and still return true.
        /// </summary>
        private bool GetLogBinStartEndDate(string iFileName, long iStartTicks, ref long oEndTicks, ref int oStartPtr)
        {
            bool result;
            try
            {
                oStartPtr = -1;
                using (BinaryReader binaryReader = new BinaryReader(new FileStream(iFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Unicode))
                {
                    try
                    {
                        AlnoTo.Direct.Common.Messages.tMessage tMessage = default(AlnoTo.Direct.Common.Messages.tMessage);
                        tMessage.Year = binaryReader.ReadUInt16();
                        tMessage.Month = binaryReader.ReadByte();
                        tMessage.Day = binaryReader.ReadByte();
                        tMessage.Hour = binaryReader.ReadByte();
                        tMessage.Min = binaryReader.ReadByte();
                        tMessage.Sec = binaryReader.ReadByte();
                        tMessage.Ms = binaryReader.ReadUInt16();
                        DateTimeKind kind = DateTimeKind.Unspecified;
                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                        {
                            kind = DateTimeKind.Utc;
                        }
                        // Converted the same way as in LogFromBinFile, so the ticks compare on the
                        // same local scale.
                        DateTime dateTime = new DateTime(tMessage.Year, tMessage.Month, tMessage.Day, tMessage.Hour, tMessage.Min, tMessage.Sec, tMessage.Ms, kind);
                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                        {
                            dateTime = dateTime.ToLocalTime();
                        }
                        oEndTicks = dateTime.Ticks;
                        // If the very first record already reaches the start, the whole file
                        // counts.
                        if (iStartTicks <= oEndTicks)
                        {
                            oStartPtr = 0;
                            bool result2 = true;
                            return result2;
                        }
                        // Only the tail is searched: a 5000-byte file jumps from offset 9 to 3976,
                        // and a file with 1024 bytes or less after its first timestamp is scanned
                        // from there.
                        if (binaryReader.BaseStream.Length - binaryReader.BaseStream.Position > 1024L)
                        {
                            binaryReader.BaseStream.Seek(binaryReader.BaseStream.Length - 1024L, SeekOrigin.Begin);
                        }
                        // Records vary in length, so the tail is searched for any bytes that
                        // decode as a plausible timestamp: year 1991–2099, then month, day, hour,
                        // minute, second and milliseconds each in range. A failed check continues
                        // from the current position, so the scan moves by one or two bytes and can
                        // match inside payload data. The end-of-stream tests before each read
                        // break out instead of throwing.
                        while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length - 2L)
                        {
                            tMessage.Year = binaryReader.ReadUInt16();
                            if (1990 < tMessage.Year && tMessage.Year < 2100)
                            {
                                if (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length)
                                {
                                    break;
                                }
                                tMessage.Month = binaryReader.ReadByte();
                                if (tMessage.Month >= 1 && tMessage.Month <= 12)
                                {
                                    if (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length)
                                    {
                                        break;
                                    }
                                    tMessage.Day = binaryReader.ReadByte();
                                    if (tMessage.Day >= 1 && tMessage.Day <= 31)
                                    {
                                        if (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length)
                                        {
                                            break;
                                        }
                                        tMessage.Hour = binaryReader.ReadByte();
                                        if (tMessage.Hour >= 0 && tMessage.Hour <= 23)
                                        {
                                            if (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length)
                                            {
                                                break;
                                            }
                                            tMessage.Min = binaryReader.ReadByte();
                                            if (tMessage.Min >= 0 && tMessage.Min <= 59)
                                            {
                                                if (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length)
                                                {
                                                    break;
                                                }
                                                tMessage.Sec = binaryReader.ReadByte();
                                                if (tMessage.Sec >= 0 && tMessage.Sec <= 59)
                                                {
                                                    if (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length)
                                                    {
                                                        break;
                                                    }
                                                    tMessage.Ms = binaryReader.ReadUInt16();
                                                    if (tMessage.Ms < 1000)
                                                    {
                                                        kind = DateTimeKind.Unspecified;
                                                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                        {
                                                            kind = DateTimeKind.Utc;
                                                        }
                                                        // A day beyond the month's length passes the checks
                                                        // but makes this constructor throw. The catch below
                                                        // then ends the scan with oStartPtr still -1.
                                                        dateTime = new DateTime(tMessage.Year, tMessage.Month, tMessage.Day, tMessage.Hour, tMessage.Min, tMessage.Sec, tMessage.Ms, kind);
                                                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                        {
                                                            dateTime = dateTime.ToLocalTime();
                                                        }
                                                        oEndTicks = dateTime.Ticks;
                                                        // The first plausible timestamp that reaches the
                                                        // start wins. A pointer of 0 makes the caller read
                                                        // the file from its beginning, not from this offset.
                                                        if (iStartTicks <= oEndTicks)
                                                        {
                                                            oStartPtr = 0;
                                                            bool result2 = true;
                                                            return result2;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Reached when no qualifying timestamp was found or decoding failed; oStartPtr is
                // then -1.
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns whether a text log line passes the bitsBut group switches, and hands its code
        /// and the whole line to ReadDataForDiagram. Lines whose first ':' is not at index 10–19,
        /// or that are too short to yield a code, pass unfiltered.
        /// </summary>
        private bool CheckFiltering(string mess)
        {
            int pos = mess.IndexOf(":");
            bool result;
            if (pos > 9 && pos < 20)
            {
                // The window starts six characters after the colon and holds at most 20
                // characters, or whatever remains. When nothing remains, mess stays the whole
                // line.
                int length = 20;
                if (mess.Length < pos + 6 + 20)
                {
                    length = mess.Length - pos - 6;
                }
                // The field keeps the untouched line for ReadDataForDiagram; its value outlives
                // the call.
                texttimeVal = mess;
                if (length > 0)
                {
                    mess = mess.Substring(pos + 6, length);
                }
                pos = mess.IndexOf(".");
                // A '.' within the first five characters is cut away, together with everything up
                // to the next space.
                if (pos != -1 && pos < 5)
                {
                    mess = mess.Substring(pos, mess.Length - pos);
                    while (mess.Length > 0 && mess[0] != ' ')
                    {
                        mess = mess.Substring(1, mess.Length - 1);
                    }
                }
                pos = mess.IndexOf("M");
                // Everything up to and including an 'M' within the first ten characters is then
                // dropped, and at most two leading spaces are removed.
                if (pos != -1 && pos < 10)
                {
                    mess = mess.Substring(pos + 1, mess.Length - pos - 1);
                }
                if (mess.Length > 0 && mess[0] == ' ')
                {
                    mess = mess.Substring(1, mess.Length - 1);
                }
                if (mess.Length > 0 && mess[0] == ' ')
                {
                    mess = mess.Substring(1, mess.Length - 1);
                }
                // At least ten characters must remain. Characters 2 to 9 form the eight-character
                // code, whose third character is the group digit.
                if (mess.Length >= 10)
                {
                    mess = mess.Substring(2, 8);
                }
                else
                {
                    result = true;
                    return result;
                }
                if (mess.Length == 8)
                {
                    ReadDataForDiagram(mess, texttimeVal);
                    if (mess[2] != '-')
                    {
                        // Subtracting 48, the character code of '0', turns the digit into its
                        // value: '3' becomes 3 and selects bitsBut[3]. A '-' in that position
                        // means no group, and the line passes.
                        int group = Convert.ToInt32(mess[2]) - 48;
                        result = (bitsBut[group] ? true : false);
                    }
                    else
                    {
                        result = true;
                    }
                    return result;
                }
            }
            result = true;
            return result;
        }
    }
}
