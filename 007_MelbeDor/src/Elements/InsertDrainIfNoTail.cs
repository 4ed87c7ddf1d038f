namespace MelbeDor.Elements
{
    /// <summary>
    /// Marks an element whose tail can be switched off; without a tail its command gets a drain
    /// and the element ends the rung.
    /// </summary>
    public interface InsertDrainIfNoTail
    {
    }
}
