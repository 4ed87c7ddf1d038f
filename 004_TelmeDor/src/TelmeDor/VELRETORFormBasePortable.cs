using AlnoTo.Parameters;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Form variant that adds nothing to the panel base; it only inherits VELRETORFormPanelBase
    /// behaviour.
    /// </summary>
    public class VELRETORFormBasePortable : VELRETORFormPanelBase
    {
        public VELRETORFormBasePortable()
        {

        }
    }
}
