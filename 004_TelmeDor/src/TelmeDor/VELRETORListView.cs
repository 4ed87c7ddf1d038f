using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>List view of the HMI; the form classes leave it out of their focus walk.</summary>
    public class VELRETORListView : ListView
    {
    }

    /// <summary>Position display control; the form classes leave it out of their focus walk.</summary>
    public class VELRETORPosControl : UserControl
    {
    }
}
