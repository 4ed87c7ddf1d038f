/*
 * Builds per-day, per-channel state segments on timeLogDiagram from a stream of log messages that
 * arrive in time order. ReadBinDataForDiagram is called once per message. It keeps each channel's
 * current state in lastState and the moment that state began in timeAct. Whenever a state changes,
 * a midnight is crossed, the clock goes back or input ends, it adds the finished segment (channel,
 * old state, length in milliseconds, viewer line count) to the last day item. Index 0 of these
 * arrays is a channel-0 track that gates how channels 1..NumberOfChannels are recorded. The fields
 * persist between calls, so messages must be fed in order, and timeValLast must hold the previous
 * message's time.
 */
using System;
using System.Windows.Forms;

namespace MiriRel
{
    public partial class LogViewerControl : UserControl
    {

        /// <summary>
        /// Handles one message stamped iTime. The steps run in a fixed order: end-of-input check,
        /// Ch range fold, first-item setup, clock-back reset, day rollover, a switch on the message
        /// code, and finally storing timeValLast. Every segment length is (end ticks − timeAct[ch]
        /// ticks) / TicksPerMillisecond, so a state held for 1.5 s is passed as 1500. Any exception
        /// ends the call silently, leaving timeValLast at the previous message's time.
        /// </summary>
        private void ReadBinDataForDiagram(AlnoTo.Direct.Common.Messages.tMessage iMessage, DateTime iTime)
        {
            try
            {
                // Every branch below reads the field timeVal rather than iTime, so it is set
                // before anything else.
                timeVal = iTime;
                string ss;
                ss = "";
                int k;
                k = 0;
                // k is the viewer's line count when this message is handled, or 0 when the viewer
                // is null. It is passed unchanged as the last argument of every SubItems.Add in
                // this call.
                if (velretorViewer1 != null)
                {
                    k = velretorViewer1.Lines.Count;
                }
                // A message with Gr 9, Nr 999, Ind 99 and Ch 99 ends the input. Each channel
                // 1..NumberOfChannels has its open segment closed at iTime and restarted there;
                // the real-channel limit is not applied here. The return comes before the Ch range
                // check, so Ch 99 never indexes the arrays. It also comes before timeValLast is
                // stored.
                if ((iMessage.Gr == 9) && (iMessage.Nr == 999) && (iMessage.Ind == 99) && (iMessage.Ch == 99))
                {// fájlvége
                    timeAct[0] = iTime;
                    for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                    {
                        // Segments can only be attached to an existing day item. When there are no
                        // items, the start times are still moved to iTime.
                        if (timeLogDiagram.Items.Count > 0)
                        {
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i], (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                        }
                        timeAct[i] = timeAct[0];
                    }
                    return;
                }
                // A Ch outside the range is folded to channel 0 so that it can index timeAct and
                // lastState. The bound comes from AlnoTo.Direct.Config, while the loops
                // use TelmeDor.Config. Both counts must fit the arrays.
                if ((iMessage.Ch < 0) || (iMessage.Ch > AlnoTo.Direct.Config.NumberOfChannels))
                {
                    iMessage.Ch = 0;
                }
                // readindex keeps Ind for the switch cases. Codes 9950 and 8951/9951 read it as
                // flags through IntBits; code 8952/9901 compares it with 0, 1 and 3.
                readindex = iMessage.Ind;
                if (timeLogDiagram.Items.Count == 0)// akkor éppen új az időszelet
                {
                    // When timeActfirst is still at 0 ticks (its default), this is the very first
                    // message. All anchors go to midnight of that message's day. timeActfirst then
                    // stays as day 0 for the day index later given to ToolNext and PartsNext.
                    if (timeActfirst.Ticks == 0)// akkor ez az első adat, de lehet hiba előtti dátum
                    {
                        timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        timeValLast = timeVal;
                        timeActstart = timeActfirst;
                        timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                        {
                            timeAct[i] = timeAct[0];
                        }
                    }
                    // By operator precedence this reads "(Gr is neither 0 nor 9) or Nr is not 0".
                    // It is therefore false only for codes 0 and 9000, which open their own item
                    // inside their case. Example: Gr 9, Nr 950 passes because Nr is 950; Gr 0, Nr
                    // 0 does not.
                    if ((iMessage.Gr != 0) && (iMessage.Gr != 9) || (iMessage.Nr != 0))
                    {
                        // Runs only when channel 0's state has numeric value 0. It opens today's
                        // item and puts channels 1..NumberOfChannels into PowerOn from timeVal. It
                        // records channel 0's segment from midnight to timeVal, then makes channel
                        // 0 PowerOn too. Example: a first message at 06:30 records a channel 0
                        // segment of 23,400,000 ms.
                        if ((int)lastState[0] == 0)
                        {
                            timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                            timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            timeActstart = timeAct[0];
                            for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                            {
                                timeAct[i] = timeVal;
                                lastState[i] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                            }
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            timeAct[0] = timeVal;
                            lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                        }
                    }
                }
                // A message more than 50,000,000 ticks before the previous one means the clock
                // went back; smaller back-steps are handled as if in order. If channel 0 was not
                // PowerOff, the real channels are closed at timeValLast and every track goes
                // PowerOff. The diagram is then cleared with ItemClear(-1) and restarts at
                // midnight of timeVal's day.
                if ((timeValLast.Ticks > timeVal.Ticks) && (timeValLast.Ticks - timeVal.Ticks > 50000000))// volt-e hiba a dátum beírásánál?
                {// volt 1 dátum visszafelé - kezdjük új napon
                    if (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOff)
                    {
                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                        {
                            if (i <= TelmeDor.Config.NumberOfRealChannels)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                    (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            }
                            timeAct[i] = timeValLast;
                            lastState[i] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                        }
                        timeAct[0] = timeValLast;
                        lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                    }
                    timeAct[0] = (new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0));
                    timeLogDiagram.ItemClear(-1);
                    // errorDayNr counts these restarts and is added to the day index for ToolNext
                    // and PartsNext. Days after a restart therefore keep rising even though
                    // timeActfirst is reset. strErrDay keeps only the first restart's day.
                    errorDayNr++;
                    if (strErrDay.Length == 0)
                    {
                        strErrDay = timeAct[0].ToString("yyyy.MM.dd");
                    }
                    timeActstart = timeAct[0];
                    // After this, timeActstart minus timeActfirst is 0 days, so the day index
                    // equals errorDayNr alone. After the first restart that index is 1.
                    timeActfirst = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    timeValLast = timeVal;
                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                }
                // Rollover starts when timeVal is later than timeActstart plus one day and a day
                // item exists. The comparison is strict, so a message at exactly the next midnight
                // still counts to the current day.
                if ((timeVal.Ticks > timeActstart.AddDays(1).Ticks) && (timeLogDiagram.Items.Count != 0)) // aznapi idő nagyobb?
                {   // kezdjük új napon                                  
                    // Code 0 always, and code 9000 only while blogNCside is false (no 8952 handled
                    // yet), closes every open segment at the previous message's time. Everything
                    // is set to PowerOff before the gap days are filled. Neither happens when
                    // channel 0 is already PowerOff.
                    if (((iMessage.Gr == 0) && (iMessage.Nr == 0) && (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOff)) ||
                        (!blogNCside && (iMessage.Gr == 9) && (iMessage.Nr == 0) && (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOff)))
                    {// CNC ready vagy PLC ready (csak normál PLC üzemben) változik és nem indítás van
                        // In Alarm only channel 0's segment is recorded. Otherwise only channels
                        // up to NumberOfRealChannels are recorded, but every configured channel
                        // still gets the new start and the PowerOff state.
                        if (lastState[0] == TelmeDor.TimeLogDiagram.TimeLogState.Alarm)
                        {
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                  (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                        }
                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                        {
                            if ((i <= TelmeDor.Config.NumberOfRealChannels) && (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.Alarm))
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                      (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            }
                            timeAct[i] = timeValLast;

                            lastState[i] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                        }
                        timeAct[0] = timeValLast;

                        lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                    }
                    // Adds one item per crossed midnight. Example: timeActstart at midnight of day
                    // D and timeVal at 08:00 on day D+2 give two passes. These add items for D+1
                    // and D+2 and leave timeActstart at midnight of D+2.
                    while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                    {
                        timeActNextDaystart = timeActstart.AddDays(1);
                        // When channel 0 is in Alarm or in a state of numeric value 0 or 1, only
                        // channel 0's Alarm time up to the boundary is recorded. Otherwise each
                        // real channel's segment is cut at the boundary. In both paths channels
                        // 1..NumberOfChannels restart at the new midnight.
                        if ((lastState[0] == TelmeDor.TimeLogDiagram.TimeLogState.Alarm) || ((int)lastState[0] <= 1))
                        {
                            if (lastState[0] == TelmeDor.TimeLogDiagram.TimeLogState.Alarm)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                   (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            }
                            for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                            {
                                timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                            }
                        }
                        else
                        {
                            for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                            {
                                if (i <= TelmeDor.Config.NumberOfRealChannels)
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                }
                                timeAct[i] =
                                    new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                            }
                        }
                        timeActstart = timeActstart.AddDays(1);
                        // The message's own channel restarts at the new midnight. For channel 1,
                        // channel 0's start follows it.
                        timeAct[iMessage.Ch] =
                            new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                        if (iMessage.Ch == 1)
                        {
                            timeAct[0] = (timeAct[1]);
                        }
                    }
                    //volt hiba a dátum beírásánál?
                    timeAct[iMessage.Ch] =
                        new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                    // For channel 0, its own segment is closed when it was not PowerOn; a state of
                    // numeric value 0 or 1 is written as None. Only while channel 0 is PowerOn are
                    // the other channels' segments closed. Channels 1..NumberOfChannels then
                    // restart at timeVal in either case.
                    if (iMessage.Ch == 0)
                    {
                        if (lastState[iMessage.Ch] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOn)
                        {
                            if ((int)lastState[iMessage.Ch] <= 1)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, TelmeDor.TimeLogDiagram.TimeLogState.None,
                                    (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            }
                            else
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[readch],
                                (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            }
                        }
                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                        {
                            if (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.PowerOn)
                            {
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                        (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            }
                            timeAct[i] = timeVal;
                        }
                    }
                    else
                    {
                        // For any other channel, only that channel's segment is closed at timeVal.
                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[iMessage.Ch],
                                (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                    }
                    // Channel 1 also moves channel 0's start to timeVal, so channel 0's timing
                    // follows channel 1.
                    timeAct[iMessage.Ch] = timeVal;
                    if (iMessage.Ch == 1)
                    {
                        timeAct[0] = timeVal;
                    }
                }
                // The case key is Gr*1000+Nr: Gr 9 with Nr 950 gives 9950, and Gr 8 with Nr 951
                // gives 8951. Keys stay distinct only while Nr is between 0 and 999. An unlisted
                // code changes no state here, but the rollover above has already run and
                // timeValLast is still stored.
                switch (iMessage.Gr * 1000 + iMessage.Nr)
                {

                    case (9950):
                        {
                            // blogStartMess is set only by code 0. It is cleared here and in the
                            // other cases except 8604 and unlisted codes. Code 9000 uses it to see
                            // whether code 0 was the previous such message.
                            blogStartMess = false;
                            TelmeDor.TimeLogDiagram.TimeLogState ss2;
                            ss2 = lastState[iMessage.Ch];
                            TelmeDor.CMath.IntBits ic1;
                            // Flags 0 and 1 of readindex, read through IntBits, pick the new
                            // state. Flag 0 clear gives Alarm, otherwise PowerOn. Flag 1 clear
                            // then forces Alarm, or keeps PowerOff on a channel already PowerOff.
                            // Example: flag 0 set and flag 1 clear on a PowerOn channel gives
                            // Alarm.
                            ic1 = new TelmeDor.CMath.IntBits(readindex);

                            if (!ic1[0])
                            {
                                ss2 = TelmeDor.TimeLogDiagram.TimeLogState.Alarm;
                            }
                            else
                            {
                                ss2 = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                            }
                            if (!ic1[1])
                            {
                                if (lastState[iMessage.Ch] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOff)
                                {
                                    ss2 = TelmeDor.TimeLogDiagram.TimeLogState.Alarm;
                                }
                                else
                                {
                                    ss2 = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                                }
                            }
                            // ivan stays true only when the state did not change. The falling-edge
                            // handling further down uses it.
                            bool ivan;
                            ivan = true;
                            if (lastState[iMessage.Ch] != ss2)
                            {
                                ivan = false;
                                if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                                {// majd biztos lesz indítás!!!  azért ez most így van
                                    // The state changed but the diagram is empty, so an item for
                                    // timeVal's day is opened. All starts are anchored at its
                                    // midnight before any segment is added.
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    timeActstart = timeAct[0];
                                    for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                    {
                                        timeAct[i] = timeAct[0];
                                    }
                                }

                                // Unlike the rollover before the switch, this loop cuts each real
                                // channel at every crossed midnight whatever channel 0's state is.
                                if (timeVal.Ticks > timeActstart.AddDays(1).Ticks) // volt hiba a dátum beírásánál?
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                    {
                                        timeActNextDaystart = timeActstart.AddDays(1);
                                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                        {
                                            if (i <= TelmeDor.Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                            (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                            }
                                            timeAct[i] =
                                                new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                        timeActstart = timeActstart.AddDays(1);
                                        timeAct[iMessage.Ch] =
                                            new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                    }
                                    timeAct[iMessage.Ch] =
                                        new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }
                                // A change on channel 0 closes channel 0's own segment unless it
                                // was PowerOn. While it was PowerOn, each channel's segment is
                                // closed too, and channels 1..NumberOfChannels restart at timeVal.
                                // Any other channel closes only its own segment.
                                if (iMessage.Ch == 0)
                                {
                                    if (lastState[iMessage.Ch] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOn)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[iMessage.Ch],
                                        (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                    }
                                    for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                    {
                                        if (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.PowerOn)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                                (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                        }
                                        timeAct[i] = timeVal;
                                    }
                                }
                                else
                                {
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[iMessage.Ch],
                                    (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                }
                                timeAct[iMessage.Ch] = timeVal;
                                // The new state and start are stored only after the old segment is
                                // added, because those Add calls read lastState and timeAct.
                                lastState[iMessage.Ch] = ss2;
                                if (iMessage.Ch == 1)
                                {
                                    timeAct[0] = timeVal;
                                }
                            }
                            // blogNCready follows flag 1 across messages, and extra work happens
                            // only on an edge. On a rising edge nothing more is done. On a falling
                            // edge, an unchanged Alarm on channel 0 closes channel 0's segment and
                            // moves every start to timeVal. Otherwise the real channels' segments
                            // are closed at timeVal.
                            if ((blogNCready) != ic1[1])
                            {
                                blogNCready = ic1[1];
                                if (ic1[1])
                                {
                                    break;
                                }
                                if (((iMessage.Ch == 0)) & (ivan) && (lastState[0] == TelmeDor.TimeLogDiagram.TimeLogState.Alarm))
                                {// csak a startot nullázzuk újra másnál
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                                   (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);

                                    timeAct[iMessage.Ch] = timeVal;
                                    for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                    {
                                        timeAct[i] = timeVal;
                                    }
                                    break;
                                }
                                for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                {
                                    if (i <= TelmeDor.Config.NumberOfRealChannels)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                              (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                    }
                                    timeAct[i] = timeVal;
                                }
                            }
                            break;
                        }
                    // Codes 0 and 9000 restart the session. Code 0 also clears blogNCready.
                    case (0):
                    case (9000):
                        {
                            if (iMessage.Gr * 1000 + iMessage.Nr == 0)
                            {
                                blogNCready = false;
                            }
                            // By precedence this means: Gr 9 with channel 0 not PowerOff, or Gr 0
                            // with channel 0 neither PowerOff nor at numeric value 0. The running
                            // session is then closed at timeValLast. Channels 1..NumberOfChannels
                            // become Edit and channel 0 becomes PowerOff.
                            if ((iMessage.Gr == 9) && (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOff) ||
                                (iMessage.Gr == 0) && (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.PowerOff) && ((int)lastState[0] != 0))
                            {// CNC ready változik és nem indítás-e. PLC ready változik és nem indítás-e. NCready-nél ready változik
                                if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                                {// majd biztos lesz indítás!!!  azért ez most így van
                                    lastPartscount = -1;
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }

                                // Here ivan is true when channel 0 was in Alarm or at value 0. In
                                // that case only channel 0's segment is recorded and the real
                                // channels are skipped, which is the reverse of the real-channel
                                // branch.
                                bool ivan = true;
                                if ((lastState[0] == TelmeDor.TimeLogDiagram.TimeLogState.Alarm) || ((int)lastState[0] == 0))
                                {// nem volt indítás előtte
                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                       (timeValLast.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                }
                                else
                                {
                                    ivan = false;
                                }

                                for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                {
                                    if ((i <= TelmeDor.Config.NumberOfRealChannels) && (!ivan))
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                (timeValLast.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                    }
                                    timeAct[i] = timeValLast;
                                    lastState[i] = TelmeDor.TimeLogDiagram.TimeLogState.Edit;
                                }
                                timeAct[0] = timeValLast;

                                lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                            }
                            // When items already exist, crossed days only get empty items here,
                            // with no segments cut at midnight. Channel 0 then restarts at
                            // midnight of timeVal's day.
                            if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                            {// majd biztos lesz indítás!!!  azért ez most így van
                                lastPartscount = -1;
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            else
                            {
                                if (timeVal.Ticks > timeActstart.AddDays(1).Ticks) // volt hiba a dátum beírásánál?
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                    {
                                        timeActstart = timeActstart.AddDays(1);
                                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                    }
                                    timeAct[0] =
                                        new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }
                            }
                            // A machine start more than 5 s later than timeVal means the clock went
                            // back. This is the same reset as the 5 s check.
                            if (timeAct[0].Ticks > timeVal.Ticks && timeAct[0].Ticks - timeVal.Ticks > 50000000)// volt hiba a dátum beírásánál?
                            {
                                timeAct[0] = (new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0));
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
                            // Closes channel 0's segment up to timeVal. Code 0 writes it as None.
                            // Code 9000 writes Alarm when the previous such message was code 0
                            // (blogStartMess), otherwise None, and skips a zero-length segment.
                            if (iMessage.Gr == 0)
                            {// NC-t kell piszkálni
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, TelmeDor.TimeLogDiagram.TimeLogState.None,
                                   (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            }
                            else
                            {
                                if (timeVal.Ticks != timeAct[0].Ticks)
                                {
                                    if (blogStartMess)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, TelmeDor.TimeLogDiagram.TimeLogState.Alarm,
                                       (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                    }
                                    else
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, TelmeDor.TimeLogDiagram.TimeLogState.None,
                                           (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                    }
                                }
                            }
                            // After this message channel 0 is Alarm (code 9000) or PowerOff (code
                            // 0), starting at timeVal. timeActstart moves to that day's midnight,
                            // and every channel becomes Edit from timeVal. bitStartSave is
                            // cleared, so a later 8952 sees flags 0 and 1 clear until a new 8951
                            // arrives.
                            blogStartMess = (iMessage.Gr == 0);
                            timeAct[0] = timeVal;
                            lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.Alarm;
                            if (blogStartMess)
                            {
                                lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                            }
                            timeActstart = new DateTime(timeAct[0].Year, timeAct[0].Month, timeAct[0].Day, 0, 0, 0);
                            for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                            {
                                timeAct[i] = timeAct[0];
                                lastState[i] = TelmeDor.TimeLogDiagram.TimeLogState.Edit;
                            }
                            bitStartSave.IntNumber = 0;
                            break;
                        }
                    case (8951):
                    case (9951):
                        {
                            blogStartMess = false;
                            // Only 8951 saves readindex in bitStartSave. Its flags 0 and 1 are
                            // copied into the mode word of a later 8952; 9951 leaves the saved
                            // value alone.
                            if (iMessage.Gr * 1000 + iMessage.Nr == 8951)
                            {
                                bitStartSave.IntNumber = readindex;
                            }
                            // hcs sorts the current state into a group: '1' for Auto/AutoStart,
                            // '2' for MDi/MDiStart, '3' for Moving/MovingStart. Any other state
                            // keeps '0', and the message is ignored.
                            char hcs;
                            hcs = '0';
                            if ((lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.Auto) || (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.AutoStart))
                            {
                                hcs = '1';
                            }
                            if ((lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.MDi) || (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.MDiStart))
                            {
                                hcs = '2';
                            }
                            if ((lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.Moving) || (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.MovingStart))
                            {
                                hcs = '3';
                            }
                            if (hcs <= '0')
                            {
                                break;
                            }
                            TelmeDor.CMath.IntBits ic02; TelmeDor.TimeLogDiagram.TimeLogState icur03; ic02 = new TelmeDor.CMath.IntBits(readindex);
                            icur03 = lastState[iMessage.Ch];
                            // Flag 0 of readindex picks the Start form within the same group.
                            // Example: Auto with flag 0 set becomes AutoStart, and AutoStart with
                            // flag 0 clear becomes Auto. An unchanged result adds no segment.
                            if (ic02[0])
                            {
                                if (hcs == '1')
                                {
                                    icur03 = TelmeDor.TimeLogDiagram.TimeLogState.AutoStart;
                                }
                                else if (hcs == '2')
                                {
                                    icur03 = TelmeDor.TimeLogDiagram.TimeLogState.MDiStart;
                                }
                                else
                                {
                                    icur03 = TelmeDor.TimeLogDiagram.TimeLogState.MovingStart;
                                }
                            }
                            else
                            {
                                if (hcs == '1')
                                {
                                    icur03 = TelmeDor.TimeLogDiagram.TimeLogState.Auto;
                                }
                                else if (hcs == '2')
                                {
                                    icur03 = TelmeDor.TimeLogDiagram.TimeLogState.MDi;
                                }
                                else
                                {
                                    icur03 = TelmeDor.TimeLogDiagram.TimeLogState.Moving;
                                }
                            }
                            if (lastState[iMessage.Ch] == icur03)
                            {
                                break;
                            }

                            if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                            {// majd biztos lesz indítás!!!  azért ez most így van
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                {
                                    timeAct[i] = timeAct[0];
                                }
                            }
                            if (timeVal.Ticks > timeActstart.AddDays(1).Ticks) // volt hiba a dátum beírásánál?
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                {
                                    timeActNextDaystart = timeActstart.AddDays(1);
                                    for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                    {
                                        if (i <= TelmeDor.Config.NumberOfRealChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                        (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                        }
                                        timeAct[i] =
                                            new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                    timeActstart = timeActstart.AddDays(1);
                                    timeAct[iMessage.Ch] =
                                        new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[iMessage.Ch] =
                                    new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            // The old state's segment is closed before icur03 is stored.
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[iMessage.Ch],
                                        (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            timeAct[iMessage.Ch] = timeVal;
                            lastState[iMessage.Ch] = icur03;
                            break;
                        }
                    // Code 8952 takes the mode from the word P and sets blogNCside. From then on,
                    // code 9000 no longer closes the session during the rollover before the
                    // switch. Code 9901 takes the mode from the text Ps instead.
                    case (8952):
                    case (9901):
                        {
                            blogStartMess = false;
                            bool ss1;
                            TelmeDor.TimeLogDiagram.TimeLogState rsz1;
                            ss1 = false;
                            rsz1 = lastState[iMessage.Ch];
                            if (iMessage.Gr * 1000 + iMessage.Nr == 8952)
                            {
                                blogNCside = true;
                                ss1 = true;
                                TelmeDor.CMath.IntBits ic01; ic01 = new TelmeDor.CMath.IntBits(iMessage.P);
                                // Flags 0 and 1 come from the last 8951, not from P. Flags 2 to 5
                                // give Moving, 6 gives Edit, 7 gives Auto, 8 gives MDi and 15
                                // gives Test. The checks run in order, so the last set flag wins,
                                // and flag 0 picks the Start form of Auto and MDi. Example: flags
                                // 6 and 7 with saved flag 0 set give AutoStart. With no flag set
                                // the state is unchanged.
                                ic01[0] = bitStartSave[0];
                                ic01[1] = bitStartSave[1];
                                if (ic01[2])
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ic01[3])
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ic01[4])
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ic01[5])
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Moving;
                                }
                                if (ic01[6])
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Edit;
                                }
                                if (ic01[7])
                                {
                                    if (ic01[0])
                                    {
                                        rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.AutoStart;
                                    }
                                    else
                                    {
                                        rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Auto;
                                    }
                                }
                                if (ic01[8])
                                {
                                    if (ic01[0])
                                    {
                                        rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.MDiStart;
                                    }
                                    else
                                    {
                                        rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.MDi;
                                    }
                                }
                                if (ic01[15])
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Test;
                                }
                            }
                            // Mode changes are handled only for readindex 0 or 1. readindex 3 goes
                            // on to the start test further down; any other value ends the case
                            // there.
                            if ((readindex == 0) || (readindex == 1))
                            {
                                if (!ss1)
                                {
                                    // For 9901 the first word of Ps picks the mode. The line is
                                    // trimmed, cut before its second space, checked for a test
                                    // marker, then cut to its first word. Example: "AUTM TESZT
                                    // 1\r\n" becomes "AUTM TESZT", then "AUTM TEST", which gives
                                    // Test and empties ss so the switch leaves it. "MDI 12 x"
                                    // becomes "MDI 12", then "MDI", giving MDi.
                                    ss = iMessage.Ps.TrimEnd('\n');
                                    ss = ss.TrimEnd('\r');
                                    int ich1;
                                    ich1 = ss.IndexOf(" ");
                                    if (ich1 != -1)
                                    {
                                        ich1 = ss.IndexOf(" ", ich1 + 1);
                                        if (ich1 != -1)
                                        {
                                            ss = ss.Substring(0, ich1);
                                            ss = ss.Replace(" TESZT", " TEST");
                                            if (ss.IndexOf(" TEST") != -1)
                                            {
                                                rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Test;
                                                ss = "";
                                            }
                                        }
                                        ss = ss.TrimEnd(' ');
                                    }
                                    ich1 = ss.IndexOf(" ");
                                    if (ich1 != -1)
                                    {
                                        ss = ss.Substring(0, ich1);
                                    }
                                    // Each group's two spellings map to the same state. A word
                                    // that is not listed leaves rsz1 at the current state, which
                                    // then counts as no change.
                                    switch (ss)
                                    {
                                        case "EMG":
                                        case "VÉSZ":
                                            rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Alarm;
                                            break;
                                        case "MON":
                                        case "GÉP":
                                            rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                                            break;
                                        case "EDIT":
                                        case "SZERK":
                                            rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Edit;
                                            break;
                                        case "AUTM":
                                            rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Auto;
                                            break;
                                        case "MDI":
                                        case "KABV":
                                            rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.MDi;
                                            break;
                                        case "JOG":
                                        case "REF":
                                        case "HNDL":
                                        case "INCR":
                                        case "MOZGAT":
                                        case "KZKRK":
                                        case "INKR":
                                            rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Moving;
                                            break;
                                    }
                                }
                                if (lastState[iMessage.Ch] != rsz1)
                                {
                                    if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                                    {// majd biztos lesz indítás!!!  azért ez most így van
                                        timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                        timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                        timeActstart = timeAct[0];
                                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                        {
                                            timeAct[i] = timeAct[0];
                                        }
                                    }
                                    // This rollover cuts each real channel at every crossed
                                    // midnight, as in the other switch cases.
                                    if (timeVal.Ticks > timeActstart.AddDays(1).Ticks) // volt hiba a dátum beírásánál?
                                    {
                                        while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                        {
                                            timeActNextDaystart = timeActstart.AddDays(1);
                                            for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                            {
                                                if (i <= TelmeDor.Config.NumberOfRealChannels)
                                                {
                                                    timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                                (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                                }
                                                timeAct[i] =
                                                    new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                            }
                                            timeActstart = timeActstart.AddDays(1);
                                            timeAct[iMessage.Ch] =
                                                new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                            timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                        }
                                        timeAct[iMessage.Ch] =
                                            new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    }
                                    // A change on channel 0 first closes each real channel's
                                    // segment at timeVal. Channels 1..NumberOfChannels then
                                    // restart there.
                                    if (iMessage.Ch == 0)
                                    {
                                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                        {
                                            timeAct[0] = timeVal;
                                            if (i <= TelmeDor.Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                                        (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                            }
                                            timeAct[i] = timeVal;
                                        }
                                    }
                                    // While channel 0 is in Alarm, other channels' changes add no
                                    // segment, and channel 1 does not move channel 0's start. The
                                    // new state is stored either way.
                                    if ((iMessage.Ch == 0) || (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.Alarm))
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[iMessage.Ch],
                                            (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                    }
                                    timeAct[iMessage.Ch] = timeVal;
                                    lastState[iMessage.Ch] = rsz1;
                                    if ((iMessage.Ch == 1) && (lastState[0] != TelmeDor.TimeLogDiagram.TimeLogState.Alarm))
                                    {
                                        timeAct[0] = timeVal;
                                    }
                                }
                            }
                            // Only readindex 3 goes on, and only for a channel in Auto or
                            // AutoStart. For 9901, a first word of exactly START gives AutoStart
                            // and any other word gives Auto. Example: "START 12\r\n" trims to
                            // "START 12", then "START". Code 8952 keeps its decoded state.
                            if (readindex != 3)
                            {
                                break;
                            }

                            if ((lastState[iMessage.Ch] != TelmeDor.TimeLogDiagram.TimeLogState.Auto) && (lastState[iMessage.Ch] != TelmeDor.TimeLogDiagram.TimeLogState.AutoStart))
                            {
                                break;
                            }
                            if (!ss1)
                            {
                                ss = iMessage.Ps.TrimEnd('\n');
                                ss = ss.TrimEnd('\r');
                                ss = ss.TrimEnd(' ');
                                int ich1;
                                ich1 = ss.IndexOf(" ");
                                if (ich1 > -1)
                                {
                                    ss = ss.Substring(0, ich1);
                                }
                                if ((ss.Length == 5) && (ss == "START"))
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.AutoStart;
                                }
                                else
                                {
                                    rsz1 = TelmeDor.TimeLogDiagram.TimeLogState.Auto;
                                }
                            }
                            if (lastState[iMessage.Ch] == rsz1)
                            {
                                break;
                            }
                            if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                            {// majd biztos lesz indítás!!!  azért ez most így van
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                {
                                    timeAct[i] = timeAct[0];
                                }
                            }
                            if (timeVal.Ticks > timeActstart.AddDays(1).Ticks) // volt hiba a dátum beírásánál?
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                {
                                    timeActNextDaystart = timeActstart.AddDays(1);
                                    for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                    {
                                        if (i <= TelmeDor.Config.NumberOfRealChannels)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                        (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                        }
                                        timeAct[i] =
                                            new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                    }
                                    timeActstart = timeActstart.AddDays(1);
                                    timeAct[iMessage.Ch] =
                                        new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[iMessage.Ch] =
                                    new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                            }
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[iMessage.Ch],
                                        (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            timeAct[iMessage.Ch] = timeVal;
                            lastState[iMessage.Ch] = rsz1;
                            break;
                        }
                    // Codes 9004, 9005 and 9009 switch the channel to PowerOff. A channel already
                    // PowerOff is left as it is, with no segment added.
                    case (9004):
                    case (9005):
                    case (9009):
                        {
                            blogStartMess = false;
                            if (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.PowerOff)
                            {
                                break;
                            }
                            if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                            {
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                {
                                    timeAct[i] = timeAct[0];
                                }
                            }
                            // Switching channel 0 off also closes each real channel's segment,
                            // written as Alarm while channel 0 is in Alarm. Channels
                            // 1..NumberOfChannels then restart at timeVal.
                            if (iMessage.Ch == 0)
                            {
                                if (TelmeDor.Config.NumberOfRealChannels > 0)
                                {
                                    timeAct[0] = timeVal;
                                }
                                for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                {
                                    if (i <= TelmeDor.Config.NumberOfRealChannels)
                                    {
                                        if (lastState[0] == TelmeDor.TimeLogDiagram.TimeLogState.Alarm)
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, TelmeDor.TimeLogDiagram.TimeLogState.Alarm,
                                                (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                        }
                                        else
                                        {
                                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                                (timeVal.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                        }
                                    }
                                    timeAct[i] = timeVal;
                                }
                            }
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)iMessage.Ch, lastState[iMessage.Ch],
                                        (timeVal.Ticks - timeAct[iMessage.Ch].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            timeAct[iMessage.Ch] = timeVal;
                            lastState[iMessage.Ch] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOff;
                            break;
                        }
                    case (8604):
                        {
                            // If channel 0's state has numeric value 0, it is powered on first,
                            // opening the day item when the diagram is empty.
                            if ((int)lastState[0] == 0)
                            {
                                if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                                {
                                    timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                    timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                    timeActstart = timeAct[0];
                                    for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                    {
                                        timeAct[i] = timeVal;
                                        lastState[i] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                                    }
                                }
                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                            (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                timeAct[0] = timeVal;
                                lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                            }
                            bool bauto;
                            // bauto tells ToolNext whether the message's channel is in Auto or
                            // AutoStart.
                            bauto = (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.Auto) || (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.AutoStart);
                            TimeSpan tstart;
                            // The day index is the whole days from timeActfirst to timeActstart
                            // plus errorDayNr. Example: timeActfirst at midnight of day D,
                            // timeActstart at midnight of D+2 and one counted restart give 3.
                            tstart = timeActstart.Subtract(timeActfirst);
                            timeLogDiagram.ToolNext(iMessage.Ch, bauto, (int)tstart.TotalDays + errorDayNr);
                            break;
                        }
                    case (9148):
                        {
                            blogStartMess = false;
                            // In Auto/AutoStart, 9148 reports a part count and time from Ps after
                            // any rollover. In other states it only powers on channel 0 when that
                            // state has numeric value 0.
                            if (
                                (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.Auto)
                                || (lastState[iMessage.Ch] == TelmeDor.TimeLogDiagram.TimeLogState.AutoStart)
                                )
                            {
                                if (timeVal.Ticks > timeActstart.AddDays(1).Ticks) // volt hiba a dátum beírásánál?
                                {
                                    while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                    {
                                        timeActNextDaystart = timeActstart.AddDays(1);
                                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                        {
                                            if (i <= TelmeDor.Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                                        (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                            }
                                            timeAct[i] =
                                                new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                        timeActstart = timeActstart.AddDays(1);
                                        timeAct[iMessage.Ch] =
                                            new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                        timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                    }
                                    timeAct[iMessage.Ch] =
                                        new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                }

                                string spart;
                                string smax;
                                spart = "";
                                smax = "";
                                // START(Part: 5 )    START(Part: 1.3 )
                                if ((iMessage.Ps != null) && (iMessage.Ps.Length > 0))
                                {
                                    // The count is the run of digits just before "(", after
                                    // trailing spaces are removed, and the time is the text inside
                                    // the parentheses. Example: "PART 7(0:12:30)" gives count 7
                                    // and "0:12:30". When no digit precedes "(", Convert.ToInt32
                                    // gets "" and throws, and the catch skips the message. A run
                                    // too long for Int32 throws the same way.
                                    spart = iMessage.Ps;
                                    int ix1;
                                    ix1 = spart.IndexOf("(");
                                    if (ix1 > -1)
                                    {
                                        try
                                        {
                                            smax = spart.Substring(0, ix1);
                                            spart = spart.Substring(ix1 + 1);
                                            smax = smax.TrimEnd(' ');
                                            ix1 = smax.Length - 1;
                                            while (ix1 >= 0)
                                            {
                                                if ((smax[ix1] < '0') || (smax[ix1] > '9'))
                                                {
                                                    break;
                                                }
                                                ix1--;
                                            }
                                            smax = smax.Substring(ix1 + 1);
                                            int iicount;
                                            iicount = Convert.ToInt32(smax);
                                            // PartsNext runs only when the count differs from
                                            // lastPartscount, so a repeated count adds nothing.
                                            // Codes 0 and 9000 reset lastPartscount to -1 when
                                            // they open an item on an empty diagram, so the next
                                            // count is always reported. If TimeSpan.Parse throws,
                                            // the new count is already stored and is not retried.
                                            if (iicount != lastPartscount)
                                            {
                                                lastPartscount = iicount;
                                                ix1 = spart.IndexOf(")");
                                                if (ix1 > -1)
                                                {
                                                    spart = spart.Substring(0, ix1);
                                                }
                                                ix1 = 0;
                                                // Only the first ':' after the leading digits
                                                // becomes '.'. "0:12:30" becomes "0.12:30", which
                                                // TimeSpan.Parse reads as 0 days 12:30:00, and
                                                // "2:05:10" becomes 2 days 5 h 10 min.
                                                while (ix1 < spart.Length)
                                                {
                                                    if ((spart[ix1] < '0') || (spart[ix1] > '9'))
                                                    {
                                                        if (spart[ix1] != ':')
                                                        {
                                                            break;
                                                        }
                                                        spart = spart.Substring(0, ix1) + "." + spart.Substring(ix1 + 1);
                                                        break;
                                                    }
                                                    ix1++;
                                                }
                                                TimeSpan tPart; TimeSpan tstart;
                                                tPart = TimeSpan.Parse(spart);
                                                tstart = timeActstart.Subtract(timeActfirst);
                                                timeLogDiagram.PartsNext(iMessage.Ch, tPart.Ticks, true, (int)tstart.TotalDays + errorDayNr);
                                            }
                                        }
                                        catch
                                        {// lehet, hogy nem  START(Part: 65), vagy 1:56.45 START(Part: -34634523 ) formátum
                                         //lehet, hogy a felirat nem angol, akkor nem kijelezni nehány adatot
                                        }

                                    }
                                }
                                break;
                            }

                            // Outside Auto the message still opens a day item and handles rollover
                            // before channel 0 is powered on.
                            if (timeLogDiagram.Items.Count == 0) // akkor éppen új az időszelet
                            {// majd biztos lesz indítás!!!  azért ez most így van
                                timeLogDiagram.Items.Add(timeVal.ToString("yyyy.MM.dd"), timeVal.DayOfWeek == DayOfWeek.Sunday);
                                timeAct[0] = new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                timeActstart = timeAct[0];
                                for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                {
                                    timeAct[i] = timeAct[0];
                                }
                            }
                            if (timeVal.Ticks > timeActstart.AddDays(1).Ticks) // volt hiba a dátum beírásánál?
                            {
                                while (timeVal.Ticks > timeActstart.AddDays(1).Ticks)
                                {
                                    timeActNextDaystart = timeActstart.AddDays(1);
                                    // As in the rollover before the switch, Alarm cuts only
                                    // channel 0 at each midnight. Otherwise each real channel is
                                    // cut.
                                    if (lastState[0] == TelmeDor.TimeLogDiagram.TimeLogState.Alarm)
                                    {
                                        timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                           (timeActNextDaystart.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                        {
                                            timeAct[i] = new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                                        {
                                            if (i <= TelmeDor.Config.NumberOfRealChannels)
                                            {
                                                timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add((short)i, lastState[i],
                                                        (timeActNextDaystart.Ticks - timeAct[i].Ticks) / TimeSpan.TicksPerMillisecond, k);
                                            }
                                            timeAct[i] =
                                                new DateTime(timeActNextDaystart.Year, timeActNextDaystart.Month, timeActNextDaystart.Day, 0, 0, 0);
                                        }
                                    }
                                    timeActstart = timeActstart.AddDays(1);
                                    timeAct[iMessage.Ch] =
                                        new DateTime(timeActstart.Year, timeActstart.Month, timeActstart.Day, 0, 0, 0);
                                    timeLogDiagram.Items.Add(timeActstart.ToString("yyyy.MM.dd"), timeActstart.DayOfWeek == DayOfWeek.Sunday);
                                }
                                timeAct[iMessage.Ch] =
                                    new DateTime(timeVal.Year, timeVal.Month, timeVal.Day, 0, 0, 0);
                                if (iMessage.Ch == 1)
                                {
                                    timeAct[0] = timeAct[iMessage.Ch];
                                }
                            }
                            // This runs only for channel 0 at numeric value 0 with a day item
                            // present. Channel 0's segment is closed and it becomes PowerOn. Any
                            // channel still at value 0 also becomes PowerOn, and every channel's
                            // start moves to timeVal.
                            if (((int)lastState[0] != 0) || (timeLogDiagram.Items.Count <= 0))
                            {
                                break;
                            }
                            timeLogDiagram.Items[timeLogDiagram.Items.Count - 1].SubItems.Add(0, lastState[0],
                                        (timeVal.Ticks - timeAct[0].Ticks) / TimeSpan.TicksPerMillisecond, k);
                            timeAct[0] = timeVal;
                            lastState[0] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                            for (int i = 1; i <= TelmeDor.Config.NumberOfChannels; i++)
                            {
                                timeAct[i] = timeVal;
                                if ((int)lastState[i] == 0)
                                {
                                    lastState[i] = TelmeDor.TimeLogDiagram.TimeLogState.PowerOn;
                                }
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // Stored last so that the next call's clock-back test and close-outs use this
                // message's time. The end-of-input return and any caught exception skip this step.
                timeValLast = timeVal;
            }
            catch
            { }
        }

    }
}
