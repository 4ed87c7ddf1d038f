/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
namespace RaldeRex
{
  internal class Language
  {
    public Language ()
    {
    }
  }
}
