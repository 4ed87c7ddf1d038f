/*
 * Keeps a per-channel cache of the active M-code and G-code group values and raises an event for
 * each group whose value differs from the cache. Init sizes the static arrays from Direct.Config
 * and sets every M group to -1. RefreshMCoce and RefreshGCoce then compare incoming channel data
 * against the cache, store the new value first, and fire EventMCode or EventGCode with the
 * channel, the group index and the value. Channels not flagged in
 * Parameters.Params.ArrayChannelsUsed are skipped entirely. Handlers run through
 * AutoRefresh.MainControl.Invoke when that control is set, and are called directly otherwise.
 */
using System;

using AlnoTo.Direct;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.PLC;
using AlnoTo.Parameters;
using AlnoTo.PLC;
using AlnoTo.Channel;


namespace AlnoTo.Channel
{
    /// <summary>
    /// Class for the provision of modal information.
    /// </summary>
    public class ModalInfo
    {
        /// <summary>
        /// EventHandler for M-Code and G-Code
        /// </summary>
        public delegate void EventMCodeDelegate(int chIndex, int Group, int Value, EventArgs e);
        public delegate void EventGCodeDelegate(int chIndex, int Group, int Value, EventArgs e);

        /// <summary>
        /// Last M value per channel and group, with 16 groups per channel; it is -1 after Init, so
        /// the first refresh fires every group whose reported value is not -1.
        /// </summary>
        public static Int32[,] Mgroup;
        /// <summary>
        /// Last G value per channel and group, with columns up to Direct.Config.NumberOfGroupG;
        /// Init does not reset it, so a fresh array starts at 0 and a group that first reports 0
        /// raises no event.
        /// </summary>
        public static Int32[,] Ggroup;
        /// <summary>
        /// Last sub value of G group 14 per channel, or -1 when the reported value lay outside 0 to
        /// Direct.Config.NumberOfSubWorkOffset.
        /// </summary>
        public static Int32[] Ggroup14_P;

        /// <summary>
        /// Delegate für Event-Eigentschaften
        /// </summary>
        private static EventMCodeDelegate _rMCode;
        private static EventGCodeDelegate _rGCode;

        /// <summary>
        /// Must run before either refresh method, because those index the arrays without null
        /// checks. Arrays are only allocated while null, so a later change in channel or group
        /// count is not picked up, but every call resets Mgroup to -1.
        /// </summary>
        public static void Init()
        {
            if (Mgroup == null)
            {
                Mgroup = new int[Direct.Config.NumberOfChannels, 16];
            }
            if (Ggroup == null)
            {
                Ggroup = new int[Direct.Config.NumberOfChannels, Direct.Config.NumberOfGroupG];
            }
            if (Ggroup14_P == null)
            {
                Ggroup14_P = new int[Direct.Config.NumberOfChannels];
            }

            for (int i = 0; i < Direct.Config.NumberOfChannels; i++)
            {
                for (int j = 0; j < Mgroup.GetLength(1); j++)
                {
                    Mgroup[i, j] = -1;
                }
            }
        }

        /// <summary>
        /// Compares the fields MGR1 to MGR16 with cached columns 0 to 15 in order, so one call can
        /// fire up to sixteen events. Example: the cached MGR3 is 5 and the new data holds 7, so
        /// Mgroup[ch, 2] becomes 7 and the event receives (ch, 2, 7).
        /// </summary>
        public static void RefreshMCoce(int iChIndex, Direct.Channel.State.tMCode dataMCode)
        {
            if (Parameters.Params.ArrayChannelsUsed[iChIndex])
            {
                if (dataMCode.MGR1 != Mgroup[iChIndex, 0])
                {
                    // The cache is written before the event fires, so a handler reading Mgroup
                    // already sees the new value.
                    Mgroup[iChIndex, 0] = dataMCode.MGR1;
                    EventMCodeFire(iChIndex, 0, dataMCode.MGR1);
                }
                if (dataMCode.MGR2 != Mgroup[iChIndex, 1])
                {
                    Mgroup[iChIndex, 1] = dataMCode.MGR2;
                    EventMCodeFire(iChIndex, 1, dataMCode.MGR2);
                }
                if (dataMCode.MGR3 != Mgroup[iChIndex, 2])
                {
                    Mgroup[iChIndex, 2] = dataMCode.MGR3;
                    EventMCodeFire(iChIndex, 2, dataMCode.MGR3);
                }
                if (dataMCode.MGR4 != Mgroup[iChIndex, 3])
                {
                    Mgroup[iChIndex, 3] = dataMCode.MGR4;
                    EventMCodeFire(iChIndex, 3, dataMCode.MGR4);
                }
                if (dataMCode.MGR5 != Mgroup[iChIndex, 4])
                {
                    Mgroup[iChIndex, 4] = dataMCode.MGR5;
                    EventMCodeFire(iChIndex, 4, dataMCode.MGR5);
                }
                if (dataMCode.MGR6 != Mgroup[iChIndex, 5])
                {
                    Mgroup[iChIndex, 5] = dataMCode.MGR6;
                    EventMCodeFire(iChIndex, 5, dataMCode.MGR6);
                }
                if (dataMCode.MGR7 != Mgroup[iChIndex, 6])
                {
                    Mgroup[iChIndex, 6] = dataMCode.MGR7;
                    EventMCodeFire(iChIndex, 6, dataMCode.MGR7);
                }
                if (dataMCode.MGR8 != Mgroup[iChIndex, 7])
                {
                    Mgroup[iChIndex, 7] = dataMCode.MGR8;
                    EventMCodeFire(iChIndex, 7, dataMCode.MGR8);
                }
                if (dataMCode.MGR9 != Mgroup[iChIndex, 8])
                {
                    Mgroup[iChIndex, 8] = dataMCode.MGR9;
                    EventMCodeFire(iChIndex, 8, dataMCode.MGR9);
                }
                if (dataMCode.MGR10 != Mgroup[iChIndex, 9])
                {
                    Mgroup[iChIndex, 9] = dataMCode.MGR10;
                    EventMCodeFire(iChIndex, 9, dataMCode.MGR10);
                }
                if (dataMCode.MGR11 != Mgroup[iChIndex, 10])
                {
                    Mgroup[iChIndex, 10] = dataMCode.MGR11;
                    EventMCodeFire(iChIndex, 10, dataMCode.MGR11);
                }
                if (dataMCode.MGR12 != Mgroup[iChIndex, 11])
                {
                    Mgroup[iChIndex, 11] = dataMCode.MGR12;
                    EventMCodeFire(iChIndex, 11, dataMCode.MGR12);
                }
                if (dataMCode.MGR13 != Mgroup[iChIndex, 12])
                {
                    Mgroup[iChIndex, 12] = dataMCode.MGR13;
                    EventMCodeFire(iChIndex, 12, dataMCode.MGR13);
                }
                if (dataMCode.MGR14 != Mgroup[iChIndex, 13])
                {
                    Mgroup[iChIndex, 13] = dataMCode.MGR14;
                    EventMCodeFire(iChIndex, 13, dataMCode.MGR14);
                }
                if (dataMCode.MGR15 != Mgroup[iChIndex, 14])
                {
                    Mgroup[iChIndex, 14] = dataMCode.MGR15;
                    EventMCodeFire(iChIndex, 14, dataMCode.MGR15);
                }
                if (dataMCode.MGR16 != Mgroup[iChIndex, 15])
                {
                    Mgroup[iChIndex, 15] = dataMCode.MGR16;
                    EventMCodeFire(iChIndex, 15, dataMCode.MGR16);
                }
            }
        }

