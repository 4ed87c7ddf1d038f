namespace ServiceApps
{
    /// <summary>
    /// Indexes into AlnoTo.Common.State.NCAccessProtect: eDir goes with Language.AccessPlc00_DIR,
    /// ServiceRc with Language.AccessPlc12_SVRC.
    /// </summary>
    public class Access_Protect
    {
        public enum AccessBit
        {
            eDir = 0,
            ServiceRc = 12
        }
    }
}
