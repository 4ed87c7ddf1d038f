namespace AlnoTo.Channel
{
    /// <summary>
    /// G commands as ModalInfo.Ggroup holds them: the G number itself (G17 is 17).
    /// </summary>
    public enum eCmd_G
    {
        G20 = 20,
        G21 = 21,
        G70 = 70,
        G71 = 71,
        G112 = 112
    }
}
