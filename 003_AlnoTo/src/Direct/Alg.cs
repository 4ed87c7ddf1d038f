using System.Windows.Forms;
using System.Xml.Serialization;



namespace AlnoTo.Direct
{
    /// <summary>
    /// Public entry point that forwards to AlgSerialize; false can mean either that admin mode is
    /// off or that the transfer failed.
    /// </summary>
    public class Alg
    {
        /// <summary>
        /// Enabled access administrator mode
        /// </summary>
        /// <returns>Access administrator mode</returns>
        public static bool Aget_admsett()
        {
            return AlgSerialize.Aget_admsett();
        }
    }
}
