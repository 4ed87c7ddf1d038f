using System;

namespace ServiceApps
{
    /// <summary>
    /// Pick box of the oscilloscope: it lists the scope symbol types of Config.ListPlcScopeSymb
    /// itself, so a box made only to translate a channel read from a file has them too.
    /// </summary>
    public class NewPickAndTranslateBox : PickAndTranslateBox
    {
        public NewPickAndTranslateBox()
        {
            SetBitBoxItems = TelmeDor.Config.ListPlcScopeSymb;
        }
    }
}
