namespace AlnoTo
{
    /// <summary>
    /// Bit indices of the PLC access groups in Common.State.NCAccessProtect; group n goes with
    /// Language.AccessPlcNN_* (12 = service, AccessPlc12_SVRC).
    /// </summary>
    public enum PlcAccessGroups
    {
        Task12_Somethinginmainacquisitionloop = 12
    }
}
