/// <summary>
/// Pairs a display text with an integer id as plain data.
/// </summary>
public class ScopeListItem
{
    public string text;
    public int id;
}
