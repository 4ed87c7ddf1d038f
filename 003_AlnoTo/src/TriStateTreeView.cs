using System.Windows.Forms;

namespace AlnoTo
{
    /// <summary>
    /// The option tree of SSelect: a TreeView with a check box on every node. SSelect keeps the
    /// checked state of the nodes itself (AfterCheck cascade, SetVal/GetVal).
    /// </summary>
    public class TriStateTreeView : TreeView
    {
        public TriStateTreeView()
        {
            CheckBoxes = true;
        }
    }
}
