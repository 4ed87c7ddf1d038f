/*
 * Declares two empty classes with no members.
 */
namespace RalbeNix
{
    public class Class1
    {
    }

    class Language
    {
    }
}
