/*
 * Bit flags, each a distinct power of two, that can be combined with | and tested with &.
 * AllEnable is the union of all nine (0x01FF).
 */
namespace QuareLin
{
    public enum eAskUsr
    {
        Ask_Overwrite = 0x0001,
        Show_InvalidSymbName = 0x0002,
        Show_InvalidAddress = 0x0004,
        Show_InvalidBase = 0x0008,
        Show_NCSymbOwrErr = 0x0010,
        Show_NCSymbPasteErr = 0x0020,
        Show_InvalidRefBit = 0x0040,
        Show_InvalidRefOffs = 0x0080,
        Show_OverwriteErr = 0x0100,
        AllEnable = Ask_Overwrite | Show_InvalidSymbName | Show_InvalidAddress | Show_InvalidBase |
                    Show_NCSymbOwrErr | Show_NCSymbPasteErr | Show_InvalidRefBit | Show_InvalidRefOffs |
                    Show_OverwriteErr
    }
}
