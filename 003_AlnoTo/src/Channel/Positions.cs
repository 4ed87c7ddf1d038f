/*
 * Caches position and offset data for every used axis, plus per-channel tables that map
 * channel-local axis numbers to global axis indices and back. InitVariablesOnly sizes the shared
 * arrays and Init builds the maps from Direct.Channel.Positions; after that, RefreshPos fills
 * AxPosOffs and AxPosAllData either axis by axis or in one batched request in HMI client mode.
 * Each refresh path scales linear values for diameter display and the channel's mm/inch rule, and
 * folds the angles of modulo rotary axes into [0, CircVal). GetPosValue builds a single displayed
 * value from the cached offsets, with optional polar conversion. RefreshAxisChange and
 * RefreshCommonOffset poll for changes and raise static events, which run on
 * AutoRefresh.MainControl's thread when that control exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlnoTo.Channel
{
    /// <summary>
    ///     Diese Klasse umfasst alle Funktionen um die Ausgabe von Achspositionen
    /// </summary>
    public class Positions
    {
        /// <summary>
        ///     Internal struct to store each rotary definition.  
        /// </summary>
        public struct sRotInfo
        {
            /// <summary>
            /// Init sets this to 0 for each used channel and sets the four axis fields below to -2,
            /// a value distinct from both valid indices and the -1 used elsewhere for "none".
            /// </summary>
            public Double RotAng;
            public Int32 Ax1;
            public Int32 Ax2;
            public Int32 AxLog1;
            public Int32 AxLog2;
        }

        /// <summary>
        ///     Internal struct to store cylindrical definitions.
        /// </summary>
        public struct sCylindricalInfo
        {
            /// <summary>
            /// Init sets this to 0 for each used channel and sets the axis fields to -2.
            /// </summary>
            public Double CylSize;
            public Int32 Ax1;
            /// <summary>
            /// The refresh methods compare this with a global axis index: when a rotary axis equals
            /// Ax2 and its channel's modal group 21 holds 112, that axis's Cartesian values are
            /// scaled by the unit factor instead of reduced modulo CircVal.
            /// </summary>
            public Int32 Ax2;
            public Int32 AxLog1;
            public Int32 AxLog2;
        }

        public delegate void EventAxisChangeDelegate(int chIndex);
        /// <summary>
        /// Static multicast backing field, null until the first handler is added; += and -= combine
        /// and remove handlers, so a subscriber stays referenced until it unsubscribes.
        /// </summary>
        private static EventAxisChangeDelegate _rAxChange = null;
        public static event EventAxisChangeDelegate EventAxisChange
        {
            add
            {
                _rAxChange += value;
            }
            remove
            {
                _rAxChange -= value;
            }
        }
        /// <summary>
        /// Raises EventAxisChange for one channel and does nothing when no handler is attached.
        /// When AutoRefresh.MainControl is set, Control.Invoke runs the handlers synchronously on
        /// that control's thread and blocks the caller until they finish; otherwise they run on the
        /// calling thread.
        /// </summary>
        public static void EventAxisChangeFire(int chIndex)
        {
            if (_rAxChange != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rAxChange, new object[] { chIndex });
                else
                    _rAxChange(chIndex);
            }
        }


        public delegate void EventCommonOffsetIsDelegate(int chIndex, EventArgs e);
        private static EventCommonOffsetIsDelegate _rComOf = null;
        public static event EventCommonOffsetIsDelegate EventCommonOffsetIs
        {
            add
            {
                _rComOf += value;
            }
            remove
            {
                _rComOf -= value;
            }
        }
        /// <summary>
        /// Same dispatch rule as EventAxisChangeFire; each call passes a new, empty EventArgs
        /// together with the channel index.
        /// </summary>
        public static void EventCommonOffsetIsFire(int chIndex)
        {
            if (_rComOf != null)
            {
                if (AutoRefresh.MainControl != null)
                    AutoRefresh.MainControl.Invoke(_rComOf, new object[] { chIndex, new EventArgs() });
                else
                    _rComOf(chIndex, new EventArgs());
            }
        }



        /// <summary>
        ///     An array of lists of the global axis number for all local axes on each channel...
        /// </summary>
        public static List<List<int>> ChannelAxisList = new List<List<int>>();
        /// <summary>
        /// Parallel to ChannelAxisList: for each channel, the second id that GetAxisProp returns
        /// for each local axis, read through CalGlobalAxisOriginIndex. Only Init fills it;
        /// RefreshAxisChange leaves it as it is.
        /// </summary>
        public static List<List<int>> ChannelAxisOriginList = new List<List<int>>();

        /// <summary>
        ///     The global plane definitions for the cartesian position, for each channel...
        /// </summary>
        public static string[] PlaneInfo = null;

        /// <summary>
        ///     Basic rotary calculation information for all available channel...
        /// </summary>
        public static sRotInfo[] BasicRotInfo = null;

        /// <summary>
        ///     Basic cylindrical calculation information for all available channel...
        /// </summary>
        public static sCylindricalInfo[] CylindricalInfo = null;

        /// <summary>
        /// Reverse map from global axis index to owning channel, -1 when no channel lists the axis.
        /// It is sized from NumberOfAxes at type initialisation and reset by Init. When two
        /// channels list the same axis, the one processed later overwrites the entry, which in Init
        /// is the higher channel index.
        /// </summary>
        public static int[] ChannelToGlobalAxis = new int[Direct.Config.NumberOfAxes];



        /// <summary>
        ///     Diese Variable enthält die Daten für alle im System aktuell zur Verfügung stehenden Achspositionen
        /// </summary>
        public static Direct.Channel.Positions.tAxPosOffs[] AxPosOffs = null;
        /// <summary>
        /// Per global axis, the full position record after the unit and modulo corrections applied
        /// by the refresh methods. It stays null until InitVariablesOnly runs, so RefreshPos needs
        /// that call first.
        /// </summary>
        public static Direct.Channel.Positions.sAxisData[] AxPosAllData = null;

        /// <summary>
        /// Per channel, whether the last RefreshCommonOffset found a nonzero work offset on any of
        /// the channel's axes. A change in this flag is what triggers EventCommonOffsetIs.
        /// </summary>
        public static bool[] CommonOffsetIs = null;

        /// <summary>
        ///     Update the non-interface articial memory...
        /// </summary>
        public static void RefreshPos()
        {
            // An INtimeLocal interface always takes the single-axis path, even in HMI client mode.
            // Only other interface types check HMIClientMode to choose the batched path.
            if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                RefreshPosSingle();
            else if (Direct.Config.HMIClientMode)
            {
                RefreshPosMulti();
            }
            else
                RefreshPosSingle();
        }



        /// <summary>
        /// Kept between RefreshPosMulti calls: the offset buffer and the list of used global axis
        /// indices sent in each batch. Both are built once, on the first call, from ArrayAxisUsed.
        /// </summary>
        static Direct.Channel.Positions.tAxPosOffs[] multiDataPosOff = null;
        static int[] multiAxIdx = null;
        /// <summary>
        ///     Update the non-interface articial memory...
        /// </summary>
        public static unsafe void RefreshPosSingle()
        {
            // Scratch structs reused for every axis on the non-INtimeLocal path; each read fills
            // them before they are copied into the shared arrays.
            Direct.Channel.Positions.tAxPosOffs dataPosOff = new Direct.Channel.Positions.tAxPosOffs();
            Direct.Channel.Positions.sAxisData dataPosData = new Direct.Channel.Positions.sAxisData();

            int ch = -1;

            // Every global axis is visited, but unused ones are skipped, so their entries in
            // AxPosOffs and AxPosAllData keep whatever they held before.
            for (Int32 i = 0; i < Direct.Config.NumberOfAxes; i++)
            {
                if (Parameters.Params.ArrayAxisUsed[i])
                {
                    // -1 when no channel owns the axis. Every channel-based rule below is guarded
                    // by ch > -1, so an unowned axis gets only the diameter factor.
                    ch = GetChannelFromGlobalAxis(i);

                    if (Interface.CommInterfaceType == Interface.eVELRETORRtType.INtimeLocal)
                    {
                        // Local INtime data are copied straight out of memory through pointers,
                        // which is why the method is unsafe. The copies are then corrected in
                        // place inside the shared arrays.
                        AxPosOffs[i] = *Measure.AxesInternal.GetPtrChPos(i);
                        AxPosAllData[i] = *Measure.AxesInternal.GetPtrChAllPos(i);

                        // Display factor: 2 for diameter axes, else 1. It is then multiplied by
                        // 25.4 when ChInchDet is set and group 6 holds 21 or 71, or divided by
                        // 25.4 when ChInchDet is clear and group 6 holds 20 or 70. Example: a
                        // diameter axis with ChInchDet set and group 6 = 21 gets 2 × 25.4 = 50.8;
                        // with ChInchDet clear and group 6 = 20 it gets 2 / 25.4 ≈ 0.0787.
                        Double fInchFak = 1;

                        if (Measure.Axes.AxData[i].Diam)
                            fInchFak = 2;

                        // mm or inch measurement system
                        if (ch > -1 && Parameters.Params.ChInchDet[ch])
                        {
                            if ((ModalInfo.Ggroup[ch, 6] == 21) || (ModalInfo.Ggroup[ch, 6] == 71))
                                fInchFak *= 25.4;
                        }
                        // This test and the one above check opposite values of ChInchDet, so at
                        // most one of the 25.4 adjustments applies.
                        if (ch > -1 && (!Parameters.Params.ChInchDet[ch]))
                        {
                            if ((ModalInfo.Ggroup[ch, 6] == 20) || (ModalInfo.Ggroup[ch, 6] == 70))
                                fInchFak /= 25.4;
                        }
                        // For linear axes every position, distance-to-go, correction, measured and
                        // limit field is scaled; when the factor is exactly 1 the values are kept
                        // as read.
                        if (!Measure.Axes.AxData[i].Rotary)
                        {
                            if (fInchFak != 1)
                            {   // Unit (mm/inch) fix...
                                AxPosAllData[i].Abs5D_ActPos = fInchFak * AxPosAllData[i].Abs5D_ActPos;
                                AxPosAllData[i].Abs5D_DistToGo = fInchFak * AxPosAllData[i].Abs5D_DistToGo;
                                AxPosAllData[i].Abs5D_EndPos = fInchFak * AxPosAllData[i].Abs5D_EndPos;
                                AxPosAllData[i].Abs5D_ToolRadCorr = fInchFak * AxPosAllData[i].Abs5D_ToolRadCorr;
                                AxPosAllData[i].AbsAxPar_ActPos = fInchFak * AxPosAllData[i].AbsAxPar_ActPos;
                                AxPosAllData[i].AbsAxPar_DistToGo = fInchFak * AxPosAllData[i].AbsAxPar_DistToGo;
                                AxPosAllData[i].AbsAxPar_EndPos = fInchFak * AxPosAllData[i].AbsAxPar_EndPos;
                                AxPosAllData[i].AbsAxPar_ToolRadCorr = fInchFak * AxPosAllData[i].AbsAxPar_ToolRadCorr;
                                AxPosAllData[i].Cartesian_ActPos = fInchFak * AxPosAllData[i].Cartesian_ActPos;
                                AxPosAllData[i].Cartesian_DistToGo = fInchFak * AxPosAllData[i].Cartesian_DistToGo;
                                AxPosAllData[i].Cartesian_EndPos = fInchFak * AxPosAllData[i].Cartesian_EndPos;
                                AxPosAllData[i].Machine_ActPos = fInchFak * AxPosAllData[i].Machine_ActPos;
                                AxPosAllData[i].Machine_DistToGo = fInchFak * AxPosAllData[i].Machine_DistToGo;
                                AxPosAllData[i].Machine_EndPos = fInchFak * AxPosAllData[i].Machine_EndPos;
                                AxPosAllData[i].Meas_ComPos = fInchFak * AxPosAllData[i].Meas_ComPos;
                                AxPosAllData[i].LimitPos = fInchFak * AxPosAllData[i].LimitPos;
                                AxPosAllData[i].LimitNeg = fInchFak * AxPosAllData[i].LimitNeg;
                            }
                        }
                        else
                        {   // Rotary
                            // Only a CircVal above 0 enables the modulo handling; a rotary axis
                            // with 0 or a negative CircVal keeps its data unchanged, without unit
                            // scaling.
                            Double fCirc = Measure.Axes.AxData[i].CircVal;
                            // False only when the channel is valid, its group 21 holds 112 and
                            // this axis is the channel's cylindrical Ax2. In that case the axis's
                            // Cartesian values are scaled like lengths instead of being wrapped.
                            // The ch < 0 test comes first, so CylindricalInfo is never indexed
                            // with -1.
                            Boolean bAxFormatOff =
                                    (ch < 0) ||
                                    (ModalInfo.Ggroup[ch, 21] != 112) ||
                                    (i != CylindricalInfo[ch].Ax2);
                            if (fCirc > 0)
                            {   // Rotary Axis with modulo enable
                                // C# % keeps the sign of the dividend, so 725 % 360 = 5 and -30 %
                                // 360 = -30; the checks below turn -30 into 330. DistToGo fields
                                // are not wrapped.
                                AxPosAllData[i].Abs5D_ActPos = AxPosAllData[i].Abs5D_ActPos % fCirc;
                                AxPosAllData[i].Abs5D_EndPos = AxPosAllData[i].Abs5D_EndPos % fCirc;
                                AxPosAllData[i].AbsAxPar_ActPos = AxPosAllData[i].AbsAxPar_ActPos % fCirc;
                                AxPosAllData[i].AbsAxPar_EndPos = AxPosAllData[i].AbsAxPar_EndPos % fCirc;
                                if (bAxFormatOff)
                                {   // no cylindrical move
                                    AxPosAllData[i].Cartesian_ActPos = AxPosAllData[i].Cartesian_ActPos % fCirc;
                                    AxPosAllData[i].Cartesian_EndPos = AxPosAllData[i].Cartesian_EndPos % fCirc;
                                }
                                else
                                /* Unit(mm**inch) fix */
                                if (fInchFak != 1)
                                {
                                    // Reached only when bAxFormatOff is false and fInchFak is not
                                    // 1, because the else above binds to this if. The cylindrical
                                    // axis's Cartesian values and both tool radius corrections are
                                    // scaled and not reduced modulo CircVal.
                                    AxPosAllData[i].Cartesian_ActPos = fInchFak * AxPosAllData[i].Cartesian_ActPos;
                                    AxPosAllData[i].Cartesian_DistToGo = fInchFak * AxPosAllData[i].Cartesian_DistToGo;
                                    AxPosAllData[i].Cartesian_EndPos = fInchFak * AxPosAllData[i].Cartesian_EndPos;
                                    AxPosAllData[i].Abs5D_ToolRadCorr = fInchFak * AxPosAllData[i].Abs5D_ToolRadCorr;
                                    AxPosAllData[i].AbsAxPar_ToolRadCorr = fInchFak * AxPosAllData[i].AbsAxPar_ToolRadCorr;
                                }
                                // Machine positions are wrapped whatever bAxFormatOff says.
                                AxPosAllData[i].Machine_ActPos = AxPosAllData[i].Machine_ActPos % fCirc;
                                AxPosAllData[i].Machine_EndPos = AxPosAllData[i].Machine_EndPos % fCirc;

                                // Adds one circle to a negative remainder, so every wrapped value
                                // ends in [0, CircVal); values already in range are left alone.
                                if (AxPosAllData[i].Abs5D_ActPos < 0)
                                    AxPosAllData[i].Abs5D_ActPos += fCirc;
                                if (AxPosAllData[i].Abs5D_EndPos < 0)
                                    AxPosAllData[i].Abs5D_EndPos += fCirc;

                                if (AxPosAllData[i].AbsAxPar_ActPos < 0)
                                    AxPosAllData[i].AbsAxPar_ActPos += fCirc;
                                if (AxPosAllData[i].AbsAxPar_EndPos < 0)
                                    AxPosAllData[i].AbsAxPar_EndPos += fCirc;

                                // Only Cartesian values that were wrapped get shifted; scaled
                                // cylindrical values may stay negative.
                                if (bAxFormatOff && AxPosAllData[i].Cartesian_ActPos < 0)
                                    AxPosAllData[i].Cartesian_ActPos += fCirc;
                                if (bAxFormatOff && AxPosAllData[i].Cartesian_EndPos < 0)
                                    AxPosAllData[i].Cartesian_EndPos += fCirc;

                                if (AxPosAllData[i].Machine_ActPos < 0)
                                    AxPosAllData[i].Machine_ActPos += fCirc;
                                if (AxPosAllData[i].Machine_EndPos < 0)
                                    AxPosAllData[i].Machine_EndPos += fCirc;
                            }
                        }
                    }
                    else
                    {
                        // Convert.ToBoolean turns any nonzero return into true; only then is the
                        // offset record copied, otherwise the previous AxPosOffs entry stays.
                        if (Convert.ToBoolean(Direct.Channel.Positions.GetOffsetsAndRemaind(i, ref dataPosOff)))
                            AxPosOffs[i] = dataPosOff;

                        // Channel -1 with the global axis index. Only a NoError result lets the
                        // corrected copy replace the cached entry.
                        Int32 errPos = Direct.Channel.Positions.GetAxisPosition(-1, i, ref dataPosData);
                        if (errPos == (Int32)Direct.Channel.Positions.eChError.NoError)
                        {
                            // Same factor rules as in the INtimeLocal branch, here applied to the
                            // local copy before it is stored.
                            Double fInchFak = 1;

                            if (Measure.Axes.AxData[i].Diam)
                                fInchFak = 2;

                            // mm or inch measurement system
                            if (ch > -1 && Parameters.Params.ChInchDet[ch])
                            {
                                if ((ModalInfo.Ggroup[ch, 6] == 21) || (ModalInfo.Ggroup[ch, 6] == 71))
                                    fInchFak *= 25.4;
                            }
                            if (ch > -1 && (!Parameters.Params.ChInchDet[ch]))
                            {
                                if ((ModalInfo.Ggroup[ch, 6] == 20) || (ModalInfo.Ggroup[ch, 6] == 70))
                                    fInchFak /= 25.4;
                            }
                            if (!Measure.Axes.AxData[i].Rotary)
                            {
                                if (fInchFak != 1)
                                {   // Unit (mm/inch) fix...
                                    dataPosData.Abs5D_ActPos = fInchFak * dataPosData.Abs5D_ActPos;
                                    dataPosData.Abs5D_DistToGo = fInchFak * dataPosData.Abs5D_DistToGo;
                                    dataPosData.Abs5D_EndPos = fInchFak * dataPosData.Abs5D_EndPos;
                                    dataPosData.Abs5D_ToolRadCorr = fInchFak * dataPosData.Abs5D_ToolRadCorr;
                                    dataPosData.AbsAxPar_ActPos = fInchFak * dataPosData.AbsAxPar_ActPos;
                                    dataPosData.AbsAxPar_DistToGo = fInchFak * dataPosData.AbsAxPar_DistToGo;
                                    dataPosData.AbsAxPar_EndPos = fInchFak * dataPosData.AbsAxPar_EndPos;
                                    dataPosData.AbsAxPar_ToolRadCorr = fInchFak * dataPosData.AbsAxPar_ToolRadCorr;
                                    dataPosData.Cartesian_ActPos = fInchFak * dataPosData.Cartesian_ActPos;
                                    dataPosData.Cartesian_DistToGo = fInchFak * dataPosData.Cartesian_DistToGo;
                                    dataPosData.Cartesian_EndPos = fInchFak * dataPosData.Cartesian_EndPos;
                                    dataPosData.Machine_ActPos = fInchFak * dataPosData.Machine_ActPos;
                                    dataPosData.Machine_DistToGo = fInchFak * dataPosData.Machine_DistToGo;
                                    dataPosData.Machine_EndPos = fInchFak * dataPosData.Machine_EndPos;
                                    dataPosData.Meas_ComPos = fInchFak * dataPosData.Meas_ComPos;
                                    dataPosData.LimitPos = fInchFak * dataPosData.LimitPos;
                                    dataPosData.LimitNeg = fInchFak * dataPosData.LimitNeg;
                                }
                            }
                            else
                            {   // Rotary
                                // Same modulo, scaling and shift logic as the INtimeLocal branch,
                                // applied to dataPosData.
                                Double fCirc = Measure.Axes.AxData[i].CircVal;
                                Boolean bAxFormatOff =
                                        (ch < 0) ||
                                        (ModalInfo.Ggroup[ch, 21] != 112) ||
                                        (i != CylindricalInfo[ch].Ax2);
                                if (fCirc > 0)
                                {   // Rotary Axix with modulo enable
                                    dataPosData.Abs5D_ActPos = dataPosData.Abs5D_ActPos % fCirc;
                                    dataPosData.Abs5D_EndPos = dataPosData.Abs5D_EndPos % fCirc;
                                    dataPosData.AbsAxPar_ActPos = dataPosData.AbsAxPar_ActPos % fCirc;
                                    dataPosData.AbsAxPar_EndPos = dataPosData.AbsAxPar_EndPos % fCirc;
                                    if (bAxFormatOff)
                                    {   // no cylindrical move
                                        dataPosData.Cartesian_ActPos = dataPosData.Cartesian_ActPos % fCirc;
                                        dataPosData.Cartesian_EndPos = dataPosData.Cartesian_EndPos % fCirc;
                                    }
                                    else
                                    /* Unit(mm**inch) fix */
                                    if (fInchFak != 1)
                                    {
                                        dataPosData.Cartesian_ActPos = fInchFak * dataPosData.Cartesian_ActPos;
                                        dataPosData.Cartesian_DistToGo = fInchFak * dataPosData.Cartesian_DistToGo;
                                        dataPosData.Cartesian_EndPos = fInchFak * dataPosData.Cartesian_EndPos;
                                        dataPosData.Abs5D_ToolRadCorr = fInchFak * dataPosData.Abs5D_ToolRadCorr;
                                        dataPosData.AbsAxPar_ToolRadCorr = fInchFak * dataPosData.AbsAxPar_ToolRadCorr;
                                    }
                                    dataPosData.Machine_ActPos = dataPosData.Machine_ActPos % fCirc;
                                    dataPosData.Machine_EndPos = dataPosData.Machine_EndPos % fCirc;

                                    if (dataPosData.Abs5D_ActPos < 0)
                                        dataPosData.Abs5D_ActPos += fCirc;
                                    if (dataPosData.Abs5D_EndPos < 0)
                                        dataPosData.Abs5D_EndPos += fCirc;

                                    if (dataPosData.AbsAxPar_ActPos < 0)
                                        dataPosData.AbsAxPar_ActPos += fCirc;
                                    if (dataPosData.AbsAxPar_EndPos < 0)
                                        dataPosData.AbsAxPar_EndPos += fCirc;

                                    if (bAxFormatOff && dataPosData.Cartesian_ActPos < 0)
                                        dataPosData.Cartesian_ActPos += fCirc;
                                    if (bAxFormatOff && dataPosData.Cartesian_EndPos < 0)
                                        dataPosData.Cartesian_EndPos += fCirc;

                                    if (dataPosData.Machine_ActPos < 0)
                                        dataPosData.Machine_ActPos += fCirc;
                                    if (dataPosData.Machine_EndPos < 0)
                                        dataPosData.Machine_EndPos += fCirc;
                                }
                            }
                            // Stored only after every correction has been applied to the local
                            // copy.
                            AxPosAllData[i] = dataPosData;
                        }
                        else
                        {
                            // On a read error the four ActPos fields become NaN and the matching
                            // DistToGo fields receive the error code. EndPos, Machine_DistToGo and
                            // the remaining fields keep their earlier values.
                            AxPosAllData[i].Abs5D_ActPos = double.NaN;
                            AxPosAllData[i].Abs5D_DistToGo = errPos;
                            AxPosAllData[i].AbsAxPar_ActPos = double.NaN;
                            AxPosAllData[i].AbsAxPar_DistToGo = errPos;
                            AxPosAllData[i].Cartesian_ActPos = double.NaN;
                            AxPosAllData[i].Cartesian_DistToGo = errPos;
                            AxPosAllData[i].Machine_ActPos = double.NaN;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passed as the channel list of the batched GetAxisPosition: 32 entries, each -1, matching
        /// the -1 channel that RefreshPosSingle passes per axis.
        /// </summary>
        static Int32[] ChIdx = new Int32[]
        {
            -1, -1, -1, -1,
            -1, -1, -1, -1,
            -1, -1, -1, -1,
            -1, -1, -1, -1,
            -1, -1, -1, -1,
            -1, -1, -1, -1,
            -1, -1, -1, -1,
            -1, -1, -1, -1
        };
        /// <summary>
        ///     Update the non-interface articial memory...
        /// </summary>
        public static void RefreshPosMulti()
        {
            // Builds the batch request on first use. The first loop counts used axes to size both
            // arrays; the second fills multiAxIdx with their global indices in ascending order, so
            // batch slot k is the k-th used axis. Example: used axes 0, 2 and 5 give multiAxIdx =
            // {0, 2, 5}.
            if (multiDataPosOff == null || multiAxIdx == null)
            {
                Int32 cnt = 0;
                for (Int32 i = 0; i < Direct.Config.NumberOfAxes; i++)
                {
                    if (Parameters.Params.ArrayAxisUsed[i])
                        cnt++;
                }
                multiAxIdx = new int[cnt];
                multiDataPosOff = new Direct.Channel.Positions.tAxPosOffs[cnt];
                cnt = 0;
                for (Int32 i = 0; i < Direct.Config.NumberOfAxes; i++)
                {
                    if (Parameters.Params.ArrayAxisUsed[i])
                    {
                        multiDataPosOff[cnt] = new Direct.Channel.Positions.tAxPosOffs();
                        multiAxIdx[cnt++] = i;
                    }
                }
            }
            // Returns one status byte per slot, or null when the whole request fails; on null
            // every AxPosOffs entry keeps its previous value.
            Byte[] ret = Direct.Channel.PositionsSerialize.GetOffsetsAndRemaind(multiAxIdx, ref multiDataPosOff);
            if (ret != null)
            {
                // Counts slots in the same ascending order that filled multiAxIdx, so ret[cnt] and
                // multiDataPosOff[cnt] belong to global axis i. A zero byte leaves that axis's old
                // offsets in place.
                Int32 cnt = 0;
                for (Int32 i = 0; i < Direct.Config.NumberOfAxes; i++)
                {
                    if (Parameters.Params.ArrayAxisUsed[i])
                    {
                        if (Convert.ToBoolean(ret[cnt]))
                            AxPosOffs[i] = multiDataPosOff[cnt];

                        cnt++;
                    }
                }
            }

            // Writes the batched positions into AxPosAllData through ref; a null result is treated
            // as failure for every axis in the loop below.
            Int32[] errPos = Direct.Channel.PositionsSerialize.GetAxisPosition(ChIdx, multiAxIdx, ref AxPosAllData);
            Int32 ch = -1;

            // Unlike RefreshPosSingle, this loop covers every slot of AxPosAllData, used or not.
            // Only a null errPos array counts as failure; its individual entries are not
            // consulted.
            for (Int32 i = 0; i < AxPosAllData.Length; i++)
            {
                if (errPos != null)
                {
                    ch = GetChannelFromGlobalAxis(i);

                    Double fInchFak = 1;

                    if (Measure.Axes.AxData[i].Diam)
                        fInchFak = 2;

                    // mm or inch measurement system
                    if (ch > -1 && Parameters.Params.ChInchDet[ch])
                    {
                        if ((ModalInfo.Ggroup[ch, 6] == 21) || (ModalInfo.Ggroup[ch, 6] == 71))
                            fInchFak *= 25.4;
                    }
                    if (ch > -1 && (!Parameters.Params.ChInchDet[ch]))
                    {
                        if ((ModalInfo.Ggroup[ch, 6] == 20) || (ModalInfo.Ggroup[ch, 6] == 70))
                            fInchFak /= 25.4;
                    }
                    // Linear-axis scaling as in RefreshPosSingle, written with compound
                    // multiplication.
                    if (!Measure.Axes.AxData[i].Rotary)
                    {
                        if (fInchFak != 1)
                        {   // Unit (mm/inch) fix...
                            AxPosAllData[i].Abs5D_ActPos *= fInchFak;
                            AxPosAllData[i].Abs5D_DistToGo *= fInchFak;
                            AxPosAllData[i].Abs5D_EndPos *= fInchFak;
                            AxPosAllData[i].Abs5D_ToolRadCorr *= fInchFak;
                            AxPosAllData[i].AbsAxPar_ActPos *= fInchFak;
                            AxPosAllData[i].AbsAxPar_DistToGo *= fInchFak;
                            AxPosAllData[i].AbsAxPar_EndPos *= fInchFak;
                            AxPosAllData[i].AbsAxPar_ToolRadCorr *= fInchFak;
                            AxPosAllData[i].Cartesian_ActPos *= fInchFak;
                            AxPosAllData[i].Cartesian_DistToGo *= fInchFak;
                            AxPosAllData[i].Cartesian_EndPos *= fInchFak;
                            AxPosAllData[i].Machine_ActPos *= fInchFak;
                            AxPosAllData[i].Machine_DistToGo *= fInchFak;
                            AxPosAllData[i].Machine_EndPos *= fInchFak;
                            AxPosAllData[i].Meas_ComPos *= fInchFak;
                            AxPosAllData[i].LimitPos *= fInchFak;
                            AxPosAllData[i].LimitNeg *= fInchFak;
                        }
                    }
                    else
                    {   // Rotary
                        Double fCirc = Measure.Axes.AxData[i].CircVal;
                        if (fCirc > 0)
                        {   // Rotary Axix with modulo enable
                            // Computed only inside the modulo branch here, from the same three
                            // conditions as in RefreshPosSingle.
                            Boolean bAxFormatOff =
                                    (ch < 0) ||
                                    (ModalInfo.Ggroup[ch, 21] != 112) ||
                                    (i != CylindricalInfo[ch].Ax2);

                            AxPosAllData[i].Abs5D_ActPos = AxPosAllData[i].Abs5D_ActPos % fCirc;
                            AxPosAllData[i].Abs5D_EndPos = AxPosAllData[i].Abs5D_EndPos % fCirc;
                            AxPosAllData[i].AbsAxPar_ActPos = AxPosAllData[i].AbsAxPar_ActPos % fCirc;
                            AxPosAllData[i].AbsAxPar_EndPos = AxPosAllData[i].AbsAxPar_EndPos % fCirc;
                            if (bAxFormatOff)
                            {   // no cylindrical move
                                AxPosAllData[i].Cartesian_ActPos = AxPosAllData[i].Cartesian_ActPos % fCirc;
                                AxPosAllData[i].Cartesian_EndPos = AxPosAllData[i].Cartesian_EndPos % fCirc;
                            }
                            else
                            /* Unit(mm**inch) fix */
                            if (fInchFak != 1)
                            {
                                AxPosAllData[i].Cartesian_ActPos = fInchFak * AxPosAllData[i].Cartesian_ActPos;
                                AxPosAllData[i].Cartesian_DistToGo = fInchFak * AxPosAllData[i].Cartesian_DistToGo;
                                AxPosAllData[i].Cartesian_EndPos = fInchFak * AxPosAllData[i].Cartesian_EndPos;
                                AxPosAllData[i].Abs5D_ToolRadCorr = fInchFak * AxPosAllData[i].Abs5D_ToolRadCorr;
                                AxPosAllData[i].AbsAxPar_ToolRadCorr = fInchFak * AxPosAllData[i].AbsAxPar_ToolRadCorr;
                            }
                            AxPosAllData[i].Machine_ActPos = AxPosAllData[i].Machine_ActPos % fCirc;
                            AxPosAllData[i].Machine_EndPos = AxPosAllData[i].Machine_EndPos % fCirc;

                            if (AxPosAllData[i].Abs5D_ActPos < 0)
                                AxPosAllData[i].Abs5D_ActPos += fCirc;
                            if (AxPosAllData[i].Abs5D_EndPos < 0)
                                AxPosAllData[i].Abs5D_EndPos += fCirc;

                            if (AxPosAllData[i].AbsAxPar_ActPos < 0)
                                AxPosAllData[i].AbsAxPar_ActPos += fCirc;
                            if (AxPosAllData[i].AbsAxPar_EndPos < 0)
                                AxPosAllData[i].AbsAxPar_EndPos += fCirc;

                            if (bAxFormatOff && AxPosAllData[i].Cartesian_ActPos < 0)
                                AxPosAllData[i].Cartesian_ActPos += fCirc;
                            if (bAxFormatOff && AxPosAllData[i].Cartesian_EndPos < 0)
                                AxPosAllData[i].Cartesian_EndPos += fCirc;

                            if (AxPosAllData[i].Machine_ActPos < 0)
                                AxPosAllData[i].Machine_ActPos += fCirc;
                            if (AxPosAllData[i].Machine_EndPos < 0)
                                AxPosAllData[i].Machine_EndPos += fCirc;
                        }
                    }
                }
                else
                {
                    // When the batch fails, only the four ActPos fields become NaN; unlike the
                    // single path, no error code goes into DistToGo.
                    AxPosAllData[i].Abs5D_ActPos = double.NaN;
                    AxPosAllData[i].AbsAxPar_ActPos = double.NaN;
                    AxPosAllData[i].Cartesian_ActPos = double.NaN;
                    AxPosAllData[i].Machine_ActPos = double.NaN;
                }
            }
        }

        /// <summary>
        /// Maps a channel-local axis number to a global index through ChannelAxisList. It returns
        /// -1 for a negative local number, a channel past the list's end or a local number past
        /// that channel's count. channelIndex must not be negative, because it passes the count
        /// test and the indexer then throws. The stored value can itself be -1 when GetAxisProp
        /// reported no global id.
        /// </summary>
        public static int CalGlobalAxisIndex(int LocalAxisNumber, int channelIndex)
        {
            int GlobalAxisIndex = -1;
            if ((LocalAxisNumber > -1) && (ChannelAxisList.Count > channelIndex) && (ChannelAxisList[channelIndex].Count > LocalAxisNumber))
                GlobalAxisIndex = ChannelAxisList[channelIndex][LocalAxisNumber];
            return GlobalAxisIndex;
        }

        /// <summary>
        /// Same bounds rules as CalGlobalAxisIndex, but reads ChannelAxisOriginList, which only
        /// Init fills.
        /// </summary>
        public static int CalGlobalAxisOriginIndex(int LocalAxisNumber, int channelIndex)
        {
            int GlobalAxisIndex = -1;
            if ((LocalAxisNumber > -1) && (ChannelAxisOriginList.Count > channelIndex) && (ChannelAxisOriginList[channelIndex].Count > LocalAxisNumber))
                GlobalAxisIndex = ChannelAxisOriginList[channelIndex][LocalAxisNumber];
            return GlobalAxisIndex;
        }

        /// <summary>
        /// Reverse lookup by linear search with List.IndexOf: returns the first local position
        /// holding the global number, or -1 when it is absent or the guards fail. Example: the list
        /// {4, 7, 9} and global 7 give 1.
        /// </summary>
        public static int CalLocalAxisIndexFromGlobal(int globalAxisNumber, int channelIndex)
        {
            int retVal = -1;
            if ((globalAxisNumber > -1) && (ChannelAxisList.Count > channelIndex))
                retVal = ChannelAxisList[channelIndex].IndexOf(globalAxisNumber);
            return retVal;
        }

        /// <summary>
        /// Bounds-checked read of ChannelToGlobalAxis; an out-of-range number and an axis that no
        /// channel claimed both give -1.
        /// </summary>
        public static int GetChannelFromGlobalAxis(int globalAxisNumber)
        {
            Int32 ret = -1;
            if (globalAxisNumber > -1 && globalAxisNumber < Direct.Config.NumberOfAxes)
                ret = ChannelToGlobalAxis[globalAxisNumber];
            return ret;
        }

        /// <summary>
        /// Applies only to linear values. It multiplies by 25.4 when ChInchDet is set and group 6
        /// holds G21 or G71, divides by 25.4 when ChInchDet is clear and group 6 holds G20 or G70,
        /// and otherwise returns the input. Example: 2 under the first condition becomes 50.8.
        /// </summary>
        public static double InchDetCalculatorIn(double Position, int ChannelIndex, bool Linear)
        {
            if (Linear)
            {   /* mm or inch measurement system */
                if (Parameters.Params.ChInchDet[ChannelIndex])
                {
                    if ((ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G21) || (ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G71))
                        Position = Position * 25.4;    // ccmovp
                }
                if (!Parameters.Params.ChInchDet[ChannelIndex])
                {
                    if ((ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G20) || (ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G70))
                        Position = Position / 25.4;    // ccmovp
                }
            }
            return Position;
        }
        /// <summary>
        /// Reverses InchDetCalculatorIn under the same conditions, so for an unchanged channel
        /// state Out(In(x)) gives back x up to floating-point rounding. Example: 50.8 becomes 2
        /// when ChInchDet is set and group 6 holds G21.
        /// </summary>
        public static double InchDetCalculatorOut(double Position, int ChannelIndex, bool Linear)
        {
            if (Linear)  /* mm or inch measurement system */
            {
                if (Parameters.Params.ChInchDet[ChannelIndex])
                {
                    if ((ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G21) || (ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G71))
                        Position = Position / 25.4;    // ccmovp
                }
                if (!Parameters.Params.ChInchDet[ChannelIndex])
                {
                    if ((ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G20) || (ModalInfo.Ggroup[ChannelIndex, 6] == (Int32)eCmd_G.G70))
                        Position = Position * 25.4;    // ccmovp
                }
            }
            return Position;
        }

        /// <summary>
        /// Allocates each shared array only while it is null, so repeated calls keep existing data.
        /// Axis arrays are sized by NumberOfAxes and channel arrays by NumberOfChannels. It must
        /// run before the refresh methods or GetPosValue index into them.
        /// </summary>
        public static void InitVariablesOnly()
        {
            if (AxPosOffs == null)
                AxPosOffs = new Direct.Channel.Positions.tAxPosOffs[Direct.Config.NumberOfAxes];
            if (AxPosAllData == null)
                AxPosAllData = new Direct.Channel.Positions.sAxisData[Direct.Config.NumberOfAxes];

            if (CommonOffsetIs == null)
                CommonOffsetIs = new Boolean[Direct.Config.NumberOfChannels];

            if (BasicRotInfo == null)
                BasicRotInfo = new sRotInfo[Direct.Config.NumberOfChannels];

            if (CylindricalInfo == null)
                CylindricalInfo = new sCylindricalInfo[Direct.Config.NumberOfChannels];

            if (PlaneInfo == null)
                PlaneInfo = new String[Direct.Config.NumberOfChannels];
        }

        /// <summary>
        /// Rebuilds the channel maps from Direct.Channel.Positions, starting from empty lists. One
        /// list is appended for every channel index, empty for unused channels, so list index
        /// equals channel index. Used channels also get their rotary and cylindrical info reset to
        /// 0 and -2 and an empty plane string.
        /// </summary>
        public static void Init()
        {
            InitVariablesOnly();
            if (ChannelAxisList.Count > 0)
                ChannelAxisList.Clear();
            if (ChannelAxisOriginList != null)
                ChannelAxisOriginList = new List<List<int>>();
            else
                ChannelAxisOriginList.Clear();

            // Clears the reverse map first, so axes that no channel lists afterwards read -1.
            for (Int32 i = 0; i < ChannelToGlobalAxis.Length; i++)
                ChannelToGlobalAxis[i] = -1;

            for (Int32 ci = 0; ci < Direct.Config.NumberOfChannels; ci++)
            {
                List<int> chAxisL = new List<int>();
                List<int> axisOrigin = new List<int>();

                if (Parameters.Params.ArrayChannelsUsed[ci])
                {
                    // Number of local axes in the channel. For each local index, GetAxisProp
                    // supplies a global id and a second id. A global id of -1 is still appended so
                    // that local positions stay aligned, but it is not entered in the reverse map.
                    Int32 cnt = Direct.Channel.Positions.GetAxisNumber(ci);

                    for (Int32 i = 0; i < cnt; i++)
                    {
                        Int32 locId = -1;
                        Int32 oriId = -1;
                        Direct.Channel.Positions.GetAxisProp(ci, i, ref locId, ref oriId);
                        chAxisL.Add(locId);
                        axisOrigin.Add(oriId);

                        if (locId > -1)
                            ChannelToGlobalAxis[locId] = ci;
                    }

                    BasicRotInfo[ci].RotAng = 0;
                    BasicRotInfo[ci].Ax1 = -2;
                    BasicRotInfo[ci].Ax2 = -2;
                    BasicRotInfo[ci].AxLog1 = -2;
                    BasicRotInfo[ci].AxLog2 = -2;

                    CylindricalInfo[ci].CylSize = 0;
                    CylindricalInfo[ci].Ax1 = -2;
                    CylindricalInfo[ci].Ax2 = -2;
                    CylindricalInfo[ci].AxLog1 = -2;
                    CylindricalInfo[ci].AxLog2 = -2;

                    PlaneInfo[ci] = "";                                                                                         /*for X13 B90/B92*/
                }
                // Also appended for unused channels, keeping ChannelAxisList[ci] valid for every
                // ci below NumberOfChannels.
                ChannelAxisList.Add(chAxisL);
                ChannelAxisOriginList.Add(axisOrigin);
            }
        }

        /// <summary>
        /// Set by GetPosValue to the last end position computed for global axis 0.
        /// </summary>
        private static Double dSave = 0;

        /// <summary>
        /// Builds one displayed value from the cached AxPosOffs, not from AxPosAllData. The steps
        /// run in a fixed order: base value, then polar conversion, diameter doubling, modulo and
        /// mm/inch conversion. Example: actual 10, null point 5 and length correction 2, with
        /// NullPoint and LengthKorr false, give 17 before the later steps.
        /// </summary>
        public static double GetPosValue(int ChannelIndex, int GlobalAxisIndex, bool Remaind, bool Endpos, bool NullPoint, bool LengthKorr, bool RadiusKorrZero, bool Polar)
        {
            bool lock_rot = ((State.ChMemState[ChannelIndex].TEST == 1) || (State.ChMemState[ChannelIndex].MLOCK == 1));
            if (!lock_rot)
                lock_rot = Measure.Axes.AxData[GlobalAxisIndex].Lock;

            // Remaind gives end minus actual and skips every offset flag; otherwise each false
            // flag adds its offset back, and RadiusKorrZero subtracts the radius correction.
            double Position = 0;
            if (Remaind)
                Position = AxPosOffs[GlobalAxisIndex].iEndPosition - AxPosOffs[GlobalAxisIndex].iAbsPosition;
            else
            {
                if (Endpos)
                    Position = AxPosOffs[GlobalAxisIndex].iEndPosition;
                else
                    Position = AxPosOffs[GlobalAxisIndex].iAbsPosition;
                if (!NullPoint)
                    Position = Position + AxPosOffs[GlobalAxisIndex].iNullPoint;
                if (!LengthKorr)
                    Position = Position + AxPosOffs[GlobalAxisIndex].iLengthCorr;
                if (RadiusKorrZero)
                    Position = Position - AxPosOffs[GlobalAxisIndex].iRadiusCorr;
            }

            if (Polar)
            {
                Int32 Axis = -1;  /*X*/  /*global axis number,upper polar axis*/
                Int32 Axis_1 = -1;        /*X_1*/  /*global axis number,lower polar axis*/
                // Polar handling is active only while group 21 holds G112. The controller's local
                // polar axis numbers are mapped to global ones; a lookup error sets both to -1,
                // and CalGlobalAxisIndex keeps -1 unchanged.
                if (ModalInfo.Ggroup[ChannelIndex, 21] == (Int32)eCmd_G.G112)
                {
                    if (Direct.Channel.Positions.GetPolarAxisIndex(ChannelIndex, ref Axis, ref Axis_1) != (Int32)Direct.Channel.Positions.eChError.NoError)
                    {
                        Axis = -1;
                        Axis_1 = -1;
                    }
                    Axis = CalGlobalAxisIndex(Axis, ChannelIndex);
                    Axis_1 = CalGlobalAxisIndex(Axis_1, ChannelIndex);
                }
                // Applies only when the requested axis is one of the two polar axes. The first
                // axis's value is multiplied by the cosine and the sine of the second, taken in
                // degrees. Example: values 10 and 90 give about 0 for the first axis and 10 for
                // the second.
                if ((Axis == GlobalAxisIndex) || (Axis_1 == GlobalAxisIndex))
                {
                    /* special treatment of Polar axis */
                    Double SubRemVal = 0;
                    Double CosWinkelSinWinkel = 0;
                    // Starts from the end positions; actual positions replace them only when
                    // neither Endpos nor Remaind is set, so the remaining-distance case converts
                    // the end point.
                    Double fZielWerte1 = AxPosOffs[Axis].iEndPosition;
                    Double fZielWerte2 = AxPosOffs[Axis_1].iEndPosition;

                    if (!Endpos && !Remaind)
                    {
                        fZielWerte1 = AxPosOffs[Axis].iAbsPosition;
                        fZielWerte2 = AxPosOffs[Axis_1].iAbsPosition;
                    }
                    if (!NullPoint)
                    {
                        fZielWerte1 = fZielWerte1 + AxPosOffs[Axis].iNullPoint;
                        fZielWerte2 = fZielWerte2 + AxPosOffs[Axis_1].iNullPoint;
                    }
                    if (!LengthKorr)
                    {
                        fZielWerte1 = fZielWerte1 + AxPosOffs[Axis].iLengthCorr;
                        fZielWerte2 = fZielWerte2 + AxPosOffs[Axis_1].iLengthCorr;
                    }
                    // For the remaining distance, the actual point is converted to Cartesian too
                    // and its component is subtracted, giving a Cartesian difference rather than a
                    // polar one. Example: end (10, 90°) and actual (10, 0°) give 0 − 10 = −10 for
                    // the first axis.
                    if (Remaind)
                    {
                        Double fZielWerte1Vor = AxPosOffs[Axis].iAbsPosition;
                        Double fZielWerte2Vor = AxPosOffs[Axis_1].iAbsPosition;
                        if (!NullPoint)
                        {
                            fZielWerte1Vor = fZielWerte1Vor + AxPosOffs[Axis].iNullPoint;
                            fZielWerte2Vor = fZielWerte2Vor + AxPosOffs[Axis_1].iNullPoint;
                        }
                        if (!LengthKorr)
                        {
                            fZielWerte1Vor = fZielWerte1Vor + AxPosOffs[Axis].iLengthCorr;
                            fZielWerte2Vor = fZielWerte2Vor + AxPosOffs[Axis_1].iLengthCorr;
                        }
                        // Degrees to radians: a × π / 180, so 90 becomes π/2.
                        CosWinkelSinWinkel = (fZielWerte2Vor * Math.PI) / 180;
                        fZielWerte2Vor = fZielWerte1Vor * Math.Sin(CosWinkelSinWinkel);
                        fZielWerte1Vor = fZielWerte1Vor * Math.Cos(CosWinkelSinWinkel);
                        if (Axis == GlobalAxisIndex)
                            SubRemVal = fZielWerte1Vor;
                        else
                            SubRemVal = fZielWerte2Vor;
                    }
                    CosWinkelSinWinkel = (fZielWerte2 * Math.PI) / 180;
                    fZielWerte2 = fZielWerte1 * Math.Sin(CosWinkelSinWinkel);
                    fZielWerte1 = fZielWerte1 * Math.Cos(CosWinkelSinWinkel);
                    if (Axis == GlobalAxisIndex)
                        Position = fZielWerte1 - SubRemVal;
                    else
                        Position = fZielWerte2 - SubRemVal;
                    // The radius correction is subtracted only for absolute values, as in the
                    // non-polar branch.
                    if (!Remaind)
                    {
                        if (RadiusKorrZero)
                            Position = Position - AxPosOffs[GlobalAxisIndex].iRadiusCorr;
                    }
                }
            }
            /* watch commands */
            if (GlobalAxisIndex == 0)
            {
                if ((Endpos) && (dSave != Position))
                    dSave = Position;
            }
            /* hmi config */
            if (Measure.Axes.AxData[GlobalAxisIndex].Diam)
                Position = Position * 2;
            // Modulo applies only to absolute values, and remaining distances stay unwrapped.
            // Because C# % keeps the dividend's sign, a negative result stays negative here,
            // unlike in the refresh methods, which shift it into [0, CircVal).
            Double CircVal = Measure.Axes.AxData[GlobalAxisIndex].CircVal;
            if (CircVal > 0)
            {   // is rotary axis with modulo
                if (!Remaind)
                    Position = Position % CircVal;
            }

            Boolean Linear = true;
            // Linear receives the Rotary flag, so the negation passes true for non-rotary axes;
            // rotary values pass through InchDetCalculatorIn unchanged.
            Linear = Measure.Axes.AxData[GlobalAxisIndex].Rotary;

            Position = InchDetCalculatorIn(Position, ChannelIndex, !Linear);

            return Position;
        }

        /// <summary>
        ///     Update the axis configration within lists and notify clients if channel definitions changed...
        /// </summary>
        public static void RefreshAxisChange()
        {
            Boolean bAxisChange = false;

            for (Int32 ci = 0; ci < Direct.Config.NumberOfChannels; ci++)
            {
                if (Parameters.Params.ArrayChannelsUsed[ci])
                {
                    // Polled for each used channel; only a true result rebuilds that channel's
                    // local-to-global list and fires EventAxisChange for it.
                    bAxisChange = Direct.Channel.Positions.GetAxisChange(ci);
                    if (bAxisChange)
                    {
                        List<int> chAxisL = new List<int>();

                        Int32 cnt = Direct.Channel.Positions.GetAxisNumber(ci);

                        for (Int32 i = 0; i < cnt; i++)
                        {
                            Int32 locId = -1;
                            Int32 oriId = -1;
                            Direct.Channel.Positions.GetAxisProp(ci, i, ref locId, ref oriId);
                            chAxisL.Add(locId);

                            // Only the axes now listed are written; reverse-map entries for axes
                            // the channel no longer lists keep their previous channel.
                            if (locId > -1)
                                ChannelToGlobalAxis[locId] = ci;
                        }

                        // Insert followed by RemoveAt(ci + 1) replaces entry ci in place, keeping
                        // the list length and the other channels' positions. This needs Init to
                        // have added an entry for ci. ChannelAxisOriginList is not touched here.
                        ChannelAxisList.Insert(ci, chAxisL);
                        ChannelAxisList.RemoveAt(ci + 1);

                        EventAxisChangeFire(ci);
                    }
                }
            }
        }

        /// <summary>
        /// Buffers for WorkOffsets.Get_All, reused on every call; memOffsetVal is indexed by global
        /// axis number.
        /// </summary>
        private static double[] memOffsetVal = new double[Direct.Config.NumberOfAxes];
        private static double[] memRotVal = new double[3];
        private static String memOffsComment = "";
        /// <summary>
        ///     Update commonn offset flags and notify clients if common offset vaule change...
        /// </summary>
        public static Boolean RefreshCommonOffset()
        {
            // The return value is the flag of the last used channel checked, not a combination
            // over all channels; per-channel results are in CommonOffsetIs.
            Int32 GlobalAxis = -1;
            Boolean doesExist = false;

            for (Int32 ci = 0; ci < Direct.Config.NumberOfChannels; ci++)
            {
                if (Parameters.Params.ArrayChannelsUsed[ci])
                {
                    doesExist = false;

                    // The offsets come back indexed by global axis, so the loop below maps each
                    // local axis through CalGlobalAxisIndex before reading.
                    Int32 errVal = Direct.Channel.WorkOffsets.Get_All(-1, ci, ref memOffsetVal, ref memRotVal, ref memOffsComment);

                    for (Int32 axI = 0; axI < ChannelAxisList[ci].Count; axI++)
                    {
                        GlobalAxis = CalGlobalAxisIndex(axI, ci);

                        if (Direct.Config.HMIClientMode)
                        {
                            Boolean isConnected = Interface.Connected;
                        }

                        // The first nonzero offset on any axis of the channel settles the flag,
                        // and axes without a global index (-1) are skipped. Example: offsets 0, 0
                        // and 1.5 on three axes set doesExist at the third.
                        if (GlobalAxis > -1 && memOffsetVal[GlobalAxis] != 0)
                        {
                            doesExist = true;
                            break;
                        }
                    }
                    // The event fires only when the flag changes, so repeated polling with the
                    // same offsets raises nothing.
                    if (doesExist != CommonOffsetIs[ci])
                    {
                        CommonOffsetIs[ci] = doesExist;
                        EventCommonOffsetIsFire(ci);
                    }
                }
            }
            return doesExist;
        }
    }
}
