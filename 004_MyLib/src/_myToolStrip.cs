/*
 * Tool strip subclass adding no members; it behaves exactly as ToolStrip.
 */
using System.Windows.Forms;

namespace MyLib
{
    public class _myToolStrip : ToolStrip
    {
    }
}
