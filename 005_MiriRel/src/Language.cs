/*
 * Declares an internal class that has no members and no behavior.
 */
using TelmeDor;

namespace MiriRel
{
    internal class Language
    {
    }
}
