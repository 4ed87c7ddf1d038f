using System;
using System.Collections.Generic;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.PLC;
using AlnoTo.Parameters;
using AlnoTo.PLC;


namespace AlnoTo.Channel
{
    /// <summary>
    /// Verwaltung von<para/>
    /// - Zählern<para/>
    /// - Werkzeugstandzeiten
    /// </summary>
    public class TimersCounters
    {
        #region [show code] public enum
        /// <summary>
        /// Result codes returned by the real-time side. Only RES_Success is positive; zero and the
        /// negative values are failures, and RES_InitVal marks a result that no operation has
        /// overwritten yet.
        /// </summary>
        public enum eResultVal : System.Int32
        {
            /// <summary>
            /// Bedeutung: Erfolg
            /// z.B.: Die Operation wurde ohne Fehler ausgeführt
            /// </summary>
            RES_Success = 1,

            /// <summary>
            /// Bedeutung: Prüfsummenfehler
            /// </summary>
            RES_CRCError = 0,

            /// <summary>
            /// Bedeutung: Mutual exclusion error
            /// z.B.: Mutex konnte nicht aufgrebaut werden.
            /// </summary>
            RES_MutexError = -1,

            /// <summary>
            /// Bedeutung: Ungültiger Parameter
            /// z.B.: Ein über die Schnittstelle übergebener Parameter ist ungültig.
            /// </summary>
            RES_ParamInvalid = -2,

            /// <summary>
            /// Bedeutung: Daten zu groß oder zu klein
            /// z.B.: Die übergebenen Daten liesen sich nicht vollständig schreiben/lesen
            /// </summary>
            RES_OutOfFrame = -3,

            /// <summary>
            /// Bedeutung: Die Operation schlug fehl
            /// z.B.: Das RT Betriebssystem meldet bei der ausgeführten Operation einen Fehler
            /// </summary>
            RES_Failure = -4,

            /// <summary>
            /// Bedeutung: Zeitüberschreitung beim Belegen des Mutex
            /// z.B.: Die Operation konnte nicht ausgeführt werden, da andere Prozesse den den Zugriff belegen, und vorher keine Änderungen in den Daten der zugreifenden Levels vorgenommen wurden.
            /// </summary>
            RES_MutexTimout = -5,

            /// <summary>
            /// Bedeutung: Zeitüberschreitung beim Warten auf Ereignis
            /// z.B.: Das Ereignis kam nicht in der vorgegebenen Zeit
            /// </summary>
            RES_EventTimout = -6,

            /// <summary>
            /// Bedeutung: Datenfehler
            /// z.B.: Fehler bei der Kommunikation mit dem ECAT Master aufgetreten
            /// </summary>
            RES_ECAT_DataErr = -7,

            /// <summary>
            /// Bedeutung: Zeitüberschreitung beim Lesezugriff
            /// z.B.: Daten konnten in vorgegebener Zeit nicht vom Empfänger abgeholt werden
            /// </summary>
            RES_ECAT_ReadTout = -8,

            /// <summary>
            /// Bedeutung: Zeitüberschreitung beim Schreibzugriff
            /// z.B.: Daten konnten in vorgegebener Zeit nicht vom Empfänger abgeholt werden
            /// </summary>
            RES_ECAT_WriteTout = -9,

            /// <summary>
            /// Bedeutung: Wert hat falsche Range zum Beschreiben des Frames
            /// z.B.: Bei einer Sollwert Vorgabe wurde bei der Initialbeschreibung kein Wert eingegeben.
            /// </summary>
            RES_OutOfRange = -10,

            /// <summary>
            /// Bedeutung: Datenfehler
            /// z.B.: falsche Eingaben
            /// </summary>
            RES_DataError = -11,

            /// <summary>
            /// Bedeutung: BlackBox ist aktiv
            /// z.B.: Transfer wird nicht benötigt
            /// </summary>
            RES_BBOX_Work = -12,

            /// <summary>
            /// Bedeutung: Dateifehler
            /// z.B.: Datei oder Ordner wurden von der Gegenseite gelöscht.
            /// </summary>
            RES_FileError = -90,

            /// <summary>
            /// Bedeutung: Dateiname ist leer
            /// z.B.: Bei der Dateioperation wurde kein Name übergeben
            /// </summary>
            RES_FileNameEmpty = -91,

            /// <summary>
            /// Bedeutung: Fehler beim Öffnen der Bibliothek
            /// z.B.: Bibliothek existiert nicht
            /// </summary>
            RES_FileInitErr = -92,

            /// <summary>
            /// Bedeutung: Interner Fehler
            /// z.B.: Wert in Statusstruktur ist nicht initialisiert oder ungültig
            /// </summary>
            RES_InternalError = -99,

            /// <summary>
            /// Bedeutung: Funktion oder Feature ist nicht implementiert
            /// z.B.: Feature wird vom eingesetzten NCK nicht unterstützt
            /// </summary>
            RES_NotImplemented = -100,

