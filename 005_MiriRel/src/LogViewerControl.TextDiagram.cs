/*
 * Turns a stream of log entries into a day-by-day state timeline: each call takes one entry, made
 * of an eight-character event code and message text with a leading timestamp, and updates per-slot
 * state kept in the control's fields. Slot 0 acts as an overall row, and slots 1 to
 * NumberOfChannels hold one row per channel; for each slot, timeAct holds when its open segment
 * began and lastState the state it is in. A state change closes the open segment by adding a
 * sub-item, with its length in milliseconds, to the newest day row of timeLogDiagram, then opens a
 * new one at the entry's time. Entries must come in time order, because a backward jump of more
 * than five seconds clears the diagram and starts it again, and a fully handled entry leaves its
 * time in timeValLast for the next call. Part counts and tool entries go to PartsNext and ToolNext
 * with a day index built from timeActfirst, timeActstart and errorDayNr.
 */
using TelmeDor;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {
        /// <summary>
        /// Handles one log entry. Characters 0–1 of type are the channel number, characters 2–5
        /// select the event, and characters 6–7 are read as readindex. mess is the raw line,
        /// starting with its timestamp. Each branch measures from timeAct and timeValLast as the
        /// previous call left them, so entries must be fed in log order. A null type with a
        /// non-empty diagram is a flush: every open segment is closed at the current time.
        /// </summary>
        private void ReadDataForDiagram(string type, string mess)
        {
            // The whole body sits in a try with an empty catch. A failure anywhere, such as
            // Convert.ToInt32 on a non-numeric channel, int.Parse on a bad hex word or an
            // out-of-range index into timeAct, silently ends this entry. Fields already changed
            // keep their new values, and the final timeValLast update is skipped.
            try
            {
                // A null type becomes "99999999": channel 99, readindex 99 and event "9999". The
                // "9999" case closes every open segment at timeVal and returns. With no day row
                // yet there is nothing to close, so the call returns at once.
                if (type == null)
                {
                    if (timeLogDiagram.Items.Count == 0)
                    {
                        return;
                    }
                    type = "99999999";
                }
                if (mess != null)
                {
                    // A timestamp is read only when the message contains a colon. Without one,
                    // timeVal and texttimeMes keep the values from the previous call, and the
                    // entry is stamped with that older time.
                    int colonPos = mess.IndexOf(":");
                    if (colonPos != -1)
                    {
                        texttimeMes = mess;
                        // A dot after the colon, within the first ten characters, marks a
                        // timestamp with a fraction; the time text then runs four characters past
                        // the dot. Example: "12:34:56.7890 ..." has its dot at index 8, so
                        // texttimeVal is the first 13 characters, "12:34:56.7890".
                        int pos = mess.IndexOf(".", colonPos);
                        if (pos != -1 && pos < 10)
                        {
                            texttimeVal = mess.Substring(0, pos + 5);
                            // The text after the timestamp, with leading spaces removed, becomes
                            // the message. When it is longer than 11 characters, the first 11 are
                            // dropped, and the rest is what the case branches inspect: the LOG
                            // START text, the mode word, the 0x word and the part count. Shorter
                            // text is kept whole.
                            texttimeMes = mess.Substring(pos + 5).TrimStart(new char[]
                            {
                            ' '
                            });
                            if (texttimeMes.Length > 11)
                            {
                                texttimeMes = texttimeMes.Substring(11);
                            }
                        }
                        else
                        {
                            // Without a fraction, the timestamp ends at the first space after the
                            // colon.
                            pos = mess.IndexOf(" ", colonPos);
                            if (pos != -1)
                            {
                                texttimeVal = mess.Substring(0, pos);
                            }
                            // Rejects entries whose first space comes fewer than five characters
                            // after the colon. This also covers a message with no space at all,
                            // because pos is then -1 and the difference is negative. Example:
                            // "12:34 x" has its colon at 2 and its space at 5, a difference of 3,
                            // so the entry is dropped; "12:34:56 x" gives 6 and passes.
                            if (pos - colonPos < 5)
                            {
                                return;
                            }
                            // Extracts the message in the same way as the fractional branch,
                            // starting at the space.
                            texttimeMes = mess.Substring(pos).TrimStart(new char[]
                            {
                            ' '
                            });
                            if (texttimeMes.Length > 11)
                            {
                                texttimeMes = texttimeMes.Substring(11);
                            }
                        }
                        try
                        {
                            // DateTime.Parse uses the current culture. If the timestamp cannot be
                            // parsed, the whole entry is dropped before any diagram state changes.
                            timeVal = DateTime.Parse(texttimeVal);
                        }
                        catch
                        {
                            return;
                        }
                    }
                }
                else
                {
                    // With no message text, the event is placed at the time of the last fully
                    // handled entry, so any segment it closes ends where the previous entry did.
                    timeVal = timeValLast;
                }
                // Codes of any other length are ignored; this check also keeps the Substring(6, 2)
                // below inside the string.
                if (type.Length != 8)
                {
                    return;
                }
                // stateWord is filled only by the 9901/8952 branch, when it reads the mode word
                // from the message text.
                string stateWord = "";
                int height = 0;
                if (velretorViewer1 != null)
                {
                    // The viewer's current line count is passed as the last argument of every
                    // SubItems.Add call for this entry; it is 0 when there is no viewer.
                    height = velretorViewer1.Lines.Count;
                }
                int channelNr;
                // The all-dash code is the log-start marker. It forces slot 0 and readindex 0, and
                // after the two-character cut it dispatches to the "----" case.
                if (type == "--------")
                {
                    readch = 0;
                    channelNr = readch;
                    readindex = 0;
                }
                else
                {
                    // channelNr keeps the raw two-digit number, which the 99/99 flush check needs.
                    // readch is clamped to 0 when it falls outside 0..NumberOfChannels, so an
                    // out-of-range channel lands on slot 0 instead of indexing past the timeAct
                    // and lastState arrays. A code such as "-1" parses to a negative value and is
                    // clamped the same way.
                    readch = Convert.ToInt32(type.Substring(0, 2));
                    channelNr = readch;
                    if (readch < 0 || readch > Config.NumberOfChannels)
                    {
                        readch = 0;
                    }
                    if (PCVersion)
                    {
                        // In the PC build the diagram is given the slot number this entry uses,
                        // after clamping.
                        timeLogDiagram.SetChannelNrMax(readch);
                    }
                    // readindex has several meanings: a bit field for 8951, 9950 and 9951; a
                    // sub-code for 9901/8952, where only 0, 1 and 3 act; and 99 for the flush.
                    // Example: "02995101" gives readch 2, event "9951" and readindex 1.
                    readindex = Convert.ToInt32(type.Substring(6, 2));
                }
                // With the channel digits removed, type has six characters. The switch reads the
                // first four, and the "------" and "900000" comparisons use all six.
                type = type.Substring(2);
                if (timeLogDiagram.Items.Count == 0)
                {
                    // Ticks == 0 means timeActfirst still holds the default DateTime, so no day
                    // has been anchored yet. The first day is anchored at midnight of the first
                    // timestamp, and timeValLast is set to that same time so the first
                    // backward-jump test compares the entry with itself.
                    if (timeActfirst.Ticks == 0L)
                    {
                        timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        timeValLast = timeVal;
                        timeActstart = timeActfirst;
                        timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                        {
                            timeAct[i] = timeAct[0];
                        }
                    }
                    // The first day row is opened here only for ordinary events. Log-start and
                    // "900000" codes open it in their own case branches, and this block is skipped
                    // once slot 0 has any state other than None. Opening the row draws slot 0 as
                    // None from midnight to the first timestamp and marks every channel PowerOn
                    // from timeVal.
                    if (type != "------" && type != "900000" && lastState[0] == TimeLogDiagram.TimeLogState.None)
                    {
                        timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                        timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        timeActstart = timeAct[0];
                        for (int j = 1; j <= Config.NumberOfChannels; j++)
                        {
                            timeAct[j] = timeVal;
                            lastState[j] = TimeLogDiagram.TimeLogState.PowerOn;
                        }
                        // A segment's length is the tick difference divided by
                        // TicksPerMillisecond, so it is in milliseconds. Example: a first entry at
                        // 06:30 gives a None segment of 6.5 h, which is 23,400,000 ms.
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                        timeAct[0] = timeVal;
                        lastState[0] = TimeLogDiagram.TimeLogState.PowerOn;
                    }
                }
                // A timestamp more than 50,000,000 ticks (5 seconds) earlier than the previous one
                // counts as a backward jump, and the diagram restarts. A backward step of up to 5
                // seconds is accepted without a reset.
                if (timeValLast.Ticks > timeVal.Ticks && timeValLast.Ticks - timeVal.Ticks > 50000000L)
                {
                    // Unless the row is already powered off, every open segment is first closed at
                    // the last good time, and all slots are forced to PowerOff, so no segment
                    // spans the jump.
                    if (lastState[0] != TimeLogDiagram.TimeLogState.PowerOff)
                    {
                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                        {
                            // Only the first NumberOfRealChannels slots get drawn segments. Higher
                            // slots only have their start time and state moved, so their values
                            // stay consistent with the others.
                            if (i <= Config.NumberOfRealChannels)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                            }
                            timeAct[i] = timeValLast;
                            lastState[i] = TimeLogDiagram.TimeLogState.PowerOff;
                        }
                        timeAct[0] = timeValLast;
                        lastState[0] = TimeLogDiagram.TimeLogState.PowerOff;
                    }
                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    // The diagram is cleared with ItemClear(-1), and a new day row is started at
                    // midnight of the new timestamp. Because timeActfirst is reset, day offsets
                    // count from zero again; errorDayNr counts these restarts and is added to the
                    // day index passed to PartsNext and ToolNext. strErrDay keeps only the day of
                    // the first restart.
                    timeLogDiagram.ItemClear(-1);
                    errorDayNr++;
                    if (strErrDay.Length == 0)
                    {
                        strErrDay = timeAct[0].ToString("yyyy.MM.dd");
                    }
                    timeActstart = timeAct[0];
                    timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    timeValLast = timeVal;
                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                }
                if (timeLogDiagram.Items.Count != 0)
                {
                    // Day roll-over. timeActstart is midnight of the newest day row, and a
                    // timestamp strictly after the next midnight needs new rows. An entry exactly
                    // at midnight still belongs to the old day.
                    if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                    {
                        // When the entry that crosses a day boundary is a log start, or a "900000"
                        // code while not in NC-side mode, the machine counts as off from the last
                        // timestamp. Open segments are then closed at timeValLast before new rows
                        // are added, so the time between the entries is recorded as PowerOff.
                        if ((type == "------" && lastState[0] != TimeLogDiagram.TimeLogState.PowerOff) || (!blogNCside && type == "900000" && lastState[0] != TimeLogDiagram.TimeLogState.PowerOff))
                        {
                            // While slot 0 is in Alarm, only slot 0's row is closed; the channel
                            // rows are not written, because of the Alarm test in the loop below.
                            if (lastState[0] == TimeLogDiagram.TimeLogState.Alarm)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                            }
                            for (int k = 1; k <= Config.NumberOfChannels; k++)
                            {
                                if (k <= Config.NumberOfRealChannels && lastState[0] != TimeLogDiagram.TimeLogState.Alarm)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)k, lastState[k], (timeValLast.Ticks - timeAct[k].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                                timeAct[k] = timeValLast;
                                lastState[k] = TimeLogDiagram.TimeLogState.PowerOff;
                            }
                            timeAct[0] = timeValLast;
                            lastState[0] = TimeLogDiagram.TimeLogState.PowerOff;
                        }
                        // Adds one row for each midnight crossed. Example: with timeActstart at
                        // midnight of day D and timeVal on D+2 at 08:00, the loop runs for D+1 and
                        // D+2, then stops because D+2 08:00 is not after midnight of D+3. Two rows
                        // are added.
                        while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                        {
                            timeActNextDaystart = timeActstart.AddDays(1.0);
                            // If slot 0 is Alarm, or at or below PowerOff in the enum's value
                            // order, the channel rows are not drawn for the finished day; only an
                            // Alarm on slot 0 is extended to midnight. Otherwise each real
                            // channel's state is drawn up to midnight and continues on the next
                            // row.
                            if (lastState[0] == TimeLogDiagram.TimeLogState.Alarm || lastState[0] <= TimeLogDiagram.TimeLogState.PowerOff)
                            {
                                if (lastState[0] == TimeLogDiagram.TimeLogState.Alarm)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                                for (int l = 1; l <= Config.NumberOfChannels; l++)
                                {
                                    timeAct[l] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                }
                            }
                            else
                            {
                                for (int m = 1; m <= Config.NumberOfChannels; m++)
                                {
                                    if (m <= Config.NumberOfRealChannels)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)m, lastState[m], (timeActNextDaystart.Ticks - timeAct[m].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                    }
                                    timeAct[m] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                }
                            }
                            // timeActstart steps to the next midnight, and the entry's own slot
                            // starts that day at midnight.
                            timeActstart = timeActstart.AddDays(1.0);
                            timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                            timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                            // Slot 0's start follows slot 1 only when the entry belongs to channel
                            // 1; for other channels slot 0 keeps its previous start.
                            if (readch == 1)
                            {
                                timeAct[0] = timeAct[1];
                            }
                        }
                        // After the crossing, the entry's own slot is measured from midnight of
                        // its day, so the segment added next covers midnight to timeVal.
                        timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        // For slot 0 entries, a slot 0 that is not PowerOn gets its own gap drawn.
                        // That gap is drawn as None when the slot was PowerOff or lower, and in
                        // its own state otherwise.
                        if (readch == 0)
                        {
                            if (lastState[readch] != TimeLogDiagram.TimeLogState.PowerOn)
                            {
                                if (lastState[readch] <= TimeLogDiagram.TimeLogState.PowerOff)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, TimeLogDiagram.TimeLogState.None, (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                                else
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                            }
                            // Channel rows are drawn only while slot 0 is PowerOn. Either way,
                            // every configured channel's timer moves to timeVal, not only the real
                            // channels.
                            for (int n = 1; n <= Config.NumberOfChannels; n++)
                            {
                                if (lastState[readch] == TimeLogDiagram.TimeLogState.PowerOn)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)n, lastState[n], (timeVal.Ticks - timeAct[n].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                                timeAct[n] = timeVal;
                            }
                        }
                        else
                        {
                            // For a channel entry, only that channel's row is drawn from midnight
                            // to timeVal.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                        }
                        // The entry's slot now starts at timeVal; an entry on channel 1 also moves
                        // slot 0's start, so the two start together.
                        timeAct[readch] = timeVal;
                        if (readch == 1)
                        {
                            timeAct[0] = timeVal;
                        }
                    }
                }
                // Dispatches on characters 2–5 of the original code. A code that matches no case
                // changes nothing except the day rows handled above and timeValLast.
                switch (type.Substring(0, 4))
                {
                    case "----":
                        {
                            // Only a message that reads "LOG START" after dashes are trimmed from
                            // both ends counts, so "---LOG START---" matches. Other all-dash
                            // entries leave the case with no state change.
                            if (texttimeMes.Trim(new char[] { '-' }) != "LOG START")
                            {
                                break;
                            }
                            // blogStartMess marks that the latest handled entry was a log start.
                            // The 9999, 8951/9951, 9950, 9901/8952, 9004/9005/9009 and 9148
                            // branches clear it; 9000 reads it, and 8604 leaves it as it is.
                            // blogNCready is reset so the next 9950 entry compares its bit 1
                            // against false.
                            blogStartMess = true;
                            blogNCready = false;
                            // If the machine was running (neither PowerOff nor None), the log
                            // start closes each real channel's segment at the last timestamp
                            // before the restart. The channels then become Edit and slot 0 becomes
                            // PowerOff.
                            if (lastState[0] != TimeLogDiagram.TimeLogState.PowerOff && lastState[0] != TimeLogDiagram.TimeLogState.None)
                            {
                                if (timeLogDiagram.Items.Count == 0)
                                {
                                    lastPartscount = -1;
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }
                                for (int i = 1; i <= Config.NumberOfChannels; i++)
                                {
                                    if (i <= Config.NumberOfRealChannels)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                    }
                                    timeAct[i] = timeValLast;
                                    lastState[i] = TimeLogDiagram.TimeLogState.Edit;
                                }
                                timeAct[0] = timeValLast;
                                lastState[0] = TimeLogDiagram.TimeLogState.PowerOff;
                            }
                            // Setting lastPartscount to -1 ensures the next 9148 part count always
                            // differs from it, because a parsed count is built from digits only
                            // and is never negative. The first count after the restart is
                            // therefore always reported.
                            lastPartscount = -1;
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            else if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                            {
                                // Here the crossed days only get empty rows; no segments are drawn
                                // across them, and slot 0 starts again at midnight of the new day.
                                while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                {
                                    timeActstart = timeActstart.AddDays(1.0);
                                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            // The time from slot 0's start up to the log start is drawn with state
                            // None.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, TimeLogDiagram.TimeLogState.None, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                            timeAct[0] = timeVal;
                            lastState[0] = TimeLogDiagram.TimeLogState.PowerOff;
                            // timeActstart is anchored again to midnight of the log-start day,
                            // even when no row was added. All channel slots start at timeVal in
                            // Edit. bitStartSave is cleared, so the start bits copied into later
                            // 8952 words are 0 until an 8951 entry sets them.
                            timeActstart = new DateTime(timeAct[0].Year, timeAct[0].Month, timeAct[0].Day, 0, 0, 0);
                            for (int i = 1; i <= Config.NumberOfChannels; i++)
                            {
                                timeAct[i] = timeAct[0];
                                lastState[i] = TimeLogDiagram.TimeLogState.Edit;
                            }
                            bitStartSave.IntNumber = 0;
                            break;
                        }
                    case "9999":
                        {
                            blogStartMess = false;
                            // Only the flush code, channel 99 with readindex 99, acts. Slot 0 is
                            // set to timeVal first, every configured slot's open segment is drawn
                            // up to it, and all start times are reset. There is no Items.Count
                            // check here; the null-type path reaches this point only when at least
                            // one row exists.
                            if (channelNr == 99 && readindex == 99)
                            {
                                timeAct[0] = timeVal;
                                for (int i = 1; i <= Config.NumberOfChannels; i++)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                    timeAct[i] = timeAct[0];
                                }
                                // Returns before the final update, so timeValLast keeps the time
                                // of the previous entry.
                                return;
                            }
                            break;
                        }
                    case "9000":
                        {
                            // 9000 puts slot 0 into Alarm. First, unless the machine is already
                            // PowerOff, open segments are closed at timeValLast. If slot 0 was
                            // Alarm or None, only slot 0's row is closed; otherwise each real
                            // channel is closed. In both cases the channels become Edit and slot 0
                            // becomes PowerOff.
                            if (lastState[0] != TimeLogDiagram.TimeLogState.PowerOff)
                            {
                                if (timeLogDiagram.Items.Count == 0)
                                {
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }
                                // channelZeroAdded is true when slot 0's segment was written; the
                                // channel segments are then skipped, and only the timers and
                                // states move.
                                bool channelZeroAdded = true;
                                if (lastState[0] == TimeLogDiagram.TimeLogState.Alarm || lastState[0] == TimeLogDiagram.TimeLogState.None)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                                else
                                {
                                    channelZeroAdded = false;
                                }
                                for (int i = 1; i <= Config.NumberOfChannels; i++)
                                {
                                    if (i <= Config.NumberOfRealChannels && !channelZeroAdded)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                    }
                                    timeAct[i] = timeValLast;
                                    lastState[i] = TimeLogDiagram.TimeLogState.Edit;
                                }
                                timeAct[0] = timeValLast;
                                lastState[0] = TimeLogDiagram.TimeLogState.PowerOff;
                            }
                            // Resetting lastPartscount makes the first part count after this entry
                            // always be reported.
                            lastPartscount = -1;
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            else if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                {
                                    timeActstart = timeActstart.AddDays(1.0);
                                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            // A second backward-jump check, this time against slot 0's start
                            // instead of timeValLast. It uses the same 5-second limit and the same
                            // reset as the general check.
                            if (timeAct[0].Ticks > timeVal.Ticks && timeAct[0].Ticks - timeVal.Ticks > 50000000L)
                            {
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeLogDiagram.ItemClear(-1);
                                errorDayNr++;
                                if (strErrDay.Length == 0)
                                {
                                    strErrDay = timeAct[0].ToString("yyyy.MM.dd");
                                }
                                timeActstart = timeAct[0];
                                timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeValLast = timeVal;
                                timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                            }
                            // Right after a log start, the gap from slot 0's start to this entry
                            // is drawn as Alarm. Otherwise the gap is drawn as None, skipped when
                            // its length is zero, and the NC-ready flag is cleared.
                            if (blogStartMess)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, TimeLogDiagram.TimeLogState.Alarm, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                            }
                            else
                            {
                                if (timeVal.Ticks != timeAct[0].Ticks)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, TimeLogDiagram.TimeLogState.None, (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                                blogNCready = false;
                            }
                            // Slot 0 is then in Alarm from timeVal, and timeActstart is anchored
                            // again to its midnight. The channels start in Edit at timeVal, and
                            // bitStartSave is cleared.
                            timeAct[0] = timeVal;
                            lastState[0] = TimeLogDiagram.TimeLogState.Alarm;
                            timeActstart = new DateTime(timeAct[0].Year, timeAct[0].Month, timeAct[0].Day, 0, 0, 0);
                            for (int i = 1; i <= Config.NumberOfChannels; i++)
                            {
                                timeAct[i] = timeAct[0];
                                lastState[i] = TimeLogDiagram.TimeLogState.Edit;
                            }
                            bitStartSave.IntNumber = 0;
                            break;
                        }
                    case "8951":
                    case "9951":
                        {
                            blogStartMess = false;
                            // 8951 and 9951 switch the Start flag of a channel that is in Auto,
                            // MDi or Moving. 8951 acts only in NC-side mode, which the first 8952
                            // entry turns on, and saves readindex in bitStartSave for later 8952
                            // words. An 8951 outside NC-side mode returns without updating
                            // timeValLast. 9951 leaves bitStartSave alone.
                            if (type.Substring(0, 4) == "8951")
                            {
                                if (!blogNCside)
                                {
                                    return;
                                }
                                bitStartSave.IntNumber = readindex;
                            }
                            // group records which of the three modes the channel is in; a channel
                            // in any other state is left alone.
                            char group = '0';
                            if (lastState[readch] == TimeLogDiagram.TimeLogState.Auto || lastState[readch] == (TimeLogDiagram.TimeLogState.Auto | TimeLogDiagram.TimeLogState.Start))
                            {
                                group = '1';
                            }
                            if (lastState[readch] == TimeLogDiagram.TimeLogState.MDi || lastState[readch] == (TimeLogDiagram.TimeLogState.MDi | TimeLogDiagram.TimeLogState.Start))
                            {
                                group = '2';
                            }
                            if (lastState[readch] == TimeLogDiagram.TimeLogState.Moving || lastState[readch] == (TimeLogDiagram.TimeLogState.Moving | TimeLogDiagram.TimeLogState.Start))
                            {
                                group = '3';
                            }
                            if (group <= '0')
                            {
                                break;
                            }
                            CMath.IntBits intBits = new CMath.IntBits(readindex);
                            TimeLogDiagram.TimeLogState newState;
                            // Bit 0 of readindex selects the Start variant of the mode. Example:
                            // slot 2 in Auto with readindex 1 becomes Auto|Start, so the Auto
                            // segment is closed and a new one begins. Readindex 0 while the slot
                            // is already Auto changes nothing, and nothing is drawn.
                            if (intBits[0])
                            {
                                newState = (group == '1') ? (TimeLogDiagram.TimeLogState.Auto | TimeLogDiagram.TimeLogState.Start) : ((group == '2') ? (TimeLogDiagram.TimeLogState.MDi | TimeLogDiagram.TimeLogState.Start) : (TimeLogDiagram.TimeLogState.Moving | TimeLogDiagram.TimeLogState.Start));
                            }
                            else
                            {
                                newState = (group == '1') ? TimeLogDiagram.TimeLogState.Auto : ((group == '2') ? TimeLogDiagram.TimeLogState.MDi : TimeLogDiagram.TimeLogState.Moving);
                            }
                            if (lastState[readch] == newState)
                            {
                                break;
                            }
                            // Usual first-row setup: the row is created for timeVal's day and
                            // every timer is set to its midnight, so the first segment starts at
                            // midnight.
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int i = 1; i <= Config.NumberOfChannels; i++)
                                {
                                    timeAct[i] = timeAct[0];
                                }
                            }
                            // Per-case day loop. It draws each real channel's state up to each
                            // midnight, moves all timers to that midnight and adds rows. The
                            // general roll-over above usually has already advanced timeActstart,
                            // so this loop only adds days that are still missing.
                            timeActNextDaystart = timeActstart.AddDays(1.0);
                            if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                {
                                    timeActNextDaystart = timeActstart.AddDays(1.0);
                                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                                    {
                                        if (i <= Config.NumberOfRealChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                        }
                                        timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                    timeActstart = timeActstart.AddDays(1.0);
                                    timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            // The channel's segment is closed at timeVal in its old state, and the
                            // new state starts there.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                            timeAct[readch] = timeVal;
                            lastState[readch] = newState;
                            break;
                        }
                    case "9950":
                        {
                            // 9950 reads two status bits from readindex. With bit 1 set, bit 0
                            // gives PowerOn when set and Alarm when clear. With bit 1 clear, the
                            // result is Alarm, or PowerOff if the slot was already PowerOff.
                            // Example: readindex 3 gives PowerOn, 2 gives Alarm, and 1 or 0 gives
                            // Alarm unless the slot is PowerOff.
                            blogStartMess = false;
                            TimeLogDiagram.TimeLogState newState = lastState[readch];
                            CMath.IntBits bits = new CMath.IntBits(readindex);
                            if (!bits[0])
                            {
                                newState = TimeLogDiagram.TimeLogState.Alarm;
                            }
                            else
                            {
                                newState = TimeLogDiagram.TimeLogState.PowerOn;
                            }
                            if (!bits[1])
                            {
                                if (lastState[readch] != TimeLogDiagram.TimeLogState.PowerOff)
                                {
                                    newState = TimeLogDiagram.TimeLogState.Alarm;
                                }
                                else
                                {
                                    newState = TimeLogDiagram.TimeLogState.PowerOff;
                                }
                            }
                            // unchanged records whether the state stayed the same; the NC-ready
                            // handling below uses it to decide how to draw a drop of bit 1.
                            bool unchanged = true;
                            if (lastState[readch] != newState)
                            {
                                unchanged = false;
                                if (timeLogDiagram.Items.Count == 0)
                                {
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    timeActstart = timeAct[0];
                                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                                    {
                                        timeAct[i] = timeAct[0];
                                    }
                                }
                                if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                    {
                                        timeActNextDaystart = timeActstart.AddDays(1.0);
                                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                                        {
                                            if (i <= Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                            }
                                            timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                        timeActstart = timeActstart.AddDays(1.0);
                                        timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                    }
                                    timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }
                                // For slot 0, the previous state is drawn as it is whenever it is
                                // not PowerOn, including PowerOff; the roll-over block above draws
                                // that case as None instead. Channel rows are drawn only while
                                // slot 0 was PowerOn, and every configured channel restarts at
                                // timeVal.
                                if (readch == 0)
                                {
                                    if (lastState[readch] != TimeLogDiagram.TimeLogState.PowerOn)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                    }
                                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                                    {
                                        if (lastState[readch] == TimeLogDiagram.TimeLogState.PowerOn)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                        }
                                        timeAct[i] = timeVal;
                                    }
                                }
                                else
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                }
                                timeAct[readch] = timeVal;
                                lastState[readch] = newState;
                                if (readch == 1)
                                {
                                    timeAct[0] = timeVal;
                                }
                            }
                            // blogNCready keeps bit 1 between entries, and only a change acts.
                            // When the bit drops to 0 and slot 0 is an unchanged Alarm, slot 0's
                            // row is drawn up to now and all timers restart. Otherwise each real
                            // channel's segment is closed at timeVal and restarted with its state
                            // unchanged.
                            if (blogNCready != bits[1])
                            {
                                blogNCready = bits[1];
                                if (!bits[1])
                                {
                                    if (readch == 0 & unchanged && lastState[0] == TimeLogDiagram.TimeLogState.Alarm)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                        timeAct[readch] = timeVal;
                                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                                        {
                                            timeAct[i] = timeVal;
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                                        {
                                            if (i <= Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                            }
                                            timeAct[i] = timeVal;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case "9901":
                    case "8952":
                        {
                            // 9901 and 8952 set a channel's operating mode. 8952 carries a hex
                            // status word after "0x", and 9901 carries a mode word in the text.
                            // Readindex 0 or 1 updates the mode, and readindex 3 handles the Start
                            // flag while in Auto.
                            blogStartMess = false;
                            bool fromNcBits = false;
                            TimeLogDiagram.TimeLogState newState = lastState[readch];
                            if (type.Substring(0, 4) == "8952")
                            {
                                int hexPos = texttimeMes.IndexOf("0x");
                                // Without "0x" the entry ends early, and timeValLast is not
                                // updated.
                                if (hexPos == -1)
                                {
                                    return;
                                }
                                // Takes the hex digits after "0x", removes line breaks and cuts at
                                // the first space; "0x0184 more" gives "0184". int.Parse with
                                // HexNumber throws on an empty or invalid word, and the outer
                                // catch then drops the entry.
                                string hex = texttimeMes.Substring(hexPos + 2).Replace("\r\n", "");
                                hexPos = hex.IndexOf(" ");
                                if (hexPos > -1)
                                {
                                    hex = hex.Substring(0, hexPos);
                                }
                                int hexValue = int.Parse(hex, NumberStyles.HexNumber);
                                // The first 8952 entry turns on NC-side mode, and nothing in this
                                // method turns it off. From then on 8951 entries are used, and a
                                // "900000" code no longer forces power-off at a day roll-over.
                                blogNCside = true;
                                fromNcBits = true;
                                CMath.IntBits ncBits = new CMath.IntBits(hexValue);
                                // Bits 0 and 1 are replaced by the bits saved from the last 8951
                                // entry, so the Start flag comes from that entry rather than from
                                // the hex word.
                                ncBits[0] = bitStartSave[0];
                                ncBits[1] = bitStartSave[1];
                                // The bits are tested in ascending order and a later match
                                // overrides an earlier one. The priority is therefore 15 (Test)
                                // over 8 (MDi) over 7 (Auto) over 6 (Edit) over 2–5 (Moving).
                                // Example: 0x0084 sets bits 2 and 7 and gives Auto, or Auto|Start
                                // if the saved bit 0 is set. With none of these bits set, newState
                                // stays at the current state and nothing is drawn.
                                if (ncBits[2])
                                {
                                    newState = TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ncBits[3])
                                {
                                    newState = TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ncBits[4])
                                {
                                    newState = TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ncBits[5])
                                {
                                    newState = TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ncBits[6])
                                {
                                    newState = TimeLogDiagram.TimeLogState.Edit;
                                }
                                if (ncBits[7])
                                {
                                    newState = ncBits[0] ? (TimeLogDiagram.TimeLogState.Auto | TimeLogDiagram.TimeLogState.Start) : TimeLogDiagram.TimeLogState.Auto;
                                }
                                if (ncBits[8])
                                {
                                    newState = ncBits[0] ? (TimeLogDiagram.TimeLogState.MDi | TimeLogDiagram.TimeLogState.Start) : TimeLogDiagram.TimeLogState.MDi;
                                }
                                if (ncBits[15])
                                {
                                    newState = TimeLogDiagram.TimeLogState.Test;
                                }
                            }
                            // The mode is updated only for readindex 0 or 1; other sub-codes go
                            // straight to the Start check below.
                            if (readindex == 0 || readindex == 1)
                            {
                                if (!fromNcBits)
                                {
                                    // Removes a trailing '\n' and then a trailing '\r', so a line
                                    // ending in "\r\n" comes out without a line break.
                                    stateWord = texttimeMes.TrimEnd(new char[]
                                    {
                                    '\n'
                                    });
                                    stateWord = stateWord.TrimEnd(new char[]
                                    {
                                    '\r'
                                    });
                                    int spacePos = stateWord.IndexOf(" ");
                                    // A two-character "W:" or "A:" prefix followed by a space is
                                    // removed before the mode word is read.
                                    if (spacePos == 2)
                                    {
                                        string prefix = stateWord.Substring(0, spacePos);
                                        if (prefix == "W:" || prefix == "A:")
                                        {
                                            stateWord = stateWord.Substring(spacePos + 1);
                                            spacePos = stateWord.IndexOf(" ");
                                        }
                                    }
                                    // A second word of TEST (TESZT is rewritten to TEST) selects
                                    // test_operation and empties stateWord, so the mode word cannot
                                    // override it. This check only runs when a further word
                                    // follows the second one; otherwise the first word is used.
                                    if (spacePos != -1)
                                    {
                                        spacePos = stateWord.IndexOf(" ", spacePos + 1);
                                        if (spacePos != -1)
                                        {
                                            stateWord = stateWord.Substring(0, spacePos);
                                            stateWord = stateWord.Replace(" TESZT", " TEST");
                                            if (stateWord.IndexOf(" TEST") != -1)
                                            {
                                                newState = TimeLogDiagram.TimeLogState.Test;
                                                stateWord = "";
                                            }
                                        }
                                        // Trailing spaces are removed only when the text contains
                                        // at least one space.
                                        stateWord = stateWord.TrimEnd(new char[]
                                        {
                                        ' '
                                        });
                                    }
                                    // Only the first word decides the mode; "MDI X", for example,
                                    // gives "MDI". An unknown word leaves newState equal to the
                                    // current state, so no segment is drawn.
                                    spacePos = stateWord.IndexOf(" ");
                                    if (spacePos != -1)
                                    {
                                        stateWord = stateWord.Substring(0, spacePos);
                                    }
                                    // Several different words map to each state, and none of these
                                    // cases changes a Test result, because the TEST check empties
                                    // stateWord.
                                    switch (stateWord)
                                    {
                                        case "EMG":
                                        case "VÉSZ":
                                            newState = TimeLogDiagram.TimeLogState.Alarm;
                                            break;
                                        case "MON":
                                        case "GÉP":
                                            newState = TimeLogDiagram.TimeLogState.PowerOn;
                                            break;
                                        case "EDIT":
                                        case "SZERK":
                                            newState = TimeLogDiagram.TimeLogState.Edit;
                                            break;
                                        case "AUTM":
                                            newState = TimeLogDiagram.TimeLogState.Auto;
                                            break;
                                        case "MDI":
                                        case "KABV":
                                            newState = TimeLogDiagram.TimeLogState.MDi;
                                            break;
                                        case "JOG":
                                        case "REF":
                                        case "HNDL":
                                        case "INCR":
                                        case "MOZGAT":
                                        case "KZKRK":
                                        case "INKR":
                                            newState = TimeLogDiagram.TimeLogState.Moving;
                                            break;
                                    }
                                }
                                if (lastState[readch] != newState)
                                {
                                    // First-row setup as in the other branches, used only when the
                                    // state actually changes.
                                    if (timeLogDiagram.Items.Count == 0)
                                    {
                                        timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                        timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                        timeActstart = timeAct[0];
                                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                                        {
                                            timeAct[i] = timeAct[0];
                                        }
                                    }
                                    // This day loop draws every configured channel rather than
                                    // only the real ones, and it does not reset timeAct[readch] on
                                    // each pass; after the loop, that slot starts at midnight of
                                    // timeVal's day.
                                    if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                    {
                                        while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                        {
                                            timeActNextDaystart = timeActstart.AddDays(1.0);
                                            for (int i = 1; i <= Config.NumberOfChannels; i++)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                                timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                            }
                                            timeActstart = timeActstart.AddDays(1.0);
                                            timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                        }
                                        timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    }
                                    // For a slot 0 entry, each real channel's segment is closed at
                                    // timeVal, and every configured channel restarts there.
                                    if (readch == 0)
                                    {
                                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                                        {
                                            timeAct[0] = timeVal;
                                            if (i <= Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                            }
                                            timeAct[i] = timeVal;
                                        }
                                    }
                                    // While slot 0 is in Alarm, a channel entry's old segment is
                                    // not drawn, but its timer and state are still updated, so
                                    // that time does not appear in the channel's row.
                                    if (readch == 0 || lastState[0] != TimeLogDiagram.TimeLogState.Alarm)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                    }
                                    timeAct[readch] = timeVal;
                                    lastState[readch] = newState;
                                    // Slot 0's start follows channel 1 only outside Alarm, so an
                                    // Alarm row keeps its own start.
                                    if (readch == 1 && lastState[0] != TimeLogDiagram.TimeLogState.Alarm)
                                    {
                                        timeAct[0] = timeVal;
                                    }
                                }
                            }
                            // The Start handling runs only for readindex 3 while the channel is in
                            // Auto or Auto|Start; every other case ends here.
                            if (readindex != 3 || (lastState[readch] != TimeLogDiagram.TimeLogState.Auto && lastState[readch] != (TimeLogDiagram.TimeLogState.Auto | TimeLogDiagram.TimeLogState.Start)))
                            {
                                break;
                            }
                            // In the text path, a first word of START gives Auto|Start and any
                            // other word gives Auto. For 8952, newState comes from the hex bits
                            // instead and need not be an Auto state.
                            if (!fromNcBits)
                            {
                                stateWord = texttimeMes.TrimEnd(new char[]
                                {
                                '\n'
                                });
                                stateWord = stateWord.TrimEnd(new char[]
                                {
                                '\r'
                                });
                                stateWord = stateWord.TrimEnd(new char[]
                                {
                                ' '
                                });
                                int spacePos = stateWord.IndexOf(" ");
                                if (spacePos > -1)
                                {
                                    stateWord = stateWord.Substring(0, spacePos);
                                }
                                if (stateWord.Length == 5 && stateWord == "START")
                                {
                                    newState = TimeLogDiagram.TimeLogState.Auto | TimeLogDiagram.TimeLogState.Start;
                                }
                                else
                                {
                                    newState = TimeLogDiagram.TimeLogState.Auto;
                                }
                            }
                            if (lastState[readch] == newState)
                            {
                                break;
                            }
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int i = 1; i <= Config.NumberOfChannels; i++)
                                {
                                    timeAct[i] = timeAct[0];
                                }
                            }
                            if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                {
                                    timeActNextDaystart = timeActstart.AddDays(1.0);
                                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                                    {
                                        if (i <= Config.NumberOfRealChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                        }
                                        timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                    timeActstart = timeActstart.AddDays(1.0);
                                    timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            // The channel's segment is closed at timeVal in its old state, and the
                            // new state starts there.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                            timeAct[readch] = timeVal;
                            lastState[readch] = newState;
                            break;
                        }
                    case "9004":
                    case "9005":
                    case "9009":
                        {
                            blogStartMess = false;
                            // 9004, 9005 and 9009 power off the entry's slot; a slot that is
                            // already PowerOff is ignored. No day loop is needed here, because the
                            // general roll-over before the switch has already handled it.
                            if (lastState[readch] == TimeLogDiagram.TimeLogState.PowerOff)
                            {
                                break;
                            }
                            if (timeLogDiagram.Items.Count == 0)
                            {
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int i = 1; i <= Config.NumberOfChannels; i++)
                                {
                                    timeAct[i] = timeAct[0];
                                }
                            }
                            // For slot 0, every real channel's open segment is drawn up to
                            // timeVal, in Alarm when slot 0 is in Alarm and in the channel's own
                            // state otherwise. All channel timers restart, but the channels'
                            // states are not changed to PowerOff here.
                            if (readch == 0)
                            {
                                if (Config.NumberOfRealChannels > 0)
                                {
                                    timeAct[0] = timeVal;
                                }
                                for (int i = 1; i <= Config.NumberOfChannels; i++)
                                {
                                    if (i <= Config.NumberOfRealChannels)
                                    {
                                        if (lastState[0] == TimeLogDiagram.TimeLogState.Alarm)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, TimeLogDiagram.TimeLogState.Alarm, (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                        }
                                        else
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                        }
                                    }
                                    timeAct[i] = timeVal;
                                }
                            }
                            // The entry's own slot is then closed at timeVal, and its state
                            // becomes PowerOff.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)readch, lastState[readch], (timeVal.Ticks - timeAct[readch].Ticks) / TimeSpan.TicksPerMillisecond, height);
                            timeAct[readch] = timeVal;
                            lastState[readch] = TimeLogDiagram.TimeLogState.PowerOff;
                            break;
                        }
                    case "9148":
                        {
                            blogStartMess = false;
                            // 9148 acts differently by state. For a channel in Auto, it reads a
                            // part count (digits before "(") and a duration inside the
                            // parentheses. For a channel in any other state, it marks the start of
                            // operation while slot 0 is still None.
                            if (lastState[readch] == TimeLogDiagram.TimeLogState.Auto || lastState[readch] == (TimeLogDiagram.TimeLogState.Auto | TimeLogDiagram.TimeLogState.Start))
                            {
                                if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                    {
                                        timeActNextDaystart = timeActstart.AddDays(1.0);
                                        for (int i = 1; i <= Config.NumberOfChannels; i++)
                                        {
                                            if (i <= Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                            }
                                            timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                        timeActstart = timeActstart.AddDays(1.0);
                                        timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                    }
                                    timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }
                                string timeText = "";
                                string countText = "";
                                // texttimeMes is the message text left from parsing, or from an
                                // earlier call when this entry had none.
                                if (texttimeMes != null && texttimeMes.Length > 0)
                                {
                                    timeText = texttimeMes;
                                    int pos = timeText.IndexOf("(");
                                    if (pos > -1)
                                    {
                                        try
                                        {
                                            countText = timeText.Substring(0, pos);
                                            timeText = timeText.Substring(pos + 1);
                                            countText = countText.TrimEnd(new char[]
                                            {
                                            ' '
                                            });
                                            // Walks back over the trailing digits: "text 17 " is
                                            // trimmed to "text 17", which gives "17". With no
                                            // digits, countText is empty and Convert.ToInt32
                                            // throws. The local catch ignores that failure, so the
                                            // entry still finishes and timeValLast is updated.
                                            pos = countText.Length - 1;
                                            while (pos >= 0 && countText[pos] >= '0' && countText[pos] <= '9')
                                            {
                                                pos--;
                                            }
                                            countText = countText.Substring(pos + 1);
                                            int partsCount = Convert.ToInt32(countText);
                                            // A count equal to the last reported one is skipped,
                                            // so a repeated line is passed on once. LOG START and
                                            // 9000 reset lastPartscount to -1.
                                            if (partsCount != lastPartscount)
                                            {
                                                lastPartscount = partsCount;
                                                pos = timeText.IndexOf(")");
                                                if (pos > -1)
                                                {
                                                    timeText = timeText.Substring(0, pos);
                                                }
                                                pos = 0;
                                                // Scans the leading digits. At the first non-digit,
                                                // a colon is replaced by a dot and any other
                                                // character stops the scan. Example: "3:04:05:06"
                                                // becomes "3.04:05:06", which TimeSpan.Parse reads
                                                // as 3 days, 4 h, 5 min and 6 s. A time without a
                                                // leading digits-and-colon group is parsed
                                                // unchanged.
                                                while (pos < timeText.Length)
                                                {
                                                    if (timeText[pos] < '0' || timeText[pos] > '9')
                                                    {
                                                        if (timeText[pos] != ':')
                                                        {
                                                            break;
                                                        }
                                                        timeText = timeText.Substring(0, pos) + "." + timeText.Substring(pos + 1);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        pos++;
                                                    }
                                                }
                                                TimeSpan partTime = TimeSpan.Parse(timeText);
                                                // The day index is the number of whole days between
                                                // the first row's midnight and the current row's
                                                // midnight, plus errorDayNr. For the third day row
                                                // with no restarts it is 2.
                                                TimeSpan dayOffset = timeActstart.Subtract(timeActfirst);
                                                timeLogDiagram.PartsNext(readch, partTime.Ticks, true, (int)dayOffset.TotalDays + errorDayNr);
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When the channel is not in Auto, the row and day handling
                                // matches the other branches, except that an Alarm on slot 0 draws
                                // only slot 0's row up to each midnight.
                                if (timeLogDiagram.Items.Count == 0)
                                {
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    timeActstart = timeAct[0];
                                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                                    {
                                        timeAct[i] = timeAct[0];
                                    }
                                }
                                if (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1.0).Ticks)
                                    {
                                        timeActNextDaystart = timeActstart.AddDays(1.0);
                                        if (lastState[0] == TimeLogDiagram.TimeLogState.Alarm)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                            for (int i = 1; i <= Config.NumberOfChannels; i++)
                                            {
                                                timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                            }
                                        }
                                        else
                                        {
                                            for (int i = 1; i <= Config.NumberOfChannels; i++)
                                            {
                                                if (i <= Config.NumberOfRealChannels)
                                                {
                                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                                }
                                                timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                            }
                                        }
                                        timeActstart = timeActstart.AddDays(1.0);
                                        timeAct[readch] = new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                    }
                                    timeAct[readch] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    // An entry on channel 1 moves slot 0's start to midnight of
                                    // its day as well.
                                    if (readch == 1)
                                    {
                                        timeAct[0] = timeAct[readch];
                                    }
                                }
                                // While slot 0 is still None, this entry is the first sign of
                                // operation. The None gap on slot 0 is drawn, and slot 0, along
                                // with any channel still in None, becomes PowerOn from timeVal.
                                if (lastState[0] == TimeLogDiagram.TimeLogState.None && timeLogDiagram.Items.Count > 0)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                    timeAct[0] = timeVal;
                                    lastState[0] = TimeLogDiagram.TimeLogState.PowerOn;
                                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                                    {
                                        timeAct[i] = timeVal;
                                        if (lastState[i] == TimeLogDiagram.TimeLogState.None)
                                        {
                                            lastState[i] = TimeLogDiagram.TimeLogState.PowerOn;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case "8604":
                        {
                            // 8604 first switches a slot 0 that is still None to PowerOn, creating
                            // the first row with every channel PowerOn if needed. Unlike most
                            // cases, it leaves blogStartMess as it is.
                            if (lastState[0] == TimeLogDiagram.TimeLogState.None)
                            {
                                if (timeLogDiagram.Items.Count == 0)
                                {
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    timeActstart = timeAct[0];
                                    for (int i = 1; i <= Config.NumberOfChannels; i++)
                                    {
                                        timeAct[i] = timeVal;
                                        lastState[i] = TimeLogDiagram.TimeLogState.PowerOn;
                                    }
                                }
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0], (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, height);
                                timeAct[0] = timeVal;
                                lastState[0] = TimeLogDiagram.TimeLogState.PowerOn;
                            }
                            // autoMode is true for Auto with or without the Start flag.
                            bool autoMode = lastState[readch] == TimeLogDiagram.TimeLogState.Auto || lastState[readch] == (TimeLogDiagram.TimeLogState.Auto | TimeLogDiagram.TimeLogState.Start);
                            // The day index is built the same way as for PartsNext: whole days
                            // since timeActfirst plus errorDayNr.
                            TimeSpan dayOffset = timeActstart.Subtract(timeActfirst);
                            timeLogDiagram.ToolNext(readch, autoMode, (int)dayOffset.TotalDays + errorDayNr);
                            break;
                        }
                }
                // Reached only when the entry is handled completely. Early returns and exceptions
                // skip this line, so the next backward-jump test and the next entry without a
                // message use an older time.
                timeValLast = timeVal;
            }
            catch
            {
            }
        }
    }
}
