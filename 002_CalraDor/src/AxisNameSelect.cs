/*
 * Holds an axis name, its index and whether it is selected.
 */
using System.Windows.Forms;

using TelmeDor;

namespace CalraDor
{
    public struct AxisNameSelect
    {
        public string AxisName;
        public int AxisIndex;
        public bool Select;
    }
}
