/*
 * Keeps the Windows-side copy of controller messages and turns them into text and into log
 * exports. RefreshMessagesFromRt pulls the current messages from the real-time side through
 * Direct.Common.Messages and rebuilds the shared static lists. It then raises EventNewMessage with
 * the first message's eight-digit number and opens or closes per-channel modal boxes for group 6
 * messages, tracked in MsgboxInd and ArrShowMessageClass. MessageToString maps a message to text
 * from the PLC .mes table loaded by LoadPLCErrorFile, from resource tables chosen by the group
 * digit, or from the message's own string, then fills up to three brace placeholders. The binary
 * log reader and the two export methods write date-filtered log lines to a text file and then
 * append the in-memory LogList, and SetMsgFromCSharp posts messages from this side, which the
 * loaders and exporters use to report their own outcome.
 */
using System;
using System.Collections.Generic;
using TelmeDor;
using AlnoTo.Direct;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using MiriRel.AllMessages;
using Direct = AlnoTo.Direct;
using tMessage = AlnoTo.Direct.Common.Messages.tMessage;
using tMsgT = AlnoTo.Direct.Common.Messages.tMsgT;


namespace MiriRel
{
    /// <summary>
    /// All state is static and shared by every caller, and nothing here takes a lock;
    /// RefreshMessagesFromRt clears and refills the lists in place, so their contents change
    /// between calls.
    /// </summary>
    public static class CMessages
    {
        #region members
        /// <summary>
        /// The string argument is an eight-digit message number built as Ch*1000000 + Gr*100000 +
        /// Nr*100 + Ind and left-padded with zeros, or '00000000' when no message is active.
        /// </summary>
        public delegate void EventNewMessageDelegate(string ErrorNumber, System.EventArgs e);
        /// <summary>
        /// Backing delegate for EventNewMessage; the event accessors add and remove handlers here,
        /// and EventNewMessageFire invokes it.
        /// </summary>
        public static EventNewMessageDelegate _rNewMessage;
        //------------------------------------------------
        public static event EventNewMessageDelegate EventNewMessage
        {

            add
            {
                _rNewMessage += value;
            }
            remove
            {
                _rNewMessage -= value;
            }
        }
        //------------------------------------------------
        private static void EventNewMessageFire(string ErrorNumber)
        {
            // With no subscribers the delegate is null, so this check makes firing a no-op instead
            // of a NullReferenceException.
            if (_rNewMessage != null)
            {
                _rNewMessage(ErrorNumber, new System.EventArgs());
            }
        }

        //поддержка открытия окон модальных сообщений 
        private static int[] MsgboxInd = new int[AlnoTo.Direct.Config.NumberOfChannels + 1];
        /// <summary>
        /// One slot per channel index 0..NumberOfChannels, hence the +1. MsgboxInd holds the Nr of
        /// the modal box open on that channel, or -1 when there is none, and this array holds the
        /// object that shows the box; RefreshMessagesFromRt sets both and ClearMsgboxInd resets
        /// them.
        /// </summary>
        private static ShowMessageClass[] ArrShowMessageClass = new ShowMessageClass[AlnoTo.Direct.Config.NumberOfChannels + 1];

        public static List<string> errorList = new List<string>();
        /// <summary>
        /// Text kept in memory; ExportLogBinToFile and ExportLogToFile write all of it, in list
        /// order, after the log files.
        /// </summary>
        public static List<string> LogList = new List<string>();
        /// <summary>
        /// текстовые сообщения из mes-файла ПЛК, ключ - номер сообщения
        /// </summary>
        public static SortedList<string, string> FileTextListByNumber = new SortedList<string, string>();
        /// <summary>
        /// Список аккумулирующий все сообщения, сортированный по номеру. Ключ - номер сообщения.
        /// </summary>
        public static SortedList<string, tMessage> MessageListByNumber = new SortedList<string, tMessage>();
        /// <summary>
        /// сoртированный по времени список сообщений.
        /// </summary>
        public static SortedList<string, tMessage> MessageListByTime = new SortedList<string, tMessage>();

        /// <summary>
        /// Filled by RefreshMessagesFromRt in the order the real-time indices are read, from
        /// iNumbOfMessages-1 down to 0, so element 0 comes from the highest index; that element
        /// drives the event, the acknowledgement and the modal box.
        /// </summary>
        public static List<tMessage> MessageListByNegTime = new List<tMessage>();

        /// <summary>
        /// Cursor over MessageListByTime, set by GetEnumMessageListByTimeInit and advanced by
        /// GetEnumMessageListByTime; it is null until the first init.
        /// </summary>
        private static System.Collections.Generic.IEnumerator
            <System.Collections.Generic.KeyValuePair<string, AlnoTo.Direct.Common.Messages.tMessage>>
            EnumMessageListByTime;

        public static List<tMessage> MessageList = new List<tMessage>();

