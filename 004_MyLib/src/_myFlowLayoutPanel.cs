using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Flow layout panel of the screens' button rows; callers set only the base properties.
    /// </summary>
    public class _myFlowLayoutPanel : FlowLayoutPanel
    {
    }
}
