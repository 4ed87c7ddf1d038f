using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;

namespace CalraDor
{
    /// <summary>
    /// Portable GUI PNC
    /// </summary>
    internal class ClassPortable
    {
        /// <summary>
        /// Portable GUI PNC
        /// </summary>
        public ClassPortable()
        {

        }
    }
}
