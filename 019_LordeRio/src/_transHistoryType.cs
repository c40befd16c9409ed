/*
 * Declares a two-member enumeration whose values are zero and one, in declaration order.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MyLib;

namespace LordeRio
{
    public enum _transHistoryType
    {
        ประวัติการขาย,
        ประวัติการซื้อ
    }
}
