/*
 * Callback passing a validity flag, a number and an increment flag.
 */
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    public delegate void NumEntryDelegate(bool valid, double val, bool inc);
}
