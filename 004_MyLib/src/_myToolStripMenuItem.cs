/*
 * Menu item with public _parent, _next and _menuName fields, unset here.
 */
using System.Windows.Forms;
namespace MyLib
{
    public class _myToolStripMenuItem : ToolStripMenuItem
    {
        public _myToolStripMenuItem _parent;
        public ToolStripItem _next;
        public string _menuName;
    }
}
