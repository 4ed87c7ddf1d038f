namespace MelbeDor.Elements
{
    /// <summary>
    /// An element that shows a comment at its right.
    /// </summary>
    public interface IComment
    {
        string Comment { get; set; }

        void UndoComment();
    }
}
