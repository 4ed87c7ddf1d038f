namespace MelbeDor.Commands
{
    /// <summary>
    /// Marks a command that works on the condition in front of it: it is joined to that
    /// condition without an AND LD.
    /// </summary>
    public interface AndType
    {
    }
}
