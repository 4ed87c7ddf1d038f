/*
 * Loads programs and single blocks into controller channels, mirrors each channel's running
 * program stack, and raises events when that stack changes. Init calls InitVariablesOnly to size
 * the static per-channel arrays, then seeds them from the controller. Each call to RefreshProg
 * then polls every used channel at three control indices, updates ChProgLevelMdiAut and
 * ChProgMsgPos, and fires the matching events only for values that differ from the stored ones.
 * SetProgramNameToRT and SetNewBlock check access rights, mode and file conditions before sending
 * anything, and SetNewBlock logs axis and spindle positions through SetMPosToLog first. Every
 * event is raised through AutoRefresh.MainControl when that control is set, and directly
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Common;
using AlnoTo.Parameters;

namespace AlnoTo.Channel
{
    /// <summary>
    /// All members are static, so the arrays below are one shared state for every caller of this
    /// class.
    /// </summary>
    public class Programs
    {
        #region			---------- variables -------------
        /// <summary>
        /// Program stack per channel and control index, sized [NumberOfChannels, 3]. Indexes 0 and
        /// 1 follow the aut flag of SetProgramName (false gives 0, true gives 1), and index 2 is
        /// the third slot that RefreshProg also polls. Each PrgList holds one RunPrgProp per
        /// nesting level, with index 0 as the main program. Whenever the level changes, RefreshProg
        /// trims or grows the list to ProgramLevel + 1 entries.
        /// </summary>
        public static Direct.Channel.Programs.RunPrgChAutMDI[,] ChProgLevelMdiAut;
        /// <summary>
        /// Last message value, level and start/end positions read by GetMsgValuePos for each
        /// [channel, control index]. RefreshProg compares against these so that EventProgramMsg
        /// fires only on a change. Init sets MsgValue to -1.
        /// </summary>
        public static Direct.Channel.Programs.RunPrgMsgPos[,] ChProgMsgPos;
        /// <summary>
        /// Message value and text stored by EventProgramMsgFire for the same [channel, control
        /// index] slots. Init resets them to -1 and an empty string.
        /// </summary>
        public static Direct.Channel.Programs.RunPrgMsgText[,] ChProgMsgText;
        /// <summary>
        /// Last block string accepted by SetNewBlock for each channel. It is written only after
        /// SetBlock reports success, so a failed send leaves the previous entry in place.
        /// </summary>
        public static string[] ActiveSingleBlock;
		#endregion
		
        /// <summary>
        /// Sends one block to a channel. Returns 1 on success or a negative code: -2 machine not
        /// on, -3 channel index out of range, -4 channel in none of JOG, INCR or HNDL, -5 Sbex set,
        /// -6 a block search state active, -1 the block was not accepted. The checks run in that
        /// order, so with the machine off even an invalid channel gives -2, and the range test
        /// comes before any ChMemState index. oErrMsg is written only for negative results. Channel
        /// numbers in the text are 1-based, so iChannel 0 shows as (CH1).
        /// </summary>
        public static int SetNewBlock(string sblock, int iChannel, ref string oErrMsg)
        {
            int r;

            if (!AlnoTo.Common.State.MchOn)
            {
                oErrMsg = Language.SBL_EStop;
                r = -2;
            }
            else if (iChannel >= 0 && iChannel < Config.NumberOfChannels)
            {
                // Blocks are only set in JOG, INCR and HNDL mode
                if (State.ChMemState[iChannel].Jog + State.ChMemState[iChannel].Incr + State.ChMemState[iChannel].Hndl <= 0)
                {
                    // The three mode flags are added together, so any one being positive lets the
                    // block pass; a sum of zero or less gives -4.
                    oErrMsg = Language.SBL_NoJog + " (CH" + (iChannel + 1) + ")";
                    r = -4;
                }
                else if (System.Convert.ToBoolean(State.ChMemState[iChannel].Sbex))
                {
                    // Any non-zero Sbex counts as set, because Convert.ToBoolean turns every
                    // non-zero number into true.
                    oErrMsg = Language.SBL_LastBlock + " (CH" + (iChannel + 1) + ")";
                    r = -5;
                }
                else if ((byte)BlockSearch.ChProgSearchState[iChannel].SearchState != 0)
                {
                    // Any search state other than 0 blocks the send, whatever its exact value.
                    oErrMsg = Language.SBL_NoSearchState + " (CH" + (iChannel + 1) + ")";
                    r = -6; // in search mode Skip is not allowed
                }
                else
                {
                    // The log entry is written before SetBlock is called, so it is sent whether or
                    // not the block is then accepted.
                    SetMPosToLog(iChannel);
                    // SetBlock's result is converted to bool, so any non-zero return counts as
                    // accepted and leads to r = 1.
                    if (System.Convert.ToBoolean(AlnoTo.Direct.Channel.Programs.SetBlock(iChannel, sblock)))
                    {
                        ActiveSingleBlock[iChannel] = sblock;
                        r = 1;
                    }
                    else
                    {
                        oErrMsg = Language.SBL_SendingError + " (CH" + (iChannel + 1) + ")";
                        r = -1;
                    }
                }
            }
            else
            {
                // Example: iChannel 5 with four configured channels gives "(CH6) <> CH1..CH4".
                oErrMsg = "(CH" + (iChannel + 1) + ") <> CH1..CH" + Config.NumberOfChannels;
                r = -3; // number of channel ist wrong)
            }
            return r;
        }

        /// <summary>
        /// Builds one text line holding every axis of the channel, its tool data and the spindles
        /// assigned to it, and sends it as a message stamped with the current local time. Each axis
        /// adds a piece such as " (Ø)X(▲►)=!12.3450(H2) (12.3400)". For a Mill channel the tool
        /// text is " T" plus the tool number; for a Lathe channel " H" and the length-correction
        /// cell follow; other channel types add no tool text. Any exception sends the same message
        /// with Nr 902 and the stack trace instead of Nr 400.
        /// </summary>
        public static void SetMPosToLog(int ChannelIndex)
        {
            // position and tool to log

            Messages.tMessage TMessage = new Messages.tMessage {
					T = Messages.tMsgT.SetWlg
					,Gr = 9
					,Nr = 400
					,Ind = 11
					,Ch = 1 + ChannelIndex
					,Year = DateTime.Now.Year
					,Month = DateTime.Now.Month
					,Day = DateTime.Now.Day
					,Hour = DateTime.Now.Hour
					,Min = DateTime.Now.Minute
					,Sec = DateTime.Now.Second
					,Ms = DateTime.Now.Millisecond         // Message send time
					,P = 0         // Priority 0 = no popup, 1 = popup confirm, 2 = popup reset emg
					,Pd = 0        // spare
					,Ps = ""};

            // Every access to a channel, axis or spindle array sits inside this try, so an
            // out-of-range ChannelIndex ends in the catch block and does not reach SetNewBlock.
            try
            {
                string sMText = "", sName = "", spText = "", spOffStr = "", spMerker = "", spMerkerAferLook = "", spTCOText1 = "";
                // iDstLen is the number of decimals used for positions and angles, one more than
                // the channel's increment setting. It drives both the "F" format and the change
                // threshold below. Example: ChIncrement 3 gives iDstLen 4 and format "F4".
                int iAxisGlIndex = 0, iDstLen = Params.ChIncrement[ChannelIndex] + 1, iLenIndx=0;
                double dPosValue  = 0, dDistValue = 0;
                byte bRes = 0;
                // faktor converts machine positions into the unit the channel currently works in
                // and stays 1 when no conversion applies. With the inch flag set and G group 6 at
                // 21 or 71 it becomes 25.4, so a machine value of 254.0 is shown as 10.0. With the
                // flag clear and group 6 at 20 or 70 it becomes 1/25.4, so 10.0 is shown as 254.0.
                double faktor = 1;
                if (ChannelIndex > -1 && Params.ChInchDet[ChannelIndex])
                {
                    if (ModalInfo.Ggroup[ChannelIndex, 6] == 21 || ModalInfo.Ggroup[ChannelIndex, 6] == 71)
                    {
                        faktor *= 25.4;
                    }
                }
                else if (ChannelIndex > -1 && !Params.ChInchDet[ChannelIndex])
                {
                    if (ModalInfo.Ggroup[ChannelIndex, 6] == 20 || ModalInfo.Ggroup[ChannelIndex, 6] == 70)
                    {
                        faktor /= 25.4;
                    }
                }
                // Walks the channel's axes in channel order. CalGlobalAxisIndex maps each one to
                // its global axis index; a negative index yields a placeholder such as " a2---"
                // instead of values.
                for (int i = 0; i < Positions.ChannelAxisList[ChannelIndex].Count; i++)
                {
                    iAxisGlIndex = Positions.CalGlobalAxisIndex(i, ChannelIndex);
                    if ((iAxisGlIndex > -1))
                    {
                        spText = "";
                        spTCOText1 = ""; // reset text
                        // sName starts as the display name and gains its markers and bracket
                        // before the value is attached.
                        sName = Params.Axis[iAxisGlIndex].DispName1;
                        // Decides the H text. A result of 1 with length index 0 drops it. A result
                        // of 1 with any other index, or any other result, leaves spText as "(H"
                        // plus the index.
                        bRes = Direct.Channel.ActiveToolComp.GetLengthIndex(ChannelIndex, i, ref iLenIndx);
                        if (bRes == 1)
                        {
                            if (iLenIndx == 0)
                                bRes = 0;
                        }
                        else
                        {
                            spText = " ret:" + bRes;
                            bRes = 1;
                        }
                        if (bRes == 1)
                        {
                            spText =  "(H" + iLenIndx.ToString() + ")";
                        }
                        // display warning "!" instead ""
                        if (!Measure.Axes.AxData[iAxisGlIndex].RefOk)
                        {
                            // A "!" in front of the value marks an axis whose RefOk flag is false.
                            spMerker = "!";
                        }
                        else
                        {
                            spMerker = "";
                        }
                        if (Measure.Axes.AxData[iAxisGlIndex].Status == Direct.Measure.Axes.PhysAxStates.AxLoopOpen) // open loop shown by marker
                        {
                            spOffStr = "▲";
                        }
                        else
                        {
                            spOffStr = "";
                        }
                        if ((Measure.Axes.AxData[iAxisGlIndex].MtnDis != 0)) // show direction
                        {
                            // The bracket is opened only when MtnDis is non-zero or the open-loop
                            // marker is set. MtnDis 1, 2 and 3 map to ►, ◄ and ▼, and any other
                            // non-zero value is written as its number. The ▲ marker always comes
                            // first inside the bracket, e.g. "X(▲◄)".
                            sName = sName + "(" + spOffStr;
                            switch (Measure.Axes.AxData[iAxisGlIndex].MtnDis)
                            {
                                case 1:
                                    {
                                        sName = sName + "►";
                                        break;
                                    }
                                case 2:
                                    {
                                        sName = sName + "◄";
                                        break;
                                    }
                                case 3:
                                    {
                                        sName = sName + "▼";
                                        break;
                                    }
                                default:
                                    {
                                        sName = sName + Measure.Axes.AxData[iAxisGlIndex].MtnDis;
                                        break;
                                    }
                            }

                            sName = sName + ")";
                        }
                        else if (spOffStr.Length > 0)
                        {
                            // Without a direction, the open-loop marker alone still gets its own
                            // bracket, e.g. "X(▲)".
                            sName = sName + "(" + spOffStr + ")";
                        }

                        // Machine_ActPos is the value shown. AxData ActPos is only compared
                        // against it, and printed in brackets when the two differ enough.
                        dPosValue = Positions.AxPosAllData[iAxisGlIndex].Machine_ActPos;

                        // Transformation absolute mm/inch --> direction inch/mm
                        if (!(Measure.Axes.AxData[iAxisGlIndex].Rotary) && !(faktor == 1d))
                        {
                            // Rotary axes keep their value; the mm/inch factor is applied to
                            // linear axes only.
                            dPosValue = dPosValue / faktor;
                        }

                        // Compute diameter
                        if ((Measure.Axes.AxData[iAxisGlIndex].Diam))
                        {
                            // For a diameter axis the compared value is doubled, and the label
                            // gets the "(Ø)" prefix. Example: a shown 40.0 against ActPos 20.0
                            // gives a difference of 0, while ActPos 19.9 gives 0.2.
                            dDistValue = dPosValue - (Measure.Axes.AxData[iAxisGlIndex].ActPos * 2d);
                            spTCOText1 = "(Ø)";
                        }
                        else
                        {
                            dDistValue = dPosValue - Measure.Axes.AxData[iAxisGlIndex].ActPos;
                        }

                        // Numbers are formatted with the current culture and each comma is then
                        // replaced by a point, so locales with a decimal comma still log a point.
                        sName = " " + spTCOText1 + sName + "=" + spMerker + dPosValue.ToString(("F" + iDstLen)).Replace(",", ".") + spText;

                        // The bracketed second value is added only when the difference exceeds ten
                        // units of the last shown decimal. With iDstLen 4 the limit is 10 / 10^4 =
                        // 0.001, so a difference of 0.0008 is hidden and 0.002 is shown.
                        if ((System.Math.Abs(dDistValue) > (10d / System.Math.Pow(10d, iDstLen))))
                        {
                            // Compute diameter
                            if ((Measure.Axes.AxData[iAxisGlIndex].Diam))
                            {
                                // For a diameter axis the bracketed value is the doubled ActPos,
                                // matching the doubled comparison above.
                                sName = sName + " (" + (Measure.Axes.AxData[iAxisGlIndex].ActPos * 2d).ToString(("F" + iDstLen)).Replace(",", ".") + ")";
                            }
                            else
                            {
                                sName = sName + " (" + Measure.Axes.AxData[iAxisGlIndex].ActPos.ToString(("F" + iDstLen)).Replace(",", ".") + ")";
                            }
                        }
                    }
                    else
                    {
                        sName = " a" + i + "---";                        // empty axis
                    }
                    // Each axis piece begins with a space, so simple concatenation keeps the
                    // pieces apart.
                    sMText = sMText + sName;                                 // string together all axes
                }

                // Export tool number and offset
                if ((Params.Channel[ChannelIndex].Type== Params.FormTypeEnum.Mill))
                    sMText = sMText + " T" + State.ChMemState[ChannelIndex].ToolNumber;
                else if ((Params.Channel[ChannelIndex].Type== Params.FormTypeEnum.Lathe))
                    sMText = sMText + " T" + State.ChMemState[ChannelIndex].ToolNumber + " H" + State.ChMemState[ChannelIndex].iLengthCorrCell;

                // export spindles
                for (int ChSp = 0; ChSp < Measure.Spindles.SpDataMem.Length; ChSp++)
                {
                    // A spindle is included only when it is marked used and its MyChannel, which
                    // is 1-based, equals ChannelIndex + 1. Spindles of other channels are skipped.
                    if (Params.ArraySpindlesUsed[ChSp] && (Measure.Spindles.SpDataMem[ChSp].MyChannel - 1 == ChannelIndex))
                    {
                        // display warning "!" instead ""
                        spMerker = "";
                        if (!Measure.Spindles.SpDataMem[ChSp].RefOk)
                        {
                            spMerker = "!";
                        }
                        spMerkerAferLook = "SS";  // other spindle
                        // The spindle index also serves as the index into Params.Spindle, so
                        // DispName1 and DispName2 come from that spindle's own entry.
                        iAxisGlIndex = ChSp;
                        if (iAxisGlIndex > -1)
                        {
                            spMerkerAferLook = Params.Spindle[iAxisGlIndex].DispName1;
                        }
                        // The speed NAkt is written with one decimal ("F1"), followed by the
                        // spindle's M code and its range, e.g. " S1=!1200.0 M3 M2".
                        sMText = sMText + " " + spMerkerAferLook + "=" + spMerker + Measure.Spindles.SpDataMem[ChSp].NAkt.ToString("F1").Replace(",", ".") + " M" + Measure.Spindles.SpDataMem[ChSp].MCode + " M" + Measure.Spindles.SpDataMem[ChSp].Range;
                        if (iAxisGlIndex > -1)
                        {
                            spMerkerAferLook = Params.Spindle[iAxisGlIndex].DispName2;
                        }
                        else
                        {
                            spMerkerAferLook = "CS";    // other spindle
                        }
                        // The θ suffix on the angle label appears whenever Status is anything
                        // other than AxLoopClosed.
                        if (Measure.Spindles.SpDataMem[ChSp].Status != Direct.Measure.Axes.PhysAxStates.AxLoopClosed)
                        {
                            spMerkerAferLook = spMerkerAferLook + "θ"; // not closed-loop
                        }
                        // The angle uses the same iDstLen decimals as the axes. A non-zero TCode
                        // follows as " T" plus the code.
                        sMText = sMText + " " + spMerkerAferLook + "=" + Measure.Spindles.SpDataMem[ChSp].Angle.ToString(("F" + iDstLen)).Replace(",", ".");
                        if ((Measure.Spindles.SpDataMem[ChSp].TCode != 0))
                        {
                            sMText = sMText + " T" + Measure.Spindles.SpDataMem[ChSp].TCode;
                        }
                    }
                }
                // Ps carries the whole line. On the normal path this is the only send.
                TMessage.Ps = sMText;
                Messages.SetMsgFromCSharp(TMessage);
            }
            catch (Exception ex)
            {
                // On failure the message keeps its header and time stamp but switches Nr to 902.
                // The partial text is replaced by " - " and the stack trace, so the log shows
                // where building the line failed.
                TMessage.Nr = 902;
                TMessage.Ps = "";
                TMessage.Ps += " - " + ex.StackTrace;
                Messages.SetMsgFromCSharp(TMessage);
            }
        }
		
        /// <summary>
        /// Allocates the four static arrays sized from Config.NumberOfChannels, each only if it is
        /// still null, so repeated calls keep existing contents. A later change of NumberOfChannels
        /// therefore does not resize them. The new [ , 3] arrays hold default-valued elements until
        /// Init fills PrgList and the message fields.
        /// </summary>
        public static void InitVariablesOnly()
        {
            if ((ChProgLevelMdiAut == null))
            {
                ChProgLevelMdiAut = new Direct.Channel.Programs.RunPrgChAutMDI[Config.NumberOfChannels, 3];
            }
            if ((ActiveSingleBlock == null))
            {
                ActiveSingleBlock = new string[Config.NumberOfChannels];
            }
            if ((ChProgMsgPos == null))
            {
                ChProgMsgPos = new Direct.Channel.Programs.RunPrgMsgPos[Config.NumberOfChannels, 3];
            }
            if ((ChProgMsgText== null))
            {
                ChProgMsgText = new Direct.Channel.Programs.RunPrgMsgText[Config.NumberOfChannels, 3];
            }
        }

        #region			---------- initialization --------
        /// <summary>
        /// Seeds program state for every channel and returns 0. For each used channel, indexes 1, 0
        /// and 2 each get a fresh single-entry PrgList holding the level-0 program name read for
        /// that index (empty when GetPrgName does not return 1). Each also gets IterNumber 1 and
        /// reset message slots. Unused channels get empty lists, so no PrgList is left null after
        /// this call.
        /// </summary>
        public static int Init()
        {
            // nach der Parameterinitialisierung ausgeführt
            int r = 0;

            // call only one time
            InitVariablesOnly();

            // Prg is one working value reused for all three indexes. Only ProgramName and
            // ProgramCharNumber are ever set here, so its other fields keep their default values.
            Direct.Channel.Programs.RunPrgProp Prg;
            Prg = default(Direct.Channel.Programs.RunPrgProp);
            int chindex = 0, pgmlevel = 0;
            bool mpf = false;
            string pgmName = "";
            // chindex, pgmlevel, mpf and bracketLevel only receive GetPrgName's extra outputs;
            // Init does not read them afterwards.
            int bracketLevel = -1;
            // readedIterNr stays 1 and becomes the starting IterNumber of every slot, whether the
            // channel is used or not.
            int readedIterNr = 1;

            for (int i = 0; i < Config.NumberOfChannels; i++)
            {

                if (Params.ArrayChannelsUsed[i])
                {


                    // level0
                    r= AlnoTo.Direct.Channel.Programs.GetPrgName(i, 1, 0, ref pgmName, ref chindex, ref pgmlevel, ref mpf, ref bracketLevel);
                    // A failed read leaves the level-0 entry with an empty name instead of
                    // skipping it, so each used channel's list ends with exactly one entry.
                    if (r != 1) pgmName = "";
                    Prg.ProgramCharNumber = 0;
                    Prg.ProgramName = pgmName;
                    if (ChProgLevelMdiAut[i, 1].PrgList == null)
                    {
                        ChProgLevelMdiAut[i, 1].PrgList = new System.Collections.Generic.List<Direct.Channel.Programs.RunPrgProp>();
                    }
                    else
                    {
                        ChProgLevelMdiAut[i, 1].PrgList.Clear();
                    }
                    ChProgLevelMdiAut[i, 1].PrgList.Add(Prg);
                    ChProgLevelMdiAut[i, 1].IterNumber = readedIterNr;

                    // Index 0 is read from the controller in the same way as index 1.
                    r= AlnoTo.Direct.Channel.Programs.GetPrgName(i, 0, 0, ref pgmName, ref chindex, ref pgmlevel, ref mpf, ref bracketLevel);
                    if (r != 1) pgmName = "";
                    Prg.ProgramCharNumber = 0;
                    Prg.ProgramName = pgmName;
                    if (ChProgLevelMdiAut[i, 0].PrgList != null)
                    {
                        ChProgLevelMdiAut[i, 0].PrgList.Clear();
                    }
                    else
                    {
                        ChProgLevelMdiAut[i, 0].PrgList = new System.Collections.Generic.List<Direct.Channel.Programs.RunPrgProp>(); ;
                    }

                    ChProgLevelMdiAut[i, 0].PrgList.Add(Prg);
                    ChProgLevelMdiAut[i, 0].IterNumber = readedIterNr;

                    // level1 Prog of level0
                    if (ChProgLevelMdiAut[i, 2].PrgList == null)
                    {
                        ChProgLevelMdiAut[i, 2].PrgList = new System.Collections.Generic.List<Direct.Channel.Programs.RunPrgProp>();
                    }
                    else
                    {
                        ChProgLevelMdiAut[i, 2].PrgList.Clear();
                    }
                    // Index 2 is read like the others. Unlike RefreshProg, Init does not blank its
                    // level-0 name.
                    r = AlnoTo.Direct.Channel.Programs.GetPrgName(i, 2, 0, ref pgmName, ref chindex, ref pgmlevel, ref mpf, ref bracketLevel);
                    if (r != 1) pgmName = "";
                    Prg.ProgramName = pgmName;
                    Prg.ProgramCharNumber = 0;

                    ChProgLevelMdiAut[i, 2].PrgList.Add(Prg);
                    ChProgLevelMdiAut[i, 2].IterNumber = readedIterNr;

                    for (int j = 0; j < 3; j++)    // for MDI , AUT and INTD 
                    {
                        // MsgValue -1 is the value that EventProgramMsgFire treats as no message.
                        // Position fields start at 0.
                        ChProgMsgPos[i, j].MsgLevel = 0;
                        ChProgMsgPos[i, j].MsgValue = -1;
                        ChProgMsgPos[i, j].MsgPosStart = 0;
                        ChProgMsgPos[i, j].MsgPosEnd = 0;

                        ChProgMsgText [i , j].MsgValue = -1;
                        ChProgMsgText [i , j].MsgText = "";

                    }
                }// used
                else
                {
                    for (int j = 0; j < 3; j++)    // for MDI , AUT and INTD 
                    {
                        // Unused channels get empty lists without any controller read. RefreshProg
                        // skips these channels, so their lists stay empty.
                        ChProgLevelMdiAut[i, j].PrgList = new System.Collections.Generic.List<Direct.Channel.Programs.RunPrgProp>();
                        ChProgLevelMdiAut[i, j].IterNumber = readedIterNr;

                    }
                }

            } // for channel

            // The GetPrgName results are not passed on; callers always see 0.
            return 0;
        }
        #endregion
		
        #region			---------- sending to RT ---------
        /// <summary>
        /// Returns 1 on success, 0 when the controller refused to change the program, -1/-2 on
        /// sending errors, -2/-3 when the AUT or MDI access protection is set, -4 for an
        /// unsupported extension, -5 for a bad path or a missing file,
        /// and -10 for an exception. The error text is set for every negative code except -4.
        /// </summary>
        public static int SetProgramNameToRT(bool aut, int chIndex, string filename, ref string errortext)
        {
            // r starts at 1 and stays non-negative only when the access check passes. The mapping
            // further down then works on the controller or file result.
            int r = 1;

            try
            {
                int iCh = chIndex;
                if (aut)
                {
                    // NCAccessProtect slot 8 blocks loading in AUT and slot 9 blocks loading in
                    // MDI. Only the mode chosen by aut is checked.
                    if (AlnoTo.Common.State.NCAccessProtect[8])
                    {
                        errortext = Language.AccessPlc + "\r\n" + Language.AccessPlc08_RUNAUT;
                        r = -2;
                    }
                }
                else
                {
                    if (AlnoTo.Common.State.NCAccessProtect[9])
                    {
                        errortext = Language.AccessPlc + "\r\n" + Language.AccessPlc09_RUNMDI;
                        r = -3;
                    }
                }
                if (r >= 0)
                {
                    // An empty file name sends an empty path, name and extension. On success,
                    // SetProgramName resets the slot to a single entry with an empty name. A null
                    // filename throws here and ends as -10.
                    if (filename.Length == 0)
                    {
                        // unload NC184 
                        r = SetProgramName(aut, iCh, "", "", "");

                    }
                    else
                    {
                        // The existence check runs before the path and extension checks, so a
                        // missing file gives -3 (reported as -5) even when its folder or extension
                        // would also be rejected.
                        FileInfo fi = new FileInfo(filename);
                        if (fi.Exists)
                        {

                            bool extok = false;
                            bool pathok = true;

                            // The folder is restricted only for an HMI client that is not in local
                            // mode. The directory text must begin with HMIClientClientName or with
                            // HMIDir_ProgDrive. IndexOf(...) == 0 is a case-sensitive prefix test,
                            // so a path that differs only in letter case fails.
                            if (Config.HMIClientMode && !Config.HMILocalMode)
                            {
                                pathok = false;
                                if (fi.Directory.ToString().IndexOf(Config.HMIClientClientName) == 0)
                                {
                                    pathok = true;
                                }
                                // check prog_drive even on clients as Client for SERVERLESS
                                if (!pathok)
                                {
                                    if (fi.Directory.ToString().IndexOf(Config.HMIDir_ProgDrive) == 0)
                                    {
                                        pathok = true;
                                    }
                                }
                            }

                            if (pathok)
                            {
                                // The extension is compared in lower case, so "PART.NC" passes.
                                // Any ending other than the four listed yields -4 and leaves
                                // errortext unchanged.
                                string pe = fi.Extension.ToLower();
                                if (pe == ".prg" || pe == ".velretor" || pe == ".nc" || pe == ".txt") extok = true;

                                if (extok)
                                {
                                    // The directory, name and extension keep their original case.
                                    // fi.Name already includes the extension, which is also passed
                                    // on separately.
                                    r = SetProgramName(aut, iCh, fi.Directory.FullName, fi.Name, fi.Extension);

                                }
                                else
                                {
                                    r = -4; // bad extension
                                }
                            }
                            else
                            {
                                // A bad path returns at once and skips the result mapping below,
                                // so -5 and this text stay exactly as set here.
                                errortext = string.Format(Language.ErrorProgBadPath, Config.HMIClientClientName, Config.HMIDir_ProgDrive);
                                r = -5; // bad path
                                return r;
                            }

                        }
                        else
                        {
                            // Here -3 means only that the local file is missing. An
                            // access-protection -3 never reaches the mapping, because the r >= 0
                            // test fails first.
                            r = -3; // file not found
                        }


                    }
                    // These codes are the controller's SetProgram results. A -3, from the
                    // controller or for a missing local file, is reported with the file name and
                    // turned into -5.
                    if (r == 0)
                    {
                        // 0 is the controller's refusal to change the program, not a failure to
                        // send.
                        errortext = Language.ErrorNoChangeProgRunText;
                    }
                    else if (r == -1 || r == -2)
                    {
                        errortext = Language.SBL_SendingError;
                    }
                    else if(r == -3)
                    {
                        errortext = Language.ExceptionFileNotFound + "\r\n" + filename;
                        r = -5;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from FileInfo on a malformed path, ends as -10 with
                // the exception message as error text.
                errortext = ex.Message;
                r = -10;
            }
            return r;
        }

        /// <summary>
        /// Sends path, name and extension to the controller for control index 0 (aut false) or 1
        /// (aut true) and returns its result unchanged. Only on 1 is the slot's PrgList reset to a
        /// single entry naming the full path, with char number 0, repeat 1 and EnList true, and
        /// EventSubLevel raised with level -1 for that index. Example: path C:\prog and A.nc are
        /// sent as C:\prog\ and stored as C:\prog\A.nc.
        /// </summary>
        private static int SetProgramName(bool aut, int iCh, string pathName, string filename, string extension)
        {
            // Convert.ToInt16(bool) yields 1 for true and 0 for false. That result is the control
            // index for both the controller call and ChProgLevelMdiAut.
            int PrgControlInd = System.Convert.ToInt16(aut);
            if ((pathName.Length > 0))
            {
                // A backslash is added only when missing, so a non-empty path always ends in \ and
                // the stored name is the path plus the file. An empty path stays empty.
                if (pathName[pathName.Length - 1] != '\\')
                {
                    pathName = pathName + "\\";
                }
            }
            int r = AlnoTo.Direct.Channel.Programs.SetProgram(iCh, PrgControlInd, pathName, filename, extension);
            if (r == 1)
            {
                // A null list is created rather than cleared, so this also works for a slot that
                // Init never filled.
                if (ChProgLevelMdiAut[iCh, PrgControlInd].PrgList == null)
                {
                    ChProgLevelMdiAut[iCh, PrgControlInd].PrgList = new System.Collections.Generic.List<Direct.Channel.Programs.RunPrgProp>();
                }
                else
                {
                    ChProgLevelMdiAut[iCh, PrgControlInd].PrgList.Clear();
                }
                Direct.Channel.Programs.RunPrgProp Prg;
                Prg = default(Direct.Channel.Programs.RunPrgProp);
                Prg.ProgramName = pathName + filename;
                Prg.ProgramCharNumber = 0;
                Prg.ProgramEnList = true;
                Prg.ProgramRepeatNumber = 1;

                ChProgLevelMdiAut[iCh, PrgControlInd].PrgList.Add(Prg);
                EventSubLevelFire(iCh, System.Convert.ToInt32(aut), -1);     // this load the new prog from lvl0 -1
            }
            return r;
        }
        #endregion
        #region			---------- Refresh RT Data -------
        /// <summary>
        /// Polls the controller for every used channel at each of the three control indexes and
        /// brings ChProgLevelMdiAut and ChProgMsgPos up to date. For each slot it derives a run
        /// flag, then reads the top level, program name, character position, repeats and iteration
        /// with GetPrgAndLevel. When the level changed, it rebuilds the level list and re-reads
        /// lower levels with GetPrgName. It then compares repeats, name, character number,
        /// iteration and run flag with the stored values and raises events only for what differs.
        /// Events are raised during the update, so a handler can see lower levels that are not yet
        /// re-read in the same call.
        /// </summary>
        public static void RefreshProg()
        {
            Direct.Channel.Programs.RunPrgProp Prg;
            Prg = default(Direct.Channel.Programs.RunPrgProp);
            int r = 0;
            // CbLevel, CbLevelLast and the four message values are declared once outside the loops
            // and passed by ref, so they are shared by every channel and control index within one
            // call.
            int CbLevel = -1;
            int CbLevelLast = 0;
            Byte plcpgmRun = 0;
            short MsgValue = 0;
            byte MsgLevel = 0;
            int MsgPosStart = 0;
            int MsgPosEnd = 0;

            for (int iCh = 0; iCh < Config.NumberOfChannels; iCh++)
            {
                if (Params.ArrayChannelsUsed[iCh])
                {

                    // *******************************  PlC prog allways third prog level 2
                    for (int prgControlInd = 0; prgControlInd < 3; prgControlInd++)
                    {
                        //   level1
                        int readedCharNr = 0;
                        // The values read from GetPrgAndLevel start fresh for every control index,
                        // unlike CbLevel above.
                        int readedProgLevel = 0;
                        int readedIterNr = -1;
                        int readedRepeats = 0;
                        bool readedEnL = true;
                        string readedProgname = "";

                        // Run flag for this index. When Start, Stop or INTD is set and the channel
                        // is in AUT or MDI, only the active mode's index runs (0 for MDI, 1 for
                        // AUT). Otherwise only index 1 runs, and only when INTD is set. Example:
                        // Stop 1 and Mdi 1 give 1 for index 0 and 0 for indexes 1 and 2; INTD 1
                        // alone gives 1 for index 1. Index 2 never gets 1 here.
                        plcpgmRun = 0;
                        if ((State.ChMemState[iCh].Start == 1 || State.ChMemState[iCh].Stop == 1 || State.ChMemState[iCh].INTD == 1))
                        {
                            plcpgmRun = 1;
                        }
                        if (plcpgmRun == 1 && (State.ChMemState[iCh].Aut == 1 || State.ChMemState[iCh].Mdi == 1))
                        {
                            plcpgmRun = 0;
                            if (prgControlInd == 0 && State.ChMemState[iCh].Mdi == 1) plcpgmRun = 1;
                            if (prgControlInd == 1 && State.ChMemState[iCh].Aut == 1) plcpgmRun = 1;
                        }
                        else
                        {
                            plcpgmRun = 0;
                            if (prgControlInd == 1 && State.ChMemState[iCh].INTD == 1) plcpgmRun = 1;
                        }

                        //
                        // *******************************   Main Prog name & Line cacl
                        r = AlnoTo.Direct.Channel.Programs.GetPrgAndLevel(iCh, prgControlInd, ref readedProgLevel, ref readedProgname, ref readedCharNr, ref readedRepeats, ref readedEnL, ref CbLevel, ref readedIterNr);
                        if (r == 1)
                        {
                            // For index 2 a level-0 name is blanked, so that index shows a name
                            // only for nested levels. The same blanking is applied when level 0 is
                            // re-read while the level grows.
                            if (prgControlInd == 2 && readedProgLevel == 0)
                            {
                                readedProgname = "";
                            }

                            //
                            bool warnEmg = false;
                            // actLastNrSet stays true when the level changed; on an unchanged
                            // level it is true only at level 0. It later gates the downward copy
                            // of character numbers.
                            bool actLastNrSet = true;

                            // A change of nesting level rebuilds the list. A drop trims it. A rise
                            // first refreshes the old top level and then appends entries up to the
                            // new one.
                            if (readedProgLevel != ChProgLevelMdiAut[iCh, prgControlInd].ProgramLevel)
                            {
                                //
                                if (!AlnoTo.Common.State.NcReady)
                                {
                                    // Any level change while NcReady is false sets warnEmg, which
                                    // raises EventEmgFire(4) at the end of this slot.
                                    warnEmg = true;
                                }
                                if ((readedProgLevel < ChProgLevelMdiAut[iCh, prgControlInd].ProgramLevel))
                                {
                                    // Trimming brings PrgList.Count down to readedProgLevel + 1.
                                    // Example: with levels 0 to 3 stored and a new level 1, the
                                    // entries for 3 and 2 are removed, and entry 1 keeps its
                                    // stored values until the comparisons below.
                                    while (ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Count > (readedProgLevel + 1))
                                    {
                                        ChProgLevelMdiAut[iCh, prgControlInd].PrgList.RemoveAt((ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Count - 1));
                                    }
                                }
                                else
                                {
                                    int l0charNr = 0;
                                    int l0rep = 0;
                                    int l0bL = -1;
                                    string l0pn = "";
                                    bool l0EnL = true;
                                    bool l0specCircle = false;
                                    // li is the previous top level, and PrgList[li] must already
                                    // exist for the comparison that follows.
                                    int li = ChProgLevelMdiAut[iCh, prgControlInd].ProgramLevel;
                                    // read main prog setup again
                                    r = AlnoTo.Direct.Channel.Programs.GetPrgName(iCh, prgControlInd, li, ref l0pn, ref l0charNr, ref l0rep, ref l0EnL, ref l0bL);
                                    if (r == 1)
                                    {
                                        if (prgControlInd == 2 && li == 0)
                                        {
                                            l0pn = "";
                                        }
                                        Prg.ProgramName = l0pn;
                                        Prg.ProgramCharNumber = l0charNr;
                                        Prg.ProgramRepeatNumber = l0rep;
                                        Prg.ProgramEnList = l0EnL;
                                        Prg.ProgramBracketLevel = l0bL;
                                        // compare
                                        if (l0pn != ChProgLevelMdiAut[iCh, prgControlInd].PrgList[li].ProgramName) l0specCircle = true;
                                        

                                        // The old top level is replaced, and line events are
                                        // raised, only when its name, character number or repeat
                                        // count differs from the controller. The empty branch is
                                        // the case with no difference.
                                        if (!(l0specCircle || l0charNr != ChProgLevelMdiAut[iCh, prgControlInd].PrgList[li].ProgramCharNumber ||
                                                                l0rep != ChProgLevelMdiAut[iCh, prgControlInd].PrgList[li].ProgramRepeatNumber))
                                        {
                                        }
                                        else
                                        {
                                            ChProgLevelMdiAut[iCh, prgControlInd].PrgList[li] = Prg;
                                            // These two events describe the old top level and
                                            // carry iteration 0, unlike the top-level event
                                            // further down, which carries readedIterNr.
                                            EventNewLineFire(iCh, prgControlInd, l0charNr, l0bL);
                                            EventNewLineLevelFire(iCh, prgControlInd, li, l0charNr, l0bL, 0);
                                        }
                                    }
                                    //
                                    //Add Prog levels if is not direct in MDI
                                    while ((ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Count < (readedProgLevel + 1)))
                                    {
                                        // Each pass appends one entry. Every new entry except the
                                        // last is filled from GetPrgName; the last is filled from
                                        // the GetPrgAndLevel values just below. Example: going
                                        // from level 0 to 2, index 1 is read from the controller
                                        // and index 2 takes the values already read. If a read
                                        // fails, that entry keeps its default values.
                                        ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Add(new Direct.Channel.Programs.RunPrgProp());
                                        // read prog and EN Level  
                                        if (readedProgLevel + 1 != ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Count)
                                        {
                                            r = AlnoTo.Direct.Channel.Programs.GetPrgName(iCh, prgControlInd, ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Count - 1, ref l0pn, ref l0charNr, ref l0rep, ref l0EnL, ref l0bL);
                                            if (r == 1)
                                            {
                                                if ((prgControlInd == 2 && ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Count - 1 == 0))
                                                {
                                                    l0pn = "";
                                                }
                                                Prg.ProgramName = l0pn;
                                                Prg.ProgramCharNumber = l0charNr;
                                                Prg.ProgramRepeatNumber = l0rep;
                                                Prg.ProgramEnList = l0EnL;
                                                Prg.ProgramBracketLevel = l0bL;
                                                ChProgLevelMdiAut[iCh, prgControlInd].PrgList[ChProgLevelMdiAut[iCh, prgControlInd].PrgList.Count - 1] = Prg;
                                            }
                                        }
                                    }

                                    // Set last pgmlevel values
                                    Prg.ProgramName = readedProgname;
                                    // The new top entry takes the GetPrgAndLevel values, with
                                    // CbLevel as its bracket level.
                                    Prg.ProgramCharNumber = readedCharNr;
                                    Prg.ProgramRepeatNumber = readedRepeats;
                                    Prg.ProgramEnList = readedEnL;
                                    Prg.ProgramBracketLevel = CbLevel;

                                    ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel] = Prg;

                                }

                                // ProgramLevel is set before the events fire, so handlers already
                                // see the new level.
                                ChProgLevelMdiAut[iCh, prgControlInd].ProgramLevel = readedProgLevel; // set top level
                                EventSubLevelFire(iCh, prgControlInd, readedProgLevel);

                                // The name events read the name from the stored list. After a drop
                                // in level, that is the entry kept from before, not
                                // readedProgname, which the name comparison below handles.
                                EventSubProgramFire(iCh, prgControlInd, ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramName);
                                EventSubProgramLevelFire(iCh, prgControlInd, readedProgLevel, ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramName);
                                EventNewLineFire(iCh, prgControlInd, readedCharNr, CbLevel);
                                EventNewLineLevelFire(iCh, prgControlInd, readedProgLevel, readedCharNr, CbLevel, readedIterNr);

                                // read other prog line
                                for (int i = (readedProgLevel - 1); (i > -1); i += -1)
                                {
                                    int l0charNr = 0;
                                    int l0rep = 0;
                                    int l0bL = -1;
                                    string l0pn = "";
                                    bool l0EnL = true;

                                    r = AlnoTo.Direct.Channel.Programs.GetPrgName(iCh, prgControlInd, i, ref l0pn, ref l0charNr, ref l0rep, ref l0EnL, ref l0bL);
                                    if (r == 1)
                                    {
                                        Prg.ProgramName = l0pn;
                                        Prg.ProgramCharNumber = l0charNr;
                                        Prg.ProgramRepeatNumber = l0rep;
                                        Prg.ProgramEnList = l0EnL;
                                        Prg.ProgramBracketLevel = l0bL;

                                        if (ChProgLevelMdiAut[iCh, prgControlInd].PrgList[i].ProgramCharNumber != l0charNr)
                                        {
                                            ChProgLevelMdiAut[iCh, prgControlInd].PrgList[i] = Prg;
                                            EventNewLineLevelFire(iCh, prgControlInd, i, l0charNr, l0bL, 0);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // readed prog level = channel CbLevel Last  
                                int CbLastInd = readedProgLevel - 1;
                                actLastNrSet = CbLastInd < 0; // after this always is the new Value readed
                                // Lower levels are also polled when the level is unchanged. As
                                // above, an entry is replaced and reported only when its character
                                // number differs, so a name or repeat change alone at these levels
                                // is not stored here.
                                for (int i = CbLastInd; (i > -1); i += -1)
                                {
                                    int l0charNr = 0;
                                    int l0rep = 0;
                                    int l0bL = -1;
                                    string l0pn = "";
                                    bool l0EnL = true;

                                    r = AlnoTo.Direct.Channel.Programs.GetPrgName(iCh, prgControlInd, i, ref l0pn, ref l0charNr, ref l0rep, ref l0EnL, ref l0bL);
                                    if (r == 1)
                                    {
                                        Prg.ProgramName = l0pn;
                                        Prg.ProgramCharNumber = l0charNr;
                                        Prg.ProgramRepeatNumber = l0rep;
                                        Prg.ProgramEnList = l0EnL;
                                        Prg.ProgramBracketLevel = l0bL;

                                        if (ChProgLevelMdiAut[iCh, prgControlInd].PrgList[i].ProgramCharNumber != l0charNr)
                                        {
                                            ChProgLevelMdiAut[iCh, prgControlInd].PrgList[i] = Prg;
                                            EventNewLineLevelFire(iCh, prgControlInd, i, l0charNr, l0bL, 0);
                                        }
                                    }

                                }
                            }

                            // set values on top level 
                            Prg.ProgramName = ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramName;
                            Prg.ProgramCharNumber = ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramCharNumber;
                            Prg.ProgramRepeatNumber = ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramRepeatNumber;
                            Prg.ProgramBracketLevel = ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramBracketLevel;
                            Prg.ProgramEnList = readedEnL;


                            // A changed repeat count at the top level updates IterNumber and
                            // stores the count. When the count rose (for example stored 1, read 2)
                            // on a nested level, the level just below is also re-read without an
                            // event. EventSubLevel fires for the current level in either case.
                            if (readedRepeats != ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramRepeatNumber)
                            {
                                // reset emg stop after open program
                                if (!AlnoTo.Common.State.NcReady)
                                {
                                    warnEmg = true;
                                }
                                ChProgLevelMdiAut[iCh, prgControlInd].IterNumber = readedIterNr;

                                bool lessRep = false;
                                if (Prg.ProgramRepeatNumber < readedRepeats)
                                {
                                    lessRep = true;
                                }
                                Prg.ProgramRepeatNumber = readedRepeats;
                                ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel] = Prg;

                                if ((readedProgLevel > 0 && lessRep))
                                {
                                    // set nr on lvl0 0
                                    int l0charNr = 0;
                                    int l0rep = 0;
                                    int l0bL = -1;
                                    string l0pn = "";
                                    bool l0EnL = true;
                                    Direct.Channel.Programs.RunPrgProp PrgPrev = default(Direct.Channel.Programs.RunPrgProp);

                                    r = AlnoTo.Direct.Channel.Programs.GetPrgName(iCh, prgControlInd, readedProgLevel - 1, ref l0pn, ref l0charNr, ref l0rep, ref l0EnL, ref l0bL);
                                    if (r == 1)
                                    {
                                        PrgPrev.ProgramName = l0pn;
                                        PrgPrev.ProgramCharNumber = l0charNr;
                                        PrgPrev.ProgramRepeatNumber = l0rep;
                                        PrgPrev.ProgramEnList = l0EnL;
                                        PrgPrev.ProgramBracketLevel = l0bL;
                                        ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel - 1] = PrgPrev;
                                    }

                                }
                                EventSubLevelFire(iCh, prgControlInd, readedProgLevel);
                            }

                            bool PgmChange = false;
                            // A changed name at the top level is stored and the two program events
                            // are raised. At level 0 it also raises EventSubLevel with -1 and
                            // forces the character-number step below when readedCharNr is above 0,
                            // even if the number equals the stored one.
                            if (readedProgname != ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramName)
                            {
                                // reset emg stop after open program
                                if (!AlnoTo.Common.State.NcReady)
                                {
                                    warnEmg = true;
                                }
                                ChProgLevelMdiAut[iCh, prgControlInd].IterNumber = readedIterNr;

                                Prg.ProgramName = readedProgname;
                                ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel] = Prg;
                                if (readedProgLevel == 0)
                                {
                                    EventSubLevelFire(iCh, prgControlInd, -1);     // this load the new prog from lvl0 -1
                                    PgmChange = readedCharNr > 0;   // update even charnr if level0 and charnr>0
                                }
                                EventSubProgramFire(iCh, prgControlInd, readedProgname);
                                EventSubProgramLevelFire(iCh, prgControlInd, readedProgLevel, readedProgname);
                            }

                            // Runs on a changed character number, or when forced by a level-0
                            // program change.
                            if (!(readedCharNr == ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel].ProgramCharNumber) || PgmChange)
                            {
                                // reset emg stop after open program
                                if (!AlnoTo.Common.State.NcReady)
                                {
                                    warnEmg = true;
                                }
                                ChProgLevelMdiAut[iCh, prgControlInd].IterNumber = readedIterNr;

                                // charLess needs actLastNrSet, and the copy below also needs a
                                // level above 0, so the copy can only run in a call where the
                                // level changed. Example: a return from level 2 to level 1, with
                                // 120 stored for level 1 and 40 read, gives charLess true.
                                bool charLess = actLastNrSet && Prg.ProgramCharNumber > readedCharNr;
                                Prg.ProgramCharNumber = readedCharNr;
                                Prg.ProgramBracketLevel = CbLevel;

                                ChProgLevelMdiAut[iCh, prgControlInd].PrgList[readedProgLevel] = Prg;
                                EventNewLineFire(iCh, prgControlInd, readedCharNr, CbLevel);
                                EventNewLineLevelFire(iCh, prgControlInd, readedProgLevel, readedCharNr, CbLevel, readedIterNr);

                                if ((readedProgLevel > 0 && charLess))
                                {
                                    // if is a GOTO only set the value from the top level in foreign level to avoid next change
                                    for (int i = readedProgLevel - 1; i > -1; i += -1)
                                    {
                                        // read the prog
                                        int l0charNr = 0;
                                        int l0rep = 0;
                                        int l0bL = -1;
                                        string l0pn = "";
                                        bool l0EnL = true;

                                        // Lower entries are updated here without any line event,
                                        // unlike the loops above.
                                        r = AlnoTo.Direct.Channel.Programs.GetPrgName(iCh, prgControlInd, i, ref l0pn, ref l0charNr, ref l0rep, ref l0EnL, ref l0bL);
                                        if (r == 1)
                                        {
                                            Prg.ProgramName = l0pn;
                                            Prg.ProgramCharNumber = l0charNr;
                                            Prg.ProgramRepeatNumber = l0rep;
                                            Prg.ProgramEnList = l0EnL;
                                            Prg.ProgramBracketLevel = l0bL;

                                            if (ChProgLevelMdiAut[iCh, prgControlInd].PrgList[i].ProgramCharNumber != l0charNr)
                                            {
                                                ChProgLevelMdiAut[iCh, prgControlInd].PrgList[i] = Prg;
                                            }
                                        }
                                    }
                                }
                            }

                            // The branches above already write readedIterNr into IterNumber, so
                            // this event fires only when the iteration alone changed.
                            if (readedIterNr != ChProgLevelMdiAut[iCh, prgControlInd].IterNumber)
                            {
                                ChProgLevelMdiAut[iCh, prgControlInd].IterNumber = readedIterNr;
                                EventNewLineLevelFire(iCh, prgControlInd, readedProgLevel, readedCharNr, CbLevel, readedIterNr);
                            }

                            // Event for ProgramRun
                            if (!(plcpgmRun == ChProgLevelMdiAut[iCh, prgControlInd].ProgramRun))
                            {
                                // ProgramRun holds the last run flag sent, so EventProgramRun
                                // fires only when plcpgmRun changes.
                                ChProgLevelMdiAut[iCh, prgControlInd].ProgramRun = plcpgmRun;
                                EventProgramRunFire(iCh, prgControlInd, plcpgmRun);
                            }

                            //
                            if (warnEmg)
                            {
                                //check_EMG_Input
                                AlnoTo.Common.State.EventEmgFire(4);
                            }
                        }

                        // *******************************  Get axis macros from level 0
                        r = AlnoTo.Direct.Channel.Programs.GetMacroLevelValue(iCh, prgControlInd, ref CbLevelLast);
                        // The macro level is stored only when the read succeeds and the value
                        // differs. No event is raised for it.
                        if ((r == 1 && CbLevelLast != ChProgLevelMdiAut[iCh, prgControlInd].MacroLevel))
                        {
                            ChProgLevelMdiAut[iCh, prgControlInd].MacroLevel = CbLevelLast;
                        }

                        // *******************************  PLC Message       
                        //
                        bool plcMsgRun = AlnoTo.Direct.Channel.Programs.GetMsgValuePos((sbyte)iCh, (sbyte)prgControlInd, ref MsgValue, ref MsgLevel, ref MsgPosStart, ref MsgPosEnd);
                        if (plcMsgRun)
                        {
                            // A difference in value, level, start or end position stores all four
                            // fields and raises EventProgramMsg once with the value.
                            if ((MsgValue != ChProgMsgPos[iCh, prgControlInd].MsgValue || MsgLevel != ChProgMsgPos[iCh, prgControlInd].MsgLevel ||
                                    MsgPosStart != ChProgMsgPos[iCh, prgControlInd].MsgPosStart || MsgPosEnd != ChProgMsgPos[iCh, prgControlInd].MsgPosEnd))
                            {
                                ChProgMsgPos[iCh, prgControlInd].MsgValue = MsgValue;
                                ChProgMsgPos[iCh, prgControlInd].MsgLevel = MsgLevel;
                                ChProgMsgPos[iCh, prgControlInd].MsgPosStart = MsgPosStart;
                                ChProgMsgPos[iCh, prgControlInd].MsgPosEnd = MsgPosEnd;
                                EventProgramMsgFire(iCh, prgControlInd, MsgValue);
                            }
                        }

                    }// end Plc prog

                }            // is channel used
            }            // all channels
        }
        #endregion

        #region			---------- diverse Events --------
        /// <summary>
        /// Line change on one nesting level. chModes is the control index 0 to 2. iterNr is 0 when
        /// a lower or previous level is reported, and the read iteration for the current top level.
        /// </summary>
        public delegate void EventNewLineLevelDelegate(int chIndex, int chModes, int levNumber, int charnumber, int bracketLevel, int iterNr);
        public static event EventNewLineLevelDelegate EventNewLineLevel;
        /// <summary>
        /// Each Fire method follows this pattern: nothing happens without subscribers; calls go
        /// through AutoRefresh.MainControl.Invoke when that control is set, and straight to the
        /// handlers on the calling thread otherwise.
        /// </summary>
        private static void EventNewLineLevelFire(int chIndex, int chModes, int levNumber, int number, int bracketLevel, int iterNr)
        {
            if (EventNewLineLevel != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke((Delegate)EventNewLineLevel, chIndex, chModes, levNumber, number, bracketLevel, iterNr);
                }
                else
                {
                    EventNewLineLevel(chIndex, chModes, levNumber, number, bracketLevel, iterNr);
                }
            }
        }

        /// <summary>
        /// Carries the program name of one level. RefreshProg raises it for the top level on a
        /// level change or a name change.
        /// </summary>
        public delegate void EventSubProgramLevelDelegate(int chIndex, int chModes, int levNumber, string ProgName);
        public static event EventSubProgramLevelDelegate EventSubProgramLevel;
        private static void EventSubProgramLevelFire(int chIndex, int chModes, int levNumber, string ProgName)
        {
            if (EventSubProgramLevel != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke((Delegate)EventSubProgramLevel, chIndex, chModes, levNumber, ProgName);
                }
                else
                {
                    EventSubProgramLevel(chIndex, chModes, levNumber, ProgName);
                }
            }
        }

        /// <summary>
        /// Line change without a level number. Every raise of it is paired with an
        /// EventNewLineLevel for the same data, but EventNewLineLevel is also raised alone for
        /// lower levels.
        /// </summary>
        public delegate void EventNewLineDelegate(int chIndex, int chModes, int charnumber, int bracketLevel, System.EventArgs e);
        public static event EventNewLineDelegate EventNewLine;
        private static void EventNewLineFire(int chIndex, int chModes, int number, int bracketLevel)
        {
            if (EventNewLine != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke((Delegate)EventNewLine, chIndex, chModes, number, bracketLevel, new System.EventArgs());
                }
                else
                {
                    EventNewLine(chIndex, chModes, number, bracketLevel, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Name-only counterpart of EventSubProgramLevel. Every raise of it is paired with one of
        /// those.
        /// </summary>
        public delegate void EventSubProgramDelegate(int chIndex, int chModes, string ProgName, System.EventArgs e);
        public static event EventSubProgramDelegate EventSubProgram;
        private static void EventSubProgramFire(int chIndex, int chModes, string ProgName)
        {
            if (EventSubProgram != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke((Delegate)EventSubProgram, chIndex, chModes, ProgName, new System.EventArgs());
                }
                else
                {
                    EventSubProgram(chIndex, chModes, ProgName, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Public, so it can also be raised from outside this class. chLevel -1 is passed after
        /// SetProgramName succeeds and when the level-0 name changes in RefreshProg.
        /// </summary>
        public delegate void EventSubLevelDelegate(int chIndex, int chModes, int chLevel, System.EventArgs e);
        public static event EventSubLevelDelegate EventSubLevel;
        public static void EventSubLevelFire(int chIndex, int chModes, int chLevel)
        {
            if (EventSubLevel != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke((Delegate)EventSubLevel, chIndex, chModes, chLevel, new System.EventArgs());
                }
                else
                {
                    EventSubLevel(chIndex, chModes, chLevel, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// chRun carries plcpgmRun, which is 0 or 1.
        /// </summary>
        public delegate void EventProgramRunDelegate(int chIndex, int chModes, int chRun, System.EventArgs e);
        public static event EventProgramRunDelegate EventProgramRun;
        private static void EventProgramRunFire(int chIndex, int chModes, int chRun)
        {
            if (EventProgramRun != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke((Delegate)EventProgramRun, chIndex, chModes, chRun, new System.EventArgs());
                }
                else
                {
                    EventProgramRun(chIndex, chModes, chRun, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Reuses EventProgramRunDelegate. Here the third argument is the message value, or -1 when
        /// no text was obtained.
        /// </summary>
        public static event EventProgramRunDelegate EventProgramMsg;
        /// <summary>
        /// Stores the message for the slot before raising the event, so ChProgMsgText is current
        /// when handlers run. For a value above -1 it fetches the text; if the fetch fails,
        /// handlers get -1 while the stored value stays the original. A value of 0 with empty text
        /// becomes -1 in both the store and the event. Example: value 3 with a failed fetch stores
        /// 3 and reports -1. Exceptions are swallowed, and the event is still raised.
        /// </summary>
        private static void EventProgramMsgFire(int chIndex, int chModes, int value)
        {
            try
            {
                // tempValue keeps the incoming value for the store, while value is what handlers
                // receive.
                int tempValue = value;
                string theMessage = "";
                int chMode = chModes;
                if (value > -1)
                {
                    byte lev = 0;
                    short iMessValue = -1;
                    if (!AlnoTo.Direct.Channel.Programs.GetMsgValueText((sbyte)chIndex, (sbyte)chModes, ref iMessValue, ref lev, ref theMessage))
                    {
                        value = -1;
                    }
                }
                // The zero test uses tempValue, so it applies even after a failed fetch has
                // already set value to -1.
                if (tempValue == 0)
                {
                    if ((theMessage == null) || (theMessage.Length == 0))
                    {
                        tempValue = -1;
                        value = -1;
                    }
                }
                ChProgMsgText [chIndex,chMode].MsgValue = tempValue;
                ChProgMsgText [chIndex ,chMode].MsgText = theMessage;

            }
            catch
            {
            }

            if (EventProgramMsg != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke((Delegate)EventProgramMsg, chIndex, chModes, value, new System.EventArgs());
                }
                else
                {
                    EventProgramMsg(chIndex, chModes, value, new System.EventArgs());
                }
            }
        }
        #endregion
    }
}