        public static FGlobalErrorWindow FError = null;
        public static LogViewerControl flog = null;
        //=================================  
        public static string LogFileFullName = "";
        #endregion
        #region static methods
        /// <summary>
        /// Int arrays start at 0, but the rest of the class reads -1 as no modal box on the channel
        /// and any value above -1 as an open one, so every slot is set to -1 before first use.
        /// </summary>
        static CMessages()//конструктор статичесского класса
        {
            for (int i = 0; i < MsgboxInd.Length; i++)
            {
                MsgboxInd[i] = -1;
            }
        }
        //-----------------------------------------------------------------
        #endregion
        #region SW-side
        public static bool ClearMsgboxInd(int ind)
        {
            // An index outside 0..NumberOfChannels returns false and changes nothing; a valid one
            // frees the channel's slot and drops its box object, so a later group 6 message can
            // open a new box there.
            bool ret = false;

            if (ind >= 0 && ind < CMessages.MsgboxInd.Length)
            {
                ret = true;
            }
            if (ret)
            {
                CMessages.MsgboxInd[ind] = -1;
                ArrShowMessageClass[ind] = null;
            }
            return ret;
        }
        //---------------------------------------------------------------
        private static void LoadPLCMesFile(string FileName)
        {
            // Decodes with TelmeDor.Config.EncodingDefault, but the third argument (true) lets a
            // byte order mark in the file choose the encoding instead.
            System.IO.StreamReader file = new System.IO.StreamReader(FileName, TelmeDor.Config.EncodingDefault, true, 512);

            // The whole table is replaced, so a second load does not mix texts from two files.
            CMessages.FileTextListByNumber.Clear();

            while (!file.EndOfStream)
            {
                string tmpStr = file.ReadLine();

                // Each line is read as '<number> <text>'. The key is the text before the first
                // space, padded to four digits, and the value is the whole line with the number
                // included; for example '12 Door open' is stored under '0012'. A line with no
                // space is skipped. SortedList.Add throws on a repeated key, which ends the load
                // and passes the exception up to LoadPLCErrorFile.
                for (int i = 0; i < tmpStr.Length; i++)
                {
                    if (tmpStr[i] == ' ')
                    {
                        string sKey = tmpStr.Substring(0, i);
                        sKey = sKey.PadLeft(4, '0');
                        //добавление символьного текста в таблицу
                        CMessages.FileTextListByNumber.Add(sKey, tmpStr);
                        break;
                    }
                }
            }

            // Posts group 9, number 22 with the quoted file name once the whole file has been
            // read.
            CMessages.SetMsgFromCSharp(0, 9, 22, 0, 0, 0, 0, "'" + FileName + "'");
            file.Close();

        }
        //---------------------------------------------------------------
        public static void LoadPLCErrorFile()
        {
            // The first candidate is the PLC path plus the culture string and '.mes', e.g.
            // '<path>.en-US.mes' when the culture's string is 'en-US'; the plain '<path>.mes' is
            // the fallback.
            string Ext = Language.Culture.ToString();
            string sPlcFullName = AlnoTo.Direct.Config.PlcNameWithPath;
            // An empty PlcNameWithPath skips both files and only posts the not-found message, with
            // no file name.
            if (sPlcFullName != "")
            {
                string fName = "";
                // bl stays true while the language-specific file is the one in use; the catch
                // below reads it to decide whether the plain file still gets a try.
                bool bl = true;

                try
                {
                    fName = sPlcFullName + "." + Ext + ".mes";
                    FileInfo cFInfo = new FileInfo(fName);
                    if (cFInfo.Exists)
                    {
                        LoadPLCMesFile(fName);
                    }
                    else
                    {
                        // Cleared before the fallback is tried, so a failure while loading the
                        // plain file is reported rather than retried.
                        bl = false;
                        fName = sPlcFullName + ".mes";
                        cFInfo = new FileInfo(fName);
                        if (cFInfo.Exists)
                        {
                            LoadPLCMesFile(fName);
                        }
                        else
                        {
                            // Only the language-specific name appears in the message, although
                            // both names were checked.
                            CMessages.SetMsgFromCSharp(3, 9, 23, 0, 0, 0, 0, CommonText.TextFileNotFound + " '" + sPlcFullName + "." + Ext + ".mes'");
                        }
                    }

                }
                catch (Exception ex)
                {
                    try
                    {
                        // The language file existed but failed to load, so the plain file is tried
                        // once. A failure there lands in the inner catch and is posted with the
                        // text from GetMemoryException.
                        if (bl)
                        {
                            fName = sPlcFullName + ".mes";
                            LoadPLCMesFile(fName);
                        }
                        else
                        {
                            CMessages.SetMsgFromCSharp(3, 9, 23, 0, 0, 0, 0, ex.Message);
                        }
                    }
                    catch (Exception ex2)
                    {
                        string Txss = TelmeDor.Config.GetMemoryException(ex2);
                        CMessages.SetMsgFromCSharp(3, 9, 23, 0, 0, 0, 0, Txss);
                    }

                }
            }
            else
            {
                CMessages.SetMsgFromCSharp(3, 9, 23, 0, 0, 0, 0, CommonText.TextFileNotFound);
            }
        }
        //---------------------------------------------------------------
        public static void GetMsgFromRT()
        {

        }
        //---------------------------------------------------------------
        /// <summary>
        /// Получение сообщений из РТ. Заполнение таблицы сообщений на стороне windows. Сигнал о изменении текущих сообщений. 
        /// Изменение всплывающих сообщений в забое.
        /// </summary>
        public static void RefreshMessagesFromRt(int iNumbOfMessages)
        {
            // Any exception ends the refresh with the lists as far as they were filled, and it is
            // not reported further.
            try
            {
                tMessage lMessage = new tMessage();

                // The lists are cleared on every call, so the two that are filled below are
                // rebuilt from scratch each time.
                CMessages.MessageListByNegTime.Clear();
                CMessages.MessageListByTime.Clear();
                CMessages.MessageListByNumber.Clear();

                bool bl = true;
                // Reads the real-time indices from the top down; a negative return from
                // GetMsgToScreen skips that index.
                for (int i = iNumbOfMessages - 1; i >= 0; i--)
                {
                    //Уникальное сообщение, хранится в оперативной памяти на стороне CNC-ReatTime 
                    if (Direct.Common.Messages.GetMsgToScreen(i, ref lMessage) >= 0)
                    {
                        CMessages.MessageListByNegTime.Add(lMessage);
                        // MessageListByNumber is keyed by Code padded to eight digits. Only the
                        // first message met for a code is kept, so of two entries with the same
                        // code the one at the higher real-time index wins.
                        string tmpStr = lMessage.Code.ToString().PadLeft(8, '0');
                        if (!CMessages.MessageListByNumber.ContainsKey(tmpStr))
                        {
                            CMessages.MessageListByNumber.Add(tmpStr, lMessage);
                        }
                    }
                    else if (iNumbOfMessages == 1)
                    {
                        // bl only turns false when exactly one message was requested and it could
                        // not be read; the code then takes the no-messages path below.
                        bl = false;
                    }
                }

                // With at least one message read, element 0 is announced, acknowledged and checked
                // for a modal box; otherwise the all-cleared path runs.
                if (iNumbOfMessages > 0 & bl)
                {

                    // Example: Ch 1, Gr 2, Nr 345, Ind 6 gives 1000000 + 200000 + 34500 + 6 =
                    // 1234506, sent as '01234506'.
                    EventNewMessageFire((MessageListByNegTime[0].Ch * 1000000 + MessageListByNegTime[0].Gr * 100000 +
                                 MessageListByNegTime[0].Nr * 100 + MessageListByNegTime[0].Ind).ToString().PadLeft(8, '0'));
                    // Passes Count-1 as the index, together with element 0's fields and 0 as the
                    // last argument; ClearMessageBin calls the same function with 1 there instead.
                    Direct.Common.Messages.SetActMessage(CMessages.MessageListByNegTime.Count - 1, MessageListByNegTime[0].Ch, MessageListByNegTime[0].Gr,
                        MessageListByNegTime[0].Nr, MessageListByNegTime[0].Ind, 0);//регистрация только обработанного сообщения в СпецПС


                    // Group 6 messages may open a modal box; a message of any other group sends a
                    // close request to every open box.
                    if (MessageListByNegTime[0].Gr == 6)//модальные окна
                    {
                        try
                        {
                            // A channel of -1 never opens a box. A channel above NumberOfChannels
                            // makes the array access throw, and the empty catch swallows that.
                            int tmpCh = MessageListByNegTime[0].Ch;//-1,0,1,2,...MaxChanInd

                            // Only Nr 100..299 opens a box. Nr 100..199 passes a buttons value of
                            // 0, and Nr 200..299 passes OK.
                            bool isModalNr = (MessageListByNegTime[0].Nr >= 100 && MessageListByNegTime[0].Nr < 300);

                            // A slot above 0 means a box is already showing on this channel, so a
                            // repeated refresh with the same message does not open a second one;
                            // the slot stays taken until ClearMsgboxInd resets it.
                            if ((tmpCh > -1 && CMessages.MsgboxInd[tmpCh] <= 0) & isModalNr)
                            {
                                {
                                    // Stored before the thread starts, so the next refresh already
                                    // sees the channel as busy.
                                    CMessages.MsgboxInd[tmpCh] = CMessages.MessageListByNegTime[0].Nr;
                                    {
                                        TelmeDor.VELRETORMessageBoxButtons buttons = 0;
                                        if (MessageListByNegTime[0].Nr > 199 && MessageListByNegTime[0].Nr < 300)
                                        {
                                            buttons = TelmeDor.VELRETORMessageBoxButtons.OK;
                                        }
                                        string tmpStr = MessageListByNegTime[0].Ps;
                                        // Ps carries line breaks as a backslash followed by n, in
                                        // either case; they are turned into CR LF for the box.
                                        if (tmpStr.IndexOf("\\n") > -1)
                                        {
                                            tmpStr = tmpStr.Replace("\\n", "\r\n");
                                        }
                                        if (tmpStr.IndexOf("\\N") > -1)
                                        {
                                            tmpStr = tmpStr.Replace("\\N", "\r\n");
                                        }
                                        // The box runs on its own thread through DoWork; SetThread
                                        // hands the object its thread before Start.
                                        ArrShowMessageClass[tmpCh] = new ShowMessageClass(tmpCh, tmpStr,
                                            MiriRel_Language.MacroMessage, buttons);
                                        Thread DoShowMessageClass = new Thread(ArrShowMessageClass[tmpCh].DoWork);
                                        ArrShowMessageClass[tmpCh].SetThread(DoShowMessageClass);
                                        DoShowMessageClass.Start();
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // For every channel with a box marked open, a live box object gets
                        // WorkBreak set to true to ask it to end, and a slot without an object is
                        // simply reset to -1.
                        for (int i = 0; i < CMessages.MsgboxInd.Length; i++)
                        {
                            if (CMessages.MsgboxInd[i] > -1)
                            {
                                if (ArrShowMessageClass[i] != null)
                                    ArrShowMessageClass[i].WorkBreak = true;
                                else
                                    CMessages.MsgboxInd[i] = -1;
                            }
                        }
                    }
                }

                else // попытка ухватить случай, когда остался один забой на канале и его длинна увеличивается.
                {
                    // '00000000' tells subscribers that no message is active so they can refresh;
                    // open boxes are then asked to close the same way as above.
                    EventNewMessageFire("00000000");//это сообщение для обновления окна сообщений когда все забои погашены
                    for (int i = 0; i < CMessages.MsgboxInd.Length; i++)
                    {
                        if (CMessages.MsgboxInd[i] > -1)
                        {
                            if (ArrShowMessageClass[i] != null)
                                ArrShowMessageClass[i].WorkBreak = true;
                            else
                                CMessages.MsgboxInd[i] = -1;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                string s1 = ex.Message;
            }
        }
        //---------------------------------------------------------------
        public static string MessageToString(tMessage iMessage, ref int iPrior)
        {
            // Sent back through iPrior: the digit from a '$' prefix in the text, or 0 when the
            // text is missing, has no prefix, or processing throws.
            var iMessagePriorLeft = 0;

            string Txt = "";
            string Txt_left = "", Txt_right = "", Txt_value = "", Txt_token = "";

            try
            {
                // Номер сообщения в котором указан канал группа индекс и номер сообщения
                int messageNumber = iMessage.Ch * 1000000 + iMessage.Gr * 100000 + iMessage.Nr * 100 + iMessage.Ind;
                // Перевод в строку, дополнение слева нулями до восьми символов, выделение только кода ошибки:
                string CodeErrStr = messageNumber.ToString().PadLeft(8, '0').Substring(2, 4);//(2,4) numbers 1111

                // Group 0 texts come from the .mes table, whose keys are padded to the same four
                // digits, so Nr 12 finds key '0012'.
                if (CodeErrStr[0] == '0')//текстовое сообщение из mes-файла 0000...0999
                {
                    // An empty table or a missing key returns the localized 'No_Text' string with
                    // priority 0.
                    if ((CMessages.FileTextListByNumber.Count == 0) ||
                       (!CMessages.FileTextListByNumber.ContainsKey(CodeErrStr)))
                    {
                        iPrior = 0;
                        Txt = MiriRel_Language.ResourceManager.GetString("No_Text", Language.Culture);
                        return Txt;
                    }
                    Txt = CMessages.FileTextListByNumber[CodeErrStr];
                    // The stored value is the whole file line, so everything up to and including
                    // the first space, the number, is cut off.
                    for (int i = 0; i < Txt.Length; i++)
                    {
                        if (Txt[i] == ' ')
                        {
                            Txt = Txt.Remove(0, i + 1);
                            break;
                        }
                    }

                }
                else
                {
                    // Resource names are 'E' plus the three Nr digits; for '2345' the lookup is
                    // 'E345' in the group 2 table.
                    string MsgTokenCode = "E" + CodeErrStr.Substring(1, 3);//E111
                    switch (CodeErrStr[0])
                    {
                        case '1':
                            Txt = _1_AxisErrors.ResourceManager.GetString(MsgTokenCode, Language.Culture);
                            break;
                        case '2':
                            Txt = _2_ChannelsErrors.ResourceManager.GetString(MsgTokenCode, Language.Culture);
                            break;
                        case '3':
                            Txt = _3_ChannelsErrors.ResourceManager.GetString(MsgTokenCode, Language.Culture);
                            break;
                        case '4':
                        // Groups 4, 5 and 6 carry their text in Ps; an empty Ps returns 'No_Text'
                        // with priority 0.
                        case '5':
                        case '6':
                            Txt = iMessage.Ps;
                            if (Txt.Length == 0)
                            {
                                iPrior = 0;
                                return MiriRel_Language.ResourceManager.GetString("No_Text", Language.Culture);
                            }
                            break;
                        case '7':
                            Txt = _7_NCButtons.ResourceManager.GetString(MsgTokenCode, Language.Culture);
                            break;
                        case '8':
                            Txt = _8_SystemErrors.ResourceManager.GetString(MsgTokenCode, Language.Culture);
                            // These two group 8 entries get TelmeDor.Config.TextVendorTel appended
                            // after a space.
                            if (MsgTokenCode == "E596" || MsgTokenCode == "E597")
                            {
                                Txt = Txt + " " + TelmeDor.Config.TextVendorTel;
                            }
                            break;
                        case '9':
                            Txt = _9_SystemErrors.ResourceManager.GetString(MsgTokenCode, Language.Culture);
                            break;
                        // Any other character leaves Txt as the empty string, which passes the
                        // checks below and is returned as it is.
                        default:
                            break;

                    }
                }


                // ResourceManager.GetString returns null for a name it does not hold, so a missing
                // resource also ends in 'No_Text' with priority 0.
                if (Txt == null)
                {
                    iPrior = 0;
                    Txt = MiriRel_Language.ResourceManager.GetString("No_Text", Language.Culture);
                    return Txt;
                }

                // A text such as '$3 Spindle stopped' carries its priority in the second
                // character: the char code of '3' is 51, minus 48 gives 3. The first three
                // characters, '$3 ', are then removed. A non-digit in that place gives a value
                // outside 0..9.
                if (Txt.Length > 1 && Txt[0] == '$')
                {
                    iMessagePriorLeft = Convert.ToInt32(Txt[1]) - 48;
                    Txt = Txt.Remove(0, 3);
                }

                // Replaces up to three '{...}' placeholders, starting from the last '}' and
                // working left. Each pass splits Txt into Txt_left, the token with its braces, and
                // Txt_right, then rebuilds Txt from them.
                for (int i = 0; i < 3; i++)
                {
                    var indexEndingBracket = Txt.LastIndexOf('}');//место крайней скобки в строке калькулятора
                    if (indexEndingBracket == -1)
                    {
                        break;//выход, если в строке нет закрывающих скобок
                    }

                    //Substring(int startIndex, int length);
                    Txt_right = Txt.Substring(indexEndingBracket + 1, Txt.Length - (indexEndingBracket + 1));
                    // The '{' is searched backward from the '}', so the token is always the last
                    // brace pair still in the text.
                    var indexStartingBracket = Txt.LastIndexOf('{', indexEndingBracket);

                    if (indexStartingBracket != (-1))
                    {
                        Txt_token = Txt.Substring(indexStartingBracket, indexEndingBracket - indexStartingBracket + 1);
                        Txt_left = Txt.Substring(0, indexStartingBracket);
                    }
                    // The second character selects the source. A token with any other second
                    // character stays in place, and because the next pass finds the same '}', the
                    // remaining passes change nothing.
                    if (Txt_token.Length > 1)
                    {
                        // '{#fmt}' becomes '{fmt}' and is formatted with the integer parameter P;
                        // for example '{#0}' with P = 7 yields '7'.
                        if (Txt_token[1] == '#')
                        {
                            Txt_token = Txt_token.Remove(1, 1);
                            Txt = string.Format(Txt_token, iMessage.P);
                            Txt = Txt_left + Txt + Txt_right;
                        }
                        else if (Txt_token[1] == '*')
                        {
                            Txt_token = Txt_token.Remove(1, 1);
                            // A whole-number Pd is written with plain ToString, so 2.0 prints as
                            // '2'. Otherwise the token, e.g. '{*0:F2}' turned into '{0:F2}',
                            // formats Pd, and a comma decimal separator from the culture is
                            // replaced by a point, so 1.5 prints '1.50'.
                            if (iMessage.Pd == (int)iMessage.Pd)
                            {
                                Txt = iMessage.Pd.ToString();
                            }
                            else
                            {
                                Txt = string.Format(Txt_token, iMessage.Pd).Replace(",", ".");
                            }
                            Txt = Txt_left + Txt + Txt_right;
                        } 
                        else if (Txt_token[1] == '$')
                        {
                            // '{$...}' is replaced by the whole Ps string; anything inside the
                            // braces after the '$' is ignored.
                            Txt = Txt_left + iMessage.Ps + Txt_right;
                        }
                        else if (Txt_token[1] == '%' && Txt_token.Length > 2 && Txt_token[2] == 'A')
                        {
                            // '{%A0}' becomes '{0}', so the fallback text is 'A' followed by P,
                            // e.g. 'A3'; when P is a valid index into Params.Axis, that axis's
                            // DispName1 replaces it.
                            Txt_token = Txt_token.Remove(1, 2);
                            Txt = "A" + String.Format(Txt_token, iMessage.P);
                            if (iMessage.P >= 0 && iMessage.P < AlnoTo.Parameters.Params.Axis.Length)
                            {
                                Txt = AlnoTo.Parameters.Params.Axis[iMessage.P].DispName1;
                            }
                            Txt = Txt_left + Txt + Txt_right;
                        }
                    }
                }
                // The priority from the prefix is only handed out on this normal path, after all
                // placeholder passes.
                iPrior = iMessagePriorLeft;
                return Txt;
            }
            catch
            {
                // Any exception, such as a format string that does not match its argument, returns
                // the text built so far with priority 0, or 'No_Text' if nothing was built.
                iPrior = 0;
                if (Txt == "")
                {
                    Txt = MiriRel_Language.ResourceManager.GetString("No_Text", Language.Culture);
                }
                return Txt;
            }

        }
        //---------------------------------------------------------------
        public static void GetEnumMessageListByTimeInit()
        {
            // Must be called before GetEnumMessageListByTime; it starts a fresh pass over
            // MessageListByTime in key order.
            EnumMessageListByTime = CMessages.
                       MessageListByTime.GetEnumerator();
        }
        //---------------------------------------------------------------

        public static bool GetEnumMessageListByTime(ref tMessage iMessage)
        {
            try
            {
                // Returns false at the end of the list. The catch also turns a cursor that was
                // never initialized, or a list changed since the init, into false; a SortedList
                // enumerator throws in that second case.
                if (EnumMessageListByTime.MoveNext())
                {
                    iMessage = EnumMessageListByTime.Current.Value;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        //---------------------------------------------------------------
        public static int ClearMessageBin(int iIndex, tMessage iMessage, bool CancelBit)
        {
            // The message is sent to SetActMessage, with 1 as the last argument, only when
            // CancelBit is set; otherwise -2 is returned without a call.
            if (CancelBit)
            {
                return Direct.Common.Messages.SetActMessage(iIndex, iMessage.Ch, iMessage.Gr,
                   iMessage.Nr, iMessage.Ind, 1);
            }
            else
                return -2;
        }

        public static int ClearMessageBin(int iIndex, string ErrorNumLabelText, bool CancelBit)
        {
            if (CancelBit)
            {
                try
                {
                    // The label must be in the eight-digit form 'CCGNNNII': two digits for the
                    // channel, one for the group, three for the number and two for the index.
                    // Example: '01234506' gives Ch 1, Gr 2, Nr 345, Ind 6. A wrong length,
                    // non-digits, or a value above 255 in a byte field all fall through to -2.
                    if (ErrorNumLabelText.Length == 8)
                    {
                        int Ch = Convert.ToByte(ErrorNumLabelText.Substring(0, 2));
                        int Gr = Convert.ToByte(ErrorNumLabelText.Substring(2, 1));
                        int Nr = Convert.ToInt32(ErrorNumLabelText.Substring(3, 3));
                        int Ind = Convert.ToByte(ErrorNumLabelText.Substring(6, 2));

                        return Direct.Common.Messages.SetActMessage(iIndex, Ch, Gr,
                           Nr, Ind, 1);
                    }
                }
                catch
                {
                }
            }
            return -2;
        }
        //---------------------------------------------------------------
        public static int SetMsgFromCSharp(int MsgT, int MsgG, int MsgN, int MsgI, int MsgCh, int MsgP, double MsgPd, string MsgPs)
        {
            // назначение : вывод сообщений от служебных PS (проверка доступа) 
            Direct.Common.Messages.tMessage СМsg = new Direct.Common.Messages.tMessage();
            // The integer MsgT is cast straight to tMsgT; group, number, index and channel are
            // copied in as given.
            СМsg.T = (Direct.Common.Messages.tMsgT)MsgT;
            СМsg.Gr = MsgG;
            СМsg.Nr = MsgN;
            СМsg.Ind = MsgI;
            СМsg.Ch = MsgCh;
            //---------------------------------------------------------------
            System.DateTime Dt = System.DateTime.Now;
            // The timestamp is the local clock at the moment of the call, split into its fields.
            СМsg.Year = Dt.Year;
            СМsg.Month = Dt.Month;
            СМsg.Day = Dt.Day;
            СМsg.Hour = Dt.Hour;
            СМsg.Min = Dt.Minute;
            СМsg.Sec = Dt.Second;
            СМsg.Ms = Dt.Millisecond;
            //--------------------------------------------------------------
            СМsg.P = MsgP;
            СМsg.Pd = MsgPd;
            СМsg.Ps = MsgPs;

            // Returns whatever Direct.Common.Messages.SetMsgFromCSharp returns; the callers in
            // this class ignore the result.
            return Direct.Common.Messages.SetMsgFromCSharp(СМsg);
        }
        //---------------------------------------------------------------
        #endregion
        #region Log
        #region unite bin and txt logs in 1 file
        public delegate void EventNewCurrentLineDelegate(string NewLine, System.EventArgs e);
        /// <summary>
        /// Backing delegate for EventNewCurrentLine; EventNewCurrentLineFire invokes it only when a
        /// handler is attached.
        /// </summary>
        private static EventNewCurrentLineDelegate _rNewCurrentLine;

        public static event EventNewCurrentLineDelegate EventNewCurrentLine
        {
            add
            {
                _rNewCurrentLine += value;
            }
            remove
            {
                _rNewCurrentLine -= value;
            }
        }

        private static void EventNewCurrentLineFire(string NewLine)
        {
            if (_rNewCurrentLine != null)
            {
                _rNewCurrentLine(NewLine, new System.EventArgs());
            }
        }
        //---------------------------------------------------------------
        public static bool ReadMessageFromLogBin(System.IO.BinaryReader iStream, ref tMessage oMsg, ref string oMsgText)
        {
            // Reads one record from the current position. It returns true with oMsg and oMsgText
            // set. It returns false, with both outputs untouched, at the end of the stream or on
            // any read or date error, and the stream is then left wherever the failed read
            // stopped.
            try
            {
                tMessage lMessage = new tMessage();

                if (iStream.BaseStream.Position < iStream.BaseStream.Length)
                {
                    // Every record begins with a UInt16 year, single bytes for month, day, hour,
                    // minute and second, and a UInt16 for milliseconds.
                    lMessage.Year = iStream.ReadUInt16();
                    lMessage.Month = iStream.ReadByte();
                    lMessage.Day = iStream.ReadByte();
                    lMessage.Hour = iStream.ReadByte();
                    lMessage.Min = iStream.ReadByte();
                    lMessage.Sec = iStream.ReadByte();
                    lMessage.Ms = iStream.ReadUInt16();
                    DateTimeKind tmpDateKind = DateTimeKind.Unspecified;

                    // In VELRETOR300Mode the stored time is taken as UTC and converted to local
                    // time; otherwise it is used as stored.
                    if (AlnoTo.Direct.Config.VELRETOR300Mode)
                    {
                        tmpDateKind = DateTimeKind.Utc;
                    }
                    // The constructor throws for an impossible date such as month 0, and the catch
                    // turns that into false.
                    DateTime tmpDate = new DateTime(lMessage.Year, lMessage.Month, lMessage.Day, lMessage.Hour, lMessage.Min, lMessage.Sec, lMessage.Ms, tmpDateKind);
                    if (AlnoTo.Direct.Config.VELRETOR300Mode)
                    {
                        tmpDate = tmpDate.ToLocalTime();
                    }

                    // Start and end markers carry only a four-byte value, read just to move past
                    // it. Every other type continues with a priority byte and an Int32 message
                    // number split into its parts: 1234506 gives Ch 1, Gr 12 % 10 = 2, Nr 12345 %
                    // 1000 = 345, Ind 6. Then come Int32 P, double Pd and two strings, each
                    // preceded by a flag byte, of which only the first is kept, as Ps.
                    lMessage.T = (tMsgT)iStream.ReadByte();
                    if (lMessage.T == tMsgT.WlgStart)
                    {
                        int tmpTicks = iStream.ReadInt32();
                    }
                    else if (lMessage.T == tMsgT.WlgEnd)
                    {
                        uint tmpTicks1 = iStream.ReadUInt32();
                    }
                    else
                    {
                        //Приоритет
                        lMessage.Prior = iStream.ReadByte();
                        //Уникальный номер
                        int tmpNum = iStream.ReadInt32();
                        //Канал
                        lMessage.Ch = tmpNum / 1000000;
                        //Группа
                        lMessage.Gr = tmpNum / 100000 % 10;
                        //Номер в группе
                        lMessage.Nr = tmpNum / 100 % 1000;
                        //Индекс
                        lMessage.Ind = tmpNum % 100;
                        //ПАРАМЕТР целый
                        lMessage.P = iStream.ReadInt32();
                        //ПАРАМЕТР дробный
                        lMessage.Pd = iStream.ReadDouble();
                        //строковый признак записи
                        if (iStream.ReadByte() != 0)
                        {
                            // BinaryReader.ReadString reads a length-prefixed string in the
                            // reader's encoding; the exports open their readers with
                            // Encoding.Unicode.
                            lMessage.Ps = iStream.ReadString();
                        }
                        else
                        {
                            lMessage.Ps = "";
                        }
                        //строковый признак записи
                        if (iStream.ReadByte() != 0)
                        {
                            // The second optional string is read only to move past it.
                            iStream.ReadString();
                        }
                    }

                    bool tmpOut = false;
                    if (lMessage.T == tMsgT.WlgStart)
                    {
                        // Marker records become a dated LOG START or LOG END line.
                        oMsgText = tmpDate.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " -----------------LOG START----------------";
                        tmpOut = true;
                    }
                    else if (lMessage.T == tMsgT.WlgEnd)
                    {
                        oMsgText = tmpDate.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " ------------------LOG END-----------------";
                        tmpOut = true;
                    }
                    else
                    {
                        int tmpIndex = 0;
                        string Txt = MessageToString(lMessage, ref tmpIndex);
                        // A stored priority of 0 is replaced by the one MessageToString took from
                        // the text's '$' prefix.
                        if (lMessage.Prior == 0)
                        {
                            lMessage.Prior = (byte)tmpIndex;
                        }

                        // SetAlr lines get the tag 'A' and SetWlg lines 'W'; any other type leaves
                        // the tag empty.
                        string tmpAW = "";
                        if (tMsgT.SetAlr == lMessage.T)
                        {
                            tmpAW = "A";
                        }
                        else if (lMessage.T == tMsgT.SetWlg)
                        {
                            tmpAW = "W";
                        }
                        // Line layout: time, priority, eight-digit number, tag, colon, text. With
                        // 'ffff' the milliseconds show as four digits, so 123 ms prints as
                        // '.1230'.
                        oMsgText = tmpDate.ToString("yyyy.MM.dd HH:mm:ss.ffff") + " " +
                                   lMessage.Prior.ToString() + " " +
                                   (lMessage.Ch * 1000000 + lMessage.Gr * 100000 +
                                    lMessage.Nr * 100 + lMessage.Ind).ToString().PadLeft(8, '0') + " " + tmpAW + ": " + Txt;
                        tmpOut = true;
                    }
                    oMsg = lMessage;
                    return tmpOut;
                }
            }
            catch
            {

            }
            // Also reached when the position is already at the end of the stream.
            return false;
        }
        //---------------------------------------------------------------
        public static void ExportLogBinToFile(string sfilename, DateTime starttime, DateTime endtime)
        {
            // Creates or overwrites the target in UTF-16 before the directory check, so a missing
            // log directory leaves an empty file and no LogList lines either.
            System.IO.StreamWriter sw = new StreamWriter(sfilename, false, Encoding.Unicode, 512);
            if (Directory.Exists(TelmeDor.Config.PathBinLogs))
            {
                var dir = new DirectoryInfo(TelmeDor.Config.PathBinLogs);
                // Each .blog name is read as a number: the name without its five-character '.blog'
                // suffix is parsed as a long and used as the sort key. Names that do not parse, or
                // that repeat a key, are skipped by the empty catch.
                FileInfo[] files = dir.GetFiles("*.blog");

                SortedList<long, string> logFileList = new SortedList<long, string>();
                for (int fcnt = 0; fcnt < files.Length; fcnt++)
                {
                    try
                    {
                        long filename_tick = Convert.ToInt64(files[fcnt].Name.Substring(0, files[fcnt].Name.Length - 5));
                        logFileList.Add(filename_tick, files[fcnt].FullName);
                    }
                    catch
                    {

                    }
                }
                System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<long, string>> enu;
                enu = logFileList.GetEnumerator();
                string filename;
                long Filetime = 0;
                string SingleMsgTxt = "";
                tMessage SingleMsg = new tMessage();

                bool bStat = true;
                Int64 localEndTicks = 0;
                int starterPtr = 0;

                // Walks the files in ascending key order; the counter only bounds the loop, while
                // enu does the stepping.
                for (int i = 0; i < logFileList.Count; i++)
                {
                    if (enu.MoveNext())
                    {
                        // The key is read as a Windows file time, 100 ns units since 1601 UTC, and
                        // turned into DateTime ticks for comparison with starttime and endtime.
                        Filetime = DateTime.FromFileTimeUtc(enu.Current.Key).Ticks;
                        filename = enu.Current.Value;
                        // bStat stays true in this method, so GetLogBinStartEndDate runs for every
                        // file.
                        if (bStat)
                        {
                            // On success localEndTicks holds a record time from the file and
                            // starterPtr the byte offset to start from. On failure localEndTicks
                            // is 0, which removes the second condition below, and starterPtr -1
                            // means reading from the start.
                            if (!GetLogBinStartEndDate(filename, starttime.Ticks, ref localEndTicks, ref starterPtr))
                            {
                                localEndTicks = 0;
                                starterPtr = -1;
                            }
                        }
                        else
                        {
                            localEndTicks = 0;
                            starterPtr = -1;
                        }

                        // A file is read if its name time lies inside the range, or if it is no
                        // later than the record time GetLogBinStartEndDate found; the second case
                        // takes in a file that began before starttime but still holds later
                        // records.
                        if ((Filetime >= starttime.Ticks && Filetime <= endtime.Ticks) || Filetime <= localEndTicks)
                        {
                            try
                            {
                                localEndTicks = 0;

                                using (System.IO.BinaryReader lReader =
                                    new System.IO.BinaryReader(new FileStream(filename, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite), Encoding.Unicode))
                                {
                                    // A starterPtr of 0 or -1 reads from the beginning; a positive
                                    // one skips the records before starttime.
                                    if (starterPtr > 0)
                                    {
                                        lReader.BaseStream.Seek(starterPtr, System.IO.SeekOrigin.Begin);
                                    }
                                    while (lReader.BaseStream.Position < lReader.BaseStream.Length)
                                    {
                                        // A false return does not stop the loop; reading of the
                                        // file ends only at the stream end or at the first record
                                        // later than endtime.
                                        if (ReadMessageFromLogBin(lReader, ref SingleMsg, ref SingleMsgTxt))
                                        {
                                            DateTimeKind tmpDateKind = DateTimeKind.Unspecified;
                                            if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                            {
                                                tmpDateKind = DateTimeKind.Utc;
                                            }
                                            // The record time is rebuilt the same way
                                            // ReadMessageFromLogBin builds it, because that method
                                            // returns the message fields, not the converted
                                            // DateTime.
                                            DateTime tmpDate = new DateTime(SingleMsg.Year, SingleMsg.Month, SingleMsg.Day, SingleMsg.Hour,
                                                SingleMsg.Min, SingleMsg.Sec, SingleMsg.Ms, tmpDateKind);
                                            if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                            {
                                                tmpDate = tmpDate.ToLocalTime();
                                            }
                                            // The first record later than endtime ends the reading
                                            // of this file.
                                            if (tmpDate <= endtime)
                                            {
                                                sw.WriteLine(SingleMsgTxt);
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }


                            }
                            catch (Exception ex)
                            {
                                string tmps = ex.Message;
                                // A read failure is posted as a message, and the export goes on
                                // with the next file.
                                CMessages.SetMsgFromCSharp(0, 9, 902, 3, 0, 0, 0, "Read binlogs error: " + ex.Message);
                            }
                        }
                        else if (Filetime > endtime.Ticks)
                        {
                            // Keys are sorted, so once a file's name time is past endtime, no
                            // later file can qualify.
                            break;
                        }
                    }

                }

                // The in-memory LogList is appended after all files, with no date filter.
                foreach (string tmps in CMessages.LogList)
                {
                    sw.Write(tmps);
                }
            }
            sw.Close();
        }
        //---------------------------------------------------------------
        private static bool GetLogBinStartEndDate(string iFileName, Int64 iStartTicks, ref long oEndTicks, ref int oStartPtr)
        {
            // Finds where the first record at or after iStartTicks begins in a .blog file.
            // oEndTicks gets a record time found in the file and oStartPtr the byte offset to
            // start reading from; the return value is true when such a record was found.
            bool bStat = false;
            try
            {
                oStartPtr = -1;
                using (System.IO.BinaryReader lReader =
                                    new System.IO.BinaryReader(new FileStream(iFileName, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite), Encoding.Unicode))
                {
                    try
                    {
                        tMessage lastMessage = new tMessage();
                        // Reads the time of the first record; if it is already at or after
                        // iStartTicks, the whole file qualifies and reading starts at offset 0.
                        lastMessage.Year = lReader.ReadUInt16();
                        lastMessage.Month = lReader.ReadByte();
                        lastMessage.Day = lReader.ReadByte();
                        lastMessage.Hour = lReader.ReadByte();
                        lastMessage.Min = lReader.ReadByte();
                        lastMessage.Sec = lReader.ReadByte();
                        lastMessage.Ms = lReader.ReadUInt16();
                        DateTimeKind tmpDateKind = DateTimeKind.Unspecified;
                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                        {
                            tmpDateKind = DateTimeKind.Utc;
                        }
                        DateTime tmpDate = new DateTime(lastMessage.Year, lastMessage.Month,
                                    lastMessage.Day, lastMessage.Hour, lastMessage.Min, lastMessage.Sec,
                                    lastMessage.Ms, tmpDateKind);
                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                        {
                            tmpDate = tmpDate.ToLocalTime();
                        }
                        oEndTicks = tmpDate.Ticks;
                        if (iStartTicks <= oEndTicks)
                        {
                            oStartPtr = 0;
                            bStat = true;
                            return bStat;
                        }
                        else
                        {
                            {
                                // Otherwise only the last 1024 bytes are searched for a timestamp,
                                // since records carry strings and have no fixed length to index
                                // by.
                                if ((lReader.BaseStream.Length - lReader.BaseStream.Position) > 1024)
                                {
                                    lReader.BaseStream.Seek(lReader.BaseStream.Length - 1024, System.IO.SeekOrigin.Begin);
                                }

                                // Scans forward from there and accepts a position as a record
                                // start only if year 1991..2099, month 1..12, day 1..31, hour,
                                // minute, second and milliseconds below 1000 all fit. A failed
                                // check does not step back, so the next try begins right after the
                                // bytes already read, and each step stops once the stream is
                                // exhausted.
                                while (lReader.BaseStream.Position < (lReader.BaseStream.Length - 2))
                                {
                                    int tmpPtr = (int)lReader.BaseStream.Position;

                                    lastMessage.Year = lReader.ReadUInt16();
                                    if (1990 < lastMessage.Year && lastMessage.Year < 2100)
                                    {
                                        if (lReader.BaseStream.Position == lReader.BaseStream.Length)
                                        {
                                            break;
                                        }
                                        lastMessage.Month = lReader.ReadByte();
                                        if (lastMessage.Month >= 1 && lastMessage.Month <= 12)
                                        {
                                            if (lReader.BaseStream.Position == lReader.BaseStream.Length)
                                            {
                                                break;
                                            }
                                            lastMessage.Day = lReader.ReadByte();
                                            if (lastMessage.Day >= 1 && lastMessage.Day <= 31)
                                            {
                                                if (lReader.BaseStream.Position == lReader.BaseStream.Length)
                                                {
                                                    break;
                                                }
                                                lastMessage.Hour = lReader.ReadByte();
                                                if (lastMessage.Hour >= 0 && lastMessage.Hour <= 23)
                                                {
                                                    if (lReader.BaseStream.Position == lReader.BaseStream.Length)
                                                    {
                                                        break;
                                                    }
                                                    lastMessage.Min = lReader.ReadByte();
                                                    if (lastMessage.Min >= 0 && lastMessage.Min <= 59)
                                                    {
                                                        if (lReader.BaseStream.Position == lReader.BaseStream.Length)
                                                        {
                                                            break;
                                                        }
                                                        lastMessage.Sec = lReader.ReadByte();
                                                        if (lastMessage.Sec >= 0 && lastMessage.Sec <= 59)
                                                        {
                                                            if (lReader.BaseStream.Position == lReader.BaseStream.Length)
                                                            {
                                                                break;
                                                            }
                                                            lastMessage.Ms = lReader.ReadUInt16();
                                                            if (lastMessage.Ms < 1000)
                                                            {
                                                                tmpDateKind = DateTimeKind.Unspecified;
                                                                if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                                {
                                                                    tmpDateKind = DateTimeKind.Utc;
                                                                }
                                                                tmpDate = new DateTime(lastMessage.Year, lastMessage.Month,
                                                                            lastMessage.Day, lastMessage.Hour, lastMessage.Min, lastMessage.Sec,
                                                                            lastMessage.Ms, tmpDateKind);
                                                                if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                                {
                                                                    tmpDate = tmpDate.ToLocalTime();
                                                                }
                                                                // Each plausible time in the tail overwrites
                                                                // oEndTicks, so when the start is never reached, the
                                                                // value left is the last time found, which lies
                                                                // before iStartTicks.
                                                                oEndTicks = tmpDate.Ticks;
                                                                // A tail record at or after the start means the
                                                                // start lies inside this file, so the file is walked
                                                                // record by record from offset 0 to find the exact
                                                                // offset.
                                                                if (iStartTicks <= oEndTicks)
                                                                {
                                                                    bStat = true;
                                                                    // If the walk finds no record at or after the start,
                                                                    // oStartPtr stays at the file length, and the caller
                                                                    // seeks to the end and reads nothing.
                                                                    oStartPtr = (int)lReader.BaseStream.Length;
                                                                    lReader.BaseStream.Position = 0;
                                                                    // The walk parses every full record, with the same
                                                                    // layout as ReadMessageFromLogBin, only to learn
                                                                    // where the next one begins.
                                                                    while (lReader.BaseStream.Position < lReader.BaseStream.Length)
                                                                    {
                                                                        tmpPtr = (int)lReader.BaseStream.Position;
                                                                        lastMessage.Year = lReader.ReadUInt16();
                                                                        lastMessage.Month = lReader.ReadByte();
                                                                        lastMessage.Day = lReader.ReadByte();
                                                                        lastMessage.Hour = lReader.ReadByte();
                                                                        lastMessage.Min = lReader.ReadByte();
                                                                        lastMessage.Sec = lReader.ReadByte();
                                                                        lastMessage.Ms = lReader.ReadUInt16();

                                                                        tmpDate = new DateTime(lastMessage.Year, lastMessage.Month,
                                                          lastMessage.Day, lastMessage.Hour, lastMessage.Min, lastMessage.Sec,
                                                          lastMessage.Ms, tmpDateKind);
                                                                        if (AlnoTo.Direct.Config.VELRETOR300Mode)
                                                                        {
                                                                            tmpDate = tmpDate.ToLocalTime();
                                                                        }
                                                                        lastMessage.T = (tMsgT)lReader.ReadByte();
                                                                        if (lastMessage.T == tMsgT.WlgStart)
                                                                        {
                                                                            int tmpTicks = lReader.ReadInt32();

                                                                        }
                                                                        else if (lastMessage.T == tMsgT.WlgEnd)
                                                                        {
                                                                            uint tmpTicks1 = lReader.ReadUInt32();
                                                                        }
                                                                        else
                                                                        {
                                                                            lastMessage.Prior = lReader.ReadByte();
                                                                            int tmpNum = lReader.ReadInt32();
                                                                            lastMessage.Ch = tmpNum / 1000000;
                                                                            lastMessage.Gr = tmpNum / 100000 % 10;
                                                                            lastMessage.Nr = tmpNum / 100 % 1000;
                                                                            lastMessage.Ind = tmpNum % 100;
                                                                            lastMessage.P = lReader.ReadInt32();
                                                                            lastMessage.Pd = lReader.ReadDouble();
                                                                            if (lReader.ReadByte() != 0)
                                                                            {
                                                                                lastMessage.Ps = (String)lReader.ReadString();
                                                                            }
                                                                            else
                                                                            {
                                                                                lastMessage.Ps = "";
                                                                            }
                                                                            if (lReader.ReadByte() != 0)
                                                                            {
                                                                                lReader.ReadString();
                                                                            }
                                                                        }
                                                                        // tmpPtr still holds the offset where this record
                                                                        // began, and that offset becomes the start offset.
                                                                        if (iStartTicks <= tmpDate.Ticks)
                                                                        {
                                                                            oStartPtr = tmpPtr;
                                                                            break;
                                                                        }
                                                                    }
                                                                    // Leaves the tail scan once the walk is done.
                                                                    break;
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
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error inside the scan, such as an impossible date, ends the search
                        // with whatever values were set by then.
                        string tmps1 = ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // A file that cannot be opened makes the method return false.
                string tmps = ex.Message;
                bStat = false;
            }
            return bStat;
        }
        #endregion unite bin and txt logs in 1 file
        //---------------------------------------------------------------
        public static void ExportLogToFile(string sfilename, DateTime starttime, DateTime endtime)
        {
            // Same as the binary export: the target is overwritten in UTF-16, and stays empty when
            // the log directory is missing.
            System.IO.StreamWriter sw = new StreamWriter(sfilename, false, Encoding.Unicode, 512);
            if (System.IO.Directory.Exists(TelmeDor.Config.PathLogs))
            {
                var dir = new System.IO.DirectoryInfo(TelmeDor.Config.PathLogs);
                // Text logs are also named by a number: the name without '.log' is the key, and
                // names that do not parse or that repeat a key are skipped.
                FileInfo[] files = dir.GetFiles("*.log");

                //вытянуть все названия в массив
                SortedList<long, string> logFileList = new SortedList<long, string>();
                for (int fcnt = 0; fcnt < files.Length; fcnt++)
                {
                    try
                    {
                        long filename_tick = System.Convert.ToInt64(files[fcnt].Name.Substring(0, files[fcnt].Name.Length - 4));
                        logFileList.Add(filename_tick, files[fcnt].FullName);
                    }
                    catch
                    {

                    }
                }
                System.Collections.Generic.IEnumerator
                    <System.Collections.Generic.KeyValuePair<long, string>> enu;
                enu = logFileList.GetEnumerator();
                string filename;
                long Filetime = 0;

                for (int i = 0; i < logFileList.Count; i++)
                {
                    if (enu.MoveNext())
                    {

                        // Unlike in the .blog export, the key is compared directly with the ticks
                        // of starttime and endtime, without a file-time conversion.
                        Filetime = enu.Current.Key;
                        filename = enu.Current.Value;
                        if (Filetime >= starttime.Ticks &&
                            Filetime <= endtime.Ticks)
                        {
                            try
                            {
                                // The file named by LogFileFullName is not copied; the lines of
                                // LogList are appended at the end.
                                if (CMessages.LogFileFullName.Length != filename.Length ||
                                    CMessages.LogFileFullName != filename)
                                {
                                    // Each file is copied whole, decoded with EncodingDefault or
                                    // with the encoding its byte order mark names.
                                    System.IO.StreamReader reader = new StreamReader(filename, TelmeDor.Config.EncodingDefault, true, 512);
                                    sw.Write(reader.ReadToEnd());
                                    reader.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                string tmps = ex.Message;
                                CMessages.SetMsgFromCSharp(0, 9, 902, 3, 0, 0, 0, "Read logs error: " + ex.Message);
                            }
                        }
                        else if (Filetime > endtime.Ticks)
                        {
                            // The keys are sorted, so the first key past endtime ends the loop.
                            break;
                        }
                    }

                }

                // LogList is appended after the files, with no date filter, as in the binary
                // export.
                foreach (string tmps in CMessages.LogList)
                {
                    sw.Write(tmps);
                }
            }
            sw.Close();
        }
        #endregion
    }
}