        /// <summary>
        /// Walks groups 0 to NumberOfGroupG - 1 and fires EventGCode for each changed group;
        /// gCodes.GGroup must hold at least that many entries.
        /// </summary>
        public static void RefreshGCoce(int iChIndex, Direct.Channel.State.ChGCode gCodes)
        {
            bool G14True = false;
            if (Parameters.Params.ArrayChannelsUsed[iChIndex])
            {
                for (int Gener = 0; Gener < Direct.Config.NumberOfGroupG; Gener++)
                {
                    // Reset for each group so that the forced fire below applies only to group 14.
                    G14True = false;
                    if (Gener == 14)
                    {
                        int value2 = gCodes.GGroup14_P;
                        // Out-of-range sub values collapse to -1. For example, with
                        // NumberOfSubWorkOffset 3, a reported 5 is stored as -1, and a later 5
                        // raises nothing because the cache already holds -1.
                        if (value2 < 0 || value2 > Direct.Config.NumberOfSubWorkOffset)
                        {
                            value2 = -1;
                        }
                        if (value2 != Ggroup14_P[iChIndex])
                        {
                            Ggroup14_P[iChIndex] = value2;
                            // A changed sub value forces the group 14 event even when the group
                            // value itself is unchanged; the event carries only the group value,
                            // so handlers read Ggroup14_P for the sub value.
                            G14True = true;
                        }
                    }
                    // With GGroup null, no group is stored or fired, although Ggroup14_P has
                    // already been updated above.
                    if (gCodes.GGroup != null && (Ggroup[iChIndex, Gener] != gCodes.GGroup[Gener] || G14True))
                    {
                        Ggroup[iChIndex, Gener] = gCodes.GGroup[Gener];
                        EventGCodeFire(iChIndex, Gener, gCodes.GGroup[Gener]);
                    }
                }
            }
        }
        #region [show code] public-Events

        #region [show code] eventM-Code
        /// <summary>
        /// Event wird ausgelöst bei der Änderung des aktiven M-Codes.<para/>
        /// Zu benutzen zusammen mit EventHandler xx_MCode()
        /// </summary>
        public static event EventMCodeDelegate EventMCode
        {
            add
            {
                _rMCode += value;
            }

            remove
            {
                _rMCode -= value;
            }
        }

        /// <summary>
        /// Does nothing without subscribers. Otherwise it passes the delegate and its four
        /// arguments, packed in an object array, to AutoRefresh.MainControl.Invoke, or calls it
        /// directly on the current thread when no control is set.
        /// </summary>
        private static void EventMCodeFire(int chIndex,int Group,int Value)
        {

            if (_rMCode != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rMCode, new object[] { chIndex, Group, Value, new EventArgs() });
                }
                else
                {
                    _rMCode(chIndex, Group, Value, new EventArgs());
                }
            }
        }
        #endregion

        #region [show code] eventG-Code
        /// <summary>
        /// Event wird ausgelöst bei der Änderung der aktiven G-Codes.<para/>
        /// Zu benutzen zusammen mit EventHandler xx_GCode()
        /// </summary>
        public static event EventGCodeDelegate EventGCode
        {
            add
            {
                _rGCode += value;
            }

            remove
            {
                _rGCode -= value;
            }
        }

        /// <summary>
        /// Same dispatch as EventMCodeFire, applied to the G-code handlers.
        /// </summary>
        private static void EventGCodeFire(int chIndex, int Group, int Value)
        {
            if (_rGCode != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rGCode, new object[] { chIndex, Group, Value, new EventArgs() });
                }
                else
                {
                    _rGCode(chIndex, Group, Value, new EventArgs());
                }
            }
        }

        #endregion
        #endregion
    }
}
