using System;

namespace ServiceApps
{
    /// <summary>
    /// Data part for Init active list plc symb
    /// Init this list after oscilloscope page was clicked
    /// </summary>
    public class PlcScopeSymb
    {
        public static void PlcScopeSymbInitRead()
        {
            // Rebuilt from scratch each time. "None" goes first so index 0 means no symbol, and
            // scope symbol i ends up at list index i + 1.
            TelmeDor.Config.ListPlcScopeSymb.Clear();
            TelmeDor.Config.ListPlcScopeSymb.Add("None");

            int iNbrOfSymb = AlnoTo.Direct.Service.Oscilloscope.GetNumberOfScopeSymb();
            String sSymbolName = "";
            for (int i = 0; i < iNbrOfSymb; i++)
            {
                AlnoTo.Direct.Service.Oscilloscope.GetSymbNameRtScope(i, out sSymbolName);
                TelmeDor.Config.ListPlcScopeSymb.Add(sSymbolName);
            }
        }
    }
}
