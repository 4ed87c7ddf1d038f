/*
 * Three formats numbered from 1, so the default 0 matches none.
 */
namespace QuareLin
{
    enum eFormat
    {
        EPLAN_3 = 1,
        VELRETOR_3,
        VELRETOR_6
    }
}
