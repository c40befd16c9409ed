/*
 * Vertical scroll bar that marks every key down, key press and key up as handled without calling
 * the base handlers, so their KeyDown, KeyPress and KeyUp events never run.
 */
using System.Windows.Forms;

namespace MyLib
{
    public class _myVScrollBar : VScrollBar
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            e.Handled = true;
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = true;
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            e.Handled = true;
        }
    }
}
