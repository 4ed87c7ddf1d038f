
namespace AlnoTo.Direct.Service
{
    public class ServoGuide
    {
        /// <summary>
        /// Eintrag im Kommandobuffer um ServoGuide zu starten.
        /// </summary>
        public static void ServoGStart ()
        {
            if (Config.HMIClientMode)
            {
                ServoGuideSerialize.ServoGStart();
            }
            else
            {
                ServoGuideDLL.ServoGStart();
            }
        }

        /// <summary>
        /// Eintrag im Kommandobuffer um ServoGuide zu stoppen.
        /// </summary>
        public static void ServoGStop ()
        {
            if (Config.HMIClientMode)
            {
                ServoGuideSerialize.ServoGStop();
            }
            else
            {
                ServoGuideDLL.ServoGStop();
            }
        }

        public struct ServoPos
        {
            public double intpos1;
            public double intpos2;
            public double actpos1;
            public double actpos2;
        };

        /// <summary>
        /// Liefert Satzqualität
        /// </summary>
        /// <param name="servPos">Servoguide Positionsstruktur</param>
        /// <returns>Satzqualität</returns>
        public static byte ServoGGetNextPos (ref ServoPos servPos)
        {
            if (Config.HMIClientMode)
            {
                return ServoGuideSerialize.ServoGGetNextPos( ref servPos);
            }
            else
            {
                return ServoGuideDLL.ServoGGetNextPos(ref servPos);
            }
        }

        /// <summary>
        /// Liefert Ist aus ServoGuide
        /// </summary>
        /// <returns>sInfo#(0x0000))gefunden, -2(0xFFFE)=falsche Daten, -1(0xFFFF))nicht gefunden</returns>
        public static int	ServoAskDiff ()
        {
            if (Config.HMIClientMode)
            {
                return ServoGuideSerialize.ServoAskDiff();
            }
            else
            {
                return ServoGuideDLL.ServoAskDiff();
            }
        }
    }
}
