/*
 * Moves log text between the viewer control, text files and the binary current log, and keeps the
 * time diagram in step with it. FileExport writes a header and every viewer line to a UTF-16 file.
 * FileImport checks a file's first line, loads the file through ReadLogFile and sets the date
 * range from it. GetStateFromTo, GetStateAll and GetStateCurrentBin choose a range and then fill
 * the viewer, either from the dated *.log files through LogFromFile or from the binary current
 * log. The loaders clear the diagram with SetDateViewClear first and end with SetDateViewFinish.
 * All of them share one insertion rule: with bDateOrder a line goes to index 0, otherwise it is
 * appended, and SetHmax gets that index before the insert.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;

using TelmeDor;
using AlnoTo;
using Common = AlnoTo.Direct.Common;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        /// <summary>
        /// Writes the viewer contents to nameFile and replaces any existing file. The first line is
        /// a header made of 'CH' plus the real channel count, the log caption, the
        /// TickFrom-&gt;TickTo range as yyyy.MM.dd, and the state of the ten soft-key buttons. Each
        /// following line is one viewer line. Errors from any step, including the diagram save, end
        /// in a message box built by Config.GetMemoryException instead of propagating.
        /// </summary>
        public void FileExport(string nameFile)
        {
            try
            {

                // True when the target already exists. It decides the protection check below and
                // is passed to the file-modified event after writing.
                bool bAccessCreate = new FileInfo(nameFile).Exists;
                // Overwriting an existing file is refused when the access protection flag for
                // Create is set. A file name that does not exist yet passes this check whatever
                // the flag is.
                if (bAccessCreate && AlnoTo.Common.State.NCAccessProtect[(int)VELRETORFileAccess.Create])
                {
                    VELRETORMessageBox.Show(GetParentRect(), AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                    return;
                }

                // append=false truncates an existing file. Encoding.Unicode writes UTF-16 with a
                // byte order mark, and FileImport's reader detects that mark because it is opened
                // with BOM detection on.
                using (StreamWriter sw = new StreamWriter(nameFile, false, Encoding.Unicode, 512))
                {
                    string messageBuf = "(";
                    string comSpace = "CH" + Config.NumberOfRealChannels.ToString() + " ";

                    // num_block is the highest index, not a count. The loop runs ii = 0..9, so ten
                    // button states are written, and the '; ' separator is left out only after ii
                    // 9. With captions K0..K9 the result looks like '(K0:1; K1:0; ...; K9:1)'.
                    const uint num_block = 9;
                    for (int ii = 0; ii <= num_block; ii++)
                    {
                        switch (ii)
                        {
                            case 0: messageBuf += SoftKey0.Text + ":"; break;
                            case 1: messageBuf += SoftKey1.Text + ":"; break;
                            case 2: messageBuf += SoftKey2.Text + ":"; break;
                            case 3: messageBuf += SoftKey3.Text + ":"; break;
                            case 4: messageBuf += SoftKey4.Text + ":"; break;
                            case 5: messageBuf += SoftKey5.Text + ":"; break;
                            case 6: messageBuf += SoftKey6.Text + ":"; break;
                            case 7: messageBuf += SoftKey7.Text + ":"; break;
                            case 8: messageBuf += SoftKey8.Text + ":"; break;
                            case 9: messageBuf += SoftKey9.Text + ":"; break;
                        }
                        // bitsBut holds the on/off state per soft key, and GetStateCurrentBin uses
                        // the same array as its per-message-group filter.
                        if (bitsBut[ii])
                        {
                            messageBuf += "1";
                        }
                        else
                        {
                            messageBuf += "0";

                        }
                        if (ii != num_block) messageBuf += "; ";
                    }
                    messageBuf += ")";
                    // Months and days are padded to two digits so the range reads yyyy.MM.dd.
                    // FileImport does not parse this range back; it takes its dates from the log
                    // lines themselves.
                    sw.WriteLine(comSpace + MiriRel_Language.Text_Log + " " +
                        TickFrom.Year.ToString() + "." +
                        TickFrom.Month.ToString().PadLeft(2, '0') + "." +
                        TickFrom.Day.ToString().PadLeft(2, '0') + "->" +

                        TickTo.Year.ToString() + "." +
                        TickTo.Month.ToString().PadLeft(2, '0') + "." +
                        TickTo.Day.ToString().PadLeft(2, '0') + " " + messageBuf
                        );

                    string str = "";
                    VELRETORProgressBarBox.Show((VELRETORFormBase)GetParentForm, MiriRel_Language.Text_Log + " " + MiriRel_Language.ErrExp);
                    for (int i = 0; i < velretorViewer1.Lines.Count; i++)
                    {
                        if (VELRETORProgressBarBox.SetValue(100 * (i + 1) / velretorViewer1.Lines.Count))
                        {
                            sw.WriteLine(CommonText.TextAborted);
                            break;
                        }

                        str = velretorViewer1.Lines[i].strLine;
                        // Embedded CR and LF become spaces, so each viewer entry stays one line in
                        // the file, matching the line-per-entry reading in ReadLogFile.
                        str = str.Replace('\n', ' ');
                        str = str.Replace('\r', ' ');
                        sw.WriteLine(str);
                    }
                    sw.Close();

                    // Fired after Close, so the file is complete when the event is raised.
                    VELRETOREventClass.EventFileModifiedFire(nameFile, bAccessCreate);
                    if (!PCVersion)
                    {
                        // Left out on the PC build. Otherwise the export is reported through
                        // CMessages.SetMsgFromCSharp with the file name appended.
                        CMessages.SetMsgFromCSharp(0, 9, 13 /*NCTmessage code*/, 0, 0, 0, 0, " -> '" + nameFile + "'");
                    }
                }
                // Runs after the writer has been disposed, and only while the diagram is shown. It
                // is given the same file name.
                if (timeLogDiagram != null && timeLogDiagram.Visible)
                {
                    timeLogDiagram.SaveData(nameFile);
                }

            }
            catch (Exception e)
            {
                string str_memException = Config.GetMemoryException(e);
                VELRETORMessageBox.Show(GetParentRect(), str_memException);
            }

            return;
        }

        /// <summary>
        /// Loads a text log after checking its first line, which may take one of two forms. One is
        /// a header that contains 'PLC:' with 'MEAS:' somewhere after it; the other is a line that
        /// begins with a yyyy.MM.dd date. On success the viewer and the diagram are cleared and
        /// refilled by ReadLogFile. TickFrom and TickTo are then set to the span between the begin
        /// date and the date of the last viewer line, swapped if needed so that From is not after
        /// To.
        /// </summary>
        public void FileImport(string nameFile)
        {
            bool bDialogShow = false;
            try
            {
                string str = "";
                bool bAllLoaded = false;
                bool bNeedProgress = false;
                // Only the first line is read here; ReadLogFile opens the file again later. BOM
                // detection lets UTF-16 exports be read even though Config.EncodingDefault is
                // given.
                using (StreamReader streamReader = new StreamReader(nameFile, Config.EncodingDefault, true, 512))
                {
                    str = streamReader.ReadLine();
                }
                // From here on, an exception that reaches the outer catch shows no message box.
                bDialogShow = true;
                // These are the defaults when the first line gives no date. For the header form,
                // Dbeg stays at the current TickFrom.
                DateTime Dbeg = TickFrom;
                DateTime Dend = TickTo;

                int headerIndexCh = -1;
                bool bHeader = false;
                int indexCh = str.IndexOf("PLC:");
                if (indexCh != -1)
                {
                    // 'MEAS:' is searched from one character past the 'PLC:' position, so it must
                    // come after it.
                    indexCh = str.IndexOf("MEAS:", indexCh + 1);
                    if (indexCh != -1)
                    {
                        bHeader = true;
                    }
                    try
                    {
                        // CH12345
                        if (bHeader && indexCh > 3)
                        {
                            // The channel number is one or two characters after a leading 'CH'.
                            // 'CH12 ...' gives 12, while 'CH3 ...' gives 3 because index 3 is a
                            // space. indexCh > 3 guarantees that indices 2 and 3 exist. A
                            // non-digit at index 2 makes Convert throw, the empty catch swallows
                            // it, and headerIndexCh stays -1.
                            string Cnum = "";
                            if (str.Substring(0, 2) == "CH")
                            {
                                Cnum = str[2].ToString();
                                if (str[3] >= '0' && str[3] <= '9')
                                {
                                    Cnum += str[3].ToString();
                                }
                            }
                            if (Cnum.Length > 0)
                            {
                                headerIndexCh = Convert.ToInt32(Cnum);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Fallback form: the first '.' must be at index 4 and the next at index 7, as in
                // yyyy.MM.dd. The first ten characters are then split on '.' and become Dbeg. Text
                // such as 'abcd.ef.gh' passes the position checks but fails in Convert, and the
                // catch turns that into an invalid header.
                if (!bHeader)
                {
                    indexCh = str.IndexOf(".");
                    if (indexCh == 4)
                    {
                        indexCh = str.IndexOf(".", indexCh + 1);
                        if (indexCh == 7)
                        {
                            // A length above 9 makes Substring(0, 10) valid.
                            if (str.Length > 9)
                            {
                                try
                                {
                                    string[] strtime = str.Substring(0, 10).Split('.');
                                    Dbeg = new DateTime(Convert.ToInt32(strtime[0]), Convert.ToInt32(strtime[1]), Convert.ToInt32(strtime[2]));
                                    bHeader = true;

                                }
                                catch
                                {
                                    bHeader = false;
                                }
                            }
                            else
                            {
                                bHeader = false;
                            }
                        }
                        else
                        {
                            bHeader = false;
                        }
                    }
                    else
                    {
                        bHeader = false;
                    }
                }

                // Both forms failed, so nothing has been cleared and the viewer keeps its previous
                // content.
                if (!bHeader)
                {
                    VELRETORMessageBox.Show(GetParentRect(), CommonText.TextInvalidFile);
                    return;
                }

                // On the PC build the diagram's channel limit is first reset to -1, then set from
                // the header channel when one was parsed.
                if (PCVersion)
                {
                    timeLogDiagram.SetChannelNrMax(-1);
                    if (headerIndexCh > -1)
                    {
                        timeLogDiagram.SetChannelNrMax(headerIndexCh);
                    }
                }


                 // The diagram and the viewer are emptied before reading, so the file's lines
                 // replace the current view.
                 SetDateViewClear();
                 velretorViewer1.Lines.Clear();

                 VELRETORProgressBarBox.Show(GetParentRect(), MiriRel_Language.All_logs_read);
                 // ReadLogFile measures each line with this Graphics. The using disposes it before
                 // the progress box is set to 100.
                 using (Graphics g = velretorViewer1.CreateGraphics())
                 {
                     bAllLoaded = ReadLogFile(nameFile, g, false, ref bNeedProgress);
                 }
                 VELRETORProgressBarBox.SetValue(100);

                 if (bHeader)
                 {
                     try
                     {
                         if (velretorViewer1 != null && velretorViewer1.Lines.Count > 0)
                         {
                             // With bDateOrder the lines were inserted at index 0, so the last
                             // list entry is the file's first line; otherwise it is the file's
                             // last line. Its first ten characters are parsed as yyyy.MM.dd. A
                             // shorter or non-date line throws, the empty catch swallows it, and
                             // Dend stays at the previous TickTo.
                             string lastLine = velretorViewer1.Lines[velretorViewer1.Lines.Count - 1].strLine;
                             if (lastLine.Length > 0)
                             {
                                 string[] strtime = lastLine.Substring(0, 10).Split('.');
                                 Dend = new DateTime(Convert.ToInt32(strtime[0]), Convert.ToInt32(strtime[1]), Convert.ToInt32(strtime[2]));
                             }
                         }
                     }
                     catch
                     {
                     }

                     // errorDayNr and strErrDay are reset by ReadLogFile and reported here when
                     // they are nonzero after loading.
                     if (errorDayNr > 0)
                     {
                         VELRETORMessageBox.Show(GetParentRect(), string.Format(MiriRel_Language.SettingDate, errorDayNr, strErrDay));
                     }

                     // The swap keeps TickFrom from being after TickTo, for example when the begin
                     // date is later than the last line's date.
                     if (Dbeg > Dend)
                     {
                         TickFrom = Dend;
                         TickTo = Dbeg;
                     }
                     else
                     {
                         TickFrom = Dbeg;
                         TickTo = Dend;
                     }

                     LDateFrom.Text = TickFrom.ToString(TelmeDor.Language.GetDateFormat);
                     LDateTo.Text = TickTo.ToString(TelmeDor.Language.GetDateFormat);

                     // Инициализировать .viewer
                     velretorViewer1.Visible = true;
                     // The scroll bar is set only after the lines exist, so it covers the loaded
                     // count.
                     velretorViewer1.SetScrollBar();
                     SetDateViewFinish();
                 }
            }
            catch (Exception e)
            {
                string mes_memException = e.Message;
                if (!bDialogShow)
                {
                    VELRETORMessageBox.Show(GetParentRect(), mes_memException);
                }
            }
        }

        /// <summary>
        /// Adds each line of FullName that passes CheckFiltering to the viewer. Each line's pixel
        /// width is measured with g so SetHmax can be told the width and the insertion index.
        /// bNeedProgress reports whether the file is over 150000 bytes. The return value is true
        /// only when an aborted marker line was added. ReadDataForDiagram(null, null) is called
        /// once, after the file is closed.
        /// </summary>
        private bool ReadLogFile(string FullName, Graphics g, bool bpart, ref bool bNeedProgress)
        {
            bool bWork = false;
            // Reset before any line is read, as LogFromFile also does.
            blogNCside = false;

            bitStartSave.IntNumber = 0;
            using (StreamReader sr = new StreamReader(FullName, Config.EncodingDefault, true, 512))
            {
                bNeedProgress = sr.BaseStream.Length > 150000;
                // lenProg is one fiftieth of the file length, so the position check below fires
                // about every 2% of the file, and jProg counts those steps. For example, a
                // 200000-byte file gives lenProg 4000, with checks once the position passes 0,
                // 4000, 8000 and so on.
                long lenProg = sr.BaseStream.Length / 50;
                int jProg = 0;
                bool bAbort = false;
                errorDayNr = 0;
                strErrDay = "";
                int indexInsert = -1;
                while (sr.EndOfStream == false)
                {
                    CurrentLine = new ViewerStruct();
                    CurrentLine.strLine = sr.ReadLine();

                    // Lines that are filtered out are neither measured nor stored, but reading
                    // them still moves the stream position used for progress.
                    if (CheckFiltering(CurrentLine.strLine))
                    {
                        CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);

                        indexInsert = velretorViewer1.Lines.Count;
                        // bDateOrder reverses the file order: each line goes to index 0, so the
                        // file's last line ends up first, and SetHmax receives 0. Otherwise the
                        // line is appended at index Count.
                        if (bDateOrder)
                        {
                            indexInsert = 0;
                        }
                        velretorViewer1.SetHmax(CurrentLine.iLineLength, indexInsert);

                        if (bDateOrder)
                        {
                            velretorViewer1.Lines.Insert(0, CurrentLine);
                        }
                        else
                        {
                            velretorViewer1.Lines.Add(CurrentLine);
                        }
                    }

                    // When a step is crossed and bAbort is set, an aborted marker line is stored,
                    // bWork becomes true and reading stops.
                    if (bNeedProgress)
                    {
                        if (sr.BaseStream.Position > (lenProg * jProg))
                        {
                            jProg++;
                            if (bAbort)
                            {
                                bWork = true;
                                CurrentLine = new ViewerStruct();
                                CurrentLine.strLine = CommonText.TextAborted;
                                CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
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

                sr.Close();
            }
            // Called after the reader is closed, once per file read.
            ReadDataForDiagram(null, null);

            return bWork;
        }

        /// <summary>
        /// Loads the dated text logs for the current TickFrom..TickTo range, as mode 1.
        /// SetViewBasicControl(false) runs first. If From is after To, nothing is loaded and the
        /// controls are not switched back on here.
        /// </summary>
        public void GetStateFromTo()
        {

            iLastMode = 1;
            SetViewBasicControl(false);
            LDateTo.Text = TickTo.ToString(TelmeDor.Language.GetDateFormat);

            if (TickFrom <= TickTo)
            {
                LogFromFile(false);
            }
        }

        /// <summary>
        /// Fills the viewer from the binary current log file, as mode 3, for the span from program
        /// start to now. Each record is decoded into a tMessage and passed to
        /// ReadBinDataForDiagram. It then becomes one or more text lines if it is a log start or
        /// end marker, or if its group is enabled in bitsBut. Afterwards the current mode state of
        /// each used channel is added as extra lines, and the view is finished.
        /// </summary>
        public void GetStateCurrentBin()
        {
            iLastMode = 3;

            // дата старта и текущая дата
            DateTime dtat = VELRETORSoftKeyForm.StartRunningTime;
            // If the program started on an earlier day, the range begins at the exact start time;
            // if it started today, it begins at midnight of today.
            if (dtat.Date != DateTime.Now.Date)
            {
                TickFrom = dtat;
            }
            else
            {
                TickFrom = new DateTime(dtat.Year, dtat.Month, dtat.Day, 0, 0, 0, 0);
            }

            TickTo = DateTime.Now;

            LDateFrom.Text = TickFrom.ToString(TelmeDor.Language.GetDateFormat);
            LDateTo.Text = TickTo.ToString(TelmeDor.Language.GetDateFormat);

            SetDateViewClear();

            velretorViewer1.ClearAllItems(false);
            velretorViewer1.SetHmax(-1, -1);

            // Created here and disposed after both try blocks, so the measuring in this method and
            // in SetActStateBinForDiagram uses one Graphics.
            Graphics g = velretorViewer1.CreateGraphics();

            string strFile = "";
            errorDayNr = 0;
            strErrDay = "";

            // The file name is filled by reference. If the file cannot be opened, the outer catch
            // skips both the reading and SetActStateBinForDiagram. That leaves an empty viewer,
            // which leads to the No_Logs message below.
            Common.Messages.GetCurrentLogFile(ref strFile);

            try
            {
                // FileShare.ReadWrite allows reading while another handle keeps the file open for
                // writing. The Unicode encoding applies to the length-prefixed strings read by
                // ReadString.
                using (BinaryReader br = new BinaryReader(new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Unicode))
                {
                    // The inner catch ends reading at the first record that cannot be read, such
                    // as the stream ending inside a record. Lines added before it are kept, and
                    // SetActStateBinForDiagram still runs.
                    try
                    {
                        Common.Messages.tMessage msg = new Common.Messages.tMessage();
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            // Record layout: a UInt16 year, single bytes for month, day, hour,
                            // minute and second, a UInt16 millisecond value, then one type byte.
                            // An impossible date makes the DateTime constructor throw, which ends
                            // reading through the inner catch.
                            msg.Year = br.ReadUInt16();
                            msg.Month = br.ReadByte();
                            msg.Day = br.ReadByte();
                            msg.Hour = br.ReadByte();
                            msg.Min = br.ReadByte();
                            msg.Sec = br.ReadByte();
                            msg.Ms = br.ReadUInt16();

                            DateTimeKind kind = DateTimeKind.Unspecified;
                            // In VELRETOR300Mode the stored time is taken as UTC and converted to
                            // local time; otherwise it is used as stored.
                            if (AlnoTo.Direct.Config.VELRETOR300Mode)
                            {
                                kind = DateTimeKind.Utc;
                            }
                            DateTime DTime = new DateTime(msg.Year, msg.Month,
                                msg.Day, msg.Hour, msg.Min, msg.Sec, msg.Ms, kind);
                            if (AlnoTo.Direct.Config.VELRETOR300Mode)
                            {
                                DTime = DTime.ToLocalTime();
                            }

                            msg.T = (Common.Messages.tMsgT)br.ReadByte();

                            // Start and end markers carry one 4-byte value, which is read only to
                            // advance the stream.
                            if (msg.T == Common.Messages.tMsgT.WlgStart)
                            {
                                int num = br.ReadInt32();
                            }
                            else if (msg.T == Common.Messages.tMsgT.WlgEnd)
                            {
                                uint old = br.ReadUInt32();
                            }
                            else
                            {
                                // Other records hold a priority byte, a packed message number, an
                                // Int32 P, a double Pd, and then two optional strings, each
                                // preceded by a presence byte. The second string is read only to
                                // keep the stream aligned.
                                msg.Prior = br.ReadByte();

                                int numMsg = br.ReadInt32();
                                // The packed number splits into decimal fields: 12345678 gives Ch
                                // 12, Gr 3, Nr 456 and Ind 78. The line text below rebuilds the
                                // same number from these fields.
                                msg.Ch = numMsg / 1000000; msg.Gr = numMsg / 100000 % 10;
                                msg.Nr = numMsg / 100 % 1000; msg.Ind = numMsg % 100;

                                msg.P = br.ReadInt32();
                                msg.Pd = br.ReadDouble();
                                if (br.ReadByte() != 0)
                                {
                                    msg.Ps = br.ReadString();
                                }
                                else
                                {
                                    msg.Ps = "";
                                }
                                if (br.ReadByte() != 0)
                                {
                                    string str_file = br.ReadString();
                                }
                            }

                            CurrentLine = new ViewerStruct();
                            bool bAddLine = false;
                            // Every decoded record reaches the diagram, including records whose
                            // group is filtered out of the text view.
                            ReadBinDataForDiagram(msg, DTime);

                            if (msg.T == Common.Messages.tMsgT.WlgStart)
                            {
                                CurrentLine = new ViewerStruct();
                                string strTimeInfo = DTime.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ";
                                CurrentLine.strLine = strTimeInfo + "-----------------LOG START----------------";
                                bAddLine = true;
                            }
                            else if (msg.T == Common.Messages.tMsgT.WlgEnd)
                            {
                                CurrentLine = new ViewerStruct();
                                string strTimeInfo = DTime.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ";
                                CurrentLine.strLine = strTimeInfo + "------------------LOG END-----------------";
                                bAddLine = true;
                            }
                            else if (bitsBut[msg.Gr])
                            {
                                CurrentLine = new ViewerStruct();
                                // Only groups enabled in bitsBut produce text. For a non-negative
                                // packed number Gr is one decimal digit, 0..9, which matches the
                                // ten button states.
                                int priorActive = 0;
                                string mStr = CMessages.MessageToString(msg, ref priorActive);

                                // A stored priority of 0 is replaced by the priority that
                                // MessageToString reports.
                                if (msg.Prior == 0)
                                {
                                    msg.Prior = (byte)priorActive;
                                }
                                // 'A' marks SetAlr and 'W' marks SetWlg. Other types get no
                                // letter, so the line shows ' : ' after the number.
                                string strA = "";
                                if (Common.Messages.tMsgT.SetAlr == msg.T)
                                {
                                    strA = "A";
                                }
                                else if (msg.T == Common.Messages.tMsgT.SetWlg)
                                {
                                    strA = "W";
                                }

                                string strTime = DTime.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ";
                                // Line layout: the time with four fractional digits, the priority,
                                // the packed number padded to eight digits, the type letter, then
                                // the text. For example, priority 2 with number 1030405 gives '2
                                // 01030405 A: ...'.
                                CurrentLine.strLine = strTime + msg.Prior.ToString() + " " +
                                    (msg.Ch * 1000000 + msg.Gr * 100000 + msg.Nr * 100 + msg.Ind).ToString().PadLeft(8, '0') + " " +
                                    strA + ": " + mStr;
                                bAddLine = true;
                            }

                            if (bAddLine)
                            {
                                int indexInsert = -1;

                                // обработка строк с сдвигом
                                string[] strArray = CurrentLine.strLine.Split('\n');
                                // Splitting happens only when the text has a non-empty second
                                // part. Each part except the last is stored as its own line,
                                // ignoring one trailing empty part, and the remaining part goes
                                // through the common code below. For example, 'a\nb\n' splits into
                                // 'a', 'b' and '': 'a' is stored in the loop and 'b' below. 'a\n'
                                // is not split and is stored whole, newline included.
                                if (strArray.Length > 1 && strArray[1].Length > 0)
                                {
                                    int trailingEmpty = 0;
                                    if (strArray[strArray.Length - 1].Length == 0)
                                    {
                                        trailingEmpty = 1;
                                    }
                                    int i = 0;
                                    for (; i < strArray.Length - 1 - trailingEmpty; i++)
                                    {
                                        CurrentLine.strLine = strArray[i];
                                        CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);

                                        indexInsert = velretorViewer1.Lines.Count;
                                        if (bDateOrder)
                                        {
                                            indexInsert = 0;
                                        }
                                        velretorViewer1.SetHmax(CurrentLine.iLineLength, indexInsert);

                                        if (bDateOrder)
                                        {
                                            velretorViewer1.Lines.Insert(0, CurrentLine);
                                        }
                                        else
                                        {
                                            velretorViewer1.Lines.Add(CurrentLine);
                                        }
                                    }
                                    CurrentLine.strLine = strArray[i];
                                }

                                // Each line follows the same order: measure it, tell SetHmax the
                                // target index, then insert it.
                                indexInsert = velretorViewer1.Lines.Count;
                                if (bDateOrder)
                                {
                                    indexInsert = 0;
                                }

                                CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);

                                velretorViewer1.SetHmax(CurrentLine.iLineLength, indexInsert);

                                if (bDateOrder)
                                {
                                    velretorViewer1.Lines.Insert(0, CurrentLine);
                                }
                                else
                                {
                                    velretorViewer1.Lines.Add(CurrentLine);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Runs after the inner catch, so the channel state lines are added even when the
                // file ended in the middle of a record.
                SetActStateBinForDiagram(g);
            }
            catch
            {
            }
            g.Dispose();

            // When lines exist, the current line is clamped to the last index so the viewer does
            // not point past the end of the new list.
            if (velretorViewer1.Lines.Count > 0)
            {
                SetViewBasicControl(true);
                velretorViewer1.SetScrollBar();
                if (velretorViewer1.GetLine() > velretorViewer1.Lines.Count - 1)
                {
                    velretorViewer1.SetLine(velretorViewer1.Lines.Count - 1, true, -1L, -1, 0);
                }
            }
            else
            {
                velretorViewer1.SetScrollBar();
                VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.No_Logs);
            }
            SetDateViewFinish();

            return;
        }

        /// <summary>
        /// Adds one line per used channel listing its current mode flags, stamped with the current
        /// time. It then sends ReadBinDataForDiagram a final tMessage with Ch 99, Gr 9, Nr 999 and
        /// Ind 99 plus the current time. The lines follow GetStateCurrentBin's layout: nGroup 9
        /// sits in the priority slot, and the number is the 1-based channel padded to two digits
        /// followed by '990101', so channel index 0 gives '01990101'. The letter is always 'W'.
        /// </summary>
        private void SetActStateBinForDiagram(Graphics g)
        {
            int indexInsert = -1;
            for (int ich = 0; ich < Config.NumberOfChannels; ich++)
            {
                if (AlnoTo.Parameters.Params.ArrayChannelsUsed[ich])
                {
                    const int nGroup = 9;
                    CurrentLine = new ViewerStruct();
                    string strMsg = "";
                    string strA = "W";

                    // Each flag equal to 1 adds its token with a trailing space, and SBLOCK also
                    // shows the channel's active single block. A used channel with no flag set
                    // still gets a line, with nothing after 'W: '.
                    if (AlnoTo.Channel.State.ChMemState[ich].Jog == 1) { strMsg += "JOG "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].Incr == 1) { strMsg += "INCR "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].Hndl == 1) { strMsg += "HNDL "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].Ref == 1) { strMsg += "REF "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].Edit == 1) { strMsg += "EDIT "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].Aut == 1) { strMsg += "AUTM "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].Mdi == 1) { strMsg += "MDI "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].Sbex == 1) { strMsg += "SBLOCK(" + AlnoTo.Channel.Programs.ActiveSingleBlock[ich] + ") "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].TEST == 1) { strMsg += "TEST "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].MLOCK == 1) { strMsg += "M.LOCK "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].FLOCK == 1) { strMsg += "F.LOCK "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].DRYRUN == 1) { strMsg += "DRY RUN "; }
                    if (AlnoTo.Channel.State.ChMemState[ich].INTD == 1) { strMsg += "INTD "; }

                    string strTime = DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ";

                    CurrentLine.strLine = strTime + nGroup.ToString() + " " +
                        (ich + 1).ToString().PadLeft(2, '0') + "990101 " + strA + ": " + strMsg;

                    CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);

                    indexInsert = velretorViewer1.Lines.Count;
                    if (bDateOrder)
                    {
                        indexInsert = 0;
                    }
                    velretorViewer1.SetHmax(CurrentLine.iLineLength, indexInsert);

                    if (bDateOrder)
                    {
                        velretorViewer1.Lines.Insert(0, CurrentLine);
                    }
                    else
                    {
                        velretorViewer1.Lines.Add(CurrentLine);
                    }
                }
            }
            // Sent after all channel lines have been added, with the current time.
            Common.Messages.tMessage msgAct = new Common.Messages.tMessage();
            msgAct.Ch = 99; msgAct.Gr = 9; msgAct.Nr = 999; msgAct.Ind = 99;
            ReadBinDataForDiagram(msgAct, DateTime.Now);
        }

        /// <summary>
        /// Switches the diagram's scroll bar options on once a load is done.
        /// </summary>
        private void SetDateViewFinish()
        {
            timeLogDiagram.ScrollBarOptions(true);
        }

        /// <summary>
        /// Empties the diagram before a load: its tool state, its item list, every entry of
        /// lastState, and every time marker. The time markers are set to default(DateTime), which
        /// is DateTime.MinValue. The cast throws InvalidCastException if Items is not a
        /// List&lt;TimeLogItem&gt; at run time.
        /// </summary>
        private void SetDateViewClear()
        {
            timeLogDiagram.ToolClear();
            ((List<TimeLogDiagram.TimeLogItem>)timeLogDiagram.Items).Clear();
            for (int nn = 0; nn < this.lastState.Length; nn++)
            {
                lastState[nn] = TimeLogDiagram.TimeLogState.None;
            }
            timeValLast = new DateTime();
            timeActstart = this.timeValLast;
            timeActfirst = this.timeValLast;
            for (int i = 0; i < this.timeAct.Length; i++)
            {
                this.timeAct[i] = this.timeValLast;
            }
        }

        /// <summary>
        /// Adds one line that arrives while the view is open, if CheckFiltering accepts it. It uses
        /// the same insertion rule as the loaders and then updates the scroll bar. A rejected line
        /// creates no Graphics.
        /// </summary>
        public void SetNewCurrentLine(string NewLine)
        {
            if (CheckFiltering(NewLine))
            {
                Graphics g = velretorViewer1.CreateGraphics();
                CurrentLine = new ViewerStruct();
                CurrentLine.strLine = NewLine;
                CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);

                int indexInsert = velretorViewer1.Lines.Count;
                if (bDateOrder)
                {
                    indexInsert = 0;
                }
                velretorViewer1.SetHmax(CurrentLine.iLineLength, indexInsert);

                if (bDateOrder)
                {
                    velretorViewer1.Lines.Insert(0, CurrentLine);
                }
                else
                {
                    velretorViewer1.Lines.Add(CurrentLine);
                }
                velretorViewer1.SetScrollBar();
                g.Dispose();
            }
        }

        /// <summary>
        /// Loads every dated log file regardless of range, as mode 2. bAllRead blocks a second
        /// entry while LogFromFile is running, because LogFromFile calls Application.DoEvents and
        /// can process another call to this method. TickFrom starts at DateTime(0), and LogFromFile
        /// replaces it with the first file's time.
        /// </summary>
        public void GetStateAll()
        {
            if (!bAllRead)
            {
                iLastMode = 2;

                bAllRead = true;
                TickFrom = new DateTime(0);
                TickTo = DateTime.Now;

                LDateFrom.Text = TickFrom.ToString(TelmeDor.Language.GetDateFormat);
                LDateTo.Text = TickTo.ToString(TelmeDor.Language.GetDateFormat);

                // Repaints so the new range labels appear before the load starts.
                Refresh();
                LogFromFile(true);

                bAllRead = false;
            }
        }

        /// <summary>
        /// Collects the *.log files of Config.PathLogs, keyed by the tick count in their names. It
        /// reads the binary log through LogFromBinFile, then reads each text file in range into the
        /// viewer, line by line. With all = true every file is read and TickFrom becomes the first
        /// file's time. Otherwise files from TickFrom to the end of TickTo's day are read, and the
        /// loop stops at the first later file, which relies on LogFilesByTime enumerating keys in
        /// ascending order. Cancel, error and not-found states are gathered in flags and reported
        /// after the loop.
        /// </summary>
        private void LogFromFile(bool all)
        {

            DirectoryInfo dirInfo = new DirectoryInfo(Config.PathLogs);
            if (dirInfo.Exists)
            {
                FileInfo[] FilesLogs = dirInfo.GetFiles("*.log");
                LogFilesByTime.Clear();
                for (int i = 0; i < FilesLogs.Length; i++)
                {
                    try
                    {
                        // The name without its last four characters ('.log') must parse as Int64
                        // ticks. A name that does not parse, or a failing Add, ends in the empty
                        // catch and that file is skipped.
                        Int64 ticks = Convert.ToInt64(FilesLogs[i].Name.Substring(0, FilesLogs[i].Name.Length - 4));
                        LogFilesByTime.Add(ticks, FilesLogs[i].FullName);
                    }
                    catch
                    {
                    }
                }
            }

            SetDateViewClear();

            velretorViewer1.ClearAllItems(false);
            velretorViewer1.SetHmax(-1, -1);

            bool bFind = false;
            bool bCancel = false;
            bool bError = false;
            blogNCside = false;
            bitStartSave.IntNumber = 0;
            errorDayNr = 0;
            strErrDay = "";


            // The enumerator is advanced once per loop index instead of through foreach, so the
            // index i can drive progress and the first-file check.
            EnumLogFilesByTime = LogFilesByTime.GetEnumerator();

            // jmod spaces the per-file progress updates to about every tenth file. 45 files give
            // Convert.ToInt32(4.5) = 4, because it rounds half to even; 3 files give 0, which is
            // raised to 1.
            int jmod = Convert.ToInt32((double)LogFilesByTime.Count / 10);
            if (jmod < 1)
            {
                jmod = 1;
            }
            DateTime dtEnd = TickTo;
            // Unless TickTo's hour is 23 or its minute is 59, the end is moved to 23:59:59.999 of
            // that day, so files from later in the TickTo day are included.
            if (dtEnd.Hour != 23 && dtEnd.Minute != 59)
            {
                dtEnd = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, 23, 59, 59, 999);
            }
            string str = "";
            Graphics g = velretorViewer1.CreateGraphics();
            bool bNeedProgress = false;

            // The binary log is read first, with the same Graphics and flags passed by reference,
            // so bFind, bCancel or bError may already be set before the text files.
            LogFromBinFile(all, g, ref bNeedProgress, ref bFind, ref bCancel, ref bError);

            if (LogFilesByTime.Count > 0)
            {
                VELRETORProgressBarBox.Show((VELRETORFormBase)GetParentForm, MiriRel_Language.All_logs_read);
            }
            for (int i = 0; i < LogFilesByTime.Count; i++)
            {
                // DoEvents lets the progress box's cancel and repaints be processed between files.
                Application.DoEvents();

                if (EnumLogFilesByTime.MoveNext())
                {
                    bNeedProgress = false;

                    DateTime dt = new DateTime(EnumLogFilesByTime.Current.Key);
                    // In a full read, the first file's time becomes the displayed start of the
                    // range.
                    if (i == 0 & all)
                    {
                        TickFrom = dt;
                        LDateFrom.Text = TickFrom.ToString(TelmeDor.Language.GetDateFormat);
                    }
                    // In a range read, the first file after dtEnd ends the loop; the bar is set to
                    // 100 first.
                    if (!all && dt > dtEnd)
                    {
                        VELRETORProgressBarBox.SetValue(100);
                        break;
                    }

                    str = EnumLogFilesByTime.Current.Value;
                    try
                    {
                        if (all || (TickFrom <= dt && dt <= dtEnd))
                        {
                            // The line-refresh event is raised only while SetrefreshLine is false,
                            // and only when the range reaches today or all files are read.
                            // SetrefreshLine is then set, and this method does not reset it.
                            if (!this.SetrefreshLine)
                            {
                                if (TickTo.Date == DateTime.Now.Date || all)
                                {
                                    if (_eventSetcLine != null) _eventSetcLine(this, new EventArgs());
                                    SetrefreshLine = true;
                                }
                            }


                            bFind = true;
                            Int64 lenProg = 0;
                            int jProg = 0;

                            // As in ReadLogFile, inner progress is active for files over 150000
                            // bytes, with checks about every 2% of the file.
                            StreamReader sr = new StreamReader(str, Config.EncodingDefault, true, 512);

                            bNeedProgress = sr.BaseStream.Length > 150000;
                            lenProg = sr.BaseStream.Length / 50;
                            jProg = 0;
                            int indexInsert = -1;
                            while (sr.EndOfStream == false)
                            {
                                CurrentLine = new ViewerStruct();
                                CurrentLine.strLine = sr.ReadLine();

                                if (CheckFiltering(CurrentLine.strLine))
                                {
                                    CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
                                    indexInsert = velretorViewer1.Lines.Count;
                                    if (bDateOrder)
                                    {
                                        indexInsert = 0;
                                    }
                                    velretorViewer1.SetHmax(CurrentLine.iLineLength, indexInsert);

                                    if (bDateOrder)
                                    {
                                        velretorViewer1.Lines.Insert(0, CurrentLine);
                                    }
                                    else
                                    {
                                        velretorViewer1.Lines.Add(CurrentLine);
                                    }

                                    if (bNeedProgress)
                                    {
                                        if (sr.BaseStream.Position > (lenProg * jProg))
                                        {
                                            jProg++;
                                            // Within a large file the bar moves from 10 to 90;
                                            // halfway through gives 10 + 80*0.5 = 50. A true
                                            // return is handled as a cancel: an aborted line is
                                            // stored and this file's read stops. bCancel then
                                            // breaks the file loop after Close.
                                            if (VELRETORProgressBarBox.SetValue(10 + (int)(80 * sr.BaseStream.Position / sr.BaseStream.Length)))
                                            {
                                                bCancel = true;
                                                CurrentLine = new ViewerStruct();
                                                CurrentLine.strLine = CommonText.TextAborted;
                                                CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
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
                            sr.Close();
                            if (bCancel)
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // A failure in one file sets bError, and the loop goes on to the next
                        // file.
                        bError = true;

                    }

                    // Per-file progress runs on the last file, after a large file, for the first
                    // two files, and on every jmod-th file. With 45 files and jmod 4 it runs after
                    // files 1, 2, 4, 8, ..., 44 and 45, and a true return cancels as above.
                    if ((i + 1) == LogFilesByTime.Count || bNeedProgress || i < 2 || (((i + 1) % jmod) == 0))
                    {
                        if (VELRETORProgressBarBox.SetValue(100 * (i + 1) / LogFilesByTime.Count))
                        {
                            bCancel = true;
                            CurrentLine = new ViewerStruct();
                            CurrentLine.strLine = CommonText.TextAborted;
                            CurrentLine.iLineLength = Convert.ToInt32(g.MeasureString(CurrentLine.strLine, velretorViewer1.Font).Width);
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
            if (g != null)
            {
                g.Dispose();
            }
            SetDateViewFinish();

            // The messages follow in order: aborted, file errors, then either No_Logs or switching
            // the controls on. More than one of them can appear after a single load.
            if (bCancel)
            {
                VELRETORMessageBox.Show(GetParentRect(), CommonText.TextAborted);
            }
            if (bError)
            {
                VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.ErrorinFiles);
            }
            if (!bFind)
            {
                if (velretorViewer1.Visible)
                {
                    velretorViewer1.SetScrollBar();
                }
                VELRETORMessageBox.Show(GetParentRect(), MiriRel_Language.No_Logs);
            }
            else
            {
                SetViewBasicControl(true);
                velretorViewer1.SetScrollBar();
            }
            // Focus goes back to the control after any message boxes have closed.
            SetFocus();
        }
    }
}
