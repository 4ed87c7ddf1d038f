namespace MelbeDor.Commands
{
    /// <summary>
    /// Marks a command that gets a DRAIN after it when it has no tail, so the condition it passes
    /// on is taken off the logic stack.
    /// </summary>
    public interface InsertDrainIfNoTailCmd
    {
    }
}
