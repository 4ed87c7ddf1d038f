using System.Windows.Forms;

using TelmeDor;
using AlnoTo;

namespace CalraDor
{
    /// <summary>
    /// Portable GUI PNC
    /// </summary>
    public class TouchFormPortable : TouchForm
    {
        /// <summary>
        /// Portable GUI PNC
        /// </summary>
        public TouchFormPortable()
        {

        }
    }
}