            /// <summary>
            /// Bedeutung: Initialisierungswert, der nach der Initialisierung noch vorhanden ist, und durch eine Funktion verändert werden sollte. Existiert der in einer Auswertung noch, kann darauf geschlossen werden, das die geforderte Operation nicht ausgeführt wurde.
            /// </summary>
            RES_InitVal = -99999,

        }
        #endregion

        #region [show code] public enum
        /// <summary>
        /// Timer kinds stored as a byte. Values 4 to 7 are not used, so do not assume the members
        /// are contiguous when indexing by them.
        /// </summary>
        public enum eTimerTyp : byte
        {
            /// <summary>
            /// UTC time counter
            /// </summary>
            T_TIM_UTC = 0,

            /// <summary>
            /// Power on counter
            /// </summary>
            T_TIMPwrOn = 1,

            /// <summary>
            /// Payment time mornings
            /// </summary>
            T_TIMPayMor = 2,

            /// <summary>
            /// Payment time afternoons
            /// </summary>
            T_TIMPayOffs = 3,

            /// <summary>
            /// Production time automatic
            /// </summary>
            T_TIMAuto = 8,

            /// <summary>
            /// Cutting time
            /// </summary>
            T_TIMCut = 9,

            /// <summary>
            /// Uptime machine
            /// </summary>
            T_TIMTimer = 10,

            /// <summary>
            /// Partcounter Time running on tool
            /// </summary>
            T_TIMPart = 11,
        }
        #endregion /public enum


        /// <summary>
        /// Liste mit den Standzeiten des eingewechselten Magazinplatzes.  Index der Liste wird mit der Puffernummer im Bedienprogramm initialisiert und markiert die Startposition des aktiven Magazinplatzes. Jeder Listeneintrag beschreibt einen möglichen Magazinplatz mit Bedingung.
        /// </summary>
        public static List<Direct.Channel.TimersCounters.sTimersMainSub>[] TimerList;

        /// <summary>
        /// Struktur mit den Zählern für Werkzeuge und Teile.
        /// </summary>
        public static Direct.Channel.TimersCounters.sTimersCounters[] ChTimersCounters;

        /// <summary>
        /// Temporäre Speicher vom  Struktur mit den Zählern für Kanal.
        /// </summary>
        public static Direct.Channel.TimersCounters.sTimersCounters[] ChTimersMem;

        /// <summary>
        /// EventHandler von Teilezählern.
        /// </summary>
        public delegate void EventPartsCountDelegate(int chIndex, EventArgs e);


        /// <summary>
        /// EventHandler von Werkzeugstandzeiten
        /// </summary>
        public delegate void EventToolTimerCountDelegate(int chIndex, EventArgs e);


        /// <summary>
        /// Delegat für Callbackfunktionen beim Lesen von Variablen
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="DataLen"></param>
        /// <param name="Result"></param>
        public delegate void NVRAM_Callback_type(IntPtr Data, uint DataLen, eResultVal Result);

        /// <summary>
        /// Delegate für Teilezähler bzw. für Event.
        /// </summary>
        private static EventPartsCountDelegate _rPartsCount;
        /// <summary>
        /// Backing field for EventToolTimerCount. It is static, so subscribers stay attached for
        /// the life of the process unless they remove themselves.
        /// </summary>
        private static EventToolTimerCountDelegate _rToolTCount;


        /// <summary>
        /// Allocates the per-channel arrays once. A second call keeps the existing arrays and their
        /// contents. Direct.Config.NumberOfChannels must be set before the first call, because the
        /// arrays are sized from it.
        /// </summary>
        public static void Init()
        {
            if (TimerList == null)
            {
                TimerList = new List<Direct.Channel.TimersCounters.sTimersMainSub>[Direct.Config.NumberOfChannels];
            }
            if (ChTimersCounters == null)
            {
                ChTimersCounters = new Direct.Channel.TimersCounters.sTimersCounters[Direct.Config.NumberOfChannels];
            }
            if (ChTimersMem == null)
            {
                ChTimersMem = new Direct.Channel.TimersCounters.sTimersCounters[Direct.Config.NumberOfChannels];
            }
        }

