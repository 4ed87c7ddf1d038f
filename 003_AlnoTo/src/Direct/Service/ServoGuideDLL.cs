using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Service
{
    class ServoGuideDLL
    {
        /// <summary>
        /// Eintrag im Kommandobuffer um ServoGuide zu starten.
        /// </summary>
        [DllImport("NCTrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		public static extern void	ServoGStart ();

        /// <summary>
        /// Eintrag im Kommandobuffer um ServoGuide zu stoppen.
        /// </summary>
        [DllImport("NCTrt.dll",SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		public static extern void	ServoGStop ();

        /// <summary>
        /// Liefert Satzqualität
        /// </summary>
        /// <param name="servPos">Servoguide Positionsstruktur</param>
        /// <returns>Satzqualität</returns>
        [DllImport("NCTrt.dll",SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		public static extern byte ServoGGetNextPos (ref ServoGuide.ServoPos servPos);

        /// <summary>
        /// Liefert Ist aus ServoGuide
        /// </summary>
        /// <returns>sInfo#(0x0000))gefunden, -2(0xFFFE)=falsche Daten, -1(0xFFFF))nicht gefunden</returns>
        [DllImport("NCTrt.dll",SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
		public static extern int	ServoAskDiff ();
    }
}
