/*
 * Two options numbered from 1, so zero matches neither of them.
 */
namespace QuareLin
{
    enum eShort
    {
        ShortBySymbolic = 1,
        ShortByPhysical
    }
}