        /// <summary>
        /// Copies one channel's counter snapshot and raises EventPartsCount only when one of the
        /// four part counters changes. It then rebuilds the tool-timer list from the entries that
        /// the GetTimersMainSub calls return. Unused channels are ignored completely. Init must
        /// already have run, or the arrays are null.
        /// </summary>
        public static void RefreshCounters(int iChIndex, Direct.Channel.TimersCounters.sTimersCounters TimerCounters)
        {
            if (Parameters.Params.ArrayChannelsUsed[iChIndex])
            {
                ChTimersCounters[iChIndex] = TimerCounters;
                // Only part counters are compared, so changes to timers alone never raise
                // EventPartsCount.
                if (TimerCounters.MachndParts != ChTimersMem[iChIndex].MachndParts ||
                    TimerCounters.ReqrdParts != ChTimersMem[iChIndex].ReqrdParts ||
                    TimerCounters.TodayParts != ChTimersMem[iChIndex].TodayParts ||
                    TimerCounters.TotalParts != ChTimersMem[iChIndex].TotalParts)
                {
                    // The snapshot is stored before the event fires, so handlers that compare
                    // against ChTimersMem already see the new values.
                    ChTimersMem[iChIndex] = ChTimersCounters[iChIndex];
                    EventPartsCountFire(iChIndex);
                }
                else
                {
                    ChTimersMem[iChIndex] = ChTimersCounters[iChIndex];
                }

                // Lists are created lazily per channel, because Init only allocates the outer
                // array.
                if (TimerList[iChIndex] == null)
                {
                    TimerList[iChIndex] = new List<Direct.Channel.TimersCounters.sTimersMainSub>();
                }

                // The value written to dist is never read here. Only the success of
                // GetTimerPuffDistance decides whether the timer list gets refreshed.
                int dist = 0;
                int Timerindex = -1;
                Direct.Channel.TimersCounters.sTimersMainSub Timersubstruct = new Direct.Channel.TimersCounters.sTimersMainSub();
                if (Direct.Channel.TimersCounters.GetTimerPuffDistance(iChIndex, ref dist))
                {
                    while (Direct.Channel.TimersCounters.GetTimersMainSub(iChIndex, ref Timersubstruct, ref Timerindex))
                    {
                        // A negative index from GetTimersMainSub ends the loop even when the call
                        // itself reported success.
                        if (Timerindex < 0)
                        {
                            break;
                        }
                        int length = TimerList[iChIndex].Count;
                        // Index 0 starts a fresh sequence, so the whole list is dropped before the
                        // first entry is added.
                        if (Timerindex < 1)
                        {
                            TimerList[iChIndex].Clear();
                        }
                        try
                        {
                            // For index n > 0, everything from position n-1 onward is removed, so
                            // the new entry ends up at position n-1. Example: with Count 5 and
                            // index 3, RemoveRange(2, 3) leaves 2 items, and the Add makes it 3.
                            if (Timerindex > 0 &&
                                TimerList[iChIndex].Count > (Timerindex - 1))
                            {
                                TimerList[iChIndex].RemoveRange(Timerindex - 1, TimerList[iChIndex].Count - Timerindex + 1);
                            }
                        }
                        catch { }

                        // EventToolTimerCount fires once for each entry added, not once per
                        // refresh.
                        TimerList[iChIndex].Add(Timersubstruct);
                        EventToolTimerCountFire(iChIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Polls every used channel and hands the snapshot on only when GetChCounters returns
        /// nonzero. A single struct is reused for all channels, since it is passed by value to
        /// RefreshCounters.
        /// </summary>
        public static void RefreshCountersFromRt()
        {
            Direct.Channel.TimersCounters.sTimersCounters counters = new Direct.Channel.TimersCounters.sTimersCounters();
            for (int i = 0; i < Direct.Config.NumberOfChannels; i++)
            {
                if (Parameters.Params.ArrayChannelsUsed[i] && Convert.ToBoolean(Direct.Channel.TimersCounters.GetChCounters(i, ref counters)))
                {
                    RefreshCounters(i, counters);
                }
            }

        }

        #region [show code] public events

        #region [show code] eventPartsCount
        /// <summary>
        /// Event wird ausgelöst bei Änderung der Teilezähler.<para/>
        /// Zu benutzen zusammen mit EventHandler xx_EventPartsCount(...)
        /// </summary>
        public static event EventPartsCountDelegate EventPartsCount
        {
            add
            {
                _rPartsCount += value;
            }
            remove
            {
                _rPartsCount -= value;
            }
        }

        /// <summary>
        /// When a main control is registered, the handlers run on its UI thread through the
        /// synchronous Invoke, so this call blocks until they finish. Without a main control, they
        /// run on the caller's thread.
        /// </summary>
        private static void EventPartsCountFire(int chIndex)
        {
            if (_rPartsCount != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rPartsCount, new object[] { chIndex, new EventArgs() });
                }
                else
                {
                    _rPartsCount(chIndex, new EventArgs());
                }
            }
        }
        #endregion /eventPartsCount

        #region [show code] eventToolTimerCount
        /// <summary>
        /// Event wird ausgelöst bei Änderung der Toollimerliste.<para/>
        /// Zu benutzen zusammen mit EventHandler xx_EventToolTimerCount(...)
        /// </summary>
        public static event EventToolTimerCountDelegate EventToolTimerCount
        {
            add
            {
                _rToolTCount += value;
            }
            remove
            {
                _rToolTCount -= value;
            }
        }

        /// <summary>
        /// Same dispatch rule as EventPartsCountFire: synchronous Invoke on the main control when
        /// one exists, otherwise a direct call on the calling thread.
        /// </summary>
        private static void EventToolTimerCountFire(int chIndex)
        {
            if (_rToolTCount != null)
            {
                if (AutoRefresh.MainControl != null)
                {
                    AutoRefresh.MainControl.Invoke(_rToolTCount, new object[] { chIndex, new EventArgs() });
                }
                else
                {
                    _rToolTCount(chIndex, new EventArgs());
                }
            }
        }
        #endregion /eventToolTimerCount
        #endregion /public events

    }
}
