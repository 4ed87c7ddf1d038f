namespace MiriRel
{
    /// <summary>
    /// Bit index in AlnoTo.Common.State.NCAccessProtect: Create forbids replacing an existing file
    /// (the bit 0 every file writer checks).
    /// </summary>
    public enum VELRETORFileAccess
    {
        Create = 0
    }
}
